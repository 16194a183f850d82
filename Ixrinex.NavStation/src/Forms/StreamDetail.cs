/*
 * Edits one tidal diamond (description, standard port, latitude, longitude) and its thirteen
 * hourly streams, from six hours before high water (-6) to six hours after (+6). One of the
 * ShowDialog overloads loads an existing diamond or starts a new one for a given port. LoadStreams
 * then hands each hour button its stream and shows hour -6. Every move to another hour, by hour
 * button, toolbar arrow or arrow key, first runs Save, which checks the fields and writes the
 * diamond and the current hour's stream; a failed Save keeps the user on the same hour. Save and
 * Delete raise the Saved and Deleted events for whoever owns the form.
 */
namespace Ixrinex.NavStation.Forms {
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Data; 
    using System.Data.SqlServerCe;
    
    using Brarira.Data;
    using Brarira.Windows.Forms;
    using Brarira.Framework;

	using Microsoft.WindowsCE.Forms;

	using Ixrinex.NavStation;
	using HourButton = Ixrinex.NavStation.Controls.HourButton;

	public class StreamDetail : System.Windows.Forms.Form {
		/// <summary>
		/// Diamond being edited; a new instance is made on each ShowDialog call and shared by
		/// loading, saving and deleting.
		/// </summary>
		private TidalDiamond _tidalDiamond;

		/// <summary>
		/// Raised only when the diamond's own fields changed and were written, not when only a
		/// stream was saved.
		/// </summary>
		public event System.EventHandler Saved;
		public event System.EventHandler Deleted;

		private System.Windows.Forms.Panel pnlInput;
		private HourButton hour6m;
		private HourButton hour6p;
		private HourButton hour1m;
		private HourButton hour2m;
		private HourButton hour3m;
		private HourButton hour4m;
		private HourButton hour5m;
		private HourButton hour5p;
		private HourButton hour4p;
		private HourButton hour3p;
		private HourButton hour2p;
		private HourButton hour1p;
        private HourButton hourHW;
		private System.Windows.Forms.Label lblRateNp;
		private System.Windows.Forms.Label lblRateSp;
		private System.Windows.Forms.Label lblDirection;
		private System.Windows.Forms.Label lblLongitude;
		private System.Windows.Forms.Label lblLatitude;
		private System.Windows.Forms.Label lblStreamCaption;
		private System.Windows.Forms.Label lblStdPort;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.ToolBar tbrStream;
        private System.Windows.Forms.ImageList imageList;
        private Brarira.Windows.Forms.TextBox txtStandardPort;
        private Brarira.Windows.Forms.TextBox txtRateNp;
        private Brarira.Windows.Forms.TextBox txtRateSp;
        private Brarira.Windows.Forms.TextBox txtDirection;
        private Ixrinex.NavStation.Controls.Position posLongitude;
        private Ixrinex.NavStation.Controls.Position posLatitude;
        private Brarira.Windows.Forms.TextBox txtDescription;
		private System.Windows.Forms.VScrollBar vsbForm;
		private System.Windows.Forms.MainMenu mnuMail;
        private Microsoft.WindowsCE.Forms.InputPanel inputPanel;

		/// <summary>
		/// Hour shown in the stream fields, kept within -6..6 by every navigation path; 0 is the
		/// high-water button.
		/// </summary>
		private int _currentHour = -6;

		public StreamDetail() {
		    InitializeComponent();
            InitializeNonDesigner();
            // The toolbar lies in the client area here, over the caption of the input panel.
            tbrStream.BringToFront();
			// Runs after InitializeNonDesigner so the text boxes and hour buttons created there
			// also get the focus-on-click handler.
			LoopControls(this);
            KeyUp += new KeyEventHandler(StreamDetail_KeyUp);
        }

		protected override void Dispose( bool disposing ) {
	        #region Dispose
		    base.Dispose( disposing );
			#endregion
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// The scroll bar starts hidden with a placeholder maximum; SetupScrollBar sets its real
		/// range and visibility later.
		/// </summary>
		private void InitializeComponent() {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StreamDetail));
            this.mnuMail = new System.Windows.Forms.MainMenu();
            this.inputPanel = new Microsoft.WindowsCE.Forms.InputPanel();
            this.pnlInput = new System.Windows.Forms.Panel();
            this.lblRateNp = new System.Windows.Forms.Label();
            this.lblRateSp = new System.Windows.Forms.Label();
            this.lblDirection = new System.Windows.Forms.Label();
            this.lblLongitude = new System.Windows.Forms.Label();
            this.lblLatitude = new System.Windows.Forms.Label();
            this.lblStreamCaption = new System.Windows.Forms.Label();
            this.lblStdPort = new System.Windows.Forms.Label();
            this.lblDescription = new System.Windows.Forms.Label();
            this.tbrStream = new System.Windows.Forms.ToolBar();
            this.imageList = new System.Windows.Forms.ImageList();
            this.vsbForm = new System.Windows.Forms.VScrollBar();
            // 
            // inputPanel
            // 
            this.inputPanel.EnabledChanged += new System.EventHandler(this.inputPanel_EnabledChanged);
            // 
            // pnlInput
            // 
            this.pnlInput.Controls.Add(this.lblRateNp);
            this.pnlInput.Controls.Add(this.lblRateSp);
            this.pnlInput.Controls.Add(this.lblDirection);
            this.pnlInput.Controls.Add(this.lblLongitude);
            this.pnlInput.Controls.Add(this.lblLatitude);
            this.pnlInput.Controls.Add(this.lblStreamCaption);
            this.pnlInput.Controls.Add(this.lblStdPort);
            this.pnlInput.Controls.Add(this.lblDescription);
            this.pnlInput.Size = new System.Drawing.Size(240, 268);
            this.pnlInput.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlInput_Paint);
            // 
            // lblRateNp
            // 
            this.lblRateNp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.lblRateNp.Location = new System.Drawing.Point(4, 200);
            this.lblRateNp.Size = new System.Drawing.Size(65, 20);
            this.lblRateNp.Text = "Rate (np):";
            // 
            // lblRateSp
            // 
            this.lblRateSp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.lblRateSp.Location = new System.Drawing.Point(4, 176);
            this.lblRateSp.Size = new System.Drawing.Size(65, 20);
            this.lblRateSp.Text = "Rate (sp):";
            // 
            // lblDirection
            // 
            this.lblDirection.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.lblDirection.Location = new System.Drawing.Point(4, 152);
            this.lblDirection.Size = new System.Drawing.Size(65, 20);
            this.lblDirection.Text = "Direction:";
            // 
            // lblLongitude
            // 
            this.lblLongitude.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.lblLongitude.Location = new System.Drawing.Point(4, 104);
            this.lblLongitude.Size = new System.Drawing.Size(65, 20);
            this.lblLongitude.Text = "Longitude:";
            // 
            // lblLatitude
            // 
            this.lblLatitude.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.lblLatitude.Location = new System.Drawing.Point(4, 80);
            this.lblLatitude.Size = new System.Drawing.Size(65, 20);
            this.lblLatitude.Text = "Latitude:";
            // 
            // lblStreamCaption
            // 
            this.lblStreamCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblStreamCaption.ForeColor = System.Drawing.Color.Navy;
            this.lblStreamCaption.Location = new System.Drawing.Point(4, 4);
            this.lblStreamCaption.Size = new System.Drawing.Size(201, 16);
            this.lblStreamCaption.Text = "Tidal Stream details";
            // 
            // lblStdPort
            // 
            this.lblStdPort.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.lblStdPort.Location = new System.Drawing.Point(4, 56);
            this.lblStdPort.Size = new System.Drawing.Size(65, 20);
            this.lblStdPort.Text = "Std Port:";
            // 
            // lblDescription
            // 
            this.lblDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.lblDescription.Location = new System.Drawing.Point(4, 32);
            this.lblDescription.Size = new System.Drawing.Size(65, 20);
            this.lblDescription.Text = "Description:";
            // 
            // tbrStream
            // 
            this.tbrStream.ImageList = this.imageList;
            // 
            // imageList
            // 
            this.imageList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
            this.imageList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
            this.imageList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource2"))));
            this.imageList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource3"))));
            this.imageList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource4"))));
            this.imageList.ImageSize = new System.Drawing.Size(16, 16);
            // 
            // vsbForm
            // 
            this.vsbForm.LargeChange = 1;
            this.vsbForm.Location = new System.Drawing.Point(224, 0);
            this.vsbForm.Maximum = 32767;
            this.vsbForm.Size = new System.Drawing.Size(17, 201);
            this.vsbForm.Visible = false;
            this.vsbForm.ValueChanged += new System.EventHandler(this.vsbForm_ValueChanged);
            // 
            // StreamDetail
            // 
            this.ClientSize = new System.Drawing.Size(234, 243);
            this.ControlBox = false;
            this.Controls.Add(this.vsbForm);
            this.Controls.Add(this.pnlInput);
            this.Controls.Add(this.tbrStream);
            this.Menu = this.mnuMail;
            this.MinimizeBox = false;
            this.Text = "NavStation";
        }
		#endregion

        /// <summary>
        /// The toolbar handler tells buttons apart by ImageIndex, so the index given to each button
        /// here is also its action code.
        /// </summary>
        private void InitializeNonDesigner() {
            //
            // Create and set up controls not handled by the Forms Designer
            //
            this.txtStandardPort = new Brarira.Windows.Forms.TextBox();
            this.txtRateNp = new Brarira.Windows.Forms.TextBox();
            this.txtRateSp = new Brarira.Windows.Forms.TextBox();
            this.txtDirection = new Brarira.Windows.Forms.TextBox();
            this.txtDescription = new Brarira.Windows.Forms.TextBox();
            this.posLatitude = new Ixrinex.NavStation.Controls.Position(PositionComponent.Latitude);
            this.posLongitude = new Ixrinex.NavStation.Controls.Position(PositionComponent.Longitude);
            this.hour6m = new HourButton();
            this.hour6p = new HourButton();
            this.hour1m = new HourButton();
            this.hour2m = new HourButton();
            this.hour3m = new HourButton();
            this.hour4m = new HourButton();
            this.hour5m = new HourButton();
            this.hour5p = new HourButton();
            this.hour4p = new HourButton();
            this.hour3p = new HourButton();
            this.hour2p = new HourButton();
            this.hour1p = new HourButton();
            this.hourHW = new HourButton();
            // 
            // txtStandardPort
            // 
            this.txtStandardPort.Parent = this.pnlInput;
            this.txtRateNp.Parent = this.pnlInput;
            this.txtRateSp.Parent = this.pnlInput;
            this.txtDirection.Parent = this.pnlInput;
            this.txtDescription.Parent = this.pnlInput;
            this.posLatitude.Parent = this.pnlInput;
            this.posLongitude.Parent = this.pnlInput;
            this.hour6m.Parent = this.pnlInput;
            this.hour6p.Parent = this.pnlInput;
            this.hour1m.Parent = this.pnlInput;
            this.hour2m.Parent = this.pnlInput;
            this.hour3m.Parent = this.pnlInput;
            this.hour4m.Parent = this.pnlInput;
            this.hour5m.Parent = this.pnlInput;
            this.hour5p.Parent = this.pnlInput;
            this.hour4p.Parent = this.pnlInput;
            this.hour3p.Parent = this.pnlInput;
            this.hour2p.Parent = this.pnlInput;
            this.hour1p.Parent = this.pnlInput;
            this.hourHW.Parent = this.pnlInput;
            // The -6 to -1 buttons sit 16 pixels apart from x=4 to x=84, HW at x=100, and +1 to +6
            // run from x=124 to x=204.
            this.hour6m.Location = new Point(4, 132);
            this.hour6m.Click += new EventHandler(hour_Click);
            this.hour6p.Location = new Point(204, 132);
            this.hour6p.Click += new EventHandler(hour_Click);
            this.hour1m.Location = new Point(84, 132);
            this.hour1m.Click += new EventHandler(hour_Click);
            this.hour2m.Location = new Point(68, 132);
            this.hour2m.Click += new EventHandler(hour_Click);
            this.hour3m.Location = new Point(52, 132);
            this.hour3m.Click += new EventHandler(hour_Click);
            this.hour4m.Location = new Point(36, 132);
            this.hour4m.Click += new EventHandler(hour_Click);
            this.hour5m.Location = new Point(20, 132);
            this.hour5m.Click += new EventHandler(hour_Click);
            this.hour5p.Location = new Point(188, 132);
            this.hour5p.Click += new EventHandler(hour_Click);
            this.hour4p.Location = new Point(172, 132);
            this.hour4p.Click += new EventHandler(hour_Click);
            this.hour3p.Location = new Point(156, 132);
            this.hour3p.Click += new EventHandler(hour_Click);
            this.hour2p.Location = new Point(140, 132);
            this.hour2p.Click += new EventHandler(hour_Click);
            this.hour1p.Location = new Point(124, 132);
            this.hour1p.Click += new EventHandler(hour_Click);
            this.hourHW.Location = new Point(100, 132);
            this.hourHW.Click += new EventHandler(hour_Click);
            this.txtDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.txtDescription.Bounds = new System.Drawing.Rectangle(80, 32, 130, 20);
            this.txtDescription.MaxLength = 50;
            this.txtDescription.IsMandatory = true;
            this.txtDescription.Caption = "Description";
            this.txtStandardPort.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.txtStandardPort.Bounds = new System.Drawing.Rectangle(80, 56, 130, 20);
            this.txtStandardPort.MaxLength = 50;
            this.txtStandardPort.ReadOnly = true;
            this.txtStandardPort.IsMandatory = true;
            this.txtStandardPort.Caption = "Standard port";
            this.txtRateNp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.txtRateNp.Bounds = new System.Drawing.Rectangle(80, 200, 45, 20);
            // Three characters at one decimal place allow values such as "2.5" within the 0 to 9.9
            // range.
            this.txtRateNp.MaxLength = 3;
            this.txtRateNp.IsMandatory = true;
            this.txtRateNp.Style = Brarira.Windows.Forms.TextBoxStyle.Numeric;
            this.txtRateNp.MinNumericValue = 0;
            this.txtRateNp.MaxNumericValue = 9.9;
            this.txtRateNp.DecimalPlaces = 1;
            this.txtRateNp.Caption = "Rate (np)";
            this.txtRateSp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.txtRateSp.Bounds = new System.Drawing.Rectangle(80, 176, 45, 20);
            this.txtRateSp.MaxLength = 3;
            this.txtRateSp.IsMandatory = true;
            this.txtRateSp.Style = Brarira.Windows.Forms.TextBoxStyle.Numeric;
            this.txtRateSp.MinNumericValue = 0;
            this.txtRateSp.MaxNumericValue = 9.9;
            this.txtRateSp.DecimalPlaces = 1;
            this.txtRateSp.Caption = "Rate (sp)";
            this.txtDirection.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            // Direction is whole degrees 0 to 359; Save casts its numeric value to int.
            this.txtDirection.Bounds = new System.Drawing.Rectangle(80, 152, 45, 20);
            this.txtDirection.MaxLength = 3;
            this.txtDirection.IsMandatory = true;
            this.txtDirection.Style = Brarira.Windows.Forms.TextBoxStyle.Numeric;
            this.txtDirection.MinNumericValue = 0;
            this.txtDirection.MaxNumericValue = 359;
            this.txtDirection.Caption = "Direction";
            this.posLatitude.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.posLatitude.Bounds = new System.Drawing.Rectangle(80, 80, 130, 20);
            this.posLatitude.IsMandatory = true;
            this.posLatitude.ValidationDescription = "Latitude";
            this.posLongitude.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.posLongitude.Bounds = new System.Drawing.Rectangle(80, 104, 130, 20);
            this.posLongitude.IsMandatory = true;
            this.posLongitude.ValidationDescription = "Longitude";
            this.tbrStream.Buttons.Add(new ToolBarButton());
            this.tbrStream.Buttons[0].ImageIndex = 0;
            this.tbrStream.Buttons.Add(new ToolBarButton());
            this.tbrStream.Buttons[1].ImageIndex = 1;
            this.tbrStream.Buttons.Add(new ToolBarButton());
            this.tbrStream.Buttons[2].ImageIndex = 2;
            this.tbrStream.Buttons.Add(new ToolBarButton());
            this.tbrStream.Buttons[3].ImageIndex = 3;
            this.tbrStream.Buttons.Add(new ToolBarButton());
            this.tbrStream.Buttons[4].ImageIndex = 4;
            // Button order: 0 previous hour, 1 next hour, 2 save and close, 3 delete, 4 close
            // without saving.
            this.tbrStream.ButtonClick += new ToolBarButtonClickEventHandler(tbrStream_ButtonClick);
        }

        /// <summary>
        /// Draws a rule across the panel at y=20, just under the caption label, which ends at y=20.
        /// </summary>
        private void pnlInput_Paint(object sender, System.Windows.Forms.PaintEventArgs e) {
            e.Graphics.DrawLine(new Pen(Color.Black), 0, 20, 240, 20);
        }

		/// <summary>
		/// Saves the hour on screen before switching; on a validation or save error the current
		/// hour stays shown.
		/// </summary>
		private void hour_Click(object sender, EventArgs e) {
			if (!Save()) return;
			HourButton btn = sender as HourButton;
			LoadStream(btn.Stream.Hour);
		}

		private void tbrStream_ButtonClick(object sender, ToolBarButtonClickEventArgs e) {
			// Switches on ImageIndex, not on button identity; see the order set in
			// InitializeNonDesigner.
			switch(e.Button.ImageIndex) {
				case 0:
					if (!Save()) return;
					// Steps are limited to -6..6, and LoadStream hides the arrow that would go
					// past either end.
					if (_currentHour > -6) LoadStream(_currentHour - 1);
					break;
				case 1:
					if (!Save()) return;
					if (_currentHour < 6) LoadStream(_currentHour + 1);
					break;
				case 2:
                    // A stream Id of -1 marks an hour with no saved details. The current hour is
                    // left out because the Save below stores it, so the prompt appears only when
                    // another hour is still empty; Cancel is the default button.
                    if (((_currentHour != -6 && hour6m.Stream.Id == -1) || 
                        (_currentHour != -5 && hour5m.Stream.Id == -1) ||
                        (_currentHour != -4 && hour4m.Stream.Id == -1) || 
                        (_currentHour != -3 && hour3m.Stream.Id == -1) ||
                        (_currentHour != -2 && hour2m.Stream.Id == -1) || 
                        (_currentHour != -1 && hour1m.Stream.Id == -1) ||
                        (_currentHour != 0 && hourHW.Stream.Id == -1) || 
                        (_currentHour != 1 && hour1p.Stream.Id == -1) ||
                        (_currentHour != 2 && hour2p.Stream.Id == -1) || 
                        (_currentHour != 3 && hour3p.Stream.Id == -1) ||
                        (_currentHour != 4 && hour4p.Stream.Id == -1) || 
                        (_currentHour != 5 && hour5p.Stream.Id == -1) ||
                        (_currentHour != 6 && hour6p.Stream.Id == -1)) 
                        && MessageBox.Show("One or more tidal hours do not yet have details.\nDo you wish to continue?", Brarira.Framework.Application.Title, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Cancel) return;
					if (!Save()) return;
					Close();
					Cursor.Current = Cursors.Default;
					break;
				// Delete is visible only once the diamond exists in storage; it is hidden for a
				// new diamond until its first save.
				case 3:
					if (MessageBox.Show("Are you sure you want to delete this tidal diamond and all associated streams?", Brarira.Framework.Application.Title, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Cancel) return;
					Cursor.Current = Cursors.WaitCursor;
					try {
						// If Delete throws ApplicationException, the message is shown and the form
						// stays open without raising Deleted.
						_tidalDiamond.Delete();
					}
                    catch (System.ApplicationException ex) {
						Cursor.Current = Cursors.Default;
						MessageBox.Show(ex.Message, Brarira.Framework.Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
						break;
					}
					if (Deleted != null) Deleted(this, new EventArgs());
					Close();
					Cursor.Current = Cursors.Default;
					break;
				case 4:
					Close();
					break;
			}
		}

		/// <summary>
		/// Finds a button by the hour of its assigned stream, so it works only after LoadStreams
		/// has given every button a stream. It returns null when no button matches.
		/// </summary>
		private HourButton GetHourButton(int hour) {
			foreach(Control control in pnlInput.Controls) {
				// Compares the exact type name, so a subclass of HourButton would not match.
				if (control.GetType().ToString() == "Ixrinex.NavStation.Controls.HourButton") {
					HourButton btn = control as HourButton;
					if (btn.Stream.Hour == hour) return btn;
				}
			}
			return null;
		}

		/// <summary>
		/// Pulls focus from the clicked control to the form itself, so the form's KeyUp handler
		/// receives later key presses.
		/// </summary>
		private void AnyControl_Click(object sender, EventArgs e) {
			Focus();
		}

		/// <summary>
		/// Walks the whole tree depth first; a control added after this call gets no focus handler.
		/// </summary>
		public void LoopControls(System.Windows.Forms.Control control) {
			foreach (Control c in control.Controls) {
				c.Click += new EventHandler(AnyControl_Click);
				if (c.Controls.Count > 0) LoopControls(c);
			}
		}

		/// <summary>
		/// Each key release first runs Save, so a validation error blocks the move and shows a
		/// warning.
		/// </summary>
		private void StreamDetail_KeyUp(object sender, KeyEventArgs e) {
			if (!Save()) return;
			// Up and Right step to the next hour; Down and Left step to the previous one. Both
			// stop at the ends of the -6..6 range.
			switch(e.KeyCode.ToString()) {
				case "Up":
				case "Right":
					if (_currentHour < 6) LoadStream(_currentHour + 1);
					break;
				case "Down":
				case "Left":
					if (_currentHour > -6) LoadStream(_currentHour - 1);
					break;
			}
		}

		/// <summary>
		/// Moving the panel up by the scroll value scrolls its contents; at value 30 the panel's
		/// top sits at y=-30.
		/// </summary>
		private void vsbForm_ValueChanged(object sender, EventArgs e) {
			pnlInput.Top = -vsbForm.Value;
		}

		/// <summary>
		/// Showing or hiding the soft input panel changes the visible height, so the scroll range
		/// is recalculated.
		/// </summary>
		private void inputPanel_EnabledChanged(object sender, System.EventArgs e) {
			SetupScrollBar();
		}

		/// <summary>
		/// Opens an existing diamond; the parameterless ShowDialog must not be used, because this
		/// class replaces it.
		/// </summary>
		public DialogResult ShowDialog(int tidalDiamondId) {
			// When the form is reused, the button marked by the last session is cleared before the
			// hour resets to -6; LoadStream would otherwise clear the -6 button instead.
			if (_currentHour != -6) {
				HourButton btn = GetHourButton(_currentHour);
				btn.IsCurrent = false;
			}
			_currentHour = -6;
			_tidalDiamond = new TidalDiamond(tidalDiamondId);
			//
			// Display the tidal diamond
			//
			this.txtDescription.Text = _tidalDiamond.Description;
			this.txtStandardPort.Text = _tidalDiamond.StandardPortName;
			this.posLatitude.Value = _tidalDiamond.Position.Latitude;
			this.posLongitude.Value = _tidalDiamond.Position.Longitude;
			// Delete is shown because this diamond already exists.
			this.tbrStream.Buttons[3].Visible = true;
			LoadStreams();
			return base.ShowDialog();
		}

		/// <summary>
		/// Starts a new diamond for the given port with an empty description and position 0,0; the
		/// port's Id and Name are copied in.
		/// </summary>
		public DialogResult ShowDialog(int tidalDiamondId, Port standardPort) {
			if (_currentHour != -6) {
				HourButton btn = GetHourButton(_currentHour);
				btn.IsCurrent = false;
			}
			_currentHour = -6;
			_tidalDiamond = new TidalDiamond(tidalDiamondId);
			// The port field is read-only, so this Id is the only way the new diamond gets its
			// standard port.
			_tidalDiamond.StandardPortId = standardPort.Id;
			//
			// Display the default tidal diamond
			//
			this.txtDescription.Text = "";
			this.txtStandardPort.Text = standardPort.Name;
			this.posLatitude.Value = 0;
			this.posLongitude.Value = 0;
			this.tbrStream.Buttons[3].Visible = false;
			LoadStreams();
			return base.ShowDialog();
		}

		/// <summary>
		/// Inside this class a call with no arguments resolves here, returns Cancel and shows
		/// nothing; the overloads call base.ShowDialog to actually open the form.
		/// </summary>
		private new DialogResult ShowDialog() {
			return DialogResult.Cancel;
		}

		/// <summary>
		/// Every button must have a stream before LoadStream runs, because GetHourButton matches
		/// buttons by their stream's hour.
		/// </summary>
		private void LoadStreams() {
			hour6m.Stream = _tidalDiamond.GetStream(-6);
			hour5m.Stream = _tidalDiamond.GetStream(-5);
			hour4m.Stream = _tidalDiamond.GetStream(-4);
			hour3m.Stream = _tidalDiamond.GetStream(-3);
			hour2m.Stream = _tidalDiamond.GetStream(-2);
			hour1m.Stream = _tidalDiamond.GetStream(-1);
			hourHW.Stream = _tidalDiamond.GetStream(0);
			hour1p.Stream = _tidalDiamond.GetStream(1);
			hour2p.Stream = _tidalDiamond.GetStream(2);
			hour3p.Stream = _tidalDiamond.GetStream(3);
			hour4p.Stream = _tidalDiamond.GetStream(4);
			hour5p.Stream = _tidalDiamond.GetStream(5);
			hour6p.Stream = _tidalDiamond.GetStream(6);
			// Unmarks the -6 button (already -6) and marks it again, then fills the stream fields.
			LoadStream(_currentHour);
			txtDescription.Focus();
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Unmarks the old hour's button before updating _currentHour, then marks the new one; if
		/// these steps are swapped, both buttons stay marked.
		/// </summary>
		private void LoadStream(int hour) {
			Cursor.Current = Cursors.WaitCursor;
			//
			// Mark the previous hour button as non-current and the new hour as current
			//
			HourButton btn = GetHourButton(_currentHour);
			btn.IsCurrent = false;
			_currentHour = hour;
			btn = GetHourButton(_currentHour);
			btn.IsCurrent = true;
			//
			// Display the stream details
			//
			Stream s = _tidalDiamond.GetStream(_currentHour);
			this.txtDirection.Text = s.Direction.ToString();
			this.txtRateNp.Text = s.RateNp.ToString();
			this.txtRateSp.Text = s.RateSp.ToString();
			// At -6 the previous-hour button is hidden; at +6 the next-hour button is hidden.
			this.tbrStream.Buttons[0].Visible = !(_currentHour == -6);
			this.tbrStream.Buttons[1].Visible = !(_currentHour == 6);
			//
			// Move focus to direction
			//
			txtDirection.Focus();
			txtDirection.SelectAll();
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Returns false after showing a warning at the first check or save that fails; callers
		/// then stay on the current hour and the form stays open.
		/// </summary>
		private bool Save() {
			Cursor.Current = Cursors.WaitCursor;
			//
			// Validate the user input
			//
			try {
				// Fields are checked in on-screen order; the first ValidationException ends the
				// checks, so only one message shows.
				this.txtDescription.Validate();
				this.txtStandardPort.Validate();
				this.posLatitude.Validate();
				this.posLongitude.Validate();
				this.txtDirection.Validate();
				this.txtRateNp.Validate();
				this.txtRateSp.Validate();
			}
			catch(ValidationException e) {
				Cursor.Current = Cursors.Default;
				MessageBox.Show(e.Message, Brarira.Framework.Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				return false;
			}
			//
			// Save the tidal diamond details
			//
			if (_tidalDiamond.Description != this.txtDescription.Text || _tidalDiamond.Position.Latitude != this.posLatitude.Value || _tidalDiamond.Position.Longitude != this.posLongitude.Value) {
				_tidalDiamond.Description = this.txtDescription.Text;
				_tidalDiamond.Position = new Position(this.posLatitude.Value, this.posLongitude.Value);
				try {
					_tidalDiamond.Save();
				}
				catch (System.ApplicationException e) {
					Cursor.Current = Cursors.Default;
					MessageBox.Show(e.Message, Brarira.Framework.Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
					return false;
				}
                // After its first write a new diamond can be deleted, so the delete button
                // appears.
                this.tbrStream.Buttons[3].Visible = true;
				if (Saved != null) Saved(this, new EventArgs());
			}
			//
			// Save the stream details
			//
			Stream s = _tidalDiamond.GetStream(_currentHour);
			// Uses the diamond Id after the save above, so a stream saved for a new diamond
			// carries the Id just assigned.
			s.TidalDiamondId = _tidalDiamond.Id;
			s.Hour = _currentHour;
			// The cast to int drops any fraction of the direction value.
			s.Direction = (int) this.txtDirection.NumericValue;
			s.RateNp = this.txtRateNp.NumericValue;
			s.RateSp = this.txtRateSp.NumericValue;
			try {
				s.Save();
			}
            catch (System.ApplicationException e) {
				Cursor.Current = Cursors.Default;
				MessageBox.Show(e.Message, Brarira.Framework.Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				return false;
			}
			//
			// Add updated stream details to the tidal diamond
			//
			_tidalDiamond.SetStream(_currentHour, s);
			Cursor.Current = Cursors.Default;
			return true;
		}

		/// <summary>
		/// Matches the scroll range to the space left visible: the desktop area above the soft
		/// input panel when it is shown, otherwise the form's client area.
		/// </summary>
		public void SetupScrollBar() {
			int availableHeight;
			if (inputPanel.Enabled) availableHeight = inputPanel.VisibleDesktop.Height; else availableHeight = this.ClientRectangle.Height;
			vsbForm.Height = availableHeight;
			// Example: panel 268 high in a 243-pixel client area gives 268 - 243 + 48 = 73. With
			// LargeChange 50 the standard scroll bar stops at 73 - 50 + 1 = 24.
			vsbForm.Maximum = pnlInput.Height - availableHeight + 48;
			// A maximum of 48 or less means the panel fits, so it is put back at the top and the
			// bar is hidden.
			if (vsbForm.Maximum <= 48) {
				pnlInput.Top = 0;
				vsbForm.Visible = false;
				return;
			}
			vsbForm.Visible = true;
			vsbForm.BringToFront();
			vsbForm.SmallChange = 20;
			vsbForm.LargeChange = 50;
			// A shrinking range can leave the old value above the new maximum, so it is clamped
			// first.
			if (vsbForm.Value > vsbForm.Maximum) vsbForm.Value = vsbForm.Maximum;
			// Called directly because the value may not change, and then no ValueChanged event
			// fires to reposition the panel.
			vsbForm_ValueChanged(this, new System.EventArgs());
		}
	}
}
