/*
 * Holds one vessel's identity, voyage data and latest position report as plain mutable state. The
 * MMSI is fixed by the constructor; every other value is set and read through pass-through
 * properties with no validation, scaling or unit conversion. Unset numbers read as zero, unset
 * strings as null and an unset ETA as DateTime.MinValue. Position combines the stored latitude and
 * longitude into a new value on each read.
 */
namespace Ixrinex.Gps
{
    using System;

    #region Ship
    public class Ship
    {
        /// <summary>
        /// Defaults are zero or null until a setter runs; callers cannot tell an unset value from a
        /// real zero.
        /// </summary>
        int _mmsi = 0;
        int _positionAccuracy = 0;
        int _utcSeconds = 0;
        double _latitude = 0;
        double _longitude = 0;
        double _rateOfTurn = 0;
        int _sog = 0;
        int _cog = 0;
        int _heading = 0;
        string _name;
        string _callsign;
        int _typeId = 0;
        string _destination;
        /// <summary>
        /// Starts at DateTime.MinValue, which the constructor assigns again.
        /// </summary>
        DateTime _eta = DateTime.MinValue;
        double _draft = 0;
        double _length = 0;
        double _width = 0;

        // Static data
        #region External --> Internal
        public Ship(int mmsi)
        {
            _mmsi = mmsi;
            _eta = DateTime.MinValue;
        }
        #endregion

        #region MMSI
        /// <summary>
        /// Has no setter, so a ship's MMSI cannot change after construction.
        /// </summary>
        public int MMSI
        {
            get { return _mmsi; }
        }
        #endregion

        #region Name
        public string Name
        {
            get { return _name; }

            set
            {
                _name = value;
            }

        }
        #endregion

        #region Callsign
        public string Callsign
        {
            get { return _callsign; }

            set
            {
                _callsign = value;
            }

        }
        #endregion

        #region TypeId
        public int TypeId
        {
            get { return _typeId; }

            set
            {
                _typeId = value;
            }

        }
        #endregion

        #region Destination
        public string Destination
        {
            get { return _destination; }

            set
            {
                _destination = value;
            }

        }
        #endregion

        #region Eta
        public DateTime Eta
        {
            get { return _eta; }

            set
            {
                _eta = value;
            }

        }
        #endregion

        #region Draft
        /// <summary>
        /// Draft, Length and Width are stored exactly as given, in whatever unit the caller
        /// supplies.
        /// </summary>
        public double Draft
        {
            get { return _draft; }

            set
            {
                _draft = value;
            }

        }
        #endregion

        #region Length
        public double Length
        {
            get { return _length; }

            set
            {
                _length = value;
            }

        }
        #endregion

        #region Width
        public double Width
        {
            get { return _width; }

            set
            {
                _width = value;
            }

        }
        #endregion

        // Position reports

        #region Latitude
        public double Latitude
        {
            get { return _latitude; }

            set
            {
                _latitude = value;
            }

        }
        #endregion

        #region Longitude
        public double Longitude
        {
            get { return _longitude; }

            set
            {
                _longitude = value;
            }

        }
        #endregion

        #region PositionAccuracy
        /// <summary>
        /// Any integer is accepted; no range or meaning is enforced.
        /// </summary>
        public int PositionAccuracy
        {
            get { return _positionAccuracy; }

            set
            {
                _positionAccuracy = value;
            }

        }
        #endregion

        #region Position
        /// <summary>
        /// Built fresh from the two fields on every read, so it reflects the latest Latitude and
        /// Longitude and any change to the returned Position never writes back to the ship.
        /// </summary>
        public Position Position
        {
            get { return new Position(_latitude, _longitude); }
        }
        #endregion

        #region RateOfTurn
        public double RateOfTurn
        {
            get { return _rateOfTurn; }

            set
            {
                _rateOfTurn = value;
            }

        }
        #endregion

        #region SpeedOverGround
        /// <summary>
        /// Speed, course and heading are integers kept exactly as assigned, with no range check, so
        /// any scaling is up to the caller.
        /// </summary>
        public int SpeedOverGround
        {
            get { return _sog; }

            set
            {
                _sog = value;
            }

        }
        #endregion

        #region Cog
        public int Cog
        {
            get { return _cog; }

            set
            {
                _cog = value;
            }

        }
        #endregion

        #region Heading
        public int Heading
        {
            get { return _heading; }

            set
            {
                _heading = value;
            }

        }
        #endregion

        #region UtcSeconds
        /// <summary>
        /// Stored as given, with no bound on the value.
        /// </summary>
        public int UtcSeconds
        {
            get { return _utcSeconds; }

            set
            {
                _utcSeconds = value;
            }

        }
        #endregion
    }
    #endregion
}
