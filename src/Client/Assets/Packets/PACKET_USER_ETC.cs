/*
 * Defines plain serializable records for mail, products, events, notices, user options, tag-team
 * history, weeks, spot billing, quests and experience. Each CopyTo writes every field of this
 * object into a target the caller supplies, overwriting it. Value fields and DateTime values are
 * copied, strings share the same immutable instance, and nested objects are copied into instances
 * owned by the target. The caller owns the target, which must be non-null.
 */
using System;
using System.Linq;

namespace Common.Packet
{
	/// <summary>
	/// Attachment payload of a mail: currency amounts, item indices with their max and exceed-gold
	/// values, booster counts and a coupon. CopyTo copies every field.
	/// </summary>
	[System.Serializable]
	public class CS_MAIL_ATTACH_INFO
	{
		public int	m_iDrillstone;
		public int	m_iDrillticket;
		public int	m_iGold;
		public int	m_iGiftPoint;
		public int	m_iRelicPoint;
		public int	m_iCharacterIndex;
		public int  	m_iCharacterMaxIndex;
		public int  	m_iCharacterExceedGold;
		public int  	m_iPetIndex;
		public int	m_iPetMaxIndex;
		public int	m_iPetExceedGold;
		public int	m_iRelicIndex;
		public int	m_iRelicMaxIndex;
		public int	m_iRelicExceedGold;
		public int	m_iBoosterIndex;
		public int	m_iBoosterCount;
		public int	m_iBoosterMaxCount;
		public string 	m_sCouponNo;
		public int	m_iOCouponCount;
		
		public CS_MAIL_ATTACH_INFO()
		{
		}
		
		/// <summary>
		/// Assigns every attachment field one to one. The coupon string is shared, which does no
		/// harm because strings are immutable.
		/// </summary>
		public void CopyTo(CS_MAIL_ATTACH_INFO Info)
		{
			Info.m_iDrillstone = m_iDrillstone;
			Info.m_iDrillticket = m_iDrillticket;
			Info.m_iGold = m_iGold;
			Info.m_iGiftPoint = m_iGiftPoint;
			Info.m_iRelicPoint = m_iRelicPoint;
			Info.m_iCharacterIndex = m_iCharacterIndex;
			Info.m_iCharacterMaxIndex = m_iCharacterMaxIndex;
			Info.m_iCharacterExceedGold = m_iCharacterExceedGold;
			Info.m_iPetIndex = m_iPetIndex;
			Info.m_iPetMaxIndex = m_iPetMaxIndex;
			Info.m_iPetExceedGold = m_iPetExceedGold;
			Info.m_iRelicIndex = m_iRelicIndex;
			Info.m_iRelicMaxIndex = m_iRelicMaxIndex;
			Info.m_iRelicExceedGold = m_iRelicExceedGold;
			Info.m_iBoosterIndex = m_iBoosterIndex;
			Info.m_iBoosterCount = m_iBoosterCount;
			Info.m_iBoosterMaxCount = m_iBoosterMaxCount;
			Info.m_sCouponNo = m_sCouponNo;
			Info.m_iOCouponCount = m_iOCouponCount;
		}
	}

	[System.Serializable]
	public class CS_MAIL_INFO
	{
		public long  	m_MessageNo;
		/// <summary>
		/// Initialised to eMailType_Max rather than left at the enum default; CopyTo carries over
		/// whatever value is set.
		/// </summary>
		public eMailType m_MessageType = eMailType.eMailType_Max;
		public DateTime	m_ExpiredTime;
		
		public int 	m_iReasonNo;
		public long  	m_FromUserNo;
		
		public byte	m_IsRead;
		public int	m_ContentsIndex;
		public int	m_EventNo;
		
		public CS_MAIL_ATTACH_INFO m_AttachInfo;
		
		public string	m_sTitle;
		public string	m_sFooter;
		public string	m_sContent;
		public string	m_sURL;

		public CS_MAIL_INFO()
		{
		}
		
		/// <summary>
		/// Reuses the target's attachment object when one exists and creates one otherwise. It then
		/// fills that object from this object's m_AttachInfo, which therefore must be set. The
		/// other fields are plain assignments.
		/// </summary>
		public void CopyTo(CS_MAIL_INFO Info)
		{
			Info.m_MessageNo = m_MessageNo;
			Info.m_MessageType = m_MessageType;
			Info.m_ExpiredTime = m_ExpiredTime;
			Info.m_iReasonNo = m_iReasonNo;
			Info.m_FromUserNo = m_FromUserNo;
			Info.m_IsRead = m_IsRead;
			Info.m_ContentsIndex = m_ContentsIndex;
			Info.m_EventNo = m_EventNo;
			if (Info.m_AttachInfo == null)
				Info.m_AttachInfo = new CS_MAIL_ATTACH_INFO();
			m_AttachInfo.CopyTo(Info.m_AttachInfo);
			Info.m_sTitle = m_sTitle;
			Info.m_sFooter = m_sFooter;
			Info.m_sContent = m_sContent;
			Info.m_sURL = m_sURL;
		}
	}

	[System.Serializable]
	public class CS_GET_PRODUCT_INFO
	{
		public int	m_iIndex;
		public int	m_iCount;
		
		public CS_GET_PRODUCT_INFO()
		{
		}
		
		public void CopyTo(CS_GET_PRODUCT_INFO Info)
		{
			Info.m_iIndex = m_iIndex;
			Info.m_iCount = m_iCount;
		}
	}

	/// <summary>
	/// Describes a timed event with start, end and expiry times, display text, an image link and a
	/// float rate; CopyTo copies all thirteen fields.
	/// </summary>
	[System.Serializable]
	public class CS_GAME_EVENT_INFO
	{
		public int		m_iEventNo;
		public byte		m_bIsActive;
		
		public byte		m_EventType;
		public int		m_iDuplicateType;
		public byte		m_bMailSendType;
		
		public DateTime		m_StartTime;
		public DateTime		m_EndTime;
		public DateTime		m_ExpireTime;
		
		public string		m_Title;
		public string		m_Content;
		public string		m_Footer;
		public string		m_ImgURL;
		public float		m_fExpGoldRate;
		
		public CS_GAME_EVENT_INFO()
		{
		}
		
		public void CopyTo(CS_GAME_EVENT_INFO Info)
		{
			Info.m_iEventNo = m_iEventNo;
			Info.m_bIsActive = m_bIsActive;
			Info.m_EventType = m_EventType;
			Info.m_iDuplicateType = m_iDuplicateType;
			Info.m_bMailSendType = m_bMailSendType;
			Info.m_StartTime = m_StartTime;
			Info.m_EndTime = m_EndTime;
			Info.m_ExpireTime = m_ExpireTime;
			Info.m_Title = m_Title;
			Info.m_Content = m_Content;
			Info.m_Footer = m_Footer;
			Info.m_ImgURL = m_ImgURL;
			Info.m_fExpGoldRate = m_fExpGoldRate;
		}
	}

	/// <summary>
	/// Notice counterpart of the event record, with the same time window and display fields plus a
	/// post type and an integer day count kept next to m_ExpireTime. CopyTo copies all twelve
	/// fields.
	/// </summary>
	[System.Serializable]
	public class CS_GAME_NOTICE_INFO
	{
	    public int		m_iNoticeNo;
	    public byte		m_bIsActive;
	    public byte		m_bMainPostType;
	    public byte		m_bMailSendType;
	    public DateTime	m_StartTime;
	    public DateTime	m_EndTime;
	    public DateTime	m_ExpireTime;

	    public string	m_Title;
	    public string	m_Content;
	    public string	m_Footer;
	    public string	m_ImgURL;
		public int		m_ExpireDay;
	    
		public CS_GAME_NOTICE_INFO()
		{
		}
		
		public void CopyTo(CS_GAME_NOTICE_INFO Info)
		{
			Info.m_iNoticeNo = m_iNoticeNo;
			Info.m_bIsActive = m_bIsActive;
			Info.m_bMainPostType = m_bMainPostType;
			Info.m_bMailSendType = m_bMailSendType;
			Info.m_StartTime = m_StartTime;
			Info.m_EndTime = m_EndTime;
			Info.m_ExpireTime = m_ExpireTime;
			Info.m_Title = m_Title;
			Info.m_Content = m_Content;
			Info.m_Footer = m_Footer;
			Info.m_ImgURL = m_ImgURL;
			Info.m_ExpireDay = m_ExpireDay;
		}
	}

	/// <summary>
	/// Pairs a notice number with an expiry time; CopyTo copies both.
	/// </summary>
	[System.Serializable]
	public class CS_NOTICE_NOT_VIEW_LIST_INFO
	{
		public int	m_iNoticeNo;
		public DateTime	m_ExpireTime;
		
		public CS_NOTICE_NOT_VIEW_LIST_INFO()
		{
		}
		
		public void CopyTo(CS_NOTICE_NOT_VIEW_LIST_INFO Info)
		{
			Info.m_iNoticeNo = m_iNoticeNo;
			Info.m_ExpireTime = m_ExpireTime;
		}
	}

	/// <summary>
	/// Five on/off settings stored as bytes rather than bool; CopyTo copies the raw byte values
	/// without normalising them.
	/// </summary>
	[System.Serializable]
	public class CS_USER_OPTION_INFO
	{
		public byte	m_bIsOnBGM;
		public byte	m_bIsOnEffectSound;
		public byte	m_bIsOnVibration;
		public byte	m_bIsOnMirrorOfButton;
		public byte	m_bIsOnPushAlarm;

		public CS_USER_OPTION_INFO()
		{
		}
		
		public void CopyTo(CS_USER_OPTION_INFO Info)
		{
			Info.m_bIsOnBGM = m_bIsOnBGM;
			Info.m_bIsOnEffectSound = m_bIsOnEffectSound;
			Info.m_bIsOnVibration = m_bIsOnVibration;
			Info.m_bIsOnMirrorOfButton = m_bIsOnMirrorOfButton;
			Info.m_bIsOnPushAlarm = m_bIsOnPushAlarm;
		}
	}

	/// <summary>
	/// Records a friend's user number with an expiry time.
	/// </summary>
	[System.Serializable]
	public class CS_TAG_TEAM_HISTORY_INFO
	{
		public long	m_FriendUserNo;
		public DateTime	m_ExpiredTime;
		
		public CS_TAG_TEAM_HISTORY_INFO()
		{
		}
		
		public void CopyTo(CS_TAG_TEAM_HISTORY_INFO Info)
		{
			Info.m_FriendUserNo = m_FriendUserNo;
			Info.m_ExpiredTime = m_ExpiredTime;
		}
	}

	/// <summary>
	/// Week number with its start and end times.
	/// </summary>
	[System.Serializable]
	public class CS_WEEK_BASE_INFO
	{
		public int	m_WeekNo;
		public DateTime	m_StartTime;
		public DateTime	m_EndTime;

		public CS_WEEK_BASE_INFO()
		{
		}
		
		public void CopyTo(CS_WEEK_BASE_INFO Info)
		{
			Info.m_WeekNo = m_WeekNo;
			Info.m_StartTime = m_StartTime;
			Info.m_EndTime = m_EndTime;
		}
	}

	/// <summary>
	/// Group index paired with a cooldown timestamp.
	/// </summary>
	[System.Serializable]
	public class CS_SPOT_BILLING_INFO
	{
		public int	m_GroupIndex;
		public DateTime	m_CoolTime;
		
		public CS_SPOT_BILLING_INFO()
		{
		}
		
		public void CopyTo(CS_SPOT_BILLING_INFO Info)
		{
			Info.m_GroupIndex = m_GroupIndex;
			Info.m_CoolTime = m_CoolTime;
		}
	}

	/// <summary>
	/// Progress of one quest: index, current count and completion byte.
	/// </summary>
	[System.Serializable]
	public class CS_QUEST_INFO
	{
		public int  	m_iQuestIndex;
		public int	m_iCurCount;
		public byte	m_bIsComplete;

		public CS_QUEST_INFO()
		{
		}
		
		public void CopyTo(CS_QUEST_INFO Info)
		{
			Info.m_iQuestIndex = m_iQuestIndex;
			Info.m_iCurCount = m_iCurCount;
			Info.m_bIsComplete = m_bIsComplete;
		}
	}

	/// <summary>
	/// Quest progress like CS_QUEST_INFO, plus the slot it occupies.
	/// </summary>
	[System.Serializable]
	public class CS_QUEST_DAILY_INFO
	{
	    public byte	m_bySlotNo;			//  Slot 번호 0 ~ 3
		public int	m_iQuestIndex;
		public int	m_iCurCount;
		public byte	m_bIsComplete;

		public CS_QUEST_DAILY_INFO()
		{
		}
		
		public void CopyTo(CS_QUEST_DAILY_INFO Info)
		{
			Info.m_bySlotNo = m_bySlotNo;
			Info.m_iQuestIndex = m_iQuestIndex;
			Info.m_iCurCount = m_iCurCount;
			Info.m_bIsComplete = m_bIsComplete;
		}
	}

	/// <summary>
	/// Groups the daily quest slots with the time they were accepted.
	/// </summary>
	[System.Serializable]
	public class CS_QUEST_DAILY_TOTAL_INFO
	{
		public DateTime  	m_QuestAcceptTime;
		public CS_QUEST_DAILY_INFO[] m_QuestDailyInfo;

		public CS_QUEST_DAILY_TOTAL_INFO()
		{
		}
		
		/// <summary>
		/// When the source array is non-null, the target gets a new array of the same length, and
		/// null source entries become fresh default objects instead of staying null. For example, a
		/// four-entry source with entry 2 null yields four target objects, and the third is all
		/// zero. A null source array leaves the target's array untouched.
		/// </summary>
		public void CopyTo(CS_QUEST_DAILY_TOTAL_INFO Info)
		{
			Info.m_QuestAcceptTime = m_QuestAcceptTime;

			if (m_QuestDailyInfo != null)
			{
				Info.m_QuestDailyInfo = new CS_QUEST_DAILY_INFO[m_QuestDailyInfo.Count()];
				for (int i = 0; i < m_QuestDailyInfo.Count(); i++)
				{
					Info.m_QuestDailyInfo[i] = new CS_QUEST_DAILY_INFO();
					if (m_QuestDailyInfo[i] != null)
					{
						m_QuestDailyInfo[i].CopyTo(Info.m_QuestDailyInfo[i]);
					}
				}
			}
		}
	}

	/// <summary>
	/// Quest progress like CS_QUEST_INFO, with its own start and end times.
	/// </summary>
	[System.Serializable]
	public class CS_QUEST_EVENT_INFO
	{
		public int  	m_iQuestIndex;
		public int	m_iCurCount;
		public byte	m_bIsComplete;
	    public DateTime	m_QuestStartTime;
	    public DateTime	m_QuestEndTime;

		public CS_QUEST_EVENT_INFO()
		{
		}
		
		public void CopyTo(CS_QUEST_EVENT_INFO Info)
		{
			Info.m_iQuestIndex = m_iQuestIndex;
			Info.m_iCurCount = m_iCurCount;
			Info.m_bIsComplete = m_bIsComplete;
			Info.m_QuestStartTime = m_QuestStartTime;
			Info.m_QuestEndTime = m_QuestEndTime;
		}
	}

	/// <summary>
	/// These three indices are stored as short, unlike the int indices elsewhere in this file, so
	/// their values are limited to -32768..32767.
	/// </summary>
	[System.Serializable]
	public class CS_EXPERIENCE_BASE_INFO
	{
		public short	m_CharacterIndex1;
		public short	m_CharacterIndex2;
		public short	m_PetIndex;

		public CS_EXPERIENCE_BASE_INFO()
		{
		}
		
		public void CopyTo(CS_EXPERIENCE_BASE_INFO Info)
		{
			Info.m_CharacterIndex1 = m_CharacterIndex1;
			Info.m_CharacterIndex2 = m_CharacterIndex2;
			Info.m_PetIndex = m_PetIndex;
		}
	}
}
