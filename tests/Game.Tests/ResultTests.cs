/*
 * Plays whole games through the Session helpers and Host's frame loop, then checks how a game
 * ends: revival offers paid in drill stones, the pause menu, the result scene's count-up and its
 * two buttons, the tutorial's script, and the sound options. Each test begins with Session.Lobby
 * or Session.Title, which reset the engine, the saved data, the server and the game's static
 * fields, and the assembly runs the tests one at a time. Touches are sent as object and method
 * names. Waits go through Host.RunUntil with a frame limit, so a flow that never arrives fails its
 * assertion instead of hanging.
 */
using UnityEngine;
using Xunit;

// The end of a game: death and revival, pause, the result and the way back, the tutorial, sound and voice.
public class ResultTests
{
	/// <summary>
	/// Fetched again on every use, so after a scene load it returns the current game manager's
	/// player rather than a kept reference.
	/// </summary>
	static DRPlayer Player { get { return DRGameMgr.instance.GetPlayer(); } }

	/// <summary>
	/// The offer counts as showing while its purchase panel can be found by name.
	/// </summary>
	static bool Offered() { return Session.Active("RevivialitemBuyUI"); }

	// a member's game, started from the lobby's mission panel, running after the count
	static void MemberGame()
	{
		Session.Lobby();
		Session.Send("DRClickOpenMission", "starGame");
		// Both conditions are needed: the play scene is loaded before its start count ends, and
		// IsPlay turns true only after that count.
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "test_play" && DRGameMgr.instance.IsPlay(), 900), "the game starts");
	}

	// the player's HP spent, as a trap or an enemy takes it; runs until the revival offer or the result
	static void Die()
	{
		// One large decrement, so a single call takes all the HP.
		Player.DecrHP(100000, true);
		// Either outcome passes here because a guest, or a player past the revivals, gets no
		// offer; each caller asserts which outcome it expects.
		Assert.True(Host.RunUntil(() => Offered() || Application.loadedLevelName == "Result", 600), "a death ends in an offer or the result");
	}

	[Fact]
	public void OxygenAtZeroOffersARevivalForDrillStonesAndARefusalEndsAtTheResult()
	{
		MemberGame();
		// Read before the death so the check after the revival can compare the exact cost.
		int stones = DRDataStorageMgr.instance.GetMemberInfo().m_iDrillStone;
		// Taking the whole maximum empties the oxygen in one step; the game then takes the HP by
		// itself over time, hence the 3000-frame limit.
		Player.DecrOxygen(Player.GetMaxOxygen());
		Assert.True(Host.RunUntil(Offered, 3000), "oxygen at zero takes the HP and offers a revival");
		// Lable3 shows the price of the revival on offer, 5 stones for the first one.
		Assert.Equal("5", GameObject.Find("Lable3").GetComponent<UILabel>().text);

		Session.Send("DRGameMgr", "DrillStone_Alive");
		Assert.True(Host.RunUntil(() => !DRGameMgr.instance.IsDead(), 300), "the revival brings the player back");
		Assert.False(Offered());
		Assert.True(Player.GetHP() > 0);
		// The cost is the 5 shown: 100 stones before the revival leave 95.
		Assert.Equal(stones - 5, DRDataStorageMgr.instance.GetMemberInfo().m_iDrillStone);
		Assert.Equal(1, DRDataStorageMgr.instance.GetRevialCount());

		Die();
		// After one revival the price on offer is 10, up from 5.
		Assert.Equal("10", GameObject.Find("Lable3").GetComponent<UILabel>().text);
		Session.Send("DRGameMgr", "Cancel");
		// Two frames are enough for the refusal to load the result scene.
		Host.RunFrames(2);
		Assert.Equal("Result", Application.loadedLevelName);
	}

	[Fact]
	public void RevivalRules_ThreeRevivalsEndTheRunAndMissingStonesGoToTheBillingWhichAnswersUnpaid()
	{
		MemberGame();
		// Three paid revivals in a row, each waiting until the player is alive again before the
		// next death.
		for (int i = 0; i < 3; i++)
		{
			Die();
			Assert.True(Offered());
			Session.Send("DRGameMgr", "DrillStone_Alive");
			Assert.True(Host.RunUntil(() => !DRGameMgr.instance.IsDead(), 300));
		}

		// too few stones for the next revival: the button buys stones through the billing, which answers unpaid
		Common.Packet.CS_MEMBER_INFO member = DRDataStorageMgr.instance.GetMemberInfo();
		// The count is written straight into the member info that storage returns; 3 is fewer
		// stones than the next revival costs, so the button goes to the billing.
		member.m_iDrillStone = 3;
		Session.Send("DRGameMgr", "DrillStone_Alive");
		Host.RunFrames(2);
		// The billing answers unpaid, so no stones are added (still 3) and no revival is counted
		// (still 3).
		Assert.False(DRGameMgr.instance.getIsPay());
		Assert.Equal(3, DRDataStorageMgr.instance.GetMemberInfo().m_iDrillStone);
		Assert.Equal(3, DRDataStorageMgr.instance.GetRevialCount());

		// the fourth death gives no offer: the run ends at the result
		member.m_iDrillStone = 1000;
		Die();
		Host.RunFrames(2);
		Assert.Equal("Result", Application.loadedLevelName);
	}

	[Fact]
	public void PauseStopsTheGameItsMenuEndsItAtTheResult()
	{
		MemberGame();
		// The same ClickThis touch both pauses and resumes.
		Session.Send("DRClickPause", "ClickThis");
		Assert.True(DRGameMgr.instance.IsGamePause());
		// The pause stops motion by setting the time scale to 0.
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Session.Active("Pause"));
		float depth = Player.transform.position.z;
		Host.RunFrames(60);
		// The same z after 60 paused frames shows that nothing moved.
		Assert.Equal(depth, Player.transform.position.z);

		// resuming counts down, then the game runs again
		Session.Send("DRClickPause", "ClickThis");
		// Resuming is not immediate: the count can take up to 200 frames.
		Assert.True(Host.RunUntil(() => !DRGameMgr.instance.IsGamePause(), 200), "the game resumes after the count");
		Host.RunFrames(60);
		// The digger moves toward a smaller z, so a lower value shows that the game runs again.
		Assert.True(Player.transform.position.z < depth);

		Session.Send("DRClickPause", "ClickThis");
		// StopGame only opens the confirmation panel. ShowMenu then ends the game.
		Session.Send("DRClickPause", "StopGame");
		Assert.True(Session.Active("BackMenu_Login_Panel"));
		Session.Send("DRClickPause", "ShowMenu");
		Host.RunFrames(2);
		Assert.Equal("Result", Application.loadedLevelName);
		// The time scale is back at 1, so the result scene is not left frozen.
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void TheResultCountsTheGameUpAndAMemberGoesBackToTheLobby()
	{
		MemberGame();
		// 300 frames of play give a depth above zero and some gold to count.
		Host.RunFrames(300);
		// Read before the game ends, since the result adds the game's rewards to these values.
		int gold = DRDataStorageMgr.instance.GetMemberInfo().m_iGOLD, exp = DRDataStorageMgr.instance.GetMemberInfo().m_iUserExp;
		Session.Send("DRClickPause", "ClickThis");
		Session.Send("DRClickPause", "ShowMenu");
		// Btn_back appears only once the count-up has finished, and the asserts below rely on the
		// rewards being added by then.
		Assert.True(Host.RunUntil(() => Session.Active("Btn_back"), 3000), "the result shows its buttons when it has counted up");
		// The exp label holds the exp gained in this game: 40 before and a label of "25" must give
		// 65.
		Assert.Equal(exp + int.Parse(GameObject.Find("Exp_Label").GetComponent<UILabel>().text), DRDataStorageMgr.instance.GetMemberInfo().m_iUserExp);

		int depth = DRDataStorageMgr.instance.GetDepth();
		Assert.True(depth > 0);
		// Thousands are grouped and an m is added: a depth of 1234 shows as "1,234m".
		Assert.Equal(string.Format("{0:#,0}m", depth), GameObject.Find("Depth_Label").GetComponent<UILabel>().text);
		Assert.True(DRDataStorageMgr.instance.GetMemberInfo().m_iGOLD > gold, "the gold of the game is added");
		// The save is fresh, so this first score is also the high score.
		Assert.Equal(DRDataStorageMgr.instance.GetCurScore(), DRDataStorageMgr.instance.GetHighScore());
		// Music is on by default, so the result plays its BGM.
		Assert.True(GameObject.Find("BGMSound").audio.isPlaying);

		Session.Send("DRResultUIInfo", "BackButtonClick");
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "Main_Secne", 300), "a member goes back to the lobby");
	}

	// a game of so many frames from the lobby, ended from the pause menu: whether its result shows the new record
	static bool NewRecord(int frames)
	{
		// No Session call here, so the saved data, and with it the high score, carries over
		// between the games a caller plays.
		Session.Send("DRClickOpenMission", "starGame");
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "test_play" && DRGameMgr.instance.IsPlay(), 900), "the game starts");
		Host.RunFrames(frames);
		Session.Send("DRClickPause", "ClickThis");
		Session.Send("DRClickPause", "ShowMenu");
		Assert.True(Host.RunUntil(() => Session.Active("Btn_back"), 3000));
		// Read before leaving, because the back button unloads the result scene.
		bool record = Session.Active("New_Record_Sprite");
		Session.Send("DRResultUIInfo", "BackButtonClick");
		// Back in the lobby, the next call can start its game from the mission panel.
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "Main_Secne", 300));
		return record;
	}

	[Fact]
	public void TheNewRecordShowsWhenTheScoreBeatsTheLast()
	{
		Session.Lobby();
		// A longer game digs deeper and scores more: 300 frames set the first record, 600 beat it,
		// and 300 again stay below the 600-frame record.
		Assert.True(NewRecord(300), "the first game is a record");
		Assert.True(NewRecord(600), "a deeper game beats it");
		Assert.False(NewRecord(300), "a shallower one does not");
	}

	[Fact]
	public void TheResultsGameButtonGoesBackToTheLobbyWithTheShopOpen()
	{
		MemberGame();
		Session.Send("DRClickPause", "ClickThis");
		Session.Send("DRClickPause", "ShowMenu");
		Assert.True(Host.RunUntil(() => Session.Active("Btn_Game"), 3000));
		// The shop is closed before the button, so finding it open afterwards comes from the
		// button.
		Assert.False(Session.Active("Store_Panel"));

		Session.Send("DRResultUIInfo", "GameButtonClick");
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "Main_Secne" && Session.Active("Store_Panel"), 600), "the lobby opens the shop (DRGameMgr.State 0)");
		// Once the shop is open, State reads -1 and no longer holds the 0 that asked for it.
		Assert.Equal(-1, DRGameMgr.State);
	}

	[Fact]
	public void AGuestsResultGoesBackToTheTitle()
	{
		Session.Title();
		// The title's login answer must have come before the guest button is sent.
		Assert.True(Host.RunUntil(() => DRDataStorageMgr.instance.UserNo != 0, 600));
		Session.Send("DRTtile", "ClickGuestLogin");
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "test_play" && DRGameMgr.instance.IsPlay(), 900), "a guest plays a game");

		// a guest gets no revival offer: its death goes straight to the result, counted at the guest's level 1
		Die();
		// No wait here: Die's own wait has already reached the result, because a guest gets no
		// offer.
		Assert.Equal("Result", Application.loadedLevelName);
		Assert.True(Host.RunUntil(() => Session.Active("Btn_back"), 3000), "the guest's result counts up");
		Assert.Equal("LV 1", GameObject.Find("LV_BG_Label").GetComponent<UILabel>().text);
		Session.Send("DRResultUIInfo", "BackButtonClick");
		// A guest returns to the title, where a member returns to the lobby.
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "title", 300));
	}

	[Fact]
	public void TheTutorialShowsLightysStepsPausesStopsAndClosesToTheLobby()
	{
		Session.Title();
		// Session.Title leaves the Tutorial pref unset, so this login goes to the tutorial.
		// Session.Lobby sets it and skips the tutorial.
		Session.Send("DRTtile", "ClickKakaoLogin");
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "tutorial", 3000), "a new member goes to the tutorial");
		UILabel bubble = null;
		// The search repeats until the label exists. The same label is then read for every later
		// bubble.
		Assert.True(Host.RunUntil(() => (bubble = GameObject.Find("Text_Label_default")?.GetComponent<UILabel>()) != null, 600), "Lighty speaks");
		Assert.Equal("Hi, I am Lighty! Let me show you how to dig.", bubble.text);

		// a touch of the screen goes on to the next bubble, and the game goes on to the next zone
		Session.Send("DRTutorialMgr", "TouchScreen");
		// 60 frames give the script time to change the bubble's text.
		Host.RunFrames(60);
		Assert.Equal("Touch the left or right side to steer. You dig down on your own.", bubble.text);

		Session.Send("DRTutorialMgr", "ClickPause");
		// The tutorial has its own pause, which also sets the time scale to 0 and shows a separate
		// obj_Pause panel.
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Session.Active("obj_Pause"));
		Session.Send("DRTutorialMgr", "ClickContinue");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Session.Active("obj_Pause"));

		// steering left, then right: the script switches the right's collider off while it is held, and its release
		// still lets the digger go on down to the next bubble
		Host.RunFrames(240);
		// The press state goes as the text "true" or "false", as the send command passes its
		// argument.
		Session.Send("InputLeft", "OnPress", "true");
		Host.RunFrames(180);
		Session.Send("InputLeft", "OnPress", "false");
		Host.RunFrames(150);
		Session.Send("InputRight", "OnPress", "true");
		Host.RunFrames(300);
		// The right side's collider is off while it is held.
		Assert.False(GameObject.Find("InputRight").collider.enabled);
		Session.Send("InputRight", "OnPress", "false");
		// Up to 600 frames for the digger to reach the oxygen bubble.
		Assert.True(Host.RunUntil(() => bubble.text == "Your oxygen runs low as you dig. Grab oxygen bubbles to refill it.", 600), "the tutorial goes on");

		Session.Send("DRTutorialMgr", "ClickPause");
		Session.Send("DRTutorialMgr", "ClickStop");
		Assert.True(Session.Active("Btn_YorN"));
		// Stopping asks yes or no, and the question is notice message 231.
		Assert.Equal(DRNotiMessage.instance.GetMessage(231), GameObject.Find("Text_Label_start").GetComponent<UILabel>().text);
		Session.Send("DRTutorialMgr", "CloseTutorial");
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "Main_Secne", 600), "closing goes on to the lobby");
		// Closing marks the first tutorial as done in storage.
		Assert.True(DRDataStorageMgr.instance.GetFirstTutorial());
	}

	[Fact]
	public void SoundFollowsTheOptions_TheDeathVoicePlaysOnlyWithEffectsOnAndTheResultMusicOnlyWithBGMOn()
	{
		MemberGame();
		Die();
		// The voice manager has several AudioSources, so the check passes if any one of them plays
		// the death voice.
		Assert.Contains(GameObject.Find("DRPlayVoiceMgr").GetComponents<AudioSource>(), voice => voice.isPlaying);
		Session.Send("DRGameMgr", "DrillStone_Alive");
		Assert.True(Host.RunUntil(() => !DRGameMgr.instance.IsDead(), 300));

		// effects and music off in the pause menu's settings
		Session.Send("DRClickPause", "ClickThis");
		Session.Send("DRClickPause", "ClickSFX");
		Session.Send("DRClickPause", "ClickBGM");
		Assert.False(DRDataStorageMgr.instance.SFX_State());
		// The settings button changes to its OFF sprite.
		Assert.True(Session.Active("SFX_OFF_BTN"));
		Session.Send("DRClickPause", "ClickThis");
		Assert.True(Host.RunUntil(() => !DRGameMgr.instance.IsGamePause(), 200));
		// Every source is stopped, so a voice playing after the next death would be a new one.
		foreach (AudioSource voice in GameObject.Find("DRPlayVoiceMgr").GetComponents<AudioSource>())
			voice.Stop();
		Die();
		Assert.DoesNotContain(GameObject.Find("DRPlayVoiceMgr").GetComponents<AudioSource>(), voice => voice.isPlaying);

		Session.Send("DRGameMgr", "Cancel");
		// Refusing the offer loads the result within 10 frames.
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "Result", 10));
		// 30 frames give the result the time it would need to start its music.
		Host.RunFrames(30);
		Assert.False(GameObject.Find("BGMSound").audio.isPlaying);
	}
}
