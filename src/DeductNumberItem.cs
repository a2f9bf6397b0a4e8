using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A pooled number popup: run shows the amount and hides it again after a short time, so
/// NuberSpawner can reuse it.
/// </summary>
public class DeductNumberItem : MonoBehaviour {

    public Text numberText;
    public float showTime = 1f;

    public void run(int amount) {
        numberText.text = "-" + amount;
        gameObject.SetActive(true);
        StartCoroutine(hide());
    }

    IEnumerator hide() {
        yield return new WaitForSeconds(showTime);
        gameObject.SetActive(false);
    }
}
