/*
 * Moves a passenger figure toward the door-tagged object. Once a 1-unit forward ray touches the
 * Player, it hides the figure, counts it in checkparking.passengerloadcount and adds 500 to the
 * saved cash.
 */
using UnityEngine;

using UnityEngine.UI;

public class characterMovement : MonoBehaviour {

    GameObject door;

    bool done;

    public GameObject dollar;

    public Text cashtext;

    RaycastHit hit;

    SoundManager sound;

    // Use this for initialization

    void Start ()

    {

        sound = GameObject.Find("SoundManager").GetComponent<SoundManager>();

    }

	// Update is called once per frame

	void Update () {

        door = GameObject.FindGameObjectWithTag("door");

        // The door is looked up every frame and the step is 0.06 units per frame, so walking speed
        // follows the frame rate.
        transform.position= Vector3.MoveTowards(transform.position, door.transform.position, 0.06f);

        if (Physics.Raycast(transform.position, transform.forward, out hit, 1f))

        {

            if (hit.transform.tag == "Player")

            {

                if (!done)

                {

                    done = true;

                    sound.ChildHurrah();

                }

                // Deactivating stops further Update calls, so each figure is counted and paid
                // once; the rest of this call still runs.
                gameObject.SetActive(false);

                checkparking.passengerloadcount++;

                if (!dollar.GetComponent<Animation>().isPlaying)

                {

                    dollar.GetComponent<Animation>().Play();

                }

                PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") + 500);

                cashtext.text = PlayerPrefs.GetInt("cash").ToString();

            }

        }

    }

}
