/*
 * Shows one day slot in the attendance grid. ChangeState toggles its check mark and effect, and
 * DailyCountSetting draws its day number from digit sprites and shows the row's icon and
 * description.
 */
using UnityEngine;

public class AttendanceRewardListItem : MonoBehaviour 
{
	

	public enum RewardState
	{
		None = 0,
		NotReward,
		AlreadyReward,
		TodayReward,
	}
	public RewardItemAtlas TodayRewardImg;
	public UILabel TodayRewardLabel;
	public GameObject RewardFX;
	public GameObject RewardCheck;

	public UISprite Number1;
	public UISprite Number10;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// 보상 리스트 상태 변경
	/// </summary>
	public void ChangeState(RewardState state)
	{
		// Today's slot shows both the check and the effect; None leaves both as they are.
		switch(state)
		{
		case RewardState.AlreadyReward:
			this.RewardFX.SetActive(false);
			this.RewardCheck.SetActive(true);
			break;
		case RewardState.NotReward:
			this.RewardFX.SetActive(false);
			this.RewardCheck.SetActive(false);
			break;
		case RewardState.TodayReward:
			this.RewardCheck.SetActive(true);
			this.RewardFX.SetActive(true);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// 보상 리스트
	/// </summary>
	public void DailyCountSetting(int count, DRAttendanceRewardData data)
	{
		// Days under 10 use the ones sprite alone with the tens sprite hidden. For two digits, 23
		// splits into tens 2 and ones 3, and each digit picks its own Img_ShopNum sprite; callers
		// pass at most 28, so the tens digit is 1 or 2.
		if(count < 10)
		{
			this.Number10.gameObject.SetActive(false);
			this.Number1.gameObject.SetActive(true);

			this.Number1.spriteName = string.Format("Img_ShopNum_{0}", count);
		}
		else
		{
			int Number1_index = count %10;
			int Number10_index = (int)(count/10);

			this.Number10.spriteName = string.Format("Img_ShopNum_{0}", Number10_index);
			this.Number1.spriteName = string.Format("Img_ShopNum_{0}", Number1_index);
		}

		TodayRewardImg.SetRewardImg(data.Reward_type, data.Icon_rsc);

		TodayRewardLabel.text = data.Daily_desc;

		

	}
}
