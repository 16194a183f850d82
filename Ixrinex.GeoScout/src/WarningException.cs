using System;

using Brarira.Framework;
using Ixrinex.Gps;
using Ixrinex.TiledMaps;

namespace Ixrinex.GeoScout 
{
    /// <summary>
    /// An exception that signals a warning rather than an ordinary failure
    /// </summary>
    public class WarningException : ApplicationException
    {
        /// <summary>
        /// The constructor for a WarningException
        /// </summary>
        public WarningException() : base()
        {
        }

        /// <summary>
        /// The constructor for a WarningException with a message
        /// </summary>
        /// <param name="Message">The warning text to display</param>
        public WarningException(string Message) : base(Message)
        {
        }

        /// <summary>
        /// The constructor for a WarningException with a message and an inner exception
        /// </summary>
        /// <param name="Message">The warning text to display</param>
        /// <param name="Inner">The inner exception structure</param>
        public WarningException(string Message, Exception Inner) : base(Message, Inner)
        {
        }
    }
}
