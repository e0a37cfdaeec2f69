using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part: the game's scenes, built in code with every object named and wired as its
/// script looks it up. Art is left blank.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Index of the next button in the current scene; Button turns it into a grid place, and
	/// Cameras sets it back to 0.
	/// </summary>
	static int slot;

	/// <summary>
	/// Registration order fixes the scene indices that Application.LoadLevel(int) and
	/// Host.SceneName use: MainMenu is 0, Store is 1, and level-1 to level-10 are 2 to 11, all ten
	/// built by the same Level method.
	/// </summary>
	static Scenes()
	{
		Host.Register("MainMenu", MainMenu);
		Host.Register("Store", Store);
		for (int n = 1; n <= 10; n++)
			Host.Register("level-" + n, Level);
	}

	/// <summary>
	/// Loads a scene and runs its first frame.
	/// </summary>
	public static void Start(string scene)
	{
		// Load builds the scene and runs Awake and OnEnable; the Step after it runs the first
		// frame's Start and Update, so the scene is ready before the first input line.
		Host.Load(scene);
		Host.Step();
	}

	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true, string tag = "Untagged")
	{
		var go = new GameObject(name) { tag = tag };
		if (parent != null)
			go.transform.parent = parent.transform;
		// The parent is set before the position, so x and y are world coordinates: a child at x 50
		// under LevelStrip at x -150 gets a localPosition x of 200.
		go.transform.position = new Vector3(x, y, 0);
		// SetActive comes last; during a load Host holds back Awake and OnEnable, so turning an
		// object off here only decides whether they run once the builder returns.
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// A button at a place of its own, so that no other button covers it.
	/// </summary>
	static DialogButton Button(string name, GameObject parent, bool active = true)
	{
		// Places buttons on a grid 40 apart, 23 to a row, starting at 30,30: slot 0 sits at 30,30
		// and slot 24 at 70,70. With 30-wide boxes there is a 10-unit gap, so a press at one
		// button's position hits no other button, and the last column, x 910, stays inside the
		// 960-wide screen.
		var go = Make(name, parent, 30 + 40 * (slot % 23), 30 + 40 * (slot / 23), active);
		slot++;
		// A z of -5 puts the button ahead of colliders at z 0, such as LevelStrip's wide box, in
		// the nearest-first order of Physics.RaycastAll.
		go.transform.position = new Vector3(go.transform.position.x, go.transform.position.y, -5);
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<BoxCollider>().size = new Vector3(30, 30, 1);
		return go.AddComponent<DialogButton>();
	}

	static TextMesh Label(string name, GameObject parent)
	{
		return Make(name, parent).AddComponent<TextMesh>();
	}

	static Text UIText(string name, GameObject parent)
	{
		return Make(name, parent).AddComponent<Text>();
	}

	static Camera Cameras()
	{
		// slot is static, so without this reset a scene's buttons would start where the previous
		// scene's buttons left off.
		slot = 0;
		Make("ButtonSoundObject").AddComponent<AudioSource>();
		return Make("HUDCamera", tag: "HUDCamera").AddComponent<Camera>();
	}

	static GameObject ControlsDialog(GameObject parent)
	{
		// Made inactive; the same builder serves both the level selection screen and the in-level
		// HUD.
		var dialog = Make("ControlsDialog", parent, active: false);
		var controls = dialog.AddComponent<ControlsSelectionScript>();
		controls.accelerometerButton = Button("TiltButton", dialog);
		controls.accelerometerButton.Tagging = 1;
		controls.steeringButton = Button("SteeringButton", dialog);
		return dialog;
	}

	static void MainMenu()
	{
		var cam = Cameras();
		var switcher = Make("SceneSwitcher").AddComponent<SceneSwitcher>();
		var canvas = Make("Canvas");
		// RemoveAdsButton and RestoreButton are made once and handed to both MainMenuScript and
		// CarSelectionScript, so both scripts act on the same two objects.
		var removeAds = Make("RemoveAdsButton", canvas, active: false);
		var restore = Make("RestoreButton", canvas, active: false);

		var menu = Make("MainMenuScreen", active: false);
		var main = menu.AddComponent<MainMenuScript>();
		Button("PlayButton", menu);
		Button("MoreButton", menu);
		Button("FeedbackButton", menu);
		Make("Logo", menu);
		main.exitdialog = Make("ExitDialog", menu, active: false);
		main.exitBG = Make("ExitBG", menu, active: false);
		main.removeAdss = removeAds;
		main.restore = restore;
		main.p = Make("PurchaseHandler").AddComponent<PurchaseHandler>();

		var carScreen = Make("CarSelectionScreen", active: false);
		var cars = carScreen.AddComponent<CarSelectionScript>();
		var turntable = Make("Turntable", carScreen);
		turntable.AddComponent<RotationScript>();
		// Cars, CarSpecs and PriceArray each have three entries, one for each index from 0 to 2;
		// the spec panels start inactive.
		cars.Cars = Enumerable.Range(0, 3).Select(i => Make("Car" + i, turntable).transform).ToArray();
		cars.CarSpecs = Enumerable.Range(0, 3).Select(i => Make("CarSpecs" + i, carScreen, active: false).transform).ToArray();
		cars.PriceArray = new[] { 0, 1000, 3000 };
		cars.removeAdBtn = removeAds;
		cars.restoreBtn = restore;
		foreach (var name in new[] { "NextButton", "PrevButton", "SelectButton", "BackButton", "CarBuyButton", "UnlockAllButton" })
			Button(name, carScreen);
		Label("text_price", carScreen);
		Label("text_totalcash", carScreen);
		Button("LockedDialogOkButton", Make("LockedDialog", carScreen));
		Make("LockSprite", carScreen);

		var levelScreen = Make("LevelSelectionScreen", active: false);
		var strip = Make("LevelStrip", levelScreen, -150, 320);
		// The strip's box, 2400 by 100 around -150,320, spans x -1350 to 1050 and y 270 to 370.
		strip.AddComponent<BoxCollider>().size = new Vector3(2400, 100, 1);
		for (int i = 0; i <= 10; i++)
			Make("Level" + i, strip, 50 + 100 * i, 320, tag: "Level").AddComponent<BoxCollider>().size = new Vector3(80, 80, 1);
		var levels = strip.AddComponent<LevelSelection>();
		levels.cam = cam;
		levels.BackButton = Button("LevelBackButton", levelScreen).gameObject;
		levels.FlyButton = Button("FlyButton", levelScreen).gameObject;
		// LockedBg is made as a root object and then taken out of the scene by Host.Asset, so
		// GameObject.Find never returns it and only copies made by Instantiate appear.
		levels.Prefab_LockedBg = Host.Asset(Make("LockedBg", tag: "LockSprite"));
		var bounds = Make("LevelBounds", levelScreen);
		Make("LevelStart", bounds, -900);
		Make("LevelLength", bounds);
		Make("Hover", levelScreen);
		Label("LevelText", levelScreen);
		// UnlockAllButton and LockedDialogOkButton also exist under CarSelectionScreen;
		// GameObject.Find returns the first active one in creation order, so the car screen's copy
		// wins whenever both screens are active.
		Button("UnlockAllButton", levelScreen);
		Button("UnlockNowButton", levelScreen);
		Button("LockedDialogOkButton", Make("LockedDialog", levelScreen));
		levels.controlDialog = ControlsDialog(levelScreen);

		// The switcher gets all five screens, and each was made inactive, so none shows until a
		// script turns one on.
		switcher.MainMenuScene = menu;
		switcher.CarSelectionScene = carScreen;
		switcher.LevelSelectionScene = levelScreen;
		switcher.ModeSelectionScene = Make("ModeSelectionScreen", active: false);
		switcher.LoadingBackground = Make("LoadingBackground", active: false);
	}

	static void Store()
	{
		Cameras();
		var store = Make("Store").AddComponent<StoreSceneScript>();
		foreach (var name in new[] { "BuyCarsButton", "BuyAllButton", "BuyLevelsButton", "BuyAdsButton", "BackButton" })
			Button(name, store.gameObject);
		store.PH = Make("PurchaseHandler").AddComponent<PurchaseHandler>();
	}

	static void Level()
	{
		Cameras();
		var mainCam = Make("Main Camera", active: false);
		mainCam.AddComponent<Camera>();
		mainCam.AddComponent<AudioSource>();
		mainCam.AddComponent<AudioSource>();
		var introCam = Make("IntroCamera");
		introCam.AddComponent<Camera>();
		Make("Map HUD Camera").AddComponent<Camera>();

		var cars = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// Cars start inactive, so FindGameObjectWithTag cannot find their PlayerCollider
			// children, tagged Player, until a car is turned on; an enter or leave input before
			// then does nothing.
			cars[i] = Make("Car" + i, tag: "Car", active: false);
			cars[i].AddComponent<CarDriving>();
			cars[i].AddComponent<Rigidbody>();
			Make("PlayerCollider" + i, cars[i], tag: "Player").AddComponent<BoxCollider>();
		}
		var carPoints = Make("CarPoints");
		for (int i = 0; i <= 10; i++)
			Make("CarPoint" + i, carPoints, 100 * i, 600);
		var carsManager = Make("CarsManager").AddComponent<CarsManager>();
		carsManager.Cars = cars;
		carsManager.CarPoints = carPoints;

		var gamePlayObject = Make("GamePlay", active: false);
		carsManager.GamePlayObject = gamePlayObject;
		var play = gamePlayObject.AddComponent<GamePlay>();
		play.cars = cars;
		play.pauseLayer = Make("PauseLayer", gamePlayObject, active: false);
		play.levelCompLayer = Make("LevelCompleteLayer", gamePlayObject, active: false);
		play.levelCompCash = UIText("LevelCompCash", play.levelCompLayer);
		play.levelCompTime = UIText("LevelCompTime", play.levelCompLayer);
		play.levelCompTotal = UIText("LevelCompTotal", play.levelCompLayer);
		play.levelFailLayer = Make("LevelFailLayer", gamePlayObject, active: false);
		play.levelFailCash = UIText("LevelFailCash", play.levelFailLayer);
		play.levelFailTime = UIText("LevelFailTime", play.levelFailLayer);
		play.levelFailTotal = UIText("LevelFailTotal", play.levelFailLayer);
		var controls = Make("Controls", gamePlayObject, active: false);
		play.controllers = controls;
		play.steerControls = Make("SteerControls", controls);
		play.tiltControls = Make("TiltControls", controls);
		var wheel = Make("SteeringWheel", play.steerControls);
		wheel.AddComponent<Rotation>();
		var ui = Make("UI", gamePlayObject, active: false);
		play.gameCash = UIText("GameCash", ui);
		play.gameTime = UIText("GameTime", ui);
		play.gameTime.gameObject.AddComponent<LevelTime>();
		play.ObjDialog = Make("ObjDialog", gamePlayObject, active: false);
		play.objText = UIText("ObjText", play.ObjDialog);
		play.sirens = Make("Sirens", gamePlayObject);
		play.lights = Make("Lights", gamePlayObject);
		play.rateUsDialog = Make("RateDialog", gamePlayObject, active: false);
		var tilt = gamePlayObject.AddComponent<AccelerometerControl>();
		tilt.steering = wheel;
		tilt.brakeButton = Make("BrakeButton", controls);

		var arrow = Make("GuideArrow");
		arrow.AddComponent<SmoothLookAt>();
		string[] tags = { "pickUp", "dropPoint", "PoliceStation" };
		GameObject next = null;
		// Built backwards so each point can take the one made before it as nextDestination:
		// MissionPoint3 (PoliceStation) gets null, MissionPoint2 (dropPoint) gets MissionPoint3,
		// and MissionPoint1 (pickUp) gets MissionPoint2, which is left in next for GangWarStart.
		for (int i = 3; i >= 1; i--)
		{
			// tags[i - 1] maps i of 1, 2 and 3 to pickUp, dropPoint and PoliceStation; each point
			// starts inactive at x 300 times i, y 900.
			var point = Make("MissionPoint" + i, null, 300 * i, 900, false, tags[i - 1]);
			point.AddComponent<BoxCollider>();
			var transition = point.AddComponent<SceneTransition>();
			transition.cameraToHide = mainCam;
			transition.cameraToShow = Make("PointCamera" + i, point, active: false);
			transition.cameraToShow.AddComponent<Camera>();
			transition.objToHide = Make("Agent" + i);
			transition.objToShow = Make("Cutscene" + i, active: false);
			transition.userControls = controls;
			transition.UI = ui;
			// Read once while building, so GameConstants.selectedCarIndex must already be 0, 1 or
			// 2 when the level loads.
			transition.OriginalTruck = cars[GameConstants.selectedCarIndex];
			transition.nextDestination = next;
			transition.objDialog = play.ObjDialog;
			transition.lookAtArrow = arrow;
			next = point;
		}
		var intro = Make("GangWarStart").AddComponent<GangWarStart>();
		intro.controls = controls;
		intro.UI = ui;
		intro.MainCam = mainCam;
		intro.objDialog = play.ObjDialog;
		intro.nextPoint = next;
		intro.animCam = introCam;
		intro.lookAtArrow = arrow;
		intro.currentPoint = Make("StartPoint");

		var soundZone = Make("SoundZone");
		soundZone.AddComponent<BoxCollider>();
		soundZone.AddComponent<SoundToggler>();
		var sound = Make("SoundController");
		// The volume starts at 0, so SoundControllerCSharp's fade begins from silence.
		sound.AddComponent<AudioSource>().volume = 0;
		sound.AddComponent<SoundControllerCSharp>();
		var level = Make("Level");
		for (int i = 0; i < 3; i++)
			Make("PickPoint" + i, level).AddComponent<PickPoint>();
		level.AddComponent<Level>();

		var hud = Make("HUD");
		Label("LevelNo", hud);
		Label("text_gametime", hud);
		Label("text_gamecash", hud);
		var missionDialog = Make("MissionStatDialog", hud).AddComponent<MissionStatDialog>();
		missionDialog.text = Label("MissionText", missionDialog.gameObject);
		Button("PauseButton", hud);
		Make("Siren", hud);
		Button("SirenButton", hud);
		Button("headLightsButton", hud);
		Make("HeadLight", hud);
		var pause = Make("PauseDialog", hud).AddComponent<PauseDialog>();
		pause.ResumeButton = Button("ResumeButton", pause.gameObject);
		pause.RestartButton = Button("PauseRestartButton", pause.gameObject);
		pause.HomeButton = Button("HomeButton", pause.gameObject);
		Make("Controller", hud);
		var gameOver = Make("GameOverDialog", hud).AddComponent<GameOverDialog>();
		foreach (var name in new[] { "MenuButton", "RestartButton", "NextButton" })
			Button(name, gameOver.gameObject);
		Make("caption_failed", gameOver.gameObject);
		Make("caption_levelcomplete", gameOver.gameObject);
		gameOver.cash = Label("cash", gameOver.gameObject);
		gameOver.time = Label("time", gameOver.gameObject);
		gameOver.total_cash = Label("total_cash", gameOver.gameObject);
		gameOver.controlDialog = ControlsDialog(hud);
		Make("timeupObject", hud);
		var rate = Make("RateUsDialog", hud).AddComponent<RateUsDialog>();
		rate.RateUsButton = Button("RateUsButton", rate.gameObject);
		rate.RateLaterButton = Button("RateLaterButton", rate.gameObject);
		Make("Black", hud).AddComponent<Renderer>();
		var objective = Make("ObjectiveDialog", hud).AddComponent<ObjectiveDialog>();
		objective.CrossButton = Button("CrossButton", objective.gameObject);
		objective.text = Label("ObjectiveText", objective.gameObject);
		// Twelve titles, which Objectives indexes from GameConstants.levelNo upward, so that index
		// must stay below 12.
		Make("Objectives").AddComponent<Objectives>().titles = new[] {
			"Pick The Agent", "Pick The Agent", "Pick The Agent", "Pick The Agent", "Pick The Agent", "Pick The Agent",
			"Pick The Agent", "Fuel the Car", "Pick The Agent", "Fuel the Car", "Repair the Car", "Repair the Car" };
		// Tagged PAnimation; because the object is active, AnimationManager's OnEnable starts its
		// timer as soon as the load ends.
		Make("PoliceAnimation", hud, tag: "PAnimation").AddComponent<AnimationManager>();
		var dropPoint = Make("DropPoint");
		dropPoint.AddComponent<BoxCollider>();
		dropPoint.AddComponent<Point>();
		Make("Timer").AddComponent<Timer>();
		Make("Game").AddComponent<Game>().mainCamera = mainCam;
	}
}
