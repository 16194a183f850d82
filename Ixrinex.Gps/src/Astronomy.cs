/*
 * Computes an approximate moon phase from a calendar date, and sunrise and sunset for a position
 * and date. The public sunrise and sunset overloads default the time zone to 0.0 and add minutes
 * from the calc*UTC helpers to the date's midnight. Those helpers combine fractional-year angle,
 * equation of time, solar declination and hour angle in two passes, and the second pass uses the
 * first estimate's hour. Any exception yields DateTime.MinValue.
 */
using System;
using Math = Brarira.Framework.Math;

namespace Ixrinex.Gps
{
	public class Astronomy
	{
		public static double GetMoonPhase(DateTime moonDate)
		{
			int marchMonth;
			// (12 - Month) / 10 is integer division, so it is 1 only for January and February,
			// which count as months of the previous year.
			int marchYear = (int)(moonDate.Year - System.Math.Floor((double)((12 - moonDate.Month) / 10)));
			// Shifts months so March is 0, and January and February become 10 and 11.
			marchMonth = moonDate.Month + 9;
			if (marchMonth >= 12)
			{
				marchMonth -= 12;
			}
			int yearDays = (int)System.Math.Floor(365.25 * (marchYear + 4712));
			int monthDays = (int)System.Math.Floor(30.6 * marchMonth + 0.5);
			// For 2024: 2024 / 100 + 49 = 69, 69 * 0.75 = 51.75 floors to 51, and 51 - 38 = 13
			// days.
			int gregorianCorrection = (int)(System.Math.Floor(System.Math.Floor((double)(marchYear / 100 + 49)) * 0.75) - 38.0);
			int dayNumber = yearDays + monthDays + moonDate.Day + 59;
			// Only day numbers past 2299160 take the Gregorian correction.
			if (dayNumber > 2299160)
			{
				dayNumber -= gregorianCorrection;
			}
			// Counts synodic months of 29.530588853 days from a reference day number, and the
			// fractional part is the position in the cycle.
			double phase = (dayNumber - 2451550.1) / 29.530588853;
			phase -= System.Math.Floor(phase);
			if (phase < 0.0)
			{
				phase += 1.0;
			}
			return phase;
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
				double minutes = Astronomy.calcSunriseUTC(sunDate.DayOfYear, position);
				// Minutes are counted from midnight, so the time of day in sunDate is dropped.
				result = sunDate.Date.AddMinutes(minutes);
			}
			catch
			{
				return DateTime.MinValue;
			}
			// Subtracts timeZone hours, so 2.0 moves the result 120 minutes earlier.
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

		private static double calcSunriseUTC(int dayOfYear, Position position)
		{
			double gamma = Astronomy.calcGamma(dayOfYear, 0.0);
			double equationOfTime = Astronomy.calcEquationOfTime(gamma);
			double solarDec = Astronomy.calcSolarDec(gamma);
			double hourAngle = Astronomy.calcHourAngle(position.Latitude, solarDec, true);
			// Each degree of longitude is 4 minutes of time, and west-positive offsets come from
			// negating the longitude.
			double degreesFromNoon = -1.0 * position.Longitude - Math.RadiansToDegrees(hourAngle);
			double minutesFromNoon = degreesFromNoon * 4.0;
			// 720 is noon in minutes, corrected by the equation of time.
			double firstEstimate = 720.0 + minutesFromNoon - equationOfTime;
			// Refines using the first estimate converted to hours.
			gamma = Astronomy.calcGamma(dayOfYear, firstEstimate / 60.0);
			equationOfTime = Astronomy.calcEquationOfTime(gamma);
			solarDec = Astronomy.calcSolarDec(gamma);
			hourAngle = Astronomy.calcHourAngle(position.Latitude, solarDec, true);
			degreesFromNoon = -1.0 * position.Longitude - Math.RadiansToDegrees(hourAngle);
			minutesFromNoon = degreesFromNoon * 4.0;
			return 720.0 + minutesFromNoon - equationOfTime;
		}

		private static double calcSunsetUTC(int dayOfYear, Position position)
		{
			double gamma = Astronomy.calcGamma(dayOfYear + 1, 0.0);
			double equationOfTime = Astronomy.calcEquationOfTime(gamma);
			double solarDec = Astronomy.calcSolarDec(gamma);
			double hourAngle = Astronomy.calcHourAngle(position.Latitude, solarDec, false);
			double degreesFromNoon = -1.0 * position.Longitude - Math.RadiansToDegrees(hourAngle);
			double minutesFromNoon = degreesFromNoon * 4.0;
			double firstEstimate = 720.0 + minutesFromNoon - equationOfTime;
			gamma = Astronomy.calcGamma(dayOfYear, firstEstimate / 60.0);
			equationOfTime = Astronomy.calcEquationOfTime(gamma);
			solarDec = Astronomy.calcSolarDec(gamma);
			hourAngle = Astronomy.calcHourAngle(position.Latitude, solarDec, false);
			degreesFromNoon = -1.0 * position.Longitude - Math.RadiansToDegrees(hourAngle);
			minutesFromNoon = degreesFromNoon * 4.0;
			return 720.0 + minutesFromNoon - equationOfTime;
		}

		private static double calcHourAngle(double latitude, double solarDec, bool sunRise)
		{
			double latitudeRadians = Math.DegreesToRadians(latitude);
			// Zenith 90.833 degrees includes refraction and the solar disk. If the argument leaves
			// [-1, 1], Acos returns NaN, as in polar day or night.
			double hourAngle = System.Math.Acos(System.Math.Cos(Math.DegreesToRadians(90.833)) / (System.Math.Cos(latitudeRadians) * System.Math.Cos(solarDec)) - System.Math.Tan(latitudeRadians) * System.Math.Tan(solarDec));
			if (!sunRise)
			{
				// The negation makes the hour angle added after noon instead of before.
				hourAngle *= -1.0;
			}
			return hourAngle;
		}

		private static double calcGamma(int dayOfYear, double hour)
		{
			// The constant is 2π/365 radians per day, offset so hour 12 is the day's midpoint.
			return 0.01721420632103996 * ((dayOfYear - 1) + (hour - 12.0) / 24.0);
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
			// Integer division truncates: an hour angle of 90 degrees gives 180 / 15 = 12 hours.
			return (int)(2.0 * System.Math.Abs(Math.RadiansToDegrees(hourAngle))) / 15;
		}
	}
}
