using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Brarira.Web;

namespace Ixrinex.GeoScout
{
	/// <summary>
	/// This class is the main library program class
	/// </summary>
	public class Program : Brarira.Framework.CE.Program
    {
		//Misc constants
		public const int DefaultZoom = 15;
        public const double MapZoomRadius = 0.01;
        // separates the travel bug entries stored in a log
        public const string CommaString = ",";
        // the five-character code that a verification date is stored after when there is no code yet
        internal const string MinDateString = "00000";

        static bool m_isVerified = false;
        static bool m_isVerificationInProgress = false;
        static bool m_isDatabaseVersionUpgraded = false;
        static bool m_isAttemptingResubmitOnDenied = false;
        private static Brarira.Framework.Data m_data;
        private static System.Drawing.SizeF m_autoScaleDimensions;
        private static Cache m_CurrentCache;
        private static string m_sessionCookies;
        private static Ixrinex.Gps.Nmea m_nmea;
        private static Ixrinex.Gps.Position m_scrollTo;
        private static Ixrinex.Gps.Position m_navigateTo;
        private static Ixrinex.Gps.Position m_distancePos;

        public static bool GpsWriteNmeaFile = false;
        public static bool GpsIsEmulation = false;

		/// <summary>
		/// This function returns the program's data provider
		/// </summary>
        internal static Brarira.Framework.Data GetProgramData()
        {
            if (m_data == null)
            {
                m_data = new Brarira.Framework.Data();

                // Gather the database file from the settings
                string dbFileName = Settings.DatabaseFile;
                if (dbFileName == string.Empty)
                    dbFileName = Path.Combine(Brarira.Framework.Program.Location, Brarira.Framework.CE.Program.Title.Replace(" ", string.Empty) + ".sdf");

                // Set the database file name
                m_data.DBFileName = dbFileName;

                // Create the database if it does not exist
                if (!File.Exists(dbFileName))
                {
                    // If there is an empty database
                    if (File.Exists(Path.Combine(Brarira.Framework.Program.Location, "empty.sdf")))
                    {
                        switch (MessageBox.Show("The database : " + dbFileName + "\r\ncould not be found. Do you wish to select a new location?", Brarira.Framework.CE.Program.Title, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1))
                        {
                            case DialogResult.No:
                                break;
                            case DialogResult.Yes:
                                using (Brarira.Windows.Forms.FolderBrowserDialog fb = new Brarira.Windows.Forms.FolderBrowserDialog())
                                {
                                    fb.Text = "Browse for folder containing tracking database";
                                    fb.SelectedPath = Path.GetDirectoryName(dbFileName);
                                    Cursor.Current = Cursors.Default;
                                    if (fb.ShowDialog() == DialogResult.Cancel)
                                        return null;

                                    dbFileName = Path.Combine(fb.SelectedPath, Brarira.Framework.CE.Program.Title.Replace(" ", string.Empty) + ".sdf");
                                    m_data.DBFileName = dbFileName;
                                    Cursor.Current = Cursors.WaitCursor;
                                }
                                if (!m_data.CreateDatabase())
                                {
                                    MessageBox.Show("Error initializing the database", Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                                    return null;
                                }
                                if (!m_data.ExecuteFile(Brarira.Framework.Program.Location + "\\Empty_v2.sdf.sql"))
                                    return null;
                                m_data.CloseDatabase();
                                break;
                            case DialogResult.Cancel:
                                return null;
                        }
                    }
                    else
                        m_data.DBFileName = Brarira.Framework.Program.Location + "\\" + Brarira.Framework.CE.Program.Title.Replace(" ", string.Empty) + ".sdf";
                }

                // Open the database
                if (!m_data.OpenDatabase())
                    return null;

                // Save the setting
                Settings.DatabaseFile = m_data.DBFileName;
                Settings.Save();
            }
            return m_data;
        }
        /// <summary>
        /// This function does a check on the database version against the application's version
        /// </summary>
        public static void CheckDatabaseVersion()
        {
            if (GetProgramData() == null)
                throw new ApplicationException("Error initializing data provider");

            Version dbVersion = new System.Version(Settings.Configuration.DatabaseVersion.Major, Settings.Configuration.DatabaseVersion.Minor, Settings.Configuration.DatabaseVersion.Build);
            Version appVersion = new System.Version(Brarira.Framework.CE.Program.Version.Major, Brarira.Framework.CE.Program.Version.Minor, Brarira.Framework.CE.Program.Version.Build);

            if (dbVersion == appVersion)
                return;

            if (dbVersion > appVersion)
                throw new ApplicationException("WARNING!\r\n\r\nYour database version is: " + Settings.Configuration.DatabaseVersion + "\r\n\r\nThis application is only compatible up to: " + Brarira.Framework.CE.Program.Version + "\r\n\r\nPlease select another database from the main Settings dialog, then restart this application.");

            m_isDatabaseVersionUpgraded = false;

            CheckDatabaseVersion(new System.Version(2, 0, 1));
            CheckDatabaseVersion(new System.Version(2, 0, 2));
            CheckDatabaseVersion(new System.Version(2, 0, 3));
            CheckDatabaseVersion(new System.Version(2, 0, 4));
            CheckDatabaseVersion(new System.Version(2, 0, 5));
            CheckDatabaseVersion(new System.Version(2, 0, 6));
            CheckDatabaseVersion(new System.Version(2, 0, 8));
            CheckDatabaseVersion(new System.Version(2, 0, 14));
            CheckDatabaseVersion(new System.Version(2, 0, 15));
            CheckDatabaseVersion(new System.Version(2, 1, 0));
            CheckDatabaseVersion(new System.Version(2, 1, 1));
            CheckDatabaseVersion(new System.Version(2, 1, 2));
            CheckDatabaseVersion(new System.Version(2, 1, 3));
            CheckDatabaseVersion(new System.Version(2, 1, 4));
            CheckDatabaseVersion(new System.Version(2, 1, 5));
            CheckDatabaseVersion(new System.Version(2, 1, 6));
            CheckDatabaseVersion(new System.Version(2, 1, 7));

            // If this DB was upgraded to a new version, do these things
            if(m_isDatabaseVersionUpgraded)
            {
                AlterTable("IF0_RawData");
                AlterTable("IF0_CO");
                AlterTable("IF0_CO_Edit");
                AlterTable("IF0_Cache_Stat");
                AlterTable("IF0_Cache_Stat_Edit");
                AlterTable("IF0_Logs");
                RebuildFilterList();
                try
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                }
                catch (Brarira.Framework.DataWarningException) { }
                catch (Exception ex)
                {
                    throw new ApplicationException("Error repairing database :\r\n\r\n" + ex.Message);
                }

                // Forces this to reload the version from the database - this is the most efficient way
                // to flush the cache
                Settings.Configuration = null;
            }
            dbVersion = new System.Version(Settings.Configuration.DatabaseVersion.Major, Settings.Configuration.DatabaseVersion.Minor, Settings.Configuration.DatabaseVersion.Build);
            if (dbVersion != appVersion)
                throw new ApplicationException("WARNING!\r\n\r\nYour database version is: " + Settings.Configuration.DatabaseVersion + "\r\n\r\nThis application is only compatible up to: " + Brarira.Framework.CE.Program.Version + "\r\n\r\nPlease select another database from the main Settings dialog, then restart this application.");
        }
        public static void SwapDatabase()
        {
            m_data.CloseDatabase();
            m_data.Dispose();
            m_data = null;
            CheckDatabaseVersion();
        }
        private static void CheckDatabaseVersion(System.Version version)
        {
            if (Settings.Configuration.DatabaseVersion < version)
            {
                MessageBox.Show("Upgrading your database to version: " + version.ToString() + "\r\n\r\nClick OK to continue.\r\n\r\nNOTE: This can take up may take several minutes for some databases, so please be patient.", Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);

                string strFileName = Path.Combine(Brarira.Framework.Program.Location, "SQL-" + version.Major + "_" + version.Minor + "_" + version.Build + ".sql");

                if (!File.Exists(strFileName))
                    throw new ApplicationException("The upgrade file : " + strFileName + " could not be found.\r\n\r\nPlease contact : support@vendor.example for assistance with upgrading your database.");
                if (!m_data.ExecuteFile(strFileName))
                    throw new ApplicationException("Error upgrading your database.\r\n\r\nPlease contact : support@vendor.example for assistance with upgrading your database.");

                MessageBox.Show("Upgrade of your database to version : " + version.ToString() + "_", Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                m_isDatabaseVersionUpgraded = true;
            }
        }
        public static void ShrinkDatabase()
        {
            Microsoft.WindowsCE.Forms.Notification n = new Microsoft.WindowsCE.Forms.Notification();
            n.Caption = "Shrink Database";
            n.InitialDuration = 15;
            n.Critical = false;

            try
            {
                GetProgramData().ShrinkDatabase(true);
                n.Text = "Successfully shrunk the database.";
            }
            catch (Brarira.Framework.DataWarningException de)
            {
                n.Text = "Error shrinking database :\r\n\r\n" + de.Message + "\r\n\r\nPlease check your database settings.";
            }
            catch (Exception ex)
            {
                n.Text = "Error shrinking database :\r\n\r\n" + ex.Message + "\r\n\r\nPlease check your database settings.";
                n.Critical = true;
            }
            n.Visible = true;
            System.Windows.Forms.Application.DoEvents();
        }
        private static void AlterTable(string tableName)
        {
            Brarira.Framework.Data data = GetProgramData();
            int i = -1;

            using (System.Data.Common.DbCommand cmd = data.SQLCommand("SELECT Max(Revision) FROM " + tableName))
            {
                object o = cmd.ExecuteScalar();
                if(o == DBNull.Value)
                    return;
                i = Convert.ToInt32(o) + 1;
            }

            try
            {
                using (System.Data.Common.DbCommand cmd = data.SQLCommand("ALTER TABLE " + tableName + " ADD Revision INT NOT NULL DEFAULT " + i.ToString()))
                    cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                if (e.Message.Contains("already exists in the Table"))
                    return;
                Brarira.Framework.Program.WriteLog("Exception altering table : " + e.Message);
                throw e;
            }
            Brarira.Framework.Program.WriteLog("Successfully altered table : " + tableName + " to include Revision column");
        }
        private static void RebuildFilterList()
        {
            Brarira.Framework.Data data = GetProgramData();
            try
            {
                using (System.Data.Common.DbCommand cmd = data.SQLCommand("SELECT OwnerName FROM IF0_CO_FilterList"))
                {
                    if(cmd.ExecuteScalar() != DBNull.Value)
                        return;
                }
                data.BeginTransaction();
                using (System.Data.Common.DbCommand cmd = data.SQLCommand("CREATE TABLE [IF0_CO_FilterList_New] ( [FilterName] NVarChar(50) NOT NULL , [OwnerName] NVarChar(50) NOT NULL )"))
                {
                    cmd.ExecuteNonQuery();
                }
                using (System.Data.Common.DbCommand cmd = data.SQLCommand("INSERT INTO IF0_CO_FilterList_New SELECT FilterName, '' FROM IF0_CO_FilterList"))
                {
                    cmd.ExecuteNonQuery();
                }
                using (System.Data.Common.DbCommand cmd = data.SQLCommand("DROP TABLE IF0_CO_FilterList"))
                {
                    cmd.ExecuteNonQuery();
                }
                using (System.Data.Common.DbCommand cmd = data.SQLCommand("sp_rename 'IF0_CO_FilterList_New', 'IF0_CO_FilterList'"))
                {
                    cmd.ExecuteNonQuery();
                }
                data.CommitTransaction();
            }
            catch
            {
                try { data.RollbackTransaction(); }
                catch { }
            }
        }
		public static void RunDatabaseScript()
		{
			GetProgramData().ExecuteFile();
		}
		public static Ixrinex.TiledMaps.HttpMapSession GetMapSession()
		{
			return GetMapSession((MapSessionType)Enum.ToObject(typeof(MapSessionType), Settings.MapSessionType));
		}
		public static Ixrinex.TiledMaps.HttpMapSession GetMapSession(MapSessionType type)
		{
			Ixrinex.TiledMaps.HttpMapSession session = null;
            switch (type)
			{
				case MapSessionType.VirtualEarthMapSession:
					session = new Ixrinex.TiledMaps.VirtualEarthMapSession(Settings.MapVirtualEarthMapUrl);
					break;
				case MapSessionType.VirtualEarthSatelliteSession:
					session = new Ixrinex.TiledMaps.VirtualEarthSatelliteSession(Settings.MapVirtualEarthSatelliteUrl);
					break;
				case MapSessionType.VirtualEarthHybridSession:
					session = new Ixrinex.TiledMaps.VirtualEarthHybridSession(Settings.MapVirtualEarthHybridUrl);
					break;
				case MapSessionType.GoogleMapSession:
					session = new Ixrinex.TiledMaps.GoogleMapSession(Settings.MapGoogleMapUrl);
					break;
				case MapSessionType.GoogleSatelliteSession:
					session = new Ixrinex.TiledMaps.GoogleSatelliteSession(Settings.MapGoogleSatelliteUrl);
					break;
				case MapSessionType.GoogleTerrainSession:
					session = new Ixrinex.TiledMaps.GoogleTerrainSession(Settings.MapGoogleTerrainUrl);
					break;
				case MapSessionType.OpenStreetMapSession:
					session = new Ixrinex.TiledMaps.OpenStreetMapSession(Settings.MapOpenStreetMapUrl);
					break;
                case MapSessionType.OSMapSession:
                    session = new Ixrinex.TiledMaps.OSMapSession(string.Empty);
                    break;
                case MapSessionType.CustomMapSession:
                    session = new Ixrinex.TiledMaps.CustomMapSession(Settings.MapCustomUrl);
                    break;
			}

            session.MinZoom = Math.Max(session.MinZoom, 10);
            session.MaxZoom = Math.Min(session.MaxZoom, 19);

			session.MapFolder = Settings.MapFolder;
			session.AttemptNetworkConnection = false;
			session.BackColor = Color.OldLace;

			return session;
		}
		public static Ixrinex.Gps.Position DistancePosition
		{ 
			get 
			{ 
				return m_distancePos; 
			} 
			set 
			{ 
				m_distancePos = value; 
			} 
		}
		public static Ixrinex.Gps.Position NavigateTo
		{ 
			get 
			{ 
				return m_navigateTo; 
			} 
			set 
			{ 
				m_navigateTo = value; 
			} 
		}
		public static Ixrinex.Gps.Position ScrollTo
		{
			get
			{
				return m_scrollTo;
			}
			set
			{
				m_scrollTo = value;
			}
		}
		public static SizeF AutoScaleDimensions
		{
			get
			{
				return m_autoScaleDimensions;
			}
			set
			{
				m_autoScaleDimensions = value;
			}
		}
		public static Cache Cache
		{
			get
			{
				return m_CurrentCache;
			}
			set
			{
				m_CurrentCache = value;
				if (value != null)
				{
					m_navigateTo = m_CurrentCache.Position;
                    Settings.SetRecentCache(Cache);
                    Settings.Save();
				}
			}
		}
		public static string SessionCookies
		{
			get
			{
				return m_sessionCookies;
			}
			set
			{
				m_sessionCookies = value;
			}
		}
		public static string UserAgent
		{
			get
			{
				return Title.Replace(" ", string.Empty) + "/" + Version;
			}
		}
		public static System.Globalization.CultureInfo CultureInfo
		{
			get
			{
				return new System.Globalization.CultureInfo("en-US", false);
			}
		}
		public static Ixrinex.Gps.Nmea Gps
		{
			get 
			{
				if (m_nmea == null)
				{
					m_nmea = new Ixrinex.Gps.Nmea();
					m_nmea.FixInterval = 1000;
					m_nmea.KeepHistory = false;
				}
				return m_nmea; 
			}
			set
			{
				if (value != null)
					throw new InvalidOperationException("The GPS can only be reset by assigning null.");
				m_nmea = null;
			}
		}
        public static string DistanceUnitSymbol
        {
            get
            {
                switch (Settings.DistanceUnits)
                {
                    case DistanceUnit.MilesFeet:
                    case DistanceUnit.MilesYards:
                        return "mi";
                    case DistanceUnit.Kilometres:
                        return "km";
                    default:
                        return "nm";
                }
            }
        }
        public static void VerifyRegistration()
        {
            // If we're not already verified and network exists
            if (!m_isVerificationInProgress && !m_isVerified && Brarira.Framework.CE.Program.IsNetworkConnected)
            {
                string vcode = Brarira.Framework.Program.GetSetting("VerificationCode", string.Empty);
                // If this is cached, don't bother checking again
                try
                {
                    if (!string.IsNullOrEmpty(Settings.Configuration.DeviceOwnerName) && !string.IsNullOrEmpty(vcode) &&
                        Settings.Configuration.DeviceOwnerName == Brarira.Framework.CE.Program.DeviceOwnerName &&
                        Settings.Configuration.VerificationCode == vcode)
                    {
                        if (Settings.Configuration.VerificationDate > DateTime.Now.AddMonths(-1))
                        {
                            return;
                        }
                    }
                }
                catch
                {
                    m_data = null;
                }

                string content = string.Empty;
                string msg = string.Empty;
                string verification = string.Empty;
                string expDate = string.Empty;

                m_isVerificationInProgress = true;
                // Application assumes valid until proven otherwise
                try
                {
                    string modUsername = string.Empty;
                    if (!string.IsNullOrEmpty(Settings.Username))
                    {
                        content = Program.GetWebPage("http://www.vendor.example/cfcontrols/c_login_ext.cfc?method=get_username_details_xml&username=", true);
                        content = Program.GetContent(content, "<id type=\"numeric\">", "</id><id type=\"numeric\">");
                        modUsername = Program.GetContent(content, "</id><id type=\"numeric\">", "<");
                    }

                    string regchk = "http://www.vendor.example/cfcontrols/str_update.cfc?method=get_app_details" +
                        "&version=" + HttpUtility.UrlEncode(Brarira.Framework.CE.Program.Version.ToString()) +
                        "&deviceowner=" + HttpUtility.UrlEncode(Brarira.Framework.CE.Program.DeviceOwnerName) +
                        "&vcode=" + vcode +
                        "&username=" + HttpUtility.UrlEncode(modUsername) +
                        "&evaluation=" + Brarira.Framework.CE.Program.IsEvaluation.ToString();

                    if (string.IsNullOrEmpty(modUsername))
                    {
                        regchk += "&updateusername=" + HttpUtility.UrlEncode(Settings.Username) +
                            "&updatepassword=" + HttpUtility.UrlEncode(Settings.Password);
                    }
                    content = Program.GetWebPage(regchk, false);

                    string temp = Program.GetContentFromSpan(content, "VirtualEarthMapUrl", false);
                    if (!string.IsNullOrEmpty(temp))
                        Settings.MapVirtualEarthMapUrl = temp;

                    temp = Program.GetContentFromSpan(content, "VirtualEarthSatelliteUrl", false);
                    if (!string.IsNullOrEmpty(temp))
                        Settings.MapVirtualEarthSatelliteUrl = temp;

                    temp = Program.GetContentFromSpan(content, "VirtualEarthHybridUrl", false);
                    if (!string.IsNullOrEmpty(temp))
                        Settings.MapVirtualEarthHybridUrl = temp;

                    temp = Program.GetContentFromSpan(content, "GoogleMapUrl", false);
                    if (!string.IsNullOrEmpty(temp))
                        Settings.MapGoogleMapUrl = temp;

                    temp = Program.GetContentFromSpan(content, "GoogleSatelliteUrl", false);
                    if (!string.IsNullOrEmpty(temp))
                        Settings.MapGoogleSatelliteUrl = temp;

                    temp = Program.GetContentFromSpan(content, "GoogleTerrainUrl", false);
                    if (!string.IsNullOrEmpty(temp))
                        Settings.MapGoogleTerrainUrl = temp;

                    temp = Program.GetContentFromSpan(content, "OpenStreetMapUrl", false);
                    if (!string.IsNullOrEmpty(temp))
                        Settings.MapOpenStreetMapUrl = temp;

                    msg = Program.GetContentFromSpan(content, "message", false);
                    string enc = Program.GetContentFromSpan(content, "content", false);
                    enc = HttpUtility.HtmlDecode(enc);
                    enc = Brarira.Framework.Cryptography.Decrypt(enc, "VERIFICATION_KEY_PLACEHOLDER");
                    expDate = enc.Substring(10, 10);
                    verification = enc.Substring(20);
                }
                catch { }
                finally
                {
                    m_isVerificationInProgress = false;
                }
                for (int i = 0; i < verification.Length; i++)
                {
                    string logkey = verification.Substring(i, 1).ToUpper();

                    switch (logkey)
                    {
                        case "X":
                            {
                                // Deny access once the trial has lapsed
                                if (Brarira.Framework.CE.Program.DaysLeft < -5)
                                    Brarira.Framework.CE.Program.DenyAccess();
                                break;
                            }
                        case "V":
                            {
                                // Store the successful verification in the configuration.
                                if (m_data != null)
                                {
                                    try
                                    {
                                        Settings.Configuration.DeviceOwnerName = Brarira.Framework.CE.Program.DeviceOwnerName;
                                        Settings.Configuration.VerificationCode = vcode;
                                        Settings.Configuration.VerificationDate = DateTime.Now;
                                        Settings.Configuration.Save();
                                    }
                                    catch { }
                                }

                                try
                                {
                                    // Grant access up to the expiration date supplied by the server.
                                    Brarira.Framework.CE.Program.GrantAccess(DateTime.Parse(expDate));
                                }
                                catch { }
                                break;
                            }
                        case "M":
                            {
                                if (!string.IsNullOrEmpty(msg))
                                {
                                    MessageBox.Show(msg, Brarira.Framework.CE.Program.Title,
                                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                                }
                                break;
                            }
                        case "D":
                            {
                                // Delete the database
                                GetProgramData().CloseDatabase();
                                try
                                {
                                    File.Delete(GetProgramData().DBFileName);
                                }
                                catch { }
                                break;
                            }
                        case "E":
                            {
                                // Stop once the trial has lapsed
                                if (Brarira.Framework.CE.Program.DaysLeft < -5)
                                    throw new InvalidRegistrationException("Your registration could not be verified.");
                                break;
                            }
                    }
                }
                Program.m_isVerified = true;

                // Check for upgrade version
                try
                {
                    Version verUpgrade = new Version(Program.GetContentFromSpan(content, "upgrade_version", false));
                    if (verUpgrade > Settings.UpgradeVersion)
                    {
                        MessageBox.Show("There is an upgrade available, version : " +
                            verUpgrade.ToString() + " - please check our website for details.", Brarira.Framework.CE.Program.Title,
                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                        Settings.UpgradeVersion = verUpgrade;
                        Settings.Save();
                    }
                }
                catch { }
            }
        }
        public static string GetWebPage(string url, bool isLoginRequired)
        {
            string content = string.Empty;
            try
            {
                VerifyRegistration();
                System.Net.HttpWebRequest request;
                System.Net.HttpWebResponse response;

                if (isLoginRequired)
                {
                    if (string.IsNullOrEmpty(SessionCookies))
                    {
                        if (!string.IsNullOrEmpty(Settings.Username))
                        {
                            request = System.Net.WebRequest.Create(Settings.LoginUrl) as System.Net.HttpWebRequest;
                            request.UserAgent = Program.UserAgent;
                            request.Method = "GET";
                            request.ContentType = "text/html";
                            request.KeepAlive = true;
                            request.Timeout = Settings.WebTimeout * 1000;
                            response = request.GetResponse() as System.Net.HttpWebResponse;
                            using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                            {
                                content = sr.ReadToEnd();
                                sr.Close();
                            }

                            System.Text.StringBuilder formElements = new System.Text.StringBuilder();
                            formElements.Append(ExtractViewState(content) + "&");
                            formElements.Append("username=" + Brarira.Web.HttpUtility.UrlEncode(Settings.Username));
                            formElements.Append("&password=" + Brarira.Web.HttpUtility.UrlEncode(Settings.Password));
                            formElements.Append("&submit=Sign%20In");
                            formElements.Append("&my_username");

                            request = System.Net.WebRequest.Create(Settings.LoginUrl) as System.Net.HttpWebRequest;
                            request.UserAgent = Program.UserAgent;
                            request.Method = "POST";
                            request.ContentType = "application/x-www-form-urlencoded";
                            request.ContentLength = formElements.ToString().Length;
                            request.KeepAlive = true;
                            request.Timeout = Settings.WebTimeout * 1000;
                            using (StreamWriter sw = new StreamWriter(request.GetRequestStream()))
                            {
                                sw.Write(formElements.ToString());
                                sw.Close();
                            }

                            response = request.GetResponse() as System.Net.HttpWebResponse;
                            using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                            {
                                content = sr.ReadToEnd();
                                sr.Close();
                                if (content.ToLower().Contains("invalid username or password"))
                                    throw new ApplicationException("Invalid username and/or password.\r\nPlease select another community to continue.");                            
                            }

                            SessionCookies = response.Headers["Set-Cookie"];
                            response.Close();
                        }
                        else
                        {
                            throw new WarningException("You must specify your username and password in order to download pocket query information.");
                        }
                    }
                }
                request = System.Net.WebRequest.Create(url) as System.Net.HttpWebRequest;
                request.UserAgent = Program.UserAgent;
                request.Method = "GET";
                request.ContentType = "text/html";
                request.KeepAlive = true;
                request.Timeout = Settings.WebTimeout * 1000;

                if (isLoginRequired)
                    request.Headers["Cookie"] = SessionCookies;

                response = request.GetResponse() as System.Net.HttpWebResponse;
                using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                {
                    content = sr.ReadToEnd();
                    sr.Close();
                }

                if (isLoginRequired && !m_isAttemptingResubmitOnDenied && !content.ToLower().Contains("logged in as"))
                {
                    m_isAttemptingResubmitOnDenied = true;
                    SessionCookies = null;
                    try
                    {
                        content = GetWebPage(url, isLoginRequired);
                    }
                    finally
                    {
                        m_isAttemptingResubmitOnDenied = false;
                    }
                }
            }
            catch (InvalidRegistrationException re)
            {
                throw re;
            }
            catch (System.Net.WebException e)
            {
                throw new ApplicationException("An exception has occurred during web communication :\r\n\r\n" + e.Message);
            }
            return content;
        }
        public static string GetNextWebPage(string url, string content, string pagerPattern)
        {
            System.Text.RegularExpressions.MatchCollection matches;

            try
            {
                matches = System.Text.RegularExpressions.Regex.Matches(content, pagerPattern);
                if (matches.Count == 0)
                {
                    if (content.Contains("Sorry, there are no more caches in this area that meet your filtering needs"))
                        return string.Empty;
                    throw new ApplicationException("Error parsing pager delimiters.");
                }

                string nav = matches[matches.Count - 1].ToString();
                // Only go on when the last pagination element is followed by an image
                if (content.Substring(content.IndexOf(nav) + nav.Length + 10, 4).ToLower() != "<img")
                    return string.Empty;
                 System.Text.StringBuilder formElements = new System.Text.StringBuilder();
                formElements.Append(ExtractViewState(content) + "&");
                formElements.Append("__EVENTTARGET=" + string.Join("%2488", nav.Split('$')));
                formElements.Append("&__EVENTARGUMENT=");

                System.Net.HttpWebRequest request = System.Net.WebRequest.Create(url) as System.Net.HttpWebRequest;
                request.UserAgent = Program.UserAgent;
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                request.ContentLength = formElements.ToString().Length;
                request.KeepAlive = true;
                request.Timeout = Settings.WebTimeout * 1000;
                request.Headers["Cookie"] = SessionCookies;

                using (StreamWriter sw = new StreamWriter(request.GetRequestStream()))
                {
                    sw.Write(formElements.ToString());
                    sw.Close();
                }

                System.Net.HttpWebResponse response = request.GetResponse() as System.Net.HttpWebResponse;
                using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                {
                    content = sr.ReadToEnd();
                    sr.Close();
                }
            }
            catch (System.Net.WebException e)
            {
                throw new ApplicationException("An exception has occurred during web communication :\r\n\r\n" + e.Message);
            }
            return content;
        }
        public static void GetWebImage(string url, string fileName)
        {
            System.Net.HttpWebRequest wreq = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);
            wreq.Timeout = Settings.WebTimeout * 1000;
            wreq.Method = "GET";
            wreq.UserAgent = Program.UserAgent;

            System.Net.WebResponse wresp = wreq.GetResponse() as System.Net.HttpWebResponse;
            Stream wrespStream = wresp.GetResponseStream();

            MemoryStream tempStream = new MemoryStream();
            byte[] respData = new byte[1024];
            int bytesRead;

            try
            {
                // Read all available bytes and write them to the memory stream
                bytesRead = wrespStream.Read(respData, 0, respData.Length);
                while (bytesRead > 0)
                {
                    tempStream.Write(respData, 0, bytesRead);
                    bytesRead = wrespStream.Read(respData, 0, respData.Length);
                }
            }
            finally
            {
                // Close the streams
                wrespStream.Close();
                wresp.Close();
            }

            // Write the memory stream to the file stream
            using (FileStream fileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                fileStream.Write(tempStream.GetBuffer(), 0, (int)tempStream.Length);
            }
        }
        public static string ExtractViewState(string content)
        {
            System.Text.StringBuilder result = new System.Text.StringBuilder();
            try
            {
                int viewStateFieldCount = 0;

                const string name = "__VIEWSTATEENCRYPTED";
                string str = GetContent(content, "<input type=\"hidden\" name=\"" + name + "\" id=\"" + name + "\" value=", " />");
                if (!string.IsNullOrEmpty(str))
                {
                    str = GetContent(str, "\"", "\"");
                    if (!string.IsNullOrEmpty(result.ToString()))
                    {
                        result.Append("&");
                    }
                    result.Append(name + "=" + HttpUtility.UrlEncode(str));
                    if (str.Length > 0)
                        viewStateFieldCount = int.Parse(str);
                }
                string name2 = "__VIEWSTATE";
                str = GetContent(content, "<input type=\"hidden\" name=\"" + name2 + "\" id=\"" + name2 + "\" value=", " />");
                if (!string.IsNullOrEmpty(str))
                {
                    str = GetContent(str, "\"", "\"");
                    if (!string.IsNullOrEmpty(result.ToString()))
                    {
                        result.Append("&");
                    }
                    result.Append(name2 + "=" + HttpUtility.UrlEncode(str));
                }
                for (int i = 1; i < viewStateFieldCount; i++)
                {
                    name2 = "__VIEWSTATE" + i;
                    str = GetContent(content, "<input type=\"hidden\" name=\"" + name2 + "\" id=\"" + name2 + "\" value=", " />");
                    if (!string.IsNullOrEmpty(str))
                    {
                        str = GetContent(str, "\"", "\"");
                        if (!string.IsNullOrEmpty(result.ToString()))
                        {
                            result.Append("&");
                        }
                        result.Append(name2 + "=" + HttpUtility.UrlEncode(str));
                    }
                }
                name2 = "__EVENTVALIDATION";
                str = GetContent(content, "<input type=\"hidden\" name=\"" + name2 + "\" id=\"" + name2 + "\" value=", " />");
                if (!string.IsNullOrEmpty(str))
                {
                    str = GetContent(str, "\"", "\"");
                    if (!string.IsNullOrEmpty(result.ToString()))
                    {
                        result.Append("&");
                    }
                    result.Append(name2 + "=" + HttpUtility.UrlEncode(str));
                }
            }
            catch (Exception ex)
            {
                Brarira.Framework.Program.WriteLog("Exception : " + ex.Message);
                Brarira.Framework.Program.WriteLog(content);
            }
            return result.ToString();
        }
        public static string GetContentFromSpan(string content, string spanName, bool replaceHtml)
        {
            string startContent = "name=\"" + spanName + "\" value=\"";
            string endContent = "\"";
            int position = content.IndexOf(startContent);
            if(position == -1)
                return string.Empty;
            content = content.Substring(position + startContent.Length);
            position = content.IndexOf(endContent);
            int oldposition = 0;
            while (content.Substring(oldposition, position - oldposition).IndexOf("\"") != -1)
            {
                oldposition = position + endContent.Length;
                position = content.IndexOf(endContent, oldposition);
                if (position == -1)
                {
                    position = content.IndexOf(endContent);
                    break;
                }
            }
            if(position != -1)
                content = content.Substring(0, position);
            content = Program.GetContent(content, string.Empty, string.Empty);
            if (replaceHtml)
                content = ReplaceHtml(content);
            return content;
        }
        public static string GetContent(string content, string startDelimiter, string endDelimiter)
        {
            try
            {
                int position = 0;
                if (startDelimiter != string.Empty)
                {
                    position = content.IndexOf(startDelimiter);
                    if (position == -1)
                        return string.Empty;
                    else
                        content = content.Substring(position + startDelimiter.Length);
                }
                if (endDelimiter != string.Empty)
                {
                    position = content.IndexOf(endDelimiter);
                    if (position != -1)
                        content = content.Substring(0, position);
                }
                return content;
            }
            catch { return string.Empty; }
        }
        public static string ReplaceHtml(string content)
        {
            content = content.Replace("&quot;", "\"");
            content = content.Replace("&#8243;", "\"");
            content = content.Replace("&eacute;", "\"");
            content = content.Replace("&#39;", "'");
            content = content.Replace("&#180;", "'");
            content = content.Replace("&#8217;", "'");
            content = content.Replace("&rsquo;", "'");
            content = content.Replace("&amp;", "&");
            content = content.Replace("&#38;", "&");
            content = content.Replace("&nbsp;", " ");
            content = content.Replace("&nbsp; ", " ");

            while (content.Contains("<br />"))
                content = content.Replace("<br />", " ");
            content = HttpUtility.HtmlDecode(content);

            return RemoveHtml(content);
        }
        public static string RemoveHtml(string content)
        {
            System.Text.RegularExpressions.Regex x = new System.Text.RegularExpressions.Regex("<[^>]+>|&nbsp;");
            return x.Replace(content, string.Empty);
        }
        public static int GetMonthFromString(string month)
        {
            switch (month.ToLower())
            {
                case "january":
                case "jan":
                    return 1;
                case "february":
                case "feb":
                    return 2;
                case "march":
                case "mar":
                    return 3;
                case "april":
                case "apr":
                    return 4;
                case "may":
                    return 5;
                case "june":
                case "jun":
                    return 6;
                case "july":
                case "jul":
                    return 7;
                case "august":
                case "aug":
                    return 8;
                case "september":
                case "sep":
                    return 9;
                case "october":
                case "oct":
                    return 10;
                case "november":
                case "nov":
                    return 11;
                case "december":
                case "dec":
                    return 12;
            }
            return -1;
        }
        public static Bitmap AutoScaleImage(Bitmap img)
        {
            Size size = AutoScaleSize(AutoScaleDimensions, img.Size);
            Bitmap bmp = new Bitmap(size.Width, size.Height);
            using (Graphics graphics = Graphics.FromImage(bmp))
            {
                graphics.DrawImage(img, new Rectangle(0, 0, size.Width, size.Height), new Rectangle(0, 0, img.Width, img.Height), GraphicsUnit.Pixel);
            }

            return bmp;
        }
    }
}
