/*
 * Loads the in-game friend ranking. The request (index 9) has no fields of its own; the response
 * (index 10) returns the caller's own score separately from the friends' scores.
 */
using System;

namespace Common.Packet
{
/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_COMMUNITY_REQUEST_FRIENDS_RANKING_SYN  ---  Game→Community　ゲーム内ランキングの取得リクエスト
//
    [Serializable]
    public class PACKET_CG_COMMUNITY_REQUEST_FRIENDS_RANKING_SYN : PACKET_CG_COMMUNITY_SYN
    {
        public  PACKET_CG_COMMUNITY_REQUEST_FRIENDS_RANKING_SYN(){ m_PacketIndex =  9; }

    };

/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_COMMUNITY_REQUEST_FRIENDS_RANKING_ACK  ---  Community→Game　ゲーム内ランキングの取得
//

    [Serializable]
    public class PACKET_CG_COMMUNITY_REQUEST_FRIENDS_RANKING_ACK : PACKET_CG_COMMUNITY_ACK
    {
        public  PACKET_CG_COMMUNITY_REQUEST_FRIENDS_RANKING_ACK(){ m_PacketIndex =  10; }

        /// <summary>
        /// A single entry that is not part of m_FriendsScore. Code that wants to show the caller
        /// ranked among friends has to merge the two itself.
        /// </summary>
        public CS_BEST_SCORE_INFO m_MyScore;
        public CS_BEST_SCORE_INFO[] m_FriendsScore; // ゲーム内ランキング情報
    };

}
