/*
 * Exposes four saved integers through one shared instance. Each get and set goes straight to
 * PlayerPrefs with nothing cached, and any key not yet set reads 0, except Level.
 */
using UnityEngine;

public class Preferences
{
    public static readonly Preferences Instance = new Preferences();

    //----------------------  Kept in PlayerPrefs  ----------------//
    // The furthest unlocked level.
    public int Level
    {
        // With nothing saved, level 1 counts as unlocked.
        get { return PlayerPrefs.GetInt("Level", 1); }
        set { PlayerPrefs.SetInt("Level", value); }
    }

    public int RemoveAds
    {
        get { return PlayerPrefs.GetInt("RemoveAds"); }
        set { PlayerPrefs.SetInt("RemoveAds", value); }
    }

    // Menu visits.
    public int RateUs
    {
        get { return PlayerPrefs.GetInt("RateUs"); }
        set { PlayerPrefs.SetInt("RateUs", value); }
    }

    public int isRate
    {
        get { return PlayerPrefs.GetInt("isRate"); }
        set { PlayerPrefs.SetInt("isRate", value); }
    }
}
