/*
 * Abstract request and response bases for the CG_BILLING category. As in the other categories, the
 * base constructors set Category and the concrete constructors set m_PacketIndex.
 */
using System;

namespace Common.Packet
{
    [Serializable]
    public abstract class PACKET_CG_BILLING_SYN : PACKET_BASE
    {
        public PACKET_CG_BILLING_SYN() { Category = ePACKET_CATEGORY.CG_BILLING; }

        public long m_UserNo;
        public int m_AuthSerial;
    }


    [Serializable]
    public abstract class PACKET_CG_BILLING_ACK : PACKET_BASE
    {
        public PACKET_CG_BILLING_ACK() { Category = ePACKET_CATEGORY.CG_BILLING; }

        eGameResult m_Result;

        public eGameResult Result { get { return m_Result; } set { m_Result = value; } }

        /// <summary>
        /// Unlike the community and game bases, these constants are literal numbers. Each one
        /// equals the m_PacketIndex set by the matching ACK constructor (2, 4, 12, 14, 16), so
        /// changing one side means changing the other.
        /// </summary>
        public const byte PKT_CG_BILLING_BUY_ITEM_GOOGLE_ACK = 2;
        public const byte PKT_CG_BILLING_BUY_AND_SEND_ITEM_GOOGLE_ACK = 4;
        public const byte PKT_CG_BILLING_BUY_ITEM_IOS_ACK = 12;
        public const byte PKT_CG_BILLING_BUY_AND_SEND_ITEM_IOS_ACK = 14;
        public const byte PKT_CG_BILLING_SPOT_VIEW_COMPLETE_ACK = 16;
    }


    /////////////////////////////////////////////////////////////////////////////////////////
    //
    // 凡例
    //   ○ SYN：リクエスト時に利用。※ 便宜上「SYN」と名称。
    //   ○ ACK：レスポンス時に利用。※ 便宜上「ACK」と名称。
}
