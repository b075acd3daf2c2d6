namespace GooglePlayGames
{
    using System;

    /// <summary>
    /// Interface for the classes responsible for managing tokens.
    /// </summary>
    ///
    /// <remarks>
    /// All calls in this interface <b>must be</b> safe to call from Unity's main thread.
    /// </remarks>
    internal interface TokenClient
    {
        string GetEmail();

        string GetAccessToken();

        /// <summary>
        /// The ID token arrives through the callback rather than as a return value; this may happen
        /// later.
        /// </summary>
        void GetIdToken(string serverClientId, Action<string> idTokenCallback);

        void SetRationale(string rationale);
    }
}
