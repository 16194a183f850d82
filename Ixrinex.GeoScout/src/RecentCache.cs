namespace Ixrinex.GeoScout
{
    /// <summary>
    /// Defines a recent cache object.
    /// </summary>
    public struct RecentCache
    {
        public int Id;
        public string Code;
        public string Name;
        private Cache _cache;

        /// <summary>
        /// Gets an actually <see cref="Ixrinex.GeoScout.Cache"/> object what is represented by this struct.
        /// </summary>
        public Cache Cache
        {
            get
            {
                // The loaded record stays in this struct value only, so copies taken before the
                // first access each load their own Cache.
                if (_cache == null)
                    _cache = new Cache(Id);
                return _cache;
            }
        }
    }
}
