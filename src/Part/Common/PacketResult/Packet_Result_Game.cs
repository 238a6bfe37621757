using UnityEngine;


namespace Common.Packet
{
	/// <summary>
	/// 패킷 사용자 결과 Packet Result
	/// </summary>
	public enum eGameResult : int
	{

		eGameResult_Success					= 0,

		eGameResult_Failed					= 1,





		//DB
		eGameResult_DB_ERROR				= 2,


		//Null
		eGameResult_Packet_Null				= 3,


		//인증문제
		eGameResult_Invalid_AuthSerial		= 4,		/// AuthSerialNumber가 없는것.

		eGameResult_Expired_AuthSerial		= 5,		/// AuthSerialNumber 시간 초과.





		//테이블 문제
		eGameResult_Invalid_Table			= 10,

		eGameResult_Invalid_Table_Data		= 11,



		// 로직 오류




		eGameResult_Max_Level				= 21,

		eGameResult_Invalid_Goods_Type		= 22,

		eGameResult_Invalid_Reward_Type		= 23,

		eGameResult_CanNot_Buy_From_Store	= 24,		/// 구매할 수 없는 아이템이 넘어옴

		eGameResult_Invalid_Billing_Info	= 25,		/// 잘못된 인자값 요청.



		//기획실 실수

		eGameResult_Mistake_Designer		= 26,



		eGameResult_Did_Not_Game_Start		= 27,		/// 게임시작 메세지 없이 오픈박스,원아이템포기,원중도포기 보낼 때.

		eGameResult_Not_Enough_Event_Ticket = 28,		/// 이벤트 티켓이 부족할 때

		eGameResult_Already_Max_Level		= 29,		/// 이미 최대 레벨일 때



		eGameResult_Different_Count_IO		= 30,		/// Shop Item Cloce In/Out 카운트 안맞을 때



		eGameResult_ZENRILIA_Error				= 31,

		eGameResult_Invalid_Period			= 32,		/// 기간에 해당하지 않는 작업일 때

		eGameResult_Has_Not_Cross_Banner	= 33,		/// 크로스 배너 보유하지 않은 경우.

		eGameResult_Already_Rewarded		= 34,		/// 이미 보상 처리된 작업 일 때.

		eGameResult_Invalid_Banner_State	= 35,		/// 크로스 배너 상태가 유효하지 않음.

		eGameResult_Not_Member_To_Banner	= 36,		/// 크로스 배너에 가입되어 있지 않은 경우.

		eGameResult_Already_Banner_Join		= 37,		/// 이미 크로스 배너에 가입되어 있는 상태.


        /// <summary>
        /// 38 is the last explicit value before the implicit members below, so a new explicit 39 or
        /// 40 would duplicate them.
        /// </summary>
        eGameResult_CanNot_Recommend_To_Oneself   = 38,        /// 자기 자신에게 추천아이디 요청을 하는 경우

        /// <summary>
        /// Has no explicit value, so this is 39 and the next member 40; inserting a member above
        /// shifts both.
        /// </summary>
        eGameResult_Fail_OptimisticLock_Error,

        eGameResult_Fail_Actor_Known_Recive_Mail,

        /// DB 사정 10 만회 이상 과도한 요청 시 강제 끊기 상황을 방지하기 위함.

        eGameResult_DB_OverProvideCount = 160904,       ///< DB 연결 자원 과도 요청 시 발생


    }


}
