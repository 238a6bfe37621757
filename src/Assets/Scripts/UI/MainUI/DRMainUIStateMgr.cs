/*
 * Holds the main menu's UI state and runs its shared message popup, the drill ticket countdown,
 * and some purchase and reward steps on the stored member info. InitMainUIStateMgr must run first:
 * it fetches the tables, resets the states and hides the popup, and Update draws nothing before
 * it. OnPopupMsg turns a popup state and a number into a message with OK or Yes/No buttons.
 * ShowPopup stores that state and number, and each ClickPopup handler reads them back, closes the
 * popup, then acts on the answer. Purchases change the member info from DRDataStorageMgr and write
 * it back with SetMemberInfo.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Common.Packet;

public class DRMainUIStateMgr : MonoBehaviour {

	private static DRMainUIStateMgr s_Instance = null;

	/// <summary>
	/// Returns the cached instance, else one found in the scene, else a new object carrying the
	/// component, so callers never get null.
	/// </summary>
	public static DRMainUIStateMgr instance {
		get {
			if(s_Instance == null) {
				s_Instance = FindObjectOfType(typeof(DRMainUIStateMgr)) as DRMainUIStateMgr;
			}

			if(s_Instance == null) {
				var obj = new GameObject("DRMainUIStateMgr");
				s_Instance = obj.AddComponent(typeof (DRMainUIStateMgr)) as DRMainUIStateMgr;
			}

			return s_Instance;
		}
	}

	public enum UIState {
		Error = -1,
		Main = 0,
		Store,
		Relic,
		Character,
		Pet,
		PetSummon,
		PetBook,
		Bank,
		Upgrade,
		Setting
	}

	public enum PanelState {
		None = 0,
		Open
	}

	public enum PopupPanelState {
		None = 0,
		StorePanel,
		CharacterPanel,
		CharacterUpgrade,
		PetPanel,
		PetUpgrade,
		RelicPanel
	}

	public enum UpgradeState {
		Character,
		Pet
	}

	public enum DRNOTI_STRING {
		NOTI_102 = 102,
		NOTI_103 = 103
	}

	public enum PopupState {
		None = 0,
		Ack,
		Error,
		Server_Error,
		Server_DisConnect,
		Server_Cancle,
		Server_InSecure,
		Gold_Error,
		DrillStone_Error,
		GiftPoint_Lack_Error,
		FullEquip_Error,
		FullStack_Error,
		Ticket,
		HelmetError,
		Item_Buy,
		Item_Buy_All,
		Item_Buy_With_Ticket,
		GoldBuyForMarbleQuestion,
		HelmetBuyForMarbleQuestion,
		DrillStoneBuyComplete,
		DrillStoneBuyError,
		DrillStoneBuyGoogleDelay,
		DrillStoneBuyCancel,
		Char_Buy,
		Char_Use,
		Char_Experience,
		Char_UnlockClear,
		Pet_DirectBuy,
		Relic_Identify,
		Relic_Unequip,
		Relic_Unlock,
		Relic_ButItNow,
		Relic_DontHave,
		Relic_Same_Abil_Error,
		NotEnoughRelic_Error,
		Friends_Invite,
		Friends_Invite_RewardComplete,
		over_Today_Friends_Invite,
		over_Friends_Invite,
		Recommanduser_Success,
		Recommanduser_Cancel,
		Mail_Send_DrillTicket_Success,
		Mail_Send_DrillTicket_Fail,
		KakaoMessageBlock,
		Mail_Get_Find_Gift,
		Mail_Get_Item,
		Mail_Get_Character,
		Mail_Get_DrillStone,
		Mail_Get_DrillTicket,
		Mail_Get_Gold,
		Mail_Get_RelicCount,
		Mail_Get_GiftPoint,
		Mail_Get_Pet,
		CouponInput,
		CouponWrong,
		CouponCorrect,
		CrossBanner_AlreadyJoin,
		CrossBanner_Reward,
		Reward_Review,
		ClipboardCopy,
		Game_Withdraw,
		Quit_Game
	}

	public class UserDetailInfo {
		public string nickName;
		public string userTextureUrl;
		public string serviceNo;
		public int UserLV;
		public int BestScore;
		public int BestDepth;
		public int CharID;
		public int PetID;
		public int EquipRelicID_1;
		public int EquipRelicID_2;
		public int EquipRelicID_3;

		/// <summary>
		/// Resets every field: the strings become empty and the numbers become zero.
		/// </summary>
		public void Clear() {
			nickName = string.Empty;
			userTextureUrl = string.Empty;
			serviceNo = string.Empty;
			UserLV = 0;
			BestScore = 0;
			BestDepth = 0;
			CharID = 0;
			PetID = 0;
			EquipRelicID_1 = 0;
			EquipRelicID_2 = 0;
			EquipRelicID_3 = 0;
		}
	}

	// 건물
	public DRClickShop BLD_Store;
	public GameObject BLD_Relic;
	public DRClickRanking BLD_Ranking;
	public DRClickMail BLD_Mail;
	public DRClickEventOpen BLD_Event;
	public DRClickGiftLottery BLD_Gift;
	public DRClickPet BLD_Pet;
	public DRClickBank BLD_Bank;
	public DRClickSetting BLD_Setting;

	// 패널, 카메라
	public Animation Base_Panel;
	public Animation Setting_DataRoot;
	public Transform top_right;
	public Transform Ready;
	public Transform Notice_Root;
	public Transform Pet_roulltet_Pet;
	public Camera View_Camera;
	public Camera MainUI_Camera;
	public Camera UpgradeUI_Camera;
	public GameObject RelicTooltip;
	public GameObject RelicTooltip_BlackBG;
	public GameObject Btn_Select;

	// 팝업
	public GameObject Main_UI_Popup_Panel;
	public GameObject PopupMsg_Black_BG_Sprite;
	public UILabel PopupMsg_Label;
	public GameObject PopupMsg_Btn_Ok;
	public GameObject PopupMsg_Btn_YesNo;

	// 드릴티켓, 선물 포인트
	public UILabel Gift_Point;
	public UILabel DrillTicket_Label;
	public UILabel DrillTicket_Time_Label;
	public Animation DrillTicket_Animation;

	// 시스템
	public QuestControll QuestSystem;
	public DRAttendanceRewardSystem AttendanceRewardSystem;
	public NoticeControll NoticeSystem;
	public DRPurchaseSpotWindow SpotWindow;

	// 테이블
	public Dictionary<int, DRGiftLotteryData> GiftLotteryTable;
	public Dictionary<int, DRCommonScriptData> CommonScripTable;
	public Dictionary<int, DRNotiStringData> notiTable;
	public Dictionary<int, DRRelicRatio1> RelicRatioTable;
	public Dictionary<int, DRCharacterData> CharacterTable;
	public Dictionary<int, DRPetData> PetTable;

	// 해상도 비율 (3:2 기준)
	public Vector3 Rate_4_3 = new Vector3(0.9f, 0.9f, 0.9f);
	public Vector3 Rate_5_4 = new Vector3(0.83f, 0.83f, 0.83f);
	public Vector3 Rate_16_9 = new Vector3(1.18f, 1.18f, 1.18f);
	public Vector3 Rate_16_10 = new Vector3(1.07f, 1.07f, 1.07f);

	public float IdentifyRelicInterval = 1.5f;

	public UIState CurUIState = UIState.Main;
	public bool ShowLighty = false;
	public bool isCheckUnLockOn = false;
	public bool isCheckReviewOn = false;

	/// <summary>
	/// This is one step of history, set by SetCurUIState: going Main, then Setting, then Main
	/// leaves Setting here.
	/// </summary>
	private UIState PreUIState = UIState.Main;
	private PopupPanelState CurPopupPanelState = PopupPanelState.None;
	private UpgradeState CurUpgradeState = UpgradeState.Character;

	private PopupState CurPopupState = PopupState.None;
	/// <summary>
	/// The popup's number: a table key, a server message code or a count, depending on the state.
	/// The Yes and OK handlers read it back.
	/// </summary>
	private long CurPopupNumber = 0;

	// 드릴티켓 충전 (DRNetworkMgr 하트비트: 600초마다 1개, 5개까지)
	private const int MaxDrillTicket = 5;
	private const int DrillTicketChargeSec = 600;
	/// <summary>
	/// The start of the current charge countdown. Update measures local DateTime.Now against it.
	/// </summary>
	private DateTime DrillTicketTime = DateTime.Now;
	private bool isInitMainUI = false;

	void OnDestroy()
	{
		// Clearing the static lets the next access find or create a fresh manager instead of
		// keeping a destroyed one.
		s_Instance = null;
	}

	void Update()
	{
		// The labels are only assigned once InitMainUIStateMgr has run.
		if(!isInitMainUI)
			return;

		// While the tickets are at the cap, RefreshDrillTicket keeps "MAX" on the time label and
		// no countdown runs.
		if(DRDataStorageMgr.instance.GetMemberInfo().m_iDrillTicket >= MaxDrillTicket)
			return;

		// With 125 seconds gone, 600 - 125 = 475, shown as "07:55". Past 600 seconds it stays at
		// 00:00 until a charge resets the start time.
		int remain = DrillTicketChargeSec - (int)(DateTime.Now - DrillTicketTime).TotalSeconds;
		if(remain < 0)
			remain = 0;

		DrillTicket_Time_Label.text = string.Format("{0:00}:{1:00}", remain / 60, remain % 60);
	}

	/// <summary>
	/// Must run before the popup or purchase methods, since those index the tables it loads here.
	/// </summary>
	public void InitMainUIStateMgr()
	{
		GiftLotteryTable = (Dictionary<int, DRGiftLotteryData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.GiftLottery);
		CommonScripTable = (Dictionary<int, DRCommonScriptData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.CommonScript);
		notiTable = (Dictionary<int, DRNotiStringData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.NotiStringTable);
		RelicRatioTable = (Dictionary<int, DRRelicRatio1>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.RelicRatioTable1);
		CharacterTable = (Dictionary<int, DRCharacterData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.CharacterTable);
		PetTable = (Dictionary<int, DRPetData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.PetTable);

		// Both current and previous state go back to Main, and any stored popup is dropped without
		// ClosePopup's side effects.
		CurUIState = UIState.Main;
		PreUIState = UIState.Main;
		CurPopupPanelState = PopupPanelState.None;
		CurPopupState = PopupState.None;

		Main_UI_Popup_Panel.SetActive(false);
		PopupMsg_Black_BG_Sprite.SetActive(false);
		PopupMsg_Label.gameObject.SetActive(false);
		PopupMsg_Btn_Ok.SetActive(false);
		PopupMsg_Btn_YesNo.SetActive(false);

		// The countdown starts from now, and the flag lets Update begin drawing it.
		DrillTicketTime = DateTime.Now;
		isInitMainUI = true;

		RefreshDrillTicket();
		UpdateGiftPoint();
	}

	#region UI State
	public UIState GetCurUIState()
	{
		return CurUIState;
	}

	public UIState GetPreUIState()
	{
		return PreUIState;
	}

	public void SetCurUIState(UIState i_state)
	{
		// The old state is moved to PreUIState before it is overwritten.
		PreUIState = CurUIState;
		CurUIState = i_state;
	}

	public void SetPanelState(PopupPanelState i_state)
	{
		CurPopupPanelState = i_state;
	}

	public PanelState GetPanelState()
	{
		// Every popup panel but None counts as Open.
		if(CurPopupPanelState == PopupPanelState.None)
			return PanelState.None;

		return PanelState.Open;
	}

	public void SetUpgradeState(UpgradeState i_state)
	{
		CurUpgradeState = i_state;
		// Records which kind of upgrade is open, then switches to Upgrade, so the previous state
		// goes to PreUIState.
		SetCurUIState(UIState.Upgrade);
	}

	public bool IsShowSetting()
	{
		// This reads DRMainUIControl's state, not CurUIState.
		return DRMainUIControl.instance.getCurrentMainState() == DRMainUIControl.MainUIState.Setting;
	}

	public bool IsShowLighty()
	{
		return ShowLighty;
	}

	// 화면 전환 중에는 카메라 콜라이더로 입력을 막는다
	public void UIControllOnOff(bool onoff)
	{
		// Passing true turns the three camera colliders off, and false turns them back on.
		View_Camera.collider.enabled = !onoff;
		MainUI_Camera.collider.enabled = !onoff;
		UpgradeUI_Camera.collider.enabled = !onoff;
	}

	public void OnTutorialFinish()
	{
		// Closing first runs ClosePopup's cleanup for any popup still open.
		ClosePopup();

		SetCurUIState(UIState.Main);
		Base_Panel.gameObject.SetActive(true);
		top_right.gameObject.SetActive(true);
		Ready.gameObject.SetActive(true);

		// 튜토리얼 직후 상점 도움말 표시
		ShowLighty = true;
	}
	#endregion

	#region Gift Point, Drill Ticket, Relic Count
	public void UpdateGiftPoint()
	{
		// "#,0" groups thousands: 1234567 shows as 1,234,567, and 0 as 0.
		Gift_Point.text = string.Format("{0:#,0}", DRDataStorageMgr.instance.GetMemberInfo().m_iGiftPoint);
	}

	// 드릴티켓 충전 직후
	public void ShowDrillTicketIndex()
	{
		// A charge just landed, so the next countdown starts from now.
		DrillTicketTime = DateTime.Now;
		RefreshDrillTicket();
	}

	public void ShowDrillTicketAnim(bool isUse)
	{
		// The count has already dropped when this runs. When a use leaves exactly 4 tickets, the
		// countdown starts now, since none ran while the count was at the cap.
		if(isUse && DRDataStorageMgr.instance.GetMemberInfo().m_iDrillTicket == MaxDrillTicket - 1)
		{
			DrillTicketTime = DateTime.Now;
		}

		RefreshDrillTicket();

		if(isUse)
			DrillTicket_Animation.Play("DrillTicket_Use");
		else
			DrillTicket_Animation.Play("DrillTicket_Get");
	}

	// 서버 시간 기준으로 충전 시간을 맞춘다
	public void SetUpdateDrillTicket(DateTime i_ServerTime)
	{
		// Subtracts the stored gap from the server time, so the start is on the same clock as
		// DateTime.Now in Update.
		DrillTicketTime = i_ServerTime - DRDataStorageMgr.instance.GetTimeGap();
		RefreshDrillTicket();
	}

	public void Potal_Time()
	{
		RefreshDrillTicket();
	}

	private void RefreshDrillTicket()
	{
		int count = DRDataStorageMgr.instance.GetMemberInfo().m_iDrillTicket;

		DrillTicket_Label.text = count.ToString();

		// Below the cap the time label is left for Update to draw.
		if(count >= MaxDrillTicket)
			DrillTicket_Time_Label.text = "MAX";
	}

	public void SetIndentifyRelicCount(int i_count)
	{
		BLD_Relic.GetComponent<DRClickRelic>().RelicCountLabel.text = i_count.ToString();
	}
	#endregion

	#region Relic Identify
	/// <summary>
	/// A coroutine: after IdentifyRelicInterval it picks one of three outcomes, builds the message,
	/// re-enables the two identify buttons and shows the result popup. The popup goes straight
	/// through ShowPopup, so OnPopupMsg's fixed Relic_Identify text is not used.
	/// </summary>
	public IEnumerator IdentifyRelicPlay(int i_RatioIndex, int i_ExceedGold, int i_RelicIndex)
	{
		DRClickRelic relicScript = BLD_Relic.GetComponent<DRClickRelic>();

		yield return new WaitForSeconds(IdentifyRelicInterval);

		string msg;

		// A positive i_ExceedGold takes precedence over the other two outcomes.
		if(i_ExceedGold > 0)
		{
			// 최고 레벨 유물은 골드로 바뀐다
			msg = string.Format("{0} 已达到最高等级，转换为金币 {1:#,0}。", GetRelicName(i_RelicIndex), i_ExceedGold);
		}
		else if(relicScript.GetIdentifyRelicID() != 0)
		{
			// 서버에서 받은 유물
			int relicID = relicScript.GetResultDesc();
			msg = string.Format("获得宝物 {0}！", GetRelicName(relicID));
		}
		else
		{
			// 일반 감정은 클라이언트에서 결과를 지급한다
			DRRelicRatio1 ratio = RelicRatioTable[i_RatioIndex];
			// i_RatioIndex must be a key of RelicRatioTable, or the dictionary indexer throws
			// before any reward is given.
			GiveRelicRatioReward(ratio);
			msg = string.Format("获得 {0}！", ratio.Name);
		}

		// The buttons' colliders come back only after the wait, so no second identify can start
		// during it.
		relicScript.RelicGatchaBtn.collider.enabled = true;
		relicScript.RelicAdvGatchaBtn.collider.enabled = true;

		ShowPopup(PopupState.Relic_Identify, i_RatioIndex, msg, false);
	}

	private void GiveRelicRatioReward(DRRelicRatio1 i_ratio)
	{
		// Syncs gold from DRGameMgr's figure, takes one relic point, adds the reward for the row's
		// type, then writes the info back. A Noting or Relic type changes only the gold sync and
		// the point count.
		CS_MEMBER_INFO info = DRDataStorageMgr.instance.GetMemberInfo();

		// 감정 비용은 호출한 쪽에서 골드 표시에서 빠졌다
		info.m_iGOLD = DRGameMgr.instance.GetGolds(true);
		info.m_iRelicPoint -= 1;

		switch(i_ratio.Type)
		{
		case DRDefine.RelicType.Gold:
			info.m_iGOLD += i_ratio.func_v1;
			break;
		case DRDefine.RelicType.Item:
			BLD_Store.AddStackItem_GACHYA(i_ratio.func_v1, i_ratio.func_v2);
			break;
		case DRDefine.RelicType.SummonPet:
			DRDataStorageMgr.instance.storagePetData.AddNewPet(i_ratio.func_v1);
			DRDataStorageMgr.instance.storagePetData.RefreshDictionary(DRDataStorageMgr.instance.GetMemberItemInfo().m_PetItems);
			break;
		}

		// All changes above go to the local copy; this call stores them, and the count label is
		// then updated from the same copy.
		DRDataStorageMgr.instance.SetMemberInfo(info, false, false);
		SetIndentifyRelicCount(info.m_iRelicPoint);
	}

	private string GetRelicName(int i_RelicIndex)
	{
		// An unknown index gives an empty name, so the message shows no name at all.
		if(DRGameMgr.instance.relicTableData.ContainsKey(i_RelicIndex))
			return DRGameMgr.instance.relicTableData[i_RelicIndex].Name;

		return string.Empty;
	}
	#endregion

	#region Purchase
	// 결제 완료: 빌링 테이블 행의 드릴스톤 지급
	public void PayDrillStone(int i_BillingIndex)
	{
		// Adds the billing row's drill stones and gift points to the stored info, then shows the
		// success popup.
		DRBillingData billing = DRGameMgr.instance.billingTableData[i_BillingIndex];

		CS_MEMBER_INFO info = DRDataStorageMgr.instance.GetMemberInfo();
		info.m_iDrillStone += billing.DrillStone;
		info.m_iGiftPoint += billing.giftpoint;
		DRDataStorageMgr.instance.SetMemberInfo(info, false, false);

		OnPopupMsg(PopupState.DrillStoneBuyComplete);
	}

	// 결제 완료: 뱅크 테이블 골드 세트(140201, 140202는 현금 구매)의 골드 지급
	public void PayGold(int i_BankIndex)
	{
		// Adds the bank row's func_v1 as gold and its GiftPoint as gift points, then shows the
		// same success popup as PayDrillStone.
		DRBankData bank = DRGameMgr.instance.bankTableData[i_BankIndex];

		CS_MEMBER_INFO info = DRDataStorageMgr.instance.GetMemberInfo();
		info.m_iGOLD += bank.func_v1;
		info.m_iGiftPoint += bank.GiftPoint;
		DRDataStorageMgr.instance.SetMemberInfo(info, false, false);

		OnPopupMsg(PopupState.DrillStoneBuyComplete);
	}

	// 드릴스톤으로 골드, 드릴티켓 구매 (뱅크 테이블)
	private void BuyForDrillStone(int i_BankIndex, bool isGold)
	{
		DRBankData bank = DRGameMgr.instance.bankTableData[i_BankIndex];

		CS_MEMBER_INFO info = DRDataStorageMgr.instance.GetMemberInfo();
		// The drill stone check is local. When short, no packet is sent and the error popup shows
		// instead.
		if(bank.ds_price > info.m_iDrillStone)
		{
			OnPopupMsg(PopupState.DrillStone_Error, 0);
			return;
		}

		if(isGold)
			DRNetworkMgr.instance.SEND_PACKET_CG_GAME_BUY_GOLD_FOR_DRILLSTONE_SYN(i_BankIndex);
		else
			DRNetworkMgr.instance.SEND_PACKET_CG_GAME_BUY_DRILL_TICKET_FOR_DRILLSTONE_SYN(i_BankIndex);

		// The success popup is shown right after the packet is sent, with no reply awaited in this
		// method.
		OnPopupMsg(PopupState.DrillStoneBuyComplete);
	}

	// 드릴티켓으로 랜덤 부스터 효과 구매
	private void BuyRandomBoosterForTicket(int i_ItemIndex)
	{
		DRItemData randomItem = DRGameMgr.instance.itemTableData[i_ItemIndex];
		CS_MEMBER_INFO info = DRDataStorageMgr.instance.GetMemberInfo();

		// Holding a booster effect halves the price with integer division: a price of 3 becomes 1.
		// The Item_Buy_With_Ticket question shows the same figure.
		int price = randomItem.ticket_price;
		if(info.m_iBooster_Effect > 0)
			price = randomItem.ticket_price / 2;

		List<int> effectList = new List<int>();
		foreach(DRItemData item in DRGameMgr.instance.itemTableData.Values)
		{
			if(item.gettype == DRItemData.DRItemGetType.DRITEM_GETTYPE_GEFFECT)
				effectList.Add(item.index);
		}

		// Picks one GEFFECT item uniformly. The table must hold at least one, or indexing the
		// empty list throws.
		int effectIndex = effectList[UnityEngine.Random.Range(0, effectList.Count)];

		// The tickets drop before ShowDrillTicketAnim runs, so its check against 4 sees the new
		// count.
		info.m_iDrillTicket -= price;
		info.m_iBooster_Effect = effectIndex;
		DRDataStorageMgr.instance.SetMemberInfo(info, false, false);
		DRDataStorageMgr.instance.SetBoosterEffectItem(effectIndex);
		DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.BuyBoosterEffectItem);

		ShowDrillTicketAnim(true);
		BLD_Store.OnRandomBooster(effectIndex);
	}

	private void EquipCharacter(int i_CharacterIndex)
	{
		// Updates the equip info, the character storage and DRGameMgr's character before the
		// character panel refreshes, so the refresh reads the new equipment.
		CS_ITEM_EQUIP_INFO equipInfo = DRDataStorageMgr.instance.GetEquipItemInfo();
		equipInfo.m_iCharIndex = i_CharacterIndex;
		DRDataStorageMgr.instance.SetEquipItemInfo(equipInfo);

		DRDataStorageMgr.instance.storageCharacterData.EquipCharacter(i_CharacterIndex);
		DRDataStorageMgr.instance.storageCharacterData.RefreshDictionary(DRDataStorageMgr.instance.GetMemberItemInfo().m_CharItems);
		DRGameMgr.instance.EquipCharacter(CharacterTable[i_CharacterIndex]);

		DRMainUIControl.instance.Main_UnitSystem.CharacteControlScript.RefreshItems();
		DRMainUIControl.instance.Main_UnitSystem.CharacteControlScript.EquipCharacterAnimation();
	}
	#endregion

	#region Popup
	public void OnDelayPopupMsg(PopupState state, long number, float delay)
	{
		// The coroutine runs on this component, so it stops if the manager is destroyed before the
		// delay ends.
		StartCoroutine(DelayPopupMsg(state, number, delay));
	}

	IEnumerator DelayPopupMsg(PopupState state, long number, float delay)
	{
		yield return new WaitForSeconds(delay);

		OnPopupMsg(state, number);
	}

	public void OnPopupMsg(PopupState state, long number = 0)
	{
		// None works as a close request rather than a message.
		if(state == PopupState.None)
		{
			ClosePopup();
			return;
		}

		// Question states get the Yes/No pair. All others get the single OK button.
		bool isQuestion = false;
		string msg = string.Empty;

		switch(state)
		{
		case PopupState.Ack:							msg = "确认。"; break;
		case PopupState.Error:							msg = "发生错误。"; break;
		case PopupState.Server_Error:					msg = DRNotiMessage.instance.GetMessage((int)number); break;
		case PopupState.Server_DisConnect:				msg = "与服务器的连接已断开。"; break;
		case PopupState.Server_Cancle:					msg = "请求已取消。"; break;
		case PopupState.Server_InSecure:				msg = "网络连接不稳定，请稍后再试。"; break;
		case PopupState.Gold_Error:						msg = "金币不足。"; break;
		case PopupState.DrillStone_Error:				msg = "珠子不足。"; break;
		case PopupState.GiftPoint_Lack_Error:			msg = "礼品积分不足。"; break;
		case PopupState.FullEquip_Error:				msg = "装备栏已满。"; break;
		case PopupState.FullStack_Error:				msg = "道具数量已达上限。"; break;
		case PopupState.Ticket:							msg = "头盔不足。"; break;
		case PopupState.HelmetError:					msg = string.Format("头盔不足，需要{0}个头盔。", number); break;
		case PopupState.Item_Buy:						msg = "无法购买该道具。"; break;
		case PopupState.Item_Buy_All:
			msg = "是否花费20个珠子购买全部道具？";
			isQuestion = true;
			break;
		case PopupState.Item_Buy_With_Ticket:
			{
				// In this and the table cases below, number is a table key; a missing key makes
				// the indexer throw before any popup appears.
				DRItemData item = DRGameMgr.instance.itemTableData[(int)number];
				int price = item.ticket_price;
				if(DRDataStorageMgr.instance.GetMemberInfo().m_iBooster_Effect > 0)
					price = item.ticket_price / 2;
				msg = string.Format("是否花费{0}个头盔购买{1}？", price, item.item_name);
				isQuestion = true;
			}
			break;
		case PopupState.GoldBuyForMarbleQuestion:
		case PopupState.HelmetBuyForMarbleQuestion:
			{
				DRBankData bank = DRGameMgr.instance.bankTableData[(int)number];
				msg = string.Format("是否花费{0}个珠子购买{1}？", bank.ds_price, bank.name);
				isQuestion = true;
			}
			break;
		case PopupState.DrillStoneBuyComplete:			msg = "购买成功。"; break;
		case PopupState.DrillStoneBuyError:				msg = "购买失败。"; break;
		case PopupState.DrillStoneBuyGoogleDelay:		msg = "正在处理支付，请稍候。"; break;
		case PopupState.DrillStoneBuyCancel:			msg = "购买已取消。"; break;
		case PopupState.Char_Buy:
			msg = string.Format("是否购买{0}？", CharacterTable[(int)number].Name);
			isQuestion = true;
			break;
		case PopupState.Char_Use:
			msg = string.Format("是否使用{0}？", CharacterTable[(int)number].Name);
			isQuestion = true;
			break;
		case PopupState.Char_Experience:
			msg = string.Format("是否试玩{0}？", CharacterTable[(int)number].Name);
			isQuestion = true;
			break;
		// The flag stays set until ClosePopup removes this character from the unlock list.
		case PopupState.Char_UnlockClear:
			msg = string.Format("{0} 已解锁！", CharacterTable[(int)number].Name);
			isCheckUnLockOn = true;
			break;
		case PopupState.Pet_DirectBuy:
			msg = string.Format("是否花费{0}个珠子立即强化{1}？", PetTable[(int)number].upg_cashprice, PetTable[(int)number].name);
			isQuestion = true;
			break;
		case PopupState.Relic_Identify:					msg = "正在鉴定宝物..."; break;
		case PopupState.Relic_Unequip:					msg = "宝物已卸下。"; break;
		case PopupState.Relic_Unlock:
		case PopupState.Relic_ButItNow:
			// 보물 슬롯 해제는 보물 건물의 팝업에서 묻는다 (그 버튼이 UnlockGoldClick / UnlockDrillStoneClick)
			DRClickRelic relic = BLD_Relic.GetComponent<DRClickRelic>();
			// These two states open the relic building's own popup and return early, so
			// CurPopupState is untouched and this manager's Yes handler gets nothing.
			relic.Popup_Msg_Panel.SetActive(true);
			relic.PopupMsg_Black_BG_Sprite.SetActive(true);
			relic.Note_Open_label.SetActive(state == PopupState.Relic_Unlock);
			relic.Note_Buynow.SetActive(state == PopupState.Relic_ButItNow);
			relic.Note_Done.SetActive(false);
			return;
		case PopupState.Relic_DontHave:					msg = "没有宝物。"; break;
		case PopupState.Relic_Same_Abil_Error:			msg = "不能装备相同能力的宝物。"; break;
		case PopupState.NotEnoughRelic_Error:			msg = "宝物罐不足。"; break;
		case PopupState.Friends_Invite:					msg = "已邀请好友。"; break;
		case PopupState.Friends_Invite_RewardComplete:	msg = "邀请奖励已领取。"; break;
		case PopupState.over_Today_Friends_Invite:		msg = "今天的邀请次数已用完。"; break;
		case PopupState.over_Friends_Invite:			msg = "邀请次数已用完。"; break;
		case PopupState.Recommanduser_Success:			msg = "推荐人奖励已领取。"; break;
		case PopupState.Recommanduser_Cancel:			msg = "已取消推荐。"; break;
		case PopupState.Mail_Send_DrillTicket_Success:	msg = "头盔已赠送。"; break;
		case PopupState.Mail_Send_DrillTicket_Fail:		msg = DRNotiMessage.instance.GetMessage((int)number); break;
		case PopupState.KakaoMessageBlock:				msg = "对方已拒绝接收消息。"; break;
		case PopupState.Mail_Get_Find_Gift:				msg = string.Format("获得{0}。", GiftLotteryTable[(int)number].gift_name); break;
		case PopupState.Mail_Get_Item:					msg = string.Format("获得道具 {0}个。", number); break;
		case PopupState.Mail_Get_Character:				msg = string.Format("获得角色 {0}。", CharacterTable[(int)number].Name); break;
		case PopupState.Mail_Get_DrillStone:			msg = string.Format("获得珠子 {0}个。", number); break;
		case PopupState.Mail_Get_DrillTicket:			msg = string.Format("获得头盔 {0}个。", number); break;
		case PopupState.Mail_Get_Gold:					msg = string.Format("获得金币 {0:#,0}。", number); break;
		case PopupState.Mail_Get_RelicCount:			msg = string.Format("获得宝物罐 {0}个。", number); break;
		case PopupState.Mail_Get_GiftPoint:				msg = string.Format("获得礼品积分 {0}点。", number); break;
		case PopupState.Mail_Get_Pet:					msg = string.Format("获得宠物 {0}。", PetTable[(int)number].name); break;
		case PopupState.CouponInput:
			msg = "请输入优惠券号码。";
			isQuestion = true;
			break;
		case PopupState.CouponWrong:					msg = "优惠券号码错误。"; break;
		case PopupState.CouponCorrect:					msg = "优惠券已使用，奖励已发放。"; break;
		case PopupState.CrossBanner_AlreadyJoin:		msg = DRNotiMessage.instance.GetMessage((int)number); break;
		case PopupState.CrossBanner_Reward:				msg = "活动奖励已发放。"; break;
		case PopupState.Reward_Review:
			msg = "评价奖励已发放。";
			isCheckReviewOn = true;
			break;
		case PopupState.ClipboardCopy:					msg = "ID已复制。"; break;
		case PopupState.Game_Withdraw:
			msg = "是否注销账号？注销后所有数据将被删除。";
			isQuestion = true;
			break;
		case PopupState.Quit_Game:
			msg = DRNotiMessage.instance.GetMessage(204);
			isQuestion = true;
			break;
		}

		// Any state with no case of its own arrives here with an empty message.
		ShowPopup(state, number, msg, isQuestion);
	}

	private void ShowPopup(PopupState state, long number, string msg, bool isQuestion)
	{
		// A later call replaces these values, and ClosePopup's cleanup for the replaced state then
		// never runs.
		CurPopupState = state;
		CurPopupNumber = number;

		Main_UI_Popup_Panel.SetActive(true);
		PopupMsg_Black_BG_Sprite.SetActive(true);
		PopupMsg_Label.gameObject.SetActive(true);
		PopupMsg_Label.text = msg;
		PopupMsg_Btn_Ok.SetActive(!isQuestion);
		PopupMsg_Btn_YesNo.SetActive(isQuestion);
	}

	private void ClosePopup()
	{
		// Closing an unlock notice removes that character from the unlock list. Closing a review
		// notice clears its flag.
		if(CurPopupState == PopupState.Char_UnlockClear)
		{
			DRDataStorageMgr.instance.GetUICharacterUnlockList().Remove((int)CurPopupNumber);
			isCheckUnLockOn = false;
		}
		else if(CurPopupState == PopupState.Reward_Review)
		{
			isCheckReviewOn = false;
		}

		// The reset is why every click handler copies the state and number before calling
		// ClosePopup.
		CurPopupState = PopupState.None;
		CurPopupNumber = 0;

		Main_UI_Popup_Panel.SetActive(false);
		PopupMsg_Black_BG_Sprite.SetActive(false);
		PopupMsg_Label.gameObject.SetActive(false);
		PopupMsg_Btn_Ok.SetActive(false);
		PopupMsg_Btn_YesNo.SetActive(false);
	}

	public void ClickPopupOk()
	{
		PopupState state = CurPopupState;

		ClosePopup();

		if(state == PopupState.Server_DisConnect)
		{
			// Time.timeScale carries across level loads, so it is set back to 1 before returning
			// to the title.
			Time.timeScale = 1;
			Application.LoadLevel("title");
		}
	}

	public void ClickPopupNo()
	{
		PopupState state = CurPopupState;

		ClosePopup();

		// Declining the buy-all offer still starts the game.
		if(state == PopupState.Item_Buy_All)
		{
			DRClickOpenMission.instance.starGame();
		}
	}

	public void ClickPopupYes()
	{
		PopupState state = CurPopupState;
		// The number is narrowed to int for the table keys and packets below.
		int number = (int)CurPopupNumber;

		ClosePopup();

		switch(state)
		{
		case PopupState.Item_Buy_All:
			BLD_Store.Buy_Item_All();
			break;
		case PopupState.Item_Buy_With_Ticket:
			BuyRandomBoosterForTicket(number);
			break;
		case PopupState.GoldBuyForMarbleQuestion:
			BuyForDrillStone(number, true);
			break;
		case PopupState.HelmetBuyForMarbleQuestion:
			BuyForDrillStone(number, false);
			break;
		case PopupState.Char_Buy:
			// 해금된 캐릭터는 골드, 아니면 드릴스톤
			if(DRGameMgr.instance.IsUnlock(CharacterTable[number].Unlock))
				DRNetworkMgr.instance.SEND_PACKET_CG_GAME_CHARACTER_BUY_SYN(number, Common.eGoodsType.eGoodsType_Gold);
			else
				DRNetworkMgr.instance.SEND_PACKET_CG_GAME_CHARACTER_BUY_SYN(number, Common.eGoodsType.eGoodsType_DrillStone);
			break;
		case PopupState.Char_Use:
			EquipCharacter(number);
			break;
		case PopupState.Char_Experience:
			// The trial flag is set before loading the gameplay loading scene, where the trial
			// character's play begins.
			DRDataStorageMgr.instance.experienceData.SetExperience(true, number);
			Application.LoadLevel("loading_to_gameplay");
			break;
		case PopupState.Pet_DirectBuy:
			DRNetworkMgr.instance.SEND_PACKET_CG_GAME_PET_UPGRADE_SYN(number);
			break;
		case PopupState.CouponInput:
			(FindObjectOfType(typeof(DRClickCoupon)) as DRClickCoupon).SendCheckCoupon();
			break;
		case PopupState.Game_Withdraw:
			// This leaves the account through DRGameMgr and changes no local popup state.
			DRGameMgr.instance.UnRegisterKakao();
			break;
		case PopupState.Quit_Game:
			(FindObjectOfType(typeof(DRGameQuit)) as DRGameQuit).SendMessage("Quit");
			break;
		}
	}
	#endregion
}
