// Stand-in for the game's ad layer (AdsManager): the door to its ad networks and store pages, which
// are not rebuilt. Each call records its name, in order; nothing is shown and nothing goes out.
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

    public void HideBanner() { calls.Add("HideBanner"); }
    public void ShowInterstitial() { calls.Add("ShowInterstitial"); }
    public void ShowInterstitial_FB() { calls.Add("ShowInterstitial_FB"); }
    public void ShowAppLovin() { calls.Add("ShowAppLovin"); }
    public void ShowChartBoost() { calls.Add("ShowChartBoost"); }
    public void ShowUnityAd() { calls.Add("ShowUnityAd"); }
    public void ShowRewardedVideo() { calls.Add("ShowRewardedVideo"); }
    public void RateUs() { calls.Add("RateUs"); }
    public void MoreApps() { calls.Add("MoreApps"); }
    public bool CheckRewardedVideoIsAvailable()
    {
        calls.Add("CheckRewardedVideoIsAvailable");
        return rewardedVideoAvailable;
    }
}
