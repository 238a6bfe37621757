/*
 * Plain record for one mineral table row, typed by DRMineral_Type, where 0 means unknown. Clear
 * sets can_sell to false, the numbers to zero and the strings to empty.
 */
using System;

public class DRMineralData
{
	public enum DRMineral_Type 
	{
		DRMT_UNKNOWN = 0,
		DRMT_ORE = 1,
		DRMT_TREASURE = 2,
		DRMT_EVENTTREASURE = 3,
		DRMT_ITEM = 4,
	}

	public int Index;
	public string Name;
	public DRMineral_Type Type;
	public int ReqDrillLv;
	public int get_exp;
	public int get_score;
	public bool can_sell;
	public int price;
	public int value_1;
	public string prefabName;
	public int getting_sound;
	public string img_src;

	public DRMineralData()
	{}

	public void Clear()
	{
		Index = 0;
		Name = string.Empty;
		ReqDrillLv = 0;
		get_exp = 0;
		get_score = 0;
		can_sell = false;
		price = 0;
		value_1 = 0;
		prefabName = string.Empty;
		getting_sound = 0;
		img_src = string.Empty;
	}
}
