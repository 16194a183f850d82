using System;
using Math = Brarira.Framework.Math;

namespace Ixrinex.Gps
{
	public class Astronomy
	{
		/// <summary>
		/// Returns the fraction of the synodic month (0 to just under 1) elapsed at the given date,
		/// based on a day number counted from a reference new moon.
		/// </summary>
		public static double GetMoonPhase(DateTime moonDate)
		{
			int num;
			// Years start in March, so (12 - month) / 10 is 1 only for January and February, which
			// then belong to the previous year.
			int num2 = (int)((double)moonDate.Year - System.Math.Floor((double)((12 - moonDate.Month) / 10)));
			// Shifts months so March is 0 and February is 11.
			num = (int)(moonDate.Month + 9);
			if (num >= 12)
			{
				num -= 12;
			}
			int num3 = (int)System.Math.Floor(365.25 * (double)(num2 + 4712));
			int num4 = (int)System.Math.Floor(30.6 * (double)num + 0.5);
			int num5 = (int)(System.Math.Floor(System.Math.Floor((double)(num2 / 100 + 49)) * 0.75) - 38.0);
			int num6 = num3 + num4 + moonDate.Day + 59;
			// Gregorian century correction applies only to day numbers after the calendar
			// changeover.
			if (num6 > 2299160)
			{
				num6 -= num5;
			}
			// 29.530588853 is the mean synodic month in days.
			double num7 = ((double)num6 - 2451550.1) / 29.530588853;
			num7 -= System.Math.Floor(num7);
			if (num7 < 0.0)
			{
				num7 += 1.0;
			}
			return num7;
		}

		public static DateTime GetSunrise(Position position, DateTime sunDate)
		{
			return Astronomy.GetSunrise(position, sunDate, 0.0);
		}

		public static DateTime GetSunrise(Position position, DateTime sunDate, double timeZone)
		{
			DateTime result;
			try
			{
				// Polar day or night makes the hour angle NaN; AddMinutes then throws, and the
				// caller receives DateTime.MinValue.
				double minutes = Astronomy.calcSunriseUTC(sunDate.DayOfYear, position);
				result = sunDate.Date.AddMinutes(minutes);
			}
			catch
			{
				return DateTime.MinValue;
			}
			return result.AddMinutes(timeZone * -1.0 * 60.0);
		}

		public static DateTime GetSunset(Position position, DateTime sunDate)
		{
			return Astronomy.GetSunset(position, sunDate, 0.0);
		}

		public static DateTime GetSunset(Position position, DateTime sunDate, double timeZone)
		{
			DateTime result;
			try
			{
				double minutes = Astronomy.calcSunsetUTC(sunDate.DayOfYear, position);
				result = sunDate.Date.AddMinutes(minutes);
			}
			catch
			{
				return DateTime.MinValue;
			}
			return result.AddMinutes(timeZone * -1.0 * 60.0);
		}

		private static double calcSunriseUTC(int julianDay, Position position)
		{
			double gamma = Astronomy.calcGamma(julianDay, 0.0);
			double num = Astronomy.calcEquationOfTime(gamma);
			double solarDec = Astronomy.calcSolarDec(gamma);
			double num2 = Astronomy.calcHourAngle(position.Latitude, solarDec, true);
			// Four minutes of time per degree of longitude; 720 is noon in minutes after UTC
			// midnight.
			double num3 = -1.0 * position.Longitude - Math.RadiansToDegrees(num2);
			double num4 = num3 * 4.0;
			double num5 = 720.0 + num4 - num;
			// Second pass recomputes the sun's position at the first estimate's hour for better
			// accuracy.
			gamma = Astronomy.calcGamma(julianDay, num5 / 60.0);
			num = Astronomy.calcEquationOfTime(gamma);
			solarDec = Astronomy.calcSolarDec(gamma);
			num2 = Astronomy.calcHourAngle(position.Latitude, solarDec, true);
			num3 = -1.0 * position.Longitude - Math.RadiansToDegrees(num2);
			num4 = num3 * 4.0;
			return 720.0 + num4 - num;
		}

		private static double calcSunsetUTC(int julianDay, Position position)
		{
			double gamma = Astronomy.calcGamma(julianDay + 1, 0.0);
			double num = Astronomy.calcEquationOfTime(gamma);
			double solarDec = Astronomy.calcSolarDec(gamma);
			double num2 = Astronomy.calcHourAngle(position.Latitude, solarDec, false);
			double num3 = -1.0 * position.Longitude - Math.RadiansToDegrees(num2);
			double num4 = num3 * 4.0;
			double num5 = 720.0 + num4 - num;
			gamma = Astronomy.calcGamma(julianDay, num5 / 60.0);
			num = Astronomy.calcEquationOfTime(gamma);
			solarDec = Astronomy.calcSolarDec(gamma);
			num2 = Astronomy.calcHourAngle(position.Latitude, solarDec, false);
			num3 = -1.0 * position.Longitude - Math.RadiansToDegrees(num2);
			num4 = num3 * 4.0;
			return 720.0 + num4 - num;
		}

		private static double calcHourAngle(double latitude, double solarDec, bool sunRise)
		{
			double x = Math.DegreesToRadians(latitude);
			// 90.833 degrees zenith accounts for refraction and the solar disk's radius.
			double num = System.Math.Acos(System.Math.Cos(Math.DegreesToRadians(90.833)) / (System.Math.Cos(x) * System.Math.Cos(solarDec)) - System.Math.Tan(x) * System.Math.Tan(solarDec));
			if (!sunRise)
			{
				num *= -1.0;
			}
			return num;
		}

		private static double calcGamma(int julianDay, double hour)
		{
			// The constant is 2π/365, giving the fractional year in radians.
			return 0.01721420632103996 * ((double)(julianDay - 1) + (hour - 12.0) / 24.0);
		}

		private static double calcEquationOfTime(double gamma)
		{
			return 229.18 * ( 0.000075 + 0.001868 * System.Math.Cos(gamma) - 0.032077 * System.Math.Sin(gamma) - 0.014615 * System.Math.Cos(2.0 * gamma) - 0.040849 * System.Math.Sin(2.0 * gamma));
		}

		private static double calcSolarDec(double gamma)
		{
			return 0.006918 - 0.399912 * System.Math.Cos(gamma) + 0.070257 * System.Math.Sin(gamma) - 0.006758 * System.Math.Cos(2.0 * gamma) + 0.000907 * System.Math.Sin(2.0 * gamma) - 0.002697 * System.Math.Cos(3.0 * gamma) + 0.00148 * System.Math.Sin(3.0 * gamma);
		}

		private static int calcDayLength(double hourAngle)
		{
			// Hours of daylight: twice the hour angle in degrees, at 15 degrees per hour,
			// truncated; for example 90 degrees gives 12.
			return (int)(2.0 * System.Math.Abs(Math.RadiansToDegrees(hourAngle))) / 15;
		}
	}
}
