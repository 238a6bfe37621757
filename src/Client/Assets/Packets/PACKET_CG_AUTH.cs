/*
 * Serializable auth packets for the CG_AUTH category, in request (SYN) and reply (ACK) families.
 * Each abstract base constructor sets Category, and base constructors run first, so each concrete
 * constructor only sets m_PacketIndex. The pairs use 1/2 for login, 3/4 for logout, 5/6 for
 * withdraw and 251/252 for dev login. Every request inherits m_UserNo and m_AuthSerial from the
 * SYN base, and every reply carries an eAuthResult through Result.
 */
namespace Common.Packet
{
	[System.Serializable]
	public abstract class PACKET_CG_AUTH_SYN : PACKET_BASE
	{
		/// <summary>
		/// Every request type carries these, including logout and withdraw, which add no fields of
		/// their own.
		/// </summary>
		public long m_UserNo;
		public int m_AuthSerial;

		public PACKET_CG_AUTH_SYN()
		{
			Category = ePACKET_CATEGORY.CG_AUTH;
		}
	}

	[System.Serializable]
	public abstract class PACKET_CG_AUTH_ACK : PACKET_BASE
	{
		eAuthResult m_Result;

		public PACKET_CG_AUTH_ACK()
		{
			Category = ePACKET_CATEGORY.CG_AUTH;
		}

		public eAuthResult Result
		{
			get
			{
				return m_Result;
			}

			set
			{
				m_Result = value;
			}
		}
	}

	[System.Serializable]
	public class PACKET_CG_AUTH_LOGIN_SYN : PACKET_CG_AUTH_SYN
	{
		public eOSType	m_OSType;
		public string	m_ServiceNo;
		public string	m_Token;
		public int		m_MajorVersion;
		public int		m_MinorVersion;
		public string	m_DeviceToken;
		public int		m_ProtocolVersion;
		public string	m_ImageURL;
		public string	m_NickName;

		public PACKET_CG_AUTH_LOGIN_SYN()
		{
			m_PacketIndex = 1;
		}
	}

	[System.Serializable]
	public class PACKET_CG_AUTH_LOGIN_ACK : PACKET_CG_AUTH_ACK
	{
		/// <summary>
		/// The login reply bundles member, item, equipment, max score, quest, helmet cooldown, user
		/// option and spot billing info together with the auth key and user number.
		/// </summary>
		public int		m_iAuthKey;
		public long		m_UserNo;
		public byte		m_IsTicketRefuse;
		public CS_MEMBER_INFO	m_MemberInfo;
		public CS_MEMBER_ITEM_INFO	m_MemberItemInfo;
		public CS_ITEM_EQUIP_INFO	m_ItemEquipInfo;
		public CS_MAX_SCORE_INFO	m_MaxScoreInfo;
		public CS_QUEST_TODAY_INFO	m_QuestInfo;
		public CS_SEND_HELMET_COOLTIME_INFO[]	m_CoolTimeList;
		public CS_USER_OPTION_INFO	m_UserOptionInfo;
		public byte		m_IsPlayedTutorial;
		public int		m_iDrillTicketRemainCount;
		public int		m_iBoastRemainCount;
		public byte		m_bReviewReward;
		public CS_SPOT_BILLING_INFO[]	m_SpotBillingInfo;

		public PACKET_CG_AUTH_LOGIN_ACK()
		{
			m_PacketIndex = 2;
		}
	}

	[System.Serializable]
	public class PACKET_CG_AUTH_LOGOUT_SYN : PACKET_CG_AUTH_SYN
	{
		public PACKET_CG_AUTH_LOGOUT_SYN()
		{
			m_PacketIndex = 3;
		}
	}

	[System.Serializable]
	public class PACKET_CG_AUTH_LOGOUT_ACK : PACKET_CG_AUTH_ACK
	{
		public PACKET_CG_AUTH_LOGOUT_ACK()
		{
			// Uses the same index as PACKET_CA_AUTH_REQUEST_GAME_SERVER_INFO_ACK; the two differ
			// only in Category.
			m_PacketIndex = 4;
		}
	}

	[System.Serializable]
	public class PACKET_CG_AUTH_WITHDRAW_SYN : PACKET_CG_AUTH_SYN
	{
		public PACKET_CG_AUTH_WITHDRAW_SYN()
		{
			m_PacketIndex = 5;
		}
	}

	[System.Serializable]
	public class PACKET_CG_AUTH_WITHDRAW_ACK : PACKET_CG_AUTH_ACK
	{
		public PACKET_CG_AUTH_WITHDRAW_ACK()
		{
			m_PacketIndex = 6;
		}
	}

	[System.Serializable]
	public class PACKET_CG_AUTH_LOGIN_DEV_SYN : PACKET_CG_AUTH_SYN
	{
		public eOSType	m_OSType;

		public PACKET_CG_AUTH_LOGIN_DEV_SYN()
		{
			m_PacketIndex = 251;
		}
	}

	[System.Serializable]
	public class PACKET_CG_AUTH_LOGIN_DEV_ACK : PACKET_CG_AUTH_ACK
	{
		public int		m_iAuthKey;
		public long		m_UserNo;
		public CS_MEMBER_ITEM_INFO	m_MemberItemInfo;
		public CS_ITEM_EQUIP_INFO	m_ItemEquipInfo;
		public byte		m_bIsNewAccount;

		public PACKET_CG_AUTH_LOGIN_DEV_ACK()
		{
			m_PacketIndex = 252;
		}
	}
}
