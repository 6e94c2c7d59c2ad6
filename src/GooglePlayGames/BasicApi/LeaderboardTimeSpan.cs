namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Represents the time span for leaderboard data
    /// </summary>
    public enum LeaderboardTimeSpan
    {
        /// <summary>
        /// Scores of the current day
        /// </summary>
        Daily = 1,
        /// <summary>
        /// Scores of the current week
        /// </summary>
        Weekly = 2,
        /// <summary>
        /// All scores ever recorded
        /// </summary>
        AllTime = 3
    }
}
