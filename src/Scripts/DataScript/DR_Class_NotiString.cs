/// <summary>
/// Plain record for one notification string and its view time; Clear resets all three fields.
/// </summary>
public class DRNotiStringData
{
	public enum DRNOTI_TYPE
	{
		DRNOTI_UNKNOWN = 0,
		DRNOTI_INGAME = 1,
		DRNOTI_MAINMENU = 2,
	}

	public int index;
	public string notiDesc;
	public float viewTime;

	public DRNotiStringData()
	{
	}

	public void Clear()
	{
		index = 0;
		notiDesc = string.Empty;
		viewTime = 0.0f;
	}
}
