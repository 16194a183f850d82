/*
 * BaseLog is the abstract base for log entries tied to a cache. It holds the shared fields, loads
 * them from a reader row, and maps the stored log type number to LogType, a field-note label and
 * an image index. Subclasses supply Url, Save, Delete and Send, and can extend Initialise and
 * LoadData, which the constructors call in that order. Cache loads lazily from CacheId the first
 * time it is read.
 */
using System;
using System.Data.Common;

namespace Ixrinex.GeoScout
{
    public abstract class BaseLog
    {
        /// <summary>
        /// Protected so derived classes can write it; -1 means the log is not stored yet.
        /// </summary>
        protected int _id;

        /// <summary>
        /// Kept as a raw number; Type converts it to and from LogType.
        /// </summary>
        private int _logType;

        private string _by;

        private DateTime _date;

        private int _cacheId;

        private string _notes;

        private bool _sendRequired;

        private Cache _cache;

        public abstract string Url
        {
            get;
        }

        public abstract void Save();

        public abstract void Delete();

        public abstract void Send();

        /// <summary>
        /// Initialise is virtual, so a derived override runs here, before the derived constructor
        /// body.
        /// </summary>
        public BaseLog()
        {
            Initialise();
        }

        /// <summary>
        /// Calls Initialise before LoadData so that any column a derived LoadData does not set
        /// keeps its default.
        /// </summary>
        internal BaseLog(DbDataReader rdr)
        {
            Initialise();
            LoadData(rdr);
        }

        protected virtual void Initialise()
        {
            _id = -1;
            _logType = 0;
            _by = string.Empty;
            _date = DateTime.MinValue;
            _cacheId = -1;
            _notes = string.Empty;
            _sendRequired = false;
        }

        protected virtual void LoadData(DbDataReader rdr)
        {
            _id = Brarira.Framework.Data.DBIdentity(rdr[StringTable.DecodeString(-2072768367)]);
            _logType = Brarira.Framework.Data.DBIdentity(rdr[StringTable.DecodeString(-2072765087)]);
            _by = Brarira.Framework.Data.DBString(rdr[StringTable.DecodeString(-2072765071)]);
            _date = Brarira.Framework.Data.DBDate(rdr[StringTable.DecodeString(-2072765064)]);
            _cacheId = Brarira.Framework.Data.DBIdentity(rdr[StringTable.DecodeString(-2072768170)]);
            _notes = Brarira.Framework.Data.DBString(rdr[StringTable.DecodeString(-2072765115)]);
            _sendRequired = Brarira.Framework.Data.DBBool(rdr[StringTable.DecodeString(-2072765103)]);
        }

        public int Id
        {
            get
            {
                return _id;
            }
        }

        public DateTime Date
        {
            get
            {
                return _date;
            }
            set
            {
                _date = value;
            }
        }

        public string By
        {
            get
            {
                return _by;
            }
            set
            {
                _by = value;
            }
        }

        public LogType Type
        {
            get
            {
                // Enum.ToObject accepts numbers with no named member, so an unexpected stored
                // value becomes an unnamed LogType instead of throwing.
                return (LogType)Enum.ToObject(typeof(LogType), _logType);
            }
            set
            {
                _logType = (int)value;
            }
        }

        /// <summary>
        /// Only five types have a label. Any other type, such as Grabbed, throws
        /// InvalidOperationException, so callers must filter by type first.
        /// </summary>
        public string FieldNoteType
        {
            get
            {
                switch (Type)
                {
                    case LogType.Found:
                        return StringTable.DecodeString(-2072765146);
                    case LogType.NotFound:
                        return StringTable.DecodeString(-2072765129);
                    case LogType.NeedsMaintenance:
                        return StringTable.DecodeString(-2072765174);
                    case LogType.NeedsArchive:
                        return StringTable.DecodeString(-2072764958);
                    case LogType.Note:
                        return StringTable.DecodeString(-2072764939);
                    default:
                        throw new global::System.InvalidOperationException(StringTable.DecodeString(-2072764988));
                }
            }
        }

        /// <summary>
        /// The listed types have fixed indices. Any other type uses the stored number minus one: a
        /// stored 2 gives 1, and the default 0 gives -1.
        /// </summary>
        public int ImageIndex
        {
            get
            {
                switch (Type)
                {
                    case LogType.Grabbed:
                        return 5;
                    case LogType.Disabled:
                        return 7;
                    case LogType.Enabled:
                        return 11;
                    case LogType.NeedsMaintenance:
                        return 14;
                    case LogType.Maintenance:
                        return 15;
                    case LogType.CoordUpdate:
                        return 16;
                    case LogType.Discovered:
                        return 17;
                    case LogType.Visited:
                        return 18;
                }
                return _logType - 1;
            }
        }

        public string Notes
        {
            get
            {
                return _notes;
            }
            set
            {
                _notes = value;
            }
        }

        public bool SendRequired
        {
            get
            {
                return _sendRequired;
            }
            set
            {
                _sendRequired = value;
            }
        }

        /// <summary>
        /// Setting this does not clear _cache, so a Cache already loaded keeps being returned.
        /// </summary>
        public int CacheId
        {
            get
            {
                return _cacheId;
            }
            set
            {
                _cacheId = value;
            }
        }

        /// <summary>
        /// Builds Cache from _cacheId once, on first read, then reuses the same object.
        /// </summary>
        public Cache Cache
        {
            get
            {
                if (_cache == null)
                {
                    _cache = new Cache(_cacheId);
                }
                return _cache;
            }
        }
    }
}
