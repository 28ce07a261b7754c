using UnityEngine;
using ChartboostSDK;

/// <summary>
/// Ids, links and ad loading for the Android build. The publisher's own ids and addresses are
/// not known here, so these values are placeholders.
/// </summary>
public class AdNetworkID_Android {

	public const string FLURRY_ID = "FLURRY_API_KEY";
	public const string EMAIL_SUBJECT = "Feedback";
	public const string PACKAGE_NAME = "com.example.zombies";
	public const string EMAIL_VERSION = "1.0";
	public const string EMAIL_ID = "feedback@example.com";
	public const string MORE_APPS_URL = "https://example.com/more-apps";

	// Loads the interstitials that the scenes show later.
	public static void LoadAdNetworks(){
		if(Application.platform == RuntimePlatform.Android){
			AdMob.requestInterstitial();
			CBExternal.cacheInterstitial(CBLocation.Default);
		}
	}

	// GamePlayScript sets ad_flag to 2 when the player leaves a level for the main menu.
	public static void loadMainMenu(){
		if(Application.platform == RuntimePlatform.Android && PlayerPrefs.GetInt("ad_flag") == 2){
			AdMob.showInterstitial();
			PlayerPrefs.SetInt("ad_flag",0);
		}
	}
}
