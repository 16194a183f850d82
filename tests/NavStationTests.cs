/*
 * Checks two NavStation behaviours that share the static Brarira.Framework.Application state:
 * favourites saved, changed and saved again must read back from a fresh settings store, and
 * StartUp on a trimmed database must raise Configuration.Minor to 2, bring back Task and fill
 * LogbookEntry.Longitude from its Position text. Both tests set Company and Title before touching
 * settings.
 */
using System;
using System.Collections;
using System.Reflection;
using Brarira.Data;
using Xunit;

/// <summary>
/// NavStation jobs that rest on its own framework generation (Brarira.Framework.Application and
/// its settings store).
/// </summary>
public class NavStationTests
{
	[Fact]
	public void FavouritesAddedAndRemovedAreKeptBySave()
	{
		Brarira.Framework.Application.Company = "Ixrinex";
		Brarira.Framework.Application.Title = "NavStation Tests";
		Hashtable favourites = Ixrinex.NavStation.Settings.GetFavorites("PortFavorites");
		favourites.Clear();
		favourites.Add("Dover", "12");
		favourites.Add("Calais", "15");
		Ixrinex.NavStation.Settings.Save();
		favourites.Remove("Dover");
		// This second Save has to drop Dover from the store as well as write Calais; a save that
		// only adds keys would fail the check below.
		Ixrinex.NavStation.Settings.Save();

		Hashtable stored = (Hashtable)new Brarira.Framework.Settings().Get("PortFavorites");
		Assert.False(stored.ContainsKey("Dover"));
		Assert.Equal("15", stored["Calais"]);
	}

	[Fact]
	public void StartUpUpgradesAVersion20DatabaseTo22()
	{
		// A 2.0 database: createdb.sql without what the upgrades to 2.1 and 2.2 add.
		Sql sql = TestDatabase.Create("NavStationTests");
		foreach (string batch in new string[] { "DROP TABLE Task", "DROP TABLE RouteWaypoint", "DROP TABLE Route", "DELETE FROM Region",
			"DELETE FROM SeaArea", "ALTER TABLE LogbookEntry DROP COLUMN Latitude", "ALTER TABLE LogbookEntry DROP COLUMN Longitude", "UPDATE Configuration SET Minor = 0" })
			sql.ExecuteSQLNonQuery(batch);
		// The doubled quotes escape the minute signs; 001° 30.00' W is 1.5 degrees west, which is
		// the -1.5 that the Longitude check expects.
		sql.ExecuteSQLNonQuery("INSERT INTO LogbookEntry (Id, PassageId, Position) VALUES (1, 1, '50° 45.00'' N, 001° 30.00'' W')");
		typeof(Brarira.Framework.Application).GetField("_assembly", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, typeof(Ixrinex.NavStation.UI).Assembly);
		typeof(Ixrinex.NavStation.Settings).GetField("_databaseVersion", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Brarira.Framework.Application.Company = "Ixrinex";
		Brarira.Framework.Application.Title = "NavStation Tests";

		// Every dialog (the trial notices, the upgrade messages) is closed as it opens.
		TestDatabase.Answering(form => form.Close(), () =>
		{
			using (Ixrinex.NavStation.Forms.Main main = new Ixrinex.NavStation.Forms.Main())
				main.StartUp();
		});

		// Minor is tinyint and comes back as a byte, so a boxed int 2 would not compare equal.
		Assert.Equal((byte)2, sql.ExecuteSQLScalar("SELECT Minor FROM Configuration"));
		Assert.Equal(0, sql.ExecuteSQLScalar("SELECT COUNT(*) FROM Task"));
		Assert.Equal(-1.5, (double)sql.ExecuteSQLScalar("SELECT Longitude FROM LogbookEntry"), 6);
		sql.Dispose();
	}
}
