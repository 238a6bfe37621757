/*
 * Spawns a hidden copy of transformObject as a sibling with the same local position, scale and
 * rotation, and tells the copy which object it came from. SetActiveTrans swaps visibility to the
 * copy and queues a clip on it. Destroying this object also destroys the copy.
 */
using UnityEngine;

public class DRUIChangeMesh : MonoBehaviour 
{
	public 	GameObject	transformObject;

	private GameObject  transObj;
	private DRUIChangeMeshRecv transObjRecv;

	void Start()
	{
		if( transformObject != null )
		{			
			transObj = Instantiate(transformObject) as GameObject;
			
			if(null != transObj)
			{
				transObj.transform.parent = gameObject.transform.parent;
				transObj.transform.localPosition = gameObject.transform.localPosition;
				transObj.transform.localScale = gameObject.transform.localScale;
				transObj.transform.localEulerAngles = gameObject.transform.localEulerAngles;
				
				transObjRecv = transObj.GetComponent<DRUIChangeMeshRecv>();
				
				if(null != transObjRecv)
				{
					transObjRecv.SetOriginalObj(gameObject);
				}
				
				transObj.SetActive(false);
			}
		}
	}

	void OnDestroy()
	{
		if(transObj != null)
		{
			Destroy(transObj);
		}
	}
	
	public void SetActiveTrans(string anim)
	{
		if( transObj )
		{
			transObj.SetActive(true);
			
			gameObject.SetActive(false);
			transObj.animation.PlayQueued(anim, (QueueMode)2);				
		}
	}
}
