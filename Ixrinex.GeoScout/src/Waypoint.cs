/*
 * Stores a geocache waypoint through the program's Data helper. A waypoint is loaded by id, from a
 * reader row or from a GPX waypoint node, and is written back or removed with SQL commands. Puzzle
 * text lives inside the Notes column between the PUZZLE_START and PUZZLE_END markers: LoadData
 * splits it out and Save joins it back on. Saving or deleting a Final waypoint also writes the
 * parent Cache's final position through UpdateCache, which can move the cache's status between
 * Started and ReadyToFind.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.Common;
using System.Xml;
using Ixrinex.Gps;
using Brarira.Framework;

namespace Ixrinex.GeoScout
{
    /// <summary>
    /// Represents a geocaching waypoint
    /// </summary>
    public class Waypoint
    {
        #region Private instance fields

        /// <summary>
        /// A value of -1 marks a waypoint not yet in the database; Save uses it to choose between
        /// the add and update commands.
        /// </summary>
        private int _id;
        private int _cacheId;
        /// <summary>
        /// Kept as the raw stored number and converted only in the Type property; Initialise sets
        /// 1, which is WaypointType.Reference.
        /// </summary>
        private int _type;
        private string _prefix;
        private string _lookup;
        private Position _position;
        private string _name;
        private string _notes;
        /// <summary>
        /// Stays null unless LoadData finds puzzle text or the Puzzle getter creates one, and Save
        /// appends puzzle markers only when it is non-null.
        /// </summary>
        private Puzzle _puzzle;

        #endregion

        #region Constructors and Initialise
        /// <summary>
        /// Constructor for a new waypoint.
        /// </summary>
        public Waypoint() : base() 
        { 
            this.Initialise(); 
        }

        /// <summary>
        /// Constructor to load an existing waypoint.
        /// </summary>
        /// <param name="id">Id of the waypoint.</param>
        public Waypoint(int id)
        {
            // Runs first so that an id of -1 returns a blank, unsaved waypoint.
            this.Initialise();

            if (id == -1) { return; } // New waypoint
            
            Data data = Program.GetProgramData();
            using (DbCommand cmd = data.SQLCommand(SQL.LoadWaypoint()))
            {
                data.AddParameter(cmd, "?Id", id);
                DbDataReader rdr = data.ExecuteSPReader(cmd);
                if (!rdr.Read())
                {
                    rdr.Close();
                    rdr.Dispose();
                    // Clears any partly set fields before the not-found exception leaves the
                    // constructor.
                    this.Initialise();
                    throw new DataNotFoundException("Waypoint not found.");
                }
                this.LoadData(rdr);
                rdr.Close();
                rdr.Dispose();
            }
        }

        /// <summary>
        /// Used by GetWaypoints for each row, so the reader must already sit on a row that has
        /// every column LoadData reads.
        /// </summary>
        internal Waypoint(DbDataReader rdr)
        {
            this.Initialise();
            this.LoadData(rdr);
        }

        /// <summary>
        /// Load the data into the waypoint's fields.
        /// </summary>
        /// <param name="rdr">Current record from a datareader.</param>
        private void LoadData(DbDataReader rdr)
        {
            _id = Brarira.Framework.Data.DBIdentity(rdr["Id"]);
            _cacheId = Brarira.Framework.Data.DBIdentity(rdr["CacheId"]);
            _type = Brarira.Framework.Data.DBIdentity(rdr["Type"]);
            _prefix = Brarira.Framework.Data.DBString(rdr["Prefix"]);
            _lookup = Brarira.Framework.Data.DBString(rdr["Lookup"]);
            _position = new Position(Brarira.Framework.Data.DBDouble(rdr["Latitude"]),
                Brarira.Framework.Data.DBDouble(rdr["Longitude"]));
            _name = Brarira.Framework.Data.DBString(rdr["Name"]);
            _notes = Brarira.Framework.Data.DBString(rdr["Notes"]);
            // Example: stored notes "Look under bench" followed by a marked puzzle block become
            // Notes "Look under bench" with a Puzzle built from the block. Everything from the
            // first start marker onward is cut, even when the block is empty and no Puzzle is
            // made.
            if (_notes.Contains(Constants.PUZZLE_START))
            {
                string puzzleString = Program.GetContent(_notes, Constants.PUZZLE_START,
                    Constants.PUZZLE_END);
                if (puzzleString != string.Empty) { _puzzle = new Puzzle(puzzleString); }
                _notes = _notes.Substring(0, _notes.IndexOf(Constants.PUZZLE_START));
            }
        }

        /// <summary>
        /// Initialise instance fields.
        /// </summary>
        private void Initialise()
        {
            _id = -1;
            _cacheId = -1;
            _type = 1;
            _prefix = string.Empty;
            _lookup = string.Empty;
            _position = new Position();
            _name = string.Empty;
            _notes = string.Empty;
        }
        #endregion

        #region Public instance properties
        /// <summary>
        /// Gets the Id.
        /// </summary>
        public int Id
        {
            get { return _id; }
        }

        /// <summary>
        /// Get the parent geocache Id of the waypoint.
        /// </summary>
        public int CacheId
        {
            get { return _cacheId; }
            set { _cacheId = value; }
        }

        /// <summary>
        /// Get the Type.
        /// </summary>
        public WaypointType Type
        {
            // Enum.ToObject does not check the number, so a stored value outside WaypointType
            // gives an undefined enum value rather than an error.
            get { return (WaypointType)Enum.ToObject(typeof(WaypointType), _type); }
            set { _type = (int)value; }
        }

        /// <summary>
        /// Get the Prefix.
        /// </summary>
        public string Prefix
        {
            get { return _prefix; }
            set { _prefix = value; }
        }

        /// <summary>
        /// Get the Lookup.
        /// </summary>
        public string Lookup
        {
            get { return _lookup; }
            set { _lookup = value; }
        }

        /// <summary>
        /// Get the Position.  Note that for Stage waypoints the coordinates will
        /// be equal to zero.
        /// </summary>
        public Position Position
        {
            get { return _position; }
            set { _position = value; }
        }

        /// <summary>
        /// Get the Name.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Get the Notes.
        /// </summary>
        public string Notes
        {
            get { return _notes; }
            set 
            { 
                _notes = value; 
                // Only this setter limits notes to 1000 characters; LoadData writes the field
                // directly, and Save adds puzzle text after the notes, so the stored column can be
                // longer.
                if (_notes.Length > 1000) { _notes = _notes.Substring(0, 1000); }
            }
        }

        /// <summary>
        /// Gets the image corresponding to the WaypointType
        /// </summary>
        public string ImageFile
        {
            // Builds a resource name from the lower-cased type, for example Final gives
            // "Ixrinex.GeoScout.Icons.final.ico".
            get { return "Ixrinex.GeoScout.Icons." + this.Type.ToString().ToLower() + ".ico"; }
        }

        /// <summary>
        /// Get or set the Puzzle belonging to a Stage waypoint (note that such puzzles
        /// are part of the waypoint Notes so may be loaded whether required or not).
        /// </summary>
        public Puzzle Puzzle
        {
            get 
            { 
                // Creates an empty Puzzle on first read, so after any read of this property Save
                // writes puzzle markers even if nothing was added.
                if (_puzzle == null) { _puzzle = new Puzzle(); }
                return _puzzle;
            }
            set { _puzzle = value; }
        }
        #endregion

        #region Public instance methods
        /// <summary>
        /// Load the instance fields from the node in the XML belonging to the waypoint.
        /// </summary>
        /// <param name="node">The GPX node of the waypoint.</param>
        internal void LoadFromGpx(XmlNode node)
        {
            // Both coordinates are parsed with the program's number format before any field
            // changes, so a node missing "lat" or "lon" fails with the waypoint untouched.
            double latitude = double.Parse(node.Attributes["lat"].InnerText,
                Program.CultureInfo.NumberFormat);
            double longitude = double.Parse(node.Attributes["lon"].InnerText,
                Program.CultureInfo.NumberFormat);
            this.Position = new Position(Settings.PositionFormat, latitude, longitude);
            {
                foreach (XmlNode child in node.ChildNodes)
                {
                    if (child.NodeType == XmlNodeType.Element)
                    {
                        // Only these four element names are used; Type is never set from GPX, and
                        // "cmt" goes through the Notes setter, so it is cut to 1000 characters.
                        switch (child.Name)
                        {
                            case "sym":
                                this.Prefix = child.InnerText;
                                break;
                            case "urlname":
                                this.Lookup = child.InnerText;
                                break;
                            case "name":
                                this.Name = child.InnerText;
                                break;
                            case "cmt":
                                this.Notes = child.InnerText;
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Save the waypoint to the database.
        /// </summary>
        public void Save(bool replaceFinalWaypoint)
        {
            Data data = Program.GetProgramData();
            using (DbCommand cmd = data.SQLCommand(_id == -1 ? SQL.AddWaypoint() : SQL.UpdateWaypoint()))
            {
                // Each other Final waypoint of the same cache is either demoted to Reference and
                // saved, or makes the save throw. A demoted waypoint is saved with false but is no
                // longer Final, so no further check runs. Demotions are kept even if this
                // waypoint's own write later fails.
                if (this.Type == WaypointType.Final)
                {
                    foreach (Waypoint wpt in GetWaypoints(this.CacheId))
                    {
                        if (wpt.Id != this.Id && wpt.Type == WaypointType.Final)
                        {
                            if (replaceFinalWaypoint)
                            {
                                wpt.Type = WaypointType.Reference;
                                wpt.Save(false);
                            }
                            else
                            {
                                throw new FinalWaypointException("A cache can only have one final waypoint.");
                            }
                        }
                    }
                }
                // New waypoints send no Id parameter; the add command receives its id afterwards
                // through NewId.
                if (_id != -1) { data.AddParameter(cmd, "?Id", _id); }
                data.AddParameter(cmd, "?CacheId", _cacheId);
                data.AddParameter(cmd, "?Type", _type);
                data.AddParameter(cmd, "?Prefix", _prefix);
                data.AddParameter(cmd, "?Lookup", _lookup);
                // The Position setter accepts null, in which case both coordinates are stored as
                // database nulls.
                if (_position == null)
                {
                    data.AddParameter(cmd, "?Latitude", DBNull.Value);
                    data.AddParameter(cmd, "?Longitude", DBNull.Value);
                }
                else
                {
                    data.AddParameter(cmd, "?Latitude", _position.Latitude);
                    data.AddParameter(cmd, "?Longitude", _position.Longitude);
                }
                data.AddParameter(cmd, "?Name", _name);
                {
                    // Mirrors the split in LoadData: plain notes first, then the puzzle wrapped in
                    // its start and end markers.
                    StringBuilder notesAndPuzzle = new StringBuilder();
                    notesAndPuzzle.Append(_notes);
                    if (_puzzle != null)
                    {
                        notesAndPuzzle.Append(Constants.PUZZLE_START);
                        notesAndPuzzle.Append(_puzzle.ToString());
                        notesAndPuzzle.Append(Constants.PUZZLE_END);
                    }
                    data.AddParameter(cmd, "?Notes", notesAndPuzzle.ToString());
                    try
                    {
                        data.ExecuteSPNonQuery(cmd);
                        // Reads the new row's id right after the insert, so a later Save of this
                        // instance runs the update command.
                        if (_id == -1) { _id = data.NewId(); }
                    }
                    catch (DataWarningException ex)
                    {
                        throw new WarningException(ex.Message);
                    }
                    // Runs only after the write succeeds, passing this waypoint's position on as
                    // the cache's final position.
                    if (this.Type == WaypointType.Final) { this.UpdateCache(_position); }
                }
            }
        }

        /// <summary>
        /// Delete the waypoint from the database.
        /// </summary>
        public void Delete()
        {
            Data data = Program.GetProgramData();
            using (DbCommand cmd = data.SQLCommand(SQL.DeleteWaypoint()))
            {
                data.AddParameter(cmd, "?Id", _id);
                data.AddParameter(cmd, "?CacheId", DBNull.Value);
                try
                {
                    data.ExecuteSPNonQuery(cmd);
                }
                catch (DataWarningException ex)
                {
                    throw new WarningException(ex.Message);
                }
            }
            // After the row is removed, the cache loses its final position, which UpdateCache
            // treats as unknown.
            if (this.Type == WaypointType.Final) { this.UpdateCache(null); }
        }
        #endregion

        #region Private instance methods
        /// <summary>
        /// Update the cache to which the waypoint belongs
        /// </summary>
        /// <param name="position">The final position of the cache or null if it is not known.</param>
        private void UpdateCache(Position position)
        {
            Cache parent = null;
            // Reuses the cache the program already holds when the ids match, so the change reaches
            // that object instead of a separate copy loaded from the database.
            if (Program.Cache != null && Program.Cache.Id == this.CacheId)
            {
                parent = Program.Cache;
            }
            else { parent = new Cache(CacheId); }
            // Only Mystery caches, or Multi caches when InitialiseMultiToNotStarted is set, have
            // their status adjusted; other types only receive the new final position.
            if (parent.Type == CacheType.Mystery || (Settings.InitialiseMultiToNotStarted &&
                parent.Type == CacheType.Multi))
            {
                // A null or (0, 0) position counts as unknown and moves ReadyToFind back to
                // Started. A real position raises NotStarted (1) or Started (2) to ReadyToFind
                // (3), while NotFound (4) and Found (5) stay as they are.
                if (position == null || (position.Latitude == 0 && position.Longitude == 0))
                {
                    if (parent.Status == CacheStatus.ReadyToFind)
                    {
                        parent.Status = CacheStatus.Started;
                        parent.DateStatusChanged = DateTime.Today;
                    }
                }
                else if (parent.Status < CacheStatus.ReadyToFind)
                {
                    parent.Status = CacheStatus.ReadyToFind;
                    parent.DateStatusChanged = DateTime.Today;
                }
            }
            // The final position is written and the cache saved for every cache type, whether or
            // not its status changed.
            parent.FinalPosition = position;
            parent.Save();
        }
        #endregion

        /// <summary>
        /// Returns every waypoint of the given cache, one per row, through the reader constructor;
        /// Save uses it to find other Final waypoints.
        /// </summary>
        internal static List<Waypoint> GetWaypoints(int cacheId)
        {
            List<Waypoint> waypoints = new List<Waypoint>();
            Brarira.Framework.Data data = Program.GetProgramData();
            using (DbCommand cmd = data.SQLCommand(SQL.GetWaypoints()))
            {
                data.AddParameter(cmd, "?CacheId", cacheId);
                DbDataReader rdr = data.ExecuteSPReader(cmd);
                while (rdr.Read())
                {
                    waypoints.Add(new Waypoint(rdr));
                }
                rdr.Close();
                rdr.Dispose();
            }
            return waypoints;
        }
    }
}
