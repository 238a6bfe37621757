/*
 * Holds one attendance-reward table row as plain public fields. A new instance leaves its strings
 * null and numbers zero until Clear sets every string to empty and every number to zero.
 */
using System;

public class DRAttendanceRewardData
{
    public int Index;
	public string Name;
	public string Ext_Name;
	public int M_condition;
	public int Day_count;
	public string R_type;
	public int Reward_type;
	public int Reward_func;
	public string Icon_rsc;
	public string Daily_desc;
	public string DailyGift_desc;


	public DRAttendanceRewardData()
	{
	}

	public void Clear()
	{
        Index = 0;
        Name = string.Empty;
        Ext_Name = string.Empty;
        M_condition = 0;
        Day_count = 0;
        R_type = string.Empty;
        Reward_type = 0;
        Reward_func = 0;
        Icon_rsc = string.Empty;
        Daily_desc = string.Empty;
        DailyGift_desc = string.Empty;
	}
}
