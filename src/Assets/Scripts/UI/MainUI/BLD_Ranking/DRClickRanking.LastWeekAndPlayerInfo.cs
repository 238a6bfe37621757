/*
 * Drives the ranking screen's popups: the invite-count digits, the last-week result popup, the
 * player detail popup, culling of the scrolling rank list, and the weekly countdown label. Several
 * parts share state across calls. ShowLastWeekRanking fills the three lastweekSpritePos lists
 * before its score loop reads them back through the Get methods. It also hides View_3DUI and
 * UpgradeCamera, which CloseLastWeekRanking turns back on half a second later. OnShowPlayerInfo
 * stores the viewed user's service number in the panel's name for ClickGiftButton to read.
 * RankingTimeCheck and SetFailedSendPacket_LastRankingReward_Count share a counter that makes the
 * timer roll the stored week forward.
 */
using UnityEngine;
using System.Collections;
using Common.Packet;
using System.Collections.Generic;
using System;


// # 친구화면이나 머하니 이런 여러 화면의 랭킹 화면을 제어
public partial class DRClickRanking : MonoBehaviour
{
    /// <summary>
    /// 친구 초대 팝업에 초대 인원수를 표시
    /// </summary>
    public void UpdateInviteCount(string i_inviteCount)
    {
        // The count is drawn one character per sprite, left to right, into Num4, Num3, Num2, Num1.
        // Shorter strings use only the rightmost slots. For "123", Num4 stays hidden, Num3 shows
        // '1', Num2 shows '2' and Num1 shows '3'.
        string inviteCount = i_inviteCount;

        // The upper slots are hidden first so that a shorter count shown after a longer one leaves
        // no stale digits behind.
        invitePanel.Num4.gameObject.SetActive(false);
        invitePanel.Num3.gameObject.SetActive(false);
        invitePanel.Num2.gameObject.SetActive(false);
        invitePanel.Num1.spriteName = string.Format("Img_ShopNum_{0}", 0);
        // count is the index of the next character to draw; each slot that is shown uses one
        // character. With more than four characters only the first four are drawn, so "12345"
        // shows 1, 2, 3, 4.
        int count = 0;
        if (inviteCount.Length > 3)
        {
            invitePanel.Num4.gameObject.SetActive(true);
            invitePanel.Num4.spriteName = string.Format("Img_ShopNum_{0}", inviteCount[count]);
            count++;
        }
        if (inviteCount.Length > 2)
        {
            invitePanel.Num3.gameObject.SetActive(true);
            invitePanel.Num3.spriteName = string.Format("Img_ShopNum_{0}", inviteCount[count]);
            count++;
        }
        if (inviteCount.Length > 1)
        {
            invitePanel.Num2.gameObject.SetActive(true);
            invitePanel.Num2.spriteName = string.Format("Img_ShopNum_{0}", inviteCount[count]);
            count++;
        }
        invitePanel.Num1.gameObject.SetActive(true);
        // Num1 reads inviteCount[count] without a length check, so the string must hold at least
        // one character.
        invitePanel.Num1.spriteName = string.Format("Img_ShopNum_{0}", inviteCount[count]);
    }

    // 닫기 버튼을 누르면 찬구초대 팝업 닫기
    private void CloseInvite()
    {
        // The backdrop is hidden at once, while the panel leaves through an animation coroutine.
        // In this class the first object/resolution pair is used to close a panel and the second
        // pair to open one, so here the invite panel is closing and nothing opens.
        invitePanel.Black_BG.SetActive(false);
        // Each known resolution passes itself to the animation; any other value, Error included,
        // falls back to R5_4.
        switch (DRGameMgr.instance.CurResolution)
        {
            case DRGameMgr.eResolution.R16_10:
                StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation(invitePanel.THIS, DRGameMgr.eResolution.R16_10,
                null, 
                    DRGameMgr.eResolution.Error, 
                    DRMainUIStateMgr.UIState.Error));
                break;
            case DRGameMgr.eResolution.R16_9:
                StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation(invitePanel.THIS, DRGameMgr.eResolution.R16_9,
                    null, 
                 DRGameMgr.eResolution.Error,
                 DRMainUIStateMgr.UIState.Error));
                break;
            case DRGameMgr.eResolution.R3_2:
                StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation(invitePanel.THIS, DRGameMgr.eResolution.R3_2,
                    null, 
                DRGameMgr.eResolution.Error,
                DRMainUIStateMgr.UIState.Error));
                break;
            case DRGameMgr.eResolution.R4_3:
                StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation(invitePanel.THIS, DRGameMgr.eResolution.R4_3,
                    null, 
                DRGameMgr.eResolution.Error, 
                DRMainUIStateMgr.UIState.Error));
                break;
            default:
                StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation(invitePanel.THIS, DRGameMgr.eResolution.R5_4,
                    null, 
                DRGameMgr.eResolution.Error, 
                DRMainUIStateMgr.UIState.Error));
                break;
        }
    }

    #region Ranking LastWeek Win
    /// <summary>
    /// Builds the ten local positions for one score-box layout. Entries 0–7 go to the digit sprites
    /// and entries 8–9 to ScoreSprite[8] and ScoreSprite[9], which sit lower. Clear runs first
    /// because ShowLastWeekRanking rebuilds all three lists each time it is called; without it the
    /// lists would keep growing.
    /// </summary>
    private void SetLastweekPos1()
    {
        lastweekSpritePos1.Clear();
        lastweekSpritePos1.Add(new Vector3(-268f, 3f, 0f));
        lastweekSpritePos1.Add(new Vector3(-232f, 3f, 0f));
        lastweekSpritePos1.Add(new Vector3(-186f, 3f, 0f));
        lastweekSpritePos1.Add(new Vector3(-150f, 3f, 0f));
        lastweekSpritePos1.Add(new Vector3(-115f, 3f, 0f));
        lastweekSpritePos1.Add(new Vector3(-67f, 3f, 0f));
        lastweekSpritePos1.Add(new Vector3(-31f, 3f, 0f));
        lastweekSpritePos1.Add(new Vector3(3f, 3f, 0f));
        lastweekSpritePos1.Add(new Vector3(-207f, -7f, 0f));
        lastweekSpritePos1.Add(new Vector3(-90f, -7f, 0f));
    }

    /// <summary>
    /// Returns the field itself, so callers read the list most recently built by SetLastweekPos1.
    /// </summary>
    private List<Vector3> GetLastweekPos1()
    {
        return lastweekSpritePos1;
    }

    /// <summary>
    /// Same shape as layout 1. It is chosen for 7- and 4-digit scores and differs only in a few x
    /// offsets.
    /// </summary>
    private void SetLastweekPos2()
    {
        lastweekSpritePos2.Clear();
        lastweekSpritePos2.Add(new Vector3(-268f, 3f, 0f));
        lastweekSpritePos2.Add(new Vector3(-222f, 3f, 0f));
        lastweekSpritePos2.Add(new Vector3(-186f, 3f, 0f));
        lastweekSpritePos2.Add(new Vector3(-150f, 3f, 0f));
        lastweekSpritePos2.Add(new Vector3(-103f, 3f, 0f));
        lastweekSpritePos2.Add(new Vector3(-67f, 3f, 0f));
        lastweekSpritePos2.Add(new Vector3(-31f, 3f, 0f));
        lastweekSpritePos2.Add(new Vector3(3f, 3f, 0f));
        lastweekSpritePos2.Add(new Vector3(-244f, -7f, 0f));
        lastweekSpritePos2.Add(new Vector3(-127f, -7f, 0f));
    }

    private List<Vector3> GetLastweekPos2()
    {
        return lastweekSpritePos2;
    }

    /// <summary>
    /// Layout used for every score length not handled by layouts 1 and 2, such as 6 or 3 digits.
    /// </summary>
    private void SetLastweekPos3()
    {
        lastweekSpritePos3.Clear();
        lastweekSpritePos3.Add(new Vector3(-268f, 3f, 0f));
        lastweekSpritePos3.Add(new Vector3(-232f, 3f, 0f));
        lastweekSpritePos3.Add(new Vector3(-197f, 3f, 0f));
        lastweekSpritePos3.Add(new Vector3(-150f, 3f, 0f));
        lastweekSpritePos3.Add(new Vector3(-115f, 3f, 0f));
        lastweekSpritePos3.Add(new Vector3(-77f, 3f, 0f));
        lastweekSpritePos3.Add(new Vector3(-31f, 3f, 0f));
        lastweekSpritePos3.Add(new Vector3(3f, 3f, 0f));
        lastweekSpritePos3.Add(new Vector3(-173f, -7f, 0f));
        lastweekSpritePos3.Add(new Vector3(-127f, -7f, 0f));
    }

    private List<Vector3> GetLastweekPos3()
    {
        return lastweekSpritePos3;
    }

    /// <summary>
    /// After five seconds the popup is closed only if it is still active, so a popup the user
    /// already closed is not animated out a second time.
    /// </summary>
    private IEnumerator LastWeekdelay()
    {
        yield return new WaitForSeconds(5f);

        if (lastWeek.activeSelf) CloseLastWeekRanking();
    }

    public void ShowLastWeekRanking(CS_RANKING_LAST_WEEK_INFO i_info, int i_GiftPoint)
    {
        // The position lists must be filled before the score loop below indexes them with j from 0
        // to 9.
        SetLastweekPos1();
        SetLastweekPos2();
        SetLastweekPos3();
        // Opens the lastWeek panel through the second, opening pair, with no panel closing.
        StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation(null,
            DRGameMgr.eResolution.Error,
            lastWeek,
            DRGameMgr.instance.CurResolution,
            DRMainUIStateMgr.UIState.Error));

        // The 3D view and upgrade camera stay hidden while the popup is up; ShowAnotherCameraPanel
        // turns them back on after the popup closes.
        View_3DUI.SetActive(false);
        UpgradeCamera.SetActive(false);

        int winFriend = 0;
        int prizePoint = i_GiftPoint;
        CS_RANKING_INFO[] rankingList = null;
        CS_MEMBER_FRIENDS_INFO friendsInfo = null;
        int totalRankCount = 0;
        int myScore = 0;
        int myPosition = 0;
        int totalFriendCount = 0;
        #region 무슨 일을 하는지 잘 모름
        // Adds the reward to the stored gift points; each full 100 points becomes one gift count
        // and the remainder is kept. For example, 80 stored plus a 50 reward gives 130, so the
        // gift count rises by 1 and 30 points are kept. This runs even when i_info is null.
        int preUpdateGiftPoint = DRDataStorageMgr.instance.GetMemberInfo().m_iGiftPoint;
        preUpdateGiftPoint += i_GiftPoint;
        int giftCount = preUpdateGiftPoint / 100;

        CS_MEMBER_INFO memberInfo = DRDataStorageMgr.instance.GetMemberInfo();
        int prevCount = memberInfo.m_iGiftCount;
        memberInfo.m_iGiftCount = prevCount + giftCount;
        int prevPoint = memberInfo.m_iGiftPoint;
        preUpdateGiftPoint %= 100;
        memberInfo.m_iGiftPoint = preUpdateGiftPoint;
        DRDataStorageMgr.instance.SetMemberInfo(memberInfo, false, false);
        #endregion

        // When i_info is null, the labels and rows keep whatever they showed last, and myScore and
        // myPosition stay 0 for the rank and score drawing below.
        if (i_info != null)
        {

            totalRankCount = i_info.m_RankingInfo.Length;          //1) 점수 정보

            myScore = i_info.m_MyScore;               //2)  1~3등까지의 랭킹정보중 나머지에서 내가 몇몇인지

            myPosition = i_info.m_MyRankNo;
            totalFriendCount = i_info.m_AttendFriendCount;
            // The number of friends beaten is the attending count minus the player's own rank; 10
            // attending at rank 3 gives 7. A score of zero or less shows 0.
            winFriend = totalFriendCount - myPosition;
            if (myScore <= 0)
            {
                winFriend = 0;
            }
            lastWeekRankingInfo.join_Friend.text = totalFriendCount.ToString();
            lastWeekRankingInfo.Win_Friend.text = winFriend.ToString();
            lastWeekRankingInfo.PresentPoint.text = prizePoint.ToString();

            // At most four rows are filled. A longer list has its first four entries copied into a
            // new array; a list of four or fewer is used as received.
            if (totalRankCount > 4)
            {
                rankingList = new CS_RANKING_INFO[4];
            }
            else
            {
                rankingList = i_info.m_RankingInfo;
            }
            for (int i = 0; i < rankingList.Length; i++)
            {
                rankingList[i] = i_info.m_RankingInfo[i];
                // A null entry hides that row instead of drawing it.
                if (rankingList[i] == null)                                   //1~3등까지 position info
                {
                    lastWeekRankingInfo.UserInfo[i].User_Info.SetActive(false);
                }
                else
                {
                    lastWeekRankingInfo.UserInfo[i].User_Info.SetActive(true);
                    // m_MyRankNo is 1-based and row i is 0-based, so the player's own row is
                    // myPosition - 1. That row takes the nickname from the local platform user.
                    if (myPosition - 1 == i)
                    {
                        lastWeekRankingInfo.UserInfo[i].NameLabel.text = DRPlatformMgr.instance.GetLocalUserInfo().nickName;
                    }
                    else
                    {
                        friendsInfo = DRDataStorageMgr.instance.GetFriendsInfo(rankingList[i].m_UserNo);
                        if (friendsInfo != null)
                        {
                        }
                    }                    
                    String scoreTemp = rankingList[i].m_Score.ToString();
                    int lenScore = scoreTemp.Length;

                    
                    // The layout is picked from the score's digit count: 8 or 5 digits use layout
                    // 1, 7 or 4 use layout 2, and every other length uses layout 3.
                    CiperKind whatKind = CiperKind.Child_Cipher_Pos_1;
                    if (lenScore == 8 || lenScore == 5)
                    {
                        whatKind = CiperKind.Child_Cipher_Pos_1;
                    }
                    else if (lenScore == 7 || lenScore == 4)
                    {
                        whatKind = CiperKind.Child_Cipher_Pos_2;
                    }
                    else
                    {
                        whatKind = CiperKind.Child_Cipher_Pos_3;
                    }
                    // ScoreSprite[8] and ScoreSprite[9] are the two lower sprites. Both appear at
                    // 7 digits or more, only [8] appears at 4 to 6 digits, and neither is switched
                    // on for shorter scores.
                    if (lenScore >= 7)                 //5) 1~3등의 점수상자에 있는 숫자들이 어느쪽에 붙어있느냐? 1: 왼쪽, 3: 오른쪽
                    {
                        lastWeekRankingInfo.UserInfo[i].ScoreSprite[8].gameObject.SetActive(true);
                        lastWeekRankingInfo.UserInfo[i].ScoreSprite[9].gameObject.SetActive(true);
                    }
                    else if (lenScore >= 4)
                    {
                        lastWeekRankingInfo.UserInfo[i].ScoreSprite[8].gameObject.SetActive(true);
                    }

                    // Each digit character of the score names its sprite, so a score of 4512 sets
                    // sprites 0 to 3 to '4', '5', '1', '2'.
                    for (int j = 0; j < lenScore; j++)
                    {
                        lastWeekRankingInfo.UserInfo[i].ScoreSprite[j].gameObject.SetActive(true);
                        lastWeekRankingInfo.UserInfo[i].ScoreSprite[j].spriteName =
                    string.Format("Img_ranking_score_{0}", scoreTemp[j]);
                    }
                    // All ten sprites are placed from the chosen list, hidden ones included, so
                    // each layout list needs at least ten entries.
                    for (int j = 0; j < 10; j++)
                    {
                        if (whatKind == CiperKind.Child_Cipher_Pos_1)
                        {
                            lastWeekRankingInfo.UserInfo[i].ScoreSprite[j].transform.localPosition = GetLastweekPos1()[j];
                        }
                        else if (whatKind == CiperKind.Child_Cipher_Pos_2)
                        {
                            lastWeekRankingInfo.UserInfo[i].ScoreSprite[j].transform.localPosition = GetLastweekPos2()[j];
                        }
                        else if (whatKind == CiperKind.Child_Cipher_Pos_3)
                        {
                            lastWeekRankingInfo.UserInfo[i].ScoreSprite[j].transform.localPosition = GetLastweekPos3()[j];
                        }
                    }
                }
            }
        }

        // The own rank is spread over RankSprite_1 to RankSprite_4, thousands down to units. Each
        // digit place switches on its own sprite and every lower one. The m_MyRankNo checks keep
        // inner zeros visible. For rank 1005: 1005 / 1000 = 1 turns on all four; after % 1000 the
        // hundreds digit is 0 but the rank is at least 1000, so _2 shows '0'; _3 shows '0'; _4
        // shows '5'. Rank 7 lights only _4, and rank 0 lights none.
        if ((myPosition / 1000) > 0)
        {
            lastWeekRankingInfo.lacalUserRank.transform.FindChild("RankSprite_1").gameObject.SetActive(true);
            lastWeekRankingInfo.lacalUserRank.transform.FindChild("RankSprite_2").gameObject.SetActive(true);
            lastWeekRankingInfo.lacalUserRank.transform.FindChild("RankSprite_3").gameObject.SetActive(true);
            lastWeekRankingInfo.lacalUserRank.transform.FindChild("RankSprite_4").gameObject.SetActive(true);
            lastWeekRankingInfo.lacalUserRank.transform.FindChild("RankSprite_1").GetComponent<UISprite>().spriteName
                = string.Format("Img_ranking_score_{0}", (myPosition / 1000));
        }
        myPosition %= 1000;
        if ((myPosition / 100) > 0 || (i_info != null && i_info.m_MyRankNo >= 1000))
        {
            lastWeekRankingInfo.lacalUserRank.transform.FindChild("RankSprite_2").gameObject.SetActive(true);
            lastWeekRankingInfo.lacalUserRank.transform.FindChild("RankSprite_3").gameObject.SetActive(true);
            lastWeekRankingInfo.lacalUserRank.transform.FindChild("RankSprite_4").gameObject.SetActive(true);
            lastWeekRankingInfo.lacalUserRank.transform.FindChild("RankSprite_2").GetComponent<UISprite>().spriteName
            = string.Format("Img_ranking_score_{0}", (myPosition / 100));
        }
        myPosition %= 100;
        if ((myPosition / 10) > 0 || (i_info != null && i_info.m_MyRankNo >= 100))
        {
            lastWeekRankingInfo.lacalUserRank.transform.FindChild("RankSprite_3").gameObject.SetActive(true);
            lastWeekRankingInfo.lacalUserRank.transform.FindChild("RankSprite_4").gameObject.SetActive(true);
            lastWeekRankingInfo.lacalUserRank.transform.FindChild("RankSprite_3").GetComponent<UISprite>().spriteName
          = string.Format("Img_ranking_score_{0}", (myPosition / 10));
        }
        myPosition %= 10;
        if (myPosition > 0 || (i_info != null && i_info.m_MyRankNo >= 10))
        {
            lastWeekRankingInfo.lacalUserRank.transform.FindChild("RankSprite_4").gameObject.SetActive(true);
            lastWeekRankingInfo.lacalUserRank.transform.FindChild("RankSprite_4").GetComponent<UISprite>().spriteName
       = string.Format("Img_ranking_score_{0}", myPosition);
        }

        // The local score uses one prefab per digit count, localUserScoreSprite[length - 1]. Its
        // children Sprite_1 to Sprite_n receive the digits in order. The bool cast uses Unity's
        // existence test, and children that cannot be found are skipped.
        String ltTemp = myScore.ToString();
        GameObject ltScore = null;
        if (ltTemp.Length > 0 && (bool)lastWeekRankingInfo.localUserScoreSprite[ltTemp.Length - 1])
        {
            ltScore = lastWeekRankingInfo.localUserScoreSprite[ltTemp.Length - 1];
            ltScore.gameObject.SetActive(true);
        }
        Transform tls;
        for (int i = 1; i <= ltTemp.Length; i++)
        {
            tls = ltScore.transform.FindChild(string.Format("Sprite_{0}", i));
            if (tls == null)
            {
                continue;
            }
            tls.GetComponent<UISprite>().spriteName = 
                string.Format("Img_ranking_score_{0}", ltTemp[i - 1]);
        }

    }

    private void CloseLastWeekRanking()
    {
        // Closes the popup through the first, closing pair and opens nothing in its place.
        StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation(lastWeek,
            DRGameMgr.instance.CurResolution,
            null,
            DRGameMgr.eResolution.Error,
            DRMainUIStateMgr.UIState.Error));
        // The coroutine is started and stopped by name, because StopCoroutine(string) only cancels
        // coroutines started by name. A second close therefore restarts the half-second wait
        // instead of adding another one.
        StopCoroutine("ShowAnotherCameraPanel");
        StartCoroutine("ShowAnotherCameraPanel");

    }

    /// <summary>
    /// The 3D view and upgrade camera come back half a second after the close begins, once the
    /// popup's animation has had time to run.
    /// </summary>
    private IEnumerator ShowAnotherCameraPanel()
    {
        yield return new WaitForSeconds(.5f);
        View_3DUI.SetActive(true);
        UpgradeCamera.SetActive(true);
    }
    #endregion

    #region  친구 상세
    // 유저 상세정보를 보는 팝업을 열때 불러주는 메서드 
    public void ShowPlayerInfo(long i_UserNo)
    {
        // The colliders of the three UI cameras are turned on first. The current rankers are then
        // searched for the user, and a detail request is sent with the user and DB numbers of the
        // first match. If no ranker matches, no request is sent.
        DRMainUIStateMgr.instance.View_Camera.collider.enabled = true;
        DRMainUIStateMgr.instance.MainUI_Camera.collider.enabled = true;
        DRMainUIStateMgr.instance.UpgradeUI_Camera.collider.enabled = true;
		foreach (DRDataStorageMgr.FakeFriendInfo _item in DRDataStorageMgr.instance.GetTotalCurRankersInfo().Values)
		{
            if (_item.Best_Score_info.m_UserNo == i_UserNo)
            {
                DRNetworkMgr.instance.SEND_PACKET_CG_COMMUNITY_REQUEST_OTHER_MEMBER_DETAIL_INFO_SYN(_item.Best_Score_info.m_UserNo, _item.Best_Score_info.m_DBNo);
                break;
            }
		}
    }

    // 가끔 블럭할 경우가 있어서 예외를 둠.
    public void SetRefuseFriend(string i_serviceNo)
    {
        // The rank row is found through a child of the drag panel named by the service number. A
        // missing row or a missing DRShowMainRankList returns without touching any data.
        Transform RefuseFriend = Rank_Drag_Panel.transform.FindChild(i_serviceNo);
        if (RefuseFriend == null)
        {
            return;
        }
        DRShowMainRankList DRShowMainRank = RefuseFriend.GetComponent<DRShowMainRankList>();
        if (DRShowMainRank == null)
        {
            return;
        }
        // Marks the friend as refusing, then shows only the off sprite among the row's five portal
        // sprites.
        DRDataStorageMgr.instance.GetFriendsInfo(i_serviceNo).m_IsTicketRefuse = 1;
        DRShowMainRank.Potal_Friend_Sprite_Done.SetActive(false);
        DRShowMainRank.Potal_Friend_Sprite_off.SetActive(true);
        DRShowMainRank.Potal_Friend_Sprite_Send.SetActive(false);
        DRShowMainRank.Potal_me_Sprite_on.SetActive(false);
        DRShowMainRank.Potal_me_Sprite_time.SetActive(false);
    }

    public void OnShowPlayerInfo(DRMainUIStateMgr.UserDetailInfo i_info, bool isMyInfo = false)
    {
        // These IDs are used as fallbacks when the user's own character or pet ID is not in its
        // table.
        int charID = 10001;
        int petID = 21010;
        // Btn_Friend_01 ends up hidden in each branch, both for the player's own info and for
        // other users.
        if (isMyInfo)
        {
            showUserInfo.Btn_Friend_01.SetActive(false);
        }
        else
		{
            if (DRDataStorageMgr.instance.IsIOSReviewOn())
            {
                showUserInfo.Btn_Friend_01.SetActive(false);
            }
            else
            {
                showUserInfo.Btn_Friend_01.SetActive(false);
            }
		}

        DRCharacterData _char_data = null;
        if (DRGameMgr.instance.characterTableData.ContainsKey(i_info.CharID))
        {
            _char_data = DRGameMgr.instance.characterTableData[i_info.CharID];
        }
        DRPetData _pet_data = null;
        if (DRGameMgr.instance.petTableData.ContainsKey(i_info.PetID))
        {
            _pet_data = DRGameMgr.instance.petTableData[i_info.PetID];
        }


        // Starts the photo download; the default photo is shown until it completes.
        StartCoroutine(ShowMailImage(i_info.userTextureUrl, showUserInfo.User_Photo));        //1) 유저 사진

        Debug.Log("i_info.userTextureUrl : " + i_info.userTextureUrl);

        // "{0:#,0}" groups thousands under the current culture, so 1234567 becomes "1,234,567"
        // with a comma separator.
        showUserInfo.Best_Depth.text = string.Format("{0:#,0}", i_info.BestDepth);            //2) 최고 깊이 3) 최고 스코어 4) 닉네임 5) 레벨
        showUserInfo.Best_Score.text = string.Format("{0:#,0}", i_info.BestScore);
        showUserInfo.nickName.text = i_info.nickName;
        showUserInfo.User_LV.text = i_info.UserLV.ToString();



        GameObject charModel = null;
        GameObject petModel = null;

        // The old models are removed before the new one is spawned under obj_Char_Position.
        // Destroy is deferred to the end of the frame, so childCount does not shrink while the
        // loop runs, and for the rest of the frame the old children sit next to the new model. The
        // model is scaled by 2.2, and then the container's rotation, scale and position are taken
        // from showUserInfo.
        if (_char_data != null)
        {                                                               
            //6) 캐릭 정보(장착)
            if (showUserInfo.obj_Char_Position.transform.childCount > 0)
            {
                for (int i = 0; i < showUserInfo.obj_Char_Position.transform.childCount; i++)
                {
                    Destroy(showUserInfo.obj_Char_Position.transform.GetChild(i).gameObject);
                }
            }
            showUserInfo.Char_LV.text = string.Format("LV.{0}", _char_data.Level);
            showUserInfo.Char_name.text = _char_data.Name;
            charModel =
                DR3DUIViewer.instance.ViewCharacterModel(_char_data.model_prefab, Vector3.zero, showUserInfo.obj_Char_Position);
            charModel.transform.localEulerAngles = showUserInfo.Char_Rotate;
            charModel.transform.localScale = new Vector3(2.2f, 2.2f, 2.2f);
            showUserInfo.obj_Char_Position.transform.localScale = showUserInfo.Char_Scale;
            showUserInfo.obj_Char_Position.transform.localPosition = showUserInfo.Char_Position;
        }
        else
        {
            // If the fallback character is also missing from the table, the labels and model from
            // the last user shown remain on screen.
            if (DRGameMgr.instance.characterTableData.ContainsKey(charID))
            {
                _char_data = DRGameMgr.instance.characterTableData[charID];
            }
            if (_char_data != null)
            {
                if (showUserInfo.obj_Char_Position.transform.childCount > 0)
                {
                    for (int i = 0; i < showUserInfo.obj_Char_Position.transform.childCount; i++)
                    {
                        Destroy(showUserInfo.obj_Char_Position.transform.GetChild(i).gameObject);
                    }
                }
                showUserInfo.Char_LV.text = string.Format("LV.{0}", _char_data.Level);
                showUserInfo.Char_name.text = _char_data.Name;
                charModel =
                    DR3DUIViewer.instance.ViewCharacterModel(_char_data.model_prefab, Vector3.zero, showUserInfo.obj_Char_Position);
                charModel.transform.localEulerAngles = showUserInfo.Char_Rotate;
                charModel.transform.localScale = new Vector3(2.2f, 2.2f, 2.2f);
                showUserInfo.obj_Char_Position.transform.localScale = showUserInfo.Char_Scale;
                showUserInfo.obj_Char_Position.transform.localPosition = showUserInfo.Char_Position;
            }
        }

        // The pet follows the same steps as the character, under obj_Pet_Position and with the pet
        // table.
        if (_pet_data != null)
        {
            if (showUserInfo.obj_Pet_Position.transform.childCount > 0)
            {          //7) 펫 정보 (장착)
                for (int i = 0; i < showUserInfo.obj_Pet_Position.transform.childCount; i++)
                {
                    Destroy(showUserInfo.obj_Pet_Position.transform.GetChild(i).gameObject);
                }
            }
            showUserInfo.Pet_LV.text = string.Format("LV.{0}", _pet_data.level);
            showUserInfo.Pet_name.text = _pet_data.name;
            petModel =
                DR3DUIViewer.instance.ViewPetModel(_pet_data.pet_model_prefab, Vector3.zero, showUserInfo.obj_Pet_Position);
            petModel.transform.localEulerAngles = showUserInfo.Pet_Rotate;
            petModel.transform.localScale = new Vector3(2.2f, 2.2f, 2.2f);
            showUserInfo.obj_Pet_Position.transform.localScale = showUserInfo.Pet_Scale;
            showUserInfo.obj_Pet_Position.transform.localPosition = showUserInfo.Pet_Position;
        }
        else
        {
            if (DRGameMgr.instance.petTableData.ContainsKey(petID))
            {
                _pet_data = DRGameMgr.instance.petTableData[petID];
            }
            if (_pet_data != null)
            {
                if (showUserInfo.obj_Pet_Position.transform.childCount > 0)
                {          
                    for (int i = 0; i < showUserInfo.obj_Pet_Position.transform.childCount; i++)
                    {
                        Destroy(showUserInfo.obj_Pet_Position.transform.GetChild(i).gameObject);
                    }
                }
                showUserInfo.Pet_LV.text = string.Format("LV.{0}", _pet_data.level);
                showUserInfo.Pet_name.text = _pet_data.name;
                petModel =
                    DR3DUIViewer.instance.ViewPetModel(_pet_data.pet_model_prefab, Vector3.zero, showUserInfo.obj_Pet_Position);
                petModel.transform.localEulerAngles = showUserInfo.Pet_Rotate;
                petModel.transform.localScale = new Vector3(2.2f, 2.2f, 2.2f);
                showUserInfo.obj_Pet_Position.transform.localScale = showUserInfo.Pet_Scale;
                showUserInfo.obj_Pet_Position.transform.localPosition = showUserInfo.Pet_Position;
            }
        }
        // Each of the three relic slots shows its icon when its ID is in the relic table and is
        // hidden otherwise.
        DRRelicListData reLic_Data1 = null;
        DRRelicListData reLic_Data2 = null;
        DRRelicListData reLic_Data3 = null;
        if (DRGameMgr.instance.relicTableData.ContainsKey(i_info.EquipRelicID_1))
        {
            reLic_Data1 = DRGameMgr.instance.relicTableData[i_info.EquipRelicID_1];
        }
        if (DRGameMgr.instance.relicTableData.ContainsKey(i_info.EquipRelicID_2))
        {
            reLic_Data2 = DRGameMgr.instance.relicTableData[i_info.EquipRelicID_2];
        }
        if (DRGameMgr.instance.relicTableData.ContainsKey(i_info.EquipRelicID_3))
        {
            reLic_Data3 = DRGameMgr.instance.relicTableData[i_info.EquipRelicID_3];
        }
        if (reLic_Data1 != null)
        {
            showUserInfo.Relic_1.gameObject.SetActive(true);
            showUserInfo.Relic_1.spriteName = reLic_Data1.relic_iconRSC;
        }
        else
        {
            showUserInfo.Relic_1.gameObject.SetActive(false);
        }
        if (reLic_Data2 != null)
        {
            showUserInfo.Relic_2.gameObject.SetActive(true);
            showUserInfo.Relic_2.spriteName = reLic_Data2.relic_iconRSC;
        }
        else
        {
            showUserInfo.Relic_2.gameObject.SetActive(false);
        }
        if (reLic_Data3 != null)
        {
            showUserInfo.Relic_3.gameObject.SetActive(true);
            showUserInfo.Relic_3.spriteName = reLic_Data3.relic_iconRSC;
        }
        else
        {
            showUserInfo.Relic_3.gameObject.SetActive(false);
        }
        // The panel's name carries the viewed user's service number; ClickGiftButton reads it back
        // as the gift target.
        showUserInfo.THIS.name = i_info.serviceNo;
        DRMainUIControl.instance.OpenRankingUserInfoPanel();
    }
    #endregion

    private IEnumerator ShowMailImage(string url, UITexture i_texture)
    {
        // The default photo is set first so the previous user's photo is not left showing during
        // the download.
        i_texture.mainTexture = DefaultUserPhoto;
        // The coroutine yields until the WWW request finishes. Only a request with no error
        // replaces the texture, and the using block disposes the request afterwards.
        using (WWW www = new WWW(url))
        {
            yield return www;

            if (www.error == null)
            {
                i_texture.mainTexture = www.texture;
            }
        }
    }

	void ClosePlayerInfo()
	{
        // Closes the detail panel and brings Base_Panel back in under the current resolution.
        StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation(showUserInfo.THIS,
            DRGameMgr.instance.CurResolution,
            DRMainUIStateMgr.instance.Base_Panel.gameObject,
            DRGameMgr.instance.CurResolution,
            DRMainUIStateMgr.UIState.Error));
	}

	public void ClickMyInfo()
    {
    }

    public void onDragFinished()
    {
        // Culling runs only once the scroll has effectively stopped, when its momentum is below
        // 0.0001.
        if (RankPanel.currentMomentum.magnitude < 0.0001f)
        {
            float pos = RankPanel.panel.clipRange.x;
            // pos_value is the item index at the clip centre, truncated. For example, a clip x of
            // 500 with an interval of 100 gives 5. Items 30 indices or more away from it are
            // deactivated and nearer ones are activated.
            int pos_value = (int)(pos / Rank_Child_interval);

            foreach (var value in RankDictionary.Keys)
            {
                DRShowMainRankList sbs = RankDictionary[value];
                if (value < (pos_value - 30) || value > (pos_value + 30))
                {
                    if (sbs.gameObject.activeInHierarchy)
                    {
                        sbs.gameObject.SetActive(false);
                    }
                }
                else
                {
                    if (!(sbs.gameObject.activeInHierarchy))
                    {
                        sbs.gameObject.SetActive(true);
                    }
                }

                // Items from pos_value - 2 to pos_value + 6 are forced active and their textures
                // are loaded; with pos_value 5 that is keys 3 to 11.
                if (value >= (pos_value - 2) && value <= (pos_value + 6))
                {
                    sbs.gameObject.SetActive(true);
                    sbs.UserDownLoadTexture.ShowTexture();
                }
            }
        }
    }

    private IEnumerator CheckRankRefresh()
    {
        // Polls every 0.2 seconds and keeps waiting for as long as the friend-ranking
        // acknowledgement has not arrived.
        while (true)
        {
            yield return new WaitForSeconds(0.2f);
            if (DRNetworkMgr.instance.currentAckEvent == DRNetworkMgr.Packet_Ack_Event.Friend_Ranking_AckSuccess)
                break;
        }

        // Springs the rank panel to (100, 135, 0) with strength 13 before items are set up.
        SpringPanel.Begin(RankPanel.gameObject, new Vector3(100f, 135f, 0f), 13f);

        StartCoroutine(SettingRankItem());
    }

    private IEnumerator SettingRankItem()
    {
        yield return null;
    }

    /// <summary>
    /// do not showup to user
    /// </summary>
    public void RankingTimeCheck()
    {
        // The timer only updates in the scene named "Main_Secne"; in any other scene it returns at
        // once.
        if (Application.loadedLevelName != "Main_Secne")
        {
            return;
        }
        if (DRDataStorageMgr.instance.GetWeekRankingInfo() != null)
        {
            // 보상 로직 이전에 패킷대기가 안됐을경우 한주 뒤의 보상을 받을 수도 있어서 주별 정보를 업데이트 시켜줌
            if (failedSendPacket_LastRankingReward_Count > 0)
            {
                CS_WEEK_BASE_INFO tempWeekRankingTempInfo = new CS_WEEK_BASE_INFO();
                tempWeekRankingTempInfo.m_StartTime = DateTime.Now;
                tempWeekRankingTempInfo.m_EndTime = DateTime.Now.AddDays(7);
                tempWeekRankingTempInfo.m_WeekNo = DRDataStorageMgr.instance.GetWeekRankingInfo().m_WeekNo + 1;

                DRDataStorageMgr.instance.SetWeekRankingInfo(tempWeekRankingTempInfo);
            }
            CS_WEEK_BASE_INFO tempWeekRankingInfo = DRDataStorageMgr.instance.GetWeekRankingInfo();
            // The remaining time is the end time minus local time shifted by the server time gap.
            // Once it goes negative the counter is raised, so the next tick rolls the week
            // forward.
            TimeSpan _time = tempWeekRankingInfo.m_EndTime - (DateTime.Now.Add(DRDataStorageMgr.instance.GetTimeGap()));
            if (_time.Ticks < 0)
            {
                failedSendPacket_LastRankingReward_Count++;
            }
            // Message 994 is filled with days, hours, minutes and seconds; 1 day and 2 hours left
            // gives 1, 2, 0, 0.
            TimeLabel.text = string.Format(DRNotiMessage.instance.GetMessage(994), _time.Days, _time.Hours, _time.Minutes, _time.Seconds);
        }
    }



    public void StopRankingTimeCheck()
    {
        // Cancels the repeating call by the same method name that StartRankingTimeCheck scheduled.
        this.CancelInvoke("RankingTimeCheck");
    }

    public void StartRankingTimeCheck()
    {
        // Runs the timer at once and then every second. Calling this twice without
        // StopRankingTimeCheck schedules two repeats.
        this.InvokeRepeating("RankingTimeCheck", 0f, 1f);
    }

    public void SetFailedSendPacket_LastRankingReward_Count()
    {
        // Raising the counter makes the next RankingTimeCheck tick replace the stored week info
        // with the following week.
        failedSendPacket_LastRankingReward_Count++;
    }

    public void ClickGiftButton()
    {
        // The target is the service number that OnShowPlayerInfo stored in the panel's name; the
        // gift bank is then opened through the bank building's DRClickBank.
        DRSendPresentMgr.instance.SetSendPresentTarget(showUserInfo.THIS.name);
        DRMainUIStateMgr.instance.BLD_Bank.GetComponent<DRClickBank>().OpenGiftBank();
    }
}
