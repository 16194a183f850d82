namespace Ixrinex.Gps
{
  /// <summary>
  /// Position component
  /// </summary>
  public enum PositionComponent
  {
    /// <summary>Position is latitude</summary>
    Latitude,
    /// <summary>Position is longitude</summary>
    Longitude
  }
}
