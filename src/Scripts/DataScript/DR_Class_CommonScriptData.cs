/// <summary>
/// Plain record for one common script row; Clear zeroes both values and empties both strings.
/// </summary>
public class DRCommonScriptData
{
	public int index;
	public string extname;
	public string desc;
	public int value_1;
	public int value_2;

	public DRCommonScriptData()
	{
	}

	public void Clear()
	{
		index = 0;
		extname = string.Empty;
		desc = string.Empty;
		value_1 = 0;
		value_2 = 0;
	}
}
