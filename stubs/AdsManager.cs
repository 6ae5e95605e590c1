// Stand-in for the game's ad layer (AdsManager): the door to its ad networks and store pages, which
// are not rebuilt. Each call records its name, in order, and prints it; nothing is shown and nothing
// goes out.
using System.Collections.Generic;
using UnityEngine;

public class AdsManager : MonoBehaviour
{
    public static AdsManager instance;
    // The calls made, in order, where a test can read them.
    public static List<string> calls = new List<string>();
    // No rewarded video is ever loaded; only a test's own call sets this.
    public static bool rewardedVideoAvailable;

    void Awake() { instance = this; }

    static void Record(string call)
    {
        calls.Add(call);
        System.Console.WriteLine("AdsManager: " + call);
    }

    public void HideBanner() { Record("HideBanner"); }
    public void ShowInterstitial() { Record("ShowInterstitial"); }
    public void ShowInterstitial_FB() { Record("ShowInterstitial_FB"); }
    public void ShowAppLovin() { Record("ShowAppLovin"); }
    public void ShowChartBoost() { Record("ShowChartBoost"); }
    public void ShowUnityAd() { Record("ShowUnityAd"); }
    public void ShowRewardedVideo() { Record("ShowRewardedVideo"); }
    public void RateUs() { Record("RateUs"); }
    public void MoreApps() { Record("MoreApps"); }
    public bool CheckRewardedVideoIsAvailable()
    {
        Record("CheckRewardedVideoIsAvailable");
        return rewardedVideoAvailable;
    }
}
