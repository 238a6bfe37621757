/*
 * Drives animation events on a character or effect object. String arguments of the form
 * 'name;value;' are split at each ';'. The parts are then used to spawn effect prefabs from the FX
 * resource folder, parent them to a named descendant, queue animation clips, switch to a transform
 * model or change the face. m_indexList is shared scratch space that each parsing handler fills
 * and then clears. m_dictionary remembers effects spawned by the once-only handler so they can be
 * skipped, removed one by one, or all destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class DRAnimationEvent : MonoBehaviour
{
	private List<int> m_indexList;
	
	string effectStr;
	
	string nodeNameStr;
	Transform[]findObjects;
	Transform findObj;
	
	string animationNameStr;
	string faceNameStr;

	/// <summary>
	/// Keyed by effect prefab name, holding one spawned instance per name, filled only by
	/// OnAttachEffectToNodeOnce.
	/// </summary>
	Dictionary<string, GameObject> m_dictionary;
	GameObject particleSystem;

	/// <summary>
	/// A keep handler skips its action keepCountLimit times and acts on the next call, after which
	/// the matching keepCount goes back to 0.
	/// </summary>
	int keepCountLimit;
	int keepTransformCountLimit;

	int keepCount;
	int keepTransformCount;
	
	int keepFaceCountLimit;
	int keepFaceCount;

	DRPlayerFace faces;
	DRUIChangeMesh transModel;
	
	
	void Awake()
	{
		m_indexList = new List<int>();
		// Captured once, so descendants added after Awake are never matched by name lookups.
		findObjects = gameObject.GetComponentsInChildren<Transform>();
		m_dictionary = new Dictionary<string, GameObject>();
		faces = gameObject.GetComponent<DRPlayerFace>();
		transModel = gameObject.GetComponent<DRUIChangeMesh>();
	}

	void OnDestroy()
	{
		if( null != m_indexList )
		{
			m_indexList.Clear();
			m_indexList = null;
		}

		findObjects = null;
		findObj = null;

		if( null != m_dictionary )
		{
			m_dictionary.Clear();
			m_dictionary = null;
		}
			
		particleSystem = null;
		faces = null;
	}
	
	
	void OnEffect(string eventStr)
	{
		if(null == eventStr)
		{
			return;
		}
		
		string str1 = "FX/";
		str1 += eventStr;
		
		GameObject effectObj = Instantiate(Resources.Load(str1)) as GameObject;		
	}
	
	void OnAttachEffectToNode(string eventStr)
	{
		if(null == eventStr)
		{
			return;
		}
		
		// Records where each ';' sits, and at least two are needed. For 'Spark;Hand_R;' the
		// indexes are 5 and 12, giving effect 'Spark' and node Substring(6, 12-5-1=6) = 'Hand_R'.
		for(int i = 0; i < eventStr.Length; i++)
		{
			if(eventStr[i].Equals(';'))
			{
				m_indexList.Add(i);
			}
		}

		if(m_indexList.Count < 3)
		{
			effectStr = eventStr.Substring(0, m_indexList[0]);
			nodeNameStr = eventStr.Substring(m_indexList[0] + 1, m_indexList[1] - m_indexList[0] - 1);
		}
		else
		{
			effectStr = eventStr.Substring(0, m_indexList[0]);
			nodeNameStr = eventStr.Substring(m_indexList[0] + 1, m_indexList[1] - m_indexList[0] - 1);
		}
		
		// 'this' targets the object itself. Otherwise, when several descendants share the name,
		// the last one in the cached array wins.
		if(nodeNameStr == "this")
		{
			findObj = gameObject.transform;
		}
		else
		{
			foreach(Transform child in findObjects)
			{
				if(child.name == nodeNameStr)
				{
					findObj = child;
				}
			}
		}
		
		if(null == findObj)
		{
			Debug.Log("Node Not Find: " + nodeNameStr);
			return;
		}

		string str1 = "FX/";
		str1 += effectStr;
		
		GameObject meshObj = Instantiate(Resources.Load(str1)) as GameObject;
		if(null != meshObj)
		{
			// Read while the new instance has no parent, then reapplied as local values so the
			// prefab's own offset, rotation and scale become relative to the node.
			Vector3 localPos = meshObj.gameObject.transform.position;
			Vector3 localRot = meshObj.gameObject.transform.localEulerAngles;
			Vector3 localScale = meshObj.gameObject.transform.localScale;
			
			meshObj.gameObject.transform.parent = findObj;
			meshObj.transform.localEulerAngles = localRot;
			meshObj.transform.localPosition = localPos;
			meshObj.transform.localScale = localScale;
		}

		// Cleared so the next event starts with no node and no semicolon positions left over.
		findObj = null;
		m_indexList.Clear();
	}
	
	void OnAttachEffectToNodeOnce(string eventStr)
	{
		if(null == eventStr)
		{
			return;
		}
		
		for(int i = 0; i < eventStr.Length; i++)
		{
			if(eventStr[i].Equals(';'))
			{
				m_indexList.Add(i);
			}
		}
		
		if(m_indexList.Count < 3)
		{
			effectStr = eventStr.Substring(0, m_indexList[0]);
			nodeNameStr = eventStr.Substring(m_indexList[0] + 1, m_indexList[1] - m_indexList[0] - 1);
		}
		else
		{
			effectStr = eventStr.Substring(0, m_indexList[0]);
			nodeNameStr = eventStr.Substring(m_indexList[0] + 1, m_indexList[1] - m_indexList[0] - 1);
		}
		
		// A destroyed entry compares equal to null in Unity, so it is dropped and the effect is
		// spawned again. A live entry means the effect is already attached, so nothing more is
		// done.
		if(true == m_dictionary.ContainsKey(effectStr))
		{
			m_dictionary.TryGetValue(effectStr, out particleSystem);
			if(null != particleSystem)
			{
				m_indexList.Clear();
				return;
			}
			else
			{
				m_dictionary.Remove(effectStr);
			}
		}

		if(nodeNameStr == "this")
		{
			findObj = gameObject.transform;
		}
		else
		{
			foreach(Transform child in findObjects)
			{
				if(child.name == nodeNameStr)
				{
					findObj = child;
				}
			}
		}
		
		if(null == findObj)
		{
			m_indexList.Clear();
			return;
		}
		
		string str1 = "FX/";
		str1 += effectStr;
		
		GameObject meshObj = null;
		
		Object effObj = Resources.Load(str1);
		
		if (effObj == null)
		{
			Debug.LogError("load failed effect: " + str1);
			return;
		}
		else
		{
			meshObj = Instantiate(Resources.Load(str1)) as GameObject;
		}

		if(null != meshObj)
		{
			Vector3 localPos = meshObj.gameObject.transform.position;
			Vector3 localRot = meshObj.gameObject.transform.localEulerAngles;
			Vector3 localScale = meshObj.gameObject.transform.localScale;
			
			// The key cannot already be present here, because a live entry returned earlier and a
			// dead one was removed.
			m_dictionary.Add(effectStr, meshObj);
			
			meshObj.gameObject.transform.parent = findObj;
			meshObj.transform.localEulerAngles = localRot;
			meshObj.transform.localPosition = localPos;
			meshObj.transform.localScale = localScale;
		}
		
		findObj = null;
		m_indexList.Clear();
		particleSystem = null;
	}
	
	
	public void AllRemoveEffects()
	{
		if(null == m_dictionary)
		{
			return;
		}
		
		// Destroys each remembered effect that still exists, then forgets every entry.
		foreach(KeyValuePair<string, GameObject> kv in m_dictionary)
		{
			if(kv.Value)
				Destroy(kv.Value);
		}
		
		m_dictionary.Clear ();
	}
	
	void OnRemoveEffectToNodeOnce(string effectName)
	{
		// Only an entry whose object still exists is destroyed and removed; an entry whose object
		// is already gone stays in the dictionary.
		if(true == m_dictionary.ContainsKey(effectName))
		{
			m_dictionary.TryGetValue(effectName, out particleSystem);
			if(null != particleSystem)
			{
				Destroy(particleSystem);

				m_dictionary.Remove(effectName);
			}
		}
	}
	
	void OnAnimationLink(string animationName)
	{
		if(null == animationName)
		{
			return;
		}
					
		gameObject.animation.PlayQueued(animationName, (QueueMode)2);	
	}
	
	void OnKeepTransformLink(string eventStr)
	{
		if(null == eventStr)
		{
			return;
		}
				
		for(int i = 0; i < eventStr.Length; i++)
		{
			if(eventStr[i].Equals(';'))
			{
				m_indexList.Add(i);
			}
		}

		// Only the text before the first ';' is used, as the clip name handed to DRUIChangeMesh.
		if(m_indexList.Count < 3)
		{
			animationNameStr = eventStr.Substring(0, m_indexList[0]);
		}
		else
		{
			animationNameStr = eventStr.Substring(0, m_indexList[0]);
		}
				
		// Shows the transform model with that clip queued, then destroys this object. Without a
		// DRUIChangeMesh, nothing changes.
		if(transModel != null)
		{
			transModel.SetActiveTrans(animationNameStr);
			Destroy ( gameObject );
		}

		keepTransformCount = 0;
		m_indexList.Clear();	
	}
	
	void OnKeepAnimationLink(string eventStr)
	{
		if(null == eventStr)
		{
			return;
		}
				
		for(int i = 0; i < eventStr.Length; i++)
		{
			if(eventStr[i].Equals(';'))
			{
				m_indexList.Add(i);
			}
		}

		if(m_indexList.Count < 3)
		{
			animationNameStr = eventStr.Substring(0, m_indexList[0]);
			// int.Parse throws when the second field is not a whole number.
			keepCountLimit = int.Parse(eventStr.Substring(m_indexList[0] + 1, m_indexList[1] - m_indexList[0] - 1));
		}
		else
		{
			animationNameStr = eventStr.Substring(0, m_indexList[0]);
			keepCountLimit = int.Parse(eventStr.Substring(m_indexList[0] + 1, m_indexList[1] - m_indexList[0] - 1));
		}

		// With 'Idle;2;' the first two calls only raise keepCount to 1 and then 2. The third call
		// queues 'Idle' and resets the count, so the clip plays on every third event. A limit of 0
		// plays every time.
		if(keepCountLimit > 0 && keepCount < keepCountLimit)
		{
			keepCount++;
			
			m_indexList.Clear();
			
			return;
		}

		// A clip that is missing from the Animation component is skipped, but the counter still
		// resets.
		if(gameObject.animation.GetClip(animationNameStr) != null)
		{	
			gameObject.animation.PlayQueued(animationNameStr, (QueueMode)2);
		}

		keepCount = 0;
		m_indexList.Clear();
	}
	
	void SelfDestroy()
	{
		Destroy(gameObject);
	}

	void SelfShow()
	{
		gameObject.SetActive(true);
	}
	
	void SelfHide()
	{
		gameObject.SetActive(false);
	}

	void SelfChildrenHide()
	{
		for( int i = 0; i < transform.childCount; ++i )
		{
			// Direct children that share this object's name stay active.
			if( gameObject.name != transform.GetChild(i).name )
			{
				transform.GetChild(i).gameObject.SetActive(false);
			}
		}
	}

	void SelfRenderHide()
	{
		for( int i = 0; i < transform.childCount; ++i )
		{
			// Only direct children are checked; deactivating one also hides everything under it.
			if(null != transform.GetChild(i).gameObject.renderer)
			{
				transform.GetChild(i).gameObject.SetActive(false);
			}
		}
	}
	
	void KeepChangeFace(string eventStr)
	{
		if(null == eventStr)
		{
			return;
		}
				
		for(int i = 0; i < eventStr.Length; i++)
		{
			if(eventStr[i].Equals(';'))
			{
				m_indexList.Add(i);
			}
		}
		
		if(m_indexList.Count < 3)
		{
			faceNameStr = eventStr.Substring(0, m_indexList[0]);
			keepFaceCountLimit = int.Parse(eventStr.Substring(m_indexList[0] + 1, m_indexList[1] - m_indexList[0] - 1));
		}
		else
		{
			faceNameStr = eventStr.Substring(0, m_indexList[0]);
			keepFaceCountLimit = int.Parse(eventStr.Substring(m_indexList[0] + 1, m_indexList[1] - m_indexList[0] - 1));
		}
		
		// Counts the same way as OnKeepAnimationLink, then forces the face through the
		// DRPlayerFace found in Awake.
		if(keepFaceCountLimit > 0 && keepFaceCount < keepFaceCountLimit)
		{
			keepFaceCount++;
			
			m_indexList.Clear();
			
			return;
		}
				
		faces.ChangeFaceForce(faceNameStr);
		
		keepFaceCount = 0;
		m_indexList.Clear();
	}
	
	void ForceChangeFace(DRPlayerFace.DRPLAYERFACE face)
	{
		faces.ChangeFaceForce ( face );
	}
}
