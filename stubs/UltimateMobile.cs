// Stand-in for Ultimate Mobile: UM_AdManager (AdMob interstitials and banners, printed), the
// native popup of UM_NotificationController and SA's Singleton pattern.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SA.Common.Pattern {

    public abstract class Singleton<T> where T : class, new() {
        private static T _instance;

        public static T Instance {
            get {
                if (_instance == null) _instance = new T();
                return _instance;
            }
        }
    }
}

public class UM_NotificationController : SA.Common.Pattern.Singleton<UM_NotificationController> {

    public void ShowNotificationPoup(string title, string message) {
        Console.WriteLine("[Popup] " + (title.Length > 0 ? title + ": " : string.Empty) + message);
    }
}

public enum GADBannerSize { SMART_BANNER }

public static class UM_AdManager {
    public static event Action OnInterstitialLoaded;
    public static event Action OnInterstitialLoadFail;
    public static event Action OnInterstitialClosed;

    private static bool _interstitialLoaded;
    private static readonly List<string> _banners = new List<string>();

    public static bool IsInited { get; private set; }

    public static void Init() {
        IsInited = true;
    }

    public static void LoadInterstitialAd() {
        PlayerLoop.NextFrame(() => {
            _interstitialLoaded = AdNetworks.HasAd("AdMob");
            if (_interstitialLoaded) OnInterstitialLoaded?.Invoke();
            else OnInterstitialLoadFail?.Invoke();
        });
    }

    public static void ShowInterstitialAd() {
        if (!_interstitialLoaded) return;
        _interstitialLoaded = false;
        PlayerLoop.NextFrame(() => AdNetworks.ShowFullScreen("[AdMob] interstitial shown", () => OnInterstitialClosed?.Invoke()));
    }

    /// <summary>Returns the new banner's id.</summary>
    public static int CreateAdBanner(TextAnchor anchor, GADBannerSize size) {
        _banners.Add(size + " banner at " + anchor);
        return _banners.Count;
    }

    public static void ShowBanner(int id) {
        Console.WriteLine("[AdMob] " + _banners[id - 1] + " shown");
    }
}
