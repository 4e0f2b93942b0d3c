/*
 * Keeps player progress in PlayerPrefs (passenger total, money and unlock flags per train and
 * level index) and saves to disk on every write.
 */
using UnityEngine;

public static class Stats
{
    public static int TotalPassangers
    {
        get { return PlayerPrefs.GetInt("TotalPassangers", 0); }
        set
        {
            PlayerPrefs.SetInt("TotalPassangers", value);
            PlayerPrefs.Save();
        }
    }

    public static int Money
    {
        get { return PlayerPrefs.GetInt("Money", 0); }
        set
        {
            PlayerPrefs.SetInt("Money", value);
            PlayerPrefs.Save();
        }
    }

    public static bool IsTrainAvailable(int i)
    {
        // Index 0 is always unlocked; any other index counts as unlocked only when its key holds a
        // non-zero value.
        if (i == 0) return true;
        return PlayerPrefs.GetInt("TrainAvailable_" + i, 0) == 0 ? false : true;
    }

    /// <summary>
    /// Unlock flags are only ever set to 1 here; nothing in this class clears them.
    /// </summary>
    public static void MakeTrainAvailable(int i)
    {
        PlayerPrefs.SetInt("TrainAvailable_" + i, 1);
        PlayerPrefs.Save();
    }

    public static bool IsLevelAvailable(int i)
    {
        if (i == 0) return true;
        return PlayerPrefs.GetInt("LevelAvailable_" + i, 0) == 0 ? false : true;
    }

    public static void MakeLevelAvailable(int i)
    {
        PlayerPrefs.SetInt("LevelAvailable_" + i, 1);
        PlayerPrefs.Save();
    }
}
