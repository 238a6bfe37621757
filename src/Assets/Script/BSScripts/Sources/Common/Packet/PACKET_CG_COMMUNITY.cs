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
        public PACKET_CG_COMMUNITY_SYN() { Category = ePACKET_CATEGORY.CG_COMMUNITY; }

        public long m_UserNo;
        public int m_AuthSerial;
    }


    [Serializable]
    public abstract class PACKET_CG_COMMUNITY_ACK : PACKET_BASE
    {
        public PACKET_CG_COMMUNITY_ACK() { Category = ePACKET_CATEGORY.CG_COMMUNITY; }

        eGameResult m_Result;

        public eGameResult Result { get { return m_Result; } set { m_Result = value; } }
    }
}
