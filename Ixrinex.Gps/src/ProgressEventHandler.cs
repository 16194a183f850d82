using System;

namespace Ixrinex.Gps
{
  /// <summary>
  /// Progress event triggered during transmission of data from the GPS (eg waypoints)
  /// </summary>
  public delegate void ProgressEventHandler(object sender, ProgressEventArgs e);
}
