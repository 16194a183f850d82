/*
 * Loads, edits, saves and deletes a numbered route in the Route table, keeping its ordered
 * waypoints as link rows in RouteWaypoint. An Id of -1 marks a route not yet stored; Save assigns
 * a real Id and Delete sets it back to -1. Waypoints are read lazily on first access. Save
 * rewrites them only if that list was ever created, so untouched routes keep their link rows.
 */
namespace Ixrinex.NavStation
{
	using System;
	using System.Data;
	using System.Data.SqlServerCe;
	using System.Collections;
	using Brarira.Data;
	using Brarira.Framework;

	public class Route
	{
		private int _id = -1;
		private short _number = 0;
		private string _name = string.Empty;
		private string _comments = string.Empty;
		private ArrayList _waypoints = null;

		public Route()
		{
			Initialise();
		}

		/// <summary>
		/// Id -1 gives a new empty route without any query. An Id that is not in the table resets
		/// the fields and throws ApplicationException.
		/// </summary>
		public Route(int id)
		{
			if (id == -1) {
				Initialise();
				return;
			}

			SqlCeCommand cmd = Application.DataAccess.SQLCommand("SELECT Route.* FROM Route WHERE Route.Id = ?");
			cmd.Parameters.Add("@Id", SqlDbType.Int).Value = id;
			SqlCeDataReader rdr = cmd.ExecuteReader();
			if (!rdr.Read()) {
				Initialise();
				throw new ApplicationException("Route cannot be located on the database.");
			}
			LoadData(rdr);
			rdr.Close();
			rdr.Dispose();
		}

		public Route(short number)
		{
			SqlCeCommand cmd = Application.DataAccess.SQLCommand("SELECT Route.* FROM Route WHERE Route.Number = " + number);
			SqlCeDataReader rdr = cmd.ExecuteReader();
			if (!rdr.Read()) {
				Initialise();
				throw new ApplicationException("Route cannot be located on the database.");
			}
			LoadData(rdr);
			rdr.Close();
			rdr.Dispose();
		}

		/// <summary>
		/// Reads only the reader's current row, so the caller must already have called Read and
		/// must close the reader itself.
		/// </summary>
		public Route(SqlCeDataReader rdr)
		{
			LoadData(rdr);
		}

		/// <summary>
		/// Resets to the unsaved state, and the null list makes the next Waypoints read build a
		/// fresh one.
		/// </summary>
		private void Initialise()
		{
			this._id = -1;
			this._number = 0;
			this._name = string.Empty;
			this._comments = String.Empty;
			this._waypoints = null;
		}

		private void LoadData(SqlCeDataReader rdr)
		{
			this._id = Sql.DBInt32(rdr["Id"]);
			this._number = (short)Sql.DBInt32(rdr["Number"]);
			this._name = Sql.DBString(rdr["Name"]);
			this._comments = Sql.DBString(rdr["Comments"]);
		}

		public int Id {
			get { return this._id; }
		}

		public short Number {
			get { return this._number; }
			set { this._number = value; }
		}

		public string Name {
			get { return this._name; }
			set { this._name = value; }
		}

		public string Comments {
			get { return this._comments; }
			set { this._comments = value; }
		}

		/// <summary>
		/// Built on first read. It is empty for an unsaved route; otherwise it holds one Waypoint
		/// per link row in Sequence order, each read from a row joining Region and Waypoint. Save
		/// writes this same list back.
		/// </summary>
		public ArrayList Waypoints {
			get { 
				if (this._waypoints == null) {
					this._waypoints = new ArrayList();
					if (this._id != -1) {
						SqlCeCommand cmd = Application.DataAccess.SQLCommand(
							@"SELECT Region.SeaAreaId, Waypoint.* 
								FROM Region INNER JOIN Waypoint ON Region.Id = Waypoint.RegionId 
									INNER JOIN RouteWaypoint ON Waypoint.Id = RouteWaypoint.WaypointId
								WHERE RouteId = ?
								ORDER BY RouteWaypoint.Sequence");
						cmd.Parameters.Add("@Id", SqlDbType.Int).Value = this._id;
						SqlCeDataReader rdr = cmd.ExecuteReader();
						while (rdr.Read()) {
							Waypoint wpt = new Waypoint(rdr);
							this._waypoints.Add(wpt);
						}
						rdr.Close();
						rdr.Dispose();
					}
				}
				return this._waypoints; 
			}
		}

		/// <summary>
		/// Sets Number to the highest stored number plus one, or to 1 for an empty table. The
		/// unboxing cast requires MAX to come back as a 64-bit integer.
		/// </summary>
		public void GetNextNumber()
		{
			SqlCeCommand cmd = Application.DataAccess.SQLCommand("SELECT MAX(Number) AS Number FROM Route");
			SqlCeDataReader rdr = cmd.ExecuteReader();
			rdr.Read();
			if (rdr["Number"] == DBNull.Value) {
				this.Number = 1;
			} else {
				this.Number = (short)((long)rdr["Number"] + 1);
			}
			rdr.Close();
			rdr.Dispose();
		}

		public void Save()
		{
			// Only new routes are checked. For them, this read creates the list, which may be
			// empty.
			if (this._id == -1 && this.Waypoints.Count < 2) {
				throw new ApplicationException("Route must have at least two waypoints.");
			}

			// A row with this number but a different Id aborts the save before anything is
			// written.
			SqlCeCommand cmd = Application.DataAccess.SQLCommand("SELECT Id FROM Route WHERE Number = " + this._number);
			SqlCeDataReader rdr = cmd.ExecuteReader();
			if (rdr.Read()) {
				if (Sql.DBInt32(rdr["Id"]) != this._id) {
					rdr.Close();
					rdr.Dispose();
					throw new ApplicationException("Another route already exists with this number.");
				}
			}
			rdr.Close();
			rdr.Dispose();

			int newId = this._id;
			if (this._id == -1) {
				newId = Application.DataAccess.NextId("Route");
				cmd = Application.DataAccess.SQLCommand("INSERT INTO Route(Id, Number, Name, Comments) VALUES (" +
					newId + ", " + this._number + ", " + Sql.SQLString(this._name) + ", " + Sql.SQLString(this._comments) + ")");
			} else {
				cmd = Application.DataAccess.SQLCommand("UPDATE Route SET Number = " + this._number + ", Name = " + 
					Sql.SQLString(this._name) + ", Comments = " + Sql.SQLString(this._comments) + 
					" WHERE Id = " + this._id);
			}
			cmd.ExecuteNonQuery();
			// _id changes only after the row is written, so a failing insert leaves the route
			// marked unsaved.
			this._id = newId;

			// All link rows are deleted, then one is inserted per waypoint. Sequence counts from 1
			// in list order, the order Waypoints reads back.
			if (this._waypoints != null) {
				cmd = Application.DataAccess.SQLCommand("DELETE FROM RouteWaypoint WHERE RouteId = ?");
				cmd.Parameters.Add("@Id", SqlDbType.Int).Value = this._id;
				cmd.ExecuteNonQuery();

				int seq = 0;
				int id;
				foreach (Waypoint wpt in this._waypoints) {
					seq++;
					id = Application.DataAccess.NextId("RouteWaypoint");
					cmd = Application.DataAccess.SQLCommand("INSERT INTO RouteWaypoint(Id, RouteId, WaypointId, Sequence) VALUES (" +
						id + ", " + this._id + ", " + wpt.Id + ", " + seq + ")");
					cmd.ExecuteNonQuery();
				}
			}
		}

		public void Delete()
		{
			// Link rows are removed before the route row they point to, and Initialise then
			// returns the object to the empty unsaved state.
			SqlCeCommand cmd = Application.DataAccess.SQLCommand("DELETE FROM RouteWaypoint WHERE RouteId = ?");
			cmd.Parameters.Add("@Id", SqlDbType.Int).Value = this._id;
			cmd.ExecuteNonQuery();

			cmd = Application.DataAccess.SQLCommand("DELETE FROM Route WHERE Id = ?");
			cmd.Parameters.Add("@Id", SqlDbType.Int).Value = this._id;
			cmd.ExecuteNonQuery();

			Initialise();
		}

		public static void DeleteAll()
		{
			// Uses the same order as Delete (links before routes), but for every route.
			SqlCeCommand cmd = Application.DataAccess.SQLCommand("DELETE FROM RouteWaypoint");
			cmd.ExecuteNonQuery();

			cmd = Application.DataAccess.SQLCommand("DELETE FROM Route");
			cmd.ExecuteNonQuery();
		}
	}
}
