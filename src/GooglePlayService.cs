using UnityEngine;
using GooglePlayGames;

public static class GooglePlayService
{
    // Unlocks the achievement at once.
    public static void UnlockAchievement(string id)
    {
        Social.ReportProgress(id, 100f, (bool success) => { });
    }

    // Adds steps to an incremental achievement.
    public static void IncrementAchievement(int steps, string id)
    {
        PlayGamesPlatform.Instance.IncrementAchievement(id, steps, (bool success) => { });
    }
}
