/*
 * Applies quest and achievement rewards to the member data kept by the data storage manager, fills
 * in and sends several system packets, and handles the server-time, heartbeat and ticket-refusal
 * acknowledgements. The UI and daily reward methods look up a reward row in the quest data's
 * achievement table by index and branch on its reward type name. They change the stored member
 * info or item info, then run a shared tail: re-evaluate the "have" quest counters, refresh the
 * quest UI when the main scene is loaded, open the reward window and accept the next quest.
 * Outgoing packets carry the stored auth key and user number and go through SendPacket to the
 * stored game server URL. The refusal handler reads back the last sent request, not the incoming
 * bytes, to decide which ranking sprites to show.
 */
using UnityEngine;
using System;

using Common.Packet;
using Common.Util;

public partial class DRNetworkMgr : MonoBehaviour
{       
    #region Check 보상획득
    
    // UI에서 보상 받을 때    
    public bool SEND_PACKET_CG_SYSTEM_QUEST_REWARD_SYN(int questIndex)
    {
        // Applies the reward for one achievement row directly to local data and returns true on
        // every path that reaches the end. The reward kind comes only from the row's
        // Reward_TypeName string, so a type name not listed below grants nothing but still runs
        // the quest refresh tail.
        Debug.Log("questIndex" + questIndex);
        
        // This member info object is edited in place by the currency branches and then handed back
        // through SetMemberInfo, so the returned object must be the one the storage manager keeps.
        CS_MEMBER_INFO TempMemberInfo = DRDataStorageMgr.instance.GetMemberInfo();
        Debug.Log("TempMemberInfo.m_iGOLD===== " + TempMemberInfo.m_iGOLD);
        Debug.Log("tempGold  ===========001 ");
        // Runs before the table is indexed so that the achievement rows reflect the current accept
        // state when the reward is read.
        DRDataStorageMgr.instance.questData.AchivementQuestCheckAccept();
        if (DRDataStorageMgr.instance.questData.QuestAchievementTable == null)
        {
            Debug.Log("tempGold  ========null===002 ");
        }

        Debug.Log("tempGold  =====bunull======002 " + DRDataStorageMgr.instance.questData.QuestAchievementTable.Count);


        // The checks above only log; execution continues to the reward branches either way.
        if (DRDataStorageMgr.instance.questData.QuestAchievementTable[questIndex] == null)
        {
            Debug.Log("tempGold  ====null=======003 ");
        }
        Debug.Log("tempGold  ====bunull=======003 ");


        if (DRDataStorageMgr.instance.questData.QuestAchievementTable[questIndex].Reward_TypeName == "Gold")
        {
            Debug.Log("tempGold  ===========0010 ");
            // For Gold, Func_v1 holds the amount. The game manager is credited and the stored
            // member gold is raised by the same amount.
            int tempGold = DRDataStorageMgr.instance.questData.QuestAchievementTable[questIndex].Func_v1;

            DRGameMgr.instance.AddGolds( tempGold, true );
            
            TempMemberInfo.m_iGOLD += tempGold;
            DRDataStorageMgr.instance.SetMemberInfo(TempMemberInfo, false, false);
            Debug.Log("tempGold " + tempGold);

        }
        else if (DRDataStorageMgr.instance.questData.QuestAchievementTable[questIndex].Reward_TypeName == "Drillstone")
        {

            // For Drillstone, Func_v1 is the amount, applied both to the game manager and to the
            // stored member count.
            int tempDrprice = DRDataStorageMgr.instance.questData.QuestAchievementTable[questIndex].Func_v1;

            DRGameMgr.instance.AddDrillStones( tempDrprice );
            TempMemberInfo.m_iDrillStone += tempDrprice;
            DRDataStorageMgr.instance.SetMemberInfo(TempMemberInfo, false, false);

            Debug.Log("tempDrprice " + tempDrprice);

        }
        else if (DRDataStorageMgr.instance.questData.QuestAchievementTable[questIndex].Reward_TypeName == "RelicPoint")
        {
            Debug.Log("========= " + DRDataStorageMgr.instance.questData.QuestAchievementTable[questIndex].Func_v1);
            // Relic points are added to the stored total, and the new total, not the increment, is
            // passed to the UI counter.
            TempMemberInfo.m_iRelicPoint = TempMemberInfo.m_iRelicPoint + DRDataStorageMgr.instance.questData.QuestAchievementTable[questIndex].Func_v1;
            Debug.Log("TempMemberInfo.m_iRelicPoint========= " + TempMemberInfo.m_iRelicPoint);
            
            DRMainUIStateMgr.instance.SetIndentifyRelicCount(TempMemberInfo.m_iRelicPoint);
            DRDataStorageMgr.instance.SetMemberInfo(TempMemberInfo, false, false);

        }
        else if (DRDataStorageMgr.instance.questData.QuestAchievementTable[questIndex].Reward_TypeName == "Giftpoint")
        {
            // Gift points carry into whole gifts at 100 points each. Example: 70 stored plus 250
            // gives 320, so temp is 3, the gift count rises by 3 and 20 points remain.
            int tempGPoint = DRDataStorageMgr.instance.questData.QuestAchievementTable[questIndex].Func_v1;
            int myGiftPoint = DRDataStorageMgr.instance.GetMemberInfo().m_iGiftPoint;
            int myGiftCount = DRDataStorageMgr.instance.GetMemberInfo().m_iGiftCount;

            myGiftPoint += tempGPoint;
            // Below 100 only the point total changes and the gift count is left as it was.
            if (myGiftPoint >= 100)
            {
                int temp
                    = myGiftPoint / 100;
                myGiftCount += temp;
                myGiftPoint -= (temp * 100);
                DRDataStorageMgr.instance.GetMemberInfo().m_iGiftPoint = myGiftPoint;
                DRDataStorageMgr.instance.GetMemberInfo().m_iGiftCount = myGiftCount;
            }
            else
            {
                DRDataStorageMgr.instance.GetMemberInfo().m_iGiftPoint = myGiftPoint;
            }

            // The gift values were written to the object returned by GetMemberInfo, and
            // TempMemberInfo is then stored.
            DRDataStorageMgr.instance.SetMemberInfo(TempMemberInfo, false, false);

            Debug.Log("tempGPoint " + tempGPoint);

        }
        else if (DRDataStorageMgr.instance.questData.QuestAchievementTable[questIndex].Reward_TypeName == "BoostItem")
        {
            // For BoostItem, Func_v1 is the item index and Func_v2 is the quantity to add.
            int tempBoostItem = DRDataStorageMgr.instance.questData.QuestAchievementTable[questIndex].Func_v1;

            int tempCount = DRDataStorageMgr.instance.questData.QuestAchievementTable[questIndex].Func_v2;

            if (DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems != null)
            {
                // First pass: if the item is already owned, the store UI's stack display is told
                // to add the quantity. The loop stops at the first match.
                foreach (var OneItem in DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems)
                {
                    if (OneItem.m_iItemIndex == tempBoostItem)
                    {
                        DRMainUIStateMgr.instance.BLD_Store.GetComponent<DRClickShop>().AddStackItem(tempBoostItem, true, tempCount);
                        break;

                    }
                }
            }
            // Second pass: raises the quantity of the first stored entry with the same index. The
            // counter ad tracks the array position because foreach gives no index.
            bool isnotAddItem = true;
            if (DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems != null)
            {
                int ad = 0;
                foreach (var OneItem in DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems)
                {
                    if (OneItem.m_iItemIndex == tempBoostItem)
                    {
                        
                        DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems[ad].m_iQuantity += tempCount;

                        isnotAddItem = false;
                        break;

                    }
                    ad++;
                }
            }

            // If no owned entry matched, a new entry with the reward quantity is created. A null
            // array becomes a one-element array. Otherwise the array grows by one and the new
            // entry fills the last slot.
            if (isnotAddItem)
            {
                CS_ITEM_INFO setSSC = new CS_ITEM_INFO();
                setSSC.m_iItemIndex = tempBoostItem;
                setSSC.m_iQuantity = tempCount;

                if (DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems == null)
                {
                    DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems = new CS_ITEM_INFO[] { setSSC };
                }
                else
                {
                    // Array.Resize makes a new array and writes it back through the ref, so the
                    // field on the item info object points at the larger copy.
                    Array.Resize(ref DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems, DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems.Length + 1);
                    DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems[DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems.Length - 1] = setSSC;
                    DRMainUIStateMgr.instance.BLD_Store.GetComponent<DRClickShop>().AddStackItem(tempBoostItem, true, tempCount);
                }
            }

            Debug.Log("tempBoostItem " + tempBoostItem);
        }
        else if (DRDataStorageMgr.instance.questData.QuestAchievementTable[questIndex].Reward_TypeName == "pet")
        {
            // For pet, Func_v1 is a pet table index. It is converted to a roulette pet index so
            // that an owned pet of the same kind can be found at any level.
            int temppet = DRDataStorageMgr.instance.questData.QuestAchievementTable[questIndex].Func_v1;

            int petNewIndex = DRDataStorageMgr.instance.storagePetData.GetRouletteDataIndexSetting(temppet);
                       
            int tempPetItemLevel = 0;
            // Looks for an owned pet whose pet_index matches. On a match, temppet switches to that
            // owned pet's table index and its level is kept as the "already owned" marker.
            foreach (var tempSSC in DRDataStorageMgr.instance.GetMemberItemInfo().m_PetItems)
            {
                DRPetData tempPet = null;
                if (DRGameMgr.instance.petTableData.ContainsKey(tempSSC.m_iItemIndex))
                {
                    DRGameMgr.instance.petTableData.TryGetValue(tempSSC.m_iItemIndex, out tempPet);
                }
                Debug.Log("temppet ===========" + temppet);
                Debug.Log("tempPet.pet_index ===========" + tempPet.pet_index);

                if (tempPet.pet_index == petNewIndex)
                {
                    temppet = tempPet.index;
                    tempPetItemLevel = tempPet.level;
                    Debug.Log("temppet ===========" + temppet);
                    break;
                }
            }
            CS_MEMBER_ITEM_INFO TempMemberItemInfo = DRDataStorageMgr.instance.GetMemberItemInfo();
            Debug.Log("petNewIndex " + petNewIndex);
            // A level of 0 means no owned match was found, and the reward pet index from the table
            // row is added unchanged.
            if (tempPetItemLevel != 0)
            {
                int tempPetItemmaxlv = DRGameMgr.instance.petTableData[temppet].maxlv_index;
                DRPetData newPet = DRUpgradeMgr.instance.NewPet(DRMainUIStateMgr.instance.PetTable[temppet]);

                Debug.Log("tempPetItemmaxlv ===========" + tempPetItemmaxlv);
                Debug.Log(" newPet.level ===========" + newPet.level);

                // When the owned pet's max-level index equals its own index, the pet is at its
                // cap. The duplicate is paid out in gold instead of upgrading.
                if (tempPetItemmaxlv == newPet.index)
                {


                    // The percentage comes from the common script entry 10132. If that key is
                    // missing the percentage stays 0, so the gold payout is 0.
                    int CommonScripTable = 0;
                    if (DRMainUIStateMgr.instance.CommonScripTable.ContainsKey(10132))
                    {
                        CommonScripTable = DRMainUIStateMgr.instance.CommonScripTable[10132].value_1;
                    }
                    
                    
                    // The price is multiplied before the integer division, so only one truncation
                    // happens. Example: upg_goldprice 500 and value_1 30 give 500 * 30 / 100 = 150
                    // gold.
                    int tempPrice = DRGameMgr.instance.petTableData[tempPetItemmaxlv].upg_goldprice * CommonScripTable / 100;


                    DRGameMgr.instance.AddGolds(tempPrice, true);

                    TempMemberInfo.m_iGOLD += tempPrice;
                    
                    DRDataStorageMgr.instance.SetMemberInfo(TempMemberInfo, false, false);
                    
                }
                else
                {
                    // When the pet is not capped, the reward becomes the next level of the owned
                    // pet.
                    temppet = newPet.next_index;
                    Debug.Log("ewPet.next_index " + newPet.next_index);
                }
            }
            // This runs after both owned-pet cases and after the unowned case, with whichever
            // index temppet ended on. The pet dictionary and the pet UI list are then rebuilt from
            // the stored pet items.
            DRDataStorageMgr.instance.storagePetData.AddNewPet(temppet);
            DRDataStorageMgr.instance.storagePetData.SetRouletteDataSetting(temppet);
            DRDataStorageMgr.instance.SetMemberItemInfo(TempMemberItemInfo);


            DRDataStorageMgr.instance.storagePetData.RefreshDictionary(DRDataStorageMgr.instance.GetMemberItemInfo().m_PetItems);

            DRMainUIControl.instance.Main_UnitSystem.PetControlScript.RefreshItems();
            Debug.Log("temppet " + temppet);

        }
        else if (DRDataStorageMgr.instance.questData.QuestAchievementTable[questIndex].Reward_TypeName == "character")
        {
            // For character, Func_v1 is a character table index. The template's next_index is read
            // up front in case the character is already owned.
            int tempcharacter = DRDataStorageMgr.instance.questData.QuestAchievementTable[questIndex].Func_v1;
            DRCharacterData newCharacter = DRUpgradeMgr.instance.NewCharacter(DRMainUIStateMgr.instance.CharacterTable[tempcharacter]);
            

            CS_ITEM_INFO setSSC = new CS_ITEM_INFO();

            Debug.Log("newCharacter " + newCharacter);

            setSSC.m_iItemIndex = tempcharacter;
            setSSC.m_iQuantity = 1;

            // An owned character is upgraded to next_index in the stored character items.
            // Otherwise one copy at the reward index is added. Both paths rebuild the character
            // dictionary and the UI list.
            if (DRDataStorageMgr.instance.storageCharacterData.HaveCharacterCheck(tempcharacter))
            {
                tempcharacter = newCharacter.next_index;
                setSSC.m_iItemIndex = tempcharacter;
                setSSC.m_iQuantity = 1;

                Debug.Log("newCharacter.next_index " + newCharacter.next_index);
                DRDataStorageMgr.instance.storageCharacterData.UpgradeCharacter(DRDataStorageMgr.instance.GetMemberItemInfo().m_CharItems, setSSC);
                DRDataStorageMgr.instance.storageCharacterData.RefreshDictionary(DRDataStorageMgr.instance.GetMemberItemInfo().m_CharItems);
                DRMainUIControl.instance.Main_UnitSystem.CharacteControlScript.RefreshItems();
            }
            else
            {
                DRDataStorageMgr.instance.storageCharacterData.AddNewCharacter(setSSC);
                DRDataStorageMgr.instance.storageCharacterData.RefreshDictionary(DRDataStorageMgr.instance.GetMemberItemInfo().m_CharItems);
                DRMainUIControl.instance.Main_UnitSystem.CharacteControlScript.RefreshItems();
            }

            Debug.Log("tempcharacter " + tempcharacter);

        }
        Debug.Log("QuestAchievementTable[questIndex].Reward_TypeName " + DRDataStorageMgr.instance.questData.QuestAchievementTable[questIndex].Reward_TypeName);
        Debug.Log("QuestAchievementTable[questIndex].Reward_Type " + DRDataStorageMgr.instance.questData.QuestAchievementTable[questIndex].Reward_Type);
        Debug.Log("QuestAchievementTable[questIndex].index " + DRDataStorageMgr.instance.questData.QuestAchievementTable[questIndex].index);
        // Re-evaluates the quest types that depend on owned gold, relic points, characters and
        // relics, since any branch above may have changed them.
        DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.HaveGoldCount);
        DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.HaveRelicPointCount);
        DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.HaveCharacterCount);
        DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.HaveRelicCount);
        // The quest data and quest UI are refreshed only when the loaded level name is Main_Secne.
        // The reward window and next-quest acceptance below run in every scene.
        if (Application.loadedLevelName == "Main_Secne")
        {
            DRDataStorageMgr.instance.questData.QuestDataRefresh();
            DRMainUIStateMgr.instance.QuestSystem.QuestRefresh();

        }
        DRMainUIStateMgr.instance.QuestSystem.RewardWindowOpen();
        DRMainUIStateMgr.instance.QuestSystem.AcceptNextQuest();
        Debug.Log("QuestAchievementTable[questIndex].Reward_TypeName " + DRDataStorageMgr.instance.questData.QuestAchievementTable[questIndex].Reward_TypeName);
        Debug.Log("QuestAchievementTable[questIndex].Reward_Type " + DRDataStorageMgr.instance.questData.QuestAchievementTable[questIndex].Reward_Type);
        Debug.Log("QuestAchievementTable[questIndex].index " + DRDataStorageMgr.instance.questData.QuestAchievementTable[questIndex].index);
        Debug.Log("QuestAchievementTable.Count " + DRDataStorageMgr.instance.questData.QuestAchievementTable.Count);

        // Hides the loading overlay and its close button once the reward has been applied.
        DRClickOpenMission.instance.Loading_Circle_Panel.SetActive(false);
             DRClickOpenMission.instance.Loading_Circle_Panel.transform.FindChild("Btn_Close").gameObject.SetActive(false);

        return true;
    }

    //Start 에서 업적 보상 체크하는곳    
    public bool SEND_PACKET_CG_SYSTEM_QUEST_REWARD_SYN_Load(int questIndex)
    {
        // Runs the same refresh tail as the UI reward method but grants nothing. The reward row is
        // read only for logging.
        Debug.Log("questIndex" + questIndex);

        CS_MEMBER_INFO TempMemberInfo = DRDataStorageMgr.instance.GetMemberInfo();
        Debug.Log("TempMemberInfo.m_iGOLD===== " + TempMemberInfo.m_iGOLD);


        DRDataStorageMgr.instance.questData.AchivementQuestCheckAccept();
        



        Debug.Log("tempGold  ====bunull=======003 ");

        // Indexing the table here needs questIndex to refer to an existing achievement row.
        Debug.Log("QuestAchievementTable[questIndex].Reward_TypeName " + DRDataStorageMgr.instance.questData.QuestAchievementTable[questIndex].Reward_TypeName);
        Debug.Log("QuestAchievementTable[questIndex].Reward_Type " + DRDataStorageMgr.instance.questData.QuestAchievementTable[questIndex].Reward_Type);
        Debug.Log("QuestAchievementTable[questIndex].index " + DRDataStorageMgr.instance.questData.QuestAchievementTable[questIndex].index);

        DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.HaveGoldCount);
        DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.HaveRelicPointCount);
        DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.HaveCharacterCount);
        DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.HaveRelicCount);
        if (Application.loadedLevelName == "Main_Secne")
        {
            
            Debug.Log("Application.loadedLevelName == Main_Secne");
            DRDataStorageMgr.instance.questData.QuestDataRefresh();
            DRMainUIStateMgr.instance.QuestSystem.QuestRefresh();

        }
        DRMainUIStateMgr.instance.QuestSystem.RewardWindowOpen();
        DRMainUIStateMgr.instance.QuestSystem.AcceptNextQuest();
        Debug.Log("QuestAchievementTable[questIndex].Reward_TypeName " + DRDataStorageMgr.instance.questData.QuestAchievementTable[questIndex].Reward_TypeName);
        Debug.Log("QuestAchievementTable[questIndex].Reward_Type " + DRDataStorageMgr.instance.questData.QuestAchievementTable[questIndex].Reward_Type);
        Debug.Log("QuestAchievementTable[questIndex].index " + DRDataStorageMgr.instance.questData.QuestAchievementTable[questIndex].index);
        Debug.Log("QuestAchievementTable.Count " + DRDataStorageMgr.instance.questData.QuestAchievementTable.Count);
        return true;
    }

    /// <summary>
    /// Only logs and reports success. Nothing is built or sent.
    /// </summary>
    public bool SEND_PACKET_CG_SYSTEM_NOTICE_NOT_VIEW_LOAD_SYN()
    {
        Debug.Log("public bool SEND_PACKET_CG_SYSTEM_NOTICE_NOT_VIEW_LOAD_SYN() = ");
        return true;
    }

    public bool SEND_PACKET_CG_SYSTEM_NOTICE_NOT_VIEW_SAVE_SYN(int notiIndex, int expiredDay)
    {
        // Builds the request to hide a notice. The notice index and expiry day count come from the
        // caller, and the credentials come from the storage manager.
        PACKET_CG_SYSTEM_NOTICE_NOT_VIEW_SAVE_SYN packetSend = new PACKET_CG_SYSTEM_NOTICE_NOT_VIEW_SAVE_SYN();
        if (packetSend == null)
        {
            return false;
        }

        packetSend.m_AuthSerial = DRDataStorageMgr.instance.AuthKey;
        packetSend.m_UserNo = DRDataStorageMgr.instance.UserNo;
        packetSend.m_ExpiredDay = expiredDay;
        packetSend.m_iNoticeIndex = notiIndex;

        SendPacket(packetSend, DRDataStorageMgr.instance.connectGameServerURL);
        return true;
    }

    #endregion
    
    #region 퀘스트 데일리

    /// <summary>
    /// Builds the four daily quest slots locally instead of receiving them. The attendance count
    /// modulo 4 chooses one of four quest index sets. Example: attendance 6 gives 6 % 4 = 2, so
    /// DailyInfonum2 is used. A negative count gives a negative remainder and falls through to
    /// DailyInfonum3.
    /// </summary>
    public void SEND_PACKET_CG_SYSTEM_QUEST_DAILY_INFO_LOAD_SYN()
    {
        CS_QUEST_DAILY_INFO[] _OneData = new CS_QUEST_DAILY_INFO[4];
        if (DRDataStorageMgr.instance.GetAttendanceCountLoad() % 4 == 0)
        {
            for (byte i = 0; i < DailyInfonum0.Length; i++)
            {
                // Each slot takes its loop position as the slot number, its quest index from the
                // chosen set and its current progress from the stored daily counters. Slots start
                // as not complete.
                _OneData[i] = new CS_QUEST_DAILY_INFO();
                _OneData[i].m_bySlotNo = i;
                _OneData[i].m_iQuestIndex = DailyInfonum0[i];
                _OneData[i].m_iCurCount = DRDataStorageMgr.instance.questData.GetCurCountLoadDaily(DailyInfonum0[i]);
                _OneData[i].m_bIsComplete = 0;
            }
        }
        else if (DRDataStorageMgr.instance.GetAttendanceCountLoad() % 4 == 1)
        {
            for (byte i = 0; i < DailyInfonum1.Length; i++)
            {
                _OneData[i] = new CS_QUEST_DAILY_INFO();
                _OneData[i].m_bySlotNo = i;
                _OneData[i].m_iQuestIndex = DailyInfonum1[i];
                _OneData[i].m_iCurCount = DRDataStorageMgr.instance.questData.GetCurCountLoadDaily(DailyInfonum1[i]);
                _OneData[i].m_bIsComplete = 0;
            }
        }
        else if (DRDataStorageMgr.instance.GetAttendanceCountLoad() % 4 == 2)
        {
            for (byte i = 0; i < DailyInfonum2.Length; i++)
            {
                _OneData[i] = new CS_QUEST_DAILY_INFO();
                _OneData[i].m_bySlotNo = i;
                _OneData[i].m_iQuestIndex = DailyInfonum2[i];
                _OneData[i].m_iCurCount = DRDataStorageMgr.instance.questData.GetCurCountLoadDaily(DailyInfonum2[i]);
                _OneData[i].m_bIsComplete = 0;
            }
        }
        else
        {
            for (byte i = 0; i < DailyInfonum3.Length; i++)
            {
                _OneData[i] = new CS_QUEST_DAILY_INFO();
                _OneData[i].m_bySlotNo = i;
                _OneData[i].m_iQuestIndex = DailyInfonum3[i];
                _OneData[i].m_iCurCount = DRDataStorageMgr.instance.questData.GetCurCountLoadDaily(DailyInfonum3[i]);
                _OneData[i].m_bIsComplete = 0;
            }
        }


        // The filled slots replace the daily quest data held by the quest data object.
        DRDataStorageMgr.instance.questData.SetPacketData(_OneData);

    }

    /// <summary>
    /// Fills in a daily reward request with the credentials, quest index and slot. It then applies
    /// the reward locally by reward type name, like the achievement reward method but with Ticket
    /// in place of the relic, boost, pet and character cases.
    /// </summary>
    public bool SEND_PACKET_CG_SYSTEM_QUEST_DAILY_REWARD_SYN(int questIndex, byte m_bySlot)
    {
        PACKET_CG_SYSTEM_QUEST_DAILY_REWARD_SYN packetSend = new PACKET_CG_SYSTEM_QUEST_DAILY_REWARD_SYN();
    
        if (packetSend == null)
        {
            return false;
        }

        packetSend.m_AuthSerial = DRDataStorageMgr.instance.AuthKey;
        packetSend.m_UserNo = DRDataStorageMgr.instance.UserNo;
        packetSend.m_iQuestIndex = questIndex;
        packetSend.m_bySlot = m_bySlot;
     
        Debug.Log("questIndex " + questIndex);
        Debug.Log("m_bySlot " + m_bySlot);
        CS_MEMBER_INFO TempMemberInfo = DRDataStorageMgr.instance.GetMemberInfo();

        DRDataStorageMgr.instance.questData.AchivementQuestCheckAccept();

        Debug.Log("QuestAchievementTable[questIndex].Reward_TypeName " + DRDataStorageMgr.instance.questData.QuestAchievementTable[questIndex].Reward_TypeName);
        Debug.Log("QuestAchievementTable[questIndex].Reward_Type " + DRDataStorageMgr.instance.questData.QuestAchievementTable[questIndex].Reward_Type);
        Debug.Log("QuestAchievementTable[questIndex].index " + DRDataStorageMgr.instance.questData.QuestAchievementTable[questIndex].index);
        if (DRDataStorageMgr.instance.questData.QuestAchievementTable[questIndex].Reward_TypeName == "Gold")
        {
            int tempGold = DRDataStorageMgr.instance.questData.QuestAchievementTable[questIndex].Func_v1;

            DRGameMgr.instance.AddGolds( tempGold, true );
            TempMemberInfo.m_iGOLD += tempGold;
            DRDataStorageMgr.instance.SetMemberInfo(TempMemberInfo, false, false);

            Debug.Log("tempGold " + tempGold);

        }
        else if (DRDataStorageMgr.instance.questData.QuestAchievementTable[questIndex].Reward_TypeName == "Drillstone")
        {

            int tempDrprice = DRDataStorageMgr.instance.questData.QuestAchievementTable[questIndex].Func_v1;

            DRGameMgr.instance.AddDrillStones( tempDrprice );

            TempMemberInfo.m_iDrillStone += tempDrprice;
            DRDataStorageMgr.instance.SetMemberInfo(TempMemberInfo, false, false);

            Debug.Log("tempDrprice " + tempDrprice);

        }
        else if (DRDataStorageMgr.instance.questData.QuestAchievementTable[questIndex].Reward_TypeName == "Ticket")
        {
            // For Ticket, Func_v1 is the number of drill tickets added to the stored member info.
            // Unlike gold and drill stones, the game manager is not called.
            int tempTicket = DRDataStorageMgr.instance.questData.QuestAchievementTable[questIndex].Func_v1;
            TempMemberInfo.m_iDrillTicket += tempTicket;

            Debug.Log("TempMemberInfo.m_iDrillTicket " + TempMemberInfo.m_iDrillTicket);
            DRDataStorageMgr.instance.SetMemberInfo(TempMemberInfo, false, false);

            Debug.Log("tempTicket " + tempTicket);
        }
        else if (DRDataStorageMgr.instance.questData.QuestAchievementTable[questIndex].Reward_TypeName == "Giftpoint")
        {
            int tempGPoint = DRDataStorageMgr.instance.questData.QuestAchievementTable[questIndex].Func_v1;
            int myGiftPoint = DRDataStorageMgr.instance.GetMemberInfo().m_iGiftPoint;
            int myGiftCount = DRDataStorageMgr.instance.GetMemberInfo().m_iGiftCount;

            myGiftPoint += tempGPoint;
            // Same 100-points-per-gift carry as the achievement reward. Example: 95 stored plus 10
            // gives 105, so 1 gift is added and 5 points remain.
            if (myGiftPoint >= 100)
            {
                int temp
                    = myGiftPoint / 100;
                myGiftCount += temp;
                myGiftPoint -= (temp * 100);
                DRDataStorageMgr.instance.GetMemberInfo().m_iGiftPoint = myGiftPoint;
                DRDataStorageMgr.instance.GetMemberInfo().m_iGiftCount = myGiftCount;
            }
            else
            {
                DRDataStorageMgr.instance.GetMemberInfo().m_iGiftPoint = myGiftPoint;
            }

            DRDataStorageMgr.instance.SetMemberInfo(TempMemberInfo, false, false);

            Debug.Log("tempGPoint " + tempGPoint);

        }
        DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.HaveGoldCount);
        DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.HaveRelicPointCount);
        DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.HaveCharacterCount);
        DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.HaveRelicCount);
        if (Application.loadedLevelName == "Main_Secne")
        {
            DRDataStorageMgr.instance.questData.QuestDataRefresh();
            DRMainUIStateMgr.instance.QuestSystem.QuestRefresh();

        }
        DRMainUIStateMgr.instance.QuestSystem.RewardWindowOpen();
        DRMainUIStateMgr.instance.QuestSystem.AcceptNextQuest();

             DRClickOpenMission.instance.Loading_Circle_Panel.SetActive(false);
             DRClickOpenMission.instance.Loading_Circle_Panel.transform.FindChild("Btn_Close").gameObject.SetActive(false);
        return true;
    }

    /// <summary>
    /// Sets up event quests without a server reply. The event data is typed as a null
    /// CS_QUEST_EVENT_INFO array so that this overload of SetPacketData is chosen, after which the
    /// packet data is converted to quest data and quest settings are applied.
    /// </summary>
    public bool SEND_PACKET_CG_SYSTEM_QUEST_EVENT_INFO_LOAD_SYN()
    {
        CS_QUEST_EVENT_INFO[] _OneData = null;
       
        DRDataStorageMgr.instance.questData.SetPacketData(_OneData);

        DRDataStorageMgr.instance.questData.ConvertPacketDataToQuestData();
        DRDataStorageMgr.instance.questData.QuestDataSetting();

        // The quest indices that the setup marked for acceptance are passed on to the accept
        // request.
        instance.SEND_PACKET_CG_SYSTEM_QUEST_ACCEPT_SYN(DRDataStorageMgr.instance.questData.GetQuestAcceptArray());

        return true;
    }

    public bool SEND_PACKET_CG_SYSTEM_QUEST_EVENT_REWARD_SYN( int questIndex)
    {
        // Requests the reward for an event quest. Only the credentials and the quest index are
        // sent, and no local state changes here.
        PACKET_CG_SYSTEM_QUEST_EVENT_REWARD_SYN packetSend = new PACKET_CG_SYSTEM_QUEST_EVENT_REWARD_SYN();
    
        if (packetSend == null)
        {
            return false;
        }

        packetSend.m_AuthSerial = DRDataStorageMgr.instance.AuthKey;
        packetSend.m_UserNo = DRDataStorageMgr.instance.UserNo;
        packetSend.m_iQuestIndex = questIndex;

        SendPacket(packetSend, DRDataStorageMgr.instance.connectGameServerURL);
        return true;
    }
    #endregion
    
    #region for syn 
    /// 추천인 보상을 받는 패킷입니다.

    public bool SEND_PACKET_CG_SYSTEM_RECOMMENDATION_REWARD_SYN(string serviceNo)
    {
        // The service number string is sent as given, with no checks in this method.
        PACKET_CG_SYSTEM_RECOMMENDATION_REWARD_SYN packetSend = new PACKET_CG_SYSTEM_RECOMMENDATION_REWARD_SYN();

        if (packetSend == null)
        {
            return false;
        }

        packetSend.m_AuthSerial = DRDataStorageMgr.instance.AuthKey;
        packetSend.m_UserNo = DRDataStorageMgr.instance.UserNo;
        //추천인 번호
        packetSend.m_RecommendServiceNo = serviceNo;

        SendPacket(packetSend, DRDataStorageMgr.instance.connectGameServerURL);
        return true;
    }

    #endregion 
    #region 현재 서버 시간을 가져온다.

    public void ON_PACKET_CG_SYSTEM_REQUEST_SERVER_TIME_ACK(byte[] i_packet)
    {
        PACKET_CG_SYSTEM_REQUEST_SERVER_TIME_ACK _Packet = new PACKET_CG_SYSTEM_REQUEST_SERVER_TIME_ACK();

        // The freshly built packet is replaced by the deserialized one.
        _Packet = Encrypter.Deserialize<PACKET_CG_SYSTEM_REQUEST_SERVER_TIME_ACK>(i_packet);

        // The gap is server time minus local time, so it is positive when the server is ahead.
        // Example: server 12:00:10 against local 12:00:00 gives +10 seconds, which the storage
        // manager keeps for later time correction.
        TimeSpan ts1 = _Packet.m_ServerTime - System.DateTime.Now;
        //이후 시간과 현재 시간을 기준으로 서버시간과 보정 시간 산출 gap
        DRDataStorageMgr.instance.SetTimeGap(ts1);

        if (Application.loadedLevelName == "Main_Secne")
        {
            // In the main scene, the drill ticket timer is reset to the server time only while the
            // stored ticket count is below 5.
            if ( DRDataStorageMgr.instance.GetMemberInfo( ).m_iDrillTicket < 5)
            {
                DRMainUIStateMgr.instance.SetUpdateDrillTicket(_Packet.m_ServerTime);
                DRMainUIStateMgr.instance.ShowDrillTicketAnim(false);
            }
        }
    }
    #endregion
    #region 서버 연결시 반드시 하트비트를 해줘야 한다.

   
    /// <summary>
    /// The method body is empty, so receiving the acknowledgement changes nothing.
    /// </summary>
    public void ON_PACKET_CG_SYSTEM_HEART_BEAT_ACK(byte[] i_packet)
    {
    }
    #endregion

    #region ON_PACKET_CG_SYSTEM_DRILLTICKET_REFUSE_UPDATE_ACK
    public void ON_PACKET_CG_SYSTEM_DRILLTICKET_REFUSE_UPDATE_ACK(byte[] i_packet)
    {
        // Two ranking board views can show the player's row: the MyScroeBoard object itself and a
        // child of the ranking list parent with the same name. Both are updated below, and each
        // may be missing.
        DRShowMainRankList mScroeBoard = DRMainUIStateMgr.instance.BLD_Ranking.GetComponent<DRClickRanking>().MyScroeBoard.GetComponent<DRShowMainRankList>();

        Transform temptTransform = null;

        temptTransform = DRMainUIStateMgr.instance.BLD_Ranking.GetComponent<DRClickRanking>().Base_Ranking_Parent.transform.FindChild(DRMainUIStateMgr.instance.BLD_Ranking.GetComponent<DRClickRanking>().MyScroeBoard.name);
        
        DRShowMainRankList tempScroeBoard = null;

        if (temptTransform != null)
        {
            tempScroeBoard = temptTransform.GetComponent<DRShowMainRankList>();
        }

        // The refusal flag is read back from CurSendData, the last request sent, because the
        // acknowledgement bytes in i_packet are not used.
        PACKET_CG_SYSTEM_DRILLTICKET_REFUSE_UPDATE_SYN _Temp = Encrypter.Deserialize<PACKET_CG_SYSTEM_DRILLTICKET_REFUSE_UPDATE_SYN>(CurSendData);
        // A flag of 0 shows only the player's "on" sprite. Any other value shows the friend "off"
        // sprite with its collider turned on so it can be clicked, and hides the rest.
        if (_Temp.m_IsRefuse == 0)
        {
            if (mScroeBoard != null)
            {
                mScroeBoard.Potal_Friend_Sprite_Done.SetActive(false);
                mScroeBoard.Potal_Friend_Sprite_off.SetActive(false);
                mScroeBoard.Potal_Friend_Sprite_Send.SetActive(false);
                mScroeBoard.Potal_me_Sprite_time.SetActive(false);
                mScroeBoard.Potal_me_Sprite_on.SetActive(true);
            }
            if (tempScroeBoard != null)
            {
                tempScroeBoard.Potal_Friend_Sprite_Done.SetActive(false);
                tempScroeBoard.Potal_Friend_Sprite_off.SetActive(false);
                tempScroeBoard.Potal_Friend_Sprite_Send.SetActive(false);
                tempScroeBoard.Potal_me_Sprite_time.SetActive(false);
                tempScroeBoard.Potal_me_Sprite_on.SetActive(true);
            }
        }
        else
        {
            if (mScroeBoard != null)
            {
                mScroeBoard.Potal_Friend_Sprite_Done.SetActive(false);
                mScroeBoard.Potal_Friend_Sprite_off.SetActive(true);
                mScroeBoard.Potal_Friend_Sprite_off.collider.enabled = true;

                mScroeBoard.Potal_Friend_Sprite_Send.SetActive(false);
                mScroeBoard.Potal_me_Sprite_time.SetActive(false);
                mScroeBoard.Potal_me_Sprite_on.SetActive(false);
            }
            if (tempScroeBoard != null)
            {
                tempScroeBoard.Potal_Friend_Sprite_Done.SetActive(false);
                tempScroeBoard.Potal_Friend_Sprite_off.SetActive(true);
                tempScroeBoard.Potal_Friend_Sprite_off.collider.enabled = true;

                tempScroeBoard.Potal_Friend_Sprite_Send.SetActive(false);
                tempScroeBoard.Potal_me_Sprite_time.SetActive(false);
                tempScroeBoard.Potal_me_Sprite_on.SetActive(false);
            }
        }
        // The stored refusal state is toggled after both board views have been updated.
        DRDataStorageMgr.instance.Change_RefuseState();

    }
    #endregion

  
}
