// Stand-in for NGUI 2.x UIFont: the font a UILabel prints with, measuring printed text.
using UnityEngine;

public class UIFont : MonoBehaviour
{
	public enum SymbolStyle
	{
		None,
	}

	// Size of the printed text in units of the font size: each line is one unit high; a wide (Hangul, CJK)
	// character advances one unit, any other character half a unit.
	public Vector2 CalculatePrintedSize (string text, bool encoding, SymbolStyle symbolStyle)
	{
		if (string.IsNullOrEmpty(text)) return Vector2.zero;

		string[] lines = text.Split('\n');
		float width = 0f;

		foreach (string line in lines)
		{
			float w = 0f;
			foreach (char ch in line) w += (ch >= 0x1100) ? 1f : 0.5f;
			if (w > width) width = w;
		}
		return new Vector2(width, lines.Length);
	}
}
