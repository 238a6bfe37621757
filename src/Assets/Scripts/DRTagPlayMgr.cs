/*
 * Runs tag play, in which a friend's character replaces the player for a limited time. In the
 * test_play level, Start builds the friend's DRPlayer from the character table, adds ability
 * bonuses and hides it. StartTagPlay then swaps the friend in, and coStartTagPlay swaps back
 * through StopTagPlay once the timed steps are over. ChnageState moves the button and three UI
 * panels through Start, Using and End. When bEnableTagPlay is cleared, it blocks further state
 * changes and new tag plays; StopTagPlay clears it after a swap back.
 */
using UnityEngine;
using System.Collections;

public class DRTagPlayMgr : MonoBehaviour
{
    public enum DRTagPlayState
    {
        DRTagPlayState_Start,
        DRTagPlayState_Using,
        DRTagPlayState_End,
        DRTagPlayState_None
    }

    /// <summary>
    /// Remembers the last state applied by ChnageState so that PrvChangeState can reapply it. None
    /// means no state has been applied yet.
    /// </summary>
    private DRTagPlayState prvTagPlayState = DRTagPlayState.DRTagPlayState_None;

    public GameObject tagPlayButton;
    
    int friendCharIndex;
    DRPlayer friendPlayer;
    public GameObject tagPlayStartObj;
    public GameObject tagPlayUsingObj;
    public GameObject tagPlayEndObj;
    public UILabel tagPlayTimeLabel;
    /// <summary>
    /// The first step sets how long nitro and the magnet last. The total tag-play time is this
    /// value plus tagPlaySecondStepTime plus addFcallTime.
    /// </summary>
    public float tagPlayFirstStepTime = 5.0f;
    public float tagPlaySecondStepTime = 10.0f;
    /// <summary>
    /// Read from DRGameMgr at each StartTagPlay and added to both the second wait and the
    /// countdown.
    /// </summary>
    float addFcallTime = 0.0f;

    public GameObject tagPlayEffect;    

    private static DRTagPlayMgr s_Instance = null;
    public static DRTagPlayMgr instance { get { if (s_Instance == null) { s_Instance = FindObjectOfType(typeof(DRTagPlayMgr)) as DRTagPlayMgr; } if (s_Instance == null) { GameObject obj = new GameObject("DRTagPlayMgr"); s_Instance = obj.AddComponent(typeof(DRTagPlayMgr)) as DRTagPlayMgr; } return s_Instance; } }

    /// <summary>
    /// Once false, ChnageState and StartTagPlay return without doing anything.
    /// </summary>
    private bool bEnableTagPlay = true;
    bool bPlayingTagPlay = false;
    System.Text.StringBuilder sb = new System.Text.StringBuilder();

    public UILabel UsingCountdownLabel;
    public UITexture UserPhoto;
    public Texture2D DefaultUserPhoto;

    void OnDestroy()
    {
        if (sb != null)
        {
            sb.Length = 0;
            sb = null;
        }
        s_Instance = null;
    }

    // Use this for initialization
    void Start()
    {
        s_Instance = this;
        sb.EnsureCapacity(50);

        // Outside test_play the friend player stays null and no state is ever applied.
        if (Application.loadedLevelName != "test_play")
            return;

        friendCharIndex = DRDataStorageMgr.instance.GetFriendCharacterIndex();
        
        if(!DRGameMgr.instance.characterTableData.ContainsKey(friendCharIndex))
        {
            // End is applied before the flag is cleared, because ChnageState ignores every call
            // once bEnableTagPlay is false.
            ChnageState(DRTagPlayState.DRTagPlayState_End);
            bEnableTagPlay = false;
            return;
        }
        
        string prefab = DRGameMgr.instance.characterTableData[friendCharIndex].model_prefab;
        GameObject obj = DRPatchMgr.instance.GetCHAObject(prefab);

        if (obj != null)
        {            
            friendPlayer = obj.GetComponent<DRPlayer>();
            DRGameMgr.instance.characterTableData[friendCharIndex].Apply(friendPlayer);

            // Ability rows are keyed by a category base plus the friend's level: 1000 for HP, 2000
            // for oxygen and 5000 for drill. At HP level 3, the func_value of row 1003 is added to
            // the model's max HP. HP is then filled to the new maximum. A missing row leaves the
            // model's value unchanged.
            if (DRGameMgr.instance.characterAbilityTable.ContainsKey(1000 + DRDataStorageMgr.instance.GetFriendHPLevelIndex()))
            {
                friendPlayer.SetMaxHP(DRGameMgr.instance.characterAbilityTable[1000 + DRDataStorageMgr.instance.GetFriendHPLevelIndex()].func_value + friendPlayer.GetMaxHP());
                friendPlayer.SetHP(friendPlayer.GetMaxHP());
            }

            if (DRGameMgr.instance.characterAbilityTable.ContainsKey(2000 + DRDataStorageMgr.instance.GetFriendOxyLevelIndex()))
            {
                friendPlayer.SetMaxOxygen(DRGameMgr.instance.characterAbilityTable[2000 + DRDataStorageMgr.instance.GetFriendOxyLevelIndex()].func_value + friendPlayer.GetMaxOxygen());
                friendPlayer.SetOxygen(friendPlayer.GetMaxOxygen());
            }

            if (DRGameMgr.instance.characterAbilityTable.ContainsKey(5000 + DRDataStorageMgr.instance.GetFriendDrillLevelIndex()))
            {
                // Unlike HP and oxygen, drill power is replaced by the table value rather than
                // added to it.
                friendPlayer.SetDrillPower(DRGameMgr.instance.characterAbilityTable[5000 + DRDataStorageMgr.instance.GetFriendDrillLevelIndex()].func_value);
            }            
        }

        if (friendPlayer == null)
        {
            ChnageState(DRTagPlayState.DRTagPlayState_End);
            bEnableTagPlay = false;
            return;
        }

        // The friend stays inactive until StartTagPlay activates it in place of the player.
        friendPlayer.gameObject.SetActive(false);
        ChnageState(DRTagPlayState.DRTagPlayState_Start);
        // Loads the friend's picture in the background. The default photo stays unless the
        // download succeeds.
        StartCoroutine(ShowFriendImage(DRDataStorageMgr.instance.GetFakeFriendImage(DRDataStorageMgr.instance.GetTagPlayFriendPlatformID()), UserPhoto));
        bEnableTagPlay = true;
        EnableTagPlayEffect();
    }

    void OnEnable()
    {}

    void OnDisable()
    {}

    public bool PlayingTagPlay()
    {
        return bPlayingTagPlay;
    }
	
	/// <summary>
	/// Reapplies the UI for the last recorded state, but shows Using while a tag play is running.
	/// It does nothing if no state was ever applied.
	/// </summary>
	public void PrvChangeState()
	{
		Debug.Log (prvTagPlayState);
		if(prvTagPlayState !=DRTagPlayState.DRTagPlayState_None)
		{
			if(bPlayingTagPlay)
			{
				ChnageState(DRTagPlayState.DRTagPlayState_Using);
			}
			else
			{
				ChnageState(prvTagPlayState);
			}
		}
	}

    public void Enable(bool bFlag)
    {
        if (tagPlayButton == null)
            return;

        // Toggling the collider controls whether the button can be clicked. EnableTagPlayEffect
        // reads the same flag to decide whether the glow may show.
        tagPlayButton.collider.enabled = bFlag;
    }

    bool bAlarmFromOxygen = false;
    bool bAlarmFromHP = false;

    public int refillHP = 20;
    public int refillOxygen = 20;

    public void ActiveAlarmEffectFromOxygen(bool bFlag)
    {
        bAlarmFromOxygen = bFlag;
    }

    public void ActiveAlarmEffectFromHP(bool bFlag)
    {
        bAlarmFromHP = bFlag;
    }

    /// <summary>
    /// Shows the glow only while the button is clickable and an HP or oxygen alarm flag is set, and
    /// hides it otherwise. A null effect leaves everything unchanged.
    /// </summary>
    public void EnableTagPlayEffect()
    {
        if (tagPlayEffect != null && tagPlayButton.collider.enabled)
        {
            if (bAlarmFromOxygen || bAlarmFromHP)
            {
                tagPlayEffect.SetActive(true);
                tagPlayEffect.animation.Play("Friend_FX_Animation");
            }
        	else
			{
				tagPlayEffect.SetActive(false);
			}
        }
    }

    /// <summary>
    /// Every case records the state, sets which panel is visible and sets whether the button
    /// accepts clicks. The ReverseControl setting swaps which of the two button animations Start
    /// and End use.
    /// </summary>
    public void ChnageState(DRTagPlayState state)
    {
        if (!bEnableTagPlay)
            return;

        switch (state)
        {
            case DRTagPlayState.DRTagPlayState_Start:
				prvTagPlayState = DRTagPlayState.DRTagPlayState_Start;
                tagPlayButton.collider.enabled = true;
                tagPlayStartObj.SetActive(true);
                tagPlayEndObj.SetActive(false);
                tagPlayUsingObj.SetActive(false);
                tagPlayButton.SetActive(true);
                if (DRDataStorageMgr.instance.ReverseControl_State())
                    tagPlayButton.animation.Play("Friend_Use_02");
                else
                    tagPlayButton.animation.Play("Friend_Use_01");
                break;
            case DRTagPlayState.DRTagPlayState_Using:
				prvTagPlayState = DRTagPlayState.DRTagPlayState_Using;
                tagPlayButton.collider.enabled = false;
                tagPlayEffect.SetActive(false);
                tagPlayStartObj.SetActive(false);
                tagPlayEndObj.SetActive(false);
                tagPlayUsingObj.SetActive(true);
                break;
            case DRTagPlayState.DRTagPlayState_End:
				prvTagPlayState = DRTagPlayState.DRTagPlayState_End;
                tagPlayButton.collider.enabled = false;
                tagPlayEffect.SetActive(false);
                tagPlayStartObj.SetActive(false);
                tagPlayEndObj.SetActive(true);
                tagPlayUsingObj.SetActive(false);
                if (DRDataStorageMgr.instance.ReverseControl_State())
                    tagPlayButton.animation.Play("Friend_Use_01");
                else
                    tagPlayButton.animation.Play("Friend_Use_02"); 
                break;
        }
    }

    public DRPlayer GetFriendPlayer()
    {
        return friendPlayer;
    }

    public int GetFriendCharacterIndex()
    {
        return friendCharIndex;
    }

    public void StartTagPlay()
    {
        Debug.Log("tagPlayStart");
        // Refused during fever, outside active play, once disabled, when dead, or during a
        // character transform.
        if (DRGameMgr.instance.IsFever() || !DRGameMgr.instance.IsPlay() || bEnableTagPlay == false || DRGameMgr.instance.IsDead() || DRGameMgr.instance.IsPlayingTransformCharacter())
            return;

        if (DRGameMgr.instance.IsCharFunctionPlayerState())
            DRGameMgr.instance.ChangeToPlayerFromFunction();

        bPlayingTagPlay = true;
        addFcallTime = DRGameMgr.instance.GetAddFCallTime();

        // The friend takes over from the player's current values, and StopTagPlay copies them back
        // the other way.
        DRGameMgr.instance.GetPlayer().CopyValueToFriend(friendPlayer);
        DRGameMgr.instance.GetPlayer().gameObject.SetActive(false);
        friendPlayer.gameObject.SetActive(true);
        DRGameMgr.instance.SetFriendPlay(true);
        DRGameMgr.instance.HPAlarmCheck(false);
        DRGameMgr.instance.ApplyCharacterFunctionWithReset(friendCharIndex);

        // Started by name so that StopTagPlay can cancel them with StopCoroutine(string) when tag
        // play ends early.
        StartCoroutine("coStartTagPlay");        
        StartCoroutine("ShowCountDown");
        ChnageState(DRTagPlayState.DRTagPlayState_Using);
    }

    public void StopTagPlay(bool bIsFriendDead = false)
    {
        // End is applied while bEnableTagPlay is still true. The flag is cleared below, so tag
        // play cannot start again afterwards.
        ChnageState(DRTagPlayState.DRTagPlayState_End);

        // The swap back runs only while the friend is playing, so a repeated call only reapplies
        // the UI.
        if (DRGameMgr.instance.IsFriendPlay())
        {
            StopCoroutine("ShowCountDown");
            StopCoroutine("coStartTagPlay");
            DRGameMgr.instance.SetFriendPlay(false);
            friendPlayer.CopyValueToFriend(DRGameMgr.instance.GetPlayer());
            friendPlayer.gameObject.SetActive(false);
            DRGameMgr.instance.ApplyCharacterFunctionWithReset(DRGameMgr.instance.GetEquipCharacter().Index);
            DRGameMgr.instance.GetPlayer().gameObject.SetActive(true);
            // The returning player gains refillHP and refillOxygen, which are 20 each by default.
            DRGameMgr.instance.GetPlayer().IncrHP(refillHP);
            DRGameMgr.instance.GetPlayer().IncrOxygen(refillOxygen);
            bPlayingTagPlay = false;
            bEnableTagPlay = false;

            // HPAlarmCheck was switched off at the start. It is switched back on here only if the
            // friend died.
            if (bIsFriendDead)
                DRGameMgr.instance.HPAlarmCheck(true);

            if (DRGameMgr.instance.IsFever())
                DREffectMgr.instance.PlayDamageHPFx(false);
        }
    }

    IEnumerator coStartTagPlay()
    {
        // With the defaults, nitro and the magnet run for 5 seconds, then the wait is 10 seconds
        // plus addFcallTime. That wait begins only after the magnet coroutine finishes.
        DRGameMgr.instance.GoNitro(tagPlayFirstStepTime);
        yield return StartCoroutine(DRGameMgr.instance.InstanceMagnetCool(tagPlayFirstStepTime));
        yield return new WaitForSeconds(tagPlaySecondStepTime + addFcallTime);
        StopTagPlay();
    }

    IEnumerator ShowFriendImage(string url, UITexture i_texture)
    {
        i_texture.mainTexture = DefaultUserPhoto;

        using (WWW www = new WWW(url))
        {
            yield return www;

            if (www.error == null)
            {
                i_texture.mainTexture = www.texture;
            }
        }
    }

    IEnumerator ShowCountDown()
    {
        if (UsingCountdownLabel == null)
            yield break;

        // Each part is truncated separately. For example, 5.0, 10.0 and 2.7 give 5 + 10 + 2 = 17,
        // so the label shows 17 down to 1, one step per second.
        int allTime = (int)tagPlayFirstStepTime + (int)tagPlaySecondStepTime + (int)addFcallTime;

        sb.Length = 0;
        for (int i = allTime; i > 0; i--)
        {
            UsingCountdownLabel.text = i.ToString();
            yield return new WaitForSeconds(1);
        }
    }
}
