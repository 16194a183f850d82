using System;

namespace Ixrinex.Gps
{
  /// <summary>
  /// Place (position with spatal information) stored on a GPS
  /// </summary>
  public class Waypoint
  {
    /// <summary>
    /// GPS waypoint type.  Standalone waypoints (Type 0) are for POIs etc, and Route waypoints
    /// (Type 1) are for stored routes (eg tracks)
    /// </summary>
    public enum GarminWaypointType
    {
      Standalone = 0,
      Route = 1
    }

    /// <summary> GPS Waypoint type</summary>
    public GarminWaypointType Type;
    /// <summary> GPS Waypoint latitude (WGS 84)</summary>
    public double Latitude;
    /// <summary> GPS Waypoint longitude (WGS 84)</summary>
    public double Longitude;
    /// <summary> GPS Waypoint icon</summary>
    public int IconType;
    /// <summary> GPS Waypoint id</summary>
    private string _code;
    /// <summary> GPS Waypoint id</summary>
    public string Code
    {
      // Throws NullReferenceException if Code was never set. The setter also throws on null.
      get { return _code.ToUpper(); }
      // Stored upper-cased in the current culture, so codes that differ only in case become equal.
      set { _code = value.ToUpper(); }
    }
    private string _name;
    /// <summary> GPS Waypoint name</summary>
    public string Name
    {
      get { return _name == null ? null : _name.ToUpper(); }
      set { _name = value.ToUpper(); }
    }
  }
}
