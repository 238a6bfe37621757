/*
 * Spawns traps that sweep across the player's position, shows on-screen warnings for them, and
 * runs the fever sequence and the nitro boost. Each trap coroutine gets an enemy object from
 * DREnemyMgr and places it 10 units to one side of the player. It tweens the object 20 units
 * across, and iTween's callback hands it to OnComplete, which deletes it. The fever chain runs
 * StartFeverTime, then coStartFeverTime, then FeverEnd; every timed step waits and then calls
 * WaitFeverPauseTime, and the row and column saved on entry are restored on exit. GoNitro restarts
 * NitroTimeCount and NitroPower by name; both read the start time in fNitroCount and the duration
 * from GetNitroTime.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using Random = UnityEngine.Random;

public partial class DRGameMgr : MonoBehaviour {
	
	/// <summary>
	/// Waits TrapShowWaitTime, then spawns ShowTrapCount traps, all in trapInfo.dir, with
	/// TrapInterval seconds between them. When CreateEnemy returns null, the continue also skips
	/// that interval wait, so the next spawn is tried at once.
	/// </summary>
	private IEnumerator FixedGoTrap(DRFixedTrap trapInfo)
	{
		yield return new WaitForSeconds(trapInfo.TrapShowWaitTime);
		
		for (int i = 0; i < trapInfo.ShowTrapCount; ++i)
		{
			DRTRAPDIR dir = trapInfo.dir;
			GameObject trapObj = null;
			{
				if(null != trapInfo)
				{
					trapObj = DREnemyMgr.instance.CreateEnemy(trapInfo.TrapObject);
				}
				if (trapObj != null)
				{
					trapObj.transform.localEulerAngles = new Vector3(0, 0, 0);
					// The trap's audio follows the NGUI sound volume: at zero or below it is
					// stopped, otherwise it is played.
					if(NGUITools.soundVolume <= 0)
					{
						trapObj.audio.Stop();
					}
					else
					{
						trapObj.audio.Play ();
					}
				}
				else		
					continue;
			}
			
			Vector3 vWarningEffectPos = new Vector3(0, 0, 0);
			// Starts as the player's world position and ends as the point where both warning
			// markers are drawn; each case below overwrites some of its parts.
			Vector3 vCurrentPlayerPos = GetPlayer().gameObject.transform.position;
			switch (dir)
			{
			// A right trap starts 10 units left of the player's x and moves linearly to 10 units
			// right, at a fixed depth. Example: at 30 meters with player x 5, it goes from x -5 to
			// x 15 at z -30.5 over TrapSpeed seconds, and the warning is drawn at x 1.5, z -30.
			case DRTRAPDIR.DRTRAP_RIGHT :
				vWarningEffectPos.x = -3;
				{
					int startMeter = GetCurrentMeters();
					
					
					// Depth uses the negated meter count, so the warning row matches the row the
					// trap crosses; the trap itself sits half a unit further at -meters - 0.5.
					vCurrentPlayerPos.z = -startMeter;
					
					trapObj.transform.localEulerAngles = new Vector3(0, 90, 90);
					
					trapObj.transform.localPosition = new Vector3(vCurrentPlayerPos.x - 10, vCurrentPlayerPos.y, -1.0f*startMeter - 0.5f);
					// The oncomplete settings make iTween call OnComplete on this manager's
					// gameObject with trapObj, which returns the trap to DREnemyMgr.
					iTween.MoveTo(trapObj, iTween.Hash("id", "trapRight", "x", vCurrentPlayerPos.x + 10, "z", -1.0f*startMeter - 0.5f, "easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.none, "time", trapInfo.TrapSpeed, "oncompletetarget", gameObject, "oncomplete", "OnComplete", "oncompleteparams", trapObj));
				}
				// Horizontal traps place their warning at a fixed x: 1.5 for right traps and 11.5
				// for left traps.
				vCurrentPlayerPos.x = 1.5f;
				break;
			case DRTRAPDIR.DRTRAP_LEFT :
				vWarningEffectPos.x = 3;
				{
					int startMeter = GetCurrentMeters();
		
					vCurrentPlayerPos.z = -startMeter;
					
					trapObj.transform.localEulerAngles = new Vector3(0, 270, -90);
					trapObj.transform.localPosition = new Vector3(vCurrentPlayerPos.x + 10, vCurrentPlayerPos.y, -1.0f*startMeter - 0.5f);
					iTween.MoveTo(trapObj, iTween.Hash("id", "trapLeft", "x", vCurrentPlayerPos.x - 10, "z", -1.0f*startMeter - 0.5f, "easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.none, "time", trapInfo.TrapSpeed, "oncompletetarget", gameObject, "oncomplete", "OnComplete", "oncompleteparams", trapObj));
				}
				vCurrentPlayerPos.x = 11.5f;
				break;
			// Vertical traps are centered on the player's current column (column + 0.5; column 3
			// gives x 3.5). They start 10 units ahead of the player in z and move to 10 units
			// behind.
			case DRTRAPDIR.DRTRAP_UP :
				vWarningEffectPos.z = 3;
				
				vCurrentPlayerPos.x = (float)(GetPlayer().GetCurrentColumn() + (0.5f));
			
				trapObj.transform.localEulerAngles = new Vector3(-90, 180, 0);
				trapObj.transform.localPosition = new Vector3(GetPlayer().GetCurrentColumn() + (0.5f), vCurrentPlayerPos.y, vCurrentPlayerPos.z + 10);
				iTween.MoveTo(trapObj, iTween.Hash("id", "trapUp", "x", GetPlayer().GetCurrentColumn() + (0.5f), "z", vCurrentPlayerPos.z - 10, "easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.none, "time", trapInfo.TrapSpeed, "oncompletetarget", gameObject, "oncomplete", "OnComplete", "oncompleteparams", trapObj));
				// The warning depth is shifted by +1 for up traps; down traps use -5.
				vCurrentPlayerPos.z += 1.0f;
				break;
			case DRTRAPDIR.DRTRAP_DOWN :
				vWarningEffectPos.z = -3;
				
				vCurrentPlayerPos.x = (float)(GetPlayer().GetCurrentColumn() + (0.5f));
				trapObj.transform.localEulerAngles = new Vector3(90, 0, 0);
				trapObj.transform.localPosition = new Vector3(GetPlayer().GetCurrentColumn() + (0.5f), vCurrentPlayerPos.y, vCurrentPlayerPos.z - 10);
				iTween.MoveTo(trapObj, iTween.Hash("id", "trapDown", "x", GetPlayer().GetCurrentColumn() + (0.5f), "z", vCurrentPlayerPos.z + 10, "easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.none, "time", trapInfo.TrapSpeed, "oncompletetarget", gameObject, "oncomplete", "OnComplete", "oncompleteparams", trapObj));
				vCurrentPlayerPos.z -= 5.0f;
				break;
			}
			// With no arguments, iTween.Pause pauses every running tween, so a trap spawned during
			// a pause stays frozen with the rest.
			if (isGamePause) iTween.Pause();
			// Warning delays scale with the trap's travel time: with TrapSpeed 5, the mark appears
			// after 0.2 s and the line after 0.25 s.
			StartCoroutine(WarningMark(vCurrentPlayerPos, trapInfo.TrapSpeed/25.0f));
			StartCoroutine(WarningMarkLine(vCurrentPlayerPos, dir, trapInfo.TrapSpeed/20.0f));
			yield return new WaitForSeconds(trapInfo.TrapInterval);
		}
		yield return null;	
	}
	
	/// <summary>
	/// Works like FixedGoTrap, but picks a random direction for each trap and moves horizontal
	/// traps TrapLeftRightStartOffsetMeter meters away from the current depth.
	/// </summary>
	private IEnumerator GoTrap(DRTrap trapInfo)
	{
		yield return new WaitForSeconds(trapInfo.TrapShowWaitTime);
		
		DRTRAPDIR[] dirs =
		{
			DRTRAPDIR.DRTRAP_RIGHT, 
			DRTRAPDIR.DRTRAP_DOWN,  
			DRTRAPDIR.DRTRAP_UP,    
			DRTRAPDIR.DRTRAP_LEFT,
		};
		
		for (int i = 0; i < trapInfo.ShowTrapCount; ++i)
		{
			// Reseeds from the clock ticks (truncated to int) on every iteration. Range(0,4) is
			// exclusive at the top, so the result is an index 0 to 3 into dirs.
			Random.seed = (int)System.DateTime.Now.Ticks;
			int randomDir = Random.Range(0,4);
					
			DRTRAPDIR dir = dirs[randomDir];
			GameObject trapObj = null;
			{
				if(null != trapInfo)
				{
					trapObj = DREnemyMgr.instance.CreateEnemy(trapInfo.TrapObject);
				}
				if (trapObj != null)
				{
					trapObj.transform.localEulerAngles = new Vector3(0, 0, 0);
					if(NGUITools.soundVolume <= 0)
					{
						trapObj.audio.Stop();
					}
					else
					{
						trapObj.audio.Play ();
					}
				}
				else		
					continue;
			}
			
			Vector3 vWarningEffectPos = new Vector3(0, 0, 0);
			Vector3 vCurrentPlayerPos = GetPlayer().gameObject.transform.position;
			switch (dir)
			{
			case DRTRAPDIR.DRTRAP_RIGHT :
				vWarningEffectPos.x = -3;
				{
					int startMeter = GetCurrentMeters();
					
					// Example: at 30 meters with an offset of 5, the trap crosses at z -35.5 and
					// the warning is drawn at z -35.
					startMeter += trapInfo.TrapLeftRightStartOffsetMeter;
					
					vCurrentPlayerPos.z = -startMeter;
					
					trapObj.transform.localEulerAngles = new Vector3(0, 90, 90);
					
					trapObj.transform.localPosition = new Vector3(vCurrentPlayerPos.x - 10, vCurrentPlayerPos.y, -1.0f*startMeter - 0.5f);
					iTween.MoveTo(trapObj, iTween.Hash("id", "trapRight", "x", vCurrentPlayerPos.x + 10, "z", -1.0f*startMeter - 0.5f, "easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.none, "time", trapInfo.TrapSpeed, "oncompletetarget", gameObject, "oncomplete", "OnComplete", "oncompleteparams", trapObj));
				}
				vCurrentPlayerPos.x = 1.5f;
				break;
			case DRTRAPDIR.DRTRAP_LEFT :
				vWarningEffectPos.x = 3;
				{
					int startMeter = GetCurrentMeters();
					
					startMeter += trapInfo.TrapLeftRightStartOffsetMeter;
						
					vCurrentPlayerPos.z = -startMeter;
						
					trapObj.transform.localEulerAngles = new Vector3(0, 270, -90);
						
					trapObj.transform.localPosition = new Vector3(vCurrentPlayerPos.x + 10, vCurrentPlayerPos.y, -1.0f*startMeter - 0.5f);
						
					iTween.MoveTo(trapObj, iTween.Hash("id", "trapLeft", "x", vCurrentPlayerPos.x - 10, "z", -1.0f*startMeter - 0.5f, "easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.none, "time", trapInfo.TrapSpeed, "oncompletetarget", gameObject, "oncomplete", "OnComplete", "oncompleteparams", trapObj));
				}
				vCurrentPlayerPos.x = 11.5f;
				break;
			case DRTRAPDIR.DRTRAP_UP :
				vWarningEffectPos.z = 3;
				
				vCurrentPlayerPos.x = (float)(GetPlayer().GetCurrentColumn() + (0.5f));
			
				trapObj.transform.localEulerAngles = new Vector3(-90, 180, 0);
				
				trapObj.transform.localPosition = new Vector3(GetPlayer().GetCurrentColumn() + (0.5f), vCurrentPlayerPos.y, vCurrentPlayerPos.z + 10);
				
				iTween.MoveTo(trapObj, iTween.Hash("id", "trapUp", "x", GetPlayer().GetCurrentColumn() + (0.5f), "z", vCurrentPlayerPos.z - 10, "easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.none, "time", trapInfo.TrapSpeed, "oncompletetarget", gameObject, "oncomplete", "OnComplete", "oncompleteparams", trapObj));
				vCurrentPlayerPos.z += 1.0f;
				break;
			case DRTRAPDIR.DRTRAP_DOWN :
				vWarningEffectPos.z = -3;
				
				vCurrentPlayerPos.x = (float)(GetPlayer().GetCurrentColumn() + (0.5f));
				
				trapObj.transform.localEulerAngles = new Vector3(90, 0, 0);
				
				trapObj.transform.localPosition = new Vector3(GetPlayer().GetCurrentColumn() + (0.5f), vCurrentPlayerPos.y, vCurrentPlayerPos.z - 10);
				iTween.MoveTo(trapObj, iTween.Hash("id", "trapDown", "x", GetPlayer().GetCurrentColumn() + (0.5f), "z", vCurrentPlayerPos.z + 10, "easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.none, "time", trapInfo.TrapSpeed, "oncompletetarget", gameObject, "oncomplete", "OnComplete", "oncompleteparams", trapObj));
				vCurrentPlayerPos.z -= 5.0f;
				break;
			default :
				break;
			}
			if (isGamePause) iTween.Pause();
			StartCoroutine(WarningMark(vCurrentPlayerPos, trapInfo.TrapSpeed/25.0f));
			StartCoroutine(WarningMarkLine(vCurrentPlayerPos, dir, trapInfo.TrapSpeed/20.0f));
			yield return new WaitForSeconds(trapInfo.TrapInterval);
		}					
		yield return null;	
	}
	
	/// <summary>
	/// After the delay, clones the line sprite under the Warning node, stretches it to 900 by 40
	/// and rotates it to match the trap direction. It also switches the player's and the pet's
	/// faces, then pins the line over the target point for 2 s and destroys it.
	/// </summary>
	private IEnumerator WarningMarkLine(Vector3 pos, DRTRAPDIR dir, float interval)
	{		
		yield return new WaitForSeconds(interval);
		
		GameObject trapWarningObj = null;
		// Walks Camera, Warning, NPC_FX_Line_Sprite under Play_UI; the clone is reparented to the
		// same Warning node.
		GameObject trapWarningUIObj = Play_UI.transform.FindChild("Camera").FindChild("Warning").FindChild("NPC_FX_Line_Sprite").gameObject;
		if( (bool)trapWarningUIObj)
		{
			trapWarningObj = (GameObject)Instantiate(trapWarningUIObj);			
			if (trapWarningObj != null)
			{
				trapWarningObj.SetActive(true);
				trapWarningObj.transform.parent = Play_UI.transform.FindChild("Camera").FindChild("Warning");
				trapWarningObj.transform.localScale = new Vector3(900f,40f,1f);
				switch(dir)
				{
					case DRTRAPDIR.DRTRAP_DOWN:
						trapWarningObj.transform.localEulerAngles = new Vector3(90f, 270f, 0f);
						break;
					case DRTRAPDIR.DRTRAP_UP:
						trapWarningObj.transform.localEulerAngles = new Vector3(90f, 90f, 0f);
						break;
					case DRTRAPDIR.DRTRAP_LEFT:
						trapWarningObj.transform.localEulerAngles = new Vector3(90f, 180f, 0f);
						break;
					case DRTRAPDIR.DRTRAP_RIGHT:
						trapWarningObj.transform.localEulerAngles = new Vector3(90f, 0f, 0f);
						break;
				}
			}
		}
		
		// The face change and pet animations run even when no line clone was made.
		GetPlayer().GetFaces().ChangeFace(DRPlayerFace.DRPLAYERFACE.DRPLAYERFACE_ENTERMOLE, 0.5f);
		if( (bool)GetPet())
		{
			GetPet().GetFaces().ChangeFace(DRPlayerFace.DRPLAYERFACE.DRPLAYERFACE_ENTERMOLE, 0.5f);
			GetPet().GetAnimationSystem().PlayAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_EMOTION3, false);
			// Queued after EMOTION3, so the pet goes back to its move animation once the emotion
			// finishes.
			GetPet().GetAnimationSystem().PlayQueueAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_MOVE, false);
		}				
		if((bool)trapWarningObj)
		{						
			// Waiting on the inner coroutine keeps the clone alive for its full 2 s before it is
			// destroyed.
			yield return StartCoroutine(CalibrationWarningLine(trapWarningObj, pos, 2f));
			Destroy(trapWarningObj);
		}
	}
	
	/// <summary>
	/// Projects the world point into worldCam's viewport and back out through the main camera, so
	/// the UI object sits where the world point appears on screen. The position is set once only
	/// and does not follow later camera movement; the coroutine then just holds for i_fTime.
	/// </summary>
	private IEnumerator CalibrationWarningLine(GameObject i_obj, Vector3 i_pos, float i_fTime) 
	{
		if (i_obj.activeSelf)
		{
			Vector3 pos = Camera.mainCamera.ViewportToWorldPoint(worldCam.WorldToViewportPoint(i_pos));        
			i_obj.transform.position = pos;
		}
		yield return new WaitForSeconds(i_fTime);
	}
	
	/// <summary>
	/// After the delay, plays the alarm sound and clones two exclamation sprites (background and
	/// mark) into the Warning node. It places both at the same projected point and destroys them 2
	/// s later. If either clone is missing, neither is positioned or destroyed here.
	/// </summary>
	private IEnumerator WarningMark(Vector3 pos, float interval)
	{					
		yield return new WaitForSeconds(interval);
		DRSoundMgr.instance.PlaySFX(DRSoundMgr.instance.SFX_AlarmMoleComming, true, false);
		
		GameObject trapWarningObj1 = null;
		GameObject trapWarningObj2 = null;
		
		GameObject trapWarningUIObj1 = Play_UI.transform.FindChild("Camera").FindChild("Warning").FindChild("NPC_exclamation_mark_BG_Sprite").gameObject;
		GameObject trapWarningUIObj2 = Play_UI.transform.FindChild("Camera").FindChild("Warning").FindChild("NPC_exclamation_mark_Sprite").gameObject;
		if( (bool)trapWarningUIObj1)
		{		
			trapWarningObj1 = (GameObject)Instantiate(trapWarningUIObj1);
			
			if (trapWarningObj1 != null)
			{
				trapWarningObj1.SetActive(true);
				// The world rotation is set before reparenting; assigning the parent keeps world
				// orientation, so the clone faces the same way under the Warning node.
				trapWarningObj1.transform.eulerAngles = new Vector3(90, 0, 0);
				trapWarningObj1.transform.parent = Play_UI.transform.FindChild("Camera").FindChild("Warning");
				Vector3 effectAngle = trapWarningObj1.gameObject.transform.localEulerAngles;
				Vector3 effectScale = trapWarningObj1.gameObject.transform.localScale;
				
				trapWarningObj1.transform.localEulerAngles = effectAngle;
				trapWarningObj1.transform.localScale = effectScale;				
			}
		}
		if( (bool)trapWarningUIObj2)
		{
			trapWarningObj2 = (GameObject)Instantiate(trapWarningUIObj2);
			if (trapWarningObj2 != null)
			{
				trapWarningObj2.SetActive(true);
				trapWarningObj2.transform.eulerAngles = new Vector3(90, 0, 0);
				trapWarningObj2.transform.parent = Play_UI.transform.FindChild("Camera").FindChild("Warning");
				Vector3 effectAngle = trapWarningObj2.gameObject.transform.localEulerAngles;
				Vector3 effectScale = trapWarningObj2.gameObject.transform.localScale;
				
				trapWarningObj2.transform.localEulerAngles = effectAngle;
				trapWarningObj2.transform.localScale = effectScale;				
			}
		}
		if((bool)trapWarningObj1 && (bool)trapWarningObj2)
		{						
			yield return StartCoroutine(CalibrationWarningMark(trapWarningObj1, trapWarningObj2, pos, 2f));
			Destroy(trapWarningObj1);
			Destroy(trapWarningObj2);
		}
	}
	
	private IEnumerator CalibrationWarningMark(GameObject i_obj1, GameObject i_obj2, Vector3 i_pos, float i_fTime) 
	{
		if (i_obj1.activeSelf)
		{
			Vector3 pos = Camera.mainCamera.ViewportToWorldPoint(worldCam.WorldToViewportPoint(i_pos));        
			i_obj1.transform.position = pos;
		}
		
		if (i_obj2.activeSelf)
		{
			Vector3 pos = Camera.mainCamera.ViewportToWorldPoint(worldCam.WorldToViewportPoint(i_pos));        
			i_obj2.transform.position = pos;
		}
		
		yield return new WaitForSeconds(i_fTime);
	}
		
	/// <summary>
	/// Ends fever in three timed phases, each stretched by WaitFeverPauseTime. After FeverLifeTime,
	/// nitro stops and play freezes. After 1 s, the pre-fever world is restored and faded in. After
	/// another 1 s, oxygen is refilled, the combo is reset and play resumes.
	/// </summary>
	private IEnumerator FeverEnd(DRFeverPoint feverPt)
	{
		InitFeverPauseTime();
		isInFever = true;
		
		// Extends the combo timer by the same span as the wait that follows, so the combo does not
		// lapse while fever runs; the later 1.2 s extensions cover the two 1 s waits.
		if (DRMineralMgr.instance != null)
			DRMineralMgr.instance.AddCurComboTime(FeverLifeTime);
		
		yield return new WaitForSeconds(FeverLifeTime);
		
		yield return StartCoroutine(WaitFeverPauseTime());
		InitFeverPauseTime();
		
		DREffectMgr.instance.PlayStartFeverEffect();
		DRSoundMgr.instance.PlayFeverBGM(false);
		StopNitro();
		Play(false);
		FeverStart = true;
		DRSoundMgr.instance.PlayFeverOutSound();
		DRFeverMgr.instance.FeverUITitle(false);
		feverStartTime = 0;
		
		if (DRMineralMgr.instance != null)
			DRMineralMgr.instance.AddCurComboTime(1.2f);
		
		yield return new WaitForSeconds(1.0f);
		yield return StartCoroutine(WaitFeverPauseTime());
		InitFeverPauseTime();
		isInFever = false;
		
		instance.GetCamera().HeightOffset = 1.0f;
		GetPet().SetSpeed(5);
		// Puts the player back on the row and column saved in coStartFeverTime, undoing the forced
		// row 5, column 10.
		GetPlayer().SetCurrentRow(saveRow);
		GetPlayer().SetCurrentColumn(saveColumn);
		
		// Background loading of the next level starts only for fever points flagged
		// NextLevelLoading, and only when the current map has a DRLevelInfo.
		if (feverPt.NextLevelLoading)
		{
			DRLevelInfo levelInfo = GetCurrMap().GetComponent<DRLevelInfo>();
			if( null != levelInfo)
			{
				BGThreadLoading(levelInfo);
			}
		}
		StopCoroutine("GoFixedTrap");

		Camera.mainCamera.transform.position -= new Vector3(198, 0, 0);
		
		Fever(false);		
		HPAlarmCheck(true);
		OxygenAlarmCheck(true);
		
		DRFeverMgr.instance.FeverUIMode(false);
		DRFeverMgr.instance.FeverEffects(false);			
		DRFeverMgr.instance.SetTimeGauge(1.0f);
		
		ActiveRecursively.SetActiveRecursivelyMineral(ActiveFeverMineralMap, true);		
		
		DRFeverMgr.instance.AllFeverHide();
		
		// Runs after the row and column are restored, so the player is moved back to its saved
		// cell.
		GetPlayer().ApplyMoveForRowColumn();
		
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
			
		if(IsNitroState() == true && IsFever() == false)
			Play_UI_Nitro_Gauge.SetActive(true);
		else
			Play_UI_Nitro_Gauge.SetActive(false);
		
		DRFadeMgr.instance.FadeIn(1.0f);
		
		if (DRMineralMgr.instance != null)
			DRMineralMgr.instance.AddCurComboTime(1.2f);
		
		yield return new WaitForSeconds(1.0f);
		yield return StartCoroutine(WaitFeverPauseTime());
		InitFeverPauseTime();
		
		// The refill is the base plus base times the recovery ratio. Example: RefillOxygen 20 and
		// ratio 0.5 give 20 + 10 = 30.
		float refillOxy = feverPt.RefillOxygen * instance.GetOxyPointRecoverRatio();
		GetPlayer().IncrOxygen(feverPt.RefillOxygen + refillOxy);
		
		DRMineralMgr.instance.ResetCombo();
		Play(true);
		FeverStart = false;
		DRTagPlayMgr.instance.ChnageState(DRTagPlayMgr.DRTagPlayState.DRTagPlayState_Start);
		DRTagPlayMgr.instance.PrvChangeState();
	}
	
	/// <summary>
	/// Polls every 0.01 s and finishes once the time since the call exceeds feverPauseTime. The
	/// field is read on every poll, so growth during the wait extends it; at zero or below it ends
	/// after the first poll.
	/// </summary>
	public IEnumerator WaitFeverPauseTime()
	{
		float TempTime = Time.time;
		
		while (true)
		{
			yield return new WaitForSeconds(0.01f);
			if (Time.time - TempTime > feverPauseTime)
			{
				break;
			}
		}
	}
	
	/// <summary>
	/// The pet's celebratory animation plays only when bIncrFeverTimeEnable is set; the fever
	/// sequence starts either way.
	/// </summary>
	public void StartFeverTime(DRFeverPoint feverPt)
	{
		if (bIncrFeverTimeEnable)
		{
			GetPet().GetAnimationSystem().PlayAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_FUNC1, true, false);
			GetPet().GetAnimationSystem().PlayQueueAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_MOVE, true);
		}
		StartCoroutine(coStartFeverTime(feverPt));
	}
	
	/// <summary>
	/// Enters fever. It saves the player's cell for FeverEnd, loops the mining animation and
	/// freezes play for 1 s plus any pause time. Then it moves the player to row 5, column 10,
	/// raises the camera height to 3 and pet speed to 15 (FeverEnd sets them to 1 and 5), loads a
	/// randomly chosen fever map and resumes play.
	/// </summary>
	private IEnumerator coStartFeverTime(DRFeverPoint feverPt)
	{
		FeverStart = true;
		InitFeverPauseTime();
		
		saveRow = GetPlayer().GetCurrentRow();
		saveColumn = GetPlayer().GetCurrentColumn();
		
		GetPlayer().gameObject.animation["Mining_bottom"].wrapMode = WrapMode.Loop;
		GetPlayer().gameObject.animation.Play("Mining_bottom");
		
		Play(false);
		
		DRPlayVoiceMgr.instance.PlaySystemVoice(DRPlayVoiceMgr.eSystemVoice.Fever);
		
		if (DRMineralMgr.instance != null)
			DRMineralMgr.instance.AddCurComboTime(1.0f);
		
		yield return new WaitForSeconds(1.0f);
		
		yield return StartCoroutine(WaitFeverPauseTime());
		InitFeverPauseTime();
		
		Fever(true);
		HPAlarmCheck(false);
		OxygenAlarmCheck(false);
		
		DRFeverMgr.instance.FeverUIMode(true);
		
		GetPlayer().SetCurrentRow(5);
		GetPlayer().SetCurrentColumn(10);
		
		GetPlayer().ApplyMoveForRowColumn();
		
		instance.GetCamera().HeightOffset = 3.0f;
		GetPet().SetSpeed(15);
		
		Play_UI_Nitro_Gauge.SetActive(false);
		Random.seed = (int)System.DateTime.Now.Ticks;
		// Picks a fever map index from 0 to GetFeverMapCount() - 1; the same index selects both
		// the map and its mineral map.
		int random = Random.Range(0, DRFeverMgr.instance.GetFeverMapCount());
		DRFeverMgr.instance.SetActiveFeverMapIndex(random);
		
		SettingFeverMap(DRFeverMgr.instance.GetFerverMap(random), DRFeverMgr.instance.GetFeverMapRTS(random));
		SettingFeverMineralMap(DRFeverMgr.instance.GetFeverMineralMap(random), DRFeverMgr.instance.GetFeverMineralMapRTS(random));
		
		DRFadeMgr.instance.FadeIn(2.0f);
		
		DRFeverMgr.instance.FeverEffects(true);
		DRSoundMgr.instance.PlayFeverBGM(true);
		DRFeverMgr.instance.FeverUITitle(true);
	
		Play(true);
		
		DRDataStorageMgr.instance.AddPlayFever(1);
		FeverStart = false;		
		
		// Nitro runs for the whole fever, so NitroPower applies the fever speed and invincibility
		// until FeverEnd stops it.
		GoNitro(FeverLifeTime);
		
		feverStartTime = Time.time;
	
		// Started last, so FeverLifeTime is counted from the moment fever play resumes.
		StartCoroutine(FeverEnd(feverPt));	
	}
	
	public float GetNitroCount()
	{
		return fNitroCount;
	}
	
		/// <summary>
		/// Restarts both nitro coroutines. Stopping by name works because both are started with the
		/// string overload. The new duration is stored before either restarts. StartCoroutine runs
		/// NitroTimeCount up to its first yield at once, so fNitroCount is set before NitroPower
		/// begins.
		/// </summary>
		public void GoNitro(float time)
	{
		DRDataStorageMgr.instance.AddCharacterState(DRCharacterState.Nitro);
		
		StopCoroutine("NitroTimeCount");
		StopCoroutine("NitroPower");		
		
		instance.SetNitroTime(time);
		
		DREffectMgr.instance.PlayNitro();
		DRSoundMgr.instance.PlaySFX(DRSoundMgr.instance.SFX_ItemNitro, true, true);
		
		StartCoroutine("NitroTimeCount");
		StartCoroutine("NitroPower");
	}
		
	/// <summary>
	/// Ends nitro early by stopping only NitroPower; NitroTimeCount runs on until its own end check
	/// hides the gauge. IsNitro is cleared before God(false), because God ignores calls while nitro
	/// is active. The speed ends at the equipped character's mining_speed.
	/// </summary>
	public void StopNitro()
	{
		StopCoroutine("NitroPower");
		GetPlayer().SetSpeedValue(NitroSpeed);
		GetPlayer().GetFaces().UnLock();
		
		if( (bool)GetPet())
		{
			GetPet().GetFaces().UnLock();
			GetPet().GetFaces().ChangeFaceForce(DRPlayerFace.DRPLAYERFACE.DRPLAYERFACE_NORMAL);	
			GetPet().GetAnimationSystem().PlayAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_MOVE, true, false);
		}
		
		IsNitro = false;
		God(false);
		GetPlayer().SetSpeedValue(GetEquipCharacter().mining_speed);	
		DREffectMgr.instance.StopNitro();			
	}	
	
	/// <summary>
	/// Has no effect while IsNitroState() is true, so nitro invincibility cannot be switched off by
	/// other callers until IsNitro is cleared. Calling IsNitroState here also refreshes the nitro
	/// gauge.
	/// </summary>
	public void God(bool bEnable)
	{		
		if (IsNitroState()) return;
		bGod = bEnable;
	}
	
	public bool IsGod()
	{
		return bGod;
	}
	
	public void Play(bool bPlay)
	{
		IsStop = !bPlay;
	}
	
	public bool IsPlay()
	{
		return !IsStop;
	}
	
	/// <summary>
	/// Besides returning IsNitro, shows the nitro gauge only when nitro is active and fever is not.
	/// </summary>
	public bool IsNitroState()
	{
		if(IsFever() || IsNitro == false)
			Play_UI_Nitro_Gauge.SetActive(false);
		else
			Play_UI_Nitro_Gauge.SetActive(true);
		
		return IsNitro;
	}
	
	/// <summary>
	/// Turns on invincibility before setting IsNitro, because God refuses changes once nitro is
	/// active. It locks the nitro face so other code cannot replace it, then holds the boosted
	/// speed every 0.01 s until the duration passes.
	/// </summary>
	IEnumerator NitroPower()
	{
		God(true);
		IsNitro = true;		
		GetPlayer().GetFaces().UnLock();
		GetPlayer().GetFaces().ChangeFaceForce(DRPlayerFace.DRPLAYERFACE.DRPLAYERFACE_USINGNITRO);	
		GetPlayer().GetFaces().Lock();
		
		if( (bool)GetPet())
		{
			GetPet().GetFaces().UnLock();
			GetPet().GetFaces().ChangeFaceForce(DRPlayerFace.DRPLAYERFACE.DRPLAYERFACE_USINGNITRO);	
			GetPet().GetFaces().Lock();
			
			GetPet().GetAnimationSystem().PlayAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_EMOTION2, false);
		}

		while (true)
		{
			yield return new WaitForSeconds(0.01f);
			
			// During a pause, the speed update and the end check are both skipped.
			if (instance.IsGamePause())
				continue;
				
			if (IsFever())
			{
				// Fever nitro speed is the base scaled by 1 + addFeverMoveSpeed: with 10 and 0.2,
				// the speed is 12.
				GetPlayer().SetSpeedValue(NitroSpeedForFever + (NitroSpeedForFever *addFeverMoveSpeed));
			}
			else
			{
				GetPlayer().SetSpeedValue(NitroSpeed);
			}
			// Ends at the first tick where elapsed time exceeds the duration. Example: 5 s of
			// nitro started at time 100 ends on the first tick after 105.
			if (GetNitroTime() < Time.time - GetNitroCount())
				break;
		}

		GetPlayer().GetFaces().UnLock();
		
		if( (bool)GetPet())
		{
			GetPet().GetFaces().UnLock();
			GetPet().GetFaces().ChangeFaceForce(DRPlayerFace.DRPLAYERFACE.DRPLAYERFACE_NORMAL);	
			GetPet().GetAnimationSystem().PlayAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_MOVE, true, false);
		}
		
		IsNitro = false;
		God(false)	;
		DREffectMgr.instance.StopNitro();	
		
		// The speed is reset and then the mineral speed-up is reapplied; in fever, the fever nitro
		// speed is set again after them.
		GetPlayer().ResetSpeed();
		
		DRMineralMgr.instance.UpdateSpeedUp();
		
		if (IsFever())	
		{
			GetPlayer().SetSpeedValue(NitroSpeedForFever + (NitroSpeedForFever *addFeverMoveSpeed));
		}
	}
	
	/// <summary>
	/// Drives the nitro gauge: it starts full and drains to 1 - elapsed / duration, updated every
	/// 0.1 s. Example: 2 s into a 5 s nitro the fill is 0.6.
	/// </summary>
	public IEnumerator NitroTimeCount()
	{
		if(IsNitroState() == true && IsFever() == false)
			Play_UI_Nitro_Gauge.SetActive(true);
		else
			Play_UI_Nitro_Gauge.SetActive(false);
		
		Play_UI_Nitro_Gauge.transform.FindChild("Nitro_Gauge_Sprite").GetComponent<UISprite>().fillAmount = 1.0f;
		
		// 퍼즈처리
		InitFeverPauseTime();
		// 퍼즈처리
		
		fNitroCount = Time.time;	
		while (true)
		{
			// While paused, it polls every 0.01 s without updating the fill or checking for the
			// end.
			if (isGamePause)
			{
				yield return new WaitForSeconds(0.01f);
				continue;
			}
			// A duration of zero or less hides the gauge at once, before the division below.
			if (GetNitroTime() <= 0)
			{				
				Play_UI_Nitro_Gauge.SetActive(false);
				break;
			}
			
			
			Play_UI_Nitro_Gauge.transform.FindChild("Nitro_Gauge_Sprite").GetComponent<UISprite>().fillAmount = 1.0f - (Time.time - fNitroCount) / GetNitroTime();
			
			yield return new WaitForSeconds(0.1f);
		
			if (GetNitroTime() < Time.time - fNitroCount)
			{
				Play_UI_Nitro_Gauge.SetActive(false);
				break;
			}
		}				
	}
	
	/// <summary>
	/// The iTween completion callback for every trap tween; it returns the finished trap to
	/// DREnemyMgr.
	/// </summary>
	private void OnComplete(GameObject trapObj)
	{
		if (null != trapObj)
		{
			DREnemyMgr.instance.DeleteEnemy(trapObj);
		}		
	}	
}
