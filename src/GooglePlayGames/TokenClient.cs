/*
 * Token client for sign-in. Setters choose what to request, such as an auth code, email, id token
 * or OAuth scopes. FetchTokens reports an int to its callback, and the getters return the email,
 * auth code and id token.
 */
using System;

namespace GooglePlayGames
{
  internal interface TokenClient
  {
    string GetEmail();

    string GetAuthCode();

    string GetIdToken();

    void GetAnotherServerAuthCode(bool reAuthenticateIfNeeded, Action<string> callback);

    void Signout();

    void SetRequestAuthCode(bool flag, bool forceRefresh);

    void SetRequestEmail(bool flag);

    void SetRequestIdToken(bool flag);

    void SetWebClientId(string webClientId);

    void SetAccountName(string accountName);

    void AddOauthScopes(string[] scopes);

    void SetHidePopups(bool flag);

    bool NeedsToRun();

    void FetchTokens(Action<int> callback);
  }
}
