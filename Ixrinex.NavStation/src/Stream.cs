/*
 * Holds one hour's tidal stream for a diamond: a direction and two rates, stored in the
 * TidalStream table. An instance starts in one of three ways: blank with Id -1, looked up by Id,
 * or read from a reader already placed on a row. Save inserts when Id is -1 and otherwise updates,
 * then keeps the new Id so that later saves update the same row. Delete removes the row and makes
 * the object blank again. The Hour setter limits Hour to -6..+6, but values loaded from a reader
 * skip that check.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;

using Brarira.Data;
using Brarira.Framework;
using Framework = Brarira.Framework;

namespace Ixrinex.NavStation
{
	public class Stream
	{
		// Private variables
		private int _id;
		private int _tidalDiamondId;
		private int _hour;
		private int _direction;
		private double _rateSp;
		private double _rateNp;

		public Stream()
		{
			Initialise ();
		}

		/// <summary>
		/// An id of -1 gives a blank, unsaved stream without touching the database; any other id
		/// must match a row, or an ApplicationException is thrown.
		/// </summary>
		public Stream (int id)
		{
			if (id == -1)
			{
				Initialise ();
				return;
			}

			SqlCeCommand cmd = Framework.Application.DataAccess.SQLCommand ("SELECT TidalStream.* FROM TidalStream WHERE Id = ?");
			cmd.Parameters.Add ("@Id", SqlDbType.Int).Value = id;
			SqlCeDataReader rdr = cmd.ExecuteReader ();
			if (!rdr.Read ())		// Must have at least one record
			{
				throw new System.ApplicationException ("Stream cannot be located on the database.");
			}
			LoadData (rdr);
			rdr.Close ();
			rdr.Dispose ();
		}

		/// <summary>
		/// The reader must already be on a TidalStream row; this constructor neither advances nor
		/// closes it.
		/// </summary>
		public Stream (SqlCeDataReader rdr)
		{
			LoadData (rdr);
		}

		/// <summary>
		/// Hour and Direction are read as 16-bit values and widened to int, and no range check is
		/// applied to them here.
		/// </summary>
		private void LoadData (SqlCeDataReader rdr)
		{
			_id = Sql.DBInt32 (rdr["Id"]);
			_tidalDiamondId = Sql.DBInt32 (rdr["TidalDiamondId"]);
			_hour = Sql.DBInt16 (rdr["Hour"]);
			_direction = Sql.DBInt16 (rdr["Direction"]);
			_rateSp = Sql.DBDouble (rdr["RateSp"]);
			_rateNp = Sql.DBDouble (rdr["RateNp"]);
		}

		/// <summary>
		/// An Id of -1 marks a record that is not yet in the database, and Save relies on it to
		/// choose INSERT.
		/// </summary>
		private void Initialise ()
		{
			_id = -1;
			_tidalDiamondId = -1;
			_hour = 0;
			_direction = 0;
			_rateSp = 0.0;
		}

		public int Id
		{
			get
			{
				return _id;
			}
		}

		public int TidalDiamondId
		{
			get
			{
				return _tidalDiamondId;
			}
			set
			{
				_tidalDiamondId = value;
			}
		}

		public int Hour
		{
			get
			{
				return _hour;
			}
			set
			{
				// The -6..+6 range matches the 13 slots that TidalDiamond.Streams indexes by Hour
				// + 6.
				if ( (value > 6) || (value < -6) )
				{
					throw new ArgumentOutOfRangeException ("Hour must be between -6 and + 6.");
				}
				_hour = value;
			}
		}

		public int Direction
		{
			get
			{
				return _direction;
			}
			set
			{
				_direction = value;
			}
		}

		public double RateSp
		{
			get
			{
				return _rateSp;
			}
			set
			{
				_rateSp = value;
			}
		}

		public double RateNp
		{
			get
			{
				return _rateNp;
			}
			set
			{
				_rateNp = value;
			}
		}

		public void Save ()
		{
			string strSql;

			// _id takes the new value only after the statement runs, so if ExecuteSQLNonQuery
			// throws, the object is still treated as new.
			int newId = _id;
			if (_id == -1)
			{
				newId = Framework.Application.DataAccess.NextId ("TidalStream");
				strSql = "INSERT INTO TidalStream (Id, TidalDiamondId, Hour, Direction, RateSp, RateNp) VALUES (" + newId.ToString () + ", " + _tidalDiamondId.ToString () + ", " + _hour.ToString () + ", " + _direction.ToString () + ", " + Sql.SQLNumber (_rateSp) + ", " + Sql.SQLNumber (_rateNp) + ")";
			}
			else
			{
				strSql = "UPDATE TidalStream SET TidalDiamondId = " + _tidalDiamondId.ToString () + ", Hour = " + _hour.ToString () + ", Direction = " + _direction.ToString () + ", RateSp = " + Sql.SQLNumber (_rateSp) + ", RateNp = " + Sql.SQLNumber (_rateNp) + " WHERE Id = " + _id.ToString ();
			}
			Framework.Application.DataAccess.ExecuteSQLNonQuery (strSql);
			_id = newId;
		}
		public void Delete ()
		{
			SqlCeCommand cmd = Framework.Application.DataAccess.SQLCommand ("DELETE FROM TidalStream WHERE Id = ?");
			cmd.Parameters.Add ("@Id", SqlDbType.Int).Value = _id;
			cmd.ExecuteNonQuery ();
			// After deletion the Id is -1 again, so a later Save would insert a fresh row.
			Initialise ();
		}
	}
}
