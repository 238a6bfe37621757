/*
 * Shared enums for OS type, goods, mail, rewards and cross-banner state, plus an empty constant
 * class and an empty table namespace.
 */
namespace Common
{
	public enum eOSType
	{
		eOSType_ANDROID,
	}

	public enum eGoodsType
	{
		eGoodsType_Gold,
		eGoodsType_DrillStone,
	}

	public enum eMailType
	{
		eMailType_Notice,
		eMailType_System,
		eMailType_EventReward,
		eMailType_InGame,
		/// <summary>
		/// eMailType_Max is 4, the count of the mail types declared before it.
		/// </summary>
		eMailType_Max,
	}

	public enum eRewardType
	{
		RewardType_Gold,
		RewardType_GiftPoint,
		RewardType_DrillTicket,
		RewardType_DrillStone,
		RewardType_RelicPoint,
		RewardType_BoostItem,
		RewardType_Character,
		RewardType_Pet,
		RewardType_Max,

		/// <summary>
		/// The aliases are declared after RewardType_Max with explicit values, so eRewardType_Gold
		/// equals RewardType_Gold (0) through eRewardType_Pet equals RewardType_Pet (7), and
		/// RewardType_Max stays 8.
		/// </summary>
		eRewardType_Gold			= RewardType_Gold,
		eRewardType_GiftPoint		= RewardType_GiftPoint,
		eRewardType_DrillTicket		= RewardType_DrillTicket,
		eRewardType_Drillstone		= RewardType_DrillStone,
		eRewardType_RelicPoint		= RewardType_RelicPoint,
		eRewardType_Booster			= RewardType_BoostItem,
		eRewardType_Character		= RewardType_Character,
		eRewardType_Pet				= RewardType_Pet,
	}

	public enum eCrossBannerState
	{
		eCrossBannerState_None,
		eCrossBannerState_Clicked,
		eCrossBannerState_Rewarded,
	}

	public enum LanguageMgr_E
	{
	}

	public static class COMMON_CONSTANT
	{
	}
}

namespace Common.Table
{
}
