/// <summary>
/// Plain record for one skill function row with a level and three float values; Clear resets all
/// nine fields to zero or an empty string.
/// </summary>
public class DRSkillFuncData
{

	public int index;
	public string skill_name;
	public int held_type;
	public string func_extname;
	public int func_level;

	public float func_value1;
	public float func_value2;
	public float func_value3;

	public string desc;


	public DRSkillFuncData()
	{
	}

	public void Clear()
	{
		index = 0;
		skill_name = string.Empty;
		held_type = 0;
		func_extname = string.Empty;
		func_level = 0;
		func_value1 = 0;
		func_value2 = 0;
		func_value3 = 0;
		desc = string.Empty;
	}
}
