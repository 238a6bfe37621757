/*
 * Handles server replies for relic slot unlocking, last-week ranking rewards, event lottery
 * rewards, event ticket counts, relic identification and relic enchanting, and also runs a relic
 * draw locally in gameEquip with no server reply. Each ON_PACKET handler turns the byte payload
 * into a packet object with Encrypter.Deserialize, writes the results into DRDataStorageMgr,
 * re-equips relics through DRGameMgr and refreshes the UI through DRMainUIStateMgr and
 * DRClickRelic. The relic inventory is matched by maxlv_index group: a new relic replaces the
 * first stored entry of the same group, and the identify and draw paths append only when no entry
 * matches. The identify and draw paths then start an IdentifyRelicPlay coroutine and refresh the
 * relic-related quests.
 */
#define __RELEASE__

using UnityEngine;
using System;
using Common.Util;


using System.Diagnostics;



public partial class DRNetworkMgr : MonoBehaviour
{
    /// <summary>
    /// Stores the member info from the reply. It then finds which slot was unlocked by reading
    /// CurSendData back as the request packet, so CurSendData must still hold the unlock request
    /// that produced this reply.
    /// </summary>
    public void ON_PACKET_CG_GAME_RELIC_SLOT_UNLOCK_ACK(byte[] i_packet)
    {
        // The freshly built instance is replaced at once by the deserialized packet; the same
        // pattern opens every handler here.
        Common.Packet.PACKET_CG_GAME_RELIC_SLOT_UNLOCK_ACK ackPacket = new Common.Packet.PACKET_CG_GAME_RELIC_SLOT_UNLOCK_ACK();
        ackPacket = Encrypter.Deserialize<Common.Packet.PACKET_CG_GAME_RELIC_SLOT_UNLOCK_ACK>(i_packet);

        DRDataStorageMgr.instance.SetMemberInfo(ackPacket.m_MemberInfo, false, false);

        Common.Packet.PACKET_CG_GAME_RELIC_SLOT_UNLOCK_SYN sendPacket = new Common.Packet.PACKET_CG_GAME_RELIC_SLOT_UNLOCK_SYN();
        // The reply does not name the slot, so the slot index comes from the last sent request.
        sendPacket = Encrypter.Deserialize<Common.Packet.PACKET_CG_GAME_RELIC_SLOT_UNLOCK_SYN>(CurSendData);

        // Only slots 2 and 3 are handled. Any other index stores the member info and changes
        // nothing else.
        switch ((int)sendPacket.m_SlotIndex)
        {
            case 2:
                // 슬롯 해방
                DRDataStorageMgr.instance.GetEquipItemInfo().m_bIsUnlockRelic2 = 1;
                // The stored unlock flag is set first, and then the relic building's UI opens the
                // same slot so the two stay in step.
                DRMainUIStateMgr.instance.BLD_Relic.GetComponent<DRClickRelic>().UnlockSlot(2);
                break;
            case 3:
                // 슬롯 해방
                DRDataStorageMgr.instance.GetEquipItemInfo().m_bIsUnlockRelic3 = 1;
                DRMainUIStateMgr.instance.BLD_Relic.GetComponent<DRClickRelic>().UnlockSlot(3);
                break;
        }
    }

    /// <summary>
    /// Shows last week's ranking result. When the reply has no last-week info, it asks for server
    /// time and returns, leaving the stored week info unchanged. Otherwise it starts a new
    /// seven-day week locally before showing the result.
    /// </summary>
    public void ON_PACKET_CG_GAME_LAST_RANKING_REWARD_ACK(byte[] i_packet)
    {
        Common.Packet.PACKET_CG_GAME_LAST_RANKING_REWARD_ACK ackPacket = new Common.Packet.PACKET_CG_GAME_LAST_RANKING_REWARD_ACK();
        ackPacket = Encrypter.Deserialize<Common.Packet.PACKET_CG_GAME_LAST_RANKING_REWARD_ACK>(i_packet);

        if (ackPacket.m_LastWeekInfo == null) 
        {                   // 보상을 받아야 할 1차 시즌이 끝나지 않은 경우
            // There is no reward yet, so only a server time request is sent and nothing else is
            // stored or shown.
            SEND_PACKET_CG_SYSTEM_REQUEST_SERVER_TIME_SYN();
            return;
        }

        Common.Packet.CS_WEEK_BASE_INFO weekinfo = new Common.Packet.CS_WEEK_BASE_INFO();
        // Start and end come from the device clock, not the server, and the end is always now plus
        // 7 days.
        weekinfo.m_StartTime = System.DateTime.Now;
        weekinfo.m_EndTime = System.DateTime.Now.AddDays(7);
        // The week number goes up by one from the stored info. For example, stored week 4 becomes
        // week 5; with no stored info it starts at 1.
        if (DRDataStorageMgr.instance.GetWeekRankingInfo() != null)
        {
            weekinfo.m_WeekNo = DRDataStorageMgr.instance.GetWeekRankingInfo().m_WeekNo + 1;
        }
        else
        {
            weekinfo.m_WeekNo = 1;
        }
        DRDataStorageMgr.instance.SetWeekRankingInfo(weekinfo);

        // The last-week data and gift points go straight from the reply to the ranking UI.
        DRMainUIStateMgr.instance.BLD_Ranking.GetComponent<DRClickRanking>().ShowLastWeekRanking(ackPacket.m_LastWeekInfo, ackPacket.m_iGiftPoint);

    }

    /// <summary>
    /// Applies an event lottery result. It sends one retention event tagged with the ticket price,
    /// adds a won pet to the local pet data, and hands the result to the event UI.
    /// </summary>
    public void ON_PACKET_CG_GAME_EVENT_GACHYA_REWARD_ACK(byte[] i_packet)
    {
        Common.Packet.PACKET_CG_GAME_EVENT_GACHYA_REWARD_ACK ackPacket = new Common.Packet.PACKET_CG_GAME_EVENT_GACHYA_REWARD_ACK();
        ackPacket = Encrypter.Deserialize<Common.Packet.PACKET_CG_GAME_EVENT_GACHYA_REWARD_ACK>(i_packet);

        // Finds the first lottery table row, in dictionary enumeration order, that has the reward
        // index in any of its six grade columns. Only that row's ticket price is reported. If no
        // row matches, no retention event is sent.
        foreach (DREventLotteryData data in DRGameMgr.instance.eventLotteryTableData.Values)
        {
            if (data.grade_1 == ackPacket.iEventReward || data.grade_2 == ackPacket.iEventReward ||
                data.grade_3 == ackPacket.iEventReward || data.grade_4 == ackPacket.iEventReward ||
                data.grade_5 == ackPacket.iEventReward || data.grade_6 == ackPacket.iEventReward)
            {
                DRPluginMgr.instance.retention("treasure_open_" + data.ETicket_price);
                break;
            }
        }

        // A nonzero pet index means a pet was won. The pet is read from element 0 of the reply's
        // pet items, so that array must hold at least one entry.
        if (ackPacket.m_PetIndex != 0)
        {
            DRDataStorageMgr.instance.storagePetData.SetRouletteDataSetting(ackPacket.m_MemberItemInfo.m_PetItems[0].m_iItemIndex);
            DRDataStorageMgr.instance.storagePetData.AddNewPet(ackPacket.m_MemberItemInfo.m_PetItems[0].m_iItemIndex);
            // The pet dictionary is rebuilt from the stored member item info's pets, not the
            // reply's, after the new pet is added. The pet list UI is refreshed after that.
            DRDataStorageMgr.instance.storagePetData.RefreshDictionary(DRDataStorageMgr.instance.GetMemberItemInfo().m_PetItems);
            DRMainUIControl.instance.Main_UnitSystem.PetControlScript.RefreshItems();
        }

        // Runs whether or not a pet was won, so the lottery UI always gets the reward, pet index
        // and both member records.
        DRMainUIStateMgr.instance.BLD_Event.GetComponent<DRClickEventOpen>().SetRouletteResultIndex(ackPacket.iEventReward, ackPacket.m_PetIndex, ackPacket.m_MemberInfo, ackPacket.m_MemberItemInfo);
    }

    /// <summary>
    /// Stores the event ticket count from the reply.
    /// </summary>
    public void ON_PACKET_CG_GAME_REQUEST_EVENT_TICKET_COUNT_ACK(byte[] i_packet)
    {
        Common.Packet.PACKET_CG_GAME_REQUEST_EVENT_TICKET_COUNT_ACK ackPacket = new Common.Packet.PACKET_CG_GAME_REQUEST_EVENT_TICKET_COUNT_ACK();
        ackPacket = Encrypter.Deserialize<Common.Packet.PACKET_CG_GAME_REQUEST_EVENT_TICKET_COUNT_ACK>(i_packet);

        DRDataStorageMgr.instance.SetEventTicketCount(ackPacket.m_iEventTicketCount);

        // The success flag is set only after the count is stored, so code that reacts to the flag
        // sees the new count.
        currentAckEvent = Packet_Ack_Event.Event_Ticket_Count_AckSuccess;
		
    }

    /// <summary>
    /// Applies a relic identify result. Overflow gold plays a gold-only animation, while a relic
    /// result merges into the inventory by maxlv_index group, updates equipped slots and switches
    /// to the relic panel. Quests are refreshed at the end in both cases.
    /// </summary>
    public void ON_PACKET_CG_GAME_RELIC_ADVANCED_IDENTIFY_ACK(byte[] i_packet)
    {
        Common.Packet.PACKET_CG_GAME_RELIC_ADVANCED_IDENTIFY_ACK ackPacket = new Common.Packet.PACKET_CG_GAME_RELIC_ADVANCED_IDENTIFY_ACK();
        ackPacket = Encrypter.Deserialize<Common.Packet.PACKET_CG_GAME_RELIC_ADVANCED_IDENTIFY_ACK>(i_packet);

        DRPluginMgr.instance.retention("junk_cashopen");

        // The overflow gold is stored on every reply, including zero.
        DRDataStorageMgr.instance.SetExtraGetRelicGold(ackPacket.m_iExceedGold);

        DRClickRelic clickRelic = DRMainUIStateMgr.instance.BLD_Relic.GetComponent<DRClickRelic>();

        // With no member info in the reply, neither the delayed gold update nor the relic point
        // count runs.
        if (ackPacket.m_MemberInfo != null)
        {
            StartCoroutine(RelicGetGoldDelay(ackPacket.m_MemberInfo));
            DRMainUIStateMgr.instance.SetIndentifyRelicCount(ackPacket.m_MemberInfo.m_iRelicPoint);
        }

        // Overflow gold with a relic index plays the identify animation with the gold amount and
        // that relic.
        if (ackPacket.m_iExceedGold > 0 && ackPacket.m_iRelicIndex != 0)
        {
            StartCoroutine(DRMainUIStateMgr.instance.IdentifyRelicPlay(3001, ackPacket.m_iExceedGold, ackPacket.m_iRelicIndex));
        }

        // The inventory merge runs only when the reply carries a relic in element 0 and no
        // overflow gold. An overflow result therefore skips the merge and the equipped-slot
        // updates.
        if (ackPacket.m_MemberItemInfo != null && ackPacket.m_MemberItemInfo.m_RelicItems != null && ackPacket.m_MemberItemInfo.m_RelicItems[0] != null && ackPacket.m_iExceedGold <= 0)
        {
            DRPluginMgr.instance.retention("junk_relic");

            clickRelic.SetIdentifyRelicID(ackPacket.m_MemberItemInfo.m_RelicItems[0].m_iItemIndex);

            bool isSameMaxTable = false;
            int i = 0;
            int akePreRelicIndex = 0;

            if (DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems != null)
            {
                // Scans for the first stored relic in the same maxlv_index group as the new one,
                // with i tracking its position because foreach gives none. For example, with
                // stored [A in group 7, B in group 9] and new C in group 9, i becomes 1, B is
                // replaced by C and akePreRelicIndex becomes B's index.
                foreach (Common.Packet.CS_ITEM_INFO item in DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems)
                {
                    if (DRGameMgr.instance.relicTableData[item.m_iItemIndex].maxlv_index == DRGameMgr.instance.relicTableData[ackPacket.m_MemberItemInfo.m_RelicItems[0].m_iItemIndex].maxlv_index)
                    {
                        isSameMaxTable = true;

                        // If the replaced relic is the one selected in the relic UI, the selection
                        // moves to the new index.
                        if (item.m_iItemIndex == clickRelic.RelicIndex)
                        {
                            clickRelic.RelicIndex = ackPacket.m_MemberItemInfo.m_RelicItems[0].m_iItemIndex;
                        }

                        akePreRelicIndex = DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems[i].m_iItemIndex;
                        DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems[i] = ackPacket.m_MemberItemInfo.m_RelicItems[0];
                        break;
                    }
                    i++;
                }
            }

            // No stored relic shares the group, so the new relic is appended by growing the array
            // by one. If there is no stored array, the reply's array is adopted as it is. The
            // "previous" index is then the new index itself.
            if (!isSameMaxTable)
            {
                if (DRDataStorageMgr.instance.GetMemberItemInfo() != null && DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems != null)
                {
                    System.Array.Resize<Common.Packet.CS_ITEM_INFO>(ref DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems, DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems.Length + 1);
                    DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems[DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems.Length - 1] = ackPacket.m_MemberItemInfo.m_RelicItems[0];
                }
                else
                {
                    DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems = ackPacket.m_MemberItemInfo.m_RelicItems;
                }
                akePreRelicIndex = ackPacket.m_MemberItemInfo.m_RelicItems[0].m_iItemIndex;
            }

            // The UI gets the index held before the change, which lets it show the before and
            // after relics.
            clickRelic.SetPreIdentifyRelicID(akePreRelicIndex);
            StartCoroutine(DRMainUIStateMgr.instance.IdentifyRelicPlay(3001, 0, 0));

            // Hides the general black backdrop and shows the identify backdrop and cancel button
            // before the panel state changes to the relic panel.
            DRMainUIStateMgr.instance.PopupMsg_Black_BG_Sprite.SetActive(false);
            DRMainUIStateMgr.instance.Main_UI_Popup_Panel.transform.FindChild("Relic_identify_BG_Black").gameObject.SetActive(true);
            DRMainUIStateMgr.instance.Btn_Select.transform.FindChild("Btn_Cancel_Sprite").gameObject.SetActive(true);
            DRMainUIStateMgr.instance.SetPanelState(DRMainUIStateMgr.PopupPanelState.RelicPanel);

            // Each of the three slots is re-equipped only while its equipped relic still matches
            // the stored equip info and the reply has equip info. These checks must run before
            // SetEquipItemInfo below, because they compare against the old stored values. The slot
            // GameObject is renamed to the new index.
            if (DRGameMgr.instance.GetEquipRelic(1).Index == DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex1 && ackPacket.m_ItemEquipInfo != null)
            {
                DRGameMgr.instance.UnequipRelic(1);
                DRGameMgr.instance.EquipRelic(1, DRGameMgr.instance.relicTableData[ackPacket.m_ItemEquipInfo.m_iRelicIndex1]);
                DRMainUIStateMgr.instance.BLD_Relic.GetComponent<DRClickRelic>().RelicEquipSlot1.gameObject.name = ackPacket.m_ItemEquipInfo.m_iRelicIndex1.ToString();
            }

            if (DRGameMgr.instance.GetEquipRelic(2).Index == DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex2 && ackPacket.m_ItemEquipInfo != null)
            {
                DRGameMgr.instance.UnequipRelic(2);
                DRGameMgr.instance.EquipRelic(2, DRGameMgr.instance.relicTableData[ackPacket.m_ItemEquipInfo.m_iRelicIndex2]);
                DRMainUIStateMgr.instance.BLD_Relic.GetComponent<DRClickRelic>().RelicEquipSlot2.gameObject.name = ackPacket.m_ItemEquipInfo.m_iRelicIndex2.ToString();
            }

            if (DRGameMgr.instance.GetEquipRelic(3).Index == DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex3 && ackPacket.m_ItemEquipInfo != null)
            {
                DRGameMgr.instance.UnequipRelic(3);
                DRGameMgr.instance.EquipRelic(3, DRGameMgr.instance.relicTableData[ackPacket.m_ItemEquipInfo.m_iRelicIndex3]);
                DRMainUIStateMgr.instance.BLD_Relic.GetComponent<DRClickRelic>().RelicEquipSlot3.gameObject.name = ackPacket.m_ItemEquipInfo.m_iRelicIndex3.ToString();
            }
        }

        // Stores the reply's equip info whatever the branch taken above.
        DRDataStorageMgr.instance.SetEquipItemInfo(ackPacket.m_ItemEquipInfo);
        clickRelic.renewRelicSelectSprite();


        // 보물 감정 퀘스트 업데이트
        DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.HaveGoldCount);
        // Quest progress is refreshed only after gold, relic points and inventory are stored, so
        // the checks read the updated values.
        DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.IdentifyRelic);
        DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.HaveRelicCount);
        DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.HaveRelicPointCount);
    }
 
    /// <summary>
    /// Picks one of the 12 listed table numbers uniformly. UnityEngine.Random.Range with int bounds
    /// excludes the upper bound, so the key runs from 0 to 11. The list matches the top tier of
    /// EquipRandom.
    /// </summary>
    public int EquipRandomarrS()
    {
        // 트리플도전에서 주는 유리
        int[] RandS = new int[12] { 332, 333, 343, 347, 348, 354, 355, 356, 357, 360, 361, 362 };
        int nRoulette = 0;
        nRoulette = UnityEngine.Random.Range(0, RandS.Length);
        //  12개
        UnityEngine.Debug.Log("EquipRandom() RandKey= " + nRoulette);
        return RandS[nRoulette];
    }

    /// <summary>
    /// Returns a relic table number from one of five tiers. Five arrays are listed from the lowest
    /// tier to the top tier, and gameEquip turns the result into an item index.
    /// </summary>
    public int EquipRandom()
    {
        int[] arrN = new int[7] { 322, 324, 325, 327, 329, 337, 346 };
        int[] arrR = new int[5] { 320, 321, 339, 341, 353 };
        int[] arrSR = new int[9] { 323, 326, 336, 338, 342, 344, 345, 349, 351 };
        int[] arrSSR = new int[8] { 328, 330, 331, 334, 335, 340, 350, 352 };
        int[] arrUR = new int[12] { 332, 333, 343, 347, 348, 354, 355, 356, 357, 360, 361, 362 };
        // The int overload yields 1 to 999. The tiers therefore get 49, 100, 150, 300 and 400
        // values for the top tier down to the lowest (about 4.9%, 10%, 15%, 30% and 40%). For
        // example, 720 falls in the arrSR tier, after which one of its 9 entries is picked
        // uniformly.
        int nRoulette = UnityEngine.Random.Range(1, 1000);
        int nRandKey = 0;

        if (nRoulette > 950)// 5
        {
            nRandKey = UnityEngine.Random.Range(0, arrUR.Length);//12개
            UnityEngine.Debug.Log("EquipRandom() RandKey= " + nRandKey);
            return arrUR[nRandKey];
        }

        if (nRoulette > 850)//10
        {
            nRandKey = UnityEngine.Random.Range(0, arrSSR.Length);
            return arrSSR[nRandKey];
        }

        if (nRoulette > 700)
        {
            nRandKey = UnityEngine.Random.Range(0, arrSR.Length);//9
            return arrSR[nRandKey];
        }

        if (nRoulette > 400)
        {
            nRandKey = UnityEngine.Random.Range(0, arrR.Length);//5
            return arrR[nRandKey];
        }

        nRandKey = UnityEngine.Random.Range(0, arrN.Length);//7
        UnityEngine.Debug.Log("EquipRandom() RandKey= " + nRandKey);
        return arrN[nRandKey];
    }

    /// <summary>
    /// Performs a relic draw entirely on the client. It charges 10 drill stones and one relic
    /// point, draws a table number, and then upgrades the owned relic of the same group, pays 3000
    /// gold if that relic is already at its group's maximum, or adds a new relic. Equipped slots,
    /// UI and quests are updated afterwards. The data is not sent to a server here.
    /// </summary>
    public void gameEquip()
    {
        // 유리 실행대신 패스 가차
        DRGameMgr.instance.AddDrillStones(-10);
        Common.Packet.CS_MEMBER_INFO memberInfo = DRDataStorageMgr.instance.GetMemberInfo();
        // The drill stone cost is taken both from the game manager's total and from the stored
        // member info record.
        memberInfo.m_iDrillStone -= 10;

        //  기존 유리 PointIndex 차감
        UnityEngine.Debug.Log("qian m_iRelicPoint========= " + memberInfo.m_iRelicPoint);
        memberInfo.m_iRelicPoint = memberInfo.m_iRelicPoint - 1;
        UnityEngine.Debug.Log("m_iRelicPoint========= " + memberInfo.m_iRelicPoint);

        // 신규 유리 PointIndex 차감
        DRMainUIStateMgr.instance.SetIndentifyRelicCount(memberInfo.m_iRelicPoint);
        DRDataStorageMgr.instance.SetMemberInfo(memberInfo, false, false);

        DRClickRelic clickRelic = DRMainUIStateMgr.instance.BLD_Relic.GetComponent<DRClickRelic>();

        // The regular draw always runs first. The very first relic a player gets is replaced by a
        // pick from the top-tier list, and the first-relic flag is then set.
        int RELIC_NORMAL = EquipRandom();

        if (DRDataStorageMgr.instance.GetFirstRelic() == 0)
        {
            RELIC_NORMAL = EquipRandomarrS();
            DRDataStorageMgr.instance.SetFirstRelic();
        }
        // Turns the table number into an item index. For example, 332 becomes 3321. iCerate keeps
        // this drawn index for group lookups after iReliccreat moves on to an upgrade index.
        int iReliccreat = RELIC_NORMAL * 10 + 1;
        int iCerate = iReliccreat;
        int akePreRelicIndex = 0;
        UnityEngine.Debug.Log("RandKey " + RELIC_NORMAL);

        //retention 코드
        DRPluginMgr.instance.retention("junk_relic");

        bool isSameMaxTable = false;
        bool isOverGold = false;

        // With no stored relics, the inventory ends up as a one-element array holding the new
        // index with quantity 1, and no group search is done.
        if (DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems == null)
        {
            DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems = new Common.Packet.CS_ITEM_INFO[1];
            DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems[0] = new Common.Packet.CS_ITEM_INFO();
            DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems[0].m_iItemIndex = iReliccreat;


            Common.Packet.CS_ITEM_INFO mitemInfo = new Common.Packet.CS_ITEM_INFO();
            mitemInfo.m_iItemIndex = iReliccreat;
            mitemInfo.m_iQuantity = 1;
            System.Array.Resize<Common.Packet.CS_ITEM_INFO>(ref DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems, DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems.Length);
            DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems[DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems.Length - 1] = mitemInfo;
            UnityEngine.Debug.Log("m_RelicItems null  001 ============" + mitemInfo.m_iItemIndex);
        }
        else
        {
            // Finds the first owned relic in the same maxlv_index group as the drawn one. The draw
            // then becomes that relic's next_index, and its own index is kept as the previous one.
            foreach (Common.Packet.CS_ITEM_INFO item in DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems)
            {
                DRRelicListData relicIndexdrrlData = null;
                if (DRGameMgr.instance.relicTableData.ContainsKey(item.m_iItemIndex))
                {
                    DRGameMgr.instance.relicTableData.TryGetValue(item.m_iItemIndex, out relicIndexdrrlData);
                }

                if (DRGameMgr.instance.relicTableData[item.m_iItemIndex].maxlv_index == DRGameMgr.instance.relicTableData[iCerate].maxlv_index)
                {
                    isSameMaxTable = true;

                    akePreRelicIndex = relicIndexdrrlData.Index;
                    UnityEngine.Debug.Log("RelicPreIndex; ============" + akePreRelicIndex);
                    iReliccreat = relicIndexdrrlData.next_index;
                    UnityEngine.Debug.Log("RelicNewIndex; ============" + iReliccreat);
                    break;
                }
            }

            // Because drawn indices are nonzero, a zero here can only come from a next_index of 0,
            // meaning the owned relic cannot go higher. The player then gets 3000 gold in both the
            // game manager and member info, and the index becomes the group's maxlv_index.
            if (iReliccreat == 0)
            {
                DRGameMgr.instance.AddGolds(3000, true);
                memberInfo.m_iGOLD += 3000;

                DRDataStorageMgr.instance.SetMemberInfo(memberInfo, false, false);
                iReliccreat = DRGameMgr.instance.relicTableData[iCerate].maxlv_index;
                isOverGold = true;
            }
            UnityEngine.Debug.Log("DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems.Length  001 ============" + DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems.Length);

            UnityEngine.Debug.Log("isPetHaveindex ============" + isSameMaxTable);
            // No owned relic shares the group, so the array grows by one to hold the new relic
            // with quantity 1.
            if (!isSameMaxTable)
            {
                Common.Packet.CS_ITEM_INFO mitemInfo = new Common.Packet.CS_ITEM_INFO();
                mitemInfo.m_iItemIndex = iReliccreat;
                mitemInfo.m_iQuantity = 1;
                System.Array.Resize<Common.Packet.CS_ITEM_INFO>(ref DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems, DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems.Length + 1);
                DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems[DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems.Length - 1] = mitemInfo;
            }
        }

        Common.Packet.CS_MEMBER_ITEM_INFO memberItemInfo = DRDataStorageMgr.instance.GetMemberItemInfo();
        Common.Packet.CS_ITEM_EQUIP_INFO ackItemEquipInfo = DRDataStorageMgr.instance.GetEquipItemInfo();

        //retention 코드
        DRPluginMgr.instance.retention("junk_relic");

        clickRelic.SetIdentifyRelicID(iReliccreat); // 해당 슬롯에 Select로 표시되는 새로운 유리(게이지바 연출 후 True가 됨)
        UnityEngine.Debug.Log("RelicNewIndex=====" + iReliccreat);
        // Second pass: it writes the final index into the matching inventory entry, using
        // relicItemIndex as the position, and moves the selection if the selected relic is that
        // entry.
        bool isSameMaxTableNew = false;
        int relicItemIndex = 0;
        int preRelicIndex = 0;
        if (DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems != null)
        {
            foreach (Common.Packet.CS_ITEM_INFO item in DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems)
            {
                if (DRGameMgr.instance.relicTableData[item.m_iItemIndex].maxlv_index == DRGameMgr.instance.relicTableData[iReliccreat].maxlv_index)
                {
                    isSameMaxTableNew = true;

                    if (item.m_iItemIndex == clickRelic.RelicIndex) //내가 등록한 유리를 감정할 시
                    {
                        clickRelic.RelicIndex = iReliccreat;
                        DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems[relicItemIndex].m_iItemIndex = iReliccreat;
                    }

                    // Either branch leaves preRelicIndex equal to iReliccreat, because the else
                    // branch runs only when the entry already holds that value.
                    if (iReliccreat != DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems[relicItemIndex].m_iItemIndex)
                    {
                        preRelicIndex = iReliccreat;
                    }
                    else
                    {
                        preRelicIndex = DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems[relicItemIndex].m_iItemIndex;
                    }

                    DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems[relicItemIndex].m_iItemIndex = iReliccreat;

                    // An equip slot follows the upgrade when it holds the same base number (index
                    // / 10). For example, a slot holding 3322 matches a new index of 3323, because
                    // both give 332.
                    if (ackItemEquipInfo.m_iRelicIndex1 / 10 == preRelicIndex / 10)
                    {
                       ackItemEquipInfo.m_iRelicIndex1 = iReliccreat;
                    }

                    if (ackItemEquipInfo.m_iRelicIndex2 / 10 == preRelicIndex / 10)
                    {
                        ackItemEquipInfo.m_iRelicIndex2 = iReliccreat;
                    }

                    if (ackItemEquipInfo.m_iRelicIndex3 / 10 == preRelicIndex / 10)
                    {
                       ackItemEquipInfo.m_iRelicIndex3 = iReliccreat;
                    }
                    break;
                }
                relicItemIndex++;
            }
        }

        // When the second pass finds no group match, element 0 of the fetched item info is written
        // into the array's last position, and the previous index becomes the new index.
        if (!isSameMaxTableNew)
        {
            if (DRDataStorageMgr.instance.GetMemberItemInfo() != null && DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems != null)
            {
                System.Array.Resize<Common.Packet.CS_ITEM_INFO>(ref DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems, DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems.Length);
                DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems[DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems.Length - 1] = memberItemInfo.m_RelicItems[0];
            }
            else
            {
                DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems = memberItemInfo.m_RelicItems;
            }
            preRelicIndex = iReliccreat;
        }

        // The index found in the first pass takes priority as the previous relic for the UI, and
        // preRelicIndex is used only when that pass found nothing.
        if (akePreRelicIndex == 0)
        {
            akePreRelicIndex = preRelicIndex;
        }
        clickRelic.SetPreIdentifyRelicID(akePreRelicIndex);


        DRDataStorageMgr.instance.SetMemberItemInfo(memberItemInfo);

        // The gold amount passed to the animation is 3000 only when the group maximum was reached,
        // and 0 otherwise.
        if (isOverGold)
        {
            StartCoroutine(DRMainUIStateMgr.instance.IdentifyRelicPlay(3001, 3000, 0));
        }
        else
        {
            StartCoroutine(DRMainUIStateMgr.instance.IdentifyRelicPlay(3001, 0, 0));
        }

        clickRelic.renewRelicSelectSprite();
        DRMainUIStateMgr.instance.PopupMsg_Black_BG_Sprite.SetActive(false);

        DRMainUIStateMgr.instance.Main_UI_Popup_Panel.transform.FindChild("Relic_identify_BG_Black").gameObject.SetActive(true);
        DRMainUIStateMgr.instance.Btn_Select.transform.FindChild("Btn_Cancel_Sprite").gameObject.SetActive(true);

        DRMainUIStateMgr.instance.SetPanelState(DRMainUIStateMgr.PopupPanelState.RelicPanel);
        UnityEngine.Debug.Log("RelicNewIndex; ============" + iReliccreat);
        // A slot is re-equipped when its equipped relic shares the new index's base number and the
        // stored equip info already names the new index for that slot.
        if (DRGameMgr.instance.GetEquipRelic(1).Index / 10 == iReliccreat / 10 && ackItemEquipInfo != null && DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex1 == iReliccreat)
        {
            DRGameMgr.instance.EquipRelic(1, DRGameMgr.instance.relicTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex1]);
            DRMainUIStateMgr.instance.BLD_Relic.GetComponent<DRClickRelic>().RelicEquipSlot1.gameObject.name = DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex1.ToString();
        }

        if (DRGameMgr.instance.GetEquipRelic(2).Index / 10 == iReliccreat / 10 && ackItemEquipInfo != null && DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex2 == iReliccreat)
        {
            DRGameMgr.instance.EquipRelic(2, DRGameMgr.instance.relicTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex2]);
            DRMainUIStateMgr.instance.BLD_Relic.GetComponent<DRClickRelic>().RelicEquipSlot2.gameObject.name = DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex2.ToString();
        }

        if (DRGameMgr.instance.GetEquipRelic(3).Index / 10 == iReliccreat / 10 && ackItemEquipInfo != null && DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex3 == iReliccreat)
        {
            DRGameMgr.instance.EquipRelic(3, DRGameMgr.instance.relicTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex3]);
            DRMainUIStateMgr.instance.BLD_Relic.GetComponent<DRClickRelic>().RelicEquipSlot3.gameObject.name = DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex3.ToString();
        }

        DRDataStorageMgr.instance.SetEquipItemInfo(ackItemEquipInfo);
       
        // If any slot now holds the new relic, the relic button switches to its equip state.
        if ((ackItemEquipInfo.m_iRelicIndex1 == iReliccreat) || (ackItemEquipInfo.m_iRelicIndex2 == iReliccreat) || (ackItemEquipInfo.m_iRelicIndex3 == iReliccreat))
        {
            DRMainUIStateMgr.instance.BLD_Relic.GetComponent<DRClickRelic>().StateChange(DRClickRelic.ButtonState.EQUIP);
        }
        // 보물 감정 퀘스트 업데이트
        DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.HaveGoldCount);
        // The quests are refreshed after the local gold, inventory and relic point changes,
        // matching the identify reply handler.
        DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.IdentifyRelic);
        DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.HaveRelicCount);
        DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.HaveRelicPointCount);
    }

    /// <summary>
    /// Applies a relic enchant result. On success it replaces the stored relic of the same
    /// maxlv_index group, re-equips affected slots, stores equip info and refreshes the selection
    /// sprite. On failure it stores only the member info and shows the failure. The relic collider
    /// is reset in both cases.
    /// </summary>
    public void ON_PACKET_CG_GAME_RELIC_ENCHANT_ACK(byte[] i_packet)
    {
        Common.Packet.PACKET_CG_GAME_RELIC_ENCHANT_ACK ackPacket = new Common.Packet.PACKET_CG_GAME_RELIC_ENCHANT_ACK();
        ackPacket = Encrypter.Deserialize<Common.Packet.PACKET_CG_GAME_RELIC_ENCHANT_ACK>(i_packet);

        DRPluginMgr.instance.retention("junk_upgrade");

        DRClickRelic clickRelic = DRMainUIStateMgr.instance.BLD_Relic.GetComponent<DRClickRelic>();

        if (ackPacket.m_bSuccess)
        {
            clickRelic.UpgradeSuccess();

            // The inventory update needs a relic in element 0 of the reply. Member info is stored
            // only when the reply includes it.
            if (ackPacket.m_MemberItemInfo != null && ackPacket.m_MemberItemInfo.m_RelicItems != null && ackPacket.m_MemberItemInfo.m_RelicItems[0] != null)
            {
                if (ackPacket.m_MemberInfo != null)
                {
                    DRDataStorageMgr.instance.SetMemberInfo(ackPacket.m_MemberInfo, false, false);
                }

                clickRelic.SetIdentifyRelicID(ackPacket.m_MemberItemInfo.m_RelicItems[0].m_iItemIndex);

                bool isSameMaxTable = false;
                int i = 0;
                int akePreRelicIndex = 0;

                if (DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems != null)
                {
                    // Same group-matching replacement as the identify path. Unlike that path,
                    // nothing is appended here when no entry matches, and akePreRelicIndex stays
                    // 0.
                    foreach (Common.Packet.CS_ITEM_INFO item in DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems)
                    {
                        if (DRGameMgr.instance.relicTableData[item.m_iItemIndex].maxlv_index == DRGameMgr.instance.relicTableData[ackPacket.m_MemberItemInfo.m_RelicItems[0].m_iItemIndex].maxlv_index)
                        {
                            isSameMaxTable = true;

                            if (item.m_iItemIndex == clickRelic.RelicIndex) //내가 등록한 유리를 감정할 시
                            {
                                clickRelic.RelicIndex = ackPacket.m_MemberItemInfo.m_RelicItems[0].m_iItemIndex;
                            }

                            akePreRelicIndex = DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems[i].m_iItemIndex;
                            DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems[i] = ackPacket.m_MemberItemInfo.m_RelicItems[0];
                            break;
                        }
                        i++;
                    }
                }

                clickRelic.SetPreIdentifyRelicID(akePreRelicIndex);
                clickRelic.GetResultDesc();

                DRMainUIStateMgr.instance.SetPanelState(DRMainUIStateMgr.PopupPanelState.RelicPanel);

                // As in the identify path, these comparisons use the stored equip info from before
                // SetEquipItemInfo below. Each of the three slots is re-equipped from the reply's
                // indices.
                if (DRGameMgr.instance.GetEquipRelic(1).Index == DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex1 && ackPacket.m_ItemEquipInfo != null)
                {
                    DRGameMgr.instance.UnequipRelic(1);
                    DRGameMgr.instance.EquipRelic(1, DRGameMgr.instance.relicTableData[ackPacket.m_ItemEquipInfo.m_iRelicIndex1]);
                    DRMainUIStateMgr.instance.BLD_Relic.GetComponent<DRClickRelic>().RelicEquipSlot1.gameObject.name = ackPacket.m_ItemEquipInfo.m_iRelicIndex1.ToString();
                }

                if (DRGameMgr.instance.GetEquipRelic(2).Index == DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex2 && ackPacket.m_ItemEquipInfo != null)
                {
                    DRGameMgr.instance.UnequipRelic(2);
                    DRGameMgr.instance.EquipRelic(2, DRGameMgr.instance.relicTableData[ackPacket.m_ItemEquipInfo.m_iRelicIndex2]);
                    DRMainUIStateMgr.instance.BLD_Relic.GetComponent<DRClickRelic>().RelicEquipSlot2.gameObject.name = ackPacket.m_ItemEquipInfo.m_iRelicIndex2.ToString();
                }

                if (DRGameMgr.instance.GetEquipRelic(3).Index == DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex3 && ackPacket.m_ItemEquipInfo != null)
                {
                    DRGameMgr.instance.UnequipRelic(3);
                    DRGameMgr.instance.EquipRelic(3, DRGameMgr.instance.relicTableData[ackPacket.m_ItemEquipInfo.m_iRelicIndex3]);
                    DRMainUIStateMgr.instance.BLD_Relic.GetComponent<DRClickRelic>().RelicEquipSlot3.gameObject.name = ackPacket.m_ItemEquipInfo.m_iRelicIndex3.ToString();
                }
            }

            // Runs on every success, even when the reply carries no relic.
            DRDataStorageMgr.instance.SetEquipItemInfo(ackPacket.m_ItemEquipInfo);
            clickRelic.renewRelicSelectSprite();
        }
        else
        {
            // A failed enchant can still change member values, so they are stored before the
            // failure UI is shown.
            if (ackPacket.m_MemberInfo != null)
            {
                DRDataStorageMgr.instance.SetMemberInfo(ackPacket.m_MemberInfo, false, false);
            }

            clickRelic.UpgradeFail();
        }

        // Runs after both the success and failure branches, so the relic UI collider is always
        // reset once the reply is handled.
        clickRelic.ResetCollider();

    }
}
