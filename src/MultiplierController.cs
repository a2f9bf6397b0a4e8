using UnityEngine;

/// <summary>
/// Multiplier is 1 until startMultiplier raises it for a set time; cancel returns it to 1 at once.
/// </summary>
public class MultiplierController : MonoBehaviour {

    public int multiplier = 3;
    public float duration = 30f;

    private float _endTime;

    public int Multiplier {
        get { return Time.time < _endTime ? multiplier : 1; }
    }

    public void startMultiplier() {
        _endTime = Time.time + duration;
    }

    public void cancel() {
        _endTime = 0f;
    }
}
