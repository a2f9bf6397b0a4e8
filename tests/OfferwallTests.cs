/*
 * Drives the game through Play.Run for the super, cool and mega offer walls and checks what it
 * prints. Each output is split on "\n> ", so index 0 is the start-up text and index n is what
 * followed the nth command.
 */
using Xunit;

public class OfferwallTests {
    [Fact]
    public void SuperEarningsComeBackOnceThroughTheRewardAlert() {
        // The wall is opened, 300 is earned and take accepts the reward alert; pause and resume
        // then show the reward is not given a second time.
        string output = Play.Run("super;300;take;pause;resume");
        string[] steps = output.Split("\n> ");
        Assert.Contains("[AppMetrica] OfferWall {Super: Open}", steps[1]);
        Assert.Contains("[Tapjoy] offer wall 'offerwall' shown", steps[1]);
        Assert.Contains("alert: Tapjoy gives you 300 clicks!", steps[2]);
        Assert.Contains("clicks left: 999,700 |", steps[3]);
        Assert.Equal(1, Play.Count(output, "[AppMetrica] OfferWall {Super: Complete}"));
        Assert.DoesNotContain("alert:", Play.Last(output));
    }

    [Fact]
    public void CoolEarningsOfFiftyThousandOrMoreAreGivenAtOnceAndLessThroughTheAlert() {
        // Trace: 1,000,000 - 60,000 = 940,000, then - 50,000 = 890,000; 49,999 is one under the
        // threshold, so it comes through the alert.
        string[] steps = Play.Run("cool;60000;cool;50000;cool;49999").Split("\n> ");
        Assert.Contains("[Popup] You've got 60000 clicks!", steps[2]);
        Assert.Contains("clicks left: 940,000 |", steps[2]);
        Assert.DoesNotContain("alert:", steps[2]);
        Assert.Contains("clicks left: 890,000 |", steps[4]);
        Assert.DoesNotContain("alert:", steps[4]);
        Assert.Contains("alert: Fyber gives you 49999 clicks!", steps[6]);
    }

    [Fact]
    public void MegaSumsItsRewardsWithAnEventEach() {
        // Two amounts on one line are expected as one 500-click alert but two Complete events:
        // 1,000,000 - 500 = 999,500.
        string output = Play.Run("mega;200 300;take");
        Assert.Equal(1, Play.Count(output, "alert: MyOffers gives you 500 clicks!"));
        Assert.Equal(2, Play.Count(output, "[AppMetrica] OfferWall {Mega: Complete}"));
        Assert.Contains("clicks left: 999,500 |", Play.Last(output));
    }

    [Fact]
    public void EarningNothingGivesNothingAndOfflineWallsShowTheNoInternetAlert() {
        string output = Play.Run("super;0;cool;0;mega;;offline");
        Assert.DoesNotContain("alert:", output);
        Assert.DoesNotContain("Complete", output);
        Assert.Contains("clicks left: 1,000,000 |", Play.Last(output));
        foreach (string wall in new[] { "super", "cool", "mega" }) {
            // Going offline before opening any of the three walls is expected to end in the
            // no-internet alert.
            Assert.Contains("alert: No internet connection.", Play.Last(Play.Run("offline;" + wall)));
        }
    }
}
