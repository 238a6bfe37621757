using System;

namespace Common.Packet
{
/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_GAME  ---  ゲームサーバ関連パケット定義
//
    [Serializable]
    public abstract class PACKET_CG_GAME_SYN : PACKET_BASE
    {
        public PACKET_CG_GAME_SYN() { Category = ePACKET_CATEGORY.CG_GAME; }

        public long m_UserNo;
        public int m_AuthSerial;
    }


    [Serializable]
    public abstract class PACKET_CG_GAME_ACK : PACKET_BASE
    {
        public PACKET_CG_GAME_ACK() { Category = ePACKET_CATEGORY.CG_GAME; }

        eGameResult m_Result;

        public eGameResult Result { get { return m_Result; } set { m_Result = value; } }
    }
}
