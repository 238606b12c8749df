/*
 * Thin wrappers over PlayerPrefs. Save stores the int and then flushes the prefs at once.
 */
using UnityEngine;

/// <summary>
/// 本地存档
/// </summary>
public static class LPlayerUtils
{
    public static int GetInt(string key, int defaultvalue)
    {
        return PlayerPrefs.GetInt(key, defaultvalue);
    }

    public static void Save(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }
}
