using System;
using System.Collections.Generic;
using System.Reflection;
using Ixrinex.Gps;
using Xunit;

/// <summary>
/// Ixrinex.Gps jobs: a batch of NMEA sentences, as the reader thread hands it on, becomes a fix and
/// the satellites in view; a WGS-84 position converts to the Ordnance Survey grid and back.
/// </summary>
public class GpsTests
{
	/// <summary>Runs one batch through Nmea's parser, as its reader thread does after each read.</summary>
	static Nmea Parse(params string[] sentences)
	{
		Nmea gps = new Nmea();
		typeof(Nmea).GetMethod("ProcessSentences", BindingFlags.NonPublic | BindingFlags.Instance)
			.Invoke(gps, new object[] { new List<string>(sentences) });
		return gps;
	}

	[Fact]
	public void SentencesGiveTheFixAndTheSatellitesInView()
	{
		Nmea gps = Parse(
			"$GPRMC,101530.00,A,5039.6612,N,00135.4834,W,5.2,231.5,140624,2.1,W,A*37",
			"$GPGGA,101530.00,5039.6612,N,00135.4834,W,1,07,1.2,12.3,M,47.1,M,,*4E",
			"$GPGSV,2,1,07,05,62,101,44,12,35,284,38,15,12,043,21,18,48,172,40*7A",
			"$GPGSV,2,2,07,20,05,330,,24,71,228,46,29,22,061,33*4F");

		Assert.Equal(ReceiverStatus.OK, gps.Status);
		Assert.Equal(50.66102, gps.Position.Latitude, 5);
		Assert.Equal(-1.59139, gps.Position.Longitude, 5);
		Assert.Equal(new DateTime(2024, 6, 14, 10, 15, 30), gps.UtcTimeOfFix);
		Assert.Equal(5.2, gps.SpeedOverGround);
		Assert.Equal(231.5, gps.CourseMadeGood);
		Assert.Equal(12.3, gps.Altitude);
		Assert.Equal(7, gps.Satellites.Count);
		Assert.Contains(gps.Satellites, s => s.Number == 24 && s.Elevation == 71 && s.Azimuth == 228 && s.Strength == 46);
	}

	[Fact]
	public void PdopIsReadWithADotWhereTheCultureHasAComma()
	{
		System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
		FieldInfo separator = typeof(Nmea).GetField("_decimalSeparator", BindingFlags.NonPublic | BindingFlags.Static);
		object dot = separator.GetValue(null);
		// As on a device whose culture, when Nmea first loaded, wrote decimals with a comma.
		System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
		separator.SetValue(null, ",");
		try
		{
			Assert.Equal(1.8, Parse("$GPGSA,A,3,05,12,18,24,29,,,,,,,,1.8,1.2,1.3*38").DOP);
		}
		finally
		{
			System.Threading.Thread.CurrentThread.CurrentCulture = culture;
			separator.SetValue(null, dot);
		}
	}

	[Fact]
	public void SentenceWithABadChecksumIsIgnored()
	{
		// The later sentence is parsed first, but its checksum (26 would be right) does not match.
		Nmea gps = Parse(
			"$GPRMC,101530.00,A,5039.6612,N,00135.4834,W,5.2,231.5,140624,2.1,W,A*37",
			"$GPRMC,101531.00,A,4807.0380,N,01131.0000,E,5.2,231.5,140624,2.1,W,A*27");

		Assert.Equal(50.66102, gps.Latitude, 5);
	}

	[Fact]
	public void PositionConvertsToTheOrdnanceSurveyGridAndBack()
	{
		// Ben Nevis summit: WGS-84 56.796891 N 5.003675 W is NN 16667 71286 on the national grid
		// (OSGB36 through the published seven-parameter datum shift). The library's
		// three-parameter shift is good to about 15 m.
		OSGB grid = new Position(56.796891, -5.003675).OSGB;
		Assert.InRange(grid.Easting, 216667 - 15, 216667 + 15);
		Assert.InRange(grid.Northing, 771286 - 15, 771286 + 15);
		Assert.StartsWith("NN166", grid.ToString());

		Position back = new OSGB("NN1666771286").Position;
		Assert.InRange(back.Latitude, 56.796891 - 0.0002, 56.796891 + 0.0002);
		Assert.InRange(back.Longitude, -5.003675 - 0.0003, -5.003675 + 0.0003);
	}
}
