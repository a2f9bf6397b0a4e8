/*
 * Runs the tap-to-break egg. Each press deducts clicks from Account, shows a floating number and
 * drops egg pieces as the remaining count falls. Rewards from videos, offerwalls, the prize alert
 * and rate-us also go through Account.deductClick and then updateEggUI. OnEnable and OnDisable
 * subscribe to AdsController's offersComplete and videoViewed events, so ad rewards reach this
 * object only while it is enabled. When the clicks left reach zero, isComplete blocks further
 * presses, and the win alert resets the account and reloads the main scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class EggController : MonoBehaviour {

    /// <summary>
    /// Base clicks per press. down multiplies it by the current multiplier, so with a multiplier of
    /// 3 each press removes 3.
    /// </summary>
    private int deductClickCount = 1;
    /// <summary>
    /// Amount handed to PlayVideoAd for the ribbon video. It returns through videoViewed as the
    /// amount in videoComplete.
    /// </summary>
    public static readonly int PERIODICAL_VIDEO_REWARD = 500;
    private readonly int GIFT_AMOUNT = 500;
    /// <summary>
    /// Offerwall rewards below this value get the doubling offer. Rewards at or above it are
    /// granted directly.
    /// </summary>
    private readonly int MAX_DOUBLE_CLICKS = 50000;

    private Animator animator;

    public CounterController _counterController;
    public MultiplierController _multiplierController;


    private Vector3 touchPosWorld;

    public NuberSpawner numberSpawner;

    /// <summary>
    /// Parallel to _crashCounts. Piece i falls once the clicks left drop below _crashCounts[i], so
    /// with a threshold of 1000 it falls at 999.
    /// </summary>
    public Image[] _eggPieses;
    public int[] _crashCounts;
    /// <summary>
    /// Pairs each down with one up, so holding a touch deducts only once.
    /// </summary>
    private bool _isPressed;
    private bool isComplete = false;
    void OnEnable()
    {
        AdsController.offersComplete += offersComplete;
        AdsController.videoViewed += videoComplete;
    }

    void OnDisable()
    {
        AdsController.offersComplete -= offersComplete;
        AdsController.videoViewed -= videoComplete;
    }

    void Start () 
	{
        // Limits input to one tracked touch, so a second finger does not fire extra presses.
        Input.multiTouchEnabled = false;
        animator = GetComponent<Animator>();

        // Pieces whose threshold is already passed when the scene loads are hidden instead of
        // launched. Because updateEggUI skips disabled pieces, they never animate.
        for (int i = 0; i < _crashCounts.Length; ++i)
            if(_crashCounts[i] > Account.Instance.getClickLeft() && _eggPieses[i].enabled)
                _eggPieses[i].enabled = false;
        updateEggUI();
    }

    void Update()
    {
    }

    public void up()
    {
        // touch_up fires only if a matching down was recorded.
        if(_isPressed)
        {
            _isPressed = false;
            animator.SetTrigger("touch_up");
        }
    }

    public void down()
    {
        // Once the egg is complete, presses do nothing.
        if(!_isPressed && !isComplete)
        {
            _isPressed = true;
            animator.SetTrigger("touch_down");

            int count = deductClickCount * _multiplierController.Multiplier;

            _counterController.setCount(Account.Instance.deductClick(count), true);
            updateEggUI();

            numberSpawner.spawn(count);

            // The normal sound plays at multiplier 1, and the boost sound plays otherwise.
            if (_multiplierController.Multiplier == 1)
            {
                AudioManager.Instance.playClickNormal();
            }
            else
            {
                AudioManager.Instance.playClickBoost();
            }
        }
    }

    /// <summary>
    /// Launches each piece whose threshold has been passed, then checks for completion. The guard
    /// on isComplete makes the win alert fire only once.
    /// </summary>
    private void updateEggUI()
    {
        if (!isComplete)
        {
            for (int i = 0; i < _crashCounts.Length; ++i)
            {
                if (_crashCounts[i] > Account.Instance.getClickLeft() && _eggPieses[i] != null && _eggPieses[i].enabled )
                {
                    Rigidbody2D eggRB = _eggPieses[i].GetComponent<Rigidbody2D>();
                    // gravityScale 0 marks a piece not yet launched. Setting it to 300 keeps later
                    // calls from launching it again.
                    if( eggRB.gravityScale == 0 )
                    {
                        eggRB.gravityScale = 300;
                        eggRB.AddForce(new Vector2(Random.Range(-200000, 200000), 450000));
                        eggRB.angularVelocity = -150.0f;
                        AudioManager.Instance.playCrashPiece();
                    }
                }
            }
            // Only an exact zero counts as done, so this relies on the value getClickLeft returns.
            if (Account.Instance.getClickLeft() == 0)
            {
                isComplete = true;
                // The multiplier is cancelled before the win alert so a running boost stops at the
                // end.
                _multiplierController.cancel();
                AlertsController.Instance.showWinAlert(() =>
                {
                    Account.Instance.reset();
                    SceneManager.LoadScene("main");
                });
                AudioManager.Instance.playCrashFinal();
            }               
        }
    }

    public void test()
    {
        // 49000 is below MAX_DOUBLE_CLICKS, so this takes the doubling-offer path.
        offersComplete(AdsController.AdType.MyOffers, 49000);
    }

    public void rateUsComplete()
    {
        // Fixed rate-us reward, granted without an alert choice.
        int count = 10000;


        UM_NotificationController.Instance.ShowNotificationPoup(string.Empty, "You've got " + count + " clicks!");

        int left = Account.Instance.deductClick(count);
        _counterController.setCount(left);
        updateEggUI();
    }

    /// <summary>
    /// The reward is not granted here. It arrives later through videoViewed as a Ribbon call to
    /// videoComplete.
    /// </summary>
    public void openPeriodicalVideo()
    {
        Analytics.Instance.addRibbonEvent(Analytics.AnalyticsValue.Click);
        AdsController.Instance.PlayVideoAd(AdsController.CallPoint.Ribbon, PERIODICAL_VIDEO_REWARD); 
    }

    /// <summary>
    /// Example: 49000 clicks triggers the reward alert. Its first callback takes the clicks as they
    /// are. Its second plays a Doubling video carrying 49000, which comes back to videoComplete.
    /// </summary>
    public void offersComplete( AdsController.AdType type, int clicks)
    {
        if (clicks < MAX_DOUBLE_CLICKS)
        {
            AlertsController.Instance.showRewardAlert(type, clicks, () =>
            {
                Analytics.Instance.doublingUsed(Analytics.AnalyticsValue.False);
                Analytics.Instance.addVideoEvent(AdsController.CallPoint.Doubling, AdsController.AdProviders.None);

                UM_NotificationController.Instance.ShowNotificationPoup(string.Empty, "You've got " + clicks + " clicks!");
                _counterController.setCount(Account.Instance.deductClick(clicks));
                updateEggUI();
            }, () =>
            {
                Analytics.Instance.doublingUsed(Analytics.AnalyticsValue.True);
                AdsController.Instance.PlayVideoAd(AdsController.CallPoint.Doubling, clicks);
            });
        } else
        {
            UM_NotificationController.Instance.ShowNotificationPoup(string.Empty, "You've got " + clicks + " clicks!");
            _counterController.setCount(Account.Instance.deductClick(clicks));
            updateEggUI();
        }

    }

    /// <summary>
    /// The complete flag decides the Doubling and Ribbon outcomes. Boost ignores both amount and
    /// complete.
    /// </summary>
    public void videoComplete(AdsController.CallPoint type,int amount, bool complete)
    {
        switch (type)
        {
            case AdsController.CallPoint.Doubling:
                // A finished video doubles the amount, so 2000 becomes 4000. An unfinished one
                // still grants the base 2000.
                if (complete)
                    amount += amount;
                UM_NotificationController.Instance.ShowNotificationPoup(string.Empty, "You've got " + amount + " clicks!");
                _counterController.setCount(Account.Instance.deductClick(amount));
                updateEggUI();
                break;
            case AdsController.CallPoint.Gift:
                UM_NotificationController.Instance.ShowNotificationPoup(string.Empty, "You've got " + amount + " clicks!");
                _counterController.setCount(Account.Instance.deductClick(amount));
                updateEggUI();
                break;
            case AdsController.CallPoint.Boost:
                _multiplierController.startMultiplier();
                AudioManager.Instance.playStartBoost();
                break;
            case AdsController.CallPoint.Ribbon:
                // The ribbon reward, and its interstitial 3 seconds later, happen only when the
                // video was completed.
                if (complete)
                {
                    UM_NotificationController.Instance.ShowNotificationPoup(string.Empty, "You've got " + amount + " clicks!");
                    _counterController.setCount(Account.Instance.deductClick(amount));
                    updateEggUI();
                    StartCoroutine(showInterstitial(AdsController.CallPoint.Ribbon, 3f));
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The reward waits until the prize alert's callback runs. It then grants GIFT_AMOUNT (500) and
    /// schedules an interstitial 3 seconds later.
    /// </summary>
    public void givePrize()
    {
        AlertsController.Instance.showPrizeAlert(() => 
        {
            UM_NotificationController.Instance.ShowNotificationPoup(string.Empty, "You've got " + GIFT_AMOUNT + " clicks!");
            _counterController.setCount(Account.Instance.deductClick(GIFT_AMOUNT));
            updateEggUI();
            StartCoroutine(showInterstitial(AdsController.CallPoint.Gift, 3f));
            Analytics.Instance.addGiftClick();
        });
    }

    /// <summary>
    /// Runs as a coroutine on this object, so it stops if the object is deactivated or destroyed
    /// before the delay ends.
    /// </summary>
    IEnumerator showInterstitial(AdsController.CallPoint point, float delay)
    {
        yield return new WaitForSeconds(delay);
        AdsController.Instance.showInterstitial(point);
    }

}
