public class DRDefine
{
	// 유물 등급 (테이블의 Rank 1~5)
	public enum RankGrade
	{
		Error = 0,
		Rank_S,
		Rank_A,
		Rank_B,
		Rank_C,
		Rank_D
	}

	// 유물 구매 방식 (테이블의 Purchase E/C/G)
	public enum Purchase
	{
		Error = 0,
		None,
		Exp,
		Character,
		Gold
	}

	// 유물 감정 결과 (테이블의 Get_Type)
	public enum RelicType
	{
		Error = 0,
		Noting,
		Relic,
		Gold,
		Item,
		SummonPet
	}

	// 유물 기능 (테이블의 func_name_ext)
	public enum RelicFuncType
	{
		Error = 0,
		AddCharacterExp,
		AddCharacterGold,
		AddMoveSpeed,
		AddNitroTime,
		AddComboTime,
		ActDodge,
		AddMngSpeed,
		AddOxygen,
		AddHP,
		AddGiftPoint,
		AddFeverTime,
		AddDeclOxygen,
		AddDecDrillMis,
		AddSpawnRegen,
		AddFvMoveSpd,
		AddReduceDmgNPC,
		AddOxyRecover,
		AddReduceDmg
	}
}
