/*
 * Shows a borderless progress dialog with one or two labelled bars and a Cancel button. Show sizes
 * the dialog for single or dual display and starts a timer whose first tick raises Start, so the
 * caller's work runs once the dialog is on screen. The work reports through ShowProgress,
 * Increment or Reset. Each of these pumps messages so Cancel can be clicked, and each throws
 * ActionCancelledException once it has been. Advancing or resetting the first bar clears the
 * second, which tracks sub-steps in dual display.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Brarira.Framework;
using Brarira.Framework.CE;
using Brarira.Windows.Forms;

namespace Brarira.Framework.Forms
{
	public class Progress : Dialog
	{
		#region Windows Form Designer generated code

		private System.Windows.Forms.Button butCancel;
		private System.Windows.Forms.Label lblStatus;
		private System.Windows.Forms.ProgressBar pgbProgress;
		private System.Windows.Forms.Timer tmrInvoke;
		private System.Windows.Forms.ProgressBar pgbProgress2;
		private System.Windows.Forms.Label lblStatus2;
		private bool _dualDisplay;
		/// <summary>
		/// Set only by the Cancel button and cleared by Show; while true every Increment, Reset and
		/// ShowProgress call throws.
		/// </summary>
		private bool _isCancelled;

		public Progress()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.butCancel = new System.Windows.Forms.Button();
			this.lblStatus = new System.Windows.Forms.Label();
			this.pgbProgress = new System.Windows.Forms.ProgressBar();
			this.tmrInvoke = new System.Windows.Forms.Timer();
			this.pgbProgress2 = new System.Windows.Forms.ProgressBar();
			this.lblStatus2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// butCancel
			// 
			this.butCancel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
			this.butCancel.Location = new System.Drawing.Point(153, 100);
			this.butCancel.Name = "butCancel";
			this.butCancel.Size = new System.Drawing.Size(75, 20);
			this.butCancel.TabIndex = 0;
			this.butCancel.Text = "Cancel";
			this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
			// 
			// lblStatus
			// 
			this.lblStatus.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblStatus.Location = new System.Drawing.Point(4, 28);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(224, 16);
			this.lblStatus.Text = "Please wait . . .";
			// 
			// pgbProgress
			// 
			this.pgbProgress.Location = new System.Drawing.Point(4, 44);
			this.pgbProgress.Name = "pgbProgress";
			this.pgbProgress.Size = new System.Drawing.Size(224, 16);
			// 
			// tmrInvoke
			// 
			this.tmrInvoke.Tick += new System.EventHandler(this.tmrInvoke_Tick);
			// 
			// pgbProgress2
			// 
			this.pgbProgress2.Location = new System.Drawing.Point(4, 80);
			this.pgbProgress2.Name = "pgbProgress2";
			this.pgbProgress2.Size = new System.Drawing.Size(224, 16);
			// 
			// lblStatus2
			// 
			this.lblStatus2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblStatus2.Location = new System.Drawing.Point(4, 64);
			this.lblStatus2.Name = "lblStatus2";
			this.lblStatus2.Size = new System.Drawing.Size(224, 16);
			this.lblStatus2.Text = "Please wait . . .";
			// 
			// Progress
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(232, 127);
			this.Controls.Add(this.pgbProgress2);
			this.Controls.Add(this.lblStatus2);
			this.Controls.Add(this.lblStatus);
			this.Controls.Add(this.butCancel);
			this.Controls.Add(this.pgbProgress);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Progress";
			this.Text = "Progress";
			this.Controls.SetChildIndex(this.pgbProgress, 0);
			this.Controls.SetChildIndex(this.butCancel, 0);
			this.Controls.SetChildIndex(this.lblStatus, 0);
			this.Controls.SetChildIndex(this.lblStatus2, 0);
			this.Controls.SetChildIndex(this.pgbProgress2, 0);
			this.ResumeLayout(false);
		}
		#endregion
	
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}


		private event EventHandler StartEvent; 
		public event EventHandler Start 
		{
			add { StartEvent += value; }
			remove { StartEvent -= value; }
		}

		private int PrimaryValue
		{
			get 
			{
				return this.pgbProgress.Value;
			}
			// Grows Maximum instead of failing when the value passes it, then blanks the second
			// label and bar, so each step of the first bar starts the second from zero.
			set
			{
				if(value > this.pgbProgress.Maximum) 
				{
					this.pgbProgress.Maximum = value;
				}
				this.pgbProgress.Value = value;
				this.lblStatus2.Text = string.Empty;
				this.pgbProgress2.Maximum = 0;
				this.pgbProgress2.Value = 0;
			}
		}

		private int PrimaryMinimum
		{
			get
			{
				return this.pgbProgress.Minimum;
			}
			set
			{
				if(value < this.pgbProgress.Value) 
				{
					this.pgbProgress.Value = value;
				}
				this.pgbProgress.Minimum = value;
			}
		}

		private int SecondaryValue
		{
			get 
			{
				return this.pgbProgress2.Value;
			}
			set
			{
				if(value > this.pgbProgress2.Maximum) 
				{
					this.pgbProgress2.Maximum = value;
				}
				this.pgbProgress2.Value = value;
			}
		}

		private int SecondaryMinimum
		{
			get
			{
				return this.pgbProgress2.Minimum;
			}
			set
			{
				this.pgbProgress2.Minimum = value;
			}
		}

		public int Maximum1
		{
			// Set the maximum value of the progress bar. The value
			// property is automatically adjusted if the current value
			// is greater than the new maximum.
			//
			get 
			{
				return this.pgbProgress.Maximum;
			}
			set 
			{
				if (this.pgbProgress.Value > value)
				{
					this.pgbProgress.Value = value;
				}
				this.pgbProgress.Maximum = value;
			}
		}

		public int Maximum2
		{
			// Set the maximum value of the progress bar. The value
			// property is automatically adjusted if the current value
			// is greater than the new maximum.
			//
			get 
			{
				return this.pgbProgress2.Maximum;
			}
			set 
			{
				if (this.pgbProgress2.Value > value)
				{
					this.pgbProgress2.Value = value;
				}
				this.pgbProgress2.Maximum = value;
			}
		}

		public bool IsCancelled
		{
			get 
			{
				return this._isCancelled;
			}
		}

		public string Description
		{
			// Each new description starts a new step of the work, so the first bar starts again
			// from zero under it.
			get 
			{
				return this.lblStatus.Text;
			}
			set 
			{
				Reset(value, this.Maximum1, ProgressBar.Primary);
			}
		}

		public void OnProgress(object sender, ProgressEventArgs e)
		{
			// One event per item done moves the first bar on by one, out of e.Maximum.
			Increment(this.lblStatus.Text, e.Maximum, ProgressBar.Primary);
		}

		public void Show(string caption, bool dualDisplay)
		{
			this._dualDisplay = dualDisplay;
			this.lblStatus2.Visible = dualDisplay;
			this.pgbProgress2.Visible = dualDisplay;
			Size dialogSize = new Size();
			// Dual display needs the taller dialog, 130 high against 94, and the Width field here
			// carries the Cancel button's top, 100 against 64, both scaled from the 96 dpi design.
			dialogSize.Height = dualDisplay ? 130 : 94;
			dialogSize.Width = dualDisplay ? 100 : 64;
			dialogSize = Brarira.Framework.CE.Program.AutoScaleSize(this.AutoScaleDimensions, dialogSize);
			this.Height = dialogSize.Height;
			this.butCancel.Top = dialogSize.Width;
			// Places the dialog's top-left at (4, 28), scaled by the same factor.
			dialogSize = Brarira.Framework.CE.Program.AutoScaleSize(this.AutoScaleDimensions, new Size(4,28));
			this.Location = new Point(dialogSize.Width, dialogSize.Height);
			this._isCancelled = false;
			this.Text = caption;
			base.Show();
			Application.DoEvents();
			// Enabled last, after the dialog has painted, so the Start handler runs on the first
			// tick and not inside Show.
			this.tmrInvoke.Enabled = true;
		}

		private void BaseShow()
		{
			base.Show();
		}

		private DialogResult BaseShowDialog()
		{
			return base.ShowDialog();
		}

		public void ShowProgress(ProgressEventArgs e)
		{
			// Resets the device idle timer so long work does not let the device suspend, then
			// pumps messages so a pending Cancel click is seen before the bar changes.
			SystemIdleTimerReset();
			Application.DoEvents();
			if (this._isCancelled)
			{
				throw new ActionCancelledException();
			}
			ProgressBar whichBar = e.ProgressBar;
			if (whichBar == ProgressBar.Default)
			{
				whichBar = this._dualDisplay ? ProgressBar.Secondary : ProgressBar.Primary;
			}
			if (e.Reset)
			{
				Reset(e.StatusMessage, e.Maximum, whichBar);
				// Clearing the flag lets the caller pass the same args again and have them count
				// as an increment.
				e.Reset = false;
			}
			else
			{
				Increment(e.StatusMessage, e.Maximum, whichBar);
			}
			Application.DoEvents();
		}
		
		public void Increment(string statusMessage)
		{
            Increment(statusMessage, this._dualDisplay ? this.Maximum2 : this.Maximum1, this._dualDisplay ? ProgressBar.Secondary : ProgressBar.Primary);
    	}

		public void Increment(string statusMessage, int maximum, ProgressBar progressBar)
		{
			Application.DoEvents();
			if (this._isCancelled) 
			{
				throw new ActionCancelledException();
			}
			switch(progressBar)
			{
				case ProgressBar.Primary:
					// Setting the maximum first can clamp the value: value 5 with maximum 3 drops
					// to 3, then the +1 makes 4, which raises Maximum to 4.
					this.Maximum1 = maximum;
					this.PrimaryValue = this.PrimaryValue + 1;
					this.lblStatus.Text = statusMessage;
					break;
				case ProgressBar.Secondary:
					this.Maximum2 = maximum;
					this.SecondaryValue = this.SecondaryValue + 1;
					this.lblStatus2.Text = statusMessage;
					break;
			}
			Application.DoEvents();
		}

        /// <summary>
        /// Resets whichever bar Increment(string) would advance: the second in dual display, else
        /// the first.
        /// </summary>
        public void Reset(string statusMessage, int maximum) 
        {
            Reset(statusMessage, maximum, this._dualDisplay ? ProgressBar.Secondary : ProgressBar.Primary);
        }

        public void Reset(string statusMessage, int maximum, ProgressBar progressBar) 
        {
            Application.DoEvents();
            if (this._isCancelled) 
            {
                throw new ActionCancelledException();
            }
            switch(progressBar)
            {
                case ProgressBar.Primary:
                    this.PrimaryValue = 0;
                    this.Maximum1 = maximum;
                    this.lblStatus.Text = statusMessage;
                    break;
                case ProgressBar.Secondary:
                    this.SecondaryValue = 0;
                    this.Maximum2 = maximum;
                    this.lblStatus2.Text = statusMessage;
                    break;
            }
            Application.DoEvents();
        }

		private void BaseClose()
		{
			base.Close();
		}

		public void Stop()
		{
			BaseClose();
			Application.DoEvents();
		}

		private void tmrInvoke_Tick(object sender, EventArgs e)
		{
			// Disabled before raising Start so Start fires once per Show rather than on every
			// interval.
			this.tmrInvoke.Enabled = false;
			if (this.StartEvent != null)
			{
				this.StartEvent(this, new EventArgs());
			}
		}

		/// <summary>
		/// Only flags the request; the work stops at its next progress call, which throws
		/// ActionCancelledException.
		/// </summary>
		private void butCancel_Click(object sender, System.EventArgs e)
		{
			// Cancel processing
			this._isCancelled = true;

			this.lblStatus.Text = "Cancelling . . .";
			this.butCancel.Enabled = false;
			Application.DoEvents();
		}

		/// <summary>
		/// Windows CE call that resets the system idle timer, keeping the device from going idle
		/// while work reports progress.
		/// </summary>
		[DllImport("coredll.dll", EntryPoint="SystemIdleTimerReset")]    
		extern private static void SystemIdleTimerReset(); 
    }
}
