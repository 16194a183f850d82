/*
 * Maps one row of the Waypoint table, joined to Region for its sea area, onto an object that can
 * be loaded, edited, saved and deleted. A waypoint is loaded by id, by GPS code, or from a reader
 * already on a row. An id of -1 marks an object not yet stored, and Save uses it to choose between
 * INSERT and UPDATE. Static helpers clear whole tables.
 */
using System;
using System.Drawing;
using System.Data;
using System.Data.SqlServerCe;

using Brarira.Data;
using Brarira.Framework;

namespace Ixrinex.NavStation
{
	#region /// Enum: WaypointType

	public enum WaypointType
	{
		Waypoint = 1,
		Hazard = 2
	}

	#endregion

	#region /// Enum: WaypointIcon

	public enum WaypointIconType
	{
		Dot = 0,
		House = 1,
		Fuel = 2,
		Car = 3,
		Fish = 4,
		Point = 5,
		Anchor = 6,
		Wreak = 7,
		Exit = 8,
		Skull = 9,
		Flag = 10,
		Camp = 11,
		XCircle = 12,
		Deer = 13,
		FiratAid = 14,
		BackTrack = 15		
	}

	#endregion

	public class Waypoint
	{
		#region /// Instance Variables ///

		private int _id;
		private string _code;
		private string _name;
		/// <summary>
		/// Only comes from the Region join and has no setter, so setting RegionId leaves it stale
		/// until the row is loaded again.
		/// </summary>
		private int _seaAreaId;
		private int _regionId;
		private Position _position;
		private WaypointType _waypointType;
		private WaypointIconType _iconType;
		private string _comments;

		#endregion

		#region /// Constructors & Destructor ///

		public Waypoint ()
		{
			Initialise ();
		}

		public Waypoint (int id)
		{
			// -1 builds a blank, unsaved object without touching the database.
			if (id == -1)
			{
				Initialise();
				return;
			}

			// The INNER JOIN means a waypoint whose RegionId has no Region row is not found, and
			// the constructor throws.
			SqlCeCommand cmd = Application.DataAccess.SQLCommand ("SELECT Region.SeaAreaId, Waypoint.* FROM Region INNER JOIN Waypoint ON Region.Id = Waypoint.RegionId WHERE Waypoint.Id = ?");
			cmd.Parameters.Add ("@Id", System.Data.SqlDbType.Int).Value = id;

			SqlCeDataReader rdr = cmd.ExecuteReader();

			if (!rdr.Read ())
			{
				Initialise ();
				throw new System.ApplicationException ("Waypoint cannot be located on the database.");
			}

			LoadData (rdr);
			rdr.Close ();
			rdr.Dispose ();
		}

		public Waypoint (string code)
		{
			if (code == "")
			{
				Initialise();
				return;
			}

			SqlCeCommand cmd = Application.DataAccess.SQLCommand ("SELECT Region.SeaAreaId, Waypoint.* FROM Region INNER JOIN Waypoint ON Region.Id = Waypoint.RegionId WHERE Waypoint.GPSCode = ?");

			// GPS codes are matched as text of at most 6 characters.
			cmd.Parameters.Add ("@GPSCode", System.Data.SqlDbType.NVarChar, 6).Value = code;

			SqlCeDataReader rdr = cmd.ExecuteReader();

			if (!rdr.Read ())
			{
				Initialise ();
				throw new System.ApplicationException ("Waypoint cannot be located on the database.");
			}

			LoadData (rdr);
			rdr.Close ();
			rdr.Dispose ();
		}

		/// <summary>
		/// The reader must already be on a row that has a SeaAreaId column, as the two queries
		/// above return; the caller keeps ownership and closes it.
		/// </summary>
		internal Waypoint (SqlCeDataReader rdr)
		{	
			LoadData (rdr);
		}

		#endregion

		#region /// Methods ///

		private void Initialise()
		{
			_id = -1;
			_code = "";
			_name = "";
			_seaAreaId = -1;
			_regionId = -1;
			_position = new Position ();
			_waypointType = WaypointType.Waypoint;
			_iconType = WaypointIconType.Point;
			_comments = "";
		}

		private void LoadData (SqlCeDataReader rdr)
		{
			_id = Sql.DBInt32 (rdr["Id"]);
			_code = Sql.DBString (rdr["GPSCode"]);
			_name = Sql.DBString (rdr["Name"]);
			_seaAreaId = Sql.DBInt32 (rdr["SeaAreaId"]);
			_regionId = Sql.DBInt32 (rdr["RegionId"]);

			// If either coordinate is null, both are dropped and a default Position is used, so a
			// half-filled position is never kept.
			if (rdr["Latitude"] == System.DBNull.Value || rdr["Longitude"] == System.DBNull.Value)
			{
				_position = new Position ();
			}
			else
			{
				_position = new Position (Sql.DBFloat (rdr["Latitude"]), Sql.DBFloat (rdr["Longitude"]));				
			}

			// The stored numbers are cast without a check, so a number with no named member is
			// kept as a raw value.
			_waypointType = (WaypointType) Sql.DBInt32 (rdr["WaypointTypeId"]);
			_iconType = (WaypointIconType) Sql.DBInt32 (rdr["IconTypeId"]);
			_comments = Sql.DBString (rdr["Comments"]);
		}

		#endregion

		#region /// Properties ///

		public int Id
		{
			get {return _id; }
		}

		public string Code
		{ 
			get {return _code; }
			// Stored in upper case, so "wp1" becomes "WP1".
			set {_code = value.ToUpper (); }
		}

		public string Name
		{ 
			get {return _name; }
			set {_name = value; }
		}

		public int SeaAreaId
		{ 
			get {return _seaAreaId; }
		}

		public int RegionId
		{ 
			get {return _regionId; }
			set {_regionId = value; }
		}

		public Position Position
		{ 
			get {return _position; }
			set {_position = value; }
		}

		public WaypointType WaypointType
		{ 
			get {return _waypointType; }
			set {_waypointType = value; }
		}

		public WaypointIconType IconType
		{ 
			get {return _iconType; }
			set {_iconType = value; }
		}

		public string Comments
		{ 
			get {return _comments; }
			set {_comments = value; }
		}

		#endregion

		#region /// Public Methods ///

		/// <summary>
		/// Rejects a GPS code already used by another row, then inserts a new row when _id is -1
		/// and otherwise updates the row with this id.
		/// </summary>
		public void Save ()
		{
			SqlCeCommand cmd = Application.DataAccess.SQLCommand ("SELECT Id FROM Waypoint WHERE GPSCode = ?");
			cmd.Parameters.Add ("@GPSCode", System.Data.SqlDbType.NVarChar, 6).Value = _code;

			SqlCeDataReader rdr = cmd.ExecuteReader();

			if (rdr.Read ())
			{
				// A row with this object's own id is itself and is allowed; for a new object (id
				// -1), any row with the same code fails.
				if (Sql.DBInt32 (rdr["Id"]) != _id)
				{
					rdr.Close ();
					rdr.Dispose ();
					throw new System.ApplicationException ("Another waypoint already exists with this code.");
				}
			}

			rdr.Close ();
			rdr.Dispose ();

			string sql;
			int newId = _id;

			if (_id == -1)
			{
				// The new id is kept on the object only after the INSERT runs, so if the INSERT
				// fails the object stays unsaved.
				newId = Application.DataAccess.NextId ("Waypoint");

				// Numbers are written into the text, while the three strings go through ? markers,
				// in the order GPSCode, Name, Comments.
				sql = "INSERT INTO Waypoint(Id, GPSCode, Name, RegionId, Latitude, Longitude, WaypointTypeId, IconTypeId, Comments) VALUES (" + newId.ToString () + ", ?, ?, " + _regionId.ToString () + ", " + Sql.SQLNumber (_position.Latitude) + ", " + Sql.SQLNumber (_position.Longitude) + ", " + ((int) _waypointType).ToString () + ", " + ((int) _iconType).ToString () + ", ?)";
			}
			else
			{
				sql = "UPDATE Waypoint SET GPSCode = ?, Name = ?, RegionId = " + _regionId.ToString () + ", Latitude = " + Sql.SQLNumber (_position.Latitude) + ", Longitude = " + Sql.SQLNumber (_position.Longitude) + ", WaypointTypeId = " + ((int) _waypointType).ToString () + ", IconTypeId = " + ((int) _iconType).ToString () + ", Comments = ? WHERE Id = " + _id.ToString ();
			}

			cmd = Application.DataAccess.SQLCommand (sql);
			// The markers are bound by position, so these Add calls must stay in the same order as
			// the ? markers in both statements. Null strings are sent as DBNull.
			cmd.Parameters.Add ("@GPSCode", System.Data.SqlDbType.NVarChar, 6).Value = (object) _code ?? System.DBNull.Value;
			cmd.Parameters.Add ("@Name", System.Data.SqlDbType.NVarChar).Value = (object) _name ?? System.DBNull.Value;
			cmd.Parameters.Add ("@Comments", System.Data.SqlDbType.NVarChar).Value = (object) _comments ?? System.DBNull.Value;

			cmd.ExecuteNonQuery ();
			_id = newId;
		}

		/// <summary>
		/// Refuses while any RouteWaypoint row points at this id. After the delete the object is
		/// reset to id -1, so saving it again inserts a new row with a new id.
		/// </summary>
		public void Delete()
		{
			SqlCeCommand cmd = Application.DataAccess.SQLCommand ("SELECT Id FROM RouteWaypoint WHERE WaypointId = ?");
			cmd.Parameters.Add ("@WaypointId", System.Data.SqlDbType.Int).Value = _id;

			SqlCeDataReader rdr = cmd.ExecuteReader();

			if (rdr.Read ())
			{
				rdr.Close ();
				throw new System.ApplicationException ("Routes reference this waypoint.  Unable to delete.");
			}

			rdr.Close();

			cmd = Application.DataAccess.SQLCommand ("DELETE FROM Waypoint WHERE Id = ?");
			cmd.Parameters.Add ("@Id", System.Data.SqlDbType.Int).Value = _id;

			cmd.ExecuteNonQuery ();

			Initialise ();
		}

		public static void DeleteAll()
		{
			// Rows are cleared in this order (route links, routes, waypoints) so no link row is
			// left pointing at a waypoint or route that has already been removed.
			SqlCeCommand cmd = Application.DataAccess.SQLCommand ("DELETE FROM RouteWaypoint");
			cmd.ExecuteNonQuery ();

			cmd = Application.DataAccess.SQLCommand ("DELETE FROM Route");
			cmd.ExecuteNonQuery ();

			cmd = Application.DataAccess.SQLCommand ("DELETE FROM Waypoint");
			cmd.ExecuteNonQuery ();
		}

		public static void DeletePlan()
		{
			// Removes every waypoint whose code starts with PLAN, without the route-reference
			// check that Delete makes.
			SqlCeCommand cmd = Application.DataAccess.SQLCommand ("DELETE FROM Waypoint WHERE GPSCode LIKE 'PLAN%'");
			cmd.ExecuteNonQuery ();
		}

		/// <summary>
		/// Writes every row of the Waypoint table to the XML file, not just this waypoint, under a
		/// DataSet named "Waypoint".
		/// </summary>
		public void Export (string fileName)
		{
			DataSet ds = new DataSet ("Waypoint");

			SqlCeCommand cmd = Application.DataAccess.SQLCommand ("SELECT * FROM Waypoint");
			Application.DataAccess.FillTable (ds, cmd, "Waypoint");

			ds.WriteXml (fileName);
		}

		#endregion
	}
}
