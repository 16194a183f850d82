namespace Ixrinex.Gps
{
  /// <summary>Receiver status</summary>
  public enum ReceiverStatus
  {
    /// <summary>Receiver is switched off</summary>
    Off,
    /// <summary>Data is invalid, and should not be used</summary>
    Warning,
    /// <summary>Receiver has a valid fix</summary>
    OK,
    /// <summary>Receiver does not have a valid fix</summary>
    BadFix,
    /// <summary>GPS mode has been enabled</summary>
    GPS,
    /// <summary>DGPS mode has been enabled</summary>
    DGPS
  }
}
