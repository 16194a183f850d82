/*
 * Maps a port row, joined to its Region for SeaAreaId, and saves it, deletes it and derives tides
 * for it. An id of -1 marks a port not yet on the database: the blank constructor, Initialise and
 * Delete all set it, and Save then inserts with the next id instead of updating. Save also deletes
 * the port's harmonics rows and writes them again when the data type is Harmonics. Tides and
 * harmonics are built on demand and cached on the instance.
 */
using System;
using System.Data.SqlServerCe;
using Brarira.Data;
using Brarira.Framework;

namespace Ixrinex.NavStation
{
	public class Port
	{
		private int _id;
		private string _name;
		private int _seaAreaId;
		private int _regionId;
		private Position _position;
		private double _timeZone;
		private bool _standardPort;
		private string _units;
		private TidalDataType _tidalDataType;
		private string _comments;
		private PortHarmonics _harmonics;
		private Tide _tide;

		#region Constructors

		/// <summary>
		/// Constructs a new <see cref="Port"/> object.
		/// </summary>
		public Port()
		{
			Initialise();
		}

		/// <summary>
		/// Constructs a <see cref="Port"/> object from the supplied Port Id.
		/// </summary>
		public Port(int id)
		{
			// An id of -1 yields a blank port without touching the database.
			if (id == -1)
			{
				Initialise();
				return;
			}
			// The ? markers are bound by position, so parameters must be added in marker order.
			SqlCeCommand cmd = Application.DataAccess.SQLCommand(
				"SELECT Region.SeaAreaId, Port.* FROM Region INNER JOIN Port ON Region.Id = Port.RegionId WHERE Port.Id = ?");
			cmd.Parameters.Add("@Id", System.Data.SqlDbType.Int).Value = id;

			SqlCeDataReader rdr = cmd.ExecuteReader();

			if (!rdr.Read())
			{
				Initialise();
				rdr.Close();
				rdr.Dispose();
				throw new ApplicationException("Port cannot be located on the database.");
			}

			this.LoadData(rdr);

			rdr.Close();
			rdr.Dispose();
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		internal Port(SqlCeDataReader rdr)
		{
			this.LoadData(rdr);
		}

		#endregion

		#region Private Methods

		private void Initialise()
		{
			// -1 is the unsaved marker that Save and Harmonics test for.
			_id = -1;
			_name = "";
			_seaAreaId = -1;
			_regionId = -1;
			_position = new Position();
			_timeZone = 0.0;
			_standardPort = false;
			_units = null;
			_tidalDataType = TidalDataType.None;
			_comments = "";
			_harmonics = null;
		}

		/// <summary>
		/// The row must carry a SeaAreaId column, which comes from the Region join in the query
		/// above; rows given to the internal constructor need it too.
		/// </summary>
		private void LoadData(SqlCeDataReader row)
		{
			_id = Sql.DBInt32(row["Id"]);
			_name = Sql.DBString(row["Name"]);
			_seaAreaId = Sql.DBInt32(row["SeaAreaId"]);
			_regionId = Sql.DBInt32(row["RegionId"]);
			// A null latitude or longitude leaves a default Position.
			if (row["Latitude"] == DBNull.Value || row["Longitude"] == DBNull.Value)
				_position = new Position();
			else
				_position = new Position(Sql.DBFloat(row["Latitude"]), Sql.DBFloat(row["Longitude"]));
			// TimeZone is the hour offset that PassagePlan adds to tide times.
			_timeZone = Sql.DBFloat(row["TimeZone"]);
			_standardPort = Sql.DBBool(row["StandardPort"]);
			_units = Sql.DBString(row["Units"]);
			// The stored integer is cast straight to TidalDataType; Save writes it back with the
			// reverse cast.
			_tidalDataType = (TidalDataType) Sql.DBInt32(row["TidalDataTypeId"]);
			_comments = Sql.DBString(row["Comments"]);
			// Dropped so that Harmonics reloads for the current id on its next read.
			_harmonics = null;
		}

		/// <summary>
		/// Adds the nine shared values in the order of the INSERT column list and of the UPDATE SET
		/// list; null strings go in as DBNull.
		/// </summary>
		private void AddPortParameters(SqlCeCommand cmd)
		{
			cmd.Parameters.Add("@Name", System.Data.SqlDbType.NVarChar).Value = (object) _name ?? DBNull.Value;
			cmd.Parameters.Add("@Units", System.Data.SqlDbType.NVarChar).Value = (object) _units ?? DBNull.Value;
			cmd.Parameters.Add("@StandardPort", System.Data.SqlDbType.Bit).Value = _standardPort;
			cmd.Parameters.Add("@TidalDataTypeId", System.Data.SqlDbType.Int).Value = (int) _tidalDataType;
			cmd.Parameters.Add("@RegionId", System.Data.SqlDbType.Int).Value = _regionId;
			cmd.Parameters.Add("@Latitude", System.Data.SqlDbType.Float).Value = _position.Latitude;
			cmd.Parameters.Add("@Longitude", System.Data.SqlDbType.Float).Value = _position.Longitude;
			cmd.Parameters.Add("@TimeZone", System.Data.SqlDbType.Float).Value = _timeZone;
			cmd.Parameters.Add("@Comments", System.Data.SqlDbType.NText).Value = (object) _comments ?? DBNull.Value;
		}
		#endregion

		#region Public Properties
		public int Id
		{
			get { return _id; }
		}

		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public int SeaAreaId
		{
			get { return _seaAreaId; }
		}

		public int RegionId
		{
			get { return _regionId; }
			set { _regionId = value; }
		}

		public Position Position
		{
			get { return _position; }
			set { _position = value; }
		}

		public double TimeZone
		{
			get { return _timeZone; }
			set { _timeZone = value; }
		}

		public bool StandardPort
		{
			get { return _standardPort; }
			set { _standardPort = value; }
		}

		public string Units
		{
			get { return _units; }
			set { _units = value; }
		}

		public TidalDataType TidalDataType
		{
			get { return _tidalDataType; }
			set { _tidalDataType = value; }
		}

		public string Comments
		{
			get { return _comments; }
			set { _comments = value; }
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Produces the tide vectors for a given date.
		/// </summary>
		/// <param name="tideDate">Date</param>
		public Tide CalcTide(DateTime tideDate)
		{
			// Any id of zero or below, including the -1 of an unsaved port, is rejected.
			if (_id <= 0)
				throw new ApplicationException("A port must be selected in order to calculate tides.");

			// Reload only if port date has changed
			if (_tide == null)
				_tide = new Tide(this, tideDate);
			else if (_tide.Date != tideDate)
				_tide = new Tide(this, tideDate);
			return _tide;
		}

		public PortHarmonics Harmonics
		{
			get
			{
				// For an unsaved port (id -1) this gives an empty set to fill in before Save; for
				// a saved port with no stored row it throws.
				if (_harmonics == null)
					_harmonics = new PortHarmonics(_id);
				return _harmonics;
			}
		}

		/// <summary>
		/// The last tide built by CalcTide; null until it has run.
		/// </summary>
		public Tide Tide
		{
			get { return _tide; }
		}

		#endregion


		#region Save/Delete Methods

		public void Save()
		{
			SqlCeCommand cmd;

			int newId = _id;
			if (_id == -1)
			{
				// Create new port
				newId = Application.DataAccess.NextId("Port");
				cmd = Application.DataAccess.SQLCommand(
					"INSERT INTO Port(Id, Name, Units, StandardPort, TidalDataTypeId, RegionId, Latitude, Longitude, TimeZone, Comments) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?)");
				// Id comes first here, matching the INSERT column list.
				cmd.Parameters.Add("@Id", System.Data.SqlDbType.Int).Value = newId;
				this.AddPortParameters(cmd);
			}
			else
			{
				// Update an existing port
				// Stored harmonics not yet loaded are read now, before they are deleted and rewritten below.
				if (_tidalDataType == TidalDataType.Harmonics && _harmonics == null)
					_harmonics = new PortHarmonics(_id);
				cmd = Application.DataAccess.SQLCommand(
					"UPDATE Port SET Name = ?, Units = ?, StandardPort = ?, TidalDataTypeId = ?, RegionId = ?" +
					", Latitude = ?, Longitude = ?, TimeZone = ?, Comments = ? WHERE Id = ?");
				this.AddPortParameters(cmd);
				// Id is added last to match the WHERE marker.
				cmd.Parameters.Add("@Id", System.Data.SqlDbType.Int).Value = _id;
			}
			cmd.ExecuteNonQuery();
			// Set only after the write succeeds, so a failed insert leaves the port at -1.
			_id = newId;

			// Delete any existing harmonics

			cmd = Application.DataAccess.SQLCommand("DELETE FROM PortHarmonics WHERE PortId = ?");
			cmd.Parameters.Add("@PortId", System.Data.SqlDbType.Int).Value = _id;
			// Runs on every save, new or existing, so a port whose type is no longer Harmonics
			// loses its stored constants.
			cmd.ExecuteNonQuery();

			// Save new harmonics

			if (_tidalDataType == TidalDataType.Harmonics)
			{
				// Reached after the port row has already been written.
				if (_harmonics == null)
					throw new ApplicationException("Tidal harmonics have not been supplied.");
				// A new port's harmonics still carry -1 until this point.
				_harmonics.PortId = _id;
				_harmonics.Save();
			}
		}

		/// <summary>
		/// Deletes a port from the database, checking first
		/// for foreign key cross verification.
		/// </summary>
		public void Delete()
		{
			// Port is referenced as the Standard Port on a chart
			SqlCeCommand cmd = Application.DataAccess.SQLCommand(
				"SELECT Id FROM Chart WHERE StandardPortId = ?");
			cmd.Parameters.Add("@StandardPortId", System.Data.SqlDbType.Int).Value = _id;

			SqlCeDataReader rdr = cmd.ExecuteReader();
			// Each check stops at the first referencing row and throws before anything is deleted.
			if (rdr.Read())
			{
				rdr.Close();
				throw new ApplicationException("Charts reference this standard port.  Unable to delete.");
			}
			rdr.Close();

			// Port is referenced as the Standard Port on a tidal diamond
			cmd = Application.DataAccess.SQLCommand(
				"SELECT Id FROM TidalDiamond WHERE StandardPortId = ?");
			cmd.Parameters.Add("@StandardPortId", System.Data.SqlDbType.Int).Value = _id;
			rdr = cmd.ExecuteReader();
			if (rdr.Read())
			{
				rdr.Close();
				throw new ApplicationException("Tidal streams reference this standard port.  Unable to delete.");
			}
			rdr.Close();

			// Port is referenced as the Standard Port for port differences
			cmd = Application.DataAccess.SQLCommand(
				"SELECT PortId FROM PortDifferences WHERE StandardPortId = ?");
			cmd.Parameters.Add("@StandardPortId", System.Data.SqlDbType.Int).Value = _id;
			rdr = cmd.ExecuteReader();
			if (rdr.Read())
			{
				rdr.Close();
				throw new ApplicationException("Other ports reference this standard port.  Unable to delete.");
			}
			rdr.Close();

			// Port is referenced as the start/end port for a passage
			cmd = Application.DataAccess.SQLCommand(
				"SELECT Id FROM Passage WHERE FromPortId = ? OR ToPortId = ?");
			cmd.Parameters.Add("@FromPortId", System.Data.SqlDbType.Int).Value = _id;
			cmd.Parameters.Add("@ToPortId", System.Data.SqlDbType.Int).Value = _id;
			rdr = cmd.ExecuteReader();
			if (rdr.Read())
			{
				rdr.Close();
				throw new ApplicationException("Passages exist for this port.  Unable to delete.");
			}
			rdr.Close();

			// Port is referenced as a mooring
			cmd = Application.DataAccess.SQLCommand(
				"SELECT Id FROM Mooring WHERE PortId = ?");
			cmd.Parameters.Add("@PortId", System.Data.SqlDbType.Int).Value = _id;
			rdr = cmd.ExecuteReader();
			if (rdr.Read())
			{
				rdr.Close();
				throw new ApplicationException("Moorings exist for this port.  Unable to delete.");
			}
			rdr.Close();

			// Delete any existing harmonics

			cmd = Application.DataAccess.SQLCommand("DELETE FROM PortHarmonics WHERE PortId = ?");
			cmd.Parameters.Add("@PortId", System.Data.SqlDbType.Int).Value = _id;
			cmd.ExecuteNonQuery();

			// Delete any existing differences

			cmd = Application.DataAccess.SQLCommand("DELETE FROM PortDifferences WHERE PortId = ?");
			// Removes this port's own differences rows, keyed on PortId rather than
			// StandardPortId.
			cmd.Parameters.Add("@PortId", System.Data.SqlDbType.Int).Value = _id;
			cmd.ExecuteNonQuery();

			// Delete the port itself

			cmd = Application.DataAccess.SQLCommand("DELETE FROM Port WHERE Id = ?");
			cmd.Parameters.Add("@Id", System.Data.SqlDbType.Int).Value = _id;
			cmd.ExecuteNonQuery();

			// Returns the object to the blank -1 state, so a later Save would insert it again as a
			// new port.
			this.Initialise();
		}

		#endregion
	}
}
