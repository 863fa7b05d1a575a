/*
 * Runs the main menu. Start configures the ad class only while its initialized flag is false, then
 * requests a banner and an interstitial on every visit. Escape opens an exit dialog, and the
 * button handlers play, quit, send feedback or open a store page.
 */
using UnityEngine;
using SelteMex;

public class MainMenu : PELDERIXNetworkHandlerDelegate {

	private bool exitActive;
	public GameObject exitDialogue, play, feedback_btn,moreapps;

	void Start () {
		exitActive = false;
		if (!TenlogixAds.tenlogixAdsSdk_initialized) {

			Screen.sleepTimeout = SleepTimeout.NeverSleep;

			// The menu passes itself as delegate, so the result arrives through NetworkCallSuccess
			// or NetworkCallFailure below, which both finish initialization, the failure path with
			// null data.
			NetworkHandler networkHandler = new NetworkHandler (this);
			TenlogixAds.setConfig (false, "com.elmevex.animal.hospital.bus.service", "Animal Hospital: Bus Service", "1", networkHandler, TenlogixAds.ScreenOrientation_Landscape);
		}

		TenlogixAds.getBanner ("MainMenu", TenlogixAds.BannerTopLeftPosition, true);
		TenlogixAds.getInterestitial ("MainMenu");
	}

	void Update(){

		// exitActive keeps repeated Escape presses from rerunning this block and requesting
		// another exit ad until btn_no closes the dialog.
		if (Input.GetKeyDown (KeyCode.Escape) && !exitActive) {
			exitActive = true;
			exitDialogue.SetActive (true);
			play.SetActive (false);
			feedback_btn.SetActive (false);
			moreapps.SetActive (false);

			TenlogixAds.getExitAd("MainMenu");
		}


	}


	public void feedback()
	{
		AdNetworkID_Android.SendFeedbackMail ();
		
	}

	
	public void btn_play(){

		Application.LoadLevel (Application.loadedLevel + 1);
	}
	
	public void btn_no(){
		exitActive = false;
		exitDialogue.SetActive (false);
		play.SetActive (true);
		feedback_btn.SetActive (true);
		moreapps.SetActive (true);
	}
	public void more_apps(){
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Renrorex&hl=en");

	}

	public void btn_yes(){
		
		Application.Quit ();
	}


	public override void NetworkCallFailure (string errorMsg) {
		TenlogixAds.init (null);
	}
	
	public override void NetworkCallSuccess (string data) {
		TenlogixAds.init (data);
	}
}
