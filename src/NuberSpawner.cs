/*
 * Pools the floating numbers that show how many clicks a press removed. Start creates ten inactive
 * instances under this transform. spawn reuses the first inactive item, or creates a new one when
 * all are active, places it at a random point near the screen's middle and calls run with the
 * amount.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class NuberSpawner : MonoBehaviour {
    public DeductNumberItem prefab;

    void Start()
    {
        CreateListNumberse(10);
    }

    void Update()
    {
    }

    public void spawn(int amount)
    {
        DeductNumberItem item = GetNumber();
        // x falls in 20%–80% of the width and y in 33%–66% of the height. With a width of 1080, x
        // ranges from 216 to 863, since the integer Random.Range excludes its upper bound.
        Vector2 coordinates = new Vector2(Random.Range((int)(Screen.width * 0.2f), (int)(Screen.width * 0.8f)), Random.Range((int)(Screen.height * 0.33f), (int)(Screen.height * 0.66f)));
        item.transform.position = coordinates;
        item.run(amount);
    }

    private List<DeductNumberItem> _items = new List<DeductNumberItem>();

    private void CreateListNumberse(int i)
    {
        for (int index = 0; index < i; index++)
        {
            _CreateNuber();

        }
    }

    private DeductNumberItem _CreateNuber()
    {
        DeductNumberItem item = GameObject.Instantiate(prefab);
        item.transform.SetParent(transform, false);
        item.gameObject.SetActive(false);
        _items.Add(item);
        return item;
    }

    private DeductNumberItem GetNumber()
    {
        // Items count as free only while inactive in the hierarchy. The pool grows when none are
        // free, and nothing here ever removes items.
        DeductNumberItem item = _items.Find(o => !o.gameObject.activeInHierarchy);
        if (item == null)
        {
            item = _CreateNuber();
        }
        return item;
    }
}
