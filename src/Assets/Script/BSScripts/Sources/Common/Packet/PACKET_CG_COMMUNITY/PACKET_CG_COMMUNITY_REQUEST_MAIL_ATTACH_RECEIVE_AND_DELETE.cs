/*
 * Receives a mail's attachment and deletes that mail in one exchange. The request (index 15) names
 * the mail by number. The response (index 16) returns a mail count plus fresh point, item and
 * attachment data.
 */
using System;

namespace Common.Packet
{
/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_COMMUNITY_REQUEST_MAIL_ATTACH_RECEIVE_AND_DELETE_SYN  ---  Game→Community　メール受取＆削除の要求
//
    [Serializable]
    public class PACKET_CG_COMMUNITY_REQUEST_MAIL_ATTACH_RECEIVE_AND_DELETE_SYN : PACKET_CG_COMMUNITY_SYN
    {
        public  PACKET_CG_COMMUNITY_REQUEST_MAIL_ATTACH_RECEIVE_AND_DELETE_SYN() { m_PacketIndex =  15; }

        /// <summary>
        /// A long mail identifier. The delete and read requests use a field of the same name and
        /// type.
        /// </summary>
        public long  m_MessageNo; 	// メールのインデックス
    };

/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_COMMUNITY_REQUEST_MAIL_ATTACH_RECEIVE_AND_DELETE_ACK  ---  Community→Game　メール受取＆削除レスポンス
//
    [Serializable]
    public class PACKET_CG_COMMUNITY_REQUEST_MAIL_ATTACH_RECEIVE_AND_DELETE_ACK : PACKET_CG_COMMUNITY_ACK
    {
        public  PACKET_CG_COMMUNITY_REQUEST_MAIL_ATTACH_RECEIVE_AND_DELETE_ACK(){ m_PacketIndex =  16; }

        public int m_iMailCount;     // メール数

        /// <summary>
        /// Three separate snapshots come back in one reply, so points, owned items and attachment
        /// details can all be refreshed from this packet.
        /// </summary>
        public CS_MEMBER_INFO m_MemberInfo; 	// ゲーム内所有ポイント情報
        public CS_MEMBER_ITEM_INFO m_MemberItemInfo; 	// ゲーム内所有アイテム情報
        public CS_MAIL_ATTACH_INFO m_AttachInfo; 	// 所持金以外の所有コスト情報
    };

}
