/*
 * Converts between latitude/longitude and UTM zone, easting and northing on the WGS-84 ellipsoid.
 * It uses the transverse Mercator series with scale 0.9996, a 500000 m false easting and a
 * 10000000 m false northing south of the equator. Each constructor stores one form in the
 * CoordinateSystem fields and immediately computes the other. Add builds a new instance from
 * offset UTM values, which recomputes latitude and longitude.
 */
using System;
using Ixrinex.DataObjects;
using Ixrinex.Gis;
using Ixrinex.Common;
using Math = Brarira.Framework.Math;

namespace Ixrinex.Gps
{
    /// <summary>
    /// Latitude/Longitude Conversion class
    /// </summary>
    public class UTM : CoordinateSystem
    {
        /// <summary>
        /// Zone number followed by band letter, such as 18T; ConvertUTMtoLL parses it back apart.
        /// </summary>
        private string _zone;
        /// <summary>
        /// Initialize UTM from lat/long
        /// </summary>
        public UTM(double latitude, double longitude)
        {
            _type = CoordinateType.Utm;
            _latitude = latitude;
            _longitude = longitude;
            // Latitude and longitude are stored first because ConvertLLtoUTM reads them.
            ConvertLLtoUTM(23);
        }
        /// <summary>
        /// Initialize UTM from UTM numbers
        /// </summary>
        public UTM(string zone, double easting, double northing)
        {
            //LngBands are 6 wide starting at -180
            //latitude bands start with C at 80S
            // foreach lat band, we have 60 long bands to figure out.
            _type = CoordinateType.Utm;
            _zone = zone;
            _northing = northing;
            _easting = easting;
            // Latitude and longitude are computed from the stored zone, easting and northing.
            ConvertUTMtoLL(23);
        }

        public string Zone
        {
            get
            {
                return _zone;
            }
        }

        public override string ToString()
        {
            // Easting is padded to 6 characters and northing to 7, so zone 18T with 523383 and
            // 4508450 gives 18T5233834508450.
            return _zone + _easting.ToString().PadLeft(6, '0') + _northing.ToString().PadLeft(7, '0');
        }

        /// <summary>
        /// Modify the coordinate based on the north/east measurements passed in.
        /// </summary>
        public UTM Add(double easting, double northing)
        {
            // The zone is kept as given even if the offset moves the point across a zone edge, and
            // the int casts drop fractions of a metre.
            easting = easting + _easting;
            northing = northing + _northing;
            return new UTM(_zone, (int)easting, (int)northing);
        }

        /// <summary>
        /// Wraps longitudes of 180 and above (190 gives 370 − 360 − 180 = −170), then picks the
        /// zone with the Norway and Svalbard exceptions and sets the band letter. Finally it
        /// evaluates the forward series for easting and northing, truncating both to whole metres.
        /// </summary>
        private void ConvertLLtoUTM(int ReferenceEllipsoid)
        {
            double EquatorialRadius = ellipsoid[ReferenceEllipsoid].EquatorialRadius;
            double eccentricitySquared = ellipsoid[ReferenceEllipsoid].eccentricitySquared;
            double k0 = 0.9996;
            double eccentricityPrimeSquared, N, T, C, A, M;
            double LongOrigin;

            //convert to xx.xx negative west
            double xLongitude = _longitude + 180 - (int)((_longitude + 180) / 360) * 360 - 180; ;
            double xlatRadians = Math.DegreesToRadians(_latitude);
            double xlongRadians = Math.DegreesToRadians(xLongitude);
            double LongOriginRadians;

            // Zones are six degrees wide starting at −180, so longitude −75 gives (int)(105 / 6) +
            // 1 = 18.
            int zoneNumber = (int)((xLongitude + 180) / 6) + 1;

            // Between 56 and 64 north, longitudes 3 to 12 belong to zone 32.
            if ((_latitude >= 56) && (_latitude < 64) && (xLongitude >= 3) && (xLongitude < 12))
                zoneNumber = 32;

            // From 72 to 84 north, only zones 31, 33, 35 and 37 are used between 0 and 42 east,
            // with the widths set below.
            if ((_latitude >= 72) && (_latitude < 84))
            {
                if (xLongitude >= 0 && xLongitude < 9)
                    zoneNumber = 31;
                else if (xLongitude >= 9 && xLongitude < 21)
                    zoneNumber = 33;
                else if (xLongitude >= 21 && xLongitude < 33)
                    zoneNumber = 35;
                else if (xLongitude >= 33 && xLongitude < 42)
                    zoneNumber = 37;
            }

            // For example, zone 18 gives 17 × 6 − 180 + 3 = −75.
            LongOrigin = (zoneNumber - 1) * 6 - 180 + 3;  //+3 puts origin in middle of zone
            LongOriginRadians = Math.DegreesToRadians(LongOrigin);
            _zone = zoneNumber.ToString() + UTMLetterDesignator(_latitude);
            eccentricityPrimeSquared = (eccentricitySquared) / (1 - eccentricitySquared);
            N = EquatorialRadius / System.Math.Sqrt(1 - eccentricitySquared * System.Math.Sin(xlatRadians) * System.Math.Sin(xlatRadians));
            T = System.Math.Tan(xlatRadians) * System.Math.Tan(xlatRadians);
            C = eccentricityPrimeSquared * System.Math.Cos(xlatRadians) * System.Math.Cos(xlatRadians);
            // A is zero on the central meridian, so the easting there comes out exactly 500000.
            A = System.Math.Cos(xlatRadians) * (xlongRadians - LongOriginRadians);
            M = EquatorialRadius * ((1 - eccentricitySquared / 4 - 3 * eccentricitySquared * eccentricitySquared / 64 - 5 * eccentricitySquared * eccentricitySquared * eccentricitySquared / 256) * xlatRadians - (3 * eccentricitySquared / 8 + 3 * eccentricitySquared * eccentricitySquared / 32 + 45 * eccentricitySquared * eccentricitySquared * eccentricitySquared / 1024) * System.Math.Sin(2 * xlatRadians) + (15 * eccentricitySquared * eccentricitySquared / 256 + 45 * eccentricitySquared * eccentricitySquared * eccentricitySquared / 1024) * System.Math.Sin(4 * xlatRadians) - (35 * eccentricitySquared * eccentricitySquared * eccentricitySquared / 3072) * System.Math.Sin(6 * xlatRadians));
            _easting = (int)(k0 * N * (A + (1 - T + C) * A * A * A / 6 + (5 - 18 * T + T * T + 72 * C - 58 * eccentricityPrimeSquared) * A * A * A * A * A / 120) + 500000);
            _northing = (int)(k0 * (M + N * System.Math.Tan(xlatRadians) * (A * A / 2 + (5 - T + 9 * C + 4 * C * C) * A * A * A * A / 24 + (61 - 58 * T + T * T + 600 * C - 330 * eccentricityPrimeSquared) * A * A * A * A * A * A / 720)));
            if (_latitude < 0)
                _northing = _northing + 10000000; //10000000 meter offset for southern hemisphere
        }

        /// <summary>
        /// Lower band edges are inclusive: 0 gives N, −0.5 gives M and 44 gives T, while X covers
        /// 72 to 84.
        /// </summary>
        private static string UTMLetterDesignator(double Lat)
        {
            //This routine determines the correct UTM letter designator for the given latitude
            //returns Z if latitude is outside the UTM limits of 84N to 80S

            if ((84 >= Lat) && (Lat >= 72))
                return "X";
            else if ((72 > Lat) && (Lat >= 64))
                return "W";
            else if ((64 > Lat) && (Lat >= 56))
                return "V";
            else if ((56 > Lat) && (Lat >= 48))
                return "U";
            else if ((48 > Lat) && (Lat >= 40))
                return "T";
            else if ((40 > Lat) && (Lat >= 32))
                return "S";
            else if ((32 > Lat) && (Lat >= 24))
                return "R";
            else if ((24 > Lat) && (Lat >= 16))
                return "Q";
            else if ((16 > Lat) && (Lat >= 8))
                return "P";
            else if ((8 > Lat) && (Lat >= 0))
                return "N";
            else if ((0 > Lat) && (Lat >= -8))
                return "M";
            else if ((-8 > Lat) && (Lat >= -16))
                return "L";
            else if ((-16 > Lat) && (Lat >= -24))
                return "K";
            else if ((-24 > Lat) && (Lat >= -32))
                return "J";
            else if ((-32 > Lat) && (Lat >= -40))
                return "H";
            else if ((-40 > Lat) && (Lat >= -48))
                return "G";
            else if ((-48 > Lat) && (Lat >= -56))
                return "F";
            else if ((-56 > Lat) && (Lat >= -64))
                return "E";
            else if ((-64 > Lat) && (Lat >= -72))
                return "D";
            else if ((-72 > Lat) && (Lat >= -80))
                return "C";
            else
                return "Z"; //error flag to show latitude is outside UTM limits
        }

        /// <summary>
        /// Splits _zone into its leading number and its first non-digit letter, then removes the
        /// southern false northing. It finds the footpoint latitude from the meridian arc and
        /// applies the inverse series for latitude and longitude in degrees.
        /// </summary>
        private void ConvertUTMtoLL(int ReferenceEllipsoid)
        {
            double k0 = 0.9996;
            double EquatorialRadius = ellipsoid[ReferenceEllipsoid].EquatorialRadius;
            double eccentricitySquared = ellipsoid[ReferenceEllipsoid].eccentricitySquared;
            double eccentricityPrimeSquared;
            double e1 = (1 - System.Math.Sqrt(1 - eccentricitySquared)) / (1 + System.Math.Sqrt(1 - eccentricitySquared));
            double N1, T1, C1, R1, D, M;
            double LongOrigin;
            double mu, phi1Rad;
            double x = _easting - 500000, y = _northing;
            int ZoneNumber = 0;
            char ZoneLetter = '0';


            //pull apart the zone designator
            char[] zoneRay = _zone.ToCharArray();
            // Letters before N (code 78), that is C to M, are southern bands and lose the 10000000
            // m offset. A zone with no letter leaves ZoneNumber 0 and ZoneLetter '0', which also
            // counts as southern.
            for (int i = 0; i < zoneRay.Length; i++)
            {
                // find the delimiter between zone and the rest
                if (zoneRay[i] < '0' || zoneRay[i] > '9')
                {
                    ZoneNumber = Int32.Parse(_zone.Substring(0, i));
                    ZoneLetter = zoneRay[i];
                    break;
                }
            }
            //remove 10,000,000 meter offset for southern hemisphere
            if (((int)ZoneLetter) - 78 < 0)
                y = y - 10000000;

            LongOrigin = (ZoneNumber - 1) * 6 - 180 + 3;  //+3 puts origin in middle of zone

            eccentricityPrimeSquared = (eccentricitySquared) / (1 - eccentricitySquared);

            // M is the meridian arc from the equator with the scale factor removed.
            M = y / k0;
            mu = M / (EquatorialRadius * (1 - eccentricitySquared / 4 - 3 * eccentricitySquared * eccentricitySquared / 64 - 5 * eccentricitySquared * eccentricitySquared * eccentricitySquared / 256));

            // phi1Rad is the footpoint latitude, whose meridian arc equals M; the terms that
            // follow correct it for the distance x from the central meridian.
            phi1Rad = mu + (3 * e1 / 2 - 27 * e1 * e1 * e1 / 32) * System.Math.Sin(2 * mu) + (21 * e1 * e1 / 16 - 55 * e1 * e1 * e1 * e1 / 32) * System.Math.Sin(4 * mu) + (151 * e1 * e1 * e1 / 96) * System.Math.Sin(6 * mu);
            double phi1 = Math.RadiansToDegrees(phi1Rad);
            N1 = EquatorialRadius / System.Math.Sqrt(1 - eccentricitySquared * System.Math.Sin(phi1Rad) * System.Math.Sin(phi1Rad));
            T1 = System.Math.Tan(phi1Rad) * System.Math.Tan(phi1Rad);
            C1 = eccentricityPrimeSquared * System.Math.Cos(phi1Rad) * System.Math.Cos(phi1Rad);
            R1 = EquatorialRadius * (1 - eccentricitySquared) / System.Math.Pow(1 - eccentricitySquared * System.Math.Sin(phi1Rad) * System.Math.Sin(phi1Rad), 1.5);
            // D is the scaled distance from the central meridian; at easting 500000 it is zero and
            // the longitude equals LongOrigin.
            D = x / (N1 * k0);

            _latitude = phi1Rad - (N1 * System.Math.Tan(phi1Rad) / R1) * (D * D / 2 - (5 + 3 * T1 + 10 * C1 - 4 * C1 * C1 - 9 * eccentricityPrimeSquared) * D * D * D * D / 24 + (61 + 90 * T1 + 298 * C1 + 45 * T1 * T1 - 252 * eccentricityPrimeSquared - 3 * C1 * C1) * D * D * D * D * D * D / 720);
            _latitude = Math.RadiansToDegrees(_latitude);
            // Longitude is first found in radians relative to the central meridian, then converted
            // and shifted by LongOrigin.
            _longitude = (D - (1 + 2 * T1 + C1) * D * D * D / 6 + (5 - 2 * C1 + 28 * T1 - 3 * C1 * C1 + 8 * eccentricityPrimeSquared + 24 * T1 * T1) * D * D * D * D * D / 120) / System.Math.Cos(phi1Rad);
            _longitude = LongOrigin + Math.RadiansToDegrees(_longitude);
        }

        #region DATA

        /// <summary>
        /// One reference ellipsoid: its equatorial radius in metres and its eccentricity squared.
        /// </summary>
        private class Ellipsoid
        {
            public int id;
            public string ellipsoidName;
            public double EquatorialRadius;
            public double eccentricitySquared;

            public Ellipsoid()
            {
            }
            public Ellipsoid(int id, string name, double radius, double ecc)
            {
                this.id = id;
                ellipsoidName = name;
                EquatorialRadius = radius;
                eccentricitySquared = ecc;
            }
        }

        /// <summary>
        /// The placeholder at index 0 makes each array position equal its id, so the 23 passed by
        /// both constructors selects WGS-84.
        /// </summary>
        private static Ellipsoid[] ellipsoid = new Ellipsoid[]
		{
			new Ellipsoid(-1, "Placeholder", 0, 0),
			new Ellipsoid(1, "Airy", 6377563,  0.00667054),
			new Ellipsoid(2, "Australian National", 6378160,  0.006694542),
			new Ellipsoid(3, "Bessel 1841", 6377397,  0.006674372),
			new Ellipsoid(4, "Bessel 1841 (Nambia) ", 6377484,  0.006674372),
			new Ellipsoid(5, "Clarke 1866", 6378206,  0.006768658),
			new Ellipsoid(6, "Clarke 1880", 6378249,  0.006803511),
			new Ellipsoid(7, "Everest", 6377276,  0.006637847),
			new Ellipsoid(8, "Fischer 1960 (Mercury) ", 6378166,  0.006693422),
			new Ellipsoid(9, "Fischer 1968", 6378150,  0.006693422),
			new Ellipsoid(10, "GRS 1967", 6378160,  0.006694605),
			new Ellipsoid(11, "GRS 1980", 6378137,  0.00669438),
			new Ellipsoid(12, "Helmert 1906", 6378200,  0.006693422),
			new Ellipsoid(13, "Hough", 6378270,  0.00672267),
			new Ellipsoid(14, "International", 6378388,  0.00672267),
			new Ellipsoid(15, "Krassovsky", 6378245,  0.006693422),
			new Ellipsoid(16, "Modified Airy", 6377340,  0.00667054),
			new Ellipsoid(17, "Modified Everest", 6377304,  0.006637847),
			new Ellipsoid(18, "Modified Fischer 1960", 6378155,  0.006693422),
			new Ellipsoid(19, "South American 1969", 6378160,  0.006694542),
			new Ellipsoid(20, "WGS 60", 6378165,  0.006693422),
			new Ellipsoid(21, "WGS 66", 6378145,  0.006694542),
			new Ellipsoid(22, "WGS-72", 6378135,  0.006694318),
			new Ellipsoid(23, "WGS-84", 6378137,  0.00669438)
		};
        #endregion
    }
}

// The namespaces named by the using directives above; nothing in them is used.
namespace Ixrinex.DataObjects { }
namespace Ixrinex.Gis { }
namespace Ixrinex.Common { }
