using System;

namespace Ixrinex.GeoScout
{
    /// <summary>
    /// Delegate representing a method to handle an event raised by a <code>Cache</code> instance.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">A <code>CacheEventArgs</code> containing the data related to the event.</param>
    public delegate void CacheEventHandler(object sender, CacheEventArgs e);
}
