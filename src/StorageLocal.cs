using System;
using UnityEngine;

/// <summary>
/// What the device stores for the player outside the saved progress: gems, the items and the two
/// equipped item slots, reward counters and the start time of the current race.
/// </summary>
public class StorageLocal : PersistentSingleton<StorageLocal>
{
    public int getDiamonValue()
    {
        return PlayerPrefs.GetInt("Diamon", 0);
    }

    public void setDiamonValue(int value)
    {
        PlayerPrefs.SetInt("Diamon", value);
    }

    /// <summary>
    /// The item key equipped in slot 0 or 1, CONSTANTS.NONE when the slot is empty.
    /// </summary>
    public string getNEWItemsSuport(int slot)
    {
        return PlayerPrefs.GetString("NEWItemsSuport" + slot, CONSTANTS.NONE);
    }

    public int getNEWItemsCount(string key)
    {
        return PlayerPrefs.GetInt("NEWItems" + key, 0);
    }

    /// <summary>
    /// Adds to the item's stock. An item not yet equipped goes into the first empty slot.
    /// </summary>
    public void AddNEWItems(string key, int count)
    {
        PlayerPrefs.SetInt("NEWItems" + key, getNEWItemsCount(key) + count);
        if (getNEWItemsSuport(0) == key || getNEWItemsSuport(1) == key)
            return;
        for (int slot = 0; slot < 2; slot++)
        {
            if (getNEWItemsSuport(slot) == CONSTANTS.NONE)
            {
                PlayerPrefs.SetString("NEWItemsSuport" + slot, key);
                return;
            }
        }
    }

    public int UseGetRewaredsOnDay
    {
        get { return PlayerPrefs.GetInt("UseGetRewaredsOnDay", 0); }
        set { PlayerPrefs.SetInt("UseGetRewaredsOnDay", value); }
    }

    public int numberNoteX2
    {
        get { return PlayerPrefs.GetInt("numberNoteX2", 0); }
        set { PlayerPrefs.SetInt("numberNoteX2", value); }
    }

    /// <summary>
    /// The start time of the current race, "" until one is stored.
    /// </summary>
    public string GetPlayerGameTime()
    {
        return PlayerPrefs.GetString("PlayerGameTime", "");
    }

    public void SetPlayerGameTime(DateTime time)
    {
        PlayerPrefs.SetString("PlayerGameTime", time.ToString("o"));
    }
}
