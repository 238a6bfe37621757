/*
 * Fetches invitation data. The request (index 3) adds no fields; the response (index 4) returns
 * one summary for today plus a list of per-invite entries.
 */
using System;

namespace Common.Packet
{
/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_COMMUNITY_REQUEST_FRIEND_INVITE_INFO_SYN ---  Game→Community　フレンド招待情報と本日の招待数の取得リクエスト
//
    [Serializable]
    public class PACKET_CG_COMMUNITY_REQUEST_FRIEND_INVITE_INFO_SYN : PACKET_CG_COMMUNITY_SYN
    {
        public  PACKET_CG_COMMUNITY_REQUEST_FRIEND_INVITE_INFO_SYN() { m_PacketIndex =  3; }
    };


/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_COMMUNITY_REQUEST_FRIEND_INVITE_INFO_ACK ---  Community→Game　フレンド招待情報と本日の招待数の取得
//
    [Serializable]
    public class PACKET_CG_COMMUNITY_REQUEST_FRIEND_INVITE_INFO_ACK : PACKET_CG_COMMUNITY_ACK
    {
        public  PACKET_CG_COMMUNITY_REQUEST_FRIEND_INVITE_INFO_ACK() { m_PacketIndex =  4; }

        public    CS_TODAY_INVITE_INFO  m_TodayInviteInfo;

        /// <summary>
        /// The constructor does not allocate this array, so until the responder assigns it the
        /// field is null rather than an empty array.
        /// </summary>
        public    CS_INVITE_INFO[]  m_InviteListInfo;
    };

}
