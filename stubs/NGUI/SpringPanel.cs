// Stand-in for NGUI 2.x SpringPanel: springs a clipped panel to a target position, scrolling its clipping rectangle with it.
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class SpringPanel : MonoBehaviour
{
	public Vector3 target = Vector3.zero;
	public float strength = 10f;

	float mThreshold = 0f;

	void Update ()
	{
		float delta = Time.deltaTime;
		Vector3 before = transform.localPosition;

		if (mThreshold == 0f) mThreshold = (target - before).magnitude * 0.005f;
		Vector3 after = Vector3.Lerp(before, target, NGUITools.SpringLerp(strength, delta));

		if (mThreshold >= (after - target).magnitude)
		{
			after = target;
			enabled = false;
		}
		transform.localPosition = after;

		UIPanel panel = GetComponent<UIPanel>();
		Vector4 cr = panel.clipRange;
		cr.x -= after.x - before.x;
		cr.y -= after.y - before.y;
		panel.clipRange = cr;
	}

	static public SpringPanel Begin (GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;

		if (!sp.enabled)
		{
			sp.mThreshold = 0f;
			sp.enabled = true;
		}
		return sp;
	}
}
