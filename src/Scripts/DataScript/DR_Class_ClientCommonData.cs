/// <summary>
/// Plain record of four client setting fields; Clear resets each to zero or an empty string.
/// </summary>
public class DRClientCommonData
{
	public int index;
	public string lastlevelname;
	public int levelcount;
	public int levelshufflecount;


	public DRClientCommonData()
	{
	}

	public void Clear()
	{
		index = 0;
		lastlevelname = string.Empty;
		levelcount = 0;
		levelshufflecount = 0;
	}
}
