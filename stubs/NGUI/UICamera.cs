// Stand-in for NGUI 2.x UICamera: the camera that turns touches into events sent to the touched object.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	static public void Notify (GameObject go, string funcName, object obj)
	{
		if (go != null) go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}
}
