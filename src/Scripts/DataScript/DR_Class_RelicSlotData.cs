/// <summary>
/// Plain record for one relic slot row; Clear zeroes all four integers.
/// </summary>
public class DRRelicSlotData
{
	public int slot_no;
	public int Unlock;
	public int dr_price;
	public int gold_price;

	public DRRelicSlotData()
	{
	}

	public void Clear()
	{
		slot_no = 0;
		Unlock = 0;
		dr_price = 0;
		gold_price = 0;
	}
}
