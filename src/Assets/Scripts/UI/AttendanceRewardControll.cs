/*
 * Drives the attendance reward popup. SettingDailyCount marks each of the 28 day slots as claimed,
 * today's or upcoming, and fills today's icon and the labels. Open or CheckOpen plays the
 * resolution-specific opening animation, and Close plays the closing one. Closing first calls the
 * network manager's local attendance-reward update, then hides the popup 0.6 seconds later. A pet
 * reward recorded through SetRewardPet opens the pet roulette at the end of a close, unless the
 * popup was opened through CheckOpen, which leaves the pet flag set for a later close.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Work : 출석보상 컨트롤러
/// </summary>
public class AttendanceRewardControll : MonoBehaviour {

	/// <summary>
	/// Rows with Day_count up to this bound map to ListItem slot Day_count-1, so ListItem needs 28
	/// entries; rows past it feed the default reward label instead.
	/// </summary>
	const int MAX_DailyCount = 28;
	public Animation animation;
	public GameObject BlackBGSprite;
	public RewardItemAtlas TodayRewardImg;
	public RewardItemAtlas DefaultRewardImg;

	public UILabel TodayRewardLabel;
	public UILabel DefaultRewardLabel;

	public UILabel CountLimitLabel;

	public List<AttendanceRewardListItem> ListItem;

	private bool isPetReward;
	private int petId;
	private bool petUpgrade;

	/// <summary>
	/// Set only by CheckOpen and cleared by the next ClosePopUp; while it is set, closing skips the
	/// pet roulette and keeps isPetReward as it is.
	/// </summary>
	private bool isOnlyCheckOpen;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// 처음 한번 체크 오픈
	/// </summary>
	public void CheckOpen() {

		this.isOnlyCheckOpen = true;
		gameObject.SetActive(true);

		StartCoroutine("OpenPopUp");
	}

	/// <summary>
	/// 오픈
	/// </summary>
	public void Open() {
		gameObject.SetActive(true);

		StartCoroutine("OpenPopUp");
	}

	/// <summary>
	/// 닫기
	/// </summary>
	public void Close() {
		// A coroutine cannot start on an inactive GameObject, so closing an already hidden popup
		// does nothing.
		if(gameObject.activeInHierarchy)
			StartCoroutine("ClosePopUp");
	}

	/// <summary>
	/// Only records the pet; the roulette opens when ClosePopUp finishes on a popup that was not
	/// opened through CheckOpen.
	/// </summary>
	public void SetRewardPet(int PetId, bool isUpgrade)
	{
		this.petId = PetId;
		this.petUpgrade = isUpgrade;

		this.isPetReward = true;
	}

	public void ResetPetRewardInfo()
	{
		this.isPetReward = false;
		this.petId = 0;
		this.petUpgrade = false;
	}

	IEnumerator OpenPopUp()
	{
		BlackBGSprite.SetActive(true); 

		// The three cameras' colliders stay on while the open animation runs and are turned off
		// once the 0.3 second wait ends.
		DRMainUIStateMgr.instance.View_Camera.collider.enabled = true;
		DRMainUIStateMgr.instance.MainUI_Camera.collider.enabled = true;
		DRMainUIStateMgr.instance.UpgradeUI_Camera.collider.enabled = true;
		// 4:3 and 5:4 screens have their own clips; every other resolution uses the default clip.
		switch(DRGameMgr.instance.CurResolution)
		{
		case DRGameMgr.eResolution.R4_3:
			animation.Play("Rank_ON_4-3");
			break;
		case DRGameMgr.eResolution.R5_4:
			animation.Play("Rank_ON_5-4");
			break;
		default:
			animation.Play("Rank_ON");
			break;
		}
		DRMainSFXMgr.instance.PlayMainSFX(DRMainSFXMgr.instance.dr_sfx_ui_open, true);
		yield return new WaitForSeconds(0.3f);
		DRMainUIStateMgr.instance.View_Camera.collider.enabled = false;
		DRMainUIStateMgr.instance.MainUI_Camera.collider.enabled = false;
		DRMainUIStateMgr.instance.UpgradeUI_Camera.collider.enabled = false;
	}

	IEnumerator ClosePopUp()
	{

		//돈을 얻었다면 정보 갱신.
		DRNetworkMgr.instance.TakeAttendanceRewardLocally();
		
		// The local reward update above runs on every close, including closes of a popup opened
		// through CheckOpen.
		DRMainUIStateMgr.instance.View_Camera.collider.enabled = true;
		DRMainUIStateMgr.instance.MainUI_Camera.collider.enabled = true;
		DRMainUIStateMgr.instance.UpgradeUI_Camera.collider.enabled = true;
		DRMainSFXMgr.instance.PlayMainSFX(DRMainSFXMgr.instance.dr_sfx_ui_close, true);
		switch(DRGameMgr.instance.CurResolution)
		{
		case DRGameMgr.eResolution.R4_3:
			animation.Play("Rank_OFF_4-3");
			break;
		case DRGameMgr.eResolution.R5_4:
			animation.Play("Rank_OFF_5-4");
			break;
		default:
			animation.Play("Rank_OFF");
			break;
		}
		yield return new WaitForSeconds(0.1f);
		DRMainUIStateMgr.instance.View_Camera.collider.enabled = false;
		DRMainUIStateMgr.instance.MainUI_Camera.collider.enabled = false;
		DRMainUIStateMgr.instance.UpgradeUI_Camera.collider.enabled = false;

		// Together with the 0.1 second wait above, the popup stays visible 0.6 seconds after Close
		// so the closing clip can play before it is hidden.
		yield return new WaitForSeconds(0.5f);

		BlackBGSprite.SetActive(false); 

		gameObject.SetActive(false);

		//펫을 받아왔다면 바로 펫롤렛
		if (isOnlyCheckOpen == true) 
		{
			isOnlyCheckOpen = false;
		}
		else 
		{
			// The flag is cleared before the roulette opens so the same reward does not reopen it
			// on the next close; petId and petUpgrade keep their values.
			if(this.isPetReward == true)
			{
				this.isPetReward = false;

				DRMainUIControl.instance.OpenPopUpPetRoulette ();
			}

		}

	}

	/// <summary>
	/// 보상 State Count 셋팅 
	/// </summary>
	public void SettingDailyCount(int dailyCount)
	{		
		// Without the table nothing changes, and the slots keep their previous states.
		if(DRGameMgr.instance.AttendanceRewardTable == null)
			return;

		DRAttendanceRewardData tempCountLimit = null;

		DRAttendanceRewardData tempData = null;

		// Example with dailyCount 5: days 1 to 4 become AlreadyReward, day 5 becomes TodayReward
		// and is kept in tempData, and days 6 to 28 become NotReward; every slot then gets its
		// number, icon and description. For rows past day 28, the last one met is kept for the
		// default label.
		foreach (DRAttendanceRewardData data in DRGameMgr.instance.AttendanceRewardTable.Values) 
		{
			if(data.Day_count <= MAX_DailyCount)
			{
				//-- 이미 받은 보상인지 체크
				if(data.Day_count < dailyCount)
				{
					this.ListItem[data.Day_count-1].ChangeState(AttendanceRewardListItem.RewardState.AlreadyReward);
				}
				else if(data.Day_count == dailyCount)
				{
					this.ListItem[data.Day_count-1].ChangeState(AttendanceRewardListItem.RewardState.TodayReward);
					tempData = data;
				}
				else
				{
					this.ListItem[data.Day_count-1].ChangeState(AttendanceRewardListItem.RewardState.NotReward);
				}

					this.ListItem[data.Day_count-1].DailyCountSetting(data.Day_count, data);
			}
			else
			{
				tempCountLimit = data;
			}
		}

		// Past day 28 no row matches dailyCount, so tempData stays null; today's image and label
		// are hidden and the count-limit label is shown.
		if(dailyCount > MAX_DailyCount)
		{
			this.TodayRewardImg.gameObject.SetActive(false);
			this.TodayRewardLabel.gameObject.SetActive(false);

			this.CountLimitLabel.gameObject.SetActive(true);
		}
		else
		{
			this.TodayRewardImg.gameObject.SetActive(true);
			this.TodayRewardLabel.gameObject.SetActive(true);

			this.CountLimitLabel.gameObject.SetActive(false);
		}


		{
			// Today's image and both labels change only when a row matched dailyCount; otherwise
			// they keep their last content.
			if(tempData != null)
			{
				Debug.Log ("\ttempData.Reward_type==" + tempData.Reward_type);
				Debug.Log("\ttempData.Icon_rsc==" + tempData.Icon_rsc);
				TodayRewardImg.SetRewardImg(tempData.Reward_type, tempData.Icon_rsc);

				this.TodayRewardLabel.text = tempData.DailyGift_desc;
				this.DefaultRewardLabel.text = tempCountLimit.DailyGift_desc;
			}



		}
	}
}
