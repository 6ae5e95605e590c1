/*
 * Ends a level as completed, failed or timed out: it shows the matching UI panel, saves progress
 * to PlayerPrefs, stops game time and shows an ad. Awake stores the object in the static instance
 * so other scripts can reach it. The done flag lets only the first of LevelComplete, LevelFail or
 * TimeUp run; the later calls do nothing. Start seeds default PlayerPrefs keys so that later reads
 * find a value.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameCompleteScript : MonoBehaviour {

    public static GameCompleteScript instance=null;    
    bool done;
    public Text totalCash, levelCash, Rank, congratsText;
    public GameObject planeUiControls;
    public string[] totalRanks;
    public Text flightTime;
    public TimeerScript timer;
    int totalTime, min, sec;
    float starscale = 70f;


    void Awake()
    {
        instance = this;
    }

	// Use this for initialization
	void Start () {
        done = false;
        if (!PlayerPrefs.HasKey("rateuscount"))
            PlayerPrefs.SetInt("rateuscount", 0);
        if (!PlayerPrefs.HasKey("rank"))
            PlayerPrefs.SetInt("rank", -1);
        if (!PlayerPrefs.HasKey("unlockClassic"))
            PlayerPrefs.SetInt("unlockClassic", 0);
        if (!PlayerPrefs.HasKey("unlockChallenge"))
            PlayerPrefs.SetInt("unlockChallenge", 0);

    }


    public IEnumerator gameFail()
    {
        // This is scaled time, so the coroutine must be started with StartCoroutine and waits 1.2
        // game seconds before LevelFail.
        yield return new WaitForSeconds(1.2f);
        LevelFail();

    }


    public void RankUp()
    {
        // Each call raises the saved rank by one, up to the last of totalRanks.
        if (PlayerPrefs.GetInt("rank") < totalRanks.Length - 1)
            PlayerPrefs.SetInt("rank", PlayerPrefs.GetInt("rank") + 1);
        Rank.text = totalRanks[PlayerPrefs.GetInt("rank")];
    }

    public void LevelComplete()
    {
        if (!done)
        {
            Constants.starttime = false;
            Constants.LevelOver = true;
            Constants.gameOver = true;
            done= true;
            UIManager.instance.GameComplete();
            levelCash.text = AirCraftWorking.TotalLevelCash.ToString();
            totalCash.text = PlayerPrefs.GetInt("cash").ToString();
            if (PlayerPrefs.GetInt("Mode") == 3)
            {
                // The flight time is the level's limit minus the timer's current min and sec, with
                // levels indexed from 1. For example, 150 s minus 65 s gives 85 s, which shows as
                // "01 : 25".
                totalTime = ((timer.levelMin[PlayerPrefs.GetInt("levelno") - 1]) * 60 + ((int)timer.levelSec[PlayerPrefs.GetInt("levelno") - 1])) - ((timer.min * 60 + (int)timer.sec));
                min = totalTime / 60;
                sec = totalTime % 60;
                if (sec < 10)
                    flightTime.text = "0" + min + " : " + "0" + sec;
                else
                    flightTime.text = "0" + min + " : " + sec;
            }
            // In mode 1, below level 10, a win unlocks the next level only if the level just
            // played is the highest one unlocked, so replaying an earlier level leaves the unlock
            // where it is.
            if (PlayerPrefs.GetInt("levelno") != 10 && PlayerPrefs.GetInt("Mode") == 1)
            {
                if (PlayerPrefs.GetInt("Mode" + PlayerPrefs.GetInt("Mode") + "unlocklevelno") == PlayerPrefs.GetInt("levelno"))
                {
                    PlayerPrefs.SetInt("Mode" + PlayerPrefs.GetInt("Mode") + "unlocklevelno", PlayerPrefs.GetInt("levelno") + 1);
                }
                
                PlayerPrefs.SetInt("levelno", PlayerPrefs.GetInt("levelno") + 1);
            }
            
            CheckRateUs();
            Time.timeScale = 0f;
            planeUiControls.SetActive(false);
            Invoke("DelayPause", 3f);
            AdsManager.instance.ShowUnityAd();
        }
    }
    void CheckRateUs()
    {
        // A count of -1 turns the prompt off. Otherwise every second completion resets the count
        // to 0 and shows the rate-us panel.
        if (PlayerPrefs.GetInt("rateuscount") != -1)
        {
            PlayerPrefs.SetInt("rateuscount", (PlayerPrefs.GetInt("rateuscount") + 1));
            if (PlayerPrefs.GetInt("rateuscount") == 2)
            {
                PlayerPrefs.SetInt("rateuscount", 0);
                UIManager.instance.RateUsActive();
            }
        }
    }
    public void LevelFail()
    {
        if (!done)
        {

            UIManager.instance.GameFail();
            Time.timeScale = 0f;
           
            Constants.gameOver = true;
            AdsManager.instance.ShowUnityAd();
            done = true;
        }
    }

    public void TimeUp()
    {
        if (!done)
        {


            UIManager.instance.TimeUp();
            // Game time keeps running here until DelayPause stops it.
            Invoke("DelayPause", 3f);
            Constants.gameOver = true;
            AdsManager.instance.ShowUnityAd();
            done = true;
        }
    }
    
    public void Crashed()
    {
        // This does not set done, so a later LevelFail or TimeUp still runs.
        Time.timeScale = 0f;
    }
    void DelayPause()
    {
        Time.timeScale = 0f;
    }
}
