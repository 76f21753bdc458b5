/*
 * Counts collisions against a crash allowance, updating a remaining-crashes label and a life
 * slider on each hit. On the last allowed hit it freezes the game, shows the fail panel and,
 * unless ads were removed, shows native banners and one interstitial. Its static flags are reset
 * in Start and read elsewhere, such as failBool hiding the driving buttons in Complete.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using Heyzap;
using admob;

public class CarCrashes : MonoBehaviour {
	public static int crashes;
	public static int leftCrash;
	
	public int allowCrashes;

	public GameObject failPanel;
	public GameObject lifeBar;

	public Text crashText;

	float life;

	public static bool failBool;
	public static bool failAudio1,adBool2;

	void Start () {

		lifeBar.GetComponent<Slider> ().value = 0f;

		crashes = 0;
	    life = 0f;
		adBool2 = true;
		failBool = false;
		failAudio1 = false;
		crashText.text = "Crashes: " + allowCrashes.ToString ();

		leftCrash = allowCrashes;

		Admob.Instance().initAdmob (string.Empty, "ADMOB_INTERSTITIAL_UNIT_ID");
		Admob.Instance().loadInterstitial ();

        HeyzapAds.Start("HEYZAP_PUBLISHER_ID", 0);
		HZInterstitialAd.Fetch();

		AppLovin.SetSdkKey ("APPLOVIN_SDK_KEY");
		AppLovin.PreloadInterstitial ();

		Advertisement.Initialize ("UNITY_ADS_GAME_ID");

		StartApp.StartAppWrapper.init ();
		StartApp.StartAppWrapper.loadAd ();

	}
   
	void Update () {
		
	}

	void OnCollisionEnter(Collision col){

		if (col.collider.tag != "Ending") {

			// With allowCrashes 3, the first two hits leave 2 and then 1 crashes; the third finds
			// crashes at 2, not below 2, and fails, so failure comes on the allowCrashes-th hit.
			if (crashes < allowCrashes - 1) {

				crashes++;
				leftCrash--;

				crashText.text = "Crashes: " + leftCrash.ToString ();

				life++;
				lifeBar.GetComponent<Slider> ().value = life;
			}

			else {

				crashes = 0;
				failBool = true;
				failAudio1 = true;

				Admob.Instance().removeBanner ("Play1");

				failPanel.SetActive (true);

				Time.timeScale = 0f;

			     // A missing key reads as 0, so ads show unless the preference is exactly 1.
			     if(PlayerPrefs.GetInt("removeAds") != 1){

					Admob.Instance().showNativeBannerRelative (new AdSize(320,320), AdPosition.TOP_RIGHT, 0, "ADMOB_NATIVE_LARGE_UNIT_ID", "Fail4");

					Admob.Instance().showNativeBannerRelative (new AdSize(280,80), AdPosition.TOP_LEFT, 0, "ADMOB_NATIVE_SMALL_UNIT_ID", "Fail6");

					 if (HZIncentivizedAd.IsAvailable ()) {

						HZInterstitialAd.Show();
						HZInterstitialAd.Fetch();

					}else if (Advertisement.IsReady()) {
						
						Advertisement.Show();
					} else{					

			    		StartApp.StartAppWrapper.showAd();
		     	    	StartApp.StartAppWrapper.loadAd();
						
						}
						
					adBool2 = false;
				}

				crashText.text = string.Empty;
			}
		}
	}
}
