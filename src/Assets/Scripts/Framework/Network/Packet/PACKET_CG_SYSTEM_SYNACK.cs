/*
 * Defines the CG_SYSTEM packet family: two abstract bases and the concrete serializable classes
 * built on them. PACKET_CG_SYSTEM_SYN gives every request class a user number and an auth serial,
 * and PACKET_CG_SYSTEM_ACK gives every ACK an eGameResult exposed through Result. Both base
 * constructors set Category to ePACKET_CATEGORY.CG_SYSTEM. Each concrete constructor then writes
 * its own ePACKET_CG_SYSTEM value into m_PacketIndex, and because C# runs the base constructor
 * first, every instance has both its category and its index once construction finishes. Payloads
 * are plain public fields with no logic.
 */
using UnityEngine;
using System;

namespace Common.Packet
{
    // 기본 시스템 처리 SYN
    [Serializable]
    public abstract class PACKET_CG_SYSTEM_SYN : PACKET_BASE
    {
        /// <summary>
        /// A 64-bit long declared once in the base so that no request class redeclares it; no
        /// constructor here assigns it, so it stays 0 until a caller sets it.
        /// </summary>
        public long m_UserNo;           // 유저 시리얼 넘버
        /// <summary>
        /// Nothing in this file assigns it, so a freshly constructed request holds 0 here until it
        /// is filled in.
        /// </summary>
        public int m_AuthSerial;        // 로그인 인증 시리얼 번호

        /// <summary>
        /// The class is abstract, so this constructor only runs as the first step of a concrete
        /// request's constructor, before that constructor stores the packet index.
        /// </summary>
        public PACKET_CG_SYSTEM_SYN()
        {
            // Category is inherited from PACKET_BASE, and setting it here means no concrete
            // request has to set it itself.
            Category = ePACKET_CATEGORY.CG_SYSTEM;
        }
    }

    // 기본 시스템 처리 ACK
    [Serializable]
    public abstract class PACKET_CG_SYSTEM_ACK : PACKET_BASE
    {
        // 서버로부터의 응답 결과
        eGameResult m_Result;
        /// <summary>
        /// Wraps the private m_Result with a plain get and set, so subclasses and other code reach
        /// it only through this property; m_Result has no initializer and starts at eGameResult's
        /// zero value.
        /// </summary>
        public eGameResult Result   
        { 
            get { return m_Result; }
            set { m_Result = value; } 
        }

        /// <summary>
        /// Sets the same CG_SYSTEM category as the SYN base, so SYN and ACK classes of this family
        /// share a category and are told apart by their packet index and base fields.
        /// </summary>
        public PACKET_CG_SYSTEM_ACK()
        {
            Category = ePACKET_CATEGORY.CG_SYSTEM;
        }
    }

    // 서버 시간 체크 SYN
    [Serializable]
    public class PACKET_CG_SYSTEM_REQUEST_SERVER_TIME_SYN : PACKET_CG_SYSTEM_SYN
    {
        /// <summary>
        /// An empty request; it carries only the inherited user number and auth serial.
        /// </summary>
        public PACKET_CG_SYSTEM_REQUEST_SERVER_TIME_SYN()
        {
            m_PacketIndex = (int)ePACKET_CG_SYSTEM.CG_SYSTEM_REQUEST_SERVER_TIME_SYN;
        }
    }

    // 서버 시간 체크 ACK
    [Serializable]
    public class PACKET_CG_SYSTEM_REQUEST_SERVER_TIME_ACK : PACKET_CG_SYSTEM_ACK
    {
        /// <summary>
        /// The DateTime is kept exactly as assigned, and this class does no time-zone conversion,
        /// so its Kind depends on whatever produced the value.
        /// </summary>
        public DateTime m_ServerTime;       // 서버 시간

        public PACKET_CG_SYSTEM_REQUEST_SERVER_TIME_ACK()
        {
            m_PacketIndex = (int)ePACKET_CG_SYSTEM.CG_SYSTEM_REQUEST_SERVER_TIME_ACK;
        }
    }

    /// <summary>
    /// Uses a byte flag rather than a bool; the matching ACK below carries nothing beyond the
    /// inherited Result.
    /// </summary>
    [Serializable]
    public class PACKET_CG_SYSTEM_DRILLTICKET_REFUSE_UPDATE_SYN : PACKET_CG_SYSTEM_SYN
    {
        public byte m_IsRefuse;             // 거부하면 1 그렇지 않으면 0

        public PACKET_CG_SYSTEM_DRILLTICKET_REFUSE_UPDATE_SYN()
        {
            m_PacketIndex = (int)ePACKET_CG_SYSTEM.CG_SYSTEM_DRILLTICKET_REFUSE_UPDATE_SYN;
        }
    }

    // 드릴 티켓 거부 ACK
    [Serializable]
    public class PACKET_CG_SYSTEM_DRILLTICKET_REFUSE_UPDATE_ACK : PACKET_CG_SYSTEM_ACK
    {
        public PACKET_CG_SYSTEM_DRILLTICKET_REFUSE_UPDATE_ACK()
        {
            m_PacketIndex = (int)ePACKET_CG_SYSTEM.CG_SYSTEM_DRILLTICKET_REFUSE_UPDATE_ACK;
        }
    }

    /// <summary>
    /// Sends no fields; the ACK returns reward availability, a streak count and three info blocks.
    /// </summary>
    [Serializable]
    public class PACKET_CG_SYSTEM_ATTENDANCE_REWARD_SYN : PACKET_CG_SYSTEM_SYN
    {
        public PACKET_CG_SYSTEM_ATTENDANCE_REWARD_SYN()
        {
            m_PacketIndex = (int)ePACKET_CG_SYSTEM.CG_SYSTEM_ATTENDANCE_REWARD_SYN;
        }
    }

    // 출석부 정보
    [Serializable]
    public class PACKET_CG_SYSTEM_ATTENDANCE_REWARD_ACK : PACKET_CG_SYSTEM_ACK
    {
        /// <summary>
        /// A byte used as a flag, and this class does not restrict it to 0 or 1.
        /// </summary>
        public byte m_bAbleReward;          // 보상가능  여부
        public int m_iDayCount;             // 출석체크 연속 횟수

        public CS_MEMBER_INFO m_MemberInfo;          // 최신 유저 정보
        public CS_MEMBER_ITEM_INFO m_MemberItemInfo;    // 최신 유저 아이템 정보
        public CS_ITEM_EQUIP_INFO m_ItemEquipInfo;     // 아이템 보유 정보

        public PACKET_CG_SYSTEM_ATTENDANCE_REWARD_ACK()
        {
            m_PacketIndex = (int)ePACKET_CG_SYSTEM.CG_SYSTEM_ATTENDANCE_REWARD_ACK;
        }
    }

    /*====================================================
     * 
     * 공지사항 요청
     * 
     *===================================================*/

    [Serializable]
    public class PACKET_CG_SYSTEM_REQUEST_NOTICE_SYN : PACKET_CG_SYSTEM_SYN
    {
        /// <summary>
        /// An empty request; the ACK returns notices and events as two separate arrays.
        /// </summary>
        public PACKET_CG_SYSTEM_REQUEST_NOTICE_SYN()
        {
            m_PacketIndex = (int)ePACKET_CG_SYSTEM.CG_SYSTEM_REQUEST_NOTICE_SYN;
        }
    }

    [Serializable]
    public class PACKET_CG_SYSTEM_REQUEST_NOTICE_ACK : PACKET_CG_SYSTEM_ACK
    {
        /// <summary>
        /// Both arrays are null on a new instance, and nothing here ties their lengths together, so
        /// the notice list and the event list can differ in size.
        /// </summary>
        public CS_GAME_NOTICE_INFO[] m_Notices;
        public CS_GAME_EVENT_INFO[] m_EventInfo;

        public PACKET_CG_SYSTEM_REQUEST_NOTICE_ACK()
        {
            m_PacketIndex = (int)ePACKET_CG_SYSTEM.CG_SYSTEM_REQUEST_NOTICE_ACK;
        }
    }

    /*====================================================
     * 
     * 게임 옵션 저장
     * 
     *===================================================*/

    [Serializable]
    public class PACKET_CG_SYSTEM_OPTION_SAVE_SYN : PACKET_CG_SYSTEM_SYN
    {
        /// <summary>
        /// The whole CS_USER_OPTION_INFO is sent, and the ACK returns only the inherited Result.
        /// </summary>
        public CS_USER_OPTION_INFO m_UserOption;

        public PACKET_CG_SYSTEM_OPTION_SAVE_SYN()
        {
            m_PacketIndex = (int)ePACKET_CG_SYSTEM.CG_SYSTEM_OPTION_SAVE_SYN;
        }
    }

    // 저장 결과
    [Serializable]
    public class PACKET_CG_SYSTEM_OPTION_SAVE_ACK : PACKET_CG_SYSTEM_ACK
    {
        public PACKET_CG_SYSTEM_OPTION_SAVE_ACK()
        {
            m_PacketIndex = (int)ePACKET_CG_SYSTEM.CG_SYSTEM_OPTION_SAVE_ACK;
        }
    }



    /*====================================================
     * 
     * 튜토리얼 완료 보상 요청
     * 
     *===================================================*/
    [Serializable]
    public class PACKET_CG_SYSTEM_TUTORIAL_REWARD_SYN : PACKET_CG_SYSTEM_SYN
    {
        /// <summary>
        /// An empty request; the ACK reports gold and relic points as two ints.
        /// </summary>
        public PACKET_CG_SYSTEM_TUTORIAL_REWARD_SYN()
        {
            m_PacketIndex = (int)ePACKET_CG_SYSTEM.CG_SYSTEM_TUTORIAL_REWARD_SYN;
        }
    }

    // 보상 내용   
    [Serializable]
    public class PACKET_CG_SYSTEM_TUTORIAL_REWARD_ACK : PACKET_CG_SYSTEM_ACK
    {
        public int m_iGold;
        public int m_iRelicPoint;

        public PACKET_CG_SYSTEM_TUTORIAL_REWARD_ACK()
        {
            m_PacketIndex = (int)ePACKET_CG_SYSTEM.CG_SYSTEM_TUTORIAL_REWARD_ACK;
        }
    }



    /*====================================================
     * 
     * 쿠폰 사용시 보상 요청
     * 
     *===================================================*/
    [Serializable]
    public class PACKET_CG_SYSTEM_EVENT_COUPON_REWARD_SYN : PACKET_CG_SYSTEM_SYN
    {
        /// <summary>
        /// Has no initializer, so unlike m_RecommendServiceNo further down, this starts as null on
        /// a new instance.
        /// </summary>
        public string m_CouponNo; // 난수 쿠폰
        public PACKET_CG_SYSTEM_EVENT_COUPON_REWARD_SYN()
        {
            m_PacketIndex = (int)ePACKET_CG_SYSTEM.CG_SYSTEM_EVENT_COUPON_REWARD_SYN;
        }
    }

    // 결과
    [Serializable]
    public class PACKET_CG_SYSTEM_EVENT_COUPON_REWARD_ACK : PACKET_CG_SYSTEM_ACK
    {
        /// <summary>
        /// Carries nothing but the inherited Result.
        /// </summary>
        public PACKET_CG_SYSTEM_EVENT_COUPON_REWARD_ACK()
        {
            m_PacketIndex = (int)ePACKET_CG_SYSTEM.CG_SYSTEM_EVENT_COUPON_REWARD_ACK;
        }
    }


    /*====================================================
      * 
      * 랭킹 주차 정보 요청
      * 
      *===================================================*/
    [Serializable]
    public class PACKET_CG_SYSTEM_REQUEST_RANKING_WEEK_INFO_SYN : PACKET_CG_SYSTEM_SYN
    {
        public PACKET_CG_SYSTEM_REQUEST_RANKING_WEEK_INFO_SYN()
        {
            m_PacketIndex = (int)ePACKET_CG_SYSTEM.CG_SYSTEM_REQUEST_RANKING_WEEK_INFO_SYN;
        }
    }

    // 결과
    [Serializable]
    public class PACKET_CG_SYSTEM_REQUEST_RANKING_WEEK_INFO_ACK : PACKET_CG_SYSTEM_ACK
    {
        /// <summary>
        /// Holds a single CS_WEEK_BASE_INFO, and its request sends no fields of its own.
        /// </summary>
        public CS_WEEK_BASE_INFO m_WeekInfo;
        public PACKET_CG_SYSTEM_REQUEST_RANKING_WEEK_INFO_ACK()
        {
            m_PacketIndex = (int)ePACKET_CG_SYSTEM.CG_SYSTEM_REQUEST_RANKING_WEEK_INFO_ACK;
        }
    }


    /*====================================================
    * 
    * IOS 리뷰 활성화 상태
    * 
    *===================================================*/
    [Serializable]
    public class PACKET_CG_SYSTEM_REQUEST_IOS_REVIEW_FLAG_SYN : PACKET_CG_SYSTEM_SYN
    {
        public PACKET_CG_SYSTEM_REQUEST_IOS_REVIEW_FLAG_SYN()
        {
            m_PacketIndex = (int)ePACKET_CG_SYSTEM.CG_SYSTEM_REQUEST_IOS_REVIEW_FLAG_SYN;
        }
    }

    // 결과
    [Serializable]
    public class PACKET_CG_SYSTEM_REQUEST_IOS_REVIEW_FLAG_ACK : PACKET_CG_SYSTEM_ACK
    {
        /// <summary>
        /// A byte flag, like the other flags in this file, rather than a bool.
        /// </summary>
        public byte m_bIOSReviewOn;
        public PACKET_CG_SYSTEM_REQUEST_IOS_REVIEW_FLAG_ACK()
        {
            m_PacketIndex = (int)ePACKET_CG_SYSTEM.CG_SYSTEM_REQUEST_IOS_REVIEW_FLAG_ACK;
        }
    }
    /*====================================================
     * 
     * 이벤트 정보 요청
     * 
     *===================================================*/

    [Serializable]
    public class PACKET_CG_SYSTEM_REQUEST_EVENT_INFO_SYN : PACKET_CG_SYSTEM_SYN
    {
        /// <summary>
        /// An empty request whose ACK returns only the event array.
        /// </summary>
        public PACKET_CG_SYSTEM_REQUEST_EVENT_INFO_SYN()
        {
            m_PacketIndex = (int)ePACKET_CG_SYSTEM.CG_SYSTEM_REQUEST_EVENT_INFO_SYN;
        }
    }

    [Serializable]
    public class PACKET_CG_SYSTEM_REQUEST_EVENT_INFO_ACK : PACKET_CG_SYSTEM_ACK
    {
        /// <summary>
        /// The same CS_GAME_EVENT_INFO array type as the notice ACK's m_EventInfo, here sent on its
        /// own.
        /// </summary>
        public CS_GAME_EVENT_INFO[] m_EventInfo;

        public PACKET_CG_SYSTEM_REQUEST_EVENT_INFO_ACK()
        {
            m_PacketIndex = (int)ePACKET_CG_SYSTEM.CG_SYSTEM_REQUEST_EVENT_INFO_ACK;
        }
    }

    /*====================================================
     * 
     * 리뷰 보상 요청
     * 
     *===================================================*/
    [Serializable]
    public class PACKET_CG_SYSTEM_REQUEST_REVIEW_REWARD_SYN : PACKET_CG_SYSTEM_SYN
    {
        /// <summary>
        /// An empty request; the reward amount comes back as one int.
        /// </summary>
        public PACKET_CG_SYSTEM_REQUEST_REVIEW_REWARD_SYN()
        {
            m_PacketIndex = (int)ePACKET_CG_SYSTEM.CG_SYSTEM_REQUEST_REVIEW_REWARD_SYN;
        }
    }

    // 보상 내용   
    [Serializable]
    public class PACKET_CG_SYSTEM_REQUEST_REVIEW_REWARD_ACK : PACKET_CG_SYSTEM_ACK
    {
        public int m_DrillStone; // 지급된 드릴의 증표

        public PACKET_CG_SYSTEM_REQUEST_REVIEW_REWARD_ACK()
        {
            m_PacketIndex = (int)ePACKET_CG_SYSTEM.CG_SYSTEM_REQUEST_REVIEW_REWARD_ACK;
        }
    }

    /*====================================================
     * 
     * 내 점수 보기
     * 
     *===================================================*/
    [Serializable]
    public class PACKET_CG_SYSTEM_MY_RANKING_LOAD_SYN : PACKET_CG_SYSTEM_SYN
    {
        /// <summary>
        /// Sends no fields; the ACK returns a total count and the caller's own CS_BEST_SCORE_INFO.
        /// </summary>
        public PACKET_CG_SYSTEM_MY_RANKING_LOAD_SYN()
        {
            m_PacketIndex = (int)ePACKET_CG_SYSTEM.CG_SYSTEM_MY_RANKING_LOAD_SYN;
        }
    }

    [Serializable]
    public class PACKET_CG_SYSTEM_MY_RANKING_LOAD_ACK : PACKET_CG_SYSTEM_ACK
    {
        public int m_iTotalCount;       // 전체 카운트 숫자
        public CS_BEST_SCORE_INFO m_MyScore;// 요청한 유저의 정보

        public PACKET_CG_SYSTEM_MY_RANKING_LOAD_ACK()
        {
            m_PacketIndex = (int)ePACKET_CG_SYSTEM.CG_SYSTEM_MY_RANKING_LOAD_ACK;
        }
    }

    /*====================================================
     * 
     * 전체 랭킹 보기
     * 
     *===================================================*/
    [Serializable]
    public class PACKET_CG_SYSTEM_TOTAL_RANKING_LOAD_SYN : PACKET_CG_SYSTEM_SYN
    {
        public int m_Page;// 요청할 랭킹 페이지

        public PACKET_CG_SYSTEM_TOTAL_RANKING_LOAD_SYN()
        {
            m_PacketIndex = (int)ePACKET_CG_SYSTEM.CG_SYSTEM_TOTAL_RANKING_LOAD_SYN;
        }
    }

    [Serializable]
    public class PACKET_CG_SYSTEM_TOTAL_RANKING_LOAD_ACK : PACKET_CG_SYSTEM_ACK
    {
        /// <summary>
        /// The total count and m_MyScore match the my-ranking ACK, and m_PageScore is the only
        /// field this ACK adds.
        /// </summary>
        public int m_iTotalCount;       // 전체 카운트 숫자
        public CS_BEST_SCORE_INFO m_MyScore;// 요청한 유저의 정보
        /// <summary>
        /// As an array, this is null on a new instance, and this class does not tie its length to
        /// m_iTotalCount.
        /// </summary>
        public CS_BEST_SCORE_INFO[] m_PageScore; //요청 페이지에 따른 리스트 전달

        public PACKET_CG_SYSTEM_TOTAL_RANKING_LOAD_ACK()
        {
            m_PacketIndex = (int)ePACKET_CG_SYSTEM.CG_SYSTEM_TOTAL_RANKING_LOAD_ACK;
        }
    }



    /*====================================================
     * 
     * 크로스 배너 진행 정보를 요청
     * 
     *===================================================*/
    [Serializable]
    public class PACKET_CG_SYSTEM_CROSS_BANNER_INFO_LOAD_SYN : PACKET_CG_SYSTEM_SYN
    {
        /// <summary>
        /// An empty request; the ACK reports a bool and an eCrossBannerState.
        /// </summary>
        public PACKET_CG_SYSTEM_CROSS_BANNER_INFO_LOAD_SYN()
        {
            m_PacketIndex = (int)ePACKET_CG_SYSTEM.CG_SYSTEM_CROSS_BANNER_INFO_LOAD_SYN;
        }
    }

    // 결과
    [Serializable]
    public class PACKET_CG_SYSTEM_CROSS_BANNER_INFO_LOAD_ACK : PACKET_CG_SYSTEM_ACK
    {
        /// <summary>
        /// The flag and the state are separate fields, and nothing in this class keeps them
        /// consistent with each other.
        /// </summary>
        public bool m_bIsDoingCrossBanner;
        public eCrossBannerState m_State;

        public PACKET_CG_SYSTEM_CROSS_BANNER_INFO_LOAD_ACK()
        {
            m_PacketIndex = (int)ePACKET_CG_SYSTEM.CG_SYSTEM_CROSS_BANNER_INFO_LOAD_ACK;
        }
    }

    /*====================================================
     * 
     * 크로스 배너 클릭 
     * 
     *===================================================*/
    [Serializable]
    public class PACKET_CG_SYSTEM_CROSS_BANNER_CLICK_SYN : PACKET_CG_SYSTEM_SYN
    {
        public PACKET_CG_SYSTEM_CROSS_BANNER_CLICK_SYN()
        {
            m_PacketIndex = (int)ePACKET_CG_SYSTEM.CG_SYSTEM_CROSS_BANNER_CLICK_SYN;
        }
    }

    [Serializable]
    public class PACKET_CG_SYSTEM_CROSS_BANNER_CLICK_ACK : PACKET_CG_SYSTEM_ACK
    {
        /// <summary>
        /// The click ACK returns only the state, while the reward ACK below also carries
        /// CS_MEMBER_INFO.
        /// </summary>
        public eCrossBannerState m_State;

        public PACKET_CG_SYSTEM_CROSS_BANNER_CLICK_ACK()
        {
            m_PacketIndex = (int)ePACKET_CG_SYSTEM.CG_SYSTEM_CROSS_BANNER_CLICK_ACK;
        }
    }

    /*====================================================
     * 
     * 크로스 배너 보상 
     * 
     *===================================================*/
    [Serializable]
    public class PACKET_CG_SYSTEM_CROSS_BANNER_REWARD_SYN : PACKET_CG_SYSTEM_SYN
    {
        public PACKET_CG_SYSTEM_CROSS_BANNER_REWARD_SYN()
        {
            m_PacketIndex = (int)ePACKET_CG_SYSTEM.CG_SYSTEM_CROSS_BANNER_REWARD_SYN;
        }
    }

    [Serializable]
    public class PACKET_CG_SYSTEM_CROSS_BANNER_REWARD_ACK : PACKET_CG_SYSTEM_ACK
    {
        /// <summary>
        /// Carries the state together with the member info, so one ACK holds both.
        /// </summary>
        public eCrossBannerState m_State;
        public CS_MEMBER_INFO m_MemberInfo;

        public PACKET_CG_SYSTEM_CROSS_BANNER_REWARD_ACK()
        {
            m_PacketIndex = (int)ePACKET_CG_SYSTEM.CG_SYSTEM_CROSS_BANNER_REWARD_ACK;
        }
    }

    /*====================================================
     * 
     * 퀘스트 진행 정보를 요청
     * 
     *===================================================*/
    [Serializable]
    public class PACKET_CG_SYSTEM_QUEST_INFO_LOAD_SYN : PACKET_CG_SYSTEM_SYN
    {
        /// <summary>
        /// An empty request; progress comes back as an array.
        /// </summary>
        public PACKET_CG_SYSTEM_QUEST_INFO_LOAD_SYN()
        {
            m_PacketIndex = (int)ePACKET_CG_SYSTEM.CG_SYSTEM_QUEST_INFO_LOAD_SYN;
        }
    }

    // 결과
    [Serializable]
    public class PACKET_CG_SYSTEM_QUEST_INFO_LOAD_ACK : PACKET_CG_SYSTEM_ACK
    {
        /// <summary>
        /// An array of CS_QUEST_INFO that is null on a freshly constructed instance until it is
        /// assigned.
        /// </summary>
        public CS_QUEST_INFO[] m_pQuestInfo;

        public PACKET_CG_SYSTEM_QUEST_INFO_LOAD_ACK()
        {
            m_PacketIndex = (int)ePACKET_CG_SYSTEM.CG_SYSTEM_QUEST_INFO_LOAD_ACK;
        }
    }

    /*====================================================
     * 
     * 퀘스트 수락를 요청
     * 
     *===================================================*/
    [Serializable]
    public class PACKET_CG_SYSTEM_QUEST_ACCEPT_SYN : PACKET_CG_SYSTEM_SYN
    {
        /// <summary>
        /// Lets several quest indices be accepted in one request; the ACK has only the inherited
        /// Result, so it gives no per-quest outcome.
        /// </summary>
        public int[] m_iQuestArray;

        public PACKET_CG_SYSTEM_QUEST_ACCEPT_SYN()
        {
            m_PacketIndex = (int)ePACKET_CG_SYSTEM.CG_SYSTEM_QUEST_ACCEPT_SYN;
        }
    }

    // 결과
    [Serializable]
    public class PACKET_CG_SYSTEM_QUEST_ACCEPT_ACK : PACKET_CG_SYSTEM_ACK
    {
        public PACKET_CG_SYSTEM_QUEST_ACCEPT_ACK()
        {
            m_PacketIndex = (int)ePACKET_CG_SYSTEM.CG_SYSTEM_QUEST_ACCEPT_ACK;
        }
    }

    /*====================================================
     * 
     * 퀘스트 보상을 요청
     * 
     *===================================================*/
    [Serializable]
    public class PACKET_CG_SYSTEM_QUEST_REWARD_SYN : PACKET_CG_SYSTEM_SYN
    {
        /// <summary>
        /// A single int index, unlike the accept request's array.
        /// </summary>
        public int m_iQuestIndex;

        public PACKET_CG_SYSTEM_QUEST_REWARD_SYN()
        {
            m_PacketIndex = (int)ePACKET_CG_SYSTEM.CG_SYSTEM_QUEST_REWARD_SYN;
        }
    }

    // 결과
    [Serializable]
    public class PACKET_CG_SYSTEM_QUEST_REWARD_ACK : PACKET_CG_SYSTEM_ACK
    {
        public CS_MEMBER_INFO m_MemberInfo;          // 최신 유저 정보
        public CS_MEMBER_ITEM_INFO m_MemberItemInfo;    // 획득한 아이템 존재시 
        public CS_ITEM_EQUIP_INFO m_ItemEquipInfo;     // 아이템 보유 정보


        public PACKET_CG_SYSTEM_QUEST_REWARD_ACK()
        {
            m_PacketIndex = (int)ePACKET_CG_SYSTEM.CG_SYSTEM_QUEST_REWARD_ACK;
        }
    }

    /*====================================================
     * 
     * 공지사항 닫기 시에 오늘 하루 안 보기를 체크하게 되면 해당 공지의 인덱스와 체크한 일 수를 보냄.
     *  
     *===================================================*/

    [Serializable]
    public class PACKET_CG_SYSTEM_NOTICE_NOT_VIEW_SAVE_SYN : PACKET_CG_SYSTEM_SYN
    {
        public int m_iNoticeIndex;  // 공지사항의 인덱스
        public int m_ExpiredDay;    // 만료될 일 수

        public PACKET_CG_SYSTEM_NOTICE_NOT_VIEW_SAVE_SYN()
        {
            m_PacketIndex = (int)ePACKET_CG_SYSTEM.CG_SYSTEM_NOTICE_NOT_VIEW_SAVE_SYN;
        }
    }

    // 저장 결과
    [Serializable]
    public class PACKET_CG_SYSTEM_NOTICE_NOT_VIEW_SAVE_ACK : PACKET_CG_SYSTEM_ACK
    {
        public PACKET_CG_SYSTEM_NOTICE_NOT_VIEW_SAVE_ACK()
        {
            m_PacketIndex = (int)ePACKET_CG_SYSTEM.CG_SYSTEM_NOTICE_NOT_VIEW_SAVE_ACK;
        }
    }

    /*====================================================
     * 
     * 공지사항 팝업 시 오늘 하루안보기 갱신 
     * 
     *===================================================*/

    [Serializable]
    public class PACKET_CG_SYSTEM_NOTICE_NOT_VIEW_LOAD_SYN : PACKET_CG_SYSTEM_SYN
    {

        /// <summary>
        /// An empty request; the ACK returns the saved entries as an array of
        /// CS_NOTICE_NOT_VIEW_LIST_INFO.
        /// </summary>
        public PACKET_CG_SYSTEM_NOTICE_NOT_VIEW_LOAD_SYN()
        {
            m_PacketIndex = (int)ePACKET_CG_SYSTEM.CG_SYSTEM_NOTICE_NOT_VIEW_LOAD_SYN;
        }
    }

    [Serializable]
    public class PACKET_CG_SYSTEM_NOTICE_NOT_VIEW_LOAD_ACK : PACKET_CG_SYSTEM_ACK
    {
        /// <summary>
        /// Null on a new instance until assigned, like the other array fields in this file.
        /// </summary>
        public CS_NOTICE_NOT_VIEW_LIST_INFO[] m_NoticeNotViewList;

        public PACKET_CG_SYSTEM_NOTICE_NOT_VIEW_LOAD_ACK()
        {
            m_PacketIndex = (int)ePACKET_CG_SYSTEM.CG_SYSTEM_NOTICE_NOT_VIEW_LOAD_ACK;
        }
    }

    /*====================================================
     * 
     * 데일리퀘스트 진행 정보를 요청
     * 
     *===================================================*/
    [Serializable]
    public class PACKET_CG_SYSTEM_QUEST_DAILY_INFO_LOAD_SYN : PACKET_CG_SYSTEM_SYN
    {
        /// <summary>
        /// Same shape as the quest info load pair, using the daily quest info type instead.
        /// </summary>
        public PACKET_CG_SYSTEM_QUEST_DAILY_INFO_LOAD_SYN()
        {
            m_PacketIndex = (int)ePACKET_CG_SYSTEM.CG_SYSTEM_QUEST_DAILY_INFO_LOAD_SYN;
        }
    }

    // 결과
    [Serializable]
    public class PACKET_CG_SYSTEM_QUEST_DAILY_INFO_LOAD_ACK : PACKET_CG_SYSTEM_ACK
    {
        /// <summary>
        /// Holds CS_QUEST_DAILY_INFO elements rather than CS_QUEST_INFO, so the two load ACKs are
        /// not interchangeable.
        /// </summary>
        public CS_QUEST_DAILY_INFO[] m_pQuestInfo;

        public PACKET_CG_SYSTEM_QUEST_DAILY_INFO_LOAD_ACK()
        {
            m_PacketIndex = (int)ePACKET_CG_SYSTEM.CG_SYSTEM_QUEST_DAILY_INFO_LOAD_ACK;
        }
    }

    /*====================================================
     * 
     * 데일리퀘스트 보상을 요청
     * 
     *===================================================*/
    [Serializable]
    public class PACKET_CG_SYSTEM_QUEST_DAILY_REWARD_SYN : PACKET_CG_SYSTEM_SYN
    {
        /// <summary>
        /// Unlike the general and event quest reward requests, this one also sends a slot.
        /// </summary>
        public int m_iQuestIndex;
        /// <summary>
        /// A byte, so the slot is limited to 0–255.
        /// </summary>
        public byte m_bySlot;

        public PACKET_CG_SYSTEM_QUEST_DAILY_REWARD_SYN()
        {
            m_PacketIndex = (int)ePACKET_CG_SYSTEM.CG_SYSTEM_QUEST_DAILY_REWARD_SYN;
        }
    }

    // 결과
    [Serializable]
    public class PACKET_CG_SYSTEM_QUEST_DAILY_REWARD_ACK : PACKET_CG_SYSTEM_ACK
    {
        public CS_MEMBER_INFO m_MemberInfo;          // 최신 유저 정보
        public CS_MEMBER_ITEM_INFO m_MemberItemInfo;    // 획득한 아이템 존재시 
        public CS_ITEM_EQUIP_INFO m_ItemEquipInfo;     // 아이템 보유 정보


        public PACKET_CG_SYSTEM_QUEST_DAILY_REWARD_ACK()
        {
            m_PacketIndex = (int)ePACKET_CG_SYSTEM.CG_SYSTEM_QUEST_DAILY_REWARD_ACK;
        }
    }
    /*====================================================
     * 
     * 이벤트 퀘스트 진행정보 요청
     * 
     *===================================================*/
    [Serializable]
    public class PACKET_CG_SYSTEM_QUEST_EVENT_INFO_LOAD_SYN : PACKET_CG_SYSTEM_SYN
    {
        /// <summary>
        /// Same layout as the quest and daily quest load pairs, using CS_QUEST_EVENT_INFO.
        /// </summary>
        public PACKET_CG_SYSTEM_QUEST_EVENT_INFO_LOAD_SYN()
        {
            m_PacketIndex = (int)ePACKET_CG_SYSTEM.CG_SYSTEM_QUEST_EVENT_INFO_LOAD_SYN;
        }
    }

    // 결과
    [Serializable]
    public class PACKET_CG_SYSTEM_QUEST_EVENT_INFO_LOAD_ACK : PACKET_CG_SYSTEM_ACK
    {
        public CS_QUEST_EVENT_INFO[] m_pQuestInfo;

        public PACKET_CG_SYSTEM_QUEST_EVENT_INFO_LOAD_ACK()
        {
            m_PacketIndex = (int)ePACKET_CG_SYSTEM.CG_SYSTEM_QUEST_EVENT_INFO_LOAD_ACK;
        }
    }

    /*====================================================
     * 
     * 이벤트 퀘스트 보상을 요청
     * 
     *===================================================*/
    [Serializable]
    public class PACKET_CG_SYSTEM_QUEST_EVENT_REWARD_SYN : PACKET_CG_SYSTEM_SYN
    {
        /// <summary>
        /// A single int index, the same as in the general quest reward request.
        /// </summary>
        public int m_iQuestIndex;

        public PACKET_CG_SYSTEM_QUEST_EVENT_REWARD_SYN()
        {
            m_PacketIndex = (int)ePACKET_CG_SYSTEM.CG_SYSTEM_QUEST_EVENT_REWARD_SYN;
        }
    }

    // 결과
    [Serializable]
    public class PACKET_CG_SYSTEM_QUEST_EVENT_REWARD_ACK : PACKET_CG_SYSTEM_ACK
    {
        public CS_MEMBER_INFO m_MemberInfo;          // 최신 유저 정보
        public CS_MEMBER_ITEM_INFO m_MemberItemInfo;    // 획득한 아이템 존재시 
        public CS_ITEM_EQUIP_INFO m_ItemEquipInfo;     // 아이템 보유 정보


        public PACKET_CG_SYSTEM_QUEST_EVENT_REWARD_ACK()
        {
            m_PacketIndex = (int)ePACKET_CG_SYSTEM.CG_SYSTEM_QUEST_EVENT_REWARD_ACK;
        }
    }

    /*====================================================
     * 
     * 영구 추천 보상 요청
     * 
     *===================================================*/
    [Serializable]
    public class PACKET_CG_SYSTEM_RECOMMENDATION_REWARD_SYN : PACKET_CG_SYSTEM_SYN
    {
        /// <summary>
        /// Initialised to string.Empty, so a new instance does not start with null here, unlike
        /// m_CouponNo.
        /// </summary>
        public string m_RecommendServiceNo = string.Empty;// 추천코드

        public PACKET_CG_SYSTEM_RECOMMENDATION_REWARD_SYN()
        {
            m_PacketIndex = (int)ePACKET_CG_SYSTEM.CG_SYSTEM_RECOMMENDATION_REWARD_SYN;
        }
    }

    // 결과
    [Serializable]
    public class PACKET_CG_SYSTEM_RECOMMENDATION_REWARD_ACK : PACKET_CG_SYSTEM_ACK
    {
        public CS_MEMBER_INFO m_MemberInfo;          // 최신 유저 정보
        public CS_MEMBER_ITEM_INFO m_MemberItemInfo;    // 획득한 아이템 존재시 
        public CS_ITEM_EQUIP_INFO m_ItemEquipInfo;     // 아이템 보유 정보


        public PACKET_CG_SYSTEM_RECOMMENDATION_REWARD_ACK()
        {
            m_PacketIndex = (int)ePACKET_CG_SYSTEM.CG_SYSTEM_RECOMMENDATION_REWARD_ACK;
        }
    }

    /*====================================================
    * 
    * 서버 체크를 위한 heartbeat
    * 
    *===================================================*/
    // 하트비트 SYN
    [Serializable]
    public class PACKET_CG_SYSTEM_HEART_BEAT_SYN : PACKET_CG_SYSTEM_SYN
    {
        /// <summary>
        /// An empty request; the inherited user number and auth serial are its only content.
        /// </summary>
        public PACKET_CG_SYSTEM_HEART_BEAT_SYN()
        {
            m_PacketIndex = (int)ePACKET_CG_SYSTEM.CG_SYSTEM_HEART_BEAT_SYN;
        }
    }

    // 하트비트 ACK
    [Serializable]
    public class PACKET_CG_SYSTEM_HEART_BEAT_ACK : PACKET_CG_SYSTEM_ACK
    {
        /// <summary>
        /// Carries nothing beyond the inherited Result.
        /// </summary>
        public PACKET_CG_SYSTEM_HEART_BEAT_ACK()
        {
            m_PacketIndex = (int)ePACKET_CG_SYSTEM.CG_SYSTEM_HEART_BEAT_ACK;
        }
    }
}
