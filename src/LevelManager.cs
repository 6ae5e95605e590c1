/*
 * Sets up a level when its scene starts. It clears the level flags in Constants, counts the
 * checkpoint rings, freezes time and reads the level number and mode from PlayerPrefs. Mode 2 only
 * shows a free-roam objective. Mode 1 turns on the child of this object that matches the level and
 * takes its LevelInfo. Then, per level, it places the player and extra vehicles through
 * VehicleManager, parents cars onto their carriers and opens lifts or cargo doors. Levels 1 to 10
 * each then reveal their first checkpoint after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour {
	
	public static LevelManager instance;
	public static int LevelTotalCoin = 0;
	/// <summary>
	/// Copied from the saved levelno in Start; MapManager reads it to choose the map.
	/// </summary>
	public static int currentlevelNumber;
	public LevelInfo currentLevelInfo;
	/// <summary>
	/// The number of checkpoints in the current level; it is set only in mode 1.
	/// </summary>
	public int TotalTask;
	public int levelTask;
	public int checkPointsCounter;
	public Text cointext;
	GameObject CheckPoints;
	public GameObject TrainingThings;
	public static int TotalRings;
	public GameObject TotaclCheckPointsBack;
	public Text cashtext;
	public Slider gearLever;
	void Awake(){
		instance = this;
	}

	void Start ()
	{
		levelTask = 0;
		Constants.LoadCounter = 0;
		Constants.starttime = Constants.LevelOver = Constants.gameOver = false;
		// The rings left to fly through: every active object tagged "checkpoint".
		TotalRings = GameObject.FindGameObjectsWithTag ("checkpoint").Length;
		// Time stays frozen after setup. ActivateNextCheckPoint waits in scaled time, so the first
		// checkpoint appears only 0.5 s after something sets the time scale above 0.
		Time.timeScale = 0;
		currentlevelNumber = PlayerPrefs.GetInt ("levelno");
		if (PlayerPrefs.GetInt ("Mode") == 2) {

			UIManager.instance.SetObjectDialoge (true, "Explore the city and surroundings and get expert of driving/flying.");

		} else if (PlayerPrefs.GetInt ("Mode") == 1) {

			// Levels count from 1 and children from 0, so level 3 turns on child 2; a level of 0,
			// or one above the child count, makes GetChild throw.
			transform.GetChild (PlayerPrefs.GetInt ("levelno")-1).gameObject.SetActive(true);

			currentLevelInfo = transform.GetChild (PlayerPrefs.GetInt ("levelno")-1).gameObject.GetComponent<LevelInfo> ();
			if (currentlevelNumber == 1) {
				UIManager.instance.SetObjectDialoge (true, "Your Job is to transform this robot into Car and load it into Carrier truck by following map");
				VehicleManager.instance.SetPlayer (PlayerType.Robot, 0, true);
				StartCoroutine (ActivateNextCheckPoint ());

			} else if (currentlevelNumber == 2) {
				UIManager.instance.SetObjectDialoge (true, "Load this car to carrier truck.");
				VehicleManager.instance.SetPlayer (PlayerType.Car, 0, true);
				VehicleManager.instance.SetExtraVehiclePosition (PlayerType.Truck, 0);
				TruckWorking.instance.CarLift1.SetActive (true);
				StartCoroutine (ActivateNextCheckPoint ());

			} else if (currentlevelNumber == 3) {
				UIManager.instance.SetObjectDialoge (true, "Transport the luxury car to the Cargo site of airport");
				VehicleManager.instance.SetPlayer (PlayerType.Truck, 0, true);
				VehicleManager.instance.SetExtraVehiclePosition (PlayerType.Car, 0);
				// This moves the first child of the Cars holder under the truck, so that car
				// travels with it.
				VehicleManager.instance.Cars.transform.GetChild (0).transform.parent = VehicleManager.instance.selectedPlayer.transform;
				StartCoroutine (ActivateNextCheckPoint ());

			} else if (currentlevelNumber == 4) {
				UIManager.instance.SetObjectDialoge (true, "Unload this car carefully from truck and load it into cargo plane");
				VehicleManager.instance.SetPlayer (PlayerType.Car, 0, true);
				VehicleManager.instance.SetExtraVehiclePosition (PlayerType.Truck, 0);
				VehicleManager.instance.SetExtraVehiclePosition (PlayerType.Plane, 0);
				TruckWorking.instance.CarLift1.SetActive (true);
				AirCraftWorking.instance.CargoDoor (true);
				StartCoroutine (ActivateNextCheckPoint ());

			} else if (currentlevelNumber == 5) {
				UIManager.instance.SetObjectDialoge (true, "Follow the checkpoints path for assistance and shift the luxury car to another city");
				VehicleManager.instance.SetPlayer (PlayerType.Plane, 0, true);
				AirCraftWorking.instance.CargoDoor (false);
				StartCoroutine (ActivateNextCheckPoint ());

			} else if (currentlevelNumber == 6) {
				UIManager.instance.SetObjectDialoge (true, "Transform all robots into cars and load it into Car Carrier truck");
				VehicleManager.instance.SetPlayer (PlayerType.Robot, 0, true);
				VehicleManager.instance.SetExtraVehiclePosition (PlayerType.Truck, 0);
				TruckWorking.instance.CarLift1.SetActive (true);
				StartCoroutine (ActivateNextCheckPoint ());

			} else if (currentlevelNumber == 7) {
				UIManager.instance.SetObjectDialoge (true, "Transport these luxury Cars to airport safely and Park Them on airport.");
				VehicleManager.instance.SetPlayer (PlayerType.Truck, 0, true);
				VehicleManager.instance.SetExtraVehiclePosition (PlayerType.Car, 0);
				VehicleManager.instance.SetExtraVehiclePosition (PlayerType.Car, 1);
				VehicleManager.instance.SetExtraVehiclePosition (PlayerType.Car, 2);
				VehicleManager.instance.SetExtraVehiclePosition (PlayerType.Car, 3);
				// Reparenting takes a car out of Cars, so child 0 is a new car on each pass; four
				// passes move the first four cars under the truck's LoadedCars.
				for(int i=0; i<4; i++)
				{
					VehicleManager.instance.Cars.transform.GetChild (0).transform.parent = VehicleManager.instance.selectedPlayer.GetComponent<TruckWorking>().LoadedCars.transform;

				}
					
				StartCoroutine (ActivateNextCheckPoint ());

			} else if (currentlevelNumber == 8) {
				UIManager.instance.SetObjectDialoge (true, "Load all cars to the Plane.");
				// The counter is set to the same index as the player car chosen in SetPlayer: 3
				// here, and 2 in level 10.
				currentLevelInfo.CarPositionCounter = 3;
				VehicleManager.instance.SetPlayer (PlayerType.Car, 3, true);
				VehicleManager.instance.SetExtraVehiclePosition (PlayerType.Car, 0);
				VehicleManager.instance.SetExtraVehiclePosition (PlayerType.Car, 1);
				VehicleManager.instance.SetExtraVehiclePosition (PlayerType.Car, 2);
				VehicleManager.instance.SetExtraVehiclePosition (PlayerType.Plane, 1);
				AirCraftWorking.instance.CargoDoor (true);
				StartCoroutine (ActivateNextCheckPoint ());

			} else if (currentlevelNumber == 9) {
				UIManager.instance.SetObjectDialoge (true, "Fly the cargo plane and shift all luxury robotic cars to another airport");
				VehicleManager.instance.SetPlayer (PlayerType.Plane, 1, true);
				VehicleManager.instance.SetExtraVehiclePosition (PlayerType.Car, 0);
				VehicleManager.instance.SetExtraVehiclePosition (PlayerType.Car, 1);
				VehicleManager.instance.SetExtraVehiclePosition (PlayerType.Car, 2);

				// As in level 7, child 0 shifts on each pass. The first three cars go under the
				// plane's loadedCars and the fourth is moved to the scene root. After the
				// checkpoint coroutine starts, AirCraftWorking.instance's loadedCars is hidden.
				for (int i = 0; i < 3; i++) {
					VehicleManager.instance.Cars.transform.GetChild (0).transform.parent = VehicleManager.instance.selectedPlayer.GetComponent<AirCraftWorking> ().loadedCars.transform;
				}
				VehicleManager.instance.Cars.transform.GetChild (0).transform.parent = null;
				StartCoroutine (ActivateNextCheckPoint ());
				AirCraftWorking.instance.loadedCars.SetActive (false);

			}
			else if (currentlevelNumber == 10) {
				UIManager.instance.SetObjectDialoge (true, "Load All cars to carrier truck.");
				currentLevelInfo.CarPositionCounter = 2;
				VehicleManager.instance.SetPlayer (PlayerType.Car, 2, true);
				VehicleManager.instance.SetExtraVehiclePosition (PlayerType.Car, 0);
				VehicleManager.instance.SetExtraVehiclePosition (PlayerType.Car, 1);
				VehicleManager.instance.SetExtraVehiclePosition (PlayerType.Truck, 0);
				TruckWorking.instance.CarLift1.SetActive (true);
				StartCoroutine (ActivateNextCheckPoint ());

			}
			// This runs for any mode 1 level, including numbers no branch above handles; in mode 2
			// TotalTask keeps its earlier value.
			TotalTask = currentLevelInfo.checkPoints.transform.childCount;
		}
	}




	/// <summary>
	/// Only child 0 of the level's checkpoints is enabled, after 0.5 s of scaled time.
	/// </summary>
	public IEnumerator ActivateNextCheckPoint()
	{
		yield return new WaitForSeconds (0.5f);
		currentLevelInfo.checkPoints.transform.GetChild (0).gameObject.SetActive (true);
	}


}
