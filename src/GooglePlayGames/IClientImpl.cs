/*
 * Platform hooks that the Play Games native client relies on. They build the token client for
 * server-side authentication and turn the client configuration into a platform configuration. They
 * also fetch player stats and set where popups appear. Player stats arrive asynchronously through
 * a callback carrying a CommonStatusCodes value. Both the stats and popup methods take a raw
 * IntPtr to the native API client rather than a managed wrapper.
 */
namespace GooglePlayGames {
	using System;
	using GooglePlayGames.BasicApi;
	using GooglePlayGames.BasicApi.Events;
	using GooglePlayGames.BasicApi.Multiplayer;
	using GooglePlayGames.Native.PInvoke;
	using GooglePlayGames.OurUtils;
	using UnityEngine;

	interface  IClientImpl {
		/// <summary>
		/// Creates the token client for doing server side authentication.
		/// </summary>
		TokenClient CreateTokenClient(bool reset);
		
	    /// <summary>
	    /// Create the platform configuration to configure the native client.  On android
	    /// this includes everything, but for iOS it is empty.
	    /// </summary>
	    /// <returns>The platform configuration.</returns>
	    /// <param name="clientConfig">Client configuration.</param>
	    GooglePlayGames.Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration(
		    PlayGamesClientConfiguration clientConfig);

		/// <summary>
		/// Fetches the player stats.
		/// </summary>
		/// <param name="apiClientPtr">API client.</param>
		/// <param name="callback">Callback.</param>
		void GetPlayerStats(IntPtr apiClientPtr, Action<CommonStatusCodes, PlayerStats> callback);


		/// <summary>
		/// Sets the gravity for popups.
		/// </summary>
		/// <param name="apiClient">API client.</param>
		/// <param name="gravity">Gravity.</param>
		void SetGravityForPopups(IntPtr apiClient, Gravity gravity);
	}
}
