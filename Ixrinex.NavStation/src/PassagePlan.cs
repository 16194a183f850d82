/*
 * Times a passage made of ordered legs against the tide. Changing Etd clears the cached chart, the
 * tide and the calculated flag, and Chart and Tide then reload on their next read. Calculate finds
 * the high water nearest ETD and a neap-to-spring fraction, then runs the legs in order, with each
 * leg's ETA becoming the next leg's ETD. Before Calculate, Eta uses straight-line distance;
 * afterwards it uses the tide-corrected track distance.
 */
using System;
using System.Collections;

namespace Ixrinex.NavStation
{
	public class PassagePlan
	{
		private DateTime _etd;
		private DateTime _highWaterTime;
		private double _neapPercentage;
		private Chart _chart;
		private Tide _tide;
		private ArrayList _passageLegs;
		private bool _isCalculated = false;

		#region Constructors

		public PassagePlan()
		{
			_passageLegs = new ArrayList();
		}

		#endregion

		#region Public Properties

		public DateTime Etd
		{
			get { return _etd; }
			set
			{
				_etd = value;
				Reset();
			}
		}

		/// <summary>
		/// Needs at least one leg; with an empty list the ArrayList indexer throws.
		/// </summary>
		public Position StartPosition
		{
			get { return ((PassagePlanLeg) _passageLegs[0]).StartPosition; }
		}

		public Position EndPosition
		{
			get { return ((PassagePlanLeg) _passageLegs[_passageLegs.Count - 1]).EndPosition; }
		}

		public double Distance
		{
			get
			{
				double ret = 0.0;

				foreach (PassagePlanLeg leg in _passageLegs)
					ret += leg.Distance;

				return ret;
			}
		}

		public double TrackDistance
		{
			get
			{
				double ret = 0.0;

				foreach (PassagePlanLeg leg in _passageLegs)
					ret += leg.TrackDistance;

				return ret;
			}
		}

		/// <summary>
		/// Hours are distance over Settings.Speed, e.g. 12 at speed 6 gives 2 h, added as 120
		/// minutes.
		/// </summary>
		public DateTime Eta
		{
			get
			{
				if (_isCalculated)
					return _etd.AddMinutes(TrackDistance / Settings.Speed * 60);
				else
					return _etd.AddMinutes(Distance / Settings.Speed * 60);
			}
		}

		public TimeSpan Ete
		{
			get { return this.Eta.Subtract(_etd); }
		}

		public DateTime HighWaterTime
		{
			get { return _highWaterTime; }
		}

		public double NeapPercentage
		{
			get { return _neapPercentage; }
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Rounds the time from high water to the nearest hour, then wraps it into -6..+6 in steps
		/// of 13, e.g. 3 h 45 m before gives -3, rounded to -4, and 7 h 10 m after gives 7, wrapped
		/// to -6.
		/// </summary>
		public int HighWaterOffset(DateTime time)
		{
			TimeSpan ts = time.Subtract(_highWaterTime);
			int offset = ts.Hours;
			if (time > _highWaterTime && ts.Minutes >= 30)
				offset += 1;
			else if (time < _highWaterTime && ts.Minutes <= -30)
				offset -= 1;
			while (true)
			{
				if (offset > 6)
					offset -= 13;
				if (offset < -6)
					offset += 13;
				if (offset <= 6 && offset >= -6)
					break;
			}
			return offset;
		}

		#endregion

		#region Calculation Properties

		public Chart Chart
		{
			get
			{
				if (_chart == null)
				{
					System.Data.SqlServerCe.SqlCeDataReader rdr =
						Brarira.Framework.Application.DataAccess.ExecuteSQLReader(
							"SELECT * FROM Chart WHERE " +
							"MaxLatitude >= " + Brarira.Data.Sql.SQLNumber(this.StartPosition.Latitude) +
							" AND MaxLatitude >= " + Brarira.Data.Sql.SQLNumber(this.EndPosition.Latitude) +
							" AND MinLatitude <= " + Brarira.Data.Sql.SQLNumber(this.StartPosition.Latitude) +
							" AND MinLatitude <= " + Brarira.Data.Sql.SQLNumber(this.EndPosition.Latitude) +
							" AND MaxLongitude >= " + Brarira.Data.Sql.SQLNumber(this.StartPosition.Longitude) +
							" AND MaxLongitude >= " + Brarira.Data.Sql.SQLNumber(this.EndPosition.Longitude) +
							" AND MinLongitude <= " + Brarira.Data.Sql.SQLNumber(this.StartPosition.Longitude) +
							" AND MinLongitude <= " + Brarira.Data.Sql.SQLNumber(this.EndPosition.Longitude) +
							" ORDER BY Scale ASC");
					if (!rdr.Read())
					{
						rdr.Close();
						rdr.Dispose();
						throw new ApplicationException("No chart can be located for this passage.\nPlease try breaking the passage into shorter legs if you require tidal vectors.");
					}
					_chart = new Chart(rdr);
					rdr.Close();
					rdr.Dispose();

					if (_chart.TidalDiamonds.Count == 0)
						throw new ApplicationException("No tidal data available for selected chart.");
				}
				return _chart;
			}
		}

		public Tide Tide
		{
			get
			{
				// Recomputed when nothing is cached, when the chart's standard port has changed,
				// or when ETD has moved to another day.
				if (_tide == null || _tide.Port.Id != this.Chart.StandardPortId || _tide.Date != _etd.Date)
					_tide = this.Chart.StandardPort.CalcTide(_etd);
				return _tide;
			}
		}

		public ArrayList Legs
		{
			get { return _passageLegs; }
		}

		#endregion

		#region Calculation Methods

		public void Calculate()
		{
			this.Calculate(this.Chart, this.Tide);
		}

		public void Calculate(Chart chart, Tide tide)
		{
			// Cleared first so that an exception part way through leaves the plan reading as
			// uncalculated.
			_isCalculated = false;

			_chart = chart;
			_tide = tide;

			// Determine the high water time closest to ETD

			double diffMinutes;
			// Start value in minutes: a high water 9999 or more minutes from ETD is never chosen,
			// and the time stays MinValue.
			double smallestDiff = 9999.0;
			_highWaterTime = DateTime.MinValue;

			foreach (TideHeight height in _tide.Heights)
			{
				if (height.IsHighWater)
				{
					// Each height's time is shifted by the port's time-zone hours, converted with
					// ToLocalTime, and moved back an hour when the tide is flagged DST, before it
					// is compared with ETD.
					DateTime temp = height.Time.AddHours(_tide.Port.TimeZone);
					DateTime dt = temp.ToLocalTime();
					if (_tide.IsDST)
						dt = dt.AddHours(-1);
					TimeSpan ts = dt.Subtract(_etd);
					diffMinutes = Math.Abs(ts.TotalMinutes);

					if (diffMinutes < smallestDiff)
					{
						smallestDiff = diffMinutes;
						_highWaterTime = dt;
					}
				}
			}

			this.CalculateNeapPercentage(_etd);

			DateTime legETD = _etd;

			// Calculate each leg

			foreach (PassagePlanLeg leg in _passageLegs)
			{
				// Each leg reads HighWaterTime, NeapPercentage and Chart from this plan, so those
				// are set above before any leg runs.
				leg.Calculate(legETD);
				legETD = leg.Eta;
			}

			_isCalculated = true;
		}

		private void Reset()
		{
			_chart = null;
			_tide = null;
			_isCalculated = false;
		}

		private void CalculateNeapPercentage(DateTime tideDate)
		{
			// Folds the phase from two days before the date into 0..0.5 and doubles it, e.g. 0.25
			// gives 0.5 and 0.9 gives 0.2; legs use it to blend neap (0) and spring (1) stream
			// rates.
			double moonPhase = Tide.GetMoonPhase(tideDate.Date.AddDays(-2));

			if (moonPhase > 0.5)
				moonPhase = 1 - moonPhase;

			_neapPercentage = moonPhase * 2;
		}

		#endregion
	}
}
