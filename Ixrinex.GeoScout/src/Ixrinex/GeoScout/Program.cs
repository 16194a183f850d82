/*
 * Serves as the application's static entry point and shared state hub. Main sets product metadata,
 * hooks the GPS receiver's fix and stop events, and runs the main form. If an exception escapes,
 * it logs the whole inner-exception chain, then tears down the form and the receiver. The
 * receiver, the map control and the folder cache list are each created lazily on first access and
 * kept for the session. StartGps checks settings, may prepare an NMEA log file that Gps_Fix
 * appends to, and may switch on Bluetooth, which Gps_Stopped later offers to switch off. The
 * remaining helpers fetch web pages behind a cookie-based login and scrape text out of the
 * returned HTML.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Globalization;
using System.IO;
using Brarira.Framework;

using Ixrinex.Gps;
using Ixrinex.GeoScout.Forms;
using Ixrinex.GeoScout.Controls;

namespace Ixrinex.GeoScout
{
    /// <summary>
    /// Derives from the framework's CE program class, whose static Title, WriteLog, ProductId and
    /// BluetoothMode members are used unqualified throughout this class.
    /// </summary>
    public class Program : Brarira.Framework.CE.Program
    {
        public static string[] CommandLineArguments;
        /// <summary>
        /// Captured from the main form before it runs, so other code can read the scaling of the
        /// main form through the AutoScaleDimensions property.
        /// </summary>
        static SizeF _autoScaleDimensions;

        static Position _navigateTo;
        static Cache _cache;
        /// <summary>
        /// Null means the folder has not been scanned yet; the CurrentFolderCaches getter rebuilds
        /// the list whenever it finds null here.
        /// </summary>
        static List<Cache> _currentFolderCaches;
        static Position _distancePosition;
        public static bool GpsWriteNmeaFile;
        public static bool GpsIsEmulation;
        /// <summary>
        /// Holds the raw Set-Cookie header returned by the login post; null or empty makes the next
        /// login-requiring GetWebPage call log in again.
        /// </summary>
        static string _cookies;
        static MapImage _mapImage;
        static Nmea _gps;
        /// <summary>
        /// An empty string means NMEA logging is off; Gps_Fix compares against "" to decide whether
        /// to write.
        /// </summary>
        static string _nmeaOutputFile;
        /// <summary>
        /// Set only when StartGps itself turned the radio on, so Gps_Stopped offers to turn off
        /// only a radio this session switched on.
        /// </summary>
        static bool _btConnectedThisSession;
        /// <summary>
        /// Guards GetWebPage so that a detected logout triggers at most one recursive retry per
        /// outer call.
        /// </summary>
        static bool _retryWeb;

        [MTAThread]
        static void Main(string[] args)
        {
            Program.CommandLineArguments = args;

            Program.ProductId = 42;
            Program.Company = "Ixrinex";
            Program.Title = "GeoScout";
            Program.RequiresYear = false;
            Program.DisclaimerText = "The authors and distributors accept no responsibility or liability whatsoever from the use of this product.\r\n\r\nUnauthorised copying or distribution of this program or any parts thereof is strictly prohibited under U.K. and international law and WILL result in criminal proceedings to the maximum permitted under such law.\r\n\r\nGeocaching, hiking, backpacking and other outdoor activities involve risk to both persons and property. There are many variables including, but not limited to, weather, fitness level, terrain features and outdoor experience, that must be considered prior to seeking or placing a Cache. Be prepared for your journey and be sure to check the current weather and conditions before heading outdoors. Always exercise common sense and caution.\r\n\r\n© Jane Example 2005-6.\r\nwebsite: \twww.trailsoft.example/app\r\nemail: \tsupport@trailsoft.example";

            // The form is created outside the try so the finally block can always dispose it, and
            // its scale is read here before the message loop starts.
            Main main = new Main();
            _autoScaleDimensions = main.AutoScaleDimensions;

            try
            {
                // Reading the Gps property here creates the receiver, so both handlers are
                // attached once for the whole run and StartGps never needs to attach them again.
                Gps.Fix += new Gps.NmeaEventHandler(Gps_Fix);
                Gps.Stopped+=new EventHandler(Gps_Stopped);

                Application.Run(main);
            }
            catch (Exception e)
            {
                // Logs the outer message and stack trace, then each inner exception in turn, and
                // ends with a blank line to separate this entry in the log.
                Program.WriteLog(e.Message);
                Program.WriteLog(e.StackTrace);
                Exception e2 = e.InnerException;
                while (e2 != null)
                {
                    Program.WriteLog("Inner exception:");
                    Program.WriteLog(e2.Message);
                    Program.WriteLog(e2.StackTrace);
                    e2 = e2.InnerException;
                }
                Program.WriteLog(string.Empty);

                // The framework's exception dialog is shown only after the log is written; the
                // using block disposes the dialog once it closes.
                using (Brarira.Framework.Forms.Exception eForm = new Brarira.Framework.Forms.Exception(e))
                {
                    eForm.ShowDialog();
                }
            }
            finally
            {
                // Each teardown step has its own try, so a failure while disposing the form still
                // lets the GPS receiver be stopped, and both fields are cleared in finally blocks
                // regardless of errors.
                try
                {
                    main.Dispose();
                }
                catch { }
                finally
                {
                    main = null;
                }
                try
                {
                    if (_gps != null)
                    {
                        _gps.Stop();
                        _gps.Dispose();
                    }
                }
                catch { }
                finally { _gps = null; }
            }
        }

        public static SizeF AutoScaleDimensions
        {
            get { return _autoScaleDimensions; }
        }

        public static Position DistancePosition
        {
            get { return _distancePosition; }
            set { _distancePosition = value; }
        }

        public static bool StartGps()
        {
            // A port value of -1 means none is configured; emulation needs no port, so only a real
            // receiver is refused here.
            if (Settings.GpsComPort == -1 && !GpsIsEmulation)
            {

                // Restores the normal cursor before any dialog, because callers may be showing a
                // wait cursor; the wait cursor is put back after the file dialog.
                Cursor.Current = Cursors.Default;

                MessageBox.Show("COM port must be specified for GPS using Tools, Options menu.", Title,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }

            // Reset on every start so that a log file chosen in an earlier session is not written
            // to when logging is now off.
            _nmeaOutputFile = "";
            if (GpsWriteNmeaFile)
            {
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*";
                dlg.FilterIndex = 1;

                Cursor.Current = Cursors.Default;

                // Cancelling the file dialog aborts the whole start, and the receiver is not
                // started.
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }

                Cursor.Current = Cursors.WaitCursor;

                _nmeaOutputFile = dlg.FileName;

                // Answering No deletes the file so that Gps_Fix begins a new one; answering Yes
                // keeps it, and later writes append because Gps_Fix opens the file in append mode.
                if (File.Exists(_nmeaOutputFile))
                {
                    if (MessageBox.Show("Do you want to append data to the existing file?", Title,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
                    {
                        File.Delete(_nmeaOutputFile);
                    }
                }
            }

            try
            {
                if (GpsIsEmulation)
                {
                    Program.Gps.IsEmulation = true;
                }
                else
                {
                    Program.Gps.IsEmulation = false;
                    Program.Gps.CommPort = Settings.GpsComPort;
                    Program.Gps.BaudRate = Settings.GpsBaudRate;

                    if (Settings.GpsIsBluetooth)
                    {
                        // Offers to switch the radio on only when its mode is below On; if
                        // switching fails, the error is shown but Start is still attempted, and a
                        // failure there lands in the outer catch.
                        if (Brarira.Framework.CE.Program.BluetoothMode < BluetoothRadioMode.On)
                        {
                            if (MessageBox.Show("You have indicated that this is a Bluetooth GPS.\nDo you want to start the Bluetooth radio now?", Title,
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                            {
                                try
                                {
                                    Brarira.Framework.CE.Program.BluetoothMode = BluetoothRadioMode.On;
                                    // Set only after the mode assignment returns without throwing,
                                    // so a failed switch-on is never later offered for switch-off.
                                    _btConnectedThisSession = true;
                                }
                                catch (Exception e)
                                {
                                    MessageBox.Show(e.Message, Title,
                                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                                }
                            }
                        }
                    }
                }
                // Any exception from configuring or starting the receiver is caught below,
                // reported with a Bluetooth hint, and turned into a false return.
                Program.Gps.Start();
            }
            catch (Exception e)
            {
                Cursor.Current = Cursors.Default;

                MessageBox.Show("Unable to start GPS.\nIf you have a BlueTooth GPS make sure that it is switched on and in range.\n(" + e.Message + ")", Title,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);

                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs on every fix; the file is opened in append mode, written and closed each time, so
        /// each batch of sentences reaches disk before the next fix arrives.
        /// </summary>
        static void Gps_Fix(object sender, NmeaEventArgs e)
        {
            if (_nmeaOutputFile != "")
            {
                using (StreamWriter sw = new StreamWriter(_nmeaOutputFile, true))
                {
                    foreach (string nmea in e.NmeaSentences)
                    {
                        sw.WriteLine(nmea);
                    }
                }
            }
        }

        static void Gps_Stopped(object sender, EventArgs e)
        {
            // Emulated receivers never involve the radio, so there is nothing to offer.
            if (!Gps.IsEmulation)
            {
                if (Settings.GpsIsBluetooth && _btConnectedThisSession)
                {
                    if (Brarira.Framework.CE.Program.BluetoothMode != BluetoothRadioMode.Off)
                    {
                        if (MessageBox.Show("You have indicated that this is a Bluetooth GPS.\nDo you want to stop the Bluetooth radio now?", Title,
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                        {
                            try
                            {
                                Brarira.Framework.CE.Program.BluetoothMode = BluetoothRadioMode.Off;
                            }
                            catch (ApplicationException excp)
                            {
                                MessageBox.Show(excp.Message, Title,
                                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                            }

                        }
                    }
                }
            }
        }

        public static Position NavigateTo
        {
            get { return _navigateTo; }
            set { _navigateTo = value; }
        }

        public static Cache Cache
        {
            get { return _cache; }
            set
            {
                _cache = value;
                // Setting a cache also moves the navigation target to that cache's position, while
                // setting NavigateTo directly leaves Cache unchanged.
                _navigateTo = _cache.Position;
            }
        }

        public static List<Cache> CurrentFolderCaches
        {
            // On first access, scans Settings.CurrentFolder for *.gpx files and loads one Cache
            // per file; files that throw while loading are skipped silently, so a folder with
            // three files, one malformed, yields a list of two.
            get
            {
                if (_currentFolderCaches == null)
                {
                    _currentFolderCaches = new List<Cache>();

                    string[] gpxFiles = Directory.GetFiles(Settings.CurrentFolder, "*.gpx");

                    for (int i = 0; i < gpxFiles.Length; i++)
                    {
                        try
                        {
                            Cache cache = new Cache();
                            cache.LoadFromFile(gpxFiles[i]);
                            _currentFolderCaches.Add(cache);
                        }
                        catch { }
                    }
                }

                return _currentFolderCaches;
            }

            // Accepts only null, which discards the cached list so that the next read rescans the
            // folder; any other value throws.
            set
            {
                if (value != null)
                {
                    throw new InvalidOperationException("Can only set CurrentFolderCaches to null.");
                }
                _currentFolderCaches = null;
            }
        }

        public static string SessionCookies
        {
            get { return _cookies; }
            set { _cookies = value; }
        }

        public static CultureInfo CultureInfo
        {
            // Returns a new en-US culture on every call, built with user overrides disabled, so
            // parsing and formatting ignore the device's regional settings (for example, "." is
            // always the decimal separator).
            get { return new CultureInfo("en-US", false); }
        }

        public static MapImage MapImage
        {
            get
            {
                if (_mapImage == null)
                {
                    // Created once and shared, so every caller gets the same control instance;
                    // Dock Fill makes it fill whichever parent it is placed in.
                    _mapImage = new MapImage();
                    _mapImage.Dock = DockStyle.Fill;
                    _mapImage.TabIndex = 0;
                }

                return _mapImage;
            }
        }

        public static Nmea Gps
        {
            get
            {
                if (_gps == null)
                {
                    _gps = new Nmea();
                    // These settings are applied only when the receiver is first created; later
                    // accesses return the same receiver unchanged.
                    _gps.FixInterval = 500;
                    _gps.KeepHistory = false;
                }
                return _gps;
            }
        }

        internal static string DistanceUnitSymbol
        {
            get
            {
                // Any unit other than Miles or Kilometres falls through to the nautical-mile
                // symbol.
                switch (Settings.DistanceUnits)
                {
                    case DistanceUnit.Miles:
                        return "mi";
                    case DistanceUnit.Kilometres:
                        return "km";
                    default:
                        return "NM";
                }
            }
        }

        /// <summary>
        /// Fetches a page with a GET, logging in first when required and no session cookie is held,
        /// then retries once if the page no longer shows the logged-in marker.
        /// </summary>
        public static string GetWebPage(string url, bool isLoginRequired)
        {
            string content;
            try
            {
                HttpWebRequest request;
                HttpWebResponse response;

                // Logging in takes two requests: a GET of the login page to obtain its view state,
                // then a POST of that view state with the stored username and password.
                if (isLoginRequired && Settings.Username != string.Empty)
                {
                    if (SessionCookies == null || SessionCookies == string.Empty)
                    {
                        request = WebRequest.Create(Settings.LoginUrl) as HttpWebRequest;
                        request.UserAgent = "Mozilla";
                        request.Method = "GET";
                        request.ContentType = "text/html";
                        request.KeepAlive = true;
                        // WebTimeout is in seconds and the request timeout is in milliseconds, so
                        // a setting of 30 gives 30000.
                        request.Timeout = Settings.WebTimeout * 1000;
                        response = request.GetResponse() as HttpWebResponse;

                        using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                        {
                            content = sr.ReadToEnd();
                            sr.Close();
                        }

                        StringBuilder post = new StringBuilder();

                        post.Append("__VIEWSTATE=" + ExtractViewState(content));
                        post.Append("&myUsername=" + HttpUtility.UrlEncode(Settings.Username));
                        post.Append("&myPassword=" + HttpUtility.UrlEncode(Settings.Password));
                        post.Append("&cookie=checked");
                        post.Append("&Button1=Login");

                        request = WebRequest.Create(Settings.LoginUrl) as HttpWebRequest;
                        request.UserAgent = "Mozilla";
                        request.Method = "POST";
                        request.ContentType = "application/x-www-form-urlencoded";
                        request.ContentLength = post.ToString().Length;
                        request.KeepAlive = true;
                        request.Timeout = Settings.WebTimeout * 1000;
                        using (StreamWriter sw = new StreamWriter(request.GetRequestStream()))
                        {
                            sw.Write(post.ToString());
                            sw.Close();
                        }

                        response = request.GetResponse() as HttpWebResponse;

                        // The whole Set-Cookie header is kept as one string and later sent back
                        // verbatim as the Cookie header.
                        SessionCookies = response.Headers["Set-Cookie"];

                        response.Close();
                    }
                }

                request = WebRequest.Create(url) as HttpWebRequest;
                request.UserAgent = "Mozilla";
                request.Method = "GET";
                request.ContentType = "text/html";
                request.KeepAlive = true;
                request.Timeout = Settings.WebTimeout * 1000;
                // The stored cookies are sent on every request, including requests that need no
                // login, in which case the value may be null.
                request.Headers["Cookie"] = SessionCookies;
                response = request.GetResponse() as HttpWebResponse;

                using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                {
                    content = sr.ReadToEnd();
                    sr.Close();
                }

                // If the page lacks the phrase "you are logged ", the session is treated as
                // expired: cookies are cleared and the method calls itself once. The _retryWeb
                // flag stops further recursion, and the finally block clears it even if the retry
                // throws.
                if (isLoginRequired &&  Settings.Username != string.Empty && SessionCookies != null && SessionCookies != string.Empty)
                {
                    if (!_retryWeb)
                    {
                        if (content.IndexOf("you are logged ") == -1)
                        {
                            // We appear to be logged off. Log in again and get the content again.
                            _retryWeb = true;
                            SessionCookies = null;
                            try
                            {
                                content = GetWebPage(url, isLoginRequired);
                            }
                            finally
                            {
                                _retryWeb = false;
                            }
                        }
                    }
                }
            }
            catch (WebException e)
            {
                // Only WebException is wrapped in an ApplicationException; other exceptions
                // propagate unchanged.
                throw new ApplicationException("An error occurred accessing the web:\n" + e.Message);
            }

            return content;
        }

        /// <summary>
        /// Requests the next page of a paged result by posting back the page's view state with the
        /// last pager-link match as the event target. It returns an empty string when that link is
        /// not labelled next, and reuses the existing session cookies without logging in.
        /// </summary>
        public static string GetNextWebPage(string url, string content, string pagerPattern)
        {
            try
            {
                MatchCollection matches = Regex.Matches(content, pagerPattern);
                string nextMatch = matches[matches.Count - 1].ToString();
                // Reads the four characters starting ten characters after the end of the last
                // match and compares them case-insensitively with "next"; if the match ends at
                // index 100, characters 110 to 113 are checked.
                if (content.Substring(content.IndexOf(nextMatch) + nextMatch.Length + 10, 4).ToLower() != "next")
                {
                    return string.Empty;
                }

                StringBuilder post = new StringBuilder();

                post.Append("__VIEWSTATE=" + ExtractViewState(content));
                // The matched link name has '$' turned into ':', so "a$b$c" becomes "a:b:c" in the
                // event target.
                post.Append("&__EVENTTARGET=" + string.Join(":", nextMatch.Split('$')));
                post.Append("&__EVENTARGUMENT=");

                HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
                request.UserAgent = "Mozilla";
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                request.ContentLength = post.ToString().Length;
                request.KeepAlive = true;
                request.Timeout = Settings.WebTimeout * 1000;
                request.Headers["Cookie"] = SessionCookies;
                using (StreamWriter sw = new StreamWriter(request.GetRequestStream()))
                {
                    sw.Write(post.ToString());
                    sw.Close();
                }

                HttpWebResponse response = request.GetResponse() as HttpWebResponse;

                using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                {
                    content = sr.ReadToEnd();
                    sr.Close();
                }
            }
            catch (WebException e)
            {
                throw new ApplicationException("An error occurred accessing the web:\n" + e.Message);
            }

            return content;
        }

        /// <summary>
        /// Finds the first "__VIEWSTATE", then the first value=" after it, and takes the text up to
        /// the next quote; given name="__VIEWSTATE" value="xyz", it returns the URL-encoded form of
        /// xyz, ready for a form body.
        /// </summary>
        private static string ExtractViewState(string s)
        {
            string viewStateNameDelimiter = "__VIEWSTATE";
            string valueDelimiter = "value=\"";

            int viewStateNamePosition = s.IndexOf(viewStateNameDelimiter);
            int viewStateValuePosition = s.IndexOf(valueDelimiter, viewStateNamePosition);
            int viewStateStartPosition = viewStateValuePosition + valueDelimiter.Length;
            int viewStateEndPosition = s.IndexOf("\"", viewStateStartPosition);

            return Brarira.Web.HttpUtility.UrlEncode(s.Substring(viewStateStartPosition, viewStateEndPosition - viewStateStartPosition));
        }

        /// <summary>
        /// Returns the inner text of the span with the given id, skipping over nested spans. Given
        /// &lt;span id="x" class="c"&gt;a&lt;span&gt;b&lt;/span&gt;c&lt;/span&gt;, the first end
        /// tag follows b, but the text before it contains "&lt;span", so the search moves to the
        /// next end tag. The result is a&lt;span&gt;b&lt;/span&gt;c, and when replaceHtml is true
        /// the inner tags are then stripped to give abc.
        /// </summary>
        public static string GetContentFromSpan(string content, string spanName, bool replaceHtml)
        {
            string startDelimiter = "<span id=\"" + spanName + "\"";
            string endDelimiter = "</span>";

            int startDelimiterPos = content.IndexOf(startDelimiter);
            if (startDelimiterPos == -1)
            {
                return string.Empty;
            }

            content = content.Substring(startDelimiterPos + startDelimiter.Length);
            int endDelimiterPos = content.IndexOf(endDelimiter);

            int pos = 0;
            // Each pass checks only the text between the previous end tag and the current one, so
            // every nested opening tag found pushes the end one closing tag further out.
            while (content.Substring(pos, endDelimiterPos - pos).IndexOf("<span") != -1)
            {
                pos = endDelimiterPos + endDelimiter.Length;
                endDelimiterPos = content.IndexOf(endDelimiter, pos);
            }

            if (endDelimiterPos != -1)
            {
                content = content.Substring(0, endDelimiterPos);
            }

            // Cuts everything up to the first ">", which drops the rest of the opening tag, such
            // as class attributes.
            content = GetContent(content, ">", string.Empty);

            if (replaceHtml)
            {
                content = ReplaceHtml(content);
            }

            return content;
        }

        /// <summary>
        /// Returns the text between two delimiters. An empty start delimiter means start at the
        /// beginning; a missing start delimiter gives an empty result; an empty or missing end
        /// delimiter keeps the rest of the text. Any exception also yields an empty string.
        /// </summary>
        public static string GetContent(string content, string startDelimiter, string endDelimiter)
        {
            try
            {
                int pos = 0;

                if (startDelimiter != string.Empty)
                {
                    pos = content.IndexOf(startDelimiter);
                    if (pos == -1)
                    {
                        return string.Empty;
                    }

                    content = content.Substring(pos + startDelimiter.Length);
                }

                if (endDelimiter != string.Empty)
                {
                    pos = content.IndexOf(endDelimiter);
                    if (pos != -1)
                    {
                        content = content.Substring(0, pos);
                    }
                }

                return content;
            }
            catch { return string.Empty; }
        }

        /// <summary>
        /// Turns paragraph and line-break tags into CRLFs, matching only the exact lower-case or
        /// upper-case forms shown. It then collapses runs of blank lines, decodes HTML entities and
        /// finally strips the remaining tags.
        /// </summary>
        public static string ReplaceHtml(string content)
        {
            content = content.Replace("<p>", "\r\n\r\n");
            content = content.Replace("<P>", "\r\n\r\n");
            content = content.Replace("<br>", "\r\n");
            content = content.Replace("<BR>", "\r\n");

            // The loop is needed because a single Replace pass can leave a run behind: four CRLFs
            // become three after one pass, and the second pass reduces them to two.
            while (content.IndexOf("\r\n\r\n\r\n") != -1)
            {
                content = content.Replace("\r\n\r\n\r\n", "\r\n\r\n");
            }

            content = HttpUtility.HtmlDecode(content);
            return RemoveHtml(content);
        }

        /// <summary>
        /// Repeatedly removes everything from the first "&lt;" to the next "&gt;", rescanning from
        /// the start each time; an unmatched "&lt;" stops the loop, so "a&lt;b&gt;c&lt;d" becomes
        /// "ac&lt;d".
        /// </summary>
        public static string RemoveHtml(string content)
        {
            int pos;
            int pos2;

            pos = content.IndexOf("<");
            while (pos != -1)
            {
                pos2 = content.IndexOf(">", pos);
                if (pos2 == -1)
                {
                    break;
                }

                content = content.Substring(0, pos) + content.Substring(pos2 + 1);

                pos = content.IndexOf("<");
            }

            return content;
        }

        /// <summary>
        /// Converts month name to a number.
        /// </summary>
        /// <param name="month">Field contents obtainedfrom website.</param>
        /// <returns>Integer from 1 to 12, or -1 if it can't convert it.</returns>
        public static int GetMonthFromString(string month)
        {
            // Matching is case-insensitive and accepts only the three-letter abbreviation or the
            // full name, so "Sept" returns -1.
            switch (month.ToLower())
            {
                case "jan":
                case "january":
                    return 1;
                case "feb":
                case "february":
                    return 2;
                case "mar":
                case "march":
                    return 3;
                case "apr":
                case "april":
                    return 4;
                case "may":
                    return 5;
                case "jun":
                case "june":
                    return 6;
                case "jul":
                case "july":
                    return 7;
                case "aug":
                case "august":
                    return 8;
                case "sep":
                case "september":
                    return 9;
                case "oct":
                case "october":
                    return 10;
                case "nov":
                case "november":
                    return 11;
                case "dec":
                case "december":
                    return 12;
                default:
                    return -1;
            }

        }

    }
}
