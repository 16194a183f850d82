/*
 * A route as exchanged with the receiver: a short number, a name upper-cased on both set and get,
 * and a waypoint list created on first access.
 */
using System;
using System.Collections;

namespace Ixrinex.Gps
{
    public class Route
    {
        private short _number;
        private string _name;
        private ArrayList _waypoints;

        public short Number
        {
            set
            {
                _number = value;
            }
            get
            {
                return _number;
            }
        }

        public string Name
        {
            get
            {
                return _name.ToUpper();
            }
            set
            {
                _name = value.ToUpper();
            }
        }

        /// <summary>
        /// There is no setter; callers add to the list returned here, which is created once and
        /// then reused.
        /// </summary>
        public ArrayList Waypoints
        {
            get
            {
                if (_waypoints == null)
                {
                    _waypoints = new ArrayList();
                }
                return _waypoints;
            }
        }
    }
}
