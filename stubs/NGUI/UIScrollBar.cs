// Stand-in for NGUI 2.x UIScrollBar: a scroll bar holding its position from 0 to 1.
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
	float mScroll = 0f;

	public float scrollValue
	{
		get { return mScroll; }
		set { mScroll = Mathf.Clamp01(value); }
	}
}
