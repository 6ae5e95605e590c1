/*
 * Casts two forward rays each frame, of lengths distance and distance1. When either ray hits a
 * sigstop-tagged collider, it logs which light of the signal is on, judged by which of the
 * parent's first two children is active. Each ray has its own latch flag, so a signal is reported
 * once per approach. The code only writes log messages.
 */
using UnityEngine;

using UnityEngine.UI;

public class checkSignalForPlayer : MonoBehaviour {

    RaycastHit hit;

    public float distance;

    public float distance1;

    private bool detectSignal;

    private bool detectSignal1;

    // Use this for initialization

    void Start ()

    {

		

	}

	// Update is called once per frame

	void Update ()

    {

        if (Physics.Raycast(transform.position, transform.forward, out hit, distance))

        {

            // detectSignal logs each signal once until the ray loses its hit.
            if (hit.collider.tag == "sigstop" && !detectSignal)

            {

                detectSignal = true;

                Debug.Log("stop now");

                // Child 0 is checked before child 1, so if both are active only the first branch
                // runs.
                if (hit.collider.gameObject.transform.parent.transform.GetChild(0).gameObject.activeSelf)

                {

                    Debug.Log("ruk jao");

                }

                else if (hit.collider.gameObject.transform.parent.transform.GetChild(1).gameObject.activeSelf)

                {

                    Debug.Log("ready to go");

                }

                else

                {

                    Debug.Log("gooooooooo");

                }

            }

        }

        else

        {

            Debug.Log("chalta reh");

            detectSignal = false;

        }

        if (Physics.Raycast(transform.position, transform.forward, out hit, distance1))

        {

            if (hit.collider.tag == "sigstop" && !detectSignal1)

            {

                detectSignal1 = true;

                if (hit.collider.gameObject.transform.parent.transform.GetChild(0).gameObject.activeSelf)

                {

                    Debug.Log("gameover");

                }

                else if (hit.collider.gameObject.transform.parent.transform.GetChild(1).gameObject.activeSelf)

                {

                    Debug.Log("gameover not");

                }

                else

                {

                    Debug.Log("gameover not");

                }

            }

        }

        else if (!detectSignal)

        {

            Debug.Log("chalta reh");

            // The second latch clears only on a frame where its ray misses and the first latch is
            // also clear, so while the first ray keeps its sigstop latch the second stays set.
            detectSignal1 = false;

        }

    }



}
