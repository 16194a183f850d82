using System.Windows.Forms;

namespace Brarira.Windows.Forms
{
	/// <summary>
	/// Summary description for ActionButtonStyle.
	/// </summary>
	public enum ActionButtonStyle
	{
		/// <summary>
		/// Later members number on from 0, so inserting one shifts all the values after it.
		/// </summary>
		Custom = 0,
		Add,
		Edit,
		Find,
		Delete,
		Save,
		Cancel,
		Close,
		Goto,
		Up,
		Down
	}
}
