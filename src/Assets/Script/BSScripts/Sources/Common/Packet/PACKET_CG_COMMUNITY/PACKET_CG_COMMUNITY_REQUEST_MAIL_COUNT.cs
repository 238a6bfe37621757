/*
 * Asks for the caller's mail count. The request (index 11) adds no fields; the response (index 12)
 * returns the count in m_iCount.
 */
using System;

namespace Common.Packet
{
    /////////////////////////////////////////////////////////////////////////////////////////
    //
    // PACKET_CG_COMMUNITY_REQUEST_MAIL_COUNT_SYN   ---　Game→Community メール数リクエスト
    [Serializable]
    public class PACKET_CG_COMMUNITY_REQUEST_MAIL_COUNT_SYN : PACKET_CG_COMMUNITY_SYN
    {
        public PACKET_CG_COMMUNITY_REQUEST_MAIL_COUNT_SYN() { m_PacketIndex = 11; }
    };

    /////////////////////////////////////////////////////////////////////////////////////////
    //
    // PACKET_CG_COMMUNITY_REQUEST_MAIL_COUNT_ACK   ---　Community→Game メール受信数返答
    //

    [Serializable]
    public class PACKET_CG_COMMUNITY_REQUEST_MAIL_COUNT_ACK : PACKET_CG_COMMUNITY_ACK
    {
        public PACKET_CG_COMMUNITY_REQUEST_MAIL_COUNT_ACK() { m_PacketIndex = 12; }

        /// <summary>
        /// An unset value is 0, which looks the same as an empty mailbox unless Result is checked.
        /// </summary>
        public int m_iCount;
    };
}
