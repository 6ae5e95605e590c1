/*
 * Acts as the in-level input hub. UI buttons call its public handlers, which play a click through
 * SoundManager, shrink a pressed button to 0.8 scale and restore it to 1 on release. They send yaw
 * to the plane controller and hand pause, restart, ads and level results to UIManager, AdsManager
 * and GameCompleteScript. Pausing sets Time.timeScale to 0, so each handler that loads a scene
 * first sets it back to 1. Awake stores the component in the static instance, so if several exist
 * the last one awoken is reachable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Vehicles.Aeroplane;

public class GameControl : MonoBehaviour {


	public static  GameControl instance = null;
	int gearNo;
	bool isactive;
	/// <summary>
	/// Receives the yaw written by the left and right handlers; it must be assigned in the
	/// inspector or through setDefaultControls before those handlers run.
	/// </summary>
	public AeroplaneUserControl4Axis airControls;




	void Awake()
	{
		instance = this;
	}
	void Start()
	{
		Time.timeScale = 1;
		AdsManager.instance.HideBanner ();
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	void Update()
	{
		// Escape is ignored once Constants.gameOver is set; whether it pauses or resumes depends
		// only on whether the pause dialog is shown.
		if (Input.GetKeyDown (KeyCode.Escape) && !Constants.gameOver) {

			if (UIManager.instance.PauseDialoge.activeSelf == false) {
				// Passing null works because the pause and resume handlers never touch their
				// argument.
				PauseButtonClicked (null);
			} else {
				ResumeButtonClicked (null);
			}

		}

	}



	#region button presses


	public void setDefaultControls(GameObject obj)
	{
		airControls = obj.GetComponent<AeroplaneUserControl4Axis> ();
	}





	public void ButtonReleased (GameObject obj)
	{
		obj.transform.localScale = new Vector3 (1f,1f,1f);
	}


	public void LeftButtonPressed (GameObject obj)
	{
		
		obj.transform.localScale = new Vector3 (0.8f,0.8f,0.8f);
		// Yaw is -1 while held and +1 for the right button; either release sets it to 0, so
		// holding both and letting go of one leaves no yaw.
		airControls.m_Yaw = -1;
	}


	public void LeftButtonReleased (GameObject obj)
	{
		obj.transform.localScale = new Vector3 (1f,1f,1f);
		airControls.m_Yaw = 0;
	}
	public void RightButtonPressed (GameObject obj)
	{
		obj.transform.localScale = new Vector3 (0.8f,0.8f,0.8f);
		airControls.m_Yaw = 1f;
	}


	public void RightButtonReleased (GameObject obj)
	{
		obj.transform.localScale = new Vector3 (1f,1f,1f);
		airControls.m_Yaw = 0f;
	}
		
	public void CameraSwitchPressed(GameObject obj)
	{
		obj.transform.localScale = new Vector3 (0.8f,0.8f,0.8f);
	}
	public void CameraSwitchReleased(GameObject obj)
	{
		obj.transform.localScale = new Vector3 (1f,1f,1f);
	}
	public void PauseButtonClicked (GameObject obj)
	{
		SoundManager.instance.ButtonClickSound ();
		UIManager.instance.GamePause (true);
		// The time scale drops to 0 after the dialog opens, which also freezes coroutines waiting
		// on WaitForSeconds.
		Time.timeScale = 0;
	}

	public void ResumeButtonClicked (GameObject obj)
	{
		SoundManager.instance.ButtonClickSound ();
		// The time scale is restored before the dialog is hidden, the reverse of the order used
		// when pausing.
		Time.timeScale = 1;
		UIManager.instance.GamePause (false);
	}
	public void RestartButtonClicked (GameObject obj)
	{
		SoundManager.instance.ButtonClickSound ();
		Time.timeScale = 1;
		Application.LoadLevel (Application.loadedLevel);
	}
	public void LevelCompleteRestartButtonClicked (GameObject obj)
	{
		SoundManager.instance.ButtonClickSound ();
		Time.timeScale = 1;
		// Unless the saved level is 10, it is lowered by one before the reload; for example,
		// levelno 4 becomes 3, while 10 stays 10.
		if (PlayerPrefs.GetInt ("levelno") != 10) {
			PlayerPrefs.SetInt ("levelno", PlayerPrefs.GetInt ("levelno") - 1);
		}

		Application.LoadLevel (Application.loadedLevel);
	}

	public void MainMenuClicked (GameObject obj)
	{
		SoundManager.instance.ButtonClickSound ();
		Time.timeScale = 1;
		AudioListener.volume = 1;
		Application.LoadLevel (0);
	}


	public void NextLevelButtonClicked(GameObject obj)
	{
		SoundManager.instance.ButtonClickSound ();
		Time.timeScale = 1;
		// This reloads the same scene; which level then runs depends on the levelno in
		// PlayerPrefs, which LevelManager reads in Start.
		Application.LoadLevel(Application.loadedLevel);

	}



	public void objectiveok (){
		SoundManager.instance.ButtonClickSound ();
		UIManager.instance.SetObjectDialoge (false, string.Empty);
		UIManager.instance.HowToplay (true, VehicleManager.instance.activePlayerType);

	}

	public void HornBtnClick (GameObject obj)
	{
		obj.transform.localScale = new Vector3 (0.8f,0.8f,0.8f);
		SoundManager.instance.HornSound ();
	}

	public void HornBtnOff (GameObject obj)
	{
		obj.transform.localScale = new Vector3 (1f,1f,1f);
		SoundManager.instance.HornSoundoff ();
	}

	public void radiobtn (){
		SoundManager.instance.ButtonClickSound ();
		SoundManager.instance.RadioSounds ();
	}
	public void leftSignal(GameObject btn){
		
		// All three signal handlers stop every coroutine on this component and flip isactive; only
		// the order of the click sound differs.
		ResetSignalLights ();
		SoundManager.instance.ButtonClickSound ();
	}

	public void rightSignal(GameObject btn){
		SoundManager.instance.ButtonClickSound ();
		ResetSignalLights ();
	}
	public void ParkingSignal(GameObject btn){
		SoundManager.instance.ButtonClickSound ();
		ResetSignalLights ();
	}

	void ResetSignalLights()
	{
		// This ends any running Signalactivated loop, and with it every other coroutine started on
		// this component.
		StopAllCoroutines();

		isactive = !isactive;
	}



	/// <summary>
	/// Light and button are on for 0.3 s with a blink sound, then off for 0.5 s, and a fresh copy
	/// then starts. One cycle is therefore 0.8 s, repeated until StopAllCoroutines. The waits use
	/// scaled time, so blinking halts while paused.
	/// </summary>
	IEnumerator Signalactivated(GameObject signalLight, GameObject signalbtn)
	{
		signalLight.SetActive(true);
		signalbtn.SetActive(true);
		SoundManager.instance.signalBlinkSounds ();
		yield return new WaitForSeconds(0.3f);
		signalLight.SetActive(false);
		signalbtn.SetActive(false);
		yield return new WaitForSeconds(0.5f);
		StartCoroutine(Signalactivated(signalLight, signalbtn));
	}



	#endregion



	#region popup clicks

	public void WatchVideo()
	{
		SoundManager.instance.ButtonClickSound ();
		// The time scale is resumed only when a rewarded video can be shown; otherwise the level
		// fails at once, as with Cancel.
		if (AdsManager.instance.CheckRewardedVideoIsAvailable ()) {
			AdsManager.instance.ShowRewardedVideo ();
			Time.timeScale = 1;
		} else {
			GameCompleteScript.instance.LevelFail ();
		}
	}

	public void Cancel()
	{
		SoundManager.instance.ButtonClickSound ();
		GameCompleteScript.instance.LevelFail ();
	}
	public void VerticalTiltAdjustment()
	{
		UIManager.instance.HowToplay (false, VehicleManager.instance.activePlayerType);
		Time.timeScale = 1;
		Constants.starttime = true;
		// The current accelerometer reading becomes the neutral pose. The rotation from (0,0,-1)
		// to it is built, and its inverse is stored in the static baseMatrix of
		// AeroplaneUserControl4Axis.
		Quaternion rotateFix = Quaternion.FromToRotation (new Vector3 (0, 0, -1), Input.acceleration);
		AeroplaneUserControl4Axis.baseMatrix = Matrix4x4.TRS (Vector3.zero, rotateFix, new Vector3 (1, 1, 1)).inverse;
	}

	public void TiltAdjustmentDialoge(GameObject dialog)
	{
		SoundManager.instance.ButtonClickSound ();
		dialog.SetActive (true);
		// This opens the dialog and clears the pause state in UIManager without touching the time
		// scale.
		UIManager.instance.GamePause (false);
	}

	public void RateUsIlikeIt(GameObject dialog)
	{
		SoundManager.instance.ButtonClickSound ();
		dialog.SetActive (false);
		PlayerPrefs.SetInt ("rateuscount", -1);
		AdsManager.instance.RateUs ();

	}
	public void RateUsNotNow(GameObject dialog)
	{
		SoundManager.instance.ButtonClickSound ();
		dialog.SetActive (false);
	}

	public void ConratsOk(GameObject obj)
	{
		SoundManager.instance.ButtonClickSound ();
		obj.SetActive (false);
		GameCompleteScript.instance.LevelComplete ();

	}





	#endregion

	public void SetSteerController (int index)
	{
		// Indexes 0 to 3 pick touch screen, gyro, steering wheel or joystick and hide the
		// how-to-play dialog; any other index changes nothing and leaves the dialog open.
		switch (index) {

		case 0:
			RCC.SetMobileController (RCC_Settings.MobileController.TouchScreen);
			UIManager.instance.HowToplay (false, VehicleManager.instance.activePlayerType);
			break;
		case 1:
			RCC.SetMobileController (RCC_Settings.MobileController.Gyro);
			UIManager.instance.HowToplay (false, VehicleManager.instance.activePlayerType);
			break;
		case 2:
			RCC.SetMobileController (RCC_Settings.MobileController.SteeringWheel);
			UIManager.instance.HowToplay (false, VehicleManager.instance.activePlayerType);
			break;
		case 3:
			RCC.SetMobileController (RCC_Settings.MobileController.Joystick);
			UIManager.instance.HowToplay (false, VehicleManager.instance.activePlayerType);
			break;
		}
	}


}
