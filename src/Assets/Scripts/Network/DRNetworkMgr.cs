/*
 * Handles the server's replies for system features (attendance, notices, the tutorial reward,
 * coupons, rankings, the review reward, cross banners, quests and recommendations) and builds some
 * outgoing community requests. Each ON_ handler turns the raw bytes into its packet type with
 * Encrypter.Deserialize, stores the results in DRDataStorageMgr and then updates the UI through
 * DRMainUIStateMgr. Some handlers set currentAckEvent so other code can see that a reply arrived.
 * Others start the next request themselves: notices lead to week ranking info, my ranking leads to
 * a total ranking page, and event quest info leads to a quest accept. Most SEND_ methods copy the
 * auth serial and user number from DRDataStorageMgr and pass the packet to SendPacket with the
 * game server URL. OnApplicationPause sends a pending review reward request and a heartbeat.
 */
using UnityEngine;
using LitJson;
using Common;

public partial class DRNetworkMgr : MonoBehaviour
{
    /// <summary>
    /// Always stores the attendance day count. The reward steps run only when m_bAbleReward is
    /// exactly 1: they replace the stored member info, set the day on the attendance window, open
    /// it and build the reward popup. Any other value, such as 0, only updates the count.
    /// </summary>
    public void ON_PACKET_CG_SYSTEM_ATTENDANCE_REWARD_ACK(byte[] i_packet)
    {
        Common.Packet.PACKET_CG_SYSTEM_ATTENDANCE_REWARD_ACK tempPacket = new Common.Packet.PACKET_CG_SYSTEM_ATTENDANCE_REWARD_ACK();
        // Later lines read only the deserialized object; the generic argument selects the packet
        // layout used to read the bytes.
        tempPacket = Common.Util.Encrypter.Deserialize<Common.Packet.PACKET_CG_SYSTEM_ATTENDANCE_REWARD_ACK>(i_packet);

        // Runs before the reward check, so the stored count changes even when the server grants no
        // reward.
        DRDataStorageMgr.instance.SetAttendanceCount(tempPacket.m_iDayCount);
        if (tempPacket.m_bAbleReward == 1)
        {
            // Stores the server's member snapshot before RewardSetting is called with the same
            // member info.
            DRDataStorageMgr.instance.SetMemberInfo(tempPacket.m_MemberInfo, false, false);
            DRMainUIStateMgr.instance.AttendanceRewardSystem.DailyCountSetting(tempPacket.m_iDayCount);
            DRMainUIStateMgr.instance.AttendanceRewardSystem.Open();
#region 보상팝업 세팅
            // RewardSetting is shared with the quest and recommendation handlers. A non-null
            // result carries a petId and an isUpgrade flag for the reward view; with null, no pet
            // is shown.
            DRNetworkMgr.PetTempData petData = RewardSetting(tempPacket.m_MemberInfo, tempPacket.m_MemberItemInfo, tempPacket.m_ItemEquipInfo);
            if (petData != null)
            {
                DRMainUIStateMgr.instance.AttendanceRewardSystem.AttendanceRewardControllStript.SetRewardPet(petData.petId, petData.isUpgrade);
            }
#endregion
        }
    }


    /// <summary>
    /// Stores the notice reply and then asks for week ranking info. The week ranking reply sets
    /// Notice_And_EventInfoAckSuccess, so that event means both requests have finished.
    /// </summary>
    public void ON_PACKET_CG_SYSTEM_REQUEST_NOTICE_ACK(byte[] i_packet)
    {
        Common.Packet.PACKET_CG_SYSTEM_REQUEST_NOTICE_ACK tempPacket = new Common.Packet.PACKET_CG_SYSTEM_REQUEST_NOTICE_ACK();
        tempPacket = Common.Util.Encrypter.Deserialize<Common.Packet.PACKET_CG_SYSTEM_REQUEST_NOTICE_ACK>(i_packet);
        // Event info is optional in this reply: a null value leaves the stored event info as it
        // was, while notices are always replaced.
        if (tempPacket.m_EventInfo != null)
        {
            DRDataStorageMgr.instance.SetEventInfo(tempPacket.m_EventInfo);
        }
        DRDataStorageMgr.instance.noticeData.SetNoticeInfo(tempPacket.m_Notices);

        SEND_PACKET_CG_SYSTEM_REQUEST_RANKING_WEEK_INFO_SYN();
    }

    /// <summary>
    /// Only deserializes the reply; no field is read and nothing is stored.
    /// </summary>
    public void ON_PACKET_CG_SYSTEM_OPTION_SAVE_ACK(byte[] i_packet)
    {
        Common.Packet.PACKET_CG_SYSTEM_OPTION_SAVE_ACK tempPacket = new Common.Packet.PACKET_CG_SYSTEM_OPTION_SAVE_ACK();
        tempPacket = Common.Util.Encrypter.Deserialize<Common.Packet.PACKET_CG_SYSTEM_OPTION_SAVE_ACK>(i_packet);
    }
    
    /// <summary>
    /// Adds the tutorial reward deltas to the stored member, pushes the new totals to DRGameMgr and
    /// the relic label, marks the tutorial as played and then shows the relic tooltip.
    /// </summary>
    public void ON_PACKET_CG_SYSTEM_TUTORIAL_REWARD_ACK(byte[] i_packet)
    {
        Common.Packet.PACKET_CG_SYSTEM_TUTORIAL_REWARD_ACK tempPacket = new Common.Packet.PACKET_CG_SYSTEM_TUTORIAL_REWARD_ACK();
        tempPacket = Common.Util.Encrypter.Deserialize<Common.Packet.PACKET_CG_SYSTEM_TUTORIAL_REWARD_ACK>(i_packet);
        DRPluginMgr.instance.firstTimeExperience("tutorial_end");
        DRMainUIStateMgr.instance.OnTutorialFinish();
        // Changes the stored member object in place, because a += on a field of the returned value
        // compiles only for a reference type. Example: stored gold 100 and m_iGold 50 give 150,
        // and the next lines pass 150 to SetGolds.
        DRDataStorageMgr.instance.GetMemberInfo().m_iGOLD += tempPacket.m_iGold;
        DRDataStorageMgr.instance.GetMemberInfo().m_iRelicPoint += tempPacket.m_iRelicPoint;
        // Runs after both additions so the game manager receives the summed totals, not the values
        // from before the reward.
        DRGameMgr.instance.SetGolds(DRDataStorageMgr.instance.GetMemberInfo().m_iGOLD);
        DRGameMgr.instance.SetRelics(DRDataStorageMgr.instance.GetMemberInfo().m_iRelicPoint);

        // The main relic label reads the same updated relic total that SetRelics received.
        DRMainUIStateMgr.instance.BLD_Relic.GetComponent<DRClickRelic>().RelicCountLabel_Main.text = DRDataStorageMgr.instance.GetMemberInfo().m_iRelicPoint.ToString();
        DRMainUIStateMgr.instance.Notice_Root.gameObject.SetActive(false);
        DRMainUIStateMgr.instance.BLD_Relic.GetComponent<DRClickRelic>().Tutorial_End = false;

        // Sets the stored tutorial flag to 1 once the server has granted the reward.
        DRDataStorageMgr.instance.SetPlayTutorial(1);

        //fly tutorial
        DRMainUIStateMgr.instance.RelicTooltip.SetActive(true);
        // The black background is enabled together with the relic tooltip.
        DRMainUIStateMgr.instance.RelicTooltip_BlackBG.SetActive(true);
        
        // Runs last so quests that track relic points and gold are checked against the totals just
        // added.
        DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.HaveRelicPointCount);
        DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.HaveGoldCount);
    }

    /// <summary>
    /// Reads no field of the reply; it only sets currentAckEvent to coupon success for code that
    /// polls that event.
    /// </summary>
    public void ON_PACKET_CG_SYSTEM_EVENT_COUPON_REWARD_ACK(byte[] i_packet)
    {
        Common.Packet.PACKET_CG_SYSTEM_EVENT_COUPON_REWARD_ACK tempPacket = new Common.Packet.PACKET_CG_SYSTEM_EVENT_COUPON_REWARD_ACK();
        tempPacket = Common.Util.Encrypter.Deserialize<Common.Packet.PACKET_CG_SYSTEM_EVENT_COUPON_REWARD_ACK>(i_packet);

        this.currentAckEvent = DRNetworkMgr.Packet_Ack_Event.Event_Coupon_Reward_AckSuccess;
    }

    /// <summary>
    /// This is the last step of the chain started by the notice reply: it stores the week ranking
    /// and then signals Notice_And_EventInfoAckSuccess.
    /// </summary>
    public void ON_PACKET_CG_SYSTEM_REQUEST_RANKING_WEEK_INFO_ACK(byte[] i_packet)
    {
        Common.Packet.PACKET_CG_SYSTEM_REQUEST_RANKING_WEEK_INFO_ACK tempPacket = new Common.Packet.PACKET_CG_SYSTEM_REQUEST_RANKING_WEEK_INFO_ACK();
        tempPacket = Common.Util.Encrypter.Deserialize<Common.Packet.PACKET_CG_SYSTEM_REQUEST_RANKING_WEEK_INFO_ACK>(i_packet);

        DRDataStorageMgr.instance.SetWeekRankingInfo(tempPacket.m_WeekInfo);

        currentAckEvent = DRNetworkMgr.Packet_Ack_Event.Notice_And_EventInfoAckSuccess;
    }

    public void ON_PACKET_CG_SYSTEM_REQUEST_IOS_REVIEW_FLAG_ACK(byte[] i_packet)
    {
        Common.Packet.PACKET_CG_SYSTEM_REQUEST_IOS_REVIEW_FLAG_ACK tempPacket = new Common.Packet.PACKET_CG_SYSTEM_REQUEST_IOS_REVIEW_FLAG_ACK();
        tempPacket = Common.Util.Encrypter.Deserialize<Common.Packet.PACKET_CG_SYSTEM_REQUEST_IOS_REVIEW_FLAG_ACK>(i_packet);
        // Any nonzero value counts as on. For example, 1 or 2 give true and 0 gives false.
        bool tempcount = tempPacket.m_bIOSReviewOn == 0 ? false : true;
        DRDataStorageMgr.instance.SetIOSReviewOn(tempcount);
    }

    /// <summary>
    /// Adds the drill stones from the reply to the stored member and writes the member back. It
    /// then marks the review reward step as done and shows the review reward popup.
    /// </summary>
    public void ON_PACKET_CG_SYSTEM_REQUEST_REVIEW_REWARD_ACK(byte[] i_packet)
    {
        Common.Packet.PACKET_CG_SYSTEM_REQUEST_REVIEW_REWARD_ACK tempPacket = new Common.Packet.PACKET_CG_SYSTEM_REQUEST_REVIEW_REWARD_ACK();
        tempPacket = Common.Util.Encrypter.Deserialize<Common.Packet.PACKET_CG_SYSTEM_REQUEST_REVIEW_REWARD_ACK>(i_packet);

        Common.Packet.CS_MEMBER_INFO member = DRDataStorageMgr.instance.GetMemberInfo();
        member.m_iDrillStone += tempPacket.m_DrillStone;
        DRDataStorageMgr.instance.SetMemberInfo(member, false, false);
        DRDataStorageMgr.instance.SetReviewRewardStep(true);
        // Removing the key stops OnApplicationPause from sending the reward request again, because
        // that method checks HasKey first.
        PlayerPrefs.DeleteKey("Review_Reward");

        DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Reward_Review);
    }

    /// <summary>
    /// Stores my best score, then requests the ranking page that holds my rank. Pages hold 50
    /// entries each.
    /// </summary>
    public void ON_PACKET_CG_SYSTEM_MY_RANKING_LOAD_ACK(byte[] i_packet)
    {
        Common.Packet.PACKET_CG_SYSTEM_MY_RANKING_LOAD_ACK tempPacket = new Common.Packet.PACKET_CG_SYSTEM_MY_RANKING_LOAD_ACK();
        tempPacket = Common.Util.Encrypter.Deserialize<Common.Packet.PACKET_CG_SYSTEM_MY_RANKING_LOAD_ACK>(i_packet);


        int TotalCount = tempPacket.m_iTotalCount;
        DRDataStorageMgr.instance.SetBestMyScoreInfo(tempPacket.m_MyScore);

        // Rank 0 means the user has no ranking, so page 1 is requested. Otherwise page = (rank -
        // 1) / 50 + 1. For example, ranks 1 to 50 give page 1, rank 51 gives page 2 and rank 120
        // gives page 3.
        long myIndex = tempPacket.m_MyScore.m_i64Rank;
        //순위가 없는($0 depth) 유저라면.
        if(myIndex == 0)
        {
            //1페이지 강제 요청.
            SEND_PACKET_CG_SYSTEM_TOTAL_RANKING_LOAD_SYN(1);
        }
        else
        {
            //내 페이지 연산
            long pages = ( myIndex - 1)/ 50 + 1;

            //9999페이지 컷팅
            if(pages > 9999)
            {
                // The cap keeps the page within the int cast below. For example, rank 500000 gives
                // page 10000, which is cut to 9999.
                pages = 9999;
            }

            //페이지 요청 처리.
            SEND_PACKET_CG_SYSTEM_TOTAL_RANKING_LOAD_SYN((int)pages);
        }
    }


	/// <summary>
	/// Stores one page of total rankings, the page count and my score, then refreshes the ranking
	/// view on mobile. The page number is read from CurSendData, so that field must still hold the
	/// bytes of the matching total ranking request.
	/// </summary>
	public void ON_PACKET_CG_SYSTEM_TOTAL_RANKING_LOAD_ACK(byte[] i_packet)
	{
		Common.Packet.PACKET_CG_SYSTEM_TOTAL_RANKING_LOAD_ACK tempPacket = new Common.Packet.PACKET_CG_SYSTEM_TOTAL_RANKING_LOAD_ACK();
		tempPacket = Common.Util.Encrypter.Deserialize<Common.Packet.PACKET_CG_SYSTEM_TOTAL_RANKING_LOAD_ACK>(i_packet);

        // The reply does not carry its own page number, so the request that was sent is
        // deserialized again to recover m_Page.
        Common.Packet.PACKET_CG_SYSTEM_TOTAL_RANKING_LOAD_SYN ackData = Common.Util.Encrypter.Deserialize<Common.Packet.PACKET_CG_SYSTEM_TOTAL_RANKING_LOAD_SYN>(CurSendData);

        // Clearing first means the current rankers list holds only this page's entries, not
        // entries left over from an earlier page.
        DRDataStorageMgr.instance.ClearTotalCurRankersInfo(); // index reset
        DRDataStorageMgr.instance.SetTotalCurRankers(tempPacket.m_PageScore); //curRankers에 남은 리스트 add 
        // Asks the platform layer for the profiles of exactly the rankers just stored.
        DRPlatformMgr.instance.GetRankUserProfiles(DRDataStorageMgr.instance.GetTotalCurRankers());

		int TotalCount = tempPacket.m_iTotalCount;
		int CurrentPage = ackData.m_Page;
        // Page count = (TotalCount - 1) / 50 + 1. For example, 120 entries give 3 pages and 50
        // give 1. With 0 entries, -1 / 50 truncates to 0, so the count is still 1.
        DRDataStorageMgr.instance.SetCurBestPageScoreInfo(tempPacket.m_PageScore, CurrentPage, ((TotalCount - 1) / 50) + 1);
        DRDataStorageMgr.instance.SetBestMyScoreInfo(tempPacket.m_MyScore);

        // The view is refreshed only on Android or iPhone builds, only in the "Main_Secne" scene,
        // and only if the ranking building has a DRClickRanking component. In every other case
        // only the stored data changes.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (Application.loadedLevelName == "Main_Secne")
            {
                DRClickRanking tempClickComponentRanking = DRMainUIStateMgr.instance.BLD_Ranking.GetComponent<DRClickRanking>();
                if (tempClickComponentRanking != null)
                {
                    tempClickComponentRanking.ShowRankerPosition();
                    tempClickComponentRanking.SetRankingView();
                }
            }
      
        }
    }

    //크로스 배너관련 ACK
    public void ON_PACKET_CG_SYSTEM_CROSS_BANNER_INFO_LOAD_ACK(byte[] i_packet)
    {
        // Stores whether a cross banner is running and its current state. SerCrossBannerState is
        // the name of the storage method.
        Common.Packet.PACKET_CG_SYSTEM_CROSS_BANNER_INFO_LOAD_ACK tempPacket = new Common.Packet.PACKET_CG_SYSTEM_CROSS_BANNER_INFO_LOAD_ACK();
        tempPacket = Common.Util.Encrypter.Deserialize<Common.Packet.PACKET_CG_SYSTEM_CROSS_BANNER_INFO_LOAD_ACK>(i_packet);

        DRDataStorageMgr.instance.SetDoingBanner(tempPacket.m_bIsDoingCrossBanner);
        DRDataStorageMgr.instance.SerCrossBannerState(tempPacket.m_State);
    }
    /// <summary>
    /// Stores the new banner state before opening the URL held by SpotWindow, so the state is
    /// already updated when the app leaves for the browser.
    /// </summary>
    public void ON_PACKET_CG_SYSTEM_CROSS_BANNER_CLICK_ACK(byte[] i_packet)
    {
        Common.Packet.PACKET_CG_SYSTEM_CROSS_BANNER_CLICK_ACK tempPacket = new Common.Packet.PACKET_CG_SYSTEM_CROSS_BANNER_CLICK_ACK();
        tempPacket = Common.Util.Encrypter.Deserialize<Common.Packet.PACKET_CG_SYSTEM_CROSS_BANNER_CLICK_ACK>(i_packet);

        DRDataStorageMgr.instance.SerCrossBannerState(tempPacket.m_State);

        //배너 클릭 처리..
        Application.OpenURL(DRMainUIStateMgr.instance.SpotWindow.CrossBannerUrl);
    }
    /// <summary>
    /// The banner state is always stored. The member info and the reward popup are applied only in
    /// "Main_Secne" and only when the state is eCrossBannerState_Rewarded, so a reply in another
    /// scene or with another state grants nothing on screen.
    /// </summary>
    public void ON_PACKET_CG_SYSTEM_CROSS_BANNER_REWARD_ACK(byte[] i_packet)
    {
        Common.Packet.PACKET_CG_SYSTEM_CROSS_BANNER_REWARD_ACK tempPacket = new Common.Packet.PACKET_CG_SYSTEM_CROSS_BANNER_REWARD_ACK();
        tempPacket = Common.Util.Encrypter.Deserialize<Common.Packet.PACKET_CG_SYSTEM_CROSS_BANNER_REWARD_ACK>(i_packet);

        DRDataStorageMgr.instance.SerCrossBannerState(tempPacket.m_State);

        if (Application.loadedLevelName == "Main_Secne" && tempPacket.m_State == Common.eCrossBannerState.eCrossBannerState_Rewarded)
        {
            DRDataStorageMgr.instance.SetMemberInfo(tempPacket.m_MemberInfo, false, false);
            DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.CrossBanner_Reward);
        }
        
    }
#region Missions

	/// <summary>
	/// Passes the raw quest info to questData; converting it happens elsewhere.
	/// </summary>
	public void ON_PACKET_CG_SYSTEM_QUEST_INFO_LOAD_ACK(byte[] i_packet)
	{
        Common.Packet.PACKET_CG_SYSTEM_QUEST_INFO_LOAD_ACK tempPacket = new Common.Packet.PACKET_CG_SYSTEM_QUEST_INFO_LOAD_ACK();
        tempPacket = Common.Util.Encrypter.Deserialize<Common.Packet.PACKET_CG_SYSTEM_QUEST_INFO_LOAD_ACK>(i_packet);

        DRDataStorageMgr.instance.questData.SetPacketData(tempPacket.m_pQuestInfo);
	}

    /// <summary>
    /// First runs the achievement check for accepted quests, then updates each tracked quest type
    /// from current data. QuestDataRefresh runs last so it sees every update above.
    /// </summary>
    public void ON_PACKET_CG_SYSTEM_QUEST_ACCEPT_ACK(byte[] i_packet)
    {
        Common.Packet.PACKET_CG_SYSTEM_QUEST_ACCEPT_ACK tempPacket = new Common.Packet.PACKET_CG_SYSTEM_QUEST_ACCEPT_ACK();
        tempPacket = Common.Util.Encrypter.Deserialize<Common.Packet.PACKET_CG_SYSTEM_QUEST_ACCEPT_ACK>(i_packet);

        //업적 영웅 신수 체크
        DRDataStorageMgr.instance.questData.AchivementQuestCheckAccept();

        DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.HaveCharacterCount);
        DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.HavePetCount);
        DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.AccountLevel);
        DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.AbilityHPLevel);
        DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.AbilityOxygenLevel);
        DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.AbilityDrillLevel);
        DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.HaveRelicPointCount);
        DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.HaveGoldCount);
        DRDataStorageMgr.instance.questData.QuestDataRefresh();
    }

    /// <summary>
    /// The same flow is used by the daily and event quest reward handlers. It stores the member,
    /// sets up the reward and updates the counting quests. In the main scene it also refreshes the
    /// quest data and UI. In every scene it then opens the reward window, accepts the next quest
    /// and closes the loading panel.
    /// </summary>
    public void ON_PACKET_CG_SYSTEM_QUEST_REWARD_ACK(byte[] i_packet)
    {
        Common.Packet.PACKET_CG_SYSTEM_QUEST_REWARD_ACK tempPacket = new Common.Packet.PACKET_CG_SYSTEM_QUEST_REWARD_ACK();
        tempPacket = Common.Util.Encrypter.Deserialize<Common.Packet.PACKET_CG_SYSTEM_QUEST_REWARD_ACK>(i_packet);

        DRDataStorageMgr.instance.SetMemberInfo(tempPacket.m_MemberInfo, false, false);

        // A pet reward, when present, goes to the quest reward script rather than the attendance
        // controller.
        DRNetworkMgr.PetTempData petData = RewardSetting(tempPacket.m_MemberInfo, tempPacket.m_MemberItemInfo, tempPacket.m_ItemEquipInfo);
        if (petData != null)
        {
            DRMainUIStateMgr.instance.QuestSystem.QuestgRewardScript.SetRewardPet(petData.petId, petData.isUpgrade);
        }

        DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.HaveGoldCount);
        DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.HaveRelicPointCount);
        DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.HaveCharacterCount);
        DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.HaveRelicCount);

        // Outside "Main_Secne" the quest list is not refreshed, but the reward window still opens
        // below.
        if(Application.loadedLevelName == "Main_Secne")        // 메인씬 일때
        {
            DRDataStorageMgr.instance.questData.QuestDataRefresh();
            DRMainUIStateMgr.instance.QuestSystem.QuestRefresh();
        }

        DRMainUIStateMgr.instance.QuestSystem.RewardWindowOpen();
        DRMainUIStateMgr.instance.QuestSystem.AcceptNextQuest();

        // The close button is found by its child name "Btn_Close", so renaming that child breaks
        // this lookup.
        DRClickOpenMission.instance.Loading_Circle_Panel.SetActive(false);
        DRClickOpenMission.instance.Loading_Circle_Panel.transform.FindChild("Btn_Close").gameObject.SetActive(false);
    }

    /// <summary>
    /// Replaces the stored list of notices the user chose not to view.
    /// </summary>
    public void ON_PACKET_CG_SYSTEM_NOTICE_NOT_VIEW_LOAD_ACK(byte[] i_packet)
    {
        Common.Packet.PACKET_CG_SYSTEM_NOTICE_NOT_VIEW_LOAD_ACK tempPacket = new Common.Packet.PACKET_CG_SYSTEM_NOTICE_NOT_VIEW_LOAD_ACK();
        tempPacket = Common.Util.Encrypter.Deserialize<Common.Packet.PACKET_CG_SYSTEM_NOTICE_NOT_VIEW_LOAD_ACK>(i_packet);

        DRDataStorageMgr.instance.noticeData.SetNotViewNoticeList(tempPacket.m_NoticeNotViewList);
    }

    /// <summary>
    /// Only deserializes the reply; nothing is stored.
    /// </summary>
    public void ON_PACKET_CG_SYSTEM_NOTICE_NOT_VIEW_SAVE_ACK(byte[] i_packet)
    {
        Common.Packet.PACKET_CG_SYSTEM_NOTICE_NOT_VIEW_SAVE_ACK tempPacket = new Common.Packet.PACKET_CG_SYSTEM_NOTICE_NOT_VIEW_SAVE_ACK();
        tempPacket = Common.Util.Encrypter.Deserialize<Common.Packet.PACKET_CG_SYSTEM_NOTICE_NOT_VIEW_SAVE_ACK>(i_packet);
    }

	/// <summary>
	/// Uses the same questData.SetPacketData call as the general quest info reply.
	/// </summary>
	public void ON_PACKET_CG_SYSTEM_QUEST_DAILY_INFO_LOAD_ACK(byte[] i_packet)
	{
		Common.Packet.PACKET_CG_SYSTEM_QUEST_DAILY_INFO_LOAD_ACK tempPacket = new Common.Packet.PACKET_CG_SYSTEM_QUEST_DAILY_INFO_LOAD_ACK();
		tempPacket = Common.Util.Encrypter.Deserialize<Common.Packet.PACKET_CG_SYSTEM_QUEST_DAILY_INFO_LOAD_ACK>(i_packet);

		DRDataStorageMgr.instance.questData.SetPacketData(tempPacket.m_pQuestInfo);
	}
	/// <summary>
	/// Stores the event quest info, converts it and sets up the quest data, then sends the accept
	/// request built from that data. The accept reply is handled by
	/// ON_PACKET_CG_SYSTEM_QUEST_ACCEPT_ACK.
	/// </summary>
	public void ON_PACKET_CG_SYSTEM_QUEST_EVENT_INFO_LOAD_ACK(byte[] i_packet)
	{
		Common.Packet.PACKET_CG_SYSTEM_QUEST_EVENT_INFO_LOAD_ACK tempPacket = new Common.Packet.PACKET_CG_SYSTEM_QUEST_EVENT_INFO_LOAD_ACK();
		tempPacket = Common.Util.Encrypter.Deserialize<Common.Packet.PACKET_CG_SYSTEM_QUEST_EVENT_INFO_LOAD_ACK>(i_packet);

		DRDataStorageMgr.instance.questData.SetPacketData(tempPacket.m_pQuestInfo);
        
        // Converting must come before QuestDataSetting and GetQuestAcceptArray, because both work
        // on the converted quest data.
        DRDataStorageMgr.instance.questData.ConvertPacketDataToQuestData();
        DRDataStorageMgr.instance.questData.QuestDataSetting();

		DRNetworkMgr.instance.SEND_PACKET_CG_SYSTEM_QUEST_ACCEPT_SYN(DRDataStorageMgr.instance.questData.GetQuestAcceptArray());
	}

	/// <summary>
	/// Same steps as the quest reward handler, applied to the daily quest reply.
	/// </summary>
	public void ON_PACKET_CG_SYSTEM_QUEST_DAILY_REWARD_ACK(byte[] i_packet)
	{
		Common.Packet.PACKET_CG_SYSTEM_QUEST_DAILY_REWARD_ACK tempPacket = new Common.Packet.PACKET_CG_SYSTEM_QUEST_DAILY_REWARD_ACK();
		tempPacket = Common.Util.Encrypter.Deserialize<Common.Packet.PACKET_CG_SYSTEM_QUEST_DAILY_REWARD_ACK>(i_packet);

        DRDataStorageMgr.instance.SetMemberInfo(tempPacket.m_MemberInfo, false, false);

        DRNetworkMgr.PetTempData petData = RewardSetting(tempPacket.m_MemberInfo, tempPacket.m_MemberItemInfo, tempPacket.m_ItemEquipInfo);
        if (petData != null)
        {
            DRMainUIStateMgr.instance.QuestSystem.QuestgRewardScript.SetRewardPet(petData.petId, petData.isUpgrade);
        }

        DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.HaveGoldCount);
        DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.HaveRelicPointCount);
        DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.HaveCharacterCount);
        DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.HaveRelicCount);
        
        if (Application.loadedLevelName == "Main_Secne")        // 메인씬 일때
        {
            DRDataStorageMgr.instance.questData.QuestDataRefresh();
            DRMainUIStateMgr.instance.QuestSystem.QuestRefresh();
        }

        DRMainUIStateMgr.instance.QuestSystem.RewardWindowOpen();
        DRMainUIStateMgr.instance.QuestSystem.AcceptNextQuest();

        DRClickOpenMission.instance.Loading_Circle_Panel.SetActive(false);
        DRClickOpenMission.instance.Loading_Circle_Panel.transform.FindChild("Btn_Close").gameObject.SetActive(false);        
	}

	/// <summary>
	/// Same steps as the quest reward handler, applied to the event quest reply.
	/// </summary>
	public void ON_PPACKET_CG_SYSTEM_QUEST_EVENT_REWARD_ACK(byte[] i_packet)
	{
		Common.Packet.PACKET_CG_SYSTEM_QUEST_EVENT_REWARD_ACK tempPacket = new Common.Packet.PACKET_CG_SYSTEM_QUEST_EVENT_REWARD_ACK();
		tempPacket = Common.Util.Encrypter.Deserialize<Common.Packet.PACKET_CG_SYSTEM_QUEST_EVENT_REWARD_ACK>(i_packet);

        DRDataStorageMgr.instance.SetMemberInfo(tempPacket.m_MemberInfo, false, false);

        DRNetworkMgr.PetTempData petData = RewardSetting(tempPacket.m_MemberInfo, tempPacket.m_MemberItemInfo, tempPacket.m_ItemEquipInfo);
        if (petData != null)
        {
            DRMainUIStateMgr.instance.QuestSystem.QuestgRewardScript.SetRewardPet(petData.petId, petData.isUpgrade);
        }

        DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.HaveGoldCount);
        DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.HaveRelicPointCount);
        DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.HaveCharacterCount);
        DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.HaveRelicCount);
        
        if (Application.loadedLevelName == "Main_Secne")        // 메인씬 일때
        {
            DRDataStorageMgr.instance.questData.QuestDataRefresh();
            DRMainUIStateMgr.instance.QuestSystem.QuestRefresh();
        }

        DRMainUIStateMgr.instance.QuestSystem.RewardWindowOpen();
        DRMainUIStateMgr.instance.QuestSystem.AcceptNextQuest();

        DRClickOpenMission.instance.Loading_Circle_Panel.SetActive(false);
        DRClickOpenMission.instance.Loading_Circle_Panel.transform.FindChild("Btn_Close").gameObject.SetActive(false);
    }
#endregion

#region CP

    /// <summary>
    /// Stores the member info, runs RewardSetting and shows the recommendation success popup.
    /// </summary>
    public void ON_PACKET_CG_SYSTEM_RECOMMENDATION_REWARD_ACK(byte[] i_packet)
    {
        Common.Packet.PACKET_CG_SYSTEM_RECOMMENDATION_REWARD_ACK tempPacket = new Common.Packet.PACKET_CG_SYSTEM_RECOMMENDATION_REWARD_ACK();
        tempPacket = Common.Util.Encrypter.Deserialize<Common.Packet.PACKET_CG_SYSTEM_RECOMMENDATION_REWARD_ACK>(i_packet);

        DRDataStorageMgr.instance.SetMemberInfo(tempPacket.m_MemberInfo, false, false);

        // The returned pet data is not used here, so no pet is passed to a reward view.
        RewardSetting(tempPacket.m_MemberInfo, tempPacket.m_MemberItemInfo, tempPacket.m_ItemEquipInfo);

        DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Recommanduser_Success);
    }

#endregion


    /// <summary>
    /// Unity calls this both when the app pauses and when it resumes. Neither branch reads
    /// pauseStatus, so both checks run on each call.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        //[PAUSE] : When Game is paused, send 리뷰보상 PACKET.

        if( PlayerPrefs.HasKey("Review_Reward") && PlayerPrefs.GetInt("Review_Reward") == 1 && Application.loadedLevelName == "Main_Secne")
        {
            //보상 아직 안받음. 보상받는 패킷 보냄.
            instance.SEND_PACKET_CG_SYSTEM_REQUEST_REVIEW_REWARD_SYN();
        }

        //세션 만료까지 재접속전까지 시간이 넘기 전에 세션 유지 패킷을 보내준다.
        if (Application.loadedLevelName != "title")
            this.SEND_PACKET_CG_SYSTEM_HEART_BEAT_SYN();
    }

    /// <summary>
    /// Fills the auth serial and user number from storage and the friend service number from the
    /// argument, then sends to the game server URL. The true result means only that the packet was
    /// passed to SendPacket; it says nothing about the server's reply.
    /// </summary>
    public bool SEND_PACKET_CG_COMMUNITY_FRIEND_INVITE_SYN(string i_FriendID)
    {
        Common.Packet.PACKET_CG_COMMUNITY_FRIEND_INVITE_SYN tempPacket = new Common.Packet.PACKET_CG_COMMUNITY_FRIEND_INVITE_SYN();
        if (tempPacket == null)
            return false;

        tempPacket.m_AuthSerial = DRDataStorageMgr.instance.AuthKey;
        tempPacket.m_UserNo = DRDataStorageMgr.instance.UserNo;
        tempPacket.m_FriendServiceNo = i_FriendID;

        SendPacket(tempPacket, DRDataStorageMgr.instance.connectGameServerURL);


        return true;
    }

    /// <summary>
    /// Sends only the auth serial and user number; the request has no other fields.
    /// </summary>
    public bool SEND_PACKET_CG_COMMUNITY_REQUEST_FRIEND_INVITE_INFO_SYN()
    {
            Common.Packet.PACKET_CG_COMMUNITY_REQUEST_FRIEND_INVITE_INFO_SYN tempPacket = new Common.Packet.PACKET_CG_COMMUNITY_REQUEST_FRIEND_INVITE_INFO_SYN();
            if (tempPacket == null)
                return false;

            tempPacket.m_AuthSerial = DRDataStorageMgr.instance.AuthKey;
            tempPacket.m_UserNo = DRDataStorageMgr.instance.UserNo;
            
            SendPacket(tempPacket, DRDataStorageMgr.instance.connectGameServerURL);


        return true;
    }

    /// <summary>
    /// The invite count is cast to short. In an unchecked context, values above 32767 wrap: for
    /// example, 40000 becomes -25536.
    /// </summary>
    public bool SEND_PACKET_CG_COMMUNITY_FRIEND_INVITE_EVENT_REWARD_SYN(int i_InviteCount)
    {
        Common.Packet.PACKET_CG_COMMUNITY_FRIEND_INVITE_EVENT_REWARD_SYN tempPacket = new Common.Packet.PACKET_CG_COMMUNITY_FRIEND_INVITE_EVENT_REWARD_SYN();
        if (tempPacket == null)
            return false;

        tempPacket.m_AuthSerial = DRDataStorageMgr.instance.AuthKey;
        tempPacket.m_UserNo = DRDataStorageMgr.instance.UserNo;
        tempPacket.m_InviteCount = (short)i_InviteCount;

        SendPacket(tempPacket, DRDataStorageMgr.instance.connectGameServerURL);


        return true;
    }


	/// <summary>
	/// Carries only the auth serial and user number.
	/// </summary>
	public bool SEND_PACKET_CG_COMMUNITY_FRIENDS_LIST_LOAD_SYN()
	{
		Common.Packet.PACKET_CG_COMMUNITY_FRIENDS_LIST_LOAD_SYN tempPacket = new Common.Packet.PACKET_CG_COMMUNITY_FRIENDS_LIST_LOAD_SYN();
		if (tempPacket == null)
			return false;

		tempPacket.m_AuthSerial = DRDataStorageMgr.instance.AuthKey;
		tempPacket.m_UserNo = DRDataStorageMgr.instance.UserNo;

		SendPacket(tempPacket, DRDataStorageMgr.instance.connectGameServerURL);


		return true;
	}

    /// <summary>
    /// Carries only the auth serial and user number.
    /// </summary>
    public bool SEND_PACKET_CG_COMMUNITY_REQUEST_FRIENDS_RANKING_SYN()
    {
        Common.Packet.PACKET_CG_COMMUNITY_REQUEST_FRIENDS_RANKING_SYN tempPacket = new Common.Packet.PACKET_CG_COMMUNITY_REQUEST_FRIENDS_RANKING_SYN();
        if (tempPacket == null)
            return false;

        tempPacket.m_AuthSerial = DRDataStorageMgr.instance.AuthKey;
        tempPacket.m_UserNo = DRDataStorageMgr.instance.UserNo;

        SendPacket(tempPacket, DRDataStorageMgr.instance.connectGameServerURL);


        return true;
    }

    /// <summary>
    /// Builds no packet: it sets the mail building's count to zero through DRClickMail and returns
    /// true.
    /// </summary>
    public bool SEND_PACKET_CG_COMMUNITY_REQUEST_MAIL_COUNT_SYN()
    {
        DRMainUIStateMgr.instance.BLD_Mail.GetComponent<DRClickMail>().SetMailCount(0);


        return true;
    }

    /// <summary>
    /// The message number chooses which mail has its attachment received and deleted.
    /// </summary>
    public bool SEND_PACKET_CG_COMMUNITY_REQUEST_MAIL_ATTACH_RECEIVE_AND_DELETE_SYN(long i_MessageNO)
    {
        Common.Packet.PACKET_CG_COMMUNITY_REQUEST_MAIL_ATTACH_RECEIVE_AND_DELETE_SYN tempPacket = new Common.Packet.PACKET_CG_COMMUNITY_REQUEST_MAIL_ATTACH_RECEIVE_AND_DELETE_SYN();
        if (tempPacket == null)
            return false;

        tempPacket.m_AuthSerial = DRDataStorageMgr.instance.AuthKey;
        tempPacket.m_UserNo = DRDataStorageMgr.instance.UserNo;
        tempPacket.m_MessageNo = i_MessageNO;

        SendPacket(tempPacket, DRDataStorageMgr.instance.connectGameServerURL);

        return true;
    }

    /// <summary>
    /// Builds no packet and does not use the page arguments; it calls FinalNoticeDataSetting on the
    /// notice system and returns true.
    /// </summary>
    public bool SEND_PACKET_CG_COMMUNITY_REQUEST_MAIL_LIST_LOAD_SYN(int i_PageIndex, int i_PageSize)
    {
        DRMainUIStateMgr.instance.NoticeSystem.FinalNoticeDataSetting();


        return true;
    }

    /// <summary>
    /// Sends the message number of the mail to delete, along with the auth serial and user number.
    /// </summary>
    public bool SEND_PACKET_CG_COMMUNITY_REQUEST_MAIL_DELETE_SYN(long i_MessageNO)
    {
        Common.Packet.PACKET_CG_COMMUNITY_REQUEST_MAIL_DELETE_SYN tempPacket = new Common.Packet.PACKET_CG_COMMUNITY_REQUEST_MAIL_DELETE_SYN();
        if (tempPacket == null)
            return false;

        tempPacket.m_AuthSerial = DRDataStorageMgr.instance.AuthKey;
        tempPacket.m_UserNo = DRDataStorageMgr.instance.UserNo;
        tempPacket.m_MessageNo = i_MessageNO;

        SendPacket(tempPacket, DRDataStorageMgr.instance.connectGameServerURL);


        return true;
    }
}
