namespace Ixrinex.GeoScout
{
    /// <summary>
    /// Log types
    /// </summary>
    public enum LogType
    {
        /// <summary>
        /// Unknown log.
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// Cache published.
        /// </summary>
        Publish = 1,
        /// <summary>
        /// Cache successfully found.
        /// </summary>
        Found = 2,
        /// <summary>
        /// Cache not found.
        /// </summary>
        NotFound = 3,
        /// <summary>
        /// Note about the cache.
        /// </summary>
        Note = 4,
        /// <summary>
        /// Cache archived.
        /// </summary>
        Archive = 5,
        /// <summary>
        /// Needs to be archived.
        /// </summary>
        NeedsArchive = 7,
        /// <summary>
        /// Will attend an event.
        /// </summary>
        WillAttend = 9,
        /// <summary>
        /// Attended an event.
        /// </summary>
        Attended = 10,
        /// <summary>
        /// Photo taken at the cache site.
        /// </summary>
        PhotoTaken = 11,
        /// <summary>
        /// Retrieved a travel bug.
        /// </summary>
        Retrieved = 13,
        /// <summary>
        /// Placed a travel bug.
        /// </summary>
        Placed = 14,
        /// <summary>
        /// Grabbed an item.
        /// </summary>
        Grabbed = 19,
        /// <summary>
        /// Cache disabled.
        /// </summary>
        Disabled = 22,
        /// <summary>
        /// Cache enabled.
        /// </summary>
        Enabled = 23,
        /// <summary>
        /// Cache needs maintenance.
        /// </summary>
        NeedsMaintenance = 45,
        /// <summary>
        /// Cache maintenance carried out.
        /// </summary>
        Maintenance = 46,
        /// <summary>
        /// Coordinates updated.
        /// </summary>
        CoordUpdate = 47,
        /// <summary>
        /// Discovered a travel bug.
        /// </summary>
        Discovered = 48,
        /// <summary>
        /// Cache visited.
        /// </summary>
        Visited = 99,

    }
}
