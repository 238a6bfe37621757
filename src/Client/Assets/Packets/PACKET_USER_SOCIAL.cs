/*
 * Defines social records: an invite, a friend entry and other-member entries. Each has a CopyTo
 * that overwrites a target the caller supplies, field by field.
 */
using System;

namespace Common.Packet
{
	[System.Serializable]
	public class CS_INVITE_INFO
	{
		public string	m_FriendServiceNo;
		public DateTime	m_InviteTime;
		
		public CS_INVITE_INFO()
		{
		}
		
		public void CopyTo(CS_INVITE_INFO Info)
		{
			Info.m_FriendServiceNo = m_FriendServiceNo;
			Info.m_InviteTime = m_InviteTime;
		}
	}

	[System.Serializable]
	public class CS_MEMBER_FRIENDS_INFO
	{
	    public string	m_ServiceNo;
		public long	m_UserNo;
		/// <summary>
		/// New instances start with DB number 1 rather than 0; CopyTo overwrites it with the source
		/// value.
		/// </summary>
		public byte	m_DBNo = 1;
		public byte	m_IsTicketRefuse;
		
		public CS_MEMBER_FRIENDS_INFO()
		{
		}
		
		public void CopyTo(CS_MEMBER_FRIENDS_INFO Info)
		{
			Info.m_ServiceNo = m_ServiceNo;
			Info.m_UserNo = m_UserNo;
			Info.m_DBNo = m_DBNo;
			Info.m_IsTicketRefuse = m_IsTicketRefuse;
		}
	}

	[System.Serializable]
	public class CS_OTHER_MEMBER_INFO
	{
		public string	m_ServiceNo;
		public long	m_UserNo;
		public byte	m_DBNo = 1;
		
		public CS_OTHER_MEMBER_INFO()
		{
		}
		
		public void CopyTo(CS_OTHER_MEMBER_INFO Info)
		{
			Info.m_ServiceNo = m_ServiceNo;
			Info.m_UserNo = m_UserNo;
			Info.m_DBNo = m_DBNo;
		}
	}

	[System.Serializable]
	public class CS_OTHER_MEMBER_DETAIL_INFO : CS_OTHER_MEMBER_INFO
	{
		public string	m_NickName;
		public string	m_ImageURL;

		public CS_OTHER_MEMBER_DETAIL_INFO() : base()
		{
		}
		
		/// <summary>
		/// This is an overload, not an override. It copies the base fields through base.CopyTo and
		/// then the name and image link. A call through a reference typed as CS_OTHER_MEMBER_INFO
		/// picks the base version and skips those two fields.
		/// </summary>
		public void CopyTo(CS_OTHER_MEMBER_DETAIL_INFO Info)
		{
			base.CopyTo(Info);
			Info.m_NickName = m_NickName;
			Info.m_ImageURL = m_ImageURL;
		}
	}
}
