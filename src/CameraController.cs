/*
 * Switches among three camera rigs by player type, enabling one rig and aiming it at
 * VehicleManager's selected player. For planes, the rig's first child is first moved to
 * AirCraftWorking.instance.camPosition, so that instance must exist. It also scales camera buttons
 * as press feedback and cycles an index over the "campos" children of an object given to
 * RotateCam.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {
	public GameObject PlaneCamera;
    public GameObject vehicleCamera;
    public GameObject RobotCamera;
	public static CameraController instance = null;

	void Awake(){
		instance = this;
	}

	public void SetDefaultCam(PlayerType playerType){
        Debug.Log("selected player name : " + VehicleManager.instance.selectedPlayer.name);

        if (playerType == PlayerType.Car || playerType == PlayerType.Truck)
        {
            vehicleCamera.SetActive(true);
            PlaneCamera.SetActive(false);
            RobotCamera.SetActive(false);
            vehicleCamera.GetComponent<RCC_Camera>().SetTarget(VehicleManager.instance.selectedPlayer);
        }
        else if (playerType == PlayerType.Robot)
        {
            vehicleCamera.SetActive(false);
            RobotCamera.SetActive(true);
            PlaneCamera.SetActive(false);
            RobotCamera.GetComponent<UnityStandardAssets.Cameras.AutoCam>().SetTarget(VehicleManager.instance.selectedPlayer.transform);
        }
        else if (playerType == PlayerType.Plane)
        {
            Debug.Log("PlaneCamera");
            vehicleCamera.SetActive(false);
            PlaneCamera.SetActive(true);
            RobotCamera.SetActive(false);
            // Places the plane rig's first child at the aircraft's chosen camera position before
            // the target is set.
            PlaneCamera.GetComponent<UnityStandardAssets.Cameras.AutoCam>().transform.GetChild(0).transform.position = AirCraftWorking.instance.camPosition;
            PlaneCamera.GetComponent<UnityStandardAssets.Cameras.AutoCam>().SetTarget(VehicleManager.instance.selectedPlayer.transform);
        }
    }


    int camnum;
	GameObject campositions;
	bool rotatecam;

	public void RotateCam(GameObject obj){
		campositions = obj.transform.Find ("campos").gameObject;
		rotatecam = true;
	}
	public void cambtnpressed(GameObject obj){
		// Shrinks the button to 80% while held; cambtnUnpressed restores full size.
		obj.transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);
	}
	public void cambtnUnpressed(GameObject obj){
		obj.transform.localScale = new Vector3 (1f, 1f, 1f);
	}
	/// <summary>
	/// RotateCam must run first to set campositions; with three positions camnum cycles 0, 1, 2,
	/// then back to 0.
	/// </summary>
	public void CamBtnClick(){
		if (camnum < campositions.transform.childCount - 1) {
			camnum++;
		} else {
			camnum = 0;
		}
	}
}
