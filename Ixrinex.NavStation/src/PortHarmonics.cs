/*
 * Holds one port's tidal harmonic constants: a mean level plus a phase and an amplitude for four
 * named constituents and two shallow-water terms. The constructor reads the row for a port id, or
 * leaves every value zero for -1. Port.Save sets PortId and then calls Save, which only inserts,
 * after deleting the port's old rows.
 */
using System;
using System.Data.SqlServerCe;
using Brarira.Data;
using Brarira.Framework;

namespace Ixrinex.NavStation
{
	/// <summary>
	/// Holds the tidal harmonic constants
	/// of a <see cref="Port"/> object.
	/// </summary>
	public class PortHarmonics
	{
		private int _portId;

		public int TidalDataSourceId;
		public double MeanLevel;
		public int M2Phase;
		public int S2Phase;
		public int K1Phase;
		public int O1Phase;
		public double M2Amplitude;
		public double S2Amplitude;
		public double K1Amplitude;
		public double O1Amplitude;
		public int ShallowWater4Phase;
		public int ShallowWater6Phase;
		public double ShallowWater4Amplitude;
		public double ShallowWater6Amplitude;

		/// <summary>
		/// Constructs a new port harmonic against the given port id.
		/// </summary>
		/// <param name="portId">Port Id</param>
		public PortHarmonics(int portId)
		{
			_portId = portId;

			// -1 gives an all-zero set for a port not yet saved, and nothing is read.
			if (portId == -1)
				return;

			SqlCeCommand cmd = Application.DataAccess.SQLCommand(
				"SELECT * FROM PortHarmonics WHERE PortId = ?");
			cmd.Parameters.Add("@PortId", System.Data.SqlDbType.Int).Value = portId;

			SqlCeDataReader rdr = cmd.ExecuteReader();
			// A saved port with no harmonics row throws here.
			if (!rdr.Read())
			{
				portId = -1;
				rdr.Close();
				rdr.Dispose();
				throw new ApplicationException("Port harmonics cannot be located on the database.\nNote: Additional data for French ports available on request.");
			}
			this.LoadData(rdr);
			rdr.Close();
			rdr.Dispose();
		}

		/// <summary>
		/// Internal data load method.
		/// </summary>
		/// <param name="row">Data row</param>
		private void LoadData(SqlCeDataReader row)
		{
			this.TidalDataSourceId = Sql.DBInt32(row["TidalDataSourceId"]);
			this.MeanLevel = Sql.DBFloat(row["HarmonicMeanLevel"]);
			// Phases are read as 16-bit values into int fields; amplitudes and the mean level are
			// read as floating point.
			this.M2Phase = Sql.DBInt16(row["HarmonicM2Phase"]);
			this.S2Phase = Sql.DBInt16(row["HarmonicS2Phase"]);
			this.K1Phase = Sql.DBInt16(row["HarmonicK1Phase"]);
			this.O1Phase = Sql.DBInt16(row["HarmonicO1Phase"]);
			this.M2Amplitude = Sql.DBFloat(row["HarmonicM2Amplitude"]);
			this.S2Amplitude = Sql.DBFloat(row["HarmonicS2Amplitude"]);
			this.K1Amplitude = Sql.DBFloat(row["HarmonicK1Amplitude"]);
			this.O1Amplitude = Sql.DBFloat(row["HarmonicO1Amplitude"]);
			// The shallow-water columns lack the Harmonic prefix that the others carry.
			this.ShallowWater4Phase = Sql.DBInt16(row["ShallowWater4Phase"]);
			this.ShallowWater6Phase = Sql.DBInt16(row["ShallowWater6Phase"]);
			this.ShallowWater4Amplitude = Sql.DBFloat(row["ShallowWater4Amplitude"]);
			this.ShallowWater6Amplitude = Sql.DBFloat(row["ShallowWater6Amplitude"]);
		}

		/// <summary>
		/// Associates a port with this harmonic object.
		/// </summary>
		protected internal int PortId
		{
			get { return _portId; }
			set { _portId = value; }
		}

		/// <summary>
		/// Builds a literal INSERT: integers are concatenated as they are and doubles go through
		/// Sql.SQLNumber; the values follow the column list, with phase before amplitude for each
		/// constituent.
		/// </summary>
		protected internal void Save()
		{
			string SQL = "INSERT INTO PortHarmonics(PortId, TidalDataSourceId, HarmonicMeanLevel, HarmonicM2Phase, HarmonicM2Amplitude, " +
				"HarmonicS2Phase, HarmonicS2Amplitude, HarmonicK1Phase, HarmonicK1Amplitude, HarmonicO1Phase, HarmonicO1Amplitude, " +
				"ShallowWater4Phase, ShallowWater4Amplitude, ShallowWater6Phase, ShallowWater6Amplitude) VALUES (" +
				_portId + ", " +
				TidalDataSourceId + ", " +
				Sql.SQLNumber(MeanLevel) + ", " +
				M2Phase + ", " +
				Sql.SQLNumber(M2Amplitude) + ", " +
				S2Phase + ", " +
				Sql.SQLNumber(S2Amplitude) + ", " +
				K1Phase + ", " +
				Sql.SQLNumber(K1Amplitude) + ", " +
				O1Phase + ", " +
				Sql.SQLNumber(O1Amplitude) + ", " +
				ShallowWater4Phase + ", " +
				Sql.SQLNumber(ShallowWater4Amplitude) + ", " +
				ShallowWater6Phase + ", " +
				Sql.SQLNumber(ShallowWater6Amplitude) + ")";
			// No existing row is checked or removed here, so callers must clear old rows first, as
			// Port.Save does.
			Application.DataAccess.ExecuteSQLNonQuery(SQL);
		}
	}
}
