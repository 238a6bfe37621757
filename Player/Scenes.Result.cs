using Rotorz.Tile;
using UnityEngine;

// Result (the end of a game) and tutorial (the first game, with Lighty's steps)
public static partial class Scenes
{
	static partial void RegisterResult()
	{
		Host.RegisterLevel("Result", ResultScene);
		Host.RegisterLevel("tutorial", TutorialScene);

		// the models the result shows beside the score (DR3DUIViewer.ViewResult*Model: cha/Prefabs/UIOnly/UI_<model>)
		foreach (string model in new[] { "cha_anna", "cha_cleo", "cha_feng", "cha_guo", "cha_max", "cha_xili" })
			Host.RegisterPrefab("cha/Prefabs/UIOnly/UI_" + model, UICharacter);
		foreach (string model in new[] { "pet_bat", "pet_dragon", "pet_lighty", "pet_mole", "pet_owl" })
			Host.RegisterPrefab("cha/Prefabs/UIOnly/UI_" + model, UIPet);
	}

	// the character model of the menus: its face and the animations the result plays (Levelup, caugh)
	static void UICharacter(GameObject root)
	{
		root.AddComponent<Animation>();
		Face(root);
	}

	// the pet model of the menus: the model under child 0 with its face and animation system
	static void UIPet(GameObject root)
	{
		GameObject model = new GameObject("Model");
		model.transform.parent = root.transform;
		model.AddComponent<Animation>();
		Face(model);
		model.AddComponent<DRPetAnimationSystem>();
		model.AddComponent<DRAnimationEvent>();
	}

	// an object the scene holds hidden until the code shows it
	static GameObject Hidden(GameObject parent, string path)
	{
		GameObject go = Node(parent, path);
		go.SetActive(false);
		return go;
	}

	// Result: DRResultUIInfo counts the game up and offers the ways back; DRGameMgr plays the BGM
	static void ResultScene()
	{
		GameObject mgr = new GameObject("DRGameMgr");
		DRGameMgr game = mgr.AddComponent<DRGameMgr>();
		game.mainPlaySceneName = "test_play";
		game.BGMSound = Node(mgr, "BGMSound");
		game.BGMSound.AddComponent<AudioSource>();
		game.cuttonCallObj = Node(mgr, "cuttonCallObj");
		game.cuttonCallObj.AddComponent<Animation>();

		GameObject root = new GameObject("DRResultUIInfo");
		DRResultUIInfo result = root.AddComponent<DRResultUIInfo>();
		result.Score_Sprite = Node(root, "Score_Sprite");
		foreach (string digit in new[] { "Sprite1", "Sprite2", "Sprite01", "Sprite02", "Sprite03", "Sprite04", "Sprite05", "Sprite06", "Sprite07", "Sprite08" })
			Hidden(result.Score_Sprite, digit).AddComponent<UISprite>();
		result.ResultGold = Node(root, "ResultGold");
		result.ResultEXP = Node(root, "ResultEXP");
		for (int i = 1; i <= 5; i++)
		{
			Hidden(result.ResultGold, "Jun_Result_Gold_0" + i);
			Hidden(result.ResultEXP, "Jun_Result_Exp_0" + i);
		}
		Hidden(result.ResultGold, "Result_Plus");
		Hidden(result.ResultEXP, "Result_Plus");
		// the model spots hold their stand (child 0); the model comes in as child 1
		result.characterPos = Node(root, "characterPos");
		Node(result.characterPos, "Stand");
		result.petPos = Node(root, "petPos");
		Node(result.petPos, "Stand");

		result.Noti_Popup_Panel = Hidden(root, "Noti_Popup_Panel");
		result.Noti_Popup_Panel.AddComponent<DRPopupInfo>();
		result.Rankup_Panel = Hidden(root, "Rankup_Panel");
		result.Rankup_Panel.AddComponent<DRRankUpInfo>();
		result.Boast_Panel = Hidden(root, "Boast_Panel");
		result.Boast_Panel.AddComponent<DRFriendBoastInfo>();
		result.Levelup_Panel = Hidden(root, "Levelup_Panel");
		result.Return_Title_Popup = Hidden(root, "Return_Title_Popup");
		result.First_buy = Hidden(root, "First_buy");
		result.New_Record_Sprite = Hidden(root, "New_Record_Sprite").AddComponent<UISprite>();
		result.New_Record_Effect = Hidden(root, "New_Record_Effect");
		result.New_Record_Effect2 = Hidden(root, "New_Record_Effect2");
		result.Btn_back = Hidden(root, "Btn_back");
		result.Btn_Game = Hidden(root, "Btn_Game");
		result.Btn_Cha = Hidden(root, "Btn_Cha");
		result.Btn_Pet = Hidden(root, "Btn_Pet");
		result.Btn_Item = Hidden(root, "Btn_Item");
	}

	// tutorial: the play managers of test_play (no map comes additively here), the tutorial's own map with the zones
	// that move Lighty's script on, and DRTutorialMgr with its steps
	static void TutorialScene()
	{
		PlayScene("test_play");
		TutorialMap();

		DRTutorialMgr tutorial = new GameObject("DRTutorialMgr").AddComponent<DRTutorialMgr>();
		Transform inputs = GameObject.Find("Play_UI").transform.FindChild("Camera");
		tutorial.InputLeft = inputs.FindChild("InputLeft").gameObject;
		tutorial.InputRight = inputs.FindChild("InputRight").gameObject;
		tutorial.InputItem = Node(tutorial.gameObject, "InputItem");
		tutorial.InputItem.AddComponent<BoxCollider>();
		tutorial.InputCollider = Node(tutorial.gameObject, "InputCollider");
		tutorial.InputCollider.AddComponent<BoxCollider>();
		tutorial.MainItemSlot_icon = Node(tutorial.gameObject, "MainItemSlot_icon");
		tutorial.MainItemSlot_icon.AddComponent<BoxCollider>();
		tutorial.Tutorial_Lighty = Hidden(tutorial.gameObject, "Tutorial_Lighty");
		tutorial.Tutorial_Lighty.AddComponent<Animation>();
		tutorial.Tutorial_Notice = Hidden(tutorial.gameObject, "Tutorial_Notice");
		tutorial.Tutorial_Notice.AddComponent<Animation>();
		tutorial.Tutorial_Talkbubble = Hidden(tutorial.gameObject, "Tutorial_Talkbubble");
		tutorial.Tutorial_Talkbubble.AddComponent<Animation>();
		tutorial.TalkBubble_left = Hidden(tutorial.Tutorial_Talkbubble, "TalkBubble_left");
		tutorial.TalkBubble_left.AddComponent<UISprite>();
		tutorial.TalkBubble_right = Hidden(tutorial.Tutorial_Talkbubble, "TalkBubble_right");
		tutorial.TalkBubble_right.AddComponent<UISprite>();
		tutorial.Text_Label_Big = Hidden(tutorial.Tutorial_Talkbubble, "Text_Label_Big");
		tutorial.Text_Label_Big.AddComponent<UILabel>();
		tutorial.Text_Label_default = Hidden(tutorial.Tutorial_Talkbubble, "Text_Label_default");
		tutorial.Text_Label_default.AddComponent<UILabel>();
		tutorial.Text_Label_start = Hidden(tutorial.Tutorial_Talkbubble, "Text_Label_start");
		tutorial.Text_Label_start.AddComponent<UILabel>();
		tutorial.Btn_YorN = Hidden(tutorial.Tutorial_Talkbubble, "Btn_YorN");
		tutorial.Tutorial_Lighty_Eye = Node(tutorial.Tutorial_Lighty, "Tutorial_Lighty_Eye");
		tutorial.obj_Pause = Hidden(tutorial.gameObject, "obj_Pause");
		tutorial.TutorialClickScreen = Hidden(tutorial.gameObject, "TutorialClickScreen");

		// Lighty's script, one entry a bubble; the greeting and the last bubble wait for a touch of the screen, every
		// bubble between lets the game go on by itself; the touch past the last one takes the tutorial on to the lobby
		int[] script = { 1, 2, 2, 3, 3, 2, 2, 3, 3, 4, 5, 6, 2, 2, 2, 7, 7, 4, 2, 2, 5, 8, 9 };
		tutorial.tutorialStep = new DRTutorialMgr.TutorialStep[script.Length];
		for (int i = 0; i < script.Length; i++)
			tutorial.tutorialStep[i] = new DRTutorialMgr.TutorialStep
			{
				CurScriptStep = i,
				NextScriptSte = i + 1,
				ScriptTableID = script[i],
				lightyPosition = DRTutorialMgr.LightyPos.Left,
				labelSize = DRTutorialMgr.LabelSize.default_label,
				labelAnimation = i == 0 ? DRTutorialMgr.LableAnimation.appear : DRTutorialMgr.LableAnimation.None,
				NextStep = i > 0 && i < script.Length - 1,
				TutorialObjectiveID = 11,
				ObjectiveAnimation = i == 0 ? DRTutorialMgr.LableAnimation.appear : DRTutorialMgr.LableAnimation.None,
			};
	}

	// the tutorial's shaft: one map of 250 x 13, open above the start, soft soil below; the zones tutorial_step_0..14
	// down the way the script leads (down, left, down, right, ...), each a trigger the player passes once
	static void TutorialMap()
	{
		GameObject root = new GameObject("level_tutorial");
		TileSystem tiles = root.AddComponent<TileSystem>();
		tiles.rows = MapRows;
		tiles.columns = MapColumns;
		for (int r = 0; r < MapRows; r++)
			for (int c = 0; c < MapColumns; c++)
			{
				TileData tile = Tile(tiles, r, c, 0f);
				if (r < 10)
					tile.gameObject.SetActive(false);
				else
					Stone(tile.gameObject, 1);
			}
		root.AddComponent<DRLevelInfo>();

		// { row, column }: a column of -1 is the whole row (reached digging down; the player stops a row above it),
		// else one cell of the row the player stopped in, reached steering left or right
		int[,] zones = { { 9, 6 }, { 12, -1 }, { 11, 2 }, { 15, -1 }, { 14, 9 }, { 18, -1 }, { 21, -1 }, { 24, -1 },
			{ 27, -1 }, { 26, 4 }, { 30, -1 }, { 33, -1 }, { 36, -1 }, { 35, 9 }, { 39, -1 } };
		for (int i = 0; i < zones.GetLength(0); i++)
		{
			GameObject zone = new GameObject("tutorial_step_" + i);
			zone.transform.parent = root.transform;
			zone.transform.localPosition = new Vector3(zones[i, 1] < 0 ? MapColumns * 0.5f : zones[i, 1] + 0.5f, 0f, -zones[i, 0] - 0.5f);
			zone.tag = "TutorialZone";
			BoxCollider box = zone.AddComponent<BoxCollider>();
			box.isTrigger = true;
			if (zones[i, 1] < 0)
				box.size = new Vector3(MapColumns, 1f, 1f);
		}
	}
}
