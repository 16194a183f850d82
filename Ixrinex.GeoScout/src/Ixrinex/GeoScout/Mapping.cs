/*
 * Defines two ApplicationException subclasses, each with the usual three constructors, so callers
 * can catch mapping failures by type. GetUtmMapTilesFromWeb throws InvalidRegionException when a
 * position lies outside every region it can map.
 */
using System;

namespace Ixrinex.GeoScout
{
    public class InvalidRegionException : ApplicationException
    {
        #region Constructors
        public InvalidRegionException()
        {
        }

        public InvalidRegionException(string Message)
            : base(Message)
        {
        }

        public InvalidRegionException(string Message, Exception Inner)
            : base(Message, Inner)
        {
        }
        #endregion
    }

    public class MapTooLargeException : ApplicationException
    {
        #region Constructors
        public MapTooLargeException()
        {
        }

        public MapTooLargeException(string Message)
            : base(Message)
        {
        }

        public MapTooLargeException(string Message, Exception Inner)
            : base(Message, Inner)
        {
        }
        #endregion
    }
}
