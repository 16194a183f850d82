using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Brarira.Data;
using Ixrinex.NavStation;
using Xunit;

/// <summary>
/// NavStation tides: the harmonic method of NavStation's Tide over a database made from createdb.sql, the
/// port, its harmonics and the tidal angles brought in as Tools > Data > Import brings them.
/// </summary>
public class TideTests
{
	// Port 1, Tidetown, with its harmonics, and the settings that CalcTide reads.
	private static void ImportTidetown(Sql sql)
	{
		TestDatabase.Import(sql, "Port", "Id,Name,RegionId,Latitude,Longitude,TimeZone,StandardPort,Units,TidalDataTypeId",
			new object[] { 1, "Tidetown", 0, 50.8, -1.1, 0.0, true, "m", 1 });
		TestDatabase.Import(sql, "PortHarmonics", "PortId,TidalDataSourceId,HarmonicMeanLevel,HarmonicM2Phase,HarmonicM2Amplitude,HarmonicS2Phase,HarmonicS2Amplitude," +
			"HarmonicK1Phase,HarmonicK1Amplitude,HarmonicO1Phase,HarmonicO1Amplitude,ShallowWater4Phase,ShallowWater4Amplitude,ShallowWater6Phase,ShallowWater6Amplitude",
			new object[] { 1, 3, 2.9, 330, 1.5, 15, 0.5, 80, 0.08, 310, 0.07, 30, 0.01, 0, 0.0 });
		Brarira.Framework.Application.Company = "Ixrinex";
		Brarira.Framework.Application.Title = "NavStation Tests";
		Settings.NoDst = true;
		Settings.TideCalcInterval = 1;
		Settings.HeightUnits = Ixrinex.NavStation.Tide.UNITS_PORT;
	}

	[Fact]
	public void HighWaterFollowsFromHarmonicsAndTidalAngles()
	{
		Sql sql = TestDatabase.Create("TideTests");
		try
		{
			ImportTidetown(sql);
			// A past date, as an unregistered install computes only those. Imported twice: the
			// second INSERT fails on the key and the row is updated instead.
			for (int i = 0; i < 2; i++)
				TestDatabase.Import(sql, "TidalAngle", "Date,M2Amplitude,M2Phase,S2Amplitude,S2Phase,K1Amplitude,K1Phase,O1Amplitude,O1Phase",
					new object[] { new DateTime(2016, 6, 6), 334, 0.97, 0, 1.0, 90, 1.1, 245, 1.17 },
					new object[] { new DateTime(2016, 6, 7), 358, 0.97, 0, 1.0, 89, 1.1, 270, 1.17 });

			Ixrinex.NavStation.Tide tide = new Ixrinex.NavStation.Tide(new Port(1), new DateTime(2016, 6, 6));

			// By hand from the formulae of CalcTide: low water 1.14 m at 04:42, high water 4.84 m
			// at 11:03, so the 6-minute points marked are 04:42 and 11:00 or 11:06.
			TideHeight hw = null, lw = null;
			foreach (TideHeight height in tide.Heights)
			{
				if (height.IsHighWater && hw == null)
					hw = height;
				if (height.IsLowWater && lw == null)
					lw = height;
			}
			Assert.InRange((hw.Time - new DateTime(2016, 6, 6, 11, 3, 0)).TotalMinutes, -3.01, 3.01);
			Assert.Equal(4.84, hw.Height, 2);
			Assert.Equal(new DateTime(2016, 6, 6, 4, 42, 0), lw.Time);
			Assert.Equal(1.14, lw.Height, 2);
		}
		finally
		{
			sql.CloseDatabase();
		}
	}

	[Fact]
	public void ADayEndsAtTheHeightTheNextDayStartsWith()
	{
		Sql sql = TestDatabase.Create("TideTests");
		try
		{
			ImportTidetown(sql);
			// The daily factors (the Phase columns) change from day to day.
			TestDatabase.Import(sql, "TidalAngle", "Date,M2Amplitude,M2Phase,S2Amplitude,S2Phase,K1Amplitude,K1Phase,O1Amplitude,O1Phase",
				new object[] { new DateTime(2016, 6, 6), 334, 0.9, 0, 0.9, 90, 1.1, 245, 1.17 },
				new object[] { new DateTime(2016, 6, 7), 358, 1.1, 0, 1.1, 89, 1.1, 270, 1.17 },
				new object[] { new DateTime(2016, 6, 8), 22, 1.2, 0, 1.2, 88, 1.1, 295, 1.17 });

			Ixrinex.NavStation.Tide today = new Ixrinex.NavStation.Tide(new Port(1), new DateTime(2016, 6, 6));
			Ixrinex.NavStation.Tide tomorrow = new Ixrinex.NavStation.Tide(new Port(1), new DateTime(2016, 6, 7));

			// The last point of a day is midnight, the first point of the next.
			TideHeight midnight = (TideHeight)today.Heights[today.Heights.Count - 1];
			Assert.Equal(new DateTime(2016, 6, 7), midnight.Time);
			Assert.Equal(((TideHeight)tomorrow.Heights[0]).Height, midnight.Height, 2);
		}
		finally
		{
			sql.CloseDatabase();
		}
	}

	[Fact]
	public void TimeZoneWithHalfHourWestOfGreenwichShowsItsOwnHours()
	{
		ToolBar toolBar = new ToolBar();
		// Ports store the negated offset: 3.5 is UTC-3:30 (Newfoundland).
		Assert.Equal("UT -3:30", new Ixrinex.NavStation.Controls.Tide(ref toolBar).FormatTimeZone(3.5));
	}
}
