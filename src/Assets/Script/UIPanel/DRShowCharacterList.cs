/*
 * Shows one character card in the character list and turns its button clicks into purchase, use
 * and upgrade requests. The owner first stores the character index with OnEvent_UpgradeSprite,
 * then fills the labels with ResettingCharacterInfo and picks the button layout with
 * HaveAndUnLockSetting or DirectSellSetting. Buy, Use and Upgrade run when the card's buttons are
 * clicked and read the stored index. A direct-sell offer sets DirectSellStart, and from then on
 * each OnEnable starts a once-a-second countdown that stops when the offer expires.
 */
using UnityEngine;
using System.Collections.Generic;

public class DRShowCharacterList : MonoBehaviour
{
	/// <summary>
	/// Zero means no character has been assigned yet, and Buy and Use do nothing while it stays
	/// zero.
	/// </summary>
	int CharacterIndex = 0;

	public GameObject DRClickCharacterObj;
	public GameObject CharacterPosition;
	
	public UISprite GrdaeSprite;
	public UILabel  CharacterLevelLabel;
	public UISprite CharacterLevelGage;
	public UILabel CharacterNameLabel;
	
	public UILabel  CharacterDescLabel1;
	public UILabel  CharacterDescLabel2;
	public UILabel  CharacterUnLockLabel;
	public GameObject UnLockScriptBg;
	
	public GameObject BackGroundBG_Default;
	public GameObject BackGroundBG_Lock;
	public GameObject BackGroundBG_Equip;
	
	public GameObject Btn_BuyItNow;
	public GameObject Btn_Upgrade;
	public GameObject Btn_Price;
	public GameObject Btn_Use;
	public GameObject Btn_Using;
	
	/// <summary>
	/// DirectSellStart is set only by DirectSellSetting and cleared when the countdown runs past
	/// the offer's end time; DirectSellIndex is the key into DRGameMgr.DirectSellTable.
	/// </summary>
	bool DirectSellStart = false;
	int  DirectSellIndex = 0;
	
	public GameObject DirectBuyObject;
	public GameObject DirectBuy_Default;
	public GameObject DirectBuy_Special;
	
	public UILabel GoldPrice;
	public UILabel CashPrice;
	public UILabel DirectBuy_TimeLabel;
	public UILabel DirectBuy_TitleLabel;

	public enum CharacterShowStyle
	{
		None=0,
		Equip,
		Have,
		Lock,
		Unlock,
		DirectSell
	}
	
	[System.Serializable]
	public class ChildUIInfo
	{
		public UILabel Char_LV;
		public UILabel Char_Name;
		public UILabel Char_Info1;
		public UILabel Char_Info2;
		public UISprite Char_LV_Guage;
	}
	
	public ChildUIInfo childUIInfo;
	public Color haveCharacterColor = new Color(145f, 89f, 0f, 255f);
	public Color haveNotCharacterColor = new Color(254f, 177f, 40f, 255f);
	public Color UsingCharacterColor = new Color(117f, 65f, 7f);
	
	void Start()
	{	
		// Points each button's UIButtonMessage at this card so its click message reaches this
		// component. The buy-now button is looked up by name as a sibling of Btn_Upgrade.
		Btn_Price.GetComponent<UIButtonMessage>().target                = this.gameObject;
		Btn_Upgrade.GetComponent<UIButtonMessage>().target              = this.gameObject;
		Btn_Upgrade.transform.parent.FindChild("Btn_BuyitNow").GetComponent<UIButtonMessage>().target = this.gameObject;
		Btn_Use.GetComponent<UIButtonMessage>().target                  = this.gameObject;
	}
	
	void OnEnable()
	{
		if (DirectSellStart) 
		{
			// The countdown is cancelled before it is restarted so the timer never repeats twice.
			// DirectSellSetting does not start it, so it only begins on the next enable.
			CancelInvoke ("DirectEndTimeCheck");
			InvokeRepeating ("DirectEndTimeCheck", 0f, 1f);
		}
	}
	
	void OnDisable()
	{
		CancelInvoke ("DirectEndTimeCheck");		
	}
	
	void Buy()
	{
		Dictionary<int, DRCharacterData> mapCharacterTable;
		mapCharacterTable = (Dictionary<int, DRCharacterData>)DRGameTableMgr.instance.GetTable (DRGameTableMgr.TableDefine.CharacterTable);
		
		// The table is fetched before this check, but nothing is read from it while the index is
		// zero.
		if (CharacterIndex == 0) {		
			return;
		}
		
		// 언락 체크
		if (DRGameMgr.instance.IsUnlock(mapCharacterTable[CharacterIndex].Unlock)) {
			var GoldAmount = DRGameMgr.instance.GetGolds(true);
			if (GoldAmount >= mapCharacterTable [CharacterIndex].gold_price) {				
				DRMainUIStateMgr.instance.OnPopupMsg (DRMainUIStateMgr.PopupState.Char_Buy, CharacterIndex);
			} else {
				DRMainUIStateMgr.instance.OnPopupMsg (DRMainUIStateMgr.PopupState.Gold_Error, 2);	
			}
		} else {
			if(DRGameMgr.instance.GetDrillStones() >= mapCharacterTable[CharacterIndex].dr_price)
			{
				DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Char_Buy, CharacterIndex);
			}
			else
			{
				DRMainUIStateMgr.instance.OnPopupMsg (DRMainUIStateMgr.PopupState.DrillStone_Error, 2);	
			}
		}

	}

	public void DirectEndTimeCheck()
	{
		if (DirectSellStart && DirectSellIndex != 0 && DRGameMgr.instance.DirectSellTable != null && DRGameMgr.instance.DirectSellTable.ContainsKey (DirectSellIndex))
		{
			DRDirectSellData data;
			DRGameMgr.instance.DirectSellTable.TryGetValue(DirectSellIndex, out data);

			// The offset from GetTimeGap is added to local time before the subtraction. Example:
			// end_time one day and two hours later gives Days 1, Hours 2, Minutes 0, Seconds 0 for
			// message 994.
			System.TimeSpan temp = data.end_time - System.DateTime.Now.Add(DRDataStorageMgr.instance.GetTimeGap());
			// Once the time has run out, the timer stops and DRClickCharacter is told the offer
			// for this character is over. The label is still written once more with the negative
			// span.
			if (temp.Ticks < 0) {
				DirectSellStart = false;
				CancelInvoke ("DirectEndTimeCheck");
				DRClickCharacterObj.GetComponent<DRClickCharacter>().LimitOverDirectSell (CharacterIndex);
			}
			DirectBuy_TimeLabel.text =  string.Format(DRNotiMessage.instance.GetMessage(994), temp.Days,
					                                   temp.Hours, temp.Minutes, temp.Seconds);
		}
	}

	private void Use()
	{
		if (CharacterIndex == 0) {
			return;
		}
		
		DRMainUIStateMgr.instance.OnPopupMsg (DRMainUIStateMgr.PopupState.Char_Use, CharacterIndex);
	}
	
	private void Upgrade()
	{
		// DRClickCharacter is given the index first, then the upgrade state and the
		// CharacterUpgrade panel are set, in that order.
		DRClickCharacterObj.GetComponent<DRClickCharacter>().OnCha_Upgrade(CharacterIndex, true);
		DRMainUIStateMgr.instance.SetUpgradeState (DRMainUIStateMgr.UpgradeState.Character);
		DRMainUIStateMgr.instance.SetPanelState (DRMainUIStateMgr.PopupPanelState.CharacterUpgrade);
	}

	public void OnEvent_UpgradeSprite(int i_CharacterIndex, GameObject i_DRClickCharacterObj, Dictionary<int, DRCharacterData> 
	                                  i_mapCharacter, Dictionary<int, DRCharacterFunctionData> i_mapFunction)
	{
		CharacterIndex				= i_CharacterIndex;
		DRClickCharacterObj			= i_DRClickCharacterObj;

	}

	public void ResettingCharacterInfo(DRCharacterData CharacterData)
	{
		// All five buttons are hidden before the null check, so null data leaves the card with no
		// buttons. The layout methods turn the right ones back on.
		Btn_BuyItNow.SetActive(false);
		Btn_Price.SetActive(false);
		Btn_Upgrade.SetActive(false);
		Btn_Use.SetActive(false);
		Btn_Using.SetActive(false);	

		if(CharacterData == null)
		{
			return;
		}

		// A grade not listed here keeps whatever sprite was shown before.
		switch(CharacterData.grade)
		{
			case DRCharacterData.DRGrade.DRGRADE_D:
				GrdaeSprite.spriteName = "Img_class_d";
				break;
			case DRCharacterData.DRGrade.DRGRADE_C:
				GrdaeSprite.spriteName = "Img_class_c";
				break;
			case DRCharacterData.DRGrade.DRGRADE_B:
				GrdaeSprite.spriteName = "Img_class_b";
				break;
			case DRCharacterData.DRGrade.DRGRADE_A:
				GrdaeSprite.spriteName = "Img_class_a";
				break;
			case DRCharacterData.DRGrade.DRGRADE_S:
				GrdaeSprite.spriteName = "Img_class_s";
				break;
		}
		
		CharacterLevelLabel.text = "Lv." + CharacterData.Level.ToString();
		// The gauge fills in tenths of the level: level 5 gives 0.5, and level 10 or more fills it
		// completely.
		CharacterLevelGage.fillAmount = CharacterData.Level / 10f;
		CharacterNameLabel.text = CharacterData.Name;
		CharacterDescLabel1.text = CharacterData.upg_desc2;
		CharacterDescLabel2.text = CharacterData.upg_desc3;
		CashPrice.text = CharacterData.dr_price.ToString();
		GoldPrice.text = CharacterData.gold_price.ToString();
	}
	
	public void SetUnLockLabel(string str)
	{
		CharacterUnLockLabel.text = str;
	}

	public void DirectSellSetting(DRCharacterData CharacterData)
	{
		if(CharacterData == null)
		{
			return;
		}
		
		if (DRGameMgr.instance.DirectSellTable != null) {
			// Takes the first offer whose object_type_code is 1 and whose object_index matches the
			// stored CharacterIndex. OnEvent_UpgradeSprite must run first. If nothing matches, the
			// card is left as it is.
			foreach (DRDirectSellData temp in DRGameMgr.instance.DirectSellTable.Values) {
				if (temp.object_type_code == 1 && temp.object_index == CharacterIndex) {
					DirectBuyObject.SetActive (true);
					// A sell_type_code of 1 shows the special banner and any other value shows the
					// default one.
					if (temp.sell_type_code != 1) {
						DirectBuy_Default.SetActive (true);
						DirectBuy_Special.SetActive (false);
					} else {
						DirectBuy_Default.SetActive (false);
						DirectBuy_Special.SetActive (true);
					}
					DirectBuy_TitleLabel.text = temp.directsell_dsc;

					Btn_BuyItNow.SetActive (true);
					Btn_Price.SetActive (false);
					Btn_Upgrade.SetActive (false);
					Btn_Use.SetActive (false);
					Btn_Using.SetActive (false);

					CashPrice.text = CharacterData.dr_price.ToString();

					DirectSellIndex = temp.Index;
					DirectSellStart = true;

					break;
				}
			}
		}

	}
	
	//구매.장착.보유.해제.직접거래 관련 함수
	public void HaveAndUnLockSetting(CharacterShowStyle style, DRCharacterData CharacterData)
	{
		switch (style) 
		{
			// Only Equip registers this card as DRGameMgr.usingButtonObj, and it leaves
			// BackGroundBG_Lock unchanged. None matches no case and changes nothing.
			case CharacterShowStyle.Equip :
				UnLockScriptBg.SetActive(false);
				CharacterUnLockLabel.gameObject.SetActive(false);
				Btn_BuyItNow.SetActive(false);
				Btn_Price.SetActive(false);
				Btn_Upgrade.SetActive(true);
				Btn_Use.SetActive(false);
				Btn_Using.SetActive(true);
				
				BackGroundBG_Default.SetActive(false);
				BackGroundBG_Equip.SetActive(true);
				DRGameMgr.instance.usingButtonObj = this.gameObject;
				break;
			case CharacterShowStyle.Have :				
				UnLockScriptBg.SetActive(false);
				CharacterUnLockLabel.gameObject.SetActive(false);
				Btn_BuyItNow.SetActive(false);
				Btn_Price.SetActive(false);
				Btn_Upgrade.SetActive(true);
				Btn_Use.SetActive(true);
				Btn_Using.SetActive(false);
				
				BackGroundBG_Default.SetActive(true);
				BackGroundBG_Lock.SetActive(false);
				BackGroundBG_Equip.SetActive(false);
				break;
			// Lock is the only style that shows the unlock text and its background.
			case CharacterShowStyle.Lock :				
				Btn_BuyItNow.SetActive(true);
				Btn_Price.SetActive(false);
				Btn_Upgrade.SetActive(false);
				Btn_Use.SetActive(false);
				Btn_Using.SetActive(false);
				
				CharacterUnLockLabel.gameObject.SetActive(true);
				UnLockScriptBg.SetActive(true);
				BackGroundBG_Default.SetActive(false);
				BackGroundBG_Lock.SetActive(true);
				BackGroundBG_Equip.SetActive(false);
				break;
			case CharacterShowStyle.Unlock :				
				UnLockScriptBg.SetActive(false);
				CharacterUnLockLabel.gameObject.SetActive(false);
				Btn_BuyItNow.SetActive(false);
				Btn_Price.SetActive(true);
				Btn_Upgrade.SetActive(false);
				Btn_Use.SetActive(false);
				Btn_Using.SetActive(false);
				
				BackGroundBG_Default.SetActive(false);
				BackGroundBG_Lock.SetActive(true);
				BackGroundBG_Equip.SetActive(false);
				break;
			case CharacterShowStyle.DirectSell :				
				UnLockScriptBg.SetActive(false);
				CharacterUnLockLabel.gameObject.SetActive(false);
				Btn_BuyItNow.SetActive(true);
				Btn_Price.SetActive(false);
				Btn_Upgrade.SetActive(false);
				Btn_Use.SetActive(false);
				Btn_Using.SetActive(false);
				
				BackGroundBG_Default.SetActive(false);
				BackGroundBG_Lock.SetActive(true);
				BackGroundBG_Equip.SetActive(false);
				break;

		}
	}
	
	public int GetCharacterIndex()
	{
		return CharacterIndex;
	}
	
	/// <summary>
	/// Hides only the banner; DirectSellStart and the countdown stay as they are.
	/// </summary>
	public void DisableDirectSell()
	{		
		DirectBuyObject.SetActive(false);
	}
}
