// Stand-in for Unity Ads, not the service: no network; a video is ready once initialized on a supported platform.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static bool initialized;
        public static bool isSupported = true;
        public static bool allowPrecache;

        public static void Initialize(string gameId) { initialized = true; }

        public static bool isReady() { return isSupported && initialized; }

        public static void Show() { Debug.Log("Unity Ads: video shown"); }
    }
}
