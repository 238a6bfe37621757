/*
 * Each time it is enabled, it waits waitStartTime seconds, then either activates nextObj and
 * optionally plays changeAnim on it, or, when targetDisable is set, hides nextObj's sprite and
 * stops its particle emission. Disabling it restores the sprite, emission and scale, then
 * deactivates nextObj.
 */
using UnityEngine;
using System.Collections;

public class DREvent : MonoBehaviour 
{
	public GameObject nextObj;		// 이벤트를 진행할 오브젝트변수
	public float waitStartTime;		// 이벤트 시작시까지 기다릴 시간
	public bool targetDisable = false;	// 이벤트를 진행할 오브젝트가 비활성화 되있는지 체크
	
	private Vector3 initialScale;
	
	public string changeAnim = string.Empty;
	public bool AnimationPlay = true;

	void OnEnable () 
	{
		if(null != nextObj)
		{
			// Saved so OnDisable can put nextObj's scale back.
			initialScale = nextObj.transform.localScale;
			StartCoroutine(EventUpdate()); 	
		}
	}
	
	void OnDisable () 
	{
		if(null != nextObj)
		{
			UISprite sprite = nextObj.GetComponent<UISprite>();
			
			if(null != sprite)
			{
				sprite.enabled = true;
			}
			
			ParticleSystem particle = nextObj.GetComponent<ParticleSystem>();
			
			if(null != particle)
			{
				particle.enableEmission = true;
			}
			
			nextObj.transform.localScale = initialScale;
			nextObj.SetActive(false);
		}
	}

	/// <summary>
	/// 이벤트 업데이트 (코루틴)
	/// </summary>
	IEnumerator EventUpdate ()
	{
		yield return new WaitForSeconds(waitStartTime); 
		
		// changeAnim plays only when it is non-empty and AnimationPlay is true.
		if(targetDisable == false)
		{
			nextObj.SetActive(true);
			
			if( changeAnim != string.Empty )
			{
				if(true == AnimationPlay)
				{
					nextObj.animation.Play(changeAnim);
				}
			}
		}
		else
		{
			UISprite sprite = nextObj.GetComponent<UISprite>();
			
			if(null != sprite)
			{
				sprite.enabled = false;
			}
			
			ParticleSystem particle = nextObj.GetComponent<ParticleSystem>();
			
			if(null != particle)
			{
				particle.enableEmission = false;
			}
		}
	}
}
