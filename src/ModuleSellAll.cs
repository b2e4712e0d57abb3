/*
 * Collects up to 10 items for a bulk sale and shows their count, one ItemText row per item, and a
 * running sale price. AddItem and RemoveItem keep the items list and the rows under list in step
 * and recompute the price. The price is tweened from the last shown value to the new total.
 * SellList removes the rows one at a time, holding the Locker while it runs.
 */
using Galrarel;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

[Version("v4")]
public class ModuleSellAll : ModuleBase {

    public List<Item> items = new List<Item>();
    public TextMeshProUGUI count;
    public ItemText text;
    public RectTransform list;
    public ResizeText price;
    public float priceUpTime = 0.5f;
    public UIButton btnSell;

    private int displayPrice;

    public void Clear() {
        items.Clear();
        // The count text shows the number in large type over the fixed cap, e.g. 3 / 10.
        count.text = string.Format("<size=48>{0}</size> / {1}", items.Count, 10);
        ClearList();
        UpdateSellInfo();
        UpdateGold(0);
    }

    protected override void UpdateModule() {
        btnSell.SetInteractable(false);
    }

    public void AddItem(Item item) {
        // Additions to a full list or of an item already present are ignored, so the list never
        // exceeds 10 and holds each item once.
        if (items.Count >= 10) {
            return;
        }

        if (items.Contains(item)) {
            return;
        }

        items.Add(item);
        count.text = string.Format("<size=48>{0}</size> / {1}", items.Count, 10);

        AddList(item);
        UpdateSellInfo();

        // The empty object is optional; when it is set, it is shown only while no items are
        // picked.
        if (empty != null) {
            empty.SetActive(items.Count == 0);
        }
    }

    public void RemoveItem(Item item) {
        if (!items.Contains(item)) {
            return;
        }

        items.Remove(item);
        count.text = string.Format("<size=48>{0}</size> / {1}", items.Count, 10);

        RemoveList(item);
        UpdateSellInfo();

        if (empty != null) {
            empty.SetActive(items.Count == 0);
        }
    }

    /// <summary>
    /// Destroys the first row every delay seconds and updates the count from the rows that remain.
    /// The Locker is held for the whole run, and the items list is not touched here.
    /// </summary>
    public IEnumerator SellList(float delay = 0.1f) {
        Locker.Lock();
        while (list.childCount > 0) {
            Transform t = list.GetChild(0);
            // Unparenting first lowers childCount at once, so GetChild(0) reaches the next row on
            // the following pass.
            t.SetParent(null);
            GameObject.DestroyImmediate(t.gameObject);
            count.text = string.Format("<size=48>{0}</size> / {1}", list.childCount, 10);
            yield return new WaitForSeconds(delay);
        }
        Locker.Release();
    }

    void ClearList() {
        while (list.childCount > 0) {
            Transform t = list.GetChild(0);
            t.SetParent(null);
            GameObject.DestroyImmediate(t.gameObject);
        }

        if (empty != null) {
            empty.SetActive(items.Count == 0);
        }
    }

    void AddList(Item item) {
        ItemText newText = Instantiate<ItemText>(text);
        newText.SetItem(item);
        newText.gameObject.SetActive(true);
        newText.transform.SetParent(list, false);
    }

    void RemoveList(Item item) {
        int count = list.childCount;
        for (int i = 0; i < count; i++) {
            ItemText t = list.GetChild(i).GetComponent<ItemText>();
            // Only the first matching row is removed, which matches the single entry per item kept
            // in items.
            if (t != null && t.Equals(item)) {
                t.transform.SetParent(null);
                GameObject.DestroyImmediate(t.gameObject);
                break;
            }
        }
    }

    void UpdateSellInfo() {
        int destGold = 0;
        int itemCount = items.Count;
        for (int i = 0; i < itemCount; i++) {
            // The total is each item's count times its unit sell price, e.g. 2 × 150 + 1 × 50 =
            // 350.
            destGold += items[i].cnt * items[i].data.sellGold;
        }
        UpdateGold(destGold);

        btnSell.SetInteractable(itemCount > 0);
    }

    void UpdateGold(int destGold) {
        // Cancelling first stops any earlier tween, so the new one starts from the last displayed
        // value, e.g. 300 rising to 350 over priceUpTime.
        LeanTween.cancel(gameObject);

        LeanTween.value(
                gameObject,
                displayPrice,
                destGold,
                priceUpTime
            )
            .setOnUpdate((float value) => {
                displayPrice = (int)value;
                price.text = string.Format("{0:#,0}", displayPrice);
            });
    }

    void OnDisable() {
        LeanTween.cancel(gameObject);
    }
}
