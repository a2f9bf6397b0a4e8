/*
 * Runs the game as a process through Play.Run and checks its status lines for taps, the
 * multiplier, falling egg pieces and the win. Start returns the text printed before the first
 * prompt, which holds the opening status line.
 */
using Xunit;

public class TapTests {
    static string Start(string output) {
        return output.Split("\n> ")[0];
    }

    [Fact]
    public void FirstStartHasAMillionAndARestartKeepsTheCountWithFallenPiecesHidden() {
        string prefs = System.IO.Path.GetTempFileName();
        // rate takes 10,000 and tap takes 1, so 989,999 is stored in the shared prefs file; the
        // restart reads it back with piece 1 already down and plays no crash sound.
        string first = Play.Run("rate;tap;quit", prefs);
        Assert.Contains("clicks left: 1,000,000 | multiplier: x1 | egg: 7 of 7 pieces", Start(first));
        Assert.Equal(1, Play.Count(first, "[Rigidbody2D] Piece 1 falls"));
        string restart = Play.Run("quit", prefs);
        Assert.Contains("clicks left: 989,999 | multiplier: x1 | egg: 6 of 7 pieces", Start(restart));
        Assert.DoesNotContain("egg_crash_piece", restart);
    }

    [Fact]
    public void TapsTakeOneClickEachWithANumberAndASound() {
        string output = Play.Run("tap 5");
        Assert.Contains("clicks left: 999,995 | multiplier: x1 | egg: 7 of 7 pieces | numbers: -1 -1 -1 -1 -1", output);
        Assert.Equal(5, Play.Count(output, "[Sound] egg_click_normal"));
    }

    [Fact]
    public void RaisedMultiplierTakesThatManyClicksWithTheBoostSound() {
        // With these networks giving no ads the boost still sets x3, so one tap takes 3 clicks:
        // 1,000,000 - 3 = 999,997.
        string output = Play.Last(Play.Run("boost;tap", null, "AdColony,Vungle,AppLovin,AdMob"));
        Assert.Contains("[Sound] egg_click_boost", output);
        Assert.Contains("clicks left: 999,997 | multiplier: x3", output);
    }

    [Fact]
    public void APieceFallsOnceWhenTheCountPassesBelowItsCrashCount() {
        // 990,000 still shows 7 pieces but 989,999 shows 6, so the piece falls once the count goes
        // below 990,000, and only once.
        string output = Play.Run("rate;tap;tap");
        string[] steps = output.Split("\n> ");
        Assert.Contains("[Popup] You've got 10000 clicks!", steps[1]);
        Assert.Contains("clicks left: 990,000 | multiplier: x1 | egg: 7 of 7 pieces", steps[1]);
        Assert.Contains("[Sound] egg_crash_piece", steps[2]);
        Assert.Contains("clicks left: 989,999 | multiplier: x1 | egg: 6 of 7 pieces", steps[2]);
        Assert.Equal(1, Play.Count(output, "egg_crash_piece"));
    }

    [Fact]
    public void TestRewardIsTakenFromTheRewardAlert() {
        // test brings a 49,000-click alert and take accepts it without doubling: 1,000,000 -
        // 49,000 = 951,000.
        string output = Play.Run("test;take");
        Assert.Contains("alert: MyOffers gives you 49000 clicks!", output);
        Assert.Contains("[AppMetrica] Doubling {Active: False}", Play.Last(output));
        Assert.Contains("clicks left: 951,000 |", Play.Last(output));
    }

    [Fact]
    public void ZeroClicksWinsAndTheWinButtonStartsANewEgg() {
        // 21 rewards of 49,000 pass zero: the count stops at 0.
        string output = Play.Run(string.Concat(System.Linq.Enumerable.Repeat("test;take;", 21)) + "tap;ok");
        // With 44 commands there are 45 steps: Length - 3 follows the 21st take, where the win
        // shows; Length - 2 is the tap that prints no touch_down; the last is ok, which starts a
        // full egg.
        string[] steps = output.Split("\n> ");
        string win = steps[steps.Length - 3];
        Assert.Contains("clicks left: 0 |", win);
        Assert.Contains("alert: You broke the egg!", win);
        Assert.Contains("[Sound] egg_crash_final", win);
        Assert.DoesNotContain("touch_down", steps[steps.Length - 2]);
        Assert.Contains("clicks left: 1,000,000 | multiplier: x1 | egg: 7 of 7 pieces", Play.Last(output));
    }

    [Fact]
    public void BoostOfflineShowsTheNoInternetAlert() {
        Assert.Contains("alert: No internet connection.", Play.Last(Play.Run("offline;boost")));
    }
}
