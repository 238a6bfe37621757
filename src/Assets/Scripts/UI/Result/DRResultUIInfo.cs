/*
 * Runs the end-of-run result screen. It reads the finished run's depth, score, gold, level and
 * experience from DRDataStorageMgr and adds bonuses from the equipped character, pet, relics,
 * booster items and events. It then plays digit-by-digit counting animations and writes the new
 * gold, experience, level and high score back to storage. Start calls InitUIInfo, which computes
 * every amount into private fields and then starts PlayResultPanel; that coroutine awaits the
 * score, depth, gold, experience, bonus, rank-up, experience-bar and level-up steps one after
 * another. The back-button handlers fast-forward the animations while BackButtonStep is 0 and
 * leave the scene once the sequence has set it to 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Meant to sit on the result scene object with its inspector references assigned; Start reaches
/// the labels, panels and table managers through them without null checks.
/// </summary>
public class DRResultUIInfo : MonoBehaviour
{

    /// <summary>
    /// Approve moves this to BoastSend when a FriendBoast popup is accepted, and back to
    /// BoastSendComplete when the boast success or failure popup is accepted.
    /// </summary>
    public enum BoastState
    {
        None = 0,
        BoastSend,
        BoastReciveResult,
        BoastSendComplete,
    }

    public enum EventResult
    {
        None = 0,
        Gold,
        EXP,
        All
    }

    /// <summary>
    /// How CheckTagPlayPopUp reads the level-up and rank-up steps: None until the result sequence
    /// reaches that step, Pass when no panel was needed, CloseButtonWait once the shown panel has
    /// been closed.
    /// </summary>
    public enum PopUpState
    {
        None = 0,
        Pass,
        CloseButtonWait
    }


    /// <summary>
    /// Starts as BoastSendComplete, so no boast counts as pending until Approve sends one.
    /// </summary>
    public BoastState currentBoastState = BoastState.BoastSendComplete;

    /// <summary>
    /// Friend name chosen for a boast. Approve looks the friend up by this name to get the user
    /// number it sends, so SetSelectBoastName has to be called before a FriendBoast popup is
    /// approved.
    /// </summary>
    private string currentSelectBoastName = string.Empty;

    public void SetSelectBoastName(string name) { currentSelectBoastName = name; }
    public string GetSelectBoastName() { return currentSelectBoastName; }

	/// <summary>
	/// Cached singleton. OnDestroy clears it so that the next access to instance searches the scene
	/// again instead of returning a destroyed component.
	/// </summary>
	private static DRResultUIInfo s_Instance = null;

	/// <summary>
	/// Lazy lookup: returns the cached component, otherwise the first DRResultUIInfo found in the
	/// scene, otherwise a new GameObject carrying a fresh one. A freshly created component has all
	/// of its public UI references unset, so only the copy placed in the scene can actually drive
	/// the screen.
	/// </summary>
	public 	static	DRResultUIInfo	instance
	{
		get
		{
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(DRResultUIInfo)) as DRResultUIInfo;
			}

			if (s_Instance == null)
			{
				GameObject go = new GameObject("DRResultUIInfo");
				s_Instance = go.AddComponent(typeof(DRResultUIInfo)) as DRResultUIInfo;
			}
			return s_Instance;
		}
	}

	/// <summary>
	/// Clearing the static cache here lets a later scene's result screen register itself through
	/// instance.
	/// </summary>
	void OnDestroy()
	{
		s_Instance = null;
	}

    public GameObject Return_Title_Popup;
    public GameObject Noti_Popup_Panel;
    public GameObject Loading_Circle_Panel;

    public GameObject Levelup_Panel;
    public GameObject Rankup_Panel;
    public GameObject Boast_Panel;

    /// <summary>
    /// Only shows the return-to-title popup; the scene change itself is done by
    /// CloseReturnTitlePopup.
    /// </summary>
    public void DisconnectGameServer()
    {
        Return_Title_Popup.SetActive(true);
    }

    /// <summary>
    /// Loads the title scene directly; nothing in this method writes the run's results.
    /// </summary>
    void CloseReturnTitlePopup()
    {
        Application.LoadLevel("title");
    }

    public void SetResultScore(int i_score)
    {
        resultScore = i_score;
    }

    /// <summary>
    /// Stores the depth bonus and adds it to the stored score at once. Storage therefore holds the
    /// bonus-inclusive score before ScoreAni has counted the bonus on screen.
    /// </summary>
    public void SetDepthBonus(int bonus)
    {
        DepthBonus = bonus;
        DRDataStorageMgr.instance.AddScore(DepthBonus);
    }

    /// <summary>
    /// Adds the item and level bonuses to the stored score straight away and keeps both amounts for
    /// ScoreAni. ScoreAni adds them on screen as two separate count-ups, level first and item
    /// second.
    /// </summary>
    public void SetBonusResultScore(int i_bonus_lv, int i_bonus_item)
    {
        DRDataStorageMgr.instance.AddScore(i_bonus_item);
        DRDataStorageMgr.instance.AddScore(i_bonus_lv);
        bonusResultScore_LV = i_bonus_lv;
        bonusResultScore_Item = i_bonus_item;
    }

    public void SetResultGold(int i_gold)
    {
        resultGold = i_gold;
    }

    public void SetResultGold_char(int i_gold)
    {
        resultGold_char = i_gold;
    }

    public void SetResultGold_pet(int i_gold)
    {
        resultGold_pet = i_gold;
    }

    public void SetResultGold_item(int i_gold)
    {
        resultGold_item = i_gold;
    }

    public void SetResultGold_relic(int i_gold)
    {
        resultGold_relic = i_gold;
    }

    /// <summary>
    /// Marks the gold event bonus as active. The value is a percent that InitUIInfo later turns
    /// into an amount of resultGold: 20 with 1500 gold becomes 300. It has to be set before
    /// InitUIInfo runs, since that method rebuilds the flag from this value and converts it.
    /// </summary>
    public void SetResultGold_Event(int i_gold)
    {
        bGold_Rate_Event = true;
        resultGold_Event = i_gold;
    }

    public void SetResultExp(int i_exp)
    {
        resultExp = i_exp;
    }

    public void SetResultExp_char(int i_exp)
    {
        resultExp_char = i_exp;
    }

    public void SetResultExp_item(int i_exp)
    {
        resultExp_item = i_exp;
    }

    public void SetResultExp_pet(int i_exp)
    {
        resultExp_pet = i_exp;
    }

    public void SetResultExp_relic(int i_exp)
    {
        resultExp_relic = i_exp;
    }

    /// <summary>
    /// Experience counterpart of SetResultGold_Event: the percent given here is converted by
    /// InitUIInfo into an amount of resultExp, so it has to be set before InitUIInfo runs.
    /// </summary>
    public void SetResultExp_Event(int i_exp)
    {
        bEXP_Rate_Event = true;
        resultExp_Event = i_exp;
    }

    public void PlayLoading_Circle()
    {
        Loading_Circle_Panel.SetActive(true);
    }

    public void StopLoading_Circle()
    {
        Loading_Circle_Panel.SetActive(false);
    }

    public GameObject Result_UI_Camera;
    public GameObject Score_Sprite;

    public DRDepthEventResultUI DepthEventUI;

    public UILabel Gold_Label;
    public UILabel Exp_Label;
    public UILabel Depth_Label;

    public UILabel SocreBonus_Label;
    public UILabel DepthBonus_Label;

    public UILabel LV_BG_Label;

    public UILabel Bar_Exp_Label;
    public UISprite Bar_Exp_Sprite;

    public UISprite New_Record_Sprite;
    public GameObject New_Record_Effect;
    public GameObject New_Record_Effect2;

    public AudioSource Levelup_AudioSource;


    /// <summary>
    /// Text forms of the run's results. Their lengths set how many digit places the counting
    /// animations step through, and ScoreAni rewrites strScore each time it adds a bonus.
    /// </summary>
    private string strScore = "";
    private string strScoreBonus = "";
    private string strDepth = "";
    private string strGold = "";
    private string strExp = "";
    private string strLV = "";
    private string strExpRate = "";

    public GameObject characterPos;
    public GameObject petPos;


    ////////////////////////////////////////////////////////////
    // 아이콘
    public GameObject ResultSlotGold_Cha;
    public GameObject ResultSlotGold_Pet;
    public GameObject ResultSlotGold_Relic;
    public GameObject ResultSlotGold_Item;
    public GameObject ResultSlotGold_Event;

    public GameObject ResultSlotEXP_Cha;
    public GameObject ResultSlotEXP_Pet;
    public GameObject ResultSlotEXP_Relic;
    public GameObject ResultSlotEXP_Item;
    public GameObject ResultSlotEXP_Event;

    public GameObject ResultGold;
    public GameObject GoldEffect1;
    public GameObject GoldEffect2;
    public GameObject GoldEffect3;
    public GameObject GoldEffect4;
    public GameObject GoldEffect5;

    public GameObject ResultEXP;
    public GameObject EXPEffect1;
    public GameObject EXPEffect2;
    public GameObject EXPEffect3;
    public GameObject EXPEffect4;
    public GameObject EXPEffect5;

    public GameObject Btn_back;
    public GameObject Btn_Game;
    public GameObject Btn_Cha;
    public GameObject Btn_Pet;
    public GameObject Btn_Item;

    
    /// <summary>
    /// Which gold bonus sources apply. InitUIInfo sets these flags, and IncreseGoldAni plays one
    /// icon and one count-up per set flag, in character, pet, relic, item, event order.
    /// </summary>
    private bool bGold_Rate_Character = false;
    private bool bGold_Rate_Pet = false;
    private bool bGold_Rate_Relic = false;
    private bool bGold_Rate_Item = false;
    private bool bGold_Rate_Event = false;

    /// <summary>
    /// Which experience bonus sources apply; IncreseExpAni plays one icon and count-up per set
    /// flag, in the same order as for gold.
    /// </summary>
    private bool bEXP_Rate_Character = false;
    private bool bEXP_Rate_Pet = false;
    private bool bEXP_Rate_Relic = false;
    private bool bEXP_Rate_Item = false;
    private bool bEXP_Rate_Event = false;

    /// <summary>
    /// Per-source gold bonus. InitUIInfo first stores the percent read from a table here, then
    /// overwrites it with the resulting amount (resultGold_char and so on). IncreseGoldAni adds
    /// that amount to the running label total.
    /// </summary>
    private float Cha_GetRate_Gold = 0f;
    private float Pet_GetRate_Gold = 0f;
    private float Relic_GetRate_Gold = 0f;
    private float Item_GetRate_Gold = 0f;
    private float Event_GetRate_Gold = 0f;

    /// <summary>
    /// Per-source experience bonus, used in the same two stages as the gold fields: percent first,
    /// then the computed amount that IncreseExpAni adds to the label.
    /// </summary>
    private float Cha_GetRate_EXP = 0f;
    private float Pet_GetRate_EXP = 0f;
    private float Relic_GetRate_EXP = 0f;
    private float Item_GetRate_EXP = 0f;
    private float Event_GetRate_EXP = 0f;

    ////////////////////////////////////////////////////////////
    
    public float ResultIconDelay = 0.3f;
    public float ResultAniDelay = 2f;
    public float ScoreSpeed = 0.02f;
    /// <summary>
    /// Running label totals for the bonus count-ups. InitUIInfo starts them at the base gold and
    /// experience; -1 only before that.
    /// </summary>
    private int ShowGoldText = -1;
    private int ShowEXPText = -1;
    ////////////////////////////////////////////////////////////
    public AudioSource scoreUp;
    public AudioSource levelUp;

    DRPopupInfo PopupScript;
    private int iDefaultGold;

	/// <summary>
	/// Experience table keyed by level, filled in InitUIInfo before any other method reads it. The
	/// bar formulas treat cLV_max as the cumulative experience at which a level ends and needExp as
	/// the experience that level spans.
	/// </summary>
	private Dictionary<int, DRExpData>			expTable;
	private Dictionary<int, DRNotiStringData>	notiTable;

	/// <summary>
	/// Both popup states start at None, so CheckTagPlayPopUp keeps waiting until the result
	/// sequence has settled each one.
	/// </summary>
	void Awake()
	{
        RankUpState = PopUpState.None;
        LevelUpState = PopUpState.None;
        if (DRDataStorageMgr.instance.IsGuest())
        {
        }
        else
        {
        }        
	}

	/// <summary>
	/// Full-width scale of the experience bar, captured in InitUIInfo before any change. Every bar
	/// update multiplies its x by a ratio clamped to at most 1.
	/// </summary>
	private Vector3 DefaultExpBarScale;
    /// <summary>
    /// Bar fill ratio shared by InitUIInfo, PlayResultPanel and DelayLevelUpPanel; ExpBarAni works
    /// with a local of the same name instead.
    /// </summary>
    private float CurExpRate = 0.0f;


    /// <summary>
    /// Level bonus percent plus any score-booster percent, as built in InitUIInfo.
    /// </summary>
    private int BonusAccountExp = 0;
    /// <summary>
    /// Score-booster percent alone. InitUIInfo applies it to the base score to get
    /// bonusResultScore_Item.
    /// </summary>
    private int BonusAccountItemExp = 0;

    /// <summary>
    /// Starts as the run's base score. ScoreAni adds the depth, level and item bonuses to it while
    /// counting, so after ScoreAni it is the final score that the high-score and rank checks
    /// compare.
    /// </summary>
    private int resultScore;
    private int DepthBonus;
    private int bonusResultScore_LV;
    private int bonusResultScore_Item;

    private int resultGold;
    private int resultGold_char;
    private int resultGold_pet;
    private int resultGold_item;
    private int resultGold_relic;
    /// <summary>
    /// Arrives as a percent through SetResultGold_Event and is replaced by an amount near the end
    /// of InitUIInfo.
    /// </summary>
    private int resultGold_Event;

    private int resultExp;
    private int resultExp_char;
    private int resultExp_item;
    private int resultExp_pet;
    private int resultExp_relic;
    /// <summary>
    /// Arrives as a percent through SetResultExp_Event and is replaced by an amount near the end of
    /// InitUIInfo.
    /// </summary>
    private int resultExp_Event;

    public PopUpState RankUpState;
    public PopUpState LevelUpState;

    /// <summary>
    /// Set by the back button during the animations and again at the end of PlayResultPanel. The
    /// count-up loops check it to jump to their end, and the bonus animations skip their effects
    /// while it is set.
    /// </summary>
    private bool m_isClickOK;
    private int iTmp;

    public GameObject First_buy;

    public UISprite LV_Sprite_1;
    public UISprite LV_Sprite_2;
    public UILabel LV_PreBonusLabel_1;
    public UILabel LV_CurBonusLabel_2;
    public UILabel LV_GoldLabel;
    public UILabel LV_StoneLabel;
    public UILabel LV_MaxLabel;

    /// <summary>
    /// Set by CloseLevelUpPanel. DelayLevelUpPanel polls it before it redraws the bar and grants
    /// the level rewards.
    /// </summary>
    private bool isCloseLevelUpPanel;
    private bool isCloseRankUpPanel;

    /// <summary>
    /// Runs the whole result computation and starts the animations. PopupScript is only cached
    /// after InitUIInfo returns, so OnPopMessage cannot be used before that point.
    /// </summary>
    void Start()
    {
        InitUIInfo(0);
        PopupScript = Noti_Popup_Panel.GetComponent<DRPopupInfo>();
    }

    /// <summary>
    /// Computes every result amount and then starts the animation sequence. A non-zero error number
    /// shows the return-to-title popup with the table message followed by the number in brackets,
    /// such as "text(5)", but the computation still continues. Order matters here: base experience
    /// and gold are fixed first, each bonus is a percent of those bases, the percent fields are
    /// then replaced by amounts, and the booster effect item is cleared only after it has been
    /// read.
    /// </summary>
    public void InitUIInfo(int i_iErrorNo)
    {

        if (!DRDataStorageMgr.instance.IsGuest())
        {
        }
    
        // Lets the depth event UI decide for itself whether to appear for this run.
        DepthEventUI.CheckEventAndAppear();


        // Captured before the bar is ever rescaled, so later ratios apply to the full width.
        DefaultExpBarScale = Bar_Exp_Sprite.transform.localScale;

        expTable = DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.ExpTable) as Dictionary<int, DRExpData>;
        notiTable = DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.NotiStringTable) as Dictionary<int, DRNotiStringData>;

        if (i_iErrorNo != 0)
        {
            // The popup label is found by child names, and the error text is written only when
            // table entry 992 exists.
            Transform TempTransform = Return_Title_Popup.transform.FindChild("Note_Done");

            UILabel TempLabel = null;

            if (TempTransform != null)
            {
                if (TempTransform.FindChild("Note_Done_label"))
                {
                    TempLabel = TempTransform.FindChild("Note_Done_label").GetComponent<UILabel>();
                }
            }

            if (notiTable.ContainsKey(992))
            {
                TempLabel.text = string.Format("{0}({1})", notiTable[992].notiDesc, i_iErrorNo);
            }

            Return_Title_Popup.SetActive(true);
        }

        Cha_GetRate_Gold = 0f;
        Pet_GetRate_Gold = 0f;
        Relic_GetRate_Gold = 0f;
        Item_GetRate_Gold = 0f;
        Event_GetRate_Gold = 0f;

        Cha_GetRate_EXP = 0f;
        Pet_GetRate_EXP = 0f;
        Relic_GetRate_EXP = 0f;
        Item_GetRate_EXP = 0f;
        Event_GetRate_Gold = 0f;

        ////////////////////////////////////////////////////////////
        // 아이콘
        bGold_Rate_Character = false;
        bGold_Rate_Pet = false;
        bGold_Rate_Relic = false;
        bGold_Rate_Item = false;
        // The event flags follow the event values set before this call. The other sources start
        // cleared and are set below only when a matching function is found.
        if (resultGold_Event > 0)
        {
            bGold_Rate_Event = true;
        }
        else
        {
            bGold_Rate_Event = false;
        }

        bEXP_Rate_Character = false;
        bEXP_Rate_Pet = false;
        bEXP_Rate_Relic = false;
        bEXP_Rate_Item = false;
        if(resultExp_Event > 0)
        {
            bEXP_Rate_Event = true;
        }
        else
        {
            bEXP_Rate_Event = false;
        }
        ////////////////////////////////////////////////////////////

        Gold_Label.text = "0";
        Exp_Label.text = "0";
        Depth_Label.text = "0";

        // Default caption, replaced below when the current level is a key of expTable.
        SocreBonus_Label.text = "(LEVEL Bonus 0%)";


        int tempDeltaDepth = DRDataStorageMgr.instance.GetDepth() / 100;
        // Depth multiplier, truncated to an int where it is used: depth 1000 gives 1000 / 400 +
        // 1.75 = 4.25, used as 4.
        float tempMulty = ((float)DRDataStorageMgr.instance.GetDepth() / 400f + 1.75f);

        // Base experience is depth times the multiplier, plus the level's addExp percent of that,
        // divided by 5, all in integer math. Depth 1000, multiplier 4 and addExp 10 give 4000 +
        // 1000 x 4 x 10 / 100 = 4400, then 880. The current level has to be a key of expTable
        // because it is indexed here without a check.
        int tempExp = DRDataStorageMgr.instance.GetDepth() *(int)tempMulty + DRDataStorageMgr.instance.GetDepth() * (int)tempMulty * expTable[DRDataStorageMgr.instance.GetCurLevel()].addExp / 100;
        tempExp /= 5;
        Debug.Log("tempExp= " + tempExp);

        Debug.Log("expTable[DRDataStorageMgr.instance.GetCurLevel()].addExp = " + expTable[DRDataStorageMgr.instance.GetCurLevel()].addExp);
        SetResultExp(tempExp);

        // The caption shows the level's addExp percent. When the active booster effect item's
        // function is Buff_AddScore, the caption also shows that item's percent, and
        // BonusAccountExp becomes the sum, for example 10 + 20 = 30.
        if (expTable.ContainsKey(DRDataStorageMgr.instance.GetCurLevel()))
        {
            SocreBonus_Label.text = string.Format("({0} {1}%)", notiTable[(int)DRMainUIStateMgr.DRNOTI_STRING.NOTI_102].notiDesc, expTable[DRDataStorageMgr.instance.GetCurLevel()].addExp.ToString());
            BonusAccountExp = (int)expTable[DRDataStorageMgr.instance.GetCurLevel()].addExp;
            Debug.Log("BonusAccountExp=001===== " + BonusAccountExp);

            if (DRGameMgr.instance.itemTableData.ContainsKey(DRDataStorageMgr.instance.GetBoosterEffectItem()))
            {
                if (DRGameMgr.instance.itemTableData[DRDataStorageMgr.instance.GetBoosterEffectItem()].item_func == "Buff_AddScore")
                {
                    SocreBonus_Label.text = string.Format("({0} {1}% + {2} {3}%)", notiTable[(int)DRMainUIStateMgr.DRNOTI_STRING.NOTI_102].notiDesc, expTable[DRDataStorageMgr.instance.GetCurLevel()].addExp, notiTable[(int)DRMainUIStateMgr.DRNOTI_STRING.NOTI_103].notiDesc, DRGameMgr.instance.itemTableData[DRDataStorageMgr.instance.GetBoosterEffectItem()].item_func_v1.ToString());
                    BonusAccountItemExp = (int)DRGameMgr.instance.itemTableData[DRDataStorageMgr.instance.GetBoosterEffectItem()].item_func_v1;
                    BonusAccountExp += (int)DRGameMgr.instance.itemTableData[DRDataStorageMgr.instance.GetBoosterEffectItem()].item_func_v1;
                    Debug.Log("BonusAccountExp=001===== " + BonusAccountExp);
                }
            }
        }

        // Base score and gold are read once here; every bonus below is computed from these two
        // values.
        resultScore = DRDataStorageMgr.instance.GetCurScore();
        Debug.Log("resultScore====001====== " + resultScore);
        SetResultGold(DRDataStorageMgr.instance.GetCurGold());

        // The depth bonus grows with the square of depth: (depth / 40 + 0.75) x depth, so 400 m
        // gives (10 + 0.75) x 400 = 4300.
        int tempBonusScore = (int)(((float)DRDataStorageMgr.instance.GetDepth() / 40f + 0.75f) * DRDataStorageMgr.instance.GetDepth());

        instance.SetDepthBonus(tempBonusScore);

        // Level and item bonuses are percents of the base score before the depth bonus: base 5000
        // with addExp 10 gives 500, and an item percent of 20 gives 1000. Both are added to
        // storage now but counted on screen later by ScoreAni.
        int BonusExp = expTable[DRDataStorageMgr.instance.GetCurLevel()].addExp * resultScore / 100;
        int BonusItemExp = BonusAccountItemExp * resultScore / 100;
        instance.SetBonusResultScore(BonusExp, BonusItemExp);

        Debug.Log("resultScore====002====== " + resultScore);
        strScore = resultScore.ToString();
        strScoreBonus = string.Empty;
        strDepth = string.Format("{0}m", DRDataStorageMgr.instance.GetDepth());

        // The running totals for the bonus count-ups start from the base amounts, before any
        // source bonus.
        ShowGoldText = resultGold;
        strGold = resultGold.ToString();

        ShowEXPText = resultExp;
        strExp = resultExp.ToString();

        strLV = string.Format("LV {0}", DRDataStorageMgr.instance.GetCurLevel());
        strExpRate = string.Format("{0}%", DRDataStorageMgr.instance.GetCurExp());

        LV_BG_Label.text = strLV;

		int tempLevelInfo	= DRDataStorageMgr.instance.GetCurLevel();
		int tempExpInfo		= DRDataStorageMgr.instance.GetCurExp();

		// Fill ratio within the current level is (needExp - (cLV_max - exp)) / needExp. With
		// needExp 200, cLV_max 1000 and exp 900 this gives (200 - 100) / 200 = 0.5. Values above 1
		// are clamped, so the bar never grows past its full width.
		if (expTable.ContainsKey(tempLevelInfo))
		{
			CurExpRate = (float)(expTable[tempLevelInfo].needExp - (expTable[tempLevelInfo].cLV_max - tempExpInfo)) / (float)expTable[tempLevelInfo].needExp;
		}

        if (CurExpRate > 1f)
        {
            CurExpRate = 1f;
        }

        Bar_Exp_Label.text = string.Format("{0}%", (int)(CurExpRate * 100f));
        Bar_Exp_Sprite.transform.localScale = new Vector3(DefaultExpBarScale.x * CurExpRate, DefaultExpBarScale.y, DefaultExpBarScale.z);

        // Places the equipped character and pet models under characterPos and petPos.
        // PlayResultPanel later reaches into those hierarchies by child index.
        DR3DUIViewer.instance.ViewResultCharacterModel(DRGameMgr.instance.GetEquipCharacter().model_prefab, characterPos);
        DR3DUIViewer.instance.ViewResultPetModel(DRGameMgr.instance.GetEquipPet().pet_model_prefab, petPos);

        // Only the 5:4 and 4:3 resolutions rescale the camera; any other resolution keeps its
        // existing scale.
        switch (DRGameMgr.instance.CurResolution)
        {
            case DRGameMgr.eResolution.R5_4:
                {
                    Result_UI_Camera.transform.localScale = DRMainUIStateMgr.instance.Rate_5_4;
                }
                break;
            case DRGameMgr.eResolution.R4_3:
                {
                    Result_UI_Camera.transform.localScale = DRMainUIStateMgr.instance.Rate_4_3;
                }
                break;
        }
        // 캐릭터 부스터
        if (DRGameMgr.instance.GetEquipCharacterFunc1() != null && DRGameMgr.instance.GetEquipCharacterFunc1().func_extname == "Add_Exp")
        {
            // The first of the character's three functions named Add_Exp wins. Its value is a
            // percent of the base experience, truncated after the multiply: 10 percent of 880
            // gives (int)8800 / 100 = 88.
            bEXP_Rate_Character = true;
            Cha_GetRate_EXP = DRGameMgr.instance.GetEquipCharacterFunc1().func_value1;
            SetResultExp_char((int)(Cha_GetRate_EXP * resultExp) / 100);
        }
        else if (DRGameMgr.instance.GetEquipCharacterFunc2() != null && DRGameMgr.instance.GetEquipCharacterFunc2().func_extname == "Add_Exp")
        {
            bEXP_Rate_Character = true;
            Cha_GetRate_EXP = DRGameMgr.instance.GetEquipCharacterFunc2().func_value1;
            SetResultExp_char((int)(Cha_GetRate_EXP * resultExp) / 100);
        }
        else if (DRGameMgr.instance.GetEquipCharacterFunc3() != null && DRGameMgr.instance.GetEquipCharacterFunc3().func_extname == "Add_Exp")
        {
            bEXP_Rate_Character = true;
            Cha_GetRate_EXP = DRGameMgr.instance.GetEquipCharacterFunc3().func_value1;
            SetResultExp_char((int)(Cha_GetRate_EXP * resultExp) / 100);
        }

        // Gold is checked separately from experience, so one character can supply both bonuses
        // through different functions. Again only the first Add_Gold function counts.
        if (DRGameMgr.instance.GetEquipCharacterFunc1() != null && DRGameMgr.instance.GetEquipCharacterFunc1().func_extname == "Add_Gold")
        {
            bGold_Rate_Character = true;
            Debug.Log("Cha_GetRate_GoldGetEquipCharacterFunc1= " + DRGameMgr.instance.GetEquipCharacterFunc1().func_value1);
            Cha_GetRate_Gold = DRGameMgr.instance.GetEquipCharacterFunc1().func_value1;
            SetResultGold_char((int)(Cha_GetRate_Gold * resultGold) / 100);
        }
        else if (DRGameMgr.instance.GetEquipCharacterFunc2() != null && DRGameMgr.instance.GetEquipCharacterFunc2().func_extname == "Add_Gold")
        {
            bGold_Rate_Character = true;
            Cha_GetRate_Gold = DRGameMgr.instance.GetEquipCharacterFunc2().func_value1;
            SetResultGold_char((int)(Cha_GetRate_Gold * resultGold) / 100);
        }
        else if (DRGameMgr.instance.GetEquipCharacterFunc3() != null && DRGameMgr.instance.GetEquipCharacterFunc3().func_extname == "Add_Gold")
        {
            bGold_Rate_Character = true;
            Cha_GetRate_Gold = DRGameMgr.instance.GetEquipCharacterFunc3().func_value1;
            SetResultGold_char((int)(Cha_GetRate_Gold * resultGold) / 100);
        }

        // 펫 부스터
        if(DRGameMgr.instance.GetEquipPet() != null)
        {
            // The pet's function ids index the skill-function table directly, so any non-zero id
            // has to exist there; a zero id means an empty slot and is skipped. pet_func1 takes
            // precedence over pet_func2.
            Dictionary<int, DRSkillFuncData> tempSkillFunc = DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.SkillFuncTable) as Dictionary<int, DRSkillFuncData>;
            if (DRGameMgr.instance.GetEquipPet().pet_func1 != 0 && tempSkillFunc[DRGameMgr.instance.GetEquipPet().pet_func1].func_extname == "Add_Gold")  // 골드 부스터
            {
                bGold_Rate_Pet = true;
                Pet_GetRate_Gold = tempSkillFunc[DRGameMgr.instance.GetEquipPet().pet_func1].func_value1;
                SetResultGold_pet((int)(Pet_GetRate_Gold * resultGold) / 100);
            }
            else if (DRGameMgr.instance.GetEquipPet().pet_func2 != 0 && tempSkillFunc[DRGameMgr.instance.GetEquipPet().pet_func2].func_extname == "Add_Gold")
            {
                bGold_Rate_Pet = true;
                Pet_GetRate_Gold = tempSkillFunc[DRGameMgr.instance.GetEquipPet().pet_func2].func_value1;
                SetResultGold_pet((int)(Pet_GetRate_Gold * resultGold) / 100);
            }
        }

        // Experience is resolved in a second pass over the same pet functions, so a pet with one
        // gold function and one experience function grants both bonuses.
        if (DRGameMgr.instance.GetEquipPet() != null)
        {
            Dictionary<int, DRSkillFuncData> tempSkillFunc = DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.SkillFuncTable) as Dictionary<int, DRSkillFuncData>;
            if (DRGameMgr.instance.GetEquipPet().pet_func1 != 0 && tempSkillFunc[DRGameMgr.instance.GetEquipPet().pet_func1].func_extname == "Add_Exp")  // 이엑스피 부스터
            {
                bEXP_Rate_Pet = true;
                Pet_GetRate_EXP = tempSkillFunc[DRGameMgr.instance.GetEquipPet().pet_func1].func_value1;
                SetResultExp_pet((int)(Pet_GetRate_EXP * resultExp) / 100);
            }
            else if (DRGameMgr.instance.GetEquipPet().pet_func2 != 0 && tempSkillFunc[DRGameMgr.instance.GetEquipPet().pet_func2].func_extname == "Add_Exp")
            {
                bEXP_Rate_Pet = true;
                Pet_GetRate_EXP = tempSkillFunc[DRGameMgr.instance.GetEquipPet().pet_func2].func_value1;
                SetResultExp_pet((int)(Pet_GetRate_EXP * resultExp) / 100);
            }
        }

        // From here on these fields hold amounts rather than percents. IncreseGoldAni and
        // IncreseExpAni add them to the running label totals.
        Cha_GetRate_Gold = resultGold_char;
        Pet_GetRate_Gold = resultGold_pet;
        Cha_GetRate_EXP = resultExp_char;
        Pet_GetRate_EXP = resultExp_pet;


        // 유물 부스터
        Dictionary<int, DRSkillFuncData> tempSkillFunc1 = DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.SkillFuncTable) as Dictionary<int, DRSkillFuncData>;
        // Relics are read from three equip slots in turn, and each relic's Index must be positive.
        // Within a relic, FunctionID1 and then FunctionID2 are each tested for Add_Gold first and
        // Add_Exp second. Every match calls a setter that replaces the previous amount, so when
        // several relic functions match, the last one checked decides the bonus.
        DRRelicListData tempRelicTable = null;
        if(DRDataStorageMgr.instance.GetEquipItemInfo() != null)
        {
            if (DRGameMgr.instance.relicTableData.ContainsKey(DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex1))
            {
                tempRelicTable = DRGameMgr.instance.relicTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex1];
            }         
        }
        
        if (tempRelicTable != null)
        {
            if (tempRelicTable.Index > 0 && tempSkillFunc1.ContainsKey(tempRelicTable.FunctionID1) && tempSkillFunc1[tempRelicTable.FunctionID1].func_extname == "Add_Gold")
            {
                bGold_Rate_Relic = true;
                Relic_GetRate_Gold = tempSkillFunc1[tempRelicTable.FunctionID1].func_value1;
                
                SetResultGold_relic((int)(Relic_GetRate_Gold * resultGold) / 100);
            }
            else if (tempRelicTable.Index > 0 && tempSkillFunc1.ContainsKey(tempRelicTable.FunctionID1) && tempSkillFunc1[tempRelicTable.FunctionID1].func_extname == "Add_Exp")
            {
                bEXP_Rate_Relic = true;
                Relic_GetRate_EXP = tempSkillFunc1[tempRelicTable.FunctionID1].func_value1;
               
                SetResultExp_relic((int)(Relic_GetRate_EXP * resultExp) / 100);
            }

            if (tempRelicTable.Index > 0 && tempSkillFunc1.ContainsKey(tempRelicTable.FunctionID2) && tempSkillFunc1[tempRelicTable.FunctionID2].func_extname == "Add_Gold")
            {
                bGold_Rate_Relic = true;
                Relic_GetRate_Gold = tempSkillFunc1[tempRelicTable.FunctionID2].func_value1;
             
                SetResultGold_relic((int)(Relic_GetRate_Gold * resultGold) / 100);
                
            }
            else if (tempRelicTable.Index > 0 && tempSkillFunc1.ContainsKey(tempRelicTable.FunctionID2) && tempSkillFunc1[tempRelicTable.FunctionID2].func_extname == "Add_Exp")
            {
                bEXP_Rate_Relic = true;
                Relic_GetRate_EXP = tempSkillFunc1[tempRelicTable.FunctionID2].func_value1;

                SetResultExp_relic((int)(Relic_GetRate_EXP * resultExp) / 100);
            }
        }

        // Second relic slot, tested the same way as the first.
        if (DRDataStorageMgr.instance.GetEquipItemInfo() != null)
        {
            if (DRGameMgr.instance.relicTableData.ContainsKey(DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex2))
            {
                tempRelicTable = DRGameMgr.instance.relicTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex2];
            }
        }
        if (tempRelicTable != null && tempRelicTable.Index > 0 && tempSkillFunc1.ContainsKey(tempRelicTable.FunctionID1) && tempSkillFunc1[tempRelicTable.FunctionID1].func_extname == "Add_Gold")
        {
            bGold_Rate_Relic = true;
            Relic_GetRate_Gold = tempSkillFunc1[tempRelicTable.FunctionID1].func_value1;

            SetResultGold_relic((int)(Relic_GetRate_Gold * resultGold) / 100);
        }
        else if (tempRelicTable != null && tempRelicTable.Index > 0 && tempSkillFunc1.ContainsKey(tempRelicTable.FunctionID1) && tempSkillFunc1[tempRelicTable.FunctionID1].func_extname == "Add_Exp")
        {
            bEXP_Rate_Relic = true;
            Relic_GetRate_EXP = tempSkillFunc1[tempRelicTable.FunctionID1].func_value1;

            SetResultExp_relic((int)(Relic_GetRate_EXP * resultExp) / 100);
        }

        if (tempRelicTable != null && tempRelicTable.Index > 0 && tempSkillFunc1.ContainsKey(tempRelicTable.FunctionID2) && tempSkillFunc1[tempRelicTable.FunctionID2].func_extname == "Add_Gold")
        {
            bGold_Rate_Relic = true;
            Relic_GetRate_Gold = tempSkillFunc1[tempRelicTable.FunctionID2].func_value1;

            SetResultGold_relic((int)(Relic_GetRate_Gold * resultGold) / 100);

        }
        else if (tempRelicTable != null && tempRelicTable.Index > 0 && tempSkillFunc1.ContainsKey(tempRelicTable.FunctionID2) && tempSkillFunc1[tempRelicTable.FunctionID2].func_extname == "Add_Exp")
        {
            bEXP_Rate_Relic = true;
            Relic_GetRate_EXP = tempSkillFunc1[tempRelicTable.FunctionID2].func_value1;

            SetResultExp_relic((int)(Relic_GetRate_EXP * resultExp) / 100);
        }


        // Third relic slot, tested the same way.
        if (DRDataStorageMgr.instance.GetEquipItemInfo() != null)
        {
            if (DRGameMgr.instance.relicTableData.ContainsKey(DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex3))
            {
                tempRelicTable = DRGameMgr.instance.relicTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex3];
            }
        }
        if (tempRelicTable != null && tempRelicTable.Index > 0 && tempSkillFunc1.ContainsKey(tempRelicTable.FunctionID1) && tempSkillFunc1[tempRelicTable.FunctionID1].func_extname == "Add_Gold")
        {
            bGold_Rate_Relic = true;
            Relic_GetRate_Gold = tempSkillFunc1[tempRelicTable.FunctionID1].func_value1;

            SetResultGold_relic((int)(Relic_GetRate_Gold * resultGold) / 100);
        }
        else if (tempRelicTable != null && tempRelicTable.Index > 0 && tempSkillFunc1.ContainsKey(tempRelicTable.FunctionID1) && tempSkillFunc1[tempRelicTable.FunctionID1].func_extname == "Add_Exp")
        {
            bEXP_Rate_Relic = true;
            Relic_GetRate_EXP = tempSkillFunc1[tempRelicTable.FunctionID1].func_value1;

            SetResultExp_relic((int)(Relic_GetRate_EXP * resultExp) / 100);
        }


        if (tempRelicTable != null && tempRelicTable.Index > 0 && tempSkillFunc1.ContainsKey(tempRelicTable.FunctionID2) && tempSkillFunc1[tempRelicTable.FunctionID2].func_extname == "Add_Gold")
        {
            bGold_Rate_Relic = true;
            Relic_GetRate_Gold = tempSkillFunc1[tempRelicTable.FunctionID2].func_value1;

            SetResultGold_relic((int)(Relic_GetRate_Gold * resultGold) / 100);

        }
        else if (tempRelicTable != null && tempRelicTable.Index > 0 && tempSkillFunc1.ContainsKey(tempRelicTable.FunctionID2) && tempSkillFunc1[tempRelicTable.FunctionID2].func_extname == "Add_Exp")
        {
            bEXP_Rate_Relic = true;
            Relic_GetRate_EXP = tempSkillFunc1[tempRelicTable.FunctionID2].func_value1;

            SetResultExp_relic((int)(Relic_GetRate_EXP * resultExp) / 100);
        }

        // Relic rate fields become amounts, as for the character and pet above.
        Relic_GetRate_Gold = resultGold_relic;
        Relic_GetRate_EXP = resultExp_relic;
            
        // 아이템 부스터
        if (DRGameMgr.instance.itemTableData.ContainsKey(DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex1))
        {
            // The three equipped booster slots and then the active booster effect item are each
            // looked up in itemTableData. Buff_ExpUp sets the item experience bonus and
            // Buff_GoldUp sets the item gold bonus. As with relics, each match replaces the
            // earlier amount rather than adding to it, so the last matching item decides.
            if (DRGameMgr.instance.itemTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex1].item_func == "Buff_ExpUp")
            {
                bEXP_Rate_Item = true;
                Item_GetRate_EXP = DRGameMgr.instance.itemTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex1].item_func_v1;
                SetResultExp_item((int)(Item_GetRate_EXP * resultExp) / 100);
            }
            else if (DRGameMgr.instance.itemTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex1].item_func == "Buff_GoldUp")
            {
                bGold_Rate_Item = true;
                Item_GetRate_Gold = DRGameMgr.instance.itemTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex1].item_func_v1;
                SetResultGold_item((int)(Item_GetRate_Gold * resultGold) / 100);
            }
        }
        if (DRGameMgr.instance.itemTableData.ContainsKey(DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex2))
        {
            if (DRGameMgr.instance.itemTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex2].item_func == "Buff_ExpUp")
            {
                bEXP_Rate_Item = true;
                Item_GetRate_EXP = DRGameMgr.instance.itemTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex2].item_func_v1;
                SetResultExp_item((int)(Item_GetRate_EXP * resultExp) / 100);
            }
            else if (DRGameMgr.instance.itemTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex2].item_func == "Buff_GoldUp")
            {
                bGold_Rate_Item = true;
                Item_GetRate_Gold = DRGameMgr.instance.itemTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex2].item_func_v1;
                SetResultGold_item((int)(Item_GetRate_Gold * resultGold) / 100);
            }
        }
        if (DRGameMgr.instance.itemTableData.ContainsKey(DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex3))
        {
            if (DRGameMgr.instance.itemTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex3].item_func == "Buff_ExpUp")
            {
                bEXP_Rate_Item = true;
                Item_GetRate_EXP = DRGameMgr.instance.itemTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex3].item_func_v1;
                SetResultExp_item((int)(Item_GetRate_EXP * resultExp) / 100);
            }
            else if (DRGameMgr.instance.itemTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex3].item_func == "Buff_GoldUp")
            {
                bGold_Rate_Item = true;
                Item_GetRate_Gold = DRGameMgr.instance.itemTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex3].item_func_v1;
                SetResultGold_item((int)(Item_GetRate_Gold * resultGold) / 100);
            }
        }

        // The booster effect item is read here and cleared in storage just below, so this read has
        // to stay before the clearing step.
        if (DRGameMgr.instance.itemTableData.ContainsKey(DRDataStorageMgr.instance.GetBoosterEffectItem()))
        {
            if (DRGameMgr.instance.itemTableData[DRDataStorageMgr.instance.GetBoosterEffectItem()].item_func == "Buff_ExpUp")
            {
                bEXP_Rate_Item = true;
                Item_GetRate_EXP = DRGameMgr.instance.itemTableData[DRDataStorageMgr.instance.GetBoosterEffectItem()].item_func_v1;
                SetResultExp_item((int)(Item_GetRate_EXP * resultExp) / 100);
            }
            else if (DRGameMgr.instance.itemTableData[DRDataStorageMgr.instance.GetBoosterEffectItem()].item_func == "Buff_GoldUp")
            {
                bGold_Rate_Item = true;
                Item_GetRate_Gold = DRGameMgr.instance.itemTableData[DRDataStorageMgr.instance.GetBoosterEffectItem()].item_func_v1;
                SetResultGold_item((int)(Item_GetRate_Gold * resultGold) / 100);
            }
        }
        // Item rate fields become amounts.
        Item_GetRate_Gold = resultGold_item;
        Item_GetRate_EXP = resultExp_item;
        
        Debug.Log("Item_GetRate_Gold= " + Item_GetRate_Gold);
        Debug.Log("Item_GetRate_EXP= " + Item_GetRate_EXP);

        // Event percents become amounts in integer math: 20 with 1500 gold gives 20 x 1500 / 100 =
        // 300. After these lines the event fields hold amounts, so InitUIInfo has to run only once
        // per result or the amounts would be treated as percents again.
        resultGold_Event = resultGold_Event * resultGold / 100;
        resultExp_Event  = resultExp_Event * resultExp / 100;

        Debug.Log("resultGold_Event = " + resultGold_Event);
        Debug.Log("resultExp_Event = " + resultExp_Event);

        // Event amounts are copied into the rate fields so the event count-ups add them like any
        // other source.
        Event_GetRate_Gold = (float)resultGold_Event;
        Event_GetRate_EXP = (float)resultExp_Event;


        // Clears the booster effect in the member record and in storage, after its bonuses were
        // read above.
        DRDataStorageMgr.instance.GetMemberInfo().m_iBooster_Effect = 0;
        DRDataStorageMgr.instance.SetBoosterEffectItem(DRDataStorageMgr.instance.GetMemberInfo().m_iBooster_Effect);
        DRDataStorageMgr.instance.SetMemberInfo(DRDataStorageMgr.instance.GetMemberInfo(), true, false);

        ShowResult();
    }

    /// <summary>
    /// Turns on the bonus icons for every set flag at once, without the timed reveal done by
    /// IncreseGoldAni and IncreseExpAni. The event icons are not handled here.
    /// </summary>
    public void ActivaIcon()
    {
        if (bEXP_Rate_Character)
        {
            ResultSlotEXP_Cha.SetActive(true);
        }
        if (bEXP_Rate_Pet)
        {
            ResultSlotEXP_Pet.SetActive(true);
        }
        if (bEXP_Rate_Relic)
        {
            ResultSlotEXP_Relic.SetActive(true);
        }
        if (bEXP_Rate_Item)
        {
            ResultSlotEXP_Item.SetActive(true);
        }
        if (bGold_Rate_Character)
        {
            ResultSlotGold_Cha.SetActive(true);
        }
        if (bGold_Rate_Pet)
        {
            ResultSlotGold_Pet.SetActive(true);
        }
        if (bGold_Rate_Relic)
        {
            ResultSlotGold_Relic.SetActive(true);
        }
        if (bGold_Rate_Item)
        {
            ResultSlotGold_Item.SetActive(true);
        }
    }

    /// <summary>
    /// Starts the coroutine by name, so it can also be stopped by that name.
    /// </summary>
    public void ShowResult()
    {
        StartCoroutine("PlayResultPanel");
    }

    /// <summary>
    /// Pauses between steps of the result sequence; BackButtonClick zeroes m_fTimeDelay and
    /// m_fTimeDelay1.
    /// </summary>
    private float m_fTimeDelay = 0.1f;
    private float m_fTimeDelay1 = 0.2f;
    private float m_fTimeDelay2 = 0.5f;

    /// <summary>
    /// Shows the experience bar at its pre-run fill, then counts score, depth, gold and experience
    /// in that order, then the per-source bonuses. It commits gold and experience to the member
    /// record and checks for a new record and a rank change. It then animates the bar and any
    /// level-up, enables the exit buttons and sends the quest updates. Each step is awaited, so the
    /// steps never overlap.
    /// </summary>
    IEnumerator PlayResultPanel()
    {
        Debug.Log("PlayResultPanel() = ");

        int preLevel = DRDataStorageMgr.instance.GetCurLevel();
        int preExp = DRDataStorageMgr.instance.GetCurExp();

        // Same ratio and clamp as in InitUIInfo, recomputed from storage before ScoreAni starts.
        if (expTable.ContainsKey(preLevel))
        {
            CurExpRate = (float)(expTable[preLevel].needExp - (expTable[preLevel].cLV_max - preExp)) / (float)expTable[preLevel].needExp;
        }
        if (CurExpRate > 1f)
        {
            CurExpRate = 1f;
        }

        Bar_Exp_Label.text = string.Format("{0}%", (int)(CurExpRate * 100f));
        Bar_Exp_Sprite.transform.localScale = new Vector3(DefaultExpBarScale.x * CurExpRate, DefaultExpBarScale.y, DefaultExpBarScale.z);

        // ScoreAni also adds every score bonus into resultScore, and the high-score and rank
        // checks below rely on that.
        yield return StartCoroutine(ScoreAni());

        // The models placed by DR3DUIViewer are reached by child index: the character at child 1
        // of characterPos, the pet at child 0 of child 1 of petPos. A different prefab hierarchy
        // would need these indices changed.
        GameObject objInMainMenu = characterPos.transform.GetChild(1).gameObject;
        DRPlayerFace playerFace = objInMainMenu.GetComponent<DRPlayerFace>();

        GameObject objInMainMenuPet = petPos.transform.GetChild(1).GetChild(0).gameObject;
        DRPetAnimationSystem petAnim = objInMainMenuPet.GetComponent<DRPetAnimationSystem>();
        DRPlayerFace petFace = objInMainMenuPet.GetComponent<DRPlayerFace>();

        yield return StartCoroutine(DepthAni());

        yield return new WaitForSeconds(m_fTimeDelay);

        yield return StartCoroutine(GoldAni());

        yield return new WaitForSeconds(m_fTimeDelay);

        yield return StartCoroutine(ExpAni());

        yield return new WaitForSeconds(m_fTimeDelay);

        // The bonus count-ups continue from the label totals that GoldAni and ExpAni reached.
        yield return StartCoroutine(IncreseGoldAni());
        yield return StartCoroutine(IncreseExpAni());

        // This member record receives the run's gold and experience below. It is stored again
        // before ExpBarAni reads the new total experience from it.
        Common.Packet.CS_MEMBER_INFO TempMemberInfo = DRDataStorageMgr.instance.GetMemberInfo();
        // Passes this run's depth bucket to DRGameMgr. Buckets are 100 m wide up to 200 m, then
        // 250 m wide up to 2200 m, then 2201 to 3000, 3001 to 4000 and 4001 to 5000, with 5001 m
        // and above as the last bucket.
        if (DRDataStorageMgr.instance.GetDepth() <= 100)
        {
            DRGameMgr.instance.TalkingData("0-100M", "达成");
        }
        else if (DRDataStorageMgr.instance.GetDepth() >= 101 && DRDataStorageMgr.instance.GetDepth() <= 200)
        {
            DRGameMgr.instance.TalkingData("101-200M", "达成");
        }
        else if (DRDataStorageMgr.instance.GetDepth() >= 201 && DRDataStorageMgr.instance.GetDepth() <= 450)
        {
            DRGameMgr.instance.TalkingData("201-450M", "达成");
        }
        else if (DRDataStorageMgr.instance.GetDepth() >= 451 && DRDataStorageMgr.instance.GetDepth() <= 700)
        {
            DRGameMgr.instance.TalkingData("451-700M", "达成");
        }
        else if (DRDataStorageMgr.instance.GetDepth() >= 701 && DRDataStorageMgr.instance.GetDepth() <= 950)
        {
            DRGameMgr.instance.TalkingData("701-950M", "达成");
        }
        else if (DRDataStorageMgr.instance.GetDepth() >= 951 && DRDataStorageMgr.instance.GetDepth() <= 1200)
        {
            DRGameMgr.instance.TalkingData("951-1200M", "达成");
        }
        else if (DRDataStorageMgr.instance.GetDepth() >= 1201 && DRDataStorageMgr.instance.GetDepth() <= 1450)
        {
            DRGameMgr.instance.TalkingData("1201-1450M", "达成");
        }
        else if (DRDataStorageMgr.instance.GetDepth() >= 1451 && DRDataStorageMgr.instance.GetDepth() <= 1700)
        {
            DRGameMgr.instance.TalkingData("1451-1700M", "达成");
        }
        else if (DRDataStorageMgr.instance.GetDepth() >= 1701 && DRDataStorageMgr.instance.GetDepth() <= 1950)
        {
            DRGameMgr.instance.TalkingData("1701-1950M", "达成");
        }
        else if (DRDataStorageMgr.instance.GetDepth() >= 1951 && DRDataStorageMgr.instance.GetDepth() <= 2200)
        {
            DRGameMgr.instance.TalkingData("1951-2200M", "达成");
        }
        else if (DRDataStorageMgr.instance.GetDepth() >= 2201 && DRDataStorageMgr.instance.GetDepth() <= 3000)
        {
            DRGameMgr.instance.TalkingData("2201-3000M", "达成");
        }
        else if (DRDataStorageMgr.instance.GetDepth() >= 3001 && DRDataStorageMgr.instance.GetDepth() <= 4000)
        {
            DRGameMgr.instance.TalkingData("3001-4000M", "达成");
        }
        else if (DRDataStorageMgr.instance.GetDepth() >= 4001 && DRDataStorageMgr.instance.GetDepth() <= 5000)
        {
            DRGameMgr.instance.TalkingData("4001-5000M", "达成");
        }
        else if (DRDataStorageMgr.instance.GetDepth() >= 5001)
        {
            DRGameMgr.instance.TalkingData("5000M以上", "达成");
        }
        // The final labels show the base amount plus all five bonus sources, overwriting whatever
        // a skipped count-up left on screen.
        Depth_Label.text = string.Format("{0:#,0}m", DRDataStorageMgr.instance.GetDepth());
        Gold_Label.text = string.Format("{0:#,0}", resultGold + resultGold_char + resultGold_pet + resultGold_relic + resultGold_item + resultGold_Event);
        Exp_Label.text = string.Format("{0:#,0}", resultExp + resultExp_char + resultExp_pet + resultExp_relic + resultExp_item + resultExp_Event);

        Debug.Log("Depth_Label.text = " + Depth_Label.text);
        Debug.Log("Gold_Label.text = " + Gold_Label.text);
        Debug.Log("Exp_Label.text = " + Exp_Label.text);

        // The same six-part gold total is stored as the final in-game gold, added through
        // DRGameMgr and added to the member record.
        DRDataStorageMgr.instance.SetInGameFinalGold(resultGold + resultGold_char + resultGold_pet + resultGold_relic + resultGold_item + resultGold_Event);

        int tempGold = resultGold + resultGold_char + resultGold_pet + resultGold_relic + resultGold_item + resultGold_Event;
        DRGameMgr.instance.AddGolds(tempGold, true);
        TempMemberInfo.m_iGOLD += tempGold;
        // The experience total is only added to the member record; ExpBarAni derives the new level
        // from it.
        int tempExp = resultExp + resultExp_char +resultExp_pet + resultExp_relic + resultExp_item + resultExp_Event;
        TempMemberInfo.m_iUserExp += tempExp;
        
        

        DRDataStorageMgr.instance.SetMemberInfo(TempMemberInfo, false, false);
        Debug.Log("resultScore====003====== " + resultScore);
        Debug.Log("ScoreAni()================RDataStorageMgr.instance.GetHighScore()" + DRDataStorageMgr.instance.GetHighScore());

        // resultScore already includes every bonus because ScoreAni has run. The comparison is
        // strict, so equalling the high score is not a new record.
        bool bNewRecord = resultScore > DRDataStorageMgr.instance.GetHighScore();
        if (bNewRecord)
        {
            // On a new record the high score, the max-score record and the local best-score entry
            // are all rewritten from this run. The gold and experience copied into the max-score
            // record already include this run's amounts.
            DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.NewHighScoreRecord);

            DRDataStorageMgr.instance.SetHighScore(resultScore);
            Common.Packet.CS_MAX_SCORE_INFO TempMaxScoreInfo = DRDataStorageMgr.instance.GetMaxScoreInfo();
            TempMaxScoreInfo.m_UserLevel = DRDataStorageMgr.instance.GetMemberInfo().m_UserLevel;
            TempMaxScoreInfo.m_iScore = resultScore;
            TempMaxScoreInfo.m_iDepth = DRDataStorageMgr.instance.GetDepth();
            TempMaxScoreInfo.m_iGold = DRDataStorageMgr.instance.GetMemberInfo().m_iGOLD;
            TempMaxScoreInfo.m_iExp = DRDataStorageMgr.instance.GetMemberInfo().m_iUserExp;

            DRDataStorageMgr.instance.SetMaxScoreInfo(TempMaxScoreInfo);

            Common.Packet.CS_BEST_SCORE_INFO TempBestScoreInfo = new Common.Packet.CS_BEST_SCORE_INFO();
            TempBestScoreInfo.m_Score = resultScore;
            Debug.Log("ScoreAni()================TempBestScoreInfo.m_Score " + TempBestScoreInfo.m_Score);
            
            TempBestScoreInfo.m_Level = DRDataStorageMgr.instance.GetMemberInfo().m_UserLevel;
            TempBestScoreInfo.m_Deep = DRDataStorageMgr.instance.GetDepth();
            TempBestScoreInfo.m_CharacterIndex = DRDataStorageMgr.instance.GetEquipItemInfo().m_iCharIndex;
            TempBestScoreInfo.m_PetIndex = DRDataStorageMgr.instance.GetEquipItemInfo().m_iPetIndex;
            TempBestScoreInfo.m_i64Rank = 1;    // 서버에서 넘어오지 않으나 혹시 몰라서 1로 셋팅

            DRDataStorageMgr.instance.SetBestMyScoreInfo(TempBestScoreInfo);
        }
         
        Debug.Log("updateScoreInfo====!DRGameMgr.instance.isFlagPay==" + DRGameMgr.instance.isFlagPay);
        // The score is sent through DRGameMgr only when its isFlagPay flag is set.
        if (DRGameMgr.instance.isFlagPay)
        {
            DRGameMgr.instance.updateScoreInfo(resultScore.ToString());
        }
        
        // Both branches force and then lock the character's and the pet's faces, play one clip on
        // each and queue the pet's idle clip. Only the face, the clips and the record effects
        // differ between them.
        if (bNewRecord)
        {
            New_Record_Sprite.gameObject.SetActive(true);
            New_Record_Effect.SetActive(true);
            New_Record_Effect2.SetActive(true);

            playerFace.ChangeFaceForce(DRPlayerFace.DRPLAYERFACE.DRPLAYERFACE_NEWRECORD);
            playerFace.Lock();
            objInMainMenu.animation.Play("Levelup");
            petFace.ChangeFaceForce(DRPlayerFace.DRPLAYERFACE.DRPLAYERFACE_NEWRECORD);
            petFace.Lock();
            petAnim.PlayAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_EMOTION1, false);
            petAnim.PlayQueueAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_IDLE, false);
            
            yield return new WaitForSeconds(m_fTimeDelay1);
        }
        else
        {                
            playerFace.ChangeFaceForce(DRPlayerFace.DRPLAYERFACE.DRPLAYERFACE_NOTNEWRECORD);
            playerFace.Lock();
            objInMainMenu.animation.Play("caugh");
            petFace.ChangeFaceForce(DRPlayerFace.DRPLAYERFACE.DRPLAYERFACE_NOTNEWRECORD);
            petFace.Lock();
            petAnim.PlayAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_EMOTION3, false);
            petAnim.PlayQueueAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_IDLE, false);
            yield return new WaitForSeconds(m_fTimeDelay1);
        }

        // RankGap is how many list places were gained. Up to three passed rivals are shown,
        // starting at index changeRank and half a second apart, and BeatValue counts the rest.
        // Example: currentRank 7 and changeRank 3 give RankGap 4, a rank label of 4, rivals at
        // indices 3, 4 and 5, BeatValue 1 and 8p gift points.
        if (CheckRankChange() == true)
        {
            Rankup_Panel.SetActive(true);
            DRRankUpInfo tempScript = Rankup_Panel.GetComponent<DRRankUpInfo>();

            int RankGap = currentRank - changeRank;
            int RankGapValue = 0;

            tempScript.myInfo.userName.text = DRPlatformMgr.instance.GetLocalUserInfo().nickName;
            tempScript.myInfo.userProfileImg.url = DRPlatformMgr.instance.GetLocalUserInfo().profileImageUrl;
            tempScript.myInfo.SetScore(resultScore);
            tempScript.RankUpValue1.text = RankGap.ToString();
            tempScript.RankUpValue2.text = (changeRank + 1).ToString();
            if (RankGap == 1)
            {
                SettingUserInfo(tempScript.userInfo2, DRDataStorageMgr.instance.GetBestScoreInfoList()[changeRank]);
                tempScript.userInfo2.gameObject.SetActive(true);
                RankGapValue = RankGap - 1;
            }
            if (RankGap == 2)
            {
                SettingUserInfo(tempScript.userInfo1, DRDataStorageMgr.instance.GetBestScoreInfoList()[changeRank]);
                SettingUserInfo(tempScript.userInfo2, DRDataStorageMgr.instance.GetBestScoreInfoList()[changeRank + 1]);

                tempScript.userInfo1.gameObject.SetActive(true);
                yield return new WaitForSeconds(0.5f);
                tempScript.userInfo2.gameObject.SetActive(true);
                RankGapValue = RankGap - 2;
            }
            if (RankGap >= 3)
            {
                SettingUserInfo(tempScript.userInfo1, DRDataStorageMgr.instance.GetBestScoreInfoList()[changeRank]);
                SettingUserInfo(tempScript.userInfo2, DRDataStorageMgr.instance.GetBestScoreInfoList()[changeRank + 1]);
                SettingUserInfo(tempScript.userInfo3, DRDataStorageMgr.instance.GetBestScoreInfoList()[changeRank + 2]);

                tempScript.userInfo1.gameObject.SetActive(true);
                yield return new WaitForSeconds(0.5f);
                tempScript.userInfo2.gameObject.SetActive(true);
                yield return new WaitForSeconds(0.5f);
                tempScript.userInfo3.gameObject.SetActive(true);
                RankGapValue = RankGap - 3;
            }
            tempScript.BeatValue.text = RankGapValue.ToString();
            tempScript.GiftPointValue.text = (RankGap * 2).ToString() + "p";
        }
        else
        {
            // No rank change means no panel, so the rank step is settled at once. With a panel,
            // CloseRankUpPanel settles it later.
            RankUpState = PopUpState.Pass;
        }

        Debug.Log("PlayResultPanel() =StartCoroutine(ExpBarAni()) ");
        // On a level-up this step waits until the level-up panel has been closed before the
        // coroutine continues.
        yield return StartCoroutine(ExpBarAni());

        // From here on the back button leaves the scene instead of fast-forwarding.
        m_isClickOK = true;
        BackButtonStep = 1;
        Btn_back.SetActive(true);
        Btn_Game.SetActive(true);

        // Below 500 m the item button is offered and from 500 m the character button; neither
        // appears while DRGameMgr.isBase is set.
        if (DRDataStorageMgr.instance.GetDepth() < 500 && !DRGameMgr.instance.isBase)
        {
            Btn_Item.SetActive(true);
        }
        else if (DRDataStorageMgr.instance.GetDepth() >= 500 && !DRGameMgr.instance.isBase)
        {
            Btn_Cha.SetActive(true);
        }

        // Guests skip the quest updates and the first-purchase popup.
        if (!DRDataStorageMgr.instance.IsGuest())
        {
            DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.InGameMineral);
            Debug.Log("SEND_PACKET_CG_GAME_END_GAME_SYN ===========QuestUpdate========DRQuestData.QuestFuncType.InGameDepth ");
            DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.InGameDepth);
            DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.InGameRelicPoint);
            DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.InGameFeverPlay);
            DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.InGameOxygenPoint);
            DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.InGameKillMonster);
            DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.InGameTile);
            DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.InGameAvatarBreak);
            DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.InGameRandomBox);
            DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.InGameCharacterStateChange);
            DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.InGameScore);
            DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.InGamePlayCount);
            DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.NewHighScoreRecord);
            DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.InGameGold);
            // The first-purchase window opens one second later, and only while GetIsGift004
            // returns 0.
            if (DRDataStorageMgr.instance.GetIsGift004() == 0)
            {
                StartCoroutine(CheckMainAppearSpotWindow());
            }
        }
    }

    #region 최초구매팝업
    IEnumerator CheckMainAppearSpotWindow()
    {
        yield return new WaitForSeconds(1f);
        First_buy.SetActive(true);
    }

    /// <summary>
    /// Goes through BackButtonClicks. After the sequence has finished and BackButtonStep is 1, this
    /// leaves the result scene with DRGameMgr.State 3.
    /// </summary>
    public void Buy()
    {
        BackButtonClicks();
    }

    public void Close()
    {
        First_buy.SetActive(false);
    }
    #endregion

    /// <summary>
    /// Polls every 0.3 s until neither popup state is None. All four settled combinations lead to
    /// the same action: the tag-play popup opens when a tag-play friend id is stored, and the loop
    /// then ends.
    /// </summary>
    IEnumerator CheckTagPlayPopUp()
    { 
        while(true)
        {
            yield return new WaitForSeconds(0.3f);

            if(LevelUpState == PopUpState.Pass && RankUpState == PopUpState.Pass)
            {
                if(DRDataStorageMgr.instance.GetTagPlayFriendPlatformID() != string.Empty)
                {
                    OnPopMessage(DRPopupInfo.ResultPopupState.TagPlay, 0);
                }
                else
                {
                    // 태그 플레이 하는 유저가 없다
                }
                break;
            }
            else if(LevelUpState == PopUpState.CloseButtonWait && RankUpState == PopUpState.CloseButtonWait)
            {
                if (DRDataStorageMgr.instance.GetTagPlayFriendPlatformID() != string.Empty)
                {
                    OnPopMessage(DRPopupInfo.ResultPopupState.TagPlay, 0);
                }
                else
                {
                    // 태그 플레이 하는 유저가 없다

                }
                break;
            }
            else if(LevelUpState == PopUpState.CloseButtonWait && RankUpState == PopUpState.Pass)
            {
                if (DRDataStorageMgr.instance.GetTagPlayFriendPlatformID() != string.Empty)
                {
                    OnPopMessage(DRPopupInfo.ResultPopupState.TagPlay, 0);
                }
                else
                {
                    // 태그 플레이 하는 유저가 없다
                }
                break;
            }
            else if (LevelUpState == PopUpState.Pass && RankUpState == PopUpState.CloseButtonWait)
            {
                if (DRDataStorageMgr.instance.GetTagPlayFriendPlatformID() != string.Empty)
                {
                    OnPopMessage(DRPopupInfo.ResultPopupState.TagPlay, 0);
                }
                else
                {
                    // 태그 플레이 하는 유저가 없다
                }
                break;
            }
            
        }
        yield return null;
    }

    #region 스코어 연출
    /// <summary>
    /// Counts the score up one digit place at a time, ones place first. For place N it shows sprite
    /// Sprite0N with the digit image for TempCount, stepping TempCount up while cipher, which grows
    /// by 10^(N-1) per step, is below the score modulo 10^N. For 305: place 1 shows 0 to 5, place 2
    /// is already matched and stays 0, and place 3 shows 0 to 3 as cipher goes 105, 205, 305. Place
    /// 4 then exceeds the three digits and the loop ends, leaving 3 0 5.
    /// </summary>
    IEnumerator ScoreAni()
    {
        int CountLength = strScore.Length;
        int ShowCurLength = 1;
        int cipher = 0;
        int TempCount = 0;

        while (true)
        {
            // Shifts the whole digit group to match how many places are showing; counts above 8
            // leave it where it is.
            switch (ShowCurLength)
            {
                case 1:
                    Score_Sprite.transform.localPosition = new Vector3(-178f, -120f, 0f);
                    break;
                case 2:
                    Score_Sprite.transform.localPosition = new Vector3(-160f, -120f, 0f);
                    break;
                case 3:
                    Score_Sprite.transform.localPosition = new Vector3(-135f, -120f, 0f);
                    break;
                case 4:
                    Score_Sprite.transform.localPosition = new Vector3(-95f, -120f, 0f);
                    break;
                case 5:
                    Score_Sprite.transform.localPosition = new Vector3(-80f, -120f, 0f);
                    break;
                case 6:
                    Score_Sprite.transform.localPosition = new Vector3(-60f, -120f, 0f);
                    break;
                case 7:
                    Score_Sprite.transform.localPosition = new Vector3(-35f, -120f, 0f);
                    break;
                case 8:
                    Score_Sprite.transform.localPosition = new Vector3(-10f, -120f, 0f);
                    break;
            }

            if (ShowCurLength > CountLength)
            {
                break;
            }
            // Extra child sprites are switched on when the fourth and seventh places first appear.
            if (ShowCurLength == 4)
            {
                Score_Sprite.transform.FindChild("Sprite1").gameObject.SetActive(true);
            }
            else if (ShowCurLength == 7)
            {
                Score_Sprite.transform.FindChild("Sprite2").gameObject.SetActive(true);
            }
            Score_Sprite.transform.FindChild(string.Format("Sprite0{0}", ShowCurLength)).gameObject.SetActive(true);
            Score_Sprite.transform.FindChild(string.Format("Sprite0{0}", ShowCurLength)).GetComponent<UISprite>().spriteName = string.Format("Img_ranking_score_{0}", TempCount);

            // A place is finished once cipher covers the score modulo 10^N, so a zero digit
            // finishes without any wait.
            if (resultScore % (int)Mathf.Pow(10, ShowCurLength) <= cipher)
            {
                TempCount = 0;
                ShowCurLength++;
                continue;
            }
            else
            {
                cipher += (int)Mathf.Pow(10, ShowCurLength - 1);
                TempCount++;

                // Each visible step waits ScoreSpeed and plays the tick sound when sound effects
                // are on. With ScoreSpeed zeroed by the back button, each wait still takes a
                // frame.
                yield return new WaitForSeconds(ScoreSpeed);
                if (DRDataStorageMgr.instance.SFX_State())
                {
                    scoreUp.Play();
                }
            }

        }


        // 깊이 추가 보너스 점수
        yield return new WaitForSeconds(m_fTimeDelay2);

        // Second pass adds the depth bonus. The new total is counted again from place 1, while
        // ShowPreLength keeps the group at its old placement until the new count passes the old
        // digit count.
        int ShowPreLength = ShowCurLength;
        resultScore = DepthBonus + resultScore;
        strScore = resultScore.ToString();

        CountLength = strScore.Length;
        ShowCurLength = 1;
        TempCount = 0;
        cipher = 0;

        while (true)
        {
            switch (ShowPreLength)
            {
                case 1:
                    Score_Sprite.transform.localPosition = new Vector3(-178f, -120f, 0f);
                    break;
                case 2:
                    Score_Sprite.transform.localPosition = new Vector3(-160f, -120f, 0f);
                    break;
                case 3:
                    Score_Sprite.transform.localPosition = new Vector3(-135f, -120f, 0f);
                    break;
                case 4:
                    Score_Sprite.transform.localPosition = new Vector3(-95f, -120f, 0f);
                    break;
                case 5:
                    Score_Sprite.transform.localPosition = new Vector3(-80f, -120f, 0f);
                    break;
                case 6:
                    Score_Sprite.transform.localPosition = new Vector3(-60f, -120f, 0f);
                    break;
                case 7:
                    Score_Sprite.transform.localPosition = new Vector3(-35f, -120f, 0f);
                    break;
                case 8:
                    Score_Sprite.transform.localPosition = new Vector3(-10f, -120f, 0f);
                    break;
            }

            if (ShowCurLength > CountLength)
            {
                break;
            }
            if (ShowCurLength == 4)
            {
                Score_Sprite.transform.FindChild("Sprite1").gameObject.SetActive(true);
            }
            else if (ShowCurLength == 7)
            {
                Score_Sprite.transform.FindChild("Sprite2").gameObject.SetActive(true);
            }
            Score_Sprite.transform.FindChild(string.Format("Sprite0{0}", ShowCurLength)).gameObject.SetActive(true);
            Score_Sprite.transform.FindChild(string.Format("Sprite0{0}", ShowCurLength)).GetComponent<UISprite>().spriteName = string.Format("Img_ranking_score_{0}", TempCount);

            if (resultScore % (int)Mathf.Pow(10, ShowCurLength) <= cipher)
            {
                TempCount = 0;

                if (ShowPreLength < ShowCurLength)
                {
                    ShowPreLength++;
                }
                ShowCurLength++;
                continue;
            }
            else
            {
                cipher += (int)Mathf.Pow(10, ShowCurLength - 1);
                TempCount++;

                yield return new WaitForSeconds(ScoreSpeed);
                if (DRDataStorageMgr.instance.SFX_State())
                {
                    scoreUp.Play();
                }
            }

        }

        // The depth bonus caption, taken from message 610, appears after its count-up.
        DepthBonus_Label.text = DRNotiMessage.instance.GetMessage(610);
        DepthBonus_Label.gameObject.SetActive(true);


        yield return new WaitForSeconds(m_fTimeDelay2 + 0.3f);
        // The level and item bonuses are counted as two more passes, level first. The level
        // caption appears after the first pass, and the item pass only runs for a positive item
        // bonus. After all passes resultScore is base + depth + level + item bonus.
        if (bonusResultScore_LV + bonusResultScore_Item > 0)
        {
            DepthBonus_Label.gameObject.SetActive(false);
            ShowPreLength = ShowCurLength;

            resultScore = bonusResultScore_LV + resultScore;
            strScore = resultScore.ToString();

            CountLength = strScore.Length;
            ShowCurLength = 1;
            TempCount = 0;
            cipher = 0;

            while (true)
            {
                switch (ShowPreLength)
                {
                    case 1:
                        Score_Sprite.transform.localPosition = new Vector3(-178f, -120f, 0f);
                        break;
                    case 2:
                        Score_Sprite.transform.localPosition = new Vector3(-160f, -120f, 0f);
                        break;
                    case 3:
                        Score_Sprite.transform.localPosition = new Vector3(-135f, -120f, 0f);
                        break;
                    case 4:
                        Score_Sprite.transform.localPosition = new Vector3(-95f, -120f, 0f);
                        break;
                    case 5:
                        Score_Sprite.transform.localPosition = new Vector3(-80f, -120f, 0f);
                        break;
                    case 6:
                        Score_Sprite.transform.localPosition = new Vector3(-60f, -120f, 0f);
                        break;
                    case 7:
                        Score_Sprite.transform.localPosition = new Vector3(-35f, -120f, 0f);
                        break;
                    case 8:
                        Score_Sprite.transform.localPosition = new Vector3(-10f, -120f, 0f);
                        break;
                }

                if (ShowCurLength > CountLength)
                {
                    break;
                }
                if (ShowCurLength == 4)
                {
                    Score_Sprite.transform.FindChild("Sprite1").gameObject.SetActive(true);
                }
                else if (ShowCurLength == 7)
                {
                    Score_Sprite.transform.FindChild("Sprite2").gameObject.SetActive(true);
                }
                Score_Sprite.transform.FindChild(string.Format("Sprite0{0}", ShowCurLength)).gameObject.SetActive(true);
                Score_Sprite.transform.FindChild(string.Format("Sprite0{0}", ShowCurLength)).GetComponent<UISprite>().spriteName = string.Format("Img_ranking_score_{0}", TempCount);
                if (resultScore % (int)Mathf.Pow(10, ShowCurLength) <= cipher)
                {
                    TempCount = 0;
                    if (ShowPreLength < ShowCurLength)
                    {
                        ShowPreLength++;
                    }
                    ShowCurLength++;
                    continue;
                }
                else
                {
                    cipher += (int)Mathf.Pow(10, ShowCurLength - 1);
                    TempCount++;

                    yield return new WaitForSeconds(ScoreSpeed);
                    if (DRDataStorageMgr.instance.SFX_State())
                    {
                        scoreUp.Play();
                    }
                }
            }

            SocreBonus_Label.gameObject.SetActive(true);

            yield return new WaitForSeconds(m_fTimeDelay2);



            if (bonusResultScore_Item > 0)
            {
                ShowPreLength = ShowCurLength;

                resultScore = bonusResultScore_Item + resultScore;
                strScore = resultScore.ToString();

                CountLength = strScore.Length;
                ShowCurLength = 1;
                TempCount = 0;
                cipher = 0;

                while (true)
                {
                    switch (ShowPreLength)
                    {
                        case 1:
                            Score_Sprite.transform.localPosition = new Vector3(-178f, -120f, 0f);
                            break;
                        case 2:
                            Score_Sprite.transform.localPosition = new Vector3(-160f, -120f, 0f);
                            break;
                        case 3:
                            Score_Sprite.transform.localPosition = new Vector3(-135f, -120f, 0f);
                            break;
                        case 4:
                            Score_Sprite.transform.localPosition = new Vector3(-95f, -120f, 0f);
                            break;
                        case 5:
                            Score_Sprite.transform.localPosition = new Vector3(-80f, -120f, 0f);
                            break;
                        case 6:
                            Score_Sprite.transform.localPosition = new Vector3(-60f, -120f, 0f);
                            break;
                        case 7:
                            Score_Sprite.transform.localPosition = new Vector3(-35f, -120f, 0f);
                            break;
                        case 8:
                            Score_Sprite.transform.localPosition = new Vector3(-10f, -120f, 0f);
                            break;
                    }

                    if (ShowCurLength > CountLength)
                    {
                        break;
                    }
                    if (ShowCurLength == 4)
                    {
                        Score_Sprite.transform.FindChild("Sprite1").gameObject.SetActive(true);
                    }
                    else if (ShowCurLength == 7)
                    {
                        Score_Sprite.transform.FindChild("Sprite2").gameObject.SetActive(true);
                    }
                    Score_Sprite.transform.FindChild(string.Format("Sprite0{0}", ShowCurLength)).gameObject.SetActive(true);
                    Score_Sprite.transform.FindChild(string.Format("Sprite0{0}", ShowCurLength)).GetComponent<UISprite>().spriteName = string.Format("Img_ranking_score_{0}", TempCount);
                    if (resultScore % (int)Mathf.Pow(10, ShowCurLength) <= cipher)
                    {
                        TempCount = 0;
                        if (ShowPreLength < ShowCurLength)
                        {
                            ShowPreLength++;
                        }
                        ShowCurLength++;
                        continue;
                    }
                    else
                    {
                        cipher += (int)Mathf.Pow(10, ShowCurLength - 1);
                        TempCount++;

                        yield return new WaitForSeconds(ScoreSpeed);
                        if (DRDataStorageMgr.instance.SFX_State())
                        {
                            scoreUp.Play();
                        }
                    }
                }
            }
        }
    }
    #endregion

    #region 깊이 연출

    /// <summary>
    /// Counts the depth label up with the same place scheme as ScoreAni, but shows the running
    /// cipher value itself. strDepth ends in "m", hence the length minus one. Depth 120 shows 10m,
    /// 20m, then 120m: place 1 is already matched because its digit is 0, place 2 takes two steps
    /// and place 3 one step of 100. m_isClickOK stops the count where it stands, and
    /// PlayResultPanel writes the full value later.
    /// </summary>
    IEnumerator DepthAni()
    {
        int CountLength = strDepth.Length;
        CountLength--;
        int ShowCurLength = 1;
        int cipher = 0;

        while (true)
        {
            string TempLabelString;

            if (ShowCurLength > CountLength || m_isClickOK)
            {
                TempLabelString = string.Format("{0:#,0}", strScore);
                break;
            }
            if (DRDataStorageMgr.instance.GetDepth() % (int)Mathf.Pow(10, ShowCurLength) <= cipher)
            {
                ShowCurLength++;
                continue;
            }
            else
            {
                cipher += (int)Mathf.Pow(10, ShowCurLength - 1);

                TempLabelString = string.Format("{0:#,0}", cipher);
                TempLabelString += "m";

                yield return new WaitForSeconds(ScoreSpeed);
                if (DRDataStorageMgr.instance.SFX_State())
                {
                    scoreUp.Play();
                }
            }

            Depth_Label.text = TempLabelString;
        }
    }
    #endregion

    #region 골드 연출
    /// <summary>
    /// Same count-up as DepthAni over resultGold, without a unit. 1,250 gold shows 10, 20, 30, 40,
    /// 50, 150, 250 and then 1,250, grouped by the "#,0" format.
    /// </summary>
    IEnumerator GoldAni()
    {
        int CountLength = strGold.Length;
        int ShowCurLength = 1;
        int cipher = 0;

        while (true)
        {
            string TempLabelString;

            if (ShowCurLength > CountLength || m_isClickOK)
            {
                TempLabelString = string.Format("{0:#,0}", strScore);

                break;
            }
            if (resultGold % (int)Mathf.Pow(10, ShowCurLength) <= cipher)
            {
                ShowCurLength++;
                continue;
            }
            else
            {
                cipher += (int)Mathf.Pow(10, ShowCurLength - 1);

                TempLabelString = string.Format("{0:#,0}", cipher);

                yield return new WaitForSeconds(ScoreSpeed);
                if (DRDataStorageMgr.instance.SFX_State())
                {
                    scoreUp.Play();
                }
            }

            Gold_Label.text = TempLabelString;
        }
    }
    #endregion

    #region 아이템 획득 골드 연출
    /// <summary>
    /// Adds the gold bonuses to the label one source at a time. Each active source shows its slot
    /// icon. Unless the animation is skipped, it then waits ResultIconDelay, turns on its effect
    /// and icon, restarts Result_Plus, waits ResultAniDelay, and counts up from the running total
    /// by that source's amount. When skipped, only the icons appear, and PlayResultPanel later
    /// overwrites the label with the full total.
    /// </summary>
    IEnumerator IncreseGoldAni()
    {
        int CountLength = ShowGoldText.ToString().Length;
        string TempLabelString = string.Format("{0:#,0}", ShowGoldText);
        int ShowCurLength = 1;
        int cipher = 0;
        int TempGold = 0;


        if (bGold_Rate_Character)
        {
            ResultSlotGold_Cha.SetActive(true);
            if (!m_isClickOK)
            {
                // 아이콘 연출
                yield return new WaitForSeconds(ResultIconDelay);
                GoldEffect1.SetActive(true);
                ResultGold.transform.FindChild("Jun_Result_Gold_01").gameObject.SetActive(true);
                // Deactivating first makes the activation below run the object's enable-time
                // behaviour again even if it was already on.
                ResultGold.transform.FindChild("Result_Plus").gameObject.SetActive(false);
                ResultGold.transform.FindChild("Result_Plus").gameObject.SetActive(true);

                yield return new WaitForSeconds(ResultAniDelay);

                // 증가수치 연출
                TempGold = ShowGoldText;
                // The label counts from TempGold, the previous running total, to the new total.
                // The place test uses only the bonus amount, so places above the bonus digits
                // finish at once: 1,500 plus 150 shows 1,510 to 1,550, then 1,650, and the fourth
                // place ends without a step.
                ShowGoldText += (int)Cha_GetRate_Gold;
                CountLength = ShowGoldText.ToString().Length;
                ShowCurLength = 1;
                cipher = 0;

                while (true)
                {
                    if (ShowCurLength > CountLength || m_isClickOK)
                    {
                        TempLabelString = string.Format("{0:#,0}", ShowGoldText);
                        break;
                    }
                    if ((int)Cha_GetRate_Gold % (int)Mathf.Pow(10, ShowCurLength) <= cipher)
                    {
                        ShowCurLength++;
                        continue;
                    }
                    else
                    {
                        cipher += (int)Mathf.Pow(10, ShowCurLength - 1);

                        TempLabelString = string.Format("{0:#,0}", TempGold + cipher);
                        yield return new WaitForSeconds(ScoreSpeed);
                        if (DRDataStorageMgr.instance.SFX_State())
                        {
                            scoreUp.Play();
                        }
                    }
                    Gold_Label.text = TempLabelString;
                }
            }
        }
        if (bGold_Rate_Pet)
        {
            ResultSlotGold_Pet.SetActive(true);
            if (!m_isClickOK)
            {
                // 아이콘 연출
                yield return new WaitForSeconds(ResultIconDelay);
                GoldEffect2.SetActive(true);
                ResultGold.transform.FindChild("Jun_Result_Gold_02").gameObject.SetActive(true);
                ResultGold.transform.FindChild("Result_Plus").gameObject.SetActive(false);
                ResultGold.transform.FindChild("Result_Plus").gameObject.SetActive(true);

                yield return new WaitForSeconds(ResultAniDelay);

                // 증가수치 연출
                TempGold = ShowGoldText;
                ShowGoldText += (int)Pet_GetRate_Gold;
                CountLength = ShowGoldText.ToString().Length;
                ShowCurLength = 1;
                cipher = 0;

                while (true)
                {
                    if (ShowCurLength > CountLength || m_isClickOK)
                    {
                        TempLabelString = string.Format("{0:#,0}", ShowGoldText);
                        break;
                    }
                    if ((int)Pet_GetRate_Gold % (int)Mathf.Pow(10, ShowCurLength) <= cipher)
                    {
                        ShowCurLength++;
                        continue;
                    }
                    else
                    {
                        cipher += (int)Mathf.Pow(10, ShowCurLength - 1);

                        TempLabelString = string.Format("{0:#,0}", TempGold + cipher);
                        yield return new WaitForSeconds(ScoreSpeed);
                        if (DRDataStorageMgr.instance.SFX_State())
                        {
                            scoreUp.Play();
                        }
                    }

                    Gold_Label.text = TempLabelString;
                }
            }
        }
        if (bGold_Rate_Relic)
        {
            ResultSlotGold_Relic.SetActive(true);
            if (!m_isClickOK)
            {
                // 아이콘 연출
                yield return new WaitForSeconds(ResultIconDelay);
                GoldEffect3.SetActive(true);
                ResultGold.transform.FindChild("Jun_Result_Gold_03").gameObject.SetActive(true);
                ResultGold.transform.FindChild("Result_Plus").gameObject.SetActive(false);
                ResultGold.transform.FindChild("Result_Plus").gameObject.SetActive(true);

                yield return new WaitForSeconds(ResultAniDelay);

                // 증가수치 연출
                TempGold = ShowGoldText;
                ShowGoldText += (int)Relic_GetRate_Gold;
                CountLength = ShowGoldText.ToString().Length;
                ShowCurLength = 1;
                cipher = 0;

                while (true)
                {
                    if (ShowCurLength > CountLength || m_isClickOK)
                    {
                        TempLabelString = string.Format("{0:#,0}", ShowGoldText);
                        break;
                    }
                    if ((int)Relic_GetRate_Gold % (int)Mathf.Pow(10, ShowCurLength) <= cipher)
                    {
                        ShowCurLength++;
                        continue;
                    }
                    else
                    {
                        cipher += (int)Mathf.Pow(10, ShowCurLength - 1);

                        TempLabelString = string.Format("{0:#,0}", TempGold + cipher);
                        yield return new WaitForSeconds(ScoreSpeed);
                        if (DRDataStorageMgr.instance.SFX_State())
                        {
                            scoreUp.Play();
                        }
                    }

                    Gold_Label.text = TempLabelString;
                }
            }
        }
        if (bGold_Rate_Item)
        {
            ResultSlotGold_Item.SetActive(true);
            if (!m_isClickOK)
            {
                // 아이콘 연출
                yield return new WaitForSeconds(ResultIconDelay);
                GoldEffect4.SetActive(true);
                ResultGold.transform.FindChild("Jun_Result_Gold_04").gameObject.SetActive(true);
                ResultGold.transform.FindChild("Result_Plus").gameObject.SetActive(false);
                ResultGold.transform.FindChild("Result_Plus").gameObject.SetActive(true);

                yield return new WaitForSeconds(ResultAniDelay);

                // 증가수치 연출
                TempGold = ShowGoldText;
                ShowGoldText += (int)Item_GetRate_Gold;
                CountLength = ShowGoldText.ToString().Length;
                ShowCurLength = 1;
                cipher = 0;

                while (true)
                {
                    if (ShowCurLength > CountLength || m_isClickOK)
                    {
                        TempLabelString = string.Format("{0:#,0}", ShowGoldText);
                        break;
                    }
                    if ((int)Item_GetRate_Gold % (int)Mathf.Pow(10, ShowCurLength) <= cipher)
                    {
                        ShowCurLength++;
                        continue;
                    }
                    else
                    {
                        cipher += (int)Mathf.Pow(10, ShowCurLength - 1);

                        TempLabelString = string.Format("{0:#,0}", TempGold + cipher);
                        yield return new WaitForSeconds(ScoreSpeed);
                        if (DRDataStorageMgr.instance.SFX_State())
                        {
                            scoreUp.Play();
                        }
                    }

                    Gold_Label.text = TempLabelString;
                }
            }
        }
        if (bGold_Rate_Event)
        {
            ResultSlotGold_Event.SetActive(true);
            if (!m_isClickOK)
            {
                // 아이콘 연출
                yield return new WaitForSeconds(ResultIconDelay);
                GoldEffect5.SetActive(true);
                ResultGold.transform.FindChild("Jun_Result_Gold_05").gameObject.SetActive(true);
                ResultGold.transform.FindChild("Result_Plus").gameObject.SetActive(false);
                ResultGold.transform.FindChild("Result_Plus").gameObject.SetActive(true);

                yield return new WaitForSeconds(ResultAniDelay);

                // 증가수치 연출
                TempGold = ShowGoldText;
                ShowGoldText += (int)Event_GetRate_Gold;
                CountLength = ShowGoldText.ToString().Length;
                ShowCurLength = 1;
                cipher = 0;

                while (true)
                {
                    if (ShowCurLength > CountLength || m_isClickOK)
                    {
                        TempLabelString = string.Format("{0:#,0}", ShowGoldText);
                        break;
                    }
                    if ((int)Event_GetRate_Gold % (int)Mathf.Pow(10, ShowCurLength) <= cipher)
                    {
                        ShowCurLength++;
                        continue;
                    }
                    else
                    {
                        cipher += (int)Mathf.Pow(10, ShowCurLength - 1);

                        TempLabelString = string.Format("{0:#,0}", TempGold + cipher);
                        yield return new WaitForSeconds(ScoreSpeed);
                        if (DRDataStorageMgr.instance.SFX_State())
                        {
                            scoreUp.Play();
                        }
                    }

                    Gold_Label.text = TempLabelString;
                }
            }
        }
		

        yield return null;
    }
    #endregion

    #region 경험치 연출
    /// <summary>
    /// Same count-up as GoldAni over resultExp, drawn on the experience label.
    /// </summary>
    IEnumerator ExpAni()
    {
        int CountLength = strExp.Length;
        int ShowCurLength = 1;
        int cipher = 0;

        while (true)
        {
            string TempLabelString;

            if (ShowCurLength > CountLength || m_isClickOK)
            {
                TempLabelString = string.Format("{0:#,0}", strScore);

                break;
            }
            if (resultExp % (int)Mathf.Pow(10, ShowCurLength) <= cipher)
            {
                ShowCurLength++;
                continue;
            }
            else
            {
                cipher += (int)Mathf.Pow(10, ShowCurLength - 1);

                TempLabelString = string.Format("{0:#,0}", cipher);
                yield return new WaitForSeconds(ScoreSpeed);
                if (DRDataStorageMgr.instance.SFX_State())
                {
                    scoreUp.Play();
                }
            }

            Exp_Label.text = TempLabelString;
        }
    }
    #endregion

    #region 경험치 획득 연출
    /// <summary>
    /// Experience counterpart of IncreseGoldAni, using the EXP slots, effects and Jun_Result_Exp
    /// icons and adding each source's amount to ShowEXPText.
    /// </summary>
    IEnumerator IncreseExpAni()
    {
        int CountLength = ShowEXPText.ToString().Length;
        string TempLabelString = string.Format("{0:#,0}", ShowEXPText);
        int ShowCurLength = 1;
        int cipher = 0;
        int TempExp = 0;

        if (bEXP_Rate_Character)
        {
            ResultSlotEXP_Cha.SetActive(true);
            if (!m_isClickOK)
            {
                // 아이콘 연출
                yield return new WaitForSeconds(ResultIconDelay);
                EXPEffect1.SetActive(true);
                ResultEXP.transform.FindChild("Jun_Result_Exp_01").gameObject.SetActive(true);
                ResultEXP.transform.FindChild("Result_Plus").gameObject.SetActive(false);
                ResultEXP.transform.FindChild("Result_Plus").gameObject.SetActive(true);

                yield return new WaitForSeconds(ResultAniDelay);


                // 증가수치 연출
                TempExp = ShowEXPText;
                ShowEXPText += (int)Cha_GetRate_EXP;
                CountLength = ShowEXPText.ToString().Length;
                ShowCurLength = 1;
                cipher = 0;

                while (true)
                {
                    if (ShowCurLength > CountLength || m_isClickOK)
                    {
                        TempLabelString = string.Format("{0:#,0}", ShowEXPText);
                        break;
                    }
                    if ((int)Cha_GetRate_EXP % (int)Mathf.Pow(10, ShowCurLength) <= cipher)
                    {
                        ShowCurLength++;
                        continue;
                    }
                    else
                    {
                        cipher += (int)Mathf.Pow(10, ShowCurLength - 1);

                        TempLabelString = string.Format("{0:#,0}", TempExp + cipher);
                        yield return new WaitForSeconds(ScoreSpeed);
                        if (DRDataStorageMgr.instance.SFX_State())
                        {
                            scoreUp.Play();
                        }
                    }
                    Exp_Label.text = TempLabelString;
                }
            }
        }
        if (bEXP_Rate_Pet)
        {
            ResultSlotEXP_Pet.SetActive(true);
            if (!m_isClickOK)
            {
                // 아이콘 연출
                yield return new WaitForSeconds(ResultIconDelay);
                EXPEffect2.SetActive(true);
                ResultEXP.transform.FindChild("Jun_Result_Exp_02").gameObject.SetActive(true);
                ResultEXP.transform.FindChild("Result_Plus").gameObject.SetActive(false);
                ResultEXP.transform.FindChild("Result_Plus").gameObject.SetActive(true);

                yield return new WaitForSeconds(ResultAniDelay);

                // 증가수치 연출
                TempExp = ShowEXPText;
                ShowEXPText += (int)Pet_GetRate_EXP;
                CountLength = ShowEXPText.ToString().Length;
                ShowCurLength = 1;
                cipher = 0;

                while (true)
                {
                    if (ShowCurLength > CountLength || m_isClickOK)
                    {
                        TempLabelString = string.Format("{0:#,0}", ShowEXPText);
                        break;
                    }
                    if ((int)Pet_GetRate_EXP % (int)Mathf.Pow(10, ShowCurLength) <= cipher)
                    {
                        ShowCurLength++;
                        continue;
                    }
                    else
                    {
                        cipher += (int)Mathf.Pow(10, ShowCurLength - 1);

                        TempLabelString = string.Format("{0:#,0}", TempExp + cipher);
                        yield return new WaitForSeconds(ScoreSpeed);
                        if (DRDataStorageMgr.instance.SFX_State())
                        {
                            scoreUp.Play();
                        }
                    }
                    Exp_Label.text = TempLabelString;
                }
            }

        }
        if (bEXP_Rate_Relic)
        {
            ResultSlotEXP_Relic.SetActive(true);
            if (!m_isClickOK)
            {
                // 아이콘 연출
                yield return new WaitForSeconds(ResultIconDelay);
                EXPEffect3.SetActive(true);
                ResultEXP.transform.FindChild("Jun_Result_Exp_03").gameObject.SetActive(true);
                ResultEXP.transform.FindChild("Result_Plus").gameObject.SetActive(false);
                ResultEXP.transform.FindChild("Result_Plus").gameObject.SetActive(true);

                yield return new WaitForSeconds(ResultAniDelay);

                // 증가수치 연출
                TempExp = ShowEXPText;
                ShowEXPText += (int)Relic_GetRate_EXP;
                CountLength = ShowEXPText.ToString().Length;
                ShowCurLength = 1;
                cipher = 0;

                while (true)
                {
                    if (ShowCurLength > CountLength || m_isClickOK)
                    {
                        TempLabelString = string.Format("{0:#,0}", ShowEXPText);
                        break;
                    }
                    if ((int)Relic_GetRate_EXP % (int)Mathf.Pow(10, ShowCurLength) <= cipher)
                    {
                        ShowCurLength++;
                        continue;
                    }
                    else
                    {
                        cipher += (int)Mathf.Pow(10, ShowCurLength - 1);

                        TempLabelString = string.Format("{0:#,0}", TempExp + cipher);
                        yield return new WaitForSeconds(ScoreSpeed);
                        if (DRDataStorageMgr.instance.SFX_State())
                        {
                            scoreUp.Play();
                        }
                    }
                    Exp_Label.text = TempLabelString;
                }
            }

        }
        if (bEXP_Rate_Item)
        {
            ResultSlotEXP_Item.SetActive(true);
            if (!m_isClickOK)
            {
                // 아이콘 연출
                yield return new WaitForSeconds(ResultIconDelay);
                EXPEffect4.SetActive(true);
                ResultEXP.transform.FindChild("Jun_Result_Exp_04").gameObject.SetActive(true);
                ResultEXP.transform.FindChild("Result_Plus").gameObject.SetActive(false);
                ResultEXP.transform.FindChild("Result_Plus").gameObject.SetActive(true);

                yield return new WaitForSeconds(ResultAniDelay);

                // 증가수치 연출
                TempExp = ShowEXPText;
                ShowEXPText += (int)Item_GetRate_EXP;
                CountLength = ShowEXPText.ToString().Length;
                ShowCurLength = 1;
                cipher = 0;

                while (true)
                {
                    if (ShowCurLength > CountLength)
                    {
                        TempLabelString = string.Format("{0:#,0}", ShowEXPText);
                        break;
                    }
                    if ((int)Item_GetRate_EXP % (int)Mathf.Pow(10, ShowCurLength) <= cipher)
                    {
                        ShowCurLength++;
                        continue;
                    }
                    else
                    {
                        cipher += (int)Mathf.Pow(10, ShowCurLength - 1);

                        TempLabelString = string.Format("{0:#,0}", TempExp + cipher);
                        yield return new WaitForSeconds(ScoreSpeed);
                        if (DRDataStorageMgr.instance.SFX_State())
                        {
                            scoreUp.Play();
                        }
                    }
                    Exp_Label.text = TempLabelString;
                }
            }
        }
        if (bEXP_Rate_Event)
        {
            ResultSlotEXP_Event.SetActive(true);
            if (!m_isClickOK)
            {
                // 아이콘 연출
                yield return new WaitForSeconds(ResultIconDelay);
                EXPEffect5.SetActive(true);
                ResultEXP.transform.FindChild("Jun_Result_Exp_05").gameObject.SetActive(true);
                ResultEXP.transform.FindChild("Result_Plus").gameObject.SetActive(false);
                ResultEXP.transform.FindChild("Result_Plus").gameObject.SetActive(true);

                yield return new WaitForSeconds(ResultAniDelay);

                // 증가수치 연출
                TempExp = ShowEXPText;
                ShowEXPText += (int)Event_GetRate_EXP;
                CountLength = ShowEXPText.ToString().Length;
                ShowCurLength = 1;
                cipher = 0;

                while (true)
                {
                    if (ShowCurLength > CountLength)
                    {
                        TempLabelString = string.Format("{0:#,0}", ShowEXPText);
                        break;
                    }
                    if ((int)Event_GetRate_EXP % (int)Mathf.Pow(10, ShowCurLength) <= cipher)
                    {
                        ShowCurLength++;
                        continue;
                    }
                    else
                    {
                        cipher += (int)Mathf.Pow(10, ShowCurLength - 1);

                        TempLabelString = string.Format("{0:#,0}", TempExp + cipher);
                        yield return new WaitForSeconds(ScoreSpeed);
                        if (DRDataStorageMgr.instance.SFX_State())
                        {
                            scoreUp.Play();
                        }
                    }
                    Exp_Label.text = TempLabelString;
                }
            }
        }

        yield return null;
    }
    #endregion

    #region 경험치바 연출
    /// <summary>
    /// Works out the level reached from the member record's total experience and stores it. It
    /// animates the bar from the pre-run fill toward the new fill within the old level, and on a
    /// level-up opens the panel and waits inside DelayLevelUpPanel.
    /// </summary>
    IEnumerator ExpBarAni()
    {
        int preLevel = DRDataStorageMgr.instance.GetCurLevel();
        int level = DRDataStorageMgr.instance.GetMemberInfo().m_UserLevel;
        int preExp = DRDataStorageMgr.instance.GetCurExp();
        int exp = DRDataStorageMgr.instance.GetMemberInfo().m_iUserExp;

        // Levels are only advanced below level 35. With caps of 1000 for level 5, 1500 for level 6
        // and 2100 for level 7, a total of 1600 from level 5 goes: the first test moves to 6, the
        // loop moves to 7, and 2100 is not below 1600, so the level is 7. Every level reached has
        // to be a key of expTable.
        if (level < 35)
        {
            if (expTable[preLevel].cLV_max < exp)
            {
                level++;
            }

            while (expTable[level].cLV_max < exp)
            {
                level++;
            }
            DRGameMgr.instance.TalkingData("等级", string.Format("{0}", level) + "级");
        }

        // The new level is written into the member record before the panel and rewards. The stored
        // current level changes only at the end of DelayLevelUpPanel, so GetCurLevel returns the
        // pre-run level until then.
        Common.Packet.CS_MEMBER_INFO TempMemberInfo = DRDataStorageMgr.instance.GetMemberInfo();
        TempMemberInfo.m_UserLevel = (byte)level;
        Debug.Log("TempMemberInfo.m_UserLevel = " + TempMemberInfo.m_UserLevel);
        DRDataStorageMgr.instance.SetMemberInfo(TempMemberInfo, true, false);
        Debug.Log("level = " + level);
        Debug.Log("preExp = " + preExp);
        Debug.Log("exp = " + exp);


        bool isLevelUp = false;
        if (level > preLevel)
        {
            isLevelUp = true;
        }

        // Start and target fill within the pre-run level. A run that passes the level's cap
        // targets a full bar; otherwise the usual ratio applies. With needExp 500, cap 1000, 700
        // before and 900 after, the bar goes from 0.4 to 0.8.
        float ExpRate = 0f;
        float CurExpRate = 0f;
        if (expTable.ContainsKey(preLevel))
        {
            CurExpRate = (float)(expTable[preLevel].needExp - (expTable[preLevel].cLV_max - preExp)) / (float)expTable[preLevel].needExp;
            if (expTable[preLevel].cLV_max < exp)
            {
                ExpRate = 1f;
            }
            else
            {
                ExpRate = (float)(expTable[preLevel].needExp - (expTable[preLevel].cLV_max - exp)) / (float)expTable[preLevel].needExp;
            }
        }

        // Fills by 0.01 every 0.01 s, clamped at 1, until the target is reached, while the label
        // shows the target percent throughout. Going from 0.4 to 0.8 takes about 40 steps.
        while (true)
        {
            yield return new WaitForSeconds(0.01f);
            if (CurExpRate + 0.01f > 1f)
            {
                CurExpRate = 1f;
            }
            else
            {
                CurExpRate += 0.01f;
            }

            Bar_Exp_Sprite.transform.localScale = new Vector3(DefaultExpBarScale.x * CurExpRate, DefaultExpBarScale.y, DefaultExpBarScale.z);
            Bar_Exp_Label.text = string.Format("{0}%", (int)(ExpRate * 100f));

            if (CurExpRate >= ExpRate)
            {
                break;
            }
        }
        // On a level-up the panel stays open, and this coroutine, and with it PlayResultPanel,
        // waits until the panel is closed. Without a level-up the level step is marked Pass.
        if (isLevelUp == true)
        {
            if (DRGameMgr.instance.isTalkingData)
            {
                DRNetworkMgr.instance.account.SetLevel(TempMemberInfo.m_UserLevel);
            }

            isCloseLevelUpPanel = false;
            New_Record_Effect.SetActive(true);
            New_Record_Effect2.SetActive(true);

            Levelup_Panel.SetActive(true);
            if (DRDataStorageMgr.instance.BGM_State())
            {
                Levelup_AudioSource.Play();
            }

            yield return StartCoroutine(DelayLevelUpPanel());
        }
        else
        {
            LevelUpState = PopUpState.Pass;
        }                
    }


    #endregion

    /// <summary>
    /// Fills the level-up panel, waits for it to close, then redraws the bar for the new level and
    /// grants the rewards. CurRewardLevel is the new level from the member record and CurLevel is
    /// the pre-run level from storage; they still differ here because SetCurLevel is called last.
    /// </summary>
    IEnumerator DelayLevelUpPanel()
    {
        int CurRewardLevel = DRDataStorageMgr.instance.GetMemberInfo().m_UserLevel;
        int CurLevel = DRDataStorageMgr.instance.GetCurLevel();

        // 얼마후에 보상UI가 셋팅되고 출력되기때문에 시간 지연 해준다

        foreach(DRExpData data in expTable.Values)
        {
            // Shows LV_MaxLabel when an entry whose cLV_max is 0 has, at the key one below its
            // index, an entry whose level is the pre-run level. That key is read directly, so it
            // has to exist.
            if(data.cLV_max == 0)
            {
                if(expTable[data.index -1] != null)
                {
                    if(expTable[data.index - 1].level == CurLevel)
                    {
                        LV_MaxLabel.gameObject.SetActive(true);
                    }                    
                }                
            }
        }

        // 보상 스프라이트 세팅
        int levelUpRewardGold = 0;
        int levelUpRewardStone = 0;

        // Rewards sum every level gained: going from level 5 to 7 adds the gold and drill-stone
        // rewards of levels 6 and 7. The bonus labels show each level minus one as a percent, here
        // 4% and 6%.
        if (CurRewardLevel > 1)
        {
            LV_PreBonusLabel_1.text = string.Format("{0}%", CurLevel - 1);
            LV_CurBonusLabel_2.text = string.Format("{0}%", CurRewardLevel - 1);

            for (int iCnt = CurLevel + 1; iCnt <= CurRewardLevel; iCnt++)
            {
                if (expTable.ContainsKey(iCnt))
                {
                    levelUpRewardGold += expTable[iCnt].reward_gold;
                    levelUpRewardStone += expTable[iCnt].reward_ds;
                }
            }

            LV_GoldLabel.text = levelUpRewardGold.ToString();
            LV_StoneLabel.text = levelUpRewardStone.ToString();
        }

        LV_Sprite_2.gameObject.SetActive(false);
        LV_Sprite_1.gameObject.SetActive(false);

        // Two-digit levels are split across two sprites: 23 puts 3 in LV_Sprite_1 and 2 in
        // LV_Sprite_2. Levels 1 to 9 use LV_Sprite_1 only.
        if (CurRewardLevel > 9)
        {
            LV_Sprite_1.gameObject.SetActive(true);
            LV_Sprite_1.spriteName = string.Format("Img_ranking_score_{0}", CurRewardLevel % 10);
            LV_Sprite_2.gameObject.SetActive(true);
            LV_Sprite_2.spriteName = string.Format("Img_ranking_score_{0}", CurRewardLevel / 10);
        }
        else
        {
            LV_Sprite_1.gameObject.SetActive(true);
            LV_Sprite_1.spriteName = string.Format("Img_ranking_score_{0}", CurRewardLevel);
        }

        // 팝업 먼저 출력
        while(true)
        {
            // Polls every 0.1 s until CloseLevelUpPanel sets isCloseLevelUpPanel. Nothing below,
            // including the reward grant, runs while the panel is open.
            yield return new WaitForSeconds(0.1f);
            if (isCloseLevelUpPanel)
            {
                break;
            }
        }

        //////////////////////////////////////////////////////////

        LV_BG_Label.text = string.Format("LV {0}", CurRewardLevel);

        // 배경 연출
        CurExpRate = (float)(expTable[CurRewardLevel].needExp - (expTable[CurRewardLevel].cLV_max - DRDataStorageMgr.instance.GetMemberInfo().m_iUserExp)) / (float)expTable[CurRewardLevel].needExp;
        // The bar is redrawn within the new level from the member's total experience, so the new
        // level has to be a key of expTable.
        if (CurExpRate > 1f)
        {
            CurExpRate = 1f;
        }

        Bar_Exp_Sprite.transform.localScale = new Vector3(DefaultExpBarScale.x * CurExpRate, DefaultExpBarScale.y, DefaultExpBarScale.z);
        Bar_Exp_Label.text = string.Format("{0}%", (int)(CurExpRate * 100f));

        // 보상 저장
        Common.Packet.CS_MEMBER_INFO TempMemberInfo = DRDataStorageMgr.instance.GetMemberInfo();
        // Rewards are added both through DRGameMgr and to the member record. The record is then
        // stored twice with different flags before the stored level is advanced.
        DRGameMgr.instance.AddGolds(levelUpRewardGold, true);
        TempMemberInfo.m_iGOLD += levelUpRewardGold;
        DRGameMgr.instance.AddDrillStones(levelUpRewardStone);
        TempMemberInfo.m_iDrillStone += levelUpRewardStone;
        DRDataStorageMgr.instance.SetMemberInfo(TempMemberInfo, false, false);

        Debug.Log("TempMemberInfo.m_UserLevel = " + TempMemberInfo.m_UserLevel );

        DRDataStorageMgr.instance.SetMemberInfo(TempMemberInfo, true, false);

        DRDataStorageMgr.instance.SetCurLevel(CurRewardLevel);
    }


    /// <summary>
    /// Releases the wait in DelayLevelUpPanel and marks the level step as settled for
    /// CheckTagPlayPopUp.
    /// </summary>
    void CloseLevelUpPanel()
    {
        Levelup_Panel.SetActive(false);
        isCloseLevelUpPanel = true;
        LevelUpState = PopUpState.CloseButtonWait;
    }

    /// <summary>
    /// Marks the rank step as settled for CheckTagPlayPopUp once the rank-up panel is closed.
    /// </summary>
    void CloseRankUpPanel()
    {
        Rankup_Panel.SetActive(false);
        isCloseRankUpPanel = true;
        RankUpState = PopUpState.CloseButtonWait;
    }

    /// <summary>
    /// 0 while the result sequence is running and set to 1 when PlayResultPanel finishes. It
    /// decides whether the back handlers fast-forward or leave the scene.
    /// </summary>
    int BackButtonStep;
	/// <summary>
	/// While the sequence runs, zeroes the step pauses and counting speed and sets m_isClickOK so
	/// the count-ups jump to their end. Afterwards it leaves through ReturnToMain with
	/// DRGameMgr.State 3. This is the only difference from BackButtonClick, which uses -1.
	/// </summary>
	public void BackButtonClicks()
	{
		if(BackButtonStep == 0)
		{
			m_fTimeDelay = 0f;
			m_fTimeDelay1 = 0f;
			ScoreSpeed = 0f;
            ResultAniDelay = 0f;
            ResultIconDelay = 0f;
			m_isClickOK = true;
		}else	{
			ReturnToMain();
	        DRGameMgr.State = 3;
		}
	}

    public void BackButtonClick()
    {
        if(BackButtonStep == 0)
		{
			m_fTimeDelay = 0f;
			m_fTimeDelay1 = 0f;
			ScoreSpeed = 0f;
            ResultAniDelay = 0f;
            ResultIconDelay = 0f;
			m_isClickOK = true;
		}else	{
			ReturnToMain();
			DRGameMgr.State = -1;
		}
    }

    /// <summary>
    /// The four destination buttons differ only in the DRGameMgr.State value set before leaving: 0,
    /// 1, 2 or 3.
    /// </summary>
    public void GameButtonClick()
    {
        DRGameMgr.State = 0;
        ReturnToMain();
    }

    public void PetButtonClick()
    {
        DRGameMgr.State = 1;
        ReturnToMain();
    }

    public void ChaButtonClick()
    {
        DRGameMgr.State = 2;
        ReturnToMain();
    }

    public void ItemButtonClick()
    {
        DRGameMgr.State = 3;
        ReturnToMain();
    }

    /// <summary>
    /// Switching on activates the object first so the Rank_ON clip can play. Switching off plays
    /// Rank_OFF and waits its full length before deactivating, so the clip is seen.
    /// </summary>
    public IEnumerator PlayAnimation(GameObject obj, bool setActive)
    {
        if (setActive)
        {
            obj.SetActive(setActive);
            obj.animation.Play("Rank_ON");
        }
		else if(!setActive)
		{
			obj.animation.Play("Rank_OFF");
			yield return new WaitForSeconds(obj.animation["Rank_OFF"].length);
            obj.SetActive(false);
		}
        
        yield return null;
    }

    /// <summary>
    /// Indices in the best-score list: the player's own entry and the highest entry the new score
    /// beats. CheckRankChange sets them and the rank-up panel code reads them.
    /// </summary>
    private int currentRank = 0;
	private int changeRank = 0;

   

	/// <summary>
	/// Finds the entry whose m_ServiceNo equals the fixed string, then walks from that index toward
	/// 0. changeRank moves to each entry whose score the final score strictly beats, and the walk
	/// stops at the first entry it does not beat. Example: scores 9000, 7000, 6000, own 4000 at
	/// index 3, final 6500: indices 3 and 2 are beaten and 7000 stops the walk, so it returns true.
	/// With no match both indices keep their previous values (0 at first), and equal indices give
	/// false.
	/// </summary>
	public bool CheckRankChange()
	{
		int tempScore = resultScore;

        Common.Packet.CS_BEST_SCORE_INFO[] bestInfo = DRDataStorageMgr.instance.GetBestScoreInfoList();

        string servicNo = "MyPlatformUserID";
        if (bestInfo != null)
        {
            // 자기 자신을 찾아 currentRank에 대입
            for (int i = 0; i < DRDataStorageMgr.instance.GetBestScoreInfoList().Length; i++)
            {
                if (servicNo == DRDataStorageMgr.instance.GetBestScoreInfoList()[i].m_ServiceNo)
                {
                    currentRank = i;
                    changeRank = i;
                    break;
                }
            }

            // 자기 자신보다 앞에있는 녀석들 순회
            for (int i = currentRank; i >= 0; i--)
            {
                if (tempScore > DRDataStorageMgr.instance.GetBestScoreInfoList()[i].m_Score)
                {
                    changeRank = i;
                }

                // 현재 걸러진(내가 가지고 있는 스코어보다 큰) 유효 랭크를 찾으면 for문을 빠져나와 최종 중단
                if (tempScore <= DRDataStorageMgr.instance.GetBestScoreInfoList()[i].m_Score)
                {
                    break;
                }
            }

            if (changeRank == -1 || currentRank == -1)
            {
                return false;
            }

            if (changeRank < currentRank)
            {
                return true;
            }
        }
        return false;
	}

    /// <summary>
    /// A guest in experience play resets rewards and goes through the loading scene to the main
    /// menu, and any other guest goes to the title. A member goes to the main scene, with rewards
    /// reset after the load call.
    /// </summary>
    void ReturnToMain()
    {
        if (DRDataStorageMgr.instance.IsGuest())
        {
            if(DRDataStorageMgr.instance.experienceData.isExperiencePlay())
            {
                DRDataStorageMgr.instance.InitReward();
                Application.LoadLevel("loading_to_mainmenu");
            }
            else
	        {
		        Application.LoadLevel("title");
            }
        }
        else
        {
			Application.LoadLevel("Main_Secne");
            DRDataStorageMgr.instance.InitReward();
        }
	}

    /// <summary>
    /// Looks up the rival's nickname and image by service number among the current rankers; with no
    /// match both stay empty. The score is shown with group separators and no decimals, so 1234567
    /// becomes 1,234,567 under an English culture.
    /// </summary>
    public void SettingUserInfo(RivalUserInfo rivalinfo, Common.Packet.CS_BEST_SCORE_INFO scoreInfo)
    {
        string nickName = string.Empty;
        string imageUrl = string.Empty;
        
        foreach(DRDataStorageMgr.FakeFriendInfo info in DRDataStorageMgr.instance.GetTotalCurRankersInfo().Values)
        {
            if(info.Best_Score_info.m_ServiceNo == scoreInfo.m_ServiceNo)
            {
                nickName = info.NickName;
                imageUrl = info.ImageUrl;
                break;
            }
        }

        rivalinfo.UserName.text = nickName;
        rivalinfo.UserTexture.url = imageUrl;

        string tempScore = string.Format("{0:n0}", scoreInfo.m_Score);
        rivalinfo.UseScore.text = tempScore;
    }

    #region 팝업 관련
    /// <summary>
    /// Relies on PopupScript, which Start caches, so this must not be called before Start has run.
    /// </summary>
    public void OnPopMessage(DRPopupInfo.ResultPopupState state, int tempIndex)
    {
        Noti_Popup_Panel.SetActive(true);
        PopupScript.SettingMsg(state ,tempIndex);
    }

    /// <summary>
    /// Acts on the popup state the panel is showing and always closes the panel afterwards.
    /// FriendBoast sends the boast request for the friend chosen through SetSelectBoastName and
    /// waits for the reply in CheckBoastAck. The boast success and failure states only reset the
    /// boast state, TagPlay starts CheckTagPlay, and the other listed states do nothing.
    /// </summary>
    public void Approve(GameObject ob)
    {
        switch (PopupScript.GetPopUpState())
        {
            case DRPopupInfo.ResultPopupState.FriendBoast:
                {
                    currentBoastState = BoastState.BoastSend;
                    long UserNo = DRDataStorageMgr.instance.GetFriendsInfo(instance.GetSelectBoastName()).m_UserNo;
                    DRNetworkMgr.instance.SEND_PACKET_CG_COMMUNITY_REQUEST_BOAST_REWARD_SYN(UserNo);

                    StartCoroutine(CheckBoastAck());
                }
                break;
            case DRPopupInfo.ResultPopupState.FriendBoastSuccess:
                {
                    currentBoastState = BoastState.BoastSendComplete;
                }
                break;
            case DRPopupInfo.ResultPopupState.FriendBoastFail:
                {
                    currentBoastState = BoastState.BoastSendComplete;
                }
                break;

            case DRPopupInfo.ResultPopupState.TagPlay:
                {
                    StartCoroutine(CheckTagPlay());
                }
                break;
            case DRPopupInfo.ResultPopupState.TagPlayFail:
                {

                }
                break;
            case DRPopupInfo.ResultPopupState.TagPlaySuccess:
                {

                }
                break;
            case DRPopupInfo.ResultPopupState.KakaoMsgBlock:
                {

                }
                break;

        }

        PopupScript.CloseNotiPanel();
    }

    /// <summary>
    /// Waits 0.3 s once and ends.
    /// </summary>
    IEnumerator CheckTagPlay()
    {      
        while (true)
        {
            yield return new WaitForSeconds(0.3f);

            break;
        }
    }

    /// <summary>
    /// Polls the network manager every 0.3 s until its current ack event is the boast-reward
    /// success, then disables the boast button on Boast_Panel. Until that event appears it keeps
    /// polling.
    /// </summary>
    IEnumerator CheckBoastAck()
    {

        while(true)
        {
            yield return new WaitForSeconds(0.3f);
            if(DRNetworkMgr.instance.currentAckEvent == DRNetworkMgr.Packet_Ack_Event.Friend_Boast_Reward_AckSuccess)
            {
                string tempStr = string.Format(DRNotiMessage.instance.GetMessage(921), resultScore.ToString());
                DRFriendBoastInfo tempScript = Boast_Panel.GetComponent<DRFriendBoastInfo>();
                tempScript.DisableBoastButton();
                break;
            }
        }
    }

    public void SendTagPlaySuccess()
    {        
        OnPopMessage(DRPopupInfo.ResultPopupState.TagPlaySuccess, 0);
    }

    /// <summary>
    /// Maps the status string to the message index passed to the popup: "-17", "-16" and "-14" give
    /// 902, "-13" gives 903, "-11" gives 904, and anything else gives 0.
    /// </summary>
    public void SendTagPlayFail(string status, string message)
    {
        int tempError = 0;
        if (status == "-17" ||
            status == "-16" ||
            status == "-14")
        {
            tempError = 902;
        }
        if (status == "-13")
        {
            tempError = 903;
        }
        if (status == "-11")
        {
            tempError = 904;
        }

        OnPopMessage(DRPopupInfo.ResultPopupState.TagPlayFail, tempError);
    }

    public void SendBoastKakaoMsgSuccess()
    {
        OnPopMessage(DRPopupInfo.ResultPopupState.FriendBoastSuccess, 0);
    }

    /// <summary>
    /// Same status-to-index mapping as SendTagPlayFail, but opens the boast failure popup.
    /// </summary>
    public void SendBoastKakaoMsgFail(string status, string message)
    {
        int tempError = 0;
        if (status == "-17" ||
            status == "-16" ||
            status == "-14")
        {
            tempError = 902;
        }
        if (status == "-13")
        {
            tempError = 903;
        }
        if (status == "-11")
        {
            tempError = 904;
        }
        OnPopMessage(DRPopupInfo.ResultPopupState.FriendBoastFail, tempError);
    }
    #endregion
}
