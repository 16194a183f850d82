using System;

namespace Ixrinex.GeoScout
{
    /// <summary>
    /// Delegate representing a method to handle an event raised by a <code>TravelBug</code> instance.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">A <code>TravelBugEventArgs</code> containing the data related to the event.</param>
    public delegate void TravelBugEventHandler(object sender, TravelBugEventArgs e);
}
