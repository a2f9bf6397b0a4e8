/*
 * Keeps a single persistent click balance saved through EncryptedPlayerPrefs with magicNumber
 * added as an offset, so the raw field holds the balance plus magicNumber. Awake loads it,
 * deductClick lowers, saves and broadcasts it through OnBalanceChange, and reset restores the full
 * amount.
 */
using UnityEngine;
public class Account : MonoBehaviour {

    public delegate void BalanceChangeAction(int balance);
    public static event BalanceChangeAction OnBalanceChange;
    public static readonly int magicNumber = 952;
    public static readonly int maxValue = 1000000;
    private int _clickLeft;
    public int ClickLeft { get => _clickLeft; }
    private static Account _instance;
    public static Account Instance { get => _instance; set => _instance = value; }

    private readonly string _tagClickLeft = "clicks";

    private void Awake() {
        if (_instance == null) {
            _instance = this;
            DontDestroyOnLoad(_instance);
            // The keys are set before GetInt reads the saved value.
            EncryptedPlayerPrefs.keys = new string[] { "KEY_PLACEHOLDER_1", "KEY_PLACEHOLDER_2", "KEY_PLACEHOLDER_3", "KEY_PLACEHOLDER_4", "KEY_PLACEHOLDER_5" };
            // With nothing saved, the default of 1000952 reads back as 1000000 clicks.
            _clickLeft = EncryptedPlayerPrefs.GetInt(_tagClickLeft, maxValue + magicNumber);
            if (_clickLeft > maxValue + magicNumber) {
                _clickLeft = _clickLeft - maxValue;
            }
        }
        else {
            // Later copies remove only this component, leaving the first instance in place.
            Destroy(this);
        }
    }
    // Start is called before the first frame update
    void Start() {
        
    }

    // Update is called once per frame
    void Update() {
        
    }

    public void reset() {
        EncryptedPlayerPrefs.SetInt(_tagClickLeft, maxValue + magicNumber);
        this._clickLeft = maxValue + magicNumber;
    }
    public int getClickLeft() {
        return _clickLeft - magicNumber;
    }
    public int deductClick(int clicks) {
        _clickLeft -= clicks;
        // Clamping at the offset keeps the reported balance at zero or above; for example, raw
        // 1000 minus 100 gives 900, which is clamped to 952 and reported as 0.
        if (_clickLeft < magicNumber) {
            _clickLeft = magicNumber;
        }
        EncryptedPlayerPrefs.SetInt(_tagClickLeft, _clickLeft);
        if (OnBalanceChange != null) {
            OnBalanceChange((_clickLeft - magicNumber));
        }
        return _clickLeft - magicNumber;
    }


}
