namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>
    /// This enum defines the visibility setting for events.
    /// </summary>
    public enum EventVisibility
    {
        /// <summary>
        /// Indicates that event data will only be returned to the current player.
        /// </summary>
        Hidden = 1,

        /// <summary>
        /// Indicates that event data will be returned to the current player and all users who have
        /// added this game to their watch list.
        /// </summary>
        Revealed = 2,
    }
}
