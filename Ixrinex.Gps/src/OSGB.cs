using System;
using Math = Brarira.Framework.Math;

namespace Ixrinex.Gps
{
	/// <summary>
	/// Provides conversion between OSGB and Latitude/Longitude, and vice-versa.
	/// </summary>
	public class OSGB: CoordinateSystem
	{
		#region Private Fields

		/// <summary>
		/// This is empty when construction rejected the position, and ToString returns it as given.
		/// </summary>
		private string _reference;

		#endregion Private Fields

		#region Constructor.

		/// <summary>
		/// Construct an OSGB object using a ten-figure grid reference string.
		/// </summary>
		/// <param name="reference">
		/// A ten-figure grid reference string.
		/// </param>
		public OSGB( string reference )
		{
			// The type tag is set only by this constructor. The other constructors keep the
			// default value of CoordinateType.
			_type = CoordinateType.Utm;
			_reference = reference;

			// This throws when the reference is too short, empty or null. The _easting and
			// _northing are filled as a side effect.
			ConvertOSGBToLatLong();
		}

		/// <summary>
		/// Construct an OSGB object using a Latitude and Longitude.
		/// </summary>
		/// <param name="latitude">The Latitude in decimal degrees.</param>
		/// <param name="longitude">The Longitude in decimal degrees.</param>
		public OSGB( double latitude, double longitude )
		{
			_latitude = latitude;
			_longitude = longitude;

			try
			{
				// A position outside the rough latitude and longitude box gives an empty reference
				// instead of throwing. Easting, northing, latitude and longitude keep their
				// assigned values.
				ValidateLatLong();
			}
			catch( ApplicationException )
			{
				_reference = string.Empty;
				return;
			}

			ConvertLatLongToOSGB();
			
			try
			{
				// This catches positions that pass the latitude and longitude box but project
				// outside the grid.
				ValidateOSGB();
			}
			catch( ApplicationException )
			{
				_reference = string.Empty;
				return;
			}

			ConvertToReference();
		}

		/// <summary>
		/// Construct an OSGB object using an easting and northing.
		/// </summary>
		/// <param name="easting">An easting.</param>
		/// <param name="northing">A northing.</param>
		public OSGB( int easting, int northing )
		{
			_easting = easting;
			_northing = northing;

			try
			{
				// An out-of-range grid position gives an empty reference, and latitude and
				// longitude are left at zero.
				ValidateOSGB();
			}
			catch( ApplicationException )
			{
				_reference = string.Empty;
				return;
			}

			// The reference must be built first, because the reverse conversion parses it.
			ConvertToReference();
			ConvertOSGBToLatLong();
		}

		#endregion Constructor.

		#region Public Methods

		/// <summary>
		/// Returns the most accurate grid reference which this object describes.
		/// </summary>
		/// <returns>A ten-figure grid reference string.</returns>
		public override string ToString()
		{
			return _reference;
		}

		/// <summary>
		/// Add an offset to the easting and northing of this object, returning
		/// a new object with a different grid reference.
		/// </summary>
		/// <param name="easting">Add this to the easting.</param>
		/// <param name="northing">Add this to the northing.</param>
		/// <returns>A new object with offset easting/northing.</returns>
		public OSGB Add( double easting, double northing )
		{
			// Adding in double before truncating keeps offsets under a metre from being lost
			// individually.
			easting += _easting;
			northing += _northing;

			// The cast truncates toward zero, so fractional offsets are dropped after adding.
			return new OSGB( (int)easting, (int)northing );
		}

		#endregion Public Methods

		#region Private Validation Methods

		/// <summary>
		/// Throw an exception if the Latitude and Longitude are just too
		/// far out of range.
		/// </summary>
		private void ValidateLatLong()
		{
			if( _latitude < 30 )
				throw new ApplicationException( "Too far South!" );
			if( _latitude > 70 )
				throw new ApplicationException( "Too far North!" );
			if( _longitude < -10 )
				throw new ApplicationException( "Too far West!" );
			if( _longitude > 3 )
				throw new ApplicationException( "Too far East!" );
		}

		/// <summary>
		/// Throw an exception if the Easting and Northing are just too
		/// far out of range.
		/// </summary>
		private void ValidateOSGB()
		{
			// The bounds are in metres and cover the lettered 100 km squares of the grid.
			if( _northing < 0 )
			   throw new ApplicationException( "Too far South!" );
			if( _northing > 1300000 )
				throw new ApplicationException( "Too far North!" );
			if( _easting < 0 )
				throw new ApplicationException( "Too far West!" );
			if( _easting > 700000 )
				throw new ApplicationException( "Too far East!" );
		}

		#endregion Private Validation Methods

		#region Private Datum Converstion Methods

		/// <summary>
		/// 2.5 Conversion from WGS84
		/// The ETRS89 ellipsoid is effectively consistent with the WGS84 ellipsoid 
		/// to the accuracy of the transformation. Hence heights above the WGS84 
		/// ellipsoid can be assumed to be the same as heights above the ETRS89 
		/// ellipsoid. To convert from WGS84 to OSGB36, three simple steps are required:
		/// Convert the (phi, lambda, h) system to a Cartesian (x, y, z) system using 
		/// the WGS84 ellipsoid parameters.
		/// Carry out an origin shift using the above values to arrive at Cartesian 
		/// coordinates based on the OSGB36 ellipsoid origin.
		/// Convert the OSGB36 Cartesian coordinates to OSGB36 ellipsoidal coordinates 
		/// (phi, lambda, h), as described earlier.
		/// </summary>
		private void ConvertToOSGBDatum( ref double latitude, ref double longitude )
		{
			ConvertDatum( -1, ref latitude, ref longitude);
		}

		/// <summary>
		/// 2.6 Conversion to WGS84
		/// The inverse of the transformation from WGS84 to OSGB36 is achieved by 
		/// reversing the signs in the parameter shifts in the above process:
		/// Convert the (phi, lambda, h) system to a Cartesian (x, y, z) OSGB36 
		/// coordinate system using the OSGB36 ellipsoid parameters.
		/// Carry out an origin shift using the above values to arrive at Cartesian 
		/// coordinates based on the ETRS89 ellipsoid origin.
		/// Convert the ETRS89 Cartesian coordinates to ETRS89 ellipsoidal coordinates 
		/// (phi, lambda, h), as described earlier.
		/// </summary>
		private void ConvertFromOSGBDatum( ref double latitude, ref double longitude )
		{
			ConvertDatum( +1, ref latitude, ref longitude );
		}

		/// <summary>
		/// Change the latitude and longitude system to OSGB or to WGS84.
		/// </summary>
		/// <param name="multiplier">
		/// +1 to convert from OSGB to WGS84, -1 to convert from WGS84 to OSGB.
		/// </param>
		private void ConvertDatum( int multiplier, ref double latitude, ref double longitude )
		{
			// One routine serves both directions. Every shift parameter flips sign with the
			// multiplier, so a round trip roughly cancels.
			double osgbScale = 1.1960023e-05 * multiplier;
			double osgbEllipsoidTranslation = 573.604 * multiplier;
			double osgbGlobalXTranslation = 375 * multiplier;
			double osgbGlobalYTranslation = -111 * multiplier;
			double osgbGlobalZTranslation = 431 * multiplier;

			// These are the semi-major axis and flattening of the source ellipsoid, adjusted by
			// the difference to the target ellipsoid.
			double mapM = 6378137 - osgbEllipsoidTranslation;
			double mapE2 = 0.0033528106647474805 - osgbScale;
			double mapEp2 = 2 * mapE2 - mapE2 * mapE2;

			double mapPhi = Math.DegreesToRadians( latitude );
			double mapLambda = Math.DegreesToRadians( longitude );

			double mapSinphi = System.Math.Sin( mapPhi );
			double mapSinLambda = System.Math.Sin( mapLambda );
			double mapCosphi = System.Math.Cos( mapPhi );
			double mapCosLambda = System.Math.Cos( mapLambda );

			// Radii of curvature in the prime vertical and in the meridian.
			double mapTempB = mapM / 
				System.Math.Sqrt( 1 - mapEp2 * System.Math.Pow( mapSinphi, 2 ) );
			double mapTempM = mapM * ( 1 - mapEp2) / 
				System.Math.Pow( 1 - mapEp2 * System.Math.Pow( mapSinphi, 2), 1.5 );

			double mapTempX = -osgbGlobalXTranslation * mapSinphi * mapCosLambda 
				- osgbGlobalYTranslation * mapSinphi * mapSinLambda + osgbGlobalZTranslation * mapCosphi;

			double mapTempZ = osgbEllipsoidTranslation * ( mapTempB * mapEp2 * mapSinphi * mapCosphi ) / mapM;

			double mapTempR = osgbScale 
				* ( mapTempM / ( 1 - mapE2 ) + mapTempB * ( 1 - mapE2) ) 
				* mapSinphi * mapCosphi;

			// mapMu is the latitude shift in radians and is added to phi before converting back to
			// degrees.
			double mapMu = ( mapTempX + mapTempZ + mapTempR ) / mapTempM;

			latitude = Math.RadiansToDegrees( mapPhi + mapMu );

			double mapv = ( - osgbGlobalXTranslation * mapSinLambda + osgbGlobalYTranslation * mapCosLambda ) / ( mapTempB * mapCosphi );
		
			longitude = Math.RadiansToDegrees( mapLambda + mapv );
		}

		#endregion Private Datum Converstion Methods

		#region Private Conversion Methods

		/// <summary>
		/// Converts the current values of the Latitude and Longitude
		/// properties, and sets the Easting and Northing properties 
		/// accordingly.
		/// </summary>
		private void ConvertLatLongToOSGB()
		{
			double latitude = _latitude;
			double longitude = _longitude;

			ConvertToOSGBDatum( ref latitude, ref longitude );
			ConvertLatLongToOSGB( latitude, longitude, out _easting, out _northing );
		}

		/// <summary>
		/// Converts an OSGB Latitude and Longitude into an Easting and Northing.
		/// </summary>
		/// <param name="latitude">The latitude in decimal degrees.</param>
		/// <param name="longitude">The longitude in decimal degrees.</param>
		/// <param name="easting">Gets the easting.</param>
		/// <param name="northing">Gets the northing.</param>
		private void ConvertLatLongToOSGB( double latitude, double longitude, out double easting, out double northing )
		{
			// These are squared semi-axes of the national ellipsoid, so mapN is its eccentricity
			// squared rather than an n ratio.
			double mapA2 = 4.067331486999905e+13;
			double mapB2 = 4.040200190592275e+13;
			
			double mapN = ( mapA2 - mapB2 ) / mapA2;
			
			double mapN2 = mapN * mapN;
			double mapN3 = mapN * mapN2;
			
			double mapF2 = ( mapA2 - mapB2 ) / mapB2;
			
			double mapTemp1 = 1 + 3.0 / 4 * mapN + 45.0 / 64 * mapN2 + 35.0 / 512 * mapN3;
			double mapTemp2 = 3.0 / 4 * mapN + 15.0 / 16 * mapN2 + 525.0 / 512 * mapN3;
			double mapTemp3 = 15.0 / 64 * mapN2 + 105.0 / 256 * mapN3;
			
			// The longitude is measured from the grid's central meridian at 2 degrees West.
			double mapLambda = Math.DegreesToRadians( longitude + 2 );
			double mapPhi = Math.DegreesToRadians( latitude );
			
			double mapTanPhi = System.Math.Tan( mapPhi );
			double mapTan2Phi = mapTanPhi*mapTanPhi;
			
			double mapEta = mapLambda * System.Math.Cos( mapPhi );
			double mapEta2 = mapEta * mapEta;
			
			double mapLambda3 = System.Math.Cos( mapPhi );
			mapLambda3 = mapLambda3*mapLambda3 * mapF2;
			
			// Have to use radians here because Math.Sin expects radians!
			double mapSinPhi = System.Math.Sin( mapPhi );
			
			mapSinPhi = System.Math.Sqrt( 1 - mapN * mapSinPhi * mapSinPhi );
			mapSinPhi = 6377563.396/mapSinPhi;
			
			double mapU5 = ( 61 - mapTan2Phi*( 479-179*mapTan2Phi+mapTan2Phi*mapTan2Phi ) ) / 5040;
			double mapU4 = ( 5-mapTan2Phi*( 18-mapTan2Phi )+mapLambda3*( 14-58*mapTan2Phi ) ) / 120;
			double mapU3 = ( 1-mapTan2Phi+mapLambda3 ) / 6;
			
			// The scale factor on the central meridian is applied to the radius of curvature.
			double mapTempA = 0.9996012717*mapSinPhi;
			double mapTempEtaSum = mapTempA * mapEta * ( 1+ mapEta2*( mapU3 + mapEta2*( mapU4 + mapU5*mapEta2 ) ) );
			
			// The false easting and northing move the true origin, which is 400 km east and the
			// value given here to the north, onto the grid.
			easting = mapTempEtaSum + 400000;
			
			double mapU2 = 0.5 * mapTempA * mapTanPhi;
			double mapU1 = ( 5-mapTan2Phi+mapLambda3*( 9+4*mapLambda3 ) ) / 12;
			double mapU0 = ( 61-mapTan2Phi*( 58-mapTan2Phi )+mapLambda3 *( 270-330*mapTan2Phi ) ) / 360;
			
			double mapTempE2 = 6377563.396 * ( 1 - mapN )*( mapTemp1 * mapPhi - 0.5 * mapTemp2 * System.Math.Sin( 2 * mapPhi ) + 0.25 * mapTemp3 * System.Math.Sin( 4 * mapPhi ) );
			double mapTempN = 0.9996012717 * mapTempE2 + mapU2 * mapEta2 * ( 1 + mapEta2 * ( mapU1 + mapU0 * mapEta2 ) );
			
			northing = mapTempN - 5527063;
		}

		private void ConvertOSGBToLatLong()
		{
			int e=0, n=0;
			string letters;
			int letterIndex;
			double latitude, longitude, trialEasting, trialNorthing;
			int iterations;
			double deltaLat, eastingError, northingError;

						
			// Only the first letter is read here. A letter outside S, T, N, O, H and J leaves the
			// 500 km square at the origin rather than failing.
			switch( _reference.ToUpper().Substring( 0, 1 ) )
			{
				case "S":
					e = 0;
					n = 0;
					break;
				case "T":
					e = 1;
					n = 0;
					break;
				case "N":
					e = 0;
					n = 1;
					break;
				case "O":
					e = 1;
					n = 1;
					break;
				case "H":
					e = 0;
					n = 2;
					break;
				case "J":
					e = 1;
					n = 2;
					break;
			}

			_easting = e * 500000;
			_northing = n * 500000;
			// This is the 5x5 letter grid without I, listed from the bottom row up. The index
			// modulo 5 gives the 100 km column, and the index divided by 5 gives the row. For
			// example, "T" at index 8 is column 3, row 1.
			letters = "VWXYZQRSTULMNOPFGHJKABCDE";
			letterIndex = letters.IndexOf( _reference.ToUpper().Substring( 1, 1 ) );
			
			// If the second letter is unknown, the method returns with only the 500 km offset set
			// and leaves latitude and longitude untouched.
			if( letterIndex == -1 )
				return;

			_easting += ( letterIndex % 5 )*100000;
			_northing += ( letterIndex / 5 )*100000;

			// Add on the last two values.
			_easting += Double.Parse( _reference.Substring( 2, 5 ) );
			// This expects exactly five easting digits followed by five northing digits, so the
			// reference is twelve characters. A shorter string throws from Substring, and
			// non-digits throw from Double.Parse.
			_northing += Double.Parse( _reference.Substring( 7, 5 ) );
			
			// Work out how many degrees in one meter
			deltaLat = 1 / Math.DegreesToRadians( 6377563.396 );
			// The iteration starts from a fixed point near the middle of the grid. Each pass runs
			// the forward projection and nudges the estimate by the metre error.
			latitude = 52;
			longitude = -3;
			
			iterations = 0;
			eastingError = 999999;
			northingError = 999999;
			trialEasting = 0;
			trialNorthing = 0;

			// The loop stops once the combined easting and northing error is within 1 metre, or
			// after 20 passes. After 20 passes the last estimate is kept even if it has not
			// converged.
			while( ( System.Math.Abs( eastingError ) + System.Math.Abs( northingError ) ) > 1 && iterations < 20 )
			{
				#region Run through the Reverse Conversion.

				ConvertLatLongToOSGB( latitude, longitude, out trialEasting, out trialNorthing );

				// Northing error corrects latitude, and easting error corrects longitude scaled by
				// 1/cos(latitude).
				eastingError = _easting - trialEasting;
				northingError = _northing - trialNorthing;

				#endregion Run through the Reverse Conversion.

				// Get the new estimates from the difference.
				latitude = latitude + northingError * deltaLat;
				longitude = longitude + eastingError * deltaLat / System.Math.Cos( Math.DegreesToRadians( latitude ) );
				iterations = iterations + 1;
			}

			// The iteration solves in the national datum, so the result is shifted to the
			// satellite datum only at the end.
			ConvertFromOSGBDatum( ref latitude, ref longitude );
			_latitude = latitude;
			_longitude = longitude;
		}

		private void ConvertToReference()
		{
			int rowFromTop,column,firstLetter,secondLetter;
			int e, n;

			// Easting and northing are rounded to whole metres, so the reference uses the same
			// values as its digits.
			e = (int)( _easting + 0.5 );
			n = (int)( _northing + 0.5 );
			
			// Get 100km grid reference
			column = e / 100000;
			// Rows are counted from the top of the letter grid. For example, n = 180000 gives rowFromTop =
			// 13.
			rowFromTop = 14 - n / 100000;
			// 72 is 'H'. Each band of five rows moves the first letter down five places, and an
			// easting of 500 km or more moves it one place right. For example, e = 250000 and n =
			// 180000 give 'S'.
			firstLetter = 72 + ( ( rowFromTop  *5 ) / 25 ) *5;
			if ( column > 4 )
				firstLetter ++;

			// Letters from 'I' onward shift by one so that 'I' is never produced. The same rule
			// applies to the second letter.
			if ( firstLetter >= 73 )
				firstLetter ++;
			    // have to avoid using the letter I 
	
			secondLetter = ( column % 5 ) + 65 + ( ( rowFromTop * 5 ) % 25 );
			if ( secondLetter >= 73 )
				secondLetter ++;
			// have to avoid using the letter I 
	
			// OSGB Reference
			_reference = ((char)firstLetter).ToString() + ((char)secondLetter).ToString() 
				+ ( e % 100000 ).ToString( "D5" ) + ( n % 100000 ).ToString( "D5" );
		}
		#endregion Private Conversion Methods
	}
}
