// Stand-in for NGUI 2.x UIDraggablePanel: a clipped panel whose content is scrolled by dragging.
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class UIDraggablePanel : MonoBehaviour
{
	public delegate void OnDragFinished ();

	public OnDragFinished onDragFinished;

	Vector3 mMomentum = Vector3.zero;

	public UIPanel panel
	{
		get { return GetComponent<UIPanel>(); }
	}

	// Momentum left from the last drag.
	public Vector3 currentMomentum
	{
		get { return mMomentum; }
	}

	// The rectangle the active widgets under the panel cover, in the panel's space. A widget covers the
	// unit square around its position, scaled by its own and its parents' scales.
	public Bounds bounds
	{
		get
		{
			UIWidget[] widgets = GetComponentsInChildren<UIWidget>();
			if (widgets.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);

			Vector3 vMin = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			Vector3 vMax = new Vector3(float.MinValue, float.MinValue, float.MinValue);

			foreach (UIWidget w in widgets)
			{
				for (int corner = 0; corner < 4; ++corner)
				{
					Vector3 p = new Vector3((corner & 1) == 0 ? -0.5f : 0.5f, (corner & 2) == 0 ? -0.5f : 0.5f, 0f);

					for (Transform t = w.transform; t != null && t != transform; t = t.parent)
					{
						Vector3 s = t.localScale;
						p = new Vector3(p.x * s.x, p.y * s.y, p.z * s.z) + t.localPosition;
					}
					vMin = new Vector3(Mathf.Min(vMin.x, p.x), Mathf.Min(vMin.y, p.y), Mathf.Min(vMin.z, p.z));
					vMax = new Vector3(Mathf.Max(vMax.x, p.x), Mathf.Max(vMax.y, p.y), Mathf.Max(vMax.z, p.z));
				}
			}
			return new Bounds((vMin + vMax) * 0.5f, vMax - vMin);
		}
	}

	// Scrolls the content back to its start: its top left corner at the top left of the clipping rectangle.
	public void ResetPosition ()
	{
		SpringPanel sp = GetComponent<SpringPanel>();
		if (sp != null) sp.enabled = false;

		Bounds b = bounds;
		if (b.min.x == b.max.x || b.min.y == b.max.y) return;

		UIPanel p = panel;
		Vector4 cr = p.clipRange;
		float ox = b.min.x + cr.z * 0.5f;
		float oy = b.max.y - cr.w * 0.5f;

		Vector3 pos = transform.localPosition;
		pos.x += cr.x - ox;
		pos.y += cr.y - oy;
		transform.localPosition = pos;

		cr.x = ox;
		cr.y = oy;
		p.clipRange = cr;
	}
}
