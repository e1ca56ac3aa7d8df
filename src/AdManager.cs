/*
 * Holds ad network keys, placement names and global ad flags as static state, and wraps AdMob
 * interstitial loading and showing behind a persisted ads-removed flag. Showing an interstitial
 * displays one if it is loaded, and otherwise starts a load so that a later call can show it. The
 * Mopub-named entry points send calls into the same AdMob path. The class also connects to Tapjoy
 * and finds the Upsight manager component in the scene.
 */
using UnityEngine;
using GoogleMobileAds.Api;


public class AdManager {

    //Tapjoy

    public const string TAPJOY_APP_SECRET_KEY = "YOUR_TAPJOY_APP_SECRET_KEY";
    public const string TAPJOY_APP_ID = "YOUR_TAPJOY_APP_ID";
    public static bool TAPJOY_INIT = false;


    //Facebook
    public const string FB_SCREENSHOT = "screenshot1.png";
    public const string FB_GAMELINK = "https://play.google.com/store/apps/details?id=com.example.doctorgame";
    public const string FB_GAMENAME = "Doctor Story Kids";
    public const string FB_GAMEPIC = "";
    public const string FB_CAPTION = "";
    public const string FB_LIKE = "https://www.facebook.com";


    public const int TOTAL_PATIENT = 4;
    /// <summary>
    /// Holds TOTAL_PATIENT entries.
    /// </summary>
    public static int[] Character_Array = new int[] { 10, 9, 0,11 };


    //Chartboost.
    public const string CB_APPID = "YOUR_CHARTBOOST_APP_ID";
    public const string CB_APPSIGNATURE = "YOUR_CHARTBOOST_APP_SIGNATURE";

    //Admob
    public const string AdMob_BannerAd = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
    public const string AdMob_AllInterstitial = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";
    public const string ADMOB_PUBID = "YOUR_ADMOB_PUBLISHER_ID";

    public const string PH_GAMELAUNCH = "game_launch";
    public const string PH_GAMERESUME = "game_resume";
    public const string PH_GAMEMAINMENU = "main_menu";

	public const string PH_GAMELEVELCOMPLETE = "level_complete";

    public const string PH_STOREOPEN = "store_open";

    
    public const string TAG_MOPUB = "mopub";
    public const int MOBOQOADUNITID_ANDROID = 0;
    public const int MOBOQOADUNITID_IOS = 0;
    public const int MOBOQO_DIVIDER = 4;


    //LoadBoost
    public const string LB_BANNDERAD_ID = "YOUR_LB_BANNER_AD_ID";
    public const string LB_NOTIFICATION_ID = "YOUR_LB_NOTIFICATION_ID";
    public const int LB_DIVIDER = 3;
    

 
    //AirPush
    public const string AIRPUSH_APIKEY = "YOUR_AIRPUSH_API_KEY";
    public const int P_ANDROID = 0;
    public const int P_AMAZON = 1;
    public const int PLATFORM = 0;
    
    
    //Mopub
    public const string MP_BannerAd = "YOUR_MOPUB_BANNER_AD_UNIT_ID";
	public const string MP_AllInterstitial = "YOUR_MOPUB_INTERSTITIAL_AD_UNIT_ID";

	public const string PH_ADTAG = "mopub";
    

    public static bool Islaunched = false;
    public static bool isRateUsShowing = false;

    public static bool areAdsInit = false;
    public static bool isAdmobCalled = false;

    public static bool isTopBannerLoaded = false;
    public static bool isBottomBannerLoaded = false;

    public static int AD_COUNT = 0;

    public static bool areAdsInitialized = false;
    public static bool isMoboqoLoaded = false;
    public static bool isExitPressed = false;

    public static bool showInterstatialWhenLoaded = false;

  public static UpsightAdmanager upSightAdmanager
    {
        get
        {
            // Searches the scene on every access; if no object has the "UpsightManager" tag,
            // GetComponent is called on null and throws a NullReferenceException.
            return GameObject.FindGameObjectWithTag("UpsightManager").GetComponent<UpsightAdmanager>();
        }
    }


    public static BannerView bannerView, bannerViewAtBottom;
	private static InterstitialAd interstitial;
	public static bool AdsRemoved {
		// True only when the stored preference equals 1; it defaults to 0 when never set.
		get{ return PlayerPrefs.GetInt(PreferenceManager.SharedPreference.ADS_REMOVED,0)==1;}
		// One-way: any assignment, even false, stores 1, so the flag can only be turned on and it
		// persists across launches.
		set{ PlayerPrefs.SetInt(PreferenceManager.SharedPreference.ADS_REMOVED,1);}
	}
    
    public static void cacheChartBoost()
    {

    }

    public static void RequestAdmobBanner() {
		if(!AdsRemoved) {
		// Create a banner at the top of the screen and load it with an empty ad request.
		bannerView = new BannerView(AdMob_BannerAd, AdSize.Banner, AdPosition.Top);
		bannerView.LoadAd(new AdRequest.Builder().Build());
		isTopBannerLoaded = true;
		}
	}

	public static void RequestAdmobBannerAtBottom() {
		if(!AdsRemoved) {
		// Create a banner at the bottom of the screen and load it with an empty ad request.
		bannerViewAtBottom = new BannerView(AdMob_BannerAd, AdSize.Banner, AdPosition.Bottom);
		bannerViewAtBottom.LoadAd(new AdRequest.Builder().Build());
		isBottomBannerLoaded = true;
		}
	}

	public static void ShowAdmobBanner(BannerView banner) { 
		if (banner != null) {
			banner.Show();
		}
	}

	public static void HideAdmobBanner(BannerView banner) {
		if (banner != null) {
			banner.Hide();
		}
	}

	public static void RequestAdMobInterstitial()
	{
		if(!AdsRemoved) {
		// Each request replaces the earlier interstitial reference with a new one.
		interstitial = new InterstitialAd(AdMob_AllInterstitial);
		// Create an empty ad request.
		AdRequest request = new AdRequest.Builder().Build();
		// Load the interstitial with the request.
		interstitial.LoadAd(request);
		Debug.Log ("RequestAdMobInterstitial");
		}
	}

	public static void ShowAdmonInterstitial()
	{	
		if(!AdsRemoved) {
		// On a first call with nothing loaded, nothing is shown and a load starts; a later call
		// after loading finishes shows the ad.
		if (interstitial != null && interstitial.IsLoaded()) {
			interstitial.Show();
				Debug.Log ("ShowAdmonInterstitial");
		} else {
			RequestAdMobInterstitial();
		}
		}
	}

    public static void showChartBoost()
    {


    }

    public static void initTapJoy()
    {
		if(!AdsRemoved) {
        // Connects only when ads are not removed; TAPJOY_INIT is not changed here.
        TapjoyPlugin.RequestTapjoyConnect(TAPJOY_APP_ID, TAPJOY_APP_SECRET_KEY);
        TapjoyPlugin.EnableLogging(true);
		}
    }

    

    public static void TapJoyEngagement(GameState gameState)
    {
  

    }

    public static void hideAdmob()
    {
        try
        {
            // Each banner is hidden only if it was created, and the surrounding catch discards any
            // exception so the caller is never interrupted.
            if (bannerView!=null)
            {
                HideAdmobBanner(bannerView);
            }
            if (bannerViewAtBottom!=null)
            {
                HideAdmobBanner(bannerViewAtBottom);
            }
        }
        catch { }
    }

    public static void showInterstitial()
    {
		// This if has no braces, so it guards the whole try statement that follows.
		if(!AdsRemoved)
        try
        {
          ShowAdmonInterstitial();
            
        }
        catch { }
    }

	public static void ShowPHContent (string tag)
	{
		if(!AdsRemoved) {
		Debug.Log("showing PH tag : "+tag);
		upSightAdmanager.SendContentRequest(tag);
		}
	}

	public static void LoadMopubInterstitial()
	{
		try
		{
		    // Loads an AdMob interstitial; RequestAdMobInterstitial checks AdsRemoved itself.
		    RequestAdMobInterstitial();
		}
		catch { }
	}

	public static void ShowMopubInterstitial()
	{
		if(!AdsRemoved) {
		try
		{
			 // Falls back to a new load when nothing is ready yet.
			 ShowAdmonInterstitial();
		}
		catch { }
		}
	}
}
