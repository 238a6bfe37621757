/*
 * Data row with a relic type, three integer values, an icon and a rank ratio. Clear resets all
 * eight fields, and Setup copies them from another row and returns true.
 */
using UnityEngine;

public class DRRelicRatio1 {

	//유물설정테이블데이터1
	public int Index;
    public string Name;
    public DRDefine.RelicType Type;
	public int func_v1;
	public int func_v2;
	public int func_v3;
	public string item_iconRSC;
    public int RankRatio;
 
    public DRRelicRatio1()
	{
		
	}
	
	public void Clear()
	{
		Index = 0;
        Name = string.Empty;
		Type = DRDefine.RelicType.Error;
		func_v1 = 0;
		func_v2 = 0;
		func_v3 = 0;
        item_iconRSC = string.Empty;
        RankRatio = 0;
	}
	
	/// <summary>
	/// Ratio1 must not be null; the result is always true.
	/// </summary>
	public bool Setup( DRRelicRatio1 Ratio1 )
	{
		Index = Ratio1.Index;
        Name = Ratio1.Name;
		Type = Ratio1.Type;
		func_v1 = Ratio1.func_v1;
		func_v2 = Ratio1.func_v2;
		func_v3 = Ratio1.func_v3;
        item_iconRSC = Ratio1.item_iconRSC;
        RankRatio = Ratio1.RankRatio;
		return true;
	}
}
