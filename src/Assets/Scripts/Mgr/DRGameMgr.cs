/*
 * Central game manager for both the main menu and play scenes, kept as one shared component
 * reached through the static instance property. Awake registers the instance, loads every data
 * table through DRGameTableMgr and keeps references to the dictionaries it returns. It then
 * branches on the loaded scene name, equips the character, pet and relics from stored equip info
 * or fixed defaults, applies held effects, and sets sound, vibration and the player's starting
 * stats from the ability table. It ends by starting the StateView coroutine, which acts once on
 * the static State value and then resets it. OnDestroy calls Clear and drops the instance, so the
 * next access finds or builds a new manager. CalculateDeclOxygen turns the current depth in meters
 * into an oxygen loss value with a floor and a minimum.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Rotorz.Tile;
using System.Xml.Serialization;
using LitJson;

public partial class DRGameMgr : MonoBehaviour
{
    /// <summary>
    /// Static, so the value survives scene loads and is shared by every manager instance.
    /// </summary>
    static public bool isNotice = true;
    /// <summary>
    /// Read once by StateView: 0 opens the store, 1 and 2 open the event screen and a roulette, 3
    /// sets a ticket roulette index and starts a purchase, and any other value does nothing.
    /// Because it is static it can be set before a scene loads and is used by the next manager's
    /// Awake.
    /// </summary>
    static public int State = -1;
    /// <summary>
    /// Backing field for instance. Awake sets it and OnDestroy clears it, so it never points at a
    /// destroyed manager.
    /// </summary>
    static private DRGameMgr s_Instance;

    /// <summary>
    /// Lazy accessor. The first call in a scene with no manager finds none, creates a GameObject
    /// named DRGameMgr and adds the component. Unity runs that component's Awake during
    /// AddComponent, which also assigns s_Instance and loads all tables.
    /// </summary>
    static public DRGameMgr instance
    {
        get
        {
            if (s_Instance == null)
            {
                // The scene scan only runs while no manager is cached, so repeated calls cost
                // nothing once one is found.
                s_Instance = UnityEngine.Object.FindObjectOfType(typeof(DRGameMgr)) as DRGameMgr;
            }

            // Fallback when no manager exists in the scene. The created object carries no
            // inspector references, so its public UI fields stay unset.
            if (s_Instance == null)
            {
                GameObject go = new GameObject("DRGameMgr");
                s_Instance = go.AddComponent(typeof(DRGameMgr)) as DRGameMgr;
            }

            return s_Instance;
        }
    }

    /// <summary>
    /// Set in the inspector. Awake compares it with the loaded scene name to decide whether to load
    /// a random level additively, start play voices and set voices.
    /// </summary>
    public string mainPlaySceneName = string.Empty;

    public GameObject cuttonCallObj;

    DRPlayer  player = null;
    DRPlayer  transformationPlayer = null;
    DRPlayer  functionPlayer = null;
    DRPet  pet = null;

    /// <summary>
    /// The four map lists are emptied and then set to null by Clear, so nothing may use them after
    /// the manager is destroyed.
    /// </summary>
    List<GameObject> mapContainer = new List<GameObject>();
    List<GameObject> mapMineralContainer = new List<GameObject>();
    List<TileSystem> mapContainerRTS = new List<TileSystem>();
    List<TileSystem> mapMineralContainerRTS = new List<TileSystem>();

    bool bDead = false;
    public float MineralLifeTime = 5.0f;
    public float MineralComboTimeGap = 2.0f;
    public float OxygenDecrTime = 1.0f;
    bool bTransformationPlayer = false;
    bool bFunctionPlayer = false;
    int    Meters = 0;
    int     currMapIndex = 0;
    public int IdentifyRelicCost = 500;
    bool bInGameBillingStart = false;

    bool  bEnableTouchpad = true;
    bool  bEnableVibration = true;

    public UILabel   goldLabelObj;

    DRCharacterData equipCharacter = null;
    DRSkillFuncData equipCharacterFunction1 = null;
    DRSkillFuncData equipCharacterFunction2 = null;
    DRSkillFuncData equipCharacterFunction3 = null;
    DRPetData equipPet = null;
    DRSkillFuncData equipPetFunction1 = null;
    DRSkillFuncData equipPetFunction2 = null;
    DRRelicListData equipRelic1 = null;
    DRRelicListData equipRelic2 = null;
    DRRelicListData equipRelic3 = null;

    /// <summary>
    /// Fixed array of eight item slots. Clear sets the whole array to null, not just its entries.
    /// </summary>
    DRItemData[] Items = new DRItemData[8];

    int Score = 0;
    int Golds = 0;
    int DrillStones = 0;
    int Relics = 0;
    int DrillTicket = 0;

    // Skill Func
    float currentNitroTime = 5.0f;
    float incrNitroTime = 0.0f;        // 장착 부터
    float TempIncrNitroTime = 0.0f;    // 장착 후
    float incrItemNitroTime = 0.0f;    // 아이템
    float decrOxygenRatio = 0.0f;
    float DodgeForEnemy = 0.0f;
    float DamageReduce = 0.0f;
    float AddFCallTime = 0.0f;          // 팀 소환시 캐릭터 변신 시간증가
    bool  bUseMagnetFunc = false;
    float MagnetCoolTime = 0.0f;
    float MagnetRadius = 0.0f;
    float MagnetTime = 0.0f;
    float DrillMissileCoolTime = 0.0f;
    float DrillMissileLength = 0.0f;
    float ItemMagnetCoolTime = 0.0f;
    int ItemMagnetRadius = 0;
    float incrMiningSpeed = 0.0f;
    bool bKillMonsterRestoreHp = false;
    float KillMonsterRestoreHpValue = 0.0f;
    float CharacterAutoSkillTime = 0.0f;
    bool CharacterAutoSkillStart = false;
    
    public Transform ui3DModelPos;
    public Transform ui3DPetModelPos;
    public GameObject usingButtonObj;
    public GameObject BGMSound;
    private GameObject ActiveFeverMap;
    private GameObject ActiveFeverMineralMap;
    private TileSystem ActiveFeverMapRTS;
    private TileSystem ActiveFeverMineralMapRTS;
    DRCamera camera;


    // Fever
    float feverStartTime = 0.0f;
    public float FeverLifeTime = 7.0f;

    List<DROxygenPoint> oxygenPointList = null;
    public Transform OxygenChaSprite;
    public Transform OxygenNextSprite;
    public DRRevivalItemBuyUI RevivialitemBuyUI;
    public GameObject RevivalUIObj;
    public GameObject RevivalBtnObj;
    public GameObject RevivalUILabel;
    public GameObject RevivalUIDrillstoneLabel;
    public GameObject RevivalBuyFailUIObj;
    DROxygenPoint   nextOxygenPoint = null;
    int currentOxygenPointIndex = 0;
    float OxygenChaSpriteStartX = 0.0f;
    int   prevOxygenPoint = 0;
    public GameObject OxygenPointObjs;
    float   declOxygen = 0.0f;

    // 장비
    float   declDrillMissileCoolTime = 0.0f;
    float   addSpawnRegenFromRelic = 0.0f;
    float   addFeverMoveSpeed = 0.0f;

    float   addReduceDmgNPC = 0.0f ;

    bool bIncrFeverTimeEnable = false;

    public UISprite   stoneHPBarObj;
    public DRFollowSprite   stoneHPSpriteObj;

    public UISprite stoneHPBar2Obj;
    public DRFollowSprite stoneHPSprite2Obj;

    public UISprite O2HPDecreaseSprite;
    public UISprite O2HPDecreaseSprites;
    public GameObject CooltimeStartObj;
    public GameObject CooltimeEndObj;
    public UISprite CooltimeStartSprite;
    public UISprite CooltimeEndSprite;
    public DRPetCoolTime PetcoolTime;
    public UILabel Lable3;
    public UILabel Lable4;
    public UILabel Lable5;
    
    Camera worldCam;
    Camera guiCam;

    GameObject Play_UI = null;
    GameObject Play_UI_Nitro_Gauge = null;

    string strpalamID = "PALAM_APP_ID";

    // PLAY UPGRADE
    public eResolution CurResolution = eResolution.Error;
    public upgradeKind CurUpgradeKind = upgradeKind.Error;

    int SacrificeCounts = 0;

    bool bEquipStartNitro = false;
    float EquipStartNitroTime = 0.0f;

    bool bEquipPetFuncRegen = false;
    float EquipPetFuncRegenRevivalRate = 0.0f;

    bool bEquipCharFuncRegen = false;
    float EquipCharFuncRegenRevivalRate = 0.0f;

    bool bEquipPetFuncCPR = false;
    float EquipPetFuncCPRRate = 0.0f;

    bool bIsSuperDrill = false;

    float SmashRatio = 0.0f;

    float OxyPointRecoverRatio = 0.0f;

    DRItemData RevivalItemData = null;

    bool IsFeverTime = false;
    bool IsNitro = false;
    bool bPlayingTransformCharacter = false;

    //INGAME DEV
    public bool flag = true ;
    bool bGod = false ;
    bool IsStop = false ;
    bool isDebugGod = false;


    bool isKeyBoard = false;
    //-------------------

    bool bUsedTransformCharacter = false;
    bool bTransformCharacter = false;
    float transformLifeTime = 0.0f;
    float transformOriginLifeTime = 0.0f;

    bool TRFFuncEnable = false ;

    /// <summary>
    /// Table references filled in Awake by casting the object that GetTable returns. A table of
    /// another type would make the cast throw InvalidCastException, and a null table leaves the
    /// field null.
    /// </summary>
    public Dictionary<int, DRTileData> StoneTableData;
    public Dictionary<int, DRCharacterData> characterTableData;
    public Dictionary<int, DRPetData> petTableData;
    public Dictionary<int, DRRelicListData> relicTableData;
    public Dictionary<int, DRCharacterAbilityData> characterAbilityTable;
    public Dictionary<int, DRItemData> itemTableData;
    public Dictionary<int, DRBillingData> billingTableData;
    public Dictionary<int, DRBankData> bankTableData;
    public Dictionary<int, DREventLotteryData> eventLotteryTableData;
    public Dictionary<int, DREventRewardData> eventRewardTableData;
    public Dictionary<int, DRNotiStringData> notiTableData;
    public Dictionary<int, DRInviteData> inviteTableData;
    public Dictionary<int, DREventDepthClientData> ClientEventDepthTable;
    public Dictionary<int, DRSpotBillingData> SpotBillingTable;
    public Dictionary<int, DRDirectSellData> DirectSellTable;
    public Dictionary<int, DRQuestInfoData> QuestAchievementTable;
    public Dictionary<int, DRQuestInfoData> QuestDailyTable;
    public Dictionary<int, DRQuestInfoData> QuestEventTable;
    public Dictionary<int, DRSystemMailData> SystemMailTable;
    public Dictionary<int, DRAttendanceRewardData> AttendanceRewardTable;
    public Dictionary<int, DRSkillFuncData> SkillFuncTable;

    bool bFriendPlay = false ;

    TRFType CurrentTRFType;

    int TRFLoelActiveMineralCount = 0 ;
    float TRFLoelLifeTime = 0.0f ;

    bool TRFHarleyFuncEnable = false ;
    int TRFHarleyActiveMineralCount = 0 ;
    float TRFHarleyLifeTime = 0.0f ;
    float TRFHarleyDynamiteCoolTime = 0.0f ;
   
    //---------------
    bool IsItem = false;

    public UISprite Tile_Sprite;
    public UISprite Icon_Revival_Sprite;

    public bool isBase;
    public bool isFlagPay;
    public bool isTalkingData;

    int itemCount = 0;
    bool OneshotOxygenAlarm = false;
    bool OneshotHpAlarm = false;

    bool isGamePause = false;
    int saveRow = 0;
    int saveColumn = 0;

    public bool IsPlayMainMenuAnimation;

    PayInfo CurState;
    PayDateInfo pdateInfo;
    bool isPay = false;
    JsonData jdallArray;

    /// <summary>
    /// Clear runs before the static reference is dropped. The next read of instance then searches
    /// the scene again or creates a new manager.
    /// </summary>
    void OnDestroy()
    {
        Clear();
        s_Instance = null;
    }

    /// <summary>
    /// Drops references so the destroyed manager keeps none of the tables, UI objects or players
    /// alive. Lists are cleared and then nulled, so any code that runs after Clear must not touch
    /// them.
    /// </summary>
    void Clear()
    {
        player = null;
        transformationPlayer = null;
        functionPlayer = null;
        pet = null;

        if (mapContainer != null) {
            mapContainer.Clear();
            mapContainer = null;
        }

        if (mapMineralContainer != null) {
            mapMineralContainer.Clear();
            mapMineralContainer = null;
        }

        if (mapContainerRTS != null) {
            mapContainerRTS.Clear();
            mapContainerRTS = null;
        }

        if (mapMineralContainerRTS != null) {
            mapMineralContainerRTS.Clear();
            mapMineralContainerRTS = null;
        }
        bEnableTouchpad = true;
        goldLabelObj = null;
        equipCharacter = null;
        equipCharacterFunction1 = null;
        equipCharacterFunction2 = null;
        equipCharacterFunction3 = null;
        equipPet = null;
        equipPetFunction1 = null;
        equipPetFunction2 = null;
        equipRelic1 = null;
        equipRelic2 = null;
        equipRelic3 = null;
        Items = null;
        ui3DModelPos = null;
        ui3DPetModelPos = null;
        usingButtonObj =null;
        BGMSound = null;
        ActiveFeverMap = null;
        ActiveFeverMineralMap = null;
        ActiveFeverMapRTS = null;
        ActiveFeverMineralMapRTS = null;
        camera = null ;
        
        if (oxygenPointList != null) {
            oxygenPointList.Clear();
            oxygenPointList = null;
        }
        
        OxygenChaSprite = null;
        OxygenNextSprite = null;

        RevivalUIObj = null;
        RevivalUILabel = null;
        RevivalUIDrillstoneLabel = null;

        nextOxygenPoint = null;
        OxygenPointObjs = null;
       
        stoneHPBarObj = null ;
        stoneHPSpriteObj = null;
       
        stoneHPBar2Obj = null;
        stoneHPSprite2Obj = null;

        O2HPDecreaseSprite = null ;
        CooltimeStartObj = null ;
        CooltimeEndObj = null ;
        CooltimeStartSprite = null ;
        CooltimeEndSprite = null ;

        worldCam = null ;
        guiCam = null ;

        Play_UI = null ;
        Play_UI_Nitro_Gauge = null ;
 
       RevivalItemData = null ;
       StoneTableData = null ;
       characterTableData= null ;
       petTableData = null ;
       relicTableData= null ;
       characterAbilityTable= null ;
       itemTableData= null ;
       billingTableData= null ;
       bankTableData= null ;
       eventLotteryTableData= null ;
       eventRewardTableData= null ;
       notiTableData= null ;
       inviteTableData =null ;
       QuestAchievementTable =null ;
       QuestDailyTable =null ;
       SpotBillingTable =null ;
       DirectSellTable =null ;
       ClientEventDepthTable =null ;
       SystemMailTable = null;
       SkillFuncTable= null;
    }

    bool bAliving = false;

    /// <summary>
    /// The order of steps matters. The client common table must load before the play-scene check
    /// reads entry 100, every Load call must run before the GetTable casts, and the character, pet
    /// and relic tables must be cached before the equip steps index them.
    /// </summary>
    void Awake() 
    {
        // Registers this object at once, so code reached from Awake that reads instance gets this
        // manager instead of searching for another.
        s_Instance = this;
		
        isBase = true;
        isFlagPay = true;
        isTalkingData = false;

        DRGameTableMgr.instance.LoadClientCommonTable();

		if(Application.loadedLevelName == mainPlaySceneName)
		{
	        // Key 100 must exist in the client common table; a missing key throws
	        // KeyNotFoundException and stops the rest of Awake.
	        Dictionary<int, DRClientCommonData> ClientCommonTable = (Dictionary<int, DRClientCommonData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.ClientCommonTable);
	
	        // Seeds Unity's random generator from the clock ticks cut down to an int, so each run
	        // can pick a different level.
	        UnityEngine.Random.seed = (int) DateTime.Now.Ticks;		
	        // The int overload of Random.Range excludes its upper bound. With levelshufflecount 4,
	        // mapIndex is 0 to 3, and a result of 2 loads "level_2_0".
	        int mapIndex = UnityEngine.Random.Range(0, ClientCommonTable[100].levelshufflecount);
	        string levelName = string.Format( "level_{0}_0", mapIndex);
	        // Additive loading keeps the current scene and adds the level's objects to it.
	        Application.LoadLevelAdditive(levelName);
		}

        if(DRDataStorageMgr.instance.IsLogin() &&
           Application.loadedLevelName != "tutorial" &&
           DRDataStorageMgr.instance.IsPlayTutorial() &&
           !DRDataStorageMgr.instance.experienceData.isExperiencePlay())
        {
        }

        // Turns off the GUI layout pass for this component's OnGUI.
        base.useGUILayout = false;
        
        bEquipStartNitro = false;
        EquipStartNitroTime = 0.0f;

        bEquipPetFuncRegen = false;
        EquipPetFuncRegenRevivalRate = 0.0f;

        bEquipCharFuncRegen = false;
        EquipCharFuncRegenRevivalRate = 0.0f;

        bEquipPetFuncCPR = false;
        EquipPetFuncCPRRate = 0.0f;

        IsItem = false;

        // Every Awake starts with a new, empty oxygen point list.
        oxygenPointList = new List<DROxygenPoint>();
        
        // Load Table
        DRGameTableMgr.instance.LoadSpeedUpTable();
        DRGameTableMgr.instance.LoadNotiStringTable();
        DRGameTableMgr.instance.LoadItemTable();
        DRGameTableMgr.instance.LoadCharacterFunctionTable();
        DRGameTableMgr.instance.LoadCharacterTable();
        DRGameTableMgr.instance.LoadPetTable();
        DRGameTableMgr.instance.LoadPetFuncTable();
        DRGameTableMgr.instance.LoadRandomBoxTable();
        DRGameTableMgr.instance.LoadStoneTable();
        DRGameTableMgr.instance.LoadMineralTable();
        DRGameTableMgr.instance.LoadRelicRatioTable1();
        DRGameTableMgr.instance.LoadRelicRatioTable2();
        DRGameTableMgr.instance.LoadRelicListTable();
        DRGameTableMgr.instance.LoadRelicFunctionTable();
        DRGameTableMgr.instance.LoadPetRandomPickTable();
        DRGameTableMgr.instance.LoadSoundVoiceTable();
        DRGameTableMgr.instance.LoadUnlockTable();
        DRGameTableMgr.instance.LoadRelicSlotTable();
        DRGameTableMgr.instance.LoadCharacterAbilityTable();
        DRGameTableMgr.instance.LoadGiftLotteryTable();
        DRGameTableMgr.instance.LoadExpTable();
        DRGameTableMgr.instance.LoadBillingTable();
        DRGameTableMgr.instance.LoadBankTable();
        DRGameTableMgr.instance.LoadEvnetLotteryTable();
        DRGameTableMgr.instance.LoadEventRewardTable();
        DRGameTableMgr.instance.LoadCommonScriptTable();
        DRGameTableMgr.instance.LoadInviteTable();
        DRGameTableMgr.instance.LoadClientEventDepthDataTable();
        DRGameTableMgr.instance.LoadSpotBillingDataTable();
        DRGameTableMgr.instance.LoadDirectSellTable();
        DRGameTableMgr.instance.LoadQuestAchievementTable();
        DRGameTableMgr.instance.LoadQuestDailyTable();
        DRGameTableMgr.instance.LoadQuestEventTable();
        DRGameTableMgr.instance.LoadSystemMailTable();
        DRGameTableMgr.instance.LoadAttendanceRewardTable();
        DRGameTableMgr.instance.LoadSkillFuncTable();

        StoneTableData = (Dictionary<int, DRTileData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.StoneAreaTable);
        characterTableData = (Dictionary<int, DRCharacterData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.CharacterTable);
        petTableData = (Dictionary<int, DRPetData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.PetTable);
        relicTableData = (Dictionary<int, DRRelicListData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.RelicListTable);
        bankTableData = (Dictionary<int, DRBankData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.Bank);
        billingTableData = (Dictionary<int, DRBillingData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.Billing);
        eventLotteryTableData = (Dictionary<int, DREventLotteryData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.EventLotteryTable);
        eventRewardTableData = (Dictionary<int, DREventRewardData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.EventRewardTable);
        notiTableData = (Dictionary<int, DRNotiStringData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.NotiStringTable);
        inviteTableData = (Dictionary<int, DRInviteData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.Invite);
        ClientEventDepthTable = (Dictionary<int, DREventDepthClientData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.ClientEventDepthTable);
        SpotBillingTable = (Dictionary<int, DRSpotBillingData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.SpotBillingTable);
        DirectSellTable = (Dictionary<int, DRDirectSellData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.DirectSellTable);

        QuestAchievementTable = (Dictionary<int, DRQuestInfoData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.QuestAchievementTable);
        QuestDailyTable = (Dictionary<int, DRQuestInfoData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.QuestDailyTable);
        QuestEventTable = (Dictionary<int, DRQuestInfoData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.QuestEventTable);
        SystemMailTable = (Dictionary<int, DRSystemMailData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.SystemMailTable);
        AttendanceRewardTable = (Dictionary<int, DRAttendanceRewardData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.AttendanceRewardTable);
        SkillFuncTable = (Dictionary<int, DRSkillFuncData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.SkillFuncTable);

        //16:10, 5:3
        int resolution = (int)((float)Screen.width / (float)Screen.height * 10.0f + 0.1f);

        switch (resolution)
        {
            case 12: CurResolution = eResolution.R5_4; break;
            case 13: CurResolution = eResolution.R4_3; break;
            case 15: CurResolution = eResolution.R3_2; break;
            case 16: CurResolution = eResolution.R16_10; break;
            case 17: CurResolution = eResolution.R16_9; break;
        }

        // GameObject.Find returns only active objects. When Play_UI is absent the nitro gauge
        // stays null; when it is present, each FindChild in the chain must succeed or the access
        // throws.
        Play_UI = GameObject.Find("Play_UI");

        if (Play_UI != null)
            Play_UI_Nitro_Gauge = (GameObject)Play_UI.transform.FindChild("Camera").FindChild("Gauge").FindChild("Nitro_Gauge").gameObject;

        // Main menu branch, using the scene name as spelled. It sets up the menu UI state, copies
        // the stored drill stones, gold and relic points into this manager, and sends the drill
        // ticket fill request.
        if(Application.loadedLevelName == "Main_Secne")
        {
            // Reloads the ability table here. The ability table reference is taken only after this
            // branch, so it holds what GetTable returns after the reload.
            DRGameTableMgr.instance.LoadCharacterAbilityTable();

            DRMainUIStateMgr.instance.BLD_Store.GetComponent<DRClickShop>().InitClickShop();
            DRMainUIStateMgr.instance.InitMainUIStateMgr();
            DRMainUIStateMgr.instance.CurUIState = DRMainUIStateMgr.UIState.Main;
            DRMainVoiceMgr.instance.InitMainMenuVoice();            

            DrillStones = DRDataStorageMgr.instance.GetMemberInfo().m_iDrillStone;
            Golds = DRDataStorageMgr.instance.GetMemberInfo().m_iGOLD;
            Relics = DRDataStorageMgr.instance.GetMemberInfo().m_iRelicPoint;

            DRNetworkMgr.instance.SEND_PACKET_CG_GAME_FILL_DRILLTICKET_SYN();

            DRDataStorageMgr.instance.SetBoosterEffectItem(DRDataStorageMgr.instance.GetMemberInfo().m_iBooster_Effect);
        }
        else if(Application.loadedLevelName == mainPlaySceneName ||
                Application.loadedLevelName == "tutorial") 
        {
            // Play and tutorial scenes start play voices and set the gold count to zero.
            DRPlayVoiceMgr.instance.InitPlayVoice();

            // 게임 시작시 골드량 초기화
            SetGolds(0);
        }

        // Fetched after the scene branch, so these two references reflect any reload done in the
        // main menu path.
        characterAbilityTable = (Dictionary<int, DRCharacterAbilityData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.CharacterAbilityTable);
        itemTableData = (Dictionary<int, DRItemData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.ItemTable);
                
        // Equip Default Character
        if (equipCharacter == null)
        {
            // The field is null on a fresh Awake, so this block runs. The empty placeholder stays
            // equipped when no equip info is stored or the experience character is not in the
            // table.
            equipCharacter = new DRCharacterData();

            // Logged-in play outside the tutorial and title scenes uses the saved character index.
            // Unlike the experience branch there is no ContainsKey check, so an index missing from
            // the table throws.
            if (!DRDataStorageMgr.instance.IsGuest() && 
                Application.loadedLevelName != "tutorial" && 
                Application.loadedLevelName != "title")
            {
                // 장착 리스트 체크
                if (DRDataStorageMgr.instance.GetEquipItemInfo() != null)
                    EquipCharacter(characterTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iCharIndex]);
            }
            else
            {
                if (DRDataStorageMgr.instance.experienceData.isExperiencePlay())
                {
                    // 체험판 캐릭터 장착
                    if(characterTableData.ContainsKey(
                            DRDataStorageMgr.instance.experienceData.GetCurrentExpPlayChar()))
                    {
                        EquipCharacter(characterTableData[DRDataStorageMgr.instance.experienceData.GetCurrentExpPlayChar()]);
                    }
                }
                else
                {
                    if (Application.loadedLevelName == "tutorial")
                    {
                        // Fixed table keys for the tutorial and guest defaults. They must exist in
                        // the character table or the indexer throws.
                        EquipCharacter(characterTableData[13301]);
                    }
                    else
                    {
                        // 게스트는 기본캐릭터
                        EquipCharacter(characterTableData[10001]);
                    }
                }
            }
        }

        // Equip Default Pet
        if (equipPet == null)
        {
            // Same flow as the character: a placeholder first, then the saved, experience,
            // tutorial or guest pet.
            equipPet = new DRPetData();

            if (!DRDataStorageMgr.instance.IsGuest() && 
                Application.loadedLevelName != "tutorial" && 
                Application.loadedLevelName != "title")
            {
                // 장착 리스트 체크
                if (DRDataStorageMgr.instance.GetEquipItemInfo() != null)
                    EquipPet(petTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iPetIndex]);
            }
            else
            {
                if (DRDataStorageMgr.instance.experienceData.isExperiencePlay())
                {
                    // 체험판 펫.
                    if (petTableData.ContainsKey(DRDataStorageMgr.instance.experienceData.GetPet()))
                        EquipPet(petTableData[DRDataStorageMgr.instance.experienceData.GetPet()]);
                }
                else
                {
                    if (Application.loadedLevelName == "tutorial")
                    {
                        // Fixed pet keys for the tutorial and guest defaults. They must exist in
                        // the pet table.
                        EquipPet(petTableData[23699]);
                    }
                    else
                    {
                        // 게스트는 기본펫
                        EquipPet(petTableData[21014]);
                    }
                }
            }
        }


        //게임내 기본으로 장착되는유물 떄문에 스타팅유물 장착 문제발생만약상황에게스트가 아닐때기타 등등 오류 로 해제 0 슬롯 장비 해제해준다.
        if (equipRelic1 == null) {
            // Each relic slot starts as a cleared placeholder. Stored relic indexes are checked
            // with ContainsKey, so an unknown index leaves the slot empty. Guests and the tutorial
            // and title scenes keep all three slots empty.
            equipRelic1 = new DRRelicListData();
            equipRelic1.Clear();

            if (!DRDataStorageMgr.instance.IsGuest() &&
                Application.loadedLevelName != "tutorial" &&
                Application.loadedLevelName != "title")
            {
                // 장착 리스트 체크
                if(DRDataStorageMgr.instance.GetEquipItemInfo() != null && relicTableData.ContainsKey(DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex1))
                    EquipRelic(1, relicTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex1]);
            }
            
        }

        if (equipRelic2 == null)
        {
            // Slot 2 uses the same checks as slot 1, with the second stored index.
            equipRelic2 = new DRRelicListData();
            equipRelic2.Clear();

            if (!DRDataStorageMgr.instance.IsGuest() &&
                Application.loadedLevelName != "tutorial" &&
                Application.loadedLevelName != "title")
            {
                // 장착 리스트 체크
                if(DRDataStorageMgr.instance.GetEquipItemInfo() != null && relicTableData.ContainsKey(DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex2))
                    EquipRelic(2, relicTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex2]);
            }
        }

        if (equipRelic3 == null)
        {
            // Slot 3 uses the same checks, with the third stored index.
            equipRelic3 = new DRRelicListData();
            equipRelic3.Clear();

            if (!DRDataStorageMgr.instance.IsGuest() &&
                Application.loadedLevelName != "tutorial" &&
                Application.loadedLevelName != "title")
            {
                // 장착 리스트 체크
                if (DRDataStorageMgr.instance.GetEquipItemInfo() != null && relicTableData.ContainsKey(DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex3))
                    EquipRelic(3, relicTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex3]);
            }
        }

        //HeldEffect Rune Skill Func Set
        DRDataStorageMgr.instance.heldEffectData.SetEffectList();
        // SetEffectList runs first so this loop reads the current list. Each held effect goes
        // through ApplySkillFunc with its own ratio, tagged as a held effect.
        foreach (HeldEffect effect in DRDataStorageMgr.instance.heldEffectData.GetCurrentInGameHeldEffectList()) {
            ApplySkillFunc(effect.tableData, CurrentSkillType.heldEffect, effect.HeldEffectRatio);
        }
        

        // Logged on each Awake, before the sound settings are applied.
        Debug.Log( "BGM_State()   007==" ) ;

        // BGM
        if (DRDataStorageMgr.instance.BGM_State())
            TurnBGMSound(true);
        else
            TurnBGMSound(false);

        // SFX
        if (DRDataStorageMgr.instance.SFX_State())
            TurnSFXSound(true);
        else
            TurnSFXSound(false);

        // Vibration
        if (DRDataStorageMgr.instance.VIB_State() == true)
            SetEnableVibration(true);
        else
            SetEnableVibration(false);
        
        // 로비,게임 체험 체크
        if (GetPlayer()) {
            // Guests and the tutorial use the level-1 rows: max HP is row 1001's value added to
            // the current max, oxygen uses row 2001, and drill power is set directly from row
            // 5001. HP and oxygen are then filled to their new maximums.
            if (DRDataStorageMgr.instance.IsGuest() || Application.loadedLevelName == "tutorial")
            {
                // 초기값 최대체력
                GetPlayer().SetMaxHP(characterAbilityTable[1001].func_value + GetPlayer().GetMaxHP());
                GetPlayer().SetHP(GetPlayer().GetMaxHP());

                // 초기 산소값
                GetPlayer().SetMaxOxygen(characterAbilityTable[2001].func_value + GetPlayer().GetMaxOxygen());
                GetPlayer().SetOxygen(GetPlayer().GetMaxOxygen());

                // 초기 채굴력
                GetPlayer().SetDrillPower(characterAbilityTable[5001].func_value);
            }
            else
            {
                // The item sprite is shown only when isBase is false. Awake sets isBase to true at
                // its start.
                if (!isBase)
                {
                    DRFeverMgr.instance.Item_Sprite.SetActive(true);
                }
                else
                {
                    DRFeverMgr.instance.Item_Sprite.SetActive(false);
                }

                // 초기값 최대체력
                GetPlayer().SetMaxHP(characterAbilityTable[1000 + DRDataStorageMgr.instance.GetMemberInfo().m_iHPLevel].func_value + GetPlayer().GetMaxHP());
                GetPlayer().SetHP(GetPlayer().GetMaxHP());

                // 초기 산소값
                GetPlayer().SetMaxOxygen(characterAbilityTable[2000 + DRDataStorageMgr.instance.GetMemberInfo().m_iOxyLevel].func_value + GetPlayer().GetMaxOxygen());
                GetPlayer().SetOxygen(GetPlayer().GetMaxOxygen());

                // 초기 채굴력
                GetPlayer().SetDrillPower(characterAbilityTable[5000 + DRDataStorageMgr.instance.GetMemberInfo().m_iDrillLevel].func_value);
            }
        }
        
        // Items are equipped only for logged-in players outside the tutorial.
        if (DRDataStorageMgr.instance.IsGuest() == false && Application.loadedLevelName != "tutorial")
        {            
            //Item
            EquipItems();
        }

        if (Application.loadedLevelName == mainPlaySceneName)
        {
            // Falls back to pet index 0 when no pet is equipped, so SetVoice always gets a value.
            int equippetindex = 0;
            if (equipPet != null)
            {
                equippetindex = equipPet.index;
            }

            DRPlayVoiceMgr.instance.SetVoice(equipCharacter.Index, 
                                             equippetindex, 
                                             DRDataStorageMgr.instance.GetFriendCharacterIndex());
        }

        // Started by name, so the string must match the coroutine's method name exactly.
        StartCoroutine("StateView");   // 구매 팝업 시스템 관련
    }

    /// <summary>
    /// Waits 0.1 seconds, so it runs after Awake has returned and the scene's other objects have
    /// started. It then acts on State at most once.
    /// </summary>
    IEnumerator   StateView()
    {
        yield return new WaitForSeconds(0.1f);
        if (State == 0)
            DRMainUIStateMgr.instance.BLD_Store.GetComponent<DRClickShop>().Open();
        else if (State == 1) 
        {
            DRMainUIStateMgr.instance.BLD_Event.GetComponent<DRClickEventOpen>().OpenEvent();
            DRMainUIStateMgr.instance.BLD_Event.GetComponent<DRClickEventOpen>().ClickRoulette2();
        }
        else if (State == 2) 
        {
            DRMainUIStateMgr.instance.BLD_Event.GetComponent<DRClickEventOpen>().OpenEvent();
            DRMainUIStateMgr.instance.BLD_Event.GetComponent<DRClickEventOpen>().ClickRoulette3();
        }
        else if (State == 3)
        {
            // The ticket roulette index is set before pay runs, so the purchase for State 3 goes
            // with roulette index 104.
            DRClickEventOpen.instance.setcurrentTicketRouletteIndex(104);
            instance.pay(PayInfo.GiftPackage_4);
        }
        // Reset in every case, including unknown values, so a later manager does not repeat the
        // popup.
        State = -1;
    }
    
    // 피버처리
    public bool isInFever;
    public bool FeverStart;

    float fNitroCount = 0;

    public float      NitroSpeedForFever  = 5.5f;
    public float      NitroSpeed          = 5.5f;

    public float ImmortalTime = 2.0f;
    public float RespawnImmortalTime = 2.0f;

    /// <summary>
    /// Only sets the flag that IsFever reads; it starts no timers.
    /// </summary>
    public void   Fever( bool bOn ) { IsFeverTime = bOn; }
    public bool   IsFever() { return IsFeverTime; }

    private float feverPauseTime = 0.0F;

    static private bool  bLevelLoading = false;

    /// <summary>
    /// Oxygen loss grows by 0.3 for every 25 meters of depth, starting from 3 and never below 3,
    /// before the equipment reduction is taken off. The result is never below 0.1.
    /// </summary>
    float CalculateDeclOxygen()
    {
        float ret;

        if (DRDataStorageMgr.instance.IsGuest() || Application.loadedLevelName == "tutorial")
        {
            // Guests and the tutorial measure from meter 0. At 100 meters: 3 + (100/25) × 0.3 =
            // 4.2.
            ret = 3.0f + (GetCurrentMeters() / 25.0f) * 0.3f;
        }
        else
        {
            // 미터당 산소 감소량 계산. - 레벨별 미터수구간오차값제거 - 별도 스타트 위치 처리
            ret = 3.0f + ((GetCurrentMeters() - ((DRDataStorageMgr.instance.GetMemberInfo().m_UserLevel - 1.0f) * 10.0f)) / 25.0f) * 0.3f;
        }
        if (ret <= 3.0f)
            ret = 3.0f;
        // Reductions from GetDeclOxygen are taken off after the floor. For example 4.2 - 0.5 =
        // 3.7, and a reduction larger than the base lands on the 0.1 minimum.
        ret -= GetDeclOxygen();
        if (ret <= 0.1f)
            ret = 0.1f;

        return ret;
    }
}
