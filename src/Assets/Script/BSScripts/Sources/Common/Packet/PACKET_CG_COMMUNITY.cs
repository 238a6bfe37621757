/*
 * Defines the abstract request (SYN) and response (ACK) bases for the CG_COMMUNITY packet
 * category. Each base constructor sets Category. C# runs base constructors before derived ones, so
 * a concrete community packet's own constructor only has to set m_PacketIndex. Requests carry
 * m_UserNo and m_AuthSerial, and responses carry an eGameResult through Result. The ACK base also
 * exposes the eCG_COMMUNITY response members as byte constants.
 */
using System;

namespace Common.Packet
{
/////////////////////////////////////////////////////////////////////////////////////////
//
// README ( テンプレート )
//
// ・パケット番号の設定は、カテゴリー別(CG_DUMMY、CG_LOGIN、CG_GAME)に、1から始まる数字を設定
// 

/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_COMMUNITY  ---  コミュニティサーバ関連パケット定義
//
    [Serializable]
    public abstract class PACKET_CG_COMMUNITY_SYN : PACKET_BASE
    {
        /// <summary>
        /// Runs after PACKET_BASE's constructor and before the derived one, so every community
        /// request already has Category set to CG_COMMUNITY when its own constructor body starts.
        /// </summary>
        public PACKET_CG_COMMUNITY_SYN() { Category = ePACKET_CATEGORY.CG_COMMUNITY; }

        /// <summary>
        /// No code in these classes assigns m_UserNo or m_AuthSerial. A request sent without
        /// setting them carries 0 for both, the default for long and int.
        /// </summary>
        public long m_UserNo;
        public int m_AuthSerial;
    }


    /// <summary>
    /// Every concrete community response derives from this class. Because it is abstract, it is
    /// never instantiated on its own.
    /// </summary>
    [Serializable]
    public abstract class PACKET_CG_COMMUNITY_ACK : PACKET_BASE
    {
        /// <summary>
        /// Follows the same order as the request base: Category is set here, and m_PacketIndex is
        /// set by the derived constructor afterwards.
        /// </summary>
        public PACKET_CG_COMMUNITY_ACK() { Category = ePACKET_CATEGORY.CG_COMMUNITY; }

        /// <summary>
        /// This field is private, so callers read and write the outcome only through Result. A new
        /// response holds eGameResult's zero value until a handler assigns it.
        /// </summary>
        eGameResult m_Result;

        public eGameResult Result { get { return m_Result; } set { m_Result = value; } }

        /// <summary>
        /// Each constant is the byte cast of the eCG_COMMUNITY member with the same name, so its
        /// value follows that enum. Because these are constant expressions, a member above 255
        /// stops compilation instead of wrapping.
        /// </summary>
        public const byte PKT_CG_COMMUNITY_FRIEND_INVITE_ACK = (byte)eCG_COMMUNITY.eCG_COMMUNITY_FRIEND_INVITE_ACK;
        public const byte PKT_CG_COMMUNITY_REQUEST_FRIEND_INVITE_INFO_ACK = (byte)eCG_COMMUNITY.eCG_COMMUNITY_REQUEST_FRIEND_INVITE_INFO_ACK;
        public const byte PKT_CG_COMMUNITY_FRIEND_INVITE_EVENT_REWARD_ACK = (byte)eCG_COMMUNITY.eCG_COMMUNITY_FRIEND_INVITE_EVENT_REWARD_ACK;
        public const byte PKT_CG_COMMUNITY_FRIENDS_LIST_LOAD_ACK = (byte)eCG_COMMUNITY.eCG_COMMUNITY_FRIENDS_LIST_LOAD_ACK;
        public const byte PKT_CG_COMMUNITY_REQUEST_FRIENDS_RANKING_ACK = (byte)eCG_COMMUNITY.eCG_COMMUNITY_REQUEST_FRIENDS_RANKING_ACK;
        public const byte PKT_CG_COMMUNITY_REQUEST_MAIL_COUNT_ACK = (byte)eCG_COMMUNITY.eCG_COMMUNITY_REQUEST_MAIL_COUNT_ACK;
        public const byte PKT_CG_COMMUNITY_REQUEST_MAIL_LIST_LOAD_ACK = (byte)eCG_COMMUNITY.eCG_COMMUNITY_REQUEST_MAIL_LIST_LOAD_ACK;
        public const byte PKT_CG_COMMUNITY_REQUEST_MAIL_ATTACH_RECEIVE_AND_DELETE_ACK = (byte)eCG_COMMUNITY.eCG_COMMUNITY_REQUEST_MAIL_ATTACH_RECEIVE_AND_DELETE_ACK;
        public const byte PKT_CG_COMMUNITY_REQUEST_MAIL_DELETE_ACK = (byte)eCG_COMMUNITY.eCG_COMMUNITY_REQUEST_MAIL_DELETE_ACK;
        public const byte PKT_CG_COMMUNITY_REQUEST_MAIL_READ_ACK = (byte)eCG_COMMUNITY.eCG_COMMUNITY_REQUEST_MAIL_READ_ACK;
        public const byte PKT_CG_COMMUNITY_SEND_DRILL_TICKET_ACK = (byte)eCG_COMMUNITY.eCG_COMMUNITY_SEND_DRILL_TICKET_ACK;
        public const byte PKT_CG_COMMUNITY_REQUEST_TAG_PLAY_HISTORY_ACK = (byte)eCG_COMMUNITY.eCG_COMMUNITY_REQUEST_TAG_PLAY_HISTORY_ACK;
        public const byte PKT_CG_COMMUNITY_REQUEST_FRIENDS_DETAIL_INFO_ACK = (byte)eCG_COMMUNITY.eCG_COMMUNITY_REQUEST_FRIENDS_DETAIL_INFO_ACK;
        public const byte PKT_CG_COMMUNITY_REQUEST_BOAST_REWARD_ACK = (byte)eCG_COMMUNITY.eCG_COMMUNITY_REQUEST_BOAST_REWARD_ACK;
        public const byte PKT_CG_COMMUNITY_FRIEND_INVITE_CHECK_ACK = (byte)eCG_COMMUNITY.eCG_COMMUNITY_FRIEND_INVITE_CHECK_ACK;
        public const byte PKT_CG_COMMUNITY_REQUEST_OTHER_MEMBER_DETAIL_INFO_ACK = (byte)eCG_COMMUNITY.eCG_COMMUNITY_REQUEST_OTHER_MEMBER_DETAIL_INFO_ACK;
    }
}
