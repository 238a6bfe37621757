using UnityEngine;
using System;
using System.Collections;
using System.Net.NetworkInformation;
using Common;
using Common.Packet;
using Common.Util;

public partial class DRNetworkMgr : MonoBehaviour
{
    #region ON PACKET ACK
    /// <summary>
    /// Handles a PACKET_CG_GAME_ACK. Every Encrypter.Deserialize call below re-reads the same
    /// i_recv bytes, so each one sees the same Result and m_PacketIndex.
    /// </summary>
    void OnGetPacket_CG_GAME(byte[] i_recv)
    {
        // The ack is taken to answer the request at the head of queueSendData, so CurSendData is
        // refreshed from the head before any branch reads it.
        CurSendData = queueSendData.Peek();
        Debug.Log("ON GET CG_GAME PACKET = "+Encrypter.Deserialize<PACKET_CG_GAME_ACK>(i_recv).m_PacketIndex);
        // On failure, Error is set first and some packet indices then override it or add UI
        // cleanup. Every branch except an auth-serial failure ends by advancing the queue.
        if (Encrypter.Deserialize<PACKET_CG_GAME_ACK>(i_recv).Result != eGameResult.eGameResult_Success)
        {
            Debug.Log("ON GET PACKET CG_GAME FAILED!! : ERROR CODE IS = "+Encrypter.Deserialize<PACKET_CG_GAME_ACK>(i_recv).Result+"Packet ID IS = "+Encrypter.Deserialize<PACKET_CG_GAME_ACK>(i_recv).m_PacketIndex);
            currentAckEvent = Packet_Ack_Event.Error;
            // An expired or invalid auth serial ends the session. The return skips SendNextData,
            // so this method does not dequeue the head request.
            if (Encrypter.Deserialize<PACKET_CG_GAME_ACK>(i_recv).Result == eGameResult.eGameResult_Expired_AuthSerial || Encrypter.Deserialize<PACKET_CG_GAME_ACK>(i_recv).Result == eGameResult.eGameResult_Invalid_AuthSerial)
            {
                ErrorNetwork_Disconnect();
                return;
            }
            // A failed drill-ticket-for-drillstone purchase is reported as BankError instead of
            // the generic Error event.
            if (Encrypter.Deserialize<PACKET_CG_GAME_ACK>(i_recv).m_PacketIndex == PACKET_CG_GAME_ACK.PKT_CG_GAME_BUY_DRILL_TICKET_FOR_DRILLSTONE_ACK || Encrypter.Deserialize<PACKET_CG_GAME_ACK>(i_recv).m_PacketIndex == PACKET_CG_GAME_ACK.PKT_CG_GAME_BUY_DRILL_TICKET_FOR_DRILLSTONE_ACK)
            {
                currentAckEvent = Packet_Ack_Event.BankError;
            }
            else if (Encrypter.Deserialize<PACKET_CG_GAME_ACK>(i_recv).m_PacketIndex == PACKET_CG_GAME_ACK.PKT_CG_GAME_GIFT_GACHYA_ACK || Encrypter.Deserialize<PACKET_CG_GAME_ACK>(i_recv).m_PacketIndex == PACKET_CG_GAME_ACK.PKT_CG_GAME_GIFT_GACHYA_ACK)
            {
                // A failed gift gachya hides the four gift lottery objects (black background,
                // done, point, select) and then shows the Server_Cancle popup.
                DRMainUIStateMgr.instance.BLD_Gift.GetComponent<DRClickGiftLottery>().gift_BlackBG.SetActive(false);
                DRMainUIStateMgr.instance.BLD_Gift.GetComponent<DRClickGiftLottery>().Gift_done.SetActive(false);
                DRMainUIStateMgr.instance.BLD_Gift.GetComponent<DRClickGiftLottery>().Gift_Point.SetActive(false);
                DRMainUIStateMgr.instance.BLD_Gift.GetComponent<DRClickGiftLottery>().Gift_Select.SetActive(false);
                DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Server_Cancle,0);
            }
            else if (Encrypter.Deserialize<PACKET_CG_GAME_ACK>(i_recv).m_PacketIndex == PACKET_CG_GAME_ACK.PKT_CG_GAME_END_GAME_ACK)
            {
                // A failed end-game still runs the normal end-game handler, passing Result cast to
                // int; the success path below passes 0 instead.
                ON_PACKET_CG_GAME_END_GAME_ACK(i_recv, (int)Encrypter.Deserialize<PACKET_CG_GAME_ACK>(i_recv).Result);
            }

            // This test is outside the if/else chain above, so it runs for every failure. Pet buy
            // and pet upgrade failures re-enable the pet choice colliders on top of any event set
            // earlier.
            if (Encrypter.Deserialize<PACKET_CG_GAME_ACK>(i_recv).m_PacketIndex == PACKET_CG_GAME_ACK.PKT_CG_GAME_PET_BUY_ACK || Encrypter.Deserialize<PACKET_CG_GAME_ACK>(i_recv).m_PacketIndex == PACKET_CG_GAME_ACK.PKT_CG_GAME_PET_UPGRADE_ACK)
            {
                DRMainUIStateMgr.instance.BLD_Pet.GetComponent<DRClickPet>().SetEnableAllPet_Choice_Collider();
            }
            // Non-auth failures advance the queue and return early, so the character unlock check
            // at the end only runs after a success or an unknown index.
            SendNextData();
            return;
        }
        // On success, each known index forwards the raw bytes to its own handler, which receives
        // the full payload rather than the generic ack.
        if (Encrypter.Deserialize<PACKET_CG_GAME_ACK>(i_recv).m_PacketIndex == PACKET_CG_GAME_ACK.PKT_CG_GAME_START_GAME_ACK)
        {
            ON_PACKET_CG_GAME_START_GAME_ACK(i_recv);
        }
        else if (Encrypter.Deserialize<PACKET_CG_GAME_ACK>(i_recv).m_PacketIndex == PACKET_CG_GAME_ACK.PKT_CG_GAME_END_GAME_ACK)
        {
            ON_PACKET_CG_GAME_END_GAME_ACK(i_recv, 0);
        }
        else if (Encrypter.Deserialize<PACKET_CG_GAME_ACK>(i_recv).m_PacketIndex == PACKET_CG_GAME_ACK.PKT_CG_GAME_PET_BUY_ACK)
        {
            ON_PACKET_CG_GAME_PET_BUY_ACK(i_recv);
        }
        else if (Encrypter.Deserialize<PACKET_CG_GAME_ACK>(i_recv).m_PacketIndex == PACKET_CG_GAME_ACK.PKT_CG_GAME_PET_EQUIP_ACK)
        {
            ON_PACKET_CG_GAME_PET_EQUIP_ACK(i_recv);
        }
        else if (Encrypter.Deserialize<PACKET_CG_GAME_ACK>(i_recv).m_PacketIndex == PACKET_CG_GAME_ACK.PKT_CG_GAME_PET_UPGRADE_ACK)
        {
            ON_PACKET_CG_GAME_PET_UPGRADE_ACK(i_recv);
        }
        else if (Encrypter.Deserialize<PACKET_CG_GAME_ACK>(i_recv).m_PacketIndex == PACKET_CG_GAME_ACK.PKT_CG_GAME_CHARACTER_BUY_ACK)
        {
            ON_PACKET_CG_GAME_CHARACTER_BUY_ACK(i_recv);
        }
        else if (Encrypter.Deserialize<PACKET_CG_GAME_ACK>(i_recv).m_PacketIndex == PACKET_CG_GAME_ACK.PKT_CG_GAME_CHARACTER_EQUIP_ACK)
        {
            ON_PACKET_CG_GAME_CHARACTER_EQUIP_ACK(i_recv);
        }
        else if (Encrypter.Deserialize<PACKET_CG_GAME_ACK>(i_recv).m_PacketIndex == PACKET_CG_GAME_ACK.PKT_CG_GAME_CHARACTER_UPGRADE_ACK)
        {
            ON_PACKET_CG_GAME_CHARACTER_UPGRADE_ACK(i_recv);
        }
        else if (Encrypter.Deserialize<PACKET_CG_GAME_ACK>(i_recv).m_PacketIndex == PACKET_CG_GAME_ACK.PKT_CG_GAME_BOOSTER_BUY_ACK)
        {
            ON_PACKET_CG_GAME_BOOSTER_BUY_ACK(i_recv);
        }
        else if (Encrypter.Deserialize<PACKET_CG_GAME_ACK>(i_recv).m_PacketIndex == PACKET_CG_GAME_ACK.PKT_CG_GAME_BOOSTER_EQUIP_ACK)
        {
            ON_PACKET_CG_GAME_BOOSTER_EQUIP_ACK(i_recv);
        }
        else if (Encrypter.Deserialize<PACKET_CG_GAME_ACK>(i_recv).m_PacketIndex == PACKET_CG_GAME_ACK.PKT_CG_GAME_BOOSTER_UNEQUIP_ACK)
        {
            ON_PACKET_CG_GAME_BOOSTER_UNEQUIP_ACK(i_recv);
        }
        else if (Encrypter.Deserialize<PACKET_CG_GAME_ACK>(i_recv).m_PacketIndex == PACKET_CG_GAME_ACK.PKT_CG_GAME_BOOSTER_USE_IN_PLAY_ACK)
        {
            ON_PACKET_CG_GAME_BOOSTER_USE_IN_PLAY_ACK(i_recv);
        }
        else if (Encrypter.Deserialize<PACKET_CG_GAME_ACK>(i_recv).m_PacketIndex == PACKET_CG_GAME_ACK.PKT_CG_GAME_BOOSTER_EFFECT_BUY_ACK)
        {
            ON_PACKET_CG_GAME_BOOSTER_EFFECT_BUY_ACK(i_recv);
        }
        else if (Encrypter.Deserialize<PACKET_CG_GAME_ACK>(i_recv).m_PacketIndex == PACKET_CG_GAME_ACK.PKT_CG_GAME_ABILITY_UPGRADE_FOR_GOLD_ACK)
        {
            ON_PACKET_CG_GAME_ABILITY_UPGRADE_FOR_GOLD_ACK(i_recv);
        }
        else if (Encrypter.Deserialize<PACKET_CG_GAME_ACK>(i_recv).m_PacketIndex == PACKET_CG_GAME_ACK.PKT_CG_GAME_FILL_DRILLTICKET_ACK)
        {
            ON_PACKET_CG_GAME_FILL_DRILLTICKET_ACK(i_recv);
        }
        else if (Encrypter.Deserialize<PACKET_CG_GAME_ACK>(i_recv).m_PacketIndex == PACKET_CG_GAME_ACK.PKT_CG_GAME_GIFT_GACHYA_ACK)
        {
            ON_PACKET_CG_GAME_GIFT_GACHYA_ACK(i_recv);
        }
        else if (Encrypter.Deserialize<PACKET_CG_GAME_ACK>(i_recv).m_PacketIndex == PACKET_CG_GAME_ACK.PKT_CG_GAME_RELIC_IDENTIFY_ACK)
        {
            ON_PACKET_CG_GAME_RELIC_IDENTIFY_ACK(i_recv);
        }
        else if (Encrypter.Deserialize<PACKET_CG_GAME_ACK>(i_recv).m_PacketIndex == PACKET_CG_GAME_ACK.PKT_CG_GAME_RELIC_EQUIP_ACK)
        {
            ON_PACKET_CG_GAME_RELIC_EQUIP_ACK(i_recv);
        }
        else if (Encrypter.Deserialize<PACKET_CG_GAME_ACK>(i_recv).m_PacketIndex == PACKET_CG_GAME_ACK.PKT_CG_GAME_RELIC_UNEQUIP_ACK)
        {
            ON_PACKET_CG_GAME_RELIC_UNEQUIP_ACK(i_recv);
        }
        else if (Encrypter.Deserialize<PACKET_CG_GAME_ACK>(i_recv).m_PacketIndex == PACKET_CG_GAME_ACK.PKT_CG_GAME_RELIC_SLOT_UNLOCK_ACK)
        {
            ON_PACKET_CG_GAME_RELIC_SLOT_UNLOCK_ACK(i_recv);
        }
        else if (Encrypter.Deserialize<PACKET_CG_GAME_ACK>(i_recv).m_PacketIndex == PACKET_CG_GAME_ACK.PKT_CG_GAME_BUY_GOLD_FOR_DRILLSTONE_ACK)
        {
            ON_PACKET_CG_GAME_BUY_GOLD_FOR_DRILLSTONE_ACK(i_recv);
        }
        else if (Encrypter.Deserialize<PACKET_CG_GAME_ACK>(i_recv).m_PacketIndex == PACKET_CG_GAME_ACK.PKT_CG_GAME_BUY_DRILL_TICKET_FOR_DRILLSTONE_ACK)
        {
            ON_PACKET_CG_GAME_BUY_DRILL_TICKET_FOR_DRILLSTONE_ACK(i_recv);
        }
        else if (Encrypter.Deserialize<PACKET_CG_GAME_ACK>(i_recv).m_PacketIndex == PACKET_CG_GAME_ACK.PKT_CG_GAME_LAST_RANKING_REWARD_ACK)
        {
            ON_PACKET_CG_GAME_LAST_RANKING_REWARD_ACK(i_recv);
        }
        else if (Encrypter.Deserialize<PACKET_CG_GAME_ACK>(i_recv).m_PacketIndex == PACKET_CG_GAME_ACK.PKT_CG_GAME_EVENT_GACHYA_REWARD_ACK)
        {
            ON_PACKET_CG_GAME_EVENT_GACHYA_REWARD_ACK(i_recv);
        }
        else if (Encrypter.Deserialize<PACKET_CG_GAME_ACK>(i_recv).m_PacketIndex == PACKET_CG_GAME_ACK.PKT_CG_GAME_REQUEST_EVENT_TICKET_COUNT_ACK)
        {
            ON_PACKET_CG_GAME_REQUEST_EVENT_TICKET_COUNT_ACK(i_recv);
        }
        else if (Encrypter.Deserialize<PACKET_CG_GAME_ACK>(i_recv).m_PacketIndex == PACKET_CG_GAME_ACK.PKT_CG_GAME_RELIC_ADVANCED_IDENTIFY_ACK)
        {
            ON_PACKET_CG_GAME_RELIC_ADVANCED_IDENTIFY_ACK(i_recv);
        }
        else if (Encrypter.Deserialize<PACKET_CG_GAME_ACK>(i_recv).m_PacketIndex == PACKET_CG_GAME_ACK.PKT_CG_GAME_RELIC_ENCHANT_ACK)
        {
            ON_PACKET_CG_GAME_RELIC_ENCHANT_ACK(i_recv);
        }
        else if (Encrypter.Deserialize<PACKET_CG_GAME_ACK>(i_recv).m_PacketIndex == PACKET_CG_GAME_ACK.PKT_CG_GAME_RELIC_ADVANCED_ENCHANT_ACK)
        {
            ON_PACKET_CG_GAME_RELIC_ADVANCED_ENCHANT_ACK(i_recv);
        }
        else if (Encrypter.Deserialize<PACKET_CG_GAME_ACK>(i_recv).m_PacketIndex == PACKET_CG_GAME_ACK.PKT_CG_GAME_PET_DIRECT_PURCHASE_ACK)
        {
            ON_PACKET_CG_GAME_PET_DIRECT_PURCHASE_ACK(i_recv);
        }
        else if (Encrypter.Deserialize<PACKET_CG_GAME_ACK>(i_recv).m_PacketIndex == PACKET_CG_GAME_ACK.PKT_CG_GAME_DIRECT_PURCHASE_INFO_LOAD_ACK)
        {
            ON_PACKET_CG_GAME_DIRECT_PURCHASE_INFO_LOAD_ACK(i_recv);
        }
        else if (Encrypter.Deserialize<PACKET_CG_GAME_ACK>(i_recv).m_PacketIndex == PACKET_CG_GAME_ACK.PKT_CG_GAME_EXPERIENCE_ITEM_USE_ACK)
        {
            ON_PACKET_CG_GAME_EXPERIENCE_ITEM_REQUEST_ACK(i_recv);
        }
        else {
            // An unrecognised index goes to OnGetPacket_ERROR, which has no body, so the ack is
            // dropped and the queue still advances below.
            OnGetPacket_ERROR(i_recv);
        }
        // Advances past the acknowledged request before the UI work below.
        SendNextData();
        // This runs only in the scene named "Main_Secne". A popup appears for the first entry of
        // the unlock list, and only when neither the review nor the unlock popup flag is set. For
        // example, list [5, 7] with both flags false shows Char_UnlockClear for 5. UnlockCheck
        // runs whether or not a popup was shown.
        if (Application.loadedLevelName == "Main_Secne")
        {
            Debug.Log("unlock check");
            if (DRDataStorageMgr.instance.GetUICharacterUnlockList().Count > 0 && !DRMainUIStateMgr.instance.isCheckReviewOn && !DRMainUIStateMgr.instance.isCheckUnLockOn)
            {
                DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Char_UnlockClear, DRDataStorageMgr.instance.GetUICharacterUnlockList()[0]);
            }
            DRDataStorageMgr.instance.storageCharacterData.UnlockCheck();
        }
    }
    /// <summary>
    /// Handles a PACKET_CG_BILLING_ACK with the same peek, check, dispatch and advance pattern as
    /// the game handler.
    /// </summary>
    void OnGetPacket_CG_Billing(byte[] i_recv)
    {
        CurSendData = queueSendData.Peek();
        Debug.Log("ON GET PACKET BILLINg FAILED!! : ERROR CODE IS = " + Encrypter.Deserialize<PACKET_CG_BILLING_ACK>(i_recv).Result + "Packet ID IS = " + Encrypter.Deserialize<PACKET_CG_BILLING_ACK>(i_recv).m_PacketIndex);
        if (Encrypter.Deserialize<PACKET_CG_BILLING_ACK>(i_recv).Result != eGameResult.eGameResult_Success)
        {
            Debug.Log("ON GET PACKET BILLINg FAILED!! : ERROR CODE IS = " + Encrypter.Deserialize<PACKET_CG_BILLING_ACK>(i_recv).Result + "Packet ID IS = " + Encrypter.Deserialize<PACKET_CG_BILLING_ACK>(i_recv).m_PacketIndex);
            // An optimistic-lock failure advances the queue silently: no popup and no disconnect.
            if (Encrypter.Deserialize<PACKET_CG_BILLING_ACK>(i_recv).Result == eGameResult.eGameResult_Fail_OptimisticLock_Error)
            {
                SendNextData();return;
            }
            // Every other billing failure shows DrillStoneBuyError first, so an auth-serial
            // failure shows this popup and then disconnects.
            DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.DrillStoneBuyError,0);
            if (Encrypter.Deserialize<PACKET_CG_BILLING_ACK>(i_recv).Result == eGameResult.eGameResult_Expired_AuthSerial || Encrypter.Deserialize<PACKET_CG_BILLING_ACK>(i_recv).Result == eGameResult.eGameResult_Invalid_AuthSerial)
            {
                ErrorNetwork_Disconnect();
                return;
            }
            else
            {
                SendNextData();
                return;
            }
        }

        // On success, the handler is chosen by store (Google or iOS) and by plain purchase or
        // buy-and-send. The spot-view-complete ack also goes through this family.
        if (Encrypter.Deserialize<PACKET_CG_BILLING_ACK>(i_recv).m_PacketIndex == PACKET_CG_BILLING_ACK.PKT_CG_BILLING_BUY_ITEM_GOOGLE_ACK)
        {
            ON_PACKET_CG_BILLING_BUY_ITEM_GOOGLE_ACK(i_recv);
        }
        else if (Encrypter.Deserialize<PACKET_CG_BILLING_ACK>(i_recv).m_PacketIndex == PACKET_CG_BILLING_ACK.PKT_CG_BILLING_BUY_ITEM_IOS_ACK)
        {
            ON_PACKET_CG_BILLING_BUY_ITEM_IOS_ACK(i_recv);
        }
        else if (Encrypter.Deserialize<PACKET_CG_BILLING_ACK>(i_recv).m_PacketIndex == PACKET_CG_BILLING_ACK.PKT_CG_BILLING_BUY_AND_SEND_ITEM_IOS_ACK)
        {
            ON_PACKET_CG_BILLING_BUY_AND_SEND_ITEM_IOS_ACK(i_recv);
        }
        else if (Encrypter.Deserialize<PACKET_CG_BILLING_ACK>(i_recv).m_PacketIndex == PACKET_CG_BILLING_ACK.PKT_CG_BILLING_BUY_AND_SEND_ITEM_GOOGLE_ACK)
        {
            ON_PACKET_CG_BILLING_BUY_AND_SEND_ITEM_GOOGLE_ACK(i_recv);
        }
        else if(Encrypter.Deserialize<PACKET_CG_BILLING_ACK>(i_recv).m_PacketIndex == PACKET_CG_BILLING_ACK.PKT_CG_BILLING_SPOT_VIEW_COMPLETE_ACK)
        {
            ON_PACKET_CG_BILLING_SPOT_VIEW_COMPLETE_ACK(i_recv);
        }
        else
        {
            OnGetPacket_ERROR(i_recv);
        }
        SendNextData();
    }
    /// <summary>
    /// Handles a PACKET_CG_COMMUNITY_ACK with the same peek, check, dispatch and advance pattern as
    /// the other handlers.
    /// </summary>
    void OnGetPacket_CG_COMMUNITY(byte[] i_recv)
    {
        CurSendData = queueSendData.Peek();
        Debug.Log("ON GET CG_COMMUNITY PACKET = "+Encrypter.Deserialize<PACKET_CG_COMMUNITY_ACK>(i_recv).m_PacketIndex);
        if (Encrypter.Deserialize<PACKET_CG_COMMUNITY_ACK>(i_recv).Result != eGameResult.eGameResult_Success)
        {
            Debug.Log("ON PACKET_CG_COMMUNITY_ACK FAILED!! : ERROR CODE IS = " + Encrypter.Deserialize<PACKET_CG_COMMUNITY_ACK>(i_recv).Result + "Packet ID IS = " + Encrypter.Deserialize<PACKET_CG_COMMUNITY_ACK>(i_recv).m_PacketIndex);

            // On any community failure in "Main_Secne", the colliders on the view, main UI and
            // upgrade UI cameras are switched off; this method does not switch them back on.
            if (Application.loadedLevelName == "Main_Secne")
            {
                DRMainUIStateMgr.instance.View_Camera.collider.enabled = false;
                DRMainUIStateMgr.instance.MainUI_Camera.collider.enabled = false;
                DRMainUIStateMgr.instance.UpgradeUI_Camera.collider.enabled = false;
            }

            // For this result, CurSendData is read as a PACKET_CG_COMMUNITY_SEND_DRILL_TICKET_SYN
            // to recover m_ToUserNo. The result depends on the head request having that layout.
            if (Encrypter.Deserialize<PACKET_CG_COMMUNITY_ACK>(i_recv).Result == eGameResult.eGameResult_Fail_Actor_Known_Recive_Mail && Application.loadedLevelName == "Main_Secne")
            {
                long userNo = Encrypter.Deserialize<PACKET_CG_COMMUNITY_SEND_DRILL_TICKET_SYN>(CurSendData).m_ToUserNo;
                // The friend is marked refused by service number only when known locally and the
                // ranking building has a DRClickRanking. The send-fail popup on the next line is
                // shown in either case.
                if (DRDataStorageMgr.instance.GetFriendsInfo(userNo) != null && DRMainUIStateMgr.instance.BLD_Ranking.GetComponent<DRClickRanking>() != null)
                {
                    DRMainUIStateMgr.instance.BLD_Ranking.GetComponent<DRClickRanking>().SetRefuseFriend(DRDataStorageMgr.instance.GetFriendsInfo(userNo).m_ServiceNo);
                }
                 DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Mail_Send_DrillTicket_Fail,0);
            }

            // As in the other families, an auth-serial failure disconnects without advancing the
            // queue, and any other failure advances it.
            if (Encrypter.Deserialize<PACKET_CG_COMMUNITY_ACK>(i_recv).Result == eGameResult.eGameResult_Expired_AuthSerial || Encrypter.Deserialize<PACKET_CG_COMMUNITY_ACK>(i_recv).Result == eGameResult.eGameResult_Invalid_AuthSerial)
            {
                ErrorNetwork_Disconnect();
                return;
            }
            else
            {
                SendNextData();
                return;
            }
        }
        // Success dispatch on m_PacketIndex. Unknown indices fall through to OnGetPacket_ERROR and
        // are ignored.
        if (Encrypter.Deserialize<PACKET_CG_COMMUNITY_ACK>(i_recv).m_PacketIndex == PACKET_CG_COMMUNITY_ACK.PKT_CG_COMMUNITY_FRIEND_INVITE_ACK)
        {
            ON_PACKET_CG_COMMUNITY_FRIEND_INVITE_ACK(i_recv);
        }
        else if (Encrypter.Deserialize<PACKET_CG_COMMUNITY_ACK>(i_recv).m_PacketIndex == PACKET_CG_COMMUNITY_ACK.PKT_CG_COMMUNITY_REQUEST_FRIEND_INVITE_INFO_ACK)
        {
            ON_PACKET_CG_COMMUNITY_REQUEST_FRIEND_INVITE_INFO_ACK(i_recv);
        }
        else if (Encrypter.Deserialize<PACKET_CG_COMMUNITY_ACK>(i_recv).m_PacketIndex == PACKET_CG_COMMUNITY_ACK.PKT_CG_COMMUNITY_FRIEND_INVITE_EVENT_REWARD_ACK)
        {
            ON_PACKET_CG_COMMUNITY_FRIEND_INVITE_EVENT_REWARD_ACK(i_recv);
        }
        else if (Encrypter.Deserialize<PACKET_CG_COMMUNITY_ACK>(i_recv).m_PacketIndex == PACKET_CG_COMMUNITY_ACK.PKT_CG_COMMUNITY_FRIENDS_LIST_LOAD_ACK)
        {
            ON_PACKET_CG_COMMUNITY_FRIENDS_LIST_LOAD_ACK(i_recv);
        }
        else if (Encrypter.Deserialize<PACKET_CG_COMMUNITY_ACK>(i_recv).m_PacketIndex == PACKET_CG_COMMUNITY_ACK.PKT_CG_COMMUNITY_REQUEST_FRIENDS_RANKING_ACK)
        {
            ON_PACKET_CG_COMMUNITY_REQUEST_FRIENDS_RANKING_ACK(i_recv);
        }
        else if (Encrypter.Deserialize<PACKET_CG_COMMUNITY_ACK>(i_recv).m_PacketIndex == PACKET_CG_COMMUNITY_ACK.PKT_CG_COMMUNITY_REQUEST_MAIL_COUNT_ACK)
        {
            ON_PACKET_CG_COMMUNITY_REQUEST_MAIL_COUNT_ACK(i_recv);
        }
        else if (Encrypter.Deserialize<PACKET_CG_COMMUNITY_ACK>(i_recv).m_PacketIndex == PACKET_CG_COMMUNITY_ACK.PKT_CG_COMMUNITY_REQUEST_MAIL_ATTACH_RECEIVE_AND_DELETE_ACK)
        {
            ON_PACKET_CG_COMMUNITY_REQUEST_MAIL_ATTACH_RECEIVE_AND_DELETE_ACK(i_recv);
        }
        else if (Encrypter.Deserialize<PACKET_CG_COMMUNITY_ACK>(i_recv).m_PacketIndex == PACKET_CG_COMMUNITY_ACK.PKT_CG_COMMUNITY_REQUEST_MAIL_LIST_LOAD_ACK)
        {
            ON_PACKET_CG_COMMUNITY_REQUEST_MAIL_LIST_LOAD_ACK(i_recv);
        }
        else if (Encrypter.Deserialize<PACKET_CG_COMMUNITY_ACK>(i_recv).m_PacketIndex == PACKET_CG_COMMUNITY_ACK.PKT_CG_COMMUNITY_REQUEST_MAIL_DELETE_ACK)
        {
            ON_PACKET_CG_COMMUNITY_REQUEST_MAIL_DELETE_ACK(i_recv);
        }
        else if (Encrypter.Deserialize<PACKET_CG_COMMUNITY_ACK>(i_recv).m_PacketIndex == PACKET_CG_COMMUNITY_ACK.PKT_CG_COMMUNITY_REQUEST_MAIL_READ_ACK)
        {
            ON_PACKET_CG_COMMUNITY_REQUEST_MAIL_READ_ACK(i_recv);
        }
        else if (Encrypter.Deserialize<PACKET_CG_COMMUNITY_ACK>(i_recv).m_PacketIndex == PACKET_CG_COMMUNITY_ACK.PKT_CG_COMMUNITY_SEND_DRILL_TICKET_ACK)
        {
            ON_PACKET_CG_COMMUNITY_SEND_DRILL_TICKET_ACK(i_recv);
        }
        else if (Encrypter.Deserialize<PACKET_CG_COMMUNITY_ACK>(i_recv).m_PacketIndex == PACKET_CG_COMMUNITY_ACK.PKT_CG_COMMUNITY_REQUEST_FRIENDS_DETAIL_INFO_ACK)
        {
            ON_PACKET_CG_COMMUNITY_REQUEST_FRIENDS_DETAIL_INFO_ACK(i_recv);
        }
        else if (Encrypter.Deserialize<PACKET_CG_COMMUNITY_ACK>(i_recv).m_PacketIndex == PACKET_CG_COMMUNITY_ACK.PKT_CG_COMMUNITY_FRIEND_INVITE_CHECK_ACK)
        {
            ON_PACKET_CG_COMMUNITY_FRIEND_INVITE_CHECK_ACK(i_recv);
        }
        else if (Encrypter.Deserialize<PACKET_CG_COMMUNITY_ACK>(i_recv).m_PacketIndex == PACKET_CG_COMMUNITY_ACK.PKT_CG_COMMUNITY_REQUEST_BOAST_REWARD_ACK)
        {
            ON_PACKET_CG_COMMUNITY_REQUEST_BOAST_REWARD_ACK(i_recv);
        }
        else if (Encrypter.Deserialize<PACKET_CG_COMMUNITY_ACK>(i_recv).m_PacketIndex == PACKET_CG_COMMUNITY_ACK.PKT_CG_COMMUNITY_REQUEST_TAG_PLAY_HISTORY_ACK)
        {
            ON_PACKET_CG_COMMUNITY_REQUEST_TAG_PLAY_HISTORY_ACK(i_recv);
        }
        else if (Encrypter.Deserialize<PACKET_CG_COMMUNITY_ACK>(i_recv).m_PacketIndex == PACKET_CG_COMMUNITY_ACK.PKT_CG_COMMUNITY_REQUEST_OTHER_MEMBER_DETAIL_INFO_ACK)
        {
            ON_PACKET_CG_COMMUNITY_REQUEST_OTHER_MEMBER_DETAIL_INFO_ACK(i_recv);
        }
        else
        {
            OnGetPacket_ERROR(i_recv);
        }
        // Advances the queue after every successful or unknown community ack.
        SendNextData();
        
        
    }
    /// <summary>
    /// Has no body, so an unrecognised ack leaves no trace apart from the queue advance its caller
    /// performs.
    /// </summary>
    void OnGetPacket_ERROR(byte[] i_recv)
    {
    }
    #endregion
    #region SEND Packets

    /// <summary>
    /// Sends nothing itself: it removes the acknowledged head and publishes the new head as
    /// CurSendData. While bDirty is set it returns at once, and both the queue and CurSendData stay
    /// as they are. Example: with [A, B], A is removed and CurSendData becomes B; with [A], the
    /// queue empties and CurSendData becomes null; an empty queue also leaves CurSendData null.
    /// </summary>
    private void SendNextData()
    {
        if (bDirty)
            return;
        if (queueSendData.Count > 0)
            queueSendData.Dequeue();
        
        if (queueSendData.Count > 0)
        {
            CurSendData = queueSendData.Peek();
        }
        else
        {
            CurSendData = null;
        }
    }

    /// <summary>
    /// Public entry point with an empty body; calling it has no effect.
    /// </summary>
    public void Post_CurrentGold()
    {
    }

    /// <summary>
    /// Allows one post at a time: while curPost holds bytes it returns false without posting. A
    /// true return only means the coroutine was started, not that the server answered.
    /// </summary>
    public bool DRSendPacket(byte[] i_data)
    {
        if (curPost != null)
            return false;

        // When no DNS has been cached yet, the AOS game server constant is stored in
        // DRDataStorageMgr and read back into lastDns, whatever the platform.
        if (string.IsNullOrEmpty(lastDns))
        {
            DRDataStorageMgr.instance.SetGameServerDNS(Constants.GAMESERVER_DNS_AOS);
            lastDns = DRDataStorageMgr.instance.GetGameServerDNS();
        }

        curPost = i_data;
        // WWW with a byte[] body performs a POST of curPost to lastDns.
        StartCoroutine(PostSendData(new WWW(lastDns, curPost)));
        return true;
    }

    /// <summary>
    /// Waits for the request to finish. On success the body bytes go to OnGetPacket, and curPost is
    /// not cleared here. On an error it waits for CheckGameServer to complete and only then clears
    /// curPost, so DRSendPacket stays blocked during that check.
    /// </summary>
    IEnumerator PostSendData(WWW www)
    {
        yield return www;

        if (www.error == null)
        {
            OnGetPacket(www.bytes);
        }
        else
        {
            yield return StartCoroutine(CheckGameServer(www));
            curPost = null;
        }
    }

    /// <summary>
    /// Returns "0" unless a hardware address is found. On Android the address comes from the Wi-Fi
    /// service's connection info through JNI; on other platforms it comes from the network
    /// interfaces.
    /// </summary>
    public string GetMacAddress()
    {
        string mac_address = "0";
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaObject wifiManager = null;
            if (wifiManager == null)
            {
                // The current activity is only needed to look up the "wifi" system service, so it
                // is released right after getSystemService returns.
                using (AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    wifiManager = activity.Call<AndroidJavaObject>("getSystemService", "wifi");
                }
            }

            // getConnectionInfo().getMacAddress() is called on the Java WifiManager, and its
            // string result is returned unchanged.
            mac_address = wifiManager.Call<AndroidJavaObject>("getConnectionInfo").Call<string>("getMacAddress");
        }
        else
        {
            NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();
            // Takes the first interface, in the order GetAllNetworkInterfaces returns them, that
            // has a non-empty physical address and supports multicast. PhysicalAddress.ToString
            // gives hex digits with no separators. If no interface qualifies, "0" is returned.
            foreach (NetworkInterface nic in nics)
            {
                if (nic.GetPhysicalAddress().ToString() == string.Empty)
                {
                    continue;
                }

                if (nic.SupportsMulticast == false)
                {
                    continue;
                }

                mac_address = nic.GetPhysicalAddress().ToString();
                Debug.Log("mac address aaaa : " + mac_address);
                return mac_address;
            }
        }
        return mac_address;
    }
    /// <summary>
    /// Sends no packet: it sets LoginAuthSuccess directly and always returns true.
    /// </summary>
    public bool SEND_PACKET_CA_AUTH_REQUEST_GAME_SERVER_INFO_SYN()
    {
        currentAckEvent = Packet_Ack_Event.LoginAuthSuccess;
        return true;
    }
    /// <summary>
    /// Stores the game server URL taken from the auth server reply. The SEND_PACKET_CG_* methods
    /// below post to connectGameServerURL, so this must run before them for them to reach that URL.
    /// </summary>
    public void ON_PACKET_CA_AUTH_REQUEST_GAME_SERVER_INFO_ACK(byte[] i_packet)
    {
        PACKET_CA_AUTH_REQUEST_GAME_SERVER_INFO_ACK pkt = new PACKET_CA_AUTH_REQUEST_GAME_SERVER_INFO_ACK ();
        pkt = Encrypter.Deserialize<PACKET_CA_AUTH_REQUEST_GAME_SERVER_INFO_ACK>(i_packet);

        // Type.GetField(string) finds only public fields. If connectGameServerURL were renamed or
        // made non-public, GetField would return null and SetValue would throw.
        typeof(DRDataStorageMgr).GetField("connectGameServerURL").SetValue(DRDataStorageMgr.instance, pkt.m_sURL);
        Debug.Log("url: " + pkt.m_sURL);
        currentAckEvent = Packet_Ack_Event.LoginAuthSuccess;
    }
    /// <summary>
    /// Builds the login request from the platform user id, token, patch version, push device token
    /// and the platform profile image and nickname. The patch version is split on '.', and only the
    /// first two parts are used: "1.4.2" gives major 1 and minor 4. A version with fewer than two
    /// parts or non-numeric parts throws before anything is sent. m_ProtocolVersion is fixed at 3.
    /// </summary>
    public bool SEND_PACKET_CG_AUTH_LOGIN_SYN(eOSType osType, string userId, string token)
    {
        PACKET_CG_AUTH_LOGIN_SYN pkt = new PACKET_CG_AUTH_LOGIN_SYN();
        if (pkt == null) return false;
        pkt.m_OSType = osType;
        pkt.m_ServiceNo = userId;
        pkt.m_Token = token;
        string[] splitString = (DRDataStorageMgr.instance.GetPatchVersion()).Split('.');
        pkt.m_MajorVersion = int.Parse(splitString[0]);
        pkt.m_MinorVersion = int.Parse(splitString[1]);
        pkt.m_DeviceToken = DRDataStorageMgr.instance.GetPushDeviceToken();
        pkt.m_ProtocolVersion = 3;
        pkt.m_ImageURL = DRPlatformMgr.instance.GetLocalUserInfo().profileImageUrl;
        Debug.Log("local User Img = " + pkt.m_ImageURL);
        pkt.m_NickName = DRPlatformMgr.instance.GetLocalUserInfo().nickName;
        Debug.Log("local User NickName = " + pkt.m_NickName);
        SendPacket<PACKET_CG_AUTH_LOGIN_SYN>(pkt, DRDataStorageMgr.instance.connectGameServerURL);
        return true;
    }
    /// <summary>
    /// Development login: the packet carries only the OS type from GetOSType and is sent to
    /// connectGameServerURL.
    /// </summary>
    public bool SEND_PACKET_CG_AUTH_LOGIN_DEV_SYN()
    {
        PACKET_CG_AUTH_LOGIN_DEV_SYN pkt = new PACKET_CG_AUTH_LOGIN_DEV_SYN();
        if (pkt == null) return false;
        pkt.m_OSType = GetOSType();
        SendPacket<PACKET_CG_AUTH_LOGIN_DEV_SYN>(pkt, DRDataStorageMgr.instance.connectGameServerURL);
        return true;
    }
    /// <summary>
    /// Logout identifies the session with the stored AuthKey and UserNo.
    /// </summary>
    public bool SEND_PACKET_CG_AUTH_LOGOUT_SYN()
    {
        PACKET_CG_AUTH_LOGOUT_SYN pkt = new PACKET_CG_AUTH_LOGOUT_SYN();
        if (pkt == null) return false;
        pkt.m_AuthSerial = DRDataStorageMgr.instance.AuthKey;
        pkt.m_UserNo = DRDataStorageMgr.instance.UserNo;
        SendPacket<PACKET_CG_AUTH_LOGOUT_SYN>(pkt, DRDataStorageMgr.instance.connectGameServerURL);
        return true;
    }
    /// <summary>
    /// Withdraw carries the same AuthKey and UserNo fields as logout, but in a separate packet
    /// type.
    /// </summary>
    public bool SEND_PACKET_CG_AUTH_WITHDRAW_SYN()
    {
        PACKET_CG_AUTH_WITHDRAW_SYN pkt = new PACKET_CG_AUTH_WITHDRAW_SYN();
        if (pkt == null) return false;
        pkt.m_AuthSerial = DRDataStorageMgr.instance.AuthKey;
        pkt.m_UserNo = DRDataStorageMgr.instance.UserNo;
        SendPacket<PACKET_CG_AUTH_WITHDRAW_SYN>(pkt, DRDataStorageMgr.instance.connectGameServerURL);
        return true;
    }

    #endregion
    
}
