/*
 * Sends a drill ticket to another user. The request (index 21) carries the recipient's user
 * number. The response (index 22) returns updated points, a cool-time record and the remaining
 * send count.
 */
using System;

namespace Common.Packet
{
/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_COMMUNITY_SEND_DRILL_TICKET_SYN  ---  Game→Community　ドゥリルチケット送信要求
//
    [Serializable]
    public class PACKET_CG_COMMUNITY_SEND_DRILL_TICKET_SYN : PACKET_CG_COMMUNITY_SYN
    {
        public  PACKET_CG_COMMUNITY_SEND_DRILL_TICKET_SYN() { m_PacketIndex =  21; }

        /// <summary>
        /// Separate from the inherited m_UserNo, which holds the requester's own number. Filling
        /// the wrong one of the two changes who receives the ticket.
        /// </summary>
        public long  m_ToUserNo; 	// 送信先UserNo
    };

/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_COMMUNITY_SEND_DRILL_TICKET_ACK  ---  Community→Game　ドゥリルチケット送信結果
//
    [Serializable]
    public class PACKET_CG_COMMUNITY_SEND_DRILL_TICKET_ACK : PACKET_CG_COMMUNITY_ACK
    {
        public PACKET_CG_COMMUNITY_SEND_DRILL_TICKET_ACK() { m_PacketIndex = 22; }

        public CS_MEMBER_INFO m_MemberInfo; 	// ゲーム内所有ポイント情報
        public CS_SEND_HELMET_COOLTIME_INFO m_CoolTimeInfo; 	// タイム情報
        public int m_RemainCount; 	// 残り送信可能回数

    };
}
