/*
 * Screen fade singleton that drives the brightness of the DRVignetting effect on MainCamera.
 * FadeOut and FadeIn jump brightness to one extreme and set a flag. For fadeTime seconds after
 * that, Update moves brightness toward the opposite extreme. The fade that ends near 10 also
 * switches the vignetting off when it finishes.
 */
using UnityEngine;

public class DRFadeMgr : MonoBehaviour 
{
	static DRFadeMgr 	s_Instance = null;		// singleton instance
	public static DRFadeMgr instance
	{
		get
		{
			if( s_Instance == null )
			{
				// Looks for an existing manager in the scene first, and creates a new GameObject
				// with one only when none is found.
				s_Instance = FindObjectOfType( typeof(DRFadeMgr) ) as DRFadeMgr;
			}
			
			if( s_Instance == null )
			{
				GameObject gameObj = new GameObject("DRFadeMgr");
				s_Instance = gameObj.AddComponent( typeof( DRFadeMgr ) ) as DRFadeMgr;
			}

			return s_Instance;
		}
	}
	
	void OnDestroy () 
	{
		s_Instance = null;
	}

	float			fLevelLoadStartTime;	// change level start time
	public float		fadeSpeed = 2f;		// change speed
	public float		fadeTime = 1f;		// fade out and fadein time
	public GameObject	MainCamera;			// reference of MainCamera
	DRVignetting fadeVignetting;
	bool			bEnable = false;
	bool			fadeOut = false;
	bool			fadeIn = false;

	// Use this for initialization
	void Start () 
	{
		s_Instance = this;
		
		if( MainCamera != null )
		{
			fadeVignetting = MainCamera.GetComponent<DRVignetting>();
			// bEnable stays false when there is no camera or no DRVignetting, which turns Update,
			// FadeOut and FadeIn into no-ops.
			if( fadeVignetting != null )	bEnable = true;
			else
			{
				Debug.Log("MainCamera.GetComponent<Vignetting>() is FAILED!");
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if( bEnable && fadeIn )
		{
			if( fLevelLoadStartTime + fadeTime >= Time.time )
			{
				// Lerp with t = deltaTime * fadeSpeed. At 60 fps and speed 2, t is about 0.033, so
				// each frame closes about 3% of the remaining gap, which slows as it nears -10.
				if( fadeVignetting != null )	fadeVignetting.brightness = Mathf.Lerp( fadeVignetting.brightness, -10.0f , Time.deltaTime * fadeSpeed);
			}
			else
			{
				fadeIn = false;
			}		
		}
		
		if( bEnable && fadeOut )
		{
			if( fLevelLoadStartTime + fadeTime >= Time.time )
			{
				if( fadeVignetting != null )		fadeVignetting.brightness = Mathf.Lerp( fadeVignetting.brightness, 10.0f , Time.deltaTime * fadeSpeed);
			}
			else
			{
				fadeOut = false;
				fadeVignetting.enabled = false;
			}		
		}
	}

	public void FadeOut(float fadeinTime)
	{
		if( bEnable )
		{
			if( !fadeVignetting.enabled)
			{
				fadeVignetting.enabled = true;
			}
			
			fadeOut = false;
			fadeIn = true;
			
			fLevelLoadStartTime = Time.time;		
			fadeVignetting.brightness = 10f;
		}
	}
	
	public void FadeIn(float fadeinTime)
	{
		if( bEnable )
		{
			if( !fadeVignetting.enabled)
			{
				fadeVignetting.enabled = true;
			}
			
			fadeOut = true;
			fadeIn = false;
	
			fLevelLoadStartTime = Time.time;		
			fadeVignetting.brightness = -10f;
		}
	}
}
