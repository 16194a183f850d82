using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Brarira.Data;
using Ixrinex.NavStation;
using Xunit;
using Application = Brarira.Framework.Application;

/// <summary>
/// NavStation's Tools menu: Options saved through Application's settings, the registration key
/// pad, and the Data > Export wizard through Sql's own path.
/// </summary>
public class OptionsTests
{
	private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

	public OptionsTests()
	{
		Application.Company = "Ixrinex";
		Application.Title = "NavStation Tests";
		typeof(Application).GetField("_assembly", Private).SetValue(null, typeof(UI).Assembly);
	}

	private static T Field<T>(object owner, string name)
	{
		return (T)owner.GetType().GetField(name, Private).GetValue(owner);
	}

	[Fact]
	public void OptionsSavedOnCloseAreReadBackByANewSettingsLoad()
	{
		typeof(Application).GetField("_dataAccess", Private).SetValue(null, new Sql());
		// Stored values other than those chosen below, so only a save by Options passes.
		Settings.StartupFunction = Function.Select;
		Settings.PositionFormat = Ixrinex.Gps.Position.Format.DecimalDegrees;
		Settings.NmeaSentences = new Hashtable();
		Settings.Save();
		using (Ixrinex.NavStation.Forms.Options options = new Ixrinex.NavStation.Forms.Options())
		{
			options.Show();
			Field<Brarira.Windows.Forms.ComboBox>(options, "cboStartup").SelectedValue = (int)Function.Tides;
			Field<RadioButton>(options, "optPositionFormat2").Checked = true;
			// As a tap does; on Mono setting Checked does not raise CheckStateChanged.
			Field<CheckBox>(options, "chkGGA").CheckState = CheckState.Checked;
			options.Close();
		}

		Brarira.Framework.Settings stored = new Brarira.Framework.Settings();
		Assert.Equal(((int)Function.Tides).ToString(), stored.Get("StartupFunction"));
		Assert.Equal(((int)Ixrinex.Gps.Position.Format.DegreesMinutesSeconds).ToString(), stored.Get("PositionFormat"));
		Hashtable sentences = (Hashtable)stored.Get("NmeaSentences");
		Assert.Equal("1", sentences["GGA"]);
		Assert.False(sentences.ContainsKey("All"));
	}

	[Fact]
	public void NmeaViewDecodesTheSelectedSentence()
	{
		// With GGA the only sentence kept, the newest list line, selected on each fix, is a GGA.
		using (Ixrinex.NavStation.Controls.Gps gps = new Ixrinex.NavStation.Controls.Gps(new ToolBar()))
		{
			ListBox list = Field<ListBox>(gps, "lstNmea");
			list.Items.Add("$GPGGA,101900.00,5049.5343,N,00119.1956,W,1,08,0.9,12.0,M,47.0,M,,*4D");
			list.SelectedIndex = 0;
			Assert.Contains("DGPS station: *4D", Field<Brarira.Windows.Forms.TextBox>(gps, "txtNmeaDetails").Text);

			// The last GSV sentence of a group holds fewer than four satellites.
			list.Items.Add("$GPGSV,3,3,11,27,45,120,40,31,12,300,33,32,05,010,21*4E");
			list.SelectedIndex = 1;
			string details = Field<Brarira.Windows.Forms.TextBox>(gps, "txtNmeaDetails").Text;
			Assert.Contains("(1) PRN No: 27", details);
			Assert.Contains("(2) Azimuth: 300", details);
			Assert.Contains("(3) SNR: 21*", details);
			Assert.DoesNotContain("(4)", details);
		}
	}

	[Fact]
	public void AClosedGpsScreenNoLongerFollowsTheReceiver()
	{
		Ixrinex.NavStation.Controls.Gps closed = new Ixrinex.NavStation.Controls.Gps(new ToolBar());
		closed.Dispose();
		// The receiver is off, so the screen opened again keeps it; a fix (none yet) reaches that
		// screen alone.
		using (Ixrinex.NavStation.Controls.Gps gps = new Ixrinex.NavStation.Controls.Gps(new ToolBar()))
		{
			((Ixrinex.Gps.Nmea)UI.Gps).OnFix(new Ixrinex.Gps.NmeaEventArgs(new System.Collections.Generic.List<string>()));
			Assert.Equal("Waiting for satellite fix", Field<Label>(gps, "lblStatus").Text);
			Assert.Equal("Tap start button on toolbar to receive data", Field<Label>(closed, "lblStatus").Text);
		}
	}

	[Fact]
	public void AWrongKeyOnTheKeyPadIsRefusedAndNothingIsStored()
	{
		// The key pad as Application.ShowRegister sets it up.
		using (Brarira.Framework.Forms.Register register = new Brarira.Framework.Forms.Register(true))
		{
			register.VerifyKey = (Func<string, int, bool>)Delegate.CreateDelegate(typeof(Func<string, int, bool>),
				typeof(Application).GetMethod("Register", Private));
			register.Show();
			// No key the code makes has more than 65536 as its value.
			TestDatabase.Answering(form => form.Close(), () =>
			{
				for (int i = 0; i < 5; i++)
					((Button)TestDatabase.Find(register, "9")).PerformClick();
			});
			Assert.NotEqual(DialogResult.Yes, register.DialogResult);
			Assert.Equal("", Field<TextBox>(register, "keyBox5").Text);
		}

		Assert.False(Application.IsRegistered);
		Assert.Null(new Brarira.Framework.Settings().Get("RegistrationKey"));
	}

	// Runs Tools > Data > Export on the tables named, in the format whose button has that text,
	// into file.
	private static void Export(Sql sql, string format, string file, params string[] tables)
	{
		TestDatabase.Answering(form =>
		{
			if (form is Brarira.Data.Forms.Export)
			{
				foreach (ListViewItem item in Field<ListView>(form, "lvwTables").Items)
					item.Checked = Array.IndexOf(tables, item.Text) != -1;
				((Button)TestDatabase.Find(form, "Next")).PerformClick();
				((RadioButton)TestDatabase.Find(form, format)).Checked = true;
				((Button)TestDatabase.Find(form, "Finish")).PerformClick();
			}
			else if (form.GetType().Name == "DialogForm")
			{
				// Mono's save dialog: the file name is typed into its box, then Save.
				FileDialog dialog = Field<FileDialog>(form, "owner");
				((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Private).GetValue(dialog)).Text = file;
				((Button)typeof(FileDialog).GetField("openSaveButton", Private).GetValue(dialog)).PerformClick();
			}
			else
				TestDatabase.CloseDataAccessMessages(form);
		}, () => Assert.True(sql.Export()));
	}

	[Fact]
	public void ExportWizardWritesSqlThatLoadsIntoANewDatabase()
	{
		Sql sql = TestDatabase.Create("OptionsTests");
		sql.ExecuteSQLNonQuery("INSERT INTO Passage (Id, VesselId, Description, StartDate, EngineHoursStart) " +
			"VALUES (1, 1, 'Cowes to Poole''s quay', '2024-06-14 10:30:00', 120.5)");
		sql.ExecuteSQLNonQuery("UPDATE Configuration SET Minor = 7");

		// Configuration's tinyint columns come back as bytes, which are written as numbers.
		string file = Path.Combine(Path.GetDirectoryName(sql.DBFileName), "Passage.sql");
		Export(sql, "SQL", file, "Passage", "Configuration");
		sql.Dispose();

		Sql copy = TestDatabase.Create("OptionsTests");
		copy.ExecuteSQLNonQuery("DELETE FROM Configuration");
		TestDatabase.Answering(TestDatabase.CloseDataAccessMessages, () => Assert.True(copy.ExecuteFile(file)));

		Assert.Equal((byte)7, copy.ExecuteSQLScalar("SELECT Minor FROM Configuration"));
		System.Data.SqlServerCe.SqlCeDataReader reader = copy.ExecuteSQLReader("SELECT * FROM Passage");
		Assert.True(reader.Read());
		Assert.Equal("Cowes to Poole's quay", Sql.DBString(reader["Description"]));
		Assert.Equal(new DateTime(2024, 6, 14, 10, 30, 0), Sql.DBDate(reader["StartDate"]));
		Assert.Equal(120.5, Sql.DBDouble(reader["EngineHoursStart"]));
		Assert.True(reader["EndDate"] is DBNull);
		Assert.False(reader.Read());
		reader.Close();
	}

	[Fact]
	public void ExportWizardWritesCsvAndXmlOfTheRowsAlone()
	{
		Sql sql = TestDatabase.Create("OptionsTests");
		sql.ExecuteSQLNonQuery("INSERT INTO Passage (Id, VesselId, Description) VALUES (1, 1, 'Saint-Malo à Jersey')");
		string dir = Path.GetDirectoryName(sql.DBFileName);

		Export(sql, "CSV", Path.Combine(dir, "Passage.csv"), "Passage");
		// One line a row, and nothing else.
		Assert.StartsWith("1,1,\"Saint-Malo à Jersey\",", Assert.Single(File.ReadAllLines(Path.Combine(dir, "Passage.csv"))));

		Export(sql, "XML", Path.Combine(dir, "Passage.xml"), "Passage");
		System.Data.DataSet data = new System.Data.DataSet();
		data.ReadXml(Path.Combine(dir, "Passage.xml"));
		Assert.Equal("Saint-Malo à Jersey", data.Tables["Passage"].Rows[0]["Description"]);
		sql.Dispose();
	}

	[Fact]
	public void CompactKeepsADatabaseWhoseFileNameIsUpperCase()
	{
		string dir = Path.Combine(Path.GetTempPath(), "OptionsTests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Sql sql = new Sql();
		Assert.True(sql.CreateDatabase(Path.Combine(dir, "NAVSTATION.SDF")));
		sql.ExecuteSQLNonQuery("CREATE TABLE Configuration (Major tinyint NOT NULL, Minor tinyint NOT NULL)");
		sql.ExecuteSQLNonQuery("INSERT INTO Configuration (Major, Minor) VALUES (2, 2)");

		// As Tools > Data > Compact does; any question about a temporary file is answered OK.
		TestDatabase.Answering(TestDatabase.PressOrClose("OK"), () => Assert.True(sql.CompactDatabase()));

		Assert.Equal((byte)2, sql.ExecuteSQLScalar("SELECT Minor FROM Configuration"));
		sql.Dispose();
	}
}
