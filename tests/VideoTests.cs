/*
 * Checks the video and interstitial flows by running the game through Play.Run, often with the
 * third argument naming networks that give no ad. The cases expect boost videos to come from
 * AdColony, then Vungle, then AppLovin, with interstitials from AdMob. "None" in the Video event
 * marks that no network had a video.
 */
using Xunit;

public class VideoTests {
    [Fact]
    public void BoostVideoRaisesTheMultiplierUntilItsTimeRunsOut() {
        // wait 31 outlasts the boost: the tap before it takes 3 (999,997), the tap after takes 1
        // (999,996).
        string[] steps = Play.Run("boost;tap;wait 31;tap").Split("\n> ");
        Assert.Contains("[AppMetrica] Video {Boost: AdColony}", steps[1]);
        Assert.Contains("[AdColony] video shown", steps[1]);
        Assert.Contains("[Sound] start_boost", steps[1]);
        Assert.Contains("clicks left: 999,997 | multiplier: x3", steps[2]);
        Assert.Contains("clicks left: 999,996 | multiplier: x1", steps[4]);
    }

    [Theory]
    [InlineData("AdColony", "Vungle")]
    [InlineData("AdColony,Vungle", "AppLovin")]
    public void BoostTakesTheNextNetworkWithAnAd(string noFill, string provider) {
        string output = Play.Last(Play.Run("boost", null, noFill));
        Assert.Contains("[AppMetrica] Video {Boost: " + provider + "}", output);
        Assert.Contains("[" + provider + "] video shown", output);
        Assert.Contains("multiplier: x3", output);
    }

    [Fact]
    public void BoostWithoutVideoShowsAnInterstitialAfterTheWaitAlertAndStillStartsTheMultiplier() {
        // With every video network empty the boost still sets x3 at once behind a wait alert, and
        // by the 1.5 wait the alert is gone and an interstitial is shown.
        string[] steps = Play.Run("boost;wait 1.5", null, "AdColony,Vungle,AppLovin").Split("\n> ");
        Assert.Contains("[AppMetrica] Video {Boost: None}", steps[1]);
        Assert.Contains("multiplier: x3", steps[1]);
        Assert.Contains("alert: Please wait...", steps[1]);
        Assert.DoesNotContain("alert:", steps[2]);
        Assert.Contains("[AdMob] interstitial shown", steps[2]);
    }

    [Fact]
    public void RibbonWithoutVideoGivesNothing() {
        // No video means no reward: the count stays at 1,000,000.
        string output = Play.Last(Play.Run("ribbon", null, "AdColony,Vungle,AppLovin"));
        Assert.Contains("[AppMetrica] Video {Ribbon: None}", output);
        Assert.Contains("clicks left: 1,000,000 |", output);
    }

    [Fact]
    public void RibbonVideoGivesFiveHundredAndAnInterstitialThreeSecondsLater() {
        // Nothing shows after 2 of waiting but an interstitial appears by 4.5, bracketing the
        // three-second delay; the video's 500 is given right away.
        string[] steps = Play.Run("ribbon;wait 2;wait 2.5").Split("\n> ");
        Assert.Contains("[AdColony] video shown", steps[1]);
        Assert.Contains("clicks left: 999,500 |", steps[1]);
        Assert.DoesNotContain("Interstitial", steps[2]);
        Assert.Contains("[AppMetrica] Interstitial {Ribbon: Impression}", steps[3]);
        Assert.Contains("[AdMob] interstitial shown", steps[3]);
    }

    [Fact]
    public void GiftGivesFiveHundredAndAnInterstitialLater() {
        // gift shows its alert, open claims 500 clicks, and the interstitial arrives within the
        // next 5 of waiting.
        string[] steps = Play.Run("gift;open;wait 5").Split("\n> ");
        Assert.Contains("alert: A gift for you", steps[1]);
        Assert.Contains("[AppMetrica] Gift {Click: Count}", steps[2]);
        Assert.Contains("clicks left: 999,500 |", steps[2]);
        Assert.Contains("[AppMetrica] Interstitial {Gift: Impression}", steps[3]);
        Assert.Contains("[AdMob] interstitial shown", steps[3]);
    }

    [Fact]
    public void DoublingVideoDoublesTheReward() {
        // test gives 49,000 and the video doubles it to 98,000: 1,000,000 - 98,000 = 902,000.
        string output = Play.Last(Play.Run("test;double"));
        Assert.Contains("[AppMetrica] Doubling {Active: True}", output);
        Assert.Contains("[AdColony] video shown", output);
        Assert.Contains("clicks left: 902,000 |", output);
    }

    [Fact]
    public void AppLovinShowsFourVideosARun() {
        // With AdColony and Vungle empty, five boosts all fall to AppLovin; only four show a video
        // and the fifth logs None.
        string output = Play.Run("boost;boost;boost;boost;boost", null, "AdColony,Vungle");
        Assert.Equal(4, Play.Count(output, "[AppLovin] video shown"));
        Assert.Contains("[AppMetrica] Video {Boost: None}", Play.Last(output));
    }

    [Fact]
    public void WithoutInterstitialRibbonAndGiftStillGiveTheirClicks() {
        // Ribbon 500 + gift 500 = 1,000 clicks taken, leaving 999,000, with no wait alert and no
        // interstitial while AdMob is empty.
        string output = Play.Run("ribbon;gift;open;wait 5", null, "AdMob");
        Assert.DoesNotContain("Please wait", output);
        Assert.DoesNotContain("interstitial shown", output);
        Assert.Contains("clicks left: 999,000 |", Play.Last(output));
    }

    [Fact]
    public void AnExpiredAdColonyAdIsNotAVideo() {
        // Waiting 3601 first leaves the AdColony ad expired, and with Vungle and AppLovin empty
        // the boost finds no video.
        string output = Play.Last(Play.Run("wait 3601;boost", null, "Vungle,AppLovin"));
        Assert.Contains("[AppMetrica] Video {Boost: None}", output);
    }
}
