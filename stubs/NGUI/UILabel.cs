// Stand-in for NGUI 2.x UILabel: a widget holding a text in a font.
using UnityEngine;

public class UILabel : UIWidget
{
	UIFont mFont;

	// Every label in a scene has its font: one that was never set is a blank font on the label's own object.
	public UIFont font
	{
		get { if (mFont == null) mFont = gameObject.AddComponent<UIFont>(); return mFont; }
		set { mFont = value; }
	}

	string mText = "";

	public string text
	{
		get { return mText; }
		set { mText = (value != null) ? value : ""; }
	}

	// No line width or line count limit is set on the stand-in's labels, so the printed text is the whole text.
	public string processedText
	{
		get { return mText; }
	}
}
