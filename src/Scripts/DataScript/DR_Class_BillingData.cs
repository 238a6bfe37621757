/// <summary>
/// Plain record for one billing table row, holding two cash prices as floats alongside integer
/// amounts and string identifiers. The constructor leaves every field at its language default, so
/// the strings are null rather than empty. Clear resets all nineteen fields to 0, 0.0f or an empty
/// string, so one instance can be reused for another row.
/// </summary>
public class DRBillingData
{
    public int index;
    public int SpotBilling_index;
    public string name;
    public string productID;
    public int Show_product_List;
    public float cash_price1;
    public float cash_price2;
    public int giftpoint;
    public string os_type;
    public string used_type;
    public int DrillStone;
    public int RelicPoint;
    public int Gold;
    public int DrillTicket;
    public int func_v1;
    public int func_v2;
    public string iconRSc;
    public string item_desc;
    public string Adbrix_Name;


    public DRBillingData()
	{
	}

	public void Clear()
	{
        index = 0;
        SpotBilling_index = 0;
        name = string.Empty;
        productID = string.Empty;
        Show_product_List = 0;
        cash_price1 = 0.0f;
        cash_price2 = 0.0f;
        giftpoint = 0;
        os_type = string.Empty;
        used_type = string.Empty;
        DrillStone = 0;
        RelicPoint = 0;
        Gold = 0;
        DrillTicket = 0;
        func_v1 = 0;
        func_v2 = 0;
        iconRSc = string.Empty;
        item_desc = string.Empty;
        Adbrix_Name = string.Empty;
	}
}
