/// <summary>
/// Plain record for one bank table row. The constructor sets nothing, so strings start null; Clear
/// resets all eleven fields to zero or an empty string.
/// </summary>
public class DRBankData
{
	public int index;
	public string name;
	public string extname;
	public int goods_type;
	public int ds_price;
	public int GiftPoint;
	public string type;
	public int func_v1;
	public int func_v2;
	public string iconRSC;
	public string itm_desc;


	public DRBankData()
	{
	}

	public void Clear()
	{
		index = 0;
		name = string.Empty;
		extname = string.Empty;
		goods_type = 0;
		ds_price = 0;
		GiftPoint = 0;
		type = string.Empty;
		func_v1 = 0;
		func_v2 = 0;
		iconRSC = string.Empty;
		itm_desc = string.Empty;
	}
}
