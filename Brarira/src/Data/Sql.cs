/*
 * Wraps one SQL Server Compact database file for a Windows Forms application. It opens, creates,
 * compacts and replicates the file, runs SQL text over one shared connection, exports tables to
 * CSV, SQL or XML files, and imports rows back from XML. The file name, password, connection and
 * optional transaction live in instance fields. OpenDatabase or CreateDatabase must run before any
 * query method, and the reader, scalar and non-query executors attach the current transaction when
 * one is active. The static SQL* helpers turn values into SQL literals, the DB* helpers read them
 * back with DBNull mapped to a default, and failed commands surface as ApplicationException
 * carrying formatted error text.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Globalization;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Xml;
using System.Collections;
using Brarira.Data.Forms;

namespace Brarira.Data
{
	public class Sql
	{
		private const string TITLE = "Data Access";
		private string dbFileName = String.Empty;
		private string dbPassword = String.Empty;
		/// <summary>
		/// Set only through UserIdentityRange and read by NextId.
		/// </summary>
		private bool _isUserIdentityRange = false;
		private SqlCeConnection dbConnection = null;
		/// <summary>
		/// Non-null only between BeginTransaction and its commit, its rollback, or a failed command
		/// that BuildError rolls back.
		/// </summary>
		private SqlCeTransaction dbTransaction = null;

		/// <summary>
		/// Closes the connection when the object is collected if Dispose was not called;
		/// CloseDatabase's null check makes a second close do nothing.
		/// </summary>
		~Sql()
		{
			CloseDatabase();
		}

		/// <summary>
		/// Lets the user pick another .sdf file and stores it in dbFileName, so the next connection
		/// attempt in OpenDatabase uses it; returns false on cancel. The cursor is reset first
		/// because callers may be showing the wait cursor.
		/// </summary>
		private bool SelectDatabase()
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.Filter = "SQL databases|*.sdf|All Files|*.*";
			openFileDialog.FilterIndex = 1;
			Cursor.Current = Cursors.Default;

			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				dbFileName = openFileDialog.FileName;
				return true;
			}
			else
				return false;
		}

		/// <summary>
		/// Turns a provider error into an ApplicationException whose text includes the failing SQL.
		/// Any open transaction is rolled back and cleared first, so later commands run with no
		/// transaction and RollbackTransaction becomes a no-op.
		/// </summary>
		private Exception BuildError(SqlCeException e, SqlCeCommand dbCommand)
		{
			if (dbTransaction != null)
			{
				dbTransaction.Rollback();
				dbTransaction.Dispose();
				dbTransaction = null;
			}

			return new ApplicationException(FormatErrors(e, dbCommand.CommandText));
		}

		private string FormatErrors(SqlCeException e)
		{
			return FormatErrors(e, null);
		}

		/// <summary>
		/// Builds a multi-line report with each entry of Errors on its own line after a blank
		/// separator; the empty catch keeps whatever was built if reading a property throws, so
		/// formatting never raises a new error.
		/// </summary>
		private string FormatErrors(SqlCeException e, string sql)
		{
			string ret = "SQL Exception:\r\n";
			try 
			{
				if (sql != null)
					ret += "SQL: " + sql + "\r\n";
				if (e.InnerException != null)
					ret += "Inner Exception: " + e.InnerException.Message + "\r\n";
				ret += "Message: " + e.Message + "\r\n";
				ret += "Source: " + e.Source + "\r\n";
				ret += "NativeError: " + e.NativeError + "\r\n";
				ret += "HResult: " + e.HResult + "\r\n";
				for (int i = 0; i < e.Errors.Count; i++)
					ret += "\r\n" + e.Errors[i];
			} 
			catch {}
			return ret;
		}

		public string DBFileName
		{
			set {dbFileName = value;}
			get {return dbFileName;}
		}

		public string DBPassword
		{
			set {dbPassword = value;}
			get {return dbPassword;}
		}

		public bool UserIdentityRange
		{
			set {_isUserIdentityRange = value;}
		}

		/// <summary>
		/// Reads only the first row of tConfiguration and joins Major and Minor with a dot, e.g. 3
		/// and 1 give "3.1"; it expects an open connection and at least one row.
		/// </summary>
		public string DBVersion
		{
			get 
			{
				SqlCeDataReader dbDataReader = ExecuteSQLReader("SELECT * FROM tConfiguration");
				dbDataReader.Read();
				string version = dbDataReader["Major"].ToString() + "." + dbDataReader["Minor"].ToString();
				dbDataReader.Close();
				dbDataReader.Dispose();
				return version;
			}
		}

		private static string SQLValue(string typeName, object value)
		{
			return SQLValue(typeName, value, "'");
		}

		/// <summary>
		/// Renders a column value as a literal chosen by its CLR type name, with DBNull giving NULL
		/// first. Strings and dates are quoted with single quotes by SQLString and SQLDate, then
		/// the outer pair is cut off and replaced by stringQuote, so O'Neil becomes O''Neil wrapped
		/// in the chosen quote.
		/// </summary>
		private static string SQLValue(string typeName, object value, string stringQuote)
		{
			if (value == DBNull.Value)
				return "NULL";

			switch (typeName)
			{
				case "System.String":
					string stringValue = SQLString(DBString(value));
					// An empty string comes back from SQLString as NULL and stays unquoted, so an
					// empty string and a database NULL come out the same way.
					return stringValue == "NULL" ? stringValue : stringQuote + stringValue.Substring(1, stringValue.Length - 2) + stringQuote;
				case "System.Date":
				case "System.DateTime":
					string dateValue = SQLDate(DBDate(value));
					// DateTime.MinValue becomes NULL here the same way as an empty string does
					// above.
					return dateValue == "NULL" ? dateValue : stringQuote + dateValue.Substring(1, dateValue.Length - 2) + stringQuote;
				case "System.Boolean":
					return SQLBoolean(DBBool(value));
				case "System.Double":
				case "System.Float":
					return SQLNumber(DBDouble(value));
				case "System.Single":
					return SQLNumber(DBSingle(value));
				case "System.Money":
					return SQLNumber(DBMoney(value));
				case "System.Byte":
				case "System.Int16":
				case "System.Int32":
				case "System.Int64":
					return value.ToString();
				case "System.Decimal":
					// Invariant culture keeps '.' as the decimal separator whatever the machine's
					// settings.
					return ((decimal) value).ToString(CultureInfo.InvariantCulture);
				case "System.Guid":
					return stringQuote + value.ToString() + stringQuote;
				case "System.Byte[]":
					// Binary data becomes a hex literal, e.g. bytes 0x0A and 0xFF give 0x0AFF.
					return "0x" + BitConverter.ToString((byte[]) value).Replace("-", "");
				default:
					return typeName;
			}
		}

		/// <summary>
		/// Doubles every single quote so the text stays inside the literal, e.g. it's becomes
		/// 'it''s'; null and empty both give the unquoted keyword NULL.
		/// </summary>
		public static string SQLString(string dataString)
		{
			if (dataString == null || dataString == String.Empty)
				return "NULL";
			else
				return "'" + dataString.Replace("'", "''") + "'";
		}

		/// <summary>
		/// Brackets an identifier and doubles any closing bracket inside it, e.g. a]b becomes
		/// [a]]b].
		/// </summary>
		private static string SQLName(string name)
		{
			return "[" + name.Replace("]", "]]") + "]";
		}

		public static string SQLNumber(double value)
		{
			// en-US formatting fixes '.' as the decimal separator, so 1.5 is written 1.5 even
			// where the system culture uses a comma.
			NumberFormatInfo numberFormatInfo = new System.Globalization.CultureInfo("en-US", false).NumberFormat;
			return value.ToString(numberFormatInfo);
		}

		/// <summary>
		/// DateTime.MinValue is the no-date marker that DBDate returns for DBNull, so it maps back
		/// to NULL; other values are written as year-month-day with 24-hour time and whole seconds.
		/// </summary>
		public static string SQLDate(DateTime dataDate)
		{
			if (dataDate == DateTime.MinValue)
				return "NULL";
			else
				return "'" + dataDate.ToString("yyyy-MM-dd HH:mm:ss") + "'";
		}

		public static string SQLBoolean(bool dataBoolean)
		{
			if (dataBoolean)
				return "1";
			else
				return "0";
		}

		/// <summary>
		/// The DB* readers turn DBNull into a neutral default (empty string, MinValue, zero, false)
		/// and otherwise unbox directly, so the boxed value must be exactly the target type or the
		/// cast throws InvalidCastException.
		/// </summary>
		public static string DBString(object value)
		{
			if (value == DBNull.Value) 
				return "";
			else
				return value.ToString();
		}

		public static DateTime DBDate(object value)
		{
			if (value == DBNull.Value) 
				return DateTime.MinValue;
			else
				return (DateTime) value;
		}

		public static byte DBByte(object value)
		{
			byte ret = 0;
			if (value != DBNull.Value)
				ret = (byte) value;
			return ret;
		}

		public static Int16 DBInt16(object value)
		{
			Int16 ret = 0;
			if (value != DBNull.Value)
				ret = (Int16) value;
			return ret;
		}

		public static int DBInt32(object value)
		{
			int ret = 0;
			if (value != DBNull.Value)
				ret = (int) value;
			return ret;
		}

		public static float DBFloat(object value)
		{
			float ret = 0.00F;
			if (value != DBNull.Value)
				ret = (float) value;
			return ret;
		}

		/// <summary>
		/// The value is unboxed as decimal first, which is the type this reader expects, and then
		/// narrowed to float.
		/// </summary>
		public static float DBMoney(object value)
		{
			float ret = 0.00F;
			if (value != DBNull.Value)
				ret = (float) (decimal) value;
			return ret;
		}

		public static double DBDouble(object value)
		{
			double ret = 0.00;
			if (value != DBNull.Value)
				ret = (double) value;
			return ret;
		}

		public static double DBSingle(object value)
		{
			float ret = 0.00F;
			if (value != DBNull.Value)
				ret = (float) value;
			return ret;
		}

		public static bool DBBool(object value)
		{
			if (value == DBNull.Value) 
				return false;
			else
				return (bool) value;
		}

		/// <summary>
		/// Adds the Password key only when a password is set. It reads dbFileName at call time,
		/// which CompactDatabase relies on when it swaps the name.
		/// </summary>
		private string ConnectionString
		{
			get
			{
				if (DBPassword == null || dbPassword == String.Empty)
					return "Data Source=" + dbFileName;
				else
					return "Data Source=" + dbFileName + ";Password=" + dbPassword;
			}
		}

		/// <summary>
		/// These overloads store the name, and the password where given, before delegating; the
		/// one-argument form keeps any password set earlier.
		/// </summary>
		public bool CreateDatabase(string dbFileName, string dbPassword)
		{
			this.dbFileName = dbFileName;
			this.dbPassword = dbPassword;
			return CreateDatabase();
		}

		public bool CreateDatabase(string dbFileName)
		{
			this.dbFileName = dbFileName;
			return CreateDatabase();
		}

		/// <summary>
		/// With no file name set, asks for one and returns false on cancel. The engine creates the
		/// empty file and is disposed, then OpenDatabase opens it, so on success the instance holds
		/// an open connection.
		/// </summary>
		public bool CreateDatabase()
		{
			if (dbFileName == "")
			{
				// Displays a SaveFileDialog
				SaveFileDialog saveFileDialog1 = new SaveFileDialog();

				saveFileDialog1.Filter = "SQL databases|*.sdf|All Files|*.*";
				saveFileDialog1.FilterIndex = 1;

				if (saveFileDialog1.ShowDialog() != DialogResult.OK)
				{
					return false;
				}
				dbFileName = saveFileDialog1.FileName;
			}

			// Create the database
			SqlCeEngine dbEngine = new SqlCeEngine(ConnectionString);
			dbEngine.CreateDatabase();
			dbEngine.Dispose();
			return OpenDatabase();
		}

		public bool OpenDatabase(string dbFileName, string dbPassword)
		{
			this.dbFileName = dbFileName;
			this.dbPassword = dbPassword;
			return OpenDatabase();
		}

		public bool OpenDatabase(string dbFileName)
		{
			this.dbFileName = dbFileName;
			return OpenDatabase();
		}

		/// <summary>
		/// Loops until a connection opens or the user gives up. After the messages that break out
		/// of the switch, the user is asked for another file through SelectDatabase and the loop
		/// retries with the new dbFileName.
		/// </summary>
		public bool OpenDatabase()
		{
			while (true)
			{
				try
				{
					dbConnection = new SqlCeConnection(ConnectionString);
					dbConnection.Open();
					return true;
				}
				catch (SqlCeException exc)
				{
					switch (exc.NativeError)
					{
						// For this native error code the method stops without offering another
						// file.
						case 25035:
							MessageBox.Show("The database is already in use.", TITLE, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
							return false;
						case 25046:
							MessageBox.Show("The database file cannot be found.\nPlease select an alternative database.", TITLE, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
							break;
						// Here the user may repair: CompactDatabase(false) rewrites the file
						// without reopening, then OpenDatabase runs again so the reopen goes
						// through the same error handling.
						case 25017:
							if (MessageBox.Show("Database is corrupt.  Do you want to attempt to repair?", TITLE, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
								return false;
							else
								return CompactDatabase(false) && OpenDatabase();
						default:
							MessageBox.Show("The database file cannot be found or is invalid.\nPlease select an alternative database.", TITLE, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
							break;
					}
					if (SelectDatabase() == false)
						return false;
				}
			}
		}

		public bool CompactDatabase()
		{
			return CompactDatabase(true);
		}

		/// <summary>
		/// Compacts into a sibling temp file and swaps it in, e.g. data.sdf uses data.tmp. The
		/// connection is closed first because the engine works on the file itself.
		/// </summary>
		public bool CompactDatabase(bool reOpen)
		{
			CloseDatabase();
			string tempFile = Path.ChangeExtension(DBFileName, ".tmp");

			if (File.Exists(tempFile))
			{
				if (MessageBox.Show("The temporary file used for compacting already exists.\nDo you want to delete it?", TITLE, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Cancel)
					return false;

				File.Delete(tempFile);
			}

			Cursor.Current = Cursors.WaitCursor;

			// The engine is built while dbFileName still names the source; dbFileName is then
			// switched to the temp file, so the ConnectionString passed to Compact names the
			// destination. These two steps must stay in this order.
			SqlCeEngine dbEngine = new SqlCeEngine(ConnectionString);
			string originalDBFile = dbFileName;
			dbFileName = tempFile;
			bool success = true;
			try
			{
				dbEngine.Compact(ConnectionString);
			}
			catch (SqlCeException compactException)
			{
				success = false;
				Cursor.Current = Cursors.Default;
				MessageBox.Show("Error occurred:\n" + compactException.Message, TITLE, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
			}

			dbEngine.Dispose();

			if (success)
			{
				// The original is replaced only after a successful compact; on failure it is left
				// in place.
				File.Delete(originalDBFile);
				File.Move(tempFile, originalDBFile);
				Cursor.Current = Cursors.Default;
				MessageBox.Show("Database compacted successfully.", TITLE, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
			}

			// dbFileName is restored on both paths; reOpen false lets the repair path in
			// OpenDatabase do its own reopen.
			dbFileName = originalDBFile;
			if (reOpen)
				OpenDatabase();

			return success;
		}

		/// <summary>
		/// Shows the Replication form and passes its settings on; returns false unless the form
		/// closes with OK.
		/// </summary>
		public bool SynchroniseDatabase()
		{
			// Open the Sync form to get the settings
			Replication replication = new Replication();
			if (replication.ShowDialog() != DialogResult.OK)
				return false;

			bool success = SynchroniseDatabase(replication.Data);
			replication.Dispose();
			replication = null;
			return success;
		}

		/// <summary>
		/// Picks the local file in one of three ways. A new subscription asks for a save path and
		/// deletes any file already there; an open database is closed and reused with its own
		/// password; otherwise the user selects and confirms a file. Afterwards the current
		/// database is reopened if a file name is set.
		/// </summary>
		public bool SynchroniseDatabase(ReplicationData replicationData)
		{
			string dbFilePath = String.Empty;
			string dbPassword2 = String.Empty;

			if (replicationData.IsNew)
			{
				// Displays a SaveFileDialog
				SaveFileDialog saveFileDialog1 = new SaveFileDialog();

				saveFileDialog1.Filter = "SQL databases|*.sdf|All Files|*.*";
				saveFileDialog1.FilterIndex = 1;

				if (saveFileDialog1.ShowDialog() == DialogResult.Cancel)
					return false;

				dbFilePath = saveFileDialog1.FileName;
				dbPassword2 = replicationData.DBPassword;
				if (File.Exists(dbFilePath))
					File.Delete(dbFilePath);
			}
			else if (dbFileName != "")
			{
				dbFilePath = dbFileName;
				dbPassword2 = DBPassword;
				CloseDatabase();
			}
			else
			{
				// Displays an OpenFileDialog
				OpenFileDialog openFileDialog1 = new OpenFileDialog();

				openFileDialog1.Filter = "SQL databases|*.sdf|All Files|*.*";
				openFileDialog1.FilterIndex = 1;

				if (openFileDialog1.ShowDialog() == DialogResult.Cancel)
					return false;

				if (MessageBox.Show("Please confirm that " + openFileDialog1.FileName + " should be synchronised.", TITLE, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Cancel)
					return false;

				dbFilePath = openFileDialog1.FileName;
				dbPassword2 = replicationData.DBPassword;
			}

			Cursor.Current = Cursors.WaitCursor;

			// Replication gets its own local connection string, using the SSCE:Database Password
			// key instead of the Password key from ConnectionString, and adds it only when a
			// password is given.
			string connectionString = "Data Source=" + dbFilePath + ";";
			if (dbPassword2 != null && dbPassword2 != string.Empty)
				connectionString += "SSCE:Database Password=" + dbPassword2 + ";";

			SqlCeReplication dbReplication = new SqlCeReplication(
				replicationData.IpAddress,
				replicationData.IpUserid,
				replicationData.IpPassword,
				replicationData.SqlServer,
				replicationData.SqlDatabase,
				replicationData.SqlUserid,
				replicationData.SqlPassword,
				replicationData.Publication,
				replicationData.Subscription,
				connectionString);

			// For a new subscription the database file is created as part of AddSubscription
			// before the first synchronize.
			if (replicationData.IsNew)
				dbReplication.AddSubscription(AddOption.CreateDatabase);

			bool success = false;
			try
			{
				dbReplication.Synchronize();
				success = true;
			}
			catch (SqlCeException exc)
			{
				Cursor.Current = Cursors.Default;
				// One specific HResult gets a dedicated folder-permission message; every other
				// failure shows the full formatted error report.
				if (exc.HResult == -2147024891)
					MessageBox.Show("No write permissions to SQL-CE server folder granted to IIS user.", TITLE, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
				else
					MessageBox.Show(FormatErrors(exc), TITLE, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
			}
			dbReplication.Dispose();
			if (dbFileName != "")
				OpenDatabase();
			Cursor.Current = Cursors.Default;
			return success;
		}

		/// <summary>
		/// Needs the Export form to close with Yes, then asks for a target file and writes each
		/// chosen table. qc is the quote used for strings, GUIDs and dates: a double quote for CSV
		/// and a single quote otherwise.
		/// </summary>
		public bool Export()
		{
			// Open the Export form to get the settings
			Export exportForm = new Export(dbConnection);
			if (exportForm.ShowDialog() != DialogResult.Yes)
			{
				exportForm.Dispose();
				return false;
			}

			// Displays a SaveFileDialog
			ExportFormat exportFormat = exportForm.Format;
			SaveFileDialog saveFileDialog1 = new SaveFileDialog();

			string qc = "'";

			switch (exportFormat)
			{
				case ExportFormat.Csv:
					qc = "\"";
					saveFileDialog1.Filter = "CSV files|*.csv|All Files|*.*";
					break;
				case ExportFormat.Sql:
					saveFileDialog1.Filter = "SQL files|*.sql|All Files|*.*";
					break;
				case ExportFormat.Xml:
					saveFileDialog1.Filter = "XML files|*.xml|All Files|*.*";
					break;
			}

			saveFileDialog1.FilterIndex = 1;

			// Set the output stream
			if (saveFileDialog1.ShowDialog() != DialogResult.OK)
			{
				return false;
			}
			Cursor.Current = Cursors.WaitCursor;
			ArrayList tables = exportForm.Tables;
			exportForm.Dispose();

			// XML export loads every table into one DataSet under its own name and writes the data
			// with its schema, the layout Import reads back.
			if (exportFormat == ExportFormat.Xml)
			{
				DataSet dbDataSet = new DataSet();
				foreach (string T in tables)
				{
					SqlCeCommand dbCommand = SQLCommand("SELECT * FROM " + T);
					FillTable(dbDataSet, dbCommand, T);
				}
				FileStream stream = new FileStream(saveFileDialog1.FileName, FileMode.Create);
				XmlTextWriter writer = new XmlTextWriter(stream, Encoding.UTF8);
				writer.Formatting = Formatting.Indented;
				dbDataSet.WriteXml(writer, System.Data.XmlWriteMode.WriteSchema);
				writer.Close();
			}
			else
			{
				StreamWriter exportFile = File.CreateText(saveFileDialog1.FileName);
				foreach (string T in tables)
				{
					// SQL export wraps each table's INSERTs in IDENTITY_INSERT ON and OFF so
					// explicit identity values are accepted, and ends every statement with a GO
					// line, the separator ExecuteFile splits on.
					if (exportFormat == ExportFormat.Sql)
					{
						exportFile.WriteLine("SET IDENTITY_INSERT " + T + " ON");
						exportFile.WriteLine("GO");
					}
					SqlCeDataReader dbDataReader = ExecuteSQLReader("SELECT * FROM " + T);
					while (dbDataReader.Read())
					{
						StringBuilder buffer = new StringBuilder();
						switch (exportFormat)
						{
							case ExportFormat.Sql:
								// Create the INSERT statement
								buffer.Append("INSERT INTO " + T + " (");
								// The column list comes from the reader's own field names, and the
								// trailing comma is dropped before VALUES.
								for (int i = 0; i < dbDataReader.FieldCount; i++)
									buffer.Append("[" + dbDataReader.GetName(i) + "],");

								buffer.Remove(buffer.Length - 1, 1);
								buffer.Append(") VALUES (");
								break;
						}

						// For CSV only this value list is written, one line per row with no header
						// line.
						for (int i = 0; i < dbDataReader.FieldCount; i++)
						{
							string strValue = SQLValue(dbDataReader.GetFieldType(i).ToString(), dbDataReader[i], qc);
							buffer.Append(strValue + ",");
						}

						buffer.Remove(buffer.Length - 1, 1);
						if (exportFormat == ExportFormat.Sql)
							buffer.Append(")");

						exportFile.WriteLine(buffer.ToString());

						if (exportFormat == ExportFormat.Sql)
							exportFile.WriteLine("GO");
					}
					dbDataReader.Close();
					dbDataReader.Dispose();
					if (exportFormat == ExportFormat.Sql)
					{
						exportFile.WriteLine("SET IDENTITY_INSERT " + T + " OFF");
						exportFile.WriteLine("GO");
					}
				}
				exportFile.Close();
			}

			Cursor.Current = Cursors.Default;
			MessageBox.Show("Export completed successfully.", TITLE, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);

			return true;
		}

		public bool ExecuteFile()
		{
			// Displays a OpenFileDialog
			OpenFileDialog openFileDialog1 = new OpenFileDialog();
			openFileDialog1.Filter = "SQL files|*.sql|All Files|*.*";
			openFileDialog1.FilterIndex = 1;

			if (openFileDialog1.ShowDialog() != DialogResult.OK)
				return false;

			string sqlFileName = openFileDialog1.FileName;
			return ExecuteFile(sqlFileName);
		}

		/// <summary>
		/// Runs the script as batches separated by lines holding only GO, in any case and with
		/// surrounding spaces ignored; other lines, blank ones included, accumulate with CRLF. A
		/// failing batch does not stop the run: its message is collected and the next batch
		/// follows.
		/// </summary>
		public bool ExecuteFile(string sqlFileName)
		{
			Cursor.Current = Cursors.WaitCursor;

			StreamReader importFile = File.OpenText(sqlFileName);
			string sqlLine;
			string sql = "";
			string errors = "";
			while ((sqlLine = importFile.ReadLine()) != null)
			{
				if (sqlLine.Trim().ToUpper() == "GO")
				{
					try
					{
						ExecuteSQLNonQuery(sql);
					}
					catch (Exception exc)
					{
						errors += exc.Message + "\n";
					}
					sql = "";
				}
				else
				{
					sql += sqlLine + "\r\n";
				}
			}
			importFile.Close();

			// Runs any text after the last GO, so a script need not end with GO; a remainder of
			// only whitespace is skipped.
			if (sql.Trim() != "")
			{
				try
				{
					ExecuteSQLNonQuery(sql);
				}
				catch (Exception exc)
				{
					errors += exc.Message + "\n";
				}
			}

			Cursor.Current = Cursors.Default;

			if (errors == "")
			{
				MessageBox.Show("SQL executed successfully.", TITLE, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
				return true;
			}
			else
			{
				// Errors are written beside the script with Errors.txt appended to the full name,
				// e.g. setup.sql gives setup.sqlErrors.txt.
				string errorFileName = sqlFileName + "Errors.txt";
				StreamWriter errorFile = File.CreateText(errorFileName);
				errorFile.Write(errors);
				errorFile.Close();

				MessageBox.Show("SQL executed with errors.\nView " + errorFileName + " for details.", TITLE, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				return false;
			}
		}

		/// <summary>
		/// Reads an XML file into a DataSet with DTD processing prohibited and imports every row of
		/// every table through ImportRow. On a row error the user picks whether to go on, and No
		/// returns without the completion message.
		/// </summary>
		public void Import()
		{
			// Displays a OpenFileDialog
			OpenFileDialog openFileDialog1 = new OpenFileDialog();
			openFileDialog1.Filter = "XML files (*.xml)|*.xml|All files (*.*)|*.*";
			openFileDialog1.FilterIndex = 1;

			if (openFileDialog1.ShowDialog() != DialogResult.OK)
				return;

			Cursor.Current = Cursors.WaitCursor;

			DataSet importData = new DataSet();
			XmlReaderSettings readerSettings = new XmlReaderSettings();
			readerSettings.ProhibitDtd = true;
			using (XmlReader reader = XmlReader.Create(openFileDialog1.FileName, readerSettings))
			{
				importData.ReadXml(reader);
			}

			foreach (DataTable dt in importData.Tables)
			{
				// The key for the UPDATE fallback is the first column that is not one of the three
				// replication tracking columns; Id is kept when no such column exists.
				string primaryKeyName = "Id";
				foreach (DataColumn dc in dt.Columns)
				{
					if (dc.ColumnName != "RowGUID" && dc.ColumnName != "s_Generation" && dc.ColumnName != "s_RowLineage")
					{
						primaryKeyName = dc.ColumnName;
						break;
					}
				}

				foreach (DataRow dr in dt.Rows)
				{
					try
					{
						ImportRow(dt, dr, primaryKeyName);
					}
					catch (ApplicationException exc)
					{
						Cursor.Current = Cursors.Default;
						if (MessageBox.Show("Error on import:\n" + exc.Message + "\n\nDo you want to continue?", TITLE, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
							return;
						Cursor.Current = Cursors.WaitCursor;
					}
				}
			}

			Cursor.Current = Cursors.Default;
			MessageBox.Show("Import completed successfully.", TITLE, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
		}

		public void ImportRow(DataTable dt, DataRow dr)
		{
			ImportRow(dt, dr, "Id");
		}

		/// <summary>
		/// Upserts one row: it tries an INSERT with every column except RowGUID, s_Generation and
		/// s_RowLineage. If that raises ApplicationException, the type ExecuteSQLNonQuery uses for
		/// provider errors, it updates the row matched on keyName instead; any failure leaves as
		/// ApplicationException carrying the inner message.
		/// </summary>
		public void ImportRow(DataTable dt, DataRow dr, string keyName)
		{
			// Try to perform INSERT
			StringBuilder buffer = new StringBuilder();
			buffer.Append("INSERT INTO " + SQLName(dt.TableName) + "(");
			for (int i = 0; i < dr.ItemArray.Length; i++)
			{
				DataColumn dc = dt.Columns[i];
				if (dc.ColumnName != "RowGUID" && dc.ColumnName != "s_Generation" && dc.ColumnName != "s_RowLineage")
				{
					buffer.Append(SQLName(dc.ColumnName) + ",");
				}
			}
			// Replaces only within the last character, so the comma goes but an empty column list
			// keeps its parenthesis.
			buffer.Replace(",", "", buffer.Length - 1, 1);
			buffer.Append(") VALUES (");
			for (int j = 0; j < dr.ItemArray.Length; j++)
			{
				DataColumn dc = dt.Columns[j];
				if (dc.ColumnName != "RowGUID" && dc.ColumnName != "s_Generation" && dc.ColumnName != "s_RowLineage")
				{
					buffer.Append(SQLValue(dc.DataType.ToString(), dr[j]));
					buffer.Append(",");
				}
			}
			buffer.Replace(",", "", buffer.Length - 1, 1);
			buffer.Append(")");

			try
			{
				ExecuteSQLNonQuery(buffer.ToString());
			}
			catch (ApplicationException) // if INSERT fails, perform an UPDATE
			{
				buffer = new StringBuilder();
				buffer.Append("UPDATE " + SQLName(dt.TableName) + " SET ");
				for (int i = 0; i < dr.ItemArray.Length; i++)
				{
					DataColumn dc = dt.Columns[i];
					// The key column is left out of SET and used in WHERE, so keyName must exist
					// in dt.Columns.
					if (dc.ColumnName != "RowGUID" && dc.ColumnName != "s_Generation" && dc.ColumnName != "s_RowLineage" && dc.ColumnName != keyName)
					{
						buffer.Append(SQLName(dc.ColumnName) + "=");
						buffer.Append(SQLValue(dc.DataType.ToString(), dr[i]));
						buffer.Append(",");
					}
				}
				buffer.Replace(",", "", buffer.Length - 1, 1);
				buffer.Append(" WHERE " + SQLName(keyName) + " = " + SQLValue(dt.Columns[keyName].DataType.ToString(), dr[keyName]));
				try
				{
					ExecuteSQLNonQuery(buffer.ToString());
				}
				catch (Exception exc)
				{
					throw new ApplicationException(exc.Message);
				}
			}
			catch (Exception exc)
			{
				throw new ApplicationException(exc.Message);
			}
		}

		/// <summary>
		/// Can be called repeatedly: the null check skips work once the connection has been
		/// released, and clearing the field shows the later methods there is no connection.
		/// </summary>
		public void CloseDatabase()
		{
			if (dbConnection != null)
			{
				if (dbConnection.State == ConnectionState.Open)
					dbConnection.Close();
				dbConnection.Dispose();
				dbConnection = null;
			}
		}

		/// <summary>
		/// Needs an open connection; the stored transaction is picked up by SQLCommand and the
		/// reader, scalar and non-query executors until it is committed or rolled back.
		/// </summary>
		public void BeginTransaction()
		{
			dbTransaction = dbConnection.BeginTransaction();
		}

		/// <summary>
		/// Needs an active transaction; a failed command in between has already cleared the field
		/// through BuildError.
		/// </summary>
		public void CommitTransaction()
		{
			dbTransaction.Commit();
			dbTransaction.Dispose();
			dbTransaction = null;
		}

		public void RollbackTransaction()
		{
			// A failed command has already rolled the transaction back (BuildError).
			if (dbTransaction == null)
				return;
			dbTransaction.Rollback();
			dbTransaction.Dispose();
			dbTransaction = null;
		}

		/// <summary>
		/// Builds a command on the shared connection and the current transaction without running
		/// it; FillTable disposes the commands passed to it.
		/// </summary>
		public SqlCeCommand SQLCommand(string sql)
		{
			SqlCeCommand dbCommand = new SqlCeCommand();
			dbCommand.CommandText = sql;
			dbCommand.CommandType = CommandType.Text;
			dbCommand.Connection = dbConnection;
			if (dbTransaction != null)
				dbCommand.Transaction = dbTransaction;

			return dbCommand;
		}

		/// <summary>
		/// Fills a fresh DataSet and returns only its first table.
		/// </summary>
		public DataTable ExecuteSQLTable(string sql)
		{
			SqlCeCommand dbCommand = new SqlCeCommand(sql, dbConnection);
			SqlCeDataAdapter dbDataAdapter = new SqlCeDataAdapter(dbCommand);
			DataSet dbDataSet = new DataSet();
			dbDataAdapter.Fill(dbDataSet);
			return dbDataSet.Tables[0];
		}

		/// <summary>
		/// The reader is returned open, and the caller must Close and Dispose it, as DBVersion and
		/// Export do.
		/// </summary>
		public SqlCeDataReader ExecuteSQLReader(string SQL)
		{
			SqlCeCommand dbCommand = new SqlCeCommand(SQL, dbConnection);
			if (dbTransaction != null)
				dbCommand.Transaction = dbTransaction;
			SqlCeDataReader returnValue;
			try
			{
				returnValue = dbCommand.ExecuteReader();
			}
			catch (SqlCeException exc)
			{
				throw BuildError(exc, dbCommand);
			}
			return returnValue;
		}

		/// <summary>
		/// Returns the first column of the first row; the finally block disposes the command on
		/// success and on failure.
		/// </summary>
		public object ExecuteSQLScalar(string SQL)
		{
			object returnValue;
			SqlCeCommand dbCommand = new SqlCeCommand(SQL, dbConnection);
			dbCommand.CommandType = CommandType.Text;
			if (dbTransaction != null)
				dbCommand.Transaction = dbTransaction;
			try
			{
				returnValue = dbCommand.ExecuteScalar();
			}
			catch (SqlCeException exc)
			{
				throw BuildError(exc, dbCommand);
			}
			finally
			{
				dbCommand.Dispose();
			}
			return returnValue;
		}

		public void ExecuteSQLNonQuery(string SQL)
		{
			SqlCeCommand dbCommand = new SqlCeCommand(SQL, dbConnection);
			dbCommand.CommandType = CommandType.Text;
			if (dbTransaction != null)
				dbCommand.Transaction = dbTransaction;
			try
			{
				dbCommand.ExecuteNonQuery();
			}
			catch (SqlCeException exc)
			{
				throw BuildError(exc, dbCommand);
			}
			finally
			{
				dbCommand.Dispose();
			}
		}

		/// <summary>
		/// Computes MAX(Id)+1, e.g. 41 gives 42; an empty table yields DBNull and so 1. With the
		/// identity range set, only Ids above 1000000 count. The scalar is unboxed as long before
		/// narrowing to int, so it must come back as a 64-bit integer.
		/// </summary>
		public int NextId(string TableName)
		{
			string SQL = "SELECT MAX(Id) + 1 FROM " + TableName;
			if (_isUserIdentityRange)
				SQL += " WHERE Id > 1000000";

			object MaxId = ExecuteSQLScalar(SQL);
			if (MaxId == DBNull.Value)
				return 1;
			else
				return (int)(long)MaxId;
		}

		public int NewId()
		{
			string SQL = "SELECT @@IDENTITY";
			return int.Parse(ExecuteSQLScalar(SQL).ToString());
		}

		public void FillTable(DataSet dbDataSet, SqlCeCommand dbCommand)
		{
			FillTable(dbDataSet, dbCommand, "default");
		}

		/// <summary>
		/// Loads the command's result into the named table of the DataSet and disposes the command
		/// afterwards, whether or not the fill succeeds.
		/// </summary>
		public void FillTable(DataSet dbDataSet, SqlCeCommand dbCommand, string tableName)
		{
			SqlCeDataAdapter dbDataAdapter = new SqlCeDataAdapter(dbCommand);
			if (dbDataSet == null)
				dbDataSet = new DataSet();
			try
			{
				dbDataAdapter.Fill(dbDataSet, tableName);
			}
			catch (SqlCeException exc)
			{
				throw BuildError(exc, dbCommand);
			}
			finally
			{
				dbCommand.Dispose();
			}
		}

		/// <summary>
		/// Releases the connection the same way the finalizer does.
		/// </summary>
		public void Dispose()
		{
			CloseDatabase();
		}
	}
}
