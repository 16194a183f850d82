using System;
using System.Drawing;

namespace Ixrinex.Gps
{
	/// <summary>
	/// One satellite in view, as reported by a GSV sentence: PRN number, elevation and azimuth in
	/// degrees, and signal strength (SNR, dB).
	/// </summary>
	public class Satellite
	{
		public int Number;
		public int Elevation;
		public int Azimuth;
		public int Strength;

		public Satellite()
		{
		}

		/// <summary>
		/// The colour the satellite is drawn in, by signal strength: gray when it is not heard,
		/// then red, orange and green as the signal gets stronger.
		/// </summary>
		public Color Color
		{
			get
			{
				if (Strength <= 0) return Color.Gray;
				if (Strength < 25) return Color.Red;
				if (Strength < 35) return Color.Orange;
				return Color.Green;
			}
		}

		/// <summary>
		/// Gives the point of this satellite on a sky plot of the given radius whose centre is at
		/// (radius, radius): the zenith at the centre, the horizon on the circle, north up and
		/// azimuth clockwise. Example: elevation 0 and azimuth 90 with radius 50 gives (100, 50).
		/// </summary>
		public void GetCoordinates(int radius, ref int x, ref int y)
		{
			double distance = radius * (90 - Elevation) / 90.0;
			double azimuth = Azimuth * System.Math.PI / 180;
			x = radius + (int)System.Math.Round(distance * System.Math.Sin(azimuth));
			y = radius - (int)System.Math.Round(distance * System.Math.Cos(azimuth));
		}
	}
}
