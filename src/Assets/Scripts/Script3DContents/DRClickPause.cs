/*
 * Handles the in-game pause button, its resume countdown and the pause menu's sound and vibration
 * toggles. Pausing stops play through DRGameMgr unless fever is running, freezes iTween and sets
 * Time.timeScale to 0. Resuming restores the time scale and restarts StartCount, which plays the
 * count objects and only after CountDelay seconds restarts play and re-enables input. bPause
 * records which state the screen is in and is mirrored to DRGameMgr through SetGamePauseState.
 * Start puts the game in the paused state and runs the same countdown before the first run.
 */
using UnityEngine;
using System.Collections;

public class DRClickPause : MonoBehaviour {

    public Collider UIPauseCollider;			//Pause Click up
	
	/// <summary>
	/// True until the first countdown runs; StartCount then adds a one-second lead-in and clears
	/// it.
	/// </summary>
	private bool bStart = false;
	
	public GameObject ShowCountObj;

	private GameObject Play_UI;
	
	
	public GameObject Pause ;//Pause Text

	//Top
	public GameObject Btn_Help_Login ;//Help button
	public GameObject Btn_Set_Login ;//Set button

	//bottom
	public GameObject Help_Login_Panel ;//Help Panel
	public GameObject Btn_Resume_BG ;//Replay button
	public GameObject Btn_Stop_BG ;//stop btn
	public GameObject Help_Btn_Cancel ;//Help Panel close btn
	
	public GameObject BackMenu_Login_Panel ;//Quit Panel
	
	public GameObject Set_Login_Panel ;//Setting Panel OFF/ON
	public GameObject Set_Btn_Cancel ;//Setting Panel close btn
	
	public GameObject BGM_ON_BTN;
	public GameObject BGM_OFF_BTN;
	public GameObject SFX_ON_BTN;
	public GameObject SFX_OFF_BTN;
	public GameObject VIBRATION_ON_BTN;
	public GameObject VIBRATION_OFF_BTN;
	
	
	public Collider item1_Sprite;
	/// <summary>
	/// Seconds the countdown waits before play resumes; also passed to CountFeverPauseTime on each
	/// pause.
	/// </summary>
	public float CountDelay = 2.75f;
	
    bool            bPause = false;
    /// <summary>
    /// Lets StartCount launch the player's FirstStart routine only once.
    /// </summary>
    bool            bFirstStart = true;
	
    private static DRClickPause s_Instance = null;
    public static DRClickPause instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(DRClickPause)) as DRClickPause;
            }

            if (s_Instance == null)
            {
                GameObject obj = new GameObject("DRClickPause");
                s_Instance = obj.AddComponent(typeof(DRClickPause)) as DRClickPause;
            }
            return s_Instance;
        }
    }

    /// Start
    void Start()
    {		
        // Overrides whatever the property may already have found or created, so this scene
        // component becomes the instance.
        s_Instance = this;		
		bStart = true;
	    bPause = true;
        DRGameMgr.instance.SetGamePauseState(bPause);
		
		Play_UI = GameObject.Find("Play_UI");
		if(Play_UI.transform.FindChild("Camera") != null)
		{
			if(Play_UI.transform.FindChild("Camera").FindChild("Gauge") != null)
			{
				Play_UI.transform.FindChild("Camera").FindChild("Gauge").gameObject.SetActive(false);
			}
		}
		// true.Equals(0) compares a bool with a boxed int and is false, so this collider and the
		// pause collider below start disabled until StartCount re-enables them.
		item1_Sprite.enabled = true.Equals(0);
		DRGameMgr.instance.Play(false);
		
        if (UIPauseCollider)
        {
            UIPauseCollider.enabled = true.Equals(0);
            // Started by name so the StopCoroutine("StartCount") calls in the resume paths can
            // cancel a running count.
            StartCoroutine("StartCount");
        }
    }

    /// <summary>
    /// Toggles between paused and counting down. The resume branch acts only when UIPauseCollider
    /// is set, and it disables that collider so the button cannot be tapped again until StartCount
    /// finishes.
    /// </summary>
    public void ClickThis()
    {
	
	    if (bPause == false)
	    {

		    OpenSetting();
		 
		    if (DRGameMgr.instance.FeverStart == false)
		    {
		        DRGameMgr.instance.Play(false);
		    }

		    iTween.Pause();
		
		    bPause = true;

		    Pause.SetActive(true);

		    DRGameMgr.instance.CountFeverPauseTime(CountDelay);
			
			item1_Sprite.enabled = false;
	
		    DRGameMgr.instance.SetGamePauseState(bPause);
		
		    // At a scale of 0, time-based updates stand still until a resume path or ShowMenu sets
		    // it back to 1.
		    Time.timeScale = 0.000f;
			
	    }
        else
        {
            Pause.SetActive(false);

	        if (UIPauseCollider)
            {
                // Each count animation is set to normal speed before StartCount replays it.
                ShowCountObj.transform.FindChild("1").animation["Count_01"].speed = 1;
		        ShowCountObj.transform.FindChild("2").animation["Count_02"].speed = 1;
		        ShowCountObj.transform.FindChild("3").animation["Count_03"].speed = 1;
		        ShowCountObj.transform.FindChild("go").animation["Count_go"].speed = 1;
		    
                UIPauseCollider.enabled = true.Equals(0);
                StopCoroutine("StartCount");
                StartCoroutine("StartCount");
		        // Must be restored for the countdown to finish, because the WaitForSeconds calls
		        // in StartCount count scaled time and would never elapse at a scale of 0.
		        Time.timeScale = 1.0f;
	        } 
        }
    }
	
	/// <summary>
	/// Pauses like ClickThis's pause branch, but unconditionally and without showing the pause text
	/// or refreshing the settings buttons.
	/// </summary>
	public void ClickThis_itemPause()
	{
		Debug.Log("TempMemberInfo.ClickThis_itemPause==");
		if (DRGameMgr.instance.FeverStart == false){
		    DRGameMgr.instance.Play(false);
		}
		
		iTween.Pause();
	
		bPause = true;

	
		DRGameMgr.instance.CountFeverPauseTime(CountDelay);
		
		item1_Sprite.enabled = false;
		
		DRGameMgr.instance.SetGamePauseState(true);
		Debug.Log(" DRGameMgr.instance.SetGamePauseState(true);==");
		
		Time.timeScale = 0f;
	}
	
	/// <summary>
	/// Same toggle as ClickThis, minus the pause text and the settings refresh.
	/// </summary>
	public void ClickThis_item()
	{
		if (bPause == false)
	    {
	        if (DRGameMgr.instance.FeverStart == false)
		    {
		        DRGameMgr.instance.Play(false);
		    }

            iTween.Pause();

		    bPause = true;
		    
            DRGameMgr.instance.CountFeverPauseTime(CountDelay);
			
			item1_Sprite.enabled = false;
	
		    DRGameMgr.instance.SetGamePauseState(bPause);
		
		    Time.timeScale = 0f;
	    } 
        else 
        {
		    if (UIPauseCollider)
            {
                ShowCountObj.transform.FindChild("1").animation["Count_01"].speed = 1;
		        ShowCountObj.transform.FindChild("2").animation["Count_02"].speed = 1;
		        ShowCountObj.transform.FindChild("3").animation["Count_03"].speed = 1;
		        ShowCountObj.transform.FindChild("go").animation["Count_go"].speed = 1;
		    
                UIPauseCollider.enabled = true.Equals(0);
                StopCoroutine("StartCount");
                StartCoroutine("StartCount");
		        Time.timeScale = 1.0f;
	        } 
        }
    }

    void OnDestroy()
    {
        s_Instance = null;
    }

    /// <summary>
    /// On the first run only, waits one second and then starts the player's FirstStart once. Each
    /// count object is deactivated and reactivated so whatever runs on activation starts over.
    /// After CountDelay seconds, play resumes unless fever is running, input and the item collider
    /// return, the pause flag clears and iTween resumes; the count object is hidden 2.3 seconds
    /// later.
    /// </summary>
    IEnumerator StartCount()
    {
		
        if (bStart == true)
        {
            yield return new WaitForSeconds(1.0f);
			bStart = false;
            if (bFirstStart == true)
            {
                StartCoroutine(DRGameMgr.instance.GetPlayer().FirstStart());
                bFirstStart = false;
            }
        }		

        ShowCountObj.SetActive(false);
		ShowCountObj.SetActive(true);
		ShowCountObj.transform.FindChild("1").gameObject.SetActive(false);
		ShowCountObj.transform.FindChild("1").gameObject.SetActive(true);
		
		ShowCountObj.transform.FindChild("2").gameObject.SetActive(false);
		ShowCountObj.transform.FindChild("2").gameObject.SetActive(true);

		ShowCountObj.transform.FindChild("3").gameObject.SetActive(false);
		ShowCountObj.transform.FindChild("3").gameObject.SetActive(true);

		ShowCountObj.transform.FindChild("go").gameObject.SetActive(false);
		ShowCountObj.transform.FindChild("go").gameObject.SetActive(true);


        yield return new WaitForSeconds(CountDelay);

        if (DRGameMgr.instance.FeverStart == false)
        {
            DRGameMgr.instance.Play(true);
        }

        UIPauseCollider.enabled = true;
        bPause = false;
        DRGameMgr.instance.SetGamePauseState(bPause);
		
		item1_Sprite.enabled = true;
        iTween.Resume();
		
		// Shows the gauge that Start hid, now that the countdown has ended.
		if(Play_UI.transform.FindChild("Camera") != null)
		{
			if(Play_UI.transform.FindChild("Camera").FindChild("Gauge") != null)
			{
				Play_UI.transform.FindChild("Camera").FindChild("Gauge").gameObject.SetActive(true);
			}
		}

        yield return new WaitForSeconds(2.3f);
		ShowCountObj.SetActive(false);
        yield break;
    }
	
	// Top & Bottom
	//Stop
	public void StopGame()
	{
		BackMenu_Login_Panel.SetActive(true);
	
		Help_Login_Panel.SetActive(false);
		Help_Btn_Cancel.SetActive(false);
		
		Btn_Help_Login.SetActive(false);
		Btn_Set_Login.SetActive(false);
		Btn_Resume_BG.SetActive(false);
		Btn_Stop_BG.SetActive(false);
	}
	//Help
	private void ShowHelpTitle ()
	{
		Help_Login_Panel.SetActive(true);
		Help_Btn_Cancel.SetActive(true);
		Btn_Help_Login.SetActive(false);
        Btn_Set_Login.SetActive(false);
		Btn_Resume_BG.SetActive(false);
		Btn_Stop_BG.SetActive(false);
	}
	private void CloseHelpTitle()
	{
		Help_Login_Panel.SetActive(false);
		Help_Btn_Cancel.SetActive(false);
		Btn_Help_Login.SetActive(true);
        Btn_Set_Login.SetActive(true);
		Btn_Resume_BG.SetActive(true);
		Btn_Stop_BG.SetActive(true);
	}
	//Setting
	private void ShowSetTitle()
	{
		Help_Login_Panel.SetActive(false);
		Help_Btn_Cancel.SetActive(false);
		Btn_Help_Login.SetActive(false);
		Btn_Set_Login.SetActive(false);
		Btn_Resume_BG.SetActive(false);
		BackMenu_Login_Panel.SetActive(false);
		Btn_Stop_BG.SetActive(false);
		
		Set_Login_Panel.SetActive(true);
		Set_Btn_Cancel.SetActive(true);
	}
	private void CloseSetTitle()
	{
		Set_Login_Panel.SetActive(false);
		Set_Btn_Cancel.SetActive(false);
		Btn_Help_Login.SetActive(true);
		Btn_Set_Login.SetActive(true);
		Btn_Resume_BG.SetActive(true);
		Btn_Stop_BG.SetActive(true);
	}
	
	/// <summary>
	/// Records the meters reached as depth, and restores the time scale before loading the Result
	/// scene so that scene does not open frozen.
	/// </summary>
	private void ShowMenu()
	{
		DRDataStorageMgr.instance.SetDepth(DRGameMgr.instance.GetMeters(true));
		Time.timeScale = 1.0f;
		Application.LoadLevel("Result");
	}
	
	private void CloseMenuTitle()
	{
		BackMenu_Login_Panel.SetActive(false);
		Btn_Help_Login.SetActive(true);
        Btn_Set_Login.SetActive(true);
		Btn_Resume_BG.SetActive(true);
		Btn_Stop_BG.SetActive(true);
	}
	
	/// <summary>
	/// When the app goes to the background during play, pauses through ClickThis, except in the
	/// tutorial scene or during in-game billing.
	/// </summary>
	void OnApplicationPause(bool pauseStatus) 
	{
	    if (pauseStatus == true) 
	    {
	        if (bPause == false)
		    {
			    if(Application.loadedLevelName != "tutorial")
			    {
                	if(DRGameMgr.instance.GetInGameBilling() == false)
                	    ClickThis();
			    }
		    }
	    }
	}
	

	
	/// <summary>
	/// The bool returned by Change_BGM_State decides whether music is turned on or off and which
	/// button shows; ClickSFX and ClickVIB follow the same pattern.
	/// </summary>
	public void ClickBGM()
	{
		if(DRDataStorageMgr.instance.Change_BGM_State())
		{
			DRGameMgr.instance.TurnBGMSound(true);
				
			BGM_ON_BTN.SetActive(true);
			BGM_OFF_BTN.SetActive(false);
		}
		else
		{
			DRGameMgr.instance.TurnBGMSound(false);
			
			BGM_ON_BTN.SetActive(false);
			BGM_OFF_BTN.SetActive(true);
			
		}
	}
	
	public void ClickSFX()
	{
		if(DRDataStorageMgr.instance.Change_SFX_State())
		{
			DRGameMgr.instance.TurnSFXSound(true);
			
			SFX_ON_BTN.SetActive(true);
			SFX_OFF_BTN.SetActive(false);
		}
		else
		{
			DRGameMgr.instance.TurnSFXSound(false);
			
			SFX_ON_BTN.SetActive(false);
			SFX_OFF_BTN.SetActive(true);
			
		}
	}
	
	public void ClickVIB()
	{
		if(DRDataStorageMgr.instance.Change_VIB_State())
		{
			DRGameMgr.instance.SetEnableVibration(true);
			
			VIBRATION_ON_BTN.SetActive(true);
			VIBRATION_OFF_BTN.SetActive(false);
		}
		else
		{
			DRGameMgr.instance.SetEnableVibration(false);
			VIBRATION_ON_BTN.SetActive(false);
			VIBRATION_OFF_BTN.SetActive(true);
			
		}
	}
	
	/// <summary>
	/// Syncs the three on/off button pairs with the stored settings; ClickThis calls this on every
	/// pause.
	/// </summary>
	public void OpenSetting()
	{
		if(DRDataStorageMgr.instance.BGM_State() == true)
		{
		    BGM_ON_BTN.SetActive(true);
		    BGM_OFF_BTN.SetActive(false);
			
		}
		else
		{
		    BGM_ON_BTN.SetActive(false);
		    BGM_OFF_BTN.SetActive(true);
		}
		if(DRDataStorageMgr.instance.SFX_State() == true)
		{
		    SFX_ON_BTN.SetActive(true);	
		    SFX_OFF_BTN.SetActive(false);
		}
		else
		{
		    SFX_ON_BTN.SetActive(false);	
		    SFX_OFF_BTN.SetActive(true);
		}
		
		if(DRDataStorageMgr.instance.VIB_State()== true)
		{
			VIBRATION_ON_BTN.SetActive(true);
			VIBRATION_OFF_BTN.SetActive(false);
		}
		else
		{
			VIBRATION_ON_BTN.SetActive(false);
			VIBRATION_OFF_BTN.SetActive(true);
		}
	}
	
	
}
