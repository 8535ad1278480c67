namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Describes the result of Nearby library's initialization.
    /// This indicates whether the initialization was successful and if not, helps determine why.
    /// </summary>
    public enum InitializationStatus
    {
        /// <summary>
        /// Initialization was successful.
        /// </summary>
        Success = 0,

        /// <summary>
        /// The client is out of date and we have to prevent them from using the Nearby Library.
        /// </summary>
        /// <remarks>
        /// This situation is unlikely to occur as GooglePlayGames initialization throws an error
        /// when detecting an outdated client already. But if all checks pass, there is still a
        /// chance that after the initialization steps some check fails and Nearby Library
        /// initialization fails.
        /// </remarks>
        VersionUpdateRequired = 1,

        /// <summary>
        /// An unexpected error occurred during initialization.
        /// </summary>
        InternalError = 2,
    }
}
