using System;
using UnityEngine;

// Main_Secne: the lobby
public static partial class Scenes
{
	static partial void RegisterMain()
	{
		// the lobby's pet models (DRPatchMgr.GetUIPETObject): the body under child 0, as the viewers read it
		foreach (string model in new[] { "pet_bat", "pet_dragon", "pet_lighty", "pet_mole", "pet_owl" })
			Host.RegisterPrefab("cha/Prefabs/UIOnly/UI_" + model, root => Node(root, "Mesh"));

		Host.RegisterLevel("Main_Secne", () =>
		{
			DRMainUIStateMgr state = new GameObject("DRMainUIStateMgr").AddComponent<DRMainUIStateMgr>();
			state.BLD_Store = Store();
			state.BLD_Relic = new GameObject("BLD_Relic");
			state.BLD_Relic.AddComponent<DRClickRelic>();
			state.BLD_Ranking = new GameObject("BLD_Ranking").AddComponent<DRClickRanking>();
			state.BLD_Mail = new GameObject("BLD_Mail").AddComponent<DRClickMail>();
			state.BLD_Event = new GameObject("BLD_Event").AddComponent<DRClickEventOpen>();
			state.BLD_Gift = new GameObject("BLD_Gift").AddComponent<DRClickGiftLottery>();
			state.BLD_Pet = new GameObject("BLD_Pet").AddComponent<DRClickPet>();
			state.BLD_Bank = Bank();
			state.BLD_Setting = new GameObject("BLD_Setting").AddComponent<DRClickSetting>();
			state.BLD_Setting.gameObject.AddComponent<DRClickCreditOpen>();
			state.View_Camera = ColliderCamera("View_Camera");
			state.MainUI_Camera = ColliderCamera("MainUI_Camera");
			state.UpgradeUI_Camera = ColliderCamera("UpgradeUI_Camera");

			GameObject mgr = new GameObject("DRGameMgr");
			DRGameMgr game = mgr.AddComponent<DRGameMgr>();
			game.BGMSound = Node(mgr, "BGMSound", typeof(AudioSource));
			game.cuttonCallObj = Node(mgr, "cuttonCallObj", typeof(Animation));
			DRMainUIControl ui = new GameObject("DRMainUIControl").AddComponent<DRMainUIControl>();
			ui.Main_BasePanel = Panel<BasePanelControl>(ui.gameObject, "Main_BasePanel");
			ui.Main_Pet_ChoiceABSPanel = Panel<BasePanelControl>(ui.gameObject, "Main_Pet_ChoiceABSPanel");
			ui.RankingUserInfoPanel = Panel<BasePanelControl>(ui.gameObject, "RankingUserInfoPanel");
			ui.StorePanel = Panel<BasePanelControl>(ui.gameObject, "StorePanel");
			ui.Main_SettingPanel = Panel<DRSetting>(ui.gameObject, "Main_SettingPanel");
			new GameObject("DRUpgradeMgr").AddComponent<DRUpgradeMgr>();
			new GameObject("DRShowMainLabel").AddComponent<DRShowMainLabel>();
			new GameObject("DRSendPresentMgr").AddComponent<DRSendPresentMgr>();
			new GameObject("DRClickOpenMission").AddComponent<DRClickOpenMission>();
			new GameObject("DRGameQuit").AddComponent<DRGameQuit>().gameObject.AddComponent<DRGameQuitMgr>();
			new GameObject("DRUIControllMgr").AddComponent<DRUIControllMgr>();
			new GameObject("DR3DUIViewer").AddComponent<DR3DUIViewer>();
			new GameObject("DRMainVoiceMgr", typeof(AudioSource)).AddComponent<DRMainVoiceMgr>();
			new GameObject("DRMainSFXMgr").AddComponent<DRMainSFXMgr>();
			Units(state);
			Lobby2(state);
			// the ranking's user detail is the panel the ranking-user-info state opens
			ui.RankingUserInfoPanel.TargetObject = state.BLD_Ranking.showUserInfo.THIS;
		});
	}

	// the shop: its panel slides in with an animation; the ability buttons and the eight item buttons are found by name
	static DRClickShop Store()
	{
		GameObject go = new GameObject("BLD_Store");
		DRClickShop shop = go.AddComponent<DRClickShop>();
		shop.Store_Panel = Node(go, "Store_Panel", typeof(Animation));
		Node(shop.Store_Panel, "Store_Right/Store_BG/jun_item_upgrade", typeof(Animation), typeof(AudioSource));
		shop.Store_Panel.SetActive(false);
		shop.Rank_DataRoot = Node(go, "Rank_DataRoot", typeof(Animation));
		shop.Gamble_msg = Node(go, "Gamble_msg");
		Node(shop.Gamble_msg, "Gamble_Label", typeof(UILabel));
		// the buttons a purchase locks until the server answers
		shop.Btn_Store_Buy = Node(go, "Btn_Store_Buy", typeof(BoxCollider));
		shop.Btn_Store_BuyDrill = Node(go, "Btn_Store_BuyDrill", typeof(BoxCollider));
		shop.Btn_Store_Equip = Node(go, "Btn_Store_Equip", typeof(BoxCollider));
		shop.Btn_Store_unEquip = Node(go, "Btn_Store_unEquip", typeof(BoxCollider));
		shop.Btn_Store_Upgrade = Node(go, "Btn_Store_Upgrade", typeof(BoxCollider));
		shop.Parent_Btn_Store_Top = Node(go, "Parent_Btn_Store_Top");
		foreach (string ability in new[] { "Btn_Store_DR", "Btn_Store_HP", "Btn_Store_O2" })
		{
			GameObject button = Node(shop.Parent_Btn_Store_Top, ability);
			Node(button, "Btn_Store_Drill_01_Sprite", typeof(UISprite));
			Node(button, "Btn_Store_Drill_01_Sprite_LV");
			Node(button, "Btn_Store_Drill_01_Sprite_Count1", typeof(UISprite));
			Node(button, "Btn_Store_Drill_01_Sprite_Count2", typeof(UISprite));
			Node(button, "Btn_Store_Drill_01_Over_Sprite");
		}
		// the shop's items (item table rows sold in the shop), each button renamed to its item by DRShowItemList.SetName
		shop.Parent_Btn_Store_Mid = Node(go, "Parent_Btn_Store_Mid");
		int[] items = { 110010, 110030, 110040, 110050, 110060, 110070, 110080, 119999 };
		for (int i = 0; i < items.Length; i++)
		{
			GameObject button = Node(shop.Parent_Btn_Store_Mid, "ItemChild_" + (i + 1));
			DRShowItemList list = button.AddComponent<DRShowItemList>();
			list.ItemIndex = items[i];
			list.BLD_Store_001 = go;
			Node(button, "Btn_Store_Base_Count_01_Sprite", typeof(UISprite));
			Node(button, "Btn_Store_Base_Count_02_Sprite", typeof(UISprite));
			Node(button, "Btn_Store_Base_Count_03_Sprite", typeof(UISprite));
			Node(button, "Btn_Store_Base_02_01_Over_Sprite");
			Node(button, "equip").SetActive(false);
		}
		return shop;
	}

	// the bank: its window slides in; the drill-stone set lists the five billing rows; the tab buttons are found by name
	static DRClickBank Bank()
	{
		GameObject go = new GameObject("BLD_Bank");
		DRClickBank bank = go.AddComponent<DRClickBank>();
		bank.Bank_Window_Panel = Node(go, "Bank_Window_Panel", typeof(Animation));
		bank.Bank_Set_Stone = Node(bank.Bank_Window_Panel, "Bank_Set_Stone");
		DRBankSetInfo stones = bank.Bank_Set_Stone.AddComponent<DRBankSetInfo>();
		stones.currentType = DRBankSetInfo.BankType.Marble;
		stones.ItemList = new System.Collections.Generic.List<DRBankItemInfo>();
		for (int i = 1; i <= 5; i++)
			stones.ItemList.Add(Node(bank.Bank_Set_Stone, "Bank_Item_" + i).AddComponent<DRBankItemInfo>());
		bank.Btn = Node(go, "Btn");
		foreach (string tab in new[] { "Gold/Btn_Bank_Gold_Off", "Gold/Btn_Bank_Gold_On", "Stone/Btn_Bank_Stone_OFF", "Stone/Btn_Bank_Stone_On", "Drill/Btn_Bank_Drill_OFF", "Drill/Btn_Bank_Drill_On" })
			Node(bank.Btn, "Btn_Bank_" + tab);
		return bank;
	}

	// characters, pets, the pet book and roulette, relics and the upgrade panel: each list item is a copy of a template
	// the scene holds as a prefab asset (the code takes it from a field, not by path), its buttons sending to the item
	static void Units(DRMainUIStateMgr state)
	{
		Host.RegisterPrefab("Main_Secne/CharacterChildItem", root => UnitItem(root, typeof(CharacterItemViewController)));
		Host.RegisterPrefab("Main_Secne/PetChildItem", root => UnitItem(root, typeof(PetItemViewController)));
		Host.RegisterPrefab("Main_Secne/characterDefaultChlid", ShowCharacterItem);
		Host.RegisterPrefab("Main_Secne/petDefaultChlid", ShowPetItem);
		Host.RegisterPrefab("Main_Secne/PetBook_Child", PetBookItem);
		Host.RegisterPrefab("Main_Secne/RelicDefaultChild", RelicItem);

		DRUnitSystem units = new GameObject("DRUnitSystem").AddComponent<DRUnitSystem>();
		units.CharacteControlScript = new GameObject("CharacterControl").AddComponent<CharacterControl>();
		units.CharacteControlScript.TargetObject = Node(units.CharacteControlScript.gameObject, "Character_Panel", typeof(Animation));
		units.CharacteControlScript.CharacterChildItem = (GameObject)Resources.Load("Main_Secne/CharacterChildItem");
		units.PetControlScript = new GameObject("PetControl").AddComponent<PetControl>();
		units.PetControlScript.TargetObject = Node(units.PetControlScript.gameObject, "Pet_Panel", typeof(Animation));
		units.PetControlScript.PetChildItem = (GameObject)Resources.Load("Main_Secne/PetChildItem");
		units.CharacterUpgradeControlScript = new GameObject("UpgradeControl").AddComponent<UpgradeControl>();
		units.CharacterUpgradeControlScript.TargetObject = Node(units.CharacterUpgradeControlScript.gameObject, "Upgrade_Panel", typeof(Animation));
		units.CharacterUpgradeControlScript.TargetObject.SetActive(false);

		DRClickCharacter character = new GameObject("DRClickCharacter").AddComponent<DRClickCharacter>();
		character.characterDefaultChlid = (GameObject)Resources.Load("Main_Secne/characterDefaultChlid");
		state.BLD_Pet.petDefaultChlid = (GameObject)Resources.Load("Main_Secne/petDefaultChlid");

		// the pet book is a panel of its own, shown by Open; its entries are made when it first shows
		DRClickPetBook book = new GameObject("DRClickPetBook").AddComponent<DRClickPetBook>();
		book.gameObject.AddComponent<Animation>();
		book.TargetObject = book.gameObject;
		book.PetBook_Child = (GameObject)Resources.Load("Main_Secne/PetBook_Child");
		book.Btn_Pet_Book_Panel = Node(book.gameObject, "Btn_Pet_Book_Panel", typeof(UIPanel), typeof(UIDraggablePanel)).GetComponent<UIDraggablePanel>();
		book.gameObject.SetActive(false);

		// the roulette shows the summoned pet; the lobby's Escape waits while it is open
		PetRouletteControl roulette = new GameObject("PetRouletteControl").AddComponent<PetRouletteControl>();
		roulette.TargetObject = Node(roulette.gameObject, "Pet_Roulette_Panel");
		state.Pet_roulltet_Pet = Node(roulette.TargetObject, "Pet_roulltet_Pet").transform;
		roulette.TargetObject.SetActive(false);

		Relic(state);
	}

	// a character or pet of the new lists: its buttons (UnitItemButtonControl) send their functions to the item
	static void UnitItem(GameObject root, Type controller)
	{
		root.AddComponent(controller);
		GameObject buttons = Node(root, "Btn", typeof(UnitItemButtonControl));
		string[,] functions = { { "Btn_BuyItNow", "BtnClickBuyItNowClick" }, { "Btn_DetailInfo", "BtnDetailInfoClick" }, { "Btn_GoldPrice", "BtnGoldPriceClick" },
			{ "Btn_RMB", "BtnRmbPriceClick" }, { "Btn_Upgrade", "BtnDetailInfoClick" }, { "Btn_Use", "BtnUseClick" }, { "Btn_Using", null }, { "Btn_Using_Experience", "BtnExperienceClick" } };
		UnitItemButtonControl control = buttons.GetComponent<UnitItemButtonControl>();
		for (int i = 0; i < functions.GetLength(0); i++)
		{
			GameObject button = Button(buttons, functions[i, 0], root, functions[i, 1]);
			typeof(UnitItemButtonControl).GetField(functions[i, 0]).SetValue(control, button);
		}
		if (controller == typeof(PetItemViewController))
			root.GetComponent<PetItemViewController>().HeldEffect_Fx = Node(root, "HeldEffect_Fx", typeof(Animation));
	}

	static GameObject Button(GameObject parent, string name, GameObject target, string function)
	{
		GameObject button = Node(parent, name, typeof(BoxCollider), typeof(UIButtonMessage));
		button.GetComponent<UIButtonMessage>().target = target;
		button.GetComponent<UIButtonMessage>().functionName = function;
		return button;
	}

	// a character of the older list (DRClickCharacter): its buttons under "Btn", found there by name
	static void ShowCharacterItem(GameObject root)
	{
		DRShowCharacterList item = root.AddComponent<DRShowCharacterList>();
		root.AddComponent<UIDragCamera>();
		GameObject buttons = Node(root, "Btn");
		item.Btn_BuyItNow = Button(buttons, "Btn_BuyitNow", root, "Buy");
		item.Btn_Price = Button(buttons, "Btn_Price", root, "Buy");
		item.Btn_Upgrade = Button(buttons, "Btn_Upgrade", root, "Upgrade");
		item.Btn_Use = Button(buttons, "Btn_Use", root, "Use");
		item.Btn_Using = Node(buttons, "Btn_Using");
		Node(root, "Label/Note_Label_desc4");
		Node(root, "Cha_01_Script_BG");
		Node(root, "Cha_01_Level_guage", typeof(UISprite));
	}

	// a pet of the older list (DRClickPet)
	static void ShowPetItem(GameObject root)
	{
		DRShowPetList item = root.AddComponent<DRShowPetList>();
		root.AddComponent<UIDragCamera>();
		GameObject buttons = Node(root, "Btn");
		item.Btn_BuyItNow = Button(buttons, "Btn_BuyItNow", root, "Buy");
		item.Btn_Use = Button(buttons, "Btn_Use", root, "ClickUsePet");
		item.Btn_Upgrade = Button(buttons, "Btn_Upgrade", root, "ClickUpgrade");
	}

	// an entry of the pet book: touching it shows that pet
	static void PetBookItem(GameObject root)
	{
		root.AddComponent<UIDragPanelContents>();
		root.AddComponent<DRShowPetBookList>();
		root.AddComponent<BoxCollider>();
		root.AddComponent<UIButtonMessage>().functionName = "ClickPetBookList";
		Node(root, "Btn_Pet_Book_Select");
		Node(root, "Btn_Pet_Book_lock");
		Node(root, "Btn_Pet_Book_Pet", typeof(UISprite));
		Node(root, "Btn_Pet_Book_Base", typeof(UISprite));
	}

	// a relic of the relic list: its selection frame is found by name; a press selects it (the panel presses the first on opening)
	static void RelicItem(GameObject root)
	{
		root.AddComponent<DRShowRelicList>();
		Node(root, "Btn_Relic_Select", typeof(UISprite));
		Node(root, "Btn_Relic_01", typeof(UISprite));
		RelicPress(root);
	}

	static void RelicPress(GameObject relic)
	{
		relic.AddComponent<BoxCollider>();
		UIButtonMessage press = relic.AddComponent<UIButtonMessage>();
		press.functionName = "SetRelic";
		press.trigger = UIButtonMessage.Trigger.OnPress;
	}

	// the relic building: the three equip slots, the identify and upgrade buttons, the identify result panel
	static void Relic(DRMainUIStateMgr state)
	{
		DRClickRelic relic = state.BLD_Relic.GetComponent<DRClickRelic>();
		relic.RelicDefaultChild = (GameObject)Resources.Load("Main_Secne/RelicDefaultChild");
		relic.Relic_Panel = Node(state.BLD_Relic, "Relic_Root/Relic_Panel", typeof(Animation));
		Node(relic.Relic_Panel, "Relic_Choice_Root/Relic_Select/Relic_01_lock_Sprite");
		Node(relic.Relic_Panel, "Relic_Choice_Root/Relic_Select/Relic_BG_04_over_Sprite");
		GameObject tryAgain = Node(state.BLD_Relic, "Relic_Root/Relic_identify_success/Relic_identify_success_BG/Btn_try", typeof(BoxCollider));
		tryAgain.transform.parent.parent.gameObject.SetActive(false);
		relic.RelicListParent = Node(relic.Relic_Panel, "RelicListParent");
		GameObject[] slots = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			slots[i] = Node(relic.Relic_Panel, "RelicEquipSlot" + (i + 1), typeof(DRShowRelicList));
			RelicPress(slots[i]);
			Node(slots[i], "Btn_Relic_Select");
			Node(slots[i], "Btn_Relic_Empty");
			Node(slots[i], "Btn_Relic_Eqip/Btn_Relic_01", typeof(UISprite)).transform.parent.gameObject.SetActive(false);
			Node(slots[i], "Btn_Relic_Lock").SetActive(false);
		}
		relic.RelicEquipSlot1 = slots[0];
		relic.RelicEquipSlot2 = slots[1];
		relic.RelicEquipSlot3 = slots[2];
		relic.RelicGatchaBtn = Node(relic.Relic_Panel, "RelicGatchaBtn", typeof(BoxCollider));
		relic.RelicAdvGatchaBtn = Node(relic.Relic_Panel, "RelicAdvGatchaBtn", typeof(BoxCollider));
		relic.RelicUpgradeBtn = Node(relic.Relic_Panel, "RelicUpgradeBtn", typeof(BoxCollider), typeof(UIButton));
		relic.RelicAdvUpgradeBtn = Node(relic.Relic_Panel, "RelicAdvUpgradeBtn", typeof(BoxCollider), typeof(UIButton));
		relic.Btn_Equip = Node(relic.Relic_Panel, "Btn_Equip", typeof(BoxCollider));
		relic.Upgrade_Start_FX = Node(relic.Relic_Panel, "Upgrade_Start_FX", typeof(Animation));
		// hidden until used: the upgrade side, its effects, the slot unlock notes and the tooltips
		foreach (string hidden in new[] { "Relic_UpgradeObject", "Upgrade_Success_FX", "Upgrade_Fail_FX", "Upgrade_End_Object", "Popup_Msg_Panel", "Note_Buynow", "Note_Open_label", "Note_Done", "ToolTip1", "ToolTip2", "ToolTip3" })
		{
			GameObject part = Node(relic.Relic_Panel, hidden);
			part.SetActive(false);
			typeof(DRClickRelic).GetField(hidden).SetValue(relic, part);
		}

		// the identify answer darkens the popup and offers its cancel button
		state.Main_UI_Popup_Panel = Node(state.gameObject, "Main_UI_Popup_Panel");
		Node(state.Main_UI_Popup_Panel, "Relic_identify_BG_Black").SetActive(false);
		state.Btn_Select = Node(state.gameObject, "Btn_Select");
		Node(state.Btn_Select, "Btn_Cancel_Sprite").SetActive(false);
	}

	// a camera whose collider the lobby switches off while a panel moves
	static Camera ColliderCamera(string name)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<BoxCollider>();
		return go.AddComponent<Camera>();
	}

	// the object at path ("a/b/c") under parent, made where the scene has none yet, with the components the code takes from it
	// a panel that slides in and out with its target's animation
	static T Panel<T>(GameObject parent, string name) where T : BasePanelControl
	{
		T panel = Node(parent, name, typeof(T)).GetComponent<T>();
		panel.TargetObject = Node(panel.gameObject, "TargetObject", typeof(Animation));
		return panel;
	}

	static GameObject Node(GameObject parent, string path, params Type[] components)
	{
		Transform node = parent.transform;
		foreach (string name in path.Split('/'))
		{
			Transform child = node.FindChild(name);
			if (child == null)
			{
				child = new GameObject(name).transform;
				child.parent = node;
			}
			node = child;
		}
		foreach (Type type in components)
			if (node.gameObject.GetComponent(type) == null)
				node.gameObject.AddComponent(type);
		return node.gameObject;
	}

	// ranking and friends, mail, gift lottery, events and coupon, quests, attendance, notices, settings, spot offers
	static void Lobby2(DRMainUIStateMgr state)
	{
		DRClickRanking ranking = state.BLD_Ranking;
		ranking.MyScroeBoard = Node(ranking.gameObject, "MyScroeBoard", typeof(DRShowMainRankList));
		ranking.Rank_Child = Node(ranking.gameObject, "Rank_Child", typeof(DRShowMainRankList), typeof(UIDragPanelContents));
		ranking.invitePanel = new DRClickRanking.InvitePanel();
		ranking.invitePanel.THIS = Node(ranking.gameObject, "Invite_Panel", typeof(Animation));
		// its darkened background shows while it is open; its four digits show the member's invite count
		ranking.invitePanel.Black_BG = Node(ranking.gameObject, "Invite_Black_BG");
		ranking.invitePanel.Black_BG.SetActive(false);
		foreach (string digit in new[] { "Num1", "Num2", "Num3", "Num4" })
			typeof(DRClickRanking.InvitePanel).GetField(digit).SetValue(ranking.invitePanel, Node(ranking.invitePanel.THIS, digit, typeof(UISprite)).GetComponent<UISprite>());
		// a user's detail panel slides out whenever another panel (the bank, the invite) opens
		ranking.showUserInfo = new DRClickRanking.Show_User_Info();
		ranking.showUserInfo.THIS = Node(ranking.gameObject, "Show_User_Info", typeof(Animation));
		ranking.showUserInfo.THIS.SetActive(false);
		// its labels, sprites, photo, model positions and button, each a child of the panel, as the detail's answer writes them
		foreach (System.Reflection.FieldInfo field in typeof(DRClickRanking.Show_User_Info).GetFields())
			if (field.GetValue(ranking.showUserInfo) == null)
				field.SetValue(ranking.showUserInfo, field.FieldType == typeof(GameObject) ? Node(ranking.showUserInfo.THIS, field.Name) : (object)Node(ranking.showUserInfo.THIS, field.Name, field.FieldType).GetComponent(field.FieldType));
		// the member's own line: its refuse toggle takes touches again once refused
		ranking.MyScroeBoard.GetComponent<DRShowMainRankList>().Potal_Friend_Sprite_off = Node(ranking.MyScroeBoard, "Potal_Friend_Sprite_off", typeof(BoxCollider));

		// the recommended-user popup, opened by its lobby button
		RecommandUserControll recommand = new GameObject("RecommandUser").AddComponent<RecommandUserControll>();
		recommand.animation = recommand.gameObject.AddComponent<Animation>();

		DRClickMail mail = state.BLD_Mail;
		mail.obj_Btn_Message = Node(mail.gameObject, "obj_Btn_Message", typeof(Animation));
		mail.obj_MailBox = Node(mail.gameObject, "obj_MailBox", typeof(Animation));
		mail.obj_User_Panel = Node(mail.gameObject, "obj_User_Panel", typeof(UIPanel), typeof(UIDraggablePanel)).GetComponent<UIDraggablePanel>();
		mail.obj_Mail_Child = Node(mail.gameObject, "obj_Mail_Child", typeof(DRShowMailList), typeof(UIDragPanelContents));

		// the five gift boxes are the Gift_Select panel's children, found there by name
		DRClickGiftLottery gift = state.BLD_Gift;
		gift.Btn_GiftIcon = Node(gift.gameObject, "Btn_GiftIcon", typeof(Animation));
		gift.Gift_Point = Node(gift.gameObject, "Gift_Point", typeof(Animation));
		gift.Gift_Select = Node(gift.gameObject, "Gift_Select", typeof(Animation));
		gift.Gift_done = Node(gift.gameObject, "Gift_done", typeof(Animation));
		GameObject[] boxes = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			boxes[i] = Node(gift.Gift_Select, "Btn_Gift_" + (i + 1), typeof(BoxCollider), typeof(DRGiftSpriteControll));
			foreach (string part in new[] { "BaseSprite", "Left_Sprite" })
				Node(boxes[i], part);
			foreach (string sprite in new[] { "GiftSprite", "GiftSprite_item", "GiftSprite_pet" })
				Node(boxes[i], "Gift/" + sprite, typeof(UISprite), typeof(Animation));
			Node(boxes[i], "Label", typeof(UILabel));
			Node(boxes[i], "GiftBoxSprite", typeof(UISprite), typeof(Animation));
		}
		gift.Btn_Gift_1 = boxes[0];
		gift.Btn_Gift_2 = boxes[1];
		gift.Btn_Gift_3 = boxes[2];
		gift.Btn_Gift_4 = boxes[3];
		gift.Btn_Gift_5 = boxes[4];

		new GameObject("DRClickCoupon").AddComponent<DRClickCoupon>();
		Services(state);
	}

	// a quest line: touching it sends its reward request to the quest window (the target set when the list is made)
	static void QuestItem(GameObject root)
	{
		QuestListItem item = root.AddComponent<QuestListItem>();
		item.BtnMessage = root.AddComponent<UIButtonMessage>();
		item.BtnCollider = root.AddComponent<BoxCollider>();
	}

	// a friend's line of the tag-play panel, copied for each friend: its photo is downloaded onto its texture
	static void FriendPartyItem(GameObject root)
	{
		DRTagPlayItemInfo item = root.AddComponent<DRTagPlayItemInfo>();
		item.UserTexture = Node(root, "UserTexture", typeof(UITexture), typeof(DownloadTexture)).GetComponent<UITexture>();
		item.UserDownLoadTexture = item.UserTexture.GetComponent<DownloadTexture>();
	}

	// the notices, the attendance board, the quest window and the spot offer window of the lobby
	static void Services(DRMainUIStateMgr state)
	{
		// the notice images (Resources "First_buy_popup_N") are art the tree does not hold
		for (int i = 1; i <= 5; i++)
			Host.RegisterPrefab("First_buy_popup_" + i, null);
		state.NoticeSystem = new GameObject("NoticeSystem").AddComponent<NoticeControll>();
		state.NoticeSystem.NoticeObject = Node(state.NoticeSystem.gameObject, "NoticeObject");
		state.NoticeSystem.NoticeObject.SetActive(false);
		state.NoticeSystem.countScriptObj = Node(state.NoticeSystem.gameObject, "Notice_Count", typeof(NoticeCountControll)).GetComponent<NoticeCountControll>();

		// the 28 days of the attendance board
		state.AttendanceRewardSystem = new GameObject("AttendanceRewardSystem").AddComponent<DRAttendanceRewardSystem>();
		AttendanceRewardControll attendance = Node(state.AttendanceRewardSystem.gameObject, "AttendanceReward", typeof(AttendanceRewardControll), typeof(Animation)).GetComponent<AttendanceRewardControll>();
		attendance.animation = attendance.GetComponent<Animation>();
		attendance.ListItem = new System.Collections.Generic.List<AttendanceRewardListItem>();
		for (int i = 1; i <= 28; i++)
			attendance.ListItem.Add(Node(attendance.gameObject, "Day_" + i, typeof(AttendanceRewardListItem)).GetComponent<AttendanceRewardListItem>());
		state.AttendanceRewardSystem.AttendanceRewardControllStript = attendance;
		attendance.gameObject.SetActive(false);

		// the quest window: each quest line is a copy of the Quest_Child template
		state.QuestSystem = new GameObject("QuestSystem").AddComponent<QuestControll>();
		state.QuestSystem.animation = state.QuestSystem.gameObject.AddComponent<Animation>();
		Host.RegisterPrefab("Main_Secne/Quest_Child", QuestItem);
		state.QuestSystem.Quest_ChildObj = (GameObject)Resources.Load("Main_Secne/Quest_Child");
		state.QuestSystem.QuestgRewardScript = Node(state.QuestSystem.gameObject, "QuestReward", typeof(QuestRewardControl), typeof(Animation)).GetComponent<QuestRewardControl>();
		// the loading circle a quest reward shows until it is granted, its close button found by name
		DRClickOpenMission mission = (DRClickOpenMission)UnityEngine.Object.FindObjectOfType(typeof(DRClickOpenMission));
		mission.Loading_Circle_Panel = Node(mission.gameObject, "Loading_Circle_Panel");
		Node(mission.Loading_Circle_Panel, "Btn_Close");
		mission.Loading_Circle_Panel.SetActive(false);
		// the start buttons a started game locks, and the tag-play friend panel with its friends' lines or its invite background, hidden until opened
		mission.GameStartButton = Node(mission.gameObject, "GameStartButton", typeof(BoxCollider));
		mission.TagPlayGameStartButton = Node(mission.gameObject, "TagPlayGameStartButton", typeof(BoxCollider));
		mission.Friend_Party_Panel = Node(mission.gameObject, "Friend_Party_Panel");
		mission.Friend_Party_Panel.SetActive(false);
		mission.Friend_Invite_Bg = Node(mission.gameObject, "Friend_Invite_Bg");
		mission.Friend_Invite_Bg.SetActive(false);
		mission.Friend_Party_Root = Node(mission.Friend_Party_Panel, "Friend_Party_Root", typeof(UIDraggablePanel)).GetComponent<UIDraggablePanel>();
		Host.RegisterPrefab("Main_Secne/Friend_Party_Child", FriendPartyItem);
		mission.Friend_Party_Child = (GameObject)Resources.Load("Main_Secne/Friend_Party_Child");

		// the event roulette's six prizes; its steps after the first show when reached
		state.BLD_Event.EventItemArray = new DREventItemInfo[6];
		state.BLD_Event.Step2 = Node(state.BLD_Event.gameObject, "Step2");
		state.BLD_Event.Step3 = Node(state.BLD_Event.gameObject, "Step3");
		state.BLD_Event.Step2.SetActive(false);
		state.BLD_Event.Step3.SetActive(false);
		// the roulette's buttons, whose touches it switches off and on between its steps
		foreach (string button in new[] { "RouletteStartButton", "CancelButton", "BackButton", "RetryButton" })
			typeof(DRClickEventOpen).GetField(button).SetValue(state.BLD_Event, Node(state.BLD_Event.gameObject, button, typeof(BoxCollider)));

		// the spot offer window, shown by DRPurchaseSpotWindow.Open
		state.SpotWindow = new GameObject("SpotWindow").AddComponent<DRPurchaseSpotWindow>();
		state.SpotWindow.SpotWindoControll = Node(state.SpotWindow.gameObject, "SpotWindoControll", typeof(DRSpotWindoControll)).GetComponent<DRSpotWindoControll>();
		state.SpotWindow.gameObject.SetActive(false);
	}
}
