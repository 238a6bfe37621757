/// <summary>
/// Plain record for one invite table row. Its strings start null after construction; Clear resets
/// index, F_count, both function values and every string field.
/// </summary>
public class DRInviteData
{
	public int index;
	public string name;
	public string extname;
	public int F_count;
	public string type;
	public int Reward_type;
	public int func_v1;
	public int func_v2;
	public string iconRSC;
	public string itm_desc;


	public DRInviteData()
	{
	}

	public void Clear()
	{
		index = 0;
		name = string.Empty;
		extname = string.Empty;
		F_count = 0;
		type = string.Empty;
		func_v1 = 0;
		func_v2 = 0;
		iconRSC = string.Empty;
		itm_desc = string.Empty;
	}
}
