/*
 * Abstract packet root holding a category and a one-byte packet index; the properties simply read
 * and write the same public fields.
 */
namespace Common.Packet
{
    [System.Serializable]
	public abstract class PACKET_BASE
	{
		public ePACKET_CATEGORY m_Category;
		public byte		m_PacketIndex;
		
		protected PACKET_BASE()
		{
		}
		
		public ePACKET_CATEGORY Category
		{
			get
			{
				return m_Category;
			}
			
			set
			{
				m_Category = value;
			}
		}
		
		public byte PacketIndex
		{
			get
			{
				return m_PacketIndex;
			}
			
			set
			{
				m_PacketIndex = value;
			}
		}
	}
}
