/*
 * Handles the player's life cycle and menu plumbing for a run. It swaps the active avatar between
 * the base player, a function player and a transformation player, copying stats across each swap.
 * It revives the player through pet, character, item or drill-stone paths, and each path ends in
 * the RevivalGod coroutine, which restores the player and grants timed immortality. It also
 * evaluates unlock-table conditions, runs the two-step menu transition animation, and routes
 * logout, withdrawal, purchases and score or rank updates either to the server, to the platform
 * manager or to the Android activity. Shared state includes bDead, the two transformation flags,
 * RevivalItemData and the in-game billing flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Common.Packet;
using LitJson;

public partial class DRGameMgr : MonoBehaviour {
    
    //_________________________________________________________________________________________________
    private void LogOutKakao()
    {
        // On editor and desktop builds the logout goes straight to the server through a retrying
        // coroutine; on every other platform it is handed to the platform manager.
        if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            StartCoroutine(LogOutCheckToSever());
        }
        else
        {
            DRPlatformMgr.instance.LogOut();
        }
    }
    //_________________________________________________________________________________________________
    private void ClickUnRegisterKakao()
    {
        // Only opens the withdrawal confirmation popup; the actual withdrawal happens in
        // UnRegisterKakao once the popup is confirmed.
        DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Game_Withdraw);
    }
    //_________________________________________________________________________________________________
    public void UnRegisterKakao()
    {
        // The platform split matches logout: editor and desktop builds retry the withdraw packet
        // until it is sent, and other platforms delegate to the platform manager.
        if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            StartCoroutine(UnRegisterCheckToSever());
        }
        else
        {
            DRPlatformMgr.instance.UnRegiester();
        }
    }
    //_________________________________________________________________________________________________
    public void ChangeToFunctionPlayer()
    {
        // The guard prevents a double swap: if the function player is already active, its stats
        // would otherwise be overwritten with stale values from the hidden base player.
        if(functionPlayer == null || bFunctionPlayer == true)
            return;
        
        player.gameObject.SetActive(false);
        functionPlayer.gameObject.SetActive(true);
        
        DREffectMgr.instance.PlayMariTransformationIn(functionPlayer.GetTransform());
        // Shared values are copied before the flag flips, then HP, oxygen, their one-shot
        // increments and their maxima are pushed individually, so the function player resumes with
        // exactly the base player's condition.
        player.CopyValue(functionPlayer);
        bFunctionPlayer = true;
        functionPlayer.SetHP(player.GetHP());
        functionPlayer.SetOxygen(player.GetOxygen());
        functionPlayer.IncrOneshotHP(player.GetIncrHP());
        functionPlayer.IncrOneshotOxygen(player.GetIncrOxygen());
        functionPlayer.SetMaxHP(player.GetMaxHP());
        functionPlayer.SetMaxOxygen(player.GetMaxOxygen());
        // Marks movement dirty so the newly activated avatar refreshes its position on the next
        // update.
        functionPlayer.MoveDirty();
    }
    //_________________________________________________________________________________________________
    public void ChangeToPlayerFromFunction()
    {
		// This is the reverse of ChangeToFunctionPlayer. Only current HP and oxygen are copied
		// back; the maxima and increments stay as they were on the base player.
		if(player == null || bFunctionPlayer == false)
			return;
        
        player.gameObject.SetActive(true);
        functionPlayer.gameObject.SetActive(false);
        
        functionPlayer.CopyValue(player);
        bFunctionPlayer = false;
        
        DREffectMgr.instance.PlayMariTransformationOut(player.GetTransform());
        
        player.SetHP(functionPlayer.GetHP());
        player.SetOxygen(functionPlayer.GetOxygen());
        player.MoveDirty();
    }
    //_________________________________________________________________________________________________
    public IEnumerator ChangeToTransformPlayer()
    {
        // The body never yields except to exit early, so the whole swap runs on the first step of
        // the enumerator. It only takes effect when started with StartCoroutine or iterated.
        if(transformationPlayer == null || bTransformationPlayer == true)
            yield break;
        
		// Clears the death flag so that a player who was dead when the transformation began is
		// treated as alive in the new form.
		bDead = false;

        player.gameObject.SetActive(false);
        transformationPlayer.gameObject.SetActive(true);
        
        DREffectMgr.instance.PlayMariTransformationIn(transformationPlayer.GetTransform());
        player.CopyValue(transformationPlayer);
        bTransformationPlayer = true;
        
        // While transformed, the top-left panel, item slot and item sprite are hidden, and the HP
        // and O2 damage overlays are switched off.
        DRFeverMgr.instance.LeftTopPanel.SetActive(false);
        DRFeverMgr.instance.ItemSlot.SetActive(false);
        DRFeverMgr.instance.Item_Sprite.SetActive(false);
        DREffectMgr.instance.PlayDamageHPFx(false);
        DREffectMgr.instance.PlayDamageO2Fx(false);
    }
    //_________________________________________________________________________________________________
    public void ChangeToPlayer()
    {
        // Leaves the flag untouched if no transformation is active, so repeated calls are
        // harmless. Unlike the transform-in path, the hidden HUD panels are not re-shown here.
        if(player == null || bTransformationPlayer == false)
            return;
        
		bDead = false;

        player.gameObject.SetActive(true);
        transformationPlayer.gameObject.SetActive(false);
        
        transformationPlayer.CopyValue(player);
        bTransformationPlayer = false;
        
        DREffectMgr.instance.PlayMariTransformationOut(player.GetTransform());
    }
    //_________________________________________________________________________________________________
    public bool IsDead()
    {
        // bDead is cleared by the transform swaps and by RevivalGod after its one-second revival
        // delay.
        return bDead;
    }
    //_________________________________________________________________________________________________
    public void AliveFromPetFunc()
    {
        // The pet-function revival restores a share of health equal to the equipped pet rate plus
        // the relic bonus, after the one-second delay inside RevivalGod.
        DREffectMgr.instance.PlayRevivalEffect(GetPlayer().GetTransform());
        StartCoroutine(RevivalGod(RespawnImmortalTime, EquipPetFuncRegenRevivalRate + addSpawnRegenFromRelic, true));
        DREffectMgr.instance.PlayDamageHPFx(false);
        DREffectMgr.instance.PlayDamageO2Fx(false);

        // A transformed character's remaining transform time is reset to the original lifetime
        // scaled by the same pet rate, not the relic-boosted one.
        if (IsTransformCharacter())
        {
            transformLifeTime = transformOriginLifeTime * EquipPetFuncRegenRevivalRate;
        }
        // Unlock must come before the forced face change; otherwise a locked face would keep the
        // death expression.
        GetPlayer().GetFaces().UnLock();
        GetPlayer().GetFaces().ChangeFaceForce(DRPlayerFace.DRPLAYERFACE.DRPLAYERFACE_NORMAL);
    }
    //_________________________________________________________________________________________________
    public void AliveFromCharFunc()
    {
        DREffectMgr.instance.PlayRevivalEffect(GetPlayer().GetTransform());
        // Same flow as the pet revival but uses the character rate, and it does not touch the
        // transform lifetime.
        StartCoroutine(RevivalGod(RespawnImmortalTime, EquipCharFuncRegenRevivalRate + addSpawnRegenFromRelic, true));
        
        DREffectMgr.instance.PlayDamageHPFx(false);
        DREffectMgr.instance.PlayDamageO2Fx(false);
        
        GetPlayer().GetFaces().UnLock();
        GetPlayer().GetFaces().ChangeFaceForce(DRPlayerFace.DRPLAYERFACE.DRPLAYERFACE_NORMAL);
    }
    //_________________________________________________________________________________________________
    public void Alive()
    {
        Debug.Log("is alive");
        // Records the revival in the stored character state before the purchase window closes and
        // billing is cleared.
        DRDataStorageMgr.instance.AddCharacterState(DRGameMgr.DRCharacterState.Revival);
        RevivialitemBuyUI.DisAppearWindow();
        instance.SetInGameBilling(false);
        
        // The revival only runs when an equipped revival item was found by IsEquipRevivalItem with
        // a positive index; otherwise the window simply closes.
        if (RevivalItemData != null && RevivalItemData.index > 0)
        {
            instance.OnAlive();
            DRDataStorageMgr.instance.OnRevialItmeEvent(true);
        }
        // Disables the revival button's collider so the same revival cannot be triggered twice.
        RevivalBtnObj.collider.enabled = false;
    }
    //_________________________________________________________________________________________________
    public void SuperAlive()
    {
        // Unlike Alive, this always calls OnAlive and raises the drill-stone revival event rather
        // than the item event.
        DRDataStorageMgr.instance.AddCharacterState(DRGameMgr.DRCharacterState.Revival);
        RevivialitemBuyUI.DisAppearWindow();
        instance.SetInGameBilling(false);
        instance.OnAlive();
        DRDataStorageMgr.instance.OnRevialDrillStoneEvent(true);
    }
    //_________________________________________________________________________________________________
    public void SuperAlive_Buy()
    {
        // When isBase is false the revival goes through the payment flow with PayInfo.SuperAlive;
        // otherwise it is granted directly without payment.
        if ( instance.isBase == false )
        {
            instance.pay(PayInfo.SuperAlive);
        }
        else
            SuperAlive();
    }
    //_________________________________________________________________________________________________
    public void DrillStone_Alive()
    {
        // The cost grows by 5 with each revival already used: 5 + count * 5. With a count of 0 it
        // costs 5, and with a count of 2 it costs 15.
        if (DRDataStorageMgr.instance.GetMemberInfo().m_iDrillStone >= 5 + DRDataStorageMgr.instance.GetRevialCount() * 5)
        {
            // The cost is deducted from the cached member info and reported through
            // AddDrillStones, then written back. The revival count is only incremented afterwards,
            // so all three uses of the formula see the same price.
            CS_MEMBER_INFO pInfo = DRDataStorageMgr.instance.GetMemberInfo();
            pInfo.m_iDrillStone -= 5 + DRDataStorageMgr.instance.GetRevialCount() * 5;
            instance.AddDrillStones(-(5 + DRDataStorageMgr.instance.GetRevialCount() * 5));
            DRDataStorageMgr.instance.SetMemberInfo(pInfo);

            DRDataStorageMgr.instance.AddRevialCount();
            DRDataStorageMgr.instance.AddCharacterState(DRGameMgr.DRCharacterState.Revival);
            RevivialitemBuyUI.DisAppearWindow();
            instance.SetInGameBilling(false);
            instance.OnAlive();
            DRDataStorageMgr.instance.OnRevialDrillStoneEvent(false);
        }
        else
        {
            // If there are not enough stones, the player is sent to payment with PayInfo.Alive
            // instead of being revived.
            instance.pay(PayInfo.Alive);
        }
    }
    //_________________________________________________________________________________________________
    public void OnAliveInit()
    {
        // Resets the picked-up item count and the start-nitro flag before the revived run
        // re-equips its items.
        itemCount = 0;
        bEquipStartNitro = false;
    }
    //_________________________________________________________________________________________________
    public void OnAliveItem()
    {
		// Overwrites all seven booster slots with fixed item indices, so the re-equip below uses
		// this set regardless of what was equipped before.
		DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex1 = 110080;
		DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex2 = 110010;
		DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex3 = 110030;
		DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex4 = 110040;
		DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex5 = 110050;
		DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex6 = 110060;
		DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex7 = 110070;
        
		// EquipItems reads these slots, so the writes above must come first.
		EquipItems();
		
		float nitroMaxRate = 0f;
		// If the re-equipped set includes a start-nitro item, its max rate is returned through the
		// out parameter and the nitro starts immediately.
		if (IsEquipNitroStart(out nitroMaxRate))
		{
			GoNitro(nitroMaxRate);
		}
		// Clears both revival-event flags, so IsEquipRevivalItem can once again report an equipped
		// revival item.
		DRDataStorageMgr.instance.OnRevialItmeEvent(false);
		DRDataStorageMgr.instance.OnRevialDrillStoneEvent(false);
	}
	//_________________________________________________________________________________________________
	public void Cancel()
	{
        // Declining revival ends the run by loading the Result scene synchronously.
        Application.LoadLevel("Result");
	}
	//_________________________________________________________________________________________________
	public void Close()
	{
		// Hides the purchase window, forwards the click to DRClickPause, and marks IsItem true.
		instance.RevivialitemBuyUI.DisAppearWindow();
        DRClickPause.instance.ClickThis_item();
        IsItem = true;
	}
	//_________________________________________________________________________________________________
	public void OnAlive()
	{
        // The shared revival path is used by item, super and drill-stone revivals.
        DREffectMgr.instance.PlayRevivalEffect(GetPlayer().GetTransform());
        
        if(RevivalItemData!=null)
        {
            // item_func_v1 is a percentage. A value of 50 gives a regen rate of 0.5 plus the relic
            // bonus, and a transform lifetime of half the original.
            StartCoroutine(RevivalGod(RespawnImmortalTime, RevivalItemData.item_func_v1 * 0.01f + addSpawnRegenFromRelic, true));
            
            if (IsTransformCharacter())
            {
                transformLifeTime = transformOriginLifeTime * RevivalItemData.item_func_v1 *0.01f;
            }
        }
        else
        {
            // With no revival item selected, the table entry at index 110080 supplies the rate
            // instead. That index must exist in itemTableData, or the dictionary lookup throws.
            StartCoroutine(RevivalGod(RespawnImmortalTime, itemTableData[110080].item_func_v1 * 0.01f + addSpawnRegenFromRelic, true));
            if (IsTransformCharacter())
            {
                transformLifeTime = transformOriginLifeTime * itemTableData[110080].item_func_v1 * 0.01f;
            }
        }

        // Restarts the pet animation in its move state, because it may have been left in another
        // state when the player died.
        GetPet().GetAnimationSystem().Reset();
        GetPet().GetAnimationSystem().PlayAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_MOVE, true, false, 0);
        GetPlayer().GetFaces().UnLock();
        GetPlayer().GetFaces().ChangeFaceForce(DRPlayerFace.DRPLAYERFACE.DRPLAYERFACE_NORMAL);
        
        // Hides the revival prompt shown by Revival or SuperRevival, if it exists.
        if(RevivalUIObj!=null)
        {
            RevivalUIObj.SetActive(false);
        }
        
        DREffectMgr.instance.PlayDamageHPFx(false);
        DREffectMgr.instance.PlayDamageO2Fx(false);
    }
    //_________________________________________________________________________________________________
    public void InstanceGod()
    {
        // Skips when the player is already immortal, so effects and timers don't overlap. It also
        // skips while the player is dead, so the player is not made invulnerable during the death
        // state.
        if (IsGod() == true || IsDead() == true)
            return;
        
        // Passing false skips the one-second revival step, so only the immortal window of
        // ImmortalTime runs.
        StartCoroutine(RevivalGod(ImmortalTime, 0f, false));
    }
    //_________________________________________________________________________________________________
    public IEnumerator RevivalGod(float time, float revivalrate, bool bRevival)
    {
        // Invulnerability begins before the revival delay, so nothing can hit the player during
        // the one second before it revives.
        God(true);

        Transform effect = null;
        
        if (bRevival)
        {
            // The one-second wait lets the revival effect play before HP is restored, bDead is
            // cleared and the player object and its children are reactivated.
            yield return new WaitForSeconds(1.0f);
            
            GetPlayer().Alive(revivalrate);
            bDead = false;
            ActiveRecursively.SetActiveRecursively(GetPlayer().gameObject, true);
        }

        // The immortal effect is kept so this exact instance can be stopped after the wait.
        // God(false) then ends invulnerability only when the full time has elapsed.
        effect = DREffectMgr.instance.PlayImmortalEffect(GetPlayer().GetTransform());
        
        yield return new WaitForSeconds(time);

        DREffectMgr.instance.StopImmortalEffect(effect);
        
        God(false);
        
    }
    //_________________________________________________________________________________________________
    public bool IsEquipRevivalItem()
    {
        // Returns false when there is no equip info, or when a revival-item event is already in
        // progress, so an item revival cannot be offered twice in a row.
        if(DRDataStorageMgr.instance.GetEquipItemInfo() == null || DRDataStorageMgr.instance.IsRevialItemEvent() == true)
            return false;
        
        // Scans booster slots 1 through 7 in order and stops at the first item whose function is
        // Buff_ActRevival. That item is left in RevivalItemData for Alive and OnAlive.
        if(itemTableData.ContainsKey(DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex1))
        {
            RevivalItemData = itemTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex1];
            if(RevivalItemData!=null && RevivalItemData.item_func == "Buff_ActRevival")
            {
                return true;
            }
        }
        
        // Each check overwrites RevivalItemData even when the item doesn't match; only the final
        // reset below leaves it null when no slot holds a revival item.
        if(itemTableData.ContainsKey(DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex2))
        {
            RevivalItemData = itemTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex2];
            if(RevivalItemData!=null && RevivalItemData.item_func == "Buff_ActRevival")
            {
                return true;
            }
        }
        
        if(itemTableData.ContainsKey(DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex3))
        {
            RevivalItemData = itemTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex3];
            if(RevivalItemData!=null && RevivalItemData.item_func == "Buff_ActRevival")
            {
                return true;
            }
        }
        
        if(itemTableData.ContainsKey(DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex4))
        {
            RevivalItemData = itemTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex4];
            if(RevivalItemData!=null && RevivalItemData.item_func == "Buff_ActRevival")
            {
                return true;
            }
        }
        
        if(itemTableData.ContainsKey(DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex5))
        {
            RevivalItemData = itemTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex5];
            if(RevivalItemData!=null && RevivalItemData.item_func == "Buff_ActRevival")
            {
                return true;
            }
        }
        
        if(itemTableData.ContainsKey(DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex6))
        {
            RevivalItemData = itemTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex6];
            if(RevivalItemData!=null && RevivalItemData.item_func == "Buff_ActRevival")
            {
                return true;
            }
        }
        
        if(itemTableData.ContainsKey(DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex7))
        {
            RevivalItemData = itemTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex7];
            if(RevivalItemData!=null && RevivalItemData.item_func == "Buff_ActRevival")
            {
                return true;
            }
        }
        // After a failed scan RevivalItemData is null, so OnAlive uses the index 110080 fallback.
        RevivalItemData = null;
        
        return false; 
        
    }
    //_________________________________________________________________________________________________
    public IEnumerator Revival(bool bUseDrillstone)
    {
        if(RevivalUIObj!=null)
        {
            // Shows the same escalating drill-stone price that DrillStone_Alive charges. For
            // example, with two earlier revivals it reads 15.
            Lable3.text = (5 + DRDataStorageMgr.instance.GetRevialCount() * 5) +"";
            // Formats the distance with group separators, so 12345 meters reads as 12,345m.
            Lable4.text = string.Format("{0:n0}",GetCurrentMeters()) + "m";
            Lable5.text = "花费" + string.Format("{0:n0}",5 + DRDataStorageMgr.instance.GetRevialCount() * 5) + "个珠子(注意:如果珠子不足会直接提示充值!)";
            Tile_Sprite.spriteName="Alive_Tile";
            Icon_Revival_Sprite.spriteName="Alive_Icon";
            RevivalUIObj.SetActive(true);
        }
        // Only configures and shows the prompt; the choice is handled later by the button
        // callbacks.
        yield return null;
    }
    //_________________________________________________________________________________________________
    public IEnumerator SuperRevival(bool bUseDrillstone)
    {
        if(RevivalUIObj!=null)
        {
            // The super revival uses a fixed price of 30 and different title and icon sprites, but
            // the same prompt object as Revival.
            Lable3.text = "30";
            Lable4.text = string.Format("{0:n0}",GetCurrentMeters()) + "m";
            Lable5.text = "赠全部游戏道具+1次普通复活(30珠子)";
            Tile_Sprite.spriteName="DrillStone_Alive_title";
            Icon_Revival_Sprite.spriteName="DrillStone_Alive_icon";
            RevivalUIObj.SetActive(true);
        }
        yield return null;
    }
    //_________________________________________________________________________________________________
    public IEnumerator PlayMainMenuAnimation(GameObject i_CurObj, eResolution i_CurResolution, GameObject i_TargetObj, eResolution i_TargetResolution, DRMainUIStateMgr.UIState i_UIState = DRMainUIStateMgr.UIState.Error)
    {
        
        // The colliders on the three UI cameras are enabled for the duration of the transition and
        // disabled again at the very end.
        DRMainUIStateMgr.instance.View_Camera.collider.enabled = true;
        DRMainUIStateMgr.instance.MainUI_Camera.collider.enabled = true;
        DRMainUIStateMgr.instance.UpgradeUI_Camera.collider.enabled = true;

        // The Error state means "no state change". Only a real target state sets the playing flag,
        // plays the close sound, and is applied at the end.
        if (i_UIState != DRMainUIStateMgr.UIState.Error)
        {
            IsPlayMainMenuAnimation = true;
            DRMainSFXMgr.instance.PlayMainSFX(DRMainSFXMgr.instance.dr_sfx_ui_close, true);
        }
        
        // The target is reset to unit scale and kept hidden until the current panel has had time
        // to start its closing animation.
        if (i_TargetObj != null)
        {
            i_TargetObj.transform.localScale = Vector3.one;
            i_TargetObj.SetActive(false);
        }
        
        if (i_CurObj != null)
        {
            // The closing clip is chosen from the target resolution, with separate clips for 4:3
            // and 5:4 and a default for everything else.
            switch (i_TargetResolution)
            {
            case DRGameMgr.eResolution.R4_3:
                i_CurObj.animation.Play("Rank_OFF_4-3");
                break;
            case DRGameMgr.eResolution.R5_4:
                i_CurObj.animation.Play("Rank_OFF_5-4");
                break;
            default:
                i_CurObj.animation.Play("Rank_OFF");
                break;
            }
        }

        // After 0.1 seconds the current panel is hidden and its scale reset, so it reopens at
        // normal size later.
        yield return new WaitForSeconds(0.1f);

        if (i_CurObj != null)
        {
            i_CurObj.SetActive(false);
            i_CurObj.transform.localScale = Vector3.one;
        }


        if (i_TargetObj != null)
        {
            i_TargetObj.SetActive(true);
            // The opening clip follows the same resolution choice as the closing one.
            switch (i_TargetResolution)
            {
            case DRGameMgr.eResolution.R4_3:
                i_TargetObj.animation.Play("Rank_ON_4-3");
                break;
            case DRGameMgr.eResolution.R5_4:
                i_TargetObj.animation.Play("Rank_ON_5-4");
                break;
            default:
                i_TargetObj.animation.Play("Rank_ON");
                break;
            }

            DRMainSFXMgr.instance.PlayMainSFX(DRMainSFXMgr.instance.dr_sfx_ui_open, true);
        }
        
        // The 0.3-second wait covers the opening animation before the UI state switches, so the
        // new state is never active mid-transition.
        yield return new WaitForSeconds(0.3f);

        if (i_UIState != DRMainUIStateMgr.UIState.Error)
        {
            IsPlayMainMenuAnimation = false;
            DRMainUIStateMgr.instance.SetCurUIState(i_UIState);
        }
        
        DRMainUIStateMgr.instance.View_Camera.collider.enabled = false;
        DRMainUIStateMgr.instance.MainUI_Camera.collider.enabled = false;
        DRMainUIStateMgr.instance.UpgradeUI_Camera.collider.enabled = false;

    }
    //_________________________________________________________________________________________________
    public void SetKeyBoard()
    {
        // Each call flips the keyboard-mode flag.
        if(isKeyBoard == false)
        {
            isKeyBoard = true;
        }
        else
        {
            isKeyBoard = false;
        }
    }
    //_________________________________________________________________________________________________
    public bool IsKeyBoard()
    {
        return isKeyBoard;
    }
    //_________________________________________________________________________________________________

    public void DebugGod(bool bflag)
    {
        // Stores the debug invulnerability flag that IsDebugGod reports.
        isDebugGod = bflag;
    }
    //_________________________________________________________________________________________________

    public bool IsDebugGod()
    {
        return isDebugGod;
    }
    //_________________________________________________________________________________________________
    
    public void ShowDebugLog(string i_str)
    {
    }
    //_________________________________________________________________________________________________
    public bool IsUnlock(int i_index)
    {
        // The unlock table is fetched from the table manager on every call and cast to its
        // concrete dictionary type.
        Dictionary<int, DRUnlockData> l_UnlockTable = (Dictionary<int, DRUnlockData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.UnlockTable);

        int l_count = 0;

        // An index with no entry in the unlock table counts as already unlocked.
        if (l_UnlockTable.ContainsKey(i_index) == false)
        {
            return true;
        }

        // Each condition compares a count or value with unlock_value using >=, so reaching the
        // threshold exactly unlocks it.
        switch (l_UnlockTable[i_index].unlock_type)
        {
            case DRUnlockData.eUnlockType.AccountLv:
                {
                    if (DRDataStorageMgr.instance.GetMemberInfo().m_UserLevel >= l_UnlockTable[i_index].unlock_value)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            case DRUnlockData.eUnlockType.ChrOwn:
                {
                    l_count = 0;
                    
                    // When no item info has loaded, ownership conditions fail rather than counting
                    // zero.
                    if(DRDataStorageMgr.instance.GetMemberItemInfo ()== null)
                    {
                        return false;
                    }
                    // Null slots in the character array are skipped, so only filled slots count
                    // toward ownership.
                    foreach (CS_ITEM_INFO item in DRDataStorageMgr.instance.GetMemberItemInfo().m_CharItems)
                    {
                        if (item == null)
                            continue;

                        l_count++;
                    }

                    if (l_count >= l_UnlockTable[i_index].unlock_value)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            case DRUnlockData.eUnlockType.DrillLv:
                {
                    if (DRDataStorageMgr.instance.GetMemberInfo().m_iDrillLevel >= l_UnlockTable[i_index].unlock_value)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            case DRUnlockData.eUnlockType.FriendCnt:
                {
                    // A null friends list fails the check; an empty list passes only when the
                    // threshold is zero.
                    CS_MEMBER_FRIENDS_INFO[] l_List = DRDataStorageMgr.instance.GetFriendsListInfo();

                    if (l_List == null)
                    {
                        return false;
                    }
                    else if (l_List.Length >= l_UnlockTable[i_index].unlock_value)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            case DRUnlockData.eUnlockType.MaxLvChr:
                {
                    l_count = 0;
                    
                    if(DRDataStorageMgr.instance.GetMemberItemInfo()== null)
                    {
                        return false;
                    }
                    
                    foreach (CS_ITEM_INFO item in DRDataStorageMgr.instance.GetMemberItemInfo().m_CharItems)
                    {
                        if (item == null)
                            continue;

                        // The maximum level is the span of level indices. With a minimum index of
                        // 1001 and a maximum of 1010 it is 10, and only characters whose Level
                        // equals that value are counted.
                        int l_MaxCharLv = characterTableData[item.m_iItemIndex].maxLv_index - characterTableData[item.m_iItemIndex].minLv_index + 1;

                        if (characterTableData[item.m_iItemIndex].Level != l_MaxCharLv)
                            continue;

                        l_count++;
                    }

                    if (l_count >= l_UnlockTable[i_index].unlock_value)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            case DRUnlockData.eUnlockType.MaxLvPet:
                {
                    l_count = 0;
                    
                    if(DRDataStorageMgr.instance.GetMemberItemInfo()== null)
                    {
                        return false;
                    }
                    
                    foreach (CS_ITEM_INFO item in DRDataStorageMgr.instance.GetMemberItemInfo().m_PetItems)
                    {
                        // A pet counts as maxed only when its level is exactly 10. Null slots are
                        // skipped before the table lookup, so no null key is used.
                        if (item == null || petTableData[item.m_iItemIndex].level != 10)
                            continue;

                        l_count++;
                    }

                    if (l_count >= l_UnlockTable[i_index].unlock_value)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            case DRUnlockData.eUnlockType.PetOwn:
                {
                    l_count = 0;
                    
                    if(DRDataStorageMgr.instance.GetMemberItemInfo()== null)
                    {
                        return false;
                    }
                    
                    foreach (CS_ITEM_INFO item in DRDataStorageMgr.instance.GetMemberItemInfo().m_PetItems)
                    {
                        if (item == null)
                            continue;

                        l_count++;
                    }

                    if (l_count >= l_UnlockTable[i_index].unlock_value)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            case DRUnlockData.eUnlockType.Score:
                {
                    if (DRDataStorageMgr.instance.GetMaxScoreInfo().m_iScore >= l_UnlockTable[i_index].unlock_value)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
        }

        // Unlock types not covered by the switch are treated as locked.
        return false;
    }
    //_________________________________________________________________________________________________
    IEnumerator LogOutCheckToSever()
    {
        // Retries every 0.1 seconds until the network manager reports that the logout packet was
        // sent. There is no retry limit, so the coroutine runs until a send succeeds.
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            if (DRNetworkMgr.instance.SEND_PACKET_CG_AUTH_LOGOUT_SYN())
            {
                yield break;
            }
        }
    }
    //_________________________________________________________________________________________________
    IEnumerator UnRegisterCheckToSever()
    {
        // Same retry loop as logout, but for the withdraw packet.
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            if (DRNetworkMgr.instance.SEND_PACKET_CG_AUTH_WITHDRAW_SYN())
            {
                yield break;
            }
        }
    }
    //_________________________________________________________________________________________________
    IEnumerator LevelLoad(string sceneName)
    {
        // Yielding the async operation suspends this coroutine until the scene has finished
        // loading.
        AsyncOperation async = Application.LoadLevelAsync(sceneName);
        yield return async;
    }
    //_________________________________________________________________________________________________
    public void SetInGameBilling(bool onoff)
    {
        // This flag records whether an in-game purchase is in progress; every revival path clears
        // it after the window closes.
        bInGameBillingStart = onoff;
    }
    //_________________________________________________________________________________________________
    public bool GetInGameBilling()
    {
        return bInGameBillingStart;
    }
    
    //_________________________________________________________________________________________________
    public void RevivalItemBuyFail()
    {
        // A failed purchase hides the buy window, shows the failure panel, and sends the player to
        // the results after the delay coroutine.
        RevivialitemBuyUI.DisAppearWindow();
        RevivalBuyFailUIObj.SetActive(true);
        
        // The coroutine is started by name, so the string must match the method name below
        // exactly.
        StartCoroutine("Dealy");
    }
    
    IEnumerator Dealy()
    {
        // Three seconds give the player time to read the failure panel before the Result scene
        // loads.
        yield return new WaitForSeconds(3.0f);
        Application.LoadLevel("Result"); 
    }
    //_________________________________________________________________________________________________
    #region Pay
	/// <summary>
	/// 充值接口。
	/// </summary>
	/// <param name="i_state">购买物品标识.</param>
	public void pay(PayInfo i_state)
	{
		// The PayInfo value is resolved to its prop id, price and name before the branch.
		PayDateInfo l_payInfo = GetPayInfo(i_state);
		// With isFlagPay set, the purchase goes to the Android activity's pay method with the prop
		// id, price, quantity and name. Otherwise the success path runs at once.
		if(isFlagPay){
			#region 充值安卓
			using( AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))   
			{   
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))   
				{
					jo.Call("pay",l_payInfo.propId,l_payInfo.chargeCash,"1",l_payInfo.propName,"1","无","000000");
				}
			}
			#endregion
		}else{
			//非安卓包走成功回调函数
            shopMessgae ("Success");
		}
	}
    public void updateScoreInfo(string s_updateScore)
    {
        Debug.Log("updateScoreInfo====s_updateScore= isBase==" + isBase);
        // Score updates reach the Android activity only when payment is enabled and the app is
        // actually running on Android; otherwise the call does nothing.
        if(isFlagPay)
        {
            #region 充值安卓
             if(Application.platform == RuntimePlatform.Android)
             {
                using( AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))   
                {   
                    using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))   
                    {
                        Debug.Log("updateScoreInfo====s_updateScore==="+s_updateScore);
                        jo.Call("updateScore",s_updateScore,"无","000000");
                    }
                }
             }
            #endregion
        }
    }
    public void updateALLRankListInfo()
    {
       // Asks the Android activity for the full rank list, under the same payment and platform
       // conditions as the score update.
       if(isFlagPay)
        {
            #region 充值安卓
             if(Application.platform == RuntimePlatform.Android)
             {
                using( AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))   
                {   
                    using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))   
                    {
                        jo.Call("ALLRankList","0");
                    }
                }
             }
            #endregion
        }
    }
    public string ALLRankListInfo()
    {
        // Builds ten fixed entries with ids, names and ranks 1 to 10 and scores falling from
        // 100000 to 10000 in steps of 10000.
        string s_string= string.Empty;
        Debug.Log("ALLRankListInfo=======");

        #region json数据测试
        ALLRankListJsonInfo un1= new ALLRankListJsonInfo();
         un1.palmId = "000001";
         un1.nickName = "000001";
         un1.score = "100000";
         un1.rank = "1";
         
         ALLRankListJsonInfo un2= new ALLRankListJsonInfo();
         un2.palmId = "000002";
         un2.nickName = "000002";
         un2.score = "90000";
         un2.rank = "2";
         
         ALLRankListJsonInfo un3= new ALLRankListJsonInfo();
         un3.palmId = "000003";
         un3.nickName = "000003";
         un3.score = "80000";
         un3.rank = "3";
         
         ALLRankListJsonInfo un4= new ALLRankListJsonInfo();
         un4.palmId = "000004";
         un4.nickName = "000004";
         un4.score = "70000";
         un4.rank = "4";
         
         ALLRankListJsonInfo un5= new ALLRankListJsonInfo();
         un5.palmId = "000005";
         un5.nickName = "000005";
         un5.score = "60000";
         un5.rank = "5";
         
         ALLRankListJsonInfo un6= new ALLRankListJsonInfo();
         un6.palmId = "000006";
         un6.nickName = "000006";
         un6.score = "50000";
         un6.rank = "6";
         
         ALLRankListJsonInfo un7= new ALLRankListJsonInfo();
         un7.palmId = "000007";
         un7.nickName = "000007";
         un7.score = "40000";
         un7.rank = "7";
         
         ALLRankListJsonInfo un8= new ALLRankListJsonInfo();
         un8.palmId = "000008";
         un8.nickName = "000008";
         un8.score = "30000";
         un8.rank = "8";
         
         ALLRankListJsonInfo un9= new ALLRankListJsonInfo();
         un9.palmId = "000009";
         un9.nickName = "000009";
         un9.score = "20000";
         un9.rank = "9";
         
         ALLRankListJsonInfo un10 = new ALLRankListJsonInfo();
         un10.palmId = "000010";
         un10.nickName = "000010";
         un10.score = "10000";
         un10.rank = "10";
         
         // The array order matches rank order, so the serialized JSON is sorted by rank.
         ALLRankListJsonInfo[] RankArray = new ALLRankListJsonInfo[10];
         RankArray[0] = un1;
         RankArray[1] = un2;
         RankArray[2] = un3;
         RankArray[3] = un4;
         RankArray[4] = un5;
         RankArray[5] = un6;
         RankArray[6] = un7;
         RankArray[7] = un8;
         RankArray[8] = un9;
         RankArray[9] = un10;

	    // LitJson's JsonMapper turns the array into a JSON array of objects carrying the palmId,
	    // nickName, score and rank strings.
	    s_string = JsonMapper.ToJson (RankArray);
        Debug.Log ("ALLRankListInfo====json_array==="+s_string);

        #endregion
        
        
        return s_string;
    }
    #endregion
}
