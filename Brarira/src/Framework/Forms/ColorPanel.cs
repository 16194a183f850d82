using System.Drawing;
using System.Windows.Forms;

namespace Brarira.Framework.Forms
{
	/// <summary>
	/// A small panel that shows one colour as its BackColor, with a black frame so that light
	/// colours still stand out. The owner opens a ColorPicker from its Click event.
	/// </summary>
	public class ColorPanel : Panel
	{
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			using (Pen pen = new Pen(Color.Black))
				e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
		}
	}
}
