/*
 * Fetches tag-play and helped history. The request (index 23) has no fields of its own; the
 * response (index 24) returns an array of history entries.
 */
using System;

namespace Common.Packet
{
/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_COMMUNITY_REQUEST_TAG_PLAY_HISTORY_SYN  ---  Game→Community　タッグプレイや助ける済みの履歴リクエスト
//
    [Serializable]
    public class PACKET_CG_COMMUNITY_REQUEST_TAG_PLAY_HISTORY_SYN : PACKET_CG_COMMUNITY_SYN
    {
        public  PACKET_CG_COMMUNITY_REQUEST_TAG_PLAY_HISTORY_SYN() { m_PacketIndex =  23; }

    };

/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_COMMUNITY_REQUEST_TAG_PLAY_HISTORY_ACK  ---  Community→Game　タッグプレイや助けたのフリエールリスト返事
//

    [Serializable]
    public class PACKET_CG_COMMUNITY_REQUEST_TAG_PLAY_HISTORY_ACK : PACKET_CG_COMMUNITY_ACK
    {
        public  PACKET_CG_COMMUNITY_REQUEST_TAG_PLAY_HISTORY_ACK(){ m_PacketIndex =  24; }
        /// <summary>
        /// The constructor does not allocate this array, so it is null until the responder assigns
        /// it.
        /// </summary>
        public CS_TAG_TEAM_HISTORY_INFO[] m_TagTeamHistoryInfo;
    };

}
