/*
 * Loads the scene named LevelName asynchronously, shows the progress on the slider and shows
 * "Almost Ready" past 0.8.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LoadingManager : MonoBehaviour {
	public Text loadingText;
	 public string LevelName;
	public Slider loadingSlider;
	AsyncOperation asyncOper;
	public GameObject Music;

	float num;
	void Awake()
	{
		Destroy (Music);
	}

	void Start()
	{
		startLoading();
	}

	public void startLoading()
	{
		StartCoroutine(load());
	}

	IEnumerator load()
	{
		

		asyncOper = Application.LoadLevelAsync(LevelName);



		// Holding activation lets the scene load without switching to it. Update then allows
		// activation on its first frame, so the hold lasts at most one frame.
		asyncOper.allowSceneActivation = false;

		yield return asyncOper;
	}

	void AlmostReady()
	{
		loadingText.text = "Almost Ready";

	}

	public void ActivateScene()
	{
		asyncOper.allowSceneActivation = true;
	}

	void Update () {
		loadingSlider.value = asyncOper.progress;
			if(asyncOper.progress > 0.8f )
			{
				AlmostReady();
			}
		
		ActivateScene ();
	}
}
