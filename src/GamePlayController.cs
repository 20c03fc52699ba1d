/*
 * Switches the player between robot and vehicle forms. A switch hides the current form and plays a
 * transformation object's animator trigger. After 3 seconds it enables the new form, its camera
 * and controls, points the map at it, and parents the idle objects under that form's reference.
 * The class also fires bullets and resets enemy targets.
 */
using UnityEngine;

public class GamePlayController : MonoBehaviour {
	public GameObject[] Guns = new GameObject[0];
	public GameObject mobROboUI;
	public GameObject Health;

	public GameObject roboPwr;
	public GameObject carPwr;
	public GameObject Robot;
	public GameObject RobotToVehical;
	public GameObject VehicalToRobot;
	public GameObject Vehical;

	public GameObject RobotPhaseChanging;
	public GameObject VehicalPhaseChanging;

	public GameObject CarCamera;
	public GameObject RobotCamera;

	public GameObject VehicalsControls;
	public GameObject RobotControls;

	public GameObject RobotParentReff;
	public GameObject VehicalParentReff;
	public Animator RobotAnimator;
	public Animator CarAnimator;


	public GameObject BulletPrefabs;


	public EnemyShoot[] enemyShoot;

	public MapCanvasController map;

	public GameObject AimCanvas;

	void Start()
	{
		
	}

	void Update () 
	{
		
	}
				
	public void Test()
	{
		Debug.Log("pressed");
	}
	public void OnClickRoboToVehical()
	{
		AimCanvas.SetActive(false);
		RobotToVehical.transform.SetParent(null);
		RobotToVehical.SetActive(true);
		RobotAnimator.SetTrigger("change");
		Robot.SetActive(false);



		// The delays overlap: the vehicle appears at 3 s, DisableRT hides RobotPhaseChanging at
		// 1.75 s, and ResetDisable shows both phase objects again at 3.75 s.
		Invoke("InterRobotToVehical",3);
		Invoke("DisableRT",1.75f);
		Health.SetActive(false);
		carPwr.SetActive(true);
		roboPwr.SetActive(false);

	}
	public void DisableRT()
	{
		
		RobotPhaseChanging.SetActive(false);
		Invoke("ResetDisable",2);

	}
	public void ResetDisable()
	{
		RobotPhaseChanging.SetActive(true);
		VehicalPhaseChanging.SetActive(true);
	}

	public void DisableTR()
	{

		VehicalPhaseChanging.SetActive(false);

	}
	public void InterRobotToVehical()
	{
		Vehical.transform.SetParent(null);
		CarCamera.SetActive(true);
		Vehical.SetActive(true);



		// Looked up by tag here because FindGameObjectWithTag finds only active objects. The
		// result is kept in mobROboUI so InterRobotToVehicle can show it again after it is hidden.
		mobROboUI = GameObject.FindGameObjectWithTag("mobile");
		mobROboUI.SetActive(false);
		RobotToVehical.SetActive(false);
		RobotCamera.SetActive(false);
		VehicalsControls.SetActive(true);
		RobotControls.SetActive(false);

		//setting parent

		Robot.transform.SetParent(VehicalParentReff.transform);
		RobotToVehical.transform.SetParent(VehicalParentReff.transform);
		VehicalToRobot.transform.SetParent(VehicalParentReff.transform);

		map.playerTransform = Vehical.transform;
	
		
		Health.SetActive(true);

	}
	public void OnclickVehicleToRobot()
	{
		VehicalToRobot.transform.SetParent(null);
		VehicalToRobot.SetActive(true);

	
		CarAnimator.SetTrigger("change");
		Vehical.SetActive(false);
		// After 3 seconds InterRobotToVehicle shows the robot and its controls, and at 1.5 s
		// DisableTR hides VehicalPhaseChanging.
		Invoke("InterRobotToVehicle",3);
		Invoke("DisableTR",1.5f);
		Health.SetActive(false);
		carPwr.SetActive(false);
		roboPwr.SetActive(true);
	}
	public void InterRobotToVehicle()
	{
		Robot.transform.SetParent(null);
		Robot.SetActive(true);
		VehicalToRobot.SetActive(false);
		RobotCamera.SetActive(true);
		CarCamera.SetActive(false);
		VehicalsControls.SetActive(false);
		RobotControls.SetActive(true);


		map.playerTransform = Robot.transform;

		//setting parent


		mobROboUI.SetActive(true);
		AimCanvas.SetActive(true);
		Vehical.transform.SetParent(RobotParentReff.transform);
		RobotToVehical.transform.SetParent(RobotParentReff.transform);
		VehicalToRobot.transform.SetParent(RobotParentReff.transform);
		Health.SetActive(true);
	
	}

	public void FireBullet()
	{
		foreach (GameObject gun in Guns)
		{
			GameObject bullet = Instantiate(BulletPrefabs, gun.transform.position, Quaternion.identity);
			// Each bullet is a new instance pushed once along its gun's forward axis with force
			// 100000, so the prefab needs a Rigidbody.
			bullet.GetComponent<Rigidbody>().AddForce(gun.transform.forward * 100000);
		}
	}


	/// <summary>
	/// Clears every EnemyShoot target now. Seven seconds later GetTarget gives each still-empty one
	/// the GetPlayer found at that moment.
	/// </summary>
	public void setTarget()
	{
		enemyShoot = FindObjectsOfType<EnemyShoot> ();

		for (int i = 0; i < enemyShoot.Length; i++) {
			enemyShoot [i].getPlayer = null;
		}
		Invoke ("GetTarget", 7);
	}

	void GetTarget()
	{
		for (int i = 0; i < enemyShoot.Length; i++) {
			if (enemyShoot [i].getPlayer == null) {
				enemyShoot [i].getPlayer = FindObjectOfType<GetPlayer> ().transform;
			}
		}
	}
}
