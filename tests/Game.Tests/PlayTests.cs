using Rotorz.Tile;
using UnityEngine;
using Xunit;

// A game from its start: the start-game packet, the loading scene, test_play with its first map, the steering,
// digging, oxygen and HP, fever, items and the pet, each as a person plays it.
public class PlayTests
{
	// a member in the lobby starts a game from the mission panel; the opening brings the player to the start row
	static DRGameMgr Play()
	{
		Session.Lobby();
		Session.Send("DRClickOpenMission", "starGame");
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "test_play", 600), "the start-game answer leads to test_play");
		// The start row lies at z = -9.5, where the opening leaves the player.
		Assert.True(Host.RunUntil(() => DRGameMgr.instance.GetPlayer() != null && DRGameMgr.instance.GetPlayer().transform.position.z <= -9.5f, 300), "the opening walks the player down to the start row");
		return DRGameMgr.instance;
	}

	static bool Down(DRGameMgr game, int meters, int maxFrames)
	{
		return Host.RunUntil(() => game.GetMeters(false) >= meters, maxFrames);
	}

	[Fact]
	public void StartingAGame()
	{
		DRGameMgr game = Play();
		Assert.Equal("level_0_0", game.GetMapContainer()[0].name);
		Assert.Equal(DRDataStorageMgr.instance.GetEquipItemInfo().m_iCharIndex, game.GetEquipCharacter().Index);
		Assert.Equal(DRDataStorageMgr.instance.GetEquipItemInfo().m_iPetIndex, game.GetEquipPet().index);
		Assert.Equal(new Vector3(6.5f, 0f, -9.5f), game.GetPlayer().transform.position);
	}

	// the friend list comes from the server's friends answer (CG_COMMUNITY FRIENDS_LIST_LOAD, asked on the platform login)
	// or is not loaded at all (the dev login): a new member has no friend to choose, so no friend plays along
	[Fact]
	public void TagPlay_TheFriendPanelInvitesANewMemberWithoutFriendsAndTheGameHasNoTagPlay()
	{
		Session.Lobby();
		Session.Send("DRClickOpenMission", "SelectTagPanel");
		Host.RunFrames(2);
		Assert.True(Session.Active("Friend_Party_Panel"));
		Assert.True(Session.Active("Friend_Invite_Bg"), "no friend to list: the panel invites instead");

		Session.Send("DRClickOpenMission", "starGame");
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "test_play", 600));
		Assert.True(Host.RunUntil(() => DRGameMgr.instance.IsPlay() && DRGameMgr.instance.GetPlayer().transform.position.z <= -9.5f, 300), "the game runs");
		DRTagPlayMgr tag = DRTagPlayMgr.instance;
		Assert.Null(tag.GetFriendPlayer());
		Session.Send("DRTagPlayMgr", "StartTagPlay");
		Assert.False(tag.PlayingTagPlay());
		Assert.False(DRGameMgr.instance.IsFriendPlay());
	}

	[Fact]
	public void DiggingDownAndSideways()
	{
		DRGameMgr game = Play();
		Assert.True(Down(game, 20, 900), "the player digs down");
		Assert.True(DRDataStorageMgr.instance.GetCurScore() > 0 && DRDataStorageMgr.instance.GetCurGold() > 0, "minerals and stones score");
		// Row 15 of column 6, the start column, is dug through on the way to 20 m.
		Assert.False(game.GetRTS(0).GetTile(15, 6).gameObject.activeSelf, "the stones dug through are gone");

		Session.Send("InputRight", "OnPress", "true");
		// Held right, the player moves two columns from the start column 6 to column 8.
		Assert.True(Host.RunUntil(() => game.GetPlayer().GetCurrentColumn() == 8, 300), "held right, the player digs right");
		Session.Send("InputRight", "OnPress", "false");
		int row = game.GetPlayer().GetCurrentRow();
		Assert.True(Host.RunUntil(() => game.GetPlayer().GetCurrentRow() > row + 2, 300), "released, the player digs down again");
		// Released mid-move, the player may finish one more step, so column 8 or 9.
		Assert.InRange(game.GetPlayer().GetCurrentColumn(), 8, 9);
	}

	[Fact]
	public void OxygenPointsAndEnemies()
	{
		DRGameMgr game = Play();
		DRPlayer player = game.GetPlayer();
		Assert.True(Down(game, 39, 1500), "down to the first oxygen point");
		float before = player.GetOxygen();
		Assert.True(before < player.GetMaxOxygen(), "oxygen drains over time");
		Assert.True(Down(game, 42, 300));
		Assert.True(player.GetOxygen() > before, "the oxygen point refills");
		Assert.Equal(1, DRDataStorageMgr.instance.GetCurGetOxygenPoint());

		// each mole the trap sends comes from a side drawn at random (DRGameMgr.GoTrap): one sent up or down the player's
		// column takes HP, one sent across the row 4 m ahead passes before the player gets there; all three of the
		// trap's moles went across in one run of eight, so the trap sends more of them
		game.GetMapContainer()[0].GetComponentInChildren<DRTrap>().ShowTrapCount = 30;
		// HP and added HP are counted together, so a hit shows whichever of them it takes first.
		int life = player.GetHP() + player.GetIncrHP();
		Assert.True(Host.RunUntil(() => player.GetHP() + player.GetIncrHP() < life, 1500), "the mole the trap at 70 m sends takes HP");
	}

	[Fact]
	public void FeverTime()
	{
		DRGameMgr game = Play();
		Assert.True(Host.RunUntil(() => game.IsFever(), 3000), "the fever point at 100 m starts fever");
		int score = DRDataStorageMgr.instance.GetCurScore();
		// During fever the player is on the fever map past x = 200; afterwards the player is back
		// within 0 to 13, and the second map is loaded.
		Assert.True(game.GetPlayer().transform.position.x > 200f, "fever is played on the fever map");
		Assert.True(Host.RunUntil(() => !game.IsFever(), 600), "fever ends after its time");
		Assert.True(DRDataStorageMgr.instance.GetCurScore() > score, "fever minerals score");
		Assert.InRange(game.GetPlayer().transform.position.x, 0f, 13f);
		Assert.Equal("level_0_1", game.GetMapContainer()[1].name);
	}

	[Fact]
	public void ItemsAndPet()
	{
		DRGameMgr game = Play();
		DRPlayer player = game.GetPlayer();
		Assert.True(Down(game, 30, 1200));
		// The pet keeps within 3 of the player's z, on the side of larger z.
		Assert.InRange(game.GetPet().transform.position.z, player.transform.position.z, player.transform.position.z + 3f);

		int stones = DRDataStorageMgr.instance.GetMemberInfo().m_iDrillStone;
		// With oxygen set low, Item1 refills it to the maximum and costs 20 drill stones.
		player.SetOxygen(10f);
		Session.Send("DRItemMgr", "Item1");
		Assert.Equal(player.GetMaxOxygen(), player.GetOxygen());
		Assert.Equal(stones - 20, DRDataStorageMgr.instance.GetMemberInfo().m_iDrillStone);
	}

	// the dynamite (Item3, 20 drill stones) in the start column, where coal and copper lie in every other row:
	// the blast breaks the stones around and takes the minerals in its reach
	[Fact]
	public void DynamiteInTheMineralColumn()
	{
		DRGameMgr game = Play();
		Assert.True(Down(game, 20, 900));
		// Minerals lie in even rows; this is the even row at or beyond the next one, e.g. row 20
		// gives 22 and row 21 gives 22.
		int row = game.GetPlayer().GetCurrentRow(), mineral = row + 2 - row % 2;
		Session.Send("DRItemMgr", "Item3");
		// After 13 frames the blast has gone off but the player has not yet reached the mineral
		// row.
		Host.RunFrames(13);
		Assert.True(game.GetPlayer().GetCurrentRow() < mineral, "the player has not reached the mineral itself");
		Assert.False(DRMineralMgr.instance.GetMineralObject(0, mineral, 6).gameObject.activeSelf, "the blast takes the mineral");
		// Columns 5 and 7 lie on either side of the start column.
		Assert.False(game.GetRTS(0).GetTile(row + 1, 5).gameObject.activeSelf, "and breaks the stones in its reach");
		Assert.False(game.GetRTS(0).GetTile(row + 1, 7).gameObject.activeSelf);
	}

	[Fact]
	public void ARandomBoxFillsTheItemSlotAndATouchUsesIt()
	{
		DRGameMgr game = Play();
		DRItemMgr items = DRItemMgr.instance;
		Assert.True(Host.RunUntil(() => items.mainItemSlot.spriteName == "Item_Nitro", 600), "the random box at 12 m shuffles and gives its first item, nitro");
		// The slot state is 1 while an item waits and 2 once it has been used.
		Assert.Equal(1, items.GetItemSlotState());
		Assert.False(game.IsNitroState());

		Session.Send("DRItemMgr", "ExecuteItem");
		Assert.True(game.IsNitroState(), "the item in the slot is used");
		Assert.False(items.mainItemSlot.gameObject.activeSelf);
		Assert.Equal(2, items.GetItemSlotState());
	}

	[Fact]
	public void ThePetMakesAnOxygenBubbleEachTimeItsCooldownRunsOut()
	{
		DRGameMgr game = Play();
		UISprite cooldown = game.PetcoolTime.CoolTimeSprite;
		// The two thresholds catch the cooldown near its end, so the oxygen is read just before
		// the bubble.
		Assert.True(Host.RunUntil(() => cooldown.fillAmount < 0.5f, 600), "the mole's 20 s cooldown runs down");
		Assert.True(Host.RunUntil(() => cooldown.fillAmount < 0.05f, 600));
		float oxygen = game.GetPlayer().GetOxygen();
		Assert.True(Host.RunUntil(() => cooldown.fillAmount > 0.9f, 60), "run out, the cooldown starts again");
		// The bubble gives 20; checking for only +10 leaves room for the drain in between.
		Assert.True(game.GetPlayer().GetOxygen() > oxygen + 10f, "and the mole's oxygen bubble refills 20");
	}

	// rules the jobs rest on

	[Fact]
	public void TileBreaksOnlyWhenItsHPIsSpent()
	{
		DRGameMgr game = Play();
		TileData tile = game.GetRTS(0).GetTile(31, 3);
		DRStone stone = tile.gameObject.transform.GetChild(0).GetComponent<DRStone>();
		Assert.Equal(800, stone.GetHP());
		stone.SetDamage(0, 400, 31, 3);
		Assert.False(stone.IsDestroy());
		Assert.True(tile.gameObject.activeSelf, "half its HP spent, the stone stands");
		stone.SetDamage(0, 400, 31, 3);
		Assert.True(stone.IsDestroy());
		Assert.False(tile.gameObject.activeSelf, "all its HP spent, the stone breaks");
	}

	[Fact]
	public void OxygenAtZeroEndsTheRun()
	{
		DRGameMgr game = Play();
		DRPlayer player = game.GetPlayer();
		// The one-shot oxygen and HP are cleared first, so nothing softens the drain.
		player.IncrOneshotOxygen(0f);
		player.IncrOneshotHP(0);
		player.SetOxygen(0f);
		player.SetHP(20);
		// 31 frames take one drain of 8 (20 to 12); two more (12 to 4, then 0) end the run.
		Host.RunFrames(31);
		Assert.Equal(12, player.GetHP());
		Assert.False(game.IsDead());
		Assert.True(Host.RunUntil(() => game.IsDead(), 90), "without oxygen the HP drains 8 a second to death");
		Assert.Equal(0, player.GetHP());
	}

	[Fact]
	public void ComboRaisesTheSpeedLevel()
	{
		DRGameMgr game = Play();
		DRPlayer player = game.GetPlayer();
		float speed = game.GetEquipCharacter().mining_speed;
		// With the combo reset, the 5th mineral raises the speed level to 1 (+1) and the 10th to 2
		// (+2); 4 minerals change nothing.
		DRMineralMgr.instance.ResetCombo();
		for (int i = 0; i < 4; i++)
			DRMineralMgr.instance.GettingMineral(1);
		Assert.Equal(speed, player.GetSpeedValue());
		DRMineralMgr.instance.GettingMineral(1);
		Assert.Equal(1, player.GetSpeedUp().speedLv);
		Assert.Equal(speed + 1f, player.GetSpeedValue());
		for (int i = 0; i < 5; i++)
			DRMineralMgr.instance.GettingMineral(1);
		Assert.Equal(2, player.GetSpeedUp().speedLv);
		Assert.Equal(speed + 2f, player.GetSpeedValue());
	}
}
