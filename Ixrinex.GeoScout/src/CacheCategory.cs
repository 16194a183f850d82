/*
 * Holds a cache category, an id with a description, and reads and writes it through stored
 * commands from Program.GetProgramData. Objects come from an id lookup, from a reader row while
 * GetCacheCategorys lists all categories, or blank with id -1 for a new category. Save inserts
 * while the id is -1 and keeps the new id, so later saves update. Delete removes the category and
 * then its subcategories, and GetCacheCategoryDS runs the same list command into a DataSet.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Brarira.Framework;
using System.Resources;

namespace Ixrinex.GeoScout
{
    public class CacheCategory
    {
        /// <summary>
        /// -1 marks an unsaved category and picks the insert command in Save.
        /// </summary>
        private int _id;
        private string _description;

        #region Constructors
        public CacheCategory()
        {
            InitData();
        }
        /// <summary>
        /// An id of -1 returns the blank category without a query; an id with no row resets the
        /// fields and throws DataNotFoundException.
        /// </summary>
        public CacheCategory(int id)
        {
            InitData();
            if (id == -1)
                return;
            Data data;
            data = Program.GetProgramData();
            using (DbCommand DBCommand = data.SQLCommand(Command.LOAD_CACHECATEGORY))
            {
                data.AddParameter(DBCommand, "@Id", id);
                DbDataReader dataReader = data.ExecuteSPReader(DBCommand);
                if (!dataReader.Read())
                {
                    dataReader.Close();
                    dataReader.Dispose();
                    InitData();
                    throw new DataNotFoundException("Categoría de caché no encontrada");
                }
                InitData(dataReader);
                dataReader.Close();
                dataReader.Dispose();
            }
        }

        /// <summary>
        /// Takes the reader's current row; the caller advances and closes the reader.
        /// </summary>
        internal CacheCategory(DbDataReader dataReader)
        {
            InitData();
            InitData(dataReader);
        }
        #endregion

        #region Methods

        private void InitData()
        {
            _id = -1;
            _description = string.Empty;
        }

        private void InitData(DbDataReader dataReader)
        {
            _id = Data.DBIdentity(dataReader["Id"]);
            _description = Data.DBString(dataReader["Description"]);
        }
        #endregion

        #region Properties
        public int Id
        {
            get { return _id; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }


        public void Save()
        {
            Data data;
            data = Program.GetProgramData();
            using (DbCommand DBCommand = data.SQLCommand(_id == -1 ? Command.INSERT_CACHECATEGORY : Command.UPDATE_CACHECATEGORY))
            {
                if (_id != -1)
                    data.AddParameter(DBCommand, "@Id", _id);
                data.AddParameter(DBCommand, "@Description", _description);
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
        }

        /// <summary>
        /// Two commands run in order with the same Id, first the category row and then its
        /// subcategories; if the first raises a warning, the second never runs.
        /// </summary>
        public void Delete()
        {
            Data data;
            data = Program.GetProgramData();
            using (DbCommand DBCommand = data.SQLCommand(Command.DELETE_CACHECATEGORY))
            {
                data.AddParameter(DBCommand, "@Id", Id);
                try
                {
                    data.ExecuteSPNonQuery(DBCommand);
                }
                catch (DataWarningException ex)
                {
                    throw new Ixrinex.GeoScout.WarningException(ex.Message);
                }

            }
            using (DbCommand DBCommand = data.SQLCommand(Command.DELETE_CACHECATEGORY_SUBCATEGORYS))
            {
                data.AddParameter(DBCommand, "@Id", Id);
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


        /// <summary>
        /// Each row of the list command becomes one CacheCategory through the reader constructor;
        /// no rows give an empty list.
        /// </summary>
        public static List<CacheCategory> GetCacheCategorys()
        {
            List<CacheCategory> elemList = new List<CacheCategory>();
            Data data;
            data = Program.GetProgramData();
            using (DbCommand DBCommand = data.SQLCommand(Command.SELECT_CACHECATEGORY_ALL))
            {

                DbDataReader dataReader = data.ExecuteSPReader(DBCommand);
                while (dataReader.Read())
                {
                    elemList.Add(new CacheCategory(dataReader));
                }
                dataReader.Close();
                dataReader.Dispose();

            }
            return elemList;
        }

        /// <summary>
        /// The rows land in a table named CacheCategory inside a new DataSet, and the command is
        /// disposed here after filling.
        /// </summary>
        public static DataSet GetCacheCategoryDS()
        {
            Data data;
            data = Program.GetProgramData();
            DbCommand DBCommand = data.SQLCommand(Command.SELECT_CACHECATEGORY_ALL);
            DataSet DataSetData = new DataSet();
            data.FillTable(DataSetData, DBCommand, "CacheCategory");
            DBCommand.Dispose();
            return DataSetData;
        }
        #endregion

    }
}
