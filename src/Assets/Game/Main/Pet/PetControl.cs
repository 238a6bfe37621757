/*
 * Builds and manages the horizontal strip of pet cards in the pet panel, along with the summon
 * buttons. Start sizes the layout for the screen ratio and loads owned pets and the random-pick
 * table. CreatePet then instantiates one card per for-sale pet followed by one per default pet,
 * each with its 3D model and keyed 0, 1, 2 in creation order. RefreshItems drops cards whose sale
 * has ended, appends a newly obtained pet and lays everything out again, keeping sale cards left
 * of default cards. Open springs the drag camera toward the equipped pet, and the summon handlers
 * check the drill-stone price before sending a buy request with the table row key.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;


public class PetControl : BasePanelControl
{
    public GameObject		PetChildItem;	// 펫 하나하나 정보 관리 할 오브젝트 이것 여러개가 생성 될 예정
    public GameObject		RootObject;
    public UIDraggableCamera PetViewCamera;

    public GameObject		PanelResolution;
    public GameObject       RouletteObject;
    public SpringPosition   springPosition;
    
    // 생성 된 펫 리스트 별로 구분
    private Dictionary<int, PetItemViewController>   PetSellItemDictionary  = null;
    /// <summary>
    /// Holds default-pet cards keyed 0 to Count-1 in strip order. Open and RefreshItems index it by
    /// position, so its keys must stay contiguous. Sale cards live in PetSellItemDictionary, whose
    /// keys can have gaps after removals.
    /// </summary>
    private Dictionary<int, PetItemViewController>	PetItemDictionary	    = null;
    /// <summary>
    /// Random-pick rows keyed 100, 101 and 102 supply the summon prices. While this is null, the
    /// summon handlers fall back to a fixed price.
    /// </summary>
    private Dictionary<int, DRPetRandomPickData>    PetRndTable             = null;

    private Vector3		DefaultPetPosition	= new Vector3(0, 0, 0);
    private Vector3		DefaultPetRotate	= new Vector3(0, 0, 0);
    private Vector3		DefaultPetScale		= new Vector3(1, 1, 1);
	
	/// <summary>
	/// Spacing between cards and the roulette's offset to the left; SetPanelCurResolution replaces
	/// both.
	/// </summary>
	private	float		PetPositionInterval_x	= 315;
    private float       PetRoulettePositionInterval_x = 415;

	private Vector3		prefabSizeRate = new Vector3(1,1,1);
	
	#region Unity Main Function
	
	/// <summary>
	/// SetPanelCurResolution must run before CreatePet, because card spacing and scale are read
	/// while the cards are placed. The dictionaries are created only if they are still null.
	/// </summary>
	void Start () 
	{
        SetPanelCurResolution();
		DRDataStorageMgr.instance.storagePetData.SetHavePetData(DRDataStorageMgr.instance.GetMemberItemInfo().m_PetItems);

		if (PetItemDictionary == null)
		{
			PetItemDictionary = new Dictionary<int, PetItemViewController>();

		}
		
		if (PetSellItemDictionary == null)
		{
			PetSellItemDictionary = new Dictionary<int, PetItemViewController>();
			
		}

        if (PetRndTable == null)
        {
            PetRndTable = DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.PetRandomPickTable) as Dictionary<int, DRPetRandomPickData>;
        }
        
		//UI에 세팅될 리스트
		CreatePet();
		
	}

    /// <summary>
    /// Chooses card scale and spacing per screen ratio. 4:3 shrinks to 0.9 with spacing 340,
    /// unknown ratios shrink to 0.83 with spacing 315, and the other ratios keep full scale with
    /// spacing 380. 16:9 and 16:10 leave the roulette offset at its current value, which is 415 on
    /// first use.
    /// </summary>
    public void SetPanelCurResolution()
    {
        switch (DRGameMgr.instance.CurResolution)
        {
            case DRGameMgr.eResolution.R3_2:
			prefabSizeRate = new Vector3(1,1,1);
			PetPositionInterval_x	= 380;
            PetRoulettePositionInterval_x = 415;
                break;
            case DRGameMgr.eResolution.R4_3:
			prefabSizeRate = new Vector3(0.9f,0.9f,0.9f);
			PetPositionInterval_x	= 340;
            PetRoulettePositionInterval_x = 370;
                break;
            case DRGameMgr.eResolution.R16_9:
			prefabSizeRate = new Vector3(1,1,1);
			PetPositionInterval_x	= 380;
                break;
            case DRGameMgr.eResolution.R16_10:
			prefabSizeRate = new Vector3(1,1,1);
			PetPositionInterval_x	= 380;
                break;
            default:
			prefabSizeRate = new Vector3(0.83f,0.83f,0.83f);
			PetPositionInterval_x	= 315;
            PetRoulettePositionInterval_x = 340;
                break;
        }
        // The roulette sits one offset to the left of the first card, for example at -415 for 3:2.
        RouletteObject.transform.localPosition = new Vector3(-PetRoulettePositionInterval_x, 0, 0);
        RouletteObject.transform.localScale = prefabSizeRate;		
    }
	#endregion

	/// <summary>
	/// Sale cards come first at x = spacing × n, and default cards follow at spacing × (sale count
	/// + n). With spacing 380 and two sale pets, the first default card sits at 760. Each card gets
	/// the panel's drag camera and a model placed at its ModelPosition, scaled by the same ratio as
	/// the card.
	/// </summary>
	public void CreatePet()
	{
		int makeCount = 0;
        foreach (StoragePet storagePet in DRDataStorageMgr.instance.storagePetData.GetSellPetDictionary().Values)
		{
			GameObject petItem = Instantiate(PetChildItem) as GameObject;
            GameObject modelObject = null;
			
			petItem.transform.parent = RootObject.transform;
			petItem.transform.localPosition = new Vector3 (DefaultPetPosition.x + (PetPositionInterval_x * makeCount), DefaultPetPosition.y, DefaultPetPosition.z);
			petItem.transform.localEulerAngles = DefaultPetRotate;
			petItem.transform.localScale = prefabSizeRate;
			
			PetItemViewController petItemView = petItem.GetComponent<PetItemViewController>();
            petItemView.SettingItem(storagePet);
            petItemView.DragCamera.draggableCamera = PetViewCamera;
			
			Vector3 modelPos = petItemView.ModelPosition.transform.localPosition;
            modelObject = DR3DUIViewer.instance.ViewPetModel(storagePet.tableData.pet_model_prefab, modelPos, petItem, prefabSizeRate);

            if(modelObject != null)
            {
                modelObject.transform.localScale = new Vector3(modelObject.transform.localScale.x,
                                                                             modelObject.transform.localScale.y,
                                                                             modelObject.transform.localScale.z);

            }
           
            petItemView.ModelObj = modelObject;
			
            PetSellItemDictionary.Add(makeCount, petItemView);
			
			makeCount ++;
		}
		
		makeCount = 0;
		
        foreach (StoragePet storagePet in DRDataStorageMgr.instance.storagePetData.GetDefaultPetDictionary().Values)
		{
			GameObject petItem = Instantiate(PetChildItem) as GameObject;
            GameObject modelObject = null;
			
			petItem.transform.parent = RootObject.transform;
            petItem.transform.localPosition = new Vector3(DefaultPetPosition.x + (PetPositionInterval_x * (PetSellItemDictionary.Count + makeCount)), DefaultPetPosition.y, DefaultPetPosition.z);
			petItem.transform.localEulerAngles = DefaultPetRotate;
			petItem.transform.localScale = prefabSizeRate;
			
			PetItemViewController petItemView = petItem.GetComponent<PetItemViewController>();
            petItemView.SettingItem(storagePet);
            petItemView.DragCamera.draggableCamera = PetViewCamera;
			
			Vector3 modelPos = petItemView.ModelPosition.transform.localPosition;
            modelObject = DR3DUIViewer.instance.ViewPetModel(storagePet.tableData.pet_model_prefab, modelPos, petItem, prefabSizeRate);

            if(modelObject != null)
            {
                modelObject.transform.localScale = new Vector3(modelObject.transform.localScale.x,
                                                                             modelObject.transform.localScale.y,
                                                                             modelObject.transform.localScale.z);
            }

            petItemView.ModelObj = modelObject;
			
            PetItemDictionary.Add(makeCount, petItemView);
			
			makeCount ++;
		}
	}
	
	/// <summary>
	/// Finds the first equipped default pet at index i and springs the drag camera to x = 26 for
	/// the first two cards, or spacing × i otherwise; i = 3 with spacing 380 gives 1140. With no
	/// equipped pet the target is the origin, and the spring is skipped when no SpringPosition is
	/// assigned. The camera is activated before base.Open and RootObject after it.
	/// </summary>
	public override void Open()
	{
        if (springPosition != null)
        {
            Vector3 equipPetPos = Vector3.zero;
            if (PetItemDictionary != null)
            {
                for (int i = 0; i < PetItemDictionary.Count; i++)
                {
                    if (PetItemDictionary[i].GetPetStoragePet().state == StoragePet.PetState.Equip)
                    {
                        float position_X = 0;
                        equipPetPos = new Vector3(PetPositionInterval_x * (i + PetSellItemDictionary.Count), 0, 0);
                        if (i < 2)
                        {
                            position_X = 26;
                        }
                        else
                        {
                            position_X = PetPositionInterval_x * i;
                        }
                        equipPetPos = new Vector3(position_X, 0, 0);
                        break;
                    }
                }
            }
            springPosition.worldSpace = false;
            springPosition.enabled = true;
            SpringPosition.Begin(PetViewCamera.gameObject, equipPetPos, 10);

        }

        PetViewCamera.gameObject.SetActive(true);
		base.Open ();
		
		RootObject.SetActive(true);

	}
	
	/// <summary>
	/// Hides the cards and points the spring back at the origin. After base.Close, it returns the
	/// drag camera's y and z to 0 while keeping its x.
	/// </summary>
	public override void Close()
	{
		RootObject.SetActive(false);

        if (springPosition != null)
        {
            springPosition.target = new Vector3(0, 0, 0);
            springPosition.worldSpace = false;
        }

        base.Close();

        if (PetViewCamera != null)
        {
            PetViewCamera.transform.localPosition = new Vector3(PetViewCamera.transform.localPosition.x, 0, 0);
        }
	}
	
	#region 뱅 버튼 이벤트 함수
		
	/// <summary>
	/// Each summon button clears the previous roulette data and records the grade before the price
	/// check, so both steps run even when the player cannot pay. The price comes from row 100;
	/// without the table or that row, a cost of 20 is passed instead.
	/// </summary>
	public void SummonPetGradeD()
	{
		
		DRDataStorageMgr.instance.storagePetData.RouletteDataResetting();
		DRDataStorageMgr.instance.storagePetData.SetRouletteGradeSetting(StoragePetData.SummonGrade.D);

        if (PetRndTable != null
            && PetRndTable.ContainsKey(100))
        {
            StartSummon(PetRndTable[100].ds_price, DRPetData.DRGrade.DRGRADE_D);
        }
        else
        {
            StartSummon(20, DRPetData.DRGrade.DRGRADE_B);
        }
		
	}
	
	/// <summary>
	/// Same as the D summon, but priced from row 101.
	/// </summary>
	public void SummonPetGradeC()
	{
		DRDataStorageMgr.instance.storagePetData.RouletteDataResetting();
		DRDataStorageMgr.instance.storagePetData.SetRouletteGradeSetting(StoragePetData.SummonGrade.C);

        if (PetRndTable != null
            && PetRndTable.ContainsKey(101))
        {
            StartSummon(PetRndTable[101].ds_price, DRPetData.DRGrade.DRGRADE_C);
        }
        else
        {
            StartSummon(20, DRPetData.DRGrade.DRGRADE_B);
        }
		
	}
	
	/// <summary>
	/// Same as the D summon, but priced from row 102.
	/// </summary>
	public void SummonPetGradeB()
	{
		DRDataStorageMgr.instance.storagePetData.RouletteDataResetting();
		DRDataStorageMgr.instance.storagePetData.SetRouletteGradeSetting(StoragePetData.SummonGrade.B);

        if (PetRndTable != null
            && PetRndTable.ContainsKey(102))
        {
            StartSummon(PetRndTable[102].ds_price, DRPetData.DRGrade.DRGRADE_B);
        }
        else
        {
            StartSummon(20, DRPetData.DRGrade.DRGRADE_B);
        }
		
	}
	
	
	/// <summary>
	/// Sends the buy request only when the drill-stone balance is at least the cost; the row key
	/// sent is 100, 101 or 102 for grades D, C and B. Otherwise it hides the loading circle, shows
	/// error popup 12 and sets the pet panel as the popup panel state.
	/// </summary>
	private void StartSummon(int cost, DRPetData.DRGrade grade)
	{

		if (cost <= DRGameMgr.instance.GetDrillStones()) 
		{
			DRMainUIControl.instance.OnLoadingCircle();

			switch (grade)
			{
			case DRPetData.DRGrade.DRGRADE_D :
				DRNetworkMgr.instance.SEND_PACKET_CG_GAME_PET_BUY_SYN(100);
				break;

			case DRPetData.DRGrade.DRGRADE_C :
				DRNetworkMgr.instance.SEND_PACKET_CG_GAME_PET_BUY_SYN(101);
				break;

			case DRPetData.DRGrade.DRGRADE_B :
				DRNetworkMgr.instance.SEND_PACKET_CG_GAME_PET_BUY_SYN(102);
				break;
			}
		}
		else
		{
			DRMainUIControl.instance.OffLoadingCircle();
			DRMainUIStateMgr.instance.OnPopupMsg (DRMainUIStateMgr.PopupState.DrillStone_Error, 12);
			DRMainUIStateMgr.instance.SetPanelState(DRMainUIStateMgr.PopupPanelState.PetPanel);
		}
	}
	#endregion
	
	#region 패널 업데이트 함수요
	
	/// <summary>
	/// Rebuilds the strip after data changes. Sale cards whose pet is no longer in the sale
	/// dictionary are hidden and removed, or all of them when that dictionary is empty, and the
	/// rest are packed from x = 0. A pending new pet gets a card appended after all existing cards.
	/// Default cards are then placed after the sale cards, and each one refreshes itself.
	/// </summary>
	public void RefreshItems()
	{
		int count = 0;
		
		if(DRDataStorageMgr.instance.storagePetData.GetSellPetDictionary().Count == 0)
		{
			foreach(PetItemViewController value in PetSellItemDictionary.Values)
			{
				value.gameObject.SetActive(false);
			}
			
			PetSellItemDictionary.Clear();
		}
		else
		{
			// Keys to drop are gathered first, because removing from a Dictionary while
			// enumerating its Keys throws an InvalidOperationException.
			List<int> deleteList = new List<int>();
			
			foreach(int key in PetSellItemDictionary.Keys)
			{
                if (!DRDataStorageMgr.instance.storagePetData.GetSellPetDictionary().ContainsKey(PetSellItemDictionary[key].GetPetStoragePet().petIndex))
				{
					deleteList.Add(key);
				}
			}
			
			if(deleteList.Count > 0)
			{
				foreach(int key in deleteList)
				{					
					PetSellItemDictionary[key].gameObject.SetActive(false);
					PetSellItemDictionary.Remove(key);
				}
			}
		}
		
		// Positions come from a running count rather than the key, so gaps left by removed keys
		// leave no holes in the strip. For example, remaining keys 0 and 2 land at 0 and at one
		// spacing.
		foreach(PetItemViewController value in PetSellItemDictionary.Values)
		{
            value.gameObject.transform.localPosition = new Vector3(DefaultPetPosition.x + (PetPositionInterval_x * count), DefaultPetPosition.y, DefaultPetPosition.z);
			
			count ++;
		}
		
		
		if(DRDataStorageMgr.instance.storagePetData.GetCurrentNewPet() != null)
		{
			StoragePet storagePet = DRDataStorageMgr.instance.storagePetData.GetCurrentNewPet();
			
			GameObject petItem = Instantiate(PetChildItem) as GameObject;
            GameObject modelObject = null;

			petItem.transform.parent = RootObject.transform;

            // The new card goes after every sale and default card, and is repositioned again by
            // the loop below.
            petItem.transform.localPosition = new Vector3(DefaultPetPosition.x + (PetPositionInterval_x * (PetSellItemDictionary.Count+PetItemDictionary.Count)), DefaultPetPosition.y, DefaultPetPosition.z);
			petItem.transform.localEulerAngles = DefaultPetRotate;
			petItem.transform.localScale = prefabSizeRate;
			
			PetItemViewController temp_petView = petItem.GetComponent<PetItemViewController>();
            temp_petView.SettingItem(storagePet);
            temp_petView.DragCamera.draggableCamera = PetViewCamera;

            Vector3 modelPos = temp_petView.ModelPosition.transform.localPosition;
            modelObject = DR3DUIViewer.instance.ViewPetModel(storagePet.tableData.pet_model_prefab, modelPos, petItem, prefabSizeRate);

            if(modelObject != null)
            {
                modelObject.transform.localScale = new Vector3(modelObject.transform.localScale.x,
                                                                             modelObject.transform.localScale.y,
                                                                             modelObject.transform.localScale.z);
            }
			
            temp_petView.ModelObj = modelObject;
			
            // Added with key Count, which keeps the keys contiguous for the positional loop.
            // UseNewPet is called only after the card exists.
            PetItemDictionary.Add(PetItemDictionary.Count, temp_petView);
			
			DRDataStorageMgr.instance.storagePetData.UseNewPet();
			
		}
		
		// Default cards follow the remaining sale cards, so removing sale cards shifts them left.
		for(int i=0; i<PetItemDictionary.Count; i++)
		{
            PetItemDictionary[i].gameObject.transform.localPosition = new Vector3(DefaultPetPosition.x + (PetPositionInterval_x * (PetSellItemDictionary.Count + i)), DefaultPetPosition.y, DefaultPetPosition.z);
		}
		
		foreach(PetItemViewController value in PetItemDictionary.Values)
		{
			value.RefreshItem() ;
		}
		
	}
	#endregion

	/// <summary>
	/// Only default-pet cards are checked, so sale cards never play the equip animation.
	/// </summary>
	public void EquipPetAnimation()
    {
    	foreach(PetItemViewController value in PetItemDictionary.Values)
        {
           	if (value.GetPetStoragePet().state == StoragePet.PetState.Equip)
            {
               	value.EquipPetAnimation();
            }
		}
	}

	/// <summary>
	/// Matches the sale card by its table index and hides the first match. It is removed only after
	/// the loop ends, because removing inside the foreach would throw; RefreshItems then closes the
	/// gap. If nothing matches, nothing happens.
	/// </summary>
	public void LimitOverDirectSell(int PetIndex)
	{
		int tempkey = 0;
		bool SearchOn = false;
		foreach(int key in PetSellItemDictionary.Keys)
		{
			if(PetSellItemDictionary[key].GetPetStoragePet().tableData.index == PetIndex)
			{
				PetSellItemDictionary[key].gameObject.SetActive(false);
				tempkey = key;
				SearchOn = true;
				break;
			}
		}

		if(SearchOn == true)
		{
			PetSellItemDictionary.Remove(tempkey);
			RefreshItems();
		}
	}

    /// <summary>
    /// Points the spring target back at the origin without moving the camera itself.
    /// </summary>
    public void SpringEnd()
    {
        if (springPosition != null)
        {
            Debug.Log("End Event");
            springPosition.target = new Vector3(0, 0, 0);
            springPosition.worldSpace = false;
        }
    }
}
