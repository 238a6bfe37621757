/*
 * Drives the title screen. Its Start coroutine first resets stored data and applies either default
 * or saved options. It then loads nine local asset bundles while showing a percentage on a loading
 * bar, and after that either logs in through the platform or repeatedly sends a dev auth packet
 * until it goes through. When no platform is stored, Start waits on click flags set by the button
 * handlers. A guest click sends the player straight to the gameplay loading scene. The login click
 * shows the loading bar and polls the network manager's ack event before async-loading the main
 * scene or the tutorial. The remaining handlers toggle help, about and settings panels and keep
 * the BGM/SFX/vibration button pairs matching the stored option state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Common;

public class DRTitleScene : MonoBehaviour 
{
    public GameObject corp_logo;
    public GameObject Terms_Panel;
    public GameObject Black_BG_Sprite;
    public GameObject Btn_Kakao_Login;
   
    public GameObject Btn_Guest_Login;
    public GameObject Btn_Help_Login;
    public GameObject Btn_About_Login;
    public GameObject Btn_Set_Login;
    public GameObject Btn_Exit_Login; //YD
    public GameObject Btn_Game_Login; //YD
    public GameObject Help_Login_Panel;
    public GameObject About_Login_Panel;
    public GameObject Set_Login_Panel;
    public GameObject Title_Texture;

    public GameObject Loading_Bar;
    public UILabel Loading_Text;
    public GameObject AnimationLoadingObject1;
    public GameObject AnimationLoadingObject2;
    public GameObject AnimationLoadingObject3;

    public GameObject guestPlayNoti;
    public Transform Btn_yes1;
    public Transform Btn_yes2;

    public DRSetting Main_SettingPanel;

    public float Off_Corp_logo_Time = 4f;
    public float Off_Title_Time = 2f;
    public float Kakao_AuthorizedWaitTime;
    private bool bTokenSent    = false;

    public AudioSource logoAudio;

    public UISprite straGame;
     /// <summary>
     /// Grouped so the dialog parts can be assigned together in the Inspector. OnApplicationPause
     /// checks whether THIS is active.
     /// </summary>
     [System.Serializable]
    public class NoteDone
    {
        public GameObject THIS;
        public GameObject Btn_Ok;
        public GameObject Btn_Cancle;
        public UILabel THIS_Label;
    }
    public NoteDone noteDone;

    private Dictionary<int, PatchInfo> dictPatchdata = null;
    public GameObject BGM_ON_BTN;
    public GameObject BGM_OFF_BTN;

    public GameObject SFX_ON_BTN;
    public GameObject SFX_OFF_BTN;

    public GameObject VIBRATION_ON_BTN;
    public GameObject VIBRATION_OFF_BTN;

    public GameObject About_Label_YD;
    public GameObject About_Label_DX;
    public class PatchInfo
    {
        public int index;
        public string url;
        public int version;
    }
    private List<int> listNeedPatchIndex = null;

    /// <summary>
    /// Picks ReTry's branch: when true it opens the patch link, and when false it reloads the title
    /// scene. Start sets it false once the bundles have loaded.
    /// </summary>
    private bool isPatchGOGO = false;
    void Awake()
    {
        // WaitForSeconds runs on scaled time, so this reset keeps the many waits below from
        // stalling if an earlier scene left time paused.
        Time.timeScale = 1f;
    }

    /// <summary>
    /// Coroutines are stopped before reloading so the title's polling loops do not keep running
    /// during the scene change.
    /// </summary>
    void ReTry()
    {
        if(isPatchGOGO)
        {
            StartCoroutine("FullPatchgoing");
        }
        else
        {
            StopAllCoroutines();
            Application.LoadLevel("title");
        }
    }
    /// <summary>
    /// Fetches a per-platform text file whose body is itself a URL and opens it in the browser. On
    /// a request error nothing is opened.
    /// </summary>
    IEnumerator FullPatchgoing()
    {
        WWW www = null;

        string fullClientPatchInfo = string.Empty;
        if(Application.platform == RuntimePlatform.Android)
            fullClientPatchInfo = "http://patch-a.example/review/game_patch_aos.txt";   //review
        else if(Application.platform == RuntimePlatform.IPhonePlayer)
            fullClientPatchInfo = "http://patch-b.example/game_patch_ios.txt";

        else
            fullClientPatchInfo = "http://patch-a.example/review/game_patch_aos.txt";   //review

        // The using block disposes the WWW once the text has been read.
        using (www = new WWW(fullClientPatchInfo))
        {
            yield return www;
            if (www.error == null)
            {
                Application.OpenURL(www.text);
            }
        }
    }

    void Update()
    {
    }

    /// <summary>
    /// Runs as a coroutine, so each yield below holds the title flow until that step finishes.
    /// </summary>
    IEnumerator Start () 
    {
        // The provider name set here decides the YD/DX branches below and in the help, about and
        // menu handlers.
        DRNetworkMgr.instance.setProvidersName("DX");

        // Stored data is cleared before the first-play flag and saved options are read below.
        DRDataStorageMgr.instance.ClearAll();

        Btn_Guest_Login.SetActive(false);
        Btn_Help_Login.SetActive(false);
        Btn_About_Login.SetActive(false);
        Btn_Exit_Login.SetActive(false);
        Btn_Game_Login.SetActive(false);
        Btn_Set_Login.SetActive(false);
        Btn_Kakao_Login.SetActive(false);

        Help_Login_Panel.SetActive(false);
        About_Login_Panel.SetActive(false);
        Set_Login_Panel.SetActive(false);


        Common.Packet.CS_USER_OPTION_INFO TempGameOption = null;
        if(DRNetworkMgr.instance.getProvidersName().Equals("YD"))
        {
            TempGameOption = new Common.Packet.CS_USER_OPTION_INFO();
            TempGameOption.m_bIsOnBGM = 1;
            TempGameOption.m_bIsOnEffectSound = 1;
            TempGameOption.m_bIsOnMirrorOfButton = 0;
            TempGameOption.m_bIsOnPushAlarm = 1;
            TempGameOption.m_bIsOnVibration = 1;
            DRDataStorageMgr.instance.SetGameOption(TempGameOption);
        }


        if (DRNetworkMgr.instance.getProvidersName().Equals("DX"))
        {
            // GetFirstPlay() returning 0 means first play: defaults turn BGM, effects, push alarms
            // and vibration on and mirrored buttons off. Otherwise the saved options are loaded
            // through the ref argument and reapplied.
            if (DRDataStorageMgr.instance.GetFirstPlay() == 0)
            {
                TempGameOption = new Common.Packet.CS_USER_OPTION_INFO();
                TempGameOption.m_bIsOnBGM = 1;
                TempGameOption.m_bIsOnEffectSound = 1;
                TempGameOption.m_bIsOnMirrorOfButton = 0;
                TempGameOption.m_bIsOnPushAlarm = 1;
                TempGameOption.m_bIsOnVibration = 1;
                DRDataStorageMgr.instance.SetGameOption(TempGameOption);
            }
            else
            {
                DRDataStorageMgr.instance.GetGameOptionLoad(ref TempGameOption);
                DRDataStorageMgr.instance.SetGameOption(TempGameOption);
            }
        }

        // Runs after the options were applied, so on a first play any leftover PlayerPrefs are
        // wiped last.
        if (DRDataStorageMgr.instance.GetFirstPlay() == 0)
        {
            PlayerPrefs.DeleteAll();
        }



        // Syncs the ON/OFF button pairs with the option state just applied.
        OpenSetting();

        DRPlatformMgr.instance.Init();

        logoAudio.enabled = false;

        // The logo sound plays only when SFX is on in storage.
        if (DRDataStorageMgr.instance.SFX_State() == false)
        {
            logoAudio.enabled = false;
        }
        else
        {
            logoAudio.enabled = true;
        }
        

        Terms_Panel.SetActive(false);
        Black_BG_Sprite.SetActive(false);

        Btn_Guest_Login.SetActive(false);
        Btn_Help_Login.SetActive(false);
        Btn_About_Login.SetActive(false);
        Btn_Set_Login.SetActive(false);
        Btn_Exit_Login.SetActive(false);
        Btn_Game_Login.SetActive(false);

        Help_Login_Panel.SetActive(false);
        About_Login_Panel.SetActive(false);
        Btn_Kakao_Login.SetActive(false);
        Loading_Bar.SetActive(false);

        // The notice string table must be loaded before GetMessage is used for the loading bar
        // text.
        DRGameTableMgr.instance.LoadNotiStringTable();

        // Deactivating and then reactivating the title texture makes its components go through
        // disable and enable again.
        Title_Texture.SetActive(false);
        Title_Texture.SetActive( true );

        SetLoadingBar(DRNotiMessage.instance.GetMessage(108),true);
        // Message 108 is kept as a format string so each bundle step can insert its percentage.
        string resourcesDownloadStr = Loading_Text.text;

        string[] dictPatchdataurl =
        {
            "android_assetbuild_cha.unity3d",
            "android_assetbuild_mole.unity3d",
            "android_assetbuild_pet.unity3d",
            "android_assetbuild_table.unity3d",
            "android_assetbuild_ui_cha.unity3d",
            "android_assetbuild_ui_pet.unity3d",
            "android_assetbuild_others.unity3d",
            "android_assetbuild_textures.unity3d",
            "android_assetbuild_levels.unity3d"
        };
        string PathURL = string.Empty;
        if (Application.platform == RuntimePlatform.Android)
            PathURL = Application.streamingAssetsPath;
        else
            PathURL = "file://" + Application.streamingAssetsPath;

        for (int i = 0; i < dictPatchdataurl.Length; ++i)
        {
            // The percentage is taken before each load. With 9 bundles, i = 4 gives 4/9 ≈ 0.444,
            // which shows 44, so the bar runs from 0 to 88 and never shows 100.
            float temppercent = ((float)i / (float)dictPatchdataurl.Length);
            int temp = (int)(temppercent * 100f);
            SetLoadingBar(string.Format(resourcesDownloadStr, (int)(temppercent * 100f)), false);
            // The bundle type is i + 1, so the order of names in the array must match the
            // DRASSETBUNDLETYPE values starting at 1. Each load finishes before the next begins.
            yield return StartCoroutine(DRPatchMgr.instance.LoadModelFromLocal(PathURL, dictPatchdataurl[i], (DRPatchMgr.DRASSETBUNDLETYPE)(i + 1)));
        }

        Loading_Bar.SetActive(false);
        isPatchGOGO = false;
        // The notice table is loaded again now that the bundles are in place.
        DRGameTableMgr.instance.LoadNotiStringTable();

        DRPluginMgr.instance.firstTimeExperience("agree");


     
        // The loop breaks after its first wait, so it acts as a single 0.1 s pause.
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            break;
        }
        
        // When the platform reports auth, login is handed to it and the title stays for
        // Off_Title_Time. Otherwise the dev auth packet is retried every 0.1 s until the send
        // returns true.
        if (DRPlatformMgr.instance.GetAuth())
        {
   
            DRPlatformMgr.instance.Login();
            yield return new WaitForSeconds(Off_Title_Time);
        }
        else
        {
            Start_TalkingData();

            SetLoadingBar(DRNotiMessage.instance.GetMessage(109),true); 
            while (true)
            {
                yield return new WaitForSeconds(0.1f);
                if (DRNetworkMgr.instance.SEND_PACKET_CG_AUTH_LOGIN_DEV_SYN() == true)
                    break;
            }
            Loading_Bar.SetActive(false);

            Btn_Help_Login.SetActive(true);
            Btn_About_Login.SetActive(true);
            
            // The game and exit buttons appear only for the YD and DX provider names.
            if (DRNetworkMgr.instance.getProvidersName().Equals("YD") ||
                DRNetworkMgr.instance.getProvidersName().Equals("DX"))
            {
                Btn_Game_Login.SetActive(true);
                Btn_Exit_Login.SetActive(true);
            }

            Btn_Set_Login.SetActive(true);
            Btn_Kakao_Login.SetActive(true);
            // An empty stored platform means no login yet, so Start blocks in DelayLogin until a
            // login or guest click.
            if (DRDataStorageMgr.instance.GetPlatform() == string.Empty)
            {
                Btn_Kakao_Login.SetActive(true);
                yield return StartCoroutine(DelayLogin());

                // The guest path clears member, item and equipment info, takes the current level
                // from the member info, loads the gameplay loading scene and ends Start.
                if(isClickGuestLogin == true)
                {
                    DRDataStorageMgr.instance.SetGuest(true);
                    DRDataStorageMgr.instance.SetMemberInfo(null,false,false);
                    DRDataStorageMgr.instance.SetMemberItemInfo(null);
                    DRDataStorageMgr.instance.SetEquipItemInfo(null);
                    DRDataStorageMgr.instance.SetCurLevel(DRDataStorageMgr.instance.GetMemberInfo().m_UserLevel);
                    
                    Application.LoadLevel("loading_to_gameplay");
                    yield break;
                }
                else
                    DRDataStorageMgr.instance.SetGuest(false);
            }

        }

        yield return null;
    }




    /// <summary>
    /// Downloads a URL's bytes and hands them to CreateModelFile to be saved under
    /// persistentDataPath.
    /// </summary>
    IEnumerator loadasset(string url, string assetbundle)
    {
        WWW w = new WWW(url);
        yield return w;

        if (w.isDone == true)
        {
            byte[] model = w.bytes;
            int length = model.Length;

            CreateModelFile(Application.persistentDataPath, assetbundle, model, length);
        }
    }


    /// <summary>
    /// Writes the bytes only when no file of that name exists. An existing file is left untouched
    /// and nothing is written.
    /// </summary>
    private void CreateModelFile(string path, string name, byte[] info, int length)
    {
        System.IO.Stream sw;
        System.IO.FileInfo t = new System.IO.FileInfo(path + "/" + name);
        if (!t.Exists)
        {
            sw = t.Create();
        }
        else
        {
            return;
        }


        sw.Write(info, 0, length);
        sw.Close();
        sw.Dispose();
    }

    private bool isCheckAgreement1 = false;
    private bool isCheckAgreement2 = false;

    /// <summary>
    /// Polls every 0.1 s until both agreement check sprites are shown, then records the agreement
    /// once and stops. The sprites are toggled by ClickAgreement1 and ClickAgreement2.
    /// </summary>
    IEnumerator CheckAgreement()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            if (Btn_yes1.FindChild("Check_Sprite").gameObject.activeSelf == true 
                && Btn_yes2.FindChild("Check_Sprite").gameObject.activeSelf == true)
            {
                DRDataStorageMgr.instance.OKAgreement();
                break;
            }
        }
    }

    private bool isClickKakaoLogin = false;
    private bool isClickGuestLogin = false;
    /// <summary>
    /// Start waits on this loop. Either click flag ends it, and Start then reads isClickGuestLogin
    /// to pick the path.
    /// </summary>
    IEnumerator DelayLogin()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            if (isClickKakaoLogin == true || isClickGuestLogin == true)
                break;
        }
    }

    /// <summary>
    /// While help is open, the game and settings buttons are hidden so they do not cover the panel.
    /// </summary>
    private void ShowHelpTitle()
    {
        Set_Login_Panel.SetActive(false);
        Help_Login_Panel.SetActive(true);
        Btn_Game_Login.SetActive(false);
        About_Login_Panel.SetActive(false);
        Btn_Set_Login.SetActive(false);
    }

    /// <summary>
    /// Restores the buttons ShowHelpTitle hid. The game button returns only for YD or DX.
    /// </summary>
    private void CloseHelpTitle()
    {
        Help_Login_Panel.SetActive(false);
        Btn_Set_Login.SetActive(true);
        
        if (DRNetworkMgr.instance.getProvidersName().Equals("YD") ||
            DRNetworkMgr.instance.getProvidersName().Equals("DX"))
            Btn_Game_Login.SetActive(true);
    }

    /// <summary>
    /// Shows the about label matching the provider. For any other name, neither label's state is
    /// changed.
    /// </summary>
    private void ShowAboutTitle()
    {
        if (DRNetworkMgr.instance.getProvidersName().Equals("YD"))
        {
            About_Label_YD.SetActive(true);
            About_Label_DX.SetActive(false);
        }
        else if (DRNetworkMgr.instance.getProvidersName().Equals("DX"))
        {
            About_Label_YD.SetActive(false);
            About_Label_DX.SetActive(true);
        }

        Set_Login_Panel.SetActive(false);
        About_Login_Panel.SetActive(true);
        Help_Login_Panel.SetActive(false);
        Btn_Set_Login.SetActive(true);
    }
    private void CloseAboutTitle()
    {
        About_Login_Panel.SetActive(false);
    }

    private void ShowSetTitle()
    {
        About_Login_Panel.SetActive(false);
        Help_Login_Panel.SetActive(false);
        Set_Login_Panel.SetActive(true);
    }
    private void CloseSetTitle()
    {
        Set_Login_Panel.SetActive(false);
        
    }
    /// <summary>
    /// Hands the exit to Android native code through JNI; on other platforms the button does
    /// nothing.
    /// </summary>
    private void Btn_Exit()
    {
        if(Application.platform == RuntimePlatform.Android)
            DRNetworkMgr.instance.JniAndroid("ExitGame", string.Empty);
    }
    /// <summary>
    /// Like Btn_Exit, this only acts on Android, where it sends "Game" to native code.
    /// </summary>
    private void Btn_Game()
    {
        if(Application.platform == RuntimePlatform.Android)
            DRNetworkMgr.instance.JniAndroid("Game", string.Empty);
    }
    /// <summary>
    /// Closes the noteDone dialog first so only one dialog is shown.
    /// </summary>
    private void ShowGuestPlayNoti()
    {
        noteDone.THIS.SetActive(false);
        guestPlayNoti.SetActive(true);
    }

    private void HideGuestPlayNoti()
    {
        guestPlayNoti.SetActive(false);
    }

    /// <summary>
    /// Flips the flag and the check sprite together, and CheckAgreement reads that sprite.
    /// ClickAgreement2 works the same way for the second box.
    /// </summary>
    private void ClickAgreement1()
    {
        if(isCheckAgreement1 == false)
        {
            isCheckAgreement1 = true;
            Btn_yes1.FindChild("Check_Sprite").gameObject.SetActive(true);
        }
        else
        {
            isCheckAgreement1 = false;
            Btn_yes1.FindChild("Check_Sprite").gameObject.SetActive(false);
        }
    }

    private void ClickAgreement2()
    {
        if (isCheckAgreement2 == false)
        {
            isCheckAgreement2 = true;
            Btn_yes2.FindChild("Check_Sprite").gameObject.SetActive(true);
        }
        else
        {
            isCheckAgreement2 = false;
            Btn_yes2.FindChild("Check_Sprite").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Hides every menu button and panel so nothing can be clicked during login, shows message 105
    /// and starts polling the server.
    /// </summary>
    private void ClickKakaoLogin()
    {
        Btn_Guest_Login.SetActive(false);
        Btn_Kakao_Login.SetActive(false);

        Btn_Help_Login.SetActive(false);
        Btn_About_Login.SetActive(false);
        Btn_Set_Login.SetActive(false);
        Btn_Exit_Login.SetActive(false);
        Btn_Game_Login.SetActive(false);

        Help_Login_Panel.SetActive(false);
        About_Login_Panel.SetActive(false);
        Set_Login_Panel.SetActive(false);

        SetLoadingBar((string)DRNotiMessage.instance.GetMessage(105), true);
        StartCoroutine(LoginCheckToSever());
    }

    void OnApplicationFocus(bool focusStatus) 
    { 
        Debug.Log("Focus = " + focusStatus);
    }

    /// <summary>
    /// If the noteDone dialog is showing when the app pauses or resumes, ReTry runs. Because
    /// isPatchGOGO is false here, that reload always goes to the title scene.
    /// </summary>
    void OnApplicationPause(bool pause) 
    { 
        Debug.Log("Pause = " + pause);
        if(noteDone.THIS.activeSelf && isPatchGOGO == false)
        {
            ReTry();
            return;
        }

        if (pause == false)
        {
        }
    }


    /// <summary>
    /// Sets the flag that ends DelayLogin, which sends Start down the guest path.
    /// </summary>
    private void ClickGuestLogin()
    {

        isClickGuestLogin = true;
        Btn_Guest_Login.SetActive(false);
        Btn_Kakao_Login.SetActive(false);
    }

    #region LOADING_BAR
    /// <summary>
    /// Shows the loading bar with a message and, when dotAnimation is true, the three dot objects
    /// placed after it.
    /// </summary>
    public void SetLoadingBar(string notiMessage, bool dotAnimation = true)
    {
        if (Loading_Bar != null)
        {
            Loading_Bar.SetActive(true);

            AnimationLoadingObject1.SetActive(dotAnimation);
            AnimationLoadingObject2.SetActive(dotAnimation);
            AnimationLoadingObject3.SetActive(dotAnimation);
            if (Loading_Text != null)
            {
                // Sizes are measured in font units and scaled by 32. For example, a text width of
                // 200 and a dot width of 10 put the dots at x = 100, 110 and 120.
                Vector2 txtSize = Loading_Text.font.CalculatePrintedSize(notiMessage, false, UIFont.SymbolStyle.None) * 32;
                Vector2 dotTxtSize = Loading_Text.font.CalculatePrintedSize(".", false, UIFont.SymbolStyle.None) * 32;
                
                Loading_Text.text = notiMessage;
                AnimationLoadingObject1.transform.localPosition = new Vector3(txtSize.x/2 , 0, -3f);
                AnimationLoadingObject2.transform.localPosition = new Vector3(txtSize.x/2 + dotTxtSize.x, 0, -3f);
                AnimationLoadingObject3.transform.localPosition = new Vector3(txtSize.x/2 + dotTxtSize.x * 2, 0, -3f);

            }

        }
    }
    #endregion

    /// <summary>
    /// Requests a rank list update, then polls every 0.1 s for a LoginDevSuccess ack.
    /// </summary>
    private IEnumerator LoginCheckToSever()
    {
        DRGameMgr.instance.updateALLRankListInfo();
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            if (DRNetworkMgr.instance.currentAckEvent == DRNetworkMgr.Packet_Ack_Event.LoginDevSuccess)
            {
                string[] Temp = new string[6];

                // The ack event is set here to the value the inner loop waits for, so that loop
                // exits on its first check unless the value is changed again within the 0.1 s
                // wait.
                DRNetworkMgr.instance.currentAckEvent = DRNetworkMgr.Packet_Ack_Event.Notice_And_EventInfoAckSuccess;

                while (true)
                {
                    yield return new WaitForSeconds(0.1f);
                    if (DRNetworkMgr.instance.currentAckEvent == DRNetworkMgr.Packet_Ack_Event.Notice_And_EventInfoAckSuccess)
                        break;
                }

                SetLoadingBar("每天登陆可获得丰厚礼品!",true);

                // Players who have played the tutorial go to the main scene; everyone else goes to
                // the tutorial. Both loads are async.
                if (DRDataStorageMgr.instance.IsPlayTutorial())
                {
                    Application.LoadLevelAsync("Main_Secne");
                }
                else
                {
                    Application.LoadLevelAsync("tutorial");
                }
                
                break;
            }
        }
		// Runs once the login loop has broken.
		Btn_Guest_Login.SetActive(false);

		SetLoadingBar("每天登陆可获得丰厚礼品!",true);
	}
    /// <summary>
    /// Flips the stored BGM state; the returned bool picks which of the two buttons is shown.
    /// </summary>
    public void ClickBGM()
    {
        Debug.Log((object)"BGM_State()   002==");

        if(DRDataStorageMgr.instance.Change_BGM_State())
        {
            BGM_ON_BTN.SetActive(true);
            BGM_OFF_BTN.SetActive(false);
        }
        else
        {
            BGM_ON_BTN.SetActive(false);
            BGM_OFF_BTN.SetActive(true);
        }
    }

    /// <summary>
    /// Also switches game sound effects so they match the new stored SFX state.
    /// </summary>
    public void ClickSFX()
    {
        if (DRDataStorageMgr.instance.Change_SFX_State())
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
   
     /// <summary>
     /// Same pattern for vibration: the stored state is flipped and the button pair follows the
     /// result.
     /// </summary>
     public void ClickVIB()
    {
        if(DRDataStorageMgr.instance.Change_VIB_State())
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



    /// <summary>
    /// Reads the three stored states so exactly one button of each ON/OFF pair is active.
    /// </summary>
    public void OpenSetting() 
    {

        Debug.Log((object)"BGM_State()   001==");
        if (DRDataStorageMgr.instance.BGM_State())
        {
            BGM_ON_BTN.SetActive(true);
            BGM_OFF_BTN.SetActive(false);
        }
        else
        {
            BGM_ON_BTN.SetActive(false);
            BGM_OFF_BTN.SetActive(true);
        }
        if (DRDataStorageMgr.instance.SFX_State()) 
        {
            SFX_ON_BTN.SetActive(true);
            SFX_OFF_BTN.SetActive(false);
        }
        else
        {
            SFX_ON_BTN.SetActive(false);
            SFX_OFF_BTN.SetActive(true);
        }
        if (DRDataStorageMgr.instance.VIB_State())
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

    /// <summary>
    /// Only the exact strings "False" and "True" write both the BGM and SFX prefs. Any other value
    /// changes nothing before OpenSetting.
    /// </summary>
    public void musicMessgae(string result)
    {
        Debug.Log((object)"musicMessgae=======================result=======" + result);

        if (result == "False")
        {
            PlayerPrefs.SetInt("BGM", 0);
            PlayerPrefs.Save();
            PlayerPrefs.SetInt("SFX", 0);
            PlayerPrefs.Save();

            BGM_ON_BTN.SetActive(false);
            BGM_OFF_BTN.SetActive(true);


            SFX_ON_BTN.SetActive(false);
            SFX_OFF_BTN.SetActive(true);
        }
        else if (result == "True")
        {
            PlayerPrefs.SetInt("BGM", 1);
            PlayerPrefs.Save();
            PlayerPrefs.SetInt("SFX", 1);
            PlayerPrefs.Save();

            BGM_ON_BTN.SetActive(true);
            BGM_OFF_BTN.SetActive(false);


            SFX_ON_BTN.SetActive(true);
            SFX_OFF_BTN.SetActive(false);
        }
        // OpenSetting reads the state back from storage, which decides the buttons' final state.
        OpenSetting();
    }

    /// <summary>
    /// Starts the analytics SDK with fixed app and channel id strings, but only when the game
    /// manager's flag is set.
    /// </summary>
    private void Start_TalkingData()
    {
        if (DRGameMgr.instance.isTalkingData == true)
        {
            Debug.Log("Title 启动 TalkingData ==============================");
            TalkingDataGA.OnStart("TALKINGDATA_APP_ID", "TALKINGDATA_CHANNEL_ID");
        }
    }
}
