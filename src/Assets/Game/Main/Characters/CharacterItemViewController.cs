/*
 * Fills one character card in the character list from a StorageCharacter record and turns the
 * card's buttons into purchase, use, trial and detail requests. SettingItem must run first: it
 * stores the record that the button handlers, OnEnable, RefreshItem and EquipCharacterAnimation
 * read, and it sets the background, buttons, labels, level gauge and held-effect lock. Drill-stone
 * and gold purchases check the balance and then open a confirmation popup. The other price button
 * starts an in-game payment plus a coroutine that polls for the result and then sends the buy
 * packet. A static instance, found in the scene or created on first access, lets other code reach
 * a controller.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;


public class CharacterItemViewController : MonoBehaviour
{
	public UIDragCamera				DragCamera;
	
	public GameObject 				ModelPosition;
	public GameObject 				ModelObj;
	public UnitItemBGControl        BGControl;

	public UnitItemButtonControl    ButtonControl;

	//일반
	public UISprite	Grade;					//드릴 등급
	public UISprite LevleGage;				//레벨 게이지
	public UILabel	CharLevel;				//드릴레벨
	public UILabel	CharName;				//드릴 이름
	public UILabel	CharSkillDesc1;			//스킬 설명1
	public UILabel	CharSkillDesc2;			//스킬 설명2
	public GameObject CharUnLockBg;			//캐릭터 해금 백그라운드
	public UILabel	CharUnLockDesc;			//해금 문구 설명
	public UISprite ExperiencsSprite;		//체험하기 시프라이트
	public UILabel	MaxCharLevel;			//최대 캐릭터 레벨
	public Animation HeldEffect_Fx;
	public GameObject HeldEffect_Lock;
	
	/// <summary>
	/// Record shown by this card. It stays null until SettingItem receives a non-null record, so
	/// the button handlers and RefreshItem depend on that call having happened.
	/// </summary>
	private StorageCharacter characterData = null;

	/// <summary>
	/// Loop condition for the Pay coroutine; it becomes false after the first completed payment Pay
	/// detects.
	/// </summary>
	private bool	flag = true;

	#region 싱글톤 오브젝트
	
	private static CharacterItemViewController s_Instance = null;
	
	/// <summary>
	/// Returns the first CharacterItemViewController found in the scene, or adds one to a new empty
	/// GameObject when none exists. The result is cached until OnDestroy clears it, after which the
	/// next access searches again.
	/// </summary>
	public static CharacterItemViewController instance {
		
		get {
			
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(CharacterItemViewController)) as CharacterItemViewController;
			}
			
			if(s_Instance == null)
			{
				GameObject obj = new GameObject("CharacterItemViewController");
				
				s_Instance = obj.AddComponent(typeof(CharacterItemViewController)) as CharacterItemViewController;
			}
			
			return s_Instance;
		}
	}
	
	void OnDestroy(){
		
		s_Instance = null;
	}
	
	#endregion
	
	#region Unity Main Function

	void Start ()
	{
		
	}
	
	// Update is called once per frame

	void Update ()
	{
	}
	
	/// <summary>
	/// Re-applies the held-effect state each time the card becomes active. A held_minlv of 0 hides
	/// the effect and the lock. A Level below held_minlv, e.g. 3 against 5, shows the stopped
	/// effect with the lock. An owned or equipped character at or above it plays the effect without
	/// the lock. Any other case keeps the previous state.
	/// </summary>
	void OnEnable ()
	{
		if(characterData != null)
		{
			if(characterData.tableData.held_minlv == 0)
			{
				HeldEffect_Fx.gameObject.SetActive(false);
				HeldEffect_Fx.Stop();
				HeldEffect_Lock.SetActive(false);
			}
			else if(characterData.tableData.Level < characterData.tableData.held_minlv)
			{
				HeldEffect_Fx.gameObject.SetActive(true);
				HeldEffect_Fx.Stop();
				HeldEffect_Lock.SetActive(true);
			}
			else if(characterData.state == StorageCharacter.CharacterState.Have || characterData.state == StorageCharacter.CharacterState.Equip)
			{
				if(characterData.tableData.Level >= characterData.tableData.held_minlv)
				{
					HeldEffect_Fx.gameObject.SetActive(true);
					HeldEffect_Fx.Play("held_FX_animation");
					HeldEffect_Lock.SetActive(false);
				} 
			}

			// The trial marker is only ever switched on, and only for a record in the Experience
			// state.
			if(characterData.state == StorageCharacter.CharacterState.Experience)
			{
				ExperiencsSprite.gameObject.SetActive(true);
			}
		}
	}
	#endregion
	public void HeldEffectRefresh()
	{
	}
	
	#region 버튼 이벤트 함수
	/// <summary>
	/// Registers the card's character as current before either popup. The buy confirmation opens
	/// only when the drill-stone balance covers dr_price; otherwise the drill-stone error popup is
	/// shown.
	/// </summary>
	public void BtnClickBuyItNowClick(GameObject ob)
	{
		DRDataStorageMgr.instance.storageCharacterData.SetCurrentCharacter(characterData.tableData);

		if (DRGameMgr.instance.GetDrillStones() >= characterData.tableData.dr_price)
		{
			DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Char_Buy, characterData.tableData.Index);
		}
		else
		{
			DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.DrillStone_Error, 2);		//코인이 부족합니다.
			return;
		}
	}
	
	/// <summary>
	/// Starts the in-game payment chosen by the character's Type (9013 or any other value) and
	/// launches Pay to wait for it. The purchase packet is sent only from Pay.
	/// </summary>
	public void BtnRmbPriceClick (GameObject ob)
	{
		if(characterData.tableData.Type == 9013)
		{
	        DRGameMgr.instance.pay(DRGameMgr.PayInfo.Pet_BeiBei);
	        StartCoroutine(Pay(characterData.tableData));
	    }
		else
		{
	        DRGameMgr.instance.pay(DRGameMgr.PayInfo.Pet_QiuBiTe);
	        StartCoroutine(Pay(characterData.tableData));
		}
	}

    /// <summary>
    /// Checks every 0.1 seconds whether the payment has completed. On success it ends the loop,
    /// sets the character as current, sends the buy request with the drill-stone goods type, and
    /// clears the payment flag back to false.
    /// </summary>
    IEnumerator Pay(DRCharacterData tableData)
    {
        while (flag)
        {
            yield return new WaitForSeconds(0.1f);

            if (DRGameMgr.instance.getIsPay())
            {
                flag = false;
                DRDataStorageMgr.instance.storageCharacterData.SetCurrentCharacter(characterData.tableData);
                DRNetworkMgr.instance.SEND_PACKET_CG_GAME_CHARACTER_BUY_SYN(characterData.tableData.Index, Common.eGoodsType.eGoodsType_DrillStone);
                DRGameMgr.instance.setIsPay(false);
            }
        }         
    }
	
	/// <summary>
	/// Same flow as the drill-stone button, but compares GetGolds(true) against gold_price and
	/// shows the gold error popup when the balance is short.
	/// </summary>
	public void BtnGoldPriceClick (GameObject ob)
	{
		DRDataStorageMgr.instance.storageCharacterData.SetCurrentCharacter(characterData.tableData);

		
		if (DRGameMgr.instance.GetGolds(true) >= characterData.tableData.gold_price)
		{
			DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Char_Buy, characterData.tableData.Index);
		}
		else
		{
			DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Gold_Error, 2);		//코인이 부족합니다.
			return;
		}     
	}
	
	/// <summary>
	/// Hands this card to the unit system before opening the upgrade panel, so that panel can read
	/// the selected card.
	/// </summary>
	public void BtnDetailInfoClick (GameObject ob)
	{
        DRMainUIControl.instance.Main_UnitSystem.SetCurrentItem(this);
		DRMainUIControl.instance.OpenCharUpgardePanel();
	}
	
	public void BtnUseClick (GameObject ob)
	{
		DRDataStorageMgr.instance.storageCharacterData.SetCurrentCharacter(characterData.tableData);
		DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Char_Use, characterData.tableData.Index);
	}
	
	public void BtnExperienceClick (GameObject ob)
	{
        DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Char_Experience, characterData.tableData.Index);		//얼마동안 사용하겠습니까?
		
	}
	
	#endregion
	
	#region Unity Function
	/// <summary>
	/// A null argument is ignored and the previous record is kept. Background and buttons are set
	/// from the state first. Unlike OnEnable, the held-effect branch for owned characters here only
	/// shows the effect and does not start its animation.
	/// </summary>
	public void SettingItem(StorageCharacter data)
	{
		if(data == null)
			return;
		
		characterData = data;

		BGControl.SetBGState(data.state);
		ButtonControl.SetButtonState(data);

		//아이템 등급
		SettingGrade(data.tableData.grade);

		//아이템 레벨
		CharLevel.text = "Lv." + data.tableData.Level.ToString();

		//아이템 레벨 게이지 
		int tempInt = data.tableData.maxLv_index - data.tableData.minLv_index + 1;

		// Fill is Level divided by the number of levels in the range. For example, minLv_index
		// 1001 and maxLv_index 1030 give 30 levels, so Level 15 fills 0.5.
		LevleGage.fillAmount = (float)data.tableData.Level / (float)tempInt;
		
		// Only the last two digits of maxLv_index are shown, so 1030 becomes 30. An index with
		// fewer than two digits makes Substring throw.
		MaxCharLevel.text = "最高" + data.tableData.maxLv_index.ToString().Substring(data.tableData.maxLv_index.ToString().Length-2, 2) + "级";  
		
		//아이템 이름
		CharName.text = data.tableData.Name;

		//아이템 스킬 설명
		CharSkillDesc1.text = data.tableData.upg_desc2;
		CharSkillDesc2.text = data.tableData.upg_desc3;

		// Only the locked-and-not-owned state shows the unlock background and its text; every
		// other state hides both.
		if(data.state == StorageCharacter.CharacterState.Dont_Have_Lock)
		{
			CharUnLockBg.SetActive(true);
			CharUnLockDesc.gameObject.SetActive(true);

			CharUnLockDesc.text = data.UnLockDesc;
		}
		else
		{
			CharUnLockBg.SetActive(false);
			CharUnLockDesc.gameObject.SetActive(false);
		}

		if(characterData.tableData.held_minlv == 0)
		{
			HeldEffect_Fx.gameObject.SetActive(false);
			HeldEffect_Lock.SetActive(false);
		}
		else if(characterData.tableData.Level < characterData.tableData.held_minlv)
		{
			HeldEffect_Fx.gameObject.SetActive(true);
			HeldEffect_Fx.Stop();
			HeldEffect_Lock.SetActive(true);
		}
		else if(characterData.state == StorageCharacter.CharacterState.Have || characterData.state == StorageCharacter.CharacterState.Equip)
		{
			if(characterData.tableData.Level >= characterData.tableData.held_minlv)
			{
				HeldEffect_Fx.gameObject.SetActive(true);
				HeldEffect_Lock.SetActive(false);
			} 
		}
	}
	
	/// <summary>
	/// Maps each of the five grades to its sprite; any other value leaves the previous sprite in
	/// place.
	/// </summary>
	public void SettingGrade(DRCharacterData.DRGrade grade)
	{
		//아이템의 등급에 따라서 각 단계별에 맞는 등급을 성정해 줄 수 있게 한다.
		
		switch (grade)
		{
		case DRCharacterData.DRGrade.DRGRADE_D:
			Grade.spriteName = "Img_class_d";
			break;
		case DRCharacterData.DRGrade.DRGRADE_C:
			Grade.spriteName = "Img_class_c";
			break;
		case DRCharacterData.DRGrade.DRGRADE_B:
			Grade.spriteName = "Img_class_b";
			break;
		case DRCharacterData.DRGrade.DRGRADE_A:
			Grade.spriteName = "Img_class_a";
			break;
		case DRCharacterData.DRGrade.DRGRADE_S:
			Grade.spriteName = "Img_class_s";
			break;
		default:
			break;
			
		}
		
	}
	
	public StorageCharacter GetStorageCharacter()
	{
		return characterData;
	}
	
	/// <summary>
	/// Redraws only when the record is marked as changed, clearing the mark first so each change is
	/// drawn once.
	/// </summary>
	public void RefreshItem()
	{
		if(characterData.isInfoChange == true)
		{
			characterData.isInfoChange = false;
			SettingItem(characterData);
		}
	}

	/// <summary>
	/// Plays the level-up clip and forces the new-record face only for an equipped character.
	/// ModelObj must carry a DRPlayerFace component.
	/// </summary>
	public void EquipCharacterAnimation()
	{
		if (characterData.state == StorageCharacter.CharacterState.Equip)
		{
			ModelObj.animation.Play("Levelup");
			DRPlayerFace Equip_face = ModelObj.GetComponent<DRPlayerFace>();
			Equip_face.ChangeFaceForce (DRPlayerFace.DRPLAYERFACE.DRPLAYERFACE_NEWRECORD);
		}
	}


	
	#endregion
}
