using UnityEngine;
using Xunit;

// The lobby's social and service jobs: ranking, mail, gift lottery, coupon, settings.
public class Lobby2Tests
{
	/// <summary>
	/// Reads the label only while the popup panel shows, so a hidden popup reads as null whatever
	/// its label still holds.
	/// </summary>
	static string Popup()
	{
		return DRMainUIStateMgr.instance.Main_UI_Popup_Panel.activeSelf ? DRMainUIStateMgr.instance.PopupMsg_Label.text : null;
	}

	[Fact]
	public void RankingFirstPageBringsTheMembersOwnLine()
	{
		Session.Lobby();
		Assert.False(Session.Find<DRClickRanking>().Dummy.activeSelf, "the board is laid out before the member's own line has come");
		Session.Send("BLD_Ranking", "Click_1st_Btn");
		// The loading circle going off is the sign the first page answer has landed; 300 frames is
		// the most the test waits for it.
		Assert.True(Host.RunUntil(() => !Session.Find<DRClickRanking>().Rank_Loading_Circle_Panel.activeSelf, 300), "the total ranking answer lands");
		// The member's own best line comes with that first page, so its user number is the
		// logged-in member's.
		Assert.Equal(DRDataStorageMgr.instance.UserNo, DRDataStorageMgr.instance.GetBestMyScoreInfoList().m_UserNo);
		Assert.Equal(1, DRDataStorageMgr.instance.GetCurPage());
		Assert.False(Session.Find<DRClickRanking>().Rank_Loading_Circle_Panel.activeSelf);
	}

	// the day's attendance reward (day 1: 20 gift points) fills the member's 100 points to one gift, drawn once
	[Fact]
	public void GiftLotteryDrawsOnlyWithAGift()
	{
		Session.Lobby();
		Session.Send("BLD_Gift", "ClickGetGift");
		// Before the attendance board closes the member holds no gift yet, so the draw is refused
		// with this popup.
		Assert.Equal("礼品积分不足。", Popup());
		Session.Send("DRMainUIStateMgr", "ClickPopupOk");

		// Closing the board grants the day-1 reward: 20 gift points bring the member's points to
		// 100, which makes one gift.
		Session.Send("AttendanceRewardSystem", "Close");
		Host.RunFrames(30);
		Session.Send("BLD_Gift", "ClickGetGift");
		Host.RunFrames(30);
		Assert.Null(Popup());
		Assert.True(Session.Active("Gift_Select"));
		// Choosing a gift uses up the only one, so the count goes from 1 to 0.
		Session.Send("BLD_Gift", "ClickGift1", "Btn_Gift_1");
		Host.RunFrames(120);
		Assert.Equal(0, DRDataStorageMgr.instance.GetMemberInfo().m_iGiftCount);
		Session.Send("BLD_Gift", "CloseGiftDone");
		// With no gift left, the draw is refused the same way as at the start.
		Session.Send("BLD_Gift", "ClickGetGift");
		Assert.Equal("礼品积分不足。", Popup());
	}

	[Fact]
	public void CouponIsSentOnlyWhenOneIsTyped()
	{
		Session.Lobby();
		Session.Send("DRClickCoupon", "CouponOpen");
		Assert.Equal("请输入优惠券号码。", Popup());
		Session.Send("DRMainUIStateMgr", "ClickPopupYes");
		Host.RunFrames(30);
		// Message 996 is read from the message table rather than written out, so the test follows
		// whatever that table holds.
		Assert.Equal(DRNotiMessage.instance.GetMessage(996), Popup());

		// The code goes in through OnSubmit first, so that SendCheckCoupon has a typed coupon to
		// send.
		Session.Send("DRClickCoupon", "OnSubmit", "WELCOME");
		Session.Send("DRClickCoupon", "SendCheckCoupon");
		Assert.True(Host.RunUntil(() => Popup() == "优惠券已使用，奖励已发放。", 300), "the accepted coupon shows its reward");
	}

	[Fact]
	public void SettingsOpenLinksCopyTheIdAndReplayTheIntro()
	{
		Session.Lobby();
		Session.Send("BLD_Setting", "Open");
		Host.RunFrames(60);
		Session.Send("BLD_Setting", "OpenQnAURL");
		// lastOpenedURL keeps only the last link opened, so each button is checked right after its
		// own click.
		Assert.Equal("https://support.example/", Application.lastOpenedURL);
		Session.Send("BLD_Setting", "OpenFacebook");
		Assert.Equal("https://www.facebook.com/examplestudio", Application.lastOpenedURL);

		// The state is read first, so the test holds whichever way the music was set.
		bool bgm = DRDataStorageMgr.instance.BGM_State();
		Session.Send("BLD_Setting", "ClickBGM");
		Assert.Equal(!bgm, DRDataStorageMgr.instance.BGM_State());

		Session.Send("BLD_Setting", "KakaoIDCopyToClipBoard");
		Assert.Equal("ID已复制。", Popup());

		Session.Send("BLD_Setting", "ClickPlayIntro");
		// Two frames let the level load take effect before the level name is read.
		Host.RunFrames(2);
		Assert.Equal("intro", Application.loadedLevelName);
	}

	// the lobby start asks the mail count; its list request brings the notices, then the day's attendance board
	[Fact]
	public void LobbyStartShowsTheDailyRewardTakenOnceADay()
	{
		Session.Lobby();
		// The mail count was answered at the lobby start, and a new member has no mail.
		Assert.Equal("0", Session.Find<DRClickMail>().obj_Btn_Message_Number.text);
		Assert.True(Session.Active("AttendanceReward"), "the attendance board opens at the lobby start");
		// The stones are read while the board is still open, so the later +1 is the day's reward
		// alone.
		int stones = DRDataStorageMgr.instance.GetMemberInfo().m_iDrillStone;

		Session.Send("AttendanceRewardSystem", "Close");
		Host.RunFrames(30);
		Assert.False(Session.Active("AttendanceReward"));
		Assert.Equal(stones + 1, DRDataStorageMgr.instance.GetMemberInfo().m_iDrillStone);
		// The same reward also brings the one gift that the gift lottery test draws.
		Assert.Equal(1, DRDataStorageMgr.instance.GetMemberInfo().m_iGiftCount);

		// the notices from the event panel; leaving them asks the attendance again, which the same day has nothing to give
		Session.Send("BLD_Event", "noticeEvent");
		Assert.True(Session.Active("NoticeObject"));
		Session.Send("NoticeSystem", "NextShowNotice", "NoticeObject");
		Host.RunFrames(30);
		Assert.False(Session.Active("NoticeObject"));
		// A second ask on the same day opens no board and grants nothing, so the stones stay at
		// +1.
		Assert.False(Session.Active("AttendanceReward"));
		Assert.Equal(stones + 1, DRDataStorageMgr.instance.GetMemberInfo().m_iDrillStone);
	}

	// a booster day's reward (day 3: one HP potion) adds to the potions the member holds
	[Fact]
	public void AttendanceBoosterRewardAddsToTheHeldItems()
	{
		Session.Lobby();
		Common.Packet.CS_ITEM_INFO potion = new Common.Packet.CS_ITEM_INFO();
		potion.m_iItemIndex = 110030;
		potion.m_iQuantity = 2;
		// The held boosters are replaced by a single stack of 2 potions, so the reward has an
		// existing stack to add to.
		DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems = new[] { potion };
		// This sets the attendance day to 3, the booster day.
		PlayerPrefs.SetInt("Dailygift", 3);
		Session.Send("AttendanceRewardSystem", "Close");
		Host.RunFrames(30);
		// The quantity is read on the same object that was set, so the reward adds to the held
		// stack in place: 2 + 1 = 3.
		Assert.Equal(3, potion.m_iQuantity);
	}

	[Fact]
	public void QuestTabsShowTheirOwnList()
	{
		Session.Lobby();
		Session.Send("QuestSystem", "Open");
		Host.RunFrames(30);
		QuestControll quest = Session.Find<QuestControll>();
		Session.Send("QuestSystem", "ChangeDaily");
		// Each tab shows its own list and hides the other two; the order daily, event, achievement
		// checks every switch once.
		Assert.True(quest.DailyListObject.activeSelf && !quest.AchievementListObject.activeSelf && !quest.EventListObject.activeSelf);
		Session.Send("QuestSystem", "ChangeEvent");
		Assert.True(quest.EventListObject.activeSelf && !quest.DailyListObject.activeSelf && !quest.AchievementListObject.activeSelf);
		Session.Send("QuestSystem", "ChangeAchievement");
		Assert.True(quest.AchievementListObject.activeSelf && !quest.DailyListObject.activeSelf && !quest.EventListObject.activeSelf);
		Assert.Equal("完成任务可以获得丰厚奖励.", quest.BottomLabel.text);
	}

	// the paid roulette goes to billing; unpaid, it neither spins nor grants
	[Fact]
	public void PaidRouletteUnpaidGrantsNothing()
	{
		Session.Lobby();
		DRClickEventOpen events = Session.Find<DRClickEventOpen>();
		Session.Send("BLD_Event", "ClickRoulette1");
		Assert.True(events.Step2.activeSelf);
		Common.Packet.CS_MEMBER_INFO before = DRDataStorageMgr.instance.GetMemberInfo();
		// All three goods are kept, so a grant of any one of them would show.
		int stones = before.m_iDrillStone, gold = before.m_iGOLD, tickets = before.m_iDrillTicket;

		Session.Send("BLD_Event", "ClickStartroulette");
		Host.RunFrames(60);
		// Step3 never shows: unpaid, the roulette does not spin.
		Assert.False(events.Step3.activeSelf);
		Assert.Equal(stones, DRDataStorageMgr.instance.GetMemberInfo().m_iDrillStone);
		Assert.Equal(gold, DRDataStorageMgr.instance.GetMemberInfo().m_iGOLD);
		Assert.Equal(tickets, DRDataStorageMgr.instance.GetMemberInfo().m_iDrillTicket);
	}

	// a touch misses a button whose collider the game has switched off: the roulette's cancel while a roulette is chosen;
	// a press's release still reaches it, as NGUI hands it to the object that took the press
	[Fact]
	public void ATouchMissesAButtonWhoseColliderIsOff()
	{
		Session.Lobby();
		Session.Send("BLD_Event", "ClickRoulette1");
		// Program.Send returns its outcome as text instead of failing, so the missed touch can be
		// asserted.
		Assert.StartsWith("no touch", Program.Send(new[] { "send", "CancelButton", "OnClick" }));
		Assert.StartsWith("sent", Program.Send(new[] { "send", "CancelButton", "OnPress", "false" }));
		// Leaving the roulette turns the cancel collider back on, so a plain touch reaches it
		// again.
		Session.Send("BLD_Event", "BackEvent");
		Session.Send("CancelButton", "OnClick");
	}

	// an achievement done ("Own 3 characters", 1000 gold): its reward is taken once, and the next quest of its line follows
	[Fact]
	public void QuestRewardIsTakenOnceAndTheNextQuestFollows()
	{
		Session.Lobby();
		Session.Send("QuestSystem", "Open");
		Session.Send("QuestSystem", "ChangeAchievement");
		// Finds the achievement's list item by its table index.
		QuestListItem line = System.Array.Find(Session.Find<QuestControll>().AchievementListObject.GetComponentsInChildren<QuestListItem>(), item => item.thisObjectInfo.TableData.index == 3551);
		Assert.Equal(QuestListItem.QuestState.QuestRewrdGet, line.CurrentQuestState);
		int gold = DRDataStorageMgr.instance.GetMemberInfo().m_iGOLD;

		// The path names this one item, so only its reward button is pressed.
		Session.Send("QuestSystem", "RewardButtonClick", "AchievementListObject/" + line.name);
		Host.RunFrames(30);
		Assert.Equal(gold + 1000, DRDataStorageMgr.instance.GetMemberInfo().m_iGOLD);
		Assert.Equal("金币 1000", Session.Find<QuestRewardControl>().RewardLabel.text);
		// The line moves on to its next quest, which is not yet done.
		Assert.Equal("Collector 2", line.NameLabel.text);
		Assert.Equal(QuestListItem.QuestState.QuestInProgress, line.CurrentQuestState);

		// A second press on a quest in progress grants nothing, so the gold stays at +1000.
		Session.Send("QuestSystem", "RewardButtonClick", "AchievementListObject/" + line.name);
		Host.RunFrames(30);
		Assert.Equal(gold + 1000, DRDataStorageMgr.instance.GetMemberInfo().m_iGOLD);
	}

	// the bank's gold tab first shows the day's offer (SpotBilling row 1), each item with its name and count, and opens the
	// bank when it closes; the offer shows once
	[Fact]
	public void SpotOfferShowsOnceBeforeTheBank()
	{
		Session.Lobby();
		DRClickBank bank = Session.Find<DRClickBank>();
		Session.Send("BLD_Bank", "OpenGold");
		Assert.True(Session.Active("SpotWindow"));
		DRSpotWindoControll spot = Session.Find<DRSpotWindoControll>();
		Assert.Equal("4元", spot.ProductPriceLabel.text);
		Assert.Equal("珠子 40个", spot.FirstItemNameLabel.text + " " + spot.FirstItemNumberLabel.text);
		// While the offer shows, the UI state stays Main; it becomes Bank only once the offer
		// closes.
		Assert.Equal(DRMainUIStateMgr.UIState.Main, DRMainUIStateMgr.instance.GetCurUIState());

		Session.Send("SpotWindow", "Close");
		Host.RunFrames(30);
		Assert.False(Session.Active("SpotWindow"));
		Assert.Equal(DRMainUIStateMgr.UIState.Bank, DRMainUIStateMgr.instance.GetCurUIState());
		Assert.True(bank.Bank_Window_Panel.activeSelf);
		// The offer is recorded as seen, which is why the second OpenGold skips it.
		Assert.True(DRDataStorageMgr.instance.HasCheckSpotGroupIndex(1));

		Session.Send("BLD_Bank", "OpenGold");
		Assert.False(Session.Active("SpotWindow"));
	}

	// the heartbeat gives a ticket when 600 s have passed since the last one, up to 5; it runs for a member who has played
	// before (prefs FirstPlay, which nothing in the game sets) and keeps the last refill in a static, so the test sets both
	[Fact]
	public void DrillTicketRefillsOnePerTenMinutesUpToFive()
	{
		Session.Lobby();
		// The last refill time is a private static, so it is reached through reflection.
		System.Reflection.FieldInfo last = typeof(DRNetworkMgr).GetField("lastSendPacketTime", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
		DRDataStorageMgr.instance.GetMemberInfo().m_iDrillTicket = 3;
		PlayerPrefs.SetInt("FirstPlay", 1);

		// 590 s is under the 600 s step, so no ticket is given.
		last.SetValue(null, System.DateTime.Now.AddSeconds(-590));
		Host.RunFrames(2);
		Assert.Equal(3, DRDataStorageMgr.instance.GetMemberInfo().m_iDrillTicket);

		// Exactly 600 s gives one ticket: 3 to 4, and the label follows.
		last.SetValue(null, System.DateTime.Now.AddSeconds(-600));
		Host.RunFrames(2);
		Assert.Equal(4, DRDataStorageMgr.instance.GetMemberInfo().m_iDrillTicket);
		Assert.Equal("4", DRMainUIStateMgr.instance.DrillTicket_Label.text);

		last.SetValue(null, System.DateTime.Now.AddSeconds(-600));
		Host.RunFrames(2);
		Assert.Equal(5, DRDataStorageMgr.instance.GetMemberInfo().m_iDrillTicket);

		// 1200 s would be worth two tickets, but the count stays at the cap of 5.
		last.SetValue(null, System.DateTime.Now.AddSeconds(-1200));
		Host.RunFrames(2);
		Assert.Equal(5, DRDataStorageMgr.instance.GetMemberInfo().m_iDrillTicket);
	}

	// the first page brings the member's own line (named by the member's id); touching it opens nothing (ClickMyInfo is
	// empty in this build); its toggle tells the server the member refuses tickets, and the answer marks the line refused
	[Fact]
	public void OwnRankingLineTakesTheTicketRefusal()
	{
		Session.Lobby();
		DRClickRanking ranking = Session.Find<DRClickRanking>();
		DRShowMainRankList own = ranking.MyScroeBoard.GetComponent<DRShowMainRankList>();
		// The member's own line object is named by the user number, which the touch paths below
		// use.
		string me = DRDataStorageMgr.instance.UserNo.ToString();
		Session.Send("BLD_Ranking", "Click_1st_Btn");
		Assert.True(Host.RunUntil(() => !ranking.Rank_Loading_Circle_Panel.activeSelf, 300), "the first page answer lands");
		Assert.Equal(me, own.name);
		Assert.Equal("Lv.1", own.User_level_Label.text);
		Session.Send("BLD_Ranking/" + me, "ClickUserInfo");
		Host.RunFrames(30);
		Assert.False(ranking.showUserInfo.THIS.activeSelf);

		// The state is kept so the wait can end on any change rather than on a fixed value.
		bool refused = DRDataStorageMgr.instance.CurRefuseState();
		Session.Send("BLD_Ranking/" + me, "ClickSpriteOn");
		Assert.True(Host.RunUntil(() => DRDataStorageMgr.instance.CurRefuseState() != refused, 300), "the refuse answer lands");
		Assert.True(own.Potal_Friend_Sprite_off.activeSelf);
		Assert.False(own.Potal_me_Sprite_on.activeSelf);
	}

	// cancelling the recommended user only says so; accepting asks the server for the reward and shows it taken
	[Fact]
	public void RecommendedUserRewardIsAskedOnlyOnAccept()
	{
		Session.Lobby();
		Session.Send("RecommandUser", "Open");
		Session.Send("RecommandUser", "OnSubmit", "FRIEND01");
		// Cancelling, even with a code typed, only shows the popup.
		Session.Send("RecommandUser", "CancelRecommandUser");
		Host.RunFrames(30);
		Assert.Equal("已取消推荐。", Popup());
		Session.Send("DRMainUIStateMgr", "ClickPopupOk");

		// Only acceptance waits on the server's answer for the reward popup.
		Session.Send("RecommandUser", "AcceptRecommandUser");
		Assert.True(Host.RunUntil(() => Popup() == "推荐人奖励已领取。", 300), "the reward answer shows");
	}
}
