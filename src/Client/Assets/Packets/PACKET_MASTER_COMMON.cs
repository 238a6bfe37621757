/*
 * Defines master-common request and reply packets. Each abstract SYN or ACK base sets Category to
 * MASTER_COMMON in its constructor. Base constructors run first, so each concrete packet's
 * constructor then stamps m_PacketIndex with its own enum value cast to byte. Replies add a result
 * code through the Result property.
 */
using System;

namespace Common.Packet
{
	[System.Serializable]
	public abstract class PACKET_MASTER_COMMON_SYN : PACKET_BASE
	{
		public PACKET_MASTER_COMMON_SYN()
		{
			Category = ePACKET_CATEGORY.MASTER_COMMON;
		}
	}

	[System.Serializable]
	public abstract class PACKET_MASTER_COMMON_ACK : PACKET_BASE
	{
		/// <summary>
		/// Kept private, so readers and writers go through the Result property.
		/// </summary>
		eGameResult m_Result;

		public PACKET_MASTER_COMMON_ACK()
		{
			Category = ePACKET_CATEGORY.MASTER_COMMON;
		}

		public eGameResult Result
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
	public class PACKET_MASTER_COMMON_REGISTER_SYN : PACKET_MASTER_COMMON_SYN
	{
		public string	m_DeviceToken;

		public PACKET_MASTER_COMMON_REGISTER_SYN()
		{
			m_PacketIndex = (byte)ePACKET_MASTER_COMMON.MASTER_COMMON_REGISTER_SYN;
		}
	}

	[System.Serializable]
	public class PACKET_MASTER_COMMON_REGISTER_ACK : PACKET_MASTER_COMMON_ACK
	{
		public PACKET_MASTER_COMMON_REGISTER_ACK()
		{
			m_PacketIndex = (byte)ePACKET_MASTER_COMMON.MASTER_COMMON_REGISTER_ACK;
		}
	}

	[System.Serializable]
	public class PACKET_MASTER_COMMON_HEART_BEAT_SYN : PACKET_MASTER_COMMON_SYN
	{
		/// <summary>
		/// The heartbeat identifies its sender by platform, server type and server index.
		/// </summary>
		public eServicePlatform	 m_Platform;
		public eServerType	 m_ServerType;
		public int		m_iServerIndex;

		public PACKET_MASTER_COMMON_HEART_BEAT_SYN()
		{
			m_PacketIndex = (byte)ePACKET_MASTER_COMMON.MASTER_COMMON_HEART_BEAT_SYN;
		}
	}

	[System.Serializable]
	public class PACKET_MASTER_COMMON_HEART_BEAT_ACK : PACKET_MASTER_COMMON_ACK
	{
		public PACKET_MASTER_COMMON_HEART_BEAT_ACK()
		{
			m_PacketIndex = (byte)ePACKET_MASTER_COMMON.MASTER_COMMON_HEART_BEAT_ACK;
		}
	}
}
