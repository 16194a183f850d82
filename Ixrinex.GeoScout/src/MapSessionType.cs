namespace Ixrinex.GeoScout
{
    /// <summary>
    /// The types of session handled by the application.
    /// A session identifies a tile-server supported session.
    /// Some tile-server support multiple concurrent sessions by allowing control
    /// or tile sets to be returned in different styles (e.g. Virtual Earth can return
    /// virtual-earth tiles, satellite tiles or hybrid tiles; Yahoo can return
    /// road map tiles or satellite tiles.
    /// </summary>
    public enum MapSessionType
    {
        /// <summary>
        /// Microsoft Virtual Earth road map tiles.
        /// </summary>
        VirtualEarthMapSession = 1,
        /// <summary>
        /// Microsoft Virtual Earth satellite tiles.
        /// </summary>
        VirtualEarthSatelliteSession,
        /// <summary>
        /// Microsoft Virtual Earth hybrid satellite/road-map tiles.
        /// </summary>
        VirtualEarthHybridSession,
        /// <summary>
        /// Google road map tiles.
        /// </summary>
        GoogleMapSession,
        /// <summary>
        /// Google satellite tiles.
        /// </summary>
        GoogleSatelliteSession,
        /// <summary>
        /// Google terrain map tiles.
        /// </summary>
        GoogleTerrainSession,
        /// <summary>
        /// Open Street Map tiles.
        /// </summary>
        OpenStreetMapSession,
        /// <summary>
        /// Ordnance Survey VectorMapDistrict tiles.
        /// </summary>
        OSMapSession,
        /// <summary>
        /// Tiles from a custom tile server.
        /// </summary>
        CustomMapSession,
    }
}
