/*
 * Builds and runs a horizontally scrolling character-selection panel. Start reads the character,
 * function and unlock tables, the member's owned items and the direct-sell list. It clones one
 * card per character to show: sale cards first, then owned and unlockable ones. It also places the
 * view camera near the equipped card. Open and Close animate the panel in and out and toggle
 * main-menu objects. The upgrade flow runs OnCha_Upgrade, then OnCha_Upgrade_Done (sends the
 * request), then PopCha_Upgrade_Done (advances the card and animates), then OFFCha_Upgrade;
 * OnCharacterID carries the character through it. Cards are found by child name equal to their
 * character index, and the level-up methods rename cards to keep that match.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DRClickCharacter : MonoBehaviour {
	
	public GameObject			characterWindow		= null;
	public GameObject			Cha_Window_Root		= null;
	public GameObject			Scale_Move_BG_Camera= null;

	/// <summary>
	/// Template cloned for every card; it must carry UIDragCamera and DRShowCharacterList
	/// components, because Start calls GetComponent on both without null checks.
	/// </summary>
	public GameObject 			characterDefaultChlid = null;
	/// <summary>
	/// Parent of all card clones; other methods look its children up by name (the character index
	/// as a string), so cards must stay direct children.
	/// </summary>
	public GameObject			characterParent		= null;

	public GameObject			TOPRight_Panel_CHA	= null;
	public GameObject			TOPLeft_Panel_CHA	= null;

	/// <summary>
	/// Upgrade popup used while the character's level is below its maximum; Cha_Upgrade_LV10 is
	/// used once the maximum is reached (chosen in OnCha_Upgrade).
	/// </summary>
	public GameObject			Cha_Upgrade			= null;
	public GameObject			Cha_Upgrade_LV10	= null;
	public UISprite				UpgradeBG_TitleSprite;
	public UISprite				UpgradeBG_TitleSprite_LV10;
	public GameObject			Cha_Upgrade_Done	= null;

	/// <summary>
	/// Anchors for the preview models in each upgrade popup; OnCha_Upgrade destroys the first
	/// existing child before spawning a new model here.
	/// </summary>
	public GameObject			Cha_ModelPos		= null;
	public GameObject			Cha_ModelPos_LV10	= null;
	public GameObject			Cha_ModelPos_Done	= null;

	/// <summary>
	/// Its child "CharUpgradePos" is animated in OnCha_Upgrade and emptied in OFFCha_Upgrade;
	/// UpgradeAnimationDelay reads the level-up model from its first child.
	/// </summary>
	public GameObject			UpgradePositionObj	= null;
	public GameObject			UpgradeBlackBG		= null;

	public UIDraggableCamera	View_Camera			= null;
	public GameObject			View3DUI_Character	= null;

	/// <summary>
	/// Multiplies each card model's scale on all three axes; with 0.65, a model whose prefab scale
	/// is 2 ends up at 1.3.
	/// </summary>
	public float				ModelSizeRate		= 0.65f;
	/// <summary>
	/// Card n (0-based, sale cards counted first) sits at x = DefaultCharacterPosition.x +
	/// characterPositionInterval_x * n; with the defaults the third card lands at x = 750.
	/// </summary>
	public Vector3				DefaultCharacterPosition = new Vector3(0f,0f,0f);
	Vector3						DefaultCharacterRotate = new Vector3(0f,0f,0f);
	Vector3						DefaultCharacterScale = new Vector3(1f,1f,1f);
	public float				characterPositionInterval_x = 375f;

	List<GameObject>			CharacterList;
	/// <summary>
	/// Indexes of level-1 shown characters with a positive dr_price whose type the member does not
	/// own; an entry is removed once its unlock has been announced or bought, so the notification
	/// fires only once.
	/// </summary>
	List<int>					UnlockCharList;
	Dictionary<int, DRCharacterData>				CharacterTable;
	Dictionary<int, DRCharacterFunctionData>		CharacterFunctionTable;
	
	Dictionary<int, DRUnlockData>								UnlockTable;

	/// <summary>
	/// Maps the ordinal position of each key, in the order CharacterTable's keys enumerate, to that
	/// key; Open uses the ordinal to work out a camera offset.
	/// </summary>
	Dictionary<int, int>						IndexRefer;
	/// <summary>
	/// Sale cards and owned/unlockable cards, each keyed by the card's current character index; the
	/// level-up methods re-key entries when a card advances to the next index.
	/// </summary>
	Dictionary<int, DRShowCharacterList>		SellCharacterDictionary;
	Dictionary<int, DRShowCharacterList>		HaveCharacterDictionary;

	/// <summary>
	/// Character index currently shown in the upgrade popup; OFFCha_Upgrade resets it to 0, and
	/// CharacterLevelUp increments it to the next-level index.
	/// </summary>
	int 						OnCharacterID		=0;
	/// <summary>
	/// View camera position saved when the upgrade popup opens and restored by OFFCha_Upgrade, so
	/// the list scroll returns to where it was.
	/// </summary>
	Vector3						LastPos				= new Vector3 (0, 0);

	public float				OnPanelDelayTime	= 0.2f;
	public float				OffPanelDelayTime	= 0.2f;

	/// <summary>
	/// Drops the inspector and table references and empties IndexRefer when the component is
	/// destroyed.
	/// </summary>
	void OnDestroy()
	{
		characterWindow = null;
		Cha_Window_Root = null;
		Scale_Move_BG_Camera = null;
		
		characterDefaultChlid = null;
		characterParent = null;
		
		TOPRight_Panel_CHA = null;
		TOPLeft_Panel_CHA = null;
		
		Cha_Upgrade = null;
		Cha_Upgrade_LV10 = null;
		UpgradeBG_TitleSprite = null;
		UpgradeBG_TitleSprite_LV10 = null;
		Cha_Upgrade_Done = null;
		
		Cha_ModelPos = null;
		Cha_ModelPos_LV10 = null;
		Cha_ModelPos_Done = null;
		
		UpgradePositionObj = null;
		UpgradeBlackBG = null;
		
		View_Camera = null;
		View3DUI_Character = null;
		
		CharacterList = null;
		UnlockCharList = null;
		CharacterTable = null;
		CharacterFunctionTable = null;

		if (IndexRefer != null) {
						IndexRefer.Clear ();
						IndexRefer = null;
				}
	}

	/// <summary>
	/// Creates every collection the other methods use, so public methods called before Start runs
	/// meet null tables and dictionaries; only CharacterUnlockCheck guards against this.
	/// </summary>
	void Start () 
	{
		CharacterTable				= (Dictionary<int, DRCharacterData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.CharacterTable);
		CharacterFunctionTable		= (Dictionary<int, DRCharacterFunctionData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.CharacterFunctionTable);
		UnlockTable					= (Dictionary<int, DRUnlockData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.UnlockTable);

		CharacterList				= new List<GameObject>();
		UnlockCharList				= new List<int>();

		SellCharacterDictionary		= new Dictionary<int, DRShowCharacterList>();
		HaveCharacterDictionary		= new Dictionary<int, DRShowCharacterList>();

		List<DRCharacterData> 		sortTempCharacterList	= new List<DRCharacterData>();//have and unlock divide
		List<DRCharacterData> 		sortTempSellCharacterList = new List<DRCharacterData>();
		List<int> 					unlockExceptionList		= new List<int>();
		
		IndexRefer					= new Dictionary<int, int>();

		// Ordinals follow the table's key enumeration; e.g. if the keys enumerate as 101, 102,
		// 201, IndexRefer holds 0→101, 1→102, 2→201.
		int index = 0;
		foreach(int tempIndex in CharacterTable.Keys )
		{
			IndexRefer.Add(index,tempIndex);
			index++;
		}

		int charCount			= 0;
		GameObject CharacterClone				= null;
		GameObject	CharacterModle				= null;
		
		// First pass fills UnlockCharList with level-1 shown characters the member could still
		// unlock.
		foreach(DRCharacterData charData in CharacterTable.Values)
		{
			if(charData.Level == 1 && charData.bShow)
			{
				bool checkunlockstate = false;
				
				// Ownership is judged by Type, so owning any level of a type excludes that type's
				// level-1 entry; every owned item index must exist in CharacterTable or the lookup
				// throws.
				foreach(Common.Packet.CS_ITEM_INFO item in DRDataStorageMgr.instance.GetMemberItemInfo().m_CharItems)
				{
					if(CharacterTable[item.m_iItemIndex].Type == charData.Type)
					{
						checkunlockstate = true;
					}
				}
				if(checkunlockstate)
				{
					continue;
				}
				
				// Characters with no positive dr_price never enter UnlockCharList and so never get
				// the first-unlock notification.
				if(charData.dr_price <= 0)
				{
					continue;
				}
				
				if(!UnlockCharList.Contains(charData.Index))
				{
					UnlockCharList.Add(charData.Index);
				}
			}
		}

		//have list
		foreach(Common.Packet.CS_ITEM_INFO member in DRDataStorageMgr.instance.GetMemberItemInfo().m_CharItems)
		{
			// Types of every owned character; duplicates are harmless because this list is only
			// tested with Contains.
			unlockExceptionList.Add(CharacterTable[member.m_iItemIndex].Type);
		}

		//sellList
		if(DRGameMgr.instance.DirectSellTable != null)
		{
			// Only entries the storage reports as currently listed, with object_type_code 1 and an
			// object_index present in CharacterTable, become sale cards.
			foreach(DRDirectSellData directData in DRGameMgr.instance.DirectSellTable.Values)
			{
				if(DRDataStorageMgr.instance.CheckDirectSellList(directData.Index) && directData.object_type_code == 1 && CharacterTable.ContainsKey(directData.object_index))
				{
					DRCharacterData addObject = null;
					CharacterTable.TryGetValue(directData.object_index, out addObject);
					sortTempSellCharacterList.Add(addObject);
				}
			}
		}

		//sort - unlock havelist
		foreach(DRCharacterData charData in CharacterTable.Values)
		{
			if(DRDataStorageMgr.instance.GetMemberItemInfo() == null || DRDataStorageMgr.instance.GetMemberItemInfo().m_CharItems == null)
			{
				// Missing member data ends the pass and leaves the owned/unlockable list empty;
				// the later loops still call GetMemberItemInfo without this check.
				break;
			}

			foreach(Common.Packet.CS_ITEM_INFO item in DRDataStorageMgr.instance.GetMemberItemInfo().m_CharItems)
			{
				// Exact index owned: a sale entry of the same Type is dropped so a character the
				// member has is not also offered for sale, and the owned row is added only once.
				// E.g. owning index 12 of Type 3 removes a Type 3 sale entry.
				if(charData.Index == item.m_iItemIndex)
				{
					DRCharacterData sellData = null;
					foreach(DRCharacterData charTemp in sortTempSellCharacterList)
					{
						if(charTemp.Type == charData.Type && sortTempSellCharacterList.Contains(charTemp))
						{
							sellData = charTemp;
							break;
						}
					}
					if(sellData != null && sortTempSellCharacterList.Contains(sellData))
					{
						sortTempSellCharacterList.Remove(sellData);
					}

					if(!sortTempCharacterList.Contains(charData))
					{
						sortTempCharacterList.Add(charData);
					}
				}else{
					// Rows sharing a type with this owned item are skipped; other owned items can
					// still match in later iterations of the inner loop.
					if(charData.Type == CharacterTable[item.m_iItemIndex].Type)
					{
						continue;
					}

					// Unowned rows qualify only if they are level 1, shown, not on sale, not
					// already listed and of a type the member owns none of; the repeated checks
					// keep each row from being added once per owned item.
					if(charData.Type != CharacterTable[item.m_iItemIndex].Type && charData.Level == 1 && charData.bShow && !sortTempSellCharacterList.Contains(charData) && !sortTempCharacterList.Contains(charData) && !unlockExceptionList.Contains(charData.Type))
					{
						sortTempCharacterList.Add(charData);
					}
				}
			}
		}
		
		//sell item
		charCount = 0;
		// charCount carries on from the sale loop into the owned loop, so with two sale cards the
		// first owned card gets slot 2 (x = 750 with defaults).
		foreach(DRCharacterData charData in sortTempSellCharacterList)
		{
			CharacterClone = Instantiate(characterDefaultChlid) as GameObject;
			CharacterClone.GetComponent<UIDragCamera>().draggableCamera = View_Camera;
			CharacterClone.transform.parent = characterParent.transform;
			CharacterClone.transform.localEulerAngles = DefaultCharacterRotate;
			CharacterClone.transform.localPosition = new Vector3(DefaultCharacterPosition.x + (characterPositionInterval_x*charCount), DefaultCharacterPosition.y, DefaultCharacterPosition.z);
			CharacterClone.transform.localScale = DefaultCharacterScale;

			DRShowCharacterList character = CharacterClone.GetComponent<DRShowCharacterList>();

			character.OnEvent_UpgradeSprite(charData.Index,gameObject,CharacterTable,CharacterFunctionTable);
			Vector3 temppos = character.CharacterPosition.transform.localPosition;

			// The model is spawned at the card's CharacterPosition local offset under the clone
			// and renamed to its prefab name, which EquipCharacter later relies on to find it.
			CharacterModle = DR3DUIViewer.instance.ViewCharacterModel(charData.model_prefab,temppos, CharacterClone);

			if(CharacterModle != null)
			{
				CharacterModle.transform.localScale = new Vector3(CharacterModle.transform.localScale.x * ModelSizeRate,CharacterModle.transform.localScale.y * ModelSizeRate, CharacterModle.transform.localScale.z * ModelSizeRate);
				CharacterModle.name = charData.model_prefab;
			}

			character.ResettingCharacterInfo(charData);
			character.DirectSellSetting(charData);
			character.HaveAndUnLockSetting(DRShowCharacterList.CharacterShowStyle.DirectSell,charData);
			SellCharacterDictionary.Add(charData.Index,character);
			charCount += 1;
		}
		
		//have, unlock item
		foreach(DRCharacterData charData in sortTempCharacterList)
		{
			CharacterClone = Instantiate(characterDefaultChlid) as GameObject;
			CharacterClone.GetComponent<UIDragCamera>().draggableCamera = View_Camera;
			CharacterClone.transform.parent = characterParent.transform;
			CharacterClone.transform.localEulerAngles = DefaultCharacterRotate;
			CharacterClone.transform.localPosition	= new Vector3(DefaultCharacterPosition.x + (characterPositionInterval_x*charCount), DefaultCharacterPosition.y, DefaultCharacterPosition.z);
			CharacterClone.transform.localScale = DefaultCharacterScale;
	
			DRShowCharacterList character = CharacterClone.GetComponent<DRShowCharacterList>();
			
			character.OnEvent_UpgradeSprite(charData.Index, gameObject,CharacterTable,CharacterFunctionTable);
			Vector3 temppos = character.CharacterPosition.transform.localPosition;
			
			CharacterModle = DR3DUIViewer.instance.ViewCharacterModel(charData.model_prefab,temppos, CharacterClone);
			
			if(CharacterModle != null)
			{
				CharacterModle.transform.localScale = new Vector3(CharacterModle.transform.localScale.x * ModelSizeRate,CharacterModle.transform.localScale.y * ModelSizeRate, CharacterModle.transform.localScale.z * ModelSizeRate);
				CharacterModle.name = charData.model_prefab;
			}
			
			character.ResettingCharacterInfo(charData);

			bool bUnlock = false;
			// bUnlock means this exact index is owned, not merely its type.
			foreach(Common.Packet.CS_ITEM_INFO item in DRDataStorageMgr.instance.GetMemberItemInfo().m_CharItems)
			{
				if(item.m_iItemIndex == charData.Index)
				{
					bUnlock = true;
					break;
				}
			}
			
			// The card style is chosen in priority order: owned and equipped gives Equip, owned
			// gives Have, unlock condition unmet gives Lock, and otherwise Unlock.
			if(bUnlock)
			{
				if(DRGameMgr.instance.GetEquipCharacter().Index == charData.Index)
				{
					character.HaveAndUnLockSetting(DRShowCharacterList.CharacterShowStyle.Equip,charData);
				}else{
					character.HaveAndUnLockSetting(DRShowCharacterList.CharacterShowStyle.Have,charData);
				}
			}else if(!DRGameMgr.instance.IsUnlock(charData.Unlock)){
				character.HaveAndUnLockSetting(DRShowCharacterList.CharacterShowStyle.Lock,charData);
				// UnlockTable must contain the character's Unlock key, or this lookup throws.
				character.SetUnLockLabel(UnlockTable[charData.Unlock].unlock_desc); 
			}else{
				// First time a purchasable character is seen unlocked, it is queued in the
				// storage's UI unlock list and flagged by Name as shown (value 1). The queueing
				// happens only if not already queued or flagged. It then leaves UnlockCharList so
				// CharacterUnlockCheck will not announce it again.
				if(UnlockCharList.Contains(charData.Index))
				{
					if(!DRDataStorageMgr.instance.GetUICharacterUnlockList().Contains(charData.Index)){
						Debug.Log("Add unlockCheckList");
						if(!DRDataStorageMgr.instance.GetShowUnLockCharacter(charData.Name))
						{
							DRDataStorageMgr.instance.AddUICharacterUnlockList(charData.Index);
							DRDataStorageMgr.instance.SetShowUnLockCharacter(charData.Name,1);
						}
					}
					UnlockCharList.Remove(charData.Index);
				}
				character.HaveAndUnLockSetting(DRShowCharacterList.CharacterShowStyle.Unlock,charData);
			}
			HaveCharacterDictionary.Add(charData.Index,character);
			charCount += 1;
		}

		//scale state
		switch(DRGameMgr.instance.CurResolution)
		{
		case DRGameMgr.eResolution.R4_3:
			TOPRight_Panel_CHA.transform.localPosition = new Vector3(TOPRight_Panel_CHA.transform.localPosition.x, TOPRight_Panel_CHA.transform.localPosition.y - 50, TOPRight_Panel_CHA.transform.localPosition.z);			

			Scale_Move_BG_Camera.transform.FindChild("BottomRight").localPosition = new Vector3(682.25f, -1846.5f, 0f);
			Scale_Move_BG_Camera.transform.FindChild("TopLeft").localPosition = new Vector3(-682f, 517f, 0f);
			break;
		case DRGameMgr.eResolution.R5_4:
			TOPRight_Panel_CHA.transform.localPosition = new Vector3(TOPRight_Panel_CHA.transform.localPosition.x, TOPRight_Panel_CHA.transform.localPosition.y - 74, TOPRight_Panel_CHA.transform.localPosition.z);

			Scale_Move_BG_Camera.transform.FindChild("BottomRight").localPosition = new Vector3(682.25f, -2168f, 0f);
			Scale_Move_BG_Camera.transform.FindChild("TopLeft").localPosition = new Vector3(-682f, 520f, 0f);
			break;
		}

		//equip state setting
		int tempInt = 0;
		int charIndex = 0;
		foreach(DRCharacterData charData in sortTempCharacterList)
		{
			if(!charData.bShow)
			{
				if(charData.Level == 1)
				{
					tempInt++;
				}

				foreach(Common.Packet.CS_ITEM_INFO item in DRDataStorageMgr.instance.GetMemberItemInfo().m_CharItems)
				{
					if(item.m_iItemIndex == charData.Index)
					{
						tempInt--;
						break;
					}
				}
			}

			if(DRGameMgr.instance.GetEquipCharacter().Index == charData.Index)
			{

				// charIndex/10 is integer division. E.g. charIndex 23 with tempInt 0 gives 2 - 1.5
				// = 0.5, so at 3:2 the camera x becomes 47.40003 + 420 = 467.40003. Indexes below
				// 20 give a negative value, which is clamped to 0.
				float fequipValue = charIndex/10 - (1.5f + tempInt);

				if(fequipValue < 0)
				{
					fequipValue = 0;
				}
				
				// Each resolution has its own base x and y; 16:10 and 16:9 also rescale the
				// background camera with the ratio from DRMainUIStateMgr before moving the view.
				switch(DRGameMgr.instance.CurResolution)
				{
				case DRGameMgr.eResolution.R3_2:
					View_Camera.transform.localPosition = new Vector3(47.40003f + 840f * fequipValue,25f,1f);
					break;
				case DRGameMgr.eResolution.R4_3:	
					View_Camera.transform.localPosition = new Vector3(47.80391f + 840f * fequipValue,49.6316f,1f);
					break;
				case DRGameMgr.eResolution.R16_10:	
					Scale_Move_BG_Camera.transform.localScale = DRMainUIStateMgr.instance.Rate_16_10;
					View_Camera.transform.localPosition = new Vector3(164.6347f + 840f * fequipValue,25f,1f);
					break;
				case DRGameMgr.eResolution.R16_9:	
					Scale_Move_BG_Camera.transform.localScale = DRMainUIStateMgr.instance.Rate_16_9;
					View_Camera.transform.localPosition = new Vector3(341.1804f + 840f * fequipValue,25f,1f);
					break;
				default:
					View_Camera.transform.localPosition = new Vector3(48.51508f + 840f * fequipValue,0.0536244f,1f);
					break;
				}
			}
			charIndex++;
		}
	}

	public void GetCharacter ()
	{

	}

	/// <summary>
	/// Called to refresh cards whose unlock condition became true since Start; it returns quietly
	/// until Start has created the list and when no parent is set.
	/// </summary>
	public void CharacterUnlockCheck()
	{
		if(characterParent == null)
		{
			return;
		}
		
		if(UnlockCharList == null)
		{
			return;
		}
		
		// Iterates backwards because matching entries are removed inside the loop, and removing at
		// or after i never shifts the indexes still to visit.
		for( int i = UnlockCharList.Count-1; i >= 0; i-- )
		{
			// Indexes missing from the table, or whose card cannot be found by name, are skipped
			// and stay in the list for a later call.
			if(!CharacterTable.ContainsKey(UnlockCharList[i]))
				continue;
			
			if( DRGameMgr.instance.IsUnlock(CharacterTable[UnlockCharList[i]].Unlock) )
			{
				if(characterParent.transform.FindChild(UnlockCharList[i].ToString()) == null){
					continue;
				}
				
				// Switches the card from its buy-now state to a gold price button; "{0:#,0}"
				// groups thousands, e.g. 12345 becomes "12,345".
				characterParent.transform.FindChild(UnlockCharList[i].ToString()).FindChild("Btn").FindChild("Btn_BuyitNow").gameObject.SetActive(false);
				characterParent.transform.FindChild(UnlockCharList[i].ToString()).FindChild("Label").FindChild("Note_Label_desc4").gameObject.SetActive(false);
				characterParent.transform.FindChild(UnlockCharList[i].ToString()).FindChild("Btn").FindChild("Btn_Price").gameObject.SetActive(true);
				characterParent.transform.FindChild(UnlockCharList[i].ToString()).FindChild("Btn").FindChild("Btn_Price").FindChild("Btn_Price_Sprite").GetComponent<UISprite>().spriteName = "Img_gold";
				characterParent.transform.FindChild(UnlockCharList[i].ToString()).FindChild("Btn").FindChild("Btn_Price").FindChild("Btn_Price_Label").GetComponent<UILabel>().text = string.Format("{0:#,0}",CharacterTable[UnlockCharList[i]].gold_price);		
				characterParent.transform.FindChild(UnlockCharList[i].ToString()).FindChild("Cha_01_Script_BG").gameObject.SetActive(false);

				if(UnlockCharList.Contains(UnlockCharList[i]))
				{
					if(!DRDataStorageMgr.instance.GetUICharacterUnlockList().Contains(UnlockCharList[i])){
						Debug.Log("Add unlockCheckList");
						if(!DRDataStorageMgr.instance.GetShowUnLockCharacter(CharacterTable[UnlockCharList[i]].Name))
						{
							DRDataStorageMgr.instance.AddUICharacterUnlockList(UnlockCharList[i]);
							DRDataStorageMgr.instance.SetShowUnLockCharacter(CharacterTable[UnlockCharList[i]].Name,1);
						}
					}
					UnlockCharList.Remove(UnlockCharList[i]);
				}
			}
		}
	}

	/// <summary>
	/// Called when an unlocked character is bought: hides the card's unlock note and script
	/// background and drops it from UnlockCharList; indexes not in the list are ignored.
	/// </summary>
	public void UnlockCharacterBuy(int i_index)
	{
		if(UnlockCharList.Contains(i_index))
		{
			characterParent.transform.FindChild(i_index.ToString()).FindChild("Label").FindChild("Note_Label_desc4").gameObject.SetActive(false);
			
			characterParent.transform.FindChild(i_index.ToString()).FindChild("Cha_01_Script_BG").gameObject.SetActive(false);
			UnlockCharList.Remove(i_index);
		}
	}

	/// <summary>
	/// Simulates a press-and-release on the equipped card: OnPress true now, OnPress false after
	/// 0.5 seconds. Nothing is sent when the equipped character has no card among the owned cards.
	/// </summary>
	private IEnumerator ViewCameraOnclickDelay()
	{
		DRShowCharacterList tempObj = null;
		foreach(DRShowCharacterList data in HaveCharacterDictionary.Values )
		{
			if(DRGameMgr.instance.GetEquipCharacter().Index == data.GetCharacterIndex())
			{
				HaveCharacterDictionary.TryGetValue(data.GetCharacterIndex(), out tempObj);
			}
		}
		if(tempObj != null)
		{
			UICamera.Notify(tempObj.gameObject, "OnPress", true);
		}
		
		yield return new WaitForSeconds(0.5f);

		if(tempObj != null)
		{
			UICamera.Notify(tempObj.gameObject, "OnPress", false);
		}
	}
	
	public void Open ()
	{
		// Snaps the view camera back to the origin and enables its SpringPosition with strength 0
		// before the equipped-card offset below repositions it.
		if(View_Camera.GetComponent<SpringPosition>() != null)
		{
			View_Camera.transform.localPosition = Vector3.zero;
			View_Camera.GetComponent<SpringPosition>().strength = 0;
			View_Camera.GetComponent<SpringPosition>().enabled = true;
		}
		
		characterParent.SetActive(true);
		TOPLeft_Panel_CHA.SetActive(true);

		StartCoroutine( DRGameMgr.instance.PlayMainMenuAnimation( null , DRGameMgr.instance.CurResolution ,TOPRight_Panel_CHA, DRGameMgr.instance.CurResolution , DRMainUIStateMgr.UIState.Error ) );

		// Started by name, so it can be stopped by name through StopCoroutine.
		StartCoroutine("ViewCameraOnclickDelay");

		StartCoroutine( DRGameMgr.instance.PlayMainMenuAnimation( DRMainUIStateMgr.instance.Base_Panel.gameObject , DRGameMgr.instance.CurResolution , View3DUI_Character , DRGameMgr.eResolution.Error , DRMainUIStateMgr.UIState.Error ) );

		StartCoroutine( DRGameMgr.instance.PlayMainMenuAnimation( DRMainUIStateMgr.instance.Setting_DataRoot.gameObject , DRGameMgr.instance.CurResolution , characterWindow , DRGameMgr.instance.CurResolution , DRMainUIStateMgr.UIState.Character));

		StartCoroutine( DRGameMgr.instance.PlayMainMenuAnimation( DRMainUIStateMgr.instance.BLD_Ranking.GetComponent<DRClickRanking>().showUserInfo.THIS , DRGameMgr.instance.CurResolution , null , DRGameMgr.eResolution.Error , DRMainUIStateMgr.UIState.Error ) );

		DRMainUIStateMgr.instance.top_right.gameObject.SetActive(false);
		DRMainUIStateMgr.instance.Ready.gameObject.SetActive(false);
		DRGameMgr.instance.ui3DModelPos.gameObject.SetActive(false);
		DRGameMgr.instance.ui3DPetModelPos.gameObject.SetActive(false);
		
		// CurUpgradeKind = Character is the guard the upgrade methods check before acting; Close
		// sets it back to None.
		DRGameMgr.instance.CurUpgradeKind = DRGameMgr.upgradeKind.Character;
		
		DRMainUIStateMgr.instance.SetPanelState(DRMainUIStateMgr.PopupPanelState.CharacterPanel);
		
		// Same tempInt and offset scheme as the end of Start, but the ordinal is the row's
		// position in the whole table (IndexRefer), not among displayed cards.
		int tempInt = 0;
		foreach(int charId in IndexRefer.Keys)
		{
			if(CharacterTable.ContainsKey(IndexRefer[charId]))
			{
				if(!CharacterTable[IndexRefer[charId]].bShow)
				{

					if(CharacterTable[IndexRefer[charId]].Level == 1)
					{
						tempInt++;
					}
					
					foreach (Common.Packet.CS_ITEM_INFO item in DRDataStorageMgr.instance.GetMemberItemInfo().m_CharItems) 
					{
						if(item.m_iItemIndex == IndexRefer[charId])
						{
							tempInt--;
							break;
						}
					}
				}
			}
			
			if(DRGameMgr.instance.GetEquipCharacter().Index == IndexRefer[charId])
			{
				// Unclamped values get a per-resolution nudge. E.g. at 4:3, ordinal 35 with
				// tempInt 1 gives 3 - 2.5 = 0.5, then 0.65, so x = 47.80391 + 546 = 593.80391. A
				// clamped value (bMinus) gets no nudge; 16:10 has none at all.
				float fequipValue = charId/10 - (1.5f + tempInt);

				bool bMinus = false;

				if(fequipValue < 0)
				{
					fequipValue = 0;
					bMinus = true;
				}
				
				switch(DRGameMgr.instance.CurResolution)
				{
				case DRGameMgr.eResolution.R3_2:
					if(!bMinus)
						fequipValue += 0.2f;
					View_Camera.transform.localPosition = new Vector3(47.40003f + 840f * fequipValue,25f,1f);
					break;
				case DRGameMgr.eResolution.R4_3:
					if(!bMinus)
						fequipValue += 0.15f;	
					View_Camera.transform.localPosition = new Vector3(47.80391f + 840f * fequipValue,49.6316f,1f);
					break;
				case DRGameMgr.eResolution.R16_10:	
					Scale_Move_BG_Camera.transform.localScale = DRMainUIStateMgr.instance.Rate_16_10;
					View_Camera.transform.localPosition = new Vector3(164.6347f + 840f * fequipValue,25f,1f);
					break;
				case DRGameMgr.eResolution.R16_9:	
					if(!bMinus)
						fequipValue -= 0.15f;
					Scale_Move_BG_Camera.transform.localScale = DRMainUIStateMgr.instance.Rate_16_9;
					View_Camera.transform.localPosition = new Vector3(341.1804f + 840f * fequipValue,25f,1f);
					break;
				default:
					if(!bMinus)
						fequipValue += 0.2f;
					View_Camera.transform.localPosition = new Vector3(48.51508f + 840f * fequipValue,0.0536244f,1f);
					break;
				}

			}
		}
		// Resets both upgrade popups to character mode: class sprite shown, drill name hidden,
		// character name shown, grade sprite reset to class D until OnCha_Upgrade sets the real
		// grade.
		Cha_Upgrade.transform.FindChild("Cha_Upgrade_Label").FindChild("Sprite").gameObject.SetActive(true);
		Cha_Upgrade_LV10.transform.FindChild("Cha_Upgrade_Label").FindChild("Sprite").gameObject.SetActive(true);
		Cha_Upgrade.transform.FindChild("Cha_Upgrade_Label").FindChild("Drill_Name_Label_01").gameObject.SetActive(false);
		Cha_Upgrade.transform.FindChild("Cha_Upgrade_Label").FindChild("Cha_Name_Label_01").gameObject.SetActive(true);
		Cha_Upgrade_LV10.transform.FindChild("Cha_Upgrade_Label").FindChild("Drill_Name_Label_01").gameObject.SetActive(false);
		Cha_Upgrade_LV10.transform.FindChild("Cha_Upgrade_Label").FindChild("Cha_Name_Label_01").gameObject.SetActive(true);
		Cha_Upgrade.transform.FindChild("Cha_Upgrade_Label").FindChild("Sprite").GetComponent<UISprite>().spriteName = "Img_class_d";
		Cha_Upgrade_LV10.transform.FindChild("Cha_Upgrade_Label").FindChild("Sprite").GetComponent<UISprite>().spriteName = "Img_class_d";
	}
	
	public void Close ()
	{
		// Quest data and alerts are refreshed first, so changes made while the panel was open show
		// up on the main screen.
		DRDataStorageMgr.instance.questData.QuestDataRefresh();
		DRMainUIStateMgr.instance.QuestSystem.QuestRefresh();
		DRMainUIStateMgr.instance.QuestSystem.QuestAlertCheck();

		TOPLeft_Panel_CHA.SetActive(false);
		
		DRMainUIStateMgr.instance.top_right.gameObject.SetActive(true);
		DRMainUIStateMgr.instance.Ready.gameObject.SetActive(true);
		DRGameMgr.instance.ui3DModelPos.gameObject.SetActive(true);
		DRGameMgr.instance.ui3DPetModelPos.gameObject.SetActive(true);
		
		DRGameMgr.instance.CurUpgradeKind = DRGameMgr.upgradeKind.None;
		DRMainUIStateMgr.instance.SetPanelState(DRMainUIStateMgr.PopupPanelState.None);		
		DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.None, 0);

		StartCoroutine( DRGameMgr.instance.PlayMainMenuAnimation( View3DUI_Character, DRGameMgr.eResolution.Error, DRMainUIStateMgr.instance.Base_Panel.gameObject, DRGameMgr.instance.CurResolution, DRMainUIStateMgr.UIState.Main));
		
		StartCoroutine( DRGameMgr.instance.PlayMainMenuAnimation( characterWindow , DRGameMgr.instance.CurResolution , null , DRGameMgr.instance.CurResolution , DRMainUIStateMgr.UIState.Error ) );
		
		StartCoroutine( DRGameMgr.instance.PlayMainMenuAnimation( TOPRight_Panel_CHA , DRGameMgr.instance.CurResolution , null , DRGameMgr.instance.CurResolution , DRMainUIStateMgr.UIState.Error ) );

		//scale state
		switch(DRGameMgr.instance.CurResolution)
		{
		case DRGameMgr.eResolution.R4_3:
			Scale_Move_BG_Camera.transform.FindChild("BottomRight").localPosition = new Vector3(682.25f, -1846.5f, 0f);
			Scale_Move_BG_Camera.transform.FindChild("TopLeft").localPosition = new Vector3(-682f, 517f, 0f);
			break;
		case DRGameMgr.eResolution.R5_4:
			Scale_Move_BG_Camera.transform.FindChild("BottomRight").localPosition = new Vector3(682.25f, -2168f, 0f);
			Scale_Move_BG_Camera.transform.FindChild("TopLeft").localPosition = new Vector3(-682f, 520f, 0f);
			break;
		}

		// Clears the scroll position so the next Open starts from the origin before its own offset
		// is applied.
		View_Camera.transform.localPosition = Vector3.zero;
	}

	/// <summary>
	/// Fills and opens the upgrade popup for one character. i_first false refreshes the content
	/// only, without replaying the open animations; UpgradeAnimationDelay uses that after a
	/// level-up. Unknown indexes return before any state changes.
	/// </summary>
	public void OnCha_Upgrade(int i_CharacterIndex, bool i_first = true)
	{
		Dictionary<int ,DRCharacterData>	characterData					= (Dictionary<int, DRCharacterData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.CharacterTable);

		if(!characterData.ContainsKey(i_CharacterIndex)){
			return;
		}
		
		OnCharacterID = i_CharacterIndex;

		if(CharacterTable.ContainsKey(OnCharacterID))
		{
			// Grade maps to a class sprite on both popups; grades not listed here leave the sprite
			// as it was.
			switch(CharacterTable[OnCharacterID].grade)
			{
			case DRCharacterData.DRGrade.DRGRADE_D:
				Cha_Upgrade.transform.FindChild("Cha_Upgrade_Label").FindChild("Sprite").GetComponent<UISprite>().spriteName = "Img_class_d";
				Cha_Upgrade_LV10.transform.FindChild("Cha_Upgrade_Label").FindChild("Sprite").GetComponent<UISprite>().spriteName = "Img_class_d";
				break;
			case DRCharacterData.DRGrade.DRGRADE_C:
				Cha_Upgrade.transform.FindChild("Cha_Upgrade_Label").FindChild("Sprite").GetComponent<UISprite>().spriteName = "Img_class_c";
				Cha_Upgrade_LV10.transform.FindChild("Cha_Upgrade_Label").FindChild("Sprite").GetComponent<UISprite>().spriteName = "Img_class_c";
				break;
			case DRCharacterData.DRGrade.DRGRADE_B:
				Cha_Upgrade.transform.FindChild("Cha_Upgrade_Label").FindChild("Sprite").GetComponent<UISprite>().spriteName = "Img_class_b";
				Cha_Upgrade_LV10.transform.FindChild("Cha_Upgrade_Label").FindChild("Sprite").GetComponent<UISprite>().spriteName = "Img_class_b";
				break;
			case DRCharacterData.DRGrade.DRGRADE_A:
				Cha_Upgrade.transform.FindChild("Cha_Upgrade_Label").FindChild("Sprite").GetComponent<UISprite>().spriteName = "Img_class_a";
				Cha_Upgrade_LV10.transform.FindChild("Cha_Upgrade_Label").FindChild("Sprite").GetComponent<UISprite>().spriteName = "Img_class_a";
				break;
			case DRCharacterData.DRGrade.DRGRADE_S:
				Cha_Upgrade.transform.FindChild("Cha_Upgrade_Label").FindChild("Sprite").GetComponent<UISprite>().spriteName = "Img_class_s";
				Cha_Upgrade_LV10.transform.FindChild("Cha_Upgrade_Label").FindChild("Sprite").GetComponent<UISprite>().spriteName = "Img_class_s";
				break;
			}
		}
				
		TOPLeft_Panel_CHA.SetActive(false);
		TOPRight_Panel_CHA.SetActive(false);
		// Saved before the popup covers the list, so OFFCha_Upgrade can restore the scroll
		// position.
		LastPos = View_Camera.transform.localPosition;
		
		UpgradePositionObj.SetActive(true);
		UpgradeBlackBG.SetActive(true);
		
		// Level count of this character line; e.g. minLv_index 101 and maxLv_index 110 give 10, so
		// levels 1 to 9 use the normal popup and level 10 uses the LV10 one.
		int MaxCharacterTemp			= CharacterTable[OnCharacterID].maxLv_index-CharacterTable[OnCharacterID].minLv_index+1;

		if(CharacterTable[i_CharacterIndex].Level < MaxCharacterTemp)
		{
			Cha_Upgrade_LV10.SetActive(false);
			Cha_Upgrade.transform.FindChild("Cha_Upgrade_Label").FindChild("Cha_Name_Label_01").GetComponent<UILabel>().text =characterData[i_CharacterIndex].Name;
			Cha_Upgrade.transform.FindChild("Upgrade").FindChild("Cha_Upgrade_Txt_LV_01").FindChild("Cha_Upgrade_Txt_01").GetComponent<UISprite>().spriteName =string.Format("Img_ranking_score_{0}",characterData[i_CharacterIndex].Level);
			UpgradeBG_TitleSprite.spriteName = "Img_title_cha_01";
			UpgradeBG_TitleSprite.transform.localScale = new Vector3(312,46,0);
			if( Cha_ModelPos.transform.GetChildCount() != 0 && Cha_ModelPos.transform.GetChild(0) != null )
			{
				Destroy( Cha_ModelPos.transform.GetChild(0).gameObject );
			}
			DR3DUIViewer.instance.ViewCharacterModel(characterData[i_CharacterIndex].model_prefab, new Vector3(0,0,0), Cha_ModelPos);
			DRCharacterData NextChar = DRUpgradeMgr.instance.NextCharacter(characterData[i_CharacterIndex]);
			
			if(NextChar!=null)
			{
				Cha_Upgrade.transform.FindChild("Btn_Price").FindChild("Btn_Price_Label").GetComponent<UILabel>().text = string.Format("{0:#,0}",NextChar.upg_price);
				
				// Currency icon follows the next level's price fields: gold when gold_price is
				// positive, otherwise drillstone when dr_price is positive; with neither, the
				// previous icon stays.
				if(NextChar.gold_price >0)
				{
					Cha_Upgrade.transform.FindChild("Btn_Price").FindChild("Btn_Price_Sprite").GetComponent<UISprite>().spriteName= "Img_gold";
				}else if(NextChar.dr_price > 0){
					Cha_Upgrade.transform.FindChild("Btn_Price").FindChild("Btn_Price_Sprite").GetComponent<UISprite>().spriteName = "Img_drillstone";
				}
				
				Cha_Upgrade.transform.FindChild("Cha_Upgrade_Label").FindChild("Cha_Ability_Label_01").GetComponent<UILabel>().text = NextChar.upg_desc1;
				Cha_Upgrade.transform.FindChild("Cha_Upgrade_Label").FindChild("Cha_Ability_Label_02").GetComponent<UILabel>().text = NextChar.upg_desc2;
				Cha_Upgrade.transform.FindChild("Cha_Upgrade_Label").FindChild("Cha_Ability_Label_03").GetComponent<UILabel>().text = NextChar.upg_desc3;
				
				
				// Levels below 10 use one digit sprite and hide the second. From 10 up the level
				// is split into tens and ones, e.g. 12 shows digit sprites 1 and 2.
				if(NextChar.Level < 10){
					Cha_Upgrade.transform.FindChild("Upgrade").FindChild("Cha_Upgrade_Txt_LV_02").FindChild("Cha_Upgrade_Txt_02_1").GetComponent<UISprite>().spriteName = string.Format("Img_ranking_score_{0}", NextChar.Level);
					Cha_Upgrade.transform.FindChild("Upgrade").FindChild("Cha_Upgrade_Txt_LV_02").FindChild("Cha_Upgrade_Txt_02_2").gameObject.SetActive(false);
				}else{
					Cha_Upgrade.transform.FindChild("Upgrade").FindChild("Cha_Upgrade_Txt_LV_02").FindChild("Cha_Upgrade_Txt_02_2").gameObject.SetActive(true);
					Cha_Upgrade.transform.FindChild("Upgrade").FindChild("Cha_Upgrade_Txt_LV_02").FindChild("Cha_Upgrade_Txt_02_1").GetComponent<UISprite>().spriteName = string.Format("Img_ranking_score_{0}", (int)(NextChar.Level/10));
					Cha_Upgrade.transform.FindChild("Upgrade").FindChild("Cha_Upgrade_Txt_LV_02").FindChild("Cha_Upgrade_Txt_02_2").GetComponent<UISprite>().spriteName = string.Format("Img_ranking_score_{0}", (int)(NextChar.Level%10));
				}
			}
			
			if(i_first){
				StartCoroutine( DRGameMgr.instance.PlayMainMenuAnimation( null , DRGameMgr.eResolution.Error , Cha_Upgrade , DRGameMgr.eResolution.Error , DRMainUIStateMgr.UIState.Upgrade ) );
			}
		}else{
			Cha_Upgrade.SetActive(false);
			Cha_Upgrade_LV10.transform.FindChild("Cha_Upgrade_Label").FindChild("Cha_Name_Label_01").GetComponent<UILabel>().text = characterData[i_CharacterIndex].Name;
			UpgradeBG_TitleSprite_LV10.spriteName = "Img_title_cha_01";
			UpgradeBG_TitleSprite_LV10.transform.localScale = new Vector3(312,46,0);
			if( Cha_ModelPos_LV10.transform.GetChildCount() != 0 && Cha_ModelPos_LV10.transform.GetChild(0) != null )
			{
				Destroy( Cha_ModelPos_LV10.transform.GetChild(0).gameObject );
			}
			DR3DUIViewer.instance.ViewCharacterModel(characterData[i_CharacterIndex].model_prefab, new Vector3(0,0,0), Cha_ModelPos_LV10);
			
			Cha_Upgrade_LV10.transform.FindChild("Cha_Upgrade_Label").FindChild("Cha_Ability_Label_01").GetComponent<UILabel>().text = CharacterTable[i_CharacterIndex].upg_desc1;
			Cha_Upgrade_LV10.transform.FindChild("Cha_Upgrade_Label").FindChild("Cha_Ability_Label_02").GetComponent<UILabel>().text = CharacterTable[i_CharacterIndex].upg_desc2;
			Cha_Upgrade_LV10.transform.FindChild("Cha_Upgrade_Label").FindChild("Cha_Ability_Label_03").GetComponent<UILabel>().text = CharacterTable[i_CharacterIndex].upg_desc3;
			
			if(i_first)
			{
				// The LV10 popup's animation is re-enabled here because UpgradeAnimationDelay
				// disables it while forcing scale 1.
				Cha_Upgrade_LV10.animation.enabled = true;
				StartCoroutine( DRGameMgr.instance.PlayMainMenuAnimation( null , DRGameMgr.eResolution.Error , Cha_Upgrade_LV10 , DRGameMgr.eResolution.Error ,DRMainUIStateMgr.UIState.Upgrade ) );
			}
		}
		if(i_first)
		{
			StartCoroutine( DRGameMgr.instance.PlayMainMenuAnimation( null , DRGameMgr.eResolution.Error , UpgradePositionObj.transform.FindChild("CharUpgradePos").gameObject , DRGameMgr.eResolution.Error, DRMainUIStateMgr.UIState.Error));
		}
	}

	private IEnumerator ShowModelDelay( int i_CharacterIndex )
	{
		if(View_Camera.GetComponent<SpringPosition>() != null)
		{
			View_Camera.GetComponent<SpringPosition>().enabled = false;
		}

		View_Camera.gameObject.SetActive(false);
		yield return new WaitForSeconds(0.01f);
	}
	
	/// <summary>
	/// Closes the upgrade popup. Its price and close buttons are re-enabled before the kind check,
	/// so they come back even when called outside character mode.
	/// </summary>
	public void OFFCha_Upgrade()
	{
		Cha_Upgrade.transform.FindChild("Btn_Price").collider.enabled = true;
		Cha_Upgrade_Done.transform.FindChild("Cha_Upgrade_Btn").FindChild("Btn_Close").collider.enabled = true;
		
		if(DRGameMgr.instance.CurUpgradeKind != DRGameMgr.upgradeKind.Character)
		{
			return;
		}
		Cha_Upgrade_LV10.animation.enabled = true;
		UpgradeBlackBG.SetActive(false);
		characterWindow.SetActive(true);
		TOPLeft_Panel_CHA.SetActive(true);
		TOPRight_Panel_CHA.SetActive(true);
		View3DUI_Character.SetActive(true);
		
		// Destroy takes effect after the current frame, so GetChildCount stays constant during the
		// loop and indexing by i reaches every child.
		for(int i = 0; i< UpgradePositionObj.transform.FindChild("CharUpgradePos").GetChildCount(); i++)
		{
			Destroy(UpgradePositionObj.transform.FindChild("CharUpgradePos").GetChild(i).gameObject);
		}
		
		View_Camera.transform.localPosition = LastPos;
		OnCharacterID = 0;
		
		for(int i = 0; i< Cha_Upgrade_LV10.transform.FindChild("charPosition").GetChildCount(); i++)
		{
			Destroy(Cha_Upgrade_LV10.transform.FindChild("charPosition").GetChild(i).gameObject);
		}
		
		
		View_Camera.transform.localPosition = LastPos;
		OnCharacterID = 0;
		
		StartCoroutine( DRGameMgr.instance.PlayMainMenuAnimation( Cha_Upgrade_LV10 , DRGameMgr.eResolution.Error , null , DRGameMgr.eResolution.Error , DRMainUIStateMgr.UIState.Error) );
		
		StartCoroutine( DRGameMgr.instance.PlayMainMenuAnimation( Cha_Upgrade , DRGameMgr.eResolution.Error , null , DRGameMgr.eResolution.Error , DRMainUIStateMgr.UIState.Error) );
		
		StartCoroutine( DRGameMgr.instance.PlayMainMenuAnimation( UpgradePositionObj.transform.FindChild("CharUpgradePos").gameObject , DRGameMgr.eResolution.Error , null , DRGameMgr.eResolution.Error , DRMainUIStateMgr.UIState.Character) );
	}
	
	/// <summary>
	/// Buttons are disabled first so repeated taps cannot send the request twice; every path that
	/// does not send re-enables them.
	/// </summary>
	public void OnCha_Upgrade_Done(){
		Cha_Upgrade_Done.transform.FindChild("Btn_Price").gameObject.GetComponent<BoxCollider>().enabled = false;
		Cha_Upgrade_Done.transform.FindChild("Cha_Upgrade_Btn").FindChild("Btn_Close").collider.enabled = false;	
		
		if(DRGameMgr.instance.CurUpgradeKind != DRGameMgr.upgradeKind.Character)
		{
			return;
		}
		
		Dictionary<int ,DRCharacterData>	characterData					= (Dictionary<int, DRCharacterData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.CharacterTable);
		if(!characterData.ContainsKey(OnCharacterID)){
			return;
		}
		
		DRCharacterData NextChar = DRUpgradeMgr.instance.NextCharacter(characterData[OnCharacterID]);
		
		if(NextChar!=null)
		{
			// GetGolds(true) is compared with the next level's upg_price; when short, the buttons
			// come back and a Gold_Error popup is shown with argument 3.
			if(DRGameMgr.instance.GetGolds(true) < NextChar.upg_price)
			{
				Cha_Upgrade_Done.transform.FindChild("Btn_Price").gameObject.GetComponent<BoxCollider>().enabled = true;
				Cha_Upgrade_Done.transform.FindChild("Cha_Upgrade_Btn").FindChild("Btn_Close").collider.enabled = true;
				DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Gold_Error,3);
				return;
			}else{
				// After sending, the buttons stay disabled here; UpgradeAnimationDelay re-enables
				// the close button when its animation ends.
				DRNetworkMgr.instance.SEND_PACKET_CG_GAME_CHARACTER_UPGRADE_SYN(OnCharacterID);
			}
		}else{
			Cha_Upgrade_Done.transform.FindChild("Btn_Price").gameObject.GetComponent<BoxCollider>().enabled = true;
			Cha_Upgrade_Done.transform.FindChild("Cha_Upgrade_Btn").FindChild("Btn_Close").collider.enabled = true;
		}
	}
	
	/// <summary>
	/// Plays the level-up presentation after CharacterLevelUp has already advanced OnCharacterID,
	/// so every table read here sees the new level.
	/// </summary>
	private IEnumerator UpgradeAnimationDelay(){
		Cha_Upgrade_LV10.transform.localScale = new Vector3(1,1,1);
		Cha_Upgrade_LV10.animation.enabled = false;
		
		int MaxCharacterTemp			= CharacterTable[OnCharacterID].maxLv_index - CharacterTable[OnCharacterID].minLv_index+1;
		// Gauge fill is new level over level count; e.g. level 3 of 10 gives 0.3.
		characterParent.transform.FindChild(OnCharacterID.ToString()).FindChild("Cha_01_Level_guage").GetComponent<UISprite>().fillAmount = (float)CharacterTable[OnCharacterID].Level/(float)MaxCharacterTemp;
		Cha_Upgrade.transform.FindChild("Btn_Price").collider.enabled = false;
		
		Dictionary<int, DRCharacterData> characterData = (Dictionary<int, DRCharacterData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.CharacterTable);
		
		GameObject model = UpgradePositionObj.transform.FindChild("CharUpgradePos").GetChild(0).gameObject;
		// The model is read from CharUpgradePos's first child before the 0.4-second wait, then
		// plays "Levelup" with the new-record face.
		yield return new WaitForSeconds(0.4f);
		
		if( model == null ) 
		{
			model = DR3DUIViewer.instance.ViewCharacterModel(characterData[OnCharacterID].model_prefab, new Vector3(0,0,0), Cha_ModelPos_Done);
		}
		
		if(model != null)
		{
			model.animation.Play("Levelup");
			DRPlayerFace face = model.GetComponent<DRPlayerFace>();
			face.ChangeFaceForce(DRPlayerFace.DRPLAYERFACE.DRPLAYERFACE_NEWRECORD);
		}
		
		Cha_Upgrade.transform.FindChild("Cha_Upgrade_BG").FindChild("Cha_Upgrade_Ani_01").gameObject.SetActive(true);
		Cha_Upgrade.transform.FindChild("junon_star_boom").gameObject.SetActive(true);
		
		yield return new WaitForSeconds(1.5f);
		Cha_Upgrade.transform.FindChild("Cha_Upgrade_BG").FindChild("Cha_Upgrade_Ani_01").gameObject.SetActive(false);
		Cha_Upgrade.transform.FindChild("junon_star_boom").gameObject.SetActive(false);

		Cha_Upgrade.transform.FindChild("Upgrade").FindChild("Upgrade_ribbon").gameObject.SetActive(true);
		Cha_Upgrade.transform.FindChild("Upgrade").animation.Play();
		
		// Refreshes the popup for the new index without reopening animations; if that reaches the
		// maximum level, the LV10 popup is shown at scale 1 with its animation off.
		OnCha_Upgrade(OnCharacterID,false);
		
		MaxCharacterTemp			= CharacterTable[OnCharacterID].maxLv_index - CharacterTable[OnCharacterID].minLv_index+1;
		if(CharacterTable.ContainsKey(OnCharacterID) && CharacterTable[OnCharacterID].Level >= MaxCharacterTemp)
		{
			Cha_Upgrade_LV10.animation.enabled = false;
			Cha_Upgrade_LV10.transform.localScale = new Vector3(1,1,1);
			Cha_Upgrade_LV10.SetActive(true);
		}
		
		// Buttons are re-enabled only after the final one-second wait, so input stays blocked for
		// the whole animation.
		yield return new WaitForSeconds(1.0f);
		Cha_Upgrade.transform.FindChild("Btn_Price").collider.enabled = true;
		Cha_Upgrade_Done.transform.FindChild("Cha_Upgrade_Btn").FindChild("Btn_Close").collider.enabled = true;
		Cha_Upgrade.transform.FindChild("Upgrade").FindChild("Upgrade_ribbon").gameObject.SetActive(false);
		
	}
	
	/// <summary>
	/// CharacterLevelUp must run first: it moves the card and OnCharacterID to the next index that
	/// UpgradeAnimationDelay reads. The coroutine is started by name so OFFCha_Upgrade_Done can
	/// stop it by name.
	/// </summary>
	public void PopCha_Upgrade_Done(){
		CharacterLevelUp(OnCharacterID);

		for( int i = 0; i < Cha_ModelPos_Done.transform.GetChildCount(); i++ )
		{
			Destroy( Cha_ModelPos_Done.transform.GetChild(i).gameObject );
		}

		StartCoroutine("UpgradeAnimationDelay");
	}
	
	/// <summary>
	/// After four seconds closes the result view through OFFCha_Upgrade_Done; it can be cancelled
	/// by name there.
	/// </summary>
	private IEnumerator AutoClose_UpgradeDone()
	{
		yield return new WaitForSeconds(4.0f);
		OFFCha_Upgrade_Done();
	}
	
	/// <summary>
	/// Cancels any running level-up animation or auto-close. It then swaps back from the done view
	/// to the upgrade popup and reopens it with animations for the current character.
	/// </summary>
	public void OFFCha_Upgrade_Done()
	{
		if(DRGameMgr.instance.CurUpgradeKind != DRGameMgr.upgradeKind.Character)
		{
			return;
		}
		StopCoroutine("AutoClose_UpgradeDone");
		StopCoroutine("UpgradeAnimationDelay");
		
		Cha_Upgrade.SetActive(true);
		Cha_Upgrade_Done.SetActive(false);
		
		UpgradePositionObj.transform.FindChild("CharUpgradePos").gameObject.SetActive(true);
		if( CharacterTable.ContainsKey(OnCharacterID) ){
			OnCha_Upgrade(OnCharacterID,true);

			for( int i = 0; i < Cha_ModelPos_Done.transform.GetChildCount(); i++ )
			{
				Destroy( Cha_ModelPos_Done.transform.GetChild(i).gameObject );
			}
		}
		
		// Redraws the card gauge as level over level count, matching what UpgradeAnimationDelay
		// sets.
		int MaxCharacterTemp			= CharacterTable[OnCharacterID].maxLv_index - CharacterTable[OnCharacterID].minLv_index+1;
		characterParent.transform.FindChild(OnCharacterID.ToString()).FindChild("Cha_01_Level_guage").GetComponent<UISprite>().fillAmount = (float)CharacterTable[OnCharacterID].Level/(float)MaxCharacterTemp;
	}
	
	/// <summary>
	/// Advances the owned card of i_CharterIndex to the next row, assumed to be i_CharterIndex + 1;
	/// it does nothing when that row does not exist or no card matches.
	/// </summary>
	public void CharacterLevelUpChange(int i_CharterIndex)
	{
		if(!CharacterTable.ContainsKey(i_CharterIndex+1))
		{
			return;
		}
		
		foreach(DRShowCharacterList character in HaveCharacterDictionary.Values )
		{
			if(character.GetCharacterIndex()==i_CharterIndex)
			{
				character.OnEvent_UpgradeSprite(i_CharterIndex+1, gameObject, CharacterTable, CharacterFunctionTable);
				character.gameObject.name = (i_CharterIndex+1).ToString();
				character.ResettingCharacterInfo(CharacterTable[i_CharterIndex+1]);
				if(DRGameMgr.instance.GetEquipCharacter().Index == CharacterTable[i_CharterIndex+1].Index)
				{
					character.HaveAndUnLockSetting(DRShowCharacterList.CharacterShowStyle.Equip,CharacterTable[i_CharterIndex+1]);
				}else{
					character.HaveAndUnLockSetting(DRShowCharacterList.CharacterShowStyle.Have,CharacterTable[i_CharterIndex+1]);
				}
				// Re-keys the dictionary under the new index. The break is required because
				// changing the dictionary while enumerating it would make the next iteration
				// throw.
				HaveCharacterDictionary.Remove(i_CharterIndex);
				HaveCharacterDictionary[i_CharterIndex+1] = character;
				break;
			}
		}		
	}
	
	/// <summary>
	/// Like CharacterLevelUpChange, but it also re-equips the next-level row when the upgraded one
	/// was equipped. It also advances OnCharacterID, so it expects i_CharterIndex to equal
	/// OnCharacterID, as PopCha_Upgrade_Done passes.
	/// </summary>
	public void CharacterLevelUp(int i_CharterIndex)
	{
		foreach(DRShowCharacterList character in HaveCharacterDictionary.Values )
		{
			if(character.GetCharacterIndex()==i_CharterIndex)
			{
				character.OnEvent_UpgradeSprite(i_CharterIndex+1, gameObject, CharacterTable, CharacterFunctionTable);
				character.gameObject.name = (i_CharterIndex+1).ToString();
				if(DRGameMgr.instance.GetEquipCharacter().Index == OnCharacterID)
				{
					Dictionary<int ,DRCharacterData>	characterData					= (Dictionary<int, DRCharacterData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.CharacterTable);
					DRGameMgr.instance.EquipCharacter(characterData[OnCharacterID + 1]);
				}
				
				OnCharacterID++;
				character.ResettingCharacterInfo(CharacterTable[OnCharacterID]);
				if(DRGameMgr.instance.GetEquipCharacter().Index == CharacterTable[OnCharacterID].Index)
				{
					character.HaveAndUnLockSetting(DRShowCharacterList.CharacterShowStyle.Equip,CharacterTable[OnCharacterID]);
				}else{
					character.HaveAndUnLockSetting(DRShowCharacterList.CharacterShowStyle.Have,CharacterTable[OnCharacterID]);
				}
				HaveCharacterDictionary.Remove(i_CharterIndex);
				HaveCharacterDictionary[i_CharterIndex+1] = character;
				break;
			}
		}		
	}
	
	/// <summary>
	/// For isGet false with a card found for the current index, switches that card to the owned
	/// layout: upgrade and use buttons shown, price and buy buttons hidden, first background
	/// variant active.
	/// </summary>
	public void SetMailInCharacter(bool isGet, int i_CurCharID, int i_PreCharID)
	{
		Transform PreChar		= characterParent.transform.FindChild(i_PreCharID.ToString());
		Transform CurChar		= characterParent.transform.FindChild(i_CurCharID.ToString());
		
		if(!isGet && CurChar != null)
		{
			CurChar.FindChild("Btn").FindChild("Btn_BuyitNow").gameObject.SetActive(false);
			CurChar.FindChild("Btn").FindChild("Btn_Price").gameObject.SetActive(false);
			CurChar.FindChild("Btn").FindChild("Btn_Upgrade").gameObject.SetActive(true);
			CurChar.FindChild("Btn").FindChild("Btn_Use").gameObject.SetActive(true);
			CurChar.FindChild("Btn").FindChild("Btn_Using").gameObject.SetActive(false);
			
			CurChar.FindChild("Label").FindChild("Note_Label_desc4").gameObject.SetActive(false);
			
			CurChar.FindChild("Cha_01_Script_BG").gameObject.SetActive(false);
			CurChar.FindChild("Cha_01_BG").FindChild("Cha_Change_BG").FindChild("Cha_01_BG_01").gameObject.SetActive(true);
			CurChar.FindChild("Cha_01_BG").FindChild("Cha_Change_BG").FindChild("Cha_01_BG_02").gameObject.SetActive(false);
			CurChar.FindChild("Cha_01_BG").FindChild("Cha_Change_BG").FindChild("Cha_01_BG_03").gameObject.SetActive(false);
			
		}else{
			// Returns when both lookups give the same transform, which also covers both being
			// missing.
			if(PreChar == CurChar)
				return;
			
			if(PreChar != null)
			{
				if(!DRGameMgr.instance.characterTableData.ContainsKey(i_CurCharID))
				{
					return;
				}
				
				DRShowCharacterList charScript = characterParent.transform.FindChild(i_PreCharID.ToString()).GetComponent<DRShowCharacterList>();
				if( charScript == null ) return;
				
				DRCharacterData characterTable = DRGameMgr.instance.characterTableData[i_CurCharID];
				
				// The previous card is renamed to the current index so later name lookups find it,
				// and its info labels are rewritten from the current row. The gauge is level/10,
				// e.g. level 7 gives 0.7.
				characterParent.transform.FindChild(i_PreCharID.ToString()).name = i_CurCharID.ToString();

				charScript.childUIInfo.Char_Info1.text = characterTable.upg_desc2;
				charScript.childUIInfo.Char_Info2.text = characterTable.upg_desc3;
				
				charScript.childUIInfo.Char_LV.text = string.Format("LV.{0}",characterTable.Level);
				
				charScript.childUIInfo.Char_LV_Guage.fillAmount = characterTable.Level/10.0f;
			}
		}
	}
	
	//change state
	public void DirectSellListChangecheck()
	{
		DRShowCharacterList sellCharacter = null;
		foreach(DRShowCharacterList item in SellCharacterDictionary.Values)
		{
			foreach (Common.Packet.CS_ITEM_INFO memberItem in DRDataStorageMgr.instance.GetMemberItemInfo().m_CharItems) 
			{
				if(item.GetCharacterIndex() == memberItem.m_iItemIndex)
				{
					sellCharacter = item;
				}
			}
		}
			
		if(sellCharacter != null)
		{
			sellCharacter.DisableDirectSell();

			if(!HaveCharacterDictionary.ContainsKey(sellCharacter.GetCharacterIndex()))
			{
				HaveCharacterDictionary.Add(sellCharacter.GetCharacterIndex(),sellCharacter);
			}
			
			if(SellCharacterDictionary.ContainsKey(sellCharacter.GetCharacterIndex()))
			{
				SellCharacterDictionary.Remove(sellCharacter.GetCharacterIndex());
			}
		}
	}
	
	/// <summary>
	/// Re-lays every card: sale cards take slots 0 to n-1, and owned/unlockable cards follow in
	/// dictionary enumeration order. E.g. with two sale cards, the second owned card goes to slot
	/// 3, x = 1125 with defaults.
	/// </summary>
	public void SortCharacterList()
	{
		int SortIndex = 0;
		//sort
		foreach(DRShowCharacterList sortitem in SellCharacterDictionary.Values)
		{
			sortitem.gameObject.transform.localPosition = new Vector3(DefaultCharacterPosition.x + (characterPositionInterval_x * SortIndex), DefaultCharacterPosition.y, DefaultCharacterPosition.z);

			++SortIndex;
		}
		
		SortIndex = 0;
		foreach(DRShowCharacterList sortItem in HaveCharacterDictionary.Values)
		{
			sortItem.gameObject.transform.localPosition = new Vector3(DefaultCharacterPosition.x + (characterPositionInterval_x * (SellCharacterDictionary.Count + SortIndex)), DefaultCharacterPosition.y, DefaultCharacterPosition.z);
		
			// Restyles each owned/unlockable card with the same priority as Start (Equip, Have,
			// Lock, Unlock), but without the first-unlock notification.
			bool checkunlockstate = false;
			
			foreach(Common.Packet.CS_ITEM_INFO item in DRDataStorageMgr.instance.GetMemberItemInfo().m_CharItems)
			{
				if(item.m_iItemIndex == CharacterTable[sortItem.GetCharacterIndex()].Index)
				{
					checkunlockstate = true;
					break;
				}
			}
			
			if(checkunlockstate)
			{
				if(DRGameMgr.instance.GetEquipCharacter().Index == CharacterTable[sortItem.GetCharacterIndex()].Index)
				{
					sortItem.HaveAndUnLockSetting(DRShowCharacterList.CharacterShowStyle.Equip,CharacterTable[sortItem.GetCharacterIndex()]);
				}else{
					sortItem.HaveAndUnLockSetting(DRShowCharacterList.CharacterShowStyle.Have,CharacterTable[sortItem.GetCharacterIndex()]);
				}
			}else if(!DRGameMgr.instance.IsUnlock(CharacterTable[sortItem.GetCharacterIndex()].Unlock)){
				sortItem.HaveAndUnLockSetting(DRShowCharacterList.CharacterShowStyle.Lock,CharacterTable[sortItem.GetCharacterIndex()]);
				sortItem.SetUnLockLabel(UnlockTable[CharacterTable[sortItem.GetCharacterIndex()].Unlock].unlock_desc);    
			}else{
				sortItem.HaveAndUnLockSetting(DRShowCharacterList.CharacterShowStyle.Unlock,CharacterTable[sortItem.GetCharacterIndex()]);
			}
			SortIndex++;
		}
	}

	/// <summary>
	/// Refreshes the main-menu model to the equipped character. If the equipped character has an
	/// owned card, it plays "Levelup" on the card model found by its prefab name, the name Start
	/// gives each model.
	/// </summary>
	public void EquipCharacter()
	{
		DR3DUIViewer.instance.MainMenu3DCharacterModel(DRGameMgr.instance.GetEquipCharacter().model_prefab,DRGameMgr.instance.ui3DModelPos);
		
		if(HaveCharacterDictionary.ContainsKey(DRGameMgr.instance.GetEquipCharacter().Index))
		{
			DRShowCharacterList character;
			
			HaveCharacterDictionary.TryGetValue(DRGameMgr.instance.GetEquipCharacter().Index, out character);
			Transform modelTransform = character.gameObject.transform.FindChild( DRGameMgr.instance.GetEquipCharacter().model_prefab);
			modelTransform.animation.Play("Levelup");
			DRPlayerFace face = modelTransform.GetComponent<DRPlayerFace>();
			face.ChangeFaceForce(DRPlayerFace.DRPLAYERFACE.DRPLAYERFACE_NEWRECORD);
		}
	}
	
	/// <summary>
	/// Comparison for sorting cards by grade ascending; equal grades, null cards or a missing table
	/// compare as 0.
	/// </summary>
	public int CharacterListSort(DRShowCharacterList item1, DRShowCharacterList item2) {
		if(item1  == null || item2 == null || CharacterTable == null)
		{
			return 0;
		}
		if(CharacterTable[item1.GetCharacterIndex()].grade < CharacterTable[item2.GetCharacterIndex()].grade ) return -1;
		if(CharacterTable[item1.GetCharacterIndex()].grade > CharacterTable[item2.GetCharacterIndex()].grade ) return 1;
		
		return 0;
	}

	/// <summary>
	/// Removes a sale card whose sale limit is over. The card stays hidden unless its row is shown
	/// and it has no owned card yet; in that case it becomes a normal card in the owned dictionary.
	/// The list is then laid out again.
	/// </summary>
	public void LimitOverDirectSell(int CharacterIndex)
	{
		if(SellCharacterDictionary.ContainsKey(CharacterIndex))
		{
			DRShowCharacterList item;
			SellCharacterDictionary.TryGetValue(CharacterIndex, out item);
			
			item.gameObject.SetActive(false);
			SellCharacterDictionary.Remove(CharacterIndex);
			if(CharacterTable[CharacterIndex].bShow && !HaveCharacterDictionary.ContainsKey(CharacterIndex))
			{
				item.DisableDirectSell();
				item.gameObject.SetActive(true);
				HaveCharacterDictionary.Add(CharacterIndex,item);
			}
			
			SortCharacterList();
		}
	}
}
