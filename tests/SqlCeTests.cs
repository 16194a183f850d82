using System;
using System.Collections;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using System.Windows.Forms;
using Brarira.Data;
using Xunit;

namespace Tests
{
	// Brarira.Data.Sql on the SQL Server CE stand-in: a database is made, filled from a script and
	// read back in the types the DB* helpers unbox.
	public class SqlCeTests
	{
		private const string Script =
			"CREATE TABLE tConfiguration (Major tinyint NOT NULL, Minor tinyint NOT NULL)\r\nGO\r\n" +
			"INSERT INTO tConfiguration VALUES (2, 1)\r\ngo\r\n" +
			"CREATE TABLE Cost (Id int NOT NULL, Date datetime NOT NULL, Description nvarchar(50) NULL, UnitAmount float NOT NULL, " +
			"Quantity float NOT NULL, Hour smallint NULL, Angle real NULL, Paid bit NOT NULL, Comments ntext NULL)\r\nGO\r\n" +
			"INSERT INTO Cost VALUES (1, '2023-05-01 10:00:00', 'Fuel', 1.5, 10, -6, 12.5, 1, 'full tank')\r\nGO\r\n" +
			"INSERT INTO Cost VALUES (2, '2024-02-03 11:30:00', 'Mooring', 20, 2, 3, 1.25, 0, NULL)\r\nGO\r\n" +
			"INSERT INTO Cost VALUES (3, '2024-02-03 13:45:00', 'Mooring', 20, 1, 3, 1.25, 0, NULL)\r\n";

		// Sql shows its outcome in a message box; this closes those so the call returns.
		private static T Answering<T>(Func<T> call)
		{
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				foreach (Form form in new ArrayList(Application.OpenForms))
					if (form.Text == "Data Access")
						form.Close();
			};
			timer.Start();
			try
			{
				return call();
			}
			finally
			{
				timer.Dispose();
			}
		}

		private static Sql NewDatabase(string name)
		{
			string dir = Path.Combine(Path.GetTempPath(), "SqlCeTests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			File.WriteAllText(Path.Combine(dir, "createdb.sql"), Script);
			Sql sql = new Sql();
			Assert.True(sql.CreateDatabase(Path.Combine(dir, name)));
			Assert.True(Answering(() => sql.ExecuteFile(Path.Combine(dir, "createdb.sql"))));
			return sql;
		}

		[Fact]
		public void CreateExecuteFileAndReadTypedValues()
		{
			Sql sql = NewDatabase("Create.sdf");
			Assert.Equal("2.1", sql.DBVersion);
			SqlCeDataReader reader = sql.ExecuteSQLReader("SELECT * FROM Cost ORDER BY Id");
			Assert.True(reader.Read());
			Assert.Equal(1, Sql.DBInt32(reader["Id"]));
			Assert.Equal(new DateTime(2023, 5, 1, 10, 0, 0), Sql.DBDate(reader["Date"]));
			Assert.Equal("Fuel", Sql.DBString(reader["Description"]));
			Assert.Equal(1.5, Sql.DBDouble(reader["UnitAmount"]));
			Assert.Equal(-6, Sql.DBInt16(reader["Hour"]));
			Assert.Equal(12.5F, Sql.DBFloat(reader["Angle"]));
			Assert.True(Sql.DBBool(reader["Paid"]));
			Assert.Equal("full tank", Sql.DBString(reader["Comments"]));
			reader.Close();
			Assert.Equal(4, sql.NextId("Cost"));

			SqlCeCommand command = sql.SQLCommand("INSERT INTO Cost (Id, Date, Description, UnitAmount, Quantity, Paid) VALUES (?, ?, ?, ?, ?, ?)");
			command.Parameters.Add("@Id", SqlDbType.Int).Value = sql.NextId("Cost");
			command.Parameters.Add("@Date", SqlDbType.DateTime).Value = new DateTime(2025, 7, 4, 8, 9, 10);
			command.Parameters.Add("@Description", SqlDbType.NVarChar, 50).Value = "Crane";
			command.Parameters.Add("@UnitAmount", SqlDbType.Float).Value = 2.25;
			command.Parameters.Add("@Quantity", SqlDbType.Float).Value = 4.0;
			command.Parameters.Add("@Paid", SqlDbType.Bit).Value = true;
			Assert.Equal(1, command.ExecuteNonQuery());
			reader = sql.ExecuteSQLReader("SELECT Date, Paid FROM Cost WHERE Id = 4");
			Assert.True(reader.Read());
			Assert.Equal(new DateTime(2025, 7, 4, 8, 9, 10), Sql.DBDate(reader["Date"]));
			Assert.True(Sql.DBBool(reader["Paid"]));
			reader.Close();

			// As Stream.Save and TidalDiamond.Save write their UPDATE, a number runs into WHERE.
			sql.ExecuteSQLNonQuery("UPDATE Cost SET UnitAmount = " + Sql.SQLNumber(1.75) + "WHERE Id = 1");
			Assert.Equal(1.75, Sql.DBDouble(sql.ExecuteSQLScalar("SELECT UnitAmount FROM Cost WHERE Id = 1")));
			sql.Dispose();
		}

		[Fact]
		public void DatePartCountAndSumComeBackAsInt()
		{
			Sql sql = NewDatabase("Typing.sdf");
			// As Cost.GetCostsReader and Cost.GetYearsReader ask.
			SqlCeCommand command = sql.SQLCommand("SELECT Cost.*, Cost.UnitAmount * Cost.Quantity AS TotalCost FROM Cost " +
				"WHERE DATEPART(yy, Cost.Date) = ? ORDER BY Cost.Date DESC");
			command.Parameters.Add("@Year", SqlDbType.Int).Value = 2024;
			SqlCeDataReader reader = command.ExecuteReader();
			Assert.True(reader.Read());
			Assert.Equal(3, Sql.DBInt32(reader["Id"]));
			Assert.Equal(20.0, Sql.DBDouble(reader["TotalCost"]));
			Assert.True(reader.Read());
			Assert.False(reader.Read());
			reader.Close();

			reader = sql.SQLCommand("SELECT DISTINCT DATEPART(yy, Cost.Date) AS CostYear FROM Cost ORDER BY DATEPART(yy, Cost.Date) DESC").ExecuteReader();
			Assert.True(reader.Read());
			Assert.Equal(2024, Sql.DBInt32(reader["CostYear"]));
			Assert.True(reader.Read());
			Assert.Equal(2023, Sql.DBInt32(reader["CostYear"]));
			reader.Close();

			reader = sql.ExecuteSQLReader("SELECT COUNT(*) AS CostCount, SUM(Hour) AS Hours, DATEDIFF(n, MIN(Date), MAX(Date)) AS Duration FROM Cost WHERE Description = 'Mooring'");
			Assert.True(reader.Read());
			Assert.Equal(2, Sql.DBInt32(reader["CostCount"]));
			Assert.Equal(6, Sql.DBInt32(reader["Hours"]));
			Assert.Equal(135, Sql.DBInt32(reader["Duration"]));
			reader.Close();
			sql.Dispose();
		}

		[Fact]
		public void SchemaUpgradeStatementsRun()
		{
			// The statements of the NavStation upgrade to 2.1 (Main.StartUp).
			Sql sql = NewDatabase("Upgrade.sdf");
			sql.ExecuteSQLNonQuery("CREATE TABLE LogbookEntry (Id int NOT NULL, Position nvarchar(30) NULL)");
			sql.ExecuteSQLNonQuery("INSERT INTO LogbookEntry VALUES (1, '50° 12.34'' N  001° 12.34'' W')");
			sql.ExecuteSQLNonQuery("ALTER TABLE LogbookEntry ADD Latitude float NULL, Longitude float NULL");
			sql.ExecuteSQLNonQuery("CREATE TABLE RouteWaypoint (Id int NOT NULL, RouteId int NOT NULL, WaypointId int NOT NULL, Sequence int NOT NULL)");
			sql.ExecuteSQLNonQuery("ALTER TABLE RouteWaypoint ADD CONSTRAINT PK_RouteWaypoint PRIMARY KEY (Id)");
			sql.ExecuteSQLNonQuery("ALTER TABLE RouteWaypoint ADD CONSTRAINT IX_RouteWaypoint UNIQUE (RouteId, Sequence)");
			sql.ExecuteSQLNonQuery("ALTER TABLE RouteWaypoint ADD CONSTRAINT FK_RouteWaypoint_Route FOREIGN KEY (RouteId) REFERENCES Route (Id)");

			sql.ExecuteSQLNonQuery("INSERT INTO RouteWaypoint VALUES (1, 1, 1, 1)");
			Assert.Throws<ApplicationException>(() => sql.ExecuteSQLNonQuery("INSERT INTO RouteWaypoint VALUES (2, 1, 2, 1)"));
			SqlCeDataReader reader = sql.SQLCommand("SELECT * FROM LogbookEntry WHERE LEN(Position) = 27").ExecuteReader();
			Assert.True(reader.Read());
			Assert.Equal(0.0, Sql.DBDouble(reader["Latitude"]));
			reader.Close();
			sql.Dispose();
		}

		[Fact]
		public void CompactKeepsDataAndSynchroniseReportsNoServer()
		{
			Sql sql = NewDatabase("Compact.sdf");
			Assert.True(Answering(() => sql.CompactDatabase()));
			Assert.False(File.Exists(sql.DBFileName.Replace(".sdf", ".tmp")));
			Assert.Equal(3, (int) sql.ExecuteSQLScalar("SELECT COUNT(*) FROM Cost"));

			ReplicationData data = new ReplicationData();
			data.IpAddress = "http://localhost/sqlce/sscesa20.dll";
			Assert.False(Answering(() => sql.SynchroniseDatabase(data)));
			Assert.Equal(3, (int) sql.ExecuteSQLScalar("SELECT COUNT(*) FROM Cost"));
			sql.Dispose();
		}
	}
}
