/*
 * Carries one Cache object, set once at construction and readable but not replaceable afterwards.
 */
using Ixrinex.GeoScout;

namespace Ixrinex.GeoScout
{
    #region Event Arguments


    public class CacheEventArgs
    {
        private Cache _cache;

        public CacheEventArgs(Cache cache)
        {
            this._cache = cache;
        }

        public Cache Cache
        {
            get { return _cache; }
        }
    }
    #endregion
}
