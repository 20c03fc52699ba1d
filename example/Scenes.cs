/*
 * Builds each scene's objects in code and sets the script fields that point at them, making each
 * object active or inactive as the scene starts it. Register maps four names to builders;
 * "startMenu" and "shop" share Menu with a flag. The builders run inside SceneManager.Load while
 * building is set, so SetActive here wakes nothing and Awake runs only once the whole scene
 * exists. Every GameObject adds itself to SceneManager.objects as it is created, so the build
 * order is the order that FindObjectsOfType and Host.Find search in.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part of the scenes: builds each scene's objects in code with the fields the scripts
/// read, in the states a scene starts them in. Placeholders stand where art would be.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		SceneManager.Register("AllScenes", AllScenes);
		SceneManager.Register("startMenu", () => Menu(false));
		SceneManager.Register("shop", () => Menu(true));
		SceneManager.Register("GamePlay", GamePlay);
	}

	/// <summary>
	/// The tag is set before SetActive; a null parent leaves the object a root.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
	{
		var g = new GameObject(name) { tag = tag };
		g.transform.SetParent(parent?.transform);
		// An object made inactive here keeps its scripts unawoken until something activates it.
		g.SetActive(active);
		return g;
	}

	/// <summary>
	/// Returns the component, not the object; reach the object through its gameObject.
	/// </summary>
	static T Add<T>(string name, GameObject parent = null, bool active = true, string tag = "Untagged") where T : Component, new() =>
		Obj(name, parent, active, tag).AddComponent<T>();

	/// <summary>
	/// Three inactive children named name1 to name3, so "Star" gives Star1, Star2 and Star3, the
	/// names the tests read back.
	/// </summary>
	static GameObject[] Stars(string name, GameObject parent) =>
		Enumerable.Range(1, 3).Select(i => Obj(name + i, parent, false)).ToArray();

	static void AllScenes()
	{
		// Playing from the start; the loading panel receives this object through its Music field,
		// and the tests find it destroyed once a level is started.
		var music = Add<AudioSource>("MenuMusic");
		music.clip = new AudioClip { name = "menuMusic" };
		music.Play();

		// Every panel starts inactive, so none is open until the woken scripts show one.
		var canvas = Obj("Canvas");
		var panels = canvas.AddComponent<GameSceneManager>();
		panels.StartMenuScene = Obj("StartMenu", canvas, false);
		panels.StartMenuScene.AddComponent<MainMenuManager>();
		panels.ShopScene = Obj("Shop", canvas, false);

		// One panel object serves as the level selection for both GameSceneManager and
		// LevelLockManager.
		var select = Add<LevelLockManager>("LevelSelection", canvas, false);
		panels.levelSelectionScene = select.levelSelectionScene = select.gameObject;
		// Range(2, 9) yields 2 to 10, so buttons[0] is Level2 and buttons[8] is Level10. Each
		// button gets Label first and Lock second, and the tests read the lock as child 1, so this
		// order matters.
		select.buttons = Enumerable.Range(2, 9).Select(level => {
			var button = Add<Button>("Level" + level, select.gameObject).gameObject;
			Add<Text>("Label", button).text = level.ToString();
			Obj("Lock", button);
			return button;
		}).ToArray();
		// One group of three star objects for each of the ten levels.
		select.OnStarsLevelOne = Stars("LevelOneStar", select.gameObject);
		select.OnStarsLevelTwo = Stars("LevelTwoStar", select.gameObject);
		select.OnStarsLevelThree = Stars("LevelThreeStar", select.gameObject);
		select.OnStarsLevelFour = Stars("LevelFourStar", select.gameObject);
		select.OnStarsLevelFive = Stars("LevelFiveStar", select.gameObject);
		select.OnStarsLevelSix = Stars("LevelSixStar", select.gameObject);
		select.OnStarsLevelSeven = Stars("LevelSevenStar", select.gameObject);
		select.OnStarsLevelEight = Stars("LevelEightStar", select.gameObject);
		select.OnStarsLevelNine = Stars("LevelNineStar", select.gameObject);
		select.OnStarsLevelTen = Stars("LevelTenStar", select.gameObject);

		// Shared as well: GameSceneManager and LevelLockManager both point at this panel.
		var loading = Add<LoadingManager>("Loading", canvas, false);
		panels.loadingScene = select.loadingScene = loading.gameObject;
		loading.loadingText = Add<Text>("LoadingText", loading.gameObject);
		loading.loadingText.text = "Loading";
		loading.loadingSlider = Add<Slider>("LoadingSlider", loading.gameObject);
		// Must match a registered scene name; LoadLevel and LoadLevelAsync only print an error for
		// an unregistered one.
		loading.LevelName = "GamePlay";
		loading.Music = music.gameObject;
	}

	/// <summary>
	/// "startMenu" and "shop": the start menu's actions lead back; the shop has the draggable
	/// camera.
	/// </summary>
	static void Menu(bool shop)
	{
		// The object named "Canvas" holds the menu script. Only the shop adds a camera, tagged
		// MainCamera so Camera.main finds it, with the drag script on the same object.
		Add<MainMenuManager>("Canvas");
		if (shop)
			Add<Camera>("Main Camera", tag: "MainCamera").gameObject.AddComponent<CameraDragMove>();
	}

	static void GamePlay()
	{
		var game = Add<GameManager>("GameManager");
		game.mCymeVo = ScriptableObject.CreateInstance<CymeVoStudio>();
		// The JSON is read from the program's own directory, and a missing file makes ReadAllText
		// throw. Only public fields named in the JSON are set; TimeManager.Start later indexes
		// levelTimes by the current level.
		JsonUtility.FromJsonOverwrite(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "CymeVoStudio.json")), game.mCymeVo);
		game.mAudioSource = game.gameObject.AddComponent<AudioSource>();
		game.bgMusic = new AudioClip { name = "bgMusic" };
		game.levelCompleteSound = new AudioClip { name = "levelComplete" };
		game.mTimeManager = Add<TimeManager>("TimeManager");
		game.mPlayerPosManager = Add<PlayerPositionManager>("PlayerPositionManager");

		var ui = Obj("Canvas");
		game.pauseMenu = Obj("PauseMenu", ui);
		game.levelFailedMenu = Obj("LevelFailedMenu", ui);
		game.timesUp = Obj("TimesUp", ui);
		game.objectiveMenu = Obj("ObjectiveMenu", ui);
		game.objText = Add<Text>("ObjectiveText", game.objectiveMenu);
		game.levelCompleteMenu = Obj("LevelCompleteMenu", ui);
		game.cashEarn = Add<Text>("CashEarned", game.levelCompleteMenu);
		game.onStars = Stars("Star", game.levelCompleteMenu);
		var health = Obj("Health", ui);
		game.healthBar = Add<Slider>("HealthBar", health);
		// The value is set before the handler is attached, so starting at 10 does not call
		// GameFailed; after that, any change of value calls it.
		game.healthBar.value = 10;
		game.healthBar.onValueChanged = value => game.GameFailed ();

		var cameras = Add<CameraController>("CameraController");
		cameras.RccCamera = Obj("RCCCamera");
		// No field points at these three; their tags are set equal to their names.
		for (int i = 1; i <= 3; i++)
			Obj("Camera" + i, tag: "Camera" + i);

		var play = Add<GamePlayController>("GamePlayController");
		// Robot is a root holding RobotParent, which holds the inactive Vehicle, which in turn
		// holds VehicleParent; the transform test sees each form's parent swap to the other's
		// holder.
		play.Robot = Obj("Robot");
		play.Robot.AddComponent<GetPlayer>();
		play.Robot.AddComponent<Collider>();
		play.RobotAnimator = play.Robot.AddComponent<Animator>();
		play.RobotParentReff = Obj("RobotParent", play.Robot);
		play.Guns = new[] { Obj("Gun1", play.Robot), Obj("Gun2", play.Robot) };
		// The guns sit at x -1 and +1, which is where the fire test expects the two bullets.
		play.Guns[0].transform.localPosition = new Vector3(-1, 1, 0);
		play.Guns[1].transform.localPosition = new Vector3(1, 1, 0);
		// The tag "Player" equals goal.Tag below, so the destination reacts to this object;
		// contacts from the untagged Robot do nothing.
		play.Vehical = Obj("Vehicle", play.RobotParentReff, false, "Player");
		play.Vehical.AddComponent<Rigidbody>();
		play.Vehical.AddComponent<Collider>();
		play.Vehical.AddComponent<GetPlayer>();
		play.CarAnimator = play.Vehical.AddComponent<Animator>();
		play.VehicalParentReff = Obj("VehicleParent", play.Vehical);
		var suspension = Add<CymeVoeSuspension>("Suspension", play.Vehical);
		suspension.wheel = Obj("Wheel", play.Vehical);
		play.RobotToVehical = Obj("RobotToVehicle", play.RobotParentReff, false);
		play.RobotPhaseChanging = Obj("RobotPhase", play.RobotToVehical);
		play.VehicalToRobot = Obj("VehicleToRobot", play.RobotParentReff, false);
		play.VehicalPhaseChanging = Obj("VehiclePhase", play.VehicalToRobot);
		play.RobotCamera = Obj("RobotCamera");
		play.CarCamera = Obj("CarCamera", active: false);
		// The bullet lies under an inactive Prefabs root, so its scripts never wake and
		// FindObjectsOfType skips it. Instantiate copies activeSelf, which is true, so each copy
		// is an active root.
		play.BulletPrefabs = Obj("Bullet", Obj("Prefabs", active: false));
		play.BulletPrefabs.AddComponent<Rigidbody>();

		play.mobROboUI = Obj("MobileUI", ui, tag: "mobile");
		play.RobotControls = Obj("RobotControls", ui);
		play.VehicalsControls = Obj("VehicleControls", ui, false);
		play.AimCanvas = Obj("AimCanvas", ui);
		play.roboPwr = Obj("RobotPower", ui);
		play.carPwr = Obj("CarPower", ui, false);
		play.Health = health;
		play.map = Add<MapCanvasController>("Minimap", ui);
		play.map.playerTransform = play.Robot.transform;
		// Enemy1 and Enemy2 both start aimed at the robot.
		for (int i = 1; i <= 2; i++)
			Add<EnemyShoot>("Enemy" + i).getPlayer = play.Robot.transform;

		var goal = Add<DestinationManager>("Destination");
		// The destination sits 100 units ahead on z.
		goal.transform.localPosition = new Vector3(0, 0, 100);
		goal.gameObject.AddComponent<Collider>();
		goal.fireWorks = Obj("FireWorks", goal.gameObject);
		goal.DestinationCamra = Obj("DestinationCamera", goal.gameObject);
		// The same CarCamera object that GamePlayController switches.
		goal.carCamra = play.CarCamera;
		goal.Tag = "Player";
	}
}
