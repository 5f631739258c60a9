// Stand-in for the Chartboost SDK, not the service: no network; an interstitial shows at once and the user closes it.
using System;
using UnityEngine;

namespace ChartboostSDK
{
    public enum CBLocation { Default, HomeScreen }

    public enum CBImpressionError { }

    public static class Chartboost
    {
        public static Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
        public static Action<CBLocation> didDismissInterstitial, didClickInterstitial;

        public static void cacheMoreApps(CBLocation location) { Debug.Log("Chartboost: more apps cached at " + location); }

        public static void showInterstitial(CBLocation location)
        {
            Debug.Log("Chartboost: interstitial shown at " + location);
            didDismissInterstitial?.Invoke(location);
        }
    }
}
