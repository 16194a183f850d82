/*
 * Holds a military grid reference together with the matching UTM zone, easting and northing,
 * converting in whichever direction the constructor needs. The one-string constructor splits a
 * reference into zone, band letter, two square letters and equal-length easting and northing
 * digits, and ConvertMGRStoUTM then fills the UTM strings. The three-string constructor parses UTM
 * text, and UTMtoMGRS derives the band letter from the northing, then the digits and the square
 * letters. Parse and range failures surface as ApplicationException.
 */
using System;

namespace Ixrinex.Gps
{
    public class MGRS
    {
        public int Zone;
        public string ZDL;
        public string C1;
        public string C2;
        public string Easting;
        public string Northing;
        public string UTMZone;
        public string UTMEasting;
        public string UTMNorthing;
        /// <summary>
        /// Band letters from C at 80 south, one per 8 degrees. X appears twice so that latitude 84
        /// (index 20) still maps to X.
        /// </summary>
        private string UTMzdlChars = "CDEFGHJKLMNPQRSTUVWXX";
        private string MGRSchars = "ABCDEFGHJKLMNPQRSTUVWXYZ";

        public MGRS(string reference)
        {
            //convert MGRS to UTM
            bool found = false;
            char[] refRay = reference.ToCharArray();
            for (int i = 0; i < reference.Length; i++)
            {
                // find the delimiter between zone and the rest
                if (refRay[i] < '0' || refRay[i] > '9')
                {
                    try
                    {
                        // For 18TWL2338308450, the first non-digit is at index 2, giving Zone 18,
                        // ZDL T, C1 W and C2 L. The remaining 10 digits split into Easting 23383
                        // and Northing 08450.
                        Zone = Int32.Parse(reference.Substring(0, i));
                        ZDL = reference.Substring(i, 1);
                        C1 = reference.Substring(i + 1, 1);
                        C2 = reference.Substring(i + 2, 1);
                        int numDigits = (reference.Length - i - 3) / 2;
                        Easting = reference.Substring(i + 3, numDigits);
                        Northing = reference.Substring(i + 3 + numDigits);
                        // An odd digit count makes the two halves differ in length. The catch
                        // below replaces this exception, like any parse error, with the generic
                        // message.
                        if (Northing.Length != numDigits)
                        {
                            throw new ApplicationException("MGRS easting and norting must both have same number of digits.");
                        }
                        found = true;
                    }
                    catch
                    {
                        throw new ApplicationException("Invalid MGRS reference.");
                    }
                    break;
                }
            }
            // Reached when the reference holds only digits; a leading letter instead fails on
            // parsing an empty zone inside the try.
            if (!found)
            {
                throw new ApplicationException("Invalid MGRS reference.");
            }
            ConvertMGRStoUTM();
        }

        public MGRS(string utmZone, string utmEasting, string utmNorthing)
        {
            UTMZone = utmZone;
            UTMEasting = utmEasting;
            UTMNorthing = utmNorthing;

            //convert UTM to MGRS
            int zone = 0;
            char[] zoneRay = utmZone.ToCharArray();
            for (int i = 0; i < zoneRay.Length; i++)
            {
                // find the delimiter between zone and the rest
                if (zoneRay[i] < '0' || zoneRay[i] > '9')
                {
                    // A zone string with no letter leaves zone at 0, which UTMtoMGRS rejects.
                    zone = Int32.Parse(utmZone.Substring(0, i));
                    break;
                }
            }

            //really only need 5 places of precision
            UTMtoMGRS(zone, Double.Parse(utmEasting), Double.Parse(utmNorthing), 5);
        }

        public override string ToString()
        {
            return Zone.ToString() + ZDL + C1 + C2 + Easting + Northing;
        }

        private bool UTMtoMGRS(int zone, double easting, double northing, int digits)
        {
            if (zone < 1 || zone > 60)
            {
                throw new ApplicationException("Invalid MGRS zone.");
            }
            Zone = zone;
            ZDL = UTMtoZDL(easting, northing);
            if (ZDL.Length != 1)
            {
                throw new ApplicationException("Invalid UTM.");
            }
            // extract hundred-thousandths
            int E100 = 0, N100 = 0;
            MGRSdigits(easting, digits, ref E100, ref Easting);
            MGRSdigits(northing, digits, ref N100, ref Northing);
            MGRSletters(zone, E100, N100);
            return true;
        }

        /// <summary>
        /// Walks band edges from 72 down to −72 and returns the letter for the middle latitude of
        /// the first band whose lower-edge northing lies below the point. At easting 500000 and
        /// northing 4508450, edges 72 to 48 are all above the point, while 40 gives 4427757.219,
        /// which is below, so UTMzdl(44) returns T.
        /// </summary>
        private string UTMtoZDL(double easting, double northing)
        {
            if (northing <= ZoneLatToN(84, easting))
            { // faster to start at N pole
                for (int lat = 84 - 12; lat >= -72; lat -= 8)
                {	// search lower bands
                    if (ZoneLatToN(lat, easting) < northing)
                    {
                        return UTMzdl(lat + 4);
                    }
                }
            }
            throw new ApplicationException("Invalid Northing: cannot compute ZDL");
        }

        private string UTMzdl(double latitude)
        {
            // given a latitude, return the 1-character UPS/MGRS Zone Designation Letter
            if ((-80 <= latitude) && (latitude <= 84))
            {
                // The index is floor((latitude + 80) / 8), so 44 gives floor(15.5) = 15, which is
                // T.
                return UTMzdlChars.Substring((int)Math.Floor((latitude + 80) / 8), 1);
            }
            else throw new ApplicationException("No zdl: UTM is not valid for Lat " + latitude);
        }

        /// <summary>
        /// Takes the table row for the band edge and bends its column-1 northing by the easting's
        /// distance from 500000. On the central meridian the correction term is zero, so column 1
        /// comes back unchanged. Negative latitudes reuse the row for their absolute value and
        /// return the negated northing.
        /// </summary>
        private double ZoneLatToN(double latitude, double easting)
        {
            // given a UTM easting & latitude, return point's northing
            double[,] arrayNL = new double[,] {
				{  0,            0.0,	 833978.557,	    0.0,	 0.0 },
				{  8,     884297.851,	 830743.842,	 1205.908,	 0.0072920001 },
				{ 16,    1768935.376,	 821099.997,	 2318.642,	 0.0144411176 },
				{ 24,    2654226.538,	 805227.189,	 3252.171,	 0.0213074192 },
				{ 32,    3540435.693,	 783423.227,	 3934.216,	 0.0277567819 },
				{ 40,    4427757.219,	 756099.648,	 4311.838,	 0.0336635858 },
				{ 48,    5316300.224,	 723775.915,	 4355.565,	 0.0389131714 },
				{ 56,    6206079.587,	 687071.439,	 4061.74,	 0.0434040145 },
				{ 64,    7097014.163,	 646695.227,	 3452.887,	 0.047049586 },
				{ 72,    7988932.503,	 603433.054,	 2576.04,	 0.0497798833 },
				{ 80,    8881585.816,	 558132.215,	 1499.14,	 0.05154263 },
				{ 84,    9328093.831,	 534994.655,	  911.352,	 0.0520499036 }
			};

            //cast to int truncates latitude to nearest 8 degrees
            int ZDLindex = latitude == 84 ? 11 : (int)Math.Abs(latitude) / 8;
            // Latitude 84 is mapped to row 11 explicitly, since 84 / 8 would truncate to row 10,
            // the 80 row.
            double intersectionLat = arrayNL[ZDLindex, 1];
            double meridianArc = arrayNL[ZDLindex, 2];
            double meridianArc_e2 = arrayNL[ZDLindex, 4];
            double dpDist = (meridianArc - 500000);
            double dpSqr = (easting - 500000) / dpDist;
            double returnNorthing = intersectionLat + meridianArc_e2 * dpSqr * (easting - 500000)
                / (1 + Math.Sqrt(1 - meridianArc_e2 * meridianArc_e2 * dpSqr * dpSqr));
            if (latitude > 0)
                return returnNorthing;
            else
                return -returnNorthing;
        }


        /// <summary>
        /// Adding 1e7 and dividing by 1e7 turns values from 0 up to 1e7 into 1.something, and the
        /// appended zeros guarantee enough characters. For example, 4508450 gives 1.450845…, so
        /// x100 = 45 from characters 2–3 and r100 = 08450 from the next five.
        /// </summary>
        private void MGRSdigits(double EorN, int digits, ref int x100, ref string r100)
        {
            // given a UTM easting or northing, return the remaining 
            // part of the MGRS locator
            string s = ((EorN + 1e7 + 0.0001) / 1e7).ToString() + "0000000000000000";
            x100 = int.Parse(s.Substring(2, 2));
            r100 = s.Substring(4, digits);
        }

        /// <summary>
        /// Column letters cycle through all 24 letters, eight per zone: zone 18 with E100 5 gives 8
        /// × 17 + 4 = 140, and 140 mod 24 = 20, which is W. Row letters use only the first 20
        /// letters, shifted by 5 in even zones: N100 45 in zone 18 gives (45 + 100 + 5) mod 20 =
        /// 10, which is L.
        /// </summary>
        private void MGRSletters(int zone, int E100, int N100)
        {
            // given a numeric Easting & zone number, return E100 k-ring number code
            // given a numeric Northing & zone number, return N100 k-ring number code
            int i = E100 - 1; // offset to A
            int i24 = 8 * (zone - 1) + i;	    // index into 24-letter constants below
            C1 = MGRSchars.Substring(i24 % 24, 1);
            C2 = MGRSchars.Substring((N100 + 100 + (zone % 2 == 1 ? 0 : 5)) % 20, 1);
        }

        /// <summary>
        /// Reverses MGRSletters, then picks the 2000 km cycle of the row letter nearest the band
        /// centre. For 18TWL2338308450: W at index 20 gives east100K 1 + 20 mod 8 = 5, and L at
        /// index 10 gives (20 + 10 − 5) mod 20 = 5. Band T centres at 44, and (44 × 100) / 90 = 48
        /// in integer arithmetic. Then 5 + round(43 / 20) × 20 = 45, so UTMEasting is 523383 and
        /// UTMNorthing is 4508450.
        /// </summary>
        private void ConvertMGRStoUTM()
        {
            if (Zone < 1 || Zone > 60)
            {
                throw new ApplicationException("Invalid MGRS Zone");
            }

            UTMZone = Zone.ToString() + ZDL;
            int i = MGRSchars.IndexOf(C1);
            int j = MGRSchars.IndexOf(C2);
            if (i < 0 || j < 0)
            {
                throw new ApplicationException("Invalid MGRS square characters");
            }
            double east100K = 1 + (i % 8);
            double north100K = (20 + j - (Zone % 2 == 1 ? 0 : 5)) % 20;

            int median = zdlMedianLat();
            double bandCentreNorth100K = (median * 100) / 90;

            north100K += Math.Round((bandCentreNorth100K - north100K) / 20) * 20;

            int numDigits = Easting.Length;
            // Fewer digits mean coarser units: three digits are scaled by 10^2, so 233 becomes
            // 23300 metres.
            UTMEasting = ((east100K * 100000) + (int.Parse(Easting) * Math.Pow(10, 5 - numDigits))).ToString();
            UTMNorthing = ((north100K * 100000) + (int.Parse(Northing) * Math.Pow(10, 5 - numDigits))).ToString();
        }

        private int zdlMedianLat()
        {
            // Latitude of geographic center of band, in degrees
            if (ZDL == "X") return 84 - 6;
            // Other bands are 8 degrees wide and centred at −76 + 8 × index, so T at index 15
            // gives 44; X spans 72 to 84, which is why it is handled above.
            int i = UTMzdlChars.IndexOf(ZDL);
            if (i < 0) throw new ApplicationException("Invalid zone designation letter: " + ZDL + ".");
            return -76 + 8 * i;
        }
    }
}
