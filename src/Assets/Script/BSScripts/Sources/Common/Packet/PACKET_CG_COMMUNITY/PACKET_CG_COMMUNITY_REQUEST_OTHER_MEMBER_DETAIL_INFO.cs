#define CONTENTS_RETIRETE_CHARACTER
using System;

namespace Common.Packet
{
/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_COMMUNITY_REQUEST_OTHER_MEMBER_DETAIL_INFO_SYN ---  Game→Community 他キャラ詳細情報の取得リクエスト
//
    [Serializable]
    public class PACKET_CG_COMMUNITY_REQUEST_OTHER_MEMBER_DETAIL_INFO_SYN : PACKET_CG_COMMUNITY_SYN
    {
        public  PACKET_CG_COMMUNITY_REQUEST_OTHER_MEMBER_DETAIL_INFO_SYN() { m_PacketIndex =  33; }

        public long m_MemberUserNo;     // MemberUserNoの情報を返す
#if CONTENTS_RETIRETE_CHARACTER   // リタイアシステム
        public byte m_MemberDBNo;       // MemberDBNoの情報を返す
#endif // CONTENTS_RETIRETE_CHARACTER

    };

/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_COMMUNITY_REQUEST_OTHER_MEMBER_DETAIL_INFO_ACK ---  Community→Game 他キャラ詳細情報の取得
//
    [Serializable]
    public class PACKET_CG_COMMUNITY_REQUEST_OTHER_MEMBER_DETAIL_INFO_ACK : PACKET_CG_COMMUNITY_ACK
    {
        public  PACKET_CG_COMMUNITY_REQUEST_OTHER_MEMBER_DETAIL_INFO_ACK() { m_PacketIndex =  34; }

        public int m_BestScore;          // ベストスコア
        public int m_BestDeep;           // 最深到達階数

        public int m_iRelic1;            // 遺物１の情報
        public int m_iRelic2;            // 遺物２の情報
        public int m_iRelic3;			 // 遺物３の情報
    };

}
