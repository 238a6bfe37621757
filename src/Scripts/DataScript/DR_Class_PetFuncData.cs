/// <summary>
/// Plain record for one pet function row with a level and three integer values; Clear resets all
/// nine fields to zero or an empty string.
/// </summary>
public class DRPetFuncData
{

	public int index;
	public string petfunc_name;
	public string petfunc_extname;
	public int func_type;
	public int func_level;

	public int func_value_1;
	public int func_value_2;
	public int func_value_3;

	public string petfunc_desc;


	public DRPetFuncData()
	{
	}

	public void Clear()
	{
		index = 0;
		petfunc_name = string.Empty;
		petfunc_extname = string.Empty;
		func_type = 0;
		func_level = 0;
		func_value_1 = 0;
		func_value_2 = 0;
		func_value_3 = 0;
		petfunc_desc = string.Empty;
	}
}
