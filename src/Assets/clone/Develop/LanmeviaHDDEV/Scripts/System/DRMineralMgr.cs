/*
 * Tracks the mineral objects placed on each mining map, collects them when the player digs, and
 * drives the mining combo, speed-up and random-box rewards. A normal map holds 250 rows by 13
 * columns per DRMineralArray and a fever map 350 rows by 21 columns, both flattened as row*width +
 * column, and IsFever decides which set each lookup reads. StartInstance must create a map's array
 * before LinkMineralGameObj or GenerateMinerals touch it. ActiveMineral turns a global row into a
 * map slot and acts on the mineral's type; GettingMineral scores an ore and restarts MineralCombo,
 * which counts, shows and times out the combo and calls UpdateSpeedUp. The combo timer values
 * startTime and curTime are static and shared.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Rotorz.Tile;

public class DRMineralMgr : MonoBehaviour {
	private Color[] comboColorTable;

	public GameObject comboAnim;
	public UISprite comboSprite;
	public UISprite comboLabel1;
	public UISprite comboLabel2;
	public UISprite comboLabel3;
	public DRInGameEventTicketInfo inGameEventTicketInfo;
	
	private static DRMineralMgr s_Instance = null;
	public static DRMineralMgr instance
	{
		get 
		{
			if( s_Instance == null )
			{
				s_Instance = FindObjectOfType(typeof(DRMineralMgr)) as DRMineralMgr;
			}
			if( s_Instance == null )
			{
				GameObject go = new GameObject("DRMineralMgr");
				s_Instance = go.AddComponent(typeof(DRMineralMgr)) as DRMineralMgr;
			}

			return s_Instance;
		}
	}

	/// <summary>
	/// Per-map storage: the 3250 slots are 250 rows × 13 columns, plus up to 20 objects appended by
	/// LinkMineralGameObj, with relicCount as the number filled so far.
	/// </summary>
	public class DRMineralArray
	{
		public DRMineral[] mineralObj = new DRMineral[3250];
		public DRMineral[] relicMineralObj = new DRMineral[20];
		public int relicCount;
	}

	/// <summary>
	/// The 7350 slots are 350 rows × 21 columns for one fever map.
	/// </summary>
	public class DRFeverMineralArray
	{
		public DRMineral[] mineralObj = new DRMineral[7350];
	}

	/// <summary>
	/// One entry per normal map index, up to 20; each stays null until StartInstance creates it.
	/// </summary>
	private DRMineralArray[] minerals = new DRMineralArray[20];

	private StringBuilder sb = new StringBuilder();
	
	private Dictionary<int, DRSpeedUpData> SpeedUpTableData;
	private Dictionary<int, DRMineralData> mineralData;
	private Dictionary<int, DRRandomBoxData> randomBoxData;
	private Dictionary<int, DRItemData> itemData;

	private DRFeverMineralArray[] feverMinerals;

	/// <summary>
	/// Set by the first RandomBox roll; after that, rolls come from the random table.
	/// </summary>
	private bool bOneBound = false;

	void OnDestroy()
	{
		if( sb != null )
		{
			sb.Length = 0;
			sb = null;
		}

		if( comboColorTable != null )
		{
			comboColorTable = null;
		}

		if( minerals != null )
		{
			for( int i = 0; i < minerals.Length; i++ )
			{
				minerals[i] = null;
			}
			
			minerals = null;
		}

		if( feverMinerals != null )
		{
			for( int i = 0; i < feverMinerals.Length; i++ )
			{
				feverMinerals[i] = null;
			}

			feverMinerals = null;
		}

	    s_Instance = null;
	}
	
	/// <summary>
	/// Assigning s_Instance here makes the scene's own component win over the lazy getter's
	/// fallback. The combo sprite and labels must be wired in the inspector and DRFeverMgr must be
	/// reachable, since both are used here before Start.
	/// </summary>
	void Awake()
	{
		s_Instance = this;
		sb.EnsureCapacity(500);
		
		// The array length comes from MineralComboGradation.End but only slots 0–5 get colours;
		// MineralCombo indexes it with the combo tier clamped to End-1.
		comboColorTable = new Color[(int)DRGameMgr.MineralComboGradation.End];
		comboColorTable[0] = new Color(189/255f, 255/255f, 0/255f);
		comboColorTable[1] = new Color(69/255f, 232/255f, 255/255f);
		comboColorTable[2] = new Color(255/255f, 206/255f, 0/255f);
		comboColorTable[3] = new Color(255/255f, 112/255f, 19/255f);
		comboColorTable[4] = new Color(255/255f, 69/255f, 69/255f);
		comboColorTable[5] = new Color(214/255f, 69/255f, 255/255f);

		comboSprite.enabled = false;
		comboLabel1.enabled = false;
		comboLabel2.enabled = false;
		comboLabel3.enabled = false;

		// One fever array per fever map is created up front, unlike normal maps, which wait for
		// StartInstance.
		feverMinerals = new DRFeverMineralArray[DRFeverMgr.instance.GetFeverMapCount()];
		for( int i = 0; i < DRFeverMgr.instance.GetFeverMapCount(); i++ )
		{
			feverMinerals[i] = new DRFeverMineralArray();
		}
	}

	/// <summary>
	/// Replaces any array already at this index, dropping its links.
	/// </summary>
	public void StartInstance( int mapIndex )
	{
		minerals[mapIndex] = new DRMineralArray();
	}
	
	// Use this for initialization
	void Start()
	{
		// 테이블 기본 설정
		SpeedUpTableData	= (Dictionary<int, DRSpeedUpData>)DRGameTableMgr.instance.GetTable( DRGameTableMgr.TableDefine.SpeedUpTable );
		mineralData			= (Dictionary<int, DRMineralData>)DRGameTableMgr.instance.GetTable( DRGameTableMgr.TableDefine.MineralTable );
		randomBoxData		= (Dictionary<int, DRRandomBoxData>)DRGameTableMgr.instance.GetTable( DRGameTableMgr.TableDefine.RandomBoxTable );
		itemData			= (Dictionary<int, DRItemData>)DRGameTableMgr.instance.GetTable( DRGameTableMgr.TableDefine.ItemTable );

		// The ticket display starts from the current count, which is zero on a fresh component.
		if( inGameEventTicketInfo != null )
		{
			inGameEventTicketInfo.SetCount( GetEventTicketCount() );
		}

		TRFSumCombo = 0;
	}

	/// <summary>
	/// Refuses when a linked object already occupies the slot. The prefab is centred in its tile:
	/// column 3, row 7 gives local position (3.5, -7.5, 0) under the map container. This method
	/// does not store the new object in the lookup arrays.
	/// </summary>
	public void GenerateMineral( int mapIndex, int row, int column, int mineralIndex )
	{
		// error check
		if( null != GetMineralObject( mapIndex, row, column ) )
		{
			Debug.Log("duplicate mineral!");
			return;
		}
		
		// position
		Vector3 pos = new Vector3(column, -row, 0);
		pos.x += 0.5f;
		pos.y -= 0.5f;
		
		// create
		GameObject mineral = Instantiate( Resources.Load(mineralData[mineralIndex].prefabName) ) as GameObject;
		mineral.transform.parent = DRGameMgr.instance.GetMapContainer()[mapIndex].transform;
		mineral.transform.localPosition = pos;
	}
	
	public void GenerateMinerals( int mapIndex )
	{
		// Clears every slot to null but keeps the array, so StartInstance must already have run
		// for this map.
		System.Array.Clear( minerals[mapIndex].mineralObj, 0, minerals[mapIndex].mineralObj.Length );
	}

	// random box
	public IEnumerator RandomBox( int funcvalue )
	{
		// Started from ActiveMineral for a random-box item, with funcvalue selecting the
		// RandomBoxData row. The box is counted before the two-second shuffle, and the shuffle
		// also waits out any fever pause.
		DRDataStorageMgr.instance.AddRndBox( 1 );

		// sound
		DRSoundMgr.instance.SetPlaySFXLoop( DRSoundMgr.instance.SFX_RandomboxShuffle, true );
		DRSoundMgr.instance.PlaySFX( DRSoundMgr.instance.SFX_RandomboxShuffle, true );
		DRGameMgr.instance.InitFeverPauseTime();
		
		// animation 
		switch (DRItemMgr.instance.GetItemSlotState ())
		{
		// Slot state 2 animates the main slot and 1 the sub slot; any other state plays the
		// shuffle sound with no slot animation.
		case 2:
			DRItemMgr.instance.mainItemSlot.gameObject.SetActive(true);
			DRItemMgr.instance.mainItemSlot.GetComponent<UISpriteAnimation>().enabled = true;
			break;
		case 1:
			DRItemMgr.instance.subItemSlot.gameObject.SetActive(true);
			DRItemMgr.instance.subItemSlot.GetComponent<UISpriteAnimation>().enabled = true;
			break;
		}
		yield return new WaitForSeconds(2);
		yield return StartCoroutine(DRGameMgr.instance.WaitFeverPauseTime());
		
		DRSoundMgr.instance.SetPlaySFXLoop( DRSoundMgr.instance.SFX_RandomboxShuffle, false );
		DRSoundMgr.instance.PlaySFX( DRSoundMgr.instance.SFX_RandomboxShuffle, false );
		DRSoundMgr.instance.PlaySFX( DRSoundMgr.instance.SFX_RandomboxShuffleSlt, true );
		
		// Both slot animations are turned off, whichever state started one.
		DRItemMgr.instance.mainItemSlot.GetComponent<UISpriteAnimation>().enabled = false;
		DRItemMgr.instance.subItemSlot.GetComponent<UISpriteAnimation>().enabled = false;

		// mechanizm
		Random.seed = (int)System.DateTime.Now.Ticks;
		// Random.Range with ints excludes the upper bound, so rand is 0–999 and randomItemArray
		// needs at least 1000 entries; the share of entries holding an item index sets that item's
		// odds.
		int rand = Random.Range(0, 1000);
		int itemIndex = randomBoxData[funcvalue].randomItemArray[rand];

		// The first roll after this component is created is replaced by the fixed item index
		// below.
		if (!bOneBound){
			bOneBound = true;
			itemIndex = 120032;
		}

		// An entry of 0 means the box gives nothing, so no item, pet animation or extra wait
		// follows.
		if( itemIndex != 0 )
		{
			DRItemMgr.instance.AddRandomBoxItem( itemIndex );
			DRGameMgr.instance.GetPet().GetAnimationSystem().PlayAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_EMOTION1, false, false, 0);
			DRGameMgr.instance.GetPet().GetAnimationSystem().PlayQueueAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_MOVE, false);

			yield return new WaitForSeconds(1);
		}
	}
	
	public void ActiveMineral( int maprow, int mapcolumn, bool bIgnoreOre, bool bIgnoreRandomBox, bool bIgnoreTreasure, bool bIgnoreItem, bool force )
	{
		// maprow counts rows across all maps: on normal maps maprow 612 gives map 2, row 112,
		// while in fever 612 gives map 1, row 262, with columns clamped to 0–21.
		int mapIndex = maprow / 250;
		int row = maprow%250;
		int column = mapcolumn;
		column = Mathf.Clamp( column, 0, 13 );

		if (DRGameMgr.instance.IsFever()) {
			mapIndex = maprow / 350;
			row = maprow%350;
			column = mapcolumn;
			column = Mathf.Clamp( column, 0, 21 );
		}
		
		if( row< 0 )
		{
			row = 0;
		}

		DRMineral obj = GetMineralObject( mapIndex, row, column );
		// Missing or already hidden objects are ignored, so repeated hits on one tile do nothing
		// further.
		if( null == obj || !obj.gameObject.activeSelf )
		{
			return;
		}
		
		int mineralIndex = obj.index;
		if( 0 == mineralIndex )
		{
			// empty tile ( sky or something ) -> do not WindWalk!
			return;
		}
		
		if( null != obj )
		{
			switch( mineralData[mineralIndex].Type )
			{
			case DRMineralData.DRMineral_Type.DRMT_ORE:
				// Ore goes through GettingMineral, which adds score, gold and combo.
				if( !bIgnoreOre && obj.gameObject.activeSelf )
				{
					GettingMineral( obj, force );
				}
				break;
				
			case DRMineralData.DRMineral_Type.DRMT_EVENTTREASURE:
				{
					// Event treasure ignores every bIgnore flag, and it only hides the object,
					// leaving its slot linked, unlike treasure and items.
					EventTicketCount++;

					if( inGameEventTicketInfo != null )
					{
						inGameEventTicketInfo.SetCount( GetEventTicketCount() );
					}

					obj.gameObject.SetActive(false);
					DRSoundMgr.instance.PlaySFX( DRSoundMgr.instance.SFX_GetItem, true );

					// Effects use x = column centre, a fixed height of 5 and z = -maprow, so z
					// follows the global row, not the row within the map.
					Vector3 pos = new Vector3(column+0.5f, 5, -maprow);
					DREffectMgr.instance.PlayGettingMineral( pos, mineralData[mineralIndex].getting_sound );
					
					DRDataStorageMgr.instance.AddMineral( obj.index );
				}
				break;
			
			case DRMineralData.DRMineral_Type.DRMT_TREASURE:
				if( !bIgnoreTreasure )
				{
					// 무조건 획득
					DRDataStorageMgr.instance.AddRelic();
					UnlinkMineralGameObj( mapIndex, row, column );

					DRSoundMgr.instance.PlaySFX( DRSoundMgr.instance.SFX_GetItem, true );

					Vector3 pos = new Vector3(column+0.5f, 5, -maprow);
					DREffectMgr.instance.PlayGettingMineral( pos, mineralData[mineralIndex].getting_sound );

					DRDataStorageMgr.instance.AddMineral( obj.index );
				}
				break;
			
			case DRMineralData.DRMineral_Type.DRMT_ITEM:
				// While the character is transformed, items stay where they are.
				if ( DRGameMgr.instance.IsCharTransformationState() == true )	return;
				if( !bIgnoreItem )
				{
					DRItemData itemData = this.itemData[mineralData[mineralIndex].value_1];
					
					// Only in-game item types are collected. Of those, only the random-box
					// function has its own action; any other function just removes the tile with
					// its effect.
					if( itemData.gettype == DRItemData.DRItemGetType.DRITEM_GETTYPE_GAME )
					{
						// 랜덤박스, 폭탄, 무적, 부스터...그때그때 진행
						switch( itemData.item_func )
						{
						case "RND_RndBox":
							DRSoundMgr.instance.PlaySFX( DRSoundMgr.instance.SFX_GetItem, true );
							StartCoroutine(RandomBox( (int)itemData.item_func_v1 ));
							break;
						}
						
						UnlinkMineralGameObj( mapIndex, row, column );
						
						Vector3 pos = new Vector3(column+0.5f, 5, -maprow);
						DREffectMgr.instance.PlayGettingMineral( pos, mineralData[mineralIndex].getting_sound );
					}
				}
				break;
			}
		}
	}

	public void UpdateSpeedUp()
	{
		// Nothing changes while the current tier's minCombo–maxCombo range still covers the count.
		// Otherwise the first table entry, in dictionary order, that covers it sets speed to the
		// character's mining_speed plus addSpeed and restarts the tier timer. If no entry covers
		// the count, the current tier stays.
		int comboCount = GetMineralComboCount();

		DRSpeedUpData speedUp = DRGameMgr.instance.GetPlayer().GetSpeedUp();

		// 열광모드 or 니트 모드 중에는 스피드 고정
		if( DRGameMgr.instance.IsFever()
			|| DRGameMgr.instance.IsNitroState() )
		{
			// Fever and nitro keep a fixed speed, so the pending reset timer is cancelled rather
			// than allowed to change it.
			StopCoroutine("KeepComboSpeedUp");
			return;
		}

		// 이전 데이터 연장일 때 무시
		if( speedUp != null )
		{
			if( speedUp.minCombo <= comboCount && speedUp.maxCombo >= comboCount )
			{
				return;
			}
		}

		foreach( KeyValuePair<int, DRSpeedUpData> pair in SpeedUpTableData )
		{
			// 새로운 속도 업데이트
			if( pair.Value.minCombo <= comboCount && pair.Value.maxCombo >= comboCount )
			{
				DRGameMgr.instance.GetPlayer().SetSpeedValue(DRGameMgr.instance.GetEquipCharacter().mining_speed + pair.Value.addSpeed);
				DRGameMgr.instance.GetPlayer().SetSpeedUp( pair.Value );

				DRUISpeedUp.instance.SpeedUp(pair.Value.speedLv, SpeedUpTableData.Count-1);

				// Speed up은 계속 목록 업데이트 되도록 끊어주도록
				StopCoroutine("KeepComboSpeedUp");
				// Started by name so the StopCoroutine by name can cancel it; each new tier
				// restarts its full duration.
				StartCoroutine("KeepComboSpeedUp");
				DRPlayVoiceMgr.instance.PlaySystemVoice(DRPlayVoiceMgr.eSystemVoice.SpeedUp);

				break;
			}
 		}
	}

	IEnumerator KeepComboSpeedUp()
	{
		// Reads the tier's duration once at start, and ResetSpeed is called when it runs out even
		// if the combo is still going.
		yield return new WaitForSeconds(DRGameMgr.instance.GetPlayer().GetSpeedUp().duration);
		DRGameMgr.instance.GetPlayer().ResetSpeed();
	}

	public int GetMineralComboCount()
	{
		return MineralComboCount;
	}

	public int GetEventTicketCount()
	{
		return EventTicketCount;
	}

	public void ResetCombo()
	{
		MineralComboCount = 0;
	}
	
	public int GetTRFSumCount()
	{
		return TRFSumCombo;	
	}

	IEnumerator MineralCombo()
	{
		// One run per collected ore: it raises the counts, checks speed-up and transformation,
		// shows the count, then waits for the combo window to expire before clearing the display
		// and count. TRFSumCombo only grows outside character-function state and friend play, and
		// resets only when a transformation actually starts.
		if( !DRGameMgr.instance.IsCharFunctionPlayerState() &&
			DRGameMgr.instance.IsFriendPlay() == false && DRGameMgr.instance.IsTRFFuncEnable() )
		{
			TRFSumCombo++;
		}
		
		MineralComboCount++;
		UpdateSpeedUp();
		
		if( DRGameMgr.instance.IsTRFFuncEnable() )
		{
			switch( DRGameMgr.instance.GetCurrentTRFType() )
			{
			case DRGameMgr.TRFType.Harley:
				if( DRGameMgr.instance.GetTRFHarleyActiveMineralCount() <= TRFSumCombo )
				{
					if( DRGameMgr.instance.StartTRFHarley() )
					{
						TRFSumCombo = 0;
					}
				}
				break;

			case DRGameMgr.TRFType.Loel:
				if( DRGameMgr.instance.GetTRFLoelActiveMineralCount() <= TRFSumCombo )
				{
					if( DRGameMgr.instance.StartTRFLoel() )
					{
						TRFSumCombo = 0;
					}
				}
				break;
			}
		}
		
		// The colour tier is the count's tens digit: 37 gives 3, clamped below to End-1 for large
		// counts.
		float upper = MineralComboCount / 10.0f;
		int iupper = (int)upper;

		int iupper_sound = MineralComboCount;

		// Milestones 10–90 each play their own voice. From 100 on the count is taken mod 100, so
		// 100 and 200 play Combo100 and 150 plays Combo50 through the switch below.
		if( iupper_sound >= 100 )
		{
			iupper_sound %= 100;
			if( iupper_sound == 0 )
			{
				DRPlayVoiceMgr.instance.PlaySystemVoice(DRPlayVoiceMgr.eSystemVoice.Combo100);
			}
		}

		switch( iupper_sound )
		{
			case 10: 
				DRPlayVoiceMgr.instance.PlaySystemVoice(DRPlayVoiceMgr.eSystemVoice.Combo10);
				break;
			case 20:
				DRPlayVoiceMgr.instance.PlaySystemVoice(DRPlayVoiceMgr.eSystemVoice.Combo20);
				break;
			case 30:
				DRPlayVoiceMgr.instance.PlaySystemVoice(DRPlayVoiceMgr.eSystemVoice.Combo30);
				break;
			case 40:
				DRPlayVoiceMgr.instance.PlaySystemVoice(DRPlayVoiceMgr.eSystemVoice.Combo40);
				break;
			case 50:
				DRPlayVoiceMgr.instance.PlaySystemVoice(DRPlayVoiceMgr.eSystemVoice.Combo50);
				break;
			case 60:
				DRPlayVoiceMgr.instance.PlaySystemVoice(DRPlayVoiceMgr.eSystemVoice.Combo60);
				break;
			case 70:
				DRPlayVoiceMgr.instance.PlaySystemVoice(DRPlayVoiceMgr.eSystemVoice.Combo70);
				break;
			case 80:
				DRPlayVoiceMgr.instance.PlaySystemVoice(DRPlayVoiceMgr.eSystemVoice.Combo80);
				break;
			case 90:
				DRPlayVoiceMgr.instance.PlaySystemVoice(DRPlayVoiceMgr.eSystemVoice.Combo90);
				break;
		}

		if( iupper >= (int)(DRGameMgr.MineralComboGradation.End - 1) )
		{
			iupper = (int)DRGameMgr.MineralComboGradation.End - 1;
		}

		comboSprite.enabled = true;
		comboSprite.color = comboColorTable[(int)iupper];
		comboAnim.animation.Play();
		
		// create combo string

		sb.Length = 0;
		string strCombo = MineralComboCount.ToString();
		
		// Each digit is its own sprite named "Img_combo_" plus the digit, so 47 sets label 1 to
		// Img_combo_4 and label 2 to Img_combo_7. Four-digit counts match no branch and leave the
		// labels as they were.
		if( strCombo.Length == 1 )
		{
			comboLabel1.enabled = true;
			comboLabel2.enabled = false;
			comboLabel3.enabled = false;
			
			comboLabel1.color = comboColorTable[(int)iupper];
			sb.AppendFormat("Img_combo_{0}", MineralComboCount);
			comboLabel1.spriteName = sb.ToString();
		}
		else if( strCombo.Length == 2 )
		{
			comboLabel1.enabled = true;
			comboLabel2.enabled = true;
			comboLabel3.enabled = false;
			
			comboLabel1.color = comboColorTable[(int)iupper];
			comboLabel2.color = comboColorTable[(int)iupper];
			sb.AppendFormat("Img_combo_{0}", strCombo.Substring(0,1));
			comboLabel1.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_combo_{0}", strCombo.Substring(1,1));
			comboLabel2.spriteName = sb.ToString();
		}
		else if( strCombo.Length == 3 )
		{
			comboLabel1.enabled = true;
			comboLabel2.enabled = true;
			comboLabel3.enabled = true;
			
			comboLabel1.color = comboColorTable[(int)iupper];
			comboLabel2.color = comboColorTable[(int)iupper];
			comboLabel3.color = comboColorTable[(int)iupper];
			sb.AppendFormat("Img_combo_{0}", strCombo.Substring(0,1));
			comboLabel1.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_combo_{0}", strCombo.Substring(1,1));
			comboLabel2.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_combo_{0}", strCombo.Substring(2,1));
			comboLabel3.spriteName = sb.ToString();
		}
		
		// sleep
		while((curTime+DRGameMgr.instance.MineralComboTimeGap) > startTime)
		{
			// The loop ends once a frame starts more than MineralComboTimeGap after curTime.
			// Paused frames push curTime forward by their length so pauses don't use up the
			// window, and AddCurComboTime or the next collected ore also move curTime.
			startTime = Time.time;	// 정지 전
			
			yield return null;
			
			if( DRGameMgr.instance.IsGamePause() )
			{
				curTime += (Time.time-startTime);
			}
		}
		
		comboSprite.enabled = false;
		comboLabel1.enabled = false;
		comboLabel2.enabled = false;
		comboLabel3.enabled = false;
		// Reaching here means the window lapsed, so the combo starts again from zero.
		MineralComboCount = 0;
	}
	
	public void AddCurComboTime( float i_fTime )
	{
		// Extends the running combo window by i_fTime seconds.
		curTime += i_fTime;
	}

	private int MineralComboCount = 0;
	private int EventTicketCount = 0;
	private int TRFSumCombo = 0;
	
	/// <summary>
	/// Static, so every instance shares them and they outlive OnDestroy.
	/// </summary>
	private static float startTime = 0;
	private static float curTime = 0;
	private static Dictionary <string, int > lk;

	/// <summary>
	/// Scores a mineral by table index at the player's position without touching any map object.
	/// Index 0 still plays the effect and starts the combo but adds no score, mineral or gold.
	/// </summary>
	public void GettingMineral( int mineralIndex )
	{
		// create effect & sound
		DREffectMgr.instance.PlayGettingMineral( DRGameMgr.instance.GetPlayer().GetTransform().position,
		                                        mineralData[mineralIndex].getting_sound );

		// 점수 추가
		if( mineralIndex != 0 )
		{
			DRDataStorageMgr.instance.AddScore( mineralData[mineralIndex].get_score );
			DRDataStorageMgr.instance.AddMineral( mineralIndex );
			if( mineralData[mineralIndex].can_sell )
			{
				DRGameMgr.instance.AddGolds( mineralData[mineralIndex].price, false );
				DRDataStorageMgr.instance.AddGold( mineralData[mineralIndex].price );
			}
		}
		
		// combo
		startTime = Time.time;
		curTime = Time.time;
		
		// combo
		StartCoroutine(MineralCombo());
		DRSoundMgr.instance.PlayMineralGetting( mineralData[mineralIndex].getting_sound );
	}

	/// <summary>
	/// Returns true when the ore was taken. The object needs a full tile link and a TileSystem for
	/// its map. In fever any active object is taken; otherwise the tile data must exist and be
	/// active unless force is set.
	/// </summary>
	public bool GettingMineral( DRMineral mineralObj, bool force )
	{
		// tile system
		if( null != mineralObj )
		{
			int mapIndex = -1;
			int row = -1;
			int column = -1;
			mineralObj.GetTileLink( out mapIndex, out row, out column );
			// mnieral info
			int mineralIndex = mineralObj.index;

			// mineral type check!
			if( -1 != mapIndex && -1 != row && -1 != column )
			{
				TileSystem obj = DRGameMgr.instance.GetMineralRTS( mapIndex );
				TileData data = obj.GetTile(row, column);
				
				if ( DRGameMgr.instance.IsFever() && mineralObj.gameObject.activeSelf )
				{
					// In fever the row is used directly as the effect's z row, with no map offset.
					int maprow = row;

					Vector3 pos = new Vector3(column+0.5f, 5, -maprow);
					DREffectMgr.instance.PlayGettingMineral(pos, mineralData[mineralIndex].getting_sound );
					mineralObj.gameObject.SetActive(false);
					
					// 점수 추가
					if( mineralIndex != 0 )
					{
						DRDataStorageMgr.instance.AddScore( mineralData[mineralIndex].get_score );
						DRDataStorageMgr.instance.AddMineral( mineralIndex );
						if( mineralData[mineralIndex].can_sell )
						{
							DRGameMgr.instance.AddGolds( mineralData[mineralIndex].price, false );
							DRDataStorageMgr.instance.AddGold( mineralData[mineralIndex].price );
						}
					}
					
					// combo
					startTime = Time.time;
					curTime = Time.time;

					// 심장 연타 버그 수정
					StopCoroutine("MineralCombo");
					comboAnim.animation.Stop();
					StartCoroutine("MineralCombo");
					DRSoundMgr.instance.PlayMineralGetting( mineralData[mineralIndex].getting_sound );
					return true;
				}

				if( data != null )
				{
					if( data.gameObject.activeSelf || force == true )
					{
						// create effect & sound
						
						int maprow = (mapIndex * 250) + row;
						
						// Outside fever the effect row is global: map 2, row 10 gives maprow 510,
						// so z = -510.
						Vector3 pos = new Vector3(column+0.5f, 5, -maprow);
						DREffectMgr.instance.PlayGettingMineral(pos, mineralData[mineralIndex].getting_sound );
						mineralObj.gameObject.SetActive(false);
						
						// 점수 추가
						if( mineralIndex != 0 )
						{
							DRDataStorageMgr.instance.AddScore( mineralData[mineralIndex].get_score );
							DRDataStorageMgr.instance.AddMineral( mineralIndex );
							if( mineralData[mineralIndex].can_sell )
							{
								DRGameMgr.instance.AddGolds( mineralData[mineralIndex].price, false );
								DRDataStorageMgr.instance.AddGold( mineralData[mineralIndex].price );
							}
						}
						
						// combo
						startTime = Time.time;
						curTime = Time.time;
						// 심장 연타 버그 수정
						StopCoroutine("MineralCombo");
						comboAnim.animation.Stop();
						StartCoroutine("MineralCombo");
						DRSoundMgr.instance.PlayMineralGetting( mineralData[mineralIndex].getting_sound );
						return true;
					}
					else
					{
						return false;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Normal maps read minerals[mapIndex] at row*13 + column and give null for a map not yet
	/// started. In fever, mapIndex is ignored and the active fever map is read at row*21 + column.
	/// </summary>
	public DRMineral GetMineralObject( int mapIndex, int row, int column )
	{
		if (!DRGameMgr.instance.IsFever()) {
			if( minerals[mapIndex] != null )
			{
				return minerals[mapIndex].mineralObj[row*13 + column];
			}
		} else {
			return feverMinerals[DRFeverMgr.instance.GetActiveFeverMapIndex()].mineralObj[row*21 + column];
		}
		return null;
	}
	
	/// <summary>
	/// Flags each active, unflagged object in the map's relic list that is within 4 rows ahead of
	/// row and 5 columns either side, with its row offset by mapIndex*250, and plays the pet and
	/// sonar effects for each. Returns how many were flagged on this call; objects already flagged
	/// are skipped later.
	/// </summary>
	public int CheckRelikObj( int mapIndex, int row, int column )
	{
		int relicCount = 0;
		for( int i = 0; i < minerals[mapIndex].relicCount; i++ )
		{
			// get info
			int mapIn = -1;
			int rowIn = -1;
			int columnIn = -1;
			minerals[mapIndex].relicMineralObj[i].GetTileLink( out mapIn, out rowIn, out columnIn );
			
			// 해당 페이즈에서 표시
			if( (row+4) >= (rowIn+(mapIndex*250)) &&
				column+5 >= columnIn && column-5 <= columnIn &&
				minerals[mapIndex].relicMineralObj[i].gameObject.activeSelf &&
				false == minerals[mapIndex].relicMineralObj[i].IsChecked() )
			{
				DRGameMgr.instance.GetPet().GetAnimationSystem().PlayAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_FUNC1, false, false, 0);
				DRGameMgr.instance.GetPet().GetAnimationSystem().PlayQueueAnimation(DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_MOVE, false);

				DREffectMgr.instance.PlaySonar( DRGameMgr.instance.GetPet().GetTransform() );

				DREffectMgr.instance.PlayTargetRelicEffect( minerals[mapIndex].relicMineralObj[i].gameObject.transform );
				minerals[mapIndex].relicMineralObj[i].Check(true);
				relicCount++;
			}
		}
		
		return relicCount;
	}
	
	public void LinkMineralGameObj( int mapIndex, int row, int column, DRMineral obj )
	{
		if( null != obj )
		{
			// Objects with index 1100 are also appended to the relic list, which has 20 slots.
			if( obj.index == 1100 )
			{
				minerals[mapIndex].relicMineralObj[minerals[mapIndex].relicCount] = obj;
				minerals[mapIndex].relicCount++;
			}
			
			minerals[mapIndex].mineralObj[row*13 + column] = obj;
		}
	}
	
	public void LinkFeverMineralGameObj( int mapIndex, int row, int column, DRMineral obj )
	{
		if( null != obj )
		{
			// Writes go to the mapIndex given here, while reads and unlinks go through the active
			// fever map index.
			feverMinerals[mapIndex].mineralObj[row*21+column] = obj;
		}
	}

	public void UnlinkMineralGameObj( int mapIndex, int row, int column )
	{
		if (!DRGameMgr.instance.IsFever()) {
			if( minerals[mapIndex] != null )
			{
				// Hides the object and clears its slot; the slot must hold an object, since its
				// gameObject is used.
				minerals[mapIndex].mineralObj[row*13 + column].gameObject.SetActive(false);
				minerals[mapIndex].mineralObj[row*13 + column] = null;
			}
		} else {
			if( feverMinerals[DRFeverMgr.instance.GetActiveFeverMapIndex()] != null )
			{
				feverMinerals[DRFeverMgr.instance.GetActiveFeverMapIndex()].mineralObj[row*21+column].gameObject.SetActive(false);
				feverMinerals[DRFeverMgr.instance.GetActiveFeverMapIndex()].mineralObj[row*21+column] = null;
			}
		}
	}
	
	/// <summary>
	/// Fisher–Yates shuffle of array[Offset..arraySize-1] in place: each position swaps with a
	/// random position at or after it, because Random.Range's int upper bound is exclusive. Every
	/// call reseeds Unity's global generator from the clock.
	/// </summary>
	public void SwapRandInt(int[] array, int Offset, int arraySize)
	{
		Random.seed = (int)System.DateTime.Now.Ticks;
		//Iterate through the array
		for (int index = Offset; index < arraySize; index++) 
		{
			//Generate a random number between the Offset and the arraySize
			int randomIndex = Random.Range(index, arraySize);
			//Perform a standard in-place array swap operation
			int temp = array[index];
			array[index] = array[randomIndex];
			array[randomIndex] = temp;
		}
	}
	
	/// <summary>
	/// The same in-place shuffle, applied to a bool list.
	/// </summary>
	public void SwapRandBool(List<bool> array, int Offset, int arraySize)
	{
		Random.seed = (int)System.DateTime.Now.Ticks;
		//Iterate through the array
		for (int index = Offset; index < arraySize; index++) 
		{
			//Generate a random number between the Offset and the arraySize
			int randomIndex = Random.Range(index, arraySize);
			//Perform a standard in-place array swap operation
			bool temp = array[index];
			array[index] = array[randomIndex];
			array[randomIndex] = temp;
		}
	}
}
