using System;

namespace Common.Packet
{
    [Serializable]
    public abstract class PACKET_CG_BILLING_ACK : PACKET_BASE
    {
        public PACKET_CG_BILLING_ACK() { Category = ePACKET_CATEGORY.CG_BILLING; }

        eGameResult m_Result;

        public eGameResult Result { get { return m_Result; } set { m_Result = value; } }
    }


    /////////////////////////////////////////////////////////////////////////////////////////
    //
    // 凡例
    //   ○ SYN：リクエスト時に利用。※ 便宜上「SYN」と名称。
    //   ○ ACK：レスポンス時に利用。※ 便宜上「ACK」と名称。
}
