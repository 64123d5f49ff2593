/*
 * Sets up the ad manager, shows the banner and stops time on Awake; Start shows an interstitial
 * while the static ads flag is set, then clears it.
 */
using UnityEngine;

public class PluginTest : MonoBehaviour {

	public static bool ads = true;
	
	private AdsManager manager;
	private bool showingBanner;
	
	void  Awake ()
	{
		manager = AdsManager.SharedObject ();
		manager.DisableTestMode ();
		 manager.DisableLogger ();
		manager.showBannerAtTop = false;
		manager.admobBannerID = "YOUR_ADMOB_BANNER_ID";
		manager.admobIntertitialID = "YOUR_ADMOB_INTERSTITIAL_ID";
				
		manager.Initialize ();
		manager.ShowBanner();
		
		Time.timeScale = 0f;
	}
	
	void Start (){
		if(ads)
		{
			manager.ShowAdmobInterstitial ();
				ads = false;
		}
	}
	
	void OnGUI(){
	}
}
