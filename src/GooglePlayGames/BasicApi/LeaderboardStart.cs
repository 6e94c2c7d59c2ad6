namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Represents the starting point from where leaderboard data will be return
    /// </summary>
    public enum LeaderboardStart
    {
        /// <summary>
        /// PlayerCentered returns scores around the player's own rank.
        /// </summary>
        TopScores = 1,
        PlayerCentered = 2
    }
}
