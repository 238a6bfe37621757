/*
 * Plain record for one quest info row, shaped like the daily quest record with Start_day and
 * End_day times added. A fresh instance starts both times at DateTime.MinValue. Clear resets the
 * other twenty fields to zero or an empty string.
 */
using System;

public class DRQuestInfoData
{
	public int index;
	public string name;
	public string extname;

	public string quest_kindType;
	public int Group_index;
	public int Next_index;
	public int End_index;
	public int Quest_lv;
	public int char_condition;
	public int pet_condition;
	public int Quest_completeType;

	public int Func_Type_V1;
	public int Func_Type_V2;
	public int Func_Count;

	public string Reward_TypeName;
	public int Reward_Type;
	public int Func_v1;
	public int Func_v2;
	public DateTime Start_day;
	public DateTime End_day;
	public string iconRSC;
	public string Quest_desc;
	

	public DRQuestInfoData()
	{
	}
	
	public void Clear()
	{
		index = 0;
		name = string.Empty;
		extname = string.Empty;
		quest_kindType = string.Empty;
		Group_index = 0;
		Next_index = 0;
		End_index = 0;
		Quest_lv = 0;
		char_condition = 0;
		pet_condition = 0;
		Quest_completeType = 0;
		Func_Type_V1 = 0;
		Func_Type_V2 = 0;
		Func_Count = 0;
		Reward_TypeName = string.Empty;
		Reward_Type = 0;
		Func_v1 = 0;
		Func_v2 = 0;
		iconRSC = string.Empty;
		Quest_desc = string.Empty;


	}
}
