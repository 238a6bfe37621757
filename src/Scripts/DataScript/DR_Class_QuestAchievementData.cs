/// <summary>
/// Plain record for one achievement quest row; the names, reward type name, icon and description
/// are strings and every other field is an integer. A new instance leaves its strings null, and
/// Clear resets all seventeen fields to zero or an empty string.
/// </summary>
public class DRQuestAchievementData
{
	public int index;
	public string name;
	public string extname;

	public int quest_kindType;
	public int Group_index;
	public int End_index;
	public int Quest_lv;
	public int Quest_completeType;

	public int Func_Type_V1;
	public int Func_Type_V2;
	public int Func_Count;

	public string Reward_TypeName;
	public int Reward_Type;
	public int Func_v1;
	public int Func_v2;
	public string iconRSC;
	public string Quest_desc;


	public DRQuestAchievementData()
	{
	}

	public void Clear()
	{
		index = 0;
		name = string.Empty;
		extname = string.Empty;
		quest_kindType = 0;
		Group_index = 0;
		End_index = 0;
		Quest_lv = 0;
		Quest_completeType = 0;
		Func_Type_V1 = 0;
		Func_Type_V2 = 0;
		Func_Count = 0;
		Reward_TypeName = string.Empty;
		Reward_Type = 0;
		Func_v1 = 0;
		Func_v2 = 0;
		iconRSC = string.Empty;
		Quest_desc = string.Empty;
	}
}
