/*
 * Runs an equipped pet's timed abilities as Unity coroutines during play, through a lazily created
 * singleton. Each public coroutine loops in 0.1-second waits and measures the real time each wait
 * took. It adds that time only while the game is playing and not in fever, dead or paused. Once
 * the total reaches a threshold it resets and fires. Most coroutines then play the pet's FUNC1
 * animation with MOVE queued after it, play the equipped pet's skill voice, and hand the effect to
 * another manager or to an item object kept in a field. OnDestroy drops those item objects and the
 * singleton reference.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DRPetFuncMgr : MonoBehaviour {

    /// <summary>
    /// Cached singleton. The getter fills it, Start overwrites it and OnDestroy clears it.
    /// </summary>
    private static DRPetFuncMgr s_Instance = null;
    /// <summary>
    /// Getter order: reuse the cached reference, else search the scene for an existing component,
    /// else create a new GameObject carrying one. After OnDestroy clears the cache, the next access
    /// repeats this search-or-create.
    /// </summary>
    public static DRPetFuncMgr instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(DRPetFuncMgr)) as DRPetFuncMgr;
            }

            if (s_Instance == null)
            {
                GameObject obj = new GameObject("DRPetFuncMgr");
                s_Instance = obj.AddComponent(typeof(DRPetFuncMgr)) as DRPetFuncMgr;
            }

            return s_Instance;
        }
    }

    /// <summary>
    /// Item objects that their coroutines create once on start and then reuse on every trigger.
    /// Starting the same coroutine again replaces the object.
    /// </summary>
    private DRItemDynamite dynamite;
    private DRItemIceBomb iceBomb;
    private DRItemSplashLight splashLight;
    private DRItemConvertCoin convertCoin;
    private DRItemSummonGuardian summonGuardian;

    /// <summary>
    /// If more than one component exists, the last one to run Start becomes the instance.
    /// </summary>
    void Start()
    {
        s_Instance = this;
    }

    void OnDestroy()
    {
        dynamite = null;
        iceBomb = null;
        splashLight = null;
        convertCoin = null;
        summonGuardian = null;
        s_Instance = null;
    }

    /// <summary>
    /// Scans for relics at the player's map cell each time at least 0.2 seconds of unblocked time
    /// have passed. func_value_1 caps how many finds are counted.
    /// </summary>
    public IEnumerator FindRelic(int func_value_1, int func_value_2)
    {
        float fTime = 0.0f;
        float CurTime = 0.0f;

        int FindCount = 0;
        while (true)
        {
            // The time is taken before the wait, so the difference afterwards is the real length
            // of the wait, which can exceed 0.1 seconds on slow frames.
            CurTime = Time.time;
            yield return new WaitForSeconds(0.1f);

            // A blocked iteration adds nothing to fTime, so fever, death or pause time never
            // counts toward the threshold.
            if (DRGameMgr.instance.IsFever() || DRGameMgr.instance.IsDead() || DRGameMgr.instance.IsPlay() == false || DRGameMgr.instance.IsGamePause())
            {
                continue;
            }

            fTime += Time.time - CurTime;

            // Each wait adds about 0.1 seconds, so about two unblocked iterations pass between
            // checks.
            if (fTime < 0.2f)
            {
                continue;
            }
            
            fTime = 0.0f;

            // Once the cap is reached the loop keeps running but does no more checks; the
            // coroutine itself does not end.
            if (FindCount >= func_value_1)
            {
                continue;
            }

            // Adds whatever CheckRelikObj returns for the current cell. Example: func_value_1 = 3
            // and three results of 1 bring FindCount to 3, and no further checks occur.
            FindCount += DRMineralMgr.instance.CheckRelikObj(DRGameMgr.instance.GetCurrMapIndex(), DRGameMgr.instance.GetPlayer().GetCurrentRow(), DRGameMgr.instance.GetPlayer().GetCurrentColumn());
        }
    }

    /// <summary>
    /// Every func_value_1 seconds of unblocked time, executes the mineral whose table key is
    /// func_value_2 as a game item. It also drives the pet cooldown display.
    /// </summary>
    public IEnumerator GenerateItem(int func_value_1, int func_value_2)
    {
        float fTime = 0.0f;
        float CurTime = 0.0f;
        // Starting the cooldown here and again on each trigger keeps the display in step with the
        // interval. The first one starts as soon as the coroutine runs.
        DRGameMgr.instance.PetcoolTime.StartCoolTime(func_value_1);

        while (true)
        {
            CurTime = Time.time;
            yield return new WaitForSeconds(0.1f);

            if (DRGameMgr.instance.IsFever() || DRGameMgr.instance.IsDead() || DRGameMgr.instance.IsPlay() == false || DRGameMgr.instance.IsGamePause())
            {
                continue;
            }

            fTime += Time.time - CurTime;

            // Int interval against float total. Example: func_value_1 = 5 fires after about 50
            // unblocked 0.1-second waits.
            if (fTime < func_value_1)
            {
                continue;
            }

            fTime = 0.0f;
            DRGameMgr.instance.PetcoolTime.StartCoolTime(func_value_1);

            Dictionary<int, DRMineralData> mineralData = (Dictionary<int, DRMineralData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.MineralTable);
            // The Dictionary indexer throws when func_value_2 is not a key in the mineral table,
            // and that exception ends this coroutine.
            DRMineralData mineral = mineralData[func_value_2];

            DRGameMgr.instance.GetPet().GetAnimationSystem().PlayAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_FUNC1, false, false, 0);
            DRGameMgr.instance.GetPet().GetAnimationSystem().PlayQueueAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_MOVE, false);

            DRItemMgr.instance.ExecuteGameItem(mineral);
            // The voice clip comes from the pet table row at the equipped pet's index. The same
            // lookup is used by each firing coroutine below.
            DRPlayVoiceMgr.instance.PlayVoice(DRGameMgr.instance.petTableData[DRGameMgr.instance.GetEquipPet().index].Audio_link, DRPlayVoiceMgr.eStatusVoice.Skill, true);
        }
    }

    /// <summary>
    /// Every func_value_1 seconds of unblocked time, starts a random box from the mineral manager
    /// with func_value_2.
    /// </summary>
    public IEnumerator GenerateRandomBox(int func_value_1, int func_value_2)
    {
        float fTime = 0.0f;
        float CurTime = 0.0f;

        while (true)
        {
            CurTime = Time.time;
            yield return new WaitForSeconds(0.1f);

            if (DRGameMgr.instance.IsFever() || DRGameMgr.instance.IsDead() || DRGameMgr.instance.IsPlay() == false || DRGameMgr.instance.IsGamePause())
            {
                continue;
            }

            fTime += Time.time - CurTime;

            if (fTime < func_value_1)
            {
                continue;
            }

            fTime = 0.0f;

            DRGameMgr.instance.GetPet().GetAnimationSystem().PlayAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_FUNC1, false, false, 0);
            DRGameMgr.instance.GetPet().GetAnimationSystem().PlayQueueAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_MOVE, false);

            // RandomBox runs as its own coroutine on this component, so this loop does not wait
            // for it. It stops with this component's coroutines.
            StartCoroutine(DRMineralMgr.instance.RandomBox(func_value_2));
            DRPlayVoiceMgr.instance.PlayVoice(DRGameMgr.instance.petTableData[DRGameMgr.instance.GetEquipPet().index].Audio_link, DRPlayVoiceMgr.eStatusVoice.Skill, true);
        }
    }

    /// <summary>
    /// Every func_value_1 seconds, enlarges the pet to scale 10 for func_value_2 seconds, then sets
    /// its scale to 2.2.
    /// </summary>
    public IEnumerator GenerateHugeFred(int func_value_1, int func_value_2)
    {
        float fTime = 0.0f;
        float CurTime = 0.0f;

        while (true)
        {
            CurTime = Time.time;
            yield return new WaitForSeconds(0.1f);

            if (DRGameMgr.instance.IsFever() || DRGameMgr.instance.IsDead() || DRGameMgr.instance.IsPlay() == false || DRGameMgr.instance.IsGamePause())
            {
                continue;
            }

            fTime += Time.time - CurTime;

            if (fTime < func_value_1)
            {
                continue;
            }

            fTime = 0.0f;

            DRGameMgr.instance.GetPet().GetAnimationSystem().PlayAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_FUNC1, false, false, 0);
            DRGameMgr.instance.GetPet().GetAnimationSystem().PlayQueueAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_MOVE, false);
            DRGameMgr.instance.GetPet().gameObject.transform.localScale = new Vector3(10.0f, 10.0f, 10.0f);
            
            DRPlayVoiceMgr.instance.PlayVoice(DRGameMgr.instance.petTableData[DRGameMgr.instance.GetEquipPet().index].Audio_link, DRPlayVoiceMgr.eStatusVoice.Skill, true);

            // This wait skips the fever, death and pause checks, and fTime is not advanced during
            // it. The next interval starts counting only after the pet shrinks back.
            yield return new WaitForSeconds(func_value_2);

            // The scale is set to a fixed value, not to whatever scale the pet had before it grew.
            DRGameMgr.instance.GetPet().gameObject.transform.localScale = new Vector3(2.2f, 2.2f, 2.2f);            
        }
    }

    /// <summary>
    /// Every func_value_1 seconds of unblocked time, grants minerals through the mineral manager
    /// using func_value_2.
    /// </summary>
    public IEnumerator GenerateMineral(int func_value_1, int func_value_2)
    {
        float fTime = 0.0f;
        float CurTime = 0.0f;

        while (true)
        {
            CurTime = Time.time;
            yield return new WaitForSeconds(0.1f);

            if (DRGameMgr.instance.IsFever() || DRGameMgr.instance.IsDead() || DRGameMgr.instance.IsPlay() == false || DRGameMgr.instance.IsGamePause())
            {
                continue;
            }

            fTime += Time.time - CurTime;

            if (fTime < func_value_1)
            {
                continue;
            }

            fTime = 0.0f;

            DRGameMgr.instance.GetPet().GetAnimationSystem().PlayAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_FUNC1, false, false, 0);
            DRGameMgr.instance.GetPet().GetAnimationSystem().PlayQueueAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_MOVE, false);
            DRMineralMgr.instance.GettingMineral(func_value_2);
            DRPlayVoiceMgr.instance.PlayVoice(DRGameMgr.instance.petTableData[DRGameMgr.instance.GetEquipPet().index].Audio_link, DRPlayVoiceMgr.eStatusVoice.Skill, true);
        }
    }
	
	/// <summary>
	/// Every func_value_1 seconds, sets off a dynamite explosion at the pet's cell, with
	/// func_value_2 passed to both SetExplosion and Execute.
	/// </summary>
	public IEnumerator GenerateDynamite(int func_value_1, int func_value_2)
    {
        dynamite = new DRItemDynamite();

        float fTime = 0.0f;
        float CurTime = 0.0f;

        while (true)
        {
            CurTime = Time.time;
            yield return new WaitForSeconds(0.1f);

            if (DRGameMgr.instance.IsFever() || DRGameMgr.instance.IsDead() || DRGameMgr.instance.IsPlay() == false || DRGameMgr.instance.IsGamePause())
            {
                continue;
            }

            fTime += Time.time - CurTime;

            if (fTime < func_value_1)
            {
                continue;
            }

            fTime = 0.0f;

            // The position and value are set on the shared object before Execute starts, so each
            // explosion uses the pet's cell at the moment it fires.
            dynamite.SetExplosion(DRGameMgr.instance.GetPet().GetCurrentRow(), DRGameMgr.instance.GetPet().GetCurrentColumn(), func_value_2, true);

            DRGameMgr.instance.GetPet().GetAnimationSystem().PlayAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_FUNC1, false, false, 0);
            DRGameMgr.instance.GetPet().GetAnimationSystem().PlayQueueAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_MOVE, false);
            
            DRPlayVoiceMgr.instance.PlayVoice(DRGameMgr.instance.petTableData[DRGameMgr.instance.GetEquipPet().index].Audio_link, DRPlayVoiceMgr.eStatusVoice.Skill, true);
            // Execute runs as a separate coroutine and is not awaited. With a short interval, a
            // new explosion can begin while the previous one is still running on the same object.
            StartCoroutine(dynamite.Execute(func_value_2));
        }
    }

    /// <summary>
    /// Every func_value_1 seconds, runs the ice bomb item with func_value_2 on a reused object.
    /// </summary>
    public IEnumerator GenerateIceBomb(int func_value_1, int func_value_2)
    {
        iceBomb = new DRItemIceBomb();

        float fTime = 0.0f;
        float CurTime = 0.0f;

        while (true)
        {
            CurTime = Time.time;
            yield return new WaitForSeconds(0.1f);

            if (DRGameMgr.instance.IsFever() || DRGameMgr.instance.IsDead() || DRGameMgr.instance.IsPlay() == false || DRGameMgr.instance.IsGamePause())
            {
                continue;
            }

            fTime += Time.time - CurTime;

            if (fTime < func_value_1)
            {
                continue;
            }

            fTime = 0.0f;

            DRGameMgr.instance.GetPet().GetAnimationSystem().PlayAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_FUNC1, false, false, 0);
            DRGameMgr.instance.GetPet().GetAnimationSystem().PlayQueueAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_MOVE, false);

            DRPlayVoiceMgr.instance.PlayVoice(DRGameMgr.instance.petTableData[DRGameMgr.instance.GetEquipPet().index].Audio_link, DRPlayVoiceMgr.eStatusVoice.Skill, true);
            // The item's coroutine is not awaited, so overlapping runs share the one iceBomb
            // object.
            StartCoroutine(iceBomb.Execute(func_value_2));
        }
    }

    /// <summary>
    /// Every func_value_1 seconds, runs the splash light item with func_value_2 on a reused object.
    /// </summary>
    public IEnumerator GenerateSplashLight(int func_value_1, int func_value_2)
    {
        splashLight = new DRItemSplashLight();

        float fTime = 0.0f;
        float CurTime = 0.0f;

        while (true)
        {
            CurTime = Time.time;
            yield return new WaitForSeconds(0.1f);

            if (DRGameMgr.instance.IsFever() || DRGameMgr.instance.IsDead() || DRGameMgr.instance.IsPlay() == false || DRGameMgr.instance.IsGamePause())
            {
                continue;
            }

            fTime += Time.time - CurTime;

            if (fTime < func_value_1)
            {
                continue;
            }

            fTime = 0.0f;

            DRGameMgr.instance.GetPet().GetAnimationSystem().PlayAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_FUNC1, false, false, 0);
            DRGameMgr.instance.GetPet().GetAnimationSystem().PlayQueueAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_MOVE, false);

            DRPlayVoiceMgr.instance.PlayVoice(DRGameMgr.instance.petTableData[DRGameMgr.instance.GetEquipPet().index].Audio_link, DRPlayVoiceMgr.eStatusVoice.Skill, true);
            StartCoroutine(splashLight.Execute(func_value_2));
        }
    }

    /// <summary>
    /// Every func_value_1 seconds, turns on the game manager's super-drill state for func_value_2
    /// seconds, with an effect attached to the player's Bip001Node.
    /// </summary>
    public IEnumerator SuperDrill(int func_value_1, int func_value_2)
    {
        float fTime = 0.0f;
        float CurTime = 0.0f;

        while (true)
        {
            CurTime = Time.time;
            yield return new WaitForSeconds(0.1f);

            if (DRGameMgr.instance.IsFever() || DRGameMgr.instance.IsDead() || DRGameMgr.instance.IsPlay() == false || DRGameMgr.instance.IsGamePause())
            {
                continue;
            }

            fTime += Time.time - CurTime;

            if (fTime < func_value_1)
            {
                continue;
            }

            fTime = 0.0f;

            DRGameMgr.instance.GetPet().GetAnimationSystem().PlayAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_FUNC1, false, false, 0);
            DRGameMgr.instance.GetPet().GetAnimationSystem().PlayQueueAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_MOVE, false);

            DRPlayVoiceMgr.instance.PlayVoice(DRGameMgr.instance.petTableData[DRGameMgr.instance.GetEquipPet().index].Audio_link, DRPlayVoiceMgr.eStatusVoice.Skill, true);

            DRGameMgr.instance.SetSuperDrill(true);

            // The returned effect transform is kept so the same instance can be stopped after the
            // duration.
            Transform effect = DREffectMgr.instance.PlayMoomoosunFunc(DRGameMgr.instance.GetPlayer().Bip001Node);
            
            // The duration wait skips the fever, death and pause checks. The interval for the next
            // activation counts from the moment the drill turns off.
            yield return new WaitForSeconds(func_value_2);

            // Clearing the flag before stopping the effect ends the state even if the effect
            // lookup no longer matches anything.
            DRGameMgr.instance.SetSuperDrill(false);
            DREffectMgr.instance.StopMoomoosunFunc(effect);
        }
    }

    /// <summary>
    /// Every func_value_1 seconds, converts coins around the pet's cell with func_value_2. Position
    /// and value are set on the reused object before Execute starts.
    /// </summary>
    public IEnumerator ConvertCoin(int func_value_1, int func_value_2)
    {
        convertCoin = new DRItemConvertCoin();
        float fTime = 0.0f;
        float CurTime = 0.0f;

        while (true)
        {
            CurTime = Time.time;
            yield return new WaitForSeconds(0.1f);

            if (DRGameMgr.instance.IsFever() || DRGameMgr.instance.IsDead() || DRGameMgr.instance.IsPlay() == false || DRGameMgr.instance.IsGamePause())
            {
                continue;
            }

            fTime += Time.time - CurTime;

            if (fTime < func_value_1)
            {
                continue;
            }

            fTime = 0.0f;

            convertCoin.SetConvertCoinInfo(DRGameMgr.instance.GetPet().GetCurrentRow(), DRGameMgr.instance.GetPet().GetCurrentColumn(), func_value_2);

            DRGameMgr.instance.GetPet().GetAnimationSystem().PlayAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_FUNC1, false, false, 0);
            DRGameMgr.instance.GetPet().GetAnimationSystem().PlayQueueAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_MOVE, false);

            DRPlayVoiceMgr.instance.PlayVoice(DRGameMgr.instance.petTableData[DRGameMgr.instance.GetEquipPet().index].Audio_link, DRPlayVoiceMgr.eStatusVoice.Skill, true);
            StartCoroutine(convertCoin.Execute(func_value_2));
        }
    }

    /// <summary>
    /// Takes only an interval. Every func_value_1 seconds of unblocked time, it tells the enemy
    /// manager to reverse enemy movement.
    /// </summary>
    public IEnumerator NPCReverse(int func_value_1)
    {
        float fTime = 0.0f;
        float CurTime = 0.0f;

        while (true)
        {
            CurTime = Time.time;
            yield return new WaitForSeconds(0.1f);

            if (DRGameMgr.instance.IsFever() || DRGameMgr.instance.IsDead() || DRGameMgr.instance.IsPlay() == false || DRGameMgr.instance.IsGamePause())
            {
                continue;
            }

            fTime += Time.time - CurTime;

            if (fTime < func_value_1)
            {
                continue;
            }

            fTime = 0.0f;


            DRGameMgr.instance.GetPet().GetAnimationSystem().PlayAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_FUNC1, false, false, 0);
            DRGameMgr.instance.GetPet().GetAnimationSystem().PlayQueueAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_MOVE, false);

            DRPlayVoiceMgr.instance.PlayVoice(DRGameMgr.instance.petTableData[DRGameMgr.instance.GetEquipPet().index].Audio_link, DRPlayVoiceMgr.eStatusVoice.Skill, true);

            // Called after the animation and voice, with no argument, so how long the reversal
            // lasts is decided inside the enemy manager.
            DREnemyMgr.instance.ReverseMove();
        }
    }

    /// <summary>
    /// Every func_value_1 seconds, summons a guardian through a reused item object, passing
    /// func_value_2 to Execute.
    /// </summary>
    public IEnumerator SummonGuardian(int func_value_1, int func_value_2)
    {
        summonGuardian = new DRItemSummonGuardian();

        float fTime = 0.0f;
        float CurTime = 0.0f;

        while (true)
        {
            CurTime = Time.time;
            yield return new WaitForSeconds(0.1f);

            if (DRGameMgr.instance.IsFever() || DRGameMgr.instance.IsDead() || DRGameMgr.instance.IsPlay() == false || DRGameMgr.instance.IsGamePause())
            {
                continue;
            }

            fTime += Time.time - CurTime;

            if (fTime < func_value_1)
            {
                continue;
            }

            fTime = 0.0f;
            
            DRGameMgr.instance.GetPet().GetAnimationSystem().PlayAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_FUNC1, false, false, 0);
            DRGameMgr.instance.GetPet().GetAnimationSystem().PlayQueueAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_MOVE, false);

            DRPlayVoiceMgr.instance.PlayVoice(DRGameMgr.instance.petTableData[DRGameMgr.instance.GetEquipPet().index].Audio_link, DRPlayVoiceMgr.eStatusVoice.Skill, true);
            // Not awaited, so a new summon can start before an earlier one finishes if the
            // interval is shorter than its run.
            StartCoroutine(summonGuardian.Execute(func_value_2));
        }
    }
}
