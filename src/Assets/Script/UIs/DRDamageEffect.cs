/*
 * Plays four corner damage effects and shakes the game camera when OnDamageEffect is called. A
 * singleton serves callers: the instance property finds or creates it, and Start and OnDestroy
 * keep it current.
 */
using UnityEngine;

public class DRDamageEffect : MonoBehaviour {

	public static DRDamageEffect instance
	{
		get
		{
			if(s_Instance ==null)
			{
				s_Instance = FindObjectOfType(typeof(DRDamageEffect)) as DRDamageEffect;
			}
			
			if(s_Instance == null)
			{
				GameObject game = new GameObject("DRDamageEffect");
				s_Instance = game.AddComponent(typeof(DRDamageEffect)) as DRDamageEffect;			
			}
			
			return s_Instance;
		}
	}
	private static DRDamageEffect s_Instance = null;
	
	/// <summary>
	/// Overwrites the cached reference with this component, so an instance that starts later
	/// replaces one found earlier.
	/// </summary>
	void Start()
	{
		s_Instance = this;
	}

	void OnDestroy()
	{
		s_Instance = null;
	}
	
	public GameObject LeftBottomEffect;
	public GameObject RightBottomEffect;
	public GameObject LeftTopEffect;
	public GameObject RightTopEffect;
		
	/// <summary>
	/// Each corner is activated before its animation plays and is skipped when unassigned; the
	/// camera shake runs even if all four are null.
	/// </summary>
	public void OnDamageEffect()
	{
		if(LeftBottomEffect != null)
		{
			LeftBottomEffect.SetActive(true);
			LeftBottomEffect.animation.Play();
		}

		if(RightBottomEffect != null)
		{
			RightBottomEffect.SetActive(true);
			RightBottomEffect.animation.Play();
		}

		if(LeftTopEffect != null)
		{
			LeftTopEffect.SetActive(true);
			LeftTopEffect.animation.Play();
		}

		if(RightTopEffect != null)
		{
			RightTopEffect.SetActive(true);
			RightTopEffect.animation.Play();
		}	
		
		DRGameMgr.instance.GetCamera().Shake(2.0f, 0.3f);
	}
}
