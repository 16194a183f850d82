namespace Ixrinex.Gps
{
  /// <summary>Event triggered for NMEA events</summary>
  public delegate void NmeaEventHandler(object sender, NmeaEventArgs e);
}
