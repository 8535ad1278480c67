using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi {
    /// <summary>
    /// Delegate for invitation received events, which can happen when the player taps an invitation
    /// notification while in-game.
    /// </summary>
    /// <param name="invitation">Invitation that was received.</param>
    /// <param name="shouldAutoAccept">If true, signals that the game should auto-accept this
    ///        invitation.</param>
    public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);
}
