using System.Windows.Forms;
using System.Media;

namespace Brarira.Framework
{
	/// <summary>
	/// Represents how a progress control behaves
	/// </summary>
	public enum ProgressBar
	{
		/// <summary>
		/// Undefined is zero, so a default value names no bar.
		/// </summary>
		Undefined = 0,
		/// <summary>
		/// The bar used when none is named, so it shares Undefined's value: the secondary bar
		/// of a dual display, otherwise the primary one.
		/// </summary>
		Default = Undefined,
		Primary = 1,
		Secondary = 2
	}

	/// <summary>
	/// Fired when the application undergoes a progressive execution
	/// and wants to display the progress to the user.
	/// </summary>
	public delegate void ProgressEventHandler(object sender, ProgressEventArgs e);

}
