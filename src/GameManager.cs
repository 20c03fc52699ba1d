/*
 * Runs one level's flow: objective screen, pause, failure, completion and return to the menus.
 * Pauses slow time to 0.01 rather than stopping it and set TimeManager.isTimerPaused. On
 * completion it awards cash, shows and saves the stars from TimeManager, and writes unlock flags
 * to PlayerPrefs. The static Scene tells the menu scene which panel to open after AllScenes loads,
 * and PlayerPositionManager.currentLevel selects the level throughout.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {
	public Slider healthBar;
	public CymeVoStudio mCymeVo;

	public AudioSource mAudioSource;

	public AudioClip bgMusic;
	public AudioClip levelCompleteSound;

	private int starsRecieved;
	public GameObject[] onStars;

	public TimeManager mTimeManager;

	/// <summary>
	/// Set to false in Awake and to true by levelComplete. It makes completion run once per load
	/// and stops oppnentWon from slowing time after the player has finished.
	/// </summary>
	private bool isPlayerReached;

	public PlayerPositionManager mPlayerPosManager;

	public Text cashEarn;

	/// <summary>
	/// Static copy of the saved cash. Start loads it, and cashEarned writes it back to PlayerPrefs
	/// each time it adds to it.
	/// </summary>
	public static int PLAYER_CASH;

	public GameObject pauseMenu;
	public GameObject levelFailedMenu;
	public GameObject levelCompleteMenu;
	public GameObject timesUp;
	/// <summary>
	/// GameSceneManager.Start reads this after AllScenes loads: 0 opens the main menu, 1 the
	/// loading panel, 2 level selection.
	/// </summary>
	public static int Scene = 0;

	public GameObject objectiveMenu;

	public Text objText;


	float t;
	public static int isBannerCalled = 0;

	void Awake()
	{
		// Reset here because pause and failure screens leave timeScale at 0.01, and timeScale is
		// global and survives scene loads.
		Time.timeScale = 1;

		pauseMenu.SetActive (false);
		levelFailedMenu.SetActive (false);
		levelCompleteMenu.SetActive (false);
		objectiveMenu.SetActive (false);

		timesUp.SetActive (false);



		isPlayerReached = false;
		// Runs in Awake so the text is set before Start opens the objective menu. A level outside
		// 0 to 9 leaves the text unchanged.
		objectiveSetter (PlayerPositionManager.currentLevel);

	}
	void Start () {

		PLAYER_CASH = PlayerPrefs.GetInt ("playerCash");

		hideOnStars ();

		showObjectives ();
		mAudioSource.clip = bgMusic;
		mAudioSource.Play ();



	}
	void Update () {
	
	}


	public void showObjectives()
	{
		// 0.01 runs the game at one hundredth speed rather than freezing it. The timer is paused
		// separately through the static flag.
		Time.timeScale = 0.01f;
		objectiveMenu.SetActive (true);
		TimeManager.isTimerPaused = true;
	}

	public void readForGame()
	{
		Time.timeScale = 1;
		hideObjective ();
	}

	public void hideObjective()
	{
		objectiveMenu.SetActive (false);
		Time.timeScale = 1;
		TimeManager.isTimerPaused = false;
	}
	public void pauseGame()
	{
		pauseMenu.SetActive (true);
		Time.timeScale = 0.01f;
		TimeManager.isTimerPaused = true;
	}
	public void resumeGame()
	{
		pauseMenu.SetActive (false);
		Time.timeScale = 1;
		TimeManager.isTimerPaused = false;
	}
	public void restartGame()
	{
		// Scene 1 makes GameSceneManager open the loading panel once AllScenes loads.
		Scene = 1;
		Application.LoadLevel ("AllScenes");
	}

	public void timesUpNow()
	{
		this.timesUp.SetActive (true);
		Time.timeScale = 0.01f;
	}
	public void levelFailed()
	{
		this.levelFailedMenu.SetActive (true);
		Time.timeScale = 0.01f;
}

	/// <summary>
	/// Slows time to 0.3 only while the player has not reached the destination.
	/// </summary>
	public void oppnentWon()
	{
		if(!isPlayerReached)
			Time.timeScale = 0.3f;
	}

	public void GameFailed()
	{
		// Schedules failure 2.5 scaled seconds later once health is at or below 2. Each call made
		// while health stays low schedules another.
		if (healthBar.value <= 2) {
			Invoke ("levelFailed", 2.5f);
		}
	}
	/// <summary>
	/// Cash is awarded and the next level unlocked from currentLevel, which runs from 0 to 9;
	/// values outside that range change nothing. Only the first call after the level loads counts.
	/// </summary>
	public void levelComplete()
	{
		if (isPlayerReached)
			return;
		levelCompleteMenu.SetActive (true);
		cashEarned (PlayerPositionManager.currentLevel);
		isPlayerReached = true;
		// Must be set before savingStarsToPrefs, which saves this field rather than a parameter.
		starsRecieved = mTimeManager.givingStars ();
		showOnStars (starsRecieved);
		savingStarsToPrefs (PlayerPositionManager.currentLevel);
		unlockLevels (PlayerPositionManager.currentLevel);

	}

	public void playLevelCompleteSounds()
	{
		mAudioSource.clip = levelCompleteSound;
		mAudioSource.Play ();
	}
	void showOnStars(int number)
	{
		// number must not exceed onStars.Length.
		for (int i = 0; i < number; i++) {
			
			onStars [i].SetActive (true);
		}
	}
	void hideOnStars()
	{
		for (int i = 0; i < onStars.Length; i++) {

			onStars [i].SetActive (false);
		}
		
	}

	/// <summary>
	/// Maps level index 0 to 9 to its own stars key, and any other index saves nothing. Level 2,
	/// for example, stores starsRecieved under levelThreeStars.
	/// </summary>
	void savingStarsToPrefs(int number)
	{
		switch (number) {
		case 0:
			PlayerPrefs.SetInt("levelOneStars",starsRecieved);

			break;
		case 1:
			PlayerPrefs.SetInt("levelTwoStars",starsRecieved);

			break;
		case 2:
			PlayerPrefs.SetInt("levelThreeStars",starsRecieved);
			break;
		case 3:
			PlayerPrefs.SetInt("levelFourStars",starsRecieved);

			break;
		case 4:
			PlayerPrefs.SetInt("levelFiveStars",starsRecieved);

			break;
		case 5:
			PlayerPrefs.SetInt("levelSixStars",starsRecieved);

			break;
		case 6:
			PlayerPrefs.SetInt("levelSevenStars",starsRecieved);

			break;
		case 7:
			PlayerPrefs.SetInt("levelEightStars",starsRecieved);

			break;
		case 8:
			PlayerPrefs.SetInt("levelNineStars",starsRecieved);

			break;
		case 9:
			PlayerPrefs.SetInt("levelTenStars",starsRecieved);

			break;
		}
	}

	void objectiveSetter(int number)
	{
		switch (number) {
		case 0:
			objText.text = mCymeVo.levelObjectives [0];
			break;
		case 1:
			objText.text = mCymeVo.levelObjectives [1];
			break;
		case 2:
			objText.text = mCymeVo.levelObjectives [2];
			break;
		case 3:
			objText.text = mCymeVo.levelObjectives [3];
			break;
		case 4:
			objText.text = mCymeVo.levelObjectives [4];
			break;
		case 5:
			objText.text = mCymeVo.levelObjectives [5];
			break;
		case 6:
			objText.text = mCymeVo.levelObjectives [6];
			break;
		case 7:
			objText.text = mCymeVo.levelObjectives [7];
			break;
		case 8:
			objText.text = mCymeVo.levelObjectives [8];
			break;
		case 9:
			objText.text = mCymeVo.levelObjectives [9];
			break;
		}
	}

	/// <summary>
	/// Completing level n sets the flag of level n+1 to 1, and level 9 unlocks nothing. The key
	/// names must match the ones LevelLockManager reads, including levelThere.
	/// </summary>
	void unlockLevels(int number)
	{
		print ("unlock======="+number);
		switch (number) {
		case 0:
			print ("unlock===!!!!"+number);
			PlayerPrefs.SetInt ("levelTwo", 1);
			break;
		case 1:
			PlayerPrefs.SetInt ("levelThere", 1);

			break;
		case 2:
			PlayerPrefs.SetInt ("levelFour", 1);

			break;
		case 3:
			PlayerPrefs.SetInt ("levelFive", 1);

			break;
		case 4:
			PlayerPrefs.SetInt ("levelSix", 1);

			break;
		case 5:
			PlayerPrefs.SetInt ("levelSeven", 1);
			break;
		case 6:
			PlayerPrefs.SetInt ("levelEight", 1);

			break;
		case 7:
			PlayerPrefs.SetInt ("levelNine", 1);

			break;
		case 8:
			PlayerPrefs.SetInt ("levelTen", 1);

			break;
		case 9:

			break;
		}
	}
	/// <summary>
	/// Awards a fixed sum per level, from 1000 for level 0 to 10000 for level 9, adds it to
	/// PLAYER_CASH and saves at once. With 2500 saved, level 3 leaves 5500.
	/// </summary>
	void cashEarned(int number)
	{
		switch (number) {
		case 0: 
			cashEarn.text = "赚取现金 " + 1000;
			PLAYER_CASH = PLAYER_CASH + 1000;
			PlayerPrefs.SetInt ("playerCash",PLAYER_CASH);
			break;
		case 1:
			cashEarn.text = "赚取现金 " + 1500;
			PLAYER_CASH = PLAYER_CASH + 1500;
			PlayerPrefs.SetInt ("playerCash",PLAYER_CASH);
			break;
		case 2:
			cashEarn.text = "赚取现金 " + 2000;
			PLAYER_CASH = PLAYER_CASH + 2000;
			PlayerPrefs.SetInt ("playerCash",PLAYER_CASH);
			break;
		case 3:
			cashEarn.text = "赚取现金 " + 3000;
			PLAYER_CASH = PLAYER_CASH + 3000;
			PlayerPrefs.SetInt ("playerCash",PLAYER_CASH);
			break;
		case 4:
			cashEarn.text = "赚取现金 " + 4000;
			PLAYER_CASH = PLAYER_CASH + 4000;
			PlayerPrefs.SetInt ("playerCash",PLAYER_CASH);
			break;
		case 5:
			cashEarn.text = "赚取现金 " + 5000;
			PLAYER_CASH = PLAYER_CASH + 5000;
			PlayerPrefs.SetInt ("playerCash",PLAYER_CASH);
			break;
		case 6:
			cashEarn.text = "赚取现金 " + 5500;
			PLAYER_CASH = PLAYER_CASH + 5500;
			PlayerPrefs.SetInt ("playerCash",PLAYER_CASH);
			break;
		case 7:
			cashEarn.text = "赚取现金 " + 6000;
			PLAYER_CASH = PLAYER_CASH + 6000;
			PlayerPrefs.SetInt ("playerCash",PLAYER_CASH);
			break;
		case 8:
			cashEarn.text = "赚取现金 " + 7000;
			PLAYER_CASH = PLAYER_CASH + 7000;
			PlayerPrefs.SetInt ("playerCash",PLAYER_CASH);
			break;
		case 9:
			cashEarn.text = "赚取现金 "+ 10000;
			PLAYER_CASH = PLAYER_CASH + 10000;
			PlayerPrefs.SetInt ("playerCash",PLAYER_CASH);
			break;
		}
	}
	/// <summary>
	/// unlockLevels only rewrites the flag levelComplete already set. currentLevel then advances,
	/// and Scene 2 opens level selection after the reload.
	/// </summary>
	public void nextLevel()
	{
		Scene = 2;
		mTimeManager.setPlayerCash ();
		levelCompleteMenu.SetActive (false);
		Time.timeScale = 1;
		unlockLevels (PlayerPositionManager.currentLevel);
		PlayerPositionManager.currentLevel = PlayerPositionManager.currentLevel + 1;
		Application.LoadLevel ("AllScenes");

	}
	public void backToMain()
	{
		Scene = 0;
		// Scene 0 makes AllScenes open its main panel, and isBannerCalled is also cleared.
		isBannerCalled = 0;
		Application.LoadLevel ("AllScenes");
	}



}
