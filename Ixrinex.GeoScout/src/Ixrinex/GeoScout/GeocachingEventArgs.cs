namespace Ixrinex.GeoScout
{
#if GEOSCOUT_1X // GeoScout builds the newer CacheEventArgs and TravelBugEventArgs; of this file only NavigateEventArgs
    /// <summary>
    /// Carries the cache concerned by a cache-related event.
    /// </summary>
    public class CacheEventArgs
    {
        #region Fields
        private Cache _cache;
        #endregion

        #region Constructors
        public CacheEventArgs(Cache cache)
        {
            _cache = cache;
        }
        #endregion

        #region Properties
        public Cache Cache
        {
            get { return _cache; }
        }
        #endregion
    }

    /// <summary>
    /// Carries the travel bug concerned by a travel bug event.
    /// </summary>
    public class TravelBugEventArgs
    {
        #region Fields
        private TravelBug _travelBug;
        #endregion

        #region Constructors
        public TravelBugEventArgs(TravelBug travelBug)
        {
            _travelBug = travelBug;
        }
        #endregion

        #region Properties
        public TravelBug TravelBug
        {
            get { return _travelBug; }
        }
        #endregion
    }
#endif

    /// <summary>
    /// Carries the position to navigate to.
    /// </summary>
    public class NavigateEventArgs
    {
        #region Fields
        private Ixrinex.Gps.Position _position;
        #endregion

        #region Constructors
        public NavigateEventArgs(Ixrinex.Gps.Position position)
        {
            _position = position;
        }
        #endregion

        #region Properties
        public Ixrinex.Gps.Position Position
        {
            get { return _position; }
        }
        #endregion
    }
}
