using System;
using Brarira.Framework;
using System.Data.Common;

namespace Ixrinex.GeoScout
{
    /// <summary>
    /// A Class representing a TravelBug associated with a CacheLog
    /// </summary>
    public class CacheLogTB
    {
        private int _travelBugId;
        private int _type;
        private bool _isMatched;
        private TravelBug _travelBug;


        /// <summary>
        /// A base constructor for the CacheLogTB
        /// </summary>
        public CacheLogTB()
            : base()
        {
        }

        /// <summary>
        /// A property for the Id of the CachLogTB class
        /// </summary>
        public int TravelBugId
        {
            get { return (_travelBugId); }
            set { _travelBugId = value; }
        }

        /// <summary>
        /// A property for the LogType of the CachLogTB class
        /// </summary>
        public LogType Type
        {
            // The raw int is stored, so a value with no matching LogType member is returned as
            // that number unchanged.
            get { return ((LogType)Enum.ToObject(typeof(LogType), _type)); }
            set { _type = (int)value; }
        }

        /// <summary>
        /// A property for the Text of the CachLogTB class
        /// </summary>
        public string Text
        {
            get
            {
                switch (Type)
                {
                    case LogType.Placed:
                        return (Resources.mPlaced);
                    case LogType.Visited:
                        return (Resources.mDiscovered);
                    default:
                        return (string.Empty);
                }
            }
        }

        /// <summary>
        /// A property for the IsMatched of the CachLogTB class
        /// </summary>
        public bool IsMatched
        {
            get { return (_isMatched); }
            set { _isMatched = value; }
        }

        /// <summary>
        /// A property for the TravelBug of the CachLogTB class
        /// </summary>
        public TravelBug TravelBug
        {
            get
            {
                // The TravelBug is built from TravelBugId on first access. Changing TravelBugId
                // afterwards does not reload it.
                if (_travelBug == null)
                {
                    _travelBug = new TravelBug(TravelBugId);
                }
                return (_travelBug);
            }
        }
    }
}
