/*
 * Converts angles between radians and degrees using the ratio of 180 to pi.
 */
using System;

namespace Brarira.Framework
{
	public class Math
	{
		public static double RadiansToDegrees(double radians)
		{
			return (radians * 180.0) / System.Math.PI;
		}

		public static double DegreesToRadians(double degrees)
		{
			return (degrees * System.Math.PI) / 180.0;
		}
	}
}
