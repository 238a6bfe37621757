/*
 * Chooses an entry's action buttons from its state: each overload hides its buttons, then enables
 * the set for that state and fills the price label it shows. The pet overload hides only five
 * buttons, so Btn_GoldPrice, Btn_RMB and Btn_Using_Experience keep whatever state they already
 * had.
 */
using System;
using UnityEngine;

public class UnitItemButtonControl : MonoBehaviour 
{
	public GameObject	Btn_BuyItNow;
	public GameObject 	Btn_DetailInfo;
	public GameObject	Btn_GoldPrice;
	public GameObject	Btn_RMB;
	public GameObject	Btn_Upgrade;
	public GameObject	Btn_Use;
	public GameObject	Btn_Using;
	public GameObject	Btn_Using_Experience;

	public UILabel	BuyItNowValueLabel;
	public UILabel	GoldValueLabel;
	public UILabel	RMBValueLabel;

	/// <summary>
	/// Every owned or not-owned state also shows the detail button; Experience shows only
	/// Btn_Using_Experience.
	/// </summary>
	public void SetButtonState(StorageCharacter Chardata)
	{
		Btn_BuyItNow.SetActive(false);
		Btn_DetailInfo.SetActive(false);
		Btn_GoldPrice.SetActive(false);
		Btn_RMB.SetActive(false);
		Btn_Upgrade.SetActive(false);
		Btn_Use.SetActive(false);
		Btn_Using.SetActive(false);
		Btn_Using_Experience.SetActive(false);
		
		switch (Chardata.state)
		{
		case StorageCharacter.CharacterState.Have:
			Btn_Use.SetActive(true); 
			Btn_Upgrade.SetActive(true);
			Btn_DetailInfo.SetActive(true);
			break;
		case StorageCharacter.CharacterState.Equip:
			Btn_Using.SetActive(true);
			Btn_Upgrade.SetActive(true);
			Btn_DetailInfo.SetActive(true);
			break;
		case StorageCharacter.CharacterState.Dont_Have_Lock:	// 드릴 스톤으로 구매
			BuyItNowValueLabel.text = Chardata.tableData.dr_price.ToString();
			Btn_BuyItNow.SetActive(true);
			Btn_DetailInfo.SetActive(true);
			break;
		case StorageCharacter.CharacterState.Dont_Have_UnLock:	// 골드로 구매
			GoldValueLabel.text = Chardata.tableData.gold_price.ToString();
			Btn_GoldPrice.SetActive(true);
			Btn_DetailInfo.SetActive(true);
			break;
		case StorageCharacter.CharacterState.Dont_Have_RmbLock:	// RMB로 구매
			// Type 9013 gets the first RMB text and every other type the second; both then get the
			// same forced label scale of 40, 40, 0.
			if (Chardata.tableData.Type == 9013)
			{
				RMBValueLabel.text = "花费8元\n立即开启";
			}
			else
			{
				RMBValueLabel.text = "花费18元\n立即开启";
			}
			RMBValueLabel.transform.localScale = new Vector3(40,40,0);
			Btn_RMB.SetActive(true);
			Btn_DetailInfo.SetActive(true);
			break;
		case StorageCharacter.CharacterState.Sell:	// 판매 중일 때,
			// Unlike Dont_Have_Lock, Sell shows the buy button without writing BuyItNowValueLabel,
			// so the label keeps its previous text.
			Btn_BuyItNow.SetActive(true);
			Btn_DetailInfo.SetActive(true);
			break;
		case StorageCharacter.CharacterState.Experience:
			Btn_Using_Experience.SetActive(true);
			break;
		}
	}

	/// <summary>
	/// Pets have no prices or lock states here: Have and Equip mirror the character cases, Sell
	/// shows buy and detail, and any other state leaves all five hidden.
	/// </summary>
	public void SetButtonState(StoragePet Petdata)
	{
		Btn_BuyItNow.SetActive(false);
		Btn_DetailInfo.SetActive(false);
		Btn_Upgrade.SetActive(false);
		Btn_Use.SetActive(false);
		Btn_Using.SetActive(false);

		switch (Petdata.state)
		{
		case StoragePet.PetState.Have:
			Btn_Use.SetActive(true);
			Btn_Upgrade.SetActive(true);
			Btn_DetailInfo.SetActive(true);
			break;
		case StoragePet.PetState.Equip:
			Btn_Using.SetActive(true);
			Btn_Upgrade.SetActive(true);
			Btn_DetailInfo.SetActive(true);
			break;
		case StoragePet.PetState.Sell:
			Btn_BuyItNow.SetActive(true);
			Btn_DetailInfo.SetActive(true);
			break;
		}
	}
}
