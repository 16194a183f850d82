using System;
using System.Collections.Generic;

namespace Ixrinex.GeoScout
{
    /// <summary>
    /// Custom comparer to list travel bug logs sorted newest date first.  If dates are the same
    /// then the Ids are compared with the most recent Id first.
    /// </summary>
    public class TravelBugLogComparer : IComparer<TravelBugLog>
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public TravelBugLogComparer() { }

        /// <summary>
        /// Compare two travel bug logs by date, in reverse order.
        /// </summary>
        /// <param name="x">The first travel bug log to compare.</param>
        /// <param name="y">The second travel bug log to compare.</param>
        /// <returns>An integer representing the comparison between the two logs passed.</returns>
        public int Compare(TravelBugLog x, TravelBugLog y)
        {
            // If x and y are null, then they are equal
            if (x == null) 
            {
                // x is before y
                if (y == null) { return 0; }
                // Nulls sort before every log, and two nulls are equal.
                return -1; // y is after x
            }
            else
            {
                //  y is before x
                if (y == null) { return 1; } 

                // Compare dates
                int result = x.Date.CompareTo(y.Date);
                // The Date comparison is reversed so the newest comes first. Logs on the same date
                // fall back to Id, also reversed, so newer rows lead.
                if (result != 0)
                {
                    // Newest first so reverse the comparison
                    return result * -1; // x and y are not equal
                }

                // Dates are the same so compare Ids - again in reverse order
                return x.Id.CompareTo(y.Id) * -1;
            }
        }

    }
}
