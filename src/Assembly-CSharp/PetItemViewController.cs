/*
 * Drives one pet entry in a list. SettingItem stores the StoragePet in petData and from it sets
 * the background, buttons, grade sprite, level text and gauge, name, skill text, direct-buy
 * control and held-effect markers. OnEnable reapplies the held-effect markers from the stored pet
 * and also plays the FX animation. The click handlers, RefreshItem and EquipPetAnimation read
 * petData, so SettingItem must have run with a non-null pet before they are used.
 */
using UnityEngine;

public class PetItemViewController : MonoBehaviour
{
	public UIDragCamera					DragCamera;
	public GameObject					ModelPosition;
	public GameObject					ModelObj;
	public UnitItemBGControl			BGControl;
	public UnitItemButtonControl		ButtonControl;
	public ItemDirectBuyControl			DirectButControl;
	public UISprite						Grade;
	public UISprite						LevleGage;
	public UILabel						PetLevel;
	public UILabel						PetMaxLevel;
	public UILabel						PetName;
	public UILabel						PetSkillDesc1;
	public UILabel						PetSkillDesc2;
	public GameObject					CharUnLockBg;
	public UILabel						CharUnLockDesc;
	public UISprite						ExperiencsSprite;
	
	public GameObject					HeldEffect_Fx;
	public GameObject					HeldEffect_Lock;
	
	/// <summary>
	/// Stays null until SettingItem gets a non-null pet; OnEnable does nothing while it is null.
	/// </summary>
	StoragePet							petData	=	null;

	/// <summary>
	/// Held rules: held_minlv 0 hides both markers; a level below it shows FX and lock; at or above
	/// it, only an Equip or Have pet shows FX with the lock hidden, while a Sell pet keeps whatever
	/// was active. Example: held_minlv 5 and level 3 shows the lock; level 5 while equipped plays
	/// held_FX_animation.
	/// </summary>
	void OnEnable()
	{
		if (petData != null)
		{
			if (petData.tableData.held_minlv == 0)
			{
				HeldEffect_Fx.SetActive(false);
				HeldEffect_Lock.SetActive(false);
			}
			else
			{
				if (petData.tableData.level < petData.tableData.held_minlv)
				{
					HeldEffect_Fx.SetActive(true);
					HeldEffect_Lock.SetActive(true);
				}
				else
				{
					if (petData.state == StoragePet.PetState.Equip ||
						petData.state == StoragePet.PetState.Have)
					{
						if (petData.tableData.level >= petData.tableData.held_minlv)
						{
							HeldEffect_Fx.SetActive(true);
							HeldEffect_Fx.animation.Play("held_FX_animation");
							HeldEffect_Lock.SetActive(false);
						}
					}
				}
			}
		}
	}
	
	public void HeldRefresh()
	{
	}
	
	public StoragePet GetPetStoragePet()
	{
		return petData;
	}

	/// <summary>
	/// Drill stones below upg_cashprice open the DrillStone_Error popup; otherwise the
	/// Pet_DirectBuy popup gets the pet's table index. Example: 50 stones against a price of 80
	/// gives the error.
	/// </summary>
	public void BtnClickBuyItNowClick(GameObject ob)
	{
		if (DRDataStorageMgr.instance.GetMemberInfo().m_iDrillStone < petData.tableData.upg_cashprice)
		{
			// 드릴스톤 부족 팝업
			DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.DrillStone_Error, 0);
		}
		else
		{
			// 지금 바로 구매 팝업
			DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Pet_DirectBuy, petData.tableData.index);
		}
	}
	
	public void BtnDetailInfoClick(GameObject ob)
	{
		DRMainUIControl.instance.Main_UnitSystem.SetCurrentItem(this);
		DRMainUIControl.instance.OpenCharUpgardePanel();
	}
	
	public void BtnUseClick(GameObject ob)
	{
		DRNetworkMgr.instance.SEND_PACKET_CG_GAME_PET_EQUIP_SYN(petData.petIndex);
	}
	
	/// <summary>
	/// A null pet returns before anything changes, leaving the earlier petData and display in
	/// place.
	/// </summary>
	public void SettingItem(StoragePet data)
	{
		if (data == null)
		{
			return;
		}

		petData = data;
		// BGSetting
		BGControl.SetBGState(data.state);
		ButtonControl.SetButtonState(data);
		
		SettingGrade(data.tableData.grade);
		
		PetLevel.text = "Lv." + data.tableData.level.ToString();
		
		// Grade sets the level cap used by both text and gauge: D and C 10, B 15, A 20, S 30.
		// Example: a B pet at level 6 fills 6 / 15 = 0.4 of the gauge.
		int	MaxLv = 0;
		if (data.tableData.grade == DRPetData.DRGrade.DRGRADE_D ||
			data.tableData.grade == DRPetData.DRGrade.DRGRADE_C)
		{
			PetMaxLevel.text = "最高10级";
			MaxLv = 10;
		}
		else if (data.tableData.grade == DRPetData.DRGrade.DRGRADE_B)
		{
			PetMaxLevel.text = "最高15级";
			MaxLv = 15;
		}
		else if (data.tableData.grade == DRPetData.DRGrade.DRGRADE_A)
		{
			PetMaxLevel.text = "最高20级";
			MaxLv = 20;
		}
		else if (data.tableData.grade == DRPetData.DRGrade.DRGRADE_S)
		{
			PetMaxLevel.text = "最高30级";
			MaxLv = 30;
		}
		LevleGage.fillAmount = (float)data.tableData.level / (float)MaxLv;
		
		PetName.text = data.tableData.name;
		
		PetSkillDesc1.text = data.tableData.upg_desc1;

		if (data.state == StoragePet.PetState.Sell)
		{
			DirectButControl.DirectButSetting(data);
		}
		
		// Same held rules as OnEnable, but the FX animation is not started here.
		if (petData.tableData.held_minlv == 0)
		{
			HeldEffect_Fx.SetActive(false);
			HeldEffect_Lock.SetActive(false);
		}
		else
		{
			if (petData.tableData.level < petData.tableData.held_minlv)
			{
				HeldEffect_Fx.SetActive(true);
				HeldEffect_Lock.SetActive(true);
			}
			else
			{
				if (petData.state == StoragePet.PetState.Equip ||
					petData.state == StoragePet.PetState.Have)
				{
					if (petData.tableData.level >= petData.tableData.held_minlv)
					{
						HeldEffect_Fx.SetActive(true);
						HeldEffect_Lock.SetActive(false);
					}
				}
			}
		}
	}
	
	public void SettingGrade(DRPetData.DRGrade grade)
	{
		switch(grade)
		{
		case DRPetData.DRGrade.DRGRADE_D:
			Grade.spriteName = "Img_class_d";
			break;
		case DRPetData.DRGrade.DRGRADE_C:
			Grade.spriteName = "Img_class_c";
			break;
		case DRPetData.DRGrade.DRGRADE_B:
			Grade.spriteName = "Img_class_b";
			break;
		case DRPetData.DRGrade.DRGRADE_A:
			Grade.spriteName = "Img_class_a";
			break;
		case DRPetData.DRGrade.DRGRADE_S:
			Grade.spriteName = "Img_class_s";
			break;
		}
	}
	
	public void RefreshItem()
	{
		Debug.Log("Pet   RefreshItem() ");
		Debug.Log("Pet   petData.isInfoChange==" + petData.isInfoChange);
		Debug.Log("\tpetData.state==" + petData.state);
		Debug.Log("\tDRDataStorageMgr.instance.GetEquipItemInfo().m_iPetIndex==" + DRDataStorageMgr.instance.GetEquipItemInfo().m_iPetIndex);
		Debug.Log("\tpetData.petIndex==" + petData.petIndex);

		// An Equip pet with no pending change is moved to Have and flagged, so it redraws as
		// unequipped; the flag is cleared before SettingItem, so later calls skip the redraw
		// unless something sets it again.
		if (!petData.isInfoChange && petData.state == StoragePet.PetState.Equip)
		{
			petData.isInfoChange = true;
			petData.state = StoragePet.PetState.Have;
		}
		
		if (petData.isInfoChange)
		{
			petData.isInfoChange = false;
			SettingItem(petData);
		}
	}
	
	/// <summary>
	/// Only an equipped pet reacts: effects on the model's first child are cleared, the first
	/// emotion plays once, and idle is queued after it.
	/// </summary>
	public void	EquipPetAnimation()
	{
		if (petData.state == StoragePet.PetState.Equip)
		{
			DRPetAnimationSystem	state = ModelObj.transform.GetChild(0).GetComponent<DRPetAnimationSystem>();
			DRAnimationEvent		Event = ModelObj.transform.GetChild(0).GetComponent<DRAnimationEvent>();
			Event.AllRemoveEffects();
			state.PlayAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_EMOTION1, false, false, 0);
			state.PlayQueueAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_IDLE, false);
		}
	}
}
