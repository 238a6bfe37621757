/// <summary>
/// Plain record for one gift lottery row; Clear zeroes the index and three function values and
/// empties the four strings.
/// </summary>
public class DRGiftLotteryData
{
	public int index;
	public string gift_name;
	public string gift_func;
	public int func_v1;
	public int func_v2;
	public int func_v3;
	public string iconRSC;
	public string desc;


	public DRGiftLotteryData()
	{
	}

	public void Clear()
	{
		index = 0;
		gift_name = string.Empty;
		gift_func = string.Empty;
		func_v1 = 0;
		func_v2 = 0;
		func_v3 = 0;
		iconRSC = string.Empty;
		desc = string.Empty;
	}
}
