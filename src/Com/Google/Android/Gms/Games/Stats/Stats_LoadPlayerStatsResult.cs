/*
 * A Result that also returns player statistics, so callers can check getStatus before reading
 * getPlayerStats.
 */
namespace Com.Google.Android.Gms.Games.Stats {

	public interface Stats_LoadPlayerStatsResult :
		Com.Google.Android.Gms.Common.Api.Result {

		/// <summary>
		///A <see cref="GooglePlayGames.BasicApi.PlayerStats"/> object representing this player's
		/// statistics.
		/// </summary>
		PlayerStats getPlayerStats();
	}
}
