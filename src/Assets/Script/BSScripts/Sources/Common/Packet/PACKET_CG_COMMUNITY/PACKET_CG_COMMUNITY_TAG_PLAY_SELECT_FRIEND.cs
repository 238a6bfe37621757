/*
 * Selects a friend for tag play. The request (index 25) carries the friend's number; the response
 * (index 26) has no payload beyond Result.
 */
using System;

namespace Common.Packet
{
/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_COMMUNITY_TAG_PLAY_SELECT_FRIEND_SYN  ---  Game→Community　タッグプレイのフレンド選択リクエスト
//
    [Serializable]
    public class PACKET_CG_COMMUNITY_TAG_PLAY_SELECT_FRIEND_SYN : PACKET_CG_COMMUNITY_SYN
    {
        public  PACKET_CG_COMMUNITY_TAG_PLAY_SELECT_FRIEND_SYN(){ m_PacketIndex =  25; }

        /// <summary>
        /// Uses the same long field name and type as the friend-detail request's m_FriendNo.
        /// </summary>
        public long m_FriendNo;	// 選んだフレンンドのNO
    };

/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_COMMUNITY_TAG_PLAY_SELECT_FRIEND_ACK  ---  Community→Game　タッグプレイのフレンド選択結果
//
    [Serializable]
    public class PACKET_CG_COMMUNITY_TAG_PLAY_SELECT_FRIEND_ACK : PACKET_CG_COMMUNITY_ACK
    {
        public  PACKET_CG_COMMUNITY_TAG_PLAY_SELECT_FRIEND_ACK(){ m_PacketIndex =  26; }
    };
}
