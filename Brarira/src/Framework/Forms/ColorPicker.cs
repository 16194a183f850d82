using System;
using System.Drawing;
using System.Windows.Forms;

namespace Brarira.Framework.Forms
{
	/// <summary>
	/// Offers a fixed palette of colours. Tapping one sets Color and closes the dialog with OK;
	/// Cancel leaves Color as it was.
	/// </summary>
	public class ColorPicker : Dialog
	{
		private static readonly Color[] palette = {
			Color.Black, Color.Gray, Color.Silver, Color.White,
			Color.DarkRed, Color.Red, Color.Orange, Color.Yellow,
			Color.DarkGreen, Color.Green, Color.Lime, Color.Cyan,
			Color.Navy, Color.Blue, Color.Purple, Color.Magenta };

		private Color color = Color.Black;

		public ColorPicker()
		{
			Location = new Point(4, 24);
			AutoScaleDimensions = new SizeF(96F, 96F);
			AutoScaleMode = AutoScaleMode.Dpi;
			ClientSize = new Size(232, 194);

			// A 4x4 grid of 48x28 swatches, 56 pixels apart across and 36 down.
			for (int i = 0; i < palette.Length; i++)
			{
				ColorPanel panel = new ColorPanel();
				panel.Parent = this;
				panel.BackColor = palette[i];
				panel.Bounds = new Rectangle(8 + (i % 4) * 56, 8 + (i / 4) * 36, 48, 28);
				panel.Click += new EventHandler(panel_Click);
			}

			Button cancel = new Button();
			cancel.Parent = this;
			cancel.Text = "Cancel";
			cancel.Bounds = new Rectangle(ClientRectangle.Width - 73, ClientRectangle.Height - 33, 70, 30);
			cancel.DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// The colour last tapped.
		/// </summary>
		public Color Color
		{
			get { return color; }
			set { color = value; }
		}

		private void panel_Click(object sender, EventArgs e)
		{
			color = ((Control)sender).BackColor;
			DialogResult = DialogResult.OK;
		}
	}
}
