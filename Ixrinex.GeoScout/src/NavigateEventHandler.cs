using System;

namespace Ixrinex.GeoScout
{
    /// <summary>
    /// Delegate representing a method to handle an event raised by a class implementing the
    /// <code>INavigateable</code> interface.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">A <code>NavigateEventArgs</code> containing the data related to the event.</param>
    public delegate void NavigateEventHandler(object sender, NavigateEventArgs e);
}
