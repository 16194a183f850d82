using System;
using System.Drawing;
using System.Windows.Forms;

namespace Brarira.Framework.Forms
{
	/// <summary>
	/// Base of the framework's pop-up dialogs: a borderless form placed where the derived dialog
	/// sets its Location, which draws its own frame and, in the strip above y = 24 that the
	/// derived layouts leave free, its caption (Text).
	/// </summary>
	public class Dialog : Form
	{
		public Dialog()
		{
			this.FormBorderStyle = FormBorderStyle.None;
			this.StartPosition = FormStartPosition.Manual;
			this.ControlBox = false;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.ShowInTaskbar = false;
			this.BackColor = Color.White;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			using (Pen pen = new Pen(Color.Black))
			{
				e.Graphics.DrawRectangle(pen, 0, 0, this.ClientSize.Width - 1, this.ClientSize.Height - 1);
				if (this.Text != null && this.Text.Length > 0)
				{
					using (Font font = new Font("Tahoma", 8.25F, FontStyle.Bold))
					using (SolidBrush brush = new SolidBrush(Color.Navy))
					{
						e.Graphics.DrawString(this.Text, font, brush, 4, 4);
					}
					e.Graphics.DrawLine(pen, 0, 22, this.ClientSize.Width, 22);
				}
			}
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			// The caption is painted by this form, so a new caption needs a repaint.
			this.Invalidate();
		}
	}
}
