namespace Brarira.Framework
{
	/// <summary>
	/// Identifies a navigation station product
	/// </summary>
	public enum NavStationProduct
	{
		/// <summary>
		/// Each product is a single bit value.
		/// </summary>
		Tides = 1,
		Gps = 2,
		Planner = 4,
		Logbook = 8,
		/// <summary>
		/// Combo is 15, which is 1+2+4+8, all four products together.
		/// </summary>
		Combo = 15
	}
}
