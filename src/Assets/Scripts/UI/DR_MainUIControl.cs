/*
 * Switches the main screen between panels using a pair of states. Each open or close method calls
 * SetState, which moves the current state into prvMainState and stores the new one. ChangeMainUI
 * then closes the panel for the previous state and opens the panel for the new one, so SetState
 * must run first. States with no case in a switch (Store, Bank, Pet_Roulette) change no panel. The
 * roulette popup, the upgrade panel and the loading circle are toggled directly and leave the
 * state pair alone.
 */
using UnityEngine;

public class DRMainUIControl : MonoBehaviour {

	private static DRMainUIControl s_Instance  = null;    

	/// <summary>
	/// Returns the cached instance, otherwise searches the scene, otherwise creates a new
	/// GameObject with this component; a created instance starts with all its inspector fields
	/// unset.
	/// </summary>
	public static DRMainUIControl instance {
		get {
			if(s_Instance == null) {
				s_Instance = FindObjectOfType(typeof(DRMainUIControl)) as DRMainUIControl;
			}

			if(s_Instance == null) {
				var obj = new GameObject("DRMainUIControl");
				s_Instance = obj.AddComponent(typeof (DRMainUIControl)) as DRMainUIControl;
			}

			return s_Instance;
		}
	}

	public MainUIState currentMainState;	//현재 상단바 UI 상태
	public MainUIState prvMainState;		//이전 상단바 UI 상태
	/// <summary>
	/// Screen to restore when the ranking panel closes, kept in its own field so later SetState
	/// calls that overwrite prvMainState do not lose it.
	/// </summary>
	private MainUIState rankingReturnState = MainUIState.Base;
	
	public BasePanelControl Main_BasePanel;	//기본 UI
	public DRUnitSystem Main_UnitSystem;	//캐릭터 UI
	public BasePanelControl Main_Pet_ChoiceABSPanel;	 //펫 선택창
	public DRClickPetBook Main_PetBookPanel;
	public DRSetting Main_SettingPanel;
	public PetRouletteControl PopUp_Pet_RoulettePanel;
	public BasePanelControl RankingUserInfoPanel;
	public BasePanelControl StorePanel;
	
	public GameObject LoadingCircle;

	public enum MainUIState{
		None = 0,
		Base,
		RankingUserInfo,
		Character,
		Pet,
		PetChoice_ABS,
		PetBook,
		Pet_Roulette,
		Store,
		Bank,
		Setting
	}

	public enum PopUpState{
		None = 0
	}

	void Start () {

		// Starting with None as the previous state means the first ChangeMainUI closes nothing,
		// since None has no case.
		currentMainState = MainUIState.Base;
		prvMainState = MainUIState.None;
		
	}
	
	void Update () {
	}
	
	// 상단 UI를 변경시킨다. 
	public void ChangeMainUI()
	{
		// Leaving PetChoice_ABS also reactivates the manager's base panel, top-right group and
		// Ready objects.
		switch(prvMainState)
		{
		case MainUIState.Character:
			Main_UnitSystem.CharacterPanelClose();
			break;
		case MainUIState.Base:
			Main_BasePanel.Close();
			break;
		case MainUIState.Pet:
			Main_UnitSystem.PetPanelClose();
			break;
		case MainUIState.PetChoice_ABS:
			Main_Pet_ChoiceABSPanel.Close();
			
			DRMainUIStateMgr.instance.Base_Panel.gameObject.SetActive(true);
			DRMainUIStateMgr.instance.top_right.gameObject.SetActive(true);
			DRMainUIStateMgr.instance.Ready.gameObject.SetActive(true);
			break;
		case MainUIState.PetBook:
			Main_PetBookPanel.Close();	
			break;
		case MainUIState.RankingUserInfo:
			RankingUserInfoPanel.Close();
			break;
		case MainUIState.Setting:
			
			Main_SettingPanel.Close ();
			break;
		}
		
		// Entering Base reactivates the same three objects and also sets the manager's state to
		// Main.
		switch(currentMainState)
		{
		case MainUIState.Character:
			Main_UnitSystem.CharacterPanelOpen();
			break;
		case MainUIState.Base:
			Main_BasePanel.Open();

			DRMainUIStateMgr.instance.Base_Panel.gameObject.SetActive(true);
			DRMainUIStateMgr.instance.top_right.gameObject.SetActive(true);
			DRMainUIStateMgr.instance.Ready.gameObject.SetActive(true);
			DRMainUIStateMgr.instance.SetCurUIState(DRMainUIStateMgr.UIState.Main);
			
			break;
		case MainUIState.Pet:
			Main_UnitSystem.PetPanelOpen(); 
			break;
		case MainUIState.PetChoice_ABS:
			
			Main_Pet_ChoiceABSPanel.Open();			
			break;
		case MainUIState.PetBook:
			
			Main_PetBookPanel.Open();			
			break;
		case MainUIState.RankingUserInfo:			
			RankingUserInfoPanel.Open();
			break;
		case MainUIState.Setting:
			Main_SettingPanel.Open();
			break;
		}
	}

	public void OpenCharacterPanel()
	{		
		//메인에서 들어오는 것만 설명창 표기	
		if(!DRGameMgr.instance.isBase)
			DRMainUIStateMgr.instance.SpotWindow.CheckMainAppearSpotWindow(false,1,3,5);

		SetState(MainUIState.Character);
		ChangeMainUI();
	}
	
	public void CloseCharacterPanel()
	{
		SetState(MainUIState.Base);
		ChangeMainUI();
	}
	
	public void OpenPetPanel()
	{
		//메인에서 들어오는 것만 설명창 표기	
		if(!DRGameMgr.instance.isBase)
			DRMainUIStateMgr.instance.SpotWindow.CheckMainAppearSpotWindow(false,1,1,2);
		
		SetState(MainUIState.Pet);
		ChangeMainUI();
	}
	
	public void ClosePetPanel()
	{
		SetState(MainUIState.Base);
		ChangeMainUI();
	}
		
	public void OpenPetChoice_ABSPanel()
	{
		SetState (MainUIState.PetChoice_ABS);
		ChangeMainUI();
	}
	
	/// <summary>
	/// Always returns to Pet rather than prvMainState, so the pet panel is reopened.
	/// </summary>
	public void ClosePetChoice_ABSPanel()
	{
		SetState (MainUIState.Pet);
		ChangeMainUI();
	}
	
	public void OpenCharUpgardePanel()
	{
		Main_UnitSystem.UpgradePanelOpen();
	}
	
	public void ClsoeCharUpgradePanel()
	{	
		Main_UnitSystem.UpgradePanelClose();
	}
	
	public void OpenPetBookPanel()
	{
		SetState (MainUIState.PetBook);
		ChangeMainUI();
	}
	
	public void ClosePetBookPanel()
	{
		// Example: from Pet, opening the book gives current PetBook and previous Pet; closing
		// gives current Pet and previous PetBook, so the book closes and the pet panel opens.
		SetState (prvMainState);
		ChangeMainUI ();
	}
	
	public void OpenSettingPanel()
	{
		SetState(MainUIState.Setting);
		ChangeMainUI();
	}
	
	public void CloseSettingPanel()
	{
		SetState (prvMainState);
		ChangeMainUI ();
	}
	
	public void OpenPopUpPetRoulette()
	{
		PopUp_Pet_RoulettePanel.Open ();
	}
	
	public void ClosePopUpPetRoulette()
	{
		PopUp_Pet_RoulettePanel.Close ();
	}
	
	public void OnLoadingCircle()
	{
		LoadingCircle.SetActive(true);
	}
	
	public void OffLoadingCircle()
	{
		LoadingCircle.SetActive(false);
	}
	
	public void OpenRankingUserInfoPanel()
	{
		// Example: opened from Character, this stores Character, and closing later restores
		// Character even if prvMainState has changed since.
		rankingReturnState = currentMainState;
		SetState(MainUIState.RankingUserInfo);
		ChangeMainUI();
	}
	
	public void CloseRankingUserInfoPanel()
	{
		SetState(rankingReturnState);
		ChangeMainUI();
	}
	
	public void SetState(MainUIState currentState)
	{
		// Nothing changes on screen until ChangeMainUI runs. Passing the current state makes both
		// fields equal, so ChangeMainUI closes and then reopens that same panel.
		prvMainState = currentMainState;
		currentMainState = currentState;
	}
	
	public MainUIState getPrvMainState()
	{
		return prvMainState;
	}
	
	public MainUIState getCurrentMainState()
	{
		return currentMainState;
	}

	//클라이언트 해상도에 따라 크기 재조정 필요
	public void SetPanelCurResolution(GameObject panel)
	{
		Vector3 resScale43_32 = new Vector3(0.83f,0.83f,0.83f);
		Vector3 resScale16_10 = new Vector3(0.9f,0.9f,0.9f);
		Vector3 resScale16_9 = new Vector3(1f,1f,1f);	//팝업창 그대로	
		Vector3 resScale_16_9 = new Vector3(1.2f,1f,1f);
		Vector3 resScale_16_10 = new Vector3(1.08f,1f,1f);



		// Only the width is stretched: 16:9 sets x to 1.2 and 16:10 sets x to 1.08. For 4:3, 3:2
		// and any other value, the panel's scale is left as it is.
		switch(DRGameMgr.instance.CurResolution)
		{
		case DRGameMgr.eResolution.R4_3:
			break;
		case DRGameMgr.eResolution.R3_2:
			break;
		case DRGameMgr.eResolution.R16_9:
			panel.transform.localScale = resScale_16_9;
			break;
		case DRGameMgr.eResolution.R16_10:			
			panel.transform.localScale = resScale_16_10;
			break;
		default:
			break;
		}
	}
}
