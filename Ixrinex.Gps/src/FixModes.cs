namespace Ixrinex.Gps
{
  /// <summary>
  /// Fix mode reported by the receiver
  /// </summary>
  public enum FixModes
  {
    /// <summary>No fix available</summary>
    NotApplicable = 1,
    /// <summary>Two dimensional fix</summary>
    TwoDimensional = 2,
    /// <summary>Three dimensional fix</summary>
    ThreeDimensional = 3
  }
}
