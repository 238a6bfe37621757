/*
 * Holds trap tuning values set in the inspector and has no behaviour of its own.
 */
using UnityEngine;

public class DRTrap : MonoBehaviour {

	public GameObject TrapObject; 
	public float TrapShowWaitTime = 3;
	
	public int ShowTrapCount = 3;
	public float TrapSpeed = 1.0f;
	public float TrapInterval = 0.5f;

	public int TrapLeftRightStartOffsetMeter = 4;

}
