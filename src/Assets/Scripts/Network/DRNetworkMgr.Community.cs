/*
 * Community requests to the game server and the handlers for their replies, in one part of the
 * network manager. Each SEND_ method fills a packet with the stored AuthKey and UserNo plus its
 * own argument and passes it to SendPacket with the game server URL. Each ON_ handler deserializes
 * the reply bytes with Encrypter.Deserialize, updates DRDataStorageMgr and refreshes building or
 * popup UI. Several handlers also deserialize CurSendData as the matching request to recover what
 * was asked, so they rely on it still holding that request. The friends list reply sends the tag
 * history, friends ranking and my-ranking requests; outside the Result and main scenes the ranking
 * reply requests invite info, whose reply requests notices.
 */
using UnityEngine;
using Common.Packet;
using System.Collections.Generic;

public partial class DRNetworkMgr : MonoBehaviour
{
    /// <summary>
    /// Asks the server to mark one mail as read. The reply handler below does nothing with its
    /// packet beyond calling OnRead on the mail building.
    /// </summary>
    public bool	SEND_PACKET_CG_COMMUNITY_REQUEST_MAIL_READ_SYN(long i_MessageNO)
    {
        PACKET_CG_COMMUNITY_REQUEST_MAIL_READ_SYN packet = new PACKET_CG_COMMUNITY_REQUEST_MAIL_READ_SYN();
        if (packet == null)
            return false;

        // Every request in this file carries the session's auth key and user number from
        // DRDataStorageMgr, so these must be set before any of these methods run.
        packet.m_AuthSerial = DRDataStorageMgr.instance.AuthKey;
        packet.m_UserNo = DRDataStorageMgr.instance.UserNo;
        packet.m_MessageNo = i_MessageNO;

        SendPacket<PACKET_CG_COMMUNITY_REQUEST_MAIL_READ_SYN>(packet, DRDataStorageMgr.instance.connectGameServerURL);
        return true;
    }

    /// <summary>
    /// Sends a drill ticket to another user. The target number in m_ToUserNo is read back from
    /// CurSendData by the ack handler to find the friend's service number.
    /// </summary>
    public bool	SEND_PACKET_CG_COMMUNITY_SEND_DRILL_TICKET_SYN(long i_userNo)
    {
        PACKET_CG_COMMUNITY_SEND_DRILL_TICKET_SYN packet = new PACKET_CG_COMMUNITY_SEND_DRILL_TICKET_SYN();
        if (packet == null)
            return false;

        packet.m_AuthSerial = DRDataStorageMgr.instance.AuthKey;
        packet.m_UserNo = DRDataStorageMgr.instance.UserNo;
        packet.m_ToUserNo = i_userNo;

        // Clears the shared ack event before the send, so a value left by an earlier reply is not
        // mistaken for this one's result.
        currentAckEvent = Packet_Ack_Event.None;

        SendPacket<PACKET_CG_COMMUNITY_SEND_DRILL_TICKET_SYN>(packet, DRDataStorageMgr.instance.connectGameServerURL);
        return true;
    }

    /// <summary>
    /// Requests another player's equipped relics and best records. The ack handler pairs them with
    /// that player's cached ranking entry by reading m_MemberUserNo back from CurSendData.
    /// </summary>
    public bool SEND_PACKET_CG_COMMUNITY_REQUEST_OTHER_MEMBER_DETAIL_INFO_SYN(long userNo, byte dbNo)
    {
        PACKET_CG_COMMUNITY_REQUEST_OTHER_MEMBER_DETAIL_INFO_SYN packet = new PACKET_CG_COMMUNITY_REQUEST_OTHER_MEMBER_DETAIL_INFO_SYN();
        if (packet == null)
            return false;

        packet.m_AuthSerial = DRDataStorageMgr.instance.AuthKey;
        packet.m_UserNo = DRDataStorageMgr.instance.UserNo;
        packet.m_MemberDBNo = dbNo;
        packet.m_MemberUserNo = userNo;

        SendPacket<PACKET_CG_COMMUNITY_REQUEST_OTHER_MEMBER_DETAIL_INFO_SYN>(packet, DRDataStorageMgr.instance.connectGameServerURL);
        return true;
    }

	/// <summary>
	/// Requests details for one friend, identified by friend number rather than by service number.
	/// </summary>
	public bool SEND_PACKET_CG_COMMUNITY_REQUEST_FRIENDS_DETAIL_INFO_SYN(long i_FriendNo)
	{
		PACKET_CG_COMMUNITY_REQUEST_FRIENDS_DETAIL_INFO_SYN packet = new PACKET_CG_COMMUNITY_REQUEST_FRIENDS_DETAIL_INFO_SYN();
		if (packet == null)
			return false;
		
		packet.m_AuthSerial = DRDataStorageMgr.instance.AuthKey;
		packet.m_UserNo = DRDataStorageMgr.instance.UserNo;
		packet.m_FriendNo = i_FriendNo;
		
		SendPacket<PACKET_CG_COMMUNITY_REQUEST_FRIENDS_DETAIL_INFO_SYN>(packet, DRDataStorageMgr.instance.connectGameServerURL);
		return true;
	}

	/// <summary>
	/// Requests the boast reward; only the auth key and user number go into the packet. The reply
	/// stores the remaining boast gift count and sets the ack event.
	/// </summary>
	public bool	SEND_PACKET_CG_COMMUNITY_REQUEST_BOAST_REWARD_SYN(long i_FriendNo)
	{
		PACKET_CG_COMMUNITY_REQUEST_BOAST_REWARD_SYN packet = new PACKET_CG_COMMUNITY_REQUEST_BOAST_REWARD_SYN();
		if (packet == null)
			return false;

		packet.m_AuthSerial = DRDataStorageMgr.instance.AuthKey;
		packet.m_UserNo = DRDataStorageMgr.instance.UserNo;

		SendPacket<PACKET_CG_COMMUNITY_REQUEST_BOAST_REWARD_SYN>(packet, DRDataStorageMgr.instance.connectGameServerURL);
		return true;
	}
    /// <summary>
    /// Unlike the other senders, this one identifies the friend by a string service number.
    /// </summary>
    public bool SEND_PACKET_CG_COMMUNITY_FRIEND_INVITE_CHECK_SYN(string i_FriendNo)
    {
        PACKET_CG_COMMUNITY_FRIEND_INVITE_CHECK_SYN packet = new PACKET_CG_COMMUNITY_FRIEND_INVITE_CHECK_SYN();
        if (packet == null)
            return false;

        packet.m_AuthSerial = DRDataStorageMgr.instance.AuthKey;
        packet.m_UserNo = DRDataStorageMgr.instance.UserNo;
        packet.m_FriendServiceNo = i_FriendNo;

        SendPacket<PACKET_CG_COMMUNITY_FRIEND_INVITE_CHECK_SYN>(packet, DRDataStorageMgr.instance.connectGameServerURL);
        return true;
    }
    /// <summary>
    /// Handles a successful invite. It adds the reward currencies to member info and appends a new
    /// invite record. It then raises the invite counts and marks the friend's row as collected.
    /// Finally it checks the new lifetime count against the invite table's reward milestones.
    /// </summary>
    public void ON_PACKET_CG_COMMUNITY_FRIEND_INVITE_ACK(byte[] i_packet)
    {


        PACKET_CG_COMMUNITY_FRIEND_INVITE_ACK packet = new PACKET_CG_COMMUNITY_FRIEND_INVITE_ACK();
        packet = Common.Util.Encrypter.Deserialize<PACKET_CG_COMMUNITY_FRIEND_INVITE_ACK>(i_packet);
        DRPluginMgr.instance.retention("invite"); 
        // The invited friend's ID is taken from the request still held in CurSendData, not from
        // the reply.
        string friendID = Common.Util.Encrypter.Deserialize<PACKET_CG_COMMUNITY_FRIEND_INVITE_SYN>(CurSendData).m_FriendServiceNo;

        // The record is stamped with the device's local clock, not a server time.
        CS_INVITE_INFO inviteData = new CS_INVITE_INFO();
        inviteData.m_FriendServiceNo = friendID;
        inviteData.m_InviteTime = System.DateTime.Now;

        CS_MEMBER_INFO memberInfo = DRDataStorageMgr.instance.GetMemberInfo();
        memberInfo.m_iDrillTicket += packet.m_DrillTicket;
        memberInfo.m_iGOLD += packet.m_Gold;

        // Gift points carry into whole gifts every 100. Example: 95 stored plus 30 received gives
        // 125, so the gift count rises by 1 and 25 points remain.
        int totalPoint = memberInfo.m_iGiftPoint;
        totalPoint += packet.m_GiftPoint;

        memberInfo.m_iGiftCount += totalPoint / 100;
        memberInfo.m_iGiftPoint = totalPoint % 100;

        DRDataStorageMgr.instance.SetMemberInfo(memberInfo, false, false);
        DRMainUIStateMgr.instance.ShowDrillTicketAnim(false);

        if (Common.Util.Encrypter.Deserialize<PACKET_CG_COMMUNITY_FRIEND_INVITE_SYN>(CurSendData) != null)
        {
            friendID = Common.Util.Encrypter.Deserialize<PACKET_CG_COMMUNITY_FRIEND_INVITE_SYN>(CurSendData).m_FriendServiceNo;
        }

        // The invite list is grown by hand. A null list becomes a one-element array. Otherwise
        // Array.Resize copies the entries into an array one longer, and the new record goes last:
        // three entries become four, with the new one at index 3.
        CS_INVITE_INFO[] totalData = DRDataStorageMgr.instance.GetInviteListInfo();

        if (totalData == null)
        {
            totalData = new CS_INVITE_INFO[1];
            totalData[0] = inviteData;
            DRDataStorageMgr.instance.SetInviteListInfo(totalData);
        }

        else
        {
            System.Array.Resize<CS_INVITE_INFO>(ref totalData, totalData.Length + 1);
            totalData[totalData.Length - 1] = inviteData;
            DRDataStorageMgr.instance.SetInviteListInfo(totalData);
        }

        // Today's invite count is raised on the returned object, and no setter is called
        // afterwards.
        CS_TODAY_INVITE_INFO tempInvData = DRDataStorageMgr.instance.GetTodayInviteInfo();
        tempInvData.m_InviteCount += 1;

        // This lifetime count feeds the ranking building's invite label and the milestone check
        // below.
        DRDataStorageMgr.instance.GetMemberInfo().m_iInviteCount += 1;

        string str_Kakao_invite = DRDataStorageMgr.instance.GetMemberInfo().m_iInviteCount.ToString();
        DRMainUIStateMgr.instance.BLD_Ranking.GetComponent<DRClickRanking>().UpdateInviteCount(str_Kakao_invite);


        // The friend's row is found by the friend ID as a child name under the invite panel. If no
        // such child exists, or it lacks DRShowInviteList, the button swap is skipped.
        Transform inviter_house_Obj = null;
        if (DRMainUIStateMgr.instance.BLD_Ranking.GetComponent<DRClickRanking>().Invite_Drag_Panel.transform.FindChild(friendID) != null)
        {
            inviter_house_Obj = DRMainUIStateMgr.instance.BLD_Ranking.GetComponent<DRClickRanking>().Invite_Drag_Panel.transform.FindChild(friendID);
            if (inviter_house_Obj.GetComponent<DRShowInviteList>() != null)
            {
                inviter_house_Obj.GetComponent<DRShowInviteList>().Btn_Getall.SetActive(false);
                inviter_house_Obj.GetComponent<DRShowInviteList>().BTn_Getall_Done.SetActive(true);
            }
        }

        // The milestone check runs only if all five invite rows exist; otherwise no reward request
        // and no popup follow. The rows are tried in order and only the first whose F_count equals
        // the count sends a reward request. Example: with F_count 5 on the second row and a count
        // of 5, a reward request for 5 is sent. If no row matches, the reward-complete popup opens
        // with 0.
        Dictionary<int, DRInviteData> temp_Invite_Dic = (Dictionary<int, DRInviteData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.Invite);

        if (temp_Invite_Dic.ContainsKey(150001) && temp_Invite_Dic.ContainsKey(150002) && temp_Invite_Dic.ContainsKey(150003) && temp_Invite_Dic.ContainsKey(150004) && temp_Invite_Dic.ContainsKey(150005))
        {
            if (DRDataStorageMgr.instance.GetMemberInfo().m_iInviteCount == temp_Invite_Dic[150001].F_count)
            {
                Debug.Log(" Invite Reward 01 : Table F_Count Value is " + temp_Invite_Dic[150001].F_count);
                SEND_PACKET_CG_COMMUNITY_FRIEND_INVITE_EVENT_REWARD_SYN(temp_Invite_Dic[150001].F_count);
            }
            else if (DRDataStorageMgr.instance.GetMemberInfo().m_iInviteCount == temp_Invite_Dic[150002].F_count)
            {
                Debug.Log(" Invite Reward 02 : Table F_Count Value is " + temp_Invite_Dic[150002].F_count);
                SEND_PACKET_CG_COMMUNITY_FRIEND_INVITE_EVENT_REWARD_SYN(temp_Invite_Dic[150002].F_count);
            }
            else if (DRDataStorageMgr.instance.GetMemberInfo().m_iInviteCount == temp_Invite_Dic[150003].F_count)
            {
                Debug.Log(" Invite Reward 03 : Table F_Count Value is " + temp_Invite_Dic[150003].F_count);
                SEND_PACKET_CG_COMMUNITY_FRIEND_INVITE_EVENT_REWARD_SYN(temp_Invite_Dic[150003].F_count);
            }
            else if (DRDataStorageMgr.instance.GetMemberInfo().m_iInviteCount == temp_Invite_Dic[150004].F_count)
            {
                Debug.Log(" Invite Reward 04 : Table F_Count Value is " + temp_Invite_Dic[150004].F_count);
                SEND_PACKET_CG_COMMUNITY_FRIEND_INVITE_EVENT_REWARD_SYN(temp_Invite_Dic[150004].F_count);
            }
            else if (DRDataStorageMgr.instance.GetMemberInfo().m_iInviteCount == temp_Invite_Dic[150005].F_count)
            {
                Debug.Log(" Invite Reward 05 : Table F_Count Value is " + temp_Invite_Dic[150005].F_count);
                SEND_PACKET_CG_COMMUNITY_FRIEND_INVITE_EVENT_REWARD_SYN(temp_Invite_Dic[150005].F_count);
            }
            else
            {
                Debug.Log(" Invite Reward 00 : ELSE!!");
                DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Friends_Invite_RewardComplete, 0);
            }
        }

		return; 
    }

    /// <summary>
    /// Replaces the stored today-invite info and invite list with the server's. It then requests
    /// the notices, which is the last step of the chain started from the friends ranking reply.
    /// </summary>
    public void ON_PACKET_CG_COMMUNITY_REQUEST_FRIEND_INVITE_INFO_ACK(byte[] i_packet)
    {
        PACKET_CG_COMMUNITY_REQUEST_FRIEND_INVITE_INFO_ACK packet = new PACKET_CG_COMMUNITY_REQUEST_FRIEND_INVITE_INFO_ACK();
        packet = Common.Util.Encrypter.Deserialize<PACKET_CG_COMMUNITY_REQUEST_FRIEND_INVITE_INFO_ACK>(i_packet);

        DRDataStorageMgr.instance.SetTodayInviteInfo(packet.m_TodayInviteInfo);
        DRDataStorageMgr.instance.SetInviteListInfo(packet.m_InviteListInfo);

        TestFriendAckDev = true;
        instance.SEND_PACKET_CG_SYSTEM_REQUEST_NOTICE_SYN();
    }

    /// <summary>
    /// Stores the whole reply as the invite reward. It opens the reward-complete popup with 1,
    /// where the unmatched branch of the invite handler passes 0.
    /// </summary>
    public void ON_PACKET_CG_COMMUNITY_FRIEND_INVITE_EVENT_REWARD_ACK(byte[] i_packet)
    {
        PACKET_CG_COMMUNITY_FRIEND_INVITE_EVENT_REWARD_ACK packet = new PACKET_CG_COMMUNITY_FRIEND_INVITE_EVENT_REWARD_ACK();

        packet = Common.Util.Encrypter.Deserialize<PACKET_CG_COMMUNITY_FRIEND_INVITE_EVENT_REWARD_ACK>(i_packet);
        DRDataStorageMgr.instance.SetInviteReward(packet);

        DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Friends_Invite_RewardComplete, 1);
    }
    /// <summary>
    /// Stores the server's friend list, then asks the platform layer for profiles of those IDs. It
    /// then sends three follow-up requests, each with its own reply handler.
    /// </summary>
    public void ON_PACKET_CG_COMMUNITY_FRIENDS_LIST_LOAD_ACK(byte[] i_packet)
    {
            PACKET_CG_COMMUNITY_FRIENDS_LIST_LOAD_ACK packet = new PACKET_CG_COMMUNITY_FRIENDS_LIST_LOAD_ACK();
            packet = Common.Util.Encrypter.Deserialize<PACKET_CG_COMMUNITY_FRIENDS_LIST_LOAD_ACK>(i_packet);

            DRDataStorageMgr.instance.SetFakeFriendListInfo(packet.m_MemberInfo);        
            DRPlatformMgr.instance.GetFriendUserProfiles(DRDataStorageMgr.instance.GetFakeFriendsIDList()); 

            SEND_PACKET_CG_COMMUNITY_REQUEST_TAG_PLAY_HISTORY_SYN();
            
            SEND_PACKET_CG_COMMUNITY_REQUEST_FRIENDS_RANKING_SYN();
            SEND_PACKET_CG_SYSTEM_MY_RANKING_LOAD_SYN();
        }

    /// <summary>
    /// Replies of this type are received and ignored.
    /// </summary>
    public void ON_PACKET_CG_COMMUNITY_FRIENDS_LIST_UPDATE_ACK(byte[] i_packet)
    {
    }

    /// <summary>
    /// Merges ranking data, then decides the next step by the current scene.
    /// </summary>
    public void ON_PACKET_CG_COMMUNITY_REQUEST_FRIENDS_RANKING_ACK(byte[] i_packet)
    {
        PACKET_CG_COMMUNITY_REQUEST_FRIENDS_RANKING_ACK packet = new PACKET_CG_COMMUNITY_REQUEST_FRIENDS_RANKING_ACK();
        packet = Common.Util.Encrypter.Deserialize<PACKET_CG_COMMUNITY_REQUEST_FRIENDS_RANKING_ACK>(i_packet);

        // The cached best score only ever rises. Example: stored 1200 and server 1500 gives 1500;
        // a server score of 900 leaves 1200. A missing score on either side skips the update.
        if (packet.m_MyScore != null && DRDataStorageMgr.instance.GetMaxScoreInfo() != null && packet.m_MyScore.m_Score > DRDataStorageMgr.instance.GetMaxScoreInfo().m_iScore)
        {
            DRDataStorageMgr.instance.GetMaxScoreInfo().m_iScore = packet.m_MyScore.m_Score;
        }

        // The friends' score list is replaced only when the reply carries one, so a null list
        // keeps the previous scores.
        if (packet.m_FriendsScore != null)
        {
            DRDataStorageMgr.instance.SetBestScoreInfoList(packet.m_FriendsScore);
        }

        // From the Result scene the reply leads back toward the main menu. In Main_Secne it only
        // raises the ranking-success event. In any other scene it raises the login-data event and
        // continues with the invite info request.
        if (Application.loadedLevelName == "Result")
            Application.LoadLevel("loading_to_mainmenu");
        else if (Application.loadedLevelName == "Main_Secne")
            currentAckEvent = Packet_Ack_Event.Friend_Ranking_AckSuccess;
        else
        {
            currentAckEvent = Packet_Ack_Event.LoginAndKaKaoDataSuccess;
            SEND_PACKET_CG_COMMUNITY_REQUEST_FRIEND_INVITE_INFO_SYN();
        }
    }

    /// <summary>
    /// Passes the server's unread mail count straight to the mail building.
    /// </summary>
    public void ON_PACKET_CG_COMMUNITY_REQUEST_MAIL_COUNT_ACK(byte[] i_packet)
    {
        PACKET_CG_COMMUNITY_REQUEST_MAIL_COUNT_ACK packet = new PACKET_CG_COMMUNITY_REQUEST_MAIL_COUNT_ACK();
        packet = Common.Util.Encrypter.Deserialize<PACKET_CG_COMMUNITY_REQUEST_MAIL_COUNT_ACK>(i_packet);

        DRMainUIStateMgr.instance.BLD_Mail.GetComponent<DRClickMail>().SetMailCount(packet.m_iCount);
    }

    /// <summary>
    /// Handles a mail whose attachment was taken. It stores the new member and item state and
    /// gathers one entry per reward type for the mail UI. Then it deletes the mail and loads the
    /// next one.
    /// </summary>
    public void ON_PACKET_CG_COMMUNITY_REQUEST_MAIL_ATTACH_RECEIVE_AND_DELETE_ACK(byte[] i_packet)
    {
        PACKET_CG_COMMUNITY_REQUEST_MAIL_ATTACH_RECEIVE_AND_DELETE_ACK packet = new PACKET_CG_COMMUNITY_REQUEST_MAIL_ATTACH_RECEIVE_AND_DELETE_ACK();
        packet = Common.Util.Encrypter.Deserialize<PACKET_CG_COMMUNITY_REQUEST_MAIL_ATTACH_RECEIVE_AND_DELETE_ACK>(i_packet);

        long tempLoadMessageNo = Common.Util.Encrypter.Deserialize<PACKET_CG_COMMUNITY_REQUEST_MAIL_ATTACH_RECEIVE_AND_DELETE_SYN>(CurSendData).m_MessageNo;

        // Dictionary.Add throws on a repeated key. Each reward type is added at most once in this
        // method, so no key repeats.
        Dictionary<Common.eRewardType, int> rewardList = new Dictionary<Common.eRewardType, int>();
        rewardList.Clear();

        if (packet.m_MemberInfo != null)
        {

            // Member info is replaced first. The relic label below reads GetMemberInfo and
            // therefore shows the server's new total.
            DRDataStorageMgr.instance.SetMemberInfo(packet.m_MemberInfo, false, false);
        }

         if (packet.m_AttachInfo != null)
        {

            if (packet.m_AttachInfo.m_iGold > 0)
            {
                rewardList.Add(Common.eRewardType.eRewardType_Gold, packet.m_AttachInfo.m_iGold);
            }
            if (packet.m_AttachInfo.m_iGiftPoint > 10)
            {
                rewardList.Add(Common.eRewardType.eRewardType_GiftPoint, packet.m_AttachInfo.m_iGiftPoint);
            }
            if (packet.m_AttachInfo.m_iDrillticket > 0)
            {
                rewardList.Add(Common.eRewardType.eRewardType_DrillTicket, packet.m_AttachInfo.m_iDrillticket);
            }
            if (packet.m_AttachInfo.m_iDrillstone > 0)
            {
                rewardList.Add(Common.eRewardType.eRewardType_Drillstone, packet.m_AttachInfo.m_iDrillstone);
            }
            if (packet.m_AttachInfo.m_iRelicPoint > 0)
            {
                rewardList.Add(Common.eRewardType.eRewardType_RelicPoint, packet.m_AttachInfo.m_iRelicPoint);

                DRMainUIStateMgr.instance.BLD_Relic.GetComponent<DRClickRelic>().RelicCountLabel_Main.text = DRDataStorageMgr.instance.GetMemberInfo().m_iRelicPoint.ToString();
            }

            // The booster is listed only if its index is a key of the item table. Index and count
            // are packed into one value: index 12 with count 3 gives 1203. The packing stays
            // unambiguous only while the count is below 100.
            if (DRGameMgr.instance.itemTableData.ContainsKey(packet.m_AttachInfo.m_iBoosterIndex))
            {
                rewardList.Add(Common.eRewardType.eRewardType_Booster, (packet.m_AttachInfo.m_iBoosterIndex * 100) + packet.m_AttachInfo.m_iBoosterCount);
            }

        }

        // If no item info was stored yet, the reply's item info becomes the stored one. isFirst
        // then skips the booster and character merges, since the store already is the reply.
        if (packet.m_MemberItemInfo != null)
        {
            int gachaRewardBoosterNum = 0;
            bool isFirst = false;

            if (DRDataStorageMgr.instance.GetMemberItemInfo() == null)
            {
                DRDataStorageMgr.instance.SetMemberItemInfo(packet.m_MemberItemInfo);
                isFirst = true;
            }

            // Only the first received booster entry is merged. The reply is read as holding the
            // changed booster's new total.
            CS_ITEM_INFO[] receivedBooster = packet.m_MemberItemInfo.m_BoosterItems;
            CS_ITEM_INFO[] curBooster = DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems;

            bool isSame = false;

            if (receivedBooster != null && !isFirst)
            {

                if (curBooster == null)
                {
                    DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems = receivedBooster;
                }
                else
                {
                    // If the booster is already owned, the gain is the difference of totals and
                    // the entry is replaced. Example: 9 held and 12 received gives a gain of 3.
                    for (int i = 0; i < curBooster.Length; i++)
                    {
                        if (curBooster[i].m_iItemIndex == receivedBooster[0].m_iItemIndex)
                        {
                            gachaRewardBoosterNum = receivedBooster[0].m_iQuantity - curBooster[i].m_iQuantity;
                            DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems[i] = receivedBooster[0];
                            
                            isSame = true;
                            break;
                        }
                    }

                    // For a booster not yet owned, the whole received quantity is the gain.
                    // Array.Resize then grows the stored array in place by one, and the new entry
                    // goes at the old length.
                    if (!isSame)
                    {
                        gachaRewardBoosterNum = receivedBooster[0].m_iQuantity;

                        System.Array.Resize<CS_ITEM_INFO>(ref DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems, curBooster.Length + 1);
                        DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems[curBooster.Length] = receivedBooster[0];
                        isSame = false;
                    }

                    // The shop gets the gained amount only on this merge path. It is skipped when
                    // nothing was stored, or when the stored booster array was null and was simply
                    // replaced.
                    DRMainUIStateMgr.instance.BLD_Store.GetComponent<DRClickShop>().AddStackItem_GACHYA(receivedBooster[0].m_iItemIndex, gachaRewardBoosterNum);
                }

            }


            // A character reward is listed even on first load, but the merge into owned characters
            // runs only when item info already existed. An owned character is upgraded and a new
            // one is added. Both paths then rebuild the character dictionary from the stored items
            // and refresh the character panel.
            CS_ITEM_INFO[] curCharItem = packet.m_MemberItemInfo.m_CharItems;
            if(curCharItem!=null){
                rewardList.Add(Common.eRewardType.eRewardType_Character,curCharItem[0].m_iItemIndex);
            }if (curCharItem != null && !isFirst)
            {

                if (DRDataStorageMgr.instance.storageCharacterData.HaveCharacterCheck(curCharItem[0].m_iItemIndex))
                {

                    DRDataStorageMgr.instance.storageCharacterData.UpgradeCharacter(DRDataStorageMgr.instance.GetMemberItemInfo().m_CharItems, curCharItem[0]);

                    DRDataStorageMgr.instance.storageCharacterData.RefreshDictionary(DRDataStorageMgr.instance.GetMemberItemInfo().m_CharItems);

                    DRMainUIControl.instance.Main_UnitSystem.CharacteControlScript.RefreshItems();

                 

                }

                else
                {
                    DRDataStorageMgr.instance.storageCharacterData.AddNewCharacter(curCharItem[0]);
                    
                    DRDataStorageMgr.instance.storageCharacterData.RefreshDictionary(DRDataStorageMgr.instance.GetMemberItemInfo().m_CharItems);

                    DRMainUIControl.instance.Main_UnitSystem.CharacteControlScript.RefreshItems();

                }

            }

            // Pets have no isFirst check. The first pet entry always updates the roulette setting,
            // is added, and refreshes the pet panel before being listed as a reward.
            CS_ITEM_INFO[] curPet = packet.m_MemberItemInfo.m_PetItems;
            if(curPet!=null){

                int rewardPetNo = curPet[0].m_iItemIndex;
                DRDataStorageMgr.instance.storagePetData.SetRouletteDataSetting(curPet[0].m_iItemIndex);
                
                DRDataStorageMgr.instance.storagePetData.AddNewPet(curPet[0].m_iItemIndex);
                
                DRDataStorageMgr.instance.storagePetData.RefreshDictionary(DRDataStorageMgr.instance.GetMemberItemInfo().m_PetItems);
                
                DRMainUIControl.instance.Main_UnitSystem.PetControlScript.RefreshItems();

                rewardList.Add(Common.eRewardType.eRewardType_Pet, rewardPetNo);

            }
        }

             // The mail UI shows the gathered rewards before the mail is removed. Removal and
             // loading the next mail is the same step the delete reply uses.
             DRMainUIStateMgr.instance.BLD_Mail.GetComponent<DRClickMail>().OnGet(rewardList);       
             
	        DRMainUIStateMgr.instance.BLD_Mail.GetComponent<DRClickMail>().DeleteLoadNextMail();        

      }

    /// <summary>
    /// A reply without mail contents leaves the mail building unchanged.
    /// </summary>
    public void ON_PACKET_CG_COMMUNITY_REQUEST_MAIL_LIST_LOAD_ACK(byte[] i_packet)
    {
        PACKET_CG_COMMUNITY_REQUEST_MAIL_LIST_LOAD_ACK packet = new PACKET_CG_COMMUNITY_REQUEST_MAIL_LIST_LOAD_ACK();
        packet = Common.Util.Encrypter.Deserialize<PACKET_CG_COMMUNITY_REQUEST_MAIL_LIST_LOAD_ACK>(i_packet);

        if (packet.m_MailInfo != null)
        {
            DRMainUIStateMgr.instance.BLD_Mail.GetComponent<DRClickMail>().SetMailContents(packet.m_MailInfo);
        }
        
    }

    /// <summary>
    /// Removes the mail in the UI, then loads the next one, in the same order as after taking an
    /// attachment.
    /// </summary>
    public void ON_PACKET_CG_COMMUNITY_REQUEST_MAIL_DELETE_ACK(byte[] i_packet)
    {
        PACKET_CG_COMMUNITY_REQUEST_MAIL_DELETE_ACK packet = new PACKET_CG_COMMUNITY_REQUEST_MAIL_DELETE_ACK();
        packet = Common.Util.Encrypter.Deserialize<PACKET_CG_COMMUNITY_REQUEST_MAIL_DELETE_ACK>(i_packet);

        DRMainUIStateMgr.instance.BLD_Mail.GetComponent<DRClickMail>().OnDelete();
        DRMainUIStateMgr.instance.BLD_Mail.GetComponent<DRClickMail>().DeleteLoadNextMail();        
    }

    public void ON_PACKET_CG_COMMUNITY_REQUEST_MAIL_READ_ACK(byte[] i_packet)
    {
        PACKET_CG_COMMUNITY_REQUEST_MAIL_READ_ACK packet = new PACKET_CG_COMMUNITY_REQUEST_MAIL_READ_ACK();
        packet = Common.Util.Encrypter.Deserialize<PACKET_CG_COMMUNITY_REQUEST_MAIL_READ_ACK>(i_packet);

        DRMainUIStateMgr.instance.BLD_Mail.GetComponent<DRClickMail>().OnRead();
    }
    /// <summary>
    /// Completes a drill ticket send. The target user comes from the request in CurSendData, and
    /// that friend's service number is stored on the platform layer as the invite ID, which
    /// TestSuccess reads. The handler then stores the remaining gift count and cool time.
    /// </summary>
    public void ON_PACKET_CG_COMMUNITY_SEND_DRILL_TICKET_ACK(byte[] i_packet)
    {
        PACKET_CG_COMMUNITY_SEND_DRILL_TICKET_ACK packet = new PACKET_CG_COMMUNITY_SEND_DRILL_TICKET_ACK();
        packet = Common.Util.Encrypter.Deserialize<PACKET_CG_COMMUNITY_SEND_DRILL_TICKET_ACK>(i_packet);

        DRDataStorageMgr.instance.SetMemberInfo(packet.m_MemberInfo, false, false);
        long tempTicketNo = Common.Util.Encrypter.Deserialize<PACKET_CG_COMMUNITY_SEND_DRILL_TICKET_SYN>(CurSendData).m_ToUserNo;
        DRPlatformMgr.instance.SetInviteID(DRDataStorageMgr.instance.GetFriendsInfo(tempTicketNo).m_ServiceNo);

        DRDataStorageMgr.instance.SetPlatformHelmetGiftCount(packet.m_RemainCount);

        DRMainUIStateMgr.instance.BLD_Ranking.GetComponent<DRClickRanking>().SetSendTicketTime(packet.m_CoolTimeInfo);

        // A friend's last-send time is updated only if the friend is already a key in the map.
        // Friends not in the map are not added here.
        if (DRDataStorageMgr.instance.GetLastSendTicketList() != null)
            if (DRDataStorageMgr.instance.GetLastSendTicketList().ContainsKey(tempTicketNo))
                DRDataStorageMgr.instance.GetLastSendTicketList()[tempTicketNo] = packet.m_CoolTimeInfo.m_LastSendTime;

        DRDataStorageMgr.instance.SetLastSendTicket(packet.m_CoolTimeInfo);
        DRPluginMgr.instance.retention("helmet_gift"); 
    }
    /// <summary>
    /// Replaces the stored tag-play history with the server's.
    /// </summary>
    public void ON_PACKET_CG_COMMUNITY_REQUEST_TAG_PLAY_HISTORY_ACK(byte[] i_packet)
    {
        PACKET_CG_COMMUNITY_REQUEST_TAG_PLAY_HISTORY_ACK packet = new PACKET_CG_COMMUNITY_REQUEST_TAG_PLAY_HISTORY_ACK();
        packet = Common.Util.Encrypter.Deserialize<PACKET_CG_COMMUNITY_REQUEST_TAG_PLAY_HISTORY_ACK>(i_packet);
        Debug.Log("ON_PACKET_CG_COMMUNITY_REQUEST_TAG_PLAY_HISTORY_ACK");
        DRDataStorageMgr.instance.SetTagPlayFriendHistory(packet.m_TagTeamHistoryInfo);
    }
	/// <summary>
	/// Stores the remaining boast gift count and raises the boast-success ack event for whoever
	/// polls currentAckEvent.
	/// </summary>
	public void ON_PACKET_CG_COMMUNITY_REQUEST_BOAST_REWARD_ACK(byte[] i_packet)
	{
		PACKET_CG_COMMUNITY_REQUEST_BOAST_REWARD_ACK packet = new PACKET_CG_COMMUNITY_REQUEST_BOAST_REWARD_ACK();
		packet = Common.Util.Encrypter.Deserialize<PACKET_CG_COMMUNITY_REQUEST_BOAST_REWARD_ACK>(i_packet);
		DRDataStorageMgr.instance.SetPlatformBoastgiftCount(packet.m_RemainCount);
		currentAckEvent = Packet_Ack_Event.Friend_Boast_Reward_AckSuccess;
	}

	/// <summary>
	/// Shows the ticket-sent popup for the user found from the invite ID, which the drill ticket
	/// reply set. It must therefore run after that reply.
	/// </summary>
	private void TestSuccess()
	{
		DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Mail_Send_DrillTicket_Success, DRDataStorageMgr.instance.GetUserSeverNo(DRPlatformMgr.instance.GetInviteID()));
		DRGameMgr.instance.ShowDebugLog("ON_PACKET_CG_COMMUNITY_SEND_DRILL_TICKET_ACK!!!send Ticket MessageSuccess Success!!!");
	}

	/// <summary>
	/// Maps a result status to a popup. "-13" gives 903 and "-11" gives 904, each with the
	/// ticket-fail popup. Any other status keeps 900 and opens the message-block popup instead.
	/// </summary>
	private void TestFailed(string status,string message)
	{
		int errorCode = 900;
		if (status == "-13")//Result code -13
			errorCode = 903;
		else if (status == "-11")//Result code -11
			errorCode = 904;
		
		if (errorCode == 900)
		{
			DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.KakaoMessageBlock, 0);
		}
		else
		{
			DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Mail_Send_DrillTicket_Fail, errorCode);
		}
	}

	/// <summary>
	/// Builds a player card. Relics, best score and depth come from the reply. Character, pet,
	/// level, nickname, image and service number come from the cached ranker with the requested
	/// user number. If no ranker matches, those fields keep their defaults.
	/// </summary>
	public void ON_PACKET_CG_COMMUNITY_REQUEST_OTHER_MEMBER_DETAIL_INFO_ACK(byte[] i_packet)
	{
		PACKET_CG_COMMUNITY_REQUEST_OTHER_MEMBER_DETAIL_INFO_ACK packet = new PACKET_CG_COMMUNITY_REQUEST_OTHER_MEMBER_DETAIL_INFO_ACK();
		packet = Common.Util.Encrypter.Deserialize<PACKET_CG_COMMUNITY_REQUEST_OTHER_MEMBER_DETAIL_INFO_ACK>(i_packet);
		long tempTicketNo = Common.Util.Encrypter.Deserialize<PACKET_CG_COMMUNITY_REQUEST_OTHER_MEMBER_DETAIL_INFO_SYN>(CurSendData).m_MemberUserNo;

        DRMainUIStateMgr.UserDetailInfo pInfo;
        pInfo=new DRMainUIStateMgr.UserDetailInfo();
		pInfo.EquipRelicID_1 = packet.m_iRelic1;
        pInfo.EquipRelicID_2 = packet.m_iRelic2;
        pInfo.EquipRelicID_3 = packet.m_iRelic3;
        pInfo.BestScore = packet.m_BestScore;
        pInfo.BestDepth = packet.m_BestDeep;

        foreach (DRDataStorageMgr.FakeFriendInfo friend in DRDataStorageMgr.instance.GetTotalCurRankersInfo().Values)
        {
            if (tempTicketNo == friend.Best_Score_info.m_UserNo)
            {
                pInfo.CharID = friend.Best_Score_info.m_CharacterIndex;
                pInfo.PetID = friend.Best_Score_info.m_PetIndex;
                pInfo.UserLV = friend.Best_Score_info.m_Level;
                pInfo.nickName = friend.NickName;
                pInfo.userTextureUrl = friend.ImageUrl;
                pInfo.serviceNo = friend.Best_Score_info.m_ServiceNo;
                break;
            }
        }

        DRMainUIStateMgr.instance.BLD_Ranking.GetComponent<DRClickRanking>().OnShowPlayerInfo(pInfo, false);
	}
}
