/*
 * Drives the pre-game screen. Open checks the member's tickets and items before sending the
 * start-game request, and the tag-play panel lists friends who can join a run. SelectTagPanel
 * builds the friend rows once through the Appear coroutine, which ranks friends by a score built
 * from their best character and spawns one row per slot into a draggable panel. The rows are kept
 * in tagPlayItemDictionary, keyed by slot index. RefreshButton uses them to mark the chosen
 * friend, and TagPlayDragOnFinished uses them to show, hide and load images only for rows near the
 * visible area.
 */
using UnityEngine;
using System.Collections;
using Common.Packet;
using System.Collections.Generic;
using LitJson;
public class DRClickOpenMission : MonoBehaviour {
    public GameObject GameStartButton;
	public GameObject TagPlayGameStartButton;
	
	public GameObject Friend_Party_Panel;
	public UIDraggablePanel Friend_Party_Root;
	
	public GameObject Friend_Party_Child;
	public GameObject Friend_Invite_Bg;
	public GameObject Friend_Invite_Button;

	public GameObject Loading_Circle_Panel;

	public Vector3 default_Friend_Party_ChildPos = new Vector3(-90, 4.310123f, -1);
	public Vector3 default_Friend_Party_ChildRot = new Vector3(0, 0, 90);
	public Vector3 default_Friend_Party_ChildSca = new Vector3(1, 1, 1);
	
	public Dictionary<int, DRCharacterData> CharacterTable;
	private string CurrentSelectKakaoFriendId = null;

    /// <summary>
    /// Cleared in OnDestroy, so the next access searches the scene again; if no instance is found,
    /// a new GameObject carrying this component is created.
    /// </summary>
    private static DRClickOpenMission s_Instance = null;
    public static DRClickOpenMission instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(DRClickOpenMission)) as DRClickOpenMission;
            }

            if (s_Instance == null)
            {
                GameObject obj = new GameObject("DRSendPresentMgr");
                s_Instance = obj.AddComponent(typeof(DRClickOpenMission)) as DRClickOpenMission;
            }
            return s_Instance;
        }
    }
    void OnDestroy()
    {
        s_Instance = null;
    }
		
	void Start () {
		// Every drag end on the friend list recomputes which rows are active.
		Friend_Party_Root.onDragFinished = new UIDraggablePanel.OnDragFinished(TagPlayDragOnFinished);
	}
	
	/// <summary>
	/// Needs at least one drill ticket, or the ticket popup opens instead. A player who has fewer
	/// than six equipped items or no booster effect, and who holds 20 or more drill stones, is sent
	/// to the buy-all popup and the game does not start. Everyone else goes straight to starGame.
	/// </summary>
	public void Open()
	{
        Common.Packet.CS_MEMBER_INFO info = DRDataStorageMgr.instance.GetMemberInfo();
        if (info.m_iDrillTicket >=1)
       {
		   Debug.Log("DRDataStorageMgr.instance.GetMemberInfo().m_iDrillStone =="+DRDataStorageMgr.instance.GetMemberInfo().m_iDrillStone);
           if (DRGameMgr.instance.EquipItemCount() < 6 || info.m_iBooster_Effect == 0)
           {
               if (DRDataStorageMgr.instance.GetMemberInfo().m_iDrillStone >= 20)
               {
                   DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Item_Buy_All, 0L);
                   return;
               }
           }
           starGame();
       }
       else
       {
           DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Ticket, (long)2);
       }
    }
	
	/// <summary>
	/// If member info is missing or the send reports failure, nothing on screen changes. On success
	/// the loading circle appears without its close button, and both start buttons lose their
	/// colliders so repeated taps cannot send the request again.
	/// </summary>
	public void starGame()
    {
		if (DRDataStorageMgr.instance.GetMemberInfo() == null || DRNetworkMgr.instance.SEND_PACKET_CG_GAME_START_GAME_SYN() == false)
		{
			return;
		}
		
        Loading_Circle_Panel.SetActive(true);
		Loading_Circle_Panel.transform.FindChild("Btn_Close").gameObject.SetActive(false);
        GameStartButton.collider.enabled = false;
		TagPlayGameStartButton.collider.enabled = false;
    }
	
	/// <summary>
	/// A null dictionary marks the first opening. Only then is the dictionary created and Appear
	/// started, so later openings reuse the rows already built. The tag-play start collider turned
	/// off by starGame is turned back on here.
	/// </summary>
	public void SelectTagPanel()
	{
		if(tagPlayItemDictionary == null)
		{
			tagPlayItemDictionary = new Dictionary<int, DRTagPlayItemInfo>();
			StartCoroutine(Appear());
		}
		   
		Friend_Party_Panel.SetActive(true);
		TagPlayGameStartButton.collider.enabled = true;
	}
	
	public void CloseTagPanel()
	{
		Friend_Party_Panel.SetActive(false);
	}
	
	/// <summary>
	/// Weights are 10000 apart, from 50000 for S down to 10000 for D, and 0 for any other value, so
	/// grade outweighs the level terms Appear adds.
	/// </summary>
	public int GetGradeToint(DRCharacterData.DRGrade grade)
	{
		switch(grade)
		{
		case DRCharacterData.DRGrade.DRGRADE_S:
			return 50000;
		case DRCharacterData.DRGrade.DRGRADE_A:
			return 40000;
		case DRCharacterData.DRGrade.DRGRADE_B:
			return 30000;
		case DRCharacterData.DRGrade.DRGRADE_C:
			return 20000;
		case DRCharacterData.DRGrade.DRGRADE_D:
			return 10000;
		}
		
		return 0;
	}
	
	/// <summary>
	/// Orders by sortValue from highest to lowest, so the strongest friend gets slot 0.
	/// </summary>
	private int FriendSort(DRDataStorageMgr.FakeFriendInfo val1, DRDataStorageMgr.FakeFriendInfo val2)
	{
        if (val1.sortValue > val2.sortValue)
            return -1;
        if (val1.sortValue < val2.sortValue)
            return 1;
        return 0;
	}
	
	private Dictionary<int, DRTagPlayItemInfo> tagPlayItemDictionary = null;
	/// <summary>
	/// Three cases show the invite background and stop without building rows: no platform friend
	/// list, no tag-play history, or a history at least as long as the friend list. SelectTagPanel
	/// has already created the dictionary by then, so these cases are not retried on later
	/// openings.
	/// </summary>
	IEnumerator Appear()
	{
		if(DRDataStorageMgr.instance.GetPlatformFriendInfoList() != null)
		{
			if(DRDataStorageMgr.instance.GetTagPlayFriendHistory() == null)
			{
                Friend_Invite_Bg.SetActive(true);
				yield break;
			}
			else
			{
				if(DRDataStorageMgr.instance.GetTagPlayFriendHistory().Count >= DRDataStorageMgr.instance.GetFakeFrindListInfo().Count)
				{
                    Friend_Invite_Bg.SetActive(true);
					yield break;
				}
					
			}
		}
		else
		{
            Friend_Invite_Bg.SetActive(true);
			yield break;

		}
		
		CharacterTable = (Dictionary<int, DRCharacterData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.CharacterTable);
		if(CharacterTable == null)
		{
			Debug.Log("characterTable is null");
		}
			
		List<DRDataStorageMgr.FakeFriendInfo> sortList = new List<DRDataStorageMgr.FakeFriendInfo>();
		foreach(DRDataStorageMgr.FakeFriendInfo info in DRDataStorageMgr.instance.GetFakeFrindListInfo().Values)
		{
			int firstCharacteIndex = 0;
			int calNum = 0;
			
			// A character index of 0 is read as 10001, the same default RefreshButton uses.
			if(info.Best_Score_info.m_CharacterIndex == 0)
			{
				firstCharacteIndex = 10001;
			}
			else
				firstCharacteIndex = info.Best_Score_info.m_CharacterIndex;
			
			
			// A friend whose character is missing from the table keeps sortValue 0 and sorts last.
			// Example: grade A (40000), character level 3 (3000) and best-score level 12 give
			// 43012.
			if( CharacterTable.ContainsKey(firstCharacteIndex) == true)
			{
				calNum = GetGradeToint(CharacterTable[firstCharacteIndex].grade);
				calNum += (CharacterTable[firstCharacteIndex].Level * 1000);
				calNum += info.Best_Score_info.m_Level;
			}
			
			info.sortValue = calNum;
			
            Debug.Log("m_ServiceNo " + info.Best_Score_info.m_ServiceNo);
			Debug.Log("sortValue " + info.sortValue);
			
			sortList.Add(info);
		}
		
		sortList.Sort(FriendSort);
		
        GameObject TempObj = null;
		int count = 0;
		foreach(DRDataStorageMgr.FakeFriendInfo info in sortList)
		{
            // Rows are spawned one every 0.05 seconds rather than all in one frame.
            yield return new WaitForSeconds(0.05f);

            if (info == null)
                continue;

            CS_BEST_SCORE_INFO tempScore = info.Best_Score_info;

            if (!DRDataStorageMgr.instance.PossibleTagPlayFriend(tempScore.m_UserNo))
            {
                continue;
            }
			int tempCharacterIndex = 10001;
            DRCharacterData tempCharacterData = null;

            if (tempScore.m_CharacterIndex != 0)
            {
                tempCharacterIndex = tempScore.m_CharacterIndex;
            }

            if (DRGameMgr.instance.characterTableData.ContainsKey(tempCharacterIndex))
            {
                DRGameMgr.instance.characterTableData.TryGetValue(tempCharacterIndex, out tempCharacterData);
            }

            TempObj = Instantiate(Friend_Party_Child) as GameObject;
		    // RefreshButton compares this service-number name with the invite ID to find the
		    // selected row.
		    TempObj.name = info.Best_Score_info.m_ServiceNo;
		    TempObj.transform.parent = Friend_Party_Root.transform;
            // count grows only for friends that pass the checks above, so rows sit 145 units apart
            // without gaps: slot 3 lands at x = -90 + 435 = 345. TagPlayDragOnFinished divides by
            // the same 145.
            TempObj.transform.localPosition = new Vector3(default_Friend_Party_ChildPos.x + ( 145 * count), default_Friend_Party_ChildPos.y, default_Friend_Party_ChildPos.z);
           
			TempObj.transform.localEulerAngles = default_Friend_Party_ChildRot;
            TempObj.transform.localScale = default_Friend_Party_ChildSca;

            DRTagPlayItemInfo tempScript = TempObj.GetComponent<DRTagPlayItemInfo>();
            tempScript.UserName.text = info.NickName;
			tempScript.UserDownLoadTexture.url = info.ImageUrl;
            tempScript.CharacterLevel.text = tempCharacterData.Name;
            tempScript.CharacterSprite.spriteName = "Ranking_CHA_" + tempCharacterData.ExtName;
            tempScript.ChatacterName.text = "Lv." + tempCharacterData.Level;
			tagPlayItemDictionary.Add(count, tempScript);
		    
            // Rows past slot 30 start hidden, and only the first 20 begin loading their images.
            // Slots 20 to 30 stay visible but wait for a drag to enable their texture.
            if(count > 30)
            {
                TempObj.SetActive(false);
            }
            else if(count < 20)
			{
				tempScript.UserDownLoadTexture.enabled = true;
			}
			
            count++;
		}
		
	}
	
	
    /// <summary>
    /// Marks the row named by the current invite ID as selected and every other row as selectable.
    /// It then stores that ID and the matching friend's character index, using 10001 when no friend
    /// matches or the index is 0. Needs Appear to have created the dictionary.
    /// </summary>
    public void RefreshButton()
    {
		CurrentSelectKakaoFriendId = DRPlatformMgr.instance.GetInviteID();
			
		foreach(DRTagPlayItemInfo info in tagPlayItemDictionary.Values)
		{
			if(info.name == CurrentSelectKakaoFriendId)
			{
                info.Btn_Select.SetActive(false);
				info.Btn_Selected.SetActive(true);
			}
			else
			{
				info.Btn_Select.SetActive(true);
				info.Btn_Selected.SetActive(false);
			}
		}
		
		int friendIndex = 0;
		DRDataStorageMgr.instance.SetFriendUserNo(CurrentSelectKakaoFriendId);
		
		foreach(DRDataStorageMgr.FakeFriendInfo info in DRDataStorageMgr.instance.GetFakeFrindListInfo().Values)
		{
			if(info.Best_Score_info.m_ServiceNo == CurrentSelectKakaoFriendId)
			{
				friendIndex = info.Best_Score_info.m_CharacterIndex;
				break;
			}
		}
		if(friendIndex == 0)
			friendIndex = 10001;
	
		DRDataStorageMgr.instance.SetFriendCharacterIndex(friendIndex);
    }
	
	public void FriendInviteButtonClick()
	{
		StartCoroutine(FriendInvite());
	}
	
	/// <summary>
	/// Closes this panel and the shop, waits half a second, then opens the ranking screen's invite
	/// view.
	/// </summary>
	IEnumerator FriendInvite()
	{
		CloseTagPanel();
		DRMainUIStateMgr.instance.BLD_Store.GetComponent<DRClickShop>().Close();
		yield return new WaitForSeconds(0.5f);
		DRMainUIStateMgr.instance.BLD_Ranking.GetComponent<DRClickRanking>().OpenInvite();
		yield return null;
	}
	
	/// <summary>
	/// Runs only once the drag has come to rest. index is the slot at the panel's clip x, using the
	/// 145-unit row spacing. For example, clip x 1450 gives index 10: rows 0 to 40 stay active,
	/// higher rows are hidden, and rows 8 to 16 are forced active with image loading on.
	/// </summary>
	public void TagPlayDragOnFinished()
	{
		if(Friend_Party_Root.currentMomentum.magnitude < 0.0001f)
		{
			float xPosition = Friend_Party_Root.panel.clipRange.x;
			int index = (int)(xPosition / 145);
			foreach(int dicKey in tagPlayItemDictionary.Keys)
			{
				DRTagPlayItemInfo script = tagPlayItemDictionary[dicKey];
				if(dicKey < (index - 30) ||dicKey > (index + 30))
				{
					if(script.gameObject.activeInHierarchy)
						script.gameObject.SetActive(false);
				}
				else
				{
					if(script.gameObject.activeInHierarchy == false)
						script.gameObject.SetActive(true);
				}
				
				if(dicKey >= (index - 2) && dicKey <= (index+6))
				{
					script.gameObject.SetActive(true);
					script.UserDownLoadTexture.enabled = true;
				}
							
			}
		}
	}
}
