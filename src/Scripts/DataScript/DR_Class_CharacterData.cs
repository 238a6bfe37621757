/*
 * Holds one character table row and moves its stats onto the player. Setup copies every field from
 * another instance, Clear resets them to defaults, and Apply pushes the speed, HP and oxygen
 * values onto a DRPlayer, filling both current and maximum so the character starts full.
 */
using System;
using UnityEngine;

public class DRCharacterData
{
	/// <summary>
	/// Grades run from S at 10 down to D at 6, with 0 for an unset grade.
	/// </summary>
	public enum DRGrade
	{
		DRGRADE_UNKNOWN = 0,
		DRGRADE_S = 10,
		DRGRADE_A = 9,
		DRGRADE_B = 8,
		DRGRADE_C = 7,
		DRGRADE_D = 6,
	}

	public int Index;
	public string Name;
	public string ExtName;

	public int next_index;
	public int minLv_index;
	public int maxLv_index;

	public int Type;
	public int Level;
	public DRGrade grade;

	public int Unlock;
	public int dr_price;
	public int gold_price;
	public int upg_price;
	public int giftpoint;

	public int func_1;
	public int func_2;
	public int func_3;

	public int HP;
	public float Oxygen;
	public float mining_speed;

	public string model_prefab;
	public string upg_desc1;
	public string upg_desc2;
	public string upg_desc3;
	public int held_type;		// 히든조건 // 0: 히든조건 없음
	public int held_minlv;		// 히든조건 발동 필요 최소레벨
	public int held_func;		// 히든함수..
	public int held_ratio;		// 히든조건 적용 확률
	public int Audio_link;
	public string desc;
	public string rankingunit_rsc;
	public bool bShow;			// 도감 보여줄껴? !
	public string ADBrixName;
	
	public DRCharacterData()
	{
	}

	/// <summary>
	/// Resets every field; bShow is the only one that defaults to true rather than zero, and grade
	/// returns to DRGRADE_UNKNOWN.
	/// </summary>
	public void Clear()
	{
		Index = 0;
		Name = string.Empty;
		next_index = 0;
		maxLv_index = 0;
		minLv_index = 0;
		ExtName = string.Empty;	
		Type = 0;
		Level = 0;
		grade = DRGrade.DRGRADE_UNKNOWN;
		Unlock = 0;
		dr_price = 0;
		gold_price = 0;
		upg_price = 0;
		giftpoint = 0;
		func_1 = 0;
		func_2 = 0;
		func_3 = 0;
		HP = 0;
		Oxygen = 0.0f;
		mining_speed = 0.0f;
		model_prefab = string.Empty;
		upg_desc1 = string.Empty;
		upg_desc2 = string.Empty;
		upg_desc3 = string.Empty;
		Audio_link = 0;
		desc = string.Empty;
		rankingunit_rsc = string.Empty;
		bShow = true;
		ADBrixName = string.Empty;

		held_func = 0;
		held_ratio = 0;
		held_type = 0;
		held_minlv = 0;
	}

    /// <summary>
    /// Copies each field of charInfo into this instance, so charInfo must not be null; the string
    /// fields then share the same immutable string objects. Always returns true.
    /// </summary>
    public bool Setup(DRCharacterData charInfo)
    {
		//데이타 셋업
		this.Index = charInfo.Index;
		this.Name = charInfo.Name;
		this.next_index = charInfo.next_index;
		this.maxLv_index = charInfo.maxLv_index;
		this.minLv_index = charInfo.minLv_index;
		this.ExtName = charInfo.ExtName;
		this.Type = charInfo.Type;
		this.Level = charInfo.Level;
		this.grade = charInfo.grade;
		this.Unlock = charInfo.Unlock;
		this.dr_price = charInfo.dr_price;
		this.gold_price = charInfo.gold_price;
		this.upg_price = charInfo.upg_price;
		this.giftpoint = charInfo.giftpoint;
		this.func_1 = charInfo.func_1;
		this.func_2 = charInfo.func_2;
		this.func_3 = charInfo.func_3;
		this.HP = charInfo.HP;
		this.Oxygen = charInfo.Oxygen;
		this.mining_speed = charInfo.mining_speed;
		this.model_prefab = charInfo.model_prefab;
		this.upg_desc1 = charInfo.upg_desc1;
		this.upg_desc2 = charInfo.upg_desc2;
		this.upg_desc3 = charInfo.upg_desc3;
		this.Audio_link = charInfo.Audio_link;
		this.desc = charInfo.desc;
		this.rankingunit_rsc = charInfo.rankingunit_rsc;
		this.bShow = charInfo.bShow;
		this.ADBrixName = charInfo.ADBrixName;
		this.held_func = charInfo.held_func;
		this.held_ratio = charInfo.held_ratio;
		this.held_type = charInfo.held_type;
		this.held_minlv = charInfo.held_minlv;
        
        return true;
    }

	/// <summary>
	/// Current and maximum HP and oxygen receive the same value, so HP 120 gives 120 of 120. This
	/// instance is not changed, and the method always returns true.
	/// </summary>
	public bool Apply(DRPlayer player)
	{
		// 캐릭터 적용 시킬 부분..
		player.SetSpeedValue(mining_speed);

		player.SetHP(HP);
		player.SetMaxHP(HP);
		player.SetOxygen(Oxygen);
		player.SetMaxOxygen(Oxygen);

		return true;
	}
}
