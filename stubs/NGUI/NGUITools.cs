// Stand-in for NGUI 2.x NGUITools: helpers for adding children, finding the UI camera and the sound volume.
using UnityEngine;

static public class NGUITools
{
	static bool mLoaded = false;
	static float mGlobalVolume = 1f;

	// Volume of UI sounds, kept in the player's preferences under "Sound".
	static public float soundVolume
	{
		get
		{
			if (!mLoaded)
			{
				mLoaded = true;
				mGlobalVolume = PlayerPrefs.GetFloat("Sound", 1f);
			}
			return mGlobalVolume;
		}
		set
		{
			if (mGlobalVolume != value)
			{
				mLoaded = true;
				mGlobalVolume = value;
				PlayerPrefs.SetFloat("Sound", value);
			}
		}
	}

	// A copy of the prefab placed under the parent at its origin.
	static public GameObject AddChild (GameObject parent, GameObject prefab)
	{
		GameObject go = GameObject.Instantiate(prefab) as GameObject;

		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	// The first active camera that draws the given layer.
	static public Camera FindCameraForLayer (int layer)
	{
		int layerMask = 1 << layer;
		Object[] cameras = Object.FindObjectsOfType(typeof(Camera));

		foreach (Object o in cameras)
		{
			Camera cam = o as Camera;
			if ((cam.cullingMask & layerMask) != 0) return cam;
		}
		return null;
	}

	// Share of the way a spring of this strength covers in deltaTime seconds (one step per millisecond).
	static internal float SpringLerp (float strength, float deltaTime)
	{
		if (deltaTime > 1f) deltaTime = 1f;
		int ms = Mathf.RoundToInt(deltaTime * 1000f);
		return 1f - Mathf.Pow(1f - Mathf.Clamp01(0.001f * strength), ms);
	}
}
