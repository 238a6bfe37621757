/*
 * Handles server replies for booster, ability upgrade, drill ticket, gift lottery and relic
 * actions. Each reply is decoded with Encrypter.Deserialize, and its result is copied into
 * DRDataStorageMgr's cached member, item and equip info, the shop and relic UI components, and
 * quest progress. The equip and unequip handlers do not read the reply bytes. They and the upgrade
 * handler decode CurSendData again as the matching request packet, so CurSendData must still hold
 * that request when the reply arrives. Most booster and ability handlers first re-enable the
 * store's button colliders. Inventory arrays grow one slot at a time with Array.Resize, or are
 * replaced by the packet's own array when the cached one is null. Some replies start coroutines
 * that delay later state or UI updates.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using Common.Packet;
using Common.Util;

public partial class DRNetworkMgr : MonoBehaviour
{
    /// <summary>
    /// Applies a booster purchase. It updates the shop stack display, merges the bought booster
    /// into the cached booster array by item index, advances quest counters and stores the returned
    /// member info last.
    /// </summary>
    public void ON_PACKET_CG_GAME_BOOSTER_BUY_ACK(byte[] i_packet)
    {
        PACKET_CG_GAME_BOOSTER_BUY_ACK receivePacket = new PACKET_CG_GAME_BOOSTER_BUY_ACK();
        receivePacket = Encrypter.Deserialize<PACKET_CG_GAME_BOOSTER_BUY_ACK>(i_packet);

        // Re-enables the store buttons before any other check, so the shop is unlocked even when
        // the reply carries no item info.
        DRMainUIStateMgr.instance.BLD_Store.GetComponent<DRClickShop>().ButtonColliderEnable(true);

        if (receivePacket.m_MemberItemInfo != null)
        {   
            // Only the first element of the packet's booster array is read; it is treated as the
            // single booster just bought.
            if (receivePacket.m_MemberItemInfo.m_BoosterItems[0] != null)
            {
                // Shows the purchase in the shop stack UI with a count of 1 before the cached data
                // is touched.
                DRMainUIStateMgr.instance.BLD_Store.GetComponent<DRClickShop>().AddStackItem(receivePacket.m_MemberItemInfo.m_BoosterItems[0].m_iItemIndex, true, 1);

                // Stays true unless a cached entry with the same item index is found below, and
                // decides between overwriting a quantity and appending a new entry.
                bool bIsNew = true;

                if (DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems != null)
                {
                    // Tracks the position of the current element by hand, because foreach gives no
                    // index and the match must be written back into the array.
                    int nIndex = 0;

                    //retention
                    foreach (CS_ITEM_INFO bItem in DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems)
                    {
                        //retention
                        switch (bItem.m_iItemIndex)
                        {
                            // Each listed item index maps to one retention event name, and unknown
                            // indices report nothing. The report runs for every cached entry
                            // visited, including entries that differ from the bought item, until
                            // the loop breaks on the match.
                            case 110010:
                                DRPluginMgr.instance.retention("Boost_Exp");
                                break;
                            case 110030:
                                DRPluginMgr.instance.retention("Boost_HP");
                                break;
                            case 110040:
                                DRPluginMgr.instance.retention("Boost_O2");
                                break;
                            case 110050:
                                DRPluginMgr.instance.retention("Boost_Speed");
                                break;
                            case 110060:
                                DRPluginMgr.instance.retention("Boost_Dig");
                                break;
                            case 110070:
                                DRPluginMgr.instance.retention("Boost_Nitro");
                                break;
                            case 110080:
                                DRPluginMgr.instance.retention("Boost_Revival");
                                break;
                            case 119999:
                                DRPluginMgr.instance.retention("Boost_Random");
                                break;
                            default:
                                break;
                        }

                        // A match overwrites the cached quantity with the server's quantity rather
                        // than adding to it. For example, a cached 2 and a server 3 leave 3.
                        if (bItem.m_iItemIndex == receivePacket.m_MemberItemInfo.m_BoosterItems[0].m_iItemIndex)
                        {
                            DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems[nIndex].m_iQuantity = receivePacket.m_MemberItemInfo.m_BoosterItems[0].m_iQuantity;
                            bIsNew = false;
                            // Leaves the loop with nIndex still on the matched entry, so entries
                            // after it are neither reported nor checked.
                            break;
                        }
                        nIndex++;
                    }
                }
                if (bIsNew)
                {
                    if (DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems == null)
                    {
                        // With no cached array, the packet's array itself becomes the cache, so
                        // every element it carries is adopted, not only the first.
                        DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems = receivePacket.m_MemberItemInfo.m_BoosterItems;

                    }
                    else
                    {
                        // Grows the cached array by one and puts the bought booster in the new
                        // last slot. For example, a length of 3 becomes 4 and the booster lands at
                        // index 3. The ref resize replaces the array object held by the member
                        // item info.
                        System.Array.Resize<CS_ITEM_INFO>(ref DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems, DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems.Length + 1);
                        DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems[DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems.Length - 1] = receivePacket.m_MemberItemInfo.m_BoosterItems[0];
                    }
                }
            }
        }

        // The booster purchase and gold-held quest counters advance even when the reply carried no
        // item info.
        DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.BuyBoosterItem);
        DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.HaveGoldCount);

        // The quest data and quest UI refresh only while the scene with exactly this name is
        // loaded.
        if (Application.loadedLevelName == "Main_Secne")
        {
            DRDataStorageMgr.instance.questData.QuestDataRefresh();
            DRMainUIStateMgr.instance.QuestSystem.QuestRefresh();
        }

        // Member info is stored after the inventory and quests have been processed.
        DRDataStorageMgr.instance.SetMemberInfo(receivePacket.m_MemberInfo, false, false);
    }

    /// <summary>
    /// Confirms a booster equip using the request held in CurSendData. It updates both the shop UI
    /// and the cached equip info so that boosterIndex sits in the requested slot.
    /// </summary>
    public void ON_PACKET_CG_GAME_BOOSTER_EQUIP_ACK(byte[] i_packet)
    {
        DRMainUIStateMgr.instance.BLD_Store.GetComponent<DRClickShop>().ButtonColliderEnable(true);

        // Decodes CurSendData as the equip request, once for each field. If it no longer holds
        // that request, the wrong booster and slot are applied.
        int boosterIndex = Encrypter.Deserialize<PACKET_CG_GAME_BOOSTER_EQUIP_SYN>(CurSendData).m_BoosterIndex;
        byte slotIndex = Encrypter.Deserialize<PACKET_CG_GAME_BOOSTER_EQUIP_SYN>(CurSendData).m_SlotIndex;

        // The shop UI is updated for any slot value, while the cached equip info below only covers
        // slots 1 to 7.
        DRMainUIStateMgr.instance.BLD_Store.GetComponent<DRClickShop>().EquipStackItem(boosterIndex, slotIndex);

        // Slot numbers start at 1. A slot outside 1 to 7 leaves the cached equip info unchanged.
        switch (slotIndex)
        {
            case 1:
                DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex1 = boosterIndex;
                break;
            case 2:
                DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex2 = boosterIndex;
                break;
            case 3:
                DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex3 = boosterIndex;
                break;
            case 4:
                DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex4 = boosterIndex;
                break;
            case 5:
                DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex5 = boosterIndex;
                break;
            case 6:
                DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex6 = boosterIndex;
                break;
            case 7:
                DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex7 = boosterIndex;
                break;
        }        
    }

    /// <summary>
    /// Confirms a booster unequip, reading the slot from CurSendData as the equip handler does, and
    /// clears that slot in the UI and in the cached equip info.
    /// </summary>
    public void ON_PACKET_CG_GAME_BOOSTER_UNEQUIP_ACK(byte[] i_packet)
    {
        DRMainUIStateMgr.instance.BLD_Store.GetComponent<DRClickShop>().ButtonColliderEnable(true);
        DRMainUIStateMgr.instance.BLD_Store.GetComponent<DRClickShop>().OnUnequipMsg();
        
        byte slotIndex = Encrypter.Deserialize<PACKET_CG_GAME_BOOSTER_UNEQUIP_SYN>(CurSendData).m_SlotIndex;

        DRMainUIStateMgr.instance.BLD_Store.GetComponent<DRClickShop>().UnequipStackItem(slotIndex);

        // Sets the cleared slot's field to 0. Slots outside 1 to 7 leave the cached equip info
        // untouched.
        switch (slotIndex)
        {
            case 1:
                DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex1 = 0;
                break;
            case 2:
                DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex2 = 0;
                break;
            case 3:
                DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex3 = 0;
                break;
            case 4:
                DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex4 = 0;
                break;
            case 5:
                DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex5 = 0;
                break;
            case 6:
                DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex6 = 0;
                break;
            case 7:
                DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex7 = 0;
                break;
        }
    }

    /// <summary>
    /// Handles the reply to using a booster during play. It acts only while the scene named
    /// test_play is loaded and returns at once otherwise.
    /// </summary>
    public void ON_PACKET_CG_GAME_BOOSTER_USE_IN_PLAY_ACK(byte[] i_packet)
    {
        if(Application.loadedLevelName != "test_play")
            return;

        PACKET_CG_GAME_BOOSTER_USE_IN_PLAY_ACK receivePacket = new PACKET_CG_GAME_BOOSTER_USE_IN_PLAY_ACK();
        receivePacket = Encrypter.Deserialize<PACKET_CG_GAME_BOOSTER_USE_IN_PLAY_ACK>(i_packet);

        // Calls DRGameMgr.OnAlive once the server has accepted the booster use.
        DRGameMgr.instance.OnAlive();
    }

    /// <summary>
    /// Applies a booster effect purchase. It stores member info, shows the drawn effect in the
    /// shop, caches it, advances quests and may request the server time.
    /// </summary>
    public void ON_PACKET_CG_GAME_BOOSTER_EFFECT_BUY_ACK(byte[] i_packet)
    {
        PACKET_CG_GAME_BOOSTER_EFFECT_BUY_ACK receivePacket = new PACKET_CG_GAME_BOOSTER_EFFECT_BUY_ACK();
        receivePacket = Encrypter.Deserialize<PACKET_CG_GAME_BOOSTER_EFFECT_BUY_ACK>(i_packet);
        DRMainUIStateMgr.instance.BLD_Store.GetComponent<DRClickShop>().ButtonColliderEnable(true);

        // Every step after the button unlock needs member info, so a reply without it changes
        // nothing else.
        if (receivePacket.m_MemberInfo != null)
        {
            DRDataStorageMgr.instance.SetMemberInfo(receivePacket.m_MemberInfo, false, false);
            // The member info's m_iBooster_Effect value goes both to the shop display and to the
            // cached booster effect item.
            DRMainUIStateMgr.instance.BLD_Store.GetComponent<DRClickShop>().OnRandomBooster(receivePacket.m_MemberInfo.m_iBooster_Effect);
            DRDataStorageMgr.instance.SetBoosterEffectItem(receivePacket.m_MemberInfo.m_iBooster_Effect);
            DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.BuyBoosterEffectItem);
            DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.HaveGoldCount);

            if (Application.loadedLevelName == "Main_Secne")
            {
                DRDataStorageMgr.instance.questData.QuestDataRefresh();
                DRMainUIStateMgr.instance.QuestSystem.QuestRefresh();
            }

            // A drill ticket count below 5 sends the server time request; at 5 or more no request
            // is sent.
            if (receivePacket.m_MemberInfo.m_iDrillTicket < 5)
                SEND_PACKET_CG_SYSTEM_REQUEST_SERVER_TIME_SYN();//energy refresh by Drill Ticket
        }
    }

    /// <summary>
    /// Applies a gold ability upgrade. It stores member info, refreshes the shop abilities, reports
    /// a retention event and replays the upgrade effect. It then schedules a follow-up based on the
    /// request held in CurSendData.
    /// </summary>
    public void ON_PACKET_CG_GAME_ABILITY_UPGRADE_FOR_GOLD_ACK(byte[] i_packet)
    {
        PACKET_CG_GAME_ABILITY_UPGRADE_FOR_GOLD_ACK receivePacket = new PACKET_CG_GAME_ABILITY_UPGRADE_FOR_GOLD_ACK();
        receivePacket = Encrypter.Deserialize<PACKET_CG_GAME_ABILITY_UPGRADE_FOR_GOLD_ACK>(i_packet);

		DRDataStorageMgr.instance.SetMemberInfo(receivePacket.m_MemberInfo, false, false);

        DRMainUIStateMgr.instance.BLD_Store.GetComponent<DRClickShop>().ButtonColliderEnable(true);
        DRMainUIStateMgr.instance.BLD_Store.GetComponent<DRClickShop>().UpdateAbility();

        // retention
        if (receivePacket.m_MemberInfo.m_iDrillLevel != DRDataStorageMgr.instance.GetMemberInfo().m_iDrillLevel)
        {
            DRPluginMgr.instance.retention("Account_Drill");
        }
        else if (receivePacket.m_MemberInfo.m_iOxyLevel != DRDataStorageMgr.instance.GetMemberInfo().m_iOxyLevel)
        {
            DRPluginMgr.instance.retention("Account_O2");
        }
        else if (receivePacket.m_MemberInfo.m_iHPLevel != DRDataStorageMgr.instance.GetMemberInfo().m_iHPLevel)
        {
            DRPluginMgr.instance.retention("Account_HP");
        }

        // Turning the effect object off and back on lets its components that act on enable run
        // again for this upgrade.
        DRMainUIStateMgr.instance.BLD_Store.GetComponent<DRClickShop>().Store_Panel.transform.FindChild("Store_Right").FindChild("Store_BG").FindChild("jun_item_upgrade").gameObject.SetActive(false);
        DRMainUIStateMgr.instance.BLD_Store.GetComponent<DRClickShop>().Store_Panel.transform.FindChild("Store_Right").FindChild("Store_BG").FindChild("jun_item_upgrade").gameObject.SetActive(true);
        // The upgrade sound plays only when SFX_State reports sound effects as on.
        if (DRDataStorageMgr.instance.SFX_State())
            DRMainUIStateMgr.instance.BLD_Store.GetComponent<DRClickShop>().Store_Panel.transform.FindChild("Store_Right").FindChild("Store_BG").FindChild("jun_item_upgrade").audio.Play();

        PACKET_CG_GAME_ABILITY_UPGRADE_FOR_GOLD_SYN SendPacket = new PACKET_CG_GAME_ABILITY_UPGRADE_FOR_GOLD_SYN();
        // Decodes CurSendData as the upgrade request so the coroutine can see which ability index
        // was sent.
        SendPacket = Encrypter.Deserialize<PACKET_CG_GAME_ABILITY_UPGRADE_FOR_GOLD_SYN>(CurSendData);

        StartCoroutine(AbilityUpgradeDelay(SendPacket));
    }

    /// <summary>
    /// Waits on a zero-second WaitForSeconds, which resumes on a later frame. If the sent ability
    /// index is one of three specific values, it calls the matching HP, O2 or drill upgrade click
    /// handler on the shop; any other index does nothing.
    /// </summary>
    private IEnumerator AbilityUpgradeDelay(PACKET_CG_GAME_ABILITY_UPGRADE_FOR_GOLD_SYN i_SendPacket)
    {
        yield return new WaitForSeconds(0.0f);

        if (i_SendPacket.m_CurAbilityIndex == 1019)
        {
            DRMainUIStateMgr.instance.BLD_Store.GetComponent<DRClickShop>().ClickHPUpgrade();
        }
        else if (i_SendPacket.m_CurAbilityIndex == 2019)
        {
            DRMainUIStateMgr.instance.BLD_Store.GetComponent<DRClickShop>().ClickO2Upgrade();
        }
        else if (i_SendPacket.m_CurAbilityIndex == 5019)
        {
            DRMainUIStateMgr.instance.BLD_Store.GetComponent<DRClickShop>().ClickDrillUpgrade();
        }
    }

    /// <summary>
    /// Applies a drill ticket refill. It ignores replies without member info; otherwise it stores
    /// the member info, calls ShowDrillTicketAnim(false) and asks the server for its time.
    /// </summary>
    public void ON_PACKET_CG_GAME_FILL_DRILLTICKET_ACK(byte[] i_packet)
    {
        PACKET_CG_GAME_FILL_DRILLTICKET_ACK receivePacket = new PACKET_CG_GAME_FILL_DRILLTICKET_ACK();
        receivePacket = Encrypter.Deserialize<PACKET_CG_GAME_FILL_DRILLTICKET_ACK>(i_packet);
        if (receivePacket.m_MemberInfo == null) return;

        DRDataStorageMgr.instance.SetMemberInfo(receivePacket.m_MemberInfo, false, false);
        
        DRMainUIStateMgr.instance.ShowDrillTicketAnim(false);
        SEND_PACKET_CG_SYSTEM_REQUEST_SERVER_TIME_SYN();
    }

    /// <summary>
    /// Applies a gift lottery result, registering any pet won before handing the whole packet to
    /// the lottery UI.
    /// </summary>
    public void ON_PACKET_CG_GAME_GIFT_GACHYA_ACK(byte[] i_packet)
    {
        PACKET_CG_GAME_GIFT_GACHYA_ACK receivePacket = new PACKET_CG_GAME_GIFT_GACHYA_ACK();
        receivePacket = Encrypter.Deserialize<PACKET_CG_GAME_GIFT_GACHYA_ACK>(i_packet);

        // A pick index missing from GiftLotteryTable drops the reply entirely, so neither pet data
        // nor the lottery UI is touched.
        if (!DRMainUIStateMgr.instance.GiftLotteryTable.ContainsKey(receivePacket.m_PickIndex))
            return;

        // A non-zero m_PetIndex marks a pet result, and the pet itself is read from the first
        // entry of the packet's pet array.
        if (receivePacket.m_PetIndex != 0)
        {
            DRDataStorageMgr.instance.storagePetData.SetRouletteDataSetting(receivePacket.m_MemberItemInfo.m_PetItems[0].m_iItemIndex);
            DRDataStorageMgr.instance.storagePetData.AddNewPet(receivePacket.m_MemberItemInfo.m_PetItems[0].m_iItemIndex);
            // RefreshDictionary receives the cached pet array from stored member item info, not
            // the packet's array. It runs after AddNewPet and before the pet panel's RefreshItems.
            DRDataStorageMgr.instance.storagePetData.RefreshDictionary(DRDataStorageMgr.instance.GetMemberItemInfo().m_PetItems);
            DRMainUIControl.instance.Main_UnitSystem.PetControlScript.RefreshItems();
        }

        DRMainUIStateMgr.instance.BLD_Gift.GetComponent<DRClickGiftLottery>().SetGachaInfo(receivePacket);
    }

    /// <summary>
    /// Applies a relic identify result, which can pay excess gold, grant a booster item or grant a
    /// relic. The handler plays the matching reveal, merges any item into the cached inventory and
    /// re-equips relics that were replaced in place. It then stores the new equip info and advances
    /// quests.
    /// </summary>
    public void ON_PACKET_CG_GAME_RELIC_IDENTIFY_ACK(byte[] i_packet)
    {
        PACKET_CG_GAME_RELIC_IDENTIFY_ACK receivePacket = new PACKET_CG_GAME_RELIC_IDENTIFY_ACK();
        receivePacket = Encrypter.Deserialize<PACKET_CG_GAME_RELIC_IDENTIFY_ACK>(i_packet);

        //retention
        DRPluginMgr.instance.retention("junk_open");

        if (receivePacket.m_MemberInfo != null)
        {
            //retention
            if (receivePacket.m_MemberInfo.m_iGOLD != DRDataStorageMgr.instance.GetMemberInfo().m_iGOLD) {
                DRPluginMgr.instance.retention("junk_gold");
            }
            // Delays storing the member info, and with it the new gold, by IdentifyRelicInterval
            // seconds, while the relic point count is shown right away.
            StartCoroutine(RelicGetGoldDelay(receivePacket.m_MemberInfo));

            DRMainUIStateMgr.instance.SetIndentifyRelicCount(receivePacket.m_MemberInfo.m_iRelicPoint);
        }

        // Stores m_iExceedGold for every reply, including values of 0 or less.
        DRDataStorageMgr.instance.SetExtraGetRelicGold(receivePacket.m_iExceedGold);

        DRClickRelic DRClickRelicRelicScript = DRMainUIStateMgr.instance.BLD_Relic.GetComponent<DRClickRelic>();

        // Chooses the reveal. A positive excess gold plays index 3001 with the gold amount and
        // relic index. Otherwise, a known ratio entry whose type is not Relic plays its own ratio
        // index. The Relic type is revealed in the relic branch further down.
        if (receivePacket.m_iExceedGold > 0 ||
            (DRMainUIStateMgr.instance.RelicRatioTable.ContainsKey(receivePacket.m_RatioIndex) &&
             DRMainUIStateMgr.instance.RelicRatioTable[receivePacket.m_RatioIndex].Type != DRDefine.RelicType.Relic))
        {
            if (receivePacket.m_iExceedGold > 0)
                StartCoroutine(DRMainUIStateMgr.instance.IdentifyRelicPlay(3001, receivePacket.m_iExceedGold, receivePacket.m_iRelicIndex));
            else
                StartCoroutine(DRMainUIStateMgr.instance.IdentifyRelicPlay(receivePacket.m_RatioIndex, receivePacket.m_iExceedGold, 0));
        }

        // A booster reward needs a known ratio entry of type Item and a non-null first booster in
        // the packet. The booster is appended without merging into a cached entry of the same
        // index, unlike in the purchase handler.
        if (DRMainUIStateMgr.instance.RelicRatioTable.ContainsKey(receivePacket.m_RatioIndex) && DRMainUIStateMgr.instance.RelicRatioTable[receivePacket.m_RatioIndex].Type == DRDefine.RelicType.Item &&
            receivePacket.m_MemberItemInfo != null && receivePacket.m_MemberItemInfo.m_BoosterItems != null && receivePacket.m_MemberItemInfo.m_BoosterItems[0] != null)
        {
            //retention
            DRPluginMgr.instance.retention("junk_boost");
            // With no cached booster array, the packet's array is adopted as the cache. Otherwise
            // the array grows by one and the first packet booster fills the new last slot.
            if (DRDataStorageMgr.instance.GetMemberItemInfo() != null && DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems == null)
            {
                DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems = receivePacket.m_MemberItemInfo.m_BoosterItems;
            }
            else
            {
                System.Array.Resize<CS_ITEM_INFO>(ref DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems, DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems.Length + 1);
                DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems[DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems.Length - 1] = receivePacket.m_MemberItemInfo.m_BoosterItems[0];
            }

            // Adds one unit of the granted booster to the shop stack UI.
            DRMainUIStateMgr.instance.BLD_Store.GetComponent<DRClickShop>().AddStackItem_GACHYA(receivePacket.m_MemberItemInfo.m_BoosterItems[0].m_iItemIndex, 1);
        }

        // The relic branch runs only when no excess gold was paid, so a reply with positive
        // m_iExceedGold leaves the cached relics as they were.
        if (receivePacket.m_MemberItemInfo != null && receivePacket.m_MemberItemInfo.m_RelicItems != null && receivePacket.m_MemberItemInfo.m_RelicItems[0] != null && receivePacket.m_iExceedGold <= 0)
        {
            //retention
            DRPluginMgr.instance.retention("junk_relic");

            DRClickRelicRelicScript.SetIdentifyRelicID(receivePacket.m_MemberItemInfo.m_RelicItems[0].m_iItemIndex);

            // bIsNew becomes true when a cached relic of the same series is found and replaced.
            // nPreIndex keeps the item index that is handed on as the previous relic ID.
            bool bIsNew = false;
            int nIndex = 0;
            int nPreIndex = 0;

            if (DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems != null)
            {
                foreach (CS_ITEM_INFO rItem in DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems)
                {
                    if (DRGameMgr.instance.relicTableData[rItem.m_iItemIndex].maxlv_index == DRGameMgr.instance.relicTableData[receivePacket.m_MemberItemInfo.m_RelicItems[0].m_iItemIndex].maxlv_index)            // same series relic
                    {
                        bIsNew = true;

                        // If the replaced relic is the one DRClickRelic has selected, its
                        // RelicIndex moves to the new item, so the selection does not stay on the
                        // old index.
                        if (rItem.m_iItemIndex == DRClickRelicRelicScript.RelicIndex)
                        {
                            DRClickRelicRelicScript.RelicIndex = receivePacket.m_MemberItemInfo.m_RelicItems[0].m_iItemIndex;
                        }

                        nPreIndex = DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems[nIndex].m_iItemIndex;

                        // Overwrites the first same-series entry in place with the packet's relic.
                        // The loop stops there, so later entries of that series are left alone.
                        DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems[nIndex] = receivePacket.m_MemberItemInfo.m_RelicItems[0];
                        break;
                    }
                    nIndex++;
                }
            }

            // With no same-series relic cached, the packet's relic is appended, for example a
            // length of 2 becomes 3 with the new relic at index 2. With no cached array, the
            // packet's array is adopted instead. Either way the previous ID becomes the new
            // relic's own index.
            if (!bIsNew)
            {
                if (DRDataStorageMgr.instance.GetMemberItemInfo() != null && DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems != null)
                {
                    System.Array.Resize<CS_ITEM_INFO>(ref DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems, DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems.Length + 1);
                    DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems[DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems.Length - 1] = receivePacket.m_MemberItemInfo.m_RelicItems[0];
                }
                else
                {
                    DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems = receivePacket.m_MemberItemInfo.m_RelicItems;
                }

                nPreIndex = receivePacket.m_MemberItemInfo.m_RelicItems[0].m_iItemIndex;
            }

            DRClickRelicRelicScript.SetPreIdentifyRelicID(nPreIndex);

            // The Relic-type reveal uses index 3001 with no gold and relic index 0, and starts
            // after the previous and new relic IDs have been set on DRClickRelic.
            StartCoroutine(DRMainUIStateMgr.instance.IdentifyRelicPlay(3001, 0, 0));

            // Swaps the general black popup background for the relic identify one, shows the
            // cancel sprite on the select button and sets the popup state to RelicPanel.
            DRMainUIStateMgr.instance.PopupMsg_Black_BG_Sprite.SetActive(false);
            DRMainUIStateMgr.instance.Main_UI_Popup_Panel.transform.FindChild("Relic_identify_BG_Black").gameObject.SetActive(true);
            DRMainUIStateMgr.instance.Btn_Select.transform.FindChild("Btn_Cancel_Sprite").gameObject.SetActive(true);
            DRMainUIStateMgr.instance.SetPanelState(DRMainUIStateMgr.PopupPanelState.RelicPanel);

            // 장착된 유물이면, 실시간 변경.
            if (DRGameMgr.instance.GetEquipRelic(1).Index == DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex1 // 장착 배열을 가져와서 비교할수가없어서 게임매니저가 들고있는 인덱스로 체크.
                && receivePacket.m_ItemEquipInfo != null)
            {
                // Unequips before equipping, so slot 1 in DRGameMgr ends up with only the relic
                // named by the packet's equip info. Slots 2 and 3 below follow the same steps. The
                // slot object is renamed to the new relic index.
                DRGameMgr.instance.UnequipRelic(1);
                DRGameMgr.instance.EquipRelic(1, DRGameMgr.instance.relicTableData[receivePacket.m_ItemEquipInfo.m_iRelicIndex1]);
                DRMainUIStateMgr.instance.BLD_Relic.GetComponent<DRClickRelic>().RelicEquipSlot1.name = receivePacket.m_ItemEquipInfo.m_iRelicIndex1.ToString();
            }


            if (DRGameMgr.instance.GetEquipRelic(2).Index == DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex2 // 장착 배열을 가져와서 비교할수가없어서 게임매니저가 들고있는 인덱스로 체크.
                && receivePacket.m_ItemEquipInfo != null)
            {
                DRGameMgr.instance.UnequipRelic(2);
                DRGameMgr.instance.EquipRelic(2, DRGameMgr.instance.relicTableData[receivePacket.m_ItemEquipInfo.m_iRelicIndex2]);
                DRMainUIStateMgr.instance.BLD_Relic.GetComponent<DRClickRelic>().RelicEquipSlot2.name = receivePacket.m_ItemEquipInfo.m_iRelicIndex2.ToString();
            }


            if (DRGameMgr.instance.GetEquipRelic(3).Index == DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex3 // 장착 배열을 가져와서 비교할수가없어서 게임매니저가 들고있는 인덱스로 체크.
                && receivePacket.m_ItemEquipInfo != null)
            {
                DRGameMgr.instance.UnequipRelic(3);
                DRGameMgr.instance.EquipRelic(3, DRGameMgr.instance.relicTableData[receivePacket.m_ItemEquipInfo.m_iRelicIndex3]);
                DRMainUIStateMgr.instance.BLD_Relic.GetComponent<DRClickRelic>().RelicEquipSlot3.name = receivePacket.m_ItemEquipInfo.m_iRelicIndex3.ToString();
            }
        }

        // The packet's equip info replaces the stored one only after the slot checks above, which
        // compared against the previous stored values.
        DRDataStorageMgr.instance.SetEquipItemInfo(receivePacket.m_ItemEquipInfo);

        // Refreshes the relic selection sprite after every identify reply, whichever reward branch
        // ran.
        DRClickRelicRelicScript.renewRelicSelectSprite();

        // The gold, identify, relic count and relic point quests advance for every identify reply.
        DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.HaveGoldCount);
        DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.IdentifyRelic);
        DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.HaveRelicCount);
		DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.HaveRelicPointCount);
    }

    /// <summary>
    /// Waits IdentifyRelicInterval seconds before storing the member info captured from the
    /// identify reply, so stored values such as gold change only after that delay.
    /// </summary>
    private IEnumerator RelicGetGoldDelay(CS_MEMBER_INFO i_info)
    {
        yield return new WaitForSeconds(DRMainUIStateMgr.instance.IdentifyRelicInterval);
        DRDataStorageMgr.instance.SetMemberInfo(i_info, false, false);
    }

    /// <summary>
    /// Confirms a relic equip using the relic and slot decoded from CurSendData. It updates one of
    /// three relic slot widgets and the stored equip info.
    /// </summary>
    public void ON_PACKET_CG_GAME_RELIC_EQUIP_ACK(byte[] i_packet)
    {
        // Turns the loading circle off before the guard checks, so it is cleared even when the
        // reply is then ignored.
        DRMainUIControl.instance.OffLoadingCircle();

        GameObject RelicUI = DRMainUIStateMgr.instance.BLD_Relic;
        int iRelicIndex = Encrypter.Deserialize<PACKET_CG_GAME_RELIC_EQUIP_SYN>(CurSendData).m_RelicIndex;
        int iSlotIndex = Encrypter.Deserialize<PACKET_CG_GAME_RELIC_EQUIP_SYN>(CurSendData).m_SlotIndex;

        // Ignores the reply when the relic UI is missing, the relic index is not in relicTableData
        // or the slot is 0 or negative. Slots above 3 pass this check but only reach the
        // StateChange call.
        if (RelicUI == null || !DRGameMgr.instance.relicTableData.ContainsKey(iRelicIndex) || iSlotIndex <= 0)
            return;

        if(iSlotIndex == 1)
        {
            // The slot object is renamed to the relic index as text, and the unequip handler later
            // restores its default name.
            RelicUI.GetComponent<DRClickRelic>().RelicEquipSlot1.name = iRelicIndex.ToString();
            RelicUI.GetComponent<DRClickRelic>().RelicEquipSlot1.transform.FindChild("Btn_Relic_Empty").gameObject.SetActive(false);
		    RelicUI.GetComponent<DRClickRelic>().RelicEquipSlot1.transform.FindChild("Btn_Relic_Eqip").gameObject.SetActive(true);

            // The icon and list ID are set only when stored equip info exists; the icon is the
            // table entry's relic_iconRSC.
            if (DRDataStorageMgr.instance.GetEquipItemInfo() != null)
            {
                RelicUI.GetComponent<DRClickRelic>().RelicEquipSlot1.transform.FindChild("Btn_Relic_Eqip").FindChild("Btn_Relic_01").GetComponent<UISprite>().spriteName = DRGameMgr.instance.relicTableData[iRelicIndex].relic_iconRSC;
                // Finds the relic's position in IndexRefer and passes it to SetID. For example,
                // with IndexRefer [101, 205, 330] and relic 205, SetID(1) is called. A relic
                // missing from IndexRefer leaves the ID as it was.
                for (int i = 0; i < RelicUI.GetComponent<DRClickRelic>().IndexRefer.Count; i++)
                {
                    if (RelicUI.GetComponent<DRClickRelic>().IndexRefer[i] == iRelicIndex)
                    {
                        RelicUI.GetComponent<DRClickRelic>().RelicEquipSlot1.GetComponent<DRShowRelicList>().SetID(i);
                        break;
                    }
                }
            }
            // Enables the slot's collider, which the unequip handler disables, so the equipped
            // slot can be clicked.
            RelicUI.GetComponent<DRClickRelic>().RelicEquipSlot1.collider.enabled = true;

            // Stores the relicTableData entry's Index field as slot 1 of the cached equip info.
            if (DRDataStorageMgr.instance.GetEquipItemInfo() != null)
                DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex1 = DRGameMgr.instance.relicTableData[iRelicIndex].Index;
        }
        else if(iSlotIndex == 2)
        {
            // Slots 2 and 3 repeat the slot 1 steps on RelicEquipSlot2 and RelicEquipSlot3 and the
            // matching equip info fields.
            RelicUI.GetComponent<DRClickRelic>().RelicEquipSlot2.name = iRelicIndex.ToString();
            RelicUI.GetComponent<DRClickRelic>().RelicEquipSlot2.transform.FindChild("Btn_Relic_Empty").gameObject.SetActive(false);
		    RelicUI.GetComponent<DRClickRelic>().RelicEquipSlot2.transform.FindChild("Btn_Relic_Eqip").gameObject.SetActive(true);

            if (DRDataStorageMgr.instance.GetEquipItemInfo() != null)
            {
                RelicUI.GetComponent<DRClickRelic>().RelicEquipSlot2.transform.FindChild("Btn_Relic_Eqip").FindChild("Btn_Relic_01").GetComponent<UISprite>().spriteName = DRGameMgr.instance.relicTableData[iRelicIndex].relic_iconRSC;
                for (int i = 0; i < RelicUI.GetComponent<DRClickRelic>().IndexRefer.Count; i++)
                {
                    if (RelicUI.GetComponent<DRClickRelic>().IndexRefer[i] == iRelicIndex)
                    {
                        RelicUI.GetComponent<DRClickRelic>().RelicEquipSlot2.GetComponent<DRShowRelicList>().SetID(i);
                        break;
                    }
                }
            }
            RelicUI.GetComponent<DRClickRelic>().RelicEquipSlot2.collider.enabled = true;

            if (DRDataStorageMgr.instance.GetEquipItemInfo() != null)
                DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex2 = DRGameMgr.instance.relicTableData[iRelicIndex].Index;
        }
        else if (iSlotIndex == 3)
        {
            RelicUI.GetComponent<DRClickRelic>().RelicEquipSlot3.name = iRelicIndex.ToString();
            RelicUI.GetComponent<DRClickRelic>().RelicEquipSlot3.transform.FindChild("Btn_Relic_Empty").gameObject.SetActive(false);
		                       RelicUI.GetComponent<DRClickRelic>().RelicEquipSlot3.transform.FindChild("Btn_Relic_Eqip").gameObject.SetActive(true);

            if (DRDataStorageMgr.instance.GetEquipItemInfo() != null)
            {
                RelicUI.GetComponent<DRClickRelic>().RelicEquipSlot3.transform.FindChild("Btn_Relic_Eqip").FindChild("Btn_Relic_01").GetComponent<UISprite>().spriteName = DRGameMgr.instance.relicTableData[iRelicIndex].relic_iconRSC;
                for (int i = 0; i < RelicUI.GetComponent<DRClickRelic>().IndexRefer.Count; i++)
                {
                    if (RelicUI.GetComponent<DRClickRelic>().IndexRefer[i] == iRelicIndex)
                    {
                        RelicUI.GetComponent<DRClickRelic>().RelicEquipSlot3.GetComponent<DRShowRelicList>().SetID(i);
                        break;
                    }
                }
            }
            RelicUI.GetComponent<DRClickRelic>().RelicEquipSlot3.collider.enabled = true;

            if (DRDataStorageMgr.instance.GetEquipItemInfo() != null)
                DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex3 = DRGameMgr.instance.relicTableData[iRelicIndex].Index;
        }

        // Puts the relic UI into the EQUIP button state for every reply that passed the guard.
        RelicUI.GetComponent<DRClickRelic>().StateChange(DRClickRelic.ButtonState.EQUIP);
    }

    /// <summary>
    /// Confirms a relic unequip using the slot decoded from CurSendData. It removes the relic from
    /// DRGameMgr and returns the slot widget to its empty look.
    /// </summary>
    public void ON_PACKET_CG_GAME_RELIC_UNEQUIP_ACK(byte[] i_packet)
    {
        DRMainUIControl.instance.OffLoadingCircle();

        GameObject RelicUI = DRMainUIStateMgr.instance.BLD_Relic;
        int nSlotIndex = Encrypter.Deserialize<PACKET_CG_GAME_RELIC_UNEQUIP_SYN>(CurSendData).m_SlotIndex;

        // A missing relic UI, a slot of 0 or less, or a missing DRClickRelic component ends the
        // handler before DRGameMgr is touched.
        if (RelicUI == null || nSlotIndex <= 0)
            return;

        DRClickRelic relicScript = RelicUI.GetComponent<DRClickRelic>();
        if (relicScript == null)
            return;

        // DRGameMgr is told about any positive slot, while only slots 1 to 3 have widgets to reset
        // below.
        DRGameMgr.instance.UnequipRelic(nSlotIndex);

        if (nSlotIndex == 1)
        {
            // Disabling the collider keeps the empty slot from being clicked. The name returns to
            // Btn_Relic_1, which the equip handler had replaced with the relic index.
            relicScript.RelicEquipSlot1.collider.enabled = false;
            relicScript.RelicEquipSlot1.name = "Btn_Relic_1";
            relicScript.RelicEquipSlot1.transform.FindChild("Btn_Relic_Empty").gameObject.SetActive(true);
            relicScript.RelicEquipSlot1.transform.FindChild("Btn_Relic_Eqip").gameObject.SetActive(false);
        }
        else if (nSlotIndex == 2)
        {
            relicScript.RelicEquipSlot2.collider.enabled = false;
            relicScript.RelicEquipSlot2.name = "Btn_Relic_2";
            relicScript.RelicEquipSlot2.transform.FindChild("Btn_Relic_Empty").gameObject.SetActive(true);
            relicScript.RelicEquipSlot2.transform.FindChild("Btn_Relic_Eqip").gameObject.SetActive(false);
        }
        else if (nSlotIndex == 3)
        {
            relicScript.RelicEquipSlot3.collider.enabled = false;
            relicScript.RelicEquipSlot3.name = "Btn_Relic_3";
            relicScript.RelicEquipSlot3.transform.FindChild("Btn_Relic_Empty").gameObject.SetActive(true);
            relicScript.RelicEquipSlot3.transform.FindChild("Btn_Relic_Eqip").gameObject.SetActive(false);
        }

        // Re-enables the equip button once an unequip has passed the guards.
        relicScript.Btn_Equip.collider.enabled = true;
    }
}
