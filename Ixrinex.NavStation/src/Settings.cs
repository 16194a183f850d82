/*
 * Exposes application settings as static typed properties over a text-valued store reached through
 * Application.GetSetting and SetSetting, keyed by SettingKey members. Getters parse the stored
 * text back into numbers, enums or booleans. Booleans are written as "1" and "0", and any other
 * text reads as false. The database schema version is the only value read straight from the
 * Configuration table, and it is cached after its first read.
 */
namespace Ixrinex.NavStation
{
	using System;
	using System.Data.SqlServerCe;
	using System.Collections;
	using Brarira.Data;
	using Brarira.Framework;

	public class Settings
	{
		/// <summary>
		/// One member per setting, passed as the key. NmeaSentences names a group that is read and
		/// written as a whole Hashtable.
		/// </summary>
		private enum SettingKey {
			StartupFunction,
			PositionFormat,
			TideCalcInterval,
			HeightUnits,
			NoDst,
			ShowRequiredDepth,
			Draft,
			Clearance,
			GpsType,
			GpsCommPort,
			GpsInterval,
			GpsUseSystemTime,
			GpsEmulation,
			GpsWriteNmeaFile,
			LogMinFrequency,
			LogMaxFrequency,
			LogCmgChange,
			LogSogChange,
			Speed,
			Variation,
			CurrentSeaAreaId,
			CurrentPortId,
			CurrentChartId,
			NmeaSentences
		}

		/// <summary>
		/// Null until DatabaseVersion is first read or set; after that the getter returns it
		/// without querying.
		/// </summary>
		private static Version _databaseVersion;

		#region Constructors
		public Settings()
		{
		}
		#endregion
		#region Database
		public static Version DatabaseVersion
		{
			get { 
				if (_databaseVersion == null) {
					// Only the first Configuration row is read, taking its Major and Minor
					// columns.
					SqlCeCommand cmd = Application.DataAccess.SQLCommand("SELECT * FROM Configuration");
					SqlCeDataReader rdr = cmd.ExecuteReader();
					rdr.Read();
					int majorVersion = Sql.DBByte(rdr["Major"]);
					int minorVersion = Sql.DBByte(rdr["Minor"]);
					rdr.Close();
					rdr.Dispose();
					_databaseVersion = new Version(majorVersion, minorVersion);
				}
				return _databaseVersion; 
			}
			set {
				// With no WHERE clause, every Configuration row gets the new numbers. The cache
				// changes only after the statement runs, so a failed update keeps the old cached
				// value.
				string sql = "UPDATE Configuration SET Major = " + value.Major + ", Minor = " + value.Minor;
				Application.DataAccess.ExecuteSQLNonQuery(sql);
				_databaseVersion = value;
			}
		}
		#endregion
		#region Settings
		public static Function StartupFunction
		{
			// Int32.Parse throws FormatException when the stored text is not a whole number, so
			// this and every other integer getter fail on malformed values instead of substituting
			// anything.
			get { return (Function)Int32.Parse(Application.GetSetting(SettingKey.StartupFunction, 0)); }
			set { Application.SetSetting(SettingKey.StartupFunction, (int)value); }
		}

		public static Position.Format PositionFormat
		{
			// Any stored integer casts without error, so a value outside 1 to 3 is accepted and
			// Position formats it in decimal minutes.
			get { return (Position.Format)Int32.Parse(Application.GetSetting(SettingKey.PositionFormat, (int)Position.Format.DegreesDecimalMinutes)); }
			set { Application.SetSetting(SettingKey.PositionFormat, (int)value); }
		}

		public static int TideCalcInterval
		{
			get { return Int32.Parse(Application.GetSetting(SettingKey.TideCalcInterval, 1)); }
			set { Application.SetSetting(SettingKey.TideCalcInterval, value); }
		}

		public static string HeightUnits
		{
			// Returned as stored text with no parsing; "p" is the second argument.
			get { return Application.GetSetting(SettingKey.HeightUnits, "p"); }
			set { Application.SetSetting(SettingKey.HeightUnits, value); }
		}

		public static bool NoDst
		{
			get { return Application.GetSetting(SettingKey.NoDst, "0") == "1"; }
			set { Application.SetSetting(SettingKey.NoDst, value ? "1" : "0"); }
		}

		public static bool ShowRequiredDepth
		{
			get { return Application.GetSetting(SettingKey.ShowRequiredDepth, "0") == "1"; }
			set { Application.SetSetting(SettingKey.ShowRequiredDepth, value ? "1" : "0"); }
		}

		public static double Draft
		{
			// Double.Parse follows the current culture, so the stored text must use that culture's
			// decimal separator to read back.
			get { return Double.Parse(Application.GetSetting(SettingKey.Draft, 1.5)); }
			set { Application.SetSetting(SettingKey.Draft, value); }
		}

		public static double Clearance
		{
			get { return Double.Parse(Application.GetSetting(SettingKey.Clearance, 1)); }
			set { Application.SetSetting(SettingKey.Clearance, value); }
		}

		public static GpsType GpsType
		{
			get { return (GpsType)Int32.Parse(Application.GetSetting(SettingKey.GpsType, 1)); }
			set { Application.SetSetting(SettingKey.GpsType, (int)value); }
		}

		public static int GpsCommPort
		{
			get { return Int32.Parse(Application.GetSetting(SettingKey.GpsCommPort, 1)); }
			set { Application.SetSetting(SettingKey.GpsCommPort, value); }
		}

		public static int GpsInterval
		{
			get { return Int32.Parse(Application.GetSetting(SettingKey.GpsInterval, 5)); }
			set { Application.SetSetting(SettingKey.GpsInterval, value); }
		}

		public static bool GpsUseSystemTime
		{
			get { return Application.GetSetting(SettingKey.GpsUseSystemTime, "0") == "1"; }
			set { Application.SetSetting(SettingKey.GpsUseSystemTime, value ? "1" : "0"); }
		}

		public static bool GpsEmulation
		{
			get { return Application.GetSetting(SettingKey.GpsEmulation, "0") == "1"; }
			set { Application.SetSetting(SettingKey.GpsEmulation, value ? "1" : "0"); }
		}

		public static bool GpsWriteNmeaFile
		{
			get { return Application.GetSetting(SettingKey.GpsWriteNmeaFile, "0") == "1"; }
			set { Application.SetSetting(SettingKey.GpsWriteNmeaFile, value ? "1" : "0"); }
		}


		public static int LogMinFrequency
		{
			get { return Int32.Parse(Application.GetSetting(SettingKey.LogMinFrequency, 5)); }
			set { Application.SetSetting(SettingKey.LogMinFrequency, value); }
		}

		public static int LogMaxFrequency
		{
			get { return Int32.Parse(Application.GetSetting(SettingKey.LogMaxFrequency, 30)); }
			set { Application.SetSetting(SettingKey.LogMaxFrequency, value); }
		}

		public static int LogCmgChange
		{
			get { return Int32.Parse(Application.GetSetting(SettingKey.LogCmgChange, 30)); }
			set { Application.SetSetting(SettingKey.LogCmgChange, value); }
		}

		public static int LogSogChange
		{
			get { return Int32.Parse(Application.GetSetting(SettingKey.LogSogChange, 1)); }
			set { Application.SetSetting(SettingKey.LogSogChange, value); }
		}

		public static double Speed
		{
			get { return Double.Parse(Application.GetSetting(SettingKey.Speed, 5)); }
			set { Application.SetSetting(SettingKey.Speed, value); }
		}

		public static double Variation
		{
			get { return Double.Parse(Application.GetSetting(SettingKey.Variation, 0)); }
			set { Application.SetSetting(SettingKey.Variation, value); }
		}

		public static int CurrentSeaAreaId
		{
			// This getter, like CurrentPortId and CurrentChartId, passes -1 as its second
			// argument, the same value Route uses for an Id not on the database.
			get { return Int32.Parse(Application.GetSetting(SettingKey.CurrentSeaAreaId, -1)); }
			set { Application.SetSetting(SettingKey.CurrentSeaAreaId, value); }
		}

		public static int CurrentPortId
		{
			get { return Int32.Parse(Application.GetSetting(SettingKey.CurrentPortId, -1)); }
			set { Application.SetSetting(SettingKey.CurrentPortId, value); }
		}

		public static int CurrentChartId
		{
			get { return Int32.Parse(Application.GetSetting(SettingKey.CurrentChartId, -1)); }
			set { Application.SetSetting(SettingKey.CurrentChartId, value); }
		}

		public static Hashtable NmeaSentences
		{
			// The whole group comes back as one Hashtable, and the setter replaces it through
			// SetSettings.
			get { return Application.GetSettings(SettingKey.NmeaSentences); }
			set { Application.SetSettings(SettingKey.NmeaSentences, value); }
		}

		/// <summary>
		/// Takes any caller-chosen string rather than a SettingKey, so groups outside the enum can
		/// be read.
		/// </summary>
		public static Hashtable GetFavorites(string key)
		{
			return Application.GetSettings(key);
		}

		#endregion

		public static void Save()
		{
			Application.SaveSettings();
		}
	}
}
