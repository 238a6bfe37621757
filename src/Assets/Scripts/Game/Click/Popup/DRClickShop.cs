/*
 * Runs a store popup where the player buys, equips and unequips stackable booster items and spends
 * gold on HP, oxygen and drill level upgrades. InitClickShop must run first. It loads the item and
 * ability tables, reads owned quantities into ItemCount and gives each listed item a running index
 * in IndexRefer. It then starts UnequipItemDelay, which rebuilds the slot map ItemSlotInfo from
 * the seven booster fields of the stored equip info. Selecting an item (SetCurrentItemID) or an
 * upgrade tab (ClickHPUpgrade, ClickO2Upgrade, ClickDrillUpgrade) fills the shared detail labels
 * and buttons, and CurState and CurrentItemID record which one is shown. The equip, unequip and
 * stack methods keep ItemSlotInfo, DRGameMgr's equip list, the per-item "equip" markers and the
 * stored equip info in step.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Common.Packet;
using LitJson;
using Common;

/// <summary>
/// MonoBehaviour wired through inspector fields. Most methods reach the UI by child name lookups
/// under Parent_Btn_Store_Mid and Parent_Btn_Store_Top, so renaming scene objects breaks those
/// lookups.
/// </summary>
public class DRClickShop : MonoBehaviour {
	public GameObject Store_Panel;
	public GameObject Rank_DataRoot;
    public GameObject Base_Panel_top_right;
    public GameObject Base_Panel_Ready;
    
    
	public GameObject ItemChild;
	/// <summary>
	/// Parent of the item buttons. Each button child is named with its item ID as a string, which
	/// is how FindChild(key.ToString()) finds an item's button, count sprites, highlight and
	/// "equip" marker. It also holds ItemChild_1 to ItemChild_8, which carry DRShowItemList.
	/// </summary>
	public GameObject Parent_Btn_Store_Mid;
	/// <summary>
	/// Holds the three upgrade tabs, looked up by name as Btn_Store_DR, Btn_Store_HP and
	/// Btn_Store_O2. Each has its own level digit sprites and an over-sprite used as the selection
	/// highlight.
	/// </summary>
	public GameObject Parent_Btn_Store_Top;
	public GameObject Btn_Store_Buy;
	public GameObject Btn_Store_Equip;
	public GameObject Btn_Store_unEquip;
	public GameObject Btn_Store_Upgrade;
	public GameObject Btn_Store_Full_Upgrade;
    
    /// <summary>
    /// Purchase button used only for the RandomBooster item. SetCurrentItemID shows it in place of
    /// the equip buttons.
    /// </summary>
    public GameObject Btn_Store_BuyDrill;
    
	/// <summary>
	/// Lock overlay on the drill tab, shown or hidden by DrillLevelUp_LockCheck.
	/// </summary>
	public GameObject DrillBtn_LockBtn;

    /// <summary>
    /// Banner whose Gamble_Label child shows the name of the active booster-effect item. Open and
    /// OnRandomBooster fill it.
    /// </summary>
    public GameObject Gamble_msg;
    public GameObject Gamble_Fx;

	public UILabel Store_BG_Item_Desc_Label;
	public UILabel Store_BG_Item_Name_Label;
	public UILabel Store_BG_Item_Price_Label;
	public UILabel Store_BG_Item_max_Label;
	public UISprite Store_BG_Sprite_Cost_Mark;
	public UISprite Store_icon_LV_Sprite;
	public UISprite Store_icon_Sprite;

	/// <summary>
	/// Tutorial tooltip objects. Open, InitClickShop and the help handlers at the end of the class
	/// toggle them.
	/// </summary>
	public StoreHelp storeHelp;
	
	/// <summary>
	/// Item table keyed by item ID, taken from DRGameTableMgr in InitClickShop. Most lookups here
	/// index it directly, so an ID that is not in the table throws.
	/// </summary>
	private Dictionary<int, DRItemData> itemData;
	/// <summary>
	/// Maps item ID to its zero-based position among the shop-listed items (gettype 0 or shop
	/// gamble), in the table's key enumeration order. DRGameMgr.IsEquipItem and AddEquipItem take
	/// this position, not the item ID.
	/// </summary>
	private Dictionary<int, int> IndexRefer;
	/// <summary>
	/// Maps item ID to owned quantity. At init only items with a quantity above 0 get an entry.
	/// Later entries are added by the stack methods and may reach 0 or below.
	/// </summary>
	private Dictionary<int, int> ItemCount;
	/// <summary>
	/// Maps slot number to the item ID equipped there. Only keys 1 to 7 are ever added. A slot
	/// whose value is 0 is treated as free by the slot-picking code in EquipItem and AddStackItem.
	/// </summary>
	private Dictionary<int, int> ItemSlotInfo;

	public Vector3 DefaultLinePos1 = new Vector3(-320.0f, 40.0f, -150.0f);
	public Vector3 DefaultLinePos2 = new Vector3(-320.0f, -165.0f, -150.0f);
	public float ItemPosInterval = 205.0f;

	/// <summary>
	/// Which upgrade tab is selected. None means an item is selected instead, and
	/// ClickUpgradeButton then does nothing.
	/// </summary>
	private enum eClick_Store_Top
	{
		Error = -1,
		None = 0,
		HP,
		O2,
		Drill,
	}

	private eClick_Store_Top CurState;
	/// <summary>
	/// Item shown in the detail area. InitClickShop sets it to 110010 and ShowStorePanel clicks
	/// that item's button, so a child with that name must exist.
	/// </summary>
	private int CurrentItemID;
	
	/// <summary>
	/// Ability rows keyed by a kind base plus the current level: 1000 + HP level, 2000 + oxygen
	/// level and 5000 + drill level. A row's next_index points at the next level's row. When that
	/// row is missing, the level is treated as maxed.
	/// </summary>
	private Dictionary<int, DRCharacterAbilityData> characterAbilityTable;

    /// <summary>
    /// Item ID of the ticket-bought random booster. It gets the BuyDrill button instead of equip or
    /// unequip, and is skipped by the equip-state check in SetCurrentItemID.
    /// </summary>
    private const int RandomBooster = 119999;

    /// <summary>
    /// True from the start of InitClickShop until UnequipItemDelay finishes. OnUnequipMsg is
    /// ignored outside that window.
    /// </summary>
    private bool isInit = false;
    /// <summary>
    /// Handshake flag: OnUnequipMsg sets it and updateUnequipMsg polls it. UnequipItemDelay clears
    /// it before and after each wait.
    /// </summary>
    private bool onUnequip = false;

    /// <summary>
    /// Most recently equipped item. When DRGameMgr already reports seven equipped items, EquipItem
    /// targets this item's slot and EquipStackItem removes this item from the equip list to make
    /// room.
    /// </summary>
    private int lastSelectedItem;

	/// <summary>
	/// Drops the inspector references. It empties and releases the three dictionaries built in
	/// InitClickShop. itemData is only set to null, not cleared.
	/// </summary>
	private void OnDestroy()
	{
        Store_Panel = null;
        Rank_DataRoot = null;
        Base_Panel_top_right = null;
        Base_Panel_Ready = null;

        ItemChild = null;
        Parent_Btn_Store_Mid = null;
        Parent_Btn_Store_Top = null;
        Btn_Store_Buy = null;
        Btn_Store_Equip = null;
        Btn_Store_unEquip = null;
        Btn_Store_Upgrade = null;
        Btn_Store_BuyDrill = null;
        Btn_Store_Full_Upgrade = null;
        Gamble_msg = null;

        Store_BG_Item_Desc_Label = null;
        Store_BG_Item_Name_Label = null;
        Store_BG_Item_Price_Label = null;
        Store_BG_Item_max_Label = null;
        Store_BG_Sprite_Cost_Mark = null;
        Store_icon_LV_Sprite = null;
        Store_icon_Sprite = null;
		
        this.itemData = null;

        if(this.IndexRefer != null)
		{
			this.IndexRefer.Clear();
            this.IndexRefer = null;
		}
		
		if(this.ItemCount != null)
		{
			this.ItemCount.Clear();
            this.ItemCount = null;
		}

        if(this.ItemSlotInfo != null)
        {
            this.ItemSlotInfo.Clear();
            this.ItemSlotInfo = null;
        }
	}

	/// <summary>
	/// Must run before Open, SetCurrentItemID or any stack method, since they all index the
	/// dictionaries created here. isInit is raised first so OnUnequipMsg is accepted while the
	/// coroutine started at the end is still running.
	/// </summary>
	public void InitClickShop()
	{
        isInit = true;

		CurState = eClick_Store_Top.None;

		this.itemData = (Dictionary<int, DRItemData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.ItemTable);

		this.IndexRefer = new Dictionary<int, int>();
		this.ItemCount = new Dictionary<int, int>();
		this.ItemSlotInfo = new Dictionary<int, int>();

		// Incremented only for items that pass the gettype filter below. IndexRefer values are
		// therefore contiguous (0, 1, 2, …) in key enumeration order, with no gaps for skipped
		// items.
		int tableIndex = 0; 

		storeHelp.Top_Btn_Help.SetActive(true);
		storeHelp.Mid_Btn_Help.SetActive(true);

		characterAbilityTable = (Dictionary<int, DRCharacterAbilityData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.CharacterAbilityTable);

        // Sets the drill tab lock from the current HP, oxygen and user levels before anything is
        // shown.
        DrillLevelUp_LockCheck();

		CurrentItemID = 110010;

        // 클릭 상점에서 사용하는 버튼 ID 등록
        for (int i = 1; i < 9; i++)
            Parent_Btn_Store_Mid.transform.FindChild(string.Format("ItemChild_{0}", i)).GetComponent<DRShowItemList>().SetName();

		foreach(int key in this.itemData.Keys)
		{
			int tempSize = 0;

            // Scans the owned booster list once per table key. A key with no entry, or a zero or
            // negative quantity, keeps tempSize at 0 and gets no ItemCount entry. The break stops
            // at the first positive match, so Add runs at most once per key.
            if (DRDataStorageMgr.instance.GetMemberItemInfo() != null &&
                DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems != null)
            {
                foreach (CS_ITEM_INFO item in DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems)
                {
                    if (null == item) continue;
                    if (item.m_iItemIndex == key)
                    {
                        if (item.m_iQuantity <= 0)
                            continue;
                        this.ItemCount.Add(item.m_iItemIndex, item.m_iQuantity);
                        tempSize = item.m_iQuantity;
                        break;
                    }
                }
            }
			
			// Items that are neither gettype 0 nor shop gamble are skipped after the quantity
			// lookup. Their owned count can still sit in ItemCount, but they get no badge and no
			// IndexRefer position.
			if((int)this.itemData[key].gettype != 0 && this.itemData[key].gettype != DRItemData.DRItemGetType.DRITEM_GETTYPE_SHOP_GAMBLE)
				continue;
		
			// Resets both digit sprites to the two-digit layout first. Only the over-99 branch
			// moves them further left, so a count that drops back down returns to this layout.
			this.Parent_Btn_Store_Mid.transform.FindChild(key.ToString()).FindChild("Btn_Store_Base_Count_01_Sprite").localPosition = new Vector3(37.24229f, 64.47755f, 0f);
			this.Parent_Btn_Store_Mid.transform.FindChild(key.ToString()).FindChild("Btn_Store_Base_Count_02_Sprite").localPosition = new Vector3(72.43152f, 64.47755f, 0f);

			// Badge layout by count. Below 10, only sprite 02 is shown, e.g. 7 gives
			// Img_ShopNum_7. From 10 to 99, sprite 01 shows the tens and 02 the ones, e.g. 42
			// gives 4 and 2. Above 99, both show 9 and sprite 03 appears. A count of 0 shows
			// Img_ShopNum_0.
			if(tempSize < 10)
			{
				if(this.Parent_Btn_Store_Mid.transform.FindChild(key.ToString()) != null)
				{
					if(this.Parent_Btn_Store_Mid.transform.FindChild(key.ToString()).FindChild("Btn_Store_Base_Count_01_Sprite") != null)
						this.Parent_Btn_Store_Mid.transform.FindChild(key.ToString()).FindChild("Btn_Store_Base_Count_01_Sprite").gameObject.SetActive(false);
					
					if(this.Parent_Btn_Store_Mid.transform.FindChild(key.ToString()).FindChild("Btn_Store_Base_Count_03_Sprite") != null)
						this.Parent_Btn_Store_Mid.transform.FindChild(key.ToString()).FindChild("Btn_Store_Base_Count_03_Sprite").gameObject.SetActive(false);
					
					if(this.Parent_Btn_Store_Mid.transform.FindChild(key.ToString()).FindChild("Btn_Store_Base_Count_02_Sprite") != null)
						this.Parent_Btn_Store_Mid.transform.FindChild(key.ToString()).FindChild("Btn_Store_Base_Count_02_Sprite").GetComponent<UISprite>().spriteName = string.Format("Img_ShopNum_{0}", tempSize);
				}
			}
			else if(tempSize > 99)
			{
				if(this.Parent_Btn_Store_Mid.transform.FindChild(key.ToString()) != null)
				{
					if(this.Parent_Btn_Store_Mid.transform.FindChild(key.ToString()).FindChild("Btn_Store_Base_Count_01_Sprite") != null)
					{
						this.Parent_Btn_Store_Mid.transform.FindChild(key.ToString()).FindChild("Btn_Store_Base_Count_01_Sprite").localPosition = new Vector3(12.90484f, 64.47755f, 0f);
						this.Parent_Btn_Store_Mid.transform.FindChild(key.ToString()).FindChild("Btn_Store_Base_Count_01_Sprite").gameObject.SetActive(true);
						this.Parent_Btn_Store_Mid.transform.FindChild(key.ToString()).FindChild("Btn_Store_Base_Count_01_Sprite").GetComponent<UISprite>().spriteName = "Img_ShopNum_9";
					}
					
					if(this.Parent_Btn_Store_Mid.transform.FindChild(key.ToString()).FindChild("Btn_Store_Base_Count_02_Sprite") != null)
					{
						this.Parent_Btn_Store_Mid.transform.FindChild(key.ToString()).FindChild("Btn_Store_Base_Count_02_Sprite").GetComponent<UISprite>().spriteName = "Img_ShopNum_9";
						this.Parent_Btn_Store_Mid.transform.FindChild(key.ToString()).FindChild("Btn_Store_Base_Count_02_Sprite").localPosition = new Vector3(48.09602f, 64.47755f, 0f);
						// Sprite 03 is turned on here only when sprite 02 exists, and it is looked
						// up without its own null check.
						this.Parent_Btn_Store_Mid.transform.FindChild(key.ToString()).FindChild("Btn_Store_Base_Count_03_Sprite").gameObject.SetActive(true);
					}
				}
			}
			else
			{
				if(this.Parent_Btn_Store_Mid.transform.FindChild(key.ToString()) != null)
				{
					if(this.Parent_Btn_Store_Mid.transform.FindChild(key.ToString()).FindChild("Btn_Store_Base_Count_01_Sprite") != null)
					{
						this.Parent_Btn_Store_Mid.transform.FindChild(key.ToString()).FindChild("Btn_Store_Base_Count_01_Sprite").gameObject.SetActive(true);
						this.Parent_Btn_Store_Mid.transform.FindChild(key.ToString()).FindChild("Btn_Store_Base_Count_01_Sprite").GetComponent<UISprite>().spriteName = string.Format("Img_ShopNum_{0}", tempSize / 10);
					}
					
					if(this.Parent_Btn_Store_Mid.transform.FindChild(key.ToString()).FindChild("Btn_Store_Base_Count_03_Sprite") != null)
						this.Parent_Btn_Store_Mid.transform.FindChild(key.ToString()).FindChild("Btn_Store_Base_Count_03_Sprite").gameObject.SetActive(false);
					
					if(this.Parent_Btn_Store_Mid.transform.FindChild(key.ToString()).FindChild("Btn_Store_Base_Count_02_Sprite") != null)
						this.Parent_Btn_Store_Mid.transform.FindChild(key.ToString()).FindChild("Btn_Store_Base_Count_02_Sprite").GetComponent<UISprite>().spriteName = string.Format("Img_ShopNum_{0}", tempSize % 10);
				}
			}
			
			// Removing before Add keeps Dictionary.Add from throwing if the key is already
			// present.
			if(this.IndexRefer.ContainsKey(key))
				this.IndexRefer.Remove(key);
			
			this.IndexRefer.Add(key, tableIndex);
			
			++tableIndex;
		}
        // Started only after the loop, because the coroutine reads ItemCount and IndexRefer, which
        // must be fully built by then.
        StartCoroutine(UnequipItemDelay());
	}

    /// <summary>
    /// Sets the flag that updateUnequipMsg polls. Calls are ignored unless the slot rebuild started
    /// by InitClickShop is still running.
    /// </summary>
    public void OnUnequipMsg()
    {
        if(isInit == false)
        {
            return;
        }
        onUnequip = true;
    }

    /// <summary>
    /// Checks onUnequip every 0.1 seconds and ends when it becomes true. There is no timeout, so
    /// UnequipItemDelay waits for as long as the flag stays false.
    /// </summary>
    private IEnumerator updateUnequipMsg()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.1f);

            if (onUnequip == true)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Rebuilds ItemSlotInfo from m_iBoosterIndex1 to m_iBoosterIndex7 of the stored equip info,
    /// one table key at a time. An equipped item that is not owned gets an unequip packet for its
    /// slot, and the loop waits for OnUnequipMsg. Otherwise the slot is recorded and AddStackItem
    /// redraws the badge. Because the checks form an else-if chain, a key matching several slot
    /// fields is handled only for the first one.
    /// </summary>
    private IEnumerator UnequipItemDelay()
    {
        // Defers the rebuild by one frame after InitClickShop returns.
        yield return null;

        // Clears any earlier flag so the first wait below needs a fresh OnUnequipMsg.
        onUnequip = false;

        foreach (int key in this.itemData.Keys)
        {
            if (DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex1 == key)
            {
                if (this.ItemCount.ContainsKey(key) == false || this.ItemCount[key] <= 0)
                {
                    // The slot is not added to ItemSlotInfo, so EquipItem later sees it as missing
                    // and can reuse it.
                    DRNetworkMgr.instance.SEND_PACKET_CG_GAME_BOOSTER_UNEQUIP_SYN(key, 1);
                    yield return StartCoroutine(updateUnequipMsg());
                    // Reset so the next unowned slot again waits for its own message.
                    onUnequip = false;

                    continue;
                }
                
                if (ItemSlotInfo.ContainsKey(1))
                {
                    ItemSlotInfo.Remove(1);
                }

                // AddStackItem reads ItemCount[key], which the check above guarantees exists. With
                // isBuy false it may mark the item equipped in DRGameMgr, but it does not touch
                // ItemSlotInfo, so the Add below cannot collide.
                AddStackItem(key);

                ItemSlotInfo.Add(1, DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex1);
            }

            else if (DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex2 == key)
            {
                if (this.ItemCount.ContainsKey(key) == false || this.ItemCount[key] <= 0)
                {
                    DRNetworkMgr.instance.SEND_PACKET_CG_GAME_BOOSTER_UNEQUIP_SYN(key, 2);
                    yield return StartCoroutine(updateUnequipMsg());
                    onUnequip = false;

                    continue;
                }
                if (ItemSlotInfo.ContainsKey(2))
                {
                    ItemSlotInfo.Remove(2);
                }

                AddStackItem(key);
                ItemSlotInfo.Add(2, DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex2);
            }
            else if (DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex3 == key)
            {
                if (this.ItemCount.ContainsKey(key) == false || this.ItemCount[key] <= 0)
                {
                    DRNetworkMgr.instance.SEND_PACKET_CG_GAME_BOOSTER_UNEQUIP_SYN(key, 3);
                    yield return StartCoroutine(updateUnequipMsg());
                    onUnequip = false;

                    continue;
                }
                if (ItemSlotInfo.ContainsKey(3))
                {
                    ItemSlotInfo.Remove(3);
                }

                AddStackItem(key);
                ItemSlotInfo.Add(3, DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex3);
                // lastSelectedItem is updated only for slots 3 to 7. After the rebuild it holds
                // the last such key in enumeration order, or keeps its old value if only slots 1
                // and 2 matched.
                lastSelectedItem = key;
            }
            else if (DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex4 == key)
            {
                if (this.ItemCount.ContainsKey(key) == false || this.ItemCount[key] <= 0)
                {
                    DRNetworkMgr.instance.SEND_PACKET_CG_GAME_BOOSTER_UNEQUIP_SYN(key, 4);
                    yield return StartCoroutine(updateUnequipMsg());
                    onUnequip = false;

                    continue;
                }
                if (ItemSlotInfo.ContainsKey(4))
                {
                    ItemSlotInfo.Remove(4);
                }

                AddStackItem(key);
                ItemSlotInfo.Add(4, DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex4);
                lastSelectedItem = key;
            }
            else if (DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex5 == key)
            {
                if (this.ItemCount.ContainsKey(key) == false || this.ItemCount[key] <= 0)
                {
                    DRNetworkMgr.instance.SEND_PACKET_CG_GAME_BOOSTER_UNEQUIP_SYN(key, 5);
                    yield return StartCoroutine(updateUnequipMsg());
                    onUnequip = false;

                    continue;
                }
                if (ItemSlotInfo.ContainsKey(5))
                {
                    ItemSlotInfo.Remove(5);
                }

                AddStackItem(key);
                ItemSlotInfo.Add(5, DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex5);
                lastSelectedItem = key;
            }
            else if (DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex6 == key)
            {
                if (this.ItemCount.ContainsKey(key) == false || this.ItemCount[key] <= 0)
                {
                    DRNetworkMgr.instance.SEND_PACKET_CG_GAME_BOOSTER_UNEQUIP_SYN(key, 6);
                    yield return StartCoroutine(updateUnequipMsg());
                    onUnequip = false;

                    continue;
                }
                if (ItemSlotInfo.ContainsKey(6))
                {
                    ItemSlotInfo.Remove(6);
                }

                AddStackItem(key);
                ItemSlotInfo.Add(6, DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex6);
                lastSelectedItem = key;
            }
            else if (DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex7 == key)
            {
                if (this.ItemCount.ContainsKey(key) == false || this.ItemCount[key] <= 0)
                {
                    DRNetworkMgr.instance.SEND_PACKET_CG_GAME_BOOSTER_UNEQUIP_SYN(key, 7);
                    yield return StartCoroutine(updateUnequipMsg());
                    onUnequip = false;

                    continue;
                }
                if (ItemSlotInfo.ContainsKey(7))
                {
                    ItemSlotInfo.Remove(7);
                }

                AddStackItem(key);
                ItemSlotInfo.Add(7, DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex7);
                lastSelectedItem = key;
            }
        }

        // From here on, OnUnequipMsg calls are ignored.
        isInit = false;
    }
	
	/// <summary>
	/// Shows the store unless the settings window is open, in which case nothing happens at all. It
	/// hides the 3D models and the top-right UI, and pauses the ranking timer, which Close
	/// restarts.
	/// </summary>
	public void Open()
	{
		// The spot window call is made only outside the base, and it runs even when the settings
		// check below blocks the rest.
		if(DRGameMgr.instance.isBase == false)
		{
			DRMainUIStateMgr.instance.SpotWindow.CheckMainAppearSpotWindow(false, 1, 0, 1);
		}

		if (DRMainUIStateMgr.instance.IsShowSetting () == false) 
		{
            // Tutorial mode opens the first tooltip with its Next button. ClickTopHelp opens the
            // same tooltip with the End button instead.
            if (DRMainUIStateMgr.instance.IsShowLighty() == true)
            {
                storeHelp.Tooltip_1.SetActive(true);
                storeHelp.Tooltip_Btn_End_1.SetActive(false);
                storeHelp.Tooltip_Btn_Next_1.SetActive(true);
            }

			DRMainUIStateMgr.instance.SetPanelState (DRMainUIStateMgr.PopupPanelState.StorePanel);
            // Re-enables the action buttons in case an earlier step left their colliders off.
            ButtonColliderEnable(true);
            StartCoroutine(this.ShowStorePanel());
            DRGameMgr.instance.ui3DModelPos.gameObject.SetActive(false);
            DRGameMgr.instance.ui3DPetModelPos.gameObject.SetActive(false);
            DRMainUIStateMgr.instance.top_right.gameObject.SetActive(false);

            // m_iBooster_Effect holds an item ID, with 0 meaning none. The banner shows only when
            // that ID exists in the item table.
            if (DRDataStorageMgr.instance.GetMemberInfo().m_iBooster_Effect != 0 && this.itemData.ContainsKey(DRDataStorageMgr.instance.GetMemberInfo().m_iBooster_Effect))
            {
                this.Gamble_msg.SetActive(true);
                this.Gamble_msg.transform.FindChild("Gamble_Label").GetComponent<UILabel>().text = this.itemData[DRDataStorageMgr.instance.GetMemberInfo().m_iBooster_Effect].item_name;
            }

            // Refreshes the level badges and, if a tab is selected, redraws its detail area.
            this.UpdateAbility();
            
            DRClickRanking ranking = DRMainUIStateMgr.instance.BLD_Ranking.GetComponent<DRClickRanking>();
            if (ranking != null)
            {
                ranking.StopRankingTimeCheck();
            }
		}
	}

	/// <summary>
	/// Redraws the three tab badges and icons. The icon name always gets two level digits, e.g.
	/// drill level 7 gives Icon_DR_Lv_07 and level 12 gives Icon_DR_Lv_12. ClickUpgradeButton then
	/// re-renders the selected tab, if any.
	/// </summary>
	public void UpdateAbility()
	{
		ShowAbility(Parent_Btn_Store_Top.transform.FindChild("Btn_Store_DR"), DRDataStorageMgr.instance.GetMemberInfo().m_iDrillLevel);
        Parent_Btn_Store_Top.transform.FindChild("Btn_Store_DR").FindChild("Btn_Store_Drill_01_Sprite").GetComponent<UISprite>().spriteName = string.Format("Icon_DR_Lv_{0}{1}", DRDataStorageMgr.instance.GetMemberInfo().m_iDrillLevel / 10, DRDataStorageMgr.instance.GetMemberInfo().m_iDrillLevel % 10);

		ShowAbility(Parent_Btn_Store_Top.transform.FindChild("Btn_Store_HP"), DRDataStorageMgr.instance.GetMemberInfo().m_iHPLevel);
        Parent_Btn_Store_Top.transform.FindChild("Btn_Store_HP").FindChild("Btn_Store_Drill_01_Sprite").GetComponent<UISprite>().spriteName = string.Format("Icon_HP_Lv_{0}{1}",
                                                                                                                                                       DRDataStorageMgr.instance.GetMemberInfo().m_iHPLevel / 10,
                                                                                                                                                       DRDataStorageMgr.instance.GetMemberInfo().m_iHPLevel % 10);

		ShowAbility(Parent_Btn_Store_Top.transform.FindChild("Btn_Store_O2"), DRDataStorageMgr.instance.GetMemberInfo().m_iOxyLevel);
        Parent_Btn_Store_Top.transform.FindChild("Btn_Store_O2").FindChild("Btn_Store_Drill_01_Sprite").GetComponent<UISprite>().spriteName = string.Format("Icon_O2_Lv_{0}{1}", DRDataStorageMgr.instance.GetMemberInfo().m_iOxyLevel / 10, DRDataStorageMgr.instance.GetMemberInfo().m_iOxyLevel % 10);

		ClickUpgradeButton();
	}
	
	/// <summary>
	/// Draws a level with one or two digit sprites. At 10 or more, Count2 shows the tens (12 gives
	/// 1) and Count1 the ones (2), and the LV label moves to x = -12. Below 10, Count2 is hidden
	/// and the label sits at x = 35.
	/// </summary>
	private void ShowAbility(Transform i_trans, int i_level)
	{
		if(i_level >= 10)
		{
			i_trans.FindChild("Btn_Store_Drill_01_Sprite_LV").localPosition = new Vector3(-12.0f, i_trans.FindChild("Btn_Store_Drill_01_Sprite_LV").localPosition.y, i_trans.FindChild("Btn_Store_Drill_01_Sprite_LV").localPosition.z);

			i_trans.FindChild("Btn_Store_Drill_01_Sprite_Count2").gameObject.SetActive(true);
			i_trans.FindChild("Btn_Store_Drill_01_Sprite_Count2").GetComponent<UISprite>().spriteName = string.Format("Img_ShopNum_{0}", i_level / 10);
			i_trans.FindChild("Btn_Store_Drill_01_Sprite_Count1").GetComponent<UISprite>().spriteName = string.Format("Img_ShopNum_{0}", i_level % 10);
		}
		else
		{
			i_trans.FindChild("Btn_Store_Drill_01_Sprite_LV").localPosition = new Vector3(35.0f, i_trans.FindChild("Btn_Store_Drill_01_Sprite_LV").localPosition.y, i_trans.FindChild("Btn_Store_Drill_01_Sprite_LV").localPosition.z);

			i_trans.FindChild("Btn_Store_Drill_01_Sprite_Count2").gameObject.SetActive(false);
			i_trans.FindChild("Btn_Store_Drill_01_Sprite_Count1").GetComponent<UISprite>().spriteName = string.Format("Img_ShopNum_{0}", i_level);
		}
	}
	
	/// <summary>
	/// Plays the panel animation from the store back to the ranking root and restores everything
	/// Open and ShowStorePanel hid. It also switches off the upgrade effect and restarts the
	/// ranking timer.
	/// </summary>
	public void Close()
	{
		DRMainUIStateMgr.instance.SetPanelState(DRMainUIStateMgr.PopupPanelState.None);
		StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation(
			this.Store_Panel, DRGameMgr.instance.CurResolution, this.Rank_DataRoot, DRGameMgr.instance.CurResolution, DRMainUIStateMgr.UIState.Main));

        Base_Panel_top_right.SetActive(true);
        Base_Panel_Ready.SetActive(true);
        DRGameMgr.instance.ui3DModelPos.gameObject.SetActive(true);
        DRGameMgr.instance.ui3DPetModelPos.gameObject.SetActive(true);
        DRMainUIStateMgr.instance.top_right.gameObject.SetActive(true);

        // Reaches the upgrade effect through DRMainUIStateMgr.BLD_Store's DRClickShop instead of
        // this instance. AbilityUpgrade_ACK finds the same object the same way.
        DRMainUIStateMgr.instance.BLD_Store.GetComponent<DRClickShop>().Store_Panel.transform.FindChild("Store_Right").FindChild("Store_BG").FindChild("jun_item_upgrade").gameObject.SetActive(false);
		
        DRClickRanking ranking = DRMainUIStateMgr.instance.BLD_Ranking.GetComponent<DRClickRanking>();
        if (ranking != null)
        {
            ranking.StartRankingTimeCheck();
        }
	}
	
	/// <summary>
	/// Clicks the current item's button before the panel animation, so the detail area is filled
	/// when it appears. Base_Panel_top_right is hidden only after the animation coroutine finishes.
	/// </summary>
	private IEnumerator ShowStorePanel()
	{
        Base_Panel_Ready.SetActive(false);
        DRMainUIStateMgr.instance.BLD_Ranking.GetComponent<DRClickRanking>().showUserInfo.THIS.SetActive(false);

		Parent_Btn_Store_Mid.transform.FindChild(CurrentItemID.ToString()).GetComponent<DRShowItemList>().Click();

		yield return StartCoroutine( DRGameMgr.instance.PlayMainMenuAnimation(
			this.Rank_DataRoot, DRGameMgr.instance.CurResolution, this.Store_Panel, DRGameMgr.instance.CurResolution, DRMainUIStateMgr.UIState.Store));

        Base_Panel_top_right.SetActive(false);
    }

	/// <summary>
	/// Shows the HP tab. It reads ability row 1000 + HP level, or 1001 without member info. If that
	/// row's next_index row exists, it shows that next row and its gold price, e.g. upg_price 1500
	/// shown as "1,500", with the Upgrade button. Otherwise it shows the current row with the max
	/// message and Full_Upgrade. If row 1000 + level is missing, the labels keep their previous
	/// text.
	/// </summary>
	public void ClickHPUpgrade()
	{
		this.Btn_Store_BuyDrill.SetActive(false);
		this.Btn_Store_Buy.SetActive(false);
		this.Btn_Store_Equip.SetActive(false);
		this.Btn_Store_unEquip.SetActive(false);
		
		this.Store_icon_Sprite.gameObject.SetActive(false);
		
		int index = 0; 
		if(DRDataStorageMgr.instance.GetMemberInfo() != null)
		{
			index = 1000 + DRDataStorageMgr.instance.GetMemberInfo().m_iHPLevel;
		}
		else
		{
			index = 1001; 
		}
		
		DRCharacterAbilityData cur = null;
		
		this.Store_icon_LV_Sprite.gameObject.SetActive(true);
		if(characterAbilityTable.ContainsKey(index))
		{
			if(characterAbilityTable.ContainsKey(characterAbilityTable[index].next_index))
			{
				cur = characterAbilityTable[characterAbilityTable[index].next_index];

				this.Store_icon_LV_Sprite.spriteName = cur.Icon_rsc;
				this.Store_BG_Item_Desc_Label.text = cur.desc;
				this.Store_BG_Item_Name_Label.text = cur.name;
				
				this.Store_BG_Sprite_Cost_Mark.gameObject.SetActive(true);
				this.Store_BG_Sprite_Cost_Mark.spriteName = "Img_gold";
				this.Store_BG_Item_Price_Label.gameObject.SetActive(true);
				this.Store_BG_Item_Price_Label.text = string.Format("{0:#,0}", cur.upg_price);
				this.Store_BG_Item_max_Label.gameObject.SetActive(false);
				
				this.Btn_Store_Upgrade.SetActive(true);
				this.Btn_Store_Full_Upgrade.SetActive(false);
			}
			else
			{
				cur = characterAbilityTable[index];

				this.Store_icon_LV_Sprite.spriteName = cur.Icon_rsc;
				this.Store_BG_Item_Desc_Label.text = cur.desc;
				this.Store_BG_Item_Name_Label.text = cur.name;

				this.Store_BG_Sprite_Cost_Mark.gameObject.SetActive(false);
				this.Store_BG_Item_Price_Label.gameObject.SetActive(false);
				this.Store_BG_Item_max_Label.text = DRNotiMessage.instance.GetMessage(241);
				this.Store_BG_Item_max_Label.gameObject.SetActive(true);
				
				this.Btn_Store_Full_Upgrade.SetActive(true);
				this.Btn_Store_Upgrade.SetActive(false);
			}
		}
		
		// Only the previously selected tab's highlight is cleared here. The item highlight is
		// cleared by OffItemHighlight below.
		if(CurState == eClick_Store_Top.Drill)
		{
			Parent_Btn_Store_Top.transform.FindChild("Btn_Store_DR").FindChild("Btn_Store_Drill_01_Over_Sprite").gameObject.SetActive(false);
		}
		else if(CurState == eClick_Store_Top.O2)
		{
			Parent_Btn_Store_Top.transform.FindChild("Btn_Store_O2").FindChild("Btn_Store_Drill_01_Over_Sprite").gameObject.SetActive(false);
		}
		
		Parent_Btn_Store_Top.transform.FindChild("Btn_Store_HP").FindChild("Btn_Store_Drill_01_Over_Sprite").gameObject.SetActive(true);
		
		CurState = eClick_Store_Top.HP;
		
		OffItemHighlight();

        // HP level is part of the drill lock condition, so the lock is re-evaluated after this tab
        // is shown.
        DrillLevelUp_LockCheck();
	}
	
	/// <summary>
	/// Same flow as ClickHPUpgrade, using ability row 2000 + oxygen level (2001 without member
	/// info) and its own max message.
	/// </summary>
	public void ClickO2Upgrade()
	{
		Btn_Store_BuyDrill.SetActive(false);
		Btn_Store_Buy.SetActive(false);
		Btn_Store_Equip.SetActive(false);
		Btn_Store_unEquip.SetActive(false);

		this.Store_icon_Sprite.gameObject.SetActive(false);
		
		int index = 0; 
		if(DRDataStorageMgr.instance.GetMemberInfo() != null)
		{
			index = 2000 + DRDataStorageMgr.instance.GetMemberInfo().m_iOxyLevel;
		}
		else
		{
			index = 2001; 
		}
		
		DRCharacterAbilityData cur = null;
		
		this.Store_icon_LV_Sprite.gameObject.SetActive(true);
		if(characterAbilityTable.ContainsKey(index))
		{
			if(characterAbilityTable.ContainsKey(characterAbilityTable[index].next_index))
			{
				cur = characterAbilityTable[characterAbilityTable[index].next_index];
				
				this.Store_icon_LV_Sprite.spriteName = cur.Icon_rsc;
				this.Store_BG_Item_Desc_Label.text = cur.desc;
				this.Store_BG_Item_Name_Label.text = cur.name;
				
				this.Store_BG_Sprite_Cost_Mark.gameObject.SetActive(true);
				this.Store_BG_Sprite_Cost_Mark.spriteName = "Img_gold";
				this.Store_BG_Item_Price_Label.gameObject.SetActive(true);
				this.Store_BG_Item_Price_Label.text = string.Format("{0:#,0}", cur.upg_price);
				this.Store_BG_Item_max_Label.gameObject.SetActive(false);

				this.Btn_Store_Full_Upgrade.SetActive(false);
				this.Btn_Store_Upgrade.SetActive(true);
			}
			else
			{
				cur = characterAbilityTable[index];
				
				this.Store_icon_LV_Sprite.spriteName = cur.Icon_rsc;
				this.Store_BG_Item_Desc_Label.text = cur.desc;
				this.Store_BG_Item_Name_Label.text = cur.name;

				this.Store_BG_Sprite_Cost_Mark.gameObject.SetActive(false);
				this.Store_BG_Item_Price_Label.gameObject.SetActive(false);
				this.Store_BG_Item_max_Label.text = DRNotiMessage.instance.GetMessage(242);
				this.Store_BG_Item_max_Label.gameObject.SetActive(true);
				
				this.Btn_Store_Full_Upgrade.SetActive(true);
				this.Btn_Store_Upgrade.SetActive(false);
			}
		}

		if(CurState == eClick_Store_Top.Drill)
		{
			Parent_Btn_Store_Top.transform.FindChild("Btn_Store_DR").FindChild("Btn_Store_Drill_01_Over_Sprite").gameObject.SetActive(false);
		}
		else if(CurState == eClick_Store_Top.HP)
		{
			Parent_Btn_Store_Top.transform.FindChild("Btn_Store_HP").FindChild("Btn_Store_Drill_01_Over_Sprite").gameObject.SetActive(false);
		}
		
		Parent_Btn_Store_Top.transform.FindChild("Btn_Store_O2").FindChild("Btn_Store_Drill_01_Over_Sprite").gameObject.SetActive(true);
		
		CurState = eClick_Store_Top.O2;
		
		OffItemHighlight();

        // Oxygen level is part of the drill lock condition, so the lock is checked again here.
        DrillLevelUp_LockCheck();
	}
	
	/// <summary>
	/// Same flow as ClickHPUpgrade, using row 5000 + drill level (5001 without member info). It
	/// does not re-run DrillLevelUp_LockCheck, since drill level is not part of that condition.
	/// </summary>
	public void ClickDrillUpgrade()
	{
		Btn_Store_BuyDrill.SetActive(false);
		Btn_Store_Buy.SetActive(false);
		Btn_Store_Equip.SetActive(false);
		Btn_Store_unEquip.SetActive(false);
		
		this.Store_icon_Sprite.gameObject.SetActive(false);
		
		int index = 0; 
		if(DRDataStorageMgr.instance.GetMemberInfo() != null)
		{
			index = 5000 + DRDataStorageMgr.instance.GetMemberInfo().m_iDrillLevel;
		}
		else
		{
			index = 5001; 
		}
		
		DRCharacterAbilityData cur = null;
		
		this.Store_icon_LV_Sprite.gameObject.SetActive(true);
		if(characterAbilityTable.ContainsKey(index))
		{
			if(characterAbilityTable.ContainsKey(characterAbilityTable[index].next_index))
			{
				cur = characterAbilityTable[characterAbilityTable[index].next_index];
				
				this.Store_icon_LV_Sprite.spriteName = cur.Icon_rsc;
				this.Store_BG_Item_Desc_Label.text = cur.desc;
				this.Store_BG_Item_Name_Label.text = cur.name;
				
				this.Store_BG_Sprite_Cost_Mark.gameObject.SetActive(true);
				this.Store_BG_Sprite_Cost_Mark.spriteName = "Img_gold";
				this.Store_BG_Item_Price_Label.gameObject.SetActive(true);
				this.Store_BG_Item_Price_Label.text = string.Format("{0:#,0}", cur.upg_price);
				this.Store_BG_Item_max_Label.gameObject.SetActive(false);
				
				this.Btn_Store_Full_Upgrade.SetActive(false);
				this.Btn_Store_Upgrade.SetActive(true);
			}
			else
			{
				cur = characterAbilityTable[index];
				
				this.Store_icon_LV_Sprite.spriteName = cur.Icon_rsc;
				this.Store_BG_Item_Desc_Label.text = cur.desc;
				this.Store_BG_Item_Name_Label.text = cur.name;

				this.Store_BG_Sprite_Cost_Mark.gameObject.SetActive(false);
				this.Store_BG_Item_Price_Label.gameObject.SetActive(false);
				this.Store_BG_Item_max_Label.text = DRNotiMessage.instance.GetMessage(243);
				this.Store_BG_Item_max_Label.gameObject.SetActive(true);
				
				this.Btn_Store_Upgrade.SetActive(false);
				this.Btn_Store_Full_Upgrade.SetActive(true);
			}
		}

		if(CurState == eClick_Store_Top.O2)
		{
			Parent_Btn_Store_Top.transform.FindChild("Btn_Store_O2").FindChild("Btn_Store_Drill_01_Over_Sprite").gameObject.SetActive(false);
		}
		else if(CurState == eClick_Store_Top.HP)
		{
			Parent_Btn_Store_Top.transform.FindChild("Btn_Store_HP").FindChild("Btn_Store_Drill_01_Over_Sprite").gameObject.SetActive(false);
		}
		
		Parent_Btn_Store_Top.transform.FindChild("Btn_Store_DR").FindChild("Btn_Store_Drill_01_Over_Sprite").gameObject.SetActive(true);
		
		CurState = eClick_Store_Top.Drill;
		
		OffItemHighlight();
	}
	
	/// <summary>
	/// Re-renders whichever tab CurState names. With None, which is set whenever an item is
	/// selected, it leaves the detail area alone.
	/// </summary>
	private void ClickUpgradeButton()
	{
		switch(CurState)
		{
		case eClick_Store_Top.HP:
			ClickHPUpgrade();
			break;
		case eClick_Store_Top.O2:
			ClickO2Upgrade();
			break;
		case eClick_Store_Top.Drill:
			ClickDrillUpgrade();
			break;
		}
	}
	
	
	/// <summary>
	/// Turns off the selected item's highlight. It needs a child named CurrentItemID with that
	/// over-sprite, or FindChild returns null and this throws.
	/// </summary>
	private void OffItemHighlight()
	{
		Parent_Btn_Store_Mid.transform.FindChild(CurrentItemID.ToString()).FindChild("Btn_Store_Base_02_01_Over_Sprite").gameObject.SetActive(false);
	}
	
	public int GetCurrentItemID()
	{
		return CurrentItemID;
	}
	
	/// <summary>
	/// Switches the detail area to item i_ID. It clears any tab highlight, sets CurState to None,
	/// highlights only the matching item child, and fills the name, description, price and icon
	/// from itemData. i_ID must exist in itemData, and for any item other than RandomBooster also
	/// in IndexRefer.
	/// </summary>
	public void SetCurrentItemID(int i_ID)
	{
		if(CurState == eClick_Store_Top.O2)
		{
			Parent_Btn_Store_Top.transform.FindChild("Btn_Store_O2").FindChild("Btn_Store_Drill_01_Over_Sprite").gameObject.SetActive(false);
		}
		else if(CurState == eClick_Store_Top.HP)
		{
			Parent_Btn_Store_Top.transform.FindChild("Btn_Store_HP").FindChild("Btn_Store_Drill_01_Over_Sprite").gameObject.SetActive(false);
		}
		else if (CurState == eClick_Store_Top.Drill)
		{
			Parent_Btn_Store_Top.transform.FindChild("Btn_Store_DR").FindChild("Btn_Store_Drill_01_Over_Sprite").gameObject.SetActive(false);
		}

        // RandomBooster shows BuyDrill and hides both equip buttons. Every item, including this
        // one, also shows the normal Buy button.
        if(i_ID == RandomBooster)
        {
            Btn_Store_BuyDrill.SetActive(true);
            Btn_Store_Equip.SetActive(false);
            Btn_Store_unEquip.SetActive(false);
        }
        else
        {
            Btn_Store_BuyDrill.SetActive(false);
        }
        Btn_Store_Buy.SetActive(true);
        Btn_Store_Upgrade.SetActive(false);
        Btn_Store_Full_Upgrade.SetActive(false);
        CurState = eClick_Store_Top.None;

		CurrentItemID = i_ID;
		
		for(int i=0; i<Parent_Btn_Store_Mid.transform.childCount; ++i)
		{
			if(Parent_Btn_Store_Mid.transform.GetChild(i).name == i_ID.ToString())
			{
				Parent_Btn_Store_Mid.transform.GetChild(i).FindChild("Btn_Store_Base_02_01_Over_Sprite").gameObject.SetActive(true);
			}
			else if(Parent_Btn_Store_Mid.transform.GetChild(i).FindChild("Btn_Store_Base_02_01_Over_Sprite"))
			{
				Parent_Btn_Store_Mid.transform.GetChild(i).FindChild("Btn_Store_Base_02_01_Over_Sprite").gameObject.SetActive(false);
			}
		}

        Store_BG_Item_Desc_Label.text = itemData[i_ID].item_desc;
        Store_BG_Item_Name_Label.text = itemData[i_ID].item_name;
        // 게임DB 변경 시 물품 판매에 대한 백업이 되지 않을 가능성이 있으므로 
        // 게임내 DRItemTable의 물품가격설정을 드릴스톤 / 극빙에 대하여 별도 처리함.
        if (itemData[CurrentItemID].ds_price > 0)
        {
            Store_BG_Sprite_Cost_Mark.gameObject.SetActive(true);
            Store_BG_Sprite_Cost_Mark.spriteName = "Img_drillstone";
            Store_BG_Item_Price_Label.gameObject.SetActive(true);
            Store_BG_Item_Price_Label.text = string.Format("{0:#,0}", itemData[i_ID].ds_price);
            Store_BG_Item_max_Label.gameObject.SetActive(false);
        }
        else if (itemData[CurrentItemID].gold_price > 0)
        {
            Store_BG_Sprite_Cost_Mark.gameObject.SetActive(true);
            Store_BG_Sprite_Cost_Mark.spriteName = "Img_gold";
            Store_BG_Item_Price_Label.gameObject.SetActive(true);
            Store_BG_Item_Price_Label.text = string.Format("{0:#,0}", itemData[i_ID].gold_price);
            Store_BG_Item_max_Label.gameObject.SetActive(false);
        }




        if (i_ID != RandomBooster)
        {
            // DRGameMgr tracks equipment by IndexRefer position, so this lookup throws for an item
            // that was filtered out in InitClickShop.
            if (DRGameMgr.instance.IsEquipItem(this.IndexRefer[i_ID]))
            {
                Btn_Store_Equip.SetActive(false);
                Btn_Store_unEquip.SetActive(true);
            }
            else
            {
                Btn_Store_Equip.SetActive(true);
                Btn_Store_unEquip.SetActive(false);
            }
        }


		Store_icon_Sprite.spriteName = itemData[CurrentItemID].item_iconRSC;
		Store_icon_Sprite.gameObject.SetActive(true);
		Store_icon_LV_Sprite.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Equips the selected item, or runs the purchase flow when none is owned. Slot choice depends
	/// on whether DRGameMgr already reports seven equipped items. When it does, the slot holding
	/// lastSelectedItem is reused. When it does not, the first missing slot number is taken, or a
	/// lower slot holding 0.
	/// </summary>
	public void EquipItem()
	{
		if(!ItemCount.ContainsKey(CurrentItemID))
		{
			BuyItem();
			return;
		}
		
		if(ItemCount[CurrentItemID] <= 0)
		{
			BuyItem();
			return;
		}
		
		int lastSlotID = 0;
		int CheckSlot = 0;

        
        
        if(DRGameMgr.instance.EquipItemCount() >= 7)//full equipped already 
        {
            // Finds the slot holding lastSelectedItem. CheckSlot ends as the number of entries in
            // ItemSlotInfo.
            foreach (int keySlot in ItemSlotInfo.Keys)
            {
                if (keySlot < 1 && keySlot > 7)
                    continue;

                if (lastSelectedItem == ItemSlotInfo[keySlot])
                {
                    lastSlotID = keySlot;
                }
                ++CheckSlot;
            }

            // Fewer than seven entries means some slot number is missing from the map while
            // DRGameMgr reports seven, so the first missing number replaces lastSelectedItem's
            // slot.
            if (CheckSlot < 7)
            {
                if (!ItemSlotInfo.ContainsKey(1))
                {
                    lastSlotID = 1;
                }
                else if (!ItemSlotInfo.ContainsKey(2))
                {
                    lastSlotID = 2;
                }
                else if (!ItemSlotInfo.ContainsKey(3))
                {
                    lastSlotID = 3;
                }
                else if (!ItemSlotInfo.ContainsKey(4))
                {
                    lastSlotID = 4;
                }
                else if (!ItemSlotInfo.ContainsKey(5))
                {
                    lastSlotID = 5;
                }
                else if (!ItemSlotInfo.ContainsKey(6))
                {
                    lastSlotID = 6;
                }
                else if (!ItemSlotInfo.ContainsKey(7))
                {
                    lastSlotID = 7;
                }
                
                // The chain stops at the first existing key, so only the lowest present slot is
                // examined. If it holds 0, it overrides the missing-slot choice. For example, {1:
                // A, 2: 0} first picks 3, then keeps 3 because slot 1 holds A.
                if(ItemSlotInfo.ContainsKey(1))
                {
                    if (ItemSlotInfo[1] == 0)
                    {
                        lastSlotID = 1;
                    }
                }
                else if(ItemSlotInfo.ContainsKey(2))
                {
                    if (ItemSlotInfo[2] == 0)
                    {
                        lastSlotID = 2;
                    }
                }
                else if (ItemSlotInfo.ContainsKey(3))
                {
                    if (ItemSlotInfo[3] == 0)
                    {
                        lastSlotID = 3;
                    }
                }
                else if (ItemSlotInfo.ContainsKey(4))
                {
                    if (ItemSlotInfo[4] == 0)
                    {
                        lastSlotID = 4;
                    }
                }
                else if (ItemSlotInfo.ContainsKey(5))
                {
                    if (ItemSlotInfo[5] == 0)
                    {
                        lastSlotID = 5;
                    }
                }
                else if (ItemSlotInfo.ContainsKey(6))
                {
                    if (ItemSlotInfo[6] == 0)
                    {
                        lastSlotID = 6;
                    }
                }
                else if (ItemSlotInfo.ContainsKey(7))
                {
                    if (ItemSlotInfo[7] == 0)
                    {
                        lastSlotID = 7;
                    }

                }

            }

            if (lastSlotID > 0 && lastSlotID <= 7)
            {
                // When the chosen slot is not yet a key, nothing is written here. EquipStackItem
                // adds it anyway.
                if (ItemSlotInfo.ContainsKey(lastSlotID))
                {
                    ItemSlotInfo.Remove(lastSlotID);
                    ItemSlotInfo.Add(lastSlotID, CurrentItemID);
                }

                EquipStackItem(CurrentItemID, lastSlotID);
            }
        }
        else
        {

            // Picks the lowest slot number absent from ItemSlotInfo, leaving 0 if all seven are
            // present.
            if (!ItemSlotInfo.ContainsKey(1))
            {
                lastSlotID = 1;
            }
            else if (!ItemSlotInfo.ContainsKey(2))
            {
                lastSlotID = 2;
            }
            else if (!ItemSlotInfo.ContainsKey(3))
            {
                lastSlotID = 3;
            }
            else if (!ItemSlotInfo.ContainsKey(4))
            {
                lastSlotID = 4;
            }
            else if (!ItemSlotInfo.ContainsKey(5))
            {
                lastSlotID = 5;
            }
            else if (!ItemSlotInfo.ContainsKey(6))
            {
                lastSlotID = 6;
            }
            else if (!ItemSlotInfo.ContainsKey(7))
            {
                lastSlotID = 7;
            }
            // Checked from 7 down to 1, so the lowest slot holding 0 wins over the missing-slot
            // pick. For example, {1: A, 2: 0, 3: B} first picks 4, then 2.
            if (ItemSlotInfo.ContainsKey(7))
            {
                if (ItemSlotInfo[7] == 0)
                {
                    lastSlotID = 7;
                }
            }
            if (ItemSlotInfo.ContainsKey(6))
            {
                if (ItemSlotInfo[6] == 0)
                {
                    lastSlotID = 6;
                }
            }
            if (ItemSlotInfo.ContainsKey(5))
            {
                if (ItemSlotInfo[5] == 0)
                {
                    lastSlotID = 5;
                }
            }
            if (ItemSlotInfo.ContainsKey(4))
            {
                if (ItemSlotInfo[4] == 0)
                {
                    lastSlotID = 4;
                }
            }
            if (ItemSlotInfo.ContainsKey(3))
            {
                if (ItemSlotInfo[3] == 0)
                {
                    lastSlotID = 3;
                }
            }
            if (ItemSlotInfo.ContainsKey(2))
            {
                if (ItemSlotInfo[2] == 0)
                {
                    lastSlotID = 2;
                }
            }
            if (ItemSlotInfo.ContainsKey(1))
            {
                if (ItemSlotInfo[1] == 0)
                {
                    lastSlotID = 1;
                }
            }

            // lastSlotID stays 0 when all seven slots hold real items, and then nothing is
            // equipped. EquipStackItem repeats the Remove and Add below, with the same result.
            if (lastSlotID > 0 && lastSlotID <= 7)
            {
                if (ItemSlotInfo.ContainsKey(lastSlotID))
                {
                    ItemSlotInfo.Remove(lastSlotID);
                }
                ItemSlotInfo.Add(lastSlotID, CurrentItemID);


                Debug.Log("EquipStackItem = 002 ");
                Debug.Log("CurrentItemID ====" + CurrentItemID);
                Debug.Log("lastSlotID ====" + lastSlotID);

                EquipStackItem(CurrentItemID, lastSlotID);
            }
        }
        

	}
	
	/// <summary>
	/// Equips i_ID into i_slot. When DRGameMgr already holds seven items, checked before the new
	/// one is added, it first hides lastSelectedItem's marker and clears it from the equip list. It
	/// then records the slot, registers i_ID with DRGameMgr, copies i_ID into the matching
	/// m_iBoosterIndex fields and saves the equip info.
	/// </summary>
	public void EquipStackItem(int i_ID, int i_slot)
	{
		Parent_Btn_Store_Mid.transform.FindChild(i_ID.ToString()).FindChild("equip").gameObject.SetActive(true);

        if (DRGameMgr.instance.EquipItemCount() >= 7)//full equipped already 
        {
            Parent_Btn_Store_Mid.transform.FindChild(lastSelectedItem.ToString()).FindChild("equip").gameObject.SetActive(false);
            Parent_Btn_Store_Mid.transform.FindChild(i_ID.ToString()).FindChild("equip").gameObject.SetActive(true);
            // Passing null with an index is the same call UnequipStackItem uses to take an item
            // out of DRGameMgr's equip list. This must run before lastSelectedItem is overwritten
            // below.
            DRGameMgr.instance.AddEquipItem(null, this.IndexRefer[lastSelectedItem]);
        }

		if(ItemSlotInfo.ContainsKey(i_slot))
		{
			ItemSlotInfo.Remove(i_slot);
		}
		
		ItemSlotInfo.Add(i_slot, i_ID);
		
		Btn_Store_Equip.SetActive(false);
		Btn_Store_unEquip.SetActive(true);
        lastSelectedItem = i_ID;
        // lastSelectedItem was just set to i_ID, so the index used here is i_ID's own IndexRefer
        // position.
        DRGameMgr.instance.AddEquipItem(this.itemData[i_ID], this.IndexRefer[lastSelectedItem]);

        CS_ITEM_EQUIP_INFO equipInfo = DRDataStorageMgr.instance.GetEquipItemInfo();

		// Every slot mapped to i_ID gets its booster field set. The continue inside the switch
		// moves to the next slot of the foreach. Each field is written on a fresh
		// GetEquipItemInfo() result and on equipInfo, which is the object passed to
		// SetEquipItemInfo.
		if(ItemSlotInfo.ContainsValue(i_ID))
		{
			foreach(int keySlot in ItemSlotInfo.Keys)
			{
				if(ItemSlotInfo[keySlot] == i_ID)
				{
					switch(keySlot)
					{
					case 1:
						DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex1 = i_ID;
                        equipInfo.m_iBoosterIndex1 = i_ID;
						continue;
					case 2:
						DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex2 = i_ID;
                        equipInfo.m_iBoosterIndex2 = i_ID;
						continue;
					case 3:
						DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex3 = i_ID;
                        equipInfo.m_iBoosterIndex3 = i_ID;
						continue;
					case 4:
						DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex4 = i_ID;
                        equipInfo.m_iBoosterIndex4 = i_ID;
						continue;
					case 5:
						DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex5 = i_ID;
                        equipInfo.m_iBoosterIndex5 = i_ID;
						continue;
					case 6:
						DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex6 = i_ID;
                        equipInfo.m_iBoosterIndex6 = i_ID;
						continue;
					case 7:
						DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex7 = i_ID;
                        equipInfo.m_iBoosterIndex7 = i_ID;
						continue;
					}
				}
			}
		}

        DRDataStorageMgr.instance.SetEquipItemInfo(equipInfo);
	}
	
	/// <summary>
	/// Finds the slot holding the current item and unequips it. If several slots hold it, the last
	/// one enumerated is used. If none does, slotID stays 0, and since only keys 1 to 7 are ever
	/// added, UnequipStackItem then changes nothing.
	/// </summary>
	public void UnequipItem()
	{
		int slotID = 0;
		
		if(ItemSlotInfo.ContainsValue(CurrentItemID))
		{
			foreach(int keySlot in ItemSlotInfo.Keys)
			{
				if(ItemSlotInfo[keySlot] == CurrentItemID)
				{
					slotID = keySlot;
				}
			}
		}
		
		UnequipStackItem(slotID);
	}
	
	/// <summary>
	/// Zeroes the slot's booster field, swaps the buttons back to Equip, hides the item's marker,
	/// removes the item from DRGameMgr's equip list and saves the equip info. The slot entry is
	/// removed last because the marker and equip-list steps read ItemSlotInfo[i_slotID].
	/// </summary>
	public void UnequipStackItem(int i_slotID)
	{
		bool removable = false;

        CS_ITEM_EQUIP_INFO equipInfo = DRDataStorageMgr.instance.GetEquipItemInfo();

        if(ItemSlotInfo.ContainsKey(i_slotID))
		{
			removable = true;
			
			switch(i_slotID)
			{
			case 1:
				DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex1 = 0;
                equipInfo.m_iBoosterIndex1 = 0;
				break;
			case 2:
				DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex2 = 0;
                equipInfo.m_iBoosterIndex2 = 0;
				break;
			case 3:
				DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex3 = 0;
                equipInfo.m_iBoosterIndex3 = 0;
				break;
			case 4:
				DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex4 = 0;
                equipInfo.m_iBoosterIndex4 = 0;
				break;
			case 5:
				DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex5 = 0;
                equipInfo.m_iBoosterIndex5 = 0;
				break;
			case 6:
				DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex6 = 0;
                equipInfo.m_iBoosterIndex6 = 0;
				break;
			case 7:
				DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex7 = 0;
                equipInfo.m_iBoosterIndex7 = 0;
				break;
			}

            Btn_Store_Equip.SetActive(true);
            Btn_Store_unEquip.SetActive(false);
			Parent_Btn_Store_Mid.transform.FindChild(ItemSlotInfo[i_slotID].ToString()).FindChild("equip").gameObject.SetActive(false);
            DRGameMgr.instance.AddEquipItem(null, this.IndexRefer[ItemSlotInfo[i_slotID]]);

            DRDataStorageMgr.instance.SetEquipItemInfo(equipInfo);
		}
		
		if(removable)
		{
			ItemSlotInfo.Remove(i_slotID);
		}
	}
	
	/// <summary>
	/// Checks cost and stack limit, then sends the purchase packet. Shop-gamble items go through
	/// the booster effect packet with local gold or drill-stone deduction. All other items use the
	/// booster buy packet and report an analytics event for known IDs. No local item count changes
	/// here.
	/// </summary>
	public void BuyItem()
	{
		bool giftItem = false; 
		
		// Half price applies only to a shop-gamble item while a booster effect is active
		// (m_iBooster_Effect > 0).
		if(this.itemData[CurrentItemID].gettype == DRItemData.DRItemGetType.DRITEM_GETTYPE_SHOP_GAMBLE)
		{
			if(DRDataStorageMgr.instance.GetMemberInfo().m_iBooster_Effect > 0)
			{
				giftItem = true;
			}
		}
		
		if(giftItem)
		{
			// Integer division rounds down, e.g. a price of 25 is checked as 12. Both currencies
			// are checked, so an item priced in both needs enough of each.
			if(this.itemData[CurrentItemID].ds_price / 2 > DRDataStorageMgr.instance.GetMemberInfo().m_iDrillStone)
			{
				DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.DrillStone_Error, 29);
				return;
			}
			
			if(this.itemData[CurrentItemID].gold_price / 2 > DRDataStorageMgr.instance.GetMemberInfo().m_iGOLD)
			{
				DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Gold_Error, 29);
				return;
			}
		}
		else
		{
			if(this.itemData[CurrentItemID].ds_price > DRDataStorageMgr.instance.GetMemberInfo().m_iDrillStone)
			{
				DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.DrillStone_Error, 29);
				return;
			}
			
			if(this.itemData[CurrentItemID].gold_price > DRDataStorageMgr.instance.GetMemberInfo().m_iGOLD)
			{
				DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Gold_Error, 29);
				return;
			}
        }
		
        if(DRDataStorageMgr.instance.GetMemberItemInfo() != null &&
           DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems != null)
		{
			foreach(CS_ITEM_INFO item in DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems)
			{
				if(item.m_iItemIndex == this.itemData[CurrentItemID].index)
				{
					Debug.Log(item.m_iQuantity);
					// A quantity of 99 or more blocks the purchase with the full-stack popup
					// before any packet is sent.
					if(item.m_iQuantity >=  99)
					{
						DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.FullStack_Error, 0);
						return;
					}
				}
			}
		}

        int ItemID = CurrentItemID;

		if(this.itemData.ContainsKey(ItemID))
		{
            // The type check here reads DRGameMgr.itemTableData rather than this class's itemData,
            // so the ID must exist in both tables for the gamble branch.
            if(DRGameMgr.instance.itemTableData.ContainsKey(ItemID) &&
               DRGameMgr.instance.itemTableData[ItemID].gettype == DRItemData.DRItemGetType.DRITEM_GETTYPE_SHOP_GAMBLE)
			{
                DRNetworkMgr.instance.SEND_PACKET_CG_GAME_BOOSTER_EFFECT_BUY_SYN(ItemID, Common.eGoodsType.eGoodsType_Gold);
				
				CS_MEMBER_INFO info = DRDataStorageMgr.instance.GetMemberInfo();
				
				// Gold is deducted when gold_price is set, both through AddGolds and on the member
				// info saved below. Drill stones are deducted only when there is no gold price.
				if(this.itemData[ItemID].gold_price > 0)
				{
                    DRGameMgr.instance.AddGolds(-this.itemData[ItemID].gold_price, true);
					info.m_iGOLD -= this.itemData[ItemID].gold_price;
				}
				else if(this.itemData[ItemID].ds_price > 0)
				{
					DRGameMgr.instance.AddDrillStones(-(int)this.itemData[ItemID].ds_price);
				}
				
				DRDataStorageMgr.instance.SetMemberInfo(info, false, false);
			}
			else
			{
                DRNetworkMgr.instance.SEND_PACKET_CG_GAME_BOOSTER_BUY_SYN(ItemID);
                Debug.Log("buyitem AddStackItem SelectIndex===" + ItemID);

                // Analytics labels are keyed by fixed item IDs. Any other ID sends the packet
                // without an event.
                switch (ItemID)
                {
                    case 110010: // in_exp_60   PotionOfExperience3
                        DRGameMgr.instance.TalkingData("经验双倍", "购买成功");
                        break;
                    case 110030: // in_hp_60
                        DRGameMgr.instance.TalkingData("体力药剂", "购买成功");
                        break;
                    case 110040: // in_oxy_60
                        DRGameMgr.instance.TalkingData("氧气药剂", "购买成功");
                        break;
                    case 110050: // in_ana_60
                        DRGameMgr.instance.TalkingData("快速启动", "购买成功");
                        break;
                    case 110060: // in_Drill_60
                        DRGameMgr.instance.TalkingData("挖掘镐头", "购买成功");
                        break;
                    case 110070: // in_time_30
                        DRGameMgr.instance.TalkingData("加时器", "购买成功");
                        break;
                    case 110080: // revive_8
                        DRGameMgr.instance.TalkingData("购买道具复活", "购买成功");
                        break;
                    default: // none event
                        break;
                }
			}
		}
		else
		{
			// Reached only when the selected ID is missing from the item table.
			DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Item_Buy, 0);
		}
	}
	
	/// <summary>
	/// With isBuy, adds getCount to the owned quantity. It then redraws the count badge, which
	/// needs an ItemCount entry for i_ID in every case. If DRGameMgr holds fewer than seven items
	/// and i_ID is not among them, it equips the item. Without isBuy, only DRGameMgr and the marker
	/// are updated. With isBuy, a slot is picked and EquipStackItem is called.
	/// </summary>
	public void AddStackItem(int i_ID, bool isBuy = false, int getCount = 1)
	{
		if(isBuy == true)
		{
			if(this.ItemCount.ContainsKey(i_ID))
			{
				int temp = this.ItemCount[i_ID];
				
				temp += getCount;
				
				this.ItemCount.Remove(i_ID);
				this.ItemCount.Add(i_ID, temp);
			}
			else
			{
				this.ItemCount.Add(i_ID, getCount);
			}
		}
		
		this.Parent_Btn_Store_Mid.transform.FindChild(i_ID.ToString()).FindChild("Btn_Store_Base_Count_01_Sprite").localPosition = new Vector3(37.24229f, 64.47755f, 0f);
		this.Parent_Btn_Store_Mid.transform.FindChild(i_ID.ToString()).FindChild("Btn_Store_Base_Count_02_Sprite").localPosition = new Vector3(72.43152f, 64.47755f, 0f);
		
		// Same badge rules as InitClickShop. For example, 100 shows as 9 and 9 with the third
		// sprite visible and both digits shifted left.
		if(ItemCount[i_ID] < 10)
		{
			this.Parent_Btn_Store_Mid.transform.FindChild(i_ID.ToString()).FindChild("Btn_Store_Base_Count_03_Sprite").gameObject.SetActive(false);
			this.Parent_Btn_Store_Mid.transform.FindChild(i_ID.ToString()).FindChild("Btn_Store_Base_Count_01_Sprite").gameObject.SetActive(false);
			this.Parent_Btn_Store_Mid.transform.FindChild(i_ID.ToString()).FindChild("Btn_Store_Base_Count_02_Sprite").GetComponent<UISprite>().spriteName = string.Format("Img_ShopNum_{0}", this.ItemCount[i_ID]);
		}
		else if(ItemCount[i_ID] > 99)
		{
			this.Parent_Btn_Store_Mid.transform.FindChild(i_ID.ToString()).FindChild("Btn_Store_Base_Count_01_Sprite").localPosition = new Vector3(12.90484f, 64.47755f, 0f);
			this.Parent_Btn_Store_Mid.transform.FindChild(i_ID.ToString()).FindChild("Btn_Store_Base_Count_02_Sprite").localPosition = new Vector3(48.09602f, 64.47755f, 0f);
			this.Parent_Btn_Store_Mid.transform.FindChild(i_ID.ToString()).FindChild("Btn_Store_Base_Count_01_Sprite").gameObject.SetActive(true);
			this.Parent_Btn_Store_Mid.transform.FindChild(i_ID.ToString()).FindChild("Btn_Store_Base_Count_03_Sprite").gameObject.SetActive(true);
			this.Parent_Btn_Store_Mid.transform.FindChild(i_ID.ToString()).FindChild("Btn_Store_Base_Count_01_Sprite").GetComponent<UISprite>().spriteName = "Img_ShopNum_9";
			this.Parent_Btn_Store_Mid.transform.FindChild(i_ID.ToString()).FindChild("Btn_Store_Base_Count_02_Sprite").GetComponent<UISprite>().spriteName = "Img_ShopNum_9";
		}
		else
		{
			this.Parent_Btn_Store_Mid.transform.FindChild(i_ID.ToString()).FindChild("Btn_Store_Base_Count_03_Sprite").gameObject.SetActive(false);
			this.Parent_Btn_Store_Mid.transform.FindChild(i_ID.ToString()).FindChild("Btn_Store_Base_Count_01_Sprite").gameObject.SetActive(true);
			this.Parent_Btn_Store_Mid.transform.FindChild(i_ID.ToString()).FindChild("Btn_Store_Base_Count_01_Sprite").GetComponent<UISprite>().spriteName = string.Format("Img_ShopNum_{0}", this.ItemCount[i_ID] / 10);
			this.Parent_Btn_Store_Mid.transform.FindChild(i_ID.ToString()).FindChild("Btn_Store_Base_Count_02_Sprite").GetComponent<UISprite>().spriteName = string.Format("Img_ShopNum_{0}", this.ItemCount[i_ID] % 10);
		}
		
        if(DRGameMgr.instance.EquipItemCount() < 7 && DRGameMgr.instance.IsEquipItem(this.IndexRefer[i_ID]) == false) 
        {
            // Without isBuy, the item is registered with DRGameMgr and marked, but ItemSlotInfo
            // and the stored equip info are left to the caller. UnequipItemDelay fills the slot
            // right after this call.
            if(isBuy == false)
            {
                this.Parent_Btn_Store_Mid.transform.FindChild(i_ID.ToString()).FindChild("equip").gameObject.SetActive(true);
                this.Parent_Btn_Store_Mid.transform.FindChild(i_ID.ToString()).FindChild("equip").gameObject.SetActive(true);
                Btn_Store_Equip.SetActive(false);
                Btn_Store_unEquip.SetActive(true);

                lastSelectedItem = i_ID;
                DRGameMgr.instance.AddEquipItem(this.itemData[i_ID], this.IndexRefer[lastSelectedItem]);
            }
            else
            {
                // all items are equipped when bought
                int equipSlot = 0;

                // Slot pick: first the lowest missing slot number, then, if the lowest present
                // slot holds 0, that slot instead. For example, {1: 0, 2: A} first picks 3, then
                // switches to 1.
                if (!ItemSlotInfo.ContainsKey(1))
                {
                    equipSlot = 1;
                }
                else if (!ItemSlotInfo.ContainsKey(2))
                {
                    equipSlot = 2;
                }
                else if (!ItemSlotInfo.ContainsKey(3))
                {
                    equipSlot = 3;
                }
                else if (!ItemSlotInfo.ContainsKey(4))
                {
                    equipSlot = 4;
                }
                else if (!ItemSlotInfo.ContainsKey(5))
                {
                    equipSlot = 5;
                }
                else if (!ItemSlotInfo.ContainsKey(6))
                {
                    equipSlot = 6;
                }
                else if (!ItemSlotInfo.ContainsKey(7))
                {
                    equipSlot = 7;
                }

                if (ItemSlotInfo.ContainsKey(1))
                {
                    if (ItemSlotInfo[1] == 0)
                    {
                        equipSlot = 1;
                    }
                }
                else if (ItemSlotInfo.ContainsKey(2))
                {
                    if (ItemSlotInfo[2] == 0)
                    {
                        equipSlot = 2;
                    }
                }
                else if (ItemSlotInfo.ContainsKey(3))
                {
                    if (ItemSlotInfo[3] == 0)
                    {
                        equipSlot = 3;
                    }
                }
                else if (ItemSlotInfo.ContainsKey(4))
                {
                    if (ItemSlotInfo[4] == 0)
                    {
                        equipSlot = 4;
                    }
                }
                else if (ItemSlotInfo.ContainsKey(5))
                {
                    if (ItemSlotInfo[5] == 0)
                    {
                        equipSlot = 5;
                    }
                }
                else if (ItemSlotInfo.ContainsKey(6))
                {
                    if (ItemSlotInfo[6] == 0)
                    {
                        equipSlot = 6;
                    }
                }
                else if (ItemSlotInfo.ContainsKey(7))
                {
                    if (ItemSlotInfo[7] == 0)
                    {
                        equipSlot = 7;
                    }

                }


                // equipSlot stays 0 only when all seven keys are present and slot 1 holds a real
                // item. The bought item then stays unequipped.
                if (equipSlot > 0)
                {
                    EquipStackItem(i_ID, equipSlot);
                }

                Debug.Log("AddStackItem 002  i_ID===" + i_ID);
            }
        }
    }
	
	/// <summary>
	/// Adds getCount to the owned quantity, creating the entry if needed, and redraws the badge
	/// with the same rules as AddStackItem. It never equips anything.
	/// </summary>
	public void AddStackItem_GACHYA(int i_ID, int getCount = 1)
	{
		if(this.ItemCount.ContainsKey(i_ID))
		{
			int temp = this.ItemCount[i_ID];
			
			temp += getCount;
			
			this.ItemCount.Remove(i_ID);
			this.ItemCount.Add(i_ID, temp);
		}
		else
		{
			this.ItemCount.Add(i_ID, getCount);
		}
		
		this.Parent_Btn_Store_Mid.transform.FindChild(i_ID.ToString()).FindChild("Btn_Store_Base_Count_01_Sprite").localPosition = new Vector3(37.24229f, 64.47755f, 0f);
		this.Parent_Btn_Store_Mid.transform.FindChild(i_ID.ToString()).FindChild("Btn_Store_Base_Count_02_Sprite").localPosition = new Vector3(72.43152f, 64.47755f, 0f);
		
		if(ItemCount[i_ID] < 10)
		{
			this.Parent_Btn_Store_Mid.transform.FindChild(i_ID.ToString()).FindChild("Btn_Store_Base_Count_03_Sprite").gameObject.SetActive(false);
			this.Parent_Btn_Store_Mid.transform.FindChild(i_ID.ToString()).FindChild("Btn_Store_Base_Count_01_Sprite").gameObject.SetActive(false);
			this.Parent_Btn_Store_Mid.transform.FindChild(i_ID.ToString()).FindChild("Btn_Store_Base_Count_02_Sprite").GetComponent<UISprite>().spriteName = string.Format("Img_ShopNum_{0}", this.ItemCount[i_ID]);
		}
		else if(ItemCount[i_ID] > 99)
		{
			this.Parent_Btn_Store_Mid.transform.FindChild(i_ID.ToString()).FindChild("Btn_Store_Base_Count_01_Sprite").localPosition = new Vector3(12.90484f, 64.47755f, 0f);
			this.Parent_Btn_Store_Mid.transform.FindChild(i_ID.ToString()).FindChild("Btn_Store_Base_Count_02_Sprite").localPosition = new Vector3(48.09602f, 64.47755f, 0f);
			this.Parent_Btn_Store_Mid.transform.FindChild(i_ID.ToString()).FindChild("Btn_Store_Base_Count_01_Sprite").gameObject.SetActive(true);
			this.Parent_Btn_Store_Mid.transform.FindChild(i_ID.ToString()).FindChild("Btn_Store_Base_Count_03_Sprite").gameObject.SetActive(true);
			this.Parent_Btn_Store_Mid.transform.FindChild(i_ID.ToString()).FindChild("Btn_Store_Base_Count_01_Sprite").GetComponent<UISprite>().spriteName = "Img_ShopNum_9";
			this.Parent_Btn_Store_Mid.transform.FindChild(i_ID.ToString()).FindChild("Btn_Store_Base_Count_02_Sprite").GetComponent<UISprite>().spriteName = "Img_ShopNum_9";
		}
		else
		{
			this.Parent_Btn_Store_Mid.transform.FindChild(i_ID.ToString()).FindChild("Btn_Store_Base_Count_03_Sprite").gameObject.SetActive(false);
			this.Parent_Btn_Store_Mid.transform.FindChild(i_ID.ToString()).FindChild("Btn_Store_Base_Count_01_Sprite").gameObject.SetActive(true);
			this.Parent_Btn_Store_Mid.transform.FindChild(i_ID.ToString()).FindChild("Btn_Store_Base_Count_01_Sprite").GetComponent<UISprite>().spriteName = string.Format("Img_ShopNum_{0}", this.ItemCount[i_ID] / 10);
			this.Parent_Btn_Store_Mid.transform.FindChild(i_ID.ToString()).FindChild("Btn_Store_Base_Count_02_Sprite").GetComponent<UISprite>().spriteName = string.Format("Img_ShopNum_{0}", this.ItemCount[i_ID] % 10);
		}
	}
	
	/// <summary>
	/// Subtracts one from the owned quantity. A missing entry becomes 0 rather than -1. The badge
	/// redraw covers only the one- and two-digit cases and leaves the sprite positions and the
	/// third sprite as they are.
	/// </summary>
	public void UseStackItem(int i_ID)
	{
		if(this.ItemCount.ContainsKey(i_ID))
		{
			int temp = this.ItemCount[i_ID];
			
			temp--;
			
			this.ItemCount.Remove(i_ID);
			this.ItemCount.Add(i_ID, temp);
		}
		else
		{
			this.ItemCount.Add(i_ID, 0);
		}
		
		if(ItemCount[i_ID] < 10)
		{
			this.Parent_Btn_Store_Mid.transform.FindChild(i_ID.ToString()).FindChild("Btn_Store_Base_Count_01_Sprite").gameObject.SetActive(false);
			this.Parent_Btn_Store_Mid.transform.FindChild(i_ID.ToString()).FindChild("Btn_Store_Base_Count_02_Sprite").GetComponent<UISprite>().spriteName = string.Format("Img_ShopNum_{0}", this.ItemCount[i_ID]);
		}
		else
		{
			this.Parent_Btn_Store_Mid.transform.FindChild(i_ID.ToString()).FindChild("Btn_Store_Base_Count_01_Sprite").gameObject.SetActive(true);
			this.Parent_Btn_Store_Mid.transform.FindChild(i_ID.ToString()).FindChild("Btn_Store_Base_Count_01_Sprite").GetComponent<UISprite>().spriteName = string.Format("Img_ShopNum_{0}", this.ItemCount[i_ID] / 10);
			this.Parent_Btn_Store_Mid.transform.FindChild(i_ID.ToString()).FindChild("Btn_Store_Base_Count_02_Sprite").GetComponent<UISprite>().spriteName = string.Format("Img_ShopNum_{0}", this.ItemCount[i_ID] % 10);
		}
	}
	
	/// <summary>
	/// Returns 0 for an item with no entry, as well as for one whose stored count is 0.
	/// </summary>
	public int GetRemindItemCount(int i_ID)
	{
		if(this.ItemCount.ContainsKey(i_ID))
		{
			return this.ItemCount[i_ID];
		}
		
		return 0;
	}
	
	/// <summary>
	/// Only ability indices 1019, 2019 and 5019 trigger a redraw of the matching tab on the
	/// BLD_Store shop. Any other value does nothing.
	/// </summary>
	public void AbilityUpgradeACK(int m_CurAbilityIndex)
	{
		if(m_CurAbilityIndex == 1019)
		{
			DRMainUIStateMgr.instance.BLD_Store.GetComponent<DRClickShop> ().ClickHPUpgrade ();
		}
		else if(m_CurAbilityIndex == 2019)
		{
			DRMainUIStateMgr.instance.BLD_Store.GetComponent<DRClickShop>().ClickO2Upgrade();
		}
		else if(m_CurAbilityIndex == 5019)
		{
			DRMainUIStateMgr.instance.BLD_Store.GetComponent<DRClickShop>().ClickDrillUpgrade();
		}
	}
	
	/// <summary>
	/// Re-enables the buttons and refreshes levels through the BLD_Store shop instance. It turns
	/// the upgrade effect off and on so it restarts, and plays its sound only when SFX is enabled.
	/// </summary>
	public void AbilityUpgrade_ACK()
	{
        DRMainUIStateMgr.instance.BLD_Store.GetComponent<DRClickShop>().ButtonColliderEnable(true);
		DRMainUIStateMgr.instance.BLD_Store.GetComponent<DRClickShop>().UpdateAbility();
        
        DRMainUIStateMgr.instance.BLD_Store.GetComponent<DRClickShop>().Store_Panel.transform.FindChild("Store_Right").FindChild("Store_BG").FindChild("jun_item_upgrade").gameObject.SetActive(false);
        DRMainUIStateMgr.instance.BLD_Store.GetComponent<DRClickShop>().Store_Panel.transform.FindChild("Store_Right").FindChild("Store_BG").FindChild("jun_item_upgrade").gameObject.SetActive(true);
        if(DRDataStorageMgr.instance.SFX_State())
            DRMainUIStateMgr.instance.BLD_Store.GetComponent<DRClickShop>().Store_Panel.transform.FindChild("Store_Right").FindChild("Store_BG").FindChild("jun_item_upgrade").audio.Play();
	}
	
	/// <summary>
	/// Upgrades the selected tab's ability with gold. All three cases need the current row, the
	/// next row, and enough gold for the next row's upg_price. For example, with 2000 gold and a
	/// price of 1500, gold drops to 500 and the level rises by one. A price of 0 does nothing. A
	/// maxed level or too little gold shows the gold error popup. With CurState None, nothing
	/// happens.
	/// </summary>
	public void AbilityUpgrade()
	{
		// Fetched before the checks. The gold deduction and level increment below are made on this
		// object and then saved with SetMemberInfo.
		CS_MEMBER_INFO info = DRDataStorageMgr.instance.GetMemberInfo();
		
		switch(CurState)
		{
		case eClick_Store_Top.HP:
			if(characterAbilityTable.ContainsKey(DRDataStorageMgr.instance.GetMemberInfo().m_iHPLevel + 1000) && 
			   characterAbilityTable.ContainsKey(characterAbilityTable[DRDataStorageMgr.instance.GetMemberInfo().m_iHPLevel + 1000].next_index) && 
			   characterAbilityTable[characterAbilityTable[DRDataStorageMgr.instance.GetMemberInfo().m_iHPLevel + 1000].next_index].upg_price <= DRDataStorageMgr.instance.GetMemberInfo().m_iGOLD)
			{
				if(characterAbilityTable[characterAbilityTable[DRDataStorageMgr.instance.GetMemberInfo().m_iHPLevel + 1000].next_index].upg_price > 0)
				{
					DRGameMgr.instance.AddGolds(-characterAbilityTable[characterAbilityTable[DRDataStorageMgr.instance.GetMemberInfo().m_iHPLevel + 1000].next_index].upg_price, true);
					info.m_iGOLD -= characterAbilityTable[characterAbilityTable[DRDataStorageMgr.instance.GetMemberInfo().m_iHPLevel + 1000].next_index].upg_price;
					info.m_iHPLevel++;
					
					DRGameMgr.instance.TalkingData("体力升级", string.Format("{0}", info.m_iHPLevel) + "级");
					
					DRDataStorageMgr.instance.SetMemberInfo(info, false, false);
					
					AbilityUpgrade_ACK();
				}
			}
			else
			{
				DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Gold_Error, 29);
			}
			break;
		case eClick_Store_Top.O2:
			if(characterAbilityTable.ContainsKey(DRDataStorageMgr.instance.GetMemberInfo().m_iOxyLevel + 2000) && 
			   characterAbilityTable.ContainsKey(characterAbilityTable[DRDataStorageMgr.instance.GetMemberInfo().m_iOxyLevel + 2000].next_index) && 
			   characterAbilityTable[characterAbilityTable[DRDataStorageMgr.instance.GetMemberInfo().m_iOxyLevel + 2000].next_index].upg_price <= DRDataStorageMgr.instance.GetMemberInfo().m_iGOLD)
			{
				if(characterAbilityTable[characterAbilityTable[DRDataStorageMgr.instance.GetMemberInfo().m_iOxyLevel + 2000].next_index].upg_price > 0)
				{
					DRGameMgr.instance.AddGolds(-characterAbilityTable[characterAbilityTable[DRDataStorageMgr.instance.GetMemberInfo().m_iOxyLevel + 2000].next_index].upg_price, true);
					info.m_iGOLD -= characterAbilityTable[characterAbilityTable[DRDataStorageMgr.instance.GetMemberInfo().m_iOxyLevel + 2000].next_index].upg_price;
					info.m_iOxyLevel++;
					
					DRGameMgr.instance.TalkingData("氧气升级", string.Format("{0}", info.m_iOxyLevel) + "级");
					
					DRDataStorageMgr.instance.SetMemberInfo(info, false, false);
					
					AbilityUpgrade_ACK();
				}
			}
			else
			{
				DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Gold_Error, 29);
			}
			break;
			
		case eClick_Store_Top.Drill:
			if(characterAbilityTable.ContainsKey(DRDataStorageMgr.instance.GetMemberInfo().m_iDrillLevel + 5000) && 
			   characterAbilityTable.ContainsKey(characterAbilityTable[DRDataStorageMgr.instance.GetMemberInfo().m_iDrillLevel + 5000].next_index) && 
			   characterAbilityTable[characterAbilityTable[DRDataStorageMgr.instance.GetMemberInfo().m_iDrillLevel + 5000].next_index].upg_price <= DRDataStorageMgr.instance.GetMemberInfo().m_iGOLD)
			{
				if(characterAbilityTable[characterAbilityTable[DRDataStorageMgr.instance.GetMemberInfo().m_iDrillLevel + 5000].next_index].upg_price > 0)
				{
					DRGameMgr.instance.AddGolds(-characterAbilityTable[characterAbilityTable[DRDataStorageMgr.instance.GetMemberInfo().m_iDrillLevel + 5000].next_index].upg_price, true);
					info.m_iGOLD -= characterAbilityTable[characterAbilityTable[DRDataStorageMgr.instance.GetMemberInfo().m_iDrillLevel + 5000].next_index].upg_price;
					info.m_iDrillLevel++;
					
					DRGameMgr.instance.TalkingData("钻头升级", string.Format("{0}", info.m_iDrillLevel) + "级");
					
					DRDataStorageMgr.instance.SetMemberInfo(info, false, false);
					
					AbilityUpgrade_ACK();
				}
			}
			else
			{
				DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Gold_Error, 29);
			}
			break;
		}
	}

    /// <summary>
    /// Checks the ticket cost of RandomBooster, halved with integer division while a booster effect
    /// is active (e.g. 5 becomes 2). Too few tickets shows the error popup with the required
    /// amount. Otherwise it opens the ticket purchase confirmation for RandomBooster. Nothing is
    /// bought here.
    /// </summary>
    public void ClickRandomBooster()
    {
        if (DRDataStorageMgr.instance.GetMemberInfo().m_iBooster_Effect > 0)
        {
            if ((itemData[RandomBooster].ticket_price / 2) > DRDataStorageMgr.instance.GetMemberInfo().m_iDrillTicket)
            {
                DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.HelmetError, itemData[RandomBooster].ticket_price / 2);
                return;
            }
        }
        else
        {
            if (itemData[RandomBooster].ticket_price > DRDataStorageMgr.instance.GetMemberInfo().m_iDrillTicket)
            {
                DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.HelmetError, itemData[RandomBooster].ticket_price);
                return;
            }
        }

        DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Item_Buy_With_Ticket, RandomBooster); 
    }

    /// <summary>
    /// Shows the received item's name in the banner. Gamble_Fx is switched off and on so its effect
    /// restarts even if it was still active. Unknown IDs change nothing.
    /// </summary>
    public void OnRandomBooster(int i_ID)
    {
        if (itemData.ContainsKey(i_ID))
        {
            this.Gamble_msg.SetActive(true);
            this.Gamble_Fx.SetActive(false);
            this.Gamble_Fx.SetActive(true);
            this.Gamble_msg.transform.FindChild("Gamble_Label").GetComponent<UILabel>().text = this.itemData[i_ID].item_name;
        }
    }

    /// <summary>
    /// Toggles the colliders of five action buttons. The Full_Upgrade button's collider is not
    /// affected.
    /// </summary>
    public void ButtonColliderEnable(bool isEnable)
    {
        if(isEnable == false)
        {
            this.Btn_Store_Buy.collider.enabled = false;
            this.Btn_Store_BuyDrill.collider.enabled = false;
            this.Btn_Store_Equip.collider.enabled = false;
            this.Btn_Store_unEquip.collider.enabled = false;
            this.Btn_Store_Upgrade.collider.enabled = false;
        }
        else
        {
            this.Btn_Store_Buy.collider.enabled = true;
            this.Btn_Store_BuyDrill.collider.enabled = true;
            this.Btn_Store_Equip.collider.enabled = true;
            this.Btn_Store_unEquip.collider.enabled = true;
            this.Btn_Store_Upgrade.collider.enabled = true;
        }
    }

    /// <summary>
    /// Serializable so the tutorial objects can be assigned in the inspector as one group.
    /// </summary>
    [Serializable]
    public class StoreHelp
    {
        public GameObject Top_Btn_Help;
        public GameObject Mid_Btn_Help;
        public GameObject Tooltip_1;
        public GameObject Tooltip_2;
        public GameObject Tooltip_Btn_End_1;
        public GameObject Tooltip_Btn_Next_1;
    }

    /// <summary>
    /// Opens the first tooltip with its End button, unlike Open, which shows the Next button.
    /// </summary>
    void ClickTopHelp()
    {
        storeHelp.Tooltip_1.SetActive(true);
        storeHelp.Tooltip_Btn_End_1.SetActive(true);
        storeHelp.Tooltip_Btn_Next_1.SetActive(false);
    }

    void CloseTopHelp()
    {
        storeHelp.Tooltip_1.SetActive(false);
    }

    /// <summary>
    /// Moves the tutorial from the first tooltip to the second.
    /// </summary>
    void ClickNextHelp()
    {
        storeHelp.Tooltip_1.SetActive(false);
        storeHelp.Tooltip_2.SetActive(true);
    }

    void ClickMidHelp()
    {
        storeHelp.Tooltip_2.SetActive(true);
    }

    /// <summary>
    /// Besides hiding the second tooltip, this clears DRMainUIStateMgr.ShowLighty.
    /// </summary>
    void CloseMidHelp()
    {
        storeHelp.Tooltip_2.SetActive(false);
        DRMainUIStateMgr.instance.ShowLighty = false;
    }

    /// <summary>
    /// The drill lock stays on while HP level, oxygen level and user level are all 9 or less. Any
    /// one at 10 or more removes it, e.g. HP 10, O2 3, user 5 unlocks it. It reads GetMemberInfo()
    /// with no null check.
    /// </summary>
    public void DrillLevelUp_LockCheck()
    {
        if(DRDataStorageMgr.instance.GetMemberInfo().m_iHPLevel <= 9 && DRDataStorageMgr.instance.GetMemberInfo().m_iOxyLevel <= 9 && DRDataStorageMgr.instance.GetMemberInfo().m_UserLevel <= 9)
            DrillBtn_LockBtn.SetActive(true);
        else 
            DrillBtn_LockBtn.SetActive(false);
    }

    /// <summary>
    /// Takes 20 drill stones locally and adds one of each of seven fixed item IDs with isBuy true.
    /// Each may be auto-equipped if DRGameMgr has room. It then raises every entry in the stored
    /// booster list by one, not only those seven items, saves the item info, and calls EffectItem
    /// and starGame.
    /// </summary>
    public void Buy_Item_All()
    {
        Common.Packet.CS_MEMBER_INFO info = DRDataStorageMgr.instance.GetMemberInfo();
        info.m_iDrillStone -= 20;
        DRGameMgr.instance.AddDrillStones(-20);
        DRDataStorageMgr.instance.SetMemberInfo(info, false, false);

        AddStackItem(110010, true);
        AddStackItem(110030, true);
        AddStackItem(110040, true);
        AddStackItem(110050, true);
        AddStackItem(110060, true);
        AddStackItem(110070, true);
        AddStackItem(110080, true);

        CS_MEMBER_ITEM_INFO itemInfo = DRDataStorageMgr.instance.GetMemberItemInfo();

        if (DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems != null)
        {
            for (int i = 0; i < DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems.Length; i++)
            {
                // Indexes each booster entry directly, so a null element in the array would throw
                // here.
                DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems[i].m_iQuantity += 1;
            }
        }
        DRDataStorageMgr.instance.SetMemberItemInfo(itemInfo);
        DRNetworkMgr.instance.EffectItem();
        DRClickOpenMission.instance.starGame();
        DRGameMgr.instance.TalkingData("立即装备", "购买成功");
    }
}
