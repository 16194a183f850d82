/*
 * Holds a travel bug's details and movement logs, fills them by scraping geocaching web pages, and
 * persists them as XML. LoadFromWeb reads the page at Url for the bug's id, name, owner and
 * release date. GetLogsFromWeb first finds the id the same way if it is still unknown, then reads
 * the page at MapUrl and splits it into one TravelBugLog per table row. Both methods save through
 * Save, which serialises the object with XmlSerializer to a .tbx file named after Code in
 * Settings.DataFolder. LoadFromFile reads such a file back, and Code must be set before any web
 * call because Url is built from it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using System.Windows.Forms;
using Ixrinex.Gps;
using Brarira.Framework.CE;
using Brarira.Framework.Forms;

namespace Ixrinex.GeoScout
{
    public class TravelBug
    {
        #region Fields
        private int _id;
        private string _code;
        private string _name;
        private string _owner;
        private DateTime _releasedDate;
        private string _retrievedCacheCode;
        private DateTime _retrievedDate;
        private string _placedCacheCode;
        private DateTime _placedDate;
        private List<TravelBugLog> _logs;
        #endregion

        #region Constructors
        /// <summary>
        /// An id of -1 marks it as unknown, which makes GetLogsFromWeb look it up before reading
        /// logs. _logs starts as null and is created on demand by the Logs getter.
        /// </summary>
        public TravelBug()
        {
            _id = -1;
            _code = string.Empty;
            _logs = null;
        }
        #endregion

        #region Properties
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Owner
        {
            get { return _owner; }
            set { _owner = value; }
        }

        public DateTime DateReleased
        {
            get { return _releasedDate; }
            set { _releasedDate = value; }
        }

        public string RetrievedCacheCode
        {
            get { return _retrievedCacheCode; }
            set { _retrievedCacheCode = value; }
        }

        public DateTime DateRetrieved
        {
            get { return _retrievedDate; }
            set { _retrievedDate = value; }
        }

        public string PlacedCacheCode
        {
            get { return _placedCacheCode; }
            set { _placedCacheCode = value; }
        }

        public DateTime DatePlaced
        {
            get { return _placedDate; }
            set { _placedDate = value; }
        }

        /// <summary>
        /// Excluded from XML because it is derived from Code and Settings. Only the stored fields
        /// round-trip through Save and LoadFromFile.
        /// </summary>
        [XmlIgnore]
        public string Url
        {
            get { return Settings.TravelBugUrl + "?tb=" + _code; }
        }

        [XmlIgnore]
        public string MapUrl
        {
            get { return Settings.TravelBugMapUrl + "?ID=" + _id.ToString(); }
        }

        /// <summary>
        /// Never returns null. A null list, whether left by construction or set through the setter,
        /// is replaced by an empty one on the next read.
        /// </summary>
        public List<TravelBugLog> Logs
        {
            get
            {
                if (_logs == null)
                {
                    _logs = new List<TravelBugLog>();
                }
                return _logs;
            }
            set { _logs = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns true when at least one log with a Guid was read, and in that case also saves the
        /// bug. Throws ApplicationException when the page reports an error or the id cannot be
        /// found.
        /// </summary>
        public bool GetLogsFromWeb()
        {
            bool retrievedNewInformation = false;

            Progress progress = new Progress();
            // An initial estimate, reset once the number of logs is known.
            progress.Maximum = 20;
            progress.Show("Log download progress");
            try
            {
                #region Import the id of the travel bug
                string content = string.Empty;

                // Only an id of zero or less triggers the lookup, so a saved id avoids the extra
                // page request.
                if (_id <= 0)
                {
                    progress.Increment("Getting travel bug id");
                    content = Program.GetWebPage(Url, true);

                    string error = Program.GetContentFromSpan(content, @"ErrorMessage", true);
                    if (error != string.Empty)
                    {
                        throw new ApplicationException(error);
                    }

                    if (content.IndexOf(@"<a href=""./map.aspx?ID=") != -1)
                    {
                        // The text between the map link prefix and its closing text is taken as
                        // the numeric id. int.Parse throws FormatException if that text is not a
                        // number.
                        content = Program.GetContent(content, @"<a href=""./map.aspx?ID=", @""">View Map</a>");

                        //We have found the id
                        _id = int.Parse(content);
                    }
                    else
                    {
                        //We have not found the id
                        throw new ApplicationException("Unable to download logs for this travel bug.\nGeoScout can only download logs for travel bugs that have moved from their initial location.");
                    }
                }
                #endregion

                #region Import the logs of the travel bug
                //Get the list of travel bug movements from the web
                progress.Increment("Getting log details");
                content = Program.GetWebPage(MapUrl, true);

                //Count how many logs exist - we can not simply count in this collection
                //because different breaks on the web page are used
                progress.Increment("Counting logs returned");
                content = Program.GetContent(content, @"Travel Bug Map", string.Empty);
                // The log links are counted only to size the progress bar. For example, 12 links
                // give a maximum of 16: the 12 logs plus the fixed steps.
                int totalLogs = Regex.Matches(content, @"<a href='http://www.geocaching.com/track/log.aspx").Count;
                progress.Maximum = totalLogs + 4;

                content = Program.GetContent(content, @"<tr bgcolor=""#CFCFCF"">", string.Empty);

                //Import the details of each log in turn
                _logs = new List<TravelBugLog>();
                int numberOfLogsRead = 0;
                // Each call returns the next row's markup and shortens content past it. An empty
                // result ends the loop.
                string contentPiece = GetNextLogImport(ref content);
                while (contentPiece != string.Empty)
                {
                    numberOfLogsRead++;
                    progress.Increment("Processing log " + numberOfLogsRead.ToString());
                    TravelBugLog tbLog = new TravelBugLog();

                    //Get LogGuid which identifies the travel bug log
                    tbLog.Guid = Program.GetContent(contentPiece, @"log.aspx?LUID=", @"'");

                    //Get L.By
                    tbLog.By = Program.GetContent(Program.GetContent(contentPiece, @"<a href=""http://www.geocaching.com/profile", @"</A>"), @">", string.Empty);

                    //Get L.Date
                    string logDate = Program.GetContent(Program.GetContent(contentPiece, @"<td valign=""baseline"" align=""left"" height=16 width=2% nowrap><img", @"</td>"), @"&nbsp;", string.Empty);
                    // The date is read as month/day/year: "M/D/YYYY" split on '/' gives the year
                    // from part 2, the month from part 0 and the day from part 1. Any parse or
                    // range failure leaves Date at its default.
                    string[] logDateBits = logDate.Trim().Split('/');
                    try
                    {
                        tbLog.Date = new DateTime(int.Parse(logDateBits[2]), int.Parse(logDateBits[0]), int.Parse(logDateBits[1]));
                    }
                    catch
                    {
                        //Date not set so do not worry - just leave it as a blank
                    }

                    //Get L.Type - this relies on our Travel Bug Movement collection not having any nested scopes
                    string logType = Program.GetContent(contentPiece, @"../images/icons/", @".gif");
                    // The comparison ignores case. Icon names other than these four map to
                    // Unknown.
                    switch (logType.ToLower())
                    {
                        case @"picked_up":
                            tbLog.Type = TravelBugLogType.Retrieved;
                            break;
                        case @"dropped_off":
                            tbLog.Type = TravelBugLogType.Placed;
                            break;
                        case @"icon_discovered":
                            tbLog.Type = TravelBugLogType.Discovered;
                            break;
                        case @"icon_note":
                            tbLog.Type = TravelBugLogType.Note;
                            break;
                        default:
                            tbLog.Type = TravelBugLogType.Unknown;
                            break;
                    }

                    //Get C.Guid and C.Name
                    tbLog.CacheGuid = Program.GetContent(contentPiece, @"http://www.geocaching.com/seek/cache_details.aspx?guid=", @""">");
                    tbLog.CacheName = Program.GetContent(Program.GetContent(contentPiece, @"<a href=""http://www.geocaching.com/seek/cache_details.aspx", @"</a>"), @">", string.Empty);

                    //Get W and S (of "On MapQuest satellite image centered at")
                    //If not set, this information is set to 0
                    try
                    {
                        // Both coordinates are parsed in one try block. If the latitude fails, the
                        // longitude is not attempted; if only the longitude fails, the latitude
                        // stays set.
                        tbLog.CacheLatitude = double.Parse(Program.GetContent(contentPiece, @"&lat=", @"&lon="));
                        tbLog.CacheLongitude = double.Parse(Program.GetContent(contentPiece, @"&lon=", @""">zoom to"));
                    }
                    catch { }

                    //Add the movement to the collection
                    if (tbLog.Guid != string.Empty)
                    {
                        // A row without a log Guid is dropped and does not count as new
                        // information.
                        retrievedNewInformation = true;
                        _logs.Add(tbLog);
                    }

                    //Get the next log
                    contentPiece = GetNextLogImport(ref content);
                }
                #endregion

                if (retrievedNewInformation)
                {
                    progress.Increment("Saving travel bug");
                    //Save the travel bug
                    this.Save();
                }
            }
            finally
            {
                //Hide the progress bar
                progress.Stop();
            }

            return retrievedNewInformation;
        }

        /// <summary>
        /// Splits off the text before the next row divider, then removes both that text and the
        /// divider from content. Example: a 100-character piece gives start = 100 + 22 = 122. If
        /// content is no longer than 122 characters it becomes empty; otherwise it continues from
        /// index 122. Once content is empty, the method returns an empty string at once.
        /// </summary>
        private string GetNextLogImport(ref string content)
        {
            if (content == string.Empty) return string.Empty;
            const string divider = @"<tr bgcolor=""#CFCFCF"">";
            string result = Program.GetContent(content, string.Empty, divider);
            int start = result.Length + divider.Length;
            if (start < content.Length)
            {
                content = content.Substring(start);
            }
            else
            {
                content = string.Empty;
            }
            return result;
        }

        /// <summary>
        /// Throws ApplicationException when the page shows an error message. Any failure while
        /// extracting fields is rethrown as ApplicationException, with the original as its inner
        /// exception. On success the bug is saved.
        /// </summary>
        public void LoadFromWeb()
        {
            string content = Program.GetWebPage(Url, true);

            string error = Program.GetContentFromSpan(content, @"ErrorMessage", true);
            if (error != string.Empty)
            {
                throw new ApplicationException(error);
            }

            try
            {
                #region Get the ID of the travel bug
                // Id is updated only when the map link is present; otherwise the existing value is
                // kept.
                if (content.IndexOf(@"<a href=""./map.aspx?ID=") != -1)
                {
                    _id = int.Parse(Program.GetContent(content, @"<a href=""./map.aspx?ID=", @""">View Map</a>"));
                }
                #endregion

                #region Get the travel bug name
                _name = Program.GetContentFromSpan(content, @"lbHeading", false);
                #endregion

                #region Get the travel bug owner
                _owner = Program.GetContent(Program.GetContent(content, @"<a id=""BugDetail_BugOwner""", "</a>"), ">", string.Empty);
                #endregion

                #region Get the travel bug released date
                string text = Program.GetContentFromSpan(content, @"BugDetail_BugReleaseDate", true);
                if (text == string.Empty)
                {
                    _releasedDate = DateTime.MinValue;
                }
                else
                {
                    text = Program.GetContent(text, ",", string.Empty);
                    // Commas are removed and the text is split on spaces into month name, day and
                    // an optional year. Example: "March 6" gives two parts, so the year falls back
                    // to the current year; "March 6, YYYY" gives three, and the year is parsed.
                    string[] textBits = text.Trim().Replace(",", "").Split(' ');
                    //Release date has no year (hopefully due to the year being the current year) and is not done in numeric format
                    _releasedDate = new DateTime(textBits.Length == 3 ? int.Parse(textBits[2]) : DateTime.Today.Year, Program.GetMonthFromString(textBits[0]), int.Parse(textBits[1]));
                }
                #endregion

                // Saving happens inside the try block, so a write failure is also reported as a
                // download error.
                Save();
            }
            catch (Exception ex)
            {
                throw new ApplicationException("Unexpected error downloading travel bug details: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Throws ApplicationException when the file is missing. Otherwise it returns the
        /// deserialised bug, whose Url and MapUrl follow from the restored Code and Id.
        /// </summary>
        public static TravelBug LoadFromFile(string fileName)
        {
            if (!File.Exists(fileName))
                throw new ApplicationException("The file [" + fileName + "] cannot be found.");

            TravelBug result = null;

            using (Stream fs = new FileStream(fileName, FileMode.Open))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(TravelBug));
                result = (TravelBug)serializer.Deserialize(fs);
                fs.Close();
            }

            return result;
        }

        public void Save()
        {
            // The file name is the bug code with a .tbx extension, so two bugs with the same code
            // share one file.
            string filename = Path.Combine(Settings.DataFolder, _code + ".tbx");

            // FileMode.Create replaces any existing file.
            using (Stream fs = new FileStream(filename, FileMode.Create))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(TravelBug));
                serializer.Serialize(fs, this);
                fs.Flush();
                fs.Close();
            }
        }
        #endregion
    }
}
