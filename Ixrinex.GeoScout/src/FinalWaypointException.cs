/*
 * Declares an exception type that derives from WarningException, with parameterless, message and
 * message-plus-inner constructors that all forward to the base class.
 */
using System;
using System.ComponentModel;

namespace Ixrinex.GeoScout
{
    /// <summary>
    /// Because it derives from WarningException, any handler that catches WarningException also
    /// catches this type.
    /// </summary>
    public class FinalWaypointException : WarningException
    {
        public FinalWaypointException()
        {
        }

        public FinalWaypointException(String Message)
            : base(Message)
        {
        }

        public FinalWaypointException(String Message, Exception Inner)
            : base(Message, Inner)
        {
        }
    }
}
