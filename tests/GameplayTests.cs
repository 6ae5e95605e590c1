/*
 * Gameplay-scene tests drive each scenario through the inherited helpers. Run takes short scripts:
 * press a handler, enter, stay in or exit a trigger, hit an object, wait seconds, or press a key.
 * The tests then check the outcome through active objects, UI text, PlayerPrefs, Time.timeScale,
 * AudioListener.volume and the last ad call logged by AdsManager. Each test starts a level with
 * Mission or Open and may restart another level partway through.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameplayTests : Play
{
    [Fact]
    public void PauseResumeAndLeave()
    {
        Mission(3);
        // Pausing shows both pause panels, sets time scale and volume to 0, and logs a ChartBoost
        // call as the latest ad.
        Run("press GameControl PauseButtonClicked");
        Assert.True(On("PauseDialoge"));
        Assert.True(On("GamePause_VehicleSteerControls"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal("ShowChartBoost", LastAd);
        Run("press GameControl ResumeButtonClicked");
        Assert.False(On("PauseDialoge"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, AudioListener.volume);
        // Escape follows the same toggle as the buttons: the first press pauses, and the second
        // resumes with scale and volume back at 1.
        Run("key escape");
        Assert.True(On("PauseDialoge"));
        Assert.Equal(0, Time.timeScale);
        Run("key escape");
        Assert.False(On("PauseDialoge"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, AudioListener.volume);
        // Once the truck has entered its parking trigger, escape no longer opens the pause dialog.
        Run("enter Truck0 L3parking1", "key escape");
        Assert.False(On("PauseDialoge"));

        // Restart keeps levelno at 3 and reloads Level3, while the later restart with levelno
        // forced to 10 opens Level10, so restart follows the stored pref.
        Run("press GameControl LevelCompleteRestartButtonClicked");
        Assert.Equal(3, Pref("levelno"));
        Assert.True(On("Level3"));
        Run("press GameControl objectiveok", "key escape");
        Assert.True(On("PauseDialoge"));
        Run("press GameControl RestartButtonClicked");
        Assert.Equal(3, Pref("levelno"));
        Assert.False(On("PauseDialoge"));
        PlayerPrefs.SetInt("levelno", 10);
        Run("press GameControl LevelCompleteRestartButtonClicked");
        Assert.Equal(10, Pref("levelno"));
        Assert.True(On("Level10"));
        PlayerPrefs.SetInt("levelno", 4);
        // NextLevelButtonClicked opens the level held in levelno (4 here), not the one after the
        // current level 10.
        Run("press GameControl NextLevelButtonClicked");
        Assert.True(On("Level4"));
        // Leaving for the menu undoes the pause state, with volume and time scale both at 1.
        Run("press GameControl MainMenuClicked");
        Assert.Equal("MainMenu", Scene);
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void LevelComplete()
    {
        // Starting from 700 cash with the unlock at 4, finishing level 4 shows levelCash 0 and
        // totalCash 700. Both the unlock and levelno then move to 5.
        PlayerPrefs.SetInt("cash", 700);
        PlayerPrefs.SetInt("Mode1unlocklevelno", 4);
        Mission(4);
        Run("enter Car0 L4parking1");
        Assert.True(On("GameCompleteDialoge"));
        Assert.True(On("NextLevelButton"));
        Assert.Equal("0", Text("levelCash"));
        Assert.Equal("700", Text("totalCash"));
        Assert.Equal(5, Pref("Mode1unlocklevelno"));
        Assert.Equal(5, Pref("levelno"));
        Assert.False(On("RateUsDialoge"));
        Assert.False(On("PlaneControls"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("ShowUnityAd", LastAd);
        // After completion, LevelFail and TimeUp open neither dialog, and the ad log still holds
        // one ShowUnityAd, so the end states exclude each other.
        GameCompleteScript.instance.LevelFail();
        GameCompleteScript.instance.TimeUp();
        Assert.False(On("GameFailDialoge"));
        Assert.False(On("TimeUpDialoge"));
        Assert.Single(AdsManager.calls, "ShowUnityAd");

        // Completing level 2 while the unlock is already 5 leaves it at 5 and sets levelno to 3.
        // This time the rate dialog appears, which it did not after level 4.
        Mission(2);
        Run("enter Car0 L2loadpoint1");
        Assert.Equal(5, Pref("Mode1unlocklevelno"));
        Assert.Equal(3, Pref("levelno"));
        Assert.True(On("RateUsDialoge"));
        // With rateuscount at -1, two ConratsOk presses on level 10 leave the rate dialog hidden
        // and the count unchanged. The next-level button is absent and levelno stays 10.
        PlayerPrefs.SetInt("rateuscount", -1);
        Mission(10);
        Run("press GameControl ConratsOk RateUsDialoge", "press GameControl ConratsOk RateUsDialoge");
        Assert.False(On("NextLevelButton"));
        Assert.Equal(10, Pref("levelno"));
        Assert.False(On("RateUsDialoge"));
        Assert.Equal(-1, Pref("rateuscount"));
        // In the Open(2, 2) setup, ConratsOk leaves levelno at 2, while completing Mission(2)
        // above raised it to 3.
        Open(2, 2);
        Run("press GameControl ConratsOk RateUsDialoge");
        Assert.Equal(2, Pref("levelno"));
    }

    [Fact]
    public void TimeUpAndFlightTime()
    {
        Mission(1);
        // The timer is set to 0:01, and after two seconds it still reads 1, so it does not run
        // down until VerticalTiltAdjustment is pressed. One second after that press, the time-up
        // dialog opens with a Unity ad.
        TimeerScript timer = GameCompleteScript.instance.timer;
        timer.min = 0;
        timer.sec = 1;
        Run("wait 2");
        Assert.Equal(1, timer.sec);
        Run("press GameControl VerticalTiltAdjustment", "wait 1");
        Assert.True(On("TimeUpDialoge"));
        Assert.Equal("ShowUnityAd", LastAd);
        // Three more seconds of waiting leave time frozen at 0 in the time-up state.
        Run("wait 3");
        Assert.Equal(0, Time.timeScale);

        Open(2, 3);
        // Waiting 4.9 s after the same press and then confirming shows the flight clock as "00 :
        // 05", with zero-padded minutes and seconds.
        Run("press GameControl VerticalTiltAdjustment", "wait 4.9", "press GameControl ConratsOk RateUsDialoge");
        Assert.Equal("00 : 05", Text("flightTime"));
    }

    [Fact]
    public void Popups()
    {
        // With no rewarded video available, WatchVideo opens the fail dialog and makes no
        // ShowRewardedVideo call.
        Mission(2);
        Run("press GameControl WatchVideo");
        Assert.True(On("GameFailDialoge"));
        Assert.DoesNotContain("ShowRewardedVideo", AdsManager.calls);
        Mission(2);
        // With a video available, the press plays it even from a frozen game. The scale returns to
        // 1 and the fail dialog hides, and Cancel brings that dialog back.
        AdsManager.rewardedVideoAvailable = true;
        Time.timeScale = 0;
        Run("press GameControl WatchVideo");
        Assert.Equal("ShowRewardedVideo", LastAd);
        Assert.Equal(1, Time.timeScale);
        Assert.False(On("GameFailDialoge"));
        Run("press GameControl Cancel");
        Assert.True(On("GameFailDialoge"));

        Mission(2);
        GameCompleteScript.instance.LevelComplete();
        GameCompleteScript.instance.LevelComplete();
        Find("RateUsDialoge").SetActive(true);
        // NotNow and IlikeIt both close the dialog, and IlikeIt also sets rateuscount to -1 and
        // logs RateUs.
        Run("press GameControl RateUsNotNow RateUsDialoge");
        Assert.False(On("RateUsDialoge"));
        Find("RateUsDialoge").SetActive(true);
        Run("press GameControl RateUsIlikeIt RateUsDialoge");
        Assert.False(On("RateUsDialoge"));
        Assert.Equal(-1, Pref("rateuscount"));
        Assert.Equal("RateUs", LastAd);

        Mission(2);
        // On a fresh level 2, ConratsOk leaves the complete dialog open.
        Run("press GameControl ConratsOk RateUsDialoge");
        Assert.True(On("GameCompleteDialoge"));
    }

    [Fact]
    public void HornRadioAndSignalButtons()
    {
        Mission(2);
        SoundManager sound = SoundManager.instance;
        // Holding the horn plays it and shrinks the button to 0.8 scale, and HornBtnOff stops it
        // and restores scale 1.
        Run("press GameControl HornBtnClick HornBtn");
        Assert.True(sound.horn.isPlaying);
        Assert.Equal(0.8f, Find("HornBtn").transform.localScale.x);
        Run("press GameControl HornBtnOff HornBtn");
        Assert.False(sound.horn.isPlaying);
        Assert.Equal(1, Find("HornBtn").transform.localScale.x);
        // radiobtn toggles: the first press starts the radio and the second stops it.
        Run("press GameControl radiobtn");
        Assert.True(sound.radio.isPlaying);
        Run("press GameControl radiobtn");
        Assert.False(sound.radio.isPlaying);
        foreach (string button in new[] { "leftSignal", "rightSignal", "ParkingSignal" })
        {
            // The click sound is stopped first, so isPlaying can only be true if this button's
            // press restarted it.
            sound.buttonClick.Stop();
            Run("press GameControl " + button + " HornBtn");
            Assert.True(sound.buttonClick.isPlaying);
        }
    }

    [Fact]
    public void ParkingSpot()
    {
        Open(0, 2);
        Run("press GameControl objectiveok");
        Image fill = Get<Image>("UIManager/parkingBar/Fill");
        Run("stay Car0 park1", "stay Car0 park2", "stay Car0 park3", "stay Car0 park4");
        // One stay on each of the four sensors fills the bar only partly, between 0.05 and 0.5,
        // and leaving any one sensor (park2) drops it to 0.
        Assert.InRange(fill.fillAmount, 0.05f, 0.5f);
        Run("exit Car0 park2");
        Assert.Equal(0, fill.fillAmount);
        // After 0.7 s of full parking, both markers and the vehicle controls hide and the car
        // turns kinematic.
        Run("stay Car0 park2", "wait 0.7");
        Assert.False(On("Marker0"));
        Assert.False(On("Marker1"));
        Assert.False(On("VehicleControls"));
        Assert.True(Get<Rigidbody>("Car0").isKinematic);
        characterMovement[] walkers = Enumerable.Range(0, 3).Select(i => Get<characterMovement>("Walker" + i)).ToArray();
        // The passengers start walking one a second, and the car is held 4.5 s after the third, even
        // when the sensors fill the bar again meanwhile.
        Assert.Equal(new[] { true, false, false }, walkers.Select(w => w.enabled));
        Run("stay Car0 park1", "stay Car0 park2", "stay Car0 park3", "stay Car0 park4", "wait 0.9");
        Assert.Equal(new[] { true, true, false }, walkers.Select(w => w.enabled));
        Run("wait 1");
        Assert.Equal(new[] { true, true, true }, walkers.Select(w => w.enabled));
        // Waits of 4 s and then 1 s bracket the 4.5 s hold after the third walker starts: controls
        // are still hidden at 4 s and back with a dynamic car after 5 s.
        Run("wait 4");
        Assert.False(On("VehicleControls"));
        Run("wait 1");
        Assert.True(On("VehicleControls"));
        Assert.False(Get<Rigidbody>("Car0").isKinematic);

        // With every passenger aboard, the next full park lets the car's own passengers out.
        Run("stay Car0 park1", "stay Car0 park2", "stay Car0 park3", "stay Car0 park4", "wait 0.7");
        Assert.All(Enumerable.Range(0, 3).Select(i => Find("Seated" + i)), p => Assert.True(p.activeSelf && p.GetComponent<Animator>().GetBool("iswalk")));
        Assert.False(On("VehicleControls"));
        Assert.True(Get<Rigidbody>("Car0").isKinematic);
        // In this state CamBtnClick does not bring up the complete dialog at once; it appears 1.5
        // s later.
        CameraController.instance.CamBtnClick();
        Assert.False(On("GameCompleteDialoge"));
        Run("wait 1.5");
        Assert.True(On("GameCompleteDialoge"));

        // Entering the traffic car's trigger stops its NavMeshAgent (speed 0), and exiting
        // restores speed 8.
        Run("enter Car0 TrafficCar");
        Assert.Equal(0, Get<UnityEngine.AI.NavMeshAgent>("TrafficCar").speed);
        Run("exit Car0 TrafficCar");
        Assert.Equal(8, Get<UnityEngine.AI.NavMeshAgent>("TrafficCar").speed);
        Open(0, 2);
        // Hitting a building plays the crash sound, hides heliSound and freezes time.
        Run("press GameControl objectiveok", "hit Car0 Building");
        Assert.True(SoundManager.instance.crash.isPlaying);
        Assert.False(On("heliSound"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void PassengerBoards()
    {
        Open(0, 2);
        Run("press GameControl objectiveok");
        // Enabling Walker0 starts its walk. At 0.5 s it is still shown and past z = -4, and by 2 s
        // it has boarded: hidden, 500 in both the pref and cashtext, cheer and dollar animation
        // playing, and the static load count at 1.
        Get<characterMovement>("Walker0").enabled = true;
        Run("wait 0.5");
        Assert.True(On("Walker0"));
        Assert.True(Find("Walker0").transform.position.z > -4);
        Run("wait 1.5");
        Assert.False(On("Walker0"));
        Assert.Equal(500, Pref("cash"));
        Assert.Equal("500", Text("cashtext"));
        Assert.True(SoundManager.instance.childHurrah.isPlaying);
        Assert.True(Get<Animation>("dollar").isPlaying);
        Assert.Equal(1, checkparking.passengerloadcount);
    }

    [Fact]
    public void Signals()
    {
        // Console output is captured in a StringWriter for the first second of the level. It is
        // restored before the asserts, so a failed assertion does not leave Console writing into
        // the buffer. Each of the two phrases must be logged exactly once.
        TextWriter console = System.Console.Out;
        StringWriter log = new StringWriter();
        System.Console.SetOut(log);
        Open(0, 2);
        Run("press GameControl objectiveok", "wait 1");
        System.Console.SetOut(console);
        Assert.Single(Regex.Matches(log.ToString(), "stop now"));
        Assert.Single(Regex.Matches(log.ToString(), "ruk jao"));

        // CheckSig on the traffic car raises the static StopAtSignal flag. Hiding Red clears it
        // within 0.5 s, and a second CheckSig with Red off keeps it false.
        Run("press TrafficCar CheckSig Signal", "wait 1");
        Assert.True(checkSignals.StopAtSignal);
        Find("Red").SetActive(false);
        Run("wait 0.5");
        Assert.False(checkSignals.StopAtSignal);
        Run("press TrafficCar CheckSig Signal", "wait 0.5");
        Assert.False(checkSignals.StopAtSignal);
    }

    [Fact]
    public void MiniObjectiveAndTaskBar()
    {
        Mission(2);
        // The mini objective slides in with its text, and after 6 s it slides out and its text is
        // cleared to empty.
        UIManager.instance.MiniObjective(true, "Find the truck");
        Assert.True(Get<Animator>("miniObjective").GetBool("slidein"));
        Assert.Equal("Find the truck", Text("UIManager/miniObjective/Text"));
        Run("wait 6");
        Assert.False(Get<Animator>("miniObjective").GetBool("slidein"));
        Assert.Equal("", Text("UIManager/miniObjective/Text"));
        // Each AddTask press moves the task slider one step, so two presses give 2.
        Run("press UIManager AddTask", "press UIManager AddTask");
        Assert.Equal(2, Get<Slider>("taskBar").value);
    }
}
