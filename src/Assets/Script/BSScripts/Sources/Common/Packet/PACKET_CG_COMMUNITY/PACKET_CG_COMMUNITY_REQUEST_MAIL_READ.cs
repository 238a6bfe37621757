/*
 * Marks one mail as read. The request (index 19) names the mail by m_MessageNo; the response
 * (index 20) carries only the inherited Result.
 */
using System;

namespace Common.Packet
{
/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_COMMUNITY_REQUEST_MAIL_READ_SYN  ---  Game→Community　メール既読の要求
//
    [Serializable]
    public class PACKET_CG_COMMUNITY_REQUEST_MAIL_READ_SYN : PACKET_CG_COMMUNITY_SYN
    {
        public  PACKET_CG_COMMUNITY_REQUEST_MAIL_READ_SYN() { m_PacketIndex =  19; }

        public long m_MessageNo; 	// メールのインデックス
    };

/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_COMMUNITY_REQUEST_MAIL_READ_ACK  ---  Community→Game　メール受取レスポンス
//
    [Serializable]
    public class PACKET_CG_COMMUNITY_REQUEST_MAIL_READ_ACK : PACKET_CG_COMMUNITY_ACK
    {
        /// <summary>
        /// Has no payload of its own, so success or failure is read from Result.
        /// </summary>
        public  PACKET_CG_COMMUNITY_REQUEST_MAIL_READ_ACK(){ m_PacketIndex =  20; }
    };

}
