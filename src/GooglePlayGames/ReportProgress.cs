namespace GooglePlayGames
{
    using System;

    // Callback used for {@link Progress#ReportProgress}.
    internal delegate void ReportProgress(string id, double progress, System.Action<bool> callback);
}
