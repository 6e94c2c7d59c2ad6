/*
 * Declares a progress-reporting delegate keyed by ID, and an internal interface for client
 * operations. These are fetching player stats through a callback, setting popup gravity, building
 * a platform configuration and creating token clients.
 */
using System;
using UnityEngine;

namespace GooglePlayGames
{
    internal delegate void ReportProgress (string id, double progress , Action<bool> callback);

    internal interface IClientImpl
    {
        void GetPlayerStats(IntPtr apiClientPtr,
            Action<BasicApi.CommonStatusCodes, BasicApi.PlayerStats> callback);

        void SetGravityForPopups(IntPtr apiClient, BasicApi.Gravity gravity);
        Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration(
            BasicApi.PlayGamesClientConfiguration clientConfig);

        TokenClient CreateTokenClient(bool reset);

    }
}
