/*
 * Claims a friend-invitation reward. The request (index 5) sends a 16-bit invite count, and the
 * response (index 6) returns a reward type and an amount.
 */
using System;

namespace Common.Packet
{
    /////////////////////////////////////////////////////////////////////////////////////////
    //
    // FRIEND_INVITE_EVENT_REWARD  --- Game→Community　フレンド招待報酬取得処理
    //
    [Serializable]
    public class PACKET_CG_COMMUNITY_FRIEND_INVITE_EVENT_REWARD_SYN : PACKET_CG_COMMUNITY_SYN
    {
        public PACKET_CG_COMMUNITY_FRIEND_INVITE_EVENT_REWARD_SYN() { m_PacketIndex = 5; }

        /// <summary>
        /// Int16 limits the count to the range -32768 to 32767.
        /// </summary>
        public Int16 m_InviteCount;       // 招待報酬条件
    };

    [Serializable]
    public class PACKET_CG_COMMUNITY_FRIEND_INVITE_EVENT_REWARD_ACK : PACKET_CG_COMMUNITY_ACK
    {
        public PACKET_CG_COMMUNITY_FRIEND_INVITE_EVENT_REWARD_ACK() { m_PacketIndex = 6; }

        /// <summary>
        /// Starts as RewardType_Max instead of the enum's zero value. An ACK whose reward is never
        /// assigned therefore still reports RewardType_Max.
        /// </summary>
        public eRewardType  m_RewardType    = eRewardType.RewardType_Max;   // No
        public int          m_iValue;       // Value
    };
}
