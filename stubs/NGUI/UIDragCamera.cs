// Stand-in for NGUI 2.x UIDragCamera: marks an item whose drags move the draggable camera.
using UnityEngine;

public class UIDragCamera : MonoBehaviour
{
	public UIDraggableCamera draggableCamera;
}
