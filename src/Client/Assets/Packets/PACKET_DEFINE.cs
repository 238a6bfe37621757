/*
 * Declares three enums with no members: eServerType, eServicePlatform and PlayStypeInfo_E.
 */
namespace Common.Packet
{
	public enum eServerType
	{
	}

	public enum eServicePlatform
	{
	}

	public enum PlayStypeInfo_E
	{
	}
}
