/*
 * Orders cache logs by Date, then by Id when dates are equal. A null sorts before any log and two
 * nulls are equal, so a sorted list runs oldest first.
 */
using System;
using System.Collections.Generic;

namespace Ixrinex.GeoScout
{
    public class CacheLogComparer : IComparer<CacheLog>
    {
        public CacheLogComparer()
        {
        }

        public int Compare(CacheLog x, CacheLog y)
        {
            if (x == null)
            {
                if (y == null)
                    return (0);
                else
                    return (-1);
            }
            else
            {
                if (y == null)
                    return (1);
                else
                {
                    int retval = x.Date.CompareTo(y.Date);
                    // Example: two logs on the same date with Ids 4 and 9 sort with 4 first.
                    if (retval == 0)
                        retval = x.Id.CompareTo(y.Id);
                    return (retval);
                }
            }
        }

    }
}
