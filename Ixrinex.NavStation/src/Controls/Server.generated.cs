/*
 * Declares a selection event handler delegate, with missing-XML-comment warnings (1591) suppressed
 * around it.
 */
#pragma warning disable 1591

namespace Ixrinex.NavStation.Controls {
    /// <summary>
    /// Handlers receive the raising object and its SelectionEventArgs.
    /// </summary>
    public delegate void SelectionEventHandler(object sender, SelectionEventArgs e);
}

#pragma warning restore 1591
