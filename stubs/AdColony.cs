// Stand-in for the AdColony plug-in: rewarded videos, printed; a video shown is watched to the end.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace AdColony {

    public enum AdOrientationType { AdColonyOrientationAll }

    public enum AdsIAPEngagementType { AdColonyIAPEngagementEndCard, AdColonyIAPEngagementOverlay }

    public class AppOptions {
        public AdOrientationType AdOrientation;
    }

    public class AdOptions {
    }

    public class Zone {
        public string Identifier;
    }

    public class InterstitialAd {
        /// <summary>A loaded ad expires an hour after it loads.</summary>
        private readonly float _expiresAt = Time.time + 3600f;
        public string ZoneId;

        public bool Expired { get { return Time.time >= _expiresAt; } }
    }

    public static class Ads {
        public static event Action<List<Zone>> OnConfigurationCompleted;
        public static event Action<InterstitialAd> OnRequestInterstitial;
        public static event Action OnRequestInterstitialFailed;
        public static event Action<InterstitialAd> OnOpened;
        public static event Action<InterstitialAd> OnClosed;
        /// <summary>
        /// Never raised here, though an ad's Expired turns true an hour after loading, whereas
        /// AdColony raises it for a loaded ad about to expire.
        /// </summary>
        public static event Action<InterstitialAd> OnExpiring;
        public static event Action<InterstitialAd, string, AdsIAPEngagementType> OnIAPOpportunity;
        public static event Action<string, string> OnCustomMessageReceived;
        public static event Action<string, bool, string, int> OnRewardGranted;

        public static void Configure(string appId, AppOptions appOptions, params string[] zoneIds) {
            PlayerLoop.NextFrame(() => OnConfigurationCompleted?.Invoke(zoneIds.Select(id => new Zone { Identifier = id }).ToList()));
        }

        public static void RequestInterstitialAd(string zoneId, AdOptions adOptions) {
            PlayerLoop.NextFrame(() => {
                if (AdNetworks.HasAd("AdColony")) OnRequestInterstitial?.Invoke(new InterstitialAd { ZoneId = zoneId });
                else OnRequestInterstitialFailed?.Invoke();
            });
        }

        public static void ShowAd(InterstitialAd ad) {
            PlayerLoop.NextFrame(() => AdNetworks.ShowFullScreen("[AdColony] video shown", () => {
                OnOpened?.Invoke(ad);
                // The zone's own reward is not used by the game; the stand-in has none.
                OnRewardGranted?.Invoke(ad.ZoneId, true, string.Empty, 0);
                OnClosed?.Invoke(ad);
            }));
        }
    }
}
