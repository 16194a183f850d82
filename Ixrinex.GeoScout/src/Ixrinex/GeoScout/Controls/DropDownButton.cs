/*
 * Builds a white strip with a bold caption and a drop-down arrow image docked left, and a checkbox
 * docked right. A click on the arrow is raised as this control's own Click. A change in the
 * checkbox state is raised as CheckStateChanged, with this control as sender.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Ixrinex.GeoScout.Controls {

	public partial class DropDownButton : System.Windows.Forms.UserControl {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox picDropDown;
        private System.Windows.Forms.Label lblCaption;
        private System.Windows.Forms.CheckBox chkShowFound; 

		public DropDownButton() {
			InitializeComponent();
		}
		
		public override string Text {
			get { return lblCaption.Text; }
			set {
				// The arrow image's Graphics is used only to measure the caption text.
				Graphics g = Graphics.FromImage(picDropDown.Image);
				SizeF sz = g.MeasureString(value, lblCaption.Font);
				g.Dispose();
				// The caption is widened to the measured width rounded up plus 4 pixels, so 57.3
				// becomes 62.
				lblCaption.Width = (int)Math.Ceiling(sz.Width) + 4;
				lblCaption.Text = value;
			}
		}
		
		/// <summary>
		/// Setting a different value raises CheckStateChanged through the checkbox handler.
		/// </summary>
		public bool Checked {
			get { return chkShowFound.Checked; }
			set { chkShowFound.Checked = value; }
		}
		
		// contained controls		
		private void picDropDown_Click(object sender, EventArgs e) { OnClick(new EventArgs()); }
        /// <summary>
        /// Stays null until a handler subscribes, so OnCheckStateChanged checks it before invoking.
        /// </summary>
        private event EventHandler CheckStateChangedEvent;
        public event EventHandler CheckStateChanged {
            add { CheckStateChangedEvent += value; }
            remove { CheckStateChangedEvent -= value; }
        }
        /// <summary>Invokes CheckStateChanged</summary>
        public void OnCheckStateChanged(EventArgs e) { if(null != CheckStateChangedEvent) CheckStateChangedEvent(this, e); }
        private void chkShowFound_CheckStateChanged(object sender, EventArgs e) {
            OnCheckStateChanged(new EventArgs());
        }
	}
}
