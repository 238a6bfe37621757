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
}
