/*
 * Holds two kinds of per-player data. ExperienceData stores three experience slot indexes and
 * whether an experience run is active, and with which character; StorageCharacterData skips the
 * first and second slots when they are 0. HeldEffectData scans the default character and pet
 * slots. Each slot whose table level reaches held_minlv becomes a HeldEffect carrying its
 * skill-function row and held_ratio. These effects are split into a server list for the gold and
 * exp functions and an in-game list for all others, and the getters build both lists on first use.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExperienceData
{
	//top character Index
	private int FirstCharacter = 0;
	//front character Index
	private int SecondCharacter = 0;
	//pet character Index
	private int Pet = 0;
	private bool isExpPlay = false;

	private int currentPlayCharacter = 0;

	public ExperienceData()
	{
		
	}

	public void SettingExperienceData(int firstChar, int secondChar, int pet)
	{
		FirstCharacter = firstChar;
		SecondCharacter = secondChar;
		Pet = pet;
	}
	public int GetFirstCharacter()
	{
		return FirstCharacter;
	}
	public int GetSecondCharacter()
	{
		return SecondCharacter;
	}
	public int GetPet()
	{
		return Pet;
	}

	public void SetExperience(bool isPlay, int currentCharacter)
	{
		isExpPlay = isPlay;
		currentPlayCharacter = currentCharacter;
	}
	public int GetCurrentExpPlayChar()
	{
		return currentPlayCharacter;
	}
	public bool isExperiencePlay()
	{
		return isExpPlay;
	}
	/// <summary>
	/// Ends the run state but keeps the three slot indexes; Clear resets those as well.
	/// </summary>
	public void ClearSettingInfo()
	{
		isExpPlay = false;
		currentPlayCharacter = 0;
	}
	public void Clear()
	{
		isExpPlay = false;
		currentPlayCharacter = 0;
		FirstCharacter = 0;
		SecondCharacter = 0;
		Pet = 0;
	}
}

public class HeldEffectData
{
	private const string ServerDataGold = "Add_Gold";
	private const string ServerDataExp = "Add_Exp";

	private List<HeldEffect> InGameHeldEffectList;

	private List<HeldEffect> ServerWorkInfoList;	


	public HeldEffectData()
	{
	}
	
	public void Clear()
	{
		if(InGameHeldEffectList != null)
			InGameHeldEffectList.Clear();
		if(ServerWorkInfoList != null)
			ServerWorkInfoList.Clear();
	}

	/// <summary>
	/// Rebuilds both lists from scratch on every call. The default character and pet dictionaries
	/// must already be filled, since every entry in them is read whatever its state.
	/// </summary>
	public void SetEffectList()
	{
		Dictionary<int, DRSkillFuncData> SkillFuncTable = null;
		if(SkillFuncTable == null)
			SkillFuncTable = DRGameMgr.instance.SkillFuncTable;
		
		if(InGameHeldEffectList == null)
			InGameHeldEffectList = new List<HeldEffect>();

		if(ServerWorkInfoList == null)
			ServerWorkInfoList = new List<HeldEffect>();

		InGameHeldEffectList.Clear();
		ServerWorkInfoList.Clear();

		//input character function list
		foreach(var data in DRDataStorageMgr.instance.storageCharacterData.GetDefaultCharacterDictionary().Values)
		{
			// This is a level test only, with no held_minlv != 0 check as in IsHeldEffectActive.
			// For example, held_minlv 3 with Level 5 adds an effect, while a held_func missing
			// from the skill-function table adds none.
			if(data.tableData.held_minlv <= data.tableData.Level)
			{
				DRSkillFuncData functionData = null; 
				if(SkillFuncTable.ContainsKey(data.tableData.held_func))
				{
					SkillFuncTable.TryGetValue(data.tableData.held_func, out functionData);

					//server work list
					if(functionData.func_extname == ServerDataGold || functionData.func_extname == ServerDataExp)
					{
						HeldEffect heldEffect = new HeldEffect();
						heldEffect.index = functionData.index;
						heldEffect.tableData = functionData;
						heldEffect.HeldEffectRatio = data.tableData.held_ratio;
						ServerWorkInfoList.Add(heldEffect);
					}
					else//InGame work list
					{
						HeldEffect heldEffect = new HeldEffect();
						heldEffect.index = functionData.index;
						heldEffect.tableData = functionData;
						heldEffect.HeldEffectRatio = data.tableData.held_ratio;
						InGameHeldEffectList.Add(heldEffect);
					}
				}
			}
		}
		//input pet function list
		foreach(var data in DRDataStorageMgr.instance.storagePetData.GetDefaultPetDictionary().Values)
		{
			// Pets follow the same rules as characters above, reading the pet row's lowercase
			// level field.
			if(data.tableData.held_minlv <= data.tableData.level)
			{
				DRSkillFuncData functionData = null; 
				if(SkillFuncTable.ContainsKey(data.tableData.held_func))
				{
					SkillFuncTable.TryGetValue(data.tableData.held_func, out functionData);
					//server work list
					if(functionData.func_extname == ServerDataGold || functionData.func_extname == ServerDataExp)
					{
						HeldEffect heldEffect = new HeldEffect();
						heldEffect.index = functionData.index;
						heldEffect.tableData = functionData;
						heldEffect.HeldEffectRatio = data.tableData.held_ratio;
						ServerWorkInfoList.Add(heldEffect);
					}
					else//InGame work list
					{
						HeldEffect heldEffect = new HeldEffect();
						heldEffect.index = functionData.index;
						heldEffect.tableData = functionData;
						heldEffect.HeldEffectRatio = data.tableData.held_ratio;
						InGameHeldEffectList.Add(heldEffect);
					}
				}
			}
		}
	}

	/// <summary>
	/// Lazy build: if either list is null, SetEffectList rebuilds both. After Clear the lists exist
	/// but are empty, so this returns an empty list without rebuilding.
	/// </summary>
	public List<HeldEffect> GetCurrentInGameHeldEffectList()
	{
		if( InGameHeldEffectList == null)
		{
			SetEffectList();
		}
		return InGameHeldEffectList;
	}
	public List<HeldEffect> GetCurrentServerGameHeldEffectList()
	{
		if(ServerWorkInfoList == null)
		{
			SetEffectList();
		}
		return ServerWorkInfoList;
	}

	/// <summary>
	/// True only when held_minlv is nonzero and no higher than the pet's level; for example,
	/// held_minlv 0 gives false at any level.
	/// </summary>
	public bool IsHeldEffectActive(DRPetData data)
	{
		if(data.held_minlv <= data.level && data.held_minlv != 0)
		{
			return true;
		}
		return false;
	}
}

/// <summary>
/// One active held effect: the skill-function row and its index, plus the owning character's or
/// pet's held_ratio.
/// </summary>
public class HeldEffect
{
	public int index;
	public DRSkillFuncData tableData;

	public int HeldEffectRatio;
}
