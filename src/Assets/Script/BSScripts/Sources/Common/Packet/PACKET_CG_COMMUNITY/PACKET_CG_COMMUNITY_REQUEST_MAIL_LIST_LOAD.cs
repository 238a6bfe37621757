/*
 * Loads one page of mail. The request (index 13) sends a page position and size; the response
 * (index 14) returns a count and that page's entries.
 */
using System;

namespace Common.Packet
{
    /////////////////////////////////////////////////////////////////////////////////////////
    //
    // PACKET_CG_COMMUNITY_REQUEST_MAIL_LIST_LOAD_SYN   --- Game→Community　メールリスト要求
    //
    [Serializable]
    public class PACKET_CG_COMMUNITY_REQUEST_MAIL_LIST_LOAD_SYN : PACKET_CG_COMMUNITY_SYN
    {
        public PACKET_CG_COMMUNITY_REQUEST_MAIL_LIST_LOAD_SYN() { m_PacketIndex = 13; }

        /// <summary>
        /// Both values are plain ints. Nothing here rejects a negative index or a zero size, so the
        /// responder decides how to handle them.
        /// </summary>
        public int m_iPageIndex;   // ページ位置
        public int m_iPageSize;    // ページサイズ
    };

    /////////////////////////////////////////////////////////////////////////////////////////
    //
    // PACKET_CG_COMMUNITY_REQUEST_MAIL_LIST_LOAD_ACK   --- Community→Game　メールリスト返答
    //

    [Serializable]
    public class PACKET_CG_COMMUNITY_REQUEST_MAIL_LIST_LOAD_ACK : PACKET_CG_COMMUNITY_ACK
    {
        public PACKET_CG_COMMUNITY_REQUEST_MAIL_LIST_LOAD_ACK() { m_PacketIndex = 14; }

        /// <summary>
        /// m_iMailCount is separate from m_MailInfo, so the array's length need not equal the
        /// count. Paging code should read both.
        /// </summary>
        public int m_iMailCount;
        public CS_MAIL_INFO[] m_MailInfo;
    };
}
