namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Where the result of a load occurred.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// The results may be populated from a local cache
        /// or from the network.
        /// </summary>
        ReadCacheOrNetwork = 0,

        /// <summary>
        /// The results were populated from an online
        /// network.
        /// </summary>
        ReadNetworkOnly = 1
    }
}
