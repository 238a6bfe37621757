/*
 * Runs the pet screen: a row of pet cards with 3D models, the summon (egg purchase) flow with its
 * result scene, the pet book and the pet upgrade panels. Start reads the pet tables and builds one
 * card per direct-sale pet and then one per owned pet, spaced along x under petParent, and each
 * card is named by its pet index so later code can find it with FindChild. Open and Close swap the
 * main menu for this screen through DRGameMgr.PlayMainMenuAnimation coroutines, and Open sets
 * CurUpgradeKind to Pet, which every upgrade handler checks before acting. Summon buttons check
 * the price against drill stones and send a buy packet; SummonPet then updates the local inventory
 * array and the cards, and SummonPetLabelDelay fills the result panel after a delay. The upgrade
 * flow keeps the current pet in OnPetID, treats index + 1 as the next level of the same pet, and
 * restores the camera from LastPos when a sub-view closes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Common.Packet;

/// <summary>
/// Unity serializes the public fields, so they can be assigned in the inspector. Many methods below
/// also reach scene children by fixed names through FindChild ("Btn", "Label", "Cha_Upgrade_Label",
/// "Pet", and others), so renaming a child in the scene makes those lookups return null and the
/// chained calls throw.
/// </summary>
public class DRClickPet : MonoBehaviour
{
	/// <summary>
	/// Set by SummonPet from its optional argument. OFFSummonPetPanel reads it to decide which
	/// screen to return to once the summon result is dismissed.
	/// </summary>
	private CurPetGachyaState petGachyaState;

	/// <summary>
	/// Template cloned for every pet card. Each clone must carry DRShowPetList and UIDragCamera
	/// components and a "Btn" child, because Start, SummonPet and SummonPetLabelDelay read them
	/// without null checks.
	/// </summary>
	public GameObject petDefaultChlid;
	/// <summary>
	/// Parent of all card objects. Cards are named with their pet index, so
	/// FindChild(index.ToString()) on this transform is how UpgradePet, OnEquipPet and SummonPet
	/// find a card again.
	/// </summary>
	public GameObject petParent;
	/// <summary>
	/// Hidden while the upgrade view or the roulette book is open and shown again on return. Start
	/// moves both top panels down and rescales them for 4:3 and 5:4 screens.
	/// </summary>
	public GameObject TopRight_Panel_Pet;
	public GameObject TopLeft_Panel_Pet;
	public GameObject Pet_Window_Root;
	public GameObject Move_BG;
	public GameObject Scale_Move_BG_Camera;
	/// <summary>
	/// Scrolls the card row when a card is dragged, because each card's UIDragCamera points here.
	/// Its position is reset to per-resolution values often, and LastPos holds the value that
	/// closing a sub-view returns to.
	/// </summary>
	public UIDraggableCamera View_Camera;
	public GameObject View3DUI_Pet;

	/// <summary>
	/// Panel shown while the pet is below its grade's level cap, with the current and next level
	/// and the gold price of the next level.
	/// </summary>
	public GameObject UpgradePanel;
	public GameObject UpgradePanel_Done;
	/// <summary>
	/// Panel shown instead of UpgradePanel once the pet has reached its grade's cap. The cap is 10,
	/// 15, 20 or 30 depending on grade, not always 10.
	/// </summary>
	public GameObject UpgradePanel_LV10;

	public UISprite Upgrade_BG_Title_Sprite;
	public UISprite Upgrade_BG_Title_Sprite_LV10;

	public GameObject Btn_Price;

	public UISprite Pet_2D_Sprite;

	public GameObject Pet_Choice_ABS_Panel;
	/// <summary>
	/// Result scene of a summon. SummonPet activates it, SummonPetLabelDelay fills its "Pet/New",
	/// "Pet/Upgrade" or "Pet/Gold" child, and OFFSummonPetPanel hides it again.
	/// </summary>
	public GameObject Pet_roulette_Scenes_Panel;

	public GameObject Pet_Book;

	public GameObject Pet_Upgrade_Done;

	public GameObject Pet_ModelPos;
	public GameObject Pet_ModelPos_LV10;
	public GameObject Pet_ModelPos_Done;
	/// <summary>
	/// Holder for the UI model shown on the result scene. It is emptied before each new result and
	/// again when the result panel closes.
	/// </summary>
	public GameObject Pet_Roullete_Pos;

	[System.Serializable]
	public class PetChoiceCollider
	{
		public GameObject[] Btn_Price;
	}

	public PetChoiceCollider Pet_Summon_Choice;

	public GameObject UpgradePositionObj;
	public GameObject UpgradeBlackBG;
	
	/// <summary>
	/// Filled in Start from DRGameTableMgr and keyed by pet index. Most methods index PetTable
	/// directly, so any index held by a card, an item or OnPetID must exist as a key or the lookup
	/// throws.
	/// </summary>
	private Dictionary<int, DRPetData> PetTable = null;
	private Dictionary<int, DRPetFuncData> PetFuncTable = null;
	/// <summary>
	/// Random-pick entries keyed 100, 101 and 102 supply the drill-stone price of the three summon
	/// buttons.
	/// </summary>
	private Dictionary<int, DRPetRandomPickData> PetRndTable = null;

	/// <summary>
	/// Cards for pets on direct sale, keyed by pet index. SortPetListPosition places them first in
	/// the row in this dictionary's enumeration order.
	/// </summary>
	private Dictionary<int, DRShowPetList> SellPetDictionary;
	/// <summary>
	/// Key is the pet index at the time the card was added. UpgradePet renames the card object but
	/// does not re-key this entry.
	/// </summary>
	private Dictionary<int, DRShowPetList> HavePetDictionary;

	/// <summary>
	/// Maps position 0..n-1 to PetTable keys in the table's enumeration order. For example, keys
	/// {501, 502, 610} give {0:501, 1:502, 2:610}.
	/// </summary>
	private Dictionary<int, int> IndexRefer;
	
	/// <summary>
	/// True while the pet book was opened from the summon choice panel. OFFPetBook then returns to
	/// that panel instead of the pet window.
	/// </summary>
	private bool bPetbook_Roullete = false;

	private GameObject Roullete_Pet;
	/// <summary>
	/// Pet index shown in the upgrade view. OnPet_Upgrade sets it, UpgradePet advances it by one
	/// after an upgrade, and OFFPet_Upgrade resets it to 0.
	/// </summary>
	private int OnPetID;
	/// <summary>
	/// Camera position to return to. It is set per resolution in Start, Open and SummonPet,
	/// captured from the camera in OnPet_Upgrade, and applied in OFFSummonPet and OFFPet_Upgrade.
	/// </summary>
	private Vector3 LastPos;

	/// <summary>
	/// Multiplier applied to each spawned 3D model's own scale, so a rate of 1.0 leaves models at
	/// prefab size.
	/// </summary>
	public float ModelSizeRate = 1.0f;
	
	/// <summary>
	/// Local position of card slot 0. Slot k sits at x = -39 + 825 * k with the default interval,
	/// so the third card (k = 2) is at x = 1611.
	/// </summary>
	public Vector3 DefaultPetPosition = new Vector3(-39.0f, 0.0f, -1.1f);
	private Vector3 DefaultPetRotate = new Vector3(0.0f, 0.0f, 0.0f);
	private Vector3 DefaultPetScale = new Vector3(2.2f, 2.2f, 2.2f);

	/// <summary>
	/// Seconds SummonPetLabelDelay waits before showing the result labels, model and sound.
	/// </summary>
	public float ShowRandomPickLabelDelayTime = 10.0f;
	/// <summary>
	/// Seconds OnSummonComputerDelay waits before swapping the summon music.
	/// </summary>
	public float ShowComputerProcessDelatTime = 2.0f;
	/// <summary>
	/// Seconds over which the main background music fades out when a summon starts.
	/// </summary>
	public float MainSoundFadeoutTime = 3.0f;
	public float petPositionInterval_x = 825.0f;

	/// <summary>
	/// Set by the ClickSummon_D/C/B methods and Error until one of them runs. SummonPetLabelDelay
	/// compares it with the result grade to pick the louder sound. A summon entered from another
	/// screen keeps whatever value the last button left.
	/// </summary>
	private SummonKind summonKind = SummonKind.Error;
	/// <summary>
	/// Blocks a second buy packet. It is set when a packet is sent and cleared only by
	/// SetEnableAllPet_Choice_Collider.
	/// </summary>
	private bool bStartSummon = false;

	/// <summary>
	/// Texture replaced from DRPatchMgr in Start on Android and iPhone only; other platforms keep
	/// the one assigned in the scene.
	/// </summary>
	public UITexture petRouletteBGTexture;
    
	/// <summary>
	/// Drops references to scene objects and tables so this destroyed component does not keep them
	/// reachable. The card dictionaries are left as they are.
	/// </summary>
	void OnDestroy()
	{
		petDefaultChlid = null;
		petParent = null;
		TopRight_Panel_Pet = null;
		TopLeft_Panel_Pet = null;
		Pet_Window_Root = null;
		Move_BG = null;
		Scale_Move_BG_Camera = null;
		View_Camera = null;
		View3DUI_Pet = null;
		UpgradePanel = null;
		UpgradePanel_Done = null;
		UpgradePanel_LV10 = null;
		Upgrade_BG_Title_Sprite = null;
		Upgrade_BG_Title_Sprite_LV10 = null;
		Btn_Price = null;
		Pet_2D_Sprite = null;
		Pet_Choice_ABS_Panel = null;
		Pet_roulette_Scenes_Panel = null;
		Pet_Book = null;
		Pet_Upgrade_Done = null;
		Pet_ModelPos = null;
		Pet_ModelPos_LV10 = null;
		Pet_ModelPos_Done = null;
		Pet_Roullete_Pos = null;
		UpgradePositionObj = null;
		UpgradeBlackBG = null;

		PetTable = null;
		PetFuncTable = null;
		PetRndTable = null;

		if(IndexRefer != null)
		{
			IndexRefer.Clear();
			IndexRefer = null;
		}


	}
	/// <summary>
	/// Runs once and builds the whole card row. Later changes to the row go through SummonPet,
	/// BuyPet, DirectSellListChangecheck and LimitOverDirectSell rather than a rebuild.
	/// </summary>
	void Start ()
	{
		if(Application.platform == RuntimePlatform.Android ||
		   Application.platform == RuntimePlatform.IPhonePlayer)
		{
			petRouletteBGTexture.mainTexture = (Texture)DRPatchMgr.instance.GetTextureObject("Pet_Background_01");
		}

		// Start position of the scrolling camera for each supported aspect ratio. Any other
		// resolution value leaves both the camera and LastPos unchanged.
		switch(DRGameMgr.instance.CurResolution)
		{
		case DRGameMgr.eResolution.R3_2:
			LastPos = new Vector3(48.51614f, 25.73971f, 1.0f); 
			View_Camera.transform.localPosition = LastPos;
			break;
		case DRGameMgr.eResolution.R4_3:
			LastPos = new Vector3(32.95128f, 49.6316f, 1.0f); 
			View_Camera.transform.localPosition = LastPos;
			break;
		case DRGameMgr.eResolution.R16_10:
			LastPos = new Vector3(164.6347f, 25.0f, 1.0f); 
			View_Camera.transform.localPosition = LastPos;
			break;
		case DRGameMgr.eResolution.R16_9:
			LastPos = new Vector3(341.1804f, 25.0f, 1.0f); 
			View_Camera.transform.localPosition = LastPos;
			break;
		case DRGameMgr.eResolution.R5_4:
			LastPos = new Vector3(35.43975f, 0.0f, 1.0f); 
			View_Camera.transform.localPosition = LastPos; break;
		}
        
		// PetTable must be non-null here because it is enumerated just below with no check.
		PetTable = (Dictionary<int, DRPetData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.PetTable);
		PetFuncTable = (Dictionary<int, DRPetFuncData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.PetFuncTable);
		PetRndTable = (Dictionary<int, DRPetRandomPickData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.PetRandomPickTable);
		
		
		HavePetDictionary = new Dictionary<int, DRShowPetList>();	//내가 소유한 펫리스트
		SellPetDictionary = new Dictionary<int, DRShowPetList>();	//일시적으로 보여지고 없어지는 펫리스트
		
		List<DRPetData> sellPetList = new List<DRPetData>();
		List<DRPetData> havePetList = new List<DRPetData>();
				
		IndexRefer = new Dictionary<int, int>();
		int refercnt = 0;
		// The counter follows the dictionary's enumeration order, so positions carry no meaning
		// beyond that order.
		foreach(int _petIndx in PetTable.Keys)
		{
			IndexRefer.Add(refercnt, _petIndx);
			refercnt++;
		}
		
		GameObject go_child = null;	//만들어진 펫 오브젝트
		GameObject go_child_model = null;	//펫의 3d오브젝트
		
		// A direct-sale entry is listed only when the storage manager reports it in the sale list,
		// its type code is 2, and its object_index exists in PetTable.
		if( DRGameMgr.instance.DirectSellTable != null)
		{
			foreach (DRDirectSellData directSellData in DRGameMgr.instance.DirectSellTable.Values)
			{
				if( DRDataStorageMgr.instance.CheckDirectSellList(directSellData.Index) &&
				   directSellData.object_type_code == 2 &&
				   PetTable.ContainsKey(directSellData.object_index))
				{
					DRPetData _petIndex;
					// The ContainsKey test above guarantees this lookup finds a value.
					PetTable.TryGetValue(directSellData.object_index, out _petIndex);
					sellPetList.Add(_petIndex);
				}
			}
		}
		
		// Owned pets are collected in PetTable order, not inventory order, and each owned pet also
		// removes the matching direct-sale entry.
		foreach (DRPetData petData in PetTable.Values)
		{
			// With no member item info or no pet array, the loop ends at once, havePetList stays
			// empty, and only sale cards are built.
			if(DRDataStorageMgr.instance.GetMemberItemInfo() == null ||
			   DRDataStorageMgr.instance.GetMemberItemInfo().m_PetItems == null)
			{
				break;
			}
			
			foreach ( CS_ITEM_INFO itemInfo in DRDataStorageMgr.instance.GetMemberItemInfo().m_PetItems)
			{
				if (petData.index == itemInfo.m_iItemIndex)
				{
					DRPetData delData = null;
					
					// Removes the sale entry that shares this owned item's pet_index. Owning any
					// entry with that pet_index therefore hides its direct-sale card. At most one
					// entry is removed per owned item because of the break.
					foreach(DRPetData IDDelData in sellPetList)
					{
						if( IDDelData.pet_index == PetTable[itemInfo.m_iItemIndex].pet_index &&
						   sellPetList.Contains(IDDelData))
						{
							delData = IDDelData;
							break;
						}	
					}
					
					if(delData != null &&
					   sellPetList.Contains(delData))
					{
						sellPetList.Remove(delData);
					}

					havePetList.Add(petData);


				}
			}
		}


		// Slot counter shared by both loops, so owned cards continue after sale cards. With 2 sale
		// and 3 owned pets, the owned cards take slots 2, 3 and 4.
		int iCnt = 0;
		
		foreach ( DRPetData petData in sellPetList )
		{
			go_child = (GameObject)Instantiate(petDefaultChlid);
			DRShowPetList go_child_script = go_child.GetComponent<DRShowPetList>();
			
			// Lets a drag that starts on a card scroll the shared camera.
			go_child.GetComponent<UIDragCamera>().draggableCamera = View_Camera;

			go_child.transform.parent = petParent.transform;
			go_child.transform.localEulerAngles = DefaultPetRotate;
			go_child.transform.localPosition = new Vector3(DefaultPetPosition.x + (petPositionInterval_x * iCnt), DefaultPetPosition.y, DefaultPetPosition.z);
			go_child.transform.localScale = DefaultPetScale;
			
			// The card's name is its pet index; every later FindChild on petParent depends on
			// this.
			go_child.name = petData.index.ToString();
			
			Vector3 petPos = go_child_script.PetPosition.transform.localPosition;
			// The model is parented to the card and placed at the card's PetPosition child.
			// ViewPetModel can return null, in which case the card has no model.
			go_child_model = DR3DUIViewer.instance.ViewPetModel(petData.pet_model_prefab , petPos, go_child);
			
			if(go_child_model != null)
			{
				go_child_model.transform.localScale = new Vector3(go_child_model.transform.localScale.x * ModelSizeRate, go_child_model.transform.localScale.y * ModelSizeRate, go_child_model.transform.localScale.z * ModelSizeRate );
				// The model is named after its prefab so OnEquipPet can find it with
				// FindChild(pet_model_prefab).
				go_child_model.name = petData.pet_model_prefab;
			}
			

			// Sale cards are never marked as equipped, and DirectSellSetting sets them up in their
			// for-sale form.
			go_child_script.OnEvent_UpgradeSprite(petData.index, this.gameObject, PetTable, PetFuncTable);
			go_child_script.ResettingPetInfo(false, petData);

			go_child_script.DirectSellSetting(petData);
			
			SellPetDictionary.Add(petData.index, go_child_script);
			
			iCnt++;
		}
		
		foreach ( DRPetData petData in havePetList )
		{
			go_child = (GameObject)Instantiate(petDefaultChlid);
			DRShowPetList go_child_script = go_child.GetComponent<DRShowPetList>();
			
			go_child.GetComponent<UIDragCamera>().draggableCamera = View_Camera;

			go_child.transform.parent = petParent.transform;
			go_child.transform.localEulerAngles = DefaultPetRotate;
			go_child.transform.localPosition = new Vector3(DefaultPetPosition.x + (petPositionInterval_x * iCnt), DefaultPetPosition.y, DefaultPetPosition.z);
			go_child.transform.localScale = DefaultPetScale;
			
			go_child.name = petData.index.ToString();
			
			Vector3 petPos = go_child_script.PetPosition.transform.localPosition;
			go_child_model = DR3DUIViewer.instance.ViewPetModel(petData.pet_model_prefab , petPos, go_child);
			
			if(go_child_model != null)
			{
				go_child_model.transform.localScale = new Vector3(go_child_model.transform.localScale.x	* ModelSizeRate,
				                                                  go_child_model.transform.localScale.y	* ModelSizeRate, 
				                                                  go_child_model.transform.localScale.z	* ModelSizeRate );
				go_child_model.name = petData.pet_model_prefab;
			}

		
			go_child_script.OnEvent_UpgradeSprite(petData.index, this.gameObject, PetTable, PetFuncTable);





			// GetEquipPet() must return a pet here. The owned card whose index equals the equipped
			// pet's index is built in the equipped state.
			if(DRGameMgr.instance.GetEquipPet().index == petData.index)
			{
				go_child_script.ResettingPetInfo(true, petData);
			}
			else
			{
				go_child_script.ResettingPetInfo(false, petData);
			}

			HavePetDictionary.Add(petData.index, go_child_script);
			
			iCnt++;
		}
		
		// Extra layout for 4:3 and 5:4: the top panels move down 50 or 74 units and take that
		// ratio's scale. The camera is not moved here; the new LastPos only applies when a later
		// step restores it, unless Open or SummonPet sets LastPos first.
		switch(DRGameMgr.instance.CurResolution)
		{
		case DRGameMgr.eResolution.R4_3:
			LastPos = new Vector3( 35.43917f, 50.0f, 1.0f );
			
			TopRight_Panel_Pet.transform.localPosition = new Vector3( TopRight_Panel_Pet.transform.localPosition.x, 
			                                                         TopRight_Panel_Pet.transform.localPosition.y - 50.0f, 
			                                                         TopRight_Panel_Pet.transform.localPosition.z);
			TopRight_Panel_Pet.transform.localScale = DRMainUIStateMgr.instance.Rate_4_3;
			
			TopLeft_Panel_Pet.transform.localPosition = new Vector3( TopLeft_Panel_Pet.transform.localPosition.x, 
			                                                        TopLeft_Panel_Pet.transform.localPosition.y - 50.0f, 
			                                                        TopLeft_Panel_Pet.transform.localPosition.z);
			TopLeft_Panel_Pet.transform.localScale = DRMainUIStateMgr.instance.Rate_4_3;
			break;
		case DRGameMgr.eResolution.R5_4:
			LastPos = new Vector3( 35.43917f, 55.0f, 1.0f );
			
			TopRight_Panel_Pet.transform.localPosition = new Vector3( TopRight_Panel_Pet.transform.localPosition.x, 
			                                                         TopRight_Panel_Pet.transform.localPosition.y - 74.0f, 
			                                                         TopRight_Panel_Pet.transform.localPosition.z);
			TopRight_Panel_Pet.transform.localScale = DRMainUIStateMgr.instance.Rate_5_4;
			
			TopLeft_Panel_Pet.transform.localPosition = new Vector3( TopLeft_Panel_Pet.transform.localPosition.x, 
			                                                        TopLeft_Panel_Pet.transform.localPosition.y - 74.0f, 
			                                                        TopLeft_Panel_Pet.transform.localPosition.z);
			TopLeft_Panel_Pet.transform.localScale = DRMainUIStateMgr.instance.Rate_5_4;
			break;
		}
	}

	/// <summary>
	/// Moves a sale card whose pet index now appears in the owned items over to the owned
	/// dictionary and switches it to its owned form. If several sale cards match, only the last one
	/// found is moved in one call.
	/// </summary>
	public void DirectSellListChangecheck()
	{
		DRShowPetList delData = null;

		foreach(DRShowPetList item in SellPetDictionary.Values)
		{
			// GetMemberItemInfo().m_PetItems must be non-null here; it is enumerated without a
			// check.
			foreach(CS_ITEM_INFO info in DRDataStorageMgr.instance.GetMemberItemInfo().m_PetItems)
			{
				if( item.GetPetIndex() == info.m_iItemIndex)
				{
					delData = item;
				}
			}
		}
		
		if(delData != null)
		{
			// The same card object is reused rather than rebuilt, so its model and position stay
			// until the next sort.
			delData.DisableDirectSell();
		
			// Guards Add, which would throw if the index were already a key.
			if(!HavePetDictionary.ContainsKey(delData.GetPetIndex()))
			{
				HavePetDictionary.Add(delData.GetPetIndex(), delData );
			}
			SellPetDictionary.Remove(delData.GetPetIndex());
		}
	}
	
	/// <summary>
	/// Lays out the row: sale cards first in dictionary order, then owned cards sorted by grade,
	/// and refreshes each owned card's equipped mark. With 1 sale card and owned grades S and D,
	/// the slots are x = -39, 786 and 1611.
	/// </summary>
	public void SortPetListPosition()
	{
		List<DRShowPetList> SortList = new List<DRShowPetList>();
		
		foreach(DRShowPetList itemData in HavePetDictionary.Values)
		{
			SortList.Add(itemData);
		}
		
		// List.Sort is not stable, so owned cards of equal grade can swap places between calls.
		SortList.Sort(PetListSort);
		
		int tempint = 0;
		
		foreach(DRShowPetList item in SellPetDictionary.Values)
		{
			item.gameObject.transform.localPosition = new Vector3((DefaultPetPosition.x + (petPositionInterval_x * tempint)), DefaultPetPosition.y, DefaultPetPosition.z);
			tempint++;
		}

		#region SortList
		for (int i = 0; i < SortList.Count; i++)
		{
			// Owned slot numbers start after the sale cards, so index i lands at slot
			// SellPetDictionary.Count + i.
			SortList[i].gameObject.transform.localPosition = new Vector3(
				DefaultPetPosition.x + petPositionInterval_x * (SellPetDictionary.Count + i),
				DefaultPetPosition.y,
				DefaultPetPosition.z);

			if (SortList[i].GetPetIndex() == DRGameMgr.instance.GetEquipPet().index)
			{
				SortList[i].Equip(true);


			}
			else
			{
				SortList[i].Equip(false);

			}
		}
		#endregion
	}
	
	/// <summary>
	/// Comparison for SortPetListPosition: the card whose PetTable grade has the larger value comes
	/// first. A null card or a missing table counts as equal, while a card index missing from
	/// PetTable throws KeyNotFoundException.
	/// </summary>
	public int PetListSort(DRShowPetList item1, DRShowPetList item2)
	{
		if( item1 == null || item2 == null || PetTable == null)
		{
			return 0;
		}
		
		if(PetTable[item1.GetPetIndex()].grade > PetTable[item2.GetPetIndex()].grade)
		{
			return -1;
		}
		else if(PetTable[item1.GetPetIndex()].grade < PetTable[item2.GetPetIndex()].grade)
		{
			return 1;
		}
		else
		{
			return 0;
		}
	}
	/// <summary>
	/// Moves from the pet window to the summon choice panel under UIState.PetSummon and animates
	/// the optional 3D view and both top panels alongside.
	/// </summary>
	public void OnSummonPet()
	{

		if(View3DUI_Pet != null)
		{
			
			StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation( View3DUI_Pet, DRGameMgr.eResolution.Error, null, DRGameMgr.instance.CurResolution, DRMainUIStateMgr.UIState.Error ) );
		}
		StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation( Pet_Window_Root, DRGameMgr.instance.CurResolution, Pet_Choice_ABS_Panel, DRGameMgr.instance.CurResolution, DRMainUIStateMgr.UIState.PetSummon ));
		
		StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation( TopRight_Panel_Pet, DRGameMgr.instance.CurResolution, null, DRGameMgr.instance.CurResolution, DRMainUIStateMgr.UIState.Error ));
		StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation( TopLeft_Panel_Pet, DRGameMgr.instance.CurResolution, null, DRGameMgr.instance.CurResolution, DRMainUIStateMgr.UIState.Error ));
		
	}
	
	/// <summary>
	/// Returns from the summon choice panel to the pet window. It puts the camera back at LastPos
	/// and sets horizontal drag by card count.
	/// </summary>
	public void OFFSummonPet()
	{
		View_Camera.transform.localPosition = LastPos;


		int tempCount = 0;
		if(SellPetDictionary != null)
		{
			tempCount = tempCount + SellPetDictionary.Count;
		}
		if(HavePetDictionary != null)
		{
			tempCount = tempCount + HavePetDictionary.Count;
		}

		// Drag scale x of 0 stops horizontal dragging of the row, while 1.3 allows it. One sale
		// and one owned card (2) gives 0; three cards give 1.3.
		if(tempCount <= 2)
			View_Camera.scale.x = 0.0f;
		else
			View_Camera.scale.x = 1.3f;
		
		StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation( null, DRGameMgr.eResolution.Error, Pet_Window_Root, DRGameMgr.instance.CurResolution, DRMainUIStateMgr.UIState.Pet ));
		if(View3DUI_Pet != null)
		{
			StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation( null, DRGameMgr.instance.CurResolution, View3DUI_Pet, DRGameMgr.eResolution.Error, DRMainUIStateMgr.UIState.Error ) );
		}
		
		
		StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation( Pet_Choice_ABS_Panel, DRGameMgr.instance.CurResolution, TopRight_Panel_Pet, DRGameMgr.instance.CurResolution, DRMainUIStateMgr.UIState.Error ));
		StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation( null, DRGameMgr.instance.CurResolution, TopLeft_Panel_Pet, DRGameMgr.instance.CurResolution, DRMainUIStateMgr.UIState.Error ));
		
		
	}
	
	/// <summary>
	/// Opens the book from the pet window, so closing it must lead back there; hence the flag is
	/// cleared first.
	/// </summary>
	public void OnPetBook()
	{
		bPetbook_Roullete = false;
		Pet_Book.SetActive(true);
		if(View3DUI_Pet != null)
		{
			StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation( View3DUI_Pet, DRGameMgr.eResolution.Error, null, DRGameMgr.instance.CurResolution, DRMainUIStateMgr.UIState.Error ) );
		}
		StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation( Pet_Window_Root, DRGameMgr.instance.CurResolution, Pet_Book, DRGameMgr.instance.CurResolution, DRMainUIStateMgr.UIState.PetBook ));
		
		
		StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation( TopRight_Panel_Pet, DRGameMgr.instance.CurResolution, null, DRGameMgr.instance.CurResolution, DRMainUIStateMgr.UIState.Error ));
		StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation( TopLeft_Panel_Pet, DRGameMgr.instance.CurResolution, null, DRGameMgr.instance.CurResolution, DRMainUIStateMgr.UIState.Error ));
		
	}
	
	/// <summary>
	/// Closes the book and returns to wherever OnPetBook or OnPetBook_Roullete opened it from.
	/// </summary>
	public void OFFPetBook()
	{
		if(bPetbook_Roullete == true)
		{
			StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation( Pet_Book, DRGameMgr.instance.CurResolution,Pet_Choice_ABS_Panel, DRGameMgr.instance.CurResolution, DRMainUIStateMgr.UIState.PetSummon ));
			
		}
		else
		{
			if(View3DUI_Pet != null)
			{
				StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation( null, DRGameMgr.eResolution.Error, View3DUI_Pet, DRGameMgr.eResolution.Error, DRMainUIStateMgr.UIState.Error ) );
			}
			
			StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation( Pet_Book, DRGameMgr.instance.CurResolution, Pet_Window_Root, DRGameMgr.instance.CurResolution, DRMainUIStateMgr.UIState.Pet ));
			StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation( null, DRGameMgr.eResolution.Error, TopRight_Panel_Pet, DRGameMgr.instance.CurResolution, DRMainUIStateMgr.UIState.Error ));
			StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation( null, DRGameMgr.eResolution.Error, TopLeft_Panel_Pet, DRGameMgr.instance.CurResolution, DRMainUIStateMgr.UIState.Error ));
			
		}
	}
	
	/// <summary>
	/// Opens the book from the summon choice panel. The top panels are switched off directly before
	/// their animations also start.
	/// </summary>
	public void OnPetBook_Roullete()
	{
		bPetbook_Roullete = true;
		
		TopRight_Panel_Pet.SetActive(false);
		TopLeft_Panel_Pet.SetActive(false);
		StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation( Pet_Choice_ABS_Panel, DRGameMgr.instance.CurResolution, Pet_Book, DRGameMgr.instance.CurResolution, DRMainUIStateMgr.UIState.PetBook ));
		
		
		StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation( TopRight_Panel_Pet, DRGameMgr.instance.CurResolution, null, DRGameMgr.instance.CurResolution, DRMainUIStateMgr.UIState.Error ));
		StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation( TopLeft_Panel_Pet, DRGameMgr.instance.CurResolution, null, DRGameMgr.instance.CurResolution, DRMainUIStateMgr.UIState.Error ));
	}
	
	/// <summary>
	/// Only waits 0.35 seconds. StartCoroutine returns at once, so Open does not wait for this
	/// delay before its next steps.
	/// </summary>
	IEnumerator ViewCameraOnclickDelay()
	{
		yield return new WaitForSeconds(0.35f);
	}
	
	/// <summary>
	/// Enters the pet screen. It resets the camera, re-sorts the cards, re-enables the summon
	/// buttons, applies the per-resolution camera and background scale, swaps the main menu panels
	/// for the pet window, and marks CurUpgradeKind as Pet.
	/// </summary>
	public void Open()
	{
		// SpringPosition tweens the camera toward a target, so it is turned off before the
		// position is written by hand; otherwise it could pull the camera away again.
		if(View_Camera.GetComponent<SpringPosition>() != null)
		{
            View_Camera.GetComponent<SpringPosition>().enabled = false;
		}

        View_Camera.transform.localPosition = Vector3.zero;

		// Sorting first makes the row reflect any cards added or removed since the screen was last
		// open.
		SortPetListPosition();
		
		// Clears bStartSummon, so a new summon can be sent after this point.
		SetEnableAllPet_Choice_Collider();
		switch(DRGameMgr.instance.CurResolution)
		{
		case DRGameMgr.eResolution.R3_2:
			LastPos = new Vector3( 48.51614f, 25.73971f, 1.0f ); View_Camera.transform.localPosition = LastPos;
			break;
		case DRGameMgr.eResolution.R4_3:
			LastPos = new Vector3( 32.95128f, 49.6316f, 1.0f ); View_Camera.transform.localPosition = LastPos;
			// For 4:3 and 5:4 the background camera's grandparent is scaled, while for 16:10 and
			// 16:9 the object itself is. Close resets only the object's own scale to one.
			Scale_Move_BG_Camera.transform.parent.parent.localScale = DRMainUIStateMgr.instance.Rate_4_3;
			break;
		case DRGameMgr.eResolution.R16_10:
			LastPos = new Vector3( 164.6347f, 25.0f, 1.0f ); View_Camera.transform.localPosition = LastPos;
			Scale_Move_BG_Camera.transform.localScale = DRMainUIStateMgr.instance.Rate_16_10;
			break;
		case DRGameMgr.eResolution.R16_9:
			LastPos = new Vector3( 341.1804f, 25.0f, 1.0f ); View_Camera.transform.localPosition = LastPos;
			Scale_Move_BG_Camera.transform.localScale = DRMainUIStateMgr.instance.Rate_16_9;
			break;
		case DRGameMgr.eResolution.R5_4:
			Scale_Move_BG_Camera.transform.parent.parent.localScale = DRMainUIStateMgr.instance.Rate_5_4;
			LastPos = new Vector3( 35.43975f, 0.0f, 1.0f ); View_Camera.transform.localPosition = LastPos;
			break;
		}
		
		// Same drag rule as OFFSummonPet: two cards or fewer turn off horizontal drag.
		int tempCount = 0;
		if(SellPetDictionary != null)
		{
			tempCount = tempCount + SellPetDictionary.Count;
		}
		if(HavePetDictionary != null)
		{
			tempCount = tempCount + HavePetDictionary.Count;
		}

		if(tempCount <= 2)
			View_Camera.scale.x = 0.0f;
		else
			View_Camera.scale.x = 1.3f;
		
		
		StartCoroutine(ViewCameraOnclickDelay());
		
		// Both upgrade panels are switched to show the sprite and the "Cha_Name_Label_01" label
		// and hide "Drill_Name_Label_01" before any pet upgrade is shown.
		UpgradePanel.transform.FindChild("Cha_Upgrade_Label").FindChild("Sprite").gameObject.SetActive(true);
		UpgradePanel_LV10.transform.FindChild("Cha_Upgrade_Label").FindChild("Sprite").gameObject.SetActive(true);
		UpgradePanel.transform.FindChild("Cha_Upgrade_Label").FindChild("Drill_Name_Label_01").gameObject.SetActive(false);
		UpgradePanel.transform.FindChild("Cha_Upgrade_Label").FindChild("Cha_Name_Label_01").gameObject.SetActive(true);
		UpgradePanel_LV10.transform.FindChild("Cha_Upgrade_Label").FindChild("Drill_Name_Label_01").gameObject.SetActive(false);
		UpgradePanel_LV10.transform.FindChild("Cha_Upgrade_Label").FindChild("Cha_Name_Label_01").gameObject.SetActive(true);
		
		// Shows the cards again after Close hid them, then puts the camera back at LastPos after
		// the earlier reset to zero.
		petParent.SetActive(true);
		View_Camera.transform.localPosition = LastPos;

		#region NEW
		StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation( DRMainUIStateMgr.instance.Setting_DataRoot.gameObject, DRGameMgr.instance.CurResolution, View3DUI_Pet, DRGameMgr.eResolution.Error, DRMainUIStateMgr.UIState.Error ));
		StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation( DRMainUIStateMgr.instance.Base_Panel.gameObject, DRGameMgr.instance.CurResolution, Pet_Window_Root, DRGameMgr.instance.CurResolution, DRMainUIStateMgr.UIState.Pet ));
		StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation( DRMainUIStateMgr.instance.BLD_Ranking.GetComponent<DRClickRanking>().showUserInfo.THIS, DRGameMgr.instance.CurResolution, null, DRGameMgr.eResolution.Error, DRMainUIStateMgr.UIState.Error ));
		StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation( null, DRGameMgr.instance.CurResolution, TopRight_Panel_Pet, DRGameMgr.instance.CurResolution, DRMainUIStateMgr.UIState.Error ));
		StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation( null, DRGameMgr.instance.CurResolution, TopLeft_Panel_Pet, DRGameMgr.instance.CurResolution, DRMainUIStateMgr.UIState.Error ));
		#endregion

		
		// Hides main-screen pieces and the 3D model holders; Close turns them back on.
		DRMainUIStateMgr.instance.top_right.gameObject.SetActive(false);
		DRMainUIStateMgr.instance.Ready.gameObject.SetActive(false);
		DRGameMgr.instance.ui3DModelPos.gameObject.SetActive(false);
		DRGameMgr.instance.ui3DPetModelPos.gameObject.SetActive(false);
		
		
		// OFFPet_Upgrade, OnPet_Upgrade_Done, PopPet_Upgrade_Done and OFFPet_Upgrade_Done return
		// early unless this is Pet. Close sets it back to None.
		DRGameMgr.instance.CurUpgradeKind = DRGameMgr.upgradeKind.Pet;
		
		DRMainUIStateMgr.instance.SetPanelState(DRMainUIStateMgr.PopupPanelState.PetPanel);
	}
	
	/// <summary>
	/// Leaves the pet screen. Quests are refreshed first so the main screen shows counts that
	/// include pets gained here. The rest reverses Open.
	/// </summary>
	public void Close()
	{	
		DRDataStorageMgr.instance.questData.QuestDataRefresh();
		DRMainUIStateMgr.instance.QuestSystem.QuestRefresh ();
		DRMainUIStateMgr.instance.QuestSystem.QuestAlertCheck();
		
		// StopCoroutine with a string only stops coroutines that were started with the string
		// overload of StartCoroutine.
		StopCoroutine("OffPressCheck");
		StopCoroutine("PressUpdate");

		Scale_Move_BG_Camera.transform.localScale = Vector3.one;

		if(View_Camera.GetComponent<SpringPosition>() != null)
		{
			View_Camera.GetComponent<SpringPosition>().enabled = false;
		}
        View_Camera.transform.localPosition = Vector3.zero;
		
		// Horizontal drag is restored to 1.3 so the next Open starts from the normal scale before
		// its card-count check.
		View_Camera.scale.x = 1.3f;
		
		petParent.SetActive(false);
		StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation( Pet_Window_Root, DRGameMgr.instance.CurResolution, DRMainUIStateMgr.instance.Base_Panel.gameObject, DRGameMgr.instance.CurResolution, DRMainUIStateMgr.UIState.Main ));
		StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation( TopRight_Panel_Pet, DRGameMgr.instance.CurResolution, null, DRGameMgr.eResolution.Error, DRMainUIStateMgr.UIState.Error ));
		StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation( TopLeft_Panel_Pet, DRGameMgr.instance.CurResolution, null, DRGameMgr.eResolution.Error, DRMainUIStateMgr.UIState.Error ));
		StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation( View3DUI_Pet, DRGameMgr.eResolution.Error, null, DRGameMgr.eResolution.Error, DRMainUIStateMgr.UIState.Error ));

		
		
		DRMainUIStateMgr.instance.top_right.gameObject.SetActive(true);
		DRMainUIStateMgr.instance.Ready.gameObject.SetActive(true);
		
		DRGameMgr.instance.ui3DModelPos.gameObject.SetActive(true);
		DRGameMgr.instance.ui3DPetModelPos.gameObject.SetActive(true);
		
		DRGameMgr.instance.CurUpgradeKind = DRGameMgr.upgradeKind.None;
		
		DRMainUIStateMgr.instance.SetPanelState(DRMainUIStateMgr.PopupPanelState.None);
	}
	/// <summary>
	/// The price comes from random-pick key 100, the same id PossibleSummon sends for grade D; 1 is
	/// used when the table or key is missing. The result of PossibleSummon is not used here.
	/// </summary>
	public void ClickSummon_D()
	{
		summonKind = SummonKind.D;
		Pet_2D_Sprite.spriteName = "egg01";
		
		if(PetRndTable != null &&
		   PetRndTable.ContainsKey(100))
		{
			PossibleSummon(PetRndTable[100].ds_price, DRPetData.DRGrade.DRGRADE_D);
		}
		else
		{
			PossibleSummon(1, DRPetData.DRGrade.DRGRADE_D);
		}
	}
	
	/// <summary>
	/// Key 101 and a fallback of 10 drill stones, following the same pattern as ClickSummon_D.
	/// </summary>
	public void ClickSummon_C()
	{
		summonKind = SummonKind.C;
		Pet_2D_Sprite.spriteName = "egg02";
		
		if(PetRndTable != null &&
		   PetRndTable.ContainsKey(101))
		{
			PossibleSummon(PetRndTable[101].ds_price, DRPetData.DRGrade.DRGRADE_C);
		}
		else
		{
			PossibleSummon(10, DRPetData.DRGrade.DRGRADE_C);
		}
	}
	
	/// <summary>
	/// Key 102 and a fallback of 20 drill stones, following the same pattern as ClickSummon_D.
	/// </summary>
	public void ClickSummon_B()
	{
		summonKind = SummonKind.B;
		Pet_2D_Sprite.spriteName = "egg03";
		
		if(PetRndTable != null &&
		   PetRndTable.ContainsKey(102))
		{
			PossibleSummon(PetRndTable[102].ds_price, DRPetData.DRGrade.DRGRADE_B);
		}
		else
		{
			PossibleSummon(20, DRPetData.DRGrade.DRGRADE_B);
		}
	}
	
	
	
	/// <summary>
	/// Re-enables the three price buttons and clears bStartSummon. Open calls it, so each fresh
	/// visit to the screen allows one new summon.
	/// </summary>
	public void SetEnableAllPet_Choice_Collider()
	{
		Pet_Summon_Choice.Btn_Price[0].GetComponent<Collider>().enabled = true;
		Pet_Summon_Choice.Btn_Price[1].GetComponent<Collider>().enabled = true;
		Pet_Summon_Choice.Btn_Price[2].GetComponent<Collider>().enabled = true;
		
		bStartSummon = false;
	}
	
	/// <summary>
	/// Moves the camera to a fixed spot whatever the outcome. With enough drill stones it disables
	/// the buttons and sends a buy packet for the grade's key, unless a summon is already running.
	/// With too few, it shows an error popup and leaves the buttons enabled; for example, a cost of
	/// 10 with 9 stones only shows the popup.
	/// </summary>
	bool PossibleSummon(int i_Cost, DRPetData.DRGrade i_grade)
	{
		View_Camera.transform.localPosition = new Vector3(148.6163f, 25.73971f, 0.0f);
		if(i_Cost <= DRGameMgr.instance.GetDrillStones())
		{
			Pet_Summon_Choice.Btn_Price[0].GetComponent<Collider>().enabled = false;
			Pet_Summon_Choice.Btn_Price[1].GetComponent<Collider>().enabled = false;
			Pet_Summon_Choice.Btn_Price[2].GetComponent<Collider>().enabled = false;
			
			// A repeated press while a summon is pending returns false with the buttons still
			// disabled.
			if(bStartSummon == true)
				return false;
			
			// A grade other than D, C or B sends nothing but still returns true with the buttons
			// disabled and bStartSummon unchanged.
			switch(i_grade)
			{
			case DRPetData.DRGrade.DRGRADE_D:
				bStartSummon = true;
				DRNetworkMgr.instance.SEND_PACKET_CG_GAME_PET_BUY_SYN(100); break;
			case DRPetData.DRGrade.DRGRADE_C:
				bStartSummon = true;
				DRNetworkMgr.instance.SEND_PACKET_CG_GAME_PET_BUY_SYN(101); break;
			case DRPetData.DRGrade.DRGRADE_B:
				bStartSummon = true;
				DRNetworkMgr.instance.SEND_PACKET_CG_GAME_PET_BUY_SYN(102); break;
			}
			return true;
		}
		else
		{
			DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.DrillStone_Error, 12);
			
			DRMainUIStateMgr.instance.SetPanelState(DRMainUIStateMgr.PopupPanelState.PetPanel);
			return false;
		}
	}


	/// <summary>
	/// Applies a received pet. On upgrade it rewrites the matching owned item to the new index;
	/// otherwise it appends a new item and adds or converts a card. It then re-sorts the row and
	/// starts the result and music coroutines. A non-Default state means the call came from another
	/// screen, so those screens are hidden first.
	/// </summary>
	public void SummonPet(int i_petID, bool isUpgrade, CurPetGachyaState i_state = CurPetGachyaState.Default)
	{
		petGachyaState = i_state;
		
		if(i_state != CurPetGachyaState.Default)
		{
			switch(DRGameMgr.instance.CurResolution)
			{
			case DRGameMgr.eResolution.R3_2:
				LastPos = new Vector3( 48.51614f, 25.73971f, 1.0f ); View_Camera.transform.localPosition = LastPos;
				break;
			case DRGameMgr.eResolution.R4_3:
				LastPos = new Vector3( 32.95128f, 49.6316f, 1.0f ); View_Camera.transform.localPosition = LastPos;
				Scale_Move_BG_Camera.transform.parent.parent.localScale = DRMainUIStateMgr.instance.Rate_4_3;
				break;
			case DRGameMgr.eResolution.R16_10:
				LastPos = new Vector3( 164.6347f, 25.0f, 1.0f ); View_Camera.transform.localPosition = LastPos;
				Scale_Move_BG_Camera.transform.localScale = DRMainUIStateMgr.instance.Rate_16_10;
				break;
			case DRGameMgr.eResolution.R16_9:
				LastPos = new Vector3( 341.1804f, 25.0f, 1.0f ); View_Camera.transform.localPosition = LastPos;
				Scale_Move_BG_Camera.transform.localScale = DRMainUIStateMgr.instance.Rate_16_9;
				break;
			case DRGameMgr.eResolution.R5_4:
				Scale_Move_BG_Camera.transform.parent.parent.localScale = DRMainUIStateMgr.instance.Rate_5_4;
				LastPos = new Vector3( 35.43975f, 0.0f, 1.0f ); View_Camera.transform.localPosition = LastPos;
				break;
			}
			
			// Closes every other popup that could be open so the result scene is shown alone. The
			// two 3D model holders are switched off here and on again at the end of this block, so
			// they finish active.
			DRMainUIStateMgr.instance.Base_Panel.gameObject.SetActive(false);
			DRMainUIStateMgr.instance.Setting_DataRoot.gameObject.SetActive(false);
			DRMainUIStateMgr.instance.top_right.gameObject.SetActive(false);
			DRMainUIStateMgr.instance.Ready.gameObject.SetActive(false);
			
			DRGameMgr.instance.ui3DModelPos.gameObject.SetActive(false);
			DRGameMgr.instance.ui3DPetModelPos.gameObject.SetActive(false);			
			
			DRMainUIStateMgr.instance.BLD_Mail.GetComponent<DRClickMail>().obj_MailBox.SetActive(false);
			DRMainUIStateMgr.instance.BLD_Mail.GetComponent<DRClickMail>().obj_Black_BG.SetActive(false);
			
			DRMainUIStateMgr.instance.Gift_Point.gameObject.SetActive(false);
			DRMainUIStateMgr.instance.BLD_Gift.GetComponent<DRClickGiftLottery>().gift_BlackBG.SetActive(false);
			
			DRMainUIStateMgr.instance.BLD_Event.GetComponent<DRClickEventOpen>().Black_BG.SetActive(false);
			DRMainUIStateMgr.instance.BLD_Event.GetComponent<DRClickEventOpen>().EventObject.SetActive(false);
			DRMainUIStateMgr.instance.BLD_Event.GetComponent<DRClickEventOpen>().Step3.SetActive(false);

			DRMainUIStateMgr.instance.BLD_Ranking.GetComponent<DRClickRanking>().invitePanel.THIS.SetActive(false);
			DRMainUIStateMgr.instance.BLD_Ranking.GetComponent<DRClickRanking>().invitePanel.Black_BG.SetActive(false);

			DRMainUIStateMgr.instance.QuestSystem.Close ();
			
			
			DRGameMgr.instance.ui3DModelPos.gameObject.SetActive(true);
			DRGameMgr.instance.ui3DPetModelPos.gameObject.SetActive(true);
		}
		
		
		// Switches to the summon music and fades out the main music. OFFSummonPetPanel restarts
		// the main music when the stored BGM setting allows it.
		DRMainSFXMgr.instance.PlayMainSFX(DRMainSFXMgr.instance.dr_bgm_pet_process, true);	
		DRMainSFXMgr.instance.FadeOutSound(DRGameMgr.instance.BGMSound.audio, MainSoundFadeoutTime, false);

		DRGameMgr.instance.IsPlayMainMenuAnimation = true;

		Pet_roulette_Scenes_Panel.SetActive(true);
		Pet_Choice_ABS_Panel.SetActive(false);
		
		int i_CurPetID = i_petID;
		int changeid = 0;
		// Looks for an owned item whose pet_index matches the new pet's and overwrites its item
		// index with the new id, keeping the old one in changeid. If old item 501 and new id 502
		// share a pet_index, the item becomes 502 and changeid is 501. Both indices must be in
		// PetTable.
		if( isUpgrade == true )
		{
			int iCnt = 0;
			foreach ( CS_ITEM_INFO item in DRDataStorageMgr.instance.GetMemberItemInfo().m_PetItems  )// find have char index
			{
				
				if(PetTable[item.m_iItemIndex].pet_index == PetTable[i_CurPetID].pet_index)
				{
					changeid = item.m_iItemIndex;
					DRDataStorageMgr.instance.GetMemberItemInfo().m_PetItems[iCnt].m_iItemIndex = i_CurPetID;
					

					break;
				}
				iCnt++;	
			}
		}
		
		GameObject curData = null;
		
		// A changeid of 0 means no owned item matched, or this is not an upgrade, so the pet is
		// treated as newly gained. This relies on 0 never being a real pet index.
		if(changeid == 0)
		{
			CS_ITEM_INFO i_AddGetCharacter = new CS_ITEM_INFO();
			i_AddGetCharacter.m_iItemIndex = i_CurPetID;
			i_AddGetCharacter.m_iQuantity = 1;
			
			// Array.Resize allocates an array one slot longer, copies the items and stores it back
			// through the ref; the new item fills the last slot.
			System.Array.Resize(ref DRDataStorageMgr.instance.GetMemberItemInfo().m_PetItems, DRDataStorageMgr.instance.GetMemberItemInfo().m_PetItems.Length + 1);
			DRDataStorageMgr.instance.GetMemberItemInfo().m_PetItems[DRDataStorageMgr.instance.GetMemberItemInfo().m_PetItems.Length - 1] = i_AddGetCharacter;
			
			
			#region NEW GENARATED
			// The item was appended above, so DirectSellListChangecheck now finds it and turns the
			// sale card into an owned card; the append must come first. If the index is not then
			// in HavePetDictionary, curData stays null.
			if (SellPetDictionary.ContainsKey(i_CurPetID))
			{
				DirectSellListChangecheck();
				
				if (HavePetDictionary != null &&
				   HavePetDictionary.ContainsKey(i_CurPetID))
				{
					DRShowPetList _curData;
					HavePetDictionary.TryGetValue(i_CurPetID, out _curData);
					curData = _curData.gameObject;
				}
			}
			else
			{
				// Builds a new card at the end of the row (slot = sale count + owned count). Its
				// Use and Upgrade buttons send messages to the card itself. SortPetListPosition
				// moves it into its graded place just below.
				curData = (GameObject)Instantiate(petDefaultChlid);
				
				curData.transform.FindChild("Btn").FindChild("Btn_Use").GetComponent<UIButtonMessage>().target = curData;
				curData.transform.FindChild("Btn").FindChild("Btn_Upgrade").GetComponent<UIButtonMessage>().target = curData;
				
				curData.GetComponent<UIDragCamera>().draggableCamera = View_Camera;
				petParent.transform.localScale = new Vector3(1, 1, 1);
				curData.transform.parent = petParent.transform;
				curData.transform.localEulerAngles = DefaultPetRotate;
				curData.transform.localPosition = new Vector3(
					DefaultPetPosition.x + petPositionInterval_x * (SellPetDictionary.Count + HavePetDictionary.Count),
					DefaultPetPosition.y,
					DefaultPetPosition.z
				);
				curData.transform.localScale = DefaultPetScale;
				
				curData.GetComponent<DRShowPetList>().OnEvent_UpgradeSprite (i_CurPetID, this.gameObject, PetTable, PetFuncTable);
				
				curData.name = i_CurPetID.ToString();
				
				// This card's model uses a fixed offset rather than the template's PetPosition
				// child used in Start.
				Vector3 petPos = new Vector3(-3.5f, 70.0f, -370.0f);
				GameObject modelObj = DR3DUIViewer.instance.ViewPetModel(PetTable[i_CurPetID].pet_model_prefab, petPos, curData);
				if(modelObj != null)
				{
					modelObj.name = PetTable[i_CurPetID].pet_model_prefab;
					modelObj.transform.localScale = new Vector3(modelObj.transform.localScale.x * ModelSizeRate, modelObj.transform.localScale.y * ModelSizeRate, modelObj.transform.localScale.z * ModelSizeRate );
				}
				else
				{
					modelObj = null;
				}
				
				if(HavePetDictionary != null)
				{
					HavePetDictionary.Add(i_CurPetID, curData.GetComponent<DRShowPetList>());
				}
			}
			#endregion 
			
		}
		else
		{
			// The card is still named after the old index. Below level 10 it is renamed to
			// changeid + 1 and redrawn for that index, which assumes the next level is the next
			// index. At level 10 or above the card keeps its name.
			curData = petParent.transform.FindChild(changeid.ToString()).gameObject;
			
			if(PetTable[changeid].level < 10)
			{
				curData.name = (changeid + 1).ToString();
				curData.GetComponent<DRShowPetList>().OnEvent_UpgradeSprite (changeid + 1, this.gameObject, PetTable, PetFuncTable);
			}
		}
		
		SortPetListPosition();
		// Passes the previous index (0 for a new pet) and the received id. SummonPetLabelDelay
		// picks the result panel from these.
		StartCoroutine(SummonPetLabelDelay(changeid, i_CurPetID, curData, isUpgrade));

		StartCoroutine(OnSummonComputerDelay());

		DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.HavePetCount);
	}
	

	
	/// <summary>
	/// Clears any old result model, waits ShowRandomPickLabelDelayTime, then plays a voice and
	/// sound and fills one result panel: Upgrade when i_CurPetID is below level 10, Gold when it is
	/// at 10 or more, and New when it is 0. Finally it loads the UI model and updates the card's
	/// buttons, labels and level gauge.
	/// </summary>
	private IEnumerator SummonPetLabelDelay(int i_CurPetID, int i_GetPetID, GameObject i_PetChild, bool bUpgrade)
	{
        int GetPetID = i_GetPetID;
        int CurPetID = i_CurPetID;

        int ChangePetID = 0;
        GameObject PetChild = i_PetChild;
		if(Pet_Roullete_Pos.transform.childCount > 0)
		{
			int iCnt = 0;
			// Destroy takes effect at the end of the frame, so childCount does not shrink while
			// this loop runs and every child is reached.
			while(iCnt < Pet_Roullete_Pos.transform.childCount)
			{
				Destroy(Pet_Roullete_Pos.transform.GetChild(iCnt).gameObject);
				iCnt++;
			}
		}
		
		yield return new WaitForSeconds(ShowRandomPickLabelDelayTime);
		
		// A voice plays only when the game manager's pet table has the id; bUpgrade picks the Get
		// or Upgrade line.
		if(DRGameMgr.instance.petTableData.ContainsKey(GetPetID) == true)
		{
			if(bUpgrade == false)
			{
				DRMainVoiceMgr.instance.PlayVoice(DRGameMgr.instance.petTableData[GetPetID].Audio_link, DRMainVoiceMgr.eStatusVoice.Get);
			}
			else
			{
				DRMainVoiceMgr.instance.PlayVoice(DRGameMgr.instance.petTableData[GetPetID].Audio_link, DRMainVoiceMgr.eStatusVoice.Upgrade);
			}
		}
		
		// The louder sound plays for S always, never for D, and for C, B or A only when the summon
		// button pressed matches that grade.
		switch(PetTable[GetPetID].grade)
		{
		case DRPetData.DRGrade.DRGRADE_D:
			DRMainSFXMgr.instance.PlayMainSFX(DRMainSFXMgr.instance.dr_sfx_ui_pet_get, true);
			break;
		case DRPetData.DRGrade.DRGRADE_C:
			if(summonKind == SummonKind.C)
			{
				DRMainSFXMgr.instance.PlayMainSFX(DRMainSFXMgr.instance.dr_sfx_ui_pet_get_cool, true);
			}
			else
			{
				DRMainSFXMgr.instance.PlayMainSFX(DRMainSFXMgr.instance.dr_sfx_ui_pet_get, true);
			}
			break;
		case DRPetData.DRGrade.DRGRADE_B:
			if(summonKind == SummonKind.B)
			{
				DRMainSFXMgr.instance.PlayMainSFX(DRMainSFXMgr.instance.dr_sfx_ui_pet_get_cool, true);
			}
			else
			{
				DRMainSFXMgr.instance.PlayMainSFX(DRMainSFXMgr.instance.dr_sfx_ui_pet_get, true);
			}
			break;
		case DRPetData.DRGrade.DRGRADE_A:
			if(summonKind == SummonKind.A)
			{
				DRMainSFXMgr.instance.PlayMainSFX(DRMainSFXMgr.instance.dr_sfx_ui_pet_get_cool, true);
			}
			else
			{
				DRMainSFXMgr.instance.PlayMainSFX(DRMainSFXMgr.instance.dr_sfx_ui_pet_get, true);
			}
			break;
		case DRPetData.DRGrade.DRGRADE_S:
			DRMainSFXMgr.instance.PlayMainSFX(DRMainSFXMgr.instance.dr_sfx_ui_pet_get_cool, true);
			break;
		}
		
		// A non-zero CurPetID means the summon upgraded an owned pet, so the Upgrade or Gold panel
		// is used instead of New.
		if( CurPetID != 0 )
		{
			if(PetTable[CurPetID].level < 10)
			{
				Pet_roulette_Scenes_Panel.transform.FindChild("Pet").FindChild("Upgrade").gameObject.SetActive(true);
				Pet_roulette_Scenes_Panel.transform.FindChild("Pet").FindChild("New").gameObject.SetActive(false);
				Pet_roulette_Scenes_Panel.transform.FindChild("Pet").FindChild("Gold").gameObject.SetActive(false);
				
				switch(PetTable[CurPetID].grade)
				{
				case DRPetData.DRGrade.DRGRADE_D:
					Pet_roulette_Scenes_Panel.transform.FindChild("Pet").FindChild("Upgrade").FindChild ("Pet_Grade_Sprite").GetComponent<UISprite>().spriteName = "Img_class_d";
					DRMainSFXMgr.instance.PlayMainSFX(DRMainSFXMgr.instance.dr_sfx_ui_pet_get, true);
					break;
				case DRPetData.DRGrade.DRGRADE_C:
					Pet_roulette_Scenes_Panel.transform.FindChild("Pet").FindChild("Upgrade").FindChild ("Pet_Grade_Sprite").GetComponent<UISprite>().spriteName = "Img_class_c";
					DRMainSFXMgr.instance.PlayMainSFX(DRMainSFXMgr.instance.dr_sfx_ui_pet_get, true);
					break;
				case DRPetData.DRGrade.DRGRADE_B:
					Pet_roulette_Scenes_Panel.transform.FindChild("Pet").FindChild("Upgrade").FindChild ("Pet_Grade_Sprite").GetComponent<UISprite>().spriteName = "Img_class_b";
					// In the upgrade branch the louder sound depends on the button pressed: B
					// after a D summon, A after a C summon, S after a B summon.
					if(summonKind == SummonKind.D)
					{
						DRMainSFXMgr.instance.PlayMainSFX(DRMainSFXMgr.instance.dr_sfx_ui_pet_get_cool, true);
					}
					else
					{
						DRMainSFXMgr.instance.PlayMainSFX(DRMainSFXMgr.instance.dr_sfx_ui_pet_get, true);
					}
					break;
				case DRPetData.DRGrade.DRGRADE_A:
					Pet_roulette_Scenes_Panel.transform.FindChild("Pet").FindChild("Upgrade").FindChild ("Pet_Grade_Sprite").GetComponent<UISprite>().spriteName = "Img_class_a";
					if(summonKind == SummonKind.C)
					{
						DRMainSFXMgr.instance.PlayMainSFX(DRMainSFXMgr.instance.dr_sfx_ui_pet_get_cool, true);
					}
					else
					{
						DRMainSFXMgr.instance.PlayMainSFX(DRMainSFXMgr.instance.dr_sfx_ui_pet_get, true);
					}
					break;
				case DRPetData.DRGrade.DRGRADE_S:
					Pet_roulette_Scenes_Panel.transform.FindChild("Pet").FindChild("Upgrade").FindChild ("Pet_Grade_Sprite").GetComponent<UISprite>().spriteName = "Img_class_s";
					if(summonKind == SummonKind.B)
					{
						DRMainSFXMgr.instance.PlayMainSFX(DRMainSFXMgr.instance.dr_sfx_ui_pet_get_cool, true);
						
						Pet_roulette_Scenes_Panel.transform.FindChild("FX_Panel").FindChild("FX_Pet_som_S").gameObject.SetActive(true);
					}
					else
					{
						DRMainSFXMgr.instance.PlayMainSFX(DRMainSFXMgr.instance.dr_sfx_ui_pet_get, true);
					}
					break;
				}
				
				// The level text comes from entry CurPetID + 1 and the name from CurPetID, so the
				// next index must exist in PetTable.
				Pet_roulette_Scenes_Panel.transform.FindChild("Pet").FindChild("Upgrade").FindChild("Pet_name_Label").GetComponent<UILabel>().text = "LV. " + PetTable[CurPetID + 1].level.ToString() + " " + PetTable[CurPetID].name;
				Pet_roulette_Scenes_Panel.transform.FindChild("Pet").FindChild("Upgrade").FindChild("Pet_note2_Label").GetComponent<UILabel>().text = PetTable[CurPetID + 1].upg_desc1;
				ChangePetID = CurPetID + 1;
			}
			else
			{
				Pet_roulette_Scenes_Panel.transform.FindChild("Pet").FindChild("Upgrade").gameObject.SetActive(false);
				Pet_roulette_Scenes_Panel.transform.FindChild("Pet").FindChild("New").gameObject.SetActive(false);
				Pet_roulette_Scenes_Panel.transform.FindChild("Pet").FindChild("Gold").gameObject.SetActive(true);
				
				switch(PetTable[CurPetID].grade)
				{
				case DRPetData.DRGrade.DRGRADE_D:
					Pet_roulette_Scenes_Panel.transform.FindChild("Pet").FindChild("Gold").FindChild ("Pet_Grade_Sprite").GetComponent<UISprite>().spriteName = "Img_class_d";
					break;
				case DRPetData.DRGrade.DRGRADE_C:
					Pet_roulette_Scenes_Panel.transform.FindChild("Pet").FindChild("Gold").FindChild ("Pet_Grade_Sprite").GetComponent<UISprite>().spriteName = "Img_class_c";
					break;
				case DRPetData.DRGrade.DRGRADE_B:
					Pet_roulette_Scenes_Panel.transform.FindChild("Pet").FindChild("Gold").FindChild ("Pet_Grade_Sprite").GetComponent<UISprite>().spriteName = "Img_class_b";
					break;
				case DRPetData.DRGrade.DRGRADE_A:
					Pet_roulette_Scenes_Panel.transform.FindChild("Pet").FindChild("Gold").FindChild ("Pet_Grade_Sprite").GetComponent<UISprite>().spriteName = "Img_class_a";
					break;
				case DRPetData.DRGrade.DRGRADE_S:
					Pet_roulette_Scenes_Panel.transform.FindChild("Pet").FindChild("Gold").FindChild ("Pet_Grade_Sprite").GetComponent<UISprite>().spriteName = "Img_class_s";
					break;
				}

				// Gold shown = upg_goldprice * value_1 / 100 with integer division, taking value_1
				// from common script key 10132, or 0 when that key is absent. A price of 5000 and
				// a value of 30 show 1500.
				int PetMaxLevelReturnValue = 0;
				if(DRMainUIStateMgr.instance.CommonScripTable.ContainsKey(10132))
				{
					PetMaxLevelReturnValue = DRMainUIStateMgr.instance.CommonScripTable[10132].value_1;
				}
				Pet_roulette_Scenes_Panel.transform.FindChild("Pet").FindChild("Gold").FindChild("Gold_Label").GetComponent<UILabel>().text = ((PetTable[CurPetID].upg_goldprice * PetMaxLevelReturnValue)/100).ToString();
				Pet_roulette_Scenes_Panel.transform.FindChild("Pet").FindChild("Gold").FindChild("Pet_name_Label").GetComponent<UILabel>().text = "LV. " + PetTable[CurPetID].level.ToString() + " " + PetTable[CurPetID].name;
				Pet_roulette_Scenes_Panel.transform.FindChild("Pet").FindChild("Gold").FindChild("Pet_note2_Label").GetComponent<UILabel>().text = PetTable[CurPetID].upg_desc1;
				
				ChangePetID = CurPetID;
			}
		}
		else
		{
			Pet_roulette_Scenes_Panel.transform.FindChild("Pet").FindChild("New").gameObject.SetActive(true);
			Pet_roulette_Scenes_Panel.transform.FindChild("Pet").FindChild("Upgrade").gameObject.SetActive(false);
			Pet_roulette_Scenes_Panel.transform.FindChild("Pet").FindChild("Gold").gameObject.SetActive(false);
			
			switch(PetTable[GetPetID].grade)
			{
			case DRPetData.DRGrade.DRGRADE_D:
				Pet_roulette_Scenes_Panel.transform.FindChild("Pet").FindChild("New").FindChild ("Pet_Grade_Sprite").GetComponent<UISprite>().spriteName =  "Img_class_d";
				break;
			case DRPetData.DRGrade.DRGRADE_C:
				Pet_roulette_Scenes_Panel.transform.FindChild("Pet").FindChild("New").FindChild ("Pet_Grade_Sprite").GetComponent<UISprite>().spriteName =  "Img_class_c";
				break;
			case DRPetData.DRGrade.DRGRADE_B:
				Pet_roulette_Scenes_Panel.transform.FindChild("Pet").FindChild("New").FindChild ("Pet_Grade_Sprite").GetComponent<UISprite>().spriteName =  "Img_class_b";
				break;
			case DRPetData.DRGrade.DRGRADE_A:
				Pet_roulette_Scenes_Panel.transform.FindChild("Pet").FindChild("New").FindChild ("Pet_Grade_Sprite").GetComponent<UISprite>().spriteName =  "Img_class_a";
				break;
			case DRPetData.DRGrade.DRGRADE_S:
				Pet_roulette_Scenes_Panel.transform.FindChild("Pet").FindChild("New").FindChild ("Pet_Grade_Sprite").GetComponent<UISprite>().spriteName =  "Img_class_s";
				break;
			}
			
			ChangePetID = GetPetID;
			Pet_roulette_Scenes_Panel.transform.FindChild("Pet").FindChild("New").FindChild("Pet_name_Label").GetComponent<UILabel>().text = "LV. " + PetTable[GetPetID].level + " " + PetTable[GetPetID].name;
			Pet_roulette_Scenes_Panel.transform.FindChild("Pet").FindChild("New").FindChild("Pet_note2_Label").GetComponent<UILabel>().text = PetTable[GetPetID].upg_desc1;
		}
		
        // The result model is fetched by "UI_" plus the prefab name. If it is missing, the
        // coroutine ends here and the card's labels and gauge are not updated.
        string loadFileName = string.Format("UI_{0}",PetTable[GetPetID].pet_model_prefab);

		Roullete_Pet =  DRPatchMgr.instance.GetUIPETObject(loadFileName);

		if(Roullete_Pet == null)
		{
			yield break;
		}
		Roullete_Pet.transform.parent = Pet_Roullete_Pos.transform;
		Roullete_Pet.transform.localScale = new Vector3(1, 1, 1);
		Roullete_Pet.transform.localPosition = new Vector3(0, 0, 0);
		Roullete_Pet.transform.localRotation = new Quaternion(0, 0, 0, 0.0f);
		
		int i =	0;
		// Each child under the model's first child gets its material's shader replaced by
		// Shader.Find with the same name. Reading renderer.material gives that child its own
		// material instance.
		while(i < Roullete_Pet.transform.GetChild(0).childCount)
		{
			if(Roullete_Pet.transform.GetChild(0).GetChild(i).renderer != null)
				Roullete_Pet.transform.GetChild(0).GetChild(i).renderer.material.shader = Shader.Find(Roullete_Pet.transform.GetChild(0).GetChild(i).renderer.material.shader.name);
			
			i++;
		}

		// The model's first child must carry DRPetAnimationSystem; it is used without a null
		// check.
		DRPetAnimationSystem animSystem = Roullete_Pet.transform.GetChild (0).GetComponent<DRPetAnimationSystem>();
		animSystem.PlayAnimation (DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_CREATE, false, false);

		
		// Unity's implicit bool on the found Transform skips this when the card has no price
		// button.
		if(PetChild.transform.FindChild("Btn").FindChild("Btn_Price"))
		{
			PetChild.transform.FindChild("Btn").FindChild("Btn_Price").gameObject.SetActive(false);
		}
		
		// When the equipped pet is the entry just below ChangePetID, the new entry is equipped
		// instead. With 501 equipped and ChangePetID 502, EquipPet receives PetTable[502].
		if(DRGameMgr.instance.GetEquipPet().index == (( ChangePetID) - 1))
		{
			DRGameMgr.instance.EquipPet(PetTable[ChangePetID]);
			
			PetChild.transform.FindChild("Btn").FindChild("Btn_Using").gameObject.SetActive(true);
			PetChild.transform.FindChild("Btn").FindChild("Btn_Use").gameObject.SetActive(false);
		}
		else
		{
			PetChild.transform.FindChild("Btn").FindChild("Btn_Using").gameObject.SetActive(false);
			PetChild.transform.FindChild("Btn").FindChild("Btn_Use").gameObject.SetActive(true);
		}
		
		PetChild.transform.FindChild("Label").FindChild("Cha_Level_Label").GetComponent<UILabel>().text = "Lv. " + PetTable[ChangePetID].level.ToString();
		PetChild.transform.FindChild("Label").FindChild("Cha_Name_Label").GetComponent<UILabel>().text = PetTable[ChangePetID].name;
		PetChild.transform.FindChild("Label").FindChild("Note_Label").GetComponent<UILabel>().text = PetTable[ChangePetID].upg_desc1;
		
		// Level cap per grade: D 10, C 10, B 15, A 20, S 30. An unmatched grade leaves it at 0.
		int MaxPetTemp = 0;
		
		switch(PetTable[ChangePetID].grade)
		{
		case DRPetData.DRGrade.DRGRADE_D:
			PetChild.transform.FindChild("Pet_Grade_Sprite").GetComponent<UISprite>().spriteName = "Img_class_d";	
			MaxPetTemp = 10;
			break;
		case DRPetData.DRGrade.DRGRADE_C:
			PetChild.transform.FindChild("Pet_Grade_Sprite").GetComponent<UISprite>().spriteName = "Img_class_c";	
			MaxPetTemp = 10;
			break;
		case DRPetData.DRGrade.DRGRADE_B:
			PetChild.transform.FindChild("Pet_Grade_Sprite").GetComponent<UISprite>().spriteName = "Img_class_b";
			MaxPetTemp = 15;
			break;
		case DRPetData.DRGrade.DRGRADE_A:
			PetChild.transform.FindChild("Pet_Grade_Sprite").GetComponent<UISprite>().spriteName = "Img_class_a";
			MaxPetTemp = 20;
			break;
		case DRPetData.DRGrade.DRGRADE_S:
			PetChild.transform.FindChild("Pet_Grade_Sprite").GetComponent<UISprite>().spriteName = "Img_class_s";
			MaxPetTemp = 30;
			break;
			
		}
		// The gauge reads the level of the card's current name, not ChangePetID. A level-5 pet
		// under a grade-B cap fills 5 / 15, about 0.33.
		PetChild.transform.FindChild("Pet_01_Level_guage").GetComponent<UISprite>().fillAmount = ((float)PetTable[ int.Parse(PetChild.name) ].level / (float)MaxPetTemp);
		
		
		
	}

	/// <summary>
	/// Runs alongside SummonPetLabelDelay. After ShowComputerProcessDelatTime it fades the summon
	/// music over one second and starts the second summon track.
	/// </summary>
	private IEnumerator OnSummonComputerDelay()
	{
		yield return new WaitForSeconds(ShowComputerProcessDelatTime);

		DRMainSFXMgr.instance.FadeOutSound(DRMainSFXMgr.instance.dr_bgm_pet_process, 1.0f, true);
		DRMainSFXMgr.instance.PlayMainSFX(DRMainSFXMgr.instance.dr_bgm_pet_computer_process, true);
	}

	/// <summary>
	/// Resets the three result panels and the S effect, destroys the result model and hides the
	/// scene. It then reopens the screen recorded in petGachyaState. It does not re-enable the
	/// summon buttons or clear bStartSummon.
	/// </summary>
	public void OFFSummonPetPanel()
	{
		Pet_roulette_Scenes_Panel.transform.FindChild("FX_Panel").FindChild("FX_Pet_som_S").gameObject.SetActive(false);
		Pet_roulette_Scenes_Panel.transform.FindChild("Pet").FindChild("New").gameObject.SetActive(false);
		Pet_roulette_Scenes_Panel.transform.FindChild("Pet").FindChild("Upgrade").gameObject.SetActive(false);
		Pet_roulette_Scenes_Panel.transform.FindChild("Pet").FindChild("Gold").gameObject.SetActive(false);
		
		if(Pet_Roullete_Pos.transform.childCount > 0)
		{
			// Destroy is deferred to the end of the frame, so indexing by i while looping still
			// reaches every child.
			for(int i = 0; i < Pet_Roullete_Pos.transform.childCount; i++)
			{
				Destroy(Pet_Roullete_Pos.transform.GetChild(i).gameObject);
			}
		}
		
		Pet_roulette_Scenes_Panel.SetActive(false);
		
		switch(petGachyaState)
		{
		case CurPetGachyaState.Default:
			StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation( null, DRGameMgr.eResolution.Error, Pet_Choice_ABS_Panel, DRGameMgr.instance.CurResolution, DRMainUIStateMgr.UIState.PetSummon ));
			break;
		// The gift screen returns only while the member still has gifts; otherwise only the base
		// panel comes back.
		case CurPetGachyaState.Gift:
			if(DRDataStorageMgr.instance.GetMemberInfo().m_iGiftCount > 0)
			{
				StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation( null, DRGameMgr.instance.CurResolution, DRMainUIStateMgr.instance.Base_Panel.gameObject, DRGameMgr.instance.CurResolution, DRMainUIStateMgr.UIState.Main ));
				
				StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation ( null, DRGameMgr.instance.CurResolution, DRMainUIStateMgr.instance.Gift_Point.gameObject, DRGameMgr.instance.CurResolution, DRMainUIStateMgr.UIState.Main ));
				DRMainUIStateMgr.instance.BLD_Gift.GetComponent<DRClickGiftLottery>().gift_BlackBG.SetActive(true);
			}
			else
			{
				StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation( null, DRGameMgr.instance.CurResolution, DRMainUIStateMgr.instance.Base_Panel.gameObject, DRGameMgr.instance.CurResolution, DRMainUIStateMgr.UIState.Main ));
			}
			DRMainUIStateMgr.instance.top_right.gameObject.SetActive(true);
			DRMainUIStateMgr.instance.Ready.gameObject.SetActive(true);
			break;
		case CurPetGachyaState.Invite:
			StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation( null, DRGameMgr.instance.CurResolution, DRMainUIStateMgr.instance.Base_Panel.gameObject, DRGameMgr.instance.CurResolution, DRMainUIStateMgr.UIState.Main ));
			DRMainUIStateMgr.instance.BLD_Ranking.GetComponent<DRClickRanking>().invitePanel.THIS.SetActive(true);
			DRMainUIStateMgr.instance.BLD_Ranking.GetComponent<DRClickRanking>().invitePanel.Black_BG.SetActive(true);
			
			DRMainUIStateMgr.instance.top_right.gameObject.SetActive(true);
			DRMainUIStateMgr.instance.Ready.gameObject.SetActive(true);
			break;
		case CurPetGachyaState.Mail:
			StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation( null, DRGameMgr.instance.CurResolution, DRMainUIStateMgr.instance.Base_Panel.gameObject, DRGameMgr.instance.CurResolution, DRMainUIStateMgr.UIState.Main ));
			DRMainUIStateMgr.instance.BLD_Mail.GetComponent<DRClickMail>().obj_MailBox.SetActive(true);
			DRMainUIStateMgr.instance.BLD_Mail.GetComponent<DRClickMail>().obj_Black_BG.SetActive(true);
			
			DRMainUIStateMgr.instance.top_right.gameObject.SetActive(true);
			DRMainUIStateMgr.instance.Ready.gameObject.SetActive(true);
			break;
		case CurPetGachyaState.SpecialEvent:
			StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation( null, DRGameMgr.instance.CurResolution, DRMainUIStateMgr.instance.Base_Panel.gameObject, DRGameMgr.instance.CurResolution, DRMainUIStateMgr.UIState.Main ));
			
			StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation ( null, DRGameMgr.instance.CurResolution, DRMainUIStateMgr.instance.BLD_Event.GetComponent<DRClickEventOpen>().EventObject, DRGameMgr.instance.CurResolution, DRMainUIStateMgr.UIState.Main ));
			DRMainUIStateMgr.instance.BLD_Event.GetComponent<DRClickEventOpen>().Black_BG.SetActive(true);
			
			DRMainUIStateMgr.instance.top_right.gameObject.SetActive(true);
			DRMainUIStateMgr.instance.Ready.gameObject.SetActive(true);
			break;
		case CurPetGachyaState.Quest:
			StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation( null, DRGameMgr.instance.CurResolution, DRMainUIStateMgr.instance.Base_Panel.gameObject, DRGameMgr.instance.CurResolution, DRMainUIStateMgr.UIState.Main ));
			
			DRMainUIStateMgr.instance.QuestSystem.Open ();
			
			DRMainUIStateMgr.instance.QuestSystem.QuestgRewardScript.ResetPetRewardInfo ();
			
			DRMainUIStateMgr.instance.top_right.gameObject.SetActive(true);
			DRMainUIStateMgr.instance.Ready.gameObject.SetActive(true);
			break;
		case CurPetGachyaState.AttendanceReward:
			StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation( null, DRGameMgr.instance.CurResolution, DRMainUIStateMgr.instance.Base_Panel.gameObject, DRGameMgr.instance.CurResolution, DRMainUIStateMgr.UIState.Main ));
			
			DRMainUIStateMgr.instance.AttendanceRewardSystem.Open ();
			
			DRMainUIStateMgr.instance.AttendanceRewardSystem.ResetPetRewardInfo ();
			
			DRMainUIStateMgr.instance.top_right.gameObject.SetActive(true);
			DRMainUIStateMgr.instance.Ready.gameObject.SetActive(true);
			break;
		}
		
		// Restarts the main music that SummonPet faded out, only when the stored BGM setting
		// allows it.
		if(DRDataStorageMgr.instance.BGM_State())
		{
			DRGameMgr.instance.BGMSound.audio.Play();
		}
	}

	#region Main Process
	/// <summary>
	/// Marks only the chosen owned card as equipped, equips it in the game manager, then plays an
	/// emotion animation followed by idle on its card model. The model is found by card name and
	/// prefab name, both set when the card was built; EquipPet runs first so GetEquipPet returns
	/// the new pet's prefab.
	/// </summary>
	public void OnEquipPet(int i_EquipPetIndex)
	{   
	    foreach (DRShowPetList petItem in HavePetDictionary.Values)
	    {
	        if (petItem.GetPetIndex() == i_EquipPetIndex)
	        {
	            petItem.Equip(true);
	        }
	        else
	        {
	            petItem.Equip(false);
	        }
	    }
		DRGameMgr.instance.EquipPet(PetTable[i_EquipPetIndex]);

		DRPetAnimationSystem model = DRMainUIStateMgr.instance.BLD_Pet.GetComponent<DRClickPet>().petParent.transform.FindChild(i_EquipPetIndex.ToString()).FindChild(DRGameMgr.instance.GetEquipPet().pet_model_prefab).GetChild(0).GetComponent<DRPetAnimationSystem>();
		DRAnimationEvent event_ = DRMainUIStateMgr.instance.BLD_Pet.GetComponent<DRClickPet>().petParent.transform.FindChild(i_EquipPetIndex.ToString()).FindChild(DRGameMgr.instance.GetEquipPet().pet_model_prefab).GetChild(0).GetComponent<DRAnimationEvent>(); 
		event_.AllRemoveEffects();


		model.PlayAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_EMOTION1, false, false );
		model.PlayQueueAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_IDLE, false);
	}
		

	

	/// <summary>
	/// Shows the upgrade view for i_PetID. Below the grade cap it fills UpgradePanel with current
	/// and next level, price and abilities; at the cap it fills UpgradePanel_LV10. i_first is true
	/// when opening, which plays the panel animations, and false when UpgradeAnimationDelay
	/// refreshes the view after an upgrade.
	/// </summary>
	public void OnPet_Upgrade(int i_PetID, bool i_first = true)
	{
		if(PetTable.ContainsKey(i_PetID) == false)
		{
			Debug.LogError("Not Exist Pet Index = " + i_PetID);
			return;
		}



		if(View_Camera.GetComponent<SpringPosition>() != null)
		{
            View_Camera.GetComponent<SpringPosition>().enabled = false;
		}
		
		StopCoroutine("OffPressCheck");
		StopCoroutine("PressUpdate");
		
		OnPetID = i_PetID;
		
		TopLeft_Panel_Pet.SetActive(false);
		TopRight_Panel_Pet.SetActive(false);
		
		// Stores where the row camera was so OFFPet_Upgrade can put it back.
		LastPos = View_Camera.transform.localPosition;
		
		UpgradePositionObj.SetActive(true);
		UpgradeBlackBG.SetActive(true);
				
		int MaxPetTemp  = 0;
		switch(PetTable[i_PetID].grade)
		{
		case DRPetData.DRGrade.DRGRADE_D:
			UpgradePanel.transform.FindChild("Cha_Upgrade_Label").FindChild("Sprite").GetComponent<UISprite>().spriteName = "Img_class_d";
			UpgradePanel_LV10.transform.FindChild("Cha_Upgrade_Label").FindChild("Sprite").GetComponent<UISprite>().spriteName = "Img_class_d";
			MaxPetTemp = 10;
			break;
		case DRPetData.DRGrade.DRGRADE_C:
			UpgradePanel.transform.FindChild("Cha_Upgrade_Label").FindChild("Sprite").GetComponent<UISprite>().spriteName = "Img_class_c";
			UpgradePanel_LV10.transform.FindChild("Cha_Upgrade_Label").FindChild("Sprite").GetComponent<UISprite>().spriteName = "Img_class_c";
			MaxPetTemp = 10;
			break;
		case DRPetData.DRGrade.DRGRADE_B:
			UpgradePanel.transform.FindChild("Cha_Upgrade_Label").FindChild("Sprite").GetComponent<UISprite>().spriteName = "Img_class_b";
			UpgradePanel_LV10.transform.FindChild("Cha_Upgrade_Label").FindChild("Sprite").GetComponent<UISprite>().spriteName = "Img_class_b";
			MaxPetTemp = 15;
			break;
		case DRPetData.DRGrade.DRGRADE_A:
			UpgradePanel.transform.FindChild("Cha_Upgrade_Label").FindChild("Sprite").GetComponent<UISprite>().spriteName = "Img_class_a";
			UpgradePanel_LV10.transform.FindChild("Cha_Upgrade_Label").FindChild("Sprite").GetComponent<UISprite>().spriteName = "Img_class_a";
			MaxPetTemp = 20;
			break;
		case DRPetData.DRGrade.DRGRADE_S:
			UpgradePanel.transform.FindChild("Cha_Upgrade_Label").FindChild("Sprite").GetComponent<UISprite>().spriteName = "Img_class_s";
			UpgradePanel_LV10.transform.FindChild("Cha_Upgrade_Label").FindChild("Sprite").GetComponent<UISprite>().spriteName = "Img_class_s";
			MaxPetTemp = 30;
			break;
		}
		
		
		if(PetTable[i_PetID].level < MaxPetTemp)
		{
			UpgradePanel_LV10.SetActive(false);
			
			UpgradePanel.transform.FindChild("Cha_Upgrade_Label").FindChild("Cha_Name_Label_01").GetComponent<UILabel>().text = PetTable[i_PetID].name;
			// The current level uses one sprite named with the whole number, so level 12 asks for
			// "Img_ranking_score_12".
			UpgradePanel.transform.FindChild("Upgrade").FindChild("Cha_Upgrade_Txt_LV_01").FindChild("Cha_Upgrade_Txt_01").GetComponent<UISprite>().spriteName =  "Img_ranking_score_" + PetTable[i_PetID].level.ToString();
			
			Upgrade_BG_Title_Sprite.spriteName = "Img_title_pet_02";
			Upgrade_BG_Title_Sprite.transform.localScale = new Vector3(239, 47, 0.0f);
			
			// Only the first child of the model holder is removed before the new model is placed.
			if(Pet_ModelPos.transform.GetChildCount() != 0 && Pet_ModelPos.transform.GetChild(0) != null)
			{
				Destroy(Pet_ModelPos.transform.GetChild(0).gameObject);
			}
			
			GameObject UpgradeModel = DR3DUIViewer.instance.ViewPetModel(PetTable[i_PetID].pet_model_prefab ,new Vector3(0.0f, 0.0f, 0.0f), Pet_ModelPos);
			if(UpgradeModel != null)
			{
				UpgradeModel.transform.localScale = new Vector3(UpgradeModel.transform.localScale.x * ModelSizeRate, UpgradeModel.transform.localScale.y * ModelSizeRate, UpgradeModel.transform.localScale.z * ModelSizeRate );
			}
			
			// When there is no next pet, the price and ability labels keep whatever text they last
			// had.
			DRPetData _nextPet = DRUpgradeMgr.instance.NextPet(PetTable[i_PetID]);
			if(_nextPet != null)
			{
				// "#,0" adds group separators, so 12500 shows as "12,500" under a culture that
				// uses commas.
				UpgradePanel.transform.FindChild("Btn_Price").FindChild("Btn_Price_Label").GetComponent<UILabel>().text = string.Format("{0:#,0}", _nextPet.upg_goldprice);
				UpgradePanel.transform.FindChild("Btn_Price").FindChild("Btn_Price_Sprite").GetComponent<UISprite>().spriteName = "Img_gold";
				UpgradePanel.transform.FindChild("Cha_Upgrade_Label").FindChild("Cha_Ability_Label_01").GetComponent<UILabel>().text = _nextPet.upg_desc1;
				UpgradePanel.transform.FindChild("Cha_Upgrade_Label").FindChild("Cha_Ability_Label_02").GetComponent<UILabel>().text = _nextPet.upg_desc2;
				UpgradePanel.transform.FindChild("Cha_Upgrade_Label").FindChild("Cha_Ability_Label_03").GetComponent<UILabel>().text = string.Empty;
				
				// The next level is split into two digit sprites from 10 upward: level 12 uses
				// "Img_ranking_score_1" and "Img_ranking_score_2".
				if(_nextPet.level < 10)
				{
					UpgradePanel.transform.FindChild("Upgrade").FindChild("Cha_Upgrade_Txt_LV_02").FindChild("Cha_Upgrade_Txt_02_1").GetComponent<UISprite>().spriteName =  "Img_ranking_score_" + _nextPet.level.ToString();
					UpgradePanel.transform.FindChild("Upgrade").FindChild("Cha_Upgrade_Txt_LV_02").FindChild("Cha_Upgrade_Txt_02_2").gameObject.SetActive(false);
				}
				else
				{
					UpgradePanel.transform.FindChild("Upgrade").FindChild("Cha_Upgrade_Txt_LV_02").FindChild("Cha_Upgrade_Txt_02_2").gameObject.SetActive(true);	
					UpgradePanel.transform.FindChild("Upgrade").FindChild("Cha_Upgrade_Txt_LV_02").FindChild("Cha_Upgrade_Txt_02_1").GetComponent<UISprite>().spriteName = "Img_ranking_score_" + (_nextPet.level / 10).ToString();
					UpgradePanel.transform.FindChild("Upgrade").FindChild("Cha_Upgrade_Txt_LV_02").FindChild("Cha_Upgrade_Txt_02_2").GetComponent<UISprite>().spriteName = "Img_ranking_score_" +(_nextPet.level % 10).ToString();
				}
			}
			
			if(i_first == true)
			{
				StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation( null, DRGameMgr.eResolution.Error, UpgradePanel, DRGameMgr.eResolution.Error, DRMainUIStateMgr.UIState.Upgrade )); 
			}
		}
		else
		{
			UpgradePanel_LV10.transform.FindChild("Cha_Upgrade_Label").FindChild("Cha_Name_Label_01").GetComponent<UILabel>().text = PetTable[i_PetID].name ;
			
			Upgrade_BG_Title_Sprite_LV10.spriteName = "Img_title_pet_02";
			Upgrade_BG_Title_Sprite_LV10.transform.localScale = new Vector3(239, 47, 0.0f);
			
			if(Pet_ModelPos_LV10.transform.GetChildCount() != 0 && Pet_ModelPos_LV10.transform.GetChild(0) != null)
			{
				Destroy(Pet_ModelPos_LV10.transform.GetChild(0).gameObject);
			}
			
			GameObject UpgradeModel = null;
			UpgradeModel = DR3DUIViewer.instance.ViewPetModel(PetTable[i_PetID].pet_model_prefab, new Vector3(0.0f, 0.0f, 0.0f), Pet_ModelPos_LV10);
			
			if(UpgradeModel != null)
			{
				UpgradeModel.transform.localScale = new Vector3(UpgradeModel.transform.localScale.x * ModelSizeRate, UpgradeModel.transform.localScale.y * ModelSizeRate, UpgradeModel.transform.localScale.z * ModelSizeRate );
			}
			
			UpgradePanel_LV10.transform.FindChild("Cha_Upgrade_Label").FindChild("Cha_Ability_Label_01").GetComponent<UILabel>().text = PetTable[i_PetID].upg_desc1;
			UpgradePanel_LV10.transform.FindChild("Cha_Upgrade_Label").FindChild("Cha_Ability_Label_02").GetComponent<UILabel>().text = PetTable[i_PetID].upg_desc2;
			UpgradePanel_LV10.transform.FindChild("Cha_Upgrade_Label").FindChild("Cha_Ability_Label_03").GetComponent<UILabel>().text = string.Empty;
			
			if(PetTable[i_PetID].level < 10)
			{
				UpgradePanel_LV10.transform.FindChild("Cha_Upgrade_BG").FindChild("Cha_Upgrade_Txt_01").GetComponent<UISprite>().spriteName =  "Img_ranking_score_" + PetTable[i_PetID].level.ToString();
				UpgradePanel_LV10.transform.FindChild("Cha_Upgrade_BG").FindChild("Cha_Upgrade_Txt_02").gameObject.SetActive(false);
			}
			else
			{
				UpgradePanel_LV10.transform.FindChild("Cha_Upgrade_BG").FindChild("Cha_Upgrade_Txt_02").gameObject.SetActive(true);
				UpgradePanel_LV10.transform.FindChild("Cha_Upgrade_BG").FindChild("Cha_Upgrade_Txt_01").GetComponent<UISprite>().spriteName = "Img_ranking_score_" + (PetTable[i_PetID].level / 10).ToString();
				UpgradePanel_LV10.transform.FindChild("Cha_Upgrade_BG").FindChild("Cha_Upgrade_Txt_02").GetComponent<UISprite>().spriteName = "Img_ranking_score_" + (PetTable[i_PetID].level % 10).ToString();
			}
			
			if(i_first == true)
			{
				StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation( null, DRGameMgr.eResolution.Error, UpgradePanel_LV10, DRGameMgr.eResolution.Error, DRMainUIStateMgr.UIState.Upgrade ));
			}
			// At the cap only the LV10 panel stays visible.
			UpgradePanel.SetActive(false);
		}
		
		
		if(i_first == true)
		{
			StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation( null, DRGameMgr.eResolution.Error, UpgradePositionObj.transform.FindChild("PetUpgradePos").gameObject, DRGameMgr.eResolution.Error, DRMainUIStateMgr.UIState.Error));
		}
		
		
	}
	
	/// <summary>
	/// Checks every frame for a left mouse release, then starts PressUpdate by name and waits on
	/// it. PressUpdate never ends, so this loop stays suspended after the first release until both
	/// are stopped by name.
	/// </summary>
	IEnumerator OffPressCheck()
	{
		while(true)
		{	
			if(Input.GetMouseButtonUp(0))
			{
				yield return StartCoroutine("PressUpdate");
			}
			yield return null;
		}
	}
	
	/// <summary>
	/// Waits 0.1 seconds in an endless loop and does nothing else.
	/// </summary>
	IEnumerator PressUpdate()
	{
		while(true)
		{
			yield return new WaitForSeconds(0.1f);
		}
	}
		
	/// <summary>
	/// Closes the upgrade view. The two button colliders are re-enabled before the CurUpgradeKind
	/// check, so this happens even outside the pet screen. Only the panels still active are
	/// animated out, then the models under PetUpgradePos are destroyed, the camera returns to
	/// LastPos and OnPetID is cleared.
	/// </summary>
	public void OFFPet_Upgrade()
	{
		UpgradePanel.transform.FindChild("Btn_Price").GetComponent<Collider>().enabled = true;
		UpgradePanel_Done.transform.FindChild("Cha_Upgrade_Btn").FindChild("Btn_Close").GetComponent<BoxCollider>().enabled = true;
		
		if(DRGameMgr.instance.CurUpgradeKind != DRGameMgr.upgradeKind.Pet)
			return;
		
		UpgradeBlackBG.SetActive(false);
		if(UpgradePanel_LV10.activeSelf == true)
		{
			StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation( UpgradePanel_LV10, DRGameMgr.eResolution.Error, null, DRGameMgr.instance.CurResolution, DRMainUIStateMgr.UIState.Pet ));
		}
		if(UpgradePanel.activeSelf == true)
		{
			StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation( UpgradePanel, DRGameMgr.eResolution.Error, null, DRGameMgr.instance.CurResolution, DRMainUIStateMgr.UIState.Pet ));
		}
		
		TopLeft_Panel_Pet.SetActive(true);
		TopRight_Panel_Pet.SetActive(true);
		
		for(int i = 0; i < UpgradePositionObj.transform.FindChild("PetUpgradePos").GetChildCount(); i++)
		{
			if(UpgradePositionObj.transform.FindChild("PetUpgradePos").GetChild(i) != null)
				Destroy(UpgradePositionObj.transform.FindChild("PetUpgradePos").GetChild(i).gameObject);
		}
		
		View_Camera.transform.localPosition = LastPos;
		
		OnPetID = 0;
	}
	
	/// <summary>
	/// Disables the done panel's buttons first so a second press cannot send twice. It then sends
	/// the upgrade packet only when the gold from GetGolds(true) covers the next entry's price. On
	/// an early return or a gold popup, those buttons stay disabled until OFFPet_Upgrade or
	/// UpgradeAnimationDelay enables them.
	/// </summary>
	public void OnPet_Upgrade_Done()
	{
		UpgradePanel_Done.transform.FindChild("Btn_Price").GetComponent<BoxCollider>().enabled = false;
		UpgradePanel_Done.transform.FindChild("Cha_Upgrade_Btn").FindChild("Btn_Close").GetComponent<BoxCollider>().enabled = false;
		
		if(DRGameMgr.instance.CurUpgradeKind != DRGameMgr.upgradeKind.Pet)
		{
			return;
		}
		
		if(PetTable.ContainsKey(OnPetID) == false)
		{
			Debug.Log("Not Exsit PetIndex = " + OnPetID);
			return;
		}
		
		DRPetData _nextPet = DRUpgradeMgr.instance.NextPet(PetTable[OnPetID]);
		
		if(_nextPet != null)
		{
			if( DRGameMgr.instance.GetGolds(true) < _nextPet.upg_goldprice )
			{
				DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Gold_Error, 14);
			}
			else
			{
				DRNetworkMgr.instance.SEND_PACKET_CG_GAME_PET_UPGRADE_SYN( OnPetID );
			}
		}
	}
	
	/// <summary>
	/// Started by name from PopPet_Upgrade_Done so OFFPet_Upgrade_Done can stop it. It plays the
	/// emotion animation and effects for 1.5 seconds, then the ribbon, refreshes the panel for the
	/// new OnPetID without entry animations, shows the LV10 panel if the cap is reached, and
	/// re-enables the buttons one second later.
	/// </summary>
	IEnumerator UpgradeAnimationDelay()
	{
		UpgradePanel_LV10.transform.localScale = new Vector3(1,1,1);

		UpgradePanel.transform.FindChild("Btn_Price").GetComponent<Collider>().enabled = false;
		
		// Pet_ModelPos must have a child here, or GetChild(0) throws.
		GameObject model = Pet_ModelPos.transform.GetChild(0).gameObject;
		
		yield return new WaitForSeconds(0.1f);

		// Unity's == treats a destroyed object as null, so a model destroyed during the wait is
		// replaced with a new one built in Pet_ModelPos_Done.
		if(model == null)
		{
			model = DR3DUIViewer.instance.ViewCharacterModel(PetTable[OnPetID].pet_model_prefab, new Vector3(0, 0, 0), Pet_ModelPos_Done);	
		}
		
		if(model != null)
		{
			DRPetAnimationSystem animSystem = model.transform.GetChild (0).GetComponent<DRPetAnimationSystem>();
			DRAnimationEvent animEvent = model.transform.GetChild (0).GetComponent<DRAnimationEvent>();
			animEvent.AllRemoveEffects();
			animSystem.PlayAnimation (DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_EMOTION1, false, false );
			animSystem.PlayQueueAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_IDLE, false);
		}
		
		UpgradePanel.transform.FindChild("Cha_Upgrade_BG").FindChild("Cha_Upgrade_Ani_01").gameObject.SetActive(true);
		UpgradePanel.transform.FindChild("junon_star_boom").gameObject.SetActive(true);
		yield return new WaitForSeconds(1.5f);
		UpgradePanel.transform.FindChild("Cha_Upgrade_BG").FindChild("Cha_Upgrade_Ani_01").gameObject.SetActive(false);
		UpgradePanel.transform.FindChild("junon_star_boom").gameObject.SetActive(false);
		UpgradePanel.transform.FindChild("Upgrade").FindChild("Upgrade_ribbon").gameObject.SetActive(true);
		
		UpgradePanel.transform.FindChild("Upgrade").animation.Play();

		// OnPetID was already advanced by UpgradePet, so this redraws the view at the new level
		// and rebuilds the model in Pet_ModelPos.
		OnPet_Upgrade(OnPetID, false);
		
		int MaxPetTemp = 0;
		switch(PetTable[OnPetID].grade)
		{
		case DRPetData.DRGrade.DRGRADE_D:
			MaxPetTemp = 10;
			break;
		case DRPetData.DRGrade.DRGRADE_C:
			MaxPetTemp = 10;
			break;
		case DRPetData.DRGrade.DRGRADE_B:
			MaxPetTemp = 15;
			break;
		case DRPetData.DRGrade.DRGRADE_A:
			MaxPetTemp = 20;
			break;
		case DRPetData.DRGrade.DRGRADE_S:
			MaxPetTemp = 30;
			break;
		}
		
		if(PetTable.ContainsKey(OnPetID) == true)
		{
			if(PetTable[OnPetID].level >= MaxPetTemp)
			{
					
				UpgradePanel_LV10.animation.enabled = false;
				UpgradePanel_LV10.transform.localScale = new Vector3(1,1,1);
				UpgradePanel_LV10.SetActive(true);
			}
		}
		
		yield return new WaitForSeconds(1.0f);

		UpgradePanel.transform.FindChild("Btn_Price").GetComponent<Collider>().enabled = true;
		UpgradePanel_Done.transform.FindChild("Cha_Upgrade_Btn").FindChild("Btn_Close").GetComponent<BoxCollider>().enabled = true;
		
		UpgradePanel.transform.FindChild("Upgrade").FindChild("Upgrade_ribbon").gameObject.SetActive(false);
		
		
		
	}
	
	/// <summary>
	/// Applies a finished upgrade. UpgradePet renames the card and advances OnPetID, the card's
	/// gauge is redrawn at the new level, and the animation starts. A grade-A pet at level 7 fills
	/// 7 / 20 = 0.35.
	/// </summary>
	public void PopPet_Upgrade_Done()
	{
		if(DRGameMgr.instance.CurUpgradeKind != DRGameMgr.upgradeKind.Pet)
		{
			return;
		}
		
		UpgradePet(OnPetID);

		
		int MaxPetTemp = 0;
		switch(PetTable[OnPetID].grade)
		{
		case DRPetData.DRGrade.DRGRADE_D:
			MaxPetTemp = 10;
			break;
		case DRPetData.DRGrade.DRGRADE_C:
			MaxPetTemp = 10;
			break;
		case DRPetData.DRGrade.DRGRADE_B:
			MaxPetTemp = 15;
			break;
		case DRPetData.DRGrade.DRGRADE_A:
			MaxPetTemp = 20;
			break;
		case DRPetData.DRGrade.DRGRADE_S:
			MaxPetTemp = 30;
			break;
		}
		
		// The card is found by OnPetID, which now matches the name UpgradePet just gave it.
		petParent.transform.FindChild(OnPetID.ToString()).FindChild("Pet_01_Level_guage").GetComponent<UISprite>().fillAmount = ((float)PetTable[ OnPetID ].level / (float)MaxPetTemp);
		
		
		for(int i = 0; i < Pet_ModelPos_Done.transform.GetChildCount(); i++)
		{
			Destroy(Pet_ModelPos_Done.transform.GetChild(i).gameObject);
		}
		StartCoroutine("UpgradeAnimationDelay");
	}

	/// <summary>
	/// Waits four seconds, then closes the done view.
	/// </summary>
	IEnumerator AutoClose_UpgradeDone()
	{
		yield return new WaitForSeconds(4.0f);
		OFFPet_Upgrade_Done();
	}
	
	/// <summary>
	/// Stops the done-view coroutines by name, brings UpgradePanel back and hides
	/// UpgradePanel_Done. It then reopens the upgrade view for OnPetID with its entry animations
	/// and clears the done models.
	/// </summary>
	public void OFFPet_Upgrade_Done()
	{
		Debug.Log("off");
		
		if(DRGameMgr.instance.CurUpgradeKind != DRGameMgr.upgradeKind.Pet)
		{
			return;
		}
		
		StopCoroutine("AutoClose_UpgradeDone");
		StopCoroutine("UpgradeAnimationDelay");
		
		
		UpgradePanel.SetActive(true);
		UpgradePanel_Done.SetActive(false);
		UpgradePositionObj.transform.FindChild("PetUpgradePos").gameObject.SetActive(true);
		
		if(PetTable.ContainsKey(OnPetID))
		{
			OnPet_Upgrade(OnPetID, true);
			for(int j = 0; j < Pet_ModelPos_Done.transform.childCount; j++)
			{
				Destroy(Pet_ModelPos_Done.transform.GetChild(j).gameObject);
			}
		}
	}


	#endregion
	
	
	
	#region NEW GENARATED
    /// <summary>
    /// Records a bought pet in the local inventory array and turns its sale card, if any, into an
    /// owned card. No card is created here for an index that was not on sale.
    /// </summary>
    public void BuyPet(int index)
    {
        // This first check runs before the item is appended, so it can only move cards for pets
        // already owned. The second check below, after the append, is the one that moves this
        // index's card.
        DirectSellListChangecheck();
        
        CS_ITEM_INFO _addItem = new CS_ITEM_INFO();
        _addItem.m_iItemIndex = index;
        _addItem.m_iQuantity = 1;
        
        System.Array.Resize(ref DRDataStorageMgr.instance.GetMemberItemInfo().m_PetItems, DRDataStorageMgr.instance.GetMemberItemInfo().m_PetItems.Length + 1);
        DRDataStorageMgr.instance.GetMemberItemInfo().m_PetItems[DRDataStorageMgr.instance.GetMemberItemInfo().m_PetItems.Length - 1] = _addItem;
        
        GameObject curData = null;
        
        if (SellPetDictionary.ContainsKey(index))
        {
            DirectSellListChangecheck();
            
            if (HavePetDictionary != null &&
               HavePetDictionary.ContainsKey(index))
            {
                DRShowPetList _curData;
                HavePetDictionary.TryGetValue(index, out _curData);
                curData = _curData.gameObject;
            }
        }
        
        SortPetListPosition();
    }

	/// <summary>
	/// Redraws the card named i_PetID as entry i_PetID + 1 and renames it. It then moves the
	/// equipped pet and OnPetID forward by one and rewrites the card's labels from the new entry.
	/// The equip check reads OnPetID, which matches i_PetID for the one caller here.
	/// </summary>
	public void UpgradePet(int i_PetID)
	{
		petParent.transform.FindChild(i_PetID.ToString()).GetComponent<DRShowPetList>().OnEvent_UpgradeSprite(i_PetID + 1, this.gameObject, PetTable, PetFuncTable);
		petParent.transform.FindChild(i_PetID.ToString()).name = (i_PetID + 1).ToString();
		
		if(DRGameMgr.instance.GetEquipPet().index == OnPetID)
		{
			DRGameMgr.instance.EquipPet(PetTable[OnPetID + 1]);
		}
		
		OnPetID++;
		petParent.transform.FindChild(OnPetID.ToString()).FindChild("Label").FindChild("Cha_Name_Label").GetComponent<UILabel>().text =  PetTable[OnPetID].name;
		petParent.transform.FindChild(OnPetID.ToString()).FindChild("Label").FindChild("Cha_Level_Label").GetComponent<UILabel>().text =  "LV." + PetTable[OnPetID].level.ToString();
		petParent.transform.FindChild(OnPetID.ToString()).FindChild("Label").FindChild("Note_Label").GetComponent<UILabel>().text = PetTable[OnPetID].upg_desc1;
		
	}
	
	/// <summary>
	/// Hides the sale card rather than destroying it, drops it from the sale dictionary, and
	/// re-sorts so the remaining cards close the gap.
	/// </summary>
	public void LimitOverDirectSell(int PetIndex)
	{
		if(SellPetDictionary.ContainsKey(PetIndex))
		{
			DRShowPetList _id;
			SellPetDictionary.TryGetValue(PetIndex, out _id);
		
			_id.gameObject.SetActive(false);
			SellPetDictionary.Remove(PetIndex);
			SortPetListPosition();
		}
	}

	/// <summary>
	/// Screen a summon was started from. OFFSummonPetPanel uses it to reopen that screen after the
	/// result; Default returns to the summon choice panel.
	/// </summary>
	public enum CurPetGachyaState
	{
		Default = 0,
		Gift = 1,
		Mail = 2,
		Invite = 3,
		SpecialEvent = 4,
		Quest = 5,
		AttendanceReward = 6
	}

	/// <summary>
	/// Summon button last pressed. Only D, C and B are assigned in this class; Error is the value
	/// before any press.
	/// </summary>
	public enum SummonKind
	{
		Error = -1,
		D = 0,
		C = 1,
		B = 2,
		A = 3,
		S = 4
	}
	
	#endregion
}
