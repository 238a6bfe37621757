using UnityEngine;
using Xunit;

// The server stand-in charges what the lobby buys by the shipped table rows, and refuses what the member's record can't pay.
public class ChargeTests
{
	// a booster costs its Item row's price, a game's start one drill ticket: the answers carry the charged record
	[Fact]
	public void ABoosterAndAGameStartAreChargedByTheServer()
	{
		Session.Lobby();
		// Taken before the purchase, so the checks below compare against what the charge took off.
		int gold = LobbyTests.Member().m_iGOLD, stones = LobbyTests.Member().m_iDrillStone, tickets = LobbyTests.Member().m_iDrillTicket;
		DRItemData revival = DRGameMgr.instance.itemTableData[110080];
		Session.Send("BLD_Store", "Open");
		Host.RunFrames(10);
		Session.Send("110080", "Click");
		Session.Send("BLD_Store", "BuyItem");
		// The record changes only when the answer arrives, so this polls for up to 300 frames
		// rather than checking at once.
		Assert.True(Host.RunUntil(() => LobbyTests.Member().m_iDrillStone == stones - revival.ds_price, 300), "the booster's drill stones are taken");
		// Checked only after the stones changed, so the gold is read from the same answered
		// record.
		Assert.Equal(gold - revival.gold_price, LobbyTests.Member().m_iGOLD);

		Session.Send("BLD_Store", "Close");
		Session.Send("DRClickOpenMission", "starGame");
		Assert.True(Host.RunUntil(() => LobbyTests.Member().m_iDrillTicket == tickets - 1, 300), "the start takes one drill ticket");
	}

	// the drill stones go in gold sets; one tap more before the answers come passes the lobby's check, and the server
	// refuses it: the member stays as the last paid purchase left it
	[Fact]
	public void APurchaseTheRecordCannotPayIsRefusedAndChangesNothing()
	{
		Session.Lobby();
		DRBankData set = DRGameMgr.instance.bankTableData[140205];
		// Whole sets the stones can pay: 25 stones at a price of 10 gives 2 sets, leaving 5.
		int gold = LobbyTests.Member().m_iGOLD, sets = LobbyTests.Member().m_iDrillStone / set.ds_price;
		// Runs sets + 1 times, so the final tap is a purchase the record cannot pay.
		for (int i = 0; i <= sets; i++)
		{
			Session.Send("DRMainUIStateMgr", "ClickPopupOk");
			Session.Send("BLD_Bank", "BuyGoldforMarbleSet5");
			Session.Send("DRMainUIStateMgr", "ClickPopupYes");
		}
		Assert.True(Host.RunUntil(() => DRNetworkMgr.instance.currentAckEvent == DRNetworkMgr.Packet_Ack_Event.Error, 3000), "the last purchase is refused");
		// Zero holds only when the starting stones are an exact multiple of the set price.
		Assert.Equal(0, LobbyTests.Member().m_iDrillStone);
		// Only the paid sets add gold: 2 sets with func_v1 of 500 give gold + 1000.
		Assert.Equal(gold + sets * set.func_v1, LobbyTests.Member().m_iGOLD);
	}
}
