/*
 * Drives the aircraft's gameplay by reacting to physics contacts according to the other object's
 * tag. Checkpoints award cash and count rings, buildings trigger a crash and a delayed level fail,
 * and stopping on a parking zone advances the level task. That task either completes the level or
 * unloads the carried cars and hands control to a car. Most handled objects are retagged
 * "Untagged" or deactivated so a lingering contact is not processed twice. The static instance is
 * also read by CameraController for camPosition.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Vehicles.Aeroplane;
using UnityEngine.UI;

public class AirCraftWorking : MonoBehaviour {
	#region VARIABLES
	/// <summary>
	/// Assigned in Awake, so the most recently awakened aircraft is the one other scripts reach.
	/// </summary>
	public static AirCraftWorking instance = null;

	int count = 0;
	public GameCompleteScript gamecond;
	public GameObject particles;
	public SoundManager sound;

	public Text cointext;
	public GameObject warningText;
	private bool checkpointComplete = false;

	public GameObject CashText;
	public GameObject RewardText;
	int RunwayCheckCount = 0;
	/// <summary>
	/// Static sum of rewards earned this level, reset in Start; the persisted lifetime total lives
	/// separately in PlayerPrefs.
	/// </summary>
	public static int TotalLevelCash;
	bool levelOver = false;

	public GameObject CargoDoorOpen, CargoDoorClose;
	public GameObject loadedCars;

	public Vector3 camPosition;

    /// <summary>
    /// Static, so it outlives this object until Start clears it; it lets the runwayparking branch
    /// run only once.
    /// </summary>
    private static bool isParkDone;
	#endregion VARIABLES

	#region UNITY_FUNCTIONS
	void Awake(){
	instance = this;
	}

	void Start() {
        RunwayCheckCount = 0;
        TotalLevelCash = 0;
        levelOver = false;
        isParkDone = false;
    }
	#endregion UNITY_FUNCTIONS

	#region USER_DEFINE_FUNCTIONS
	public void CargoDoor(bool isOpen){
		if (isOpen) {
			CargoDoorOpen.SetActive (true);
			CargoDoorClose.SetActive (false);
		} else {
			CargoDoorOpen.SetActive (false);
			CargoDoorClose.SetActive (true);
		}
	}

	IEnumerator GameFailDelay(){
		// The 2.3 second wait lets the crash particles and sound play before the fail screen
		// appears.
		yield return new WaitForSeconds (2.3f);
		gamecond.LevelFail ();
	}

	void OnCollisionEnter(Collision coll){
		if (coll.gameObject.tag == "building") {
			// Retagging stops further contacts with the same building from starting another fail
			// coroutine.
			coll.gameObject.tag = "Untagged";
			levelOver = true;
			particles.SetActive (true);
			sound.CrashSound ();
			StartCoroutine (GameFailDelay ());
		}
	}

	void UpdateCash(int cash){
		RewardText.GetComponent<Text> ().text = "+ " + cash;
		RewardText.GetComponent<Animation> ().Play();
		TotalLevelCash =TotalLevelCash+ cash;
		// Adds to the saved "cash" key, e.g. stored 1000 plus a 500 checkpoint gives 1500.
		PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt ("cash")+cash);
		CashText.GetComponent<Text> ().text = TotalLevelCash.ToString ();
	}

	void OnTriggerEnter(Collider coll){
		if (coll.gameObject.tag == "checkpoint") {  						//getting through checkpoint
			coll.gameObject.tag = "Untagged";
			UpdateCash(500);
			Destroy (coll.gameObject);
			Invoke ("ActiveCheckPoint", 0.5f);
			sound.signalBlinkSounds ();
			count++;
			cointext.text = count + " / " + LevelManager.TotalRings;
			// Equality means completion fires once, on the exact ring that reaches the level
			// total, e.g. the fifth of five.
			if (count == LevelManager.TotalRings) {
				checkpointComplete = true;
				if (PlayerPrefs.GetInt ("Mode") == 1) {
					GameCompleteScript.instance.RankUp ();
				}
			}
		}
		if (coll.gameObject.tag == "runwayahead") {
            coll.gameObject.tag = "Untagged";
            RunwayCheckCount++;
			// The first runwayahead zone passes silently; from the second on, a "Reduce Speed"
			// warning shows and DisableWarning clears it after 2 seconds.
			if (RunwayCheckCount > 1) {
				warningText.SetActive (true);
				warningText.GetComponent<Text> ().text = "Reduce Speed";
				Invoke("DisableWarning",2f);
			}
		}
		// Same crash path as OnCollisionEnter, for buildings set up as trigger colliders.
		if (coll.gameObject.tag == "building") { 							//building collision
			levelOver = true;
			coll.gameObject.tag = "Untagged";
			particles.SetActive (true);
			sound.CrashSound ();
			StartCoroutine (GameFailDelay ());
		}
		if (coll.gameObject.tag == "takeoff") { 							//take off part
			coll.gameObject.tag = "Untagged";
			gamecond.RankUp ();
		}
		if (coll.gameObject.tag == "takeofffail") { 						//not able to take off
			coll.gameObject.tag = "Untagged";
			gamecond.LevelFail ();
		}

	}
	void DisableWarning(){
		warningText.SetActive (false);
		warningText.GetComponent<Text> ().text = string.Empty;
	}

	void OnTriggerStay(Collider coll){
		if (!isParkDone && coll.gameObject.tag == "runwayparking") {
			// Casting the speed to int truncates it, so anything under 1 unit per second counts as
			// stopped, e.g. 0.9 becomes 0.
			if (GetComponent<AeroplaneController>().Altitude <= 0f
				&& ((int)GetComponent<Rigidbody> ().velocity.magnitude) <= 0
				&& !levelOver) {

                isParkDone = true;
			
				coll.gameObject.SetActive (false);
				DestroyObject (coll.gameObject);

                LevelManager.instance.levelTask++;
                Debug.Log("level Task : " + LevelManager.instance.levelTask);

                if(LevelManager.instance.TotalTask == LevelManager.instance.levelTask)
                {
                    GameCompleteScript.instance.LevelComplete();
                }
                else
                {
                    // Making the body kinematic holds the plane still while the cars are unloaded
                    // and control moves away.
                    GetComponent<Rigidbody>().isKinematic = true;

                    StartCoroutine(LevelManager.instance.ActivateNextCheckPoint());

                    CargoDoor(true);
                    loadedCars.SetActive(true);
                    // Children are detached from index 2 down to 0, so each removal leaves the
                    // lower indices unchanged; loadedCars needs at least three children.
                    loadedCars.transform.GetChild(2).parent = VehicleManager.instance.Cars.transform;
                    loadedCars.transform.GetChild(1).parent = VehicleManager.instance.Cars.transform;
                    loadedCars.transform.GetChild(0).parent = VehicleManager.instance.Cars.transform;

                    // The half-second delay gives the reparented cars a moment before control
                    // switches to car 0.
                    Invoke("SetPlayer", 0.5f);
                }

            }
        }
		// This branch has no isParkDone guard; deactivating the trigger object is what stops it
		// repeating.
		if (coll.gameObject.tag == "runwaypark") {
			if (GetComponent<AeroplaneController>().Altitude <= 0f && ((int)GetComponent<Rigidbody> ().velocity.magnitude) <= 0) {
				if (!levelOver) {         
				coll.gameObject.SetActive (false);
				gamecond.RankUp ();
			}
			}
		}
		}

    void SetPlayer()
    {
        VehicleManager.instance.SetPlayer(PlayerType.Car, 0, false);
    }

    void ActiveCheckPoint()
    {
        EventManager.NextCheckPoint.Invoke();
    }
    #endregion USER_DEFINE_FUNCTIONS
}
