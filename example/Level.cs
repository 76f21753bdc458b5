/*
 * Builds in code the objects of one level scene and fills in the Inspector fields that link them
 * to each other. It makes two player cars that share one crash setup, plus the finish spot's
 * Complete, the route marker, the chase camera, the camera switch, the gear buttons and the share
 * script. Objects that start hidden come from Hidden. The fail panel, the complete panel and the
 * two buttons are each a single object handed to every script that shows them. Host constructs a
 * Level once the scene name is set and then plays a frame so the scripts' Start runs; Sees reads
 * the same objects back as one status line.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A level scene, "Level1" .. "Level10", with its Inspector values: timer 120 s, levelCoins 50,
/// allowCrashes 3, two vehicles, the chase camera at height 4 and distance 10, and a capture region
/// from (0.25, 0.25) of half the screen each way.
/// </summary>
public class Level
{
    public Complete complete;
    public GameObject car, obstacle, marker, camera, dashBoard, completePanel, failPanel, forwardBtn, reverseBtn, forward;
    /// <summary>
    /// Both vehicles and their front cameras are built for every level, and index i of each array
    /// belongs to vehicle i, as the camera test expects frontCams[1] for vehicle 1.
    /// </summary>
    public GameObject[] cars = new GameObject[2], frontCams = new GameObject[2];
    public Text crashText;
    public Slider lifeBar;
    public CameraSwitch cameraSwitch;
    public FR fr;
    public InviteFriends invite;

    /// <summary>
    /// Makes an object that starts inactive, as panels and other views sit in the scene; Host also
    /// uses it for the loading panel.
    /// </summary>
    public static GameObject Hidden(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    public Level(int number)
    {
        failPanel = Hidden("FailPanel");
        completePanel = Hidden("CompletePanel");
        forwardBtn = new GameObject("ForwardBtn");
        reverseBtn = new GameObject("ReverseBtn");
        crashText = new GameObject("CrashText").AddComponent<Text>();
        lifeBar = new GameObject("LifeBar").AddComponent<Slider>();
        for (int i = 0; i < 2; i++)
        {
            // The tag "Player" is what the route marker checks before it finishes the directions.
            cars[i] = new GameObject("Vehicle" + i) { tag = "Player" };
            cars[i].AddComponent<Collider>();
            CarCrashes crashes = cars[i].AddComponent<CarCrashes>();
            // Each car gets the same crash limit and the same fail panel, life bar and crash text,
            // so whichever car is driven updates the one display.
            crashes.allowCrashes = 3;
            crashes.failPanel = failPanel;
            crashes.lifeBar = lifeBar.gameObject;
            crashes.crashText = crashText;
            frontCams[i] = Hidden("FrontCam" + i);
        }
        // The saved Vehicle picks the player's car, and it is 0 when nothing was saved; Level
        // itself leaves both cars active, and the tests find the other one hidden after the first
        // frame.
        car = cars[PlayerPrefs.GetInt("Vehicle")];
        obstacle = new GameObject("Obstacle");
        obstacle.AddComponent<Collider>();

        camera = new GameObject("Main Camera") { tag = "MainCamera" };
        // The start position matches the chase settings below: 4 up and 10 behind.
        camera.transform.position = new Vector3(0, 4, -10);
        RCCCarCamera chase = camera.AddComponent<RCCCarCamera>();
        chase.height = 4;
        chase.distance = 10;
        camera.AddComponent<RCCCamManager>();

        GameObject spot = new GameObject("Finish") { tag = "Ending" };
        spot.AddComponent<Collider>();
        complete = spot.AddComponent<Complete>();
        complete.level = number;
        complete.timer = 120;
        complete.levelCoins = 50;
        complete.arrowAnim = new GameObject("Arrow");
        complete.particle = Hidden("Particle");
        complete.failPanel = failPanel;
        complete.pausePanel = Hidden("PausePanel");
        complete.completePanel = completePanel;
        complete.forwardBtn = forwardBtn;
        complete.reverseBtn = reverseBtn;
        complete.cars = cars;
        complete.timerTxt = new GameObject("TimerText").AddComponent<Text>();
        complete.coinTxt = new GameObject("CoinText").AddComponent<Text>();
        complete.rccCam = camera;

        marker = new GameObject("RouteEnd");
        marker.AddComponent<ShowDirections>();

        cameraSwitch = new GameObject("CameraSwitch").AddComponent<CameraSwitch>();
        cameraSwitch.frontCam = frontCams;
        cameraSwitch.dashBoard = dashBoard = Hidden("Dashboard");

        fr = new GameObject("FR").AddComponent<FR>();
        fr.ForwardBtn = forwardBtn;
        fr.ReverseBtn = reverseBtn;
        fr.Forward = forward = new GameObject("Forward");
        fr.Reverse = Hidden("Reverse");

        invite = new GameObject("InviteFriends").AddComponent<InviteFriends>();
        invite.startX = invite.startY = 0.25f;
        invite.valueX = invite.valueY = 5000;
    }

    public string Sees()
    {
        RCCCarCamera chase = camera.GetComponent<RCCCarCamera>();
        // The chase part appears only while the main camera object is active; in the dashboard
        // view the active front camera's name and "dashboard" are shown instead.
        string view = camera.activeSelf ? "chase " + chase.height + "/" + chase.distance + " at " + camera.transform.position : "";
        view += string.Join("", frontCams.Where(c => c.activeSelf).Select(c => c.name)) + (dashBoard.activeSelf ? " dashboard" : "");
        // The gear reads F while the Forward object is active and R otherwise.
        return Application.loadedLevelName + " " + car.name + " | timer " + complete.timerTxt.text + " | " + crashText.text + " | life " + lifeBar.value
            + " | panels:" + (completePanel.activeSelf ? " complete" : "") + (failPanel.activeSelf ? " fail" : "") + " | time x" + Time.timeScale
            + " | camera " + cameraSwitch.camIndex + " " + view + " | buttons:" + (forwardBtn.activeSelf ? " forward" : "") + (reverseBtn.activeSelf ? " reverse" : "")
            + " gear " + (forward.activeSelf ? "F" : "R");
    }
}
