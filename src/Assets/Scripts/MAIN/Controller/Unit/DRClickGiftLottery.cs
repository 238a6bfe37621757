/*
 * Runs a five-box gift draw on the main menu. ClickGetGift checks the member's gift count, resets
 * the five boxes, builds a PACKET_CG_GAME_GIFT_GACHYA_ACK locally with five distinct gift IDs and
 * one winning ID, and passes it to SetGachaInfo, which stores it in m_data and shows the selection
 * panel. A click on box N starts the ShowGift coroutine, which puts the winner in the clicked box
 * and the other gifts in the remaining boxes, spends one gift count, grants the reward by its
 * gift_func and then swaps to the Gift_done panel. CloseGiftDone then opens the pet roulette,
 * reopens the gift panel through OpenGift, or closes the background when no gifts are left.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Common;
using Common.Packet;
using System.Collections;
using System.Runtime.ExceptionServices;


/// <summary>
/// Each Btn_Gift_N under Gift_Select needs the children Gift (holding GiftSprite, GiftSprite_item
/// and GiftSprite_pet), GiftBoxSprite, BaseSprite, Label and Left_Sprite, plus a
/// DRGiftSpriteControll component. ClickGetGift and ShowGift look these up by name and use the
/// results without null checks.
/// </summary>
public class DRClickGiftLottery : MonoBehaviour
{
	private int[]   showGift;       //目前禮物ID
	private int     giftPoint;      //禮物總積分
	private int     giftCount;      //禮物可領次數

	public UIAtlas itemAtlas;
	public UIAtlas mainAtlas;
	public GameObject Gift_done;
	public GameObject Gift_Point;
	public GameObject Gift_Select;
	public GameObject Btn_GiftIcon;
	/// <summary>
	/// Shows the member's remaining gift count. OpenGift and UpdateGiftPoint refresh it.
	/// </summary>
	public UILabel  NumberLabel;

	#region gift point
	public UILabel      GiftPointLabel;
	/// <summary>
	/// Progress bar whose x scale is set as a fraction of GiftPointDefault's x scale, so
	/// GiftPointDefault holds the full-bar size.
	/// </summary>
	public UISprite     GiftPointSprite;
	public Transform    GiftPointDefault;
	#endregion gift point

	#region GetGift
	/// <summary>
	/// Result-panel sprites for the won gift. ShowGift activates exactly one of the three, matching
	/// the gift's gift_func, and hides the other two.
	/// </summary>
	public UISprite GetGiftSprite_GoldPackacge;
	public UISprite GetGiftSprite_Item;
	public UISprite GetGiftSprite_Pet;
	public UILabel GetGiftLabe_1;
	public UILabel GetGiftLabe_2;
	#endregion GetGift

	/// <summary>
	/// ClickGetGift resets this to 0 and ShowGift sets it to the winning gift ID.
	/// </summary>
	private int SelectedID;

	//Sprite Control
	public GameObject Btn_Gift_1;
	public GameObject Btn_Gift_2;
	public GameObject Btn_Gift_3;
	public GameObject Btn_Gift_4;
	public GameObject Btn_Gift_5;
    public GameObject gift_BlackBG;
    /// <summary>
    /// Marked Serializable so Unity can show and save it in the Inspector through the
    /// giftDrillStone field.
    /// </summary>
    [Serializable]
    public class GiftDrillStone
    {
        public GameObject THIS;
        public GameObject Friend_Gift_Root;
        public GameObject Friend_Gift_Child;
        public Vector3 default_Friend_Gift_ChildPos;
        public Vector3 default_Friend_Gift_ChildRot;
        public Vector3 default_Friend_Gift_ChildSca;

        /// <summary>
        /// Supplies the default child position, rotation (90 degrees on z) and unit scale that a
        /// newly created instance starts with in the Inspector.
        /// </summary>
        public GiftDrillStone()
        {
            default_Friend_Gift_ChildPos = new Vector3(-90, 4.310123f, -1);
            default_Friend_Gift_ChildRot = new Vector3(0, 0, 90);
            default_Friend_Gift_ChildSca = new Vector3(1, 1, 1);
        }
    }
    public GiftDrillStone giftDrillStone;

	/// <summary>
	/// Zero-based position of the winning ID inside m_GiftRandIndex, set by SetGachaInfo.
	/// </summary>
	private int SlotNo;

	/// <summary>
	/// Current draw. ClickGetGift clears it, SetGachaInfo fills it, and ShowGift and CloseGiftDone
	/// read it, so a box click must follow SetGachaInfo.
	/// </summary>
	private PACKET_CG_GAME_GIFT_GACHYA_ACK m_data;
	/// <summary>
	/// Holds the gift table key for items and gold. For SPC_GiftPet it holds the pet index, or the
	/// first pet item's index when that differs. OpenGift resets it to 0.
	/// </summary>
	private int PickValue;
	/// <summary>
	/// Set in ShowGift's SPC_GiftPet branch when the first pet item differs from m_PetIndex.
	/// OpenGift resets it to false.
	/// </summary>
	private bool isUpgrade;


	//----------------------------------------------------------------------
	//GIFT LOTTERY DATA
	private static Dictionary<string, int> lp = null;


	/// <summary>
	/// Gives the inspector-assigned buttons fixed names so that the name lookups
	/// Gift_Select.transform.FindChild("Btn_Gift_N") in ClickGetGift and ShowGift find these same
	/// objects.
	/// </summary>
	void Start()
	{
		Btn_Gift_1.name = "Btn_Gift_1";
		Btn_Gift_2.name = "Btn_Gift_2";
		Btn_Gift_3.name = "Btn_Gift_3";
		Btn_Gift_4.name = "Btn_Gift_4";
		Btn_Gift_5.name = "Btn_Gift_5";

		// With no gifts left, the gift icon's animation is stopped so it does not attract a click.
		if (DRDataStorageMgr.instance.GetMemberInfo().m_iGiftCount <= 0)
		{
			Btn_GiftIcon.animation.Stop();
		}
	}

	/// <summary>
	/// Returns num values drawn with the integer Random.Range, whose upper bound is exclusive. For
	/// example, (5, 1001, 1015) yields five values from 1001 to 1014.
	/// </summary>
	public int[] getRandomNum(int num, int minValue, int maxValue)
	{
		int[] drawnNumbers = new int[num];
		int rand = 0;
		for (int i=0;i<=num-1;i++)
		{
			rand = UnityEngine.Random.Range(minValue, maxValue);
			// A value is redrawn while it already appears among the first i entries, but only when
			// the range holds at least num values. With a narrower range duplicates are kept, so
			// the loop cannot spin forever.
			while (maxValue - minValue >= num && Array.IndexOf(drawnNumbers, rand, 0, i) >= 0)
				rand = UnityEngine.Random.Range(minValue, maxValue);
			drawnNumbers[i] = rand;
		}
		return drawnNumbers;
	}
	
	public int getNum(int[] arrNum, int tmp, int minValue, int maxValue)
	{
		for (int i=0;i<=arrNum.Length-1;i++)
		{
				if (arrNum[i] == tmp)
				{
						tmp = UnityEngine.Random.Range(minValue, maxValue);
						getNum(arrNum, tmp, minValue, maxValue);
				}
		}
		return tmp;
	}
		
	

	/// <summary>
	/// Starts one draw. It checks the gift count, resets the five boxes, switches from the points
	/// panel to the selection panel and picks the gifts locally, then hands the packet to
	/// SetGachaInfo. The gift count itself is spent later in ShowGift, not here.
	/// </summary>
	void ClickGetGift()
	{
        m_data = null;

        
		// With zero or negative gifts, an error popup is shown and nothing is reset or drawn.
		if (DRDataStorageMgr.instance.GetMemberInfo().m_iGiftCount <= 0)
		{
			DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.GiftPoint_Lack_Error, 0);
			return;
		}
		SelectedID = 0;

		Transform Temp =null;

		// Hides each box's icon, base, label and corner sprite from the previous draw and
		// re-enables its collider so it can be clicked again.
		for (int i = 1; i <= 5; i++)
		{
			Temp = Gift_Select.transform.FindChild(string.Format("Btn_Gift_{0}", i));
			//禮物Icon
			Temp.FindChild("Gift").gameObject.SetActive(false);
			//禮物框
			Temp.collider.enabled = true;
			//覆蓋底框
			Temp.FindChild("BaseSprite").gameObject.SetActive(false);
			//下方文字
			Temp.FindChild("Label").gameObject.SetActive(false);
			//左角圖
			Temp.FindChild("Left_Sprite").gameObject.SetActive(false);			
		}

		Btn_Gift_1.collider.enabled = true;
		Btn_Gift_2.collider.enabled = true;
		Btn_Gift_3.collider.enabled = true;
		Btn_Gift_4.collider.enabled = true;
		Btn_Gift_5.collider.enabled = true;

        // Restores each box sprite to opaque white.
        Btn_Gift_1.transform.FindChild("GiftBoxSprite").GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
        Btn_Gift_2.transform.FindChild("GiftBoxSprite").GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
        Btn_Gift_3.transform.FindChild("GiftBoxSprite").GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
        Btn_Gift_4.transform.FindChild("GiftBoxSprite").GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
        Btn_Gift_5.transform.FindChild("GiftBoxSprite").GetComponent<UISprite>().color = new Color(1, 1, 1, 1);

		//顯示抽禮物Panel
        Debug.Log("	Gift_Select.SetActive(true)=001 ");
        // Same call pattern as CloseGift: Gift_Point is in the first slot and null in the third.
        // It runs alongside showing Gift_Select.
        StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation(Gift_Point,
            DRGameMgr.instance.CurResolution,
            null,
            DRGameMgr.instance.CurResolution,
            DRMainUIStateMgr.UIState.Main));
        Gift_Select.SetActive(true);
        Debug.Log("	Gift_Select.SetActive(true)= 002");
        DRPluginMgr.instance.retention("giftbox_open");
        Debug.Log("	Gift_Select.SetActive(true)= 003");

		//----------------------------------------------------------
		//Gift Lottery
		PACKET_CG_GAME_GIFT_GACHYA_ACK data = new PACKET_CG_GAME_GIFT_GACHYA_ACK();
        Debug.Log("	Gift_Select.SetActive(true)= 004");

        data.m_MemberInfo = DRDataStorageMgr.instance.GetMemberInfo();
        data.m_MemberItemInfo = DRDataStorageMgr.instance.GetMemberItemInfo();
        Debug.Log("	Gift_Select.SetActive(true)= 006");
        // Five distinct IDs from 1001 to 1014. Distinctness matters because ShowGift identifies
        // the winner by comparing each ID to m_PickIndex, so a duplicate would be laid out as a
        // second winner.
        int[] arr = getRandomNum(5,1001,1015);
        Debug.Log("	Gift_Select.SetActive(true)= arr[0]===" + arr[0]);
        data.m_GiftRandIndex = arr;
        Debug.Log("	Gift_Select.SetActive(true)= 008");
        // The integer Random.Range excludes its upper bound, so randSlotNo is 0 to 3 and the
        // winner is taken from one of the first four entries.
        int randSlotNo = UnityEngine.Random.Range(0, 4);
        data.m_PickIndex = data.m_GiftRandIndex[randSlotNo];	//隨機一個中獎項目
        Debug.Log("	Gift_Select.SetActive(true)= 010");
        // Because this is 0, the pet block below is skipped on this path.
        data.m_PetIndex = 0;	//寵物

        Debug.Log("data.m_PickIndex = " +  data.m_PickIndex);
		Debug.Log("data.m_PetIndex = " +  data.m_PetIndex);
		// When the winning ID has no table entry, the method returns after the selection panel is
		// already shown, and m_data stays null.
		if(DRMainUIStateMgr.instance.GiftLotteryTable.ContainsKey(data.m_PickIndex) == false)
			return;

		Debug.Log("data.m_PickIndex = " +  data.m_PickIndex);
		Debug.Log("data.m_PetIndex = " +  data.m_PetIndex);
		if (data.m_PetIndex != 0)		//寵物
		{
			Debug.Log("data.m_MemberItemInfo.m_PetItems[0].m_iItemIndex = " +  data.m_MemberItemInfo.m_PetItems[0].m_iItemIndex);
			DRDataStorageMgr.instance.storagePetData.SetRouletteDataSetting(data.m_MemberItemInfo.m_PetItems[0].m_iItemIndex);
			DRDataStorageMgr.instance.storagePetData.AddNewPet(data.m_MemberItemInfo.m_PetItems[0].m_iItemIndex);
			DRDataStorageMgr.instance.storagePetData.RefreshDictionary(DRDataStorageMgr.instance.GetMemberItemInfo().m_PetItems);
			DRMainUIControl.instance.Main_UnitSystem.PetControlScript.RefreshItems();

		}
		// Calls SetGachaInfo on the DRClickGiftLottery component of BLD_Gift, which stores the
		// packet there and shows Gift_Select.
		DRMainUIStateMgr.instance.BLD_Gift.GetComponent<DRClickGiftLottery>().SetGachaInfo(data);
		CS_MEMBER_INFO memberInfo = DRDataStorageMgr.instance.GetMemberInfo();
		// Pushes the current gift count to the relic counter and gift point display, then saves
		// the member info with both flags false.
		DRMainUIStateMgr.instance.SetIndentifyRelicCount(memberInfo.m_iGiftCount);

		DRMainUIStateMgr.instance.UpdateGiftPoint();
		DRMainUIStateMgr.instance.BLD_Relic.GetComponent<DRClickRelic>().MainRelicCountReset();
		DRDataStorageMgr.instance.SetMemberInfo(memberInfo,false,false);

		DRGameMgr.instance.TalkingData("领取礼盒", "领取礼盒成功");
	}


	/// <summary>
	/// Stores the draw for ShowGift and CloseGiftDone to read and shows the selection panel. A null
	/// ID list leaves m_data and the panel unchanged.
	/// </summary>
	public void SetGachaInfo(PACKET_CG_GAME_GIFT_GACHYA_ACK data)
	{
		if (data.m_GiftRandIndex == null)
			return;

		int iCnt = 0;
		foreach(int rndID in data.m_GiftRandIndex)
		{
			// Records the zero-based index of the winner. For [1003, 1010, 1007, 1001, 1012] with
			// pick 1007, SlotNo becomes 2.
			if (rndID == data.m_PickIndex) //看看是哪個GIFT 位置
			{
				SlotNo = iCnt;
			}
			iCnt++;
		}

		m_data = data;
		//啟動抽禮物
		StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation(null,
			DRGameMgr.instance.CurResolution,
			Gift_Select,
			DRGameMgr.instance.CurResolution,
			DRMainUIStateMgr.UIState.Main));
	}

	//彈出抽禮物畫面
	System.Collections.IEnumerator ShowGift(int i_GiftBoxNo, GameObject clickButtonObject)
	{
        // Coroutine for one box click. It plays the click sound only when SFX is on and an
        // AudioSource is attached.
        if (DRDataStorageMgr.instance.SFX_State() && audio != null)
        {
            audio.Play();
        }
		// Disables every box collider first so a second click cannot start another ShowGift while
		// this one runs.
		Btn_Gift_1.collider.enabled = false;
		Btn_Gift_2.collider.enabled = false;
		Btn_Gift_3.collider.enabled = false;
		Btn_Gift_4.collider.enabled = false;
		Btn_Gift_5.collider.enabled = false;


		int iCnt = 1;
		Transform transTemp = null;

		Transform transGiftTemp1 = null;
		Transform transGiftTemp2 = null;
		// Makes all three gift sprites in every box transparent before the layout pass.
		for(int iiCnt = 1; iiCnt <= 5; iiCnt++)
		{
			transGiftTemp1 = Gift_Select.transform.FindChild(string.Format("Btn_Gift_{0}", iiCnt));
			transGiftTemp2 = transGiftTemp1.FindChild("Gift");

			transGiftTemp2.FindChild("GiftSprite")      .GetComponent<UISprite>().alpha = 0;
			transGiftTemp2.FindChild("GiftSprite_item") .GetComponent<UISprite>().alpha = 0;
			transGiftTemp2.FindChild("GiftSprite_pet")  .GetComponent<UISprite>().alpha = 0;
		}

		yield return new WaitForSeconds(0.25f);

		// The winner always goes into the clicked box. The other IDs fill boxes 1 to 5 in order,
		// and iCnt skips the clicked number. For example, with box 3 clicked and IDs [a, b, P, c,
		// d] where P wins, a goes to box 1 and b to box 2; at P, iCnt 3 is skipped to 4 and P goes
		// to the clicked box; c then goes to box 4 and d to box 5.
		foreach(int rndID in m_data.m_GiftRandIndex)
		{
			if (iCnt == i_GiftBoxNo)
			{
				iCnt++;	//跳過
			}

			if (rndID == m_data.m_PickIndex)
			{
				transTemp = clickButtonObject.transform;
				transTemp.FindChild("Gift").gameObject.SetActive(true);
				transTemp.FindChild("BaseSprite").gameObject.SetActive(true);
				transTemp.FindChild("Left_Sprite").gameObject.SetActive(false);

                DRGiftSpriteControll tempSpriteControll = transTemp.GetComponent<DRGiftSpriteControll>();
				
				// Fills the result panel's name label and chooses its sprite. PKG_Gold and any
				// other non-Item type use mainAtlas, while Item uses itemAtlas.
				GetGiftLabe_1.text = DRMainUIStateMgr.instance.GiftLotteryTable[rndID].gift_name;
				if(DRMainUIStateMgr.instance.GiftLotteryTable[rndID].gift_func == "PKG_Gold")
				{
					tempSpriteControll.GoldPackage.gameObject.SetActive(true);
					tempSpriteControll.GoldPackage.atlas = mainAtlas;
					tempSpriteControll.GoldPackage.spriteName = DRMainUIStateMgr.instance.GiftLotteryTable[rndID].iconRSC;

					GetGiftSprite_GoldPackacge.gameObject.SetActive(true);
					GetGiftSprite_GoldPackacge.atlas = mainAtlas;
					GetGiftSprite_GoldPackacge.spriteName = DRMainUIStateMgr.instance.GiftLotteryTable[rndID].iconRSC;
					GetGiftSprite_Item.gameObject.SetActive(false);
					GetGiftSprite_Pet.gameObject.SetActive(false);
				}
				else if(DRMainUIStateMgr.instance.GiftLotteryTable[rndID].gift_func == "Item")
				{
					tempSpriteControll.Item.gameObject.SetActive(true);
					tempSpriteControll.Item.atlas = itemAtlas;
					tempSpriteControll.Item.spriteName = DRMainUIStateMgr.instance.GiftLotteryTable[rndID].iconRSC;
					
					GetGiftSprite_Item.gameObject.SetActive(true);
					GetGiftSprite_Item.atlas = itemAtlas;
					GetGiftSprite_Item.spriteName = DRMainUIStateMgr.instance.GiftLotteryTable[rndID].iconRSC;
					GetGiftSprite_GoldPackacge.gameObject.SetActive(false);
					GetGiftSprite_Pet.gameObject.SetActive(false);
				}
				else
				{
					tempSpriteControll.Pet.gameObject.SetActive(true);
					tempSpriteControll.Pet.atlas = mainAtlas;
					tempSpriteControll.Pet.spriteName = DRMainUIStateMgr.instance.GiftLotteryTable[rndID].iconRSC;
					
					GetGiftSprite_Pet.gameObject.SetActive(true);
					GetGiftSprite_Pet.atlas = mainAtlas;
					GetGiftSprite_Pet.spriteName = DRMainUIStateMgr.instance.GiftLotteryTable[rndID].iconRSC;
					GetGiftSprite_GoldPackacge.gameObject.SetActive(false);
					GetGiftSprite_Item.gameObject.SetActive(false);
				}

			}
			else
			{
				// Non-winning gifts are shown with the corner sprite and without the base sprite,
				// unlike the winner.
				transTemp = Gift_Select.transform.FindChild(string.Format("Btn_Gift_{0}", iCnt));
				DRGiftSpriteControll tempotherSpriteControll = transTemp.GetComponent<DRGiftSpriteControll>();

				transTemp.FindChild("Gift").gameObject.SetActive(true);
				iCnt++;
				
				if(DRMainUIStateMgr.instance.GiftLotteryTable[rndID].gift_func == "PKG_Gold")
				{
					tempotherSpriteControll.GoldPackage.gameObject.SetActive(true);
					tempotherSpriteControll.GoldPackage.atlas = mainAtlas;
					tempotherSpriteControll.GoldPackage.spriteName = DRMainUIStateMgr.instance.GiftLotteryTable[rndID].iconRSC;
					                    
				}
				else if(DRMainUIStateMgr.instance.GiftLotteryTable[rndID].gift_func == "Item")
				{
					tempotherSpriteControll.Item.gameObject.SetActive(true);
					tempotherSpriteControll.Item.atlas = itemAtlas;
					tempotherSpriteControll.Item.spriteName = DRMainUIStateMgr.instance.GiftLotteryTable[rndID].iconRSC;

				}
				else
				{
					tempotherSpriteControll.Pet.gameObject.SetActive(true);
					tempotherSpriteControll.Pet.atlas = mainAtlas;
					tempotherSpriteControll.Pet.spriteName = DRMainUIStateMgr.instance.GiftLotteryTable[rndID].iconRSC;
				}
				
				
				
				transTemp.FindChild("BaseSprite").gameObject.SetActive(false);
				transTemp.FindChild("Left_Sprite").gameObject.SetActive(true);
			}
			
			//開啟禮物
			if (transTemp != null && DRMainUIStateMgr.instance.GiftLotteryTable.ContainsKey(rndID))
			{
				// Each revealed box stays unclickable. Its GiftSprite is set from itemAtlas for
				// Item and from mainAtlas for every other type, and its label gets the gift name.
				transTemp.collider.enabled = false;
				
				if(DRMainUIStateMgr.instance.GiftLotteryTable[rndID].gift_func == "Item")
				{
					transTemp.FindChild("Gift").FindChild("GiftSprite").GetComponent<UISprite>().atlas = itemAtlas;
					transTemp.FindChild("Gift").FindChild("GiftSprite").GetComponent<UISprite>().spriteName = DRMainUIStateMgr.instance.GiftLotteryTable[rndID].iconRSC;
				}
				else
				{
					transTemp.FindChild("Gift").FindChild("GiftSprite").GetComponent<UISprite>().atlas = mainAtlas;
					transTemp.FindChild("Gift").FindChild("GiftSprite").GetComponent<UISprite>().spriteName = DRMainUIStateMgr.instance.GiftLotteryTable[rndID].iconRSC;
				}
				
				transTemp.FindChild("Label").gameObject.SetActive(true);
				transTemp.FindChild("Label").GetComponent<UILabel>().text = DRMainUIStateMgr.instance.GiftLotteryTable[rndID].gift_name;
			}
			
			
		}
        
		
		//宣告有被點擊的禮物會閃
		transGiftTemp1 = Gift_Select.transform.FindChild(string.Format("Btn_Gift_{0}", i_GiftBoxNo));
		// Plays the clicked box first and animates only the first active of its three gift
		// sprites, checked in the order GiftSprite, item, pet.
		transGiftTemp1.FindChild("GiftBoxSprite").animation.Play();
		transGiftTemp2 = transGiftTemp1.FindChild("Gift");
		if		(transGiftTemp2.FindChild("GiftSprite")     .gameObject.activeSelf)	transGiftTemp2.FindChild("GiftSprite")      .animation.Play();
		else if	(transGiftTemp2.FindChild("GiftSprite_item").gameObject.activeSelf)	transGiftTemp2.FindChild("GiftSprite_item") .animation.Play();
		else if	(transGiftTemp2.FindChild("GiftSprite_pet") .gameObject.activeSelf)	transGiftTemp2.FindChild("GiftSprite_pet")  .animation.Play();	


		// The other four boxes open 0.75 seconds after the clicked one.
		yield return new WaitForSeconds(0.75f);
		
		for(int iiCnt = 1; iiCnt <= 5; iiCnt++)
		{
			
			if (iiCnt == i_GiftBoxNo)
			{
				continue;
			}

			Gift_Select.transform.FindChild(string.Format("Btn_Gift_{0}", iiCnt)).FindChild("GiftBoxSprite").animation.Play();
			transGiftTemp1 = Gift_Select.transform.FindChild(string.Format("Btn_Gift_{0}", iiCnt));
			transGiftTemp1.FindChild("GiftBoxSprite").animation.Play();
			transGiftTemp2 = transGiftTemp1.FindChild("Gift");
			if      (transGiftTemp2.FindChild("GiftSprite")     .gameObject.activeSelf) transGiftTemp2.FindChild("GiftSprite")      .animation.Play();
			else if (transGiftTemp2.FindChild("GiftSprite_item").gameObject.activeSelf) transGiftTemp2.FindChild("GiftSprite_item") .animation.Play();
			else if (transGiftTemp2.FindChild("GiftSprite_pet") .gameObject.activeSelf) transGiftTemp2.FindChild("GiftSprite_pet")  .animation.Play();
			
		}



		// Spends one gift on the member info held in the packet and saves it before the reward is
		// granted.
		m_data.m_MemberInfo.m_iGiftCount--;
		Debug.Log("m_data.m_MemberInfo.m_iGiftCount = " +  m_data.m_MemberInfo.m_iGiftCount);

		DRDataStorageMgr.instance.SetMemberInfo(m_data.m_MemberInfo,false,false);
		// Stays at RewardType_Pet unless the Item or PKG_Gold branch changes it.
		eRewardType giftRewardType = eRewardType.RewardType_Pet;
		SelectedID = m_data.m_PickIndex;

		//-------------------------------------------------

		switch(DRMainUIStateMgr.instance.GiftLotteryTable[m_data.m_PickIndex].gift_func)
		{
		// A null item info ends the coroutine here, after the count was spent, and Gift_done is
		// never shown.
		case "Item":                                             //道具
			if (m_data.m_MemberItemInfo == null)
				yield break;
            DRPluginMgr.instance.retention("giftbox_boost");
            giftRewardType = eRewardType.RewardType_BoostItem;
			
			PickValue = m_data.m_PickIndex;
            Debug.Log("Item m_data.m_PickIndex = " + m_data.m_PickIndex);
			// Copies the item info or its booster list from the packet only where the stored one
			// is missing.
			if(DRDataStorageMgr.instance.GetMemberItemInfo() == null)
				DRDataStorageMgr.instance.SetMemberItemInfo (m_data.m_MemberItemInfo);
			
			if(DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems == null)
				DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems = m_data.m_MemberItemInfo.m_BoosterItems;

				// For Item gifts, func_v1 is the item index. One unit of it is added through the
				// shop component.
				int giftItemIndex = DRMainUIStateMgr.instance.GiftLotteryTable[PickValue].func_v1;
				Debug.Log("giftItemIndex = " +  giftItemIndex);
				DRMainUIStateMgr.instance.BLD_Store.GetComponent<DRClickShop>().AddStackItem_GACHYA(giftItemIndex, 1); //抽到道具-放到背包裡
			break;
		case "PKG_Gold":															//金礦
            DRPluginMgr.instance.retention("giftbox_gold");
            giftRewardType = eRewardType.RewardType_Gold;
			
			PickValue = m_data.m_PickIndex;
            Debug.Log("PKG_Gold m_data.m_PickIndex = " + m_data.m_PickIndex);
			// For gold gifts, func_v1 is the amount. It is passed to AddGolds, added to the
			// packet's m_iGOLD, and that member info is saved again.
			int PickValueGold = DRMainUIStateMgr.instance.GiftLotteryTable[PickValue].func_v1;
            Debug.Log("PKG_Gold PickValueGold = " + PickValueGold);
			DRGameMgr.instance.AddGolds(PickValueGold, true);
			m_data.m_MemberInfo.m_iGOLD += PickValueGold;
			DRDataStorageMgr.instance.SetMemberInfo(m_data.m_MemberInfo,false,false);
			break;
		case "SPC_GiftPet":
			// m_PetIndex is 0 from ClickGetGift, so this starts at 0. A missing pet list ends the
			// coroutine without showing Gift_done.
			PickValue = m_data.m_PetIndex;
			
			if (m_data.m_MemberItemInfo == null || m_data.m_MemberItemInfo.m_PetItems == null)
				yield break;
            DRPluginMgr.instance.retention("giftbox_pet");
			// When the first pet item differs from m_PetIndex, the draw is marked as an upgrade
			// and that item's index is kept in PickValue.
			if (m_data.m_MemberItemInfo != null && m_data.m_MemberItemInfo.m_PetItems != null &&
			    m_data.m_MemberItemInfo.m_PetItems[0].m_iItemIndex != m_data.m_PetIndex)
			{
				isUpgrade = true;
				PickValue = m_data.m_MemberItemInfo.m_PetItems[0].m_iItemIndex;
			}
			break;
		}

		// After one second, Gift_Select is swapped for Gift_done, and every box's sprites are
		// disabled for the next draw.
		yield return new WaitForSeconds(1f);
		
		
		//play animation
		StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation(Gift_Select,
		                                                      DRGameMgr.instance.CurResolution,
		                                                      Gift_done,
		                                                      DRGameMgr.instance.CurResolution,
		                                                      DRMainUIStateMgr.UIState.Main));
		
		Btn_Gift_1.GetComponent<DRGiftSpriteControll>().AllDisable();
		Btn_Gift_2.GetComponent<DRGiftSpriteControll>().AllDisable();
		Btn_Gift_3.GetComponent<DRGiftSpriteControll>().AllDisable();
		Btn_Gift_4.GetComponent<DRGiftSpriteControll>().AllDisable();
		Btn_Gift_5.GetComponent<DRGiftSpriteControll>().AllDisable();
		
	}
	
	
	//點開Gift畫面
	void OpenGift()
	{
		// Opens the points panel with the black background and refreshes the count and bar as
		// UpdateGiftPoint does.
		Btn_GiftIcon.animation.Stop();
        gift_BlackBG.SetActive(true);
		//禮物數量Update
		NumberLabel.text = DRDataStorageMgr.instance.GetMemberInfo().m_iGiftCount.ToString();
		//禮物積分更新
		GiftPointLabel.text = string.Format("{0}/100", DRDataStorageMgr.instance.GetMemberInfo().m_iGiftPoint);
		Vector3 scale = GiftPointDefault.localScale;
		// Points out of 100 scale the bar's width. For example, 40 points give 0.4 of the default
		// x scale; values above 100 stretch it past full.
		GiftPointSprite.transform.localScale = new Vector3(scale.x * (DRDataStorageMgr.instance.GetMemberInfo().m_iGiftPoint * 0.01f),
		                                                   scale.y,
		                                                   scale.z);
		//show panel
		StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation(null,
		                                                      DRGameMgr.instance.CurResolution,
		                                                      Gift_Point,
		                                                      DRGameMgr.instance.CurResolution,
		                                                      DRMainUIStateMgr.UIState.Main));

		// Clears the reward state that ShowGift's SPC_GiftPet branch sets.
		PickValue = 0;
		isUpgrade = false;
	}
	
	//關閉Gift畫面
	void CloseGift()
	{
        // Hides the background and uses the same transition as ClickGetGift's, with Gift_Point
        // first and null third.
        gift_BlackBG.SetActive(false);
		StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation(Gift_Point,
		                                                      DRGameMgr.instance.CurResolution,
		                                                      null,
		                                                      DRGameMgr.instance.CurResolution,
		                                                      DRMainUIStateMgr.UIState.Main));
	}
	
	
	//刷新禮物積分
	public void UpdateGiftPoint()
	{
		//禮物數量Update
		NumberLabel.text = DRDataStorageMgr.instance.GetMemberInfo().m_iGiftCount.ToString();
		//禮物積分更新
		GiftPointLabel.text = string.Format("{0}/100", DRDataStorageMgr.instance.GetMemberInfo().m_iGiftPoint);
		// Same count, label and bar refresh as OpenGift, without the panel transition or state
		// reset.
		Vector3 scale = GiftPointDefault.localScale;
		GiftPointSprite.transform.localScale = new Vector3(scale.x * (DRDataStorageMgr.instance.GetMemberInfo().m_iGiftPoint * 0.01f),
		                                                   scale.y,
		                                                   scale.z);
	}
	
	//UI Event
	void ClickGift1(GameObject ob)
	{
		// Each handler passes its fixed box number (1 to 5) and the clicked object, so ShowGift
		// puts the winner in that object and skips that number for the others.
		StartCoroutine(ShowGift(1, ob));
	}

	void ClickGift2(GameObject ob)
	{
		StartCoroutine(ShowGift(2, ob));
	}
	
	void ClickGift3(GameObject ob)
	{
		StartCoroutine(ShowGift(3, ob));
	}
	
	void ClickGift4(GameObject ob)
	{
		StartCoroutine(ShowGift(4, ob));
	}
	
	void ClickGift5(GameObject ob)
	{
		StartCoroutine(ShowGift(5, ob));
	}


	//領完禮物後關閉玩家抽到的東西的MSG
	void CloseGiftDone()
	{
		// A pet gift hides Gift_done and the background and hands off to the pet roulette popup,
		// without reopening the gift panel.
		if(DRMainUIStateMgr.instance.GiftLotteryTable.ContainsKey(m_data.m_PickIndex) && DRMainUIStateMgr.instance.GiftLotteryTable[m_data.m_PickIndex].gift_func == "SPC_GiftPet")
		{
            gift_BlackBG.SetActive(false);
			StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation(Gift_done,
			                                                      DRGameMgr.instance.CurResolution,
			                                                      null,
			                                                      DRGameMgr.instance.CurResolution,
			                                                      DRMainUIStateMgr.UIState.Main));
			
			
			
			DRMainUIControl.instance.OpenPopUpPetRoulette();
			return;
		}
		
		StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation(Gift_done,
		                                                      DRGameMgr.instance.CurResolution,
		                                                      null,
		                                                      DRGameMgr.instance.CurResolution,
		                                                      DRMainUIStateMgr.UIState.Main));
		
		// With gifts left, OpenGift shows the points panel again so another draw can start.
		// Otherwise only the background is hidden.
		if (DRDataStorageMgr.instance.GetMemberInfo().m_iGiftCount <= 0)
		{
			gift_BlackBG.SetActive(false);
		}
		else
			OpenGift();
	}
	
}
