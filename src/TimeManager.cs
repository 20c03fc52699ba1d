using UnityEngine;

/// <summary>
/// Level timer: counts the current level's time from CymeVoStudio down while it is not paused,
/// calls time's up when it runs out, and turns the time left into stars.
/// </summary>
public class TimeManager : MonoBehaviour {

	/// <summary>
	/// Static so GameManager's menus can pause the timer.
	/// </summary>
	public static bool isTimerPaused;

	private GameManager mGameManager;

	float levelTime;
	float timeLeft;
	bool isTimeUp;

	void Start () {
		mGameManager = FindObjectOfType<GameManager> ();
		levelTime = mGameManager.mCymeVo.levelTimes [PlayerPositionManager.currentLevel];
		timeLeft = levelTime;
	}

	void Update () {
		if (isTimerPaused || isTimeUp)
			return;

		timeLeft = timeLeft - Time.deltaTime;
		if (timeLeft <= 0) {
			timeLeft = 0;
			isTimeUp = true;
			mGameManager.timesUpNow ();
		}
	}

	/// <summary>
	/// 3 stars with more than two thirds of the level's time left, 2 with more than one third,
	/// else 1; never more than the three stars of the complete menu.
	/// </summary>
	public int givingStars()
	{
		if (timeLeft > levelTime * 2 / 3)
			return 3;
		if (timeLeft > levelTime / 3)
			return 2;
		return 1;
	}

	public void setPlayerCash()
	{
		PlayerPrefs.SetInt ("playerCash", GameManager.PLAYER_CASH);
	}
}
