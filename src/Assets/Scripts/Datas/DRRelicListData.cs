/*
 * Data row for one relic level: links to the next and maximum levels, rank, purchase type, upgrade
 * costs and ratio, identify ratio, two function ids, description and icon. Clear and Setup both
 * cover all fifteen fields.
 */
using UnityEngine;

public class DRRelicListData {

	//유물리스트데이터시트
	public int Index;
    public int next_index;//다음레벨
    public int maxlv_index;//최대레벨
	public string Name;
	public int Level;
	public DRDefine.RankGrade Rank;
	public DRDefine.Purchase PurchaseType;
    public int upgrade_drprice; //승급하는체크비용
	public int upgrade_goldprice;//승급하는체크비용
	public int upgrade_ratio; //승급하는체크비율
	public int IdentifyRatio;
	public int FunctionID1;
	public int FunctionID2;
	public string Description;
	public string relic_iconRSC;

	public DRRelicListData()
	{
		
	}
	
	public void Clear()
	{
		// Index resets to -1, while the other fields go to zero, empty or Error, so a cleared row
		// does not share index 0 with a real one.
		Index = -1;
        next_index = 0;
        maxlv_index = 0;
		Name = string.Empty;
		Level = 0;
		Rank = DRDefine.RankGrade.Error;
		PurchaseType = DRDefine.Purchase.Error;
		IdentifyRatio = 0;
        upgrade_drprice = 0;
		upgrade_goldprice = 0;
        upgrade_ratio = 0;
		FunctionID1 = 0;
		FunctionID2 = 0;
		Description = string.Empty;
        relic_iconRSC = string.Empty;
	}
	
	/// <summary>
	/// Copies all fifteen fields, with the three upgrade fields last; ListItem must not be null,
	/// and the result is always true.
	/// </summary>
	public bool Setup( DRRelicListData ListItem )
	{
		Index = ListItem.Index;
		next_index = ListItem.next_index;
		maxlv_index = ListItem.maxlv_index;
		Name = ListItem.Name;
		Level = ListItem.Level;
		Rank = ListItem.Rank;
		PurchaseType = ListItem.PurchaseType;
		IdentifyRatio = ListItem.IdentifyRatio;
		FunctionID1 = ListItem.FunctionID1;
		FunctionID2 = ListItem.FunctionID2;
		Description = ListItem.Description;
        relic_iconRSC = ListItem.relic_iconRSC;
        upgrade_goldprice = ListItem.upgrade_goldprice;
        upgrade_drprice = ListItem.upgrade_drprice;
        upgrade_ratio = ListItem.upgrade_ratio;

		return true;
	}
}
