using System;
using UnityEngine;
using Xunit;

// Friends: the other members the server holds, their platform profiles, the rankings, a member's detail and tag play.
// bob starts first and alice second, each on a device of their own against the same server.
public class FriendTests
{
	// a user signed in on the platform starts the game and reaches the lobby
	static long Member(string user, bool sameServer)
	{
		// Picks the platform user for the next start; the callers clear it in finally.
		Environment.SetEnvironmentVariable("DALNOTIA_USER", user);
		// bob passes false and alice true, so both members play against the one server.
		Session.Start(sameServer);
		Application.LoadLevel("title");
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "Main_Secne", 3000), "the platform login reaches the lobby");
		Host.RunFrames(30);
		return DRDataStorageMgr.instance.UserNo;
	}

	// alice's rankings hold bob's line and her own; bob's carries his platform nickname, and the detail opened for him shows it
	[Fact]
	public void FriendRanking_HoldsTheOtherMemberAndOpensHisDetail()
	{
		try
		{
			long bob = Member("bob", false);
			long alice = Member("alice", true);
			// The comparison is order-sensitive: bob's line must come before alice's.
			Assert.Equal(new[] { bob, alice }, Array.ConvertAll(DRDataStorageMgr.instance.GetBestScoreInfoList(), line => line.m_UserNo));
			Assert.Contains(DRDataStorageMgr.instance.GetTotalCurRankersInfo().Values, ranker => ranker.Best_Score_info.m_UserNo == bob && ranker.NickName == "bob");

			DRClickRanking ranking = Session.Find<DRClickRanking>();
			// The detail is requested by bob's member number, passed as text.
			Session.Send("BLD_Ranking", "ShowPlayerInfo", bob.ToString());
			Assert.True(Host.RunUntil(() => ranking.showUserInfo.nickName.text == "bob", 300), "bob's detail is answered");
			Assert.True(ranking.showUserInfo.THIS.activeSelf);
			Assert.Equal("1", ranking.showUserInfo.User_LV.text);
		}
		finally
		{
			// Environment variables are process-wide, so this clears the user even when an assert
			// fails.
			Environment.SetEnvironmentVariable("DALNOTIA_USER", null);
		}
	}

	// the tag panel lists bob; chosen, he is named in the start-game request (the answer's handler keeps him in the tag-play
	// history), and the game's tag play runs with the character his account holds
	[Fact]
	public void TagPlay_TheChosenFriendPlaysAlong()
	{
		try
		{
			long bob = Member("bob", false);
			// Read while bob's session is loaded, before alice's start replaces the stored member
			// data.
			int character = DRDataStorageMgr.instance.GetEquipItemInfo().m_iCharIndex;
			Member("alice", true);
			Session.Send("DRClickOpenMission", "SelectTagPanel");
			Host.RunFrames(10);
			Assert.False(Session.Active("Friend_Invite_Bg"));
			Session.Send("Friend_Party_Root/bob", "ClickFriend");
			Assert.True(Session.Active("Friend_Party_Root/bob/Btn_Selected"));

			Session.Send("DRClickOpenMission", "starGame");
			Assert.True(Host.RunUntil(() => Application.loadedLevelName == "test_play", 600));
			// Checked once the play scene is loaded, after the start-game answer's handler has
			// run.
			Assert.True(DRDataStorageMgr.instance.GetTagPlayFriendHistory().ContainsKey(bob), "the start named bob");
			Assert.True(Host.RunUntil(() => DRGameMgr.instance.IsPlay() && DRGameMgr.instance.GetPlayer().transform.position.z <= -9.5f, 300), "the game runs");
			DRTagPlayMgr tag = DRTagPlayMgr.instance;
			Assert.Equal(character, tag.GetFriendCharacterIndex());
			Session.Send("DRTagPlayMgr", "StartTagPlay");
			Assert.True(tag.PlayingTagPlay() && DRGameMgr.instance.IsFriendPlay());
			Assert.True(tag.GetFriendPlayer().gameObject.activeSelf);
		}
		finally
		{
			// Cleared even on failure, so later tests don't start signed in as alice.
			Environment.SetEnvironmentVariable("DALNOTIA_USER", null);
		}
	}
}
