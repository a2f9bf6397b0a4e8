/*
 * Drives several ad and offerwall SDKs from one persistent Unity component: AdMob interstitials
 * through UM_AdManager, rewarded video from AdColony, Vungle and AppLovin, and offerwalls from
 * Fyber, Tapjoy and MyOffers. Start initializes each SDK, and OnEnable and OnDisable attach and
 * detach most of their callbacks. Those callbacks keep the cached ad objects and availability
 * flags current, and they request replacements after an ad is used. PlayVideoAd stores the call
 * point and reward in shared fields, and the chosen provider's finish callback hands them to the
 * static videoViewed event. Offerwall rewards go out through offersComplete, and _lastVideoTime is
 * updated when a video or interstitial is shown or closed.
 */
using System;
using System.Collections.Generic;
using SA.Common.Pattern;
using AdColony;
using UnityEngine;

public class AdsController : MonoBehaviour
{
    public enum CallPoint
    {
        Doubling,
        Gift,
        Ribbon,
        Boost,
        Super,
        Mega,
        Cool
    }

    public enum AdType
    {
        Fyber,
        Tapjoy,
        MyOffers,
        VideoMultiplier,
        VideoDoubleReward,
        VideoGift,
        VideoPeriodical
    }

    public enum AdProviders
    {
        AdColony,
        Vungle,
        AppLovin,
        None
    }


    /// <summary>
    /// Carries the call point, the reward passed to PlayVideoAd, and whether the view counted as
    /// complete or successful; each raise site first checks that there is a subscriber.
    /// </summary>
    public static event Action<CallPoint, int, bool> videoViewed;
    /// <summary>
    /// Carries the offerwall provider and the amount earned; it is raised only when a listener
    /// exists and the amount is above zero.
    /// </summary>
    public static event Action<AdType, int> offersComplete;

    /// <summary>
    /// Written by whichever run method starts a video and read later by the provider's finish
    /// callback; there is only one pair, so a new video overwrites the pending values.
    /// </summary>
    private CallPoint _videoType;
    private CallPoint _interstitialPoint;
    private int _videoReward;

    private readonly string ADCOLONY_APP_ID = "YOUR_ADCOLONY_APP_ID";
    private readonly string ADCOLONY_ZONE_ID = "YOUR_ADCOLONY_ZONE_ID";

    private readonly string FYBER_APP_ID = "YOUR_FYBER_APP_ID";
    private readonly string FYBER_SECURITY_TOKEN = "YOUR_FYBER_SECURITY_TOKEN";

    private readonly string VUNGLE_APP_ID_ANDROID = "YOUR_VUNGLE_APP_ID";

    private readonly string MYOFFERS_API_KEY = "YOUR_MYOFFERS_API_KEY";

    private readonly string TAPJOY_PLACEMENT = "offerwall";
    private TapjoyUnity.TJPlacement tapjoyPlacement;
    /// <summary>
    /// Keeps the amount sent to Tapjoy's SpendCurrency until the spend response arrives, since that
    /// response is what reports the reward.
    /// </summary>
    private int tapjoySpentBalance;

    /// <summary>
    /// Set to true by the load callback and to false on load failure or close, so it reflects
    /// whether an AdMob interstitial is ready now.
    /// </summary>
    private bool interstitialAvalable;
    private readonly float _interstitialDelay = 2f;
    /// <summary>
    /// MinValue means no video or interstitial has been recorded since this instance was created.
    /// </summary>
    private DateTime _lastVideoTime = DateTime.MinValue;

    public DateTime LastVideoTime {
        get {return _lastVideoTime;}
    }

    private int _applovinVideoCounter;
    /// <summary>
    /// Caps AppLovin videos per instance; _applovinVideoCounter starts at zero and is raised only
    /// in runApplovinVideo.
    /// </summary>
    private readonly int _maxApplovinVideoPerSession = 4;

    /// <summary>
    /// Filled by AdColony's request callback and cleared on close or expiry, so null means no
    /// AdColony video is cached.
    /// </summary>
    private AdColony.InterstitialAd _adColonyAd;
    /// <summary>
    /// Holds a ready Fyber offerwall from OnFyberAdAvailable; it is cleared when the wall starts or
    /// is reported unavailable.
    /// </summary>
    private FyberPlugin.Ad _fyberOfferwall;

    private bool isVungleAvailable;

    #region Singleton

    private static AdsController _instance = null;

    public static AdsController Instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// The first instance becomes the singleton and survives scene loads; a later instance removes
    /// only this component and leaves its GameObject in place.
    /// </summary>
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad (_instance);
        }
        else
        {
            Destroy (this);
        }
    }

    /// <summary>
    /// AdMob is checked first because enableBannerAd can also initialize it. The other SDKs start
    /// unconditionally, and AdColony and Fyber request their first ads during their init.
    /// </summary>
    void Start () {

        if (!UM_AdManager.IsInited) {
            initAdMob ();
        }
        
        initAdColony ();
        initFyber ();
        initVungle ();
        initMyOffers ();
        initTapjoy ();
        initApplovin ();

     }
    #endregion

    // Update is called once per frame
    void Update () {
	}

    /// <summary>
    /// Subscriptions made here are removed in OnDisable, so a disabled instance stops reacting to
    /// Fyber, Tapjoy and AdMob callbacks. AppLovin instead reports to this GameObject by name, and
    /// onAppLovinEventReceived parses its strings.
    /// </summary>
    void OnEnable()
    {
        FyberPlugin.FyberCallback.NativeError += OnNativeExceptionReceivedFromFyberSDK;
        FyberPlugin.FyberCallback.AdAvailable += OnFyberAdAvailable;
        FyberPlugin.FyberCallback.AdNotAvailable += OnFyberAdNotAvailable;
        FyberPlugin.FyberCallback.RequestFail += OnFyberRequestFail;
        FyberPlugin.FyberCallback.VirtualCurrencySuccess += OnFyberCurrencyResponse;
        FyberPlugin.FyberCallback.VirtualCurrencyError += OnFyberCurrencyErrorResponse;
        FyberPlugin.FyberCallback.AdStarted += OnFyberAdStarted;
        FyberPlugin.FyberCallback.AdFinished += OnFyberAdFinished;

        //tapjoy
        TapjoyUnity.Tapjoy.OnConnectSuccess += TapjoyConnectSuccess;
        TapjoyUnity.Tapjoy.OnSpendCurrencyResponse += TapjoySpentCurrancyResponse;
        TapjoyUnity.Tapjoy.OnGetCurrencyBalanceResponse += TapjoyHandleOnRewardRequest;
        TapjoyUnity.TJPlacement.OnContentDismiss += TapjoyHandlePlacementContentDismiss;

        //applovin setup
        AppLovin.SetUnityAdListener( gameObject.name );


        //AdMob Interstitial:
        UM_AdManager.OnInterstitialClosed += UM_AdManager_OnInterstitialClosed;
        UM_AdManager.OnInterstitialLoaded += UM_AdManager_OnInterstitialLoaded;
        UM_AdManager.OnInterstitialLoadFail += UM_AdManager_OnInterstitialLoadFail;
    }

    void OnDisable()
    {
        FyberPlugin.FyberCallback.NativeError -= OnNativeExceptionReceivedFromFyberSDK;
        FyberPlugin.FyberCallback.AdAvailable -= OnFyberAdAvailable;
        FyberPlugin.FyberCallback.AdNotAvailable -= OnFyberAdNotAvailable;
        FyberPlugin.FyberCallback.RequestFail -= OnFyberRequestFail;
        FyberPlugin.FyberCallback.VirtualCurrencySuccess -= OnFyberCurrencyResponse;
        FyberPlugin.FyberCallback.VirtualCurrencyError -= OnFyberCurrencyErrorResponse;
        FyberPlugin.FyberCallback.AdStarted -= OnFyberAdStarted;
        FyberPlugin.FyberCallback.AdFinished -= OnFyberAdFinished;

        //tapjoy
        TapjoyUnity.Tapjoy.OnConnectSuccess -= TapjoyConnectSuccess;
        TapjoyUnity.Tapjoy.OnSpendCurrencyResponse -= TapjoySpentCurrancyResponse;
        TapjoyUnity.Tapjoy.OnGetCurrencyBalanceResponse -= TapjoyHandleOnRewardRequest;
        TapjoyUnity.TJPlacement.OnContentDismiss -= TapjoyHandlePlacementContentDismiss;

        //AdMob Interstitial:
        UM_AdManager.OnInterstitialClosed -= UM_AdManager_OnInterstitialClosed;
        UM_AdManager.OnInterstitialLoaded -= UM_AdManager_OnInterstitialLoaded;
        UM_AdManager.OnInterstitialLoadFail -= UM_AdManager_OnInterstitialLoadFail;
    }

    /// <summary>
    /// On resume it polls Fyber and Tapjoy for rewards earned while the app was in the background.
    /// NotifyUserOnReward(false) stops Fyber showing its own reward notice, because
    /// OnFyberCurrencyResponse reports the reward instead.
    /// </summary>
    void OnApplicationPause(bool pause) {

        if (pause) {
            //VUNGLE BAckground sound control
            Vungle.onPause();

        } else {
            FyberPlugin.VirtualCurrencyRequester.Create()
            .NotifyUserOnReward(false)
            .Request();
            Vungle.onResume();

            // The balance reply goes to TapjoyHandleOnRewardRequest, which spends it.
            TapjoyUnity.Tapjoy.GetCurrencyBalance();
        }
    }

    /// <summary>
    /// Returns true if any one provider has a video. It also has a side effect: when AppLovin is
    /// under its session cap but not ready, it starts a load. Once the counter reaches 4, AppLovin
    /// is neither checked nor loaded.
    /// </summary>
    public bool isVideoAvailable(){

        bool output = false;
        if(_adColonyAd != null && !_adColonyAd.Expired) {
            output = true;
        }

        if(isVungleAvailable) {
            output = true;
        }

        if(_applovinVideoCounter < _maxApplovinVideoPerSession) {
            if(AppLovin.IsIncentInterstitialReady()) {
                output = true;
            }else{
                AppLovin.LoadRewardedInterstitial();
            }
        }

        return output;
    }

	/// <summary>
	/// The &amp;&amp; chain tries AdColony, then Vungle, then AppLovin, and stops at the first that
	/// returns true. If none can play, only an analytics event tagged None is recorded, and no
	/// videoViewed is raised.
	/// </summary>
	public void PlayVideoAd(CallPoint point, int reward) {

        if(!runAdcolony(point, reward) && !runVungle(point, reward) && !runApplovinVideo(point, reward)) {
            Analytics.Instance.addVideoEvent(point,AdProviders.None);
            return;
        } else {
            _lastVideoTime = DateTime.Now;
        }
    }

    /// <summary>
    /// The reward and call point are stored before ShowAd so that OnRewardGranted can read them.
    /// When nothing is cached it requests an ad for a later call and returns false, so PlayVideoAd
    /// moves on to Vungle.
    /// </summary>
    public bool runAdcolony(CallPoint point, int reward) {

        if(_adColonyAd != null) {
            _videoReward = reward;
            _videoType = point;

            Ads.ShowAd(_adColonyAd);
            Analytics.Instance.addVideoEvent(point,AdProviders.AdColony);

            return true;
        } else {
            adColonyRequestAd();
        }
        return false;
    }

    public bool runVungle(CallPoint point, int reward) {

        if (isVungleAvailable) {

            Analytics.Instance.addVideoEvent(point, AdProviders.Vungle);
            _videoReward = reward;
            _videoType = point;
            // Plays a non-incentivized video allowed in any orientation. Completion comes back
            // through onAdFinishedEvent, which is set up in initVungle.
            Vungle.playAdWithOptions (new Dictionary<string, object> {
                { "incentivized", false }, // optional, indicates an incentivized video,
                { "orientation", (int)VungleAdOrientation.All }, // orientation for the
                                                                 // ad
       } );
            return true;
        } else {
            return false;
        }
    }

    public bool runApplovinVideo (CallPoint point, int reward){

        // The counter rises before the ad is shown. With a cap of 4, the fifth call in a session
        // returns false even when AppLovin has an ad ready.
        if(AppLovin.IsIncentInterstitialReady() && _applovinVideoCounter < _maxApplovinVideoPerSession ) {

            Analytics.Instance.addVideoEvent(point,AdProviders.AppLovin);
            _applovinVideoCounter ++;
            _videoReward = reward;
            _videoType = point;
            AppLovin.ShowRewardedInterstitial();
            return true;
        }

        return false;
    }

    /// <summary>
    /// Each cached wall is used once and cleared at once; the next one is requested from
    /// OnFyberAdFinished. If nothing is cached, the call does nothing and shows no message.
    /// </summary>
    public void ShowFyberOfferWall() {

        if (Utils.isOnline()) {
            if (_fyberOfferwall != null) {
                _fyberOfferwall.Start();
                _fyberOfferwall = null;
            }
        } else {
            AlertsController.Instance.showNoInternetAlert();
        }
    }

    public void showMyOfferOfferwall() {

        if(Utils.isOnline()) {
            MyOffersSDK.showOfferWall();
        } else {
            AlertsController.Instance.showNoInternetAlert();
        }
    }

    /// <summary>
    /// Tries three paths: show ready content, request content for an existing placement, or connect
    /// first. The popup appears whenever content was not shown on this call, including right after
    /// a request has been sent.
    /// </summary>
    public void showTapjoyOfferwall() {

        if (Utils.isOnline()) {
            bool offerIsShowned = false;
            if (TapjoyUnity.Tapjoy.IsConnected) {
                if (tapjoyPlacement != null) {
                    if (tapjoyPlacement.IsContentReady ()) {
                        tapjoyPlacement.ShowContent ();
                        offerIsShowned = true;
                    } else {
                        tapjoyPlacement.RequestContent ();
                    }
                } else {
                    tapjoyPlacement = TapjoyUnity.TJPlacement.CreatePlacement (TAPJOY_PLACEMENT);
                    tapjoyPlacement.RequestContent ();
                }
            } else {
                TapjoyUnity.Tapjoy.Connect ();
            }

            if (!offerIsShowned) {
                Singleton<UM_NotificationController>.Instance.ShowNotificationPoup (string.Empty, "No Offers Available!");
            }
        } else {
            AlertsController.Instance.showNoInternetAlert ();
        }
    }

    public void enableBannerAd () {

        if (!UM_AdManager.IsInited) {
            initAdMob ();
        }

       // CreateAdBanner returns an id, and ShowBanner needs that id to show this banner at the
       // bottom center.
       int bannerId = UM_AdManager.CreateAdBanner (TextAnchor.LowerCenter, GADBannerSize.SMART_BANNER);
       UM_AdManager.ShowBanner (bannerId);
    }

    /// <summary>
    /// The interstitial is shown through the wait alert's callback, not right away. _lastVideoTime
    /// is updated even when no interstitial was available.
    /// </summary>
    public bool showInterstitial (CallPoint point) {

        bool output = false;
        if (isInterstitialAvalable ()) {
            _interstitialPoint = point;
            Analytics.Instance.addInterstitialEvent(point, Analytics.AnalyticsValue.Impression);
            AlertsController.Instance.showWaitAlert (showInterstitialBanner);
            output = true;
       }
        _lastVideoTime = DateTime.Now;
        return output;
    }

    public bool isInterstitialAvalable () {
        return interstitialAvalable;
    }

    void showInterstitialBanner () {
       UM_AdManager.ShowInterstitialAd ();
    }

    /// <summary>
    /// Loads the first interstitial; after that, the closed and load-fail handlers queue each
    /// reload.
    /// </summary>
    private void initAdMob () {
        UM_AdManager.Init ();
        UM_AdManager.LoadInterstitialAd ();
    }

    private void initMyOffers () {
        MyOffersSDK.init (MYOFFERS_API_KEY, string.Empty);
        MyOffersSDK.OnRewards += MyOffersSDK_OnRewards;
    }

    private void initApplovin () {
        AppLovin.InitializeSdk ();
        AppLovin.LoadRewardedInterstitial ();
    }

    private void initTapjoy () {
        if (!TapjoyUnity.Tapjoy.IsConnected) {
            TapjoyUnity.Tapjoy.Connect ();
        }
    }
    private void initVungle () {
        // isVungleAvailable changes only through this event, so runVungle depends on Vungle
        // reporting playability.
        Vungle.adPlayableEvent += (isAdAvailable) => {

            isVungleAvailable = isAdAvailable;

            if (isAdAvailable) {
                Debug.Log ("An ad is ready to show!");
            } else {
                Debug.Log ("No ad is available at this moment.");
            }
        };

        // Passes IsCompletedView as the completion flag, so a skipped Vungle video still raises
        // videoViewed, but with false.
        Vungle.onAdFinishedEvent += (AdFinishedEventArgs AdFinishedEventArgs) => {

            if (videoViewed != null) {
                _lastVideoTime = DateTime.Now;
                videoViewed (_videoType, _videoReward, AdFinishedEventArgs.IsCompletedView);
            }
        };

        // Only the Android id comes from a field; the iOS and Windows ids are fixed strings.
        Vungle.init (VUNGLE_APP_ID_ANDROID, "Test_iOS", "Test_Windows");
    }
    private void initFyber () {
        FyberPlugin.Fyber.With (FYBER_APP_ID)
            .WithSecurityToken (FYBER_SECURITY_TOKEN)
            .Start ();

        fyberOfferWallRequest ();
    }

    private void initAdColony () {

        // The configuration result is only logged; ads are requested whether or not it succeeded.
        Ads.OnConfigurationCompleted +=  (List<Zone> zones_) => {
            if (zones_ == null || zones_.Count <= 0) {
                Debug.Log ("Configure Failed");
            } else {
                Debug.Log ("Configure Succeeded.");
            }
        };

        Ads.OnRequestInterstitial += (InterstitialAd ad_) => {
            _adColonyAd = ad_;
        };

        Ads.OnRequestInterstitialFailed += () => {
        };

        Ads.OnOpened += (InterstitialAd ad_) => {

        };

        // Closing drops the used ad and requests the next one, so AdColony stays ready for the
        // next PlayVideoAd.
        Ads.OnClosed += (InterstitialAd ad_) => {
            _adColonyAd = null;
            adColonyRequestAd();
            _lastVideoTime = DateTime.Now;
        };
        Ads.OnExpiring += (InterstitialAd ad_) => {
            _adColonyAd = null;
        };
        Ads.OnIAPOpportunity += (InterstitialAd ad_, string iapProductId_, AdsIAPEngagementType engagement_) => {
        };
        Ads.OnCustomMessageReceived += (string type, string message) => {
        };


        // Reports the stored call point and reward instead of the zone's name and amount; success
        // becomes the completion flag.
        Ads.OnRewardGranted += (string zoneId, bool success, string name, int amount) => {

            if (videoViewed != null) {
                videoViewed (_videoType, _videoReward, success);
            }
        };

        Debug.Log("**** Configure ADC SDK ****");

        AppOptions options = new AppOptions();
        options.AdOrientation = AdOrientationType.AdColonyOrientationAll;
        string[] zoneIDs = { ADCOLONY_ZONE_ID };
        // Configures a single zone, and the following request fills _adColonyAd through
        // OnRequestInterstitial.
        Ads.Configure (ADCOLONY_APP_ID, options, zoneIDs);

        adColonyRequestAd ();
    }

    private void adColonyRequestAd () {
        AdOptions a_options = new AdOptions ();
        Ads.RequestInterstitialAd (ADCOLONY_ZONE_ID, a_options);
    }

    private void fyberOfferWallRequest () {

        FyberPlugin.OfferWallRequester.Create()
            .Request();
    }

    /// <summary>
    /// Clears the cache as soon as the wall opens so a second ShowFyberOfferWall cannot start the
    /// same ad again.
    /// </summary>
    private void OnFyberAdStarted(FyberPlugin.Ad ad)
    {
        switch (ad.AdFormat)
        {
        case FyberPlugin.AdFormat.OFFER_WALL:
            _fyberOfferwall = null;
            break;
        }
    }

    /// <summary>
    /// Requests a new offerwall after each one closes, which refills _fyberOfferwall through
    /// OnFyberAdAvailable.
    /// </summary>
    private void OnFyberAdFinished(FyberPlugin.AdResult result)
    {

        switch (result.AdFormat)
        {
        case FyberPlugin.AdFormat.OFFER_WALL:
            Debug.Log("Ofw closed with result: " + result.Status + "and message: " + result.Message);
            fyberOfferWallRequest();

            break;
        }
    }

    public void OnNativeExceptionReceivedFromFyberSDK(string message)
    {
        Debug.LogError(message);
    }

    //Event Handlers

    private void OnFyberAdAvailable(FyberPlugin.Ad ad)
    {

        switch (ad.AdFormat)
        {
        case FyberPlugin.AdFormat.OFFER_WALL:
            _fyberOfferwall = ad;
            break;
        }
    }

    /// <summary>
    /// Retries the request right away, so requests repeat until Fyber reports an offerwall as
    /// available.
    /// </summary>
    private void OnFyberAdNotAvailable(FyberPlugin.AdFormat adFormat)
    {
        switch (adFormat)
        {
        case FyberPlugin.AdFormat.OFFER_WALL:
            _fyberOfferwall = null;
            fyberOfferWallRequest();
            break;
        }
    }

    private void OnFyberRequestFail(FyberPlugin.RequestError error)
    {
    }

    /// <summary>
    /// Only a positive delta is reported; the delta is cast to int before offersComplete is raised.
    /// </summary>
    public void OnFyberCurrencyResponse(FyberPlugin.VirtualCurrencyResponse response)
    {
        if (offersComplete != null && response.DeltaOfCoins > 0) {
            Analytics.Instance.offerwallEvent(CallPoint.Cool, Analytics.AnalyticsValue.Complete);
            offersComplete(AdType.Fyber, (int)response.DeltaOfCoins);
        }

        UnityEngine.Debug.Log("Delta of coins: " + response.DeltaOfCoins + ". Transaction ID: " + response.LatestTransactionId + ".\n" +
            "Curreny ID: " + response.CurrencyId + ". Currency Name: " + response.CurrencyName);
    }

    public void OnFyberCurrencyErrorResponse(FyberPlugin.VirtualCurrencyErrorResponse vcsError)
    {
        UnityEngine.Debug.Log(string.Format("Delta of coins request failed.\nError Type: {0}\nError Code: {1}\nError Message: {2}",
            vcsError.Type, vcsError.Code, vcsError.Message));
    }


    #region TAPJOY
    public void TapjoyConnectSuccess () {
        tapjoyPlacement = TapjoyUnity.TJPlacement.CreatePlacement (TAPJOY_PLACEMENT);
        tapjoyPlacement.RequestContent ();
    }

    public void TapjoyHandlePlacementContentDismiss (TapjoyUnity.TJPlacement placement) {
        tapjoyPlacement.RequestContent ();
    }

    /// <summary>
    /// Spends the whole balance at once and keeps the amount. For example, a balance of 30 leads to
    /// SpendCurrency(30), and the spend response then reports 30. A zero balance, or no listener,
    /// means nothing is spent.
    /// </summary>
    public void TapjoyHandleOnRewardRequest (string currancy, int balance) {
        
        Debug.Log ("TapjoyHandleOnRewardRequest: " + balance);

        if(offersComplete != null && balance > 0) {
            tapjoySpentBalance = balance;
            TapjoyUnity.Tapjoy.SpendCurrency (balance);
        }
    }

    /// <summary>
    /// Reports the stored amount from the balance step instead of the balance argument of this
    /// callback.
    /// </summary>
    public void TapjoySpentCurrancyResponse (string currancy, int balance) {

        Debug.Log ("TapjoySpentCurrancyResponse: " + tapjoySpentBalance);

        if (offersComplete != null && tapjoySpentBalance > 0 ) {
            Analytics.Instance.offerwallEvent(CallPoint.Super, Analytics.AnalyticsValue.Complete);
            offersComplete (AdType.Tapjoy, tapjoySpentBalance);
        }
    }
    #endregion

    /// <summary>
    /// Raises offersComplete once with the summed rewards, then logs one analytics event per reward
    /// entry; three entries give one event carrying the total and three analytics calls.
    /// </summary>
    void MyOffersSDK_OnRewards (OfferwallRewards rewards) {

        if(offersComplete != null && rewards.rewards.Length > 0) {
            offersComplete(AdType.MyOffers, rewards.getSumRewards());

            for (int i = 0; i < rewards.rewards.Length; i++) {
                Analytics.Instance.offerwallEvent(CallPoint.Mega, Analytics.AnalyticsValue.Complete);
            }

        }
    }



    /// <summary>
    /// Clears the ready flag and retries the load at once.
    /// </summary>
    void UM_AdManager_OnInterstitialLoadFail () {
        interstitialAvalable = false;
        UM_AdManager.LoadInterstitialAd ();
    }

    void UM_AdManager_OnInterstitialLoaded () {
        interstitialAvalable = true;
    }

    /// <summary>
    /// A shown interstitial cannot be reused, so the flag is cleared and the next one is loaded.
    /// </summary>
    void UM_AdManager_OnInterstitialClosed () {
        interstitialAvalable = false;
        UM_AdManager.LoadInterstitialAd ();
    }

    #region applovin Callbacks
    /// <summary>
    /// AppLovin sends string events that are matched by substring in this order. Only reward
    /// approval raises videoViewed, always as complete. Hiding the ad updates _lastVideoTime and
    /// loads the next rewarded ad.
    /// </summary>
    void onAppLovinEventReceived (string ev) {
        if (ev.Contains ("REWARDAPPROVEDINFO")) {
            string[] tokens = ev.Split ('|');
            double amount = double.Parse ( tokens[1] );
            if (videoViewed != null) {
                videoViewed (_videoType, _videoReward, true);
            }

        } else if (ev.Contains ("LOADEDREWARDED")) {

        } else if (ev.Contains ("LOADREWARDEDFAILED")) {

        } else if (ev.Contains ("HIDDENREWARDED")) {
           _lastVideoTime = DateTime.Now;
           AppLovin.LoadRewardedInterstitial();
        }
    }

    #endregion
}
