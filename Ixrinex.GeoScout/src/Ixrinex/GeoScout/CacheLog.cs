/*
 * Holds one log entry for a cache: ids, finder, date, log type and text, plus a Url built from
 * Settings.CacheLogUrl and the log id. A new instance starts with -1 ids, DateTime.MinValue and
 * CacheLogType.Unknown, so unset values can be told apart from real ones.
 */
using System;

namespace Ixrinex.GeoScout
{
    public class CacheLog
    {
        #region Fields
        private int _id;
        private string _cacheCode;
        private int _finderId;
        private string _finder;
        private DateTime _date;
        private CacheLogType _type;
        private string _text;
        #endregion

        #region Constructors
        public CacheLog()
        {
            Initialise();
        }

        private void Initialise()
        {
            _id = -1;
            _finderId = -1;
            _date = DateTime.MinValue;
            _type = CacheLogType.Unknown;
        }
        #endregion

        #region Properties
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public string CacheCode
        {
            get { return _cacheCode; }
            set { _cacheCode = value; }
        }

        public int FinderId
        {
            get { return _finderId; }
            set { _finderId = value; }
        }

        public string Finder
        {
            get { return _finder; }
            set { _finder = value; }
        }

        public DateTime Date
        {
            get { return _date; }
            set { _date = value; }
        }

        public CacheLogType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        public string Url
        {
            // With the default id the query becomes "?LID=-1", so Id must be set before the link
            // is useful.
            get { return Settings.CacheLogUrl + "?LID=" + _id.ToString(); }
        }
        #endregion
    }
}
