/*
 * Reads one cache entry out of raw waypoint text and exposes its fields as properties. Only the
 * code and, for found caches, the found date are extracted in the constructor; every other
 * property searches the raw text again on each read, mostly by narrowing it with
 * Program.GetContent between marker strings. Found caches are recognised by a "<name>GCZ" marker,
 * which also moves where Type starts searching. Most properties catch parse failures and return a
 * fallback such as Traditional, Unknown, 0 or DateTime.MinValue.
 */
using System;

namespace Ixrinex.GeoScout
{
    public class CacheImport
    {
        private string _rawContent;
        private string _code;
        /// <summary>
        /// Set only for found caches; otherwise it stays default(DateTime), which equals
        /// DateTime.MinValue.
        /// </summary>
        private DateTime _dateFound;
        public CacheImport(string rawContent)
        {
            _rawContent = rawContent;

            // If "<wpt lat=" is absent, IndexOf returns -1 and Substring(0) keeps the whole text.
            // If "</name>" is then absent, Substring(0, -1) throws out of the constructor.
            int indStart = _rawContent.IndexOf("<wpt lat=");
            // Skips one character past the "<wpt lat=" match, then takes the text after "<name>"
            // (6 characters) up to "</name>"; for "<name>AB1</name>" the code is "AB1".
            _code = _rawContent.Substring(indStart + 1);
            indStart = _code.IndexOf("<name>");
            _code = _code.Substring(indStart + 6);
            _code = _code.Substring(0, _code.IndexOf("</name>"));

            if (IsFound)
            {
                string Val = Program.GetContent(_rawContent, "x-groundspeak-cache:logs", "/x-groundspeak-cache:logs").Trim();
                try
                {
                    // Day, month and two-digit year are split on spaces; the year is 2000 plus the
                    // number, and the loop lowers any year past the current one, so "99" gives
                    // 2099 and is pulled back to this year.
                    string[] dt = Val.Split(' ');
                    int day = int.Parse(dt[0]);
                    int month = Program.GetMonthFromString(dt[1]);
                    int year = 2000 + int.Parse(dt[2]);
                    while (year > DateTime.Today.Year)
                    {
                        year--;
                    }
                    _dateFound = new DateTime(year, month, day);
                }
                catch
                {
                    try
                    {
                        // Fallback: the first space-separated token is read as a count of days
                        // before today, so "3" gives today minus 3 days; if that also fails, today
                        // is used.
                        string s = Val.Substring(0, Val.IndexOf(" "));
                        _dateFound = DateTime.Today.AddDays(int.Parse(s) * -1);
                    }
                    catch
                    {
                        _dateFound = DateTime.Today;
                    }
                }
            }
        }

        public bool IsFound
        {
            get
            {
                 return !(_rawContent.IndexOf("<name>GCZ") == -1);
            }
        }

        public string Code
        {
            get
            {                
                    return _code;
            }
        }

        public string Guid
        {
            get
            {
                return Program.GetContent(_rawContent, "x-groundspeak-cache:name", "x-groundspeak-cache:/x-groundspeak-cache:owner");
            }
        }

        public string Name
        {
            get
            {
                // The name segment is narrowed after ">" and again on "(" when one is present,
                // then HTML is decoded through Program.ReplaceHtml.
                string Val = Program.GetContent(_rawContent, "x-groundspeak-cache:name", "x-groundspeak-cache:/x-groundspeak-cache:owner");
                Val = Program.GetContent(Val, ">", string.Empty);
                if (Val.IndexOf("(") != -1)
                    Val = Program.GetContent(Val, "(", "(");
                return Program.ReplaceHtml(Val);
            }
        }

        public string Owner
        {
            get
            {
                string Val = Program.GetContent(_rawContent, "x-groundspeak-cache:name", "x-groundspeak-cache:owner");
                Val = Program.GetContent(Val, "x-groundspeak-cache:owner;", "<wpt lat=");
                return Program.ReplaceHtml(Val);
            }
        }


        public CacheType Type
        {
            get
            {
                int pos;
                string result;
                CacheType retVal;
                try
                {
                    // For found caches the search starts at the "<name>GCZ" position. "earthcache"
                    // in any letter case maps to Earth; anything else must parse as an integer,
                    // which C# casts to CacheType even with no matching member. Any failure yields
                    // Traditional.
                    pos = 0;
                    if (IsFound)
                        pos = _rawContent.IndexOf("<name>GCZ");
                    result = Program.GetContent(_rawContent.Substring(pos), "x-groundspeak-cache:CacheType", "x-groundspeak-cache:Container");
                    switch (result.ToLower())
                    {
                        case "earthcache":
                            retVal = CacheType.Earth;
                            break;
                        default:
                            retVal = (CacheType)int.Parse(result);
                            break;
                    }
                }
                catch
                {
                    retVal = CacheType.Traditional;
                }
                return retVal;
            }
        }

        public CacheSize Size
        {
            get
            {
                try
                {
                    string Val = Program.GetContent(_rawContent, "groundspeak:container", "/groundspeak:container");
                    Val = Program.GetContent(Val, "xsi:type;", string.Empty);
                    // Enum.Parse ignores case here; a missing value or a name with no CacheSize
                    // member gives Unknown.
                    return (CacheSize)System.Enum.Parse(typeof(CacheSize), Val, true);
                }
                catch
                {
                    return CacheSize.Unknown;
                }
            }
        }

        public double Difficulty
        {
            get
            {
                string Val;
                double d;
                try
                {
                    Val = Program.GetContent(_rawContent, "x-groundspeak-cache:CacheType", "<name>");
                    Val = Program.GetContent(Val, "x-groundspeak-cache:D_T;", string.Empty);
                    // The D_T value holds difficulty and terrain split by '/', so "2/3" gives 2
                    // here and 3 in Terrain, parsed with Program.CultureInfo's number format; any
                    // failure returns 0.
                    d = double.Parse(Val.Split('/')[0], Program.CultureInfo.NumberFormat);
                }
                catch
                {
                    d = 0;
                }
                return d;
            }
        }

        public double Terrain
        {
            get
            {
                string Val;
                double d;
                try
                {
                    Val = Program.GetContent(_rawContent, "x-groundspeak-cache:CacheType", "<name>");
                    Val = Program.GetContent(Val, "x-groundspeak-cache:D_T;", string.Empty);
                    // A D_T value with no '/' throws here and Terrain returns 0.
                    d = double.Parse(Val.Split('/')[1], Program.CultureInfo.NumberFormat);
                }
                catch
                {
                    d = 0;
                }
                return d;
            }
        }

        public bool Disabled
        {
            get
            {
                string s = Program.GetContent(_rawContent, "x-groundspeak-cache:name", "x-groundspeak-cache:/x-groundspeak-cache:owner");
                // A "(" in the name segment marks the cache; Disabled and Archived split on
                // whether "Archived" appears, so at most one is true and neither is without "(".
                return s.Contains("(") && !s.Contains("Archived");
            }
        }

        public bool Archived
        {
            get
            {
                string s = Program.GetContent(_rawContent, "x-groundspeak-cache:name", "x-groundspeak-cache:/x-groundspeak-cache:owner");
                return s.Contains("(") && s.Contains("Archived");
            }
        }

        public DateTime DatePlaced
        {
            get
            {
                try
                {
                    // Uses the same day, month and two-digit-year parsing as the found date, but a
                    // failure returns DateTime.MinValue instead of today.
                    string Val = Program.GetContent(_rawContent, "x-groundspeak-cache:placed_by;", string.Empty);
                    Val = Program.GetContent(Val, "x-groundspeak-cache:date;", "x-groundspeak-cache:/x-groundspeak-cache:date").Trim();
                    string[] dt = Val.Split(' ');
                    int day = int.Parse(dt[0]);
                    int month = Program.GetMonthFromString(dt[1]);
                    int year = 2000 + int.Parse(dt[2]);
                    while (year > DateTime.Today.Year)
                    {
                        year--;
                    }
                    return new DateTime(year, month, day);
                }
                catch
                {
                    return DateTime.MinValue;
                }
            }
        }

        public DateTime DateFound
        {
            get 
            {
                return _dateFound;
            }
        }
    }
}
