// Stand-ins for three third-party assets, only the members that the game's scripts call:
// Unity Standard Assets (aeroplane and camera rigs), Realistic Car Controller (RCC) and Simple
// Waypoint System (SWS). No flight model, car physics or camera motion is rebuilt.
using UnityEngine;
using UnityEngine.AI;

namespace UnityStandardAssets.Vehicles.Aeroplane
{
    public class AeroplaneController : MonoBehaviour
    {
        // Set by the host in place of the flight model.
        public float Altitude;
    }

    public class AeroplaneUserControl4Axis : MonoBehaviour
    {
        public float m_Yaw;
        public static Matrix4x4 baseMatrix;
    }
}

namespace UnityStandardAssets.Cameras
{
    public class AutoCam : MonoBehaviour
    {
        public Transform Target;
        public void SetTarget(Transform newTransform) { Target = newTransform; }
    }
}

public class RCC_Settings
{
    public enum MobileController { TouchScreen, Gyro, SteeringWheel, Joystick }
}

public static class RCC
{
    // The controller last chosen, where a test can read it.
    public static RCC_Settings.MobileController mobileController;
    public static void SetMobileController(RCC_Settings.MobileController controller) { mobileController = controller; }
}

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool canControl = true;
}

public class RCC_Camera : MonoBehaviour
{
    public GameObject playerCar;
    public void SetTarget(GameObject player) { playerCar = player; }
}

public class RCC_SceneManager : MonoBehaviour
{
    static RCC_SceneManager instance;
    public RCC_CarControllerV3 activePlayerVehicle;

    // Made on first use when the scene has none.
    public static RCC_SceneManager Instance
    {
        get
        {
            if (!instance) instance = new GameObject("RCC_SceneManager").AddComponent<RCC_SceneManager>();
            return instance;
        }
    }

    public void RegisterPlayer(RCC_CarControllerV3 playerVehicle, bool isControllable)
    {
        activePlayerVehicle = playerVehicle;
        playerVehicle.canControl = isControllable;
    }

    public void DeRegisterPlayer()
    {
        if (activePlayerVehicle) activePlayerVehicle.canControl = false;
        activePlayerVehicle = null;
    }
}

namespace SWS
{
    public class navMove : MonoBehaviour
    {
        public void ChangeSpeed(float value) { GetComponent<NavMeshAgent>().speed = value; }
    }
}
