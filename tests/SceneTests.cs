/*
 * Builds the main scene inside the test process through MainScene.Build and calls its components
 * directly. The static constructor runs once, points PLAYERPREFS at a temp file, loads the scene
 * and waits so start-up work runs. Printed swaps Console.Out to capture what an action prints. All
 * tests share that one scene and its Account.Instance.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The scene as player/ builds it, run in this process, for what no command reaches.</summary>
public class SceneTests {
    static SceneTests() {
        Environment.SetEnvironmentVariable("PLAYERPREFS", Path.GetTempFileName());
        SceneManager.build = MainScene.Build;
        SceneManager.LoadScene("main");
        PlayerLoop.Wait(1);
    }

    static string Printed(Action action) {
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try {
            action();
            // The wait lets work queued for later frames print before the console is restored.
            PlayerLoop.Wait(0.5);
        } finally {
            // Restoring in finally keeps later output off the StringWriter even when the action
            // throws.
            Console.SetOut(console);
        }
        return printed.ToString();
    }

    [Fact]
    public void PressingDownTwiceWithoutUpTakesOneClick() {
        int before = Account.Instance.getClickLeft();
        Printed(() => {
            // A second down before up is expected to cost nothing extra: one click in total.
            MainScene.egg.down();
            MainScene.egg.down();
            MainScene.egg.up();
        });
        Assert.Equal(before - 1, Account.Instance.getClickLeft());
    }

    [Fact]
    public void StoredSoundSettingOtherThanOneSilencesTaps() {
        EncryptedPlayerPrefs.SetInt(AudioManager.SOUNDS_TAG, 0);
        string printed = Printed(() => MainScene.Command("tap"));
        // Set back to 1 before asserting, so a failure cannot leave taps silent for the other
        // tests in the shared scene.
        EncryptedPlayerPrefs.SetInt(AudioManager.SOUNDS_TAG, 1);
        Assert.Contains("touch_down", printed);
        Assert.DoesNotContain("[Sound]", printed);
    }

    [Fact]
    public void AccountLowersAStoredValueAboveTheMaximumAndFloorsAtZero() {
        Account kept = Account.Instance;
        // This stored value is above the maximum; the new Account is expected to read it as
        // maxValue.
        EncryptedPlayerPrefs.SetInt("clicks", 2 * Account.maxValue + Account.magicNumber);
        // Instance is nulled while a second Account is created and restored right after, so the
        // shared scene keeps its own account as Instance.
        Account.Instance = null;
        Account account = new GameObject("Account").AddComponent<Account>();
        Account.Instance = kept;
        Assert.Equal(Account.maxValue, account.getClickLeft());
        // Deducting one more than the whole balance is expected to give 0, not a negative count.
        Assert.Equal(0, account.deductClick(Account.maxValue + 1));
    }

    [Fact]
    public void EggBreakIsReportedOnlyWithAStoredInstallTime() {
        Assert.Contains("[AppMetrica] BreakEgg {Number: Number_3, Day: Day_1, Type: Reward_gold}", Printed(() => Analytics.Instance.eggBreak(3, "gold")));
        // A value that cannot be read as an install time makes eggBreak print an error and skip
        // the event.
        PlayerPrefs.SetString("install_time", "broken");
        string printed = Printed(() => Analytics.Instance.eggBreak(3, "gold"));
        Assert.Contains("[Error] Invalid install time data", printed);
        Assert.DoesNotContain("BreakEgg", printed);
    }

    [Fact]
    public void BannerIsASmartBannerAtTheBottomCentre() {
        Assert.Contains("[AdMob] SMART_BANNER banner at LowerCenter shown", Printed(() => AdsController.Instance.enableBannerAd()));
    }

    [Fact]
    public void VideosNotWatchedToTheEndGiveTheOriginalDoublingAndNoRibbon() {
        int before = Account.Instance.getClickLeft();
        // false means the video was not watched to the end: Doubling still takes the original 300,
        // Ribbon takes nothing and shows no popup.
        Printed(() => MainScene.egg.videoComplete(AdsController.CallPoint.Doubling, 300, false));
        Assert.Equal(before - 300, Account.Instance.getClickLeft());
        string printed = Printed(() => MainScene.egg.videoComplete(AdsController.CallPoint.Ribbon, 500, false));
        Assert.Equal(before - 300, Account.Instance.getClickLeft());
        Assert.DoesNotContain("Popup", printed);
    }
}
