using System;
using System.Data;
using System.Data.SqlServerCe;
using Ixrinex.NavStation;
using Brarira.Data;
using Brarira.Framework;

namespace Ixrinex.NavStation
{
	/// <summary>
	/// Represents a cost from the Navigation Station database.
	/// </summary>
	public class Cost
	{
		private int _id;
		private int _passageId;
		private int _vesselId;
		private DateTime _date;
		private string _description;
		private double _unitCost;
		private double _quantity;
		private int _costCategoryId;
		private string _costCategoryDescription;
		private string _comments;

		/// <summary>
		/// Default constructor.
		/// </summary>
		/// <remarks>
		/// Use this constructor to CREATE a new cost
		/// </remarks>
		public Cost()
		{
			Initialise();
		}


		/// <summary>
		/// Loading constructor
		/// </summary>
		/// <param name="id">ID of the cost.</param>
		public Cost(int id)
		{
			// An id of -1 gives a blank new cost, the same as the default constructor.
			if(id == -1)
			{
				Initialise();
			}
			else
			{
				Sql dca = Application.DataAccess;
				SqlCeCommand cmd;
				SqlCeDataReader rdr;

				// The inner join means a cost whose category row is missing is reported as not
				// found.
				cmd = dca.SQLCommand("SELECT Cost.*, CostCategory.Description AS CostCategoryDescription " +
									 "FROM Cost INNER JOIN CostCategory ON Cost.CostCategoryId = CostCategory.Id " +
									 "WHERE Cost.Id = ?");
				cmd.Parameters.Add("@Id", SqlDbType.Int).Value = id;
				rdr = cmd.ExecuteReader();

				// The object is reset to a new cost before throwing, so it is never left
				// half-loaded.
				if(! rdr.Read())
				{
					rdr.Close();
					rdr.Dispose();
					Initialise();
					throw new ApplicationException("Cost cannot be located on the database.");
				}

				LoadData(rdr);

				rdr.Close();
				rdr.Dispose();
			}
		}


		/// <summary>
		/// DataReader constructor
		/// </summary>
		/// <param name="rdr">SqlCeDataReader to use.</param>
		/// <remarks>
		/// Loads the Cost from a previously-filled
		/// SqlCeDataReader.
		/// Used by the Passage class to load a Collection of
		/// its Costs.
		/// </remarks>
		public Cost(SqlCeDataReader rdr)
		{
			// The reader must be on a row and must supply a CostCategoryDescription column in
			// addition to the Cost columns. It is neither advanced nor closed here.
			LoadData(rdr);
		}


		/// <summary>
		/// Only the key fields are defaulted. A new cost belongs to vessel 1, has no passage and is
		/// dated now.
		/// </summary>
		private void Initialise()
		{
			_id = -1;
			_vesselId = 1;
			_passageId = -1;
			_date = DateTime.Now;
		}

		private void LoadData(SqlCeDataReader rdr)
		{
			_id = Sql.DBInt32(rdr["Id"]);
			// A NULL passage is held as -1, which Save turns back into NULL.
			if(rdr["PassageId"] == DBNull.Value)
			{
				_passageId = -1;
			}
			else
			{
				_passageId = Sql.DBInt32(rdr["PassageId"]);
			}
			_vesselId = Sql.DBInt32(rdr["VesselId"]);
			_date = Sql.DBDate(rdr["Date"]);
			_description = Sql.DBString(rdr["Description"]);
			_unitCost = Sql.DBDouble(rdr["UnitAmount"]);
			_quantity = Sql.DBDouble(rdr["Quantity"]);
			_costCategoryId = Sql.DBInt32(rdr["CostCategoryId"]);
			_costCategoryDescription = Sql.DBString(rdr["CostCategoryDescription"]);
			_comments = Sql.DBString(rdr["Comments"]);
		}


		/// <summary>
		/// Cost ID.
		/// </summary>
		/// <remarks>
		/// The ID is only used to identify the cost on the database.
		/// New costs are given an ID of -1 on creation.
		/// When a cost is saved a new unique ID is generated and assigned
		/// to an existing cost if the cost does not already exist on the database,
		/// so this property must not be set by the user.
		/// </remarks>
		public int Id
		{
			get { return _id;}
			set { _id = value; }
		}


		/// <summary>
		/// The ID of the passage to which the cost is assigned.
		/// </summary>
		public int PassageId
		{
			get { return _passageId; }
			set { _passageId = value; }
		}


		/// <summary>
		/// The ID of the vessel to which the cost is assigned.
		/// </summary>
		public int VesselId
		{
			get { return _vesselId; }
			set { _vesselId = value; }
		}


		/// <summary>
		/// The date of the cost.
		/// </summary>
		public DateTime Date
		{
			get { return _date; }
			set { _date = value; }
		}


		/// <summary>
		/// A text description of the cost.
		/// </summary>
		public string Description
		{
			get { return _description; }
			set { _description = value; }
		}


		/// <summary>
		/// The unit cost.
		/// </summary>
		/// <remarks>
		/// The whole amount of the cost is:
		/// <code>UnitCost x Quantity</code>
		/// </remarks>
		public double UnitCost
		{
			get { return _unitCost; }
			set { _unitCost = value; }
		}


		/// <summary>
		/// The quantity.
		/// </summary>
		/// <remarks>
		/// The whole amount of the cost is:
		/// <code>UnitCost x Quantity</code>
		/// </remarks>
		public double Quantity
		{
			get { return _quantity; }
			set { _quantity = value; }
		}


		/// <summary>
		/// The total cost
		/// </summary>
		public double TotalCost
		{
			// Derived, not stored. For example, a unit cost of 12.5 with a quantity of 4 gives 50.
			get { return _unitCost * _quantity; }
		}


		/// <summary>
		/// The ID of the cost category of the cost.
		/// </summary>
		public int CostCategoryId
		{
			get { return _costCategoryId; }
			set { _costCategoryId = value; }
		}


		/// <summary>
		/// The description of the cost category of the cost.
		/// </summary>
		public string CostCategoryDescription
		{
			get { return _costCategoryDescription; }
			set { _costCategoryDescription = value; }
		}


		/// <summary>
		/// Any comments about the cost.
		/// </summary>
		public string Comments
		{
			get { return _comments; }
			set { _comments = value; }
		}


		/// <summary>
		/// Save the cost.
		/// </summary>
		public void Save()
		{
			Sql dca = Application.DataAccess;
			SqlCeCommand cmd;

			object passageId;
			// -1 means "no passage" and is written as NULL rather than as the value -1.
			if(_passageId == -1)
			{
				passageId = DBNull.Value;
			}
			else
			{
				passageId = _passageId;
			}

			int newId = _id;
			if(_id == -1)
			{
				// The id is kept once the INSERT succeeds, so later saves of the same object become
				// UPDATEs.
				newId = Application.DataAccess.NextId("Cost");

				cmd = dca.SQLCommand("INSERT INTO Cost (Id, PassageId, VesselId, CostCategoryId, Date, Description, UnitAmount, Quantity, Comments) " +
									 "VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?)");
				cmd.Parameters.Add("@Id", SqlDbType.Int).Value = newId;
				cmd.Parameters.Add("@PassageId", SqlDbType.Int).Value = passageId;
				cmd.Parameters.Add("@VesselId", SqlDbType.Int).Value = _vesselId;
				cmd.Parameters.Add("@CostCategoryId", SqlDbType.Int).Value = _costCategoryId;
				cmd.Parameters.Add("@Date", SqlDbType.DateTime).Value = _date;
				cmd.Parameters.Add("@Description", SqlDbType.NVarChar).Value = (object)_description ?? DBNull.Value;
				cmd.Parameters.Add("@UnitAmount", SqlDbType.Float).Value = _unitCost;
				cmd.Parameters.Add("@Quantity", SqlDbType.Float).Value = _quantity;
				cmd.Parameters.Add("@Comments", SqlDbType.NVarChar).Value = (object)_comments ?? DBNull.Value;
			}
			else
			{
				cmd = dca.SQLCommand("UPDATE Cost " +
									 "SET PassageId = ?" +
									 ", VesselId = ?" +
									 ", CostCategoryId = ?" +
									 ", Date = ?" +
									 ", Description = ?" +
									 ", UnitAmount = ?" +
									 ", Quantity = ?" +
									 ", Comments = ?" +
									 " WHERE Id = ?");
				cmd.Parameters.Add("@PassageId", SqlDbType.Int).Value = passageId;
				cmd.Parameters.Add("@VesselId", SqlDbType.Int).Value = _vesselId;
				cmd.Parameters.Add("@CostCategoryId", SqlDbType.Int).Value = _costCategoryId;
				cmd.Parameters.Add("@Date", SqlDbType.DateTime).Value = _date;
				cmd.Parameters.Add("@Description", SqlDbType.NVarChar).Value = (object)_description ?? DBNull.Value;
				cmd.Parameters.Add("@UnitAmount", SqlDbType.Float).Value = _unitCost;
				cmd.Parameters.Add("@Quantity", SqlDbType.Float).Value = _quantity;
				cmd.Parameters.Add("@Comments", SqlDbType.NVarChar).Value = (object)_comments ?? DBNull.Value;
				cmd.Parameters.Add("@Id", SqlDbType.Int).Value = _id;
			}
			cmd.ExecuteNonQuery();
			_id = newId;
		}


		/// <summary>
		/// Delete the cost.
		/// </summary>
		public void Delete()
		{
			Sql dca = Application.DataAccess;
			SqlCeCommand cmd;

			cmd = dca.SQLCommand("DELETE FROM Cost WHERE Id = ?");
			cmd.Parameters.Add("@Id", SqlDbType.Int).Value = _id;
			cmd.ExecuteNonQuery();

			// The object is marked unsaved again, so saving it afterwards inserts a new row.
			Initialise();
		}



		/// <summary>
		/// Gets a reader positioned at the start of all costs for the requested year.
		/// </summary>
		/// <param name="year">The year for which costs are required.</param>
		/// <returns>An SqlCeDataReader containing all the costs for the requested year.</returns>
		public static SqlCeDataReader GetCostsReader(int year)
		{
			Sql dca = Application.DataAccess;
			SqlCeCommand cmd;
			
			// TotalCost is computed in SQL with the same formula as the TotalCost property. Rows
			// come newest first. The caller must close the reader.
			cmd = dca.SQLCommand("SELECT Cost.*, Cost.UnitAmount * Cost.Quantity AS TotalCost, CostCategory.Description AS CostCategoryDescription " +
								 "FROM Cost INNER JOIN CostCategory ON Cost.CostCategoryId = CostCategory.Id " +
								 "WHERE DATEPART(yy, Cost.Date) = ? " +
								 "ORDER BY Cost.Date DESC");
			cmd.Parameters.Add("@Year", SqlDbType.Int).Value = year;
			return cmd.ExecuteReader();
		}
		

		/// <summary>
		/// Gets a reader positioned at the start of all cost summaries for the requested year.
		/// </summary>
		/// <param name="year">The year for which costs are required.</param>
		/// <returns>An SqlCeDataReader containing the cost summaries for the requested year.</returns>
		public static SqlCeDataReader GetCostsSummaryReader(int year)
		{
			Sql dca = Application.DataAccess;
			SqlCeCommand cmd;
			double totalCost;

			// The yearly total is divided by 100 so that dividing each category by it yields a
			// percentage. For example, a total of 250 becomes 2.5, and a category totalling 50
			// gives 50 / 2.5 = 20.
			cmd = dca.SQLCommand("SELECT SUM(Cost.UnitAmount * Cost.Quantity) " +
								 "FROM Cost " +
								 "WHERE DATEPART(yy, Cost.Date) = ?");
			cmd.Parameters.Add("@Year", SqlDbType.Int).Value = year;
			totalCost = Sql.DBDouble(cmd.ExecuteScalar()) / 100.0;

			// The scaled total is inserted as text into the SQL rather than passed as a parameter.
			// Rows follow the category SortOrder, and the caller must close the reader.
			cmd = dca.SQLCommand("SELECT SUM(Cost.UnitAmount * Cost.Quantity) AS TotalCost, SUM(Cost.UnitAmount * Cost.Quantity / " + Sql.SQLNumber(totalCost) + ") AS PercentCost, CostCategory.Description AS CostCategoryDescription, CostCategory.SortOrder " +
								 "FROM Cost INNER JOIN CostCategory ON Cost.CostCategoryId = CostCategory.Id " +
								 "WHERE DATEPART(yy, Cost.Date) = ? " +
								 "GROUP BY CostCategory.Description, CostCategory.SortOrder " +
								 "ORDER BY CostCategory.SortOrder");
			cmd.Parameters.Add("@Year", SqlDbType.Int).Value = year;
			return cmd.ExecuteReader();
		}
		

		/// <summary>
		/// Gets a reader positioned at the start of a list of years which have costs
		/// </summary>
		/// <returns>An SqlCeDataReader containing the years which have costs</returns>
		public static SqlCeDataReader GetYearsReader()
		{
			Sql dca = Application.DataAccess;
			SqlCeCommand cmd;
			
			// Each year that has at least one cost appears once, newest first. The caller must
			// close the reader.
			cmd = dca.SQLCommand("SELECT DISTINCT DATEPART(yy, Cost.Date) AS CostYear " +
								 "FROM Cost " +
								 "ORDER BY DATEPART(yy, Cost.Date) DESC");
			return cmd.ExecuteReader();
		}
	}
}
