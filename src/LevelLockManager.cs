/*
 * Builds the level selection screen from PlayerPrefs. Awake reads nine unlock flags and ten star
 * counts. Start copies the flags into levelLocks, enables or disables the buttons, then lights the
 * earned stars for each level. UnlockVideo sets a flag inside the ADManager callback and runs the
 * same refresh again. startLevel stores the chosen level for GameManager and switches to the
 * loading panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelLockManager : MonoBehaviour {
	public GameObject[] OnStarsLevelOne;
	public GameObject[] OnStarsLevelTwo;
	public GameObject[] OnStarsLevelThree;
	public GameObject[] OnStarsLevelFour;
	public GameObject[] OnStarsLevelFive;
	public GameObject[] OnStarsLevelSix;
	public GameObject[] OnStarsLevelSeven;
	public GameObject[] OnStarsLevelEight;
	public GameObject[] OnStarsLevelNine;
	public GameObject[] OnStarsLevelTen;

	int levelOneStars;
	int levelTwoStars;
	int levelThreeStars;
	int levelFourStars;
	int levelFiveStars;
	int levelSixStars;
	int levelSevenStars;
	int levelEightStars;
	int levelNineStars;
	int levelTenStars;

	int levelTwo;
	int levelThere;
	int levelFour;
	int levelFive;
	int levelSix;
	int levelSeven;
	int levelEight;
	int levelNine;
	int levelTen;

	public GameObject[] buttons;
	/// <summary>
	/// Slot i holds the flag of level i+2 and is applied to buttons[i]; for example, levelLocks[0]
	/// comes from levelTwo. The first level has no slot and is never locked here.
	/// </summary>
	int [] levelLocks = new int[9];


	public GameObject loadingScene;
	public GameObject levelSelectionScene;

	void Awake()
	{
		levelTwo = PlayerPrefs.GetInt ("levelTwo");
		levelThere = PlayerPrefs.GetInt ("levelThere");
		levelFour = PlayerPrefs.GetInt ("levelFour");
		levelFive = PlayerPrefs.GetInt ("levelFive");
		levelSix = PlayerPrefs.GetInt ("levelSix");
		levelSeven = PlayerPrefs.GetInt ("levelSeven");
		levelEight = PlayerPrefs.GetInt ("levelEight");
		levelNine = PlayerPrefs.GetInt ("levelNine");
		levelTen = PlayerPrefs.GetInt ("levelTen");

		gettingStarValues ();

	}

	void Start () {
	
		levelLocks [0] = levelTwo;
		levelLocks [1] = levelThere;
		levelLocks [2] = levelFour;
		levelLocks [3] = levelFive;
		levelLocks [4] = levelSix;
		levelLocks [5] = levelSeven;
		levelLocks [6] = levelEight;
		levelLocks [7] = levelNine;
		levelLocks [8] = levelTen;


		lockUnlock ();

		allLevelStars ();

	}

	void lockUnlock()
	{
		for (int i = 0; i < levelLocks.Length; i++) {
			// A flag of 0, which GetInt also returns for a missing key, disables the button. Any
			// other value enables it and hides its second child.
			if (levelLocks [i] == 0) {

				buttons [i].transform.GetComponent<Button> ().interactable = false;
			} else {

				buttons [i].transform.GetComponent<Button> ().interactable = true;
				// Each button needs at least two children.
				buttons [i].transform.GetChild (1).gameObject.SetActive (false);
			}
		}
	}

	public  void startLevel(int levelNumber)
	{
		// GameManager uses this as a 0-based index, so the caller passes 0 for the first level.
		PlayerPositionManager.currentLevel = levelNumber;
		loadingScene.SetActive (true);
		levelSelectionScene.SetActive (false);
	}

	public void backToMain()
	{
		Application.LoadLevel ("startMenu");
	}


	void gettingStarValues()
	{
		levelOneStars = PlayerPrefs.GetInt ("levelOneStars");

		Debug.Log (levelOneStars+" This is we get from Prefs for stars");
		levelTwoStars= PlayerPrefs.GetInt ("levelTwoStars");
		levelThreeStars= PlayerPrefs.GetInt ("levelThreeStars");
		levelFourStars= PlayerPrefs.GetInt ("levelFourStars");
		levelFiveStars = PlayerPrefs.GetInt ("levelFiveStars");
		levelSixStars= PlayerPrefs.GetInt ("levelSixStars");
		levelSevenStars= PlayerPrefs.GetInt ("levelSevenStars");
		levelEightStars = PlayerPrefs.GetInt ("levelEightStars");
		levelNineStars= PlayerPrefs.GetInt ("levelNineStars");
		levelTenStars= PlayerPrefs.GetInt ("levelTenStars");
	}

	void allLevelStars()
	{
		
		starRecieved (OnStarsLevelOne, levelOneStars);
		starRecieved (OnStarsLevelTwo, levelTwoStars);
		starRecieved (OnStarsLevelThree, levelThreeStars);
		starRecieved (OnStarsLevelFour, levelFourStars);
		starRecieved (OnStarsLevelFive, levelFiveStars);
		starRecieved (OnStarsLevelSix, levelSixStars);
		starRecieved (OnStarsLevelSeven, levelSevenStars);
		starRecieved (OnStarsLevelEight, levelEightStars);
		starRecieved (OnStarsLevelNine, levelNineStars);
		starRecieved (OnStarsLevelTen, levelTenStars);
	}

	/// <summary>
	/// Lights the first number entries, so number must not exceed the array length, and 0 or less
	/// lights none. Stars are only turned on here, never off.
	/// </summary>
	public void starRecieved(GameObject[] OnStarsArray ,int number)
	{
		for (int i = 0; i < number; i++) {
			OnStarsArray [i].SetActive (true);
		}

	}

	public void backToShop()
	{
		Application.LoadLevel ("shop");
	}

	/// <summary>
	/// Takes the 1-based level number, 2 to 10, unlike startLevel's 0-based index. Any other value
	/// sets nothing but still refreshes the screen.
	/// </summary>
	public void UnlockVideo(int i)
	{
		// Everything in the lambda runs only when ADManager calls it back.
		ADManager._instance.showVideo (()=>{
			print (i);
			switch(i)
			{
				case 2:
					PlayerPrefs.SetInt ("levelTwo", 1);
					break;
				case 3:
					PlayerPrefs.SetInt ("levelThere", 1);

					break;
				case 4:
					PlayerPrefs.SetInt ("levelFour", 1);

					break;
				case 5:
					PlayerPrefs.SetInt ("levelFive", 1);

					break;
				case 6:
					PlayerPrefs.SetInt ("levelSix", 1);

					break;
				case 7:
					PlayerPrefs.SetInt ("levelSeven", 1);
					break;
				case 8:
					PlayerPrefs.SetInt ("levelEight", 1);

					break;
				case 9:
					PlayerPrefs.SetInt ("levelNine", 1);

					break;
				case 10:
					PlayerPrefs.SetInt ("levelTen", 1);

					break;
			}

			// The flags are read back and copied into levelLocks again, so lockUnlock sees the new
			// value without a scene reload.
			levelTwo = PlayerPrefs.GetInt ("levelTwo");
			print (levelTwo);
			levelThere = PlayerPrefs.GetInt ("levelThere");
			levelFour = PlayerPrefs.GetInt ("levelFour");
			levelFive = PlayerPrefs.GetInt ("levelFive");
			levelSix = PlayerPrefs.GetInt ("levelSix");
			levelSeven = PlayerPrefs.GetInt ("levelSeven");
			levelEight = PlayerPrefs.GetInt ("levelEight");
			levelNine = PlayerPrefs.GetInt ("levelNine");
			levelTen = PlayerPrefs.GetInt ("levelTen");

			levelLocks [0] = levelTwo;
			levelLocks [1] = levelThere;
			levelLocks [2] = levelFour;
			levelLocks [3] = levelFive;
			levelLocks [4] = levelSix;
			levelLocks [5] = levelSeven;
			levelLocks [6] = levelEight;
			levelLocks [7] = levelNine;
			levelLocks [8] = levelTen;


			lockUnlock ();

			allLevelStars ();

		},null);
	}

}
