/*
 * Computes one day of tide heights for a port from per-date harmonic constants in the TidalAngle
 * table and the port's own harmonics. It marks the turning points as high and low water and draws
 * day and ten-day graphs. It also carries static helpers for unit conversion, the moon's cycle,
 * and sunrise and sunset. Each constructor runs CalcTide at once, which does its work in this
 * order: it checks the date, reads the day's and the next day's constants, samples heights into
 * _heights while tracking _maxHeight and _minHeight, and then calls CalcHWTimes, which walks the
 * samples using those bounds. Draw renders this instance's samples. DrawTrend builds ten more Tide
 * instances through the private constructor. Heights are in HeightUnits, which is fixed the first
 * time it is read.
 */
using System;
using System.Data;
using Brarira.Data;

using System.Data.SqlServerCe;

namespace Ixrinex.NavStation
{
    /// <summary>
    /// Tidal calculations and retreiving.
    /// </summary>
    public class Tide 
    {
        #region Unit Constants
        /// <summary>
        /// Unit codes. A HeightUnits setting of UNITS_PORT means "use the port's own units", and
        /// ConvertHeight returns its input unchanged when this code is the target.
        /// </summary>
        public const string UNITS_PORT = "p";
        public const string UNITS_METRES = "m";
        public const string UNITS_FEET = "f";
        #endregion

        #region Instance Variables
        private Port _port;
        private DateTime _date;
        /// <summary>
        /// Cached by the HeightUnits getter on its first read and null until then, so the setting
        /// in force at that moment applies for the life of the instance.
        /// </summary>
        private string _heightUnits;
        /// <summary>
        /// Holds TideHeight objects in time order. CalcHWTimes edits them in place, which works
        /// because TideHeight is a class and the list holds references.
        /// </summary>
        private System.Collections.ArrayList _heights;
        /// <summary>
        /// Reset to -99 and 99 in CalcTide so the first sample replaces both. CalcHWTimes, Range
        /// and both graphs read these bounds after sampling.
        /// </summary>
        private double _maxHeight;
        private double _minHeight;
        /// <summary>
        /// Sample step in tenths of an hour: dHour grows by _calcInterval / 10.0 and rates scale by
        /// 10 / _calcInterval, so 5 means half-hour samples. The value must be positive, because it
        /// divides 240 in the loop bound.
        /// </summary>
        private int _calcInterval = 5;
        #endregion

        #region Constructors
        public Tide(Port port, DateTime tideDate)
        {
            // The public path takes the step from user settings, so the number of samples depends
            // on that setting.
            _calcInterval = Settings.TideCalcInterval;
            CalcTide(port, tideDate);
        }

        // Normal constructor uses user calcInterval setting
        // This version used for trends only
        private Tide(Port port, DateTime tideDate, int calcInterval)
        {
            // DrawTrend passes its own step here so that all ten days share one spacing whatever
            // the user setting is.
            _calcInterval = calcInterval;
            CalcTide(port, tideDate);
        }
        #endregion

        #region Private Routines
        private void CalcTide(Port port, DateTime tideDate)
        {
            _port = port;
            // Only the calendar date is kept. A time of day passed in is dropped, and every sample
            // time is measured from this midnight.
            _date = tideDate.Date;

            // Check date is within bounds
            if (!Brarira.Framework.Application.IsNavStationRegistered(Brarira.Framework.NavStationProduct.Tides))
            {
                // Without registration, only days before today are accepted. DateTime.Compare
                // returns zero or less when today is on or before _date, so today and later dates
                // throw.
                if (DateTime.Compare(DateTime.Today, _date) <= 0) throw new ApplicationException("You must select a past date when in evaluation mode.");
            }
            else
            {
                // With registration, any year up to one past Application.Year is accepted: for a
                // Year of N, dates in N+1 pass and dates in N+2 throw.
                if (Brarira.Framework.Application.Year + 1 < _date.Year) throw new ApplicationException("You are not registered to use tides for " + _date.Year.ToString() + ".");
            }

            // Get day's tidal angle records
            SqlCeCommand cmd = Brarira.Framework.Application.DataAccess.SQLCommand("SELECT * FROM TidalAngle WHERE TidalAngle.Date = ? OR TidalAngle.Date = ? ORDER BY TidalAngle.Date ASC");
            // The SQL uses positional ? markers, so the parameters bind in the order they are
            // added, not by name: the day first, then the next day.
            cmd.Parameters.Add("@Date1", System.Data.SqlDbType.DateTime).Value = _date;
            cmd.Parameters.Add("@Date2", System.Data.SqlDbType.DateTime).Value = _date.AddDays(1);
            // ORDER BY ascending makes the first row the earlier of whichever dates exist.
            SqlCeDataReader oRS = cmd.ExecuteReader();

            // Successfully got some data?
            if (!oRS.Read())
            {
                oRS.Close();
                oRS.Dispose();
                throw new ApplicationException("Tidal constants are not available for this date: " + _date.ToShortDateString());
            }

            // Get first day's values
            int M2Amplitude = Sql.DBInt16(oRS["M2Amplitude"]);
            // The first row supplies the base values. If the day itself is missing but the next
            // day exists, this row holds the next day's values, and the second Read then fails
            // with the next day's date in the message.
            int S2Amplitude = Sql.DBInt16(oRS["S2Amplitude"]);
            int K1Amplitude = Sql.DBInt16(oRS["K1Amplitude"]);
            int O1Amplitude = Sql.DBInt16(oRS["O1Amplitude"]);
            double M2Phase = Sql.DBFloat(oRS["M2Phase"]);
            double S2Phase = Sql.DBFloat(oRS["S2Phase"]);
            double K1Phase = Sql.DBFloat(oRS["K1Phase"]);
            double O1Phase = Sql.DBFloat(oRS["O1Phase"]);

            // Get second day's values
            if (!oRS.Read())
            {
                oRS.Close();
                oRS.Dispose();
                throw new ApplicationException("Tidal constants are not available for this date: " + _date.AddDays(1).ToShortDateString());
            }

            // Calculate changes
            double M2ampChange = M2Amplitude - Sql.DBInt16(oRS["M2Amplitude"]);
            // The Amplitude column differences are first row minus second row. The Phase column
            // differences below are second minus first and are spread over 24 hours.
            double S2ampChange = S2Amplitude - Sql.DBInt16(oRS["S2Amplitude"]);
            double K1ampChange = K1Amplitude - Sql.DBInt16(oRS["K1Amplitude"]);
            double O1ampChange = O1Amplitude - Sql.DBInt16(oRS["O1Amplitude"]);
            // Dividing by 24 gives a per-hour slope. The amplitude step in the loop uses it to
            // move linearly from the day's value at dHour 0 to the next day's value at dHour 24.
            double M2phaseChange = (Sql.DBFloat(oRS["M2Phase"]) - M2Phase) / 24;
            double S2phaseChange = (Sql.DBFloat(oRS["S2Phase"]) - S2Phase) / 24;
            double K1phaseChange = (Sql.DBFloat(oRS["K1Phase"]) - K1Phase) / 24;
            double O1phaseChange = (Sql.DBFloat(oRS["O1Phase"]) - O1Phase) / 24;

            // Done with datareader
            oRS.Close();
            // The reader is closed before the port check below, so missing constants are reported
            // ahead of a port without harmonics.
            oRS.Dispose();

            // Check port has tidal harmonics set
            if (_port.TidalDataType != TidalDataType.Harmonics) throw new ApplicationException("This port does not have tidal harmonics.");

            // Adjust phase shift bounds
            while (M2ampChange <= 600) M2ampChange += 360;
            while (S2ampChange <= 600) S2ampChange += 360;
            while (K1ampChange <= 300) K1ampChange += 360;
            while (O1ampChange <= 300) O1ampChange += 360;

            // Convert phase characteristics to hours
            M2ampChange /= 24;
            // Together with the raising loops above, each difference becomes degrees per hour. For
            // M2 and S2, -10 is raised past 600 to 710, and 710 / 24 ≈ 29.58. For K1 and O1, the
            // 300 bound stops -10 at 350, giving about 14.58.
            S2ampChange /= 24;
            K1ampChange /= 24;
            O1ampChange /= 24;

            // Apply port phases
            double M2Angle = Check360(M2Amplitude + _port.Harmonics.M2Phase);
            // Starting angle of each component at dHour 0, combining the day's value with the
            // port's phase for that component.
            double S2Angle = Check360(S2Amplitude + _port.Harmonics.S2Phase);
            double K1Angle = Check360(K1Amplitude + _port.Harmonics.K1Phase);
            double O1Angle = Check360(O1Amplitude + _port.Harmonics.O1Phase);

            // Zero out hours
            double dHour = 0;

            // If DST is in effect, set clocks ahead one hour
            if (IsDST) dHour = -1;

            // Reset HW and LW stats
            _maxHeight = -99;
            // Sentinels: any real sample height replaces both on the first iteration.
            _minHeight = 99;
            // The loop below takes 240 / _calcInterval + 1 samples using integer division. For a
            // step of 5 that is 49 samples at dHour 0, 0.5, … 24; the last sample falls at the
            // next midnight, so the final interval of the day has a successor. A step of 7 gives
            // 35 samples ending at dHour 23.8. Under DST, dHour starts at -1.
            _heights = new System.Collections.ArrayList();

            // Loop through the day's intervals (need extra for HW calcs)
            for (int i = 0; i <= 240 / _calcInterval; i++)
            {
                // Work out current phase characteristics
                double dM2PhaseChange = M2ampChange * dHour;
                // Each component's angle moves back by its hourly rate times the hours elapsed
                // since the start of sampling.
                double dS2PhaseChange = S2ampChange * dHour;
                double dK1PhaseChange = K1ampChange * dHour;
                double dO1PhaseChange = O1ampChange * dHour;

                // Work out phase angles (radians)
                double dM2 = Check360(M2Angle - dM2PhaseChange) * Math.PI / 180;
                // Converted to radians because Math.Sin and Math.Cos take radians.
                double dS2 = Check360(S2Angle - dS2PhaseChange) * Math.PI / 180;
                double dK1 = Check360(K1Angle - dK1PhaseChange) * Math.PI / 180;
                double dO1 = Check360(O1Angle - dO1PhaseChange) * Math.PI / 180;

                double M2sin = Math.Sin(dM2);
                double S2sin = Math.Sin(dS2);
                double M2cos = Math.Cos(dM2);
                double S2cos = Math.Cos(dS2);
                double K1cos = Math.Cos(dK1);
                double O1cos = Math.Cos(dO1);

                // Work out current amplitude
                double dM2amp = (M2phaseChange * dHour + M2Phase) * _port.Harmonics.M2Amplitude;
                // Amplitude factor: the day's value plus the hourly slope times dHour, multiplied
                // by the port's amplitude for that component. At dHour 24 it equals the next day's
                // value times the port amplitude.
                double dS2amp = (S2phaseChange * dHour + S2Phase) * _port.Harmonics.S2Amplitude;
                double dK1amp = (K1phaseChange * dHour + K1Phase) * _port.Harmonics.K1Amplitude;
                double dO1amp = (O1phaseChange * dHour + O1Phase) * _port.Harmonics.O1Amplitude;

                // Now apply amplitude
                M2sin *= dM2amp;
                // Scales the unit sine and cosine so that each pair forms a vector of the current
                // amplitude.
                S2sin *= dS2amp;
                M2cos *= dM2amp;
                S2cos *= dS2amp;
                K1cos *= dK1amp;
                O1cos *= dO1amp;

                // Create new combined components
                double M2S2sin = M2sin + S2sin;
                // M2 and S2 are added as vectors so the two can be treated as one component below.
                double M2S2cos = M2cos + S2cos;

                // Calculate combined tidal range, amplitude & phase
                double HF = Math.Pow(Math.Pow(M2S2sin, 2) + Math.Pow(M2S2cos, 2), 0.5);
                // HF is the magnitude of the combined M2+S2 vector. G is its direction in degrees,
                // between -180 and 180 as returned by Atan2.
                double G = Math.Atan2(M2S2sin, M2S2cos) * 180 / Math.PI; // DEGREES

                // Handle Shallow Water Harmonic 4
                double shallowWater4 = 2 * G + _port.Harmonics.ShallowWater4Phase;
                // Fourth shallow-water term: HF squared times the port amplitude, times the cosine
                // of twice G plus the port phase.
                shallowWater4 = Math.Pow(HF, 2) * _port.Harmonics.ShallowWater4Amplitude * Math.Cos(shallowWater4 * Math.PI / 180);

                // Handle Shallow Water Harmonic 6
                double shallowWater6 = 3 * G + _port.Harmonics.ShallowWater6Phase;
                // Sixth term: HF cubed and three times G. The height below is the port mean level
                // plus the K1, O1 and M2+S2 cosine terms and both shallow-water terms, converted
                // from port units to HeightUnits.
                shallowWater6 = Math.Pow(HF, 3) * _port.Harmonics.ShallowWater6Amplitude * Math.Cos(shallowWater6 * Math.PI / 180);

                // Create TideHeight structure
                TideHeight tideHeight = new TideHeight();

                // Set instance var
                tideHeight.Height = ConvertHeight(_port.Harmonics.MeanLevel + K1cos + O1cos + M2S2cos + shallowWater4 + shallowWater6, _port.Units, HeightUnits);
                // Under DST, dHour began at -1 and the hour is added back just below, so the
                // recorded times still run from this midnight to the next.
                tideHeight.Time = _date.AddMinutes(dHour * 60);

                // Outside loop var "IsDST" means "We're in DST"
                if (IsDST) tideHeight.Time = tideHeight.Time.AddHours(1);

                // Set coordinate bounds
                if (tideHeight.Height > _maxHeight) _maxHeight = tideHeight.Height;
                // The bounds are tracked after conversion, so MaxHeight, MinHeight and Range are
                // all in HeightUnits.
                if (tideHeight.Height < _minHeight) _minHeight = tideHeight.Height;

                // Add to array
                _heights.Add(tideHeight);

                // The step must match the rate scaling in CalcHWTimes, which multiplies by 10 /
                // _calcInterval.
                dHour += _calcInterval / 10.0;
            }

            // Calc HWs and LWs
            CalcHWTimes();
        }

        private double Check360(double degrees)
        {
            while (degrees < 0) degrees += 360;
            while (degrees > 0) degrees -= 360;
            return degrees;
        }

        /// <summary>
        /// Must run after sampling, because it reads MinHeight, MaxHeight and Range. It fills Rate
        /// and State for every sample except the last. It tracks the direction in curState and
        /// marks a turn only when it falls within the outer 40% of the day's range. A turn nearer
        /// the middle just flips the direction. prevState and prevHeight keep the last marked
        /// extreme so that a shallower repeat can be dropped.
        /// </summary>
        private void CalcHWTimes()
        {
            // Previous state
            TideState prevState = TideState.Slack;

            // Current state
            TideState curState = TideState.Slack;

            // Previous height
            double prevHeight = 0;

            // Dodgy calc flag
            bool dodgyCalc = false;

            // Loop through values - we SHOULD have a record for a zero offset
            for (int i = 0; i < _heights.Count - 1; i++)
            {
                TideHeight tideHeight = (TideHeight)_heights[i];
                // Rate below is in height units per hour. For example, 2.0 followed by 2.3 at step
                // 5 gives (2.0 − 2.3) × 2 = −0.6, which is stored as Rising with Rate 0.6. After
                // rounding to one decimal, an absolute rate under 0.05 counts as Slack.
                TideHeight nextHeight = (TideHeight)_heights[i + 1];

                // Work out the rate
                tideHeight.Rate = (tideHeight.Height - nextHeight.Height) * (10.0 / _calcInterval);

                // Work out current state
                if (Math.Round(tideHeight.Rate, 1) == 0)
                {
                    tideHeight.State = TideState.Slack;
                }
                else
                {
                    if (tideHeight.Rate < 0)
                    {
                        tideHeight.Rate = Math.Abs(tideHeight.Rate);
                        tideHeight.State = TideState.Rising;
                    }
                    else
                    {
                        tideHeight.State = TideState.Falling;
                    }
                }

                // Work out current state using height if first time thru
                if (i == 0)
                {
                    // The first pair seeds the direction from the two heights. The rate-based
                    // State is kept only when the heights are equal.
                    curState = tideHeight.State;
                    if (nextHeight.Height > tideHeight.Height)
                    {
                        curState = TideState.Rising;
                    }
                    else if (nextHeight.Height < tideHeight.Height)
                    {
                        curState = TideState.Falling;
                    }
                }
                else
                {
                    switch (curState)
                    {
                        // While falling, an upturn above MinHeight + 40% of Range only flips the
                        // direction. At or below that level, it flags a candidate low water.
                        case TideState.Falling:

                            // Apply change of state
                            if (nextHeight.Height > tideHeight.Height)
                            {
                                // For example, with min 0.5 and max 4.5 the range is 4 and the
                                // level is 2.1: an upturn at 3.0 flips to Rising, and one at 0.8
                                // flags a candidate.
                                if (tideHeight.Height > this.MinHeight + Range * 0.4)
                                {
                                    curState = TideState.Rising;
                                }
                                else
                                {
                                    dodgyCalc = true;
                                }
                            }

                            break;
                        // Mirror of the falling case. A downturn below MaxHeight − 40% of Range
                        // only flips the direction; above that level it flags a candidate high
                        // water (2.9 in the example above).
                        case TideState.Rising:

                            // Apply change of state
                            if (nextHeight.Height < tideHeight.Height)
                            {
                                if (tideHeight.Height < MaxHeight - Range * 0.4)
                                {
                                    curState = TideState.Falling;
                                }
                                else
                                {
                                    dodgyCalc = true;
                                }
                            }

                            break;
                    }

                    // Check for bogus change
                    if (dodgyCalc && prevState == curState)
                    {
                        // A candidate is dropped when it has the same kind as the last marked
                        // extreme and is shallower than it. For example, after a low marked at 0.6
                        // and a mid-range dip, a new low at 0.9 flips to Rising instead of being
                        // marked. A deeper low at 0.5 would be marked as a second low.
                        if ((curState == TideState.Rising && Math.Round(prevHeight, 1) > Math.Round(tideHeight.Height, 1)) ||
                             curState == TideState.Falling && Math.Round(prevHeight, 1) < Math.Round(tideHeight.Height, 1))
                        {
                            dodgyCalc = false;
                            if (curState == TideState.Falling)
                            {
                                curState = TideState.Rising;
                            }
                            else
                            {
                                curState = TideState.Falling;
                            }
                        }
                    }

                    // Process changes
                    if (dodgyCalc)
                    {
                        // Marking: a rise that turns down becomes IsHighWater and a fall that
                        // turns up becomes IsLowWater. The state and height are stored for the
                        // check above, and the direction flips.
                        dodgyCalc = false;

                        prevState = curState;
                        prevHeight = tideHeight.Height;

                        switch (curState)
                        {
                            case TideState.Rising:
                                tideHeight.IsHighWater = true;
                                curState = TideState.Falling;
                                break;
                            case TideState.Falling:
                                tideHeight.IsLowWater = true;
                                curState = TideState.Rising;
                                break;
                        }
                    }
                }
            }
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Date for which this tide applies.
        /// </summary>
        public DateTime Date
        {
            get
            {
                return _date;
            }
        }

        /// <summary>
        /// Returns the primary units of measurement for this tide.
        /// </summary>
        public string HeightUnits
        {
            get
            {
                // Lazily fixed from Settings.HeightUnits. A setting of UNITS_PORT resolves to the
                // port's units, so the cached value is always a concrete unit code.
                if (_heightUnits == null)
                {
                    string heightUnits = Settings.HeightUnits;
                    if (heightUnits == UNITS_PORT)
                    {
                        _heightUnits = _port.Units;
                    }
                    else
                    {
                        _heightUnits = heightUnits;
                    }
                }
                return _heightUnits;
            }
        }

        /// <summary>
        /// Returns the primary abbreviated units of measure for this tide.
        /// </summary>
        public string HeightUnitsAbbrev
        {
            get
            {
                // Any code other than "m" and "f", including port units outside those two, yields
                // an empty abbreviation.
                switch (HeightUnits)
                {
                    case "m": return "m";
                    case "f": return "ft";
                    default: return "";
                }
            }
        }

        /// <summary>
        /// Returns the timezone for this tide.
        /// </summary>
        public double TimeZone
        {
            get
            {
                // The port value is subtracted from clock time in hours, as GetSunrise does with
                // timeZone * -60. During DST it is one hour lower, so a port value of -1 becomes
                // -2 and GetSunrise then adds 120 minutes.
                if (IsDST)
                {
                    return _port.TimeZone - 1;
                }
                else
                {
                    return _port.TimeZone;
                }
            }
        }

        /// <summary>
        /// Returns true if DST is in effect.
        /// </summary>
        public bool IsDST
        {
            get
            {
                // The NoDst setting turns all DST handling off, both the sampling shift and the
                // TimeZone adjustment.
                if (Settings.NoDst) return false;

                // The machine's own time zone is used here, not the port's. DST is reported only
                // when the machine's offset on _date, in hours, minus one equals the negated port
                // TimeZone, and the machine observes DST on that date. For example, a summer
                // offset of +2:00 gives 1, which matches a port TimeZone of -1.
                System.TimeZone timeZone = System.TimeZone.CurrentTimeZone;
                if ((_port.TimeZone * -1) == (timeZone.GetUtcOffset(_date).Hours + timeZone.GetUtcOffset(_date).Minutes / 60.0 - 1) && timeZone.IsDaylightSavingTime(_date))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Get array of TideHeights.
        /// </summary>
        public System.Collections.ArrayList Heights
        {
            get
            {
                // Returns the live list, so changes made by callers alter this instance's samples.
                return _heights;
            }
        }

        /// <summary>
        /// Returns the maximum height of tide.
        /// Note: Returned in current settings primary height unit.
        /// </summary>
        public double MaxHeight
        {
            get
            {
                return _maxHeight;
            }
        }

        /// <summary>
        /// Returns the minimum height of tide.
        /// Note: Returned in current settings primary height unit.
        /// </summary>
        public double MinHeight
        {
            get
            {
                return _minHeight;
            }
        }

        /// <summary>
        /// Returns the range of tide.
        /// Note: Returned in current settings primary height unit.
        /// </summary>
        public double Range
        {
            get
            {
                // Zero when all samples are equal. CalcHWTimes scales its 40% turning thresholds
                // by this value.
                return _maxHeight - _minHeight;
            }
        }

        /// <summary>
        /// Returns the port that contains this tide information.
        /// </summary>
        public Port Port
        {
            get
            {
                return _port;
            }
        }

        /// <summary>
        /// Returns a bitmap image of the tide.
        /// </summary>
        public System.Drawing.Bitmap Draw(System.Drawing.Size imageSize)
        {
            // The vertical axis spans whole units with at least half a unit of margin: a max of
            // 4.2 and a min of 0.3 give high 5, low -1 and 6 units. A value h is drawn at y =
            // (high − h) × yScale, so high sits at the top edge.
            int high = (int)Math.Ceiling(MaxHeight + 0.5);
            int low = (int)Math.Floor(MinHeight - 0.5);
            int tides = high - low;

            // Work out size of vertical axis
            double yScale = imageSize.Height / (double)tides;

            System.Drawing.Bitmap graph = new System.Drawing.Bitmap(imageSize.Width, imageSize.Height);
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(graph);

            g.FillRectangle(new System.Drawing.SolidBrush(System.Drawing.Color.White), 0, 0, imageSize.Width, imageSize.Height);

            g.DrawLine(new System.Drawing.Pen(System.Drawing.Color.Black), 0, 0, imageSize.Width, 0);
            g.DrawLine(new System.Drawing.Pen(System.Drawing.Color.Black), 0, imageSize.Height - 1, imageSize.Width, imageSize.Height - 1);

            // Label spacing: more than 24 units labels every third unit, more than 12 every
            // second. heightIncrement chooses the first index so that the labels fall on multiples
            // of the step. For example, with high 30 and step 3, floor(29/3) × 3 = 27, so the
            // first index is 3 and the first label is 27.
            int heightIncrement = 1;
            int indexIncrement = 1;
            if (tides > 24)
            {
                indexIncrement = 3;
                heightIncrement = (int)(high - Math.Floor((double)(high - 1) / 3) * 3);
            }
            else if (tides > 12)
            {
                indexIncrement = 2;
                heightIncrement = (int)(high - Math.Floor((double)(high - 1) / 2) * 2);
            }
            int index = 0;

            System.Drawing.Font labelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular);
            System.Drawing.SolidBrush labelBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Black);
            // Index 0, the top edge, is skipped, and the loop stops before the bottom edge.
            for (index = heightIncrement; index < tides; index += indexIncrement)
            {
                int y = (int)(index * yScale);

                // Horizontal guide lines
                g.DrawLine(new System.Drawing.Pen(System.Drawing.Color.LightGray), 3, y, imageSize.Width - 3, y);

                // Tick marks
                g.DrawLine(new System.Drawing.Pen(System.Drawing.Color.Black), 0, y, 3, y);
                g.DrawLine(new System.Drawing.Pen(System.Drawing.Color.Black), imageSize.Width - 3, y, imageSize.Width, y);

                int height = high - index;

                g.DrawString(height.ToString(), labelFont, labelBrush, 5, y - 6);

                // Two-digit labels are placed further in from the right edge so they fit;
                // one-digit and negative labels use the narrower offset.
                if (height > 9)
                {
                    g.DrawString(height.ToString(), labelFont, labelBrush, imageSize.Width - 15, y - 6);
                }
                else
                {
                    g.DrawString(height.ToString(), labelFont, labelBrush, imageSize.Width - 10, y - 6);
                }
            }

            // Work out width of horizontal axis
            for (int i = 1; i < 24; i++)
            {
                // The integer division happens first, so a width of 250 gives 10 pixels per hour
                // and the hour ticks stop short of the right edge. Hours 6, 12 and 18 get
                // zero-padded labels such as 06:00.
                int x = imageSize.Width / 24 * i;

                g.DrawLine(new System.Drawing.Pen(System.Drawing.Color.Black), x, imageSize.Height - 3, x, imageSize.Height);

                if (i == 6 || i == 12 || i == 18)
                {
                    g.DrawString(i.ToString().PadLeft(2, '0') + ":00", labelFont, labelBrush, x - 11, imageSize.Height - 13);
                }
            }

            if (Settings.ShowRequiredDepth)
            {
                double reqDepth = Settings.Draft + Settings.Clearance;

                // Draft plus Clearance is taken as metres and converted to HeightUnits before it
                // is mapped onto the same axis as the tide.
                int y = (int)((high - ConvertHeight(reqDepth, UNITS_METRES, HeightUnits)) * yScale);
                g.DrawLine(new System.Drawing.Pen(System.Drawing.Color.Green), 0, y, imageSize.Width, y);
            }

            // Now draw trend
            for (int j = 0; j < Heights.Count - 1; j++)
            {
                System.Drawing.Pen dotPen = new System.Drawing.Pen(System.Drawing.Color.Red);

                TideHeight curHeight = (TideHeight)Heights[j];
                TideHeight nextHeight = (TideHeight)Heights[j + 1];

                // Each segment joins a sample to the next one, with x advancing _calcInterval
                // pixels per sample.
                g.DrawLine(dotPen, j * _calcInterval, (int)((high - curHeight.Height) * yScale), (j + 1) * _calcInterval, (int)((high - nextHeight.Height) * yScale));
            }

            // Only the Graphics object is released here. The bitmap is returned to the caller, who
            // owns it.
            g.Dispose();

            return graph;
        }

        /// <summary>
        /// Creates a 10 day trend graph. NOTE: Will recalc the tides within this structure if it hasn't been already.
        /// </summary>
        public System.Drawing.Bitmap DrawTrend(System.Drawing.Size imageSize)
        {
            // A fixed step for all ten days, independent of the user setting.
            int interval = 5;

            double maxHeight = -999;
            double minHeight = 999;

            System.Collections.ArrayList heightArray = new System.Collections.ArrayList();

            for (int q = 0; q < 10; q++)
            {
                // Days from _date − 4 to _date + 5. Each one reruns the full query and the date
                // checks, so any day that fails throws out of DrawTrend. This instance's own
                // samples are not used.
                Tide tidalData = new Tide(_port, _date.AddDays(q - 4), interval);
                if (tidalData.MaxHeight > maxHeight) maxHeight = tidalData.MaxHeight;
                if (tidalData.MinHeight < minHeight) minHeight = tidalData.MinHeight;
                heightArray.Add(tidalData);
            }

            // Same axis scheme as Draw, but the bounds cover all ten days so that they share one
            // scale.
            int high = (int)Math.Ceiling(maxHeight + 0.5);
            int low = (int)Math.Floor(minHeight - 0.5);
            int tides = high - low;

            // Work out size of vertical axis
            double yScale = imageSize.Height / (double)tides;

            System.Drawing.Bitmap graph = new System.Drawing.Bitmap(imageSize.Width, imageSize.Height);
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(graph);

            g.FillRectangle(new System.Drawing.SolidBrush(System.Drawing.Color.White), 0, 0, imageSize.Width, imageSize.Height);
            // Highlights column 4, which is _date itself.
            g.FillRectangle(new System.Drawing.SolidBrush(System.Drawing.Color.Yellow), imageSize.Width / 10 * 4, 0, imageSize.Width / 10, imageSize.Height);

            g.DrawLine(new System.Drawing.Pen(System.Drawing.Color.Black), 0, 0, imageSize.Width, 0);
            g.DrawLine(new System.Drawing.Pen(System.Drawing.Color.Black), 0, imageSize.Height - 1, imageSize.Width, imageSize.Height - 1);

            int heightIncrement = 1;
            int indexIncrement = 1;
            if (tides > 24)
            {
                indexIncrement = 3;
                heightIncrement = (int)(high - Math.Floor((double)(high - 1) / 3) * 3);
            }
            else if (tides > 12)
            {
                indexIncrement = 2;
                heightIncrement = (int)(high - Math.Floor((double)(high - 1) / 2) * 2);
            }
            int index = 0;
            for (index = heightIncrement; index < tides; index += indexIncrement)
            {
                int y = (int)(index * yScale);

                // Horizontal guide lines
                g.DrawLine(new System.Drawing.Pen(System.Drawing.Color.LightGray), 3, y, imageSize.Width - 3, y);

                // Tick marks
                g.DrawLine(new System.Drawing.Pen(System.Drawing.Color.Black), 0, y, 3, y);
                g.DrawLine(new System.Drawing.Pen(System.Drawing.Color.Black), imageSize.Width - 3, y, imageSize.Width, y);

                int height = high - index;

                if (height > 9)
                {
                    g.DrawString(height.ToString(), new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular), new System.Drawing.SolidBrush(System.Drawing.Color.Black), 5, y - 6);
                    g.DrawString(height.ToString(), new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular), new System.Drawing.SolidBrush(System.Drawing.Color.Black), imageSize.Width - 15, y - 6);
                }
                else
                {
                    g.DrawString(height.ToString(), new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular), new System.Drawing.SolidBrush(System.Drawing.Color.Black), 5, y - 6);
                    g.DrawString(height.ToString(), new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular), new System.Drawing.SolidBrush(System.Drawing.Color.Black), imageSize.Width - 10, y - 6);
                }
            }

            for (int k = 0; k < 10; k++)
            {
                // Each day's column is width / 10 pixels, computed with integer division. No tick
                // is drawn at k = 0 because that is the left edge.
                int x = imageSize.Width / 10 * k;

                if (k > 0)
                {
                    g.DrawLine(new System.Drawing.Pen(System.Drawing.Color.Black), x, imageSize.Height - 3, x, imageSize.Height);
                }

                DateTime date = _date.AddDays(k - 4);

                int day = date.Day;
                // Days 1, 21 and 31 take "st", 2 and 22 take "nd", and 3 and 23 take "rd"; every
                // other day, including 11 to 13, keeps "th".
                string suffix = "th";
                switch (day)
                {
                    case 1:
                    case 21:
                    case 31:
                        suffix = "st";
                        break;
                    case 2:
                    case 22:
                        suffix = "nd";
                        break;
                    case 3:
                    case 23:
                        suffix = "rd";
                        break;
                }

                g.DrawString(day.ToString() + suffix, new System.Drawing.Font("Microsoft Sans Serif", 7f, System.Drawing.FontStyle.Regular), new System.Drawing.SolidBrush(System.Drawing.Color.Black), x + 3, imageSize.Height - 12);
            }

            if (Settings.ShowRequiredDepth)
            {
                double reqDepth = Settings.Draft + Settings.Clearance;

                int y = (int)((high - ConvertHeight(reqDepth, UNITS_METRES, HeightUnits)) * yScale);
                g.DrawLine(new System.Drawing.Pen(System.Drawing.Color.Green), 0, y, imageSize.Width, y);
            }

            // Now draw trend
            for (int l = 0; l < 10; l++)
            {
                Tide tidalData = (Tide)heightArray[l];
                int previousX = imageSize.Width / 10 * l;

                for (int m = 0; m < tidalData.Heights.Count - 1; m++)
                {
                    System.Drawing.Pen dotPen = new System.Drawing.Pen(System.Drawing.Color.Red);

                    TideHeight curHeight = (TideHeight)tidalData.Heights[m];
                    TideHeight nextHeight = (TideHeight)tidalData.Heights[m + 1];

                    // The x offset uses integer arithmetic: with step 5, m = 3 gives 15 / 10 = 1,
                    // and the 48 segments of a day cover 24 pixels from the column start.
                    g.DrawLine(dotPen, previousX + m * interval / 10, (int)((high - curHeight.Height) * yScale), previousX + (m + 1) * interval / 10, (int)((high - nextHeight.Height) * yScale));
                }
            }

            g.Dispose();

            return graph;
        }
        #endregion

        #region Public Statics

        /// <summary>
        /// Converts height from original units to new units.
        /// </summary>
        public static double ConvertHeight(double height, string originalUnits, string newUnits)
        {
            // The value is returned unchanged when the units match or the target is UNITS_PORT.
            if (originalUnits == newUnits || newUnits == UNITS_PORT)
            {
                return height;
            }
            else
            {
                // Metres to feet multiplies by 3.281, so 2 m becomes 6.562 ft; feet to metres
                // divides. Any other source code is returned unchanged.
                if (originalUnits == UNITS_METRES)
                {
                    return height * 3.281;
                }
                else if (originalUnits == UNITS_FEET)
                {
                    return height / 3.281;
                }
                else
                {
                    return height;
                }
            }
        }

        /// <summary>
        /// Returns the fraction of illunination of the moon (0..1).
        /// </summary>
        public static double GetMoonPhase(DateTime moonDate)
        {
            int m;

            // (12 − Month) / 10 is integer division: it is 1 for January (11/10) and February
            // (10/10) and 0 for other months. January and February therefore count as months 10
            // and 11 of the previous year, and March becomes month 0.
            int y = (int)(moonDate.Year - Math.Floor((double)((12 - moonDate.Month) / 10)));
            m = moonDate.Month + 9;
            if (m >= 12) m = m - 12;
            int k1 = (int)Math.Floor(365.25 * (y + 4712));
            int k2 = (int)Math.Floor(30.6 * m + 0.5);
            int k3 = (int)(Math.Floor(Math.Floor((double)(y / 100 + 49)) * 0.75) - 38);
            int jd = k1 + k2 + moonDate.Day + 59;
            // k3 is the Gregorian correction, subtracted once the day count passes 2299160.
            if (jd > 2299160) jd = jd - k3;
            // Days since the fixed reference, divided by the mean synodic month. The fractional
            // part, in [0, 1), is the position in the lunar cycle.
            double phase = (jd - 2451550.1) / 29.530588853;
            phase = phase - Math.Floor(phase);
            if (phase < 0) phase = phase + 1;

            return phase;
        }

        /// <summary>
        /// Returns the time of sunrise. Note: Returned in current settings user time. Returns System.DateTime.MinValue for weird sunrise locations
        /// </summary>
        public static DateTime GetSunrise(Position position, DateTime sunDate, double timeZone)
        {
            DateTime d;

            // The calculation gives minutes after UTC midnight, which are added to sunDate as it
            // stands, so sunDate should be at midnight. Any exception in the calculation or in
            // AddMinutes returns DateTime.MinValue.
            try
            {
                d = sunDate.AddMinutes(calcSunriseGMT(sunDate.DayOfYear, position));
            }
            catch
            {
                return DateTime.MinValue;
            }

            // Subtracts timeZone hours: a timeZone of -2 adds 120 minutes.
            return d.AddMinutes(timeZone * -60);
        }

        /// <summary>
        /// Returns the time of sunset. Note: Returned in current settings user time. Returns System.DateTime.MinValue for weird sunrise locations.
        /// </summary>
        public static DateTime GetSunset(Position position, DateTime sunDate, double timeZone)
        {
            DateTime d;

            try
            {
                // Same flow as GetSunrise, using the sunset calculation.
                d = sunDate.AddMinutes(calcSunsetGMT(sunDate.DayOfYear, position));
            }
            catch
            {
                return DateTime.MinValue;
            }

            return d.AddMinutes(timeZone * -60);
        }

        private static double calcSunriseGMT(int julianDay, Position position)
        {
            // Two passes. The first evaluates gamma at hour 0 of the day; the second re-evaluates
            // it at the time the first pass estimated, which refines the result.
            double gamma = calcGamma(julianDay, 0);
            double eqOfTime = calcEqofTime(gamma);
            double solarDec = calcSolarDec(gamma);
            double hourAngle = calcHourAngle(position.Latitude, solarDec, true);
            double delta = -position.Longitude - Brarira.Framework.Math.RadiansToDegrees(hourAngle);
            double timeDiff = delta * 4;
            // 720 is noon in minutes and each degree is 4 minutes. For example, at longitude 0
            // with an hour angle of 90° and equation of time 0: (−90) × 4 = −360, and 720 − 360 =
            // 360, which is 06:00 UTC. An eastern longitude of 15° moves the time 60 minutes
            // earlier.
            double timeGMT = 720 + timeDiff - eqOfTime;

            gamma = calcGamma(julianDay, timeGMT / 60);
            eqOfTime = calcEqofTime(gamma);
            solarDec = calcSolarDec(gamma);
            hourAngle = calcHourAngle(position.Latitude, solarDec, true);
            delta = -position.Longitude - Brarira.Framework.Math.RadiansToDegrees(hourAngle);
            timeDiff = delta * 4;
            timeGMT = 720 + timeDiff - eqOfTime;

            return timeGMT;
        }

        private static double calcSunsetGMT(int julianDay, Position position)
        {
            // The first pass evaluates gamma at day + 1, hour 0; the second uses the day itself at
            // the estimated time. The hour angle comes back negated, so 90° gives 720 + 360 = 1080
            // minutes, which is 18:00 UTC.
            double gamma = calcGamma(julianDay + 1, 0);
            double eqOfTime = calcEqofTime(gamma);
            double solarDec = calcSolarDec(gamma);
            double hourAngle = calcHourAngle(position.Latitude, solarDec, false);
            double delta = -position.Longitude - Brarira.Framework.Math.RadiansToDegrees(hourAngle);
            double timeDiff = delta * 4;
            double timeGMT = 720 + timeDiff - eqOfTime;

            gamma = calcGamma(julianDay, timeGMT / 60);
            eqOfTime = calcEqofTime(gamma);
            solarDec = calcSolarDec(gamma);
            hourAngle = calcHourAngle(position.Latitude, solarDec, false);
            delta = -position.Longitude - Brarira.Framework.Math.RadiansToDegrees(hourAngle);
            timeDiff = delta * 4;
            timeGMT = 720 + timeDiff - eqOfTime;

            return timeGMT;
        }

        /// <summary>
        /// Returns time of noon (GMT). Don't use this.
        /// </summary>
        private static double calcSolNoonGMT(int julianDay, double longitude)
        {
            double gamma = calcGamma(julianDay, 12 + longitude / 15);
            double eqOfTime = calcEqofTime(gamma);
            calcSolarDec(gamma);

            return 720 + longitude * 4 - eqOfTime;
        }
        #endregion

        #region Sunrise Statics
        private static double calcHourAngle(double latitude, double solarDec, bool sunRise)
        {
            // Latitude is converted to radians. solarDec is already in radians, as calcSolarDec
            // returns it.
            double lat = Brarira.Framework.Math.DegreesToRadians(latitude);

            // For latitude and declination pairs where the Acos argument falls outside -1..1,
            // Math.Acos returns NaN, and that NaN carries into the minute count.
            double arc = System.Math.Acos((System.Math.Cos(Brarira.Framework.Math.DegreesToRadians(90.833)) / (System.Math.Cos(lat) * System.Math.Cos(solarDec))) - (System.Math.Tan(lat) * System.Math.Tan(solarDec)));

            // A positive angle is used for sunrise and a negative one for sunset. The callers
            // subtract its degree value from the negated longitude.
            if (!sunRise) arc *= -1;

            return arc;
        }

        private static double calcGamma(int julianDay, double hour)
        {
            // Fractional year in radians, at 2π/365 per day, counted from 0: day 1 at hour 12 is
            // 0.5 day.
            return 0.01721420632103996 * (julianDay - 1 + hour / 24);
        }

        private static double calcEqofTime(double gamma)
        {
            // The result is in minutes, and the sunrise and sunset calculations subtract it from
            // their minute count.
            return 229.18 * (0.000075 + 0.001868 * System.Math.Cos(gamma) - 0.032077 * System.Math.Sin(gamma) - 0.014615 * System.Math.Cos(2 * gamma) - 0.040849 * System.Math.Sin(2 * gamma));
        }

        private static double calcSolarDec(double gamma)
        {
            // Solar declination in radians, evaluated from the same gamma as the equation of time.
            return 0.006918 - 0.399912 * System.Math.Cos(gamma) + 0.070257 * System.Math.Sin(gamma) - 0.006758 * System.Math.Cos(2 * gamma) + 0.000907 * System.Math.Sin(2 * gamma);
        }

        private static int calcDayLength(double hourAngle)
        {
            return (int)(2 * System.Math.Abs(Brarira.Framework.Math.RadiansToDegrees(hourAngle))) / 15;
        }
        #endregion
    }

    /// <summary>
    /// Simple structure to hold height, time & rate of one tide point.
    /// </summary>
    public class TideHeight
    {
        /// <summary>
        /// Height of tide. This is in UOM of setting specified at time tide was calculated!This isnt necessarily the same as tide's HeightUnit or the default setting height unit.
        /// </summary>
        public double Height;

        /// <summary>
        /// Time tide point.
        /// </summary>
        public DateTime Time;

        /// <summary>
        /// State of tide.
        /// </summary>
        public TideState State;

        /// <summary>
        /// Rate of change of tide.
        /// </summary>
        public double Rate;

        /// <summary>
        /// This tide height is the high water for the day.
        /// </summary>
        public bool IsHighWater;

        /// <summary>
        /// This tide height is the low water for the day.
        /// </summary>
        public bool IsLowWater;
    }
}
