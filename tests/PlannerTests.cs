/*
 * Checks PassagePlan over a database whose only tidal stream data is one diamond on the SOLENT
 * chart, loaded in the constructor through TestDatabase.Import. Stream rates come from Rate, so a
 * test can work out the expected set on its own and compare it with the plan's course to steer.
 * Plan builds legs along latitude 50.7 between the given longitudes, and the tests call Calculate
 * and then read courses, leg times, track distances and refusal messages. The Settings values are
 * static and are set in the constructor before any plan is calculated. The last test runs the
 * program's own start against this database as far as the planner's selection page.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Brarira.Data;
using Ixrinex.NavStation;
using Xunit;

/// <summary>
/// NavStation passage planner: PassagePlan over a database made from createdb.sql holding a
/// standard port with harmonics, tidal angles, a chart and a tidal diamond whose stream sets north
/// at a rate that is least an hour after HW.
/// </summary>
public class PlannerTests : IDisposable
{
	private readonly Sql _sql;

	/// <summary>
	/// All streams run north with a rate in knots that is least at hour 1: hour 1 gives 1 + 0 + 0.1
	/// = 1.1, hour 0 gives 1.3, hour -6 gives 1 + 2.1 - 0.6 = 2.5, and hour 6 gives 3.1.
	/// </summary>
	private static double Rate(int hour)
	{
		return 1 + 0.3 * Math.Abs(hour - 1) + 0.1 * hour;
	}

	public PlannerTests()
	{
		_sql = TestDatabase.Create("PlannerTests");
		TestDatabase.Import(_sql, "Port", "Id,Name,RegionId,Latitude,Longitude,TimeZone,StandardPort,Units,TidalDataTypeId",
			new object[] { 1, "Tidetown", 0, 50.8, -1.1, 0.0, true, "m", 1 });
		TestDatabase.Import(_sql, "PortHarmonics", "PortId,TidalDataSourceId,HarmonicMeanLevel,HarmonicM2Phase,HarmonicM2Amplitude,HarmonicS2Phase,HarmonicS2Amplitude," +
			"HarmonicK1Phase,HarmonicK1Amplitude,HarmonicO1Phase,HarmonicO1Amplitude,ShallowWater4Phase,ShallowWater4Amplitude,ShallowWater6Phase,ShallowWater6Amplitude",
			new object[] { 1, 3, 2.9, 330, 1.5, 15, 0.5, 80, 0.08, 310, 0.07, 30, 0.01, 0, 0.0 });
		// Angle rows for the day the plans depart and for the day after it.
		TestDatabase.Import(_sql, "TidalAngle", "Date,M2Amplitude,M2Phase,S2Amplitude,S2Phase,K1Amplitude,K1Phase,O1Amplitude,O1Phase",
			new object[] { new DateTime(2026, 6, 6), 334, 0.97, 0, 1.0, 90, 1.1, 245, 1.17 },
			new object[] { new DateTime(2026, 6, 7), 358, 0.97, 0, 1.0, 89, 1.1, 270, 1.17 });
		// SOLENT encloses every leg built by Plan (longitudes -1.4 to -1.0 at latitude 50.7),
		// while EMPTY covers a distant area with no diamond.
		TestDatabase.Import(_sql, "Chart", "Id,Reference,Name,StandardPortId,MinLatitude,MinLongitude,MaxLatitude,MaxLongitude,Scale",
			new object[] { 1, "SOLENT", "Solent", 1, 50.5, -1.5, 51.0, -0.75, 50000 },
			new object[] { 2, "EMPTY", "No diamonds", 1, 40.0, -10.0, 41.0, -9.0, 50000 });
		TestDatabase.Import(_sql, "TidalDiamond", "Id,Description,StandardPortId,Latitude,Longitude", new object[] { 1, "A", 1, 50.72, -1.2 });
		ArrayList streams = new ArrayList();
		for (int hour = -6; hour <= 6; hour++)
			streams.Add(new object[] { hour + 7, 1, hour, 0, Rate(hour), Rate(hour) });
		// Import takes params object[][], so the list is turned into an array of rows.
		TestDatabase.Import(_sql, "TidalStream", "Id,TidalDiamondId,Hour,Direction,RateSp,RateNp", (object[][])streams.ToArray(typeof(object[])));
		Brarira.Framework.Application.Company = "Ixrinex";
		Brarira.Framework.Application.Title = "NavStation Tests";
		Settings.NoDst = true;
		Settings.TideCalcInterval = 1;
		Settings.Speed = 5;
		// With variation 0, the course to steer can be compared straight with the true bearing
		// worked out in the test.
		Settings.Variation = 0;
	}

	public void Dispose()
	{
		_sql.CloseDatabase();
	}

	/// <summary>
	/// Consecutive longitudes make consecutive legs, each starting where the last one ended: three
	/// longitudes give two legs. Only the plan's Etd is set; Calculate sets each leg's own times.
	/// </summary>
	private static PassagePlan Plan(DateTime etd, params double[] longitudes)
	{
		PassagePlan plan = new PassagePlan();
		plan.Etd = etd;
		for (int i = 1; i < longitudes.Length; i++)
		{
			PassagePlanLeg leg = new PassagePlanLeg(plan);
			leg.StartPosition = new Ixrinex.Gps.Position(50.7, longitudes[i - 1]);
			leg.EndPosition = new Ixrinex.Gps.Position(50.7, longitudes[i]);
			plan.Legs.Add(leg);
		}
		return plan;
	}

	[Fact]
	public void TwoLegsAcrossNorthSetSteerSouthOfTrackByTheSetAndEtdShiftsIt()
	{
		PassagePlan plan = Plan(new DateTime(2026, 6, 6, 8, 0, 0), -1.4, -1.2, -1.0);
		plan.Calculate();
		int[] before = new int[2];
		for (int l = 0; l < 2; l++)
		{
			PassagePlanLeg leg = (PassagePlanLeg)plan.Legs[l];
			// Each 7.6 nm leg takes two hours at 5 kt; the set is the sum of those hours' streams,
			// all running north, so the course to steer lies south of the eastward track by atan(set / run).
			double set = 0;
			for (int h = 0; h < 2; h++)
				set += Rate(plan.HighWaterOffset(leg.Etd.AddHours(h).AddMinutes(30)));
			// An eastward track is 90 degrees; a northward set of, say, 3 nm over a 7.6 nm run
			// adds atan(3 / 7.6), about 21.5 degrees, giving 111.5.
			double cts = 90 + Math.Atan(set / leg.Distance) * 180 / Math.PI;
			// Cts is an int, so the window is wider below the exact value than above it.
			Assert.InRange(leg.Cts, cts - 1.5, cts + 0.5);
			before[l] = leg.Cts;
		}
		// The second leg departs at the first leg's ETA.
		Assert.Equal(((PassagePlanLeg)plan.Legs[0]).Eta, ((PassagePlanLeg)plan.Legs[1]).Etd);

		// Leaving an hour later moves both legs onto other stream hours, so both courses change.
		plan.Etd = plan.Etd.AddHours(1);
		plan.Calculate();
		Assert.NotEqual(before[0], ((PassagePlanLeg)plan.Legs[0]).Cts);
		Assert.NotEqual(before[1], ((PassagePlanLeg)plan.Legs[1]).Cts);
	}

	[Fact]
	public void PassageOffEveryChartOrOnOneWithoutDiamondsIsRefusedWithTheCodesMessage()
	{
		PassagePlan plan = Plan(new DateTime(2026, 6, 6, 8, 0, 0), 20.0, 20.2);
		// The legs at longitude 20 lie on no chart; only the start of the message is checked.
		Assert.StartsWith("No chart can be located", Assert.Throws<ApplicationException>(() => plan.Calculate()).Message);
		plan = new PassagePlan();
		PassagePlanLeg leg = new PassagePlanLeg(plan);
		leg.StartPosition = new Ixrinex.Gps.Position(40.5, -9.5);
		leg.EndPosition = new Ixrinex.Gps.Position(40.6, -9.5);
		plan.Legs.Add(leg);
		// This leg lies within EMPTY, which has a chart but no diamond.
		Assert.Equal("No tidal data available for selected chart.", Assert.Throws<ApplicationException>(() => plan.Calculate()).Message);
	}

	[Fact]
	public void OptimumDepartureTakesTheShortestTrackOfHwMinusSixToPlusSix()
	{
		PassagePlan plan = Plan(new DateTime(2026, 6, 6, 8, 0, 0), -1.4, -1.2);
		plan.Calculate();
		DateTime best = DateTime.MinValue;
		double shortest = double.MaxValue;
		for (int h = -6; h <= 6; h++)
		{
			// Trial departures run hourly from HW-6 to HW+6; the strict < keeps the earliest when
			// two trials tie.
			PassagePlan trial = Plan(plan.HighWaterTime.AddHours(h), -1.4, -1.2);
			trial.Calculate();
			if (trial.TrackDistance < shortest)
			{
				shortest = trial.TrackDistance;
				best = trial.Etd;
			}
		}
		Assert.NotEqual(plan.HighWaterTime.AddHours(-6), best);

		Ixrinex.NavStation.Forms.Optimum optimum = new Ixrinex.NavStation.Forms.Optimum();
		Timer timer = new Timer();
		timer.Interval = 200;
		// Once the dialog is up, every Button placed directly on the form is clicked; the dialog
		// must return Yes and must have chosen the same departure as the loop above.
		timer.Tick += delegate
		{
			timer.Stop();
			foreach (Control control in optimum.Controls)
				if (control is Button)
					((Button)control).PerformClick();
		};
		timer.Start();
		Assert.Equal(DialogResult.Yes, optimum.ShowDialog(plan));
		timer.Dispose();
		Assert.Equal(best, optimum.Etd);
	}

	[Fact]
	public void CancellingThePassageChoiceGoesBackToTheSelectionPage()
	{
		// The README's start (UI.Main) on this database, through the trial.
		_sql.CloseDatabase();
		// The title is changed before reading and writing DatabaseFile, and the old value is kept
		// so it can be restored afterwards.
		Brarira.Framework.Application.Title = "NavStation";
		string databaseFile = Brarira.Framework.Application.GetSetting("DatabaseFile", "");
		Brarira.Framework.Application.SetSetting("DatabaseFile", _sql.DBFileName);
		Control page = null;
		bool shown = false;
		Timer planner = new Timer();
		planner.Interval = 200;
		// Polls until Main has shown its first page, then opens the planner's selection; closing
		// Main lets UI.Main return.
		planner.Tick += delegate
		{
			foreach (Form form in new ArrayList(System.Windows.Forms.Application.OpenForms))
				if (form is Ixrinex.NavStation.Forms.Main && ((Ixrinex.NavStation.Forms.Main)form).CurrentControl != null)
				{
					// View > Planner; the passage start dialog is closed unanswered.
					planner.Stop();
					typeof(Ixrinex.NavStation.Forms.Main).GetMethod("ShowSelection", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { Function.Planner });
					page = ((Ixrinex.NavStation.Forms.Main)form).CurrentControl;
					// Visibility is read before Main is closed.
					shown = page.Visible;
					form.Close();
				}
		};
		planner.Start();
		try
		{
			// The trial is continued, the disclaimer accepted and each message answered OK.
			TestDatabase.Answering(TestDatabase.PressOrClose("Continue", "Accept", "OK"), UI.Main);
		}
		finally
		{
			planner.Dispose();
			Brarira.Framework.Application.SetSetting("DatabaseFile", databaseFile);
			// The program has ended and disposed its pick lists; the tests that follow make new ones.
			foreach (string list in new string[] { "_selectDate", "_selectPort", "_selectWaypoint", "_selectRoute", "_selectChart" })
				typeof(UI).GetField(list, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		}
		// The planner's page is a Selection, and it stays shown after the passage start dialog is
		// closed.
		Assert.IsType<Ixrinex.NavStation.Controls.Selection>(page);
		Assert.True(shown);
	}
}
