/*
 * Drives a quest reward popup. RewardDataSetting fills the label and picks one of three icon
 * sprites from the quest's reward type. Open plays a show animation chosen by resolution. Close
 * plays the matching hide animation, refreshes the quest system and deactivates the object.
 * SetRewardPet sets a flag that makes the next close open the pet roulette popup, and
 * ResetPetRewardInfo clears it. Both coroutines enable the three UI camera colliders and turn them
 * off again after their wait.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class QuestRewardControl : MonoBehaviour {

	public Animation animation;

	public GameObject BlackBGSprite;
	
	public UISprite DefaultRewardType;
	public UISprite Booster_Relic;
	public UISprite Character;

	public UILabel RewardLabel;
	public UILabel MaxRewardLabel;	


	/// <summary>
	/// Set by SetRewardPet. Cleared by ResetPetRewardInfo, or by ClosePopUp once it has opened the
	/// pet roulette.
	/// </summary>
	bool isPetReward;
	int petId;
	bool petUpgrade;

	public void SetRewardPet(int PetId, bool isUpgrade ){
		petId       = PetId;
		petUpgrade  = isUpgrade;
		isPetReward = true;
	}

	public void Open(){				
		this.gameObject.SetActive (true);
		// Started by name so that Close can stop it with the string overload of StopCoroutine.
		StartCoroutine ("OpenPopUp");
	}

	public void Close(){
		// Stopping both coroutines before restarting the close means a Close during the open wait
		// abandons OpenPopUp. A repeated Close restarts the hide sequence instead of running two
		// at once.
		StopCoroutine ("OpenPopUp");
		StopCoroutine ("ClosePopUp");
		StartCoroutine ("ClosePopUp");
	}
	
	IEnumerator OpenPopUp(){
		BlackBGSprite.SetActive (true);
		DRMainUIStateMgr.instance.View_Camera.collider.enabled 		= true;
		DRMainUIStateMgr.instance.MainUI_Camera.collider.enabled 		= true;
		DRMainUIStateMgr.instance.UpgradeUI_Camera.collider.enabled 	= true;
		
		// Chooses the clip that matches the current aspect ratio. Any resolution other than 4:3
		// and 5:4 uses the base clip.
		switch(DRGameMgr.instance.CurResolution){
			case DRGameMgr.eResolution.R4_3:
				animation.Play("Rank_ON_4-3");
				break;
			case DRGameMgr.eResolution.R5_4:
				animation.Play("Rank_ON_5-4");
				break;
			default:
				animation.Play ("Rank_ON");
				break;
		}
		DRMainSFXMgr.instance.PlayMainSFX (DRMainSFXMgr.instance.dr_sfx_ui_open, true);
		// The colliders stay enabled for these 0.3 seconds, then all three are switched off.
		yield return new WaitForSeconds (0.3f);
		DRMainUIStateMgr.instance.View_Camera.collider.enabled 	 	= false;
		DRMainUIStateMgr.instance.MainUI_Camera.collider.enabled 	= false;
		DRMainUIStateMgr.instance.UpgradeUI_Camera.collider.enabled = false;
	}
	
	IEnumerator ClosePopUp(){
		DRMainUIStateMgr.instance.View_Camera.collider.enabled 		= true;
		DRMainUIStateMgr.instance.MainUI_Camera.collider.enabled 		= true;
		DRMainUIStateMgr.instance.UpgradeUI_Camera.collider.enabled 	= true;

		DRMainSFXMgr.instance.PlayMainSFX (DRMainSFXMgr.instance.dr_sfx_ui_close, true);

		switch(DRGameMgr.instance.CurResolution){
			case DRGameMgr.eResolution.R4_3:
				animation.Play("Rank_OFF_4-3");
				break;
			case DRGameMgr.eResolution.R5_4:
				animation.Play("Rank_OFF_5-4");
				break;
			default:
				animation.Play ("Rank_OFF");
				break;
		}
		// The hide sequence waits only 0.1 seconds before resetting the colliders and tearing the
		// popup down.
		yield return new WaitForSeconds (0.1f);
		DRMainUIStateMgr.instance.View_Camera.collider.enabled 	 	= false;
		DRMainUIStateMgr.instance.MainUI_Camera.collider.enabled 	= false;
		DRMainUIStateMgr.instance.UpgradeUI_Camera.collider.enabled = false;
		DRMainUIStateMgr.instance.QuestSystem.QuestRefresh ();
		// The flag is cleared before the roulette opens, so the roulette fires only once per
		// SetRewardPet call.
		if(isPetReward){
			isPetReward = false;
			DRMainUIControl.instance.OpenPopUpPetRoulette ();
		}
		BlackBGSprite.SetActive (false);
		this.gameObject.SetActive (false);
	}

	public void ResetPetRewardInfo(){
		isPetReward = false;
		petId = 0;
		petUpgrade = false;
	}

	public void RewardDataSetting(QuestInfo info){
		// Hidden first because RewardNameSetting turns it back on only for pet, relic and
		// character rewards that are found in their tables.
		MaxRewardLabel.gameObject.SetActive (false);
				
		string rewardInfo = RewardNameSetting (info.TableData.Reward_Type, info.TableData.Func_v1, info.TableData.Func_v2);

		RewardLabel.text  = rewardInfo;
		
		RewatdSpriteSetting (info.TableData);		
	}

	/// <summary>
	/// Builds the label text from the reward type index. Types 0, 2, 3 and 5 look up value as a key
	/// in a table; the others format value as an amount. If the table is null, a fixed fallback
	/// text is used instead. If the table exists but lacks the key, or the index has no case (such
	/// as 9 or 10), the initial string.Empty is returned.
	/// </summary>
	public string RewardNameSetting(int index, int value, int value2){	
		string rewardName = string.Empty;
		
		// Example: index 0 with value 7 present in itemTableData and value2 3 yields that item's
		// name, a space, 3 and a unit suffix. Only the item case takes its count from value2.
		switch( index ){
			case 0:
				if(DRGameMgr.instance.itemTableData != null){
					DRItemData temp = null;					
					if(DRGameMgr.instance.itemTableData.ContainsKey(value)){
						DRGameMgr.instance.itemTableData.TryGetValue(value,out temp);
						rewardName = string.Format (temp.item_name + " " + value2 + "个");
					}
				}else{
					rewardName = string.Format ("游戏道具 " + value + "个");
				}
				break;
			case 1:
				rewardName = string.Format ("金币 " + value);
				break;
			case 2:
				if(DRGameMgr.instance.petTableData != null){
					DRPetData temp = null;					
					if(DRGameMgr.instance.petTableData.ContainsKey(value)){
						DRGameMgr.instance.petTableData.TryGetValue(value,out temp);
						rewardName = temp.name;
						MaxRewardLabel.gameObject.SetActive (true);
					}
				}else{
					rewardName = "获得宠物";
				}
				break;
			case 3:
				if(DRGameMgr.instance.relicTableData != null){
					DRRelicListData temp = null;					
					if(DRGameMgr.instance.relicTableData.ContainsKey(value)){
						DRGameMgr.instance.relicTableData.TryGetValue(value,out temp);							
						rewardName = temp.Name;
						MaxRewardLabel.gameObject.SetActive (true);
					}					
				}else{
					rewardName = string.Format("获得宝物");
				}
				break;
			case 4:
				rewardName = string.Format ("珠子 " + value + "个");
				break;
			case 5:
				if(DRGameMgr.instance.characterTableData != null){
					DRCharacterData temp = null;					
					if(DRGameMgr.instance.characterTableData.ContainsKey(value)){
						DRGameMgr.instance.characterTableData.TryGetValue(value,out temp);
						rewardName = temp.Name;
						MaxRewardLabel.gameObject.SetActive (true);
					}
				}else{
					rewardName = "获得较色";
				}
				break;
			case 6:				
				rewardName = string.Format ("头盔 " + value + "个");
				break;
			case 7:
				rewardName = string.Format("礼品积分 " + value + "点");
				break;
			case 8:				
				rewardName = string.Format ("宝物罐 " + value + "个");
				break;
			case 11:				
				rewardName = string.Format ("优惠券 " + value + "张");
				break;
		}				return rewardName;
		}
	/// <summary>
	/// Shows exactly one of the three sprites and sets its spriteName to iconRSC. Types 0 and 3 use
	/// Booster_Relic, type 5 uses Character, and types 1, 2, 4, 6, 7, 8 and 11 use
	/// DefaultRewardType. Any other type leaves all three sprites as the previous call set them.
	/// </summary>
	public void RewatdSpriteSetting(DRQuestInfoData data){
		switch( data.Reward_Type ){	
			case 0:
				DefaultRewardType.gameObject.SetActive (false);
				Booster_Relic.gameObject.SetActive (true);
				Character.gameObject.SetActive (false);
				Booster_Relic.spriteName = data.iconRSC;
				break;
			case 1:
				DefaultRewardType.gameObject.SetActive (true);
				Booster_Relic.gameObject.SetActive (false);
				Character.gameObject.SetActive (false);
				DefaultRewardType.spriteName = data.iconRSC;
				break;
			case 2:
				DefaultRewardType.gameObject.SetActive (true);
				Booster_Relic.gameObject.SetActive (false);
				Character.gameObject.SetActive (false);
				DefaultRewardType.spriteName = data.iconRSC;
				break;	
			case 3:
				DefaultRewardType.gameObject.SetActive (false);
				Booster_Relic.gameObject.SetActive (true);
				Character.gameObject.SetActive (false);
				Booster_Relic.spriteName = data.iconRSC;
				break;
			case 4:
				DefaultRewardType.gameObject.SetActive (true);
				Booster_Relic.gameObject.SetActive (false);
				Character.gameObject.SetActive (false);
				DefaultRewardType.spriteName = data.iconRSC;
				break;
			case 5:
				DefaultRewardType.gameObject.SetActive (false);
				Booster_Relic.gameObject.SetActive (false);
				Character.gameObject.SetActive (true);
				Character.spriteName = data.iconRSC;
				break;
			case 6:
				DefaultRewardType.gameObject.SetActive (true);
				Booster_Relic.gameObject.SetActive (false);
				Character.gameObject.SetActive (false);
				DefaultRewardType.spriteName = data.iconRSC;
				break;	
			case 7:
				DefaultRewardType.gameObject.SetActive (true);
				Booster_Relic.gameObject.SetActive (false);
				Character.gameObject.SetActive (false);
				DefaultRewardType.spriteName = data.iconRSC;
				break;
			case 8:
				DefaultRewardType.gameObject.SetActive (true);
				Booster_Relic.gameObject.SetActive (false);
				Character.gameObject.SetActive (false);
				DefaultRewardType.spriteName = data.iconRSC;
				break;
			case 11:
				DefaultRewardType.gameObject.SetActive (true);
				Booster_Relic.gameObject.SetActive (false);
				Character.gameObject.SetActive (false);
				DefaultRewardType.spriteName = data.iconRSC;
				break;
		}
	}
}
