namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Represents a data source which controls how much we will try to fetch fresh data from
    /// the server.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// Read cached data or fallback to network.
        /// In this mode, the plugin may fetch data from the cache, and if data is not cached or is
        /// stale, the plugin will try to load the latest data from the server. Satisfies data
        /// requests from the local cache if data is available there (even if stale).  Otherwise,
        /// fetches data from the network.
        /// </summary>
        ReadCacheOrNetwork,

        /// <summary>
        /// Force read from network.
        /// In this mode, data will always be fetched from the server.
        /// </summary>
        ReadNetworkOnly
    }
}
