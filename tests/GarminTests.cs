using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using Ixrinex.Gps;
using Xunit;

/// <summary>
/// Garmin transfers (Ixrinex.Gps.Garmin, 9600 8N1 on COMn:) to the stand-in Garmin unit in
/// stubs/garmin-device, which sits on a pseudo-terminal, keeps what it is sent and sends it back
/// when asked.
/// </summary>
public class GarminTests : IDisposable
{
	readonly Process _device;
	readonly Garmin _garmin = new Garmin();

	public GarminTests()
	{
		ProcessStartInfo start = new ProcessStartInfo("python3", "\"" + DevicePath() + "\"");
		start.UseShellExecute = false;
		start.RedirectStandardOutput = true;
		_device = Process.Start(start);
		// The device prints the pseudo-terminal it sits on; COM9: opens it.
		Environment.SetEnvironmentVariable("COM9", _device.StandardOutput.ReadLine());
		_garmin.CommPort = 9;
	}

	public void Dispose()
	{
		_device.Kill();
		_device.Dispose();
	}

	static string DevicePath([CallerFilePath] string here = "")
	{
		return Path.Combine(Path.GetDirectoryName(here), "..", "stubs", "garmin-device", "garmin_device.py");
	}

	static Waypoint NewWaypoint(string code, double latitude, double longitude, string name, int icon)
	{
		Waypoint waypoint = new Waypoint();
		waypoint.Code = code;
		waypoint.Latitude = latitude;
		waypoint.Longitude = longitude;
		waypoint.Name = name;
		waypoint.IconType = icon;
		return waypoint;
	}

	static void AssertSame(Waypoint expected, Waypoint actual)
	{
		Assert.Equal(expected.Code, actual.Code);
		Assert.Equal(expected.Name, actual.Name);
		Assert.Equal(expected.Latitude, actual.Latitude, 6);
		Assert.Equal(expected.Longitude, actual.Longitude, 6);
		Assert.Equal(expected.IconType, actual.IconType);
	}

	[Fact]
	public void WaypointsSentToTheGpsComeBackThroughGet()
	{
		// The second position's semicircles hold a DLE byte (latitude 1059f323, longitude
		// 10f559ff), which the unit sends doubled.
		ArrayList sent = new ArrayList();
		sent.Add(NewWaypoint("HAMBLE", 50.8575, -1.3117, "Hamble Point", 8));
		sent.Add(NewWaypoint("NAB", 50.5555, -0.9121, "Nab Tower", 18));
		_garmin.SendWaypoints(sent);

		ArrayList received = _garmin.GetWaypoints();

		Assert.Equal(2, received.Count);
		AssertSame((Waypoint)sent[0], (Waypoint)received[0]);
		AssertSame((Waypoint)sent[1], (Waypoint)received[1]);
	}

	[Fact]
	public void RouteSentToTheGpsComesBackThroughGet()
	{
		Route route = new Route();
		route.Number = 3;
		route.Name = "Solent West";
		route.Waypoints.Add(NewWaypoint("HAMBLE", 50.8575, -1.3117, "Hamble Point", 0));
		route.Waypoints.Add(NewWaypoint("YARMTH", 50.7070, -1.5003, "Yarmouth", 0));
		ArrayList sent = new ArrayList();
		sent.Add(route);
		_garmin.SendRoutes(sent);

		ArrayList received = _garmin.GetRoutes();

		Route back = (Route)Assert.Single(received);
		Assert.Equal(3, back.Number);
		Assert.Equal("SOLENT WEST", back.Name);
		Assert.Equal(2, back.Waypoints.Count);
		AssertSame((Waypoint)route.Waypoints[0], (Waypoint)back.Waypoints[0]);
		AssertSame((Waypoint)route.Waypoints[1], (Waypoint)back.Waypoints[1]);
	}

	[Fact]
	public void NamesLongerThanTheUnitHoldsAreCutToItsFields()
	{
		// A waypoint name has 40 characters on the unit, a route name 19 and its end.
		ArrayList sent = new ArrayList();
		sent.Add(NewWaypoint("HAMBLE", 50.8575, -1.3117, "Hamble Point marina entrance, east side pile", 8));
		_garmin.SendWaypoints(sent);
		Assert.Equal("HAMBLE POINT MARINA ENTRANCE, EAST SIDE", ((Waypoint)Assert.Single(_garmin.GetWaypoints())).Name);

		Route route = new Route();
		route.Number = 4;
		route.Name = "Solent West via the Needles Channel";
		route.Waypoints.Add(NewWaypoint("HAMBLE", 50.8575, -1.3117, "Hamble Point", 0));
		route.Waypoints.Add(NewWaypoint("YARMTH", 50.7070, -1.5003, "Yarmouth", 0));
		sent = new ArrayList();
		sent.Add(route);
		_garmin.SendRoutes(sent);
		Assert.Equal("SOLENT WEST VIA THE", ((Route)Assert.Single(_garmin.GetRoutes())).Name);
	}
}
