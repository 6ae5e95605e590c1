/*
 * Singleton that chooses which child of the Robots, Cars, Trucks or Plane holder objects is the
 * playable player. It tags and activates that child, can move it to the level's next spawn point,
 * and then tells the UI, camera and map managers which type is active. In Mode 2, Start restores
 * the last type and index from PlayerPrefs. Spawn points come from
 * LevelManager.instance.currentLevelInfo, whose per-type counters advance on each placement.
 * SetExtraVehiclePosition places other vehicles as frozen, uncontrollable props.
 */
using System;
using System.Collections;
using UnityEngine;

public class VehicleManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so UIManager and other scripts can reach it from their Start onward.
    /// </summary>
    public static VehicleManager instance = null;

    //public
    public GameObject selectedPlayer;
    /// <summary>
    /// Read by UIManager.GamePause to choose which pause helper panel to show.
    /// </summary>
    public PlayerType activePlayerType;
    public GameObject buspos;

    //private
    int vehiclenum;

    public GameObject Robots, Cars, Trucks, Plane;
    int rand1 = 1;

    // Use this for initialization
    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        // A missing "Mode" key reads as 0, so the player is only restored when Mode was saved as
        // 2; the stored int is cast straight to the PlayerType enum.
        if (PlayerPrefs.GetInt("Mode") == 2)
        {
            Debug.Log("Vehicle No : " + PlayerPrefs.GetInt("vehicle"));
            SetPlayer((PlayerType)PlayerPrefs.GetInt("vehicleType"), PlayerPrefs.GetInt("vehicle"), false);
        }
    }

    /// <summary>
    /// index is the child position under the holder for playerType; an out-of-range index makes
    /// GetChild throw.
    /// </summary>
    public void SetPlayer(PlayerType playerType, int index, bool isPositionSetting)
    {
        Debug.Log("Vehicle Type : " + playerType);
        activePlayerType = playerType;
        // The previous player's tag is cleared first, so only the new object keeps the "Player"
        // tag.
        if (selectedPlayer)
            selectedPlayer.tag = "Untagged";
        if (playerType == PlayerType.Car)
        {
            selectedPlayer = Cars.transform.GetChild(index).gameObject;
            // Cars and trucks become physics-driven here; robots and planes keep their kinematic
            // setting.
            selectedPlayer.GetComponent<Rigidbody>().isKinematic = false;
        }
        else if (playerType == PlayerType.Truck)
        {
            selectedPlayer = Trucks.transform.GetChild(index).gameObject;
            selectedPlayer.GetComponent<Rigidbody>().isKinematic = false;
        }
        else if (playerType == PlayerType.Robot)
        {
            selectedPlayer = Robots.transform.GetChild(index).gameObject;
        }
        else if (playerType == PlayerType.Plane)
        {
            selectedPlayer = Plane.transform.GetChild(index).gameObject;

            // Planes get their default controls from GameControl before they are activated.
            GameControl.instance.setDefaultControls(selectedPlayer);
        }

        selectedPlayer.tag = "Player";
        selectedPlayer.SetActive(true);
        if (isPositionSetting)
        {
            // Uses and advances the level's spawn counter for this type, so each positioned call
            // takes the next spawn point.
            SetPlayerPosition(playerType);
        }
        // Detaching from the holder keeps the world pose but stops holder moves from affecting the
        // player.
        selectedPlayer.transform.parent = null;

        UIManager.instance.SwitchPlayerControls(playerType);
        CameraController.instance.SetDefaultCam(playerType);
        MapManager.instance.SetMap(playerType);

        //Register Player
        if (selectedPlayer.GetComponent<RCC_CarControllerV3>())
        {
            // Only objects with an RCC car controller are registered with RCC's scene manager;
            // others skip this.
            RCC_SceneManager.Instance.RegisterPlayer(selectedPlayer.GetComponent<RCC_CarControllerV3>(), true);
        }
        // Needs a child named "MapPoint" with at least one child; Find returns null otherwise and
        // this line throws.
        selectedPlayer.transform.Find("MapPoint").transform.GetChild(0).gameObject.SetActive(true);
    }

    //Set PLayer at particular location
    public void SetPlayerPosition(PlayerType playerType)
    {
        if (playerType == PlayerType.Car)
        {
            // E.g. with CarPositionCounter 0 the car goes to CarPosition[0], and the counter
            // becomes 1 for the next call; running past the array's end throws.
            selectedPlayer.transform.position = LevelManager.instance.currentLevelInfo.CarPosition[LevelManager.instance.currentLevelInfo.CarPositionCounter].transform.position;
            selectedPlayer.transform.rotation = LevelManager.instance.currentLevelInfo.CarPosition[LevelManager.instance.currentLevelInfo.CarPositionCounter].transform.rotation;
            LevelManager.instance.currentLevelInfo.CarPositionCounter++;
        }
        else if (playerType == PlayerType.Truck)
        {
            selectedPlayer.transform.position = LevelManager.instance.currentLevelInfo.TruckPosition[LevelManager.instance.currentLevelInfo.TruckPositionCounter].transform.position;
            selectedPlayer.transform.rotation = LevelManager.instance.currentLevelInfo.TruckPosition[LevelManager.instance.currentLevelInfo.TruckPositionCounter].transform.rotation;
            LevelManager.instance.currentLevelInfo.TruckPositionCounter++;
        }
        else if (playerType == PlayerType.Robot)
        {
            selectedPlayer.transform.position = LevelManager.instance.currentLevelInfo.RobotPosition[LevelManager.instance.currentLevelInfo.RobotPositionCounter].transform.position;
            selectedPlayer.transform.rotation = LevelManager.instance.currentLevelInfo.RobotPosition[LevelManager.instance.currentLevelInfo.RobotPositionCounter].transform.rotation;
            LevelManager.instance.currentLevelInfo.RobotPositionCounter++;
        }
        else if (playerType == PlayerType.Plane)
        {
            selectedPlayer.transform.position = LevelManager.instance.currentLevelInfo.PlanePosition[LevelManager.instance.currentLevelInfo.PlanePositionCounter].transform.position;
            selectedPlayer.transform.rotation = LevelManager.instance.currentLevelInfo.PlanePosition[LevelManager.instance.currentLevelInfo.PlanePositionCounter].transform.rotation;
            LevelManager.instance.currentLevelInfo.PlanePositionCounter++;
        }
    }
    //Set player at a vehicle Position
    public void SetPlayerPosition(GameObject pos)
    {
        // Copies the world pose of pos without touching any spawn counter.
        selectedPlayer.transform.position = pos.transform.position;
        selectedPlayer.transform.rotation = pos.transform.rotation;
    }

    public void SetExtraVehiclePosition(PlayerType playerType, int index)
    {
        if (playerType == PlayerType.Car)
        {
            // Cars use CarPosition[index], while trucks and planes below always use element 0 of
            // their arrays.
            Cars.transform.GetChild(index).transform.position = LevelManager.instance.currentLevelInfo.CarPosition[index].transform.position;
            Cars.transform.GetChild(index).transform.rotation = LevelManager.instance.currentLevelInfo.CarPosition[index].transform.rotation;
            Cars.transform.GetChild(index).gameObject.SetActive(true);
            // Disabling control and making the body kinematic keeps the vehicle parked until
            // SetPlayer selects it and turns physics back on.
            Cars.transform.GetChild(index).gameObject.GetComponent<RCC_CarControllerV3>().canControl = false;
            Cars.transform.GetChild(index).GetComponent<Rigidbody>().isKinematic = true;
        }
        else if (playerType == PlayerType.Truck)
        {
            Trucks.transform.GetChild(index).transform.position = LevelManager.instance.currentLevelInfo.TruckPosition[0].transform.position;
            Trucks.transform.GetChild(index).transform.rotation = LevelManager.instance.currentLevelInfo.TruckPosition[0].transform.rotation;
            Trucks.transform.GetChild(index).gameObject.SetActive(true);
            Trucks.transform.GetChild(index).gameObject.GetComponent<RCC_CarControllerV3>().canControl = false;
            Trucks.transform.GetChild(index).GetComponent<Rigidbody>().isKinematic = true;
        }
        else if (playerType == PlayerType.Plane)
        {
            Plane.transform.GetChild(index).transform.position = LevelManager.instance.currentLevelInfo.PlanePosition[0].transform.position;
            Plane.transform.GetChild(index).transform.rotation = LevelManager.instance.currentLevelInfo.PlanePosition[0].transform.rotation;
            Plane.transform.GetChild(index).gameObject.SetActive(true);
            // Planes have no RCC controller, so only the body is frozen.
            Plane.transform.GetChild(index).GetComponent<Rigidbody>().isKinematic = true;
        }
    }
    IEnumerator FreezeVehicle(GameObject Obj)
    {
        // WaitForSeconds(0) still yields, so the freeze happens on a later frame, not at once.
        yield return new WaitForSeconds(0);
        Obj.GetComponent<Rigidbody>().isKinematic = true;
    }

    public void NextVehicle()
    {
    }
}
