/*
 * Runs one level attempt. Start resets the shared static flags, activates only the saved vehicle,
 * points the chase camera at it, clears leftover banners and prepares the ad SDKs. Each frame,
 * Update counts the timer down, then checks completion, timeout, crash failure and the finish
 * orbit in that order. A touch by the player after ShowDirections reports the directions done
 * starts a five-second particle phase, after which the complete flag makes Update save progress,
 * freeze time and show the complete panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System.Collections;
using Heyzap;
using admob;

public class Complete : MonoBehaviour {

	public GameObject arrowAnim,particle,failPanel,pausePanel,completePanel,reverseBtn,forwardBtn,rccCam;
	public GameObject[] cars;
	public Text timerTxt, coinTxt;
	public float timer;
	public int levelCoins,totalCoins,level,score;
	/// <summary>
	/// Statics survive scene reloads, so Start resets each of these before Update reads them.
	/// </summary>
	public static bool complete, particleActive, failAudio, completeAudio, adBool,adBool1,camBool;

	int vehicleIndex;
	bool scoreSaved;
	void Start () {

		adBool = true;
		camBool = false;
		adBool1 = true;
		failAudio = false;
		complete = false;
		completeAudio = false;
		particleActive = false;
		scoreSaved = false;

		Time.timeScale = 1f;

		score = PlayerPrefs.GetInt ("Coins");
		coinTxt.text = score.ToString ();

		vehicleIndex = PlayerPrefs.GetInt ("Vehicle");

		// All cars are hidden first so that only the saved index stays active; that index must lie
		// within cars.
		foreach (GameObject car in cars) {

			car.SetActive (false);
		}

		cars [vehicleIndex].SetActive (true);

		rccCam.GetComponent<RCCCarCamera>().playerCar = cars [vehicleIndex].transform;

		forwardBtn.SetActive (false);
		reverseBtn.SetActive (true);

		Admob.Instance().initAdmob ("ADMOB_BANNER_UNIT_ID","ADMOB_INTERSTITIAL_UNIT_ID");
		Admob.Instance().loadInterstitial ();

		Admob.Instance().removeNativeBanner ("Fail1");
		Admob.Instance().removeNativeBanner ("Fail2");
		Admob.Instance().removeNativeBanner ("Fail3");
		Admob.Instance().removeNativeBanner ("Fail6");
		Admob.Instance().removeNativeBanner ("Fail4");
		Admob.Instance().removeNativeBanner ("Fail5");
		Admob.Instance().removeNativeBanner ("Complete1");
		Admob.Instance().removeNativeBanner ("Complete2");
		Admob.Instance().removeNativeBanner ("Complete3");
		Admob.Instance().removeNativeBanner ("Pause1");
		Admob.Instance().removeNativeBanner ("Pause2");
		Admob.Instance().removeNativeBanner ("Pause3");
		Admob.Instance().removeNativeBanner ("Main1");
		Admob.Instance().removeNativeBanner ("Main2");
		Admob.Instance().removeNativeBanner ("Loading");
		Admob.Instance().removeNativeBanner ("Loading1");
		Admob.Instance().removeNativeBanner ("LoadingLevel1");
		Admob.Instance().removeNativeBanner ("LoadingLevel2");
		Admob.Instance().removeBanner ("Level1");
		Admob.Instance().removeNativeBanner ("Level2");
		Admob.Instance().removeBanner ("Vehicle1");

		if(PlayerPrefs.GetInt("removeAds") != 1){
			
			Admob.Instance().showBannerRelative (AdSize.Banner, AdPosition.BOTTOM_CENTER, 0, "Play1");
		}

		HeyzapAds.Start ("HEYZAP_PUBLISHER_ID", 0);
		HZInterstitialAd.Fetch();

		AppLovin.SetSdkKey ("APPLOVIN_SDK_KEY");
		AppLovin.PreloadInterstitial ();

		Advertisement.Initialize ("UNITY_ADS_GAME_ID");

    	StartApp.StartAppWrapper.init ();
    	StartApp.StartAppWrapper.loadAd ();

	}

	void Update () {

		// A time scale of 0 makes deltaTime 0, so freezing on complete or fail also stops the
		// countdown. Example: 125.4 seconds gives Floor(2.09)=2 and Floor(5.4)=5, shown as 02:05.
		timer -= Time.deltaTime;
		string minutes = Mathf.Floor (timer / 60).ToString ("00");
		string seconds = Mathf.Floor (timer % 60).ToString ("00");
		timerTxt.text = minutes + ":" + seconds;
		// Update keeps running at time scale 0, so this block repeats every frame once complete.
		// The level key writes store each level's own number and give the same result each time,
		// while scoreSaved and adBool1 limit the score bonus and the ads to one time each.
		if (complete) {

			if (level == 1) {

				PlayerPrefs.SetInt ("Level1", 1);
			}
			if (level == 2) {

				PlayerPrefs.SetInt ("Level2", 2);
			}
			if (level == 3) {

				PlayerPrefs.SetInt ("Level3", 3);
			}
			if (level == 4) {

				PlayerPrefs.SetInt ("Level4", 4);
			}
			if (level == 5) {

				PlayerPrefs.SetInt ("Level5", 5);
			}
			if (level == 6) {

				PlayerPrefs.SetInt ("Level6", 6);
			}
			if (level == 7) {

				PlayerPrefs.SetInt ("Level7", 7);
			}
			if (level == 8) {

				PlayerPrefs.SetInt ("Level8", 8);
			}
			if (level == 9) {

				PlayerPrefs.SetInt ("Level9", 9);
			}
			if (level == 10) {

				PlayerPrefs.SetInt ("Level10", 10);
			}

			// Score was read once in Start, so with 200 saved coins and levelCoins 50, Coins stays
			// 250 on every frame instead of growing.
			totalCoins = score + levelCoins;

			PlayerPrefs.SetInt ("Coins", totalCoins);

			if (!scoreSaved) {

				int Score = PlayerPrefs.GetInt ("scores");

				Score += 100;

				PlayerPrefs.SetInt ("scores", Score);

				scoreSaved = true;
			}

			completePanel.SetActive (true);

			Time.timeScale = 0f;

			ShowDirections.directionComplete = false;

			reverseBtn.SetActive (false);
			forwardBtn.SetActive (false);

			if(adBool1){
			
				if(PlayerPrefs.GetInt("removeAds") != 1){

					Admob.Instance().removeBanner ("Play1");

					Admob.Instance().showNativeBannerRelative (new AdSize (320, 320), AdPosition.TOP_RIGHT, 0, "ADMOB_NATIVE_LARGE_UNIT_ID", "Complete1");

					Admob.Instance().showNativeBannerRelative (new AdSize (280, 80), AdPosition.TOP_LEFT, 0, "ADMOB_NATIVE_SMALL_UNIT_ID", "Complete3");

					if (Advertisement.IsReady ()) {						

						Advertisement.Show ();						

					} else if (HZIncentivizedAd.IsAvailable ()) {

						HZInterstitialAd.Show ();

						HZInterstitialAd.Fetch ();

					} else {

						StartApp.StartAppWrapper.showAd ();

						StartApp.StartAppWrapper.loadAd ();
					}

					adBool1 = false;
				}			
			}
		}

		// particleActive stops the timeout from failing the level during the celebration, and
		// complete stops it afterwards.
		if (timer < 1f && !complete && !particleActive) {

			Time.timeScale = 0f;

			reverseBtn.SetActive (false);
			forwardBtn.SetActive (false);

			failAudio = true;
			failPanel.SetActive (true);

			if(adBool){

				if(PlayerPrefs.GetInt("removeAds") != 1){
			
					Admob.Instance().removeBanner ("Play1");

					Admob.Instance().showNativeBannerRelative (new AdSize(320,320), AdPosition.TOP_RIGHT, 0, "ADMOB_NATIVE_LARGE_UNIT_ID", "Fail1");

					Admob.Instance().showNativeBannerRelative (new AdSize(280,80), AdPosition.TOP_LEFT, 0, "ADMOB_NATIVE_SMALL_UNIT_ID", "Fail3");

					// This fallback order tries the interstitial network first, the reverse of the
					// completion branch.
					if (HZIncentivizedAd.IsAvailable ()) {

						HZInterstitialAd.Show();

						HZInterstitialAd.Fetch();
						
					}else if (Advertisement.IsReady()) {
						
						Advertisement.Show();
					} else{					

			    		StartApp.StartAppWrapper.showAd();
		     	    	StartApp.StartAppWrapper.loadAd();
						
						}
						
					adBool = false;
				}
			}		
		}
        
        if(CarCrashes.failBool){
			
			reverseBtn.SetActive (false);
			forwardBtn.SetActive (false);		
		}

        // The camera scripts are switched off and the camera orbits the car at 15 degrees per
        // second of scaled time, so the orbit halts once completion sets the time scale to 0.
        if(camBool){

			rccCam.GetComponent<RCCCarCamera>().enabled = false;
			rccCam.GetComponent<RCCCamManager>().enabled = false;
			rccCam.transform.LookAt(cars[vehicleIndex].transform);
			rccCam.transform.RotateAround(cars[vehicleIndex].transform.position, Vector3.up,Time.deltaTime * 15.0f);
		}

	}

	void OnCollisionEnter(Collision col){

		if (col.collider.tag == "Player" && ShowDirections.directionComplete == true) {

			arrowAnim.SetActive (false);

			particle.SetActive (true);

			completeAudio = true;
           
		    camBool = true;

			StartCoroutine (particleSystem());
		}
    }

	/// <summary>
	/// The wait uses scaled time, which is 1 here. Because complete is set before particleActive is
	/// cleared, the timeout check never sees both false in between.
	/// </summary>
	IEnumerator particleSystem(){

		particleActive = true;

		yield return new WaitForSeconds (5f);

		particle.SetActive (false);

		complete = true;

		particleActive = false;

		yield return null;
    }
}
