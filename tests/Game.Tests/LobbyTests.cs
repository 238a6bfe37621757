/*
 * Xunit tests that play the lobby's screens. Each test starts with Session.Lobby(), then calls
 * Session.Send with an object name or path and a message name. Host.RunFrames or Host.RunUntil
 * advance frames so server answers can arrive. Results are read from the DRDataStorageMgr and
 * DRGameMgr singletons through small helpers that fetch afresh on each call. The failure tests
 * first write zero gold and drill stones straight into the member info, so that every price is too
 * high, and then check that a popup appears and nothing changes.
 */
using System;
using Common.Packet;
using UnityEngine;
using Xunit;

// The lobby's jobs, played from a member login as a person touches them.
public class LobbyTests
{
	/// <summary>
	/// Fetched on every call, so a value read before an action can be compared with one read after
	/// it.
	/// </summary>
	internal static CS_MEMBER_INFO Member()
	{
		return DRDataStorageMgr.instance.GetMemberInfo();
	}

	static int Boosters(int item)
	{
		// Array.Find gives null when no stack has this item index, which counts as 0 held. A first
		// purchase still shows a rise from 0.
		CS_ITEM_INFO stack = Array.Find(DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems, i => i.m_iItemIndex == item);
		return stack == null ? 0 : stack.m_iQuantity;
	}

	static string Popup()
	{
		// Returns the label text only while the popup panel is active, otherwise null.
		// Assert.Null(Popup()) means no popup is shown, whatever the label last held.
		return Session.Active("Main_UI_Popup_Panel") ? DRMainUIStateMgr.instance.PopupMsg_Label.text : null;
	}

	[Fact]
	public void LobbyShowsTheMemberOpensTheShopAndItsPopups()
	{
		Session.Lobby();
		// Gift points and drill tickets are shown as plain integers, with no digit grouping.
		Assert.Equal(Member().m_iGiftPoint.ToString(), DRMainUIStateMgr.instance.Gift_Point.text);
		Assert.Equal(Member().m_iDrillTicket.ToString(), DRMainUIStateMgr.instance.DrillTicket_Label.text);
		Assert.Null(Popup());

		Session.Send("BLD_Store", "Open");
		// Ten frames let the panel open or close before its active state is checked.
		Host.RunFrames(10);
		Assert.True(Session.Active("Store_Panel"));
		Session.Send("BLD_Store", "Close");
		Host.RunFrames(10);
		Assert.False(Session.Active("Store_Panel"));

		// The popup is raised directly rather than through a purchase, so this check does not
		// depend on the member's gold.
		DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Gold_Error);
		Assert.Equal("金币不足。", Popup());
		Session.Send("DRMainUIStateMgr", "ClickPopupOk");
		Assert.Null(Popup());
	}

	[Fact]
	public void ShopBuysABoosterFromTheServerEquipsItAndUpgradesHP()
	{
		Session.Lobby();
		Session.Send("BLD_Store", "Open");
		Host.RunFrames(10);
		// Counted before buying, because the member may already hold this booster.
		int held = Boosters(110010);
		Session.Send("110010", "Click");
		Session.Send("BLD_Store", "BuyItem");
		// Buying waits up to 300 frames for the server's answer. Equipping and the HP upgrade
		// below are asserted at once, with no frames run.
		Assert.True(Host.RunUntil(() => Boosters(110010) > held, 300), "the bought booster comes back in the answer");

		Session.Send("BLD_Store", "EquipItem");
		Assert.True(GameObject.Find("110010").transform.FindChild("equip").gameObject.activeSelf);

		int gold = Member().m_iGOLD;
		Session.Send("BLD_Store", "ClickHPUpgrade");
		Session.Send("BLD_Store", "AbilityUpgrade");
		// HP goes from level 1 to 2 for 1000 gold, applied to the member at once. The gold label
		// only catches up after frames run.
		Assert.Equal(2, Member().m_iHPLevel);
		Assert.Equal(gold - 1000, Member().m_iGOLD);
		Host.RunFrames(10);
		// With "{0:#,0}" grouping, 25000 gold less 1000 shows as "24,000".
		Assert.Equal(string.Format("{0:#,0}", gold - 1000), Session.Find<DRShowMainLabel>().GoldLabel.text);
	}

	[Fact]
	public void BankSellsGoldForDrillStones()
	{
		Session.Lobby();
		int gold = Member().m_iGOLD, stones = Member().m_iDrillStone;
		// Row 140203 gives the gold this set yields (func_v1) and its drill stone price
		// (ds_price).
		DRBankData set = DRGameMgr.instance.bankTableData[140203];
		Session.Send("BLD_Bank", "BuyGoldforMarbleSet3");
		Session.Send("DRMainUIStateMgr", "ClickPopupYes");
		// The success popup appears as soon as the purchase is confirmed. The gold itself arrives
		// later with the bank's answer, hence RunUntil.
		Assert.Equal("购买成功。", Popup());
		Assert.True(Host.RunUntil(() => Member().m_iGOLD == gold + set.func_v1, 300), "the bank's answer brings the gold");
		// Checked only after the gold has come back. For example, 50 stones and a ds_price of 10
		// leave 40.
		Assert.Equal(stones - set.ds_price, Member().m_iDrillStone);
	}

	// too little gold or stone, or a full stack: the error popup, and nothing changes or goes to the server
	[Fact]
	public void PricesAreCheckedAgainstTheGoodsHeldAndAFullStackIsRefused()
	{
		Session.Lobby();
		Session.Send("BLD_Store", "Open");
		Host.RunFrames(10);
		Member().m_iGOLD = 0;
		Member().m_iDrillStone = 0;

		int held = Boosters(110010);
		Session.Send("110010", "Click");
		Session.Send("BLD_Store", "BuyItem");
		Assert.Equal("金币不足。", Popup());
		// Frames run after the refusal so that any request sent by mistake would have time to come
		// back and change the count.
		Host.RunFrames(30);
		Assert.Equal(held, Boosters(110010));

		Session.Send("BLD_Store", "ClickHPUpgrade");
		Session.Send("BLD_Store", "AbilityUpgrade");
		Assert.Equal("金币不足。", Popup());
		Assert.Equal(1, Member().m_iHPLevel);

		Session.Send("BLD_Bank", "BuyGoldforMarbleSet3");
		// The bank prices in drill stones, so the shortage popup here differs from the gold one.
		Assert.Equal("珠子不足。", Popup());
		Assert.Equal(0, Member().m_iGOLD);

		Member().m_iGOLD = 100000;
		// Gold is restored so that only the stack limit can refuse this buy. The test treats a
		// quantity of 99 as full.
		DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems[0].m_iQuantity = 99;
		int full = DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems[0].m_iItemIndex;
		Session.Send(full.ToString(), "Click");
		Session.Send("BLD_Store", "BuyItem");
		Assert.Equal("道具数量已达上限。", Popup());
		Host.RunFrames(30);
		Assert.Equal(99, Boosters(full));
		Assert.Equal(100000, Member().m_iGOLD);
	}

	// the billing stand-in answers unpaid: the pay check stays on and nothing is granted
	[Fact]
	public void UnpaidBillingGrantsNothing()
	{
		Session.Lobby();
		int gold = Member().m_iGOLD, stones = Member().m_iDrillStone;
		Session.Send("BLD_Bank", "Buy_Marble_Set1");
		Session.Send("BLD_Bank", "BuyGoldforMarbleSet1");
		Host.RunFrames(5);
		// After 5 frames isFlagPay is still true: the pay wait is not cleared, no goods move and
		// no popup opens.
		Assert.True(DRGameMgr.instance.isFlagPay);
		Assert.Equal(stones, Member().m_iDrillStone);
		Assert.Equal(gold, Member().m_iGOLD);
		Assert.Null(Popup());
	}

	static CS_MEMBER_ITEM_INFO Items()
	{
		return DRDataStorageMgr.instance.GetMemberItemInfo();
	}

	static CS_ITEM_EQUIP_INFO Equipped()
	{
		return DRDataStorageMgr.instance.GetEquipItemInfo();
	}

	// the buttons of the character and pet lists the panels make (the older lists hold buttons of the same names)
	const string Character = "CharacterChildItem(Clone)/Btn/";
	const string Pet = "PetChildItem(Clone)/Btn/";

	// the list item a shown button sends its message to
	static T ItemOf<T>(string button) where T : Component
	{
		// Follows the button's UIButtonMessage target to the list item it calls, then takes
		// component T from that item. The tests then read the character or pet behind the button
		// they are about to click.
		return GameObject.Find(button).GetComponent<UIButtonMessage>().target.GetComponent<T>();
	}

	[Fact]
	public void CharactersAreBoughtForGoldNotForUnpaidMoneyAndUsed()
	{
		Session.Lobby();
		Session.Send("DRMainUIControl", "OpenCharacterPanel");
		Host.RunFrames(15);
		// Read before the click, so the confirm text and the bought index can be checked against
		// this table row.
		DRCharacterData bought = ItemOf<CharacterItemViewController>(Character + "Btn_GoldPrice").GetStorageCharacter().tableData;
		Session.Send(Character + "Btn_GoldPrice", "OnClick");
		Assert.Equal("是否购买" + bought.Name + "？", Popup());
		Session.Send("DRMainUIStateMgr", "ClickPopupYes");
		// Buying a character both adds it to the owned list and equips it. Both are checked right
		// after the confirm, with no frames run.
		Assert.Contains(Items().m_CharItems, item => item.m_iItemIndex == bought.Index);
		Assert.Equal(bought.Index, Equipped().m_iCharIndex);

		int held = Items().m_CharItems.Length;
		// The paid-money button adds nothing while billing does not pay, even after 30 frames.
		Session.Send(Character + "Btn_RMB", "OnClick");
		Host.RunFrames(30);
		Assert.Equal(held, Items().m_CharItems.Length);

		// The Use button's item is read first, because the character it equips may differ from the
		// one just bought.
		int first = ItemOf<CharacterItemViewController>(Character + "Btn_Use").GetStorageCharacter().characterIndex;
		Session.Send(Character + "Btn_Use", "OnClick");
		Session.Send("DRMainUIStateMgr", "ClickPopupYes");
		Assert.Equal(first, Equipped().m_iCharIndex);

		// a model shown at a scale keeps it under a list item drawn smaller, as the 4:3 lists draw theirs
		GameObject small = new GameObject("SmallItem");
		small.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
		// The final argument 3 compares the scales to three decimal places. Pet row 21010 is used
		// for the pet model.
		Assert.Equal(0.9f, DR3DUIViewer.instance.ViewCharacterModel(bought.model_prefab, Vector3.zero, small, small.transform.localScale).transform.localScale.x, 3);
		Assert.Equal(0.9f, DR3DUIViewer.instance.ViewPetModel(DRGameMgr.instance.petTableData[21010].pet_model_prefab, Vector3.zero, small, small.transform.localScale).transform.localScale.x, 3);
	}

	[Fact]
	public void PetsAreSummonedByGradeEquippedAndShownInTheBook()
	{
		Session.Lobby();
		Session.Send("DRMainUIControl", "OpenPetPanel");
		Host.RunFrames(15);
		int pets = Items().m_PetItems.Length;
		Session.Send("PetControl", "SummonPetGradeC");
		// The roulette panel is the sign that the summon's answer has come back.
		Assert.True(Host.RunUntil(() => Session.Active("Pet_Roulette_Panel"), 300), "the summoned pet comes back and the roulette shows it");
		Assert.Equal(pets + 1, Items().m_PetItems.Length);
		// The new pet is expected at index pets, the old length. With 3 pets before, it sits at
		// [3].
		DRPetData summoned = DRGameMgr.instance.petTableData[Items().m_PetItems[pets].m_iItemIndex];
		Assert.Equal(DRPetData.DRGrade.DRGRADE_C, summoned.grade);
		Session.Send("DRMainUIControl", "ClosePopUpPetRoulette");

		int use = ItemOf<PetItemViewController>(Pet + "Btn_Use").GetPetStoragePet().petIndex;
		Session.Send(Pet + "Btn_Use", "OnClick");
		// Unlike a character, a pet is equipped only when the server answers, so the test waits
		// for it.
		Assert.True(Host.RunUntil(() => Equipped().m_iPetIndex == use, 300), "the pet is equipped by the server's answer");
		Assert.Equal(use, DRGameMgr.instance.GetEquipPet().index);

		Session.Send("DRMainUIControl", "OpenPetBookPanel");
		Host.RunFrames(15);
		// Pet book entries are named by pet index. The detail label shows "LV.1 " plus the name,
		// and the lock overlay is off once the pet is owned.
		Session.Send(summoned.index.ToString(), "OnClick");
		Assert.Equal("LV.1 " + summoned.name, Session.Find<DRClickPetBook>().Cha_Name_Label_01.text);
		Assert.False(GameObject.Find(summoned.index.ToString()).transform.FindChild("Btn_Pet_Book_lock").gameObject.activeSelf);
	}

	[Fact]
	public void TheUpgradePanelRaisesACharacterAndAPetAndSkipsNothing()
	{
		Session.Lobby();
		Session.Send("DRMainUIControl", "OpenCharacterPanel");
		Host.RunFrames(15);
		int character = ItemOf<CharacterItemViewController>(Character + "Btn_Upgrade").GetStorageCharacter().characterIndex;
		Session.Send(Character + "Btn_Upgrade", "OnClick");
		Host.RunFrames(15);
		// Skipping must leave the equipped character unchanged. The approve after it moves it to
		// its row's next_index.
		Session.Send("UpgradeControl", "SkipUpgrade");
		Assert.Equal(character, Equipped().m_iCharIndex);
		Session.Send("UpgradeControl", "UpgradeApprove");
		int next = DRGameMgr.instance.characterTableData[character].next_index;
		Assert.True(Host.RunUntil(() => Equipped().m_iCharIndex == next, 300), "the upgraded character comes back and stays in use");
		// Two steps up the chain: for A→B→C, once B is equipped the panel should show C's
		// upg_price.
		DRCharacterData after = DRGameMgr.instance.characterTableData[DRGameMgr.instance.characterTableData[next].next_index];
		Assert.True(Host.RunUntil(() => Session.Find<UpgradeControl>().UnitUpgradePrice.text == string.Format("{0:#,0}", after.upg_price), 150), "the panel moves on to the next level");
		Session.Send("UpgradeControl", "Close");
		Host.RunFrames(30);

		Session.Send("DRMainUIControl", "CloseCharacterPanel");
		Session.Send("DRMainUIControl", "OpenPetPanel");
		Host.RunFrames(15);
		int pet = ItemOf<PetItemViewController>(Pet + "Btn_Upgrade").GetPetStoragePet().petIndex;
		Session.Send(Pet + "Btn_Upgrade", "OnClick");
		Host.RunFrames(15);
		Session.Send("UpgradeControl", "UpgradeApprove");
		int nextPet = DRGameMgr.instance.petTableData[pet].next_index;
		// The upgraded pet is checked by its presence in the owned list, not by being equipped.
		Assert.True(Host.RunUntil(() => Array.Exists(Items().m_PetItems, item => item.m_iItemIndex == nextPet), 300), "the upgraded pet comes back");
		DRPetData afterPet = DRGameMgr.instance.petTableData[DRGameMgr.instance.petTableData[nextPet].next_index];
		// Pets are priced by upg_goldprice, whereas characters use upg_price.
		Assert.True(Host.RunUntil(() => Session.Find<UpgradeControl>().UnitUpgradePrice.text == string.Format("{0:#,0}", afterPet.upg_goldprice), 150), "the panel moves on to the pet's next level");
	}

	// a price higher than the goods held shows its popup and buys nothing; a full relic equipment takes no more
	[Fact]
	public void UnitPricesAreCheckedAgainstTheGoodsHeldAndAFullEquipmentIsRefused()
	{
		Session.Lobby();
		Member().m_iGOLD = 0;
		Member().m_iDrillStone = 0;
		DRDataStorageMgr.instance.SetMemberInfo(Member());
		Session.Send("DRMainUIControl", "OpenCharacterPanel");
		Host.RunFrames(15);
		int held = Items().m_CharItems.Length;
		Session.Send(Character + "Btn_GoldPrice", "OnClick");
		Assert.Equal("金币不足。", Popup());
		Session.Send("DRMainUIStateMgr", "ClickPopupOk");
		Session.Send(Character + "Btn_Upgrade", "OnClick");
		Session.Send("UpgradeControl", "UpgradeApprove");
		Assert.Equal("金币不足。", Popup());
		Host.RunFrames(30);
		Assert.Equal(held, Items().m_CharItems.Length);
		// A purchase would have equipped the bought character, so the equipped index staying at
		// 10001 shows none was made.
		Assert.Equal(10001, Equipped().m_iCharIndex);

		int pets = Items().m_PetItems.Length;
		Session.Send("PetControl", "SummonPetGradeD");
		Assert.Equal("珠子不足。", Popup());
		Host.RunFrames(30);
		Assert.Equal(pets, Items().m_PetItems.Length);

		int points = Member().m_iRelicPoint;
		Session.Send("BLD_Relic", "DoIndentifyRelic");
		Assert.Equal("金币不足。", Popup());
		Assert.Equal(points, Member().m_iRelicPoint);

		// Filling slot 1 by hand forces the equip toward slot 2, which is locked. The unlock offer
		// shows instead of the full-equipment popup.
		Equipped().m_iRelicIndex1 = 40101;
		Session.Send("BLD_Relic", "OnEquip");
		Assert.True(Session.Active("Popup_Msg_Panel"), "the locked second slot is offered for unlocking");
		Assert.NotEqual("装备栏已满。", Popup());
		Host.RunFrames(30);
		Assert.Equal(40101, Equipped().m_iRelicIndex1);
		Assert.Equal(0, Equipped().m_iRelicIndex2);
	}

	static DRRelicListData Relic(int index)
	{
		return DRGameMgr.instance.relicTableData[index];
	}

	[Fact]
	public void RelicsAreIdentifiedEquippedUpgradedAndASlotUnlocked()
	{
		Session.Lobby();
		Session.Send("BLD_Relic", "Open");
		Host.RunFrames(15);
		int points = Member().m_iRelicPoint, stones = Member().m_iDrillStone;
		Session.Send("BLD_Relic", "DoIndentifyRelic");
		Host.RunFrames(60);
		Assert.StartsWith("获得 ", Popup());
		Session.Send("DRMainUIStateMgr", "ClickPopupOk");
		Session.Send("BLD_Relic", "ReIndentifyRelic");
		Host.RunFrames(60);
		Assert.StartsWith("获得 ", Popup());
		Session.Send("DRMainUIStateMgr", "ClickPopupOk");
		// Identify and re-identify each cost one relic point and no drill stones: two actions,
		// points - 2.
		Assert.Equal(points - 2, Member().m_iRelicPoint);
		Assert.Equal(stones, Member().m_iDrillStone);

		Session.Send("BLD_Relic", "AdvancedIndentifyRelic");
		Host.RunFrames(60);
		int first = Items().m_RelicItems[0].m_iItemIndex;
		Assert.Equal("获得宝物 " + Relic(first).Name + "！", Popup());
		Assert.Equal(1, Relic(first).Level);
		// Advanced identify costs 10 drill stones and one more relic point, so the label shows
		// points - 3. It yields a level-1 relic.
		Assert.Equal(stones - 10, Member().m_iDrillStone);
		Assert.Equal((points - 3).ToString(), Session.Find<DRClickRelic>().RelicCountLabel.text);
		// a relic of a family already held raises that one's level instead of adding one
		for (int i = 0; i < 20 && Items().m_RelicItems.Length < 2; i++)
		{
			// Up to 20 tries are made until a second relic family is held. Each try first closes
			// the previous result popup.
			Session.Send("DRMainUIStateMgr", "ClickPopupOk");
			Session.Send("BLD_Relic", "AdvancedIndentifyRelic");
			Host.RunFrames(60);
		}
		Session.Send("DRMainUIStateMgr", "ClickPopupOk");
		// Re-read because the loop may have raised this relic's level, which changes its index.
		first = Items().m_RelicItems[0].m_iItemIndex;
		int second = Items().m_RelicItems[1].m_iItemIndex;

		// Pressing a relic's list object, named by its index, selects it and shows its Equip or
		// Unequip button.
		Session.Send("RelicListParent/" + first, "OnPress", "true");
		Assert.True(Session.Active("Btn_Equip"));
		Session.Send("BLD_Relic", "OnEquip");
		Assert.Equal(first, Equipped().m_iRelicIndex1);
		Assert.True(Session.Active("Btn_Unequip"));
		Session.Send("BLD_Relic", "OnUnequip");
		Assert.Equal(0, Equipped().m_iRelicIndex1);
		Assert.Equal("宝物已卸下。", Popup());
		Session.Send("BLD_Relic", "OnEquip");
		Assert.Equal(first, Equipped().m_iRelicIndex1);

		// the second slot is locked: the equip offers its unlock, bought with drill stones
		stones = Member().m_iDrillStone;
		Session.Send("RelicListParent/" + second, "OnPress", "true");
		Session.Send("BLD_Relic", "OnEquip");
		Assert.Equal(0, Equipped().m_iRelicIndex2);
		Assert.True(Session.Active("Popup_Msg_Panel") && Session.Active("Note_Buynow"), "the relic building asks to unlock the slot");
		Session.Send("BLD_Relic", "UnlockDrillStoneClick");
		Assert.Equal(1, Equipped().m_bIsUnlockRelic2);
		// RelicSlotTable[2] holds slot 2's unlock prices: dr_price here, and gold_price in the
		// last test.
		Assert.Equal(stones - Session.Find<DRClickRelic>().RelicSlotTable[2].dr_price, Member().m_iDrillStone);
		Session.Send("BLD_Relic", "OnEquip");
		Assert.Equal(second, Equipped().m_iRelicIndex2);

		// drill stones always raise the level; gold by the next level's ratio, its price paid either way
		Session.Send("BLD_Relic", "PanelChangeRelicUpgrade");
		Host.RunFrames(60);
		Assert.True(Session.Active("Relic_UpgradeObject"));
		Session.Send("RelicListParent/" + first, "OnPress", "true");
		stones = Member().m_iDrillStone;
		Session.Send("BLD_Relic", "AdvancedUpgradeRelic");
		Host.RunFrames(60);
		// Levels of one relic use consecutive indices. The advanced upgrade charges the next
		// level's upgrade_drprice and turns first into first + 1, which stays in slot 1.
		Assert.Equal(stones - Relic(first + 1).upgrade_drprice, Member().m_iDrillStone);
		Assert.Contains(Items().m_RelicItems, item => item.m_iItemIndex == first + 1);
		Assert.Equal(first + 1, Equipped().m_iRelicIndex1);
		int gold = Member().m_iGOLD;
		Session.Send("BLD_Relic", "UpgradeRelic");
		Host.RunFrames(60);
		// The gold upgrade charges first + 2's upgrade_goldprice whether or not it succeeds.
		// Success is read from whether that relic is now held, and the matching FX must be active.
		Assert.Equal(gold - Relic(first + 2).upgrade_goldprice, Member().m_iGOLD);
		bool raised = Array.Exists(Items().m_RelicItems, item => item.m_iItemIndex == first + 2);
		Assert.True(Session.Active(raised ? "Upgrade_Success_FX" : "Upgrade_Fail_FX"));

		// the relic taken off is no longer the one the game holds worn, and its table row stays as it was
		int worn = Equipped().m_iRelicIndex1;
		Session.Send("RelicListParent/" + worn, "OnPress", "true");
		Session.Send("BLD_Relic", "OnUnequip");
		Assert.Equal(0, Equipped().m_iRelicIndex1);
		// The emptied slot reports a relic with Index -1.
		Assert.Equal(-1, DRGameMgr.instance.GetEquipRelic(1).Index);
		Assert.Equal(worn, Relic(worn).Index);
	}

	// no drill stones for the advanced identify, no gold for a slot, a second relic of the same gold ability
	[Fact]
	public void RelicIdentifyAndSlotsAreCheckedAgainstTheGoodsHeldAndAGoldAbilityIsNotDoubled()
	{
		Session.Lobby();
		Session.Send("BLD_Relic", "Open");
		Host.RunFrames(15);
		Member().m_iGOLD = 0;
		Member().m_iDrillStone = 0;
		DRDataStorageMgr.instance.SetMemberInfo(Member());
		int points = Member().m_iRelicPoint;
		Session.Send("BLD_Relic", "AdvancedIndentifyRelic");
		Assert.Equal("珠子不足。", Popup());
		Host.RunFrames(60);
		Assert.Equal(points, Member().m_iRelicPoint);
		// With no relic ever identified, the list is null rather than empty.
		Assert.Null(Items().m_RelicItems);

		Equipped().m_iRelicIndex1 = 40101;
		Session.Send("BLD_Relic", "OnEquip");
		Session.Send("BLD_Relic", "UnlockGoldClick");
		Host.RunFrames(30);
		Assert.Equal("金币不足。", Popup());
		Assert.Equal(0, Equipped().m_bIsUnlockRelic2);
		Member().m_iGOLD = 100000;
		Session.Send("BLD_Relic", "UnlockGoldClick");
		Assert.Equal(1, Equipped().m_bIsUnlockRelic2);
		// For example, a gold_price of 30000 leaves 70000 gold.
		Assert.Equal(100000 - Session.Find<DRClickRelic>().RelicSlotTable[2].gold_price, Member().m_iGOLD);

		// Relic 40201 is the one the test expects to share 40101's gold ability, so it is refused
		// even with slot 2 unlocked.
		Session.Send("RelicListParent/40201", "OnPress", "true");
		Session.Send("BLD_Relic", "OnEquip");
		Assert.Equal("不能装备相同能力的宝物。", Popup());
		Assert.Equal(0, Equipped().m_iRelicIndex2);
	}
}
