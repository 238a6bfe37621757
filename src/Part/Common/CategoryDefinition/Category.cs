using UnityEngine;

namespace Common.Packet
{
	/// <summary>
	/// 페킷 최상위 Category
	/// </summary>
	public enum ePACKET_CATEGORY : byte
	{
		/// <summary>
		/// Backed by a byte, so every category value must stay within 0 to 255.
		/// </summary>
		WG_SERVER = 1,		///< Web to Game Server
		WG_AUTH = 2,		///< Web to Game AuthServer

		WA_COMMAND = 10,	///< Web to Account(Auth) Server TestTool

		CA_AUTH = 20,		///< Client To Account(Auth) Server

		CG_AUTH = 30,		///< Client To Game AuthServer
		CG_USER = 31,		///< Client to User
		CG_GAME = 32,		///< Client to Game
		CG_SYSTEM = 40,		///< Client to System
		CG_BILLING = 41,	///< Client to Billing
		CG_COMMUNITY = 50,	///< Client to Community

		MASTER_COMMON = 100,	 ///< Game to Master
	}
}
