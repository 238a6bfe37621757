/// <summary>
/// Plain record for one character ability table row. Its strings start null after construction, and
/// Clear resets all ten fields to zero or an empty string.
/// </summary>
public class DRCharacterAbilityData
{
	public int index;
	public int next_index;
	public int level;
	public string name;
	public string func;
	public int func_value;
	public int upg_price;
	public int GiftPoint;
	public string Icon_rsc;
	public string desc;


	public DRCharacterAbilityData()
	{
	}

	public void Clear()
	{
		index = 0;
		next_index = 0;
		level = 0;
		name = string.Empty;
		func = string.Empty;
		func_value = 0;
		upg_price = 0;
		GiftPoint = 0;
		Icon_rsc = string.Empty;
		desc = string.Empty;
	}
}
