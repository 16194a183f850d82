/*
 * Base page shown inside Main: it keeps a caption that Main copies into its caption strip, and
 * carries the two toolbars that Main re-parents and gives its shared image list when the page
 * becomes current. The Parent property hides Control.Parent with one typed as Main.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Brarira.Framework;
using Brarira.Windows.Forms;

namespace Brarira.Framework.Forms
{
	public class PageControl : System.Windows.Forms.UserControl
	{
		private string _caption;

		public PageControl()
		{
			this.InitializeComponent();
		}

		public Main Parent
		{
			set 
			{
				((UserControl)this).Parent = value;
			}
			get 
			{
				// Returns null when the container is anything other than a Main.
				return (((UserControl)this).Parent as Main);
			}
		}

		public string Caption
		{ 
			get
			{
				return _caption;
			}
			set 
			{
				this._caption = value;
				// While the page is hosted, the new caption reaches the form's caption strip at
				// once.
				if (this.Parent != null) 
				{
					this.Parent.Caption = value;
				}
			}
		}

		internal ScrollingToolBar ToolBarCE
		{
			get { return this.scrollingToolBar; }
		}

		internal ToolBar ToolBar
		{
			get { return this.toolBar; }
		}

		public void ShowInputPanel()
		{
			if (base.Parent == null)
				return;
			// Enabling the input panel raises its EnabledChanged event, which Main handles by
			// resizing its placeholder panel.
			this.Parent.InputPanel.Enabled = true;
		}

		public void HideInputPanel()
		{
			if (base.Parent == null)
				return;
			this.Parent.InputPanel.Enabled = false;
		}

        public virtual void KeyHandled(KeyEventArgs e) 
        {
        }


		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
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
			this.toolBar = new System.Windows.Forms.ToolBar();
			this.scrollingToolBar = new Brarira.Windows.Forms.ScrollingToolBar();
			this.SuspendLayout();
			// 
			// toolBar
			// 
			this.toolBar.Name = "Toolbar";
			// 
			// scrollingToolBar
			// 
			this.scrollingToolBar.BackColor = System.Drawing.Color.Transparent;
			this.scrollingToolBar.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.scrollingToolBar.Location = new System.Drawing.Point(0, 286);
			this.scrollingToolBar.Name = "scrollingToolBar";
			this.scrollingToolBar.Size = new System.Drawing.Size(240, 24);
			this.scrollingToolBar.TabIndex = 0;
			this.scrollingToolBar.Visible = false;
			// 
			// PageControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.scrollingToolBar);
			this.Name = "PageControl";
			this.Size = new System.Drawing.Size(240, 310);
			this.ResumeLayout(false);
		}

		private System.ComponentModel.IContainer components;
		protected System.Windows.Forms.ToolBar toolBar;
		protected ScrollingToolBar scrollingToolBar;
		#endregion
	}
}
