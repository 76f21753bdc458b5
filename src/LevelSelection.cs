/*
 * Runs a level-select screen. Each frame it hides lock overlays according to progress saved in
 * PlayerPrefs. When a level is picked, loadLevel swaps this screen's ads for loading-screen native
 * ads, reports an achievement and starts a progress bar; when the bar is full, the chosen scene
 * loads. Start sets up AdMob, requests an interstitial, removes banners under several other names
 * and shows this screen's ads unless the removeAds pref is 1. loadLevel and Update share
 * levelName, loadingBool and bar.fillAmount, so levelName must be set before the bar fills.
 */
using UnityEngine;

using UnityEngine.UI;


using admob;

using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

using UnityEngine.Advertisements;



public class LevelSelection : MonoBehaviour
{
    /// <summary>
    /// Overlays for levels 2 to 10, hidden by Update once progress allows; no lock field covers
    /// level 1, so it is always selectable here.
    /// </summary>
    public GameObject lock2;
    public GameObject lock3;
    public GameObject lock4;
    public GameObject lock5;
    public GameObject lock6;
    public GameObject lock7;
    public GameObject lock8;
    public GameObject lock9;
    public GameObject lock10;
    public GameObject loadingPanel;
    public string levelName;
    public bool loadingBool;
    public Image bar;

    // Use this for initialization
    void Start()
    {
        // Keeps the bar from growing until loadLevel sets this flag.
        loadingBool = false;
        // direct init member params
        Admob.Instance().initAdmob("YOUR_BANNER_AD_UNIT_ID", "YOUR_INTERSTITIAL_AD_UNIT_ID");

        // always loadInterstitial first
        Admob.Instance().loadInterstitial();

        // remove all
        Admob.Instance().removeBanner("Vehicle1");
        Admob.Instance().removeNativeBanner("Main1");
        Admob.Instance().removeNativeBanner("Main2");
        Admob.Instance().removeNativeBanner("Complete1");
        Admob.Instance().removeNativeBanner("Complete2");
        Admob.Instance().removeNativeBanner("Complete3");
        Admob.Instance().removeNativeBanner("Loading");
        Admob.Instance().removeNativeBanner("Loading1");

        // horizontal center
        if (PlayerPrefs.GetInt("removeAds") != 1)
        {
            // These ads are tagged "Level1" and "Level2"; loadLevel and back remove them by those
            // exact names, so renaming one tag means renaming it there too.
            Admob.Instance().showBannerRelative(AdSize.Banner, AdPosition.TOP_CENTER, 0, "Level1");
            Admob.Instance().showNativeBannerRelative(new AdSize(280, 80), AdPosition.BOTTOM_CENTER, 0, "YOUR_NATIVE_AD_UNIT_ID", "Level2");
        }

    }

    // Update is called once per frame
    void Update()
    {
        // Key LevelN is compared with the value N, and a match hides the locks for levels 2
        // through N+1: for example, Level3 == 3 hides lock2, lock3 and lock4. Every check runs
        // every frame, independently of the others. Locks are only ever hidden here and never
        // shown again while the scene is running.
        if (PlayerPrefs.GetInt("Level1") == 1)
        {
            lock2.SetActive(false);
        }

        if (PlayerPrefs.GetInt("Level2") == 2)
        {
            lock2.SetActive(false);
            lock3.SetActive(false);
        }

        if (PlayerPrefs.GetInt("Level3") == 3)
        {
            lock2.SetActive(false);
            lock3.SetActive(false);
            lock4.SetActive(false);
        }

        if (PlayerPrefs.GetInt("Level4") == 4)
        {
            lock2.SetActive(false);
            lock3.SetActive(false);
            lock4.SetActive(false);
            lock5.SetActive(false);
        }

        if (PlayerPrefs.GetInt("Level5") == 5)
        {
            lock2.SetActive(false);
            lock3.SetActive(false);
            lock4.SetActive(false);
            lock5.SetActive(false);
            lock6.SetActive(false);
        }

        if (PlayerPrefs.GetInt("Level6") == 6)
        {
            lock2.SetActive(false);
            lock3.SetActive(false);
            lock4.SetActive(false);
            lock5.SetActive(false);
            lock6.SetActive(false);
            lock7.SetActive(false);
        }

        if (PlayerPrefs.GetInt("Level7") == 7)
        {
            lock2.SetActive(false);
            lock3.SetActive(false);
            lock4.SetActive(false);
            lock5.SetActive(false);
            lock6.SetActive(false);
            lock7.SetActive(false);
            lock8.SetActive(false);
        }

        if (PlayerPrefs.GetInt("Level8") == 8)
        {
            lock2.SetActive(false);
            lock3.SetActive(false);
            lock4.SetActive(false);
            lock5.SetActive(false);
            lock6.SetActive(false);
            lock7.SetActive(false);
            lock8.SetActive(false);
            lock9.SetActive(false);
        }

        if (PlayerPrefs.GetInt("Level9") == 9)
        {
            lock2.SetActive(false);
            lock3.SetActive(false);
            lock4.SetActive(false);
            lock5.SetActive(false);
            lock6.SetActive(false);
            lock7.SetActive(false);
            lock8.SetActive(false);
            lock9.SetActive(false);
            lock10.SetActive(false);
        }

        // Hides the same set as Level9, because lock10 is the last lock.
        if (PlayerPrefs.GetInt("Level10") == 10)
        {
            lock2.SetActive(false);
            lock3.SetActive(false);
            lock4.SetActive(false);
            lock5.SetActive(false);
            lock6.SetActive(false);
            lock7.SetActive(false);
            lock8.SetActive(false);
            lock9.SetActive(false);
            lock10.SetActive(false);
        }

        // Adds 0.01 per frame, so a bar starting from empty takes about 100 frames to fill, which
        // is roughly 1.7 seconds at 60 fps; the duration depends on frame rate.
        if (loadingBool)
        {
            bar.fillAmount = bar.fillAmount + 0.01f;
        }
        // Not gated by loadingBool. Once the bar is full, the loading ads are removed under the
        // names loadLevel gave them, and the scene stored in levelName is loaded.
        if (bar.fillAmount >= 1)
        {
            Admob.Instance().removeNativeBanner("LoadingLevel1");
            Admob.Instance().removeNativeBanner("LoadingLevel2");
            Application.LoadLevel(levelName);
        }
    }

    /// <summary>
    /// Called from a level button. It first removes this screen's ads, then stores the level name,
    /// reports any achievement, starts the bar and shows the loading panel. Loading ads and the
    /// interstitial are shown only when removeAds is not 1.
    /// </summary>
    public void loadLevel(string _levelName)
    {
        Admob.Instance().removeBanner("Level1");
        Admob.Instance().removeNativeBanner("Level2");
        Admob.Instance().removeBanner("Vehicle1");
        levelName = _levelName;
        // Uses the stored name, so the achievement check matches the scene that will be loaded.
        checklevel(levelName);
        //call admob ads
        loadingBool = true;
        loadingPanel.SetActive(true);
        if (PlayerPrefs.GetInt("removeAds") != 1)
        {
            Admob.Instance().showNativeBannerRelative(new AdSize(300, 270), AdPosition.TOP_LEFT, 0, "YOUR_LOADING_NATIVE_AD_UNIT_ID", "LoadingLevel1");
            Admob.Instance().showNativeBannerRelative(new AdSize(300, 270), AdPosition.TOP_RIGHT, 0, "YOUR_LOADING_NATIVE_AD_UNIT_ID", "LoadingLevel2");

            // Shows the interstitial only if it has finished loading by now; the only load request
            // in this file is the one in Start.
            if (Admob.Instance().isInterstitialReady())
            {
                Admob.Instance().showInterstitial();

            }
        }
    }

    /// <summary>
    /// Removes this screen's ads and switches scenes at once, with no loading bar.
    /// </summary>
    public void back()
    {
        Admob.Instance().removeBanner("Level1");
        Admob.Instance().removeNativeBanner("Level2");
        Application.LoadLevel("VehicleSelection");
    }

    public void unlockAllLevel()
    {
        // Level9 == 9 clears lock2 to lock10 on the next Update.
        PlayerPrefs.SetInt("Level9", 9);
    }

    /// <summary>
    /// Maps Level2, Level4, Level6, Level8 and Level10 to five achievement IDs and reports each one
    /// at 100, meaning complete. Any other name, including odd levels, reports nothing. Reporting
    /// happens when a level is started, not when it is finished.
    /// </summary>
    public void checklevel(string levelno)
    {
        if (levelno == "Level2")
        {
            Social.ReportProgress("YOUR_ACHIEVEMENT_ID_1", 100, (bool success) =>
            {
                // The callback only logs the outcome, and all five branches log the same text.
                if (success)
                    Debug.Log("1st achievement Success");
                else
                    Debug.Log("1st achievement Failed");
            });


        }
        else if (levelno == "Level4")
        {
            Social.ReportProgress("YOUR_ACHIEVEMENT_ID_2", 100, (bool success) =>
            {
                if (success)
                    Debug.Log("1st achievement Success");
                else
                    Debug.Log("1st achievement Failed");
            });

        }
        else if (levelno == "Level6")
        {
            Social.ReportProgress("YOUR_ACHIEVEMENT_ID_3", 100, (bool success) =>
            {
                if (success)
                    Debug.Log("1st achievement Success");
                else
                    Debug.Log("1st achievement Failed");
            });

        }
        else if (levelno == "Level8")
        {
            Social.ReportProgress("YOUR_ACHIEVEMENT_ID_4", 100, (bool success) =>
            {
                if (success)
                    Debug.Log("1st achievement Success");
                else
                    Debug.Log("1st achievement Failed");
            });

        }
        else if (levelno == "Level10")
        {
            Social.ReportProgress("YOUR_ACHIEVEMENT_ID_5", 100, (bool success) =>
            {
                if (success)
                    Debug.Log("1st achievement Success");
                else
                    Debug.Log("1st achievement Failed");
            });
        }
    }

}
