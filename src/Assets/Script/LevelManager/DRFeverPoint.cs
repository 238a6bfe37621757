/*
 * Per-object data: a next-level-loading flag and an oxygen refill amount, default 30.
 */
using UnityEngine;

public class DRFeverPoint : MonoBehaviour {
	public bool NextLevelLoading = false;
	public float RefillOxygen = 30.0f;
}
