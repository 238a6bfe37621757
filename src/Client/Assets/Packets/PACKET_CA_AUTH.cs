/*
 * Acknowledgement packets for the CA_AUTH category: the abstract base sets the category and holds
 * the result, and the server-info reply adds a URL under packet index 4.
 */
namespace Common.Packet
{
	[System.Serializable]
	public abstract class PACKET_CA_AUTH_ACK : PACKET_BASE
	{
		eAuthResult m_Result;

		public PACKET_CA_AUTH_ACK()
		{
			Category = ePACKET_CATEGORY.CA_AUTH;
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
	public class PACKET_CA_AUTH_REQUEST_GAME_SERVER_INFO_ACK : PACKET_CA_AUTH_ACK
	{
		public string	m_sURL;

		public PACKET_CA_AUTH_REQUEST_GAME_SERVER_INFO_ACK()
		{
			m_PacketIndex = 4;
		}
	}
}
