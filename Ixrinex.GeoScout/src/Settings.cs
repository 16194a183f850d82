using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using Ixrinex.Gps;
using Brarira.Framework;

namespace Ixrinex.GeoScout
{
    /// <summary>
    /// Contains all program settings.
    /// </summary>
    public static class Settings
    {
        #region ■■ Application Settings ■■
        /// <summary>
        /// Created lazily on first read of Configuration and kept for the life of the process
        /// unless it is reset to null.
        /// </summary>
        private static Configuration configuration = null;
        /// <summary>
        /// Gets or sets configuration.
        /// </summary>
        /// <value>The configuration.</value>
        public static Configuration Configuration
        {
            get {
                // The first read creates the instance, so the getter never returns null.
                if (configuration == null)
                {
                    configuration = new Configuration();
                }
                return Settings.configuration;
            }
            set
            {
                // Only null may be assigned. Assigning null discards the current instance, and the
                // next read builds a new one; any other value throws.
                if (value != null)
                {
                    throw (new InvalidOperationException("Cannot set configuration to an instance."));
                }

                configuration = value;
            }
        }
        #endregion

        #region ■■■ General Settings ■■■
        #region •• frmMain ••
        /// <summary>
        /// Gets or sets the startup function.
        /// </summary>
        /// <value>The startup function.</value>
        public static Function StartupFunction
        {
            get { return ((Function)(int.Parse(Program.GetSetting("StartupFunction", 0)))); }
            set { Program.SetSetting("StartupFunction", ((int)(value))); }
        }
        #endregion

        #region •• dlgFindCache ••
        /// <summary>
        /// Filled lazily from the stored "RecentCaches" setting on first read. Later changes go
        /// through SetRecentCache, which also writes them back.
        /// </summary>
        private static List<RecentCache> recentCaches = null;
        /// <summary>
        /// Gets or sets the recent caches.
        /// </summary>
        /// <value>The recent caches.</value>
        public static List<RecentCache> RecentCaches
        {
            get
            {
                if (recentCaches == null)
                {
                    recentCaches = new List<RecentCache>();

                    lock (recentCaches)
                    {
                        // The stored value is a '|' separated list of cache ids, newest first, for
                        // example "12|7|3".
                        string list = Program.GetSetting("RecentCaches", string.Empty);
                        if (list != string.Empty)
                        {
                            // Each id is reloaded through Cache so that the code and name come
                            // from the current data rather than from the setting.
                            foreach (string idString in (list.Split('|')))
                            {
                                // An id that fails to parse or to load is skipped. The next
                                // SetRecentCache writes the list without it, so it is dropped for
                                // good.
                                try
                                {
                                    Cache cache = new Cache(int.Parse(idString));
                                    RecentCache recentCache = new RecentCache();
                                    recentCache.Id = cache.Id;
                                    recentCache.Code = cache.Code;
                                    recentCache.Name = cache.Name;
                                    recentCaches.Add(recentCache);
                                }
                                catch { }   /* recent cache has gone missing - stop searching for it! */
                            }
                        }
                    }
                }
                return Settings.recentCaches;
            }
        }
        /// <summary>
        /// Sets the recent cache.
        /// </summary>
        /// <param name="cache">The cache.</param>
        public static void SetRecentCache(Cache cache)
        {
            // if cache already exists in the list, remove it
            foreach (RecentCache recentCache in RecentCaches)
            {
                // Matching is by Id only, so re-adding a cache moves it to the front instead of
                // adding a duplicate.
                if (recentCache.Id == cache.Id)
                {
                    // Removing inside the foreach is allowed only because the loop breaks straight
                    // away; carrying on would throw once the list has changed.
                    RecentCaches.Remove(recentCache);
                    break;
                }
            }

            // trim the list of caches
            if (RecentCaches.Count > 10)
            {
                // Only one entry is dropped per call. At 11 entries the list goes down to 10 and
                // then back up to 11 with the insert, so a list of at most 11 stays at most 11.
                RecentCaches.RemoveAt(RecentCaches.Count - 1);
            }

            // add cache to the list
            RecentCache thisCache = new RecentCache();
            thisCache.Id = cache.Id;
            thisCache.Code = cache.Code;
            thisCache.Name = cache.Name;
            // Inserting at index 0 keeps the newest cache first, and the '|' list is saved in that
            // same order.
            RecentCaches.Insert(0, thisCache);

            // save the list
            string list = string.Empty;
            foreach (RecentCache recentCache in RecentCaches)
            {
                // The separator goes only between ids, so there is none at the start or end. An
                // empty list is saved as an empty string, and the getter treats that as "no recent
                // caches".
                if (list != string.Empty)
                {
                    list += '|';
                }
                list += (recentCache.Id.ToString());
            }
            Program.SetSetting("RecentCaches", list);
        }
        #endregion

        #region •• frmAbout ••
        /// <summary>
        /// Gets or sets the upgrade version.
        /// </summary>
        /// <value>The upgrade version.</value>
        public static Version UpgradeVersion
        {
            // When nothing is stored, this falls back to the running program's version string. It
            // is parsed by Version and throws if the stored text is not a valid version.
            get { return new Version(Program.GetSetting("UpgradeVersion", Brarira.Framework.CE.Program.Version.ToString())); }
            set { Program.SetSetting("UpgradeVersion", value.ToString()); }
        }
        #endregion
        #endregion
        #region ■■■ Search Settings ■■■
        #region •• General ••
        /// <summary>
        /// Gets or sets the database file.
        /// </summary>
        /// <value>The database file.</value>
        public static string DatabaseFile
        {
            get { return Program.GetSetting("DatabaseFile", string.Empty); }
            set { Program.SetSetting("DatabaseFile", value); }
        }

        /// <summary>
        /// Gets or sets the images folder.
        /// </summary>
        /// <value>The images folder.</value>
        public static string ImagesFolder
        {
            get
            {
                // An empty stored value means "not chosen yet", not "use the current directory".
                string imagesFolder = Program.GetSetting("ImagesFolder", string.Empty);
                if (imagesFolder == string.Empty)
                {
                    // The first read without a stored folder creates Images next to the program
                    // and saves that path. Every later read returns the saved path, even if the
                    // program moves.
                    imagesFolder = Path.Combine(Program.Location, "Images");
                    if (Directory.Exists(imagesFolder) == false) Directory.CreateDirectory(imagesFolder);
                    Program.SetSetting("ImagesFolder", imagesFolder);
                }
                return imagesFolder;
            }
            set { Program.SetSetting("ImagesFolder", value); }
        }

        /// <summary>
        /// Gets the map folder.
        /// </summary>
        /// <value>The map folder.</value>
        public static string MapFolder
        {
            get {
                // Built under ImagesFolder, so reading this property can also create and save the
                // images folder.
                string mapFolder = Path.Combine(ImagesFolder, "Maps");
                // The folder is checked, and created if needed, on every read, so callers can
                // write into it straight away.
                if (Directory.Exists(mapFolder) == false) Directory.CreateDirectory(mapFolder);
                return mapFolder;
            }
        }

        /// <summary>
        /// Gets the spoiler folder.
        /// </summary>
        /// <value>The spoiler folder.</value>
        public static string SpoilerFolder
        {
            get
            {
                // Also built under ImagesFolder; it is created on every read, the same way as
                // MapFolder.
                string spoilerFolder = Path.Combine(ImagesFolder, "Spoilers");
                if (Directory.Exists(spoilerFolder) == false) Directory.CreateDirectory(spoilerFolder);
                return spoilerFolder;
            }
        }
        #endregion

        #region •- Location -•
        /// <summary>
        /// Gets or sets a value indicating whether [search by position].
        /// </summary>
        /// <value><c>true</c> if [search by position]; otherwise, <c>false</c>.</value>
        public static bool SearchByPosition
        {
            get { return Convert.ToBoolean(Program.GetSetting("SearchByPosition", false)); }
            set { Program.SetSetting("SearchByPosition", value); }
        }
        /// <summary>
        /// Gets or sets a value indicating whether search will include Other Caches.
        /// </summary>
        /// <value>
        /// <c>true</c> if [included] [other caches]; otherwise, <c>false</c>.
        /// </value>
        public static bool SearchOther
        {
            get { return Convert.ToBoolean(Program.GetSetting("SearchOtherCaches", true)); }
            set { Program.SetSetting("SearchOtherCaches", value); }
        }
        /// <summary>
        /// Gets or sets the search latitude.
        /// </summary>
        /// <value>The search latitude.</value>
        public static double SearchLatitude
        {
            get {
                try
                {
                    // Only a FormatException falls back to 0. Any other conversion failure, such
                    // as an overflow, reaches the caller.
                    return Convert.ToDouble(Program.GetSetting("SearchLatitude", 0));
                }
                catch (FormatException)
                {
                    return 0;
                }
            }
            set { Program.SetSetting("SearchLatitude", value); }
        }
        /// <summary>
        /// Gets or sets the search longitude.
        /// </summary>
        /// <value>The search longitude.</value>
        public static double SearchLongitude
        {
            get
            {
                try
                {
                    // Only a FormatException falls back to 0, the same as SearchLatitude.
                    return Convert.ToDouble(Program.GetSetting("SearchLongitude", 0));
                }
                catch (FormatException)
                {
                    return 0;
                }
            }
            set { Program.SetSetting("SearchLongitude", value); }
        }
        /// <summary>
        /// Gets or sets the search distance.
        /// </summary>
        /// <value>The search distance.</value>
        public static double SearchDistance
        {
            get
            {
                try
                {
                    // A stored value that is not a number reads as 0.
                    return Convert.ToDouble(Program.GetSetting("SearchDistance", 0));
                }
                catch (FormatException)
                {
                    return 0;
                }
            }
            set { Program.SetSetting("SearchDistance", value); }
        }
        /// <summary>
        /// Gets or sets the search cache count.
        /// </summary>
        /// <value>The search cache count.</value>
        public static double SearchCount
        {
            get
            {
                try
                {
                    // Stored and returned as a double even though it holds a count. Text that is
                    // not a number reads as 0.
                    return Convert.ToDouble(Program.GetSetting("SearchCount", 0));
                }
                catch (FormatException)
                {
                    return 0;
                }
            }
            set { Program.SetSetting("SearchCount", value); }
        }
        #endregion
        #region •- Other -•
        /// <summary>
        /// Gets or sets the type of the search cache.
        /// </summary>
        /// <value>The type of the search cache.</value>
        public static int SearchCacheTypeId
        {
            // With nothing stored this reads as -1.
            get { return Convert.ToInt32(Program.GetSetting("SearchCacheTypeId", -1)); }
            set { Program.SetSetting("SearchCacheTypeId", value); }
        }
        /// <summary>
        /// Gets or sets the category of the search cache.
        /// </summary>
        /// <value>The category of the search cache.</value>
        public static int SearchCacheCategoryId
        {
            get { return Convert.ToInt32(Program.GetSetting("SearchCacheCategoryId", -1)); }
            set { Program.SetSetting("SearchCacheCategoryId", value); }
        }
        /// <summary>
        /// Gets or sets the search terrain.
        /// </summary>
        /// <value>The search terrain.</value>
        public static int SearchTerrain
        {
            get {
                // Anything outside 1..5, including 0 or a negative number, reads as 5.
                int terrain = Convert.ToInt32(Program.GetSetting("SearchTerrain", 5));
                if (terrain < 1 || terrain > 5) terrain = 5;
                return terrain;
            }
            set { Program.SetSetting("SearchTerrain", value); }
        }
        /// <summary>
        /// Gets or sets the search difficulty.
        /// </summary>
        /// <value>The search difficulty.</value>
        public static int SearchDifficulty
        {
            get
            {
                int difficulty = Convert.ToInt32(Program.GetSetting("SearchDifficulty", 5));
                // Anything outside 1..5 reads as 5, the same as SearchTerrain.
                if (difficulty < 1 || difficulty > 5) difficulty = 5;
                return difficulty;
            }
            set { Program.SetSetting("SearchDifficulty", value); }
        }
        /// <summary>
        /// Gets or sets the search code.
        /// </summary>
        /// <value>The search code.</value>
        public static string SearchCode
        {
            get { return Program.GetSetting("SearchCode", string.Empty); }
            set { Program.SetSetting("SearchCode", value); }
        }
        /// <summary>
        /// Gets or sets the search title.
        /// </summary>
        /// <value>The search title.</value>
        public static string SearchTitle
        {
            get { return Program.GetSetting("SearchTitle", string.Empty); }
            set { Program.SetSetting("SearchTitle", value); }
        }
        /// <summary>
        /// Gets or sets the search SQL.
        /// </summary>
        /// <value>The search SQL.</value>
        public static string SearchSql
        {
            get { return Program.GetSetting("SearchSql", string.Empty); }
            set { Program.SetSetting("SearchSql", value); }
        }
        #endregion

        #region •- Status -•
        /// <summary>
        /// Gets or sets a value indicating whether [search not started].
        /// </summary>
        /// <value><c>true</c> if [search not started]; otherwise, <c>false</c>.</value>
        public static bool SearchNotStarted
        {
            get { return Convert.ToBoolean(Program.GetSetting("SearchNotStarted", true)); }
            set { Program.SetSetting("SearchNotStarted", value); }
        }
        /// <summary>
        /// Gets or sets a value indicating whether [search started].
        /// </summary>
        /// <value><c>true</c> if [search started]; otherwise, <c>false</c>.</value>
        public static bool SearchStarted
        {
            get { return Convert.ToBoolean(Program.GetSetting("SearchStarted", true)); }
            set { Program.SetSetting("SearchStarted", value); }
        }
        /// <summary>
        /// Gets or sets a value indicating whether [search ready to find].
        /// </summary>
        /// <value><c>true</c> if [search ready to find]; otherwise, <c>false</c>.</value>
        public static bool SearchReadyToFind
        {
            get { return Convert.ToBoolean(Program.GetSetting("SearchReadyToFind", true)); }
            set { Program.SetSetting("SearchReadyToFind", value); }
        }
        /// <summary>
        /// Gets or sets a value indicating whether [search found].
        /// </summary>
        /// <value><c>true</c> if [search found]; otherwise, <c>false</c>.</value>
        public static bool SearchFound
        {
            get
            {
                try
                {
                    // Unlike the other Search flags, this one turns any conversion failure into
                    // false instead of throwing.
                    return Convert.ToBoolean(Program.GetSetting("SearchFound", false));
                }
                catch
                {
                    return false;
                }
            }
            set { Program.SetSetting("SearchFound", value); }
        }
        /// <summary>
        /// Gets or sets a value indicating whether [search not found].
        /// </summary>
        /// <value><c>true</c> if [search not found]; otherwise, <c>false</c>.</value>
        public static bool SearchNotFound
        {
            get { return Convert.ToBoolean(Program.GetSetting("SearchNotFound", true)); }
            set { Program.SetSetting("SearchNotFound", value); }
        }
        /// <summary>
        /// Gets or sets the state of the search disabled.
        /// </summary>
        /// <value>The state of the search disabled.</value>
        public static CheckState SearchDisabled
        {
            // Stored as the int value of the CheckState. Enum.ToObject does not check the range,
            // so an out-of-range stored int comes back as an undefined CheckState.
            get { return (CheckState)Enum.ToObject(typeof(CheckState), Convert.ToInt32(Program.GetSetting("SearchDisabled", (int)CheckState.Indeterminate))); }
            set { Program.SetSetting("SearchDisabled", ((int)value)); }
        }
        /// <summary>
        /// Gets or sets the state of the search archived.
        /// </summary>
        /// <value>The state of the search archived.</value>
        public static CheckState SearchArchived
        {
            get { return (CheckState)Enum.ToObject(typeof(CheckState), Convert.ToInt32(Program.GetSetting("SearchArchived", (int)CheckState.Indeterminate))); }
            set { Program.SetSetting("SearchArchived", ((int)value)); }
        }
        #endregion

        #region •- Adavanced -•
        /// <summary>
        /// Gets or sets a value indicating whether allow GeocachingWebsite.
        /// </summary>
        /// <value>
        /// <c>true</c> if allow GeocachingWebsite; otherwise, <c>false</c>.
        /// </value>
        public static bool AllowAccessToGeocachingWeb
        {
            // The stored key is "AllowWeb", not the property name. Renaming the key would lose
            // values already saved.
            get { return Convert.ToBoolean(Program.GetSetting("AllowWeb", false)); }
            set { Program.SetSetting("AllowWeb", value); }
        }

        /// <summary>
        /// Gets or sets the username.
        /// </summary>
        /// <value>The username.</value>
        public static string Username
        {
            get { return Convert.ToString(Program.GetSetting("Username", string.Empty)); }
            set { Program.SetSetting("Username", value); }
        }
        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>The password.</value>
        public static string Password
        {
            get { return Convert.ToString(Program.GetSetting("Password", string.Empty)); }
            set { Program.SetSetting("Password", value); }
        }
        /// <summary>
        /// Gets the login URL.
        /// </summary>
        /// <value>The login URL.</value>
        public static string LoginUrl
        {
            // This and the URL properties below have no setter, so a different address can come
            // only from a value already in the stored settings.
            get { return (Program.GetSetting("LoginUrl", "http://www.geocaching.com/login/default.aspx")); }
        }
        /// <summary>
        /// Gets the search URL.
        /// </summary>
        /// <value>The search URL.</value>
        public static string SearchUrl
        {
            get { return (Program.GetSetting("SearchUrl", "http://www.geocaching.com/seek/nearest.aspx?lat={0}&lon={1}&nc=1")); }
        }
        /// <summary>
        /// Gets the cache URL.
        /// </summary>
        /// <value>The cache URL.</value>
        public static string CacheUrl
        {
            get { return (Program.GetSetting("CacheUrl", "http://www.geocaching.com/seek/cache_details.aspx?{0}")); }
        }
        /// <summary>
        /// Gets the cache log URL.
        /// </summary>
        /// <value>The cache log URL.</value>
        public static string CacheLogUrl
        {
            get { return (Program.GetSetting("CacheLogUrl", "http://www.geocaching.com/seek/log.aspx?{0}")); }
        }
        /// <summary>
        /// Gets the cache spoiler URL.
        /// </summary>
        /// <value>The cache spoiler URL.</value>
        public static string CacheSpoilerUrl
        {
            get { return (Program.GetSetting("CacheSpoilerUrl", "http://www.geocaching.com/seek/cache_details.aspx?{0}")); }
        }
        /// <summary>
        /// Gets the travel bug URL.
        /// </summary>
        /// <value>The travel bug URL.</value>
        public static string TravelBugUrl
        {
            get { return (Program.GetSetting("TravelBugUrl", "http://www.geocaching.com/track/details.aspx?{0}")); }
        }
        /// <summary>
        /// Gets the travel bug log URL.
        /// </summary>
        /// <value>The travel bug log URL.</value>
        public static string TravelBugLogUrl
        {
            get { return (Program.GetSetting("TravelBugLogUrl", "http://www.geocaching.com/track/log.aspx?{0}")); }
        }
        /// <summary>
        /// Gets the travel bug map URL.
        /// </summary>
        /// <value>The travel bug map URL.</value>
        public static string TravelBugMapUrl
        {
            get { return (Program.GetSetting("TravelBugMapUrl", "http://www.geocaching.com/map/default.aspx?tb={0}")); }
        }
        #endregion
        #endregion
        #region ■■■ View Settings ■■■
        #region •- Description -•
        /// <summary>
        /// Gets or sets a value indicating whether [disable disclaimer].
        /// </summary>
        /// <value><c>true</c> if [disable disclaimer]; otherwise, <c>false</c>.</value>
        public static bool NoDisclaimer
        {
            get { return Convert.ToBoolean(Program.GetSetting("NoDisclaimer", false)); }
            set { Program.SetSetting("NoDisclaimer", value); }
        }
        #endregion

        #region •- Main Form Task Panel Controls -•
        /// <summary>
        /// Gets or sets a value indicating whether [use short tabs].
        /// </summary>
        /// <value><c>true</c> if [use short tabs]; otherwise, <c>false</c>.</value>
        public static bool ShortTabs
        {
            get { return Convert.ToBoolean(Program.GetSetting("ShortTabs", false)); }
            set { Program.SetSetting("ShortTabs", value); }
        }
        #endregion
        #region •- Description Control -•
        /// <summary>
        /// Gets or sets the size of the description font.
        /// </summary>
        /// <value>The size of the description font.</value>
        public static float DescriptionFontSize
        {
            get {
                try
                {
                    return ((float)Convert.ToDouble(Program.GetSetting("DescriptionFontSize", 8.25)));
                }
                catch (FormatException)
                {
                    return 8.25f;
                }
            }
            set { Program.SetSetting("DescriptionFontSize", value); }
        }
        #endregion
        #region •- Filter Control -•
        /// <summary>
        /// Gets or sets the filter limit.
        /// </summary>
        /// <value>The filter limit.</value>
        public static int FilterLimit
        {
            get { return Convert.ToInt32(Program.GetSetting("FilterLimit", 99)); }
            set { Program.SetSetting("FilterLimit", value); }
        }
        #endregion
        #region •- Logs Control -•
        /// <summary>
        /// Gets or sets the maximum log count.
        /// </summary>
        /// <value>The maximum log count.</value>
        public static int MaxLogCount
        {
            get { return Convert.ToInt32(Program.GetSetting("MaxLogCount", 5)); }
            set { Program.SetSetting("MaxLogCount", value); }
        }
        /// <summary>
        /// Gets or sets the TB log count.
        /// </summary>
        /// <value>The TB log count.</value>
        public static int MaxTBLogCount
        {
            get { return Convert.ToInt32(Program.GetSetting("MaxTBLogCount", 50)); }
            set { Program.SetSetting("MaxTBLogCount", value); }
        }
        #endregion
        #endregion
        #region ■■■ Units Settings ■■■
        #region •- General -•
        /// <summary>
        /// Gets or sets a value indicating whether [no advertising].
        /// </summary>
        /// <value><c>true</c> if [no advertising]; otherwise, <c>false</c>.</value>
        public static bool NoAdvertising
        {
            get {
                // The stored key is "Advertising". Changing the key would lose values already
                // saved.
                return (Convert.ToBoolean(Program.GetSetting("Advertising", false)));
            }
            set { Program.SetSetting("Advertising", value); }
        }

        /// <summary>
        /// Gets or sets the distance units.
        /// </summary>
        /// <value>The distance units.</value>
        public static DistanceUnit DistanceUnits
        {
            get {
                try
                {
                    // Parsing ignores case. Any failure, including a name that is not a
                    // DistanceUnit, falls back to MilesFeet.
                    return (DistanceUnit)Enum.Parse(typeof(DistanceUnit), Program.GetSetting("DistanceUnits", DistanceUnit.MilesFeet), true);
                }
                catch
                {
                    return DistanceUnit.MilesFeet;
                }
            }
            set { Program.SetSetting("DistanceUnits", value); }
        }

        /// <summary>
        /// Gets or sets the position format.
        /// </summary>
        /// <value>The position format.</value>
        public static PositionFormat PositionFormat
        {
            // Unlike DistanceUnits, a stored name that cannot be parsed throws here instead of
            // falling back.
            get { return (PositionFormat)(Enum.Parse(typeof(PositionFormat), Program.GetSetting("PositionFormat", PositionFormat.DegreesDecimalMinutes), true)); }
            set { Program.SetSetting("PositionFormat", value); }
        }
        #endregion
        #endregion
        #region ■■■ Location Settings ■■■
        #region •- Home Location -•
        /// <summary>
        /// Held in memory only. HomePosition is never written to the stored settings.
        /// </summary>
        private static Position position = null;
        /// <summary>
        /// Gets or sets the position.
        /// </summary>
        /// <value>The position.</value>
        public static Position HomePosition
        {
            get {
                // Resolved once on first read. Favourite locations changed after that are not
                // picked up until it is reset to null.
                if (position == null)
                {
                    foreach (FavouriteLocation favouriteLocation in FavouriteLocation.GetFavouriteLocations())
                    {
                        // The first favourite marked as default wins.
                        if (favouriteLocation.IsDefault == true)
                        {
                            position = favouriteLocation.Position;
                            break;
                        }
                    }

                    if (position == null)
                    {
                        // Used only when no favourite location is marked as default.
                        position = new Position(51.2, -0.8);
                    }
                }
                return position;
            }
            // Assigning null makes the next read look through the favourite locations again.
            // Nothing here saves the value.
            set { position = value; }
        }
        #endregion

        #region •- GPS -•
        /// <summary>
        /// Gets or sets the GPS com port.
        /// </summary>
        /// <value>The GPS com port.</value>
        public static int GpsComPort
        {
            // With nothing stored this reads as -1.
            get { return Convert.ToInt32(Program.GetSetting("GpsComPort", -1)); }
            set
            {
                Program.SetSetting("GpsComPort", value);
            }
        }
        /// <summary>
        /// Gets or sets the GPS baud rate.
        /// </summary>
        /// <value>The GPS baud rate.</value>
        public static int GpsBaudRate
        {
            get { return Convert.ToInt32(Program.GetSetting("GpsBaudRate", 4800)); }
            set
            {
                Program.SetSetting("GpsBaudRate", value);
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether [GPS display com port textbox].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [GPS display com port textbox]; otherwise, <c>false</c>.
        /// </value>
        public static bool GpsComPortShowTextbox
        {
            get { return Convert.ToBoolean(Program.GetSetting("GpsComPortShowTextbox", false)); }
            set { Program.SetSetting("GpsComPortShowTextbox", value); }
        }
        /// <summary>
        /// Gets or sets a value indicating whether [use the received GPS].
        /// </summary>
        /// <value><c>true</c> if [use the received GPS]; otherwise, <c>false</c>.</value>
        public static bool GpsUseSystemTime
        {
            get { return Convert.ToBoolean(Program.GetSetting("GpsUseSystemTime", true)); }
            set { Program.SetSetting("GpsUseSystemTime", value); }
        }
        /// <summary>
        /// Gets or sets a value indicating whether [GPS is bluetooth].
        /// </summary>
        /// <value><c>true</c> if [GPS is bluetooth]; otherwise, <c>false</c>.</value>
        public static bool GpsIsBluetooth
        {
            get { return Convert.ToBoolean(Program.GetSetting("GpsIsBluetooth", false)); }
            set { Program.SetSetting("GpsIsBluetooth", value); }
        }
        /// <summary>
        /// Gets or sets a value indicating whether [GPS autostart].
        /// </summary>
        /// <value><c>true</c> if [GPS autostart]; otherwise, <c>false</c>.</value>
        public static bool GpsAutostart
        {
            get { return Convert.ToBoolean(Program.GetSetting("GpsAutostart", false)); }
            set { Program.SetSetting("GpsAutostart", value); }
        }
        #endregion
        #endregion
        #region ■■■ Functions Settings ■■■
        #region •- General -•
        /// <summary>
        /// Use the cache final waypoint as the destination in the GPS
        /// </summary>
        public static bool UseCacheFinalWaypoint
        {
            get { return Convert.ToBoolean(Program.GetSetting("UseCacheFinalWaypoint", false)); }
            set { Program.SetSetting("UseCacheFinalWaypoint", value); }
        }
        /// <summary>
        /// Gets or sets a value indicating whether multi positions are initialised to not started.
        /// </summary>
        public static bool InitialiseMultiToNotStarted
        {
            get { return Convert.ToBoolean(Program.GetSetting("InitialiseMultiToNotStarted", false)); }
            set { Program.SetSetting("InitialiseMultiToNotStarted", value); }
        }
        #endregion

        #region •- Find -•
        /// <summary>
        /// Gets or sets the cache list sort index.
        /// </summary>
        /// <value>The cache list sort index.</value>
        public static int CacheListSortIndex
        {
            get { return Convert.ToInt32(Program.GetSetting("CacheListSortIndex", 1)); }
            set { Program.SetSetting("CacheListSortIndex", value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show found caches in cache list].
        /// </summary>
        /// <value><c>true</c> if [show found caches in cache list]; otherwise, <c>false</c>.</value>
        public static bool CacheListShowFound
        {
            get { return Convert.ToBoolean(Program.GetSetting("CacheListShowFound", true)); }
            set { Program.SetSetting("CacheListShowFound", value); }
        }

        /// <summary>
        /// Gets or sets the cache list column widths.
        /// </summary>
        /// <value>The cache list column widths.</value>
        public static string[] CacheListColumnWidths
        {
            get
            {
                string[] defaultWidths = new string[] { "80", "70", "70", "110", "45", "45", "45" };
                // The scaled default is computed only when nothing is stored. Once widths have
                // been saved, they are returned as they are and are not rescaled for a different
                // screen.
                return (Program.GetSetting("CacheListColumnWidths", ScaleFromDefaultDpi(defaultWidths))).Split(',');
            }
            // Saved as one comma-separated string; the getter splits it back on ','.
            set { Program.SetSetting("CacheListColumnWidths", string.Join(",", value)); }
        }

        /// <summary>
        /// Gets or sets the distance at which the cache list notifies.
        /// </summary>
        /// <value>The list notification distance.</value>
        public static double NotifyListDistance
        {
            get
            {
                try
                {
                    return (Convert.ToDouble(Program.GetSetting("NotifyListDistance", 10)));
                }
                catch (FormatException)
                {
                    return 10;
                }
            }
            set { Program.SetSetting("NotifyListDistance", value); }
        }

        /// <summary>
        /// Gets or sets the distance at which the cache details notify.
        /// </summary>
        /// <value>The details notification distance.</value>
        public static double NotifyDetailsDistance
        {
            get
            {
                try
                {
                    return (Convert.ToDouble(Program.GetSetting("NotifyDetailsDistance", 30)));
                }
                catch (FormatException)
                {
                    return 30;
                }
            }
            set { Program.SetSetting("NotifyDetailsDistance", value); }
        }
        #endregion

        #region •- Waypoints -•
        /// <summary>
        /// Gets or sets the waypoints list sort index.
        /// </summary>
        /// <value>The waypoints list sort index.</value>
        public static int WaypointListSortIndex
        {
            get { return Convert.ToInt32(Program.GetSetting("WaypointListSortIndex", 0)); }
            set { Program.SetSetting("WaypointListSortIndex", value); }
        }

        /// <summary>
        /// Gets or sets the waypoints list column widths.
        /// </summary>
        /// <value>The waypoints list column widths.</value>
        public static string[] WaypointListColumnWidths
        {
            get
            {
                string[] defaultWidths = new string[] { "170", "170" };
                // The default is two columns, each 170 at 96 DPI.
                return (Program.GetSetting("WaypointListColumnWidths", ScaleFromDefaultDpi(defaultWidths))).Split(',');
            }
            set { Program.SetSetting("WaypointListColumnWidths", string.Join(",", value)); }
        }
        #endregion

        #region •- Cache Logs -•
        /// <summary>
        /// Gets or sets the cache log list sort index.
        /// </summary>
        /// <value>The cache log list sort index.</value>
        public static int CacheLogListSortIndex
        {
            get { return Convert.ToInt32(Program.GetSetting("CacheLogListSortIndex", 0)); }
            set { Program.SetSetting("CacheLogListSortIndex", value); }
        }

        /// <summary>
        /// Gets or sets the cache log list column widths.
        /// </summary>
        /// <value>The cache log list column widths.</value>
        public static string[] CacheLogListColumnWidths
        {
            get
            {
                // The default is four columns at 96 DPI and is scaled like the other lists.
                string[] defaultWidths = new string[] { "75", "65", "75", "105" };                
                return (Program.GetSetting("CacheLogListColumnWidths", ScaleFromDefaultDpi(defaultWidths))).Split(',');
            }
            set { Program.SetSetting("CacheLogListColumnWidths", string.Join(",", value)); }
        }
        #endregion

        #region •- TB List -•
        /// <summary>
        /// Gets or sets the Travel Bug list sort index.
        /// </summary>
        /// <value>The Travel Bug list sort index.</value>
        public static int TravelBugListSortIndex
        {
            get { return Convert.ToInt32(Program.GetSetting("TravelBugListSortIndex", 0)); }
            set { Program.SetSetting("TravelBugListSortIndex", value); }
        }

        /// <summary>
        /// Gets or sets the Travel Bug list column widths.
        /// </summary>
        /// <value>The Travel Bug list column widths.</value>
        public static string[] TravelBugListColumnWidths
        {
            get
            {
                // The default is seven columns at 96 DPI.
                string[] defaultWidths = new string[] { "65", "45", "45", "45", "45", "45", "45"  };
                return (Program.GetSetting("TravelBugListColumnWidths", ScaleFromDefaultDpi(defaultWidths))).Split(',');
            }
            set { Program.SetSetting("TravelBugListColumnWidths", string.Join(",", value)); }
        }
        #endregion

        #region •- TB Logs -•
        /// <summary>
        /// Gets or sets the Travel Bug log list sort index.
        /// </summary>
        /// <value>The Travel Bug log list sort index.</value>
        public static int TravelBugLogListSortIndex
        {
            get { return Convert.ToInt32(Program.GetSetting("TravelBugLogListSortIndex", 0)); }
            set { Program.SetSetting("TravelBugLogListSortIndex", value); }
        }

        /// <summary>
        /// Gets or sets the Travel Bug log list column widths.
        /// </summary>
        /// <value>The Travel Bug log list column widths.</value>
        public static string[] TravelBugLogListColumnWidths
        {
            get
            {
                // The default is six columns at 96 DPI.
                string[] defaultWidths = new string[] { "75", "45", "65", "65", "95", "75" };
                return (Program.GetSetting("TravelBugLogListColumnWidths", ScaleFromDefaultDpi( defaultWidths))).Split(',');
            }
            set { Program.SetSetting("TravelBugLogListColumnWidths", string.Join(",", value)); }
        }
        #endregion

        #region •- Log/TB Lists -•
        /// <summary>
        /// Gets or sets the cache log tb list sort index.
        /// </summary>
        /// <value>The cache log tb list sort index.</value>
        public static int LogTBListSortIndex
        {
            get { return Convert.ToInt32(Program.GetSetting("LogTBListSortIndex", 0)); }
            set { Program.SetSetting("LogTBListSortIndex", value); }
        }

        /// <summary>
        /// Gets or sets the log tb list column widths.
        /// </summary>
        /// <value>The log tb list column widths.</value>
        public static string[] LogTBListColumnWidths
        {
            get
            {
                // The default is three columns at 96 DPI.
                string[] defaultWidths = new string[] { "45", "80", "80" };
                return (Program.GetSetting("LogTBListColumnWidths", ScaleFromDefaultDpi(defaultWidths))).Split(',');
            }
            set
            {
                Program.SetSetting("LogTBListColumnWidths", string.Join(",", value));
            }
        }
        #endregion

        #region •- Compass -•
        /// <summary>
        /// Gets or sets a value indicating whether [compass is static].
        /// </summary>
        /// <value><c>true</c> if [compass is static]; otherwise, <c>false</c>.</value>
        public static bool CompassStatic
        {
            get { return Convert.ToBoolean(Program.GetSetting("CompassStatic", false)); }
            set { Program.SetSetting("CompassStatic", value); }
        }
        /// <summary>
        /// Gets or sets a value indicating whether [compass north is up].
        /// </summary>
        /// <value><c>true</c> if [compass north is up]; otherwise, <c>false</c>.</value>
        public static bool CompassShowNorth
        {
            get { return Convert.ToBoolean(Program.GetSetting("CompassShowNorth", true)); }
            set { Program.SetSetting("CompassShowNorth", value); }
        }
        /// <summary>
        /// Gets or sets a value indicating whether [show heading].
        /// </summary>
        /// <value><c>true</c> if [show heading]; otherwise, <c>false</c>.</value>
        public static bool CompassShowHeading
        {
            get { return Convert.ToBoolean(Program.GetSetting("CompassShowHeading", true)); }
            set { Program.SetSetting("CompassShowHeading", value); }
        }
        /// <summary>
        /// Gets or sets a value indicating whether [show gps heading].
        /// </summary>
        /// <value><c>true</c> if [show gps heading]; otherwise, <c>false</c>.</value>
        public static bool CompassShowBearing
        {
            get { return Convert.ToBoolean(Program.GetSetting("CompassShowBearing", true)); }
            set { Program.SetSetting("CompassShowBearing", value); }
        }
        #endregion

        #region •- Map -•
        /// <summary>
        /// Gets or sets a value indicating whether [use super zoom].
        /// </summary>
        /// <value><c>true</c> if [use super zoom]; otherwise, <c>false</c>.</value>
        public static bool UseSuperZoom
        {
            get { return Convert.ToBoolean(Program.GetSetting("UseSuperZoom", true)); }
            set { Program.SetSetting("UseSuperZoom", value); }
        }
        /// <summary>
        /// Gets or sets a value indicating whether [display direction line].
        /// </summary>
        /// <value><c>true</c> if [display direction line]; otherwise, <c>false</c>.</value>
        public static bool ShowDirectionLine
        {
            get { return Convert.ToBoolean(Program.GetSetting("ShowDirectionLine", true)); }
            set { Program.SetSetting("ShowDirectionLine", value); }
        }
        /// <summary>
        /// Gets or sets the map session type.
        /// </summary>
        /// <value>The map session type.</value>
        public static int MapSessionType
        {
            // The stored key starts with a lower-case "m". int.Parse throws if the stored text is
            // not an integer.
            get { return ((int.Parse(Program.GetSetting("mapSessionType", 1)))); }
            set { Program.SetSetting("mapSessionType", ((int)(value))); }
        }
        /// <summary>
        /// Gets or sets the map virtual earth map URL.
        /// </summary>
        /// <value>The map virtual earth map URL.</value>
        public static string MapVirtualEarthMapUrl
        {
            // The default is used only when nothing is stored; a stored URL takes its place. The
            // {n} placeholders in all the map URLs must stay in the positions their callers fill.
            get { return (Program.GetSetting("MapVirtualEarthMapUrl", "http://ecn.dynamic.t{3}.tiles.virtualearth.net/comp/ch/{0}?mkt=en-us&it=Z,G,PU,JT,L,LA&n=z&og=51&dd=1&mapa=0&cb=1")); }
            set { Program.SetSetting("MapVirtualEarthMapUrl", value); }
        }
        /// <summary>
        /// Gets or sets the map virtual earth satellite URL.
        /// </summary>
        /// <value>The map virtual earth satellite URL.</value>
        public static string MapVirtualEarthSatelliteUrl
        {
            get { return (Program.GetSetting("MapVirtualEarthSatelliteUrl", "http://ecn.{3}.tiles.virtualearth.net/tiles/a{0}.jpeg?g=39&n=z")); }
            set { Program.SetSetting("MapVirtualEarthSatelliteUrl", value); }
        }
        /// <summary>
        /// Gets or sets the map virtual earth hybrid URL.
        /// </summary>
        /// <value>The map virtual earth hybrid URL.</value>
        public static string MapVirtualEarthHybridUrl
        {
            get { return (Program.GetSetting("MapVirtualEarthHybridUrl", "http://ecn.{3}.tiles.virtualearth.net/tiles/h{0}.jpeg?g=39&n=z")); }
            set { Program.SetSetting("MapVirtualEarthHybridUrl", value); }
        }
        /// <summary>
        /// Gets or sets the map google map URL.
        /// </summary>
        /// <value>The map google map URL.</value>
        public static string MapGoogleMapUrl
        {
            get { return (Program.GetSetting("MapGoogleMapUrl", "http://mt{3}.google.com/vt?n=404&hl=en-gb&lyrs=m@114&z={1}&x={0}-3&s=Gal")); }
            set { Program.SetSetting("MapGoogleMapUrl", value); }
        }
        /// <summary>
        /// Gets or sets the map google satellite URL.
        /// </summary>
        /// <value>The map google satellite URL.</value>
        public static string MapGoogleSatelliteUrl
        {
            get { return (Program.GetSetting("MapGoogleSatelliteUrl", "http://khm{3}.google.com/kh/v=67&hl=en&x={0}-3&z={1}&s=Galil")); }
            set { Program.SetSetting("MapGoogleSatelliteUrl", value); }
        }
        /// <summary>
        /// Gets or sets the map google terrain URL.
        /// </summary>
        /// <value>The map google terrain URL.</value>
        public static string MapGoogleTerrainUrl
        {
            get { return (Program.GetSetting("MapGoogleTerrainUrl", "http://mt{3}.google.com/vt?n=404&v=w2p.110&t=p&x={0}&y={2}&z={1}")); }
            set { Program.SetSetting("MapGoogleTerrainUrl", value); }
        }
        /// <summary>
        /// Gets or sets the map open street map URL.
        /// </summary>
        /// <value>The map open street map URL.</value>
        public static string MapOpenStreetMapUrl
        {
            get { return (Program.GetSetting("MapOpenStreetMapUrl", "http://{3}.tile.openstreetmap.org/{2}/{0}/{1}.png")); }
            set { Program.SetSetting("MapOpenStreetMapUrl", value); }
        }
        /// <summary>
        /// Gets or sets the map custom URL.
        /// </summary>
        /// <value>The map custom URL.</value>
        public static string MapCustomUrl
        {
            get { return (Program.GetSetting("MapCustomUrl", string.Empty)); }
            set { Program.SetSetting("MapCustomUrl", value); }
        }
        /// <summary>
        /// Gets or sets the map tile count.
        /// </summary>
        /// <value>The map tile count.</value>
        public static int MapTileCount
        {
            // A positive "MapTileCount2" overrides "MapTileCount". The setter writes only
            // "MapTileCount", so while MapTileCount2 is above 0, a value set here does not show up
            // on read.
            get { if (int.Parse(Program.GetSetting("MapTileCount2", 0)) > 0)
                    return int.Parse(Program.GetSetting("MapTileCount2", 0));
                return int.Parse(Program.GetSetting("MapTileCount", 9));
            }
            set { Program.SetSetting("MapTileCount", value); }
        }
        /// <summary>
        /// Gets or sets a value indicating whether never delete map tiles.
        /// </summary>
        /// <value><c>true</c> if never delete map tiles; otherwise, <c>false</c>.</value>
        public static bool NeverDeleteMapTiles
        {
            // bool.Parse, unlike Convert.ToBoolean, throws on text other than "True" or "False"
            // (case ignored).
            get { return (bool.Parse(Program.GetSetting("NeverDeleteMapTiles", false))); }
            set { Program.SetSetting("NeverDeleteMapTiles", value); }
        }

        #region •- LiveMap Colours -•
        /// <summary>
        /// Three cases: nothing stored gives the caller's default, int.MinValue gives Transparent,
        /// and any other int is read as a packed ARGB value.
        /// </summary>
        private static Color GetSettingColour(string name, Color defaultColour)
        {
            // Checking for empty first means a colour that was never set gets its default instead
            // of throwing in int.Parse.
            if (Program.GetSetting(name, string.Empty) == string.Empty) return defaultColour;

            int val = int.Parse(Program.GetSetting(name));
            // int.MinValue marks Transparent; SetSettingColour writes it.
            if (val == int.MinValue) return Color.Transparent;
            return Color.FromArgb(val);
        }

        private static void SetSettingColour(string name, Color colour)
        {
            // Transparent is written as the int.MinValue marker, not as its ARGB value, so
            // GetSettingColour can tell it apart.
            if (colour == Color.Transparent)
            {
                Program.SetSetting(name, int.MinValue);
                return;
            }
            // ToArgb keeps the alpha byte, so the colour reads back with the same transparency.
            Program.SetSetting(name, colour.ToArgb());
        }

        /// <summary>
        /// Gets or sets the color of the track.
        /// </summary>
        /// <value>The color of the track.</value>
        public static Color TrackColor
        {
            get { return GetSettingColour("TrackColor", Color.Orange); }
            set { SetSettingColour("TrackColor", value); }
        }
        /// <summary>
        /// Gets or sets the color of the position1.
        /// </summary>
        /// <value>The color of the position1.</value>
        public static Color PositionColor1
        {
            get { return GetSettingColour("PositionColor1", Color.Yellow); }
            set { SetSettingColour("PositionColor1", value); }
        }
        /// <summary>
        /// Gets or sets the color of the position2.
        /// </summary>
        /// <value>The color of the position2.</value>
        public static Color PositionColor2
        {
            get { return GetSettingColour("PositionColor2", Color.Orange); }
            set { SetSettingColour("PositionColor2", value); }
        }
        /// <summary>
        /// Gets or sets the color of the position3.
        /// </summary>
        /// <value>The color of the position3.</value>
        public static Color PositionColor3
        {
            get { return GetSettingColour("PositionColor3", Color.Red); }
            set { SetSettingColour("PositionColor3", value); }
        }
        /// <summary>
        /// Gets or sets the color of the found cache.
        /// </summary>
        /// <value>The color of the found cache.</value>
        public static Color FoundColor
        {
            get { return GetSettingColour("FoundColor", Color.Gray); }
            set { SetSettingColour("FoundColor", value); }
        }
        /// <summary>
        /// Gets or sets the found back colour.
        /// </summary>
        /// <value>The found back colour.</value>
        public static Color FoundBackColor
        {
            // With nothing stored, a background colour reads as Transparent.
            get { return GetSettingColour("FoundBackColor", Color.Transparent); }
            set { SetSettingColour("FoundBackColor", value); }
        }
        /// <summary>
        /// Gets or sets the color of the remaining cache.
        /// </summary>
        /// <value>The color of the remaining cache.</value>
        public static Color RemainingColor
        {
            get { return GetSettingColour("RemainingColor", Color.Blue); }
            set { SetSettingColour("RemainingColor", value); }
        }
        /// <summary>
        /// Gets or sets the color of the remaining back.
        /// </summary>
        /// <value>The color of the remaining back.</value>
        public static Color RemainingBackColor
        {
            get { return GetSettingColour("RemainingBackColor", Color.Transparent); }
            set { SetSettingColour("RemainingBackColor", value); }
        }
        /// <summary>
        /// Gets or sets the color of the current cache.
        /// </summary>
        /// <value>The color of the current cache.</value>
        public static Color CurrentColor
        {
            get { return GetSettingColour("CurrentColor", Color.Red); }
            set { SetSettingColour("CurrentColor", value); }
        }
        /// <summary>
        /// Gets or sets the color of the current back.
        /// </summary>
        /// <value>The color of the current back.</value>
        public static Color CurrentBackColor
        {
            get { return GetSettingColour("CurrentBackColor", Color.Transparent); }
            set { SetSettingColour("CurrentBackColor", value); }
        }
        /// <summary>
        /// Gets or sets the color of the waypoint.
        /// </summary>
        /// <value>The color of the waypoint.</value>
        public static Color WaypointColor
        {
            get { return GetSettingColour("WaypointColor", Color.Green); }
            set { SetSettingColour("WaypointColor", value); }
        }
        /// <summary>
        /// Gets or sets the waypoint back colour.
        /// </summary>
        /// <value>The waypoint back colour.</value>
        public static Color WaypointBackColor
        {
            get { return GetSettingColour("WaypointBackColor", Color.Transparent); }
            set { SetSettingColour("WaypointBackColor", value); }
        }
        #endregion
        #endregion
        #endregion
        #region ■■■ Import Settings ■■■
        #region •- General -•
        /// <summary>
        /// Gets or sets the web timeout (in minutes).
        /// </summary>
        /// <value>The web timeout.</value>
        public static int WebTimeout
        {
            // The key is lower-case "webTimeout", and the value is in minutes; for example, 30
            // means half an hour.
            get { return ((int.Parse(Program.GetSetting("webTimeout", 30)))); }
            set { Program.SetSetting("webTimeout", ((int)(value))); }
        }
        #endregion

        #region •- Status -•
        /// <summary>
        /// Gets or sets a value indicating whether [search found].
        /// </summary>
        /// <value><c>true</c> if [search found]; otherwise, <c>false</c>.</value>
        public static CheckState ImportFound
        {
            get { return (CheckState)Enum.ToObject(typeof(CheckState), Convert.ToInt32(Program.GetSetting("ImportFound", (int)CheckState.Indeterminate))); }
            set { Program.SetSetting("ImportFound", ((int)value)); }
        }
        /// <summary>
        /// Gets or sets the state of the search disabled.
        /// </summary>
        /// <value>The state of the search disabled.</value>
        public static CheckState ImportDisabled
        {
            get { return (CheckState)Enum.ToObject(typeof(CheckState), Convert.ToInt32(Program.GetSetting("ImportDisabled", (int)CheckState.Indeterminate))); }
            set { Program.SetSetting("ImportDisabled", ((int)value)); }
        }
        /// <summary>
        /// Gets or sets the state of the search archived.
        /// </summary>
        /// <value>The state of the search archived.</value>
        public static CheckState ImportArchived
        {
            get { return (CheckState)Enum.ToObject(typeof(CheckState), Convert.ToInt32(Program.GetSetting("ImportArchived", (int)CheckState.Indeterminate))); }
            set { Program.SetSetting("ImportArchived", ((int)value)); }
        }
        #endregion

        #region •- Cache -•
        /// <summary>
        /// Gets or sets the terrain.
        /// </summary>
        /// <value>The terrain.</value>
        public static int ImportTerrain
        {
            get {
                int terrain = Convert.ToInt32(Program.GetSetting("ImportTerrain", 5));
                if (terrain < 1 || terrain > 5) terrain = 5;
                return terrain;
            }
            set { Program.SetSetting("ImportTerrain", value); }
        }
        /// <summary>
        /// Gets or sets the difficulty.
        /// </summary>
        /// <value>The difficulty.</value>
        public static int ImportDifficulty
        {
            get
            {
                int difficulty = Convert.ToInt32(Program.GetSetting("ImportDifficulty", 5));
                if (difficulty < 1 || difficulty > 5) difficulty = 5;
                return difficulty;
            }
            set { Program.SetSetting("ImportDifficulty", value); }
        }
        /// <summary>
        /// Gets or sets a value indicating whether [fast mode].
        /// </summary>
        /// <value><c>true</c> if [fast mode]; otherwise, <c>false</c>.</value>
        public static bool ImportFastMode
        {
            // The stored key starts with a lower-case "i".
            get { return Convert.ToBoolean(Program.GetSetting("importFastMode", false)); }
            set { Program.SetSetting("importFastMode", value); }
        }
        /// <summary>
        /// Gets or sets a value indicating whether [import maps].
        /// </summary>
        /// <value><c>true</c> if [import maps]; otherwise, <c>false</c>.</value>
        public static bool ImportDownloadMaps
        {
            get { return Convert.ToBoolean(Program.GetSetting("ImportDownloadMaps", true)); }
            set { Program.SetSetting("ImportDownloadMaps", value); }
        }
        /// <summary>
        /// Gets or sets a value indicating whether [import attributes].
        /// </summary>
        /// <value><c>true</c> if [import attributes]; otherwise, <c>false</c>.</value>
        public static bool ImportDownloadAttributes
        {
            get { return Convert.ToBoolean(Program.GetSetting("ImportDownloadAttributes", true)); }
            set { Program.SetSetting("ImportDownloadAttributes", value); }
        }
        /// <summary>
        /// Gets or sets a value indicating whether [import logs].
        /// </summary>
        /// <value><c>true</c> if [import logs]; otherwise, <c>false</c>.</value>
        public static bool ImportDownloadLogs
        {
            get { return Convert.ToBoolean(Program.GetSetting("ImportDownloadLogs", false)); }
            set { Program.SetSetting("ImportDownloadLogs", value); }
        }
        /// <summary>
        /// Gets or sets a value indicating whether [import spoilers].
        /// </summary>
        /// <value><c>true</c> if [import spoilers]; otherwise, <c>false</c>.</value>
        public static bool ImportDownloadSpoilers
        {
            get { return Convert.ToBoolean(Program.GetSetting("ImportDownloadSpoilers", false)); }
            set { Program.SetSetting("ImportDownloadSpoilers", value); }
        }
        /// <summary>
        /// Gets or sets a value indicating whether [import Travel Bugs].
        /// </summary>
        /// <value><c>true</c> if [import Travel Bugs]; otherwise, <c>false</c>.</value>
        public static bool ImportDownloadTravelBugs
        {
            get { return Convert.ToBoolean(Program.GetSetting("ImportDownloadTravelBugs", false)); }
            set { Program.SetSetting("ImportDownloadTravelBugs", value); }
        }
        /// <summary>
        /// Gets or sets a value indicating whether [skip existing caches].
        /// </summary>
        /// <value><c>true</c> if [skip existing caches]; otherwise, <c>false</c>.</value>
        public static bool ImportSkipExisting
        {
            get { return Convert.ToBoolean(Program.GetSetting("ImportSkipExisting", true)); }
            set { Program.SetSetting("ImportSkipExisting", value); }
        }
        /// <summary>
        /// Gets or sets the distance.
        /// </summary>
        /// <value>The distance.</value>
        public static int ImportDistance
        {
            get { return Convert.ToInt32(Program.GetSetting("ImportDistance", 999)); }
            set { Program.SetSetting("ImportDistance", value); }
        }
        /// <summary>
        /// Gets or sets the import placed date.
        /// </summary>
        /// <value>The import placed date.</value>
        public static DateTime ImportPlacedDate
        {
            // The default text is parsed with Convert.ToDateTime. The setter stores whatever text
            // form SetSetting writes for a DateTime, and that text must parse back here.
            get { return Convert.ToDateTime(Program.GetSetting("ImportPlacedDate", "2000-01-01")); }
            set { Program.SetSetting("ImportPlacedDate", value); }
        }
        /// <summary>
        /// Gets or sets the import cache count.
        /// </summary>
        /// <value>The import cache count.</value>
        public static int ImportCacheCount
        {
            get { return Convert.ToInt32(Program.GetSetting("ImportCacheCount", 20)); }
            set { Program.SetSetting("ImportCacheCount", value); }
        }
        /// <summary>
        /// Gets or sets the import cache category id.
        /// </summary>
        /// <value>The import cache category id.</value>
        public static int ImportCacheCategoryId
        {
            get { return Convert.ToInt32(Program.GetSetting("ImportCacheCategoryId", -1)); }
            set { Program.SetSetting("ImportCacheCategoryId", value); }
        }
        #endregion

        #region •- Files -•
        /// <summary>
        /// Gets or sets the export gpx folder.
        /// </summary>
        /// <value>The export gpx folder.</value>
        public static string ExportGpxFolder
        {
            get { return Convert.ToString(Program.GetSetting("ExportGpxFolder", string.Empty)); }
            set { Program.SetSetting("ExportGpxFolder", value); }
        }
        /// <summary>
        /// Gets or sets the export ov2 folder.
        /// </summary>
        /// <value>The export ov2 folder.</value>
        public static string ExportOv2Folder
        {
            get { return Convert.ToString(Program.GetSetting("ExportOv2Folder", string.Empty)); }
            set { Program.SetSetting("ExportOv2Folder", value); }
        }
        /// <summary>
        /// Gets or sets the export track folder.
        /// </summary>
        /// <value>The export track folder.</value>
        public static string ExportTrackFolder
        {
            get { return Convert.ToString(Program.GetSetting("ExportTrackFolder", string.Empty)); }
            set { Program.SetSetting("ExportTrackFolder", value); }
        }
        #endregion
        #endregion

        /// <summary>
        /// Saves this instance.
        /// </summary>
        public static void Save()
        {
            // The setters above only change the settings held by Program. They are written out
            // when this method is called.
            Program.SaveSettings();
        }

        /// <summary>
        /// Scales the values from the default DPI to the screen dpi.
        /// </summary>
        /// <param name="widths">The widths.</param>
        /// <returns></returns>
        private static string ScaleFromDefaultDpi(string[] widths)
        {
            // The screen's scaling dimensions; 96 DPI is the base that the default widths were
            // laid out for.
            SizeF currentSize = Program.AutoScaleDimensions;

            // At 96 DPI the widths are returned unchanged.
            if (currentSize.Width != 96)
            {
                for (int i = 0; i < widths.Length; i++)
                {
                    // This changes the caller's array. The maths is done in float and rounded by
                    // the "0" format: 80 at 192 DPI gives "160", and 80 at 128 DPI gives 106.67,
                    // so "107".
                    widths[i] = ((int.Parse(widths[i]) * Program.AutoScaleDimensions.Width / 96).ToString("0"));
                }
            }
            // Comma-joined to match the form the column-width setters store.
            return string.Join(",", widths);
        }        
    }
}
