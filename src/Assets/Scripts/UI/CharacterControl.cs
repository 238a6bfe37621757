/*
 * Builds and shows the character selection strip. Start sizes items for the screen ratio, hands
 * owned characters to storage and instantiates one item with a 3D model per experience character
 * and then per default character, all in one row. Open springs the drag camera toward the equipped
 * default character, refreshes the items and runs the base panel's open animation. Close hides the
 * row, resets the spring target and moves the camera back to zero on y and z. Both item
 * dictionaries are keyed 0, 1, 2 in creation order, and Open relies on this when it indexes them.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterControl : BasePanelControl {

	/// <summary>
	/// 초기 캐릭터 아이템의 포지션.
	/// </summary>
	private Vector3 DefaultCharacterPosition = new Vector3(0.0f, 0.0f, 0.0f);
	
	/// <summary>
	/// 초기 캐릭터 아이템의 각도.
	/// </summary>
	private Vector3 DefaultCharacterRotate = new Vector3(0.0f, 0.0f, 0.0f);

	/// <summary>
	/// 초기 캐릭터 아이템의 스케일.
	/// </summary>
	private Vector3 DefaultCharacterScale = new Vector3(1.0f, 1.0f, 1.0f);

	/// <summary>
	/// Keys run from 0 to n-1 in creation order; its count also shifts the default characters along
	/// the row.
	/// </summary>
	private Dictionary<int, CharacterItemViewController> ExperienceCharItemDictionary;

	/// <summary>
	/// Keyed from 0 to n-1 like the experience dictionary, so Open can index it with a loop
	/// counter.
	/// </summary>
	private Dictionary<int, CharacterItemViewController> CharItemDictionary;

	private float characterPositionInterval_x = 315.0f;

	public GameObject CharacterChildItem;

	public GameObject RootObject;

	private Vector3 prefabSizeRate = new Vector3 (1.0f, 1.0f, 1.0f);
	public UIDraggableCamera CharacterViewCamera;

	public SpringPosition	springPosition;

	/// <summary>
	/// 해상도 맞추기 위한 패널.
	/// </summary>
	public GameObject PanelResolution;

	// Use this for initialization
	void Start () {
		
		// Must run before CreateCharacter, which reads the scale and spacing chosen here.
		SetPanelCurResolution ();
		
		ExperienceCharItemDictionary = new Dictionary<int, CharacterItemViewController>();

		CharItemDictionary = new Dictionary<int, CharacterItemViewController>();

		// Owned character items are handed to storage before the strip is built from its
		// dictionaries.
		DRDataStorageMgr.instance.storageCharacterData.SetHaveCharacterData(DRDataStorageMgr.instance.GetMemberItemInfo().m_CharItems);
		CreateCharacter();

		// The base OpenPopUp calls this delegate after the open animation's 0.3 second wait.
		openAnimationCompleteEventFunc = new OpenAnimationCompleteEvent(OpenEvent);
	}

	/// <summary>
	/// 패널 해상도에 맞춘 사이즈 설정.
	/// </summary>
	public void SetPanelCurResolution()
	{
		// 3:2, 16:9 and 16:10 keep full scale with 380 spacing, 4:3 uses 0.9 with 340, and any
		// other ratio uses 0.83 with 315.
		switch(DRGameMgr.instance.CurResolution)
		{
		case DRGameMgr.eResolution.R3_2:
			prefabSizeRate = new Vector3(1.0f, 1.0f, 1.0f);
			characterPositionInterval_x = 380f;
			break;
		case DRGameMgr.eResolution.R4_3:
			prefabSizeRate = new Vector3(0.9f, 0.9f, 0.9f);
			characterPositionInterval_x = 340f;
			break;
		case DRGameMgr.eResolution.R16_9:
			prefabSizeRate = new Vector3(1.0f, 1.0f, 1.0f);
			characterPositionInterval_x = 380f;
			break;
		case DRGameMgr.eResolution.R16_10:
			prefabSizeRate = new Vector3(1.0f, 1.0f, 1.0f);
			characterPositionInterval_x = 380f;
			break;
		default:
			prefabSizeRate = new Vector3(0.83f, 0.83f, 0.83f);
			characterPositionInterval_x = 315f;
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	protected void OpenEvent()
	{
	}
	
	public void CreateCharacter()
	{
		int experiencecharCount = 0;
		foreach (StorageCharacter storageCharitem in DRDataStorageMgr.instance.storageCharacterData.GetExperienceCharacterDictionary().Values)
		{
			GameObject charItemObj = (GameObject)Instantiate(this.CharacterChildItem);
			GameObject model = null;

			charItemObj.transform.parent = this.RootObject.transform;
			// Items sit one spacing apart on x, so with 380 spacing the first three experience
			// items land at 0, 380 and 760.
			charItemObj.transform.localPosition = new Vector3(DefaultCharacterPosition.x + characterPositionInterval_x * experiencecharCount, DefaultCharacterPosition.y, DefaultCharacterPosition.z);
			charItemObj.transform.localEulerAngles = this.DefaultCharacterRotate;
			charItemObj.transform.localScale = this.prefabSizeRate;
			
			CharacterItemViewController charItemControl = charItemObj.GetComponent<CharacterItemViewController>();
		
			charItemControl.SettingItem(storageCharitem);
			charItemControl.DragCamera.draggableCamera = CharacterViewCamera;
			Vector3 iconPosition = charItemControl.ModelPosition.transform.localPosition;
			// The model is placed at the item's model anchor, parented to the item and scaled by
			// the same ratio as the item.
			model = DR3DUIViewer.instance.ViewCharacterModel(storageCharitem.tableData.model_prefab, iconPosition, charItemObj, prefabSizeRate);

			if (model != null) {
				model.transform.localScale = new Vector3 (model.transform.localScale.x, model.transform.localScale.y, model.transform.localScale.z);
			}

			charItemControl.ModelObj = model;
			ExperienceCharItemDictionary.Add(experiencecharCount, charItemControl);
			experiencecharCount++;
		}

		int charCount = 0;
		foreach (StorageCharacter storageCharitem in DRDataStorageMgr.instance.storageCharacterData.GetDefaultCharacterDictionary().Values)
		{
			GameObject charItemObj = (GameObject)Instantiate(this.CharacterChildItem);
			GameObject model = null;
			charItemObj.transform.parent = this.RootObject.transform;
			// Default characters continue after the experience ones: with two experience items and
			// 380 spacing, default item 0 is at 760.
			charItemObj.transform.localPosition = new Vector3(DefaultCharacterPosition.x + characterPositionInterval_x * (charCount +ExperienceCharItemDictionary.Count), DefaultCharacterPosition.y, DefaultCharacterPosition.z);
			charItemObj.transform.localEulerAngles = this.DefaultCharacterRotate;
			charItemObj.transform.localScale = this.prefabSizeRate;
			
			CharacterItemViewController charItemControl = charItemObj.GetComponent<CharacterItemViewController>();
			charItemControl.SettingItem(storageCharitem);
			charItemControl.DragCamera.draggableCamera = CharacterViewCamera;

			Vector3 iconPosition = charItemControl.ModelPosition.transform.localPosition;
			model = DR3DUIViewer.instance.ViewCharacterModel(storageCharitem.tableData.model_prefab, iconPosition, charItemObj, prefabSizeRate);

			if (model != null) {
				model.transform.localScale = new Vector3 (model.transform.localScale.x, model.transform.localScale.y, model.transform.localScale.z);
			}
			charItemControl.ModelObj = model;
			this.CharItemDictionary.Add((int)charCount, charItemControl);
			charCount++;
		}
	}
	
	public override void Open()
	{

		if (this.springPosition != null) {
			Vector3 pos = Vector3.zero;
			if(CharItemDictionary != null) {
				// Stops at the first equipped default character; if none is equipped, pos stays
				// zero and the camera springs there.
				for (int i = 0; i < CharItemDictionary.Count; i ++) {
					if(CharItemDictionary[i].GetStorageCharacter().state == StorageCharacter.CharacterState.Equip) {
						float position;
						// The first two slots share one target of spacing times 1.26, which is
						// 478.8 with 380 spacing. Later slots use their row position, so index 3
						// after two experience items gives 380 × 5 = 1900.
						if(i < 2){
							position = characterPositionInterval_x + characterPositionInterval_x * 0.26f;
						}else{
							position = characterPositionInterval_x * (i + ExperienceCharItemDictionary.Count);
						}
						pos = new Vector3(position, 0, 0);
				
						break;
					}
				}
			}

			this.springPosition.worldSpace = false;
			this.springPosition.enabled = true;
			SpringPosition.Begin (CharacterViewCamera.gameObject, pos, 10f);
		}

		// RefreshItems walks CharItemDictionary, which only exists once Start has run.
		RefreshItems();
		CharacterViewCamera.gameObject.SetActive(true);
		base.Open();

		RootObject.SetActive(true);
	}
	
	public override void Close()
	{
		// 날 포지션 원래대로
		RootObject.SetActive(false);
		if (this.springPosition != null) {
			this.springPosition.target = new Vector3(0,0,0);
			this.springPosition.worldSpace = false;
		}

		base.Close();
		if(CharacterViewCamera != null) {
			// Keeps the dragged x offset but zeroes y and z.
			CharacterViewCamera.transform.localPosition = new Vector3(CharacterViewCamera.transform.localPosition.x, 0 , 0);
		}
	}

	public void RefreshItems()
	{
		foreach (CharacterItemViewController ItemViewController in CharItemDictionary.Values) 
		{
			ItemViewController.RefreshItem();
		}
	}

	public void EquipCharacterAnimation () {
		foreach (CharacterItemViewController ItemViewController in CharItemDictionary.Values) 
		{
			if(ItemViewController.GetStorageCharacter().state == StorageCharacter.CharacterState.Equip) {
				ItemViewController.EquipCharacterAnimation();
			}
		}
	}

	/// <summary>
	/// Resets the spring target the same way Close does, without hiding the row.
	/// </summary>
	public void SpringEnd () {
		if (this.springPosition != null) {
			this.springPosition.target = new Vector3(0,0,0);
			this.springPosition.worldSpace = false;
		}
	}
}
