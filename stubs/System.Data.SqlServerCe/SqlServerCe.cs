// Stand-in for SQL Server CE (System.Data.SqlServerCe): SQL Server CE does
// not run on Linux/Mono, so these classes hand the work to SQLite through Mono.Data.Sqlite. Only the
// members the code calls are here; the command and reader are a DbCommand and a DbDataReader, as the
// GeoScout classes use them. The database is one SQLite file, held exclusively by its open
// connection as SQL CE held it; values come back in the CLR types SQL CE gives; the T-SQL the given
// SQL uses (DATEPART, DATEDIFF, LEN, multi-column ALTER TABLE ADD, ADD CONSTRAINT,
// information_schema.tables, SET IDENTITY_INSERT) is translated here.
// Merge replication needs a server that can't be had: Synchronize fails as it does when the server
// can't be reached.
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
	public enum AddOption
	{
		CreateDatabase = 1
	}

	public class SqlCeError
	{
		private string message;
		private int nativeError;
		private int hResult;

		internal SqlCeError(string message, int nativeError, int hResult)
		{
			this.message = message;
			this.nativeError = nativeError;
			this.hResult = hResult;
		}

		public string Message { get { return message; } }
		public int NativeError { get { return nativeError; } }
		public int HResult { get { return hResult; } }

		public override string ToString()
		{
			return "SqlCeError: " + message + " (NativeError " + nativeError + ", HResult 0x" + hResult.ToString("X8") + ")";
		}
	}

	public class SqlCeErrorCollection
	{
		private ArrayList errors = new ArrayList();

		internal SqlCeErrorCollection(SqlCeError error)
		{
			errors.Add(error);
		}

		public int Count { get { return errors.Count; } }
		public SqlCeError this[int index] { get { return (SqlCeError) errors[index]; } }
	}

	public class SqlCeException : SystemException
	{
		// E_FAIL, the HRESULT SQL CE gives with most native errors.
		internal const int E_FAIL = unchecked((int) 0x80004005);
		private SqlCeErrorCollection errors;

		internal SqlCeException(string message, int nativeError, int hResult, Exception inner) : base(message, inner)
		{
			HResult = hResult;
			errors = new SqlCeErrorCollection(new SqlCeError(message, nativeError, hResult));
		}

		public int NativeError { get { return errors[0].NativeError; } }
		public SqlCeErrorCollection Errors { get { return errors; } }

		// SQLite result codes as the SQL CE native errors that stand for the same fault.
		internal static SqlCeException From(SqliteException e)
		{
			int nativeError;
			switch ((int) e.ErrorCode)
			{
				case 5:		// SQLITE_BUSY
				case 6:		// SQLITE_LOCKED
					nativeError = 25035;	// file sharing violation: the database is in use
					break;
				case 11:	// SQLITE_CORRUPT
				case 26:	// SQLITE_NOTADB
					nativeError = 25017;	// the database file is corrupted
					break;
				case 14:	// SQLITE_CANTOPEN
					nativeError = 25046;	// the database file cannot be found
					break;
				case 19:	// SQLITE_CONSTRAINT
					nativeError = 25016;	// a duplicate value cannot be inserted into a unique index
					break;
				default:
					nativeError = 25501;	// there was an error parsing the query
					break;
			}
			return new SqlCeException(e.Message, nativeError, E_FAIL, e);
		}

	}

	public class SqlCeConnection : DbConnection
	{
		private string connectionString;
		private string fileName;
		internal SqliteConnection Inner;

		static SqlCeConnection()
		{
			SqliteFunction.RegisterFunction(typeof(DatePartFunction));
			SqliteFunction.RegisterFunction(typeof(DateDiffFunction));
			SqliteFunction.RegisterFunction(typeof(LenFunction));
		}

		public SqlCeConnection(string connectionString)
		{
			ConnectionString = connectionString;
		}

		internal static string FileName(string connectionString)
		{
			// "Data Source=<file>;Password=<pw>" (or "SSCE:Database Password="); the password is
			// accepted and not used. CE paths use backslashes.
			foreach (string part in connectionString.Split(';'))
			{
				int i = part.IndexOf('=');
				if (i > 0 && part.Substring(0, i).Trim().ToLower() == "data source")
					return part.Substring(i + 1).Trim().Replace('\\', Path.DirectorySeparatorChar);
			}
			return "";
		}

		public override string ConnectionString
		{
			get { return connectionString; }
			set
			{
				connectionString = value;
				fileName = FileName(value);
				Inner = new SqliteConnection("Data Source=" + fileName + ";Default Timeout=0");
			}
		}

		public override string Database { get { return fileName; } }
		public override string DataSource { get { return fileName; } }
		public override string ServerVersion { get { return Inner.ServerVersion; } }
		public override ConnectionState State { get { return Inner.State; } }

		public override void ChangeDatabase(string databaseName)
		{
			throw new NotSupportedException();
		}

		public override void Open()
		{
			if (!File.Exists(fileName))
				throw new SqlCeException("The database file cannot be found. Check the path to the database. [ File name = " + fileName + " ]", 25046, SqlCeException.E_FAIL, null);
			try
			{
				Inner.Open();
				// SQL CE lets one connection at a time have the file; the exclusive lock taken here
				// is kept until Close, and reading the header shows a file that is no database.
				SqliteCommand command = new SqliteCommand("PRAGMA locking_mode = EXCLUSIVE; BEGIN EXCLUSIVE; COMMIT", Inner);
				command.ExecuteNonQuery();
				command.Dispose();
			}
			catch (SqliteException e)
			{
				Inner.Close();
				throw SqlCeException.From(e);
			}
		}

		public override void Close()
		{
			Inner.Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				Inner.Dispose();
			base.Dispose(disposing);
		}

		public new SqlCeTransaction BeginTransaction()
		{
			return new SqlCeTransaction(this, Inner.BeginTransaction());
		}

		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
		{
			return BeginTransaction();
		}

		protected override DbCommand CreateDbCommand()
		{
			return new SqlCeCommand(null, this);
		}
	}

	public class SqlCeTransaction : DbTransaction
	{
		private SqlCeConnection connection;
		private SqliteTransaction inner;

		internal SqlCeTransaction(SqlCeConnection connection, SqliteTransaction inner)
		{
			this.connection = connection;
			this.inner = inner;
		}

		protected override DbConnection DbConnection { get { return connection; } }
		public override IsolationLevel IsolationLevel { get { return inner.IsolationLevel; } }

		public override void Commit()
		{
			inner.Commit();
		}

		public override void Rollback()
		{
			inner.Rollback();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				inner.Dispose();
			base.Dispose(disposing);
		}
	}

	public class SqlCeParameter
	{
		private SqliteParameter inner;

		internal SqlCeParameter(SqliteParameter inner)
		{
			this.inner = inner;
		}

		public object Value
		{
			get { return inner.Value; }
			set { inner.Value = value; }
		}
	}

	public class SqlCeParameterCollection
	{
		private SqliteParameterCollection inner;

		internal SqlCeParameterCollection(SqliteParameterCollection inner)
		{
			this.inner = inner;
		}

		public SqlCeParameter Add(string parameterName, SqlDbType type)
		{
			return Add(parameterName, type, 0);
		}

		public SqlCeParameter Add(string parameterName, SqlDbType type, int size)
		{
			// SqlParameter knows the DbType of each SqlDbType.
			SqliteParameter parameter = new SqliteParameter(parameterName, new System.Data.SqlClient.SqlParameter(parameterName, type).DbType, size);
			inner.Add(parameter);
			return new SqlCeParameter(parameter);
		}
	}

	public class SqlCeCommand : DbCommand
	{
		// Holds the parameters (positional '?' markers bind in the order they were added) and is
		// cloned for each run, so a command runs again while an earlier reader of it is open.
		private SqliteCommand inner = new SqliteCommand();
		private SqlCeParameterCollection parameters;
		private string commandText;
		private CommandType commandType = CommandType.Text;
		private SqlCeConnection connection;
		// SQLite transactions cover the whole connection, so the command only keeps it.
		private SqlCeTransaction transaction;

		public SqlCeCommand()
		{
			parameters = new SqlCeParameterCollection(inner.Parameters);
		}

		public SqlCeCommand(string commandText, SqlCeConnection connection) : this()
		{
			this.commandText = commandText;
			this.connection = connection;
		}

		public override string CommandText { get { return commandText; } set { commandText = value; } }
		public override CommandType CommandType { get { return commandType; } set { commandType = value; } }
		public override int CommandTimeout { get { return inner.CommandTimeout; } set { inner.CommandTimeout = value; } }
		public override UpdateRowSource UpdatedRowSource { get { return inner.UpdatedRowSource; } set { inner.UpdatedRowSource = value; } }
		public override bool DesignTimeVisible { get { return false; } set { } }
		public new SqlCeConnection Connection { get { return connection; } set { connection = value; } }
		protected override DbConnection DbConnection { get { return connection; } set { connection = (SqlCeConnection) value; } }
		public new SqlCeTransaction Transaction { get { return transaction; } set { transaction = value; } }
		protected override DbTransaction DbTransaction { get { return transaction; } set { transaction = (SqlCeTransaction) value; } }
		public new SqlCeParameterCollection Parameters { get { return parameters; } }
		protected override DbParameterCollection DbParameterCollection { get { return inner.Parameters; } }

		protected override DbParameter CreateDbParameter()
		{
			return inner.CreateParameter();
		}

		public override void Cancel()
		{
		}

		public override void Prepare()
		{
		}

		// The SQL in SQLite's dialect, or null for a statement that has nothing to do in SQLite.
		private string Translate()
		{
			string sql = commandText.Trim();
			if (Regex.IsMatch(sql, @"^SET\s+IDENTITY_INSERT\s", RegexOptions.IgnoreCase))
				return null;	// SQLite takes explicit ids in any column

			Match m = Regex.Match(sql, @"^ALTER\s+TABLE\s+(\S+)\s+ADD\s+(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
			if (m.Success)
			{
				string table = m.Groups[1].Value;
				Match c = Regex.Match(m.Groups[2].Value, @"^CONSTRAINT\s+(\S+)\s+(PRIMARY\s+KEY|UNIQUE|FOREIGN\s+KEY)\s*(\([^)]*\))", RegexOptions.IgnoreCase);
				if (c.Success)
				{
					// SQLite adds no constraint to a table that exists: a primary key or unique
					// constraint becomes a unique index of that name; a foreign key is not enforced
					// by SQLite's defaults anyway, so it is taken as given.
					if (c.Groups[2].Value.ToUpper().StartsWith("FOREIGN"))
						return null;
					return "CREATE UNIQUE INDEX " + c.Groups[1].Value + " ON " + table + " " + c.Groups[3].Value;
				}
				// One ALTER TABLE ... ADD COLUMN for each column of the list.
				string columns = "";
				foreach (string column in Items(m.Groups[2].Value, 0, false))
					columns += "ALTER TABLE " + table + " ADD COLUMN " + column + ";";
				return columns;
			}

			sql = Regex.Replace(sql, @"\binformation_schema\.tables\b",
				"(SELECT name AS TABLE_NAME, 'TABLE' AS TABLE_TYPE FROM sqlite_master WHERE type = 'table' AND substr(name, 1, 7) <> 'sqlite_')",
				RegexOptions.IgnoreCase);
			// The date part is a bare word in T-SQL; it goes to the functions below as a string.
			return Regex.Replace(sql, @"\b(DATEPART|DATEDIFF)\s*\(\s*(\w+)\s*,", "$1('$2',", RegexOptions.IgnoreCase);
		}

		private SqliteCommand Build(string sql)
		{
			SqliteCommand command = (SqliteCommand) inner.Clone();
			command.CommandText = sql;
			command.Connection = connection.Inner;
			return command;
		}

		public new SqlCeDataReader ExecuteReader()
		{
			string sql = Translate();
			SqliteCommand command = Build(sql);
			try
			{
				return new SqlCeDataReader(command, command.ExecuteReader(), IntColumns(sql));
			}
			catch (SqliteException e)
			{
				command.Dispose();
				throw SqlCeException.From(e);
			}
		}

		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
		{
			return ExecuteReader();
		}

		public override int ExecuteNonQuery()
		{
			string sql = Translate();
			if (sql == null)
				return -1;
			SqliteCommand command = Build(sql);
			try
			{
				return command.ExecuteNonQuery();
			}
			catch (SqliteException e)
			{
				throw SqlCeException.From(e);
			}
			finally
			{
				command.Dispose();
			}
		}

		public override object ExecuteScalar()
		{
			SqlCeDataReader reader = ExecuteReader();
			try
			{
				return reader.Read() ? reader[0] : null;
			}
			finally
			{
				reader.Close();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				inner.Dispose();
			base.Dispose(disposing);
		}

		// SQL CE gives int for COUNT, SUM of ints, DATEPART, DATEDIFF and LEN, where SQLite gives
		// a 64-bit integer. These are the names of such result columns: the alias, or else the
		// expression as written, which is the name SQLite gives the column.
		private static Hashtable IntColumns(string sql)
		{
			Hashtable names = new Hashtable(StringComparer.OrdinalIgnoreCase);
			Match m = Regex.Match(sql, @"^\s*SELECT\s+(DISTINCT\s+)?", RegexOptions.IgnoreCase);
			if (!m.Success)
				return names;
			foreach (string item in Items(sql, m.Length, true))
			{
				Match a = Regex.Match(item, @"^(.*)\s+AS\s+\[?(\w+)\]?$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
				string expression = a.Success ? a.Groups[1].Value : item;
				if (Regex.IsMatch(expression, @"^(COUNT|SUM|DATEPART|DATEDIFF|LEN)\s*\(", RegexOptions.IgnoreCase))
					names[a.Success ? a.Groups[2].Value : item] = true;
			}
			return names;
		}

		private static Regex fromWord = new Regex(@"\G\sFROM\s", RegexOptions.IgnoreCase);

		// Splits text from start on the commas outside brackets and quotes, up to the end or, if
		// toFrom, up to a FROM outside brackets.
		private static ArrayList Items(string text, int start, bool toFrom)
		{
			ArrayList items = new ArrayList();
			int depth = 0;
			bool quoted = false;
			int i = start;
			for (; i < text.Length; i++)
			{
				char ch = text[i];
				if (ch == '\'')
					quoted = !quoted;
				else if (quoted)
					continue;
				else if (ch == '(')
					depth++;
				else if (ch == ')')
					depth--;
				else if (depth == 0 && ch == ',')
				{
					items.Add(text.Substring(start, i - start).Trim());
					start = i + 1;
				}
				else if (depth == 0 && toFrom && fromWord.IsMatch(text, i))
					break;
			}
			items.Add(text.Substring(start, i - start).Trim());
			return items;
		}
	}

	public class SqlCeDataReader : DbDataReader
	{
		private SqliteCommand command;
		private SqliteDataReader inner;
		private Hashtable intColumns;

		internal SqlCeDataReader(SqliteCommand command, SqliteDataReader inner, Hashtable intColumns)
		{
			this.command = command;
			this.inner = inner;
			this.intColumns = intColumns;
		}

		public override bool Read()
		{
			try
			{
				return inner.Read();
			}
			catch (SqliteException e)
			{
				throw SqlCeException.From(e);
			}
		}

		// Declared columns come back typed by Mono.Data.Sqlite after their declared type; computed
		// columns that SQL CE types as int are narrowed here.
		private bool IsInt(int i)
		{
			return inner.GetDataTypeName(i) == "" && intColumns.ContainsKey(inner.GetName(i));
		}

		public override object GetValue(int i)
		{
			object value = inner.GetValue(i);
			if (value is long && IsInt(i))
				return (int) (long) value;
			return value;
		}

		public override Type GetFieldType(int i)
		{
			return IsInt(i) ? typeof(int) : inner.GetFieldType(i);
		}

		public override object this[int i] { get { return GetValue(i); } }
		public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }
		public override int FieldCount { get { return inner.FieldCount; } }
		public override int Depth { get { return inner.Depth; } }
		public override bool HasRows { get { return inner.HasRows; } }
		public override bool IsClosed { get { return inner.IsClosed; } }
		public override int RecordsAffected { get { return inner.RecordsAffected; } }
		public override string GetName(int i) { return inner.GetName(i); }
		public override int GetOrdinal(string name) { return inner.GetOrdinal(name); }
		public override string GetDataTypeName(int i) { return inner.GetDataTypeName(i); }
		public override bool IsDBNull(int i) { return inner.IsDBNull(i); }
		public override bool NextResult() { return inner.NextResult(); }
		public override IEnumerator GetEnumerator() { return new DbEnumerator(this); }
		public override bool GetBoolean(int i) { return (bool) GetValue(i); }
		public override byte GetByte(int i) { return (byte) GetValue(i); }
		public override char GetChar(int i) { return (char) GetValue(i); }
		public override DateTime GetDateTime(int i) { return (DateTime) GetValue(i); }
		public override decimal GetDecimal(int i) { return (decimal) GetValue(i); }
		public override double GetDouble(int i) { return (double) GetValue(i); }
		public override float GetFloat(int i) { return (float) GetValue(i); }
		public override Guid GetGuid(int i) { return (Guid) GetValue(i); }
		public override short GetInt16(int i) { return (short) GetValue(i); }
		public override int GetInt32(int i) { return (int) GetValue(i); }
		public override long GetInt64(int i) { return (long) GetValue(i); }
		public override string GetString(int i) { return (string) GetValue(i); }
		public override long GetBytes(int i, long offset, byte[] buffer, int bufferOffset, int length) { return inner.GetBytes(i, offset, buffer, bufferOffset, length); }
		public override long GetChars(int i, long offset, char[] buffer, int bufferOffset, int length) { return inner.GetChars(i, offset, buffer, bufferOffset, length); }

		public override int GetValues(object[] values)
		{
			int count = Math.Min(values.Length, FieldCount);
			for (int i = 0; i < count; i++)
				values[i] = GetValue(i);
			return count;
		}

		public override void Close()
		{
			inner.Close();
			command.Dispose();
		}
	}

	public class SqlCeDataAdapter
	{
		private SqlCeCommand selectCommand;

		public SqlCeDataAdapter(SqlCeCommand selectCommand)
		{
			this.selectCommand = selectCommand;
		}

		public int Fill(DataSet dataSet)
		{
			return Fill(dataSet, "Table");
		}

		public int Fill(DataSet dataSet, string srcTable)
		{
			DataTable table = dataSet.Tables[srcTable];
			if (table == null)
				table = dataSet.Tables.Add(srcTable);
			SqlCeDataReader reader = selectCommand.ExecuteReader();
			int rows = 0;
			try
			{
				for (int i = 0; i < reader.FieldCount; i++)
					if (!table.Columns.Contains(reader.GetName(i)))
						table.Columns.Add(reader.GetName(i), reader.GetFieldType(i));
				while (reader.Read())
				{
					DataRow row = table.NewRow();
					for (int i = 0; i < reader.FieldCount; i++)
						row[reader.GetName(i)] = reader[i];
					table.Rows.Add(row);
					rows++;
				}
			}
			finally
			{
				reader.Close();
			}
			return rows;
		}
	}

	public class SqlCeEngine : IDisposable
	{
		private string fileName;

		public SqlCeEngine(string connectionString)
		{
			fileName = SqlCeConnection.FileName(connectionString);
		}

		private static SqlCeException FileExists(string fileName)
		{
			return new SqlCeException("File already exists. Try using a different database name. [ File name = " + fileName + " ]", 25114, SqlCeException.E_FAIL, null);
		}

		public void CreateDatabase()
		{
			if (File.Exists(fileName))
				throw FileExists(fileName);
			SqliteConnection connection = new SqliteConnection("Data Source=" + fileName);
			try
			{
				// Opening makes the file; the pragma writes its header.
				connection.Open();
				SqliteCommand command = new SqliteCommand("PRAGMA user_version = 1", connection);
				command.ExecuteNonQuery();
				command.Dispose();
			}
			catch (SqliteException e)
			{
				throw SqlCeException.From(e);
			}
			finally
			{
				connection.Dispose();
			}
		}

		// Writes a compacted copy of the database to the file the connection string names.
		public void Compact(string destConnectionString)
		{
			string destFileName = SqlCeConnection.FileName(destConnectionString);
			if (File.Exists(destFileName))
				throw FileExists(destFileName);
			SqlCeConnection connection = new SqlCeConnection("Data Source=" + fileName);
			connection.Open();
			try
			{
				SqliteCommand command = new SqliteCommand("VACUUM INTO '" + destFileName.Replace("'", "''") + "'", connection.Inner);
				command.ExecuteNonQuery();
				command.Dispose();
			}
			catch (SqliteException e)
			{
				throw SqlCeException.From(e);
			}
			finally
			{
				connection.Dispose();
			}
		}

		public void Dispose()
		{
		}
	}

	public class SqlCeReplication : IDisposable
	{
		private string internetUrl;

		public SqlCeReplication(string internetUrl, string internetLogin, string internetPassword,
			string publisher, string publisherDatabase, string publisherLogin, string publisherPassword,
			string publication, string subscriber, string subscriberConnectionString)
		{
			this.internetUrl = internetUrl;
		}

		public void AddSubscription(AddOption addOption)
		{
		}

		// No merge-replication server (SQL CE server agent on IIS) can be had, so the request to it
		// fails as it does when the server can't be reached (WinINet ERROR_INTERNET_CANNOT_CONNECT).
		public void Synchronize()
		{
			throw new SqlCeException("A request to send data to the computer running IIS has failed. For more information, see HRESULT. [ InternetUrl = " + internetUrl + " ]",
				28037, unchecked((int) 0x80072EFD), null);
		}

		public void Dispose()
		{
		}
	}

	// T-SQL functions the given SQL calls. Datetimes reach them as the text SQLite stores.
	[SqliteFunction(Name = "DATEPART", Arguments = 2, FuncType = FunctionType.Scalar)]
	internal class DatePartFunction : SqliteFunction
	{
		public override object Invoke(object[] args)
		{
			if (args[1] == null || args[1] is DBNull)
				return DBNull.Value;
			DateTime date = DateTime.Parse(args[1].ToString(), CultureInfo.InvariantCulture);
			switch (args[0].ToString().ToLower())
			{
				case "yy": case "yyyy": case "year": return date.Year;
			}
			throw new ArgumentException("DATEPART: unknown date part " + args[0]);
		}
	}

	// DATEDIFF counts the minute boundaries crossed between the two dates.
	[SqliteFunction(Name = "DATEDIFF", Arguments = 3, FuncType = FunctionType.Scalar)]
	internal class DateDiffFunction : SqliteFunction
	{
		public override object Invoke(object[] args)
		{
			if (args[1] == null || args[1] is DBNull || args[2] == null || args[2] is DBNull)
				return DBNull.Value;
			DateTime start = DateTime.Parse(args[1].ToString(), CultureInfo.InvariantCulture);
			DateTime end = DateTime.Parse(args[2].ToString(), CultureInfo.InvariantCulture);
			switch (args[0].ToString().ToLower())
			{
				case "mi": case "n": case "minute": return (int) (end.Ticks / TimeSpan.TicksPerMinute - start.Ticks / TimeSpan.TicksPerMinute);
			}
			throw new ArgumentException("DATEDIFF: unknown date part " + args[0]);
		}
	}

	// LEN leaves trailing blanks out of the count.
	[SqliteFunction(Name = "LEN", Arguments = 1, FuncType = FunctionType.Scalar)]
	internal class LenFunction : SqliteFunction
	{
		public override object Invoke(object[] args)
		{
			if (args[0] == null || args[0] is DBNull)
				return DBNull.Value;
			return args[0].ToString().TrimEnd(' ').Length;
		}
	}
}
