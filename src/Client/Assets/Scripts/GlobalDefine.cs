namespace Common
{
	public class GlobalDefine
	{
		public const int		SCProtocolVersion = 3;
		
		public const int		SCEquipSlotCount = 7;
		
		/// <summary>
		/// Negative, so adding it to a ticket count lowers the count by one.
		/// </summary>
		public const int		SCDrillTicketDecreaseCountForGame = -1;
		
		public const int		SCMaxRankCount = 8000;
		
		public const int		SCRankingGiftPointWeight = 3;		// 랭킹 순위에 따른 선물 포인트
		public const int		SCOverCountGiftPointWeight = 2;		// 초과 횟수에 따른 선물 포인트
		/// <summary>
		/// Evaluated at compile time as 10 * 60000 = 600000.
		/// </summary>
		public const int		SCHeartbeatPeriod = 10 * 60000;
		public const int		SCRankingCountPerPage = 50;
		
		public const int		SCLastPlayerMaxCount = 50;		// Polling 방식을 위해서 이전 Player의 기록을 남긴는 급수
		
		public const int		SCDailyQuestMaxCount = 4;
	}
}
