/*
 * Runs the parking challenge on the player vehicle. OnTriggerStay sets one flag per corner zone,
 * park1 to park4. While all four are set, Update fills parkingbar by 0.05 per frame, and leaving
 * any zone resets the bar. A full bar either finishes the level, once passengerloadcount matches
 * the spot's passenger group, or starts characterDelay, which walks that group out while
 * parksuccess keeps the vehicle frozen. The collision and trigger handlers also start the fill on
 * a parking-tagged object, report crashes into buildings and stop traffic agents.
 */
using System.Collections;

using System.Collections.Generic;

using UnityEngine;

using UnityEngine.UI;



public class checkparking : MonoBehaviour {

    bool park1;

    bool park2;

    bool park3;

    bool park4;

    float traficspeed;

    public GameObject parkingbar;

    public GameObject controls;

    bool parkingcomplete;

    bool parkingenter;

    public static bool parksuccess = false;

    public SoundManager sound;

    GameObject parkingobj;

    public GameCompleteScript gamecond;

    GameObject passenger;

    /// <summary>
    /// Raised by characterMovement each time a figure reaches the vehicle; Start zeroes it because
    /// static values outlive a scene.
    /// </summary>
    public static int passengerloadcount;

    bool done;

    public CameraController campos;

    bool passengerloaded;

    bool done1;

    public GameControl controllers;

    public GameObject SchoolLastParking;

    public GameObject heliSound;    // Use this for initialization



    void Start ()

    {

        passengerloaded = false;

        passengerloadcount = 0;

        parksuccess = false;

    }

	// Update is called once per frame

	void Update ()

    {

        // Once every passenger of the spot has boarded, the next full park lets them out.
        if (passenger != null && passengerloadcount == passenger.transform.childCount)

        {

            passengerloaded = true;

        }

        // done makes this fire once per full park; it is cleared on zone exit and while
        // parksuccess holds.
        if (park1 == true && park2 == true && park3 == true && park4 == true)

        {

            if (!done)

            {

                done = true;

                parkingcomplete = true;

            }

        }

        if (parkingcomplete && parkingbar.GetComponent<Image>().fillAmount < 1)

        {

            // Example: starting from 0, the bar needs 20 frames at 0.05 per frame to fill.
            parkingbar.GetComponent<Image>().fillAmount += 0.05f;



        }

        else if (parkingcomplete && parkingbar.GetComponent<Image>().fillAmount == 1)

        {

            // Image clamps fillAmount to the 0–1 range, so the final step lands on exactly 1 and
            // this reset branch runs.
            parkingcomplete = false;

            park1 = false;

            park2 = false;

            park3 = false;

            park4 = false;

            parkingbar.GetComponent<Image>().fillAmount = 0;

            // With the spot's passengers aboard, the car's own passengers walk out and the level
            // completes.
            if (passengerloaded)

            {

                // These are the vehicle's own Passenger children, not the spot's group counted in
                // passengerloadcount.
                for (int i = 0; i < transform.Find("Passenger").transform.childCount; i++)

                {

                    transform.Find("Passenger").transform.GetChild(i).gameObject.SetActive(true);

                    transform.Find("Passenger").transform.GetChild(i).gameObject.GetComponent<Animator>().SetBool("iswalk", true);

                }

                controls.SetActive(false);

                GetComponent<Rigidbody>().isKinematic = true;

                campos.RotateCam(gameObject);

                StartCoroutine(gamecomplete());

                sound.ChildHurrah();

            }

            else

            {

                // One characterDelay chain walks the spot's passengers for each successful park.
                if (!parksuccess)

                    StartCoroutine(characterDelay());

                parksuccess = true;

                done1 = true;

            }

        }

        // Runs every frame while parksuccess is true, until parkaccessfalse clears it 3.5 s after
        // the characterDelay chain ends.
        if (parksuccess == true)

        {

            // parkingobj is the spot set by the last trigger or collision; its first two children
            // are hidden again on every frame of this phase.
            parkingobj.transform.GetChild(0).gameObject.SetActive(false);

            parkingobj.transform.GetChild(1).gameObject.SetActive(false);

            controls.SetActive(false);

            GetComponent<Rigidbody>().isKinematic = true;

            done = false;

        }

        else if (done1)

        {

            done1 = false;

            // done1 makes controls and physics return once, on the first frame after parksuccess
            // turns false.
            controls.SetActive(true);

            GetComponent<Rigidbody>().isKinematic = false;

        }

    }

    /// <summary>
    /// Index of the figure in the spot's passenger group that the next characterDelay step walks.
    /// </summary>
    int count;

    IEnumerator characterDelay()

    {

        passenger = parkingobj.transform.Find("passenger").gameObject;



        passenger.transform.GetChild(count).gameObject.GetComponent<characterMovement>().enabled = true;

        passenger.transform.GetChild(count).gameObject.GetComponent<Animator>().SetBool("iswalk", true);



        yield return new WaitForSeconds(1f);

        // Walks children 0, 1 and 2 one second apart, so the group needs at least three children;
        // after the third, count returns to 0 for the next spot.
        if (count < 2)

        {

            // Incremented before the recursive start, so the next call walks the next child.
            count++;

            StartCoroutine(characterDelay());

        }

        else

        {

            // Example: three 1 s waits plus 3.5 s here keep the vehicle frozen for about 6.5 s
            // after the park.
            StartCoroutine(parkaccessfalse());

            StopCoroutine("characterDelay");

            count = 0;

        }



    }

    IEnumerator parkaccessfalse()

    {

        yield return new WaitForSeconds(3.5f);

        parksuccess = false;

    }



    IEnumerator gamecomplete()

    {

        yield return new WaitForSeconds(1.5f);

        gamecond.LevelComplete();

    }

    private void OnCollisionEnter(Collision coll)

    {

        if (coll.gameObject.tag == "parking")

        {

            // Untagging lets this collision start the fill only once per parking object; here
            // parkingobj is the collider's parent, one level up, while the zones go two levels up.
            coll.gameObject.tag = "Untagged";

            parkingobj = coll.gameObject.transform.parent.gameObject;

            parkingcomplete = true;

        }

        if (coll.gameObject.tag == "building")

        {

            coll.gameObject.tag = "Untagged";

            heliSound.SetActive(false);

            sound.CrashSound();

            gamecond.Crashed();

        }

    }

    private void OnTriggerEnter(Collider coll)

    {

        if (coll.gameObject.tag == "trafic")

        {

            // The agent's speed is saved so OnTriggerExit can restore it through navMove once the
            // vehicle leaves.
            traficspeed = coll.gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().speed;

            coll.gameObject.GetComponent<SWS.navMove>().ChangeSpeed(0);

        }

    }

    private void OnTriggerStay(Collider coll)

    {

        if (coll.gameObject.tag == "park1")

        {

            park1 = true;

            // The zone's grandparent is the spot object that holds the passenger group and the two
            // children hidden during parksuccess.
            parkingobj = coll.gameObject.transform.parent.gameObject.transform.parent.gameObject;

        }

        if (coll.gameObject.tag == "park2")

        {

            park2 = true;

            parkingobj = coll.gameObject.transform.parent.gameObject.transform.parent.gameObject;

        }

        if (coll.gameObject.tag == "park3")

        {

            park3 = true;

            parkingobj = coll.gameObject.transform.parent.gameObject.transform.parent.gameObject;

        }

        if (coll.gameObject.tag == "park4")

        {

            park4 = true;

            parkingobj = coll.gameObject.transform.parent.gameObject.transform.parent.gameObject;

        }

    }

    private void OnTriggerExit(Collider coll)

    {

        if (coll.gameObject.tag == "trafic")

        {

            coll.gameObject.GetComponent<SWS.navMove>().ChangeSpeed(traficspeed);

        }

        if (coll.gameObject.tag == "park1")

        {

            // Leaving any one zone cancels the park: the flag, the done latch and the bar all go
            // back to zero.
            park1 = false;

            done = false;

            parkingcomplete = false;

            parkingbar.GetComponent<Image>().fillAmount = 0;

        }

        if (coll.gameObject.tag == "park2")

        {

            park2 = false;

            done = false;

            parkingcomplete = false;

            parkingbar.GetComponent<Image>().fillAmount = 0;

        }

        if (coll.gameObject.tag == "park3")

        {

            park3 = false;

            done = false;

            parkingcomplete = false;

            parkingbar.GetComponent<Image>().fillAmount = 0;

        }

        if (coll.gameObject.tag == "park4")

        {

            park4 = false;

            done = false;

            parkingcomplete = false;

            parkingbar.GetComponent<Image>().fillAmount = 0;

        }

    }



}
