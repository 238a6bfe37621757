// Stand-in for NGUI 2.x UIDragPanelContents: marks an item as content of the draggable panel it drags.
using UnityEngine;

public class UIDragPanelContents : MonoBehaviour
{
	public UIDraggablePanel draggablePanel;
}
