/*
 * Handles system-level requests for DRNetworkMgr: a daily attendance check that grants rewards
 * entirely on the client, a tutorial-completion reward applied locally, and a set of senders that
 * post request packets to the stored game server URL. The senders stamp each packet with the auth
 * key and user number kept by DRDataStorageMgr. The attendance routine reads and writes the date,
 * attendance count, member info and item info held in DRDataStorageMgr and refreshes UI through
 * DRMainUIStateMgr. Gold and drill-stone grants are applied both to the stored member record and
 * through DRGameMgr. The cross-banner info loader, the quest info loader and the quest acceptor do
 * not send anything; they fill storage or quest data directly.
 */
using UnityEngine;
using System;
using Common;
using Common.Packet;
using LitJson;



public partial class DRNetworkMgr : MonoBehaviour
{
    /// <summary>
    /// Runs the daily attendance check without a server round trip. If a new day has started since
    /// the stored date, it stamps the current time, tops up drill tickets, clears one rotating
    /// group of daily quests and saves the attendance count. It then grants one drill stone plus
    /// the AttendanceRewardTable row for that count and reports an analytics event. When the stored
    /// date is the same day, only the refresh calls at the top run. Always returns true.
    /// </summary>
    public bool TakeAttendanceRewardLocally()
    {
        // Snapshot of the member record that the reward branches below add to and then save with
        // SetMemberInfo.
        CS_MEMBER_INFO tempMemberInfo = DRDataStorageMgr.instance.GetMemberInfo();
        // The gift point display and the main relic counter are refreshed on every call, before
        // the date check decides whether anything is granted.
        DRMainUIStateMgr.instance.UpdateGiftPoint();
        DRMainUIStateMgr.instance.BLD_Relic.GetComponent<DRClickRelic>().MainRelicCountReset();

        int tempCount = 1;
        // Acts as a flag: 1 means a new attendance day is due, 0 means nothing is granted.
        int setMonth = 0;
        DateTime oldDate;
        DateTime newDate = DateTime.Now;

        // A stored year above zero means a previous attendance date exists; otherwise this is the
        // first check and the day is treated as new.
        if (DRDataStorageMgr.instance.GetDateTime("y") > 0)
        {
            oldDate = new DateTime(DRDataStorageMgr.instance.GetDateTime("y"),
                DRDataStorageMgr.instance.GetDateTime("M"), DRDataStorageMgr.instance.GetDateTime("d"));

            // Only a positive day difference from TimeDiff counts, so a second call on the same
            // date leaves setMonth at 0.
            int tempDate = TimeDiff(newDate, oldDate, "d");
            if (tempDate > 0) { setMonth = 1; }         
        }
        else
        {
            oldDate = DateTime.Now;
            setMonth = 1;
        }        

        if (setMonth == 1)
        {    
            Debug.Log("ateTime.Now.ToShortDateString = " + DateTime.Now.ToShortDateString());

            // All six components are stored so that the next call compares against today.
            DRDataStorageMgr.instance.SetDateTime("y", newDate.Year);
            DRDataStorageMgr.instance.SetDateTime("M", newDate.Month);
            DRDataStorageMgr.instance.SetDateTime("d", newDate.Day);
            DRDataStorageMgr.instance.SetDateTime("h", newDate.Hour);
            DRDataStorageMgr.instance.SetDateTime("m", newDate.Minute);
            DRDataStorageMgr.instance.SetDateTime("s", newDate.Second);

            // Drill tickets are only raised to 5, never lowered; a player already at 5 or above
            // keeps their count.
            if (DRDataStorageMgr.instance.GetMemberInfo().m_iDrillTicket < 5)
            {
                CS_MEMBER_INFO tempMemberInfo02 = DRDataStorageMgr.instance.GetMemberInfo();
                tempMemberInfo02.m_iDrillTicket = 5;
                // Passes the new total of 5 to DRGameMgr.AddDrillTicket, then saves the record
                // with both SetMemberInfo flags false, as every save in this method does.
                DRGameMgr.instance.AddDrillTicket(tempMemberInfo02.m_iDrillTicket);
                Debug.Log("tempMemberInfo.m_iDrillTicket " + tempMemberInfo02.m_iDrillTicket);
                DRDataStorageMgr.instance.SetMemberInfo(tempMemberInfo02, false, false);
                lastSendPacketTime = System.DateTime.Now;

                // The ticket index UI is shown only on the scene with this name, and only if the
                // stored count is still below 5 after the save.
                if (Application.loadedLevelName == "Main_Secne"
                    && DRDataStorageMgr.instance.GetMemberInfo().m_iDrillTicket < 5)
                {
                    DRMainUIStateMgr.instance.ShowDrillTicketIndex();
                }
            }            
        }

        if (setMonth == 1)
        {
            // tempCount falls back to 1 when no positive count is stored, so a first attendance
            // reads reward row 1001.
            if (DRDataStorageMgr.instance.GetAttendanceCountLoad() > 0)
            {
                tempCount = DRDataStorageMgr.instance.GetAttendanceCountLoad();
            }
            Debug.Log("DRDataStorageMgr.instance.GetAttendanceCountLoad()001============" + DRDataStorageMgr.instance.GetAttendanceCountLoad());
            
            // The stored count modulo 4 picks which of the four daily quest groups is cleared. For
            // example, a count of 6 gives 6 % 4 = 2 and clears DailyInfonum2, while a count of 0
            // or 4 clears DailyInfonum0.
            if (DRDataStorageMgr.instance.GetAttendanceCountLoad() % 4 == 0)
            {
                for(byte i = 0; i < DailyInfonum0.Length; i++)
                {
                    // Each quest in the chosen group has both its current count and its saved
                    // packet data deleted.
                    DRDataStorageMgr.instance.questData.SetCurCountSaveDailyDelete(DailyInfonum0[i]);
                    DRDataStorageMgr.instance.questData.SetPacketDataSaveEndDailyDelete(DailyInfonum0[i]);
                }
            }
            else if (DRDataStorageMgr.instance.GetAttendanceCountLoad() % 4 == 1)
            {
                for (byte i = 0; i < DailyInfonum1.Length; i++)
                {
                    DRDataStorageMgr.instance.questData.SetCurCountSaveDailyDelete(DailyInfonum1[i]);
                    DRDataStorageMgr.instance.questData.SetPacketDataSaveEndDailyDelete(DailyInfonum1[i]);
                }
            }
            else if (DRDataStorageMgr.instance.GetAttendanceCountLoad() % 4 == 2)
            {
                for (byte i = 0; i < DailyInfonum2.Length; i++)
                {
                    DRDataStorageMgr.instance.questData.SetCurCountSaveDailyDelete(DailyInfonum2[i]);
                    DRDataStorageMgr.instance.questData.SetPacketDataSaveEndDailyDelete(DailyInfonum2[i]);
                }
            }
            else
            {
                for (byte i = 0; i < DailyInfonum3.Length; i++)
                {
                    DRDataStorageMgr.instance.questData.SetCurCountSaveDailyDelete(DailyInfonum3[i]);
                    DRDataStorageMgr.instance.questData.SetPacketDataSaveEndDailyDelete(DailyInfonum3[i]);
                }
            }

            // Reward rows are keyed at 1000 plus the count; for example, count 3 reads row 1003.
            int attendenceCount = 1000+tempCount;
            DRDataStorageMgr.instance.SetAttendanceCount(tempCount);
            DRDataStorageMgr.instance.SetAttendanceCountSave(tempCount);
            DRMainUIStateMgr.instance.AttendanceRewardSystem.DailyCountSetting(tempCount);
            // Every attendance grants one drill stone on top of the table reward, applied through
            // DRGameMgr and to the snapshot before it is saved.
            DRGameMgr.instance.AddDrillStones(1);
            tempMemberInfo.m_iDrillStone++;   
            DRDataStorageMgr.instance.SetMemberInfo(tempMemberInfo, false, false);
            
            // R_type picks the reward kind, and Daily_desc holds the amount as text; Int32.Parse
            // throws if that text is not an integer. A type that matches none of the branches
            // grants only the drill stone.
            if (DRGameMgr.instance.AttendanceRewardTable[attendenceCount].R_type == "Gold")
            {
                int tempGold = Int32.Parse(DRGameMgr.instance.AttendanceRewardTable[attendenceCount].Daily_desc);
                DRGameMgr.instance.AddGolds(tempGold, true);
                tempMemberInfo.m_iGOLD += tempGold;
                DRDataStorageMgr.instance.SetMemberInfo(tempMemberInfo, false, false);               
                Debug.Log("tempGold " + tempGold);
            }
            else if (DRGameMgr.instance.AttendanceRewardTable[attendenceCount].R_type == "Drillstone")
            {
                int temp = Int32.Parse(DRGameMgr.instance.AttendanceRewardTable[attendenceCount].Daily_desc);
                DRGameMgr.instance.AddDrillStones(temp);
                tempMemberInfo.m_iDrillStone += temp;
                DRDataStorageMgr.instance.SetMemberInfo(tempMemberInfo, false, false);
            }
            else if (DRGameMgr.instance.AttendanceRewardTable[attendenceCount].R_type == "Giftpoint")
            {
                int temp = Int32.Parse(DRGameMgr.instance.AttendanceRewardTable[attendenceCount].Daily_desc);
                int tempGiftPoint = DRDataStorageMgr.instance.GetMemberInfo().m_iGiftPoint;
                int tempGiftCount= DRDataStorageMgr.instance.GetMemberInfo().m_iGiftCount;
                tempGiftPoint = tempGiftPoint + temp;
                // Every 100 gift points convert into one gift count. For example, 80 stored plus a
                // reward of 45 gives 125, so one count is added and 25 points remain.
                if (tempGiftPoint >= 100)
                {
                    int helpCount = (tempGiftPoint / 100);
                    tempGiftCount = tempGiftCount + helpCount;
                    tempGiftPoint = tempGiftPoint - (helpCount * 100);
                    DRDataStorageMgr.instance.GetMemberInfo().m_iGiftPoint = tempGiftPoint;
                    DRDataStorageMgr.instance.GetMemberInfo().m_iGiftCount = tempGiftCount;
                }
                else
                {
                    DRDataStorageMgr.instance.GetMemberInfo().m_iGiftPoint = tempGiftPoint;
                }                
                DRDataStorageMgr.instance.SetMemberInfo(tempMemberInfo, false, false);
            }
            else if (DRGameMgr.instance.AttendanceRewardTable[attendenceCount].R_type == "BoostItem")
            {
                // Reward_func is used as the booster's item index and Daily_desc as the quantity
                // to add.
                int itemTemp = DRGameMgr.instance.AttendanceRewardTable[attendenceCount].Reward_func;
                int temp = Int32.Parse(DRGameMgr.instance.AttendanceRewardTable[attendenceCount].Daily_desc);

                // If the booster is already owned, its shop stack is increased first; the loop
                // stops at the first match.
                if (DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems != null)
                {
                    foreach (CS_ITEM_INFO item in DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems)
                    {
                        if (item.m_iItemIndex == itemTemp)
                        {
                            DRMainUIStateMgr.instance.BLD_Store.GetComponent<DRClickShop>().AddStackItem(itemTemp, true, temp);
                            break;
                        }                                         
                    }
                }

                // addCheck stays true only when no owned entry matches, which means the booster
                // must be appended as a new entry.
                bool addCheck = true;

                if (DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems != null)
                {
                    int i = 0;
                    foreach (CS_ITEM_INFO info in DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems)
                    {
                        if (info.m_iItemIndex == itemTemp)
                        {
                            // Uses the position counter i to write the added quantity back into
                            // the array element that matched.
                            DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems[i].m_iQuantity += temp;
                            addCheck = false;
                            break;
                        }
                        i++;
                    }
                }


                if (addCheck)
                {
                    CS_ITEM_INFO tempItemInfo = new CS_ITEM_INFO();
                    tempItemInfo.m_iItemIndex = itemTemp;
                    tempItemInfo.m_iQuantity = temp;
                    // A null array is replaced by a one-element array. Otherwise the array grows
                    // by one and the new entry goes last, and only this resize path also adds the
                    // stack in the shop.
                    if (DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems == null)
                    {
                        DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems = new CS_ITEM_INFO[1];
                        DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems[0] = tempItemInfo;
                    }
                    else
                    {
                        Array.Resize(ref DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems, DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems.Length + 1);
                        DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems[DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems.Length - 1] = tempItemInfo;
                        DRMainUIStateMgr.instance.BLD_Store.GetComponent<DRClickShop>().AddStackItem(itemTemp, true, temp);
                    }
                }
            }
            else if (DRGameMgr.instance.AttendanceRewardTable[attendenceCount].R_type == "pet")
            {
                // Reward_func is the pet's table index; GetRouletteDataIndexSetting maps it to the
                // pet_index used to find an owned pet of the same kind.
                int temppet = DRGameMgr.instance.AttendanceRewardTable[attendenceCount].Reward_func;
                Debug.Log("temppet " + temppet);
                Debug.Log("DRDataStorageMgr.instance.storagePetData.GetRouletteDataIndexSetting(temppet) " + DRDataStorageMgr.instance.storagePetData.GetRouletteDataIndexSetting(temppet));
                int petNewIndex = DRDataStorageMgr.instance.storagePetData.GetRouletteDataIndexSetting(temppet);
                int petLevel = 0;

                // Scans owned pets for one with the same pet_index. On a match, temppet switches
                // to that owned pet's table index and its level is kept; petLevel stays 0 when
                // nothing matches.
                foreach (CS_ITEM_INFO item in DRDataStorageMgr.instance.GetMemberItemInfo().m_PetItems)
                {
                    DRPetData tempPet = null;
                    if (DRGameMgr.instance.petTableData.ContainsKey(item.m_iItemIndex))
                    {
                        DRGameMgr.instance.petTableData.TryGetValue(item.m_iItemIndex, out tempPet);
                    }
                    Debug.Log("temppet ===========" + temppet);
                    Debug.Log("tempPet.pet_index ===========" + tempPet.pet_index);

                    if (tempPet.pet_index == petNewIndex)
                    {
                        temppet = tempPet.index;
                        petLevel = tempPet.level;
                        Debug.Log("temppet ===========" + temppet);
                        break;
                    }
                }

                // Keeps the member item info record so it can be written back with
                // SetMemberItemInfo after the pet is added.
                CS_MEMBER_ITEM_INFO tempPetItem = DRDataStorageMgr.instance.GetMemberItemInfo();                

                Debug.Log("petNewIndex " + petNewIndex);
                // A nonzero level means the pet is already owned, so the reward either turns into
                // gold when the pet is at max level or upgrades it to the next index.
                if (petLevel != 0)
                {
                    int maxPetLevel = DRGameMgr.instance.petTableData[temppet].maxlv_index;
                    DRPetData newPet = DRUpgradeMgr.instance.NewPet(DRMainUIStateMgr.instance.PetTable[temppet]);
                    Debug.Log("tempPetItemmaxlv ===========" + maxPetLevel);
                    Debug.Log(" newPet.level ===========" + newPet.level);
                    if (maxPetLevel == newPet.index)
                    {
                        int goldSetCount = 0;
                        // The gold is a percentage of the max-level pet's upgrade price, taken
                        // from value_1 of CommonScripTable row 10132, or 0 if that row is missing.
                        // For example, a price of 2000 and a value of 50 gives 2000 * 50 / 100 =
                        // 1000 gold.
                        if (DRMainUIStateMgr.instance.CommonScripTable.ContainsKey(10132))
                        {
                            goldSetCount = DRMainUIStateMgr.instance.CommonScripTable[10132].value_1;
                        }
                        int upGoldTemp = (DRGameMgr.instance.petTableData[maxPetLevel].upg_goldprice * goldSetCount) / 100;
                        DRGameMgr.instance.AddGolds(upGoldTemp, true);
                        tempMemberInfo.m_iGOLD += upGoldTemp;
                        DRDataStorageMgr.instance.SetMemberInfo(tempMemberInfo, false, false);
                    }
                    else
                    {
                        // Otherwise the granted index becomes the next level of the owned pet.
                        temppet = newPet.next_index;
                        Debug.Log("ewPet.next_index " + newPet.next_index);
                    }
                }
                else
                {
                    Debug.Log("temppet   后001=====  " + temppet);
                }

                // Whichever index was resolved above is added as a pet and recorded in the
                // roulette data. The item info fetched before the pet checks is then saved, and
                // the pet dictionary and pet UI are rebuilt from the stored pet list.
                DRDataStorageMgr.instance.storagePetData.AddNewPet(temppet);
                DRDataStorageMgr.instance.storagePetData.SetRouletteDataSetting(temppet);
                DRDataStorageMgr.instance.SetMemberItemInfo(tempPetItem);
                Debug.Log("temppet   后002=====  " + temppet);
                Debug.Log("DRDataStorageMgr.instance.GetMemberItemInfo().m_PetItems " + DRDataStorageMgr.instance.GetMemberItemInfo().m_PetItems.Length);
                DRDataStorageMgr.instance.storagePetData.RefreshDictionary(DRDataStorageMgr.instance.GetMemberItemInfo().m_PetItems);                
                Debug.Log("temppet   后003=====  " + temppet);
                DRMainUIControl.instance.Main_UnitSystem.PetControlScript.RefreshItems();
            }
            else if (DRGameMgr.instance.AttendanceRewardTable[attendenceCount].R_type == "RelicPoint")
            {
                // Adds the parsed amount to relic points, shows the new total and saves the
                // snapshot.
                tempMemberInfo.m_iRelicPoint = tempMemberInfo.m_iRelicPoint + Int32.Parse(DRGameMgr.instance.AttendanceRewardTable[attendenceCount].Daily_desc);
                DRMainUIStateMgr.instance.SetIndentifyRelicCount(tempMemberInfo.m_iRelicPoint);
                DRDataStorageMgr.instance.SetMemberInfo(tempMemberInfo, false, false);
            }

            // Sends an analytics event through DRGameMgr.TalkingData with two fixed labels once
            // the reward branch has run.
            DRGameMgr.instance.TalkingData("签到", "签到成功");
        }

        return true;
    }

    /// <summary>
    /// Sends a notice request carrying only the stored auth key and user number to the stored game
    /// server URL. The senders below follow the same pattern, adding their own payload fields.
    /// </summary>
    public bool SEND_PACKET_CG_SYSTEM_REQUEST_NOTICE_SYN()
    {
        PACKET_CG_SYSTEM_REQUEST_NOTICE_SYN Packet = new PACKET_CG_SYSTEM_REQUEST_NOTICE_SYN();
        if (Packet == null) return false;
        Packet.m_AuthSerial = DRDataStorageMgr.instance.AuthKey;
        Packet.m_UserNo = DRDataStorageMgr.instance.UserNo;
        this.SendPacket<PACKET_CG_SYSTEM_REQUEST_NOTICE_SYN>(Packet, DRDataStorageMgr.instance.connectGameServerURL);
        return true;
    }

    /// <summary>
    /// The given option info is attached to the packet as passed, in m_UserOption.
    /// </summary>
    public bool SEND_PACKET_CG_SYSTEM_OPTION_SAVE_SYN(CS_USER_OPTION_INFO i_info)
    {
        PACKET_CG_SYSTEM_OPTION_SAVE_SYN Packet = new PACKET_CG_SYSTEM_OPTION_SAVE_SYN();
        if (Packet == null) return false;
        Packet.m_AuthSerial = DRDataStorageMgr.instance.AuthKey;
        Packet.m_UserNo = DRDataStorageMgr.instance.UserNo;
        Packet.m_UserOption = i_info;
        this.SendPacket<PACKET_CG_SYSTEM_OPTION_SAVE_SYN>(Packet, DRDataStorageMgr.instance.connectGameServerURL);
        return true;
    }

    /// <summary>
    /// Completes the tutorial locally. On a first completion (GetFirstTutorial false) it adds 15000
    /// gold and 10 relic points to the stored member record. In every case it then pushes the
    /// stored gold and relic totals to DRGameMgr and the relic label, hides the notice, marks the
    /// tutorial as played and shows the relic tooltip.
    /// </summary>
    public bool SEND_PACKET_CG_SYSTEM_TUTORIAL_REWARD_SYN()
    {
        Debug.Log("SEND_PACKET_CG_SYSTEM_TUTORIAL_REWARD_SYN= " + DRDataStorageMgr.instance.GetFirstTutorial());

        // Reports the tutorial_end milestone through DRPluginMgr before any state changes.
        DRPluginMgr.instance.firstTimeExperience("tutorial_end");

        CS_MEMBER_INFO tempMemberInfo = DRDataStorageMgr.instance.GetMemberInfo();

        if(!DRDataStorageMgr.instance.GetFirstTutorial())
        {
            DRMainUIStateMgr.instance.OnTutorialFinish();        
            DRDataStorageMgr.instance.GetMemberInfo().m_iGOLD += 15000;
            DRDataStorageMgr.instance.GetMemberInfo().m_iRelicPoint += 10;
        }
        DRGameMgr.instance.SetGolds(DRDataStorageMgr.instance.GetMemberInfo().m_iGOLD);
        DRGameMgr.instance.SetRelics(DRDataStorageMgr.instance.GetMemberInfo().m_iRelicPoint);
        DRMainUIStateMgr.instance.BLD_Relic.GetComponent<DRClickRelic>().RelicCountLabel_Main.text = DRDataStorageMgr.instance.GetMemberInfo().m_iRelicPoint.ToString();
        DRMainUIStateMgr.instance.Notice_Root.gameObject.SetActive(false);
        DRMainUIStateMgr.instance.BLD_Relic.GetComponent<DRClickRelic>().Tutorial_End = false;
        DRDataStorageMgr.instance.SetPlayTutorial(1);
        DRMainUIStateMgr.instance.RelicTooltip.SetActive(true);
        DRMainUIStateMgr.instance.RelicTooltip_BlackBG.SetActive(true);
        // Quest progress for relic points and gold is re-evaluated after the totals are updated,
        // so the new amounts count toward it.
        DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.HaveRelicPointCount);
        DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.HaveGoldCount);
        // On a first completion, a further 1500 gold goes through AddGolds and the snapshot taken
        // at the start is saved.
        if (!DRDataStorageMgr.instance.GetFirstTutorial())
        {
            DRGameMgr.instance.AddGolds(1500, true);
            DRDataStorageMgr.instance.SetMemberInfo(tempMemberInfo, false, false);
        }
        return true;
    }

    /// <summary>
    /// Sends the coupon string as m_CouponNo; unlike the other senders, it also resets the shared
    /// currentAckEvent to None first.
    /// </summary>
    public bool SEND_PACKET_CG_SYSTEM_EVENT_COUPON_REWARD_SYN(string coupon)
    {
        PACKET_CG_SYSTEM_EVENT_COUPON_REWARD_SYN Packet = new PACKET_CG_SYSTEM_EVENT_COUPON_REWARD_SYN();
        if (Packet == null) return false;
        Packet.m_AuthSerial = DRDataStorageMgr.instance.AuthKey;
        Packet.m_UserNo = DRDataStorageMgr.instance.UserNo;
        Packet.m_CouponNo = coupon;
        currentAckEvent = Packet_Ack_Event.None;
        this.SendPacket<PACKET_CG_SYSTEM_EVENT_COUPON_REWARD_SYN>(Packet, DRDataStorageMgr.instance.connectGameServerURL);
        return true;
    }

    public bool SEND_PACKET_CG_SYSTEM_REQUEST_RANKING_WEEK_INFO_SYN()
    {
        PACKET_CG_SYSTEM_REQUEST_RANKING_WEEK_INFO_SYN Packet = new PACKET_CG_SYSTEM_REQUEST_RANKING_WEEK_INFO_SYN();
        if (Packet == null) return false;
        Packet.m_AuthSerial = DRDataStorageMgr.instance.AuthKey;
        Packet.m_UserNo = DRDataStorageMgr.instance.UserNo;
        this.SendPacket<PACKET_CG_SYSTEM_REQUEST_RANKING_WEEK_INFO_SYN>(Packet, DRDataStorageMgr.instance.connectGameServerURL);
        return true;
    }
    

    public bool SEND_PACKET_CG_SYSTEM_REQUEST_REVIEW_REWARD_SYN()
    {
        PACKET_CG_SYSTEM_REQUEST_REVIEW_REWARD_SYN Packet = new PACKET_CG_SYSTEM_REQUEST_REVIEW_REWARD_SYN();
        if (Packet == null) return false;
        Packet.m_AuthSerial = DRDataStorageMgr.instance.AuthKey;
        Packet.m_UserNo = DRDataStorageMgr.instance.UserNo;
        this.SendPacket<PACKET_CG_SYSTEM_REQUEST_REVIEW_REWARD_SYN>(Packet, DRDataStorageMgr.instance.connectGameServerURL);
        return true;
    }

    public bool SEND_PACKET_CG_SYSTEM_MY_RANKING_LOAD_SYN()
    {
        PACKET_CG_SYSTEM_MY_RANKING_LOAD_SYN Packet = new PACKET_CG_SYSTEM_MY_RANKING_LOAD_SYN();
        if (Packet == null) return false;
        Packet.m_AuthSerial = DRDataStorageMgr.instance.AuthKey;
        Packet.m_UserNo = DRDataStorageMgr.instance.UserNo;
        this.SendPacket<PACKET_CG_SYSTEM_MY_RANKING_LOAD_SYN>(Packet, DRDataStorageMgr.instance.connectGameServerURL);
        return true;
    }

    /// <summary>
    /// page is passed through unchanged as m_Page.
    /// </summary>
    public bool SEND_PACKET_CG_SYSTEM_TOTAL_RANKING_LOAD_SYN(int page)
    {
        PACKET_CG_SYSTEM_TOTAL_RANKING_LOAD_SYN Packet = new PACKET_CG_SYSTEM_TOTAL_RANKING_LOAD_SYN();
        if (Packet == null) return false;
        Packet.m_AuthSerial = DRDataStorageMgr.instance.AuthKey;
        Packet.m_UserNo = DRDataStorageMgr.instance.UserNo;
        Packet.m_Page = page;
        this.SendPacket<PACKET_CG_SYSTEM_TOTAL_RANKING_LOAD_SYN>(Packet, DRDataStorageMgr.instance.connectGameServerURL);
        return true;
    }

    /// <summary>
    /// Sends nothing despite its name. It builds an ACK packet locally with no banner running and
    /// state eCrossBannerState_None, and stores those two values so that callers see no active
    /// banner.
    /// </summary>
    public bool SEND_PACKET_CG_SYSTEM_CROSS_BANNER_INFO_LOAD_SYN()
    {
        PACKET_CG_SYSTEM_CROSS_BANNER_INFO_LOAD_ACK Packet = new PACKET_CG_SYSTEM_CROSS_BANNER_INFO_LOAD_ACK();
        Packet.m_bIsDoingCrossBanner = false;
        Packet.m_State = eCrossBannerState.eCrossBannerState_None;
        DRDataStorageMgr.instance.SetDoingBanner(Packet.m_bIsDoingCrossBanner);
        DRDataStorageMgr.instance.SerCrossBannerState(Packet.m_State);
        return true;
    }
    /// <summary>
    /// Reports a banner click, carrying only the auth key and user number.
    /// </summary>
    public bool SEND_PACKET_CG_SYSTEM_CROSS_BANNER_CLICK_SYN()
    {
        PACKET_CG_SYSTEM_CROSS_BANNER_CLICK_SYN Pacekt = new PACKET_CG_SYSTEM_CROSS_BANNER_CLICK_SYN();
        if(Pacekt==null) return false;
        Pacekt.m_AuthSerial = DRDataStorageMgr.instance.AuthKey;
        Pacekt.m_UserNo = DRDataStorageMgr.instance.UserNo;
        this.SendPacket<PACKET_CG_SYSTEM_CROSS_BANNER_CLICK_SYN>(Pacekt, DRDataStorageMgr.instance.connectGameServerURL);
        return true;
    }
    public bool SEND_PACKET_CG_SYSTEM_CROSS_BANNER_REWARD_SYN()
    {
        PACKET_CG_SYSTEM_CROSS_BANNER_REWARD_SYN Packet = new PACKET_CG_SYSTEM_CROSS_BANNER_REWARD_SYN();
        if (Packet == null) return false;
        Packet.m_AuthSerial = DRDataStorageMgr.instance.AuthKey;
        Packet.m_UserNo = DRDataStorageMgr.instance.UserNo;
        this.SendPacket<PACKET_CG_SYSTEM_CROSS_BANNER_REWARD_SYN>(Packet, DRDataStorageMgr.instance.connectGameServerURL);
        return true;
    }

    /// <summary>
    /// Builds the quest list from local storage instead of a server reply. It creates one
    /// CS_QUEST_INFO per QuestInfonum entry, with that entry's saved quest index and current count
    /// and m_bIsComplete set to 0, then hands the array to questData.SetPacketData.
    /// </summary>
    public void SEND_PACKET_CG_SYSTEM_QUEST_INFO_LOAD_SYN()
    {
        CS_QUEST_INFO[] tempQuestInfo = null;
        tempQuestInfo = new CS_QUEST_INFO[QuestInfonum.Length];


        for (byte i = 0; i < QuestInfonum.Length; i++)
        {
            tempQuestInfo[i] = new CS_QUEST_INFO();
            tempQuestInfo[i].m_iQuestIndex = DRDataStorageMgr.instance.questData.GetPacketDataLoad(QuestInfonum[i]);
            tempQuestInfo[i].m_iCurCount = DRDataStorageMgr.instance.questData.GetCurCountLoad(QuestInfonum[i]);
            tempQuestInfo[i].m_bIsComplete = 0;
        }
        Debug.Log("infotemp 006" + tempQuestInfo);

        DRDataStorageMgr.instance.questData.SetPacketData(tempQuestInfo);
    }
    

    /// <summary>
    /// Accepts quests locally; QuestInfos is only joined into a string for logging, so {3, 7} logs
    /// 3,7, with a trailing comma. It then checks achievement acceptance, re-evaluates eight quest
    /// types against current state, and calls QuestDataRefresh after all of those updates.
    /// </summary>
    public bool SEND_PACKET_CG_SYSTEM_QUEST_ACCEPT_SYN(int[] QuestInfos)
    {
        string temps = string.Empty;

        for (int i = 0; i < QuestInfos.Length; i++)
        {
           temps = temps + QuestInfos[i] + ",";
        }
        Debug.Log("temps= " + temps);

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

        return true;
    }
}
