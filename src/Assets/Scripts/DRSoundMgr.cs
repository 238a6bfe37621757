/*
 * Holds the game's audio sources, assigned in the scene, and applies the play rules for each kind
 * of sound; it is a singleton that is found or created on first access. Background music follows
 * the stored BGM setting from DRDataStorageMgr, which is checked at Start and on every fever call.
 * Mining, mineral and HP sounds follow the local bTurnSound flag set through Turn. Other effect
 * sources go through PlaySFX, which is gated by NGUI's global sound volume instead.
 */
using UnityEngine;

public class DRSoundMgr : MonoBehaviour
{
    public AudioSource mainBGM;
    public AudioSource[] MineralGettingSound;
    public AudioSource BreakAvatarSound;
    public AudioSource DeclHPSound;
    public AudioSource MiningSound;
    public AudioSource NonMiningSound;
    public AudioSource FailMiningSound;
    public AudioSource feverBGM;
    public AudioSource feverInSound;
    public AudioSource feverOutSound;

    public AudioSource SFX_AlarmHP;
    public AudioSource SFX_AlarmMoleComming;
    public AudioSource SFX_AlarmOxygen;        
    public AudioSource SFX_GetItem;
    public AudioSource SFX_ItemDynamite;
    public AudioSource SFX_ItemHP;
    public AudioSource SFX_ItemIceBomb;
    public AudioSource SFX_ItemNitro;
    public AudioSource SFX_ItemOxygen;
    public AudioSource SFX_ItemRader;
    public AudioSource SFX_ItemShield;
    public AudioSource SFX_MoleComming;
    public AudioSource SFX_RandomboxShuffle;
    public AudioSource SFX_RandomboxShuffleSlt;
    public AudioSource SFX_UseShildCount;

    public AudioSource SFX_ItemMagnetStorm;

    /// <summary>
    /// Set by Turn. When false, the mining sounds still play at near-zero volume, but the mineral
    /// and HP sounds are stopped instead of played.
    /// </summary>
    bool bTurnSound = true;

    private static DRSoundMgr s_Instance = null;
    /// <summary>
    /// Uses the cached instance, else searches the scene, else creates a bare GameObject with this
    /// component. A manager created that way has no audio sources assigned.
    /// </summary>
    public static DRSoundMgr instance { get { if (s_Instance == null) { s_Instance = FindObjectOfType(typeof(DRSoundMgr)) as DRSoundMgr; } if (s_Instance == null) { GameObject obj = new GameObject("DRSoundMgr"); s_Instance = obj.AddComponent(typeof(DRSoundMgr)) as DRSoundMgr; } return s_Instance; } }

    void OnDestroy()
    {
        mainBGM = null;
        MineralGettingSound = null;
        DeclHPSound = null;
        bTurnSound = true;
        MiningSound = null;
        NonMiningSound = null;
        FailMiningSound = null;
        feverBGM = null;
        feverInSound = null;
        feverOutSound = null;
        SFX_AlarmHP = null;
        SFX_AlarmMoleComming = null;
        SFX_AlarmOxygen = null;        
        SFX_GetItem = null;
        SFX_ItemDynamite = null;
        SFX_ItemHP = null;
        SFX_ItemIceBomb = null;
        SFX_ItemNitro = null;
        SFX_ItemOxygen = null;
        SFX_ItemRader = null;
        SFX_ItemShield = null;
        SFX_MoleComming = null;
        SFX_RandomboxShuffle = null;
        SFX_RandomboxShuffleSlt = null;
        SFX_UseShildCount = null;
        // Clearing the static reference makes the next instance access search or create a live
        // manager rather than return a destroyed one.
        s_Instance = null;
    }

    // Use this for initialization
    void Start()
    {
        // Claims the singleton slot even if instance was never read. Fever music is stopped in
        // both branches, and main music starts only when BGM is on.
        s_Instance = this;
		Debug.Log("BGM_State()   008==");
		if(!DRDataStorageMgr.instance.BGM_State())
		{
			if (feverBGM)
				feverBGM.Stop();
			if (mainBGM)
				mainBGM.Stop();
			return;
		}
        if (feverBGM)
            feverBGM.Stop();
        if (mainBGM)
            mainBGM.Play();
    }

    public void Turn(bool on)
    {
        bTurnSound = on;
    }

    public AudioSource GetMiningSoundObj()
    {
        return MiningSound;
    }

    public AudioSource GetNonMiningSoundObj()
    {
        return NonMiningSound;
    }

    public void PlayMiningSound()
    {
        // When sound is off the volume becomes 0.0001 rather than being muted, so the clip still
        // plays through, just inaudibly.
        if (bTurnSound)
            MiningSound.volume = 1.0f;
        else
            MiningSound.volume = 0.0001f;

        MiningSound.Stop();
        MiningSound.Play();
    }

    public void PlayNonMiningSound()
    {
        if (bTurnSound)
            NonMiningSound.volume = 1.0f;
        else
            NonMiningSound.volume = 0.0001f;
        NonMiningSound.Play();
    }

    public void PlayFailMiningSound()
    {
        if (bTurnSound)
            FailMiningSound.volume = 1.0f;
        else
            FailMiningSound.volume = 0.0001f;

        // Unlike the mining sound, a fail sound that is already playing is left to finish rather
        // than restarted.
        if (FailMiningSound.isPlaying == false)
        {
            FailMiningSound.Play();
        }
    }

    public void PlayMineralGetting(int index)
    {
        // -1 means no sound. Any other value must be a valid index into MineralGettingSound, or
        // the array access throws.
        if (index == -1)
            return;

        if(bTurnSound)
            MineralGettingSound[index].Play();
        else
            MineralGettingSound[index].Stop();
    }

    public void PlayDeclHP()
    {
        if (bTurnSound)
            DeclHPSound.Play();
        else
            DeclHPSound.Stop();
    }        

    public void PlayFeverBGM(bool bOn)
    {
        if (!feverBGM)
            return;
		// With BGM off, both tracks are stopped whatever bOn asks, so fever changes never start
		// music. mainBGM is used without a null check from here on.
		if(!DRDataStorageMgr.instance.BGM_State())
		{
			feverBGM.Stop();
			mainBGM.Stop();
			return;
		}
        if (bOn)
        {
            feverBGM.Play();
            mainBGM.Stop();
        }
        else
        {
            feverBGM.Stop();
            mainBGM.Play();
        }
    }

    public void PlayFeverInSound()
    {
        if (!feverInSound)
            return;
		if(!DRDataStorageMgr.instance.BGM_State())
		{
			feverInSound.Stop();
			return;
		}
        feverInSound.Play();
    }

    public void PlayFeverOutSound()
    {
        if (!feverOutSound)
            return;
		if(!DRDataStorageMgr.instance.BGM_State())
		{
			feverOutSound.Stop();
			return;
		}
        feverOutSound.Play();
    }

    /// <summary>
    /// Does nothing for a null source or when NGUI's sound volume is zero, so a stop request is
    /// ignored then too. isIgnore true restarts a source that is playing; false leaves it running
    /// and only starts an idle one.
    /// </summary>
    public void PlaySFX(AudioSource i_audio, bool isPlay = true, bool isIgnore = true)
    {
        if (!i_audio)
            return;
        if (NGUITools.soundVolume <= 0f)
            return;
        if (!isPlay)
        {
            i_audio.Stop();
            return;
        }
        if (i_audio.isPlaying && isIgnore)
        {
            i_audio.Stop();
            i_audio.Play();
            return;
        }

        if(isIgnore == false)
        {
            if (i_audio.isPlaying == false)
            {
                i_audio.Play();
            }
            return;
        }

        i_audio.Play();

    }

    /// <summary>
    /// Only ever turns looping on. Passing false leaves the source's current loop setting
    /// unchanged.
    /// </summary>
    public void SetPlaySFXLoop(AudioSource i_audio ,bool isLoop = false)
    {
        if (isLoop)
        {
            i_audio.loop = true;
        }
    }
}
