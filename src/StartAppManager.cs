/*
 * Initializes both ad systems once at start and is kept across scene loads; its static helpers
 * then show banners, interstitials and rewarded video. Unity Ads is initialized only when
 * supported and not already initialized.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using StartApp;

public class StartAppManager : MonoBehaviour {

	void Start() {
		StartAppWrapper.init();
		StartAppWrapper.loadAd();
		StartAppWrapper.showSplash();
        if (Advertisement.isSupported && !Advertisement.isInitialized)
        {
            Advertisement.Initialize(ID_UNITY_AD, true);
        }
        DontDestroyOnLoad(this);
	}

	void Update () {
	
	}

	public static void ShowBanner() {
		StartAppWrapper.addBanner(StartAppWrapper.BannerType.STANDARD, StartAppWrapper.BannerPosition.TOP);
	}

	public static void HideBanner() {
		StartAppWrapper.removeBanner(StartAppWrapper.BannerPosition.TOP);
	}

	public static void ShowInterstitial() {
		StartAppWrapper.showAd();
		// Loads the next ad right after showing, so one is ready for the next call.
		StartAppWrapper.loadAd();
	}

    private static string ID_UNITY_AD = "YOUR_UNITY_ADS_GAME_ID";
    public static void Show_Unity_Ads()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show("rewardedVideo");
        }
    }

}
