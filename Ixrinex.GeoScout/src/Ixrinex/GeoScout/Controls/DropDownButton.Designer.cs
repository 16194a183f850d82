using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Ixrinex.GeoScout.Controls {

	partial class DropDownButton {
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null) {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

		#region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DropDownButton));
			this.lblCaption = new System.Windows.Forms.Label();
			this.picDropDown = new System.Windows.Forms.PictureBox();
			this.chkShowFound = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			//
			// lblCaption
			//
			this.lblCaption.BackColor = System.Drawing.Color.White;
			this.lblCaption.Dock = System.Windows.Forms.DockStyle.Left;
			this.lblCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.lblCaption.Location = new System.Drawing.Point(0, 0);
			this.lblCaption.Name = "lblCaption";
			this.lblCaption.Size = new System.Drawing.Size(80, 18);
			this.lblCaption.Text = "Caption";
			//
			// picDropDown
			//
			this.picDropDown.Dock = System.Windows.Forms.DockStyle.Left;
			this.picDropDown.Image = (System.Drawing.Image)resources.GetObject("picDropDown.Image");
			this.picDropDown.Location = new System.Drawing.Point(80, 0);
			this.picDropDown.Name = "picDropDown";
			this.picDropDown.Size = new System.Drawing.Size(16, 18);
			this.picDropDown.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.picDropDown.Click += new System.EventHandler(this.picDropDown_Click);
			//
			// chkShowFound
			//
			this.chkShowFound.Dock = System.Windows.Forms.DockStyle.Right;
			this.chkShowFound.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.chkShowFound.Location = new System.Drawing.Point(177, 0);
			this.chkShowFound.Name = "chkShowFound";
			this.chkShowFound.Size = new System.Drawing.Size(127, 18);
			this.chkShowFound.TabIndex = 2;
			this.chkShowFound.Text = "Show \'found\' caches";
			this.chkShowFound.CheckStateChanged += new System.EventHandler(this.chkShowFound_CheckStateChanged);
			//
			// DropDownButton
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.picDropDown);
			this.Controls.Add(this.chkShowFound);
			this.Controls.Add(this.lblCaption);
			this.Name = "DropDownButton";
			this.Size = new System.Drawing.Size(304, 18);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
