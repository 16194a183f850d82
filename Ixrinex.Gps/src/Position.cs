/*
 * Holds a point as latitude and longitude in degrees, negative for south and west, and does
 * spherical navigation maths with distances in nautical miles. It also formats the point as text
 * in one of three styles. Bearing and LatitudeDistance both call Distance, and NewPosition
 * combines NewLatitude and NewLongitude, which share the same spherical-triangle setup. A position
 * built without coordinates stays invalid at 0,0, and both ToString overloads then return an empty
 * string.
 */
namespace Ixrinex.Gps
{
	using System;
	using Math = Brarira.Framework.Math;

	public class Position
	{
		/// <summary>
		/// The numbers 1 to 3 matter because callers cast integers into this enum, and any value
		/// outside these cases is formatted by the degrees-and-decimal-minutes branch.
		/// </summary>
		public enum Format
		{
			DegreesDecimalMinutes = 1,
			DecimalDegrees = 2,
			DegreesMinutesSeconds = 3
		}

        public const string SymbolDegree = "°";
        public const string SymbolMinute = "'";
        public const string SymbolSecond = "\"";

		private double _latitude;
		private double _longitude;
		private bool _isValid = false;
		/// <summary>
		/// The parameterless LatitudeString, LongitudeString and ToString use this format.
		/// </summary>
		private Position.Format _format = Position.Format.DegreesDecimalMinutes;

		#region Constructors

		public Position()
		{
		}

		public Position(Position.Format format)
		{
			this._format = format;
		}

		public Position(double latitude, double longitude)
		{
			_latitude = latitude;
			_longitude = longitude;
			_isValid = true;
		}

		public Position(Position.Format format, double latitude, double longitude)
		{
			this._format = format;
			_latitude = latitude;
			_longitude = longitude;
			_isValid = true;
		}

		/// <summary>
		/// Casts by numeric value, so each PositionFormat member must carry the same number as its
		/// Position.Format counterpart.
		/// </summary>
		public Position(PositionFormat format, double latitude, double longitude)
			: this((Position.Format)format, latitude, longitude)
		{
		}

		#endregion

		#region Public Instance Properties

		public double Latitude
		{
			get { return _latitude; }
		}

		public double Longitude
		{
			get { return _longitude; }
		}

		public bool IsValid
		{
			get { return _isValid; }
			// Only the coordinate constructors set this to true; the setter changes validity
			// without touching the coordinates.
			set { _isValid = value; }
		}

		/// <summary>
		/// This position on the UTM grid (WGS-84).
		/// </summary>
		public UTM UTM
		{
			get { return new UTM(_latitude, _longitude); }
		}

		/// <summary>
		/// This position on the Ordnance Survey national grid.
		/// </summary>
		public OSGB OSGB
		{
			get { return new OSGB(_latitude, _longitude); }
		}
		#endregion

		#region Public Instance Methods

		public override string ToString()
		{
			if (!this._isValid) {
				return "";
			}
			// Two spaces separate the parts, e.g. 51° 30.00' N  001° 15.00' W.
			return LatitudeString() + "  " + LongitudeString();
		}

		public string ToString(Position.Format format)
		{
			if (!this._isValid) {
				return "";
			}
			return LatitudeString(format) + "  " + LongitudeString(format);
		}

		public string LatitudeString()
		{
			return LatitudeString(this._format);
		}

		public string LatitudeString(Position.Format format)
		{
			double latitude = _latitude;
			string hemisphere;

			// The hemisphere comes from the sign and only the magnitude is formatted, so 0 prints
			// as N and -0.5 prints as 0.5 S.
			if (latitude < 0) {
				latitude *= -1;
				hemisphere = "S";
			} else {
				hemisphere = "N";
			}

			int degrees;
			switch (format) {
				case Position.Format.DegreesMinutesSeconds:
					degrees = (int) System.Math.Floor(latitude);
					double m = (latitude - degrees) * 60;
					int minutes = (int) System.Math.Floor(m);
					// Seconds are truncated, not rounded: 51.5083 gives m = 30.498, minutes 30,
					// and seconds (int)29.88 = 29.
					int seconds = (int) ((m - minutes) * 60);
					return degrees.ToString().PadLeft(2, '0') + Position.SymbolDegree 
						+ " " + minutes.ToString().PadLeft(2, '0') + Position.SymbolMinute + " " 
						+ seconds.ToString().PadLeft(2, '0') + Position.SymbolSecond + " " + hemisphere;

				case Position.Format.DecimalDegrees:
					// n3 gives three decimals, and padding to six characters adds a leading zero
					// below 10°, so 5.5 prints as 05.500°.
					return latitude.ToString("n3").PadLeft(6, '0') + Position.SymbolDegree + " " + hemisphere;

				default:
					// Taken for DegreesDecimalMinutes and any unlisted value: 51.5 gives 51°
					// 30.00' N, and minutes are padded to five characters, so 5.25 prints as
					// 05.25.
					degrees = (int) System.Math.Floor(latitude);
					double decimalMinutes = (latitude - degrees) * 60;
					return degrees.ToString().PadLeft(2, '0') + Position.SymbolDegree + " "
						+ decimalMinutes.ToString("n2").PadLeft(5, '0') + Position.SymbolMinute + " " + hemisphere;
			}
		}

		public string LongitudeString()
		{
			return LongitudeString(this._format);
		}

		public string LongitudeString(Position.Format format)
		{
			double longitude = this._longitude;
			string hemisphere;

			if (longitude < 0) {
				longitude *= -1;
				hemisphere = "W";
			} else {
				hemisphere = "E";
			}

			int degrees;
			switch (format) {
				case Position.Format.DegreesMinutesSeconds:
					degrees = (int) System.Math.Floor(longitude);
					double m = (longitude - degrees) * 60;
					int minutes = (int) System.Math.Floor(m);
					int seconds = (int) ((m - minutes) * 60);
					// Longitude degrees pad to three digits (001), and decimal degrees to seven
					// characters (005.500).
					return degrees.ToString().PadLeft(3, '0') + Position.SymbolDegree 
						+ " " + minutes.ToString().PadLeft(2, '0') + Position.SymbolMinute + " " 
						+ seconds.ToString().PadLeft(2, '0') + Position.SymbolSecond + " " + hemisphere;

				case Position.Format.DecimalDegrees:
					return longitude.ToString("n3").PadLeft(7, '0') + Position.SymbolDegree + " " + hemisphere;

			default:
					degrees = (int) System.Math.Floor(longitude);
					double decimalMinutes = (longitude - degrees) * 60;
					return degrees.ToString().PadLeft(3, '0') + Position.SymbolDegree + " "
						+ decimalMinutes.ToString("n2").PadLeft(5, '0') + Position.SymbolMinute + " " + hemisphere;
			}
		}
		#endregion

		#region Public Static Methods

		/// <summary>
		/// Gives the nautical miles per minute of longitude at the mean latitude: Distance along
		/// that latitude is divided by the longitude span in minutes. For example, longitudes 0 and
		/// 1 at latitude 0 give 60 / 60 = 1. Equal longitudes give 0 / 0, which is NaN in double
		/// arithmetic.
		/// </summary>
		public static double LatitudeDistance(Position minimumPosition, Position maximumPosition)
		{
			double mid = (minimumPosition.Latitude + maximumPosition.Latitude) / 2;
			double seaMiles = Position.Distance(new Position(mid, minimumPosition.Longitude), new Position(mid, maximumPosition.Longitude));
			return seaMiles / ((maximumPosition.Longitude - minimumPosition.Longitude) * 60.0D);
		}

		/// <summary>
		/// Uses the spherical law of cosines. The Acos angle is in radians, and 10800/π turns it
		/// into minutes of arc, one nautical mile each. For example, latitude 0 to 1 on one
		/// meridian gives 1° = 60 nm. Identical points return 0 early, because rounding could push
		/// the Acos argument just above 1.
		/// </summary>
		public static double Distance(Position startPosition, Position endPosition)
		{
			if (startPosition.Latitude == endPosition.Latitude && startPosition.Longitude == endPosition.Longitude) {
				return 0;
			}

			double a = Math.DegreesToRadians(startPosition.Latitude);
			double b = Math.DegreesToRadians(endPosition.Latitude);
			double c = Math.DegreesToRadians(endPosition.Longitude - startPosition.Longitude);
			return (10800.0D / System.Math.PI) * System.Math.Acos(System.Math.Sin(a) * System.Math.Sin(b) + System.Math.Cos(a) * System.Math.Cos(b) * System.Math.Cos(c));
		}

		/// <summary>
		/// Returns the initial true bearing in whole degrees, truncated. Points on the same
		/// meridian skip the formula: the result is 0 when the end is further north and 180
		/// otherwise, including equal points.
		/// </summary>
		public static int Bearing(Position startPosition, Position endPosition)
		{
			if (startPosition.Longitude == endPosition.Longitude) {
				if (startPosition.Latitude < endPosition.Latitude) {
					return 0;
				} else {
					return 180;
				}
			}

			// Negating both longitudes only flips the sign of their difference, which the cosine
			// ignores, so this equals Distance(start, end).
			double distance = Position.Distance(new Position(startPosition.Latitude, startPosition.Longitude * -1), new Position(endPosition.Latitude, endPosition.Longitude * -1));
			// Solves the triangle for the angle at the start, using the distance as degrees of arc
			// (nm / 60). Acos gives 0 to 180; from (0,0) to (0,1) the numerator is 0, so b is 90.
			double b = Math.RadiansToDegrees(System.Math.Acos((System.Math.Sin(Math.DegreesToRadians(endPosition.Latitude)) - System.Math.Sin(Math.DegreesToRadians(startPosition.Latitude)) * System.Math.Cos(Math.DegreesToRadians(distance / 60.0D))) / (System.Math.Sin(Math.DegreesToRadians(distance / 60.0D)) * System.Math.Cos(Math.DegreesToRadians(startPosition.Latitude)))));
			// Acos cannot tell east from west, so a negative sine of the longitude difference
			// mirrors the angle: (0,0) to (0,-1) turns 90 into 270.
			if (System.Math.Sin(Math.DegreesToRadians(endPosition.Longitude - startPosition.Longitude)) < 0) {
				b = 360 - b;
			}

			return (int) b;
		}

		/// <summary>
		/// The bearing is in degrees and the distance in nautical miles. The result is valid but
		/// takes the default DegreesDecimalMinutes format, not this one's.
		/// </summary>
		public Position NewPosition(double bearing, double distance)
		{
			return new Position(this.NewLatitude(bearing, distance), this.NewLongitude(bearing, distance));
		}

		public static double TrueToMagnetic(double bearing, double variation)
		{
			// The result is wrapped once by 360: bearing 10 with variation 15 gives -5, which
			// becomes 355.
			double newBearing = bearing - variation;

			if (newBearing < 0) {
				newBearing += 360;
			} else if (newBearing >= 360) {
				newBearing -= 360;
			}

			return newBearing;
		}
		#endregion

		#region Private Instance Methods
		private double NewLatitude(double bearing, double distance)
		{
			if (distance == 0) {
				return _latitude;
			}

			double newLatitude = 0;

			// Due north or south moves 60 nm per degree, so 120 nm south from 50 gives 48. The
			// general path divides by Tan(brng / 2), which is 0 at bearings 0 and 360.
			if (bearing == 0 || bearing == 180 || bearing == 360) {
				if (bearing == 180) {
					newLatitude = _latitude - (distance / 60.0D);
				} else {
					newLatitude = _latitude + (distance / 60.0D);
				}
			} else {
				// l1 is the start colatitude and dist the arc in radians (1 nm = π/10800). x and y
				// are Napier's analogies, and l3 = (x − y)/2 is the longitude change, which
				// NewLongitude computes identically.
				double l1 = Math.DegreesToRadians(90 - _latitude);
				double dist = System.Math.PI * distance / 10800.0D;
				double brng = Math.DegreesToRadians(bearing);

				double x = 2.0D * System.Math.Atan(System.Math.Cos((l1 - dist) / 2.0D) / (System.Math.Cos((l1 + dist) / 2.0D) * System.Math.Tan(brng / 2.0D)));
				double y = 2.0D * System.Math.Atan(System.Math.Sin((l1 - dist) / 2.0D) / (System.Math.Sin((l1 + dist) / 2.0D) * System.Math.Tan(brng / 2.0D)));

				double l3 = (x - y) / 2.0D;

				double l5;

				// The sine rule yields the new colatitude, and colatitude − 90 is minus the
				// latitude. The branch sets the sign from the start, giving at least 0 for a start
				// on or north of the equator and at most 0 for a southern start.
				if (_latitude < 0) {
					l5 = (180 * System.Math.Asin(System.Math.Sin(dist) * System.Math.Sin(brng) / System.Math.Sin(l3))) / System.Math.PI - 90;
				} else {
					l5 = System.Math.Abs((180 * System.Math.Asin(System.Math.Sin(dist) * System.Math.Sin(brng) / System.Math.Sin(l3))) / System.Math.PI - 90);
				}

				newLatitude = l5;
			}

			// Values beyond ±90 are folded back: subtract 90 above, or take −(value + 180) below,
			// so −95 becomes −85.
			if (newLatitude > 90) {
				newLatitude = newLatitude - 90;
			} else if (newLatitude < -90) {
				newLatitude = -(newLatitude + 180);
			}

			return newLatitude;
		}

		private double NewLongitude(double bearing, double distance)
		{
			if (distance == 0) {
				return _longitude;
			}

			if (bearing == 0 || bearing == 180 || bearing == 360) {
				return _longitude;
			}

			double l1 = Math.DegreesToRadians(90 - _latitude);
			double dist = System.Math.PI * distance / 10800.0D;
			double brng = Math.DegreesToRadians(bearing);

			double x = 2.0D * System.Math.Atan(System.Math.Cos((l1 - dist) / 2.0D) / (System.Math.Cos((l1 + dist) / 2.0D) * System.Math.Tan(brng / 2.0D)));
			double y = 2.0D * System.Math.Atan(System.Math.Sin((l1 - dist) / 2.0D) / (System.Math.Sin((l1 + dist) / 2.0D) * System.Math.Tan(brng / 2.0D)));

			double l3 = (x - y) / 2.0D;

			// l3 is converted from radians to degrees and wrapped once into ±180, so 179 + 3 = 182
			// becomes −178.
			double l5 = _longitude + (l3 * 180) / System.Math.PI;

			if (l5 > 180) {
				l5 = l5 - 360;
			} else if (l5 < -180) {
				l5 = l5 + 360;
			}

			return l5;
		}
		#endregion
	}
}
