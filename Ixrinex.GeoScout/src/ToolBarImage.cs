namespace Ixrinex.GeoScout
{
    /// <summary>
    /// Images used on the application toolbar.
    /// </summary>
    public enum ToolBarImage
    {
        /// <summary>
        /// Tool bar images - start a process.
        /// </summary>
        Start = 0,
        /// <summary>
        /// Tool bar images - stop a process.
        /// </summary>
        Stop,
        /// <summary>
        /// Tool bar images - find a geocache.
        /// </summary>
        Find,
        /// <summary>
        /// Tool bar images - filter geocaches.
        /// </summary>
        Filter,
        /// <summary>
        /// Tool bar images - refresh something (such as the current view).
        /// </summary>
        Refresh,
        /// <summary>
        /// Tool bar images - new (such as a new geocache).
        /// </summary>
        New,
        /// <summary>
        /// Tool bar images - edit something (such as a waypoint).
        /// </summary>
        Edit,
        /// <summary>
        /// Tool bar images - delete something (such as a waypoint).
        /// </summary>
        Delete,
        /// <summary>
        /// Tool bar images - goto something (such as a cache or a waypoint on a map).
        /// </summary>
        Goto,
        /// <summary>
        /// Tool bar images - close (such as a popup window).
        /// </summary>
        Close,
        /// <summary>
        /// Tool bar images - navigate to something (such as a waypoint).
        /// </summary>
        Navigate,
        /// <summary>
        /// Tool bar images - settings.
        /// </summary>
        Cogs,
        /// <summary>
        /// Tool bar images - go to a website to obtain information.
        /// </summary>
        Web,
        /// <summary>
        /// Tool bar images - favourite.
        /// </summary>
        Favourite,
        /// <summary>
        /// Tool bar images - map.
        /// </summary>
        Map,
        /// <summary>
        /// Tool bar images - re-center map on a specific feature (such as a waypoint).
        /// </summary>
        Target,
        /// <summary>
        /// Tool bar images - geocache.
        /// </summary>
        Cache,
        /// <summary>
        /// Tool bar images - waypoint.
        /// </summary>
        Waypoint,
        /// <summary>
        /// Tool bar images - save something (such as a log).
        /// </summary>
        Save,
        /// <summary>
        /// Tool bar images - download something.
        /// </summary>
        Download,
        /// <summary>
        /// Tool bar images - zoom in on something (such as a map).
        /// </summary>
        ZoomIn,
        /// <summary>
        /// Tool bar images - zoom out on something (such as a map).
        /// </summary>
        ZoomOut,
        /// <summary>
        /// Tool bar images - copy something (such as a waypoint).
        /// </summary>
        Copy,
        /// <summary>
        /// Tool bar images - paste something (such as a waypoint).
        /// </summary>
        Paste,
    }
}
