/*
 * Attribute holds an id, an icon key and a name for one database record and moves them between the
 * object and the program's database. It does this through stored-procedure commands whose text
 * comes from MessageStrings and whose parameter and column names come from StringTable. A record
 * can be loaded by id, by icon, or from a reader row that GetAttributes has already positioned.
 * Save inserts while the id is still -1 and updates otherwise, then makes sure a local image file
 * exists for the icon. Image reads that local file and falls back to a resource image when loading
 * fails.
 */
using System.Collections.Generic;
using System;
using System.Data.Common;
using System.Drawing;
using System.IO;

namespace Ixrinex.GeoScout
{
    public class Attribute
    {
        /// <summary>
        /// -1 marks an object not yet stored; Save uses it to choose between insert and update.
        /// </summary>
        private int _id;

        private string _icon;

        private string _name;

        public Attribute()
        {
            Initialise();
        }

        /// <summary>
        /// Uses the same lookup command as the icon constructor. An id of -1 returns at once with
        /// the defaults from Initialise. If no row comes back, the reader is closed and
        /// DataNotFoundException is thrown, so no half-loaded object is returned.
        /// </summary>
        public Attribute(int id)
        {
            Initialise();
            if (id == -1)
            {
                return;
            }
            Brarira.Framework.Data data = Program.GetProgramData();
            using (DbCommand command = data.SQLCommand(MessageStrings.GetMessage11()))
            {
                data.AddParameter(command, StringTable.DecodeString(-2072768454), id);
                // The icon parameter is sent as DBNull here; the icon constructor does the reverse
                // with the same command text.
                data.AddParameter(command, StringTable.DecodeString(-2072758089), global::System.DBNull.Value);
                DbDataReader dbDataReader = data.ExecuteSPReader(command);
                // Only the first row is read; any further rows are ignored.
                if (!dbDataReader.Read())
                {
                    dbDataReader.Close();
                    dbDataReader.Dispose();
                    Initialise();
                    throw new global::Brarira.Framework.DataNotFoundException(StringTable.DecodeString(-2072758141));
                }
                LoadData(dbDataReader);
                dbDataReader.Close();
                dbDataReader.Dispose();
            }
        }

        /// <summary>
        /// Unlike the id constructor, this one does not call Initialise first and has no -1
        /// shortcut. The fields are set either by LoadData or, when no row is found, by Initialise
        /// just before the throw.
        /// </summary>
        public Attribute(string icon)
        {
            Brarira.Framework.Data data = Program.GetProgramData();
            using (DbCommand command = data.SQLCommand(MessageStrings.GetMessage11()))
            {
                data.AddParameter(command, StringTable.DecodeString(-2072768454), global::System.DBNull.Value);
                data.AddParameter(command, StringTable.DecodeString(-2072758089), icon);
                DbDataReader dbDataReader = data.ExecuteSPReader(command);
                if (!dbDataReader.Read())
                {
                    dbDataReader.Close();
                    dbDataReader.Dispose();
                    Initialise();
                    throw new global::Brarira.Framework.DataNotFoundException(StringTable.DecodeString(-2072758141));
                }
                LoadData(dbDataReader);
                dbDataReader.Close();
                dbDataReader.Dispose();
            }
        }

        /// <summary>
        /// Reads the row the caller has already moved to with Read; the reader stays open and
        /// belongs to the caller.
        /// </summary>
        internal Attribute(DbDataReader rdr)
        {
            Initialise();
            LoadData(rdr);
        }

        private void Initialise()
        {
            _id = -1;
            _icon = string.Empty;
            _name = string.Empty;
        }

        /// <summary>
        /// The column names come from StringTable, and DBIdentity and DBString convert the raw
        /// column values.
        /// </summary>
        private void LoadData(DbDataReader rdr)
        {
            _id = Brarira.Framework.Data.DBIdentity(rdr[StringTable.DecodeString(-2072768367)]);
            _icon = Brarira.Framework.Data.DBString(rdr[StringTable.DecodeString(-2072771134)]);
            _name = Brarira.Framework.Data.DBString(rdr[StringTable.DecodeString(-2072768208)]);
        }

        public int Id
        {
            get
            {
                return _id;
            }
        }

        public string Icon
        {
            get
            {
                return _icon;
            }
            set
            {
                _icon = value;
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        /// <summary>
        /// Each read builds a new Bitmap from a path under the program location made of a prefix,
        /// Icon and a suffix. Any exception while loading, such as a missing file, returns a
        /// resource image instead.
        /// </summary>
        public Bitmap Image
        {
            get
            {
                try
                {
                    return new Bitmap(Path.Combine(Brarira.Framework.Program.Location, StringTable.DecodeString(-2072757904) + Icon + StringTable.DecodeString(-2072767641)));
                }
                catch
                {
                    return Brarira.Framework.CE.Program.GetResourceImage(StringTable.DecodeString(-2072757937));
                }
            }
        }

        /// <summary>
        /// The id parameter is added only for an update. After an insert, _id is taken from NewId
        /// so that a later Save updates the same record. A DataWarningException is rethrown as
        /// WarningException carrying the same message.
        /// </summary>
        public void Save()
        {
            Brarira.Framework.Data data = Program.GetProgramData();
            using (DbCommand command = data.SQLCommand(_id == -1 ? MessageStrings.GetMessage33() : MessageStrings.GetMessage43()))
            {
                if (_id != -1)
                {
                    data.AddParameter(command, StringTable.DecodeString(-2072768454), _id);
                }
                data.AddParameter(command, StringTable.DecodeString(-2072758089), _icon);
                data.AddParameter(command, StringTable.DecodeString(-2072766595), _name);
                try
                {
                    data.ExecuteSPNonQuery(command);
                    if (_id == -1)
                    {
                        // NewId is read straight after the insert, before any other command runs
                        // on this data object.
                        _id = data.NewId();
                    }
                }
                catch (global::Brarira.Framework.DataWarningException val)
                {
                    throw new WarningException(val.Message);
                }
            }
            // Reached only when the database step did not throw.
            GetImageFile();
        }

        /// <summary>
        /// Only the database row is removed; the fields still hold the deleted record's values.
        /// </summary>
        public void Delete()
        {
            Brarira.Framework.Data data = Program.GetProgramData();
            using (DbCommand command = data.SQLCommand(MessageStrings.GetMessage2()))
            {
                data.AddParameter(command, StringTable.DecodeString(-2072768454), Id);
                try
                {
                    data.ExecuteSPNonQuery(command);
                }
                catch (global::Brarira.Framework.DataWarningException val)
                {
                    throw new WarningException(val.Message);
                }
            }
        }

        /// <summary>
        /// The target path uses a different StringTable entry for its prefix than Image does. A
        /// download happens only when that file is missing, and the folder is created first when it
        /// does not exist. The remote name is built from Icon with the same suffix.
        /// </summary>
        public void GetImageFile()
        {
            string text = Path.Combine(Brarira.Framework.Program.Location, StringTable.DecodeString(-2072757966) + Icon + StringTable.DecodeString(-2072767641));
            if (!File.Exists(text))
            {
                if (!System.IO.Directory.Exists(Path.Combine(Brarira.Framework.Program.Location, StringTable.DecodeString(-2072758007))))
                {
                    System.IO.Directory.CreateDirectory(Path.Combine(Brarira.Framework.Program.Location, StringTable.DecodeString(-2072758007)));
                }
                Program.GetWebImage(StringTable.DecodeString(-2072757791) + Icon + StringTable.DecodeString(-2072767641), text);
            }
        }

        /// <summary>
        /// Builds one Attribute per row, in reader order; an empty result gives an empty list. The
        /// using block disposes the reader.
        /// </summary>
        public static List<Attribute> GetAttributes()
        {
            var list = new List<Attribute>();
            Brarira.Framework.Data data = Program.GetProgramData();
            using (DbCommand command = data.SQLCommand(MessageStrings.GetMessage12()))
            {
                using (DbDataReader dbDataReader = data.ExecuteSPReader(command))
                {
                    while (dbDataReader.Read())
                    {
                        list.Add(new Attribute(dbDataReader));
                    }
                    dbDataReader.Close();
                }
            }
            return list;
        }
    }
}
