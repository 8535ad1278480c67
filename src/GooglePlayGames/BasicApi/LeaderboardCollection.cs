namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Represents a leaderboard collection, which specifies the user group that a leaderboard
    /// shows.
    /// </summary>
    public enum LeaderboardCollection
    {
        /// <summary>
        /// The public leaderboards collection.
        /// A public leaderboard is open to everyone, although scores submitted to it
        /// still count as social data. This leaderboard collection will contain scores
        /// from all players.
        /// </summary>
        Public = 1,

        /// <summary>
        /// The social leaderboards collection.
        /// A social leaderboard only shows results from people in the player's social network,
        /// which includes people directly connected, as well as people within their extended
        /// network.
        /// </summary>
        Social = 2
    }
}
