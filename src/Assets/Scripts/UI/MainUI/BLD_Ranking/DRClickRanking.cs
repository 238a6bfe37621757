/*
 * Builds and maintains the horizontal ranking list of the main UI: it fills a pool of up to 50
 * reusable row objects from the stored best-score page, fills the local player's own score board,
 * and switches each row's friend-send state from a cooldown. Start removes a stored preference,
 * hooks the invite drag callback, starts the ranking time check when weekly ranking data exists,
 * then calls ShowRankerPosition. ShowRankerPosition allocates the row pool and recreates
 * RankDictionary and InviteDictionary, so it must run before InitRankPos or InitInvitePos add rows
 * to them. Rows are named by service number, which is how SetSendTicketTime later finds a friend's
 * row. OnDisable stops every coroutine this component started, including profile image loads.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Common.Packet;
using Rotorz.Tile;


public partial class DRClickRanking : MonoBehaviour 
{
	#region NonStaticMem

	/// <summary>
	/// Size of the row pool and the loop bound in ShowRankerPosition and InitRankPos; entries past
	/// the first 50 never get a row, however long the score list is.
	/// </summary>
	private const int Max_Show_Ranker_Cnt = 50;
	public GameObject Rank_Loading_Circle_Panel;
	public GameObject Base_Ranking_Parent;
	public GameObject Rank_Child;
	public GameObject Invite_Child;
	public GameObject lastWeek;
	public GameObject View_3DUI;
	public GameObject UpgradeCamera;
	public GameObject Friend_invite_Root;
	public GameObject Friend_invite_noFriend;
	public GameObject MyScroeBoard;
	public GameObject Dummy;					// 데이타 복사 오브젝트
	public GameObject Renew;

	public UILabel TimeLabel;
	public DownloadTexture UserTexture;
	public UIDraggablePanel Rank_Drag_Panel;
	public UIDraggablePanel Invite_Drag_Panel;


	public Texture2D DefaultUserPhoto;

	public UIDraggablePanel RankPanel;

	public InvitePanel invitePanel;
	public LastWeekRanking lastWeekRankingInfo;

	public Show_User_Info showUserInfo;
	public RankingButtonInfo rankingButtonInfo;

	/// <summary>
	/// Horizontal spacing between rows in local units: row i is placed at x = 13 + 82 * i, so row 3
	/// sits at 259. InvitePanelonDragFinished divides the clip x by the same value to turn a scroll
	/// offset back into a row index.
	/// </summary>
	private float Rank_Child_interval = 82; 
	/// <summary>
	/// Local position of row 0 under Rank_Drag_Panel; later rows differ only in x.
	/// </summary>
	Vector3 Default_Rank_Pos = new Vector3(13, -9, -1.5f);
	Vector3 Default_Invite_Pos = new Vector3(-96.23838f, 4, -1);

	private List<Vector3> lastweekSpritePos1 = new List<Vector3>();
	private List<Vector3> lastweekSpritePos2 = new List<Vector3>();
	private List<Vector3> lastweekSpritePos3 = new List<Vector3>();

	/// <summary>
	/// Pool of row objects, allocated once in ShowRankerPosition and reused on later calls instead
	/// of instantiating new rows each time.
	/// </summary>
	private GameObject[] objRankChild;

	private DRMainUIStateMgr.UserDetailInfo userDetailInfo;
	/// <summary>
	/// Keyed by row index. Dictionary.Add throws on a duplicate key, so rows may be added only once
	/// per dictionary, which ShowRankerPosition recreates on each call.
	/// </summary>
	private Dictionary<int, DRShowMainRankList> RankDictionary;
	private Dictionary<int, DRShowInviteList> InviteDictionary;

	CS_BEST_SCORE_INFO[] prvInfo;

	/// <summary>
	/// Set to zero in Start just before the ranking time check is started.
	/// </summary>
	private int failedSendPacket_LastRankingReward_Count;

	/// <summary>
	/// Cancels the repeating time check and drops scene references when the component is destroyed.
	/// </summary>
	private void OnDestroy()
	{
		if (this.lastweekSpritePos1 != null)
		{
			this.lastweekSpritePos1.Clear();
			this.lastweekSpritePos1 = null;
		}

		// CancelInvoke matches by method name as a string, so renaming RankingTimeCheck requires
		// changing this literal as well.
		CancelInvoke("RankingTimeCheck");

		Base_Ranking_Parent 	= null;
		Rank_Child 				= null;
		Invite_Child 			= null;
		lastWeek 				= null;
		invitePanel 			= null;
		Friend_invite_Root 		= null;
		Friend_invite_noFriend 	= null;
		MyScroeBoard 			= null;
		UserTexture 			= null;
		Rank_Drag_Panel 		= null;
		Invite_Drag_Panel 		= null;
		lastWeekRankingInfo 	= null;
		showUserInfo 			= null;
		rankingButtonInfo 		= null;
		objRankChild 			= null;
		// userDetailInfo is created in ShowRankerPosition, which Start calls, so it exists here
		// once Start has run.
		this.userDetailInfo.Clear();

	}

	private void Start() 
	{
		DebugUtils.Log("DRClickRanking     Start()");
		PlayerPrefs.DeleteKey("Ranking_Refresh_Gap");

		// The same callback is assigned again in ShowRankerPosition; assigning replaces the
		// previous delegate rather than adding a second one.
		Invite_Drag_Panel.onDragFinished = InvitePanelonDragFinished;

		// The ranking time check and its failure counter start only when weekly ranking info has
		// already been stored.
		if (DRDataStorageMgr.instance.GetWeekRankingInfo () != null) {
			failedSendPacket_LastRankingReward_Count = 0;
			StartRankingTimeCheck ();
		}

		ShowRankerPosition ();

		DebugUtils.Log("DRClickRanking     Start()  end");
	}

	/// <summary>
	/// Fills the own-score board first, then, outside base mode and only when all three score lists
	/// exist, lays out and fills up to 50 rows from the current page list. Rows past the list
	/// length are hidden. Each filled row is named by service number and registered in
	/// RankDictionary.
	/// </summary>
	public void ShowRankerPosition()
	{
		if(objRankChild == null)	
		{
			// Created only on the first call; later calls reuse the same array and its row
			// objects.
			objRankChild = new GameObject[Max_Show_Ranker_Cnt]; 
		}
		PlayerPrefs.DeleteKey("Ranking_Refresh_Gap");

		Invite_Drag_Panel.onDragFinished = InvitePanelonDragFinished;
		// Fresh dictionaries each call, so rows registered in an earlier pass do not remain and
		// Add does not meet old keys.
		RankDictionary = new Dictionary<int, DRShowMainRankList>();
		InviteDictionary = new Dictionary<int, DRShowInviteList>();

		RankPanel.onDragFinished = onDragFinished;

		userDetailInfo = new DRMainUIStateMgr.UserDetailInfo ();

		GameObject TempObj = null;

		// The own-score board is named after the local user id and filled before the base-mode
		// return below, so it is filled in base mode as well.
		if (DRPlatformMgr.instance.GetLocalUserInfo() != null) {
			MyScroeBoard.name =  DRPlatformMgr.instance.GetLocalUserInfo().userId;
			Debug.Log(" MyScroeBoard.name="+MyScroeBoard.name);
			DRShowMainRankList TempScript = MyScroeBoard.GetComponent<DRShowMainRankList>();
			Debug.Log(" DRPlatformMgr.instance.GetLocalUserInfo().nickNam="+DRPlatformMgr.instance.GetLocalUserInfo().nickName);
			if (DRDataStorageMgr.instance.GetBestMyScoreInfoList() != null) {
				Debug.Log(" DRDataStorageMgr.instance.GetBestMyScoreInfoList().m_i64Rank="+DRDataStorageMgr.instance.GetBestMyScoreInfoList().m_i64Rank);
				Debug.Log ("  DRDataStorageMgr.instance.GetBestMyScoreInfoList()=" +  DRDataStorageMgr.instance.GetBestMyScoreInfoList ());
				TempScript.DataSetting(DRPlatformMgr.instance.GetLocalUserInfo().nickName,  (int)DRDataStorageMgr.instance.GetBestMyScoreInfoList().m_i64Rank, DRDataStorageMgr.instance.GetBestMyScoreInfoList());
			}
		}

		Dummy.SetActive (false);

		// In base mode the method stops after the own-score board; the rank rows keep whatever
		// state they already had.
		if (DRGameMgr.instance.isBase) {		
			return;
		}

		// If any of the three stored lists is missing, the refresh control is shown and no rows
		// are built or hidden.
		if (DRDataStorageMgr.instance.GetBestScoreInfoList () == null) {
			Renew.SetActive (true);
			return;
		} else if (DRDataStorageMgr.instance.GetBestMyScoreInfoList () == null) {
			Renew.SetActive (true);
			return;
		} else if (DRDataStorageMgr.instance.GetCurBestPageScoreInfoList () == null) {
			Renew.SetActive (true);
			return;
		} 

		// 보는 토글 설정
		if (DRDataStorageMgr.instance.CurRefuseState ()) {
			// CurRefuseState true shows the friend-off sprite and hides the me-on sprite on the
			// own-score board; false does the reverse.
			MyScroeBoard.GetComponent<DRShowMainRankList>().Potal_Friend_Sprite_off.SetActive(true);
			MyScroeBoard.GetComponent<DRShowMainRankList>().Potal_me_Sprite_on.SetActive(false);
		} else {
			MyScroeBoard.GetComponent<DRShowMainRankList>().Potal_Friend_Sprite_off.SetActive(false);
			MyScroeBoard.GetComponent<DRShowMainRankList>().Potal_me_Sprite_on.SetActive(true);
		}

		int rankingnum = DRDataStorageMgr.instance.GetCurBestPageScoreInfoList().Length;
		// An empty page list shows the refresh control; a non-empty one hides it.
		if (rankingnum > 0) 
		{
			Renew.SetActive (false);
		} 
		else 
		{
			Renew.SetActive (true);
		}

		if (rankingnum > 200) 
		{
			rankingnum = 200;
		}

		// This count, not the capped rankingnum, decides which rows get data: with 12 entries,
		// rows 0 to 11 are filled and shown and rows 12 to 49 are hidden.
		int BestScoreInfoListCnt = DRDataStorageMgr.instance.GetCurBestPageScoreInfoList().Length;
		CS_BEST_SCORE_INFO bestScoreInfo = null;
		DRDataStorageMgr.FakeFriendInfo fakeFriendInfo = null;

		for(int i = 0; i<Max_Show_Ranker_Cnt; i++)
		{
			int tempCharIndex = 0;
			int tempPetIndex = 0;
			// An empty pool slot gets a new instance of the Rank_Child template; an existing one
			// is reused and reactivated.
			if (objRankChild[i] == null) 
			{
				Debug.Log(" objRankChild[i] == null="+i);
				objRankChild[i] = Instantiate (Rank_Child) as GameObject;
				TempObj = objRankChild[i];
				TempObj.SetActive (true);
			} 
			else 
			{
				TempObj = objRankChild[i];
				TempObj.SetActive (true);
			}

			// Reparents under the drag panel, resets scale, rotates 90 degrees about z and places
			// the row along x; row 5 lands at 13 + 82 * 5 = 423.
			TempObj.transform.parent = Rank_Drag_Panel.transform; 															
			TempObj.transform.localScale = new Vector3(1, 1, 1);
			TempObj.transform.localEulerAngles = new Vector3(0, 0, 90);
			TempObj.transform.localPosition = new Vector3(Default_Rank_Pos.x + (Rank_Child_interval * i), Default_Rank_Pos.y, Default_Rank_Pos.z);

			// Points the row's drag handler at the ranking panel so that dragging a row scrolls
			// the list.
			TempObj.GetComponent <UIDragPanelContents>().draggablePanel = Rank_Drag_Panel;

			DRShowMainRankList TempScript = TempObj.GetComponent<DRShowMainRankList>();
			// Resets the row before filling it so that a reused row does not keep the previous
			// pass's data.
			TempScript.Resetting();

			if (i < BestScoreInfoListCnt)
			{
				TempScript.User_Name_Label.text = DRDataStorageMgr.instance.GetCurBestPageScoreInfoList()[i].m_ServiceNo;
				TempScript.SetScore(DRDataStorageMgr.instance.GetCurBestPageScoreInfoList()[i].m_Score);
				TempScript.SetRankNumber((int)DRDataStorageMgr.instance.GetCurBestPageScoreInfoList()[i].m_i64Rank);
				TempScript.SetDeepLabel(DRDataStorageMgr.instance.GetCurBestPageScoreInfoList()[i].m_Deep);
				TempScript.SetLevelLabel(DRDataStorageMgr.instance.GetCurBestPageScoreInfoList()[i].m_Level);

				TempScript.DataSetting (DRDataStorageMgr.instance.GetCurBestPageScoreInfoList ()[i].m_ServiceNo, (int)DRDataStorageMgr.instance.GetCurBestPageScoreInfoList () [i].m_i64Rank, DRDataStorageMgr.instance.GetCurBestPageScoreInfoList () [i]);								
				bestScoreInfo = DRDataStorageMgr.instance.GetCurBestPageScoreInfoList()[i];
				// Looks up the ranker entry by rank number; TryGetValue sets fakeFriendInfo to
				// null when that rank is not in the stored rankers.
				DRDataStorageMgr.instance.GetTotalCurRankersInfo().TryGetValue(bestScoreInfo.m_i64Rank, out fakeFriendInfo);
				tempCharIndex = bestScoreInfo.m_CharacterIndex;
				tempPetIndex = bestScoreInfo.m_PetIndex;
			}

			Debug.Log(" BestScoreInfoListLength="+BestScoreInfoListCnt);
			// Rows at or past the list length are deactivated and skipped; the rest are kept
			// active.
			if(BestScoreInfoListCnt > i)
			{
				objRankChild[i] = TempObj;
				Debug.Log(" objRankChild[i]="+objRankChild[i]);
				objRankChild[i].SetActive(true);	
			}
			else
			{
				Debug.Log("bestScoreInfo  objRankChild[i] ==="+objRankChild[i]);
				objRankChild[i].SetActive(false);	
				continue;
			}

			// bestScoreInfo is declared outside the loop and reassigned for every row inside the
			// list, so here it is null only when the list entry itself is null.
			if(bestScoreInfo == null)
			{
				Debug.Log("bestScoreInfo == null=");
				continue;
			}

			// The row's name is the service number, which SetSendTicketTime uses with FindChild to
			// locate a friend's row.
			TempObj.name = bestScoreInfo.m_ServiceNo;
			Debug.Log(" TempObj.name="+TempObj.name);

			objRankChild[i] = TempObj;
			Debug.Log(" objRankChild[i]="+objRankChild[i]);

			RankDictionary.Add(i, TempScript);
			
			CS_MEMBER_FRIENDS_INFO TempFriendInfo = null;
			

			// The local player's row takes the nickname and the stored own best score instead of
			// the page entry. It also refreshes the own-score board and starts loading its profile
			// image.
			if(bestScoreInfo.m_ServiceNo == DRPlatformMgr.instance.GetLocalUserInfo().userId)
			{
				TempScript.DataSetting(DRPlatformMgr.instance.GetLocalUserInfo().nickName, (int)DRDataStorageMgr.instance.GetBestMyScoreInfoList().m_i64Rank, DRDataStorageMgr.instance.GetBestMyScoreInfoList());
				Debug.Log(" DRPlatformMgr.instance.GetLocalUserInfo().nickName ="+DRPlatformMgr.instance.GetLocalUserInfo().nickName);
				// tempCharIndex was copied from bestScoreInfo.m_CharacterIndex above, so the key
				// checked and the key fetched are the same value here.
				if(DRGameMgr.instance.characterTableData.ContainsKey(bestScoreInfo.m_CharacterIndex))
				{
					DRCharacterData temoCharacterData;
					DRGameMgr.instance.characterTableData.TryGetValue(tempCharIndex, out temoCharacterData);
					if(temoCharacterData != null)
					{
						TempScript.UserCharacterSprite.spriteName = temoCharacterData.rankingunit_rsc;
					}
				}
				if(DRGameMgr.instance.petTableData.ContainsKey(bestScoreInfo.m_PetIndex))
				{
					DRPetData tempPetData;
					DRGameMgr.instance.petTableData.TryGetValue(tempPetIndex, out tempPetData);
					if(tempPetData != null)
					{
						TempScript.UserPetSprite.spriteName = tempPetData.rankingunit_rsc;
					}
				}
				MyScroeBoard.name =  DRPlatformMgr.instance.GetLocalUserInfo().userId;
				DRShowMainRankList MyscoreScript = MyScroeBoard.GetComponent<DRShowMainRankList>();
				MyscoreScript.DataSetting(DRPlatformMgr.instance.GetLocalUserInfo().nickName, (int)DRDataStorageMgr.instance.GetBestMyScoreInfoList().m_i64Rank, DRDataStorageMgr.instance.GetBestMyScoreInfoList());
				StartCoroutine(ShowMailImage(DRPlatformMgr.instance.GetLocalUserInfo().profileImageUrl, MyscoreScript.User_Texture));

				if(DRGameMgr.instance.characterTableData.ContainsKey(bestScoreInfo.m_CharacterIndex))
				{
					DRCharacterData temoCharacterData;
					DRGameMgr.instance.characterTableData.TryGetValue(tempCharIndex, out temoCharacterData);
					if(temoCharacterData != null)
					{
						MyscoreScript.UserCharacterSprite.spriteName = temoCharacterData.rankingunit_rsc;
					}
				}
				if(DRGameMgr.instance.petTableData.ContainsKey(bestScoreInfo.m_PetIndex))
				{
					DRPetData tempPetData;
					DRGameMgr.instance.petTableData.TryGetValue(tempPetIndex, out tempPetData);
					if(tempPetData != null)
					{
						MyscoreScript.UserPetSprite.spriteName = tempPetData.rankingunit_rsc;
					}
				}
			}
			else 
			{
				// Other rankers take their nickname and image URL from the ranker entry found by
				// rank.
				TempScript.DataSetting(fakeFriendInfo.NickName, (int)bestScoreInfo.m_i64Rank, bestScoreInfo);
				StartCoroutine(ShowMailImage(fakeFriendInfo.ImageUrl, TempScript.User_Texture));

				if(DRGameMgr.instance.characterTableData.ContainsKey(bestScoreInfo.m_CharacterIndex))
				{
					DRCharacterData temoCharacterData;
					DRGameMgr.instance.characterTableData.TryGetValue(tempCharIndex, out temoCharacterData);
					if(temoCharacterData != null)
					{
						TempScript.UserCharacterSprite.spriteName = temoCharacterData.rankingunit_rsc;
					}
				}
				if(DRGameMgr.instance.petTableData.ContainsKey(bestScoreInfo.m_PetIndex))
				{
					DRPetData tempPetData;
					DRGameMgr.instance.petTableData.TryGetValue(tempPetIndex, out tempPetData);
					if(tempPetData != null)
					{
						TempScript.UserPetSprite.spriteName = tempPetData.rankingunit_rsc;
					}
				}
			}

			// Only the first 20 rows request their texture right away.
			if (i < 20) 
			{
				TempScript.UserDownLoadTexture.ShowTexture();
			}
		}
	}
	

	// 랭킹 수신 후 로딩을 닫고 목록을 처음 위치로
	public void SetRankingView()
	{
		// The loading panel is optional; without one, only the scroll position is reset.
		if( Rank_Loading_Circle_Panel != null ) Rank_Loading_Circle_Panel.SetActive( false );

		Rank_Drag_Panel.ResetPosition();
	}

	public void FlushInviteThread() // 인비스 종료시 스레드 종료를 해주어야함
	{
		// StopAllCoroutines stops every coroutine started on this MonoBehaviour, including image
		// loads and InitRankPos, and not only invite work.
		StopAllCoroutines ();
	}

	/// <summary>
	/// Finds the row of the friend given by user number and shows either the send-ready state or
	/// the done state with a countdown for the rest of the cooldown. It returns without change when
	/// the friend or their row cannot be found.
	/// </summary>
	public void SetSendTicketTime(CS_SEND_HELMET_COOLTIME_INFO i_info)
	{
		CS_MEMBER_FRIENDS_INFO TempFriendInfo =null;
		TempFriendInfo = DRDataStorageMgr.instance.GetFriendsInfo(i_info.m_FriendUserNo);
		if(TempFriendInfo == null) 
		{
			return;
		}
		Transform FindTrans = null;
		// FindChild searches direct children by name, which matches the service-number names given
		// to rows in ShowRankerPosition.
		FindTrans = Rank_Drag_Panel.transform.FindChild(TempFriendInfo.m_ServiceNo);
		if (FindTrans == null) 
		{
			return;
		}
		
		DRShowMainRankList TempScript = FindTrans.GetComponent<DRShowMainRankList>();
		// Clears every send and time state first so that exactly one state remains visible after
		// the check below.
		TempScript.Potal_Friend_Sprite_Done.SetActive(false);
		TempScript.Potal_Friend_Sprite_off.SetActive(false);
		TempScript.Potal_Friend_Sprite_off.collider.enabled = false;
		TempScript.Potal_Friend_Sprite_Send.SetActive(false);
		TempScript.Potal_me_Sprite_on.SetActive(false);
		TempScript.Potal_me_Sprite_time.SetActive(false);
		
		// The cooldown defaults to 120 and is replaced by value_1 of table entry 10061 when
		// present. It is then multiplied by 60, so 120 becomes 7200 seconds.
		int cooltime = 120;
		if (DRNetworkMgr.instance.CommonScripTable.ContainsKey(10061)) 
		{
			cooltime = DRNetworkMgr.instance.CommonScripTable[10061].value_1;
		}
		cooltime *= 60;
		
		// Elapsed time since the last send, measured against local time shifted by the stored time
		// gap.
		TimeSpan rTimeSpan = DateTime.Now.Add(DRDataStorageMgr.instance.GetTimeGap()) - i_info.m_LastSendTime;
		int remain = 0;
		// The parts are summed into seconds: 1 hour, 30 minutes and 5 seconds give 3600 + 1800 + 5
		// = 5405.
		remain += rTimeSpan.Days * ((60*60) * 12); // 12시간
		remain += rTimeSpan.Hours * (60 * 60);
		remain += rTimeSpan.Minutes * (60);
		remain += rTimeSpan.Seconds;
		
		// Past the cooldown the send button is shown. Otherwise the done state is shown and the
		// row counts down the rest, for example 7200 - 5405 = 1795 seconds.
		if(remain > cooltime)
		{
			TempScript.Potal_Friend_Sprite_Send.SetActive(true);
		}
		else
		{
			TempScript.Potal_Friend_Sprite_Done.SetActive (true);
			StartCoroutine(TempScript.GetTicketDelay(cooltime - remain));
		}
	}

	private void OnDisable()
	{
		// Disabling the panel stops all of its coroutines, so any image load or row fill left
		// unfinished does not resume when the panel is re-enabled.
		FlushInviteThread();
		Debug.Log("DRClick Ranking disable!");

	}

	/// <summary>
	/// Coroutine that fills pooled rows from the stored rankers, keyed by rank starting at 1, so
	/// row i shows rank i + 1. It needs objRankChild and RankDictionary from ShowRankerPosition,
	/// and it does nothing until platform friend info is loaded.
	/// </summary>
	IEnumerator InitRankPos()
	{
		GameObject TempObj = null;   
		if (DRDataStorageMgr.instance.IsLoadPlatformFriendsInfo () == false) {
			yield break;		
		}
		
		int i = 0;
		while (i < Max_Show_Ranker_Cnt) {		
			// Ends once the row index passes the number of stored rankers.
			if(DRDataStorageMgr.instance.GetTotalCurRankersInfo().Count < i)
			{
				yield break;    
			}
			// A missing rank waits 0.05 seconds and moves on to the next row without filling it.
			if(DRDataStorageMgr.instance.GetTotalCurRankersInfo().ContainsKey(i + 1) == false)
			{
				yield return new WaitForSeconds (00.05f);
				i++;
				continue;
			}
			
			yield return new WaitForSeconds (00.01f);			
			
			int tempCharIndex = 0;
			int tempPetIndex = 0;
			DRDataStorageMgr.FakeFriendInfo friendInfo = DRDataStorageMgr.instance.GetTotalCurRankersInfo ()[i + 1];
			// A character or pet index of 0 is replaced by a fixed default index before the table
			// lookups below.
			if(friendInfo.Best_Score_info.m_CharacterIndex == 0)
			{
				tempCharIndex = 10001;
			}
			else 
			{
				tempCharIndex = friendInfo.Best_Score_info.m_CharacterIndex;
			}
			if(friendInfo.Best_Score_info.m_PetIndex == 0)
			{
				tempPetIndex = 21010;
			}
			else
			{
				tempPetIndex = friendInfo.Best_Score_info.m_PetIndex;
			}

			// Uses the pooled row at the same index; this coroutine never instantiates rows.
			TempObj = objRankChild [i];
			TempObj.name = friendInfo.Best_Score_info.m_ServiceNo;			
			
			TempObj.transform.parent = Rank_Drag_Panel.transform; 															
			TempObj.transform.localScale = new Vector3(1, 1, 1);
			TempObj.transform.localEulerAngles = new Vector3(0, 0, 90);
			TempObj.transform.localPosition = new Vector3(Default_Rank_Pos.x + (Rank_Child_interval * i), Default_Rank_Pos.y, Default_Rank_Pos.z);	
			
			TempObj.GetComponent <UIDragPanelContents>().draggablePanel = Rank_Drag_Panel;
			
			DRShowMainRankList TempScript = TempObj.GetComponent<DRShowMainRankList>();
			TempScript.Resetting();
			RankDictionary.Add(i, TempScript);
			
			// Rows above 30 are deactivated and rows below 20 are activated with their textures
			// shown; rows 20 to 30 keep their current active state.
			if(i>30)
			{
				TempObj.SetActive(false);
			}
			
			if(i<20)
			{
				TempObj.SetActive(true);
				TempScript.UserDownLoadTexture.ShowTexture();
			} 
			
			CS_MEMBER_FRIENDS_INFO TempFriendInfo = null;
			
			// Three cases: the row matching the platform user id, the row matching the stored user
			// number, and every other ranker. Only the first two also refresh the own-score board.
			if(friendInfo.Best_Score_info.m_ServiceNo == DRPlatformMgr.instance.GetLocalUserInfo().userId)
			{
				TempScript.DataSetting(DRPlatformMgr.instance.GetLocalUserInfo().nickName, (int)DRDataStorageMgr.instance.GetBestMyScoreInfoList().m_i64Rank, DRDataStorageMgr.instance.GetBestMyScoreInfoList());
				TempScript.UserDownLoadTexture.OnEvent_ShowTexture(DRPlatformMgr.instance.GetLocalUserInfo().profileImageUrl);
				if(DRGameMgr.instance.characterTableData.ContainsKey(friendInfo.Best_Score_info.m_CharacterIndex))
				{
					DRCharacterData temoCharacterData;
					DRGameMgr.instance.characterTableData.TryGetValue(tempCharIndex, out temoCharacterData);
					if(temoCharacterData != null)
					{
						TempScript.UserCharacterSprite.spriteName = temoCharacterData.rankingunit_rsc;
					}
				}
				if(DRGameMgr.instance.petTableData.ContainsKey(friendInfo.Best_Score_info.m_PetIndex))
				{
					DRPetData tempPetData;
					DRGameMgr.instance.petTableData.TryGetValue(tempPetIndex, out tempPetData);
					if(tempPetData != null)
					{
						TempScript.UserPetSprite.spriteName = tempPetData.rankingunit_rsc;
					}
				}
				MyScroeBoard.name =  DRPlatformMgr.instance.GetLocalUserInfo().userId;
				DRShowMainRankList MyscoreScript = MyScroeBoard.GetComponent<DRShowMainRankList>();
				MyscoreScript.DataSetting(DRPlatformMgr.instance.GetLocalUserInfo().nickName, (int)DRDataStorageMgr.instance.GetBestMyScoreInfoList().m_i64Rank, DRDataStorageMgr.instance.GetBestMyScoreInfoList());
				StartCoroutine(ShowMailImage(DRPlatformMgr.instance.GetLocalUserInfo().profileImageUrl, MyscoreScript.User_Texture));
				
				if(DRGameMgr.instance.characterTableData.ContainsKey(friendInfo.Best_Score_info.m_CharacterIndex))
				{
					DRCharacterData temoCharacterData;
					DRGameMgr.instance.characterTableData.TryGetValue(tempCharIndex, out temoCharacterData);
					if(temoCharacterData != null)
					{
						MyscoreScript.UserCharacterSprite.spriteName = temoCharacterData.rankingunit_rsc;
					}
				}
				if(DRGameMgr.instance.petTableData.ContainsKey(friendInfo.Best_Score_info.m_PetIndex))
				{
					DRPetData tempPetData;
					DRGameMgr.instance.petTableData.TryGetValue(tempPetIndex, out tempPetData);
					if(tempPetData != null)
					{
						MyscoreScript.UserPetSprite.spriteName = tempPetData.rankingunit_rsc;
					}
				}
			}
			else if(DRDataStorageMgr.instance.UserNo == friendInfo.Best_Score_info.m_UserNo)
			{
				TempScript.DataSetting(friendInfo.Best_Score_info.m_ServiceNo.ToString(), (int)friendInfo.Best_Score_info.m_i64Rank, friendInfo.Best_Score_info);
				if(DRGameMgr.instance.characterTableData.ContainsKey(friendInfo.Best_Score_info.m_CharacterIndex))
				{
					DRCharacterData temoCharacterData;
					DRGameMgr.instance.characterTableData.TryGetValue(tempCharIndex, out temoCharacterData);
					if(temoCharacterData != null)
					{
						TempScript.UserCharacterSprite.spriteName = temoCharacterData.rankingunit_rsc;
					}
				}
				if(DRGameMgr.instance.petTableData.ContainsKey(friendInfo.Best_Score_info.m_PetIndex))
				{
					DRPetData tempPetData;
					DRGameMgr.instance.petTableData.TryGetValue(tempPetIndex, out tempPetData);
					if(tempPetData != null)
					{
						TempScript.UserPetSprite.spriteName = tempPetData.rankingunit_rsc;
					}
				}
				MyScroeBoard.name =  friendInfo.Best_Score_info.m_ServiceNo.ToString();
				DRShowMainRankList MyscoreScript = MyScroeBoard.GetComponent<DRShowMainRankList>();
				MyscoreScript.DataSetting(friendInfo.Best_Score_info.m_ServiceNo.ToString(), (int)DRDataStorageMgr.instance.GetBestMyScoreInfoList().m_i64Rank, DRDataStorageMgr.instance.GetBestMyScoreInfoList());
				if(DRGameMgr.instance.characterTableData.ContainsKey(friendInfo.Best_Score_info.m_CharacterIndex))
				{
					DRCharacterData temoCharacterData;
					DRGameMgr.instance.characterTableData.TryGetValue(tempCharIndex, out temoCharacterData);
					if(temoCharacterData != null)
					{
						MyscoreScript.UserCharacterSprite.spriteName = temoCharacterData.rankingunit_rsc;
					}
				}
				if(DRGameMgr.instance.petTableData.ContainsKey(friendInfo.Best_Score_info.m_PetIndex))
				{
					DRPetData tempPetData;
					DRGameMgr.instance.petTableData.TryGetValue(tempPetIndex, out tempPetData);
					if(tempPetData != null)
					{
						MyscoreScript.UserPetSprite.spriteName = tempPetData.rankingunit_rsc;
					}
				}
				TempFriendInfo = DRDataStorageMgr.instance.GetFriendsInfo(friendInfo.Best_Score_info.m_ServiceNo);
			}
			else 
			{
				TempScript.DataSetting(friendInfo.Best_Score_info.m_ServiceNo, (int)friendInfo.Best_Score_info.m_i64Rank, friendInfo.Best_Score_info);
				if(DRGameMgr.instance.characterTableData.ContainsKey(friendInfo.Best_Score_info.m_CharacterIndex))
				{
					DRCharacterData temoCharacterData;
					DRGameMgr.instance.characterTableData.TryGetValue(tempCharIndex, out temoCharacterData);
					if(temoCharacterData != null)
					{
						TempScript.UserCharacterSprite.spriteName = temoCharacterData.rankingunit_rsc;
					}
				}
				if(DRGameMgr.instance.petTableData.ContainsKey(friendInfo.Best_Score_info.m_PetIndex))
				{
					DRPetData tempPetData;
					DRGameMgr.instance.petTableData.TryGetValue(tempPetIndex, out tempPetData);
					if(tempPetData != null)
					{
						TempScript.UserPetSprite.spriteName = tempPetData.rankingunit_rsc;
					}
				}
			}													
			
			i++;			
		}
	}
	
	/// <summary>
	/// Coroutine that builds invite rows, one per loop pass, 0.01 seconds apart, placed from
	/// Default_Invite_Pos with the rank spacing. A row's button is disabled when an invite list
	/// entry's service number equals the row's name. It exits at once if platform friend info is
	/// not loaded.
	/// </summary>
	IEnumerator InitInvitePos()
	{
		if (DRDataStorageMgr.instance.IsLoadPlatformFriendsInfo () == false) {
			yield break;		
		}
		int friendsCnt = 0;

		GameObject TempObj = null;
		int ListCnt = 0;
		int TestIndex = 111;
		for (int iCnt = 0; iCnt < friendsCnt; iCnt ++) {
			yield return new WaitForSeconds (00.01f);
			TempObj = Instantiate (Invite_Child) as GameObject;
			TempObj.transform.parent = Invite_Drag_Panel.transform;
			TempObj.transform.localScale = new Vector3(1, 1, 1);
			TempObj.transform.localEulerAngles = new Vector3(0, 0, 90);
			TempObj.transform.localPosition = new Vector3(Default_Invite_Pos.x + (Rank_Child_interval * iCnt), Default_Invite_Pos.y, Default_Invite_Pos.z);

			DRShowInviteList TempScript = TempObj.GetComponent<DRShowInviteList>();
			if (DRDataStorageMgr.instance.GetInviteListInfo() != null) {
				for (int iiCnt = 0; iiCnt < DRDataStorageMgr.instance.GetInviteListInfo().Length; iiCnt++) {
					if (DRDataStorageMgr.instance.GetInviteListInfo()[iiCnt] == null) {
						continue;
					}
					if (DRDataStorageMgr.instance.GetInviteListInfo()[iiCnt].m_FriendServiceNo == TempObj.name) 
					{
						TempScript.EnableButton(false);
						break;
					}
				}
			}
			InviteDictionary.Add(iCnt, TempScript);
			if(iCnt>30)
			{
				TempObj.SetActive(false);
			}

			if(iCnt<20)
			{
				TempScript.userDownLoadTexture.enabled = true;	
			}
			ListCnt ++;
		}
	}

	/// <summary>
	/// Runs after a drag on the invite list ends, and acts only once momentum has almost stopped.
	/// It turns the clip x into a row index, keeps rows within 30 of it active and deactivates the
	/// rest, and enables texture loading from 2 before to 6 after that index. With x = 820 the
	/// index is 10, rows 0 to 40 stay active, and textures load for rows 8 to 16.
	/// </summary>
	public void InvitePanelonDragFinished()
	{
		if(Invite_Drag_Panel.currentMomentum.magnitude<0.0001f)
		{
			float x = Invite_Drag_Panel.panel.clipRange.x;
			// The cast truncates toward zero, so an x of 163 gives row 1, not 2.
			int MoveNumber = (int) ( x / Rank_Child_interval );
			foreach(int i in InviteDictionary.Keys)
			{
				DRShowInviteList TempScript = InviteDictionary[i];
				if( i < MoveNumber-30 || i > MoveNumber+30)
				{
					if(TempScript.gameObject.activeInHierarchy)
					{
						TempScript.gameObject.SetActive(false);
					}
				}
				else
				{
					if(!TempScript.gameObject.activeInHierarchy)
					{
						TempScript.gameObject.SetActive(true);
					}
				}
				// This band lies inside the ±30 window, so it re-activates rows already kept
				// active and additionally enables their texture loader.
				if( i >= MoveNumber-2 && i <= MoveNumber+6)
				{
					TempScript.gameObject.SetActive(true);
					TempScript.userDownLoadTexture.enabled = true;
				}
			}
		}
	}
	
	/// <summary>
	/// Opens the invite panel. It hides the user info and settings panels, updates the invite count
	/// label, shows the dark background, and animates both the invite panel and the base panel for
	/// the current screen ratio.
	/// </summary>
	public void OpenInvite()
	{
		string inviteCount = DRDataStorageMgr.instance.GetMemberInfo().m_iInviteCount.ToString();

		// Reaches the user-info panel through the main UI manager's ranking object rather than
		// through this instance.
		DRMainUIStateMgr.instance.BLD_Ranking.GetComponent<DRClickRanking>().showUserInfo.THIS.SetActive(false);
		DRMainUIStateMgr.instance.Setting_DataRoot.gameObject.SetActive(false);

		UpdateInviteCount(inviteCount);	

		invitePanel.Black_BG.SetActive(true);
		switch(DRGameMgr.instance.CurResolution)
		{
		case DRGameMgr.eResolution.R16_10:
			StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation(null,DRGameMgr.eResolution.Error,invitePanel.THIS,DRGameMgr.eResolution.R16_10, DRMainUIStateMgr.UIState.Error));
			StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation(null,DRGameMgr.eResolution.Error,DRMainUIStateMgr.instance.Base_Panel.gameObject,DRGameMgr.eResolution.R16_10, DRMainUIStateMgr.UIState.Error));
			break;
		case DRGameMgr.eResolution.R16_9:
			StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation(null,DRGameMgr.eResolution.Error,invitePanel.THIS,DRGameMgr.eResolution.R16_9, DRMainUIStateMgr.UIState.Error));
			StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation(null,DRGameMgr.eResolution.Error,DRMainUIStateMgr.instance.Base_Panel.gameObject,DRGameMgr.eResolution.R16_9, DRMainUIStateMgr.UIState.Error));
			break;
		case DRGameMgr.eResolution.R3_2:
			StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation(null,DRGameMgr.eResolution.Error,invitePanel.THIS,DRGameMgr.eResolution.R3_2, DRMainUIStateMgr.UIState.Error));
			StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation(null,DRGameMgr.eResolution.Error,DRMainUIStateMgr.instance.Base_Panel.gameObject,DRGameMgr.eResolution.R3_2, DRMainUIStateMgr.UIState.Error));
			break;
		case DRGameMgr.eResolution.R4_3:
			StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation(null,DRGameMgr.eResolution.Error,invitePanel.THIS,DRGameMgr.eResolution.R4_3, DRMainUIStateMgr.UIState.Error));
			StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation(null,DRGameMgr.eResolution.Error,DRMainUIStateMgr.instance.Base_Panel.gameObject,DRGameMgr.eResolution.R4_3, DRMainUIStateMgr.UIState.Error));
			break;
		// Any ratio not listed above, including R5_4 itself, uses the R5_4 animation.
		default:
			StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation(null,DRGameMgr.eResolution.Error,invitePanel.THIS,DRGameMgr.eResolution.R5_4, DRMainUIStateMgr.UIState.Error));
			StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation(null,DRGameMgr.eResolution.Error,DRMainUIStateMgr.instance.Base_Panel.gameObject,DRGameMgr.eResolution.R5_4, DRMainUIStateMgr.UIState.Error));
			break;
		}
	}	

	#endregion NonStaticMem
}
