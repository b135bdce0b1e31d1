using UnityEngine;

/// <summary>
/// Bools kept in PlayerPrefs as ints, 1 for true and 0 for false.
/// </summary>
public static class PlayerPrefsXY
{
    public static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }

    /// <summary>
    /// A key never set answers defaultValue.
    /// </summary>
    public static bool GetBool(string key, bool defaultValue)
    {
        return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
    }
}
