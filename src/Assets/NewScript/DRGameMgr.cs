/*
 * Applies the effects of the equipped character, pet, relics and skill table entries to shared
 * game-manager fields, and runs the timed character skills that read them. EquipCharacter swaps
 * the player model in the play or tutorial scene, resolves the character's three skill function
 * ids from the skill function table and passes each to ApplySkillFunc. ApplySkillFunc, like the
 * pet, relic and character variants, changes state only in the main play scene. Fields such as
 * incrMiningSpeed, DamageReduce and FeverLifeTime are accumulated across sources, so the order of
 * application matters. Magnet and drill missile loops are started by name, alternate active and
 * cooldown phases through CharacterAutoSkill, are read each frame by Update, and are halted by
 * name through the matching Stop methods.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public partial class DRGameMgr : MonoBehaviour {

    #region Equip Data

    // Equipment
    public void EquipCharacter(DRCharacterData character)
    {
        // Setup runs unconditionally, so the character record is updated even in scenes where no
        // model is loaded below.
        equipCharacter.Setup(character);

        // The model swap happens only in the main play scene or the tutorial. In any other scene
        // only the data and skill slots below are updated, and ApplySkillFunc ignores them outside
        // the main play scene.
        if (Application.loadedLevelName == this.mainPlaySceneName || Application.loadedLevelName == "tutorial")
        {
            // The object tagged Player is destroyed and player cleared before the new model is
            // fetched, so the old model is removed first.
            GameObject playerObj = GameObject.FindGameObjectWithTag("Player");
            if (null != playerObj)
            {
                GameObject.Destroy(playerObj);

                this.player = null;
            }

            string model_prefab = character.model_prefab;

            // The GameObject returned for the prefab name supplies the new DRPlayer, which
            // equipCharacter.Apply then configures.
            GameObject equipCharPrefab = DRPatchMgr.instance.GetCHAObject(model_prefab);
            player = equipCharPrefab.GetComponent<DRPlayer>();
            equipCharacter.Apply(player);

            // Each direct child's material shader is replaced with the shader Shader.Find returns
            // for the same name. Only immediate children are visited, so renderers deeper in the
            // hierarchy keep their shader.
            for (int ii = 0; ii < equipCharPrefab.transform.childCount; ii++)
            {
                if( equipCharPrefab.transform.GetChild(ii).renderer != null)
                    equipCharPrefab.transform.GetChild (ii).renderer.material.shader = Shader.Find (equipCharPrefab.transform.GetChild (ii).renderer.material.shader.name);
            }

            // The transformation variant is looked up by appending _trans, e.g. model_prefab abc
            // gives abc_trans. When the lookup returns null, transformationPlayer keeps whatever
            // value it had before.
            model_prefab += "_trans";
            GameObject trfCharPrefab = DRPatchMgr.instance.GetCHAObject(model_prefab);
            if (trfCharPrefab != null)
            {
                transformationPlayer = trfCharPrefab.GetComponent<DRPlayer>();

                // Reset Shader
                for (int ii = 0; ii < transformationPlayer.transform.childCount; ii++)
                {
                    if (transformationPlayer.transform.GetChild(ii).renderer != null)
                        transformationPlayer.transform.GetChild(ii).renderer.material.shader = Shader.Find(transformationPlayer.transform.GetChild(ii).renderer.material.shader.name);
                }

                // The variant is deactivated at once, so only the main model shows after
                // equipping.
                transformationPlayer.gameObject.SetActive(false);
            }

            // model_prefab is reset from the character first because it still carries the _trans
            // suffix. Without this reset the lookup would be for abc_trans_change.
            model_prefab = character.model_prefab;
            model_prefab += "_change";
            GameObject funCharPrefab = DRPatchMgr.instance.GetCHAObject(model_prefab);
            if (funCharPrefab != null)
            {
                functionPlayer = funCharPrefab.GetComponent<DRPlayer>();

                // Reset Shader
                for (int ii = 0; ii < functionPlayer.transform.childCount; ii++)
                {
                    if (functionPlayer.transform.GetChild(ii).renderer != null)
                        functionPlayer.transform.GetChild(ii).renderer.material.shader = Shader.Find(functionPlayer.transform.GetChild(ii).renderer.material.shader.name);
                }

                functionPlayer.gameObject.SetActive(false);
            }
        }

        // Each of the three function ids is looked up in the skill function table. An id missing
        // from the table stores null, which ApplySkillFunc treats as nothing to apply.
        Dictionary<int, DRSkillFuncData> table = (Dictionary<int, DRSkillFuncData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.SkillFuncTable);
        if (table.ContainsKey(character.func_1))
        {
            this.equipCharacterFunction1 = table[character.func_1];
        }
        else
        {
            this.equipCharacterFunction1 = null;
        }
        
        if (table.ContainsKey(character.func_2))
        {
            this.equipCharacterFunction2 = table[character.func_2];
        }
        else
        {
            this.equipCharacterFunction2 = null;
        }
        
        if (table.ContainsKey(character.func_3))
        {
            this.equipCharacterFunction3 = table[character.func_3];
        }
        else
        {
            this.equipCharacterFunction3 = null;
        }

        // All three slots are applied as the Charactet type, so any Add_NitroTime among them is
        // also tallied in TempIncrNitroTime, for ResetCharacterFunction to subtract later.
        this.ApplySkillFunc(this.equipCharacterFunction1, CurrentSkillType.Charactet);
        this.ApplySkillFunc(this.equipCharacterFunction2, CurrentSkillType.Charactet);
        this.ApplySkillFunc(this.equipCharacterFunction3, CurrentSkillType.Charactet);

        // item change
        if (DRDataStorageMgr.instance.GetEquipItemInfo() != null
            && DRDataStorageMgr.instance.IsGuest() == false
            && Application.loadedLevelName != "tutorial")
        {
            DRDataStorageMgr.instance.GetEquipItemInfo().m_iCharIndex = character.Index;
        }
    }

    /// <summary>
    /// Pet function ids either start a DRPetFuncMgr coroutine with both values or change a manager
    /// field. Percentage values are scaled by 0.01, so a value of 15 adds 0.15. Ids 9907 and 9908,
    /// and ids with no case, change nothing.
    /// </summary>
    private void ApplyPetFunction(DRPetFuncData funcData)
    {
        if (null == funcData)
            return;

        if (Application.loadedLevelName != this.mainPlaySceneName)
            return;

        switch (funcData.func_type)
        {
            case 9901:
            case 9902:
            case 9903:
            case 9905:
                this.StartCoroutine(DRPetFuncMgr.instance.GenerateItem(funcData.func_value_1, funcData.func_value_2));
                break;
            
            case 9920:
                this.StartCoroutine(DRPetFuncMgr.instance.GenerateHugeFred(funcData.func_value_1, funcData.func_value_2));
                break;   
                 
            case 9904:
                this.StartCoroutine(DRPetFuncMgr.instance.GenerateMineral(funcData.func_value_1, funcData.func_value_2));
                break;
            
            case 9906:
                this.StartCoroutine(DRPetFuncMgr.instance.GenerateRandomBox(funcData.func_value_1, funcData.func_value_2));
                break;
            
            case 9907:
                break;
            
            case 9908:
                break;
            
            case 9910:
                // Adds to the other mining speed sources, e.g. relic AddMngSpeed 10 plus pet value
                // 20 raises incrMiningSpeed by 0.3.
                incrMiningSpeed += funcData.func_value_1 * 0.01f;
                break;
            
            case 9911:
                this.StartCoroutine(DRPetFuncMgr.instance.FindRelic(funcData.func_value_1, funcData.func_value_2));
                break;
            
            case 9912:
                this.StartCoroutine(DRPetFuncMgr.instance.GenerateDynamite(funcData.func_value_1, funcData.func_value_2));
                break;
            
            case 9913:
                this.StartCoroutine(DRPetFuncMgr.instance.GenerateIceBomb(funcData.func_value_1, funcData.func_value_2));
                break;
            
            case 9914:
                // SacrificeCounts is assigned, not added, so the last sacrifice source applied
                // sets the count.
                this.SacrificeCounts = funcData.func_value_1;
                break;
            
            case 9915:
                this.StartCoroutine(DRPetFuncMgr.instance.GenerateSplashLight(funcData.func_value_1, funcData.func_value_2));
                break;
            
            case 9916:
                this.bEquipPetFuncCPR		            = true;
                // Only the second value is used as the rate here; func_value_1 is not read for
                // this id.
                this.EquipPetFuncCPRRate	            = funcData.func_value_2 * 0.01f;
                break;
            
            case 9917:
                this.bEquipPetFuncRegen                 = true;
                this.EquipPetFuncRegenRevivalRate       = funcData.func_value_2 * 0.01f;
                break;
            
            case 9918:
                this.StartCoroutine(DRPetFuncMgr.instance.SuperDrill(funcData.func_value_1, funcData.func_value_2));
                break;
            
            case 9921:
                this.StartCoroutine(DRPetFuncMgr.instance.ConvertCoin(funcData.func_value_1, funcData.func_value_2));
                break;
            
            case 9922:
                this.StartCoroutine(DRPetFuncMgr.instance.SummonGuardian(funcData.func_value_1, funcData.func_value_2));
                break;
            
            case 9924:
                // DamageReduce is shared with relic AddReduceDmg and skill Add_ReduceDmg, which
                // all add fractions, e.g. 10 and 15 give 0.25.
                this.DamageReduce += funcData.func_value_1 * 0.01f;
                break;
            
            case 9923:
                this.bIncrFeverTimeEnable = true;
                // The increase is relative to the current FeverLifeTime, so it compounds with
                // earlier fever bonuses. From 10 seconds, adding 5 and then 30 percent gives 19.5,
                // while 30 percent first and then 5 gives 18.
                this.FeverLifeTime       += this.FeverLifeTime * funcData.func_value_1 * 0.01f;
                break;

            case 9925:
                this.StartCoroutine(DRPetFuncMgr.instance.NPCReverse(funcData.func_value_1));
                break;

            case 9926:
                // Assigned, not added, so a later source replaces the previous friend call bonus.
                this.AddFCallTime         = funcData.func_value_1;
                break;
        }        
    }
    
    /// <summary>
    /// Relic functions are selected by the Ext enum value. AddCharacterExp, AddCharacterGold,
    /// AddMoveSpeed and AddGiftPoint have no effect here.
    /// </summary>
    private void ApplyRelicFunction(DRRelicFunctionData funcData)
    {
        if (null == funcData)
            return;

        if (Application.loadedLevelName != this.mainPlaySceneName)
            return;

        switch (funcData.Ext)
        {
            case DRDefine.RelicFuncType.AddCharacterExp:
                break;
            
            case DRDefine.RelicFuncType.AddCharacterGold:
                break;
            
            case DRDefine.RelicFuncType.AddMoveSpeed:
                break;
            
            case DRDefine.RelicFuncType.AddNitroTime:
                incrNitroTime += funcData.FuncValue1;
                break;
            
            case DRDefine.RelicFuncType.AddComboTime:
                MineralComboTimeGap += funcData.FuncValue1;
                break;
            
            case DRDefine.RelicFuncType.ActDodge:
                // DodgeForEnemy is added raw, not scaled by 0.01 like the percentage fields.
                this.DodgeForEnemy += funcData.FuncValue1;
                break;
            
            case DRDefine.RelicFuncType.AddMngSpeed:
                this.incrMiningSpeed += funcData.FuncValue1* 0.01f;
                break;
            
            case DRDefine.RelicFuncType.AddOxygen:
                // Max oxygen is raised first and current oxygen is refilled to the new maximum,
                // e.g. max 100 with value 20 gives max 120 and oxygen 120.
                GetPlayer().SetMaxOxygen(GetPlayer().GetMaxOxygen() + funcData.FuncValue1);
                GetPlayer().SetOxygen(GetPlayer().GetMaxOxygen());
                break;
            
            case DRDefine.RelicFuncType.AddHP:
                // FuncValue1 is truncated to int before it is added to max HP, so 12.7 adds 12. HP
                // is then refilled to the new maximum.
                GetPlayer().SetMaxHP(GetPlayer().GetMaxHP() + (int)funcData.FuncValue1);
                GetPlayer().SetHP(GetPlayer().GetMaxHP());
                break;
            
            case DRDefine.RelicFuncType.AddGiftPoint:
                break;
            
            case DRDefine.RelicFuncType.AddFeverTime:
                this.FeverLifeTime += funcData.FuncValue1;
                break;
            
            case DRDefine.RelicFuncType.AddDeclOxygen:
                // This case and the four below assign rather than add, so with several relics of
                // one type only the last applied counts.
                this.declOxygen = funcData.FuncValue1;
                break;
            
            case DRDefine.RelicFuncType.AddDecDrillMis:
                this.declDrillMissileCoolTime = funcData.FuncValue1 * 0.01f;
                break;
            
            case DRDefine.RelicFuncType.AddSpawnRegen:
                this.addSpawnRegenFromRelic = funcData.FuncValue1 * 0.01f;
                break;
            
            case DRDefine.RelicFuncType.AddFvMoveSpd:
                this.addFeverMoveSpeed = funcData.FuncValue1 * 0.01f;
                break;
            
            case DRDefine.RelicFuncType.AddReduceDmgNPC:
                this.addReduceDmgNPC = funcData.FuncValue1 * 0.01f;
                break;
            
            case DRDefine.RelicFuncType.AddOxyRecover:
                this.OxyPointRecoverRatio += funcData.FuncValue1 * 0.01f;
                break;
            
            case DRDefine.RelicFuncType.AddReduceDmg:
                this.DamageReduce += funcData.FuncValue1 * 0.01f;
                break;
        }        
    }
    
    /// <summary>
    /// Replaces the character-sourced skill effects with those of the character at Index in
    /// characterTableData. The regen flag is captured before ResetCharacterFunction clears it and
    /// restored at the end, so it ends as it was before the call, whatever the new character's
    /// functions set.
    /// </summary>
    public void ApplyCharacterFunctionWithReset(int Index)
    {
        bool regen = false;
        
        regen = IsEquipCharFuncRegen();
        ResetCharacterFunction();
        
        Dictionary<int, DRSkillFuncData> table = (Dictionary<int, DRSkillFuncData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.SkillFuncTable);
        
        // Unlike EquipCharacter, this does not update the equipCharacterFunction slots. Ids absent
        // from the table are skipped.
        if (table.ContainsKey(characterTableData[Index].func_1))
        {
            ApplySkillFunc(table[characterTableData[Index].func_1], CurrentSkillType.Charactet);
        }
        
        if (table.ContainsKey(characterTableData[Index].func_2))
        {
            ApplySkillFunc(table[characterTableData[Index].func_2], CurrentSkillType.Charactet);
        }
        
        if (table.ContainsKey(characterTableData[Index].func_3))
        {
            ApplySkillFunc(table[characterTableData[Index].func_3], CurrentSkillType.Charactet);
        }
        
        bEquipCharFuncRegen = regen;
    }
    
    /// <summary>
    /// Undoes character-sourced effects by stopping the drill missile and magnet loops and zeroing
    /// their fields. Nitro time is reduced only by the amount character skills added, e.g.
    /// incrNitroTime 8 with TempIncrNitroTime 3 leaves 5, clamped at zero.
    /// </summary>
    private void ResetCharacterFunction()
    {
        StopDrillMissile();
        StopMagnet();
        
        incrNitroTime -= TempIncrNitroTime;
        TempIncrNitroTime = 0;
        if (incrNitroTime <= 0)
            incrNitroTime = 0;

        decrOxygenRatio = 0;
        // Zeroed outright, including any amount a relic added through ActDodge.
        DodgeForEnemy = 0;
        
        bUseMagnetFunc = false;
        MagnetRadius = 0;
        MagnetCoolTime = 0;
        MagnetTime = 0;
        
        DrillMissileCoolTime = 0;
        DrillMissileLength = 0;
        
        bEquipCharFuncRegen = false;
        EquipCharFuncRegenRevivalRate = 0;

        bTransformCharacter = false;
        transformLifeTime = 0;
        transformOriginLifeTime = 0;

        TRFFuncEnable = false;
    }
    
    /// <summary>
    /// Numeric func_type ids parallel several string cases in ApplySkillFunc. 9413 and 9431 start
    /// the drill missile and magnet loops, and the others set or add fields. 9411, 9412 and ids
    /// with no case change nothing.
    /// </summary>
    private void ApplyCharacterFunction(DRCharacterFunctionData funcData)
    {
        if (null == funcData)
            return;

        if (Application.loadedLevelName != this.mainPlaySceneName)
            return;

        switch (funcData.func_type)
        {
            case 9411:
                break;
            
            case 9412:
                break;
            
            case 9413:
                DrillMissileCoolTime = funcData.func_value_1;
                DrillMissileLength = funcData.func_value_2;
                // Started by name so that StopDrillMissile can stop it with StopCoroutine.
                StartCoroutine("DrillMissileCool");
                break;
            
            case 9421:
                incrNitroTime += funcData.func_value_1;
                break;
            
            case 9422:
				decrOxygenRatio += funcData.func_value_1 * 0.01f;
                break;
            
            case 9432:
                DodgeForEnemy += funcData.func_value_1;
                break;
            
            case 9431:
                bUseMagnetFunc = true;
                MagnetRadius = funcData.func_value_1;
                MagnetCoolTime = funcData.func_value_2;
                MagnetTime = funcData.func_value_3;
                StartCoroutine("MagnetCool");
                break;
            
            case 9433:
                this.bEquipCharFuncRegen		        = true;
                this.EquipCharFuncRegenRevivalRate		= funcData.func_value_1 * 0.01f;
                break;
            
            case 9434:
                this.bTransformCharacter = true;
                this.transformLifeTime = funcData.func_value_1;
                this.transformOriginLifeTime = funcData.func_value_1;
                break;
            
            case 9435:
                this.OxyPointRecoverRatio += funcData.func_value_1 * 0.01f;
                break;
            
            case 9346:
                this.TRFFuncEnable = true;
                this.TRFLoelActiveMineralCount = (int)funcData.func_value_1;
                this.TRFLoelLifeTime = funcData.func_value_2;
                break;
        }
    }
    
    /// <summary>
    /// Dispatches skill table entries by func_extname. type names the source of the entry, and
    /// ratio is the percent chance that only SP_CPR uses for held effects. def_nofunc, Add_Exp,
    /// Add_Gold and unknown names change nothing.
    /// </summary>
    private void ApplySkillFunc(DRSkillFuncData funcData, CurrentSkillType type, int ratio = 0)
    {
        if (null == funcData)
            return;

        if (Application.loadedLevelName != this.mainPlaySceneName)
            return;
                                                                                                                                                                            
        switch (funcData.func_extname)
        {                
            case "def_nofunc":
                break;
            
            case "Add_Exp":
                break;
            
            case "Add_Gold":
                break;

            case "Act_DrillMissile":
                DrillMissileCoolTime = funcData.func_value1;
                DrillMissileLength = funcData.func_value2;
                StartCoroutine("DrillMissileCool");
                break;
            
            case "Add_NitroTime":
                // Character-sourced nitro is tallied separately so that ResetCharacterFunction can
                // remove exactly that part, e.g. character entries of 2 and 3 add 5 to both
                // fields.
                if(CurrentSkillType.Charactet == type)
                    TempIncrNitroTime += funcData.func_value1;
                incrNitroTime += funcData.func_value1;
                break;

            case "Sub_OxyConsum":
                decrOxygenRatio += funcData.func_value1 * 0.01f;
                break;
            
            // Radius, cooldown and active time come from the three values. MagnetCool then
            // alternates MagnetTime of sweeping with MagnetCoolTime of rest.
            case "Act_Magnetic":
                bUseMagnetFunc = true;
                MagnetRadius = funcData.func_value1;
                MagnetCoolTime = funcData.func_value2;
                MagnetTime = funcData.func_value3;
                StartCoroutine("MagnetCool");
                break;
            
            case "Act_Dodge":
                DodgeForEnemy += funcData.func_value1;
                break;
            
            case "Act_Revival":
                bEquipCharFuncRegen		   = true;
                EquipCharFuncRegenRevivalRate  = funcData.func_value1 * 0.01f;
                break;

            case "TRF_Mari":
                this.bTransformCharacter = true;
                this.transformLifeTime = funcData.func_value1;
                this.transformOriginLifeTime = funcData.func_value1;
                break;

            case "Add_OxyRecover":
                this.OxyPointRecoverRatio += funcData.func_value1 * 0.01f;
                break;

            // Each transformation sets CurrentTRFType, so when TRF_Loel and TRF_Harley are both
            // applied the later one decides the type, while each keeps its own count and lifetime
            // fields.
            case "TRF_Loel":
                this.CurrentTRFType = TRFType.Loel;
                this.TRFFuncEnable = true;
                this.TRFLoelActiveMineralCount = (int)funcData.func_value1;
                this.TRFLoelLifeTime = funcData.func_value2;
                break;

            case "TRF_Harley":
                this.CurrentTRFType = TRFType.Harley;
                this.TRFFuncEnable = true;
                this.TRFHarleyActiveMineralCount = (int)funcData.func_value1;
                this.TRFHarleyLifeTime = funcData.func_value2;
                // The dynamite interval is truncated by the int cast, e.g. 2.5 becomes 2.
                this.TRFHarleyDynamiteCoolTime = (int)funcData.func_value3;
                break;

            case "Add_ComboTime":
                MineralComboTimeGap += funcData.func_value1;
                break;
            
            case "Add_MiningSpeed":
                this.incrMiningSpeed += funcData.func_value1 * 0.01f;
                break;
            
            case "Add_Oxygen":
                GetPlayer().SetMaxOxygen(GetPlayer().GetMaxOxygen() + funcData.func_value1);
                GetPlayer().SetOxygen(GetPlayer().GetMaxOxygen());
                break;
            
            case "Add_HP":
                GetPlayer().SetMaxHP(GetPlayer().GetMaxHP() + (int)funcData.func_value1);
                GetPlayer().SetHP(GetPlayer().GetMaxHP());
                break;
            
            case "Add_FeverTime":
                this.FeverLifeTime += funcData.func_value1;
                break;
            
            case "Add_DecOxygen":
                this.declOxygen += funcData.func_value1;
                break;
            
            case "Add_ReduceDmg":
                this.DamageReduce += funcData.func_value1 * 0.01f;
                break;
            
            case "Add_ReduceDmgNPC":
                this.addReduceDmgNPC = funcData.func_value1 * 0.01f;
                break;
            
            case "Add_FeverMoveSpd":
                this.addFeverMoveSpeed += funcData.func_value1 * 0.01f;
                break;

            case "Add_SpawnRegen":
                this.addSpawnRegenFromRelic += funcData.func_value1 * 0.01f;
                // The spawn regen bonus accumulates but is capped at 1.0, e.g. 60 and 70 percent
                // sum to 1.3 and are stored as 1.0.
                if (addSpawnRegenFromRelic >= 1.0f)
                    addSpawnRegenFromRelic = 1.0f;
                    
                break;
            
            case "Add_DecDrillMis":
                this.declDrillMissileCoolTime = funcData.func_value1 * 0.01f;
                break;
            
            case "Gen_Item":
                // Values are cast to int before they reach the DRPetFuncMgr coroutines, so
                // fractional table values are truncated.
                this.StartCoroutine(DRPetFuncMgr.instance.GenerateItem((int)funcData.func_value1, (int)funcData.func_value2));
                break;
            
            case "Act_HugePet":
                this.StartCoroutine(DRPetFuncMgr.instance.GenerateHugeFred((int)funcData.func_value1, (int)funcData.func_value2));
                break;
            
            case "Gen_Ore":
                this.StartCoroutine(DRPetFuncMgr.instance.GenerateMineral((int)funcData.func_value1, (int)funcData.func_value2));
                break;
            
            case "Gen_RndBox":
                this.StartCoroutine(DRPetFuncMgr.instance.GenerateRandomBox((int)funcData.func_value1, (int)funcData.func_value2));
                break;
            
            case "Act_SearchRelic":
                this.StartCoroutine(DRPetFuncMgr.instance.FindRelic((int)funcData.func_value1, (int)funcData.func_value2));
                break;
            
            case "Act_TNT":
                this.StartCoroutine(DRPetFuncMgr.instance.GenerateDynamite((int)funcData.func_value1, (int)funcData.func_value2));
                break;
            
            case "Act_IceBomb":
                this.StartCoroutine(DRPetFuncMgr.instance.GenerateIceBomb((int)funcData.func_value1, (int)funcData.func_value2));
                break;
            
            case "SP_Scrifice":
                SacrificeCounts = (int)funcData.func_value1;
                break;
            
            case "SP_Light":
                this.StartCoroutine(DRPetFuncMgr.instance.GenerateSplashLight((int)funcData.func_value1, (int)funcData.func_value2));
                break;
            
            case "SP_CPR":
                // CPR is granted directly only when the equipped pet is index 9516 and the entry
                // comes from the pet itself. For any other pet a held effect grants it by chance,
                // and other combinations do nothing.
                if (GetEquipPet().pet_index == 9516 && CurrentSkillType.Pet == type)
                {
                    this.bEquipPetFuncCPR		= true;
                    this.EquipPetFuncCPRRate	= funcData.func_value2 * 0.01f;
                }
                else if(GetEquipPet().pet_index != 9516 && CurrentSkillType.heldEffect == type)
                {
                    // Random.Range(0, 100) yields 0 to 99 and the test is per <= ratio, so ratio
                    // 30 succeeds for 31 of the 100 values, and ratio 0 still succeeds when per is
                    // 0.
                    int per = UnityEngine.Random.Range(0, 100);
                    if(per <= ratio )
                    {
                        this.bEquipPetFuncCPR		= true;
                        this.EquipPetFuncCPRRate	= funcData.func_value2 * 0.01f;
                    }
                }
                break;
            
            case "SP_Regen":
                this.bEquipPetFuncRegen                      = true;
                this.EquipPetFuncRegenRevivalRate       = funcData.func_value2 * 0.01f;
                break;
            
            case "Act_SuperDrill":
                this.StartCoroutine(DRPetFuncMgr.instance.SuperDrill((int)funcData.func_value1, (int)funcData.func_value2));
                break;
            
            case "SP_CnvtCoin":
                this.StartCoroutine(DRPetFuncMgr.instance.ConvertCoin((int)funcData.func_value1, (int)funcData.func_value2));
                break;
            
            case "SP_Guardian":
                this.StartCoroutine(DRPetFuncMgr.instance.SummonGuardian((int)funcData.func_value1, (int)funcData.func_value2));
                break;
            
            case "Add_FeverTimeRatio":
                this.bIncrFeverTimeEnable = true;
                // The same relative increase as pet id 9923, compounding on the current
                // FeverLifeTime.
                this.FeverLifeTime       += this.FeverLifeTime * funcData.func_value1 * 0.01f;
                break;

            case "SP_Sound":
                this.StartCoroutine(DRPetFuncMgr.instance.NPCReverse((int)funcData.func_value1));
                break;

            case "Add_FriendCallTime":
                this.AddFCallTime         = funcData.func_value1;
                break;

            case "Add_HpKillNPC":
                this.bKillMonsterRestoreHp      = true;
                this.KillMonsterRestoreHpValue  = funcData.func_value1;
                break;
        }
    }

    #endregion Equip Data

    public void SetEnableTouchpad(bool bEnable)
    {
        bEnableTouchpad = bEnable;
    }

    public bool IsEnableTouchpad()
    {
        return bEnableTouchpad;
    }

    /// <summary>
    /// All per-frame work is skipped while paused, which also freezes the fever gauge and the
    /// oxygen progress marker.
    /// </summary>
    private void Update()
    {
        if (IsGamePause())
            return;

        // Function
        if (null != GetPlayer() && bUseMagnetFunc)
        {
            // While the magnet is active, every cell in a square of side 2r+1 around the player
            // goes to ActiveMineral each frame, e.g. MagnetRadius 2 covers 25 cells. A fractional
            // radius is truncated by the int cast.
            for (int row = -(int)MagnetRadius; row <= (int)MagnetRadius; row++)
            {
                for (int column = -(int)MagnetRadius; column <= (int)MagnetRadius; column++)
                {
                    int targetRow = GetPlayer().GetCurrentRow() + row;
                    int targetColumn = GetPlayer().GetCurrentColumn() + column;

                    DRMineralMgr.instance.ActiveMineral(targetRow, targetColumn, false, true, true, true, true);
                }
            }
        }

        // The fever gauge shows the remaining share of FeverLifeTime, e.g. start 100, lifetime 10
        // and Time.time 104 give 0.6. A feverStartTime of 0 is skipped, and once time runs out the
        // gauge is no longer updated.
        if (null != GetPlayer() && this.IsFever() && (0f != this.feverStartTime))
        {
            if (this.feverStartTime + this.FeverLifeTime >= Time.time)
            {
                float regen = (this.feverStartTime + this.FeverLifeTime) - Time.time;

                DRFeverMgr.instance.SetTimeGauge(regen / this.FeverLifeTime);
            }
        }

        // The character marker slides from its start x toward the next oxygen point's x in
        // proportion to the meters covered since the previous point, e.g. prev 100, next 200 and
        // current 150 give ratio 0.5. Mathf.Lerp clamps ratio to 0..1, so the marker stops at
        // either end.
        if ((null != this.nextOxygenPoint) && (null != this.OxygenChaSprite) && (null != this.OxygenNextSprite))
        {
            int currMetersGap = this.GetCurrentMeters() - this.prevOxygenPoint;
            int neededMetersGap = this.nextOxygenPoint.Meter - this.prevOxygenPoint;

            float ratio = (float)currMetersGap / (float)neededMetersGap;

            Vector3 currPos = this.OxygenChaSprite.localPosition;
            currPos.x = Mathf.Lerp(this.OxygenChaSpriteStartX, this.OxygenNextSprite.localPosition.x, ratio);

            this.OxygenChaSprite.localPosition = currPos;
        }
    }

    /// <summary>
    /// Repeating drill missile skill. In friend play it first waits tagPlayFirstStepTime plus 3
    /// seconds, then loops: fire the missile, erase tiles, run the cooldown. While paused it polls
    /// every 0.1 seconds without firing.
    /// </summary>
    private IEnumerator DrillMissileCool()
    {
        if(bFriendPlay)
            yield return new WaitForSeconds (DRTagPlayMgr.instance.tagPlayFirstStepTime + 3f );
        while(true)
        {
            yield return new WaitForSeconds(0.1f);
            
            if (IsGamePause())
                continue;
            
            DREffectMgr.instance.PlayDrillMissile(GetPlayer().GetTransform().position, DrillMissileLength);
            DRPlayVoiceMgr.instance.PlayVoice(characterTableData[instance.GetCurrentPlayCharacterIndex()].Audio_link, DRPlayVoiceMgr.eStatusVoice.Skill);

            if (IsFever())
            {
                DRTileEraseMgr.instance.EraseTile(GetPlayer().GetCurrentRow(), GetPlayer().GetCurrentColumn(), (int)DrillMissileLength, StoneTableData, 0.05f);
                // The wait is the step delay passed to EraseTile times the missile length, e.g.
                // length 10 waits 0.5 seconds in fever and 1 second otherwise.
                yield return new WaitForSeconds((0.05f * DrillMissileLength));
            }
            else
            {
                DRTileEraseMgr.instance.EraseTile(GetPlayer().GetCurrentRow(), GetPlayer().GetCurrentColumn(), (int)DrillMissileLength, StoneTableData, 0.1f);
                yield return new WaitForSeconds((0.1f * DrillMissileLength));
            }
            
            
            DREffectMgr.instance.StopDrillMissile ();
            
            // The cooldown shrinks by the declDrillMissileCoolTime fraction, e.g. 20 seconds with
            // 0.25 gives 15. CharacterAutoSkillStart false marks the cooldown phase, and the loop
            // resumes only when that coroutine finishes.
            CharacterAutoSkillTime = DrillMissileCoolTime - DrillMissileCoolTime * declDrillMissileCoolTime;
            CharacterAutoSkillStart = false;
            yield return StartCoroutine ("CharacterAutoSkill");
        }
    }
    
    /// <summary>
    /// Stops the cooldown coroutine before the loop, hides both cooldown widgets and zeroes the
    /// missile values. StopCoroutine with a string only affects coroutines started by that name on
    /// this component.
    /// </summary>
    private void StopDrillMissile()
    {
        StopCoroutine ("CharacterAutoSkill");
        this.ResetCoolTimeSprite ();
        DrillMissileCoolTime = 0;
        DrillMissileLength = 0; 
        DREffectMgr.instance.StopDrillMissile();       
        StopCoroutine("DrillMissileCool");
    }
    
    /// <summary>
    /// Magnet cycle. An active phase of MagnetTime runs with CharacterAutoSkillStart true and
    /// bUseMagnetFunc set, so Update sweeps minerals. A rest of MagnetCoolTime follows with both
    /// false. Friend play delays the first cycle as the drill missile does.
    /// </summary>
    private IEnumerator MagnetCool()
    {
        if(bFriendPlay)
            yield return new WaitForSeconds (DRTagPlayMgr.instance.tagPlayFirstStepTime + 3f );
        while(true)
        {
            yield return new WaitForSeconds(0.1f);
            
            if (IsGamePause())
                continue;
            
            bUseMagnetFunc = true;
            DREffectMgr.instance.PlayMagnetEffect(GetPlayer().GetTransform());
            DRPlayVoiceMgr.instance.PlayVoice(characterTableData[instance.GetCurrentPlayCharacterIndex()].Audio_link, DRPlayVoiceMgr.eStatusVoice.Skill);
            
            CharacterAutoSkillTime = MagnetTime;
            CharacterAutoSkillStart = true;
            yield return StartCoroutine ("CharacterAutoSkill");
            
            DREffectMgr.instance.StopMagnetEffect();
            bUseMagnetFunc = false;
            
            CharacterAutoSkillTime = MagnetCoolTime;
            CharacterAutoSkillStart = false;
            yield return StartCoroutine ("CharacterAutoSkill");
        }
    }
    
    /// <summary>
    /// Mirrors StopDrillMissile for the magnet and also clears bUseMagnetFunc, so Update stops
    /// sweeping at once.
    /// </summary>
    private void StopMagnet()
    {
        StopCoroutine ("CharacterAutoSkill");
        this.ResetCoolTimeSprite ();
        DREffectMgr.instance.StopMagnetEffect();
        bUseMagnetFunc = false;
        MagnetTime = 0;
        MagnetCoolTime = 0;
        StopCoroutine("MagnetCool");
    }
    
    /// <summary>
    /// Item magnet storm. Each storm plays the sound and effect, then sweeps rings of growing
    /// radius from 0 to ItemMagnetRadius, 0.2 seconds apart, and then waits ItemMagnetCoolTime
    /// before the next storm.
    /// </summary>
    private IEnumerator ItemMagnetCool()
    {
        while(true)
        {                        
            yield return new WaitForSeconds(0.1f);
            
            if (IsGamePause())
                continue;
            
            int startRow = GetPlayer().GetCurrentRow();
            int startColumn = GetPlayer().GetCurrentColumn();
            int radius = ItemMagnetRadius;
            
            if (IsFever())
            {
                // In fever the sweep centre moves 10 rows from the player, and the effect position
                // below uses the shifted row.
                startRow = startRow + 10;
            }
            
            DRSoundMgr.instance.PlaySFX(DRSoundMgr.instance.SFX_ItemMagnetStorm, true, true);

            // Rows map to negative z and columns to x, offset by half a cell.
            Vector3 vEffectPos = new Vector3(startColumn + 0.5f, 5f, -startRow);
            DREffectMgr.instance.PlayMagnetStormEffect(vEffectPos);
            
            for(int rad=0; rad < radius + 1; rad++)
            {
                for(int x = (startRow-rad); x <= (startRow+rad); x++)
                {   
                    // For each row offset the column half-width is the floored circle width at
                    // that row, e.g. rad 2 gives half-widths 0, 1, 2, 1, 0 for offsets -2..2. Each
                    // ring step therefore visits a filled disc, including cells that smaller radii
                    // already swept.
                    int ydist = (int)Mathf.Sqrt(rad * rad - (startRow-x) * (startRow-x));   // 원방정식: rad * rad =  (startRow - x) * (startRow - x) +  (startColumn - y) * (startColumn - y)
                    
                    for(int y = (startColumn - ydist); y <= (startColumn + ydist); y++) 
                    {                        
                        DRMineralMgr.instance.ActiveMineral(x, y, false, true, true, true, false);
                    }
                }
                
                yield return new WaitForSeconds(0.2f);
            }

            yield return new WaitForSeconds(ItemMagnetCoolTime);
        }
    }
    
    /// <summary>
    /// With radius and cooldown zeroed, a restarted storm sweeps only the centre cell until new
    /// values are set.
    /// </summary>
    private void StopItemMagnet()
    {
        ItemMagnetRadius = 0;
        ItemMagnetCoolTime = 0;
        StopCoroutine("ItemMagnetCool");
    }
    
    /// <summary>
    /// Triggers a Harley dynamite at once and then every GetTRFHarleyDynamiteCoolTime seconds. The
    /// loop ends only when the player is dead during tag play; otherwise it runs until stopped from
    /// outside.
    /// </summary>
    public IEnumerator HarleyDynamiteCool()
    {
        while(true)
        {
            if(IsDead() && DRTagPlayMgr.instance.PlayingTagPlay())
                yield break;

            DRItemMgr.instance.HarleyDynamite();
            yield return new WaitForSeconds(GetTRFHarleyDynamiteCoolTime());
        }
    }
    
    /// <summary>
    /// Temporary magnet that forces MagnetRadius to 1, a 3 by 3 sweep in Update, for the given
    /// seconds. MagnetRadius stays 1 afterwards, and the wait does not pause with the game.
    /// </summary>
    public IEnumerator InstanceMagnetCool(float time)
    {
        bUseMagnetFunc = true;
        MagnetRadius = 1;
        DREffectMgr.instance.PlayMagnetEffect(GetPlayer().GetTransform());
        yield return new WaitForSeconds(time);
        DREffectMgr.instance.StopMagnetEffect();
        bUseMagnetFunc = false;
    }
    
    /// <summary>
    /// Drains a cooldown widget from full to empty over i_time seconds of unpaused, living play.
    /// bStart true uses the CooltimeEnd widgets and false the CooltimeStart ones. A missing Play_UI
    /// ends the coroutine after 0.1 seconds without showing anything.
    /// </summary>
    public IEnumerator coCharacterAutoSkill(float i_time, bool bStart)
    {
        float fTime = 0;
        GameObject CoolTimeObj = null;
        UISprite CoolTimeSprite = null;
        
        
        if (true == bStart)
        {
            if (Play_UI == null)
            {
                yield return new WaitForSeconds(.1f);
                yield break;
            }
            
            CoolTimeObj = CooltimeEndObj;
            CoolTimeSprite = CooltimeEndSprite;
            CooltimeEndSprite.fillAmount = 1f;
        }
        else
        {
            if (Play_UI == null)
            {
                yield return new WaitForSeconds(.1f);
                yield break;
            }
            
            CoolTimeObj = CooltimeStartObj;
            CoolTimeSprite = CooltimeStartSprite;
            CooltimeStartSprite.fillAmount = 1f;
        }
        
        CoolTimeObj.SetActive (true);
        
        while(true)
        {
            // Fill is set before each wait, e.g. i_time 5 after 2.5 counted seconds shows 0.5.
            CoolTimeSprite.fillAmount = 1f - (fTime / i_time);
            
            float CurTime  = Time.time;
            
            yield return new WaitForSeconds(.1f);
            
            // An interval that ends while paused or dead is dropped from fTime, so that time does
            // not count toward the cooldown.
            if (true == IsGamePause()
                || true == IsDead())
            {
                continue;
            }           
            
            fTime += (Time.time - CurTime);
            // Ends once counted time exceeds i_time and hides the widget; the loop has no other
            // exit.
            if (fTime > i_time)
            {
                CoolTimeObj.SetActive(false);
                break;
            }
        }
    }
    
    /// <summary>
    /// StopDrillMissile and StopMagnet call this right after stopping CharacterAutoSkill, so
    /// neither cooldown widget stays visible.
    /// </summary>
    private void ResetCoolTimeSprite()
    {
        CooltimeEndObj.SetActive (false);
        CooltimeStartObj.SetActive (false);
    }
}
