/*
 * Computes one leg's tide-corrected course and timing. Calculate samples the leg at each mid-hour
 * and links each sample to the nearest tidal diamond on the plan's chart. It reads that diamond's
 * stream for the hour's high-water offset and sums the hourly drifts; the course to steer and the
 * track distance run from the drifted point to the end. It then plots the hourly positions and
 * drops the samples after the hour that comes within one hour's run of the end.
 */
using System;
using System.Collections;

namespace Ixrinex.NavStation
{
	public class PassagePlanLeg
	{
		private PassagePlan _passagePlan;
		private Position _startPosition;
		private Position _endPosition;
		private Waypoint _startWaypoint;
		private Waypoint _endWaypoint;
		private DateTime _etd;
		private double _trackDistance;
		private int _cts;
		private ArrayList _passageLegTides;
		private bool _isCalculated = false;

		#region Constructors

		public PassagePlanLeg(PassagePlan passagePlan)
		{
			_passagePlan = passagePlan;
			_passageLegTides = new ArrayList();
		}

		#endregion

		#region Public Properties

		public DateTime Etd
		{
			get { return _etd; }
		}

		public Position StartPosition
		{
			get { return _startPosition; }
			set { _startPosition = value; }
		}

		public Position EndPosition
		{
			get { return _endPosition; }
			set { _endPosition = value; }
		}

		public Waypoint StartWaypoint
		{
			get { return _startWaypoint; }
			set
			{
				_startWaypoint = value;
				if (value != null)
					_startPosition = value.Position;
			}
		}

		public Waypoint EndWaypoint
		{
			get { return _endWaypoint; }
			set
			{
				_endWaypoint = value;
				if (value != null)
					_endPosition = value.Position;
			}
		}

		public int Bearing
		{
			get { return Position.Bearing(_startPosition, _endPosition); }
		}

		public double Distance
		{
			get { return Position.Distance(_startPosition, _endPosition); }
		}

		public double TrackDistance
		{
			get
			{
				if (_isCalculated)
					return _trackDistance;
				else
					return this.Distance;
			}
		}

		public DateTime Eta
		{
			get
			{
				if (_isCalculated)
					return _etd.AddMinutes(_trackDistance / Settings.Speed * 60);
				else
					return _etd.AddMinutes(this.Distance / Settings.Speed * 60);
			}
		}

		public TimeSpan Ete
		{
			get { return this.Eta.Subtract(_etd); }
		}

		/// <summary>
		/// Converted from true to magnetic with Settings.Variation and truncated to int.
		/// </summary>
		public int Cts
		{
			get
			{
				if (_isCalculated)
					return (int) Position.TrueToMagnetic(_cts, Settings.Variation);
				else
					return (int) Position.TrueToMagnetic(this.Bearing, Settings.Variation);
			}
		}

		public ArrayList Tides
		{
			get { return _passageLegTides; }
		}

		#endregion

		#region Public Methods

		public void Reset()
		{
			_isCalculated = false;
			_passageLegTides = new ArrayList();
		}

		public void Calculate(DateTime etd)
		{
			_isCalculated = false;
			_etd = etd;
			Position position;
			// One sample for each started hour, e.g. distance 13 at speed 6 gives 2 + 1 = 3.
			int hours = (int) (this.Distance/Settings.Speed) + 1;

			// Identify tidal diamond for each hour

			_passageLegTides = new ArrayList();

			for (double i = 0; i < hours; i++)
			{
				// The sample point lies half an hour into each hour, along the straight bearing.
				position = _startPosition.NewPosition(this.Bearing, Settings.Speed * (i + 0.5));

				PassageTide tide = new PassageTide();
				_passageLegTides.Add(tide);

				// Identify position closest to this position

				double dist;
				// Diamonds 999 or more away are never picked.
				double closestDist = 999.0;

				foreach (TidalDiamond diamond in _passagePlan.Chart.TidalDiamonds)
				{
					dist = Position.Distance(position, diamond.Position);
					if (dist < closestDist)
					{
						closestDist = dist;
						tide.Diamond = diamond;
					}
				}
			}

			// Calculate tidal vectors at each "ETA hour"

			position = _startPosition;

			int iOffset;
			PassageTide passageTide;
			Stream st;

			for (int i = 0; i < hours; i++)
			{
				// The offset is measured at the middle of hour i.
				iOffset = _passagePlan.HighWaterOffset(_etd.AddHours(i).AddMinutes(30));
				passageTide = _passageLegTides[i] as PassageTide;
				st = passageTide.Diamond.GetStream(iOffset);

				passageTide.Offset = iOffset;
				passageTide.Direction = st.Direction;
				// Blends the neap and spring rates, e.g. rates 1.0 and 2.5 at fraction 0.4 give
				// 1.6.
				passageTide.Rate = st.RateNp + ((st.RateSp - st.RateNp)*_passagePlan.NeapPercentage);

				// Moves one hour's drift, taking the rate as the distance, to build up the total
				// tidal set.
				position = position.NewPosition(passageTide.Direction, passageTide.Rate);
			}

			// Steering from the drifted point to the end cancels the summed set.
			_cts = Position.Bearing(position, _endPosition);
			_trackDistance = Position.Distance(position, _endPosition);

			// Identify velocity made good

			position = _startPosition;
			PassageTide curr;

			for (int i = 0; i < hours; i++)
			{
				curr = _passageLegTides[i] as PassageTide;
				curr.Position = position.NewPosition(curr.Direction, curr.Rate);
				// Each plotted hour is that hour's drift followed by one hour at Settings.Speed on
				// the course to steer.
				curr.Position = curr.Position.NewPosition(_cts, Settings.Speed);
				position = curr.Position;

				// Within one hour's run of the end: keep the samples up to this hour and drop the
				// rest, e.g. with hours 4 and i 1, entries 2 and 3 are removed.
				if (Position.Distance(position, _endPosition) < Settings.Speed)
				{
					i++;
					if (i >= hours)
						break;
					else
						_passageLegTides.RemoveRange(i, hours - i);
					break;
				}
			}

			_isCalculated = true;
		}

		#endregion
	}
}
