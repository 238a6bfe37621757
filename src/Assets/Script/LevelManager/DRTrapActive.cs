/*
 * Keeps linked trap tiles inactive from Start until TrapActive, which turns off this object's
 * collider and activates every linked tile.
 */
using UnityEngine;

public class DRTrapActive : MonoBehaviour {	
	
	public DRChangeTile[] linkTraps;
	
	void Start () {
		if(linkTraps != null)
		{
			foreach(DRChangeTile go in linkTraps)
			{
				go.Active(false);
			}
		}
	}
	
	public void TrapActive()
	{

		gameObject.collider.enabled = false;
		
		if(linkTraps != null)
		{
			foreach(DRChangeTile go in linkTraps)
			{
				go.Active(true);
			}
		}
	}
}
