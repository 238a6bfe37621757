// Stand-in for NGUI 2.x UIButton: a button that can be switched off by its collider.
using UnityEngine;

public class UIButton : UIButtonColor
{
	public bool isEnabled
	{
		get { Collider col = collider; return col != null && col.enabled; }
		set { Collider col = collider; if (col != null) col.enabled = value; }
	}
}
