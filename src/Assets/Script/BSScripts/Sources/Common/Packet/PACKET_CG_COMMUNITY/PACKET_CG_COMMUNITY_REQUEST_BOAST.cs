/*
 * Requests the boast reward. The request (index 29) carries only the inherited user fields; the
 * response (index 30) returns gift points and a remaining count.
 */
using System;

namespace Common.Packet
{
/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_COMMUNITY_REQUEST_BOAST_REWARD_SYN  ---  Game→Community　自慢するの報酬の要求
//
    [Serializable]
    public class PACKET_CG_COMMUNITY_REQUEST_BOAST_REWARD_SYN : PACKET_CG_COMMUNITY_SYN
    {
        public  PACKET_CG_COMMUNITY_REQUEST_BOAST_REWARD_SYN() { m_PacketIndex =  29; }

    };

/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_COMMUNITY_REQUEST_BOAST_REWARD_ACK  ---  Community→Game　自慢するの報酬の要求
//
    [Serializable]
    public class PACKET_CG_COMMUNITY_REQUEST_BOAST_REWARD_ACK : PACKET_CG_COMMUNITY_ACK
    {
        public  PACKET_CG_COMMUNITY_REQUEST_BOAST_REWARD_ACK() { m_PacketIndex =  30; }

        public int m_iGiftPoint;		// フリエール報酬　ポイント
        /// <summary>
        /// An unset response sends 0 here, the same value as having no claims left, so Result is
        /// what separates a failed reply.
        /// </summary>
        public int m_RemainCount;	// 自慢数 報酬受け取りの残数
    };
}
