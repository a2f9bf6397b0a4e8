// Stand-in for the Vungle plug-in: rewarded videos, printed; a video shown is watched to the end.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AdFinishedEventArgs {
    public bool IsCompletedView;
}

public enum VungleAdOrientation { All }

public static class Vungle {
    public static event Action<bool> adPlayableEvent;
    public static event Action<AdFinishedEventArgs> onAdFinishedEvent;

    public static void init(string androidAppId, string iosAppId, string windowsAppId) {
        cacheAd();
    }

    public static void playAdWithOptions(Dictionary<string, object> options) {
        PlayerLoop.NextFrame(() => {
            AdNetworks.ShowFullScreen("[Vungle] video shown", () => onAdFinishedEvent?.Invoke(new AdFinishedEventArgs { IsCompletedView = true }));
            cacheAd();
        });
    }

    public static void onPause() {
        Console.WriteLine("[Vungle] sound paused");
    }

    public static void onResume() {
        Console.WriteLine("[Vungle] sound resumed");
    }

    /// <summary>Tells on the next frame whether an ad is ready.</summary>
    private static void cacheAd() {
        PlayerLoop.NextFrame(() => adPlayableEvent?.Invoke(AdNetworks.HasAd("Vungle")));
    }
}
