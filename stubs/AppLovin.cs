// Stand-in for the AppLovin plug-in: rewarded videos, printed; a video shown is watched to the
// end. Its events reach the listener's object through GameObject.Find and SendMessage.
using UnityEngine;

public static class AppLovin {
    private static string _listenerName;
    private static bool _ready;

    public static void SetUnityAdListener(string gameObjectName) {
        _listenerName = gameObjectName;
    }

    public static void InitializeSdk() {
        // The stand-in needs no session.
    }

    public static void LoadRewardedInterstitial() {
        PlayerLoop.NextFrame(() => {
            _ready = AdNetworks.HasAd("AppLovin");
            send(_ready ? "LOADEDREWARDED" : "LOADREWARDEDFAILED");
        });
    }

    public static bool IsIncentInterstitialReady() {
        return _ready;
    }

    public static void ShowRewardedInterstitial() {
        _ready = false;
        PlayerLoop.NextFrame(() => AdNetworks.ShowFullScreen("[AppLovin] video shown", () => {
            // The stand-in has no currency of its own; the game keeps its own reward.
            send("REWARDAPPROVEDINFO|0");
            send("HIDDENREWARDED");
        }));
    }

    private static void send(string adEvent) {
        GameObject listener = GameObject.Find(_listenerName);
        if (listener != null) listener.SendMessage("onAppLovinEventReceived", adEvent);
    }
}
