/*
 * Gives typed access to the application's persisted preferences. Each static property turns the
 * string from Program.GetSetting into a bool, int, double, enum, Color, path or string array,
 * supplying a default when the key is absent; each setter hands the value to Program.SetSetting.
 * Nothing is cached here, so every read goes to Program and sees the latest set. Some reads have
 * side effects: the DataFolder and MapFolder getters create a default directory and store its path
 * the first time. Changing CurrentFolder clears Program's folder caches, and Save asks Program to
 * write everything out.
 */
using System;
using System.IO;
using System.Drawing;
using Ixrinex.Gps;
using Brarira.Framework;

namespace Ixrinex.GeoScout
{
    /// <summary>
    /// Parsing is strict throughout. int.Parse and double.Parse throw FormatException on a stored
    /// value that is not a number, and Convert.ToBoolean accepts only "True" or "False" in any
    /// case. A bad stored value therefore makes the property throw instead of falling back to its
    /// default.
    /// </summary>
    public static class Settings
    {
        /// <summary>
        /// Stored as the enum's integer value, default 0. The getter casts whatever integer is
        /// stored, so a number with no matching Function member comes back as that raw value
        /// instead of failing.
        /// </summary>
        public static Function StartupFunction
        {
            get { return (Function)int.Parse( Program.GetSetting("StartupFunction", 0) ); }
            set { Program.SetSetting("StartupFunction", (int)value); }
        }
        public static string DataFolder
        {
            // Lazy default: when nothing is stored, the "Data" subfolder of Program.Location is
            // used, created on disk if missing, and written back, so later reads skip this branch.
            // A stored path is returned as is, without checking that it exists.
            get 
            {
                string path = Program.GetSetting("DataFolder", string.Empty);
                // An empty string means unset, because string.Empty is the default handed to
                // GetSetting.
                if (path == string.Empty)
                {
                    path = Path.Combine(Program.Location, "Data");
                    if (!Directory.Exists(path)) Directory.CreateDirectory(path);
                    Program.SetSetting("DataFolder", path);
                }
                return path;
            }
            set { Program.SetSetting("DataFolder", value); }
        }
        public static string MapFolder
        {
            // Same lazy pattern as DataFolder, using a "Maps" subfolder of Program.Location.
            get
            {
                string path = Program.GetSetting("MapFolder", string.Empty);
                if (path == string.Empty)
                {
                    path = Path.Combine(Program.Location, "Maps");
                    if (!Directory.Exists(path)) Directory.CreateDirectory(path);
                    Program.SetSetting("MapFolder", path);
                }
                return path;
            }
            set { Program.SetSetting("MapFolder", value); }
        }
        public static string CurrentFolder
        {
            // Falls back to DataFolder both when nothing is stored and when the stored folder no
            // longer exists. The fallback is not written back, so the stored key keeps its old
            // value, although reading DataFolder may store that key's own default.
            get
            {
                string result = Program.GetSetting("CurrentFolder", string.Empty);
                if (result == string.Empty || !Directory.Exists(result)) result = DataFolder;
                return result;
            }
            set
            {
                // Compares against the effective folder, not the stored key. For example, if the
                // stored folder was removed, the effective value is DataFolder; assigning
                // DataFolder's path then keeps the caches even though the stored key changes. Any
                // other new path sets Program.CurrentFolderCaches to null before the setting is
                // stored.
                if (CurrentFolder != value) Program.CurrentFolderCaches = null;
                Program.SetSetting("CurrentFolder", value);
            }
        }
        public static bool AllowAccessToGeocachingWeb
        {
            get { return Convert.ToBoolean(Program.GetSetting("AllowAccessToGeocachingWeb", false)); }
            set { Program.SetSetting("AllowAccessToGeocachingWeb", value); }
        }
        public static bool AllowAccessToOsgbMapWeb
        {
            get { return Convert.ToBoolean(Program.GetSetting("AllowAccessToOsgbMapWeb", false)); }
            set { Program.SetSetting("AllowAccessToOsgbMapWeb", value); }
        }
        /// <summary>
        /// Convert.ToString on the returned string passes it through unchanged; both credentials
        /// default to an empty string.
        /// </summary>
        public static string Username
        {
            get { return Convert.ToString(Program.GetSetting("Username", string.Empty)); }
            set { Program.SetSetting("Username", value); }
        }
        public static string Password
        {
            get { return Convert.ToString(Program.GetSetting("Password", string.Empty)); }
            set { Program.SetSetting("Password", value); }
        }
        /// <summary>
        /// These addresses are read-only here. Each returns the stored value when one exists,
        /// otherwise the built-in address, and only code calling Program.SetSetting with the same
        /// key can override it.
        /// </summary>
        public static string LoginUrl
        { get { return Program.GetSetting("LoginUrl", "http://www.geocaching.com/login/default.aspx"); } }
        public static string SearchUrl
        { get { return Program.GetSetting("SearchUrl", "http://www.geocaching.com/seek/nearest.aspx"); } }
        public static string CacheUrl
        { get { return Program.GetSetting("CacheUrl", "http://www.geocaching.com/seek/cache_details.aspx"); } }
        public static string CacheLogUrl
        { get { return Program.GetSetting("CacheLogUrl", "http://www.geocaching.com/seek/log.aspx"); } }
        public static string TravelBugUrl
        { get { return Program.GetSetting("TravelBugUrl", "http://www.geocaching.com/track/details.aspx"); } }
        public static string TravelBugLogUrl
        { get { return Program.GetSetting("TravelBugLogUrl", "http://www.geocaching.com/track/log.aspx"); } }
        public static string TravelBugMapUrl
        { get { return Program.GetSetting("TravelBugMapUrl", "http://www.geocaching.com/track/map.aspx"); } }
        public static string OsgbMapUrl
        { get { return Program.GetSetting("OsgbMapUrl", "http://www.streetmap.co.uk/newmap.srf"); } }
        public static string TopozoneMapUrl
        { get { return Program.GetSetting("TopozoneMapUrl", "http://www.topozone.com"); } }

        public static bool NoDisclaimer
        {
            get { return Convert.ToBoolean(Program.GetSetting("NoDisclaimer", false)); }
            set { Program.SetSetting("NoDisclaimer", value); }
        }
        public static bool ShortTabs
        {
            get { return Convert.ToBoolean(Program.GetSetting("ShortTabs", false)); }
            set { Program.SetSetting("ShortTabs", value); }
        }
        public static DistanceUnit DistanceUnits
        {
            // Enum.Parse with ignoreCase true accepts either a member name or a numeric string, so
            // the stored value works in either form; anything else throws ArgumentException.
            // Default is Miles.
            get { return (DistanceUnit)Enum.Parse(typeof(DistanceUnit), Program.GetSetting("DistanceUnits", DistanceUnit.Miles), true); }
            set { Program.SetSetting("DistanceUnits", value); }
        }
        public static PositionFormat PositionFormat 
        {
            // Parsed the same way as DistanceUnits. HomePosition also reads this value each time
            // it builds a Position.
            get { return (PositionFormat)Enum.Parse(typeof(PositionFormat), Program.GetSetting("PositionFormat", PositionFormat.DegreesMinutesSeconds), true); }
            set { Program.SetSetting("PositionFormat", value); }
        }
        public static Position HomePosition 
        {
            get
            {
                // Both coordinates are parsed and, in the setter, formatted with
                // Program.CultureInfo's number format, so the decimal separator written is the one
                // read back. Defaults are 51.2 and -0.8.
                double lat = double.Parse(Program.GetSetting("HomeLatitude", "51.2"), Program.CultureInfo.NumberFormat);
                double lon = double.Parse(Program.GetSetting("HomeLongitude", "-0.8"), Program.CultureInfo.NumberFormat);
                // Uses the current PositionFormat, so changing that setting changes how the next
                // read builds the home position.
                return new Position(PositionFormat, lat, lon);
            }
            set
            {
                // Only latitude and longitude are stored, not the format, because the getter
                // reapplies PositionFormat.
                Program.SetSetting("HomeLatitude", value.Latitude.ToString(Program.CultureInfo.NumberFormat));
                Program.SetSetting("HomeLongitude", value.Longitude.ToString(Program.CultureInfo.NumberFormat));
            }
        }
        public static int GpsComPort
        {
            // Serial link defaults: port 1 at 4800 baud, with system time used by default and
            // Bluetooth off.
            get { return Convert.ToInt32(Program.GetSetting("GpsComPort", 1)); }
            set { Program.SetSetting("GpsComPort", value); }
        }
        public static int GpsBaudRate
        {
            get { return Convert.ToInt32(Program.GetSetting("GpsBaudRate", 4800)); }
            set { Program.SetSetting("GpsBaudRate", value); }
        }
        public static bool GpsComPortShowTextbox
        {
            get { return Convert.ToBoolean(Program.GetSetting("GpsComPortShowTextbox", false)); }
            set { Program.SetSetting("GpsComPortShowTextbox", value); }
        }
        public static bool GpsUseSystemTime
        {
            get { return Convert.ToBoolean(Program.GetSetting("GpsUseSystemTime", true)); }
            set { Program.SetSetting("GpsUseSystemTime", value); }
        }
        public static bool GpsIsBluetooth
        {
            get { return Convert.ToBoolean(Program.GetSetting("GpsIsBluetooth", false)); }
            set { Program.SetSetting("GpsIsBluetooth", value); }
        }
        
        public static int CacheListSortIndex
        {
            // The cache list defaults to sort column 1; the other list sort indexes below default
            // to 0.
            get { return Convert.ToInt32(Program.GetSetting("CacheListSortIndex", 1)); }
            set { Program.SetSetting("CacheListSortIndex", value); }
        }
        public static bool CacheListShowFound
        {
            get { return Convert.ToBoolean(Program.GetSetting("CacheListShowFound", true)); }
            set { Program.SetSetting("CacheListShowFound", value); }
        }
        public static string[] CacheListColumnWidths
        {
            get 
            { 
                // Returns one string per column, split on commas, and callers parse the numbers.
                // When Program.AutoScaleDimensions.Width is exactly 192, every default width is
                // doubled (100 becomes 200). Any other width gets the unscaled set, and a stored
                // value overrides both without rescaling.
                string widths = "100,30,30,35,60,60,60";
                if (Program.AutoScaleDimensions.Width == 192f) widths = "200,60,60,70,120,120,120";
                return Program.GetSetting("CacheListColumnWidths", widths).Split(','); 
            }
            // Joins with commas, the inverse of the getter's Split. An entry that contains a comma
            // would come back as two columns on the next read.
            set { Program.SetSetting("CacheListColumnWidths", string.Join(",", value)); }
        }
        public static int WaypointListSortIndex
        {
            get { return Convert.ToInt32(Program.GetSetting("WaypointListSortIndex", 0)); }
            set { Program.SetSetting("WaypointListSortIndex", value); }
        }
        public static string[] WaypointListColumnWidths
        {
            get 
            { 
                // Two columns: 140 each, or 280 at the doubled scale.
                string widths = "140,140";
                if (Program.AutoScaleDimensions.Width == 192f) widths = "280,280";
                return Program.GetSetting("WaypointListColumnWidths", widths).Split(',');
            }
            set { Program.SetSetting("WaypointListColumnWidths", string.Join(",", value)); }
        }
        public static int CacheLogListSortIndex
        {
            get { return Convert.ToInt32(Program.GetSetting("CacheLogListSortIndex", 0)); }
            set { Program.SetSetting("CacheLogListSortIndex", value); }
        }
        public static string[] CacheLogListColumnWidths
        {
            get 
            { 
                // Four columns; same scaling rule as the cache list.
                string widths = "50,80,50,200";
                if (Program.AutoScaleDimensions.Width == 192f) widths = "100,180,100,400";
                return Program.GetSetting("CacheLogListColumnWidths", widths).Split(',');
            }
            set { Program.SetSetting("CacheLogListColumnWidths", string.Join(",", value)); }
        }
        public static int TravelBugListSortIndex
        {
            get { return Convert.ToInt32(Program.GetSetting("TravelBugListSortIndex", 0)); }
            set { Program.SetSetting("TravelBugListSortIndex", value); }
        }
        public static string[] TravelBugListColumnWidths
        {
            get 
            { 
                // Five columns; same scaling rule.
                string widths = "80,80,60,60,60";
                if (Program.AutoScaleDimensions.Width == 192f) widths = "160,160,120,120,120";
                return Program.GetSetting("TravelBugListColumnWidths", widths).Split(','); 
            }
            set { Program.SetSetting("TravelBugListColumnWidths", string.Join(",", value)); }
        }
        public static int TravelBugLogListSortIndex
        {
            get { return Convert.ToInt32(Program.GetSetting("TravelBugLogListSortIndex", 0)); }
            set { Program.SetSetting("TravelBugLogListSortIndex", value); }
        }
        public static string[] TravelBugLogListColumnWidths
        {
            get 
            { 
                // Six columns; same scaling rule.
                string widths = "50,60,80,80,120,50";
                if (Program.AutoScaleDimensions.Width == 192f) widths = "100,120,160,160,240,100";
                return Program.GetSetting("TravelBugLogListColumnWidths", widths).Split(','); 
            }
            set { Program.SetSetting("TravelBugLogListColumnWidths", string.Join(",", value)); }
        }
        public static double MapZoomLevel
        {
            // Parsed with the thread's current culture, not Program.CultureInfo as in
            // HomePosition; default 100.
            get { return double.Parse(Program.GetSetting("MapZoomLevel", "100")); }
            set { Program.SetSetting("MapZoomLevel", value); }
        }
        public static bool MapShowTiles
        {
            get { return Convert.ToBoolean(Program.GetSetting("MapShowTiles", true)); }
            set { Program.SetSetting("MapShowTiles", value); }
        }
        public static bool CompassStatic
        {
            get { return Convert.ToBoolean(Program.GetSetting("CompassStatic", false)); }
            set { Program.SetSetting("CompassStatic", value); }
        }
        public static bool CompassShowNorth
        {
            // North, heading and bearing markers all default to shown, and the compass defaults to
            // not static.
            get { return Convert.ToBoolean(Program.GetSetting("CompassShowNorth", true)); }
            set { Program.SetSetting("CompassShowNorth", value); }
        }
        public static bool CompassShowHeading
        {
            get { return Convert.ToBoolean(Program.GetSetting("CompassShowHeading", true)); }
            set { Program.SetSetting("CompassShowHeading", value); }
        }
        public static bool CompassShowBearing
        {
            get { return Convert.ToBoolean(Program.GetSetting("CompassShowBearing", true)); }
            set { Program.SetSetting("CompassShowBearing", value); }
        }
        public static int MapTileCount
        {
            get 
            { 
                // A positive OsgbMapTileCount takes precedence: with OsgbMapTileCount 4, the
                // result is 4 whatever MapTileCount holds. Zero or a negative value falls through
                // to MapTileCount, default 9. The setter writes only MapTileCount, so while the
                // other key is positive, a value set here is not what the getter returns.
                if (int.Parse(Program.GetSetting("OsgbMapTileCount", 0)) > 0) return int.Parse(Program.GetSetting("OsgbMapTileCount", 0));
                return int.Parse(Program.GetSetting("MapTileCount", 9)); 
            }
            set { Program.SetSetting("MapTileCount", value); }
        }
        public static Color TrackColor
        {
            // Colors are stored as the signed 32-bit ARGB integer. FromArgb rebuilds an unnamed
            // Color, so the result has Orange's channel values but is not equal to Color.Orange
            // under ==. Compare such colors through ToArgb.
            get { return Color.FromArgb(int.Parse(Program.GetSetting("TrackColor", Color.Orange.ToArgb()))); }
            set { Program.SetSetting("TrackColor", value.ToArgb()); }
        }
        public static Color PositionColor1
        {
            // The three position colors default to yellow, orange and red, in that order.
            get { return Color.FromArgb(int.Parse(Program.GetSetting("PositionColor1", Color.Yellow.ToArgb()))); }
            set { Program.SetSetting("PositionColor1", value.ToArgb()); }
        }
        public static Color PositionColor2
        {
            get { return Color.FromArgb(int.Parse(Program.GetSetting("PositionColor2", Color.Orange.ToArgb()))); }
            set { Program.SetSetting("PositionColor2", value.ToArgb()); }
        }
        public static Color PositionColor3
        {
            get { return Color.FromArgb(int.Parse(Program.GetSetting("PositionColor3", Color.Red.ToArgb()))); }
            set { Program.SetSetting("PositionColor3", value.ToArgb()); }
        }
        public static Color FoundColor
        {
            // The found, remaining, current and waypoint colors follow the same ARGB round trip.
            get { return Color.FromArgb(int.Parse(Program.GetSetting("FoundColor", Color.Gray.ToArgb()))); }
            set { Program.SetSetting("FoundColor", value.ToArgb()); }
        }
        public static Color RemainingColor
        {
            get { return Color.FromArgb(int.Parse(Program.GetSetting("RemainingColor", Color.Blue.ToArgb()))); }
            set { Program.SetSetting("RemainingColor", value.ToArgb()); }
        }
        public static Color CurrentColor
        {
            get { return Color.FromArgb(int.Parse(Program.GetSetting("CurrentColor", Color.Red.ToArgb()))); }
            set { Program.SetSetting("CurrentColor", value.ToArgb()); }
        }
        public static Color WaypointColor
        {
            get { return Color.FromArgb(int.Parse(Program.GetSetting("WaypointColor", Color.Green.ToArgb()))); }
            set { Program.SetSetting("WaypointColor", value.ToArgb()); }
        }
        public static int JpgQuality
        {
            // Default 70; the number is returned as stored, with no range applied here.
            get { return int.Parse(Program.GetSetting("JpgQuality", 70)); }
            set { Program.SetSetting("JpgQuality", value); }
        }
        public static int WebTimeout
        {
            // Default 30, stored as an integer count.
            get { return int.Parse(Program.GetSetting("WebTimeout", 30)); }
            set { Program.SetSetting("WebTimeout", value); }
        }
        public static bool TilesConverted
        {
            // Boolean flag, default false, with the same strict parsing as the other flags.
            get { return Convert.ToBoolean(Program.GetSetting("TilesConverted", false)); }
            set { Program.SetSetting("TilesConverted", value); }
        }
        
        /// <summary>
        /// Setters only pass values to Program.SetSetting; this is the one member that asks Program
        /// to save the settings.
        /// </summary>
        public static void Save() { Program.SaveSettings(); }
    }
}
