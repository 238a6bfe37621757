/*
 * Drives a settings panel. Open starts a coroutine that waits ChangeTime seconds, then matches the
 * on/off button pairs for music, sound effects and vibration to the stored flags, shows or hides
 * the gift button, and fills the labels. Each Click handler toggles the stored flag first and uses
 * the returned new state to apply it through DRGameMgr and swap which button of the pair is
 * visible. Other handlers open web pages, copy the user id, load scenes or start a purchase.
 */
using UnityEngine;
using System.Collections;

public class DRClickSetting : MonoBehaviour {
	public GameObject Setting_DataRoot;
	public GameObject Rank_DataRoot;
	public UILabel UserNameLabel;
	public GameObject BGM_ON_BTN;
	public GameObject BGM_OFF_BTN;
	public GameObject SFX_ON_BTN;
	public GameObject SFX_OFF_BTN;
	public GameObject VIBRATION_ON_BTN;
	public GameObject VIBRATION_OFF_BTN;
	public GameObject LOWMODE_ON_BTN;
	public GameObject LOWMODE_OFF_BTN;
	public GameObject PlayIntro_Btn;
	public UILabel KakaouserIdLabel;
	public GameObject Gift01;
	/// <summary>
	/// Delay in seconds that OpenSetting waits before refreshing the panel.
	/// </summary>
	public float ChangeTime = 0.35f;

	// Use this for initialization
	void Start () {
	
	}
	
	public void Open(){	

		StartCoroutine(OpenSetting());
	}
	
	public void Close(){

	}

	public void isGift01(){
		// OpenSetting shows this button again on the next open if the stored gift flag is still 0.
		Gift01.SetActive (false);
	}

	public void OpenQnAURL(){
		Application.OpenURL ("https://support.example/");
	}

	public void OpenFacebook(){
		Application.OpenURL("https://www.facebook.com/examplestudio");
	}

	
	public void KakaoIDCopyToClipBoard(){
		
		// Copies the same local user id that OpenSetting writes into the id label, then shows a
		// popup confirming the copy.
		DRPluginMgr.instance.SetClipboardText(DRPlatformMgr.instance.GetLocalUserInfo().userId);
		DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.ClipboardCopy,0);
		
	}
	
	IEnumerator OpenSetting(){
		
		// Until this wait ends, 0.35 seconds by default, the panel still shows the button states
		// and labels from before.
		yield return new WaitForSeconds(ChangeTime);

				// A stored gift flag of 0 shows the gift button; any other value hides it.
				if(DRDataStorageMgr.instance.GetIsGift005()==0){
					Gift01.SetActive (true);
				}else{
					Gift01.SetActive (false);
				}
		
		Debug.Log("BGM_State()   006==");

		if(DRDataStorageMgr.instance.BGM_State()){
			BGM_ON_BTN.SetActive(true);
			BGM_OFF_BTN.SetActive(false);
		}else{
			BGM_ON_BTN.SetActive(false);
			BGM_OFF_BTN.SetActive(true);
		}
		
		if(DRDataStorageMgr.instance.SFX_State()){
			SFX_ON_BTN.SetActive(true);
			SFX_OFF_BTN.SetActive(false);
		}else{
			SFX_ON_BTN.SetActive(false);
			SFX_OFF_BTN.SetActive(true);
		}
		
		if(DRDataStorageMgr.instance.VIB_State()){
			VIBRATION_ON_BTN.SetActive(true);
			VIBRATION_OFF_BTN.SetActive(false);
		}else{
			VIBRATION_ON_BTN.SetActive(false);
			VIBRATION_OFF_BTN.SetActive(true);
		}
		
		char[] spliter = { ':'}; 
			
		string[] TempNameLabel = UserNameLabel.text.Split(spliter);
		// The same flag picks the label text: 0 shows the gift package message, any other value
		// shows the patch version.
		if (DRDataStorageMgr.instance.GetIsGift005()==0){
			UserNameLabel.text = "公测礼包:2个珠子+1个宝物罐";
		}else{
			UserNameLabel.text = "版本号: "+DRDataStorageMgr.instance.GetPatchVersion();
		}

		KakaouserIdLabel.text = DRPlatformMgr.instance.GetLocalUserInfo().userId;
	}

	IEnumerator CloseSetting()
	{
		
		
		yield return new WaitForSeconds(ChangeTime);
	}

	public void ClickBGM(){
			
		Debug.Log("BGM_State()   005==");

		// Change_BGM_State flips the stored flag, and its return value is taken as the new state,
		// so true turns music on and shows the ON button.
		if(DRDataStorageMgr.instance.Change_BGM_State()){

			DRGameMgr.instance.TurnBGMSound(true);
			BGM_ON_BTN.SetActive(true);
			BGM_OFF_BTN.SetActive(false);
		}else{
			DRGameMgr.instance.TurnBGMSound(false);
			BGM_ON_BTN.SetActive(false);
			BGM_OFF_BTN.SetActive(true);
		}
	}
	

	public void ClickSFX(){
		if(DRDataStorageMgr.instance.Change_SFX_State()){
			
			DRGameMgr.instance.TurnSFXSound(true);
			SFX_ON_BTN.SetActive(true);
			SFX_OFF_BTN.SetActive(false);
		}else{
			DRGameMgr.instance.TurnSFXSound(false);
			SFX_ON_BTN.SetActive(false);
			SFX_OFF_BTN.SetActive(true);
		}
		
	}
	
	public void ClickVIB(){
		if(DRDataStorageMgr.instance.Change_VIB_State()){
			
			DRGameMgr.instance.SetEnableVibration(true);
			VIBRATION_ON_BTN.SetActive(true);
			VIBRATION_OFF_BTN.SetActive(false);
		}else{
			DRGameMgr.instance.SetEnableVibration(false);
			VIBRATION_ON_BTN.SetActive(false);
			VIBRATION_OFF_BTN.SetActive(true);
		}
		
	}
// PLAY INTRO ==================================================
	public void ClickPlayIntro(){
		Application.LoadLevel("intro");
	}
	
	public void ClickPlayTutorial(){
		Application.LoadLevel("tutorial");
	}

	public void ClickGift01(){
		// Hands the purchase of GiftPackage_5 to DRGameMgr.
		DRGameMgr.instance.pay (DRGameMgr.PayInfo.GiftPackage_5);
	}
	
}
