/*
 * Represents one passage row with its vessel, dates, ports, engine hours and comments. Its logbook
 * entries, costs, ports and chart are loaded on first access. A new passage has id -1, and its
 * Initialise step reads this year's earlier passages to pre-fill the starting engine hours and
 * departure port. Save inserts or updates depending on that -1. Delete removes the passage's
 * logbook entries before the passage itself and then re-initialises. Two static methods return
 * open readers for listings by year, and the caller closes them.
 */
using System;
using System.Data.SqlServerCe;
using System.Collections;
using Brarira.Framework;
using Brarira.Data;

namespace Ixrinex.NavStation
{
	/// <summary>
	/// Summary description for Passage.
	/// </summary>
	public class Passage
	{
		/// <summary>
		/// -1 until the passage is first saved. It is read-only from outside and assigned only by
		/// loading and by Save.
		/// </summary>
		private int _id;
		private int _vesselId;
		private string _description;
		private DateTime _startDate;
		private DateTime _endDate;
		/// <summary>
		/// Port ids and names are loaded together. Setting FromPortId or ToPortId later does not
		/// change the names.
		/// </summary>
		private int _fromPortId;
		private string _fromPortName;
		private int _toPortId;
		private string _toPortName;
		private int _mooringId;
		private double _engineHoursStart;
		private double _engineHoursEnd;
		private string _comments;

		/// <summary>
		/// Cached children and referenced objects, null until their property first loads them. Once
		/// loaded they are not refreshed.
		/// </summary>
		private Chart _chart;
		private ArrayList _logbookEntries;
		private ArrayList _costs;
		private Port _fromPort;
		private Port _toPort;

		/// <summary>
		/// Default constructor
		/// </summary>
		public Passage()
		{
			Initialise();
		}

		/// <summary>
		/// Object-initialising constructor.
		/// </summary>
		/// <param name="id">The id of the required object.</param>
		public Passage(int id)
		{
			// -1 asks for a new, unsaved passage.
			if (id == -1)
			{
				Initialise();
				return;
			}

			// Otherwise retrieve the record from the database according to the id.
			SqlCeCommand cmd = Application.DataAccess.SQLCommand(
				"SELECT Passage.Id, Passage.VesselId, Passage.Description, " +
				"Passage.StartDate, Passage.EndDate, Passage.MooringId, Passage.EngineHoursStart, " +
				"Passage.EngineHoursEnd, Passage.Comments, P1.Id AS FromPortId, P1.Name AS FromPortName, " +
				"P2.Id AS ToPortId, P2.Name AS ToPortName " +
				"FROM Passage INNER JOIN Port P1 ON Passage.FromPortId = P1.Id " +
				"INNER JOIN Port P2 ON Passage.ToPortId = P2.Id " +
				"WHERE Passage.Id = ?");
			
			// The query inner-joins Port for both ends, so a passage whose from or to port id has
			// no Port row is reported as not found.
			cmd.Parameters.Add("@Id", System.Data.SqlDbType.Int).Value = id;
			SqlCeDataReader dr = cmd.ExecuteReader();

			// Configure the object with the fetched data.
			if(dr.Read() == false)
			{
				Initialise();
				throw new System.ApplicationException("Passage cannot be located on the database.");
			}
			_id = Sql.DBInt32(dr["Id"]);
			_vesselId = Sql.DBInt32(dr["VesselId"]);
			_description = Sql.DBString(dr["Description"]);
			_startDate = Sql.DBDate(dr["StartDate"]);
			_endDate = Sql.DBDate(dr["EndDate"]);
			_fromPortId = Sql.DBInt32(dr["FromPortId"]);
			_fromPortName = Sql.DBString(dr["FromPortName"]);
			_toPortId = Sql.DBInt32(dr["ToPortId"]);
			_toPortName = Sql.DBString(dr["ToPortName"]);
			_mooringId = Sql.DBInt32(dr["MooringId"]);
			_engineHoursStart = Sql.DBDouble(dr["EngineHoursStart"]);
			_engineHoursEnd = Sql.DBDouble(dr["EngineHoursEnd"]);
			_comments = Sql.DBString(dr["Comments"]);

			// Set children objects to null - the can be fetched when needed.
			_logbookEntries = null;

			dr.Close();
			dr.Dispose();
		}

		/// <summary>
		/// Resets every field to its default, with vessel id 1, then runs two queries for defaults
		/// drawn from this calendar year. It runs both on construction and after Delete.
		/// </summary>
		private void Initialise()
		{
			_id = -1;
			_vesselId = 1;
			_description = "";
			_startDate = DateTime.Today;
			_endDate = DateTime.Today;
			_fromPortId = -1;
			_fromPortName = "";
			_toPortId = -1;
			_toPortName = "";
			_mooringId = -1;
			_engineHoursStart = 0;
			_engineHoursEnd = 0;
			_comments = "";
			_chart = null;

			// Set children objects to null - the can be fetched when needed.
			_logbookEntries = null;
			_costs = null;

			// Set reference objects to null - must be fetched when needed.
			_fromPort = null;
			_toPort = null;
			
			// Get the maximum engine hours for this year and store it as the start.
			SqlCeCommand cmdMax = Application.DataAccess.SQLCommand(
				"SELECT MAX(EngineHoursEnd) AS MaxEngine FROM Passage WHERE StartDate >= ?");
			// The start engine hours become the largest EngineHoursEnd among passages starting on
			// or after 1 January this year. For example, ends of 120.5 and 131.0 give 131.0. A
			// null result, when there are no passages, leaves 0.
			cmdMax.Parameters.Add("@StartDate", System.Data.SqlDbType.DateTime).Value = new DateTime(DateTime.Today.Year, 1, 1);
			SqlCeDataReader drMaxEngine = cmdMax.ExecuteReader();
			if (drMaxEngine.Read())
			{
				if (drMaxEngine["MaxEngine"] != System.DBNull.Value)
					switch ((drMaxEngine["MaxEngine"]).GetType().ToString())
					{
						case "System.Double":
							_engineHoursStart = Sql.DBDouble(drMaxEngine["MaxEngine"]);
							break;
						case "System.Float":
							_engineHoursStart = Sql.DBFloat(drMaxEngine["MaxEngine"]);
							break;
					};
			};
			drMaxEngine.Close();
			drMaxEngine.Dispose();
			
			// Select the destination of the last passage this year.
			SqlCeCommand cmd = Application.DataAccess.SQLCommand(
				"SELECT Port.Id, Port.Name FROM Port INNER JOIN Passage " +
				"ON Port.Id = Passage.ToPortId " +
				"WHERE Passage.StartDate >= ? ORDER BY Passage.StartDate DESC");
			// The passage with the latest start this year supplies its destination as the new
			// departure port. With no such passage, FromPortId stays -1 and the name stays empty.
			cmd.Parameters.Add("@StartDate", System.Data.SqlDbType.DateTime).Value = new DateTime(DateTime.Today.Year, 1, 1);
			SqlCeDataReader dr = cmd.ExecuteReader();
			if (dr.Read())
			{
				_fromPortId = Sql.DBInt32(dr["Id"]);
				_fromPortName = Sql.DBString(dr["Name"]);
			};
			dr.Close();
			dr.Dispose();
		}

		#region Member accessor fields.

		public int Id
		{
			get { return _id;}
		}

		public int VesselId
		{
			get { return _vesselId;}
			set { _vesselId = value;}
		}

		public string Description
		{
			get { return _description;}
			set { _description = value;}
		}

		public DateTime StartDate
		{
			get { return _startDate;}
			set { _startDate = value;}
		}

		public DateTime EndDate
		{
			get { return _endDate;}
			set { _endDate = value;}
		}

		public int FromPortId
		{
			get { return _fromPortId;}
			set { _fromPortId = value;}
		}

		public string FromPortName
		{
			get { return _fromPortName;}
		}

		/// <summary>
		/// Built once from _fromPortId and cached, so changing FromPortId afterwards still returns
		/// the earlier port. ToPort behaves the same way.
		/// </summary>
		public Port FromPort
		{
			get
			{
				if (_fromPort == null)
					_fromPort = new Port(_fromPortId);
				return _fromPort;
			}
		}

		public int ToPortId
		{
			get { return _toPortId;}
			set { _toPortId = value;}
		}

		public string ToPortName
		{
			get { return _toPortName;}
		}

		public Port ToPort
		{
			get
			{
				if (_toPort == null)
					_toPort = new Port(_toPortId);
				return _toPort;
			}
		}

		public int MooringId
		{
			get { return _mooringId;}
			set { _mooringId = value;}
		}

		public double EngineHoursStart
		{
			get { return _engineHoursStart;}
			set { _engineHoursStart = value;}
		}

		public double EngineHoursEnd
		{
			get { return _engineHoursEnd;}
			set { _engineHoursEnd = value;}
		}

		/// <summary>
		/// For example, start 131.0 and end 134.5 give 3.5. The result is negative while the end is
		/// still below the start.
		/// </summary>
		public double EngineHoursTrip
		{
			get { return _engineHoursEnd - _engineHoursStart;}
		}

		public string Comments
		{
			get { return _comments;}
			set { _comments = value;}
		}

		/// <summary>
		/// Picks the chart whose bounds enclose both ports, taking the smallest Scale first. Both
		/// ports are loaded through FromPort and ToPort. It throws when no chart qualifies, and the
		/// result is cached.
		/// </summary>
		public Chart Chart
		{
			get
			{
				if (_chart == null)
				{
					SqlCeDataReader chartReader = Application.DataAccess.ExecuteSQLReader(
						"SELECT * FROM Chart WHERE MaxLatitude >= " + Sql.SQLNumber(FromPort.Position.Latitude) +
						" AND MaxLatitude >= " + Sql.SQLNumber(ToPort.Position.Latitude) +
						" AND MinLatitude <= " + Sql.SQLNumber(FromPort.Position.Latitude) +
						" AND MinLatitude <= " + Sql.SQLNumber(ToPort.Position.Latitude) +
						" AND MaxLongitude >= " + Sql.SQLNumber(FromPort.Position.Longitude) +
						" AND MaxLongitude >= " + Sql.SQLNumber(ToPort.Position.Longitude) +
						" AND MinLongitude <= " + Sql.SQLNumber(FromPort.Position.Longitude) +
						" AND MinLongitude <= " + Sql.SQLNumber(ToPort.Position.Longitude) +
						" ORDER BY Scale ASC");
					
					if (chartReader.Read() == false)
					{
						chartReader.Close();
						chartReader.Dispose();
						throw new System.ApplicationException("No chart can be located for this passage.\nCheck that the start/end ports have lat/long values..");
					}
					
					_chart = new Chart(chartReader);
					chartReader.Close();
					chartReader.Dispose();
				}
				return _chart;
			}
		}

		/// <summary>
		/// Loaded once for the current _id and ordered by time; entries saved later are not
		/// included. Each LogbookEntry reads the current row of the shared reader.
		/// </summary>
		public ArrayList LogbookEntries
		{
			get
			{
				if (_logbookEntries == null)
				{
					_logbookEntries = new ArrayList();
					SqlCeCommand cmd = Application.DataAccess.SQLCommand("SELECT * FROM LogBookEntry WHERE PassageId = ? ORDER BY DateTime");
					cmd.Parameters.Add("@PassageId", System.Data.SqlDbType.Int).Value = _id;
					SqlCeDataReader dr = cmd.ExecuteReader();
					while(dr.Read())
					{
						LogbookEntry newEntry = new LogbookEntry(dr);
						_logbookEntries.Add(newEntry);
					}
					dr.Close();
				}
				return _logbookEntries;
			}
		}

		/// <summary>
		/// Joined with the cost category to carry its description, ordered by cost description, and
		/// cached like the logbook entries.
		/// </summary>
		public ArrayList Costs
		{
			get
			{
				if (_costs == null)
				{
					_costs = new ArrayList();
					SqlCeCommand cmd = Application.DataAccess.SQLCommand(
						"SELECT Cost.*, CostCategory.Description AS CostCategoryDescription " +
						"FROM Cost INNER JOIN CostCategory ON Cost.CostCategoryId = CostCategory.Id " +
						"WHERE Cost.PassageId = ? ORDER BY Cost.Description");
					cmd.Parameters.Add("@PassageId", System.Data.SqlDbType.Int).Value = _id;
					SqlCeDataReader dr = cmd.ExecuteReader();
					while(dr.Read())
					{
						Cost newCost = new Cost(dr);
						_costs.Add(newCost);
					}
					dr.Close();
				}
				return _costs;
			}
		}

		#endregion
		#region Member functions - Database CRUD operations.
		/// <summary>
		/// The insert always stores NULL for MooringId, and the update changes neither VesselId nor
		/// MooringId.
		/// </summary>
		public void Save()
		{
			string strSQL = "";
			int newId = _id;
			if(_id == -1)
			{
				// NextId is called before the insert, but _id takes the new value only after the
				// statement runs.
				newId = Application.DataAccess.NextId("Passage");	
				strSQL = "INSERT INTO Passage(Id, VesselId, Description, StartDate, EndDate, FromPortId," 
					+ " ToPortId, MooringId, EngineHoursStart, EngineHoursEnd, Comments)" 
					+ " VALUES (" + 
					newId + ", " +
					_vesselId + ", " +
					Sql.SQLString(_description) + ", " +
					Sql.SQLDate(_startDate) + ", " +
					Sql.SQLDate(_endDate) + ", " +
					_fromPortId + ", " +
					_toPortId + ", " +
					"NULL, " +
					Sql.SQLNumber(_engineHoursStart) + ", " +
					Sql.SQLNumber(_engineHoursEnd) + ", " +
					Sql.SQLString(_comments) +
					")";
			}
			else
			{
				strSQL = "UPDATE Passage SET " +
					"Description = " + Sql.SQLString(_description) + ", " +
					"StartDate = " + Sql.SQLDate(_startDate) + ", " +
					"EndDate = " + Sql.SQLDate(_endDate) + ", " +
					"FromPortId = " + _fromPortId + ", " +
					"ToPortId = " + _toPortId + ", " +
					"EngineHoursStart = " + Sql.SQLNumber(_engineHoursStart) + ", " +
					"EngineHoursEnd = " + Sql.SQLNumber(_engineHoursEnd) + ", " +
					"Comments = " + Sql.SQLString(_comments) +
					" WHERE Id = " + _id;
			}
		Application.DataAccess.ExecuteSQLNonQuery(strSQL);
		_id = newId;
		}

		/// <summary>
		/// Logbook entries of this passage are deleted first, then the passage row. Initialise then
		/// sets the id to -1 and reloads this year's defaults.
		/// </summary>
		public void Delete()
		{
			// The passage must not contain any logentries.
			SqlCeCommand cmd = Application.DataAccess.SQLCommand("DELETE FROM LogbookEntry WHERE PassageId = ?");
			cmd.Parameters.Add("@PassageId", System.Data.SqlDbType.Int).Value = _id;
			cmd.ExecuteNonQuery();

			// Delete the passage.
			cmd = Application.DataAccess.SQLCommand("DELETE FROM Passage WHERE Id = ?");
			cmd.Parameters.Add("@Id", System.Data.SqlDbType.Int).Value = _id;
			cmd.ExecuteNonQuery();

			// Initialise this object so no further action can take place until it refers to real data.
			Initialise();
		}
		#endregion
		#region Static member functions.
		/// <summary>
		/// Returns one row per passage starting in the given year, newest first. Duration is the
		/// minutes between the first and last logbook entry, and Distance is the spread of Log
		/// readings. The LEFT JOIN keeps passages with no entries, for which both values are null.
		/// The reader is returned open.
		/// </summary>
		public static SqlCeDataReader GetPassagesReader(int year)
		{
			SqlCeCommand cmd = Application.DataAccess.SQLCommand(
				"SELECT Passage.Id, Passage.StartDate, Passage.Description, P1.Name AS FromPort, " +
				"P2.Name AS ToPort, DATEDIFF(n, MIN(LogbookEntry.DateTime), MAX(LogbookEntry.DateTime)) AS Duration " +
				", MAX(LogbookEntry.Log) - MIN(LogbookEntry.Log) AS Distance " +
				"FROM Passage INNER JOIN Port P1 " +
				"ON Passage.FromPortId = P1.Id INNER JOIN Port P2 " +
				"ON Passage.ToPortId = P2.Id LEFT JOIN LogbookEntry " +
				"ON Passage.Id = LogbookEntry.PassageId " +
				"WHERE DATEPART(yy, Passage.StartDate) = ? " +
				"GROUP BY Passage.Id, Passage.StartDate, Passage.Description, P1.Name, P2.Name " +
				"ORDER BY StartDate DESC");
				cmd.Parameters.Add("@PassageYear", System.Data.SqlDbType.Int).Value = year;
			return cmd.ExecuteReader();
		}

		/// <summary>
		/// Returns the distinct start years, newest first, as an open reader.
		/// </summary>
		public static SqlCeDataReader GetPassageYearsReader()
		{
			SqlCeCommand cmd = Application.DataAccess.SQLCommand(
				"SELECT DISTINCT DATEPART(yy, Passage.StartDate) AS PassageYear " +
				"FROM Passage ORDER BY DATEPART(yy, Passage.StartDate) DESC");
			return cmd.ExecuteReader();
		}
		#endregion
	}
}
