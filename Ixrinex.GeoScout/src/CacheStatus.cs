using System;

namespace Ixrinex.GeoScout
{
    /// <summary>
    /// Progress made towards finding a geocache.
    /// </summary>
    public enum CacheStatus
    {
        /// <summary>
        /// Work on the cache has not started.
        /// </summary>
        NotStarted = 1,
        /// <summary>
        /// Work on the cache has started but the final location has yet to be identified.
        /// </summary>
        Started = 2,
        /// <summary>
        /// The final location is known and the cache is ready to be found.
        /// </summary>
        ReadyToFind = 3,
        /// <summary>
        /// The cache was searched for but not found.
        /// </summary>
        NotFound = 4,
        /// <summary>
        /// The cache has been found.
        /// </summary>
        Found = 5,
    }
}
