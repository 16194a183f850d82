namespace Ixrinex.GeoScout
{
    /// <summary>
    /// Distance units available for measurement.
    /// </summary>
    public enum DistanceUnit
    {
        /// <summary>
        /// Miles and yards.
        /// </summary>
        MilesYards = 1,
        /// <summary>
        /// Kilomentres.
        /// </summary>
        Kilometres,
        /// <summary>
        /// Nautical miles.
        /// </summary>
        NauticalMiles,
        /// <summary>
        /// Miles and feet.
        /// </summary>
        MilesFeet
    }
}
