// Stand-in for the PlayerPrefsX helper: int arrays and bools kept in one PlayerPrefs entry each.
public static class PlayerPrefsX
{
    public static void SetIntArray(string key, int[] values)
    {
        UnityEngine.PlayerPrefs.SetString(key, string.Join(",", values));
    }

    // A missing or empty entry gives an empty array.
    public static int[] GetIntArray(string key)
    {
        string value = UnityEngine.PlayerPrefs.GetString(key);
        return value.Length == 0 ? new int[0] : System.Array.ConvertAll(value.Split(','), int.Parse);
    }

    public static void SetBool(string key, bool value)
    {
        UnityEngine.PlayerPrefs.SetInt(key, value ? 1 : 0);
    }

    public static bool GetBool(string key)
    {
        return UnityEngine.PlayerPrefs.GetInt(key) == 1;
    }
}
