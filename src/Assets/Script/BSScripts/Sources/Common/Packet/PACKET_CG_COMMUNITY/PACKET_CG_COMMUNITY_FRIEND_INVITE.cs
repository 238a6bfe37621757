/*
 * Friend invitation. The request (index 1) names the invited friend by service number, and the
 * response (index 2) returns three counters.
 */
using System;

namespace Common.Packet
{
/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_COMMUNITY_FRIEND_INVITE_SYN  --- Game→Community　フレンド招待処理
//                                           （※EZWebの友達リストの選択でのフロー）
//
    [Serializable]
    public class PACKET_CG_COMMUNITY_FRIEND_INVITE_SYN : PACKET_CG_COMMUNITY_SYN
    {
        public  PACKET_CG_COMMUNITY_FRIEND_INVITE_SYN() { m_PacketIndex =  1; }

        /// <summary>
        /// Held as a string. Null and empty values both pass through construction without any
        /// check.
        /// </summary>
        public   string m_FriendServiceNo; // Au serviceNo    ☆ ジェイルブレイクでの STR->String に合わせてchar から string に変更
    };

/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_COMMUNITY_FRIEND_INVITE_ACK  --- Community→Game　フレンド招待処理結果
//
    [Serializable]
    public class PACKET_CG_COMMUNITY_FRIEND_INVITE_ACK : PACKET_CG_COMMUNITY_ACK
    {
        public  PACKET_CG_COMMUNITY_FRIEND_INVITE_ACK(){ m_PacketIndex =  2; }

        /// <summary>
        /// m_DrillTicket, m_GiftPoint and m_Gold are plain ints with no range limits here. Each is
        /// 0 unless the responder sets it.
        /// </summary>
        public int m_DrillTicket;
        public int m_GiftPoint;
        public int m_Gold;
    };
}
