/*
 * Represents one geocache stored as a GPX file named after its code, and moves its data between
 * that file, a listing web page, imported .loc and .gpx files and search-result pages. Loading
 * from a file takes the first wpt element as the cache and any later ones as secondary waypoints,
 * while logs are read only when Logs is first used. Save writes the whole cache back as GPX and
 * then refreshes the matching entry in Program.CurrentFolderCaches. The import paths reuse one
 * instance: for each record they call Initialise, fill the fields, may refresh them with
 * LoadFromWeb, and then call Save. Distance and bearing are measured from a chosen reference point
 * and converted to the unit set in Settings.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using Ixrinex.Gps;
namespace Ixrinex.GeoScout
{
    public partial class Cache
    {

        /// <summary>
        /// The cache code, which names the GPX file (code plus ".gpx"). Initialise clears it, so
        /// every loader sets it again after calling Initialise.
        /// </summary>
        private string _code;
        private string _name;
        private string _owner;
        private string _shortDescription;
        /// <summary>
        /// Long description without the trailing comments; the setter moves any part after a '|'
        /// into _comments, and Save joins the two again.
        /// </summary>
        private string _longDescription;
        private bool _available;
        private bool _archived;
        /// <summary>
        /// The user's own notes, stored after the first '|' of the saved long description; empty
        /// when there are none.
        /// </summary>
        private string _comments;
        /// <summary>
        /// Listing URL as read from a file. When it is null or empty, the Url property builds a
        /// link from the code, but Save writes this raw value.
        /// </summary>
        private string _url;
        /// <summary>
        /// Hint text as stored; EncryptedHints returns it with each letter rotated by 13.
        /// </summary>
        private string _hints;
        private Position _position;
        private double _difficulty;
        private double _terrain;
        private DateTime _dateHidden;
        private string _state;
        private string _country;
        private string _container;
        private CacheType _type;
        /// <summary>
        /// DateTime.MinValue means not found; Save writes the extra found log only when the date
        /// differs from it.
        /// </summary>
        private DateTime _dateFound;
        /// <summary>
        /// Directory that holds the GPX file. It is empty after Initialise, and Save then uses
        /// Settings.CurrentFolder.
        /// </summary>
        private string _folder;
	/// <summary>
	/// Secondary waypoints; null until the Waypoints property creates an empty list.
	/// </summary>
	private List<Waypoint> _waypoints;
	/// <summary>
	/// Logs; null until the first read of Logs loads them from the saved file, or until the private
	/// GetLogsFromWeb replaces the list.
	/// </summary>
	private List<CacheLog> _logs;
        /// <summary>
        /// Progress window shared by LoadFromWeb, the public GetLogsFromWeb and the private
        /// GetLogsFromWeb(string); the caller must create and show it before the private method
        /// increments it.
        /// </summary>
        private Brarira.Framework.Forms.Progress _progress;

        /// <summary>
        /// Builds an empty cache with the defaults from Initialise; nothing is read from disk.
        /// </summary>
        public Cache()
        {
            Initialise();
        }

        /// <summary>
        /// Loads the cache from code + ".gpx" in Settings.CurrentFolder. It throws
        /// ApplicationException when the code does not give a file name inside that folder or when
        /// the file is missing.
        /// </summary>
        public Cache(string code)
        {
            _code = code;
            LoadFromFile();
        }

        #region Properties

        public string Code 
        {
	        get 
	        {
            return _code;
	        }
         	set 
	        {
            _code = value;
	        }
        }

        public string Name 
        {
	        get 
	        {
            return _name;
	        }
         	set 
	        {
            _name = value;
	        }
        }

        public string Owner 
        {
	        get 
	        {
            return _owner;
	        }
         	set 
	        {
                _owner = value;
	        }
        }

        public string ShortDescription
        {
	        get 
	        {
            return _shortDescription;
	        }
         	set 
	        {
            _shortDescription = value;
            // The masculine ordinal sign is replaced with the degree sign, so coordinates in the
            // text show a degree symbol. A null value throws here because Replace is called on it.
            _shortDescription = _shortDescription.Replace("º", "°");
	        }
        }

        public string LongDescription
        {
            get
            {
                return _longDescription;
            }
            set
            {
                _longDescription = value;
                _longDescription = _longDescription.Replace("º", "°");
                // check for comments load then save briefly
                int pos = _longDescription.IndexOf("|");
                // Only the first '|' splits the text: "Gate code|bring torch|late" gives the
                // description "Gate code" and the comments "bring torch|late". With no '|', the
                // comments are cleared, so setting the description always overwrites Comments,
                // which LoadFromWeb works around.
                if (pos == -1)
                {
                    _comments = string.Empty;
                }
                else
                {
                    _comments = _longDescription.Substring(pos + 1);
                    _longDescription = _longDescription.Substring(0, pos);
                }
            }
        }

        public bool Available
        {
            get
            {
                return _available;
            }
            set
            {
                _available = value;
            }
        }

        public bool Archived
        {
            get
            {
                return _archived;
            }
            set
            {
                _archived = value;
            }
        }

        public string Comments
        {
            get
            {
                return _comments;
            }
            set
            {
                _comments = value;
            }
        }

        public string Url
        {
	        get 
	        {
                // With no stored URL, the link is built from the settings base URL and the
                // upper-cased code: code "gc12ab" gives the base followed by "?wp=GC12AB".
                if (_url == null  || _url == string.Empty)
                {
                    return Settings.CacheUrl + "?wp=" + _code.ToUpper();
                }
                else
                {
                    return _url;
                }
	        }
         	set 
	        {
            _url = value;
	        }
        }
        public string EncryptedHints
        {
            get
            {
                // EncodeHints rotates each ASCII letter by 13 places. Doing it twice gives back
                // the original, so this also turns rotated stored hints back into plain text.
                return EncodeHints(_hints);
            }
        }

        public string Hints
        {
	        get 
	        {
                return _hints;
	        }
         	set 
	        {
            _hints = value;
	        }
        }

        public Position Position
        {
            get
            {
                return _position;
            }
            set
            {
                _position = value;
            }
        }

        public Position MinimumPosition
        {
            get
            {
                // South-west corner of the box around the cache and all its secondary waypoints,
                // with latitude and longitude minimised separately. With the cache at (51.5, -0.1)
                // and one waypoint at (51.6, -0.2), the result is (51.5, -0.2). Reading Waypoints
                // creates an empty list if none exists.
                double lat = _position.Latitude;
                double lon = _position.Longitude;

                foreach (Waypoint waypoint in Waypoints)
                {   
                    if (waypoint.Position.Latitude < lat)
                    {
                        lat = waypoint.Position.Latitude;
                    }

                    if (waypoint.Position.Longitude < lon)
                    {
                        lon = waypoint.Position.Longitude;
                    }
                }
                return new Position(lat, lon);
            }
        }

        public Position MaximumPosition
        {
            get
            {
                // Mirror of MinimumPosition that takes the largest latitude and the largest
                // longitude; the same example gives (51.6, -0.1). Save writes both corners into
                // the GPX bounds element.
                double lat = _position.Latitude;
                double lon = _position.Longitude;

                foreach (Waypoint waypoint in Waypoints)
                {
                    if (waypoint.Position.Latitude > lat)
                    {
                        lat = waypoint.Position.Latitude;
                    }

                    if (waypoint.Position.Longitude > lon)
                    {
                        lon = waypoint.Position.Longitude;
                    }
                }
                return new Position(lat, lon);
            }
        }

        public double Difficulty
        {
	        get 
	        {
                return _difficulty;
	        }
         	set 
	        {
            _difficulty = value;
	        }
        }

        public double Terrain
        {
	        get 
	        {
                return _terrain;
	        }
         	set 
	        {
            _terrain = value;
	        }
        }

        public DateTime DateHidden
        {
	        get 
	        {
                return _dateHidden;
	        }
         	set 
	        {
            _dateHidden = value;
   	        }
        }

        /// <summary>
        /// Stays DateTime.MinValue until one of these sets it: the found record in the file, a
        /// found log by the configured user, or the search-page date during a web import.
        /// </summary>
        public DateTime DateFound
        {
            get
            {
                return _dateFound;
            }
            set
            {
                _dateFound = value;
            }
        }

        public CacheType Type
        {
	        get 
	        {
                return _type;
	        }
         	set 
	        {
            _type = value;
	        }
        }

        public string Container
        {
            get
            {
                return _container;
            }
            set
            {
                _container = value;
            }
        }

        public string State
        {
	        get 
	        {
                return _state;
	        }
         	set 
	        {
            _state = value;
	        }
        }

        public string Country
        {
	        get 
	        {
                return _country;
	        }
         	set 
	        {
            _country = value;
	        }
        }

        public double Distance
        {
            get
            {
                // The reference point is chosen in this order: a set Program.DistancePosition,
                // then a valid GPS fix, then the home position from Settings. CalcDistance returns
                // 0 when the cache itself has no valid position.
                if (Program.DistancePosition != null)
                {
                    return this.CalcDistance(Program.DistancePosition);
                }
                else if (Program.Gps.Status == ReceiverStatus.Valid && Program.Gps.Position.IsValid)
                {
                    return this.CalcDistance(Program.Gps.Position);
                }
                else
                {
                    return this.CalcDistance(Settings.HomePosition);
                }
            }
        }

        public int Bearing
        {
            get
            {

                // Uses the same reference order as Distance and returns the bearing from that
                // point to the cache, or 0 when the cache position is not valid.
                if (_position.IsValid)
                {
                    if (Program.DistancePosition != null)
                    {
                        return Position.Bearing(Program.DistancePosition, _position);
                    }
                    else if (Program.Gps.Status == ReceiverStatus.Valid && Program.Gps.Position.IsValid)
                    {
                        return Position.Bearing(Program.Gps.Position, _position);
                    }
                    else
                    {
                        return Position.Bearing(Settings.HomePosition, _position);
                    }
                }
                else
                {
                    return 0;
                }
            }
        }

        public string BearingCardinal
        {
            get
            {
                if (!_position.IsValid) return string.Empty;
                int bearing = Bearing;

                // Maps the bearing to eight sectors using strict comparisons. For example, 22
                // gives "NE", 90 gives "E" and 200 gives "S", while 338 itself falls through every
                // test to "NW"; only values above 338 or below 22 give "N".
                if (bearing > 338 || bearing < 22)
                {
                    return "N";
                }
                else if (bearing < 67)
                {
                    return "NE";
                }
                else if (bearing < 112)
                {
                    return "E";
                }
                else if (bearing < 157)
                {
                    return "SE";
                }
                else if (bearing < 202)
                {
                    return "S";
                }
                else if (bearing < 247)
                {
                    return "SW";
                }
                else if (bearing < 292)
                {
                    return "W";
                }
                else
                {
                    return "NW";
                }
            }
        }

        public List<Waypoint> Waypoints
        {
            get
            {
                // Created on first read so callers can add to it directly; Initialise sets it back
                // to null.
                if (_waypoints == null)
                {
                    _waypoints = new List<Waypoint>();
                }
                return _waypoints;
            }
        }

        public List<CacheLog> Logs
        {
            get
            {
                // The list is assigned before the file is read, so LoadLogs, which adds through
                // this property, gets this same list instead of starting another load. If the file
                // does not exist, the list stays empty. GetCacheFileName throws when the code
                // would place the file outside the folder.
                if (_logs == null)
                {
                    _logs = new List<CacheLog>();
                    string filename = GetCacheFileName(_folder);
                    if (File.Exists(filename))
                    {

                        XmlDocument xmlDocument = new XmlDocument();
                        xmlDocument.XmlResolver = null;
                        xmlDocument.Load(filename);
                        XmlNodeList nodes = xmlDocument.GetElementsByTagName("groundspeak:logs");
                        // Only the first logs element is passed on. LoadLogs does not keep the id
                        // 0 found log; it only reads that log's date into DateFound.
                        LoadLogs(nodes[0], "groundspeak:");
                    }
                }
                return _logs;
            }
        }
        #endregion

        // Save it in gpx format
        #region Public Functions
        public void Save()
        {
            // An instance cleared by Initialise has no folder, so it is saved in the current
            // folder; the folder is compared with the current one again after writing.
            if (_folder == string.Empty) _folder = Settings.CurrentFolder;

            string gpxFilename = GetCacheFileName(_folder);

            // The writer below creates the file anew, so logs that are still only on disk must be
            // read into memory first, or they would be missing from the rewritten file.
            int count = Logs.Count; // Ensure logs are loaded before save

            // XmlTextWriter opened on a path replaces any existing file there, and
            // WriteStartDocument declares UTF-8 in the XML header.
            using (XmlTextWriter xtw = new XmlTextWriter(gpxFilename, System.Text.Encoding.UTF8))
            {
                #region Gpx Start
                xtw.Formatting = Formatting.Indented;
                xtw.Indentation = 3;
                xtw.WriteStartDocument();
                xtw.WriteStartElement("gpx");
                xtw.WriteAttributeString("version", "1.0");
                xtw.WriteAttributeString("creator",
                    Brarira.Framework.CE.Program.Title +
                    " " + Brarira.Framework.CE.Program.Version.ToString() +
                    " - http://www.gpstools.example/geoscout");
                xtw.WriteAttributeString("xmlns:xsd", "http://www.w3.org/2001/XMLSchema");
                xtw.WriteAttributeString("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
                xtw.WriteAttributeString("xmlns", "http://www.topografix.com/GPX/1/0");
                xtw.WriteAttributeString("xsi:schemaLocation", "http://www.topografix.com/GPX/1/0 http://www.topografix.com/GPX/1/0/gpx.xsd http://www.groundspeak.com/cache/1/0 http://www.groundspeak.com/cache/1/0/cache.xsd");
                xtw.WriteElementString("name", "Cache derived from Geocaching.com");
                xtw.WriteElementString("desc", "This is an individual cache generated from geocaching.com");
                xtw.WriteElementString("author", "Account \"" + _owner + "\" from geocaching.com");
                xtw.WriteElementString("email", "support@gpstools.example");
                xtw.WriteElementString("url", "http://www.gpstools.example/geoscout");
                xtw.WriteElementString("urlname", "Geocaching - High Tech Treasure Hunting");
                // Creation time in UTC, with no zone suffix, formatted using the program culture.
                xtw.WriteElementString("time", DateTime.Now.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss", Program.CultureInfo.DateTimeFormat));
                xtw.WriteElementString("keywords", "cache, geocache");
                xtw.WriteStartElement("bounds");
                // The "n5" format writes five decimals in the program culture's number format, so
                // 51.508333 is written as 51.50833.
                xtw.WriteAttributeString("minlat", this.MinimumPosition.Latitude.ToString("n5", Program.CultureInfo.NumberFormat));
                xtw.WriteAttributeString("minlon", this.MinimumPosition.Longitude.ToString("n5", Program.CultureInfo.NumberFormat));
                xtw.WriteAttributeString("maxlat", this.MaximumPosition.Latitude.ToString("n5", Program.CultureInfo.NumberFormat));
                xtw.WriteAttributeString("maxlon", this.MaximumPosition.Longitude.ToString("n5", Program.CultureInfo.NumberFormat));
                xtw.WriteEndElement();  // Close bounds element
                #endregion

                #region Cache Details
                xtw.WriteStartElement("wpt");
                // The cache point is the first wpt, which is what LoadFromFile reads back as the
                // cache itself.
                xtw.WriteAttributeString("lat", _position.Latitude.ToString("n5", Program.CultureInfo.NumberFormat));
                xtw.WriteAttributeString("lon", _position.Longitude.ToString("n5", Program.CultureInfo.NumberFormat));
                xtw.WriteElementString("time", _dateHidden.ToString("yyyy-MM-ddTHH:mm:ss", Program.CultureInfo.DateTimeFormat));
                xtw.WriteElementString("name", _code);
                xtw.WriteElementString("desc", _name + " by " + _owner);
                xtw.WriteElementString("src", "Geocaching Site - by " + _owner);
                // The raw field is written, not Url, so a fallback link built from the code is not
                // stored.
                xtw.WriteElementString("url", _url);
                xtw.WriteElementString("urlname", _name + " by " + _owner);
                xtw.WriteElementString("sym", "Geocache Found");
                // On reload, this value matters only when it is "Geocache|Secondary", which
                // LoadGpxCacheWaypoint uses to reject secondary points.
                xtw.WriteElementString("type", "Geocache|" + _type.ToString());
                xtw.WriteStartElement("groundspeak", "cache", "http://www.groundspeak.com/cache/1/0");
                xtw.WriteAttributeString("id", "000000");
                // bool.ToString gives "True" or "False", which bool.Parse in LoadGpxCache reads
                // back.
                xtw.WriteAttributeString("available", _available.ToString());
                xtw.WriteAttributeString("archived", _archived.ToString());
                xtw.WriteElementString("groundspeak", "name", "http://www.groundspeak.com/cache/1/0", _name);
                xtw.WriteElementString("groundspeak", "placed_by", "http://www.groundspeak.com/cache/1/0", _owner);
                xtw.WriteStartElement("groundspeak", "owner", "http://www.groundspeak.com/cache/1/0");
                xtw.WriteAttributeString("id", "000000");
                xtw.WriteValue(_owner);
                xtw.WriteEndElement();
                // The type name is written with " Cache" appended. LoadGpxCache cuts the text at
                // the first space to get the enum name back, so "Traditional Cache" returns to
                // Traditional.
                xtw.WriteElementString("groundspeak", "type", "http://www.groundspeak.com/cache/1/0", _type.ToString() + " Cache");
                xtw.WriteElementString("groundspeak", "container", "http://www.groundspeak.com/cache/1/0", _container);
                xtw.WriteElementString("groundspeak", "difficulty", "http://www.groundspeak.com/cache/1/0", _difficulty.ToString(Program.CultureInfo.NumberFormat));
                xtw.WriteElementString("groundspeak", "terrain", "http://www.groundspeak.com/cache/1/0", _terrain.ToString(Program.CultureInfo.NumberFormat));
                xtw.WriteElementString("groundspeak", "country", "http://www.groundspeak.com/cache/1/0", _country);
                xtw.WriteElementString("groundspeak", "state", "http://www.groundspeak.com/cache/1/0", _state);
                xtw.WriteStartElement("groundspeak", "short_description", "http://www.groundspeak.com/cache/1/0");
                xtw.WriteAttributeString("html", "False");
                xtw.WriteValue(_shortDescription);
                xtw.WriteEndElement();
                xtw.WriteStartElement("groundspeak", "long_description", "http://www.groundspeak.com/cache/1/0");
                xtw.WriteAttributeString("html", "False");
                // Comments are appended after a '|' so that the LongDescription setter splits them
                // out again on load. With no comments, nothing extra is written.
                if (_comments != string.Empty)
                {
                    xtw.WriteValue(_longDescription + "|" + _comments);
                }
                else
                {
                    xtw.WriteValue(_longDescription);
                }
                xtw.WriteEndElement();
                // Hints are written exactly as stored, with no further rotation.
                xtw.WriteElementString("groundspeak", "encoded_hints", "http://www.groundspeak.com/cache/1/0", _hints);
                xtw.WriteStartElement("groundspeak", "logs", "http://www.groundspeak.com/cache/1/0");
                // Output extra Found It log
                if (_dateFound != DateTime.MinValue)
                {
                    xtw.WriteStartElement("groundspeak", "log", "http://www.groundspeak.com/cache/1/0");
                    xtw.WriteAttributeString("id", "000000");
                    // The time of day is dropped; only the date part is kept.
                    xtw.WriteElementString("groundspeak", "date", "http://www.groundspeak.com/cache/1/0", _dateFound.ToString("yyyy-MM-ddT00:00:00", Program.CultureInfo.DateTimeFormat));
                    // This type element has no namespace prefix. LoadLogs still matches it,
                    // because names no longer than the prefix are not cut.
                    xtw.WriteElementString("type", CacheLogType.Found.ToString());
                    xtw.WriteStartElement("groundspeak", "finder", "http://www.groundspeak.com/cache/1/0");
                    xtw.WriteAttributeString("id", "000000");
                    xtw.WriteEndElement();
                    xtw.WriteStartElement("groundspeak", "text", "http://www.groundspeak.com/cache/1/0");
                    xtw.WriteAttributeString("encoded", "False");
                    xtw.WriteEndElement();
                    xtw.WriteEndElement();
                }
                // now the geocache logs
                foreach (CacheLog log in this.Logs)
                {
                    // Each stored log is written with its own id and finder id. Dates lose their
                    // time of day, as for the found log, so a reload gives midnight on the same
                    // day.
                    xtw.WriteStartElement("groundspeak", "log", "http://www.groundspeak.com/cache/1/0");
                    xtw.WriteAttributeString("id", log.Id.ToString());
                    xtw.WriteElementString("groundspeak", "date", "http://www.groundspeak.com/cache/1/0", log.Date.ToString("yyyy-MM-ddT00:00:00", Program.CultureInfo.DateTimeFormat));
                    xtw.WriteElementString("groundspeak", "type", "http://www.groundspeak.com/cache/1/0", log.Type.ToString());
                    xtw.WriteStartElement("groundspeak", "finder", "http://www.groundspeak.com/cache/1/0");
                    xtw.WriteAttributeString("id", log.FinderId.ToString());
                    xtw.WriteValue(log.Finder);
                    xtw.WriteEndElement();
                    xtw.WriteStartElement("groundspeak", "text", "http://www.groundspeak.com/cache/1/0");
                    xtw.WriteAttributeString("encoded", "False");
                    xtw.WriteValue(log.Text);
                    xtw.WriteEndElement();
                    xtw.WriteEndElement();
                }
                xtw.WriteEndElement();
                // An empty travelbugs element is written every time.
                xtw.WriteStartElement("groundspeak", "travelbugs", "http://www.groundspeak.com/cache/1/0");
                xtw.WriteEndElement();
                // Closes the cache extension element and then the cache wpt element.
                xtw.WriteEndElement();
                xtw.WriteEndElement();
                #endregion
                // Time for supplementary waypoints
                foreach (Waypoint wpt in this.Waypoints)
                {
                    // Secondary waypoints follow as further wpt elements named with the cache code
                    // and typed "Geocache|Secondary". LoadFromFile relies on this order when it
                    // takes only the first wpt as the cache.
                    xtw.WriteStartElement("wpt");
                    xtw.WriteAttributeString("lat", wpt.Position.Latitude.ToString("n5", Program.CultureInfo.NumberFormat));
                    xtw.WriteAttributeString("lon", wpt.Position.Longitude.ToString("n5", Program.CultureInfo.NumberFormat));
                    xtw.WriteElementString("name", this._code);
                    xtw.WriteElementString("desc", wpt.Description);
                    xtw.WriteElementString("type", "Geocache|Secondary");
                    xtw.WriteEndElement();
                }
                // Finish off the gpx file
                xtw.WriteEndElement();
                xtw.Flush();
                xtw.Close();
            }
            // Check to see if we are the same folder, if so then add the cache to the
            // current folder list (If its not there).
            if (_folder == Settings.CurrentFolder)
            {
                // Looks for an entry with the same code using case-sensitive string equality; only
                // the first match is replaced.
                bool AlreadyExists = false;
                for (int i = 0; i < Program.CurrentFolderCaches.Count; i++)
                {
                    if (Program.CurrentFolderCaches[i].Code == this.Code)
                    {
                        AlreadyExists = true;
                        // The list entry is replaced with a copy read back from the saved file,
                        // so each entry is its own object.
                        Program.CurrentFolderCaches[i] = new Cache(this.Code);
                        break;
                    }
                }
                if (!AlreadyExists)
                {
                    // new Cache(code) reads from Settings.CurrentFolder, which equals _folder
                    // here, so the added entry reflects the file just written.
                    Program.CurrentFolderCaches.Add(new Cache(this.Code));
                }
            }
        }

        /// <summary>
        /// Sets the folder used by Save and by the lazy Logs load; it does not move or reload
        /// anything.
        /// </summary>
        public void SetFolder(string folder)
        {
            _folder = folder;
        }

        public double CalcDistance(Position position)
        {
            double distance = 0;
            // Returns 0 for an invalid cache position. The factors are the nautical-mile
            // conversions, so the raw distance is treated as nautical miles: 10 becomes 11.5078
            // miles or 18.52 kilometres. Any other unit setting keeps the raw value.
            if (_position.IsValid)
            {
                distance = Position.Distance(position, _position);

                switch (Settings.DistanceUnits)
                {
                    case Ixrinex.GeoScout.DistanceUnit.Miles :
                        distance *= 1.15078;
                        break;
                    case Ixrinex.GeoScout.DistanceUnit.Kilometres :
                        distance *= 1.852;
                        break;
                }
            }
            return distance;
        }

        public void LoadFromWeb(string code, bool getMap, bool getLogs)
        {
            // Set before LoadFromFile so that GetCacheFileName can build the file name.
            _code = code;
            string webContent;
            // Four progress steps are shown, and the window is closed in the outer finally whether
            // the refresh succeeds or throws.
            Brarira.Framework.Forms.Progress progress = new Brarira.Framework.Forms.Progress();
            progress.Maximum = 4;
            progress.Show(_code + " progress");
            try
            {
                try
                {
                    progress.Increment("Loading existing data");
                    LoadFromFile();
                }
                catch (ApplicationException)
                {
                    // Runs when there is no saved copy or the code is not a valid file name: the
                    // cache starts from defaults, and the code is restored because Initialise
                    // clears it.
                    Initialise();
                    _code = code;
                }
                progress.Increment("Downloading cache details");
                // "&log=y" is appended only when logs are wanted. Url falls back to a link built
                // from the code when no URL was stored.
                webContent = Program.GetWebPage(Url + (getLogs ? "&log=y" : string.Empty), true);

                progress.Increment("Analysing web content");

                // Do a quick check for errors.
                string html;
                // A page title that contains "error occurred", in any case, aborts the refresh.
                // The ErrorText span, when present, supplies the message.
                if (Program.GetContent(webContent, "<title>", "</title>").ToLower().IndexOf("error occurred") != -1)
                {
                    string text = Program.GetContentFromSpan(webContent, "ErrorText", true);
                    if (text == string.Empty)
                    {
                        text = "Unknown error occurred attempting to download cache.";
                    }
                    else
                    {
                        text = "An error occurred accessing the web:\n" + text;
                    }
                    throw new ApplicationException(text);
                }
                
                // Later searches use only the body part returned here, so markers that also appear
                // in the page head are not matched there.
                webContent = Program.GetContent(webContent, "<body", string.Empty);
                // Availability and archive state come from whether these phrases appear in the
                // body. They are set on every refresh, even when other fields are not found.
                Available = webContent.IndexOf("cache is temporarily unavailable") == -1;
                Archived = webContent.IndexOf("cache has been archived") != -1;
                // Each field below is changed only when its span yields text, so values loaded
                // from the saved copy survive when the page lacks them.
                html = Program.GetContentFromSpan(webContent, "CacheName", true);
                if (html != string.Empty)
                {
                    Name = html;
                }
                
                html = Program.GetContentFromSpan(webContent, "CacheOwner", true);
                // The owner is the text between "by " and " [" inside the CacheOwner span.
                html = Program.GetContent(html, "by ", " [");
                if (html != string.Empty)
                {
                    Owner = html;
                }
                html = Program.GetContentFromSpan(webContent, "ShortDescription", true);
                if (html != string.Empty)
                {
                    ShortDescription = html;
                }
                html = Program.GetContentFromSpan(webContent, "LongDescription", true);
                if (html != string.Empty)
                {
                    // Comments are kept aside because the LongDescription setter clears them when
                    // the page text has no '|'. They are put back only if the new text brought
                    // none.
                    string comments = Comments;
                    LongDescription = html;
                    if (Comments == string.Empty)
                    {
                        Comments = comments;
                    }
                }
                html = Program.GetContentFromSpan(webContent, "Hints", true);
                if (html != string.Empty)
                {
                    // The page hint text is rotated by 13 before it is stored. EncryptedHints
                    // rotates it once more, which gives back the page text.
                    Hints = EncodeHints(html);
                }
                html = Program.GetContentFromSpan(webContent, "DateHidden", true);



                // The hidden date is read as month/day/year, so the first part is the month and
                // the second the day. Any other shape, or an impossible date, leaves DateHidden
                // unchanged.
                string[] bits = html.Split('/');
                if (bits.Length == 3)
                {
                    try
                    {
                        DateHidden = new DateTime(Convert.ToInt32(bits[2]), Convert.ToInt32(bits[0]), Convert.ToInt32(bits[1]));
                    }
                    catch
                    {
                        // do nothing if theres a problem.
                    }
                }
                html = Program.GetContentFromSpan(webContent, "LatLon", true);
                try
                {
                    // Expects six space-separated parts such as "N 51° 30.500 W 000° 07.250".
                    // Degrees plus minutes/60 give 51.50833 and 0.12083, negated for S and W, so
                    // the result is (51.50833, -0.12083). Missing parts or bad numbers leave
                    // Position unchanged.
                    bits = html.Split(' ');

                    double lat = double.Parse(bits[1].Replace("°", ""), Program.CultureInfo.NumberFormat);
                    lat += double.Parse(bits[2], Program.CultureInfo.NumberFormat) / 60;
                    if (bits[0] == "S")
                    {
                        lat *= -1;
                    }

                    double lon = double.Parse(bits[4].Replace("°", ""), Program.CultureInfo.NumberFormat);
                    lon += double.Parse(bits[5], Program.CultureInfo.NumberFormat) / 60;
                    if (bits[3] == "W")
                    {
                        lon *= -1;
                    }

                    // A latitude or longitude of exactly 0 also leaves the stored position in
                    // place.
                    if (lat != 0 && lon != 0)
                    {
                        Position = new Position(Settings.PositionFormat, lat, lon);
                    }
                }
                catch
                {
                    // ignore this is handled elsewhere.

                }
                html = Program.GetContent(webContent, "<span id=\"Difficulty\">", "</span>");
                // The rating is the number in the image alt text before " out of 5", so alt text
                // "2.5 out of 5" gives 2.5. Unparsable text keeps the old value.
                html = Program.GetContent(html, "alt=\"", " out of 5");
                try
                {
                    Difficulty = Double.Parse(html, Program.CultureInfo.NumberFormat);
                }
                catch
                {
                }
                html = Program.GetContent(webContent, "<span id=\"Terrain\">", "</span>");
                html = Program.GetContent(html, "alt=\"", " out of 5");
                try
                {
                    Terrain = Double.Parse(html, Program.CultureInfo.NumberFormat);
                }
                catch
                {
                }
                html = Program.GetContentFromSpan(webContent, "Location", true);
                // The location text after "In ", up to the next '<', is split on commas. "Ontario,
                // Canada" gives State "Ontario" and Country "Canada". Any other part count sets
                // Country to the first part and leaves State alone.
                html = Program.GetContent(html, "In ", "<");
                bits = html.Split(',');
                if (bits.Length == 2)
                {
                    State = bits[0].Trim();
                    Country = bits[1].Trim();
                }
                else
                {
                    Country = bits[0].Trim();
                }
                // The container is the word between "This is a <strong>" and "</strong> cache"; it
                // falls back to "Regular" when not found.
                Container = Program.GetContent(webContent, "This is a <strong>", "</strong> cache");
                if (Container == string.Empty)
                {
                    Container = "Regular";
                }
                html = Program.GetContent(webContent, "<A HREF=\"../about/cache_types.aspx\" target=\"_blank\"><img src=\"../images/WptTypes/", ".gif");
                
                try
                {
                    // The type number is the image file name in the type icon link. 99 maps to
                    // Earth, other numbers are cast straight to CacheType, and text that is not a
                    // number gives Unknown.
                    int intHtml = Convert.ToInt32(html);
                    if (intHtml == 99)
                    {
                        Type = CacheType.Earth;
                    }
                    else
                    {
                        Type = (CacheType)(Convert.ToInt32(html));
                    }
                }
                catch {
                    Type = CacheType.Unknown;
                }
                progress.Increment("Creating secondary waypoints");
                // Runs after all the fields above, including Position, have been set.
                CreateWaypoints();
                if (getLogs)
                {
                    // The private GetLogsFromWeb increments _progress, so the field is created and
                    // shown here first and disposed afterwards, even if the log parse throws.
                    _progress = new Brarira.Framework.Forms.Progress();
                    _progress.Maximum = 20;
                    _progress.Show("Log download progress");
                    try
                    {
                        GetLogsFromWeb(webContent);
                    }
                    finally
                    {
                        _progress.Stop();
                        _progress.Dispose();
                    }
                }
                if (getMap)
                {
                    try
                    {
                        // Only InvalidRegionException from the map download is ignored; any other
                        // exception still leaves through the outer finally.
                        MapTile.GetMapTilesFromWeb(this.Position);
                    }
                    catch (InvalidRegionException)
                    {
                        // do nothing - probably fell outside of the auto region building.
                    }
                }
            }
            finally
            {
                progress.Stop();
                progress.Dispose();
            }
        }

        private void LoadFromFile()
        {
            // Reads from Settings.CurrentFolder, not from _folder; a successful read then sets
            // _folder to the file's own directory.
            string fileName = GetCacheFileName(Settings.CurrentFolder);
            LoadFromFile(fileName);
        }

        private string GetCacheFileName(string folder)
        {
            // Builds folder\code.gpx and checks that the result lies directly in that folder. The
            // check compares full directory paths, ignoring case and trailing separators, and an
            // empty folder means the current directory. For folder C:\Caches, code GC1 gives
            // C:\Caches\GC1.gpx, while a code such as ..\GC1 or sub\GC1 resolves elsewhere and
            // raises ApplicationException.
            string fileName = Path.Combine(folder, _code + ".gpx");
            string baseFolder = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            string fileFolder = (Path.GetDirectoryName(Path.GetFullPath(fileName)) ?? string.Empty).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            if (!string.Equals(fileFolder, baseFolder, StringComparison.OrdinalIgnoreCase))
            {
                throw new ApplicationException("The cache code [" + _code + "] is not a valid file name.");
            }
            return fileName;
        }

        public void LoadFromFile(string fileName)
        {
            /* The idea here is to take the very first
             * element, assume it is the cache waypoint 
             * and then the rest of the waypoint elements 
             * the secondaries... we don't load the logs.
             */
            if (!File.Exists(fileName))
            {
                // A missing file raises ApplicationException; XML errors from Load propagate
                // unchanged.
                throw new ApplicationException("The file [" + fileName + "] cannot be found.");
            }
            XmlDocument xmlDocument = new XmlDocument();
            // A null XmlResolver stops external references in the document from being resolved
            // during Load.
            xmlDocument.XmlResolver = null;
            xmlDocument.Load(fileName);
            bool gotCache = false;
            foreach (XmlNode node in xmlDocument.ChildNodes)
            {
                if (node.NodeType == XmlNodeType.Element && node.Name == "gpx")
                {
                    foreach (XmlNode child in node.ChildNodes)
                    {
                        if (child.NodeType == XmlNodeType.Element && child.Name == "wpt")
                        {
                            // Only the first wpt resets the instance and records the file's
                            // directory as _folder. A file with no wpt elements therefore leaves
                            // the object as it was.
                            if (!gotCache)
                            {
                                gotCache = true;
                                // Cache Waypoint
                                Initialise();
                                _folder = Path.GetDirectoryName(fileName);
                                LoadGpxCacheWaypoint(child);
                            }
                            else
                            {
                                // additional waypoint
                                Waypoint wpt = new Waypoint(this.Code);
                                // Later wpt elements become Waypoint objects tied to the cache
                                // code read from the first one.
                                wpt.LoadGpxWaypoint(child);
                                this.Waypoints.Add(wpt);
                            }
                        }
                    }
                }
            }
        }

        public void Import(string fileName, bool refreshFromWeb, bool getMap, bool getLogs, bool deleteImportFile, bool skipExisting)
        {
            if (!File.Exists(fileName))
            {
                throw new ApplicationException("The file [" + fileName + "] cannot be found.");
            }
            try
            {
                // Dispatches on the extension, ignoring case. Any other extension raises
                // ApplicationException, which the general catch below wraps again with the "Unable
                // to read the xml file: " prefix. The import file is deleted only after a
                // successful import.
                switch (System.IO.Path.GetExtension(fileName).ToLower())
                {
                    case ".loc":
                        ImportLocFile(fileName, refreshFromWeb, getMap, getLogs, skipExisting);
                        break;
                    case ".gpx":
                        ImportGpxFile(fileName, refreshFromWeb, getMap, getLogs, skipExisting);
                        break;
                    default:
                        throw new ApplicationException("Invalid file type passed to import function.");
                }
            }
            catch (XmlException xe)
            {
                // An XmlException about an unsupported encoding triggers a rewrite with a UTF-8
                // declaration and a second import. The rewritten file starts with that
                // declaration, so a repeat failure is not rewritten again and ends in
                // ApplicationException.
                if (xe.Message.IndexOf("System does not support") != -1)
                {
                    // Even though standards, seem to ignore the encoding attribute, convert to utf
                    // and then re-import the file.... recursive function!!!!! To be carefull of.
                    using (StreamReader reader = new StreamReader(fileName))
                    {
                        string fileContents = reader.ReadToEnd();
                        reader.Close();
                        if (!fileContents.StartsWith("<?xml version=\"1.0\" encoding=\"utf-8\"?>"))
                        {
                            // Everything up to and including the first "?>" is dropped, and the
                            // UTF-8 declaration is put in front.
                            fileContents = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + fileContents.Substring(fileContents.IndexOf("?>") + 2);
                            using (StreamWriter writer = new StreamWriter(fileName))
                            {
                                writer.Write(fileContents);
                                writer.Close();
                                // The inner call handles deleteImportFile, and the return skips
                                // the outer deletion, so the file is deleted at most once.
                                Import(fileName, refreshFromWeb, getMap, getLogs, deleteImportFile, skipExisting);
                                return;
                            }
                        }
                    }
                }
                throw new ApplicationException("Unable to read the xml file: " + xe.Message);
            }
            catch (Exception ex)
            {
                // Any other failure, including those thrown by the importers, is rethrown as
                // ApplicationException carrying the original message.
                throw new ApplicationException("Unable to read the xml file: " + ex.Message);
            }
            if (deleteImportFile)
            {
                File.Delete(fileName);
            }
        }

        public int ImportFromWeb(string postCode, int maxCount, string logFileName, bool getMap, bool getLogs, bool skipExisting, bool skipFound)
        {
            // Searches by postal code with spaces turned into '+', so "12 345" becomes "12+345",
            // and uses a fixed distance parameter of 100.
            string url = Settings.SearchUrl + "?zip=" + postCode.Replace(" ", "+") + "&dist=100";
            return ImportFromWebUrl(url, maxCount, logFileName, getMap, getLogs, skipExisting, skipFound);
        }
        
        public int ImportFromWeb(Position position, int maxCount, string logFileName, bool getMap, bool getLogs, bool skipExisting, bool skipFound)
        {

            // Searches around a position; both coordinates are formatted with the program's number
            // format, so the decimal separator matches the rest of the program's output.
            string url = Settings.SearchUrl + "?origin_lat=" + position.Latitude.ToString(Program.CultureInfo.NumberFormat) + "&origin_long=" + position.Longitude.ToString(Program.CultureInfo.NumberFormat);
            return ImportFromWebUrl(url, maxCount, logFileName, getMap, getLogs, skipExisting, skipFound);
        }
        #endregion

        #region Private Functions

        private void Initialise()
        {
            // Afterwards Code is empty, Available is true, Type is Traditional, both dates are
            // DateTime.MinValue and the position is a new default Position. _waypoints and _logs
            // become null, so the next read of Logs reloads from disk.
            _code = string.Empty;
            _name = string.Empty;
            _shortDescription = string.Empty;
            _longDescription = string.Empty;
            _available = true;
            _archived = false;
            _comments = string.Empty;
            _owner = string.Empty;
            _hints = string.Empty;
            _position = new Position();
            _difficulty = 0;
            _terrain = 0;
            _dateHidden = DateTime.MinValue;
            _dateFound = DateTime.MinValue;
            _state = string.Empty;
            _country = string.Empty;
            _container = string.Empty;
            _type = CacheType.Traditional;
            _folder = string.Empty;
            _waypoints = null;
            _logs = null;
        }
        #endregion

        #region Private Methods

        private void ImportGpxFile(string fileName, bool refreshFromWeb, bool getMap, bool getLogs, bool skipExisting)
        {
            // Imports every cache wpt in a GPX file through this one instance and saves each cache
            // as its own file.
            Brarira.Framework.Forms.Progress progress = new Brarira.Framework.Forms.Progress();
            progress.Show("Import progress");
            try
            {
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.XmlResolver = null;
                xmlDocument.Load(fileName);
                foreach (XmlNode node in xmlDocument.ChildNodes)
                {
                    if (node.NodeType == XmlNodeType.Element && node.Name == "gpx")
                    {
                        int count = 0;
                        // The progress maximum counts all child nodes of gpx, not only the wpt
                        // elements.
                        progress.Maximum = node.ChildNodes.Count;
                        foreach (XmlNode child in node.ChildNodes)
                        {
                            count++;
                            progress.Increment("Processing waypoint " + count.ToString());
                            if (child.NodeType == XmlNodeType.Element && child.Name == "wpt")
                            {
                                Initialise();
                                // LoadGpxCacheWaypoint returns secondary points with an empty
                                // code, so the check below skips them.
                                LoadGpxCacheWaypoint(child);
                                // Only a valid cache if it has a cache code ;-) unlike baptists
                                if (this.Code != string.Empty)
                                {
                                    // With skipExisting set, a code whose file already exists in
                                    // the current folder is left alone.
                                    if (!skipExisting || !File.Exists(Path.Combine(Settings.CurrentFolder, Code + ".gpx")))
                                    {
                                        // Only codes starting with "GC" are refreshed from the
                                        // web; others keep the data from the file.
                                        if (refreshFromWeb && Code.StartsWith("GC"))
                                        {
                                            try
                                            {
                                                // LoadFromWeb starts again from the saved copy or a
                                                // blank cache, so fields just read from this file
                                                // are replaced. If it throws, the fields from this
                                                // file are read again and saved instead.
                                                LoadFromWeb(this.Code, getMap, getLogs);
                                            }
                                            catch
                                            {
                                                Initialise();
                                                LoadGpxCacheWaypoint(child);
                                                CreateWaypoints();
                                            }
                                        }
                                        else
                                        {
                                            CreateWaypoints();
                                        }
                                        // Saves to Settings.CurrentFolder when _folder is still
                                        // empty after Initialise, or to the folder of the saved
                                        // copy that LoadFromWeb loaded.
                                        this.Save();
                                        if (getMap)
                                        {
                                            try
                                            {
                                                MapTile.GetMapTilesFromWeb(this.Position);
                                            }
                                            catch (InvalidRegionException)
                                            {
                                                // do nothing - probably fell outside of the auto region building.
                                            }
                                        }
                                    }


                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                progress.Stop();
                progress.Dispose();
            }
        }

        private void LoadGpxCacheWaypoint(XmlNode waypoint)
        {
            // The lat and lon attributes are required and parsed with the program culture, so a
            // missing attribute or a bad number throws before any child element is read.
            double lat = double.Parse(waypoint.Attributes["lat"].InnerText, Program.CultureInfo.NumberFormat);
            double lon = double.Parse(waypoint.Attributes["lon"].InnerText, Program.CultureInfo.NumberFormat);
            this.Position = new Position(Settings.PositionFormat, lat, lon);

            foreach (XmlNode node in waypoint.ChildNodes)
            {
                if (node.NodeType == XmlNodeType.Element)
                {
                    switch (node.Name)
                    {
                        case "time" :
                            // The time element becomes DateHidden, matching what Save writes
                            // there.
                            this.DateHidden = Convert.ToDateTime(node.InnerText, Program.CultureInfo.DateTimeFormat);
                            break;
                        case "name" :
                            this.Code = node.InnerText;
                            break;
                        case "desc" :
                            this.Name = node.InnerText;
                            break;
                        case "type" :
                            // Already we can check if this waypoint is a secondary
                            // if it is then we will lose the loaded in one.
                            if (node.InnerText == "Geocache|Secondary")
                            {
                                // Initialise clears the code, which is how callers recognise a
                                // secondary point and skip it.
                                Initialise();
                                return;
                            }
                            break;
                        case "url":
                            Url = node.InnerText;
                            break;
                        // Handles both the prefixed cache element and an unprefixed "geocache"
                        // element; the prefix passed on is cut from each child name.
                        case "groundspeak:cache" :
                            LoadGpxCache(node, "groundspeak:");
                            break;
                        case "geocache":
                            LoadGpxCache(node, string.Empty);
                            break;
                    }
                }
            }
            // Handles a code that was cut short together with the name. With code "CG12 Old M" and
            // name "CG12 Old Mill", the part before the first space, "CG12", becomes the code
            // because the name starts with it.
            if (this._code.StartsWith("CG") && this._code.IndexOf(" ") != -1)
            {
                // Garmins cannot carry names and codes longer than 10 characters.
                // So it is possible the cache is truncated so try and find it.
                string truncatedCode = this._code.Substring(0, this._code.IndexOf(" "));
                if (this._name.StartsWith(truncatedCode))
                {
                    this._code = truncatedCode;
                }
            }
        }

        private void LoadGpxCache(XmlNode node, string prefix)
        {
            // Both attributes are required. bool.Parse accepts "True" or "False" in any case and
            // throws on anything else.
            this.Available = bool.Parse(node.Attributes["available"].Value);
            this.Archived = bool.Parse(node.Attributes["archived"].Value);
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.NodeType == XmlNodeType.Element)
                {
                    string elementName = child.Name;
                    // Cuts prefix.Length characters from any name longer than the prefix, without
                    // checking what they are. A prefixed name ending in "date" becomes "date",
                    // while a short name such as "type" stays whole. With an empty prefix, nothing
                    // is removed.
                    if (elementName.Length > prefix.Length)
                    {
                        elementName = elementName.Substring(prefix.Length);
                    }
                    switch (elementName)
                    {
                        case "name": // 87 mode compliant garmin cache name
                            this.Name = child.InnerText;
                            break;
                        case "placed_by":
                        case "owner":
                            this.Owner = child.InnerText;
                            break;
                        case "state":
                            this.State = child.InnerText;
                            break;
                        case "country":
                            this.Country = child.InnerText;
                            break;
                        case "type":
                            // The type text is cut at the first space and then at the first
                            // hyphen, so "Traditional Cache" gives "Traditional". Text containing
                            // "137" maps to Earth, an enum name is matched ignoring case, and an
                            // unknown name gives Unknown.
                            string strType = child.InnerText;
                            // 87 gpx elements appended to street rather than beside the cache type, so strip things out.
                            if (strType.IndexOf(" ") != -1)
                            {
                                strType = strType.Substring(0, strType.IndexOf(" "));
                            }
                            if (strType.IndexOf("-") != -1)
                            {
                                strType = strType.Substring(0, strType.IndexOf("-"));
                            }
                            try
                            {
                                if (strType.IndexOf("137") != -1)
                                {
                                    Type = CacheType.Earth;
                                }
                                else {
                                    Type = (CacheType)(Enum.Parse(typeof(CacheType), strType, true));
                                }
                            }
                            catch (Exception)
                            {
                                Type = CacheType.Unknown;
                            }
                            break;
                        case "container":
                            this.Container = child.InnerText;
                            break;
                        case "difficulty":
                            // Difficulty and terrain are parsed with the program culture and throw
                            // on bad text, unlike the web path, which ignores such errors.
                            this.Difficulty = double.Parse(child.InnerText, Program.CultureInfo.NumberFormat);
                            break;
                        case "terrain":
                            this.Terrain = double.Parse(child.InnerText, Program.CultureInfo.NumberFormat);
                            break;
                        case "short_description":
                            this.ShortDescription = child.InnerText;
                            break;
                        case "long_description":
                            this.LongDescription = child.InnerText;
                            break;
                        case "encoded_hints":
                            this.Hints = child.InnerText;
                            break;
                        case "logs": // We have got all the logs as well - yippeee
                            if (child.ChildNodes.Count > 0)
                            {
                                // Only the first log is checked. If its id is 0, it is the found
                                // record written by Save, and its first date element becomes
                                // DateFound.
                                XmlNode notFoundLog = child.ChildNodes[0];
                                int logId = int.Parse(notFoundLog.Attributes["id"].Value);
                                if (logId == 0)
                                {
                                    foreach (XmlElement logParts in notFoundLog.ChildNodes)
                                    {
                                        if (logParts.Name == prefix + "date")
                                        {
                                            this.DateFound = Convert.ToDateTime(logParts.InnerText, Program.CultureInfo.DateTimeFormat);
                                            break;
                                        }
                                    }
                                }
                            }
                            break;
                    }
                }
            }
        }

        private void LoadLogs(XmlNode node, string prefix)
        {
            // Adds each log element carrying the given prefix to Logs. An error inside one log,
            // such as a missing id attribute, drops only that log.
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.NodeType == XmlNodeType.Element && child.Name == prefix + "log")
                {
                    try
                    {
                        CacheLog log = new CacheLog();
                        log.Id = int.Parse(child.Attributes["id"].Value);
                        foreach (XmlElement logNode in child.ChildNodes)
                        {
                            if (logNode.NodeType == XmlNodeType.Element)
                            {
                                string elementName = logNode.Name;
                                if (elementName.Length > prefix.Length)
                                {
                                    elementName = elementName.Substring(prefix.Length);
                                }
                                switch (elementName)
                                {
                                    case "date":
                                        log.Date = Convert.ToDateTime(logNode.InnerText, Program.CultureInfo.DateTimeFormat);
                                        // Id 0 marks the found record; its date goes to DateFound,
                                        // and the log itself is not added below.
                                        if (log.Id == 0)
                                        {
                                            // Found log - registered ones are added again
                                            this.DateFound = log.Date;
                                        }
                                        break;
                                    case "type":
                                        // Matched ignoring case against both short names and
                                        // longer page wording, so "Found it" and "found" both give
                                        // Found. Unmatched text leaves Type unset here.
                                        switch (logNode.InnerText.ToLower())
                                        {
                                            case "found":
                                            case "found it":
                                                log.Type = CacheLogType.Found;
                                                break;
                                            case "notfound":
                                            case "didn't find it":
                                                log.Type = CacheLogType.NotFound;
                                                break;
                                            case "note":
                                                log.Type = CacheLogType.Note;
                                                break;
                                            case "maintenance":
                                            case "owner maintenance":
                                                log.Type = CacheLogType.Maintenance;
                                                break;
                                            case "archive":
                                                log.Type = CacheLogType.Archive;
                                                break;
                                            case "enabled":
                                                log.Type = CacheLogType.Enabled;
                                                break;
                                            case "disabled":
                                                log.Type = CacheLogType.Disabled;
                                                break;
                                            case "coordupdate":
                                                log.Type = CacheLogType.CoordUpdate;
                                                break;
                                        }
                                        break;
                                    case "finder":
                                        // The finder element must carry an id attribute; if it is
                                        // missing, this throws and the catch drops the whole log.
                                        log.FinderId = Int32.Parse(logNode.Attributes["id"].Value, Program.CultureInfo.NumberFormat);
                                        log.Finder = logNode.InnerText;
                                        break;
                                    case "text":
                                        log.Text = logNode.InnerText;
                                        break;
                                }
                            }
                        }
                        // Logs with id -1 or 0 are not kept.
                        if (log.Id != -1 && log.Id != 0)
                        {
                            Logs.Add(log);
                        }
                    }
                    catch
                    {
                        // do nothing
                    }

                }
            }

        }

        private void ImportLocFile(string fileName, bool refreshFromWeb, bool getMap, bool getLogs, bool skipExisting)
        {
            // Imports each waypoint element under a loc root as its own cache through this
            // instance. Unlike the GPX path, a failed web refresh is ignored, and the data read
            // from the file is saved as it is.
            Brarira.Framework.Forms.Progress progress = new Brarira.Framework.Forms.Progress();
            progress.Show("Import progress");
            try
            {
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.XmlResolver = null;
                xmlDocument.Load(fileName);
                foreach (XmlNode node in xmlDocument.ChildNodes)
                {
                    if (node.NodeType == XmlNodeType.Element && node.Name == "loc")
                    {
                        int count = 0;
                        // The progress maximum is the number of child nodes, while only waypoint
                        // elements advance the count.
                        progress.Maximum = node.ChildNodes.Count;
                        foreach (XmlNode child in node.ChildNodes)
                        {
                            if (child.NodeType == XmlNodeType.Element && child.Name == "waypoint")
                            {
                                count++;
                                progress.Increment("Processing waypoint " + count.ToString());
                                Initialise();
                                foreach (XmlNode node2 in child.ChildNodes)
                                {
                                    if (node2.NodeType == XmlNodeType.Element)
                                    {
                                        switch (node2.Name)
                                        {
                                            case "name" :
                                                // The name element's id attribute is the code. Its
                                                // text becomes the short description, with "&amp;"
                                                // turned back into "&" after the parser has already
                                                // decoded one level.
                                                this.Code = node2.Attributes["id"].InnerText;
                                                this.ShortDescription = node2.InnerText.Replace("&amp;", "&");
                                                // Text like "Old Mill by Walker" splits at the first
                                                // " by " into Name "Old Mill" and Owner "Walker";
                                                // pos + 4 skips the separator. Without " by ", the
                                                // code is used as the name and the owner stays
                                                // empty.
                                                int pos = ShortDescription.IndexOf(" by ");
                                                if(pos != -1)
                                                {
                                                    this.Name = ShortDescription.Substring(0,pos) ;
                                                    this.Owner = ShortDescription.Substring(pos + 4);
                                                }
                                                else
                                                {
                                                    this.Name = this.Code;
                                                }
                                                break;
                                            case "coord" :
                                                double lat = double.Parse(node2.Attributes["lat"].InnerText, Program.CultureInfo.NumberFormat);
                                                double lon = double.Parse(node2.Attributes["lon"].InnerText, Program.CultureInfo.NumberFormat);
                                                this.Position = new Position(Settings.PositionFormat, lat, lon);
                                                break;
                                        }
                                    }
                                }
                                // Only a valid cache if it has a cache code ;-)
                                if (this.Code != string.Empty)
                                {
                                    // Follows the same skip and refresh rules as the GPX import,
                                    // saving even when the web refresh throws.
                                    if (!skipExisting || !File.Exists(Path.Combine(Settings.CurrentFolder, Code + ".gpx")))
                                    {
                                        if (refreshFromWeb && Code.StartsWith("GC"))
                                        {
                                            try
                                            {
                                                LoadFromWeb(this.Code, getMap, getLogs);
                                            }
                                            catch { }
                                        }
                                        this.Save();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                progress.Stop();
                progress.Dispose();
            }
        }

        private int ImportFromWebUrl(string url, int maxCount, string logFileName, bool getMap, bool getLogs, bool skipExisting, bool skipFound)
        {
            // Walks paged search results and imports up to maxCount caches, loading each from its
            // own listing page, completing it and saving it. A failure for one cache is appended
            // to logFileName and the walk continues. Returns the number of caches saved.
            int importCount = 0;

            Brarira.Framework.Forms.Progress progress = new Brarira.Framework.Forms.Progress();
            progress.Show("Import progress");
            try
            {
                // The error log starts fresh for each run.
                if (File.Exists(logFileName))
                {
                    File.Delete(logFileName);
                }
                int pageCount = 0;
                bool firstTime = true;
                string content = string.Empty;
                while (importCount < maxCount)
                {
                    // The progress maximum grows with the page count, so page fetches and cache
                    // steps both fit.
                    progress.Maximum = (pageCount + maxCount);
                    progress.Increment("Retrieving content from internet");
                    if (firstTime)
                    {
                        // First time get the web page 
                        // and the href addresses of the paged results
                        content = Program.GetWebPage(url, true);
                        firstTime = false;
                    }
                    else
                    {
                        // subsequent calls get the content using href
                        content = Program.GetNextWebPage(url, content, "ResultsPager[$]_ctl\\d{1,3}");
                        if (content == string.Empty)
                        {
                            // Probably the last page, but might be an error
                            break;
                        }
                    }
                    // Line breaks and tabs are removed from a working copy so that the markers
                    // GetNextCacheImport looks for appear in one piece. content keeps the raw page
                    // for the pager lookup.
                    string pageContent = content.Replace("\r", string.Empty);
                    pageContent = pageContent.Replace("\n", string.Empty);
                    pageContent = pageContent.Replace("\t", string.Empty);
                    pageCount++;

                    progress.Maximum = (pageCount + maxCount);
                    progress.Increment("Counting caches returned from page " + pageCount.ToString());
                    List<CacheImport> imports = new List<CacheImport>();
                    // GetNextCacheImport consumes pageContent from the front and returns null once
                    // no more results remain.
                    CacheImport import = GetNextCacheImport(ref pageContent, skipFound);
                    while (import != null)
                    {
                        imports.Add(import);
                        import = GetNextCacheImport(ref pageContent, skipFound);
                    }
                    // When skipFound has hidden every result, the raw page is scanned once more
                    // without skipping. If it lists any cache, the page held only found caches and
                    // the loop moves on to the next page; otherwise the results have ended.
                    if (imports.Count == 0)
                    {
                        // Unlikely but possible that this is the first time and all caches have been found.
                        if (skipFound)
                        {
                            // already did a page get - so use it again to prevent wasteful fetch
                            pageContent = content;
                            import = GetNextCacheImport(ref pageContent, false);
                            if (import == null)
                            {
                                //Nothing to import : stop now!
                                return importCount;
                            }
                        }
                        else
                        {
                            //Nothing to import : stop now!
                            return importCount;
                        }
                    }
                    for (int i = 0; i < imports.Count; i++)
                    {
                        import = imports[i];
                        progress.Increment("Processing cache " + import.Code);
                        // With skipExisting set, caches whose file already exists are skipped, and
                        // skipped caches do not count towards maxCount.
                        if (!skipExisting || !File.Exists(Path.Combine(Settings.CurrentFolder, import.Code + ".gpx")))
                        {
                            try
                            {
                                this.LoadFromWeb(import.Code, getMap, getLogs);
                                // The found date from the search page is used only when the
                                // listing did not already set one.
                                if (import.IsFound && this.DateFound == DateTime.MinValue)
                                {
                                    this.DateFound = import.DateFound;
                                }
                                CreateWaypoints();
                                this.Save();
                                importCount++;
                                // Stops as soon as maxCount caches are saved, even in the middle
                                // of a page.
                                if (importCount == maxCount)
                                {
                                    return importCount;
                                }
                            }
                            catch (Exception ex)
                            {
                                // Each failure adds one line with the code and the message; the
                                // file is opened and closed for each entry.
                                StreamWriter sw = File.AppendText(logFileName);
                                sw.WriteLine("Error importing cache " + import.Code + ": \t" + ex.Message + "\r\n");
                                sw.Close();
                            }
                        }
                    }
                }
            }
            finally
            {
                progress.Stop();
                progress.Dispose();
            }
            return importCount;
        }

        private CacheImport GetNextCacheImport(ref string content, bool skipFound)
        {
            // Takes the next result from the front of content and advances content past it.
            // Returns null when no "</a> (GC" marker remains.
            CacheImport import = null;
            int pos = content.IndexOf("</a> (GC");
            if (pos != -1)
            {
                import = new CacheImport();
                // The result counts as found if "Found It!" appears anywhere in the remaining text
                // before the marker.
                if (content.Substring(0,pos).IndexOf("Found It!") != -1)
                {
                    import.IsFound = true;
                }
                // Skipping the six characters "</a> (" puts the start at "GC"; the code then runs
                // up to ")<br>", so "</a> (GC1A2B)<br>" gives GC1A2B.
                content = content.Substring(pos + 6);
                pos = content.IndexOf(")<br>");
                import.Code = content.Substring(0, pos);
                content = content.Substring(pos);
                if (import.IsFound)
                {
                    if (skipFound)
                    {
                        // With skipFound, a found result is passed over by recursing on the rest
                        // of the content, so one call may consume several results.
                        return GetNextCacheImport(ref content, skipFound);
                    }
                    else
                    {
                        pos = content.IndexOf("<font color=\"green\">");
                        if (pos != -1)
                        {
                            // Reads the nine characters after the 20-character green font tag as
                            // "dd Mmm yy": the day from characters 0-1, the month name from 3-5,
                            // and the year as 2000 plus characters 7-8. A year past the current
                            // one is moved back by one. Any parse failure gives today's date.
                            string text = content.Substring(pos + 20, 9);
                            try
                            {
                                int day = int.Parse(text.Substring(0, 2));
                                int month = Program.GetMonthFromString(text.Substring(3, 3));
                                int year = 2000 + int.Parse(text.Substring(7, 2));
                                if (year > DateTime.Today.Year)
                                {
                                    year--;
                                }
                                import.DateFound = new DateTime(year, month, day);
                            }
                            catch
                            {
                                import.DateFound = DateTime.Today;
                            }
                        }
                    }
                }
            }
            return import;
        }

        public bool GetLogsFromWeb()
        {
            // Downloads the listing with logs and replaces the log list from it. The cache is
            // saved only when at least one log was taken, and the shared _progress window is
            // disposed in finally.
            bool found = false;
            _progress = new Brarira.Framework.Forms.Progress();
            _progress.Minimum = 0;
            _progress.Maximum = 20;
            _progress.Value = 0;
            _progress.Show("Log download progress");
            try
            {
                _progress.Increment("Getting log details from web");
                string webContent = Program.GetWebPage(Url + "&log=y", true);
                found = GetLogsFromWeb(webContent);
                if (found)
                {
                    _progress.Increment("Saving cache");
                    Save();
                }
            }
            finally
            {
                _progress.Stop();
                _progress.Dispose();
            }
            return found;
        }
        /// <summary>
        /// Extracts Logs from a Geocache.com webpage
        /// </summary>
        /// <param name="content"></param>
        /// <returns>True when new logs where found</returns>
        private bool GetLogsFromWeb(string content)
        {
            // Parses the log blocks of a listing page into a new list that replaces _logs, so logs
            // read earlier from the file are dropped. It also refreshes Available and Archived.
            // The caller must have created _progress.
            bool isNew = false;
            _progress.Increment("Counting logs returned");
            Available = content.IndexOf("cache is temporarily unavailable") == -1;
            Archived = content.IndexOf("cache has been archived") != -1;
            content = Program.GetContentFromSpan(content, "CacheLogs", false);
            content = Program.GetContent(content, "class='logContainer'", string.Empty);
            // The number of log blocks sets the progress maximum to three more than the log count.
            int logCount = System.Text.RegularExpressions.Regex.Matches(content, "class='logContainer").Count;
            _progress.Maximum = logCount + 3;
            // content is moved past the first marker, so each later piece that GetNextLogImport
            // returns is one log block.
            content = Program.GetContent(content, "class='logContainer", string.Empty);

            _logs = new List<CacheLog>();
            int itemCount = 0;
            string import = GetNextLogImport(ref content);
            while (import != string.Empty)
            {
                itemCount++;
                _progress.Increment("Processing log " + itemCount.ToString());
                CacheLog log = new CacheLog();
                try
                {
                    // The log id is the number in the anchor NAME after "by "; if it does not
                    // parse, Id is left unchanged.
                    log.Id = int.Parse(Program.GetContent(import, "by <A NAME=\"", "\""));
                }
                catch { }

                log.Finder = Program.ReplaceHtml(Program.GetContent(import, "style='text-decoration: underline;'>", "</A></strong> ("));
                // Commas are removed and the date is split on spaces into month name, day and an
                // optional year; without a year, the current year is used. A parse failure leaves
                // Date unchanged.
                string text = Program.GetContent(import, "align='absmiddle'>&nbsp;", "by <A").Replace(",", string.Empty);
                string theLogDate = text.Trim();
                string[] dateBits = theLogDate.Split(' ');
                try
                {
                    log.Date = new DateTime(dateBits.Length == 3 ? int.Parse(dateBits[2]) : DateTime.Today.Year, Program.GetMonthFromString(dateBits[0]), int.Parse(dateBits[1]));
                }
                catch { }
                string imgStr = Program.GetContent(import, "http://www.geocaching.com/images/icons/", ".gif");
                // The log type comes from the icon file name. The smile icon means Found and, when
                // the finder matches Settings.Username ignoring case, also sets DateFound.
                switch (imgStr.ToLower())
                {
                    case "icon_smile" :
                        log.Type = CacheLogType.Found;
                        if (log.Finder.ToLower() == Settings.Username.ToLower())
                        {
                            this.DateFound = log.Date;
                        }
                        break;
                    case "icon_sad" :
                        log.Type = CacheLogType.NotFound;
                        break;
                    case "icon_note" :
                        log.Type = CacheLogType.Note;
                        break;
                    case "icon_maint" :
                        log.Type = CacheLogType.Maintenance;
                        break;
                    case "icon_needsmaint" :
                        log.Type = CacheLogType.NeedsMaintenance;
                        break;
                    case "traffic_cone":
                    case "icon_archive":
                        log.Type = CacheLogType.Archive;
                        break;
                    case "icon_enabled" :
                        log.Type = CacheLogType.Enabled;
                        break;
                    case "icon_disabled" :
                        log.Type = CacheLogType.Disabled;
                        break;
                    case "coord_update" :
                        log.Type = CacheLogType.CoordUpdate;
                        break;
                    default :
                        log.Type = CacheLogType.Unknown;
                        break;
                }
                // The text is the part between "found)<br>" and the log link, passed through
                // Program.ReplaceHtml.
                log.Text = Program.ReplaceHtml(Program.GetContent(import, "found)<br>", "<br>[<A href=\"./log.aspx?LUID"));
                // Every log whose id is not -1 is kept, and keeping any log makes the result true.
                if (log.Id != -1)
                {
                    isNew = true;
                    _logs.Add(log);
                }
                import = GetNextLogImport(ref content);
            }
            return isNew;
        }

        private string GetNextLogImport(ref string content)
        {
            // Returns the text that Program.GetContent gives before the next "class='logContainer"
            // marker and moves content past that marker, which is 19 characters after the returned
            // text. Once nothing is left, content becomes empty and the next call returns empty,
            // which ends the caller's loop.
            if (content == string.Empty)
            {
                return string.Empty;
            }
            string retVal = Program.GetContent(content, string.Empty, "class='logContainer");
            int pos = retVal.Length + "class='logContainer".Length;
            if (pos < content.Length)
            {
                content = content.Substring(pos);
            }
            else
            {
                content = string.Empty;
            }
            return retVal;
        }

        private string EncodeHints(string hints)
        {
            // Rotates letters by 13 places within A-Z and a-z and leaves every other character as
            // it is: "Abc" gives "Nop", and "Nop" gives "Abc" again. A null argument throws on
            // hints.Length.
            StringBuilder strTemp = new StringBuilder();
            for (int i = 0; i < hints.Length; i++)
            {
                string s = hints.Substring(i, 1);
                char c = Convert.ToChar(s);
                int j = c;
                // Codes 65-77 and 97-109 are A-M and a-m and move forward 13; codes 78-90 and
                // 110-122 are N-Z and n-z and move back 13.
                if (j >= 65 && j <= 77 || j >= 97 && j <= 109)
                {
                    j += 13;
                }
                else if (j >= 78 && j <= 90 || j >= 110 && j <= 122)
                {
                    j -= 13;
                }
                c = Convert.ToChar(j);
                s = Convert.ToString(c);
                strTemp.Append(s);
            }
            return strTemp.ToString();
        }
        #endregion
    }
}
