/*
 * Each test runs against a database from TestDatabase.Create that already holds the ports
 * Portsmouth (Id 1) and Cowes (Id 2). Passages, logbook entries, costs and tasks are saved through
 * their own Save methods and read back through static readers that the caller must close. The GPS
 * test reaches Logbook and Nmea through reflection, sets the shared UI.Gps before building the
 * screen, and clears it at the end.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Brarira.Data;
using Ixrinex.Gps;
using Ixrinex.NavStation;
using Ixrinex.NavStation.Controls;
using Xunit;

/// <summary>
/// NavStation logbook, expenses and maintenance over a database made from createdb.sql holding
/// two ports: yearly passage and cost figures, the next occurrence of a recurring task, and the
/// logbook entries made from GPS fixes.
/// </summary>
public class LogbookTests : IDisposable
{
	/// <summary>
	/// xUnit builds a new instance for each test, so this database is created by the constructor
	/// and closed by Dispose once per test.
	/// </summary>
	private readonly Sql _sql;

	public LogbookTests()
	{
		_sql = TestDatabase.Create("LogbookTests");
		DataTable dt = new DataTable("Port");
		foreach (string column in "Id,Name,RegionId,Latitude,Longitude,TimeZone,StandardPort,Units,TidalDataTypeId".Split(','))
			dt.Columns.Add(column);
		// NewPassage sails from port 1 to port 2, so both rows must exist before any passage is
		// saved.
		_sql.ImportRow(dt, dt.Rows.Add(1, "Portsmouth", 0, 50.8, -1.1, 0.0, true, "m", 3), "Id");
		_sql.ImportRow(dt, dt.Rows.Add(2, "Cowes", 0, 50.7667, -1.3, 0.0, false, "m", 3), "Id");
		Brarira.Framework.Application.Company = "Ixrinex";
		Brarira.Framework.Application.Title = "NavStation Tests";
	}

	public void Dispose()
	{
		_sql.CloseDatabase();
	}

	/// <summary>
	/// Saves a one-day passage and returns the Id that Save assigned, for linking entries to it.
	/// </summary>
	private static int NewPassage(DateTime start)
	{
		Passage passage = new Passage();
		passage.Description = "Solent crossing";
		passage.StartDate = passage.EndDate = start;
		passage.FromPortId = 1;
		passage.ToPortId = 2;
		passage.Save();
		return passage.Id;
	}

	private static void NewCost(DateTime date, int categoryId, double unitCost, double quantity)
	{
		Cost cost = new Cost();
		cost.Date = date;
		cost.Description = "Cost";
		cost.CostCategoryId = categoryId;
		cost.UnitCost = unitCost;
		cost.Quantity = quantity;
		cost.Save();
	}

	/// <summary>
	/// Reads one year per row and closes the reader, which the caller owns once a Get...Reader
	/// method returns it.
	/// </summary>
	private static List<int> Years(SqlCeDataReader dr, string column)
	{
		List<int> years = new List<int>();
		while (dr.Read())
			years.Add(Sql.DBInt32(dr[column]));
		dr.Close();
		return years;
	}

	[Fact]
	public void PassagesOfAYearShowTheirDurationAndDistance()
	{
		// Entries at 09:00 with log 2 and at 11:15 with log 12.5 give 135 minutes and 12.5 − 2 =
		// 10.5 miles.
		int id = NewPassage(new DateTime(2025, 6, 14));
		foreach (int hour in new int[] { 9, 11 })
		{
			LogbookEntry entry = new LogbookEntry();
			entry.PassageId = id;
			entry.DateTime = new DateTime(2025, 6, 14, hour, hour == 9 ? 0 : 15, 0);
			entry.Log = hour == 9 ? 2 : 12.5;
			entry.Save();
		}
		// This 2026 passage makes a second year and must be left out of the 2025 rows.
		NewPassage(new DateTime(2026, 4, 2));

		Assert.Equal(new List<int> { 2026, 2025 }, Years(Passage.GetPassageYearsReader(), "PassageYear"));
		SqlCeDataReader dr = Passage.GetPassagesReader(2025);
		Assert.True(dr.Read());
		Assert.Equal(135, Sql.DBInt32(dr["Duration"]));
		Assert.Equal(10.5, Sql.DBDouble(dr["Distance"]), 6);
		Assert.False(dr.Read());
		dr.Close();
	}

	[Fact]
	public void CostsOfAYearAreSummedByCategoryWithPercentages()
	{
		// For 2025, fuel is 1.8 × 25 = 45 and mooring is 25 × 1 = 25, a total of 70, so the shares
		// are 45/70 ≈ 64.3% and 25/70 ≈ 35.7%. The 2026 cost appears only in the year list.
		NewCost(new DateTime(2025, 6, 14), 2, 25, 1);
		NewCost(new DateTime(2025, 6, 13), 1, 1.8, 25);
		NewCost(new DateTime(2026, 12, 13), 5, 300, 1);

		Assert.Equal(new List<int> { 2026, 2025 }, Years(Cost.GetYearsReader(), "CostYear"));
		SqlCeDataReader dr = Cost.GetCostsSummaryReader(2025);
		List<string> rows = new List<string>();
		while (dr.Read())
			rows.Add(Sql.DBString(dr["CostCategoryDescription"]) + " " + Sql.DBDouble(dr["TotalCost"]).ToString("0.00") + " " + Sql.DBDouble(dr["PercentCost"]).ToString("0.0"));
		dr.Close();
		Assert.Equal(new List<string> { "Fuel 45.00 64.3", "Mooring 25.00 35.7" }, rows);

		// Where the user's numbers take a decimal comma, the SQL still gets a point.
		CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
		System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			dr = Cost.GetCostsSummaryReader(2025);
			Assert.True(dr.Read());
			Assert.Equal(64.3, Sql.DBDouble(dr["PercentCost"]), 1);
			dr.Close();
		}
		finally
		{
			System.Threading.Thread.CurrentThread.CurrentCulture = culture;
		}
	}

	[Fact]
	public void AUnitCostGivenWithACurrencySymbolKeepsItsValue()
	{
		NumberFormatInfo format = NumberFormatInfo.CurrentInfo;
		using (Costs costs = new Costs(new ToolBar()))
		{
			Brarira.Windows.Forms.TextBox unitCost = (Brarira.Windows.Forms.TextBox)typeof(Costs)
				.GetField("txtUnitCost", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(costs);
			// On en-US this text is "$1,234.50": the number is built from the current culture's
			// own currency symbol and separators.
			unitCost.Text = format.CurrencySymbol + "1" + format.NumberGroupSeparator + "234" + format.NumberDecimalSeparator + "50";
			Assert.Equal(1234.5, unitCost.NumericValue);
		}
	}

	[Theory]
	[InlineData("D", 90, "2026-05-01")]
	[InlineData("M", 1, "2026-02-28")]
	[InlineData("Y", 2, "2028-01-31")]
	public void CompletingARecurringTaskAddsTheNextDueAfterTheCompletion(string units, int value, string due)
	{
		Task task = new Task();
		task.Description = "Engine oil change";
		task.DueDate = new DateTime(2026, 1, 15);
		task.IsRecurring = true;
		task.IntervalUnits = units;
		task.IntervalValue = value;
		task.Save();
		// Reloading by Id completes a task read from the database rather than the object that was
		// just inserted.
		task = new Task(task.Id);
		task.CompletedDate = new DateTime(2026, 1, 31);
		task.Save();
		// Saving twice must still leave exactly one open task. From the completion on 2026-01-31,
		// 90 days is 2026-05-01 and one month is 2026-02-28, because AddMonths clamps to the
		// month's end.
		task.Save();

		SqlCeDataReader dr = Task.GetTasksReader(false);
		Assert.True(dr.Read());
		Assert.Equal(DateTime.Parse(due), Sql.DBDate(dr["DueDate"]));
		Assert.False(dr.Read());
		dr.Close();
	}

	/// <summary>Hands Nmea one RMC sentence, as its reader thread does, which raises Fix.</summary>
	private static void Fix(Nmea gps, string time, double speed, int course)
	{
		// The point of sail is 50°48′ N, 1°06′ W; the NMEA checksum is the XOR of every character
		// between '$' and '*', written as two upper-case hex digits.
		string body = "GPRMC," + time + ".00,A,5048.000,N,00106.000,W," + speed.ToString("0.0") + "," + course + ".0,140625,,,A";
		int sum = 0;
		foreach (char c in body)
			sum ^= c;
		typeof(Nmea).GetMethod("ProcessSentences", BindingFlags.NonPublic | BindingFlags.Instance)
			.Invoke(gps, new object[] { new List<string> { "$" + body + "*" + sum.ToString("X2") } });
	}

	[Fact]
	public void GpsFixesLogEntriesOnCourseTimeAndSpeedChange()
	{
		int id = NewPassage(new DateTime(2025, 6, 14));
		Settings.LogMinFrequency = 5;
		Settings.LogMaxFrequency = 30;
		Settings.LogCmgChange = 30;
		Settings.LogSogChange = 1;
		Nmea gps = new Nmea();
		// UI.Gps is static, so Logbook picks up this receiver when it is built; the 08:59 fix
		// arrives before Logbook exists.
		UI.Gps = gps;
		Fix(gps, "085900", 5.0, 270);
		Logbook logbook = new Logbook(new ToolBar());
		typeof(Logbook).GetField("_passage", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(logbook, new Passage(id));
		((CheckBox)typeof(Logbook).GetField("chkGps", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(logbook)).Checked = true;
		// The handler is called directly because setting Checked may not raise the event that
		// starts logging.
		typeof(Logbook).GetMethod("chkGps_CheckStateChanged", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(logbook, new object[] { null, EventArgs.Empty });

		Fix(gps, "090000", 5.0, 270);
		Fix(gps, "090200", 5.0, 200);
		Fix(gps, "091000", 5.2, 275);
		Fix(gps, "094000", 5.0, 272);
		Fix(gps, "095000", 7.0, 272);

		List<string> comments = new List<string>();
		foreach (LogbookEntry entry in new Passage(id).LogbookEntries)
			comments.Add(entry.DateTime.ToUniversalTime().ToString("HH:mm") + " " + entry.Comments);
		// There is no entry at 09:02 despite its 70° swing, being within five minutes of 09:00.
		// The 09:40 fix is the first more than 30 minutes after the 09:00 entry, and at 09:50 the
		// speed changes by 2 knots, more than LogSogChange.
		Assert.Equal(new List<string> { "09:00 Auto: course changed.", "09:40 Auto: time interval elapsed.", "09:50 Auto: speed changed." }, comments);
		logbook.Dispose();
		// The receiver is cleared so that later tests do not inherit it.
		UI.Gps = null;
	}
}
