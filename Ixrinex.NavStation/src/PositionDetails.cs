// Ixrinex.Gps.Position (Ixrinex.Gps/src/Position.cs, built into the Ixrinex.Gps library) is NavStation's
// position class too; bare Position in NavStation's code means that class.
global using Position = Ixrinex.Gps.Position;

namespace Ixrinex.NavStation
{
	using System;
	using System.Data.SqlServerCe;
	using Brarira.Data;
	using Brarira.Framework;

	/// <summary>
	/// The part of Position that reads NavStation's database, called as position.Details(chartId).
	/// </summary>
	public static class PositionDetails
	{
		/// <summary>
		/// Builds a text of the position and, one line each, the ports, waypoints and tidal
		/// diamonds whose coordinates lie within 0.03 of its latitude and longitude.
		/// </summary>
		public static string Details(this Position position, int chartId)
		{
			string details = position.ToString();

			// The search area is a box, not a circle: latitude 50.10 gives 50.07 to 50.13, and
			// longitude is treated the same way.
			SqlCeCommand cmd = Application.DataAccess.SQLCommand(
				@"SELECT Port.Name
				FROM Port
				WHERE Port.Latitude >= " + Sql.SQLNumber(position.Latitude - 0.03) +
				" AND Port.Latitude <= " + Sql.SQLNumber(position.Latitude + 0.03) +
				" AND Port.Longitude >= " + Sql.SQLNumber(position.Longitude - 0.03) +
				" AND Port.Longitude <= " + Sql.SQLNumber(position.Longitude + 0.03));
			SqlCeDataReader rdr = cmd.ExecuteReader();
			// Each matching row adds one line, and when no row matches, details stays as it was.
			while (rdr.Read()) {
				details += "\nPort: " + Sql.DBString(rdr["Name"]);
			}
			rdr.Close();

			cmd = Application.DataAccess.SQLCommand(
				@"SELECT Waypoint.GPSCode, Waypoint.Name
				FROM Waypoint
				WHERE Waypoint.Latitude >= " + Sql.SQLNumber(position.Latitude - 0.03) +
				" AND Waypoint.Latitude <= " + Sql.SQLNumber(position.Latitude + 0.03) +
				" AND Waypoint.Longitude >= " + Sql.SQLNumber(position.Longitude - 0.03) +
				" AND Waypoint.Longitude <= " + Sql.SQLNumber(position.Longitude + 0.03));
			rdr = cmd.ExecuteReader();
			while (rdr.Read()) {
				// The GPS code is set in brackets before the name, as in "Waypoint: (code) name".
				details += "\nWaypoint: (" + Sql.DBString(rdr["GPSCode"]) + ") " +
					Sql.DBString(rdr["Name"]);
			}
			rdr.Close();

			// Only diamonds sharing the chart's standard port are listed, so an unknown chartId
			// yields no diamond lines.
			cmd = Application.DataAccess.SQLCommand(
				@"SELECT TidalDiamond.Description
				FROM Chart INNER JOIN TidalDiamond ON Chart.StandardPortId = TidalDiamond.StandardPortId
				WHERE Chart.Id = " + chartId + 
				" AND TidalDiamond.Latitude >= " + Sql.SQLNumber(position.Latitude - 0.03) +
				" AND TidalDiamond.Latitude <= " + Sql.SQLNumber(position.Latitude + 0.03) +
				" AND TidalDiamond.Longitude >= " + Sql.SQLNumber(position.Longitude - 0.03) +
				" AND TidalDiamond.Longitude <= " + Sql.SQLNumber(position.Longitude + 0.03));
			rdr = cmd.ExecuteReader();
			while (rdr.Read()) {
				details += "\nTidal Diamond: " + Sql.DBString(rdr["Description"]);
			}
			rdr.Close();
			rdr.Dispose();

			// Lines are separated by "\n" and always follow the position text, in the order ports,
			// waypoints, then tidal diamonds.
			return details;
		}
	}
}
