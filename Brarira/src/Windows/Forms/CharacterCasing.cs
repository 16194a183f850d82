namespace Brarira.Windows.Forms
{
	/// <summary>
	/// Summary description for CharacterCasing.
	/// </summary>
	public enum CharacterCasing
	{
		/// <summary>
		/// Normal is 1, not 0, so a default field reads as Lower; TextBox sets Normal explicitly.
		/// </summary>
		Lower = 0,
		Normal,
		Upper
	}
}
