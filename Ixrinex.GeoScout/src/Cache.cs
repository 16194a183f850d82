/*
 * Holds one geocache record and moves it between the program database, GPX and LOC files and the
 * cache web pages, together with its logs, waypoints, attributes, spoiler images, travel bugs and
 * map tiles. LoadFromReader fills the fields from a row, and Save inserts or updates that row,
 * taking the new id on insert. Imports reuse one instance for many caches: each looks up a code
 * with Initialise, which resets the fields first and throws DataNotFoundException when no row
 * matches, then reads its source and calls Save. Child data needs Id, so the import and web paths
 * save first. Long jobs report through Progress.
 */
using System;
using System.IO;
using System.Data;
using System.Data.Common;
using System.Xml;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

using Ixrinex.Gps;
using Ixrinex.TiledMaps;
using Brarira.Framework;
using Brarira.Web;
using ProgressBar = Brarira.Framework.ProgressBar;
using ProgressEventHandler = Brarira.Framework.ProgressEventHandler;
using ProgressEventArgs = Brarira.Framework.ProgressEventArgs;
using BrariraProgram = Brarira.Framework.Program;
using BrariraCeProgram = Brarira.Framework.CE.Program;

namespace Ixrinex.GeoScout
{
	/// <summary>
	/// Cache
	/// </summary>
	public partial class Cache
	{
		#region private member variables
		/// <summary>
		/// -1 until the record has been loaded or inserted; Save chooses insert or update by it,
		/// and the Type setter only adjusts Status while it is -1.
		/// </summary>
		int _id;
		/// <summary>
		/// -1 means none, and Save writes it as DBNull.
		/// </summary>
		int _groundspeakId;
		/// <summary>
		/// Read back as empty through Guid when it equals Strings.GuidBlank; Save tests this field
		/// directly and writes an empty value as DBNull.
		/// </summary>
		string _guid;
		string _code;
		string _name;
		string _owner;
		bool _isMine;
		string _shortDescription;
		string _longDescription;
		bool _available;
		bool _archived;
		string _comments;
		string _url;
		string _hints;
		/// <summary>
		/// Posted coordinates; Save writes these, not the final ones, to the latitude and longitude
		/// columns.
		/// </summary>
		Position _position;
		/// <summary>
		/// Both null and 0,0 mean no final position; the FinalPosition accessors turn 0,0 into
		/// null.
		/// </summary>
		Position _finalPosition;
		/// <summary>
		/// Difficulty and terrain use double.MinValue as the no-rating marker that Save writes as
		/// DBNull; Init starts them at 0, which is stored as 0.
		/// </summary>
		double _difficulty;
		double _terrain;
		DateTime _dateHidden;
		/// <summary>
		/// Status, type and size are kept as ints so database ids load directly; the typed
		/// properties convert with Enum.ToObject, which also accepts numbers that are not defined
		/// in the enum.
		/// </summary>
		int _status;
		DateTime _dateStatusChanged;
		DateTime _dateRefreshed;
		int _type;
		int _size;
		/// <summary>
		/// -1 means no category; the imports only fill it in while it is still -1, so an existing
		/// category is kept.
		/// </summary>
		int _categoryId;
		/// <summary>
		/// Number of caches saved by the last Import or ImportFromWeb run; Init does not reset it,
		/// so the count survives the Initialise call made for each cache during an import.
		/// </summary>
		int _importCount;
        /// <summary>
        /// Parsed from the puzzle block inside the stored comments; stays null unless that block
        /// held XML or the Puzzle property created an empty one.
        /// </summary>
        Puzzle _puzzle;

        /// <summary>
        /// Raised through OnProgress at each status step of the import, web and maintenance jobs;
        /// most jobs reuse one ProgressEventArgs object and change its StatusMessage between
        /// raises.
        /// </summary>
        public event ProgressEventHandler Progress;
		#endregion

		#region constructors
        /// <summary>
        /// Starts as an unsaved cache with the Init defaults and touches no database.
        /// </summary>
        public Cache()
		{
			Init();
		}

		/// <summary>
		/// Loads the row for this id and throws DataNotFoundException when there is none.
		/// </summary>
		public Cache(int id)
		{
            Initialise(id, string.Empty);
		}

		/// <summary>
		/// Loads by code with -1 as the id; throws DataNotFoundException when no row is found.
		/// </summary>
		public Cache(string code)
		{
            Initialise(-1, code);
		}

        /// <summary>
        /// Used by GetCaches for each row. The reader must already be positioned on a row, because
        /// LoadFromReader reads its columns without calling Read.
        /// </summary>
        internal Cache(DbDataReader r)
		{
			Init();
			LoadFromReader(r);
		}
		#endregion
        
        #region public methods
        /// <summary>
        /// Used by the import paths to test whether a code is already stored: on success the fields
        /// hold that row, otherwise DataNotFoundException is thrown after the fields were reset.
        /// </summary>
        public void Initialise(string code)
        {
            Initialise(-1, code);
        }

        /// <summary>
        /// Resets all fields, then sets id and code before querying, so after a failed lookup Id is
        /// -1 and Code holds the looked-up code. LoadFromWeb builds the page URL from that code for
        /// a cache that is not stored yet.
        /// </summary>
        void Initialise(int id, string code)
		{
            Init();
            // With neither an id nor a code there is nothing to query, so the instance stays at
            // its defaults.
            if (id == -1 && code == string.Empty)
            {
                return;
            }
            _id = id;
            _code = code;
            Data data = Program.GetProgramData();
            using (DbCommand com = data.SQLCommand(Queries.CachesSelect()))
            {
                // Both the id and the code go to the select; which of them it filters by is up to
                // the query text.
                data.AddParameter(com, Queries.ParamId, Id);
                data.AddParameter(com, Queries.ParamCode, Code);
                DbDataReader reader = data.ExecuteSPReader(com);
                // No row: the reader is closed before throwing, and the using block still disposes
                // the command.
                if (!reader.Read())
                {
                    reader.Close();
                    reader.Dispose();
                    throw new DataNotFoundException(Strings.CacheNotFound);
                }
                LoadFromReader(reader);
                reader.Close();
                reader.Dispose();
            }
		}

		/// <summary>
		/// Called before every load, so the values in these fields from a previously loaded cache
		/// do not carry into the next one when an instance is reused.
		/// </summary>
		private void Init()
		{
			_id = -1;
			_groundspeakId = -1;
            _guid = string.Empty;
			_code = string.Empty;
			_name = string.Empty;
			_owner = string.Empty;
			_isMine = false;
			_shortDescription = string.Empty;
			_longDescription = string.Empty;
			// A new cache counts as available and not archived until a source says otherwise.
			_available = true;
			_archived = false;
			_comments = string.Empty;
			_hints = string.Empty;
			// A fresh Position rather than null, so Position.IsValid and the Distance, Bearing and
			// tile methods can be called on an unloaded cache.
			_position = new Position();
			_finalPosition = null;
			_difficulty = 0;
			_terrain = 0;
			_dateHidden = DateTime.MinValue;
			_status = (int)CacheStatus.ReadyToFind;
			_dateStatusChanged = DateTime.MinValue;
			_dateRefreshed = DateTime.MinValue;
			_type = (int)CacheType.Traditional;
			_size = (int)CacheSize.Unknown;
            _categoryId = -1;
		}

		/// <summary>
		/// Copies one database row into the fields through the Data.DB* helpers; the reader must be
		/// on a row.
		/// </summary>
		private void LoadFromReader(DbDataReader r)
		{
			_id = Data.DBIdentity(r[Queries.ColumnId]);
			_groundspeakId = Data.DBIdentity(r[Queries.ColumnGroundspeakId]);
            _guid = Data.DBString(r[Queries.ColumnGuid]);
			_code = Data.DBString(r[Queries.ColumnCode]);
			_name = Data.DBString(r[Queries.ColumnName]);
			_owner = Data.DBString(r[Queries.ColumnOwner]);
			_isMine = Data.DBBool(r[Queries.ColumnIsMine]);
			_shortDescription = Data.DBString(r[Queries.ColumnShortDescription]);
			_longDescription = Data.DBString(r[Queries.ColumnLongDescription]);
			_comments = Data.DBString(r[Queries.ColumnComments]);
			_hints = Data.DBString(r[Queries.ColumnHints]);
			_status = Data.DBIdentity(r[Queries.ColumnStatus]);
			_type = Data.DBIdentity(r[Queries.ColumnCacheTypeId]);
			_size = Data.DBIdentity(r[Queries.ColumnSizeId]);
			_categoryId = Data.DBIdentity(r[Queries.ColumnCacheCategoryId]);
			// Both final columns must be non-null to set a final position; otherwise
			// _finalPosition keeps the null that Init gave it.
			_position = new Position(Data.DBDouble(r[Queries.ColumnLatitude]), Data.DBDouble(r[Queries.ColumnLongitude]));
			if (r[Queries.ColumnFinalLatitude] != DBNull.Value && r[Queries.ColumnFinalLongitude] != DBNull.Value)
			{
				_finalPosition = new Position(Data.DBDouble(r[Queries.ColumnFinalLatitude]), Data.DBDouble(r[Queries.ColumnFinalLongitude]));
			}
			_difficulty = Data.DBDouble(r[Queries.ColumnDifficulty]);
			_terrain = Data.DBDouble(r[Queries.ColumnTerrain]);
			_dateHidden = Data.DBDate(r[Queries.ColumnDateHidden]);
			_dateStatusChanged = Data.DBDate(r[Queries.ColumnDateStatusChanged]);
			_dateRefreshed = Data.DBDate(r[Queries.ColumnDateRefreshed]);
            // The stored comments hold the user's text followed by an optional puzzle block
            // between PuzzleStart and PuzzleEnd, which Save appends again. The block is split off
            // here so Comments shows only the user's text.
            if (_comments.Contains(Strings.PuzzleStart))
            {
                string xml = Program.GetContent(_comments, Strings.PuzzleStart, Strings.PuzzleEnd);
                // An empty block creates no Puzzle object.
                if (xml != string.Empty)
                {
                    _puzzle = new Puzzle(xml);
                }
                // Everything from the first PuzzleStart onward is dropped, including any text
                // after PuzzleEnd.
                _comments = _comments.Substring(0, _comments.IndexOf(Strings.PuzzleStart));
            }
			_available = Data.DBBool(r[Queries.ColumnAvailable]);
			_archived = Data.DBBool(r[Queries.ColumnArchived]);
		}
		#endregion

		#region public properties
		public int Id
		{
			get { return _id; }
		}

        /// <summary>
        /// True when the first two letters of Code, uppercased, equal
        /// Strings.CodePrefixGroundspeak; codes shorter than two characters give false.
        /// </summary>
        public bool IsGroundspeak
        {
            get { return CodePrefix == Strings.CodePrefixGroundspeak; }
        }

		public int GroundspeakId
		{
			get { return _groundspeakId; }
			set { _groundspeakId = value; }
		}

		public string Guid
		{
            get 
            { 
                // A null or GuidBlank value reads as empty here; the GPX export uses this
                // property.
                if (_guid == null || _guid == Strings.GuidBlank)
                {
                    return string.Empty;
                }
                return _guid; 
            }
			set { _guid = value; }
		}

		public string Code
		{
			get { return _code; }
			set { _code = value; }
		}

        /// <summary>
        /// Example: code "ab123" gives "AB", and a one-letter code gives an empty prefix.
        /// </summary>
        public string CodePrefix
        {
            get 
            {
                if (_code.Length < 2)
                {
                    return string.Empty;
                }
                return _code.Substring(0, 2).ToUpper();
            }
        }

		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public string Owner
		{
			get { return _owner; }
			// An owner equal to Settings.Username, compared case-insensitively, marks the cache as
			// mine; a different owner never clears IsMine. A null value throws at ToLower.
			set 
            { 
                _owner = value;
                if (value.ToLower() == Settings.Username.ToLower())
                {
                    _isMine = true;
                }
            }
		}

		public bool IsMine
		{
			get { return _isMine; }
			set { _isMine = value; }
		}

		public string ShortDescription
		{
			get { return _shortDescription; }
            // Every assignment replaces Strings.HtmlDegree with Strings.DegreeChar; LoadFromReader
            // writes the field directly and skips this step.
            set 
            { 
                _shortDescription = value;
                _shortDescription = _shortDescription.Replace(Strings.HtmlDegree, Strings.DegreeChar);
            }
		}

		public string LongDescription
		{
			get { return _longDescription; }
            // Same replacement as ShortDescription.
            set 
            { 
                _longDescription = value;
				_longDescription = _longDescription.Replace(Strings.HtmlDegree, Strings.DegreeChar);
			}
		}

		public bool Available
		{
			get { return _available; }
			set { _available = value; }
		}

		public bool Archived
		{
			get { return _archived; }
			set { _archived = value; }
		}

		public string Comments
		{
			get { return _comments; }
			set { _comments = value; }
		}

		public string Url
		{
            // Without a set URL one is built from Settings.CacheUrl, the uppercased code and
            // Strings.UrlCache. LoadFromReader reads no URL column, so caches loaded from the
            // database always use this built address.
            get 
            {
                if (_url == null || _url == string.Empty)
                {
                    return Settings.CacheUrl + Strings.UrlSeparator + _code.ToUpper() + Strings.UrlCache;
                }
                return _url; 
            }
			set { _url = value; }
		}

		/// <summary>
		/// EncodeHints swaps letters the same way in both directions, so this gives the encoded
		/// form of the stored hints.
		/// </summary>
		public string EncryptedHints
		{
			get { return EncodeHints(_hints); }
		}

		public string Hints
		{
			get { return _hints; }
			set { _hints = value; }
		}

		public Position Position
		{
			// With Settings.UseCacheFinalWaypoint on and a final position present, readers of
			// Position such as Distance, Bearing, the GPX export and the map tiles get the final
			// coordinates; the setter still writes only the posted ones.
			get 
			{
                if (Settings.UseCacheFinalWaypoint && FinalPosition != null)
                {
                    return FinalPosition;
                }
                return _position;
			}
			set { _position = value; }
		}

		public Position FinalPosition
		{
			get 
			{ 
				// 0,0 counts as no final position both here and in the setter, so HasFinalWaypoint
				// is false for it.
				if (_finalPosition != null && _finalPosition.Latitude == 0 && _finalPosition.Longitude == 0)
				{
					return null;
				}
				return _finalPosition; 
			}
			set 
			{
				if (value != null && value.Latitude == 0 && value.Longitude == 0)
				{
					_finalPosition = null;
				}
				else
				{
					_finalPosition = value; 
				}
			}
		}

		public bool HasFinalWaypoint
		{
			get { return FinalPosition != null; }
		}

		public double Difficulty
		{
			get { return _difficulty; }
			set { _difficulty = value; }
		}

		public double Terrain
		{
			get { return _terrain; }
			set { _terrain = value; }
		}

		public DateTime DateHidden
		{
			get { return _dateHidden; }
			set { _dateHidden = value; }
		}

		public CacheStatus Status
		{
			get { return (CacheStatus)Enum.ToObject(typeof(CacheStatus), _status); }
			set { _status = (int)value; }
		}

		public DateTime DateStatusChanged
		{
			get { return _dateStatusChanged; }
			set { _dateStatusChanged = value; }
		}

		public DateTime DateRefreshed
		{
			get { return _dateRefreshed; }
			set { _dateRefreshed = value; }
		}

		public CacheType Type
		{
			get { return (CacheType)Enum.ToObject(typeof(CacheType), _type); }
			// For an unsaved cache still ReadyToFind, choosing Mystery, or Multi while
			// Settings.InitialiseMultiToNotStarted is on, moves Status to NotStarted. Example: new
			// Cache() followed by Type = Mystery gives NotStarted, while a loaded cache with a
			// real Id keeps its status. LoadFromReader sets _type directly, so loading never
			// triggers this.
			set 
            { 
                _type = (int)value;
                if (Id == -1 && Status == CacheStatus.ReadyToFind)
                {
                    if (Type == CacheType.Mystery || (Settings.InitialiseMultiToNotStarted && Type == CacheType.Multi))
                    {
                        Status = CacheStatus.NotStarted;
                    }
                }
            }
		}

		public CacheSize Size
		{
			get { return (CacheSize)Enum.ToObject(typeof(CacheSize), _size); }
			set { _size = (int)value; }
		}

		public int CategoryId
		{
			get { return _categoryId; }
			set { _categoryId = value; }
		}

		public int ImportCount
		{
			get { return _importCount; }
		}

        /// <summary>
        /// A ready Multi and a solved Mystery show the Multi_ready and Mystery_wpt icons. Types whose
        /// enum value is no image list position (Earth, Mega, Maze, WhereIGo) map onto the Custom* slots.
        /// </summary>
        public int ImageIndex
        {
            get
            {
                switch (Type)
                {
                    case CacheType.Multi:
                        if (Settings.InitialiseMultiToNotStarted && Status == CacheStatus.ReadyToFind)
                        {
                            return (int)CacheType.Multi_ready;
                        }
                        return (int)Type;
                    case CacheType.Mystery:
                        if (HasFinalWaypoint)
                        {
                            return (int)CacheType.Mystery_wpt;
                        }
                        return (int)Type;
                    case CacheType.Earth:
                        return (int)CacheType.CustomError;
                    case CacheType.Mega:
                        return (int)CacheType.CustomMegaEvent;
                    case CacheType.Maze:
                        return (int)CacheType.CustomLabsCache;
                    case CacheType.WhereIGo:
                        return (int)CacheType.CustomLostAndFound;
                    default:
                        return (int)Type;
                }
            }
        }

		/// <summary>
		/// Picks a small icon in priority order: own caches, then found ones, then a Mystery with a
		/// final position or a ReadyToFind Multi while the setting is on (both only when available
		/// and not archived), else a name built from the lowercased type. For unavailable or
		/// archived caches ImageSuffixActive is then swapped for ImageSuffixInactiveSmall, which
		/// only changes names that contain it.
		/// </summary>
		public string SmallImageFile
		{
			get
			{
				string img = string.Empty;
				if (IsMine)
				{
					img = Strings.ImageMine;
                }
                else if (Status == CacheStatus.Found)
                {
                    img = Strings.ImageFound;
				}
				else if (Type == CacheType.Mystery && HasFinalWaypoint && Available && ! Archived)
				{
                    img = Strings.ImageMysteryWithFinalSmall;
				}
				else if (Type == CacheType.Multi && Settings.InitialiseMultiToNotStarted && Status == CacheStatus.ReadyToFind && Available && ! Archived)
				{
                    img = Strings.ImageMultiWithFinalSmall;
				}
				else
				{
                    img = Strings.ImagePrefix + Type.ToString().ToLower() + Strings.ImageSuffixSmall;
                }
				if (! Available || Archived)
				{
					img = img.Replace(Strings.ImageSuffixActive, Strings.ImageSuffixInactiveSmall);
				}
				return img;
			}
		}

		/// <summary>
		/// Same choice as SmallImageFile, without the own and found cases and without the inactive
		/// swap.
		/// </summary>
		public string ImageFile
		{
			get
			{
				string img = string.Empty;
				if (Type == CacheType.Mystery && HasFinalWaypoint && Available && ! Archived)
				{
                    img = Strings.ImageMysteryWithFinal;
				}
				else if (Type == CacheType.Multi && Settings.InitialiseMultiToNotStarted && Status == CacheStatus.ReadyToFind && Available && ! Archived)
				{
                    img = Strings.ImageMultiWithFinal;
				}
				else
				{
                    img = Strings.ImagePrefix + Type.ToString().ToLower() + Strings.ImageSuffix;
				}
				return img;
			}
		}

        public Puzzle Puzzle
        {
            // Created on first read, so after Puzzle has been read once, Save writes a puzzle
            // block into the comments even if nothing was put in it.
            get
            {
                if (_puzzle == null)
                {
                    _puzzle = new Puzzle();
                }
                return _puzzle;
            }
        }

		/// <summary>
		/// Attributes, Waypoints, Logs and TravelBugs run a fresh query on every read, so a loop
		/// that reads one of them repeatedly queries the database each time.
		/// </summary>
		public List<CacheAttribute> Attributes
		{
			get
			{
                return CacheAttribute.GetCacheAttributes(Id);
			}
		}

		public List<Waypoint> Waypoints
		{
			get 
            {
                return Waypoint.GetWaypoints(Id);
			}
		}

		public List<CacheLog> Logs
		{
			get 
            {
                return CacheLog.GetCacheLogs(Id, false);
			}
		}

		public List<CacheSpoiler> Spoilers
		{
			// Lists files in Settings.SpoilerFolder matching the search pattern Code +
			// Strings.RegExpCodeInFile; ReadSpoilersFromWebPage saves downloads under names that
			// begin with Code and a hyphen. Directory.GetFiles throws when the folder does not
			// exist.
			get
			{
                List<CacheSpoiler> spoilers = new List<CacheSpoiler>();
                foreach (string filename in Directory.GetFiles(Settings.SpoilerFolder, Code + Strings.RegExpCodeInFile))
				{
					spoilers.Add(new CacheSpoiler(filename));
				}
				return spoilers;
			}
		}

		public List<TravelBug> TravelBugs
		{
			get 
            {
                return TravelBug.GetTravelBugs(Id, false);
			}
		}
		#endregion
        
        #region save
		/// <summary>
		/// First checks that no other row uses this code, then inserts when Id is -1 and updates
		/// otherwise. An over-long name, short description or hints value is truncated in the field
		/// itself, with one log line each, before it is sent.
		/// </summary>
		public void Save()
		{
            Data data = Program.GetProgramData();
            using (DbCommand com = data.SQLCommand(Queries.CachesSelect()))
            {
                data.AddParameter(com, Queries.ParamId, -1);
                data.AddParameter(com, Queries.ParamCode, Code);
                DbDataReader reader = data.ExecuteSPReader(com);
                // Any row with this code but another id blocks the save; for a new cache with Id
                // -1 that means every existing row with the code.
                if (reader.Read() && Data.DBInt32(reader[Queries.ColumnId]) != _id)
                {
                    reader.Close();
                    reader.Dispose();
                    throw new WarningException(Strings.CacheCodeExists);
                }
                reader.Close();
                reader.Dispose();
            }
            using (DbCommand com = data.SQLCommand(_id == -1 ? Queries.CachesInsert() : Queries.CachesUpdate()))
            {
                // Inserts take no id parameter; the new id is read back after execution.
                if (_id != -1)
                {
                    data.AddParameter(com, Queries.ParamId, _id);
                }
                // The -1 and empty markers are sent as DBNull so these columns stay empty rather
                // than holding the marker values.
                if (_groundspeakId == -1)
                {
                    data.AddParameter(com, Queries.ParamGroundspeakId, DBNull.Value);
                }
                else
                {
                    data.AddParameter(com, Queries.ParamGroundspeakId, _groundspeakId);
                }
                if (_guid == string.Empty)
                {
                    data.AddParameter(com, Queries.ParamGuid, DBNull.Value);
                }
                else
                {
                    data.AddParameter(com, Queries.ParamGuid, _guid);
                }
                data.AddParameter(com, Queries.ParamCode, _code);
                // Example: a 130-character name is cut to its first 100 characters and stays cut
                // in memory after the save.
                if (_name.Length > 100)
                {
                    BrariraProgram.WriteLog(Code + Strings.ProgramErrorCacheNameTruncated);
                    _name = _name.Substring(0, 100);
                }
                data.AddParameter(com, Queries.ParamName, _name);
                data.AddParameter(com, Queries.ParamOwner, _owner);
                data.AddParameter(com, Queries.ParamIsMine, _isMine);
                if (_shortDescription.Length > 1000)
                {
                    BrariraProgram.WriteLog(Code + Strings.ProgramErrorCacheShortDescriptionTruncated);
                    _shortDescription = _shortDescription.Substring(0, 1000);
                }
                data.AddParameter(com, Queries.ParamShortDescription, _shortDescription);
                data.AddParameter(com, Queries.ParamLongDescription, _longDescription);
                // A -1 type or size is stored as Traditional or Unknown instead.
                if (_type == -1)
                {
                    data.AddParameter(com, Queries.ParamCacheType, (int)CacheType.Traditional);
                }
                else
                {
                    data.AddParameter(com, Queries.ParamCacheType, _type);
                }
                if (_size == -1)
                {
                    data.AddParameter(com, Queries.ParamSizeId, (int)CacheSize.Unknown);
                }
                else
                {
                    data.AddParameter(com, Queries.ParamSizeId, _size);
                }
                if (_categoryId == -1)
                {
                    data.AddParameter(com, Queries.ParamCacheCategoryId, DBNull.Value);
                }
                else
                {
                    data.AddParameter(com, Queries.ParamCacheCategoryId, _categoryId);
                }
                if (_hints.Length > 1000)
                {
                    BrariraProgram.WriteLog(Code + Strings.ProgramErrorCacheHintsTruncated);
                    _hints = _hints.Substring(0, 1000);
                }
                data.AddParameter(com, Queries.ParamHints, _hints);
                data.AddParameter(com, Queries.ParamLatitude, _position.Latitude);
                data.AddParameter(com, Queries.ParamLongitude, _position.Longitude);
                // FinalPosition already maps 0,0 to null, so a 0,0 final position is stored as
                // DBNull in both columns.
                if (FinalPosition == null)
                {
                    data.AddParameter(com, Queries.ParamFinalLatitude, DBNull.Value);
                    data.AddParameter(com, Queries.ParamFinalLongitude, DBNull.Value);
                }
                else
                {
                    data.AddParameter(com, Queries.ParamFinalLatitude, _finalPosition.Latitude);
                    data.AddParameter(com, Queries.ParamFinalLongitude, _finalPosition.Longitude);
                }
                // double.MinValue marks no rating; Init's 0 is stored as 0.
                if (_difficulty == double.MinValue)
                {
                    data.AddParameter(com, Queries.ParamDifficulty, DBNull.Value);
                }
                else
                {
                    data.AddParameter(com, Queries.ParamDifficulty, _difficulty);
                }
                if (_terrain == double.MinValue)
                {
                    data.AddParameter(com, Queries.ParamTerrain, DBNull.Value);
                }
                else
                {
                    data.AddParameter(com, Queries.ParamTerrain, _terrain);
                }
                if (_dateHidden == DateTime.MinValue)
                {
                    data.AddParameter(com, Queries.ParamDateHidden, DBNull.Value);
                }
                else
                {
                    data.AddParameter(com, Queries.ParamDateHidden, _dateHidden);
                }
                if (_status == -1)
                {
                    data.AddParameter(com, Queries.ParamStatus, (int)CacheStatus.ReadyToFind);
                }
                else
                {
                    data.AddParameter(com, Queries.ParamStatus, _status);
                }
                if (_dateStatusChanged == DateTime.MinValue)
                {
                    data.AddParameter(com, Queries.ParamDateStatusChanged, DBNull.Value);
                }
                else
                {
                    data.AddParameter(com, Queries.ParamDateStatusChanged, _dateStatusChanged);
                }
                if (_dateRefreshed == DateTime.MinValue)
                {
                    data.AddParameter(com, Queries.ParamDateRefreshed, DBNull.Value);
                }
                else
                {
                    data.AddParameter(com, Queries.ParamDateRefreshed, _dateRefreshed);
                }
                // Rebuilds the stored comments as the user's text plus the puzzle block that
                // LoadFromReader split off.
                StringBuilder comments = new StringBuilder();
                comments.Append(_comments);
                if (_puzzle != null)
                {
                    comments.Append(Strings.PuzzleStart);
                    comments.Append(_puzzle.ToString());
                    comments.Append(Strings.PuzzleEnd);
                }
                data.AddParameter(com, Queries.ParamComments, comments.ToString());
                data.AddParameter(com, Queries.ParamAvailable, _available);
                data.AddParameter(com, Queries.ParamArchived, _archived);
                try
                {
                    data.ExecuteSPNonQuery(com);
                    // Only an insert takes the new id, so a later Save of the same instance
                    // updates that row instead of inserting another.
                    if (_id == -1)
                    {
                        _id = data.NewId();
                    }
                }
                catch (DataWarningException ex)
                {
                    // Database warnings come out as WarningException with the same message.
                    throw new WarningException(ex.Message);
                }
            }
        }

        /// <summary>
        /// Writes a standalone GPX file for this cache: the gpx root with its namespace, creator,
        /// version and schema attributes, then the body from Save(tw, true), which adds the logs
        /// and stored waypoints.
        /// </summary>
        public void Save(string fileName)
        {
            using (XmlTextWriter tw = new XmlTextWriter(fileName, System.Text.Encoding.UTF8))
            {
                tw.Formatting = Formatting.Indented;
                tw.Indentation = 3;
                tw.WriteStartDocument();
                tw.WriteStartElement(Strings.XmlElementGpx);
                tw.WriteAttributeString(Strings.XmlAttributeXmlns, Strings.XmlNamespaceTopografix);
                tw.WriteAttributeString(Strings.XmlAttributeCreator, BrariraCeProgram.Title + Strings.Space + BrariraCeProgram.Version.ToString() + Strings.ExtensionGroundspeak);
                tw.WriteAttributeString(Strings.XmlAttributeVersion, Strings.XmlVersionGpx);
                tw.WriteAttributeString(Strings.XmlAttributeXmlNsXsi, Strings.XmlNamespaceSchemaInstance);
                tw.WriteAttributeString(Strings.XmlAttributeXmlnsGroundspeak, Strings.XmlNamespaceGroundspeak);
                tw.WriteAttributeString(Strings.XmlAttributeXsiSchemaLocation, Strings.XmlSchemaLocation);
                Save(tw, true);
                tw.WriteEndElement();
                tw.Flush();
                tw.Close();
            }
        }

        /// <summary>
        /// Writes the GPX body: header elements, one wpt element holding the cache extension and,
        /// when includeExtras is set, the logs inside it plus one more wpt per stored waypoint. The
        /// caller writes the enclosing gpx element.
        /// </summary>
        public void Save(XmlTextWriter tw, bool includeExtras)
        {
            tw.WriteElementString(Strings.XmlElementName, Strings.XmlBlankWaypointName);
            tw.WriteElementString(Strings.XmlElementDescription, Strings.XmlBlankWaypointCmt);
            tw.WriteElementString(Strings.XmlElementAuthor, Strings.XmlAuthorPrefix + _owner + Strings.XmlAuthorSuffix);
            tw.WriteElementString(Strings.XmlElementEmail, Strings.XmlProgramEmail);
            tw.WriteElementString(Strings.XmlElementUrl, Strings.XmlProgramUrl);
            tw.WriteElementString(Strings.XmlElementUrlName, Strings.XmlProgramWebsite);
            // The header time is the moment of export in UTC, while the wpt time below is the
            // hidden date.
            tw.WriteElementString(Strings.XmlElementTime, DateTime.Now.ToUniversalTime().ToString(Strings.XmlDateTimeFormat, Program.CultureInfo.DateTimeFormat));
            tw.WriteElementString(Strings.XmlElementKeywords, Strings.XmlKeywords);
            tw.WriteStartElement(Strings.XmlElementExtensionWpt);
            // Position may give the final coordinates when Settings.UseCacheFinalWaypoint is on,
            // so the export can carry those instead of the posted ones.
            tw.WriteAttributeString(Strings.XmlAttributeLat, Position.Latitude.ToString(Strings.XmlLatLongFormat, Program.CultureInfo.NumberFormat));
            tw.WriteAttributeString(Strings.XmlAttributeLon, Position.Longitude.ToString(Strings.XmlLatLongFormat, Program.CultureInfo.NumberFormat));
            tw.WriteElementString(Strings.XmlElementTime, _dateHidden.ToUniversalTime().ToString(Strings.XmlDateTimeFormat, Program.CultureInfo.DateTimeFormat));
            tw.WriteElementString(Strings.XmlElementName, _code);
            tw.WriteElementString(Strings.XmlElementDescription, _name + Strings.XmlFormatBy + _owner);
            tw.WriteElementString(Strings.XmlElementCmt, Strings.XmlFormatPlacedBy + _owner);
            tw.WriteElementString(Strings.XmlElementUrl, _url);
            tw.WriteElementString(Strings.XmlElementUrlName, _name + Strings.XmlFormatBy + _owner);
            // Only found caches get a sym element.
            if (Status == CacheStatus.Found)
            {
                tw.WriteElementString(Strings.XmlElementSym, Strings.XmlTypeFound);
            }
            tw.WriteElementString(Strings.XmlElementType, Strings.XmlTypeGeocachePrefix + Type.ToString());
            tw.WriteStartElement(Strings.XmlPrefixGroundspeak, Strings.XmlElementCache, Strings.XmlNamespaceGroundspeakUrl);
            // Uses the Guid property, so a GuidBlank value is written as an empty id.
            tw.WriteAttributeString(Strings.XmlAttributeId, Guid);
            tw.WriteAttributeString(Strings.XmlAttributeAvailable, _available.ToString());
            tw.WriteAttributeString(Strings.XmlAttributeArchived, _archived.ToString());
            tw.WriteElementString(Strings.XmlPrefixGroundspeak, Strings.XmlElementName, Strings.XmlNamespaceGroundspeakUrl, _name);
            tw.WriteElementString(Strings.XmlPrefixGroundspeak, Strings.XmlElementPlacedBy, Strings.XmlNamespaceGroundspeakUrl, _owner);
            tw.WriteStartElement(Strings.XmlPrefixGroundspeak, Strings.XmlElementOwner, Strings.XmlNamespaceGroundspeakUrl);
            // The owner id attribute is written as GuidBlank here, whatever the owner.
            tw.WriteAttributeString(Strings.XmlAttributeId, Strings.GuidBlank);
            tw.WriteValue(_owner);
            tw.WriteEndElement();
            tw.WriteElementString(Strings.XmlPrefixGroundspeak, Strings.XmlElementType, Strings.XmlNamespaceGroundspeakUrl, Type.ToString() + Strings.XmlCacheType);
            tw.WriteElementString(Strings.XmlPrefixGroundspeak, Strings.XmlElementContainer, Strings.XmlNamespaceGroundspeakUrl, Size.ToString());
            tw.WriteElementString(Strings.XmlPrefixGroundspeak, Strings.XmlElementDifficulty, Strings.XmlNamespaceGroundspeakUrl, _difficulty.ToString(Program.CultureInfo.NumberFormat));
            tw.WriteElementString(Strings.XmlPrefixGroundspeak, Strings.XmlElementTerrain, Strings.XmlNamespaceGroundspeakUrl, _terrain.ToString(Program.CultureInfo.NumberFormat));
            tw.WriteStartElement(Strings.XmlPrefixGroundspeak, Strings.XmlElementShortDescription, Strings.XmlNamespaceGroundspeakUrl);
            tw.WriteAttributeString(Strings.XmlAttributeHtml, Strings.XmlTrue);
            tw.WriteValue(_shortDescription);
            tw.WriteEndElement();
            tw.WriteStartElement(Strings.XmlPrefixGroundspeak, Strings.XmlElementLongDescription, Strings.XmlNamespaceGroundspeakUrl);
            tw.WriteAttributeString(Strings.XmlAttributeHtml, Strings.XmlTrue);
            tw.WriteValue(_longDescription);
            tw.WriteEndElement();
            tw.WriteElementString(Strings.XmlPrefixGroundspeak, Strings.XmlElementEncodedHints, Strings.XmlNamespaceGroundspeakUrl, _hints);
            // Logs are read from the database; a log whose GroundspeakId is -1 gets no id
            // attribute.
            if (includeExtras)
            {
                tw.WriteStartElement(Strings.XmlPrefixGroundspeak, Strings.XmlElementLogs, Strings.XmlNamespaceGroundspeakUrl);
                foreach (CacheLog log in Logs)
                {
                    tw.WriteStartElement(Strings.XmlPrefixGroundspeak, Strings.XmlElementLog, Strings.XmlNamespaceGroundspeakUrl);
                    if (log.GroundspeakId != -1)
                    {
                        tw.WriteAttributeString(Strings.XmlAttributeId, log.GroundspeakId.ToString());
                    }
                    tw.WriteElementString(Strings.XmlPrefixGroundspeak, Strings.XmlElementLogDate, Strings.XmlNamespaceGroundspeakUrl, log.Date.ToUniversalTime().ToString(Strings.XmlDateFormat, Program.CultureInfo.DateTimeFormat));
                    tw.WriteElementString(Strings.XmlPrefixGroundspeak, Strings.XmlElementType, Strings.XmlNamespaceGroundspeakUrl, log.Type.ToString());
                    tw.WriteStartElement(Strings.XmlPrefixGroundspeak, Strings.XmlElementFinder, Strings.XmlNamespaceGroundspeakUrl);
                    tw.WriteValue(log.By);
                    tw.WriteEndElement();
                    tw.WriteStartElement(Strings.XmlPrefixGroundspeak, Strings.XmlElementText, Strings.XmlNamespaceGroundspeakUrl);
                    tw.WriteAttributeString(Strings.XmlAttributeEncoded, Strings.XmlTrue);
                    tw.WriteValue(log.Notes);
                    tw.WriteEndElement();
                    tw.WriteEndElement();
                }
                tw.WriteEndElement();
                // The travel bug list is written as an empty element.
                tw.WriteStartElement(Strings.XmlPrefixGroundspeak, Strings.XmlElementTravelBugs, Strings.XmlNamespaceGroundspeakUrl);
                tw.WriteEndElement();
            }
            // Closes the cache extension and then the cache's wpt element, so the extra waypoints
            // below are siblings of it under the root.
            tw.WriteEndElement();
            tw.WriteEndElement();
            if (includeExtras)
            {
                // count numbers the waypoints from 1; formatted with XmlWaypointPrefixFormat it
                // takes the place of the first two characters of Code in each name. Example: with
                // code "AB1234" the first name is 1 in that format followed by "1234".
                int count = 0;
                foreach (Waypoint wp in Waypoints)
                {
                    count ++;
                    tw.WriteStartElement(Strings.XmlElementExtensionWpt);
                    tw.WriteAttributeString(Strings.XmlAttributeLat, wp.Position.Latitude.ToString(Strings.XmlLatLongFormat, Program.CultureInfo.NumberFormat));
                    tw.WriteAttributeString(Strings.XmlAttributeLon, wp.Position.Longitude.ToString(Strings.XmlLatLongFormat, Program.CultureInfo.NumberFormat));
                    tw.WriteElementString(Strings.XmlElementName, count.ToString(Strings.XmlWaypointPrefixFormat) + Code.Substring(2));
                    tw.WriteElementString(Strings.XmlElementDescription, wp.Name);
                    tw.WriteElementString(Strings.XmlElementComment, wp.Notes);
                    tw.WriteElementString(Strings.XmlElementSym, wp.Type.ToString());
                    tw.WriteElementString(Strings.XmlElementType, Strings.XmlWaypointSymbol + wp.Type.ToString());
                    tw.WriteElementString(Strings.XmlElementExtensionPrefix, wp.Prefix);
                    tw.WriteElementString(Strings.XmlElementExtensionLookup, wp.Lookup);
                    tw.WriteEndElement();
                }
            }
        }
        #endregion

        #region delete
		/// <summary>
		/// Removes the cache and everything tied to it: attributes, waypoints, all logs including
		/// unsent ones, spoiler files and travel bug links first, then the recent-list entry, then
		/// the cache row itself.
		/// </summary>
		public void Delete()
		{
            DeleteAttributes();
            DeleteWaypoints();
            DeleteLogs(false);
            DeleteSpoilers();
            RemoveTravelBugs();
            // Only the first matching entry is removed, and the break leaves the foreach right
            // after Remove, so enumeration never continues over a collection that has just
            // changed.
            foreach (RecentCache rc in Settings.RecentCaches)
            {
                if (rc.Code == Code)
                {
                    Settings.RecentCaches.Remove(rc);
                    Settings.Save();
                    break;
                }
            }
            Data data = Program.GetProgramData();
            using (DbCommand com = data.SQLCommand(Queries.CachesDelete()))
            {
                data.AddParameter(com, Queries.ParamId, Id);
                try
                {
                    data.ExecuteSPNonQuery(com);
                }
                catch (DataWarningException ex)
                {
                    throw new WarningException(ex.Message);
                }
            }
        }

        public void DeleteAttributes()
        {
            Data data = Program.GetProgramData();
            using (DbCommand com = data.SQLCommand(Queries.CacheAttributesDelete()))
            {
                // No single row id is given, only this cache's id; DeleteWaypoints and DeleteLogs
                // pass DBNull in the same slot.
                data.AddParameter(com, Queries.ParamId, -1);
                data.AddParameter(com, Queries.ParamCacheId, Id);
                try
                {
                    data.ExecuteSPNonQuery(com);
                }
                catch (DataWarningException ex)
                {
                    throw new WarningException(ex.Message);
                }
            }
        }

        public void DeleteWaypoints()
        {
            Data data = Program.GetProgramData();
            using (DbCommand com = data.SQLCommand(Queries.WaypointsDelete()))
            {
                data.AddParameter(com, Queries.ParamId, DBNull.Value);
                data.AddParameter(com, Queries.ParamCacheId, Id);
                try
                {
                    data.ExecuteSPNonQuery(com);
                }
                catch (DataWarningException ex)
                {
                    throw new WarningException(ex.Message);
                }
            }
        }

        /// <summary>
        /// keepUnsent goes to the delete query as given: Delete passes false, while the refreshes
        /// pass true.
        /// </summary>
        public void DeleteLogs(bool keepUnsent)
        {
            Data data = Program.GetProgramData();
            using (DbCommand com = data.SQLCommand(Queries.CacheLogsDelete()))
            {
                data.AddParameter(com, Queries.ParamId, DBNull.Value);
                data.AddParameter(com, Queries.ParamCacheId, Id);
                data.AddParameter(com, Queries.ParamKeepUnsent, keepUnsent);
                try
                {
                    data.ExecuteSPNonQuery(com);
                }
                catch (DataWarningException ex)
                {
                    throw new WarningException(ex.Message);
                }
            }
        }

        /// <summary>
        /// Each file is deleted on its own with errors ignored, so one file that cannot be removed
        /// does not stop the rest.
        /// </summary>
        public void DeleteSpoilers()
        {
            foreach (CacheSpoiler spoiler in Spoilers)
            {
                try
                {
                    File.Delete(spoiler.FileName);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Detaches every travel bug from this cache by setting its CacheId to -1 and saving it;
        /// the bugs themselves stay stored, and an error on one bug is ignored.
        /// </summary>
        public void RemoveTravelBugs()
        {
            foreach (TravelBug tb in TravelBugs)
            {
                try
                {
                    tb.CacheId = -1;
                    tb.Save();
                }
                catch
                {
                }
            }
        }
        #endregion

        #region distance
        /// <summary>
        /// Measures from the best known reference: Program.DistancePosition when set, else the GPS
        /// position when the receiver status is OK and the position valid, else
        /// Settings.HomePosition. Bearing() uses the same order.
        /// </summary>
        public double Distance()
        {
            if (Program.DistancePosition != null)
            {
                return Distance(Program.DistancePosition);
            }
            if (Program.Gps.Status == ReceiverStatus.OK && Program.Gps.Position.IsValid)
            {
                return Distance(Program.Gps.Position);
            }
            return Distance(Settings.HomePosition);
        }

        /// <summary>
        /// Returns 0 when this cache's Position is invalid. The raw Position.Distance value is
        /// multiplied by 1.15078 for both mile settings and by 1.852 for kilometres, and left as it
        /// is for any other unit. Example: a raw 10 gives 11.5078 in miles or 18.52 in kilometres.
        /// GetCaches divides by the same factors.
        /// </summary>
        public double Distance(Position position)
        {
            double distance = 0;
            if (Position.IsValid)
            {
                distance = Position.Distance(position, Position);
                switch (Settings.DistanceUnits)
                {
                    case DistanceUnit.MilesYards:
                    case DistanceUnit.MilesFeet:
                        distance *= 1.15078;
                        break;
                    case DistanceUnit.Kilometres:
                        distance *= 1.852;
                        break;
                }
            }
            return distance;
        }
        #endregion

        #region bearing
        public int Bearing()
        {
            if (Program.DistancePosition != null)
            {
                return Bearing(Program.DistancePosition);
            }
            if (Program.Gps.Status == ReceiverStatus.OK && Program.Gps.Position.IsValid)
            {
                return Bearing(Program.Gps.Position);
            }
            return Bearing(Settings.HomePosition);
        }

        /// <summary>
        /// Returns 0 for an invalid Position, the same value as a bearing of 0.
        /// </summary>
        public int Bearing(Position position)
        {
            if (Position.IsValid)
            {
                return Position.Bearing(position, Position);
            }
            return 0;
        }

        /// <summary>
        /// Maps a bearing in degrees to one of eight labels in 45-degree sectors; values above 338
        /// or below 22 give Cardinal0, and the other bounds are 67, 112, 157, 202, 247 and 292.
        /// Example: 100 gives Cardinal90, 22 gives Cardinal45, 338 falls through every test to
        /// Cardinal315, and 339, negative values and values above 360 give Cardinal0.
        /// </summary>
        public string BearingCardinal(int bearing)
        {
            if (bearing > 338 || bearing < 22)
            {
                return Strings.Cardinal0;
            }
            else if (bearing < 67)
            {
                return Strings.Cardinal45;
            }
            else if (bearing < 112)
            {
                return Strings.Cardinal90;
            }
            else if (bearing < 157)
            {
                return Strings.Cardinal135;
            }
            else if (bearing < 202)
            {
                return Strings.Cardinal180;
            }
            else if (bearing < 247)
            {
                return Strings.Cardinal225;
            }
            else if (bearing < 292)
            {
                return Strings.Cardinal270;
            }
            return Strings.Cardinal315;
        }
        #endregion

        #region load
        /// <summary>
        /// Refreshes this cache from its web page and saves it, then optionally stores attributes,
        /// waypoints, map tiles, logs, spoilers and travel bugs. Save runs before the child data so
        /// a cache that was new has an Id for it. A missing or unavailable page throws
        /// ApplicationException before anything is saved, while attribute and waypoint failures are
        /// ignored.
        /// </summary>
        public void LoadFromWeb(bool getAttributes, bool getMap, bool getLogs, bool getSpoilers, bool getTravelBugs)
        {
            // Taken before Save changes Id, so the log reader can skip deleting logs for a cache
            // that had none.
            bool isNewCache = (Id == -1);
            ProgressEventArgs p = new ProgressEventArgs(_code + Strings.ProgramSearchingWeb, 4, true);
            OnProgress(p);
            p.StatusMessage = Strings.ProgramGettingCachePage;

            OnProgress(p);
            string url = Url;

            // With logs wanted, the log parameters are added, with a log count only when
            // Settings.MaxLogCount is positive.
            if (getLogs)
            {
                url += Strings.UrlParam1;
                if (Settings.MaxLogCount > 0)
                {
                    url = url + Strings.UrlParamLogCount + Settings.MaxLogCount.ToString();
                }
            }

            // The page is fetched once and every reader below works on this text.
            string content = Program.GetWebPage(url, true);
            p.StatusMessage = Strings.ProgramReadingCachePage;
            OnProgress(p);
            // The page title decides two failures: a no-longer-available title throws at once, and
            // a not-found title throws with the page's status message, prefixed by XmlFormatError,
            // or with ProgramCacheNotFoundError when that message is empty.
            if (Program.GetContent(content, Strings.HtmlTitleTagStart, Strings.HtmlTitleTagEnd).ToLower().Contains(Strings.CacheNoLongerAvailable))
            {
                throw new ApplicationException(Strings.ProgramCacheNotAvailableError);
            }
            if (Program.GetContent(content, Strings.HtmlTitleTagStart, Strings.HtmlTitleTagEnd).ToLower().Contains(Strings.HtmlCacheNotFound))
            {
                string err = Program.GetContentFromSpan(content, Strings.HtmlClassStatusMsg, true);
                if (err == string.Empty)
                {
                    err = Strings.ProgramCacheNotFoundError;
                }
                else
                {
                    err = Strings.XmlFormatError + err;
                }
                throw new ApplicationException(err);
            }
            // From here content is narrowed to the cache detail section, and every later lookup in
            // this method, including the log, spoiler and travel bug readers, searches only this
            // narrowed text.
            content = Program.GetContent(content, Strings.HtmlCacheDetailStart, string.Empty);
            // get cache data
            this.Guid = Program.GetContent(content, Strings.HtmlCacheGuidStart, Strings.DoubleQuote);
            // Availability and archive state depend only on whether the marker text occurs
            // anywhere in the section.
            _available = (content.IndexOf(Strings.HtmlCacheNotAvailable) == -1);
            _archived = (content.IndexOf(Strings.HtmlCacheArchived) != -1);
            // Name, Owner and ShortDescription are replaced only when the page gives a non-empty
            // value, otherwise the stored value stays; going through the setters also applies
            // their effects on IsMine and degree signs.
            string value = Program.GetContentFromSpan(content, Strings.HtmlClassCacheName, true); 
            if (value != string.Empty)
            {
                this.Name = value;
            }
            value = Program.GetContent(content, Strings.HtmlClassCacheOwner, Strings.SpanEnd);
            value = Program.GetContent(value, Strings.HtmlTagEnd, string.Empty);
            if (value != string.Empty)
            {
                this.Owner = value;
            }
            value = Program.GetContentFromSpan(content, Strings.HtmlClassShortDescription, true);
            if (value != string.Empty)
            {
                this.ShortDescription = value;
            }
            // The long description is cut back to the last HtmlTextEnd and then the last LinkEnd
            // inside it before being wrapped in the pre and post HTML; unlike the fields above, it
            // and Hints are replaced even when empty.
            value = Program.GetContent(content, Strings.HtmlLongDescriptionStart, Strings.HtmlLongDescriptionEnd);
            if (value.Contains(Strings.HtmlTextEnd))
            {
                value = value.Substring(0, value.LastIndexOf(Strings.HtmlTextEnd));
            }
            if (value.Contains(Strings.LinkEnd))
            {
                value = value.Substring(0, value.LastIndexOf(Strings.LinkEnd));
            }
            this.LongDescription = Strings.LongDescriptionPreHtml + value.Trim() + Strings.LongDescriptionPostHtml;
            this.Hints = Program.GetContent(content, Strings.HtmlHintsStart, Strings.LinkEnd).Replace(Strings.Newline, string.Empty).Trim();

            // Newlines are removed before searching so the markers match across lines. The value
            // is split on '/' and read as month, day, year; any other number of parts, or numbers
            // that form no valid date, leave DateHidden unchanged.
            value = Program.GetContent(content.Replace(Strings.Newline, string.Empty), Strings.HtmlDateHiddenStart, Strings.HtmlTableDataCellEnd).Trim();
            value = Program.GetContent(value, Strings.HtmlDateHiddenValueStart, string.Empty);
            string[] t = value.Split('/');
            if (t.Length == 3)
            {
                try
                {
                    DateHidden = new DateTime(Convert.ToInt32(t[2]), Convert.ToInt32(t[0]), Convert.ToInt32(t[1]));
                }
                catch
                {
                }
            }
            // Coordinates are split on spaces into hemisphere, degrees and minutes, latitude
            // first. Example: parts 51 and 30.000 give 51 + 30/60 = 51.5, negated when the
            // hemisphere part equals Strings.Cardinal180, or Cardinal270 for longitude. A parse
            // failure, too few parts, or either value exactly 0 leaves Position unchanged.
            value = Program.GetContentFromSpan(content, Strings.HtmlClassCoordinates, true);
            try
            {
                t = value.Split(' ');
                double latitude = Double.Parse(t[1].Replace(Strings.DegreeChar, string.Empty), Program.CultureInfo.NumberFormat);
                latitude += Double.Parse(t[2], Program.CultureInfo.NumberFormat) / 60;
                if (t[0] == Strings.Cardinal180)
                {
                    latitude *= -1;
                }
                double longitude = Double.Parse(t[4].Replace(Strings.DegreeChar, string.Empty), Program.CultureInfo.NumberFormat);
                longitude += Double.Parse(t[5], Program.CultureInfo.NumberFormat) / 60;
                if (t[3] == Strings.Cardinal270)
                {
                    longitude *= -1;
                }
                if (latitude != 0 && longitude != 0)
                {
                    this.Position = new Position(Settings.PositionFormat, latitude, longitude);
                }
            }
            catch
            {
            }

            // get Difficulty
            value = Program.GetContent(content, Strings.HtmlDifficultyStart, Strings.HtmlRatingEnd);
            // The rating is the text after HtmlImageStart in the part between HtmlDifficultyStart
            // and HtmlRatingEnd, parsed with the program culture; a failure keeps the previous
            // Difficulty. Terrain below works the same way.
            value = Program.GetContent(value, Strings.HtmlImageStart, string.Empty);
            try
            {
                this.Difficulty = Double.Parse(value, Program.CultureInfo.NumberFormat);
            }
            catch
            {
            }

            // get Terrain
            value = Program.GetContent(content, Strings.HtmlTerrainStart, Strings.HtmlRatingEnd);
            value = Program.GetContent(value, Strings.HtmlImageStart, string.Empty);
            try
            {
                this.Terrain = Double.Parse(value, Program.CultureInfo.NumberFormat);
            }
            catch
            {
            }

            // get Size
            try
            {
                // The size name is matched to CacheSize ignoring case; an unknown name gives
                // Unknown.
                this.Size = (CacheSize)Enum.Parse(typeof(CacheSize), Program.GetContent(content, Strings.HtmlSizeStart, Strings.DoubleQuote), true);
            }
            catch
            {
                this.Size = CacheSize.Unknown;
            }
            
            // get Type
            value = Program.GetContent(content, Strings.HtmlTypeStart, Strings.ImageSuffix);
            try
            {
                int typeId = Convert.ToInt32(value);
                if (typeId == (int)CacheType.Earth_old)
                {
                    Type = CacheType.Earth;
                }
                else
                {
                    this.Type = (CacheType)Convert.ToInt32(value);
                }
            }
            catch
            {
                this.Type = CacheType.Traditional;
            }
            // The refresh time is recorded in local time.
            this.DateRefreshed = DateTime.Now;
            
            // This is the only Save of the main fields in this method, so a status change made
            // later by the log reader is not saved here.
            Save();

            p.StatusMessage = Strings.ProgramReadingAttributes;
            OnProgress(p);

            if (getAttributes)
            {
                try
                {
                    // An empty attribute section leaves the stored attributes untouched.
                    value = Program.GetContent(content, Strings.HtmlAttributesSection, Strings.LinkEnd);
                    if (value != string.Empty)
                    {
                        SaveAttributesFromWeb(value);
                    }
                }
                catch (Exception)
                {
                    // ignore when atrributes don't work
                }
            }

            p.StatusMessage = Strings.ProgramReadingWaypoints;
            OnProgress(p);

            try
            {
                // Page waypoints are merged first, then the posted coordinates are kept as a
                // Reference waypoint; both share one try, so a failure in the first skips the
                // second.
                value = Program.GetContent(content, Strings.HtmlWaypointsSection, Strings.HtmlTableEnd);
                if (value != string.Empty)
                {
                    SaveWaypointsFromWeb(value);
                }
                SaveOriginalCoordinateAsWaypoint();
            }
            catch (Exception)
            {
                // ignore when waypoint don't work
            }
            // The tiles follow Position, which may be the final coordinates.
            if (getMap)
            {
                GetMapTiles();
            }
            if (getLogs)
            {
                // isNewCache reflects the state before Save, so a cache created by this call gets
                // its logs without a delete first.
                ReadLogsFromWebPage(isNewCache, content);
            }
            if (getSpoilers)
            {
                ReadSpoilersFromWebPage(content);
            }
            if (getTravelBugs)
            {
                ReadTravelBugsFromWebPage(content);
            }
        }

        /// <summary>
        /// Raises Progress only when a handler is attached, with this cache as the sender.
        /// </summary>
        public void OnProgress(ProgressEventArgs e)
		{
            if (Progress != null)
            {
                Progress(this, e);
            }
		}
        #endregion

        #region import
        /// <summary>
        /// convert gpx file to caches
        /// </summary>
        /// <param name="fileName"></param>
        private void ImportFile(string fileName)
        {
            // Takes the first wpt element under the gpx root as the cache and each later wpt as
            // one of its waypoints; a missing file throws ApplicationException naming it.
            if (! File.Exists(fileName))
            {
                throw new ApplicationException(Strings.ProgramFileNotFound + fileName + Strings.ProgramEndQuote);
            }
            XmlDocument doc = new XmlDocument();
            // A null XmlResolver keeps the load from fetching external resources such as a
            // referenced DTD.
            doc.XmlResolver = null;
            doc.Load(fileName);
            bool first = true;
            foreach (XmlNode node in doc.ChildNodes)
            {
                if (node.NodeType == XmlNodeType.Element && node.Name == Strings.XmlElementGpx)
                {
                    foreach (XmlNode n in node.ChildNodes)
                    {
                        if (n.NodeType == XmlNodeType.Element && n.Name == Strings.XmlElementExtensionWpt)
                        {
                            // For the cache element: reset the fields, read only the code with a
                            // scratch Cache, and load the stored row for that code when there is
                            // one, so the Save below updates it instead of inserting a duplicate.
                            if (first)
                            {
                                first = false;
                                Init();
                                Cache testC = new Cache();
                                if (testC.ReadCacheXmlData(n, true))
                                {
                                    try
                                    {
                                        Initialise(testC.Code);
                                    }
                                    catch (DataNotFoundException)
                                    {
                                    }
                                }
                                // False means the element was handled as a waypoint, so nothing is
                                // saved and the rest of the file is skipped.
                                if (! ReadCacheXmlData(n, false))
                                {
                                    return;
                                }
                                Save();
                            }
                            else
                            {
                                // Later wpt elements become waypoints of the cache saved above,
                                // through its Id.
                                Waypoint w = new Waypoint();
                                w.CacheId = Id;
                                w.LoadFromGpx(n);
                                w.Save(true);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Imports a folder tree; the primary progress maximum is the folder count from
        /// CountInFolder, and the private overload raises it once per folder.
        /// </summary>
        public void ImportFolder(string folder, bool refreshFromWeb, bool getAttributes, bool getMap, bool getLogs, bool getSpoilers, bool getTravelBugs, bool skipExisting, bool deleteImportFile)
        {
            ProgressEventArgs p = new ProgressEventArgs(Strings.ProgramImporting + folder, CountInFolder(folder), true, ProgressBar.Primary);
            ImportFolder(folder, refreshFromWeb, getAttributes, getMap, getLogs, getSpoilers, getTravelBugs, skipExisting, deleteImportFile, p);
        }

        private void ImportFolder(string folder, bool refreshFromWeb, bool getAttributes, bool getMap, bool getLogs, bool getSpoilers, bool getTravelBugs, bool skipExisting, bool deleteImportFile, ProgressEventArgs p)
        {
			int categoryId = -1;
            // The category is named after the text after the last Strings.PathSeparator; a folder
            // whose last segment is north uses the category described as north, created below when
            // none exists.
            string filter = folder.Substring(folder.LastIndexOf(Strings.PathSeparator) + 1);
            foreach (CacheCategory cc in CacheCategory.GetCacheCategorys())
            {
                if (cc.Description == filter)
                {
                    categoryId = cc.Id;
                    break;
                }
            }
            if (categoryId == -1)
            {
                // first time we have seen this category; so add it
                CacheCategory cc = new CacheCategory();
                cc.Description = filter;
                cc.Save();
                categoryId = cc.Id;
            }
            p.StatusMessage = Strings.ProgramImportingCategory + filter;
            OnProgress(p);

            // The secondary bar counts the XML files plus one.
            ProgressEventArgs ps = new ProgressEventArgs(Strings.ProgramImporting + filter, Directory.GetFiles(folder, Strings.FileImportXmlSearch).Length + 1, true, ProgressBar.Secondary);
            OnProgress(ps);
            foreach (string filename in Directory.GetFiles(folder, Strings.FileImportXmlSearch))
            {
                try
                {
                    // The file name without extension is taken as the cache code for the existence
                    // check.
                    string code = Path.GetFileNameWithoutExtension(filename);
                    ps.StatusMessage = Strings.ProgramImportingCacheFile + code;
                    OnProgress(ps);
                    // is this a cache we already have?
                    try
                    {
                        // A failed lookup leaves Id at -1, because Initialise resets the fields
                        // before querying, so the test below sees a new cache.
                        Initialise(code);
                    }
                    catch (DataNotFoundException)
                    {
                    }
                    if (Id == -1 || ! skipExisting)
                    {
                        // ImportFile reads the file into this instance, and the folder's category
                        // then replaces whatever category the cache had.
                        ImportFile(filename);
                        CategoryId = categoryId;
                        Save();
                        if (refreshFromWeb)
                        {
                            LoadFromWeb(getAttributes, getMap, getLogs, getSpoilers, getTravelBugs);
                        }
                        if (deleteImportFile)
                        {
                            try
                            {
                                File.Delete(filename);
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                catch (ActionCancelledException ex)
                {
                    // Cancellation stops the whole import; any other error is logged and the next
                    // file is tried.
                    throw ex;
                }
                catch (Exception ex)
                {
                    BrariraProgram.WriteLog(Strings.ProgramError + ex.Message);
                }
            }
            // Travel bug files are read in a second pass with their own secondary progress.
            ps = new ProgressEventArgs(Strings.ProgramImporting + folder, Directory.GetFiles(folder, Strings.FileImportTravelBugXmlSearch).Length + 1, true, ProgressBar.Secondary);
            OnProgress(ps);
            foreach (string filename in Directory.GetFiles(folder, Strings.FileImportTravelBugXmlSearch))
            {
                try
                {
                    string code = Path.GetFileNameWithoutExtension(filename);
                    ps.StatusMessage = Strings.ProgramImportingTravelBug + code;
                    OnProgress(ps);
                    TravelBug tb = new TravelBug();
                    Stream fileStream = new FileStream(filename, FileMode.Open);
                    try
                    {
                        // The file is deserialized into a temporary TravelBug whose fields are
                        // copied onto a fresh one; the file's Id is kept as GroundspeakId.
                        XmlSerializer serializer = new XmlSerializer(typeof(TravelBug));
                        TravelBug tempTb = (TravelBug)serializer.Deserialize(fileStream);
                        fileStream.Close();
                        tb.GroundspeakId = tempTb.Id;
                        tb.Code = tempTb.Code;
                        tb.TrackerId = tempTb.TrackerId;
                        tb.Name = tempTb.Name;
                        tb.Owner = tempTb.Owner;
                        tb.ReleasedDate = tempTb.ReleasedDate;
                        tb.RetrievedCacheCode = tempTb.RetrievedCacheCode;
                        tb.RetrievedDate = tempTb.RetrievedDate;
                        tb.PlacedCacheCode = tempTb.PlacedCacheCode;
                        tb.PlacedDate = tempTb.PlacedDate;
                    }
                    finally
                    {
                        if (fileStream != null)
                        {
                            fileStream.Dispose();
                        }
                    }
                    tb.Save();
                    if (deleteImportFile)
                    {
                        try
                        {
                            File.Delete(filename);
                        }
                        catch
                        {
                        }
                    }
                }
                catch (ActionCancelledException ex)
                {
                    throw ex;
                }
                catch (Exception ex)
                {
                    BrariraProgram.WriteLog(Strings.ProgramError + ex.Message);
                }
            }
            // Subfolders share the same primary progress object, which is what the CountInFolder
            // total is for.
            foreach (string subFolder in Directory.GetDirectories(folder))
            {
                ImportFolder(subFolder, refreshFromWeb, getAttributes, getMap, getLogs, getSpoilers, getTravelBugs, skipExisting, deleteImportFile, p);
            }
            // Directory.Delete without the recursive flag removes only an empty folder, so the
            // folder goes only when all its files and subfolders were removed; failures are
            // ignored.
            if (deleteImportFile)
            {
                try
                {
                    Directory.Delete(folder);
                }
                catch
                {
                }
            }
        }
        #endregion

        #region import cache file for import
        /// <summary>
        /// Imports one GPX or LOC file chosen by its lowercased extension and returns the number of
        /// caches saved. Every failure except cancellation comes back as ApplicationException
        /// prefixed with ProgramInvalidFileFormatPrefix, including the invalid-format exception
        /// thrown in the switch, which the general catch rewraps. The file is deleted only after a
        /// successful import.
        /// </summary>
        public int Import(string fileName, int cacheCategoryId, bool refreshFromWeb, bool getAttributes, bool getMap, bool getLogs, bool getSpoilers, bool getTravelBugs, bool deleteImportFile, bool skipExisting, string logFileName)
        {
            _importCount = 0;
            if (!File.Exists(fileName))
            {
                throw new ApplicationException(Strings.ProgramFileNotFound + fileName + Strings.ProgramEndQuote);
            }
            try
            {
                switch (Path.GetExtension(fileName).ToLower())
                {
                    case Strings.ExtensionGpx:
                        ImportGpxFile(fileName, cacheCategoryId, refreshFromWeb, getAttributes, getMap, getLogs, getSpoilers, getTravelBugs, skipExisting, logFileName);
                        break;
                    case Strings.ExtensionLoc:
                        ImportLocFile(fileName, cacheCategoryId, refreshFromWeb, getAttributes, getMap, getLogs, getSpoilers, getTravelBugs, skipExisting, logFileName);
                        break;
                    default:
                        throw new ApplicationException(Strings.ProgramInvalidFileFormat);
                } 
            }
            catch (ActionCancelledException ex)
            {
                throw ex;
            }
            catch (XmlException ex)
            {
                // maybe it's an old invalid format
                // read it in
                using (StreamReader sr = new StreamReader(fileName))
                {
                    string content = sr.ReadToEnd();
                    sr.Close();
                    // When the text does not yet start with XmlGpxTag, the file is rewritten as
                    // that tag followed by the text from two characters past
                    // XmlNamespaceTopografixUrl, and the import is retried. The rewritten file
                    // starts with the tag, so a second parse failure falls through to the
                    // ApplicationException below instead of rewriting again.
                    if (! content.StartsWith(Strings.XmlGpxTag))
                    {
                        content = Strings.XmlGpxTag + content.Substring(content.IndexOf(Strings.XmlNamespaceTopografixUrl) + 2);
                        // and re-write it
                        using (StreamWriter sw = new StreamWriter(fileName))
                        {
                            sw.Write(content);
                            sw.Close();
                            // and retry importing
                            return Import(fileName, cacheCategoryId, refreshFromWeb, getAttributes, getMap, getLogs, getSpoilers, getTravelBugs, deleteImportFile, skipExisting, logFileName);
                        }
                    }
                }
                throw new ApplicationException(Strings.ProgramInvalidFileFormatPrefix + ex.Message);
            }
            catch (Exception ex)
            {
                throw new ApplicationException(Strings.ProgramInvalidFileFormatPrefix + ex.Message);
            }
            if (deleteImportFile)
            {
                try
                {
                    File.Delete(fileName);
                }
                catch
                {
                }
            }
            return ImportCount;
        }
        #endregion

        #region import file formats
        #region gpx file format
        /// <summary>
        /// Imports each cache wpt of a GPX file, logging a failing element to logFileName and going
        /// on. When the root's first child is a name element whose lowercased text starts with
        /// GsakPrefix, every wpt is read as a waypoint and attached to the cache its name points
        /// to.
        /// </summary>
        private void ImportGpxFile(string fileName, int cacheCategoryId, bool refreshFromWeb, bool getAttributes, bool getMap, bool getLogs, bool getSpoilers, bool getTravelBugs, bool skipExisting, string logFileName)
        {
            ProgressEventArgs p = new ProgressEventArgs(Strings.ProgramParsingXmlImport, 20, true, ProgressBar.Primary);
            OnProgress(p);
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(fileName);
            foreach (XmlNode node in doc.ChildNodes)
            {
                if (node.NodeType == XmlNodeType.Element && node.Name == Strings.XmlElementGpx)
                {
                    bool gsType = false;
                    if (node.ChildNodes.Count > 0)
                    {
                        XmlNode wptNode = node.ChildNodes[0];
                        if (wptNode.NodeType == XmlNodeType.Element && wptNode.Name == Strings.XmlElementName && wptNode.InnerText.ToLower().StartsWith(Strings.GsakPrefix))
                        {
                            gsType = true;
                        }
                    }
                    int parsed = 0;
                    // The maximum counts every child node of the root, not only wpt elements.
                    p.Maximum = node.ChildNodes.Count;
                    foreach (XmlNode n in node.ChildNodes)
                    {
                        if (n.NodeType == XmlNodeType.Element && n.Name == Strings.XmlElementExtensionWpt)
                        {
                            try
                            {
                                if (gsType)
                                {
                                    parsed++;
                                    p.StatusMessage = Strings.ProgramParsingCache + parsed.ToString();
                                    OnProgress(p);
                                    ReadWaypointXmlGsData(n);
                                }
                                else
                                {
                                    bool exists = false;
                                    // A scratch Cache reads only up to the name element to get the
                                    // code; Initialise then loads the stored cache into this
                                    // instance or, when there is none, resets it with that code.
                                    Cache tempC = new Cache();
                                    if (tempC.ReadCacheXmlData(n, true))
                                    {
                                        parsed++;
                                        p.StatusMessage = Strings.ProgramImportingCache + tempC.Code;
                                        OnProgress(p);
                                        try
                                        {
                                            Initialise(tempC.Code);
                                            exists = true;
                                        }
                                        catch (DataNotFoundException)
                                        {
                                        }
                                        // Stored caches are skipped only with skipExisting;
                                        // otherwise the file's values are read over the stored
                                        // ones, and fields the file lacks keep their stored
                                        // values.
                                        if (! skipExisting || ! exists)
                                        {
                                            // A cache not stored yet has CategoryId -1 after
                                            // Initialise's reset, so only new or uncategorised
                                            // caches take the import category.
                                            if (CategoryId == -1)
                                            {
                                                CategoryId = cacheCategoryId;
                                            }
                                            if (ReadCacheXmlData(n, false))
                                            {
                                                Save();
                                                _importCount ++;
                                                // The web refresh is only tried for codes starting
                                                // with Strings.CodePrefixGroundspeak, and its errors
                                                // are swallowed because the file data is already
                                                // saved. LoadFromWeb records the original
                                                // coordinates and fetches tiles itself, which is why
                                                // the else branch does both only for caches not
                                                // refreshed.
                                                if (refreshFromWeb && Code.StartsWith(Strings.CodePrefixGroundspeak))
                                                {
                                                    try
                                                    {
                                                        LoadFromWeb(getAttributes, getMap, getLogs, getSpoilers, getTravelBugs);
                                                    }
                                                    catch
                                                    {
                                                    }
                                                }
                                                else
                                                {
                                                    SaveOriginalCoordinateAsWaypoint();
                                                    if (getMap)
                                                    {
                                                        GetMapTiles();
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch (ActionCancelledException ex)
                            {
                                throw ex;
                            }
                            catch (Exception ex)
                            {
                                StreamWriter log = File.AppendText(logFileName);
                                log.WriteLine(Strings.ProgramErrorParsing + n.ToString() + Strings.ProgramErrorMessage + ex.Message + Strings.Newline);
                                log.Close();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads one wpt element into this instance; missing or non-numeric lat and lon attributes
        /// throw before any child is read. With checkForExisting it returns true as soon as the
        /// name element sets Code, so only fields that come earlier are filled. It returns false
        /// after handing a waypoint-typed element to ReadWaypointXmlGsData.
        /// </summary>
        private bool ReadCacheXmlData(XmlNode n, bool checkForExisting)
        {
			double latitude = Double.Parse(n.Attributes[Strings.XmlAttributeLat].InnerText, Program.CultureInfo.NumberFormat);			
			double longitude = Double.Parse(n.Attributes[Strings.XmlAttributeLon].InnerText, Program.CultureInfo.NumberFormat);
			this.Position = new Position(Settings.PositionFormat, latitude, longitude);
            foreach (XmlNode node in n.ChildNodes)
            {
                if (node.NodeType == XmlNodeType.Element)
                {
                    string name = node.Name;
                    switch (name)
                    {
                        case Strings.XmlElementTime:
                            DateHidden = Convert.ToDateTime(node.InnerText, Program.CultureInfo.DateTimeFormat);
                            break;
                        case Strings.XmlElementName:
                            Code = node.InnerText;
                            if (checkForExisting)
                            {
                                return true;
                            }
                            break;
                        case Strings.XmlElementDescription:
                            Name = node.InnerText;
                            break;
                        case Strings.XmlElementSym:
                            // Sym text containing StatusFound marks the cache found; other values
                            // leave Status as it is.
                            if (node.InnerText.Contains(Strings.StatusFound))
                            {
                                Status = CacheStatus.Found;
                            }
                            break;
                        case Strings.XmlElementType:
                            // Init discards what was read so far, and ReadWaypointXmlGsData may
                            // load the parent cache through Initialise, so after a false result
                            // the instance holds that cache or defaults, not this element's data.
                            if (node.InnerText == Strings.XmlWaypointType || node.InnerText.StartsWith(Strings.Waypoints))
                            {
                                Init();
                                ReadWaypointXmlGsData(n);
                                return false;
                            }
                            break;
                        case Strings.XmlElementUrl:
                            Url = node.InnerText;
                            break;
                        // The cache data may be a prefixed element directly under wpt, an
                        // unprefixed geocache element, or sit inside an extensions element; all
                        // three go to ReadGroundspeakCacheXmlData.
                        case Strings.XmlElementGroundspeakCache:
                            ReadGroundspeakCacheXmlData(node, Strings.XmlExtensionPrefix);
                            break;
                        case Strings.XmlElementGeocache:
                            ReadGroundspeakCacheXmlData(node, string.Empty);
                            break;
                        case Strings.XmlElementExtensions:
                            foreach (XmlNode n2 in node.ChildNodes)
                            {
                                if (n2.NodeType == XmlNodeType.Element && n2.Name == Strings.XmlElementGroundspeakCache)
                                {
                                    ReadGroundspeakCacheXmlData(n2, Strings.XmlExtensionPrefix);
                                }
                            }
                            break;
                    }
                }
            }
            // When Code starts with GeocachingPrefix and contains a space, and Name starts with
            // the part before the first space, Code is cut to that part. Example: with P as that
            // prefix, code P + "123 extra" and name P + "123 title" give Code P + "123".
            if (Code.StartsWith(Strings.GeocachingPrefix) && Code.IndexOf(Strings.Space) != -1)
            {
                string suggestedCode = Code.Substring(0, Code.IndexOf(Strings.Space));
                if (Name.StartsWith(suggestedCode))
                {
                    Code = suggestedCode;
                }
            }
            return true;
        }

        /// <summary>
        /// Reads a wpt element as a waypoint and attaches it to the stored cache whose code matches
        /// the waypoint's name after its first two characters. The lookup uses Initialise, so this
        /// instance is left holding the parent cache, or reset when none is found.
        /// </summary>
        private void ReadWaypointXmlGsData(XmlNode n)
        {
            Waypoint w = new Waypoint();
            double latitude = Double.Parse(n.Attributes[Strings.XmlAttributeLat].InnerText, Program.CultureInfo.NumberFormat);
            double longitude = Double.Parse(n.Attributes[Strings.XmlAttributeLon].InnerText, Program.CultureInfo.NumberFormat);
            w.Position = new Position(Settings.PositionFormat, latitude, longitude);
            string code = string.Empty;
            foreach (XmlNode node in n.ChildNodes)
            {
                if (node.NodeType == XmlNodeType.Element)
                {
                    switch (node.Name)
                    {
                        case Strings.XmlElementName:
                            code = node.InnerText;
                            break;
                        case Strings.XmlElementDescription:
                            w.Name = node.InnerText;
                            break;
                        case Strings.XmlElementComment:
                            w.Notes = node.InnerText;
                            break;
                        case Strings.XmlElementSym:
                            // The lowercased sym text is tested with Contains in this order and
                            // the first match wins; no match gives Reference, and a missing sym
                            // element leaves the Waypoint's default type.
                            string t = node.InnerText.ToLower();
                            if (t.Contains(Strings.WptStageType))
                            {
                                w.Type = WaypointType.Stage;
                            }
                            else if (t.Contains(Strings.ParkingGS))
                            {
                                w.Type = WaypointType.Parking;
                            }
                            else if (t.Contains(Strings.TrailGS))
                            {
                                w.Type = WaypointType.Trailhead;
                            }
                            else if (t.Contains(Strings.QuestionGS))
                            {
                                w.Type = WaypointType.Question;
                            }
                            else if (t.Contains(Strings.FinalGS))
                            {
                                w.Type = WaypointType.Final;
                            }
                            else
                            {
                                w.Type = WaypointType.Reference;
                            }
                            break;
                    }
                }
            }
            // The first two characters of the name are replaced by Strings.CodePrefixGroundspeak;
            // a name "XY1234" looks up that prefix + "1234". Names of two characters or fewer, and
            // waypoints whose cache is not stored, are dropped without error.
            if (code != string.Empty && code.Length > 2)
            {
                code = Strings.CodePrefixGroundspeak + code.Substring(2);
                try
                {
                    Initialise(code);
                    w.CacheId = Id;
                    SaveOrUpdateWaypoint(w);
                }
                catch (DataNotFoundException)
                {
                }
            }
        }

        /// <summary>
        /// Reads the cache element's attributes and children into this instance; suffix is the tag
        /// prefix to strip. A bad rating, a missing or non-numeric log id, or a description without
        /// an html attribute throws out of this method to the caller.
        /// </summary>
        private void ReadGroundspeakCacheXmlData(XmlNode n, string suffix)
        {
            if (n.Attributes[Strings.XmlAttributeId] != null)
            {
                Guid = n.Attributes[Strings.XmlAttributeId].Value;
            }
            if (n.Attributes[Strings.XmlAttributeAvailable] != null)
            {
                // bool.Parse accepts True or False in any letter case and throws for other text.
                Available = bool.Parse(n.Attributes[Strings.XmlAttributeAvailable].Value);
            }
			if (n.Attributes[Strings.XmlAttributeArchived] != null)
            {
				Archived = bool.Parse(n.Attributes[Strings.XmlAttributeArchived].Value);
			}
			// The status attribute can only set the flags, never clear them; its lowercased value
			// is compared with the available and archived attribute names.
			if (n.Attributes[Strings.XmlAttributeStatus] != null)
			{
				switch (n.Attributes[Strings.XmlAttributeStatus].Value.ToLower())
				{
					case Strings.XmlAttributeAvailable: 
						Available = true;
                        break;
					case Strings.XmlAttributeArchived: 
						Archived = true;
                        break;
				}
			}
            foreach (XmlNode node in n.ChildNodes)
            {
                if (node.NodeType == XmlNodeType.Element)
                {
                    string tag = node.Name;
                    // remove any prefix
                    if (tag.Length > suffix.Length)
                    {
                        // Any tag longer than suffix loses its first suffix.Length characters;
                        // with an empty suffix nothing is cut.
                        tag = tag.Substring(suffix.Length);
                    }
                    switch (tag)
                    {
                        case Strings.XmlElementName:
                            Name = node.InnerText;
                            break;
						case Strings.XmlElementPlacedBy:
						case Strings.XmlElementOwner:
                            Owner = node.InnerText;
                            break;
                        case Strings.XmlElementType:
                            string type = node.InnerText;
                            // A type ending in MystTypeWording loses its last six characters and
                            // marks the cache found.
                            if (type.EndsWith(Strings.MystTypeWording))
                            {
                                type = type.Substring(0, type.Length - 6);
                                Status = CacheStatus.Found;
                            }
                            // The type is then cut at the first space and at the first ampersand.
                            // Example: "Multi xyz" becomes "Multi", which Enum.Parse below matches
                            // to CacheType.Multi ignoring case.
                            if (type.IndexOf(Strings.Space) != -1)
                            {
                                type = type.Substring(0, type.IndexOf(Strings.Space));
                            }
                            if (type.IndexOf(Strings.Ampersand) != -1)
                            {
                                type = type.Substring(0, type.IndexOf(Strings.Ampersand));
                            }
                            try
                            {
                                // Keyword tests on the full lowercased text come before the parse,
                                // in this order, and any failure gives Traditional. Through the
                                // Type setter an unsaved cache may also have its Status moved to
                                // NotStarted.
                                if (node.InnerText.ToLower().Contains(Strings.EarthCaches) || type.IndexOf(Strings.EarthCache) != -1)
                                {
                                    this.Type = CacheType.Earth;
                                }
                                else if (node.InnerText.ToLower().Contains(Strings.ApeCache))
                                {
                                    this.Type = CacheType.Ape;
                                }
                                else if (node.InnerText.ToLower().Contains(Strings.TrashCache))
                                {
                                    this.Type = CacheType.Trash;
                                }
                                else if (node.InnerText.ToLower().Contains(Strings.WherigoCache))
                                {
                                    this.Type = CacheType.WhereIGo;
                                }
                                else if (node.InnerText.ToLower().Contains(Strings.MazeCache))
                                {
                                    this.Type = CacheType.Maze;
                                }
                                else if (node.InnerText.ToLower().Contains(Strings.MysteryCache))
                                {
                                    this.Type = CacheType.Mystery;
                                }
                                else
                                {
                                    this.Type = (CacheType)Enum.Parse(typeof(CacheType), type, true);
                                }
                            }
                            catch (Exception)
                            {
                                Type = CacheType.Traditional;
                            }
                            break;
                        case Strings.XmlElementContainer:
                            try
                            {
                                Size = (CacheSize)Enum.Parse(typeof(CacheSize), node.InnerText, true);
                            }
                            catch
                            {
                                Size = CacheSize.Unknown;
                            }
                            break;
                        case Strings.XmlElementDifficulty:
                            // Ratings are parsed with the program culture; a bad value throws and
                            // ends this read.
                            this.Difficulty = Double.Parse(node.InnerText, Program.CultureInfo.NumberFormat);
                            break;
                        case Strings.XmlElementTerrain:
                            this.Terrain = Double.Parse(node.InnerText, Program.CultureInfo.NumberFormat);
                            break;
                        case Strings.XmlElementShortDescription:
                        case Strings.XmlElementShortDescriptionAlt:
                            this.ShortDescription = node.InnerText;
                            // The html attribute must be present. HTML short descriptions go
                            // through Program.ReplaceHtml, while HTML long descriptions are kept
                            // and wrapped in the pre and post markup.
                            if (node.Attributes[Strings.XmlAttributeHtml].Value.ToLower() == Strings.XmlTrueLowerCase)
                            {
                                this.ShortDescription = Program.ReplaceHtml(this.ShortDescription);
                            }
                            break;
                        case Strings.XmlElementLongDescription:
                        case Strings.XmlElementLongDescriptionAlt:
                            this.LongDescription = node.InnerText;
                            if (node.Attributes[Strings.XmlAttributeHtml].Value.ToLower() == Strings.XmlTrueLowerCase)
                            {
                                this.LongDescription = Strings.LongDescriptionPreHtml + this.LongDescription + Strings.LongDescriptionPostHtml;
                            }
                            break;
                        case Strings.XmlElementEncodedHints:
                        case Strings.XmlElementHints:
                            Hints = node.InnerText;
                            break;
                        case Strings.XmlElementLogs:
                            // have to save the cache now, or Id won't have been assigned and we won't be able to save the logs
                            Save();
                            // Stored logs are cleared, keeping unsent ones, only when the file
                            // brings log entries.
                            if (node.ChildNodes.Count > 0)
                            {
                                DeleteLogs(true);
                            }
                            int count = 0;
                            foreach (XmlNode logNode in node.ChildNodes)
                            {
                                // The id is parsed outside the per-log try, so a missing or
                                // non-numeric id ends the whole read instead of skipping one log.
                                int id = int.Parse(logNode.Attributes[Strings.XmlAttributeId].Value);
                                try
                                {
                                    if (id == 0)
                                    {
                                        // duplicate of found event in the Status of the Cache
                                        foreach (XmlElement child in logNode.ChildNodes)
                                        {
                                            if (child.NodeType == XmlNodeType.Element)
                                            {
                                                string childTag = child.Name;
                                                // remove any prefix
                                                if (childTag.StartsWith(suffix))
                                                {
                                                    childTag = childTag.Substring(suffix.Length);
                                                }
                                                switch (childTag)
                                                {
                                                    case Strings.XmlElementTime:
                                                    case Strings.XmlElementLogDate:
                                                        // Only the date of an id 0 entry is used, as
                                                        // DateStatusChanged; such an entry is not saved as a
                                                        // log.
                                                        DateStatusChanged = Convert.ToDateTime(child.InnerText, Program.CultureInfo.DateTimeFormat);
                                                        break;
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        CacheLog log = new CacheLog();
                                        log.CacheId = Id;
                                        // Other entries are parsed by ParseDataWM and saved under
                                        // this cache's Id, which the Save above provides.
                                        log.ParseDataWM(logNode);
                                        log.Save();
                                    }
                                }
                                catch (Exception ex)
                                {
                                    BrariraProgram.WriteLog(Strings.ProgramErrorParsingLogs + ex.Message);
                                }
                                // Every log node counts, including id 0 entries and failed ones.
                                // Example: with Settings.MaxLogCount 5 the loop stops after the
                                // fifth node; 0 or less means no limit.
                                count ++;
                                if (Settings.MaxLogCount > 0 && count >= Settings.MaxLogCount)
                                {
                                    break;
                                }
                            }
                            break;
                    }
                }
            }
        }
        #endregion

        #region loc file format
        /// <summary>
        /// Imports a LOC file: each waypoint element under the location root becomes one cache,
        /// with the code from the name element's id attribute, name and owner from its text, and
        /// position from the coordinate element. Errors per element go to logFileName; cancellation
        /// is rethrown.
        /// </summary>
        private void ImportLocFile(string fileName, int cacheCategoryId, bool refreshFromWeb, bool getAttributes, bool getMap, bool getLogs, bool getSpoilers, bool getTravelBugs, bool skipExisting, string logFileName)
        {
            int parsed = 0;
            _importCount = 0;
			ProgressEventArgs p = new ProgressEventArgs(Strings.ProgramParsingXmlImport, 20, true, ProgressBar.Primary);
            OnProgress(p);
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(fileName);
                foreach (XmlNode node in doc.ChildNodes)
                {
                    if (node.NodeType == XmlNodeType.Element && node.Name == Strings.XmlElementLocation)
                    {
                        p.Maximum = node.ChildNodes.Count;
                        foreach (XmlNode n in node.ChildNodes)
                        {
                            try
                            {
                                if (n.NodeType == XmlNodeType.Element && n.Name == Strings.XmlElementWaypoint)
                                {
                                    parsed ++;
                                    p.StatusMessage = Strings.ProgramParsingCache + parsed.ToString();
                                    OnProgress(p);
                                    bool exists = false;
                                    // The fields are reset for each element, then the name
                                    // element's id drives a lookup that loads the stored cache and
                                    // sets exists.
                                    Init();
                                    foreach (XmlNode node2 in n.ChildNodes)
                                    {
                                        if (node2.NodeType == XmlNodeType.Element)
                                        {
                                            switch (node2.Name)
                                            {
                                                case Strings.XmlElementName:
                                                    try
                                                    {
                                                        Initialise(node2.Attributes[Strings.XmlAttributeId].InnerText);
                                                        exists = true;
                                                    }
                                                    catch (DataNotFoundException)
                                                    {
                                                    }
                                                    break;
                                            }
                                        }
                                    }
                                    // Code is set even when the lookup fails, since Initialise
                                    // stores it before querying; it stays empty only when the
                                    // element has no name child, and then the element is skipped.
                                    if (Code != string.Empty)
                                    {
                                        if (! skipExisting || ! exists)
                                        {
					                        foreach (XmlNode node2 in n.ChildNodes)
                                            {
                                                if (node2.NodeType == XmlNodeType.Element)
                                                {
                                                    switch (node2.Name)
                                                    {
                                                        case Strings.XmlElementName:
                                                            // LocNewline becomes CrLf, and the text is split at
                                                            // XmlFormatBy: Name is the text before the match and
                                                            // Owner starts four characters past the match start.
                                                            // Example: with the match at index 10, Name is
                                                            // characters 0 to 9 and Owner starts at 14. Without
                                                            // a match Name becomes the code and Owner keeps its
                                                            // value.
                                                            ShortDescription = node2.InnerText.Replace(Strings.LocNewline, Strings.NewlineCrLf);
                                                            int k = ShortDescription.IndexOf(Strings.XmlFormatBy);
                                                            if (k != -1)
                                                            {
                                                                this.Name = ShortDescription.Substring(0, k);
                                                                this.Owner = ShortDescription.Substring(k + 4);
                                                            }
                                                            else
                                                            {
                                                                this.Name = Code;
                                                            }
                                                            break;
                                                        case Strings.XmlElementCoordinate:
                                                            double latitude = Double.Parse(node2.Attributes[Strings.XmlAttributeLat].InnerText, Program.CultureInfo.NumberFormat);
                                                            double longitude = Double.Parse(node2.Attributes[Strings.XmlAttributeLon].InnerText, Program.CultureInfo.NumberFormat);
                                                            this.Position = new Position(Settings.PositionFormat, latitude, longitude);
                                                            break;
                                                    }
                                                }
                                            }
                                            // Category handling is the same as in the GPX import.
                                            if (CategoryId == -1)
                                            {
                                                CategoryId = cacheCategoryId;
                                            }
                                            // Unlike the GPX import, the web refresh runs before
                                            // this Save; LoadFromWeb saves as well, and its
                                            // failures are ignored so the file values are still
                                            // saved.
                                            if (refreshFromWeb && Code.StartsWith(Strings.CodePrefixGroundspeak))
                                            {
                                                try
                                                {
                                                    LoadFromWeb(getAttributes, getMap, getLogs, getSpoilers, getTravelBugs);
                                                }
                                                catch
                                                {
                                                }
                                            }
                                            Save();
                                            _importCount ++;
                                        }
                                    }
                                }
                            }
                            catch (ActionCancelledException ex)
                            {
                                throw ex;
                            }
                            catch (Exception ex)
                            {
                                StreamWriter log = File.AppendText(logFileName);
                                log.WriteLine(Strings.ProgramErrorParsing + n.ToString() + Strings.ProgramErrorMessage + ex.Message + Strings.Newline);
                                log.Close();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
        #endregion

        #region import from web
        /// <summary>
        /// Builds a search URL from a postal code with spaces replaced by Strings.Plus, adds the
        /// found parameter when found is Unchecked, and runs the shared import with no position and
        /// a distance of 0.
        /// </summary>
        public int ImportFromWeb(string postCode, int cacheTypeId, DateTime datePlaced, int terrain, int difficulty, int cacheCategoryId, CheckState found, CheckState disabled, CheckState archived, int maxCount, string logFileName, bool fastMode, bool getAttributes, bool getMap, bool getLogs, bool getSpoilers, bool getTravelBugs, bool skipExisting)
        {
            string url = Settings.SearchUrl + Strings.UrlSearchArgument + postCode.Replace(Strings.Space, Strings.Plus) + Strings.UrlSearchParamInherit;
            if (found == CheckState.Unchecked)
            {
                url += Strings.UrlSearchFound;
            }
            return ImportFromWeb(url, null, 0, cacheTypeId, datePlaced, terrain, difficulty, cacheCategoryId, found, disabled, archived, maxCount, logFileName, fastMode, getAttributes, getMap, getLogs, getSpoilers, getTravelBugs, skipExisting);
        }

        /// <summary>
        /// Same search around a position; distance is checked while importing, in the units of
        /// Settings.DistanceUnits.
        /// </summary>
        public int ImportFromWeb(Position position, int distance, int cacheTypeId, DateTime datePlaced, int terrain, int difficulty, int cacheCategoryId, CheckState found, CheckState disabled, CheckState archived, int maxCount, string logFileName, bool fastMode, bool getAttributes, bool getMap, bool getLogs, bool getSpoilers, bool getTravelBugs, bool skipExisting)
        {
            string url = Settings.SearchUrl + Strings.UrlSearchArgumentWpt + position.Latitude.ToString(Program.CultureInfo.NumberFormat) + Strings.UrlSeparatorLonSearch + position.Longitude.ToString(Program.CultureInfo.NumberFormat);
            if (found == CheckState.Unchecked)
            {
                url += Strings.UrlSearchFound;
            }
            return ImportFromWeb(url, position, distance, cacheTypeId, datePlaced, terrain, difficulty, cacheCategoryId, found, disabled, archived, maxCount, logFileName, fastMode, getAttributes, getMap, getLogs, getSpoilers, getTravelBugs, skipExisting);
        }

        /// <summary>
        /// Walks the result pages and imports listed caches that pass the filters, until maxCount
        /// are saved, the pages run out, 100 pages were read, or a saved cache lies beyond distance
        /// from position. Returns the number saved, which ImportCount also reports.
        /// </summary>
        private int ImportFromWeb(string url, Position position, int distance, int cacheTypeId, DateTime datePlaced, int terrain, int difficulty, int cacheCategoryId, CheckState found, CheckState disabled, CheckState archived, int maxCount, string logFileName, bool fastMode, bool getAttributes, bool getMap, bool getLogs, bool getSpoilers, bool getTravelBugs, bool skipExisting)
        {
            _importCount = 0;
            ProgressEventArgs p = new ProgressEventArgs(Strings.ProgramParsingXmlImport, maxCount, true, ProgressBar.Primary);
            // The log file is deleted first, so afterwards it only holds errors from this run.
            if (File.Exists(logFileName))
            {
                File.Delete(logFileName);
            }
			int count = 0;
            bool first = true;
            string content = string.Empty;
            // The returns and breaks inside end the loop before maxCount when the results run out.
            while (_importCount < maxCount)
            {
                // The maximum grows with the page count. Example: maxCount 50 gives 52 before the
                // first page and 58 once three pages have been read.
                p.Maximum = (count + 1) * 2 + maxCount;
                p.StatusMessage = Strings.ProgramSearchingWebForCaches;
                OnProgress(p);
                if (first)
                {
                    content = Program.GetWebPage(url, true);
                    first = false;
                }
                else
                {
                    // After 100 pages the import stops with a note in the log file.
                    if (count == 100)
                    {
                        StreamWriter log = File.AppendText(logFileName);
                        log.WriteLine(Strings.ProgramErrorXml100);
                        log.Close();
                        break;
                    }
                    // The next page is requested from the current page's content; an empty result
                    // ends the search.
                    content = Program.GetNextWebPage(url, content, Strings.HtmlIdNext);
                    if (content == string.Empty)
                    {
                        break;
                    }
                }
                // Marker text and line feeds are stripped and the text narrowed to the result
                // list, which ReadNextWebXml consumes from the front.
                string temp = content.Replace(Strings.XmlDohForNextWebPage, string.Empty).Replace(Strings.LineFeed, string.Empty).Replace(Strings.ProgramIdNextPage, string.Empty);
                temp = Program.GetContent(temp, Strings.ProgramCacheListStart, Strings.HtmlTableEnd);
                count ++;
                p.StatusMessage = Strings.ProgramParsingWebPage + count.ToString();
                OnProgress(p);
                List<CacheImport> caches = new List<CacheImport>();
                CacheImport cacheDetail = ReadNextWebXml(ref temp, found, disabled, archived);
                while (cacheDetail != null)
                {
                    caches.Add(cacheDetail);
                    cacheDetail = ReadNextWebXml(ref temp, found, disabled, archived);
                }
                // A page where no entry passes the found, disabled and archived filters ends the
                // import at once.
                if (caches.Count == 0)
                {
                    return _importCount;
                }
                foreach (CacheImport ci in caches)
                {
                    cacheDetail = ci;
                    bool exists = false;
                    try
                    {
                        // Loads the stored cache when present; otherwise the instance is reset
                        // with this code, which LoadFromWeb uses to build the page URL.
                        Initialise(cacheDetail.Code);
                        exists = true;
                    }
                    catch (DataNotFoundException)
                    {
                    }
                    if (! skipExisting || ! exists)
                    {
                        try
                        {
                            // terrain and difficulty are upper limits and datePlaced a lower
                            // limit; cacheTypeId -1 accepts every type. Caches that fail these
                            // tests are neither saved nor counted.
                            if ((cacheTypeId == -1 || (int)cacheDetail.Type == cacheTypeId)
                                && cacheDetail.Terrain <= terrain && cacheDetail.Difficulty <= difficulty 
                                && cacheDetail.DatePlaced >= datePlaced)
                            {
                                p.StatusMessage = Strings.ProgramImportingCache + cacheDetail.Code;
                                OnProgress(p);
                                if (_categoryId == -1)
                                {
                                    _categoryId = cacheCategoryId;
                                }
                                // Fast mode refreshes a stored cache from the list entry alone,
                                // without loading its page; the Type setter leaves Status alone
                                // here because Id is not -1.
                                if (exists && fastMode)
                                {
                                    _code = cacheDetail.Code;
                                    _guid = cacheDetail.Guid;
                                    _name = cacheDetail.Name;
                                    _owner = cacheDetail.Owner;
                                    Type = cacheDetail.Type;
                                    Size = cacheDetail.Size;
                                    _terrain = cacheDetail.Terrain;
                                    _difficulty = cacheDetail.Difficulty;
                                    _available = ! cacheDetail.Disabled;
                                    _archived = cacheDetail.Archived;
                                }
                                else
                                {
                                    LoadFromWeb(getAttributes, getMap, getLogs, getSpoilers, getTravelBugs);
                                }
                                // A found flag in the list sets the status and its date on top of
                                // what the page gave.
                                if (cacheDetail.IsFound)
                                {
                                    this.Status = CacheStatus.Found;
                                    this.DateStatusChanged = cacheDetail.DateFound;
                                }
                                Save();
                                _importCount ++;
                                // Distance returns Settings.DistanceUnits, the units the distance
                                // argument is compared in.
                                if (position != null && Distance(position) > distance)
                                {
                                    return _importCount;
                                }
                                if (_importCount == maxCount)
                                {
                                    return _importCount;
                                }
                            }
                        }
                        catch (ActionCancelledException ex)
                        {
                            throw ex;
                        }
                        catch (Exception ex)
                        {
                            StreamWriter log = File.AppendText(logFileName);
                            log.WriteLine(Strings.ProgramConversionErrorPart1 + cacheDetail.Code + Strings.ProgramErrorMessage + ex.Message + Strings.Newline);
                            log.Close();
                        }
                    }
                }
            }
            return _importCount;
        }
        #endregion

        #region read from web
        /// <summary>
        /// Returns the next list entry that passes the three tri-state filters, or null when no
        /// marker is left. Unchecked drops entries with the flag set, Checked keeps only those with
        /// it set, and Indeterminate keeps all. Example: found Checked and an entry that is not
        /// found moves on to the next one. Each skipped entry adds one level of recursion.
        /// </summary>
        private CacheImport ReadNextWebXml(ref string xml, CheckState found, CheckState disabled, CheckState archived)
        {
            CacheImport ci = null;

            string marker = Strings.ProgramDefaultId;
            int i = xml.IndexOf(marker);
            if (i != -1)
            {
                // The entry is read from the start of the remaining text, then the text is cut to
                // just after the marker so the next call starts at the following entry.
                ci = new CacheImport(Program.GetContent(xml, Strings.ProgramLatestLogsStart, Strings.ProgramCacheRowEnd));
                xml = xml.Substring(i + marker.Length);
                if ((found == CheckState.Unchecked && ci.IsFound) || (found == CheckState.Checked && ! ci.IsFound))
                {
                    return ReadNextWebXml(ref xml, found, disabled, archived);
                }
                if ((disabled == CheckState.Unchecked && ci.Disabled) || (disabled == CheckState.Checked && ! ci.Disabled))
                {
                    return ReadNextWebXml(ref xml, found, disabled, archived);
                }
                if ((archived == CheckState.Unchecked && ci.Archived) || (archived == CheckState.Checked && ! ci.Archived))
                {
                    return ReadNextWebXml(ref xml, found, disabled, archived);
                }
            }
            return ci;
        }
		
		/// <summary>
		/// Brings this cache's stored attribute links into line with the icons on the page: unknown
		/// attributes are created from the page, stored links missing from the page are deleted,
		/// and page links not yet stored are saved.
		/// </summary>
		private void SaveAttributesFromWeb(string content)
		{
            List<CacheAttribute> cacheAttributes = new List<CacheAttribute>();
            MatchCollection mc = Regex.Matches(content, Strings.RegExpAttributeIcon);
            for (int i = 0; i < mc.Count; i++)
            {
                // The first 19 characters of each match and the image suffix are removed, leaving
                // the icon name used to look up the attribute.
                string link = mc[i].ToString().Substring(19).Replace(Strings.ImageSuffix, string.Empty);
                if (link != Strings.ProgramNoAttributeImage)
                {
                    // does it exist?
                    Attribute attribute = null;
                    try
                    {
                        attribute = new Attribute(link);
                    }
                    catch (DataNotFoundException)
                    {
                        // A new attribute's name is the text after the first occurrence of the
                        // icon name, between HtmlQuestionImageEnd and the next double quote.
                        string temp = content.Substring(content.IndexOf(link));
                        temp = Program.GetContent(temp, Strings.HtmlQuestionImageEnd, Strings.DoubleQuote);
                        attribute = new Attribute();
                        attribute.Icon = link;
                        attribute.Name = temp;
                        attribute.Save();
                    }
                    CacheAttribute ca = null;
                    ca = new CacheAttribute();
                    ca.CacheId = Id;
                    ca.AttributeId = attribute.Id;
                    cacheAttributes.Add(ca);
                }
            }
            
            // now check our lists
            bool found;
            // Both comparisons go by Icon, and Attributes re-reads the stored links from the
            // database on every pass.
            foreach (CacheAttribute ca1 in Attributes)
            {
                found = false;
                foreach (CacheAttribute ca2 in cacheAttributes)
                {
                    if (ca1.Icon == ca2.Icon)
                    {
                        found = true;
                        break;
                    }
                }
                if (! found)
                {
                    ca1.Delete();
                }
            }
            foreach (CacheAttribute ca2 in cacheAttributes)
            {
                found = false;
                foreach (CacheAttribute ca1 in Attributes)
                {
                    if (ca1.Icon == ca2.Icon)
                    {
                        found = true;
                        break;
                    }
                }
                if (! found)
                {
                    ca2.Save();
                }
            }
		}
		
		/// <summary>
		/// Parses each waypoint table row and merges it into the stored waypoints. A row is read by
		/// cutting content past successive cell ends: two skipped cells, then the type image,
		/// prefix, lookup, name, coordinates, and on the next row the notes.
		/// </summary>
		private void SaveWaypointsFromWeb(string content)
		{
            while (content != string.Empty)
            {
                Waypoint w = new Waypoint();
                w.CacheId = Id;
                int i = content.IndexOf(Strings.HtmlWaypointTableStart);
                if (i == -1)
                {
                    content = string.Empty;
                    break;
                }
                content = content.Substring(i);
                string tag = Strings.HtmlTableDataCellEnd;
                i = content.IndexOf(tag);
                content = content.Substring(i + tag.Length);
                tag = Strings.HtmlTableDataCellEnd;
                i = content.IndexOf(tag);
                content = content.Substring(i + tag.Length);
                // Unmatched type names leave the Waypoint's default type.
                string temp = Program.GetContent(content, Strings.ProgramWaypointTypeCompareStart, Strings.HtmlImageTypeJpeg);
                switch (temp)
                {
                    case Strings.XmlElementWaypoint:
                        w.Type = WaypointType.Reference;
                        break;
                    case Strings.WptStageType:
                        w.Type = WaypointType.Stage;
                        break;
                    case Strings.WptQuestionType:
                        w.Type = WaypointType.Question;
                        break;
                    case Strings.WptParkingType:
                        w.Type = WaypointType.Parking;
                        break;
                    case Strings.WptTrailHeadType:
                        w.Type = WaypointType.Trailhead;
                        break;
                    case Strings.WptFinalType:
                        w.Type = WaypointType.Final;
                        break;
                }
                tag = Strings.HtmlTableDataCellEnd;
                i = content.IndexOf(tag);
                content = content.Substring(i + tag.Length);
                temp = Program.GetContent(content, Strings.HtmlTableDataCellStart, Strings.HtmlTableDataCellEnd);
                temp = Program.GetContent(temp, Strings.ProgramLookupPart2Start, Strings.HtmlAnchorEnd);
                temp = Program.GetContent(temp, Strings.HtmlTagEnd, string.Empty);
                w.Prefix = temp.Trim();

                tag = Strings.HtmlTableDataCellEnd;
                i = content.IndexOf(tag);
                content = content.Substring(i + tag.Length);
                w.Lookup = Program.GetContent(content, Strings.HtmlTableDataCellStart, Strings.HtmlTableDataCellEnd).Trim();

                // read the name
                tag = Strings.HtmlTableDataCellEnd;
                i = content.IndexOf(tag);
                content = content.Substring(i + tag.Length);
                w.Name = Program.GetContent(content, Strings.ProgramNameStart, Strings.SpanEnd);
                
                // read the position
                tag = Strings.HtmlTableDataCellEnd;
                i = content.IndexOf(tag);
                content = content.Substring(i + tag.Length);
                try
                {
                    temp = Program.GetContent(content, Strings.HtmlTableDataCellStart, Strings.HtmlTableDataCellEnd).Replace(Strings.Newline, string.Empty).Replace(Strings.HtmlNbsp, string.Empty).Trim();
                    string[] p = temp.Split(' ');
                    // Degrees lose their last character before parsing and minutes are divided by
                    // 60. Example: 12 degrees and 45.000 minutes give 12.75, negated for the
                    // Cardinal180 or Cardinal270 hemisphere. Any failure gives 0,0, which
                    // SaveOrUpdateWaypoint then matches by name instead of position.
                    double latitude = Double.Parse(p[1].Substring(0, p[1].Length - 1)) + Double.Parse(p[2], Program.CultureInfo.NumberFormat) / 60;
                    if (p[0] == Strings.Cardinal180)
                    {
                        latitude *= -1;
                    }
                    double longitude = Double.Parse(p[4].Substring(0, p[4].Length - 1)) + Double.Parse(p[5], Program.CultureInfo.NumberFormat) / 60;
                    if (p[3] == Strings.Cardinal270)
                    {
                        longitude *= -1;
                    }
                    w.Position = new Position(latitude, longitude);
                }
                catch
                {
                    w.Position = new Position(0, 0);
                }

                // read the notes
                tag = Strings.HtmlTableRowEnd;
                i = content.IndexOf(tag);
                content = content.Substring(i + tag.Length);
                // The notes sit in the following table row; after reading them, content is moved
                // past that row as well.
                temp = Program.GetContent(content, Strings.HtmlSpanStart, Strings.HtmlTableDataCellEnd);
                temp = Program.GetContent(temp, Strings.HtmlTagEnd, string.Empty);
                temp = Program.ReplaceHtml(temp);
                w.Notes = temp.Trim();
                tag = Strings.HtmlTableRowEnd;
                i = content.IndexOf(tag);
                content = content.Substring(i + tag.Length);

                SaveOrUpdateWaypoint(w);
            }
		}

        /// <summary>
        /// Keeps the posted coordinates as a Reference waypoint, so that they stay at hand when a
        /// final position takes their place. An equal stored waypoint is left as it is.
        /// </summary>
        private void SaveOriginalCoordinateAsWaypoint()
        {
            // Nothing is recorded for a missing or 0,0 posted position.
            if (_position == null || (_position.Latitude == 0 && _position.Longitude == 0))
            {
                return;
            }
            Waypoint w = new Waypoint();
            w.CacheId = Id;
            w.Type = WaypointType.Reference;
            w.Name = Code;
            // Read from _position, so the final position never lands here even when Position would
            // return it.
            w.Position = new Position(_position.Latitude, _position.Longitude);
            SaveOrUpdateWaypoint(w);
        }

        /// <summary>
        /// Saves w unless an equal waypoint is stored. Waypoints at 0,0 match by name, others by
        /// the text form of their position. A stored match whose name equals XmlElementWaypoint
        /// while the new one differs, or whose notes are empty while the new ones are not, is
        /// deleted and the new waypoint saved; any other match keeps the stored one.
        /// </summary>
        private void SaveOrUpdateWaypoint(Waypoint w)
        {
            bool exists = false;
            foreach (Waypoint w2 in Waypoints)
            {
                if (w.Position.Latitude == 0 && w.Position.Longitude == 0)
                {
                    if (w.Name == w2.Name)
                    {
                        exists = true;
                        break;
                    }
                }
                else
                {
                    if (w.Position.ToString() == w2.Position.ToString())
                    {
                        // if the type or notes have changed, refresh it
                        if ((w2.Name == Strings.XmlElementWaypoint && w.Name != Strings.XmlElementWaypoint) 
                            || (w2.Notes == string.Empty && w.Notes != string.Empty))
                        {
                            w2.Delete();
                        }
                        else
                        {
                            exists = true;
                            break;
                        }
                    }
                }
            }
            if (! exists)
            {
                w.Save(true);
            }
        }

        /// <summary>
        /// Uses a standalone progress object with maximum 20.
        /// </summary>
        private bool ReadLogsFromWebPage(bool isNewCache, string content)
		{
            ProgressEventArgs p = new ProgressEventArgs(string.Empty, 20, true);
            return ReadLogsFromWebPage(isNewCache, content, p);
        }

        /// <summary>
        /// Replaces this cache's stored logs with those on the page, keeping unsent local logs, and
        /// returns true when at least one log with a guid was saved. Status changes from the user's
        /// own found or not-found logs are made on this instance only; this method does not call
        /// Save.
        /// </summary>
        private bool ReadLogsFromWebPage(bool isNewCache, string content, ProgressEventArgs p)
        {
			bool hasUnsentNotes = false;
            p.StatusMessage = Strings.ProgramRetrievingLogs;
            OnProgress(p);
            // A new cache has no stored logs, so the delete is skipped.
            if (! isNewCache)
            {
                DeleteLogs(true);
            }
            
            p.StatusMessage = Strings.ProgramLocatingLogs;
            OnProgress(p);
			// find all the logs
			content = Program.GetContent(content, Strings.HtmlLogsStart, Strings.HtmlLogsEnd);
			// HtmlLogsItemStart is used as a regular expression to count entries, capped by a
			// positive Settings.MaxLogCount. Example: 30 entries with a limit of 10 give count 10
			// and a maximum of 12.
			int count = Regex.Matches(content, Strings.HtmlLogsItemStart).Count;
            if (Settings.MaxLogCount > 0 && count > Settings.MaxLogCount)
            {
                count = Settings.MaxLogCount;
            }
            p.Maximum = count + 2;
			bool statusChanged = false;
			int logCount = 0;
			// Stops at the cap or when NextLogResult runs out of text.
			for (string logItem = NextLogResult(ref content); logItem != string.Empty && logCount < count; logItem = NextLogResult(ref content))
			{
				logCount ++;
                p.StatusMessage = Strings.ProgramLogCount + logCount.ToString();
                OnProgress(p);
				// get the result details
				CacheLog r = new CacheLog();
				r.CacheId = Id;
                try
                {
                    r.Guid = Program.GetContent(logItem, Strings.HtmlLogIdStart, Strings.DoubleQuote);
                }
                catch
                {
                    // assume logged locally
                }
				r.By = Program.GetContent(Program.GetContent(logItem, Strings.HtmlLogByStart, Strings.HtmlLogByEnd), Strings.ProgramNameStart, string.Empty);
				string[] dateParts = Program.GetContent(logItem, Strings.HtmlLogDateStart, Strings.HtmlLogDateEnd).Replace(Strings.HtmlImageEnd, string.Empty).Trim().Split(' ');
				try
				{
                    // The parts are month name, day and, when present, year; with only two parts
                    // the current year is used. A parse failure keeps the CacheLog's default date,
                    // while cancellation still propagates.
                    r.Date = new DateTime(dateParts.Length == 3 ? int.Parse(dateParts[2]) : DateTime.Today.Year, Program.GetMonthFromString(dateParts[0]), int.Parse(dateParts[1]));
				}
                catch (ActionCancelledException ex)
                {
                    throw ex;
                }
                catch
				{
                    // ignore
				}
				string type = Program.GetContent(logItem, Strings.HtmlLogTypeStart, Strings.ImageSuffix);
				switch (type.ToLower())
				{
					case Strings.LogTypePublish:
						r.Type = LogType.Publish;
						break;
					case Strings.LogTypeFound:
						r.Type = LogType.Found;
						// Only the first found or not-found log in page order by
						// Settings.Username, compared case-insensitively, sets the cache status
						// and its date.
						if (! statusChanged && r.By.ToLower() == Settings.Username.ToLower())
						{
							this.Status = CacheStatus.Found;
							this.DateStatusChanged = r.Date;
							statusChanged = true;
						}
						break;
					case Strings.LogTypeNotFound:
						r.Type = LogType.NotFound;
						if (! statusChanged && r.By.ToLower() == Settings.Username.ToLower())
						{
							this.Status = CacheStatus.NotFound;
							this.DateStatusChanged = r.Date;
							statusChanged = true;
						}
						break;
					case Strings.LogTypeNote:
						r.Type = LogType.Note;
						break;
					case Strings.LogTypeMaintenanceCompleted:
						r.Type = LogType.Maintenance;
						break;
					case Strings.LogTypeMaintenanceNeeded:
						r.Type = LogType.NeedsMaintenance;
						break;
					case Strings.LogTypeArchived:
					case Strings.LogTypeArchived2:
						r.Type = LogType.Archive;
						break;
					case Strings.LogTypeArchiveNeeded:
						r.Type = LogType.NeedsArchive;
						break;
					case Strings.LogTypeEnableNotify:
						r.Type = LogType.Enabled;
						break;
					case Strings.LogTypeDisableNotify:
						r.Type = LogType.Disabled;
						break;
					case Strings.LogTypeCoordinatesChecked:
						r.Type = LogType.CoordUpdate;
						break;
					case Strings.LogTypeWillAttend:
						r.Type = LogType.WillAttend;
						break;
					case Strings.LogTypeAttended:
						r.Type = LogType.Attended;
						break;
					case Strings.LogTypePhotoTaken:
						r.Type = LogType.PhotoTaken;
						break;
					// Unknown log types are kept as notes.
					default:
						r.Type = LogType.Note;
						break;
				}
				r.Notes = Program.ReplaceHtml(Program.GetContent(logItem, Strings.HtmlLogNotesStart, Strings.HtmlLogNotesEnd));
                // Logs without a guid are not saved.
                if (! string.IsNullOrEmpty(r.Guid))
                {
                    hasUnsentNotes = true;
                    r.Save();
                }
			}
			return hasUnsentNotes;
		}
		
		/// <summary>
		/// Takes the next entry from the front of logs and removes it. The cut is the entry length
		/// plus both marker lengths, so it lands just past the entry only when logs begins with
		/// HtmlLogsItemStart. Example: a 100-character entry with a 10-character start marker and
		/// 5-character end marker cuts 115 characters; a cut reaching the end empties logs.
		/// </summary>
		private string NextLogResult(ref string logs)
		{
			if (logs == string.Empty)
			{
				return string.Empty;
			}
			string log = Program.GetContent(logs, Strings.HtmlLogsItemStart, Strings.HtmlTableRowEnd);
			int cut = log.Length + Strings.HtmlLogsItemStart.Length + Strings.HtmlTableRowEnd.Length;
			if (cut < logs.Length)
			{
				logs = logs.Substring(cut);
			}
			else
			{
				logs = string.Empty;
			}
			return log;
		}

		private bool ReadSpoilersFromWebPage(string content)
		{
			ProgressEventArgs p = new ProgressEventArgs(string.Empty, 20, true);
            return ReadSpoilersFromWebPage(content, p);
        }

        /// <summary>
        /// Downloads the listed spoiler images into Settings.SpoilerFolder, named as Code, a hyphen
        /// and the image title, cleaned by RegExpFileNameClean and given the HtmlImageTypeJpeg
        /// extension. Files already present are not downloaded again. Returns true when at least
        /// one spoiler was read.
        /// </summary>
        private bool ReadSpoilersFromWebPage(string content, ProgressEventArgs p)
        {
            bool changes = false;

            p.StatusMessage = Strings.ProgramRetrievingSpoilers;
            OnProgress(p);
            
            content = Program.GetContentFromSpan(content, Strings.HtmlSpoilerStart, false);

            // The regex count caps the loop; an entry without a link or a title ends it sooner.
            int count = Regex.Matches(content, Strings.HtmlImagesRegExp).Count;
            p.Maximum = count + 1;
            string downloadTo = string.Empty;
            string img = string.Empty;
            for (int i = 0; i < count; i ++)
            {
                ReadNextSpoiler(ref content, ref downloadTo, ref img);
                if (downloadTo == string.Empty || img == string.Empty)
                {
                    break;
                }
                p.StatusMessage = Strings.ProgramImportingSpoiler + img;
                OnProgress(p);
                string fileName = Code + Strings.Hyphen + img;
                Regex reg = new Regex(Strings.RegExpFileNameClean);
                fileName = reg.Replace(fileName, string.Empty);
                fileName = Path.Combine(Settings.SpoilerFolder, fileName + Strings.HtmlImageTypeJpeg);
                if (! File.Exists(fileName))
                {
                    Program.GetWebImage(downloadTo, fileName);
                }
                changes = true;
            }
            return changes;
		}
		
		/// <summary>
		/// Reads the next spoiler's link and title from the front of content and moves content past
		/// it; both outputs are empty when content is empty, which ends the caller's loop.
		/// </summary>
		private void ReadNextSpoiler(ref string content, ref string downloadTo, ref string img)
		{
			downloadTo = string.Empty;
			img = string.Empty;
			if (content == string.Empty)
			{
				return;
			}
			string spoiler = Program.GetContent(content, Strings.ProgramSpoilerImageStart, Strings.SpanEnd);
			downloadTo = Program.GetContent(spoiler, string.Empty, Strings.DoubleQuote);
			img = Program.GetContent(spoiler, Strings.ProgramWithAltTitleStart, Strings.HtmlTextEnd);
            // The title is HTML-decoded, then path separators and HtmlColonSpace are replaced so
            // it can be used in a file name.
            img = HttpUtility.HtmlDecode(img);
			img = img.Replace(Strings.PathSeparator, Strings.HyphenReplacement);
			img = img.Replace(Strings.HtmlColonSpace, Strings.HyphenReplacement);
			// Content moves 14 characters beyond the spoiler text, then past the first
			// ProgramFooter marker if one follows.
			content = content.Substring(spoiler.Length + 14);
			string ignore = Strings.ProgramFooter;
			if (content.Contains(ignore))
			{
				content = content.Substring(content.IndexOf(ignore) + ignore.Length);
			}
		}

		private bool ReadTravelBugsFromWebPage(string content)
		{
			ProgressEventArgs p = new ProgressEventArgs(string.Empty, 5, true);
            return ReadTravelBugsFromWebPage(content, p);
        }

        /// <summary>
        /// Links the travel bugs listed on the page to this cache. All currently linked bugs are
        /// detached first, so bugs no longer listed stay detached. Returns true when the page lists
        /// any.
        /// </summary>
        private bool ReadTravelBugsFromWebPage(string content, ProgressEventArgs p)
        {
            bool changes = false;
            p.StatusMessage = Strings.ProgramRetrievingTravelbugs;
            OnProgress(p);

            MatchCollection mc = Regex.Matches(content, Strings.HtmlTravelBugRegExp);
            int count = mc.Count;
            p.Maximum = count + 2;
            p.StatusMessage = Strings.ProgramRetrievingTravelbugsList;
            OnProgress(p);
            RemoveTravelBugs();
            for (int i = 0; i < mc.Count; i ++)
            {
                // The guid is the 36 characters starting at offset 51 of each match.
                string guid = mc[i].Value.Substring(51, 36);
                TravelBug tb = null;
                try
                {
                    // see if we already have one with this guid
                    tb = new TravelBug(string.Empty, string.Empty, guid);
                }
                catch (DataNotFoundException)
                {
                    // no we don't
                    // so get one from the travel bug search page
                    tb = new TravelBug();
                    tb.Guid = guid;
                    tb.LoadFromWeb();
                    // see if we have one with the matching code
                    try
                    {
                        // A bug loaded from the web by guid may already be stored under its code;
                        // the stored record is then used, taking its goal from the web copy.
                        TravelBug tb2 = new TravelBug(tb.Code, string.Empty, string.Empty);
                        tb2.Goal = tb.Goal;
                        tb = tb2;
                    }
                    catch (DataNotFoundException)
                    {
                    }
                }
                p.StatusMessage = Strings.ProgramImportingTravelbug + tb.Name;
                OnProgress(p);
                tb.CacheId = Id;
                tb.Save();
                changes = true;
            }
            return changes;
		}
		#endregion

        #region encode hints
		/// <summary>
		/// Decode Encrypted Hints
		/// </summary>
		/// <param name="hints">Encrypted hints</param>
		/// <returns>Decrypted hints</returns>
        public static string EncodeHints(string hints)
        {
            bool insideAngleBrackets = false;
            StringBuilder sb = new StringBuilder();
            for (int x = 0; x < hints.Length; x++)
            {
                string chr = hints.Substring(x, 1);
                if (insideAngleBrackets)
                {
                    if (chr == Strings.CloseBracket)
                    {
                        insideAngleBrackets = false;
                    }
                }
                else
                {
                    if (chr == Strings.OpenBracket)
                    {
                        insideAngleBrackets = true;
                    }
                    else
                    {
                        char c = Convert.ToChar(chr);
                        int i = c;
                        if ((i >= 65 && i <= 77) || (i >= 97 && i <= 109))
                        {
                            i += 13;
                        }
                        else if ((i >= 78 && i <= 90) || (i >= 110 && i <= 122))
                        {
                            i -= 13;
                        }
                        c = Convert.ToChar(i);
                        chr = Convert.ToString(c);
                    }
                }
                sb.Append(chr);
            }
            return sb.ToString();
        }
        #endregion

        #region map tiles
        /// <summary>
        /// Downloads the map tiles around this cache's Position through the program's map session.
        /// Registration and cancellation errors propagate; any other error is logged and stops the
        /// remaining tiles.
        /// </summary>
        public bool GetMapTiles()
        {
            bool changes = false;
            ProgressEventArgs p = new ProgressEventArgs(Strings.ProgramGettingMapTiles, Settings.MapTileCount, true);
            try
            {
                Program.VerifyRegistration();
                HttpMapSession session = Program.GetMapSession();
				foreach (TiledMapSession.Key key in GetCacheTileKeys())
				{
                    p.StatusMessage = Strings.ProgramGettingMapTile + key.ToString();
                    OnProgress(p);
                    session.GetTile(key);
				}
			}
            catch (ActionCancelledException ex)
            {
                throw ex;
            }
            catch (InvalidRegistrationException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                BrariraProgram.WriteLog(Strings.ProgramMapTileException + ex.Message + Strings.LineFeed + ex.StackTrace);
            }
            return changes;
        }

        /// <summary>
        /// Lists tile keys around Position as a square of Settings.MapTileCount tiles: 9 gives 3 by
        /// 3, 25 gives 5 by 5, and any other setting throws InvalidOperationException. The centre
        /// is taken at zoom 23, divided by 256 and moved up and left by 1 or 2. Example: centre
        /// 1000,2000 with 9 tiles gives x 999 to 1001 and y 1999 to 2001, row by row, all at level
        /// 15. RemoveUnusedMapTiles relies on these keys.
        /// </summary>
        internal List<TiledMapSession.Key> GetCacheTileKeys()
        {
            List<TiledMapSession.Key> keys = new List<TiledMapSession.Key>();
            int y = TiledMapSession.LatitudeToYAtZoom(Position.Latitude, 23);
            int x = TiledMapSession.LongitudeToXAtZoom(Position.Longitude, 23);
            x = x / 256; y = y / 256;
            int max = 3;
            switch (Settings.MapTileCount)
            {
                case 9:
                    x -= 1; y -= 1;
                    break;
                case 25:
                    x -= 2; y -= 2;
                    max = 5;
                    break;
                default:
                    throw new InvalidOperationException(Strings.ProgramMapTileSizeInvalid);
            }
            int xx = 0; int yy = 0;
            while (xx < max && yy < max)
            {
                keys.Add(new TiledMapSession.Key(x + xx, y + yy, 15));
                xx ++;
                if (xx == max)
                {
                    xx = 0;
                    yy ++;
                }
            }
            return keys;
		}
        #endregion

        #region refresh tasks
        /// <summary>
        /// Reloads only this cache's logs from its page, with the same log parameters as
        /// LoadFromWeb. Returns the log reader's result, or false after a logged error;
        /// cancellation propagates.
        /// </summary>
        public bool GetLogsFromWeb()
        {
			bool changes = false;
            ProgressEventArgs p = new ProgressEventArgs(string.Empty, 20, true);
            try
            {
                p.StatusMessage = Strings.ProgramGettingCacheFromWeb;
                OnProgress(p);
                string url = Url + Strings.UrlParam1;
                if (Settings.MaxLogCount > 0)
                {
                    url = url + Strings.UrlParamLogCount + Settings.MaxLogCount.ToString();
                }
                string content = Program.GetWebPage(url, true);
                changes = ReadLogsFromWebPage(false, content, p);
            }
            catch (ActionCancelledException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                BrariraProgram.WriteLog(Strings.ProgramProblemGettingLogsPart1 + ex.Message + Strings.LineFeed + ex.StackTrace);
            }
            return changes;
        }

        /// <summary>
        /// GetSpoilersFromWeb and GetTravelBugsFromWeb follow the same pattern with the plain page
        /// URL.
        /// </summary>
        public bool GetSpoilersFromWeb()
        {
			bool changes = false;
            ProgressEventArgs p = new ProgressEventArgs(Strings.ProgramGettingSpoilers, 20, true);
            try
            {
                p.StatusMessage = Strings.ProgramGettingSpoilersFromWeb;
                OnProgress(p);
                string content = Program.GetWebPage(Url, true);
                changes = ReadSpoilersFromWebPage(content, p);
            }
            catch (ActionCancelledException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                BrariraProgram.WriteLog(Strings.ProgramProblemGettingSpoilersPart1 + ex.Message + Strings.LineFeed + ex.StackTrace);
            }
            return changes;
        }

        public bool GetTravelBugsFromWeb()
        {
			bool changes = false;
            ProgressEventArgs p = new ProgressEventArgs(Strings.ProgramGettingTravelbugs, 20, true);
            try
            {
                p.StatusMessage = Strings.ProgramGettingTravelbugsFromWeb;
                OnProgress(p);
                string content = Program.GetWebPage(Url, true);
                changes = ReadTravelBugsFromWebPage(content, p);
            }
            catch (ActionCancelledException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                BrariraProgram.WriteLog(Strings.ProgramProblemGettingTravelbugsPart1 + ex.Message + Strings.LineFeed + ex.StackTrace);
            }
            return changes;
        }
        #endregion

        #region delete tasks
        /// <summary>
        /// Deletes tile files that no stored cache needs. Tiles under the folder for the current
        /// Settings.MapSessionType are collected by file name, the keys of each cache row are
        /// removed from that set, and the rest are deleted, together with any folder they leave
        /// empty. Returns the number of files deleted.
        /// </summary>
        public int RemoveUnusedMapTiles()
        {
            int count = 0;
            Dictionary<string, string> tileFiles = new Dictionary<string, string>();
            try
            {
                // Directory.Delete without the recursive flag fails on a missing or non-empty
                // folder; both cases are ignored.
                Directory.Delete(Path.Combine(Settings.MapFolder, Strings.MapDownloadFolder));
            }
            catch
            {
                // assume doesn't exist
            }
            string folder = Path.Combine(Settings.MapFolder, ((MapSessionType)Enum.ToObject(typeof(MapSessionType), Settings.MapSessionType)).ToString());
            ProgressEventArgs p = new ProgressEventArgs(Strings.ProgramRemovingUnusedMapTiles, CountInFolder(folder) + 3, true, ProgressBar.Primary);
            AddFilesToDictionary(folder, tileFiles, p);
            p.StatusMessage = Strings.ProgramGettingList;
            OnProgress(p);
            int caches = 0;
            Data data = Program.GetProgramData();
            object o;
            using (DbCommand com = data.SQLCommand(Strings.SqlSelectCacheCount))
            {
                // The scalar must be a boxed int for the cast to work; the count only sizes the
                // secondary progress bar.
                o = com.ExecuteScalar();
                if (o != DBNull.Value)
                {
                    caches = (int)o;
                }
            }
            ProgressEventArgs p2 = new ProgressEventArgs(Strings.ProgramProcessingCaches, caches, true, ProgressBar.Secondary);
            p.StatusMessage = Strings.ProgramProcessingCaches;
            OnProgress(p);
            using (DbCommand com = data.SQLCommand(Strings.SqlSelectCachesForTiles))
            {
                DbDataReader reader;
                try
                {
                    reader = data.ExecuteSPReader(com);
                    while (reader.Read())
                    {
                        p2.StatusMessage = Strings.ProgramProcessingCacheFor + reader[Queries.ColumnCode].ToString();
                        OnProgress(p2);
                        // This instance's posted position is overwritten for each row so
                        // GetCacheTileKeys can be reused; a tile is kept only when its file name
                        // equals key.ToString().
                        Position = new Position((double)reader[Queries.ColumnLatitude], (double)reader[Queries.ColumnLongitude]);
                        foreach (TiledMapSession.Key key in GetCacheTileKeys())
                        {
                            if (tileFiles.ContainsKey(key.ToString()))
                            {
                                tileFiles.Remove(key.ToString());
                            }
                        }
                    }
                    reader.Close();
                    reader.Dispose();
                    com.Dispose();
                }
                catch (Exception ex)
                {
                    BrariraProgram.WriteLog(ex.Message);
                    throw new WarningException(Strings.PleaseReportThisError);
                }
            }
            p.StatusMessage = Strings.ProgramDeletingTiles;
            OnProgress(p);
            ProgressEventArgs p3 = new ProgressEventArgs(Strings.ProgramDeletingUnusedMapTiles, tileFiles.Count, true, ProgressBar.Secondary);
            foreach (string filename in tileFiles.Values)
            {
                try
                {
                    p3.StatusMessage = Strings.ProgramDeletingTile + Path.GetFileNameWithoutExtension(filename);
                    OnProgress(p3);
                    File.Delete(filename);
                    count ++;
                    // try and delete the directory we were in
                    string dir = Path.GetDirectoryName(filename);
                    // Only the deleted file's own folder is checked, and it is removed only when
                    // no files remain in it.
                    if (Directory.GetFiles(dir).Length == 0)
                    {
                        try
                        {
                            Directory.Delete(dir, false);
                        }
                        catch
                        {
                        }
                    }
                }
                catch (ActionCancelledException ex)
                {
                    throw ex;
                }
                catch (Exception ex)
                {
                    BrariraProgram.WriteLog(Strings.ProgramProblemDeletingTilePart1 + ex.Message);
                }
            }
            return count;
        }

        /// <summary>
        /// deletes all data
        /// </summary>
        public void DeleteAll()
        {
            // Child tables come before the caches table and are deleted in this order; the
            // progress maximum is these four steps plus the spoiler and category steps.
            string[] deletes = new string[] { Strings.TableCacheLogs, Strings.Waypoints, Strings.TableCacheAttributes, Strings.TableCaches };
            ProgressEventArgs p = new ProgressEventArgs(Strings.ProgramDeletingAllData, deletes.Length + 2, true, ProgressBar.Primary);
            p.StatusMessage = Strings.ProgramDeletingSpoilers;
            OnProgress(p);
            // Spoiler files matching RegExpCodeInFile, used as a search pattern, are removed
            // first; a file that cannot be deleted is skipped.
            foreach (string filename in Directory.GetFiles(Settings.SpoilerFolder, Strings.RegExpCodeInFile))
            {
                try
                {
                    File.Delete(filename);
                }
                catch
                {
                }
            }
            Data data = Program.GetProgramData();
            p.StatusMessage = Strings.ProgramDeletingCategories;
            OnProgress(p);
            using (DbCommand com = data.SQLCommand(Strings.SqlDeleteCacheCategories))
            {
                try
                {
                    data.ExecuteSPNonQuery(com);
                }
                catch (DataWarningException ex)
                {
                    throw new WarningException(ex.Message);
                }
            }
            foreach (string delete in deletes)
            {
                p.StatusMessage = Strings.ProgramDeletingSubdata + delete;
                OnProgress(p);
                using (DbCommand com = data.SQLCommand(Strings.DeleteFromStart + delete + Strings.CloseBracket))
                {
                    try
                    {
                        data.ExecuteSPNonQuery(com);
                    }
                    catch (DataWarningException ex)
                    {
                        throw new WarningException(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Adds every file under folder and its subfolders, keyed by file name without extension. A
        /// name seen twice makes Dictionary.Add throw; that error is logged and the first path is
        /// kept.
        /// </summary>
        private void AddFilesToDictionary(string folder, Dictionary<string, string> files, ProgressEventArgs p)
        {
            string name = folder.Substring(folder.LastIndexOf(Strings.PathSeparator) + 1);
            p.StatusMessage = Strings.ProgramReadingTileFolder + name;
            OnProgress(p);
            ProgressEventArgs ps = new ProgressEventArgs(Strings.ProgramReadingTiles + name, Directory.GetFiles(folder).Length + 1, true, ProgressBar.Secondary);
            OnProgress(ps);
            foreach (string filename in Directory.GetFiles(folder))
            {
                try
                {
                    string key = Path.GetFileNameWithoutExtension(filename);
                    ps.StatusMessage = Strings.ProgramReadingTile + key;
                    OnProgress(ps);
                    files.Add(key, filename);
                }
                catch (ActionCancelledException ex)
                {
                    throw ex;
                }
                catch (Exception ex)
                {
                    BrariraProgram.WriteLog(Strings.ProgramProblemReadingTilePart1 + ex.Message);
                }
            }
            foreach (string subFolder in Directory.GetDirectories(folder))
            {
                AddFilesToDictionary(subFolder, files, p);
            }
        }

        /// <summary>
        /// Counts folder and all its subfolders, one each. Example: a folder with two subfolders,
        /// one of which has a subfolder of its own, gives 4.
        /// </summary>
        private int CountInFolder(string folder)
        {
            int count = 1;
            foreach (string subFolder in Directory.GetDirectories(folder))
            {
                count += CountInFolder(subFolder);
            }
            return count;
        }

        /// <summary>
        /// Turns a centre and distance into a box and returns the stored caches inside it. The
        /// distance is divided by the factors Distance multiplies by, undoing that scaling. The
        /// minimum corner moves from the centre with 180 then 270, the maximum with 0 then 90. A
        /// distance of 0 or less leaves both corners as new Position objects.
        /// </summary>
        public static List<Cache> GetCaches(Position position, double distance, string title, bool useSettings)
        {
            Position minPos = new Position();
            Position maxPos = new Position();
            if (distance > 0)
            {
                // convert distance into latitude and longitude
                switch (Settings.DistanceUnits)
                {
                    case DistanceUnit.MilesYards:
                    case DistanceUnit.MilesFeet:
                        distance /= 1.15078;
                        break;
                    case DistanceUnit.Kilometres:
                        distance /= 1.852;
                        break;
                }
                minPos = position.NewPosition(180, distance);
                minPos = minPos.NewPosition(270, distance);
                maxPos = position.NewPosition(0, distance);
                maxPos = maxPos.NewPosition(90, distance);
            }
            return GetCaches(minPos, maxPos, title, useSettings);
        }

        public static List<Cache> GetCaches(Position minPosition, Position maxPosition)
        {
            return GetCaches(minPosition, maxPosition, string.Empty, false);
        }

        /// <summary>
        /// Builds and runs the cache query: the select text, replaced by SqlSelectCachesWithFinal
        /// when final waypoints are in use, then conditions each opened with SqlWhere when first
        /// and SqlAnd after. Filters by area, name and, with useSettings, the saved search
        /// settings. Each row becomes a Cache through the reader constructor; any failure is logged
        /// and reported as WarningException.
        /// </summary>
        public static List<Cache> GetCaches(Position minPosition, Position maxPosition, string name, bool useSettings)
        {
			List<Cache> caches = new List<Cache>();
            Data data = Program.GetProgramData();
            using (DbCommand com = data.SQLCommand(Queries.CachesSelectForRead()))
			{
                if (Settings.UseCacheFinalWaypoint)
                {
                    com.CommandText = Strings.SqlSelectCachesWithFinal;
                }
                StringBuilder sb = new StringBuilder();
                if (minPosition.IsValid && maxPosition.IsValid)
                {
                    // An area of four zero values adds no condition; with final waypoints on,
                    // SqlFinalLatLongFormat adds the final position check inside the same
                    // brackets.
                    if (minPosition.Latitude != 0 || minPosition.Longitude != 0 || maxPosition.Latitude != 0 || maxPosition.Longitude != 0)
                    {
                        sb.Append(sb.ToString() == string.Empty ? Strings.SqlWhere : Strings.SqlAnd);
                        sb.Append(Strings.SqlOpenBracket);
                        sb.Append(Strings.SqlCacheLatLongFormat);
                        data.AddParameter(com, Queries.ParamMinLat, minPosition.Latitude);
                        data.AddParameter(com, Queries.ParamMinLong, minPosition.Longitude);
                        data.AddParameter(com, Queries.ParamMaxLat, maxPosition.Latitude);
                        data.AddParameter(com, Queries.ParamMaxLong, maxPosition.Longitude);
                        if (Settings.UseCacheFinalWaypoint)
                        {
                            sb.Append(Strings.SqlFinalLatLongFormat);
                        }
                        sb.Append(Strings.SqlCloseBracket);
                    }
                }
                if (name != string.Empty)
                {
                    sb.Append(sb.ToString() == string.Empty ? Strings.SqlWhere : Strings.SqlAnd);
                    sb.Append(Strings.SqlNameFormat);
                    data.AddParameter(com, Queries.ParamName, Strings.PercentSign + name + Strings.PercentSign);
                }
                if (useSettings)
                {
                    if (Settings.SearchCacheTypeId != -1)
                    {
                        sb.Append(sb.ToString() == string.Empty ? Strings.SqlWhere : Strings.SqlAnd);
                        sb.Append(Strings.SqlCacheTypeFormat);
                        data.AddParameter(com, Queries.ParamCacheType, Settings.SearchCacheTypeId);
                    }
                    if (Settings.SearchCacheCategoryId != -1)
                    {
                        sb.Append(sb.ToString() == string.Empty ? Strings.SqlWhere : Strings.SqlAnd);
                        sb.Append(Strings.SqlCacheCategoryFormat);
                        data.AddParameter(com, Queries.ParamCacheCategoryId, Settings.SearchCacheCategoryId);
                    }
                    // A search terrain or difficulty of 5 or more adds no condition.
                    if (Settings.SearchTerrain < 5)
                    {
                        sb.Append(sb.ToString() == string.Empty ? Strings.SqlWhere : Strings.SqlAnd);
                        sb.Append(Strings.SqlCacheTerrainFormat);
                        data.AddParameter(com, Queries.ParamTerrain, Settings.SearchTerrain);
                    }
                    if (Settings.SearchDifficulty < 5)
                    {
                        sb.Append(sb.ToString() == string.Empty ? Strings.SqlWhere : Strings.SqlAnd);
                        sb.Append(Strings.SqlCacheDifficultyFormat);
                        data.AddParameter(com, Queries.ParamDifficulty, Settings.SearchDifficulty);
                    }
                    // The status list is added only when at least one status is unchecked.
                    // Example: with only NotFound and Found checked, the list holds the NotFound
                    // value, SqlOr, then the Found value.
                    if (! Settings.SearchNotStarted || ! Settings.SearchStarted || ! Settings.SearchReadyToFind || ! Settings.SearchNotFound || ! Settings.SearchFound)
                    {
                        sb.Append(sb.ToString() == string.Empty ? Strings.SqlWhere : Strings.SqlAnd);
                        bool first = true;
                        sb.Append(Strings.SqlStatusIn);
                        if (Settings.SearchNotStarted)
                        {
                            sb.Append(first ? string.Empty : Strings.SqlOr);
                            sb.Append(((int)CacheStatus.NotStarted).ToString());
                            first = false;
                        }
                        if (Settings.SearchStarted)
                        {
                            sb.Append(first ? string.Empty : Strings.SqlOr);
                            sb.Append(((int)CacheStatus.Started).ToString());
                            first = false;
                        }
                        if (Settings.SearchReadyToFind)
                        {
                            sb.Append(first ? string.Empty : Strings.SqlOr);
                            sb.Append(((int)CacheStatus.ReadyToFind).ToString());
                            first = false;
                        }
                        if (Settings.SearchNotFound)
                        {
                            sb.Append(first ? string.Empty : Strings.SqlOr);
                            sb.Append(((int)CacheStatus.NotFound).ToString());
                            first = false;
                        }
                        if (Settings.SearchFound)
                        {
                            sb.Append(first ? string.Empty : Strings.SqlOr);
                            sb.Append(((int)CacheStatus.Found).ToString());
                            first = false;
                        }
                        sb.Append(Strings.SqlCloseBracket);
                    }
                    
                    // Disabled and archived are tri-state: Checked and Unchecked each add a
                    // condition, Indeterminate adds none.
                    if (Settings.SearchDisabled == CheckState.Checked)
                    {
                        sb.Append(sb.ToString() == string.Empty ? Strings.SqlWhere : Strings.SqlAnd);
                        sb.Append(Strings.SqlAvailableTrue);
                    }
                    else if (Settings.SearchDisabled == CheckState.Unchecked)
                    {
                        sb.Append(sb.ToString() == string.Empty ? Strings.SqlWhere : Strings.SqlAnd);
                        sb.Append(Strings.SqlAvailableFalse);
                    }
                    if (Settings.SearchArchived == CheckState.Checked)
                    {
                        sb.Append(sb.ToString() == string.Empty ? Strings.SqlWhere : Strings.SqlAnd);
                        sb.Append(Strings.SqlArchivedTrue);
                    }
                    else if (Settings.SearchArchived == CheckState.Unchecked)
                    {
                        sb.Append(sb.ToString() == string.Empty ? Strings.SqlWhere : Strings.SqlAnd);
                        sb.Append(Strings.SqlArchivedFalse);
                    }
                    if (Settings.SearchSql != string.Empty)
                    {
                        // A named saved search adds the text of a file in the program folder as
                        // one more condition; a file that cannot be read is ignored.
                        string fileName = Path.Combine(BrariraProgram.Location, Strings.SqlFilename + Settings.SearchSql + Strings.FileExtensionSql);
                        try
                        {
                            TextReader reader = new StreamReader(fileName);
                            try
                            {
                                sb.Append(sb.ToString() == string.Empty ? Strings.SqlWhere : Strings.SqlAnd);
                                sb.Append(reader.ReadToEnd());
                                reader.Close();
                            }
                            finally
                            {
                                if (reader != null)
                                {
                                    reader.Dispose();
                                }
                            }
                        }
                        catch
                        {
                            // file doesn't exist
                        }
                    }
                }
				// The conditions are appended to whatever CommandText the command already holds.
				com.CommandText += sb.ToString();
                try
                {
                    DbDataReader r = data.ExecuteSPReader(com);
                    while (r.Read())
                    {
                        caches.Add(new Cache(r));
                    }
                    r.Close();
                    r.Dispose();
                    com.Dispose();
                }
                catch (Exception ex)
                {
                    BrariraProgram.WriteLog(ex.Message);
                    throw new WarningException(Strings.PleaseReportThisError);
                }
			}
			return caches;
		}
		#endregion
	}
}
