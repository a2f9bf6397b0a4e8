/*
 * Sends gameplay and ad events to AppMetrica, and keeps the first-launch time so egg breaks can be
 * tagged with a day number. One instance lives across scene loads and is reached through Instance;
 * any later copy removes its own component in Awake. Start saves the launch time once, and
 * eggBreak reads it back, so eggBreak reports only after that time has been saved. Each report
 * builds a new dictionary of name/value pairs, most of them enum member names, and passes it with
 * a fixed event name.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Analytics : MonoBehaviour
{
    /// <summary>
    /// Reports use member names, not numeric values, because every use goes through Enum.GetName.
    /// </summary>
    public enum AnalyticsValue { Click, Impression, Day, Number, Type, Open, Complete, True, False, None }

    private static Analytics _instance;
    /// <summary>
    /// Key under which the first-launch time is stored, as the text of DateTime.ToBinary.
    /// </summary>
    private readonly string TAG_INSTALL_TIME = "install_time";

    public static Analytics Instance { get { return _instance; } }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(_instance);
        }
        else
            Destroy(this);
    }

    void Start()
    {
        // A null default means "never saved", which is the only case that writes the value.
        string installTime = EncryptedPlayerPrefs.GetString(TAG_INSTALL_TIME, null);
        // Because this writes only when the key is absent, the saved time stays the first launch
        // and not the latest one.
        if (installTime == null)
            EncryptedPlayerPrefs.SetString(TAG_INSTALL_TIME, DateTime.Now.ToBinary().ToString());
    }

    void Update()
    {
    }

    public void addGiftClick()
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("Click", "Count");

        AppMetrica.Instance.ReportEvent("Gift", parameters);
    }

    public void addRibbonEvent(AnalyticsValue type)
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        // The member name becomes the key. For example, Impression sends {"Impression": "Count"}.
        parameters.Add(Enum.GetName(typeof(AnalyticsValue), type), "Count");

        AppMetrica.Instance.ReportEvent("Ribbon", parameters);
    }

    public void addBoostClick()
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("Click", "Count");

        AppMetrica.Instance.ReportEvent("Boost", parameters);
    }

    public void eggBreak(int amount, string cardType)
    {
        string installTime = EncryptedPlayerPrefs.GetString(TAG_INSTALL_TIME, null);
        if (installTime != null)
        {
            // Convert.ToInt64 throws if the stored text is not an integer.
            DateTime install = DateTime.FromBinary(Convert.ToInt64(installTime));
            TimeSpan span = DateTime.Now.Subtract(install);

            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("Number", "Number_" + amount.ToString());
            // Adding one makes the install day itself Day_1. For example, 30 hours after install
            // span.Days is 1, so the value is "Day_2".
            parameters.Add("Day", "Day_" + (span.Days + 1).ToString());
            // cardType is joined into the text as given, so null gives just "Reward_".
            parameters.Add("Type", "Reward_" + cardType);

            AppMetrica.Instance.ReportEvent("BreakEgg", parameters);
        }
        else
            Debug.LogError("Invalid install time data (Analytics)");
    }

    public void addVideoEvent(AdsController.CallPoint source, AdsController.AdProviders provider)
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        // The call point name is the key and the provider name is the value, so each report holds
        // exactly one pair.
        parameters.Add(Enum.GetName(typeof(AdsController.CallPoint), source), Enum.GetName(typeof(AdsController.AdProviders), provider));

        AppMetrica.Instance.ReportEvent("Video", parameters);
    }

    public void addInterstitialEvent(AdsController.CallPoint source, AnalyticsValue value)
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        // Same shape as the video report, but the value is an AnalyticsValue name such as Open or
        // Complete.
        parameters.Add(Enum.GetName(typeof(AdsController.CallPoint), source), Enum.GetName(typeof(AnalyticsValue), value));

        AppMetrica.Instance.ReportEvent("Interstitial", parameters);
    }

    public void doublingUsed(AnalyticsValue value)
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        // The key is always "Active"; only the value changes.
        parameters.Add("Active", Enum.GetName(typeof(AnalyticsValue), value));

        AppMetrica.Instance.ReportEvent("Doubling", parameters);
    }

    public void offerwallEvent(AdsController.CallPoint point, AnalyticsValue value)
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add(Enum.GetName(typeof(AdsController.CallPoint), point), Enum.GetName(typeof(AnalyticsValue), value));

        AppMetrica.Instance.ReportEvent("OfferWall", parameters);
    }
}
