/*
 * Handles the bottom panel's buttons: one boost button and three offerwall buttons. Each handler
 * logs its analytics event first, then checks connectivity and shows the no-internet alert when
 * offline. Boost plays a rewarded video when one is available. Otherwise it shows an interstitial
 * and calls eggController.videoComplete directly, so the multiplier still starts. Each offerwall
 * tier opens a different offerwall method.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BottomPanelController : MonoBehaviour {

	public EggController eggController;

	public void runVideoBoost() {
		Analytics.Instance.addBoostClick ();
		if (Utils.isOnline() == true) {
			if (AdsController.Instance.isVideoAvailable ()) {
				AdsController.Instance.PlayVideoAd (AdsController.CallPoint.Boost, 0);
			} else {
				// With no video to play, a video event is logged with provider None before the
				// fallback.
				Analytics.Instance.addVideoEvent(AdsController.CallPoint.Boost, AdsController.AdProviders.None);
				AdsController.Instance.showInterstitial (AdsController.CallPoint.Boost);
				// Passing complete=true with the Boost call point starts the multiplier through
				// the same path a finished video takes.
				eggController.videoComplete (AdsController.CallPoint.Boost, 0, true);
			}
		} else {
			AlertsController.Instance.showNoInternetAlert ();
		}
	}

	public void runSuperOfferwall() {
		Analytics.Instance.offerwallEvent(AdsController.CallPoint.Super, Analytics.AnalyticsValue.Open);
		if (Utils.isOnline() == true) {
			AdsController.Instance.showTapjoyOfferwall ();
		} else {
			AlertsController.Instance.showNoInternetAlert ();
		}
	}

	public void runCoolOfferwall() {
		Analytics.Instance.offerwallEvent(AdsController.CallPoint.Cool, Analytics.AnalyticsValue.Open);
		if (Utils.isOnline() == true) {
			AdsController.Instance.ShowFyberOfferWall ();
		} else {
			AlertsController.Instance.showNoInternetAlert ();
		}
	}

	public void runMegaOfferwall() {
		Analytics.Instance.offerwallEvent(AdsController.CallPoint.Mega, Analytics.AnalyticsValue.Open);
		if (Utils.isOnline() == true) {
			AdsController.Instance.showMyOfferOfferwall ();
		} else {
			AlertsController.Instance.showNoInternetAlert ();
		}
	}
}
