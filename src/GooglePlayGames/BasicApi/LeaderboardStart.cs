namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Represents the starting point from where leaderboard data will be return
    /// </summary>
    public enum LeaderboardStart
    {
        TopScores = 1,
        /// <summary>
        /// Scores around the player's own rank
        /// </summary>
        PlayerCentered = 2
    }
}
