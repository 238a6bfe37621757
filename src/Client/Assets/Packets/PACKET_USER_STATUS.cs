/*
 * Defines the user's status records: member totals, owned items, equipped items, best scores,
 * today's quest, per-friend send times and invites. Each CopyTo overwrites a target the caller
 * supplies. CS_MEMBER_ITEM_INFO also rebuilds its four item arrays with new element objects, so
 * the copy shares no CS_ITEM_INFO with the source.
 */
using System;
using System.Linq;

namespace Common.Packet
{
	[System.Serializable]
	public class CS_MEMBER_INFO
	{
		public string	m_sDeleteFlag;

		/// <summary>
		/// Level is a byte here (0 to 255), while CS_MAX_SCORE_INFO keeps it as int, so assigning
		/// between the two needs an explicit cast.
		/// </summary>
		public byte	m_UserLevel;
		public int	m_iUserExp;
		public int	m_iScore;
		public int	m_iGOLD;
		public int	m_iDrillStone;
		public int	m_iDrillTicket;
		public int	m_iHPLevel;
		public int	m_iOxyLevel;
		public int	m_iDrillLevel;
		public int	m_iInviteCount;
		public int	m_iGiftCount;
		public int	m_iGiftPoint;
		public int	m_iRelicPoint;
		public int	m_iBooster_Effect;

		public DateTime	m_LastDrillTicketTime;
		public DateTime	m_AttendanceTime;

		public CS_MEMBER_INFO()
		{
		}
		
		public void CopyTo(CS_MEMBER_INFO Info)
		{
			Info.m_sDeleteFlag = m_sDeleteFlag;
			Info.m_UserLevel = m_UserLevel;
			Info.m_iUserExp = m_iUserExp;
			Info.m_iScore = m_iScore;
			Info.m_iGOLD = m_iGOLD;
			Info.m_iDrillStone = m_iDrillStone;
			Info.m_iDrillTicket = m_iDrillTicket;
			Info.m_iHPLevel = m_iHPLevel;
			Info.m_iOxyLevel = m_iOxyLevel;
			Info.m_iDrillLevel = m_iDrillLevel;
			Info.m_iInviteCount = m_iInviteCount;
			Info.m_iGiftCount = m_iGiftCount;
			Info.m_iGiftPoint = m_iGiftPoint;
			Info.m_iRelicPoint = m_iRelicPoint;
			Info.m_iBooster_Effect = m_iBooster_Effect;
			Info.m_LastDrillTicketTime = m_LastDrillTicketTime;
			Info.m_AttendanceTime = m_AttendanceTime;
		}
	}

	[System.Serializable]
	public class CS_ITEM_INFO
	{
		public int  	m_iItemIndex;
		public int   	m_iQuantity;

		/// <summary>
		/// Quantity defaults to 1, so a record created without a count stands for a single item;
		/// CopyTo overwrites it with the source value.
		/// </summary>
		public CS_ITEM_INFO()
		{
			m_iQuantity = 1;
		}

		public void CopyTo(CS_ITEM_INFO Info)
		{
			Info.m_iItemIndex = m_iItemIndex;
			Info.m_iQuantity = m_iQuantity;
		}
	}

	[System.Serializable]
	public class CS_MEMBER_ITEM_INFO
	{
		public CS_ITEM_INFO[] m_CharItems;
		public CS_ITEM_INFO[] m_PetItems;
		public CS_ITEM_INFO[] m_RelicItems;
		public CS_ITEM_INFO[] m_BoosterItems;

		public CS_MEMBER_ITEM_INFO()
		{
		}
		
		/// <summary>
		/// Each of the four arrays is handled on its own. A null source array leaves the target's
		/// matching array unchanged rather than clearing it, and a non-null one is replaced by a
		/// new array of the same length. Source elements are dereferenced, so they must not be
		/// null. Example: a source with 2 pet items and null relics gives the target a fresh 2-item
		/// pet array, while its old relic array stays.
		/// </summary>
		public void CopyTo(CS_MEMBER_ITEM_INFO Info)
		{
			if (m_CharItems != null)
			{
				// Element objects are created before copying, so the target never holds the
				// source's instances.
				Info.m_CharItems = new CS_ITEM_INFO[m_CharItems.Count()];
				for (int i = 0; i < m_CharItems.Count(); i++)
				{
					Info.m_CharItems[i] = new CS_ITEM_INFO();
					m_CharItems[i].CopyTo(Info.m_CharItems[i]);
				}
			}
			if (m_PetItems != null)
			{
				Info.m_PetItems = new CS_ITEM_INFO[m_PetItems.Count()];
				for (int i = 0; i < m_PetItems.Count(); i++)
				{
					Info.m_PetItems[i] = new CS_ITEM_INFO();
					m_PetItems[i].CopyTo(Info.m_PetItems[i]);
				}
			}
			if (m_RelicItems != null)
			{
				Info.m_RelicItems = new CS_ITEM_INFO[m_RelicItems.Count()];
				for (int i = 0; i < m_RelicItems.Count(); i++)
				{
					Info.m_RelicItems[i] = new CS_ITEM_INFO();
					m_RelicItems[i].CopyTo(Info.m_RelicItems[i]);
				}
			}
			if (m_BoosterItems != null)
			{
				Info.m_BoosterItems = new CS_ITEM_INFO[m_BoosterItems.Count()];
				for (int i = 0; i < m_BoosterItems.Count(); i++)
				{
					Info.m_BoosterItems[i] = new CS_ITEM_INFO();
					m_BoosterItems[i].CopyTo(Info.m_BoosterItems[i]);
				}
			}
		}
	}
	
	/// <summary>
	/// One character slot, one pet slot, three relic slots and seven booster slots, plus two unlock
	/// flags for the second and third relic slots; CopyTo copies each slot by position.
	/// </summary>
	[System.Serializable]
	public class CS_ITEM_EQUIP_INFO
	{
	    public int   	m_iCharIndex;
	    public int   	m_iPetIndex;
	    public int   	m_iRelicIndex1;
	    public int   	m_iRelicIndex2;
	    public int   	m_iRelicIndex3;
	    public int   	m_iBoosterIndex1;
	    public int   	m_iBoosterIndex2;
	    public int   	m_iBoosterIndex3;
	    public int   	m_iBoosterIndex4;
	    public int   	m_iBoosterIndex5;
	    public int   	m_iBoosterIndex6;
	    public int   	m_iBoosterIndex7;
	    public byte  	m_bIsUnlockRelic2;
	    public byte		m_bIsUnlockRelic3;

		public CS_ITEM_EQUIP_INFO()
		{
		}

		public void CopyTo(CS_ITEM_EQUIP_INFO Info)
		{
			Info.m_iCharIndex = m_iCharIndex;
			Info.m_iPetIndex = m_iPetIndex;
			Info.m_iRelicIndex1 = m_iRelicIndex1;
			Info.m_iRelicIndex2 = m_iRelicIndex2;
			Info.m_iRelicIndex3 = m_iRelicIndex3;
			Info.m_iBoosterIndex1 = m_iBoosterIndex1;
			Info.m_iBoosterIndex2 = m_iBoosterIndex2;
			Info.m_iBoosterIndex3 = m_iBoosterIndex3;
			Info.m_iBoosterIndex4 = m_iBoosterIndex4;
			Info.m_iBoosterIndex5 = m_iBoosterIndex5;
			Info.m_iBoosterIndex6 = m_iBoosterIndex6;
			Info.m_iBoosterIndex7 = m_iBoosterIndex7;
			Info.m_bIsUnlockRelic2 = m_bIsUnlockRelic2;
			Info.m_bIsUnlockRelic3 = m_bIsUnlockRelic3;
		}
	}

	/// <summary>
	/// Best-run record; CopyTo copies all six fields.
	/// </summary>
	[System.Serializable]
	public class CS_MAX_SCORE_INFO
	{
		public int	m_UserLevel;
		public int  	m_iScore;
		public int  	m_iDepth;
		public int	m_iGold;
		public int  	m_iExp;
		public int	m_iOverCount;

		public CS_MAX_SCORE_INFO()
		{
		}
		
		public void CopyTo(CS_MAX_SCORE_INFO Info)
		{
			Info.m_UserLevel = m_UserLevel;
			Info.m_iScore = m_iScore;
			Info.m_iDepth = m_iDepth;
			Info.m_iGold = m_iGold;
			Info.m_iExp = m_iExp;
			Info.m_iOverCount = m_iOverCount;
		}
	}

	[System.Serializable]
	public class CS_QUEST_TODAY_INFO
	{
		/// <summary>
		/// The date this quest record belongs to, copied together with the quest number and flag.
		/// </summary>
		public DateTime	m_TodayDate;

		public int  	m_iQuestNo;				// -1 : 미션 완료로 보상 받음, 0 : 기본 상태 
		public string	m_sClearFlag;
	
		public CS_QUEST_TODAY_INFO()
		{
		}

		public void CopyTo(CS_QUEST_TODAY_INFO Info)
		{
			Info.m_TodayDate = m_TodayDate;
			Info.m_iQuestNo = m_iQuestNo;
			Info.m_sClearFlag = m_sClearFlag;
		}
	}

	/// <summary>
	/// Per-friend timestamp of the last send, copied as a DateTime value.
	/// </summary>
	[System.Serializable]
	public class CS_SEND_HELMET_COOLTIME_INFO
	{
		public long	m_FriendUserNo;
		public DateTime	m_LastSendTime;

		public CS_SEND_HELMET_COOLTIME_INFO()
		{
		}
		
		public void CopyTo(CS_SEND_HELMET_COOLTIME_INFO Info)
		{
			Info.m_FriendUserNo = m_FriendUserNo;
			Info.m_LastSendTime = m_LastSendTime;
		}
	}

	/// <summary>
	/// Today's invite count and gift point total; CopyTo copies both.
	/// </summary>
	[System.Serializable]
	public class CS_TODAY_INVITE_INFO
	{
		public int	m_InviteCount;
		public int	m_GiftPoint;

		public CS_TODAY_INVITE_INFO()
		{
		}
		
		public void CopyTo(CS_TODAY_INVITE_INFO Info)
		{
			Info.m_InviteCount = m_InviteCount;
			Info.m_GiftPoint = m_GiftPoint;
		}
	}
}
