/*
 * Switches among three cameras found by tag and the serialized RccCamera, with MiddlePressed
 * cycling through them. Start schedules findCameras two seconds later; that call hides the three
 * tagged cameras and shows RccCamera. Each switch method turns its own camera on and the other
 * three off.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraController : MonoBehaviour {

	GameObject leftCamera;
	GameObject rightCamera;
	GameObject frontCamera;
	public GameObject RccCamera;
	/// <summary>
	/// Starts at 0. MiddlePressed increments it before choosing, and only the values 1 to 5 select
	/// a camera.
	/// </summary>
	public int press;


	void Awake()
	{
	}
	void Start () {
		
		Invoke ("findCameras", 2);

	}

	public void findCameras()
	{
		CancelInvoke ("findCameras");
		leftCamera = GameObject.FindGameObjectWithTag ("Camera1");
		rightCamera = GameObject.FindGameObjectWithTag ("Camera2");
		frontCamera = GameObject.FindGameObjectWithTag ("Camera3");
		leftCamera.SetActive (false);
		rightCamera.SetActive (false);
		frontCamera.SetActive (false);



		RccCamera.SetActive (true);


	}

	 

	public void LeftCameraActive()
	{
		// Each switch searches first if the cameras are still missing; the search cancels the
		// delayed one, which would no longer find the cameras it hid.
		if (!leftCamera) {
			findCameras ();
		}
		leftCamera.SetActive (true);
		rightCamera.SetActive (false);
		frontCamera.SetActive (false);
		RccCamera.SetActive (false);

	}
	public void RightCameraActive()
	{
		if (!leftCamera) {
			findCameras ();
		}
		rightCamera.SetActive (true);
		leftCamera.SetActive (false);
		frontCamera.SetActive (false);
		RccCamera.SetActive (false);

	}
	public void UpCameraActive()
	{
		if (!leftCamera) {
			findCameras ();
		}
		frontCamera.SetActive (true);
		leftCamera.SetActive (false);
		rightCamera.SetActive (false);
		RccCamera.SetActive (false);

	}
	public void DownCameraActive()
	{
		if (!leftCamera) {
			findCameras ();
		}
		RccCamera.SetActive (true);
		leftCamera.SetActive (false);
		rightCamera.SetActive (false);
		frontCamera.SetActive (false);
	}


	/// <summary>
	/// Presses 1 to 4 show Rcc, left, front and right. Press 5 shows RccCamera again and resets
	/// press to 1, so the next press gives 2 and the left camera. Six presses in a row show Rcc,
	/// left, front, right, Rcc, left.
	/// </summary>
	public void MiddlePressed()
	{
		press = press + 1;
		if (press == 1)
		{
			DownCameraActive ();
		}
		else if(press == 2)
		{
			 LeftCameraActive ();
		}
		else if(press == 3)
		{
			 UpCameraActive ();
		}
		else if(press == 4)
		{
			 RightCameraActive ();

		} 
		else if (press == 5)
		{
			DownCameraActive();
			 press = 1;
		}
	}
}
