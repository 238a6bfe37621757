/*
 * Handles in-run items for a mining game: purchases paid with drill stones, a two-slot queue of
 * picked-up random-box items, items applied the moment a mineral is collected, and shop and relic
 * icons in the HUD. Item1, Item2 and Item3 either spend a stored charge or deduct 20 drill stones
 * from both the member info and the game manager, then save the member info. AddRandomBoxItem
 * fills the main slot first and the sub slot second, and ExecuteItem fires the main item and then
 * promotes the sub item into main. Dynamite works in two steps: SetExplosion stores the centre,
 * radius and mineral flag in fields, and the coDynamiteExecute coroutine reads them ring by ring.
 */
using UnityEngine;
using Rotorz.Tile;
using Common.Packet;
using System.Collections;

using System.Collections.Generic;
using System.Linq;


public class DRItemMgr : MonoBehaviour {

	public static class Constants {
		/// <summary>
		/// Sprite put on the sub slot once its item has been promoted to the main slot.
		/// </summary>
		public const string BlankItemSpriteName = "Img_Item_slot_00";
	};

	
	public UIAtlas shopRelicAtlas;
	public UIAtlas itemAtlas;
	public UIAtlas slotAtlas;

	/// <summary>
	/// Type of the item in the main slot; DRITEM_UNKNOWN makes ExecuteItem apply no item effect.
	/// The RB index fields hold the item-table key whose item_func_v1 is read when the item fires.
	/// </summary>
	private DRItem.DRItemType mainActiveItemType = DRItem.DRItemType.DRITEM_UNKNOWN;
	private DRItem.DRItemType subItemType = DRItem.DRItemType.DRITEM_UNKNOWN;
	private int mainActiveItemRBIndex = 0;
	private int subItemRBIndex = 0;
 
	/// <summary>
	/// Occupancy flags. The sub slot is only filled while the main slot is filled, because
	/// AddRandomBoxItem tries main first and ExecuteItem moves sub into main.
	/// </summary>
	private bool mainItemEmpty = true;
    private bool subItemEmpty = true;
    
	public UISprite[] ItemSlot = new UISprite[3];
	public UISprite[] relicItemSlot = new UISprite[3];
	public UISprite mainItemSlot;
	public UISprite subItemSlot;

	public GameObject ItemExecuteEffect;

	public UILabel ItemCount2;
	public UILabel ItemCount3;
	/// <summary>
	/// Freeze duration in seconds, stored before coIceBombExecute starts because that coroutine is
	/// started by name and takes no arguments.
	/// </summary>
	float iceBombValue1 = 0;

	static Dictionary<string, int>  lh = null;
	static Dictionary<string, int>  li = null;
	static Dictionary<string, int>  lj = null;

	/// <summary>
	/// Stored charges: itemCount2 is spent by Item2 (nitro) and itemCount3 by Item3 (dynamite);
	/// Item1 raises both.
	/// </summary>
	int itemCount2 = 0;
	int itemCount3 = 0;

	/// <summary>
	/// Explosion parameters shared with coDynamiteExecute; these initial values apply only if the
	/// coroutine runs before any SetExplosion call.
	/// </summary>
	int startRow = 10, startColumn = 25, radius = 4; // HARDCODING
	bool bGettingMineral = true;
	
	private static DRItemMgr s_Instance = null;
	
	/// <summary>
	/// Lazy singleton: returns the cached instance, else finds one in the scene, else creates a new
	/// GameObject carrying this component. Start overwrites the cache with the scene instance and
	/// OnDestroy clears it.
	/// </summary>
	public static DRItemMgr instance
	{
		get
		{
			if(s_Instance == null)
				s_Instance = FindObjectOfType(typeof(DRItemMgr)) as DRItemMgr;
			
			if(s_Instance == null)
			{
				GameObject obj = new GameObject("DRItemMgr");
				s_Instance = obj.AddComponent(typeof(DRItemMgr)) as DRItemMgr;
			}
			
			return s_Instance;
		}
	}
	
	void Start () {
		s_Instance = this;

	}

	void OnDestroy()
	{
		
		ItemSlot = null;
		relicItemSlot = null;
		
		s_Instance = null;
	}

	/// <summary>
	/// Returns 2 when the main slot is empty, 1 when only the sub slot is empty and 0 when both are
	/// full; given the fill order, this equals the number of free slots.
	/// </summary>
	public int GetItemSlotState()
	{
		if(mainItemEmpty == true)
			return 2;
		else if(subItemEmpty == true)
			return 1;
		else
			return 0;
	}

	/// <summary>
	/// The setters also refresh the on-screen label, so they need the labels assigned.
	/// </summary>
	public void SetItemCount2 (int count)
	{
		itemCount2 = count;
		ItemCount2.text = itemCount2.ToString();
	}

	public int GetItemCount2 ()
	{
		return itemCount2;
	}
	
	public void SetItemCount3 (int count)
	{
		itemCount3 = count;
		ItemCount3.text = itemCount3.ToString();
	}
	
	public int GetItemCount3 ()
	{
		return itemCount3;
	}
	
	
	/// <summary>
	/// For 20 drill stones, raises oxygen and HP by their maximum values and adds one charge each
	/// to the nitro and dynamite counters. Nothing happens if the player is dead or holds fewer
	/// than 20 stones.
	/// </summary>
	public void Item1 ()
	{
		if(DRGameMgr.instance.IsDead())
			return;

		CS_MEMBER_INFO pMemberInfo = DRDataStorageMgr.instance.GetMemberInfo();
		if(pMemberInfo.m_iDrillStone >= 20)
		{
            DRSoundMgr.instance.PlaySFX(DRSoundMgr.instance.SFX_ItemOxygen, true, true);
			DRGameMgr.instance.GetPlayer().IncrOxygen(DRGameMgr.instance.GetPlayer().GetMaxOxygen());
            DRSoundMgr.instance.PlaySFX(DRSoundMgr.instance.SFX_ItemHP, true, true);
            DRGameMgr.instance.GetPlayer().IncrHP(DRGameMgr.instance.GetPlayer().GetMaxHP());
			
			pMemberInfo.m_iDrillStone -= 20;
			DRGameMgr.instance.AddDrillStones(-20);
			DRDataStorageMgr.instance.SetMemberInfo(pMemberInfo, false, false);
			
			int item1Count = GetItemCount2() + 1;
			SetItemCount2(item1Count);
			
			item1Count = GetItemCount3() + 1;
			SetItemCount3(item1Count);
			
			// When bought from the pause state, closes the revival purchase window and calls
			// DRClickPause's item handler.
			if(DRGameMgr.instance.IsGamePause())
			{
				DRGameMgr.instance.RevivialitemBuyUI.DisAppearWindow();
				DRClickPause.instance.ClickThis_item();
			}
			
			DRGameMgr.instance.TalkingData("恢复","购买成功");	
		}
		
	}
	
	/// <summary>
	/// Uses a stored charge if one exists; otherwise buys a single use for 20 drill stones without
	/// touching the counter. The nitro amount is item_func_v1 of item-table entry 120032.
	/// </summary>
	public void Item2 ()
	{
		if(DRGameMgr.instance.IsDead())
			return;

		if(itemCount2 > 0)
		{
			DRGameMgr.instance.GoNitro((int)(DRGameMgr.instance.itemTableData[120032].item_func_v1));
			
			int item2Count = GetItemCount2() - 1;
			SetItemCount2(item2Count);
			
		}
		else
		{
			CS_MEMBER_INFO pMemberInfo = DRDataStorageMgr.instance.GetMemberInfo();
			if(pMemberInfo.m_iDrillStone >= 20)
			{
				DRGameMgr.instance.GoNitro((int)(DRGameMgr.instance.itemTableData[120032].item_func_v1));
				pMemberInfo.m_iDrillStone -= 20;
				DRGameMgr.instance.AddDrillStones(-20);
				DRDataStorageMgr.instance.SetMemberInfo(pMemberInfo, false, false);
				
				DRGameMgr.instance.TalkingData("加速","购买成功");	
			}
		}
		

		
	}
	
	
	/// <summary>
	/// Same pattern as Item2 for dynamite: the blast is centred on the player's tile, takes its
	/// radius from entry 120052 and collects minerals.
	/// </summary>
	public void Item3 ()
	{
		if(DRGameMgr.instance.IsDead())
			return;

		if(itemCount3 > 0)
		{
			
			SetExplosion(DRGameMgr.instance.GetPlayer().GetCurrentRow(), DRGameMgr.instance.GetPlayer().GetCurrentColumn(), 
			(int)(DRGameMgr.instance.itemTableData[120052].item_func_v1), true);
			
			// Stopping any running blast first leaves a single coroutine reading the shared
			// explosion fields that SetExplosion has just overwritten.
			StopCoroutine("coDynamiteExecute");
			StartCoroutine("coDynamiteExecute");
			
			int item3Count = GetItemCount3() - 1;
			SetItemCount3(item3Count);
			
		}
		else
		{
			CS_MEMBER_INFO pMemberInfo = DRDataStorageMgr.instance.GetMemberInfo();
			if(pMemberInfo.m_iDrillStone >= 20)
			{
				SetExplosion(DRGameMgr.instance.GetPlayer().GetCurrentRow(), DRGameMgr.instance.GetPlayer().GetCurrentColumn(), 
				(int)(DRGameMgr.instance.itemTableData[120052].item_func_v1), true);
					
				StopCoroutine("coDynamiteExecute");
				StartCoroutine("coDynamiteExecute");
					
					
				pMemberInfo.m_iDrillStone -= 20;
				DRGameMgr.instance.AddDrillStones(-20);
				DRDataStorageMgr.instance.SetMemberInfo(pMemberInfo, false, false);
				
				DRGameMgr.instance.TalkingData("炸弹","购买成功");	
			}
		}
	}
	
	/// <summary>
	/// Fires the main-slot item, then shifts the queue. It is blocked during character
	/// transformation, death and fever; an empty main slot (DRITEM_UNKNOWN) falls to the default
	/// case but still plays the execute effect and the pet animation.
	/// </summary>
	public void ExecuteItem ()
	{
		if(DRGameMgr.instance.IsCharTransformationState())
			return;
		
		if(DRGameMgr.instance.IsDead() || DRGameMgr.instance.IsFever())
			return;
		
		if(Application.loadedLevelName == "tutorial") {
			DRTutorialMgr.instance.OnExcuteItem();
		}
		
		Debug.Log("ExecuteItem ------ mainActiveItemType ======" + mainActiveItemType);
		
		switch (mainActiveItemType)
		{
		default:
			break;
		case DRItem.DRItemType.DRITEM_DYNAMITE:
			SetExplosion(DRGameMgr.instance.GetPlayer().GetCurrentRow(), DRGameMgr.instance.GetPlayer().GetCurrentColumn(), 
			             (int)(DRGameMgr.instance.itemTableData[mainActiveItemRBIndex].item_func_v1), true);
			
			StopCoroutine("coDynamiteExecute");
			StartCoroutine("coDynamiteExecute");
			break;
		case DRItem.DRItemType.DRITEM_OXYGEN:
            DRSoundMgr.instance.PlaySFX(DRSoundMgr.instance.SFX_ItemOxygen, true, true);
			DRGameMgr.instance.GetPlayer().IncrOxygen(DRGameMgr.instance.itemTableData[mainActiveItemRBIndex].item_func_v1); // Oxygen amount == value_1
			break;
		case DRItem.DRItemType.DRITEM_NITRO:
			DRGameMgr.instance.GoNitro((int)(DRGameMgr.instance.itemTableData[mainActiveItemRBIndex].item_func_v1));
			break;
		case DRItem.DRItemType.DRITEM_GOD:
			DRDataStorageMgr.instance.AddCharacterState(DRGameMgr.DRCharacterState.Shild);
			DRGameMgr.instance.GetPlayer().SetShieldCount((int)(DRGameMgr.instance.itemTableData[mainActiveItemRBIndex].item_func_v1));
            DRSoundMgr.instance.PlaySFX(DRSoundMgr.instance.SFX_ItemShield, true, true);
            DREffectMgr.instance.PlayShieldEffect(DRGameMgr.instance.GetPlayer().GetTransform());
			break;
		case DRItem.DRItemType.DRITEM_ICEBOMB:
			// The duration has to be stored before the restart because coIceBombExecute reads this
			// field instead of taking an argument.
			iceBombValue1 = DRGameMgr.instance.itemTableData[mainActiveItemRBIndex].item_func_v1;
			StopCoroutine("coIceBombExecute");
			StartCoroutine("coIceBombExecute");
			break;
		case DRItem.DRItemType.DRITEM_ADDHP:
            DRSoundMgr.instance.PlaySFX(DRSoundMgr.instance.SFX_ItemHP, true, true);
			DRGameMgr.instance.GetPlayer().IncrHP((int)DRGameMgr.instance.itemTableData[mainActiveItemRBIndex].item_func_v1);
			break;
		}
		
		ItemExecuteEffect.SetActive(true); 						
		ItemExecuteEffect.particleSystem.Play();
		
		if(Application.loadedLevelName != "tutorial") {
			DRGameMgr.instance.GetPet().GetAnimationSystem().PlayAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_EMOTION2, false, true, 0);
			DRGameMgr.instance.GetPet().GetAnimationSystem().PlayQueueAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_MOVE, false);
		}
		
		// Cleared before promotion so that nothing stays armed if the main slot was already empty.
		mainActiveItemType = DRItem.DRItemType.DRITEM_UNKNOWN;
		
		// Promotion: the sub item's atlas, sprite, type and index move to the main slot. If the
		// sub slot was empty, the main slot is hidden and reset instead, so using a lone item
		// leaves both slots empty.
		if(mainItemEmpty == false)
		{
			mainItemSlot.atlas = subItemSlot.atlas;
			mainItemSlot.spriteName = subItemSlot.spriteName;
			subItemSlot.spriteName = Constants.BlankItemSpriteName;
            mainActiveItemRBIndex = subItemRBIndex;
			mainActiveItemType = subItemType;
			
			if(subItemEmpty == true)
			{
				mainItemSlot.gameObject.SetActive(false);

				mainActiveItemType = DRItem.DRItemType.DRITEM_UNKNOWN;
				mainItemEmpty = true;
                mainActiveItemRBIndex = 0;
			}
			
			subItemSlot.gameObject.SetActive(false);

			subItemType = DRItem.DRItemType.DRITEM_UNKNOWN;
			subItemEmpty = true;
            subItemRBIndex = 0;
			
			// If the sub slot's sprite animation is running, it moves to the main slot and the
			// main slot is shown again.
			if(subItemSlot.GetComponent<UISpriteAnimation>().enabled == true)
			{
				mainItemSlot.gameObject.SetActive(true);
				subItemSlot.gameObject.SetActive(false);
				subItemSlot.GetComponent<UISpriteAnimation>().enabled = false;
				mainItemSlot.GetComponent<UISpriteAnimation>().enabled = true;
			}
			
		}
	}


	
	/// <summary>
	/// Applies a collected mineral. An item takes effect only if its key exists in the item table
	/// and its gettype is GAME; functions other than oxygen, HP and nitro are ignored. An ore adds
	/// its price to both in-run gold and stored gold.
	/// </summary>
	public void ExecuteGameItem (DRMineralData mineralData)
	{
		if(mineralData.Type == DRMineralData.DRMineral_Type.DRMT_ITEM)
		{
			if(DRGameMgr.instance.itemTableData.ContainsKey(mineralData.value_1) == false)
				return;

			DRItemData itemData = DRGameMgr.instance.itemTableData[mineralData.value_1];

			if(itemData.gettype != DRItemData.DRItemGetType.DRITEM_GETTYPE_GAME)
				return;

			switch(itemData.item_func)
			{
			case "Used_AddOxy":
				DRGameMgr.instance.GetPlayer().IncrOxygen(itemData.item_func_v1);
				break;
			case "Used_AddHP":
				DRGameMgr.instance.GetPlayer().IncrHP((int)itemData.item_func_v1);
				break; 
			case "Used_Nitro":
				DRGameMgr.instance.GoNitro(itemData.item_func_v1);
				break; 
			default:
				break;
			}
		}
		else if(mineralData.Type == DRMineralData.DRMineral_Type.DRMT_ORE) // If it is Mineral type
		{
            if (mineralData.can_sell) // 판매 지역이어야 코인 획득 가능
            {
                DRGameMgr.instance.AddGolds(mineralData.price, false);
                DRDataStorageMgr.instance.AddGold(mineralData.price);
                // 미네랄 수집
                DRDataStorageMgr.instance.AddMineral(mineralData.Index);
            }
		}
	}

	
	/// <summary>
	/// Only Used_AddGold is handled; any other direct-use function does nothing.
	/// </summary>
	public void DirectGettingItem (DRItemData item)
	{
		switch(item.item_func)
		{
		case "Used_AddGold":
			DRGameMgr.instance.AddGolds((int)item.item_func_v1, false);
			break;		
		}
	}
	
	/// <summary>
	/// Queues a random-box item by item-table key. Direct-use items apply at once whatever the slot
	/// state; any other item is dropped when both slots are full or when its item_func maps to no
	/// slot type.
	/// </summary>
	public void AddRandomBoxItem (int itemIndex)
	{

		string spriteName_ = string.Empty;
		UIAtlas AtlasName_ = null;
		DRItem.DRItemType ItemType_ = DRItem.DRItemType.DRITEM_UNKNOWN;
        // itemIndex must be a key of the item table; the indexer throws otherwise, before anything
        // changes.
        DRItemData itemData = DRGameMgr.instance.itemTableData[itemIndex];

		if(itemData.usedtype == DRItemData.DRItemUsedType.DRITEM_USEDTYPE_DIRECT)
		{
			DirectGettingItem(itemData);
			
			return;
		}
	
		if(mainItemEmpty == false && subItemEmpty == false)
			return;
	
		AtlasName_ = itemAtlas;
		spriteName_ = itemData.item_extname;
		
		switch(itemData.item_func) // Using this value for using item processing
		{
		case "Used_Nitro":
			ItemType_ = DRItem.DRItemType.DRITEM_NITRO;
			break;
		case "Used_AddOxy":
			ItemType_ = DRItem.DRItemType.DRITEM_OXYGEN;
			
			break;
		case "Used_Bomb":
			ItemType_ = DRItem.DRItemType.DRITEM_DYNAMITE;
			break;
		case "Used_Shield":
			ItemType_ = DRItem.DRItemType.DRITEM_GOD;
			break; 
		case "Used_Ice":
			ItemType_ = DRItem.DRItemType.DRITEM_ICEBOMB;
			break;
		case "Used_AddHP":
			ItemType_ = DRItem.DRItemType.DRITEM_ADDHP;
			break; 
		default:
			return;
		}
				
		if(mainItemEmpty == true)
		{
			StartCoroutine(Check_Jun_ItemFX(mainItemSlot.transform.parent.FindChild("Jun_ItemFX_main").gameObject));
			mainItemSlot.gameObject.SetActive(true);
			
			// In the tutorial the main slot keeps its assigned atlas and only its sprite name
			// changes.
			if(Application.loadedLevelName != "tutorial")
				mainItemSlot.atlas = AtlasName_;
			mainItemSlot.spriteName = spriteName_;
			mainItemEmpty = false;
			mainActiveItemType = ItemType_;
			mainActiveItemRBIndex = itemIndex;
			
		}
		else if(subItemEmpty == true)
		{
			StartCoroutine(Check_Jun_ItemFX(subItemSlot.transform.parent.FindChild("Jun_ItemFX_Sub").gameObject));
			subItemSlot.gameObject.SetActive(true);
			subItemSlot.atlas = AtlasName_;
			subItemSlot.spriteName = spriteName_;
			subItemEmpty = false;
			subItemType = ItemType_;
			subItemRBIndex = itemIndex;
		}
		else
		{
			// NEVER GET HERE
		}
	}
	
	/// <summary>
	/// Turning the object off and then on restarts its effect even if it was already showing; the
	/// object is hidden again after 2 seconds.
	/// </summary>
	IEnumerator Check_Jun_ItemFX(GameObject i_obj)
	{
		
		i_obj.SetActive(false);
		i_obj.SetActive(true);
		
		yield return new WaitForSeconds(2.0f);
		
		i_obj.SetActive(false);
	}
	

	
	public void ClearItemSlot ()
	{
		for(int i=0; i<7; i++)
		{
			ItemSlot[i].gameObject.SetActive(false);
		}
	}
	
	
	/// <summary>
	/// Shows a shop item's icon in slot index; null data, items not obtained from the shop and
	/// indexes of 7 or more are ignored.
	/// </summary>
	public void ApplyItemSlot (int index, DRItemData itemData)
	{
		if(itemData == null)
			return;
		
		if(itemData.gettype != DRItemData.DRItemGetType.DRITEM_GETTYPE_SHOP)
			return;
		
		if(index >= 7)
		{
			return;
		}
		
		ItemSlot[index].gameObject.SetActive(true);
		ItemSlot[index].atlas = shopRelicAtlas;
		ItemSlot[index].spriteName = itemData.item_iconRSC;
	}
	
	/// <summary>
	/// Shows a relic icon only in the main play scene and only for indexes below 3.
	/// </summary>
	public void ApplyRelicSlot (int index, DRRelicListData relicData)
	{
		if(relicData == null)
			return;
		
		if(Application.loadedLevelName != DRGameMgr.instance.mainPlaySceneName)
			return;
		
		if(index >= 3)
		{
			return;
		}
		
		relicItemSlot[index].gameObject.SetActive(true);
		relicItemSlot[index].atlas = shopRelicAtlas;
		relicItemSlot[index].spriteName = relicData.relic_iconRSC;
	}
	
	/// <summary>
	/// Plays the ice-bomb sound and effect, freezes every enemy, then after iceBombValue1 seconds
	/// sets every enemy back to normal. A restart through ExecuteItem drops the pending unfreeze,
	/// and the new run's wait starts from zero.
	/// </summary>
	IEnumerator coIceBombExecute ()
	{
        DRSoundMgr.instance.PlaySFX(DRSoundMgr.instance.SFX_ItemIceBomb, true, true);

		DREffectMgr.instance.PlayIceBomb(DRGameMgr.instance.GetPlayer().pelvisNode);

		DREnemyMgr.instance.SetAllEnemyState(DREnemy.DRENEMY_STATE.DRENEMY_STATE_FROZEN);
		
		yield return new WaitForSeconds(iceBombValue1);
		
		DREnemyMgr.instance.SetAllEnemyState(DREnemy.DRENEMY_STATE.DRENEMY_STATE_NORMAL);
	}

	/// <summary>
	/// Only stores parameters; nothing explodes until coDynamiteExecute runs.
	/// </summary>
	public void SetExplosion (int row, int column, int rad, bool bGetMineral)
	{
		startRow = row;
		startColumn	= column;
		radius = rad;
		bGettingMineral = bGetMineral;
	}



	/// <summary>
	/// Clears stones in a disc that grows by one tile every 0.2 seconds, from radius 0 up to radius
	/// inclusive; radius 4 gives five passes, about one second. Each pass rescans the whole disc,
	/// so inner tiles are visited again, and stones already hidden fail the activeSelf check.
	/// </summary>
	public IEnumerator coDynamiteExecute ()
	{
        DRSoundMgr.instance.PlaySFX(DRSoundMgr.instance.SFX_ItemDynamite, true, true);

		// Rows map to negative z and columns to x; the 0.5 centres the effect on its column.
		Vector3 vEffectPos = new Vector3(startColumn + 0.5f, 5.0f, -startRow);
		DREffectMgr.instance.PlayDynimate(vEffectPos);
		
		Dictionary<int, DRTileData> StoneTableData = (Dictionary<int, DRTileData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.StoneAreaTable);
		
		for(int rad=0; rad < radius+1; rad++)
		{
			for(int x=startRow-rad; x<=startRow+rad; x++)
			{
				// Half-width of the disc at row x, truncated: with rad 2 and x one row from the
				// centre, sqrt(4-1)≈1.73 gives 1, so columns startColumn-1 to startColumn+1 are
				// covered.
				int ydist = (int)Mathf.Sqrt(rad*rad - (startRow-x)*(startRow-x));

				for(int y=startColumn-ydist; y<=startColumn+ydist; y++)
				{
					// Rows are split across tile systems of 250 rows each: x 260 lies in map 1 at
					// row 10. Negative rows are pulled to 0 and columns clamped to 0..13, so cells
					// past an edge resolve to edge tiles.
					int mapIndex = x / 250;
					int row = x % 250;
					int column = y;

					if(row < 0)
						row = 0;

					column = Mathf.Clamp(column, 0, 13);

					TileSystem rts = DRGameMgr.instance.GetRTS(mapIndex);
					
					TileData td = rts.GetTile(row, column);
					
					if(td != null)
					{
						if(td.HasGameObject == true  && td.gameObject.activeSelf == true)
						{
							// The stone component is expected on the tile object's first child;
							// its Index keys the stone table.
							DRStone stone = td.gameObject.transform.GetChild(0).GetComponent<DRStone>();
							
							
							// Barricades, traps and fever tiles survive; any other stone adds its
							// get_score, is counted through AddStone and is hidden.
							if(StoneTableData[stone.Index].Type != DRTileData.DRTILE_TYPE.DRTILE_BARRICADE &&
							   StoneTableData[stone.Index].Type != DRTileData.DRTILE_TYPE.DRTILE_TRAP &&
							   StoneTableData[stone.Index].Type != DRTileData.DRTILE_TYPE.DRTILE_FEVER)
							{
								DRDataStorageMgr.instance.AddScore(StoneTableData[stone.Index].get_score);
								DRDataStorageMgr.instance.AddStone(stone.Index);
								
								td.gameObject.SetActive(false);
							}
						}
						
						// Mineral activation uses the unclamped x and y, unlike the tile lookup.
						if(bGettingMineral == true)
							DRMineralMgr.instance.ActiveMineral(x, y, false, true, true, true, false);
						
						
					}
					else
					{
						// On an empty tile, minerals are collected only during fever.
						if(DRGameMgr.instance.IsFever() == true && bGettingMineral == true)
							DRMineralMgr.instance.ActiveMineral(x, y, false, true, true, true, false);
					}
				}
			}
			
			yield return new WaitForSeconds(0.2f);
		}
	}
	
	/// <summary>
	/// Starts a dynamite blast at the player's tile with the radius from entry 120051, spending no
	/// stones or charges.
	/// </summary>
	public void HarleyDynamite ()
	{		
		
		int DynamiteType = 120051;
		
		SetExplosion(DRGameMgr.instance.GetPlayer().GetCurrentRow(), DRGameMgr.instance.GetPlayer().GetCurrentColumn(), 
			(int)(DRGameMgr.instance.itemTableData[DynamiteType].item_func_v1), true);
		
		StopCoroutine("coDynamiteExecute");
		StartCoroutine("coDynamiteExecute");
	}
}
