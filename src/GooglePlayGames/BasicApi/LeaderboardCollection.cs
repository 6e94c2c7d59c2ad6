namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Represents the collection type of leaderboard data
    /// </summary>
    public enum LeaderboardCollection
    {
        /// <summary>
        /// Public leaderboard of all players
        /// </summary>
        Public = 1,

        /// <summary>
        /// Leaderboard of the player's social circle
        /// </summary>
        Social = 2
    }
}
