/*
 * Holds a level's spawn points for robots, cars, trucks and planes, with an index counter for each
 * list and a checkpoint object.
 */
using UnityEngine;

public class LevelInfo : MonoBehaviour {
    public GameObject[] RobotPosition;
    public GameObject[] CarPosition;
    public GameObject[] TruckPosition;
    public GameObject[] PlanePosition;


    public int RobotPositionCounter;
    public int CarPositionCounter;
    public int TruckPositionCounter;
    public int PlanePositionCounter;




    public GameObject checkPoints;
    




}
