/*
 * Shows one of four menu panels and hides the other three. Start picks the panel from
 * GameManager.Scene, and a value other than 0, 1 or 2 leaves the panels as the scene has them.
 */
using UnityEngine;

public class GameSceneManager : MonoBehaviour {

	public GameObject StartMenuScene;
	public GameObject ShopScene;
	public GameObject levelSelectionScene;
	public GameObject loadingScene;



		void Start()
	{

		if (GameManager.Scene == 0) {
			MainMenu ();
		}
		else if(GameManager.Scene == 1)
		{
			goToLoading ();
		}
		else if(GameManager.Scene == 2)
		{
			goToLevelSelection ();
		}
	}

	/// <summary>
	/// Used at Start when Scene is 0, which backToMain sets.
	/// </summary>
	public void MainMenu()
	{
		StartMenuScene.SetActive (true);
		ShopScene.SetActive (false);
		levelSelectionScene.SetActive (false);
		loadingScene.SetActive (false);
	}
	void Update () {
	
	}

	public void goToShop()
	{
		ShopScene.SetActive (true);
		StartMenuScene.SetActive (false);
		levelSelectionScene.SetActive (false);
		loadingScene.SetActive (false);
	}

	public void goToLevelSelection()
	{
		levelSelectionScene.SetActive (true);
		StartMenuScene.SetActive (false);
		ShopScene.SetActive (false);
		loadingScene.SetActive (false);
	}
	public void goToLoading()
	{
		loadingScene.SetActive (true);
		StartMenuScene.SetActive (false);
		ShopScene.SetActive (false);
		levelSelectionScene.SetActive (false);
	}

}
