// Stand-in for NGUI 2.x SpringPosition: springs its object's position to a target, then tells who wants to know.
using UnityEngine;

public class SpringPosition : MonoBehaviour
{
	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public bool worldSpace = false;
	public GameObject eventReceiver;
	public string callWhenFinished;

	float mThreshold = 0f;

	void Update ()
	{
		float delta = Time.deltaTime;
		Vector3 pos = worldSpace ? transform.position : transform.localPosition;

		if (mThreshold == 0f) mThreshold = (target - pos).magnitude * 0.001f;
		pos = Vector3.Lerp(pos, target, NGUITools.SpringLerp(strength, delta));

		if (mThreshold >= (target - pos).magnitude)
		{
			pos = target;
			enabled = false;
		}

		if (worldSpace) transform.position = pos;
		else transform.localPosition = pos;

		if (!enabled && eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
	}

	static public SpringPosition Begin (GameObject go, Vector3 pos, float strength)
	{
		SpringPosition sp = go.GetComponent<SpringPosition>();
		if (sp == null) sp = go.AddComponent<SpringPosition>();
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
