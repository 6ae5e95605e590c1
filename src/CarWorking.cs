/*
 * Handles trigger contacts of a player-driven car: a building fails the level, and a parking or
 * loadpoint trigger counts one task toward LevelManager's total. When the count reaches TotalTask
 * the level completes. Otherwise the car leaves RCC control and freezes, VehicleManager hands
 * control to the next vehicle, and LevelManager moves to its next checkpoint.
 * Constants.LoadCounter counts deliveries across both handlers and swaps the truck's lift objects
 * from the second delivery on.
 */
using SWS;



using UnityEngine;

using UnityEngine.UI;



public class CarWorking : MonoBehaviour

{

    public GameObject mapPoint;

    private void OnTriggerEnter(Collider coll)

    {

        if (coll.gameObject.tag == "building")

        {

            // Untagging first keeps later contacts with this building from failing the level
            // again.
            coll.gameObject.tag = "Untagged";



            GameCompleteScript.instance.LevelFail();

        }

        if (coll.tag == "parking" && tag == "Player")

        {

            // Dropping the Player tag makes this car ignore every further parking or loadpoint
            // trigger.
            tag = "Untagged";

            Destroy(coll.gameObject);

            LevelManager.instance.levelTask++;



            // Example: with TotalTask 3, the third delivery raises levelTask to 3 and completes
            // the level.
            if (LevelManager.instance.TotalTask == LevelManager.instance.levelTask)

            {

                GameCompleteScript.instance.LevelComplete();

            }

            else

            {

                RCC_SceneManager.Instance.DeRegisterPlayer();



                GetComponent<Rigidbody>().isKinematic = true;



                mapPoint.SetActive(false);



                Constants.LoadCounter++;

                if (Constants.LoadCounter >= 2 && TruckWorking.instance != null)

                {

                    TruckWorking.instance.CarLift1.SetActive(false);

                    TruckWorking.instance.CarLift2.SetActive(true);

                }



                VehicleManager.instance.SetPlayer(PlayerType.Car, 0, false);

                StartCoroutine(LevelManager.instance.ActivateNextCheckPoint());

            }

        }



        if (coll.tag == "loadpoint" && tag == "Player")

        {

            tag = "Untagged";

            Destroy(coll.gameObject);

            LevelManager.instance.levelTask++;

            Constants.LoadCounter++;

            if (Constants.LoadCounter >= 2)

            {

                TruckWorking.instance.CarLift1.SetActive(false);

                TruckWorking.instance.CarLift2.SetActive(true);

            }





            if (LevelManager.instance.TotalTask == LevelManager.instance.levelTask)

            {

                GameCompleteScript.instance.LevelComplete();

            }

            else

            {

                mapPoint.SetActive(false);



                RCC_SceneManager.Instance.DeRegisterPlayer();



                // DelayFreezeCar is invoked by its method name, so renaming it stops the freeze
                // without any compile error.
                Invoke("DelayFreezeCar", 0.5f);





                VehicleManager.instance.SetPlayer(PlayerType.Robot, 0, true);



                StartCoroutine(LevelManager.instance.ActivateNextCheckPoint());

            }

        }



    }

    void DelayFreezeCar()

    {

        GetComponent<Rigidbody>().isKinematic = true;

    }





}
