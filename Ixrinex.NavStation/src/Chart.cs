using System;
using System.IO;
using System.Collections;
using System.Data;
using System.Data.SqlServerCe;
using Ixrinex.NavStation;
using Brarira.Data;
using Brarira.Framework;

namespace Ixrinex.NavStation
{
	/// <summary>
	/// Represents a chart from the Navigation Station database.
	/// </summary>
	public class Chart
	{
		private int _id;
		private string _reference;
		private string _name;
		private Position _minimumPosition;
		private Position _maximumPosition;
		private int _standardPortId;
		private int _scale;      // scale denominator, e.g. 50000 for 1:50,000
		private double _latitudeRatio;
		private ArrayList _ports;
		private ArrayList _waypoints;
		private ArrayList _diamonds;
		private Port _standardPort;

		/// <summary>
		/// Chart constructor - use this to CREATE a new chart.
		/// </summary>
		public Chart()
		{
			Initialise();
		}


		/// <summary>
		/// Chart constructor - use this to load a chart.
		/// </summary>
		/// <param name="id">ID of the chart.</param>
		public Chart(int id)
		{
			// An id of -1 means an unsaved chart, so this gives the same blank state as the
			// default constructor.
			if(id == -1)
			{
				Initialise();
			}
			else
			{
				Sql dca = Application.DataAccess;
				SqlCeCommand cmd;
				SqlCeDataReader rdr;

				cmd = dca.SQLCommand("SELECT * FROM Chart " +
									 "WHERE Id = ?");
				cmd.Parameters.Add("@Id", SqlDbType.Int).Value = id;
				rdr = cmd.ExecuteReader();

				// If no row matches, the object is reset to a blank new chart before the exception
				// is thrown, so it is never left half-loaded.
				if(! rdr.Read())
				{
					rdr.Close();
					rdr.Dispose();
					Initialise();
					throw new ApplicationException("Chart cannot be located on the database.");
				}

				LoadData(rdr);

				rdr.Close();
				rdr.Dispose();
			}
		}

		/// <summary>
		/// The reader must already be positioned on a Chart row. This constructor neither advances
		/// nor closes it; the caller owns the reader.
		/// </summary>
		internal Chart(SqlCeDataReader rdr)
		{
			LoadData(rdr);
		}


		/// <summary>
		/// An id of -1 marks the chart as unsaved, so Save will INSERT it. A zero latitude ratio
		/// means "not yet computed".
		/// </summary>
		private void Initialise()
		{
			_id = -1;
			_reference = "";
			_name = "";
			_minimumPosition = new Position();
			_maximumPosition = new Position();
			_standardPortId = -1;
			_scale = 0;

			_latitudeRatio = 0.0;
			_standardPort = null;
			_diamonds = null;
		}


		/// <summary>
		/// A corner is read only when both its latitude and longitude are present. If either is
		/// NULL, the whole corner falls back to a default Position.
		/// </summary>
		private void LoadData(SqlCeDataReader rdr)
		{
			_id = Sql.DBInt32(rdr["Id"]);
			_reference = Sql.DBString(rdr["Reference"]);
			_name = Sql.DBString(rdr["Name"]);
			if(rdr["MinLatitude"] == DBNull.Value ||
			   rdr["MinLongitude"] == DBNull.Value)
			{
				_minimumPosition = new Position();
			}
			else
			{
				_minimumPosition = new Position(Sql.DBFloat(rdr["MinLatitude"]),
															Sql.DBFloat(rdr["MinLongitude"]));
			}
			if(rdr["MaxLatitude"] == DBNull.Value ||
			   rdr["MaxLongitude"] == DBNull.Value)
			{
				_maximumPosition = new Position();
			}
			else
			{
				_maximumPosition = new Position(Sql.DBFloat(rdr["MaxLatitude"]),
															Sql.DBFloat(rdr["MaxLongitude"]));
			}
			_standardPortId = Sql.DBInt32(rdr["StandardPortId"]);
			_scale = Sql.DBInt32(rdr["Scale"]);

			// These cached values are cleared so that they are rebuilt on first access from the
			// newly loaded data.
			_latitudeRatio = 0.0;
			_standardPort = null;
			_diamonds = null;
		}


		/// <summary>
		/// Chart ID.
		/// </summary>
		/// <remarks>
		/// The ID is only used to identify the chart on the database,
		/// and cannot be set in the code.
		/// New charts are given an ID of -1 on creation.
		/// When a chart is saved a new unique ID is generated if 
		/// the chart does not already exist on the database.
		/// </remarks>
		public int Id
		{
			get { return _id; }
		}


		/// <summary>
		/// Chart reference.
		/// </summary>
		/// <remarks>
		/// Converted to upper case.
		/// </remarks>
		public string Reference
		{
			get { return _reference;}
			// Stored upper case because the reference is both the uniqueness key checked in Save
			// and the base name of the image file. A null value throws here.
			set { _reference = value.ToUpper(); }
		}


		/// <summary>
		/// Chart name.
		/// </summary>
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}


		/// <summary>
		/// The minimum position (lower left corner) of the chart.
		/// </summary>
		public Position MinimumPosition
		{
			get { return _minimumPosition; }
			set
			{
				_minimumPosition = value;
				_latitudeRatio = 0.0; // invalidate
			}
		}


		/// <summary>
		/// The maximum position (upper right corner) of the chart.
		/// </summary>
		public Position MaximumPosition
		{
			get { return _maximumPosition; }
			set
			{
				_maximumPosition = value;
				_latitudeRatio = 0.0; // invalidate
			}
		}


		/// <summary>
		/// The ID of the standard port for this chart.
		/// </summary>
		/// <remarks>
		/// The standard port is the one which contains the chart datum.
		/// </remarks>
		public int StandardPortId
		{
			get { return _standardPortId; }
			set	{ _standardPortId = value;	}
		}


		/// <summary>
		/// The standard port for this chart.
		/// </summary>
		/// <remarks>
		/// The standard port is the one which contains the chart datum.
		/// </remarks>
		public Port StandardPort
		{
			get
			{
				// The port is loaded once and cached. Changing StandardPortId afterwards does not
				// reload it.
				if(_standardPort == null)
				{
					_standardPort = new Port(_standardPortId);
				}
				return _standardPort;
			}
		}


		/// <summary>
		/// The chart scale.
		/// </summary>
		/// <remarks>
		/// Represented as the denominator of a ratio,
		/// e.g. 50000 for 1:50,000.
		/// </remarks>
		public int Scale
		{
			get { return _scale; }
			set	{ _scale = value; }
		}


		/// <summary>
		/// The ratio of latitude to longitude.
		/// </summary>
		/// <remarks>
		/// The distance in arcminutes that one degree of longitude is
		/// equivalent on latitude at the centre point of the chart.
		/// </remarks>
		public double LatitudeRatio
		{
			get
			{
				// Zero is the "not computed" sentinel. Changing either corner resets it, and the
				// next read recomputes it from both corners. A true result of zero is simply
				// recomputed on every read.
				if(_latitudeRatio == 0.0)
				{
					_latitudeRatio = Position.LatitudeDistance(_minimumPosition, _maximumPosition);
				}
				return _latitudeRatio;
			}
		}


		/// <summary>
		/// The ports contained within this chart
		/// </summary>
		public ArrayList Ports
		{
			get
			{
				// The ports are fetched on first access using the corners as they stand at that
				// moment. Later changes to the corners do not refresh this list.
				if(_ports == null)
				{
					_ports = new ArrayList();
					Sql dca = Application.DataAccess;
					SqlCeCommand cmd;
					SqlCeDataReader rdr;

					// The bounds are inclusive and assume the minimum corner is below and left of
					// the maximum. The inner join drops any port whose RegionId has no Region row.
					cmd = dca.SQLCommand("SELECT Region.SeaAreaId, Port.* " +
										 "FROM Region INNER JOIN Port ON Region.Id = Port.RegionId " +
										 "WHERE Port.Latitude >= " + Sql.SQLNumber(_minimumPosition.Latitude) + " AND " +
										 "Port.Latitude <= " + Sql.SQLNumber(_maximumPosition.Latitude) + " AND " +
										 "Port.Longitude >= " + Sql.SQLNumber(_minimumPosition.Longitude) + " AND " +
										 "Port.Longitude <= " + Sql.SQLNumber(_maximumPosition.Longitude));
					rdr = cmd.ExecuteReader();

					while(rdr.Read())
					{
						_ports.Add(new Port(rdr));
					}

					rdr.Close();
					rdr.Dispose();
				}
				return _ports;
			}
		}


		/// <summary>
		/// The waypoints contained within this chart
		/// </summary>
		public ArrayList Waypoints
		{
			get
			{
				// Cached on first access, like Ports. Later changes to the corners are not
				// reflected.
				if(_waypoints == null)
				{
					_waypoints = new ArrayList();
					Sql dca = Application.DataAccess;
					SqlCeCommand cmd;
					SqlCeDataReader rdr;

					// Same inclusive bounding box and Region inner join as Ports.
					cmd = dca.SQLCommand("SELECT Region.SeaAreaId, Waypoint.* " +
										 "FROM Region INNER JOIN Waypoint ON Region.Id = Waypoint.RegionId " +
										 "WHERE Waypoint.Latitude >= " + Sql.SQLNumber(_minimumPosition.Latitude) + " AND " +
										 "Waypoint.Latitude <= " + Sql.SQLNumber(_maximumPosition.Latitude) + " AND " +
										 "Waypoint.Longitude >= " + Sql.SQLNumber(_minimumPosition.Longitude) + " AND " +
										 "Waypoint.Longitude <= " + Sql.SQLNumber(_maximumPosition.Longitude));
					rdr = cmd.ExecuteReader();

					while(rdr.Read())
					{
						_waypoints.Add(new Waypoint(rdr));
					}

					rdr.Close();
					rdr.Dispose();
				}
				return _waypoints;
			}
		}


		/// <summary>
		/// The tidal diamonds contained within this chart
		/// </summary>
		public ArrayList TidalDiamonds
		{
			get
			{
				if(_diamonds == null)
				{
					_diamonds = new ArrayList();
					Sql dca = Application.DataAccess;
					SqlCeCommand cmd;
					SqlCeDataReader rdr;

					// This query uses the chart's bounds and standard port as stored in the
					// database, not the in-memory values. Changes must be saved and then
					// RefreshTidalDiamonds called to see them. For an unsaved chart (id -1) no row
					// matches and the list is empty.
					cmd = dca.SQLCommand("SELECT Port.Name AS StandardPortName, TidalDiamond.* " +
										"FROM Port INNER JOIN Chart ON Port.Id = Chart.StandardPortId " +
										"INNER JOIN TidalDiamond ON Chart.StandardPortId = TidalDiamond.StandardPortId " +
										"AND Chart.MaxLatitude >= TidalDiamond.Latitude " +
										"AND Chart.MinLatitude <= TidalDiamond.Latitude " +
										"AND Chart.MaxLongitude >= TidalDiamond.Longitude " +
										"AND Chart.MinLongitude <= TidalDiamond.Longitude " +
										"WHERE Chart.Id = ?");
					cmd.Parameters.Add("@ChartId", SqlDbType.Int).Value = _id;
					rdr = cmd.ExecuteReader();

					while(rdr.Read())
					{
						_diamonds.Add(new TidalDiamond(rdr));
					}

					rdr.Close();
					rdr.Dispose();
				}
				return _diamonds;
			}
		}


		/// <summary>
		/// The chart's image.
		/// </summary>
		/// <remarks>
		/// Chart image files may be of type .gif, .bmp or .jpg.
		/// The Reference field is used to look for the file; so, for example, if
		/// the Reference was "345_1" then the system would look for files called
		/// "345_1.gif", "345_1.bmp" and "345_1.jpg".
		/// GIF files are preferred for performance reasons.
		/// </remarks>
		public System.Drawing.Bitmap Image
		{
			get
			{
				System.Drawing.Bitmap img;
				string fName;

				// Collecting first frees memory held by previously loaded images before another
				// large bitmap is decoded.
				System.GC.Collect();
				// Bitmaps throw an (unwarranted) OutOfMemoryException
				// even if the file is missing.  This check prevents that.
				try
				{
					// Search order is the charts subfolder first, then the application folder.
					// Within each folder it tries gif, then bmp, then jpg. For reference "345_1"
					// the first file tried is charts\345_1.gif.
					fName = Path.Combine(Application.Location, "charts", _reference);
					if(System.IO.File.Exists(fName + ".gif"))
					{
						img = new System.Drawing.Bitmap(fName + ".gif");
					}
					else if(System.IO.File.Exists(fName + ".bmp"))
					{
						img = new System.Drawing.Bitmap(fName + ".bmp");
					}
					else if(System.IO.File.Exists(fName + ".jpg"))
					{
						img = new System.Drawing.Bitmap(fName + ".jpg");
					}
					else
					{
						// fName is overwritten here, so the error message below names the
						// application-folder path.
						fName = Path.Combine(Application.Location, _reference);
						if(System.IO.File.Exists(fName + ".gif"))
						{
							img = new System.Drawing.Bitmap(fName + ".gif");
						}
						else if(System.IO.File.Exists(fName + ".bmp"))
						{
							img = new System.Drawing.Bitmap(fName + ".bmp");
						}
						else if(System.IO.File.Exists(fName + ".jpg"))
						{
							img = new System.Drawing.Bitmap(fName + ".jpg");
						}
						else
						{
							throw new ApplicationException("Chart image file (" + fName + ") cannot be located.");
						}
					}
				}
				catch(OutOfMemoryException)
				{
					throw new ApplicationException("Insufficient memory to load chart image." +
											"\nPlease try using more efficient image format (e.g. gif rather than bitmap).");
				}

				return img;
			}
		}


		/// <summary>
		/// Save the chart.
		/// </summary>
		/// <remarks>
		/// Checks whether the record already exists 
		/// from the id supplied.
		/// If it does not exist it is newly created.
		/// If it does exist then it is updated.
		/// If a new chart is created its id is
		/// also updated.
		/// It should therefore be safe to save a chart
		/// more than once; on subsequent times it is updated.
		/// </remarks>
		public void Save()
		{
			Sql dca = Application.DataAccess;
			SqlCeCommand cmd;
			SqlCeDataReader rdr;

			// Any other row with the same reference rejects the save. For a new chart (id -1) any
			// match at all counts as another chart.
			cmd = dca.SQLCommand("SELECT Id FROM Chart WHERE Reference = ?");
			cmd.Parameters.Add("@Reference", SqlDbType.NVarChar, 12).Value = _reference;
			rdr = cmd.ExecuteReader();
			if(rdr.Read() && Sql.DBInt32(rdr["Id"]) != _id)
			{
				rdr.Close();
				rdr.Dispose();
				throw new ApplicationException("Another chart already exists with this reference.");
			}
			rdr.Close();
			rdr.Dispose();

			int newId = _id;
			if(_id == -1)
			{
				// The id is kept once the INSERT succeeds, so the same object is updated on later
				// saves.
				newId = Application.DataAccess.NextId("Chart");

				cmd = dca.SQLCommand("INSERT INTO Chart (Id, Reference, Name, StandardPortId, MinLatitude, MinLongitude, MaxLatitude, MaxLongitude, Scale) " +
									 "VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?)");
				cmd.Parameters.Add("@Id", SqlDbType.Int).Value = newId;
				// The reference parameter is limited to 12 characters, the same as in the
				// uniqueness check above.
				cmd.Parameters.Add("@Reference", SqlDbType.NVarChar, 12).Value = (object)_reference ?? DBNull.Value;
				cmd.Parameters.Add("@Name", SqlDbType.NVarChar).Value = (object)_name ?? DBNull.Value;
				cmd.Parameters.Add("@StandardPortId", SqlDbType.Int).Value = _standardPortId;
				cmd.Parameters.Add("@MinLatitude", SqlDbType.Float).Value = _minimumPosition.Latitude;
				cmd.Parameters.Add("@MinLongitude", SqlDbType.Float).Value = _minimumPosition.Longitude;
				cmd.Parameters.Add("@MaxLatitude", SqlDbType.Float).Value = _maximumPosition.Latitude;
				cmd.Parameters.Add("@MaxLongitude", SqlDbType.Float).Value = _maximumPosition.Longitude;
				cmd.Parameters.Add("@Scale", SqlDbType.Int).Value = _scale;
			}
			else
			{
				cmd = dca.SQLCommand("UPDATE Chart " +
									 "SET Reference = ?" +
									 ", Name = ?" +
									 ", StandardPortId = ?" +
									 ", MinLatitude = ?" +
									 ", MinLongitude = ?" +
									 ", MaxLatitude = ?" +
									 ", MaxLongitude = ?" +
									 ", Scale = ?" +
									 " WHERE Id = ?");
				cmd.Parameters.Add("@Reference", SqlDbType.NVarChar, 12).Value = (object)_reference ?? DBNull.Value;
				cmd.Parameters.Add("@Name", SqlDbType.NVarChar).Value = (object)_name ?? DBNull.Value;
				cmd.Parameters.Add("@StandardPortId", SqlDbType.Int).Value = _standardPortId;
				cmd.Parameters.Add("@MinLatitude", SqlDbType.Float).Value = _minimumPosition.Latitude;
				cmd.Parameters.Add("@MinLongitude", SqlDbType.Float).Value = _minimumPosition.Longitude;
				cmd.Parameters.Add("@MaxLatitude", SqlDbType.Float).Value = _maximumPosition.Latitude;
				cmd.Parameters.Add("@MaxLongitude", SqlDbType.Float).Value = _maximumPosition.Longitude;
				cmd.Parameters.Add("@Scale", SqlDbType.Int).Value = _scale;
				cmd.Parameters.Add("@Id", SqlDbType.Int).Value = _id;
			}
			cmd.ExecuteNonQuery();
			_id = newId;
		}


		/// <summary>
		/// Delete the chart.
		/// </summary>
		public void Delete()
		{
			Sql dca = Application.DataAccess;
			SqlCeCommand cmd;

			cmd = dca.SQLCommand("DELETE FROM Chart WHERE Id = ?");
			cmd.Parameters.Add("@Id", SqlDbType.Int).Value = _id;
			cmd.ExecuteNonQuery();

			// After deletion the object is reset to a new, unsaved chart. Saving it again inserts
			// it under a fresh id.
			Initialise();
		}


		/// <summary>
		/// Refresh the set of tidal diamonds for this chart
		/// </summary>
		/// <remarks>
		/// Tidal diamonds are loaded as needed, and then cached.
		/// If anything relevant changes in the database (i.e.
		/// the tidal predictions for the chart's standard port,
		/// or the chart's bounding positions) then the tidal
		/// diamonds will need to be reloaded, which can be
		/// done with this method.
		/// </remarks>
		public void RefreshTidalDiamonds()
		{
			_diamonds = null;
		}


		/// <summary>
		/// Export details of this chart to XML
		/// </summary>
		/// <param name="fileName">The file name of the destination XML file.</param>
		/// <remarks>
		/// This method exports details from the Chart, TidalDiamond and TidalStream
		/// tables.
		/// </remarks>
		public void Export(string fileName)
		{
			// The DataSet name becomes the root element of the exported XML.
			DataSet ds = new DataSet("Chart");
			SqlCeCommand cmd;

			cmd = Application.DataAccess.SQLCommand("SELECT * FROM Chart WHERE Id = ?");
			cmd.Parameters.Add("@Id", SqlDbType.Int).Value = _id;
			Application.DataAccess.FillTable(ds, cmd, "Chart");
			
			// The same diamond selection as TidalDiamonds, taken from the stored chart row and
			// without the standard port name column.
			cmd = Application.DataAccess.SQLCommand("SELECT TidalDiamond.* " +
										"FROM Chart INNER JOIN TidalDiamond ON Chart.StandardPortId = TidalDiamond.StandardPortId " +
										"AND Chart.MaxLatitude >= TidalDiamond.Latitude " +
										"AND Chart.MinLatitude <= TidalDiamond.Latitude " +
										"AND Chart.MaxLongitude >= TidalDiamond.Longitude " +
										"AND Chart.MinLongitude <= TidalDiamond.Longitude " +
										"WHERE Chart.Id = ?");
			cmd.Parameters.Add("@Id", SqlDbType.Int).Value = _id;
			Application.DataAccess.FillTable(ds, cmd, "TidalDiamond");

			// Exports the streams belonging to exactly the diamonds selected above, by joining
			// through them again.
			cmd = Application.DataAccess.SQLCommand("SELECT TidalStream.* " +
										"FROM Chart INNER JOIN TidalDiamond ON Chart.StandardPortId = TidalDiamond.StandardPortId " +
										"AND Chart.MaxLatitude >= TidalDiamond.Latitude " +
										"AND Chart.MinLatitude <= TidalDiamond.Latitude " +
										"AND Chart.MaxLongitude >= TidalDiamond.Longitude " +
										"AND Chart.MinLongitude <= TidalDiamond.Longitude " +
										"INNER JOIN TidalStream ON TidalDiamond.Id = TidalStream.TidalDiamondId " +
										"WHERE Chart.Id = ?");
			cmd.Parameters.Add("@Id", SqlDbType.Int).Value = _id;
			Application.DataAccess.FillTable(ds, cmd, "TidalStream");

			// Only the table data is written, with no schema.
			ds.WriteXml(fileName);
		}
	}
}
