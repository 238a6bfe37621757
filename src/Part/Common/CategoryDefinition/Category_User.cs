using UnityEngine;

namespace Common.Packet
{
	/// <summary>
	/// 패킷 사용자 Category
	/// </summary>
	public enum eCG_USER : byte
	{
		/// <summary>
		/// Backed by a byte, so values must stay within 0 to 255.
		/// </summary>
		eCG_USER_LOGIN_SYN = 1,
		eCG_USER_LOGIN_ACK = 2,
	}


}
