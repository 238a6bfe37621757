/*
 * Keeps the player's character roster as slots, one per level-1 shown row of the character table,
 * keyed 0, 1, 2… in the order the table's values enumerate. Each slot points at the owned row of
 * the same Type when there is one. SetHaveCharacterData builds the experience entries and, on
 * first use, the slots. It then has SettingCharcater derive each slot's state from the owned item
 * array m_CharItems, the equipped index and the unlock checks. RefreshDictionary and UnlockCheck
 * later adjust slot states in place, and UpgradeCharacter rewrites owned items. Ownership is
 * matched by Type, not by exact index, so any row of a Type counts.
 */
using UnityEngine;
using System.Collections.Generic;
using Common.Packet;

public class StorageCharacterData
{
	/// <summary>
	/// Slot dictionary keyed by consecutive ints from 0. The loops below read it with [i] for i
	/// &lt; Count, so the keys must stay contiguous or the indexer throws KeyNotFoundException.
	/// </summary>
	private Dictionary<int, StorageCharacter> DefaultCharacterDictionary;
	private Dictionary<int, StorageCharacter> SellCharacterDictionary;
	/// <summary>
	/// Experience entries keyed by character row Index, rebuilt on every SetHaveCharacterData call.
	/// </summary>
	private Dictionary<int, StorageCharacter> ExperienceCharacterDictionary;
	/// <summary>
	/// Last row passed to SetCurrentCharacter, returned as is by GetCurrentCharacter.
	/// </summary>
	private DRCharacterData currentClickCharacter;
	public StorageCharacterData()
	{
		
	}

	/// <summary>
	/// Rebuilds the experience entries from the first and second experience characters, where 0
	/// means none and indexes missing from the character table are skipped. It creates the slots
	/// only when none exist yet, then always recomputes slot states.
	/// </summary>
	public void SetHaveCharacterData(CS_ITEM_INFO[] infos)
	{
		bool isFirstSetting = false;
		
		Dictionary<int, DRUnlockData> UnlockData = (Dictionary<int, DRUnlockData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.UnlockTable);

		Dictionary<int, DRCharacterData> CharacterTable = null;
		if(CharacterTable == null)
			CharacterTable = DRGameMgr.instance.characterTableData;
		//experinece setting
		if(ExperienceCharacterDictionary == null)
			ExperienceCharacterDictionary = new Dictionary<int, StorageCharacter>();

		ExperienceCharacterDictionary.Clear();
		if(DRDataStorageMgr.instance.experienceData.GetFirstCharacter() != 0)
		{
			DRCharacterData data = null;
			if(CharacterTable.ContainsKey(DRDataStorageMgr.instance.experienceData.GetFirstCharacter()))
			{
				CharacterTable.TryGetValue(DRDataStorageMgr.instance.experienceData.GetFirstCharacter(), out data);
				StorageCharacter character = new StorageCharacter();
				character.characterIndex = data.Index;
				character.isInfoChange = true;
				character.state = StorageCharacter.CharacterState.Experience;
				character.tableData = data;
				ExperienceCharacterDictionary.Add(data.Index, character);
			}
		}
		if(DRDataStorageMgr.instance.experienceData.GetSecondCharacter() != 0)
		{
			DRCharacterData data = null;
			if(CharacterTable.ContainsKey(DRDataStorageMgr.instance.experienceData.GetSecondCharacter()))
			{
				CharacterTable.TryGetValue(DRDataStorageMgr.instance.experienceData.GetSecondCharacter(), out data);
				StorageCharacter character = new StorageCharacter();
				character.characterIndex = data.Index;
				character.isInfoChange = true;
				character.state = StorageCharacter.CharacterState.Experience;
				character.tableData = data;
				// Add throws ArgumentException if the second experience character has the same
				// Index as the first.
				ExperienceCharacterDictionary.Add(data.Index, character);
			}
		}
		//first create
		if(DefaultCharacterDictionary == null || DefaultCharacterDictionary.Count == 0)
		{
			isFirstSetting = true;
			DefaultCharacterDictionary = new Dictionary<int, StorageCharacter>();
			int index = 0;
			foreach(var character in CharacterTable.Values)
			{
				// Only level-1 rows with bShow set get a slot. For example, with three such rows
				// the keys are 0, 1 and 2, each starting as Dont_Have_Lock with isInfoChange
				// false.
				if(character.Level == 1 && character.bShow == true)
				{
					StorageCharacter storageCharacter = new StorageCharacter();
					storageCharacter.characterIndex = character.Index;
					storageCharacter.tableData = character;
					storageCharacter.state = StorageCharacter.CharacterState.Dont_Have_Lock;
					storageCharacter.isInfoChange = false;
					DefaultCharacterDictionary.Add(index, storageCharacter);
					index += 1;
				}
			}
		}

		SettingCharcater();
	}

	public void Clear()
	{
		if(DefaultCharacterDictionary != null)
			DefaultCharacterDictionary.Clear();
		if(ExperienceCharacterDictionary!= null)
			ExperienceCharacterDictionary.Clear();
	}

	/// <summary>
	/// Recomputes each slot's state from m_CharItems, the equipped index and the unlock rules, then
	/// drops experience entries whose Type the player owns.
	/// </summary>
	private void SettingCharcater()
	{
		Dictionary<int, DRUnlockData> UnlockData = (Dictionary<int, DRUnlockData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.UnlockTable);

		Dictionary<int, DRCharacterData> CharacterTable = null;
		if(CharacterTable == null)
			CharacterTable = DRGameMgr.instance.characterTableData;

		//Dont_Have setting
		for(int i=0; i<DefaultCharacterDictionary.Count; i++)
		{
			if(DefaultCharacterDictionary[i] == null)
				continue;

			// Set true when an owned item of this slot's Type is found; false leads to the
			// not-owned branch below.
			bool isDontHaved = false;

			foreach(CS_ITEM_INFO info in DRDataStorageMgr.instance.GetMemberItemInfo().m_CharItems)
			{
				DRCharacterData data = null;
				if(CharacterTable.ContainsKey(info.m_iItemIndex))
				{
					CharacterTable.TryGetValue(info.m_iItemIndex, out data);
				}
				// The first owned item of the same Type wins and replaces the slot's row, which
				// may be a different row of that Type than the one the slot started with.
				if(data.Type == DefaultCharacterDictionary[i].tableData.Type)
				{
					DefaultCharacterDictionary[i].characterIndex = data.Index;
					DefaultCharacterDictionary[i].tableData = data;
					DefaultCharacterDictionary[i].state = StorageCharacter.CharacterState.Have;
					isDontHaved = true;
					break;
				}
			}
			// Runs after the ownership scan so Equip replaces Have for the equipped row; a
			// not-owned slot is given its final state by the branch below.
			if(DefaultCharacterDictionary[i].characterIndex == DRDataStorageMgr.instance.GetEquipItemInfo().m_iCharIndex)
			{
				DefaultCharacterDictionary[i].state = StorageCharacter.CharacterState.Equip;
			}
			if(!isDontHaved)
			{
				//rmb or not show list setting
				if(DefaultCharacterDictionary[i].tableData.Type == 9013 || DefaultCharacterDictionary[i].tableData.Type == 9006)
				{
					DefaultCharacterDictionary[i].state = StorageCharacter.CharacterState.Dont_Have_RmbLock;
				}
				else 
				{
					if(DRGameMgr.instance.IsUnlock(DefaultCharacterDictionary[i].tableData.Unlock))
					{
						// Only a slot moving out of Dont_Have_Lock is queued with
						// AddUICharacterUnlockList, so a slot already in Dont_Have_UnLock is not
						// queued again on the next recompute. Type 9002 still becomes
						// Dont_Have_UnLock but is never queued.
						if (DefaultCharacterDictionary[i].state == StorageCharacter.CharacterState.Dont_Have_Lock && DefaultCharacterDictionary[i].tableData.Type != 9002)
						{
							DRDataStorageMgr.instance.AddUICharacterUnlockList(DefaultCharacterDictionary[i].characterIndex);
						}
						DefaultCharacterDictionary[i].state = StorageCharacter.CharacterState.Dont_Have_UnLock;
						DefaultCharacterDictionary[i].isInfoChange = true;
					}
					else
					{
						// UnLockDesc is filled only when the unlock table has the slot's Unlock
						// key; otherwise it keeps its previous value.
						if(UnlockData.ContainsKey(DefaultCharacterDictionary[i].tableData.Unlock))
						{
							DefaultCharacterDictionary[i].UnLockDesc = UnlockData[DefaultCharacterDictionary[i].tableData.Unlock].unlock_desc;
						}
						DefaultCharacterDictionary[i].state = StorageCharacter.CharacterState.Dont_Have_Lock;
					}
				}	
			}					
		}

		//experience delete
		foreach(StorageCharacter defaultCharacter in DefaultCharacterDictionary.Values)
		{
			StorageCharacter character = null;
			bool isDelete = false;

			if(defaultCharacter.state == StorageCharacter.CharacterState.Have || defaultCharacter.state == StorageCharacter.CharacterState.Equip)
			{
				foreach(StorageCharacter expCharacter in ExperienceCharacterDictionary.Values)
				{
					if(defaultCharacter.tableData.Type == expCharacter.tableData.Type)
					{
						isDelete = true;
						character = expCharacter;
						break;
					}					
				}
				// Remove runs after the inner foreach has exited, because removing while
				// enumerating ExperienceCharacterDictionary.Values would throw
				// InvalidOperationException.
				if(isDelete)
				{
					isDelete = false;
					ExperienceCharacterDictionary.Remove(character.characterIndex);
				}

			}
		}
	}
	public void SetCurrentCharacter(DRCharacterData data)
	{
		currentClickCharacter = data;
	}
	public DRCharacterData GetCurrentCharacter()
	{
		return currentClickCharacter;
	}
	/// <summary>
	/// Appends info to m_CharItems by growing the array by one; the slots are not updated here.
	/// </summary>
	public void AddNewCharacter(CS_ITEM_INFO info)
	{
		System.Array.Resize<CS_ITEM_INFO>(ref DRDataStorageMgr.instance.GetMemberItemInfo().m_CharItems, DRDataStorageMgr.instance.GetMemberItemInfo().m_CharItems.Length + 1);
		DRDataStorageMgr.instance.GetMemberItemInfo().m_CharItems[DRDataStorageMgr.instance.GetMemberItemInfo().m_CharItems.Length-1] = info;		
	}

	/// <summary>
	/// The array length stays the same, so info overwrites the current last element instead of
	/// being appended.
	/// </summary>
	public void AddNewCharacterIndex(CS_ITEM_INFO info)
	{
		System.Array.Resize<CS_ITEM_INFO>(ref DRDataStorageMgr.instance.GetMemberItemInfo().m_CharItems, DRDataStorageMgr.instance.GetMemberItemInfo().m_CharItems.Length);
		DRDataStorageMgr.instance.GetMemberItemInfo().m_CharItems[DRDataStorageMgr.instance.GetMemberItemInfo().m_CharItems.Length-1] = info;	
	}

	/// <summary>
	/// Finds the first item in infos whose row has the same Type as upgradeCharInfo's row and
	/// rewrites its item index in place to the upgraded row. If that item was equipped, equipping
	/// moves to the upgraded row too. Slot states are not touched here.
	/// </summary>
	public void UpgradeCharacter(CS_ITEM_INFO []infos, CS_ITEM_INFO upgradeCharInfo)
	{
		Dictionary<int, DRCharacterData> CharacterTable = null;
		if(CharacterTable == null)
			CharacterTable = DRGameMgr.instance.characterTableData;

		DRCharacterData upgradeData = null;
		if(CharacterTable.ContainsKey(upgradeCharInfo.m_iItemIndex))
		{
			CharacterTable.TryGetValue(upgradeCharInfo.m_iItemIndex, out upgradeData);
		}

		for(int i=0; i<infos.Length; i++)
		{
			DRCharacterData data = null;
			if(CharacterTable.ContainsKey(infos[i].m_iItemIndex))
			{
				CharacterTable.TryGetValue(infos[i].m_iItemIndex, out data);
			}
			// For example, if infos holds row 1001 of Type T and upgradeCharInfo names row 1002 of
			// Type T, that entry becomes 1002.
			if(data.Type == upgradeData.Type)
			{
				if(DRDataStorageMgr.instance.GetEquipItemInfo().m_iCharIndex == data.Index)
				{
					DRDataStorageMgr.instance.GetEquipItemInfo().m_iCharIndex = upgradeData.Index;
					EquipCharacter(upgradeData.Index);
				}
				infos[i].m_iItemIndex = upgradeData.Index;
				break;
			}
		}
	}
	/// <summary>
	/// Moves Dont_Have_Lock slots whose unlock condition now passes to Dont_Have_UnLock and queues
	/// them for the UI. Unlike SettingCharcater, a Type 9002 slot stays Dont_Have_Lock here.
	/// </summary>
	public void UnlockCheck()
	{
		Dictionary<int, DRUnlockData> UnlockData = (Dictionary<int, DRUnlockData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.UnlockTable);

		for(int i=0; i<DefaultCharacterDictionary.Count; i++)
		{
			if(DefaultCharacterDictionary[i].state == StorageCharacter.CharacterState.Dont_Have_Lock)
			{
				if(DefaultCharacterDictionary[i].tableData.Type != 9002 && DRGameMgr.instance.IsUnlock(DefaultCharacterDictionary[i].tableData.Unlock))
				{
					DRDataStorageMgr.instance.AddUICharacterUnlockList(DefaultCharacterDictionary[i].characterIndex);
					DefaultCharacterDictionary[i].state = StorageCharacter.CharacterState.Dont_Have_UnLock;
					DefaultCharacterDictionary[i].isInfoChange = true;
				}				
			}
		}
	}
	/// <summary>
	/// Writes index as the equipped character, stores the equip info back through SetEquipItemInfo
	/// and hands the matching row to DRGameMgr.EquipCharacter; an index missing from the table
	/// passes null.
	/// </summary>
	public void EquipCharacter(int index)
	{
		Dictionary<int, DRCharacterData> CharacterTable = null;
		if(CharacterTable == null)
			CharacterTable = DRGameMgr.instance.characterTableData;
		
		DRCharacterData data = null;
		if(CharacterTable.ContainsKey(index))
		{
			CharacterTable.TryGetValue(index, out data);
		}
		DRDataStorageMgr.instance.GetEquipItemInfo().m_iCharIndex = index;
		DRDataStorageMgr.instance.SetEquipItemInfo(DRDataStorageMgr.instance.GetEquipItemInfo());
		DRGameMgr.instance.EquipCharacter(data);
	}
	//index is character index
	public bool HaveCharacterCheck(int index)
	{
		// Returns true if any owned item has the same Type as the row at index. For example,
		// owning another row of Type T makes the check true for the level-1 row of T.
		Dictionary<int, DRCharacterData> CharacterTable = null;
		if(CharacterTable == null)
			CharacterTable = DRGameMgr.instance.characterTableData;
		
		DRCharacterData data = null;
		if(CharacterTable.ContainsKey(index))
		{
			CharacterTable.TryGetValue(index, out data);
		}
		foreach(CS_ITEM_INFO info in DRDataStorageMgr.instance.GetMemberItemInfo().m_CharItems as CS_ITEM_INFO[])
		{
			DRCharacterData data2 = null;
			if(CharacterTable.ContainsKey(info.m_iItemIndex))
			{
				CharacterTable.TryGetValue(info.m_iItemIndex, out data2);
			}

			if(data2.Type == data.Type)
			{
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Reapplies ownership from infos to the existing slots without rebuilding them. A matching
	/// slot is rewritten and flagged only when it was not already Have with that same index. Only
	/// slots still in Dont_Have_Lock go through the unlock rules, so a Have slot absent from infos
	/// keeps its state, and experience entries are not pruned.
	/// </summary>
	public void RefreshDictionary(CS_ITEM_INFO []infos)
	{
		Dictionary<int, DRCharacterData> CharacterTable = null;
		if(CharacterTable == null)
			CharacterTable = DRGameMgr.instance.characterTableData;

		Dictionary<int, DRUnlockData> UnlockData = (Dictionary<int, DRUnlockData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.UnlockTable);
		bool isDontHave = false;
		for(int i=0; i<DefaultCharacterDictionary.Count; i++)
		{
			if(DefaultCharacterDictionary[i] == null)
				continue;

			foreach(CS_ITEM_INFO info in infos)
			{
				DRCharacterData data = null;
				if(CharacterTable.ContainsKey(info.m_iItemIndex))
				{
					CharacterTable.TryGetValue(info.m_iItemIndex, out data);
				}
				if(data.Type == DefaultCharacterDictionary[i].tableData.Type)
				{
					// An Equip slot also passes this test, becomes Have, and is set back to Equip
					// just below, so the equipped slot always ends with isInfoChange true.
					if(DefaultCharacterDictionary[i].state != StorageCharacter.CharacterState.Have 
						|| DefaultCharacterDictionary[i].characterIndex != data.Index)
					{
						DefaultCharacterDictionary[i].isInfoChange = true;
						DefaultCharacterDictionary[i].characterIndex = data.Index;
						DefaultCharacterDictionary[i].tableData = data;
						DefaultCharacterDictionary[i].state = StorageCharacter.CharacterState.Have;
						// The break sits inside the change test, so an item that already matches
						// the slot exactly does not stop the scan of later items.
						break;
					}
				}
			}
			if(DefaultCharacterDictionary[i].characterIndex == DRDataStorageMgr.instance.GetEquipItemInfo().m_iCharIndex)
			{
				DefaultCharacterDictionary[i].state = StorageCharacter.CharacterState.Equip;
				DefaultCharacterDictionary[i].isInfoChange = true;
			}
			if(DefaultCharacterDictionary[i].state == StorageCharacter.CharacterState.Dont_Have_Lock)
			{
				//rmb or not show list setting
				if(DefaultCharacterDictionary[i].tableData.Type == 9013 || DefaultCharacterDictionary[i].tableData.Type == 9006)
				{
					DefaultCharacterDictionary[i].state = StorageCharacter.CharacterState.Dont_Have_RmbLock;
				}
				else 
				{
					if(DRGameMgr.instance.IsUnlock(DefaultCharacterDictionary[i].tableData.Unlock))
					{
						if (DefaultCharacterDictionary[i].state == StorageCharacter.CharacterState.Dont_Have_Lock && DefaultCharacterDictionary[i].tableData.Type != 9002)
						{
							DRDataStorageMgr.instance.AddUICharacterUnlockList(DefaultCharacterDictionary[i].characterIndex);
						}
						DefaultCharacterDictionary[i].state = StorageCharacter.CharacterState.Dont_Have_UnLock;
						DefaultCharacterDictionary[i].isInfoChange = true;
					}
					else
					{
						if(UnlockData.ContainsKey(DefaultCharacterDictionary[i].tableData.Unlock))
						{
							DefaultCharacterDictionary[i].UnLockDesc = UnlockData[DefaultCharacterDictionary[i].tableData.Unlock].unlock_desc;
						}
						DefaultCharacterDictionary[i].state = StorageCharacter.CharacterState.Dont_Have_Lock;
					}
				}	
			}		
		}
	}

	/// <summary>
	/// Creates an empty dictionary on first call instead of returning null;
	/// HeldEffectData.SetEffectList reads these slots.
	/// </summary>
	public Dictionary<int, StorageCharacter> GetDefaultCharacterDictionary()
	{
		if(DefaultCharacterDictionary == null)
			DefaultCharacterDictionary = new Dictionary<int, StorageCharacter>();
		return DefaultCharacterDictionary; 
	}
	public Dictionary<int, StorageCharacter> GetExperienceCharacterDictionary()
	{
		if(ExperienceCharacterDictionary == null)
			ExperienceCharacterDictionary = new Dictionary<int, StorageCharacter>();
		return ExperienceCharacterDictionary;
	}

	/// <summary>
	/// Looks up the equipped index in the character table and returns null when it has no row.
	/// </summary>
	public DRCharacterData GetEquipCharacter()
	{
		int index = DRDataStorageMgr.instance.GetEquipItemInfo().m_iCharIndex;
		Dictionary<int, DRCharacterData> CharacterTable = null;
		if(CharacterTable == null)
			CharacterTable = DRGameMgr.instance.characterTableData;
		
		DRCharacterData data = null;
		if(CharacterTable.ContainsKey(index))
		{
			CharacterTable.TryGetValue(index, out data);
			return data;
		}

		return null;
	}

	/// <summary>
	/// Returns the skill-function row named by the character's held_func, or null when the table
	/// has none; currentCharacterData must not be null.
	/// </summary>
	public DRSkillFuncData GetCurrentCharacterHeldEffectInfo(DRCharacterData currentCharacterData)
	{
		Dictionary<int, DRSkillFuncData> SkillFuncTable = null;
		if(SkillFuncTable == null)
			SkillFuncTable = DRGameMgr.instance.SkillFuncTable;

		DRSkillFuncData functionData = null; 
		if(SkillFuncTable.ContainsKey(currentCharacterData.held_func))
		{
			SkillFuncTable.TryGetValue(currentCharacterData.held_func, out functionData);
			return functionData;
		}
		return null;
	}
}


/// <summary>
/// One roster entry: the row it stands for (characterIndex and tableData are set together), its
/// state, the unlock description copied from the unlock table, and a change flag.
/// </summary>
public class StorageCharacter
{
	public enum CharacterState
	{
		None,
		Have,
		Equip,
		Dont_Have_Lock,
		Dont_Have_UnLock,
		Dont_Have_RmbLock,
		Sell,
		Experience,
	};


	public int characterIndex;
	public DRCharacterData tableData;
	public CharacterState state;	
	public string UnLockDesc;	
	/// <summary>
	/// New slots start false; the code above sets this true on several changes and never back to
	/// false.
	/// </summary>
	public bool isInfoChange;
}
