/*
 * Fills and runs the upgrade panel for the character or pet picked in the unit system. Open reads
 * the picked item, looks up the next-level table row through next_index, and fills the title,
 * grade, description, model and the Now_Info and Next_Info blocks. UpgradeApprove checks gold
 * against the next row's price and sends an upgrade packet, setting isUpgrade; the matching
 * completion method starts a roughly three-second coroutine that promotes the next row to current,
 * redraws and clears isUpgrade. Models are built once per prefab name, cached, hidden on Close and
 * reactivated when shown again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UpgradeControl : BasePanelControl
{
	public UISprite		TitleImg;
	//캐릭터 등급
	public UISprite		UnitGrade;
	//캐릭터 이름
	public UILabel 		UnitName;
	// 업데이트 금액
	public UILabel		UnitUpgradePrice;
	//캐릭터 상세 소개
	public UILabel 		UnitDetailIntroduceLabel;
	//외부 BG
	public GameObject	BlackBgSprite;
	//유닛 표시 위치
	public GameObject 	UpgradeUnitPos;
	//업그레이드 버튼
	public GameObject	UpgradeButton;
	public GameObject	UpgradeCompleteButton;
	public GameObject	SkipUpgradeBtn;
	
	public UnitUpgrade_LevelStats	Now_Info;
	public UnitUpgrade_LevelStats	Next_Info;
	public UnitHeldEffect			HeldEffect_Info;

	//캐릭터 업그레이드 시 이펙트
	public GameObject				Effect_UpgradeRibbon;
	public GameObject				Effect_UpgradeFX;
	public GameObject				Effect_UpgradeCharBgAni;
	public Animation				Effect_UpgradeNumberAni;
	
	/// <summary>
	/// Set just before an upgrade packet is sent and cleared at the end of either animation
	/// coroutine; while true, UpgradeApprove and Close return at once.
	/// </summary>
	bool isUpgrade = false;
	/// <summary>
	/// Container of the model on screen; the coroutines search it for animation components, and
	/// Close clears it.
	/// </summary>
	GameObject					CurrentModel;
	/// <summary>
	/// Model containers keyed by prefab name, created in Start; each is built once and reused by
	/// later opens.
	/// </summary>
	Dictionary<string, GameObject>	ModelDictionary;
	
	/// <summary>
	/// A null next row means the table has no entry for next_index, which the panel treats as
	/// maximum level.
	/// </summary>
	DRCharacterData 			currentCharData;
	DRCharacterData 			nextCharData;
	DRPetData 					currentPetData;
	DRPetData 					nextPetData;
	
	/// <summary>
	/// Title scales differ by unit kind; ModelScale goes on the model itself, while its container
	/// gets a separate scale.
	/// </summary>
	Vector3	CharTitleScale = new Vector3(295, 52, 0);
	Vector3	PetTitleScale = new Vector3(226, 52, 0);
	Vector3	ModelScale = new Vector3(450, 450, 450);
	
	String	Title_CharacterStr = "Img_title_cha_01";
	String	Title_PetStr = "Img_title_pet_02";
	
	void Start()
	{
		if (ModelDictionary == null)
		{
			ModelDictionary = new Dictionary<string, GameObject>();
		}
		// Hidden from the start; SkipUpgrade only writes a log line.
		SkipUpgradeBtn.SetActive(false);
	}
	
	// 캐릭터 업그레이드 창 정보 셋팅 및 오픈
	public override void Open()
	{
		if (DRMainUIControl.instance.Main_UnitSystem.GetCurrentState() == DRUnitSystem.UpgradeState.Character)
		{
			StorageCharacter newInfo = DRMainUIControl.instance.Main_UnitSystem.GetCurrentCharacterClickItem().GetStorageCharacter();
			nextCharData = null;
			// nextCharData is reset first, so a missing next_index row leaves it null and the
			// max-level layout is shown.
			if (DRGameMgr.instance.characterTableData.ContainsKey(newInfo.tableData.next_index))
			{
				DRGameMgr.instance.characterTableData.TryGetValue(newInfo.tableData.next_index, out nextCharData);
			}
			currentCharData = newInfo.tableData;
			SettingCharacterInfo(currentCharData, nextCharData);

			// Runs after SettingCharacterInfo, which has just turned one of these buttons on; a
			// unit that is neither Have nor Equip ends with both off.
			if (newInfo.state != StorageCharacter.CharacterState.Have && 
				newInfo.state != StorageCharacter.CharacterState.Equip)
			{
				UpgradeButton.SetActive(false);
				UpgradeCompleteButton.SetActive(false);
			}
			
			HeldEffect_Info.SettHeldEffectSeting(currentCharData);
		}
		else
		{
			// 펫 업그레이드 창 정보 셋팅 및 오픈
			StoragePet newInfo = DRMainUIControl.instance.Main_UnitSystem.GetCurrentPetClickItem().GetPetStoragePet();
			nextPetData = null;
			if (DRGameMgr.instance.petTableData.ContainsKey(newInfo.tableData.next_index))
			{
				DRGameMgr.instance.petTableData.TryGetValue(newInfo.tableData.next_index, out nextPetData);
			}
			currentPetData = newInfo.tableData;
			SettingPetInfo(currentPetData, nextPetData);

			// Same ordering as the character branch: only owned pets keep the buttons
			// SettingPetInfo chose.
			if (newInfo.state != StoragePet.PetState.Have && 
				newInfo.state != StoragePet.PetState.Equip)
			{
				UpgradeButton.SetActive(false);
				UpgradeCompleteButton.SetActive(false);
			}

			HeldEffect_Info.SettHeldEffectSeting(currentPetData);
		}
		BlackBgSprite.SetActive(true);
		
		base.Open();
	}
	
	// 캐릭터 업그레이드 정보
	private void SettingCharacterInfo(DRCharacterData currentInfo, DRCharacterData nextInfo = null)
	{
		// Character layout: sets title and grade, reuses or builds the model, then fills Now_Info
		// from the current row and Next_Info from the next row or, at max level, the current row
		// again.
		TitleImg.spriteName = Title_CharacterStr;
		TitleImg.transform.localScale = CharTitleScale;
		SettingGrade(currentInfo.grade);
		
		UnitDetailIntroduceLabel.text = currentInfo.desc;
		
		if (ModelDictionary.ContainsKey(currentInfo.model_prefab))
		{
			GameObject UnitModel;
			ModelDictionary.TryGetValue(currentInfo.model_prefab, out UnitModel);
			if (UnitModel != null)
			{
				CurrentModel = UnitModel;
				CurrentModel.SetActive(true);
			}
		}
		else
		{
			// A new empty container is made, the viewer builds the model inside it at the origin,
			// and the container is parented under UpgradeUnitPos at zero offset before being
			// cached under the prefab name.
			GameObject		obj			= new GameObject();
			GameObject		UnitModel	= DR3DUIViewer.instance.ViewCharacterModel(currentInfo.model_prefab, new Vector3(0, 0, 0), obj);
			UnitModel.transform.localScale = ModelScale;
			
			obj.transform.parent = UpgradeUnitPos.transform;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = new Vector3(1f, 1f, 1f);
			obj.name = currentInfo.model_prefab;
			
			CurrentModel = obj;
			ModelDictionary.Add(currentInfo.model_prefab, obj);
		}
		
		UnitName.text = currentInfo.Name;
		
		SettingInfo(Now_Info, currentInfo);
		
		if (nextInfo != null)
		{
			//다음 레벨로 업그레이드할 수 있을 때
			UpgradeButton.SetActive(true);
			UpgradeCompleteButton.SetActive(false);
			
			// Group-separated price with no decimals under the current culture: 12500 shows as
			// 12,500 with comma grouping, and 0 as 0.
			UnitUpgradePrice.text = string.Format("{0:#,0}", nextInfo.upg_price);
			
			SettingInfo(Next_Info, nextInfo);
		}
		else
		{
			//다음 레벨로 업그레이드할 수 없을 때
			UpgradeCompleteButton.SetActive(true);
			// At max level Next_Info repeats the current row and the complete button replaces the
			// upgrade button.
			SettingInfo(Next_Info, currentInfo);
			UpgradeButton.SetActive(false);
		}
	}
	
	private void SettingPetInfo(DRPetData currentInfo, DRPetData nextInfo = null)
	{
		// Pet layout follows SettingCharacterInfo but uses the pet title, the pet model builder, a
		// 1.5 container scale and upg_goldprice as the price.
		TitleImg.spriteName = Title_PetStr;
		TitleImg.transform.localScale = PetTitleScale;
		SettingGrade(currentInfo.grade);
		
		UnitDetailIntroduceLabel.text = currentInfo.pet_desc;
		
		if (ModelDictionary.ContainsKey(currentInfo.pet_model_prefab))
		{
			GameObject UnitModel;
			ModelDictionary.TryGetValue(currentInfo.pet_model_prefab, out UnitModel);
			if (UnitModel != null)
			{
				CurrentModel = UnitModel;
				CurrentModel.SetActive(true);
			}
		}
		else
		{
			GameObject		obj			= new GameObject();
			GameObject		UnitModel	= DR3DUIViewer.instance.ViewPetModel(currentInfo.pet_model_prefab, new Vector3(0, 0, 0), obj);
			UnitModel.transform.localScale = ModelScale;
			
			obj.transform.parent = UpgradeUnitPos.transform;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
			obj.name = currentInfo.pet_model_prefab;
			
			CurrentModel = obj;
			ModelDictionary.Add(currentInfo.pet_model_prefab, obj);
		}
		
		UnitName.text = currentInfo.name;
		
		SettingInfo(Now_Info, currentInfo);
		
		if (nextInfo != null)
		{
			//다음 레벨로 업그레이드할 수 있을 때
			UpgradeButton.SetActive(true);
			UpgradeCompleteButton.SetActive(false);
			
			UnitUpgradePrice.text = string.Format("{0:#,0}", nextInfo.upg_goldprice);
			
			SettingInfo(Next_Info, nextInfo);
		}
		else
		{
			//다음 레벨로 업그레이드할 수 없을 때
			UpgradeCompleteButton.SetActive(true);
			SettingInfo(Next_Info, currentInfo);
			UpgradeButton.SetActive(false);
		}
	}
	
	// 캐릭터 업그레이드 정보 및 HP, OXY, SPEED 정보 셋팅
	private void SettingInfo(UnitUpgrade_LevelStats statsScript, DRCharacterData infoData)
	{
		//펫인가?
		statsScript.SetChangePetInfo(false);
		// After the block is marked as a character block, HP, level, mining speed, oxygen and the
		// upg_desc2 and upg_desc3 texts are written.
		statsScript.SettingHP(infoData.HP);
		statsScript.SettingLevel(infoData.Level);
		statsScript.SettingMiningSpeed(infoData.mining_speed);
		statsScript.SettingOxy(infoData.Oxygen);
		statsScript.SettingSkillDesc(infoData.upg_desc2, infoData.upg_desc3);
	}
	
	// 펫 업그레이드 정보 및 스킬 설명 셋팅
	private void SettingInfo(UnitUpgrade_LevelStats statsScript, DRPetData infoData)
	{
		//펫인가?
		statsScript.SetChangePetInfo(true);
		// Pet blocks get only the level and the upg_desc1 and upg_desc2 texts.
		statsScript.SettingLevel(infoData.level);
		statsScript.SettingSkillDesc(infoData.upg_desc1, infoData.upg_desc2);
	}
	
	/// <summary>
	/// An unlisted grade leaves the previous sprite name in place; the pet overload below maps the
	/// same way.
	/// </summary>
	public void SettingGrade(DRCharacterData.DRGrade grade)
	{
		switch(grade)
		{
		case DRCharacterData.DRGrade.DRGRADE_D:
			UnitGrade.spriteName = "Img_class_d";
			break;
		case DRCharacterData.DRGrade.DRGRADE_C:
			UnitGrade.spriteName = "Img_class_c";
			break;
		case DRCharacterData.DRGrade.DRGRADE_B:
			UnitGrade.spriteName = "Img_class_b";
			break;
		case DRCharacterData.DRGrade.DRGRADE_A:
			UnitGrade.spriteName = "Img_class_a";
			break;
		case DRCharacterData.DRGrade.DRGRADE_S:
			UnitGrade.spriteName = "Img_class_s";
			break;
		}
	}

	public void SettingGrade(DRPetData.DRGrade grade)
	{
		switch(grade)
		{
		case DRPetData.DRGrade.DRGRADE_D:
			UnitGrade.spriteName = "Img_class_d";
			break;
		case DRPetData.DRGrade.DRGRADE_C:
			UnitGrade.spriteName = "Img_class_c";
			break;
		case DRPetData.DRGrade.DRGRADE_B:
			UnitGrade.spriteName = "Img_class_b";
			break;
		case DRPetData.DRGrade.DRGRADE_A:
			UnitGrade.spriteName = "Img_class_a";
			break;
		case DRPetData.DRGrade.DRGRADE_S:
			UnitGrade.spriteName = "Img_class_s";
			break;
		}
	}

	public override void Close()
	{
		// Closing is refused mid-upgrade; otherwise cached models are only hidden, not destroyed,
		// so reopening the same unit reuses them.
		if (isUpgrade)
		{
			return;
		}
		
		foreach (GameObject Obj in ModelDictionary.Values)
		{
			if (Obj.activeInHierarchy)
			{
				Obj.SetActive(false);
			}
		}
		
		CurrentModel = null;
		base.Close();
		BlackBgSprite.SetActive(false);
		
	}
	
	public void UpgradeApprove()
	{
		// Either branch ignores the request while an earlier upgrade is still pending or
		// animating.
		if (DRMainUIControl.instance.Main_UnitSystem.GetCurrentState() == DRUnitSystem.UpgradeState.Character)
		{
			// 캐릭터 업그레이드
			if (isUpgrade)
			{
				return;
			}
			UpgradeCharacter();
		}
		else
		{
			// 펫 업그레이드
			if (isUpgrade)
			{
				return;
			}
			UpgradePet();
		}
	}
	
	private void UpgradeCharacter()
	{
		// Nothing happens at max level. GetGolds(true) below upg_price shows the Gold_Error popup
		// with argument 3; for example 900 gold against 1,000 fails. Otherwise isUpgrade is set
		// before the packet goes out, so a second tap is ignored.
		if (nextCharData != null)
		{
			if (DRGameMgr.instance.GetGolds(true) < nextCharData.upg_price)
			{
				//업그레이드 할 돈이 없다.
				DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Gold_Error, 3);
				return;
			}
			//돈이 충분하니 업그레이드 가능!
			isUpgrade = true;
			DRNetworkMgr.instance.SEND_PACKET_CG_GAME_CHARACTER_UPGRADE_SYN(currentCharData.Index);
		}
	}
	
	private void UpgradePet()
	{
		// Same flow as UpgradeCharacter, using upg_goldprice and popup argument 14.
		if (nextPetData != null)
		{
			if (DRGameMgr.instance.GetGolds(true) < nextPetData.upg_goldprice)
			{
				//업그레이드 할 돈이 없다.
				DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Gold_Error, 14);
				return;
			}
			//돈이 충분하니 업그레이드 가능!
			isUpgrade = true;
			DRNetworkMgr.instance.SEND_PACKET_CG_GAME_PET_UPGRADE_SYN(currentPetData.index);
		}
	}
	
	public void CharacterUpgradeComplete()
	{
		// 캐릭터 업그레이드 성공
		if (DRMainUIControl.instance.Main_UnitSystem.GetCurrentState() == DRUnitSystem.UpgradeState.Character)
		{
			// Both coroutines are started by name, which StopCoroutine with a string needs in
			// order to stop them; stopping first keeps two runs from overlapping.
			StopCoroutine("UpgradeCharacterAnimation");
			StopCoroutine("UpgradePetAnimation");
			StartCoroutine("UpgradeCharacterAnimation");
		}
	}
	
	public void PetUpgradeComplete()
	{
		// 펫 업그레이드 성공
		if (DRMainUIControl.instance.Main_UnitSystem.GetCurrentState() == DRUnitSystem.UpgradeState.Pet)
		{
			// Only the character coroutine is stopped before the pet animation starts.
			StopCoroutine("UpgradeCharacterAnimation");
			StartCoroutine("UpgradePetAnimation");
		}
	}
	
	/// <summary>
	/// Timeline: voice, Levelup animation, face and effects at 0 s; number animation and ribbon at
	/// 1 s; effects off and ChangeCharacterInfo at 2 s; isUpgrade cleared at 3 s. The ribbon is
	/// left active.
	/// </summary>
	IEnumerator UpgradeCharacterAnimation()
	{
		DRMainVoiceMgr.instance.PlayVoice(DRMainUIControl.instance.Main_UnitSystem.GetCurrentCharacterClickItem().GetStorageCharacter().tableData.Audio_link, DRMainVoiceMgr.eStatusVoice.Upgrade);
		// Takes the first Animation under the model container; the face component must sit on that
		// same object.
		Animation		tempAni	= CurrentModel.GetComponentInChildren<Animation>();
		tempAni.Play("Levelup");
		
		DRPlayerFace 	face	= tempAni.gameObject.GetComponent<DRPlayerFace>();
		face.ChangeFaceForce(DRPlayerFace.DRPLAYERFACE.DRPLAYERFACE_NEWRECORD);
		Effect_UpgradeFX.SetActive(true);
		Effect_UpgradeCharBgAni.SetActive(true);

		yield return new WaitForSeconds(1.0f);
		
		Effect_UpgradeNumberAni.Play("Level_Ani");
		Effect_UpgradeRibbon.SetActive(true);
		
		yield return new WaitForSeconds(1.0f);
		
		Effect_UpgradeFX.SetActive(false);
		Effect_UpgradeCharBgAni.SetActive(false);
		ChangeCharacterInfo();
		
		yield return new WaitForSeconds(1.0f);
		
		isUpgrade = false;
		yield break;
	}
	
	IEnumerator UpgradePetAnimation()
	{
		DRMainVoiceMgr.instance.PlayVoice(currentPetData.Audio_link, DRMainVoiceMgr.eStatusVoice.Upgrade);
		// Pet animation components are looked up on the first child of the container's first
		// child.
		DRPetAnimationSystem state = CurrentModel.transform.GetChild(0).GetChild(0).GetComponent<DRPetAnimationSystem>();
		DRAnimationEvent Event = CurrentModel.transform.GetChild(0).GetChild(0).GetComponent<DRAnimationEvent>();
		Event.AllRemoveEffects();
		state.PlayAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_EMOTION1, false, false, 0);
		state.PlayQueueAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_IDLE, false);
		
		Effect_UpgradeFX.SetActive(true);
		Effect_UpgradeCharBgAni.SetActive(true);
		
		yield return new WaitForSeconds(1.0f);
		
		Effect_UpgradeNumberAni.Play("Level_Ani");
		Effect_UpgradeRibbon.SetActive(true);
		
		yield return new WaitForSeconds(1.0f);
		
		Effect_UpgradeFX.SetActive(false);
		Effect_UpgradeCharBgAni.SetActive(false);
		ChangePetInfo();
		
		yield return new WaitForSeconds(1.0f);
		
		isUpgrade = false;
		yield break;
	}
	
	public void SkipUpgrade()
	{
		Debug.Log("skip");
		return;
	}
	
	// 캐릭터 업그레이드 완료 업그레이드정보 및 HP, OXY, SPEED 정보 셋팅
	void ChangeCharacterInfo()
	{
		// Promotes the next row to current and looks up its own next row; UpgradeCharacter sends
		// the packet only when nextCharData is set. Example: a level 3 row becomes the level 4
		// row, and next becomes the level 5 row or null at the cap.
		currentCharData = null;
		currentCharData = nextCharData;
		
		nextCharData = null;
		if (DRGameMgr.instance.characterTableData.ContainsKey(currentCharData.next_index))
		{
			DRGameMgr.instance.characterTableData.TryGetValue(currentCharData.next_index, out nextCharData);
		}
		
		HeldEffect_Info.SettHeldEffectSeting(currentCharData);
		
		SettingCharacterInfo(currentCharData, nextCharData);
	}
	
	// 펫 업그레이드 완료 정보 셋팅
	void ChangePetInfo()
	{
		// Pet counterpart: the next pet row becomes current, a new next row is looked up, then the
		// held effect and layout are redrawn.
		currentPetData = null;
		currentPetData = nextPetData;
		
		nextPetData = null;
		if (DRGameMgr.instance.petTableData.ContainsKey(currentPetData.next_index))
		{
			DRGameMgr.instance.petTableData.TryGetValue(currentPetData.next_index, out nextPetData);
		}
		
		HeldEffect_Info.SettHeldEffectSeting(currentPetData);
		
		SettingPetInfo(currentPetData, nextPetData);
	}
}
