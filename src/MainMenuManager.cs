using UnityEngine;

/// <summary>
/// Start menu actions: opening links, loading scenes, and quitting.
/// </summary>
public class MainMenuManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Clears any slowed time scale left over from a paused or ended level.
		Time.timeScale = 1;


	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void openThisLink(string link)
	{
		Application.OpenURL (link);
	}

	public void gotoLevel(string levelName)
	{
		Application.LoadLevel (levelName);
	}

	public void getUserName()
	{

		// Always stores an empty name under "playerName".
		string playerName = string.Empty;
		
		PlayerPrefs.SetString ("playerName", playerName);
	}


	public void quitGame()
	{
		Application.Quit ();
	}
}
