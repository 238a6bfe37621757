/*
 * Runs a relic screen with two views, identify and upgrade, that share one grid of relic entries.
 * Start loads the relic, function, skill, slot and unlock tables. It then creates one grid entry
 * per relic family, using the owned level or level 1 when none is owned, and fills the info panel
 * for the first entry. Selection flows through OnSelecte and OnRenewList, which set RelicIndex;
 * equip, unequip, upgrade and state-change calls later act on that field. Identify and upgrade
 * actions check currency and hand off to DRNetworkMgr or DRMainUIStateMgr, and ResetCollider turns
 * their buttons back on. GetResultDesc and IdentifyRelic apply an identify result to the grid, and
 * ChangePanel swaps views by rebuilding the entries Start created.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Unity calls Start once to build the grid and read the tables, OnEnable on each activation to
/// refresh the relic point label, and OnDestroy on teardown. Most public methods index the tables
/// and dictionaries that Start fills, so they need Start to have run first.
/// </summary>
public class DRClickRelic : MonoBehaviour
{
    /// <summary>
    /// Records which identify kind ran last, so ReIndentifyRelic can repeat it. The field starts at
    /// None, and in that state a retry only disables the try button and does nothing else.
    /// </summary>
    public enum GatchaState
    {
        None = 0,
        Marble,
        Gold,
    }
    /// <summary>
    /// Tells ChangePanel which view is showing. The field starts at Gatcha, and each ChangePanel
    /// run flips it to the other value after swapping the panel objects.
    /// </summary>
    public enum RelicState
    {
        None = 0,
        Gatcha,
        Upgrade,
    }
    /// <summary>
    /// Picks which one of Btn_Equip, Btn_None and Btn_Unequip ButtonInit shows. EQUIP means the
    /// selected relic is equipped, so the unequip button shows. CHECK means it is owned but not
    /// equipped, so the equip button shows. LOCK means it is not owned, so Btn_None shows.
    /// </summary>
    public enum ButtonState
    {
        EQUIP = 1,
        CHECK,
        LOCK,
    }


    /// <summary>
    /// The value is negative, so each new row of a column sits 200 local units below the previous
    /// one, starting from y 270 on the first row.
    /// </summary>
    private const float RelicPositionInterval_y = -200;		//아티팩트 슬롯간격.
    public GameObject Relic_Panel;
    public UIDraggablePanel Relic_DragPanel;
    public GameObject Relic_GatchaObject;
    public GameObject Relic_UpgradeObject;
    public Animation Relic_Panel_AnimationObj;
    public DRRelicSelectItemInfo Relic_SelectItem;

    public GameObject RelicGatchaBtn;
    public GameObject RelicAdvGatchaBtn;
    public GameObject RelicUpgradeBtn;
    public GameObject RelicAdvUpgradeBtn;

    public UILabel RelicCountLabel;
    public UILabel RelicCountLabel_Main;
    /// <summary>
    /// DoIndentifyRelic sets this sprite to orange and AdvancedIndentifyRelic sets it to blue. The
    /// retry button therefore shows the same kind that PrvGatchaState will repeat.
    /// </summary>
    public UISprite RelicTryButtonSprite;	//무늬무늬.


    public UISprite RelicUpgradeSprite;
    public UISprite RelicGradeSprite;
    public GameObject RelicUpgradeGold;
    public GameObject RelicUPgradeMarble;
    public UILabel RelicUpgradeGoldLabel;
    public UILabel RelicUpgradeMarbleLabel;
    public UILabel RelicUpgradeGoldPercentLabel;
    /// <summary>
    /// ChangeUpgradeSlot writes the same cost and ratio text into these dummy labels as into the
    /// three labels above. Any change to one set has to be made to the other as well.
    /// </summary>
    public UILabel RelicUpgradeGoldLabel_Dummy;
    public UILabel RelicUpgradeMarbleLabel_Dummy;
    public UILabel RelicUpgradeGoldPercentLabel_Dummy;

    /// <summary>
    /// Grid entries are looked up under this parent with FindChild, using a child name equal to the
    /// relic table index. Renaming an entry to anything else breaks renewRelicSelectSprite,
    /// StateChange and IdentifyRelic.
    /// </summary>
    public GameObject RelicListParent;	//보유아티팩트slot .
    /// <summary>
    /// Start instantiates this template once for every relic it shows. The copies are reused later
    /// and are never created again.
    /// </summary>
    public GameObject RelicDefaultChild;
    public GameObject RelecUpgradeTitle;

    public UILabel NoticNameLabel;
    public UILabel NoticNoteLabel;
    public UILabel NoticEffectLabel;
    public UILabel NoticEffectLabel2;

    public UILabel Relic_Price;

    public GameObject Btn_Equip;
    public GameObject Btn_None;
    public GameObject Btn_Unequip;

    /// <summary>
    /// Each equip slot widget is renamed to the relic index it holds, and OnRenewList compares
    /// those names to decide which slot gets the highlight. Start turns the colliders off and only
    /// turns a slot's collider on when it is filled.
    /// </summary>
    public GameObject RelicEquipSlot1;
    public GameObject RelicEquipSlot2;
    public GameObject RelicEquipSlot3;

    /// <summary>
    /// UnlockGoldClick, UnlockDrillStoneClick and ClosePopupPanel hide these five popup objects
    /// together when an unlock is cancelled or cannot be paid for.
    /// </summary>
    public GameObject Popup_Msg_Panel;
    public GameObject PopupMsg_Black_BG_Sprite;
    public GameObject Note_Buynow;
    public GameObject Note_Open_label;
    public GameObject Note_Done;

    /// <summary>
    /// UpgradeStartAnimation waits for the length of the "Enchant_Start" clip on Upgrade_Start_FX,
    /// so that object needs an Animation holding that clip. Close and ResetUpgradeFX turn these
    /// effects off.
    /// </summary>
    public GameObject Upgrade_Start_FX;
    public GameObject Upgrade_Success_FX;
    public GameObject Upgrade_Fail_FX;
    public GameObject Upgrade_End_Object;

    /// <summary>
    /// The tooltips step through a fixed order: Start or GatchaTooltipOpen shows ToolTip1,
    /// TooltipFirst replaces it with ToolTip2, and TooltipSecond hides ToolTip2. ToolTip3 belongs
    /// to the upgrade view and is opened and closed on its own.
    /// </summary>
    public GameObject ToolTip1;
    public GameObject ToolTip2;
    public GameObject ToolTip3;

    /// <summary>
    /// Holds the entry objects in the order Start created them. OnGetRelicList indexes this list
    /// with the same position keys as IndexRefer, so both must stay in step.
    /// </summary>
    private List<GameObject> RelicList;
    /// <summary>
    /// Start reads this table and the two below it from DRGameTableMgr, and almost every method
    /// indexes them directly without checking for null.
    /// </summary>
    private Dictionary<int, DRRelicListData> RelicListTable;
    private Dictionary<int, DRRelicFunctionData> RelicFunctionTable;
    private Dictionary<int, DRSkillFuncData> skillFuncTable;
    public Dictionary<int, DRRelicSlotData> RelicSlotTable;
    public Dictionary<int, DRUnlockData> UnlockTable;
    /// <summary>
    /// Maps a grid position (0, 1, 2, …) to the relic table index that Start placed there. Start
    /// adds the keys in order, so loops over 0..Count-1 find every entry.
    /// </summary>
    public Dictionary<int, int> IndexRefer;
    public bool Tutorial_End = true;

    /// <summary>
    /// Maps a grid position to that entry's DRShowRelicList. The keys match IndexRefer, and the
    /// loops that read relicDictionary[i] rely on those keys running 0..Count-1 with no gaps.
    /// </summary>
    public Dictionary<int, DRShowRelicList> relicDictionary;

    //선택된 렐릭 
    private int SelectedRelic;
    /// <summary>
    /// The relic table index that equip, unequip, upgrade and the state-change methods act on.
    /// OnSelecte, OnRenewList, the identify methods and SettingUpgradePanel all overwrite it.
    /// </summary>
    public int RelicIndex;

    /// <summary>
    /// The identify methods write this field and ReIndentifyRelic reads it to choose between the
    /// gold path and the drill-stone path.
    /// </summary>
    private GatchaState PrvGatchaState;

    /// <summary>
    /// The upgrade-panel settings method leaves this field alone; only ChangePanel switches it,
    /// after it has swapped the view objects.
    /// </summary>
    public RelicState currentRelicState = RelicState.Gatcha;

    /// <summary>
    /// Open uses this flag so it selects the first entry on its first call only. Start and
    /// SettingGatchaPanel declare locals with the same name, and those locals leave this field
    /// alone.
    /// </summary>
    private bool FirstCheck = false;

    private int RandKey;
    /// <summary>
    /// Filled through SetIdentifyRelicID and read back by GetResultDesc. Both identify paths reset
    /// it and preIdentifyRelicID to 0 before they start.
    /// </summary>
    private int indentifyRelicID;

    private int preIdentifyRelicID; // 이전 렐릭.

    /// <summary>
    /// IdentifyRelic writes this flag and GetResultDesc reads it immediately afterwards to choose
    /// the flags for the list entry.
    /// </summary>
    private bool firstGet = false;

    /// <summary>
    /// The first-row anchors of the two grid columns. Even positions use the left anchor and odd
    /// positions the right one; only y moves per row.
    /// </summary>
    Vector3 DefaultRelicPosition1 = new Vector3(87.5f, 270, -2);
    Vector3 DefaultRelicPosition2 = new Vector3(293f, 270, -2);
    Vector3 DefaultRelicRotate = new Vector3(0, 0, 0);
    Vector3 DefaultRelicScale = new Vector3(1f, 1f, 1f);

    //유물 랜덤(희귀도) 100%
    private Dictionary<int, int> RandomRelicSet_D;
    /// <summary>
    /// RandomRelicPick reads each of these sets as cumulative upper bounds keyed by relic index. It
    /// picks the first key whose bound is above a roll in [0, total).
    /// </summary>
    private Dictionary<int, int> RandomRelicSet_C;
    private Dictionary<int, int> RandomRelicSet_B;
    private Dictionary<int, int> RandomRelicSet_A;
    private Dictionary<int, int> RandomRelicSet_S;
    /// <summary>
    /// The matching totals for RandomRelicPick. Each one is used as the exclusive upper bound of
    /// the roll for its grade.
    /// </summary>
    private int TempRatio_D = 0;
    private int TempRatio_C = 0;
    private int TempRatio_B = 0;
    private int TempRatio_A = 0;
    private int TempRatio_S = 0;


    /// <summary>
    /// UnlockButton2 or UnlockButton3 stores the slot number here. The gold and drill-stone unlock
    /// handlers read it and accept only 2 or 3.
    /// </summary>
    private int unlockSlotID;

    /// <summary>
    /// Holds the name, which is the relic index as text, of the first entry created by Start or
    /// SettingGatchaPanel. Open passes it to OnSelecte on its first call.
    /// </summary>
    string firstChooseName = string.Empty;
    /// <summary>
    /// Drops the references to widgets and tables on destroy. The two collections this script
    /// created are cleared before they are released.
    /// </summary>
    void OnDestroy()
    {
        Relic_Panel = null;
        RelicCountLabel = null;
        RelicCountLabel_Main = null;
        RelicListParent = null;
        RelicDefaultChild = null;
        NoticNameLabel = null;
        NoticNoteLabel = null;
        NoticEffectLabel = null;
        NoticEffectLabel2 = null;
        Relic_Price = null;
        Btn_Equip = null;
        Btn_None = null;
        Btn_Unequip = null;
        RelicEquipSlot1 = null;
        RelicEquipSlot2 = null;
        RelicEquipSlot3 = null;
        Popup_Msg_Panel = null;
        PopupMsg_Black_BG_Sprite = null;
        Note_Buynow = null;
        Note_Open_label = null;
        Note_Done = null;
        if (RelicList != null)
        {
            RelicList.Clear();
            RelicList = null;
        }
        RelicListTable = null;
        RelicFunctionTable = null;
        skillFuncTable = null;
        RelicSlotTable = null;
        UnlockTable = null;
        if (IndexRefer != null)
        {
            IndexRefer.Clear();
            IndexRefer = null;
        }
    }
    void Start()
    {
        // The gold cost of an identify is shown once here. DoIndentifyRelic and ReIndentifyRelic
        // read the same value again when they check and charge it.
        Relic_Price.text = DRGameMgr.instance.GetIdentifyRelicCost().ToString();
        RelicCountLabel_Main.text = DRDataStorageMgr.instance.GetMemberInfo().m_iRelicPoint.ToString();
        RelicListTable = (Dictionary<int, DRRelicListData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.RelicListTable);
        RelicFunctionTable = (Dictionary<int, DRRelicFunctionData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.RelicFunctionTable);
        skillFuncTable = (Dictionary<int, DRSkillFuncData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.SkillFuncTable);

        RelicSlotTable = (Dictionary<int, DRRelicSlotData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.RelicSlotTable);
        UnlockTable = (Dictionary<int, DRUnlockData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.UnlockTable);

        // Both maps are filled together below with the same position key, so position n in
        // IndexRefer and relicDictionary always refers to the same entry.
        IndexRefer = new Dictionary<int, int>();
        relicDictionary = new Dictionary<int, DRShowRelicList>();


        GameObject DefaultObject = null;
        RelicList = new List<GameObject>();
        int ShowRelicCount = 0;
        int RigntCount = 0;
        int LeftCount = 0;

        // All three equip slots start with no collider. SettingRelicObject turns a slot's collider
        // on only when that slot's stored relic index appears in the grid.
        RelicEquipSlot1.collider.enabled = false;
        RelicEquipSlot2.collider.enabled = false;
        RelicEquipSlot3.collider.enabled = false;

        // This local shadows the field of the same name. Here it only makes sure firstChooseName
        // records the first entry created.
        bool FirstCheck = false;
        // Goes through every relic row and keeps one per family. If the player owns some level of
        // the family, only that owned row is shown. If not, only the level-1 row is shown. For
        // example, owning level 3 of a family hides its levels 1, 2 and 4 and shows level 3.
        foreach (int relicIndex in RelicListTable.Keys)
        {
            bool HaveCheck = false;
            int TempCheck = 0;

            if (DRDataStorageMgr.instance.GetMemberInfo() != null &&
                DRDataStorageMgr.instance.GetMemberItemInfo() != null &&
                DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems != null)
            {
                foreach (Common.Packet.CS_ITEM_INFO item in DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems)
                {
                    if (item == null)
                        continue;
                    // Two rows belong to the same family when they share maxlv_index. The first
                    // owned item found in the family decides which level TempCheck holds.
                    if (RelicListTable[item.m_iItemIndex].maxlv_index == RelicListTable[relicIndex].maxlv_index)
                    {
                        TempCheck = item.m_iItemIndex;
                        HaveCheck = true;
                        break;
                    }
                }
            }

            // Skips rows of an owned family that are not the owned level.
            if (HaveCheck && TempCheck != relicIndex)
                continue;

            // Skips rows of families the player does not own, except the level-1 row, which
            // becomes the locked placeholder.
            if (RelicListTable[relicIndex].Level != 1 && HaveCheck == false)
                continue;
            // The copy is parented before it is positioned, so the localPosition set next is
            // measured relative to RelicListParent.
            DefaultObject = Instantiate(RelicDefaultChild) as GameObject;
            DefaultObject.transform.parent = RelicListParent.transform;
            DefaultObject.transform.localEulerAngles = DefaultRelicRotate;
            // Entries fill two columns in turn. For example, position 2 is the second left item,
            // so LeftCount is 1 and y = 270 + (-200 × 1) = 70. Position 3 is the second right item
            // and also lands at y 70, at x 293.
            if (ShowRelicCount % 2 == 0)
            {
                DefaultObject.transform.localPosition = new Vector3(DefaultRelicPosition1.x, DefaultRelicPosition1.y + (RelicPositionInterval_y * LeftCount), DefaultRelicPosition1.z);
                LeftCount++;
            }
            else
            {
                DefaultObject.transform.localPosition = new Vector3(DefaultRelicPosition2.x, DefaultRelicPosition2.y + (RelicPositionInterval_y * RigntCount), DefaultRelicPosition2.z);
                RigntCount++;
            }

            DRShowRelicList listItem = DefaultObject.GetComponent<DRShowRelicList>();

            // SettingRelicObject names the object after relicIndex, so firstChooseName below picks
            // up that index as text.
            SettingRelicObject(listItem, ShowRelicCount, relicIndex, HaveCheck);
            RelicList.Add(DefaultObject);
            relicDictionary.Add(ShowRelicCount, listItem);
            IndexRefer.Add(ShowRelicCount, relicIndex);
            ShowRelicCount++;
            if (!FirstCheck)
            {
                FirstCheck = true;
                firstChooseName = DefaultObject.name;
            }
        }

        // Reads the entry at position SelectedRelic, which is 0 unless changed. The dictionary
        // lookup throws if no entry was created, so Start needs at least one shown relic.
        if (RelicListTable.ContainsKey(IndexRefer[SelectedRelic]))
        {
            RelicIndex = IndexRefer[SelectedRelic];
            NoticNameLabel.text = RelicListTable[IndexRefer[SelectedRelic]].Name;
            NoticNoteLabel.text = RelicListTable[IndexRefer[SelectedRelic]].Description;
            if (skillFuncTable.ContainsKey((RelicListTable[IndexRefer[SelectedRelic]].FunctionID1)))
            {
                NoticEffectLabel.text = skillFuncTable[(RelicListTable[IndexRefer[SelectedRelic]].FunctionID1)].desc;
            }

            if (skillFuncTable.ContainsKey((RelicListTable[IndexRefer[SelectedRelic]].FunctionID2)))
            {
                NoticEffectLabel2.text = skillFuncTable[(RelicListTable[IndexRefer[SelectedRelic]].FunctionID2)].desc;
            }
            else
            {
                NoticEffectLabel2.text = string.Empty;
            }
            // Finds the grid entry by its name, the relic index, and turns on its selection frame.
            RelicListParent.transform.FindChild(RelicIndex.ToString()).FindChild("Btn_Relic_Select").gameObject.SetActive(true);

            Relic_SelectItem.Relic_Sprite.spriteName = RelicListTable[IndexRefer[SelectedRelic]].relic_iconRSC;
            if (DRDataStorageMgr.instance.GetMemberItemInfo() != null &&
                DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems != null)
            {
                // Each owned item switches the info panel between the unlocked look (full grade
                // colour, upgrade number) and the locked look (dimmed grade, lock sprites),
                // depending on whether its index equals the selected relic.
                foreach (Common.Packet.CS_ITEM_INFO item in DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems)
                {
                    if (item.m_iItemIndex == IndexRefer[SelectedRelic])
                    {

                        Relic_SelectItem.Relic_State_LockSprite.gameObject.SetActive(false);
                        Relic_SelectItem.Relic_State_LockBase.gameObject.SetActive(false);
                        Relic_SelectItem.Relic_Upgrade.SetActive(true);
                        Relic_SelectItem.Relic_Grade.spriteName = RelicGradeSetting(RelicListTable[IndexRefer[SelectedRelic]].Rank);
                        Relic_SelectItem.Relic_Grade.color = new Color(1f, 1f, 1f, 1f);
                        Relic_SelectItem.Relic_UpgradeNumberSprite.spriteName = string.Format("Img_ShopNum_{0}", RelicListTable[item.m_iItemIndex].Level);
                    }
                    else
                    {
                        Relic_SelectItem.Relic_Grade.spriteName = RelicGradeSetting(RelicListTable[IndexRefer[SelectedRelic]].Rank);
                        Relic_SelectItem.Relic_Grade.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
                        Relic_SelectItem.Relic_State_LockSprite.gameObject.SetActive(true);
                        Relic_SelectItem.Relic_State_LockBase.gameObject.SetActive(true);
                        Relic_SelectItem.Relic_Upgrade.SetActive(false);
                    }
                }
            }
        }

        //t2, t3 임시 버튼처리.
        if (DRDataStorageMgr.instance.GetEquipItemInfo().m_bIsUnlockRelic2 == 0)
        {
            // A slot flag of 0 means slot 2 (and, below, slot 3) is still locked. Its empty widget
            // is swapped for the lock widget, and UnlockSlot reverses this later.
            RelicEquipSlot2.transform.FindChild("Btn_Relic_Empty").gameObject.SetActive(false);
            RelicEquipSlot2.transform.FindChild("Btn_Relic_Lock").gameObject.SetActive(true);
        }
        if (DRDataStorageMgr.instance.GetEquipItemInfo().m_bIsUnlockRelic3 == 0)
        {
            RelicEquipSlot3.transform.FindChild("Btn_Relic_Empty").gameObject.SetActive(false);
            RelicEquipSlot3.transform.FindChild("Btn_Relic_Lock").gameObject.SetActive(true);
        }

        Debug.Log("indexer count" + IndexRefer.Count);
        Debug.Log("relic Dictionary count" + relicDictionary.Count);

        // The first tooltip opens only when DRDataStorageMgr reports that the tutorial is not
        // being played.
        if (!DRDataStorageMgr.instance.IsPlayTutorial())
        {
            ToolTip1.SetActive(true);
        }
    }

    /// <summary>
    /// Sets up one grid entry for relicIndex at grid position ShowRelicCount. It sets the icon, the
    /// grade sprite (half alpha when not owned), and OnEvent's equip/new/check flags. If the relic
    /// sits in an equip slot, it also fills that slot widget. Start and SettingGatchaPanel both use
    /// it, so the rules apply to both builds.
    /// </summary>
    private void SettingRelicObject(DRShowRelicList listItem, int ShowRelicCount, int relicIndex, bool HaveCheck)
    {
        listItem.gameObject.name = relicIndex.ToString();
        listItem.Relic_Sprite.spriteName = RelicListTable[relicIndex].relic_iconRSC;
        listItem.gameObject.transform.localScale = DefaultRelicScale;
        listItem.Grade.spriteName = RelicGradeSetting(RelicListTable[relicIndex].Rank);
        if (HaveCheck)
        {
            listItem.Grade.color = new Color(1f, 1f, 1f, 1f);
        }
        else
        {
            listItem.Grade.color = new Color(1f, 1f, 1f, 0.5f);
        }
        listItem.Relic_SelectSprite.color = new Color(255f, 255f, 255f, 255f);
        listItem.Relic_SelectSprite.gameObject.SetActive(false);

        // 장착 한거.
        if (DRDataStorageMgr.instance.GetEquipItemInfo() != null &&
            DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex1 == relicIndex)
        {
            // The three booleans passed to OnEvent are equipped, new and owned-unequipped, in that
            // order; this branch sends equipped only.
            listItem.OnEvent(ShowRelicCount, RelicListTable[relicIndex].Name, this.gameObject, true, false, false);

            // Only the entry at position 0 sets the button row, because that is the entry Start
            // and the settings methods select first.
            if (ShowRelicCount == 0)
            {
                ButtonInit(ButtonState.EQUIP);
            }
            // Names the slot widget after the relic it holds. OnRenewList later matches that name
            // against a selected index to highlight the slot.
            RelicEquipSlot1.name = DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex1.ToString();
            RelicEquipSlot1.transform.FindChild("Btn_Relic_Empty").gameObject.SetActive(false);
            RelicEquipSlot1.transform.FindChild("Btn_Relic_Eqip").gameObject.SetActive(true);
            RelicEquipSlot1.transform.FindChild("Btn_Relic_Eqip").FindChild("Btn_Relic_01").GetComponent<UISprite>().spriteName = RelicListTable[DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex1].relic_iconRSC;
            RelicEquipSlot1.GetComponent<DRShowRelicList>().SetID(0);
            RelicEquipSlot1.collider.enabled = true;

        }
        else if (DRDataStorageMgr.instance.GetEquipItemInfo() != null &&
            DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex2 == relicIndex)
        {
            listItem.OnEvent(ShowRelicCount, RelicListTable[relicIndex].Name, this.gameObject, true, false, false);

            if (ShowRelicCount == 0)
            {
                ButtonInit(ButtonState.EQUIP);
            }
            RelicEquipSlot2.name = DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex2.ToString();
            RelicEquipSlot2.transform.FindChild("Btn_Relic_Empty").gameObject.SetActive(false);
            RelicEquipSlot2.transform.FindChild("Btn_Relic_Eqip").gameObject.SetActive(true);
            RelicEquipSlot2.transform.FindChild("Btn_Relic_Eqip").FindChild("Btn_Relic_01").GetComponent<UISprite>().spriteName = RelicListTable[DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex2].relic_iconRSC;
            RelicEquipSlot2.GetComponent<DRShowRelicList>().SetID(ShowRelicCount);
            RelicEquipSlot2.collider.enabled = true;

        }
        else if (DRDataStorageMgr.instance.GetEquipItemInfo() != null &&
            DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex3 == relicIndex)
        {
            listItem.OnEvent(ShowRelicCount, RelicListTable[relicIndex].Name, this.gameObject, true, false, false);

            if (ShowRelicCount == 0)
            {
                ButtonInit(ButtonState.EQUIP);
            }
            RelicEquipSlot3.name = DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex3.ToString();
            RelicEquipSlot3.transform.FindChild("Btn_Relic_Empty").gameObject.SetActive(false);
            RelicEquipSlot3.transform.FindChild("Btn_Relic_Eqip").gameObject.SetActive(true);
            RelicEquipSlot3.transform.FindChild("Btn_Relic_Eqip").FindChild("Btn_Relic_01").GetComponent<UISprite>().spriteName = RelicListTable[DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex3].relic_iconRSC;
            RelicEquipSlot3.GetComponent<DRShowRelicList>().SetID(ShowRelicCount);
            RelicEquipSlot3.collider.enabled = true;
        }
        //보유하고 장착 안한 거.
        else if (HaveCheck)
        {
            // The relic is owned but sits in none of the three slots, so OnEvent gets only the
            // owned flag and the first entry shows the equip button.
            listItem.OnEvent(ShowRelicCount, RelicListTable[relicIndex].Name, this.gameObject, false, false, true);

            if (ShowRelicCount == 0)
            {
                ButtonInit(ButtonState.CHECK);
            }
        }
        else //그외 자물소 처리 한거.
        {
            // The relic is not owned: all OnEvent flags are false and the first entry shows
            // Btn_None.
            listItem.OnEvent(ShowRelicCount, RelicListTable[relicIndex].Name, this.gameObject, false, false, false);

            if (ShowRelicCount == 0)
            {
                ButtonInit(ButtonState.LOCK);
            }
        }

    }

    /// <summary>
    /// Maps a rank to its grade sprite name. Any other RankGrade value returns an empty string,
    /// which leaves the sprite without a name.
    /// </summary>
    public string RelicGradeSetting(DRDefine.RankGrade grade)
    {
        switch (grade)
        {
            case DRDefine.RankGrade.Rank_S:
                return "Img_class_s";

            case DRDefine.RankGrade.Rank_A:
                return "Img_class_a";

            case DRDefine.RankGrade.Rank_B:
                return "Img_class_b"; 

            case DRDefine.RankGrade.Rank_C:
                return "Img_class_c";

            case DRDefine.RankGrade.Rank_D:
                return "Img_class_d";
        }

        return string.Empty;
    }

    /// <summary>
    /// Shows exactly one of the three action buttons for each ButtonState value. A value outside
    /// the enum changes nothing.
    /// </summary>
    void ButtonInit(ButtonState i_state)
    {
        switch (i_state)
        {
            case ButtonState.EQUIP:
                Btn_Equip.SetActive(false);
                Btn_None.SetActive(false);
                Btn_Unequip.SetActive(true);
                break;
            case ButtonState.CHECK:
                Btn_Equip.SetActive(true);
                Btn_None.SetActive(false);
                Btn_Unequip.SetActive(false);
                break;
            case ButtonState.LOCK:
                Btn_Equip.SetActive(false);
                Btn_None.SetActive(true);
                Btn_Unequip.SetActive(false);
                break;
        }
    }
    /// <summary>
    /// Refreshes the relic point label each time the object is enabled. It returns early while the
    /// label or the member info is still missing.
    /// </summary>
    void OnEnable()
    {
        if (RelicCountLabel == null || DRDataStorageMgr.instance.GetMemberInfo() == null)
            return;

        RelicCountLabel.text = DRDataStorageMgr.instance.GetMemberInfo().m_iRelicPoint.ToString();
    }
    /// <summary>
    /// Looks up the selected entry by its name (RelicIndex) and lets it refresh its own sprite
    /// through SetRelic. It does nothing when no entry has that name.
    /// </summary>
    public void renewRelicSelectSprite()
    {
        if (RelicListParent.transform.FindChild(RelicIndex.ToString()) != null)
            RelicListParent.transform.FindChild(RelicIndex.ToString()).GetComponent<DRShowRelicList>().SetRelic();
    }

    /// <summary>
    /// Same as the overload above, but for a given relic index instead of RelicIndex.
    /// </summary>
    public void renewRelicSelectSprite(int index)
    {
        if (RelicListParent.transform.FindChild(index.ToString()) != null)
            RelicListParent.transform.FindChild(index.ToString()).GetComponent<DRShowRelicList>().SetRelic();
    }
    /// <summary>
    /// Shows the chosen relic in the info panel and highlights the equip slot holding it. It then
    /// sets whether the equip button can be tapped. Indices not found in the relic table skip the
    /// panel part but still update the button.
    /// </summary>
    public void OnRenewList(int i_Index, bool bEquip = false, bool bNew = false, bool bCheck = false)
    {
        if (RelicListTable.ContainsKey(i_Index))
        {
            // All three slot highlights are cleared first, so at most one slot stays highlighted
            // after the name comparison below.
            RelicEquipSlot1.transform.FindChild("Btn_Relic_Select").gameObject.SetActive(false);
            RelicEquipSlot2.transform.FindChild("Btn_Relic_Select").gameObject.SetActive(false);
            RelicEquipSlot3.transform.FindChild("Btn_Relic_Select").gameObject.SetActive(false);

            if (RelicEquipSlot1.name == i_Index.ToString())
            {
                RelicEquipSlot1.transform.FindChild("Btn_Relic_Select").gameObject.SetActive(true);
            }
            else if (RelicEquipSlot2.name == i_Index.ToString())
            {
                RelicEquipSlot2.transform.FindChild("Btn_Relic_Select").gameObject.SetActive(true);
            }
            else if (RelicEquipSlot3.name == i_Index.ToString())
            {
                RelicEquipSlot3.transform.FindChild("Btn_Relic_Select").gameObject.SetActive(true);
            }
            RelicIndex = i_Index;

            NoticNameLabel.text = RelicListTable[i_Index].Name;
            NoticNoteLabel.text = RelicListTable[i_Index].Description;
            if (skillFuncTable.ContainsKey((RelicListTable[i_Index].FunctionID1)))
            {
                NoticEffectLabel.text = skillFuncTable[(RelicListTable[i_Index].FunctionID1)].desc;
            }

            if (skillFuncTable.ContainsKey((RelicListTable[i_Index].FunctionID2)))
            {
                NoticEffectLabel2.text = skillFuncTable[(RelicListTable[i_Index].FunctionID2)].desc;
            }
            else
            {
                NoticEffectLabel2.text = string.Empty;
            }
        }
        Debug.Log("ceshi zhuangbei DRGameMgr.instance.EmptyEquipRelic() = " + DRGameMgr.instance.EmptyEquipRelic());
        // A result of 0 from EmptyEquipRelic turns the equip button's collider off. The two checks
        // below turn it back on when the next slot is still locked and the earlier slots are full.
        // A tap then reaches OnEquip, which opens the unlock prompt.
        if (DRGameMgr.instance.EmptyEquipRelic() == 0)
        {
            Btn_Equip.collider.enabled = false;
        }
        else
        {
            Btn_Equip.collider.enabled = true;
        }
        if (DRDataStorageMgr.instance.GetEquipItemInfo().m_bIsUnlockRelic2 == 0 &&
            DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex1 > 0)
        {
            Btn_Equip.collider.enabled = true;
        }
        if (DRDataStorageMgr.instance.GetEquipItemInfo().m_bIsUnlockRelic3 == 0 &&
            DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex2 > 0 &&
            DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex1 > 0)
        {
            Btn_Equip.collider.enabled = true;
        }
    }
    /// <summary>
    /// Equips RelicIndex into a free slot. Locked slots come first: if slot 2 is locked while slot
    /// 1 is filled, or slot 3 is locked while slots 1 and 2 are filled, the matching unlock prompt
    /// opens and no packet is sent.
    /// </summary>
    public void OnEquip()
    {
        if (DRDataStorageMgr.instance.GetEquipItemInfo().m_bIsUnlockRelic2 == 0 &&
            DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex1 > 0)
        {
            UnlockButton2();
            return;
        }
        if (DRDataStorageMgr.instance.GetEquipItemInfo().m_bIsUnlockRelic3 == 0 &&
            DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex2 > 0 &&
            DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex1 > 0)
        {
            UnlockButton3();
            return;
        }
        // With no free slot (0) a full-equip popup shows. Otherwise the relic must exist in the
        // table before any packet is sent.
        int SlotIndex = DRGameMgr.instance.EmptyEquipRelic();
        if (SlotIndex == 0)
        {
            // 빈 칸알림 팝업.
            DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.FullEquip_Error, 17);
        }
        else
        {
            if (!RelicListTable.ContainsKey(RelicIndex))
            {
                // 정보가 없습니다 - 팝업 결함.
                DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Error, 17);
                return;
            }

            // For relics whose PurchaseType is Gold or None, equipping is refused with
            // Relic_Same_Abil_Error when any equipped slot already holds a relic of the same
            // PurchaseType. Each branch returns, so a match in any slot stops the equip. Slots
            // whose index is not in the table are passed over.
            if (RelicListTable[RelicIndex].PurchaseType == DRDefine.Purchase.Gold || RelicListTable[RelicIndex].PurchaseType == DRDefine.Purchase.None)
            {
                if (DRDataStorageMgr.instance.GetEquipItemInfo() != null && RelicListTable.ContainsKey((DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex1))
                    && RelicListTable[RelicIndex].PurchaseType == RelicListTable[DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex1].PurchaseType)
                {
                    DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Relic_Same_Abil_Error, 17);
                    return;
                }
                else if (DRDataStorageMgr.instance.GetEquipItemInfo() != null && RelicListTable.ContainsKey(DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex2)
                    && RelicListTable[RelicIndex].PurchaseType == RelicListTable[DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex2].PurchaseType)
                {
                    DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Relic_Same_Abil_Error, 17);
                    return;
                }
                else if (DRDataStorageMgr.instance.GetEquipItemInfo() != null && RelicListTable.ContainsKey(DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex3)
                    && RelicListTable[RelicIndex].PurchaseType == RelicListTable[DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex3].PurchaseType)
                {
                    DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Relic_Same_Abil_Error, 17);
                    return;
                }
            }

            // The free-slot value is decoded with integer division: 110 gives 110/100 = 1, so slot
            // 1; 11 gives 0 then 11/10 = 1, so slot 2; 1 gives slot 3. A negative value falls
            // through to the error popup.
            if (SlotIndex / 100 > 0)
            {
                DRMainUIControl.instance.OnLoadingCircle();
                DRNetworkMgr.instance.SEND_PACKET_CG_GAME_RELIC_EQUIP_SYN(RelicIndex, 1);
            }
            else if (SlotIndex / 10 > 0)
            {
                DRMainUIControl.instance.OnLoadingCircle();
                DRNetworkMgr.instance.SEND_PACKET_CG_GAME_RELIC_EQUIP_SYN(RelicIndex, 2);
            }
            else if (SlotIndex > 0)
            {
                DRMainUIControl.instance.OnLoadingCircle();
                DRNetworkMgr.instance.SEND_PACKET_CG_GAME_RELIC_EQUIP_SYN(RelicIndex, 3);
            }

            else
            {
                DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Error, 17);
                return;
            }
        }
    }
    /// <summary>
    /// Shows the unequip popup for RelicIndex, then sends the unequip packet for whichever slot
    /// holds that index, checking slot 1, then 2, then 3. If no slot holds it, no packet is sent
    /// and no loading circle appears.
    /// </summary>
    public void OnUnequip()
    {
        DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Relic_Unequip, RelicIndex);
        if (DRDataStorageMgr.instance.GetEquipItemInfo() == null)
        {
            return;
        }
        if (DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex1 == RelicIndex)
        {
            DRMainUIControl.instance.OnLoadingCircle();
            DRNetworkMgr.instance.SEND_PACKET_CG_GAME_RELIC_UNEQUIP_SYN(1);
        }
        else if (DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex2 == RelicIndex)
        {
            DRMainUIControl.instance.OnLoadingCircle();
            DRNetworkMgr.instance.SEND_PACKET_CG_GAME_RELIC_UNEQUIP_SYN(2);
        }
        else if (DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex3 == RelicIndex)
        {
            DRMainUIControl.instance.OnLoadingCircle();
            DRNetworkMgr.instance.SEND_PACKET_CG_GAME_RELIC_UNEQUIP_SYN(3);
        }
    }
    /// <summary>
    /// Runs OnEvent again with new flags on every grid entry whose starting relic index equals
    /// i_Index. The position is passed on so each entry keeps its place.
    /// </summary>
    public void OnGetRelicList(int i_Index, bool bEquip = false, bool bNew = false, bool bCheck = false)
    {
        for (int i = 0; i < IndexRefer.Count; i++)
        {
            if (IndexRefer[i] == i_Index)
            {
                RelicList[i].GetComponent<DRShowRelicList>().OnEvent(i, RelicListTable[IndexRefer[i]].Name, this.gameObject, bEquip, bNew, bCheck);
            }
        }
    }
    /// <summary>
    /// Counterpart of the identify and upgrade handlers: it turns their buttons back on and hides
    /// the shared loading circle from DRClickOpenMission.
    /// </summary>
    public void ResetCollider()
    {
        RelicGatchaBtn.collider.enabled = true;
        RelicAdvGatchaBtn.collider.enabled = true;
        RelicUpgradeBtn.GetComponent<UIButton>().isEnabled = true;
        RelicAdvUpgradeBtn.GetComponent<UIButton>().isEnabled = true;

        DRClickOpenMission.instance.Loading_Circle_Panel.SetActive(false);
        DRClickOpenMission.instance.Loading_Circle_Panel.transform.FindChild("Btn_Close").gameObject.SetActive(false);
    }
    /// <summary>
    /// Opens the relic panel unless the settings view is showing. It selects the first entry once,
    /// hides the main screen widgets and 3D models, and runs the menu transition animations.
    /// </summary>
    public void Open()
    {
        if (DRMainUIStateMgr.instance.IsShowSetting())
            return;

        DRMainUIStateMgr.instance.SetPanelState(DRMainUIStateMgr.PopupPanelState.RelicPanel);

        RelicGatchaBtn.collider.enabled = true;
        RelicAdvGatchaBtn.collider.enabled = true;

        if (FirstCheck == false)
        {
            // OnSelecte gets firstChooseName as the name to highlight and 0 as the slot value, and
            // OnSelecte copies that value into RelicIndex.
            OnSelecte(firstChooseName, 0);
            FirstCheck = true;
        }
        RelicCountLabel.text = DRDataStorageMgr.instance.GetMemberInfo().m_iRelicPoint.ToString();

        DRMainUIStateMgr.instance.top_right.gameObject.SetActive(false);
        DRMainUIStateMgr.instance.Ready.gameObject.SetActive(false);
        DRGameMgr.instance.ui3DModelPos.gameObject.SetActive(false);
        DRGameMgr.instance.ui3DPetModelPos.gameObject.SetActive(false);
        DRMainUIStateMgr.instance.SetPanelState(DRMainUIStateMgr.PopupPanelState.RelicPanel);
        // Started by name so that Close can stop it with StopCoroutine("OpenRelickUIDelay"),
        // because Unity stops coroutines by string only when they were started by string.
        StartCoroutine("OpenRelickUIDelay");
        StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation(DRMainUIStateMgr.instance.Base_Panel.gameObject, DRGameMgr.instance.CurResolution, Relic_Panel, DRGameMgr.instance.CurResolution, DRMainUIStateMgr.UIState.Relic));
        StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation(DRMainUIStateMgr.instance.Setting_DataRoot.gameObject, DRGameMgr.instance.CurResolution, null, DRGameMgr.instance.CurResolution, DRMainUIStateMgr.UIState.Error));
        StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation(DRMainUIStateMgr.instance.BLD_Ranking.GetComponent<DRClickRanking>().showUserInfo.THIS, DRGameMgr.instance.CurResolution, null, DRGameMgr.eResolution.Error, DRMainUIStateMgr.UIState.Error));
    }
    /// <summary>
    /// Waits 0.2 seconds, then sends a press and release to the entry at position 0, so that entry
    /// runs its own click handling as if tapped. relicDictionary must hold key 0.
    /// </summary>
    IEnumerator OpenRelickUIDelay()
    {
        yield return new WaitForSeconds(0.2f);
        UICamera.Notify(relicDictionary[0].gameObject, "OnPress", true);
        UICamera.Notify(relicDictionary[0].gameObject, "OnPress", false);
    }

    /// <summary>
    /// Closes the panel. It refreshes quest data and alerts, turns off the upgrade effects,
    /// restores the main widgets and 3D models, and animates back to the main view.
    /// </summary>
    public void Close()
    {
        DRDataStorageMgr.instance.questData.QuestDataRefresh();
        DRMainUIStateMgr.instance.QuestSystem.QuestRefresh();
        DRMainUIStateMgr.instance.QuestSystem.QuestAlertCheck();

        RelecUpgradeTitle.SetActive(true);

        Upgrade_Fail_FX.SetActive(false);
        Upgrade_Success_FX.SetActive(false);
        Upgrade_Start_FX.SetActive(false);

        DRMainUIStateMgr.instance.SetPanelState(DRMainUIStateMgr.PopupPanelState.None);

        RelicCountLabel_Main.text = DRDataStorageMgr.instance.GetMemberInfo().m_iRelicPoint.ToString();

        DRMainUIStateMgr.instance.top_right.gameObject.SetActive(true);
        DRMainUIStateMgr.instance.Ready.gameObject.SetActive(true);
        DRGameMgr.instance.ui3DModelPos.gameObject.SetActive(true);
        DRGameMgr.instance.ui3DPetModelPos.gameObject.SetActive(true);

        // Stops the delayed press if Close comes within 0.2 seconds of Open, so a press never
        // reaches a hidden panel.
        StopCoroutine("OpenRelickUIDelay");

		StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation(Relic_Panel,
			DRGameMgr.instance.CurResolution,
			DRMainUIStateMgr.instance.Base_Panel.gameObject,
			DRGameMgr.instance.CurResolution,
			DRMainUIStateMgr.UIState.Main));


        if (!Tutorial_End)
        {

            Tutorial_End = true;
        }
    }

    /// <summary>
    /// Runs a gold identify. It needs at least 1 relic point and gold of at least
    /// GetIdentifyRelicCost, then rolls a relic locally, starts DRMainUIStateMgr's reveal
    /// coroutine, opens the result popup and charges the gold.
    /// </summary>
    public void DoIndentifyRelic()
    {
        DRMainUIStateMgr.instance.View_Camera.transform.localPosition = new Vector3(-30, 25, 1);

        // The colliders go off before the checks. When an error popup shows they stay off until
        // ResetCollider or Open turns them on again.
        RelicGatchaBtn.collider.enabled = false;
        RelicAdvGatchaBtn.collider.enabled = false;


        if (DRDataStorageMgr.instance.GetMemberInfo().m_iRelicPoint < 1)
        {
            // 아티펙트 포인트 부족 - 팝업
            DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.NotEnoughRelic_Error, 16);
        }
        else if (DRDataStorageMgr.instance.GetMemberInfo().m_iGOLD < DRGameMgr.instance.GetIdentifyRelicCost())
        {
            // 골드 부족 팝업.
            DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Gold_Error, 16);
        }
        else
        {
            RelicGatchaBtn.collider.enabled = false;
            RelicAdvGatchaBtn.collider.enabled = false;

            // Unity's integer Random.Range leaves out the maximum, so the roll is one of 3002 to
            // 3009.
            int RandomRelicIndex = Random.Range(3002, 3010);
            RelicIndex = RandomRelicIndex;
            Debug.Log("DRMainUIStateMgr.PopupState.Relic_Identify= " + DRMainUIStateMgr.PopupState.Relic_Identify);
            Debug.Log("RelicIndex= " + RelicIndex);
            // The identify IDs live on the component found on DRMainUIStateMgr.BLD_Relic; both are
            // reset to 0 before the reveal coroutine starts.
            DRClickRelic RelicSc = DRMainUIStateMgr.instance.BLD_Relic.GetComponent<DRClickRelic>();
            RelicSc.SetPreIdentifyRelicID(0);
            RelicSc.SetIdentifyRelicID(0);
            StartCoroutine(DRMainUIStateMgr.instance.IdentifyRelicPlay(RelicIndex, 0, 0));

            DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Relic_Identify, RelicIndex);
            DRMainUIStateMgr.instance.SetPanelState(DRMainUIStateMgr.PopupPanelState.RelicPanel);
            // Remembering Gold lets the result popup's retry button run ReIndentifyRelic down the
            // same gold path.
            PrvGatchaState = GatchaState.Gold;
            if (DRGameMgr.instance.GetIdentifyRelicCost() > 0)
            {
                // Gold is charged through AddGolds only when the cost is above zero, so a free
                // identify does not call it.
                DRGameMgr.instance.AddGolds(-DRGameMgr.instance.GetIdentifyRelicCost(), true);
            }

            Debug.Log("SEND_PACKET_CG_GAME_RELIC_IDENTIFY_SYN 0002 = " + DRGameMgr.instance.GetIdentifyRelicCost());
            RelicTryButtonSprite.spriteName = "Btn_orange_middle";
        }
    }

    /// <summary>
    /// Retry from the identify result popup. It turns off the popup's try button, found by path
    /// under Relic_Panel's parent, then repeats the last identify kind with the same checks as the
    /// first attempt.
    /// </summary>
    public void ReIndentifyRelic()
    {
        DRMainUIStateMgr.instance.View_Camera.transform.localPosition = new Vector3(-30, 25, 1);

        Transform Btn_try = Relic_Panel.transform.parent.FindChild("Relic_identify_success").FindChild("Relic_identify_success_BG").FindChild("Btn_try");
        Btn_try.collider.enabled = false;

        // The gold path repeats DoIndentifyRelic's checks, local roll, reveal coroutine and
        // charge. It does not touch the main identify buttons or open the result popup again.
        if (PrvGatchaState == GatchaState.Gold)
        {
            if (DRDataStorageMgr.instance.GetMemberInfo().m_iRelicPoint < 1)
            {
                // 아티펙트 포인트 부족 - 팝업
                DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.NotEnoughRelic_Error, 16);
            }
            else if (DRDataStorageMgr.instance.GetMemberInfo().m_iGOLD < DRGameMgr.instance.GetIdentifyRelicCost())
            {
                // 골드 부족 팝업.
                DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Gold_Error, 16);
            }
            else
            {
                int RandomRelicIndex = Random.Range(3002, 3010);
                RelicIndex = RandomRelicIndex;
                Debug.Log("DRMainUIStateMgr.PopupState.Relic_Identify= " + DRMainUIStateMgr.PopupState.Relic_Identify);
                Debug.Log("RelicIndex= " + RelicIndex);

                DRClickRelic RelicSc = DRMainUIStateMgr.instance.BLD_Relic.GetComponent<DRClickRelic>();
                RelicSc.SetPreIdentifyRelicID(0);
                RelicSc.SetIdentifyRelicID(0);
                StartCoroutine(DRMainUIStateMgr.instance.IdentifyRelicPlay(RelicIndex, 0, 0));

                PrvGatchaState = GatchaState.Gold;
                if (DRGameMgr.instance.GetIdentifyRelicCost() > 0)
                {
                    DRGameMgr.instance.AddGolds(-DRGameMgr.instance.GetIdentifyRelicCost(), true);
                }

                Debug.Log("SEND_PACKET_CG_GAME_RELIC_IDENTIFY_SYN 0001 = " + DRGameMgr.instance.GetIdentifyRelicCost());
            }
        }
        else if (PrvGatchaState == GatchaState.Marble)
        {
            // The drill-stone path needs 1 relic point and 10 drill stones before it sends the
            // advanced identify packet.
            if (DRDataStorageMgr.instance.GetMemberInfo().m_iRelicPoint < 1)
            {
                // 아티펙트 포인트 부족 - 팝업
                DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.NotEnoughRelic_Error, 16);
            }
            else if (DRDataStorageMgr.instance.GetMemberInfo().m_iDrillStone < 10)
            {
                DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.DrillStone_Error);
            }
            else
            {
                DRMainUIStateMgr.instance.SetPanelState(DRMainUIStateMgr.PopupPanelState.RelicPanel);
                PrvGatchaState = GatchaState.Marble;
                DRNetworkMgr.instance.SEND_PACKET_CG_GAME_RELIC_ADVANCED_IDENTIFY_SYN();
                Debug.Log("DRNetworkMgr.instance.SEND_PACKET_CG_GAME_RELIC_ADVANCED_IDENTIFY_SYN()   002= ");
            }
        }
    }

    /// <summary>
    /// Runs the drill-stone identify. It needs at least 1 relic point and 10 drill stones, then
    /// sends the advanced identify packet. The main identify buttons are turned off only on that
    /// success path, so an error popup leaves them usable.
    /// </summary>
    public void AdvancedIndentifyRelic()
    {
        DRMainUIStateMgr.instance.View_Camera.transform.localPosition = new Vector3(-30, 25, 1);
        if (DRDataStorageMgr.instance.GetMemberInfo().m_iRelicPoint < 1)
        {
            // 영혼력 포인트 부족 - 팝업
            DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.NotEnoughRelic_Error, 16);
        }
        else if (DRDataStorageMgr.instance.GetMemberInfo().m_iDrillStone < 10)
        {

            DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.DrillStone_Error);
        }
        else
        {
            RelicGatchaBtn.collider.enabled = false;
            RelicAdvGatchaBtn.collider.enabled = false;

            DRMainUIStateMgr.instance.SetPanelState(DRMainUIStateMgr.PopupPanelState.RelicPanel);
            PrvGatchaState = GatchaState.Marble;
            RelicTryButtonSprite.spriteName = "Btn_blue_middle";
            DRNetworkMgr.instance.SEND_PACKET_CG_GAME_RELIC_ADVANCED_IDENTIFY_SYN();
            DRGameMgr.instance.TalkingData("高级鉴定", "鉴定成功");
        }
    }

    /// <summary>
    /// Picks a relic index with rarity weights on a roll from 1 to 999 (Unity's integer Range
    /// leaves out 1000). 999 picks list D; 951–998 (48 values) picks S; 851–950 (100) picks A;
    /// 601–850 (250) picks B; 1–600 (600) picks C.
    /// </summary>
    public int EquipRandom()
    {
        int[] Dock_List_C = { 3221, 3241, 3251, 3271, 3291, 3371, 3461 };
        int[] Dock_List_B = { 3201, 3211, 3391, 3411, 3531 };
        int[] Dock_List_A = { 3231, 3261, 3361, 3381, 3421, 3441, 3451, 3491, 3511 };
        int[] Dock_List_S = { 3281, 3301, 3311, 3341, 3351, 3401, 3501, 3521 };
        int[] Dock_List_D = { 3321, 3331, 3471, 3481,
		3541, 3551, 3561, 3571,
		3601, 3611,3621

		};
        int Randnum = Random.Range(1, 1000);
        int RandKey = 0;

        Debug.Log("EquipRandom() Randnum= " + Randnum);

        // Within the chosen list every entry is equally likely. For example, a roll of 900 picks
        // list A, and a second roll of 0 to 8 picks one of its nine entries.
        if (Randnum > 998)
        {
            RandKey = Random.Range(0, Dock_List_D.Length);
            return Dock_List_D[RandKey];
        }
        else if (Randnum > 950)
        {
            RandKey = Random.Range(0, Dock_List_S.Length);
            return Dock_List_S[RandKey];
        }
        else if (Randnum > 850)
        {
            RandKey = Random.Range(0, Dock_List_A.Length);
            return Dock_List_A[RandKey];
        }
        else if (Randnum > 600)
        {
            RandKey = Random.Range(0, Dock_List_B.Length);
            return Dock_List_B[RandKey];
        }
        else
        {
            RandKey = Random.Range(0, Dock_List_C.Length);
            Debug.Log("EquipRandom() RandKey= " + RandKey);
            return Dock_List_C[RandKey];
        }



    }
    /// <summary>
    /// Turning the fail effect off and then on makes it go through a fresh enable even if it is
    /// still active from an earlier attempt.
    /// </summary>
    public void UpgradeFail()
    {
        Upgrade_Fail_FX.SetActive(false);
        Upgrade_Fail_FX.SetActive(true);
    }

    /// <summary>
    /// Restarts the success effect the same way and hides the upgrade title, which Close,
    /// ResetCollider's callers or the next upgrade attempt turn back on.
    /// </summary>
    public void UpgradeSuccess()
    {
        Upgrade_Success_FX.SetActive(false);
        Upgrade_Success_FX.SetActive(true);
        RelecUpgradeTitle.SetActive(false);
    }
    /// <summary>
    /// Gold upgrade of RelicIndex. It runs only when both the relic and its next_index row exist,
    /// and the price comes from the next level's row. Gold must be strictly greater than that
    /// price: with a price of 500, 500 gold gets the error popup and 501 proceeds.
    /// </summary>
    public void UpgradeRelic()
    {
        if (RelicListTable.ContainsKey(RelicIndex) && RelicListTable.ContainsKey(RelicListTable[RelicIndex].next_index))
        {
            if (DRDataStorageMgr.instance.GetMemberInfo().m_iGOLD <= RelicListTable[RelicListTable[RelicIndex].next_index].upgrade_goldprice)
            {
                DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Gold_Error, 16);
            }
            else
            {
                RelecUpgradeTitle.SetActive(true);
                Upgrade_Success_FX.SetActive(false);
                Upgrade_Start_FX.SetActive(false);
                Upgrade_Start_FX.SetActive(true);

                // Both upgrade buttons stay disabled and the loading circle stays up until
                // ResetCollider undoes them.
                RelicUpgradeBtn.GetComponent<UIButton>().isEnabled = false;
                RelicAdvUpgradeBtn.GetComponent<UIButton>().isEnabled = false;

                DRClickOpenMission.instance.Loading_Circle_Panel.SetActive(true);
                DRClickOpenMission.instance.Loading_Circle_Panel.transform.FindChild("Btn_Close").gameObject.SetActive(false);

                // RelicIndex is passed by value here, so a selection change during the start
                // effect does not change which relic the packet names.
                StartCoroutine(UpgradeStartAnimation(false, RelicIndex));
                DRGameMgr.instance.TalkingData("金币强化宝物", "金币强化宝物成功");
            }
        }
    }



    /// <summary>
    /// Waits for the full length of the start effect's "Enchant_Start" clip, then sends the
    /// advanced (drill-stone) or normal enchant packet for relicIndex.
    /// </summary>
    IEnumerator UpgradeStartAnimation(bool isAdvanced, int relicIndex)
    {
        yield return new WaitForSeconds(Upgrade_Start_FX.animation["Enchant_Start"].length);
        if (isAdvanced)
        {
            DRNetworkMgr.instance.SEND_PACKET_CG_GAME_RELIC_ADVANCED_ENCHANT_SYN(relicIndex);

        }
        else
        {
            DRNetworkMgr.instance.SEND_PACKET_CG_GAME_RELIC_ENCHANT_SYN(relicIndex);
        }
    }

    /// <summary>
    /// Drill-stone upgrade with the same structure as UpgradeRelic. Drill stones must be strictly
    /// greater than the next level's upgrade_drprice, and the coroutine sends the advanced enchant
    /// packet.
    /// </summary>
    public void AdvancedUpgradeRelic()
    {
        if (RelicListTable.ContainsKey(RelicIndex) && RelicListTable.ContainsKey(RelicListTable[RelicIndex].next_index))
        {
            if (DRDataStorageMgr.instance.GetMemberInfo().m_iDrillStone <= RelicListTable[RelicListTable[RelicIndex].next_index].upgrade_drprice)
            {
                DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.DrillStone_Error, 16);
            }
            else
            {
                RelecUpgradeTitle.SetActive(true);
                Upgrade_Success_FX.SetActive(false);
                Upgrade_Start_FX.SetActive(false);
                Upgrade_Start_FX.SetActive(true);

                DRClickOpenMission.instance.Loading_Circle_Panel.SetActive(true);
                DRClickOpenMission.instance.Loading_Circle_Panel.transform.FindChild("Btn_Close").gameObject.SetActive(false);

                RelicUpgradeBtn.GetComponent<UIButton>().isEnabled = false;
                RelicAdvUpgradeBtn.GetComponent<UIButton>().isEnabled = false;
                StartCoroutine(UpgradeStartAnimation(true, RelicIndex));
                DRGameMgr.instance.TalkingData("珠子强化宝物", "珠子强化宝物成功");
            }
        }
    }
    /// <summary>
    /// Turns off the three upgrade effects without touching buttons or the title.
    /// </summary>
    public void ResetUpgradeFX()
    {
        Upgrade_Success_FX.SetActive(false);
        Upgrade_Start_FX.SetActive(false);
        Upgrade_Fail_FX.SetActive(false);
    }
    /// <summary>
    /// Selects a grid entry. i_name is the entry name to highlight and show in the info panel;
    /// i_Slot is copied into RelicIndex. A slot value of -1 is ignored. When no entry has the name
    /// i_name, the button row is left unchanged.
    /// </summary>
    public void OnSelecte(string i_name, int i_Slot)
    {
        if (i_Slot == -1)
        {
            return;
        }

        RelicIndex = i_Slot;

        // Shows the frame on the first entry whose name equals i_Slot. Names are parsed with
        // int.Parse, so every entry must carry a numeric name; hidden upgrade-view entries use
        // "0".
        foreach (DRShowRelicList target in relicDictionary.Values)
        {
            if (i_Slot == int.Parse(target.gameObject.name))
            {
                target.Relic_SelectSprite.color = new Color(255f, 255f, 255f, 255f);
                target.Relic_SelectSprite.gameObject.SetActive(true);
                break;
            }

        }

        bool TargetCheck = false;
        // Goes through every position. The matching entry gets its frame and fills the info
        // sprite; every other entry has its frame hidden and made transparent.
        for (int i = 0; i < relicDictionary.Count; i++)
        {
            DRShowRelicList target = relicDictionary[i];
            if (target.gameObject.name == i_name)
            {
                target.Relic_SelectSprite.gameObject.SetActive(true);
                Relic_SelectItem.Relic_Sprite.spriteName = RelicListTable[int.Parse(i_name)].relic_iconRSC;
                // Each item that is not a match sets the locked look, and the first match sets the
                // unlocked look and stops the loop. The result is unlocked exactly when the relic
                // is owned.
                if (DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems != null)
                {
                    foreach (Common.Packet.CS_ITEM_INFO item in DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems)
                    {
                        if (item.m_iItemIndex == int.Parse(i_name))
                        {
                            Relic_SelectItem.Relic_Grade.spriteName = RelicGradeSetting(RelicListTable[int.Parse(i_name)].Rank);
                            Relic_SelectItem.Relic_Grade.color = new Color(1f, 1f, 1f, 1f);
                            Relic_SelectItem.Relic_State_LockSprite.gameObject.SetActive(false);
                            Relic_SelectItem.Relic_State_LockBase.gameObject.SetActive(false);
                            Relic_SelectItem.Relic_Upgrade.SetActive(true);
                            Relic_SelectItem.Relic_UpgradeNumberSprite.spriteName = string.Format("Img_ShopNum_{0}", RelicListTable[item.m_iItemIndex].Level);
                            break;
                        }
                        else
                        {
                            Relic_SelectItem.Relic_Grade.spriteName = RelicGradeSetting(RelicListTable[int.Parse(i_name)].Rank);
                            Relic_SelectItem.Relic_Grade.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
                            Relic_SelectItem.Relic_State_LockSprite.gameObject.SetActive(true);
                            Relic_SelectItem.Relic_State_LockBase.gameObject.SetActive(true);
                            Relic_SelectItem.Relic_Upgrade.SetActive(false);
                        }
                    }
                }


                TargetCheck = true;
            }
            else
            {
                if (target.Relic_SelectSprite)
                {
                    target.Relic_SelectSprite.gameObject.SetActive(false);
                    target.Relic_SelectSprite.color = new Color(255f, 255f, 255f, 0f);
                }
            }
        }

        if (TargetCheck == false)
            return;

        // Equipped in any slot gives EQUIP. Otherwise, owned gives CHECK. Anything else falls
        // through to LOCK.
        if (DRDataStorageMgr.instance.GetEquipItemInfo() != null)
        {
            if (DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex1 == int.Parse(i_name) ||
                DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex2 == int.Parse(i_name) ||
                DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex3 == int.Parse(i_name))
            {
                ButtonInit(ButtonState.EQUIP);
                return;
            }
        }

        if (DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems != null)
        {
            foreach (Common.Packet.CS_ITEM_INFO item in DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems)
            {
                if (item.m_iItemIndex == int.Parse(i_name))
                {
                    ButtonInit(ButtonState.CHECK);
                    return;
                }
            }
        }
        ButtonInit(ButtonState.LOCK);
    }

    /// <summary>
    /// Applies an identify result and returns its ID. 0 means no result and returns 0. An ID
    /// missing from the relic table is returned without touching the grid. Otherwise each entry of
    /// the same family goes through IdentifyRelic and gets its flags refreshed.
    /// </summary>
    public int GetResultDesc()
    {
        int GetIndentifyID = GetIdentifyRelicID(); //수신으로인한 년근 ID
        int PreIdentifyID = GetPreIdentifyRelicID(); //수신으로인한 전근 ID

        if (GetIndentifyID != 0)
        {

            if (RelicListTable.ContainsKey(GetIndentifyID))
            {
            }
            else
            {
                return GetIndentifyID;
            }

            for (int i = 0; i < IndexRefer.Count; i++)
            {
                if (RelicListTable[IndexRefer[i]].maxlv_index == RelicListTable[GetIndentifyID].maxlv_index)
                {
                    IdentifyRelic(GetIndentifyID, PreIdentifyID);
                    // firstGet is true when the new ID equals the previous one. The entry is then
                    // marked new, and if it is the current selection the buttons switch to CHECK.
                    if (firstGet)
                    {
                        OnGetRelicList(GetIndentifyID, false, true, false);

                        if (RelicIndex == GetIndentifyID)
                        {
                            ButtonInit(ButtonState.CHECK);
                        }
                    }
                    else if (DRDataStorageMgr.instance.GetEquipItemInfo() != null &&
                              RelicListTable.ContainsKey((DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex1)) &&
                              RelicListTable[DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex1].maxlv_index == RelicListTable[GetIndentifyID].maxlv_index)
                    {
                        OnGetRelicList(GetIndentifyID, true, false, false);
                    }
                    else if (DRDataStorageMgr.instance.GetEquipItemInfo() != null &&
                        RelicListTable.ContainsKey((DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex2)) &&
                        RelicListTable[DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex2].maxlv_index == RelicListTable[GetIndentifyID].maxlv_index)
                    {
                        OnGetRelicList(GetIndentifyID, true, false, false);
                    }
                    else if (DRDataStorageMgr.instance.GetEquipItemInfo() != null &&
                        RelicListTable.ContainsKey((DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex3)) &&
                        RelicListTable[DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex3].maxlv_index == RelicListTable[GetIndentifyID].maxlv_index)
                    {
                        OnGetRelicList(GetIndentifyID, true, false, false);
                    }
                    else //보유한 아티팩트
                    {
                        OnGetRelicList(GetIndentifyID, false, false, true);
                    }
                }
            }
        }
        return GetIndentifyID;
    }

    /// <summary>
    /// Copies the current relic point count into the main screen label, as Close does.
    /// </summary>
    public void MainRelicCountReset()
    {
        RelicCountLabel_Main.text = DRDataStorageMgr.instance.GetMemberInfo().m_iRelicPoint.ToString();
    }

    /// <summary>
    /// Stores the ID that GetResultDesc will read next; the identify methods reset it to 0 before
    /// starting.
    /// </summary>
    public void SetIdentifyRelicID(int i_ID)
    {
        indentifyRelicID = i_ID;
    }
    public int GetIdentifyRelicID()
    {
        return indentifyRelicID;
    }
    //이전 렐릭.
    public void SetPreIdentifyRelicID(int i_ID)
    {
        preIdentifyRelicID = i_ID;
    }
    //이전 렐릭.
    public int GetPreIdentifyRelicID()
    {
        return preIdentifyRelicID;
    }

    /// <summary>
    /// Weighted pick of a relic type from RelicRatioTable1. Each positive RankRatio adds to a
    /// running total stored as that key's upper bound, and zero or negative ratios store 0. For
    /// example, ratios 10, 0 and 30 give bounds 10, 0 and 40; a roll of 25 misses the first two and
    /// picks the third.
    /// </summary>
    private DRDefine.RelicType GetRelicType()
    {
        Dictionary<int, DRRelicRatio1> TYPE = (Dictionary<int, DRRelicRatio1>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.RelicRatioTable1);

        Dictionary<int, int> CheckDic = new Dictionary<int, int>();
        int Temp = 0;
        foreach (int data in TYPE.Keys)
        {
            if (TYPE[data].RankRatio <= 0)
            {
                CheckDic.Add(data, 0);
                continue;
            }
            Temp += TYPE[data].RankRatio;
            CheckDic.Add(data, Temp);
        }

        // The roll is in [0, Temp). When every ratio is zero or negative, Temp is 0, nothing
        // matches, nResult stays 0, and Error is returned unless the table has key 0.
        int RandNum = Random.Range(0, Temp);
        int nResult = 0;
        foreach (int check in CheckDic.Keys)
        {
            if (RandNum < CheckDic[check])
            {
                nResult = check;
                break;
            }
        }
        if (CheckDic != null) { CheckDic.Clear(); CheckDic = null; }
        if (TYPE.ContainsKey(nResult))
        {
            // 유물 타입 반환.
            return TYPE[nResult].Type;
        }
        return DRDefine.RelicType.Error;
    }

    /// <summary>
    /// Same cumulative weighted pick as GetRelicType, over RelicRatioTable2, returning a rank
    /// grade, or Error when no key matches.
    /// </summary>
    private DRDefine.RankGrade GetRelicListSet()
    {
        Dictionary<int, DRRelicRatio2> SET = (Dictionary<int, DRRelicRatio2>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.RelicRatioTable2);

        Dictionary<int, int> CheckDic = new Dictionary<int, int>();
        int Temp = 0;
        foreach (int data in SET.Keys)
        {
            if (SET[data].RankRatio <= 0)
            {
                CheckDic.Add(data, 0);
                continue;
            }
            Temp += SET[data].RankRatio;
            CheckDic.Add(data, Temp);
        }

        int RandNum = Random.Range(0, Temp);
        int nResult = 0;
        foreach (int check in CheckDic.Keys)
        {
            if (RandNum < CheckDic[check])
            {
                nResult = check;
                break;
            }
        }
        if (CheckDic != null) { CheckDic.Clear(); CheckDic = null; }
        if (SET.ContainsKey(nResult))
        {
            // 유물 등급 반환.
            return SET[nResult].Rank;
        }
        return DRDefine.RankGrade.Error;
    }
    /// <summary>
    /// Moves a grid entry from the previous level i_PreRelicIndex to the new level i_RelicIndex. It
    /// renames the entry, moves an equipped slot to the new row through DRGameMgr.EquipRelic,
    /// refreshes the info panel if that entry is selected, and resets the entry's flags.
    /// </summary>
    public void IdentifyRelic(int i_RelicIndex, int i_PreRelicIndex)
    {
        // firstGet is set before either early return, so GetResultDesc sees it even when nothing
        // else runs: true when both IDs are equal.
        firstGet = true;
        bool check = false;
        int Change_Relic_ID = i_PreRelicIndex;
        if (i_RelicIndex != i_PreRelicIndex)
        {
            firstGet = false;
        }

        // A previous relic whose Level is 9 or more leaves everything unchanged.
        if (Change_Relic_ID != 0 && RelicListTable[Change_Relic_ID].Level >= 9) // 레벨 맥스.
            return;
        if (firstGet == true)
            return;
        // Renaming the entry to the new index lets later FindChild lookups, OnSelecte and the loop
        // below find it by the new relic.
        RelicListParent.transform.FindChild(Change_Relic_ID.ToString()).name = i_RelicIndex.ToString();

        // The first slot holding the previous index gets the new row, and check records that, so
        // the entry is flagged equipped instead of owned.
        if (DRDataStorageMgr.instance.GetEquipItemInfo() != null &&
            DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex1 == Change_Relic_ID)
        {
            Dictionary<int, DRRelicListData> Table = (Dictionary<int, DRRelicListData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.RelicListTable);
            DRGameMgr.instance.EquipRelic(1, Table[i_RelicIndex]);
            check = true;
        }
        else if (DRDataStorageMgr.instance.GetEquipItemInfo() != null &&
            DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex2 == Change_Relic_ID)
        {
            Dictionary<int, DRRelicListData> Table = (Dictionary<int, DRRelicListData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.RelicListTable);
            DRGameMgr.instance.EquipRelic(2, Table[i_RelicIndex]);
            check = true;
        }
        else if (DRDataStorageMgr.instance.GetEquipItemInfo() != null &&
           DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex3 == Change_Relic_ID)
        {
            Dictionary<int, DRRelicListData> Table = (Dictionary<int, DRRelicListData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.RelicListTable);
            DRGameMgr.instance.EquipRelic(3, Table[i_RelicIndex]);
            check = true;
        }
        // The info labels are refreshed only when the entry at position SelectedRelic held the
        // previous relic.
        if (RelicListTable.ContainsKey(IndexRefer[SelectedRelic]) && IndexRefer[SelectedRelic] == Change_Relic_ID)
        {
            NoticNameLabel.text = RelicListTable[i_RelicIndex].Name;
            NoticNoteLabel.text = RelicListTable[i_RelicIndex].Description;
            if (skillFuncTable.ContainsKey((RelicListTable[i_RelicIndex].FunctionID1)))
            {
                NoticEffectLabel.text = skillFuncTable[(RelicListTable[i_RelicIndex].FunctionID1)].desc;
            }

            if (skillFuncTable.ContainsKey((RelicListTable[i_RelicIndex].FunctionID2)))
            {
                NoticEffectLabel2.text = skillFuncTable[(RelicListTable[i_RelicIndex].FunctionID2)].desc;
            }
            else
            {
                NoticEffectLabel2.text = string.Empty;
            }
        }

        // The entry now named i_RelicIndex gets equipped or owned flags from check. Its name is
        // passed as the label text.
        foreach (DRShowRelicList target in relicDictionary.Values)
        {
            if (i_RelicIndex == int.Parse(target.gameObject.name))
            {
                target.OnEvent(i_RelicIndex, target.gameObject.name, this.gameObject, check, false, !check);
            }
        }
    }
    /// <summary>
    /// Sets the button row and the flags of the entry named RelicIndex. In the CHECK case a
    /// non-zero TIndex that differs from RelicIndex replaces RelicIndex first, so the lookup and
    /// later actions use TIndex.
    /// </summary>
    public void StateChangeTemp(ButtonState i_state, int TIndex)
    {
        switch (i_state)
        {
            case ButtonState.EQUIP:
                //장착.
                ButtonInit(ButtonState.EQUIP);
                // FindChild needs an entry named RelicIndex; OnEvent receives SelectedRelic as
                // both position and name.
                RelicListParent.transform.FindChild(RelicIndex.ToString()).GetComponent<DRShowRelicList>().OnEvent(SelectedRelic, SelectedRelic.ToString(), this.gameObject, true, false, false);
                break;
            case ButtonState.CHECK:
                ButtonInit(ButtonState.CHECK);
                // 보유.

                Debug.Log("i_state==RelicIndex=====" + RelicIndex);
                Debug.Log("i_state==TIndex=====" + TIndex);
                if (RelicIndex != TIndex && TIndex != 0)
                {
                    RelicIndex = TIndex;
                }
                Debug.Log("i_state==RelicIndex.ToString()====" + RelicIndex.ToString());
                RelicListParent.transform.FindChild(RelicIndex.ToString()).GetComponent<DRShowRelicList>().OnEvent(SelectedRelic, SelectedRelic.ToString(), this.gameObject, false, false, true);
                break;

        }
    }
    /// <summary>
    /// Same as StateChangeTemp without the TIndex override. EQUIP flags the selected entry equipped
    /// and CHECK flags it owned; LOCK changes nothing.
    /// </summary>
    public void StateChange(ButtonState i_state)
    {
        Debug.Log("StateChange=======" + i_state);
        switch (i_state)
        {
            case ButtonState.EQUIP:
                ButtonInit(ButtonState.EQUIP);
                RelicListParent.transform.FindChild(RelicIndex.ToString()).GetComponent<DRShowRelicList>().OnEvent(SelectedRelic, SelectedRelic.ToString(), this.gameObject, true, false, false);
                break;
            case ButtonState.CHECK:
                ButtonInit(ButtonState.CHECK);
                // 보유.
                Debug.Log("i_state==RelicIndex.ToString()====" + RelicIndex.ToString());
                RelicListParent.transform.FindChild(RelicIndex.ToString()).GetComponent<DRShowRelicList>().OnEvent(SelectedRelic, SelectedRelic.ToString(), this.gameObject, false, false, true);
                break;

        }
    }
    /// <summary>
    /// Picks a relic index of the given grade from the matching cumulative set. It returns the
    /// first key whose bound is above a roll in [0, TempRatio), and 0 when none is. Grades other
    /// than C, B, A and S use the D set.
    /// </summary>
    private int RandomRelicPick(DRDefine.RankGrade i_grade)
    {
        int RandNum = 0;
        // Seeding from Time.time resets Unity's shared Random state, which also affects every
        // later Random call in the game.
        Random.seed = (int)(Time.time * 8236f);

        switch (i_grade)
        {
            case DRDefine.RankGrade.Rank_C:
                RandNum = Random.Range(0, TempRatio_C);
                foreach (int check in RandomRelicSet_C.Keys)
                {
                    if (RandNum < RandomRelicSet_C[check])
                    {
                        return check;
                    }
                }
                break;

            case DRDefine.RankGrade.Rank_B:
                RandNum = Random.Range(0, TempRatio_B);
                foreach (int check in RandomRelicSet_B.Keys)
                {
                    if (RandNum < RandomRelicSet_B[check])
                    {
                        return check;
                    }
                }
                break;

            case DRDefine.RankGrade.Rank_A:
                RandNum = Random.Range(0, TempRatio_A);
                foreach (int check in RandomRelicSet_A.Keys)
                {
                    if (RandNum < RandomRelicSet_A[check])
                    {
                        return check;
                    }
                }
                break;



            case DRDefine.RankGrade.Rank_S:
                RandNum = Random.Range(0, TempRatio_S);
                foreach (int check in RandomRelicSet_S.Keys)
                {
                    if (RandNum < RandomRelicSet_S[check])
                    {
                        return check;
                    }
                }
                break;

            default:
                RandNum = Random.Range(0, TempRatio_D);
                foreach (int check in RandomRelicSet_D.Keys)
                {
                    if (RandNum < RandomRelicSet_D[check])
                    {
                        return check;
                    }
                }
                break;
        }
        return 0;
    }






    /// <summary>
    /// Handles the locked second slot. It hides DRMainUIStateMgr.Btn_Select and opens either the
    /// unlock popup, when DRGameMgr.IsUnlock accepts the slot's Unlock condition, or the buy-now
    /// popup. Either way it records slot 2 for the payment handlers.
    /// </summary>
    private void UnlockButton2()
    {
        DRMainUIStateMgr.instance.Btn_Select.SetActive(false);
        if (DRGameMgr.instance.IsUnlock(RelicSlotTable[2].Unlock))
        {
            DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Relic_Unlock, 2);
            unlockSlotID = 2;
        }
        else
        {
            DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Relic_ButItNow, 2);
            unlockSlotID = 2;
        }
    }

    /// <summary>
    /// Same as UnlockButton2 for the third slot, reading RelicSlotTable[3] and recording slot 3.
    /// </summary>
    private void UnlockButton3()
    {
        DRMainUIStateMgr.instance.Btn_Select.SetActive(false);
        if (DRGameMgr.instance.IsUnlock(RelicSlotTable[3].Unlock))
        {
            DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Relic_Unlock, 3);
            unlockSlotID = 3;
        }
        else
        {
            DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Relic_ButItNow, 3);
            unlockSlotID = 3;
        }
    }
    /// <summary>
    /// Called once a slot is unlocked. It swaps the lock widget of slot 2 or 3 for the empty widget
    /// and switches the popup note to the done state. Other slot numbers change only the notes.
    /// </summary>
    public void UnlockSlot(int i_slot)
    {
        switch (i_slot)
        {
            case 2:
                RelicEquipSlot2.transform.FindChild("Btn_Relic_Empty").gameObject.SetActive(true);
                RelicEquipSlot2.transform.FindChild("Btn_Relic_Lock").gameObject.SetActive(false);
                break;
            case 3:
                RelicEquipSlot3.transform.FindChild("Btn_Relic_Empty").gameObject.SetActive(true);
                RelicEquipSlot3.transform.FindChild("Btn_Relic_Lock").gameObject.SetActive(false);
                break;
        }
        Note_Buynow.SetActive(false);
        Note_Open_label.SetActive(false);
        Note_Done.SetActive(true);
    }
    /// <summary>
    /// Pays for the slot in unlockSlotID with gold. Any slot other than 2 or 3 just closes the
    /// popup. With too little gold the popup closes and a gold error follows 0.5 seconds later.
    /// </summary>
    public void UnlockGoldClick()
    {
        if (unlockSlotID != 2 && unlockSlotID != 3)
        {
            Popup_Msg_Panel.SetActive(false);
            PopupMsg_Black_BG_Sprite.SetActive(false);
            Note_Open_label.SetActive(false);
            Note_Buynow.SetActive(false);
            Note_Done.SetActive(false);
            return;
        }

        if (RelicSlotTable.ContainsKey(unlockSlotID) && DRDataStorageMgr.instance.GetMemberInfo().m_iGOLD < RelicSlotTable[unlockSlotID].gold_price)
        {
            Popup_Msg_Panel.SetActive(false);
            PopupMsg_Black_BG_Sprite.SetActive(false);
            Note_Open_label.SetActive(false);
            Note_Buynow.SetActive(false);
            Note_Done.SetActive(false);
            DRMainUIStateMgr.instance.OnDelayPopupMsg(DRMainUIStateMgr.PopupState.Gold_Error, 0, 0.5f);
            return;
        }

        // Lowers m_iGOLD on the member info record, calls AddGolds with the negated price, writes
        // the record back through SetMemberInfo, and then sends the unlock packet tagged as gold.
        Common.Packet.CS_MEMBER_INFO tempTeInfo = DRDataStorageMgr.instance.GetMemberInfo();
        tempTeInfo.m_iGOLD -= RelicSlotTable[unlockSlotID].gold_price;
        DRGameMgr.instance.AddGolds(-RelicSlotTable[unlockSlotID].gold_price, true);
        DRDataStorageMgr.instance.SetMemberInfo(tempTeInfo);
        DRNetworkMgr.instance.SEND_PACKET_CG_GAME_RELIC_SLOT_UNLOCK_SYN(unlockSlotID, Common.eGoodsType.eGoodsType_Gold);
    }

    /// <summary>
    /// Drill-stone counterpart of UnlockGoldClick with the same slot and balance checks against
    /// dr_price. It also reports the unlock through TalkingData before paying and sending the
    /// packet tagged as drill stone.
    /// </summary>
    public void UnlockDrillStoneClick()
    {
        if (unlockSlotID != 2 && unlockSlotID != 3)
        {
            Popup_Msg_Panel.SetActive(false);
            PopupMsg_Black_BG_Sprite.SetActive(false);
            Note_Open_label.SetActive(false);
            Note_Buynow.SetActive(false);
            Note_Done.SetActive(false);
            return;
        }
        if (RelicSlotTable.ContainsKey(unlockSlotID) && DRDataStorageMgr.instance.GetMemberInfo().m_iDrillStone < RelicSlotTable[unlockSlotID].dr_price)
        {
            Popup_Msg_Panel.SetActive(false);
            PopupMsg_Black_BG_Sprite.SetActive(false);
            Note_Open_label.SetActive(false);
            Note_Buynow.SetActive(false);
            Note_Done.SetActive(false);
            DRMainUIStateMgr.instance.OnDelayPopupMsg(DRMainUIStateMgr.PopupState.DrillStone_Error, 0, 0.5f);
            return;
        }
        if (unlockSlotID == 2)
        {
            DRGameMgr.instance.TalkingData("卡槽2解锁", "解锁成功");
        }
        else if (unlockSlotID == 3)
        {
            DRGameMgr.instance.TalkingData("卡槽3解锁", "解锁成功");
        }

        Common.Packet.CS_MEMBER_INFO tempTeInfo = DRDataStorageMgr.instance.GetMemberInfo();
        //발광석사용.
        DRGameMgr.instance.AddDrillStones(-RelicSlotTable[unlockSlotID].dr_price);
        tempTeInfo.m_iDrillStone -= RelicSlotTable[unlockSlotID].dr_price;
        DRDataStorageMgr.instance.SetMemberInfo(tempTeInfo);
        DRNetworkMgr.instance.SEND_PACKET_CG_GAME_RELIC_SLOT_UNLOCK_SYN(unlockSlotID, Common.eGoodsType.eGoodsType_DrillStone);
    }

    /// <summary>
    /// Hides the popup panel, its dark backdrop and all three notes, as the unlock handlers do
    /// inline.
    /// </summary>
    private void ClosePopupPanel()
    {
        Popup_Msg_Panel.SetActive(false);
        PopupMsg_Black_BG_Sprite.SetActive(false);
        Note_Open_label.SetActive(false);
        Note_Buynow.SetActive(false);
        Note_Done.SetActive(false);
    }
    private void RelicObject(bool isAvailable)
    {
    }
    //업그레이드 패널
    private void PanelChangeRelicUpgrade()
    {
        // With no item info nothing happens. With a missing or empty relic list the Relic_DontHave
        // popup shows. Otherwise ChangePanel runs, which flips to whichever view is not showing.
        if (DRDataStorageMgr.instance.GetMemberItemInfo() == null)
        {
            return;
        }

        if(DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems == null)
        {
             DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Relic_DontHave);
             return;
        }
        Debug.Log("DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems.Length= " + DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems.Length);
        if (DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems.Length == 0)
        {
            DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Relic_DontHave);
            return;
        }
        StartCoroutine(ChangePanel());
    }
    //가챠 패널 
    private void PanelChangeRelicGatcha()
    {
        // Starts ChangePanel without checks; the direction comes from currentRelicState, not from
        // which method was called.
        StartCoroutine(ChangePanel());
    }

    /// <summary>
    /// Plays the out animation and waits for its length, swaps the view objects and rebuilds the
    /// grid for the new view, then plays the in animation. Rebuilding between the two animations
    /// keeps the grid hidden while it changes.
    /// </summary>
    private IEnumerator ChangePanel()
    {
        Relic_Panel_AnimationObj.Play("Relic_Choice_01_ani_Out");
        yield return new WaitForSeconds(Relic_Panel_AnimationObj["Relic_Choice_01_ani_Out"].length);

        if (currentRelicState == RelicState.Gatcha)
        {
            Relic_GatchaObject.SetActive(false);
            Relic_UpgradeObject.SetActive(true);
            SettingUpgradePanel();
            currentRelicState = RelicState.Upgrade;
        }
        else
        {
            SettingGatchaPanel();
            Upgrade_Fail_FX.SetActive(false);
            Upgrade_Success_FX.SetActive(false);
            Relic_GatchaObject.SetActive(true);
            Relic_UpgradeObject.SetActive(false);
            currentRelicState = RelicState.Gatcha;
        }
        Relic_Panel_AnimationObj.Play("Relic_Choice_01_ani_In");
        yield return new WaitForSeconds(Relic_Panel_AnimationObj["Relic_Choice_01_ani_In"].length);
    }
    /// <summary>
    /// Rebuilds the grid for the upgrade view. It reorders the owned relic array by rank (S, A, B,
    /// C, D) in place, then shows one entry per owned relic, hides the rest, selects the first and
    /// shows its upgrade costs.
    /// </summary>
    private void SettingUpgradePanel()
    {
        SelectedRelic = 0;
        if (DRDataStorageMgr.instance.GetMemberInfo() == null ||
            DRDataStorageMgr.instance.GetMemberItemInfo() == null ||
            DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems == null)
        {
            return;
        }

        

        if (DRDataStorageMgr.instance.GetMemberInfo() != null &&
            DRDataStorageMgr.instance.GetMemberItemInfo() != null &&
            DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems != null)
        {
            int count = 0;
            int FirstCount = 0;

            // Each pass swaps matching items to the front at FirstCount. For example, ranks B, S,
            // A become S, B, A after the S pass and S, A, B after the A pass. Passes stop at the
            // shorter of the grid size and the array length.
            foreach (DRShowRelicList target in relicDictionary.Values)
            {
                if (count < DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems.Length && RelicListTable[DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems[count].m_iItemIndex].Rank == DRDefine.RankGrade.Rank_S)
                {
                    Common.Packet.CS_ITEM_INFO temp = new Common.Packet.CS_ITEM_INFO();
                    temp = DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems[FirstCount];
                    DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems[FirstCount] = DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems[count];
                    DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems[count] = temp;
                    FirstCount++;
                }
                count++;
            }

            count = 0;
            foreach (DRShowRelicList target in relicDictionary.Values)
            {
                if (count < DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems.Length && RelicListTable[DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems[count].m_iItemIndex].Rank == DRDefine.RankGrade.Rank_A)
                {
                    Common.Packet.CS_ITEM_INFO temp = new Common.Packet.CS_ITEM_INFO();
                    temp = DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems[FirstCount];
                    DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems[FirstCount] = DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems[count];
                    DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems[count] = temp;
                    FirstCount++;
                }
                count++;
            }


            count = 0;
            foreach (DRShowRelicList target in relicDictionary.Values)
            {
                if (count < DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems.Length && RelicListTable[DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems[count].m_iItemIndex].Rank == DRDefine.RankGrade.Rank_B)
                {
                    Common.Packet.CS_ITEM_INFO temp = new Common.Packet.CS_ITEM_INFO();
                    temp = DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems[FirstCount];
                    DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems[FirstCount] = DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems[count];
                    DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems[count] = temp;
                    FirstCount++;
                }
                count++;
            }


            count = 0;
            foreach (DRShowRelicList target in relicDictionary.Values)
            {
                if (count < DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems.Length && RelicListTable[DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems[count].m_iItemIndex].Rank == DRDefine.RankGrade.Rank_C)
                {
                    Common.Packet.CS_ITEM_INFO temp = new Common.Packet.CS_ITEM_INFO();
                    temp = DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems[FirstCount];
                    DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems[FirstCount] = DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems[count];
                    DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems[count] = temp;
                    FirstCount++;
                }
                count++;
            }


            count = 0;
            foreach (DRShowRelicList target in relicDictionary.Values)
            {
                if (count < DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems.Length && RelicListTable[DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems[count].m_iItemIndex].Rank == DRDefine.RankGrade.Rank_D)
                {
                    Common.Packet.CS_ITEM_INFO temp = new Common.Packet.CS_ITEM_INFO();
                    temp = DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems[FirstCount];
                    DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems[FirstCount] = DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems[count];
                    DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems[count] = temp;
                    FirstCount++;
                }
                count++;
            }

            // Entry n takes owned item n: it is renamed to that item's index, its icon and grade
            // are reset, and it is flagged equipped when a slot holds it or owned otherwise.
            count = 0;
            foreach (DRShowRelicList target in relicDictionary.Values)
            {
                if (count < DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems.Length)
                {
                    target.gameObject.name = DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems[count].m_iItemIndex.ToString();
                    DRShowRelicList listItem = target.GetComponent<DRShowRelicList>();
                    target.gameObject.transform.FindChild("Btn_Relic_01").gameObject.GetComponent<UISprite>().spriteName = RelicListTable[DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems[count].m_iItemIndex].relic_iconRSC;
                    target.gameObject.transform.localScale = DefaultRelicScale;
                    target.gameObject.transform.FindChild("Btn_Relic_Select").GetComponent<UISprite>().color = new Color(255f, 255f, 255f, 255f);
                    target.gameObject.transform.FindChild("Btn_Relic_Select").gameObject.SetActive(false);

                    listItem.Grade.spriteName = RelicGradeSetting(RelicListTable[DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems[count].m_iItemIndex].Rank);

                    if (DRDataStorageMgr.instance.GetEquipItemInfo() != null && DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex1 == int.Parse(target.gameObject.name))//장착.
                    {
                        target.OnEvent(count, RelicListTable[(int.Parse(target.gameObject.name))].Name, this.gameObject, true, false, false);
                    }
                    else if (DRDataStorageMgr.instance.GetEquipItemInfo() != null && DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex2 == int.Parse(target.gameObject.name))//장착.
                    {
                        target.OnEvent(count, RelicListTable[(int.Parse(target.gameObject.name))].Name, this.gameObject, true, false, false);
                    }
                    else if (DRDataStorageMgr.instance.GetEquipItemInfo() != null && DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex3 == int.Parse(target.gameObject.name))//장착.
                    {
                        target.OnEvent(count, RelicListTable[(int.Parse(target.gameObject.name))].Name, this.gameObject, true, false, false);
                    }
                    else//보유한 아티팩트
                    {
                        target.OnEvent(0, RelicListTable[DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems[count].m_iItemIndex].Name, this.gameObject, false, false, true);
                    }

                }
                else
                {
                    // Entries beyond the owned count are named "0" and hidden. SettingGatchaPanel
                    // turns them back on.
                    target.name = "0";
                    target.gameObject.SetActive(false);
                }
                count++;
            }
        }

        // Selects the first entry in both the info panel and the grid, then loads its upgrade
        // costs. When there are no owned items, the entry at position 0 is used with its current
        // name.
        if (DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems.Length > 0)
        {
            OnRenewList(int.Parse(relicDictionary[0].gameObject.name), false, false, false);
            OnSelecte(relicDictionary[0].gameObject.name, int.Parse(relicDictionary[0].gameObject.name));
        }

        RelecUpgradeTitle.SetActive(true);
        RelicIndex = int.Parse(relicDictionary[0].gameObject.name);

        Relic_DragPanel.ResetPosition();
        ChangeUpgradeSlot(int.Parse(relicDictionary[0].gameObject.name));
    }
    //가차 화면
    private void SettingGatchaPanel()
    {
        // Rebuilds the grid for the identify view with the same family filter as Start. It reuses
        // the existing entries by position instead of creating new ones, turns each used entry
        // back on, and selects the first.
        SelectedRelic = 0;
        if (DRDataStorageMgr.instance.GetMemberInfo() == null ||
            DRDataStorageMgr.instance.GetMemberItemInfo() == null ||
            DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems == null)
        {
            return;
        }

        int ShowRelicCount = 0;
        bool FirstCheck = false;
        // This loop variable is a local named RelicIndex, so the field RelicIndex keeps its value
        // during the rebuild.
        foreach (int RelicIndex in RelicListTable.Keys)
        {
            bool HaveCheck = false;
            int TempCheck = 0;
            if (DRDataStorageMgr.instance.GetMemberInfo() != null &&
                DRDataStorageMgr.instance.GetMemberItemInfo() != null &&
                DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems != null)
            {
                foreach (Common.Packet.CS_ITEM_INFO item in DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems)
                {
                    if (item == null)
                        continue;
                    if (RelicListTable[item.m_iItemIndex].maxlv_index == RelicListTable[RelicIndex].maxlv_index)
                    {
                        TempCheck = item.m_iItemIndex;
                        HaveCheck = true;
                        break;
                    }
                }
            }

            if (HaveCheck && TempCheck != RelicIndex)
                continue;

            if (RelicListTable[RelicIndex].Level != 1 && HaveCheck == false)
                continue;

            // Entries are reused in the order Start placed them, so each position keeps its grid
            // spot and only its content changes.
            DRShowRelicList listItem = relicDictionary[ShowRelicCount];
            listItem.gameObject.SetActive(true);



            SettingRelicObject(listItem, ShowRelicCount, RelicIndex, HaveCheck);
            ShowRelicCount++;
            if (!FirstCheck)
            {
                FirstCheck = true;
                firstChooseName = listItem.gameObject.name;
            }
        }
        if (DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems.Length > 0)
        {
            OnRenewList(int.Parse(relicDictionary[0].gameObject.name), false, false, false);
            OnSelecte(relicDictionary[0].gameObject.name, int.Parse(relicDictionary[0].gameObject.name));
        }

        Relic_DragPanel.ResetPosition();
    }

    /// <summary>
    /// Fills the upgrade view for relic index. When its Level equals the Level of its family's
    /// maxlv_index row, costs and ratio show 0, both upgrade buttons turn off and the end marker
    /// shows. Otherwise the next_index row's gold price, drill-stone price and ratio fill both
    /// label sets.
    /// </summary>
    public void ChangeUpgradeSlot(int index)
    {
        Debug.Log(" ChangeUpgradeSlot     bool index = " + index);
        if (RelicListTable[index].Level == RelicListTable[RelicListTable[index].maxlv_index].Level)
        {
            RelicUpgradeSprite.spriteName = RelicListTable[index].relic_iconRSC;
            RelicUpgradeGoldLabel.text = "0";
            RelicUpgradeMarbleLabel.text = "0";
            RelicUpgradeGoldPercentLabel.text = string.Format("{0}%", 0);
            RelicUpgradeGoldLabel_Dummy.text = "0";
            RelicUpgradeMarbleLabel_Dummy.text = "0";
            RelicUpgradeGoldPercentLabel_Dummy.text = string.Format("{0}%", 0);
            RelicUpgradeBtn.GetComponent<UIButton>().isEnabled = false;
            RelicAdvUpgradeBtn.GetComponent<UIButton>().isEnabled = false;
            Upgrade_End_Object.SetActive(true);
        }
        else
        {
            RelicUpgradeSprite.spriteName = RelicListTable[index].relic_iconRSC;
            // Costs come from the next level's row. For example, a level-3 relic whose next_index
            // row has upgrade_goldprice 500 shows "500", the same value UpgradeRelic checks
            // against.
            RelicUpgradeGoldLabel.text = RelicListTable[RelicListTable[index].next_index].upgrade_goldprice.ToString();
            RelicUpgradeMarbleLabel.text = RelicListTable[RelicListTable[index].next_index].upgrade_drprice.ToString();
            RelicUpgradeGoldPercentLabel.text = string.Format("{0}%", RelicListTable[RelicListTable[index].next_index].upgrade_ratio);
            RelicUpgradeGoldLabel_Dummy.text = RelicListTable[RelicListTable[index].next_index].upgrade_goldprice.ToString();
            RelicUpgradeMarbleLabel_Dummy.text = RelicListTable[RelicListTable[index].next_index].upgrade_drprice.ToString();
            RelicUpgradeGoldPercentLabel_Dummy.text = string.Format("{0}%", RelicListTable[RelicListTable[index].next_index].upgrade_ratio);

            Upgrade_End_Object.SetActive(false);
            RelicUpgradeBtn.GetComponent<UIButton>().isEnabled = true;
            RelicAdvUpgradeBtn.GetComponent<UIButton>().isEnabled = true;
        }
    }


    /// <summary>
    /// Moves the tutorial tip from the first tooltip to the second.
    /// </summary>
    public void TooltipFirst()
    {
        ToolTip1.SetActive(false);
        ToolTip2.SetActive(true);
    }

    /// <summary>
    /// Hides the second tooltip, which ends the sequence.
    /// </summary>
    public void TooltipSecond()
    {
        ToolTip2.SetActive(false);
    }

    //유물가챠 툴팁
    public void GatchaTooltipOpen()
    {
        ToolTip1.SetActive(true);
    }

    /// <summary>
    /// Opens the upgrade view's tooltip; UpgradeTooltipEnd closes it.
    /// </summary>
    public void UpgradeTooltipOpen()
    {
        ToolTip3.SetActive(true);
    }

    public void UpgradeTooltipEnd()
    {
        ToolTip3.SetActive(false);
    }
}
