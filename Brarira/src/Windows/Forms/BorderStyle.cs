namespace Brarira.Windows.Forms
{
	/// <summary>
	/// Summary description for BorderStyle.
	/// </summary>
	public enum BorderStyle
	{
		/// <summary>
		/// Fixed3D takes the value 1 implicitly.
		/// </summary>
		FixedSingle = 0,
		Fixed3D
	}
}
