namespace GooglePlayGames.BasicApi
{
    using UnityEngine;

    /// <summary>
    /// Whether to read from the cache or go to the network for the data.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// Read from the cache, going to the network if the cache data doesn't exist.
        /// </summary>
        ReadCacheOrNetwork,

        /// <summary>
        /// Go to the network, always.  This may result in a delay in returning the data.
        /// </summary>
        ReadNetworkOnly
    }
}
