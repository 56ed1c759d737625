/*
 * Platform hooks for the Play Games client: build a platform configuration, create a token client,
 * fetch player stats and set popup gravity.
 */
using System;
using GooglePlayGames.BasicApi;
using GooglePlayGames.Native.PInvoke;

namespace GooglePlayGames
{
  internal interface IClientImpl
  {
    PlatformConfiguration CreatePlatformConfiguration(PlayGamesClientConfiguration clientConfig);

    TokenClient CreateTokenClient(bool reset);

    void GetPlayerStats(IntPtr apiClientPtr, Action<CommonStatusCodes, PlayerStats> callback);

    void SetGravityForPopups(IntPtr apiClient, Gravity gravity);
  }
}
