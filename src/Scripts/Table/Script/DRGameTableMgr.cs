/*
 * Loads the game's data tables from XML text assets into dictionaries, one per table, each keyed
 * by an integer row id, and hands them to the rest of the program. A singleton component holds one
 * dictionary field per table; the instance accessor finds it in the scene or creates it. Each
 * public Load method puts a new empty dictionary in its field and calls a private Set method. The
 * Set method fetches the asset from DRPatchMgr, using a folder from GetTablePath and a file name
 * from GetTableName. Every Set method streams the XML with XmlTextReader, starts a new row object
 * at the id element, fills fields from later elements, and adds the row when its last expected
 * element arrives; a repeated id makes the load fail. GetTable returns a loaded dictionary as
 * object by TableDefine value, and ClearTableInfo, also run from OnDestroy, empties and drops
 * every dictionary.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using System;
using System.Xml;

/// <summary>
/// Unity component that owns every loaded table. The tables are private Dictionary fields, which
/// Unity does not serialize, so they exist only in memory. They are filled only by a Load call and
/// are gone after ClearTableInfo or after the component is destroyed.
/// </summary>
public class DRGameTableMgr : MonoBehaviour
{
	/// <summary>
	/// Selects the localized table folder. Only Korea produces a path in GetTablePath. Error is the
	/// default value 0 that GlobalID holds before anything sets it, and it yields an empty path.
	/// </summary>
	public enum GlobalDefine
	{
		Error = 0,
		Korea = 1
	}

	/// <summary>
	/// Identifies a table for GetTable and GetTableName. Error is 0 and the other members count up
	/// from 1 in declaration order, so EventLotteryTable is 1, StoneAreaTable is 3 and
	/// SkillFuncTable is 39. Inserting a member in the middle changes the integer value of every
	/// member after it.
	/// </summary>
	public enum TableDefine
	{
		Error = 0,
		EventLotteryTable,
		EventRewardTable,
		StoneAreaTable,
		MineralTable,
		RandomBoxTable,
		CharacterTable,
		RelicRatioTable1,
		RelicRatioTable2,
		RelicListTable,
		RelicFunctionTable,
		CharacterFunctionTable,
		PetTable,
		PetFuncTable,
		ItemTable,
		PetRandomPickTable,
		NotiStringTable,
		SpeedUpTable,
		LoadingToolTipTable,
		SoundVoiceTable,
		CharacterAbilityTable,
		UnlockTable,
		RelicSlotTable,
		GiftLottery,
		CommonScript,
		ExpTable,
		Billing,
		Bank,
		TutorialScript,
		Invite,
		ClientCommonTable,
		ClientEventDepthTable,
		SpotBillingTable,
		DirectSellTable,
		QuestAchievementTable,
		QuestDailyTable,
		QuestEventTable,
		SystemMailTable,
		AttendanceRewardTable,
		SkillFuncTable
	}

	#region 게임테이블

	/// <summary>
	/// Locale used to build the asset path. It starts at Error (0). Every Set method overwrites it
	/// with Korea before calling GetTablePath, so a value stored from outside through SetGlobalID
	/// lasts only until the next table load.
	/// </summary>
	private DRGameTableMgr.GlobalDefine GlobalID;

	/// <summary>
	/// Scratch string rebuilt on each GetTablePath call. Afterwards it holds the last full path
	/// built, or only the root folder if that call met a locale it does not know.
	/// </summary>
	private string TablePath = string.Empty;

//석 타일 테이블
	private Dictionary<int, DRTileData> StoneAreaTable = null;
	//광물 테이블
	private Dictionary<int, DRMineralData> MineralTable = null;
	//랜덤박스 테이블
	private Dictionary<int, DRRandomBoxData> RandomBoxTable = null;
	//캐릭터정보 테이블
	private Dictionary<int, DRCharacterData> CharacterTable = null;
	//유물 확률 테이블
	private Dictionary<int, DRRelicRatio1> RelicRatioTable1 = null;
	//유물 확률 테이블
	private Dictionary<int, DRRelicRatio2> RelicRatioTable2 = null;
	//유물목록 테이블
	private Dictionary<int, DRRelicListData> RelicListTable = null;
	//유물기능 테이블
	private Dictionary<int, DRRelicFunctionData> RelicFunctionTable = null;
	// 캐릭터 기능 테이블
	private Dictionary<int, DRCharacterFunctionData> CharacterFunctionTable;
	//펫 정보 테이블
	private Dictionary<int, DRPetData> PetTable = null;
	//펫 기능 테이블
	private Dictionary<int, DRPetFuncData> PetFuncTable = null;
	//아이템 테이블
	private Dictionary<int, DRItemData> ItemTable = null;
	//펫 랜덤 뽑기 테이블
	private Dictionary<int, DRPetRandomPickData> PetRandomPickTable = null;
	//공지 테이블
	private Dictionary<int, DRNotiStringData> NotiStringTable = null;
	//스피드업 테이블
	private Dictionary<int, DRSpeedUpData> SpeedUpTable = null;
	//로딩 툴팁 테이블
	private Dictionary<int, DRLoadingToolTipData> LoadingToolTipTable = null;
	//게임사운드 테이블
	private Dictionary<int, DRSoundVoiceData> SoundVoiceTable = null;
	//캐릭터 어빌 테이블
	private Dictionary<int, DRCharacterAbilityData> CharacterAbilityTable = null;
	//해금 정보 테이블
	private Dictionary<int, DRUnlockData> UnlockTable = null;
	//유물 슬롯 테이블 
	private Dictionary<int, DRRelicSlotData> RelicSlotTable = null;
	//선물 뽑기
	private Dictionary<int, DRGiftLotteryData> GiftLotteryTable = null;
	//common 스크립트
	private Dictionary<int, DRCommonScriptData> CommonScriptTable = null;
	//레벨업 EXP
	private Dictionary<int, DRExpData> ExpTable = null;
	//빌링 데이타
	private Dictionary<int, DRBillingData> BillingTable = null;
	//뱅크 데이타
	private Dictionary<int, DRBankData> BankTable = null;
	//이벤트 뽑기 정보
	private Dictionary<int, DREventLotteryData> EventLotteryTable = null;
	//이벤트 정보
	private Dictionary<int, DREventRewardData> EventRewardTable = null;
	// 튜토리얼 스크립트 
	private Dictionary<int, DRLoadingToolTipData> TutorialScriptTable = null;
	// 초대받기
	private Dictionary<int, DRInviteData> InviteTable = null;
	// 클라이언트 공통
	private Dictionary<int, DRClientCommonData> ClientCommonTable = null;
	// 클라이언트 깊이 이벤트 
	private Dictionary<int, DREventDepthClientData> ClientEventDepthTable = null;
	// 스팟 빌링
	private Dictionary<int, DRSpotBillingData> SpotBillingTable = null;
	// 직판
	private Dictionary<int, DRDirectSellData> DirectSellTable = null;
	// 업적 퀘스트
	private Dictionary<int, DRQuestInfoData> QuestAchievementTable = null;
	// 일일 퀘스트
	private Dictionary<int, DRQuestInfoData> QuestDailyTable = null;
	// 이벤트 퀘스트
	private Dictionary<int, DRQuestInfoData> QuestEventTable = null;
	// 시스템 메일
	private Dictionary<int, DRSystemMailData> SystemMailTable = null;
	// 출석 보상
    private Dictionary<int, DRAttendanceRewardData> AttendanceRewardTable = null;
	// 스킬 기능
	private Dictionary<int, DRSkillFuncData> SkillFuncTable = null;

	/// <summary>
	/// Backing field for the singleton. It is null until the instance getter or Start assigns it,
	/// and OnDestroy sets it back to null.
	/// </summary>
	private static DRGameTableMgr s_Instance = null;

	/// <summary>
	/// Lazy accessor that returns a usable component in three steps. It reuses the cached one;
	/// otherwise it looks for an active one already in the scene; otherwise it creates a new
	/// GameObject and attaches the component. So it never returns null, but the first access can
	/// add an object to the scene.
	/// </summary>
	public static DRGameTableMgr instance
	{
		get
		{
			if (null == s_Instance)
			{
				// FindObjectOfType returns an active component of this type or null. The as cast
				// keeps null when none exists, which sends control to the creation branch below.
				s_Instance = UnityEngine.Object.FindObjectOfType(typeof(DRGameTableMgr)) as DRGameTableMgr;
			}

			if (null == s_Instance)
			{
				// No component exists yet, so one is built. AddComponent runs Awake immediately,
				// but Start runs only later in the frame, so the reference is stored here and
				// callers get a component on this same access.
				GameObject TableMgr = new GameObject("DRGameTableMgr");
				s_Instance = TableMgr.AddComponent(typeof(DRGameTableMgr)) as DRGameTableMgr;
			}

			return s_Instance;
		}
	}

	/// <summary>
	/// Makes the instance whose Start runs last the singleton. This covers a component placed in a
	/// scene before anything read the instance property.
	/// </summary>
	void Start()
	{
		s_Instance = this;
	}

	/// <summary>
	/// Empties and drops every table, then clears the static reference. The next access to instance
	/// then finds another component or creates a fresh one with nothing loaded.
	/// </summary>
	private void OnDestroy()
	{
		this.ClearTableInfo();
		s_Instance = null;
	}

	/// <summary>
	/// Returns the dictionary field for the given table as object. Callers must cast it to
	/// Dictionary&lt;int, T&gt; using the row type that table's Set method builds, for example
	/// Dictionary&lt;int, DRItemData&gt; for ItemTable. A wrong cast throws InvalidCastException.
	/// </summary>
	public object GetTable(DRGameTableMgr.TableDefine i_TableID)
	{
		object Result = null;

		// Each case copies one field reference; there is no fallthrough and no default, so
		// unmatched ids leave Result null.
		switch (i_TableID)
		{
			case DRGameTableMgr.TableDefine.StoneAreaTable: Result = StoneAreaTable; break;
			case DRGameTableMgr.TableDefine.MineralTable: Result = MineralTable; break;
			case DRGameTableMgr.TableDefine.RandomBoxTable: Result = RandomBoxTable; break;
			case DRGameTableMgr.TableDefine.CharacterTable: Result = CharacterTable; break;
			case DRGameTableMgr.TableDefine.RelicRatioTable1: Result = RelicRatioTable1; break;
			case DRGameTableMgr.TableDefine.RelicRatioTable2: Result = RelicRatioTable2; break;
			case DRGameTableMgr.TableDefine.RelicListTable: Result = RelicListTable; break;
			case DRGameTableMgr.TableDefine.RelicFunctionTable: Result = RelicFunctionTable; break;
			
			case DRGameTableMgr.TableDefine.CharacterFunctionTable: Result = CharacterFunctionTable; break;
			
			case DRGameTableMgr.TableDefine.PetTable: Result = PetTable; break;
			case DRGameTableMgr.TableDefine.PetFuncTable: Result = PetFuncTable; break;
			case DRGameTableMgr.TableDefine.ItemTable: Result = ItemTable; break;
			case DRGameTableMgr.TableDefine.PetRandomPickTable: Result = PetRandomPickTable; break;
			case DRGameTableMgr.TableDefine.NotiStringTable: Result = NotiStringTable; break;
			case DRGameTableMgr.TableDefine.SpeedUpTable: Result = SpeedUpTable; break;
			case DRGameTableMgr.TableDefine.LoadingToolTipTable: Result = LoadingToolTipTable; break;
			case DRGameTableMgr.TableDefine.SoundVoiceTable: Result = SoundVoiceTable; break;
			case DRGameTableMgr.TableDefine.CharacterAbilityTable: Result = CharacterAbilityTable; break;
			case DRGameTableMgr.TableDefine.UnlockTable: Result = UnlockTable; break;
			case DRGameTableMgr.TableDefine.RelicSlotTable: Result = RelicSlotTable; break;
			case DRGameTableMgr.TableDefine.GiftLottery: Result = GiftLotteryTable; break;
			case DRGameTableMgr.TableDefine.CommonScript: Result = CommonScriptTable; break;
			case DRGameTableMgr.TableDefine.ExpTable: Result = ExpTable; break;
			case DRGameTableMgr.TableDefine.Billing: Result = BillingTable; break;
			case DRGameTableMgr.TableDefine.Bank: Result = BankTable; break;
			case DRGameTableMgr.TableDefine.EventLotteryTable: Result = EventLotteryTable; break;
			case DRGameTableMgr.TableDefine.EventRewardTable: Result = EventRewardTable; break;
			// TutorialScript rows reuse the loading tooltip row type, so this result must be cast
			// to Dictionary<int, DRLoadingToolTipData>, not to a tutorial-specific type.
			case DRGameTableMgr.TableDefine.TutorialScript: Result = TutorialScriptTable; break;
			case DRGameTableMgr.TableDefine.Invite: Result = InviteTable; break;
			case DRGameTableMgr.TableDefine.ClientCommonTable: Result = ClientCommonTable; break;
			case DRGameTableMgr.TableDefine.ClientEventDepthTable: Result = ClientEventDepthTable; break;
			case DRGameTableMgr.TableDefine.SpotBillingTable: Result = SpotBillingTable; break;
			case DRGameTableMgr.TableDefine.DirectSellTable: Result = DirectSellTable; break;
			// The achievement, daily and event quest tables all hold DRQuestInfoData rows but are
			// separate dictionaries, so the same id may exist in more than one of them.
			case DRGameTableMgr.TableDefine.QuestAchievementTable: Result = QuestAchievementTable; break;
			case DRGameTableMgr.TableDefine.QuestDailyTable: Result = QuestDailyTable; break;
			case DRGameTableMgr.TableDefine.QuestEventTable: Result = QuestEventTable; break;
			case DRGameTableMgr.TableDefine.SystemMailTable: Result = SystemMailTable; break;
			case DRGameTableMgr.TableDefine.AttendanceRewardTable: Result = AttendanceRewardTable; break;
			
			case DRGameTableMgr.TableDefine.SkillFuncTable: Result = SkillFuncTable; break;
		}

		// Null here means Error, or a table that was never loaded, or one that was removed by
		// ClearTableInfo. A table whose load failed is not null: it is the dictionary left by that
		// failed attempt.
		return Result;
	}

	/// <summary>
	/// Stores the locale read by GetTablePath. Each Set method calls this with Korea before
	/// building its path, so the value set here is overwritten on the next load.
	/// </summary>
	public void SetGlobalID(DRGameTableMgr.GlobalDefine i_GlobalID)
	{
		this.GlobalID = i_GlobalID;
	}

	public DRGameTableMgr.GlobalDefine GetGlobalID()
	{
		return this.GlobalID;
	}

	/// <summary>
	/// Builds the asset folder for the current locale. With Korea the result is "Table/Kr/". Any
	/// other value returns an empty string, and TablePath is left holding "Table/".
	/// </summary>
	private string GetTablePath()
	{
		// Assigning rather than appending resets the path, so repeated calls do not grow it into
		// "Table/Kr/Kr/".
		TablePath = "Table/";

		switch (GlobalID)
		{
			case GlobalDefine.Korea:
			{
				TablePath += "Kr/";
				return TablePath;
			}
		}

		// Reached only for a locale with no case, in practice Error. The Set methods never get
		// here because they set Korea first.
		return string.Empty;
	}

	/// <summary>
	/// Maps a table id to the asset file name passed to DRPatchMgr. The names do not follow the
	/// enum names: AttendanceRewardTable reads "Dailygift", SkillFuncTable reads "Function", and
	/// the quest tables read "Questa", "Questd" and "Queste". Renaming an asset means changing its
	/// string here.
	/// </summary>
	private string GetTableName(DRGameTableMgr.TableDefine i_TableID)
	{
		switch (i_TableID)
		{
			case DRGameTableMgr.TableDefine.StoneAreaTable: return "StoneArea";
			case DRGameTableMgr.TableDefine.MineralTable: return "Mineral";
			case DRGameTableMgr.TableDefine.RandomBoxTable: return "Randombox";
			case DRGameTableMgr.TableDefine.CharacterTable: return "Character";
			case DRGameTableMgr.TableDefine.RelicRatioTable1: return "RelicRatio1";
			case DRGameTableMgr.TableDefine.RelicRatioTable2: return "RelicRatio2";
			case DRGameTableMgr.TableDefine.RelicListTable: return "RelicList";
			case DRGameTableMgr.TableDefine.RelicFunctionTable: return "RelicFunction";
			
			case DRGameTableMgr.TableDefine.CharacterFunctionTable: return "CharacterFunction";
			

			case DRGameTableMgr.TableDefine.PetTable: return "Pet";
			case DRGameTableMgr.TableDefine.PetFuncTable: return "PetFunc";
			case DRGameTableMgr.TableDefine.ItemTable: return "Item";
			case DRGameTableMgr.TableDefine.PetRandomPickTable: return "Pet_RndPick";
			case DRGameTableMgr.TableDefine.NotiStringTable: return "NotificationString";
			case DRGameTableMgr.TableDefine.SpeedUpTable: return "SpeedUp";
			case DRGameTableMgr.TableDefine.LoadingToolTipTable: return "LoadingToolTip";
			case DRGameTableMgr.TableDefine.SoundVoiceTable: return "SoundVoice";
			case DRGameTableMgr.TableDefine.CharacterAbilityTable: return "Chr_Ability";
			case DRGameTableMgr.TableDefine.UnlockTable: return "Unlock";
			case DRGameTableMgr.TableDefine.RelicSlotTable: return "RelicSlot";
			case DRGameTableMgr.TableDefine.GiftLottery: return "Gift_Lottery";
			case DRGameTableMgr.TableDefine.CommonScript: return "CommonScript";
			case DRGameTableMgr.TableDefine.ExpTable: return "ExpTable";
			case DRGameTableMgr.TableDefine.Billing: return "Billing";
			case DRGameTableMgr.TableDefine.Bank: return "Bank";
			case DRGameTableMgr.TableDefine.EventLotteryTable: return "Event_Lottery";
			case DRGameTableMgr.TableDefine.EventRewardTable: return "Event";
			case DRGameTableMgr.TableDefine.TutorialScript: return "tutorial_script";
			case DRGameTableMgr.TableDefine.Invite: return "Invite";
			case DRGameTableMgr.TableDefine.ClientCommonTable: return "ClientCommon";
			case DRGameTableMgr.TableDefine.ClientEventDepthTable: return "event_depth_client";
			case DRGameTableMgr.TableDefine.SpotBillingTable: return "SpotBilling";
			case DRGameTableMgr.TableDefine.DirectSellTable: return "Directsell";
			case DRGameTableMgr.TableDefine.QuestAchievementTable: return "Questa";
			case DRGameTableMgr.TableDefine.QuestDailyTable: return "Questd";
			case DRGameTableMgr.TableDefine.QuestEventTable: return "Queste";
			case DRGameTableMgr.TableDefine.SystemMailTable: return "Systemmail";
			case DRGameTableMgr.TableDefine.AttendanceRewardTable: return "Dailygift";
			
			case DRGameTableMgr.TableDefine.SkillFuncTable: return "Function";
		}

		// Error, or any id without a case, gets an empty name. Each Set method passes its own
		// fixed id, so none of them reaches this line.
		return string.Empty;
	}

	/// <summary>
	/// Releases every table. Each non-null dictionary is emptied and its field set to null, so
	/// afterwards GetTable returns null for all of them until the matching Load method runs again.
	/// Fields that are already null are skipped, so calling this twice, or before any load, does
	/// nothing for them.
	/// </summary>
	public void ClearTableInfo()
	{
		// Calling Clear before dropping the field also empties the dictionary object itself. Any
		// caller still holding the reference it got from GetTable sees an empty table, not the old
		// rows.
		if (null != StoneAreaTable)
		{
			StoneAreaTable.Clear();
			StoneAreaTable = null;
		}

		if (null != MineralTable)
		{
			MineralTable.Clear();
			MineralTable = null;
		}

		if (null != RandomBoxTable)
		{
			RandomBoxTable.Clear();
			RandomBoxTable = null;
		}

		if (null != CharacterTable)
		{
			CharacterTable.Clear();
			CharacterTable = null;
		}

		if (null != RelicRatioTable1)
		{
			RelicRatioTable1.Clear();
			RelicRatioTable1 = null;
		}

		if (null != RelicRatioTable2)
		{
			RelicRatioTable2.Clear();
			RelicRatioTable2 = null;
		}

		if (null != RelicListTable)
		{
			RelicListTable.Clear();
			RelicListTable = null;
		}

		if (null != RelicFunctionTable)
		{
			RelicFunctionTable.Clear();
			RelicFunctionTable = null;
		}

		if (null != CharacterFunctionTable)
		{
			CharacterFunctionTable.Clear();
			CharacterFunctionTable = null;
		}

		if (null != PetTable)
		{
			PetTable.Clear();
			PetTable = null;
		}

		if (null != PetFuncTable)
		{
			PetFuncTable.Clear();
			PetFuncTable = null;
		}

		if (null != ItemTable)
		{
			ItemTable.Clear();
			ItemTable = null;
		}

		if (null != PetRandomPickTable)
		{
			PetRandomPickTable.Clear();
			PetRandomPickTable = null;
		}

		if (null != NotiStringTable)
		{
			NotiStringTable.Clear();
			NotiStringTable = null;
		}
		if (null != SpeedUpTable)
		{
			SpeedUpTable.Clear();
			SpeedUpTable = null;
		}
		if (null != LoadingToolTipTable)
		{
			LoadingToolTipTable.Clear();
			LoadingToolTipTable = null;
		}
		if (null != SoundVoiceTable)
		{
			SoundVoiceTable.Clear();
			SoundVoiceTable = null;
		}
		if (null != CharacterAbilityTable)
		{
			CharacterAbilityTable.Clear();
			CharacterAbilityTable = null;
		}
		if (null != UnlockTable)
		{
			UnlockTable.Clear();
			UnlockTable = null;
		}
		if (null != RelicSlotTable)
		{
			RelicSlotTable.Clear();
			RelicSlotTable = null;
		}

		if (null != GiftLotteryTable)
		{
			GiftLotteryTable.Clear();
			GiftLotteryTable = null;
		}

		if (null != CommonScriptTable)
		{
			CommonScriptTable.Clear();
			CommonScriptTable = null;
		}

		if (null != ExpTable)
		{
			ExpTable.Clear();
			ExpTable = null;
		}


		if (null != BillingTable)
		{
			BillingTable.Clear();
			BillingTable = null;
		}


		if (null != BankTable)
		{
			BankTable.Clear();
			BankTable = null;
		}


		if (null != EventLotteryTable)
		{
			EventLotteryTable.Clear();
			EventLotteryTable = null;
		}

		if (null != EventRewardTable)
		{
			EventRewardTable.Clear();
			EventRewardTable = null;
		}


		if (null != TutorialScriptTable)
		{
			TutorialScriptTable.Clear();
			TutorialScriptTable = null;
		}

		if (null != InviteTable)
		{
			InviteTable.Clear();
			InviteTable = null;
		}

		if (null != ClientCommonTable)
		{
			ClientCommonTable.Clear();
			ClientCommonTable = null;
		}

		if (null != ClientEventDepthTable)
		{
			ClientEventDepthTable.Clear();
			ClientEventDepthTable = null;
		}

		if (null != SpotBillingTable)
		{
			SpotBillingTable.Clear();
			SpotBillingTable = null;
		}

		if (null != DirectSellTable)
		{
			DirectSellTable.Clear();
			DirectSellTable = null;
		}

		if( null != QuestAchievementTable )
		{
			QuestAchievementTable.Clear();
			QuestAchievementTable = null;
		}

		if (null != QuestDailyTable)
		{
			QuestDailyTable.Clear();
			QuestDailyTable = null;
		}

		if (null != QuestEventTable)
		{
			QuestEventTable.Clear();
			QuestEventTable = null;
		}

		if (null != SystemMailTable)
		{
			SystemMailTable.Clear();
			SystemMailTable = null;
		}

		if(null != AttendanceRewardTable)
		{
			AttendanceRewardTable.Clear();
			AttendanceRewardTable = null;
		}

		if(null != SkillFuncTable)
		{
			SkillFuncTable.Clear();
			SkillFuncTable = null;
		}
	}

	/// <summary>
	/// Loads the client common table. Like every Load method, it first puts a new empty dictionary
	/// in the field, because the Set method calls Clear on the field and would throw
	/// NullReferenceException if the field were null. The returned bool only mirrors the Set
	/// result.
	/// </summary>
	public bool LoadClientCommonTable()
	{
		// A failed load leaves this new dictionary in the field, not the previous contents. It is
		// empty if the asset was missing, or holds the rows read before a duplicate id was met.
		this.ClientCommonTable = new Dictionary<int, DRClientCommonData>();

		if (false == SetClientCommonTable())
			return false;
		else
			return true;
	}

	//BEGIN 로딩 테이블
	public bool LoadStoneTable()
	{
		// Loads the tile table. Once this returns true, GetTable(StoneAreaTable) yields a
		// Dictionary<int, DRTileData> filled from the "StoneArea" asset.
		this.StoneAreaTable = new Dictionary<int, DRTileData>();

		if (false == SetStoneAreaTable())
			return false;
		else
			return true;
	}

	/// <summary>
	/// Loads the mineral table from the "Mineral" asset. False means the asset was missing or an
	/// Index value repeated; any bad number in the XML throws instead of returning false.
	/// </summary>
	public bool LoadMineralTable()
	{
		this.MineralTable = new Dictionary<int, DRMineralData>();

		if (false == SetMineralTable())
			return false;
		else
			return true;
	}

	/// <summary>
	/// Loads random box rows. SetRandomBoxTable fills each row's randomItemArray from cumulative
	/// weights, so a caller can pick an item by indexing the array with a random slot.
	/// </summary>
	public bool LoadRandomBoxTable()
	{
		this.RandomBoxTable = new Dictionary<int, DRRandomBoxData>();

		if (false == SetRandomBoxTable())
			return false;
		else
			return true;
	}

	/// <summary>
	/// Loads character rows keyed by their Index column into a Dictionary&lt;int,
	/// DRCharacterData&gt;.
	/// </summary>
	public bool LoadCharacterTable()
	{
		this.CharacterTable = new Dictionary<int, DRCharacterData>();

		if (false == SetCharacterTable())
			return false;
		else
			return true;
	}

	/// <summary>
	/// Loads the first relic ratio table, whose rows pair a Get_Type result with a rank ratio.
	/// </summary>
	public bool LoadRelicRatioTable1()
	{
		this.RelicRatioTable1 = new Dictionary<int, DRRelicRatio1>();

		if (false == SetRelicRatio1())
			return false;
		else
			return true;
	}

	/// <summary>
	/// Loads the second relic ratio table, whose rows pair a numeric rank with a rank ratio.
	/// </summary>
	public bool LoadRelicRatioTable2()
	{
		this.RelicRatioTable2 = new Dictionary<int, DRRelicRatio2>();

		if (false == SetRelicRatio2())
			return false;
		else
			return true;
	}

	/// <summary>
	/// Loads the relic list, one row per relic entry, keyed by Index.
	/// </summary>
	public bool LoadRelicListTable()
	{
		this.RelicListTable = new Dictionary<int, DRRelicListData>();

		if (false == SetRelicList())
			return false;
		else
			return true;
	}

	/// <summary>
	/// Loads relic effect rows; each row's Ext field holds the effect kind decoded from text.
	/// </summary>
	public bool LoadRelicFunctionTable()
	{
		this.RelicFunctionTable = new Dictionary<int, DRRelicFunctionData>();

		if (false == SetRelicFuction())
			return false;
		else
			return true;
	}

	/// <summary>
	/// Loads the character function table. This dictionary field has no explicit null initializer,
	/// but like any unassigned reference field it is null until this runs.
	/// </summary>
	public bool LoadCharacterFunctionTable()
	{
		this.CharacterFunctionTable = new Dictionary<int, DRCharacterFunctionData>();

		if (false == SetCharacterFunctionTable())
			return false;
		else
			return true;
	}

	/// <summary>
	/// Loads pet rows keyed by their index column; a failure leaves PetTable as described for
	/// LoadClientCommonTable.
	/// </summary>
	public bool LoadPetTable()
	{
		this.PetTable = new Dictionary<int, DRPetData>();

		if (false == SetPetTable())
			return false;
		else
			return true;
	}

	/// <summary>
	/// Loads the pet function table, whose three values are read as integers rather than floats.
	/// </summary>
	public bool LoadPetFuncTable()
	{
		this.PetFuncTable = new Dictionary<int, DRPetFuncData>();

		if (false == SetPetFuncTable())
			return false;
		else
			return true;
	}

	/// <summary>
	/// Loads item rows, including the two enum columns decoded from text in SetItemTable.
	/// </summary>
	public bool LoadItemTable()
	{
		this.ItemTable = new Dictionary<int, DRItemData>();

		if (false == SetItemTable())
			return false;
		else
			return true;
	}

	/// <summary>
	/// Loads the pet random pick table, the smallest row shape in this class.
	/// </summary>
	public bool LoadPetRandomPickTable()
	{
		this.PetRandomPickTable = new Dictionary<int, DRPetRandomPickData>();

		if (false == SetPetRandomPickTable())
			return false;
		else
			return true;
	}

	/// <summary>
	/// Loads notification strings with their display time.
	/// </summary>
	public bool LoadNotiStringTable()
	{
		this.NotiStringTable = new Dictionary<int, DRNotiStringData>();

		if (false == SetNotiStringTable())
			return false;
		else
			return true;
	}

	/// <summary>
	/// Loads speed-up levels, each holding a combo range.
	/// </summary>
	public bool LoadSpeedUpTable()
	{
		this.SpeedUpTable = new Dictionary<int, DRSpeedUpData>();

		if (false == SetSpeedUpTable())
			return false;
		else
			return true;
	}

	/// <summary>
	/// Loads loading-screen tooltips keyed by Index.
	/// </summary>
	public bool LoadLoadingToolTipTable()
	{
		this.LoadingToolTipTable = new Dictionary<int, DRLoadingToolTipData>();

		if (false == SetLoadingToolTipTable())
			return false;
		else
			return true;
	}

	/// <summary>
	/// Loads per-character sound name rows.
	/// </summary>
	public bool LoadSoundVoiceTable()
	{
		this.SoundVoiceTable = new Dictionary<int, DRSoundVoiceData>();

		if (false == SetSoundVoiceTable())
			return false;
		else
			return true;
	}

	/// <summary>
	/// Loads character ability level rows.
	/// </summary>
	public bool LoadCharacterAbilityTable()
	{
		this.CharacterAbilityTable = new Dictionary<int, DRCharacterAbilityData>();

		if (false == SetCharacterAbilityTable())
			return false;
		else
			return true;
	}

	/// <summary>
	/// Loads unlock conditions, whose type text is decoded into eUnlockType.
	/// </summary>
	public bool LoadUnlockTable()
	{
		this.UnlockTable = new Dictionary<int, DRUnlockData>();

		if (false == SetUnlockTable())
			return false;
		else
			return true;
	}

	/// <summary>
	/// Loads relic slot rows keyed by slot number.
	/// </summary>
	public bool LoadRelicSlotTable()
	{
		this.RelicSlotTable = new Dictionary<int, DRRelicSlotData>();

		if (false == SetRelicSlotTable())
			return false;
		else
			return true;
	}

	/// <summary>
	/// Loads gift lottery rows from the "Gift_Lottery" asset.
	/// </summary>
	public bool LoadGiftLotteryTable()
	{
		this.GiftLotteryTable = new Dictionary<int, DRGiftLotteryData>();

		if (false == SetGiftLotteryTable())
			return false;
		else
			return true;
	}

	/// <summary>
	/// Loads common script rows, each holding two integer values.
	/// </summary>
	public bool LoadCommonScriptTable()
	{
		this.CommonScriptTable = new Dictionary<int, DRCommonScriptData>();
		
		if (false == SetCommonScriptTable())
			return false;
		else
			return true;
	}

	/// <summary>
	/// Loads level experience rows from the "ExpTable" asset.
	/// </summary>
	public bool LoadExpTable()
	{
		this.ExpTable = new Dictionary<int, DRExpData>();
		
		if (false == SetExpTable())
			return false;
		else
			return true;
	}


	/// <summary>
	/// Loads billing product rows from the "Billing" asset.
	/// </summary>
	public bool LoadBillingTable()
	{
		this.BillingTable = new Dictionary<int, DRBillingData>();

		if (false == SetBillingTable())
			return false;
		else
			return true;
	}
	/// <summary>
	/// Loads bank rows from the "Bank" asset.
	/// </summary>
	public bool LoadBankTable()
	{
		this.BankTable = new Dictionary<int, DRBankData>();

		if (false == SetBankTable())
			return false;
		else
			return true;
	}

	/// <summary>
	/// Loads event lottery rows; the method name is spelled LoadEvnetLotteryTable, so callers must
	/// use that exact name.
	/// </summary>
	public bool LoadEvnetLotteryTable()
	{
		this.EventLotteryTable = new Dictionary<int, DREventLotteryData>();

		if (false == SetEventLotteryTable())
			return false;
		else
			return true;
	}


	/// <summary>
	/// Loads event reward rows from the asset named "Event".
	/// </summary>
	public bool LoadEventRewardTable()
	{
		this.EventRewardTable = new Dictionary<int, DREventRewardData>();

		if (false == SetEventRewardTable())
			return false;
		else
			return true;
	}

	/// <summary>
	/// Loads tutorial lines into DRLoadingToolTipData rows from the "tutorial_script" asset.
	/// </summary>
	public bool LoadTutorialScriptTable()
	{
		this.TutorialScriptTable = new Dictionary<int, DRLoadingToolTipData>();
		
		if (false == SetTutorialTable())
			return false;
		else
			return true;
	}

	/// <summary>
	/// Loads invite reward rows.
	/// </summary>
	public bool LoadInviteTable()
	{
		this.InviteTable = new Dictionary<int, DRInviteData>();

		if (false == SetInviteTable())
			return false;
		else
			return true;
	}

	/// <summary>
	/// Loads client event depth rows from the "event_depth_client" asset.
	/// </summary>
	public bool LoadClientEventDepthDataTable()
	{
		this.ClientEventDepthTable = new Dictionary<int, DREventDepthClientData>();

		if (false == SetClientEventDepthTable())
			return false;
		else
			return true;
	}

	/// <summary>
	/// Loads spot billing offers, whose day columns stay as text.
	/// </summary>
	public bool LoadSpotBillingDataTable()
	{
		this.SpotBillingTable = new Dictionary<int, DRSpotBillingData>();

		if (false == SetSpotBillingTable())
			return false;
		else
			return true;
	}

	/// <summary>
	/// Loads direct sale entries, whose time columns are parsed to DateTime.
	/// </summary>
	public bool LoadDirectSellTable()
	{
		this.DirectSellTable = new Dictionary<int, DRDirectSellData>();

		if( false == SetDirectSellTable() )
			return false;
		else
			return true;

	}

	/// <summary>
	/// Loads achievement quests from "Questa".
	/// </summary>
	public bool LoadQuestAchievementTable()
	{
		this.QuestAchievementTable = new Dictionary<int, DRQuestInfoData>();
		
		if (false == SetQuestAchievementTable())
			return false;
		else
			return true;
	}
	
	/// <summary>
	/// Loads daily quests from "Questd".
	/// </summary>
	public bool LoadQuestDailyTable()
	{
		this.QuestDailyTable = new Dictionary<int, DRQuestInfoData>();
		
		if (false == SetQuestDailyTable())
			return false;
		else
			return true;
	}

	/// <summary>
	/// Loads event quests from "Queste", which also carry start and end dates.
	/// </summary>
	public bool LoadQuestEventTable()
	{
		this.QuestEventTable = new Dictionary<int, DRQuestInfoData>();
		
		if (false == SetQuestEventTable())
			return false;
		else
			return true;
	}

	/// <summary>
	/// Loads system mail templates.
	/// </summary>
	public bool LoadSystemMailTable()
	{
		this.SystemMailTable = new Dictionary<int, DRSystemMailData>();
		
		if (false == SetSystemMailTable())
			return false;
		else
			return true;
	}

	/// <summary>
	/// Loads attendance rewards from the "Dailygift" asset.
	/// </summary>
	public bool LoadAttendanceRewardTable()
	{
		this.AttendanceRewardTable = new Dictionary<int, DRAttendanceRewardData>();
		
		if (false == SetAttendanceRewardTable())
			return false;
		else
			return true;
	}

	/// <summary>
	/// Loads skill function rows from the "Function" asset.
	/// </summary>
	public bool LoadSkillFuncTable()
	{
		this.SkillFuncTable = new Dictionary<int, DRSkillFuncData>();
		
		if (false == SetSkillFuncTable())
			return false;
		else
			return true;
	}

	/// <summary>
	/// Fills StoneAreaTable from the "StoneArea" asset. The reader walks every node; each branch
	/// matches one element by name, steps one node forward onto its text and copies Value into the
	/// row being built. A row starts at Index and is added at get_score, its last column, so a row
	/// without get_score is never added, and the next Index simply replaces the unfinished row. A
	/// field before the first Index meets a null row and throws NullReferenceException.
	/// </summary>
	private bool SetStoneAreaTable()
	{
		// Forces the Korea locale, so GetTablePath returns "Table/Kr/" whatever was set before.
		SetGlobalID(DRGameTableMgr.GlobalDefine.Korea);

		// DRPatchMgr supplies the asset object. The explicit cast lets a null result through, and
		// throws InvalidCastException if the object is not a TextAsset.
		TextAsset tempTable = (TextAsset)DRPatchMgr.instance.GetTableObject(GetTablePath(), GetTableName(DRGameTableMgr.TableDefine.StoneAreaTable));

		// 로딩결과 체크한다.
		if (null == tempTable)
		{
			// A missing asset fails the load and leaves the fresh dictionary empty.
			return false;
		}

		// Reading from the raw bytes lets XmlTextReader choose the text encoding from the byte
		// order mark or the XML declaration.
		MemoryStream tempStream = new MemoryStream(tempTable.bytes);
		
		XmlTextReader XRS = new XmlTextReader(tempStream);

		DRTileData NewStoneAreaData = null;

		// Empties the dictionary so the table ends up holding only rows from this file.
		this.StoneAreaTable.Clear();

		// Read returns false at the end of the document. Every node type passes through the loop,
		// so each branch also checks NodeType, which skips end tags that have the same name.
		while (XRS.Read())
		{
			if (XRS.Name == "Index" && XRS.NodeType == XmlNodeType.Element)
			{
				// Steps from the start tag onto its text node, whose Value is the cell content.
				// For an empty element, Read lands on a whitespace or end node instead, and
				// int.Parse then throws FormatException.
				XRS.Read();

				// The row object is created only here, so Index must be the first column of every
				// row.
				NewStoneAreaData = new DRTileData();

				NewStoneAreaData.Clear();

				NewStoneAreaData.Index = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "StoneName" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();

				NewStoneAreaData.StoneName = XRS.Value;
			}
			else if (XRS.Name == "HP" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();

				NewStoneAreaData.HP = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "Type" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();

				// Maps lower-case type text to a tile kind. There is no default branch, so any
				// other text, including different capitalization, leaves Type at whatever
				// DRTileData.Clear set.
				switch( XRS.Value )
				{
				case "ground":
				{
					NewStoneAreaData.Type = DRTileData.DRTILE_TYPE.DRTILE_GROUND;
				}
				break;
				case "trap":
				{
					NewStoneAreaData.Type = DRTileData.DRTILE_TYPE.DRTILE_TRAP;
				}
				break;
				case "barricade":
				{
					NewStoneAreaData.Type = DRTileData.DRTILE_TYPE.DRTILE_BARRICADE;
				}
				break;
				case "countskin":
				{
					NewStoneAreaData.Type = DRTileData.DRTILE_TYPE.DRTILE_COUNTSKIN;
				}
				break;
				case "fever":
				{
					NewStoneAreaData.Type = DRTileData.DRTILE_TYPE.DRTILE_FEVER;
				}
				break;
				case "avatarground":
				{
					NewStoneAreaData.Type = DRTileData.DRTILE_TYPE.DRTILE_AVATARGROUND;
				}
				break;
				}
			}
			else if (XRS.Name == "value1" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				// float.Parse reads with the current culture's decimal separator, so "1.5" gives
				// 1.5 only where that separator is a dot.
				NewStoneAreaData.value1 = float.Parse(XRS.Value);
			}
			else if (XRS.Name == "value2" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();

				NewStoneAreaData.value2 = float.Parse(XRS.Value);
			}
			else if (XRS.Name == "value3" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();

				NewStoneAreaData.value3 = float.Parse(XRS.Value);
			}
			else if (XRS.Name == "get_score" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();

				// get_score is the last column; after it is stored, the row is checked and added.
				NewStoneAreaData.get_score = int.Parse(XRS.Value);

				// A repeated Index stops the whole load: the reader is closed, the id is logged
				// and false is returned. Rows added before it stay in the table.
				if (this.StoneAreaTable.ContainsKey(NewStoneAreaData.Index))
				{
					XRS.Close();
					
					Debug.Log("StoneAreaTable Error !! : ID[" + NewStoneAreaData.Index + "] Duplicate!!");
					
					return false;
				}
				
				// The dictionary stores a reference to the row, so any field element that came
				// after get_score but before the next Index would still change this stored row.
				this.StoneAreaTable.Add(NewStoneAreaData.Index, NewStoneAreaData);
			}
		}

		// XmlTextReader.Close also closes the MemoryStream it was built on.
		XRS.Close();

		return true;
	}

	/// <summary>
	/// Same scan as SetStoneAreaTable, over the "Mineral" asset. A row opens at Index and is added
	/// at img_src. Element names are case-sensitive, so this table expects a lower-case "type"
	/// column next to a capitalized "Name".
	/// </summary>
	private bool SetMineralTable()
	{
		SetGlobalID(DRGameTableMgr.GlobalDefine.Korea);

		TextAsset tempTable = (TextAsset)DRPatchMgr.instance.GetTableObject(GetTablePath(), GetTableName(DRGameTableMgr.TableDefine.MineralTable));

		// 로딩결과 체크한다.
		if (null == tempTable)
		{
			return false;
		}

		MemoryStream tempStream = new MemoryStream(tempTable.bytes);
		
		XmlTextReader XRS = new XmlTextReader(tempStream);

		DRMineralData NewMineralData = null;

		this.MineralTable.Clear();

		while (XRS.Read())
		{
			if (XRS.Name == "Index" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();

				// A new object for every row, so rows never share state; Clear then sets its
				// starting field values.
				NewMineralData = new DRMineralData();

				NewMineralData.Clear();

				NewMineralData.Index = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "Name" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();

				NewMineralData.Name = XRS.Value;
			}
			else if (XRS.Name == "type" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();

				// Unlike the tile types, unknown type text is stored as DRMT_UNKNOWN rather than
				// left at its cleared value.
				switch( XRS.Value )
				{
				case "ore" : 
				{
					NewMineralData.Type = DRMineralData.DRMineral_Type.DRMT_ORE;
				}
				break;
				case "treasure":
				{
					NewMineralData.Type = DRMineralData.DRMineral_Type.DRMT_TREASURE;
				}
				break;
				case "eventtreasure":
				{
					NewMineralData.Type = DRMineralData.DRMineral_Type.DRMT_EVENTTREASURE;
				}
				break;
				case "item":
				{
					NewMineralData.Type = DRMineralData.DRMineral_Type.DRMT_ITEM;
				}
				break;
				default:
				{
					NewMineralData.Type = DRMineralData.DRMineral_Type.DRMT_UNKNOWN;
				}
				break;
				}
			}
			else if (XRS.Name == "ReqDrillLv" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();

				NewMineralData.ReqDrillLv = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "get_exp" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();

				NewMineralData.get_exp = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "get_score" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewMineralData.get_score = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "can_sell" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				// Only the exact value 1 means sellable. 0, 2 or any other number gives false, and
				// text that is not a number throws FormatException.
				NewMineralData.can_sell = int.Parse(XRS.Value) == 1 ? true : false;
			}
			else if (XRS.Name == "price" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewMineralData.price = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "value_1" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewMineralData.value_1 = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "Prefab" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();

				// The Prefab column is stored in the field prefabName.
				NewMineralData.prefabName = XRS.Value;
			}
			else if (XRS.Name == "getting_sound" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewMineralData.getting_sound = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "img_src" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();

				// img_src is the last column of a mineral row; storing it triggers the duplicate
				// check and the add below.
				NewMineralData.img_src = XRS.Value;


				if (this.MineralTable.ContainsKey(NewMineralData.Index))
				{
					XRS.Close();
					
					Debug.Log("MineralTable Error !! : ID[" + NewMineralData.Index + "] Duplicate!!");
					
					return false;
				}

				this.MineralTable.Add(NewMineralData.Index, NewMineralData);
			}
		}
		
		XRS.Close();

		return true;
	}

	/// <summary>
	/// Builds each box's lookup array from up to ten weighted items. Columns come in pairs,
	/// rnd_itmN_index then rnd_itmN_value. Each value is a weight added to a running total, and the
	/// array slots from the previous total up to the new total are filled with that item's index. A
	/// row is keyed by lower-case index and is added only at rnd_itm10_value, so unused pairs still
	/// need that final value column, for example with weight 0.
	/// </summary>
	private bool SetRandomBoxTable()
	{
		SetGlobalID(DRGameTableMgr.GlobalDefine.Korea);

		TextAsset tempTable = (TextAsset)DRPatchMgr.instance.GetTableObject(GetTablePath(), GetTableName(DRGameTableMgr.TableDefine.RandomBoxTable));
		
		// 로딩결과 체크한다.
		if (null == tempTable)
		{
			return false;
		}

		MemoryStream tempStream = new MemoryStream(tempTable.bytes);
		
		XmlTextReader XRS = new XmlTextReader(tempStream);

		DRRandomBoxData NewRandomBoxData = null;

		// Empties the table before the first box is read.
		this.RandomBoxTable.Clear();

		// Running state for the current box. NewItemIndex is the item of the pair being read,
		// NewItemValue is the cumulative weight so far, and PreItemValue is the first slot not yet
		// filled.
		int NewItemIndex = 0;
		int NewItemValue = 0;
		int PreItemValue = 0;

		while (XRS.Read())
		{
			if (XRS.Name == "index" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewRandomBoxData = new DRRandomBoxData();

				// Init sets up the new row, including randomItemArray, before any slot is written.
				NewRandomBoxData.Init();

				NewRandomBoxData.index = int.Parse(XRS.Value);

				// Reset at each new box, so one box's weights never continue from the previous
				// box.
				NewItemIndex = 0;
				NewItemValue = 0;
				PreItemValue = 0;
			}
			else if (XRS.Name == "itm_name" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewRandomBoxData.itm_name = XRS.Value;
			}
			else if (XRS.Name == "rnd_itm1_index" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
			
				// The item index is only remembered here; nothing is written until its value
				// column arrives. A value column with no index before it in the same box reuses
				// the previous pair's item, or 0 for the first pair.
				NewItemIndex = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "rnd_itm1_value" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();

				// Worked example: weights 300 then 700 fill slots 0 to 299 with the first item and
				// slots 300 to 999 with the second, ending at a total of 1000. A weight of 0
				// writes nothing. A negative weight moves the total back, so the next pair writes
				// over earlier slots.
				NewItemValue += int.Parse(XRS.Value);

				// The array's size comes from DRRandomBoxData.Init. If the running total goes past
				// it, this write throws IndexOutOfRangeException and the load stops with an
				// exception rather than returning false.
				for(int i=PreItemValue; i<NewItemValue; i++)
				{
					NewRandomBoxData.randomItemArray[i] = NewItemIndex;
				}
				
				// The next pair starts filling where this one ended.
				PreItemValue = NewItemValue;
			}
			else if (XRS.Name == "rnd_itm2_index" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewItemIndex = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "rnd_itm2_value" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				// The second pair continues the same running total, so its slots follow directly
				// after the first pair's.
				NewItemValue += int.Parse(XRS.Value);
				
				for(int i=PreItemValue; i<NewItemValue; i++)
				{
					NewRandomBoxData.randomItemArray[i] = NewItemIndex;
				}
				
				PreItemValue = NewItemValue;
			}
			else if (XRS.Name == "rnd_itm3_index" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewItemIndex = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "rnd_itm3_value" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewItemValue += int.Parse(XRS.Value);
				
				for(int i=PreItemValue; i<NewItemValue; i++)
				{
					NewRandomBoxData.randomItemArray[i] = NewItemIndex;
				}
				
				PreItemValue = NewItemValue;
			}
			else if (XRS.Name == "rnd_itm4_index" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewItemIndex = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "rnd_itm4_value" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewItemValue += int.Parse(XRS.Value);
				
				for(int i=PreItemValue; i<NewItemValue; i++)
				{
					NewRandomBoxData.randomItemArray[i] = NewItemIndex;
				}
				
				PreItemValue = NewItemValue;
			}
			else if (XRS.Name == "rnd_itm5_index" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewItemIndex = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "rnd_itm5_value" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewItemValue += int.Parse(XRS.Value);
				
				for(int i=PreItemValue; i<NewItemValue; i++)
				{
					NewRandomBoxData.randomItemArray[i] = NewItemIndex;
				}
				
				PreItemValue = NewItemValue;
			}
			else if (XRS.Name == "rnd_itm6_index" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewItemIndex = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "rnd_itm6_value" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewItemValue += int.Parse(XRS.Value);
				
				for(int i=PreItemValue; i<NewItemValue; i++)
				{
					NewRandomBoxData.randomItemArray[i] = NewItemIndex;
				}
				
				PreItemValue = NewItemValue;
			}
			else if (XRS.Name == "rnd_itm7_index" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewItemIndex = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "rnd_itm7_value" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewItemValue += int.Parse(XRS.Value);
				
				for(int i=PreItemValue; i<NewItemValue; i++)
				{
					NewRandomBoxData.randomItemArray[i] = NewItemIndex;
				}
				
				PreItemValue = NewItemValue;
			}
			else if (XRS.Name == "rnd_itm8_index" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewItemIndex = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "rnd_itm8_value" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewItemValue += int.Parse(XRS.Value);
				
				for(int i=PreItemValue; i<NewItemValue; i++)
				{
					NewRandomBoxData.randomItemArray[i] = NewItemIndex;
				}
				
				PreItemValue = NewItemValue;
			}
			else if (XRS.Name == "rnd_itm9_index" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewItemIndex = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "rnd_itm9_value" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewItemValue += int.Parse(XRS.Value);
				
				for(int i=PreItemValue; i<NewItemValue; i++)
				{
					NewRandomBoxData.randomItemArray[i] = NewItemIndex;
				}

				PreItemValue = NewItemValue;
			}
			else if (XRS.Name == "rnd_itm10_index" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewItemIndex = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "rnd_itm10_value" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				// The tenth weight both fills its slots and closes the box, so the checks below
				// run here.
				NewItemValue += int.Parse(XRS.Value);
		
				for(int i=PreItemValue; i<NewItemValue; i++)
				{
					NewRandomBoxData.randomItemArray[i] = NewItemIndex;
				}

				// 반드시 같아야하는 목록확인용
				if (this.RandomBoxTable.ContainsKey(NewRandomBoxData.index))
				{
					// A duplicate index closes the reader and fails the load; for this table no
					// message is logged for it.
					XRS.Close();

					return false;
				}

				// A total other than 1000 is only logged and the box is still added. Slots past
				// the total keep whatever Init put there.
				if(NewItemValue != 1000)
				{
					Debug.Log("RandomBox counts is NOT 1000! : "+ NewRandomBoxData.index);
				}

				this.RandomBoxTable.Add(NewRandomBoxData.index, NewRandomBoxData);
			}
		}

		XRS.Close();

		return true;
	}

	/// <summary>
	/// Reads "Character" rows, opening at Index and adding each row at the final branch, which
	/// follows show. Most columns are integers; Oxy and mining_speed are floats. Several columns
	/// land in fields with other names, for example Oxy into Oxygen and Upg_price into upg_price.
	/// </summary>
	private bool SetCharacterTable()
	{
		SetGlobalID(DRGameTableMgr.GlobalDefine.Korea);

		TextAsset tempTable = (TextAsset)DRPatchMgr.instance.GetTableObject(GetTablePath(), GetTableName(DRGameTableMgr.TableDefine.CharacterTable));
		
		// 로딩결과 체크한다.
		if (null == tempTable)
		{
			return false;
		}

		MemoryStream tempStream = new MemoryStream(tempTable.bytes);
		
		XmlTextReader XRS = new XmlTextReader(tempStream);

		DRCharacterData NewCharacterData = null;

		this.CharacterTable.Clear();

		while (XRS.Read())
		{
			if (XRS.Name == "Index" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewCharacterData = new DRCharacterData();
				
				NewCharacterData.Clear();
				
				// Index becomes the dictionary key when the row is added.
				NewCharacterData.Index = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "Name" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewCharacterData.Name = XRS.Value;
			}
			else if (XRS.Name == "next_index" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewCharacterData.next_index = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "minLv_index" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewCharacterData.minLv_index = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "maxlv_index" && XRS.NodeType == XmlNodeType.Element)
			{
				// The XML column is lower-case maxlv_index while the field is maxLv_index.
				// Matching is exact, so an element written "maxLv_index" in the data would be
				// ignored.
				XRS.Read();
				
				NewCharacterData.maxLv_index = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "ExtName" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewCharacterData.ExtName = XRS.Value;
			}
			else if (XRS.Name == "Type" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewCharacterData.Type = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "Level" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewCharacterData.Level = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "Grade" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();

				// Letter grades S to D map to enum values; anything else, including lower-case
				// letters, becomes DRGRADE_UNKNOWN.
				switch( XRS.Value )
				{
				case "S" : NewCharacterData.grade = DRCharacterData.DRGrade.DRGRADE_S; break;
				case "A" : NewCharacterData.grade = DRCharacterData.DRGrade.DRGRADE_A; break;
				case "B" : NewCharacterData.grade = DRCharacterData.DRGrade.DRGRADE_B; break;
				case "C" : NewCharacterData.grade = DRCharacterData.DRGrade.DRGRADE_C; break;
				case "D" : NewCharacterData.grade = DRCharacterData.DRGrade.DRGRADE_D; break;
				default : NewCharacterData.grade = DRCharacterData.DRGrade.DRGRADE_UNKNOWN; break;
				}
			}
			else if (XRS.Name == "Unlock" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewCharacterData.Unlock = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "dr_price" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();

				NewCharacterData.dr_price = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "gold_price" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewCharacterData.gold_price = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "Upg_price" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewCharacterData.upg_price = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "GiftPoint" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewCharacterData.giftpoint = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "func_1" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewCharacterData.func_1 = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "func_2" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewCharacterData.func_2 = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "func_3" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewCharacterData.func_3 = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "HP" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewCharacterData.HP = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "Oxy" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				// Oxygen is read as a float, so a decimal value is allowed here, unlike the
				// integer HP column.
				NewCharacterData.Oxygen = float.Parse(XRS.Value);
			}
			else if (XRS.Name == "mining_speed" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();

				NewCharacterData.mining_speed = float.Parse(XRS.Value);
			}
			else if (XRS.Name == "model_prefab" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewCharacterData.model_prefab = XRS.Value;
			}
			else if (XRS.Name == "upg_desc1" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewCharacterData.upg_desc1 = XRS.Value;
			}
			else if (XRS.Name == "upg_desc2" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewCharacterData.upg_desc2 = XRS.Value;
			}
			else if (XRS.Name == "upg_desc3" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewCharacterData.upg_desc3 = XRS.Value;
			}
			else if (XRS.Name == "Audio_link" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewCharacterData.Audio_link = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "desc" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewCharacterData.desc= XRS.Value;
			}
			else if (XRS.Name == "rankingunit_rsc" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewCharacterData.rankingunit_rsc = XRS.Value;
			}
			else if (XRS.Name == "held_type" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewCharacterData.held_type = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "held_minlv" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewCharacterData.held_minlv = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "held_func" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewCharacterData.held_func = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "held_ratio" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewCharacterData.held_ratio = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "show" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				// Any nonzero number means shown; only 0 hides the character. This differs from
				// can_sell in the mineral table, where only 1 counts as true.
				NewCharacterData.bShow = int.Parse(XRS.Value) == 0 ? false : true;
			}
			else if (XRS.Name == "Adbrix_Name" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();

				// Last column of a character row: the row is checked for a duplicate Index and
				// added.
				NewCharacterData.ADBrixName = XRS.Value;

				// 반드시 같아야하는 목록확인용
				if (this.CharacterTable.ContainsKey(NewCharacterData.Index))
				{
					XRS.Close();

					Debug.Log("CharacterTable Error !! : ID[" + NewCharacterData.Index + "] Duplicate!!");

					return false;
				}

				this.CharacterTable.Add(NewCharacterData.Index, NewCharacterData);
			}
		}
		
		XRS.Close();

		return true;	
	}

	/// <summary>
	/// Reads "RelicRatio1". A row opens at Index, Get_Type decides what the entry yields, three
	/// integer function values follow, and rank_ratio both sets RankRatio and adds the row.
	/// </summary>
	private bool SetRelicRatio1()
	{
		SetGlobalID(DRGameTableMgr.GlobalDefine.Korea);

		TextAsset tempTable = (TextAsset)DRPatchMgr.instance.GetTableObject(GetTablePath(), GetTableName(DRGameTableMgr.TableDefine.RelicRatioTable1));
		
		// 로딩결과 체크한다.
		if (null == tempTable)
		{
			return false;
		}

		MemoryStream tempStream = new MemoryStream(tempTable.bytes);
		
		XmlTextReader XRS = new XmlTextReader(tempStream);

		DRRelicRatio1 NewRelicRatioData = null;

		this.RelicRatioTable1.Clear();

		while (XRS.Read())
		{
			if (XRS.Name == "Index" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewRelicRatioData = new DRRelicRatio1();
				
				NewRelicRatioData.Clear();
				
				NewRelicRatioData.Index = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "Name" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewRelicRatioData.Name = XRS.Value;
			}
			else if (XRS.Name == "Get_Type" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();

				// Get_Type text maps to DRDefine.RelicType, and "nothing" maps to
				// RelicType.Noting. There is no default, so unknown text leaves Type as
				// DRRelicRatio1.Clear set it.
				switch (XRS.Value)
				{
				case "nothing":
				{
					NewRelicRatioData.Type = DRDefine.RelicType.Noting;
				}
				break;
				case "relic":
				{
					NewRelicRatioData.Type = DRDefine.RelicType.Relic;
				}
				break;
				case "PKG_Gold":
				{
					NewRelicRatioData.Type = DRDefine.RelicType.Gold;
				}
				break;
				case "Item":
				{
					NewRelicRatioData.Type = DRDefine.RelicType.Item;
				}
				break;
				case "pet":
				{
					NewRelicRatioData.Type = DRDefine.RelicType.SummonPet;
				}
				break;
				}
			}
			else if (XRS.Name == "func_v1" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewRelicRatioData.func_v1 = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "func_v2" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewRelicRatioData.func_v2 = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "func_v3" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewRelicRatioData.func_v3 = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "item_iconRSC" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewRelicRatioData.item_iconRSC = XRS.Value;
			}
			else if (XRS.Name == "rank_ratio" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				// rank_ratio is the last column; the row is added right after this.
				NewRelicRatioData.RankRatio = int.Parse(XRS.Value);

				// 반드시 같아야하는 목록확인용
				if (this.RelicRatioTable1.ContainsKey(NewRelicRatioData.Index))
				{
					XRS.Close();

					Debug.Log("RelicRatioTable1 Error !! : ID[" + NewRelicRatioData.Index + "] Duplicate!!");

					return false;
				}
			
				this.RelicRatioTable1.Add(NewRelicRatioData.Index, NewRelicRatioData);
			}
		}
		
		XRS.Close();

		return true;	
	}

	/// <summary>
	/// Reads "RelicRatio2", a table of three columns: Index, Rank and rank_ratio, with rank_ratio
	/// closing each row.
	/// </summary>
	private bool SetRelicRatio2()
	{
		SetGlobalID(DRGameTableMgr.GlobalDefine.Korea);

		TextAsset tempTable = (TextAsset)DRPatchMgr.instance.GetTableObject(GetTablePath(), GetTableName(DRGameTableMgr.TableDefine.RelicRatioTable2));
		
		// 로딩결과 체크한다.
		if (null == tempTable)
		{
			return false;
		}

		MemoryStream tempStream = new MemoryStream(tempTable.bytes);
		
		XmlTextReader XRS = new XmlTextReader(tempStream);

		DRRelicRatio2 NewRelicRatioData = null;

		this.RelicRatioTable2.Clear();

		while (XRS.Read())
		{
			if (XRS.Name == "Index" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewRelicRatioData = new DRRelicRatio2();
				
				NewRelicRatioData.Clear();
				
				NewRelicRatioData.Index = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "Rank" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();

				// Rank is numeric and runs in reverse: 1 is Rank_S, 2 is Rank_A, and so on down to
				// 5 as Rank_D. Other numbers leave Rank as Clear set it, and text that is not a
				// number throws FormatException.
				switch (int.Parse(XRS.Value))
				{
				case 5:
				{
					NewRelicRatioData.Rank = DRDefine.RankGrade.Rank_D;
				}
				break;
				case 4:
				{
					NewRelicRatioData.Rank = DRDefine.RankGrade.Rank_C;
				}
				break;
				case 3:
				{
					NewRelicRatioData.Rank = DRDefine.RankGrade.Rank_B;
				}
				break;
				case 2:
				{
					NewRelicRatioData.Rank = DRDefine.RankGrade.Rank_A;
				}
				break;
				case 1:
				{
					NewRelicRatioData.Rank = DRDefine.RankGrade.Rank_S;
				}
				break;
				}
			}
			else if (XRS.Name == "rank_ratio" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewRelicRatioData.RankRatio = int.Parse(XRS.Value);

				// 반드시 같아야하는 목록확인용
				if (this.RelicRatioTable2.ContainsKey(NewRelicRatioData.Index))
				{
					XRS.Close();

					Debug.Log("RelicRatioTable2 Error !! : ID[" + NewRelicRatioData.Index + "] Duplicate!!");
					
					return false;
				}

				this.RelicRatioTable2.Add(NewRelicRatioData.Index, NewRelicRatioData);
			}
		}
		
		XRS.Close();
		
		return true;	
	}

	/// <summary>
	/// Reads relic entries keyed by Index and added at icon_rsc. Besides the numeric rank it
	/// decodes a one-letter purchase currency. The upgrade price column is matched under the exact
	/// name upg_drpirce.
	/// </summary>
	private bool SetRelicList()
	{
		SetGlobalID(DRGameTableMgr.GlobalDefine.Korea);

		TextAsset tempTable = (TextAsset)DRPatchMgr.instance.GetTableObject(GetTablePath(), GetTableName(DRGameTableMgr.TableDefine.RelicListTable));
		
		// 로딩결과 체크한다.
		if (null == tempTable)
		{
			return false;
		}

		MemoryStream tempStream = new MemoryStream(tempTable.bytes);
		
		XmlTextReader XRS = new XmlTextReader(tempStream);

		DRRelicListData NewRelicComboData = null;

		this.RelicListTable.Clear();

		while (XRS.Read())
		{
			if (XRS.Name == "Index" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewRelicComboData = new DRRelicListData();
				
				NewRelicComboData.Clear();
				
				NewRelicComboData.Index = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "next_index" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				// next_index and maxlv_index are stored as plain integers; nothing here checks
				// that they name existing rows.
				NewRelicComboData.next_index = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "maxlv_index" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewRelicComboData.maxlv_index = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "Name" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();

				NewRelicComboData.Name = XRS.Value;
			}
			else if (XRS.Name == "Level" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewRelicComboData.Level = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "Rank" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				// Same reversed numeric rank as RelicRatio2: 1 is S and 5 is D.
				switch (int.Parse(XRS.Value))
				{
				case 5:
				{
					NewRelicComboData.Rank = DRDefine.RankGrade.Rank_D;
				}
				break;
				case 4:
				{
					NewRelicComboData.Rank = DRDefine.RankGrade.Rank_C;
				}
				break;
				case 3:
				{
					NewRelicComboData.Rank = DRDefine.RankGrade.Rank_B;
				}
				break;
				case 2:
				{
					NewRelicComboData.Rank = DRDefine.RankGrade.Rank_A;
				}
				break;
				case 1:
				{
					NewRelicComboData.Rank = DRDefine.RankGrade.Rank_S;
				}
				break;
				}
			}
			else if (XRS.Name == "Purchase" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				// E, C and G select the Exp, Character and Gold purchase kinds. Anything else is
				// stored as Purchase.Error rather than left unset.
				switch (XRS.Value)
				{
				case "E":
				{
					NewRelicComboData.PurchaseType = DRDefine.Purchase.Exp;
				}
				break;
				case "C":
				{
					NewRelicComboData.PurchaseType = DRDefine.Purchase.Character;
				}
				break;
				case "G":
				{
					NewRelicComboData.PurchaseType = DRDefine.Purchase.Gold;
				}
				break;
				default:
				{
					NewRelicComboData.PurchaseType = DRDefine.Purchase.Error;
				}
				break;
				}
			}
			else if (XRS.Name == "upg_drpirce" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewRelicComboData.upgrade_drprice = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "upg_goldprice" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewRelicComboData.upgrade_goldprice = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "UpgRatio" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewRelicComboData.upgrade_ratio = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "IdentifyRatio" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				NewRelicComboData.IdentifyRatio = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "func1" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewRelicComboData.FunctionID1 = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "func2" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewRelicComboData.FunctionID2 = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "desc" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewRelicComboData.Description = XRS.Value;
			}
			else if (XRS.Name == "icon_rsc" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				// icon_rsc is the last relic column and is stored in relic_iconRSC before the row
				// is added.
				NewRelicComboData.relic_iconRSC= XRS.Value;

				// 반드시 같아야하는 목록확인용
				if (this.RelicListTable.ContainsKey(NewRelicComboData.Index))
				{
					XRS.Close();

					Debug.Log("RelicListTable Error !! : ID[" + NewRelicComboData.Index + "] Duplicate!!");

					return false;
				}

				this.RelicListTable.Add(NewRelicComboData.Index, NewRelicComboData);
			}
		}
		
		XRS.Close();
		
		return true;	
	}

	/// <summary>
	/// Reads relic effect rows from "RelicFunction". The func_name_ext text chooses the effect
	/// kind, three float parameters follow, and ability_desc_3 adds the row.
	/// </summary>
	private bool SetRelicFuction()
	{
		SetGlobalID(DRGameTableMgr.GlobalDefine.Korea);

		TextAsset tempTable = (TextAsset)DRPatchMgr.instance.GetTableObject(GetTablePath(), GetTableName(DRGameTableMgr.TableDefine.RelicFunctionTable));
		
		// 로딩결과 체크한다.
		if (null == tempTable)
		{
			return false;
		}

		MemoryStream tempStream = new MemoryStream(tempTable.bytes);
		
		XmlTextReader XRS = new XmlTextReader(tempStream);

		DRRelicFunctionData NewRelicFunctionData = null;

		this.RelicFunctionTable.Clear();

		while (XRS.Read())
		{
			if (XRS.Name == "Index" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewRelicFunctionData = new DRRelicFunctionData();
				
				NewRelicFunctionData.Clear();
				
				NewRelicFunctionData.Index = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "func_name" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewRelicFunctionData.Name = XRS.Value;
			}
			else if (XRS.Name == "func_name_ext" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();

				// Each recognized name maps to one RelicFuncType; for example Add_MngTime maps to
				// AddMngSpeed and Add_DecOxygen to AddDeclOxygen. There is no default, so an
				// unrecognized name leaves Ext at its cleared value and the row is still added.
				switch (XRS.Value)
				{
				case "Add_ChrExp":
				{
					NewRelicFunctionData.Ext = DRDefine.RelicFuncType.AddCharacterExp;
				}
				break;
				case "Add_ChrGold":
				{
					NewRelicFunctionData.Ext = DRDefine.RelicFuncType.AddCharacterGold;
				}
				break;
				case "Add_MovSpd":
				{
					NewRelicFunctionData.Ext = DRDefine.RelicFuncType.AddMoveSpeed;
				}
				break;
				case "Add_NitroTime":
				{
					NewRelicFunctionData.Ext = DRDefine.RelicFuncType.AddNitroTime;
				}
				break;
				case "Add_ComboTime":
				{
					NewRelicFunctionData.Ext = DRDefine.RelicFuncType.AddComboTime;
				}
				break;
				case "Act_Dodge":
				{
					NewRelicFunctionData.Ext = DRDefine.RelicFuncType.ActDodge;
				}
				break;
				case "Add_MngTime":
				{
					NewRelicFunctionData.Ext = DRDefine.RelicFuncType.AddMngSpeed;
				}
				break;
				case "Add_Oxygen":
				{
					NewRelicFunctionData.Ext = DRDefine.RelicFuncType.AddOxygen;
				}
				break;
				case "Add_HP":
				{
					NewRelicFunctionData.Ext = DRDefine.RelicFuncType.AddHP;
				}
				break;
				case "Add_GiftPoint":
				{
					NewRelicFunctionData.Ext = DRDefine.RelicFuncType.AddGiftPoint;
				}
				break;
				case "Add_FeverTime" :
				{
					NewRelicFunctionData.Ext = DRDefine.RelicFuncType.AddFeverTime;
				}
				break;
				case "Add_DecOxygen" :
				{
					NewRelicFunctionData.Ext = DRDefine.RelicFuncType.AddDeclOxygen;
				}
				break;
				case "Add_DecDrillMis" :
				{
					NewRelicFunctionData.Ext = DRDefine.RelicFuncType.AddDecDrillMis;
				}
				break;
				case "Add_SpawnRegen" :
				{
					NewRelicFunctionData.Ext = DRDefine.RelicFuncType.AddSpawnRegen;
				}
				break;
				case "Add_FvMoveSpd" :
				{
					NewRelicFunctionData.Ext = DRDefine.RelicFuncType.AddFvMoveSpd;
				}
				break;
				case "Add_ReduceDmgNPC":
				{
					NewRelicFunctionData.Ext = DRDefine.RelicFuncType.AddReduceDmgNPC;
				}
				break;
				case "Add_OxyRecover":
				{
					NewRelicFunctionData.Ext = DRDefine.RelicFuncType.AddOxyRecover;
				}
				break;
				case "Add_ReduceDmg":
				{
					NewRelicFunctionData.Ext = DRDefine.RelicFuncType.AddReduceDmg;
				}
				break;
				}
			}
			else if (XRS.Name == "func_value1" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				// The three effect values are floats, so fractional amounts such as 0.5 are read
				// as written, subject to the current culture's decimal separator.
				NewRelicFunctionData.FuncValue1 = float.Parse(XRS.Value);
			}
			else if (XRS.Name == "func_value2" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewRelicFunctionData.FuncValue2 = float.Parse(XRS.Value);
			}
			else if (XRS.Name == "func_value3" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewRelicFunctionData.FuncValue3 = float.Parse(XRS.Value);
			}
			else if (XRS.Name == "ability_desc_1" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewRelicFunctionData.AbilityDesc1 = XRS.Value;
			}
			else if (XRS.Name == "ability_desc_2" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewRelicFunctionData.AbilityDesc2 = XRS.Value;
			}
			else if (XRS.Name == "ability_desc_3" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();

				// The third description is the last column of an effect row.
				NewRelicFunctionData.AbilityDesc3 = XRS.Value;

				if (this.RelicFunctionTable.ContainsKey(NewRelicFunctionData.Index))
				{
					XRS.Close();

					Debug.Log("RelicFunctionTable Error !! : ID[" + NewRelicFunctionData.Index + "] Duplicate!!");

					return false;
				}

				this.RelicFunctionTable.Add(NewRelicFunctionData.Index, NewRelicFunctionData);
				
			}
		}
		
		XRS.Close();
		
		return true;	
	}

	/// <summary>
	/// Reads "CharacterFunction" with a lower-case index key. func_type is an integer code, the
	/// three values are floats, and func_desc adds the row.
	/// </summary>
	private bool SetCharacterFunctionTable()
	{
		SetGlobalID(DRGameTableMgr.GlobalDefine.Korea);

		TextAsset tempTable = (TextAsset)DRPatchMgr.instance.GetTableObject(GetTablePath(), GetTableName(DRGameTableMgr.TableDefine.CharacterFunctionTable));
		
		// 로딩결과 체크한다.
		if (null == tempTable)
		{
			return false;
		}
		
		MemoryStream tempStream = new MemoryStream(tempTable.bytes);
		
		XmlTextReader XRS = new XmlTextReader(tempStream);
		
		DRCharacterFunctionData NewCharacterFunctionData = null;
		
		this.CharacterFunctionTable.Clear();
		
		while (XRS.Read())
		{
			// The key element is lower-case "index" here. An "Index" element would match nothing,
			// and every field branch would then throw on the null row.
			if (XRS.Name == "index" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewCharacterFunctionData = new DRCharacterFunctionData();
				
				NewCharacterFunctionData.Clear();
				
				NewCharacterFunctionData.Index = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "func_name" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewCharacterFunctionData.funcName = XRS.Value;
			}
			else if (XRS.Name == "func_type" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewCharacterFunctionData.func_type = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "func_value_1" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewCharacterFunctionData.func_value_1 = float.Parse(XRS.Value);
			}
			else if (XRS.Name == "func_value_2" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewCharacterFunctionData.func_value_2 = float.Parse(XRS.Value);
			}
			else if (XRS.Name == "func_value_3" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewCharacterFunctionData.func_value_3 = float.Parse(XRS.Value);
			}
			else if (XRS.Name == "func_desc" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewCharacterFunctionData.func_desc = XRS.Value;

				// 반드시 같아야하는 목록확인용
				if (this.CharacterFunctionTable.ContainsKey(NewCharacterFunctionData.Index))
				{
					XRS.Close();

					Debug.Log("CharacterFunctionTable Error !! : ID[" + NewCharacterFunctionData.Index + "] Duplicate!!");

					return false;
				}

				this.CharacterFunctionTable.Add(NewCharacterFunctionData.Index, NewCharacterFunctionData);
			}
		}
		
		XRS.Close();
		
		return true;	
	}

	/// <summary>
	/// Reads "Pet" rows keyed by index, which is separate from the pet_index column. Several rows
	/// can therefore share a pet_index while index stays unique. The final branch, after show_book,
	/// adds each row.
	/// </summary>
	private bool SetPetTable()
	{
		SetGlobalID(DRGameTableMgr.GlobalDefine.Korea);

		TextAsset tempTable = (TextAsset)DRPatchMgr.instance.GetTableObject(GetTablePath(), GetTableName(DRGameTableMgr.TableDefine.PetTable));
		
		// 로딩결과 체크한다.
		if (null == tempTable)
		{
			return false;
		}
		
		MemoryStream tempStream = new MemoryStream(tempTable.bytes);
		
		XmlTextReader XRS = new XmlTextReader(tempStream);
		
		DRPetData NewPetData = null;
		
		this.PetTable.Clear();
		
		while (XRS.Read())
		{
			if (XRS.Name == "index" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewPetData = new DRPetData();

				NewPetData.Clear();
				
				NewPetData.index = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "pet_index" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();

				// pet_index is data only; duplicates of it are not checked, only duplicates of
				// index.
				NewPetData.pet_index = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "next_index" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewPetData.next_index = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "maxlv_index" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewPetData.maxlv_index = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "name" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewPetData.name = XRS.Value;
			}
			else if (XRS.Name == "extname" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewPetData.extname = XRS.Value;
			}
			else if (XRS.Name == "grade" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				// Pet grades run from S to F, two more letters than characters have; anything else
				// becomes DRGRADE_UNKNOWN.
				switch( XRS.Value )
				{
				case "S" : NewPetData.grade = DRPetData.DRGrade.DRGRADE_S; break;
				case "A" : NewPetData.grade = DRPetData.DRGrade.DRGRADE_A; break;
				case "B" : NewPetData.grade = DRPetData.DRGrade.DRGRADE_B; break;
				case "C" : NewPetData.grade = DRPetData.DRGrade.DRGRADE_C; break;
				case "D" : NewPetData.grade = DRPetData.DRGrade.DRGRADE_D; break;
				case "E" : NewPetData.grade = DRPetData.DRGrade.DRGRADE_E; break;
				case "F" : NewPetData.grade = DRPetData.DRGrade.DRGRADE_F; break;
				default : NewPetData.grade = DRPetData.DRGrade.DRGRADE_UNKNOWN; break;
				}
			}
			else if (XRS.Name == "level" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewPetData.level = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "pet_model_prefab" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewPetData.pet_model_prefab = XRS.Value;
			}
			else if (XRS.Name == "req_level" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewPetData.req_level = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "req_achiev" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewPetData.req_achiev = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "upg_goldprice" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewPetData.upg_goldprice = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "upg_cashprice" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewPetData.upg_cashprice = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "pet_func1" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewPetData.pet_func1 = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "pet_func2" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewPetData.pet_func2 = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "pet_prob" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				// The pet_prob column is stored in the field pet_porb.
				NewPetData.pet_porb = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "upg_desc1" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewPetData.upg_desc1 = XRS.Value;
			}
			else if (XRS.Name == "upg_desc2" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewPetData.upg_desc2 = XRS.Value;
			}
			else if (XRS.Name == "pet_desc" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewPetData.pet_desc = XRS.Value;
			}
			else if (XRS.Name == "held_type" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewPetData.held_type = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "held_minlv" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewPetData.held_minlv = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "held_func" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewPetData.held_func = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "held_ratio" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewPetData.held_ratio = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "Audio_link" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewPetData.Audio_link = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "icon_rsc" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewPetData.icon_rsc = XRS.Value;
			}
			else if (XRS.Name == "rankingunit_rsc" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewPetData.rankingunit_rsc = XRS.Value;
			}
			else if (XRS.Name == "show_book" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				// show_book stays an int here, unlike the character show column, which becomes a
				// bool.
				NewPetData.show_book = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "Adbrix_Name" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();

				// Last pet column: the duplicate check on index and the add follow.
				NewPetData.ADBrixName = XRS.Value;

				// 반드시 같아야하는 목록확인용
				if (this.PetTable.ContainsKey(NewPetData.index))
				{
					XRS.Close();

					Debug.Log("PetTable Error !! : ID[" + NewPetData.index + "] Duplicate!!");

					return false;
				}

				this.PetTable.Add(NewPetData.index, NewPetData);
			}
		}
		
		XRS.Close();
		
		return true;	
	}

	/// <summary>
	/// Reads "PetFunc" rows keyed by index and added at petfunc_desc. Unlike the character and
	/// relic function tables, all three func_value columns are parsed as integers, so a value such
	/// as 1.5 throws FormatException.
	/// </summary>
	private bool SetPetFuncTable()
	{
		SetGlobalID(DRGameTableMgr.GlobalDefine.Korea);

		TextAsset tempTable = (TextAsset)DRPatchMgr.instance.GetTableObject(GetTablePath(), GetTableName(DRGameTableMgr.TableDefine.PetFuncTable));
		
		// 로딩결과 체크한다.
		if (null == tempTable)
		{
			return false;
		}
		
		MemoryStream tempStream = new MemoryStream(tempTable.bytes);
		
		XmlTextReader XRS = new XmlTextReader(tempStream);
		
		DRPetFuncData NewPetFuncData = null;
		
		this.PetFuncTable.Clear();
		
		while (XRS.Read())
		{
			if (XRS.Name == "index" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewPetFuncData = new DRPetFuncData();
				
				NewPetFuncData.Clear();
				
				NewPetFuncData.index = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "petfunc_name" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewPetFuncData.petfunc_name = XRS.Value;
			}
			else if (XRS.Name == "petfunc_extname" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewPetFuncData.petfunc_extname = XRS.Value;
			}
			else if (XRS.Name == "func_type" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				// func_type and func_level are integer codes stored unchanged.
				NewPetFuncData.func_type = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "func_level" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewPetFuncData.func_level = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "func_value_1" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewPetFuncData.func_value_1 = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "func_value_2" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewPetFuncData.func_value_2 = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "func_value_3" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewPetFuncData.func_value_3 = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "petfunc_desc" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewPetFuncData.petfunc_desc = XRS.Value;

				// 반드시 같아야하는 목록확인용
				if (this.PetFuncTable.ContainsKey(NewPetFuncData.index))
				{
					XRS.Close();

					Debug.Log("PetFuncTable Error !! : ID[" + NewPetFuncData.index + "] Duplicate!!");

					return false;
				}

				this.PetFuncTable.Add(NewPetFuncData.index, NewPetFuncData);
			}
		}
		
		XRS.Close();
		
		return true;	
	}

	/// <summary>
	/// Reads "Pet_RndPick", the smallest row shape here: index, name and ds_price, with ds_price
	/// adding the row.
	/// </summary>
	private bool SetPetRandomPickTable()
	{
		SetGlobalID(DRGameTableMgr.GlobalDefine.Korea);

		TextAsset tempTable = (TextAsset)DRPatchMgr.instance.GetTableObject(GetTablePath(), GetTableName(DRGameTableMgr.TableDefine.PetRandomPickTable));
		
		// 로딩결과 체크한다.
		if (null == tempTable)
		{
			return false;
		}
		
		MemoryStream tempStream = new MemoryStream(tempTable.bytes);
		
		XmlTextReader XRS = new XmlTextReader(tempStream);
		
		DRPetRandomPickData NewPetRandomPickData = null;
		
		this.PetRandomPickTable.Clear();
		
		while (XRS.Read())
		{
			if (XRS.Name == "index" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewPetRandomPickData = new DRPetRandomPickData();
				
				NewPetRandomPickData.Clear();
				
				NewPetRandomPickData.index = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "name" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewPetRandomPickData.name = XRS.Value;
			}
			else if (XRS.Name == "ds_price" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewPetRandomPickData.ds_price = int.Parse(XRS.Value);

				// 반드시 같아야하는 목록확인용
				if (this.PetRandomPickTable.ContainsKey(NewPetRandomPickData.index))
				{
					XRS.Close();

					Debug.Log("PetRandomPickTable Error !! : ID[" + NewPetRandomPickData.index + "] Duplicate!!");

					return false;
				}

				this.PetRandomPickTable.Add(NewPetRandomPickData.index, NewPetRandomPickData);
			}
		}
		
		XRS.Close();
		
		return true;	
	}

	/// <summary>
	/// Reads "Item" rows keyed by index and added at item_desc. Two text columns are decoded into
	/// enums; prices and stack are integers, and the three item_func values are floats while
	/// item_func itself stays text.
	/// </summary>
	private bool SetItemTable()
	{
		SetGlobalID(DRGameTableMgr.GlobalDefine.Korea);

		TextAsset tempTable = (TextAsset)DRPatchMgr.instance.GetTableObject(GetTablePath(), GetTableName(DRGameTableMgr.TableDefine.ItemTable));
		
		// 로딩결과 체크한다.
		if (null == tempTable)
		{
			return false;
		}
		
		MemoryStream tempStream = new MemoryStream(tempTable.bytes);
		
		XmlTextReader XRS = new XmlTextReader(tempStream);
		
		DRItemData NewItemData = null;
		
		this.ItemTable.Clear();
		
		while (XRS.Read())
		{
			if (XRS.Name == "index" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewItemData = new DRItemData();
				
				NewItemData.Clear();
				
				NewItemData.index = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "item_name" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewItemData.item_name = XRS.Value;
			}
			else if (XRS.Name == "item_extname" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewItemData.item_extname = XRS.Value;
			}
			else if (XRS.Name == "gettype" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				// Five known gettype strings. Unknown text is only logged, the field keeps its
				// cleared value, and the row is still added.
				switch( XRS.Value )
				{
				case "Shop_Direct"  : NewItemData.gettype = DRItemData.DRItemGetType.DRITEM_GETTYPE_SHOP_DIRECT;  break;
				case "Shop_Gamble"  : NewItemData.gettype = DRItemData.DRItemGetType.DRITEM_GETTYPE_SHOP_GAMBLE;  break;
				case "Game" : NewItemData.gettype = DRItemData.DRItemGetType.DRITEM_GETTYPE_GAME; break;
				case "Other"  : NewItemData.gettype = DRItemData.DRItemGetType.DRITEM_GETTYPE_OTHER;  break;
				case "Shop_GEffect"  : NewItemData.gettype = DRItemData.DRItemGetType.DRITEM_GETTYPE_GEFFECT;  break;
				default : Debug.Log("gettype error!"); break;
				}
			}
			else if (XRS.Name == "usedtype" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				// Same handling for usedtype: four known values; anything else is logged and left
				// as cleared.
				switch( XRS.Value )
				{
				case "Buff_PSV" : NewItemData.usedtype = DRItemData.DRItemUsedType.DRITEM_USEDTYPE_BUFFPSV; break;
				case "Buff_ACT" : NewItemData.usedtype = DRItemData.DRItemUsedType.DRITEM_USEDTYPE_BUFFACT; break;
				case "Used" : NewItemData.usedtype = DRItemData.DRItemUsedType.DRITEM_USEDTYPE_USED; break;
				case "Get" : NewItemData.usedtype = DRItemData.DRItemUsedType.DRITEM_USEDTYPE_GET; break;
				default : Debug.Log("usedtype error!"); break;
				}
			}
			else if (XRS.Name == "stack" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewItemData.stack = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "goods_type" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewItemData.goods_type = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "cash_price" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewItemData.cash_price = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "ds_price" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewItemData.ds_price = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "gold_price" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewItemData.gold_price = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "ticket_price" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewItemData.ticket_price = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "GiftPoint" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				// The GiftPoint column goes to the lower-case field giftpoint.
				NewItemData.giftpoint = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "item_func" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewItemData.item_func = XRS.Value;
			}
			else if (XRS.Name == "item_func_v1" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewItemData.item_func_v1 = float.Parse(XRS.Value);
			}
			else if (XRS.Name == "item_func_v2" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewItemData.item_func_v2 = float.Parse(XRS.Value);
			}
			else if (XRS.Name == "item_func_v3" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewItemData.item_func_v3 = float.Parse(XRS.Value);
			}
			else if (XRS.Name == "item_iconRSC" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewItemData.item_iconRSC = XRS.Value;
			}
			else if (XRS.Name == "item_desc" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewItemData.item_desc = XRS.Value;

				// 반드시 같아야하는 목록확인용
				if (this.ItemTable.ContainsKey(NewItemData.index))
				{
					XRS.Close();

					Debug.Log("ItemTable Error !! : ID[" + NewItemData.index + "] Duplicate!!");

					return false;
				}

				this.ItemTable.Add(NewItemData.index, NewItemData);
			}
		}
		
		XRS.Close();
		
		return true;	
	}

	/// <summary>
	/// Reads "NotificationString" rows: index, NotiDesc text and ViewTime as a float, and ViewTime
	/// adds the row.
	/// </summary>
	private bool SetNotiStringTable()
	{
		SetGlobalID(DRGameTableMgr.GlobalDefine.Korea);

		TextAsset tempTable = (TextAsset)DRPatchMgr.instance.GetTableObject(GetTablePath(), GetTableName(DRGameTableMgr.TableDefine.NotiStringTable));
		
		// 로딩결과 체크한다.
		if (null == tempTable)
		{
			return false;
		}
		
		MemoryStream tempStream = new MemoryStream(tempTable.bytes);
		
		XmlTextReader XRS = new XmlTextReader(tempStream);
		
		DRNotiStringData NewNotiStringData = null;
		
		this.NotiStringTable.Clear();
		
		while (XRS.Read())
		{
			if (XRS.Name == "index" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewNotiStringData = new DRNotiStringData();
				
				NewNotiStringData.Clear();
				
				NewNotiStringData.index = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "NotiDesc" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewNotiStringData.notiDesc = XRS.Value;
			}
			else if (XRS.Name == "ViewTime" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();

				NewNotiStringData.viewTime = float.Parse(XRS.Value);

				// 반드시 같아야하는 목록확인용
				if (this.NotiStringTable.ContainsKey(NewNotiStringData.index))
				{
					XRS.Close();

					Debug.Log("NotiStringTable Error !! : ID[" + NewNotiStringData.index + "] Duplicate!!");

					return false;
				}

				this.NotiStringTable.Add(NewNotiStringData.index, NewNotiStringData);

			}
		}
		
		XRS.Close();
		
		return true;	
	}

	/// <summary>
	/// Reads "SpeedUp" levels. Each row holds a combo range from minCombo to maxCombo, and maxCombo
	/// adds the row. add_speed and duration are floats. Nothing here checks that the ranges of
	/// different rows do not overlap.
	/// </summary>
	private bool SetSpeedUpTable()
	{
		SetGlobalID(DRGameTableMgr.GlobalDefine.Korea);

		TextAsset tempTable = (TextAsset)DRPatchMgr.instance.GetTableObject(GetTablePath(), GetTableName(DRGameTableMgr.TableDefine.SpeedUpTable));
		
		// 로딩결과 체크한다.
		if (null == tempTable)
		{
			return false;
		}
		
		MemoryStream tempStream = new MemoryStream(tempTable.bytes);
		
		XmlTextReader XRS = new XmlTextReader(tempStream);
		
		DRSpeedUpData NewSpeedUpData = null;
		
		this.SpeedUpTable.Clear();
		
		while (XRS.Read())
		{
			if (XRS.Name == "index" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewSpeedUpData = new DRSpeedUpData();
				
				NewSpeedUpData.Clear();
				
				NewSpeedUpData.index = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "name" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewSpeedUpData.name = XRS.Value;
			}
			else if (XRS.Name == "SpdLV" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				// The SpdLV column is stored in speedLv.
				NewSpeedUpData.speedLv = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "add_speed" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewSpeedUpData.addSpeed = float.Parse(XRS.Value);
			}
			else if (XRS.Name == "duration" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewSpeedUpData.duration = float.Parse(XRS.Value);
			}
			else if (XRS.Name == "minCombo" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewSpeedUpData.minCombo = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "maxCombo" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewSpeedUpData.maxCombo = int.Parse(XRS.Value);

				// 반드시 같아야하는 목록확인용
				if (this.SpeedUpTable.ContainsKey(NewSpeedUpData.index))
				{
					XRS.Close();

					Debug.Log("SpeedUpTable Error !! : ID[" + NewSpeedUpData.index + "] Duplicate!!");

					return false;
				}

				this.SpeedUpTable.Add(NewSpeedUpData.index, NewSpeedUpData);
			}
		}
		
		XRS.Close();
		
		return true;	
	}

	/// <summary>
	/// Reads "LoadingToolTip" rows: a capitalized Index and a desc text, where desc adds the row.
	/// </summary>
	private bool SetLoadingToolTipTable()
	{
		SetGlobalID(DRGameTableMgr.GlobalDefine.Korea);

		TextAsset tempTable = (TextAsset)DRPatchMgr.instance.GetTableObject(GetTablePath(), GetTableName(DRGameTableMgr.TableDefine.LoadingToolTipTable));
		
		// 로딩결과 체크한다.
		if (null == tempTable)
		{
			return false;
		}
		
		MemoryStream tempStream = new MemoryStream(tempTable.bytes);
		
		XmlTextReader XRS = new XmlTextReader(tempStream);
		
		DRLoadingToolTipData NewLoadingToolTipData = null;
		
		this.LoadingToolTipTable.Clear();
		
		while (XRS.Read())
		{
			if (XRS.Name == "Index" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewLoadingToolTipData = new DRLoadingToolTipData();
				
				NewLoadingToolTipData.Clear();
				
				NewLoadingToolTipData.Index = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "desc" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();

				NewLoadingToolTipData.desc = XRS.Value;


				// 반드시 같아야하는 목록확인용
				if (this.LoadingToolTipTable.ContainsKey(NewLoadingToolTipData.Index))
				{
					XRS.Close();

					Debug.Log("LoadingToolTipTable Error !! : ID[" + NewLoadingToolTipData.Index + "] Duplicate!!");

					return false;
				}

				this.LoadingToolTipTable.Add(NewLoadingToolTipData.Index, NewLoadingToolTipData);
			}
		}
		
		XRS.Close();
		
		return true;	
	}
	
	/// <summary>
	/// Reads "SoundVoice" rows: one row per index, with one string column per situation, from
	/// get_char to idle. idle, the last column, adds the row. No value here is parsed as a number,
	/// so this table cannot fail on number format.
	/// </summary>
	private bool SetSoundVoiceTable()
	{
		SetGlobalID(DRGameTableMgr.GlobalDefine.Korea);

		TextAsset tempTable = (TextAsset)DRPatchMgr.instance.GetTableObject(GetTablePath(), GetTableName(DRGameTableMgr.TableDefine.SoundVoiceTable));
		
		// 로딩결과 체크한다.
		if (null == tempTable)
		{
			return false;
		}
		
		MemoryStream tempStream = new MemoryStream(tempTable.bytes);
		
		XmlTextReader XRS = new XmlTextReader(tempStream);
		
		DRSoundVoiceData NewSoundVoiceData = null;
		
		this.SoundVoiceTable.Clear();
		
		while (XRS.Read())
		{
			if (XRS.Name == "index" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewSoundVoiceData = new DRSoundVoiceData();
				
				NewSoundVoiceData.Clear();
				
				NewSoundVoiceData.index = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "get_char" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewSoundVoiceData.get_char = XRS.Value;
			}
			else if (XRS.Name == "use" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewSoundVoiceData.use = XRS.Value;
			}
			else if (XRS.Name == "upgrade" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewSoundVoiceData.upgrade = XRS.Value;
			}
			else if (XRS.Name == "level_up" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewSoundVoiceData.level_up = XRS.Value;
			}
			else if (XRS.Name == "get_hit_1" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewSoundVoiceData.get_hit_1 = XRS.Value;
			}
			else if (XRS.Name == "get_hit_2" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewSoundVoiceData.get_hit_2 = XRS.Value;
			}
			else if (XRS.Name == "hp_alarm" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewSoundVoiceData.hp_alarm = XRS.Value;
			}
			else if (XRS.Name == "oxy_alarm" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewSoundVoiceData.oxy_alarm = XRS.Value;
			}
			else if (XRS.Name == "use_skill" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewSoundVoiceData.use_skill = XRS.Value;
			}
			else if (XRS.Name == "die" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewSoundVoiceData.die = XRS.Value;
			}
			else if (XRS.Name == "idle" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewSoundVoiceData.idle = XRS.Value;

				// 반드시 같아야하는 목록확인용
				if (this.SoundVoiceTable.ContainsKey(NewSoundVoiceData.index))
				{
					XRS.Close();

					Debug.Log("SoundVoiceTable Error !! : ID[" + NewSoundVoiceData.index + "] Duplicate!!");

					return false;
				}

				this.SoundVoiceTable.Add(NewSoundVoiceData.index, NewSoundVoiceData);
			}
		}
		
		XRS.Close();
		
		return true;	
	}

	/// <summary>
	/// Reads "Chr_Ability" rows keyed by index and added at desc. func stays text, while
	/// func_value, upg_price and GiftPoint are integers.
	/// </summary>
	private bool SetCharacterAbilityTable()
	{
		SetGlobalID(DRGameTableMgr.GlobalDefine.Korea);

		TextAsset tempTable = (TextAsset)DRPatchMgr.instance.GetTableObject(GetTablePath(), GetTableName(DRGameTableMgr.TableDefine.CharacterAbilityTable));
		
		// 로딩결과 체크한다.
		if (null == tempTable)
		{
			return false;
		}
		
		MemoryStream tempStream = new MemoryStream(tempTable.bytes);
		
		XmlTextReader XRS = new XmlTextReader(tempStream);
		
		DRCharacterAbilityData NewCharacterAbilityData = null;
		
		this.CharacterAbilityTable.Clear();
		
		while (XRS.Read())
		{
			if (XRS.Name == "index" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewCharacterAbilityData = new DRCharacterAbilityData();
				
				NewCharacterAbilityData.Clear();
				
				NewCharacterAbilityData.index = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "next_index" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewCharacterAbilityData.next_index = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "level" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewCharacterAbilityData.level = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "name" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewCharacterAbilityData.name = XRS.Value;
			}
			else if (XRS.Name == "func" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewCharacterAbilityData.func = XRS.Value;
			}
			else if (XRS.Name == "func_value" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewCharacterAbilityData.func_value = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "upg_price" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewCharacterAbilityData.upg_price = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "GiftPoint" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();

				NewCharacterAbilityData.GiftPoint = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "icon_rsc" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				// The icon_rsc column is stored in Icon_rsc.
				NewCharacterAbilityData.Icon_rsc = XRS.Value;
			}
			else if (XRS.Name == "desc" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewCharacterAbilityData.desc = XRS.Value;

				// 반드시 같아야하는 목록확인용
				if (this.CharacterAbilityTable.ContainsKey(NewCharacterAbilityData.index))
				{
					XRS.Close();

					Debug.Log("CharacterAbilityTable Error !! : ID[" + NewCharacterAbilityData.index + "] Duplicate!!");

					return false;
				}

				this.CharacterAbilityTable.Add(NewCharacterAbilityData.index, NewCharacterAbilityData);
			}
		}
		
		XRS.Close();
		
		return true;	
	}

	/// <summary>
	/// Reads "Unlock" conditions. unlock_type names the kind of requirement, unlock_value holds its
	/// integer threshold, and unlock_desc adds the row.
	/// </summary>
	private bool SetUnlockTable()
	{
		SetGlobalID(DRGameTableMgr.GlobalDefine.Korea);

		TextAsset tempTable = (TextAsset)DRPatchMgr.instance.GetTableObject(GetTablePath(), GetTableName(DRGameTableMgr.TableDefine.UnlockTable));
		
		// 로딩결과 체크한다.
		if (null == tempTable)
		{
			return false;
		}
		
		MemoryStream tempStream = new MemoryStream(tempTable.bytes);
		
		XmlTextReader XRS = new XmlTextReader(tempStream);
		
		DRUnlockData NewUnlockData = null;
		
		this.UnlockTable.Clear();
		
		while (XRS.Read())
		{
			if (XRS.Name == "index" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewUnlockData = new DRUnlockData();
				
				NewUnlockData.Clear();
				
				NewUnlockData.index = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "unlock_name" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewUnlockData.unlock_name = XRS.Value;
			}
			else if (XRS.Name == "unlock_extname" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewUnlockData.unlock_extname = XRS.Value;
			}
			else if (XRS.Name == "unlock_type" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				// Eight recognized type names map one to one; any other text, including different
				// capitalization, becomes eUnlockType.Error.
				switch( XRS.Value )
				{
				case "AccountLv" : NewUnlockData.unlock_type = DRUnlockData.eUnlockType.AccountLv; break;
				case "ChrOwn" : NewUnlockData.unlock_type = DRUnlockData.eUnlockType.ChrOwn; break;
				case "DrillLv" : NewUnlockData.unlock_type = DRUnlockData.eUnlockType.DrillLv; break;
				case "FriendCnt" : NewUnlockData.unlock_type = DRUnlockData.eUnlockType.FriendCnt; break;
				case "MaxLvChr" : NewUnlockData.unlock_type = DRUnlockData.eUnlockType.MaxLvChr; break;
				case "MaxLvPet" : NewUnlockData.unlock_type = DRUnlockData.eUnlockType.MaxLvPet; break;
				case "PetOwn" : NewUnlockData.unlock_type = DRUnlockData.eUnlockType.PetOwn; break;
				case "Score" : NewUnlockData.unlock_type = DRUnlockData.eUnlockType.Score; break;
				default : NewUnlockData.unlock_type = DRUnlockData.eUnlockType.Error; break;
				}
			}
			else if (XRS.Name == "unlock_value" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewUnlockData.unlock_value = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "unlock_desc" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewUnlockData.unlock_desc = XRS.Value;

				// 반드시 같아야하는 목록확인용
				if (this.UnlockTable.ContainsKey(NewUnlockData.index))
				{
					XRS.Close();

					Debug.Log("UnlockTable Error !! : ID[" + NewUnlockData.index + "] Duplicate!!");

					return false;
				}

				this.UnlockTable.Add(NewUnlockData.index, NewUnlockData);
			}
		}
		
		XRS.Close();
		
		return true;	
	}

	/// <summary>
	/// Keys rows by slot_no rather than an index column, so slot numbers must be unique; gold_price
	/// adds each row.
	/// </summary>
	private bool SetRelicSlotTable()
	{
		SetGlobalID(DRGameTableMgr.GlobalDefine.Korea);

		TextAsset tempTable = (TextAsset)DRPatchMgr.instance.GetTableObject(GetTablePath(), GetTableName(DRGameTableMgr.TableDefine.RelicSlotTable));
		
		// 로딩결과 체크한다.
		if (null == tempTable)
		{
			return false;
		}
		
		MemoryStream tempStream = new MemoryStream(tempTable.bytes);
		
		XmlTextReader XRS = new XmlTextReader(tempStream);
		
		DRRelicSlotData NewRelicSlotData = null;
		
		this.RelicSlotTable.Clear();
		
		while (XRS.Read())
		{
			if (XRS.Name == "slot_no" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewRelicSlotData = new DRRelicSlotData();
				
				NewRelicSlotData.Clear();
				
				NewRelicSlotData.slot_no = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "Unlock" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewRelicSlotData.Unlock = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "dr_price" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				NewRelicSlotData.dr_price = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "gold_price" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();

				NewRelicSlotData.gold_price = int.Parse(XRS.Value);

				// 반드시 같아야하는 목록확인용
				if (this.RelicSlotTable.ContainsKey(NewRelicSlotData.slot_no))
				{
					XRS.Close();

					Debug.Log("RelicSlotTable Error !! : ID[" + NewRelicSlotData.slot_no + "] Duplicate!!");

					return false;
				}

				this.RelicSlotTable.Add(NewRelicSlotData.slot_no, NewRelicSlotData);
			}
		}
		
		XRS.Close();
		
		return true;	
	}

	/// <summary>
	/// Reads "Gift_Lottery" entries. gift_func stays text with three integer parameters,
	/// gift_iconRSC goes to iconRSC, and gift_desc adds the row.
	/// </summary>
	private bool SetGiftLotteryTable()
	{
		SetGlobalID(DRGameTableMgr.GlobalDefine.Korea);

		TextAsset tempTable = (TextAsset)DRPatchMgr.instance.GetTableObject(GetTablePath(), GetTableName(DRGameTableMgr.TableDefine.GiftLottery));
		
		// 로딩결과 체크한다.
		if (null == tempTable)
		{
			return false;
		}
		
		MemoryStream tempStream = new MemoryStream(tempTable.bytes);
		
		XmlTextReader XRS = new XmlTextReader(tempStream);
		
		DRGiftLotteryData giftLotteryData = null;
		
		this.GiftLotteryTable.Clear();
		
		while (XRS.Read())
		{
			if (XRS.Name == "index" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				giftLotteryData = new DRGiftLotteryData();
				
				giftLotteryData.Clear();
				
				giftLotteryData.index = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "gift_name" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				giftLotteryData.gift_name = XRS.Value;
			}
			else if (XRS.Name == "gift_func" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				giftLotteryData.gift_func = XRS.Value;
			}
			else if (XRS.Name == "func_v1" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				giftLotteryData.func_v1 =int.Parse(XRS.Value);
			}
			else if (XRS.Name == "func_v2" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				giftLotteryData.func_v2 = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "func_v3" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				giftLotteryData.func_v3 = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "gift_iconRSC" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				giftLotteryData.iconRSC = XRS.Value;
			}
			else if (XRS.Name == "gift_desc" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();

				giftLotteryData.desc = XRS.Value;

				// 반드시 같아야하는 목록확인용
				if (this.GiftLotteryTable.ContainsKey(giftLotteryData.index))
				{
					XRS.Close();

					Debug.Log("GiftLotteryTable Error !! : ID[" + giftLotteryData.index + "] Duplicate!!");

					return false;
				}

				this.GiftLotteryTable.Add(giftLotteryData.index, giftLotteryData);
			}
		}
		
		XRS.Close();
		
		return true;	
	}

	/// <summary>
	/// Reads "CommonScript" rows: extname, desc and two integers, with value_2 adding the row.
	/// </summary>
	private bool SetCommonScriptTable()
	{
		SetGlobalID(DRGameTableMgr.GlobalDefine.Korea);

		TextAsset tempTable = (TextAsset)DRPatchMgr.instance.GetTableObject(GetTablePath(), GetTableName(DRGameTableMgr.TableDefine.CommonScript));
		
		// 로딩결과 체크한다.
		if (null == tempTable)
		{
			return false;
		}
		
		MemoryStream tempStream = new MemoryStream(tempTable.bytes);
		
		XmlTextReader XRS = new XmlTextReader(tempStream);
		
		DRCommonScriptData commonScriptData = null;
		
		this.CommonScriptTable.Clear();
		
		while (XRS.Read())
		{
			if (XRS.Name == "index" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				commonScriptData = new DRCommonScriptData();
				
				commonScriptData.Clear();
				
				commonScriptData.index = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "extname" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				commonScriptData.extname = XRS.Value;
			}
			else if (XRS.Name == "desc" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				commonScriptData.desc = XRS.Value;
			}
			else if (XRS.Name == "value_1" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				commonScriptData.value_1 =int.Parse(XRS.Value);
			}
			else if (XRS.Name == "value_2" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				commonScriptData.value_2 = int.Parse(XRS.Value);

				// 반드시 같아야하는 목록확인용
				if (this.CommonScriptTable.ContainsKey(commonScriptData.index))
				{
					XRS.Close();

					Debug.Log("CommonScriptTable Error !! : ID[" + commonScriptData.index + "] Duplicate!!");
					
					return false;
				}
				
				this.CommonScriptTable.Add(commonScriptData.index, commonScriptData);
			}
		}
		
		XRS.Close();
		
		return true;	
	}

	/// <summary>
	/// Reads "ExpTable" level rows with needExp and rewards; add_exp is the last column and adds
	/// the row. The cLv_min and cLv_max columns go to fields spelled cLV_min and cLV_max.
	/// </summary>
	private bool SetExpTable()
	{
		SetGlobalID(DRGameTableMgr.GlobalDefine.Korea);

		TextAsset tempTable = (TextAsset)DRPatchMgr.instance.GetTableObject(GetTablePath(), GetTableName(DRGameTableMgr.TableDefine.ExpTable));
		
		// 로딩결과 체크한다.
		if (null == tempTable)
		{
			return false;
		}
		
		MemoryStream tempStream = new MemoryStream(tempTable.bytes);
		
		XmlTextReader XRS = new XmlTextReader(tempStream);
		
		DRExpData expData = null;
		
		this.ExpTable.Clear();
		
		while (XRS.Read())
		{
			if (XRS.Name == "index" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				expData = new DRExpData();
				
				expData.Clear();
				
				expData.index = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "level" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				expData.level = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "cLv_min" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				expData.cLV_min = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "cLv_max" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				expData.cLV_max = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "needExp" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				expData.needExp = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "reward_ds" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				expData.reward_ds = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "reward_gold" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				expData.reward_gold = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "add_exp" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				expData.addExp = int.Parse(XRS.Value);

				// 반드시 같아야하는 목록확인용
				if (this.ExpTable.ContainsKey(expData.index))
				{
					XRS.Close();

					Debug.Log("ExpTable Error !! : ID[" + expData.index + "] Duplicate!!");
					
					return false;
				}

				this.ExpTable.Add(expData.index, expData);
			}
		}
		
		XRS.Close();
		
		return true;	
	}

	/// <summary>
	/// Reads "Billing" products keyed by index and added at itm_desc. cash_price1 and cash_price2
	/// are floats; productID and os_type stay text, and SpotBilling_index is an integer.
	/// </summary>
	private bool SetBillingTable()
	{
		SetGlobalID(DRGameTableMgr.GlobalDefine.Korea);

		TextAsset tempTable = (TextAsset)DRPatchMgr.instance.GetTableObject(GetTablePath(), GetTableName(DRGameTableMgr.TableDefine.Billing));
		
		// 로딩결과 체크한다.
		if (null == tempTable)
		{
			return false;
		}
		
		MemoryStream tempStream = new MemoryStream(tempTable.bytes);
		
		XmlTextReader XRS = new XmlTextReader(tempStream);
		
		DRBillingData billingData = null;
		
		this.BillingTable.Clear();
		
		while (XRS.Read())
		{
			if (XRS.Name == "index" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				billingData = new DRBillingData();
				
				billingData.Clear();
				
				billingData.index = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "SpotBilling_index" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				billingData.SpotBilling_index = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "name" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				billingData.name = XRS.Value;
			}
			else if (XRS.Name == "productID" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				// productID is kept exactly as written, with no trimming or validation.
				billingData.productID = XRS.Value;
			}
			else if (XRS.Name == "Show_product_List" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				billingData.Show_product_List = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "cash_price1" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				billingData.cash_price1 = float.Parse(XRS.Value);
			}
			else if (XRS.Name == "cash_price2" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				billingData.cash_price2 = float.Parse(XRS.Value);
			}
			else if (XRS.Name == "GiftPoint" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				billingData.giftpoint = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "os_type" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				billingData.os_type = XRS.Value;
			}
			else if (XRS.Name == "DrillStone" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				billingData.DrillStone = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "RelicPoint" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				billingData.RelicPoint = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "Gold" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				billingData.Gold = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "DrillTicket" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				billingData.DrillTicket = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "func_v1" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				billingData.func_v1 = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "func_v2" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				billingData.func_v2 = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "func_v3" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				billingData.func_v2 = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "iconRSC" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				// The iconRSC column is stored in the field iconRSc.
				billingData.iconRSc = XRS.Value;
			}
			else if (XRS.Name == "Adbrix_Name" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				billingData.Adbrix_Name = XRS.Value;
			}
			else if (XRS.Name == "itm_desc" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				billingData.item_desc = XRS.Value;

				// 반드시 같아야하는 목록확인용
				if (this.BillingTable.ContainsKey(billingData.index))
				{
					XRS.Close();

					Debug.Log("ExpTable Error !! : ID[" + billingData.index + "] Duplicate!!");
					
					return false;
				}

				this.BillingTable.Add(billingData.index, billingData);
			}
		}
		
		XRS.Close();
		
		return true;	
	}

	/// <summary>
	/// Reads "Bank" rows added at itm_desc. Column names are matched exactly, so this table expects
	/// lower-case giftpoint and iconRSc, unlike GiftPoint and iconRSC in the billing table.
	/// </summary>
	private bool SetBankTable()
	{
		SetGlobalID(DRGameTableMgr.GlobalDefine.Korea);

		TextAsset tempTable = (TextAsset)DRPatchMgr.instance.GetTableObject(GetTablePath(), GetTableName(DRGameTableMgr.TableDefine.Bank));
		
		// 로딩결과 체크한다.
		if (null == tempTable)
		{
			return false;
		}
		
		MemoryStream tempStream = new MemoryStream(tempTable.bytes);
		
		XmlTextReader XRS = new XmlTextReader(tempStream);
		
		DRBankData bankData = null;
		
		this.BankTable.Clear();
		
		while (XRS.Read())
		{
			if (XRS.Name == "index" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				bankData = new DRBankData();
				
				bankData.Clear();
				
				bankData.index = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "name" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				bankData.name = XRS.Value;
			}
			else if (XRS.Name == "extname" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				bankData.extname = XRS.Value;
			}
			else if (XRS.Name == "goods_type" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				bankData.goods_type = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "ds_price" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				bankData.ds_price = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "giftpoint" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				bankData.GiftPoint = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "type" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				// type stays free text, and no mapping to an enum is done here.
				bankData.type = XRS.Value;
			}
			else if (XRS.Name == "func_v1" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				bankData.func_v1 = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "func_v2" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				bankData.func_v2 = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "iconRSc" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				bankData.iconRSC = XRS.Value;
			}
			else if (XRS.Name == "itm_desc" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				bankData.itm_desc = XRS.Value;
				
				// 반드시 같아야하는 목록확인용
				if (this.BankTable.ContainsKey(bankData.index))
				{
					XRS.Close();
					
					Debug.Log("ExpTable Error !! : ID[" + bankData.index + "] Duplicate!!");
					
					return false;
				}
				
				this.BankTable.Add(bankData.index, bankData);
			}
		}
		
		XRS.Close();
		
		return true;	
	}

	/// <summary>
	/// Reads "Event_Lottery" rows: an Event_index, a ticket price and six grade/rndvalue pairs,
	/// with rndvalue_6 adding the row. The rndvalue columns are stored as given; unlike the random
	/// box table, no cumulative array is built and no total is checked.
	/// </summary>
	private bool SetEventLotteryTable()
	{
		SetGlobalID(DRGameTableMgr.GlobalDefine.Korea);

		TextAsset tempTable = (TextAsset)DRPatchMgr.instance.GetTableObject(GetTablePath(), GetTableName(DRGameTableMgr.TableDefine.EventLotteryTable));
		
		// 로딩결과 체크한다.
		if (null == tempTable)
		{
			return false;
		}
		
		MemoryStream tempStream = new MemoryStream(tempTable.bytes);
		
		XmlTextReader XRS = new XmlTextReader(tempStream);
		
		DREventLotteryData eventLotteryData = null;
		
		this.EventLotteryTable.Clear();
		
		while (XRS.Read())
		{
			if (XRS.Name == "index" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				eventLotteryData = new DREventLotteryData();
				
				eventLotteryData.Clear();
				
				eventLotteryData.index = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "name" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				eventLotteryData.name = XRS.Value;
			}
			else if (XRS.Name == "Event_index" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				eventLotteryData.Event_index = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "ETicket_price" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				eventLotteryData.ETicket_price = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "grade_1" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				eventLotteryData.grade_1 = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "rndvalue_1" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				// Column rndvalue_1 goes to the field rndValue_1; the other five pairs follow the
				// same naming.
				eventLotteryData.rndValue_1 = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "grade_2" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				eventLotteryData.grade_2 = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "rndvalue_2" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				eventLotteryData.rndValue_2 = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "grade_3" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				eventLotteryData.grade_3 = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "rndvalue_3" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				eventLotteryData.rndValue_3 = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "grade_4" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				eventLotteryData.grade_4 = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "rndvalue_4" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				eventLotteryData.rndValue_4 = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "grade_5" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				eventLotteryData.grade_5 = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "rndvalue_5" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				eventLotteryData.rndValue_5 = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "grade_6" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				eventLotteryData.grade_6 = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "rndvalue_6" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				eventLotteryData.rndValue_6 = int.Parse(XRS.Value);
				
				// 반드시 같아야하는 목록확인용
				if (this.EventLotteryTable.ContainsKey(eventLotteryData.index))
				{
					XRS.Close();
					
					Debug.Log("ExpTable Error !! : ID[" + eventLotteryData.index + "] Duplicate!!");
					
					return false;
				}
				
				this.EventLotteryTable.Add(eventLotteryData.index, eventLotteryData);

			}
		}
		
		XRS.Close();
		
		return true;	
	}

	/// <summary>
	/// Reads "Event" reward rows keyed by index and added at itm_desc. num is an integer, and
	/// R_type stays text.
	/// </summary>
	private bool SetEventRewardTable()
	{
		SetGlobalID(DRGameTableMgr.GlobalDefine.Korea);

		TextAsset tempTable = (TextAsset)DRPatchMgr.instance.GetTableObject(GetTablePath(), GetTableName(DRGameTableMgr.TableDefine.EventRewardTable));
		
		// 로딩결과 체크한다.
		if (null == tempTable)
		{
			return false;
		}
		
		MemoryStream tempStream = new MemoryStream(tempTable.bytes);
		
		XmlTextReader XRS = new XmlTextReader(tempStream);
		
		DREventRewardData eventRewardData = null;
		
		this.EventRewardTable.Clear();
		
		while (XRS.Read())
		{
			if (XRS.Name == "index" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				eventRewardData = new DREventRewardData();
				
				eventRewardData.Clear();
				
				eventRewardData.index = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "name" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				eventRewardData.name = XRS.Value;
			}
			else if (XRS.Name == "extname" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				eventRewardData.extname = XRS.Value;
			}
			else if (XRS.Name == "num" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				eventRewardData.num = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "R_type" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				eventRewardData.R_type = XRS.Value;
			}
			else if (XRS.Name == "iconRSC" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				eventRewardData.iconRSC = XRS.Value;
			}
			else if (XRS.Name == "itm_desc" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				eventRewardData.itm_desc = XRS.Value;
				
				// 반드시 같아야하는 목록확인용
				if (this.EventRewardTable.ContainsKey(eventRewardData.index))
				{
					XRS.Close();
					
					Debug.Log("ExpTable Error !! : ID[" + eventRewardData.index + "] Duplicate!!");
					
					return false;
				}
				
				this.EventRewardTable.Add(eventRewardData.index, eventRewardData);
			}
		}
		
		XRS.Close();
		
		return true;	
	}

	/// <summary>
	/// Reads tutorial lines into DRLoadingToolTipData rows: index goes to Index and the
	/// tutorial_script text goes to desc, which adds the row. The asset and the element both carry
	/// the name tutorial_script.
	/// </summary>
	private bool SetTutorialTable()
	{
		SetGlobalID(DRGameTableMgr.GlobalDefine.Korea);

		TextAsset tempTable = (TextAsset)DRPatchMgr.instance.GetTableObject(GetTablePath(), GetTableName(DRGameTableMgr.TableDefine.TutorialScript));

		if (null == tempTable)
		{
			return false;
		}
		
		MemoryStream tempStream = new MemoryStream(tempTable.bytes);
		
		XmlTextReader XRS = new XmlTextReader(tempStream);
		
		DRLoadingToolTipData tutorialScriptData = null;
		
		this.TutorialScriptTable.Clear();
		
		while (XRS.Read())
		{
			if (XRS.Name == "index" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				tutorialScriptData = new DRLoadingToolTipData();
				
				tutorialScriptData.Clear();
				
				tutorialScriptData.Index = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "tutorial_script" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				tutorialScriptData.desc = XRS.Value;

				// 반드시 같아야하는 목록확인용
				if (this.TutorialScriptTable.ContainsKey(tutorialScriptData.Index))
				{
					XRS.Close();
					
					Debug.Log("TutorialScriptTable Error !! : ID[" + tutorialScriptData.Index + "] Duplicate!!");
					
					return false;
				}
				
				this.TutorialScriptTable.Add(tutorialScriptData.Index, tutorialScriptData);
			}
		}
		
		XRS.Close();
		
		return true;	
	}

	/// <summary>
	/// Reads "Invite" reward rows keyed by index. F_count and Reward_type are integers, type stays
	/// text, and itm_desc adds the row.
	/// </summary>
	private bool SetInviteTable()
	{
		SetGlobalID(DRGameTableMgr.GlobalDefine.Korea);

		TextAsset tempTable = (TextAsset)DRPatchMgr.instance.GetTableObject(GetTablePath(), GetTableName(DRGameTableMgr.TableDefine.Invite));
		
		// 로딩결과 체크한다.
		if (null == tempTable)
		{
			return false;
		}
		
		MemoryStream tempStream = new MemoryStream(tempTable.bytes);
		
		XmlTextReader XRS = new XmlTextReader(tempStream);
		
		DRInviteData inviteData = null;
		
		this.InviteTable.Clear();
		
		while (XRS.Read())
		{
			if (XRS.Name == "index" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				inviteData = new DRInviteData();
				
				inviteData.Clear();
				
				inviteData.index = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "name" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				inviteData.name = XRS.Value;
			}
			else if (XRS.Name == "extname" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				inviteData.extname = XRS.Value;
			}
			else if (XRS.Name == "F_count" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				inviteData.F_count = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "type" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				inviteData.type = XRS.Value;
			}
			else if (XRS.Name == "Reward_type" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				inviteData.Reward_type = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "func_v1" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				inviteData.func_v1 = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "func_v2" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				inviteData.func_v2 = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "iconRSC" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				inviteData.iconRSC = XRS.Value;
			}
			else if (XRS.Name == "itm_desc" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				inviteData.itm_desc = XRS.Value;
				
				// 반드시 같아야하는 목록확인용
				if (this.InviteTable.ContainsKey(inviteData.index))
				{
					XRS.Close();
					
					Debug.Log("InviteTable Error !! : ID[" + inviteData.index + "] Duplicate!!");
					
					return false;
				}
				
				this.InviteTable.Add(inviteData.index, inviteData);
			}
		}
		
		XRS.Close();
		
		return true;	

	}

	/// <summary>
	/// Reads "ClientCommon" settings: lastlevelname, levelcount and levelshufflecount, with the
	/// last one adding the row.
	/// </summary>
	private bool SetClientCommonTable()
	{
		SetGlobalID(DRGameTableMgr.GlobalDefine.Korea);

		TextAsset tempTable = (TextAsset)DRPatchMgr.instance.GetTableObject(GetTablePath(), GetTableName(DRGameTableMgr.TableDefine.ClientCommonTable));
		
		// 로딩결과 체크한다.
		if (null == tempTable)
		{
			return false;
		}
		
		MemoryStream tempStream = new MemoryStream(tempTable.bytes);
		
		XmlTextReader XRS = new XmlTextReader(tempStream);
		
		DRClientCommonData clientCommonData = null;
		
		this.ClientCommonTable.Clear();
		
		while (XRS.Read())
		{
			if (XRS.Name == "index" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				clientCommonData = new DRClientCommonData();
				
				clientCommonData.Clear();
				
				clientCommonData.index = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "lastlevelname" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				clientCommonData.lastlevelname = XRS.Value;
			}
			else if (XRS.Name == "levelcount" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				clientCommonData.levelcount = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "levelshufflecount" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				clientCommonData.levelshufflecount = int.Parse(XRS.Value);
				
				// 반드시 같아야하는 목록확인용
				if (this.ClientCommonTable.ContainsKey(clientCommonData.index))
				{
					XRS.Close();
					
					Debug.Log("ClientCommonTable Error !! : ID[" + clientCommonData.index + "] Duplicate!!");
					
					return false;
				}
				
				this.ClientCommonTable.Add(clientCommonData.index, clientCommonData);
			}
		}
		
		XRS.Close();
		
		return true;	
	}

	/// <summary>
	/// Reads "event_depth_client" rows. depth is an integer, and itm_desc2 adds the row.
	/// </summary>
	private bool SetClientEventDepthTable()
	{
		SetGlobalID(DRGameTableMgr.GlobalDefine.Korea);

		TextAsset tempTable = (TextAsset)DRPatchMgr.instance.GetTableObject(GetTablePath(), GetTableName(DRGameTableMgr.TableDefine.ClientEventDepthTable));
		
		// 로딩결과 체크한다.
		if (null == tempTable)
		{
			return false;
		}
		
		MemoryStream tempStream = new MemoryStream(tempTable.bytes);
		
		XmlTextReader XRS = new XmlTextReader(tempStream);
		
		DREventDepthClientData eventDepthClientData = null;
		
		this.ClientEventDepthTable.Clear();
		
		while (XRS.Read())
		{
			if (XRS.Name == "index" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				eventDepthClientData = new DREventDepthClientData();
				
				eventDepthClientData.Clear();
				
				eventDepthClientData.index = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "name" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				eventDepthClientData.name = XRS.Value;
			}
			else if (XRS.Name == "depth" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				eventDepthClientData.depth = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "itm_desc1" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				eventDepthClientData.itm_desc1 = XRS.Value;
			}
			else if (XRS.Name == "itm_desc2" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				eventDepthClientData.itm_desc2 = XRS.Value;
				
				// 반드시 같아야하는 목록확인용
				if (this.ClientEventDepthTable.ContainsKey(eventDepthClientData.index))
				{
					XRS.Close();
					
					Debug.Log("ClientEventDepthTable Error !! : ID[" + eventDepthClientData.index + "] Duplicate!!");
					
					return false;
				}
				
				this.ClientEventDepthTable.Add(eventDepthClientData.index, eventDepthClientData);
			}
		}
		
		XRS.Close();
		
		return true;	
	}

	/// <summary>
	/// Reads "SpotBilling" offers added at itm_desc. Start_day and End_day stay as raw strings
	/// here, unlike the DateTime columns of the direct sell and event quest tables, and the three
	/// iconRSC count columns are also kept as text.
	/// </summary>
	private bool SetSpotBillingTable()
	{
		SetGlobalID(DRGameTableMgr.GlobalDefine.Korea);

		TextAsset tempTable = (TextAsset)DRPatchMgr.instance.GetTableObject(GetTablePath(), GetTableName(DRGameTableMgr.TableDefine.SpotBillingTable));
		
		// 로딩결과 체크한다.
		if (null == tempTable)
		{
			return false;
		}
		
		MemoryStream tempStream = new MemoryStream(tempTable.bytes);
		
		XmlTextReader XRS = new XmlTextReader(tempStream);
		
		DRSpotBillingData spotBillingData = null;
		
		this.SpotBillingTable.Clear();
		
		while (XRS.Read())
		{
			if (XRS.Name == "index" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				spotBillingData = new DRSpotBillingData();
				
				spotBillingData.Clear();
				
				spotBillingData.index = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "group_index" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				spotBillingData.group_index = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "name" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				spotBillingData.name = XRS.Value;
			}
			else if (XRS.Name == "type_code" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				spotBillingData.type_code = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "type_showup" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				spotBillingData.type_showup = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "show_per" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				spotBillingData.show_per = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "Showup_List" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				spotBillingData.Showup_List = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "time_a" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				// time_a and time_b are read as plain integers; no unit is applied here.
				spotBillingData.time_a = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "time_b" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				spotBillingData.time_b = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "Start_day" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				spotBillingData.Start_day = XRS.Value;
			}
			else if (XRS.Name == "End_day" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				spotBillingData.End_day = XRS.Value;
			}
			else if (XRS.Name == "billing_index" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				spotBillingData.billing_index = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "iconRSC1" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				spotBillingData.iconRSC1 = XRS.Value;
			}
			else if (XRS.Name == "iconRSC1_name" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				spotBillingData.iconRSC1_name = XRS.Value;
			}
			else if (XRS.Name == "iconRSC1_count" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				spotBillingData.iconRSC1_count = XRS.Value;
			}
			else if (XRS.Name == "iconRSC2" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				spotBillingData.iconRSC2 = XRS.Value;
			}
			else if (XRS.Name == "iconRSC2_name" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				spotBillingData.iconRSC2_name = XRS.Value;
			}
			else if (XRS.Name == "iconRSC2_count" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				spotBillingData.iconRSC2_count = XRS.Value;
			}
			else if (XRS.Name == "iconRSC3" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				spotBillingData.iconRSC3 = XRS.Value;
			}
			else if (XRS.Name == "iconRSC3_name" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				spotBillingData.iconRSC3_name = XRS.Value;
			}
			else if (XRS.Name == "iconRSC3_count" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				spotBillingData.iconRSC3_count = XRS.Value;
			}
			else if (XRS.Name == "itm_desc" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				
				spotBillingData.itm_desc = XRS.Value;
				
				// 반드시 같아야하는 목록확인용
				if (this.SpotBillingTable.ContainsKey(spotBillingData.index))
				{
					XRS.Close();
					
					Debug.Log("SpotBillingData Error !! : ID[" + spotBillingData.index + "] Duplicate!!");
					
					return false;
				}
				
				this.SpotBillingTable.Add(spotBillingData.index, spotBillingData);
			}
		}
		
		XRS.Close();
		
		return true;	
	}

	/// <summary>
	/// Reads "Directsell" entries keyed by Index and added at directsell_dsc. The row variable
	/// holds DRDirectSellData, not spot billing data.
	/// </summary>
	private bool SetDirectSellTable()
	{
		SetGlobalID(DRGameTableMgr.GlobalDefine.Korea);

		TextAsset tempTable = (TextAsset)DRPatchMgr.instance.GetTableObject(GetTablePath(), GetTableName(DRGameTableMgr.TableDefine.DirectSellTable));

		if (null == tempTable)
		{
			return false;
		}
		
		MemoryStream tempStream = new MemoryStream(tempTable.bytes);
		
		XmlTextReader XRS = new XmlTextReader(tempStream);
		
		DRDirectSellData spotBillingData = null;
		this.DirectSellTable.Clear();
		
		while (XRS.Read())
		{
			if (XRS.Name == "Index" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				spotBillingData = new DRDirectSellData();
				spotBillingData.Clear();
				spotBillingData.Index = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "Name" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				spotBillingData.Name = XRS.Value;
			}
			else if( XRS.Name == "sell_type_code" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				spotBillingData.sell_type_code = int.Parse( XRS.Value );
			}
			else if( XRS.Name == "object_type_code" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				spotBillingData.object_type_code = int.Parse( XRS.Value );
			}
			else if( XRS.Name == "object_index" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				spotBillingData.object_index = int.Parse( XRS.Value );
			}
			else if( XRS.Name == "Start_time" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				// DateTime.Parse uses the current culture and throws FormatException on text it
				// cannot read, which stops the load with an exception.
				spotBillingData.Start_time= DateTime.Parse( XRS.Value );
			}
			else if( XRS.Name == "end_time" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				spotBillingData.end_time = DateTime.Parse( XRS.Value );
			}
			else if (XRS.Name == "directsell_dsc" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				spotBillingData.directsell_dsc = XRS.Value;
				
				// 반드시 같아야하는 목록확인용
				if (this.DirectSellTable.ContainsKey(spotBillingData.Index))
				{
					XRS.Close();
					
					Debug.Log("ClientEventDepthTable Error !! : ID[" + spotBillingData.Index + "] Duplicate!!");
					
					return false;
				}
				
				this.DirectSellTable.Add(spotBillingData.Index, spotBillingData);
			}
		}
		
		XRS.Close();
		
		return true;	
	}

	/// <summary>
	/// Reads achievement quests from "Questa". The daily and event quest methods below repeat this
	/// column set into the same DRQuestInfoData type. Text Q_Type goes to quest_kindType while
	/// numeric Quest_type goes to Quest_completeType; likewise R_type text and numeric Reward_type
	/// fill separate fields. Quest_desc adds the row.
	/// </summary>
	private bool SetQuestAchievementTable()
	{
		SetGlobalID(DRGameTableMgr.GlobalDefine.Korea);

		TextAsset tempTable = (TextAsset)DRPatchMgr.instance.GetTableObject(GetTablePath(), GetTableName(DRGameTableMgr.TableDefine.QuestAchievementTable));
		
		if (null == tempTable)
		{
			return false;
		}
		
		MemoryStream tempStream = new MemoryStream(tempTable.bytes);
		
		XmlTextReader XRS = new XmlTextReader(tempStream);
		
		DRQuestInfoData questInfoData = null;
		this.QuestAchievementTable.Clear();
		
		while (XRS.Read())
		{
			if (XRS.Name == "index" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				questInfoData = new DRQuestInfoData();
				questInfoData.Clear();
				questInfoData.index = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "name" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				questInfoData.name = XRS.Value;
			}
			else if( XRS.Name == "extname" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				questInfoData.extname = XRS.Value;
			}
			else if( XRS.Name == "Q_Type" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				questInfoData.quest_kindType = XRS.Value;
			}
			else if( XRS.Name == "Group_index" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				// Group_index, Next_index and End_index are stored as plain integers; nothing here
				// checks that they refer to existing rows.
				questInfoData.Group_index = int.Parse( XRS.Value );
			}
			else if( XRS.Name == "Next_index" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				questInfoData.Next_index = int.Parse( XRS.Value );
			}
			else if( XRS.Name == "End_index" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				questInfoData.End_index = int.Parse( XRS.Value );
			}
			else if( XRS.Name == "Quest_lv" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				questInfoData.Quest_lv = int.Parse( XRS.Value );
			}
			else if( XRS.Name == "char_condition" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				questInfoData.char_condition = int.Parse( XRS.Value );
			}
			else if( XRS.Name == "pet_condition" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				questInfoData.pet_condition = int.Parse( XRS.Value );
			}
			else if( XRS.Name == "Quest_type" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				questInfoData.Quest_completeType = int.Parse( XRS.Value );
			}
			else if( XRS.Name == "Func_type_v1" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				questInfoData.Func_Type_V1 = int.Parse( XRS.Value );
			}
			else if( XRS.Name == "Func_type_v2" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				questInfoData.Func_Type_V2 = int.Parse( XRS.Value );
			}
			else if( XRS.Name == "Func_count" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				questInfoData.Func_Count = int.Parse( XRS.Value );
			}
			else if( XRS.Name == "R_type" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				questInfoData.Reward_TypeName = XRS.Value;
			}
			else if( XRS.Name == "Reward_type" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				questInfoData.Reward_Type = int.Parse( XRS.Value );
			}
			else if( XRS.Name == "func_v1" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				questInfoData.Func_v1 = int.Parse( XRS.Value );
			}
			else if( XRS.Name == "func_v2" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				questInfoData.Func_v2 = int.Parse( XRS.Value );
			}
			else if( XRS.Name == "iconRSC" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				questInfoData.iconRSC = XRS.Value;
			}
			else if (XRS.Name == "Quest_desc" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				questInfoData.Quest_desc = XRS.Value;
				
				// 반드시 같아야하는 목록확인용
				if (this.QuestAchievementTable.ContainsKey(questInfoData.index))
				{
					XRS.Close();
					
					Debug.Log("ClientEventDepthTable Error !! : ID[" + questInfoData.index + "] Duplicate!!");
					
					return false;
				}
				
				this.QuestAchievementTable.Add(questInfoData.index, questInfoData);
			}
		}
		
		XRS.Close();
		
		return true;
	}

	/// <summary>
	/// Same columns and row type as the achievement quests, read from "Questd" into
	/// QuestDailyTable. Because each quest table has its own dictionary, an id repeated across
	/// tables is not a duplicate.
	/// </summary>
	private bool SetQuestDailyTable()
	{
		SetGlobalID(DRGameTableMgr.GlobalDefine.Korea);
		
		TextAsset tempTable = (TextAsset)DRPatchMgr.instance.GetTableObject(GetTablePath(), GetTableName(DRGameTableMgr.TableDefine.QuestDailyTable));
		
		if (null == tempTable)
		{
			return false;
		}
		
		MemoryStream tempStream = new MemoryStream(tempTable.bytes);
		
		XmlTextReader XRS = new XmlTextReader(tempStream);
		
		DRQuestInfoData questInfoData = null;
		this.QuestDailyTable.Clear();
		
		while (XRS.Read())
		{
			if (XRS.Name == "index" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				questInfoData = new DRQuestInfoData();
				questInfoData.Clear();
				questInfoData.index = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "name" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				questInfoData.name = XRS.Value;
			}
			else if( XRS.Name == "extname" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				questInfoData.extname = XRS.Value;
			}
			else if( XRS.Name == "Q_Type" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				questInfoData.quest_kindType = XRS.Value;
			}
			else if( XRS.Name == "Group_index" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				questInfoData.Group_index = int.Parse( XRS.Value );
			}
			else if( XRS.Name == "Next_index" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				questInfoData.Next_index = int.Parse( XRS.Value );
			}
			else if( XRS.Name == "End_index" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				questInfoData.End_index = int.Parse( XRS.Value );
			}
			else if( XRS.Name == "Quest_lv" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				questInfoData.Quest_lv = int.Parse( XRS.Value );
			}
			else if( XRS.Name == "char_condition" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				questInfoData.char_condition = int.Parse( XRS.Value );
			}
			else if( XRS.Name == "pet_condition" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				questInfoData.pet_condition = int.Parse( XRS.Value );
			}
			else if( XRS.Name == "Quest_type" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				questInfoData.Quest_completeType = int.Parse( XRS.Value );
			}
			else if( XRS.Name == "Func_type_v1" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				questInfoData.Func_Type_V1 = int.Parse( XRS.Value );
			}
			else if( XRS.Name == "Func_type_v2" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				questInfoData.Func_Type_V2 = int.Parse( XRS.Value );
			}
			else if( XRS.Name == "Func_count" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				questInfoData.Func_Count = int.Parse( XRS.Value );
			}
			else if( XRS.Name == "R_type" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				questInfoData.Reward_TypeName = XRS.Value;
			}
			else if( XRS.Name == "Reward_type" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				questInfoData.Reward_Type = int.Parse( XRS.Value );
			}
			else if( XRS.Name == "func_v1" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				questInfoData.Func_v1 = int.Parse( XRS.Value );
			}
			else if( XRS.Name == "func_v2" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				questInfoData.Func_v2 = int.Parse( XRS.Value );
			}
			else if( XRS.Name == "iconRSC" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				questInfoData.iconRSC = XRS.Value;
			}
			else if (XRS.Name == "Quest_desc" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				questInfoData.Quest_desc = XRS.Value;
				
				// 반드시 같아야하는 목록확인용
				if (this.QuestDailyTable.ContainsKey(questInfoData.index))
				{
					XRS.Close();
					
					Debug.Log("ClientEventDepthTable Error !! : ID[" + questInfoData.index + "] Duplicate!!");
					
					return false;
				}
				
				this.QuestDailyTable.Add(questInfoData.index, questInfoData);
			}
		}
		
		XRS.Close();
		
		return true;
	}

	/// <summary>
	/// Event quests from "Queste" add Start_day and End_day, parsed as DateTime; the other columns
	/// match the achievement quests.
	/// </summary>
	private bool SetQuestEventTable()
	{
		SetGlobalID(DRGameTableMgr.GlobalDefine.Korea);
		
		TextAsset tempTable = (TextAsset)DRPatchMgr.instance.GetTableObject(GetTablePath(), GetTableName(DRGameTableMgr.TableDefine.QuestEventTable));
		
		if (null == tempTable)
		{
			return false;
		}
		
		MemoryStream tempStream = new MemoryStream(tempTable.bytes);
		
		XmlTextReader XRS = new XmlTextReader(tempStream);
		
		DRQuestInfoData questInfoData = null;
		this.QuestEventTable.Clear();
		
		while (XRS.Read())
		{
			if (XRS.Name == "index" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				questInfoData = new DRQuestInfoData();
				questInfoData.Clear();
				questInfoData.index = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "name" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				questInfoData.name = XRS.Value;
			}
			else if( XRS.Name == "extname" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				questInfoData.extname = XRS.Value;
			}
			else if( XRS.Name == "Q_Type" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				questInfoData.quest_kindType = XRS.Value;
			}
			else if( XRS.Name == "Group_index" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				questInfoData.Group_index = int.Parse( XRS.Value );
			}
			else if( XRS.Name == "Next_index" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				questInfoData.Next_index = int.Parse( XRS.Value );
			}
			else if( XRS.Name == "End_index" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				questInfoData.End_index = int.Parse( XRS.Value );
			}
			else if( XRS.Name == "Quest_lv" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				questInfoData.Quest_lv = int.Parse( XRS.Value );
			}
			else if( XRS.Name == "char_condition" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				questInfoData.char_condition = int.Parse( XRS.Value );
			}
			else if( XRS.Name == "pet_condition" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				questInfoData.pet_condition = int.Parse( XRS.Value );
			}
			else if( XRS.Name == "Quest_type" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				questInfoData.Quest_completeType = int.Parse( XRS.Value );
			}
			else if( XRS.Name == "Func_type_v1" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				questInfoData.Func_Type_V1 = int.Parse( XRS.Value );
			}
			else if( XRS.Name == "Func_type_v2" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				questInfoData.Func_Type_V2 = int.Parse( XRS.Value );
			}
			else if( XRS.Name == "Func_count" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				questInfoData.Func_Count = int.Parse( XRS.Value );
			}
			else if( XRS.Name == "R_type" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				questInfoData.Reward_TypeName = XRS.Value;
			}
			else if( XRS.Name == "Reward_type" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				questInfoData.Reward_Type = int.Parse( XRS.Value );
			}
			else if( XRS.Name == "func_v1" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				questInfoData.Func_v1 = int.Parse( XRS.Value );
			}
			else if( XRS.Name == "func_v2" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				questInfoData.Func_v2 = int.Parse( XRS.Value );
			}
			else if( XRS.Name == "Start_day" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				// DateTime.Parse follows the current culture, so the order of day and month in the
				// date text is read according to the device's culture settings.
				questInfoData.Start_day = DateTime.Parse( XRS.Value );
			}
			else if( XRS.Name == "End_day" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				questInfoData.End_day = DateTime.Parse( XRS.Value );
			}
			else if( XRS.Name == "iconRSC" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				questInfoData.iconRSC = XRS.Value;
			}
			else if (XRS.Name == "Quest_desc" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				questInfoData.Quest_desc = XRS.Value;
				
				// 반드시 같아야하는 목록확인용
				if (this.QuestEventTable.ContainsKey(questInfoData.index))
				{
					XRS.Close();
					
					Debug.Log("ClientEventDepthTable Error !! : ID[" + questInfoData.index + "] Duplicate!!");
					
					return false;
				}
				
				this.QuestEventTable.Add(questInfoData.index, questInfoData);
			}
		}
		
		XRS.Close();
		
		return true;	
	}

	/// <summary>
	/// Reads "Systemmail" templates: name, Sysmail_title and Sysmail_desc, the last one adding each
	/// row.
	/// </summary>
	private bool SetSystemMailTable()
	{
		SetGlobalID(DRGameTableMgr.GlobalDefine.Korea);

		TextAsset tempTable = (TextAsset)DRPatchMgr.instance.GetTableObject(GetTablePath(), GetTableName(DRGameTableMgr.TableDefine.SystemMailTable));
		
		if (null == tempTable)
		{
			return false;
		}
		
		MemoryStream tempStream = new MemoryStream(tempTable.bytes);
		
		XmlTextReader XRS = new XmlTextReader(tempStream);
		
		DRSystemMailData systemMailData = null;
		this.SystemMailTable.Clear();
		
		while (XRS.Read())
		{
			if (XRS.Name == "index" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				systemMailData = new DRSystemMailData();
				systemMailData.Clear();
				systemMailData.index = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "name" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				systemMailData.name = XRS.Value;
			}
			else if( XRS.Name == "Sysmail_title" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				systemMailData.Sysmail_title= XRS.Value;
			}
			else if (XRS.Name == "Sysmail_desc" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				systemMailData.Sysmail_desc= XRS.Value;
				
				// 반드시 같아야하는 목록확인용
				if (this.SystemMailTable.ContainsKey(systemMailData.index))
				{
					XRS.Close();
					
					Debug.Log("ClientEventDepthTable Error !! : ID[" + systemMailData.index + "] Duplicate!!");
					
					return false;
				}
				
				this.SystemMailTable.Add(systemMailData.index, systemMailData);
			}
		}
		
		XRS.Close();
		
		return true;
	}

	/// <summary>
	/// Reads "Dailygift" rows keyed by a capitalized Index and added at dailylgift_desc.
	/// M_condition, Day_count, Reward_type and Reward_func are integers; R_type stays text.
	/// </summary>
	private bool SetAttendanceRewardTable()
	{
		SetGlobalID(DRGameTableMgr.GlobalDefine.Korea);
		
		TextAsset tempTable = (TextAsset)DRPatchMgr.instance.GetTableObject(GetTablePath(), GetTableName(DRGameTableMgr.TableDefine.AttendanceRewardTable));
		
		if (null == tempTable)
		{
			return false;
		}
		
		MemoryStream tempStream = new MemoryStream(tempTable.bytes);
		
		XmlTextReader XRS = new XmlTextReader(tempStream);
		
		DRAttendanceRewardData attendanceData = null;
		this.AttendanceRewardTable.Clear();
		
		while (XRS.Read())
		{
			if (XRS.Name == "Index" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				attendanceData = new DRAttendanceRewardData();
				attendanceData.Clear();
				attendanceData.Index = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "Name" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				attendanceData.Name = XRS.Value;
			}
			else if( XRS.Name == "Ext_Name" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				attendanceData.Ext_Name= XRS.Value;
			}
			else if( XRS.Name == "M_condition" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				attendanceData.M_condition= int.Parse( XRS.Value );
			}
			else if( XRS.Name == "Day_count" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				attendanceData.Day_count = int.Parse( XRS.Value );
			}
			else if( XRS.Name == "R_type" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				attendanceData.R_type= XRS.Value;
			}
			else if( XRS.Name == "Reward_type" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				attendanceData.Reward_type = int.Parse( XRS.Value );
			}
			else if( XRS.Name == "Reward_func" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				attendanceData.Reward_func= int.Parse( XRS.Value );
			}
			else if( XRS.Name == "icon_rsc" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				attendanceData.Icon_rsc= XRS.Value;
			}
			else if( XRS.Name == "daily_desc" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				attendanceData.Daily_desc = XRS.Value;
			}
			else if( XRS.Name == "dailylgift_desc" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				attendanceData.DailyGift_desc= XRS.Value;
				
				// 반드시 같아야하는 목록확인용
				if (this.AttendanceRewardTable.ContainsKey (attendanceData.Index))
				{
					XRS.Close();
					
					Debug.Log("ClientEventDepthTable Error !! : ID[" + attendanceData.Index + "] Duplicate!!");
					
					return false;
				}
				
				this.AttendanceRewardTable.Add(attendanceData.Index, attendanceData);
			}
		}
		
		XRS.Close();
		
		return true;
	}

	/// <summary>
	/// Reads "Function" rows into SkillFuncTable. The name column goes to skill_name, held_type and
	/// func_level are integers, three float values follow, and desc adds the row.
	/// </summary>
	private bool SetSkillFuncTable()
	{
		SetGlobalID(DRGameTableMgr.GlobalDefine.Korea);

		TextAsset tempTable = (TextAsset)DRPatchMgr.instance.GetTableObject(GetTablePath(), GetTableName(DRGameTableMgr.TableDefine.SkillFuncTable));
		
		if (null == tempTable)
		{
			return false;
		}
		
		MemoryStream tempStream = new MemoryStream(tempTable.bytes);
		
		XmlTextReader XRS = new XmlTextReader(tempStream);
		
		DRSkillFuncData SkillFuncData = null;
		this.SkillFuncTable.Clear();
		
		while (XRS.Read())
		{
			if (XRS.Name == "index" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				SkillFuncData = new DRSkillFuncData();
				SkillFuncData.Clear();
				SkillFuncData.index = int.Parse(XRS.Value);
			}
			else if (XRS.Name == "name" && XRS.NodeType == XmlNodeType.Element)
			{
				XRS.Read();
				SkillFuncData.skill_name = XRS.Value;
			}
			else if( XRS.Name == "held_type" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				SkillFuncData.held_type= int.Parse(XRS.Value);
			}
			else if( XRS.Name == "func_extname" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				SkillFuncData.func_extname= XRS.Value;
			}
			else if( XRS.Name == "func_level" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				SkillFuncData.func_level = int.Parse(XRS.Value);
			}
			else if( XRS.Name == "func_value1" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				SkillFuncData.func_value1= float.Parse(XRS.Value);
			}
			else if( XRS.Name == "func_value2" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				SkillFuncData.func_value2= float.Parse(XRS.Value);
			}
			else if( XRS.Name == "func_value3" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				SkillFuncData.func_value3= float.Parse(XRS.Value);
			}
			else if( XRS.Name == "desc" && XRS.NodeType == XmlNodeType.Element )
			{
				XRS.Read();
				SkillFuncData.desc= XRS.Value;
				
				// 반드시 같아야하는 목록확인용
				if (this.SkillFuncTable.ContainsKey (SkillFuncData.index))
				{
					XRS.Close();
					
					Debug.Log("ClientEventDepthTable Error !! : ID[" + SkillFuncData.index + "] Duplicate!!");
					
					return false;
				}
				
				this.SkillFuncTable.Add(SkillFuncData.index, SkillFuncData);
			}
		}
		
		// Reached only when the whole file was read without a duplicate id; the table then holds
		// one row for each complete row in the asset.
		XRS.Close();
		
		return true;
	}

	#endregion
}
