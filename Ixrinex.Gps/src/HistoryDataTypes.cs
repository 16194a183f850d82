namespace Ixrinex.Gps
{
  /// <summary>
  /// Parameters whose history is recorded.
  /// </summary>
  public enum HistoryDataTypes
  {
    /// <summary>Speed through the water from the log, or estimated from speed over ground</summary>
    BoatSpeed,
    /// <summary>Speed of the vessel over ground.</summary>
    SpeedOverGround,
    /// <summary>Depth below transducer for this epoch</summary>
    Depth,
    /// <summary>Wind speed relative to earth</summary>
    WindSpeedTrue,
    /// <summary>Wind speed relative to boat</summary>
    WindSpeedApparent
  }
}
