/*
 * Plays the game through Host.Run commands on the scenes that Scenes builds, then checks panels,
 * saved preferences, time scale and object states by name. Because engine state is static, the
 * constructor resets preferences, the static game fields, the timer pause and the mouse before
 * loading AllScenes for each test. Open lists the Canvas's active children, States compares name+
 * and name- lists, and Stars and LevelButton read the children Scenes creates. Host rounds every
 * wait to 1/30 s frames, which sets the margins of the timing checks.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game played through the example's scenes and commands, one test for each thing it does,
/// then the rules those rest on.
/// </summary>
public class GameTests
{
	/// <summary>
	/// Register must come before LoadLevel, which accepts only registered names. Of the three
	/// frames in "wait 0.1", the first switches the scene at its end and the next ones run Start
	/// and Update.
	/// </summary>
	public GameTests()
	{
		PlayerPrefs.DeleteAll();
		GameManager.Scene = 0;
		PlayerPositionManager.currentLevel = 0;
		TimeManager.isTimerPaused = false;
		// Releasing clears both held and pressed, so no press leaks in from an earlier test.
		Input.SetMouseButton(false);
		Scenes.Register();
		Application.LoadLevel("AllScenes");
		Play("wait 0.1");
	}

	static void Play(params string[] lines)
	{
		foreach (var line in lines)
			Host.Run(line);
	}

	/// <summary>
	/// Swaps Console.Out for a writer while the lines run, then puts it back and returns what was
	/// written.
	/// </summary>
	static string Printed(params string[] lines)
	{
		var console = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		Play(lines);
		Console.SetOut(console);
		return output.ToString();
	}

	/// <summary>
	/// Six frames, enough for the loading screen to reach GamePlay. With ready false the objective
	/// menu stays open at a time scale of 0.01.
	/// </summary>
	static void ToLevel(int level, bool ready = true)
	{
		Play("click GameSceneManager goToLevelSelection", "click LevelLockManager startLevel " + level, "wait 0.2");
		if (ready)
			Play("click GameManager readForGame");
	}

	static GameObject Obj(string name) => Host.Find(name);
	static bool On(string name) => Obj(name).activeSelf;
	/// <summary>
	/// The first matching component on an active object, or null if there is none.
	/// </summary>
	static T Get<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
	static (bool, float, bool) Menu(string name) => (On(name), Time.timeScale, TimeManager.isTimerPaused);
	static bool[] Stars(string name) => Enumerable.Range(1, 3).Select(i => On(name + i)).ToArray();
	/// <summary>
	/// A pair of (interactable, Lock active), with Lock taken as child 1 of the button.
	/// </summary>
	static (bool, bool) LevelButton(string name) => (Obj(name).GetComponent<Button>().interactable, Obj(name).transform.GetChild(1).gameObject.activeSelf);
	/// <summary>
	/// PlayerPrefs.All is sorted by key, so the string has a fixed order.
	/// </summary>
	static string Prefs() => string.Join(",", PlayerPrefs.All.Select(p => p.Key + "=" + p.Value));
	static string View() => string.Join(",", new[] { "RCCCamera", "Camera1", "Camera2", "Camera3" }.Where(On));

	static string Open()
	{
		var canvas = Obj("Canvas").transform;
		return string.Join(",", Enumerable.Range(0, canvas.childCount).Select(canvas.GetChild).Select(t => t.gameObject).Where(g => g.activeSelf).Select(g => g.name));
	}

	/// <summary>
	/// expected: names, each followed by + for active or - for inactive.
	/// </summary>
	static void States(string expected) =>
		Assert.Equal(expected, string.Join(" ", expected.Split(' ').Select(s => s[..^1]).Select(n => n + (On(n) ? "+" : "-"))));

	/// <summary>
	/// Each click leaves exactly one panel open; with Scene set to 2, a reload opens LevelSelection
	/// instead of StartMenu.
	/// </summary>
	[Fact]
	public void MenuPanelsShowOneAtATime()
	{
		Assert.Equal("StartMenu", Open());
		foreach (var (method, panel) in new[] { ("goToShop", "Shop"), ("goToLevelSelection", "LevelSelection"), ("MainMenu", "StartMenu"), ("goToLoading", "Loading") }) {
			Play("click GameSceneManager " + method);
			Assert.Equal(panel, Open());
		}
		GameManager.Scene = 2;
		Application.LoadLevel("AllScenes");
		Play("wait 0.1");
		Assert.Equal("LevelSelection", Open());
	}

	[Fact]
	public void StartMenuActions()
	{
		// The time scale is left at 0.3 before loading, so the check shows the start menu
		// restoring 1.
		Time.timeScale = 0.3f;
		Application.LoadLevel("startMenu");
		Play("wait 0.1");
		Assert.Equal(1f, Time.timeScale);
		bool quit = false;
		Action onQuit = () => quit = true;
		Application.quitting += onQuit;
		PlayerPrefs.SetString("playerName", "someone");
		var printed = Printed("click MainMenuManager openThisLink http://localhost/more", "click MainMenuManager getUserName",
			"click MainMenuManager quitGame", "click MainMenuManager gotoLevel shop", "wait 0.1");
		Application.quitting -= onQuit;
		Assert.Contains("http://localhost/more", printed);
		// GetString gives "" for a missing key, so this passes once getUserName has cleared the
		// saved name.
		Assert.Equal("", PlayerPrefs.GetString("playerName"));
		Assert.True(quit);
		Assert.Equal("shop", SceneManager.activeScene);
	}

	[Fact]
	public void LevelSelectionShowsLocksAndStars()
	{
		// The key is spelt as the game reads it; a saved star count of 2 shows the first two
		// stars.
		PlayerPrefs.SetInt("levelThere", 1);
		PlayerPrefs.SetInt("levelThreeStars", 2);
		Play("click GameSceneManager goToLevelSelection", "wait 0.1");
		Assert.Equal((true, false), LevelButton("Level3"));
		Assert.Equal((false, true), LevelButton("Level2"));
		Assert.Equal(new[] { true, true, false }, Stars("LevelThreeStar"));
		Play("click LevelLockManager startLevel 2");
		Assert.Equal((2, "Loading"), (PlayerPositionManager.currentLevel, Open()));
	}

	[Fact]
	public void RewardedVideoUnlocksAtOnce()
	{
		// The ad callback runs inside showVideo, so the unlock needs no wait.
		Play("click GameSceneManager goToLevelSelection", "wait 0.1", "click LevelLockManager UnlockVideo 4");
		Assert.Equal(1, PlayerPrefs.GetInt("levelFour"));
		Assert.Equal((true, false), LevelButton("Level4"));
	}

	[Fact]
	public void LevelSelectionLeadsToStartMenuAndShop()
	{
		Play("click GameSceneManager goToLevelSelection", "click LevelLockManager backToMain", "wait 0.1");
		Assert.Equal("startMenu", SceneManager.activeScene);
		Play("click MainMenuManager gotoLevel AllScenes", "wait 0.1", "click GameSceneManager goToLevelSelection", "click LevelLockManager backToShop", "wait 0.1");
		Assert.Equal("shop", SceneManager.activeScene);
	}

	[Fact]
	public void LoadingScreenFollowsTheLoad()
	{
		var music = Obj("MenuMusic");
		Play("click GameSceneManager goToLevelSelection", "click LevelLockManager startLevel 0");
		// A destroyed object converts to false.
		Assert.False(music);
		var loading = Get<LoadingManager>();
		// After three frames the slider reads 0.6 and the scene is unchanged; one more frame,
		// since 0.04 s rounds to one, shows 0.9 and switches to GamePlay.
		Play("wait 0.1");
		Assert.Equal((0.6f, "Loading", "AllScenes"), (loading.loadingSlider.value, loading.loadingText.text, SceneManager.activeScene));
		Play("wait 0.04");
		Assert.Equal((0.9f, "Almost Ready", "GamePlay"), (loading.loadingSlider.value, loading.loadingText.text, SceneManager.activeScene));
	}

	[Fact]
	public void LevelStartsWithItsObjective()
	{
		ToLevel(1, false);
		Assert.Equal("在时间结束前到达终点", Get<GameManager>().objText.text);
		Assert.Equal((true, 0.01f, true), Menu("ObjectiveMenu"));
		Play("click GameManager readForGame");
		Assert.Equal((false, 1f, false), Menu("ObjectiveMenu"));
	}

	[Fact]
	public void PauseAndResume()
	{
		ToLevel(0);
		Play("click GameManager pauseGame");
		Assert.Equal((true, 0.01f, true), Menu("PauseMenu"));
		Play("click GameManager resumeGame");
		Assert.Equal((false, 1f, false), Menu("PauseMenu"));
	}

	[Fact]
	public void RestartLoadsTheSameLevelAgain()
	{
		ToLevel(3);
		// 0.07 s is two frames, still on the loading panel; 0.2 s more reaches GamePlay with the
		// same level's objective.
		Play("click GameManager restartGame", "wait 0.07");
		Assert.Equal((1, "Loading"), (GameManager.Scene, Open()));
		Play("wait 0.2");
		Assert.Equal(("GamePlay", "穿过城市到达目的地"), (SceneManager.activeScene, Get<GameManager>().objText.text));
	}

	[Fact]
	public void TimesUpWhenTheLevelsTimeRunsOut()
	{
		// Level 1's time lies between 129 and 131 seconds of frames.
		ToLevel(1);
		Play("wait 129");
		Assert.False(On("TimesUp"));
		Play("wait 2");
		Assert.Equal((true, 0.01f), (On("TimesUp"), Time.timeScale));
	}

	[Fact]
	public void HealthAtTwoOrBelowFailsTheLevel()
	{
		ToLevel(0);
		// Health 3 changes the value but fails nothing within 3 s; health 2 shows the failed menu
		// after 2.4 to 2.6 s.
		Play("health 3", "wait 3");
		Assert.False(On("LevelFailedMenu"));
		Play("health 2", "wait 2.4");
		Assert.False(On("LevelFailedMenu"));
		Play("wait 0.2");
		Assert.Equal((true, 0.01f), (On("LevelFailedMenu"), Time.timeScale));
	}

	[Fact]
	public void OpponentWinningSlowsTimeUnlessThePlayerArrived()
	{
		ToLevel(0);
		// The slowdown is lifted by resume; once the vehicle has reached the destination, the call
		// leaves the scale at 1.
		Play("click GameManager oppnentWon");
		Assert.Equal(0.3f, Time.timeScale);
		Play("click GameManager resumeGame", "collide Destination Vehicle", "click GameManager oppnentWon");
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void ReachingTheDestinationRunsTheFinish()
	{
		ToLevel(0);
		// The vehicle is only active after the 3.1 s change. From the trigger, the body turns
		// kinematic between 0.9 and 1.1 s, and the complete menu opens between 6.9 and 7.1 s.
		Play("click GamePlayController OnClickRoboToVehical", "wait 3.1", "trigger Destination Vehicle");
		States("DestinationCamera+ CarCamera- FireWorks+");
		Assert.Equal("levelComplete", Get<GameManager>().mAudioSource.clip.name);
		var truck = Obj("Vehicle").GetComponent<Rigidbody>();
		Play("wait 0.9");
		Assert.False(truck.isKinematic);
		Play("wait 0.2");
		Assert.True(truck.isKinematic);
		Play("wait 5.8");
		Assert.False(On("LevelCompleteMenu"));
		Play("wait 0.2");
		Assert.True(On("LevelCompleteMenu"));
	}

	[Fact]
	public void ContactsFromOtherTagsDoNothingAndACollisionCompletesAtOnce()
	{
		ToLevel(0);
		// Robot is untagged, not "Player", so neither contact starts the finish even after 8 s.
		Play("trigger Destination Robot", "collide Destination Robot", "wait 8");
		States("FireWorks- LevelCompleteMenu-");
		Play("collide Destination Vehicle");
		States("LevelCompleteMenu+");
	}

	[Fact]
	public void LevelCompleteAwardsCashStarsAndTheNextLevel()
	{
		ToLevel(0);
		// Repeated contacts pay once: 1000, not more. Arriving with nearly all the time left gives
		// three stars.
		Play("trigger Destination Vehicle", "collide Destination Vehicle", "collide Destination Vehicle", "wait 7.1");
		Assert.Equal("赚取现金 1000", Get<GameManager>().cashEarn.text);
		Assert.Equal(new[] { true, true, true }, Stars("Star"));
		Assert.Equal("levelOneStars=3,levelTwo=1,playerCash=1000", Prefs());
	}

	[Fact]
	public void TheLastLevelPaysMostAndUnlocksNothing()
	{
		// Starting from 500, the tenth level adds 10000, and no next-level key is written.
		PlayerPrefs.SetInt("playerCash", 500);
		ToLevel(9);
		Play("collide Destination Vehicle");
		Assert.Equal("levelTenStars=3,playerCash=10500", Prefs());
	}

	[Fact]
	public void StarsFollowTheTimeLeft()
	{
		// The cases fit a 120 s level time: more than 80 s left until 40 s have passed, more than
		// 40 s until 80. Each case reloads AllScenes so a fresh timer starts.
		foreach (var (seconds, stars) in new[] { (39, 3), (41, 2), (79, 2), (81, 1) }) {
			Application.LoadLevel("AllScenes");
			Play("wait 0.1");
			ToLevel(0);
			Play("wait " + seconds, "collide Destination Vehicle");
			Assert.Equal(stars, PlayerPrefs.GetInt("levelOneStars"));
		}
	}

	[Fact]
	public void NextLevelOpensLevelSelectionWithTheUnlockAndStars()
	{
		ToLevel(0);
		Play("collide Destination Vehicle");
		// Both values are reset first, so the expected preferences prove nextLevel writes them
		// again.
		PlayerPrefs.SetInt("playerCash", 0);
		PlayerPrefs.SetInt("levelTwo", 0);
		Play("click GameManager nextLevel", "wait 0.1");
		Assert.Equal((2, 1, "LevelSelection"), (GameManager.Scene, PlayerPositionManager.currentLevel, Open()));
		Assert.Equal("levelOneStars=3,levelTwo=1,playerCash=1000", Prefs());
		Assert.Equal((true, false), LevelButton("Level2"));
		Assert.Equal(new[] { true, true, true }, Stars("LevelOneStar"));
	}

	[Fact]
	public void BackToMainOpensTheStartMenu()
	{
		ToLevel(0);
		Play("click GameManager pauseGame", "click GameManager backToMain", "wait 0.1");
		Assert.Equal((0, "StartMenu", 1f), (GameManager.Scene, Open(), Time.timeScale));
	}

	[Fact]
	public void RobotAndVehicleTransform()
	{
		ToLevel(0);
		var play = Get<GamePlayController>();
		Assert.Contains("pressed", Printed("click GamePlayController Test"));
		// At once the robot hides; after 1.8 s the phase object hides; by 3.1 s the vehicle is
		// active and the map follows it; 0.7 s later the phase objects return.
		Play("click GamePlayController OnClickRoboToVehical");
		States("Robot- RobotToVehicle+ AimCanvas- Health- CarPower+ RobotPower-");
		Assert.Equal(("change", null), (play.RobotAnimator.lastTrigger, play.RobotToVehical.transform.parent));
		Play("wait 1.8");
		States("RobotPhase-");
		Play("wait 1.3");
		States("Vehicle+ CarCamera+ RobotCamera- MobileUI- RobotToVehicle- VehicleControls+ RobotControls- Health+");
		Assert.Equal((play.VehicalParentReff.transform, play.Vehical.transform), (play.Robot.transform.parent, play.map.playerTransform));
		Play("wait 0.7");
		States("RobotPhase+ VehiclePhase+");

		Play("click GamePlayController OnclickVehicleToRobot");
		States("Vehicle- VehicleToRobot+ Health- CarPower- RobotPower+");
		Assert.Equal("change", play.CarAnimator.lastTrigger);
		Play("wait 1.6");
		States("VehiclePhase-");
		Play("wait 1.5");
		States("Robot+ VehicleToRobot- RobotCamera+ CarCamera- VehicleControls- RobotControls+ MobileUI+ AimCanvas+ Health+");
		Assert.Equal((play.RobotParentReff.transform, play.Robot.transform), (play.Vehical.transform.parent, play.map.playerTransform));
	}

	[Fact]
	public void FireSpawnsABulletAtEachGun()
	{
		ToLevel(0);
		Play("click GamePlayController FireBullet");
		var bullets = SceneManager.objects.Where(g => g.name == "Bullet(Clone)");
		// Each bullet appears at its gun; a force on a non-kinematic body becomes its velocity,
		// 100000 along forward.
		Assert.Equal(new[] { "(-1, 1, 0) (0, 0, 100000)", "(1, 1, 0) (0, 0, 100000)" },
			bullets.Select(b => b.transform.position + " " + b.GetComponent<Rigidbody>().velocity));
	}

	[Fact]
	public void EnemiesLoseTheirTargetForSevenSeconds()
	{
		ToLevel(0);
		var enemies = UnityEngine.Object.FindObjectsOfType<EnemyShoot>();
		// setTarget clears every enemy's target; it is still null at 6.9 s and back on the
		// vehicle, the active form, by 7.1 s.
		Play("click GamePlayController OnClickRoboToVehical", "wait 3.1", "click GamePlayController setTarget", "wait 6.9");
		Assert.All(enemies, e => Assert.Null(e.getPlayer));
		Play("wait 0.2");
		Assert.All(enemies, e => Assert.Equal(Obj("Vehicle").transform, e.getPlayer));
	}

	[Fact]
	public void CameraViews()
	{
		ToLevel(0);
		// All four views stay on until between 1.9 and 2.1 s, then only RCCCamera remains.
		Play("wait 1.9");
		Assert.Equal("RCCCamera,Camera1,Camera2,Camera3", View());
		Play("wait 0.2");
		Assert.Equal("RCCCamera", View());
		foreach (var (method, view) in new[] { ("LeftCameraActive", "Camera1"), ("RightCameraActive", "Camera2"), ("UpCameraActive", "Camera3"), ("DownCameraActive", "RCCCamera") }) {
			Play("click CameraController " + method);
			Assert.Equal(view, View());
		}
	}

	[Fact]
	public void MiddleButtonCyclesAndRestartsAtLeft()
	{
		ToLevel(0);
		Play("wait 2.1");
		// Select is lazy, so the clicks happen as string.Join walks the views, in order.
		var views = Enumerable.Range(0, 6).Select(_ => {
			Play("click CameraController MiddlePressed");
			return View();
		});
		Assert.Equal("RCCCamera Camera1 Camera3 Camera2 RCCCamera Camera1", string.Join(" ", views));
	}

	[Fact]
	public void DragPansTheShopCamera()
	{
		Application.LoadLevel("shop");
		// A press at x 500, one frame, then the pointer at 600: after three more frames the camera
		// is at x 0.6.
		Play("wait 0.1", "mouse 500 300 down", "wait 0.04", "mouse 600 300", "wait 0.1");
		Assert.Equal(0.6, Camera.main.transform.position.x, 4);
	}

	[Fact]
	public void DragStopsAtTheBoundsAndNeedsTheButton()
	{
		Application.LoadLevel("shop");
		// Without the button held the camera does not move. Held, it stops within a frame's travel
		// of x 10; "up" followed by "down" starts a new drag, which stops near -10.
		Play("wait 0.1", "mouse 900 300", "wait 0.1");
		Assert.Equal(0, Camera.main.transform.position.x);
		Play("mouse 500 300 down", "wait 0.04", "mouse 600 300", "wait 3");
		Assert.InRange(Camera.main.transform.position.x, 10, 10.21);
		Play("mouse 600 300 up", "mouse 600 300 down", "wait 0.04", "mouse 500 300", "wait 6");
		Assert.InRange(Camera.main.transform.position.x, -10.21, -10);
	}

	[Fact]
	public void SuspensionFollowsTheWheel()
	{
		ToLevel(0);
		Play("click GamePlayController OnClickRoboToVehical", "wait 3.1", "move Wheel 0 0.5 0", "wait 0.04");
		// A wheel at local y 0.5 puts the suspension at 0.82 one frame later.
		Assert.Equal(0.82, Obj("Suspension").transform.localPosition.y, 4);
	}
}
