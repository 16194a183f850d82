using System;

namespace Ixrinex.Gps
{
	/// <summary>
	/// An abstract class representing a coordinate system.
	/// </summary>
	public abstract class CoordinateSystem
	{
		/// <summary>
		/// The type of this coordinate.
		/// </summary>
		protected CoordinateType _type;

		/// <summary>
		/// The measurement indicating a position North (or South if 
		/// negative) of the equator.
		/// </summary>
		protected double _northing = 0.0d;

		/// <summary>
		/// The measurement indicating a position East (or West if negative) 
		/// of the Greenwich Meridian.
		/// </summary>
		protected double _easting = 0.0d;

		/// <summary>
		/// The number of degrees North (or South if negative) of the
		/// equator.
		/// </summary>
		protected double _latitude = 0.0d;

		/// <summary>
		/// The number of degrees East (or West if negative) of the
		/// Greenwich Meridian.
		/// </summary>
		protected double _longitude = 0.0d;

		/// <summary>
        /// Gets the type of this coordinate.
		/// </summary>
        /// <value>The coordinate type.</value>
		public CoordinateType Type
		{
			get { return _type; }
		}

		/// <summary>
		/// The measurement indicating a position North (or South if 
		/// negative) of the equator.
		/// </summary>
		public int Northing
		{
			// The cast truncates toward zero rather than rounding, so 12345.9 reads as 12345. The
			// reference string rounds instead, so the two can differ by one.
			get { return (int) _northing;}
		}

		/// <summary>
		/// The measurement indicating a position East (or West if negative) 
		/// of the Greenwich Meridian.
		/// </summary>
		public int Easting
		{
			// Like Northing, this is truncated rather than rounded.
			get { return (int) _easting; }
		}

		/// <summary>
		/// The number of degrees North (or South if negative) of the
		/// equator.
		/// </summary>
		public double Latitude
		{
			get { return _latitude; }
		}

		/// <summary>
		/// The number of degrees East (or West if negative) of the
		/// Greenwich Meridian.
		/// </summary>
		public double Longitude
		{
			get { return _longitude; }
		}

		/// <summary>
        /// Gets the position.
		/// </summary>
        /// <value>The position.</value>
		public Position Position
		{
			// A new Position is created on every read, built from the stored latitude and
			// longitude. These are zero when no conversion set them.
			get { return new Position( _latitude, _longitude ); }
		}
	}
}
