namespace Com.Google.Android.Gms.Common.Api
{
    /// <summary>
    /// Mimics the Java ResultCallback interface.
    /// </summary>
    public interface ResultCallback<R> where R : Result
    {
        /// <summary>
        /// R is constrained to Result, so the status is always reachable from the result.
        /// </summary>
        void onResult(R result);
    }
}
