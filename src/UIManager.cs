/*
 * Singleton that shows and hides the game's UI for whichever player type is active. It switches
 * control panels, dialogs and buttons, and animates a parking progress bar. The bar is driven by a
 * timer: ParkingBarProgress stores a target and repeatedly calls SmoothBarFillpos or
 * SmoothBarFillNeg every 0.1 s. Those calls change the fill of the bar's first child Image and can
 * finish the level through GameCompleteScript. The objective, pause and complete dialogs also
 * change Time.timeScale or AudioListener.volume. GamePause reads the active type from
 * VehicleManager.instance, so VehicleManager must exist before the game is paused.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so other scripts should only read it from Start onward; if several
    /// UIManagers wake, the last one wins.
    /// </summary>
    public static UIManager instance = null;

    public GameObject EngineOnButton;

    public GameObject cameraBtn;
    //Controls
    public GameObject SteerButtons;
    public GameObject SteeringWheel, BrakeButton, HandBrakeButton;
    public GameObject gearBox;
    public GameObject VehicleControls, PlaneControls, ThirdPersonControls;

    public GameObject drillerOnBtn, drillerOffBtn;

    //ParkingBar
    public GameObject parkingBar;

    //Dialoge
    [Header("Helper Dialoge")]
    public GameObject GamePause_VehicleSteerControls;
    public GameObject GamePause_PlaneCalibrationControls;
    public GameObject HowToPlayDialoge_Vehicle;
    public GameObject HowToPlayDialoge_Plane;
    public GameObject ObjectiveDialoge;
    public GameObject miniObjective;
    public GameObject PauseDialoge, GameCompleteDialoge, GameFailDialoge, TimeUpDialoge, RateUsDialoge;
    public Text objectiveDialogeText;
    public GameObject NextLevelButton;

    public GameObject helpScreen;
    bool helpScreenDone;
    /// <summary>
    /// Step added to or taken from the bar on each tick; it grows by 0.0001 per tick, so the bar
    /// speeds up: 0.0001, then 0.0002, then 0.0003.
    /// </summary>
    float smooth = 0.0f;
    /// <summary>
    /// Target fill amount that the bar moves toward, set by ParkingBarProgress.
    /// </summary>
    float value = 0;
    bool barFilling = false;
    bool barDraining = false;

    public GameObject GetInTheCarBtn, GetOutTheCarBtn;
    public GameObject BombTriggerBtn;

    //TaskBar
    public Slider taskBar;
    public GameObject switchControlsBtn;

    private void Awake()
    {
        instance = this;
    }

    public void AddTask()
    {
        // Unity's Slider clamps value to its maxValue, so extra calls past the end leave the bar
        // full.
        taskBar.value++;
    }
    // Set Driller Button Controls
    void DrillerBtnStatus(bool isActive)
    {
        // The two buttons are always opposite, so only one of on/off is visible.
        drillerOnBtn.SetActive(isActive);
        drillerOffBtn.SetActive(!isActive);
    }

    //Set getting in and out of vehicle controls
    void GetInTheCar(bool isActive)
    {
        GetInTheCarBtn.SetActive(isActive);
    }
    void GetOutTheCar(bool isActive)
    {
        GetOutTheCarBtn.SetActive(isActive);
    }

    //HowToPlay Dialoge Vehicle and Plane
    public void HowToplay(bool isActive, PlayerType player)
    {
        // Robot has no how-to dialog, so for a Robot this call changes nothing.
        if (player == PlayerType.Car || player == PlayerType.Truck)
        {
            HowToPlayDialoge_Vehicle.SetActive(isActive);
        }
        else if (player == PlayerType.Plane)
        {
            HowToPlayDialoge_Plane.SetActive(isActive);
        }
    }
    void ShowHelpScreen(bool isActive)
    {
        helpScreen.SetActive(isActive);
    }

    //Switch Vehicle Controls
    public void SwitchPlayerControls(PlayerType playerType)
    {
        // Exactly one of the three control sets is left active; a type outside these branches
        // leaves all three as they were.
        if (playerType == PlayerType.Car || playerType == PlayerType.Truck)
        {
            VehicleControls.SetActive(true);
            ThirdPersonControls.SetActive(false);
            PlaneControls.SetActive(false);
        }
        else if (playerType == PlayerType.Plane)
        {
            VehicleControls.SetActive(false);
            ThirdPersonControls.SetActive(false);
            PlaneControls.SetActive(true);
        }
        else if (playerType == PlayerType.Robot)
        {
            VehicleControls.SetActive(false);
            ThirdPersonControls.SetActive(true);
            PlaneControls.SetActive(false);
        }
    }

    //ParkingBar
    void ActiveParkingbar(bool isActive)
    {
        parkingBar.SetActive(isActive);
    }

    void ParkingBarProgress(float target)
    {
        // A target above 0 fills the bar; zero or a negative target drains it.
        value = target;
        if (target > 0)
        {
            // Started by method name, first tick after 0.1 s, then every 0.1 s of scaled time, so
            // renaming the method breaks it without a compile error.
            InvokeRepeating("SmoothBarFillpos", 0.10f, 0.10f);
        }
        else
        {
            value = target;
            InvokeRepeating("SmoothBarFillNeg", 0.10f, 0.10f);
        }
    }

    void SmoothBarFillpos()
    {
        smooth += 0.0001f;
        // Uses <= so the bar can overshoot the target by one step; e.g. fill 0.79, value 0.8,
        // smooth 0.02 gives 0.81 before it stops.
        if (parkingBar.transform.GetChild(0).GetComponent<Image>().fillAmount <= value)
        {
            barFilling = true;
            parkingBar.transform.GetChild(0).GetComponent<Image>().fillAmount += smooth;
        }
        else
        {
            barFilling = false;
        }
        // Completion depends only on reaching 0.9, not on value; a target below 0.9 stops the fill
        // without finishing, and the fill resets to 0 before LevelComplete runs.
        if (parkingBar.transform.GetChild(0).GetComponent<Image>().fillAmount >= 0.9f)
        {
            parkingBar.transform.GetChild(0).GetComponent<Image>().fillAmount = 0.0f;
            GameCompleteScript.instance.LevelComplete();
        }
    }
    public void SmoothBarFillNeg()
    {
        smooth += 0.0001f;
        // Draining stops once the fill is at or below the target, or below 0.01, whichever comes
        // first.
        if (parkingBar.transform.GetChild(0).GetComponent<Image>().fillAmount >= value && parkingBar.transform.GetChild(0).GetComponent<Image>().fillAmount >= 0.01f)
        {
            barDraining = true;
            parkingBar.transform.GetChild(0).GetComponent<Image>().fillAmount -= smooth;
        }
        else
        {
            barDraining = false;
        }
    }

    //Set Engine Start Btn
    public void SetEngineStartButtons(bool isActive)
    {
        EngineOnButton.SetActive(isActive);
    }

    //Set Objective Dialoge
    public void SetObjectDialoge(bool isActive, string text)
    {
        ObjectiveDialoge.SetActive(isActive);
        if (isActive)
        {
            // With timeScale 0, physics and scaled-time Invoke calls stop, including the parking
            // bar ticks and the mini-objective timeout, until the dialog closes.
            Time.timeScale = 0f;
            AudioListener.volume = 0f;
            objectiveDialogeText.text = text;
        }
        else
        {
            Time.timeScale = 1.0f;
            objectiveDialogeText.text = string.Empty;
            AudioListener.volume = 1f;
        }
    }
    //GameManagment
    public void GamePause(bool ispause)
    {
        if (ispause)
        {
            // The ad and the mute happen only when pausing; unpausing just restores volume.
            // Time.timeScale is not changed here.
            AdsManager.instance.ShowChartBoost();
            AudioListener.volume = 0f;

        }
        else
        {
            AudioListener.volume = 1f;
        }
        //If Car or Truck is active
        if (VehicleManager.instance.activePlayerType == PlayerType.Car || VehicleManager.instance.activePlayerType == PlayerType.Truck)
        {
            GamePause_VehicleSteerControls.SetActive(true);
            GamePause_PlaneCalibrationControls.SetActive(false);
        }
        else if (VehicleManager.instance.activePlayerType == PlayerType.Plane)
        {
            GamePause_VehicleSteerControls.SetActive(false);
            GamePause_PlaneCalibrationControls.SetActive(true);

        }
        else
        {
            GamePause_PlaneCalibrationControls.SetActive(false);
            GamePause_VehicleSteerControls.SetActive(false);
        }
        PauseDialoge.SetActive(ispause);
    }
    public void GameComplete()
    {
        AudioListener.volume = 0f;
        GameCompleteDialoge.SetActive(true);
        // GetInt returns 0 when "levelno" was never saved; from level 10 on, the next-level button
        // is hidden.
        if (PlayerPrefs.GetInt("levelno") >= 10)
        {
            NextLevelButton.SetActive(false);
        }
    }
    public void GameFail()
    {
        // Unlike GameComplete, failure leaves audio volume unchanged.
        GameFailDialoge.SetActive(true);
    }

    public void TimeUp()
    {
        TimeUpDialoge.SetActive(true);
    }

    public void RateUsActive()
    {
        RateUsDialoge.SetActive(true);
    }

    public void RateUsDeactive()
    {
        RateUsDialoge.SetActive(false);
    }

    public void MiniObjective(bool isActive, string text)
    {
        // The Animator needs a bool parameter named "slidein" to drive the slide animation.
        miniObjective.GetComponent<Animator>().SetBool("slidein", isActive);
        miniObjective.transform.GetChild(0).GetComponent<Text>().text = text;
        // After 6 s of scaled time the panel slides out and its text is cleared, even if isActive
        // was false.
        Invoke("MoveOutMiniMapObjective", 6);
    }
    private void MoveOutMiniMapObjective()
    {
        miniObjective.GetComponent<Animator>().SetBool("slidein", false);
        miniObjective.transform.GetChild(0).GetComponent<Text>().text = string.Empty;
    }
}
