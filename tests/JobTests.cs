using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using admob;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of ../shared/JOBS.md, through the scenes that the example builds, then the rules.
public class JobTests
{
    /// <summary>
    /// xUnit builds a new JobTests for each test, so each test gets its own Host.
    /// </summary>
    readonly Host host = new Host();
    readonly StringWriter output = new StringWriter();

    public JobTests()
    {
        PlayerPrefs.DeleteAll();
        Social.reported.Clear();
        Admob.Instance().banners.Clear();
        Application.isEditor = false;
        Screen.width = 1080;
        Screen.height = 1920;
        Application.identifier = "com.example.truckparking";
        // Removes earlier captures, so the share tests find only the file they made.
        foreach (string file in Directory.GetFiles(Application.persistentDataPath)) File.Delete(file);
        Console.SetOut(output);
    }

    int Shown(string text) { return Regex.Matches(output.ToString(), Regex.Escape(text)).Count; }

    static bool[] Active(params GameObject[] objects) { return objects.Select(o => o.activeSelf).ToArray(); }

    int[] LocksShown() { return Enumerable.Range(2, 9).Where(n => host.locks[n].activeSelf).ToArray(); }

    Level Play(string levelName)
    {
        host.Play(levelName);
        return host.level;
    }

    [Fact]
    public void SavedLevelUnlocksUpToTheNextOneOnItsOwn()
    {
        // Level3 saved as 3 hides locks 2 to 4 and leaves locks 5 to 10 shown.
        PlayerPrefs.SetInt("Level3", 3);
        host.OpenLevels();
        Assert.Equal(new[] { 5, 6, 7, 8, 9, 10 }, LocksShown());
    }

    [Fact]
    public void OtherSavedValuesUnlockNothing()
    {
        // Values that differ from their level's number (2 for Level1, 4 for Level5) leave all nine
        // locks shown.
        PlayerPrefs.SetInt("Level1", 2);
        PlayerPrefs.SetInt("Level5", 4);
        host.OpenLevels();
        Assert.Equal(9, LocksShown().Length);
    }

    [Fact]
    public void LevelSelectClearsOldBannersAndShowsItsOwn()
    {
        // A banner left over from another scene, tagged Complete2, must be gone once the selection
        // scene starts.
        Admob.Instance().showNativeBannerRelative(new AdSize(280, 80), AdPosition.TOP_LEFT, 0, "unit", "Complete2");
        host.OpenLevels();
        Assert.Equal(new[] { "Level1", "Level2" }, Admob.Instance().banners.OrderBy(b => b));
    }

    [Fact]
    public void OpeningALevelShowsLoadingThenLoadsTheScene()
    {
        host.OpenLevels();
        // Right after loadLevel and before any frame, the panel shows, the two loading banners are
        // up, one interstitial has printed and the even Level4 has reported its achievement at
        // 100.
        host.select.loadLevel("Level4");
        Assert.True(host.select.loadingPanel.activeSelf);
        Assert.Equal(new[] { "LoadingLevel1", "LoadingLevel2" }, Admob.Instance().banners.OrderBy(b => b));
        Assert.Equal(1, Shown("ad: AdMob interstitial"));
        Assert.Equal(100, Social.reported["YOUR_ACHIEVEMENT_ID_2"]);
        // After 60 frames the bar stands at 0.6 and the scene is unchanged; 60 more frames load
        // Level4, and by then no banner is left.
        Host.Frames(1);
        Assert.Equal(0.6f, host.select.bar.fillAmount, 3);
        Assert.Equal("LevelSelection", Application.loadedLevelName);
        Host.Frames(1);
        Assert.Equal("Level4", Application.loadedLevelName);
        Assert.Empty(Admob.Instance().banners);
    }

    [Fact]
    public void OnlyEvenLevelsReportAnAchievement()
    {
        host.OpenLevels();
        // Odd numbers, a number past 10 and a lowercase name all report nothing.
        foreach (string name in new[] { "Level1", "Level3", "Level9", "Level12", "level2" }) host.select.checklevel(name);
        Assert.Empty(Social.reported);
    }

    [Fact]
    public void BackRemovesTheBannersAndOpensVehicleSelection()
    {
        host.OnLevels(s => s.back());
        Assert.Equal("VehicleSelection", Application.loadedLevelName);
        Assert.Empty(Admob.Instance().banners);
    }

    [Fact]
    public void UnlockAllClearsEveryLock()
    {
        host.OnLevels(s => s.unlockAllLevel());
        Assert.Empty(LocksShown());
    }

    [Fact]
    public void ALevelShowsTheChosenVehicleAndCountsDownInScaledTime()
    {
        PlayerPrefs.SetInt("Vehicle", 1);
        Level level = Play("Level1");
        // Only vehicle 1 is active after the first frame, and of the two buttons only reverseBtn
        // is shown.
        Assert.Equal(new[] { false, true, false, true }, Active(level.cars[0], level.cars[1], level.forwardBtn, level.reverseBtn));
        Assert.Same(level.cars[1].transform, level.camera.GetComponent<RCCCarCamera>().playerCar);
        Assert.Contains("Play1", Admob.Instance().banners);
        level.complete.timer = 130.4f;
        Time.timeScale = 0.5f;
        // Game time runs at half speed: 600 frames of 1/120 s make 5 s, so 130.4 falls to 125.4
        // and shows as 02:05.
        Host.Frames(10);
        Assert.Equal("02:05", level.complete.timerTxt.text);
    }

    [Fact]
    public void FinishingSavesProgressCoinsAndScoreOnce()
    {
        PlayerPrefs.SetInt("Coins", 500);
        Level level = Play("Level3");
        host.PassMarker();
        host.ReachFinish();
        // At 4.9 s after the finish no panel has opened yet, but the camera has already moved from
        // its start.
        Host.Frames(4.9f);
        Assert.False(level.completePanel.activeSelf);
        Assert.NotEqual(-10f, level.camera.transform.position.z);
        Host.Frames(0.2f);
        Host.Frames(1);
        // By 6.1 s the level is saved as 3, the 50 level coins have been added to 500 and the
        // score reads 100.
        Assert.Equal(3, PlayerPrefs.GetInt("Level3"));
        Assert.Equal(550, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(100, PlayerPrefs.GetInt("scores"));
        Assert.True(level.completePanel.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.False(level.forwardBtn.activeSelf || level.reverseBtn.activeSelf);
        Assert.Equal(1, Shown("banner Complete1"));
    }

    [Fact]
    public void TheFinishNeedsTheMarkerPassedByThePlayer()
    {
        // The preset true must not carry into the level, because ShowDirections.Start clears it on
        // the first frame.
        ShowDirections.directionComplete = true;
        Level level = Play("Level1");
        host.ReachFinish();
        // The obstacle is untagged, so its collider entering the marker does not count.
        level.marker.SendMessage("OnTriggerEnter", level.obstacle.GetComponent<Collider>());
        host.ReachFinish();
        host.PassMarker();
        // After the marker, a collision on the finish with something other than the car does not
        // finish the level either.
        level.complete.gameObject.SendMessage("OnCollisionEnter", new Collision(level.obstacle.GetComponent<Collider>()));
        Host.Frames(6);
        Assert.False(level.completePanel.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Level1"));
    }

    [Fact]
    public void TheCelebrationWaitsWhileTimeIsFrozenAndCannotTimeOut()
    {
        Level level = Play("Level1");
        level.complete.timer = 2;
        host.PassMarker();
        host.ReachFinish();
        // Frozen time holds the celebration for 10 s. Once time runs again, the level shows
        // complete after 5.1 s and never fails, though the 2 s timer alone would have run out
        // first.
        Time.timeScale = 0;
        Host.Frames(10);
        Assert.False(level.completePanel.activeSelf);
        Time.timeScale = 1;
        Host.Frames(5.1f);
        Assert.True(level.completePanel.activeSelf);
        Assert.False(level.failPanel.activeSelf);
    }

    [Fact]
    public void RunningOutOfTimeFailsOnce()
    {
        Level level = Play("Level1");
        // The 120 s timer has not run out at 118.5 s and has by 120.5 s.
        Host.Frames(118.5f);
        Assert.False(level.failPanel.activeSelf);
        Host.Frames(2);
        Assert.True(level.failPanel.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.False(level.forwardBtn.activeSelf || level.reverseBtn.activeSelf);
        Assert.Equal(1, Shown("banner Fail1"));
    }

    [Fact]
    public void TheThirdCrashFailsAndTheFinishIsNoCrash()
    {
        Level level = Play("Level1");
        // With allowCrashes at 3, the first crash leaves 2, and the finish collision between the
        // second and third crash takes none.
        host.Crash();
        Assert.Equal("Crashes: 2", level.crashText.text);
        host.Crash();
        host.ReachFinish();
        Assert.Equal("Crashes: 1", level.crashText.text);
        Assert.Equal(2f, level.lifeBar.value);
        host.Crash();
        Assert.True(level.failPanel.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        // On the third crash the crash text is emptied and the fail banner prints once; the
        // buttons hide only after the next frame.
        Assert.Equal("", level.crashText.text);
        Assert.Equal(1, Shown("banner Fail4"));
        Engine.Frame();
        Assert.False(level.forwardBtn.activeSelf || level.reverseBtn.activeSelf);
    }

    [Fact]
    public void BoughtRemoveAdsShowsNoAds()
    {
        // With removeAds saved, crashing out, finishing and timing out print no ad line and leave
        // no banner.
        PlayerPrefs.SetInt("removeAds", 1);
        Play("Level1");
        host.Crash();
        host.Crash();
        host.Crash();
        Play("Level2");
        host.PassMarker();
        host.ReachFinish();
        Host.Frames(6);
        Play("Level3");
        Host.Frames(121);
        Assert.Equal(0, Shown("ad:"));
        Assert.Empty(Admob.Instance().banners);
    }

    [Fact]
    public void TheCameraCyclesFourViewsAndWraps()
    {
        PlayerPrefs.SetInt("Vehicle", 1);
        Level level = Play("Level1");
        RCCCarCamera chase = level.camera.GetComponent<RCCCarCamera>();
        // The views run as height/distance from chase 4/10 to 7/5 and 5/7. Next comes vehicle 1's
        // front camera with the dashboard and the chase camera off, and then chase 4/10 again.
        foreach (float[] view in new[] { new float[] { 7, 5 }, new float[] { 5, 7 } })
        {
            level.cameraSwitch.nextCam();
            Assert.Equal(view, new[] { chase.height, chase.distance });
        }
        level.cameraSwitch.nextCam();
        Assert.Equal(new[] { false, true, true, false }, Active(level.frontCams[0], level.frontCams[1], level.dashBoard, level.camera));
        level.cameraSwitch.nextCam();
        Assert.Equal(new[] { 4f, 10f }, new[] { chase.height, chase.distance });
        Assert.Equal(new[] { false, false, true }, Active(level.frontCams[1], level.dashBoard, level.camera));
    }

    [Fact]
    public void ForwardAndReverseSwapButtonsAndGears()
    {
        Level level = Play("Level1");
        // reverseMthd and forwardMthd each set opposite states of the two buttons and of Forward
        // and Reverse.
        level.fr.reverseMthd();
        Assert.Equal(new[] { true, false, true, false }, Active(level.forwardBtn, level.reverseBtn, level.fr.Forward, level.fr.Reverse));
        level.fr.forwardMthd();
        Assert.Equal(new[] { false, true, false, true }, Active(level.forwardBtn, level.reverseBtn, level.fr.Forward, level.fr.Reverse));
    }

    [Fact]
    public void ShareCapturesTheRegionOnceAndSendsIt()
    {
        Level level = Play("Level1");
        level.invite.shareScreenshot();
        // A second tap while the first capture is pending adds no capture, so only one PNG
        // results.
        level.invite.shareScreenshot();
        // No file exists before the frame, since the capture runs when the coroutine resumes.
        Assert.Empty(Directory.GetFiles(Application.persistentDataPath));
        Engine.Frame();
        byte[] png = File.ReadAllBytes(Assert.Single(Directory.GetFiles(Application.persistentDataPath, "*.png")));
        // Bytes 16 to 23 are the width and height fields of the PNG header, so this checks the
        // size of the captured region.
        Assert.Equal(new byte[] { 0, 0, 2, 28, 0, 0, 3, 192 }, png.Skip(16).Take(8));
        Assert.Equal(1, Shown("startActivity(android.content.Intent { setAction(android.content.Intent.ACTION_SEND)"));
        // A content URI that the receiving app is let read, of a PNG.
        Assert.Equal(1, Shown("EXTRA_STREAM, androidx.core.content.FileProvider.getUriForFile(com.unity3d.player.UnityPlayer.currentActivity, com.example.truckparking.fileprovider, java.io.File(" + Application.persistentDataPath + "/"));
        Assert.Equal(1, Shown("setType(image/png); addFlags(1) })"));
    }

    [Fact]
    public void InTheEditorShareOnlyWritesTheFile()
    {
        // In the editor the file is still written, but no Android call is made.
        Application.isEditor = true;
        Level level = Play("Level1");
        level.invite.shareScreenshot();
        Engine.Frame();
        Assert.Single(Directory.GetFiles(Application.persistentDataPath, "*.png"));
        Assert.Equal(0, Shown("Android:"));
    }

    [Fact]
    public void OnlyLevel2StoresAStartPositionAndLevelsOneToTenLog()
    {
        // CarPosition's fields are static, so they are zeroed first; levels 11 and 7 leave them
        // unchanged.
        CarPosition.xPosition = CarPosition.yPosition = CarPosition.zPosition = 0;
        CarPosition.checkPosition(11);
        CarPosition.checkPosition(7);
        Assert.Equal(new[] { 0f, 0f, 0f }, new[] { CarPosition.xPosition, CarPosition.yPosition, CarPosition.zPosition });
        CarPosition.checkPosition(2);
        Assert.Equal(new[] { -162.49f, -25.74f, 11.0f }, new[] { CarPosition.xPosition, CarPosition.yPosition, CarPosition.zPosition });
        // Level 11 logs nothing, level 7 logs once and level 2 logs twice.
        Assert.Equal("7\n2\n2\n", output.ToString());
    }
}
