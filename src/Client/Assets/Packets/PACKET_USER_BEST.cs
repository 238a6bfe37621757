/*
 * Holds best-score, friend-refusal and ranking records. The CopyTo methods copy field by field
 * into a target the caller supplies. The last-week ranking copy also builds a fresh array with a
 * new element for each entry, so the copy shares no ranking objects with the source.
 */
using System;
using System.Linq;

namespace Common.Packet
{
	[System.Serializable]
	public class CS_FRIENDS_REFUSE_INFO
	{
		public long	m_UserNo;
		public byte	m_IsTicketRefuse;
		
		public CS_FRIENDS_REFUSE_INFO()
		{
		}
		
		public void CopyTo(CS_FRIENDS_REFUSE_INFO Info)
		{
			Info.m_UserNo = m_UserNo;
			Info.m_IsTicketRefuse = m_IsTicketRefuse;
		}
	}

	[System.Serializable]
	public class CS_BEST_SCORE_INFO
	{
		public long	m_UserNo;
		public string	m_ServiceNo;
		public byte	m_DBNo;

		public int	m_Score;
		public int	m_Level;
		public int	m_Deep;
		public int	m_CharacterIndex;
		public int	m_PetIndex;
		public Int64	m_i64Rank;
		
		public CS_BEST_SCORE_INFO()
		{
		}
	}

	[System.Serializable]
	public class CS_RANKING_INFO
	{
		public long	m_UserNo;
		public int	m_RankNo;
		public int	m_Score;
		public int	m_Level;
		
		public CS_RANKING_INFO()
		{
		}
		
		public void CopyTo(CS_RANKING_INFO Info)
		{
			Info.m_UserNo = m_UserNo;
			Info.m_RankNo = m_RankNo;
			Info.m_Score = m_Score;
			Info.m_Level = m_Level;
		}
	}

	[System.Serializable]
	public class CS_RANKING_LAST_WEEK_INFO
	{
		public int	m_MyRankNo;
		public int      m_MyScore;
		public int      m_AttendFriendCount;
		public CS_RANKING_INFO[] m_RankingInfo;

		public CS_RANKING_LAST_WEEK_INFO()
		{
		}
		
		/// <summary>
		/// If the source array is null, the target's array is left as it was rather than cleared.
		/// Otherwise each source element is dereferenced, so none may be null. Count() here is the
		/// LINQ extension and equals the array length.
		/// </summary>
		public void CopyTo(CS_RANKING_LAST_WEEK_INFO Info)
		{
			Info.m_MyRankNo = m_MyRankNo;
			Info.m_MyScore = m_MyScore;
			Info.m_AttendFriendCount = m_AttendFriendCount;

			if (m_RankingInfo != null)
			{
				Info.m_RankingInfo = new CS_RANKING_INFO[m_RankingInfo.Count()];
				for (int i = 0; i < m_RankingInfo.Count(); i++)
				{
					Info.m_RankingInfo[i] = new CS_RANKING_INFO();
					m_RankingInfo[i].CopyTo(Info.m_RankingInfo[i]);
				}
			}
		}
	}
}
