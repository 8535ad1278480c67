/*
 * Multiplayer profile type adding nothing to PlayGamesUserProfile; its internal constructor keeps
 * creation inside this assembly.
 */
namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Player : PlayGamesUserProfile
    {
        internal Player(string displayName, string playerId, string avatarUrl)
            : base(displayName, playerId, avatarUrl)
        {
        }
    }
}
