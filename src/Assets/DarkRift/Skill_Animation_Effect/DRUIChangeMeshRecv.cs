/*
 * Swaps back from the transform copy to its original object and queues the given clip there.
 */
using UnityEngine;

public class DRUIChangeMeshRecv : MonoBehaviour 
{
	private GameObject original;

	public void SetOriginalObj(GameObject origin)
	{
		original = origin;
	}
	
	public void SetActiveTrans(string anim)
	{
		if( original )
		{
			original.SetActive(true);
			
			gameObject.SetActive(false);
			original.animation.PlayQueued(anim, (QueueMode)2);
		}
	}
}
