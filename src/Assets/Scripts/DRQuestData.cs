/*
 * Keeps the player's achievement, daily and event quests, updates their progress counters from
 * game and account state, and decides which ones can pay out a reward. Login packets are stored
 * through the SetPacketData overloads, and ConvertPacketDataToQuestData turns them into three
 * index-keyed dictionaries of QuestInfo, each linked to its table row. QuestUpdate sends a
 * QuestFuncType to every matching quest through FindCheckFunction, whose Check methods raise or
 * overwrite QuestCount and often copy it to PlayerPrefs. QuestDataRefresh and GetCompleteQuest
 * then set RewardGet from QuestCount, the table goal and QuestState. Achievement quests advance
 * within a table group through GetQuestAcceptArray, AchivementQuestCheckAccept and
 * NextAchievementQuestAccept.
 */
using Common.Packet;
using System.Collections.Generic;
using UnityEngine;

public class DRQuestData
{
    /// <summary>
    /// Refilled in place by each GetCompleteQuest call, so a list reference a caller keeps will
    /// change on the next call.
    /// </summary>
    public List<QuestInfo> QuestCompleteList;
    /// <summary>
    /// Each of these three maps holds quest index to its live QuestInfo.
    /// ConvertPacketDataToQuestData builds them and ClearData sets them back to null. Achievement
    /// entries are removed and added again under a new key when a quest advances within its group.
    /// </summary>
    public Dictionary<int, QuestInfo> AchievementQuestDictionary;
    public Dictionary<int, QuestInfo> DailyQuestDictionary;
    public Dictionary<int, QuestInfo> EventQuestDictionary;

    /// <summary>
    /// Copied from DRGameMgr whenever QuestFind or the achievement accept methods run. They are not
    /// loaded on their own, so they stay null until one of those methods has run.
    /// </summary>
    public Dictionary<int, DRQuestInfoData> QuestAchievementTable;
    public Dictionary<int, DRQuestInfoData> QuestDailyTable;
    public Dictionary<int, DRQuestInfoData> EventDailyTable;

    /// <summary>
    /// Raw login packets, kept only from SetPacketData until ConvertPacketDataToQuestData reads
    /// them and sets them back to null.
    /// </summary>
    CS_QUEST_INFO[] LoginAchievementQuestInfo;
    CS_QUEST_DAILY_INFO[] LoginDailyQuestInfo;
    CS_QUEST_EVENT_INFO[] LoginEventQuestInfo;

    /// <summary>
    /// Achievement table indices chosen by GetQuestAcceptArray. They wait here until
    /// AchivementQuestCheckAccept turns them into quests and clears the list.
    /// </summary>
    List<int> questAcceptList;

    public DRQuestData()
    {

    }

    /// <summary>
    /// Drops all three quest dictionaries. Until ConvertPacketDataToQuestData or the accept methods
    /// rebuild them, QuestUpdate does nothing and CheckHaveCompleteQuest returns false. The login
    /// arrays and questAcceptList are left as they are.
    /// </summary>
    public void ClearData()
    {
        if (AchievementQuestDictionary != null)
        {
            AchievementQuestDictionary.Clear();
            AchievementQuestDictionary = null;
        }

        if (DailyQuestDictionary != null)
        {
            DailyQuestDictionary.Clear();
            DailyQuestDictionary = null;
        }

        if (EventQuestDictionary != null)
        {
            EventQuestDictionary.Clear();
            EventQuestDictionary = null;
        }
    }

    /// <summary>
    /// Recomputes RewardGet for every tracked quest without changing any counter. It runs after
    /// each accept step so that quests with a new index or state show the right reward flag.
    /// </summary>
    public void QuestDataRefresh()
    {
        QuestDataDictionaryRefresh(AchievementQuestDictionary);
        QuestDataDictionaryRefresh(DailyQuestDictionary);
        QuestDataDictionaryRefresh(EventQuestDictionary);
    }

    /// <summary>
    /// Sets RewardGet by the same rules CheckCompleteQuest uses, but builds no list. It does
    /// nothing for a null dictionary, so it is safe to call before login data has been converted.
    /// </summary>
    void QuestDataDictionaryRefresh(Dictionary<int, QuestInfo> dic)
    {
        if (dic == null)
            return;

        foreach (QuestInfo info in dic.Values)
        {
            // 3000 is the same value as QuestFuncType.InGameGold. For these types the goal is
            // Func_Count. For example, Func_Count 500 with QuestCount 620 and QuestState 0 gives
            // true, and QuestState 1 gives false.
            if (info.TableData.Func_Type_V1 == (int)QuestFuncType.InGameDepth ||
                info.TableData.Func_Type_V1 == (int)QuestFuncType.InGameScore ||
                info.TableData.Func_Type_V1 == 3000)
            {
                if (info.TableData.Func_Count <= info.QuestCount && info.QuestState == 0)
                {
                    info.RewardGet = true;
                }
                else
                    info.RewardGet = false;
            }
            else if (info.TableData.Func_Type_V1 == 1001 ||
                info.TableData.Func_Type_V1 == 1701 ||
                info.TableData.Func_Type_V1 == 1801 ||
                info.TableData.Func_Type_V1 == 2101)
            {
                // 1001, 1701, 1801 and 2101 are the enum values of InGameMineral,
                // InGameKillMonster, InGameTile and InGameCharacterStateChange plus one. For these
                // once-check variants a single count of at least 1 is enough, whatever Func_Count
                // holds.
                if (info.QuestCount >= 1 && info.QuestState == 0)
                {
                    info.RewardGet = true;
                }
                else
                    info.RewardGet = false;
            }
            else
            {
                // Every other type uses the Func_Count goal. The rule is the same as in the first
                // branch, so moving a type between these two branches changes nothing.
                if (info.TableData.Func_Count <= info.QuestCount && info.QuestState == 0)
                {
                    info.RewardGet = true;
                }
                else
                    info.RewardGet = false;
            }
        }
    }

    /// <summary>
    /// Passes one kind of game event to every quest whose Func_Type_V1 equals the type (cumulative)
    /// or the type plus one (once-check). It returns at once if any of the three dictionaries is
    /// null, so all three must exist before any quest is counted.
    /// </summary>
    public void QuestUpdate(QuestFuncType type)
    {
        if (AchievementQuestDictionary == null)
            return;

        if (DailyQuestDictionary == null)
            return;

        if (EventQuestDictionary == null)
            return;

        // For example, with type InGameDepth (1100), a quest with Func_Type_V1 1100 adds the whole
        // depth, while one with 1101 only counts a run that reached its Func_Type_V2 threshold.
        foreach (QuestInfo info in AchievementQuestDictionary.Values)
        {
            if (info.TableData.Func_Type_V1 == (int)type)
            {
                FindCheckFunction(type, info, false);
            }
            else if (info.TableData.Func_Type_V1 == (int)type + 1)
                FindCheckFunction(type, info,true);
        }

        
        foreach (QuestInfo info in DailyQuestDictionary.Values)
        {
            if (info.TableData.Func_Type_V1 == (int)type)
            {
                FindCheckFunction(type, info,false); 
            }
            else if (info.TableData.Func_Type_V1 == (int)type + 1)
                FindCheckFunction(type, info,true);
        }

        // Event quests also need EquipCheck to pass, so they only make progress while the equipped
        // character and pet meet the row's char_condition and pet_condition.
        foreach (QuestInfo info in EventQuestDictionary.Values)
        {
            if (info.TableData.Func_Type_V1 == (int)type && EquipCheck(info.TableData.char_condition,info.TableData.pet_condition))
            {
                FindCheckFunction(type, info,false);
            }
            else if (info.TableData.Func_Type_V1 == (int)type + 1 && EquipCheck(info.TableData.char_condition, info.TableData.pet_condition))
                FindCheckFunction(type, info,true);
        }
    }

    /// <summary>
    /// Returns true only when both conditions hold. An index of 0 means that side has no condition.
    /// Otherwise the required table row and the currently equipped row must both be found in
    /// DRGameMgr's tables.
    /// </summary>
    public bool EquipCheck(int CharacterIndex, int PetIndex)
    {
        bool equipOk = false;
        bool equipOkPet = false;

        DRCharacterData chra = null;
        DRCharacterData carra = null;

        DRPetData petData = null;
        DRPetData petEquip = null;

        // ContainsKey before TryGetValue leaves the variables null when a key is missing, which
        // makes that side fail unless its index is 0.
        if (DRGameMgr.instance.characterTableData.ContainsKey(CharacterIndex))
            DRGameMgr.instance.characterTableData.TryGetValue(CharacterIndex, out chra);

        if (DRGameMgr.instance.characterTableData.ContainsKey(DRDataStorageMgr.instance.GetEquipItemInfo().m_iCharIndex))
            DRGameMgr.instance.characterTableData.TryGetValue(DRDataStorageMgr.instance.GetEquipItemInfo().m_iCharIndex, out carra);

        if (DRGameMgr.instance.petTableData.ContainsKey(PetIndex))
            DRGameMgr.instance.petTableData.TryGetValue(PetIndex, out petData);

        if (DRGameMgr.instance.petTableData.ContainsKey(DRDataStorageMgr.instance.GetEquipItemInfo().m_iPetIndex))
            DRGameMgr.instance.petTableData.TryGetValue(DRDataStorageMgr.instance.GetEquipItemInfo().m_iPetIndex, out petEquip);

        // Because && binds tighter than ||, this reads as index 0, or both rows found with equal
        // Type. So any character of the same Type passes, not only the exact index.
        if (CharacterIndex == 0 || chra != null && carra != null && chra.Type == carra.Type)
            equipOk = true;
        // Pets must match exactly on pet_index, unlike characters, which only need the same Type.
        if (PetIndex == 0 || petData != null && petEquip != null && petData.pet_index == petEquip.pet_index)
            equipOkPet = true;

        if (equipOk && equipOkPet)
            return true;



        return false;
    }

    /// <summary>
    /// Sends the quest to the Check method for its type and passes the once-check flag along. A
    /// type without a case here leaves the quest unchanged.
    /// </summary>
    public void FindCheckFunction(QuestFuncType type, QuestInfo info,bool onceCheck)
    {
        switch (type)
        {
            case QuestFuncType.HaveCharacterCount:
                CheckHaveCharcter(info, onceCheck);
                break;
            case QuestFuncType.HavePetCount:
                CheckHavePet(info, onceCheck);
                break;
            case QuestFuncType.AccountLevel:
                CheckAccountLevel(info, onceCheck);
                break;
            case QuestFuncType.AbilityHPLevel:
                CheckAbilityHP(info, onceCheck);
                break;
            case QuestFuncType.AbilityOxygenLevel:
                CheckAbilityOxygen(info, onceCheck);
                break;
            case QuestFuncType.AbilityDrillLevel:
                CheckAbilityDrill(info, onceCheck);
                break;
            case QuestFuncType.HaveRelicPointCount:
                CheckHaveRelicPoint(info, onceCheck);
                break;
            case QuestFuncType.HaveRelicCount:
                CheckHaveRelic(info, onceCheck);
                break;
            case QuestFuncType.HaveGoldCount:
                CheckHaveGold(info, onceCheck);
                break;

            case QuestFuncType.InGameMineral:
                CheckMineral(info, onceCheck);
                break;
            case QuestFuncType.InGameDepth:
                CheckDepth(info, onceCheck);
                break;
            case QuestFuncType.InGameScore:
                CheckScore(info, onceCheck);
                break;
            case QuestFuncType.InGameRelicPoint:
                CheckRelicPoint(info, onceCheck);
                break;
            case QuestFuncType.InGameFeverPlay:
                CheckFeverCount(info, onceCheck);
                break;
            case QuestFuncType.InGameOxygenPoint:
                CheckOxygenPointCount(info, onceCheck);
                break;
            case QuestFuncType.InGameKillMonster:
                CheckKillMonsterCount(info, onceCheck);
                break;
            case QuestFuncType.InGameTile:
                CheckTile(info, onceCheck);
                break;
            case QuestFuncType.InGameAvatarBreak:
                CheckAvatarBreak(info, onceCheck);
                break;
            case QuestFuncType.InGameRandomBox:
                CheckRandomBoxCount(info, onceCheck);
                break;
            case QuestFuncType.InGameCharacterStateChange:
                CheckCharacterStateChangeCount(info, onceCheck);
                break;
            //인게임 체크

            case QuestFuncType.NewHighScoreRecord:
                CheckNewHighScore(info, onceCheck);
                break;
            case QuestFuncType.InGamePlayCount:
                CheckGamePlay(info, onceCheck);
                break;
            case QuestFuncType.BuyBoosterItem:
                CheckBuyItem(info, onceCheck);
                break;
            case QuestFuncType.BuyBoosterEffectItem:
                CheckBuyBoosterItem(info, onceCheck);
                break;
            case QuestFuncType.BuyCharacter:
                CheckBuyCharacter(info, onceCheck);
                break;
            case QuestFuncType.BuyPet:
                CheckBuyPet(info, onceCheck);
                break;
            case QuestFuncType.IdentifyRelic:
                CheckIdentifyRelic(info, onceCheck);
                break;
            case QuestFuncType.InGameGold:            
                CheckGamePlayGold(info, onceCheck);
                break;
        }
    }

    /// <summary>
    /// Adds this run's character state-change counts to QuestCount but does not write them to
    /// PlayerPrefs. A null state dictionary leaves the quest unchanged.
    /// </summary>
    void CheckCharacterStateChangeCount(QuestInfo info,bool OnceCheck)
    {
        Dictionary<int, int> charDic = DRDataStorageMgr.instance.GetCurCharacterState();
        if (charDic == null)
            return;

        // Func_Type_V2 of 0 means every key counts. For example, values {3, 4} add up to 7.
        if (info.TableData.Func_Type_V2 == 0)
        {
            int tCnt = 0;
            foreach (int key in charDic.Keys)
            {
                int getValue = 0;
                charDic.TryGetValue(key, out getValue);
                tCnt += getValue;
            }
            // In once mode the whole total is added only when it reaches Func_Count. With
            // Func_Count 5, a total of 7 adds 7 and a total of 4 adds nothing.
            if (OnceCheck)
            {
                if (info.TableData.Func_Count <= tCnt)
                {
                    info.QuestCount += tCnt;
                }
            }
            else
                info.QuestCount += tCnt;
        }
        else
        {
            // A nonzero Func_Type_V2 picks a single key. If that key is absent, tCnt stays 0 and
            // nothing is added.
            int tCnt = 0;
            foreach (int key in charDic.Keys)
            {
                if (info.TableData.Func_Type_V2 == key)
                {
                    charDic.TryGetValue(key, out tCnt);
                    break;
                }
            }
            if (OnceCheck)
            {
                if (info.TableData.Func_Count <= tCnt)
                {
                    info.QuestCount += tCnt;
                }
            }

            else
                info.QuestCount += tCnt;
        }
    }

    /// <summary>
    /// Once mode adds 1 when the run's box count reaches Func_Type_V2, while cumulative mode adds
    /// the full count. Nothing is saved to PlayerPrefs here.
    /// </summary>
    void CheckRandomBoxCount(QuestInfo info, bool OnceCheck)
    {
        if (OnceCheck)
        {
            if (DRDataStorageMgr.instance.GetCurRndBox() >= info.TableData.Func_Type_V2)
            {
                info.QuestCount++;
            }
        }
        else
            info.QuestCount += DRDataStorageMgr.instance.GetCurRndBox();
    }

    
    /// <summary>
    /// Same sum-or-single-key logic as the other dictionary counters, applied to this run's kills
    /// per monster key. The new QuestCount is then saved under both the normal and the daily count
    /// keys.
    /// </summary>
    void CheckKillMonsterCount(QuestInfo info, bool OnceCheck)
    {
        Dictionary<int, int> killMonsterDic = DRDataStorageMgr.instance.GetCurKillMonster();
        if (killMonsterDic == null)
            return;

        //전체 성공체크
        if (info.TableData.Func_Type_V2 == 0)
        {
            int mosterCount = 0;
            foreach (int key in killMonsterDic.Keys)
            {
                int getValue = 0;
                killMonsterDic.TryGetValue(key, out getValue);
                mosterCount += getValue;
            }
            if (OnceCheck)
            {
                if (info.TableData.Func_Count <= mosterCount)
                {
                    info.QuestCount += mosterCount;
                }
            }
            else
                info.QuestCount += mosterCount;
        }
        else
        {
            // Only the entry whose key equals Func_Type_V2 counts. If no key matches, monsterCount
            // stays 0.
            int monsterCount = 0;
            foreach (int key in killMonsterDic.Keys)
            {
                if (info.TableData.Func_Type_V2 == key)
                {
                    Debug.Log("info.TableData.Func_Type_V2" + info.TableData.Func_Type_V2);
                    killMonsterDic.TryGetValue(key, out monsterCount);
                    break;
                }
            }
            if (OnceCheck)
            {
                Debug.Log("monsterCount" + monsterCount);
                Debug.Log("info.TableData.Func_Count " + info.TableData.Func_Count);
                if (info.TableData.Func_Count <= monsterCount)
                {
                    info.QuestCount += monsterCount;
                }
            }
            else
                info.QuestCount += monsterCount;
        }

        // Both saves run even for achievement and event quests, so each index gets a CurCount and
        // a CurCountDaily key.
        DRDataStorageMgr.instance.questData.SetCurCountSave(info.Index, info.QuestCount);
        DRDataStorageMgr.instance.questData.SetCurCountSaveDaily(info.Index, info.QuestCount);
    }

    /// <summary>
    /// Once mode adds 1 if the run's oxygen points reach Func_Type_V2, and cumulative mode adds the
    /// full amount. The result goes to both save keys.
    /// </summary>
    void CheckOxygenPointCount(QuestInfo info, bool OnceCheck)
    {
        
        if (OnceCheck)
        {
            if (DRDataStorageMgr.instance.GetCurGetOxygenPoint() >= info.TableData.Func_Type_V2)
            {
                info.QuestCount++;
            }
        }
        else
            info.QuestCount += DRDataStorageMgr.instance.GetCurGetOxygenPoint();

        DRDataStorageMgr.instance.questData.SetCurCountSave(info.Index, info.QuestCount);
        DRDataStorageMgr.instance.questData.SetCurCountSaveDaily(info.Index, info.QuestCount);
    }

    /// <summary>
    /// Same threshold-or-add pattern as CheckOxygenPointCount, applied to this run's fever plays.
    /// </summary>
    void CheckFeverCount(QuestInfo info,bool OnceCheck)
    {
        if (OnceCheck)
        {
            if (DRDataStorageMgr.instance.GetCurPlayFever() >= info.TableData.Func_Type_V2)
            {
                info.QuestCount++;
            }
        }
        else
            info.QuestCount += DRDataStorageMgr.instance.GetCurPlayFever();

        DRDataStorageMgr.instance.questData.SetCurCountSave(info.Index, info.QuestCount);
        DRDataStorageMgr.instance.questData.SetCurCountSaveDaily(info.Index, info.QuestCount);
    }

    /// <summary>
    /// Adds one whenever OnlyCompareHighScore reports true. OnceCheck is ignored, and only the
    /// non-daily count key is written.
    /// </summary>
    void CheckNewHighScore(QuestInfo info, bool OnceCheck)
    {
        if(DRDataStorageMgr.instance.OnlyCompareHighScore())
        {
            info.QuestCount++;
            DRDataStorageMgr.instance.questData.SetCurCountSave(info.Index, info.QuestCount);
        }
    }
    
    /// <summary>
    /// One call means one event, so QuestCount goes up by exactly one. The following purchase and
    /// identify checks work the same way, all without a daily save.
    /// </summary>
    void CheckGamePlay(QuestInfo info,bool OnceCheck)
    {
        info.QuestCount++;
        DRDataStorageMgr.instance.questData.SetCurCountSave(info.Index, info.QuestCount);
    }
    void CheckIdentifyRelic(QuestInfo info, bool OnceCheck)
    {
        info.QuestCount++;
        DRDataStorageMgr.instance.questData.SetCurCountSave(info.Index, info.QuestCount);
    }
    void CheckBuyPet(QuestInfo info, bool OnceCheck)
    {
        info.QuestCount++;
        DRDataStorageMgr.instance.questData.SetCurCountSave(info.Index, info.QuestCount);
    }
    void CheckBuyCharacter(QuestInfo info, bool OnceCheck)
    {
        info.QuestCount++;
        DRDataStorageMgr.instance.questData.SetCurCountSave(info.Index, info.QuestCount);
    }
    void CheckBuyBoosterItem(QuestInfo info, bool OnceCheck)
    {
        info.QuestCount++;
        DRDataStorageMgr.instance.questData.SetCurCountSave(info.Index, info.QuestCount);
    }
    void CheckBuyItem(QuestInfo info, bool OnceCheck)
    {
        info.QuestCount++;
        DRDataStorageMgr.instance.questData.SetCurCountSave(info.Index, info.QuestCount);
    }

    /// <summary>
    /// For example, with Func_Type_V2 1000 and 1500 gold, once mode adds 1, and cumulative mode
    /// adds 1500 to QuestCount.
    /// </summary>
    void CheckGamePlayGold(QuestInfo info, bool OnceCheck)
    {
        int CurrentGold = DRDataStorageMgr.instance.GetInGameFinalGold();
        Debug.Log("CheckGamePlayGold===========CurrentGold========" + CurrentGold);
        if (OnceCheck)
        {
            if (info.TableData.Func_Type_V2 <= CurrentGold)
            {
                info.QuestCount ++;
            }
        }
        else
            info.QuestCount += CurrentGold;

        DRDataStorageMgr.instance.questData.SetCurCountSave(info.Index, info.QuestCount);
        DRDataStorageMgr.instance.questData.SetCurCountSaveDaily(info.Index, info.QuestCount);
    }

    /// <summary>
    /// The have-style checks overwrite QuestCount with a current account total instead of adding to
    /// it, and they save nothing. Missing member data leaves the old count in place.
    /// </summary>
    void CheckHaveCharcter(QuestInfo info, bool OnceCheck)
    {
        if (DRDataStorageMgr.instance.GetMemberItemInfo() == null ||
           DRDataStorageMgr.instance.GetMemberItemInfo().m_CharItems == null)
            return;

        info.QuestCount = DRDataStorageMgr.instance.GetMemberItemInfo().m_CharItems.Length;
    }
    void CheckHavePet(QuestInfo info, bool OnceCheck)
    {
        if (DRDataStorageMgr.instance.GetMemberItemInfo() == null ||
            DRDataStorageMgr.instance.GetMemberItemInfo().m_PetItems == null)
            return;

        info.QuestCount = DRDataStorageMgr.instance.GetMemberItemInfo().m_PetItems.Length;
    }
    /// <summary>
    /// Copies the account level straight into QuestCount. The ability, relic point and gold checks
    /// below copy their own member fields the same way.
    /// </summary>
    void CheckAccountLevel(QuestInfo info, bool OnceCheck)
    {
        if (DRDataStorageMgr.instance.GetMemberInfo() == null)
            return;
        info.QuestCount = DRDataStorageMgr.instance.GetMemberInfo().m_UserLevel;
    }

    void CheckAbilityHP(QuestInfo info, bool OnceCheck)
    {
        if (DRDataStorageMgr.instance.GetMemberInfo() == null)
            return;

        info.QuestCount = DRDataStorageMgr.instance.GetMemberInfo().m_iHPLevel;
    }

    void CheckAbilityOxygen(QuestInfo info, bool OnceCheck)
    {
        if (DRDataStorageMgr.instance.GetMemberInfo() == null)
            return;
        info.QuestCount = DRDataStorageMgr.instance.GetMemberInfo().m_iOxyLevel;
    }

    void CheckAbilityDrill(QuestInfo info, bool OnceCheck)
    {
        if (DRDataStorageMgr.instance.GetMemberInfo() == null)
            return;
        info.QuestCount = DRDataStorageMgr.instance.GetMemberInfo().m_iDrillLevel;
    }

    void CheckHaveRelicPoint(QuestInfo info, bool OnceCheck)
    {
        if (DRDataStorageMgr.instance.GetMemberInfo() == null)
            return;
        info.QuestCount = DRDataStorageMgr.instance.GetMemberInfo().m_iRelicPoint;
    }

    void CheckHaveRelic(QuestInfo info, bool OnceCheck)
    {
        if (DRDataStorageMgr.instance.GetMemberItemInfo() == null ||
            DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems == null)
            return;
        info.QuestCount = DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems.Length;
    }

    void CheckHaveGold(QuestInfo info, bool OnceCheck)
    {
        if (DRDataStorageMgr.instance.GetMemberInfo() == null)
            return;
        info.QuestCount = DRDataStorageMgr.instance.GetMemberInfo().m_iGOLD;
    }


    /// <summary>
    /// Adds mined amounts from GetMineral. Func_Type_V2 of 0 sums every key, and any other value
    /// reads only that key. In once mode the total is added only when it reaches Func_Count.
    /// </summary>
    void CheckMineral(QuestInfo info, bool OnceCheck)
    {
        Dictionary<int, int> MineralDic = DRDataStorageMgr.instance.GetMineral();
        if (MineralDic == null)
            return;

        //전체 성공체크
        if (info.TableData.Func_Type_V2 == 0)
        {
            int mineralCount = 0;
            foreach (int key in MineralDic.Keys)
            {
                int getValue = 0;
                MineralDic.TryGetValue(key, out getValue);
                mineralCount += getValue;
            }
            if (OnceCheck)
            {
                if (info.TableData.Func_Count <= mineralCount)
                {
                    info.QuestCount += mineralCount;
                }
            }
            else
                info.QuestCount += mineralCount;
        }
        else
        {
            int mineralCount = 0;
            foreach (int key in MineralDic.Keys)
            {
                if (info.TableData.Func_Type_V2 == key)
                {
                    MineralDic.TryGetValue(key, out mineralCount);
                    break;
                }
            }
            if (OnceCheck)
            {
                if (info.TableData.Func_Count <= mineralCount)
                {
                    info.QuestCount += mineralCount;
                }
            }
            else
                info.QuestCount += mineralCount;
        }

        DRDataStorageMgr.instance.questData.SetCurCountSave(info.Index, info.QuestCount);
        DRDataStorageMgr.instance.questData.SetCurCountSaveDaily(info.Index, info.QuestCount);
    }
    /// <summary>
    /// Reads only key 1100 from the same GetMineral dictionary. The once-mode threshold here is
    /// Func_Type_V2, not Func_Count, and when it is met the whole point value is added instead of
    /// 1.
    /// </summary>
    void CheckRelicPoint(QuestInfo info,bool OnceCheck)
    {
        int relicPoint = 1100;
        Dictionary<int, int> pointDic = DRDataStorageMgr.instance.GetMineral();
        if (pointDic == null)
            return;

        int point = 0;
        foreach (int key in pointDic.Keys)
        {
            if (key == relicPoint)
            {
                int value = 0;
                pointDic.TryGetValue(key, out value);
                point += value;
            }
        }
        if (OnceCheck)
        {
            if (info.TableData.Func_Type_V2 <= point)
            {
                info.QuestCount += point;
            }
        }
        else
            info.QuestCount += point;

        DRDataStorageMgr.instance.questData.SetCurCountSaveDaily(info.Index, info.QuestCount);
        DRDataStorageMgr.instance.questData.SetCurCountSave(info.Index, info.QuestCount);
    }
    /// <summary>
    /// For example, with Func_Type_V2 300 and depth 420, once mode adds 1, and cumulative mode adds
    /// 420. The result goes to both save keys.
    /// </summary>
    void CheckDepth(QuestInfo info,bool OnceCheck)
    {
        int CurrentDepth = DRDataStorageMgr.instance.GetDepth();
        Debug.Log("CheckDepth====CurrentDepth=== " + CurrentDepth);
        if (OnceCheck)
        {
            if (info.TableData.Func_Type_V2 <= CurrentDepth)
            {
                info.QuestCount++;
            }
        }
        else
            info.QuestCount += CurrentDepth;

        DRDataStorageMgr.instance.questData.SetCurCountSaveDaily(info.Index, info.QuestCount);
        DRDataStorageMgr.instance.questData.SetCurCountSave(info.Index, info.QuestCount);
    }
    /// <summary>
    /// Same pattern as CheckDepth, applied to the run's score from GetCurScore.
    /// </summary>
    void CheckScore(QuestInfo info,bool OnceCheck)
    {
        int CurrentScore = DRDataStorageMgr.instance.GetCurScore();
        Debug.Log("CurrentScore " + CurrentScore);
        if (OnceCheck)
        {
            if (info.TableData.Func_Type_V2 <= CurrentScore)
            {
                info.QuestCount ++;
            }
        }
        else
            info.QuestCount += CurrentScore;

        Debug.Log(" info.QuestCount " + info.QuestCount);
        DRDataStorageMgr.instance.questData.SetCurCountSaveDaily(info.Index, info.QuestCount);
        DRDataStorageMgr.instance.questData.SetCurCountSave(info.Index, info.QuestCount);
    }

    /// <summary>
    /// Same sum-or-single-key logic as CheckMineral, applied to the GetStone dictionary, with
    /// Func_Count as the once-mode threshold.
    /// </summary>
    void CheckTile(QuestInfo info, bool OnceCheck)
    {
        Dictionary<int, int> TileDic = DRDataStorageMgr.instance.GetStone();
        if (TileDic == null)
            return;


        if (info.TableData.Func_Type_V2 == 0)
        {
            int tileCount = 0;
            foreach (int key in TileDic.Keys)
            {
                int getValue = 0;
                TileDic.TryGetValue(key, out getValue);
                tileCount += getValue;
            }

            if (OnceCheck)
            {
                if (info.TableData.Func_Count <= tileCount)
                {
                    info.QuestCount += tileCount;
                }
            }
            else
                info.QuestCount += tileCount;
        }
        else
        {
            int tileCount = 0;
            foreach (int key in TileDic.Keys)
            {
                if (info.TableData.Func_Type_V2 == key)
                {
                    TileDic.TryGetValue(key, out tileCount);
                    break;
                }
            }
            if (OnceCheck)
            {
                if (info.TableData.Func_Count <= tileCount)
                {
                    info.QuestCount += tileCount;
                }
            }
            else
                info.QuestCount += tileCount;
        }

        DRDataStorageMgr.instance.questData.SetCurCountSave(info.Index, info.QuestCount);
        DRDataStorageMgr.instance.questData.SetCurCountSaveDaily(info.Index, info.QuestCount);
    }

    /// <summary>
    /// Reads key 2106 from GetStone. It compares against Func_Type_V2 and, when the threshold is
    /// met, adds the full count. Only the non-daily count key is saved.
    /// </summary>
    void CheckAvatarBreak(QuestInfo info,bool OnceCheck)
    {
        int avaterNum = 2106;
        Dictionary<int, int> countDic = DRDataStorageMgr.instance.GetStone();
        if (countDic == null)
            return;

        int count = 0;
        foreach (int key in countDic.Keys)
        {
            // The loop stops when it finds the key. Because dictionary keys are unique, at most
            // one value is read into count.
            if (key == avaterNum)
            {
                DRDataStorageMgr.instance.GetStone().TryGetValue(key, out count);
            }
        }
        if (OnceCheck)
        {
            if (info.TableData.Func_Type_V2 <= count)
            {
                info.QuestCount += count;
            }
        }
        else
            info.QuestCount += count;

        DRDataStorageMgr.instance.questData.SetCurCountSave(info.Index, info.QuestCount);
    }



    //퀘스트 종류와 인덱스로 어떤 퀘스트인지 찾기
    DRQuestInfoData QuestFind(QuestKind questKind, int index)
    {
        // Takes fresh table references from DRGameMgr and then scans the chosen table's values one
        // by one for a row whose index field matches. It returns null for QuestKind.None or when
        // no row matches.
        QuestAchievementTable = DRGameMgr.instance.QuestAchievementTable;
        QuestDailyTable = DRGameMgr.instance.QuestDailyTable;
        EventDailyTable = DRGameMgr.instance.QuestEventTable;

        // The search scans values and compares each row's index field instead of looking up by
        // key, so it still finds a row whose dictionary key differs from its index.
        if (questKind == QuestKind.Achievement)
        {
            foreach (DRQuestInfoData info in QuestAchievementTable.Values)
            {
                if (info.index == index)
                    return info;
            }
        }
        if (questKind == QuestKind.Daily)
        {
            foreach (DRQuestInfoData info in QuestDailyTable.Values)
            {
                if (info.index == index)
                    return info;
            }
        }
        if (questKind == QuestKind.Event)
        {
            foreach (DRQuestInfoData info in EventDailyTable.Values)
            {
                if (info.index == index)
                    return info;
            }
        }
        // Callers store this null as TableData. Any later read of TableData on that quest will
        // then throw.
        return null;
    }

    public void QuestDataSetting()
    {
    }

    /// <summary>
    /// Needs all three dictionaries to exist. It returns true at the first quest that is still
    /// uncompleted and has RewardGet set, so it depends on a refresh having run after the last
    /// count change.
    /// </summary>
    public bool CheckHaveCompleteQuest()
    {
        if (AchievementQuestDictionary == null)
            return false;
        if (DailyQuestDictionary == null)
            return false;
        if (EventQuestDictionary == null)
            return false;

        foreach(QuestInfo info in AchievementQuestDictionary.Values)
        {
            if(info.QuestState == 0 && info.RewardGet)
            {
                return true;
            }
        }
        foreach(QuestInfo info in DailyQuestDictionary.Values)
        {
            if(info.QuestState == 0 && info.RewardGet)
            {
                return true;
            }
        }
        foreach(QuestInfo info in EventQuestDictionary.Values)
        {
            if(info.QuestState == 0 && info.RewardGet)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Creates the shared list on first use and empties it, then lets CheckCompleteQuest set
    /// RewardGet and collect every rewardable quest in achievement, daily, event order.
    /// </summary>
    public List<QuestInfo> GetCompleteQuest()
    {
        if (QuestCompleteList == null)
        {
            QuestCompleteList = new List<QuestInfo>();
        }
        QuestCompleteList.Clear();

        CheckCompleteQuest(AchievementQuestDictionary);
        CheckCompleteQuest(DailyQuestDictionary);
        CheckCompleteQuest(EventQuestDictionary);
        return QuestCompleteList;
    }

    /// <summary>
    /// Uses the same three branches as QuestDataDictionaryRefresh and also appends each quest whose
    /// RewardGet becomes true. Null dictionaries are skipped.
    /// </summary>
    void CheckCompleteQuest(Dictionary<int ,QuestInfo> dic)
    {
        if (dic == null)
            return;

        foreach (QuestInfo info in dic.Values)
        {
            if (info.TableData.Func_Type_V1 == (int)QuestFuncType.InGameDepth ||
                info.TableData.Func_Type_V1 == (int)QuestFuncType.InGameScore ||
                info.TableData.Func_Type_V1 == 3000)
            {
                if (info.TableData.Func_Count <= info.QuestCount && info.QuestState == 0)
                {
                    info.RewardGet = true;
                    QuestCompleteList.Add(info);
                }
                else
                    info.RewardGet = false;
            }
            else if (info.TableData.Func_Type_V1 == 1001 ||
                info.TableData.Func_Type_V1 == 1701 ||
                info.TableData.Func_Type_V1 == 1801 ||
                info.TableData.Func_Type_V1 == 2101)
            {
                if (info.QuestCount >= 1 && info.QuestState == 0)
                {
                    info.RewardGet = true;
                    QuestCompleteList.Add(info);
                }
                else
                    info.RewardGet = false;
            }
            else
            {
                if (info.TableData.Func_Count <= info.QuestCount && info.QuestState == 0)
                {
                    info.RewardGet = true;
                    QuestCompleteList.Add(info);
                }
                else
                    info.RewardGet = false;
            }
        }
    }

    /// <summary>
    /// A null array leaves any earlier stored packets in place. Otherwise the array replaces the
    /// stored achievement packets, which wait for ConvertPacketDataToQuestData.
    /// </summary>
    public void SetPacketData(CS_QUEST_INFO[] info = null)
    {
        if (info == null)
            return;

        LoginAchievementQuestInfo = info;

        for (int i = 0; i < LoginAchievementQuestInfo.Length; i++)
        {
        }
    }

    /// <summary>
    /// Dividing by ten drops the last digit, so for example 1362 and 1369 share one key. A result
    /// found in the list is then lowered by one, so 1362 becomes 136 and then 135, and ends up on
    /// the same key as 1350 to 1359.
    /// </summary>
    public void SetPacketDataSave(int m_iQuestIndex)
    {
        int saveIndex = m_iQuestIndex;
        saveIndex /= 10;

        // The same list and decrement appear in every non-daily PlayerPrefs method here. A change
        // must be made in all of them, or saves and loads will use different keys.
        if (saveIndex == 136 || saveIndex == 141 || saveIndex == 301 || saveIndex == 311 || saveIndex == 316 || saveIndex == 321
          || saveIndex == 326 || saveIndex == 331 || saveIndex == 336 || saveIndex == 341 || saveIndex == 346 || saveIndex == 351
          || saveIndex == 356 || saveIndex == 361 || saveIndex == 366 || saveIndex == 371 || saveIndex == 376 || saveIndex == 381)
        {
            saveIndex--;
        }

        // Stores the full quest index itself, so GetPacketDataLoad can return it.
        PlayerPrefs.SetInt("EventQuest" + saveIndex.ToString(), m_iQuestIndex);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Writes 0 under the EventQuestEndover key for the index's group. GetPacketDataLoadEnd uses
    /// this to tell apart an ended group from one that was never marked.
    /// </summary>
    public void SetPacketDataSaveEnd(int m_iQuestIndex)
    {
        int saveIndex = m_iQuestIndex;
        saveIndex /= 10;

        if (saveIndex == 136 || saveIndex == 141 || saveIndex == 301 || saveIndex == 311 || saveIndex == 316 || saveIndex == 321
          || saveIndex == 326 || saveIndex == 331 || saveIndex == 336 || saveIndex == 341 || saveIndex == 346 || saveIndex == 351
          || saveIndex == 356 || saveIndex == 361 || saveIndex == 366 || saveIndex == 371 || saveIndex == 376 || saveIndex == 381)
        {
            saveIndex--;
        }

        
        PlayerPrefs.SetInt("EventQuestEndover" + saveIndex.ToString(), 0);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Returns the stored quest index. If no value has been saved, it returns the index passed in.
    /// </summary>
    public int GetPacketDataLoad(int m_iQuestIndex)
    {
        int saveIndex = m_iQuestIndex;
        saveIndex /= 10;

        if (saveIndex == 136 || saveIndex == 141 || saveIndex == 301 || saveIndex == 311 || saveIndex == 316 || saveIndex == 321
          || saveIndex == 326 || saveIndex == 331 || saveIndex == 336 || saveIndex == 341 || saveIndex == 346 || saveIndex == 351
          || saveIndex == 356 || saveIndex == 361 || saveIndex == 366 || saveIndex == 371 || saveIndex == 376 || saveIndex == 381)
        {
            saveIndex--;
        }

        return PlayerPrefs.GetInt("EventQuest" + saveIndex.ToString(), m_iQuestIndex);
    }

    /// <summary>
    /// Returns 0 once SetPacketDataSaveEnd has run for the group. Otherwise it returns the quest
    /// index itself, so callers compare the result with 0.
    /// </summary>
    public int GetPacketDataLoadEnd(int m_iQuestIndex)
    {
        int saveIndex = m_iQuestIndex;
        saveIndex /= 10;

        if (saveIndex == 136 || saveIndex == 141 || saveIndex == 301 || saveIndex == 311 || saveIndex == 316 || saveIndex == 321
          || saveIndex == 326 || saveIndex == 331 || saveIndex == 336 || saveIndex == 341 || saveIndex == 346 || saveIndex == 351
          || saveIndex == 356 || saveIndex == 361 || saveIndex == 366 || saveIndex == 371 || saveIndex == 376 || saveIndex == 381)
        {
            saveIndex--;
        }

        // HasKey is checked first, so the default of 1 is never returned.
        if (PlayerPrefs.HasKey("EventQuestEndover" + saveIndex.ToString()))
        {
            return PlayerPrefs.GetInt("EventQuestEndover" + saveIndex.ToString(), 1);
        }
        else
        {
            return m_iQuestIndex;
        }
    }

    //퀘스트 하루가 지나면 Daily 날리기
    public void SetPacketDataSaveEndDailyDelete(int m_iQuestIndex)
    {
        // Clears the daily end mark for the group. Daily keys use only the plain division by ten,
        // without the list decrement.
        int saveIndex = m_iQuestIndex;
        saveIndex /= 10;

        if (PlayerPrefs.HasKey("DailyQuestEndover" + saveIndex.ToString()))
        {
            PlayerPrefs.DeleteKey("DailyQuestEndover" + saveIndex.ToString());
        }
    }

    /// <summary>
    /// Daily counterpart of SetPacketDataSaveEnd, keyed by the index divided by ten.
    /// </summary>
    public void SetPacketDataSaveEndDaily(int m_iQuestIndex)
    {
        int saveIndex = m_iQuestIndex;
        saveIndex /= 10;
        PlayerPrefs.SetInt("DailyQuestEndover" + saveIndex.ToString(), 0);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Like GetPacketDataLoadEnd, it returns 0 once the group is marked ended, and otherwise
    /// returns the quest index.
    /// </summary>
    public int GetPacketDataLoadEndDaily(int m_iQuestIndex)
    {
        int saveIndex = m_iQuestIndex;
        saveIndex /= 10;

        if (PlayerPrefs.HasKey("DailyQuestEndover" + saveIndex.ToString()))
        {
            return PlayerPrefs.GetInt("DailyQuestEndover" + saveIndex.ToString(), 1);
        }
        else
        {
            return m_iQuestIndex;
        }
    }

    /// <summary>
    /// Persists a progress count for the group. The Check methods call this right after they change
    /// QuestCount, so a restart can restore the value.
    /// </summary>
    public void SetCurCountSave(int m_iQuestIndex, int iCurCount)
    {
        int saveIndex = m_iQuestIndex;
        saveIndex /= 10;

        if (saveIndex == 136 || saveIndex == 141 || saveIndex == 301 || saveIndex == 311 || saveIndex == 316 || saveIndex == 321
          || saveIndex == 326 || saveIndex == 331 || saveIndex == 336 || saveIndex == 341 || saveIndex == 346 || saveIndex == 351
          || saveIndex == 356 || saveIndex == 361 || saveIndex == 366 || saveIndex == 371 || saveIndex == 376 || saveIndex == 381)
        {
            saveIndex--;
        }

        PlayerPrefs.SetInt("CurCount" + saveIndex.ToString(), iCurCount);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Returns 0 for a group that has never been saved.
    /// </summary>
    public int GetCurCountLoad(int m_iQuestIndex)
    {
        int saveIndex = m_iQuestIndex;
        saveIndex /= 10;

        if (saveIndex == 136 || saveIndex == 141 || saveIndex == 301 || saveIndex == 311 || saveIndex == 316 || saveIndex == 321
          || saveIndex == 326 || saveIndex == 331 || saveIndex == 336 || saveIndex == 341 || saveIndex == 346 || saveIndex == 351
          || saveIndex == 356 || saveIndex == 361 || saveIndex == 366 || saveIndex == 371 || saveIndex == 376 || saveIndex == 381)
        {
            saveIndex--;
        }

        return PlayerPrefs.GetInt("CurCount" + saveIndex.ToString(), 0);
    }
    /// <summary>
    /// Removes the daily count for the group so it starts again from zero. It only deletes and does
    /// not call PlayerPrefs.Save.
    /// </summary>
    public void SetCurCountSaveDailyDelete(int m_iQuestIndex)
    {
        int saveIndex = m_iQuestIndex;
        saveIndex /= 10;

        if (PlayerPrefs.HasKey("CurCountDaily" + saveIndex.ToString()))
        {
            PlayerPrefs.DeleteKey("CurCountDaily" + saveIndex.ToString());
        }
    }
    /// <summary>
    /// Keyed by the index divided by ten without the list decrement, so daily and non-daily counts
    /// of the same index can use different group numbers.
    /// </summary>
    public void SetCurCountSaveDaily(int m_iQuestIndex, int iCurCount)
    {
        int saveIndex = m_iQuestIndex;
        saveIndex /= 10;
        PlayerPrefs.SetInt("CurCountDaily" + saveIndex.ToString(), iCurCount);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Returns 0 when no daily count has been stored for the group.
    /// </summary>
    public int GetCurCountLoadDaily(int m_iQuestIndex)
    {
        int saveIndex = m_iQuestIndex;
        saveIndex /= 10;

        return PlayerPrefs.GetInt("CurCountDaily" + saveIndex.ToString(), 0);
    }

    /// <summary>
    /// A null array leaves any earlier daily packets in place.
    /// </summary>
    public void SetPacketData(CS_QUEST_DAILY_INFO[] info = null)
    {
        if (info == null)
            return;

        LoginDailyQuestInfo = info;
    }

    /// <summary>
    /// A null array leaves any earlier event packets in place.
    /// </summary>
    public void SetPacketData(CS_QUEST_EVENT_INFO[] info = null)
    {
        if (info == null)
            return;

        LoginEventQuestInfo = info;
    }

    //로그인에서 패킷정보를 클래스 형태로 변환
    public void ConvertPacketDataToQuestData()
    {
        // Needs the DRGameMgr quest tables to be loaded, because each QuestInfo gets its row from
        // QuestFind. Each dictionary is created lazily on the first packet of its kind.
        if (LoginAchievementQuestInfo != null)
        {
            foreach (CS_QUEST_INFO packet in LoginAchievementQuestInfo)
            {
                if (AchievementQuestDictionary == null)
                {
                    AchievementQuestDictionary = new Dictionary<int, QuestInfo>();
                }
                // When a quest index repeats, the first packet wins and later ones are skipped,
                // which also keeps Add from throwing on a duplicate key.
                if (!AchievementQuestDictionary.ContainsKey(packet.m_iQuestIndex))
                {
                    QuestInfo info = new QuestInfo();
                    info.Index = packet.m_iQuestIndex;
                    info.QuestCount = packet.m_iCurCount;
                    info.QuestState = packet.m_bIsComplete;
                    // This is null if the index is missing from the achievement table, and later
                    // code that reads TableData will then fail.
                    info.TableData = QuestFind(QuestKind.Achievement, info.Index);
                    AchievementQuestDictionary.Add(info.Index, info);
                }
            }
        }
        if (LoginDailyQuestInfo != null)
        {
            foreach (CS_QUEST_DAILY_INFO packet in LoginDailyQuestInfo)
            {
                if (DailyQuestDictionary == null)
                {
                    DailyQuestDictionary = new Dictionary<int, QuestInfo>();
                }

                if (!DailyQuestDictionary.ContainsKey(packet.m_iQuestIndex))
                {
                    QuestInfo info = new QuestInfo();
                    info.Index = packet.m_iQuestIndex;
                    info.QuestCount = packet.m_iCurCount;
                    info.QuestState = packet.m_bIsComplete;
                    info.TableData = QuestFind(QuestKind.Daily, info.Index);

                    // Only daily quests carry a slot number.
                    info.DailyQuestSlot = packet.m_bySlotNo;

                    DailyQuestDictionary.Add(info.Index, info);
                }

            }
        }
        if (LoginEventQuestInfo != null)
        {
            foreach (CS_QUEST_EVENT_INFO packet in LoginEventQuestInfo)
            {
                if (EventQuestDictionary == null)
                {
                    EventQuestDictionary = new Dictionary<int, QuestInfo>();
                }

                if (!EventQuestDictionary.ContainsKey(packet.m_iQuestIndex))
                {
                    QuestInfo info = new QuestInfo();
                    info.Index = packet.m_iQuestIndex;
                    info.QuestCount = packet.m_iCurCount;
                    info.QuestState = packet.m_bIsComplete;
                    info.TableData = QuestFind(QuestKind.Event, info.Index);

                    // Only event quests carry start and end times.
                    info.Start_Day = packet.m_QuestStartTime;
                    info.End_Day = packet.m_QuestEndTime;

                    EventQuestDictionary.Add(info.Index, info);
                }
            }
        }
        // Daily and event dictionaries always exist after conversion, even with no packets. The
        // achievement dictionary exists only if achievement packets arrived or an accept method
        // creates it.
        if (DailyQuestDictionary == null)
        {
            DailyQuestDictionary = new Dictionary<int, QuestInfo>();
        }
        if (EventQuestDictionary == null)
        {
            EventQuestDictionary = new Dictionary<int, QuestInfo>();
        }

        // The stored packets are dropped, so a second call finds nothing and does not add them
        // again.
        LoginAchievementQuestInfo = null;
        LoginDailyQuestInfo = null;
        LoginEventQuestInfo = null;
    }

    /// <summary>
    /// Turns the indices picked by GetQuestAcceptArray into tracked achievement quests, then
    /// refreshes reward flags and empties the list. GetQuestAcceptArray must run first, or there is
    /// nothing to accept.
    /// </summary>
    public void AchivementQuestCheckAccept()
    {
        QuestAchievementTable = DRGameMgr.instance.QuestAchievementTable;
        if (AchievementQuestDictionary == null)
        {
            AchievementQuestDictionary = new Dictionary<int, QuestInfo>();
        }
        if(questAcceptList == null)
        {
            questAcceptList = new List<int>();
        }
        foreach(int index in questAcceptList)
        {
            bool Exist = false;
            
            DRQuestInfoData table = null;
            QuestInfo info = null;
    

            // Indices that are not in the table are skipped without any message.
            if(QuestAchievementTable.ContainsKey(index))
            {
                QuestAchievementTable.TryGetValue(index, out table);
                
                // An existing quest in the same group is moved to the new index. Its QuestCount is
                // kept and its state is reset to 0.
                foreach (QuestInfo questInfo in AchievementQuestDictionary.Values)
                {
                    if (questInfo.TableData.Group_index == table.Group_index)
                    {
                        info = questInfo;
                        AchievementQuestDictionary.Remove(info.Index);
                        info.Index = table.index;
                        info.QuestState = 0;
                        info.TableData = table;
                        AchievementQuestDictionary.Add(info.Index, info);
                        Exist = true;
                        // The loop must stop here, because it has just removed and added
                        // dictionary entries and the enumerator can no longer be used.
                        break;
                    }
                }
                // When no quest shares the group, a new one starts with a count of 0. Add throws
                // if the new index is already a key.
                if(!Exist)
                {
                    info = new QuestInfo();
                    info.Index = table.index;
                    info.QuestCount = 0;
                    info.QuestState = 0;
                    info.TableData = table;
                    AchievementQuestDictionary.Add(info.Index, info);
                }
            }
        }
        // The reward flags are refreshed before the list is cleared, so newly accepted quests
        // whose kept counts already meet the goal show as rewardable at once.
        QuestDataRefresh();
        questAcceptList.Clear();
    }

   
    /// <summary>
    /// Picks at most one achievement table row for each group that has no tracked quest yet. Only
    /// rows with no character or pet condition are picked. The chosen indices build up in
    /// questAcceptList, and a copy of that list is returned.
    /// </summary>
    public int[] GetQuestAcceptArray()
    {
        QuestAchievementTable = DRGameMgr.instance.QuestAchievementTable;
        if (AchievementQuestDictionary == null)
        {
            AchievementQuestDictionary = new Dictionary<int, QuestInfo>();
        }
     
        
        
        if(questAcceptList == null)
        {
            questAcceptList = new List<int>();
        }

        // The table is enumerated in its own order, so within an untracked group the first row met
        // is the one chosen.
        foreach (DRQuestInfoData table in QuestAchievementTable.Values)
        {
            bool Exist = false;
            foreach (QuestInfo info in AchievementQuestDictionary.Values)
            {
                // The questAcceptList.Contains check is only reached while the inner loop is
                // running, so with an empty dictionary it is not evaluated.
                if (info.TableData.Group_index == table.Group_index || questAcceptList.Contains(table.index))
                {
                    Exist = true;
                    break;
                }
            }

            if (!Exist)
            {
                bool caharterOk2 = false;
                // Rows with a char_condition or pet_condition are never accepted through this
                // path.
                if (table.char_condition == 0 && table.pet_condition == 0)
                {
                    DRQuestInfoData dataTable = null;
                    foreach (int index in questAcceptList)
                    {

                        // The listed indices came from this same table, so the lookup finds a row.
                        // The group test then stops a second row of the same group from being
                        // added.
                        QuestAchievementTable.TryGetValue(index, out dataTable);
                        
                        if (dataTable.Group_index == table.Group_index)
                        {
                            caharterOk2 = true;
                            break;
                        }
                    }
                    if(!caharterOk2)
                        questAcceptList.Add(table.index);
                }
            }
        }

        // ToArray returns a copy, so later changes to questAcceptList do not affect the array
        // returned here.
        return questAcceptList.ToArray();

    }


    /// <summary>
    /// Moves the tracked quest that shares NextQuestIndex's group to that index.
    /// AchievementQuestDictionary must not be null here, because the foreach below reads it
    /// directly.
    /// </summary>
    public void NextAchievementQuestAccept(int NextQuestIndex)
    {
        DRQuestInfoData table = null;
        QuestAchievementTable = DRGameMgr.instance.QuestAchievementTable;
        if (QuestAchievementTable.ContainsKey(NextQuestIndex))
        {
            QuestAchievementTable.TryGetValue(NextQuestIndex, out table);
        }
        QuestInfo info = null;
        // If several tracked quests share the group, the last match found wins. An unknown
        // NextQuestIndex leaves table null, so nothing matches.
        foreach (QuestInfo questInfo in AchievementQuestDictionary.Values)
        {
            if (table != null && questInfo.TableData.Group_index == table.Group_index)
            {
                AchievementQuestDictionary.TryGetValue(questInfo.TableData.index, out info);
            }
        }
        
        // Without a match the dictionary is left unchanged, but the refresh below still runs.
        if(info != null) 
        {
            AchievementQuestDictionary.Remove(info.Index);
            info.Index = table.index;
            info.QuestState = 0;
            // Quest_completeType 1 or 3 restarts progress at 0, and any other type keeps the
            // earlier count toward the new goal.
            if(table.Quest_completeType == 3 || table.Quest_completeType == 1)
                info.QuestCount = 0;
            info.RewardGet = false;
            info.TableData = table;
            AchievementQuestDictionary.Add(info.Index, info);
        }
        // Recomputes RewardGet for all quests, so a kept count that already meets the new goal is
        // rewardable at once.
        QuestDataRefresh();
    }

    /// <summary>
    /// The values are a hundred apart, so each type plus one can mark its once-check variant in
    /// Func_Type_V1, as QuestUpdate and the refresh branches expect.
    /// </summary>
    public enum QuestFuncType
    {
        None = 0,
        InGameMineral = 1000,
        InGameDepth = 1100,
        InGameScore = 1200,
        InGameRelicPoint = 1300,
        InGameFeverPlay = 1500,
        InGameOxygenPoint = 1600,
        InGameKillMonster = 1700,
        InGameTile = 1800,
        InGameAvatarBreak = 1900,
        InGameRandomBox = 2000,
        InGameCharacterStateChange = 2100,
        NewHighScoreRecord = 2300,
        InGamePlayCount = 2400,
        BuyBoosterItem = 2500,
        BuyBoosterEffectItem = 2600,
        BuyCharacter = 2700,
        BuyPet = 2800,
        IdentifyRelic = 2900,
        InGameGold = 3000,
        HaveCharacterCount = 5000,
        HavePetCount = 5100,
        AccountLevel = 5200,
        AbilityHPLevel = 5300,
        AbilityOxygenLevel = 5400,
        AbilityDrillLevel = 5500,
        HaveRelicPointCount = 5600,
        HaveRelicCount = 5700,
        HaveGoldCount = 5800,
    }

    /// <summary>
    /// Picks which DRGameMgr table QuestFind searches. None matches no table.
    /// </summary>
    public enum QuestKind
    {
        None = 0,
        Achievement = 1,
        Daily = 2,
        Event = 3,
    }

}
