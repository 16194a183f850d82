/*
 * Event arguments that hand a list of NMEA sentence strings to handlers.
 */
using System;
using System.Collections.Generic;

namespace Ixrinex.Gps
{
    public class NmeaEventArgs : System.EventArgs
    {
        public List<string> NmeaSentences;
        public NmeaEventArgs(List<string> nmeaSentences)
        {
            NmeaSentences = nmeaSentences;
        }
    }
}
