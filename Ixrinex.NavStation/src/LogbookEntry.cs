/*
 * Holds one logbook row for a passage. It is filled in one of three ways: by looking up its id,
 * from a reader the caller has already advanced, or as a blank new entry whose id is -1. Save uses
 * that -1 to choose between INSERT and UPDATE. Delete removes the row and sets the id back to -1,
 * so the next Save inserts again with whatever field values remain. Latitude and longitude are
 * kept as two doubles, with zero in both meaning no fix, and are exposed through a Position object
 * built on demand.
 */
using System;
using System.Data.SqlServerCe;
using Brarira.Framework;
using Brarira.Data;

namespace Ixrinex.NavStation
{
	/// <summary>
	/// Summary description for LogBookEntry.
	/// </summary>
	public class LogbookEntry
	{
		/// <summary>
		/// Database key. -1 marks an entry that has not been saved yet, which makes Save issue an
		/// INSERT.
		/// </summary>
		private int _id;
		private int _passageId;
		private DateTime _dateTime;
		private double _log;
		private int _courseSteered;
		private int _courseMadeGood;
		private double _speedOverGround;
		private double _boatSpeed;
		private double _windSpeedTrue;
		private double _windSpeedApparent;
		private string _positionDescription;
		private double _latitude;
		private double _longitude;
		private string _weather;
		private bool _engine;
		private string _comments;

		/// <summary>
		/// Creates an unsaved entry stamped with the current local time; every other field keeps
		/// its type default.
		/// </summary>
		public LogbookEntry()
		{
			Initialise();
		}

		public LogbookEntry(int id)
		{
			// An id of -1 asks for a fresh unsaved entry instead of a database lookup.
			if (id == -1)
			{
				Initialise();
				return;
			}

			// Otherwise retrieve the record from the database according to the id.
			SqlCeCommand cmd = Application.DataAccess.SQLCommand("SELECT * FROM LogbookEntry WHERE Id = ?");
			cmd.Parameters.Add("@Id", System.Data.SqlDbType.Int).Value = id;
			SqlCeDataReader dr = cmd.ExecuteReader();

			// Configure the object with the fetched data.
			if(dr.Read() == false)
			{
				Initialise();
				throw new System.ApplicationException("Logbook entry cannot be located on the database.");
			}

			// Reads the single matching row, then releases the reader.
			LoadData(dr);
			dr.Close();
			dr.Dispose();
		}

		/// <summary>
		/// Reads the current row of a reader the caller has already moved with Read. The reader is
		/// left open and in place, which Passage.LogbookEntries relies on while it loops over many
		/// rows.
		/// </summary>
		public LogbookEntry(SqlCeDataReader rdr)
		{	
			LoadData(rdr);
		}

		/// <summary>
		/// Resets only the id and the timestamp; every other field keeps its current value, which
		/// matters after Delete.
		/// </summary>
		private void Initialise()
		{
			_id = -1;
			_dateTime = DateTime.Now;
		}

		/// <summary>
		/// Maps each column by name through the Sql conversion helpers. The Position column fills
		/// the text description, while Latitude and Longitude fill the numeric coordinates.
		/// </summary>
		private void LoadData(SqlCeDataReader rdr)
		{
			_id = Sql.DBInt32(rdr["Id"]);
			_passageId = Sql.DBInt32(rdr["PassageId"]);
			_dateTime = Sql.DBDate(rdr["DateTime"]);
			_log = Sql.DBDouble(rdr["Log"]);
			_courseSteered = Sql.DBInt32(rdr["CourseSteered"]);
			_courseMadeGood = Sql.DBInt32(rdr["CourseMadeGood"]);
			_speedOverGround = Sql.DBDouble(rdr["SpeedOverGround"]);
			_boatSpeed = Sql.DBDouble(rdr["BoatSpeed"]);
			_windSpeedTrue = Sql.DBDouble(rdr["WindSpeedTrue"]);
			_windSpeedApparent = Sql.DBDouble(rdr["WindSpeedApparent"]);
			_positionDescription = Sql.DBString(rdr["Position"]);
			_latitude = Sql.DBDouble(rdr["Latitude"]);
			_longitude = Sql.DBDouble(rdr["Longitude"]);
			_weather = Sql.DBString(rdr["Weather"]);
			_engine = Sql.DBBool(rdr["Engine"]);
			_comments = Sql.DBString(rdr["Comments"]);
		}

		#region Member accessor fields.

		public int Id
		{
			get { return _id;}
			set { _id = value;}
		}

		public int PassageId
		{
			get { return _passageId;}
			set { _passageId = value;}
		}

		public DateTime DateTime
		{
			get { return _dateTime;}
			set { _dateTime = value;}
		}

		public double Log
		{
			get { return _log;}
			set { _log = value;}
		}

		public int CourseSteered
		{
			get { return _courseSteered;}
			set { _courseSteered = value;}
		}

		public int CourseMadeGood
		{
			get { return _courseMadeGood;}
			set { _courseMadeGood = value;}
		}

		public double SpeedOverGround
		{
			get { return _speedOverGround;}
			set { _speedOverGround = value;}
		}

		public double BoatSpeed
		{
			get { return _boatSpeed;}
			set { _boatSpeed = value;}
		}

		public double WindSpeedTrue
		{
			get { return _windSpeedTrue;}
			set { _windSpeedTrue = value;}
		}

		public double WindSpeedApparent
		{
			get { return _windSpeedApparent;}
			set { _windSpeedApparent = value;}
		}

		public string PositionDescription
		{
			get { return _positionDescription;}
			set { _positionDescription = value;}
		}

		/// <summary>
		/// Returns null unless both coordinates are non-zero. For example, 50.7 north at 0.0 east
		/// has a zero longitude and so reads back as null. Assigning null stores zero in both.
		/// </summary>
		public Position Position
		{
			get
			{
				if (_latitude != 0 && _longitude != 0)
					return new Position(_latitude, _longitude);
				else
					return null;
			}
			set
			{
				if (value == null)
				{
					_latitude = 0;
					_longitude = 0;
				}
				else
				{
					_latitude = value.Latitude;
					_longitude = value.Longitude;
				}
			}
		}


		public string Weather
		{
			get { return _weather;}
			set { _weather = value;}
		}

		public bool Engine
		{
			get { return _engine;}
			set { _engine = value;}
		}

		public string Comments
		{
			get { return _comments;}
			set { _comments = value;}
		}

		#endregion
		
		#region Member functions - Database CRUD operations.
		/// <summary>
		/// Insert takes the next id from the data layer before building the statement; _id takes it
		/// only once the insert has run.
		/// </summary>
		public void Save()
		{
			string strSQL;
			// For an existing entry newId equals _id, so the assignment after the statement leaves
			// the id unchanged.
			int newId = _id;
			if(_id == -1)
			{
				newId = Application.DataAccess.NextId("LogbookEntry");	
				// Values are joined into the statement text. Doubles, dates, strings and booleans
				// go through the Sql formatting helpers, while integers are inserted in their
				// default string form.
				strSQL = "INSERT INTO LogBookEntry(Id, PassageId, DateTime, Log, CourseSteered, CourseMadeGood, SpeedOverGround," 
					+ " BoatSpeed, WindSpeedTrue, WindSpeedApparent, Position, Latitude, Longitude, Weather," 
					+ " Engine, Comments)" 
					+ " VALUES (" + 
					newId + ", " +
					_passageId + ", " +
					Sql.SQLDate(_dateTime) + ", " +
					Sql.SQLNumber(_log) + ", " +
					_courseSteered + ", " +
					_courseMadeGood + ", " +
					Sql.SQLNumber(_speedOverGround) + ", " +
					Sql.SQLNumber(_boatSpeed) + ", " +
					Sql.SQLNumber(_windSpeedTrue) + ", " +
					Sql.SQLNumber(_windSpeedApparent) + ", " +
					Sql.SQLString(_positionDescription) + ", " +
					Sql.SQLNumber(_latitude) + ", " +
					Sql.SQLNumber(_longitude) + ", " +
					Sql.SQLString(_weather) + ", " + 
					Sql.SQLBoolean(_engine) + ", " +
					Sql.SQLString(_comments) +
					")";
			}
			else
			{
				// The update rewrites every column except Id and PassageId, so Save cannot move an
				// entry to another passage.
				strSQL = "UPDATE LogBookEntry SET " +
					"DateTime = " + Sql.SQLDate(_dateTime) + ", " +
					"Log = " + Sql.SQLNumber(_log) + ", " +
					"CourseSteered = " + _courseSteered + ", " +
					"CourseMadeGood = " + _courseMadeGood + ", " +
					"SpeedOverGround = " + Sql.SQLNumber(_speedOverGround) + ", " +
					"BoatSpeed = " + Sql.SQLNumber(_boatSpeed) + ", " +
					"WindSpeedTrue = " + Sql.SQLNumber(_windSpeedTrue) + ", " +
					"WindSpeedApparent = " + Sql.SQLNumber(_windSpeedApparent) + ", " +
					"Position = " + Sql.SQLString(_positionDescription) + ", " + 
					"Latitude = " + Sql.SQLNumber(_latitude) + ", " +
					"Longitude = " + Sql.SQLNumber(_longitude) + ", " +
					"Weather = " + Sql.SQLString(_weather) + ", " + 
					"Engine = " + Sql.SQLBoolean(_engine) + ", " + 
					"Comments = " + Sql.SQLString(_comments) +
					" WHERE Id = " + _id;
			}

			Application.DataAccess.ExecuteSQLNonQuery(strSQL);
			_id = newId;
		}
		
		/// <summary>
		/// Removes the row with the current id. It then resets the id to -1 and the timestamp to
		/// now, while the other fields keep their values.
		/// </summary>
		public void Delete()
		{
			// Delete the record in the database corresponding to this object.
			SqlCeCommand cmd = Application.DataAccess.SQLCommand("DELETE FROM LogbookEntry WHERE Id = ?");
			cmd.Parameters.Add("@Id", System.Data.SqlDbType.Int).Value = _id;
			cmd.ExecuteNonQuery();
			
			// Initialise this object so no further action can take place until it refers to real data.
			Initialise();
		}
		#endregion
	}
}
