/*
 * Fetches details for one chosen friend. The request (index 27) carries the friend's number, and
 * the response (index 28) returns three relic values.
 */
using System;

namespace Common.Packet
{
/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_COMMUNITY_REQUEST_FRIENDS_DETAIL_INFO_SYN  ---  Game→Community　フレンド情報の取得
//
    [Serializable]
    public class PACKET_CG_COMMUNITY_REQUEST_FRIENDS_DETAIL_INFO_SYN : PACKET_CG_COMMUNITY_SYN
    {
        public  PACKET_CG_COMMUNITY_REQUEST_FRIENDS_DETAIL_INFO_SYN() { m_PacketIndex =  27; }


        /// <summary>
        /// A long, the same width as the inherited m_UserNo.
        /// </summary>
        public long m_FriendNo;	// 選んだフレンンドのNO
    };

/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_COMMUNITY_REQUEST_FRIENDS_DETAIL_INFO_ACK  ---  Community→Game　フレンド情報の取得
//
    [Serializable]
    public class PACKET_CG_COMMUNITY_REQUEST_FRIENDS_DETAIL_INFO_ACK : PACKET_CG_COMMUNITY_ACK
    {
        public  PACKET_CG_COMMUNITY_REQUEST_FRIENDS_DETAIL_INFO_ACK() { m_PacketIndex =  28; }

        /// <summary>
        /// The relics are three separate ints, not an array, so a response always carries exactly
        /// three. Any slot the responder leaves unassigned is sent as 0.
        /// </summary>
        public int m_iRelic1;
        public int m_iRelic2;
        public int m_iRelic3;
    };
}
