/*
 * Handles a vessel task that has a due date, an optional completion date and optional recurrence,
 * stored in the Task table. Save writes the row, inserting when Id is -1 and updating otherwise,
 * and passes the free-text fields as parameters. If the task is recurring, has a completion date,
 * and _createRecurring is still set, Save then inserts a follow-on task due one interval after
 * completion. _createRecurring is true for new tasks and for tasks whose CompletedDate was NULL
 * when they were loaded. It is cleared after the follow-on insert, so each instance spawns at most
 * one successor. GetTasksReader returns an open reader, ordered by due date, whose rows suit the
 * reader constructor.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;

using Brarira.Data;
using Brarira.Framework;
using Framework = Brarira.Framework;

namespace Ixrinex.NavStation
{
	public class Task
	{
		// Private variables
		private int _id;
		private int _vesselId;
		private string _description;
		private DateTime _dueDate;
		/// <summary>
		/// DateTime.MinValue stands for "not completed"; LoadData maps a NULL column to it, and
		/// Save checks for it.
		/// </summary>
		private DateTime _completedDate;
		private bool _isRecurring;
		private string _intervalUnits;
		private int _intervalValue;
		private string _comments;
		/// <summary>
		/// Whether Save may still insert the next occurrence. This blocks a second successor when a
		/// task that was already complete on load is saved again.
		/// </summary>
		private bool _createRecurring;

		// Constructors
		public Task()
		{
			Initialise();
		}

		/// <summary>
		/// An id of -1 gives a blank new task; an id with no matching row throws after the fields
		/// are reset.
		/// </summary>
		public Task (int id)
		{
			if (id == -1)		// New record request
			{
				Initialise ();
				return;
			}
			SqlCeCommand cmd = Framework.Application.DataAccess.SQLCommand ("SELECT * FROM Task WHERE Task.Id = ?");
			cmd.Parameters.Add ("@Id", SqlDbType.Int).Value = id;
			SqlCeDataReader rdr = cmd.ExecuteReader ();
			if (!rdr.Read ())		// Must have at least one record or we have a serious problem
			{
				Initialise ();
				throw new System.ApplicationException ("Task cannot be located on the database.");
			}
			LoadData (rdr);
			rdr.Close ();
			rdr.Dispose ();
		}

		public Task (SqlCeDataReader rdr)
		{
			LoadData (rdr);
		}

		// Private methods
		private void Initialise()
		{
			// Only these fields are set here: the vessel defaults to 1, the due date to now, and
			// the task is treated as not completed.
			_id = -1;
			_vesselId = 1;
			_dueDate = DateTime.Now;
			_completedDate = DateTime.MinValue;
			_createRecurring = true;
		}

		private void LoadData(SqlCeDataReader rdr)
		{
			_id = Sql.DBInt32 (rdr["Id"]);
			_vesselId = Sql.DBInt32 (rdr["VesselId"]);
			_description = Sql.DBString (rdr["Description"]);
			_dueDate = Sql.DBDate (rdr["DueDate"]);
			if (rdr["CompletedDate"] == DBNull.Value)
			{
				_completedDate = DateTime.MinValue;
			}
			else
			{
				_completedDate = Sql.DBDate (rdr["CompletedDate"]);
			}
			_isRecurring = Sql.DBBool (rdr["IsRecurring"]);
			// The interval columns are read only for recurring tasks; otherwise units become empty
			// and the value 0.
			if (_isRecurring)
			{
				_intervalUnits = Sql.DBString (rdr["IntervalUnits"]);
				_intervalValue = Sql.DBInt32 (rdr["IntervalValue"]);
			}
			else
			{
				_intervalUnits = string.Empty;
				_intervalValue = 0;
			}
			_comments = Sql.DBString (rdr["Comments"]);
			// Records whether the row was still incomplete when loaded, which decides whether
			// completing it and saving may create a successor.
			_createRecurring = rdr["CompletedDate"] == System.DBNull.Value;
		}

		// Public properties
		public int Id
		{
			get
			{
				return _id;
			}
			set
			{
				_id = value;
			}
		}

		public int VesselId
		{
			get
			{
				return _vesselId;
			}
			set
			{
				_vesselId = value;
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

		public DateTime DueDate
		{
			get
			{
				return _dueDate;
			}
			set
			{
				_dueDate = value;
			}
		}

		public DateTime CompletedDate
		{
			get
			{
				return _completedDate;
			}
			set
			{
				_completedDate = value;
			}
		}

		public bool IsRecurring
		{
			get
			{
				return _isRecurring;
			}
			set
			{
				_isRecurring = value;
			}
		}

		public string IntervalUnits
		{
			get
			{
				return _intervalUnits;
			}
			set
			{
				_intervalUnits = value;
			}
		}

		public int IntervalValue
		{
			get
			{
				return _intervalValue;
			}
			set
			{
				_intervalValue = value;
			}
		}

		public string Comments
		{
			get
			{
				return _comments;
			}
			set
			{
				_comments = value;
			}
		}

		// Public methods
		public void Save()
		{
			int taskId;
			DateTime compDate;
			string sql, units, value;
			SqlCeCommand cmd;

			// For a non-recurring task, the units parameter is NULL and IntervalValue is written
			// as the literal NULL, so both interval columns are cleared whatever the properties
			// hold.
			units = null;
			value = "NULL";
			if (_isRecurring)
			{
				units = _intervalUnits;
				value = Sql.SQLNumber (_intervalValue);
			}

			int newId = _id;
			if (_id == -1)		// New record
			{
				newId = Framework.Application.DataAccess.NextId ("Task");
				// Description, IntervalUnits and Comments appear as ? markers in both statements,
				// and the three parameters below are added in that same order.
				sql = "INSERT INTO Task (Id, VesselId, Description, DueDate, CompletedDate, IsRecurring, IntervalUnits, IntervalValue, Comments) VALUES (" + newId.ToString () + ", " + _vesselId.ToString () + ", ?," + Sql.SQLDate (_dueDate) + ", " + Sql.SQLDate (_completedDate) + ", " + Sql.SQLBoolean (_isRecurring) + ", ?, " + value + ", ?)";
			}
			else
			{
				sql = "UPDATE Task SET VesselId = " + _vesselId.ToString () + ", Description = ?, DueDate = " + Sql.SQLDate (_dueDate) + ", CompletedDate = " + Sql.SQLDate (_completedDate) + ", IsRecurring = " + Sql.SQLBoolean (_isRecurring) + ", IntervalUnits = ?, IntervalValue = " + value + ", Comments = ? WHERE Id = " + _id.ToString ();
			}
			cmd = Framework.Application.DataAccess.SQLCommand (sql);
			cmd.Parameters.Add ("@Description", SqlDbType.NVarChar).Value = (object) _description ?? DBNull.Value;
			cmd.Parameters.Add ("@IntervalUnits", SqlDbType.NVarChar).Value = (object) units ?? DBNull.Value;
			cmd.Parameters.Add ("@Comments", SqlDbType.NVarChar).Value = (object) _comments ?? DBNull.Value;
			cmd.ExecuteNonQuery ();
			// _id changes only after ExecuteNonQuery succeeds, so a failed insert leaves the task
			// marked as new.
			_id = newId;

			// See if we need to create another task on a recurring basis
			if ( (_createRecurring) && (_isRecurring) && (_completedDate != DateTime.MinValue) )
			{
				taskId = Framework.Application.DataAccess.NextId ("Task");
				compDate = _completedDate;
				// Units are compared case-insensitively; any value other than d, m or y leaves the
				// successor due on the completion date itself.
				switch (_intervalUnits.ToLower ())
				{
					case "d":
						compDate = _completedDate.AddDays (_intervalValue);
						break;
					case "m":
						compDate = _completedDate.AddMonths (_intervalValue);
						break;
					case "y":
						compDate = _completedDate.AddYears (_intervalValue);
						break;
					default:
						break;
				}
				// The successor keeps the vessel, description and recurrence settings, and has no
				// completion date and no comments, so it appears among incomplete tasks.
				sql = "INSERT INTO Task (Id, VesselId, Description, DueDate, CompletedDate, IsRecurring, IntervalUnits, IntervalValue, Comments) VALUES (" + taskId.ToString () + ", " + _vesselId.ToString () + ", ?," + Sql.SQLDate (compDate) + ", NULL, " + Sql.SQLBoolean (_isRecurring) + ", ?, " + value + ", NULL)";
				cmd = Framework.Application.DataAccess.SQLCommand (sql);
				cmd.Parameters.Add ("@Description", SqlDbType.NVarChar).Value = (object) _description ?? DBNull.Value;
				cmd.Parameters.Add ("@IntervalUnits", SqlDbType.NVarChar).Value = (object) units ?? DBNull.Value;
				cmd.ExecuteNonQuery ();
				// Cleared so that saving this same instance again does not add a further
				// successor.
				_createRecurring = false;
			}
		}

		public void Delete()
		{
			SqlCeCommand cmd = Framework.Application.DataAccess.SQLCommand ("DELETE FROM Task WHERE Id = ?");
			cmd.Parameters.Add ("@Id", SqlDbType.Int).Value = _id;
			cmd.ExecuteNonQuery ();
			// Only the fields set by Initialise are reset, and the Id of -1 makes a later Save
			// insert.
			Initialise ();
		}
		/// <summary>
		/// The caller owns and must close the returned reader; with showCompleted false, only rows
		/// whose CompletedDate is NULL are returned.
		/// </summary>
		public static SqlCeDataReader GetTasksReader (bool showCompleted)
		{
			string sql = "SELECT * FROM Task ";
			if (!showCompleted)
			{
				sql += "WHERE CompletedDate IS NULL ";
			}
			sql += "ORDER BY Task.DueDate ASC";
			SqlCeCommand cmd = Framework.Application.DataAccess.SQLCommand (sql);
			return cmd.ExecuteReader ();
		}
	}
}
