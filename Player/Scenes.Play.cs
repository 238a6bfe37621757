using System.Collections.Generic;
using PathologicalGames;
using Rotorz.Tile;
using UnityEngine;

// the loading scenes, test_play, the level maps, and the prefabs the play scene loads by path
// (the character and pet models, the enemy the traps send)
public static partial class Scenes
{
	// map sizes the code reads them in (DRPlayer: rows / 250, 13 columns; fever: rows / 350, 21 columns, at x + 200)
	const int MapRows = 250, MapColumns = 13, FeverRows = 350, FeverColumns = 21;
	// how many rows of a fever map are painted: the fever runs for seconds, never down a whole map
	const int FeverPaintedRows = 60;
	// the random box mineral (Mineral 31: item 120042, random box 1), once down the start column
	const int RandomBox = 31;
	// the stone under a mineral (StoneArea 41, type fever)
	const int MineralStone = 41;

	static partial void RegisterPlay()
	{
		Host.RegisterLevel("loading_to_gameplay", () => new GameObject("DRLoadingScene").AddComponent<DRLoadingScene>().NextLevel = "test_play");
		Host.RegisterLevel("loading_to_mainmenu", () => new GameObject("DRLoadingScene").AddComponent<DRLoadingScene>().NextLevel = "Main_Secne");
		Host.RegisterLevel("test_play", () => PlayScene("test_play"));

		// level_{shuffle}_{map}: one shuffle (ClientCommon 100 levelshufflecount 1), levelcount maps, then lastlevelname
		for (int map = 0; map < 3; map++)
		{
			int index = map;
			Host.RegisterLevel("level_0_" + map, () => Level("level_0_" + index, index, false));
		}
		Host.RegisterLevel("level_last", () => Level("level_last", 3, true));

		foreach (string model in new[] { "cha_anna", "cha_cleo", "cha_feng", "cha_guo", "cha_max", "cha_xili" })
		{
			Host.RegisterPrefab("cha/Prefabs/" + model, Character);
			// no transformation or function model ships for these characters: the code checks for null
			Host.RegisterPrefab("cha/Prefabs/" + model + "_trans", null);
			Host.RegisterPrefab("cha/Prefabs/" + model + "_change", null);
		}
		foreach (string model in new[] { "pet_bat", "pet_dragon", "pet_lighty", "pet_mole", "pet_owl" })
			Host.RegisterPrefab("cha/Prefabs/" + model, Pet);
		Host.RegisterPrefab("Enemy/Mole", Enemy);
	}

	// the player: tag Player, DRPlayer with its bones, the animation clips it plays, a trigger collider
	static void Character(GameObject root)
	{
		root.tag = "Player";
		// above the start column: the opening walks it down to row 9, column 6
		root.transform.position = new Vector3(6.5f, 0f, -0.5f);
		root.AddComponent<Animation>();
		Face(root);
		root.AddComponent<DRAnimationEvent>();
		root.AddComponent<DRPlayer>();
		root.AddComponent<BoxCollider>().isTrigger = true;
		new GameObject("Mesh").transform.parent = root.transform;
	}

	// the face the model shows: a textured plane
	static void Face(GameObject root)
	{
		DRPlayerFace face = root.AddComponent<DRPlayerFace>();
		face.faceObj = Node(root, "faceObj");
		Textured(face.faceObj);
	}

	// the pet: tag Pet, DRPet, its animation system; the model under child 0
	static void Pet(GameObject root)
	{
		root.tag = "Pet";
		root.transform.position = new Vector3(6.5f, 0f, -0.5f);
		root.AddComponent<Animation>();
		Face(root);
		root.AddComponent<DRPetAnimationSystem>();
		root.AddComponent<DRPet>();
		GameObject model = new GameObject("Model");
		model.transform.parent = root.transform;
		new GameObject("Mesh").transform.parent = model.transform;
	}

	// an enemy the traps send across the player's row: DREnemy with a trigger collider tagged TRAP and its sound
	static void Enemy(GameObject root)
	{
		root.tag = "TRAP";
		root.AddComponent<AudioSource>();
		root.AddComponent<Animation>();
		root.AddComponent<DREnemy>();
		root.AddComponent<BoxCollider>().isTrigger = true;
	}

	// a child the code plays an animation on
	static GameObject Animated(GameObject parent, string path)
	{
		GameObject child = Node(parent, path);
		child.AddComponent<Animation>();
		return child;
	}

	// a renderer with its material, as a model or plane carries it
	static void Textured(GameObject node)
	{
		node.AddComponent<Renderer>().material = new Material(Shader.Find("Unlit/Texture"));
	}

	static T Add<T>(GameObject parent, string path) where T : Component
	{
		return Node(parent, path).AddComponent<T>();
	}

	// test_play: the managers of a game, the play UI, the camera and the steering input; the map comes additively
	public static void PlayScene(string mainPlaySceneName)
	{
		GameObject mgr = new GameObject("DRGameMgr");
		DRGameMgr game = mgr.AddComponent<DRGameMgr>();
		game.mainPlaySceneName = mainPlaySceneName;
		game.BGMSound = Node(mgr, "BGMSound");
		game.BGMSound.AddComponent<AudioSource>();
		game.cuttonCallObj = Node(mgr, "cuttonCallObj");
		game.cuttonCallObj.AddComponent<Animation>();
		game.stoneHPBarObj = Add<UISprite>(mgr, "stoneHPBarObj");
		game.stoneHPBarObj.gameObject.AddComponent<Animation>();
		game.stoneHPBar2Obj = Add<UISprite>(mgr, "stoneHPBar2Obj");
		game.stoneHPBar2Obj.gameObject.AddComponent<Animation>();
		game.O2HPDecreaseSprite = Add<UISprite>(mgr, "O2HPDecreaseSprite");
		game.O2HPDecreaseSprite.gameObject.AddComponent<Animation>();
		game.RevivalBtnObj = Node(mgr, "RevivalBtnObj");
		game.RevivalBtnObj.AddComponent<BoxCollider>();
		game.RevivialitemBuyUI = Add<DRRevivalItemBuyUI>(mgr, "RevivialitemBuyUI");
		game.RevivalUIObj = game.RevivialitemBuyUI.gameObject;
		game.RevivalUIObj.SetActive(false);

		// the oxygen points down the shaft: a refill every 40 m
		game.OxygenPointObjs = Node(mgr, "OxygenPointObjs");
		for (int meter = 40; meter < 750; meter += 40)
		{
			GameObject point = Node(game.OxygenPointObjs, "Oxygenpoint_" + meter);
			point.tag = "Oxygenpoint";
			point.transform.position = new Vector3(6.5f, 0f, -meter - 0.5f);
			DROxygenPoint oxygen = point.AddComponent<DROxygenPoint>();
			oxygen.Meter = meter;
			oxygen.refillOxygen = 30;
			point.AddComponent<BoxCollider>().isTrigger = true;
		}

		GameObject ui = new GameObject("Play_UI");
		Add<UISprite>(ui, "Camera/Gauge/Nitro_Gauge/Nitro_Gauge_Sprite");
		Add<UISprite>(ui, "Camera/Warning/NPC_FX_Line_Sprite");
		Add<UISprite>(ui, "Camera/Warning/NPC_exclamation_mark_BG_Sprite");
		Add<UISprite>(ui, "Camera/Warning/NPC_exclamation_mark_Sprite");

		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<DRCamera>();

		foreach (string side in new[] { "InputLeft", "InputRight" })
		{
			GameObject input = Node(ui, "Camera/" + side);
			input.AddComponent<BoxCollider>();
			input.AddComponent<DRControllerInput>().moveDir = side == "InputLeft" ? DRPlayer.DRMoveDir.DRMOVE_LEFT : DRPlayer.DRMoveDir.DRMOVE_RIGHT;
		}

		DRControllerMgr controller = new GameObject("DRControllerMgr").AddComponent<DRControllerMgr>();
		controller.ControllerLeftObj = Node(controller.gameObject, "ControllerLeftObj");
		Node(controller.ControllerLeftObj, "Controller_Left_Sprite/BTN_FX");
		controller.ControllerRightObj = Node(controller.gameObject, "ControllerRightObj");
		Node(controller.ControllerRightObj, "Controller_Right_Sprite/BTN_FX");

		DRClickPause pause = new GameObject("DRClickPause").AddComponent<DRClickPause>();
		pause.ShowCountObj = Node(pause.gameObject, "ShowCountObj");
		foreach (string count in new[] { "1", "2", "3", "go" })
			Node(pause.ShowCountObj, count).AddComponent<Animation>();
		pause.UIPauseCollider = Node(pause.gameObject, "UIPauseCollider").AddComponent<BoxCollider>();
		pause.item1_Sprite = Node(pause.gameObject, "item1_Sprite").AddComponent<BoxCollider>();

		DRMineralMgr minerals = new GameObject("DRMineralMgr").AddComponent<DRMineralMgr>();
		minerals.comboAnim = Node(minerals.gameObject, "comboAnim");
		minerals.comboAnim.AddComponent<Animation>();

		// fever: one fever map with its mineral map, 350 x 21 at x + 200
		DRFeverMgr fever = new GameObject("DRFeverMgr").AddComponent<DRFeverMgr>();
		fever.feverMaps = new GameObject[] { FeverMap("FeverMap_0", false, 0) };
		fever.feverMineralMaps = new GameObject[] { FeverMap("FeverMineralMap_0", true, 0) };

		new GameObject("DREnemyMgr").AddComponent<DREnemyMgr>();
		SpawnPool enemies = new GameObject("Enemy_Pool").AddComponent<SpawnPool>();
		Transform mole = ((GameObject)Resources.Load("Enemy/Mole")).transform;
		enemies.prefabs[mole.name] = mole;
		new GameObject("Effect_Pool").AddComponent<SpawnPool>();

		DREffectMgr effects = new GameObject("DREffectMgr").AddComponent<DREffectMgr>();
		effects.gettingMineral = new Transform[4];
		effects.Damage_O2_Fx = Node(effects.gameObject, "UI/Fx/Damage_O2_Fx");
		Node(effects.gameObject, "UI/Fx/Damage_HP_FX/HP_FinishTime_Circle");
		Node(effects.gameObject, "UI/Fx/Get_HP_FX");
		Node(effects.gameObject, "UI/Fx/Get_O2_FX");
		Add<UISprite>(effects.gameObject, "UI/HP_Oxygen/HPbar/HPbar_Sprite");
		Add<UISprite>(effects.gameObject, "UI/HP_Oxygen/OXbar/OXbar_Sprite");
		effects.StartFeverEffect = Node(effects.gameObject, "StartFeverEffect");
		effects.StartFeverEffect.AddComponent<ParticleSystem>();
		effects.nitroEffect1 = Node(effects.gameObject, "nitroEffect1");
		effects.nitroEffect1.AddComponent<ParticleSystem>();
		effects.nitroEffect2 = Node(effects.gameObject, "nitroEffect2");
		effects.nitroEffect2.AddComponent<ParticleSystem>();
		effects.PetFuncCutScene = Animated(effects.gameObject, "PetFuncCutScene");
		Textured(effects.PetFuncCutScene);

		DRSoundMgr sound = new GameObject("DRSoundMgr").AddComponent<DRSoundMgr>();
		sound.MineralGettingSound = new AudioSource[4];

		DRItemMgr items = new GameObject("DRItemMgr").AddComponent<DRItemMgr>();
		items.ItemSlot = new UISprite[7];
		items.mainItemSlot = Add<UISprite>(items.gameObject, "ItemSlot/mainItemSlot");
		items.mainItemSlot.gameObject.AddComponent<UISpriteAnimation>();
		Node(items.gameObject, "ItemSlot/Jun_ItemFX_main");
		items.subItemSlot = Add<UISprite>(items.gameObject, "SubSlot/subItemSlot");
		items.subItemSlot.gameObject.AddComponent<UISpriteAnimation>();
		Node(items.gameObject, "SubSlot/Jun_ItemFX_Sub");
		items.ItemExecuteEffect = Node(items.gameObject, "ItemExecuteEffect");
		items.ItemExecuteEffect.AddComponent<ParticleSystem>();

		DRAvatarBreakMgr avatars = new GameObject("DRAvatarBreakMgr").AddComponent<DRAvatarBreakMgr>();
		avatars.avatarTileObject = Node(avatars.gameObject, "avatarTileObject");
		avatars.avatarTileObject.SetActive(false);
		Stone(avatars.avatarTileObject, 51);

		new GameObject("DRPetFuncMgr").AddComponent<DRPetFuncMgr>();
		new GameObject("DRTileEraseMgr").AddComponent<DRTileEraseMgr>();
		DRTagPlayMgr tagPlay = new GameObject("DRTagPlayMgr").AddComponent<DRTagPlayMgr>();
		tagPlay.tagPlayButton = Node(tagPlay.gameObject, "tagPlayButton");
		tagPlay.tagPlayButton.AddComponent<BoxCollider>();
		tagPlay.tagPlayButton.AddComponent<Animation>();
		tagPlay.tagPlayEffect = Animated(tagPlay.gameObject, "tagPlayEffect");
		new GameObject("DRUIHpOxygenMeters").AddComponent<DRUIHpOxygenMeters>();
		DRUISpeedUp speedUp = new GameObject("DRUISpeedUp").AddComponent<DRUISpeedUp>();
		speedUp.speedUpUI1 = Animated(speedUp.gameObject, "speedUpUI1");
		speedUp.speedUpUI2 = Animated(speedUp.gameObject, "speedUpUI2");
		speedUp.speedUpUI3 = Animated(speedUp.gameObject, "speedUpUI3");
		speedUp.speedUpUI4 = Animated(speedUp.gameObject, "speedUpUI4");
		speedUp.speedMaxUI = Animated(speedUp.gameObject, "speedMaxUI");
		new GameObject("DRPlayVoiceMgr").AddComponent<DRPlayVoiceMgr>();
		DRDamageEffect damage = new GameObject("DRDamageEffect").AddComponent<DRDamageEffect>();
		damage.LeftBottomEffect = Animated(damage.gameObject, "LeftBottomEffect");
		damage.RightBottomEffect = Animated(damage.gameObject, "RightBottomEffect");
		damage.LeftTopEffect = Animated(damage.gameObject, "LeftTopEffect");
		damage.RightTopEffect = Animated(damage.gameObject, "RightTopEffect");
		new GameObject("DRFadeMgr").AddComponent<DRFadeMgr>();
	}

	// a tile object at (column, row) of its map: child 0 holds the stone (DRStone with its StoneArea row, a renderer)
	static GameObject Stone(GameObject tile, int stoneIndex)
	{
		GameObject body = new GameObject("Stone");
		body.transform.parent = tile.transform;
		Textured(body);
		body.AddComponent<Animation>();
		body.AddComponent<DRStone>().Index = stoneIndex;
		return body;
	}

	static TileData Tile(TileSystem map, int row, int column, float x)
	{
		GameObject tile = new GameObject("Tile_" + row + "_" + column);
		tile.transform.parent = map.transform;
		tile.transform.localPosition = new Vector3(x + column + 0.5f, 0f, -row - 0.5f);
		TileData data = new TileData { gameObject = tile, Empty = false };
		map.SetTile(row, column, data);
		return data;
	}

	// a mineral in the tile: the player passes through it (user flag 0) and collects child 0's DRMineral; child 0's stone
	// is one a blast or an erase leaves standing (a fever stone), so that their mineral call after it takes the mineral
	static void Mineral(TileData tile, int mineralIndex)
	{
		Stone(tile.gameObject, MineralStone).AddComponent<DRMineral>().index = mineralIndex;
		tile.SetUserFlag(0, true);
	}

	// a normal map, 250 x 13, placed under the one before: the start rows open, soil below with stone bands,
	// coal and copper down the start column with a random box at row 12, a mole trap zone and a fever point
	static void Level(string name, int map, bool last)
	{
		GameObject root = new GameObject(name);
		root.transform.position = new Vector3(0f, 0f, -MapRows * map);
		TileSystem tiles = root.AddComponent<TileSystem>();
		tiles.rows = MapRows;
		tiles.columns = MapColumns;
		for (int r = 0; r < MapRows; r++)
			for (int c = 0; c < MapColumns; c++)
			{
				TileData tile = Tile(tiles, r, c, 0f);
				if (map == 0 && r < 10)
				{
					tile.gameObject.SetActive(false);
					continue;
				}
				if (c == 6 && r % 2 == 0 && r < 60)
					Mineral(tile, r == 12 ? RandomBox : (r % 4 == 0 ? 1 : 2));
				else
					Stone(tile.gameObject, r % 10 == 5 ? 3 : (r < 30 ? 1 : 2));
			}
		root.AddComponent<DRLevelInfo>().LastLevel = last;

		GameObject trap = new GameObject("TrapZone");
		trap.transform.parent = root.transform;
		trap.transform.localPosition = new Vector3(6.5f, 0f, -70.5f);
		trap.tag = "TRAPZONE";
		trap.AddComponent<BoxCollider>().isTrigger = true;
		trap.AddComponent<DRTrap>().TrapObject = (GameObject)Resources.Load("Enemy/Mole");

		GameObject feverPoint = new GameObject("FeverPoint");
		feverPoint.transform.parent = root.transform;
		feverPoint.transform.localPosition = new Vector3(6.5f, 0f, -100.5f);
		feverPoint.tag = "FEVERPT";
		feverPoint.AddComponent<BoxCollider>().isTrigger = true;
		feverPoint.AddComponent<DRFeverPoint>().NextLevelLoading = true;
	}

	// a fever map (soft stones) or its mineral map (coal in every tile, DRFeverMineralInfo), 350 x 21 at x + 200
	static GameObject FeverMap(string name, bool minerals, int mapIndex)
	{
		GameObject root = new GameObject(name);
		TileSystem tiles = root.AddComponent<TileSystem>();
		tiles.rows = FeverRows;
		tiles.columns = FeverColumns;
		for (int r = 10; r < FeverPaintedRows; r++)
			for (int c = 0; c < FeverColumns; c++)
			{
				TileData tile = Tile(tiles, r, c, 200f);
				if (minerals)
					Mineral(tile, 1);
				else
					Stone(tile.gameObject, 1);
			}
		if (minerals)
			root.AddComponent<DRFeverMineralInfo>().mapIndex = mapIndex;
		root.SetActive(false);
		return root;
	}
}
