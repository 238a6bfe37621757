/*
 * Sends a message straight to Unity's Debug.Log.
 */
using UnityEngine;

public static class DebugUtils {

	public static void Log(string msg)
	{
		Debug.Log(msg);
	}
}
