/*
 * Request and response for loading the in-game friend list. The request uses index 7 and adds no
 * fields; the response uses index 8 and returns an array of best-score entries.
 */
using System;

namespace Common.Packet
{
    /////////////////////////////////////////////////////////////////////////////////////////
    //
    // PACKET_CG_COMMUNITY_FRIENDS_LIST_LOAD_SYN  ---  Game→Community　ゲーム内フレンドリストの取得リクエスト
    //
    [Serializable]
    public class PACKET_CG_COMMUNITY_FRIENDS_LIST_LOAD_SYN : PACKET_CG_COMMUNITY_SYN
    {
        public PACKET_CG_COMMUNITY_FRIENDS_LIST_LOAD_SYN() { m_PacketIndex = 7; }
    };

    /////////////////////////////////////////////////////////////////////////////////////////
    //
    // PACKET_CG_COMMUNITY_FRIENDS_LIST_LOAD_ACK  ---  Community→Game　ゲーム内フレンドリストの取得
    //
    [Serializable]
    public class PACKET_CG_COMMUNITY_FRIENDS_LIST_LOAD_ACK : PACKET_CG_COMMUNITY_ACK
    {
        public PACKET_CG_COMMUNITY_FRIENDS_LIST_LOAD_ACK() { m_PacketIndex = 8; }

        /// <summary>
        /// The constructor does not allocate this array, so it stays null until the responder fills
        /// it. Readers should handle null as well as an empty array.
        /// </summary>
        public CS_BEST_SCORE_INFO[] m_MemberInfo; 	// ゲーム内フレンドリスト情報
    };
}
