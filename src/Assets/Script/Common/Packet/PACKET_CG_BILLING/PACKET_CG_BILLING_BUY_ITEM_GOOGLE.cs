/*
 * Concrete billing packets for store purchases and ad-view rewards. Google requests carry purchase
 * data plus a signature, and iOS requests carry a single receipt string. The buy-and-send variants
 * add a gift recipient and get back a gift point total instead of a full member record. Requests
 * use odd indexes and each reply uses the next even number: Google 1 to 4, iOS 11 to 14, and the
 * ad-view reward 15 and 16.
 */
using System;

namespace Common.Packet
{
#region GOOGLE

/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_BILLING_BUY_ITEM_GOOGLE_SYN  ---　購入したアイテムのトークンの送信
//
    [Serializable]
    public class PACKET_CG_BILLING_BUY_ITEM_GOOGLE_SYN : PACKET_CG_BILLING_SYN
    {
        /// <summary>
        /// Index 1. Its reply uses index 2, the same value held by
        /// PKT_CG_BILLING_BUY_ITEM_GOOGLE_ACK.
        /// </summary>
        public  PACKET_CG_BILLING_BUY_ITEM_GOOGLE_SYN()  { m_PacketIndex =  1; }

        /// <summary>
        /// The purchase data and its signature travel as strings. This class does not validate or
        /// parse them.
        /// </summary>
        public  string  m_PurchaseData; // 12/20 パケットサイズ統一対応 char→string 変更
        public  string  m_Signature;    // 12/20 パケットサイズ統一対応 char→string 変更
    };

/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_BILLING_BUY_ITEM_GOOGLE_ACK  ---　アイテム購入処理を返す
//
    [Serializable]
    public class PACKET_CG_BILLING_BUY_ITEM_GOOGLE_ACK : PACKET_CG_BILLING_ACK
    {
        /// <summary>
        /// Reply to index 1. The outcome comes through the inherited Result and the new balance
        /// through m_MemberInfo.
        /// </summary>
        public  PACKET_CG_BILLING_BUY_ITEM_GOOGLE_ACK(){ m_PacketIndex =  2; }

        public CS_MEMBER_INFO m_MemberInfo; // ゲーム内 所有金額
    };
#endregion

#region GOOGLE_GIFT

/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_BILLING_BUY_AND_SEND_ITEM_GOOGLE_SYN  --- 購入したアイテムのトークンの送信（時限対応版）
//
    [Serializable]
    public class PACKET_CG_BILLING_BUY_AND_SEND_ITEM_GOOGLE_SYN : PACKET_CG_BILLING_SYN
    {
        /// <summary>
        /// Index 3, with reply 4. Carries the same proof fields as the plain Google purchase plus a
        /// gift recipient.
        /// </summary>
        public  PACKET_CG_BILLING_BUY_AND_SEND_ITEM_GOOGLE_SYN() { m_PacketIndex =  3; }

        public  string  m_PurchaseData; // 12/20 パケットサイズ統一対応 char→string 変更
        public  string  m_Signature;    // 12/20 パケットサイズ統一対応 char→string 変更

        /// <summary>
        /// The gift recipient, kept separate from the buyer's inherited m_UserNo. An unset field
        /// sends 0.
        /// </summary>
        public long m_ToUserNo; // ギフト送信先
    };

/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_BILLING_BUY_AND_SEND_ITEM_GOOGLE_ACK  --- アイテム購入送信処理を返す（時限対応版）
//
    [Serializable]
    public class PACKET_CG_BILLING_BUY_AND_SEND_ITEM_GOOGLE_ACK : PACKET_CG_BILLING_ACK
    {
        public  PACKET_CG_BILLING_BUY_AND_SEND_ITEM_GOOGLE_ACK(){ m_PacketIndex =  4; }
        /// <summary>
        /// Only the updated gift points come back, not a full CS_MEMBER_INFO as in the plain
        /// purchase reply.
        /// </summary>
        public int m_GiftPoint; // 12/06 保有ギフトポイント   ※ 12/06 byte → int 変更
    };

#endregion

/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_BILLING_BUY_ITEM_IOS_SYN  ---　購入したアイテムのトークンの送信
//
    [Serializable]
    public class PACKET_CG_BILLING_BUY_ITEM_IOS_SYN : PACKET_CG_BILLING_SYN
    {
        /// <summary>
        /// Index 11, answered by 12. An iOS request carries one receipt string instead of the data
        /// and signature pair.
        /// </summary>
        public  PACKET_CG_BILLING_BUY_ITEM_IOS_SYN()  { m_PacketIndex =  11; }
        public  string  m_Receipt; // 12/20 パケットサイズ統一対応 char→string 変更
    };

/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_BILLING_BUY_ITEM_IOS_ACK  ---　アイテム購入処理を返す
//
    [Serializable]
    public class PACKET_CG_BILLING_BUY_ITEM_IOS_ACK : PACKET_CG_BILLING_ACK
    {
        public  PACKET_CG_BILLING_BUY_ITEM_IOS_ACK(){ m_PacketIndex =  12; }

        public CS_MEMBER_INFO m_MemberInfo; // ゲーム内 所有金額
    };


/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_BILLING_BUY_AND_SEND_ITEM_IOS_SYN  --- 購入したアイテムのトークンの送信（時限対応版）
//
    [Serializable]
    public class PACKET_CG_BILLING_BUY_AND_SEND_ITEM_IOS_SYN : PACKET_CG_BILLING_SYN
    {
        /// <summary>
        /// Index 13, answered by 14. This is the iOS form of the Google gift purchase: a receipt
        /// plus a recipient.
        /// </summary>
        public  PACKET_CG_BILLING_BUY_AND_SEND_ITEM_IOS_SYN() { m_PacketIndex =  13; }

        public  string  m_Receipt; // 12/20 パケットサイズ統一対応 char→string 変更

        public long m_ToUserNo; // ギフト送信先
    };

/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_BILLING_BUY_AND_SEND_ITEM_IOS_ACK  --- アイテム購入送信処理を返す（時限対応版）
//
    [Serializable]
    public class PACKET_CG_BILLING_BUY_AND_SEND_ITEM_IOS_ACK : PACKET_CG_BILLING_ACK
    {
        public  PACKET_CG_BILLING_BUY_AND_SEND_ITEM_IOS_ACK(){ m_PacketIndex =  14; }
        public int m_GiftPoint; // 12/06 保有ギフトポイント   ※ 12/06 byte → int 変更
    };

/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_BILLING_SPOT_VIEW_COMPLETE_SYN  --- Spot広告視聴報酬受取（時限対応版）
//
    [Serializable]
    public class PACKET_CG_BILLING_SPOT_VIEW_COMPLETE_SYN : PACKET_CG_BILLING_SYN
    {
        /// <summary>
        /// Index 15, answered by 16. Identifies which ad-linked item was viewed.
        /// </summary>
        public  PACKET_CG_BILLING_SPOT_VIEW_COMPLETE_SYN() { m_PacketIndex =  15; }

        /// <summary>
        /// Gives the ad item as an int index. Nothing in this class checks its range.
        /// </summary>
        public int m_SpotBillingIndex; // 01/07 Spot広告アイテム  ※ 01/07 char → int 変更
    };

/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_BILLING_SPOT_VIEW_COMPLETE_ACK  --- Spot広告視聴報酬受取処理（時限対応版）
//
    [Serializable]
    public class PACKET_CG_BILLING_SPOT_VIEW_COMPLETE_ACK : PACKET_CG_BILLING_ACK
    {
        /// <summary>
        /// Carries no reward data of its own, so only the inherited Result tells the client how the
        /// request ended.
        /// </summary>
        public  PACKET_CG_BILLING_SPOT_VIEW_COMPLETE_ACK(){ m_PacketIndex =  16; }
    };

}
