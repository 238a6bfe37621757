/// <summary>
/// Plain record for one experience table row of eight integers; Clear sets every one of them back
/// to zero.
/// </summary>
public class DRExpData
{
	public int index;
	public int level;
	public int cLV_min;
	public int cLV_max;
	public int needExp;
	public int reward_ds;
	public int reward_gold;
	public int addExp;

	public DRExpData()
	{
	}

	public void Clear()
	{
		index = 0;
		level = 0;
		cLV_min = 0;
		cLV_max = 0;
		needExp = 0;
		reward_ds = 0;
		reward_gold = 0;
		addExp = 0;
	}
}
