// The Unity player's part: builds each scene's objects as the scene files would, with only what the scripts use:
// objects, components, inspector values and button wiring. Prefabs are inactive templates; art is blank.
using System.Linq;
using NekoKaidan;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
	/// <summary>
	/// Engine.LoadNow calls each builder with Engine.building set, so no Awake runs while it works.
	/// Once the builder returns, every component on an active object is awakened, which is why
	/// fields may be wired after AddComponent and in any order, as the GameController's are at the
	/// end of Game.
	/// </summary>
	public static class Scenes
	{
		/// <summary>
		/// GameObject.layer takes these numbers as they are, while the scripts' layer fields take
		/// masks: 1 &lt;&lt; 8 = 256 for the player and 1 &lt;&lt; 9 = 512 for the ground.
		/// </summary>
		public const int PlayerLayer = 8, GroundLayer = 9;

		public static void Register()
		{
			// Build index 0 is the scene Host.Start boots. OnLevelWasLoaded receives the index
			// given here, and no scene is registered at 3.
			Engine.RegisterScene(SceneNames.Top, 0, Home);
			Engine.RegisterScene(SceneNames.Mode, 1, ModeSelect);
			Engine.RegisterScene(SceneNames.Game, 2, Game);
			Engine.RegisterScene("Result", 4, Result);
		}

		/// <summary>
		/// The first scene also creates the game-wide managers. GameManager and AdManager derive
		/// from Singleton, so the first of each is kept across loads; when this scene is built
		/// again, their new copies destroy their own objects in Awake.
		/// </summary>
		static void Home()
		{
			Add<GameManager>("GameManager");
			var sound = Add<SoundManager>("SoundManager");
			sound.BGM = new[] { Clip("bgm_others") };
			sound.SE = new[] { "se_select_button", "se_select_gamestart", "se_game_climb", "se_game_death", "se_game_goal",
				"se_game_blind", "se_result_success", "se_result_fail", "se_button_pause" }.Select(Clip).ToArray();
			sound.gameBGM = new[] { Clip("bgm_game1"), Clip("bgm_game2") };
			Add<RankingManager>("RankingManager");
			Add<AdManager>("AdManager");

			var panel = Canvas();
			var gui = Add<HomeGUIController>("HomeGUIController");
			Image(UI("Logo", panel, 900, 400), "logo");
			MakeButton("Start", panel, gui.OnClickStartButton, "スタート");
			Image(UI("TapMark", panel, 100, 100), "tap_mark").gameObject.AddComponent<BlinkImage>();
			MakeButton("Share", panel, gui.OnClickShareButton, "シェア");
			MakeButton("Rank", panel, gui.OnClickRankButton, "ランキング");
			// The Sound button has no label, so its only child is the icon Image that MakeButton
			// adds, and GetChild(0) hands that to the GUI controller.
			gui.soundButtonIcon = MakeButton("Sound", panel, gui.OnClickSoundButton, null).transform.GetChild(0).GetComponent<Image>();
			gui.soundButtonSprite = new[] { Art("sound_off", 120, 120), Art("sound_on", 120, 120) };
			MakeButton("Apps", panel, gui.OnClickAppsButton, "アプリ");
			Add<HomeInputController>("HomeInputController");
			Add<HomeNativeCallback>("HomeNativeCallback");
		}

		static void ModeSelect()
		{
			var panel = Canvas();
			var controller = Add<ModeSelectController>("ModeSelectController");
			var gui = Add<ModeSelectGUIController>("ModeSelectGUIController");
			// Listed in Mode order, Normal to UltraHard, so a Mode value indexes its button.
			controller.buttons = new[] {
				MakeButton("Normal", panel, gui.OnClickNormalButton, "ノーマル").gameObject,
				MakeButton("Hard", panel, gui.OnClickHardButton, "ハード").gameObject,
				MakeButton("VeryHard", panel, gui.OnClickVeryHardButton, "ベリーハード").gameObject,
				MakeButton("UltraHard", panel, gui.OnClickUltraHardButton, "ウルトラハード").gameObject
			};
			controller.openedButtonSprite = Art("button_opened", 400, 120);
			controller.openedTextColor = new Color(1, 1, 1);
			controller.lockedButtonSprite = Art("button_locked", 400, 120);
			controller.lockedTextColor = new Color(0.5f, 0.5f, 0.5f);
			MakeButton("Back", panel, gui.OnClickBackButton, "もどる");
			gui.modeSelectController = controller;
			// The dialog and the black panel start inactive, so their components wake only when
			// SetActive(true) turns them on.
			gui.lockedDialog = Dialog("LockedDialog", panel);
			gui.blackPanel = BlackPanel(panel);
			Add<ModeSelectInputController>("ModeSelectInputController").GUIController = gui;
			Add<ModeSelectNativeCallback>("ModeSelectNativeCallback").modeSelect = controller;
		}

		static void Game()
		{
			var blockArt = new[] { Art("block_0", 64, 32), Art("block_1", 64, 32), Art("block_2", 64, 32) };
			// Block templates stay inactive in the scene, so only their Instantiate copies run. At
			// 100 pixels per unit, a 64 by 32 sprite makes a block 0.64 wide and 0.32 high.
			var blockNormal = Prefab(MakeBlock<Block>("BlockNormal", blockArt[0], 0, 0));
			var blockFire = Prefab(MakeBlock<BlockFire>("BlockFire", Art("block_fire", 64, 32), 0, 0));
			// The flame sits one block height, 0.32, above its fire block and starts fully
			// transparent. It is copied along with the block, since Instantiate copies the whole
			// tree.
			var flame = Obj("Enemy", blockFire.transform, 0, 0.32f);
			flame.AddComponent<SpriteRenderer>().sprite = Art("fire", 64, 64);
			flame.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
			flame.AddComponent<Enemy>().playerLayer = 1 << PlayerLayer;
			var blockBlind = Prefab(MakeBlock<Block>("BlockBlind", Art("block_blind", 64, 32), 0, 0));
			var blockGoal = Prefab(MakeBlock<Block>("BlockGoal", Art("block_goal", 64, 32), 0, 0));
			var obstacle = Prefab(Sprite("Obstacle", Art("obstacle", 64, 64), null, 0, 0)).AddComponent<Obstacle>();
			obstacle.startPosition = new Vector3(3, 2, 0);
			obstacle.destroyXPos = -3;
			var background = Prefab(Sprite("Background", Resources.Load<Sprite>("Background/bg1_0"), null, 0, 0));
			var roadBlock = Prefab(Sprite("RoadBlock", blockArt[0], null, 0, 0));
			var fallEffect = Prefab(Sprite("FallEffect", Art("fall_effect", 64, 64), null, 0, 0));

			var cameraObject = Obj("Main Camera", null, 0, 0);
			cameraObject.transform.localPosition = new Vector3(0, 0, -10);
			var camera = cameraObject.AddComponent<Camera>();
			// Size 3.2 shows 6.4 units from top to bottom, and aspect 0.5625 (9:16) makes that 3.6
			// wide. At z -10 the camera is in front of the sprites at z 0.
			camera.orthographicSize = 3.2f;
			camera.aspect = 0.5625f;
			var cameraController = cameraObject.AddComponent<CameraController>();

			var game = Add<GameController>("GameController");
			// A live block, not a template: its top edge, -1.6 + 0.16 = -1.44, meets the bottom of
			// the 0.32-high player placed at -1.28.
			var startBlock = MakeBlock<Block>("StartBlock", blockArt[0], 0, -1.6f);
			var creator = Add<BlockCreator>("BlockCreator");
			creator.blockNormal = blockNormal;
			creator.blockFire = blockFire;
			creator.blockBlind = blockBlind;
			creator.blockGoal = blockGoal;
			creator.startPosition = new Vector3(0, -1.6f, 0);
			// Five entries each, one per Mode value including Tutorial at index 4, so the
			// tutorial's range is 3.0 to 4.0 against Normal's 2.0 to 3.0.
			creator.minFallTime = new[] { 2.0f, 1.5f, 1.2f, 1.0f, 3.0f };
			creator.maxFallTime = new[] { 3.0f, 2.5f, 2.0f, 1.5f, 4.0f };
			creator.blockSprites = blockArt;

			var road = Add<Road>("Road");
			road.block = roadBlock;
			// Six columns one block width apart: -1.6 + 5 × 0.64 = 1.6. Rows are one block height
			// apart and start at -1.92, one row below the start block.
			road.xPositions = new[] { -1.6f, -0.96f, -0.32f, 0.32f, 0.96f, 1.6f };
			road.yStart = -1.92f;
			road.yInterval = 0.32f;
			road.lineNum = 4;
			road.blockSprites = blockArt;

			var backgrounds = Add<BackgroundController>("BackgroundController");
			backgrounds.background = background;
			backgrounds.sky = 100;
			// 140 matches player.changeSpaceSteps below. stepMove is half a block height, and z 5
			// puts the backgrounds behind the sprites.
			backgrounds.space = 140;
			backgrounds.maxBgType = 3;
			backgrounds.startPosition = new Vector3(0, -1.6f, 5);
			backgrounds.stepMove = new Vector3(0, 0.16f, 0);
			backgrounds.block = blockNormal.gameObject;
			backgrounds.road = road;

			var obstacles = Add<ObstacleController>("ObstacleController");
			obstacles.obstacle = obstacle;
			obstacles.block = blockNormal.gameObject;
			obstacles.area1 = new[] { Art("cloud", 64, 64) };
			obstacles.area4 = new[] { Art("bird", 64, 64) };
			obstacles.area5 = new[] { Art("plane", 64, 64) };
			obstacles.area6 = new[] { Art("satellite", 64, 64) };
			obstacles.area7 = new[] { Art("meteor", 64, 64), Art("ufo", 64, 64) };
			obstacles.cameraController = cameraController;

			var blinds = Add<BlindController>("BlindController");
			blinds.duration = 3;
			// The 640 by 640 art is 6.4 units square at scale 1, as tall as the camera's view.
			var blind = Sprite("Blind", Art("blind", 640, 640), blinds.transform, 0, 0).AddComponent<Blind>();
			blind.targetCamera = camera;
			blind.minScale = 1;
			blind.maxScale = 10;

			var playerObject = Sprite("Player", Art("player", 32, 32), null, 0, -1.28f);
			// Its two child points lie 0.1 and 0.3 below its centre, while a block's lie above its
			// own.
			playerObject.layer = PlayerLayer;
			playerObject.AddComponent<BoxCollider2D>().isTrigger = true;
			playerObject.AddComponent<Rigidbody2D>().isKinematic = true;
			playerObject.AddComponent<Animator>();
			Obj("LinecastStart", playerObject.transform, 0, -0.1f);
			Obj("LinecastEnd", playerObject.transform, 0, -0.3f);
			var fast = Obj("FastEffect", playerObject.transform, 0, 0).AddComponent<FastEffect>();
			fast.effects = new[] { Sprite("ArrowLeft", Art("arrow_left", 32, 32), fast.transform, -0.32f, 0),
				Sprite("ArrowRight", Art("arrow_right", 32, 32), fast.transform, 0.32f, 0) };
			fast.fastClimbTime = 0.3f;
			fast.transrateTime = 0.5f;
			var player = playerObject.AddComponent<Player>();
			player.groundLayer = 1 << GroundLayer;
			player.block = blockNormal;
			player.gameController = game;
			player.backgroundController = backgrounds;
			player.cameraController = cameraController;
			player.changeSpaceSteps = 140;
			player.fastEffect = fast;

			var destroyArea = Add<DestroyArea>("DestroyArea");
			var area = destroyArea.gameObject.AddComponent<BoxCollider2D>();
			area.isTrigger = true;
			// The 20 by 2 box is centred 5 below the DestroyArea at the origin, so it spans y -6
			// to -4, beneath the camera's starting view of -3.2 to 3.2.
			area.size = new Vector2(20, 2);
			area.offset = new Vector2(0, -5);
			destroyArea.targetCamera = camera;
			destroyArea.gameController = game;

			var panel = Canvas();
			var gui = Add<GameGUIController>("GameGUIController");
			// The true flag gives Climb and Turn a GraphicCast in place of a picture.
			MakeButton("Climb", panel, gui.OnClickClimbButton, "のぼる", true);
			MakeButton("Turn", panel, gui.OnClickTurnButton, "むきをかえる", true);
			MakeButton("Pause", panel, gui.OnClickPauseButton, "ポーズ");
			MakeButton("Home", panel, gui.OnClickHomeButton, "ホーム");
			var stageText = UI("StageText", panel, 200, 80).AddComponent<Text>();
			var statusBar = UI("StatusBar", panel, 400, 20).AddComponent<StatusBar>();
			// The bar starts 0 wide inside its 400-wide status bar, and maxWidth repeats that 400.
			statusBar.barRectTransform = (RectTransform)Image(UI("Bar", statusBar.transform, 0, 20), "bar").transform;
			statusBar.maxWidth = 400;
			var pauseMenu = Image(UI("PauseMenu", panel, 1080, 1920), "pause_menu").gameObject;
			MakeButton("Resume", pauseMenu.transform, gui.OnClickResumeButton, "さいかい");
			// Built, then hidden: the Resume button inside stays unawakened until the menu is
			// shown, because Engine awakens only active objects.
			pauseMenu.SetActive(false);
			var tutorialPanel = Image(UI("TutorialPanel", panel, 1080, 1920), "tutorial").gameObject;
			Label("TutorialText", tutorialPanel.transform, "「のぼる」で1段のぼる！\n階段の向きが変わったら「むきをかえる」！");
			tutorialPanel.SetActive(false);
			// TutorialGUIController.Show reads the static field set in this component's Awake, so
			// it needs the Game scene to be loaded.
			Add<TutorialGUIController>("TutorialGUIController").tutorialPanel = tutorialPanel;
			gui.gameController = game;
			gui.statusBar = statusBar;
			gui.stageText = stageText;
			gui.pauseMenu = pauseMenu;
			gui.blackPanel = BlackPanel(panel);
			Add<GameInputController>("GameInputController").GUIController = gui;
			Add<GameNativeCallback>("GameNativeCallback").guiController = gui;

			// These references are wired last, which is still before any Awake, since Awake runs
			// only after the builder returns.
			game.blockCreator = creator;
			game.fallEffect = fallEffect;
			game.player = player;
			game.blindController = blinds;
			game.obstacleController = obstacles;
			game.backgroundController = backgrounds;
			game.guiController = gui;
			game.fallEffectPositionY = 0.32f;
			game.startBlock = startBlock;
			game.maxBlockType = 3;
		}

		static void Result()
		{
			var panel = Canvas();
			Add<GameResultDialogController>("ResultDialogController").reviewDialog = Dialog("ResultDialog", panel);
		}

		/// <summary>
		/// The block has no parent, sits on the ground layer and gets a solid box, a kinematic body
		/// and two points 0.2 and 0.3 above its centre. T picks the script: Block or BlockFire.
		/// </summary>
		static T MakeBlock<T>(string name, Sprite sprite, float x, float y) where T : Block
		{
			var go = Sprite(name, sprite, null, x, y);
			go.layer = GroundLayer;
			go.AddComponent<BoxCollider2D>();
			go.AddComponent<Rigidbody2D>().isKinematic = true;
			Obj("LinecastStart", go.transform, 0, 0.2f);
			Obj("LinecastEnd", go.transform, 0, 0.3f);
			var block = go.AddComponent<T>();
			block.playerLayer = 1 << PlayerLayer;
			return block;
		}

		static BaseDialog Dialog(string name, Transform parent)
		{
			// A 900 by 700 dialog with empty Title and Message labels and two buttons wired to the
			// dialog's own handlers. It is returned inactive.
			var dialog = Image(UI(name, parent, 900, 700), "dialog").gameObject.AddComponent<BaseDialog>();
			dialog.titleText = Label("Title", dialog.transform, "");
			dialog.messageText = Label("Message", dialog.transform, "");
			dialog.reviewButton = MakeButton("Review", dialog.transform, dialog.OnClickReviewButton, "レビューする");
			dialog.cancelButton = MakeButton("Cancel", dialog.transform, dialog.OnClickCancelButton, "閉じる");
			dialog.gameObject.SetActive(false);
			return dialog;
		}

		static GameObject BlackPanel(Transform parent)
		{
			var panel = Image(UI("BlackPanel", parent, 1080, 1920), "black").gameObject;
			panel.SetActive(false);
			return panel;
		}

		/// <summary>A button with its picture and, under it, a label (or an icon) that carries ScaleButton.</summary>
		static Button MakeButton(string name, Transform parent, UnityAction onClick, string label, bool invisible = false)
		{
			var go = UI(name, parent, 400, 120);
			if (invisible) {
				go.AddComponent<GraphicCast>();
			} else {
				// Each button is 400 by 120. A visible one gets the picture named button_ plus its
				// lower-cased name, so Start uses button_start.
				Image(go, "button_" + name.ToLowerInvariant());
			}
			var button = go.AddComponent<Button>();
			button.onClick.AddListener(onClick);
			// With no label, the child is an icon whose sprite is null, because Image turns an
			// empty name into no sprite. Either way, ScaleButton goes on the child, not on the
			// button.
			var child = label == null ? Image(UI(name + "Icon", go.transform, 120, 120), "").gameObject : Label(name + "Label", go.transform, label).gameObject;
			child.AddComponent<ScaleButton>();
			return button;
		}

		static Transform Canvas()
		{
			// A root named Canvas with a Panel child of the same size, 1080 by 2340. Each scene's
			// UI goes under the returned Panel.
			var panel = UI("Panel", UI("Canvas", null, 1080, 2340).transform, 1080, 2340);
			panel.AddComponent<Panel>();
			return panel.transform;
		}

		static Text Label(string name, Transform parent, string text)
		{
			var label = UI(name, parent, 400, 80).AddComponent<Text>();
			label.text = text;
			return label;
		}

		static Image Image(GameObject go, string sprite)
		{
			var image = go.AddComponent<Image>();
			// Every picture is 100 by 100 blank art whatever the element's size.
			image.sprite = sprite.Length == 0 ? null : Art(sprite, 100, 100);
			return image;
		}

		static GameObject UI(string name, Transform parent, float width, float height)
		{
			// Passing RectTransform makes GameObject build one in place of a plain Transform,
			// which the cast below needs.
			var go = new GameObject(name, typeof(RectTransform));
			go.transform.parent = parent;
			((RectTransform)go.transform).sizeDelta = new Vector2(width, height);
			return go;
		}

		static GameObject Sprite(string name, Sprite sprite, Transform parent, float x, float y)
		{
			var go = Obj(name, parent, x, y);
			go.AddComponent<SpriteRenderer>().sprite = sprite;
			return go;
		}

		static GameObject Obj(string name, Transform parent, float x, float y)
		{
			var go = new GameObject(name);
			go.transform.parent = parent;
			go.transform.localPosition = new Vector3(x, y, 0);
			return go;
		}

		static T Add<T>(string name) where T : Component
		{
			// Makes a new root object at the origin. Host's tap and native commands find objects
			// by these exact names.
			return new GameObject(name).AddComponent<T>();
		}

		static T Prefab<T>(T template) where T : Object
		{
			// Takes a GameObject or a component, deactivates its object and returns the same
			// reference. Inactive templates get no Awake and are skipped by GameObject.Find and
			// FindObjectsOfType, while Instantiate gives active copies.
			var go = template as GameObject ?? ((Component)(Object)template).gameObject;
			go.SetActive(false);
			return template;
		}

		/// <summary>Blank placeholder art.</summary>
		static Sprite Art(string name, int width, int height)
		{
			// At 100 pixels per unit with a centred pivot, 64 by 32 pixels become 0.64 by 0.32
			// units.
			var sprite = UnityEngine.Sprite.Create(new Texture2D(width, height), new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f), 100);
			sprite.name = name;
			return sprite;
		}

		static AudioClip Clip(string name)
		{
			// 44100 mono samples at 44100 Hz make a one-second clip. Its name is what the audio
			// stub prints.
			return AudioClip.Create(name, 44100, 1, 44100, false);
		}
	}
}
