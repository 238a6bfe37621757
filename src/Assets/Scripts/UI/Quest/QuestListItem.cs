/*
 * Fills one quest row of a list from a QuestInfo. DataSetting picks the type badge, the event
 * character and pet icons, the visual state, the names, the reward and the progress counts, and
 * keeps the info so Refresh can redraw the row later. The visual state goes through UIChange,
 * which toggles five child objects and records the state in CurrentQuestState. RewardSetting reads
 * its reward type and values from the stored info, so the info must be assigned before it runs. It
 * passes them to RewardNameSetting for the text and to RewatdSpriteSetting for the icon, once for
 * the normal panel and once for the reward-received panel. Names and icons come from the tables
 * held by DRGameMgr.instance.
 */
using UnityEngine;

public class QuestListItem : MonoBehaviour
{
    /// <summary>
    /// None has no case in UIChange, so passing it changes nothing, not even CurrentQuestState.
    /// </summary>
    public enum QuestState
    {
        None = 0,
        QuestInProgress,
        QuestRewrdGet,
        QuestDone,
    }

    public UILabel NameLabel;
    public UILabel SubNameLabel;
    public UILabel DetailCountLabel;
    public UILabel CurrentCountLabel;
    public UILabel TargetCountLabel;
    public UILabel RewardLabel;
    public UISprite RewardTypeDefaultImg;
    public UISprite RewardTypeBooster_RelicImg;
    public UISprite RewardTypeCharacterImg;

    public UILabel GetRewardStateLabel;
    public UISprite GetRewardStateDefaultImg;
    public UISprite GetRewardStateBooster_RelicImg;
    public UISprite GetRewardStateCharacterImg;

    public UISprite QuestTypeImg;
    public UILabel QuestTypeLabel;

    public GameObject Event_Quest_Char_PetObject;
    public UISprite Event_Quest_CharacterImg;
    public UISprite Event_Quest_petImg;

    public UIButtonMessage BtnMessage;
    public BoxCollider BtnCollider;
    public GameObject QuestInfoObject;
    public GameObject QuestNameObject;
    public GameObject QuestClearObject;
    public GameObject QuestInfoClearObject;
    public GameObject QuestDoneObject;

    /// <summary>
    /// Written only by UIChange, so it reflects the last state that DataSetting chose.
    /// </summary>
    public QuestState CurrentQuestState;
    /// <summary>
    /// DataSetting sets this before it calls RewardSetting, and both RewardSetting and Refresh read
    /// it.
    /// </summary>
    public QuestInfo thisObjectInfo;

    //퀘스트 정보 위치, 이미지 단위등
    public void DataSetting(QuestInfo info)
    {
        // A null info leaves the row exactly as it was, so Refresh on a row that was never filled
        // with non-null data does nothing.
        if (info == null)
        {
            return;
        }

        // Kinds "A" and "D" show the type icon and label, each with its own sprite and text, and
        // any other kind hides both.
        if (info.TableData.quest_kindType == "A")
        {
            QuestTypeImg.gameObject.SetActive(true);
            QuestTypeImg.spriteName = "Quest_Title_Icon_02";
            QuestTypeLabel.gameObject.SetActive(true);
            QuestTypeLabel.text = "成就";
        }
        else if (info.TableData.quest_kindType == "D")
        {
            QuestTypeImg.gameObject.SetActive(true);
            QuestTypeImg.spriteName = "Quest_Title_Icon";
            QuestTypeLabel.gameObject.SetActive(true);
            QuestTypeLabel.text = "每日";
        }
        else
        {
            QuestTypeImg.gameObject.SetActive(false);
            QuestTypeLabel.gameObject.SetActive(false);
        }

        // The event icon group shows when either the character condition or the pet condition is
        // non-zero, so a zero ID on one side still shows the group.
        if (info.TableData.char_condition == 0 && info.TableData.pet_condition == 0)
        {
            Event_Quest_Char_PetObject.SetActive(false);
        }
        else
        {
            Event_Quest_Char_PetObject.SetActive(true);
            // Each icon is renamed only when its ID is in the table, so a missing ID leaves that
            // sprite with the name it already had.
            if (DRGameMgr.instance.characterTableData.ContainsKey(info.TableData.char_condition) == true)
            {
                Event_Quest_CharacterImg.spriteName = DRGameMgr.instance.characterTableData[info.TableData.char_condition].rankingunit_rsc;
            }
            if (DRGameMgr.instance.petTableData.ContainsKey(info.TableData.pet_condition) == true)
            {
                Event_Quest_petImg.spriteName = DRGameMgr.instance.petTableData[info.TableData.pet_condition].rankingunit_rsc;
            }
        }
        

        // State 1 takes priority over RewardGet. A reward already taken without state 1 gives the
        // reward-received look, and every other case shows as in progress.
        if (info.QuestState == 1)
        {
            UIChange(QuestState.QuestDone);
        }
        else if (info.QuestState != 1 &&info.RewardGet == true )
        {
            UIChange(QuestState.QuestRewrdGet);
            // The type label is hidden only in this state, and the type icon stays as it was set
            // above.
            QuestTypeLabel.gameObject.SetActive(false);
        }
        else
        {
            UIChange(QuestState.QuestInProgress);
        }
        // This is stored before RewardSetting runs because that method reads the reward fields
        // from this field, not from the argument.
        thisObjectInfo = info;
        NameLabel.text = info.TableData.name;
        SubNameLabel.text = info.TableData.Quest_desc;
        RewardSetting();

        // The raw count is written first. The branches below may overwrite it, and the last branch
        // leaves it as is.
        CurrentCountLabel.text = info.QuestCount.ToString(); //currentcountlabel 이 진행도

        // These function types show as a single step. The target is 1, and the current value is 1
        // once QuestCount reaches Func_Count and 0 before that, while the detail text keeps the
        // real numbers. Example: QuestCount 3 with Func_Count 5 gives 0 of 1 and "(3/5)".
        if (info.TableData.Func_Type_V1 == 1100 ||
            info.TableData.Func_Type_V1 == 1200 ||
            info.TableData.Func_Type_V1 == 3000 ||
            info.TableData.Func_Type_V1 == 5800)
        {
            int currentCount = info.QuestCount;
            TargetCountLabel.text = 1.ToString();
            if (currentCount >= info.TableData.Func_Count)//퀘스트 완료
            {
                CurrentCountLabel.text = 1.ToString();//currentcountlabel 이 진행도
            }
            else//퀘스트 바는 0과 1사이의 하나의 실수이고 Label에 표시되는 것은segmentation형식임을 기억하라.
            {
                CurrentCountLabel.text = 0.ToString();//currentcountlabel 이 진행도
            }

            DetailCountLabel.text = string.Format("(" + currentCount + "/" + info.TableData.Func_Count + ")");
        }
        else if (info.TableData.Func_Type_V1 == 1001 ||
            info.TableData.Func_Type_V1 == 1701 ||
            info.TableData.Func_Type_V1 == 1801 ||
            info.TableData.Func_Type_V1 == 2101||
            info.TableData.Func_Type_V1 == 3001)
        {
            // For these types any count above zero is shown as complete, because currentCount
            // jumps to Func_Count, and the target label is always 1. Example: QuestCount 2 with
            // Func_Count 1 gives current 1 and "(1/1)", while QuestCount 0 gives "(0/1)".
            int currentCount = info.QuestCount;
            TargetCountLabel.text = 1.ToString();
            if (info.QuestCount > 0)
            {
                currentCount = info.TableData.Func_Count;

            }
            CurrentCountLabel.text = currentCount.ToString();

            DetailCountLabel.text = string.Format("(" + currentCount + "/" + info.TableData.Func_Count + ")");
        }
        else if (info.TableData.Func_Type_V1 == 1101 ||
            info.TableData.Func_Type_V1 == 1201||
            info.TableData.Func_Type_V1 == 3001)
        {
            // Here the count is capped at Func_Count and both labels use the real target. Example:
            // QuestCount 7 with Func_Count 5 gives 5, 5 and "(5/5)".
            int currentCount = info.QuestCount;
            TargetCountLabel.text = info.TableData.Func_Count.ToString();
            if (currentCount >= info.TableData.Func_Count)
            {
                currentCount = info.TableData.Func_Count;
            }
            CurrentCountLabel.text = currentCount.ToString();

            DetailCountLabel.text = string.Format("(" + currentCount + "/" + info.TableData.Func_Count + ")");
        }
        else
        {
            // In the default case the detail text caps the count at Func_Count and the target
            // label shows Func_Count, while CurrentCountLabel keeps the raw count written earlier.
            int currentCount = info.QuestCount;
            if (info.QuestCount >= info.TableData.Func_Count)
            {
                currentCount = info.TableData.Func_Count;
            }
            TargetCountLabel.text = info.TableData.Func_Count.ToString();
            DetailCountLabel.text = string.Format("(" + currentCount + "/" + info.TableData.Func_Count + ")");

        }
        
    }

    /// <summary>
    /// Writes the same reward name and icon into two label and sprite sets, the plain row and the
    /// reward-received panel, so both always match. It needs thisObjectInfo to be set first.
    /// </summary>
    public void RewardSetting()
    {
        RewardLabel.text = RewardNameSetting(thisObjectInfo.TableData.Reward_Type, thisObjectInfo.TableData.Func_v1,thisObjectInfo.TableData.Func_v2);
        GetRewardStateLabel.text = RewardNameSetting(thisObjectInfo.TableData.Reward_Type, thisObjectInfo.TableData.Func_v1, thisObjectInfo.TableData.Func_v2);
        RewatdSpriteSetting(thisObjectInfo.TableData, RewardTypeDefaultImg, RewardTypeBooster_RelicImg, RewardTypeCharacterImg);
        RewatdSpriteSetting(thisObjectInfo.TableData, GetRewardStateDefaultImg, GetRewardStateBooster_RelicImg, GetRewardStateCharacterImg);
    }

    /// <summary>
    /// Re-runs DataSetting on the stored info, so changes made to that same QuestInfo object appear
    /// without passing it in again.
    /// </summary>
    public void Refresh()
    {
        DataSetting(thisObjectInfo);
    }


    /// <summary>
    /// Visibility per state: QuestInfoObject shows only while in progress, QuestDoneObject only
    /// when done, and QuestClearObject only when the reward was taken. QuestInfoClearObject shows
    /// in both done and reward-taken, and QuestNameObject shows in all three.
    /// </summary>
    public void UIChange(QuestState State)
    {
        switch (State)
        {
            case QuestState.QuestDone:
                {
                    CurrentQuestState = QuestState.QuestDone;
                    this.QuestInfoObject.SetActive(false);
                    this.QuestInfoClearObject.SetActive(true);
                    this.QuestNameObject.SetActive(true);
                    this.QuestDoneObject.SetActive(true);
                    this.QuestClearObject.SetActive(false);
                }
                break;

            case QuestState.QuestInProgress:
                {
                    CurrentQuestState = QuestState.QuestInProgress;
                    this.QuestInfoObject.SetActive(true);
                    this.QuestNameObject.SetActive(true);
                    this.QuestDoneObject.SetActive(false);
                    this.QuestInfoClearObject.SetActive(false);
                    this.QuestClearObject.SetActive(false);
                }
                break;

            case QuestState.QuestRewrdGet:
                {
                    CurrentQuestState = QuestState.QuestRewrdGet;
                    this.QuestInfoObject.SetActive(false);

                    this.QuestInfoClearObject.SetActive(true);
                    this.QuestNameObject.SetActive(true);
                    this.QuestDoneObject.SetActive(false);
                    this.QuestClearObject.SetActive(true);
                }
                break;
        }
    }

    /// <summary>
    /// Builds the reward text from the reward type (index), a table ID (value) and a count
    /// (value2). Types 0, 2, 3 and 5 look the ID up. If the table exists but lacks the ID, the
    /// result is an empty string, and if the table is null a fixed fallback is used, which for type
    /// 0 is the ID itself. Types 1 and 4, and any other type, return the ID as text.
    /// </summary>
    public string RewardNameSetting(int index, int value,int value2)
    {
        string ReturnString = string.Empty;
        switch (index)//보상타입: 0.부스터["e_BoosterBox"], 1.골드_ETC["e_GoldETC"], 2.펫_EV["PetEV"], 3.유물_EV["RelicEV"],4.Etc_EV["e_EtcEV"], 5. 캐릭터 EV["e_CharacterEV"]
        {
            case 0://부스터
                if (DRGameMgr.instance.itemTableData != null)
                {
                    DRItemData itemdata = null;
                    if (DRGameMgr.instance.itemTableData.ContainsKey(value))
                    {
                        DRGameMgr.instance.itemTableData.TryGetValue(value, out itemdata);
                        // The booster text uses only the count, so value2 3 gives "x3 个", and the
                        // item data looked up above is not used in the text.
                        ReturnString = string.Format("x" + value2 + " 个");
                    }
                }
                else
                {
                    ReturnString = value.ToString();
                }
                break;

            case 2://펫
                if (DRGameMgr.instance.petTableData != null)
                {
                    DRPetData petData = null;
                    if (DRGameMgr.instance.petTableData.ContainsKey(value))
                    {
                        DRGameMgr.instance.petTableData.TryGetValue(value, out petData);
                        ReturnString = petData.name;
                    }
                }
                else
                {
                    ReturnString = "获得宠物";
                }
                break;

            case 3: //전설의 보물
                if (DRGameMgr.instance.relicTableData != null)
                {
                    DRRelicListData relicData = null;
                    if (DRGameMgr.instance.relicTableData.ContainsKey(value))
                    {
                        DRGameMgr.instance.relicTableData.TryGetValue(value, out relicData);
                        ReturnString = relicData.Name;
                    }
                }
                else
                {
                    ReturnString = string.Format("获得宝物");
                }

                break;

            case 5: //캐릭터
                if (DRGameMgr.instance.characterTableData != null)
                {
                    DRCharacterData characterData = null;
                    if (DRGameMgr.instance.characterTableData.ContainsKey(value))
                    {
                        DRGameMgr.instance.characterTableData.TryGetValue(value, out characterData);
                        ReturnString = characterData.Name;
                    }
                }
                else
                {
                    ReturnString = "获得角色";
                }
                break;

            default://값만 출력
                ReturnString = value.ToString();
                break;
        }
        return ReturnString;
    }


    /// <summary>
    /// Shows exactly one of three sprites and gives it data.iconRSC. Types 0 and 3 use
    /// Booster_Relic, type 5 uses Character, and types 1, 2, 4, 6, 7, 8 and 11 use the default
    /// sprite. Any other type has no case, so the three sprites stay as they were.
    /// </summary>
    public void RewatdSpriteSetting(DRQuestInfoData data, UISprite DefaultRewardType, UISprite Booster_Relic, UISprite Character)
    {
        switch (data.Reward_Type)
        {
            case 0://부스터
                DefaultRewardType.gameObject.SetActive(false);
                Booster_Relic.gameObject.SetActive(true);
                Character.gameObject.SetActive(false);

                Booster_Relic.spriteName = data.iconRSC;
                break;
            case 1: //골드
                DefaultRewardType.gameObject.SetActive(true);
                Booster_Relic.gameObject.SetActive(false);
                Character.gameObject.SetActive(false);

                DefaultRewardType.spriteName = data.iconRSC;
                break;

            case 2:
                DefaultRewardType.gameObject.SetActive(true);
                Booster_Relic.gameObject.SetActive(false);
                Character.gameObject.SetActive(false);

                DefaultRewardType.spriteName = data.iconRSC;
                break;

            case 3:
                DefaultRewardType.gameObject.SetActive(false);
                Booster_Relic.gameObject.SetActive(true);
                Character.gameObject.SetActive(false);

                Booster_Relic.spriteName = data.iconRSC;
                break;

            case 4:
                DefaultRewardType.gameObject.SetActive(true);
                Booster_Relic.gameObject.SetActive(false);
                Character.gameObject.SetActive(false);

                DefaultRewardType.spriteName = data.iconRSC;
                break;

            case 5://캐릭터
                DefaultRewardType.gameObject.SetActive(false);
                Booster_Relic.gameObject.SetActive(false);
                Character.gameObject.SetActive(true);

                Character.spriteName = data.iconRSC;
                break;

            case 6://반지조각
                DefaultRewardType.gameObject.SetActive(true);
                Booster_Relic.gameObject.SetActive(false);
                Character.gameObject.SetActive(false);

                DefaultRewardType.spriteName = data.iconRSC;
                break;


            case 7://용기의 조각
                DefaultRewardType.gameObject.SetActive(true);
                Booster_Relic.gameObject.SetActive(false);
                Character.gameObject.SetActive(false);

                DefaultRewardType.spriteName = data.iconRSC;
                break;

            case 8://어싸가루
                DefaultRewardType.gameObject.SetActive(true);
                Booster_Relic.gameObject.SetActive(false);
                Character.gameObject.SetActive(false);

                DefaultRewardType.spriteName = data.iconRSC;
                break;

            case 11:
                DefaultRewardType.gameObject.SetActive(true);
                Booster_Relic.gameObject.SetActive(false);
                Character.gameObject.SetActive(false);

                DefaultRewardType.spriteName = data.iconRSC;
                break;
        }
    }

}
