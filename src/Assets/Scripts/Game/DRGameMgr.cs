/*
 * Runs part of the in-game manager: oxygen drain, death and revival, timed character
 * transformations, and equipped booster items. Start gathers the oxygen checkpoints sorted by
 * meter and, in the test_play scene, schedules OxygenUpdate on a repeating timer; that method
 * drains oxygen and, once it reaches zero, spends a pet CPR charge or takes HP. coDead plays the
 * death sequence and then tries the revival paths in a fixed order: character transformation,
 * character regen, pet regen, a revival item, a paid revival for non-guests, or else the Result
 * scene. EquipItems reads the stored booster indices, applies passive effects to shared modifier
 * fields, and gives each applied item the next UI slot through itemCount. Most other members read
 * or consume the flags and values these paths set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Rotorz.Tile;

public partial class DRGameMgr : MonoBehaviour {

	/// <summary>
	/// Called by InvokeRepeating from Start, so it runs once every OxygenDecrTime seconds. The
	/// guard skips a tick during fever, death, pause or transformation without cancelling the
	/// repeat.
	/// </summary>
	void OxygenUpdate()
	{
			if (!IsPlay() || IsFever() || IsDead() || IsGamePause() || IsCharTransformationState())
		{
			return;
		}

		// The amount for each tick comes from CalculateDeclOxygen, which is evaluated again on
		// every tick.
		GetPlayer().DecrOxygen(CalculateDeclOxygen(), false);

		// While oxygen stays at or below zero, every later tick lands here again until oxygen is
		// restored.
		if (GetPlayer().GetOxygen() <= 0.0f)
		{
			// A pet CPR charge works once. The rate is read before UsedPetFuncCPR zeroes it: a
			// rate of 0.5 with max oxygen 100 restores 50. Swapping these two calls would restore
			// nothing.
			if (IsEquipPetFuncCPR())
			{
				GetPlayer().IncrOxygen(GetEquipPetFuncCPRRate() * GetPlayer().GetMaxOxygen());
				UsedPetFuncCPR();
			}
			else {
				// Without CPR, each empty tick costs 8 HP and plays the damage voice for both the
				// current character and the equipped pet.
				GetPlayer().DecrHP(8, true);

				// 캐릭터 맞는 소리 내어주기.
				DRPlayVoiceMgr.instance.PlayVoice(characterTableData[GetCurrentPlayCharacterIndex()].Audio_link, DRPlayVoiceMgr.eStatusVoice.AnotherDamage);
				// 펫 맞는 소리 내어주기.
				DRPlayVoiceMgr.instance.PlayVoice(petTableData[GetEquipPet().index].Audio_link, DRPlayVoiceMgr.eStatusVoice.AnotherDamage, true);
			}
		}
	}

	public float GetDeclOxygen()
	{
		return declOxygen;
	}

	/// <summary>
	/// Appends every child DROxygenPoint of OxygenPointObjs to oxygenPointList, in child order,
	/// then sorts the list by ascending Meter. Calling it again appends the same children a second
	/// time.
	/// </summary>
	void CollectionOxyPoints()
	{
		if (OxygenPointObjs != null)
		{
			for (int n = 0; n < OxygenPointObjs.transform.GetChildCount(); n++)
			{
				AddOxygenList(OxygenPointObjs.transform.GetChild(n).GetComponent<DROxygenPoint>());
			}
			GetOxygenList().Sort(OxygenPointSort);

			if (oxygenPointList.Count > 0)
			{
				// Only the nearest checkpoint is picked here. When there are no checkpoints,
				// nextOxygenPoint is left as it was.
				nextOxygenPoint = oxygenPointList.ToArray()[0];
			}

			if (OxygenChaSprite != null)
			{
				OxygenChaSpriteStartX = OxygenChaSprite.localPosition.x;
			}
		}
	}

	// Transform Character 관련 Function
	public bool IsTRFFuncEnable()
	{
		return TRFFuncEnable;
	}

	public TRFType GetCurrentTRFType()
	{
		return CurrentTRFType;
	}

	public int GetTRFLoelActiveMineralCount()
	{
		return TRFLoelActiveMineralCount;
	}

	public float GetTRFLoelLifeTime()
	{
		return TRFLoelLifeTime;
	}

	public int GetTRFHarleyActiveMineralCount()
	{
		return TRFHarleyActiveMineralCount;
	}

	public float GetTRFHarleyLifeTime()
	{
		return TRFHarleyLifeTime;
	}

	public float GetTRFHarleyDynamiteCoolTime()
	{
		return TRFHarleyDynamiteCoolTime;
	}

	// Character TRF.

	IEnumerator coStartTRFLoel()
	{
		// 변신 이펙트 나오게.
		ChangeToFunctionPlayer();

		// The nitro lasts as long as the Loel transformation. The transformed state is held by the
		// yield on InstanceMagnetCool, so the revert below runs only after that coroutine has
		// finished.
		GoNitro(GetTRFLoelLifeTime());

		yield return StartCoroutine(instance.InstanceMagnetCool(GetTRFLoelLifeTime()));

		// LifeTime이 지나면...
		ChangeToPlayerFromFunction();

		// Face도 지나서 원래대로 바뀌게.
		GetPlayer().GetFaces().UnLock();
		// The face is unlocked, forced back to normal and then locked again, so the transformation
		// face does not remain after the revert.
		GetPlayer().GetFaces().ChangeFaceForce(DRPlayerFace.DRPLAYERFACE.DRPLAYERFACE_NORMAL);
		GetPlayer().GetFaces().Lock();
	}

	IEnumerator coStartTRFHarley()
	{
		// 변신 이펙트 나오게.
		ChangeToFunctionPlayer();

		// HarleyDynamiteCool is started by string name so that the StopCoroutine call by name
		// below can end it.
		GoNitro(GetTRFHarleyLifeTime());

		StartCoroutine("HarleyDynamiteCool");

		// An extra 0.1 seconds pass after the lifetime before the dynamite timer stops and the
		// player reverts: a lifetime of 10 gives 10.1 seconds in total.
		yield return new WaitForSeconds(GetTRFHarleyLifeTime());
		yield return new WaitForSeconds(0.1f);

		StopCoroutine("HarleyDynamiteCool");

		// LifeTime이 지나면...
		ChangeToPlayerFromFunction();

		// Face도 지나서 원래대로 바뀌게.
		GetPlayer().GetFaces().UnLock();
		GetPlayer().GetFaces().ChangeFaceForce(DRPlayerFace.DRPLAYERFACE.DRPLAYERFACE_NORMAL);
		GetPlayer().GetFaces().Lock();
	}

	/// <summary>
	/// Returns false and starts nothing while tag play is running. Otherwise it starts the
	/// coroutine by name and returns true at once, without waiting for it.
	/// </summary>
	public bool StartTRFLoel()
	{
		if (DRTagPlayMgr.instance.PlayingTagPlay())
		{
			return false;
		}

        StartCoroutine("coStartTRFLoel");

		return true;
	}

	/// <summary>
	/// Uses the same tag-play gate as StartTRFLoel, here for the Harley transformation.
	/// </summary>
	public bool StartTRFHarley()
	{
		if (DRTagPlayMgr.instance.PlayingTagPlay())
		{
			return false;
		}

        StartCoroutine("coStartTRFHarley");

		return true;
	}
	
	/// <summary>
	/// Marks a run played with a borrowed friend character. coDead and GetCurrentPlayCharacterIndex
	/// branch on this flag.
	/// </summary>
	public void SetFriendPlay(bool bFlag){
		bFriendPlay = bFlag;
	}

	public bool IsFriendPlay()
	{
		// 친구 캐릭터를 빌려 플레이중인 경우 true를 리턴.
		return bFriendPlay;
	}

	/// <summary>
	/// Death sequence, run as a coroutine. A friend run never reaches the revival logic: it stops
	/// tag play, clears bDead and leaves. The flag is checked here and again after the die
	/// animation.
	/// </summary>
	public IEnumerator coDead()
	{
		if (IsFriendPlay())
		{
			DRTagPlayMgr.instance.StopTagPlay();
			
			// 원래대로
			bDead = false;
			
			God(false);
			
			yield break;
		}

		// Nitro and the function-player state are ended before the death face and animation begin.
		if (IsNitroState())
		{
			StopNitro();
		}
		
		if (IsCharFunctionPlayerState()) 
		{
			ChangeToPlayerFromFunction();
		}
				
		GetPlayer().GetFaces().ChangeFaceForce(DRPlayerFace.DRPLAYERFACE.DRPLAYERFACE_DAMAGE);

		// The pet is optional here. Its face is locked on damage; the pet-regen and paid-revival
		// paths below unlock it.
		if (GetPet()) {
			GetPet().GetFaces().ChangeFaceForce(DRPlayerFace.DRPLAYERFACE.DRPLAYERFACE_DAMAGE);
			GetPet().GetFaces().Lock();

			GetPet().GetAnimationSystem().PlayAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_DIE);
		}

		PlayerDead();
		// 음성재생. DIE
		DRPlayVoiceMgr.instance.PlayVoice(instance.characterTableData[instance.GetCurrentPlayCharacterIndex()].Audio_link, DRPlayVoiceMgr.eStatusVoice.Die);
		// 음성재생. DIE
		DRPlayVoiceMgr.instance.PlayVoice(instance.petTableData[instance.GetEquipPet().index].Audio_link, DRPlayVoiceMgr.eStatusVoice.Die, true);

		if (GetPlayer().GetAnimEvent() != null)
		GetPlayer().GetAnimEvent().AllRemoveEffects();

		GetPlayer().gameObject.animation.CrossFade("die", 0.1f);
		// Waits for the full length of the "die" clip before any revival decision.
		yield return new WaitForSeconds(GetPlayer().gameObject.animation["die"].length);

		// 친구랑 놀기중에 죽은 경우 처리
		if (IsFriendPlay())
		{
			// 부활시키고 돌아가기.
			DRTagPlayMgr.instance.StopTagPlay(false);
			// 원래대로
			bDead = false;
			// This second friend branch reactivates the player object and uses InstanceGod, where
			// the first friend branch called God(false).
			player.gameObject.SetActive(true);

			InstanceGod();

			yield break;
		}

		// The player is hidden, and two more seconds pass before a revival path is chosen.
		GetPlayer().ShowRender(false);

		yield return new WaitForSeconds(2.0f);

		// 변신인경우
		if (IsTransformCharacter() && !IsUsedTransformCharacter()) {
			GetPet().GetAnimationSystem().Reset();
			GetPet().GetAnimationSystem().PlayAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_MOVE, true);
			PlayTransformCharacter();
			StartCoroutine(ChangeToTransformPlayer());
			UsedCharacterTransform();

			GetPlayer().StartTransformationPlay();

			yield break;
		}
		
		// 캐릭터 기능으로 부활하는 경우
		if (IsEquipCharFuncRegen()) {
			GetPet().GetAnimationSystem().Reset();
			GetPet().GetAnimationSystem().PlayAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_MOVE, true);

			AliveFromCharFunc();
			UsedCharFuncRegen();
			UnusedCharacterTransform();

			yield break;
		}
		// 펫 기능으로 부활하는 경우
		else if (IsEquipPetFuncRegen())
		{
			GetPet().GetAnimationSystem().Reset();
			GetPet().GetAnimationSystem().PlayAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_FUNC1, true);
			GetPet().GetAnimationSystem().PlayQueueAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_MOVE, true);

			// The one-second wait lets the pet's FUNC1 animation play before the player is
			// revived.
			yield return new WaitForSeconds(1.0f);

			AliveFromPetFunc();
			UsedPetFuncRegen();
			GetPet().GetFaces().UnLock();
			UnusedCharacterTransform();

			yield break;
		}

		// From this point the item slots are cleared and IsItem is reset, whether or not a revival
		// follows.
		DRItemMgr.instance.ClearItemSlot();
		IsItem = false;

		if (IsEquipRevivalItem())
		{
			Alive();
		}
		else 
		if (!DRDataStorageMgr.instance.IsGuest()){
			// A paid revival is refused after 3 revivals, or when drill stones do not exceed 5
			// plus 5 per earlier revival. With a count of 1, the player needs more than 10 drill
			// stones.
			if (DRDataStorageMgr.instance.GetRevialCount() >= 3 || DRDataStorageMgr.instance.GetMemberInfo().m_iDrillStone <= 5 + DRDataStorageMgr.instance.GetRevialCount() * 5) {
				Application.LoadLevel("Result");
				yield break;
			}

			OnAliveInit();

			StartCoroutine(Revival(true));
			GetPet().GetFaces().UnLock();
			UnusedCharacterTransform();
		}
		else {
			// A guest without a revival item always goes to the Result scene.
			Application.LoadLevel("Result");
		}
			
	}
	
	/// <summary>
	/// Stores the map and its tile system, then activates the map. The map argument must not be
	/// null.
	/// </summary>
	public void SettingFeverMap(GameObject map, Rotorz.Tile.TileSystem rts)
	{
		ActiveFeverMap = map;
		ActiveFeverMapRTS = rts;
		ActiveFeverMap.SetActive(true);
	}
	
	public void SettingFeverMineralMap(GameObject map, Rotorz.Tile.TileSystem rts)
	{
		ActiveFeverMineralMap = map;
		ActiveFeverMineralMapRTS = rts;
		ActiveFeverMineralMap.SetActive(true);
	}

	void Start()
	{
		// The camera lookups run only when RevivalUIObj is set. worldCam is filled only if nothing
		// assigned it earlier.
		if (RevivalUIObj)
		{
			guiCam = NGUITools.FindCameraForLayer(RevivalUIObj.layer);

			if (worldCam == null && null != GetPlayer())
			{
				worldCam = NGUITools.FindCameraForLayer(GetPlayer().gameObject.layer);
			}

			if (Application.loadedLevelName == mainPlaySceneName)
			{
				camera = Camera.mainCamera.GetComponent<DRCamera>();
			}
		}

		// The main menu scene shows the equipped character and pet models, looked up through the
		// stored equip indices.
		if (Application.loadedLevelName == "Main_Secne")
		{
			// 3D캐릭터 출력 UI가 3D좌표를 잡는 경우...따로 처리해준다.
			DR3DUIViewer.instance.MainMenu3DCharacterModel(characterTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iCharIndex].model_prefab, ui3DModelPos);
			DR3DUIViewer.instance.MainMenu3DPetModel(petTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iPetIndex].pet_model_prefab, ui3DPetModelPos);
		}


		// Checkpoints are gathered in every scene, but oxygen drains only in test_play. There
		// OxygenDecrTime is both the first delay and the repeat period: a value of 2 gives ticks
		// at 2, 4 and 6 seconds.
		CollectionOxyPoints();
		// 산소가 감소해야 되는 씬어어어어어어어어어어어!
		if (Application.loadedLevelName == "test_play")
		{
			InvokeRepeating("OxygenUpdate", OxygenDecrTime, OxygenDecrTime);
		}

		if (cuttonCallObj != null){
			cuttonCallObj.SetActive(true);
			cuttonCallObj.animation.Play();
		}

	}

	/// <summary>
	/// Orders checkpoints by ascending Meter. Equal meters compare as 0, and since List.Sort is
	/// unstable their relative order is not fixed.
	/// </summary>
	public int OxygenPointSort(DROxygenPoint point1, DROxygenPoint point2)
	{
		if (point1.Meter < point2.Meter)
		{
			return -1;
		}
		else if (point1.Meter > point2.Meter)
		{
			return 1;
		}
		else
		{
			return 0;
		}
	}

	public void AddOxygenList(DROxygenPoint point)
	{
		oxygenPointList.Add(point);
	}

	public List<DROxygenPoint> GetOxygenList()
	{
		return oxygenPointList;
	}

	/// <summary>
	/// Records the meter of the checkpoint just reached in prevOxygenPoint, then advances. Past the
	/// last checkpoint, nextOxygenPoint becomes null and the index steps back. With 3 points at
	/// index 2, the index goes to 3, fails the bound check and returns to 2, so the next lookup
	/// stays in range.
	/// </summary>
	public void NextOxygenPoint()
	{
		prevOxygenPoint = oxygenPointList.ToArray()[currentOxygenPointIndex].Meter;
		currentOxygenPointIndex++;

		if (currentOxygenPointIndex < oxygenPointList.Count)
		{
			nextOxygenPoint = oxygenPointList.ToArray()[currentOxygenPointIndex];
		}
		else
		{
			nextOxygenPoint = null;
			currentOxygenPointIndex--;
		}
	}

	public DRCamera GetCamera()
	{
		return camera;
	}

	/// <summary>
	/// Each call with a positive AddFCallTime also plays the pet's FUNC1 animation followed by
	/// MOVE, so reading this value has a visible effect.
	/// </summary>
	public float GetAddFCallTime()
	{
		if (AddFCallTime > 0.0f)
		{
			GetPet().GetAnimationSystem().PlayAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_FUNC1);
			GetPet().GetAnimationSystem().PlayQueueAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_MOVE);
		}

		return AddFCallTime;
	}

#region Item관련 ------------------------------------------------
	/// <summary>
	/// Slots 8 and above are rejected with false. An accepted slot is overwritten without checking
	/// what it held.
	/// </summary>
	public bool AddEquipItem(DRItemData item, int index)
	{
		if (index >= 8)
		{
			return false;
		}

		Items[index] = item;
		return true;
	}

	public bool IsEquipItem(int index) 
	{
		if (Items[index] == null)
		{
			return false;
		}
		return true;
	}

	public DRItemData GetItem(int index) {

		// Indexes outside 0 to 7 return null instead of throwing.
		if (index < 0 || index >= 8) {
			return null;
		}

		return Items[index];
	}

	/// <summary>
	/// Counts the occupied slots among the first eight.
	/// </summary>
	public int EquipItemCount()
	{
		int count = 0;
		for (int n = 0; n < 8; n++)
		{
			if (Items[n] != null)
			{
				count++;
			}
		}

		return count;
	}

	public DRItemData[] GetEquipItem()
	{
		return Items;
	}

	/// <summary>
	/// Runs only in the main play scene. Each of the seven booster indices is applied only if the
	/// item table contains it and its type is shop or shop gamble. Items of any other used type are
	/// skipped and take no slot, so slot order follows booster order.
	/// </summary>
	void EquipItems()
	{
		int item_num = 0;

		if (Application.loadedLevelName != mainPlaySceneName)
		{
			return;
		}

		// 장착된 장비(Item관련)는 여기서 설정
		// 현재는 버프형 Item만 장착할 수 있음.
		if (DRDataStorageMgr.instance.GetEquipItemInfo() != null && itemTableData.ContainsKey(DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex1))
		{
			if (itemTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex1].gettype == DRItemData.DRItemGetType.DRITEM_GETTYPE_SHOP ||
				itemTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex1].gettype == DRItemData.DRItemGetType.DRITEM_GETTYPE_SHOP_GAMBLE)
			{
				switch (itemTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex1].usedtype)
				{
					case DRItemData.DRItemUsedType.DRITEM_USEDTYPE_BUFFPSV :
						ApplyPSVItem(itemTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex1]);
						break;
					case DRItemData.DRItemUsedType.DRITEM_USEDTYPE_BUFFACT :
						ApplyACTItem(itemTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex1]);
						break;
				}
			}
		}

		if (DRDataStorageMgr.instance.GetEquipItemInfo() != null && itemTableData.ContainsKey(DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex2))
		{
			if (itemTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex2].gettype == DRItemData.DRItemGetType.DRITEM_GETTYPE_SHOP ||
				itemTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex2].gettype == DRItemData.DRItemGetType.DRITEM_GETTYPE_SHOP_GAMBLE)
			{
				switch (itemTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex2].usedtype)
				{
					case DRItemData.DRItemUsedType.DRITEM_USEDTYPE_BUFFPSV :
						ApplyPSVItem(itemTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex2]);
						break;
					case DRItemData.DRItemUsedType.DRITEM_USEDTYPE_BUFFACT :
						ApplyACTItem(itemTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex2]);
						break;
				}
			}
		}

		if (DRDataStorageMgr.instance.GetEquipItemInfo() != null && itemTableData.ContainsKey(DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex3))
		{
			if (itemTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex3].gettype == DRItemData.DRItemGetType.DRITEM_GETTYPE_SHOP ||
				itemTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex3].gettype == DRItemData.DRItemGetType.DRITEM_GETTYPE_SHOP_GAMBLE)
			{
				switch (itemTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex3].usedtype)
				{
					case DRItemData.DRItemUsedType.DRITEM_USEDTYPE_BUFFPSV	:
						ApplyPSVItem(itemTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex3]);
						break;
					
					case DRItemData.DRItemUsedType.DRITEM_USEDTYPE_BUFFACT	:
						ApplyACTItem(itemTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex3]);
						break;
				}
			}
		}

		if (DRDataStorageMgr.instance.GetEquipItemInfo() != null && itemTableData.ContainsKey(DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex4))
		{
			if (itemTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex4].gettype == DRItemData.DRItemGetType.DRITEM_GETTYPE_SHOP ||
				itemTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex4].gettype == DRItemData.DRItemGetType.DRITEM_GETTYPE_SHOP_GAMBLE)
			{
				switch (itemTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex4].usedtype)
				{
					case DRItemData.DRItemUsedType.DRITEM_USEDTYPE_BUFFPSV	:
						ApplyPSVItem(itemTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex4]);
						break;
					
					case DRItemData.DRItemUsedType.DRITEM_USEDTYPE_BUFFACT	:
						ApplyACTItem(itemTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex4]);
						break;
				}
			}
		}

		if (DRDataStorageMgr.instance.GetEquipItemInfo() != null && itemTableData.ContainsKey(DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex5))
		{
			if (itemTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex5].gettype == DRItemData.DRItemGetType.DRITEM_GETTYPE_SHOP ||
				itemTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex5].gettype == DRItemData.DRItemGetType.DRITEM_GETTYPE_SHOP_GAMBLE)
			{
				switch (itemTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex5].usedtype)
				{
					case DRItemData.DRItemUsedType.DRITEM_USEDTYPE_BUFFPSV	:
						ApplyPSVItem(itemTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex5]);
						break;
					
					case DRItemData.DRItemUsedType.DRITEM_USEDTYPE_BUFFACT	:
						ApplyACTItem(itemTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex5]);
						break;
				}
			}
		}

		if (DRDataStorageMgr.instance.GetEquipItemInfo() != null && itemTableData.ContainsKey(DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex6))
		{
			if (itemTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex6].gettype == DRItemData.DRItemGetType.DRITEM_GETTYPE_SHOP ||
				itemTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex6].gettype == DRItemData.DRItemGetType.DRITEM_GETTYPE_SHOP_GAMBLE)
			{
				switch (itemTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex6].usedtype)
				{
					case DRItemData.DRItemUsedType.DRITEM_USEDTYPE_BUFFPSV	:
						ApplyPSVItem(itemTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex6]);
						break;
					
					case DRItemData.DRItemUsedType.DRITEM_USEDTYPE_BUFFACT	:
						ApplyACTItem(itemTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex6]);
						break;
				}
			}
		}

		if (DRDataStorageMgr.instance.GetEquipItemInfo() != null && itemTableData.ContainsKey(DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex7))
		{
			if (itemTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex7].gettype == DRItemData.DRItemGetType.DRITEM_GETTYPE_SHOP ||
				itemTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex7].gettype == DRItemData.DRItemGetType.DRITEM_GETTYPE_SHOP_GAMBLE)
			{
				switch (itemTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex7].usedtype)
				{
					case DRItemData.DRItemUsedType.DRITEM_USEDTYPE_BUFFPSV	:
						ApplyPSVItem(itemTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex7]);
						break;
					
					case DRItemData.DRItemUsedType.DRITEM_USEDTYPE_BUFFACT	:
						ApplyACTItem(itemTableData[DRDataStorageMgr.instance.GetEquipItemInfo().m_iBoosterIndex7]);
						break;
				}
			}
		}


		// The member's booster effect must be of type GEFFECT. It is applied last, so it takes the
		// slot after all applied boosters.
		if (DRDataStorageMgr.instance.GetMemberInfo() != null && itemTableData.ContainsKey(DRDataStorageMgr.instance.GetMemberInfo().m_iBooster_Effect) &&
			itemTableData[DRDataStorageMgr.instance.GetMemberInfo().m_iBooster_Effect].gettype == DRItemData.DRItemGetType.DRITEM_GETTYPE_GEFFECT)
		{
			switch (itemTableData[DRDataStorageMgr.instance.GetMemberInfo().m_iBooster_Effect].usedtype)
			{
				case DRItemData.DRItemUsedType.DRITEM_USEDTYPE_BUFFPSV :
					ApplyPSVItem(itemTableData[DRDataStorageMgr.instance.GetMemberInfo().m_iBooster_Effect]);
					break;
				case DRItemData.DRItemUsedType.DRITEM_USEDTYPE_BUFFACT :
					ApplyACTItem(itemTableData[DRDataStorageMgr.instance.GetMemberInfo().m_iBooster_Effect]);
					break;
			}

		}

	}

	// 버프(패시브) 아이템 효과를 적용
	void ApplyPSVItem(DRItemData item)
	{
		Debug.Log("ApplyPSVItem -------- item.item_func ======" + item.item_func);
		// Percentage effects scale item_func_v1 by 0.01 and add to the total, so two 20-point
		// damage reducers raise DamageReduce by 0.4. Buff_Smash and Buff_Magnet assign instead, so
		// the last one applied wins.
		switch (item.item_func)
		{
			// 시간 만료 아이템
			case "Buff_ExpUp" :
				// These cases change no value here, but they still take a UI slot below.
				break;
			case "Buff_GoldUp":
				break;

			// 1회용 버프 아이템
			case "Buff_AddHP":
				// One-shot HP and oxygen boosts go straight to the player.
				player.IncrOneshotHP((int)item.item_func_v1);
				break;
			case "Buff_AddOxy":
				player.IncrOneshotOxygen(item.item_func_v1);
				break;

			// 지속형 버프 아이템			
			case "Buff_ReduceDmg"	:		// 데미지 감소
				DamageReduce += item.item_func_v1 * 0.01f;
				break;
			case "Buff_ReduceOxy"	:
				decrOxygenRatio += item.item_func_v1 * 0.01f;
				break;
			case "Buff_OxyRecover":
				OxyPointRecoverRatio += item.item_func_v1 * 0.01f;
				break;
			case "Buff_Smash":
				SmashRatio = item.item_func_v1;
				break;


			// Easy Combo! 시간을 늘림
			case "Buff_EasyCombo":
				// The combo window grows by the raw value, not by a percentage.
				MineralComboTimeGap += item.item_func_v1;
				break;

			// 이동속도 증가
			case "Buff_AddMovSpd"	:
				break;

			// 첫 시작 시 니트로 게이지 가득 찬 채로 시작
			case "Buff_AddNitroStart":
				// Read back later through IsEquipNitroStart.
				bEquipStartNitro = true;
				EquipStartNitroTime = item.item_func_v1;
				break;

			// 광물캐기 
			case "Buff_AddMiningSpd":
				incrMiningSpeed += item.item_func_v1 * 0.01f;
				break;
			
			// 니트로 지속시간 증가
			case "Buff_AddNitroTime":
				incrNitroTime += item.item_func_v1;
				break;

			// 아이템 마그넷.
			case "Buff_Magnet":
				ItemMagnetCoolTime = item.item_func_v1;
				ItemMagnetRadius = (int)item.item_func_v2;
				// Started by string name, so a StopCoroutine call by the same name can end it.
				StartCoroutine("ItemMagnetCool");
				break;
		}
		// Every item that reaches this method takes the next slot and advances itemCount,
		// including items whose function matched no case.
		DRItemMgr.instance.ApplyItemSlot(itemCount, item);
		itemCount++;
	}

	public float GetOxyPointRecoverRatio()
	{
		return OxyPointRecoverRatio;
	}


	public float GetSmashRatio()
	{
		return SmashRatio;
	}

	public int GetSacrificeCounts()
	{
		return SacrificeCounts;
	}

	public void DecrSacrificeCounts()
	{
		SacrificeCounts--;
	}




// 장착 장비 Function { ---------------------------------------------------
	// 시작할 때 N 게이지가 가득 차 있도록 해주는 것
	public bool IsEquipNitroStart(out float nitroTime)
	{
		// The out value is set even when the flag is false.
		nitroTime = EquipStartNitroTime;

		return bEquipStartNitro;
	}

	// Pet이 죽으면 부활시켜준다.
	public bool IsEquipPetFuncRegen()
	{
		return bEquipPetFuncRegen;
	}

	// Character가 죽으면 부활시켜준다.
	public bool IsEquipCharFuncRegen()
	{
		return bEquipCharFuncRegen;
	}

	public bool IsTransformCharacter()
	{
		return bTransformCharacter;
	}

	public bool IsPlayingTransformCharacter()
	{
		return bPlayingTransformCharacter;
	}

	/// <summary>
	/// Playing marks a transformation in progress. Used marks the transformation revival as spent
	/// until UnusedCharacterTransform clears it.
	/// </summary>
	public bool IsUsedTransformCharacter()
	{
		return bUsedTransformCharacter;
	}

	public void PlayTransformCharacter()
	{
		bPlayingTransformCharacter = true;
	}

	public void UnPlayTransformCharacter()
	{
		bPlayingTransformCharacter = false;
	}

	public void UsedCharacterTransform()
	{
		bUsedTransformCharacter = true;
	}

    public void UnusedCharacterTransform()
    {
		bUsedTransformCharacter = false;
    }

	public float GetTransformCharLifeTime()
	{
		return transformLifeTime;
	}

	public bool IsSuperDrill()
	{
		return bIsSuperDrill;
	}

	public void SetSuperDrill(bool bSuperDrill)
	{
		bIsSuperDrill = bSuperDrill;
	}

	// 펫이 힐 : 산소 회복시 회복 비율
	public float GetEquipPetFuncCPRRate()
	{
		// A positive rate also plays the pet's FUNC1 then MOVE animations. A pet whose pet_index
		// is not 9516 gets the overload that passes 9516 as its fourth argument. OxygenUpdate
		// reads this value just before UsedPetFuncCPR zeroes it.
		if (EquipPetFuncCPRRate > 0.0f)
		{
			if (GetEquipPet().pet_index != 9516)
			{
				GetPet().GetAnimationSystem().PlayAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_FUNC1, false, false, 9516);
				GetPet().GetAnimationSystem().PlayQueueAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_MOVE);
			}
			else
			{
				GetPet().GetAnimationSystem().PlayAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_FUNC1);
				GetPet().GetAnimationSystem().PlayQueueAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_MOVE);
			}
		}

		return EquipPetFuncCPRRate;
	}

	public void UsedPetFuncRegen()
	{
		// Consumes pet regen by clearing the flag and zeroing the revival rate, so coDead skips
		// this path on the next death.
		bEquipPetFuncRegen = false;
		EquipPetFuncRegenRevivalRate = 0.0f;
	}

	public void UsedCharFuncRegen()
	{
		bEquipCharFuncRegen = false;
		EquipCharFuncRegenRevivalRate = 0.0f;

	}

	public bool IsEquipPetFuncCPR()
	{
		return bEquipPetFuncCPR;
	}

	public void UsedPetFuncCPR()
	{
		// Consumes CPR in the same way, so the next oxygen depletion costs HP.
		bEquipPetFuncCPR = false;
		EquipPetFuncCPRRate = 0.0f;
	}

	// 채굴 시 속도 증가
	public float GetIncrMiningSpeed() {
		return incrMiningSpeed;
	}

	public bool isKillMonsetRestoreHpSkillEquip(){
		return bKillMonsterRestoreHp;
	}

	public float GetKillMonsterRestoreHpValue(){
		return KillMonsterRestoreHpValue;
	}

	// 액티브 아이템 
	void ApplyACTItem(DRItemData item)
	{
		Debug.Log("ApplyPSVItem -------- " + item.item_func);
		// Buff_ActRevival is matched but does nothing here. Every active item only takes the next
		// UI slot.
		switch (item.item_func)
		{
			case "Buff_ActRevival" :
				break;
		}
		DRItemMgr.instance.ApplyItemSlot(itemCount, item);
		itemCount++;

	}


#endregion
	
	public bool IsEnableVibration()
	{
		return bEnableVibration;
	}

	public void SetEnableVibration(bool bEnable)
	{
		bEnableVibration = bEnable;
	}
	
	// 배경음 사운드 토글
	public void TurnBGMSound(bool on){
		// Does nothing when BGMSound is missing, or outside the Main_Secne, Result and test_play
		// scenes.
		if (BGMSound == null ||
			(Application.loadedLevelName != "Main_Secne" && Application.loadedLevelName != "Result" && Application.loadedLevelName != "test_play") )
		{
			return ;
		}

		if (!on)
		{
			BGMSound.audio.Stop();
		}
		else
		{
			BGMSound.audio.Play();
		}
	}


	// 효과음 토글
	public void TurnSFXSound(bool on){
		// SoundEffect Mgr 턴오프 
		DRSoundMgr.instance.Turn(on);

		// NGUI's sound volume is set to full or silent along with the sound manager.
		if (!on)
		{
			NGUITools.soundVolume = 0;
		}
		else
		{
			NGUITools.soundVolume = 1;
		}
	}
	public int GetCurrentPlayCharacterIndex()
	{
		// Friend play reads the borrowed character's index from storage; otherwise the equipped
		// character's Index is used. The voice calls index characterTableData with this value.
		if (IsFriendPlay())
		{
			return DRDataStorageMgr.instance.GetFriendCharacterIndex();	
		}
		return GetEquipCharacter().Index;
	}

	
	public DRCharacterData GetEquipCharacter()
	{
		return equipCharacter;
	}

	public DRSkillFuncData GetEquipCharacterFunc1()
	{
		return equipCharacterFunction1;
	}
	
	public DRSkillFuncData GetEquipCharacterFunc2()
	{
		return equipCharacterFunction2;
	}

	public DRSkillFuncData GetEquipCharacterFunc3()
	{
		return equipCharacterFunction3;
	}
}
