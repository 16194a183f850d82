using System.Collections;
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
		Ixrinex.NavStation.Settings.Save();

		Hashtable stored = (Hashtable)new Brarira.Framework.Settings().Get("PortFavorites");
		Assert.False(stored.ContainsKey("Dover"));
		Assert.Equal("15", stored["Calais"]);
	}
}
