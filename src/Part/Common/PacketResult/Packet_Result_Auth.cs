using UnityEngine;




namespace Common.Packet
{
	/// <summary>
	/// 패킷 서버 결과 Packet Result
	/// </summary>
	public enum eServerResult : int
	{
		eServerResult_Success				= 0,

		eServerResult_Failed				= 1,

		//Null
		eServerResult_Packet_Null			= 2,
	}

	/// <summary>
	/// 패킷 인증 결과 Packet Result
	/// </summary>
	public enum eAuthResult : int
	{
		eAuthResult_Success					= 0,

		/// <summary>
		/// Codes 4 and 5 carry the same numbers as the eGameResult auth serial codes.
		/// </summary>
		eAuthResult_Invalid_AuthSerial		= 4,

		eAuthResult_Expired_AuthSerial		= 5,
	}
}
