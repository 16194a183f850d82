namespace Ixrinex.GeoScout
{
    /// <summary>
    /// Geocaching waypoint icons.
    /// </summary>
    public enum WaypointType
    {
        /// <summary>
        /// Reference point or Physical Stage of a multi-cache.
        /// </summary>
        Reference = 1,
        /// <summary>
        /// Virtual Stage of a multicache.
        /// </summary>
        Stage = 2,
        /// <summary>
        /// Final Location.
        /// </summary>
        Final = 3,
        /// <summary>
        /// Question to answer.
        /// </summary>
        Question = 4,
        /// <summary>
        /// Parking Area.
        /// </summary>
        Parking = 5,
        /// <summary>
        /// Trailhead.
        /// </summary>
        Trailhead = 6,
        /// <summary>
        /// Waypoint of the user's own.
        /// </summary>
        User = 7,
    }
}
