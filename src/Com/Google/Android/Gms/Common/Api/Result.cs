namespace Com.Google.Android.Gms.Common.Api
{
    /// <summary>
    /// Mimics the Java interface Result.
    /// </summary>
    public interface Result
    {
        /// <summary>
        /// The status of the completed call, as on the Java side.
        /// </summary>
        Status getStatus();
    }
}
