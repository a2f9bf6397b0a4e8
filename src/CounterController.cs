using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the clicks left on its Text; at start it shows the saved count.
/// </summary>
public class CounterController : MonoBehaviour {

    public Text counterText;

    void Start() {
        setCount(Account.Instance.getClickLeft());
    }

    /// <summary>
    /// isTap marks a count set by a tap; taps and rewards show the same way.
    /// </summary>
    public void setCount(int count, bool isTap = false) {
        counterText.text = count.ToString("N0", CultureInfo.InvariantCulture);
    }
}
