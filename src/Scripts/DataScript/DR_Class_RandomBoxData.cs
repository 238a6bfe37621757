/// <summary>
/// Record for one random box row; Init sets index to zero, empties the name and replaces
/// randomItemArray with a new zeroed array of MaxRandomBox, 1000, entries.
/// </summary>
public class DRRandomBoxData
{
    public const int MaxRandomBox = 1000;


	public int index;
	public string itm_name;
	public int[] randomItemArray;

	public DRRandomBoxData()
	{
	}
	
	public void Init()
	{
		index = 0;
		itm_name = string.Empty;
		randomItemArray = new int[MaxRandomBox];
	}
}
