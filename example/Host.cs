// The start: plays Unity's part for the scripts in src/. It builds each scene's objects in code as the
// scene would, sets their Inspector fields, plays frames at 60 a second and passes on the player's
// taps and collisions. It runs as a device (isEditor false) and never sets "removeAds".
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Host
{
    /// <summary>
    /// The open LevelSelection behaviour, replaced each time OpenLevels builds the scene again.
    /// </summary>
    public LevelSelection select;
    /// <summary>
    /// Indexed by level number, so locks[n] is the object in field lock n; only entries 2 through
    /// 10 are filled, and 0 and 1 stay null.
    /// </summary>
    public GameObject[] locks;
    /// <summary>
    /// The open level scene, or null on the selection screen and in any scene Host builds nothing
    /// for; Main and Sees both branch on it.
    /// </summary>
    public Level level;

    /// <summary>
    /// Rounds to whole frames at 60 a second: 1.5 s gives 90 frames and 4.9 s gives 294. Each frame
    /// advances game time by 1/60 s times Time.timeScale.
    /// </summary>
    public static void Frames(float seconds)
    {
        for (int i = 0; i < (int)Math.Round(seconds * 60); i++) Engine.Frame();
    }

    // The "LevelSelection" scene: lock2 .. lock10, the loading panel and its bar.
    public void OpenLevels()
    {
        // LoadLevel ends every object and coroutine of the previous scene, so the new objects must
        // be made after it. Clearing level makes Main refuse the actions that need a level.
        Application.LoadLevel("LevelSelection");
        level = null;
        select = new GameObject("LevelSelection").AddComponent<LevelSelection>();
        locks = new GameObject[11];
        for (int n = 2; n <= 10; n++)
        {
            typeof(LevelSelection).GetField("lock" + n).SetValue(select, locks[n] = new GameObject("lock" + n));
        }
        select.loadingPanel = Level.Hidden("LoadingPanel");
        select.bar = new GameObject("Bar").AddComponent<Image>();
        // One frame runs Start on the new LevelSelection, as opening the scene would before the
        // player taps anything.
        Engine.Frame();
    }

    public void Play(string levelName)
    {
        OpenLevels();
        // The selection scene does the loading itself; Host only plays frames until the bar is
        // full, so the wait lasts as long as the loading script takes.
        select.loadLevel(levelName);
        while (select.bar.fillAmount < 1) Engine.Frame();
        int n;
        // Only Level1 to Level10 get objects. "Level11" parses to 11 and fails the range, so level
        // stays null and only the scene name changes, as in the default script.
        if (levelName.StartsWith("Level") && int.TryParse(levelName.Substring(5), out n) && n >= 1 && n <= 10)
        {
            level = new Level(n);
            Engine.Frame();
        }
    }

    /// <summary>
    /// Reopens the selection scene only when another scene is loaded. It plays the follow-up frame
    /// only if the tap left that scene open, so after back, which loads VehicleSelection, no frame
    /// is played.
    /// </summary>
    public void OnLevels(Action<LevelSelection> tap)
    {
        if (Application.loadedLevelName != "LevelSelection") OpenLevels();
        tap(select);
        if (Application.loadedLevelName == "LevelSelection") Engine.Frame();
    }

    // Obstacles and the finish spot collide with the car, so each side gets OnCollisionEnter.
    public void Crash() { level.car.SendMessage("OnCollisionEnter", new Collision(level.obstacle.GetComponent<Collider>())); }

    /// <summary>
    /// The car's collider carries the tag "Player", which is what the marker's trigger checks.
    /// </summary>
    public void PassMarker() { level.marker.SendMessage("OnTriggerEnter", level.car.GetComponent<Collider>()); }

    /// <summary>
    /// One collision reaches both bodies, the finish spot first and then the car, as Unity calls
    /// OnCollisionEnter on each side.
    /// </summary>
    public void ReachFinish()
    {
        level.complete.gameObject.SendMessage("OnCollisionEnter", new Collision(level.car.GetComponent<Collider>()));
        level.car.SendMessage("OnCollisionEnter", new Collision(level.complete.GetComponent<Collider>()));
    }

    /// <summary>
    /// Appends the saved values to the scene's own line, leaving out level keys that read 0; after
    /// finishing Level3 only "Level3=3" appears.
    /// </summary>
    public string Sees()
    {
        string saved = " | Vehicle=" + PlayerPrefs.GetInt("Vehicle") + " Coins=" + PlayerPrefs.GetInt("Coins") + " scores=" + PlayerPrefs.GetInt("scores")
            + " " + string.Join(" ", Enumerable.Range(1, 10).Where(n => PlayerPrefs.GetInt("Level" + n) != 0).Select(n => "Level" + n + "=" + PlayerPrefs.GetInt("Level" + n)));
        if (level != null) return level.Sees() + saved;
        if (Application.loadedLevelName != "LevelSelection") return "scene " + (Application.loadedLevelName ?? "(none)") + saved;
        // Range(2, 9) gives 2 to 10, the filled entries of locks.
        return "LevelSelection | locks shown: " + string.Join(" ", Enumerable.Range(2, 9).Where(n => locks[n].activeSelf))
            + " | loading " + select.loadingPanel.activeSelf + " bar " + select.bar.fillAmount.ToString("0.00") + saved;
    }

    public static void Main(string[] args)
    {
        // The same screen size and identifier the tests set; the shared PNG's size and the file
        // provider's authority in the test output follow from them.
        Screen.width = 1080;
        Screen.height = 1920;
        Application.identifier = "com.example.truckparking";
        if (args.Length == 0)
        {
            args = ("levels vehicle 1 play Level2 drive 1.5 camera camera camera camera forward reverse share crash crash finish marker finish drive 6 "
                + "levels play Level3 crash crash crash drive 1 play Level1 drive 121 unlock position 2 position 11 play Level11 back").Split(' ');
        }
        Host host = new Host();
        for (int i = 0; i < args.Length; i++)
        {
            string action = args[i];
            // Actions that need a level are refused while none is open, for example crash right
            // after "play Level11", instead of reading level's fields.
            if (host.level == null && " crash marker finish camera forward reverse share ".Contains(" " + action + " "))
            {
                Console.WriteLine("> " + action + ": no level is open");
                continue;
            }
            switch (action)
            {
                case "levels": host.OpenLevels(); break;
                // The saved vehicle is Level's index into its two cars, so it should be 0 or 1.
                case "vehicle": PlayerPrefs.SetInt("Vehicle", int.Parse(args[++i])); break;
                // Actions that take an argument consume the next one with ++i and append it, so
                // the printed line shows it.
                case "play": action += " " + args[++i]; host.Play(args[i]); break;
                case "unlock": host.OnLevels(s => s.unlockAllLevel()); break;
                case "back": host.OnLevels(s => s.back()); break;
                case "drive": action += " " + args[++i]; Frames(float.Parse(args[i])); break;
                case "crash": host.Crash(); break;
                case "marker": host.PassMarker(); break;
                case "finish": host.ReachFinish(); break;
                case "camera": host.level.cameraSwitch.nextCam(); break;
                case "forward": host.level.fr.forwardMthd(); break;
                case "reverse": host.level.fr.reverseMthd(); break;
                case "share": host.level.invite.shareScreenshot(); Engine.Frame(); break;
                case "position":
                    CarPosition.checkPosition(int.Parse(args[++i]));
                    Console.WriteLine("> position " + args[i] + ": stored (" + CarPosition.xPosition + ", " + CarPosition.yPosition + ", " + CarPosition.zPosition + ")");
                    // position prints its own line, so continue skips the Sees line.
                    continue;
                // An unknown action stops the whole run rather than skipping one word.
                default: Console.WriteLine("unknown action " + action); return;
            }
            Console.WriteLine("> " + action + ": " + host.Sees());
        }
    }
}
