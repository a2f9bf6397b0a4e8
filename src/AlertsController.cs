using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the alert panels of the scene. Each button hides its panel, then calls the callback that
/// was handed in; the wait alert calls its callback by itself after a short wait.
/// </summary>
public class AlertsController : MonoBehaviour {

    public GameObject noInternetAlert;
    public GameObject waitAlert;
    public GameObject winAlert;
    public GameObject rewardAlert;
    public GameObject prizeAlert;
    public Text rewardText;
    public float waitTime = 1f;

    private Action _onWinClose;
    private Action _onTake;
    private Action _onDouble;
    private Action _onPrizeOpen;

    private static AlertsController _instance;

    public static AlertsController Instance { get { return _instance; } }

    void Awake() {
        // One per scene: the controller of a reloaded scene takes over.
        _instance = this;
    }

    public void showNoInternetAlert() {
        noInternetAlert.SetActive(true);
    }

    public void showWaitAlert(Action onDone) {
        waitAlert.SetActive(true);
        StartCoroutine(closeWaitAlert(onDone));
    }

    public void showWinAlert(Action onClose) {
        _onWinClose = onClose;
        winAlert.SetActive(true);
    }

    public void showRewardAlert(AdsController.AdType type, int clicks, Action onTake, Action onDouble) {
        _onTake = onTake;
        _onDouble = onDouble;
        rewardText.text = type + " gives you " + clicks + " clicks! Take them, or watch a video to double them.";
        rewardAlert.SetActive(true);
    }

    public void showPrizeAlert(Action onOpen) {
        _onPrizeOpen = onOpen;
        prizeAlert.SetActive(true);
    }

    // The panels' buttons.

    public void closeNoInternetAlert() {
        hide(noInternetAlert, null);
    }

    public void closeWinAlert() {
        hide(winAlert, _onWinClose);
    }

    public void takeReward() {
        hide(rewardAlert, _onTake);
    }

    public void doubleReward() {
        hide(rewardAlert, _onDouble);
    }

    public void openPrize() {
        hide(prizeAlert, _onPrizeOpen);
    }

    IEnumerator closeWaitAlert(Action onDone) {
        yield return new WaitForSeconds(waitTime);
        hide(waitAlert, onDone);
    }

    private void hide(GameObject alert, Action callback) {
        alert.SetActive(false);
        if (callback != null) {
            callback();
        }
    }
}
