/*
 * Runs ad display for the game across scenes from one persistent object, driving AdMob through
 * Prime31 plus Unity Ads and Chartboost, and only when isFree is set. Start caches ads, hooks SDK
 * callbacks and, in the Preload scene, waits for Unity Ads before showing one and moving to
 * mainScene. showInterstitial raises the static counter and shows AdMob; when that interstitial
 * closes, the counter's parity picks Chartboost or Unity Ads next. OnDestroy removes the handlers
 * Start added, so Start and OnDestroy must stay paired.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;
public class Ads : MonoBehaviour
{
	/// <summary>
	/// Start point for the Unity Ads wait timeout in Start; nothing here assigns it, so it keeps
	/// its default.
	/// </summary>
	private float _startTime;
    /// <summary>
    /// Shared across instances and scenes; each showInterstitial call adds one, and
    /// interstitialDismissingScreenEvent reads its parity.
    /// </summary>
    public static int counter=0;
	public static Ads _instance=null;
	/// <summary>
	/// Lazy accessor: reuses a scene Ads if one exists, otherwise builds one on a new object, names
	/// the object "Admanager" and keeps it alive across scene loads.
	/// </summary>
	public static Ads Instance {
		
		get {
			if (!_instance) {
				_instance = FindObjectOfType (typeof(Ads)) as Ads;
				if (!_instance) {
					GameObject managerObject = new GameObject ("Admanager");
					_instance = managerObject.AddComponent<Ads> ();
				} else {
					_instance.gameObject.name = "Admanager";
				}
				DontDestroyOnLoad (_instance.gameObject);
			}
			return _instance;
			
		}
	}
    /// <summary>
    /// Gates every ad call in Start and showInterstitial; when false, Start does nothing beyond
    /// DontDestroyOnLoad.
    /// </summary>
    private bool isFree=true;
    string admobAndroidBanner = "YOUR_ADMOB_ANDROID_BANNER_ID";
    string admobAndroidInter = "YOUR_ADMOB_ANDROID_INTERSTITIAL_ID";
    string admobIOSBanner = "YOUR_ADMOB_IOS_BANNER_ID";
    string admobIOSInter = "YOUR_ADMOB_IOS_INTERSTITIAL_ID";
    string UnityAndroidAdID = "YOUR_UNITY_ADS_ANDROID_GAME_ID";
    string UnityiOSAdID = "YOUR_UNITY_ADS_IOS_GAME_ID";
    /// <summary>
    /// Seconds Start may wait for Unity Ads readiness; with _yieldTime at 1 that is about 15 polls.
    /// </summary>
    float timeout =15f;
    string mainScene="CS_StartMenu";
    float _yieldTime =1f;
   
    /// <summary>
    /// Static, so the same value is read from every Ads instance.
    /// </summary>
    static bool isEnableReviewReward = true ;

	/// <summary>
	/// Exposes the static review-reward flag to callers.
	/// </summary>
	public bool is_EnableReviewReward()
    {
		return isEnableReviewReward;
    }
    // Use this for initialization
    IEnumerator Start()
    {
        // Runs as a coroutine because of the readiness wait below.
        DontDestroyOnLoad(gameObject);
        if (isFree)
        {
            // Requests an AdMob interstitial early so one may be ready when showInterstitial first
            // runs.
            Prime31.AdMobAndroid.requestInterstital(admobAndroidInter);
            if (Advertisement.isSupported)
            {
                // Initialize only runs where Unity Ads reports support; elsewhere isReady stays
                // false and the wait below ends by timeout.
                Advertisement.allowPrecache = true;
                Advertisement.Initialize(UnityAndroidAdID);
            }
            ChartboostSDK.Chartboost.cacheMoreApps(ChartboostSDK.CBLocation.Default);
            // Handlers are added once per Start and removed in OnDestroy; a second live Ads component
            // would run Start too and attach them again, firing each callback twice.
            Prime31.AdMobAndroidManager.dismissingScreenEvent += dismissingScreenEvent;
            Prime31.AdMobAndroidManager.failedToReceiveAdEvent += failedToReceiveAdEvent;
            Prime31.AdMobAndroidManager.leavingApplicationEvent += leavingApplicationEvent;
            Prime31.AdMobAndroidManager.presentingScreenEvent += presentingScreenEvent;
            Prime31.AdMobAndroidManager.receivedAdEvent += receivedAdEvent;
            Prime31.AdMobAndroidManager.interstitialDismissingScreenEvent += interstitialDismissingScreenEvent;
            Prime31.AdMobAndroidManager.interstitialFailedToReceiveAdEvent += interstitialFailedToReceiveAdEvent;
            Prime31.AdMobAndroidManager.interstitialLeavingApplicationEvent += interstitialLeavingApplicationEvent;
            Prime31.AdMobAndroidManager.interstitialPresentingScreenEvent += interstitialPresentingScreenEvent;
            Prime31.AdMobAndroidManager.interstitialReceivedAdEvent += interstitialReceivedAdEvent;
            ChartboostSDK.Chartboost.didFailToLoadInterstitial += cb_failad;
            ChartboostSDK.Chartboost.didDismissInterstitial += cb_dismiss;
            ChartboostSDK.Chartboost.didClickInterstitial += cb_dismiss;

            // Banner uses the smart size at bottom centre and stays up; nothing here removes it.
            Prime31.AdMobAndroid.createBanner(admobAndroidBanner, AdMobAndroidAd.smart_banner, AdMobAdPlacement.BottomCenter);
            
            // Checks readiness once per _yieldTime; it breaks once time since level load minus
            // _startTime passes timeout, so a missing ad delays Preload by about 15 seconds.
            while (!Advertisement.isReady())
            {
                if (Time.timeSinceLevelLoad - _startTime > timeout)
                {
                    Debug.LogWarning(
                        "Unity Ads failed to initialize in a timely manner. Ad will not be shown on load.");
                    break;
                }
    
                yield return new WaitForSeconds(_yieldTime);
            }

            // Both steps run in the same frame, so the scene load is requested right after the ad
            // is shown.
            if (Application.loadedLevelName == "Preload")
                showUnity();
            if (Application.loadedLevelName == "Preload")
                Application.LoadLevel(mainScene);

        }
    }

    public void showInterstitial()
    {
        if (isFree)
        {

            // Counter rises before the ad shows, so the first call leaves it at 1 (odd) and the
            // dismiss handler then picks showUnity; the second leaves 2 and picks Chartboost.
            counter += 1;
            showAdmob();
           
        }
    }

    public void showUnity()
    {
        // Falls back to a Chartboost interstitial at the default location when no Unity ad is
        // ready.
        if (Advertisement.isReady())
            Advertisement.Show();
        else
            ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
    }

    public void showUnityRewardVDO()
    {
    }

    public void showPlayhaven()
    {
       
    }

    public void showChartboost()
    {
        ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.HomeScreen);
    }
    public void showAdmob()
    {
        // Shows only a loaded ad, but always requests the next one, so a call with nothing ready
        // still queues a load.
        if (Prime31.AdMobAndroid.isInterstitalReady())
            Prime31.AdMobAndroid.displayInterstital();
        Prime31.AdMobAndroid.requestInterstital(admobAndroidInter);
    }

    void contentRequestFailedEvent(string placement, string error)
    {
        
    }

    /// <summary>
    /// Bound to both dismiss and click; either one advances from Preload to mainScene.
    /// </summary>
    void cb_dismiss(ChartboostSDK.CBLocation cl)
    {
        if (Application.loadedLevelName == "Preload")
            Application.LoadLevel(mainScene);
    }
    /// <summary>
    /// Failed loads also leave Preload, so a missing Chartboost ad never keeps the game there.
    /// </summary>
    void cb_failad(ChartboostSDK.CBLocation cl, ChartboostSDK.CBImpressionError er)
    {
        if (Application.loadedLevelName == "Preload")
            Application.LoadLevel(mainScene);
    }

    void Update()
    {
       
    }

    void OnDestroy()
    {
        // Mirrors every subscription in Start; any new handler added there needs a matching
        // removal here.
        Prime31.AdMobAndroidManager.dismissingScreenEvent -= dismissingScreenEvent;
        Prime31.AdMobAndroidManager.failedToReceiveAdEvent -= failedToReceiveAdEvent;
        Prime31.AdMobAndroidManager.leavingApplicationEvent -= leavingApplicationEvent;
        Prime31.AdMobAndroidManager.presentingScreenEvent -= presentingScreenEvent;
        Prime31.AdMobAndroidManager.receivedAdEvent -= receivedAdEvent;
        Prime31.AdMobAndroidManager.interstitialDismissingScreenEvent -= interstitialDismissingScreenEvent;
        Prime31.AdMobAndroidManager.interstitialFailedToReceiveAdEvent -= interstitialFailedToReceiveAdEvent;
        Prime31.AdMobAndroidManager.interstitialLeavingApplicationEvent -= interstitialLeavingApplicationEvent;
        Prime31.AdMobAndroidManager.interstitialPresentingScreenEvent -= interstitialPresentingScreenEvent;
        Prime31.AdMobAndroidManager.interstitialReceivedAdEvent -= interstitialReceivedAdEvent;
        ChartboostSDK.Chartboost.didFailToLoadInterstitial -= cb_failad;
        ChartboostSDK.Chartboost.didDismissInterstitial -= cb_dismiss;
        ChartboostSDK.Chartboost.didClickInterstitial -= cb_dismiss;
    }



    void dismissingScreenEvent()
    {
        Debug.Log("dismissingScreenEvent");
    }

    void failedToReceiveAdEvent(string error)
    {
        Debug.Log("failedToReceiveAdEvent: " + error);
    }

    void leavingApplicationEvent()
    {
        Debug.Log("leavingApplicationEvent");
    }

    void presentingScreenEvent()
    {
        Debug.Log("presentingScreenEvent");
    }

    void receivedAdEvent()
    {
        Debug.Log("receivedAdEvent");
    }

    void interstitialDismissingScreenEvent()
    {
        Debug.Log("interstitialDismissingScreenEvent");
        // Chains a second ad after the AdMob one closes, alternating by counter parity as set in
        // showInterstitial.
        if (counter % 2 == 0)
            showChartboost();
        else
            showUnity();
    }

    void interstitialFailedToReceiveAdEvent(string error)
    {
        Debug.Log("interstitialFailedToReceiveAdEvent: " + error);
       
    }

    void interstitialLeavingApplicationEvent()
    {
        Debug.Log("interstitialLeavingApplicationEvent");
        // Leaving the app from an interstitial in Preload also moves on to mainScene.
        if (Application.loadedLevelName == "Preload")
            Application.LoadLevel(mainScene);
  

    }

    void interstitialPresentingScreenEvent()
    {
        Debug.Log("interstitialPresentingScreenEvent");
    }

    void interstitialReceivedAdEvent()
    {
        
        Debug.Log("interstitialReceivedAdEvent");
    }
}
