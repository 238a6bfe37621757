/*
 * Declares serializable CG_GAME packet classes in pairs whose names share a stem and end in _SYN
 * or _ACK, covering relic, drill-stone, ranking, event, refresh, direct purchase and experience
 * messages. Every class derives from PACKET_CG_GAME_SYN or PACKET_CG_GAME_ACK and has no behaviour
 * beyond its constructor. Each constructor stores the matching ePACKET_CG_GAME value, cast to int,
 * in the inherited m_PacketIndex, and any payload is held in public fields. The several namespace
 * blocks all add to Common.Packet, so how the file is split into blocks does not change the
 * resulting types.
 */
using UnityEngine;
using System;

using Common.Packet;

/*====================================================
 * 
 * 유물 장착 관련
 * 
 *===================================================*/

namespace Common.Packet
{
    //유물 착용 ACK
    [Serializable]
    public class PACKET_CG_GAME_RELIC_EQUIP_ACK : PACKET_CG_GAME_ACK
    {
        /// <summary>
        /// Declares no fields of its own, so the packet index set below is the only data this class
        /// adds to PACKET_CG_GAME_ACK.
        /// </summary>
        public PACKET_CG_GAME_RELIC_EQUIP_ACK()
        {
            // The enum value is cast to int before it is stored in the inherited m_PacketIndex,
            // and every constructor in this file follows the same pattern with its own
            // ePACKET_CG_GAME member.
            m_PacketIndex = (int)ePACKET_CG_GAME.CG_GAME_RELIC_EQUIP_ACK;
        }
    }

    //유물 해제 SYN
    [Serializable]
    public class PACKET_CG_GAME_RELIC_UNEQUIP_SYN : PACKET_CG_GAME_SYN
    {
        /// <summary>
        /// Because this is a byte, slot numbers above 255 cannot be expressed; the slot unlock
        /// request below uses the same byte type for its slot.
        /// </summary>
        public byte m_SlotIndex;    //해제할 슬롯 번호

        public PACKET_CG_GAME_RELIC_UNEQUIP_SYN()
        {
            m_PacketIndex = (int)ePACKET_CG_GAME.CG_GAME_RELIC_UNEQUIP_SYN;
        }
    }

    //유물 해제 ACK
    [Serializable]
    public class PACKET_CG_GAME_RELIC_UNEQUIP_ACK : PACKET_CG_GAME_ACK
    {
        public PACKET_CG_GAME_RELIC_UNEQUIP_ACK()
        {
            m_PacketIndex = (int)ePACKET_CG_GAME.CG_GAME_RELIC_UNEQUIP_ACK;
        }
    }
}


/*====================================================
 * 
 * 유물 슬롯 잠금 해제
 * 
 *===================================================*/
namespace Common.Packet
{
    /// <summary>
    /// Sends a slot number together with the goods type used to pay for it.
    /// </summary>
    [Serializable]
    public class PACKET_CG_GAME_RELIC_SLOT_UNLOCK_SYN : PACKET_CG_GAME_SYN
    {
        public byte m_SlotIndex;            //해제할 슬롯 번호
        public eGoodsType m_GoodsType;      //지불할 재화 타입

        public PACKET_CG_GAME_RELIC_SLOT_UNLOCK_SYN()
        {
            m_PacketIndex = (int)ePACKET_CG_GAME.CG_GAME_RELIC_SLOT_UNLOCK_SYN;
        }
    }

    [Serializable]
    public class PACKET_CG_GAME_RELIC_SLOT_UNLOCK_ACK : PACKET_CG_GAME_ACK
    {
        /// <summary>
        /// The member info and the equip info arrive together in this ACK, while the equip and
        /// unequip ACKs above carry neither.
        /// </summary>
        public CS_MEMBER_INFO m_MemberInfo;
        public CS_ITEM_EQUIP_INFO m_ItemEquipInfo;
        
        public PACKET_CG_GAME_RELIC_SLOT_UNLOCK_ACK()
        {
            m_PacketIndex = (int)ePACKET_CG_GAME.CG_GAME_RELIC_SLOT_UNLOCK_ACK;
        }
    }
}



/*====================================================
 * 
 * 드릴의 증표로 티켓 구매하기
 * 
 *===================================================*/
namespace Common.Packet
{
    /// <summary>
    /// The only field of its own is m_BankIndex, and its ACK returns just CS_MEMBER_INFO, with no
    /// item or equip data.
    /// </summary>
    [Serializable]
    //드릴의 증표로 티켓 구매하기
    public class PACKET_CG_GAME_BUY_DRILL_TICKET_FOR_DRILLSTONE_SYN : PACKET_CG_GAME_SYN
    {
        /// <summary>
        /// A plain int with no range check in this class; the gold purchase request below uses the
        /// same field name and type.
        /// </summary>
        public int m_BankIndex;

        public PACKET_CG_GAME_BUY_DRILL_TICKET_FOR_DRILLSTONE_SYN()
        {
            m_PacketIndex = (int)ePACKET_CG_GAME.CG_GAME_BUY_DRILL_TICKET_FOR_DRILLSTONE_SYN;
        }
    }
    [Serializable]
    public class PACKET_CG_GAME_BUY_DRILL_TICKET_FOR_DRILLSTONE_ACK : PACKET_CG_GAME_ACK
    {
        public CS_MEMBER_INFO m_MemberInfo;          // 최신 유저 정보 설정

        public PACKET_CG_GAME_BUY_DRILL_TICKET_FOR_DRILLSTONE_ACK()
        {
            m_PacketIndex = (int)ePACKET_CG_GAME.CG_GAME_BUY_DRILL_TICKET_FOR_DRILLSTONE_ACK;
        }
    }
}



/*====================================================
 * 
 * 드릴의 증표로 골드 구매하기
 * 
 *===================================================*/
namespace Common.Packet
{
    /// <summary>
    /// Built the same way as the ticket purchase pair above and differs only in its two
    /// ePACKET_CG_GAME values.
    /// </summary>
    [Serializable]
    //드릴의 증표로 골드를 구매
    public class PACKET_CG_GAME_BUY_GOLD_FOR_DRILLSTONE_SYN : PACKET_CG_GAME_SYN
    {
        public int m_BankIndex;

        public PACKET_CG_GAME_BUY_GOLD_FOR_DRILLSTONE_SYN()
        {
            m_PacketIndex = (int)ePACKET_CG_GAME.CG_GAME_BUY_GOLD_FOR_DRILLSTONE_SYN;
        }
    }
    /// <summary>
    /// Like the ticket purchase ACK, this carries only CS_MEMBER_INFO.
    /// </summary>
    [Serializable]
    public class PACKET_CG_GAME_BUY_GOLD_FOR_DRILLSTONE_ACK : PACKET_CG_GAME_ACK
    {
        public CS_MEMBER_INFO m_MemberInfo;

        public PACKET_CG_GAME_BUY_GOLD_FOR_DRILLSTONE_ACK()
        {
            m_PacketIndex = (int)ePACKET_CG_GAME.CG_GAME_BUY_GOLD_FOR_DRILLSTONE_ACK;
        }
    }
}


/*====================================================
* 
* 지난주 랭킹 보상
* 
*===================================================*/

namespace Common.Packet
{
    //-------------------------------------
    //
    //지난주 랭킹 보상
    //
    //-------------------------------------
    [Serializable]
    public class PACKET_CG_GAME_LAST_RANKING_REWARD_SYN : PACKET_CG_GAME_SYN
    {
        /// <summary>
        /// Carries the level as a plain int, and this class does not validate it.
        /// </summary>
        public int m_UserLevel;

        public PACKET_CG_GAME_LAST_RANKING_REWARD_SYN()
        {
            m_PacketIndex = (int)ePACKET_CG_GAME.CG_GAME_LAST_RANKING_REWARD_SYN;
        }
    }

    [Serializable]
    public class PACKET_CG_GAME_LAST_RANKING_REWARD_ACK : PACKET_CG_GAME_ACK
    {
        /// <summary>
        /// Last week's ranking data and a gift point count travel together in one ACK.
        /// </summary>
        public CS_RANKING_LAST_WEEK_INFO m_LastWeekInfo;
        public int m_iGiftPoint;

        public PACKET_CG_GAME_LAST_RANKING_REWARD_ACK()
        {
            m_PacketIndex = (int)ePACKET_CG_GAME.CG_GAME_LAST_RANKING_REWARD_ACK;
        }
    }
}



namespace Common.Packet
{
    /*====================================================
     * 
     * 이벤트 전용 전설 가챠
     * 
     *===================================================*/


    //보상받기
    [Serializable]
    public class PACKET_CG_GAME_EVENT_GACHYA_REWARD_SYN : PACKET_CG_GAME_SYN
    {
        public int m_EventLotteryIndex;     //이벤트 전설 뽑기 인덱스

        public PACKET_CG_GAME_EVENT_GACHYA_REWARD_SYN()
        {
            m_PacketIndex = (int)ePACKET_CG_GAME.CG_GAME_EVENT_GACHYA_REWARD_SYN;
        }
    }

    [Serializable]
    public class PACKET_CG_GAME_EVENT_GACHYA_REWARD_ACK : PACKET_CG_GAME_ACK
    {
        /// <summary>
        /// Has no initializer, so a freshly constructed ACK holds int's default of 0 here.
        /// </summary>
        public int iEventReward ;


        public CS_MEMBER_INFO m_MemberInfo;
        public CS_MEMBER_ITEM_INFO m_MemberItemInfo;
        public int m_PetIndex;//획득한 펫의 인덱스 정보 펫이 첫번째 획득일 경우 아이템의 색상을 구분하기 위함.

        public PACKET_CG_GAME_EVENT_GACHYA_REWARD_ACK()
        {
            m_PacketIndex = (int)ePACKET_CG_GAME.CG_GAME_EVENT_GACHYA_REWARD_ACK;
        }
    }

    //이벤트 남은 리롤 회수 보기
    [Serializable]
    public class PACKET_CG_GAME_REQUEST_EVENT_TICKET_COUNT_SYN : PACKET_CG_GAME_SYN
    {
        /// <summary>
        /// Names the event for which the count is requested; the ACK answers with a single int,
        /// m_iEventTicketCount.
        /// </summary>
        public int m_iEventNo;

        public PACKET_CG_GAME_REQUEST_EVENT_TICKET_COUNT_SYN()
        {
            m_PacketIndex = (int)ePACKET_CG_GAME.CG_GAME_REQUEST_EVENT_TICKET_COUNT_SYN;
        }
    }

    [Serializable]
    public class PACKET_CG_GAME_REQUEST_EVENT_TICKET_COUNT_ACK : PACKET_CG_GAME_ACK
    {
        public int m_iEventTicketCount;

        public PACKET_CG_GAME_REQUEST_EVENT_TICKET_COUNT_ACK()
        {
            m_PacketIndex = (int)ePACKET_CG_GAME.CG_GAME_REQUEST_EVENT_TICKET_COUNT_ACK;
        }
    }
}


/*====================================================
 * 
 * 서버로 부터 강제로 부대정보 로드
 * 
 *===================================================*/
namespace Common.Packet
{
    //부대 정보
    [Serializable]
    public class PACKET_CG_GAME_REQUEST_MEMBER_BASE_INFO_SYN : PACKET_CG_GAME_SYN
    {
       
        /// <summary>
        /// Has no fields of its own, so the packet index set here is the only thing this class adds
        /// to its base.
        /// </summary>
        public PACKET_CG_GAME_REQUEST_MEMBER_BASE_INFO_SYN()
        {
            m_PacketIndex = (int)ePACKET_CG_GAME.CG_GAME_REQUEST_MEMBER_BASE_INFO_SYN;
        }
    }

    [Serializable]
    public class PACKET_CG_GAME_REQUEST_MEMBER_BASE_INFO_ACK : PACKET_CG_GAME_ACK
    {
        /// <summary>
        /// The whole CS_MEMBER_INFO is returned here, and several other ACKs in this file carry the
        /// same type.
        /// </summary>
        public CS_MEMBER_INFO m_MemberInfo;          

        public PACKET_CG_GAME_REQUEST_MEMBER_BASE_INFO_ACK()
        {
            m_PacketIndex = (int)ePACKET_CG_GAME.CG_GAME_REQUEST_MEMBER_BASE_INFO_ACK;
        }
    }
}



/*====================================================
 * 
 * 서버로 부터 강제로 유저가 보유한 유물정보 새로고침
 * 
 *===================================================*/
namespace Common.Packet
{
    //아이템 장비 정보 (유물)
    [Serializable]
    public class PACKET_CG_GAME_REQUEST_EQUIP_ITEM_INFO_SYN : PACKET_CG_GAME_SYN
    {

        /// <summary>
        /// Like the member info request above, its body is empty apart from the packet index.
        /// </summary>
        public PACKET_CG_GAME_REQUEST_EQUIP_ITEM_INFO_SYN()
        {
            m_PacketIndex = (int)ePACKET_CG_GAME.CG_GAME_REQUEST_EQUIP_ITEM_INFO_SYN;
        }
    }

    [Serializable]
    public class PACKET_CG_GAME_REQUEST_EQUIP_ITEM_INFO_ACK : PACKET_CG_GAME_ACK
    {
        public CS_ITEM_EQUIP_INFO m_ItemEquipInfo;              // 유저 아이템 장비 정보

        public PACKET_CG_GAME_REQUEST_EQUIP_ITEM_INFO_ACK()
        {
            m_PacketIndex = (int)ePACKET_CG_GAME.CG_GAME_REQUEST_EQUIP_ITEM_INFO_ACK;
        }
    }
}


/*====================================================
 * 
 * 서버로 부터 강제로 펫 강화아이템,정예화 아이템 수량
 * 
 *===================================================*/
namespace Common.Packet
{
    [Serializable]
    public class PACKET_CG_GAME_REQUEST_MEMBER_ITEM_INFO_SYN : PACKET_CG_GAME_SYN
    {
        /// <summary>
        /// A C# char is a 16-bit UTF-16 code unit, not a single byte.
        /// </summary>
        public char m_ItemType;                                 //선택한 아이템 타입

        public PACKET_CG_GAME_REQUEST_MEMBER_ITEM_INFO_SYN()
        {
            m_PacketIndex = (int)ePACKET_CG_GAME.CG_GAME_REQUEST_MEMBER_ITEM_INFO_SYN;
        }
    }

    [Serializable]
    public class PACKET_CG_GAME_REQUEST_MEMBER_ITEM_INFO_ACK : PACKET_CG_GAME_ACK
    {
        public CS_MEMBER_ITEM_INFO m_MemberItemInfo;                         // 요청 소모 아이템 개수

        public PACKET_CG_GAME_REQUEST_MEMBER_ITEM_INFO_ACK()
        {
            m_PacketIndex = (int)ePACKET_CG_GAME.CG_GAME_REQUEST_MEMBER_ITEM_INFO_ACK;
        }
    }
}



/*====================================================
 * 
 * 유물 고급 감정
 * 
 *===================================================*/
namespace Common.Packet
{
    /// <summary>
    /// Sends no fields of its own; the ACK returns member, item and equip info plus the remaining
    /// gold and the new relic's stat ID.
    /// </summary>
    [Serializable]
    public class PACKET_CG_GAME_RELIC_ADVANCED_IDENTIFY_SYN : PACKET_CG_GAME_SYN
    {

        public PACKET_CG_GAME_RELIC_ADVANCED_IDENTIFY_SYN()
        {
            m_PacketIndex = (int)ePACKET_CG_GAME.CG_GAME_RELIC_ADVANCED_IDENTIFY_SYN;
        }
    }

    [Serializable]
    public class PACKET_CG_GAME_RELIC_ADVANCED_IDENTIFY_ACK : PACKET_CG_GAME_ACK
    {
        public CS_MEMBER_INFO m_MemberInfo;                     // 최신 유저 정보
        public CS_MEMBER_ITEM_INFO m_MemberItemInfo;            // 최신 유저 소모 아이템 정보
        public CS_ITEM_EQUIP_INFO m_ItemEquipInfo;              // 유저 아이템 장비 정보
        public int m_iExceedGold;                               // 골드가 차감된 경우 차감되고 남은 골드
        public int m_iRelicIndex;                           // 새로 입수된 장비/유물의 Stat ID

        public PACKET_CG_GAME_RELIC_ADVANCED_IDENTIFY_ACK()
        {
            m_PacketIndex = (int)ePACKET_CG_GAME.CG_GAME_RELIC_ADVANCED_IDENTIFY_ACK;
        }
    }
}


/*====================================================
 * 
 * 유니크 아이템 일반 강화
 * 
 *===================================================*/
namespace Common.Packet
{
    //유물강화
    [Serializable]
    public class PACKET_CG_GAME_RELIC_ENCHANT_SYN : PACKET_CG_GAME_SYN
    {
        public int m_iEnchantItemIndex;               //강화할 유물의 인덱스 (고유 시리얼로 결정함)

        public PACKET_CG_GAME_RELIC_ENCHANT_SYN()
        {
            m_PacketIndex = (int)ePACKET_CG_GAME.CG_GAME_RELIC_ENCHANT_SYN;
        }
    }

    /// <summary>
    /// Carries the same three info blocks as the advanced identify ACK plus the bool m_bSuccess, so
    /// a failed enchant still arrives with all three info fields.
    /// </summary>
    [Serializable]
    public class PACKET_CG_GAME_RELIC_ENCHANT_ACK : PACKET_CG_GAME_ACK
    {
        public CS_MEMBER_INFO m_MemberInfo;                     // 최신 유저 정보
        public CS_MEMBER_ITEM_INFO m_MemberItemInfo;            // 최신 유저 소모 아이템 정보
        public CS_ITEM_EQUIP_INFO m_ItemEquipInfo;              // 유저 아이템 장비 정보
        public bool m_bSuccess;                     //강화 성공 여부

        public PACKET_CG_GAME_RELIC_ENCHANT_ACK()
        {
            m_PacketIndex = (int)ePACKET_CG_GAME.CG_GAME_RELIC_ENCHANT_ACK;
        }
    }
}


/*====================================================
 * 
 * 유니크 아이템 고급 강화
 * 
 *===================================================*/
namespace Common.Packet
{
    //유물 고급 강화
    [Serializable]
    public class PACKET_CG_GAME_RELIC_ADVANCED_ENCHANT_SYN : PACKET_CG_GAME_SYN
    {
        public int m_iEnchantItemIndex;               //강화할 유물의 인덱스 (고유 시리얼로 결정함)

        public PACKET_CG_GAME_RELIC_ADVANCED_ENCHANT_SYN()
        {
            m_PacketIndex = (int)ePACKET_CG_GAME.CG_GAME_RELIC_ADVANCED_ENCHANT_SYN;
        }
    }

    /// <summary>
    /// Identical to the ordinary enchant ACK except that it has no success flag.
    /// </summary>
    [Serializable]
    public class PACKET_CG_GAME_RELIC_ADVANCED_ENCHANT_ACK : PACKET_CG_GAME_ACK
    {
        public CS_MEMBER_INFO m_MemberInfo;                     // 최신 유저 정보
        public CS_MEMBER_ITEM_INFO m_MemberItemInfo;            // 최신 유저 소모 아이템 정보
        public CS_ITEM_EQUIP_INFO m_ItemEquipInfo;              // 유저 아이템 장비 정보

        public PACKET_CG_GAME_RELIC_ADVANCED_ENCHANT_ACK()
        {
            m_PacketIndex = (int)ePACKET_CG_GAME.CG_GAME_RELIC_ADVANCED_ENCHANT_ACK;
        }
    }
}



/*====================================================
 * 
 *  직매품 판매 관련 (직구)
 * 
 *===================================================*/
namespace Common.Packet
{
    /// <summary>
    /// Has an empty body; the ACK returns the list as a bare int array.
    /// </summary>
    [Serializable]
    public class PACKET_CG_GAME_DIRECT_PURCHASE_INFO_LOAD_SYN : PACKET_CG_GAME_SYN
    {
        public PACKET_CG_GAME_DIRECT_PURCHASE_INFO_LOAD_SYN()
        {
            m_PacketIndex = (int)ePACKET_CG_GAME.CG_GAME_DIRECT_PURCHASE_INFO_LOAD_SYN;
        }
    }

    [Serializable]
    public class PACKET_CG_GAME_DIRECT_PURCHASE_INFO_LOAD_ACK : PACKET_CG_GAME_ACK
    {
        /// <summary>
        /// As an array field, this holds null on a freshly constructed ACK until it is assigned, so
        /// readers should allow for both null and an empty array.
        /// </summary>
        public int[] m_pDirectSellIndex;       // 직매품 수납리스트

        public PACKET_CG_GAME_DIRECT_PURCHASE_INFO_LOAD_ACK()
        {
            m_PacketIndex = (int)ePACKET_CG_GAME.CG_GAME_DIRECT_PURCHASE_INFO_LOAD_ACK;
        }
    }

    /*====================================================
     * 
     *  직매품 구매 (새 펫)
     * 
     *===================================================*/
    [Serializable]
    public class PACKET_CG_GAME_PET_DIRECT_PURCHASE_SYN : PACKET_CG_GAME_SYN
    {
        public int m_DirectsellIndex;       // 직매품 인덱스

        public PACKET_CG_GAME_PET_DIRECT_PURCHASE_SYN()
        {
            m_PacketIndex = (int)ePACKET_CG_GAME.CG_GAME_PET_DIRECT_PURCHASE_SYN;
        }
    }

    /// <summary>
    /// Returns member info and item info but no CS_ITEM_EQUIP_INFO.
    /// </summary>
    [Serializable]
    public class PACKET_CG_GAME_PET_DIRECT_PURCHASE_ACK : PACKET_CG_GAME_ACK
    {
        public CS_MEMBER_INFO m_MemberInfo;                     // 최신 유저 정보
        public CS_MEMBER_ITEM_INFO m_MemberItemInfo;            // 최신 유저 소모 아이템 정보


        public PACKET_CG_GAME_PET_DIRECT_PURCHASE_ACK()
        {
            m_PacketIndex = (int)ePACKET_CG_GAME.CG_GAME_PET_DIRECT_PURCHASE_ACK;
        }
    }
}


/*====================================================
 * 
 * 경험치 보상 아이템 요청
 * 
 *===================================================*/
namespace Common.Packet
{

    /// <summary>
    /// Has an empty body, like the refresh requests earlier in this file.
    /// </summary>
    [Serializable]
    public class PACKET_CG_GAME_EXPERIENCE_ITEM_REQUEST_SYN : PACKET_CG_GAME_SYN
    {
        public PACKET_CG_GAME_EXPERIENCE_ITEM_REQUEST_SYN()
        {
            m_PacketIndex = (int)ePACKET_CG_GAME.CG_GAME_EXPERIENCE_ITEM_REQUEST_SYN;
        }
    }

    // 경험치 보상 요청
    [Serializable]
    public class PACKET_CG_GAME_EXPERIENCE_ITEM_REQUEST_ACK : PACKET_CG_GAME_ACK
    {
        /// <summary>
        /// A freshly constructed ACK starts at -1 in all three index fields rather than int's
        /// default of 0, so an index left unassigned is not mistaken for index 0.
        /// </summary>
        public int m_iCharacterIndex1 = -1;
        public int m_iCharacterIndex2 = -1;
        public int m_iPetIndex = -1;

        /// <summary>
        /// C# runs field initializers before the base constructor and this body, so when this body
        /// runs the three -1 values are already in place and only m_PacketIndex is set here.
        /// </summary>
        public PACKET_CG_GAME_EXPERIENCE_ITEM_REQUEST_ACK()
        {
            m_PacketIndex = (int)ePACKET_CG_GAME.CG_GAME_EXPERIENCE_ITEM_REQUEST_ACK;
        }
    }
}
