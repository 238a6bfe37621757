/*
 * Plain record for one direct-sell row with a start and an end time; Clear sets both times to
 * DateTime.MinValue and the other fields to zero or an empty string.
 */
using System;

public class DRDirectSellData
{
	public int Index;
	public string Name;
	public int sell_type_code;
	public int object_type_code;
	public int object_index;
	public DateTime Start_time;
	public DateTime end_time;
	public string directsell_dsc;

	public DRDirectSellData()
	{
	}
	
	public void Clear()
	{
		Index = 0;
		Name = string.Empty;
		sell_type_code = 0;
		object_type_code = 0;
		object_index = 0;
		Start_time = new DateTime();
		end_time = new DateTime();
		directsell_dsc = string.Empty;
		
	}
}
