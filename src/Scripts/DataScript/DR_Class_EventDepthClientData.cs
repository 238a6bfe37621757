/// <summary>
/// Plain record for one event depth row; Clear zeroes index and depth and empties the three
/// strings.
/// </summary>
public class DREventDepthClientData
{
	public int index;
	public string name;
	public int depth;
	public string itm_desc1;
	public string itm_desc2;

	public DREventDepthClientData()
	{
	}

	public void Clear()
	{
		index = 0;
		name = string.Empty;
		depth = 0;
		itm_desc1 = string.Empty;
		itm_desc2 = string.Empty;
	}
}
