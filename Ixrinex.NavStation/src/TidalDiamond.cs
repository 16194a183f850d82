/*
 * Stores tidal diamonds: a described point tied to a standard port, with an optional latitude and
 * longitude, in the TidalDiamond table. Loading by id joins Port to get the port's name. Streams
 * is built on first access as 13 slots for hours -6..+6: each slot is a blank Stream until a
 * stored TidalStream row for that hour replaces it. GetStream and SetStream index that list by
 * hour + 6. Save first rejects another diamond with the same description, or with the same port
 * and position. It then inserts or updates only the diamond row, leaving each Stream to be saved
 * on its own. Delete removes the diamond's streams and then the diamond.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlServerCe;

using Brarira.Data;
using Framework = Brarira.Framework;

namespace Ixrinex.NavStation
{
	public class TidalDiamond
	{
		// Variables
		private int _id;
		private string _description;
		private int _standardPortId;
		/// <summary>
		/// Filled only from the Port join and has no setter, so changing StandardPortId does not
		/// update it until the diamond is reloaded.
		/// </summary>
		private string _standardPortName;
		private Position _position;
		/// <summary>
		/// Null until Streams is first read; the list is built once and then reused.
		/// </summary>
		private ArrayList _streams;

		// Constructors
		public TidalDiamond()
		{
			Initialise();
		}
		public TidalDiamond (int id)
		{
			if (id == -1)
			{
				Initialise ();
				return;
			}
			// Because of the INNER JOIN, a diamond whose StandardPortId has no Port row is not
			// found, and the exception below is raised.
			SqlCeCommand cmd = Framework.Application.DataAccess.SQLCommand ("SELECT Port.Name AS StandardPortName, TidalDiamond.* FROM Port INNER JOIN TidalDiamond ON Port.Id = TidalDiamond.StandardPortId WHERE TidalDiamond.Id = ?");
			cmd.Parameters.Add ("@Id", SqlDbType.Int).Value = id;
			SqlCeDataReader rdr = cmd.ExecuteReader ();
			if (!rdr.Read ())		// Must have at least one record
			{
				throw new System.ApplicationException ("Tidal diamond cannot be located on the database.");
			}
			LoadData (rdr);
			rdr.Close ();
			rdr.Dispose ();
		}

		/// <summary>
		/// The reader must include a StandardPortName column, as the joined query above supplies.
		/// </summary>
		internal TidalDiamond (SqlCeDataReader rdr)
		{
			LoadData (rdr);
		}

		// Private methods
		private void Initialise()
		{
			_id = -1;
			_description = "";
			_standardPortId = -1;
			_standardPortName = "";
			_position = new Position ();
		}

		private void LoadData (SqlCeDataReader rdr)
		{
			_id = Sql.DBInt32 (rdr["Id"]);
			_description = Sql.DBString (rdr["Description"]);
			_standardPortId = Sql.DBInt32 (rdr["StandardPortId"]);
			_standardPortName = Sql.DBString (rdr["StandardPortName"]);
			// If either coordinate is NULL, the default Position is used instead of a partial one.
			if ( (rdr["Latitude"] == DBNull.Value) || (rdr["Longitude"] == DBNull.Value))
			{
				_position = new Position ();
			}
			else
			{
				_position = new Position (Sql.DBFloat (rdr["Latitude"]), Sql.DBFloat (rdr["Longitude"]));
			}
		}

		// Public properties
		public int Id
		{
			get
			{
				return _id;
			}
		}

		public string Description
		{
			get
			{
				return _description;
			}
			set
			{
				_description = value;
			}
		}

		public int StandardPortId
		{
			get
			{
				return _standardPortId;
			}
			set
			{
				_standardPortId = value;
			}
		}

		public string StandardPortName
		{
			get
			{
				return _standardPortName;
			}
		}

		public Position Position
		{
			get
			{
				return _position;
			}
			set
			{
				_position = value;
			}
		}

		public ArrayList Streams
		{
			get
			{
				int count;
				Stream str;

				if (_streams == null)
				{
					// Slot index is hour + 6: hour -6 goes to index 0, hour 0 to index 6, and hour
					// +6 to index 12.
					_streams = new ArrayList (13);
					for (count = -6; count < 7; count++)
					{
						str = new Stream ();
						// Blank slots carry this diamond's Id and have their own Id of -1, so
						// saving one inserts a new TidalStream row.
						str.TidalDiamondId = _id;
						str.Hour = count;
						_streams.Add (str);
					}
					SqlCeCommand cmd = Framework.Application.DataAccess.SQLCommand ("SELECT TidalStream.* FROM TidalStream WHERE TidalDiamondId = ?");
					cmd.Parameters.Add ("@TidalDiamondId", SqlDbType.Int).Value = _id;
					SqlCeDataReader rdr = cmd.ExecuteReader ();
					while (rdr.Read ())
					{
						// A stored row replaces the blank for its hour; if two rows share an hour,
						// the one read last wins.
						_streams[Sql.DBInt16 (rdr["Hour"]) + 6] = new Stream (rdr);
					}
					rdr.Close ();
				}
				return _streams;
			}
		}

		public Stream GetStream (int hour)
		{
			if ( (hour > 6) || (hour < -6) )
			{
				throw new ArgumentOutOfRangeException ("Hour must be between -6 and + 6.");
			}
			// For example, hour 2 reads slot 8, and the list is loaded first if needed.
			return Streams[hour + 6] as Stream;
		}

		public void SetStream (int hour, Stream stream)
		{
			if ( (hour > 6) || (hour < -6) )
			{
				throw new ArgumentOutOfRangeException ("Hour must be between -6 and + 6.");
			}
			// The stream's Hour is overwritten to match its slot, but its TidalDiamondId is left
			// as it is.
			stream.Hour = hour;
			Streams[hour + 6] = stream;
		}

		// Public methods
		public void Save()
		{
			string strSql;

			// Check that we don't already have a tidal diamond with the same description or location
			SqlCeCommand cmd = Framework.Application.DataAccess.SQLCommand ("SELECT Id FROM TidalDiamond WHERE Description = ?");
			cmd.Parameters.Add ("@Description", SqlDbType.NVarChar).Value = (object) _description ?? DBNull.Value;
			SqlCeDataReader rdr = cmd.ExecuteReader ();
			if (rdr.Read ())
			{
				if (Sql.DBInt32 (rdr["Id"]) != _id)
				{
					rdr.Close ();
					rdr.Dispose ();
					throw new ApplicationException ("Another tidal diamond already exists with this description.");
				}
			}
			rdr.Close ();
			// A position counts as a duplicate only when the port id and the exact latitude and
			// longitude all match.
			cmd = Framework.Application.DataAccess.SQLCommand ("SELECT Id FROM TidalDiamond WHERE StandardPortId = " + _standardPortId.ToString () + " AND Latitude = " + Sql.SQLNumber (_position.Latitude) + " AND Longitude = " + Sql.SQLNumber (_position.Longitude));
			rdr = cmd.ExecuteReader ();
			if (rdr.Read ())
			{
				if (Sql.DBInt32 (rdr["Id"]) != _id)
				{
					rdr.Close ();
					rdr.Dispose ();
					throw new ApplicationException ("Another tidal diamond already exists for this position.");
				}
			}
			rdr.Close ();
			rdr.Dispose ();

			// _id takes the new value only after the write succeeds.
			int newId = _id;
			if (_id == -1)		// New record
			{
				newId = Framework.Application.DataAccess.NextId ("TidalDiamond");
				strSql = "INSERT INTO TidalDiamond (Id, Description, StandardPortId, Latitude, Longitude) VALUES (" + newId.ToString () + ", ?, " + _standardPortId.ToString () + ", " + Sql.SQLNumber (_position.Latitude) + ", " + Sql.SQLNumber (_position.Longitude) + ")";
			}
			else
			{
				strSql = "UPDATE TidalDiamond SET Description = ?, StandardPortId = " + _standardPortId.ToString () + ", Latitude = " + Sql.SQLNumber (_position.Latitude) + ", Longitude = " + Sql.SQLNumber (_position.Longitude) + " WHERE Id = " + _id.ToString ();
			}
			cmd = Framework.Application.DataAccess.SQLCommand (strSql);
			cmd.Parameters.Add ("@Description", SqlDbType.NVarChar).Value = (object) _description ?? DBNull.Value;
			cmd.ExecuteNonQuery ();
			_id = newId;
		}

		public void Delete()
		{
			// Streams are deleted first, so no TidalStream rows are left pointing at the removed
			// diamond.
			SqlCeCommand cmd = Framework.Application.DataAccess.SQLCommand ("DELETE FROM TidalStream WHERE TidalDiamondId = ?");
			cmd.Parameters.Add ("@TidalDiamondId", SqlDbType.Int).Value = _id;
			cmd.ExecuteNonQuery ();

			cmd = Framework.Application.DataAccess.SQLCommand ("DELETE FROM TidalDiamond WHERE Id = ?");
			cmd.Parameters.Add ("@Id", SqlDbType.Int).Value = _id;
			cmd.ExecuteNonQuery ();

			Initialise ();
		}
	}
}
