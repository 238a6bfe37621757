// Stand-in for NGUI 2.x UIDraggableCamera: a camera moved by dragging, by the drag scaled per axis.
using UnityEngine;

public class UIDraggableCamera : MonoBehaviour
{
	public Vector2 scale = Vector2.one;
}
