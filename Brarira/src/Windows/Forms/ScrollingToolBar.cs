/*
 * A transparent user control, 240 by 24 pixels at 96 DPI, that holds an ImageList set by its user
 * and a components container.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Brarira.Windows.Forms
{
	public class ScrollingToolBar : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.ImageList imageList;
		private System.ComponentModel.Container components = null;

		public ScrollingToolBar()
		{
			InitializeComponent();
		}

		public System.Windows.Forms.ImageList ImageList
		{
			get {return imageList;}
			set {imageList = value;}
		}

		protected override void Dispose( bool disposing )
		{
			// The container is released only on an explicit Dispose, not when called from a
			// finalizer.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Designer generated code
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// ScrollingToolBar
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96, 96);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Name = "ScrollingToolBar";
			this.Size = new System.Drawing.Size(240, 24);
			this.ResumeLayout(false);
		}
		#endregion

	}
}
