/*
 * Sets up ads on Android. Awake stores the scene's Metaps object in a static field, then attaches
 * the thread to JNI and starts the DirectTap plugin with its icon, orientation and test-mode
 * settings. Public methods add or remove an InMobi banner and show a full-screen ad. An Escape
 * release shows a finish screen.
 */
using UnityEngine;

public class Metaps : MonoBehaviour {

	public static Metaps instance;

	///////////// Metaps Variable /////////////////////////////////
	
	private string applicationCode = "YOUR_METAPS_APPLICATION_CODE";

	private bool iconVisible = false;
	private bool bannerVisible = false;
	private bool largeBannerVisible = false;
	private bool landscapeBannerVisible = false;

	public bool testMode = true;

	////////////////////////////////////////////////////////////////

	// InMobi ads
	private string Inmobi_appId = "YOUR_INMOBI_APP_ID";

	public GameObject textT;

	void Awake () {
	
		// If several Metaps objects exist, the one returned is not fixed by this code.
		instance = FindObjectOfType(typeof(Metaps)) as Metaps;

		if(Application.platform == RuntimePlatform.Android)
		{
			// The thread has to be attached to JNI before the plugin makes Java calls from it.
			AndroidJNI.AttachCurrentThread();
						
			// testMode is read only here, so changing it after Awake does not reach the plugin.
			new DirectTapPluginAndroid.Starter(applicationCode)
				.SetIconSize(100)
					.SetIconPosition("'top-left'")
						.SetFullScreenOrientation(2).
						SetTestMode(testMode).
						Start();
		}
	
	}

	public void InMobi_Banner()
	{
		InMobiAndroid.createBanner(InMobiAdPosition.BottomCenter, Inmobi_appId, InMobiAdSize.IAB_LEADER, 20);
	}

	// hide banner
	public void HideBanner()
	{
		InMobiAndroid.removeBanner();
	}

	public void ShowFullScreenAds()
	{
		new DirectTapPluginAndroid.FullScreen()
			.SetUseListener(true)
				.SetNoWait(false)
					.Show();
	}

	void Update()
	{
		// GetKeyUp fires once per release, and on Android the back button is reported as Escape.
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			new DirectTapPluginAndroid.FinishScreen ()
				.SetUseListener (true)
					.SetNoWait (true)
						.Show ();
		}
	}
}
