/*
 * Stores and reads string player settings through Unity's PlayerPrefs.
 */
using UnityEngine;

public static class PlayerSetting
{
    public static void SavePlayerSettings(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }

    public static string GetPlayerSettings_str(string key)
    {
        return PlayerPrefs.GetString(key);
    }
}
