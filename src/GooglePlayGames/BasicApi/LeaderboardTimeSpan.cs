namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// This type represents a time span, i.e. the period over which we are accumulating stats.
    /// For example, if a leaderboard of daily winners, the time span
    /// would be <see cref="LeaderboardTimeSpan.Daily"/>.
    /// </summary>
    public enum LeaderboardTimeSpan
    {
        /// <summary>
        /// Signifies that a leaderboard should accumulate stats from a day.
        /// </summary>
        Daily = 1,

        /// <summary>
        /// Signifies that a leaderboard should accumulate stats from a week.
        /// </summary>
        Weekly = 2,

        /// <summary>
        /// Signifies that a leaderboard should accumulate stats from all time. In other words, this
        /// leaderboard is not periodic.
        /// </summary>
        AllTime = 3
    }
}
