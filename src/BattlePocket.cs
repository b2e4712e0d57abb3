using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The battle items the user brings along (the slots of the user's ItemPocket), with what the
/// battle has spent of each. The spent counts are kept in the prefs while the game is away, so
/// that they can still be reported.
/// </summary>
public class BattlePocket
{
    const string prefsKey = "battle_pocket_used_{0}";
    readonly BattlePocketItem[] items = new BattlePocketItem[ItemPocket.SLOT_COUNT];
    readonly int[] used = new int[ItemPocket.SLOT_COUNT];

    public BattlePocket()
    {
        for (int i = 0; i < items.Length; i++)
        {
            items[i] = new BattlePocketItem(i);
        }
    }

    public void Init(ItemPocket pocket)
    {
        for (int i = 0; i < items.Length; i++)
        {
            items[i] = new BattlePocketItem(i, pocket.GetSlot(i));
            used[i] = 0;
        }
    }

    public BattlePocketItem this[int no]
    {
        get { return items[no]; }
    }

    public void UseItem(int no)
    {
        if (!items[no].canUse)
        {
            return;
        }
        items[no].count = (int)items[no].count - 1;
        used[no]++;
    }

    public List<ItemUseData> GetUsedItems()
    {
        var list = new List<ItemUseData>();
        for (int i = 0; i < items.Length; i++)
        {
            if (used[i] > 0 && items[i].slot != null)
            {
                list.Add(new ItemUseData(items[i].slot.inum, used[i]));
            }
        }
        return list;
    }

    public void SavePrefs()
    {
        for (int i = 0; i < items.Length; i++)
        {
            string inum = items[i].slot == null ? "0" : items[i].slot.inum;
            PlayerPrefs.SetString(string.Format(prefsKey, i), string.Format("{0}|{1}", inum, used[i]));
        }
        PlayerPrefs.Save();
    }

    public static void CleanPrefs()
    {
        for (int i = 0; i < ItemPocket.SLOT_COUNT; i++)
        {
            PlayerPrefs.DeleteKey(string.Format(prefsKey, i));
        }
        PlayerPrefs.Save();
    }
}
