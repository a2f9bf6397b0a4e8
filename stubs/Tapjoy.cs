// Stand-in for the Tapjoy plug-in: the offer wall asks on the console what its offers earned and
// adds it to the Tapjoy currency balance.
using System;
using System.Linq;
using UnityEngine;

namespace TapjoyUnity {

    public static class Tapjoy {
        private const string CURRENCY = "clicks";
        internal static int balance;

        public static event Action OnConnectSuccess;
        public static event Action<string, int> OnGetCurrencyBalanceResponse;
        public static event Action<string, int> OnSpendCurrencyResponse;

        public static bool IsConnected { get; private set; }

        public static void Connect() {
            PlayerLoop.NextFrame(() => {
                IsConnected = true;
                OnConnectSuccess?.Invoke();
            });
        }

        public static void GetCurrencyBalance() {
            OnGetCurrencyBalanceResponse?.Invoke(CURRENCY, balance);
        }

        /// <summary>
        /// Answers at once and lets the balance drop below zero, while Tapjoy's server answers
        /// later and can report a failed spend.
        /// </summary>
        public static void SpendCurrency(int amount) {
            balance -= amount;
            OnSpendCurrencyResponse?.Invoke(CURRENCY, balance);
        }
    }

    public class TJPlacement {
        public static event Action<TJPlacement> OnContentDismiss;

        private string _name;
        private bool _contentReady;

        public static TJPlacement CreatePlacement(string placementName) {
            return new TJPlacement { _name = placementName };
        }

        public void RequestContent() {
            PlayerLoop.NextFrame(() => _contentReady = true);
        }

        public bool IsContentReady() {
            return _contentReady;
        }

        public void ShowContent() {
            _contentReady = false;
            PlayerLoop.NextFrame(() => AdNetworks.ShowFullScreen("[Tapjoy] offer wall '" + _name + "' shown", () => {
                Tapjoy.balance += AdNetworks.AskEarnings().Sum();
                OnContentDismiss?.Invoke(this);
            }));
        }
    }
}
