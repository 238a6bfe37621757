/// <summary>
/// Plain record for one event reward row; day is kept as a string, not a parsed date. A new
/// instance leaves its strings null, and Clear resets all fourteen fields to zero or an empty
/// string.
/// </summary>
public class DREventRewardData
{
	public int index;
	public string name;
	public string extname;
	public int num;
	public int Next_itmindex;
	public int rank;
	public int ETicket_price;
	public string R_type;
	public int Reward_type;
	public int func_v1;
	public int func_v2;
	public string day;
	public string iconRSC;
	public string itm_desc;


	public DREventRewardData()
	{
	}

	public void Clear()
	{
		index = 0;
		name = string.Empty;
		extname = string.Empty;
		num = 0;
		Next_itmindex = 0;
		rank = 0;
		ETicket_price = 0;
		R_type = string.Empty;
		Reward_type = 0;
		func_v1 = 0;
		func_v2 = 0;
		day = string.Empty;
		iconRSC = string.Empty;
		itm_desc = string.Empty;
	}
	
}
