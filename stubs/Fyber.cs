// Stand-in for the Fyber plug-in: the offer wall asks on the console what its offers earned; the
// virtual currency request answers with the coins earned since the last request.
using System;
using System.Linq;
using UnityEngine;

namespace FyberPlugin {

    public enum AdFormat { OFFER_WALL }

    public class RequestError {
        public string Description;
    }

    public class AdResult {
        public AdFormat AdFormat;
        public string Status;
        public string Message;
    }

    public class VirtualCurrencyResponse {
        public double DeltaOfCoins;
        public string LatestTransactionId;
        public string CurrencyId;
        public string CurrencyName;
    }

    public class VirtualCurrencyErrorResponse {
        public string Type;
        public string Code;
        public string Message;
    }

    public static class FyberCallback {
        public static Action<string> NativeError;
        public static Action<Ad> AdAvailable;
        public static Action<AdFormat> AdNotAvailable;
        public static Action<RequestError> RequestFail;
        public static Action<VirtualCurrencyResponse> VirtualCurrencySuccess;
        public static Action<VirtualCurrencyErrorResponse> VirtualCurrencyError;
        public static Action<Ad> AdStarted;
        public static Action<AdResult> AdFinished;
    }

    public class Fyber {
        internal static double unclaimedCoins;
        internal static int transactions;

        public static Fyber With(string appId) {
            return new Fyber();
        }

        public Fyber WithSecurityToken(string securityToken) {
            return this;
        }

        public void Start() {
            // The stand-in needs no session.
        }
    }

    public class Ad {
        public AdFormat AdFormat;

        public void Start() {
            PlayerLoop.NextFrame(() => {
                FyberCallback.AdStarted?.Invoke(this);
                AdNetworks.ShowFullScreen("[Fyber] offer wall shown", () => {
                    Fyber.unclaimedCoins += AdNetworks.AskEarnings().Sum();
                    FyberCallback.AdFinished?.Invoke(new AdResult { AdFormat = AdFormat, Status = "OK", Message = "closed" });
                });
            });
        }
    }

    public class OfferWallRequester {
        public static OfferWallRequester Create() {
            return new OfferWallRequester();
        }

        public void Request() {
            PlayerLoop.NextFrame(() => FyberCallback.AdAvailable?.Invoke(new Ad { AdFormat = AdFormat.OFFER_WALL }));
        }
    }

    public class VirtualCurrencyRequester {
        public static VirtualCurrencyRequester Create() {
            return new VirtualCurrencyRequester();
        }

        /// <summary>
        /// The flag is ignored, so no reward notice is shown, as Fyber would show when it is true.
        /// </summary>
        public VirtualCurrencyRequester NotifyUserOnReward(bool notifyUserOnReward) {
            return this;
        }

        /// <summary>
        /// Answers inside the call instead of after a server round trip; the delta is all
        /// offer-wall earnings since the last request, and each request takes a new transaction id.
        /// </summary>
        public void Request() {
            VirtualCurrencyResponse response = new VirtualCurrencyResponse {
                DeltaOfCoins = Fyber.unclaimedCoins, LatestTransactionId = "tx" + ++Fyber.transactions, CurrencyId = "coins", CurrencyName = "Coins"
            };
            Fyber.unclaimedCoins = 0;
            FyberCallback.VirtualCurrencySuccess?.Invoke(response);
        }
    }
}
