/*
 * Links one cache to one attribute as a database row, loaded by its own id or by the cache and
 * attribute pair, and written back through stored commands from Program.GetProgramData. Each
 * constructor first resets the fields to -1 and empty strings, then fills them from a reader row.
 * GetCacheAttributes uses the reader-based constructor to build one object per returned row. Icon
 * and Name fall back to the linked Attribute when the row gave an empty string, and Cache and
 * Attribute are each loaded once, on first access, from the stored ids.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Brarira.Framework;
using System.Resources;
using System.Drawing;

namespace Ixrinex.GeoScout
{
    public class CacheAttribute
    {
        /// <summary>
        /// -1 until loaded or saved; Save uses it to choose insert over update.
        /// </summary>
        private int _id;
        private int _cacheId;
        private int _attributeId;
        /// <summary>
        /// Empty means no row-specific value, so Icon and Name read from Attribute instead.
        /// </summary>
        private string _icon;
        private string _name;
        /// <summary>
        /// Loaded on first access by the Cache and Attribute properties and kept afterwards.
        /// </summary>
        private Cache _cache;
        private Attribute _attribute;
        #region Constructors

        public CacheAttribute()
        {
            InitData();
        }
        /// <summary>
        /// Loads by id with the other two filters sent as DBNull, so one load command serves both
        /// lookups; an id of -1 skips the query and keeps the blank defaults.
        /// </summary>
        public CacheAttribute(int id)
        {
            InitData();
            if (id == -1)
                return;
            Data data;
            data = Program.GetProgramData();
            using (DbCommand DBCommand = data.SQLCommand(Command.LOAD_CACHE_ATTRIBUTE))
            {
                data.AddParameter(DBCommand, "@Id", id);
                data.AddParameter(DBCommand, "@CacheId", DBNull.Value);
                data.AddParameter(DBCommand, "@AttributeId", DBNull.Value);
                DbDataReader dataReader = data.ExecuteSPReader(DBCommand);
                // With no row, the reader is closed and the fields are reset before
                // DataNotFoundException leaves the constructor.
                if (!dataReader.Read())
                {
                    dataReader.Close();
                    dataReader.Dispose();
                    InitData();
                    throw new DataNotFoundException("åíäæä íå¡îæï");
                }
                InitData(dataReader);
                dataReader.Close();
                dataReader.Dispose();
            }
        }

        /// <summary>
        /// Looks up by cache and attribute pair; there is no -1 shortcut here, so a pair with no
        /// row throws DataNotFoundException.
        /// </summary>
        public CacheAttribute(int cacheId, int attributeId)
        {
            InitData();
            Data data;
            data = Program.GetProgramData();
            using (DbCommand DBCommand = data.SQLCommand(Command.LOAD_CACHE_ATTRIBUTE))
            {
                data.AddParameter(DBCommand, "@Id", DBNull.Value);
                data.AddParameter(DBCommand, "@CacheId", cacheId);
                data.AddParameter(DBCommand, "@AttributeId", attributeId);
                DbDataReader dataReader = data.ExecuteSPReader(DBCommand);
                if (!dataReader.Read())
                {
                    dataReader.Close();
                    dataReader.Dispose();
                    InitData();
                    throw new DataNotFoundException("åíäæä íå¡îæï");
                }
                InitData(dataReader);
                dataReader.Close();
                dataReader.Dispose();
            }
        }

        /// <summary>
        /// Reads the current row of a reader the caller has already advanced and still closes.
        /// </summary>
        internal CacheAttribute(DbDataReader dataReader)
        {
            InitData();
            InitData(dataReader);
        }
        #endregion


        #region Methods

        private void InitData()
        {
            _id = -1;
            _cacheId = -1;
            _attributeId = -1;
            _icon = string.Empty;
            _name = string.Empty;
        }

        private void InitData(DbDataReader dataReader)
        {
            _id = Data.DBIdentity(dataReader["Id"]);
            _cacheId = Data.DBIdentity(dataReader["CacheId"]);
            _attributeId = Data.DBIdentity(dataReader["AttributeId"]);
            _icon = Data.DBString(dataReader["ICON"]);
            _name = Data.DBString(dataReader["Name"]);
        }
        #endregion

        #region Properties
        public int Id
        {
            get { return _id; }
        }

        public int CacheId
        {
            get { return _cacheId; }
            set { _cacheId = value; }
        }

        public int AttributeId
        {
            get { return _attributeId; }
            set { _attributeId = value; }
        }

        public string Icon
        {
            get
            {

                // When empty, this goes through the Attribute property, which builds a new
                // Attribute from _attributeId on first use.
                if (_icon == string.Empty)
                {
                    return Attribute.Icon;
                }
                else
                {
                    return _icon;
                }
            }
        }

        public string Name
        {
            get
            {

                if (_name == string.Empty)
                {
                    return Attribute.Name;
                }
                else
                {
                    return _name;
                }
            }
        }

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

        public Attribute Attribute
        {
            get
            {
                if (_attribute == null)
                {
                    _attribute = new Attribute(_attributeId);
                }
                return _attribute;
            }
        }



        public void Save()
        {
            Data data;
            data = Program.GetProgramData();
            using (DbCommand DBCommand = data.SQLCommand(_id == -1 ? Command.INSERT_CACHE_ATTRIBUTE : Command.UPDATE_CACHE_ATTRIBUTE))
            {
                if (_id != -1)
                    data.AddParameter(DBCommand, "@Id", _id);
                data.AddParameter(DBCommand, "@CacheId", _cacheId);
                data.AddParameter(DBCommand, "@AttributeId", _attributeId);
                try
                {
                    data.ExecuteSPNonQuery(DBCommand);
                    if (_id == -1)
                        _id = data.NewId();
                }
                catch (DataWarningException ex)
                {
                    throw new Ixrinex.GeoScout.WarningException(ex.Message);
                }
            }
            this.Attribute.GetImageFile();
        }

        public void Delete()
        {
            Data data;
            data = Program.GetProgramData();
            using (DbCommand DBCommand = data.SQLCommand(Command.DELETE_CACHE_ATTRIBUTE))
            {
                data.AddParameter(DBCommand, "@Id", Id);
                data.AddParameter(DBCommand, "@CacheId", -1);
                try
                {
                    data.ExecuteSPNonQuery(DBCommand);
                }
                catch (DataWarningException ex)
                {
                    throw new Ixrinex.GeoScout.WarningException(ex.Message);
                }
            }
        }
        #endregion


        #region Static Members


        public static List<CacheAttribute> GetCacheAttributes(int cacheId)
        {
            List<CacheAttribute> elemList = new List<CacheAttribute>();
            Data data;
            data = Program.GetProgramData();
            using (DbCommand DBCommand = data.SQLCommand(Command.SELECT_CACHE_ATTRIBUTES_ALL))
            {
                // A cacheId of -1 is sent as DBNull instead of a number; each row read becomes one
                // CacheAttribute, and no rows give an empty list.
                if (cacheId == -1)
                    data.AddParameter(DBCommand, "@CacheId", DBNull.Value);
                else
                    data.AddParameter(DBCommand, "@CacheId", cacheId);
                DbDataReader dataReader = data.ExecuteSPReader(DBCommand);
                while (dataReader.Read())
                {
                    elemList.Add(new CacheAttribute(dataReader));
                }
                dataReader.Close();
                dataReader.Dispose();

            }
            return elemList;
        }
        #endregion

    }
}
