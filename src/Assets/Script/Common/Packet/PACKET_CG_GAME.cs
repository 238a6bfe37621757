/*
 * Abstract request and response bases for the CG_GAME category. They follow the community pattern:
 * the base constructor sets Category and each derived constructor sets m_PacketIndex. Requests
 * carry m_UserNo and m_AuthSerial, and responses expose an eGameResult through Result. The ACK
 * base also lists the eCG_GAME response members as byte constants.
 */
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
        /// <summary>
        /// Runs before any derived constructor body, so a concrete game request only needs to set
        /// its own index.
        /// </summary>
        public PACKET_CG_GAME_SYN() { Category = ePACKET_CATEGORY.CG_GAME; }

        /// <summary>
        /// Every game request inherits m_UserNo and m_AuthSerial, but no code in these classes
        /// assigns them. An unfilled request sends 0 for both.
        /// </summary>
        public long m_UserNo;
        public int m_AuthSerial;
    }


    [Serializable]
    public abstract class PACKET_CG_GAME_ACK : PACKET_BASE
    {
        /// <summary>
        /// Gives every game response the CG_GAME category before the derived constructor sets its
        /// index.
        /// </summary>
        public PACKET_CG_GAME_ACK() { Category = ePACKET_CATEGORY.CG_GAME; }

        /// <summary>
        /// A new response holds eGameResult's zero value until a handler assigns it through Result.
        /// </summary>
        eGameResult m_Result;

        public eGameResult Result { get { return m_Result; } set { m_Result = value; } }

        /// <summary>
        /// Each constant is the byte cast of the eCG_GAME member with the same name. Because these
        /// are constant expressions, a member outside 0 to 255 fails to compile instead of
        /// wrapping.
        /// </summary>
        public const byte PKT_CG_GAME_START_GAME_ACK = (byte)eCG_GAME.eCG_GAME_START_GAME_ACK;
        public const byte PKT_CG_GAME_END_GAME_ACK = (byte)eCG_GAME.eCG_GAME_END_GAME_ACK;
        public const byte PKT_CG_GAME_PET_BUY_ACK = (byte)eCG_GAME.eCG_GAME_PET_BUY_ACK;
        public const byte PKT_CG_GAME_PET_EQUIP_ACK = (byte)eCG_GAME.eCG_GAME_PET_EQUIP_ACK;
        public const byte PKT_CG_GAME_PET_UPGRADE_ACK = (byte)eCG_GAME.eCG_GAME_PET_UPGRADE_ACK;
        public const byte PKT_CG_GAME_CHARACTER_BUY_ACK = (byte)eCG_GAME.eCG_GAME_CHARACTER_BUY_ACK;
        public const byte PKT_CG_GAME_CHARACTER_EQUIP_ACK = (byte)eCG_GAME.eCG_GAME_CHARACTER_EQUIP_ACK;
        public const byte PKT_CG_GAME_CHARACTER_UPGRADE_ACK = (byte)eCG_GAME.eCG_GAME_CHARACTER_UPGRADE_ACK;
        public const byte PKT_CG_GAME_BOOSTER_BUY_ACK = (byte)eCG_GAME.eCG_GAME_BOOSTER_BUY_ACK;
        public const byte PKT_CG_GAME_BOOSTER_EQUIP_ACK = (byte)eCG_GAME.eCG_GAME_BOOSTER_EQUIP_ACK;
        public const byte PKT_CG_GAME_BOOSTER_UNEQUIP_ACK = (byte)eCG_GAME.eCG_GAME_BOOSTER_UNEQUIP_ACK;
        public const byte PKT_CG_GAME_BOOSTER_USE_IN_PLAY_ACK = (byte)eCG_GAME.eCG_GAME_BOOSTER_USE_IN_PLAY_ACK;
        public const byte PKT_CG_GAME_BOOSTER_EFFECT_BUY_ACK = (byte)eCG_GAME.eCG_GAME_BOOSTER_EFFECT_BUY_ACK;
        public const byte PKT_CG_GAME_ABILITY_UPGRADE_FOR_GOLD_ACK = (byte)eCG_GAME.eCG_GAME_ABILITY_UPGRADE_FOR_GOLD_ACK;
        public const byte PKT_CG_GAME_FILL_DRILLTICKET_ACK = (byte)eCG_GAME.eCG_GAME_FILL_DRILLTICKET_ACK;
        public const byte PKT_CG_GAME_GIFT_GACHYA_ACK = (byte)eCG_GAME.eCG_GAME_GIFT_GACHYA_ACK;
        public const byte PKT_CG_GAME_RELIC_IDENTIFY_ACK = (byte)eCG_GAME.eCG_GAME_RELIC_IDENTIFY_ACK;
        public const byte PKT_CG_GAME_RELIC_EQUIP_ACK = (byte)eCG_GAME.eCG_GAME_RELIC_EQUIP_ACK;
        public const byte PKT_CG_GAME_RELIC_UNEQUIP_ACK = (byte)eCG_GAME.eCG_GAME_RELIC_UNEQUIP_ACK;
        public const byte PKT_CG_GAME_RELIC_SLOT_UNLOCK_ACK = (byte)eCG_GAME.eCG_GAME_RELIC_SLOT_UNLOCK_ACK;
        public const byte PKT_CG_GAME_BUY_DRILL_TICKET_FOR_DRILLSTONE_ACK = (byte)eCG_GAME.eCG_GAME_BUY_DRILL_TICKET_FOR_DRILLSTONE_ACK;
        public const byte PKT_CG_GAME_BUY_GOLD_FOR_DRILLSTONE_ACK = (byte)eCG_GAME.eCG_GAME_BUY_GOLD_FOR_DRILLSTONE_ACK;
        public const byte PKT_CG_GAME_LAST_RANKING_REWARD_ACK = (byte)eCG_GAME.eCG_GAME_LAST_RANKING_REWARD_ACK;
        public const byte PKT_CG_GAME_EVENT_GACHYA_REWARD_ACK = (byte)eCG_GAME.eCG_GAME_EVENT_GACHYA_REWARD_ACK;
        public const byte PKT_CG_GAME_REQUEST_EVENT_TICKET_COUNT_ACK = (byte)eCG_GAME.eCG_GAME_REQUEST_EVENT_TICKET_COUNT_ACK;
        public const byte PKT_CG_GAME_RELIC_ADVANCED_IDENTIFY_ACK = (byte)eCG_GAME.eCG_GAME_RELIC_ADVANCED_IDENTIFY_ACK;
        public const byte PKT_CG_GAME_RELIC_ENCHANT_ACK = (byte)eCG_GAME.eCG_GAME_RELIC_ENCHANT_ACK;
        public const byte PKT_CG_GAME_RELIC_ADVANCED_ENCHANT_ACK = (byte)eCG_GAME.eCG_GAME_RELIC_ADVANCED_ENCHANT_ACK;
        public const byte PKT_CG_GAME_DIRECT_PURCHASE_INFO_LOAD_ACK = (byte)eCG_GAME.eCG_GAME_DIRECT_PURCHASE_INFO_LOAD_ACK;
        public const byte PKT_CG_GAME_PET_DIRECT_PURCHASE_ACK = (byte)eCG_GAME.eCG_GAME_PET_DIRECT_PURCHASE_ACK;
        /// <summary>
        /// This is the only constant whose name does not mirror its enum member: it takes
        /// eCG_GAME_EXPERIENCE_ITEM_REQUEST_ACK. Searching by the constant's suffix therefore will
        /// not find its source.
        /// </summary>
        public const byte PKT_CG_GAME_EXPERIENCE_ITEM_USE_ACK = (byte)eCG_GAME.eCG_GAME_EXPERIENCE_ITEM_REQUEST_ACK;
    }
}
