/*
 * Deletes one mail. The request (index 17) names it by m_MessageNo, and the response (index 18)
 * returns a mail count.
 */
using System;

namespace Common.Packet
{
/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_COMMUNITY_REQUEST_MAIL_DELETE_SYN  ---  Game→Community　メール削除の要求
//
    [Serializable]
    public class PACKET_CG_COMMUNITY_REQUEST_MAIL_DELETE_SYN : PACKET_CG_COMMUNITY_SYN
    {
        public  PACKET_CG_COMMUNITY_REQUEST_MAIL_DELETE_SYN() { m_PacketIndex =  17; }

        public long m_MessageNo; 	// メールのインデックス
    };

/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_COMMUNITY_REQUEST_MAIL_DELETE_ACK  ---  Community→Game　メール削除受取レスポンス
//
    [Serializable]
    public class PACKET_CG_COMMUNITY_REQUEST_MAIL_DELETE_ACK : PACKET_CG_COMMUNITY_ACK
    {
        public PACKET_CG_COMMUNITY_REQUEST_MAIL_DELETE_ACK() { m_PacketIndex = 18; }

        /// <summary>
        /// The count comes back in the delete reply itself. A value of 0 means either an empty
        /// mailbox or an unset field.
        /// </summary>
        public int m_iMailCount; 	// メール数
    };
}
