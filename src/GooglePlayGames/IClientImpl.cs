/*
 * Platform hooks a client needs: building platform configuration and token clients, fetching
 * player stats asynchronously, and positioning popups.
 */
using System;
using GooglePlayGames.BasicApi;
using GooglePlayGames.Native.PInvoke;

namespace GooglePlayGames
{
    /// <summary>
    /// Defines an interface for a client.
    /// </summary>
    interface IClientImpl
    {
        PlatformConfiguration CreatePlatformConfiguration(
            PlayGamesClientConfiguration clientConfig);
        TokenClient CreateTokenClient(bool reset);
        /// <summary>
        /// Results come back through the callback, with a status code passed alongside the stats.
        /// </summary>
        void GetPlayerStats(IntPtr apiClientPtr, Action<CommonStatusCodes, PlayerStats> callback);
        void SetGravityForPopups(IntPtr apiClient, Gravity gravity);
    }
}
