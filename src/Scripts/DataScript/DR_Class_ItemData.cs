/// <summary>
/// Plain record for one item table row, with one enum for its get type and one for its used type.
/// DRITEM_GETTYPE_SHOP and DRITEM_USEDTYPE_DIRECT share value 0 with SHOP_DIRECT and GET, so
/// comparisons cannot tell each pair apart. Clear resets numbers to zero and strings to empty, but
/// sets gettype to DRITEM_GETTYPE_GAME and usedtype to DRITEM_USEDTYPE_USED rather than their zero
/// values.
/// </summary>
public class DRItemData
{
	public enum DRItemGetType
	{
		DRITEM_GETTYPE_SHOP_DIRECT = 0,
		DRITEM_GETTYPE_SHOP_GAMBLE = 1,
		DRITEM_GETTYPE_GAME = 2,
		DRITEM_GETTYPE_OTHER = 3,
		DRITEM_GETTYPE_GEFFECT = 4,
		DRITEM_GETTYPE_SHOP = DRITEM_GETTYPE_SHOP_DIRECT,
	}

	public enum DRItemUsedType
	{
		DRITEM_USEDTYPE_GET = 0,
		DRITEM_USEDTYPE_USED = 1,
		DRITEM_USEDTYPE_BUFFACT = 2,
		DRITEM_USEDTYPE_BUFFPSV = 3,
		DRITEM_USEDTYPE_DIRECT = DRITEM_USEDTYPE_GET,
	}

	public int index;
	public string item_name;
	public string item_extname;
	public DRItemGetType gettype;
	public DRItemUsedType usedtype;
	public int stack;
	public int goods_type;
	public int cash_price;
	public int ds_price;
	public int gold_price;
	public int ticket_price;
	public int giftpoint;
	public string item_func;
	public float item_func_v1;
	public float item_func_v2;
	public float item_func_v3;
	public string item_iconRSC;
	public string item_desc;

	public DRItemData()
	{
	}

	public void Clear()
	{
		index = 0;
		item_name = string.Empty;
		item_extname = string.Empty;
		gettype = DRItemGetType.DRITEM_GETTYPE_GAME;
		usedtype = DRItemUsedType.DRITEM_USEDTYPE_USED;
		stack = 0;
		goods_type = 0;
		cash_price = 0;
		ds_price = 0;
		gold_price = 0;
		ticket_price = 0;
		giftpoint = 0;
		item_func = string.Empty;
		item_func_v1 = 0.0f;
		item_func_v2 = 0.0f;
		item_func_v3 = 0.0f;
		item_iconRSC = string.Empty;
		item_desc = string.Empty;
	}
}
