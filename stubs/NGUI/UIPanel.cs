// Stand-in for NGUI 2.x UIPanel: the panel that clips its widgets to a rectangle.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	Vector4 mClipRange = Vector4.zero;

	// Centre x, y and size z, w of the clipping rectangle in the panel's space.
	public Vector4 clipRange
	{
		get { return mClipRange; }
		set { mClipRange = value; }
	}

	// How far the rectangle min..max must move to come inside the clipping rectangle.
	public Vector3 CalculateConstrainOffset (Vector2 min, Vector2 max)
	{
		float offsetX = mClipRange.z * 0.5f;
		float offsetY = mClipRange.w * 0.5f;
		Vector2 minArea = new Vector2(mClipRange.x - offsetX, mClipRange.y - offsetY);
		Vector2 maxArea = new Vector2(mClipRange.x + offsetX, mClipRange.y + offsetY);

		float contentX = max.x - min.x;
		float contentY = max.y - min.y;

		if (contentX > maxArea.x - minArea.x)
		{
			float diff = contentX - (maxArea.x - minArea.x);
			minArea.x -= diff;
			maxArea.x += diff;
		}

		if (contentY > maxArea.y - minArea.y)
		{
			float diff = contentY - (maxArea.y - minArea.y);
			minArea.y -= diff;
			maxArea.y += diff;
		}

		Vector3 offset = Vector3.zero;
		if (min.x < minArea.x) offset.x += minArea.x - min.x;
		if (max.x > maxArea.x) offset.x -= max.x - maxArea.x;
		if (min.y < minArea.y) offset.y += minArea.y - min.y;
		if (max.y > maxArea.y) offset.y -= max.y - maxArea.y;
		return offset;
	}
}
