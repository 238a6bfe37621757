/*
 * Holds the client's session and player data in one process-wide object,
 * DRDataStorageMgr.instance, which the static constructor creates. Server packets come in through
 * the Set... methods, which cache them in fields or dictionaries and often copy them into
 * PlayerPrefs. The matching ...Load methods rebuild packet objects from those keys, and the Get...
 * methods return whatever is cached. Per-run counters such as gold, score, kills and pickups build
 * up during play and are reset by InitReward, while ClearAll puts most session state back to its
 * defaults. The option toggles write the cached CS_USER_OPTION_INFO, so SetGameOption or
 * GetGameOptionLoad must run before any Change_..._State call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Common.Packet;
using System.Security.Cryptography;
using System.Linq;

/// <summary>
/// The class has no base type and is not a Unity object, so scene loads do not destroy it. It lives
/// as long as the static instance, and the lazily built sub-stores below are static fields reached
/// through that instance.
/// </summary>
public class DRDataStorageMgr  {

    public const string minVersion = "1.1.9" ; // 꼭 정확하게 입력~!! 버전 점상 제거하면, 문자 7개 문제니..

    /// <summary>
    /// The static constructor runs once, before the first use of any static member. So instance is
    /// already set whenever code first reads DRDataStorageMgr.instance.
    /// </summary>
    static DRDataStorageMgr() {
        if(instance == null) {
            instance = new DRDataStorageMgr();
        }
    }

    private static DRQuestData m_QuestData;
    /// <summary>
    /// This is a lazy getter that builds the quest store on first read. ClearAll calls ClearData
    /// and then nulls m_QuestData, so the next read here returns a new, empty store. The backing
    /// field is static, so every caller shares one store.
    /// </summary>
    public DRQuestData questData{
        get{
            if(m_QuestData != null ){
                return m_QuestData;
            }

            m_QuestData = new DRQuestData();
            return m_QuestData;
        }
    }

    private static DRNoticeData m_Notice;

    public DRNoticeData noticeData {
        get {
            if(m_Notice != null) {
                return m_Notice;
            }

            m_Notice = new DRNoticeData ();
            return m_Notice;
        }
    }

    private static StorageCharacterData m_StorageCharacterData;

    /// <summary>
    /// This follows the same lazy pattern as questData. Because these getters never return null,
    /// the null checks ClearAll makes on them always pass, and a store that did not exist yet is
    /// created there and then cleared.
    /// </summary>
    public StorageCharacterData storageCharacterData {
        get {
            if(m_StorageCharacterData != null ) {
                return m_StorageCharacterData;
            }

            m_StorageCharacterData = new StorageCharacterData ();
            return m_StorageCharacterData;
        }
    }

    private static StoragePetData m_StoragePetData;

    public StoragePetData storagePetData {
        get {
            if( m_StoragePetData != null) {
                return m_StoragePetData;
            }

            m_StoragePetData = new StoragePetData ();
            return m_StoragePetData;
        }
    }

    private static HeldEffectData m_HeldEffectData;

    public HeldEffectData heldEffectData {
        get {
            if( m_HeldEffectData != null) {
                return m_HeldEffectData;
            }

            m_HeldEffectData = new HeldEffectData ();
            return m_HeldEffectData;
        }
    }

    private static ExperienceData m_ExperienceData;

    public ExperienceData experienceData {
        get {
            if( m_ExperienceData != null) {
                return m_ExperienceData;
            }

            m_ExperienceData = new ExperienceData ();
            return m_ExperienceData;
        }
    }

    public static DRDataStorageMgr instance { get; private set; }

    private  static string m_sGameServerDNS = string.Empty;
    string ServerDNS = string.Empty;
    public readonly string connectGameServerURL = string.Empty;
     
    #region 플랫폼에 촬영할 데이터.

    /// <summary>
    /// Gold, Depth and Score are run totals that InitReward zeroes, and ClearAll zeroes them too.
    /// InGameFinalGold is changed only by SetInGameFinalGold and InitReward.
    /// </summary>
    int Gold;
    int InGameFinalGold;
    int Depth; // 누계.
    int Score; // 누계.
    /// <summary>
    /// This is the cached best score. GetHighScore prefers the value stored under the PlayerPrefs
    /// key HighScore and uses this field only when that key is missing.
    /// </summary>
    int HighScore;

    int Relic;
    string FriendPlatformID = string.Empty;

    int EventTicketCount;
    int PlatformHelmetGiftCount;
    int PlatformBoastGiftCount;

    bool OnEventRevial;
    bool OnDrillStoneEventRevial;
    int RevialCount;

    int FriendCharacterIndex;
    int FriendHPLevelIndex;
    int FriendOxyLevelIndex;
    int FriendDrillLevelIndex;

    int avatarBreakScore = 0;

    bool bIOSReviewOn;

    /// <summary>
    /// Pickup counts keyed by mineral or stone index. Both start null and are created by the first
    /// AddMineral or AddStone. InitReward and ClearAll set them back to null, so GetMineral and
    /// GetStone can return null.
    /// </summary>
    Dictionary<int, int> map_MineralInfo;
    Dictionary<int, int> map_StoneInfo;

    // 캐릭터 개방.
    List<int> UICharacterUnlockList;

    int CurLevel;
    int CurExp;

    int IngameBoosterEffectID;

    bool bLoadPlatformFriendsInfo;

    /// <summary>
    /// This offset is added to DateTime.Now when PossibleTagPlayFriend compares against stored
    /// expiry times. It stays zero (TimeSpan default) until SetTimeGap runs.
    /// </summary>
    System.TimeSpan m_timeSpan;

    bool isEnableReview = false;
    /// <summary>
    /// This is a counter, not a flag. SetFirstInGame() with no argument adds one, and the int
    /// overload overwrites it.
    /// </summary>
    int isFirstInGame = 0;

    bool isReviewRewardStep = false;
    bool isDalnoTiaGuestLogin = false;

    int CurGetRndBox = 0;
    int CurPlayFever = 0;
    /// <summary>
    /// Per-run counters keyed by an enum value cast to int. They are created lazily by their Add
    /// and Get methods and dropped by InitReward.
    /// </summary>
    Dictionary<int, int> CurKillMonster;
    Dictionary<int, int> CurCharacterState;
    int CurGetOxygenPoint = 0;

    int currentAttendanceCount = 0;

    string deviceToken = string.Empty;

    public void SetDalnoTiaGuestLogin(bool isGuest) {
        isDalnoTiaGuestLogin = isGuest;
    }

    public bool isDalnoTiaGuest() {
        return isDalnoTiaGuestLogin;
    }

    public  void AddRndBox(int rndboxadd) {
        CurGetRndBox += rndboxadd;
    }

    public int GetCurRndBox() {
        return CurGetRndBox;
    }

    public void AddPlayFever(int PlayFever) {
        CurPlayFever += PlayFever;
    }

    public int GetCurPlayFever(){
        return CurPlayFever;
    }

    /// <summary>
    /// Adds one to the count for this enemy type, and the first kill of a type inserts 1. For
    /// example, three calls with the same type leave that key at 3.
    /// </summary>
    public void AddKillMonster(DREnemy.DRENEMY_TYPE type) {

        if(CurKillMonster == null) {
            CurKillMonster = new Dictionary<int, int>();
        }

        if(CurKillMonster.ContainsKey((int) type)) {
            CurKillMonster[(int) type] = CurKillMonster[(int) type] + 1;
        } else {
            CurKillMonster.Add((int) type, 1);
        }
    }

    /// <summary>
    /// Never returns null, because it creates an empty dictionary if none exists, so callers can
    /// enumerate before any kill. It returns the live dictionary. InitReward clears it in place
    /// before dropping the reference, so a copy held by a caller becomes empty.
    /// </summary>
    public Dictionary<int, int> GetCurKillMonster(){
        if(CurKillMonster == null) {
            CurKillMonster = new Dictionary<int, int>();
        }
        return 	CurKillMonster;

    }

    /// <summary>
    /// This is the same counting scheme as AddKillMonster, keyed by DRGameMgr.DRCharacterState cast
    /// to int.
    /// </summary>
    public void AddCharacterState(DRGameMgr.DRCharacterState state){

        if(CurCharacterState == null) {
            CurCharacterState = new Dictionary<int, int>();
        }

        if(CurCharacterState.ContainsKey((int) state)) {
            CurCharacterState[(int)state] = CurCharacterState[(int) state] + 1;
        } else {
            CurCharacterState.Add((int) state, 1);
        }

    }

    public Dictionary<int, int> GetCurCharacterState(){
        if(CurCharacterState == null) {
            CurCharacterState = new Dictionary<int, int>();
        }

        return CurCharacterState;
    }

    public void AddOxygenPoint(int OxygenPoint){
        CurGetOxygenPoint += OxygenPoint;
    }

    public int GetCurGetOxygenPoint(){
        return CurGetOxygenPoint;
    }

    public void SetAttendanceCount(int count){
        currentAttendanceCount = count;
    }

    public int GetAttendanceCount(){
        return currentAttendanceCount;
    }

    public bool IsReviewRewardStep() {
        return isReviewRewardStep;
    }

    public void SetReviewRewardStep(bool i_On) {
        isReviewRewardStep = i_On;
    }

    public int IsFirstInGame() {
        return isFirstInGame;
    }

    public void SetFirstInGame() {
        isFirstInGame++;
    }

	public void SetFirstInGame(int val) { // 첫 실행 횟수를 세고, 예, 아니오로 리뷰보내기 응답준비.
		isFirstInGame = val;
	}

    public void SetPushDeviceToken(string token) {
        deviceToken = token;
    }

    public string GetPushDeviceToken() {
        return deviceToken;
    }

    public bool IsEnableReview() {
        return isEnableReview;
    }

    public void SetEnableReview(bool i_On) {
        isEnableReview = i_On;
    }

    public void SetTimeGap(System.TimeSpan i_timeSpan) {
        m_timeSpan = i_timeSpan;
    }

    public System.TimeSpan GetTimeGap() {
        return m_timeSpan;
    }

    public void CompletePlatformFriendsInfo() {
        bLoadPlatformFriendsInfo = true;
    }

    public bool IsLoadPlatformFriendsInfo() {
        return bLoadPlatformFriendsInfo;
    }

    public void SetCurLevel(int i_level) {
        CurLevel = i_level;
    }

    public void SetExp(int i_exp) {
        CurExp = i_exp;
    }

    /// <summary>
    /// The value is capped at 999 from above. Negative values pass through unchanged, unlike
    /// MinusEventTicketCount, which floors at 0. For example, 1200 is stored as 999.
    /// </summary>
    public void SetEventTicketCount(int count) {
        EventTicketCount = count;

        if( EventTicketCount >= 999) {
            EventTicketCount = 999;
        }
    }

    /// <summary>
    /// Subtracts and floors at zero. For example, 5 tickets minus 7 gives -2, which is stored as 0.
    /// A negative count adds tickets and is not capped at 999 here.
    /// </summary>
    public void MinusEventTicketCount(int count) {
        EventTicketCount -= count;

        if( EventTicketCount <= 0) {
            EventTicketCount = 0;
        }	
    }

    public int GetEventTicketCount() {
        return EventTicketCount;
    }

    public int GetCurLevel() {
        return CurLevel;
    }

    public void SetIOSReviewOn(bool bOn) {
        bIOSReviewOn = bOn;
    }

    public bool IsIOSReviewOn() {
        // Android always reports review mode as off, whatever SetIOSReviewOn stored. Every other
        // platform returns the stored flag.
        if(Application.platform == RuntimePlatform.Android) {
            return false;
        }
        return bIOSReviewOn;
    }

    public string GetGameServerDNS() {
        return m_sGameServerDNS;
    }

    public void SetGameServerDNS (string dns) {
        m_sGameServerDNS = "http://203.0.113.121:57311";
    }

    public int GetCurExp() {
        return CurExp;
    }

    public int GetPlatformHelmetGiftCount() {
        return PlatformHelmetGiftCount;
    }
    public int GetPlatformBoastgiftCount() {
        return PlatformBoastGiftCount;
    }

    public void SetBoosterEffectItem(int i_EffectItemID) {
        IngameBoosterEffectID = i_EffectItemID;
    }

    public int GetBoosterEffectItem() {
        return IngameBoosterEffectID;
    }

    /// <summary>
    /// The character name itself is the PlayerPrefs key. There is no Save call here, so the value
    /// reaches disk on the next PlayerPrefs.Save or when Unity saves on quit.
    /// </summary>
    public void SetShowUnLockCharacter(string  characterName, int isShow) {
        PlayerPrefs.SetInt(characterName, isShow);
    }

    /// <summary>
    /// Returns true only when the key exists and holds a non-zero value. A missing key counts as
    /// not shown.
    /// </summary>
    public bool GetShowUnLockCharacter(string characterName) {
        if(PlayerPrefs.HasKey(characterName)) {
            int isShow = PlayerPrefs.GetInt(characterName);
            if(isShow == 0){
                return false;
            }
            else{
                return true;
            }
        }
        return false;
    }

    public void ClearShowUnlockCharacter(string characterName) {
        if(PlayerPrefs.HasKey(characterName)) {
            PlayerPrefs.DeleteKey(characterName);
        }
    }

    public int GetFriendCharacterIndex() {
        return FriendCharacterIndex;
    }

    public int GetFriendHPLevelIndex() {
        return FriendHPLevelIndex;
    }

    public int GetFriendOxyLevelIndex() {
        return FriendOxyLevelIndex;
    }

    public int GetFriendDrillLevelIndex() {
        return FriendDrillLevelIndex;
    }

    public void SetFriendCharacterIndex(int index) {
        FriendCharacterIndex = index;
    }

    public void SetFriendHPLevelIndex(int index) {
        FriendHPLevelIndex = index;
    }

    public void SetFriendOxyLevelIndex(int index) {
        FriendOxyLevelIndex = index;
    }

    public void SetFriendDrillLevelIndex(int index) {
        FriendDrillLevelIndex = index;
    }

    public void SetPlatformHelmetGiftCount(int index) {
        PlatformHelmetGiftCount = index;
    }

    public void SetPlatformBoastgiftCount(int index) {
        PlatformBoastGiftCount = index;
    }

    public int GetAvatarBreakScore() {
        return avatarBreakScore;
    }

    /// <summary>
    /// Queues a character index for the unlock notice at most once. The index is skipped if it is
    /// already queued or if its name is already marked shown in PlayerPrefs. It is marked shown as
    /// soon as it is queued, so later sessions do not queue it again unless
    /// ClearShowUnlockCharacter removes the mark. The characterTableData lookup runs only for
    /// indexes not yet in the list.
    /// </summary>
    public void AddUICharacterUnlockList(int index) {
        if(UICharacterUnlockList == null) {
            UICharacterUnlockList = new List<int>();
        }

        if(UICharacterUnlockList.Contains(index) == false) {

            Debug.Log ("Add unlockCheckList");
            if(GetShowUnLockCharacter(DRGameMgr.instance.characterTableData[index].Name) == false){
                UICharacterUnlockList.Add(index);
                SetShowUnLockCharacter(DRGameMgr.instance.characterTableData[index].Name, 1);
            }
        }
    }

    public List<int> GetUICharacterUnlockList() {
        if(UICharacterUnlockList == null) {
            UICharacterUnlockList = new List<int>();
        }
        return UICharacterUnlockList;
    }

    #endregion

    // 태그 플레이 크리스마스 이벤트.
    Dictionary<long, Common.Packet.CS_TAG_TEAM_HISTORY_INFO> dictTagPlayHistory = new Dictionary<long, CS_TAG_TEAM_HISTORY_INFO>();

    /// <summary>
    /// Merges history rows into the dictionary keyed by friend user number. Null rows are skipped,
    /// existing keys are overwritten, and keys missing from the array are kept. A null array
    /// changes nothing.
    /// </summary>
    public void SetTagPlayFriendHistory(Common.Packet.CS_TAG_TEAM_HISTORY_INFO[] i_info) {
        if(i_info == null) return;

        for(int i=0;i<i_info.Length;i++) {
            if(i_info[i] != null) {
                dictTagPlayHistory[i_info[i].m_FriendUserNo] = i_info[i];
            }
        }
    }

    public Dictionary<long, Common.Packet.CS_TAG_TEAM_HISTORY_INFO> GetTagPlayFriendHistory() {
        return dictTagPlayHistory;
    }

    /// <summary>
    /// Inserts or replaces one row. Either way, the row ends up stored under its friend number, and
    /// a null row is ignored.
    /// </summary>
    public void AddTagPlayFriendHistory(Common.Packet.CS_TAG_TEAM_HISTORY_INFO i_info) {
        if(i_info != null) {
            if(!dictTagPlayHistory.ContainsKey(i_info.m_FriendUserNo)) {
                dictTagPlayHistory.Add(i_info.m_FriendUserNo, i_info);
            } else if(dictTagPlayHistory.ContainsKey(i_info.m_FriendUserNo)) {
                dictTagPlayHistory[i_info.m_FriendUserNo] = i_info;
            }
        }
    }

    /// <summary>
    /// Stores the raw comma-separated list that LocalPatchDataInfo parses later, and saves at once.
    /// </summary>
    public void SetLocalPatchDataInfo(string i_Info) {

        if(PlayerPrefs.HasKey("PatchData")) {
            PlayerPrefs.DeleteKey("PatchData");
        }
        PlayerPrefs.SetString("PatchData", i_Info);
        PlayerPrefs.Save();
    }

    // 로컬 에셋.
    string m_strPatchDataInfo = string.Empty;
    Dictionary<int, int> dictPatchDataInfo;
    /// <summary>
    /// Parses the stored list as alternating key and version numbers into dictPatchDataInfo, and a
    /// repeated key keeps its last version. For example, "3,12,5,7" gives {3:12, 5:7}. Entries are
    /// merged rather than replaced, so keys from earlier calls stay until ClearAll. int.Parse
    /// throws on any entry that is not an integer.
    /// </summary>
    public void LocalPatchDataInfo() {
        if(dictPatchDataInfo == null) {
            dictPatchDataInfo = new Dictionary<int, int>();
        }

        string[] i_asData= null;
        char[] delimiterChars = {','};

        if(PlayerPrefs.HasKey("PatchData")) {
            i_asData = PlayerPrefs.GetString("PatchData").Split(delimiterChars, System.StringSplitOptions.RemoveEmptyEntries);
        }

        int i_iKey = -1;
        int i_iVer = -1;

        if(i_asData!=null) {
            for(int i=0;i<i_asData.Length;i++) {
                i_iKey = int.Parse(i_asData[i]);
                // The index moves forward here and again in the loop header, so each pass consumes
                // one key and its version.
                ++i;
                i_iVer = int.Parse(i_asData[i]);

                if(dictPatchDataInfo.ContainsKey(i_iKey)) {
                    dictPatchDataInfo[i_iKey] = i_iVer;
                } else {
                    dictPatchDataInfo.Add(i_iKey, i_iVer);
                }
            }
        }
    }

    public bool IsNeedPatch(int i_ID, int i_version) {
        return true;
    }

    // 보물 카운트.
    public void SetExtraGetRelicGold(int i_Gold) {
        ExtraGetRelicGold = i_Gold;
    }

    public int GetExtraGetRelicGold() {
        return ExtraGetRelicGold;
    }

    public int GetInGameFinalGold() {
        return InGameFinalGold;
    }

    public void SetInGameFinalGold (int gold) {
        InGameFinalGold = gold;
    }

    // 신규 유저 태그 플레이 테스트.
    public bool PossibleTagPlayFriend(long i_UserNo) {
        // Tag play is allowed when the friend has no history row, or when that row's m_ExpiredTime
        // is already earlier than local now shifted by GetTimeGap. For example, an expiry of
        // 12:00, local time 11:58 and a gap of +3 minutes give 12:01, a span of -1 minute, so the
        // result is true. An expiry exactly equal to the shifted time gives a zero span and
        // returns false.
        if(dictTagPlayHistory.ContainsKey(i_UserNo)) {
            System.DateTime compareDate = dictTagPlayHistory[i_UserNo].m_ExpiredTime;
            System.TimeSpan span = compareDate - System.DateTime.Now.Add(DRDataStorageMgr.instance.GetTimeGap());

            if(span.Ticks < 0) {
                return true;
            }
            return false;
        } else {
            return true;
        }
    }

    public void AddAvatarBreakScore(int meter) {
        // Stores the break distance scaled by 100. For example, 7 meters adds 700.
        avatarBreakScore += meter * 100;
    }

    // 게임 중 플레이한 태그 플레이 유저 정보
    int ExtraGetRelicGold;
    public string GetTagPlayFriendPlatformID() {
        return FriendPlatformID;
    }

    bool isDoingBanner = false;
    Common.eCrossBannerState currentCrosBasserState;

    public void SetDoingBanner(bool isStart) {
        isDoingBanner = isStart;
    }

    public bool GetIsDoingBanner() {
        return isDoingBanner;
    }

    public void SerCrossBannerState(Common.eCrossBannerState state) {
        currentCrosBasserState = state;
    }

    public Common.eCrossBannerState GetCurrentCrossBannerState() {
        return currentCrosBasserState;
    }


    public void SetFriendUserNo(string friendkakaoId) {
        FriendPlatformID = friendkakaoId;
    }

    /// <summary>
    /// Resets session-wide state. It empties the friend, ranking, patch, spot-billing and unlock
    /// collections, clears the login, guest and review flags, zeroes the friend-helper and run
    /// fields, and releases the quest store so questData rebuilds it on next access. Collections
    /// that are nulled are cleared first, so any caller still holding the old reference also sees
    /// them empty.
    /// </summary>
    public void ClearAll() {

        if(dictTagPlayHistory != null) {dictTagPlayHistory.Clear();}

        if(dictPatchDataInfo != null) {dictPatchDataInfo.Clear();	}

        if(map_MineralInfo != null) {map_MineralInfo.Clear();	}
        if(map_StoneInfo != null) {map_StoneInfo.Clear();		}

        if(mapPlatformFakeFriendInfo_Etc != null) {mapPlatformFakeFriendInfo_Etc.Clear();		}

        if(map_ZENRILIAAppFriendInfo != null) {map_ZENRILIAAppFriendInfo.Clear();}

        if(mapLastSendTicket != null) {	mapLastSendTicket.Clear();		}

        if(mapPlatformFriendsInfo != null) {mapPlatformFriendsInfo.Clear();		}
        if(mapFriendsInfo != null) { mapFriendsInfo.Clear();		}

        if(map_bestScoreInfo != null) {	map_bestScoreInfo.Clear();		}
        if(stackInplayNextRanking != null) {stackInplayNextRanking.Clear();		}

        if(UICharacterUnlockList != null) { UICharacterUnlockList.Clear();		}

        bIOSReviewOn = false;
        bLoadPlatformFriendsInfo = false;

        isReviewRewardStep = false;

        isLogin = false;

        possibleEventGachya = false;

        isGuest = false;
        kakaka = false;
        isDalnoTiaGuestLogin = false;

        FriendPlatformID = string.Empty;
        FriendCharacterIndex = 0;
        FriendHPLevelIndex = 0;
        FriendOxyLevelIndex = 0;
        FriendDrillLevelIndex = 0;

        avatarBreakScore = 0;

        Gold = 0;
        Depth = 0;
        Score = 0;
        Relic = 0;

        OnEventRevial = false;
        OnDrillStoneEventRevial = false;
        RevialCount = 0;

        if(map_MineralInfo != null) {
            map_MineralInfo.Clear();
            map_MineralInfo = null;
        }

        if(map_StoneInfo != null) {
            map_StoneInfo.Clear();
            map_StoneInfo = null;
        }

        isFirstBuy = false;

        if(SpotBilling_ExcludeList != null) {
            SpotBilling_ExcludeList.Clear();
            SpotBilling_ExcludeList = null;
        }

        isLoginProcess = false;

        // ClearData runs before the reference is dropped, so code that kept the old store sees it
        // emptied rather than stale.
        if(m_QuestData != null ) {
            m_QuestData.ClearData();
            m_QuestData = null;
        }

        CurPlayFever = 0;
        CurGetOxygenPoint = 0;
        if(CurKillMonster != null) {
            CurKillMonster.Clear();
            CurKillMonster = null;
        }
        CurGetRndBox = 0;

        // These calls go through the lazy getters, which never return null. The checks therefore
        // always pass, and a store that did not exist yet is created and then cleared.
        if(storagePetData != null ) storagePetData.Clear();
        if(storageCharacterData != null ) storageCharacterData.Clear();
        if(heldEffectData != null) heldEffectData.Clear();    
    }

    // 캐릭터 인 게임 보상 초기화
    public void InitReward() {

        // Resets only per-run values before a new run: the friend helper, gold, depth, score,
        // kills, character states, pickups, relics, revival state and the experience settings.
        // Login, option and friend-list data are left alone. Depth is zeroed only in memory; the
        // Depth key written by SetDepth stays in PlayerPrefs, and GetDepth still returns it.
        FriendPlatformID = string.Empty;
        FriendCharacterIndex = 0;
        FriendHPLevelIndex = 0;
        FriendOxyLevelIndex = 0;
        FriendDrillLevelIndex = 0;

        avatarBreakScore = 0;

        Gold = 0;
        InGameFinalGold = 0;
        Depth = 0;
        Score = 0;

        CurGetOxygenPoint = 0;
        if(CurKillMonster != null) {
            CurKillMonster.Clear();
            CurKillMonster = null;
        }

        if(CurCharacterState != null) {
            CurCharacterState.Clear();
            CurCharacterState = null;
        }

        CurGetRndBox = 0;

        CurPlayFever = 0;

        Relic = 0;

        RevialCount = 0;
        OnEventRevial = false;
        OnDrillStoneEventRevial = false;

        if(map_MineralInfo != null) {
            map_MineralInfo.Clear();
            map_MineralInfo = null;
        }

        if(map_StoneInfo != null) {
            map_StoneInfo.Clear();
            map_StoneInfo = null;
        }

        // This call goes through the lazy getter, so it works even if experienceData was never
        // touched before.
        experienceData.ClearSettingInfo();
    }

    /// <summary>
    /// Counts one pickup per call for the given index. For a new key c_count stays 0, so the first
    /// pickup stores 1; a key at 4 becomes 5.
    /// </summary>
    public void AddMineral(int i_MineralIndex) {

        if(map_MineralInfo == null) {
            map_MineralInfo = new Dictionary<int, int>();
        }

        int c_count = 0;

        if(map_MineralInfo.ContainsKey(i_MineralIndex)) {
            c_count = map_MineralInfo[i_MineralIndex];
            map_MineralInfo[i_MineralIndex] = c_count + 1;
        } else {
            map_MineralInfo.Add(i_MineralIndex, c_count + 1);
        }
    }

    public void AddStone(int i_StoneIndex) {

        if(map_StoneInfo == null) {
            map_StoneInfo = new Dictionary<int, int>();
        }

        int c_count = 0;

        if(map_StoneInfo.ContainsKey(i_StoneIndex)) {
            c_count = map_StoneInfo[i_StoneIndex];
            map_StoneInfo[i_StoneIndex] = c_count + 1;
        } else {
            map_StoneInfo.Add(i_StoneIndex, c_count + 1);
        }
    }

    /// <summary>
    /// May return null, both before the first AddMineral of a run and after InitReward or ClearAll.
    /// GetStone behaves the same way.
    /// </summary>
    public Dictionary<int, int> GetMineral() {
        return map_MineralInfo;
    }

    public Dictionary<int, int> GetStone() {
        return map_StoneInfo;
    }

    /// <summary>
    /// Writes the field and also saves it under the Depth key at once, so the value survives a
    /// restart and GetDepth returns it.
    /// </summary>
    public void SetDepth(int i_depth) {
        Depth = i_depth;

        if(PlayerPrefs.HasKey("Depth")) {
            PlayerPrefs.DeleteKey("Depth");
        }
        PlayerPrefs.SetInt("Depth", Depth);
        PlayerPrefs.Save();

    }

    /// <summary>
    /// The stored key takes priority over the field. The field is used only if SetDepth has never
    /// run on this device.
    /// </summary>
    public int GetDepth() {
        if(PlayerPrefs.HasKey("Depth")) {
            return PlayerPrefs.GetInt("Depth", Depth);
        }
        return Depth;      
    }

    public void AddRelic() {
        Relic ++;
    }

    public int GetRelic() {
        return Relic;
    }

    public void AddGold(int i_Gold) {
        Gold += i_Gold;
    }

    public int GetCurGold() {
        return Gold;
    }

    public void AddScore(int i_Score) {
        Score += i_Score;
    }

    public int GetCurScore() {
        return Score;
    }

    /// <summary>
    /// This also overwrites Score with the given value. It then keeps the larger of that value and
    /// the stored high score and saves it. For example, with 900 stored, a score of 1200 stores
    /// 1200, while a score of 500 keeps 900 but leaves Score at 500.
    /// </summary>
    public void SetHighScore(int score) {
        Score = score;
        HighScore = GetHighScore();

        if(Score > HighScore) {
            HighScore = Score;
        }

        if(PlayerPrefs.HasKey("HighScore")) {
            PlayerPrefs.DeleteKey("HighScore");
        }
        PlayerPrefs.SetInt("HighScore", HighScore);
        PlayerPrefs.Save();
    }

    public int GetHighScore() {
        if (PlayerPrefs.HasKey ("HighScore")) {
            return PlayerPrefs.GetInt ("HighScore", HighScore);
        }

        return HighScore;
    }

    /// <summary>
    /// Compares against the cached field, not PlayerPrefs, and updates only that field without
    /// saving. Call GetHighScore or SetHighScore first if the field must match the stored value.
    /// </summary>
    public bool CompareHighScore() {
        if(Score > HighScore) {
            HighScore = Score;
            return true;
        }
        else {
            return false;
        }
    }

    // 기존 최고 스코어와 비교는 하지만 HighScore 를 셋팅하진 않는다.
    public bool OnlyCompareHighScore() {
        // Reloads the field from storage before comparing, so unlike CompareHighScore it sees a
        // high score saved earlier. It never writes to PlayerPrefs.
        Debug.Log("OnlyCompareHighScore ====Score==== "+ Score);
        HighScore = GetHighScore();
        if(Score > HighScore) {
            return true;
        }
        else {
            return false;
        }
    }

    int mFixScoreRate;
    /// <summary>
    /// The bonus percent is the user level minus 1, plus 15 when the booster id from
    /// SetBoosterEffectItem equals 112040. memberInfo must already be set by SetMemberInfo or
    /// GetMemberInfoLoad, and this must run after SetBoosterEffectItem for the booster to count.
    /// For example, level 5 with that booster gives 4 + 15 = 19.
    /// </summary>
    public void SetFixScoreRate() {
        int rate = GetMemberInfo ().m_UserLevel - 1;

        if (IngameBoosterEffectID == 112040) {
            rate += 15;
        }
        mFixScoreRate = rate;
    }

    /// <summary>
    /// Applies the percent from SetFixScoreRate with integer math, multiplying before dividing. For
    /// example, Score 1000 at rate 19 gives 1000 * 119 / 100 = 1190, and Score 999 at rate 4 gives
    /// 103896 / 100 = 1038, truncated. Until SetFixScoreRate runs the rate is 0 and Score is
    /// returned unchanged. The product is an int, so a Score above about 21 million at rate 0
    /// overflows before the division.
    /// </summary>
    public int GetFixedScore() {
        int score = Score;

        score = score * (100 + mFixScoreRate);

        return score / 100;
    }

    public void OnRevialItmeEvent(bool flag) {
        OnEventRevial = flag;
    }

    public bool IsRevialItemEvent() {
        return OnEventRevial;
    }

    public void OnRevialDrillStoneEvent(bool flag) {
        OnDrillStoneEventRevial = flag;
    }

    public bool IsRevialDrillStoneEvent() {
        return OnDrillStoneEventRevial;
    }

    public void AddRevialCount() {
        RevialCount ++;
    }

    public int GetRevialCount() {
        return RevialCount;
    }

    /// <summary>
    /// By default the review reward counts as received and the tutorial as playable, until the
    /// setters below change them.
    /// </summary>
    bool isGetReviewReward = true;
    bool isPlayTutorial = true;

    bool isFirstTutorial = false;

    /// <summary>
    /// Only 1 means received. Every other byte, including 2, means not received.
    /// </summary>
    public void SetGetReviewReward(byte i_On) {
        if(i_On == 1) {
            isGetReviewReward = true;
        }
        else {
            isGetReviewReward = false;
        }
    }

    public bool IsGetReviewReward() {
        return isGetReviewReward;
    }

    /// <summary>
    /// Zero means off and any other byte means on. The raw byte is also saved under Tutorial, and
    /// GetPlayTutorial reads that stored int, not the isPlayTutorial field.
    /// </summary>
    public void SetPlayTutorial(byte i_isPlay) {
        if(i_isPlay == 0) {
            isPlayTutorial = false;
        }
        else {
            isPlayTutorial = true;
        }

        PlayerPrefs.SetInt("Tutorial", i_isPlay);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Returns 0 when the key was never written. A stored value above 1 passes through unchanged.
    /// </summary>
    public int GetPlayTutorial() {
        if(PlayerPrefs.HasKey("Tutorial")) {
            Debug.Log("PlayerPrefs.GetInt (Tutorial)==" + PlayerPrefs.GetInt("Tutorial"));
            return PlayerPrefs.GetInt("Tutorial");
        }
        else {
            return 0;
        }
    }

    public void SeFirstTutorial(byte i_isPlay) {
        if(i_isPlay == 0) {
            isFirstTutorial = false;
        }
        else {
            isFirstTutorial = true;
        }
    }

    public bool GetFirstTutorial() {
        return isFirstTutorial;
    }

    public void SetFirstPlay(byte i_isPlay) {
        PlayerPrefs.SetInt("FirstPlay", i_isPlay);
        PlayerPrefs.Save();
    }

    public int GetFirstPlay() {
        if(PlayerPrefs.HasKey("FirstPlay")) {
            return PlayerPrefs.GetInt("FirstPlay");
        }
        else {
            return 0;
        }
    }

    public void SetIsGift004(byte i_isPlay) {
        PlayerPrefs.SetInt("Gift004", i_isPlay);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// There is no HasKey guard here. PlayerPrefs.GetInt returns 0 for a missing key, so an unset
    /// gift flag reads as 0, and GetIsGift005 works the same way.
    /// </summary>
    public int GetIsGift004() {
        return PlayerPrefs.GetInt("Gift004");
    }

    public void SetIsGift005(byte i_isPlay) {
        PlayerPrefs.SetInt("Gift005", i_isPlay);
        PlayerPrefs.Save();
    }

    public int GetIsGift005() {
        return PlayerPrefs.GetInt("Gift005");
    }

    public void SetStartPlay() {
        PlayerPrefs.SetInt("StartPlay", 1);
        PlayerPrefs.Save();
    }

    public int GetStartPlay() {
        if(PlayerPrefs.HasKey("StartPlay")) {
            return PlayerPrefs.GetInt("StartPlay");
        }
        else {
            return 0;
        }
    }

    public void SetFirstRelic() {
        PlayerPrefs.SetInt("FirstRelic", 1);
        PlayerPrefs.Save();
    }

    public int GetFirstRelic() {
        if(PlayerPrefs.HasKey("FirstRelic")) {
            return PlayerPrefs.GetInt("FirstRelic");
        }
        else {
            return 0;
        }
    }

    public bool IsPlayTutorial() {
        return isPlayTutorial;
    }

    Common.Packet.CS_USER_OPTION_INFO gameOption = null;

    /// <summary>
    /// A null packet is replaced by defaults: BGM, effect sound, push and vibration on, mirrored
    /// buttons off, and full texture resolution. The five flags are then copied into PlayerPrefs,
    /// where the Change_..._State and ..._State methods read them. A stored LowMode value then sets
    /// the texture limit, so a device that chose low mode keeps it even when defaults were applied.
    /// </summary>
    public void SetGameOption(Common.Packet.CS_USER_OPTION_INFO i_gameOption) {

        gameOption = i_gameOption;

        if(gameOption == null) {
            gameOption = new CS_USER_OPTION_INFO();
            gameOption.m_bIsOnBGM = 1;
            gameOption.m_bIsOnEffectSound = 1;
            gameOption.m_bIsOnMirrorOfButton = 0;
            gameOption.m_bIsOnPushAlarm = 1;
            gameOption.m_bIsOnVibration = 1;

            QualitySettings.masterTextureLimit = 0;
        }

        PlayerPrefs.SetInt("BGM", gameOption.m_bIsOnBGM);
        PlayerPrefs.SetInt("SFX", gameOption.m_bIsOnEffectSound);
        PlayerPrefs.SetInt("VIB", gameOption.m_bIsOnVibration);
        PlayerPrefs.SetInt("NotiPush", gameOption.m_bIsOnPushAlarm);
        PlayerPrefs.SetInt("ReverseControl", gameOption.m_bIsOnMirrorOfButton);

        if(PlayerPrefs.HasKey("LowMode")) {
            QualitySettings.masterTextureLimit = PlayerPrefs.GetInt("LowMode");
        }

        PlayerPrefs.Save();
    }


    /// <summary>
    /// Rebuilds the option packet from the five PlayerPrefs keys, makes it the cached gameOption,
    /// and also returns it through the ref argument. Keys that were never written read as 0, so on
    /// a fresh install every flag, including BGM, comes back off.
    /// </summary>
    public Common.Packet.CS_USER_OPTION_INFO GetGameOptionLoad(ref Common.Packet.CS_USER_OPTION_INFO i_gameOption) {

        i_gameOption = new CS_USER_OPTION_INFO();

        i_gameOption.m_bIsOnBGM = (byte) PlayerPrefs.GetInt("BGM");
        i_gameOption.m_bIsOnEffectSound = (byte) PlayerPrefs.GetInt("SFX");
        i_gameOption.m_bIsOnVibration = (byte) PlayerPrefs.GetInt("VIB");
        i_gameOption.m_bIsOnPushAlarm = (byte) PlayerPrefs.GetInt("NotiPush");
        i_gameOption.m_bIsOnMirrorOfButton = (byte) PlayerPrefs.GetInt("ReverseControl");

        gameOption = i_gameOption;
        return gameOption;
    }

    public Common.Packet.CS_USER_OPTION_INFO GetGameOption() {
        return gameOption;
    }

    bool Refuse = false;

    /// <summary>
    /// Zero clears the refusal flag, and any other byte sets it. Change_RefuseState flips the same
    /// field without saving.
    /// </summary>
    public void SetTicketRefuse(byte i_bRefuse) {
        if(i_bRefuse == 0) {
            Refuse = false;
        }
        else {
            Refuse = true;
        }
    }

    public void Change_RefuseState() {
        if(Refuse == true){
            Refuse = false;
        }else{
            Refuse = true;
        }
    }
    public bool CurRefuseState() {
        return Refuse;
    }
    /// <summary>
    /// Flips the stored BGM flag and the cached gameOption together and returns the new state. A
    /// missing key is treated as off, so the first toggle turns music on. gameOption is written
    /// without a null check, so it must already be set.
    /// </summary>
    public bool Change_BGM_State() {
        Debug.Log ("BGM_State()   004==");

		if(PlayerPrefs.HasKey("BGM")) {
			if(PlayerPrefs.GetInt("BGM") == 0) {
				PlayerPrefs.SetInt("BGM", 1);
				PlayerPrefs.Save();
				gameOption.m_bIsOnBGM = 1;
				return true;
			}
			else {
				PlayerPrefs.SetInt("BGM", 0);
				PlayerPrefs.Save();
				gameOption.m_bIsOnBGM = 0;
				return false;
			}
		}
		else {
			PlayerPrefs.SetInt("BGM", 1);
			PlayerPrefs.Save();
			gameOption.m_bIsOnBGM = 1;

			return true;
		}
	}

    /// <summary>
    /// Reads the stored flag. A missing key defaults to on and is written as 1, except when
    /// DRNetworkMgr reports the provider name YD. In that case GetInt on the missing key returns 0,
    /// and the method reports off without storing anything, so later calls keep reporting off until
    /// a toggle writes the key.
    /// </summary>
    public bool BGM_State() {
        Debug.Log ("BGM_State()   003==");

		if(PlayerPrefs.HasKey("BGM")) {
            Debug.Log ("BGM_State()   li==" + PlayerPrefs.GetInt ("BGM"));
			if(PlayerPrefs.GetInt("BGM") == 0) {
				return false; // off
			}
			else {
				return true;  // on
			}
        }
        else {
            Debug.Log ("BGM_State()   wai==" + PlayerPrefs.GetInt ("BGM"));
            if (DRNetworkMgr.instance.getProvidersName().Equals("YD")) {
                Debug.Log ("BGM_State()   YD  wai==" + PlayerPrefs.GetInt ("BGM"));
                if (PlayerPrefs.GetInt ("BGM") == 0) {
                    return false;
                } else {
                    return true;
                }
            } else {
    			PlayerPrefs.SetInt("BGM", 1);
    			PlayerPrefs.Save();
                Debug.Log ("BGM_State()   zhengc  wai==" + PlayerPrefs.GetInt ("BGM"));
    			return true; // 초기 상태에는 ON.
            }

        }
    }

    /// <summary>
    /// Uses the same toggle pattern as Change_BGM_State, applied to the SFX key and
    /// m_bIsOnEffectSound.
    /// </summary>
    public bool Change_SFX_State() {
        if(PlayerPrefs.HasKey("SFX")) {
            if(PlayerPrefs.GetInt("SFX") == 0) {
                PlayerPrefs.SetInt("SFX", 1);
                PlayerPrefs.Save();
                gameOption.m_bIsOnEffectSound = 1;
                return true;
            }
            else {
                PlayerPrefs.SetInt("SFX", 0);
                PlayerPrefs.Save();
                gameOption.m_bIsOnEffectSound = 0;
                return false;
            }
        }
        else {
            PlayerPrefs.SetInt("SFX", 1);
            PlayerPrefs.Save();
            gameOption.m_bIsOnEffectSound = 1;
            return true;
        }
    }

    /// <summary>
    /// Uses the same defaulting as BGM_State: on and written for most providers, off and not
    /// written for YD.
    /// </summary>
    public bool SFX_State() {
        if(PlayerPrefs.HasKey("SFX")) {
            if(PlayerPrefs.GetInt("SFX") == 0) {
                return false;
            }
            else {
                return true;
            }
        } else {
            if (DRNetworkMgr.instance.getProvidersName().Equals("YD")) {
                if(PlayerPrefs.GetInt("SFX") == 0) {
                    return false;
                }
                else {
                     return true;
                }
            } else {
    			PlayerPrefs.SetInt("SFX", 1);
    			PlayerPrefs.Save();
    			return true;
            }
        }
    }

    /// <summary>
    /// Toggle for VIB. Unlike the sound readers, VIB_State has no provider branch, so a missing key
    /// always defaults to on.
    /// </summary>
    public bool Change_VIB_State() {
        if(PlayerPrefs.HasKey("VIB")) {
            if(PlayerPrefs.GetInt("VIB") == 0) {
                PlayerPrefs.SetInt("VIB", 1);
                PlayerPrefs.Save();
                gameOption.m_bIsOnVibration = 1;
                return true;
            }
            else {
                PlayerPrefs.SetInt("VIB", 0);
                PlayerPrefs.Save();
                gameOption.m_bIsOnVibration = 0;
                return false;
            }
        }
        else {
            PlayerPrefs.SetInt("VIB", 1);
            PlayerPrefs.Save();
            gameOption.m_bIsOnVibration = 1;
            return true;
        }
    }

    public bool VIB_State() {
        if(PlayerPrefs.HasKey("VIB")) {
            if(PlayerPrefs.GetInt("VIB") == 0) {
                return false;
            }
            else {
                return true;
            }
        } else {
			PlayerPrefs.SetInt("VIB", 1);
			PlayerPrefs.Save();
			return true;
        }
    }

    /// <summary>
    /// Toggles NotiPush and passes the new state to DRPluginMgr.instance.EnableGCM in the same
    /// branch, so the plugin call always matches the stored flag.
    /// </summary>
    public bool Change_NotiPush_State() {
        if(PlayerPrefs.HasKey("NotiPush")) {
            if(PlayerPrefs.GetInt("NotiPush") == 0) {
                PlayerPrefs.SetInt("NotiPush", 1);
                PlayerPrefs.Save();
                gameOption.m_bIsOnPushAlarm = 1;
                DRPluginMgr.instance.EnableGCM(true);
                return true;
            }
            else {
                PlayerPrefs.SetInt("NotiPush", 0);
                PlayerPrefs.Save();
                gameOption.m_bIsOnPushAlarm = 0;
                DRPluginMgr.instance.EnableGCM(false);
                return false;
            }
        }
        else {
            PlayerPrefs.SetInt("NotiPush", 1);
            PlayerPrefs.Save();
            gameOption.m_bIsOnPushAlarm = 1;
            DRPluginMgr.instance.EnableGCM(true);
            return true;
        }
    }

    public bool NotiPush_State() {
        if(PlayerPrefs.HasKey("NotiPush")) {
            if(PlayerPrefs.GetInt("NotiPush") == 0) {
                return false;
            }
            else {
                return true;
            }
        }
        else {
            PlayerPrefs.SetInt("NotiPush", 1);
            PlayerPrefs.Save();
            return true;
        }
    }

    /// <summary>
    /// Mirrored buttons default to off. A missing key is written as 0 and the toggle returns false
    /// instead of turning mirroring on, so the first call after a fresh install leaves it disabled.
    /// </summary>
    public bool Change_ReverseControl_State() {
        if(PlayerPrefs.HasKey("ReverseControl")) {
            if(PlayerPrefs.GetInt("ReverseControl") == 0) {
                PlayerPrefs.SetInt("ReverseControl", 1);
                PlayerPrefs.Save();
                gameOption.m_bIsOnMirrorOfButton = 1;
                return true;
            }
            else {
                PlayerPrefs.SetInt("ReverseControl", 0);
                PlayerPrefs.Save();
                gameOption.m_bIsOnMirrorOfButton = 0;
                return false;
            }
        }
        else {
            PlayerPrefs.SetInt("ReverseControl", 0);
            PlayerPrefs.Save();
            gameOption.m_bIsOnMirrorOfButton = 0;
            return false;
        }
    }

    public bool ReverseControl_State() {
        if(PlayerPrefs.HasKey("ReverseControl")) {
            if(PlayerPrefs.GetInt("ReverseControl") == 0) {
                return false;
            }
            else {
                return true;
            }
        }
        else {
            PlayerPrefs.SetInt("ReverseControl", 0);
            PlayerPrefs.Save();
            return false;
        }
    }

    /// <summary>
    /// LowMode maps straight onto QualitySettings.masterTextureLimit: 1 skips the top mip level for
    /// half-resolution textures, and 0 uses full resolution. A missing key is written as 0 and
    /// reported off, as with ReverseControl. gameOption has no field for this; SetGameOption
    /// reapplies the stored value.
    /// </summary>
    public bool Change_LowMode_State() {
        if(PlayerPrefs.HasKey("LowMode")) {
            if(PlayerPrefs.GetInt("LowMode") == 0) {
                PlayerPrefs.SetInt("LowMode", 1);
                PlayerPrefs.Save();

                QualitySettings.masterTextureLimit = 1;
                return true;
            }
            else {
                PlayerPrefs.SetInt("LowMode", 0);
                PlayerPrefs.Save();

                QualitySettings.masterTextureLimit = 0;
                return false;
            }
        }
        else {
            PlayerPrefs.SetInt("LowMode", 0);
            PlayerPrefs.Save();

            QualitySettings.masterTextureLimit = 0;
            return false;
        }
    }

    /// <summary>
    /// Reports the stored flag without touching QualitySettings. A missing key is written as 0.
    /// </summary>
    public bool LowMode_State() {
        if(PlayerPrefs.HasKey("LowMode")) {
            if(PlayerPrefs.GetInt("LowMode") == 0) {
                return false;
            }
            else {
                return true;
            }
        }
        else {
            PlayerPrefs.SetInt("LowMode", 0);
            PlayerPrefs.Save();
            return false;
        }
    }

    // FOR IN GAME INFO
    bool isLogin;

    public bool IsLogin() {
        return isLogin;
    }

    /// <summary>
    /// The default argument is false, so calling LoginCheck() with no argument marks the user as
    /// logged out.
    /// </summary>
    public void LoginCheck(bool i_check = false) {
        isLogin = i_check;
    }

    bool isLoginProcess = false;

    public bool GetLoginProcess() {
        return isLoginProcess;
    }

    public void SetLoginProcess(bool isStartEnd) {
        isLoginProcess = isStartEnd;
    }

    public readonly long CacaoID;
    public readonly long UserNo;
    public readonly int AuthKey;

    CS_MEMBER_INFO memberInfo;

    public void SetMemberInfo(Common.Packet.CS_MEMBER_INFO i_info, bool isLoginInfo = false, bool isNotCheckGold = false) {

        // isLogin is raised before the null check, so a login call with a null packet still marks
        // the session as logged in while leaving memberInfo unchanged.
        if(isLoginInfo) {
            isLogin = true;
        }

        if(i_info == null) {
            return;
        }

        // 드릴 감도 갱신 유무 체크
        bool check_ticket = false;
        // check_ticket must be computed before memberInfo is replaced, because it compares the old
        // drill ticket count with the new one. The first packet, when memberInfo is still null,
        // never triggers the ticket animation.
        if(memberInfo != null && memberInfo.m_iDrillTicket != i_info.m_iDrillTicket){
            check_ticket = true;
        }


        memberInfo = i_info;

        // Each field is copied under a Memberm_ key so that GetMemberInfoLoad can rebuild the
        // packet. The drill level key is spelled Memberm_m_iDrillLevel, and the loader uses the
        // same spelling.
        PlayerPrefs.SetString("Memberm_sDeleteFlag", memberInfo.m_sDeleteFlag);
        PlayerPrefs.SetInt("Memberm_UserLevel", memberInfo.m_UserLevel);
        PlayerPrefs.SetInt("Memberm_iUserExp", memberInfo.m_iUserExp);
        PlayerPrefs.SetInt("Memberm_iScore", memberInfo.m_iScore);

        PlayerPrefs.SetInt("Memberm_iGOLD", memberInfo.m_iGOLD);
        PlayerPrefs.SetInt("Memberm_iDrillStone", memberInfo.m_iDrillStone);
        PlayerPrefs.SetInt("Memberm_iDrillTicket", memberInfo.m_iDrillTicket);

        PlayerPrefs.SetInt("Memberm_iHPLevel", memberInfo.m_iHPLevel);
        PlayerPrefs.SetInt("Memberm_iOxyLevel", memberInfo.m_iOxyLevel);
        PlayerPrefs.SetInt("Memberm_m_iDrillLevel", memberInfo.m_iDrillLevel);

        PlayerPrefs.SetInt("Memberm_iInviteCount", memberInfo.m_iInviteCount);
        PlayerPrefs.SetInt("Memberm_iGiftCount", memberInfo.m_iGiftCount);
        PlayerPrefs.SetInt("Memberm_iGiftPoint", memberInfo.m_iGiftPoint);
        PlayerPrefs.SetInt("Memberm_iRelicPoint", memberInfo.m_iRelicPoint);

        PlayerPrefs.SetInt("Memberm_iBooster_Effect", memberInfo.m_iBooster_Effect);

        // Both timestamps record the local time of this update as text, not the times carried in
        // the packet.
        PlayerPrefs.SetString("Memberm_LastDrillTicketTime", System.DateTime.Now.ToString());
        PlayerPrefs.SetString("Memberm_AttendanceTime", System.DateTime.Now.ToString());

        PlayerPrefs.Save();

        // Wallet values are pushed into DRGameMgr only for updates that are not login updates and
        // do not opt out with isNotCheckGold. The main-scene UI refresh sits inside that branch
        // and depends on the loaded scene name being Main_Secne.
        if(isLoginInfo == false && isNotCheckGold == false) {
            DRGameMgr.instance.SetGolds(memberInfo.m_iGOLD);
            DRGameMgr.instance.SetDrillStones(memberInfo.m_iDrillStone);
            DRGameMgr.instance.SetDrillTicket(memberInfo.m_iDrillTicket);
            DRGameMgr.instance.SetRelics(memberInfo.m_iRelicPoint);

            if(Application.loadedLevelName == "Main_Secne") {
                DRMainUIStateMgr.instance.UpdateGiftPoint();
                DRMainUIStateMgr.instance.BLD_Relic.GetComponent<DRClickRelic>().MainRelicCountReset();

                if(check_ticket){
                    DRMainUIStateMgr.instance.ShowDrillTicketAnim(false); // 감도증가 유무에 따른 애니메이션 재생 
                }
            }
        }

        // Quest progress is rechecked for each of these account and inventory quest types on every
        // non-null update, login updates included. The quest UI refreshes only while Main_Secne is
        // loaded.
        instance.questData.QuestUpdate(DRQuestData.QuestFuncType.AccountLevel);
        instance.questData.QuestUpdate(DRQuestData.QuestFuncType.AbilityHPLevel);
        instance.questData.QuestUpdate(DRQuestData.QuestFuncType.AbilityOxygenLevel);
        instance.questData.QuestUpdate(DRQuestData.QuestFuncType.AbilityDrillLevel);
        instance.questData.QuestUpdate(DRQuestData.QuestFuncType.HaveRelicPointCount);
        instance.questData.QuestUpdate(DRQuestData.QuestFuncType.HaveRelicCount);
        instance.questData.QuestUpdate(DRQuestData.QuestFuncType.HavePetCount);
        instance.questData.QuestUpdate(DRQuestData.QuestFuncType.HaveCharacterCount);
        instance.questData.QuestUpdate(DRQuestData.QuestFuncType.HaveGoldCount);

        if(Application.loadedLevelName == "Main_Secne") {
            instance.questData.QuestDataRefresh();
            DRMainUIStateMgr.instance.QuestSystem.QuestRefresh();
            DRMainUIStateMgr.instance.QuestSystem.QuestAlertCheck();
        }
    }

    /// <summary>
    /// Rebuilds the member packet from the Memberm_ keys and makes it the cached memberInfo;
    /// missing keys read as 0 or as an empty string. The level is cast to byte, so a stored value
    /// above 255 wraps. Both time fields are set to the current local time instead of being parsed
    /// from the stored strings.
    /// </summary>
    public Common.Packet.CS_MEMBER_INFO GetMemberInfoLoad(ref Common.Packet.CS_MEMBER_INFO i_info) {

        i_info = new CS_MEMBER_INFO();
        i_info.m_sDeleteFlag = PlayerPrefs.GetString("Memberm_sDeleteFlag");

        i_info.m_UserLevel = (byte)PlayerPrefs.GetInt("Memberm_UserLevel");
        i_info.m_iUserExp = PlayerPrefs.GetInt("Memberm_iUserExp");
        i_info.m_iScore = PlayerPrefs.GetInt("Memberm_iScore");

        i_info.m_iGOLD = PlayerPrefs.GetInt("Memberm_iGOLD");
        i_info.m_iDrillStone = PlayerPrefs.GetInt("Memberm_iDrillStone");
        i_info.m_iDrillTicket = PlayerPrefs.GetInt("Memberm_iDrillTicket");

        i_info.m_iHPLevel = PlayerPrefs.GetInt("Memberm_iHPLevel");
        i_info.m_iOxyLevel = PlayerPrefs.GetInt("Memberm_iOxyLevel");
        i_info.m_iDrillLevel = PlayerPrefs.GetInt("Memberm_m_iDrillLevel");

        i_info.m_iInviteCount = PlayerPrefs.GetInt("Memberm_iInviteCount");
        i_info.m_iGiftCount = PlayerPrefs.GetInt("Memberm_iGiftCount");
        i_info.m_iGiftPoint = PlayerPrefs.GetInt("Memberm_iGiftPoint");
        i_info.m_iRelicPoint = PlayerPrefs.GetInt("Memberm_iRelicPoint");

        i_info.m_iBooster_Effect = PlayerPrefs.GetInt("Memberm_iBooster_Effect");

        string test = PlayerPrefs.GetString("Memberm_LastDrillTicketTime");

        i_info.m_LastDrillTicketTime = System.DateTime.Now;
        i_info.m_AttendanceTime = System.DateTime.Now;

        memberInfo = i_info;
        return memberInfo;
    }

    public Common.Packet.CS_MEMBER_INFO GetMemberInfo() {
        return memberInfo;
    }

    CS_MEMBER_ITEM_INFO memberItemInfo;

    /// <summary>
    /// Saves each of the four item arrays as a count key plus indexed item and quantity keys. For
    /// example, two character items write m_CharItemsnum = 2, m_CharItemsm_iItemIndex0,
    /// m_CharItemsm_iItemIndex1 and the matching quantity keys. A null array leaves its earlier
    /// keys in place. When a list shrinks, the higher-index keys remain, but the loader reads only
    /// up to the stored count.
    /// </summary>
    public void SetMemberItemInfo(Common.Packet.CS_MEMBER_ITEM_INFO i_info) {

        if(i_info == null) {
            return;
        }

        if(i_info.m_CharItems != null) {
            int num = i_info.m_CharItems.Count();
            PlayerPrefs.SetInt("m_CharItemsnum", num);
            for(int i=0;i< i_info.m_CharItems.Count(); i++) {
                PlayerPrefs.SetInt("m_CharItemsm_iItemIndex" + i, i_info.m_CharItems[i].m_iItemIndex);
                PlayerPrefs.SetInt("m_CharItemsm_iQuantity" + i, i_info.m_CharItems[i].m_iQuantity);
            }
        }

        if(i_info.m_PetItems != null) {
            int num = i_info.m_PetItems.Count();
            PlayerPrefs.SetInt("m_PetItemsnum", num);
            for(int i=0;i< i_info.m_PetItems.Count(); i++) {
                PlayerPrefs.SetInt("m_PetItemsm_iItemIndex" + i, i_info.m_PetItems[i].m_iItemIndex);
                PlayerPrefs.SetInt("m_PetItemsm_iQuantity" + i, i_info.m_PetItems[i].m_iQuantity);
            }
        }

        if(i_info.m_RelicItems != null) {
            int num = i_info.m_RelicItems.Count();
            PlayerPrefs.SetInt("m_RelicItemsnum", num);
            for(int i=0;i< i_info.m_RelicItems.Count(); i++) {
                PlayerPrefs.SetInt("m_RelicItemsm_iItemIndex" + i, i_info.m_RelicItems[i].m_iItemIndex);
                PlayerPrefs.SetInt("m_RelicItemsm_iQuantity" + i, i_info.m_RelicItems[i].m_iQuantity);
            }
        }

        if(i_info.m_BoosterItems != null) {
            int num = i_info.m_BoosterItems.Count();
            PlayerPrefs.SetInt("m_BoosterItemsnum", num);
            for(int i=0;i< num; i++) {
                PlayerPrefs.SetInt("m_BoosterItemsm_iItemIndex" + i, i_info.m_BoosterItems[i].m_iItemIndex);
                PlayerPrefs.SetInt("m_BoosterItemsm_iQuantity" + i, i_info.m_BoosterItems[i].m_iQuantity);
            }
        }

        PlayerPrefs.Save();
        memberItemInfo = i_info;
    }

    /// <summary>
    /// Reverses SetMemberItemInfo: each count key sizes a new array, and the indexed keys fill it.
    /// A missing count reads as 0, which gives an empty array rather than null. Writing the count
    /// back stores 0 for a missing key and otherwise rewrites the same value; nothing here calls
    /// Save.
    /// </summary>
    public Common.Packet.CS_MEMBER_ITEM_INFO GetMemberItemInfoLoad(ref Common.Packet.CS_MEMBER_ITEM_INFO i_info) {

        i_info = new CS_MEMBER_ITEM_INFO();

        int num = PlayerPrefs.GetInt("m_CharItemsnum");
        PlayerPrefs.SetInt("m_CharItemsnum", num);
        i_info.m_CharItems = new CS_ITEM_INFO[num];
        for(int i=0;i< i_info.m_CharItems.Count(); i++) {
            i_info.m_CharItems[i] = new CS_ITEM_INFO();
            i_info.m_CharItems[i].m_iItemIndex = PlayerPrefs.GetInt("m_CharItemsm_iItemIndex" + i);
            i_info.m_CharItems[i].m_iQuantity = PlayerPrefs.GetInt("m_CharItemsm_iQuantity" + i);
        }

        int numt = PlayerPrefs.GetInt("m_PetItemsnum");
        PlayerPrefs.SetInt("m_PetItemsnum", numt);
        i_info.m_PetItems = new CS_ITEM_INFO[numt];
        for(int i=0;i< i_info.m_PetItems.Count(); i++) {
            i_info.m_PetItems[i] = new CS_ITEM_INFO();
            i_info.m_PetItems[i].m_iItemIndex = PlayerPrefs.GetInt("m_PetItemsm_iItemIndex" + i);
            i_info.m_PetItems[i].m_iQuantity = PlayerPrefs.GetInt("m_PetItemsm_iQuantity" + i);
        }

        int numf = PlayerPrefs.GetInt("m_RelicItemsnum");
        PlayerPrefs.SetInt("m_RelicItemsnum", numf);
        i_info.m_RelicItems = new CS_ITEM_INFO[numf];
        for(int i=0;i< i_info.m_RelicItems.Count(); i++) {
            i_info.m_RelicItems[i] = new CS_ITEM_INFO();
            i_info.m_RelicItems[i].m_iItemIndex = PlayerPrefs.GetInt("m_RelicItemsm_iItemIndex" + i);
            i_info.m_RelicItems[i].m_iQuantity = PlayerPrefs.GetInt("m_RelicItemsm_iQuantity" + i);
        }

        int numfh = PlayerPrefs.GetInt("m_BoosterItemsnum");
        PlayerPrefs.SetInt("m_BoosterItemsnum", numfh);
        i_info.m_BoosterItems = new CS_ITEM_INFO[numfh];
        for(int i=0;i< numfh; i++) {
            i_info.m_BoosterItems[i] = new CS_ITEM_INFO();
            i_info.m_BoosterItems[i].m_iItemIndex = PlayerPrefs.GetInt("m_BoosterItemsm_iItemIndex" + i);
            i_info.m_BoosterItems[i].m_iQuantity = PlayerPrefs.GetInt("m_BoosterItemsm_iQuantity" + i);
        }

        memberItemInfo = i_info;
        return memberItemInfo;
    }

    public Common.Packet.CS_MEMBER_ITEM_INFO GetMemberItemInfo() {
        return memberItemInfo;
    }

    CS_ITEM_EQUIP_INFO equipItemInfo;

    /// <summary>
    /// A null packet is ignored, and the previous equipment stays cached. Otherwise the packet is
    /// cached, and each slot is written under an EquipItemIm_ key that GetEquipItemInfoLoad reads
    /// back.
    /// </summary>
    public void SetEquipItemInfo(Common.Packet.CS_ITEM_EQUIP_INFO i_info) {
        if(i_info == null) {
            Debug.Log("SetEquipItemInfo  ceshi  004==");
            return;
        }

        equipItemInfo = i_info;

        PlayerPrefs.SetInt("EquipItemIm_iCharIndex", equipItemInfo.m_iCharIndex);
        PlayerPrefs.SetInt("EquipItemIm_iPetIndex", equipItemInfo.m_iPetIndex);
        PlayerPrefs.SetInt("EquipItemIm_iRelicIndex1", equipItemInfo.m_iRelicIndex1);
        PlayerPrefs.SetInt("EquipItemIm_iRelicIndex2", equipItemInfo.m_iRelicIndex2);
        PlayerPrefs.SetInt("EquipItemIm_iRelicIndex3", equipItemInfo.m_iRelicIndex3);

        PlayerPrefs.SetInt("EquipItemIm_iBoosterIndex1", equipItemInfo.m_iBoosterIndex1);
        PlayerPrefs.SetInt("EquipItemIm_iBoosterIndex2", equipItemInfo.m_iBoosterIndex2);
        PlayerPrefs.SetInt("EquipItemIm_iBoosterIndex3", equipItemInfo.m_iBoosterIndex3);
        PlayerPrefs.SetInt("EquipItemIm_iBoosterIndex4", equipItemInfo.m_iBoosterIndex4);
        PlayerPrefs.SetInt("EquipItemIm_iBoosterIndex5", equipItemInfo.m_iBoosterIndex5);
        PlayerPrefs.SetInt("EquipItemIm_iBoosterIndex6", equipItemInfo.m_iBoosterIndex6);
        PlayerPrefs.SetInt("EquipItemIm_iBoosterIndex7", equipItemInfo.m_iBoosterIndex7);

        PlayerPrefs.SetInt("EquipItemIm_bIsUnlockRelic2", equipItemInfo.m_bIsUnlockRelic2);
        PlayerPrefs.SetInt("EquipItemIm_bIsUnlockRelic3", equipItemInfo.m_bIsUnlockRelic3);

        PlayerPrefs.Save();
    }

    /// <summary>
    /// A missing key reads as 0 in every slot. The two relic unlock flags are narrowed to byte.
    /// </summary>
    public Common.Packet.CS_ITEM_EQUIP_INFO GetEquipItemInfoLoad(ref Common.Packet.CS_ITEM_EQUIP_INFO i_info) {

        i_info = new CS_ITEM_EQUIP_INFO();
        i_info.m_iCharIndex = PlayerPrefs.GetInt("EquipItemIm_iCharIndex");
        i_info.m_iPetIndex = PlayerPrefs.GetInt("EquipItemIm_iPetIndex");
        i_info.m_iRelicIndex1 = PlayerPrefs.GetInt("EquipItemIm_iRelicIndex1");
        i_info.m_iRelicIndex2 = PlayerPrefs.GetInt("EquipItemIm_iRelicIndex2");
        i_info.m_iRelicIndex3 = PlayerPrefs.GetInt("EquipItemIm_iRelicIndex3");

        i_info.m_iBoosterIndex1 = PlayerPrefs.GetInt("EquipItemIm_iBoosterIndex1");
        i_info.m_iBoosterIndex2 = PlayerPrefs.GetInt("EquipItemIm_iBoosterIndex2");
        i_info.m_iBoosterIndex3 = PlayerPrefs.GetInt("EquipItemIm_iBoosterIndex3");
        i_info.m_iBoosterIndex4 = PlayerPrefs.GetInt("EquipItemIm_iBoosterIndex4");
        i_info.m_iBoosterIndex5 = PlayerPrefs.GetInt("EquipItemIm_iBoosterIndex5");
        i_info.m_iBoosterIndex6 = PlayerPrefs.GetInt("EquipItemIm_iBoosterIndex6");
        i_info.m_iBoosterIndex7 = PlayerPrefs.GetInt("EquipItemIm_iBoosterIndex7");

        i_info.m_bIsUnlockRelic2 = (byte)PlayerPrefs.GetInt("EquipItemIm_bIsUnlockRelic2");
        i_info.m_bIsUnlockRelic3 = (byte)PlayerPrefs.GetInt("EquipItemIm_bIsUnlockRelic3");
        equipItemInfo = i_info;
        return equipItemInfo;
    }

    public Common.Packet.CS_ITEM_EQUIP_INFO GetEquipItemInfo() {
        return equipItemInfo;
    }

    CS_MAX_SCORE_INFO maxScoreInfo;

    /// <summary>
    /// A null packet is stored as an all-zero record, so after this call maxScoreInfo is never null
    /// and all six MaxScorem_ keys exist.
    /// </summary>
    public void SetMaxScoreInfo(Common.Packet.CS_MAX_SCORE_INFO i_info) {
        if(i_info == null) {
            i_info = new CS_MAX_SCORE_INFO();
            i_info.m_UserLevel = 0;
            i_info.m_iScore = 0;
            i_info.m_iDepth = 0;
            i_info.m_iGold = 0;
            i_info.m_iExp = 0;
            i_info.m_iOverCount = 0;
        }

        maxScoreInfo = i_info;

        PlayerPrefs.SetInt("MaxScorem_UserLevel", maxScoreInfo.m_UserLevel);
        PlayerPrefs.SetInt("MaxScorem_iScore", maxScoreInfo.m_iScore);
        PlayerPrefs.SetInt("MaxScorem_iDepth", maxScoreInfo.m_iDepth);
        PlayerPrefs.SetInt("MaxScorem_iGold", maxScoreInfo.m_iGold);
        PlayerPrefs.SetInt("MaxScorem_iExp", maxScoreInfo.m_iExp);
        PlayerPrefs.SetInt("MaxScorem_iOverCount", maxScoreInfo.m_iOverCount);

        PlayerPrefs.Save();
    }

    public Common.Packet.CS_MAX_SCORE_INFO GetMaxScoreInfoLoad(ref Common.Packet.CS_MAX_SCORE_INFO i_info) {
        i_info = new CS_MAX_SCORE_INFO();
        i_info.m_UserLevel = PlayerPrefs.GetInt("MaxScorem_UserLevel");
        i_info.m_iScore = PlayerPrefs.GetInt("MaxScorem_iScore");
        i_info.m_iDepth = PlayerPrefs.GetInt("MaxScorem_iDepth");
        i_info.m_iGold = PlayerPrefs.GetInt("MaxScorem_iGold");
        i_info.m_iExp = PlayerPrefs.GetInt("MaxScorem_iExp");
        i_info.m_iOverCount = PlayerPrefs.GetInt("MaxScorem_iOverCount");
        maxScoreInfo = i_info;
        return maxScoreInfo;
    }

    public Common.Packet.CS_MAX_SCORE_INFO GetMaxScoreInfo() {
        return maxScoreInfo;
    }

    CS_QUEST_TODAY_INFO questInfo;
    public void SetQuestInfo(Common.Packet.CS_QUEST_TODAY_INFO i_info) {
        questInfo = i_info;
    }
    public Common.Packet.CS_QUEST_TODAY_INFO GetQuestInfo() {
        return questInfo;
    }

    List<int> directSellInfo;
    /// <summary>
    /// Replaces the list contents with the given indexes; a null array keeps the previous list. The
    /// list object is reused, so references obtained from GetDiRectSellInfo see the new contents.
    /// </summary>
    public void SetDirectSellInfo(int[] info) {
        if(info == null) {
            return;
        }

        if(directSellInfo == null) {
            directSellInfo = new List<int>();
        }
        directSellInfo.Clear();
        foreach(int i in info) {
            directSellInfo.Add(i);
        }
    }

    /// <summary>
    /// A linear scan. It returns false before any SetDirectSellInfo call.
    /// </summary>
    public bool CheckDirectSellList(int index) {
        if(directSellInfo == null) {
            return false;
        }

        foreach(int i in directSellInfo) {
            if(i == index) {
                return true;
            }
        }

        return false;
    }

    public List<int> GetDiRectSellInfo() {
        if(directSellInfo == null) {
            directSellInfo = new List<int>();
        }
        return directSellInfo;
    }

    /// <summary>
    /// Holds a group index and the cooldown copied from a server entry. Entries added locally by
    /// the Add methods leave m_CoolTime at DateTime's default value.
    /// </summary>
    public class SpotBillingInfo {
        public int m_GroupIndex;
        public System.DateTime m_CoolTime;
    }

    List<SpotBillingInfo> SpotBilling_ExcludeList;

    /// <summary>
    /// Replaces the exclusion list with copies of the server entries. A null array leaves the
    /// previous list untouched.
    /// </summary>
    public void SetSpotBillingExcludeList(CS_SPOT_BILLING_INFO[] info) {
        if(info == null) return;

        if(SpotBilling_ExcludeList == null) {
            SpotBilling_ExcludeList = new List<SpotBillingInfo>();
        }

        SpotBilling_ExcludeList.Clear();
        foreach(CS_SPOT_BILLING_INFO i in info) {
            SpotBillingInfo s = new SpotBillingInfo();
            s.m_GroupIndex = i.m_GroupIndex;
            s.m_CoolTime = i.m_CoolTime;
            SpotBilling_ExcludeList.Add(s);
        }
    }

    /// <summary>
    /// The order of checks matters. With no list yet the answer is false even for group 1000,
    /// because the null check runs first. Once a list exists, group 1000 is always reported, and
    /// any other group only when it appears in the list.
    /// </summary>
    public bool HasCheckSpotGroupIndex(int GroupIndex) {
        if(SpotBilling_ExcludeList == null) {
            return false;
        }

        if(GroupIndex == 1000) { // 1000(개발자 상점)은 예외
            return true;
        }

        foreach(SpotBillingInfo s in SpotBilling_ExcludeList) {
            if(GroupIndex == s.m_GroupIndex) {
                return true;
            }
        }

        return false;
    }

    public List<SpotBillingInfo> GetSpotBillingExcludeList() {
        if(SpotBilling_ExcludeList == null) {
            SpotBilling_ExcludeList = new List<SpotBillingInfo>();
        }	

        return SpotBilling_ExcludeList;
    }

    /// <summary>
    /// Adds a group only once. If the group is already present, the new entry is dropped and the
    /// existing entry keeps its cooldown.
    /// </summary>
    public void AddSpotBillingExcludeList(int GroupIndex) {

        SpotBillingInfo s = new SpotBillingInfo();
        s.m_GroupIndex = GroupIndex;

        if(SpotBilling_ExcludeList == null) {
            SpotBilling_ExcludeList = new List<SpotBillingInfo>();
        }

        foreach(SpotBillingInfo i in SpotBilling_ExcludeList) {
            if(i.m_GroupIndex == GroupIndex) { 
                return; 
            }
        }

        SpotBilling_ExcludeList.Add(s);

    }


    /// <summary>
    /// Finds the billing row whose index matches and excludes that row's group. Only the first
    /// matching row counts, no duplicate check is made, and nothing is added when SpotBillingTable
    /// is null or has no match.
    /// </summary>
    public void AddSpotBillingExcludeListToBillingIndex(int BillingIndex) {

        if(SpotBilling_ExcludeList == null) {
            SpotBilling_ExcludeList = new List<SpotBillingInfo>();
        }

        if(DRGameMgr.instance.SpotBillingTable == null) {return;}

        foreach( DRSpotBillingData data in DRGameMgr.instance.SpotBillingTable.Values ) {
            if(data.index == BillingIndex) {
                SpotBillingInfo s = new SpotBillingInfo();
                s.m_GroupIndex = data.group_index;
                SpotBilling_ExcludeList.Add(s);
                break;
            }
        }
    }


    bool isFirstBuy = false;
    public void SetisFirstBuy(bool isBuy) {
        isFirstBuy = isBuy;
    }

    public bool GetisfirstBuy() {
        return isFirstBuy;
    }

    // ZENRILIA_App 설정 정보.
    public class ZENRILIAAppFriendInfo {
        public Common.Packet.CS_MEMBER_FRIENDS_INFO memberInfo;
        public string kakaoNickname;
        public string kakaoUserUrl;
    }

    public Dictionary<string, ZENRILIAAppFriendInfo> map_ZENRILIAAppFriendInfo;

    // ZENRILIA_APP
    void SetPlatformAppFriendInfo(Common.Packet.CS_MEMBER_FRIENDS_INFO[] infos) {
        // This method is private and called only from SetFriendsListInfo, which has already
        // rejected a null array. It always empties the map but refills it only in macOS and
        // Windows players and editors, so on other platforms the map stays empty after each
        // friend-list update. Each entry uses the friend's service number as both its key and its
        // nickname, and Dictionary.Add throws if two friends share a service number.
        if(map_ZENRILIAAppFriendInfo == null) {
            map_ZENRILIAAppFriendInfo = new Dictionary<string, ZENRILIAAppFriendInfo>();
        }

        map_ZENRILIAAppFriendInfo.Clear();

        if(Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor) {
            for(int i=0;i<infos.Length;i++) {

                ZENRILIAAppFriendInfo info = new ZENRILIAAppFriendInfo();

                info.memberInfo = infos[i];
                info.kakaoNickname = infos[i].m_ServiceNo;
                info.kakaoUserUrl = "ddd";

                map_ZENRILIAAppFriendInfo.Add(infos[i].m_ServiceNo, info);
            }
        }
    }


    public Dictionary<string, ZENRILIAAppFriendInfo> GetPlatformFriendInfoList() {
        return map_ZENRILIAAppFriendInfo;
    }

    /// <summary>
    /// Indexes the map directly, so an unknown service number throws KeyNotFoundException.
    /// GetUserPhotoUrl and GetUserNickname return an empty string instead.
    /// </summary>
    public ZENRILIAAppFriendInfo GetPlatformFreindInfo(string i_serviceNo) {
        return map_ZENRILIAAppFriendInfo[i_serviceNo];
    }

    public string GetUserPhotoUrl(string i_serviceNo) {
        if(map_ZENRILIAAppFriendInfo == null) {
            return string.Empty;
        }

        if(map_ZENRILIAAppFriendInfo.ContainsKey(i_serviceNo)) {
            return map_ZENRILIAAppFriendInfo[i_serviceNo].kakaoUserUrl;
        }

        return string.Empty;
    }

    /// <summary>
    /// Returns 0 when the map has not been created or the id is not in it.
    /// </summary>
    public long GetUserSeverNo(string kakaoId) {
        if(map_ZENRILIAAppFriendInfo == null) {
            return 0;
        }

        if(map_ZENRILIAAppFriendInfo.ContainsKey(kakaoId)) {
            return map_ZENRILIAAppFriendInfo[kakaoId].memberInfo.m_UserNo;
        }

        return 0;
    }

    /// <summary>
    /// Looks up the friend's service number from the user number through mapFriendsInfo, then reads
    /// the URL from the app map. GetFriendsInfo is called up to three times along the way.
    /// </summary>
    public string GetUserPhotoUrl(long i_UserNo) {
        if(GetFriendsInfo(i_UserNo) != null && map_ZENRILIAAppFriendInfo.ContainsKey(GetFriendsInfo(i_UserNo).m_ServiceNo)) {
            return map_ZENRILIAAppFriendInfo[GetFriendsInfo(i_UserNo).m_ServiceNo].kakaoUserUrl;
        }

        return string.Empty;
    }


    /// <summary>
    /// Unlike GetUserPhotoUrl(string), this overload has no null guard on the map, so it needs
    /// SetFriendsListInfo to have run first.
    /// </summary>
    public string GetUserNickname(string i_serviceNo) {
        if(map_ZENRILIAAppFriendInfo.ContainsKey(i_serviceNo)) {
            return map_ZENRILIAAppFriendInfo[i_serviceNo].kakaoNickname;
        }
        return string.Empty;
    }

    public string GetUserNickname(long i_UserNo) {
        if(GetFriendsInfo(i_UserNo) != null &&  map_ZENRILIAAppFriendInfo.ContainsKey(GetFriendsInfo(i_UserNo).m_ServiceNo)) {
            return map_ZENRILIAAppFriendInfo[GetFriendsInfo(i_UserNo).m_ServiceNo].kakaoNickname;
        }
        return string.Empty;
    }

    Dictionary<long, System.DateTime> mapLastSendTicket;

    /// <summary>
    /// Rebuilds the cooldown map from scratch, and a null array leaves it empty. Because it removes
    /// before adding, the last row wins when a friend appears twice.
    /// </summary>
    public void SetLastSendTicketList(Common.Packet.CS_SEND_HELMET_COOLTIME_INFO[] i_info) {

        if(mapLastSendTicket == null) {
            mapLastSendTicket = new Dictionary<long, System.DateTime>();
        }

        mapLastSendTicket.Clear();

        if(i_info != null) {
            for(int i=0;i<i_info.Length;i++) {
                if(mapLastSendTicket.ContainsKey(i_info[i].m_FriendUserNo)) {
                    mapLastSendTicket.Remove(i_info[i].m_FriendUserNo);
                }

                mapLastSendTicket.Add(i_info[i].m_FriendUserNo, i_info[i].m_LastSendTime);
            }
        }
    }

    public Dictionary<long, System.DateTime> GetLastSendTicketList() {
        return mapLastSendTicket;
    }

    /// <summary>
    /// The map must already exist from SetLastSendTicketList. A single row replaces any earlier
    /// time stored for that friend.
    /// </summary>
    public void SetLastSendTicket(Common.Packet.CS_SEND_HELMET_COOLTIME_INFO i_info) {
        if(i_info == null) {
            return;
        }
        if(mapLastSendTicket.ContainsKey(i_info.m_FriendUserNo)) {
            mapLastSendTicket.Remove(i_info.m_FriendUserNo);
        }

        mapLastSendTicket.Add(i_info.m_FriendUserNo, i_info.m_LastSendTime);
    }

    /// <summary>
    /// A friend with no record gets a time ten days in the past, so any cooldown under ten days
    /// counts as already over.
    /// </summary>
    public System.DateTime GetLastSendTicket(long i_userNo) {
        if(mapLastSendTicket.ContainsKey(i_userNo)) {
            return mapLastSendTicket[i_userNo];
        }

        return System.DateTime.Now.AddDays(-10);
    }


    Common.Packet.CS_MEMBER_FRIENDS_INFO[] friendsListInfo;
    Dictionary<string, Common.Packet.CS_MEMBER_FRIENDS_INFO> mapPlatformFriendsInfo;
    Dictionary<long, Common.Packet.CS_MEMBER_FRIENDS_INFO> mapFriendsInfo;

    /// <summary>
    /// Rebuilds both lookups, by service number and by user number, from the array, keeps the array
    /// for GetFriendsListInfo, and then refreshes the app friend map. A null array is ignored and
    /// the previous data stays. When two rows share a key, the later row wins in that map.
    /// </summary>
    public void SetFriendsListInfo(Common.Packet.CS_MEMBER_FRIENDS_INFO[] i_info) {
        if(i_info == null) {
            return;
        }

        if(mapPlatformFriendsInfo == null) {
            mapPlatformFriendsInfo = new Dictionary<string, CS_MEMBER_FRIENDS_INFO>();
        }

        mapPlatformFriendsInfo.Clear();

        if(mapFriendsInfo == null) {
            mapFriendsInfo = new Dictionary<long, CS_MEMBER_FRIENDS_INFO>();
        }

        mapFriendsInfo.Clear();

        string serviceNo = string.Empty;
        long userNo = 0;

        for(int i=0;i<i_info.Length;i++) {
            serviceNo = i_info[i].m_ServiceNo;

            if(mapPlatformFriendsInfo.ContainsKey(serviceNo)) {
                mapPlatformFriendsInfo.Remove(serviceNo);
            }

            mapPlatformFriendsInfo.Add(serviceNo, i_info[i]);

            userNo = i_info[i].m_UserNo;

            if(mapFriendsInfo.ContainsKey(userNo)) {
                mapFriendsInfo.Remove(userNo);
            }

            mapFriendsInfo.Add(userNo, i_info[i]);
        }

        friendsListInfo = i_info;

        SetPlatformAppFriendInfo(i_info);
    }

    public Common.Packet.CS_MEMBER_FRIENDS_INFO[] GetFriendsListInfo() {
        return friendsListInfo;
    }

    /// <summary>
    /// Returns null when no list has been set or the service number is not known.
    /// </summary>
    public Common.Packet.CS_MEMBER_FRIENDS_INFO GetFriendsInfo(string i_ServiceNo) {
        if(mapPlatformFriendsInfo == null) {
            return null;
        }

        if(mapPlatformFriendsInfo.ContainsKey(i_ServiceNo)) {
            return mapPlatformFriendsInfo[i_ServiceNo];
        }
        return null;
    }

    public Common.Packet.CS_MEMBER_FRIENDS_INFO GetFriendsInfo(long i_UserNo) {
        if(mapFriendsInfo == null) {
            return null;
        }

        if(mapFriendsInfo.ContainsKey(i_UserNo)) {
            return mapFriendsInfo[i_UserNo];
        }

        return null;
    }

    // 더미 친구 리스트.
    public class FakeFriendInfo {
        /// <summary>
        /// NickName and ImageUrl are filled in later by SetFakeFriendListInfo_Etc or
        /// SetTotalCurRankersInfo. Clear resets only these two strings and leaves Best_Score_info
        /// as it was.
        /// </summary>
        public string NickName = string.Empty;
        public string ImageUrl = string.Empty;

        public Common.Packet.CS_BEST_SCORE_INFO Best_Score_info;

        public int sortValue;

        public FakeFriendInfo() {
            NickName = string.Empty;
            ImageUrl = string.Empty;
        }

        public void Clear() {
            NickName = string.Empty;
            ImageUrl = string.Empty;
        }
    }

    /// <summary>
    /// Turns best-score rows into friend rows so they pass through SetFriendsListInfo. Rows with a
    /// null or empty service number are skipped, which leaves null slots at their index that the
    /// Where filter removes. Each kept row also gets a new FakeFriendInfo in
    /// mapPlatformFakeFriendInfo_Etc, replacing any entry with that service number, while entries
    /// from earlier calls stay.
    /// </summary>
    public void SetFakeFriendListInfo(Common.Packet.CS_BEST_SCORE_INFO[] i_info) {
        if(i_info == null) {
            return;
        }

        CS_MEMBER_FRIENDS_INFO[] infos = new CS_MEMBER_FRIENDS_INFO[i_info.Length];
        CS_MEMBER_FRIENDS_INFO info = null;

        for(int i=0;i<i_info.Length;i++) {
            // 계정이 없는 값은 빠짐.
            if(i_info[i].m_ServiceNo == null || i_info[i].m_ServiceNo == string.Empty) {
                continue;
            }

            info = new CS_MEMBER_FRIENDS_INFO();
            info.m_ServiceNo = i_info[i].m_ServiceNo;
            info.m_UserNo = i_info[i].m_UserNo;
            info.m_DBNo = 0;
            info.m_IsTicketRefuse = 0;

            infos[i] = info;

            if(mapPlatformFakeFriendInfo_Etc == null) {
                mapPlatformFakeFriendInfo_Etc = new Dictionary<string, FakeFriendInfo>();
            }

            FakeFriendInfo fakeFriend = new FakeFriendInfo();
            fakeFriend.Best_Score_info = i_info[i];
            mapPlatformFakeFriendInfo_Etc[i_info[i].m_ServiceNo] = fakeFriend;
        }

        SetFriendsListInfo(infos.Where(x => x != null).ToArray());
    }

    /// <summary>
    /// Collects the service numbers of fake entries that carry a score row. It goes through
    /// GetFakeFrindListInfo, so before any data it returns an empty list instead of failing.
    /// </summary>
    public List<string> GetFakeFriendsIDList() {
        List<string> dictIDList = new List<string>();

        foreach(FakeFriendInfo info in GetFakeFrindListInfo().Values) {
            if(info != null && info.Best_Score_info != null) {
                dictIDList.Add(info.Best_Score_info.m_ServiceNo);
            }
        }

        return dictIDList;
    }


    Dictionary<string, FakeFriendInfo> mapPlatformFakeFriendInfo_Etc;

    public Dictionary<string, FakeFriendInfo> GetFakeFrindListInfo() {
        if(mapPlatformFakeFriendInfo_Etc == null) {
            mapPlatformFakeFriendInfo_Etc = new Dictionary<string, FakeFriendInfo>();
        }
        return mapPlatformFakeFriendInfo_Etc;
    }

    /// <summary>
    /// Replaces the whole map with the caller's dictionary; the reference is stored, so both sides
    /// then share one object.
    /// </summary>
    public void SetFakeFriendListInfo_Etc(Dictionary<string, FakeFriendInfo> dic) {
        mapPlatformFakeFriendInfo_Etc = dic;
    }

    /// <summary>
    /// Updates only ids that are already present. An unknown id is ignored, not added.
    /// </summary>
    public void SetFakeFriendListInfo_Etc(string i_strID, string i_strNick, string i_strImageUrl) {
        if(mapPlatformFakeFriendInfo_Etc == null) {
            mapPlatformFakeFriendInfo_Etc = new Dictionary<string, FakeFriendInfo>();
        }

        if(mapPlatformFakeFriendInfo_Etc.ContainsKey(i_strID)) {
            mapPlatformFakeFriendInfo_Etc[i_strID].NickName = i_strNick;
            mapPlatformFakeFriendInfo_Etc[i_strID].ImageUrl = i_strImageUrl;
        }
    }

    public string GetFakeFriendImage(string i_strID) {
        if(mapPlatformFakeFriendInfo_Etc != null) {
            if(mapPlatformFakeFriendInfo_Etc.ContainsKey(i_strID)) {
                return mapPlatformFakeFriendInfo_Etc[i_strID].ImageUrl;
            }
        }
        return string.Empty;
    }

    public string GetFakeFriendNick(string i_strID) {
        if(mapPlatformFakeFriendInfo_Etc != null) {
            if(mapPlatformFakeFriendInfo_Etc.ContainsKey(i_strID)) {
                return mapPlatformFakeFriendInfo_Etc[i_strID].NickName;
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// A linear search by service number. It reads Best_Score_info on every entry it scans, so
    /// entries must carry a score row.
    /// </summary>
    public long GetFakeFriendUserNo(string userID) {
        if(mapPlatformFakeFriendInfo_Etc == null) {
            return 0;
        }

        foreach(FakeFriendInfo info in mapPlatformFakeFriendInfo_Etc.Values) {
            if(info.Best_Score_info.m_ServiceNo == userID){
                return info.Best_Score_info.m_UserNo;
            }
        }

        return 0;
    }

    // 총 주간 랭커 리스트.
    Dictionary<long, FakeFriendInfo> mapPlatformTotalCurRankerInfo;

    List<string> listTotalCurRanker;

    /// <summary>
    /// Rebuilds the ranker id list and the info map keyed by rank. A null array leaves the id list
    /// empty but keeps the previous info map. Rows with a null service number are skipped, but
    /// empty ones are kept. Dictionary.Add throws if two rows share the same m_i64Rank.
    /// </summary>
    public void SetTotalCurRankers(Common.Packet.CS_BEST_SCORE_INFO[] i_listRanker) {
        if(listTotalCurRanker == null) {
            listTotalCurRanker = new List<string>();
        }

        listTotalCurRanker.Clear();

        if(i_listRanker == null) {
            return;
        }

        if(mapPlatformTotalCurRankerInfo == null) {
            mapPlatformTotalCurRankerInfo = new Dictionary<long, FakeFriendInfo>();
        }

        mapPlatformTotalCurRankerInfo.Clear();

        foreach(CS_BEST_SCORE_INFO info in i_listRanker) {
            if(info.m_ServiceNo == null) {
                continue;
            }
            FakeFriendInfo fakeFriend = new FakeFriendInfo();
            fakeFriend.Best_Score_info = info;

            listTotalCurRanker.Add(info.m_ServiceNo);
            mapPlatformTotalCurRankerInfo.Add(info.m_i64Rank, fakeFriend);
        }
    }

    /// <summary>
    /// The previous list is cleared in place before the field switches to the caller's list, so
    /// anyone still holding the old list sees it empty. The new list is shared with the caller, not
    /// copied.
    /// </summary>
    public void SetTotalCurRankers(List<string> i_listRanker) {
        if(listTotalCurRanker == null ) {
            listTotalCurRanker = new List<string>();
        }

        listTotalCurRanker.Clear();
        listTotalCurRanker = i_listRanker;
    }

    public List<string> GetTotalCurRankers() {
        return listTotalCurRanker;
    }

    public void ClearTotalCurRankersInfo() {
        if(mapPlatformTotalCurRankerInfo == null) {
            mapPlatformTotalCurRankerInfo = new Dictionary<long, FakeFriendInfo>();
        }

        mapPlatformTotalCurRankerInfo.Clear();
    }


    /// <summary>
    /// When the map does not exist yet, it is only created and nothing is stored. Otherwise the
    /// first ranker whose service number matches gets the nickname and image.
    /// </summary>
    public void SetTotalCurRankersInfo(string i_strID, string i_strNick, string i_strImageUrl) {

        if(mapPlatformTotalCurRankerInfo == null) {
            mapPlatformTotalCurRankerInfo = new Dictionary<long, FakeFriendInfo>();
        } else {

            foreach(FakeFriendInfo info in mapPlatformTotalCurRankerInfo.Values) {
                if(info.Best_Score_info.m_ServiceNo == i_strID) {
                    info.NickName = i_strNick;
                    info.ImageUrl = i_strImageUrl;
                    break;
                }
            }

            return;
        }
    }

    public Dictionary<long, FakeFriendInfo> GetTotalCurRankersInfo() {
        if(mapPlatformTotalCurRankerInfo == null) {
            mapPlatformTotalCurRankerInfo = new Dictionary<long, FakeFriendInfo>();
        }

        return mapPlatformTotalCurRankerInfo;
    }

    /// <summary>
    /// A linear scan over the rankers that returns an empty string when nothing matches;
    /// GetTotalCurRankerNick works the same way.
    /// </summary>
    public string GetTotalCurRankerImage(string i_strID) {
        if(mapPlatformTotalCurRankerInfo == null) {
            return string.Empty;

        }

        foreach(FakeFriendInfo info in mapPlatformTotalCurRankerInfo.Values) {
            if(info.Best_Score_info.m_ServiceNo == i_strID) {
                return info.ImageUrl;
            }
        }

        return string.Empty;
    }

    public string GetTotalCurRankerNick(string i_strID) {

        if(mapPlatformTotalCurRankerInfo == null) {
            return string.Empty;
        }

        foreach(FakeFriendInfo info in mapPlatformTotalCurRankerInfo.Values) {
            if(info.Best_Score_info.m_ServiceNo == i_strID) {
                return info.NickName;
            }
        }

        return string.Empty;
    }


    Common.Packet.CS_TODAY_INVITE_INFO todayInviteInfo;

    public void SetTodayInviteInfo(Common.Packet.CS_TODAY_INVITE_INFO i_info) {
        if(i_info == null) {
            return;
        }

        todayInviteInfo = i_info;
    }

    /// <summary>
    /// Never returns null. It creates a zeroed record on first read if SetTodayInviteInfo has not
    /// supplied one.
    /// </summary>
    public Common.Packet.CS_TODAY_INVITE_INFO GetTodayInviteInfo() {
        if(todayInviteInfo == null) {
            todayInviteInfo = new CS_TODAY_INVITE_INFO();
            todayInviteInfo.m_GiftPoint = 0;
            todayInviteInfo.m_InviteCount = 0;
        }
        return todayInviteInfo;
    }


    public void SetInviteListInfo(Common.Packet.CS_INVITE_INFO[] i_info) {
        if(i_info == null) {
            return;
        }

        inviteInfoList = i_info;
    }

    Common.Packet.CS_INVITE_INFO[] inviteInfoList;

    public Common.Packet.CS_INVITE_INFO[] GetInviteListInfo() {
        return inviteInfoList;
    }

    Common.Packet.CS_BEST_SCORE_INFO[] bestScoreInfoList;
    Dictionary<long, Common.Packet.CS_BEST_SCORE_INFO> map_bestScoreInfo;

    /// <summary>
    /// Keeps the array in server order and also a lookup by user number rebuilt from it, where a
    /// later duplicate replaces an earlier one. SetInplayNextRaking reads the array, so this must
    /// run before it.
    /// </summary>
    public void SetBestScoreInfoList(Common.Packet.CS_BEST_SCORE_INFO[] i_info) {
        if(i_info == null) {
            return;
        }

        if(map_bestScoreInfo == null) {
            map_bestScoreInfo = new Dictionary<long, CS_BEST_SCORE_INFO>();
        }

        map_bestScoreInfo.Clear();

        for(int i=0;i<i_info.Length;i++) {
            if(map_bestScoreInfo.ContainsKey(i_info[i].m_UserNo)) {
                map_bestScoreInfo.Remove(i_info[i].m_UserNo);
            }

            map_bestScoreInfo.Add(i_info[i].m_UserNo, i_info[i]);
        }

        bestScoreInfoList = i_info;
    }

    public Common.Packet.CS_BEST_SCORE_INFO[] GetBestScoreInfoList() {
        return bestScoreInfoList;
    }

    /// <summary>
    /// The map must already exist from SetBestScoreInfoList.
    /// </summary>
    public Common.Packet.CS_BEST_SCORE_INFO GetBestScoreInfo(long i_userNo) {
        if(map_bestScoreInfo.ContainsKey(i_userNo)) {
            return map_bestScoreInfo[i_userNo];
        }

        return null;
    }
    /// <summary>
    /// Page counters start at 1. They change only when SetCurBestPageScoreInfo receives a non-null
    /// array.
    /// </summary>
    int curPage = 1;
    int allPage = 1;
    Common.Packet.CS_BEST_SCORE_INFO[] curBestPageScoreInfoList;
    Dictionary<long, Common.Packet.CS_BEST_SCORE_INFO> map_curBestPageScoreInfo;

    /// <summary>
    /// The lookup map is cleared even when the array is null, but the page numbers and the stored
    /// list then keep their old values. The list is stored in reverse, so rows A, B, C come back
    /// from GetCurBestPageScoreInfoList as C, B, A. Add throws if a user number repeats within one
    /// page.
    /// </summary>
    public void SetCurBestPageScoreInfo(Common.Packet.CS_BEST_SCORE_INFO[] i_info, int i_curPage, int i_allPage) {
        if(map_curBestPageScoreInfo == null) {
            map_curBestPageScoreInfo = new Dictionary<long, CS_BEST_SCORE_INFO>();
        }

        map_curBestPageScoreInfo.Clear();

        if(i_info == null) {
            return;
        }

        curPage = i_curPage;
        allPage = i_allPage;

        CS_BEST_SCORE_INFO[] tempInfoArray = new CS_BEST_SCORE_INFO[i_info.Length];

        int pre_curPage = i_info.Length-1;
        for(int i=0;i<i_info.Length;i++) {
            map_curBestPageScoreInfo.Add(i_info[i].m_UserNo, i_info[i]);
            tempInfoArray[pre_curPage] = i_info[i]; //reverse
            pre_curPage--;
        }

        curBestPageScoreInfoList = tempInfoArray;
    }

    public int GetCurPage() {
        return curPage;
    }

    public int GetAllPage() {
        return allPage;
    }


    public Common.Packet.CS_BEST_SCORE_INFO[] GetCurBestPageScoreInfoList() {
        return curBestPageScoreInfoList;
    }

    public Common.Packet.CS_BEST_SCORE_INFO GetCurBestPageScoreInfo(long i_UserNo) {
        if(map_curBestPageScoreInfo.ContainsKey(i_UserNo)) {
            return map_curBestPageScoreInfo[i_UserNo];
        }

        return null;
    }

    Common.Packet.CS_BEST_SCORE_INFO myScoreInfo;

    public void SetBestMyScoreInfo(Common.Packet.CS_BEST_SCORE_INFO i_info) {
        if(i_info == null) {
            return;
        }
        myScoreInfo = i_info;
    }

    public Common.Packet.CS_BEST_SCORE_INFO GetBestMyScoreInfoList() {
        return myScoreInfo;
    }

    Common.Packet.CS_GAME_EVENT_INFO[] eventInfo;

    /// <summary>
    /// Raises possibleEventGachya when any non-null event has type 3. It is never lowered here,
    /// only by ClearAll, so a later event list with no type 3 keeps an earlier true.
    /// </summary>
    public void SetEventInfo(Common.Packet.CS_GAME_EVENT_INFO[] i_info) {
        if(i_info == null) {
            return;
        }

        for(int i=0;i<i_info.Length;i++) {

            if(i_info[i] == null) { continue; }
            if(i_info[i].m_EventType == 3) {
                possibleEventGachya = true;
            }
        }

        eventInfo = i_info;
    }

    public Common.Packet.CS_GAME_EVENT_INFO[] GetEventInfo() {
        return eventInfo;
    }

    public bool possibleEventGachya = false;

    public bool PossibleEventGachya() {
        return possibleEventGachya;
    }


    Common.Packet.CS_WEEK_BASE_INFO weekwinfo;

    public void SetWeekRankingInfo(Common.Packet.CS_WEEK_BASE_INFO i_info) {
        if(i_info == null) {
            return;
        }

        weekwinfo = i_info;
    }

    public Common.Packet.CS_WEEK_BASE_INFO GetWeekRankingInfo() {
        return weekwinfo;
    }

    bool isGuest = false;
    bool kakaka = false;

    /// <summary>
    /// Counts as agreed only when the Agreement key holds exactly 1. RefreshAgreement writes 0,
    /// which makes the check fail again.
    /// </summary>
    public bool IsAgreement() {
        if(PlayerPrefs.HasKey("Agreement")) {
            if(PlayerPrefs.GetInt("Agreement") == 1) {
                return true;
            }
            else {
                return false;
            }
        }

        return false;
    }

    public void OKAgreement() {
        PlayerPrefs.SetInt("Agreement", 1);
        PlayerPrefs.Save();
    }

    public void RefreshAgreement() {
        PlayerPrefs.SetInt("Agreement", 0);
        PlayerPrefs.Save();
    }

    public void SetGuest(bool i_On = false) {
        isGuest = i_On;
    }

    public bool IsGuest() {
        return isGuest;
    }

    /// <summary>
    /// Saves the kakaka key that GetPlatform checks. ClearAll resets the in-memory kakaka field but
    /// does not touch this key.
    /// </summary>
    public void PlatformLogin() {
        PlayerPrefs.SetInt("kakaka", 1);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Returns the string from DRNetworkMgr.instance.GetMacAddress only after PlatformLogin has
    /// stored the flag as 1. Otherwise it returns an empty string.
    /// </summary>
    public string GetPlatform() {
        if(PlayerPrefs.HasKey("kakaka")) {
            if(PlayerPrefs.GetInt("kakaka") == 1) {
                return DRNetworkMgr.instance.GetMacAddress();
            }
        }

        return string.Empty;
    }

    Common.Packet.PACKET_CG_COMMUNITY_FRIEND_INVITE_EVENT_REWARD_ACK InviteReward;

    public void SetInviteReward(Common.Packet.PACKET_CG_COMMUNITY_FRIEND_INVITE_EVENT_REWARD_ACK i_data) {
        InviteReward = i_data;
    }

    public Common.Packet.PACKET_CG_COMMUNITY_FRIEND_INVITE_EVENT_REWARD_ACK GetInviteReward() {
        return InviteReward;
    }

    string ExcuteUrl = string.Empty;
    public void SetExcuteUrlPlatform(string i_ExcuteUrl) {
        ExcuteUrl = i_ExcuteUrl;
    }

    public string GetExcuteUrl() {
        return ExcuteUrl;
    }

    // 인게임 보상 랭킹을 다음 순위로 올리기 위해 필요한 스코어 정보.
    public class InplayNextRanking {
        public int ranking;
        public int score;
        public string nickName;
        public string url;
    }

    /// <summary>
    /// SetInplayNextRaking pushes the top entry first, so Pop returns the lowest qualifying rank
    /// first.
    /// </summary>
    Stack<InplayNextRanking> stackInplayNextRanking = new Stack<InplayNextRanking>();

    /// <summary>
    /// Requires bestScoreInfoList from SetBestScoreInfoList, and reads the array in order as ranks
    /// 1, 2, 3 and so on. Rank 1 is always pushed. Its name comes from the local platform profile
    /// when that row is the current user, and otherwise from the total-ranker map by m_i64Rank.
    /// </summary>
    public void SetInplayNextRaking() {

        stackInplayNextRanking.Clear();
        int comparescore = 0;
        if(bestScoreInfoList.Length <= 0) {
            DRGameMgr.instance.ShowDebugLog("DRDataStorageMgr... SetInplayNextRanking... bestScoreInfoList... Length 0");
            return;
        }

        InplayNextRanking inplay = new InplayNextRanking();
        Dictionary<long, FakeFriendInfo> dic = DRDataStorageMgr.instance.GetTotalCurRankersInfo();

        // 최상위 플레이어 1
        if(bestScoreInfoList[0] != null) {
            if(bestScoreInfoList[0].m_UserNo == DRDataStorageMgr.instance.UserNo && DRPlatformMgr.instance.GetLocalUserInfo() != null) {
                inplay.nickName = DRPlatformMgr.instance.GetLocalUserInfo().nickName;
                inplay.url = DRPlatformMgr.instance.GetLocalUserInfo().profileImageUrl;
            } else if(dic.ContainsKey(bestScoreInfoList[0].m_i64Rank)) {
                inplay.nickName = dic[bestScoreInfoList[0].m_i64Rank].NickName;
                inplay.url = dic[bestScoreInfoList[0].m_i64Rank].ImageUrl;
            }
        }

        inplay.score = bestScoreInfoList[0].m_Score;
        inplay.ranking = 1;
        stackInplayNextRanking.Push(inplay);

        // 직전 순위와 10000 스코어 넘게 차이 날 때 스택에 push.
        comparescore = bestScoreInfoList[0].m_Score;
        // Walks down the list and pushes a row only when its score trails the last pushed score by
        // more than 10000; that row then becomes the new reference, and a score of zero or less
        // ends the walk. For example, scores 50000, 45000, 38000, 30000, 0 push rank 1 (50000) and
        // rank 3 (38000). 30000 is within 10000 of 38000, and 0 stops the loop.
        for(int i=1;i<bestScoreInfoList.Length;i++) {

            if((comparescore - bestScoreInfoList[i].m_Score) <= 10000) {
                continue;
            }

            if(bestScoreInfoList[i] == null) {
                continue;
            }


            if(bestScoreInfoList[i].m_Score <= 0) {
                break;
            }

            inplay = new InplayNextRanking();

            comparescore = bestScoreInfoList[i].m_Score;
            if(dic.ContainsKey(bestScoreInfoList[i].m_i64Rank)) {
                inplay.nickName = dic[bestScoreInfoList[i].m_i64Rank].NickName;
                inplay.url = dic[bestScoreInfoList[i].m_i64Rank].ImageUrl;
            }

            inplay.score = bestScoreInfoList[i].m_Score;
            inplay.ranking = i + 1;

            stackInplayNextRanking.Push(inplay);
        }
    }

    public Stack<InplayNextRanking> GetInplayNextRanking() {
        return stackInplayNextRanking;
    }

    /// <summary>
    /// Stores the version string exactly as given. GetPatchVersion later compares it against
    /// minVersion.
    /// </summary>
    public void SetPatchVersion(string i_ver) {
        if(PlayerPrefs.HasKey("PatchVersion")) {
            PlayerPrefs.DeleteKey("PatchVersion");
        }

        PlayerPrefs.SetString("PatchVersion", i_ver);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Returns the stored patch version, raising it to minVersion when it is older, and on first
    /// run it stores and returns minVersion. Both versions need at least three numeric parts
    /// separated by dots, or the indexing or int.Parse throws. These writes are not followed by a
    /// Save call.
    /// </summary>
    public string GetPatchVersion() {
        if(PlayerPrefs.HasKey("PatchVersion")) {

            char[] delimiters = { '.' };
            string[] arrayMinVersion = minVersion.Split(delimiters, System.StringSplitOptions.RemoveEmptyEntries);

            int iFirstMin = int.Parse(arrayMinVersion[0]);
            int iSecondMin = int.Parse(arrayMinVersion[1]);
            int iSecondMinLength = arrayMinVersion[1].Length;
            int iThirdMin = int.Parse(arrayMinVersion[2]);
            int iThirdMinLength = arrayMinVersion[2].Length;
            

            string[] arrayLastVersion = PlayerPrefs.GetString("PatchVersion").Split(delimiters, System.StringSplitOptions.RemoveEmptyEntries);

            int iFirstCur = int.Parse(arrayLastVersion[0]);
            int iSecondCur = int.Parse(arrayLastVersion[1]);
            int iSecondCurLength = arrayLastVersion[1].Length;
            int iThirdCur = int.Parse(arrayLastVersion[2]);
            int iThirdCurLength = arrayLastVersion[2].Length;

            // 차이를 구한다.
            int gap = iSecondMinLength - iSecondCurLength;
            // The second and third parts are aligned by digit count before comparing: the shorter
            // one is multiplied by 10 for each missing digit, so the parts compare like decimal
            // fractions. For example, a stored 1.10.2 against 1.1.9 scales the minimum's 1 to 10,
            // so the second parts tie, and 2 < 9 marks the stored version as older.
            if(gap > 0) {
                iSecondCur *= CipherGap(gap);
            } else if(gap < 0) {
                gap = gap * -1;
                iSecondMin *= CipherGap(gap);
            }

            gap = iThirdMinLength - iThirdCurLength;
            if(gap > 0) {
                iThirdCur *= CipherGap(gap);
            } else if(gap < 0) {
                gap = gap * -1;
                iThirdMin *= CipherGap(gap);
            }

            // 버전 세팅.
            bool bChange = false;

            // Compares from the major part down. A lower major part decides on its own, and later
            // parts decide only when every earlier part is equal. For example, 1.2.0 is kept
            // because 2 > 1, while 1.0.5 is reset because 0 < 1.
            if(IsChangeVersion(iFirstCur, iFirstMin)) {
                bChange = true;
            } else if(iFirstCur == iFirstMin && IsChangeVersion(iSecondCur, iSecondMin)) {
                bChange = true;
            } else if(iFirstCur == iFirstMin && iSecondCur == iSecondMin && IsChangeVersion(iThirdCur, iThirdMin)) {
                bChange = true;
            }

            // Versions are only ever raised here. A stored value newer than minVersion comes back
            // unchanged.
            if(bChange) {
                PlayerPrefs.SetString("PatchVersion", minVersion);
            }

            return PlayerPrefs.GetString("PatchVersion");
        } else {
            PlayerPrefs.SetString("PatchVersion", minVersion);
            return PlayerPrefs.GetString("PatchVersion");
        }
    }

    public void SetServiceNo(string i_ServiceNo) {
        if(PlayerPrefs.HasKey("PatchServiceNo")) {
            PlayerPrefs.DeleteKey("PatchServiceNo");
        }
        PlayerPrefs.SetString("PatchServiceNo", i_ServiceNo);
        PlayerPrefs.Save();
    }

    public string GetServiceNo() {
        if(PlayerPrefs.HasKey("PatchServiceNo")) {
            return PlayerPrefs.GetString("PatchServiceNo");
        }

        return string.Empty;
    }

    // 캐릭터 아이템 부품 펫 정보.
    public void SetPetItemsNo(string i_PetItemNo, string i_PetItemLevel) {
        Debug.Log("SetPetItemsNo i_PetItemNo===" + i_PetItemNo);
        Debug.Log("SetPetItemsNo i_PetItemLevel===" + i_PetItemLevel);
        // Shares the Equip prefix with SetEquipNo, so a pet item number and an equipment number
        // with the same text write the same key.
        string appendKey = "Equip" + i_PetItemNo;

        if(PlayerPrefs.HasKey(appendKey)) {
            PlayerPrefs.DeleteKey(appendKey);
        }

        PlayerPrefs.SetString(appendKey, i_PetItemLevel);
        PlayerPrefs.Save();
    }

    public string GetPetItemsNo(string i_PetItemNo) {
        Debug.Log("GetPetItemsNo i_PetItemLevel===" + i_PetItemNo);
        string appendKey = "Equip" + i_PetItemNo;
        if(PlayerPrefs.HasKey(appendKey)) {
            Debug.Log("GetPetItemsNo i_PetItemLevel===" + PlayerPrefs.GetString(appendKey));
            return PlayerPrefs.GetString(appendKey);
        }

        return string.Empty;
    }

    public void SetEquipNo(string i_EquipNo, string i_EquipLevel) {
        string appendKey = "Equip" + i_EquipNo;
        Debug.Log("SetEquipNo i_EquipNo===" + i_EquipNo);
        Debug.Log("SetEquipNo i_EquipLevel===" + i_EquipLevel);

        if(PlayerPrefs.HasKey(appendKey)) {
            PlayerPrefs.DeleteKey(appendKey);
        }
        PlayerPrefs.SetString(appendKey, i_EquipLevel);
        PlayerPrefs.Save();
    }

    public string GetEquipNo(string i_EquipNo) {
        Debug.Log("i_EquipNo i_EquipNo===" + i_EquipNo);
        string appendKey = "Equip" + i_EquipNo;
        if(PlayerPrefs.HasKey(appendKey)) {
            Debug.Log("GetEquipNo i_EquipLevel===" + PlayerPrefs.GetString(appendKey));
            return PlayerPrefs.GetString(appendKey);

        }

        return string.Empty;
    }

    public void SetAttendanceCountSave(int count) {
        if(PlayerPrefs.HasKey("Dailygift")) {
            PlayerPrefs.DeleteKey("Dailygift");
        }

        PlayerPrefs.SetInt("Dailygift", count);
        PlayerPrefs.Save();
    }
    public int GetAttendanceCountLoad() {
        if(PlayerPrefs.HasKey("Dailygift")) {
            return PlayerPrefs.GetInt("Dailygift", 0);
        }

        return 0;
    }

    public void SetAbleRewardSave(int count) {
        if(PlayerPrefs.HasKey("AbleReward")) {
            PlayerPrefs.DeleteKey("AbleReward");
        }

        PlayerPrefs.SetInt("AbleReward", count);
        PlayerPrefs.Save();
    }
    public int GetAbleRewardLoad() {
        if(PlayerPrefs.HasKey("AbleReward")) {
            return PlayerPrefs.GetInt("AbleReward", 0);
        }

        return 0;
    }

    /// <summary>
    /// A generic int store under a key the caller chooses. GetDateTime returns 0 for a key that was
    /// never set.
    /// </summary>
    public void SetDateTime(string DateName, int DateVale) {
        if(PlayerPrefs.HasKey(DateName)) {
            PlayerPrefs.DeleteKey(DateName);
        }

        PlayerPrefs.SetInt(DateName, DateVale);
        PlayerPrefs.Save();
    }

    public int GetDateTime(string DateName) {
        if(PlayerPrefs.HasKey(DateName)) {
            return PlayerPrefs.GetInt(DateName);
        }

        return 0;
    }

    /// <summary>
    /// Returns true only when the current part is strictly below the minimum. Equal parts return
    /// false, so the caller moves on to the next part.
    /// </summary>
    private bool IsChangeVersion(int i_iCur, int i_iMin) {
        if(i_iCur < i_iMin) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns 10 raised to the gap. For example, a gap of 2 gives 100, and a gap of 0 gives 1. A
    /// gap of 10 or more overflows int.
    /// </summary>
    private int CipherGap(int i_iGap) {
        int iCount = 1;

        for(int i=0;i<i_iGap;i++) {
            iCount *= 10;
        }

        return iCount;
    }

}
