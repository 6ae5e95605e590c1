/*
 * Forwards UI button events to the shared AdsManager instance, each method passing one call
 * straight through so buttons need no reference of their own.
 */
using UnityEngine;

public class AdsButtoncalling : MonoBehaviour {
    void Start() {
    }

    public void HideBanner() {
        // Needs AdsManager.instance assigned first; if it is null, a click throws
        // NullReferenceException.
        AdsManager.instance.HideBanner();
    }
    public void ShowInterstitial() {
        AdsManager.instance.ShowInterstitial();
    }
    public void ShowApplovin() {
        AdsManager.instance.ShowAppLovin();
    }
    public void ShowApplovinRewarded() {
        AdsManager.instance.ShowRewardedVideo();
    }
    public void ShowChartBoost() {
        AdsManager.instance.ShowChartBoost();
    }
    public void ShowUnityAd() {
        AdsManager.instance.ShowUnityAd();
    }
    public void ShowAdcoloyInterstitial() {
    }
    public void ShowAdcoloyRewardedVideo() {
    }
}
