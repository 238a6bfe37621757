// Stand-in for NGUI 2.x UIWidget: the base of every drawn UI element (colour and alpha).
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
	Color mColor = Color.white;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public float alpha
	{
		get { return mColor.a; }
		set { Color c = mColor; c.a = value; mColor = c; }
	}
}
