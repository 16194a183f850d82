/*
 * Checks the place classes against a new database for each test: the sql field makes it through
 * TestDatabase.Create, which also installs it as the application's data access. The constructor
 * then gives Application the domain assembly and seeds sea area 1 holding region 1, which the
 * NewPort, NewWaypoint and NewChart helpers use as RegionId. Tests save objects through those
 * helpers, reload them by Id or code, and check fields that come back, refusals raised as
 * ApplicationException with their exact messages, exports read back as DataSets, and page and
 * pick-list behaviour. Dispose releases the database after each test.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlServerCe;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Brarira.Data;
using Ixrinex.NavStation;
using Xunit;
using Position = Ixrinex.Gps.Position;
using Stream = Ixrinex.NavStation.Stream;

/// <summary>
/// NavStation places (ports, waypoints, routes, charts with tidal diamonds, pick lists) through the
/// NavStation domain classes, over a database made from the program's createdb.sql and handed to
/// Brarira.Framework.Application as StartUp would.
/// </summary>
public class PlacesTests : IDisposable
{
	/// <summary>
	/// Field initializers run before the constructor body, so DBFileName is already set when dir is
	/// taken from it; the name gets a new GUID appended in Create, so every test has its own
	/// folder.
	/// </summary>
	private readonly Sql sql = TestDatabase.Create("PlacesTests");
	/// <summary>
	/// Folder holding the database file; Export writes its XML files here.
	/// </summary>
	private readonly string dir;

	public PlacesTests()
	{
		dir = Path.GetDirectoryName(sql.DBFileName);
		// The field is private and static, so it is set by reflection, and it is set again for
		// every test instance.
		typeof(Brarira.Framework.Application).GetField("_assembly", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, typeof(Port).Assembly);
		// Region 1 lies in sea area 1, so a port in region 1 reports SeaAreaId 1 without setting
		// it.
		sql.ExecuteSQLNonQuery("INSERT INTO SeaArea (Id, Name, SortOrder) VALUES (1, 'Channel', 1)");
		sql.ExecuteSQLNonQuery("INSERT INTO Region (Id, SeaAreaId, Name, SortOrder) VALUES (1, 1, 'Solent', 1)");
	}

	public void Dispose()
	{
		sql.Dispose();
	}

	/// <summary>
	/// Saves a port with harmonic tidal data in region 1; callers use the returned port's Id to
	/// reload it or to make it a chart's standard port.
	/// </summary>
	private static Port NewPort(string name, double latitude, double longitude)
	{
		Port port = new Port();
		port.Name = name;
		port.RegionId = 1;
		port.Position = new Position(latitude, longitude);
		port.Units = "f";
		port.TidalDataType = TidalDataType.Harmonics;
		port.Harmonics.TidalDataSourceId = 3;
		port.Harmonics.MeanLevel = 2.8;
		port.Harmonics.M2Phase = 330;
		port.Harmonics.M2Amplitude = 1.45;
		port.Harmonics.ShallowWater4Amplitude = 0.025;
		port.Save();
		return port;
	}

	/// <summary>
	/// The name is built from the code, so code "nab" gives "Buoy nab", which the export round trip
	/// checks.
	/// </summary>
	private static Waypoint NewWaypoint(string code, double latitude, double longitude)
	{
		Waypoint waypoint = new Waypoint();
		waypoint.Code = code;
		waypoint.Name = "Buoy " + code;
		waypoint.RegionId = 1;
		waypoint.Position = new Position(latitude, longitude);
		waypoint.Save();
		return waypoint;
	}

	[Fact]
	public void PortKeepsFieldsAndHarmonicsUntilDeleted()
	{
		Port port = NewPort("Cowes", 50.76, -1.3);
		Port loaded = new Port(port.Id);
		Assert.Equal("Cowes", loaded.Name);
		Assert.Equal(1, loaded.SeaAreaId);
		Assert.Equal("f", loaded.Units);
		// Latitude is a double, so it is compared to 4 decimal places.
		Assert.Equal(50.76, loaded.Position.Latitude, 4);
		Assert.Equal(TidalDataType.Harmonics, loaded.TidalDataType);
		Assert.Equal(330, loaded.Harmonics.M2Phase);
		Assert.Equal(0.025, loaded.Harmonics.ShallowWater4Amplitude, 4);
		loaded.Delete();
		Assert.Throws<ApplicationException>(() => new Port(port.Id));
		Assert.Equal(0, Sql.DBInt32(sql.ExecuteSQLScalar("SELECT COUNT(*) FROM PortHarmonics")));
	}

	[Fact]
	public void EmptyMandatoryNameIsRefused()
	{
		// The detail pages and Forms.Location check their name boxes this way before saving.
		Brarira.Windows.Forms.TextBox name = new Brarira.Windows.Forms.TextBox();
		name.IsMandatory = true;
		name.Caption = "Name";
		Assert.Equal("Name is a mandatory field", Assert.Throws<Brarira.Windows.Forms.ValidationException>(() => name.Validate()).Message);
		name.Enabled = false;
		// This call has no assertion: the test fails if it throws, so a disabled mandatory box
		// passes while empty.
		name.Validate();
	}

	[Fact]
	public void WaypointCodeIsUniqueAndExportImportsBack()
	{
		Waypoint waypoint = NewWaypoint("nab", 50.67, -0.95);
		Waypoint twin = new Waypoint();
		twin.Code = "NAB";
		twin.RegionId = 1;
		Assert.Equal("Another waypoint already exists with this code.", Assert.Throws<ApplicationException>(() => twin.Save()).Message);

		string file = Path.Combine(dir, "Waypoints.xml");
		waypoint.Export(file);
		// Emptying the table first means the waypoint found afterwards can only have come from the
		// exported file.
		Waypoint.DeleteAll();
		Assert.Equal(0, Sql.DBInt32(sql.ExecuteSQLScalar("SELECT COUNT(*) FROM Waypoint")));
		// As Sql.Import does with each row of the chosen file.
		DataSet data = new DataSet();
		data.ReadXml(file);
		foreach (DataRow row in data.Tables["Waypoint"].Rows)
			sql.ImportRow(data.Tables["Waypoint"], row);
		// Saved as "nab" but looked up as "NAB", so lookup by code also ignores case.
		Waypoint back = new Waypoint("NAB");
		Assert.Equal("Buoy nab", back.Name);
		Assert.Equal(-0.95, back.Position.Longitude, 4);
		// A comment never set comes back as an empty string, not null.
		Assert.Equal("", back.Comments);
	}

	[Fact]
	public void RouteNeedsTwoWaypointsAndKeepsTheirOrder()
	{
		Waypoint a = NewWaypoint("A", 50.7, -1.1);
		Waypoint b = NewWaypoint("B", 50.6, -1.0);
		Route route = new Route();
		// On an empty Route table this gives number 1, asserted after reload.
		route.GetNextNumber();
		route.Name = "Out";
		route.Waypoints.Add(a);
		Assert.Equal("Route must have at least two waypoints.", Assert.Throws<ApplicationException>(() => route.Save()).Message);
		// Inserting B at index 0 makes the order B then A, and reloading must keep that order.
		route.Waypoints.Insert(0, b);
		route.Save();

		Route back = new Route(route.Id);
		Assert.Equal(1, back.Number);
		Assert.Equal("B", ((Waypoint)back.Waypoints[0]).Code);
		Assert.Equal("A", ((Waypoint)back.Waypoints[1]).Code);
		// A waypoint named in a route cannot be deleted; once every route is gone it can, leaving
		// only B, so the count is 1.
		Assert.Equal("Routes reference this waypoint.  Unable to delete.", Assert.Throws<ApplicationException>(() => a.Delete()).Message);
		Route.DeleteAll();
		a.Delete();
		Assert.Equal(1, Sql.DBInt32(sql.ExecuteSQLScalar("SELECT COUNT(*) FROM Waypoint")));
	}

	/// <summary>
	/// The bounds run from 50.5 to 51.0 latitude and from -1.5 to -0.5 longitude: Portsmouth (50.8,
	/// -1.1) and NAB (50.67, -0.95) fall inside, while Dover (51.1, 1.3) lies outside.
	/// </summary>
	private static Chart NewChart(string reference, Port port)
	{
		Chart chart = new Chart();
		chart.Reference = reference;
		chart.Name = "Solent";
		chart.StandardPortId = port.Id;
		chart.MinimumPosition = new Position(50.5, -1.5);
		chart.MaximumPosition = new Position(51.0, -0.5);
		chart.Scale = 75000;
		chart.Save();
		return chart;
	}

	[Fact]
	public void ChartFindsWhatLiesWithinItAndItsImage()
	{
		Port port = NewPort("Portsmouth", 50.8, -1.1);
		NewPort("Dover", 51.1, 1.3);
		NewWaypoint("NAB", 50.67, -0.95);
		Chart chart = NewChart("sc2045", port);
		Chart twin = new Chart();
		twin.Reference = "SC2045";
		// Reference uniqueness also ignores case: "sc2045" exists, so "SC2045" is refused.
		Assert.Equal("Another chart already exists with this reference.", Assert.Throws<ApplicationException>(() => twin.Save()).Message);
		// A port that a chart uses as its standard port cannot be deleted.
		Assert.Equal("Charts reference this standard port.  Unable to delete.", Assert.Throws<ApplicationException>(() => port.Delete()).Message);

		Chart loaded = new Chart(chart.Id);
		Assert.Equal("Portsmouth", loaded.StandardPort.Name);
		// Assert.Single fails unless exactly one port and one waypoint are found, so Dover being
		// left out is checked too.
		Assert.Equal("Portsmouth", ((Port)Assert.Single(loaded.Ports)).Name);
		Assert.Equal("NAB", ((Waypoint)Assert.Single(loaded.Waypoints)).Code);

		// Image is loaded from a bitmap named after the reference in a charts folder under
		// Application.Location; a 40 by 30 bitmap is written there first.
		string image = Path.Combine(Path.Combine(Brarira.Framework.Application.Location, "charts"), "SC2045.bmp");
		Directory.CreateDirectory(Path.GetDirectoryName(image));
		new Bitmap(40, 30).Save(image, System.Drawing.Imaging.ImageFormat.Bmp);
		try
		{
			Assert.Equal(40, loaded.Image.Width);
		}
		finally
		{
			// Removed even if the assertion fails, because the charts folder lies outside the
			// per-test folder.
			File.Delete(image);
		}
	}

	[Fact]
	public void DiamondStreamsSaveUpdateAndExportWithTheChart()
	{
		Port port = NewPort("Portsmouth", 50.8, -1.1);
		Chart chart = NewChart("SC2045", port);
		TidalDiamond diamond = new TidalDiamond();
		diamond.Description = "A";
		diamond.StandardPortId = port.Id;
		diamond.Position = new Position(50.7, -1.2);
		diamond.Save();
		// The stream for hour -6 is linked to the diamond by hand, using the Id the diamond got
		// when saved.
		Stream stream = diamond.GetStream(-6);
		stream.TidalDiamondId = diamond.Id;
		stream.Direction = 45;
		stream.RateSp = 1.5;
		stream.RateNp = 0.8;
		// The first Save inserts the stream; the second updates the same row, so the reload reads
		// RateNp 0.5, not 0.8.
		stream.Save();
		stream.RateNp = 0.5;
		stream.Save();
		diamond.Description = "B";
		diamond.Save();
		TidalDiamond twin = new TidalDiamond();
		twin.Description = "B";
		// Descriptions must be unique: the diamond was renamed to "B", so a new "B" is refused.
		Assert.Equal("Another tidal diamond already exists with this description.", Assert.Throws<ApplicationException>(() => twin.Save()).Message);

		// The diamond at (50.7, -1.2) lies within the chart's bounds, so the chart lists it.
		TidalDiamond back = (TidalDiamond)Assert.Single(new Chart(chart.Id).TidalDiamonds);
		Assert.Equal("B", back.Description);
		Assert.Equal("Portsmouth", back.StandardPortName);
		// Streams holds one entry for each hour from -6 to 6, giving 13, even though only one was
		// saved; hours never saved have Id -1.
		Assert.Equal(13, back.Streams.Count);
		Assert.Equal(45, back.GetStream(-6).Direction);
		Assert.Equal(0.5, back.GetStream(-6).RateNp);
		Assert.Equal(-1, back.GetStream(6).Id);

		string file = Path.Combine(dir, "SC2045.xml");
		chart.Export(file);
		DataSet data = new DataSet();
		data.ReadXml(file);
		Assert.Equal("SC2045", data.Tables["Chart"].Rows[0]["Reference"]);
		Assert.Equal("B", data.Tables["TidalDiamond"].Rows[0]["Description"]);
		// ReadXml without a schema makes every column a string, so Direction is compared with
		// "45".
		Assert.Equal("45", data.Tables["TidalStream"].Rows[0]["Direction"]);
	}

	[Fact]
	public void APageLetGoHandsBackTheSharedToolbar()
	{
		// Main keeps one toolbar per page kind and makes a new page after a cancelled pick list.
		ToolBar toolbar = new ToolBar();
		// The count is read after a second page is built on the same toolbar, so any buttons left
		// over from the disposed page would show up in it.
		new Ixrinex.NavStation.Controls.WaypointDetail(toolbar).Dispose();
		new Ixrinex.NavStation.Controls.WaypointDetail(toolbar);
		Assert.Equal(4, toolbar.Buttons.Count);

		ToolBar tideToolbar = new ToolBar();
		// Tide takes the toolbar by ref and may replace it, so the count is read from whatever
		// tideToolbar refers to afterwards.
		new Ixrinex.NavStation.Controls.Tide(ref tideToolbar).Dispose();
		new Ixrinex.NavStation.Controls.Tide(ref tideToolbar);
		Assert.Equal(8, tideToolbar.Buttons.Count);
	}

	[Fact]
	public void PickListsOfferOnlyAreasAndRegionsHoldingTheItems()
	{
		sql.ExecuteSQLNonQuery("INSERT INTO SeaArea (Id, Name, SortOrder) VALUES (2, 'Biscay', 2)");
		sql.ExecuteSQLNonQuery("INSERT INTO Region (Id, SeaAreaId, Name, SortOrder) VALUES (2, 2, 'Brittany', 1)");
		NewChart("SC2045", NewPort("Portsmouth", 50.8, -1.1));
		Waypoint waypoint = NewWaypoint("NAB", 50.67, -0.95);
		// Moving the waypoint to Brittany puts it in Biscay, so the chart and the waypoint now sit
		// in different sea areas.
		waypoint.RegionId = 2;
		waypoint.Save();
		Assert.Equal(new[] { "Channel" }, Names(Ixrinex.NavStation.Controls.Location.GetValidSeaAreas(Function.Charts)));
		Assert.Equal(new[] { "Biscay" }, Names(Ixrinex.NavStation.Controls.Location.GetValidSeaAreas(Function.Waypoints)));
		Assert.Equal(new[] { "Solent" }, Names(Ixrinex.NavStation.Controls.Location.GetValidRegions(Function.Ports, 1)));
		// No routes exist at all, so Biscay's regions give none for Routes.
		Assert.Empty(Names(Ixrinex.NavStation.Controls.Location.GetValidRegions(Function.Routes, 2)));
	}

	[Fact]
	public void AreaDeleteThatFailsMidwayLeavesEveryRow()
	{
		NewPort("Portsmouth", 50.8, -1.1);
		string[] tables = { "Port", "PortHarmonics", "Region", "SeaArea" };
		// Counts are taken as the raw scalars; Assert.Equal on the two arrays compares them
		// element by element.
		object[] counts = Array.ConvertAll(tables, table => sql.ExecuteSQLScalar("SELECT COUNT(*) FROM " + table));
		// The step after the ports fails: the table it deletes from is gone.
		sql.ExecuteSQLNonQuery("DROP TABLE RouteWaypoint");
		Brarira.Framework.Application.Company = "Ixrinex";
		Brarira.Framework.Application.Title = "NavStation Tests";
		// A sea-area page for Channel, which holds the port just saved.
		Ixrinex.NavStation.Controls.Location area = new Ixrinex.NavStation.Controls.Location(Function.Ports, LocationType.SeaArea);
		area.Id = 1;

		// The deletion is confirmed with OK, and the error that follows is closed.
		TestDatabase.Answering(TestDatabase.PressOrClose("OK"), () => typeof(Ixrinex.NavStation.Controls.Location).GetMethod("cmdDelete_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(area, new object[] { area, EventArgs.Empty }));

		// Every count matches the earlier one, so the ports and harmonics deleted before the
		// failing step were rolled back.
		Assert.Equal(counts, Array.ConvertAll(tables, table => sql.ExecuteSQLScalar("SELECT COUNT(*) FROM " + table)));
		// The connection is out of the failed transaction.
		sql.ExecuteSQLNonQuery("DELETE FROM Region");
	}

	/// <summary>
	/// Reads the Name of every row, then closes the reader; a reader with no rows gives an empty
	/// array.
	/// </summary>
	private static string[] Names(SqlCeDataReader reader)
	{
		ArrayList names = new ArrayList();
		while (reader.Read())
			names.Add(Sql.DBString(reader["Name"]));
		reader.Close();
		return (string[])names.ToArray(typeof(string));
	}
}
