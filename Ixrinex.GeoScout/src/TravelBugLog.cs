using System;
using System.Text;
using System.IO;
using System.Xml;
using System.Data.Common;
using System.Net;
using System.Collections.Generic;
using Brarira.Framework;
using Brarira.Web;
using Ixrinex.Gps;

namespace Ixrinex.GeoScout
{
    /// <summary>
    /// Represents a geocaching Travel Bug log.
    /// </summary>
    public class TravelBugLog : BaseLog
    {
        #region Private instance fields

        private string _guid;
        private int _travelBugId;
        private string _cacheGuid;
        private string _cacheName;
        private Position _cachePosition;
        private TravelBug _travelBug;

        #endregion

        #region Constructors and Initialise

        /// <summary>
        /// Constructor for a new Travel Bug log.
        /// </summary>
        public TravelBugLog() : base() { }

        /// <summary>
        /// Constructor to load an existing Travel Bug log.
        /// </summary>
        /// <param name="id">Id of the Travel Bug log.</param>
        public TravelBugLog(int id)
        {
            this.Initialise();

            // An id of -1 means a new, unsaved log, so the fields keep their initial values and
            // nothing is read from the database.
            if (id == -1) { return; } // New log
            
            Data data = Program.GetProgramData();
            using (DbCommand cmd = data.SQLCommand(SQL.LoadTravelBugLog()))
            {
                data.AddParameter(cmd, "?Id", id);
                // The reader is closed and disposed by hand on both paths; an exception thrown by
                // LoadData would skip that cleanup.
                DbDataReader rdr = data.ExecuteSPReader(cmd);
                if (!rdr.Read())
                {
                    rdr.Close();
                    rdr.Dispose();
                    // Fields are reset before throwing so that a caller that catches the exception
                    // never sees a part-loaded log.
                    this.Initialise();
                    throw new DataNotFoundException("TravelBugLog not found.");
                }
                this.LoadData(rdr);
                rdr.Close();
                rdr.Dispose();
            }
        }

        /// <summary>
        /// Constructor to load a Travel Bug log from the current record in a datareader.
        /// </summary>
        /// <param name="rdr">Currently open datareader that includes all columns from the <code>TravelBugLogs</code> table.</param>
        public TravelBugLog(DbDataReader rdr) : base(rdr) { }

        /// <summary>
        /// Initialise instance fields.
        /// </summary>
        protected override void Initialise()
        {
            base.Initialise();
            _guid = string.Empty;
            _travelBugId = -1;
            _cacheGuid = string.Empty;
            _cacheName = string.Empty;
            _cachePosition = new Position();
        }

        /// <summary>
        /// Populate instance fields from an open datareader that includes all columns from the
        /// <code>TravelBugLogs</code> table.
        /// </summary>
        /// <param name="rdr">An opern datareader that includes all columns from the 
        /// <code>TravelBugLogs</code> table.</param>
        protected override void LoadData(DbDataReader rdr)
        {
            // The base class reads the shared log columns first, and the Travel Bug columns are
            // read after them.
            base.LoadData(rdr);
            _guid = Brarira.Framework.Data.DBString(rdr["Guid"]);
            _travelBugId = Brarira.Framework.Data.DBIdentity(rdr["TravelBugId"]);
            _cacheGuid = Brarira.Framework.Data.DBString(rdr["CacheGuid"]);
            _cacheName = Brarira.Framework.Data.DBString(rdr["CacheName"]);
            // A null Latitude leaves the invalid Position set by Initialise, so CalcDistance
            // returns zero and Save writes nulls. Longitude is only read when Latitude is present.
            if (rdr["Latitude"] != DBNull.Value)
            {
                _cachePosition = new Position(Brarira.Framework.Data.DBDouble(rdr["Latitude"]),
                    Brarira.Framework.Data.DBDouble(rdr["Longitude"]));
            }
        }
        #endregion

        #region Public instance properties
        /// <summary>
        /// Get the Guid.
        /// </summary>
        public string Guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        /// <summary>
        /// Get the TravelBugId.
        /// </summary>
        public int TravelBugId
        {
            get { return _travelBugId; }
            set { _travelBugId = value; }
        }

        /// <summary>
        /// Get the CacheGuid of the cache containing the Travel Bug or an empty string if not applicable.
        /// </summary>
        public string CacheGuid
        {
            get { return _cacheGuid; }
            set { _cacheGuid = value; }
        }

        /// <summary>
        /// Get the CacheName of the cache containing the Travel Bug or an empty string if not applicable.
        /// </summary>
        public string CacheName
        {
            get { return _cacheName; }
            set { _cacheName = value; }
        }

        /// <summary>
        /// Get the Position of the cache containing the Travel Bug if we know it or an invalid
        /// position if not.
        /// </summary>
        public Position CachePosition
        {
            get { return _cachePosition; }
            set { _cachePosition = value; }
        }

        /// <summary>
        /// Get the url of the log.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public override string Url
        {
            // With an empty guid the url ends in "?ID=" with no value.
            get { return Settings.TravelBugLogUrl + "?ID=" + _guid; }
        }

        /// <summary>
        /// Gets a reference to the TravelBug the log belongs to.
        /// </summary>
        public TravelBug TravelBug
        {
            get 
            {
                // The TravelBug is loaded lazily on first use and then cached. Changing
                // TravelBugId later does not reload it.
                if (_travelBug == null) { _travelBug = new TravelBug(_travelBugId); }
                return _travelBug; 
            }
        }
        #endregion

        #region Public instance methods
        /// <summary>
        /// Save the Travel Bug log to the database.
        /// </summary>
        public override void Save()
        {
            Data data = Program.GetProgramData();
            // An Id of -1 selects the insert statement and anything else selects the update, so
            // the "?Id" parameter is only added for updates.
            using (DbCommand cmd = data.SQLCommand(Id == -1 ? SQL.AddTravelBugLog() : 
                SQL.UpdateTravelBugLog()))
            {
                if (Id != -1) { data.AddParameter(cmd, "?Id", Id); }
                // Empty strings are stored as database nulls, and LoadData reads them back as
                // empty strings, so a value survives the round trip either way.
                if (this._guid == string.Empty) 
                { 
                    data.AddParameter(cmd, "?Guid", DBNull.Value); 
                }
                else 
                { 
                    data.AddParameter(cmd, "?Guid", Guid);
                }
                data.AddParameter(cmd, "?TravelBugId", this._travelBugId);
                data.AddParameter(cmd, "?Type", (int)this.Type);
                data.AddParameter(cmd, "?By", this.By);
                data.AddParameter(cmd, "?Date", this.Date);
                if (this.CacheId == -1) 
                { 
                    data.AddParameter(cmd, "?CacheId", DBNull.Value); 
                }
                else 
                { 
                    data.AddParameter(cmd, "?CacheId", this.CacheId);
                }
                if (this._cacheGuid == string.Empty) 
                { 
                    data.AddParameter(cmd, "?CacheGuid", DBNull.Value);
                }
                else
                {
                    data.AddParameter(cmd, "?CacheGuid", _cacheGuid);
                }
                if (this._cacheName == string.Empty) 
                {
                    data.AddParameter(cmd, "?CacheName", DBNull.Value);
                }
                else 
                { 
                    data.AddParameter(cmd, "?CacheName", _cacheName);
                }
                // Both coordinates are written together or both are null, which matches the
                // LoadData rule that only checks Latitude for null.
                if (this._cachePosition.IsValid) 
                {
                    data.AddParameter(cmd, "?CacheLat", this.CachePosition.Latitude);
                    data.AddParameter(cmd, "?CacheLong", this.CachePosition.Longitude);
                }
                else
                {
                    data.AddParameter(cmd, "?CacheLat", DBNull.Value);
                    data.AddParameter(cmd, "?CacheLong", DBNull.Value);
                }
                // Notes are cut to their first 1000 characters before saving, and the instance is
                // changed as well, so the shortened text is what later gets sent.
                if (this.Notes.Length > 1000) { this.Notes = this.Notes.Substring(0, 1000); }
                data.AddParameter(cmd, "?Notes", this.Notes);
                data.AddParameter(cmd, "?SendRequired", this.SendRequired);

                try
                {
                    data.ExecuteSPNonQuery(cmd);
                    // The new identity is fetched straight after the insert so that a later Save
                    // on this instance runs an update and not a second insert.
                    if (this.Id == -1) { _id = data.NewId(); }
                }
                catch (DataWarningException ex)
                {
                    // Data-layer warnings are passed up as WarningException so callers can handle
                    // them apart from other failures.
                    throw new WarningException(ex.Message);
                }
            }
        }

        /// <summary>
        /// Delete the Travel Bug log from the database.
        /// </summary>
        public override void Delete()
        {
            Data data = Program.GetProgramData();
            using (DbCommand cmd = data.SQLCommand(SQL.DeleteTravelBugLog()))
            {
                data.AddParameter(cmd, "?Id", this.Id);
                // Only the Id identifies the row; TravelBugId is passed as null and SendRequired
                // as false.
                data.AddParameter(cmd, "?TravelBugId", DBNull.Value);
                data.AddParameter(cmd, "?SendRequired", false);
                try
                {
                    data.ExecuteSPNonQuery(cmd);
                }
                catch (DataWarningException ex)
                {
                    throw new WarningException(ex.Message);
                }
            }
        }

        /// <summary>
        /// Upload the log to the Geocaching website.
        /// </summary>
        public override void Send()
        {
            try
            {
                string logUrl = string.Empty;
                string html = string.Empty;

                // Get the data required for the log from the Groundspeak site
                switch (Type)
                {
                    case LogType.Note:
                    case LogType.Retrieved:
                    case LogType.Grabbed:
                    case LogType.Discovered:
                        // The Travel Bug guid is fetched from the web only when it is not already
                        // known. Every other log type is rejected before any request is made.
                        if (this.TravelBug.Guid == string.Empty) { this.TravelBug.LoadFromWeb(); }
                        // Log types that cannot be sent never reach this point, because the
                        // default branch above throws.
                        logUrl = Settings.TravelBugLogUrl + "?ID=" + this.TravelBug.Guid;
                        break;
                    default:
                        throw new InvalidOperationException("LogType not supported for Travel Bugs: " + Type.ToString());
                }
                html = Program.GetWebPage(logUrl, true);

                // Build log to be uploaded
                StringBuilder content = new StringBuilder();

                // __VIEWSTATE
                content.Append(Program.ExtractViewState(html));

                // Log type and dates
                content.Append("&" + HttpUtility.UrlEncode("LogTypeField") + "=" + HttpUtility.UrlEncode(((int)Type).ToString()));
                // DateField is today's date in the program culture, but the day, month and year
                // fields come from the log's own Date, so the two can differ.
                content.Append("&" + HttpUtility.UrlEncode("DateField") + "=" + 
                    HttpUtility.UrlEncode(DateTime.Today.ToString("d", Program.CultureInfo.DateTimeFormat)));
                content.Append("&" + HttpUtility.UrlEncode("DateMonthField") + "=" + HttpUtility.UrlEncode(Date.Month.ToString()));
                content.Append("&" + HttpUtility.UrlEncode("DateDayField") + "=" + HttpUtility.UrlEncode(Date.Day.ToString()));
                content.Append("&" + HttpUtility.UrlEncode("DateYearField") + "=" + HttpUtility.UrlEncode(Date.Year.ToString()));

                // ctl00$ContentBody$LogBookTrackingNumber
                switch (Type)
                {
                    // The tracking number is only posted for the log types that move or find a
                    // Travel Bug; a Note posts none.
                    case LogType.Retrieved:
                    case LogType.Grabbed:
                    case LogType.Discovered:
                        content.Append("&" + HttpUtility.UrlEncode("ctl00$ContentBody$LogBookTrackingNumber") + "=" + HttpUtility.UrlEncode(this.TravelBug.TrackerId));
                        break;
                }

                // Advertisement appended to the notes
                string advertisement = string.Empty;
                if (!Settings.NoAdvertising)
                {
                    advertisement = "[advertisement]";
                    if (Type == LogType.Retrieved) { advertisement += "[retrieved]"; }
                    advertisement += "[/advertisement]";
                }

                // ctl00$ContentBody$LogBookNote
                content.Append("&" + HttpUtility.UrlEncode("ctl00$ContentBody$LogBookNote"));
                // The advertisement text is added to the posted notes only. It is not saved into
                // the stored Notes.
                content.Append("=" + HttpUtility.UrlEncode(Notes + advertisement));

                // Submit button
                content.Append("&" + HttpUtility.UrlEncode("SubmitField") + "=" + HttpUtility.UrlEncode("SubmitValue"));

                // Send to the Groundspeak site
                HttpWebRequest request = WebRequest.Create(logUrl) as HttpWebRequest;
                request.UserAgent = "Mozilla/4.0 (compatible)";
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                // ContentLength counts characters. It matches the bytes written only while the
                // form body is pure ASCII, which UrlEncode output is expected to be.
                request.ContentLength = content.ToString().Length;
                request.KeepAlive = true;
                request.Timeout = Settings.WebTimeout * 1000;
                // The session cookies must come from an earlier sign-in, or the site will not
                // accept the post.
                request.Headers["Cookie"] = Program.SessionCookies;
                using (StreamWriter writer = new StreamWriter(request.GetRequestStream()))
                {
                    writer.Write(content.ToString());
                    writer.Close();
                }
                HttpWebResponse response = request.GetResponse() as HttpWebResponse;
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    html = reader.ReadToEnd();
                    reader.Close();
                    // Success is judged by looking for a phrase in the response page, compared
                    // without case. A change to the site's wording makes every send look like a
                    // failure.
                    if (!html.ToLower().Contains("you last logged this geocache on " + Settings.Username.ToLower()))
                    {
                        // Log html for testing
                        Brarira.Framework.Program.WriteLog("Response html=" + html);
                        // The log stays marked SendRequired here because Save is never reached, so
                        // it will be offered again next time.
                        throw new WarningException("Log for Travel Bug " + this.TravelBug.TrackerId + " may not have been sent successfully.  Please check the response from geocaching.com before continuing.");
                    }
                }
                response.Close();

                // Mark the log as having been sent to geocaching.com
                this.SendRequired = false;
                // Saving only after the response has been checked makes sure a log is only marked
                // as sent once the site has confirmed it.
                this.Save();
            }
            catch (WebException ex)
            {
                // Only WebException is wrapped. The InvalidOperationException and WarningException
                // thrown above reach the caller unchanged.
                throw new ApplicationException("Error connecting to Groundspeak internet site: " + ex.Message);
            }
        }

        /// <summary>
        /// Calculate the distance in Settings.DistanceUnits between a specified position and
        /// that at which the Travel Bug was logged.
        /// </summary>
        /// <param name="position">A Position from which the distance at which the Travel Bug
        /// was logged can be measured.</param>
        /// <returns>The distance in Settings.DistanceUnits between a specified position and
        /// that at which the Travel Bug was logged, or zero if that position is not known.</returns>
        public double CalcDistance(Position position)
        {
            double distance = 0;
            // Position.Distance gives nautical miles, so converting to statute miles multiplies by
            // 1.15078 and to kilometres by 1.852. For example, 2 NM is 2.30156 mi or 3.704 km.
            if (this.CachePosition.IsValid)
            {
                distance = Position.Distance(position, this.CachePosition);
                switch (Settings.DistanceUnits)
                {
                    case DistanceUnit.MilesYards:
                    case DistanceUnit.MilesFeet:
                        distance *= 1.15078;
                        break;
                    case DistanceUnit.Kilometres:
                        distance *= 1.852;
                        break;
                    case DistanceUnit.NauticalMiles:
                        // No action
                        break;
                }
            }
            // Zero is returned both when the cache position is unknown and when the two positions
            // are the same.
            return distance;
        }

        #endregion

        #region Public static methods
        /// <summary>
        /// Get a collection of logs belonging to a TravelBug from the database.
        /// </summary>
        /// <param name="travelBugId">Identifier of the Travel Bug logs are required for.</param>
        /// <param name="sendRequired">Optional flag to filter the collection by TravelBugLogs that
        /// still need to be uploaded to geocaching.com.</param>
        /// <returns>A <code>List</code> of <code>TravelBugLog</code> objects.</returns>
        public static List<TravelBugLog> GetTravelBugLogs(int travelBugId, 
            bool sendRequired)
        {
            List<TravelBugLog> results = new List<TravelBugLog>();
            Data data = Program.GetProgramData();
            using (DbCommand cmd = data.SQLCommand(SQL.GetTravelBugLogs()))
            {
                // A travelBugId of -1 is passed as null, and a false sendRequired is passed as
                // null rather than false, so either null leaves that filter off.
                data.AddParameter(cmd, "?TravelBugId", travelBugId == -1 ? DBNull.Value : (object)travelBugId);
                data.AddParameter(cmd, "?SendRequired", sendRequired ? (object)true : DBNull.Value);
                DbDataReader rdr = data.ExecuteSPReader(cmd);
                while (rdr.Read())
                {
                    results.Add(new TravelBugLog(rdr));
                }
                rdr.Close();
                rdr.Dispose();
            }            
            return results;
        }
        #endregion
    }
}
