using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the program afresh at the main menu with nothing saved, and plays it through
// example/'s scenes and commands.
public abstract class Play
{
    protected Play()
    {
        PlayerPrefs.DeleteAll();
        AdsManager.calls.Clear();
        AdsManager.rewardedVideoAvailable = false;
        Time.timeScale = AudioListener.volume = 1;
        Input.acceleration = new Vector3(0, 0, -1);
        Host.quit = false;
        Program.Start();
    }

    protected static void Run(params string[] lines) { foreach (string line in lines) Program.Run(line); }
    protected static GameObject Find(string name) { return Program.Find(name); }
    protected static bool On(string name) { return Find(name).activeInHierarchy; }
    protected static string Text(string name) { return Find(name).GetComponent<Text>().text; }
    protected static T Get<T>(string name) { return Find(name).GetComponent<T>(); }
    protected static int Pref(string key) { return PlayerPrefs.GetInt(key); }
    protected static string Scene { get { return SceneManager.GetActiveScene().name; } }
    protected static string LastAd { get { return AdsManager.calls.LastOrDefault(); } }
    protected static GameObject Player { get { return VehicleManager.instance.selectedPlayer; } }

    // Opens Gameplay in a mode and level, as the selection screens leave them.
    protected static void Open(int level, int mode = 1)
    {
        PlayerPrefs.SetInt("Mode", mode);
        PlayerPrefs.SetInt("levelno", level);
        Host.Load(3);
    }

    // Opens a mission, closes its objective and waits for its first checkpoint.
    protected static void Mission(int level)
    {
        Open(level);
        Run("press GameControl objectiveok", "wait 0.6");
    }
}
