/*
 * Runs the main menu: Start restores normal time scale, loads the ad network setup and, on
 * Android, starts an analytics session and builds a native exit dialog through a Java bridge. Each
 * frame on Android the Escape key shows an interstitial and that dialog, and a left click on the
 * ray's first collider plays a sound and then loads scene 1, opens a feedback email through
 * another Java class, or opens a more-apps URL.
 */
using UnityEngine;

public class MainMenuScene : MonoBehaviour {

	//Game Logo add here
	public GameObject backGroundImage;
	public GameObject PlayButton, FeedBack, MoreApps;
	
	RaycastHit hit;
	public AudioClip Click;

	/// <summary>
	/// JAVA CODE FOR ACTIVATING EXITDIALOG.
	/// </summary>
	AndroidJavaClass  exitClass;
	AndroidJavaObject exitClassObject;
	void Start()
	{
		// Setting timeScale to 1 makes the menu run at normal speed whatever value it had before.
		Time.timeScale = 1;
		AdNetworkID_Android.LoadAdNetworks();
		AdNetworkID_Android.loadMainMenu();
	
		if(Application.platform == RuntimePlatform.Android){
			FlurryAgent.Instance.onStartSession(AdNetworkID_Android.FLURRY_ID);
			
			// exitClassObject is created only on Android, and Update calls it only under the same
			// platform check.
			exitClass = new AndroidJavaClass("com.unity.exitdialog.MainActivity");
			exitClassObject = exitClass.CallStatic<AndroidJavaObject>("instance");
			exitClassObject.Call("CreateExitDialog");
		}
	}
	void OnApplicationQuit()
	{
		FlurryAgent.Instance.logEvent("End Of Session");
		FlurryAgent.Instance.onEndSession();
	}

	void Update(){
		if(Input.GetKeyDown(KeyCode.Escape) && Application.platform == RuntimePlatform.Android){
			AdMob.showInterstitial();
			exitClassObject.Call("ShowExitDialog");
		}
		
		// Casts from the camera attached to this object.
		Ray ray = camera.ScreenPointToRay(Input.mousePosition);
		if(Physics.Raycast(ray,out hit))
		{
			// The ray is cast every frame, but a button acts only on the frame the left button
			// goes down.
			if(Input.GetMouseButtonDown(0))
			{
				
				if(hit.collider.gameObject == PlayButton)
				{
					audio.PlayOneShot(Click);
					Application.LoadLevel(1);
				}
				if(hit.collider.gameObject == FeedBack)
				{
					audio.PlayOneShot(Click);
					
					// A new Java bridge is made for each feedback press. The bridge exists only on Android.
					if(Application.platform == RuntimePlatform.Android){
						AndroidJavaClass  emailClass = new AndroidJavaClass("com.oas.emailcompose.EmailActivity");
						
						AndroidJavaObject emailClassObject = emailClass.CallStatic<AndroidJavaObject>("instance");
						emailClassObject.Call("sendEmail", AdNetworkID_Android.EMAIL_SUBJECT, AdNetworkID_Android.PACKAGE_NAME,
						                      AdNetworkID_Android.EMAIL_VERSION, AdNetworkID_Android.EMAIL_ID);
					}
					
				}
				if(hit.collider.gameObject == MoreApps)
				{
					audio.PlayOneShot(Click);
					Application.OpenURL(AdNetworkID_Android.MORE_APPS_URL);
					
				}
			}
		}
	}
}
