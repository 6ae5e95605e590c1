/*
 * Shows one map for the active vehicle type: the city map for car, truck and robot, and the plane
 * map otherwise. In mode 1 the extra map replaces both on level 10, and on level 9 unless flying.
 * The extra map is only ever switched on here.
 */
using UnityEngine;

public class MapManager : MonoBehaviour {

	public static MapManager instance = null;
	public GameObject CityMap;
	public GameObject PlaneMap;
	public GameObject extraMap;
	void Awake(){
		instance = this;
	}

	public void SetMap(PlayerType playerType)
	{
		if (playerType == PlayerType.Car || playerType == PlayerType.Truck || playerType == PlayerType.Robot) {
			
			CityMap.SetActive (true);
			PlaneMap.SetActive (false);
		} else {
			
			PlaneMap.SetActive (true);
			CityMap.SetActive (false);

		}
		if (LevelManager.currentlevelNumber == 9 && playerType != PlayerType.Plane && PlayerPrefs.GetInt ("Mode") == 1) {
			extraMap.SetActive (true);
			CityMap.SetActive (false);
			PlaneMap.SetActive (false);
		}
		if (LevelManager.currentlevelNumber == 10 && PlayerPrefs.GetInt ("Mode") == 1) {
			extraMap.SetActive (true);
			CityMap.SetActive (false);
			PlaneMap.SetActive (false);
		}
	}

}
