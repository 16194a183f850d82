/*
 * Draws a group frame with a caption at its top left, breaking the top border around the caption.
 * OnPaint clears the background itself, writes the caption, then draws a one-pixel frame for
 * FixedSingle or paired shadow and light lines for Fixed3D; with any other border style only the
 * caption appears. The frame's top edge sits at half the caption's measured height. The
 * constructor captures this control's window handle through coredll's GetCapture and exposes it as
 * hWnd.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Brarira.Windows.Forms
{
	public class GroupBox : ContainerControl
	{
		Pen lightPen = new Pen(SystemColors.ControlLight);
		Pen framePen = new Pen(SystemColors.WindowFrame);
		Pen shadow = new Pen(SystemColors.ControlDark);
		/// <summary>
		/// Created from ForeColor in the constructor and recoloured by the ForeColor setter, so the
		/// caption follows the text colour.
		/// </summary>
		SolidBrush captionBrush;
		/// <summary>
		/// captionIndent is the border's length left of the caption and captionGap the gap on each side of it;
		/// with a 40-pixel caption the top line resumes at x = 8 + 4*2 + 40 = 56.
		/// </summary>
		int captionIndent = 8;
		int captionGap = 4;
		/// <summary>
		/// GetCapture returns the handle of the window holding mouse capture.
		/// </summary>
		[DllImport("coredll.dll", EntryPoint="GetCapture", SetLastError=true)]
		private static extern IntPtr GetCapture(); 
		private IntPtr mhWnd = IntPtr.Zero;
		private BorderStyle fBorderStyle;
		private string fName = String.Empty;

		public GroupBox()
		{
			this.captionBrush = new SolidBrush(this.ForeColor);
			// Capture is taken before GetCapture, so the handle returned is that of this control;
			// it is released again afterwards.
			this.Capture = true;
			mhWnd = GetCapture();
			this.Capture = false;
		}

		/// <summary>
		/// The caption brush is released only when the finalizer runs.
		/// </summary>
		~GroupBox()
		{
			this.captionBrush.Dispose();
		}

		/// <summary>
		/// Left empty because OnPaint clears the whole area itself, so the background is painted
		/// once.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.Clear(this.BackColor);
			// The caption's measured height places the top border at its middle: a 14-pixel-high
			// caption puts it at y = 7.
			SizeF sz = e.Graphics.MeasureString(this.Text, this.Font);
			// The caption starts at x = captionIndent + captionGap, 12 with the defaults, leaving
			// a gap before the text.
			e.Graphics.DrawString(this.Text, this.Font, this.captionBrush, this.captionIndent+this.captionGap, 0);

			switch (fBorderStyle)
			{
				case BorderStyle.FixedSingle:
					e.Graphics.DrawLine(this.framePen, 0, Convert.ToInt32(sz.Height/2), this.captionIndent, Convert.ToInt32(sz.Height/2));
					e.Graphics.DrawLine(this.framePen, this.captionIndent+(this.captionGap*2)+Convert.ToInt32(sz.Width), Convert.ToInt32(sz.Height/2), this.Width-1,Convert.ToInt32(sz.Height/2));
					e.Graphics.DrawLine( this.framePen, this.Width-1, Convert.ToInt32(sz.Height/2),this.Width-1, this.Height-1);
					e.Graphics.DrawLine(this.framePen, 0, this.Height-1, this.Width-1, this.Height-1);
					e.Graphics.DrawLine(this.framePen, 0, Convert.ToInt32(sz.Height/2), 0, this.Height-1);
					break;

				case BorderStyle.Fixed3D:
					// Each Fixed3D edge is a shadow line with a light line one pixel below or to
					// its right, which gives an etched look.
					e.Graphics.DrawLine(shadow, 0, Convert.ToInt32(sz.Height/2), this.captionIndent, Convert.ToInt32(sz.Height/2));
					e.Graphics.DrawLine(lightPen, 1, Convert.ToInt32(sz.Height/2)+1, this.captionIndent, Convert.ToInt32(sz.Height/2)+1);
					// Hiltites und Lowlites
					e.Graphics.DrawLine( this.shadow, this.captionIndent+(this.captionGap*2)+Convert.ToInt32(sz.Width), Convert.ToInt32(sz.Height/2), this.Width-2,Convert.ToInt32(sz.Height/2));
					e.Graphics.DrawLine( this.lightPen, this.captionIndent+(this.captionGap*2)+Convert.ToInt32(sz.Width), Convert.ToInt32(sz.Height/2)+1, this.Width-3,Convert.ToInt32(sz.Height/2)+1);
					// Hiltites und Lowlites
					e.Graphics.DrawLine( this.shadow, this.Width-2, Convert.ToInt32(sz.Height/2),this.Width-2, this.Height-2);
					// On the right edge the shadow is at Width-2 and the light line at Width-1,
					// the outermost column.
					e.Graphics.DrawLine( this.lightPen, this.Width-1, Convert.ToInt32(sz.Height/2)+1,this.Width-1, this.Height-1);
					// Hiltites und Lowlites
					e.Graphics.DrawLine(shadow, 0, this.Height-2, this.Width-2, this.Height-2);
					e.Graphics.DrawLine(lightPen, 1, this.Height-1, this.Width-1, this.Height-1);
					e.Graphics.DrawLine(shadow, 0, Convert.ToInt32(sz.Height/2), 0, this.Height-2);
					e.Graphics.DrawLine(lightPen, 1, Convert.ToInt32(sz.Height/2)+1, 1, this.Height-3);
					break;
			}
			// The base is called last so Paint handlers draw over the frame.
			base.OnPaint(e);
		}

		protected override void OnResize(EventArgs e)
		{
			// Invalidating on each resize redraws the frame at the new size, since its edges come
			// from Width and Height.
			Invalidate();
			base.OnResize(e);
		}

		public IntPtr hWnd
		{
			get{return this.mhWnd;}
		}

		/// <summary>
		/// Keeps its own name string, empty by default, apart from the inherited Name.
		/// </summary>
		public string Name
		{
			get { return fName; }
			set { fName = value; }
		}

		public override Color ForeColor
		{
			get {return base.ForeColor;}
			set 
			{
				captionBrush.Color = value;
				base.ForeColor = value;
			}
		}

		public BorderStyle BorderStyle
		{
			get { return fBorderStyle; }
			set 
			{
				// Invalidating makes the new border appear on the next paint.
				fBorderStyle = value;
				this.Invalidate();
			}
		}
	}
}
