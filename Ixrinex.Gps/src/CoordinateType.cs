namespace Ixrinex.Gps
{
  /// <summary>
  /// Projection type for output NMEA data
  /// </summary>
  public enum CoordinateType
  {
    /// <summary>Universal Transverse Mercator (grid)</summary>
    Utm,
    /// <summary> Ordnance Survey Grid (grid) </summary>
    Osgb
  }
}
