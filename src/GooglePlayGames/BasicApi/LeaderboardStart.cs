namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Leaderboard start type, which indicates where we should start viewing results on a
    /// leaderboard.
    /// </summary>
    public enum LeaderboardStart
    {
        /// <summary>
        /// Start viewing the leaderboard at the top.
        /// </summary>
        TopScores = 1,

        /// <summary>
        /// Start viewing the leaderboard at a position centered on the player, which is the first
        /// entry of the page returned.
        /// </summary>
        PlayerCentered = 2
    }
}
