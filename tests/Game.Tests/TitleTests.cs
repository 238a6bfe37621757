/*
 * Drives the title scene through the Session helpers and checks its jobs: the start, the member,
 * platform and guest logins, the help, about and settings panels, the intro, logout and
 * withdrawal, and recovery after network failures. A platform login is chosen through the
 * DALNOTIA_USER variable before the engine starts, and every test that sets it clears it in a
 * finally block. Some tests make their own faults: they hand the network manager a failing answer,
 * or point the server's host mapping at a dead port, then check the notice or popup that follows.
 */
using System;
using System.IO;
using Common;
using Common.Packet;
using Common.Util;
using UnityEngine;
using Xunit;

// The title's jobs: start, member, platform and guest logins, its panels, the intro, leaving and the patch retry.
public class TitleTests
{
	/// <summary>
	/// The title scene's component lives on the object named DRTtile, the same name that sends use.
	/// </summary>
	static DRTitleScene TitleScene()
	{
		return GameObject.Find("DRTtile").GetComponent<DRTitleScene>();
	}

	// the platform (DalnoTia) names a signed-in user: the title takes the platform path to the lobby
	static void PlatformLogin(string user)
	{
		// Set before Session.Start and the title load, so the title sees a signed-in platform user
		// from its first frame.
		Environment.SetEnvironmentVariable("DALNOTIA_USER", user);
		Session.Start();
		Application.LoadLevel("title");
		// No touch is needed: the platform path goes on to the lobby by itself.
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "Main_Secne", 3000), "the platform login reaches the lobby");
		Host.RunFrames(30);
	}

	[Fact]
	public void StartReadsOptionsLoadsBundlesSendsTheDevLoginAndShowsTheButtons()
	{
		Session.Title();

		Assert.Equal(1, DRDataStorageMgr.instance.GetGameOption().m_bIsOnBGM);
		Assert.NotNull(DRPatchMgr.instance.GetTextureObject("Pet_Background_01"));
		Assert.True(Session.Active("Btn_Help_Login") && Session.Active("Btn_Set_Login") && Session.Active("Btn_Exit_Login"));
		// While it connects, the title shows notice message 109.
		Assert.Equal(DRNotiMessage.instance.GetMessage(109), TitleScene().Loading_Text.text);
		// A UserNo other than 0 shows the dev login has been answered.
		Assert.True(Host.RunUntil(() => DRDataStorageMgr.instance.UserNo != 0, 600), "the dev login is answered");
	}

	[Fact]
	public void LoginButtonTakesTheAnsweredMemberToTheTutorialOrTheLobby()
	{
		Session.Title();
		Session.Send("DRTtile", "ClickKakaoLogin");
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "tutorial", 3000));
		// A new member gets character 10001.
		Assert.Equal(10001, DRDataStorageMgr.instance.GetEquipItemInfo().m_iCharIndex);

		// A second start whose login reaches the lobby, because Session.Lobby sets the Tutorial
		// pref.
		Session.Lobby();
		Assert.NotEqual(0, DRDataStorageMgr.instance.UserNo);
	}

	[Fact]
	public void PlatformUserSignsInThroughThePlatformPath()
	{
		try
		{
			PlatformLogin("title-platform");
			Assert.Equal("title-platform", DRPlatformMgr.instance.GetLocalUserInfo().nickName);
			Assert.NotEqual(0, DRDataStorageMgr.instance.UserNo);
		}
		finally
		{
			Environment.SetEnvironmentVariable("DALNOTIA_USER", null);
		}
	}

	[Fact]
	public void GuestPlaysWithTheGuestCharacterAndPetAndNothingGoesToTheServer()
	{
		Session.Title();
		Assert.True(Host.RunUntil(() => DRDataStorageMgr.instance.UserNo != 0, 600));
		Host.RunFrames(30);

		// The console is captured during the guest's start so its output can be searched, and it
		// is restored in the finally block.
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			Session.Send("DRTtile", "ShowGuestPlayNoti");
			Assert.True(Session.Active("guestPlayNoti"));
			Session.Send("DRTtile", "ClickGuestLogin");
			Assert.True(Host.RunUntil(() => Application.loadedLevelName == "test_play", 600));
			Host.RunFrames(60);
		}
		finally
		{
			Console.SetOut(console);
		}

		Assert.True(DRDataStorageMgr.instance.IsGuest());
		Assert.Equal(10001, DRGameMgr.instance.GetEquipCharacter().Index);
		// A guest always plays character 10001 with pet 21014, not a member's equipment.
		Assert.Equal(21014, DRGameMgr.instance.GetEquipPet().index);
		// No "ON SEND PACKET" line in the log shows that no packet was sent while the guest
		// started.
		Assert.DoesNotContain("ON SEND PACKET", log.ToString());
	}

	[Fact]
	public void TitlePanelsShowAndTheSettingsAndExitWork()
	{
		Session.Title();
		DRTitleScene title = TitleScene();

		Session.Send("DRTtile", "ShowHelpTitle");
		Assert.True(Session.Active("Help_Login_Panel"));
		Session.Send("DRTtile", "ShowAboutTitle");
		// About replaces the help panel rather than opening over it.
		Assert.True(Session.Active("About_Label_DX") && !Session.Active("Help_Login_Panel"));
		Session.Send("DRTtile", "ClickAgreement1");
		Assert.True(title.Btn_yes1.FindChild("Check_Sprite").gameObject.activeSelf);

		Session.Send("DRTtile", "ShowSetTitle");
		Session.Send("DRTtile", "ClickBGM");
		Session.Send("DRTtile", "ClickVIB");
		Assert.True(Session.Active("BGM_OFF_BTN") && Session.Active("VIBRATION_OFF_BTN"));
		// The BGM toggle is saved to PlayerPrefs at once, and vibration is kept in the game
		// options.
		Assert.Equal(0, PlayerPrefs.GetInt("BGM"));
		Assert.Equal(0, DRDataStorageMgr.instance.GetGameOption().m_bIsOnVibration);

		Session.Send("DRTtile", "Btn_Exit");
		Assert.True(Host.QuitRequested);
	}

	// a start where FirstPlay is set reads the saved options back; nothing in the game sets it, so every real start resets them
	[Fact]
	public void SavedOptionsAreReadBackWhenNotAFirstPlay()
	{
		Session.Start();
		// Written after Session.Start has cleared the prefs and before the title loads, so the
		// title's start reads them back.
		PlayerPrefs.SetInt("FirstPlay", 1);
		PlayerPrefs.SetInt("BGM", 0);
		PlayerPrefs.SetInt("SFX", 1);
		PlayerPrefs.Save();
		Application.LoadLevel("title");
		Host.RunFrames(1);
		Assert.True(Host.RunUntil(() => Session.Active("Btn_Kakao_Login"), 3000));

		Assert.Equal(0, DRDataStorageMgr.instance.GetGameOption().m_bIsOnBGM);
		Session.Send("DRTtile", "ShowSetTitle");
		// SFX was saved as 1, so its ON button shows.
		Assert.True(Session.Active("BGM_OFF_BTN") && Session.Active("SFX_ON_BTN"));
	}

	[Fact]
	public void IntroSkipGoesOnToTheLobby()
	{
		Session.Lobby();
		Session.Send("BLD_Setting", "ClickPlayIntro");
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "intro", 30));
		Host.RunFrames(10);
		Session.Send("DRIntroControll", "SkipButtonClick");
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "Main_Secne", 300));
	}

	[Fact]
	public void LogoutAndWithdrawReturnToTheTitleAndCreditOpens()
	{
		try
		{
			PlatformLogin("title-leaver");
			Session.Send("DRGameMgr", "LogOutKakao");
			Assert.True(Host.RunUntil(() => Application.loadedLevelName == "title", 600));
			// The last answer the network manager recorded is the logout's success.
			Assert.Equal(DRNetworkMgr.Packet_Ack_Event.LogOutSuccess, DRNetworkMgr.instance.currentAckEvent);

			PlatformLogin("title-withdrawer");
			Session.Send("DRGameMgr", "ClickUnRegisterKakao");
			// Withdrawal goes through a confirmation popup, and its yes answer sends the request.
			Session.Send("DRMainUIStateMgr", "ClickPopupYes");
			Assert.True(Host.RunUntil(() => Application.loadedLevelName == "title", 600));
			Assert.Equal(DRNetworkMgr.Packet_Ack_Event.UnRegisterSuccess, DRNetworkMgr.instance.currentAckEvent);
		}
		finally
		{
			Environment.SetEnvironmentVariable("DALNOTIA_USER", null);
		}

		Session.Lobby();
		Session.Send("BLD_Setting", "OpenCredit");
		Host.RunFrames(1);
		// One frame is enough for the credit scene to load.
		Assert.Equal("credit", Application.loadedLevelName);
	}

	// going to the background asks the device for the "helmets refilled" notice when helmets are missing
	[Fact]
	public void PausingTheLobbyAsksForTheHelmetNotice()
	{
		Session.Lobby();
		// The ticket count is set so that helmets are missing, which the notice requires.
		DRDataStorageMgr.instance.GetMemberInfo().m_iDrillTicket = 3;
		Session.Send("DRGameQuit", "OnApplicationPause", "true");
		// A NotiIndex other than 0 records that the notice was asked for.
		Assert.NotEqual(0, PlayerPrefs.GetInt("NotiIndex"));
	}

	// an expired-auth answer ends in ErrorNetwork_Disconnect: the title's notice, whose retry starts the title again;
	// a server lost during the lobby ends in its popup, whose OK goes back to the title
	[Fact]
	public void AuthFailureAndLostServerEndInTheScenesNoticeOrTheTitle()
	{
		Session.Title();
		PACKET_CG_AUTH_LOGIN_DEV_ACK failure = new PACKET_CG_AUTH_LOGIN_DEV_ACK();
		failure.Result = eAuthResult.eAuthResult_Expired_AuthSerial;
		// The request goes out first, so the failing answer delivered straight to OnGetPacket
		// follows a request, as in a real exchange.
		DRNetworkMgr.instance.SEND_PACKET_CG_AUTH_LOGIN_DEV_SYN();
		DRNetworkMgr.instance.SendMessage("OnGetPacket", Encrypter.Serialize(failure));
		// The expired serial ends in the title's notice panel.
		Assert.True(TitleScene().noteDone.THIS.activeSelf);
		Session.Send("DRTtile", "ReTry");
		Host.RunFrames(2);
		// Retry hides the notice and starts the title again.
		Assert.False(TitleScene().noteDone.THIS.activeSelf);

		Session.Lobby();
		string server = WWW.HostMap["203.0.113.121:57311"];
		// The game server's host is pointed at loopback port 1, where the test server does not
		// listen; the finally block restores the mapping.
		WWW.HostMap["203.0.113.121:57311"] = "127.0.0.1:1";
		try
		{
			DRNetworkMgr.instance.SEND_PACKET_CG_AUTH_LOGOUT_SYN();
			// The failed logout can take up to 5000 frames to show the popup.
			Assert.True(Host.RunUntil(() => Session.Active("PopupMsg_Btn_Ok"), 5000));
		}
		finally
		{
			WWW.HostMap["203.0.113.121:57311"] = server;
		}
		Session.Send("DRMainUIStateMgr", "ClickPopupOk");
		Host.RunFrames(1);
		Assert.Equal("title", Application.loadedLevelName);
	}

	// the patch retry fetches the patch text from the address the code names and opens the address it holds
	[Fact]
	public void PatchRetryOpensTheAddressThePatchTextHolds()
	{
		Session.Title();
		// The coroutine is started by name, as the patch retry starts it.
		TitleScene().StartCoroutine("FullPatchgoing");
		Assert.True(Host.RunUntil(() => Application.lastOpenedURL != null, 300));
		Assert.Equal("http://patch-a.example/review/index.html", Application.lastOpenedURL);
	}
}
