/*
 * Input styles for the custom TextBox; Text, the zero value, is the default.
 */
namespace Brarira.Windows.Forms
{
	public enum TextBoxStyle
	{
		Text = 0,
		Numeric,
		PostCode,
		Time
	}

}
