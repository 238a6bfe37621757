/*
 * Drives an in-game HUD that shows HP and oxygen gauges, bonus extensions of both, digit-sprite
 * readouts for score, gold and meters, a suit-level icon pair and a Harley or Loel counter. Start
 * reads the player's max stats to size the gauges, caches the bar transforms, hides every digit
 * slot and starts UIUpdate. UIUpdate then loops every 0.2 seconds, rescaling the bars from current
 * against max values and rewriting digit sprites. Each digit method turns a number into its
 * decimal string and assigns one "prefix + character" sprite name per slot, right-aligned, through
 * one shared StringBuilder. Start must run first, because the loop reads the widths and transforms
 * it sets.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Text;

/// <summary>
/// Most sprite and object fields are dereferenced without a null check, so they must be assigned in
/// the scene; score0, HpIcon, OxygenIcon and DepthEventUIObject are the fields checked for null at
/// every use.
/// </summary>
public class DRUIHpOxygenMeters : MonoBehaviour {
	public UISprite HpIcon;
	public UISprite OxygenIcon;

	/// <summary>
	/// Foreground gauges whose width UIUpdate sets to full width times current over max on each
	/// tick.
	/// </summary>
	public UISprite hpBar;
	public UISprite oxygenBar;

	// sub bar
	public UISprite exHpBar;
	/// <summary>
	/// Bonus segment drawn at the right end of the main gauge, shown while the player's bonus HP or
	/// oxygen is positive.
	/// </summary>
	public UISprite exOxygenBar;
	/// <summary>
	/// Background bars behind the gauges; their width is widened whenever a bonus segment is
	/// showing.
	/// </summary>
	public UISprite defaultHpBar;
	public UISprite defaultOxygenBar;

	/// <summary>
	/// Cached in Start and read by UIUpdate; null until Start has run.
	/// </summary>
	Transform hpBarTransform;
	Transform oxygenBarTransform;

	/// <summary>
	/// Start overwrites x with the full-gauge width derived from max HP; y and z keep these values
	/// and are reused for every rescale.
	/// </summary>
	public Vector3 hpBarScale = new Vector3(300, 50, 1);
	/// <summary>
	/// Baseline background width, copied from hpBarScale.x in Start; UIUpdate restores the
	/// background to this when the bonus drops to zero.
	/// </summary>
	public Vector3 defaultHpBarScale = new Vector3(300, 50, 1); 
	/// <summary>
	/// Same role as hpBarScale for oxygen; x is replaced in Start from max oxygen.
	/// </summary>
	public Vector3 oxygenBarScale = new Vector3(300, 50, 1);
	public Vector3 defaultOxygenBarScale = new Vector3(300, 50, 1); 

	/// <summary>
	/// Only y and z are read when the bonus bar is rescaled; when a bonus is active at Start, x
	/// becomes 122.
	/// </summary>
	public Vector3 exHpBarScale = new Vector3(22, 38, 1); 
	public Vector3 exOxygenBarScale = new Vector3(22, 38, 1); 

	/// <summary>
	/// Gauge width below which the bar switches from sliced to simple; it is also the fixed width
	/// used when the gauge is under 25 units and drawn as a horizontal fill.
	/// </summary>
	public float hpChangeSpriteType = 50;
	public float oxygenChangeSpriteType = 50;

	/// <summary>
	/// Score digit slots, filled right to left from score9; score0 is optional and only used for an
	/// eighth digit.
	/// </summary>
	public UISprite score0;
	public UISprite score1;
	public UISprite score2;
	public UISprite score3;
	public UISprite score4;
	public UISprite score5;
	public UISprite score6;
	public UISprite score7;
	public UISprite score8;
	public UISprite score9;

	/// <summary>
	/// Gold digit slots, filled right to left from goldscore11.
	/// </summary>
	public UISprite goldscore1;
	public UISprite goldscore2;
	public UISprite goldscore3;
	public UISprite goldscore4;
	public UISprite goldscore5;
	public UISprite goldscore6;
	public UISprite goldscore7;
	public UISprite goldscore8;
	public UISprite goldscore9;
	public UISprite goldscore10;
	public UISprite goldscore11;

	/// <summary>
	/// Meter digit slots; meter1 holds the rightmost digit.
	/// </summary>
	public UISprite meter1;
	public UISprite meter2;
	public UISprite meter3;
	public UISprite meter4;
	public UISprite meter5;

	/// <summary>
	/// Written by SetGaugeRate from the max-stat tier.
	/// </summary>
	float HPBarGaugeRate;
	float OxygenBarGaugeRate;

	/// <summary>
	/// Scratch width reused for several different bars within one tick; reset to 0 at the start of
	/// each loop.
	/// </summary>
	float scaleTarget;

	/// <summary>
	/// Shared by every digit formatter; each one clears it with Length = 0 before appending, and
	/// the calls run one after another from the coroutine.
	/// </summary>
	StringBuilder sb = new StringBuilder();

	void OnDestroy()
	{
		// Empties and drops the builder when the component is destroyed.
		if(sb != null)
		{
			sb.Length = 0;
			sb = null;
		}
	}

	// Use this for initialization
	void Start () 
	{
		// Reserves room up front so repeated appends during the loop don't grow the buffer.
		sb.EnsureCapacity(500);
		// 계수 Bonus hp 기본바에서 오른쪽에 붙인다.
		exHpBar.gameObject.SetActive(false);
		// Both bonus bars start hidden and are shown only when the player's bonus value is above
		// zero.
		exOxygenBar.gameObject.SetActive(false);

		if(DRGameMgr.instance.GetPlayer().GetIncrHP() > 0)
		{
			exHpBar.gameObject.SetActive(true);
		}

		if(DRGameMgr.instance.GetPlayer().GetIncrOxygen() > 0f)
		{
			exOxygenBar.gameObject.SetActive(true);
		}

		// 게이지 스탯 환산법이 바꼈으니 바+게이지 스케일 갱신
		float GaugeValue = 0;

		// Full gauge width is three units per point below 100 and 300 plus one unit per point from
		// 100 up, so the two pieces meet at 300: max 80 gives 240, max 100 gives 300, max 150
		// gives 350.
		if (DRGameMgr.instance.GetPlayer().GetMaxHP() < 100)
			GaugeValue = DRGameMgr.instance.GetPlayer().GetMaxHP() * 3;
		else
			GaugeValue = 300 + (DRGameMgr.instance.GetPlayer().GetMaxHP() - 100);

		hpBarScale.x = GaugeValue;

		GaugeValue = 0;
		
		if (DRGameMgr.instance.GetPlayer().GetMaxOxygen() < 100)
			GaugeValue = DRGameMgr.instance.GetPlayer().GetMaxOxygen() * 3;
		else
			GaugeValue = 300 +(DRGameMgr.instance.GetPlayer().GetMaxOxygen() - 100);

		oxygenBarScale.x = GaugeValue;

		// With no bonus, the background is exactly as wide as the full gauge.
		defaultHpBarScale.x = hpBarScale.x;
		defaultOxygenBarScale.x = oxygenBarScale.x;

		defaultHpBar.transform.localScale = defaultHpBarScale;
		defaultOxygenBar.transform.localScale = defaultOxygenBarScale;

		if(exHpBar.gameObject.activeSelf)
		{
			// Puts the bonus bar 27 units left of the gauge's right end so it overlaps slightly,
			// fixes its width at 122 and widens the background by 100; with a 300 gauge the bar
			// sits at x 273 and the background is 400 wide.
			exHpBar.transform.localPosition = new Vector3(hpBarScale.x - 27, exHpBar.transform.localPosition.y, exHpBar.transform.localPosition.z);
			exHpBar.transform.localScale = new Vector3(122, exHpBarScale.y, exHpBarScale.z);
			defaultHpBar.transform.localScale = new Vector3(hpBarScale.x + 100, defaultHpBarScale.y, defaultHpBarScale.z);
			// Stores the applied scale so later rescales reuse its y and z.
			exHpBarScale = exHpBar.transform.localScale;
		}


		if(exOxygenBar.gameObject.activeSelf)
		{
			exOxygenBar.transform.localPosition = new Vector3(oxygenBarScale.x - 27, exOxygenBar.transform.localPosition.y, exOxygenBar.transform.localPosition.z);
			exOxygenBar.transform.localScale = new Vector3(122, exOxygenBarScale.y, exOxygenBarScale.z);
			// The oxygen background is set to three units per point of max plus bonus oxygen
			// rather than gauge width plus 100; max 100 with bonus 20 gives 360.
			defaultOxygenBar.transform.localScale = new Vector3((DRGameMgr.instance.GetPlayer().GetMaxOxygen() + DRGameMgr.instance.GetPlayer().GetIncrOxygen()) * 3, defaultOxygenBarScale.y, defaultOxygenBarScale.z );
			exOxygenBarScale = exOxygenBar.transform.localScale;
		}

		// Only the HP gauge is sized here; the oxygen gauge is first sized by the loop.
		hpBar.transform.localScale = hpBarScale;
		hpBarTransform = hpBar.transform;
		oxygenBarTransform = oxygenBar.transform;

		// Prepares the depth event display before the loop starts calling AppearDepthEvent.
		if (DepthEventUIObject != null)
			DepthEventUIObject.Init();

		// StartCoroutine runs the body up to its first yield at once, so the first tick's digit
		// updates happen before the lines below hide every slot; the digits come back on the next
		// tick 0.2 seconds later.
		StartCoroutine(UIUpdate());
		if (score0 != null)
			score0.enabled = false;
		
		// The Update digit methods only ever enable slots, so this block is the one place score,
		// gold and meter slots are hidden.
		score1.enabled = false;
		score2.enabled = false;
		score3.enabled = false;
		score4.enabled = false;
		score5.enabled = false;
		score6.enabled = false;
		score7.enabled = false;
		score8.enabled = false;
		score9.enabled = false;
		
		goldscore1.enabled = false;
		goldscore2.enabled = false;
		goldscore3.enabled = false;
		goldscore4.enabled = false;
		goldscore5.enabled = false;
		goldscore6.enabled = false;
		goldscore7.enabled = false;
		goldscore8.enabled = false;
		goldscore9.enabled = false;
		goldscore10.enabled = false;
		goldscore11.enabled = false;
		
		meter1.enabled = false;
		meter2.enabled = false;
		meter3.enabled = false;
		meter4.enabled = false;
		meter5.enabled = false;

		// Loel Count
		if( DRGameMgr.instance.IsTRFFuncEnable() == true )
		{
			// The counter is shown only when the TRF function is enabled, with the Harley or Loel
			// variant picked by the current type; any other type shows neither variant.
			LoelCountObj.SetActive( true );

			// UI Type의 전환
			switch( DRGameMgr.instance.GetCurrentTRFType() )
			{
			case DRGameMgr.TRFType.Harley:
				HarleyUIObject.SetActive( true );
				break;
			case DRGameMgr.TRFType.Loel:
				LoelUIObject.SetActive( true );
				break;
			}
			// Clears digits, fill and effect so the counter starts from zero.
			ResetLoelCount();
		}

		// 슈트 레벨
		int HPLv = 1;
		// Suit levels default to 1 when there is no member info.
		int OxyLv = 1;

		if (DRDataStorageMgr.instance.GetMemberInfo() != null)
		{
			HPLv = DRDataStorageMgr.instance.GetMemberInfo().m_iHPLevel;
			OxyLv = DRDataStorageMgr.instance.GetMemberInfo().m_iOxyLevel;
		}
		if (HpIcon != null)
		{
			// Levels below 10 get a leading zero so names are always two digits: level 7 gives
			// "Icon_HP_Lv_07", level 12 gives "Icon_HP_Lv_12".
			if (HPLv >= 10)
				HpIcon.spriteName = string.Format("Icon_HP_Lv_{0}", HPLv);
			else
				HpIcon.spriteName = string.Format("Icon_HP_Lv_0{0}", HPLv);
		}

		if (OxygenIcon != null)
		{
			if (OxyLv >= 10)
				OxygenIcon.spriteName = string.Format("Icon_O2_Lv_{0}", OxyLv);
			else
				OxygenIcon.spriteName = string.Format("Icon_O2_Lv_0{0}", OxyLv);
		}
	}

	/// <summary>
	/// 스탯 수치로 게이지 UI 스케일값의 표준비율을 정하는 함수
	/// </summary>
	void SetGaugeRate()
	{
		// Picks a rate by max-stat tier: below 101 gives 3, below 201 gives 2.25, below 301 gives
		// 1.749, below 401 gives 1.425, and anything higher gives 1.2; oxygen uses the same tiers.
		if (DRGameMgr.instance.GetPlayer().GetMaxHP() < 101)
			HPBarGaugeRate = 3;
		else if (DRGameMgr.instance.GetPlayer().GetMaxHP() < 201)
			HPBarGaugeRate = 2.25f;
		else if (DRGameMgr.instance.GetPlayer().GetMaxHP() < 301)
			HPBarGaugeRate = 1.749f;
		else if (DRGameMgr.instance.GetPlayer().GetMaxHP() < 401)
			HPBarGaugeRate = 1.425f;
		else
			HPBarGaugeRate = 1.2f;

		// 산소..
		if (DRGameMgr.instance.GetPlayer().GetMaxOxygen() < 101)
			OxygenBarGaugeRate = 3;
		else if (DRGameMgr.instance.GetPlayer().GetMaxOxygen() < 201)
			OxygenBarGaugeRate = 2.25f;
		else if (DRGameMgr.instance.GetPlayer().GetMaxOxygen() < 301)
			OxygenBarGaugeRate = 1.749f;
		else if (DRGameMgr.instance.GetPlayer().GetMaxOxygen() < 401)
			OxygenBarGaugeRate = 1.425f;
		else
			OxygenBarGaugeRate = 1.2f;
	}

	#region Loel Count
	/// <summary>
	/// Root of the counter display; ResetLoelCount does nothing when it is unassigned.
	/// </summary>
	public GameObject LoelCountObj;
	/// <summary>
	/// Counter digit slots for hundreds, tens and ones, in that order.
	/// </summary>
	public UISprite LoelCount1;
	public UISprite LoelCount2;
	public UISprite LoelCount3;
	/// <summary>
	/// Shown in place of the digits while the character function state is active.
	/// </summary>
	public GameObject LoelCountEffect;
	public GameObject LoelUIObject;
	public GameObject HarleyUIObject;
	/// <summary>
	/// Progress sprites whose fillAmount is set to the collected-over-active ratio for Loel or
	/// Harley.
	/// </summary>
	public UISprite LoelCountSprite;
	public UISprite HarelyCountSprite;
	bool LoelCountEnable = false;

	void ResetLoelCount()
	{
		// Lets scenes without the counter skip the reset.
		if( LoelCountObj == null )
			return;

		// Hides the hundreds and tens slots and points the ones slot at the zero sprite.
		LoelCount1.enabled = false;
		LoelCount2.enabled = false;
		LoelCount3.spriteName = "Img_m_0";

		// UI Type의 전환
		switch( DRGameMgr.instance.GetCurrentTRFType() )
		{
		case DRGameMgr.TRFType.Harley:
			HarelyCountSprite.fillAmount = 0;
			break;
		case DRGameMgr.TRFType.Loel:
			LoelCountSprite.fillAmount = 0;
			break;
		}
		LoelCountEffect.SetActive( false );
	}
	/// <summary>
	/// Sets the fill to the sum over the active count, then writes the sum's digits right-aligned
	/// into the three slots. The division is in float, so an active count of 0 gives Infinity or
	/// NaN instead of throwing. For a sum of 47, LoelCount2 gets "Img_m_4" and LoelCount3 gets
	/// "Img_m_7". Sums of four or more digits match no case and leave the digits unchanged.
	/// </summary>
	void UpdateLoelCount( int currentSumCount, int currentActiveMineralCount )
	{
		string meterStr = currentSumCount.ToString();
		sb.Length = 0;
		// Collecting again hides the effect that the character-function state showed.
		if (LoelCountEffect.activeSelf == true)
		{
			LoelCountEffect.SetActive( false );
		}

		float ratio = ( (float)currentSumCount / (float)currentActiveMineralCount );

		// UI Type의 전환
		switch( DRGameMgr.instance.GetCurrentTRFType() )
		{
		case DRGameMgr.TRFType.Harley:
			HarelyCountSprite.fillAmount = ratio;
			break;
		case DRGameMgr.TRFType.Loel:
			LoelCountSprite.fillAmount = ratio;
			break;
		}

		switch( meterStr.Length )
		{
		case 1:
			LoelCount3.enabled = true;
			sb.AppendFormat( "Img_m_{0}", currentSumCount );
			LoelCount3.spriteName = sb.ToString();
			break;
		case 2:
			LoelCount3.enabled = true;
			LoelCount2.enabled = true;
			sb.AppendFormat("Img_m_{0}", meterStr.Substring(0, 1));
			LoelCount2.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_m_{0}", meterStr.Substring(1, 1));
			LoelCount3.spriteName = sb.ToString();
			break;
		case 3:
			LoelCount1.enabled = true;
			LoelCount2.enabled = true;
			LoelCount3.enabled = true;
			sb.AppendFormat("Img_m_{0}", meterStr.Substring(0, 1));
			LoelCount1.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_m_{0}", meterStr.Substring(1, 1));
			LoelCount2.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_m_{0}", meterStr.Substring(2, 1));
			LoelCount3.spriteName = sb.ToString();
			break;
		}
	}
	#endregion


	/// <summary>
	/// Writes gold right-aligned ending at goldscore11. From four digits on, goldscore8 is enabled
	/// but never given a digit, and from seven digits goldscore4 is treated the same way, so those
	/// slots sit between groups of three digits. For 12345 the slots get goldscore6 "1", goldscore7
	/// "2", goldscore9 "3", goldscore10 "4", goldscore11 "5". Ten-digit values match no case and
	/// leave the slots unchanged.
	/// </summary>
	void UpdateGolds(int golds)
	{
		string goldStr = golds.ToString();
		sb.Length = 0;
		switch(goldStr.Length)
		{
		case 1:
			goldscore11.enabled = true;
			// A single digit is formatted straight from the int, which gives the same character as
			// the string.
			sb.AppendFormat("Img_Ingame_gold_{0}",golds);
			goldscore11.spriteName = sb.ToString();
			break;
		case 2:
			goldscore11.enabled = true;
			goldscore10.enabled = true;
			sb.AppendFormat("Img_Ingame_gold_{0}",goldStr.Substring(0,1));
			goldscore10.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_gold_{0}",goldStr.Substring(1,1));
			goldscore11.spriteName = sb.ToString();
			break;
		case 3:
			goldscore11.enabled = true;
			goldscore10.enabled = true;
			goldscore9.enabled = true;
			sb.AppendFormat("Img_Ingame_gold_{0}",goldStr.Substring(0,1));
			goldscore9.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_gold_{0}",goldStr.Substring(1,1));
			goldscore10.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_gold_{0}",goldStr.Substring(2,1));
			goldscore11.spriteName = sb.ToString();
			break;
		case 4:
			goldscore11.enabled = true;
			goldscore10.enabled = true;
			goldscore9.enabled = true;
			goldscore8.enabled = true;
			goldscore7.enabled = true;
			sb.AppendFormat("Img_Ingame_gold_{0}",goldStr.Substring(0,1));
			goldscore7.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_gold_{0}",goldStr.Substring(1,1));
			goldscore9.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_gold_{0}",goldStr.Substring(2,1));
			goldscore10.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_gold_{0}",goldStr.Substring(3,1));
			goldscore11.spriteName = sb.ToString();
			break;
		case 5:
			goldscore11.enabled = true;
			goldscore10.enabled = true;
			goldscore9.enabled = true;
			goldscore8.enabled = true;
			goldscore7.enabled = true;
			goldscore6.enabled = true;
			sb.AppendFormat("Img_Ingame_gold_{0}",goldStr.Substring(0,1));
			goldscore6.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_gold_{0}",goldStr.Substring(1,1));
			goldscore7.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_gold_{0}",goldStr.Substring(2,1));
			goldscore9.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_gold_{0}",goldStr.Substring(3,1));
			goldscore10.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_gold_{0}",goldStr.Substring(4,1));
			goldscore11.spriteName = sb.ToString();
			break;
		case 6:
			goldscore11.enabled = true;
			goldscore10.enabled = true;
			goldscore9.enabled = true;
			goldscore8.enabled = true;
			goldscore7.enabled = true;
			goldscore6.enabled = true;
			goldscore5.enabled = true;
			sb.AppendFormat("Img_Ingame_gold_{0}",goldStr.Substring(0,1));
			goldscore5.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_gold_{0}",goldStr.Substring(1,1));
			goldscore6.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_gold_{0}",goldStr.Substring(2,1));
			goldscore7.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_gold_{0}",goldStr.Substring(3,1));
			goldscore9.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_gold_{0}",goldStr.Substring(4,1));
			goldscore10.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_gold_{0}",goldStr.Substring(5,1));
			goldscore11.spriteName = sb.ToString();
			break;
		case 7:
			goldscore11.enabled = true;
			goldscore10.enabled = true;
			goldscore9.enabled = true;
			goldscore8.enabled = true;
			goldscore7.enabled = true;
			goldscore6.enabled = true;
			goldscore5.enabled = true;
			goldscore4.enabled = true;
			goldscore3.enabled = true;
			sb.AppendFormat("Img_Ingame_gold_{0}",goldStr.Substring(0,1));
			goldscore3.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_gold_{0}",goldStr.Substring(1,1));
			goldscore5.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_gold_{0}",goldStr.Substring(2,1));
			goldscore6.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_gold_{0}",goldStr.Substring(3,1));
			goldscore7.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_gold_{0}",goldStr.Substring(4,1));
			goldscore9.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_gold_{0}",goldStr.Substring(5,1));
			goldscore10.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_gold_{0}",goldStr.Substring(6,1));
			goldscore11.spriteName = sb.ToString();
			break;
		case 8:
			goldscore11.enabled = true;
			goldscore10.enabled = true;
			goldscore9.enabled = true;
			goldscore8.enabled = true;
			goldscore7.enabled = true;
			goldscore6.enabled = true;
			goldscore5.enabled = true;
			goldscore4.enabled = true;
			goldscore3.enabled = true;
			goldscore2.enabled = true;
			sb.AppendFormat("Img_Ingame_gold_{0}",goldStr.Substring(0,1));
			goldscore2.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_gold_{0}",goldStr.Substring(1,1));
			goldscore3.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_gold_{0}",goldStr.Substring(2,1));
			goldscore5.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_gold_{0}",goldStr.Substring(3,1));
			goldscore6.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_gold_{0}",goldStr.Substring(4,1));
			goldscore7.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_gold_{0}",goldStr.Substring(5,1));
			goldscore9.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_gold_{0}",goldStr.Substring(6,1));
			goldscore10.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_gold_{0}",goldStr.Substring(7,1));
			goldscore11.spriteName = sb.ToString();
			break;
		case 9:
			goldscore11.enabled = true;
			goldscore10.enabled = true;
			goldscore9.enabled = true;
			goldscore8.enabled = true;
			goldscore7.enabled = true;
			goldscore6.enabled = true;
			goldscore5.enabled = true;
			goldscore4.enabled = true;
			goldscore3.enabled = true;
			goldscore2.enabled = true;
			goldscore1.enabled = true;
			sb.AppendFormat("Img_Ingame_gold_{0}",goldStr.Substring(0,1));
			goldscore1.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_gold_{0}",goldStr.Substring(1,1));
			goldscore2.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_gold_{0}",goldStr.Substring(2,1));
			goldscore3.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_gold_{0}",goldStr.Substring(3,1));
			goldscore5.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_gold_{0}",goldStr.Substring(4,1));
			goldscore6.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_gold_{0}",goldStr.Substring(5,1));
			goldscore7.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_gold_{0}",goldStr.Substring(6,1));
			goldscore9.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_gold_{0}",goldStr.Substring(7,1));
			goldscore10.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_gold_{0}",goldStr.Substring(8,1));
			goldscore11.spriteName = sb.ToString();
			break;
		}
	}

	/// <summary>
	/// Writes the meter count with meter1 as the ones digit. With four digits the leading digit
	/// goes to meter5, meter4 is enabled without a digit, and the rest fill meter3 to meter1: 1234
	/// gives meter5 "1", meter3 "2", meter2 "3", meter1 "4". Five or more digits match no case.
	/// </summary>
	void UpdateMeters(int meter)
	{
		string meterStr = meter.ToString();
		sb.Length = 0;
		switch(meterStr.Length)
		{
		case 1:
			meter1.enabled = true;
			sb.AppendFormat("Img_Ingame_m_{0}",meter);
			meter1.spriteName = sb.ToString();
			break;
		case 2:
			meter1.enabled = true;
			meter2.enabled = true;
			sb.AppendFormat("Img_Ingame_m_{0}",meterStr.Substring(0,1));
			meter2.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_m_{0}",meterStr.Substring(1,1));
			meter1.spriteName = sb.ToString();
			break;
		case 3:
			meter1.enabled = true;
			meter2.enabled = true;
			meter3.enabled = true;
			sb.AppendFormat("Img_Ingame_m_{0}",meterStr.Substring(0,1));
			meter3.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_m_{0}",meterStr.Substring(1,1));
			meter2.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_m_{0}",meterStr.Substring(2,1));
			meter1.spriteName = sb.ToString();
			break;
		case 4:
			meter1.enabled = true;
			meter2.enabled = true;
			meter3.enabled = true;
			meter4.enabled = true;
			meter5.enabled = true;
			sb.AppendFormat("Img_Ingame_m_{0}",meterStr.Substring(0,1));
			meter5.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_m_{0}",meterStr.Substring(1,1));
			meter3.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_m_{0}",meterStr.Substring(2,1));
			meter2.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_m_{0}",meterStr.Substring(3,1));
			meter1.spriteName = sb.ToString();
			break;
		}
	}

	/// <summary>
	/// Optional; AppearDepthEvent returns early when it is unassigned.
	/// </summary>
	public DRShowDepthEventUI DepthEventUIObject;
	void AppearDepthEvent()
	{
		if( DepthEventUIObject == null )
			return;

		// Called every tick, so CheckData decides whether the animation plays on a given tick.
		if (DepthEventUIObject.CheckData())
		{
			DepthEventUIObject.PlayAnimation();
		}
	}
	
	/// <summary>
	/// Writes the score right-aligned ending at score9. From four digits score6 is enabled without
	/// a digit, and from seven digits score2 is too. With eight digits the leading digit goes to
	/// score0 only if it is assigned: 12345678 gives score0 "1", score1 "2", score3 "3", score4
	/// "4", score5 "5", score7 "6", score8 "7", score9 "8". Nine or more digits match no case.
	/// </summary>
	void UpdateScore(int score)
	{
		string scoreStr = score.ToString();
		sb.Length = 0;
		switch(scoreStr.Length)
		{
		case 1:
			score9.enabled = true;
			sb.AppendFormat("Img_Ingame_score_{0}",score);
			score9.spriteName = sb.ToString();
			break;
		case 2:
			score9.enabled = true;
			score8.enabled = true;
			sb.AppendFormat("Img_Ingame_score_{0}",scoreStr.Substring(0,1));
			score8.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_score_{0}",scoreStr.Substring(1,1));
			score9.spriteName = sb.ToString();
			break;
		case 3:
			score9.enabled = true;
			score8.enabled = true;
			score7.enabled = true;
			sb.AppendFormat("Img_Ingame_score_{0}",scoreStr.Substring(0,1));
			score7.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_score_{0}",scoreStr.Substring(1,1));
			score8.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_score_{0}",scoreStr.Substring(2,1));
			score9.spriteName = sb.ToString();
			break;
		case 4:
			score9.enabled = true;
			score8.enabled = true;
			score7.enabled = true;
			score6.enabled = true;
			score5.enabled = true;
			sb.AppendFormat("Img_Ingame_score_{0}",scoreStr.Substring(0,1));
			score5.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_score_{0}",scoreStr.Substring(1,1));
			score7.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_score_{0}",scoreStr.Substring(2,1));
			score8.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_score_{0}",scoreStr.Substring(3,1));
			score9.spriteName = sb.ToString();
			break;
		case 5:
			score9.enabled = true;
			score8.enabled = true;
			score7.enabled = true;
			score6.enabled = true;
			score5.enabled = true;
			score4.enabled = true;
			sb.AppendFormat("Img_Ingame_score_{0}",scoreStr.Substring(0,1));
			score4.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_score_{0}",scoreStr.Substring(1,1));
			score5.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_score_{0}",scoreStr.Substring(2,1));
			score7.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_score_{0}",scoreStr.Substring(3,1));
			score8.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_score_{0}",scoreStr.Substring(4,1));
			score9.spriteName = sb.ToString();
			break;
		case 6:
			score9.enabled = true;
			score8.enabled = true;
			score7.enabled = true;
			score6.enabled = true;
			score5.enabled = true;
			score4.enabled = true;
			score3.enabled = true;
			sb.AppendFormat("Img_Ingame_score_{0}",scoreStr.Substring(0,1));
			score3.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_score_{0}",scoreStr.Substring(1,1));
			score4.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_score_{0}",scoreStr.Substring(2,1));
			score5.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_score_{0}",scoreStr.Substring(3,1));
			score7.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_score_{0}",scoreStr.Substring(4,1));
			score8.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_score_{0}",scoreStr.Substring(5,1));
			score9.spriteName = sb.ToString();
			break;
		case 7:
			score9.enabled = true;
			score8.enabled = true;
			score7.enabled = true;
			score6.enabled = true;
			score5.enabled = true;
			score4.enabled = true;
			score3.enabled = true;
			score2.enabled = true;
			score1.enabled = true;
			sb.AppendFormat("Img_Ingame_score_{0}",scoreStr.Substring(0,1));
			score1.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_score_{0}",scoreStr.Substring(1,1));
			score3.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_score_{0}",scoreStr.Substring(2,1));
			score4.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_score_{0}",scoreStr.Substring(3,1));
			score5.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_score_{0}",scoreStr.Substring(4,1));
			score7.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_score_{0}",scoreStr.Substring(5,1));
			score8.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_score_{0}",scoreStr.Substring(6,1));
			score9.spriteName = sb.ToString();
			break;
		case 8:
			score9.enabled = true;
			score8.enabled = true;
			score7.enabled = true;
			score6.enabled = true;
			score5.enabled = true;
			score4.enabled = true;
			score3.enabled = true;
			score2.enabled = true;
			score1.enabled = true;
			if (score0 != null)
				score0.enabled = true;


			if(score0 != null)
			{
				sb.AppendFormat("Img_Ingame_score_{0}",scoreStr.Substring(0,1));
				score0.spriteName = sb.ToString();
			}

			// Clears the builder whether or not the score0 branch appended to it.
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_score_{0}",scoreStr.Substring(1,1));
			score1.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_score_{0}",scoreStr.Substring(2,1));
			score3.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_score_{0}",scoreStr.Substring(3,1));
			score4.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_score_{0}",scoreStr.Substring(4,1));
			score5.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_score_{0}",scoreStr.Substring(5,1));
			score7.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_score_{0}",scoreStr.Substring(6,1));
			score8.spriteName = sb.ToString();
			sb.Length = 0;
			sb.AppendFormat("Img_Ingame_score_{0}",scoreStr.Substring(7,1));
			score9.spriteName = sb.ToString();
			break;
		}
	}

	/// <summary>
	/// Runs forever at 0.2-second intervals until Unity stops it with the object. The bonus values
	/// read before the loop are the 100% reference: the bonus bar is 22 plus 100 times current over
	/// reference units wide, and the background grows by the same 100-times ratio. With a reference
	/// of 50 and a current bonus of 25, the bonus bar is 72 wide and the background is 50 units
	/// wider.
	/// </summary>
	IEnumerator UIUpdate()
	{
		float defaultIncrHP = DRGameMgr.instance.GetPlayer().GetIncrHP();
		float defaultIncrOxygen = DRGameMgr.instance.GetPlayer().GetIncrOxygen();
		while(true)
		{
			scaleTarget = 0;
			if ( ( null != DRGameMgr.instance.GetPlayer() ) )
			{
				int currentHP = DRGameMgr.instance.GetPlayer().GetHP();
				float currentOxygen = DRGameMgr.instance.GetPlayer().GetOxygen();
				float MaxHP = DRGameMgr.instance.GetPlayer().GetMaxHP();
				float MaxOxygen = DRGameMgr.instance.GetPlayer().GetMaxOxygen();

				// A zero max would divide by zero below, so bar updates are skipped while digits
				// and counters still refresh.
				if(MaxHP != 0 && MaxOxygen != 0)
				{
					// Bonus visibility is recomputed every tick from the live value, and the
					// background returns to its baseline once the bonus is gone.
					if(DRGameMgr.instance.GetPlayer().GetIncrHP() <= 0)
					{
						defaultHpBar.transform.localScale = defaultHpBarScale;
						exHpBar.gameObject.SetActive(false);
					}
					else
					{
						// exSub
						exHpBar.gameObject.SetActive(true);
					}
					
					if(DRGameMgr.instance.GetPlayer().GetIncrOxygen() <= 0)
					{
						defaultOxygenBar.transform.localScale = defaultOxygenBarScale;
						exOxygenBar.gameObject.SetActive(false);
					}
					else
					{
						exOxygenBar.gameObject.SetActive(true);
					}
					
					// Bonus HP
					if(exHpBar.gameObject.activeSelf) // 배경 늘이기
					{
						// If there was no bonus when the loop began, the first positive bonus seen
						// becomes the reference, so it starts at full width.
						if(defaultIncrHP <= 0)
						{
							defaultIncrHP = DRGameMgr.instance.GetPlayer().GetIncrHP();
						}

						scaleTarget = 22 + (DRGameMgr.instance.GetPlayer().GetIncrHP() / defaultIncrHP * 100);

						// A ratio that adds nothing hides the bonus bar and resets the background.
						if(scaleTarget <= 22)
						{
							defaultHpBar.transform.localScale = defaultHpBarScale;
							exHpBar.gameObject.SetActive(false);
						}

						// Repositioned every tick against the gauge's full width, matching the
						// placement done in Start.
						exHpBar.transform.localPosition = new Vector3(hpBarScale.x - 27, exHpBar.transform.localPosition.y, exHpBar.transform.localPosition.z);
						exHpBar.transform.localScale = new Vector3(scaleTarget, exHpBarScale.y, exHpBarScale.z);

						scaleTarget = defaultHpBarScale.x + (DRGameMgr.instance.GetPlayer().GetIncrHP() / defaultIncrHP * 100);
						defaultHpBar.transform.localScale = new Vector3(scaleTarget, defaultHpBarScale.y, defaultHpBarScale.z );
					}
					
					if(exOxygenBar.gameObject.activeSelf)
					{
						if(defaultIncrOxygen <= 0)
						{
							defaultIncrOxygen = DRGameMgr.instance.GetPlayer().GetIncrOxygen();
						}
						
						scaleTarget = 22 + ((DRGameMgr.instance.GetPlayer().GetIncrOxygen() / defaultIncrOxygen) * 100);
						
						if(scaleTarget <= 22)
						{
							exOxygenBar.gameObject.SetActive(false);
						}
						
						exOxygenBar.transform.localPosition = new Vector3(oxygenBarScale.x - 27, exOxygenBar.transform.localPosition.y, exOxygenBar.transform.localPosition.z);
						exOxygenBar.transform.localScale = new Vector3(scaleTarget, exOxygenBarScale.y, exOxygenBarScale.z );

						scaleTarget = defaultOxygenBarScale.x + ((DRGameMgr.instance.GetPlayer().GetIncrOxygen() / defaultIncrOxygen) * 100);
						defaultOxygenBar.transform.localScale = new Vector3(scaleTarget, defaultOxygenBarScale.y, defaultOxygenBarScale.z );
					}


					// The gauge has four states by width: at 0 or less it is hidden; below 25 it
					// is drawn at the fixed hpChangeSpriteType width as a horizontal fill of width
					// over that value; below hpChangeSpriteType it is a simple sprite scaled to
					// width; otherwise it is sliced. With a 300 gauge and max 100, HP 5 gives
					// width 15 and fill 0.3 at width 50; HP 10 gives width 30, drawn simple; HP 60
					// gives width 180, drawn sliced.
					scaleTarget = (hpBarScale.x * currentHP / MaxHP);
					if (scaleTarget <= 0)
					{
						hpBarTransform.gameObject.SetActive(false);
					}
					else if (scaleTarget < 25)
					{
						hpBarTransform.localScale = new Vector3(hpChangeSpriteType, hpBarScale.y, hpBarScale.z );
						hpBar.type = UISprite.Type.Filled;
						hpBar.fillDirection = UISprite.FillDirection.Horizontal;
						hpBar.fillAmount = scaleTarget / hpChangeSpriteType;
					}
					else if (scaleTarget < hpChangeSpriteType)
					{
						hpBar.type = UISprite.Type.Simple;
						hpBarTransform.gameObject.SetActive(true);
						hpBarTransform.localScale = new Vector3(scaleTarget, hpBarScale.y, hpBarScale.z);
					}
					else
					{
						hpBar.type = UISprite.Type.Sliced;
						hpBarTransform.gameObject.SetActive(true);
						hpBarTransform.localScale = new Vector3(scaleTarget, hpBarScale.y, hpBarScale.z);
					}
					
					// Oxygen follows the same four width states as HP.
					scaleTarget = (oxygenBarScale.x * currentOxygen / MaxOxygen);
					if (scaleTarget <= 0)
					{
						scaleTarget = 0.001f;
						oxygenBarTransform.gameObject.SetActive(false);
					}
					else if (scaleTarget < 25)
					{
						oxygenBarTransform.localScale = new Vector3(oxygenChangeSpriteType, oxygenBarScale.y, oxygenBarScale.z );
						oxygenBar.type = UISprite.Type.Filled;
						oxygenBar.fillDirection = UISprite.FillDirection.Horizontal;
						oxygenBar.fillAmount = scaleTarget / oxygenChangeSpriteType;
					}
					else if (scaleTarget < oxygenChangeSpriteType)
					{
						oxygenBar.type = UISprite.Type.Simple;
						oxygenBarTransform.gameObject.SetActive(true);
						oxygenBarTransform.localScale = new Vector3(scaleTarget, oxygenBarScale.y, oxygenBarScale.z);
					}
					else
					{
						oxygenBar.type = UISprite.Type.Sliced;
						oxygenBarTransform.gameObject.SetActive(true);
						oxygenBarTransform.localScale = new Vector3(scaleTarget, oxygenBarScale.y, oxygenBarScale.z);
					}
				}
				
				// Score
				UpdateScore(DRDataStorageMgr.instance.GetCurScore());
				
				// Gold
				UpdateGolds(DRDataStorageMgr.instance.GetCurGold());
				
				// Meter
				UpdateMeters(DRGameMgr.instance.GetMeters(false));
				
				// Depth Event
				AppearDepthEvent();

				// Loel Count
				if( LoelCountObj != null )
				{
					// The counter tracks the mineral sum against the active count of the current
					// type while the TRF function is on and the character-function state is off.
					if( DRGameMgr.instance.IsTRFFuncEnable() == true
					   && DRGameMgr.instance.IsCharFunctionPlayerState() == false )
					{
						switch( DRGameMgr.instance.GetCurrentTRFType() )
						{
						case DRGameMgr.TRFType.Harley:
							UpdateLoelCount( DRMineralMgr.instance.GetTRFSumCount(), DRGameMgr.instance.GetTRFHarleyActiveMineralCount() );
							break;
						case DRGameMgr.TRFType.Loel:
							UpdateLoelCount( DRMineralMgr.instance.GetTRFSumCount(), DRGameMgr.instance.GetTRFLoelActiveMineralCount() );
							break;
						}

					}
					else if( DRGameMgr.instance.IsTRFFuncEnable() == true
							&& DRGameMgr.instance.IsCharFunctionPlayerState() == true )
					{
						// Checking activeSelf means the digits are hidden and the effect shown
						// just once, on entering the state, and not on every tick.
						if( LoelCountEffect.activeSelf == false )
						{
							LoelCountEffect.SetActive( true );
							LoelCount1.enabled = false;
							LoelCount2.enabled = false;
							LoelCount3.enabled = false;
						}
					}
					else
					{
						// With the TRF function off, the counter is reset on every tick.
						ResetLoelCount();
					}
				}
			}
			// Sets the refresh rate for every gauge and readout above.
			yield return new WaitForSeconds(0.2f);
		}
	}
}
