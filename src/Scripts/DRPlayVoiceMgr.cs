/*
 * Plays character, friend and pet voice lines plus system announcements. InitPlayVoice must run
 * first. It reads the sound voice table and adds one AudioSource per player and friend voice slot.
 * It also caches a clip array per table row in GamePlayVoice, keyed by the row's index and loaded
 * from a Resources folder that depends on the region. SetVoice copies clips from that cache onto
 * the sources for a chosen character, pet and friend. PlayVoice starts them, with priority rules
 * between the HP, oxygen, skill and death lines. A coroutine plays random pet idle clips at random
 * intervals, and PlaySystemVoice plays inspector-assigned sources for fever, oxygen, speed-up and
 * combo milestones.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class DRPlayVoiceMgr : MonoBehaviour
{
    /// <summary>
    /// Values double as indexes into each cached clip array, and Max sets its length to 7. Error is
    /// not used as an index anywhere in this class.
    /// </summary>
    public enum eStatusVoice
    {
        Error = -1,
            MoleDamage = 0,
            AnotherDamage,
            Hp,
            Oxygen,
            Skill,
            Die,
            LevelUp,
            Max,
    };

    /// <summary>
    /// Selects which inspector-assigned AudioSource PlaySystemVoice plays; None matches no case and
    /// plays nothing.
    /// </summary>
    public enum eSystemVoice
    {
        None = 0,
            Fever,
            Oxygen,
            SpeedUp,
            Combo10,
            Combo20,
            Combo30,
            Combo40,
            Combo50,
            Combo60,
            Combo70,
            Combo80,
            Combo90,
            Combo100
    }

    //--Sound Source
    AudioSource voiceSource;
    /// <summary>
    /// These sources are added as components in InitPlayVoice and stay null until it runs. Each
    /// holds one slot's clip, so lines of different kinds can overlap and be tested with isPlaying
    /// separately.
    /// </summary>
    AudioSource petIdleVoice;
    AudioSource AnotherDamageVoice;
    AudioSource MoleDamageVoice;
    AudioSource HpVoice;
    AudioSource OxygenVoice;
    AudioSource SkillVoice;
    AudioSource DieVoice;
    AudioSource petSkillVoice;

    /// <summary>
    /// Same slots for the friend's voice. They get clips only when the friend's audio link is in
    /// the cache, and PlayVoice picks them when the id equals m_iFriendVoiceID.
    /// </summary>
    AudioSource friendAnotherDamageVoice;
    AudioSource friendMoleDamageVoice;
    AudioSource friendHpVoice;
    AudioSource friendOxygenVoice;
    AudioSource friendSkillVoice;
    AudioSource friendDieVoice;

    /// <summary>
    /// These must be assigned in the inspector; PlaySystemVoice only calls Play on them.
    /// </summary>
    public AudioSource ferver_time;
    public AudioSource combo_10;
    public AudioSource combo_20;
    public AudioSource combo_30;
    public AudioSource combo_40;
    public AudioSource combo_50;
    public AudioSource combo_60;
    public AudioSource combo_70;
    public AudioSource combo_80;
    public AudioSource combo_90;
    public AudioSource combo_100;
    public AudioSource oxygenLine;
    public AudioSource speedUp;

    /// <summary>
    /// Sound voice rows from the game table, keyed by table id. PlayPetIdleVoice looks up a pet's
    /// Audio_link here to get the base name of its idle clips.
    /// </summary>
    private Dictionary<int, DRSoundVoiceData> voiceTable;

    //--캐쉬
    Dictionary<int, AudioClip[]> GamePlayVoice;

    /// <summary>
    /// Bounds in seconds for the pet idle interval. Random.Range with ints excludes the maximum, so
    /// the defaults give 10 to 29 seconds.
    /// </summary>
    public int minPlayPetIdleVoice = 10;
    public int maxPlayPetIdleVoice = 30;

    /// <summary>
    /// Audio link of the friend's character, set by SetVoice, or 0 when the friend id is unknown.
    /// PlayVoice compares incoming ids against it.
    /// </summary>
    private int m_iFriendVoiceID;

    /// <summary>
    /// Resources folder prefix chosen in InitPlayVoice and reused by PlayPetIdleVoice.
    /// </summary>
    private string rootPath = string.Empty;

    private static DRPlayVoiceMgr s_Instance = null;
    /// <summary>
    /// Returns the cached instance, else one found in the scene, else a new GameObject with this
    /// component added.
    /// </summary>
    public static DRPlayVoiceMgr instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(DRPlayVoiceMgr)) as DRPlayVoiceMgr;
            }

            if (s_Instance == null)
            {
                GameObject obj = new GameObject("DRPlayVoiceMgr");
                s_Instance = obj.AddComponent(typeof(DRPlayVoiceMgr)) as DRPlayVoiceMgr;
            }

            return s_Instance;
        }
    }

    void Start()
    {
        // Takes the singleton slot for this component even if the getter had cached another one.
        s_Instance = this;
    }

    void OnDestroy()
    {
        voiceSource = null;
        petIdleVoice = null;
        AnotherDamageVoice = null;
        MoleDamageVoice = null;
        HpVoice = null;
        OxygenVoice = null;
        SkillVoice = null;
        DieVoice = null;
        petSkillVoice = null;
        voiceTable = null;

        friendAnotherDamageVoice = null;
        friendMoleDamageVoice = null;
        friendHpVoice = null;
        friendOxygenVoice = null;
        friendSkillVoice = null;
        friendDieVoice = null;

        // Guarded because InitPlayVoice may never have run, in which case the cache is still null.
        if (GamePlayVoice != null)
        {
            GamePlayVoice.Clear();
            GamePlayVoice = null;
        }

        // Clears the singleton so the next instance access searches or creates again.
        s_Instance = null;
    }

    //--init
    public void InitPlayVoice()
    {
        //-테이블 정보
        voiceTable = DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.SoundVoiceTable) as Dictionary<int, DRSoundVoiceData>;

        //-초기화
        voiceSource = audio;
        // The object's default audio component becomes voiceSource. Every other slot gets its own
        // new AudioSource, so each kind of line can play and be stopped separately.
        petIdleVoice = gameObject.AddComponent<AudioSource>();
        AnotherDamageVoice = gameObject.AddComponent<AudioSource>();
        MoleDamageVoice = gameObject.AddComponent<AudioSource>();
        HpVoice = gameObject.AddComponent<AudioSource>();
        OxygenVoice = gameObject.AddComponent<AudioSource>();
        SkillVoice = gameObject.AddComponent<AudioSource>();
        DieVoice = gameObject.AddComponent<AudioSource>();
        petSkillVoice = gameObject.AddComponent<AudioSource>();

        friendAnotherDamageVoice = gameObject.AddComponent<AudioSource>();
        friendMoleDamageVoice = gameObject.AddComponent<AudioSource>();
        friendHpVoice = gameObject.AddComponent<AudioSource>();
        friendOxygenVoice = gameObject.AddComponent<AudioSource>();
        friendSkillVoice = gameObject.AddComponent<AudioSource>();
        friendDieVoice = gameObject.AddComponent<AudioSource>();

        // Rebuilt from scratch, so any previously cached clips are dropped.
        GamePlayVoice = new Dictionary<int, AudioClip[]>();
        
        // 로드
        string rootPath = "Voice/";
        // Only the Korea global ID adds a subfolder, giving Voice/Kr/ plus the table's file name.
        // Any other ID loads directly from Voice/.
        switch( DRGameTableMgr.instance.GetGlobalID() )
        {
        case DRGameTableMgr.GlobalDefine.Korea:
                rootPath += "Kr/";
                break;
        }

        // The local rootPath shadows the field, so it is copied here for PlayPetIdleVoice to use.
        this.rootPath = rootPath;

        foreach( DRSoundVoiceData data in voiceTable.Values )
        {
            // The array is sized by Max (7), so the LevelUp slot is never loaded and stays null.
            // Resources.Load returns null for a missing file, which leaves that slot null as well.
            AudioClip[] list = new AudioClip[(int)eStatusVoice.Max];

            list[(int)eStatusVoice.AnotherDamage] = (AudioClip)Resources.Load(rootPath + data.get_hit_1);
            list[(int)eStatusVoice.MoleDamage] = (AudioClip)Resources.Load(rootPath + data.get_hit_2);
            list[(int)eStatusVoice.Hp] = (AudioClip)Resources.Load(rootPath + data.hp_alarm);
            list[(int)eStatusVoice.Oxygen] = (AudioClip)Resources.Load(rootPath + data.oxy_alarm);
            list[(int)eStatusVoice.Skill] = (AudioClip)Resources.Load(rootPath + data.use_skill);
            list[(int)eStatusVoice.Die] = (AudioClip)Resources.Load(rootPath + data.die);

            // A repeated data.index keeps only the clips from the last row with that index.
            if( GamePlayVoice.ContainsKey(data.index) )
            {
                GamePlayVoice.Remove(data.index);
            }

            GamePlayVoice.Add(data.index,list);
        }

        // The idle-voice coroutine starts only if sound effects are on at init time; turning them
        // on later does not start it.
        if(DRDataStorageMgr.instance.SFX_State())
            StartCoroutine(PlayPetIdleVoice());
    }

    /// <summary>
    /// Endless coroutine. It picks the pet: the fixed pet row 21014 for guests and the tutorial,
    /// otherwise the equipped pet. It loads up to three idle clips named base plus 1 to 3, then
    /// repeatedly waits a random time and plays one of them at random.
    /// </summary>
    IEnumerator PlayPetIdleVoice()
    {
        int getRandomTime = 0;
        float CurTime = 0f;

        string soundName = string.Empty;

        if(DRDataStorageMgr.instance.IsGuest() || Application.loadedLevelName == "tutorial")
        {
            if(DRGameMgr.instance.petTableData.ContainsKey(21014) && voiceTable.ContainsKey(DRGameMgr.instance.petTableData[21014].Audio_link))
            {
                soundName = voiceTable[DRGameMgr.instance.petTableData[21014].Audio_link].idle;
            }
        }
        else if (DRGameMgr.instance.petTableData.ContainsKey(DRDataStorageMgr.instance.GetEquipItemInfo().m_iPetIndex) && voiceTable.ContainsKey(DRGameMgr.instance.petTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iPetIndex].Audio_link))
        {
            soundName = voiceTable[DRGameMgr.instance.petTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iPetIndex].Audio_link].idle;
        }

        // An empty name means no pet row or voice row matched, so the coroutine ends without
        // playing anything.
        if(soundName == string.Empty)
            yield break;

        // 펫 보이스는 최대 3개
        int TempClipCount = 0;
        int iCnt = 1;
        AudioClip tempClip;
        // Counts consecutive clips from suffix 1 and stops at the first missing one. With base1
        // and base2 present and base3 absent the count is 2; with base1 absent it is 0 even if
        // base2 exists.
        while( iCnt <= 3 )
        {
            tempClip = null;
            tempClip = (AudioClip)Resources.Load(string.Format("{0}{1}{2}", rootPath, soundName, iCnt));
            if( tempClip != null )
            {
                ++TempClipCount;
            }
            else
            {
                break;
            }
            ++iCnt;
        }

        if( TempClipCount <= 0 )
            yield break;

        AudioClip[] TempPetIdleClip = new AudioClip[TempClipCount];

        // Loads the same names again to fill the array, so indexes 0 to count-1 map to suffixes 1
        // to count.
        for( int iClip = 0; iClip < TempClipCount; ++iClip )
        {
            tempClip = null;
            tempClip = (AudioClip)Resources.Load(string.Format("{0}{1}{2}", rootPath, soundName, iClip+1));
            if( tempClip != null )
            {
                TempPetIdleClip[iClip] = tempClip;
            }
        }

        while(true)
        {  
            // A new interval is drawn each cycle, and CurTime marks when that cycle began.
            getRandomTime = Random.Range(minPlayPetIdleVoice, maxPlayPetIdleVoice);
            CurTime = Time.time;

            while(true)
            {
                // While the player is dead the loop polls every 0.1 s without testing the timer,
                // but the clock keeps running. If the interval has already passed, a voice plays
                // about 0.1 s after revival.
                if(DRGameMgr.instance.IsDead())
                {
                    yield return new WaitForSeconds(0.1f);
                    continue;
                }

                yield return new WaitForSeconds(0.1f);
                                
                if(Time.time - CurTime > getRandomTime)
                    break;
            }

            // Random.Range(0, count) excludes count, so any loaded clip index can be chosen.
            petIdleVoice.clip = TempPetIdleClip[Random.Range(0,TempClipCount)];
            petIdleVoice.Play();
        }
    }

    /// <summary>
    /// Assigns cached clips to the player sources from the character's audio link, the pet skill
    /// clip from the pet's link, and the friend sources from the friend's link. GamePlayVoice must
    /// already exist, so InitPlayVoice has to run first. An unknown character id or uncached link
    /// returns with nothing changed, and an unresolved pet or friend keeps its previous clips.
    /// </summary>
    public void SetVoice(int i_characterID,int i_petID,int i_FriendID)
    {
        if(!DRGameMgr.instance.characterTableData.ContainsKey(i_characterID))
            return;

        int iTempIndex = DRGameMgr.instance.characterTableData[i_characterID].Audio_link;

        if( GamePlayVoice.ContainsKey(iTempIndex) == false )
            return;

        // 플레이어 목소리
        int iTempFriendIndex = 0;
        if ( DRGameMgr.instance.characterTableData.ContainsKey(i_FriendID) )
            iTempFriendIndex = DRGameMgr.instance.characterTableData[i_FriendID].Audio_link;
        // Stored even when no friend clips are cached, so PlayVoice still routes this id to the
        // friend sources.
        m_iFriendVoiceID = iTempFriendIndex;
        AnotherDamageVoice.clip = GamePlayVoice[iTempIndex][(int)eStatusVoice.AnotherDamage];
        MoleDamageVoice.clip = GamePlayVoice[iTempIndex][(int)eStatusVoice.MoleDamage];
        HpVoice.clip = GamePlayVoice[iTempIndex][(int)eStatusVoice.Hp];
        OxygenVoice.clip = GamePlayVoice[iTempIndex][(int)eStatusVoice.Oxygen];
        if( DRGameMgr.instance.petTableData.ContainsKey(i_petID) && GamePlayVoice.ContainsKey(DRGameMgr.instance.petTableData[i_petID].Audio_link) )
        {
            petSkillVoice.clip = GamePlayVoice[DRGameMgr.instance.petTableData[i_petID].Audio_link][(int)eStatusVoice.Skill];
        }
        SkillVoice.clip = GamePlayVoice[iTempIndex][(int)eStatusVoice.Skill];
        DieVoice.clip = GamePlayVoice[iTempIndex][(int)eStatusVoice.Die];

        // 친구 목소리
        if( GamePlayVoice.ContainsKey(iTempFriendIndex) )
        {
            friendAnotherDamageVoice.clip = GamePlayVoice[iTempFriendIndex][(int)eStatusVoice.AnotherDamage];
            friendMoleDamageVoice.clip = GamePlayVoice[iTempFriendIndex][(int)eStatusVoice.MoleDamage];
            friendHpVoice.clip = GamePlayVoice[iTempFriendIndex][(int)eStatusVoice.Hp];
            friendOxygenVoice.clip = GamePlayVoice[iTempFriendIndex][(int)eStatusVoice.Oxygen];
            friendSkillVoice.clip = GamePlayVoice[iTempFriendIndex][(int)eStatusVoice.Skill];
            friendDieVoice.clip = GamePlayVoice[iTempFriendIndex][(int)eStatusVoice.Die];
        }
    }

    /// <summary>
    /// Plays one slot for the voice whose audio link is i_id. Uncached ids and muted sound effects
    /// are ignored. An id equal to m_iFriendVoiceID goes to the friend sources, so if player and
    /// friend share a link, the friend sources are used. isPet only matters for Skill.
    /// </summary>
    public void PlayVoice( int i_id, eStatusVoice i_eVoice, bool isPet = false )
    {
        if( GamePlayVoice.ContainsKey(i_id) == false )
            return;

        if(!DRDataStorageMgr.instance.SFX_State())
            return;

        bool isFriendID = false;

        if(m_iFriendVoiceID == i_id)
            isFriendID = true;

        if( DRDataStorageMgr.instance.SFX_State() )
        {
            switch(i_eVoice)
            {
                case eStatusVoice.AnotherDamage:
                    if(AnotherDamageVoice.clip != null)
                    {
                        if(isFriendID)
                            friendAnotherDamageVoice.Play();
                        else
                            AnotherDamageVoice.Play();           
                    }
                break;

                case eStatusVoice.MoleDamage:
                    if(MoleDamageVoice.clip != null)
                    {
                        if(isFriendID)
                            friendMoleDamageVoice.Play();
                        else
                            MoleDamageVoice.Play();
                    }
                break;

                case eStatusVoice.Hp:
                    // The HP warning is dropped while an oxygen or death line is playing for
                    // either voice, so the two warnings never overlap.
                    if(OxygenVoice.isPlaying || DieVoice.isPlaying || friendDieVoice.isPlaying || friendOxygenVoice.isPlaying)
                        break;

                    if(HpVoice.clip != null)
                    {
                        if(isFriendID)
                            friendHpVoice.Play();
                        else
                            HpVoice.Play();
                    }
                break;

                case eStatusVoice.Oxygen:
                    // Mirror of the HP rule: skipped while an HP or death line plays for either
                    // voice.
                    if(HpVoice.isPlaying || DieVoice.isPlaying || friendDieVoice.isPlaying || friendHpVoice.isPlaying)
                        break;

                    if(OxygenVoice.clip != null)
                    {
                        if(isFriendID)
                            friendOxygenVoice.Play();
                        else
                            OxygenVoice.Play();
                    }
                break;

                case eStatusVoice.Skill:
                    if(isPet)
                    {
                        if( petSkillVoice.clip != null )
                        {
                            petSkillVoice.Play();
                        }
                    }
                    else
                    {
                        // Only the player's death line blocks a skill line; the friend's death
                        // line does not.
                        if(DieVoice.isPlaying)
                            break;

                        if(SkillVoice.clip != null)
                        {
                            if(isFriendID)
                                friendSkillVoice.Play();
                            else
                                SkillVoice.Play();
                        }
                    }
                break;

                case eStatusVoice.Die:
                    // Death first cuts off the HP, oxygen and skill lines of both voices; damage
                    // lines keep playing.
                    HpVoice.Stop();
                    OxygenVoice.Stop();
                    SkillVoice.Stop();
                    friendHpVoice.Stop();
                    friendOxygenVoice.Stop();
                    friendSkillVoice.Stop();

                    if(DieVoice.clip!= null)
                    {
                        if(isFriendID)
                        {
                            friendDieVoice.Play();
                        }
                        else
                        {
                            // The player's death line replaces a friend death line that may still
                            // be playing, while a friend's death leaves the player's line running.
                            friendDieVoice.Stop();
                            DieVoice.Play();   
                        }
                    }
                break;
            }
        }
    }

    /// <summary>
    /// Plays the inspector-assigned source for the given announcement when sound effects are on.
    /// Calling it again restarts a source that is still playing.
    /// </summary>
    public void PlaySystemVoice(eSystemVoice i_eVoice)
    {
        if(!DRDataStorageMgr.instance.SFX_State())
            return;

        switch(i_eVoice)
        {
            case eSystemVoice.Fever:
                // Plays the AudioSource reached through the audio property of the fever source's
                // GameObject, not the field itself.
                ferver_time.audio.Play();
                break;

            case eSystemVoice.Oxygen:
                oxygenLine.Play();
                break;

            case eSystemVoice.SpeedUp:
                speedUp.Play();
                break;

            case eSystemVoice.Combo10:
                combo_10.Play();
                break;

            case eSystemVoice.Combo20:
                combo_20.Play();
                break;

            case eSystemVoice.Combo30:
                combo_30.Play();
                break;

            case eSystemVoice.Combo40:
                combo_40.Play();
                break;

            case eSystemVoice.Combo50:
                combo_50.Play();
                break;

            case eSystemVoice.Combo60:
                combo_60.Play();
                break;

            case eSystemVoice.Combo70:
                combo_70.Play();
                break;

            case eSystemVoice.Combo80:
                combo_80.Play();
                break;

            case eSystemVoice.Combo90:
                combo_90.Play();
                break;

            case eSystemVoice.Combo100:
                combo_100.Play();
                break;
        }
    }
}
