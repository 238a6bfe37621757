/*
 * Data row for an unlock condition: names, type, required value and description; Clear sets the
 * type to Error.
 */
using UnityEngine;

public class DRUnlockData {
	public enum eUnlockType {
		/// <summary>
		/// Error is -1, so AccountLv starts at 0 and eMax equals 8, the count of real types.
		/// </summary>
		Error	= -1,
		AccountLv,
		ChrOwn,
		DrillLv,
		FriendCnt,
		MaxLvChr,
		MaxLvPet,
		PetOwn,
		Score,
		eMax
	}

	public int index;
	public string	unlock_name;
	public string	unlock_extname;
	public eUnlockType unlock_type;
	public int		unlock_value;
	public string	unlock_desc;

	public DRUnlockData()
	{
		
	}

	public void Clear()
	{
		index = 0;
		unlock_name = string.Empty;
		unlock_extname = string.Empty;
		unlock_type = eUnlockType.Error;
		unlock_value = 0;
		unlock_desc = string.Empty;
	}
}
