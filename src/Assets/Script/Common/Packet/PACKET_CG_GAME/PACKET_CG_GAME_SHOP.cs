#define CONTENTS_PLAY_SELECT_BOOSTER_SYSTEM
#define CONTENTS_RELIC_IDENTIFY_SYSTEM
using System;

namespace Common.Packet
{
/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_GAME_PET_BUY_SYN  --- Game→Server　ペット購入のリクエスト
//
    [Serializable]
    public class PACKET_CG_GAME_PET_BUY_SYN : PACKET_CG_GAME_SYN
    {
        public  PACKET_CG_GAME_PET_BUY_SYN() { m_PacketIndex =  11; }
        public  int    m_iSummonIndex; // リクエストのペットインデックス
    };

/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_GAME_PET_BUY_ACK  --- Server→Game　ペット購入の返信
//
    [Serializable]
    public class PACKET_CG_GAME_PET_BUY_ACK : PACKET_CG_GAME_ACK
    {
        public  PACKET_CG_GAME_PET_BUY_ACK(){ m_PacketIndex =  12; }

        public  int            m_iPetIndex;  // 購入したペットインデックス

        public  CS_MEMBER_INFO m_MemberInfo; // 所有コスト情報

        public  CS_MEMBER_ITEM_INFO m_MemberItemInfo;    // キャラクターが所持しているアイテム情報
    };


/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_GAME_PET_EQUIP_SYN  --- Game→Server　ペット装備のリクエスト
//
    [Serializable]
    public class PACKET_CG_GAME_PET_EQUIP_SYN : PACKET_CG_GAME_SYN
    {
        public  PACKET_CG_GAME_PET_EQUIP_SYN() { m_PacketIndex =  13; }
        public  int    m_iPetIndex;    // リクエストのペットインデックス
    };

/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_GAME_PET_EQUIP_ACK  --- Server→Game　ペット装備の返信
//
    [Serializable]
    public class PACKET_CG_GAME_PET_EQUIP_ACK : PACKET_CG_GAME_ACK
    {
        public  PACKET_CG_GAME_PET_EQUIP_ACK(){ m_PacketIndex =  14; }

        public  CS_ITEM_EQUIP_INFO m_ItemEquipInfo;     // キャラクターの装備情報
    };


/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_GAME_PET_UPGRADE_SYN  --- Game→Server　ペット強化のリクエスト
//
    [Serializable]
    public class PACKET_CG_GAME_PET_UPGRADE_SYN : PACKET_CG_GAME_SYN
    {
        public  PACKET_CG_GAME_PET_UPGRADE_SYN() { m_PacketIndex =  15; }
        public  int    m_iPetIndex;    // リクエストのペットインデックス
    };


/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_GAME_PET_UPGRADE_ACK  --- Server→Game　ペット強化の返信
//
    [Serializable]
    public class PACKET_CG_GAME_PET_UPGRADE_ACK : PACKET_CG_GAME_ACK
    {
        public  PACKET_CG_GAME_PET_UPGRADE_ACK(){ m_PacketIndex =  16; }

        public  CS_MEMBER_INFO m_MemberInfo;            // 所有コスト情報

        public  CS_MEMBER_ITEM_INFO m_MemberItemInfo;    // キャラクターが所持しているアイテム情報
    };


/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_GAME_CHARACTER_BUY_SYN  --- Game→Server　キャラクター購入のリクエスト
//
    [Serializable]
    public class PACKET_CG_GAME_CHARACTER_BUY_SYN : PACKET_CG_GAME_SYN
    {
        public  PACKET_CG_GAME_CHARACTER_BUY_SYN() { m_PacketIndex =  17; }

        public  eGoodsType m_GoodsType;            // キャラクター追加のための支払い方法
        public  int m_iCharacterIndex;    // リクエストしたキャラクターインデックス
    };


/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_GAME_CHARACTER_BUY_ACK  --- Server→Game　キャラクター購入の返信
//
    [Serializable]
    public class PACKET_CG_GAME_CHARACTER_BUY_ACK : PACKET_CG_GAME_ACK
    {
        public  PACKET_CG_GAME_CHARACTER_BUY_ACK(){ m_PacketIndex =  18; }

        public  CS_MEMBER_INFO m_MemberInfo;            // 購入したキャラクターの基礎情報

        public  CS_MEMBER_ITEM_INFO m_MemberItemInfo;    // キャラクターが所持しているアイテム情報
    };


/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_GAME_CHARACTER_EQUIP_SYN  --- Game→Server　キャラクター装備のリクエスト
//
    [Serializable]
    public class PACKET_CG_GAME_CHARACTER_EQUIP_SYN : PACKET_CG_GAME_SYN
    {
        public  PACKET_CG_GAME_CHARACTER_EQUIP_SYN() { m_PacketIndex =  19; }
        public  int    m_iCharacterIndex;  // リクエストのキャラクターインデックス
    };


/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_GAME_CHARACTER_EQUIP_ACK  --- Server→Game　キャラクター装備の返信
//
    [Serializable]
    public class PACKET_CG_GAME_CHARACTER_EQUIP_ACK : PACKET_CG_GAME_ACK
    {
        public  PACKET_CG_GAME_CHARACTER_EQUIP_ACK(){ m_PacketIndex =  20; }

        public  CS_ITEM_EQUIP_INFO m_ItemEquipInfo;     // キャラクターの装備情報
    };


/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_GAME_CHARACTER_UPGRADE_SYN  --- Game→Server　キャラクター強化のリクエスト
//
    [Serializable]
    public class PACKET_CG_GAME_CHARACTER_UPGRADE_SYN : PACKET_CG_GAME_SYN
    {
        public  PACKET_CG_GAME_CHARACTER_UPGRADE_SYN() { m_PacketIndex =  21; }
        public  int  m_iCharacterIndex;      // リクエストのキャラクターインデックス
    };


/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_GAME_CHARACTER_UPGRADE_ACK  --- Server→Game　キャラクター強化の返信
//
    [Serializable]
    public class PACKET_CG_GAME_CHARACTER_UPGRADE_ACK : PACKET_CG_GAME_ACK
    {
        public  PACKET_CG_GAME_CHARACTER_UPGRADE_ACK(){ m_PacketIndex =  22; }

        public  CS_MEMBER_INFO m_MemberInfo;            // 所有コスト情報

        public  CS_MEMBER_ITEM_INFO m_MemberItemInfo;    // キャラクターが所持しているアイテム情報
    };


/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_GAME_BOOSTER_BUY_SYN  --- Game→Server　ブースター購入のリクエスト
//
    [Serializable]
    public class PACKET_CG_GAME_BOOSTER_BUY_SYN : PACKET_CG_GAME_SYN
    {
        public  PACKET_CG_GAME_BOOSTER_BUY_SYN() { m_PacketIndex =  23; }

        public  eGoodsType  m_GoodsType;         // 12/06 無料と課金の購買の段階を踏む為追加
        public  int  m_iItemIndex;               // リクエストのブースターインデックス
    };


/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_GAME_BOOSTER_BUY_ACK  --- Server→Game　ブースター購入の返信
//
    [Serializable]
    public class PACKET_CG_GAME_BOOSTER_BUY_ACK : PACKET_CG_GAME_ACK
    {
        public  PACKET_CG_GAME_BOOSTER_BUY_ACK(){ m_PacketIndex =  24; }

        public  CS_MEMBER_INFO m_MemberInfo;            // 所有コスト情報

        public  CS_MEMBER_ITEM_INFO m_MemberItemInfo;    // キャラクターが所持しているアイテム情報
    };


/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_GAME_BOOSTER_EQUIP_SYN  --- Game→Server　ブースターセットのリクエスト
//
    [Serializable]
    public class PACKET_CG_GAME_BOOSTER_EQUIP_SYN : PACKET_CG_GAME_SYN
    {
        public  PACKET_CG_GAME_BOOSTER_EQUIP_SYN() { m_PacketIndex =  25; }
        public  byte  m_SlotIndex;      // リクエストのブースター所持スロット位置（１〜3）
        public  int  m_BoosterIndex;     // リクエストのブースターインデックス
    };


/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_GAME_BOOSTER_EQUIP_ACK  --- Server→Game　ブースターセットの返信
//
    [Serializable]
    public class PACKET_CG_GAME_BOOSTER_EQUIP_ACK : PACKET_CG_GAME_ACK
    {
        public  PACKET_CG_GAME_BOOSTER_EQUIP_ACK(){ m_PacketIndex =  26; }
    };


/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_GAME_BOOSTER_UNEQUIP_SYN  --- Game→Server　ブースターのセット解除リクエスト
//
    [Serializable]
    public class PACKET_CG_GAME_BOOSTER_UNEQUIP_SYN : PACKET_CG_GAME_SYN
    {
        public  PACKET_CG_GAME_BOOSTER_UNEQUIP_SYN() { m_PacketIndex =  27; }
        public  byte  m_SlotIndex;      // リクエストのブースター所持スロット位置（１〜3）
    };


/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_GAME_BOOSTER_UNEQUIP_ACK  --- Server→Game　ブースターのセット解除の返信
//
    [Serializable]
    public class PACKET_CG_GAME_BOOSTER_UNEQUIP_ACK : PACKET_CG_GAME_ACK
    {
        public  PACKET_CG_GAME_BOOSTER_UNEQUIP_ACK(){ m_PacketIndex =  28; }
    };


/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_GAME_BOOSTER_USE_IN_PLAY_SYN  --- Game→Server　プレイ中ブースター使用リクエスト
//
    [Serializable]
    public class PACKET_CG_GAME_BOOSTER_USE_IN_PLAY_SYN : PACKET_CG_GAME_SYN
    {
        public  PACKET_CG_GAME_BOOSTER_USE_IN_PLAY_SYN() { m_PacketIndex =  29; }
        public  byte  m_bUseItem;       // 【true:ON　/ false:OFF】 // 12/20 bool → byte 変更
    };


/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_GAME_BOOSTER_USE_IN_PLAY_ACK  --- Server→Game　プレイ中ブースター使用の返信
//
    [Serializable]
    public class PACKET_CG_GAME_BOOSTER_USE_IN_PLAY_ACK : PACKET_CG_GAME_ACK
    {
        public  PACKET_CG_GAME_BOOSTER_USE_IN_PLAY_ACK(){ m_PacketIndex =  30; }
    };


#if CONTENTS_PLAY_SELECT_BOOSTER_SYSTEM
/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_GAME_BOOSTER_EFFECT_BUY_SYN  --- Game→Server　ブースター効果購入のリクエスト(プレイ中に見つけたアイテムの購入)
//
    [Serializable]
    public class PACKET_CG_GAME_BOOSTER_EFFECT_BUY_SYN : PACKET_CG_GAME_SYN
    {
        public  PACKET_CG_GAME_BOOSTER_EFFECT_BUY_SYN() { m_PacketIndex =  31; }

        public  eGoodsType  m_GoodsType;         // 12/06 無料と課金の購買の段階を踏む為追加
        public  int  m_iItemIndex;               // リクエストのブースターインデックス
    };


/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_GAME_BOOSTER_EFFECT_BUY_ACK  --- Server→Game　ブースター効果購入の返信(プレイ中に見つけたアイテムの購入)
//
    [Serializable]
    public class PACKET_CG_GAME_BOOSTER_EFFECT_BUY_ACK : PACKET_CG_GAME_ACK
    {
        public  PACKET_CG_GAME_BOOSTER_EFFECT_BUY_ACK(){ m_PacketIndex =  32; }

        public  CS_MEMBER_INFO m_MemberInfo;            // 所有コスト情報
    };
#endif //#if CONTENTS_PLAY_SELECT_BOOSTER_SYSTEM

/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_GAME_ABILITY_UPGRADE_FOR_GOLD_SYN  --- Game→Server　能力資金強化のリクエスト
//
    [Serializable]
    public class PACKET_CG_GAME_ABILITY_UPGRADE_FOR_GOLD_SYN : PACKET_CG_GAME_SYN
    {
        public  PACKET_CG_GAME_ABILITY_UPGRADE_FOR_GOLD_SYN() { m_PacketIndex =  33; }
        public  int  m_CurAbilityIndex;             // リクエストの能力のインデックス
    };


/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_GAME_ABILITY_UPGRADE_FOR_GOLD_ACK  --- Server→Game　能力資金強化の返信
//
    [Serializable]
    public class PACKET_CG_GAME_ABILITY_UPGRADE_FOR_GOLD_ACK : PACKET_CG_GAME_ACK
    {
        public  PACKET_CG_GAME_ABILITY_UPGRADE_FOR_GOLD_ACK(){ m_PacketIndex =  34; }

        public  CS_MEMBER_INFO m_MemberInfo;            // 所有コスト情報
    };


/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_GAME_FILL_DRILLTICKET_SYN ---  Game→Server ドゥリルチケットのチャージ
//
    [Serializable]
    public class PACKET_CG_GAME_FILL_DRILLTICKET_SYN : PACKET_CG_GAME_SYN
    {
        public  PACKET_CG_GAME_FILL_DRILLTICKET_SYN() { m_PacketIndex =  35; }
    };

    [Serializable]
    public class PACKET_CG_GAME_FILL_DRILLTICKET_ACK : PACKET_CG_GAME_ACK
    {
        public  PACKET_CG_GAME_FILL_DRILLTICKET_ACK(){ m_PacketIndex =  36; }
        public  CS_MEMBER_INFO m_MemberInfo;            // 所有コスト情報
    };

/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_GAME_GIFT_GACHYA_SYN ---  Game→Server ギフトガチャ会得
//
    [Serializable]
    public class PACKET_CG_GAME_GIFT_GACHYA_SYN : PACKET_CG_GAME_SYN
    {
        public PACKET_CG_GAME_GIFT_GACHYA_SYN() { m_PacketIndex = 37; }
    };

    [Serializable]
    public class PACKET_CG_GAME_GIFT_GACHYA_ACK : PACKET_CG_GAME_ACK
    {
        public PACKET_CG_GAME_GIFT_GACHYA_ACK() { m_PacketIndex = 38; }
        public CS_MEMBER_INFO m_MemberInfo;            // 所有コスト情報
        public CS_MEMBER_ITEM_INFO m_MemberItemInfo;    // キャラクターが所持しているアイテム情報
        public int[] m_GiftRandIndex;                   // ギフトガチャの中身
        public int m_PickIndex;                         // ギフトガチャで選択したインデックス
        public int m_PetIndex;                          // ギフトガチャで選択したインデックス(もしペットなら)
    };

#if CONTENTS_RELIC_IDENTIFY_SYSTEM
/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_GAME_RELIC_IDENTIFY_SYN ---  Game→Server レリック鑑定
//
    [Serializable]
    public class PACKET_CG_GAME_RELIC_IDENTIFY_SYN : PACKET_CG_GAME_SYN
    {
        public PACKET_CG_GAME_RELIC_IDENTIFY_SYN() { m_PacketIndex = 39; }
    };

    [Serializable]
    public class PACKET_CG_GAME_RELIC_IDENTIFY_ACK : PACKET_CG_GAME_ACK
    {
        public PACKET_CG_GAME_RELIC_IDENTIFY_ACK() { m_PacketIndex = 40; }
        public CS_MEMBER_INFO m_MemberInfo;             // 所有コスト情報
        public CS_MEMBER_ITEM_INFO m_MemberItemInfo;    // キャラクターが所持しているアイテム情報
        public CS_ITEM_EQUIP_INFO m_ItemEquipInfo;      // キャラクターの装備情報
        public int m_RatioIndex;                        // レリック鑑定確率アップ課金のインデックス
        public int m_iExceedGold;                       // 超過した場合の還元金額
        public int m_iRelicIndex;                       // 鑑定で獲得したレリックのインデックス
    };

/////////////////////////////////////////////////////////////////////////////////////////
//
// PACKET_CG_GAME_RELIC_EQUIP_SYN  --- Game→Server　レリック装備のリクエスト
//
    [Serializable]
    public class PACKET_CG_GAME_RELIC_EQUIP_SYN : PACKET_CG_GAME_SYN
    {
        public PACKET_CG_GAME_RELIC_EQUIP_SYN() { m_PacketIndex = 41; }
        public byte     m_SlotIndex;    // リクエストのレリック所持スロット位置（１〜3）
        public int      m_RelicIndex;    // リクエストのレリックのインデックス
    };
#endif
}
