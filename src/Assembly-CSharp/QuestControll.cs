/*
 * Builds and runs a quest popup with three tabs of list items (achievement, daily, event), which
 * Start fills once from the quest data held by DRDataStorageMgr. Each item's reward button is
 * routed back to RewardButtonClick, which sends a reward request chosen by quest kind.
 * AcceptNextQuest then updates the selected item's state and calls ItemRefresh. ItemRefresh
 * refreshes every item, updates the per-tab badge counts and calls paixu, which reorders the
 * achievement or daily tab depending on the last of those two tabs chosen. Open and Close run
 * coroutines that play resolution-specific animations while the colliders on three UI cameras are
 * briefly enabled, and CheckEventOver sets the flag the tab switchers read to hide the event tab.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class QuestControll : MonoBehaviour {
	/// <summary>
	/// The animation.
	/// </summary>
	public Animation animation;
	public GameObject Quest_ChildObj;

	public GameObject BlackBGSprite;

	public GameObject QuestPanel;

	public UIDraggablePanel ListPanel;
	
	public GameObject DailyQuest_OnBtnObj;
	public GameObject DailyQuest_OffBtnObj;
	public GameObject AchievementQuest_OnBtnObj;
	public GameObject AchievementQuest_OffBtnObj;

	public GameObject EventQuest_OnBtn_Obj;
	public GameObject EventQuest_OffBtn_Obj;
	public GameObject EveneQuestParentObject;

	public GameObject RewardGetAllBtnObj;
	public UILabel  BottomLabel;
	/// <summary>
	/// The achievement list object.
	/// </summary>
	public GameObject AchievementListObject;

	/// <summary>
	/// The daily list object.
	/// </summary>
	public GameObject DailyListObject;

	/// <summary>
	/// The event list object.
	/// </summary>
	public GameObject EventListObject;

	/// <summary>
	/// The daily quest count box.
	/// </summary>
	public GameObject DailyQuestCountBox;

	/// <summary>
	/// The achievement quest count box.
	/// </summary>
	public GameObject AchievementQuestCountBox;
	
	/// <summary>
	/// The event quest count box.
	/// </summary>
	public GameObject EventQuestCountBox;

	/// <summary>
	/// The daily quest count label.
	/// </summary>
	public UILabel DailyQuestCountLabel;

	/// <summary>
	/// The achievement quest count label.
	/// </summary>
	public UILabel AchievementQuestCountLabel;

	/// <summary>
	/// The event quest count label.
	/// </summary>
	public UILabel EventQuestCountLabel;

	/// <summary>
	/// Set by RewardButtonClick from the clicked item; AcceptNextQuest and RewardWindowOpen read
	/// it, so they need a prior click or it is still null.
	/// </summary>
	public QuestListItem CurrentSelectQuestListItem;

	public QuestRewardControl QuestgRewardScript;

	/// <summary>
	/// 보상 받을 퀘스트가 있을 때 메인 화면에 표시
	/// </summary>
	public GameObject QuestAlertObj;

	/// <summary>
	/// Keyed by each quest info's Index; Dictionary.Add throws if two infos share an Index, which
	/// would stop Start partway through building the lists.
	/// </summary>
	private Dictionary<int,QuestListItem> AchievementDictionary;
	private Dictionary<int,QuestListItem> DailyDictionary;
	private Dictionary<int,QuestListItem> EventDictionary;


	/// <summary>
	/// Horizontal spacing between list items in local units: the item at slot n sits at x = n *
	/// 192, so slot 2 is at x = 384.
	/// </summary>
	private int ListItemGap = 192;
	/// <summary>
	/// Written by CheckEventOver; when true, ChangeDaily and ChangeAchievement hide the whole event
	/// tab parent instead of showing its off button.
	/// </summary>
	private bool isCheckEventOver;
	/// <summary>
	/// True after ChangeDaily and false after ChangeAchievement; ChangeEvent leaves it alone, so
	/// paixu keeps sorting whichever of daily or achievement was chosen last.
	/// </summary>
	private bool isCheckEventDaily;

	//Start Script
	void Start () {
		// The dictionaries are created here, so ItemRefresh returns early if it is called before
		// Start has run.
		AchievementDictionary = new Dictionary<int, QuestListItem>();
		DailyDictionary = new Dictionary<int, QuestListItem>();
		EventDictionary = new Dictionary<int, QuestListItem>();

		if (DRDataStorageMgr.instance.questData.AchievementQuestDictionary != null) {
			int index = 0;	//포지션 증가
			foreach(var info in DRDataStorageMgr.instance.questData.AchievementQuestDictionary.Values)
			{
				GameObject listItem = NGUITools.AddChild(AchievementListObject, Quest_ChildObj);
				// The numeric suffix is the item's enumeration position; paixu later finds items
				// with FindChild by this same name, so the name must not change.
				listItem.name = "Quest_Child(Clone)" + index;
				QuestListItem questlistItem =  listItem.GetComponent<QuestListItem>() as QuestListItem;
				// Items are laid out along x and rotated 90 degrees about z; paixu only rewrites
				// the x position and keeps y = 0 and z = -15.
				listItem.transform.localPosition = new Vector3(index*ListItemGap, 0,-15);
				listItem.transform.localEulerAngles = new Vector3(0, 0,90);

				Debug.Log("AchievementQuestDictionary  info.Index "+info.Index);
				Debug.Log("AchievementQuestDictionary  info.QuestState "+info.QuestState);
				Debug.Log("AchievementQuestDictionary  info.QuestCount "+info.QuestCount);

					// A result of 0 restores a finished state before DataSetting, forcing
					// QuestState to 1 and clearing RewardGet so the item is not shown as claimable
					// again.
					if(DRDataStorageMgr.instance.questData.GetPacketDataLoadEnd(info.Index) == 0)
					{
						info.QuestState = 1;							//넥스트 퀘스트를 받았다
						info.RewardGet = false;
					}
				questlistItem.DataSetting(info);
				questlistItem.BtnMessage.target = this.gameObject;
				// UIButtonMessage calls RewardButtonClick on this object by name, passing the
				// clicked item's GameObject.
				questlistItem.BtnMessage.functionName = "RewardButtonClick";
				AchievementDictionary.Add(info.Index,questlistItem);
				index++;
			}			
		}

		if (DRDataStorageMgr.instance.questData.DailyQuestDictionary != null) {
			int index = 0;
			foreach(var info in DRDataStorageMgr.instance.questData.DailyQuestDictionary.Values)
			{
				GameObject listItem = NGUITools.AddChild(DailyListObject, Quest_ChildObj);
				listItem.name = "Quest_Child(Clone)" + index;
				QuestListItem questlistItem =  listItem.GetComponent<QuestListItem>() as QuestListItem;
				listItem.transform.localPosition = new Vector3(index*ListItemGap, 0,-15);
				listItem.transform.localEulerAngles = new Vector3(0, 0,90);
				Debug.Log("DailyQuestDictionary  info.Index "+info.Index);
				Debug.Log("DailyQuestDictionary  info.QuestState "+info.QuestState);
				Debug.Log("DailyQuestDictionary  info.QuestCount "+info.QuestCount);

				// Same restore step as the achievement loop, but it uses the daily lookup; event
				// quests get no such step.
				if(DRDataStorageMgr.instance.questData.GetPacketDataLoadEndDaily(info.Index) == 0)
				{
					info.QuestState = (int) 1;
					info.RewardGet = false;
				}
				questlistItem.DataSetting(info);
				questlistItem.BtnMessage.target = this.gameObject;
				questlistItem.BtnMessage.functionName = "RewardButtonClick";
				Debug.Log("DailyQuestDictionary  info.Index "+info.Index);
				DailyDictionary.Add(info.Index,questlistItem);
				index++;
			}				
		}

		if (DRDataStorageMgr.instance.questData.EventQuestDictionary != null) {
			int index = 0;
			foreach (var info in DRDataStorageMgr.instance.questData.EventQuestDictionary.Values) {
				GameObject listItem = NGUITools.AddChild(EventListObject, Quest_ChildObj);
				listItem.name = "Quest_Child(Clone)" + index;
				QuestListItem questlistItem =  listItem.GetComponent<QuestListItem>() as QuestListItem;
				listItem.transform.localPosition = new Vector3(index*ListItemGap, 0,-15);
				listItem.transform.localEulerAngles = new Vector3(0, 0,90);
				questlistItem.DataSetting(info);
				questlistItem.BtnMessage.target = this.gameObject;
				questlistItem.BtnMessage.functionName = "RewardButtonClick";
				EventDictionary.Add(info.Index,questlistItem);
				index++;
			}				
		}
		// The first refresh fills the badge counts and runs the first sort.
		ItemRefresh();
	}

	/// <summary>
	/// Makes two passes over the quest data of the selected tab: the first pass places items whose
	/// RewardGet is true at slots 0, 1, ..., and the second places the rest after them. For
	/// example, RewardGet values [false, true, false] put item 1 at x 0, item 0 at x 192 and item 2
	/// at x 384.
	/// </summary>
	public void paixu()
	{

			if (!isCheckEventDaily) {
				if (AchievementDictionary != null && DRDataStorageMgr.instance.questData.AchievementQuestDictionary != null) {
					int achievmentIndex1 = 0;		
					int postion = 0;
					
					foreach (var obj1 in DRDataStorageMgr.instance.questData.AchievementQuestDictionary.Values) {
						if (obj1.RewardGet) {								//받은거

							// If any item named for this position is missing, the method returns
							// at once, which leaves the earlier items moved and skips the list
							// reactivation below.
							if (!AchievementListObject.transform.FindChild ("Quest_Child(Clone)" + achievmentIndex1)) {	//아이템 없으면 return
								return;
							}
														
							GameObject listItem = AchievementListObject.transform.FindChild("Quest_Child(Clone)" + achievmentIndex1).gameObject;	//인덱스에 맞는 아이템
					
							listItem.transform.localPosition = new Vector3 (postion * ListItemGap, 0, -15);
							postion += 1;
						}
						achievmentIndex1 += 1;
					}
					// Only the lookup counter restarts; postion carries over so the items not yet
					// claimed follow the claimed ones.
					achievmentIndex1 = 0;
					foreach (var obj2 in DRDataStorageMgr.instance.questData.AchievementQuestDictionary.Values) {
						if (!obj2.RewardGet) {							//안받은거
							if (!AchievementListObject.transform.FindChild ("Quest_Child(Clone)" + achievmentIndex1)) {
								return;
							}
											
							GameObject listItem1 = AchievementListObject.transform.FindChild("Quest_Child(Clone)" + achievmentIndex1).gameObject;
						
						listItem1.transform.localPosition = new Vector3 (postion * ListItemGap, 0, -15);
						postion += 1;
					}
					achievmentIndex1 += 1;
				}
			}
		
		// Turning the list object off and on again comes only after both passes finish.
		AchievementListObject.SetActive (false);
		AchievementListObject.SetActive (true);
			} 
			else {
				// Same two-pass placement as the achievement branch, applied to the daily list and
				// the daily quest data.
				if(DailyDictionary != null && DRDataStorageMgr.instance.questData.DailyQuestDictionary != null)
				{
					int dailyIndex = 0;
					int postion = 0;

					foreach(var obj1 in DRDataStorageMgr.instance.questData.DailyQuestDictionary.Values)
					{
						if(obj1.RewardGet)
					{//받은거
						if (!DailyListObject.transform.FindChild ("Quest_Child(Clone)" + dailyIndex)) {
							return;
						}
							GameObject listItem = DailyListObject.transform.FindChild("Quest_Child(Clone)" + dailyIndex).gameObject;
							listItem.transform.localPosition = new Vector3(postion * ListItemGap, 0,-15);
							postion += 1;
						}
						dailyIndex += 1;
					}
					dailyIndex = 0;	
					foreach(var obj2 in DRDataStorageMgr.instance.questData.DailyQuestDictionary.Values)
					{
						if(!obj2.RewardGet)
					{					//안받은거
						if (!DailyListObject.transform.FindChild ("Quest_Child(Clone)" + dailyIndex)) {
							return;
						}
							GameObject listItem = DailyListObject.transform.FindChild("Quest_Child(Clone)" + dailyIndex).gameObject;
							listItem.transform.localPosition = new Vector3(postion * ListItemGap, 0,-15);
							postion += 1;
						}
						dailyIndex += 1;
					}
				}
				DailyListObject.SetActive(false);
				DailyListObject.SetActive(true);
			}
	}

	public void ChangeDaily()
	{
		// Marks daily as the tab for paixu to sort and resets the scroll panel.
		isCheckEventDaily = true;
		DailyQuest_OnBtnObj.SetActive(true);
		DailyQuest_OffBtnObj.SetActive(false);
		AchievementQuest_OffBtnObj.SetActive(true);
		AchievementQuest_OnBtnObj.SetActive(false);
		// The event tab button is shown in its off state only while an event is still running,
		// according to the last CheckEventOver call.
		if (isCheckEventOver) {
			EveneQuestParentObject.SetActive (false);
		} 
		else {
			EveneQuestParentObject.SetActive (true);
			EventQuest_OffBtn_Obj.SetActive(true);
			EventQuest_OnBtn_Obj.SetActive(false);
		}
		RewardGetAllBtnObj.SetActive(false);
		DailyListObject.SetActive(true);
		AchievementListObject.SetActive(false);
		EventListObject.SetActive(false);
		// Footer text for the daily tab; each tab switcher writes its own text here.
		BottomLabel.text = "日常任务每日12点更新.";
		ListPanel.ResetPosition();
	}
	
	public void ChangeAchievement()
	{
		// Switches paixu back to the achievement list; unlike the other two switchers, it does not
		// call ListPanel.ResetPosition.
		isCheckEventDaily = false;
		DailyQuest_OffBtnObj.SetActive(true);
		DailyQuest_OnBtnObj.SetActive(false);
		AchievementQuest_OnBtnObj.SetActive(true);
		AchievementQuest_OffBtnObj.SetActive(false);
		if (isCheckEventOver) {
			EveneQuestParentObject.SetActive (false);
		} 
		else {
			EveneQuestParentObject.SetActive (true);
			EventQuest_OffBtn_Obj.SetActive(true);
			EventQuest_OnBtn_Obj.SetActive(false);
		}
		RewardGetAllBtnObj.SetActive(false);
		AchievementListObject.SetActive(true);
		DailyListObject.SetActive(false);		
		EventListObject.SetActive(false);
		BottomLabel.text = "完成任务可以获得丰厚奖励.";
	}

	public void ChangeEvent()
	{
		// Turns on the event tab parent regardless of isCheckEventOver.
		EveneQuestParentObject.SetActive(true);
		DailyQuest_OffBtnObj.SetActive(true);
		DailyQuest_OnBtnObj.SetActive(false);
		AchievementQuest_OffBtnObj.SetActive(true);
		AchievementQuest_OnBtnObj.SetActive(false);
		EventQuest_OnBtn_Obj.SetActive(true);
		EventQuest_OffBtn_Obj.SetActive(false);
		RewardGetAllBtnObj.SetActive(false);
		EventListObject.SetActive(true);
		AchievementListObject.SetActive(false);
		DailyListObject.SetActive(false);
		BottomLabel.text = "事件任务.";
		ListPanel.ResetPosition();
	}
	/// <summary>
	/// Open this instance.
	/// </summary>
	public void Open()
	{
		// The object is activated first because Unity cannot start a coroutine on an inactive
		// GameObject.
		this.gameObject.SetActive(true);
		this.StartCoroutine("OpenPopUp");
	
	}
	
	/// <summary>
	/// Close this instance.
	/// </summary>
	public void Close()
	{
		// Skipping inactive objects avoids starting a coroutine Unity would refuse; closing an
		// already closed popup does nothing.
		if(this.gameObject.gameObject.activeInHierarchy)
		{
			this.StartCoroutine("ClosePopUp");
		}
	}
	
	/// <summary>
	/// Opens the popup.
	/// </summary>
	/// <returns>The pop up.</returns>
	IEnumerator OpenPopUp()
	{
		BlackBGSprite.SetActive(true);		
		// The colliders on the three cameras stay enabled for the 0.3 second wait while the open
		// animation plays, and are then switched off.
		DRMainUIStateMgr.instance.View_Camera.collider.enabled = true;
		DRMainUIStateMgr.instance.MainUI_Camera.collider.enabled = true;
		DRMainUIStateMgr.instance.UpgradeUI_Camera.collider.enabled = true;		
		
		// Picks the clip for the screen ratio: 4:3 and 5:4 have their own clips, and every other
		// resolution uses the default one.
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
	
	/// <summary>
	/// Closes the popup.
	/// </summary>
	/// <returns>The pop up.</returns>
	IEnumerator ClosePopUp()
	{	
		// Colliders are on for 0.1 seconds during the close animation, then the popup waits
		// another 0.5 seconds before it hides the background and itself.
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
		
		yield return new WaitForSeconds(0.5f);
		
		BlackBGSprite.SetActive(false);
		// Deactivating this object is the last step, so it ends the coroutine it was running.
		this.gameObject.SetActive(false);
	}
	
	public void RewardButtonClick(GameObject obj)
	{
		CurrentSelectQuestListItem = obj.GetComponent<QuestListItem>() as QuestListItem;
		if (CurrentSelectQuestListItem == null)
			return;

		// Only items in the reward-ready state send a request; a click in any other state is
		// ignored.
		if (CurrentSelectQuestListItem.CurrentQuestState != QuestListItem.QuestState.QuestRewrdGet)
			return;


		// The loading panel and its close button are shown before the request is sent.
		DRClickOpenMission.instance.Loading_Circle_Panel.SetActive (true);
		DRClickOpenMission.instance.Loading_Circle_Panel.transform.FindChild ("Btn_Close").gameObject.SetActive (true);
		// The quest kind string picks the packet: daily sends the item Index plus its
		// DailyQuestSlot, event sends only the Index, and achievement sends the table row's index.
		if (CurrentSelectQuestListItem.thisObjectInfo.TableData.quest_kindType == "D")      //daily
		{
			DRNetworkMgr.instance.SEND_PACKET_CG_SYSTEM_QUEST_DAILY_REWARD_SYN(CurrentSelectQuestListItem.thisObjectInfo.Index ,CurrentSelectQuestListItem.thisObjectInfo.DailyQuestSlot);
		}
		else if(CurrentSelectQuestListItem.thisObjectInfo.TableData.quest_kindType == "E")			//event
		{
			DRNetworkMgr.instance.SEND_PACKET_CG_SYSTEM_QUEST_EVENT_REWARD_SYN(CurrentSelectQuestListItem.thisObjectInfo.Index);
		}
		else if(CurrentSelectQuestListItem.thisObjectInfo.TableData.quest_kindType == "A")			//achievement
		{
			
			DRNetworkMgr.instance.SEND_PACKET_CG_SYSTEM_QUEST_REWARD_SYN(CurrentSelectQuestListItem.thisObjectInfo.TableData.index);
		}
	}

	/// <summary>
	/// Works on the item chosen by the last RewardButtonClick and takes one of three paths: daily
	/// quests are marked done and saved under the daily key; an achievement with Next_index 0 is
	/// marked done and saved; otherwise, if the achievement table holds Next_index, that next quest
	/// is saved and accepted. If none of these match, only the refresh runs.
	/// </summary>
	public void AcceptNextQuest()
	{
		Debug.Log("AcceptNextQuest  CurrentSelectQuestListItem.thisObjectInfo.TableData.index "+CurrentSelectQuestListItem.thisObjectInfo.TableData.index);
		if(CurrentSelectQuestListItem.thisObjectInfo.TableData.quest_kindType == "D")            //daily
		{
			CurrentSelectQuestListItem.thisObjectInfo.QuestState = 1;
			CurrentSelectQuestListItem.thisObjectInfo.RewardGet = false;
			// The reward window's data is set through the QuestSystem reached via
			// DRMainUIStateMgr, not through this object's own QuestgRewardScript field.
			DRMainUIStateMgr.instance.QuestSystem.QuestgRewardScript.RewardDataSetting(CurrentSelectQuestListItem.thisObjectInfo);
			CurrentSelectQuestListItem.UIChange(QuestListItem.QuestState.QuestDone);
			DRDataStorageMgr.instance.questData.SetPacketDataSaveEndDaily(CurrentSelectQuestListItem.thisObjectInfo.TableData.index);
		}
		else if (CurrentSelectQuestListItem.thisObjectInfo.TableData.Next_index == 0) {
			Debug.Log("Next_index  CurrentSelectQuestListItem.thisObjectInfo.TableData.Next_index "+CurrentSelectQuestListItem.thisObjectInfo.TableData.Next_index);
			CurrentSelectQuestListItem.thisObjectInfo.QuestState = 1;
			CurrentSelectQuestListItem.thisObjectInfo.RewardGet = false;
			CurrentSelectQuestListItem.UIChange(QuestListItem.QuestState.QuestDone);
			DRDataStorageMgr.instance.questData.SetPacketDataSaveEnd(CurrentSelectQuestListItem.thisObjectInfo.TableData.index);
		}
		else if(DRGameMgr.instance.QuestAchievementTable.ContainsKey(CurrentSelectQuestListItem.thisObjectInfo.TableData.Next_index))
		{
			Debug.Log("Next_index  CurrentSelectQuestListItem.thisObjectInfo.TableData.Next_index "+CurrentSelectQuestListItem.thisObjectInfo.TableData.Next_index);
			DRDataStorageMgr.instance.questData.SetPacketDataSave(CurrentSelectQuestListItem.thisObjectInfo.TableData.Next_index);
			DRDataStorageMgr.instance.questData.NextAchievementQuestAccept(CurrentSelectQuestListItem.thisObjectInfo.TableData.Next_index);
		}
		ItemRefresh();
	}
	
	/// <summary>
	/// Calls Refresh on every item and counts those left in the reward-ready state in each tab; a
	/// count of 0 hides that tab's badge and label, and any higher count shows it as text. It ends
	/// with paixu, so the visible order follows the new RewardGet values.
	/// </summary>
	public void ItemRefresh()
	{
		if(AchievementDictionary == null)
			return;
		if(DailyDictionary == null)
			return;

		int achievementCount = 0;
		foreach(QuestListItem achievementItem in AchievementDictionary.Values)
		{
			achievementItem.Refresh();
			if (achievementItem.CurrentQuestState == QuestListItem.QuestState.QuestRewrdGet) {
				achievementCount += 1;
			}
		}
		int dailyCount = 0;
		foreach(QuestListItem dailyItem in DailyDictionary.Values)
		{
			dailyItem.Refresh();
			if(dailyItem.CurrentQuestState == QuestListItem.QuestState.QuestRewrdGet)
			{
				dailyCount += 1;
			}
		}
		int evetCount = 0;
		foreach(QuestListItem eventItem in EventDictionary.Values)
		{
			eventItem.Refresh();
			if(eventItem.CurrentQuestState == QuestListItem.QuestState.QuestRewrdGet)
			{
				evetCount += 1;
			}
		}

		if(dailyCount < 1)
		{
			DailyQuestCountBox.SetActive(false);
			DailyQuestCountLabel.gameObject.SetActive(false);
		}
		else
		{
			DailyQuestCountBox.SetActive(true);
			DailyQuestCountLabel.gameObject.SetActive(true);
			DailyQuestCountLabel.text = dailyCount.ToString();
		}

		if(achievementCount < 1)
		{
			AchievementQuestCountBox.SetActive(false);
			AchievementQuestCountLabel.gameObject.SetActive(false);
		}
		else
		{
			AchievementQuestCountBox.SetActive(true);
			AchievementQuestCountLabel.gameObject.SetActive(true);
			AchievementQuestCountLabel.text = achievementCount.ToString();
		}
		
		if(evetCount < 1)
		{
			EventQuestCountBox.SetActive(false);
			EventQuestCountLabel.gameObject.SetActive(false);
		}
		else
		{
			EventQuestCountBox.SetActive(true);
			EventQuestCountLabel.gameObject.SetActive(true);
			EventQuestCountLabel.text = evetCount.ToString();
		}

		paixu ();


	}

	public void QuestRefresh()
	{
		ItemRefresh();
	}

	public void RewardWindowOpen()
	{
		QuestgRewardScript.RewardDataSetting(CurrentSelectQuestListItem.thisObjectInfo);
		QuestgRewardScript.Open();
	}

	public void QuestAlertCheck()
	{
		// The main-screen alert is shown exactly when the quest data reports at least one
		// completed quest.
		QuestAlertObj.SetActive(DRDataStorageMgr.instance.questData.CheckHaveCompleteQuest());
	}

	/// <summary>
	/// Sets isCheckEventOver and returns its opposite. With no event dictionary, or an empty one,
	/// the event is treated as over. Otherwise only the first event quest decides: its End_Day
	/// minus (now plus the storage time gap) is tested, so an end one hour ahead gives a positive
	/// gap and a return of true.
	/// </summary>
	public bool CheckEventOver()
	{
		if (DRDataStorageMgr.instance.questData.EventQuestDictionary == null) {
			isCheckEventOver = true;
			return false;
		}
		var objList = DRDataStorageMgr.instance.questData.EventQuestDictionary;
		foreach (var obj in objList.Values) {
			DateTime endDay = obj.End_Day;
			TimeSpan gap;
			// The server time gap is added to the local clock so the end date is compared against
			// adjusted time rather than raw device time.
			gap = endDay - (DateTime.Now.Add(DRDataStorageMgr.instance.GetTimeGap()));
			if (gap.Ticks < 0) {


			isCheckEventOver = true;
				return false;
			} else {
			isCheckEventOver = false;
				return true;
			}
		}
		isCheckEventOver = true;
		return false;
	}

	public void DisAbleEventQuest()
	{
		// Hides only the event tab parent; the event list and its badge keep their state.
		EveneQuestParentObject.SetActive (false);
	}
}
