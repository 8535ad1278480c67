namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>
    /// Delegate to invoke when match events happen.
    /// </summary>
    /// <param name="match">The match that triggered the event.</param>
    /// <param name="shouldAutoLaunch">If true, indicates that the game should immediately
    ///        launch into gameplay (possibly bringing up an interstitial step for accepting
    ///        invitations, if applicable).</param>
    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
