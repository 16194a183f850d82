using System.Collections.Generic;

namespace Ixrinex.GeoScout
{
    /// <summary>
    /// Application functions that can be called by events.
    /// </summary>
    public enum Function
    {
        /// <summary>
        /// No function.
        /// </summary>
        Select = 0,
        /// <summary>
        /// List of geocaches.
        /// </summary>
        CacheList,
        /// <summary>
        /// Geocache filter.
        /// </summary>
        CacheFilter,
        /// <summary>
        /// Geocache filter results.
        /// </summary>
        CacheResults,
        /// <summary>
        /// Import geocache information.
        /// </summary>
        CacheImport,
        /// <summary>
        /// Recently-updated geocaches.
        /// </summary>
        CacheRecent,
        /// <summary>
        /// Geocache detail.
        /// </summary>
        CacheDetail,
        /// <summary>
        /// Map display.
        /// </summary>
        Map,
        /// <summary>
        /// Gps receiver control and information.
        /// </summary>
        Gps,
        /// <summary>
        /// List of Travel Bugs.
        /// </summary>
        TravelBugList,
        /// <summary>
        /// View a single Travel Bug.
        /// </summary>
        TravelBugDetail,
        /// <summary>
        /// Application settings.
        /// </summary>
        Settings,
        /// <summary>
        /// Force website registration.
        /// </summary>
        Register,
        /// <summary>
        /// About box.
        /// </summary>
        About,
        /// <summary>
        /// Other functions (sub-menu).
        /// </summary>
        More,
        /// <summary>
        /// Return to the previously-selected function.
        /// </summary>
        Back,
        /// <summary>
        /// Exit the application.
        /// </summary>
        Exit,
        /// <summary>
        /// Send logs to the geocaching website.
        /// </summary>
        SendLogs,
        /// <summary>
        /// Coordinate converter.
        /// </summary>
        ConvertPosition,
        /// <summary>
        /// Delete all map images from the local image repository.
        /// </summary>
        DeleteMaps,
        /// <summary>
        /// Delete all geocach Travel Bugs.
        /// </summary>
        DeleteTravelBugs,
        /// <summary>
        /// Delete all geocaches.
        /// </summary>
        DeleteCaches,
        /// <summary>
        /// Shrink the mobile database.
        /// </summary>
        ShrinkDatabase,
        /// <summary>
        /// Exevcute the specified .SQL file
        /// </summary>
        RunScript,
        /// <summary>
        /// View the current log
        /// </summary>
        ViewLog,
        /// <summary>
        /// Open the user manual.
        /// </summary>
        Manual,
    }
}
