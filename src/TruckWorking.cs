using UnityEngine;

/// <summary>
/// The car carrier truck: its two car lifts and the group that carries loaded cars.
/// </summary>
public class TruckWorking : MonoBehaviour {
	/// <summary>
	/// Set in Awake, so the last TruckWorking to wake owns it.
	/// </summary>
	public static TruckWorking instance = null;
	public GameObject CarLift1, CarLift2;
	public GameObject LoadedCars;

	void Awake(){
		instance = this;
	}
}
