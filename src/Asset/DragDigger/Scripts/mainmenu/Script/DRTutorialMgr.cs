/*
 * Runs an in-game tutorial as a fixed chain of coroutine pairs started from Start. Each "Go"
 * coroutine polls every frame until OnTutorialZone sets TutorialState to its step, and each "On"
 * coroutine waits until isNextStep is set. Script text advances only through ClickScreen,
 * TouchScreen or ReleaseScreen, which start enableClickScreen. That coroutine shows the current
 * tutorialStep entry with ShowScriptStep, may set isNextStep, and moves CurScriptStep to the
 * entry's NextScriptSte. MoveOnlyDown and possibleMove are read by other code through IsMoveDown
 * and GetPossibleMove. The pause, stop and continue handlers change Time.timeScale and the bubble
 * layout.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class DRTutorialMgr : MonoBehaviour
{
	/// <summary>
	/// Holds two sets of talk-bubble layout values: ClickContinue restores the _1 set and ClickStop
	/// applies the _2 set.
	/// </summary>
	public BubbleInfo bubbleInfo;
	public GameObject PauseButton;
	/// <summary>
	/// One entry of the tutorial script. enableClickScreen follows NextScriptSte from entry to
	/// entry, so entries are played in the order of that chain rather than simply in array order.
	/// </summary>
	[Serializable]
	public class TutorialStep
	{
		public int CurScriptStep;
		/// <summary>
		/// Index into tutorialStep of the entry shown next. A value at or beyond the array length
		/// ends the tutorial on the next enableClickScreen call.
		/// </summary>
		public int NextScriptSte;
		/// <summary>
		/// Key into the tutorial script table; if the key is missing, the label is set to an empty
		/// message.
		/// </summary>
		public int ScriptTableID;
		public LightyPos lightyPosition;
		public LabelSize labelSize;
		public LableAnimation labelAnimation;
		public bool ShowButton;
		public bool SpeicialCondition;
		/// <summary>
		/// When true, enableClickScreen hides the click hint and sets isNextStep, which lets the
		/// waiting "On" coroutine finish.
		/// </summary>
		public bool NextStep;
		/// <summary>
		/// When true, the click hint stays hidden and the input collider stays off. It also stops
		/// an appear transition from turning isEnableClickScreen on.
		/// </summary>
		public bool ClickRelease;
		/// <summary>
		/// Key into the same tutorial script table, used for the notice text only when
		/// ObjectiveAnimation is appear.
		/// </summary>
		public int TutorialObjectiveID;
		public LableAnimation ObjectiveAnimation;
	}

	/// <summary>
	/// Serialized so these defaults can be changed per scene without code changes.
	/// </summary>
	[Serializable]
	public class BubbleInfo
	{
		public Vector3 bubbleLeftPosition_1 = new Vector3( -286f, -39f, 0f );
		public Vector3 bubbleRightPositoin_1 = new Vector3( 380.9389f, -39f, 0f );
		public Vector3 bubbleLeftScale_1 = new Vector3( 610f, 254f, 0.01f );
		public Vector3 bubbleRightScale_1 = new Vector3( 610f, 254f, 0.01f );
		public Vector3 bubbleLeftPosition_2 = new Vector3( -285.5477f, -124f, 0f );
		public Vector3 bubbleRightPositoin_2 = new Vector3( 380.9389f, -124f, 0f );
		public Vector3 bubbleLeftScale_2 = new Vector3( 610f, 338f, 0.01f );
		public Vector3 bubbleRightScale_2 = new Vector3( 610f, 338f, 0.01f );
		public Vector3 TutorialTalkBubblePosition = new Vector3(-25.31504f, -85.66531f, 0f);
	}

	public TutorialStep[] tutorialStep;

	// collider
	public GameObject InputCollider;
	
	// Controller
	public GameObject InputLeft;
	public GameObject InputRight;
	public GameObject InputItem;

	public GameObject Btn_YorN;

	public GameObject TalkBubble_left;
	public GameObject TalkBubble_right;

	public GameObject Text_Label_Big;
	public GameObject Text_Label_default;
	public GameObject Text_Label_start;
		
	public GameObject Tutorial_Lighty;
	public GameObject Tutorial_Notice;
	public GameObject Tutorial_Talkbubble;



	public GameObject Tutorial_Lighty_Eye;

	public UILabel TutorialNotice;
	public UILabel TutorialTitleNotice;

	public GameObject TutorialClickItem;
	public GameObject TutorialClickRight;
	public GameObject TutorialClickLeft;

	public GameObject TutorialClickScreen;
	
	private static DRTutorialMgr s_Instance = null;

	/// <summary>
	/// Stays -1 until the first zone event. Only OnTutorialZone writes it, and the "Go" coroutines
	/// poll it every frame.
	/// </summary>
	private int TutorialState = -1;

	private int ScriptState = -1;
	/// <summary>
	/// Changed only at the very end of enableClickScreen, after its delay.
	/// </summary>
	private int CurScriptStep = 0;	// 다음 스크립트의 순서

	/// <summary>
	/// True while the guide character is shown, so the appear and disappear animations each play
	/// once per transition.
	/// </summary>
	private bool isAppear = false;
	/// <summary>
	/// OnTutorialZone clears it and enableClickScreen sets it. Every "On" coroutine finishes on it.
	/// </summary>
	private bool isNextStep = false;
	/// <summary>
	/// Set true while a "Go" coroutine waits for its zone, and false once the zone is reached.
	/// </summary>
	private bool MoveOnlyDown = false;
	private bool ShowScript = false;
	public float DecrOxygen = 2f;

	/// <summary>
	/// Set false during steps where the player must read or wait, and set true again when the
	/// matching "On" coroutine finishes.
	/// </summary>
	private bool possibleMove = true;
	public GameObject MainItemSlot_icon;

	public GameObject obj_Pause;
	private string TutorialMessage;
	
	/// <summary>
	/// Drops the scene references and clears both lookup tables when the object is destroyed.
	/// </summary>
	private void RemoveThis() {

		if(null != tutorialStep){
			this.tutorialStep = null;
		}

		if(null != InputCollider){
			this.InputCollider = null;
		}

		if(null != InputLeft){
			this.InputLeft = null;
		}

		if(null != InputRight){
			this.InputRight = null;
		}

		if(null != InputItem){
			this.InputItem = null;
		}

		if(null != Btn_YorN){
			this.Btn_YorN = null;
		}

		if(null != TalkBubble_left){
			this.TalkBubble_left = null;
		}

		if(null != TalkBubble_right){
			this.TalkBubble_right = null;
		}

		if(null != Text_Label_Big){
			this.Text_Label_Big = null;
		}

		if(null != Text_Label_default){
			this.Text_Label_default = null;
		}

		if(null != Text_Label_start){
			this.Text_Label_start = null;
		}

		if(null != Tutorial_Lighty){
			this.Tutorial_Lighty = null;
		}

		if(null != Tutorial_Notice){
			this.Tutorial_Notice = null;
		}

		if(null != Tutorial_Talkbubble){
			this.Tutorial_Talkbubble = null;
		}

		if(null != Tutorial_Lighty_Eye){
			this.Tutorial_Lighty_Eye = null;
		}

		if(null != TutorialNotice){
			this.TutorialNotice = null;
		}

		if(null != TutorialTitleNotice){
			this.TutorialTitleNotice = null;
		}

		if(null != Control_collider){
			this.Control_collider = null;
		}

		if(null != MainItemSlot_icon){
			this.MainItemSlot_icon = null;
		}

		if (null != tutorialScriptTable)
		{
			tutorialScriptTable.Clear();
			tutorialScriptTable = null;
		}

		if (null != notiTable)
		{
			notiTable.Clear();
			notiTable = null;
		}
	}

	/// <summary>
	/// Lazy singleton. It uses the first DRTutorialMgr found in the scene, or else adds one to a
	/// new, empty GameObject.
	/// </summary>
	public static DRTutorialMgr instance
	{
		get
		{
			if( s_Instance == null )
			{
				s_Instance = GameObject.FindObjectOfType(typeof(DRTutorialMgr)) as DRTutorialMgr;
			}
			
			if( s_Instance == null )
			{
				string name = "DRTutorialMgr";
				GameObject g = new GameObject(name);
				s_Instance = g.AddComponent(typeof(DRTutorialMgr)) as DRTutorialMgr;
			}	
			return s_Instance;
		}
	}

	/// <summary>
	/// Clearing the static reference lets the next access to instance look up a fresh object.
	/// </summary>
	void OnDestroy()
	{
		RemoveThis();
		s_Instance = null;
	}

	public bool IsMoveDown()
	{
		return MoveOnlyDown;
	}
	
	public bool GetPossibleMove()
	{
		return possibleMove;
	}

	void Awake(){

		// Loads the tutorial script table before it is fetched here. Start and ShowScriptStep read
		// that table later.
		DRGameTableMgr.instance.LoadTutorialScriptTable ();
		tutorialScriptTable = (Dictionary<int, DRLoadingToolTipData>)DRGameTableMgr.instance.GetTable (DRGameTableMgr.TableDefine.TutorialScript);

		TutorialClickItem.SetActive (false);
		TutorialClickRight.SetActive (false);
		TutorialClickLeft.SetActive (false);
		TutorialClickScreen.SetActive (false);
	}

	/// <summary>
	/// Runs as a coroutine. Each Go/On pair waits for the previous pair to finish, so a zone event
	/// is only acted on if TutorialState still holds that step when the matching "Go" coroutine
	/// polls it. Step 10 runs before step 11 here.
	/// </summary>
	private System.Collections.IEnumerator Start()
	{
		MoveOnlyDown = false;
		isNextStep = false;

		// All controller inputs start disabled. Individual steps enable only the input they teach.
		InputLeft.collider.enabled = false;
		InputRight.collider.enabled = false;
		InputItem.collider.enabled = false;
		notiTable = (Dictionary<int,DRNotiStringData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.NotiStringTable);

		yield return StartCoroutine(GoStepStart());
		yield return StartCoroutine(OnStepStart());

		yield return StartCoroutine(GoStepPos_1());
		yield return StartCoroutine(OnStepPos_1());

		yield return StartCoroutine(GoStepPos_2());
		yield return StartCoroutine(OnStepPos_2());

		yield return StartCoroutine (GoStepPos_3());
		yield return StartCoroutine (OnStepPos_3());
		
		yield return StartCoroutine(GoStepPos_4());
		yield return StartCoroutine(OnStepPos_4());
		
		yield return StartCoroutine(GoStepPos_5());
		yield return StartCoroutine(OnStepPos_5());
		
		yield return StartCoroutine(GoStepPos_6());
		yield return StartCoroutine(OnStepPos_6());

		yield return StartCoroutine(GoStepPos_7());
		yield return StartCoroutine(OnStepPos_7());

		yield return StartCoroutine(GoStepPos_8());
		yield return StartCoroutine(OnStepPos_8());

		yield return StartCoroutine(GoStepPos_9());
		yield return StartCoroutine(OnStepPos_9());

		yield return StartCoroutine(GoStepPos_10());
		yield return StartCoroutine(OnStepPos_10());

		yield return StartCoroutine(GoStepPos_11());
		yield return StartCoroutine(OnStepPos_11());
		
		yield return StartCoroutine(GoStepPos_12());
		yield return StartCoroutine(OnStepPos_12());
		
		yield return StartCoroutine(GoStepPos_13());
		yield return StartCoroutine(OnStepPos_13());
		
		yield return StartCoroutine(GoStepPos_14());
		yield return StartCoroutine(OnStepPos_14());
		
	}
 
 	/// <summary>
 	/// Waits for the start zone, then shows the guide UI and the first script entry.
 	/// </summary>
 	private IEnumerator GoStepStart()
	{
		while( true )
		{
			yield return null;
			if( TutorialState == (int)eTutorialState.Step_Start )
			{
				MoveOnlyDown = false;
				Tutorial_Lighty.SetActive(true);
				Tutorial_Notice.SetActive(true);
				Tutorial_Talkbubble.SetActive(true);

				ClickScreen();
				break;
			}
		}
	}
	
	private IEnumerator OnStepStart()
	{
		while( true )
		{
			yield return null;
			if( isNextStep )
			{
				break;
			}
		}
	}

	/// <summary>
	/// While the player travels to the zone, only downward movement is allowed.
	/// </summary>
	private IEnumerator GoStepPos_1()
	{
		MoveOnlyDown = true;

		while( true )
		{
			yield return null;
			if( TutorialState == (int)eTutorialState.Step_Pos_1 )
			{
				MoveOnlyDown = false;
				ClickScreen();
				break;
			}
		}
	}

	/// <summary>
	/// Enables the left control. On the first frame DRControllerMgr reports any input, it advances
	/// the script once, then waits for an entry with NextStep.
	/// </summary>
	private IEnumerator OnStepPos_1()
	{
		InputLeft.collider.enabled = true;
		TutorialClickLeft.SetActive(true);

		bool firstCheck = false;
		while( true )
		{
			yield return null;

			if( !firstCheck )
			{
				if( !DRControllerMgr.instance.IsNone() )
				{
					ClickScreen();
					firstCheck = true;
				}
			}
			else
			{
				if( isNextStep )
				{
					break;
				}
			}
		}
	}

	/// <summary>
	/// On reaching zone 2, it locks movement and advances the script once. When the controller
	/// reports no input, it waits 1.1 s, disables the left control and advances again, so this step
	/// consumes two script entries.
	/// </summary>
	private IEnumerator GoStepPos_2()
	{
		MoveOnlyDown = false;
		bool FirstStepPos_2 = false;

		while( true )
		{
			yield return null;
			if( TutorialState == (int)eTutorialState.Step_Pos_2 )
			{
				possibleMove = false;
				if(!FirstStepPos_2){
					ReleaseScreen();
					FirstStepPos_2 = true;
				}

				if( DRControllerMgr.instance.IsNone() )
				{
					// WaitForSeconds uses scaled time, so this wait stalls while ClickPause has
					// Time.timeScale at 0.
					yield return new WaitForSeconds(1.1f);
					InputLeft.collider.enabled = false;
					ReleaseScreen();
					TutorialClickLeft.SetActive(false);
					break;		
				}
			}
		}
	}

	private IEnumerator OnStepPos_2()
	{
		while( true )
		{
			yield return null;
			if( isNextStep )
			{
				possibleMove = true;
				break;
			}
		}
	}
	
	private IEnumerator GoStepPos_3()
	{
		MoveOnlyDown = true;
		
		while( true )
		{
			yield return null;
			if( TutorialState == (int)eTutorialState.Step_Pos_3 )
			{
				MoveOnlyDown = false;
				ClickScreen();
				break;
			}
		}
	}

	/// <summary>
	/// Same pattern as OnStepPos_1, but for the right control.
	/// </summary>
	private IEnumerator OnStepPos_3()
	{
		InputRight.collider.enabled = true;
		TutorialClickRight.SetActive(true);

		bool firstCheck = false;
		while( true )
		{
			yield return null;

			if( !firstCheck)
			{
				if(!DRControllerMgr.instance.IsNone()){
					ClickScreen();
					firstCheck = true;
				}
			}
			else
			{
				if( isNextStep )
				{
					break;
				}
			}
		}
	}

	/// <summary>
	/// OnTutorialZone already disables the right control for this zone. The disable here repeats it
	/// once the coroutine notices the state.
	/// </summary>
	private IEnumerator GoStepPos_4()
	{
		while( true )
		{
			yield return null;
			if( TutorialState == (int)eTutorialState.Step_Pos_4 )
			{
				possibleMove = false;
				InputRight.collider.enabled = false;
				TutorialClickRight.SetActive(false);
				ClickScreen();
				break;
			}
		}
	}
	
	private IEnumerator OnStepPos_4()
	{
		while( true )
		{
			yield return null;
			if( isNextStep )
			{
				possibleMove = true;
				break;
			}
		}
	}
	
	private IEnumerator GoStepPos_5()
	{
		MoveOnlyDown = true;
		
		while( true )
		{
			yield return null;
			if( TutorialState == (int)eTutorialState.Step_Pos_5 )
			{
				MoveOnlyDown = false;
				ClickScreen();
				break;
			}
		}
	}
	
	private IEnumerator OnStepPos_5()
	{
		while( true )
		{
			yield return null;
			if( isNextStep )
			{
				break;
			}
		}
	}
	
	private IEnumerator GoStepPos_6()
	{
		MoveOnlyDown = true;
		
		while( true )
		{
			yield return null;
			if( TutorialState == (int)eTutorialState.Step_Pos_6 )
			{
				MoveOnlyDown = false;
				ClickScreen();
				break;
			}
		}
	}
	
	private IEnumerator OnStepPos_6()
	{
		while( true )
		{
			yield return null;
			if( isNextStep )
			{
				break;
			}
		}
	}

	private IEnumerator GoStepPos_7()
	{
		MoveOnlyDown = true;
		
		while( true )
		{
			yield return null;
			if( TutorialState == (int)eTutorialState.Step_Pos_7 )
			{
				MoveOnlyDown = false;
				ClickScreen();
				break;
			}
		}
	}

	private IEnumerator OnStepPos_7()
	{
		while( true )
		{
			yield return null;
			if( isNextStep )
			{
				break;
			}
		}
	}
	
	private IEnumerator GoStepPos_8()
	{
		MoveOnlyDown = true;

		while( true )
		{
			yield return null;
			if( TutorialState == (int)eTutorialState.Step_Pos_8 )
			{
				MoveOnlyDown = false;
				ClickScreen();
				break;
			}
		}
	}

	/// <summary>
	/// Advances the script as soon as it starts, so steps 8 and 9 each consume more than one entry.
	/// It then handles zone 9 itself: it locks movement, releases the screen once, hides the left
	/// hint, and advances again on the first controller input.
	/// </summary>
	private IEnumerator OnStepPos_8()
	{

		ClickScreen();
		InputLeft.collider.enabled = true;
		TutorialClickLeft.SetActive(true);
		bool releasedStepPos_9 = false;
		
		bool firstCheck = false;
		while( true )
		{
			yield return null;

			if( !firstCheck)
			{	
				// The flag keeps ReleaseScreen from firing every frame while the state stays at
				// step 9.
				if( TutorialState == (int)eTutorialState.Step_Pos_9 ){
					possibleMove = false;
					if(!releasedStepPos_9){
						ReleaseScreen();
						releasedStepPos_9 = true;
					}
					InputLeft.collider.enabled = false;
					TutorialClickLeft.SetActive(false);
					if(!DRControllerMgr.instance.IsNone()){
						ClickScreen();
						firstCheck = true;
					}
				}
			}
			else
			{
				if( isNextStep )
				{
					
					break;
				}
			}
		}
	}

	/// <summary>
	/// Usually TutorialState is already Step_Pos_9 after OnStepPos_8, so this advances on the next
	/// frame.
	/// </summary>
	private IEnumerator GoStepPos_9()
	{
		while( true )
		{
			yield return null;
			if( TutorialState == (int)eTutorialState.Step_Pos_9 )
			{	
				ClickScreen();
				break;
			}
		}
	}

	private IEnumerator OnStepPos_9()
	{
		while( true )
		{
			yield return null;
			if( isNextStep )
			{
				possibleMove = true;
				break;
			}
		}
	}

	private IEnumerator GoStepPos_11()
	{
		MoveOnlyDown = true;
		
		while( true )
		{
			yield return null;
			if( TutorialState == (int)eTutorialState.Step_Pos_11 )
			{
				MoveOnlyDown = false;
				ClickScreen();
				break;
			}
		}
	}
	
	private IEnumerator OnStepPos_11()
	{
		while( true )
		{
			yield return null;
			if( isNextStep )
			{
				break;
			}
		}
	}

	/// <summary>
	/// The item slot stays unclickable until the item step, so the player can't use the item early.
	/// </summary>
	private IEnumerator GoStepPos_10()
	{
		MoveOnlyDown = true;
		MainItemSlot_icon.collider.enabled = false;
		while( true )
		{
			yield return null;
			if( TutorialState == (int)eTutorialState.Step_Pos_10 )
			{
				MoveOnlyDown = false;
				ClickScreen();
				break;
			}
		}
	}
	
	/// <summary>
	/// After the NextStep entry, it enables the item slot and shows the item hint. It then waits in
	/// OnUseItem until the hint is hidden.
	/// </summary>
	private IEnumerator OnStepPos_10()
	{
		while( true )
		{
			yield return null;
			if( isNextStep )
			{
				MainItemSlot_icon.collider.enabled = true;
				TutorialClickItem.SetActive(true);
				yield return StartCoroutine(OnUseItem());
				break;
			}
		}
	}

	/// <summary>
	/// Ends once TutorialClickItem goes inactive, which OnExcuteItem does.
	/// </summary>
	private IEnumerator OnUseItem()
	{
		while( true )
		{
			yield return null;
			if( !TutorialClickItem.activeSelf )
			{
				yield break;
			}
		}
	}

	private IEnumerator GoStepPos_12()
	{
		MoveOnlyDown = true;
		
		while( true )
		{
			yield return null;
			if( TutorialState == (int)eTutorialState.Step_Pos_12 )
			{
				MoveOnlyDown = false;
				ClickScreen();
				break;
			}
		}
	}
	
	private IEnumerator OnStepPos_12()
	{
		InputRight.collider.enabled = true;
		TutorialClickRight.SetActive(true);

		bool firstCheck = false;
		while( true )
		{
			yield return null;
			
			if( !firstCheck)
			{
				if(!DRControllerMgr.instance.IsNone()){
					ClickScreen();
					firstCheck = true;
				}
			}
			else
			{
				if( isNextStep )
				{
					// Pauses all iTween animations until OnStepPos_13 calls iTween.Resume.
					iTween.Pause();
					break;
				}
			}
		}
	}

	/// <summary>
	/// Every loop waits one frame and then 0.1 s before draining oxygen by DecrOxygen. With the
	/// default of 2, that is at most about 20 per second, so oxygen keeps dropping until zone 13 is
	/// reached.
	/// </summary>
	private IEnumerator GoStepPos_13()
	{
		while( true )
		{
			yield return null;
			if( TutorialState == (int)eTutorialState.Step_Pos_13 )
			{
				possibleMove = false;
				InputRight.collider.enabled = false;
				TutorialClickRight.SetActive(false);
				ClickScreen();
				break;
			}
			yield return new WaitForSeconds(0.1f);
			DRGameMgr.instance.GetPlayer().DecrOxygen(DecrOxygen, true);
		}
	}
	
	private IEnumerator OnStepPos_13()
	{
		iTween.Resume();
		MoveOnlyDown = false;
		while( true )
		{
			yield return null;
			if( isNextStep )
			{
				possibleMove = true;
				break;
			}
		}
	}
	
	/// <summary>
	/// Drains oxygen the same way as GoStepPos_13. On arrival it locks movement but leaves
	/// MoveOnlyDown set, and OnStepPos_14 clears it.
	/// </summary>
	private IEnumerator GoStepPos_14()
	{
		MoveOnlyDown = true;
		
		while( true )
		{	
			yield return null;
			if( TutorialState == (int)eTutorialState.Step_Pos_14 )
			{
				possibleMove = false;
				ClickScreen();
				break;
			}
			yield return new WaitForSeconds(0.1f);
			DRGameMgr.instance.GetPlayer().DecrOxygen(DecrOxygen, true);
		}
	}
	
	private IEnumerator OnStepPos_14()
	{
		MoveOnlyDown = false;
		while( true )
		{
			yield return null;
			if( isNextStep )
			{
				possibleMove = true;
				break;
			}
		}
	}

	/// <summary>
	/// Maps a zone tag to a TutorialState value. isNextStep is cleared for every tag, including
	/// unknown ones, which leave the state unchanged.
	/// </summary>
	public void OnTutorialZone(string i_tagName)
	{
		isNextStep = false;
		
		switch (i_tagName)
		{
		case "tutorial_step_0":
			TutorialState = (int)eTutorialState.Step_Start;
			break;
		case "tutorial_step_1":
			TutorialState = (int)eTutorialState.Step_Pos_1;
			break;
		case "tutorial_step_2":
			TutorialState = (int)eTutorialState.Step_Pos_2;
			break;
		case "tutorial_step_3":
			TutorialState = (int)eTutorialState.Step_Pos_3;
			break;
		case "tutorial_step_4":
			InputRight.collider.enabled = false;
			TutorialState = (int)eTutorialState.Step_Pos_4;
			break;
		case "tutorial_step_5":
			TutorialState = (int)eTutorialState.Step_Pos_5;
			break;
		case "tutorial_step_6":
			TutorialState = (int)eTutorialState.Step_Pos_6;
			break;
		case "tutorial_step_7":
			TutorialState = (int)eTutorialState.Step_Pos_7;
			break;
		case "tutorial_step_8":
			TutorialState = (int)eTutorialState.Step_Pos_8;
			break;
		case "tutorial_step_9":
			TutorialState = (int)eTutorialState.Step_Pos_9;
			break;
		case "tutorial_step_10":
			TutorialState = (int)eTutorialState.Step_Pos_10;
			break;
		case "tutorial_step_11":
			TutorialState = (int)eTutorialState.Step_Pos_11;
			break;
		case "tutorial_step_12":
			TutorialState = (int)eTutorialState.Step_Pos_12;
			break;
		case "tutorial_step_13":
			TutorialState = (int)eTutorialState.Step_Pos_13;
			break;
		case "tutorial_step_14":
			TutorialState = (int)eTutorialState.Step_Pos_14;
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// ClickScreen, TouchScreen and ReleaseScreen are identical. Each blocks the full-screen
	/// collider and advances the script after 1 s.
	/// </summary>
	private void ClickScreen()
	{
		InputCollider.collider.enabled = false;
		StartCoroutine(enableClickScreen(1.0f));
	}
	
	private void TouchScreen()
	{
		InputCollider.collider.enabled = false;
		StartCoroutine(enableClickScreen(1.0f));
	}
	
	private void ReleaseScreen()
	{
		InputCollider.collider.enabled = false;
		StartCoroutine(enableClickScreen(1.0f));
	}

	/// <summary>
	/// Shows the current entry's text and character animation at once, then after delayTime calls
	/// ShowScriptStep again to also update the objective notice. CurScriptStep is only advanced
	/// after the delay. A second call within that second first shows the same entry, then shows
	/// whatever entry the first call advanced to. Example: CurScriptStep 3, entry 3 with NextStep
	/// true and NextScriptSte 4. Entry 3 is shown, the hint stays hidden, isNextStep becomes true,
	/// and CurScriptStep becomes 4.
	/// </summary>
	private IEnumerator enableClickScreen(float delayTime)
	{
		bool enableClickScreen = false;

		// Running past the last entry ends the tutorial: a 1 s fade, then the loading scene that
		// leads to the main menu.
		if (tutorialStep.Length <= CurScriptStep)
		{
			DRFadeMgr.instance.FadeOut(1);
			yield return new WaitForSeconds(1);
			
			Application.LoadLevel ("loading_to_mainmenu");
			yield break;	// 스크립트 끝
		}
				
		// Logs and stops without advancing, so CurScriptStep stays on this index.
		if (null == tutorialStep[CurScriptStep])
		{
			DRGameMgr.instance.ShowDebugLog ("tutorialStep Not exist CurScriptStep = [" + CurScriptStep + "]");
			yield break;
		}

		ShowScriptStep(CurScriptStep, true);

		yield return new WaitForSeconds(delayTime);

		enableClickScreen = ShowScriptStep(CurScriptStep);

		// The hint and collider turn on only if ShowScriptStep reported click-to-continue and the
		// entry neither releases control nor finishes the step.
		if (!enableClickScreen ||
		    tutorialStep [CurScriptStep].ClickRelease ||
		    tutorialStep [CurScriptStep].NextStep) {
			TutorialClickScreen.SetActive (false);
		} else {
			TutorialClickScreen.SetActive (true);
			InputCollider.collider.enabled = true;
		}

		if (tutorialStep [CurScriptStep].NextStep) {
			isNextStep = true;
		}
		
		CurScriptStep = tutorialStep[CurScriptStep].NextScriptSte;
	}

	/// <summary>
	/// Kept across calls. An appear transition sets it and a disappear transition clears it, so the
	/// returned value reflects the last transition, not only the current entry.
	/// </summary>
	private bool isEnableClickScreen = false;

	public GameObject Control_collider;
	private Dictionary<int, DRNotiStringData> notiTable;
	private Dictionary<int,DRLoadingToolTipData> tutorialScriptTable = null;

	/// <summary>
	/// Fills the label chosen by labelSize, shows the Yes/No button if asked, and plays the
	/// character appear or disappear animation when the entry changes visibility. With
	/// i_showJustScript it returns before touching the objective notice.
	/// </summary>
	public bool ShowScriptStep(int i_curScriptStep, bool i_showJustScript = false)
	{
		TutorialMessage = string.Empty;
		
		int tableID = tutorialStep[i_curScriptStep].ScriptTableID;
		if (tutorialScriptTable.ContainsKey (tableID))
		{
			TutorialMessage = tutorialScriptTable [tableID].desc;
		}
		
		if (tutorialStep [i_curScriptStep].ShowButton) {
			Btn_YorN.SetActive (true);
		} else {
			Btn_YorN.SetActive (false);
		}
		
		if (tutorialStep [i_curScriptStep].labelSize == LabelSize.Big_label) {
			Text_Label_Big.SetActive (true);
			Text_Label_default.SetActive (false);
			Text_Label_start.SetActive (false);
			Text_Label_Big.GetComponent<UILabel> ().text = TutorialMessage;
			
		} else if (tutorialStep [i_curScriptStep].labelSize == LabelSize.default_label) {
			Text_Label_Big.SetActive (false);
			Text_Label_default.SetActive (true);
			Text_Label_start.SetActive (false);
			Text_Label_default.GetComponent<UILabel> ().text = TutorialMessage;
			
		} else if (tutorialStep [i_curScriptStep].labelSize == LabelSize.start_label) {
			Text_Label_Big.SetActive (false);
			Text_Label_default.SetActive (false);
			Text_Label_start.SetActive (true);
			Text_Label_start.GetComponent<UILabel> ().text = TutorialMessage;
			
		}


		// 말풍선 ON/OFF
		Tutorial_Talkbubble.SetActive (true);
		
		// Runs only when the character is hidden. An appear entry while already shown just updates
		// the text.
		if (tutorialStep [i_curScriptStep].labelAnimation == LableAnimation.appear && !isAppear) {
			if ( !isNextStep && !tutorialStep[i_curScriptStep].ClickRelease )
			{
				isEnableClickScreen = true;
			}			
									
			isAppear = true;
			
			if (tutorialStep [i_curScriptStep].lightyPosition == LightyPos.Left) {
				Tutorial_Lighty.animation.Play ("UI_Tutorial_lighty_appear_Left");
				TalkBubble_left.SetActive (true);
				TalkBubble_right.SetActive (false);
			} else if (tutorialStep [i_curScriptStep].lightyPosition == LightyPos.Right) {
				Tutorial_Lighty.animation.Play ("UI_Tutorial_lighty_appear_Right");
				TalkBubble_left.SetActive (false);
				TalkBubble_right.SetActive (true);
			}
			
			if (Tutorial_Lighty_Eye.animation != null) {
				Tutorial_Lighty_Eye.animation.Play ();
			}
			
			
			Tutorial_Talkbubble.animation.Play ("UI_Tutorial_Talkbubble_Left_appear");

		} else if (tutorialStep [i_curScriptStep].labelAnimation == LableAnimation.disappear && isAppear) {
			isEnableClickScreen = false;
			InputCollider.collider.enabled = false;
			isAppear = false;
			
			if (tutorialStep [i_curScriptStep].lightyPosition == LightyPos.Left) {
				Tutorial_Lighty.animation.Play ("UI_Tutorial_lighty_disappear_Left");
			} else if (tutorialStep [i_curScriptStep].lightyPosition == LightyPos.Right) {
				Tutorial_Lighty.animation.Play ("UI_Tutorial_lighty_disappear_Right");
			}
			
			if (Tutorial_Lighty_Eye.animation != null) {
				Tutorial_Lighty_Eye.animation.Stop ();
			}
			
			
			Tutorial_Talkbubble.animation.Play ("UI_Tutorial_Talkbubble_Left_disappear");
		}
		
		if ( i_showJustScript )
		{
			return isEnableClickScreen;
		}
		
		// Reached only on the delayed call from enableClickScreen, or when ClickContinue calls
		// with false.
		if (tutorialStep [i_curScriptStep].ObjectiveAnimation == LableAnimation.appear) {
			if (Tutorial_Notice.animation != null) {
				Tutorial_Notice.animation.Play ("UI_Tutorial_noticebg_appear");
				if (tutorialScriptTable.ContainsKey (tutorialStep [i_curScriptStep].TutorialObjectiveID)) {
					TutorialNotice.text = tutorialScriptTable [tutorialStep [i_curScriptStep].TutorialObjectiveID].desc;
				}
			}
		} else if (tutorialStep [i_curScriptStep].ObjectiveAnimation == LableAnimation.disappear) {
			if (Tutorial_Notice.animation != null) {
				Tutorial_Notice.animation.Play ("UI_Tutorial_noticebg_disappear");
			}
		}
		
		return isEnableClickScreen;
	}
	/// <summary>
	/// Chooses which of the three text labels receives the message; the other two are hidden.
	/// </summary>
	public enum LabelSize{
		start_label,
		default_label,
		Big_label
	}
	
	public enum LableAnimation{
		None,
		appear,
		disappear
	}
	
	public enum LightyPos{
		None,
		Right,
		Left
	}

	/// <summary>
	/// Hiding the item hint is what lets OnUseItem, and so OnStepPos_10, finish.
	/// </summary>
	public void OnExcuteItem()
	{
		TutorialClickItem.SetActive (false);
	}
	
	/// <summary>
	/// Restores normal time and the _1 bubble layout, then redisplays the entry before
	/// CurScriptStep. Example: CurScriptStep 5 gives entry 4. If entry 4 has NextStep, the bubble
	/// is hidden; otherwise entry 4 is shown again in full. CurScriptStep 0 clamps to entry 0.
	/// </summary>
	void ClickContinue()
	{
		Time.timeScale = 1;
		
		if( tutorialStep == null )
		{
			return;
		}	
		PauseButton.SetActive(true);
		
		TalkBubble_left.transform.localScale = bubbleInfo.bubbleLeftScale_1;
		TalkBubble_left.transform.localPosition = bubbleInfo.bubbleLeftPosition_1;
		TalkBubble_left.GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 1f);
		
		TalkBubble_right.transform.localScale = bubbleInfo.bubbleRightScale_1;
		TalkBubble_right.transform.localPosition = bubbleInfo.bubbleRightPositoin_1;
		TalkBubble_right.GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 1f);
		
		// 이 전 스텝 잡아서 다시 스크린 띄우기
		if (CurScriptStep < tutorialStep.Length)
		{
			int prevStep = 0;
			prevStep = CurScriptStep;
			
			prevStep--;
			if (prevStep < 0)
			{
				prevStep = 0;
			}
			
			if (prevStep >= tutorialStep.Length)
			{
				prevStep = tutorialStep.Length - 1;
			}
			
			if (tutorialStep [prevStep].NextStep) {
				Tutorial_Talkbubble.SetActive (false);
			} else {
				instance.ShowScriptStep (prevStep, false);
			}

		}
		else
		{
			// 말풍선 전체 ON/OFF
			Tutorial_Talkbubble.SetActive (false);
		}

		Control_collider.SetActive (true);
		
		obj_Pause.SetActive(false);
	}

	/// <summary>
	/// Replaces the bubble with the noti table string keyed 231 in the start label, using the _2
	/// layout and a smaller Yes/No button. It also disables the control collider and stores 0
	/// through SeFirstTutorial.
	/// </summary>
	void ClickStop()
	{
		Control_collider.SetActive (false);
		
		Text_Label_Big.SetActive (false);
		Text_Label_default.SetActive (false);
		Text_Label_start.SetActive (true);

		if( tutorialStep == null )
		{
			return;
		}

		Tutorial_Talkbubble.animation.Stop();
		if(notiTable.ContainsKey(231)){
			Text_Label_start.GetComponent<UILabel>().text = notiTable[231].notiDesc;
			Text_Label_start.GetComponent<UILabel>().color = new Color(132f/255f, 64f/255f, 46f/255f, 255f/255f);
		}

		if (CurScriptStep < tutorialStep.Length)
		{
			if (tutorialStep [CurScriptStep].lightyPosition == LightyPos.Left) {
				TalkBubble_left.SetActive (true);
				TalkBubble_right.SetActive (false);
				TalkBubble_left.transform.localScale = bubbleInfo.bubbleLeftScale_2;
				TalkBubble_left.transform.localPosition = bubbleInfo.bubbleLeftPosition_2;
				TalkBubble_left.GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 1f);
				
			} else if (tutorialStep [CurScriptStep].lightyPosition == LightyPos.Right) {
				TalkBubble_left.SetActive (false);
				TalkBubble_right.SetActive (true);
				TalkBubble_right.transform.localScale = bubbleInfo.bubbleRightScale_2;
				TalkBubble_right.transform.localPosition = bubbleInfo.bubbleRightPositoin_2;
				TalkBubble_right.GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 1f);
			}
		}
		
		Btn_YorN.SetActive (true);
		Btn_YorN.transform.localPosition = new Vector3 (160f, 41.5f, -5f);
		Btn_YorN.transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);
		
		Tutorial_Talkbubble.SetActive (true);
		Tutorial_Talkbubble.transform.localPosition = bubbleInfo.TutorialTalkBubblePosition;
		
		obj_Pause.SetActive(false);

		DRDataStorageMgr.instance.SeFirstTutorial (0); //0~ 첫플레이 실패, 1~ 첫플레이 완료

	}

	/// <summary>
	/// Stores 1 through SeFirstTutorial, and resets Time.timeScale before the scene load because a
	/// pause may have left it at 0.
	/// </summary>
	void CloseTutorial()
	{
		DRDataStorageMgr.instance.SeFirstTutorial (1); //0~ 첫플레이 실패, 1~ 첫플레이 완료
		Time.timeScale = 1f;
		Application.LoadLevel ("loading_to_mainmenu");
	}
	
	/// <summary>
	/// Setting timeScale to 0 also freezes every WaitForSeconds in the step coroutines until
	/// ClickContinue sets it back to 1.
	/// </summary>
	void ClickPause()
	{
		Time.timeScale = 0;
		PauseButton.SetActive(false);
		obj_Pause.SetActive(true);
	}
}
