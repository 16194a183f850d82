namespace Ixrinex.GeoScout
{
    /// <summary>
    /// Geocache types
    /// </summary>
    public enum CacheType
    {
        /// <summary>
        /// Traditional container containing log book and swag.
        /// </summary>
        Traditional = 2,
        /// <summary>
        /// Multiple containers.
        /// </summary>
        Multi = 3,
        /// <summary>
        /// No container to find and no log book, simply answer required information.
        /// </summary>
        Virtual = 4,
        /// <summary>
        /// Designed to be stamped, rubbed, copied, or otherwise collected.
        /// </summary>
        Letterbox = 5,
        /// <summary>
        /// Event taking place.
        /// </summary>
        Event = 6,
        /// <summary>
        /// Mystery waypoint.
        /// </summary>
        Mystery_wpt = 7,
        /// <summary>
        /// Mystery (Puzzle Cache).  Either a Multi or simply a mystery to interpret the final location.
        /// </summary>
        Mystery = 8,
        /// <summary>
        /// Project APE cache.
        /// </summary>
        Ape = 9,
        /// <summary>
        /// Multi-cache that is ready to find.
        /// </summary>
        Multi_ready = 10,
        /// <summary>
        /// Webcam at the cache site.
        /// </summary>
        Webcam = 11,
        /// <summary>
        /// Reverse (locationless) cache.
        /// </summary>
        Reverse = 12,
        /// <summary>
        /// Cache In Trash Out event.
        /// </summary>
        Trash = 13,
        /// <summary>
        /// Image list positions only (Cache.ImageIndex): the icons for Earth, Mega, Maze and WhereIGo.
        /// </summary>
        CustomError = 14,
        CustomMegaEvent = 15,
        CustomLabsCache = 16,
        CustomLostAndFound = 17,
        /// <summary>
        /// Earthcache (former type number).
        /// </summary>
        Earth_old = 99,
        /// <summary>
        /// Earthcache, find a scientific feature to log that you have been to the location.
        /// </summary>
        Earth = 137,
        /// <summary>
        /// Mega event.
        /// </summary>
        Mega = 453,
        /// <summary>
        /// Maze exhibit.
        /// </summary>
        Maze = 1304,
        /// <summary>
        /// Wherigo cache.
        /// </summary>
        WhereIGo = 1858,
    }
}
