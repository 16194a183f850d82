namespace Ixrinex.GeoScout
{
    /// <summary>
    /// Geocache container sizes.
    /// </summary>
    public enum CacheSize
    {
        /// <summary>
        /// Size unknown or not set.
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// No physical container.
        /// </summary>
        Virtual = 1,
        /// <summary>
        /// Micro container.
        /// </summary>
        Micro = 2,
        /// <summary>
        /// Small container.
        /// </summary>
        Small = 3,
        /// <summary>
        /// Regular container.
        /// </summary>
        Regular = 4,
        /// <summary>
        /// Large container.
        /// </summary>
        Large = 5,
    }
}
