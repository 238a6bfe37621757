// Stand-in for NGUI 2.x UIInput: a text entry field typing into its label.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	UILabel mLabel;

	// An input field in a scene types into its label: one that was never set is a label on the field's own object.
	public UILabel label
	{
		get { if (mLabel == null) mLabel = gameObject.AddComponent<UILabel>(); return mLabel; }
		set { mLabel = value; }
	}
}
