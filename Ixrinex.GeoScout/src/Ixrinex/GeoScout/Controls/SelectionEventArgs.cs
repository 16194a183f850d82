using System;

namespace Ixrinex.GeoScout.Controls
{
    /// <summary>
    /// A delegate type for hooking up changes to compasses that 
    /// report selection.
    /// </summary>
    /// <param name="sender">The Compass that sent the SelectionChanged event</param>
    /// <param name="e">The event args</param>
    public delegate void SelectionEventHandler(Object sender, SelectionEventArgs e);
}
