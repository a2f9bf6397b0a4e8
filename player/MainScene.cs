// The host's part (Unity itself in the game): builds scene "main" with the objects and fields that
// the editor would load, turns typed commands into the scene's buttons and touches, and prints
// what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Build must run, through SceneManager.LoadScene and a frame, before Command or Screen, which read
/// the fields it fills.
/// </summary>
public static class MainScene {
    /// <summary>Clicks left under which each piece of the egg falls.</summary>
    public static readonly int[] crashCounts = { 990000, 900000, 750000, 500000, 250000, 100000, 1000 };

    public static EggController egg;
    public static BottomPanelController bottomPanel;
    public static AlertsController alerts;
    private static CounterController _counter;
    private static MultiplierController _multiplier;
    private static NuberSpawner _numbers;

    /// <summary>
    /// Runs inside LoadScene while PlayerLoop.loading is set, so no Awake or OnEnable runs until it
    /// returns; all wiring here is in place before any controller wakes, and active ones then wake
    /// in creation order.
    /// </summary>
    public static void Build(string sceneName) {
        new GameObject("Account").AddComponent<Account>();
        new GameObject("Analytics").AddComponent<Analytics>();
        GameObject audio = new GameObject("AudioManager");
        audio.AddComponent<AudioSource>();
        audio.AddComponent<AudioSource>();
        AudioManager sounds = audio.AddComponent<AudioManager>();
        sounds.eggClickNormal = clip("egg_click_normal");
        sounds.eggClickBoost = clip("egg_click_boost");
        sounds.eggCrashPiece = clip("egg_crash_piece");
        sounds.eggCrashFinal = clip("egg_crash_final");
        sounds.startBoost = clip("start_boost");
        sounds.showVideoOffer = clip("show_video_offer");
        sounds.taskComplete = clip("task_complete");
        sounds.gotPrize = clip("got_prize");
        new GameObject("AdsController").AddComponent<AdsController>();

        // Objects made with child hang under a root such as the canvas, so a scene reload destroys
        // them along with it.
        Transform canvas = new GameObject("Canvas").transform;
        GameObject counterObject = child(canvas, "Counter");
        _counter = counterObject.AddComponent<CounterController>();
        _counter.counterText = counterObject.AddComponent<Text>();
        _multiplier = child(canvas, "Multiplier").AddComponent<MultiplierController>();

        // The template stays inactive and outside Numbers, so it never wakes and Screen never
        // lists it; copies from Object.Instantiate start inactive too, since activeSelf is copied.
        GameObject popup = new GameObject("NumberPopup");
        popup.SetActive(false);
        DeductNumberItem popupItem = popup.AddComponent<DeductNumberItem>();
        popupItem.numberText = popup.AddComponent<Text>();
        _numbers = child(canvas, "Numbers").AddComponent<NuberSpawner>();
        _numbers.prefab = popupItem;

        GameObject eggObject = child(canvas, "Egg");
        eggObject.AddComponent<Animator>();
        egg = eggObject.AddComponent<EggController>();
        egg._counterController = _counter;
        egg._multiplierController = _multiplier;
        egg.numberSpawner = _numbers;
        egg._crashCounts = crashCounts;
        // Seven counts give Piece 1 to Piece 7; a new Rigidbody2D has gravityScale 0, which Screen
        // reads as still on the egg.
        egg._eggPieses = crashCounts.Select((count, i) => {
            GameObject piece = child(eggObject.transform, "Piece " + (i + 1));
            piece.AddComponent<Rigidbody2D>();
            return piece.AddComponent<Image>();
        }).ToArray();

        bottomPanel = child(canvas, "BottomPanel").AddComponent<BottomPanelController>();
        bottomPanel.eggController = egg;

        GameObject alertsObject = child(canvas, "Alerts");
        alerts = alertsObject.AddComponent<AlertsController>();
        alerts.noInternetAlert = panel(alertsObject, "No internet connection. Please try again later.");
        alerts.waitAlert = panel(alertsObject, "Please wait...");
        alerts.winAlert = panel(alertsObject, "You broke the egg! Congratulations!");
        alerts.rewardAlert = panel(alertsObject, string.Empty);
        // This is the panel's own Text, so the message showRewardAlert writes here is what Screen
        // prints.
        alerts.rewardText = alerts.rewardAlert.GetComponent<Text>();
        alerts.prizeAlert = panel(alertsObject, "A gift for you: 500 clicks!");
    }

    /// <summary>Runs one typed command; false when it is not one.</summary>
    public static bool Command(string line) {
        // A blank line leaves no words and returns false, so the caller prints the command list.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A missing argument counts as 1: "tap" taps once, "wait" waits one second.
        string argument = words.Length > 1 ? words[1] : "1";
        switch (words.Length > 0 ? words[0] : string.Empty) {
            case "tap":
                // A non-numeric N throws FormatException out of Command; 0 or a negative N taps
                // nothing.
                for (int i = 0; i < int.Parse(argument); i++) {
                    egg.down();
                    egg.up();
                }
                return true;
            case "boost": bottomPanel.runVideoBoost(); return true;
            case "super": bottomPanel.runSuperOfferwall(); return true;
            case "cool": bottomPanel.runCoolOfferwall(); return true;
            case "mega": bottomPanel.runMegaOfferwall(); return true;
            case "ribbon": egg.openPeriodicalVideo(); return true;
            case "gift": egg.givePrize(); return true;
            case "rate": egg.rateUsComplete(); return true;
            case "test": egg.test(); return true;
            // The win alert goes first; with neither alert open, press returns false and the
            // command list is printed.
            case "ok":
                if (alerts.winAlert.activeSelf) return press(alerts.winAlert, alerts.closeWinAlert);
                return press(alerts.noInternetAlert, alerts.closeNoInternetAlert);
            case "take": return press(alerts.rewardAlert, alerts.takeReward);
            case "double": return press(alerts.rewardAlert, alerts.doubleReward);
            case "open": return press(alerts.prizeAlert, alerts.openPrize);
            // InvariantCulture reads "0.5" as half a second in any locale; Wait runs a frame per
            // tenth, so that is five frames.
            case "wait": PlayerLoop.Wait(double.Parse(argument, CultureInfo.InvariantCulture)); return true;
            case "offline": Application.internetReachability = NetworkReachability.NotReachable; return true;
            case "online": Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; return true;
            case "pause": PlayerLoop.Pause(true); return true;
            case "resume": PlayerLoop.Pause(false); return true;
            // Quit only clears PlayerLoop.running, so Program ends after this command without
            // printing the screen.
            case "quit": Application.Quit(); return true;
        }
        return false;
    }

    /// <summary>The counter, the multiplier, the egg, the number popups and the open alert.</summary>
    public static string Screen() {
        // A piece counts while its Image is enabled and its gravityScale is 0; with two pieces
        // disabled or given gravity this reads "egg: 5 of 7 pieces".
        int pieces = egg._eggPieses.Count(piece => piece.enabled && piece.GetComponent<Rigidbody2D>().gravityScale == 0);
        string numbers = string.Join(" ", Enumerable.Range(0, _numbers.transform.childCount)
            .Select(i => _numbers.transform.GetChild(i).gameObject).Where(o => o.activeSelf).Select(o => o.GetComponent<Text>().text));
        // For example "clicks left: 12,345 | multiplier: x3 | egg: 7 of 7 pieces"; the numbers
        // part appears only while a popup is active.
        string screen = "clicks left: " + _counter.counterText.text + " | multiplier: x" + _multiplier.Multiplier
            + " | egg: " + pieces + " of " + egg._eggPieses.Length + " pieces" + (numbers.Length > 0 ? " | numbers: " + numbers : string.Empty);
        GameObject[] panels = { alerts.noInternetAlert, alerts.waitAlert, alerts.winAlert, alerts.rewardAlert, alerts.prizeAlert };
        // Matched by index to panels; the wait alert has no buttons since it closes by itself, so
        // a new alert needs an entry at the same place in both arrays.
        string[] buttons = { "[ok]", string.Empty, "[ok]", "[take] [double]", "[open]" };
        for (int i = 0; i < panels.Length; i++) {
            if (panels[i].activeSelf) screen += "\nalert: " + panels[i].GetComponent<Text>().text + " " + buttons[i];
        }
        return screen;
    }

    /// <summary>
    /// A hidden alert's button counts as no command, so Command returns false.
    /// </summary>
    private static bool press(GameObject alert, Action button) {
        if (!alert.activeSelf) return false;
        button();
        return true;
    }

    private static AudioClip clip(string name) {
        return new AudioClip { name = name };
    }

    private static GameObject child(Transform parent, string name) {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent, false);
        return gameObject;
    }

    private static GameObject panel(GameObject alertsObject, string text) {
        GameObject alert = child(alertsObject.transform, "Alert");
        alert.AddComponent<Text>().text = text;
        alert.SetActive(false);
        return alert;
    }
}
