/*
 * Ends the level when an object with tag Tag arrives. A trigger entry switches to the destination
 * camera, shows fireworks, plays the completion sound, makes the body kinematic after 1 second and
 * calls levelComplete after 7. A collision calls levelComplete at once, and GameManager ignores
 * every call after the first.
 */
using UnityEngine;

public class DestinationManager : MonoBehaviour {

	private GameManager mGameManager;

	private Rigidbody playerRigidbody;

	public GameObject fireWorks;
	public GameObject carCamra;
	public GameObject DestinationCamra;

	public string Tag;

	void Awake()
	{
		fireWorks.SetActive (false);
		DestinationCamra.SetActive (false);
	}

    void Start()
    {
		mGameManager = FindObjectOfType<GameManager> ();
    }

	void OnCollisionEnter(Collision col)
	{
		if(col.gameObject.CompareTag(Tag))
		{

			Debug.Log("inside the CollsionEnter" + col.gameObject.name);
            mGameManager.levelComplete();


		}
		else{
			return;
		}
	}

	void gameComplete()
	{
		mGameManager.levelComplete();
	}
	void showFireWorks()
	{
		DestinationCamra.SetActive (true);
		carCamra.SetActive (false);
		fireWorks.SetActive (true);
		mGameManager.playLevelCompleteSounds ();

	}
	void stopTheTruck()
	{
		playerRigidbody.isKinematic = true;

	}

    void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.CompareTag (Tag)) {

			Debug.Log ("inside the triggerEnter" + col.gameObject.name);
			showFireWorks ();
			// stopTheTruck reads this one second later, so it must be set before that call runs.
			playerRigidbody = col.gameObject.transform.GetComponent<Rigidbody> ();
			Invoke ("stopTheTruck", 1f);
			Invoke ("gameComplete", 7f);

		} else {
			return;
		}
	}
}
