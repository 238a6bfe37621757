/*
 * Runs the event roulette window. Step1 picks one of four lottery tables keyed 101–104, Step2
 * shows that table's six reward slots and animates the spin, and Step3 shows the result. After a
 * slot is picked, ClickStartroulette starts a payment. PayCallBack loads the chosen table into
 * currentLotteryData and applies the reward data locally. SetRouletteResultIndex stores the
 * server's reward and maps it to a slot. The Roulette coroutine waits for that result, lands on
 * the slot, charges event tickets and calls SetInfo to merge the returned member data.
 * currentLotteryData must be set by PayCallBack before SetRouletteResultIndex or Roulette run,
 * since both read it without a null check.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Common.Packet;

public class DRClickEventOpen : MonoBehaviour {

	private static DRClickEventOpen s_Instance = null;
	
	/// <summary>
	/// Returns the cached instance, or else the first one found in the scene, or else a new
	/// GameObject with the component added. OnDestroy clears the cache so the next access searches
	/// again.
	/// </summary>
	public static DRClickEventOpen instance
	{
		get
		{
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(DRClickEventOpen)) as DRClickEventOpen;
			}
			
			if(s_Instance == null)
			{
				GameObject obj = new GameObject("DRClickEventOpen");
				s_Instance = obj.AddComponent(typeof(DRClickEventOpen)) as DRClickEventOpen;
			}
			
			return s_Instance;
		}
	}
	
	public GameObject EventObject = null;
	
	public GameObject ackObject;
	
	public GameObject Step1;      // 룰렛 종류 선택
	public GameObject Step2;      // 룰렛 뽑기
	public GameObject Step3;      // 결과 출력
	
	public GameObject Black_BG;   // 3D 배경
	
	/// <summary>
	/// Six slots are expected: SettingItems and SetRouletteResultIndex pair slot i with
	/// grade_(i+1), for i from 0 to 5.
	/// </summary>
	public DREventItemInfo[] EventItemArray;
	
	public ParticleSystem FxOpenEffect;
	public ParticleSystem FxResultEffect;
	
	public UILabel EventSubject;
	public UILabel EventCommant1;
	public UILabel EventCommant2;
	public UILabel EventLimitDate;
	public UILabel TicketValue;
	public UILabel ZENRILIACouponValue;
	public UILabel EventTicketCount;
	public UILabel RouletteUseLabel1;  
	public UILabel RouletteUseLabel2;  
	public UILabel RouletteUseLabel3;  
	public UILabel RouletteUseLabel4; 
	
	/// <summary>
	/// Holds the lottery table key, 101–104, chosen in Step1, or set by
	/// setcurrentTicketRouletteIndex.
	/// </summary>
	private int currentTicketRouletteIndex = 0;
	/// <summary>
	/// Holds the reward-table key the server returned. It is compared against grade_1..grade_6 to
	/// find the landing slot.
	/// </summary>
	private int rouletteResultIndex = 0;
	private int rouletteResultPetIndex;   // 서버받은 펫데이터
	private int ItemPositionValue = 0;		// 서버받아온 룰렛 결과값
	private int resultPetIndex;				// 뽑아낸 팩 데이터중 펫데이터
	
	/// <summary>
	/// Set once the server result has arrived. The second spin loop in Roulette can only stop after
	/// this is true.
	/// </summary>
	private bool onGetPackage			= false;
	private bool isRoulletStart			= false;
	private bool isServerError			= false;
	private bool ResultisSummonPet 		= false;
	private bool petisUpgrade			= false;
	
	public UILabel 		rouletteResultLabel;
	public UISprite		rouletteResultSprite;
	
	public GameObject 	RouletteStartButton;
	public GameObject	CancelButton;
	public GameObject	BackButton;
	public GameObject   EventButton;
	public GameObject   RetryButton;
	public GameObject 	ackButton;
	public GameObject   RankingButton;
	public GameObject   noticeButton;   // 0312 공지버튼 추가
	public GameObject   EquipmentButton;   // 0312 찾으시는 물건 버튼 추가
	
	/// <summary>
	/// FirstRoulleteCount N gives N+2 full laps in the first spin loop, because the count is
	/// checked after each lap and must exceed N. Each lap waits FirstRoulleteRateTime once per
	/// slot.
	/// </summary>
	public int FirstRoulleteCount;
	public float FirstRoulleteRateTime;
	
	/// <summary>
	/// This is the minimum lap count for the second loop, again as the count plus two. The loop
	/// keeps going past it until onGetPackage is set.
	/// </summary>
	public int SecondRoulleteCount;
	public float SecondRoulleteRateTime; 
	
	public float ResultRoulleteRateTime; 
	
	// RCV Data
	private CS_GAME_EVENT_INFO currentEventInfo;
	CS_MEMBER_INFO 		curMemberInfo;
	CS_MEMBER_ITEM_INFO curItemInfo;
	
	public UIAtlas atlas;
	
	/// <summary>
	/// Set by PayCallBack. Roulette and SetRouletteResultIndex read its grade fields.
	/// </summary>
	DREventLotteryData currentLotteryData;
	
	/// <summary>
	/// Clearing the static cache lets the instance getter find or create a fresh component after
	/// this one is destroyed.
	/// </summary>
	private void OnDestroy()
	{
		s_Instance = null;
	}
	
	IEnumerator Start() 
	{
		// On Android and iOS, the atlas texture is swapped for the patched "Event_open" texture
		// before any sprite is drawn.
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if(atlas != null && atlas.spriteMaterial != null)
				atlas.spriteMaterial.mainTexture = DRPatchMgr.instance.GetTextureObject("Event_open");
		}
		
		// The event button shows only while GetIsGift004() returns 0.
		if(DRDataStorageMgr.instance.GetIsGift004() == 0)
		{
			EventButton.SetActive(true);
		}
		else
		{
			EventButton.SetActive(false);
		}
		
		RefreshEventContents();
		
		yield return null;
	}
	
	void Update ()
	{
	}
	
	public void Ack()
	{
		DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Ack, 0L);
	}
	
	public void OpenEvent()
	{
		DRMainUIStateMgr.instance.SpotWindow.CheckMainAppearSpotWindow(false, 1, 4, 5);
	}
	
	public void shopEvent()
	{
		DRMainUIStateMgr.instance.BLD_Bank.GetComponent<DRClickBank>().OpenGold();
		DRMainUIStateMgr.instance.SpotWindow.CheckMainAppearSpotWindow(true, 0, 0, 4);
	}
	
	/// <summary>
	/// Each of the four table labels is filled only if its key exists, so a missing table leaves
	/// that label's previous text.
	/// </summary>
	public void RefreshEventContents()
	{
		if(DRGameMgr.instance.eventLotteryTableData.ContainsKey(101))
		{
			RouletteUseLabel1.text = DRGameMgr.instance.eventLotteryTableData[101].name;
		}
		
		if(DRGameMgr.instance.eventLotteryTableData.ContainsKey(102))
		{
			RouletteUseLabel2.text = DRGameMgr.instance.eventLotteryTableData[102].name;
		}
		
		if(DRGameMgr.instance.eventLotteryTableData.ContainsKey(103))
		{
			RouletteUseLabel3.text = DRGameMgr.instance.eventLotteryTableData[103].name;
		}
		if(DRGameMgr.instance.eventLotteryTableData.ContainsKey(104))
		{
			RouletteUseLabel4.text = DRGameMgr.instance.eventLotteryTableData[104].name;
		}
	}
	
	public void CloseEvent()
	{
		// Stopping by string name only ends a Roulette run started with
		// StartCoroutine("Roulette").
		StopCoroutine("Roulette");
		
		// The flags are reset so the next spin starts without a stale result or error.
		onGetPackage	= false;
		isServerError	= false;
		isRoulletStart	= false;
		
		foreach (DREventItemInfo item in EventItemArray) 
		{
			item.RoulletSprite.SetActive(false);
			item.SelectAnimation.SetActive(false);
			item.StarLine1.gameObject.SetActive(false);
			item.StarLine2.gameObject.SetActive(false);
		}
		
		// Plays the menu transition from EventObject back to the Main UI state at the current
		// resolution.
		StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation(
			EventObject,
			DRGameMgr.instance.CurResolution, 
			null,
			DRGameMgr.instance.CurResolution,
			DRMainUIStateMgr.UIState.Main));
		
		
		Black_BG.SetActive(false);
		
		Step1.SetActive(true);
		Step2.SetActive(false);
		Step3.SetActive(false);
		
		// Re-enables the buttons that the pet-summon branch of Roulette disables.
		RetryButton.collider.enabled		 = true;
		CancelButton.collider.enabled		 = true;
		RouletteStartButton.collider.enabled = true;
		
		FxOpenEffect.gameObject.SetActive(false);
		FxResultEffect.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Returns from Step2 to Step1 and hands input back from the back button to the cancel button.
	/// </summary>
	public void BackEvent()
	{
		BackButton.SetActive(false);
		BackButton.collider.enabled = false;
		CancelButton.collider.enabled = true;
		
		Step1.SetActive(true);
		Step2.SetActive(false);
		Step3.SetActive(false);
		
		
		FxResultEffect.gameObject.SetActive(false);
	}
	
	public void RankingEvent()
	{
		Debug.Log("111111111111111111111111");
	}
	
	public void noticeEvent()
	{
		DRMainUIStateMgr.instance.NoticeSystem.ShowNotice();
	}
	
	public void EquipmentEvent()
	{
		Debug.Log("333333333333333333333333333");
	}
	
	
	/// <summary>
	/// Each ClickRoulette method records its table key, fills the six slots from that table and
	/// opens Step2. The cancel collider is disabled so only the back button can leave Step2.
	/// </summary>
	public void ClickRoulette1()
	{
		Step1.SetActive(false);
		currentTicketRouletteIndex = 101;
		SettingItems(101);
		
		Step2.SetActive(true);
		
		BackButton.SetActive(true);
		CancelButton.collider.enabled = false;
		BackButton.collider.enabled = true;
	}
	
	public void ClickRoulette2()
	{
		Step1.SetActive(false);
		currentTicketRouletteIndex = 102;
		SettingItems(102);
		
		Step2.SetActive(true);
		
		BackButton.SetActive(true);
		CancelButton.collider.enabled = false;
		BackButton.collider.enabled = true;
	}
	
	public void ClickRoulette3()
	{
		Step1.SetActive(false);
		currentTicketRouletteIndex = 103;
		SettingItems(103);
		
		Step2.SetActive(true);
		
		BackButton.SetActive(true);
		CancelButton.collider.enabled = false;
		BackButton.collider.enabled = true;
	}
	
	public void ClickRoulette4()
	{
		Step1.SetActive(false);
		currentTicketRouletteIndex = 104;
		SettingItems(104);
		
		Step2.SetActive(true);
		
		BackButton.SetActive(true);
		CancelButton.collider.enabled = false;
		BackButton.collider.enabled = true;
	}
	
	/// <summary>
	/// Does nothing when the chosen key has no table. Otherwise it maps keys 101–104 to
	/// GiftPackage_1..4. Any other key that exists in the table also triggers no payment.
	/// </summary>
	public void ClickStartroulette()
	{
		Debug.Log("currentTicketRouletteIndex ====="+currentTicketRouletteIndex);
		if(DRGameMgr.instance.eventLotteryTableData.ContainsKey(currentTicketRouletteIndex))
		{
			
			if(currentTicketRouletteIndex == 101)
			{
				DRGameMgr.instance.pay(DRGameMgr.PayInfo.GiftPackage_1);
			}
			else if(currentTicketRouletteIndex == 102)
			{
				DRGameMgr.instance.pay(DRGameMgr.PayInfo.GiftPackage_2);
			}
			else if(currentTicketRouletteIndex == 103)
			{
				DRGameMgr.instance.pay(DRGameMgr.PayInfo.GiftPackage_3);
			}
			else if(currentTicketRouletteIndex == 104)
			{
				DRGameMgr.instance.pay(DRGameMgr.PayInfo.GiftPackage_4);
			}
		}
	}
	
	public void setcurrentTicketRouletteIndex(int index)
	{
		currentTicketRouletteIndex = index;
	}
	
	/// <summary>
	/// TryGetValue leaves currentLotteryData null for an unknown key, and the grade reads below
	/// would then throw.
	/// </summary>
	public void PayCallBack()
	{
		// The reward of each of the six grades is applied in turn through FindResultItem.
		DRGameMgr.instance.eventLotteryTableData.TryGetValue(currentTicketRouletteIndex, out currentLotteryData);
	
		FindResultItem(currentLotteryData.grade_1);
		FindResultItem(currentLotteryData.grade_2);
		FindResultItem(currentLotteryData.grade_3);
		FindResultItem(currentLotteryData.grade_4);
		FindResultItem(currentLotteryData.grade_5);
		FindResultItem(currentLotteryData.grade_6);
	}
	
	public void Retry()
	{
		Step1.SetActive(true);
		Step2.SetActive(false);
		Step3.SetActive(false);
		FxResultEffect.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Slots are filled in grade order, so slot 0 shows grade_1 and slot 5 shows grade_6. An
	/// unknown table key leaves all slots unchanged.
	/// </summary>
	public void SettingItems(int index)
	{
		DREventLotteryData lotteryData = null;
		
		if(DRGameMgr.instance.eventLotteryTableData.ContainsKey(index))
		{			
			DRGameMgr.instance.eventLotteryTableData.TryGetValue(index, out lotteryData); 
		
			SettingItem(lotteryData.grade_1,EventItemArray[0]);
			SettingItem(lotteryData.grade_2,EventItemArray[1]);
			SettingItem(lotteryData.grade_3,EventItemArray[2]);
			SettingItem(lotteryData.grade_4,EventItemArray[3]);
			SettingItem(lotteryData.grade_5,EventItemArray[4]);
			SettingItem(lotteryData.grade_6,EventItemArray[5]);
		}
	}
	
	/// <summary>
	/// Sets the slot's label from extname and its sprite from iconRSC. Keys missing from the reward
	/// table leave the slot as it was.
	/// </summary>
	public void SettingItem(int index, DREventItemInfo info)
	{
		DREventRewardData rewardData = null;
		if(DRGameMgr.instance.eventRewardTableData.ContainsKey(index))
		{
			DRGameMgr.instance.eventRewardTableData.TryGetValue(index, out rewardData); 
			
			info.ItemLabel.text = rewardData.extname;
			Debug.Log(rewardData.R_type);
			info.ItemSprite.spriteName = rewardData.iconRSC;
		}
	}
	
	/// <summary>
	/// Animates a highlight stepping around the slots in three phases. First comes a fixed number
	/// of laps, then laps until the server result arrives or an error ack is seen, then a partial
	/// lap up to the result slot. After that it shows the result or, on error, closes the window.
	/// </summary>
	IEnumerator Roulette()
	{
		int CurrentFirstRoulleteCount = 0;
		
		while(true)
		{
			foreach (DREventItemInfo item in EventItemArray) 
			{
				item.RoulletSprite.SetActive(true);
				yield return new WaitForSeconds(FirstRoulleteRateTime);
				item.RoulletSprite.SetActive(false);
			}
			
			// With FirstRoulleteCount = 2, the counter is 0, 1 and 2 after laps 1–3 and fails the
			// check, then reaches 3 after lap 4 and breaks. That makes four laps.
			if(CurrentFirstRoulleteCount > FirstRoulleteCount )
				break;
			
			CurrentFirstRoulleteCount++;
		}
		
		// The same counter is reused for the second phase, so it must be zeroed here.
		CurrentFirstRoulleteCount = 0;
		
		while(true)
		{
			foreach (DREventItemInfo item in EventItemArray) 
			{
				item.RoulletSprite.SetActive(true);
				yield return new WaitForSeconds(SecondRoulleteRateTime);
				item.RoulletSprite.SetActive(false);
			}
			
			// An error ack is checked only at the end of a lap. The flag sends the code below to
			// the insecure-server popup and closes the window.
			if(DRNetworkMgr.instance.currentAckEvent == DRNetworkMgr.Packet_Ack_Event.Error)
			{
				yield return new WaitForSeconds(1.0f);
				
				isServerError = true;
				
				break;
			}
			
			// Both conditions must hold: the result has arrived and more than SecondRoulleteCount
			// laps have run. A result that never arrives keeps this loop spinning.
			if(onGetPackage && (CurrentFirstRoulleteCount > SecondRoulleteCount))
				break;
			
			CurrentFirstRoulleteCount++;
		}
		
		// Lights only the slots before the target. For example, ItemPositionValue = 3 steps
		// through slots 0, 1 and 2, and slot 3 then gets SelectAnimation below.
		for (int i = 0; i < EventItemArray.Length; i++) 
		{
			if(i == ItemPositionValue)
				break;
			
			EventItemArray[i].RoulletSprite.SetActive(true);
			
			yield return new WaitForSeconds(ResultRoulleteRateTime);
			
			EventItemArray[i].RoulletSprite.SetActive(false);
			
		}
		
		yield return new WaitForSeconds(0.1f);
		
		if(isServerError)
		{
			DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Server_InSecure,0L);
			CloseEvent();
		}
		else
		{
			// The first grade equal to the server's reward key picks the result label and sprite.
			// If none match, the labels keep their earlier content.
			if(rouletteResultIndex == currentLotteryData.grade_1)
			{
				FindRoulleteResultItem(currentLotteryData.grade_1);
			}
			else if(rouletteResultIndex == currentLotteryData.grade_2)
			{
				FindRoulleteResultItem(currentLotteryData.grade_2);
			}
			else if(rouletteResultIndex == currentLotteryData.grade_3)
			{
				FindRoulleteResultItem(currentLotteryData.grade_3);
			}
			else if(rouletteResultIndex == currentLotteryData.grade_4)
			{
				FindRoulleteResultItem(currentLotteryData.grade_4);
			}
			else if(rouletteResultIndex == currentLotteryData.grade_5)
			{
				FindRoulleteResultItem(currentLotteryData.grade_5);
			}
			else if(rouletteResultIndex == currentLotteryData.grade_6)
			{
				FindRoulleteResultItem(currentLotteryData.grade_6);
			}
			EventItemArray[ItemPositionValue].SelectAnimation.SetActive(true);
			
			// The ticket price of the current table is deducted only on the non-error path, after
			// the landing slot is shown.
			DRDataStorageMgr.instance.MinusEventTicketCount(currentLotteryData.ETicket_price);
			RefreshEventContents();
			
			yield return new WaitForSeconds(2.0f);
			
			// After the 2 s pause, Step2 is hidden and all slot highlights are cleared before the
			// effects restart. Stop and Clear come before Play so each effect replays from the
			// start.
			Step2.SetActive(false);
			
			foreach (DREventItemInfo item in EventItemArray) 
			{
				item.RoulletSprite.SetActive(false);
				item.SelectAnimation.SetActive(false);
				item.StarLine1.gameObject.SetActive(false);
				item.StarLine2.gameObject.SetActive(false);
			}
			
			FxOpenEffect.gameObject.SetActive(true);
			FxOpenEffect.Stop();
			FxOpenEffect.Clear();
			FxOpenEffect.Play();
			
			FxResultEffect.gameObject.SetActive(true);
			FxResultEffect.Stop();
			FxResultEffect.Clear();
			FxResultEffect.Play();
			
			RouletteStartButton.collider.enabled = true;
			CancelButton.collider.enabled = true;
			
			Step3.SetActive(true);
			
			isRoulletStart = false;
			
			// SetInfo must run before the check below, because its pet branch is what sets
			// ResultisSummonPet.
			SetInfo(curMemberInfo,curItemInfo);
			
			// For a pet result, the cancel and retry colliders are disabled for 1 s. The window
			// then closes and the pet roulette popup opens.
			if(ResultisSummonPet)
			{
				ResultisSummonPet = false;
			
				CancelButton.collider.enabled = false;
				RetryButton.collider.enabled = false;
				yield return new WaitForSeconds(1.0f);
				CloseEvent();
				DRMainUIControl.instance.OpenPopUpPetRoulette();
			}
		}
		
	}
	
	/// <summary>
	/// Shows one reward's name and icon in the result label and sprite. Unknown keys leave both
	/// unchanged.
	/// </summary>
	public void FindRoulleteResultItem(int index)
	{
		DREventRewardData resultRewardData = null;

		if(DRGameMgr.instance.eventRewardTableData.ContainsKey(index))
		{
			DRGameMgr.instance.eventRewardTableData.TryGetValue(index, out resultRewardData); 
			
			rouletteResultLabel.text 	= resultRewardData.extname;
			rouletteResultSprite.spriteName 		= resultRewardData.iconRSC;
			
			string type = resultRewardData.R_type;
			int num		= resultRewardData.num;
			Debug.Log("resultRewardData.type =="+resultRewardData.R_type);
			Debug.Log("resultRewardData.num =="+resultRewardData.num);
		}
	}
	
	/// <summary>
	/// Applies one reward locally to the stored member and item info, chosen by its R_type. Unknown
	/// keys or unlisted types change nothing before the write-back at the end.
	/// </summary>
	public void FindResultItem(int index)
	{
		DREventRewardData resultRewardData = null;

		if(DRGameMgr.instance.eventRewardTableData.ContainsKey(index))
		{
			DRGameMgr.instance.eventRewardTableData.TryGetValue(index, out resultRewardData); 
			
			string type = resultRewardData.R_type;
			int num		= resultRewardData.num;
			
			Debug.Log("resultRewardData.type =="+resultRewardData.R_type);
			Debug.Log("resultRewardData.num =="+resultRewardData.num);
			
			// These objects come from the data storage manager and are written back through
			// SetMemberInfo and SetMemberItemInfo at the end of the method.
			CS_MEMBER_INFO tempMemberInfo = DRDataStorageMgr.instance.GetMemberInfo();
			CS_MEMBER_ITEM_INFO tempMemberItemInfo = DRDataStorageMgr.instance.GetMemberItemInfo();
			CS_ITEM_EQUIP_INFO equipInfo = DRDataStorageMgr.instance.GetEquipItemInfo();
			
			if(resultRewardData.R_type == "Gold") // 골드
			{
				tempMemberInfo.m_iGOLD += num;
			}
			else if(resultRewardData.R_type == "DrillStone") // 룬스톤
			{
				tempMemberInfo.m_iDrillStone += num;
			}
			else if(resultRewardData.R_type == "Relicbox") // 상자
			{
				tempMemberInfo.m_iRelicPoint += num;
			}
			else if(resultRewardData.R_type == "DrillTicket") // 드릴티켓
			{
				// A drill-ticket reward also calls Potal_Time on the main UI state manager.
				tempMemberInfo.m_iDrillTicket += num;
				DRMainUIStateMgr.instance.Potal_Time();
			}
			else if(resultRewardData.R_type == "Item_exp") // 부스터
			{
				// Booster rewards only add to an existing stack with the fixed item index. If no
				// such entry exists, nothing is added. A matched stack is passed to the shop's
				// AddStackItem_GACHYA and also has its stored quantity raised by num.
				CS_ITEM_INFO[] tempCSItem_exp =	tempMemberItemInfo.m_BoosterItems;
				
				for(int kk=0;kk<tempCSItem_exp.Length;kk++)
				{
					if(tempCSItem_exp[kk].m_iItemIndex == 110010) //item_exp에 해당 아이템이 있는경우
					{
						DRMainUIStateMgr.instance.BLD_Store.GetComponent<DRClickShop>().AddStackItem_GACHYA(tempCSItem_exp[kk].m_iItemIndex,num);
						
						DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems[kk].m_iQuantity		
						= (DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems[kk].m_iQuantity + num);	
						
						break;
					}
				}
			}
			else if(resultRewardData.R_type == "Item_hp") // 부스터
			{
				CS_ITEM_INFO[] tempCSItem_hp =	tempMemberItemInfo.m_BoosterItems;
				
				for(int kk=0;kk<tempCSItem_hp.Length;kk++)
				{
					if(tempCSItem_hp[kk].m_iItemIndex == 110030) //item_hp에 해당 아이템이 있는경우
					{
						DRMainUIStateMgr.instance.BLD_Store.GetComponent<DRClickShop>().AddStackItem_GACHYA(tempCSItem_hp[kk].m_iItemIndex,num);
						
						DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems[kk].m_iQuantity		
						= (DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems[kk].m_iQuantity + num);	
						
						break;
					}
				}
			}
			else if(resultRewardData.R_type == "Item_oxy") // 부스터
			{
				CS_ITEM_INFO[] tempCSItem_oxy =	tempMemberItemInfo.m_BoosterItems;
				
				for(int kk=0;kk<tempCSItem_oxy.Length;kk++)
				{
					if(tempCSItem_oxy[kk].m_iItemIndex == 110040) //item_oxy에 해당 아이템이 있는경우
					{
						DRMainUIStateMgr.instance.BLD_Store.GetComponent<DRClickShop>().AddStackItem_GACHYA(tempCSItem_oxy[kk].m_iItemIndex,num);
						
						DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems[kk].m_iQuantity		
						= (DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems[kk].m_iQuantity + num);	
						
						break;
					}
				}
			}
			else if(resultRewardData.R_type == "GiftPoint") // 포인트
			{
				tempMemberInfo.m_iGiftCount += num;
			}
			else if(resultRewardData.R_type == "cha_12101") 
			{
				// Looks up the character in CharacterTable by a fixed index. If it is already
				// owned, the item is switched to newCharacter.next_index and applied as an
				// upgrade; otherwise it is added as a new character. Either way the character
				// dictionary and list are refreshed.
				int tempIndex = 12101;
				
				DRCharacterData newCharacter	= DRUpgradeMgr.instance.NewCharacter(DRMainUIStateMgr.instance.CharacterTable[tempIndex]);
				
				CS_ITEM_INFO item 				= new CS_ITEM_INFO();
				item.m_iItemIndex 				= tempIndex;
				item.m_iQuantity				= 1;
				
				if(DRDataStorageMgr.instance.storageCharacterData.HaveCharacterCheck(tempIndex))
				{
					tempIndex = newCharacter.next_index;
					
					item.m_iItemIndex = tempIndex;
					item.m_iQuantity				= 1;
					
					Debug.Log("newCharacter.next_index "+newCharacter.next_index);
					DRDataStorageMgr.instance.storageCharacterData.UpgradeCharacter(DRDataStorageMgr.instance.GetMemberItemInfo().m_CharItems, item);
					DRDataStorageMgr.instance.storageCharacterData.RefreshDictionary(DRDataStorageMgr.instance.GetMemberItemInfo().m_CharItems);
					
					DRMainUIControl.instance.Main_UnitSystem.CharacteControlScript.RefreshItems();
				}
				else
				{
					DRDataStorageMgr.instance.storageCharacterData.AddNewCharacter(item);
					DRDataStorageMgr.instance.storageCharacterData.RefreshDictionary(DRDataStorageMgr.instance.GetMemberItemInfo().m_CharItems);
					
					DRMainUIControl.instance.Main_UnitSystem.CharacteControlScript.RefreshItems();
				}
					
				Debug.Log("tempcharacter "+tempIndex);
			}
			else if(resultRewardData.R_type == "cha_13301") 
			{
				int tempIndex = 13301;
				
				DRCharacterData newCharacter	= DRUpgradeMgr.instance.NewCharacter(DRMainUIStateMgr.instance.CharacterTable[tempIndex]);
				
				CS_ITEM_INFO item 				= new CS_ITEM_INFO();
				item.m_iItemIndex 				= tempIndex;
				item.m_iQuantity				= 1;
				
				if(DRDataStorageMgr.instance.storageCharacterData.HaveCharacterCheck(tempIndex))
				{
					tempIndex = newCharacter.next_index;
					
					item.m_iItemIndex = tempIndex;
					item.m_iQuantity				= 1;
					
					Debug.Log("newCharacter.next_index "+newCharacter.next_index);
					DRDataStorageMgr.instance.storageCharacterData.UpgradeCharacter(DRDataStorageMgr.instance.GetMemberItemInfo().m_CharItems, item);
					DRDataStorageMgr.instance.storageCharacterData.RefreshDictionary(DRDataStorageMgr.instance.GetMemberItemInfo().m_CharItems);
					
					DRMainUIControl.instance.Main_UnitSystem.CharacteControlScript.RefreshItems();
				}
				else
				{
					DRDataStorageMgr.instance.storageCharacterData.AddNewCharacter(item);
					DRDataStorageMgr.instance.storageCharacterData.RefreshDictionary(DRDataStorageMgr.instance.GetMemberItemInfo().m_CharItems);
					
					DRMainUIControl.instance.Main_UnitSystem.CharacteControlScript.RefreshItems();
				}
				
				Debug.Log("tempcharacter "+tempIndex);
			}
			
			// Both are written back even when no branch changed them.
			DRDataStorageMgr.instance.SetMemberInfo(tempMemberInfo, false, false);
			DRDataStorageMgr.instance.SetMemberItemInfo(tempMemberItemInfo);
		}
	}
	
	/// <summary>
	/// Marks the result as a pet summon, which Roulette checks after SetInfo to open the pet
	/// roulette popup.
	/// </summary>
	public void SummonPet(int petId, bool isUpgrade)
	{
		ResultisSummonPet = true;
		resultPetIndex = petId;
		petisUpgrade = isUpgrade;
	}
	
	// Buy item
	public void SetRouletteResultIndex(int index, int petIndex, CS_MEMBER_INFO memberInfo, CS_MEMBER_ITEM_INFO itemInfo)
	{
		// Stores the server result and the member data for SetInfo, then maps the reward key to a
		// slot. For example, a key equal to grade_3 gives ItemPositionValue = 2. The first
		// matching grade wins, and no match keeps the previous slot value.
		rouletteResultIndex 	= index;
		rouletteResultPetIndex 	= petIndex;
		curMemberInfo			= memberInfo;
		curItemInfo				= itemInfo;
		
		// Setting this lets the second spin loop in Roulette end.
		onGetPackage = true;
		if(rouletteResultIndex == currentLotteryData.grade_1)
		{
			ItemPositionValue = 0;
		}
		else if(rouletteResultIndex == currentLotteryData.grade_2)
		{
			ItemPositionValue = 1;
		}
		else if(rouletteResultIndex == currentLotteryData.grade_3)
		{
			ItemPositionValue = 2;
		}
		else if(rouletteResultIndex == currentLotteryData.grade_4)
		{
			ItemPositionValue = 3;
		}
		else if(rouletteResultIndex == currentLotteryData.grade_5)
		{
			ItemPositionValue = 4;
		}
		else if(rouletteResultIndex == currentLotteryData.grade_6)
		{
			ItemPositionValue = 5;
		}
		else
		{
			
		}
	}
	
	// Add ZENRILIA Coupon
	public void SetZENRILIACoupon(int count)
	{
		// Shows the count as plain text with ToString.
		ZENRILIACouponValue.text = count.ToString();
	}
	
	// Add item
	public void SetInfo(CS_MEMBER_INFO memberInfo, CS_MEMBER_ITEM_INFO memberItemInfo)
	{
		// Stores the server's member info first, then handles the reward by its type from the
		// reward table.
		DRDataStorageMgr.instance.SetMemberInfo(memberInfo, false,false);
		
		Dictionary<int, DREventRewardData> temd = DRGameMgr.instance.eventRewardTableData;
		
		
		if (temd.ContainsKey(rouletteResultIndex))
		{
			DREventRewardData tem;
			
			temd.TryGetValue(rouletteResultIndex, out tem);
			
			if(tem.R_type == "pet")
			{
				
				// The player's pet index is the first pet item's index, or 0 when there is no item
				// info, no pet list or no first entry.
				int playerPetIndex = 0;
				
				if(memberItemInfo != null)
				{
					if(memberItemInfo.m_PetItems != null)
					{
						if(memberItemInfo.m_PetItems[0] != null)
						{
							playerPetIndex = memberItemInfo.m_PetItems[0].m_iItemIndex;
						}
					}
				}
				
				bool isUpgrade = false;
				
				// isUpgrade is true when the server's pet index differs from the player's current
				// pet.
				if(rouletteResultPetIndex != playerPetIndex)
				{
					isUpgrade = true;
				}
				
				
				// The summon is flagged only when the player's pet index exists in the pet table,
				// so the default 0 summons nothing unless 0 is a table key.
				if(DRGameMgr.instance.petTableData.ContainsKey(playerPetIndex))
				{
					ResultisSummonPet = true;
					
					SummonPet(playerPetIndex,isUpgrade);
				}
				
			}
			else
			{
				//--------------- 아이템 겹치기
				if(memberInfo != null)
				{
					DRMainUIStateMgr.instance.SetIndentifyRelicCount(memberInfo.m_iRelicPoint);
				}
				
				if(memberItemInfo != null)
				{
					// Merges only the first booster entry of the returned list into the stored
					// list. If there is no stored list, the returned list becomes it.
					CS_ITEM_INFO[] resultBoosterItem =	memberItemInfo.m_BoosterItems;
					CS_ITEM_INFO[] beforeBoosterItem =	DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems;
					
					
					bool isOverlapItem = false;
					
					if(resultBoosterItem != null)
					{
						if(beforeBoosterItem == null)
						{
							DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems = resultBoosterItem;
						}
						else
						{
							for(int i=0;i<beforeBoosterItem.Length;i++)
							{
								// A matching item index raises the stored quantity by exactly 1,
								// whatever quantity the server entry carries.
								if(beforeBoosterItem[i].m_iItemIndex == resultBoosterItem[0].m_iItemIndex) //아이템이 있는경우
								{
									DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems[i].m_iQuantity++;
									isOverlapItem = true;
									break;
								}
							}
							
							if(isOverlapItem == false) // 아이템  겹치지 않는경우
							{
								// For a new item, the stored array grows by one and the server's
								// first entry fills the new last slot.
								System.Array.Resize(ref DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems, beforeBoosterItem.Length+1);
								
								DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems[beforeBoosterItem.Length] = resultBoosterItem[0];
								
								isOverlapItem = false;
							}
						}
					}
				}
			}
		}
	}
}
