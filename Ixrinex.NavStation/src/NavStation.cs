/*
 * Declares the enumerations the navigation program shares for its functions, GPS links, tide data,
 * locations, position parts and toolbar pictures. Most give their members explicit numbers, so
 * those values hold even if members are reordered.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Data.SqlServerCe;

using Brarira.Data;
using Brarira.Framework;

namespace Ixrinex.NavStation
{
	#region /// Enum: Function

	/// <summary>
	/// Members run from 0 to 11 with no gaps.
	/// </summary>
	public enum Function
	{
		Select = 0,
		Tides = 1,
		Gps = 2,
		Planner = 3,
		Logbook = 4,
		Costs = 5,
		Tasks = 6,
		Ports = 7,
		Waypoints = 8,
		Routes = 9,
		Charts = 10,
		Exit = 11
	}

	#endregion

	#region /// Enum: GpsType

	/// <summary>
	/// Numbering starts at 1, so a default GpsType of 0 matches no named member; TidalDataType and
	/// TideState do the same.
	/// </summary>
	public enum GpsType
	{
		Other = 1,
		Garmin = 2,
		Tripmate = 3
	}

	#endregion

	#region /// Enum: GarminRefresh

	public enum GarminRefresh
	{
		FromGps = 0,
		ToGps = 1
	}

	#endregion

	#region /// Enum: TidalDataType

	public enum TidalDataType
	{
		Harmonics = 1,
		Secondary = 2,
		None = 3
	}

	#endregion

	#region /// Enum: TideState

	public enum TideState
	{
		Rising = 1,
		Falling = 2,
		Slack = 3
	}

	#endregion

	#region /// Enum: LocationType

	/// <summary>
	/// No explicit values, so SeaArea is 0 and Region is 1.
	/// </summary>
	public enum LocationType
	{
		SeaArea,
		Region
	}

	#endregion

	#region /// Enum: PositionComponent

	public enum PositionComponent
	{
		Latitude,
		Longitude
	}

	#endregion

	#region /// Enum: ToolBarImage

	/// <summary>
	/// Values are consecutive from 0 to 24.
	/// </summary>
	public enum ToolBarImage
	{
		Curve = 0,
		Table = 1,
		Previous = 2,
		Next = 3,
		Calendar = 4,
		Find = 5,
		New = 6,
		Start = 7,
		Stop = 8,
		Diamond = 9,
		Repeater = 10,
		Nmea = 11,
		Save = 12,
		Delete = 13,
		Goto = 14,
		Chart = 15,
		Close = 16,
		Points = 17,
		Zoom = 18,
		Refresh = 19,
		Port = 20,
		Logbook = 21,
		Cost = 22,
		Trend = 23,
		Pie = 24
	}

	#endregion
}
