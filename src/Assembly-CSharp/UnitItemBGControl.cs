/*
 * Shows at most one of four backgrounds for a character or pet entry; each SetBGState overload
 * hides all four first, then turns on the one its state maps to, so a state change never leaves an
 * old background visible.
 */
using UnityEngine;

public class UnitItemBGControl : MonoBehaviour 
{
	public GameObject BG_DontHave;
	public GameObject BG_Equip;
	public GameObject BG_Have;
	public GameObject BG_Experience;
		
	/// <summary>
	/// The three not-owned states share BG_DontHave, Sell reuses BG_Have, and an unlisted state
	/// leaves all four hidden.
	/// </summary>
	public void SetBGState(StorageCharacter.CharacterState state)
	{
		BG_DontHave.SetActive(false);
		BG_Equip.SetActive(false);
		BG_Have.SetActive(false);
		BG_Experience.SetActive(false);
		switch(state)
		{
		   case StorageCharacter.CharacterState.Have:
			BG_Have.SetActive(true);
			break;
		   case StorageCharacter.CharacterState.Equip:
			BG_Equip.SetActive(true);
			break;
		   case StorageCharacter.CharacterState.Dont_Have_Lock:
			BG_DontHave.SetActive(true);
			break;
		   case StorageCharacter.CharacterState.Dont_Have_UnLock:
			BG_DontHave.SetActive(true);
			break;
		   case StorageCharacter.CharacterState.Dont_Have_RmbLock:
			BG_DontHave.SetActive(true);
			break;
		  case StorageCharacter.CharacterState.Sell:
			BG_Have.SetActive(true);
			break;
		  case StorageCharacter.CharacterState.Experience:
			BG_Experience.SetActive(true);
			break;
		}
	}

	/// <summary>
	/// For pets BG_DontHave and BG_Experience always end hidden, since only Have, Equip and Sell
	/// are mapped.
	/// </summary>
	public void SetBGState(StoragePet.PetState state)
	{
		BG_DontHave.SetActive(false);
		BG_Equip.SetActive(false);
		BG_Have.SetActive(false);
		BG_Experience.SetActive(false);

		switch(state)
		{
		   case StoragePet.PetState.Have:
			BG_Have.SetActive(true);
			break;
		   case StoragePet.PetState.Equip:
			BG_Equip.SetActive(true);
			break;
		   case StoragePet.PetState.Sell:
			BG_Have.SetActive(true);
			break;
		}
	}
}
