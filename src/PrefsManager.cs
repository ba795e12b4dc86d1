using UnityEngine;

/// <summary>
/// Per-stage play counts in PlayerPrefs.
/// </summary>
public static class PrefsManager
{
    private const string PlayCountKey = "PlayCount";

    public static int LoadPlayCountNum(int stageNumber)
    {
        return PlayerPrefs.GetInt(PlayCountKey + stageNumber, 0);
    }

    /// <summary>
    /// Adds one play.
    /// </summary>
    public static void SavePlayCountNum(int stageNumber)
    {
        PlayerPrefs.SetInt(PlayCountKey + stageNumber, LoadPlayCountNum(stageNumber) + 1);
        PlayerPrefs.Save();
    }
}
