/*
 * Drives one drilling character over a tile grid, and holds its HP, oxygen, shield and
 * mining-speed state. Each frame, Update asks Move for the automatic direction. Move calls Mining,
 * which advances the destination position by the mining speed times the frame time. When the
 * position crosses into a new cell, Mining asks BreakStone whether that cell can be entered, and
 * on a refusal it rolls the position back. Grid row grows as world z goes more negative, and
 * column follows world x; during fever, x is offset by 200 and tile systems hold 350 rows instead
 * of 250. Damage and oxygen drain pass through one-shot buffers before touching the real values,
 * and trigger colliders route traps, enemies, fever points and oxygen points to the game managers.
 */
using UnityEngine;
using Rotorz.Tile;
using System.Collections;
using System.Collections.Generic;

public class DRPlayer : MonoBehaviour
{
	//////////////////////////////////////////////////////////////////
	///   MEMBER VARIABLES
	//////////////////////////////////////////////////////////////////	
	private int HP = 100;
	/// <summary>
	/// Raising the cap through SetMaxHP also recomputes the alarm threshold, but IncrMaxHP changes
	/// only this field.
	/// </summary>
	private int MaxHP = 100;
	/// <summary>
	/// HP threshold for the low-HP alarm, kept at one fifth of MaxHP by SetMaxHP; with 100 this is
	/// 20.
	/// </summary>
	private int AlarmHP = 100 / 5;

	private float Oxygen = 100;
	private float MaxOxygen = 100;
	/// <summary>
	/// 100 / 5 is integer division before conversion to float, giving exactly 20.
	/// </summary>
	private float AlarmOxygen = 100 / 5;

	/// <summary>
	/// Passed to DRStone.SetDamage each time BreakStone hits a stone.
	/// </summary>
	private int DrillPower = 400;
	public float MoveDamping = 3;
	
	private Transform myTransform;
	/// <summary>
	/// Position captured in Start and again at the end of FirstStart; vDestPos restarts from it.
	/// </summary>
	private Vector3 originPos;

	/// <summary>
	/// One-shot buffer that absorbs damage in DecrHP before HP is touched; IncrOneshotHP replaces
	/// it rather than adding to it.
	/// </summary>
	private int TempIncrHP = 0;
	/// <summary>
	/// One-shot buffer that absorbs oxygen drain in DecrOxygen before Oxygen is touched.
	/// </summary>
	private float TempIncrOxygen = 0.0f;

	private GameObject currentBreakTile;
	/// <summary>
	/// Current grid cell; Mining derives it from vDestPos as row = (int)(-z) and column = (int)x.
	/// </summary>
	private int currentRow = 9;
	private int currentColumn = 6;
	/// <summary>
	/// Cell held before the latest Mining step; a blocked move restores it, and death in DecrHP
	/// resets the current cell to it.
	/// </summary>
	private int originRow = 9;
	private int originColumn = 6;
	/// <summary>
	/// Cell the pet is sent toward, which is the cell the player just left.
	/// </summary>
	private int petRow =  8;
	private int petColumn =  6;
	/// <summary>
	/// While true outside fever, Update snaps vDestPos to the centre of its cell each frame.
	/// </summary>
	bool bMoveRelease = true;

	public enum DRMoveDir
	{
		DRMOVE_UNKNOWN,
		DRMOVE_DOWN,
		DRMOVE_LEFT,
		DRMOVE_RIGHT,
		DRMOVE_DOWNLEFT,
		DRMOVE_DOWNRIGHT
	};
	
	/// <summary>
	/// Direction actually being mined; Move compares it with the requested direction to detect a
	/// turn.
	/// </summary>
	private DRMoveDir currentMoveDir;
	/// <summary>
	/// Direction that Update feeds to Move each frame, set by SetAutoMoveDir and the lock helpers.
	/// </summary>
	private DRMoveDir currentMoveDirAuto = DRMoveDir.DRMOVE_DOWN;

	private DRAnimationEvent animEvent;
	/// <summary>
	/// Target position that Update copies into the transform every frame, so moving the transform
	/// without updating this gets overwritten.
	/// </summary>
	private Vector3 vDestPos;

	/// <summary>
	/// Gate that lets Move call Mining outside fever; MoveDirty and skipWaitMove set it.
	/// </summary>
	private bool bMoveChangeable = false;
	private int nShieldCount = 0;

	private DRPlayerFace faces;

	/* Bone */
	public Transform pelvisNode;
	/// <summary>
	/// Bone transforms of the rig; Mining rotates Bip001Node to face the mining direction.
	/// </summary>
	public Transform headNode;
	public Transform Bip001Node;
	/// <summary>
	/// Render and face roots toggled together by ShowRender.
	/// </summary>
	public Transform renderNode;
	public Transform faceNode;

	private DRSpeedUpData currentSpeedUp = null;
	/// <summary>
	/// Base mining speed in world units per second before the manager's speed bonus; ResetSpeed
	/// restores it from the equipped character.
	/// </summary>
	private float MiningSpeed = 0.2f;

	//돌 데이터 테이블
	Dictionary<int,DRTileData> StoneTableData;

	/* Start Cutscenes */
	bool bFirstMove = false;
	//카메라 연출 끝날때까지 플레이어의 움직임을 제한해준다
	bool bLockMove = false;

	/* Awake or Start */
	void Awake()
	{
		// Cached here so SetTransform can later redirect movement to another transform.
		myTransform = gameObject.transform;
		animEvent = gameObject.GetComponent<DRAnimationEvent>();
		faces = GetComponent<DRPlayerFace>();
	}
	
	// Use this for initialization
	void Start ()
	{
		// Start runs after Awake, so myTransform is already cached; the destination begins at the
		// spawn point so Update does not move the player on the first frame.
		originPos = myTransform.position;
		vDestPos = originPos;
		// Stone rows keyed by DRStone.Index; BreakStone reads trap, fever, damage and score values
		// from it.
		StoneTableData = (Dictionary<int,DRTileData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.StoneAreaTable);

		if(DRGameMgr.instance.GetPet())
		{
			DRGameMgr.instance.GetPet().GetAnimationSystem().PlayAnimation(
				DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_IDLE);
		}
	}

	public DRAnimationEvent GetAnimEvent()
	{
		return animEvent;
	}
	
	/* Start Cutscenes */
	public IEnumerator FirstStart()
	{
		// Must be run with StartCoroutine; while bFirstMove is set, Update only eases the player
		// toward z = -9.5 and zooms the camera, skipping all input and mining.
		bFirstMove = true;
		gameObject.animation["Move_bottom"].wrapMode = WrapMode.Loop;
		gameObject.animation.Play("Move_bottom");

		yield return new WaitForSeconds(3.0f);

		bFirstMove = false;
		gameObject.animation["Move_bottom"].wrapMode = WrapMode.Default;
		// After three seconds the position is snapped to the exact z the lerp was approaching, and
		// origin and destination are reset so Update keeps the player there.
		myTransform.position = new Vector3(myTransform.position.x, myTransform.position.y, -9.5f);
		originPos = myTransform.position;
		vDestPos = originPos;

		//	니트로로 시작하는가
		float	startNitroTime = 0.0f;

		// The out parameter supplies the nitro duration only when a nitro-start item is equipped.
		if (DRGameMgr.instance.IsEquipNitroStart(out startNitroTime) == true)
		{
			DRGameMgr.instance.GoNitro(startNitroTime);
		}
	}

	public void ShowRender(bool bEnable)
	{
		if(renderNode)
			renderNode.gameObject.SetActive(bEnable);
		if(faceNode)
			faceNode.gameObject.SetActive(bEnable);
	}

	/* Set */
	public void SetTransform(Transform transform)
	{
		myTransform = transform;
	}
	
	/* Get */
	public Transform GetTransform()
	{
		return myTransform;
	}

	public bool IsMoveChangeable()
	{
		return bMoveChangeable;
	}

	public DRMoveDir GetCurrentMoveDir()
	{
		return  currentMoveDir;
	}

	public void SetSpeedValue(float miningspeed)
	{
		MiningSpeed = miningspeed;
	}

	public float GetSpeedValue()
	{
		return MiningSpeed;
	}

	public DRPlayerFace GetFaces()
	{
		return faces;
	}

	public void SetDrillPower(int i_power)
	{
		DrillPower = i_power;
	}

	public int GetDrillPower()
	{
		return DrillPower;
	}

	public void SetHP(int hp)
	{
		HP = hp;
	}

	public void SetMaxHP(int hp)
	{
		MaxHP = hp;
		// Integer division: a MaxHP of 123 gives an alarm level of 24.
		AlarmHP = MaxHP / 5;
	}

	public int GetAlarmHP()
	{
		return AlarmHP;
	}
	
	public void SetOxygen(float oxygen)
	{
		Oxygen = oxygen;
	}

	public void SetMaxOxygen(float oxygen)
	{
		MaxOxygen = oxygen;
		// Float division, so a max of 123 gives 24.6.
		AlarmOxygen = MaxOxygen / 5;
	}

	public float GetAlarmOxygen()
	{
		return AlarmOxygen;
	}

	public int GetHP()
	{
		return HP;
	}

	public int GetMaxHP()
	{
		return MaxHP;
	}

	public int GetIncrHP()
	{
		return TempIncrHP;
	}

	public float GetIncrOxygen()
	{
		return TempIncrOxygen;
	}
	
	public void IncrHP(int hp)
	{
		// The restore state and recovery effect are recorded even when hp is 0; only a nonzero hp
		// changes HP.
		DRDataStorageMgr.instance.AddCharacterState(DRGameMgr.DRCharacterState.RestoreHP);
		DREffectMgr.instance.PlayRecoveryHP();
		
		if(hp != 0)
		{
			HP += hp;
			// Caps at MaxHP: with HP 90, MaxHP 100 and hp 30, HP becomes 100.
			if(MaxHP < HP)
			{
				HP = MaxHP;
			}
		}

		Debug.Log("DRGameMgr.instance.HPAlarmCheck()==001");
		DRGameMgr.instance.HPAlarmCheck(true);
	}

	public void IncrOneshotHP(int hp)
	{
		// Sets the damage buffer that DecrHP drains before real HP.
		TempIncrHP = hp;
	}

	public void IncrMaxHP(int hp)
	{
		MaxHP += hp;
	}

	public void DecrHP(int hp, bool bForce = false)
	{
		// Negative damage is treated as zero, so this method never heals.
		if(hp < 0)
			hp = 0;

		if(DRGameMgr.instance.IsCharTransformationState())
			return;

		//  중간 디버그 기능
		if (DRGameMgr.instance.IsDebugGod() == true)
			return;

		// Outside forced damage, one shield blocks one whole hit regardless of its size, and
		// nothing else happens.
		if(bForce == false && GetShieldCount() > 0 && hp != 0)
		{
			DecrShieldCount();
			return;
		}		
		else if(bForce == true || (DRGameMgr.instance.IsGod() == false && TempIncrHP > 0 && hp != 0))
		{
			// The buffer absorbs damage first; with TempIncrHP 15 and hp 20, the buffer reaches
			// -5, so 5 goes on to HP and the buffer is cleared. When forced with an empty buffer,
			// the subtraction and negation give back the original hp.
			TempIncrHP -= hp;
			if(TempIncrHP > 0)
			{
				return;
			}
			else
			{
				hp = -1 * TempIncrHP;
				TempIncrHP = 0;
			}
		}

		// Forced damage bypasses god mode and the HP > 0 check.
		if(bForce == true || (DRGameMgr.instance.IsGod() == false && hp != 0 && HP > 0))
		{
			HP -= hp;

			if(DRGameMgr.instance.IsEnableVibration())
			{
				Handheld.Vibrate();
			}

			// Death clears both buffers, clamps HP to 0 and puts the cell back to the one held
			// before the last step, then hands control to the manager's Dead.
			if(HP <= 0) //  죽자!!
			{
				TempIncrHP = 0;
				TempIncrOxygen = 0.0f;

				HP = 0;

				currentRow = originRow;
				currentColumn = originColumn;

				DRGameMgr.instance.Dead();
								
			}
			else	//  아직 죽지 않았다
			{
				DRGameMgr.instance.HPAlarmCheck(true);

				// Forced damage keeps the current speed-up; ordinary hits drop back to base mining
				// speed.
				if(bForce == false)
				{
					ResetSpeed();
				}

				DRSoundMgr.instance.PlayDeclHP();
				faces.ChangeFace(DRPlayerFace.DRPLAYERFACE.DRPLAYERFACE_DAMAGE, 0.5f);

				
				if(DRGameMgr.instance.GetPet())
				{
 					DRGameMgr.instance.GetPet().GetFaces().ChangeFace(DRPlayerFace.DRPLAYERFACE.DRPLAYERFACE_DAMAGE, 0.5f);
					DRGameMgr.instance.GetPet().GetAnimationSystem().PlayAnimation(
						DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_EMOTION3, false);

					DRGameMgr.instance.GetPet().GetAnimationSystem().PlayQueueAnimation(
						DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_MOVE, false);
				}

			}
		}
	}
	
	public float GetOxygen()
	{
		return Oxygen;
	}
	
	public float GetMaxOxygen()
	{
		return MaxOxygen;
	}
	
	public void DecrOxygen(float oxygen, bool i_isTutorial = false)
	{
		//  중간 디버그 기능
		if (DRGameMgr.instance.IsDebugGod() == true)
			return;

		// In the tutorial scene, oxygen drains only when the caller passes the tutorial flag and
		// at least 30% is left.
		if (Application.loadedLevelName == "tutorial")
		{
			if (i_isTutorial == false || (Oxygen / MaxOxygen) < 0.3f)
			{
				return;
			}
		}
		
		// The manager's ratio scales the drain down: 10 with a ratio of 0.25 removes 7.5.
		float realDec = oxygen - oxygen * DRGameMgr.instance.GetDecrOxygenRatio();
		
		// Same buffer rule as HP: the one-shot oxygen absorbs the drain and any excess carries
		// over into Oxygen.
		if(TempIncrOxygen > 0)
		{
			TempIncrOxygen  -= realDec;
			if(TempIncrOxygen > 0)
			{
				return;
			}
			else
			{
				realDec = -1 * TempIncrOxygen;
				TempIncrOxygen = 0.0f;
			}
		}
		
		Oxygen -= realDec;

		if(Oxygen <= 0)
		{
			Oxygen = 0;
		}
		
		DRGameMgr.instance.OxygenAlarmCheck(true);
	}
	
	public void IncrMaxOxygen(float maxOxy)
	{
		MaxOxygen += maxOxy;
	}
	
	public void IncrOneshotOxygen(float oxygen)
	{
		TempIncrOxygen = oxygen;
	}
	
	public void IncrOxygen(float oxygen)
	{
		// Oxygen cannot be restored during the transformation state; the cap at MaxOxygen is
		// applied after adding.
		if(DRGameMgr.instance.IsCharTransformationState())
			return;

		DRDataStorageMgr.instance.AddCharacterState(DRGameMgr.DRCharacterState.RestoreOxygen);
		DREffectMgr.instance.PlayRecoveryOxygen();
		
		Oxygen += oxygen;
		if(Oxygen >= MaxOxygen)
		{
			Oxygen = MaxOxygen;
		}
		
		Debug.Log("DRGameMgr.instance.OxygenAlarmCheck()==002");
		DRGameMgr.instance.OxygenAlarmCheck(true);
	}
	
	public void SetAutoMoveDir(DRMoveDir dir)
	{
		// In fever, sideways input becomes a diagonal dive, and down stays down. Any other value
		// leaves the automatic direction as it was.
		if( DRGameMgr.instance.IsFever() == true )
		{
			switch (dir)
			{
			case DRMoveDir.DRMOVE_DOWN:
				currentMoveDirAuto = DRMoveDir.DRMOVE_DOWN;
				break;
			case DRMoveDir.DRMOVE_LEFT:
				currentMoveDirAuto = DRMoveDir.DRMOVE_DOWNLEFT;
				break;
			case DRMoveDir.DRMOVE_RIGHT:
				currentMoveDirAuto = DRMoveDir.DRMOVE_DOWNRIGHT;
				break;
			}
			
			return;
		}
		
		currentMoveDirAuto = dir;
	}
	
	/* Update */
	void Update()
	{
		// Once HP is 0, neither movement nor position sync runs.
		if(HP <= 0)
			return;

		// Begin Scene Check //
		if(bFirstMove)
		{
			myTransform.position = Vector3.Lerp(myTransform.position, 
			                                    new Vector3(myTransform.position.x,myTransform.position.y, -9.5f),
			                                    Time.deltaTime * 0.9f);

			Camera.mainCamera.orthographicSize = Mathf.Lerp(Camera.mainCamera.orthographicSize, 4.0f, Time.deltaTime*0.5f);

			return;
		}
		// End Scene Check //

		if(DRGameMgr.instance.IsPlay() == true)
		{
			// Tutorial Zone //
			if (Application.loadedLevelName == "tutorial")
			{
				// The tutorial manager can freeze movement entirely; while it blocks downward
				// movement, a downward request pauses all iTween animations instead of mining.
				if (DRTutorialMgr.instance.GetPossibleMove() == false)
				{
					return;
				}

				if (DRTutorialMgr.instance.IsMoveDown() == true)
				{
					Move(currentMoveDirAuto);
				}
				else
				{
					if (currentMoveDirAuto == DRMoveDir.DRMOVE_DOWN)
					{
						iTween.Pause();
						return;
					}
					else
					{
						iTween.Resume();
						// Movement is sent to the player the game manager returns, not necessarily
						// this component.
						DRGameMgr.instance.GetPlayer().Move(currentMoveDirAuto);
					}
	
				}
			}
			else
			{
				//	드릴캐릭터 조작
				DRGameMgr.instance.GetPlayer().Move(currentMoveDirAuto);
			}
		}


		Vector3 newPosition = myTransform.position;		
		
		// The int cast truncates toward zero, so x 3.8 becomes 3.5 and z -7.3 becomes -7.5, the
		// centre of cell row 7, column 3. It runs while a turn is pending, so the player starts
		// the new direction from a cell centre.
		if(bMoveRelease == true && DRGameMgr.instance.IsFever() == false)
		{
			int temp;
			temp = (int)vDestPos.x;
			vDestPos.x = temp + 0.5f;
		
			temp = (int)vDestPos.z;
			vDestPos.z = temp - 0.5f;
		}

		// The transform always ends the frame exactly at vDestPos.
		newPosition = vDestPos;
		
		myTransform.position = newPosition;
	}
	
	/// <summary>
	/// Picks the mining or plain-move animation by looking at the target cell, and returns the
	/// distance to advance this frame.
	/// </summary>
	private float PlayMining_NonMiningAnimation(string miningAnimName, string nonminingAnimName, int maprow, int mapcolumn)
	{	
		TileData breakTile = null;
		
		if(maprow < 0)
			maprow = 0;

		// Global rows are split across stacked tile systems: row 612 maps to system 2, local row
		// 112. The column is clamped to 0..13 here but to 0..21 in fever.
		int TileSystemIndex = maprow / 250;
		int rightMapRow = maprow % 250;
		int rightMapColumn = mapcolumn;
		rightMapColumn = Mathf.Clamp(rightMapColumn, 0, 13);

		if(DRGameMgr.instance.IsFever() == true )
		{
			TileSystemIndex = maprow / 350;
			rightMapRow = maprow % 350;
			rightMapColumn = mapcolumn;
			rightMapColumn = Mathf.Clamp(rightMapColumn, 0, 21);
		}

		TileSystem destTileSystem =  DRGameMgr.instance.GetRTS(TileSystemIndex);
		
		float fRet = 0.0f;
	
		if(DRGameMgr.instance.IsFever() == true)
		{
			// In fever, the mining animation plays whether or not a stone is ahead.
			nonminingAnimName = miningAnimName;	
		}
		breakTile = destTileSystem.GetTile(rightMapRow, rightMapColumn);
		// An empty, inactive or user-flag-0 cell counts as open ground; the cough animation is
		// never interrupted by either branch.
		if(breakTile == null || !breakTile.gameObject.activeSelf || breakTile.GetUserFlag(0) == true)
		{
			if(!animation.IsPlaying("caugh"))
			{
				animation.CrossFade(nonminingAnimName, 0.1f);
			}

			if(!DRSoundMgr.instance.GetNonMiningSoundObj().audio.isPlaying)
			{
				DRSoundMgr.instance.PlayNonMiningSound();
			}
		}
		else
		{
			if(!animation.IsPlaying("caugh"))
			{
				animation.CrossFade(miningAnimName, 0.1f);
			}
		}

		// The bonus is a fraction of the base speed: 0.2 with a 0.5 bonus gives 0.3 units per
		// second, scaled by the frame time.
		float incrValue = MiningSpeed * (DRGameMgr.instance.GetIncrMiningSpeed());
		fRet = (MiningSpeed + incrValue) * Time.deltaTime;
		
		return fRet;
	}

	public void CopyValue(DRPlayer destPlayer)
	{
		if (destPlayer == null)
			return;

		// Position is copied, but ApplyMoveForRowColumn then re-centres the target on the copied
		// cell; the cell must be set before that call.
		destPlayer.transform.position = myTransform.position;
		destPlayer.transform.eulerAngles = myTransform.eulerAngles;
		destPlayer.transform.localScale = myTransform.localScale;
		destPlayer.SetCurrentColumn(GetCurrentColumn());
		destPlayer.SetCurrentRow(GetCurrentRow());
		destPlayer.ApplyMoveForRowColumn();
		destPlayer.SetSpeedValue(GetSpeedValue());
		destPlayer.SetDrillPower(GetDrillPower());
	}

	public void CopyValueToFriend(DRPlayer destPlayer)
	{
		if (destPlayer == null)
			return;

		destPlayer.transform.position = myTransform.position;
		destPlayer.transform.eulerAngles = myTransform.eulerAngles;
		destPlayer.transform.localScale = myTransform.localScale;
		destPlayer.SetCurrentColumn(GetCurrentColumn());
		destPlayer.SetCurrentRow(GetCurrentRow());
		destPlayer.ApplyMoveForRowColumn();
	}
	
	/// <summary>
	/// Advances vDestPos in the given direction and commits a new cell only if BreakStone allows
	/// it; otherwise it restores the previous cell and backs off. Diagonal vectors use 0.707 for
	/// the x part, scaled by the fever manager's multiplier.
	/// </summary>
	private void Mining(DRMoveDir dir)
	{
		Vector3 moveVec = new Vector3(0, 0, 0);
		bool bActiveTile = false;
		bool bCanGoNextPlace = false;
		
		float ret = 0;
		switch (dir)
		{
		case DRMoveDir.DRMOVE_DOWN:
			moveVec.Set(0, 0, -1);
			ret = PlayMining_NonMiningAnimation("Mining_bottom", 
				"Move_bottom",
				currentRow+1, 
				currentColumn);
			
			Bip001Node.localEulerAngles = new Vector3(270, 0, 0);
			break;
		case DRMoveDir.DRMOVE_RIGHT:
			moveVec.Set(1, 0, 0);
			
			ret = PlayMining_NonMiningAnimation("Mining_left", 
				"Move_left",
				currentRow, 
				currentColumn+1);

			Bip001Node.localEulerAngles = new Vector3(0, 90, 0);
			break;
		case DRMoveDir.DRMOVE_LEFT:
			moveVec.Set(-1, 0, 0);
			
			ret = PlayMining_NonMiningAnimation("Mining_right", 
				"Move_right",
				currentRow, 
				currentColumn-1);
			Bip001Node.localEulerAngles = new Vector3(0, -90, 0);
			break;
		case DRMoveDir.DRMOVE_DOWNLEFT:
			moveVec.Set(-0.707f, 0, -1);
			moveVec.x *= DRFeverMgr.instance.LeftRightMoveMultiply;

			ret = PlayMining_NonMiningAnimation("Mining_bottom", 
				"Move_bottom",
				currentRow+1,
				currentColumn-1);
			
			Bip001Node.localEulerAngles = new Vector3(270, 0, 0);
			break;
		case DRMoveDir.DRMOVE_DOWNRIGHT:
			moveVec.Set(0.707f, 0, -1);
			moveVec.x *= DRFeverMgr.instance.LeftRightMoveMultiply;

			ret = PlayMining_NonMiningAnimation("Mining_bottom", 
				"Move_bottom",
				currentRow+1,
				currentColumn+1);
			
			Bip001Node.localEulerAngles = new Vector3(270, 0, 0);
			break;
		}
		
		// Remembered so a blocked move can be undone and the pet can follow into the vacated cell.
		originRow = currentRow;
		originColumn = currentColumn;

		Vector3 vOriginDestPos = vDestPos;

		// ret is the per-frame step from the animation helper, so the position creeps toward the
		// next cell over several frames.
		vDestPos += (moveVec * ret);

		int tRow;
		int tColumn;

		// Crossing a cell border changes the cell: z -9.99 is still row 9, z -10.0 is row 10. In
		// fever, the 200-unit x offset is removed first.
		tColumn = (int)vDestPos.x;
		tRow = (int)(-vDestPos.z);

		if( DRGameMgr.instance.IsFever() == true )
		{
			tColumn = (int)(vDestPos.x - 200);
		}

		bool bChanged = false;

		if(tRow != currentRow)
		{
			currentRow = tRow;
			bChanged = true;
		}

		if(tColumn != currentColumn)
		{
			currentColumn = tColumn;
			bChanged = true;
		}

		// Tiles are tested only when the cell actually changes, not every frame.
		if(bChanged == true)
		{
			bCanGoNextPlace = BreakStone(currentRow, currentColumn, out bActiveTile);

			// Entry is allowed when the stone was destroyed by this hit or BreakStone reported the
			// cell passable; the mineral manager is then told about the new cell.
			if(bActiveTile || bCanGoNextPlace)
			{
				DRMineralMgr.instance.ActiveMineral(currentRow,currentColumn, false, false, false, false, false);
				petRow = originRow;
				petColumn = originColumn;
			}
			else
			{
				// Blocked: the cell and position return to their pre-step values and the player is
				// pushed back 0.4 along the move vector.
				currentRow = originRow;
				currentColumn = originColumn;
				vDestPos = vOriginDestPos;
				
				if( DRGameMgr.instance.IsFever() == false )
				{
					vDestPos -= (moveVec * 0.4f);
				}
				else
				{
					// In fever, only the sideways part is pushed back by 0.25, and a blocked
					// diagonal is retried at once as a pure left or right move.
					moveVec.z = 0;
					vDestPos -= (moveVec * 0.25f);

					if( dir == DRMoveDir.DRMOVE_DOWNLEFT )
					{
						Mining(DRMoveDir.DRMOVE_LEFT);
						return;
					}
					else if( dir == DRMoveDir.DRMOVE_DOWNRIGHT )
					{
						Mining(DRMoveDir.DRMOVE_RIGHT);
						return;
					}
				}
			}

			// The pet target is the centre of the vacated cell, shifted by 200 in fever to match
			// the fever grid.
			Vector3 PetDestPos = new Vector3(petColumn+0.5f,vOriginDestPos.y,-petRow);

			if( DRGameMgr.instance.IsFever() == true )
			{
				PetDestPos.x += 200;
			}

			if(DRGameMgr.instance.GetPet())
			{
				DRGameMgr.instance.GetPet().SetTargetPos(PetDestPos);
			}
		}
		
		// The depth meter follows the row only outside fever.
		if( DRGameMgr.instance.IsFever() == false )
		{
			DRGameMgr.instance.Setmeters(currentRow);
		}
	}
	
	/// <summary>
	/// Returns true when the cell can be entered without a destroyed stone, and reports through
	/// bDestoryStone when this hit broke the stone. A false return with bDestoryStone false blocks
	/// the move.
	/// </summary>
	private bool BreakStone(int maprow, int mapcolumn, out bool bDestoryStone)
	{
		bDestoryStone = false;
		// Same row split as the animation helper, but the column is not clamped here.
		int TileSystemIndex = maprow / 250;
		int rightMapRow = maprow % 250;
		int rightMapColumn = mapcolumn;

		if( DRGameMgr.instance.IsFever() == true )
		{
			TileSystemIndex = maprow / 350;
			rightMapRow = maprow % 350;	
		}

		TileSystem destTileSystem =  DRGameMgr.instance.GetRTS(TileSystemIndex);
		TileData tile = destTileSystem.GetTile(rightMapRow, rightMapColumn);
		
		// if there is no tile. return false.
		if(tile == null && !DRGameMgr.instance.IsFever())
		{
			// Outside fever, a missing tile blocks; in fever, a missing tile falls through to the
			// open-ground branch and returns true.
			return false;
		}

		// if tile is mineral. return other position
		if(tile != null && tile.GetUserFlag(0) == true)
		{
			// A tile with user flag 0 set is always passable and is not damaged.
			return true;
		}
		
		// The stone component is read from the tile's first child; an active tile with no such
		// component ends with false and blocks.
		if(tile != null && tile.gameObject.activeSelf) //is there any stone
		{		
			DRStone destStone = (DRStone)tile.gameObject.transform.GetChild(0).GetComponent<DRStone>();
			
			if(null != destStone)
			{
				//if trap
				if(StoneTableData[destStone.Index].Type == DRTileData.DRTILE_TYPE.DRTILE_TRAP || 
					StoneTableData[destStone.Index].Type == DRTileData.DRTILE_TYPE.DRTILE_BARRICADE)
				{
					// Traps and barricades always block. In transformation state they deal no
					// damage.
					if(DRGameMgr.instance.IsCharTransformationState())
						return false;

					// value1 is the trap damage, reduced by the manager ratio only when unshielded
					// and not in god mode: 30 with a ratio of 0.2 becomes 24.
					float damagevalue = StoneTableData[destStone.Index].value1;
					
					if(damagevalue > 0 && DRGameMgr.instance.IsGod() == false && GetShieldCount() <= 0)
					{
						damagevalue -= (DRGameMgr.instance.GetDamageReduceRatio() * (float)(damagevalue));

						DRDamageEffect.instance.OnDamageEffect();
						DRPlayVoiceMgr.instance.PlayVoice(DRGameMgr.instance.characterTableData[DRGameMgr.instance.GetCurrentPlayCharacterIndex()].Audio_link, DRPlayVoiceMgr.eStatusVoice.AnotherDamage, false) ;
						DRPlayVoiceMgr.instance.PlayVoice(DRGameMgr.instance.petTableData[DRGameMgr.instance.GetEquipPet().index].Audio_link, DRPlayVoiceMgr.eStatusVoice.AnotherDamage, true) ;
					}
					else
					{
						DRSoundMgr.instance.PlayFailMiningSound();
					}
					
					// The hit goes through DecrHP, which may spend a shield instead.
					DecrHP((int)damagevalue);
					
					// Any positive damage grants the manager's brief invulnerability.
					if(damagevalue > 0)
					{
						DRGameMgr.instance.InstanceGod();
					}

					return false;
				}
				
				//if fever
				if(StoneTableData[destStone.Index].Type == DRTileData.DRTILE_TYPE.DRTILE_FEVER)
				{
					// A fever tile clears a vertical strip of tiles through the erase manager and
					// lets the player through.
					DRTileEraseMgr.instance.VerticalEraseTile(destTileSystem, rightMapRow, rightMapColumn, StoneTableData);
					return true;
				}

				// In transformation state, stones are passed through without being damaged.
				if(DRGameMgr.instance.IsCharTransformationState())
				{
					return true;
				}

				int nPrevHP = 0;
				//if stone

				nPrevHP = destStone.SetDamage(TileSystemIndex, DrillPower, rightMapRow, rightMapColumn);

				// Destruction is decided by the stone after SetDamage applies DrillPower.
				bDestoryStone = destStone.IsDestroy();
				
				if(bDestoryStone)
				{
					DRGameMgr.instance.stoneHPBar2Obj.gameObject.SetActive(false);
					DRGameMgr.instance.stoneHPBarObj.gameObject.SetActive(false);
					faces.ChangeFace(DRPlayerFace.DRPLAYERFACE.DRPLAYERFACE_NORMAL, 0.1f);

					if(DRGameMgr.instance.GetPet())
					{
						DRGameMgr.instance.GetPet().GetFaces().ChangeFace(DRPlayerFace.DRPLAYERFACE.DRPLAYERFACE_NORMAL, 0.1f);
					}

					// Effect position uses the local column plus 0.5 and the global row.
					Vector3 effectPos = new Vector3(rightMapColumn + 0.5f, 5, -maprow);
					
					if(DRGameMgr.instance.IsFever() == false)
					{
						DREffectMgr.instance.PlayDestroyStone(effectPos);
					}
					else
					{
						DREffectMgr.instance.PlayFeverTime(effectPos);
					}

					// Score and collected stones are recorded only outside the tutorial.
					if (Application.loadedLevelName != "tutorial")
					{
						DRDataStorageMgr.instance.AddScore(StoneTableData[destStone.Index].get_score);
						DRDataStorageMgr.instance.AddStone(destStone.Index);
					}
				}	
				else
				{
					// Hits left is the rounded-up quotient of the stone's GetHP by SetDamage's
					// return: 1000 and 400 give 2 remainder 200, so 3.
					int maxHp = destStone.GetHP();
					int damage = nPrevHP;
					int resultValue = maxHp / damage;
					int checkValue = maxHp % damage;
					
					if(checkValue != 0)
					{
						resultValue++;
					}
					
					// Below 10, a single digit sprite is shown; otherwise 27 shows 2 on the second
					// bar and 7 on the first.
					if(resultValue < 10)
					{
						DRGameMgr.instance.stoneHPBarObj.gameObject.SetActive(true);
						DRGameMgr.instance.stoneHPBar2Obj.gameObject.SetActive(false);
						DRGameMgr.instance.stoneHPSpriteObj.SetTargetTransform(tile.gameObject.transform);
						DRGameMgr.instance.stoneHPBarObj.spriteName = string.Format("Img_combo_{0}", resultValue);
						DRGameMgr.instance.stoneHPBarObj.gameObject.animation.PlayQueued("Tile_Number", QueueMode.CompleteOthers);
					}
					else
					{
						DRGameMgr.instance.stoneHPBarObj.gameObject.SetActive(true);
						DRGameMgr.instance.stoneHPBar2Obj.gameObject.SetActive(true);
						DRGameMgr.instance.stoneHPSpriteObj.SetTargetTransform(tile.gameObject.transform);
						DRGameMgr.instance.stoneHPSprite2Obj.SetTargetTransform(tile.gameObject.transform);
						
						int value1 = resultValue / 10;
						int value2 = resultValue % 10;
						DRGameMgr.instance.stoneHPBarObj.spriteName = string.Format("Img_combo_{0}", value2);
						DRGameMgr.instance.stoneHPBarObj.gameObject.animation.PlayQueued("Tile_Number", QueueMode.CompleteOthers);
						DRGameMgr.instance.stoneHPBar2Obj.spriteName = string.Format("Img_combo_{0}", value1);
						DRGameMgr.instance.stoneHPBar2Obj.gameObject.animation.PlayQueued("Tile_Number", QueueMode.CompleteOthers);
					}
				}
			}
		}
		else
		{
			// Open ground: the faces reset and the move is allowed.
			faces.ChangeFace(DRPlayerFace.DRPLAYERFACE.DRPLAYERFACE_NORMAL, 0.1f);

			if(DRGameMgr.instance.GetPet())
			{
				DRGameMgr.instance.GetPet().GetFaces().ChangeFace(DRPlayerFace.DRPLAYERFACE.DRPLAYERFACE_NORMAL, 0.1f);
			}

			return true;
		}
		return false;
	}

	public int GetCurrentRow()
	{
		return currentRow;
	}
	
	public int GetCurrentColumn()
	{
		return currentColumn;
	}

	public void SetCurrentRow(int row)
	{
		currentRow = row;
	}

	public void SetCurrentColumn(int column)
	{
		currentColumn = column;
	}

	public void ApplyMoveForRowColumn()
	{
		// Centres the transform on the current cell: row 9, column 6 gives (6.5, y, -9.5), plus
		// 200 on x in fever.
		myTransform.position = new Vector3(currentColumn + 0.5f, 
			myTransform.position.y, 
			-currentRow - 0.5f);

		if (DRGameMgr.instance.IsFever() == true)
		{
			myTransform.position += new Vector3(200f, 0f, 0f);
		}

		// The destination must match, or Update would pull the transform back to the old vDestPos.
		vDestPos = myTransform.position;
	}

	public void SetMoveRelease(bool bRelease)
	{
		bMoveRelease = bRelease;
	}

	public void SetShieldCount(int count)
	{
		nShieldCount = count;
	}

	public int GetShieldCount()
	{
		return nShieldCount;
	}

	public void DecrShieldCount()
	{
		// Each call spends one shield; at zero the count is clamped and the shield effect stops.
		nShieldCount--;
		DRSoundMgr.instance.PlaySFX(DRSoundMgr.instance.SFX_UseShildCount, true, true);
		if(nShieldCount <= 0)
		{
			nShieldCount = 0;
			DREffectMgr.instance.StopShieldEffect();
		}
	}

	// Lock Move //
	void LockMove(DRMoveDir dir)
	{
		// Sets the lock flag and forces the automatic direction; unlocking restores the downward
		// direction.
		bLockMove = true;
		currentMoveDirAuto = dir;
	}
	
	void UnLockMove()
	{
		bLockMove = false;
		currentMoveDirAuto = DRMoveDir.DRMOVE_DOWN;
	}
	
	bool IsLockMove()
	{
		return bLockMove;
	}
	// Lock Move //

	// Move //
	public void MoveDirty()
	{
		// Opens the Mining gate that Move checks outside fever.
		bMoveChangeable = true;
	}

	public void Move(DRMoveDir dir)
	{
		if( DRGameMgr.instance.IsFever() == false )
		{
			// A change of direction outside fever clears animation effects and starts
			// skipWaitMove. Because StartCoroutine runs up to the first yield at once, the gate is
			// already closed, so this call does not mine.
			if (currentMoveDir != dir)
			{
				animEvent.AllRemoveEffects();
				StartCoroutine(skipWaitMove(dir));
			}
		}
		
		// In fever, mining runs every call without waiting for the gate.
		if(bMoveChangeable || DRGameMgr.instance.IsFever() == true)
		{
			currentMoveDir = dir;
			SetMoveRelease(false);
			Mining(dir);
		}
	}

	IEnumerator skipWaitMove(DRMoveDir dir)
	{
		// For the short wait, release makes Update snap to a cell centre and the gate blocks
		// mining; afterward mining resumes in the new direction.
		SetMoveRelease(true);
		bMoveChangeable = false;
		yield return new WaitForSeconds(0.001f);
		SetMoveRelease(false);
		bMoveChangeable = true;
		currentMoveDir = dir;
	}

	IEnumerator coStartTransformationPlay()
	{
		// Runs the manager's auto skill for the transformation lifetime, then waits in 0.1-second
		// steps until no fever or pause is active before switching back.
		float time = DRGameMgr.instance.GetTransformCharLifeTime();
		
		yield return StartCoroutine(DRGameMgr.instance.coCharacterAutoSkill(time, true));

		while (true)
		{
			yield return new WaitForSeconds(0.1f);

			if(DRGameMgr.instance.isInFever == true ||
			   DRGameMgr.instance.IsGamePause() == true ||
			   DRGameMgr.instance.FeverStart == true)
			{
				continue;
			}

			break;
		}
		
		// Switching back ends with the manager's Dead and restores the fever manager's panels; the
		// item sprite is shown only when isBase is false.
		DRGameMgr.instance.ChangeToPlayer();
		DRGameMgr.instance.Dead();
		DRGameMgr.instance.UnPlayTransformCharacter();
		DRFeverMgr.instance.LeftTopPanel.SetActive(true);
		DRFeverMgr.instance.ItemSlot.SetActive(true);

		if (DRGameMgr.instance.isBase == false)
		{
			DRFeverMgr.instance.Item_Sprite.SetActive(true);
		}
		else
		{
			DRFeverMgr.instance.Item_Sprite.SetActive(false);
		}
	}

	public void StartTransformationPlay()
	{
		StartCoroutine(coStartTransformationPlay());
	}
	// Move //
	
	// Speed //
	public DRSpeedUpData GetSpeedUp()
	{
		return currentSpeedUp;
	}
	
	public void SetSpeedUp(DRSpeedUpData speedupData)
	{
		currentSpeedUp = speedupData;
	}
	
	public void ResetSpeed()
	{
		// During nitro the current speed is kept.
		if( DRGameMgr.instance.IsNitroState() == true )
		{
			return;
		}
		
		// Stopping by name affects only a KeepComboSpeedUp coroutine started on this component by
		// its string name.
		StopCoroutine("KeepComboSpeedUp");
		currentSpeedUp = null;
		MiningSpeed = DRGameMgr.instance.GetEquipCharacter().mining_speed;
	}
	// Speed //
	
	public void Alive(float revivalRate)
	{
		// Rates above 1 are capped: MaxHP 100 at rate 0.5 gives 50 HP, and oxygen is scaled the
		// same way.
		if(revivalRate >= 1)
		{
			revivalRate = 1;
		}

		float tempHP = GetMaxHP();
		tempHP *= revivalRate;
		
		float tempOxygen = GetMaxOxygen();
		tempOxygen *= revivalRate;
		Debug.Log("DRDataStorageMgr.instance.IsRevialDrillStoneEvent() =="+ DRDataStorageMgr.instance.IsRevialDrillStoneEvent());
		// With the revival event active, HP and oxygen are refilled completely instead of by the
		// rate.
		if( DRDataStorageMgr.instance.IsRevialDrillStoneEvent() == false )
		{
			SetHP((int)tempHP);
			SetOxygen(tempOxygen);
		}
		else
		{
			SetHP(GetMaxHP());
			SetOxygen(GetMaxOxygen());
		
			DRGameMgr.instance.OnAliveItem();
		}
		

		DRTagPlayMgr.instance.ChnageState(DRTagPlayMgr.DRTagPlayState.DRTagPlayState_Start);
	}

	private IEnumerator SacrificeUpdate(DREnemy enemy)
	{
		// The enemy stays in the eat state for 1.8 seconds before hiding and destroying.
		enemy.SetCurrentState(DREnemy.DRENEMY_STATE.DRENEMY_STATE_EAT);			
		yield return new WaitForSeconds(1.8f);
		enemy.SetCurrentState(DREnemy.DRENEMY_STATE.DRENEMY_STATE_HIDEDESTROY);
	}
	
	void OnTriggerEnter(Collider coll)
	{
		// While dead, triggers are ignored unless the transformation character is playing.
		if(DRGameMgr.instance.IsDead() == true && DRGameMgr.instance.IsCharTransformationState() == false)
			return;

		// Each trap zone hands its trap to the manager and deactivates its own object, so it fires
		// once.
		if (coll.gameObject.tag.Equals("TRAPZONE"))
		{			
			DRTrap trap = coll.gameObject.GetComponent<DRTrap>();
			DRGameMgr.instance.StartGoTrap(trap);
			coll.gameObject.SetActive(false);
		}
		else if (coll.gameObject.tag.Equals("TRAPFIXEDZONE"))
		{
			DRFixedTrap trap = coll.gameObject.GetComponent<DRFixedTrap>();
			DRGameMgr.instance.StartFixedGoTrap(trap);
			coll.gameObject.SetActive(false);
		}
		else if (coll.gameObject.tag.Equals("TRAPLINEZONE"))
		{
			DRLineTrap trap = coll.gameObject.GetComponent<DRLineTrap>();
			DRGameMgr.instance.StartGoLineTrap(trap);
			coll.gameObject.SetActive(false);
		}
		else if(coll.gameObject.tag.Equals("TRAP"))
		{
			// Enemies are ignored in transformation state.
			if( DRGameMgr.instance.IsCharTransformationState())
				return;

			DREnemy enemy = coll.gameObject.GetComponent<DREnemy>();
			
			// A frozen enemy, or any enemy during nitro, dies on contact. The kill can heal when
			// the matching skill is equipped, and it is always recorded.
			if (enemy.GetCurrentState() == DREnemy.DRENEMY_STATE.DRENEMY_STATE_FROZEN || DRGameMgr.instance.IsNitroState() )
			{
				enemy.SetCurrentState(DREnemy.DRENEMY_STATE.DRENEMY_STATE_DIE);

				if (DRGameMgr.instance.isKillMonsetRestoreHpSkillEquip() == true)
				{
					float	restoreHealthRatio = DRGameMgr.instance.GetKillMonsterRestoreHpValue();

					DRGameMgr.instance.GetPlayer().IncrHP((int)restoreHealthRatio);
				}

				DRDataStorageMgr.instance.AddKillMonster(enemy.enemyType);

				return;
			}

			// A sacrifice charge lets the pet eat the enemy instead of the player being hit,
			// spending one charge.
			if(DRGameMgr.instance.GetSacrificeCounts() > 0)
			{
				DRGameMgr.instance.GetPet().
						GetAnimationSystem().PlayAnimation(
						DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_FUNC1, false);

				DRGameMgr.instance.GetPet().
						GetAnimationSystem().PlayQueueAnimation(
						DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_MOVE, false);

				StartCoroutine(SacrificeUpdate(enemy));
				DRGameMgr.instance.DecrSacrificeCounts();
			}
			else
			{
				Random.seed = (int)(System.DateTime.Now.Ticks);

				// The roll is in 0..100, and the enemy acts unless the roll is below the dodge
				// ratio; with a ratio of 25, a roll of 30 lets it act and a roll of 10 shows a
				// dodge.
				float nRndValue = Random.Range(0.0f, 100.0f);


				if(DRGameMgr.instance.GetDodgeForEnemyRatio() <= nRndValue)
				{
					enemy.EnemyAction();
				}
				else
				{
					DREffectMgr.instance.PlayDodgeEffect();
				}
			}
		}
		else if(coll.gameObject.tag.Equals("ACTIVETRAPTRIGGER"))
		{
			DRTrapActive activetrap = coll.gameObject.GetComponent<DRTrapActive>();
			activetrap.TrapActive();
		}
		else if(coll.gameObject.tag.Equals("FEVERPT"))
		{
			// A fever point ends the tag-play state, fades out over 2 seconds and starts fever
			// time, then deactivates so it triggers once.
			DRTagPlayMgr.instance.ChnageState(DRTagPlayMgr.DRTagPlayState.DRTagPlayState_End);

			DRFeverPoint destCollider = coll.gameObject.GetComponent<DRFeverPoint>();
			
			DRFadeMgr.instance.FadeOut(2.0f);
			DRSoundMgr.instance.PlayFeverInSound();
			
			DRGameMgr.instance.StartFeverTime(destCollider);
			
			coll.gameObject.SetActive(false);
			
			DREffectMgr.instance.PlayStartFeverEffect();
		}
		else if(coll.gameObject.tag.Equals("Oxygenpoint"))
		{
			DRDataStorageMgr.instance.AddOxygenPoint(1);
			
			DROxygenPoint OxygenObj = coll.gameObject.GetComponent<DROxygenPoint>();
			float refillOxygen = OxygenObj.refillOxygen;
			
			// The bonus scales the point's refill: 20 with a 0.5 ratio restores 30.
			float incr = refillOxygen 
				* DRGameMgr.instance.GetOxyPointRecoverRatio();
			
			DRGameMgr.instance.GetPlayer().IncrOxygen(OxygenObj.refillOxygen + incr);
			coll.gameObject.SetActive(false);
			
			DRGameMgr.instance.NextOxygenPoint();
			
			DRPlayVoiceMgr.instance.PlaySystemVoice( DRPlayVoiceMgr.eSystemVoice.Oxygen);
		}
		else if (coll.gameObject.tag.Equals("TutorialZone") && Application.loadedLevelName == "tutorial" )
		{
			DRTutorialMgr.instance.OnTutorialZone(coll.gameObject.name);
			// Disabling the collider keeps this tutorial zone from firing again.
			coll.enabled = false;
		}
	}
}
