/*
 * Converts a latitude and longitude in degrees into an Ordnance Survey National Grid easting and
 * northing, and formats them as a grid reference. The constructor first rejects points outside a
 * rough box around Britain. HelTrans then moves the point from the WGS84 ellipsoid onto the Airy
 * 1830 ellipsoid using a scale change, three rotations and three translations. DoCalc projects the
 * result with transverse Mercator series about 49N 2W. Any failed check sets errorMessage, which
 * ToString returns in place of the reference; after an input failure the easting and northing stay
 * 0.
 */
using System;
using Brarira.Framework;

namespace Ixrinex.NavStation
{
	public class OSGB
	{
		/// <summary>
		/// Input coordinates in degrees, kept for the box check.
		/// </summary>
		double lati_;
		double longi_;
		private double northing;
		private double easting;
		/// <summary>
		/// Null until a check fails; once it is set, ToString returns it instead of a grid
		/// reference.
		/// </summary>
		private string errorMessage;
		public double Northing {get {return northing;}}
		public double Easting {get {return easting;}}

		// WGS84toOSGB constants

		const double scalechange = 0.0000204894;
		const double rz = -0.8421;
		const double ry = -0.2470;
		const double rx = -0.1502;
		/// <summary>
		/// Transform matrix: 1 plus the scale change on the diagonal, and off the diagonal rx, ry
		/// and rz times one shared factor, with the signs laid out as a small-angle rotation.
		/// </summary>
		const double r0c0 = 1.0 + scalechange;
		const double r0c1 = -rz * 0.000004848136811;
		const double r0c2 = ry * 0.000004848136811;
		const double r1c0 = rz * 0.000004848136811;
		const double r1c1 = 1.0 + scalechange;
		const double r1c2 = -rx * 0.000004848136811;
		const double r2c0 = -ry * 0.000004848136811;
		const double r2c1 = rx * 0.000004848136811;
		const double r2c2 = 1.0 + scalechange;
		// OSGB eliptic constants (Airy 1830)

		const double pi = 3.14159265350;
		const double NGa = 6377563.3960;
		const double NGb = 6356256.9100;

		// WGS84 eliptic constants

		const double WGS84a = 6378137.000;
		const double WGS84b = 6356752.314100;

		// Coordinate constants for OSGB

		const double NGFo = 0.9996012717;
		/// <summary>
		/// Projection origin in radians, plus the false easting and northing in metres that are
		/// added to the projected values.
		/// </summary>
		const double NGphiOrigin = 49 * pi / 180;        // 0.855....  49N
		const double NGlamdaOrigin = -(2 * pi / 180);    // -0.0349    2W
		const double NGeOrigin = 400000;
		const double NGnOrigin = -100000;

		// Pre-Calculate some values we will need later on.

		const double m_aSquared = NGa*NGa;
		const double m_bSquared = NGb*NGb;
		const double m_eSquared = (m_aSquared-m_bSquared)/m_aSquared;
		const double m_n = (NGa-NGb)/(NGa+NGb);
		const double m_nToTheTwo = m_n*m_n;
		const double m_nToTheThree = m_n*m_n*m_n;
		const double m_NGaNGFo = NGa*NGFo;
		const double m_NGbNGFo = NGb*NGFo;

		const double m_WGS84aSquared = WGS84a*WGS84a;
		const double m_WGS84bSquared = WGS84b*WGS84b;
		const double m_WGS84eSquared = (m_WGS84aSquared - m_WGS84bSquared)/m_WGS84aSquared;
		
		/// <summary>
		/// The calculation runs only if the input box check passes. The projected result is then
		/// checked against the grid extents, so a point can pass the first check and still end up
		/// with an error.
		/// </summary>
		public OSGB(double latitude, double longitude)
		{
			lati_ = latitude;
			longi_ = longitude;
			if (!InputValidation()) return;
			// Convert from degrees to radians
			double phi = lati_*pi/180;
			double lamda = longi_*pi/180;
			DoCalc(true,phi,lamda,0);
			if (!ValidateOSGB()) return;
		}

		public override string ToString()
		{
			if (errorMessage != null) return errorMessage;
			String OSGBstr;
			// Rounds to the nearest metre before splitting into square letters and digits.
			int intNorthing = (int) (Northing+0.5);
			int intEasting  = (int) (Easting+0.5);

			// Letters come from the 100 km square. Example: easting 530000 and northing 180000
			// give diffE 5 and diffN 13. Then l = (65/25)*5+72 = 82, plus 1 because diffE > 4,
			// plus 1 because it is at least 73, giving 84 ('T'). m = 0+65+15 = 80, plus 1, giving
			// 81 ('Q'). The result is TQ3000080000.
			int diffE = intEasting / 100000;
			int diffN = (int) (14 - intNorthing / 100000);
			int l = ((diffN*5 / 25) * 5 + 72);
			if (diffE > 4)
				l++;
			// Character code 73 is 'I', which this lettering skips, so every code from there
			// upward moves up by one.
			if (l >= 73)
				l++;
			int m = (diffE % 5 + 65);
			m = m + (diffN * 5 % 25);
			if (m >= 73)
				m++;

			OSGBstr = "";
			OSGBstr = OSGBstr + (char) l;
			OSGBstr = OSGBstr + (char) m;
			// The easting and northing within the square follow as five zero-padded digits each.
			OSGBstr = OSGBstr + (intEasting%100000).ToString("D5");
			OSGBstr = OSGBstr + (intNorthing%100000).ToString("D5");
			return OSGBstr;
		}

		/// <summary>
		/// Accepts 30 to 70 degrees latitude and -10 to 3 degrees longitude. The checks run in
		/// order, so only the first failing side is reported.
		/// </summary>
		private bool InputValidation()
		{
			if (lati_ < 30)
			{
				errorMessage = "Too far South!";
				return false;
			}
			if (lati_ > 70)
			{
				errorMessage = "Too far North!";
				return false;
			}
			if (longi_ < -10)
			{
				errorMessage = "Too far West!";
				return false;
			}
			if (longi_ > 3)
			{
				errorMessage = "Too far East!";
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Grid extents are 0 to 700000 m of easting and 0 to 1300000 m of northing. As with the
		/// input check, only the first failure is reported.
		/// </summary>
		private bool ValidateOSGB()
		{
			if (northing <0)
			{
				errorMessage = "Too far South!";
				return false;
			}
			if (northing >1300000)
			{
				errorMessage = "Too far North!";
				return false;
			}
			if (easting <0)
			{
				errorMessage = "Too far West!";
				return false;
			}
			if (easting >700000)
			{
				errorMessage = "Too far East!";
				return false;
			}
			return true;
		}
		
		// We need to deal with transforming the lat and long we are given on the GPS
		// to the datum of the the os chart.

		private void HelTrans(ref double phi, ref double lamda, ref double ElipsoidHeight)
		{

			// Geodetic to Cartesian on WGS84: v is the prime vertical radius of curvature at phi,
			// and x, y and z follow from v plus the height.
			double v = WGS84a/System.Math.Sqrt(1-m_WGS84eSquared*System.Math.Pow(System.Math.Sin(phi),2));

			double x = (v+ElipsoidHeight)*System.Math.Cos(phi)*System.Math.Cos(lamda);
			double y = (v+ElipsoidHeight)*System.Math.Cos(phi)*System.Math.Sin(lamda);
			double z = ((1-m_WGS84eSquared)*v+ElipsoidHeight)*System.Math.Sin(phi);

			// Rotates and scales with the matrix constants, then adds fixed translations in
			// metres.
			double temp_x = r0c0*x + r0c1*y + r0c2*z -446.448;
			double temp_y = r1c0*x + r1c1*y + r1c2*z +125.157;
			double temp_z = r2c0*x + r2c1*y + r2c2*z -542.060;

			// Back to geodetic on the Airy ellipsoid. Latitude is first estimated from z and the
			// horizontal distance p, then refined twice through the radius of curvature, with no
			// convergence loop. Longitude comes directly from atan2 of y and x.
			double p = System.Math.Sqrt(temp_x*temp_x+temp_y*temp_y);
			double sinFai = System.Math.Atan2(temp_z, p*(1-m_eSquared));
			double tempv = NGa / System.Math.Sqrt(1 - m_eSquared*System.Math.Pow(System.Math.Sin(sinFai),2));
			double noughtFai = System.Math.Atan2(temp_z+m_eSquared*tempv*System.Math.Sin(sinFai),p);
			double vnought = NGa / System.Math.Sqrt(1 - m_eSquared*System.Math.Pow(System.Math.Sin(noughtFai),2));
			phi = System.Math.Atan2(temp_z + m_eSquared*vnought*System.Math.Sin(noughtFai),p);
			lamda = System.Math.Atan2(temp_y,temp_x);
			// The height is written back through the ref argument, but DoCalc does not use it
			// afterwards.
			ElipsoidHeight = p/System.Math.Cos(phi)-vnought;
		}

		/// <summary>
		/// The constructor always passes true; false would project coordinates taken as already on
		/// the Airy datum.
		/// </summary>
		private void DoCalc(bool bApplyOSGB1936Transform, double phi, double lamda, double ElipsoidHeight)
		{
			if (bApplyOSGB1936Transform)
				HelTrans(ref phi,ref lamda,ref ElipsoidHeight);

			double sinPhi = System.Math.Sin(phi);
			double sin2Phi = sinPhi*sinPhi;

			double cosPhi = System.Math.Cos(phi);
			double cos3Phi = cosPhi*cosPhi*cosPhi;
			double cos5Phi = cosPhi*cosPhi*cos3Phi;

			double tanPhi = System.Math.Tan(phi);
			double tan2Phi = tanPhi*tanPhi;
			double tan4Phi = tan2Phi*tan2Phi;

			double initial1 = 1 - m_eSquared*sin2Phi;
			double initial2 = phi - NGphiOrigin;
			double initial3 = phi + NGphiOrigin;

			// v and p are radii of curvature scaled by the grid scale factor. p is a fixed
			// coefficient times (1 - e² sin²phi) to the power -1.5, and n is v/p minus 1.
			double v = m_NGaNGFo / System.Math.Sqrt(initial1);
			double p = 6332495.653389537 * System.Math.Pow(initial1,-1.5);

			double n = (m_NGaNGFo / System.Math.Sqrt(initial1)) / p -1;

			// The meridional arc from the origin latitude to phi, as a series in m_n. m is that
			// arc in metres plus the false northing.
			double ma =  (1 + m_n + (5.0/4)*m_nToTheTwo + (5.0/4)*m_nToTheThree)*(initial2);
			double mb = (3*m_n + 3*m_nToTheTwo + (21.0/8)*m_nToTheThree)* System.Math.Sin(initial2) * System.Math.Cos(initial3);
			double mc = ((15.0/8)*m_nToTheTwo + (15.0/8)*m_nToTheThree) * System.Math.Sin(2*initial2) * System.Math.Cos(2*initial3);
			double md = (35.0/24)*m_nToTheThree * System.Math.Sin(3*initial2) * System.Math.Cos(3*initial3);
			double m = m_NGbNGFo * (ma - mb + mc - md) + NGnOrigin;

			// Longitude difference from the central meridian. The northing is then a series in its
			// even powers and the easting a series in its odd powers.
			double initial4 = lamda - NGlamdaOrigin;
			double initial4a = initial4*initial4;
			double initial4b = initial4a*initial4a;
			northing = m + ((v/2) * sinPhi * cosPhi * initial4a) + ((v/24) * sinPhi * cos3Phi * (5 - tan2Phi + 9 * n)) * (initial4b) + ((v/720) * sinPhi * cos5Phi * (61- 58 * tan2Phi + tan4Phi)) * (initial4b) * (initial4a);
			easting = NGeOrigin + (v*(cosPhi)) * (initial4) + ((v/6) * (cos3Phi) * (v/p - tan2Phi)) * (initial4a)*(initial4) + ((v/120)*(cos5Phi))*(5 - 18*tan2Phi + tan4Phi + 14*n - 58*(tan2Phi*n)) * (initial4b)*(initial4);
		}

	}
}
