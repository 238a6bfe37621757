/*
 * Works out character and pet upgrade steps from the game tables and carries out a pet upgrade
 * against the player's gold. A singleton found in the scene or created on demand holds the upgrade
 * UI focus mode. The lookup methods fetch the character or pet table from DRGameTableMgr and
 * return the current or following row, and UpgradePet chains NextPet with DRGameMgr's gold and
 * equip calls.
 */
using UnityEngine;
using System.Collections.Generic;
using Common.Packet;

/// <summary>
/// To setting for upgarde.
/// </summary>
public class DRUpgradeMgr : MonoBehaviour
{
    /// <summary>
    /// The instance.
    /// </summary>
    private static DRUpgradeMgr s_Instance = null;

    /// <summary>
    /// Gets the instance.
    /// </summary>
    /// <value>The instance.</value>
    public static DRUpgradeMgr instance
    {
        get
        {
            // Reuses a component already in the scene before creating one, so a second instance is
            // not made while one exists.
            if (s_Instance == null)
            {
                s_Instance = GameObject.FindObjectOfType(typeof(DRUpgradeMgr)) as DRUpgradeMgr;
            }
			
            // Nothing was found, so a new GameObject carrying this component is created and the
            // getter never returns null.
            if (s_Instance == null)
            {
                GameObject obj = new GameObject("DRUpgradeMgr");
                s_Instance = obj.AddComponent(typeof (DRUpgradeMgr)) as DRUpgradeMgr;
            }
			
            return s_Instance;
        }
    }

    /// <summary>
    /// Raises the destroy event.
    /// </summary>
    void OnDestroy()
    {
        // Clearing the static reference lets the next access find or create a live instance
        // instead of returning a destroyed one.
        s_Instance = null;
    }

	public enum DRUPGRADE_UI_MODE
	{
		DRUPGRADE_UI_UNKNOWN,
		DRUPGRADE_UI_DRILL,
		DRUPGRADE_UI_CHARACTER
	};
	
	/// <summary>
	/// Stays unknown until SetFocusMode chooses drill or character.
	/// </summary>
	private DRUPGRADE_UI_MODE currentMode = DRUPGRADE_UI_MODE.DRUPGRADE_UI_UNKNOWN;

	public DRUPGRADE_UI_MODE GetFocusMode()
	{
		return currentMode;
	}
	
	public void SetFocusMode(DRUPGRADE_UI_MODE mode)
	{
		currentMode = mode;
	}
	
	/// <summary>
	/// Returns the table row with the same Index as the given character, or null for a null
	/// argument or a missing key.
	/// </summary>
	public DRCharacterData NewCharacter(DRCharacterData currentEquipCharacter)
	{
		if(null != currentEquipCharacter)
		{
            Dictionary<int, DRCharacterData> table = (Dictionary<int, DRCharacterData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.CharacterTable);
			if(table.ContainsKey(currentEquipCharacter.Index))
			{
				return table[currentEquipCharacter.Index];
			}
			return null;
		}
		return null;
	}
	
	public DRCharacterData NextCharacter(DRCharacterData currentEquipCharacter)
	{
		if(null != currentEquipCharacter)
		{
            Dictionary<int, DRCharacterData> table = (Dictionary<int, DRCharacterData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.CharacterTable);
			// The next level is the row keyed Index + 1, so Index 4 gives row 5, or null if there
			// is no row 5.
			if(table.ContainsKey(currentEquipCharacter.Index + 1))
			{
				return table[currentEquipCharacter.Index + 1];
			}
			return null;
		}
		return null;
	}
	
	public DRPetData NewPet(DRPetData currentEquipPet)
	{
		if(null != currentEquipPet)
		{
            Dictionary<int, DRPetData> table = (Dictionary<int, DRPetData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.PetTable);
			if(table.ContainsKey(currentEquipPet.index))
			{
				return table[currentEquipPet.index];
			}
			return null;
		}
		return null;
	}
	
	public DRPetData NextPet(DRPetData currentEquipPet)
	{
		if(null != currentEquipPet)
		{
            Dictionary<int, DRPetData> table = (Dictionary<int, DRPetData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.PetTable);
			Debug.Log("SEND_PACKET_CG_GAME_PET_UPGRADE_SYN \tcurrentEquipPet.index+1============" + (currentEquipPet.index+1));
			
            Debug.Log("SEND_PACKET_CG_GAME_PET_UPGRADE_SYN currentEquipPet.next_index============" + (currentEquipPet.next_index));
			// The lookup key is the row's next_index; index + 1 is only logged.
			if(table.ContainsKey(currentEquipPet.next_index))
			{
				return table[currentEquipPet.next_index];
			}
			return null;
		}
		return null;
	}
	
	/// <summary>
	/// Returns true only when the upgrade is paid for and equipped. bUpgradeFailed is set only when
	/// a next pet exists but gold is short, so false with the flag clear means there is no next
	/// pet.
	/// </summary>
	public bool UpgradePet(DRPetData currentEquipPet, out bool bUpgradeFailed)
	{
		bUpgradeFailed = false;
		DRPetData nextPetData = NextPet(currentEquipPet);
		if(null != nextPetData)
		{
			int golds = DRGameMgr.instance.GetGolds(true);
			// With 80 gold and an upg_goldprice of 100, the upgrade fails here and nothing is
			// spent.
			if(golds < nextPetData.upg_goldprice)
			{
				bUpgradeFailed = true;
				return false;
			}
			// Gold is deducted before the new pet is equipped.
			DRGameMgr.instance.AddGolds(-nextPetData.upg_goldprice, true);
			DRGameMgr.instance.EquipPet(nextPetData);
			return true;
		}
		return false;
	}
}
