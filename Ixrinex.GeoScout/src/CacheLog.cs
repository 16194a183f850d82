/*
 * Stores a cache log in the local database, posts it to the log web form and fills it from XML.
 * The log's travel bugs are kept as a marked block at the end of Notes. Save appends that block
 * and caps the stored text at 1000 characters, and LoadData splits it back into TravelBugs, so the
 * markers each side uses must agree. Save also updates each listed travel bug and can move the
 * parent cache's status. Send fetches the log page, builds and posts the form (a second time when
 * a confirm button appears), checks the reply, then clears SendRequired and calls Save.
 */
using System;
using System.Data.Common;
using System.Text;
using System.Collections.Generic;
using System.Net;
using System.IO;
using System.Xml;
using Brarira.Framework;
using Brarira.Web;

namespace Ixrinex.GeoScout
{
    /// <summary>
    /// A class to represent a cache log from Groundspeak.
    /// </summary>
    public class CacheLog : BaseLog
    {
        // separators of the posted form fields (hidden strings)
        const string Ampersand = Strings.Ampersand;
        /// <summary>
        /// The new modifier hides the inherited Equals method name, so Send can use this constant
        /// as the name/value separator without qualifying it.
        /// </summary>
        new const string Equals = Strings.Equals;

        /// <summary>
        /// -1 means the log has no remote id; Save then writes DBNull for it.
        /// </summary>
        int _groundspeakId;
        /// <summary>
        /// Empty means no guid; Save then writes DBNull, and Url still appends whatever this holds.
        /// </summary>
        string _guid;
        /// <summary>
        /// Created only through TravelBugs, so Save writes the travel-bug block only after that
        /// property has been read at least once, even if the list is empty.
        /// </summary>
        List<CacheLogTB> _travelBugs;

        /// <summary>
        /// Blank constructor for the CacheLog class.
        /// </summary>
        public CacheLog()
            : base()
        {
        }

        /// <summary>
        /// An overloaded constructor for the CacheLog class.
        /// </summary>
        /// <param name="id">An int representing the ID of the CacheLog object.</param>
        /// <exception cref="Brarira.Framework.DataNotFoundException">Raised when the CacheLog object is not found.</exception>
        public CacheLog(int id)
            : base()
        {
            // Runs before the id check so the fields hold their defaults even for the blank -1
            // case that returns without a query.
            Initialise();

            // An id of -1 gives a blank log without touching the database.
            if (id == -1)
                return;

            Data oD = Program.GetProgramData();
            using (DbCommand cmd = oD.SQLCommand(SQL.CacheLogCacheLog))
            {
                oD.AddParameter(cmd, SQL.IdParam, id);

                // The reader is closed and disposed by hand rather than by using, on both the
                // not-found path and the success path.
                DbDataReader rdr = oD.ExecuteSPReader(cmd);
                if (!rdr.Read())
                {
                    rdr.Close();
                    rdr.Dispose();
                    // The fields are reset before throwing, so a caller that catches
                    // DataNotFoundException never sees a partly loaded object.
                    Initialise();
                    throw (new DataNotFoundException(Resources.mCacheLog + " " + Resources.lNotFoundWithId));
                }
                LoadData(rdr);

                rdr.Close();
                rdr.Dispose();
            }
            return;
        }

        /// <summary>
        /// An overloaded constructor for the CacheLog class.
        /// </summary>
        /// <param name="rdr">A DbDataReader object containing the database record.</param>
        public CacheLog(DbDataReader rdr)
            : base(rdr)
        {
        }

        /// <summary>
        /// A method to initialise the CacheLog object when a database record is not found.
        /// </summary>
        protected override void Initialise()
        {
            base.Initialise();
            _groundspeakId = -1;
            _guid = string.Empty;
        }

        /// <summary>
        /// A method to populate a CacheLog object from a database reader.
        /// </summary>
        /// <param name="rdr">A DbDataReader object containing the database record.</param>
        protected override void LoadData(DbDataReader rdr)
        {
            base.LoadData(rdr);
            // Loads this class's own columns after the base fields, which include Notes, because
            // the parsing below reads Notes.
            _groundspeakId = Data.DBIdentity(rdr[FieldNames.GroundspeakId]);
            _guid = Data.DBString(rdr[FieldNames.Guid]);

            // The block between the start and stop markers is split on '|' into entries, and each
            // entry on '~' into an id and a numeric LogType. For example, "12~3|" gives one
            // CacheLogTB with TravelBugId 12 and Type value 3, and the trailing empty entry is
            // skipped.
            if (Notes.Contains(Resources.lLogTravelBugsStart))
            {
                string[] logTBs = Program.GetContent(Notes, Resources.lLogTravelBugsStart, Resources.lLogTravelBugsStop).Split('|');
                foreach (string logTB in logTBs)
                {
                    string[] logAttrs = logTB.Split('~');
                    // Only fully empty entries are skipped; a non-empty entry without a '~' part,
                    // or with non-numeric parts, makes the indexing or Int32.Parse throw out of
                    // LoadData.
                    if (logAttrs[0] != string.Empty)
                    {
                        CacheLogTB clTB = new CacheLogTB();
                        clTB.TravelBugId = Int32.Parse(logAttrs[0]);
                        clTB.Type = (LogType)Enum.ToObject(typeof(LogType), Int32.Parse(logAttrs[1]));

                        TravelBugs.Add(clTB);
                    }
                }
                // Notes is cut at the first start marker, so the block and anything after it no
                // longer appear as user text.
                Notes = Notes.Substring(0, Notes.IndexOf(Resources.lLogTravelBugsStart));
            }

            if (Notes.Contains(Resources.lLogPlacedTravelBugsStart))
            {
                // This block holds only '|'-separated ids, and each one is recorded with Type
                // Placed.
                string[] logTBs = Program.GetContent(Notes, Resources.lLogPlacedTravelBugsStart, Resources.lLogPlacedTravelBugsStop).Split('|');
                foreach (string logTB in logTBs)
                {
                    if (logTB != string.Empty)
                    {
                        CacheLogTB clTB = new CacheLogTB();
                        clTB.TravelBugId = Int32.Parse(logTB);
                        clTB.Type = LogType.Placed;

                        TravelBugs.Add(clTB);
                    }
                }
                // Trimmed the same way, at the first placed-block marker.
                Notes = Notes.Substring(0, Notes.IndexOf(Resources.lLogPlacedTravelBugsStart));
            }
        }

        /// <summary>
        /// A property to represent the _groundspeakId field in the CacheLogs table.
        /// </summary>
        public int GroundspeakId
        {
            get { return _groundspeakId; }
            set { _groundspeakId = value; }
        }

        /// <summary>
        /// A property to represent the _guid field in the CacheLogs table.
        /// </summary>
        public string Guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        /// <summary>
        /// A property to represent the URL for the CacheLog object.
        /// </summary>
        public override string Url
        {
            get 
            {
                // Settings.CacheLogUrl, then the guid parameter text, then Guid; an empty Guid
                // leaves the URL ending at the parameter name.
                return (Settings.CacheLogUrl + Resources.lLogGuidParam + Guid); 
            }
        }

        /// <summary>
        /// A property to get the list of matches between Cache's travel bugs and their corresponding log.
        /// </summary>
        public List<CacheLogTB> TravelBugs
        {
            get 
            {
                // Lazily created on first read, which is also what makes Save emit the block.
                if (_travelBugs == null)
                    _travelBugs = new List<CacheLogTB>();
                return _travelBugs;
            }
        }
        
        /// <summary>
        /// A method to save a CacheLog object to the database.
        /// </summary>
        public override void Save()
        {
            Data oD = Program.GetProgramData();
            // Id -1 selects the insert command; any other Id selects the update command and is
            // passed as the key.
            using (DbCommand cmd = oD.SQLCommand((Id == -1 ? SQL.CacheLogInsert : SQL.CacheLogUpdate)))
            {
                if (Id != -1)
                    oD.AddParameter(cmd, SQL.IdParam, Id);
                if (GroundspeakId == -1)
                    oD.AddParameter(cmd, SQL.GroundspeakIdParam, DBNull.Value);
                else
                    oD.AddParameter(cmd, SQL.GroundspeakIdParam, GroundspeakId);
                if (string.IsNullOrEmpty(_guid))
                    oD.AddParameter(cmd, SQL.GuidParam, DBNull.Value);
                else
                    oD.AddParameter(cmd, SQL.GuidParam, _guid);
                oD.AddParameter(cmd, SQL.CacheIdParam, CacheId);
                oD.AddParameter(cmd, SQL.TypeParam, (int)Type);
                oD.AddParameter(cmd, SQL.ByParam, By);
                oD.AddParameter(cmd, SQL.DateParam, Date);
                // notesLength marks where the user's text ends in the builder, so the trimming
                // below can shorten the text without touching the block.
                StringBuilder sb = new StringBuilder();
                sb.Append(Notes);
                int notesLength = sb.Length;
                if (_travelBugs != null)
                {
                    sb.Append(Resources.lLogTravelBugsStart);
                    foreach (CacheLogTB clTB in TravelBugs)
                    {
                        // Each entry is written as the id, the separator resource, the numeric
                        // type and the comma string, all inside the start and stop markers.
                        sb.Append(clTB.TravelBugId.ToString());
                        sb.Append(Resources.lLogTravelBugSep);
                        sb.Append(((int)clTB.Type).ToString());
                        sb.Append(Program.CommaString);
                        try
                        {
                            // A Placed bug gets this cache's code and the log Date; a Visited bug
                            // is cleared to an empty code and DateTime.MinValue; other types are
                            // saved unchanged. Any exception here is caught and ignored, so the
                            // log itself is still written.
                            switch (clTB.Type)
                            {
                                case LogType.Placed:
                                    clTB.TravelBug.PlacedCacheCode = this.Cache.Code;
                                    clTB.TravelBug.PlacedDate = Date;
                                    break;
                                case LogType.Visited:
                                    clTB.TravelBug.PlacedCacheCode = string.Empty;
                                    clTB.TravelBug.PlacedDate = DateTime.MinValue;
                                    break;
                            }
                            clTB.TravelBug.Save();
                        }
                        catch
                        {
                        }
                    }
                    sb.Append(Resources.lLogTravelBugsStop);
                }
                // The notes field is kept to 1000 characters by cutting the user's text first,
                // so the travel bug block stays whole unless it alone is longer than that.
                if (sb.Length > 1000)
                    sb.Remove(System.Math.Max(0, notesLength - (sb.Length - 1000)), System.Math.Min(notesLength, sb.Length - 1000));
                // Example of the first cut above: 950 characters of notes plus a 100-character
                // block make 1050; the cut starts at 950-50=900, removes 50 and leaves exactly
                // 1000 with the block whole. Only when the block alone passes 1000, e.g. 30 notes
                // plus 1200 block, are all notes removed and this step keeps the first 1000
                // characters, cutting into the block.
                if (sb.Length > 1000)
                    sb.Remove(1000, (sb.Length - 1000));
                oD.AddParameter(cmd, SQL.NotesParam, sb.ToString());
                oD.AddParameter(cmd, SQL.SendRequiredParam, SendRequired);

                try
                {
                    oD.ExecuteSPNonQuery(cmd);
                    // NewId is read only after a successful insert, so an update keeps its Id.
                    if (Id == -1)
                        _id = oD.NewId();

                }
                catch (DataWarningException dwe)
                {
                    // Rethrown with the same message, which also skips the cache status update
                    // below.
                    throw (new WarningException(dwe.Message));
                }

                // Runs only after the log is written, only for logs whose By matches the
                // configured user without regard to case, and only when the log is newer than the
                // cache's DateStatusChanged. NotFound sets the NotFound status; Found and Attended
                // set Found; other types leave the cache untouched.
                if ((By.ToLower() == Settings.Username.ToLower()) && (Cache.DateStatusChanged < Date))
                    switch (Type)
                    {
                        case LogType.NotFound:
                            Cache.DateStatusChanged = Date;
                            Cache.Status = CacheStatus.NotFound;
                            Cache.Save();
                            break;
                        case LogType.Found:
                        case LogType.Attended:
                            Cache.DateStatusChanged = Date;
                            Cache.Status = CacheStatus.Found;
                            Cache.Save();
                            break;
                    }
            }
        }

        /// <summary>
        /// A method to delete a CacheLog object in the database.
        /// </summary>
        public override void Delete()
        {
            Data oD = Program.GetProgramData();
            using (DbCommand cmd = oD.SQLCommand(SQL.CacheLogDelete))
            {
                oD.AddParameter(cmd, SQL.IdParam, Id);
                // Only Id selects the row here; the cache id goes as DBNull and SendRequired as
                // false.
                oD.AddParameter(cmd, SQL.CacheIdParam, DBNull.Value);
                oD.AddParameter(cmd, SQL.SendRequiredParam, false);

                try
                {
                    oD.ExecuteSPNonQuery(cmd);
                }
                catch (DataWarningException dwe)
                {
                    // Same warning translation as Save.
                    throw (new WarningException(dwe.Message));
                }
            }
        }

        /// <summary>
        /// A method to upload a CacheLog object to Groundspeak.
        /// </summary>
        public override void Send()
        {
            // Only WebException is wrapped, as ApplicationException; warnings and other exceptions
            // thrown inside pass through unchanged.
            try
            {
                string url = (Settings.CacheLogUrl + Resources.lLogCodeParam + this.Cache.Code.ToUpper());
                // The fetched page supplies both the view state for the post and the trackable
                // rows that the travel bugs are matched against.
                string html = Program.GetWebPage(url, true);

                StringBuilder Parameters = new StringBuilder();

                // The view state comes first and each field is appended as "&name=value" with both
                // parts URL-encoded. The date field uses today's date, while month, day and year
                // come from the log's Date.
                Parameters.Append(Program.ExtractViewState(html));
                Parameters.Append(Ampersand + HttpUtility.UrlEncode(Resources.lLogTypeField) + Equals + HttpUtility.UrlEncode(((int)Type).ToString()));
                Parameters.Append(Ampersand + HttpUtility.UrlEncode(Resources.lLogDateField) + Equals + HttpUtility.UrlEncode(DateTime.Today.ToString(Resources.lLogDateFormat, Program.CultureInfo.DateTimeFormat)));
                Parameters.Append(Ampersand + HttpUtility.UrlEncode(Resources.lLogMonthField) + Equals + HttpUtility.UrlEncode(Date.Month.ToString()));
                Parameters.Append(Ampersand + HttpUtility.UrlEncode(Resources.lLogDayField) + Equals + HttpUtility.UrlEncode(Date.Day.ToString()));
                Parameters.Append(Ampersand + HttpUtility.UrlEncode(Resources.lLogYearField) + Equals + HttpUtility.UrlEncode(Date.Year.ToString()));
                // Plug stays empty when Settings.NoAdvertising is set. It is kept outside the form
                // code because the confirm post reuses it.
                string Plug = string.Empty;
                if (!Settings.NoAdvertising)
                {
                    Plug = Resources.lLogBrariraPlug;
                    if (Type == LogType.Found)
                        Plug += Resources.lLogSmileyFace + Resources.lLogSpace;
                    Plug += Resources.lLogASTR;
                }
                Parameters.Append(Ampersand + HttpUtility.UrlEncode(Resources.lLogTextField) + Equals + HttpUtility.UrlEncode(Notes + Plug));

                string trackableActions = string.Empty;
                // Narrows the page to the trackable list, then to the text after the first row
                // marker. Each pass reads one row's id and radio field name, then advances to the
                // next row marker, and the loop ends once GetContent yields an empty string.
                string logForm = Program.GetContent(html, Resources.lLogTBsListStart, Resources.lLogFormStop);
                logForm = Program.GetContent(logForm, Resources.lLogRowStart, string.Empty);
                while (logForm != string.Empty)
                {
                    string trackableId = Program.GetContent(logForm, Resources.lLogTrackableIdStart, Resources.lLogTrackableIdStop);
                    string trackableCode = Program.GetContent(logForm, Resources.lLogTrackableCodeStart, Resources.lLogTrackableIdStop);
                    string trackableRadio = Program.GetContent(logForm, Resources.lLogTrackableActionsStart, Resources.lLogTrackableIdStop);

                    foreach (CacheLogTB clTB in TravelBugs)
                    {
                        // A bug without a TrackerId is loaded from the web before the comparison,
                        // so a log with travel bugs may make extra requests here.
                        if (string.IsNullOrEmpty(clTB.TravelBug.TrackerId))
                            clTB.TravelBug.LoadFromWeb();
                        // The first bug whose TrackerId equals this row's id is marked matched.
                        // Placed and Visited add the row's radio name plus an action value; other
                        // types are marked matched but add nothing to trackableActions.
                        if (clTB.TravelBug.TrackerId == trackableId)
                        {
                            clTB.IsMatched = true;
                            switch (clTB.Type)
                            {
                                case LogType.Placed:
                                    trackableActions += trackableRadio + Resources.lLogTBPlaceValue;
                                    break;
                                case LogType.Visited:
                                    trackableActions += trackableRadio + Resources.lLogTBDiscoveredValue;
                                    break;
                            }
                            break;
                        }

                    }

                    logForm = Program.GetContent(logForm, Resources.lLogRowStart, string.Empty);
                }
                // All collected row actions become the value of a single encoded field.
                trackableActions = Ampersand + HttpUtility.UrlEncode(Resources.lLogTrackableActionsField) + Equals + HttpUtility.UrlEncode(trackableActions);
                Parameters.Append(trackableActions);

                // Any bug that matched no row on the page stops the send before anything is
                // posted, with an ApplicationException that names the cache code.
                foreach (CacheLogTB clTB in TravelBugs)
                    if (!clTB.IsMatched)
                        throw (new ApplicationException(Resources.lLogTBCache1 + this.Cache.Code + Resources.lLogTBCache2));

                Parameters.Append(Ampersand + HttpUtility.UrlEncode(Resources.lLogButtonField) + Equals + HttpUtility.UrlEncode(Resources.lLogButtonSave));

                HttpWebRequest request;

                // POST to the same page URL, sending Program.SessionCookies in the header;
                // Settings.WebTimeout is in seconds and is multiplied by 1000 for the millisecond
                // Timeout.
                request = HttpWebRequest.Create(url) as HttpWebRequest;
                request.UserAgent = Resources.mCWName;
                request.Method = Resources.lLogPostMethod;
                request.ContentType = Resources.lLogContentType;
                request.ContentLength = Parameters.ToString().Length;
                request.KeepAlive = true;
                request.Timeout = Settings.WebTimeout * 1000;
                request.Headers[Resources.lLogRequestHeader] = Program.SessionCookies;

                using (StreamWriter w = new StreamWriter(request.GetRequestStream()))
                {
                    w.Write(Parameters.ToString());
                    w.Close();
                }

                HttpWebResponse response = request.GetResponse() as HttpWebResponse;
                using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                {
                    html = sr.ReadToEnd();
                    sr.Close();
                }
                response.Close();

                // When the reply asks for confirmation, the form is rebuilt from the new page's
                // view state with the same values and trackable actions, and the confirm field
                // takes the place of the save button field.
                if (html.Contains(Resources.lLogConfirmButton))
                {
                    Parameters = new StringBuilder();
                    Parameters.Append(Program.ExtractViewState(html));
                    Parameters.Append(Ampersand + HttpUtility.UrlEncode(Resources.lLogTypeField) + Equals + HttpUtility.UrlEncode(((int)Type).ToString()));
                    Parameters.Append(Ampersand + HttpUtility.UrlEncode(Resources.lLogDateField) + Equals + HttpUtility.UrlEncode(DateTime.Today.ToString(Resources.lLogDateFormat, Program.CultureInfo.DateTimeFormat)));
                    Parameters.Append(Ampersand + HttpUtility.UrlEncode(Resources.lLogMonthField) + Equals + HttpUtility.UrlEncode(Date.Month.ToString()));
                    Parameters.Append(Ampersand + HttpUtility.UrlEncode(Resources.lLogDayField) + Equals + HttpUtility.UrlEncode(Date.Day.ToString()));
                    Parameters.Append(Ampersand + HttpUtility.UrlEncode(Resources.lLogYearField) + Equals + HttpUtility.UrlEncode(Date.Year.ToString()));
                    Parameters.Append(Ampersand + HttpUtility.UrlEncode(Resources.lLogTextField) + Equals + HttpUtility.UrlEncode(Notes + Plug));
                    Parameters.Append(trackableActions);
                    Parameters.Append(Ampersand + HttpUtility.UrlEncode(Resources.lLogConfirmButtonField) + Equals + HttpUtility.UrlEncode(Resources.lLogPublish));

                    request = HttpWebRequest.Create(url) as HttpWebRequest;
                    request.UserAgent = Resources.mCWName;
                    request.Method = Resources.lLogPostMethod;
                    request.ContentType = Resources.lLogContentType;
                    request.ContentLength = Parameters.ToString().Length;
                    request.KeepAlive = true;
                    request.Timeout = Settings.WebTimeout * 1000;
                    request.Headers[Resources.lLogRequestHeader] = Program.SessionCookies;

                    using (StreamWriter w = new StreamWriter(request.GetRequestStream()))
                    {
                        w.Write(Parameters.ToString());
                        w.Close();
                    }

                    response = request.GetResponse() as HttpWebResponse;
                    using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                    {
                        html = sr.ReadToEnd();
                        sr.Close();
                    }
                    response.Close();

                }
                // Success is judged only by the final page containing the user link text followed
                // by the lower-cased username. Otherwise the page is written to the log and a
                // WarningException is thrown, leaving SendRequired set.
                if (!html.ToLower().Contains(Resources.lLogUserLink + Settings.Username.ToLower()))
                {
                    Brarira.Framework.Program.WriteLog(Resources.lLogHtml + html);
                    throw (new WarningException(Resources.lLogWarning1Cache1 + this.Cache.Code + Resources.lLogWarning1Cache2));
                }
                // SendRequired is cleared before Save, so the saved row records that the log was
                // sent; Save again updates the travel bugs and may update the cache status.
                SendRequired = false;
                Save();
            }
            catch (WebException we)
            {
                throw new ApplicationException(Resources.lLogWarning2 + we.Message);
            }
            return;
        }

        /// <summary>
        /// Reads GroundspeakId from an attribute, then maps child elements by name, with the
        /// namespace prefix removed, onto Date, Type, By and Notes. Any exception is written to the
        /// log and ends parsing, keeping the values set before it.
        /// </summary>
        internal void ParseDataWM(XmlNode data)
        {
            try
            {
                GroundspeakId = int.Parse(data.Attributes[Resources.lLogGSpkIdAttr].Value);
                foreach (XmlElement attr in data.ChildNodes)
                {
                    if (attr.NodeType == XmlNodeType.Element)
                    {
                        string nodeName = attr.Name;
                        if (nodeName.StartsWith(Resources.lLogNameSpace))
                            nodeName = nodeName.Substring(Resources.lLogNameSpace.Length);
                        switch (nodeName)
                        {
                            // Two element names both set Date, so whichever appears later in the
                            // node wins.
                            case Resources.lLogDateAttr:
                            case Resources.lLogVisitAttr:
                                Date = Convert.ToDateTime(attr.InnerText, Program.CultureInfo.DateTimeFormat);
                                break;
                            case Resources.lLogTypeAttr:
                                // Matched in lower case; any text not listed falls through to
                                // Note.
                                switch (attr.InnerText.ToLower())
                                {
                                    case Resources.lLogTypeFind1:
                                    case Resources.lLogTypeFind2:
                                        Type = LogType.Found;
                                        break;
                                    case Resources.lLogTypeDNF1:
                                    case Resources.lLogTypeDNF2:
                                        Type = LogType.NotFound;
                                        break;
                                    case Resources.lLogTypeNote:
                                        Type = LogType.Note;
                                        break;
                                    case Resources.lLogTypeMaint1:
                                    case Resources.lLogTypeMaint2:
                                        Type = LogType.Maintenance;
                                        break;
                                    case Resources.lLogTypeArchive1:
                                        Type = LogType.Archive;
                                        break;
                                    case Resources.lLogTypeEnable:
                                        Type = LogType.Enabled;
                                        break;
                                    case Resources.lLogTypeDisable:
                                        Type = LogType.Disabled;
                                        break;
                                    case Resources.lLogTypeUpdate1:
                                        Type = LogType.CoordUpdate;
                                        break;
                                    default:
                                        Type = LogType.Note;
                                        break;
                                }
                                break;
                            case Resources.mFinder:
                            case Resources.lLogFinderAttr:
                                By = attr.InnerText;
                                break;
                            case Resources.lLogTextAttr:
                                Notes = attr.InnerText;
                                break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Brarira.Framework.Program.WriteLog(Resources.lLogWarning3 + e.Message);
            }
        }

        /// <summary>
        /// Static method to load an array of CacheLog objects from the database.
        /// </summary>
        /// <param name="cacheId">An integer representing the ID of the Cache in the database.</param>
        /// <param name="sendRequired">A bool determining whether to return only the CacheLogs with SendRequired set to true.</param>
        /// <returns>A List of CacheLog objects from the database.</returns>
        public static List<CacheLog> GetCacheLogs(int cacheId, bool sendRequired)
        {
            List<CacheLog> cacheLogs = new List<CacheLog>();

            Data oD = Program.GetProgramData();
            using (DbCommand cmd = oD.SQLCommand(SQL.CacheLogCacheLogs))
            {
                // -1 sends DBNull for the cache id instead of a value.
                if (cacheId == -1)
                    oD.AddParameter(cmd, SQL.CacheIdParam, DBNull.Value);
                else
                    oD.AddParameter(cmd, SQL.CacheIdParam, cacheId);
                // False sends DBNull rather than false, while true sends true.
                if (sendRequired)
                    oD.AddParameter(cmd, SQL.SendRequiredParam, true);
                else
                    oD.AddParameter(cmd, SQL.SendRequiredParam, DBNull.Value);

                DbDataReader rdr = oD.ExecuteSPReader(cmd);
                while (rdr.Read())
                {
                    // Each row is loaded by the reader constructor, which relies on the base class
                    // to read the fields.
                    CacheLog cacheLog = new CacheLog(rdr);
                    cacheLogs.Add(cacheLog);
                }

                rdr.Close();
                rdr.Dispose();
            }
            return cacheLogs;
        }
    }
}
