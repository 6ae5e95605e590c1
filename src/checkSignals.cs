/*
 * Holds a static StopAtSignal flag shared by every instance. CheckSig raises it when the signal's
 * first child is active, and a coroutine then polls every half second and clears the flag once
 * that child turns off.
 */
using System.Collections;

using System.Collections.Generic;

using UnityEngine;

using UnityEngine.AI;



public class checkSignals : MonoBehaviour

{

    public static bool StopAtSignal = false;

    private float speed;
	// Start is called before the first frame update
	void Start()

    {

        StopAtSignal = false;

        speed = GetComponent<NavMeshAgent>().speed;

    }

    // Update is called once per frame

    void Update()

    {



    }

    IEnumerator CheckSignalPosition(GameObject obj)

    {

        yield return new WaitForSeconds(.5f);

        if (!obj.transform.GetChild(0).gameObject.activeSelf)

        {

            StopAtSignal = false;

            // StopAllCoroutines ends every coroutine on this component, including other polling
            // chains started by repeated CheckSig calls.
            StopAllCoroutines();

        }

        else

        {

            // Polls by starting a fresh coroutine each half second rather than looping.
            StartCoroutine(CheckSignalPosition(obj));

        }

    }

    public void CheckSig(GameObject obj)

    {

        if (obj.transform.GetChild(0).gameObject.activeSelf)

        {

            StopAtSignal = true;

            StartCoroutine(CheckSignalPosition(obj));

        }

        else

        {

        }

    }



}
