/*
 * Keeps the main screen header current with a coroutine, started from Start, that loops every 0.2
 * seconds. Each pass rebuilds the equipped character and pet level labels, picks a max-level or
 * level-up badge for each, and reformats the gold and drill stone counts.
 */
using UnityEngine;
using System.Text;
using System.Collections;

public class DRShowMainLabel : MonoBehaviour
{
	public UILabel AccountLVLabel;
	public UILabel GoldLabel;
	public UILabel CashLabel;
	public UILabel CharacterLabel;
	public UILabel PetLabel;


	public GameObject ChaLv_up_obj;
	public GameObject PetLv_up_obj;

	public GameObject ChaLv_max_obj;
	public GameObject PetLv_max_obj;
	
	IEnumerator Start()
	{
		while(true)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("LV. ");
			sb.Append(DRDataStorageMgr.instance.storageCharacterData.GetEquipCharacter().Level);
			sb.Append(" ");
			sb.Append(DRDataStorageMgr.instance.storageCharacterData.GetEquipCharacter().Name);
			CharacterLabel.text = sb.ToString();
			
			// A next_index of 0 marks the last level, so the max badge shows. The badge's x is the
			// label's character count times 19: "LV. 12 Rex" has 10 characters, so the badge lands
			// at x = 190.
			if(DRDataStorageMgr.instance.storageCharacterData.GetEquipCharacter().next_index == 0)
			{
				ChaLv_max_obj.SetActive(true);
				ChaLv_up_obj.SetActive(false);
				ChaLv_max_obj.transform.localPosition = new Vector3(sb.Length * 19f, 422f, 0f);
			}
			else
			{
				ChaLv_max_obj.SetActive(false);
				ChaLv_up_obj.SetActive(true);
				ChaLv_up_obj.transform.localPosition = new Vector3(sb.Length * 19f, 426f, 0f);
			}
			
			// The same builder is cleared and reused for the pet line. The pet badge uses the same
			// per-character width plus 236.
			sb.Remove(0, sb.Length);
			sb.Append("LV. ");
			sb.Append(DRGameMgr.instance.petTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iPetIndex].level);
			sb.Append(" ");
			sb.Append(DRGameMgr.instance.petTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iPetIndex].name);
			PetLabel.text = sb.ToString();
			
			if(DRGameMgr.instance.petTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iPetIndex].next_index == 0)
			{
				PetLv_max_obj.SetActive(true);
				PetLv_up_obj.SetActive(false);
				PetLv_max_obj.transform.localPosition = new Vector3(sb.Length * 19f + 236f, 297f, 0f);
			}
			else
			{
				PetLv_max_obj.SetActive(false);
				PetLv_up_obj.SetActive(true);
				PetLv_up_obj.transform.localPosition = new Vector3(sb.Length * 19f + 236f, 302f, 0f);
			}
			
			// The format "#,0" groups thousands and drops decimals, so 1234567 shows as 1,234,567.
			string goldstr = string.Format("{0:#,0}", DRGameMgr.instance.GetGolds(true));
			GoldLabel.text = goldstr;
			
			string cashstr = string.Format("{0:#,0}", DRGameMgr.instance.GetDrillStones());
			CashLabel.text = cashstr;
			
			yield return new WaitForSeconds(0.2f);
		}
	}
}
