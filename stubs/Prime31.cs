// Stand-in for Prime31's AdMob plugin for Android, not the service: no network; a requested interstitial
// loads at once, and the user closes every one shown.
using System;
using UnityEngine;

public enum AdMobAndroidAd { smart_banner }

public enum AdMobAdPlacement { BottomCenter }

namespace Prime31
{
    public static class AdMobAndroid
    {
        static bool interstitialLoaded;

        public static void requestInterstital(string adUnitId)
        {
            interstitialLoaded = true;
            AdMobAndroidManager.interstitialReceivedAdEvent?.Invoke();
        }

        public static bool isInterstitalReady() { return interstitialLoaded; }

        public static void displayInterstital()
        {
            interstitialLoaded = false;
            Debug.Log("AdMob: interstitial shown");
            AdMobAndroidManager.interstitialPresentingScreenEvent?.Invoke();
            AdMobAndroidManager.interstitialDismissingScreenEvent?.Invoke();
        }

        public static void createBanner(string adUnitId, AdMobAndroidAd type, AdMobAdPlacement placement)
        {
            Debug.Log("AdMob: " + type + " banner shown at " + placement);
            AdMobAndroidManager.receivedAdEvent?.Invoke();
        }
    }

    public static class AdMobAndroidManager
    {
        public static Action dismissingScreenEvent, leavingApplicationEvent, presentingScreenEvent, receivedAdEvent;
        public static Action<string> failedToReceiveAdEvent, interstitialFailedToReceiveAdEvent;
        public static Action interstitialDismissingScreenEvent, interstitialLeavingApplicationEvent;
        public static Action interstitialPresentingScreenEvent, interstitialReceivedAdEvent;
    }
}
