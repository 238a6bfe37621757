using UnityEngine;

namespace Common.Packet
{
	/// <summary>
	/// 패킷 마스터 공통 Category
	/// </summary>
	public enum eMASTER_COMMON : byte
	{
		eMASTER_COMMON_REGISTER_SYN		 = 1,
		eMASTER_COMMON_REGISTER_ACK		 = 2,

		eMASTER_COMMON_HEART_BEAT_SYN		 = 11,
		eMASTER_COMMON_HEART_BEAT_ACK		 = 12,
	}



}
