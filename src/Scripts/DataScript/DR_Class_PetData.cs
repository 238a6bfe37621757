/// <summary>
/// Holds one pet table row, with a DRGrade enum that runs from S at 10 down to F at 4 and uses 0
/// for unknown. A constructed instance leaves its strings null until Clear resets every field to
/// zero, an empty string or DRGRADE_UNKNOWN. Setup copies each field from another instance, so
/// petInfo must not be null, and always returns true. Apply returns true without changing the
/// player, whereas the character record's Apply sets speed, HP and oxygen.
/// </summary>
public class DRPetData
{
	public enum DRGrade
	{
		DRGRADE_UNKNOWN = 0,
		DRGRADE_S = 10,
		DRGRADE_A = 9,
		DRGRADE_B = 8,
		DRGRADE_C = 7,
		DRGRADE_D = 6,
		DRGRADE_E = 5,
		DRGRADE_F = 4,
	}

	public int index;
	public int pet_index;
	public int next_index;
	public int maxlv_index;

	public string name;
	public string extname;
	public DRGrade grade;
	public int level;
	public string pet_model_prefab;

	public int req_level;
	public int req_achiev;
	public int upg_goldprice;
	public int upg_cashprice;
	public int pet_func1;
	public int pet_func2;
	public int pet_porb;

	public string upg_desc1;
	public string upg_desc2;
	public string pet_desc;

	public int held_type;		// 히든조건 // 0: 히든조건 없음
	public int held_minlv;		// 히든조건 발동 필요 최소레벨
	public int held_func;		// 히든함수..
	public int held_ratio;		// 히든조건 적용 확률
	
	public int Audio_link;
	public string icon_rsc;
	public string rankingunit_rsc;
	public int show_book;
	public string ADBrixName;

	public DRPetData()
	{
	}

	public void Clear()
	{
		index = 0;
		pet_index = 0;
		maxlv_index = 0;
		next_index = 0;
		name = string.Empty;
		extname = string.Empty;
		grade = DRGrade.DRGRADE_UNKNOWN;
		level = 0;
		pet_model_prefab = string.Empty;
		req_level = 0;
		req_achiev = 0;
		upg_goldprice = 0;
		upg_cashprice = 0;
		pet_func1 = 0;
		pet_func2 = 0;
		pet_porb = 0;
		upg_desc1 = string.Empty;
		upg_desc2 = string.Empty;
		pet_desc = string.Empty;
		Audio_link = 0;
		icon_rsc = string.Empty;
		rankingunit_rsc = string.Empty;
		show_book = 0;
		ADBrixName = string.Empty;

		held_func = 0;
		held_ratio = 0;
		held_type = 0;
		held_minlv = 0;
	}

	public bool Setup(DRPetData petInfo)
	{
		//데이타 셋업
		this.index = petInfo.index;
		this.pet_index = petInfo.pet_index;
		this.name = petInfo.name;
		this.next_index = petInfo.next_index;
		this.maxlv_index = petInfo.maxlv_index;
		this.extname = petInfo.extname;
		this.grade = petInfo.grade;
		this.level = petInfo.level;
		this.pet_model_prefab = petInfo.pet_model_prefab;
		this.req_level = petInfo.req_level;
		this.req_achiev = petInfo.req_achiev;
		this.upg_goldprice = petInfo.upg_goldprice;
		this.upg_cashprice = petInfo.upg_cashprice;
		this.pet_func1 = petInfo.pet_func1;
		this.pet_func2 = petInfo.pet_func2;
		this.pet_porb = petInfo.pet_porb;
		this.upg_desc1 = petInfo.upg_desc1;
		this.upg_desc2 = petInfo.upg_desc2;
		this.pet_desc = petInfo.pet_desc;
		this.Audio_link = petInfo.Audio_link;
		this.icon_rsc = petInfo.icon_rsc;
		this.rankingunit_rsc = petInfo.rankingunit_rsc;
		this.show_book = petInfo.show_book;
		this.ADBrixName = petInfo.ADBrixName;
		this.held_func = petInfo.held_func;
		this.held_ratio = petInfo.held_ratio;
		this.held_type = petInfo.held_type;
		this.held_minlv = petInfo.held_minlv;

		return true;
	}

	public bool Apply(DRPlayer player)
	{
		return true;
	}
}
