/*
 * Asks whether a friend, given by service number, has already been invited. The request uses index
 * 31 and the response uses index 32.
 */
using System;

namespace Common.Packet
{
/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_COMMUNITY_FRIEND_INVITE_CHECK_SYN ---  Game→Community フレンド招待済みかのチェックリクエスト（※アイテム購入時に招待済みかどうかを確認）
//
    [Serializable]
    public class PACKET_CG_COMMUNITY_FRIEND_INVITE_CHECK_SYN : PACKET_CG_COMMUNITY_SYN
    {
        public  PACKET_CG_COMMUNITY_FRIEND_INVITE_CHECK_SYN() { m_PacketIndex =  31; }

        public   string m_FriendServiceNo; // Au serviceNo    ☆ ジェイルブレイクでの STR->String に合わせてchar から string に変更
    };

    [Serializable]
    public class PACKET_CG_COMMUNITY_FRIEND_INVITE_CHECK_ACK : PACKET_CG_COMMUNITY_ACK
    {
        public  PACKET_CG_COMMUNITY_FRIEND_INVITE_CHECK_ACK(){ m_PacketIndex =  32; }

        /// <summary>
        /// A single byte, so any failure code it carries must fit in 0 to 255. An unset response
        /// sends 0.
        /// </summary>
        public byte m_FailedNo;
    };
}
