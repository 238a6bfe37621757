/*
 * Abstract user-packet bases: requests carry a user number and auth serial with Category set to
 * CG_USER, while replies set no category and carry a result.
 */
namespace Common.Packet
{
	[System.Serializable]
	public abstract class PACKET_CG_USER_SYN : PACKET_BASE
	{
		public long m_UserNo;
		public int m_AuthSerial;

		public PACKET_CG_USER_SYN()
		{
			Category = ePACKET_CATEGORY.CG_USER;
		}
	}

	[System.Serializable]
	public abstract class PACKET_CG_USER_ACK : PACKET_BASE
	{
		eUserResult m_Result;

		protected PACKET_CG_USER_ACK()
		{
		}

		public eUserResult Result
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
}
