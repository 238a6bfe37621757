/*
 * Holds game-wide constants and enums for the DRGameMgr partial class and runs its in-app purchase
 * flow, plus handlers for other result strings. GetPayInfo records the chosen product in CurState
 * and pdateInfo and returns that product's id, price and display name. The purchase result string
 * later arrives at shopMessgae, which grants the goods for whatever CurState holds, so GetPayInfo
 * must run before that callback. Score-update, rank-list and id callbacks parse or store their
 * result strings for the getters. Every analytics event goes through TalkingData.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;
using Common.Packet;
using System.Security.Cryptography;
using System.Xml.Serialization;
using PlayStypeInfo_E = Common.Packet.PlayStypeInfo_E;
using LanguageMgr_E = Common.LanguageMgr_E;
using COMMON_CONSTANT = Common.COMMON_CONSTANT;

public partial class DRGameMgr : MonoBehaviour {

    //구매 상품아이템 담기

    public enum PayInfo
	{
		/// <summary>
		/// None has no case in GetPayInfo or shopMessgae, so choosing it yields a product record
		/// with null fields and grants nothing.
		/// </summary>
		None,
		DrillStone_40, DrillStone_92, DrillStone_195, DrillStone_330, DrillStone_450,
		Gold_10000, Gold_55000,
		Pet_BeiBei, Pet_QiuBiTe,
		GiftPackage_1, GiftPackage_2, GiftPackage_3, GiftPackage_4, GiftPackage_5,
		SuperAlive, Alive,
		Item_Buy,
	}

	#region Constants

	/// <summary>
	/// Tile sizes for the normal and fever maps, function-table indices and level caps, all
	/// compile-time constants shared across the game.
	/// </summary>
	public static class Constants
	{
		public const int MaxTileMap = 20;
		public const Int32 TilesPerRow = 250; // 보석 열
		public const Int32 TilesPerColumn = 13; // 보석 행
		/// <summary>
		/// 250 * 13 = 3250 tiles in a normal map.
		/// </summary>
		public const Int32 TilesPerMap = TilesPerRow * TilesPerColumn; // 전체 보석 수
		public const Int32 TilesPerFeverRow = 350; // 보석 열
		public const Int32 TilesPerFeverColumn = 21; // 보석 행
		/// <summary>
		/// 350 * 21 = 7350 tiles in a fever map.
		/// </summary>
		public const Int32 TilesPerFeverMap = TilesPerFeverRow * TilesPerFeverColumn; // 전체 보석 수
		public const Int32 StartFeverRow = 5;
		public const Int32 StartFeverColumn = 10;
        public const int RandomBoxIndex = 1101;
        public const int MaxRandomBoxItemCount = 1000;

        public const Int32 ReviewMinLevel = 1;
        public const Int32 RelicMax = 3;
        public const Int32 StackRelicMax = 999;
        public const Int32 MaxRelicLevel = 9;
        public const int MaxItemCounts = 8;
        public const int MaxTimeDrillTicket = 5; // 드릴 티켓 최대 시간 5분

        // Passive
        public const int RapidGrowthFuncIndex = 9411;
        public const int GoldUpFuncIndex = 9412;
        public const int DrillMissile = 9413;

        public const int NitroFuncIndex = 9421;
        public const int DecrOxygenFuncIndex = 9422;

        public const int ActDodgeFuncIndex = 9432;

        public const int MagnetFuncIndex = 9431;
        public const int RevivalFuncIndex = 9433;
        public const int TRF_MariFuncIndex = 9434;

        public const int OxyPointRecover = 9435;
        // TRF
        public const int TRF_LoelFuncIndex = 9346;

        public const int MaxCharacterLevel = 10;

        //FuncTable
        public const int GenerateOxygen = 9901;
        public const int GenerateHP = 9902;
        public const int GenerateNitro = 9903;
        public const int GenerateMineral = 9904;
        public const int GenerateCoin = 9905;
        public const int GenerateRandomBox = 9906;
        public const int GenerateExp = 9907;
        public const int GenerateGolds = 9908;
        public const int IncrMiningSpeed = 9910;
        public const int FindRelic = 9911;
        public const int Dynamite = 9912;
        public const int IceBomb = 9913;
        public const int Sacrifice = 9914;
        public const int SplashLight = 9915;
        public const int CPR = 9916;
        public const int Regen = 9917;
        public const int SuperDrill = 9918;
        public const int ConvertCoin = 9921;
        public const int Guardian = 9922;
        public const int DamageReduce = 9924;
        public const int IncrFeverTime = 9923;
        public const int NPCReverse = 9925;

        public const int HugeFred = 9920;
        public const int AddFCallTime = 9926;
        //PetInfo
        public const int MaxPetLevel = 10;
    }

    #endregion Constants

    public enum eResolution
    {
        /// <summary>
        /// Error is pinned to -1, so the ratios that follow count up from 0 (R5_4 = 0 through R16_9
        /// = 4).
        /// </summary>
        Error = -1,
        R5_4, // 1280 * 1024
        R4_3, // 1280 * 960
        R3_2, // 1280 * 853
        R16_10, // 1280 * 800
        R16_9, // 1280 * 720
    }

    //Skill
    public enum CurrentSkillType
    {
        /// <summary>
        /// Values are set explicitly, so reordering the members does not change their numbers.
        /// </summary>
        None = 0,
        Charactet = 1,
        Pet = 2,
        Relic = 3,
        heldEffect = 4
    }

    //Upgrude
    public enum upgradeKind
    {
        /// <summary>
        /// Error is -1 and None is 0, leaving 1 to 4 for the real upgrade targets.
        /// </summary>
        Error = -1,
        None = 0,
        Character = 1,
        Drill = 2,
        Pet = 3,
        Relic = 4,
    }

    public enum TRFType
    {
        None,
        Loel,
        Harley,
    }

    #region Battle
    public enum DRTRAPDIR  // 함정의 발동 방향
    {
        DRTRAP_RIGHT,  // 좌->우 
        DRTRAP_LEFT,   // 우->좌
        DRTRAP_UP,     // 하->상
        DRTRAP_DOWN,   // 상하 하
    };
    public enum MineralComboGradation
    {
        Green,
        Blue,
        Yellow,
        Orange,
        Red,
        Purple,
        End,
    };
    public enum DRCharacterState
    {
        None,
        Nitro,
        Revival,
        RestoreHP,
        RestoreOxygen,
        Shild,
    };

    /// <summary>
    /// 구매 상품정보 구조체
    /// </summary>
    public struct PayDateInfo
    {
        /// <summary>
        /// All three fields are strings, including the price, and they are filled in by GetPayInfo.
        /// </summary>
        public string propId;
        public string chargeCash;
        public string propName;

        //struct 초기화
        public void Clear()
        {
            // Resets to empty strings, whereas GetPayInfo starts from new PayDateInfo(), whose
            // string fields are null.
            propId = string.Empty;
            chargeCash = string.Empty;
            propName = string.Empty;
        }
    }

    /// <summary>
    /// Looks up the fixed product record for a PayInfo value, stores it for the purchase callback
    /// and sends a purchase-start analytics event.
    /// </summary>
    public PayDateInfo GetPayInfo(PayInfo i_state)
    {
        // CurState must be set here because shopMessgae switches on it once the purchase result
        // comes back.
        CurState = i_state;
        // pdateInfo is kept on the instance because shopMessgae reuses its propName for the
        // success event.
        pdateInfo = new PayDateInfo();
        switch (i_state)
        {
            // Each case fills the same three fields and sends an event named after the product,
            // for example DrillStone_92 gets price "800".
            case PayInfo.DrillStone_40:
                pdateInfo.propId = "payopayo0001";
                pdateInfo.chargeCash = "400";
                pdateInfo.propName = "40珠子";
                DRGameMgr.instance.TalkingData("发起购买40珠子", "发起购买");
                break;
            case PayInfo.DrillStone_92:
                pdateInfo.propId = "payopayo0002";
                pdateInfo.chargeCash = "800";
                pdateInfo.propName = "92珠子";
                DRGameMgr.instance.TalkingData("发起购买92珠子", "发起购买");
                break;
            case PayInfo.DrillStone_195:
                pdateInfo.propId = "payopayo0003";
                pdateInfo.chargeCash = "1600";
                pdateInfo.propName = "195珠子";
                DRGameMgr.instance.TalkingData("发起购买195珠子", "发起购买");
                break;

            case PayInfo.DrillStone_330:
                pdateInfo.propId = "payopayo0004";
                pdateInfo.chargeCash = "2500";
                pdateInfo.propName = "330珠子";
                DRGameMgr.instance.TalkingData("发起购买330珠子", "发起购买");
                break;
            case PayInfo.DrillStone_450:
                pdateInfo.propId = "payopayo0005";
                pdateInfo.chargeCash = "2900";
                pdateInfo.propName = "450珠子";
                DRGameMgr.instance.TalkingData("发起购买450珠子", "发起购买");
                break;
            case PayInfo.Gold_10000:
                pdateInfo.propId = "payopayo0006";
                pdateInfo.chargeCash = "200";
                pdateInfo.propName = "10000金币";
                DRGameMgr.instance.TalkingData("发起购买10000金币", "发起购买");
                break;
            case PayInfo.Gold_55000:
                pdateInfo.propId = "payopayo0007";
                pdateInfo.chargeCash = "1000";
                pdateInfo.propName = "55000金币";
                DRGameMgr.instance.TalkingData("发起购买55000金币", "发起购买");
                break;

            case PayInfo.Pet_BeiBei:
                pdateInfo.propId = "payopayo0008";
                pdateInfo.chargeCash = "800";
                pdateInfo.propName = "贝贝";
                DRGameMgr.instance.TalkingData("发起购买贝贝", "发起购买");
                break;

            case PayInfo.Pet_QiuBiTe:
                pdateInfo.propId = "payopayo0009";
                pdateInfo.chargeCash = "1800";
                pdateInfo.propName = "丘比特";
                DRGameMgr.instance.TalkingData("发起购买丘比特", "发起购买");
                break;

            case PayInfo.GiftPackage_1:
                pdateInfo.propId = "payopayo0010";
                pdateInfo.chargeCash = "200";
                pdateInfo.propName = "新手礼包";
                DRGameMgr.instance.TalkingData("发起购买新手礼包", "发起购买");
                break;

            case PayInfo.GiftPackage_2:
                pdateInfo.propId = "payopayo0011";
                pdateInfo.chargeCash = "800";
                pdateInfo.propName = "道具优惠包";
                DRGameMgr.instance.TalkingData("发起购买道具优惠包", "发起购买");
                break;

            case PayInfo.GiftPackage_3:
                pdateInfo.propId = "payopayo0012";
                pdateInfo.chargeCash = "1800";
                pdateInfo.propName = "豪华礼包";
                DRGameMgr.instance.TalkingData("发起购买豪华礼包", "发起购买");
                break;

            case PayInfo.GiftPackage_4:
                pdateInfo.propId = "payopayo0013";
                pdateInfo.chargeCash = "1500";
                pdateInfo.propName = "特惠大礼包";
                DRGameMgr.instance.TalkingData("发起购买特惠大礼包", "发起购买");
                break;

            case PayInfo.GiftPackage_5:
                pdateInfo.propId = "payopayo0014";
                pdateInfo.chargeCash = "10";
                pdateInfo.propName = "公测礼包";
                DRGameMgr.instance.TalkingData("发起购买公测礼包", "发起购买");
                break;

            case PayInfo.SuperAlive:
                pdateInfo.propId = "payopayo0015";
                pdateInfo.chargeCash = "200";
                pdateInfo.propName = "超级复活";
                DRGameMgr.instance.TalkingData("发起购买超级复活", "发起购买");
                break;

            // Alive reuses the DrillStone_40 product id, price and name, so analytics cannot tell
            // these two apart.
            case PayInfo.Alive:
                pdateInfo.propId = "payopayo0001";
                pdateInfo.chargeCash = "400";
                pdateInfo.propName = "40珠子";
                DRGameMgr.instance.TalkingData("发起购买40珠子", "发起购买");
                break;

            // Item_Buy also reuses the DrillStone_40 record.
            case PayInfo.Item_Buy:
                pdateInfo.propId = "payopayo0001";
                pdateInfo.chargeCash = "400";
                pdateInfo.propName = "40珠子";
                DRGameMgr.instance.TalkingData("发起购买40珠子", "发起购买");
                break;
        }

        // Returns a copy, because PayDateInfo is a struct; the stored pdateInfo is what
        // shopMessgae reads later.
        return pdateInfo;
    }

    /// <summary>
    /// Receives the purchase result string and grants the goods for the product recorded in
    /// CurState by the last GetPayInfo call.
    /// </summary>
    public void shopMessgae(string result)
	{
		// "Failure" or "Cancel" only clears the pay flag and skips the success event; any other
		// string counts as success.
		if(result == "Failure" || result == "Cancel")
		{
			setIsPay(false);

			return;
		}

        // Only the cases that change currency fetch the member info, then write it back through
        // SetMemberInfo.
        CS_MEMBER_INFO memberInfo = null;

		// The values passed to PayDrillStone and PayGold follow the order of the products within
		// each group.
		switch(CurState)
		{
			case PayInfo.DrillStone_40:
				DRMainUIStateMgr.instance.PayDrillStone(140201);
				break;
			
			case PayInfo.DrillStone_92:
				DRMainUIStateMgr.instance.PayDrillStone(140202);
				break;

			case PayInfo.DrillStone_195:
				DRMainUIStateMgr.instance.PayDrillStone(140203);
				break;

			case PayInfo.DrillStone_330:
				DRMainUIStateMgr.instance.PayDrillStone(140204);
				break;

			case PayInfo.DrillStone_450:
				DRMainUIStateMgr.instance.PayDrillStone(140205);
				break;

			case PayInfo.Gold_10000:
				DRMainUIStateMgr.instance.PayGold(140201);
				break;

			case PayInfo.Gold_55000:
				DRMainUIStateMgr.instance.PayGold(140202);
				break;

			// Pet purchases only raise the pay flag here, which other code can read through
			// getIsPay.
			case PayInfo.Pet_BeiBei:
			case PayInfo.Pet_QiuBiTe:
				setIsPay(true);
				break;

			case PayInfo.GiftPackage_1:
			case PayInfo.GiftPackage_2:
			case PayInfo.GiftPackage_3:
				DRClickEventOpen.instance.PayCallBack();
				break;

			// GiftPackage_4 also stores the bought flag and hides the event button.
			case PayInfo.GiftPackage_4:
				DRClickEventOpen.instance.PayCallBack();
				DRDataStorageMgr.instance.SetIsGift004(1);
				DRClickEventOpen.instance.EventButton.SetActive(false);
				break;

			// GiftPackage_5 adds 2 drill stones and 1 relic point, saves them, updates the
			// settings UI, stores its bought flag and shows the purchase popup.
			case PayInfo.GiftPackage_5:
                memberInfo = DRDataStorageMgr.instance.GetMemberInfo();
				memberInfo.m_iDrillStone += 2;
                memberInfo.m_iRelicPoint += 1;
				DRDataStorageMgr.instance.SetMemberInfo(memberInfo, false, false);
				DRMainUIStateMgr.instance.BLD_Setting.GetComponent<DRClickSetting>().isGift01();
				DRDataStorageMgr.instance.SetIsGift005(1);
                DRUIControllMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.DrillStoneBuyComplete, 0);
				break;

			case PayInfo.SuperAlive:
				//초강력 부활
				SuperAlive();
				break;

			// Alive adds the 40 drill stones first, then calls DrillStone_Alive, so the revive
			// step sees the saved balance.
			case PayInfo.Alive:
				memberInfo = DRDataStorageMgr.instance.GetMemberInfo();
				memberInfo.m_iDrillStone += 40;
				DRDataStorageMgr.instance.SetMemberInfo(memberInfo, false, false);
				DrillStone_Alive();
				break;

			// Item_Buy adds 40 drill stones before Buy_Item_All runs, so the store can spend them.
			case PayInfo.Item_Buy:
				memberInfo = DRDataStorageMgr.instance.GetMemberInfo();
				memberInfo.m_iDrillStone += 40;
				DRDataStorageMgr.instance.SetMemberInfo(memberInfo, false, false);
				DRMainUIStateMgr.instance.BLD_Store.GetComponent<DRClickShop>().Buy_Item_All();
				break;

		}
        // Runs for every non-failure result, including None, whose propName is null.
        instance.TalkingData(pdateInfo.propName, "购买成功");
	}

    /// <summary>
    /// isPay is shared by the purchase, score and rank callbacks; each failure path clears it.
    /// </summary>
    public void setIsPay(bool flag)
    {
        isPay = flag;
    }

    public bool getIsPay()
    {
        return isPay;
    }

    #endregion

    /// <summary>
    /// Always writes to the Unity log, then forwards the event to TalkingDataGA only when
    /// isTalkingData is set.
    /// </summary>
    public void TalkingData(string actionId, string value)
    {
        Debug.Log("同步数据 ==================== " + actionId);
        if (isTalkingData)
        {
            // The payload holds a single key, "Game", whose value is the second argument, for
            // example "购买成功" from shopMessgae.
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add("Game", value);
            TalkingDataGA.OnEvent(actionId, dict);   
        }
    }

    /// <summary>
    /// 评分
    /// </summary>
    /// <summary>
    /// 评分数据结构体
    /// </summary>
    public struct updateScoreJsonInfo
    {
        /// <summary>
        /// LitJson fills these fields by matching JSON keys to the field names, so renaming a field
        /// stops it from being read.
        /// </summary>
        public string desc;
        public string reset;
        public string status;

        //struct 初기화
        public void Clear()
        {
            desc = string.Empty;
            reset = string.Empty;
            status = string.Empty;
        }
    }
    
    /// <summary>
    /// Parses a score-update result and only logs its fields; nothing is stored.
    /// </summary>
    public void updateScoreMessgae(string result)
    {
        Debug.Log("updateScoreMessgae===result====" + result);

        // Failure clears the same isPay flag that the payment flow uses.
        if (result == "Failure" || result == "Cancel")
        {
            setIsPay(false);
            return;
        }

        // A result that is not valid JSON makes JsonMapper throw before any logging.
        updateScoreJsonInfo updateScoreJInfo2 = JsonMapper.ToObject <updateScoreJsonInfo>(result);
        

        Debug.Log("updateScoreMessgae===updateScoreJInfo2.desc====" + updateScoreJInfo2.desc);
        Debug.Log("updateScoreMessgae===updateScoreJInfo2.reset====" + updateScoreJInfo2.reset);
        Debug.Log("updateScoreMessgae===updateScoreJInfo2.status====" + updateScoreJInfo2.status);
    }

    /// <summary>
    /// 排行榜
    /// </summary>
    /// <summary>
    /// 排行榜玩家信息数据
    /// </summary>
    public struct ALLRankListJsonInfo
    {
        /// <summary>
        /// The rank-list handler keeps its data as raw JsonData rather than mapping it into this
        /// struct.
        /// </summary>
        public string palmId;
        public string nickName;
        public string score;
        public string rank;

        //struct 初기화
        public void Clear()
        {
            palmId = string.Empty;
            nickName = string.Empty;
            score = string.Empty;
            rank = string.Empty;
        }
    }

    /// <summary>
    /// Parses the rank-list result as a JSON array and stores it for GetJsonData.
    /// </summary>
    public void ALLRankListMessgae(string result)
    {

        // Failure or cancel returns early, leaving the previously stored list in place.
        if (result == "Failure" || result == "Cancel")
        {
            setIsPay(false);
            return;
        }
        // The result is expected to be an array whose entries have a "score" key.
        JsonData jdArray = JsonMapper.ToObject(result);

        for(int i = 0; i < jdArray.Count; i++)
        {
            int num =int.Parse(jdArray[i]["score"].ToString());
        }
        
        // Stores the list only after parsing has succeeded.
        SetJsonData(jdArray);
    }

    /// <summary>
    /// Replaces the held rank list; GetJsonData returns this same reference.
    /// </summary>
    public void SetJsonData(JsonData jArray)
    {
        jdallArray = jArray;
    }

    /// <summary>
    /// Returns null until a rank list has been stored.
    /// </summary>
    public JsonData GetJsonData()
    {
        return jdallArray;
    }

    /// <summary>
    /// Stores the result as the id in both branches, so GetpalamID can return the literal
    /// "Failure".
    /// </summary>
    public void GetpalamIDMessgae(string result)
    {
        if (result ==  "Failure")
        {
            SetpalamID(result);
        }
        else
        {
            SetpalamID(result);
        }

    }

    /// <summary>
    /// Overwrites the held id with no checks.
    /// </summary>
    public void SetpalamID(string str)
    {
        strpalamID = str;
    }

    /// <summary>
    /// Returns null until GetpalamIDMessgae or SetpalamID has run.
    /// </summary>
    public string GetpalamID()
    {
        return strpalamID;
    }
}
