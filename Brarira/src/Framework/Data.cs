using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlServerCe;

namespace Brarira.Framework
{
	/// <summary>
	/// The framework's name for the data access of Brarira.Data.Sql, with the command helpers that
	/// the GeoScout classes call: parameters, named commands and identity columns.
	/// </summary>
	public class Data : Brarira.Data.Sql
	{
		/// <summary>
		/// An identity column value; null (no row yet) reads as -1.
		/// </summary>
		public static int DBIdentity(object value)
		{
			if (value == null || value == DBNull.Value)
				return -1;
			return Convert.ToInt32(value);
		}

		public void AddParameter(DbCommand dbCommand, string name, object value)
		{
			DbParameter parameter = dbCommand.CreateParameter();
			parameter.ParameterName = name;
			parameter.Value = value == null ? DBNull.Value : value;
			dbCommand.Parameters.Add(parameter);
		}

		public DbDataReader ExecuteSPReader(DbCommand dbCommand)
		{
			try
			{
				return dbCommand.ExecuteReader();
			}
			catch (SqlCeException exc)
			{
				throw new DataWarningException(exc.Message, exc);
			}
		}

		public int ExecuteSPNonQuery(DbCommand dbCommand)
		{
			try
			{
				return dbCommand.ExecuteNonQuery();
			}
			catch (SqlCeException exc)
			{
				throw new DataWarningException(exc.Message, exc);
			}
		}

		public void FillTable(DataSet dbDataSet, DbCommand dbCommand, string tableName)
		{
			base.FillTable(dbDataSet, (SqlCeCommand)dbCommand, tableName);
		}

		public void ShrinkDatabase(bool reOpen)
		{
			if (!CompactDatabase(reOpen))
				throw new DataWarningException("The database could not be compacted.");
		}
	}
}
