namespace Ixrinex.GeoScout
{
    /// <summary>
    /// Geocache file formats.
    /// </summary>
    public enum FileType
    {
        /// <summary>
        /// Unknown file format.
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// GPX file.
        /// </summary>
        Gpx = 1,
        /// <summary>
        /// LOC file.
        /// </summary>
        Loc = 2,
    }
}
