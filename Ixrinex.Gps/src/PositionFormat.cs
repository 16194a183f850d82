namespace Ixrinex.Gps
{
  /// <summary>
  /// Presentation of lat/long coordinates
  /// </summary>
  public enum PositionFormat
  {
    /// <summary>Degrees / decimal minutes</summary>
    DegreesDecimalMinutes = 1,
    /// <summary>Pure decimal </summary>
    DecimalDegrees = 2,
    /// <summary>Degrees Minutes seconds</summary>
    DegreesMinutesSeconds = 3
  }
}
