#region Using Directives



#endregion

namespace Ixrinex.NavStation.Controls
{
    /// <summary>
    /// The arguments that should be passed back when a function is selected by the user.
    /// </summary>
    public class SelectionEventArgs
    {
        /// <summary>
        /// Assigned only here in the constructor, so the selection stays fixed for the life of
        /// these arguments.
        /// </summary>
        private Function _selection;

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="selection">The function selected by the user.</param>
        public SelectionEventArgs(Function selection)
        {
            // A null selection is stored as given and later returned by Selection.
            _selection = selection;
        }

        /// <summary>
        /// Gets the selected function.
        /// </summary>
        public Function Selection
        {
            get
            {
                return _selection;
            }
        }
    }
}
