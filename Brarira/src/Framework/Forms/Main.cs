/*
 * Builds and gates the program's main window. The constructor shows the form with its logo, then
 * runs license checks and an optional disclaimer, and leaves _isCancelled true if any of these
 * stops startup. After that, pages derived from PageControl are swapped in through CurrentControl.
 * It parents each page and its toolbar on this form, shares the toolbar image list and copies the
 * page caption into the caption strip. A bottom-docked placeholder follows the soft input panel,
 * and settings are saved on Dispose.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.WindowsCE.Forms;
using Brarira.Framework;
using Brarira.Framework.CE;

namespace Brarira.Framework.Forms
{
	public class Main : Form
	{
		protected MainMenu mnuMain;
		protected ImageList imlToolBar;
		private Panel pnlInputPanel;
		private Panel pnlCaption;
		private Label lblCaption;
		private PictureBox picCaption;
		private InputPanel inputPanel;
		private PageControl currentControl;
		/// <summary>
		/// Becomes false only when the constructor reaches its end; every early return in the
		/// license or disclaimer steps leaves it true, so derived code can tell startup was
		/// refused.
		/// </summary>
		protected bool _isCancelled;

		public Main()
		{
			Cursor.Current = Cursors.WaitCursor;
			InitializeComponent();

            Program.SetAssembly(Assembly.GetCallingAssembly());

			// Must be last, or it interferes with AutoScaleSize.
			this.inputPanel = new InputPanel();
			this.inputPanel.EnabledChanged += new EventHandler(this.Main_InputPanelVisibleChanged);

			// Scales the 16x16 design-time toolbar image size by the form's 96 dpi
			// AutoScaleDimensions, so every page's toolbar gets device-sized images.
			imlToolBar.ImageSize = Brarira.Framework.CE.Program.AutoScaleSize(AutoScaleDimensions, imlToolBar.ImageSize);

			// Showing the form here raises Load, so the logo is on screen before any license or
			// disclaimer message box appears.
			Show();
			BringToFront();
			Refresh();

			this._isCancelled = true; // Assume cancel until disclaimer is clicked.

			if (Brarira.Framework.CE.Program.RequiresRegistration) 
			{
				string existingKey = Program.GetSetting("RegistrationKey", string.Empty);
				if(!string.IsNullOrEmpty(existingKey)) 
				{
					// A ProductId of 15 checks the stored key with VerifyComboKey; any other
					// product needs an exact match with the key GetVerificationKey computes for
					// the product and RegistrationYear.
					if (Brarira.Framework.CE.Program.ProductId == 15)
					{
						Brarira.Framework.CE.Program.SetRegistered(Brarira.Framework.CE.Program.VerifyComboKey(existingKey, Brarira.Framework.CE.Program.RegistrationYear));
					}
					else
					{
    					Brarira.Framework.CE.Program.SetRegistered(existingKey == Brarira.Framework.CE.Program.GetVerificationKey(Brarira.Framework.CE.Program.ProductId, Brarira.Framework.CE.Program.RegistrationYear));
					}
					if (!Brarira.Framework.CE.Program.IsRegistered)
					{
						MessageBox.Show("Your license key could no longer be detected.  Attempting to acquire trial license...", 
							Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
					}
				}
				else if (Brarira.Framework.CE.Program.SelfRegistration == -1)
				{
					Program.SetSetting("RegistrationKey", 
						Brarira.Framework.CE.Program.GetVerificationKey(Brarira.Framework.CE.Program.ProductId, Brarira.Framework.CE.Program.RegistrationYear));
				}


				// Virtual hook called while the base constructor is still running, so an override
				// executes before the derived constructor's body.
				VerifyRegistration();

				// SelfRegistration of -1 always ends startup here, with a message chosen by
				// IsNetworkConnected, before any disclaimer.
				if (Brarira.Framework.CE.Program.SelfRegistration == -1)
				{
					if (Brarira.Framework.CE.Program.IsNetworkConnected)
					{
						MessageBox.Show("Your trial period has expired.", 
							Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
					}
					else
					{
						MessageBox.Show("A network connection to " + Brarira.Framework.CE.Program.RegistrationUrl + 
							" is required to obtain a trial license.\r\n\r\nYour trial period may have expired.", 
							Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
					}
					return;
				}
				else if (!Brarira.Framework.CE.Program.IsRegistered)
				{
					Cursor.Current = Cursors.Default;
					// For an unregistered copy, Yes opens registration, OK continues, and any
					// other result returns with _isCancelled still true.
					using (Disclaimer dlgDisclaimer = new Disclaimer())
					{
						DialogResult userDecision = dlgDisclaimer.ShowRegister(Brarira.Framework.CE.Program.DaysLeft);
						if (userDecision == DialogResult.Yes)
						{
							Brarira.Framework.CE.Program.ShowRegister();
						}
						else if (userDecision != DialogResult.OK)
						{
							return;
						}
					}
					Cursor.Current = Cursors.WaitCursor;
					Application.DoEvents();
					// Startup goes on only if registration succeeded or trial days remain;
					// DaysLeft 0 while unregistered returns here.
					if (!Brarira.Framework.CE.Program.IsRegistered && Brarira.Framework.CE.Program.DaysLeft <= 0)
					{
						return;
					}
				}
			}

			if (Brarira.Framework.CE.Program.DisclaimerText != null) 
			{
				// The setting defaults to Yes and is lower-cased, so only text like False or NO
				// suppresses the dialog; any other value, such as 0, still shows it.
				string showDisclaimer = Program.GetSetting("ShowDisclaimer","Yes").ToLower();
				if(showDisclaimer != "false" && showDisclaimer != "no") 
				{
                    Cursor.Current = Cursors.Default;
					using (Disclaimer dlgDisclaimer = new Disclaimer())
					{
						DialogResult userDecision = dlgDisclaimer.ShowDisclaimer();
						if (userDecision == DialogResult.Yes)
						{
							Brarira.Framework.CE.Program.ShowRegister();
						}
						else if (userDecision != DialogResult.OK)
						{
							return;
						}
					}
                    Cursor.Current = Cursors.WaitCursor;
				}
			}

			this._isCancelled = false;

            Cursor.Current = Cursors.Default;
		}
		
		#region Windows Form Designer generated code

		private System.ComponentModel.IContainer components;

		private void InitializeComponent()
		{
			this.mnuMain = new MainMenu();
			this.imlToolBar = new System.Windows.Forms.ImageList();
			this.pnlInputPanel = new Panel();
            this.pnlCaption = new System.Windows.Forms.Panel();
            this.lblCaption = new System.Windows.Forms.Label();
            this.picCaption = new System.Windows.Forms.PictureBox();
            this.pnlCaption.SuspendLayout();
            this.SuspendLayout();
            // 
            // imlToolBar
            // 
            this.imlToolBar.ImageSize = new System.Drawing.Size(16, 16);
            // 
            // pnlInputPanel
            // 
            this.pnlInputPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlInputPanel.Location = new System.Drawing.Point(0, 223);
            this.pnlInputPanel.Name = "pnlInputPanel";
            this.pnlInputPanel.Size = new System.Drawing.Size(243, 100);
            this.pnlInputPanel.Visible = false;
            // 
            // pnlCaption
            // 
            this.pnlCaption.Controls.Add(this.picCaption);
            this.pnlCaption.Controls.Add(this.lblCaption);
            this.pnlCaption.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlCaption.Location = new System.Drawing.Point(0, 0);
            this.pnlCaption.Name = "pnlCaption";
            this.pnlCaption.Size = new System.Drawing.Size(243, 20);
            this.pnlCaption.Visible = false;
            this.pnlCaption.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlCaption_Paint);
            // 
            // lblCaption
            // 
            this.lblCaption.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblCaption.ForeColor = System.Drawing.Color.Navy;
            this.lblCaption.Location = new System.Drawing.Point(3, 0);
            this.lblCaption.Name = "lblCaption";
            this.lblCaption.Size = new System.Drawing.Size(240, 16);
            this.lblCaption.Text = "Main";
            // 
            // picCaption
            // 
            this.picCaption.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picCaption.Location = new System.Drawing.Point(223, 0);
            this.picCaption.Name = "picCaption";
            this.picCaption.Size = new System.Drawing.Size(20, 20);
            this.picCaption.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picCaption.Visible = false;
            // 
            // Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(243, 323);
            this.Controls.Add(this.pnlCaption);
            this.Controls.Add(this.pnlInputPanel);
            this.KeyPreview = true;
            this.Menu = this.mnuMain;
            this.Name = "Main";
            this.Text = "Main";
            this.Load += new System.EventHandler(this.Main_Load);
            this.pnlCaption.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		/// <summary>
		/// Adds a fill-docked picture box showing logo.bmp from Program.Location if that file
		/// exists, else the embedded resource; any exception is swallowed and the form shows no
		/// logo. Pages set through CurrentControl are brought to front over it.
		/// </summary>
		private void Main_Load(object sender, System.EventArgs e)
		{
			PictureBox imageLogo = new PictureBox();
			imageLogo.Dock = DockStyle.Fill;
			imageLogo.SizeMode = PictureBoxSizeMode.CenterImage;
			imageLogo.Parent = this;
			try
			{
				string logoPath = System.IO.Path.Combine(Program.Location,  "logo.bmp");
				if (System.IO.File.Exists(logoPath))
				{
					imageLogo.Image = new Bitmap(logoPath);
				}
				else
				{
					imageLogo.Image = Brarira.Framework.CE.Program.GetResourceImage("logo.bmp");
				}
			}
			catch {}
		}

		#endregion
	
		/// <summary>
		/// Saves settings on every Dispose call, whatever the disposing flag.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            Program.SaveSettings();
            base.Dispose(disposing);
        }

		private void pnlCaption_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			e.Graphics.DrawLine(new Pen(Color.Black), 0, this.lblCaption.Height + 1, Width, this.lblCaption.Height + 1);
		}
	
		public string Caption
		{
			get 
			{
				return lblCaption.Text;
			}
			set 
			{
				lblCaption.Text = value;
				pnlCaption.Visible = (value != string.Empty);
			}
		}

		/// <summary>
		/// Copies the input panel's enabled state and bounds onto the bottom-docked placeholder, so
		/// fill-docked content shrinks to stay above the keyboard.
		/// </summary>
		private void Main_InputPanelVisibleChanged(object sender, EventArgs e)
		{
			pnlInputPanel.Visible = this.inputPanel.Enabled;
			pnlInputPanel.Bounds = this.inputPanel.Bounds;
		}

		public PageControl CurrentControl
		{
			// CurrentControl is the control displayed within this form.
			get
			{
				return this.currentControl;
			}
			// Detaches the previous page, and its toolbar only if that toolbar is visible, before
			// attaching the new one; null leaves no page and hides the caption strip.
			set
			{
				if (this.currentControl != null)
				{
					if (this.currentControl.ToolBar.Visible)
					{
						this.currentControl.ToolBar.Parent = null;
					}
					this.currentControl.Parent = null;
				}
				this.currentControl = value;
				if (value != null)
				{
					if (this.currentControl.ToolBar.Visible)
					{
						// Both toolbar kinds share the form's scaled image list.
						this.currentControl.ToolBarCE.ImageList = this.imlToolBar;
						this.currentControl.ToolBar.ImageList = this.imlToolBar;
						this.currentControl.ToolBar.Parent = this;
					}
					// Copied here because PageControl.Caption only updates the form once the page
					// is already parented on it.
					this.Caption = this.currentControl.Caption;
					this.currentControl.Parent = this;
					this.currentControl.Dock = DockStyle.Fill;
					this.currentControl.Visible = true;
					this.currentControl.BringToFront();
				}
				else
				{
					this.pnlCaption.Visible = false;
				}
			}
		}

		public InputPanel InputPanel
		{
			get { return this.inputPanel; }
		}

        public PictureBox CaptionImage
        {
            get { return picCaption;	}
		}

		public virtual void VerifyRegistration() 
		{
			// Override this thunk to display reminders about how to purchase a non-trial license key
		}

		public virtual void StartUp()
		{
			// Override this thunk to set up the program once its database is open
		}

		/// <summary>
		/// Sets up the scroll bar of the current page after its content changed size; toTop
		/// scrolls the page back to its start.
		/// </summary>
		public void SetupScrollBar(bool toTop)
		{
			if (this.currentControl == null)
				return;
			if (toTop)
				this.currentControl.AutoScrollPosition = new Point(0, 0);
			this.currentControl.PerformLayout();
		}
	}
}
