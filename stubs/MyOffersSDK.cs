// Stand-in for the MyOffers SDK: the offer wall asks on the console what its offers earned and
// hands one reward per amount to OnRewards.
using System;
using System.Linq;
using UnityEngine;

public static class MyOffersSDK {
    public static event Action<OfferwallRewards> OnRewards;

    public static void init(string apiKey, string userId) {
        // The stand-in needs no session.
    }

    public static void showOfferWall() {
        PlayerLoop.NextFrame(() => AdNetworks.ShowFullScreen("[MyOffers] offer wall shown", () => {
            OfferwallRewards rewards = new OfferwallRewards {
                rewards = AdNetworks.AskEarnings().Select(amount => new OfferwallRewards.RewardItem { currency = "clicks", amount = amount }).ToArray()
            };
            OnRewards?.Invoke(rewards);
        }));
    }
}
