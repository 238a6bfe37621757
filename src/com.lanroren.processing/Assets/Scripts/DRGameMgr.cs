/*
 * Keeps the run's status feedback, equipment and map streaming in one place on the game manager.
 * Oxygen and HP checks turn looping warning effects on or off each call, and a one-shot flag
 * limits voices, vibration and the warning sprite to the first call after a value drops to its
 * alarm level. Pet and relic equipping look up rows in the skill function table and pass them to
 * ApplySkillFunc. Map lookups split the player's row into chunks of 250 rows, and the same index
 * drives additive level loading, mineral linking and freeing the map two chunks back. GetPlayer
 * picks which player object every other method reads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Rotorz.Tile;
using Common.Packet;

public partial class DRGameMgr : MonoBehaviour {

	/// <summary>
	/// With i_On false the effects, sound and tag-play alarm are switched off, but
	/// OneshotOxygenAlarm is left as it is, so turning the check back on while oxygen is still low
	/// does not replay the one-shot block.
	/// </summary>
	public void OxygenAlarmCheck(bool i_On = true)
	{
		Debug.Log ("OxygenAlarmCheck 001==");
		if(i_On == false) 
		{
			DRTagPlayMgr.instance.ActiveAlarmEffectFromOxygen(false);
			DRTagPlayMgr.instance.EnableTagPlayEffect();

			DREffectMgr.instance.PlayDamageO2Fx(false);
			DRSoundMgr.instance.PlaySFX(DRSoundMgr.instance.SFX_AlarmOxygen, false, true);

			return;
		}

		// Reaching the threshold counts as low: with an alarm level of 20, an oxygen of 20 starts
		// the alarm and 21 stops it.
		if(GetPlayer().GetOxygen() <= GetPlayer().GetAlarmOxygen())
		{
			DREffectMgr.instance.PlayDamageO2Fx(true);
			DRSoundMgr.instance.PlaySFX(DRSoundMgr.instance.SFX_AlarmOxygen, true, true);
			
			// Alarm !
			if(OneshotOxygenAlarm == false)
			{
				DRPlayVoiceMgr.instance.PlayVoice(instance.characterTableData[instance.GetCurrentPlayCharacterIndex()].Audio_link, DRPlayVoiceMgr.eStatusVoice.Oxygen, false);
				DRPlayVoiceMgr.instance.PlayVoice(instance.petTableData[instance.GetEquipPet().index].Audio_link, DRPlayVoiceMgr.eStatusVoice.Oxygen, true);

				OneshotOxygenAlarm = true;

				if(instance.IsEnableVibration() == true)
				{
					Handheld.Vibrate();
				}

				O2HPDecreaseSprite.gameObject.SetActive(true);
				O2HPDecreaseSprite.spriteName = "O2_Decrease";
				O2HPDecreaseSprite.animation.Play();

				GetPlayer().GetFaces().ChangeFace(DRPlayerFace.DRPLAYERFACE.DRPLAYERFACE_NOTENOUGHOXY, 0.5f);

				if (GetPet())
				{
					GetPet().GetFaces().ChangeFace(DRPlayerFace.DRPLAYERFACE.DRPLAYERFACE_NOTENOUGHOXY, 0.5f);
					GetPet().GetAnimationSystem().PlayAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_EMOTION3, false, false);
					// The pet's emotion clip plays first and the move clip is queued so the pet
					// goes back to moving when the emotion ends.
					GetPet().GetAnimationSystem().PlayQueueAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_MOVE, false);
				}
			}

			// Unlike the one-shot block, the tag-play alarm effect is refreshed on every call
			// while oxygen stays low.
			DRTagPlayMgr.instance.ActiveAlarmEffectFromOxygen(true);
			DRTagPlayMgr.instance.EnableTagPlayEffect();
		}
		else
		{
			DREffectMgr.instance.PlayDamageO2Fx(false);
			DRSoundMgr.instance.PlaySFX(DRSoundMgr.instance.SFX_AlarmOxygen, false, true);

			OneshotOxygenAlarm = false;
			
			DRTagPlayMgr.instance.ActiveAlarmEffectFromOxygen(false);
			DRTagPlayMgr.instance.EnableTagPlayEffect();
		}
	}

	/// <summary>
	/// Same structure as OxygenAlarmCheck, driven by HP and OneshotHpAlarm; the one-shot part here
	/// plays the voices and the HP_Decrease sprite but no vibration, face change or pet animation.
	/// </summary>
	public void HPAlarmCheck(bool i_On = true)
	{
		Debug.Log ("HPAlarmCheck 001==");
		if(i_On == false) 
		{
			DRTagPlayMgr.instance.ActiveAlarmEffectFromHP(false);
			DRTagPlayMgr.instance.EnableTagPlayEffect();

			DREffectMgr.instance.PlayDamageHPFx(false);
			DRSoundMgr.instance.PlaySFX(DRSoundMgr.instance.SFX_AlarmHP, false, true);
			
			return;
		}

		if(GetPlayer().GetHP() <= GetPlayer().GetAlarmHP())
		{
			DREffectMgr.instance.PlayDamageHPFx(true);
			DRSoundMgr.instance.PlaySFX(DRSoundMgr.instance.SFX_AlarmHP, true, true);
			
			// Alarm !
			if(OneshotHpAlarm == false)
			{
				OneshotHpAlarm = true;
				DRPlayVoiceMgr.instance.PlayVoice(instance.characterTableData[instance.GetCurrentPlayCharacterIndex()].Audio_link, DRPlayVoiceMgr.eStatusVoice.Hp, false);
				DRPlayVoiceMgr.instance.PlayVoice(instance.petTableData[instance.GetEquipPet().index].Audio_link, DRPlayVoiceMgr.eStatusVoice.Hp, true);

				instance.O2HPDecreaseSprite.gameObject.SetActive(true);
				instance.O2HPDecreaseSprite.spriteName = "HP_Decrease";
				instance.O2HPDecreaseSprite.animation.Play();
			}

			DRTagPlayMgr.instance.ActiveAlarmEffectFromHP(true);
			DRTagPlayMgr.instance.EnableTagPlayEffect();

		}
		else
		{
			DREffectMgr.instance.PlayDamageHPFx(false);
			DRSoundMgr.instance.PlaySFX(DRSoundMgr.instance.SFX_AlarmHP, false, true);

			OneshotHpAlarm = false;

			DRTagPlayMgr.instance.ActiveAlarmEffectFromHP(false);
			DRTagPlayMgr.instance.EnableTagPlayEffect();
		}
	}

	/// <summary>
	/// Runs a cooldown display: the start or end cooldown object is chosen by
	/// CharacterAutoSkillStart, and its sprite's fill drains from 1 to 0 over
	/// CharacterAutoSkillTime seconds of unpaused, living play before the object is hidden.
	/// </summary>
	IEnumerator CharacterAutoSkill()
	{
		float fTime = 0.0f;
		GameObject CoolTimeObj = null;
		UISprite CoolTimeSprite = null;

		if (CharacterAutoSkillStart == true)
		{
			// Without the play UI the cooldown sprites are not used, so the coroutine waits one
			// tick and stops without showing anything.
			if (Play_UI == null)
			{
				yield return new WaitForSeconds(0.1f);
				yield break;
			}

			CoolTimeObj = CooltimeEndObj;
			CoolTimeSprite = CooltimeEndSprite;
			CooltimeEndSprite.fillAmount = 1;
		}
		else
		{
			if (Play_UI == null)
			{
				yield return new WaitForSeconds(0.1f);
				yield break;
			}
			CoolTimeObj = CooltimeStartObj;
			CoolTimeSprite = CooltimeStartSprite;
			CooltimeStartSprite.fillAmount = 1;
		}

		CoolTimeObj.SetActive(true);

		while (true)
		{
			// With a cooldown time of 10 and 5 counted seconds, the fill is 1 - 5/10 = 0.5.
			CoolTimeSprite.fillAmount = 1 - (fTime / CharacterAutoSkillTime);

			float CurTime = Time.time;
			yield return new WaitForSeconds(0.1f);
			// A tick that ends paused or dead adds nothing, so its 0.1 seconds are not counted and
			// the drain stops while the game is paused.
			if (IsGamePause() == true || IsDead() == true)
			{
				continue;
			}
			// Elapsed time comes from Time.time around the wait rather than a fixed 0.1, so a
			// slower frame still adds the real time it took.
			fTime += (Time.time - CurTime);

			if (fTime > CharacterAutoSkillTime)
			{
				CoolTimeObj.SetActive(false);
				break;
			}
		}
	}
	
	public DRPetData GetEquipPet()
	{
		return equipPet;
	}

	/// <summary>
	/// Copies the pet data into equipPet, rebuilds the pet object when a play scene is loaded, then
	/// resolves the pet's two function IDs in the skill function table and applies them.
	/// </summary>
	public void EquipPet(DRPetData petData)
	{
		equipPet.Setup (petData);

		//펫 장착시 펫 생성
		if(Application.loadedLevelName == mainPlaySceneName || Application.loadedLevelName == "tutorial"){
			// Only one object tagged Pet is looked up and destroyed before the new one is spawned.
			GameObject petObj = GameObject.FindGameObjectWithTag("Pet");
			
			if(null != petObj)
			{
				GameObject.Destroy(petObj);
				petObj = null;
			}
			
			string petName = petData.pet_model_prefab;
			GameObject spawnPet = DRPatchMgr.instance.GetPETObject(petName);
			pet = spawnPet.GetComponent<DRPet>();
			
			// Each renderer under the pet's first child has its shader replaced by the one
			// Shader.Find returns for the same shader name.
			for(int i = 0; i < spawnPet.transform.GetChild(0).childCount; ++i)
			{
				if(spawnPet.transform.GetChild(0).GetChild(i).renderer != null)
				{
					spawnPet.transform.GetChild(0).GetChild(i).renderer.material.shader 
					= Shader.Find(spawnPet.transform.GetChild(0).GetChild(i).renderer.material.shader.name);
				}
			}
		}
		

		Dictionary<int, DRSkillFuncData> table = (Dictionary<int, DRSkillFuncData>)DRGameTableMgr.instance.GetTable (DRGameTableMgr.TableDefine.SkillFuncTable);
		// An ID missing from the table stores null in the matching equipPetFunction field, and
		// that null is still passed to ApplySkillFunc below.
		if(table.ContainsKey(petData.pet_func1))
		{
			equipPetFunction1 = table [petData.pet_func1];// pet functionIndex
		}
		else
		{
			equipPetFunction1 = null;
		}


		if(table.ContainsKey(petData.pet_func2))
		{
			equipPetFunction2 = table [petData.pet_func2]; // pet functionIndex
		}
		else
		{
			equipPetFunction2 = null;
		}
		
		ApplySkillFunc(equipPetFunction1, CurrentSkillType.Pet);
		ApplySkillFunc(equipPetFunction2, CurrentSkillType.Pet);

		if(Application.loadedLevelName == "Main_Secne"){			
			DR3DUIViewer.instance.MainMenu3DPetModel(GetEquipPet().pet_model_prefab, ui3DPetModelPos);
		}
	}

	/// <summary>
	/// Slot numbers run 1 to 3 while DRItemMgr's relic slots run 0 to 2, hence the slot minus one
	/// in each case.
	/// </summary>
	public void EquipRelic(int i_Slot, DRRelicListData relic)
	{

		Dictionary<int, DRSkillFuncData> table = (Dictionary<int, DRSkillFuncData>)DRGameTableMgr.instance.GetTable (DRGameTableMgr.TableDefine.SkillFuncTable);

		switch(i_Slot)
		{
		case 1:
				equipRelic1.Setup(relic);
				DRItemMgr.instance.ApplyRelicSlot(0, relic);
				DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex1 = relic.Index;
			break;

		case 2:
				// A locked slot returns before anything is stored or applied, so none of the
				// relic's functions take effect.
				if(DRDataStorageMgr.instance.GetEquipItemInfo().m_bIsUnlockRelic2 == 0)
					return;

				equipRelic2.Setup(relic);
				DRItemMgr.instance.ApplyRelicSlot(1, relic);
				DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex2 = relic.Index;
			break;

		case 3:
				if(DRDataStorageMgr.instance.GetEquipItemInfo().m_bIsUnlockRelic3 == 0)
					return;

				equipRelic3.Setup(relic);
				DRItemMgr.instance.ApplyRelicSlot(2, relic);
				DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex3 = relic.Index;
			break;
		}

		// A slot number outside 1 to 3 matches no case, so nothing is stored, but the relic's
		// functions are still looked up and applied here.
		if(table.ContainsKey(relic.FunctionID1))
			ApplySkillFunc(table[relic.FunctionID1], CurrentSkillType.Relic);
		
		if(table.ContainsKey(relic.FunctionID2))
			ApplySkillFunc(table[relic.FunctionID2], CurrentSkillType.Relic);
	}

	/// <summary>
	/// Clears the slot's relic index and the relic data, hides that slot's selection button in the
	/// relic UI, then writes the equip info back to storage.
	/// </summary>
	public void UnequipRelic(int i_Slot)
	{
		CS_ITEM_EQUIP_INFO equipInfo = DRDataStorageMgr.instance.GetEquipItemInfo ();

		switch(i_Slot)
		{
		case 1:
				DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex1 = 0;
				equipInfo.m_iRelicIndex1 = 0;
				equipRelic1.Clear();
			DRMainUIStateMgr.instance.BLD_Relic.GetComponent<DRClickRelic>().RelicEquipSlot1.transform.FindChild("Btn_Relic_Select").gameObject.SetActive(false);
			break;
			
		case 2:
				DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex2 = 0;
				equipInfo.m_iRelicIndex2 = 0;
				equipRelic2.Clear();
			DRMainUIStateMgr.instance.BLD_Relic.GetComponent<DRClickRelic>().RelicEquipSlot2.transform.FindChild("Btn_Relic_Select").gameObject.SetActive(false);
			break;
			
		case 3:
				DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex3 = 0;
				equipInfo.m_iRelicIndex3 = 0;
				equipRelic3.Clear();
			DRMainUIStateMgr.instance.BLD_Relic.GetComponent<DRClickRelic>().RelicEquipSlot3.transform.FindChild("Btn_Relic_Select").gameObject.SetActive(false);
			break;
		}

		// Slot numbers outside 1 to 3 match no case and only write the unchanged equip info back.
		DRDataStorageMgr.instance.SetEquipItemInfo(equipInfo);
	}

	public DRRelicListData GetEquipRelic(int i_Slot)
	{
		switch(i_Slot)
		{
		case 1:
			return equipRelic1;
		case 2:
			return equipRelic2;
		case 3:
			return equipRelic3;
		default:
			// Unknown slots get a new empty relic object rather than null.
			return new DRRelicListData();
		}
	}

	/// <summary>
	/// Reloads the equipped relics from storage for the unlocked slots and returns a code for empty
	/// slots: 100 for slot 1, 10 for slot 2 and 1 for slot 3, added together. A slot counts as
	/// empty when its stored index is 0 or not in relicTableData. With slots 2 and 3 both unlocked,
	/// slot 3 empty, slot 2 filled and slot 1 holding an index missing from the table, the result
	/// is 1 + 100 = 101.
	/// </summary>
	public int EmptyEquipRelic()
	{
		int i = 0;

		// With only slot 1 available the result is 0 or 100.
		if(DRDataStorageMgr.instance.GetEquipItemInfo().m_bIsUnlockRelic2 == 0 && DRDataStorageMgr.instance.GetEquipItemInfo().m_bIsUnlockRelic3 == 0)
		{
			if(equipRelic1 == null)
				equipRelic1 = new DRRelicListData();

			if(DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex1 != 0 && relicTableData.ContainsKey(DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex1))
			{
				equipRelic1.Setup(relicTableData[(int)DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex1]);
				return 0;
			}
			return 100;
		}
		else if(DRDataStorageMgr.instance.GetEquipItemInfo().m_bIsUnlockRelic2 == 1 && DRDataStorageMgr.instance.GetEquipItemInfo().m_bIsUnlockRelic3 == 0)
		{
			if(equipRelic2 == null)
				equipRelic2 = new DRRelicListData();

			if(DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex2 != 0)
			{
				if(relicTableData.ContainsKey(DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex2))
					equipRelic2.Setup(relicTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex2]);
				else
					i += 10;
			}
			else
				i += 10;



			if(equipRelic1 == null)
				equipRelic1 = new DRRelicListData();

			if(DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex1 != 0)
			{
				if(relicTableData.ContainsKey(DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex1))
					equipRelic1.Setup(relicTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex1]);
				else
					i += 100;
			}
			else
				i += 100;

			return i;
		}

		else if(DRDataStorageMgr.instance.GetEquipItemInfo().m_bIsUnlockRelic2 == 0 && DRDataStorageMgr.instance.GetEquipItemInfo().m_bIsUnlockRelic3 == 1)
		{
			if(equipRelic3 == null)
				equipRelic3 = new DRRelicListData();

			if(DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex3 != 0)
			{
				if(relicTableData.ContainsKey(DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex3))
					equipRelic3.Setup(relicTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex3]);
				else
					i += 1;
			}
			else
				i += 1;

			
			if(equipRelic1 == null)
				equipRelic1 = new DRRelicListData();
			
			if(DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex1 != 0)
			{
				if(relicTableData.ContainsKey(DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex1))
					equipRelic1.Setup(relicTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex1]);
				else
					i += 100;
			}
			else
				i += 100;
			
			return i;
		}
		else
		{
			if(equipRelic3 == null)
				equipRelic3 = new DRRelicListData();
			
			if(DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex3 != 0)
			{
				if(relicTableData.ContainsKey(DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex3))
					equipRelic3.Setup(relicTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex3]);
				else
					i += 1;
			}
			else
				i += 1;

			
			
			if(equipRelic2 == null)
				equipRelic2 = new DRRelicListData();
			
			if(DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex2 != 0)
			{
				if(relicTableData.ContainsKey(DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex2))
					equipRelic2.Setup(relicTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex2]);
				else
					i += 10;
			}
			else
				i += 10;
			
			
			
			if(equipRelic1 == null)
				equipRelic1 = new DRRelicListData();
			
			if(DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex1 != 0)
			{
				if(relicTableData.ContainsKey(DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex1))
					equipRelic1.Setup(relicTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex1]);
				else
					i += 100;
			}
			else
				i += 100;
			
			return i;
		}
	}

	/// <summary>
	/// The stored factor scales the damage directly: a factor of 0.8 and a damage of 50 give 40.
	/// </summary>
	public float GetReduceDmgNPCFromRelic(float originDmg)
	{
		return addReduceDmgNPC * originDmg;
	}

	public int GetGolds(bool prefs) {
		return Golds;
	}

	public int GetDrillStones()
	{
		return DrillStones;
	}

	public int GetRelics(bool prefs) {
		return Relics;
	}

	public void SetNitroTime(float time) 
	{
		currentNitroTime = time;
	}

	/// <summary>
	/// The item bonus scales the base time and the flat bonus is added on top: a base of 5, a flat
	/// bonus of 1 and an item ratio of 0.2 give 5 + 1 + 1 = 7.
	/// </summary>
	public float GetNitroTime()
	{
		float ratio = currentNitroTime * incrItemNitroTime;
		return currentNitroTime + incrNitroTime + ratio;
	}

	public float GetDecrOxygenRatio()
	{
		return decrOxygenRatio;
	}

	public float GetDodgeForEnemyRatio()
	{
		return DodgeForEnemy;
	}

	/// <summary>
	/// Besides returning DamageReduce, each call plays the pet's FUNC1 animation when a reduction
	/// is active, the player is not in god mode and the equipped pet's pet_index is 9519.
	/// </summary>
	public float GetDamageReduceRatio()
	{
		//펫능력 트리거
		if( DamageReduce > 0.0f && IsGod() == false && petTableData != null){

			DRPetData petData = null;
			if(petTableData.ContainsKey(DRDataStorageMgr.instance.GetEquipItemInfo().m_iPetIndex))
			{
				petTableData.TryGetValue(DRDataStorageMgr.instance.GetEquipItemInfo().m_iPetIndex, out petData);
			}
			if(petData != null && petData.pet_index == 9519){
				GetPet().GetAnimationSystem().PlayAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_FUNC1, false, false);
				GetPet().GetAnimationSystem().PlayQueueAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_MOVE, false);
			}
		}
		//펫능력 트리거

		return DamageReduce;
	}

	public int GetIdentifyRelicCost()
	{
		return IdentifyRelicCost;
	}

	/// <summary>
	/// The balance is clamped at zero: 30 golds plus -50 leaves 0.
	/// </summary>
	public void AddGolds(int addgolds , bool savePrefs) {
		Golds += addgolds;
		
		if(Golds < 0)
			Golds = 0;
	}

	public void SetGolds(int i_Golds)
	{
		Golds = i_Golds;
	}

	public void SetDrillStones(int i_DrillStones)
	{
		DrillStones = i_DrillStones;
	}

	public void SetRelics(int i_Relics)
	{
		Relics = i_Relics;
	}

	public void SetDrillTicket(int i_ticket)
	{
		DrillTicket = i_ticket;
	}

	public void AddDrillTicket(int i_count)
	{
		DrillTicket += i_count;
	}

	public void AddDrillStones(int drillstones) {
		DrillStones += drillstones;
	}

	public void AddRelics(int relics ,bool bPrefs) {
		Relics += relics;
	}

	public void PlayerDead() {
		bDead = true;
		
		// The depth saved is the deepest value kept by Setmeters, not the player's current row.
		DRDataStorageMgr.instance.SetDepth(GetMeters(true));
	}

	public List<GameObject> GetMapContainer()
	{
		return mapContainer;
	}

	public List<TileSystem> GetMapContainerRTS()
	{
		return mapContainerRTS;
	}

	public List<GameObject> GetMapMineralContainer()
	{
		return mapMineralContainer;
	}

	public List<TileSystem> GetMapMineralContainerRTS()
	{
		return mapMineralContainerRTS;
	}

	/// <summary>
	/// Map chunks are 250 rows each, so row 600 gives index 2; without a player the first map is
	/// returned.
	/// </summary>
	public GameObject GetCurrMap()
	{
		if(GetPlayer() == null)
			return mapContainer[0];
		
		int mapIndex = GetPlayer().GetCurrentRow() / 250;
		if(null != mapContainer[mapIndex])
		{
			return mapContainer[mapIndex];
		}
		
		return null;
	}

	public GameObject GetCurrMineralMap()
	{
		if(GetPlayer() == null)
			return mapMineralContainer[0];
		
		int mapIndex = GetPlayer().GetCurrentRow() / 250;
		if(null != mapMineralContainer[mapIndex])
		{
			return mapMineralContainer[mapIndex];
		}
		
		return null;
	}
	
	public int GetCurrMapIndex()
	{
		return GetPlayer().GetCurrentRow() / 250;
	}

	/// <summary>
	/// The checks run in a fixed order: friend play wins over transformation, transformation over
	/// the function player, and the normal player is used only when none of the three flags is set.
	/// </summary>
	public DRPlayer GetPlayer() 
	{ 
		if(bFriendPlay)
		{
			return DRTagPlayMgr.instance.GetFriendPlayer();
		}

		if(bTransformationPlayer) {
			return transformationPlayer;
		}
		
		if(bFunctionPlayer) {
			return functionPlayer;
		}
		
		return player;
	}
	
	public void Dead() {
		StartCoroutine(coDead());
	}

	/// <summary>
	/// Waits for the die clip's length plus 2 seconds after starting the crossfade, then loads the
	/// Result scene.
	/// </summary>
	IEnumerator coInstanceDead() {
		GetPlayer().animation.CrossFade("die", 0.1f);
		
		yield return new WaitForSeconds(GetPlayer().animation["die"].length + 2.0f);
		
		Application.LoadLevel("Result");
	}

	public bool IsCharTransformationState() { return bTransformationPlayer; }
	public bool IsCharFunctionPlayerState() { return bFunctionPlayer; }

	public DRPet GetPet() 
	{ 
		return pet; 
	}
	
	public bool IsGamePause() { return isGamePause; }
	public void SetGamePauseState(bool i_Pause) { isGamePause = i_Pause; }
	/// <summary>
	/// During fever the paused time also moves feverStartTime forward, and it is always added to
	/// the pause total and to fNitroCount.
	/// </summary>
	public void CountFeverPauseTime(float i_Time) {
		if (isInFever == true) {
			feverStartTime += i_Time;
		}
		feverPauseTime += i_Time;
		fNitroCount += i_Time;
	}
	public void InitFeverPauseTime() {
		feverPauseTime = 0.0f;
	}
	public float GetFeverPauseTime() {
		return feverPauseTime;
	}

	/// <summary>
	/// Meters keeps the largest value ever passed in, and the multiple-of-25 check reads that
	/// stored maximum, so a call with a smaller value still shows the pass message when the maximum
	/// is, for example, 50.
	/// </summary>
	public void Setmeters(int meters) {
		if(Meters < meters)
		{
			Meters = meters;
		}
		
		int reMeter = Meters % 25;
		if(reMeter == 0){
			DRNotiMessage.instance.ViewPassMsg(Meters);
		}
	}
	
	public int GetMeters(bool prefs) {
		return Meters;
	}
	
	public int GetCurrentMeters() {
		// Meters are the player's tile row, so row 130 reads as 130 meters.
		return GetPlayer().GetCurrentRow();
	}
	
	/// <summary>
	/// Loads the next map level additively when this zone has not yet loaded it, is not the last
	/// level and no load is in progress; a last-level zone instead loads the level named after its
	/// own GameObject.
	/// </summary>
	void ThreadLoading(DRLevelInfo loadZone)
	{
		if(loadZone.IsNextLevelLoaded() == false && loadZone.LastLevel == false && false == bLevelLoading)
		{
			bLevelLoading = true;
			
			// level 셔플 갯수 체크
			Dictionary<int, DRClientCommonData> table = (Dictionary<int, DRClientCommonData>)DRGameTableMgr.instance.GetTable (DRGameTableMgr.TableDefine.ClientCommonTable);
			
			// 다음 level을 랜덤으로 셔플
			Random.seed = (int)System.DateTime.Now.Ticks;
			// Random.Range with int bounds excludes the maximum, so a shuffle count of 3 picks 0,
			// 1 or 2, and shuffle 2 with current map index 1 gives the name level_2_2.
			int currentShuffle = Random.Range(0, table[100].levelshufflecount);
			
			string nextLevelName = string.Format("level_{0}_{1}", currentShuffle, GetCurrMapIndex() + 1);
			
			// When the next index reaches the level count from table row 100, the table's last
			// level name replaces the shuffled name.
			if( (GetCurrMapIndex() + 1) == table[100].levelcount)
			{
				nextLevelName = table[100].lastlevelname;
			}
			
			
			// The map before the current one is destroyed first, so at most the current map and
			// the one being loaded stay in the scene.
			if(GetCurrMapIndex() > 0)
			{
				Destroy(GetMapContainer()[GetCurrMapIndex() - 1]);
				Destroy(GetMapMineralContainer()[GetCurrMapIndex() - 1]);
			}
			
			Debug.Log("Lvel Loading: " + nextLevelName);
			Application.LoadLevelAdditive(nextLevelName);

			loadZone.SetNextLevelLoaded(true);
			bLevelLoading = false;
		}
		else if(loadZone.LastLevel == true)
		{
			bLevelLoading = true;
			
			// This branch destroys the map at the current index minus one without the index check
			// used above.
			Destroy(GetMapContainer()[GetCurrMapIndex() - 1]);
			Destroy(GetMapMineralContainer()[GetCurrMapIndex() - 1]);
			
			Application.LoadLevelAdditive(loadZone.gameObject.name);
			
			loadZone.SetNextLevelLoaded(true);
			bLevelLoading = false;
		}
	}
	
	//DRLevelInfo 통합
	public void BGThreadLoading(DRLevelInfo loadZone)
	{
		if(loadZone != null)
		{
			ThreadLoading(loadZone);
		}
	}
	
	public void StartGoTrap(DRTrap trapInfo)
	{
		StartCoroutine(GoTrap(trapInfo));
	}

	public void StartFixedGoTrap(DRFixedTrap trapInfo) {
		StartCoroutine(FixedGoTrap(trapInfo));
	}
	
	public void StartGoLineTrap(DRLineTrap trapInfo)
	{
		StartCoroutine(GoLineTrap(trapInfo));
	}

	///////////////////////////////
	// 타일관련 함수 추가
	public TileSystem GetRTS(int mapIndex){
		if(IsFever() == true){
			return ActiveFeverMapRTS;
		}
		
		if(mapIndex < mapContainerRTS.Count && null != mapContainerRTS[mapIndex])
		{
			return mapContainerRTS[mapIndex];
		}
		
		return null;
	}
	
	public TileSystem GetMineralRTS(int mapIndex){
		if(IsFever() == true){
			return ActiveFeverMineralMapRTS;
		}
		
		if(mapIndex < mapMineralContainerRTS.Count &&
		   null != mapMineralContainerRTS[mapIndex])
		{
			return mapMineralContainerRTS[mapIndex];
		}
		
		return null;
	}
	/////////////////////////
	public void LoadMapStoneData(TileSystem rts, int mapIndex) {
		LoadMineralData(rts, mapIndex);
	}
	
	/// <summary>
	/// Minerals are started and generated for the map before the tiles are scanned, so
	/// LinkMineralGameObj has entries to link to. The map is appended to both mineral lists, so its
	/// list position follows call order and matches mapIndex only when maps are loaded in sequence.
	/// Tiles with a GameObject and user flag 0 set get the DRMineral from their first child linked
	/// to the map index, row and column.
	/// </summary>
	private bool LoadMineralData(TileSystem rts, int mapIndex) {
		DRMineralMgr.instance.StartInstance(mapIndex);
		DRMineralMgr.instance.GenerateMinerals(mapIndex);

		mapMineralContainer.Add(rts.gameObject);
		mapMineralContainerRTS.Add(rts);
		for(int r=0; r<rts.rows; r++) {
			for(int c=0; c<rts.columns; c++) {
				TileData data = rts.GetTile(r, c);
				if(data != null && data.HasGameObject && data.GetUserFlag(0)) {
					DRMineral mineral = data.gameObject.transform.GetChild(0).GetComponent<DRMineral>();
					mineral.SetTileLink(mapIndex, r, c);
					DRMineralMgr.instance.LinkMineralGameObj(mapIndex, r, c, mineral);
				}
			}
		}

		return true;		
		
	}


	/// <summary>
	/// After TrapShowWaitTime, every left or right trap object is spawned as an enemy and slid
	/// across the screen by iTween, each one a meter further on than the last, with warning marks
	/// started at its row.
	/// </summary>
	IEnumerator GoLineTrap(DRLineTrap trapInfo) {
		yield return new WaitForSeconds(trapInfo.TrapShowWaitTime);
		
		int offsetMeter = 0;
		
		// The player's position is read once, so every trap in this wave is placed from the same
		// starting point.
		Vector3 vCurrentPlayerPos = GetPlayer().gameObject.transform.position;
		
		foreach (GameObject obj in trapInfo.TrapObject) {
			if (trapInfo.dir == DRTRAPDIR.DRTRAP_LEFT || trapInfo.dir == DRTRAPDIR.DRTRAP_RIGHT) 
			{
				Vector3 vCurPos = vCurrentPlayerPos;			
				
				GameObject trapObj = null;
				
				if (null != trapInfo)
				{
					trapObj = DREnemyMgr.instance.CreateEnemy(obj);
				}	
				
				if (trapObj != null)
				{
					trapObj.transform.localEulerAngles  = new Vector3(0, 0, 0);
					
					if(NGUITools.soundVolume <= 0.0f)
						trapObj.audio.Stop();
					else
						trapObj.audio.Play();
				}
				else
				{
					// Skipping here also skips the offset step at the end of the loop, so a failed
					// spawn does not leave a gap between traps.
					continue;
				}
				
				int startMeter = GetCurrentMeters();
				Vector3 vWarningEffectPos = new Vector3(0f, 0f, 0f);
				
				switch(trapInfo.dir)
				{
				case DRGameMgr.DRTRAPDIR.DRTRAP_RIGHT:
				{
					vWarningEffectPos.x = vWarningEffectPos.x - 3f;
					// With the player at meter 100, a start offset of 5 and the third trap (offset
					// 2), the trap runs at meter 107 and local z -107.5.
					startMeter = startMeter + trapInfo.TrapLeftRightStartOffsetMeter + offsetMeter;
					vCurPos.z = -(float)startMeter;
					trapObj.transform.localEulerAngles = new Vector3(0, 90, 90);
					// A right trap starts 10 units to the left of the player's x and moves 10
					// units to the right of it over TrapSpeed seconds, calling OnComplete on this
					// manager with the trap object when done.
					trapObj.transform.localPosition = new Vector3(vCurPos.x - 10f, vCurPos.y, -(float)startMeter - 0.5f);
					
					iTween.MoveTo(trapObj, iTween.Hash("id", "trapRight", "x", vCurPos.x + 10f, 
					                                   "z", -(float)startMeter - 0.5f,
					                                   "easeType", iTween.EaseType.linear,
					                                   "loopType", iTween.LoopType.none,
					                                   "time", trapInfo.TrapSpeed,
					                                   "oncompletetarget", this.gameObject,
					                                   "oncomplete", "OnComplete",
					                                   "oncompleteparams", trapObj));
					// The x is replaced after the tween is set up, so this fixed position is used
					// only by the warning marks started below.
					vCurPos.x = 1.5f;
				}
					break;
				case DRGameMgr.DRTRAPDIR.DRTRAP_LEFT:
				{
					vWarningEffectPos.x = vWarningEffectPos.x + 3f;
					startMeter = startMeter + trapInfo.TrapLeftRightStartOffsetMeter + offsetMeter;
					vCurPos.z = -(float)startMeter;
					trapObj.transform.localEulerAngles = new Vector3(0, 270, -90);
					trapObj.transform.localPosition = new Vector3(vCurPos.x + 10f, vCurPos.y, -(float)startMeter - 0.5f);
					
					iTween.MoveTo(trapObj, iTween.Hash("id", "trapLeft", "x", vCurPos.x - 10f, 
					                                   "z", -(float)startMeter - 0.5f,
					                                   "easeType", iTween.EaseType.linear,
					                                   "loopType", iTween.LoopType.none,
					                                   "time", trapInfo.TrapSpeed,
					                                   "oncompletetarget", this.gameObject,
					                                   "oncomplete", "OnComplete",
					                                   "oncompleteparams", trapObj));
					
					vCurPos.x = 11.5f;
				}
					break;
				}
				
				if(isGamePause == true) 
				{
					// A trap spawned while paused has its tween paused right away so it does not
					// move until play resumes.
					iTween.Pause();
				}
				
				
				StartCoroutine (WarningMark(vCurPos, trapInfo.TrapSpeed / 25.0f));
				StartCoroutine (WarningMarkLine (vCurPos, trapInfo.dir, trapInfo.TrapSpeed / 20.0f));
			}
			offsetMeter++;
		}
		yield return null;
	}
}
