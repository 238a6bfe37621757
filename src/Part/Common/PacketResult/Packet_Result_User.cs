using UnityEngine;





namespace Common.Packet
{
	/// <summary>
	/// 패킷 사용자 결과 Packet Result
	/// </summary>
	public enum eUserResult : int
	{
		/// <summary>
		/// Packet_Null is 2 and RequestForm_Failed is 3, unlike Common.Result.eUserResult.
		/// </summary>
		eUserResult_Success					= 0,

		eUserResult_Failed					= 1,

		//Null
		eUserResult_Packet_Null				= 2,

		//Packet RequestForm
		eUserResult_RequestForm_Failed		= 3,
	}
}
