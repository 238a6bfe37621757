// Stand-in for NGUI 2.x UISprite: a widget showing one sprite of an atlas, optionally filled in part.
using UnityEngine;

public class UISprite : UIWidget
{
	public enum Type
	{
		Simple,
		Sliced,
		Filled,
	}

	public enum FillDirection
	{
		Horizontal,
	}

	public UIAtlas atlas;
	public string spriteName;
	public Type type = Type.Simple;
	public FillDirection fillDirection = FillDirection.Horizontal;

	float mFillAmount = 1f;

	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}
}
