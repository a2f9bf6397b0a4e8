// Shared by the ad network and offer wall stand-ins in stubs/ (not an outside library): the
// ADS_NO_FILL setting, full-screen ads and walls that pause the app, and the earnings asked for.
using System;
using System.Linq;
using UnityEngine;

public static class AdNetworks {

    /// <summary>A network has an ad unless the setting ADS_NO_FILL (a comma list) names it.</summary>
    public static bool HasAd(string network) {
        string noFill = Environment.GetEnvironmentVariable("ADS_NO_FILL") ?? string.Empty;
        return !noFill.Split(',').Select(name => name.Trim()).Contains(network);
    }

    /// <summary>As on a phone, the app is paused while the ad or wall is up.</summary>
    public static void ShowFullScreen(string shown, Action whileShown) {
        PlayerLoop.Pause(true);
        Console.WriteLine(shown);
        whileShown();
        PlayerLoop.Pause(false);
    }

    /// <summary>Asks on the console what the offers done on the wall earned, one amount each.</summary>
    public static int[] AskEarnings() {
        Console.WriteLine("What did the offers done there earn? (amounts, space-separated)");
        string answer = Console.ReadLine() ?? string.Empty;
        if (Console.IsInputRedirected) Console.WriteLine("> " + answer);
        return answer.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(amount => {
            int value;
            return int.TryParse(amount, out value) ? value : 0;
        }).ToArray();
    }
}
