/*
 * Shows a GPS receiver's data on a handheld page with two overlapping panels: a repeater with
 * time, position, course, speed and variation, and a list of raw NMEA sentences with a decoded
 * breakdown of the selected one. The constructor takes the receiver shared through UI.Gps,
 * replacing it only if it is running, and subscribes to its Fix and Stopped events; Dispose
 * removes them. Toolbar taps are dispatched by the tapped button's current image: Start reads
 * Settings, optionally picks a file that later fixes append to, and starts the receiver, while the
 * other images stop it or swap panels. The Fix and Stopped handlers move onto the UI thread before
 * touching controls, and Settings.NmeaSentences decides which sentence types are listed and
 * written.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data.SqlServerCe;
using System.IO;
using System.Windows.Forms;
using Brarira.Data;
using Brarira.Framework;
using Brarira.Windows.Forms;
using Ixrinex.Gps;
using Ixrinex.NavStation;

namespace Ixrinex.NavStation.Controls
{
	/// <summary>
	/// Only one of the two panels is visible at a time; both sit at the origin, and SetView flips
	/// their visibility.
	/// </summary>
	public class Gps : Brarira.Framework.Forms.PageControl
	{
		#region Private Fields
		
		/// <summary>
		/// Indexes into tbrGps.Buttons for the two buttons added in InitializeNonDesigner; they
		/// match those buttons only when the toolbar starts with no buttons.
		/// </summary>
		private enum ToolbarAction { SwapView = 0, Start = 1 }
		private enum GpsView { Repeater, Nmea }

		/// <summary>
		/// Texts for lblStatus: STATUS_START while idle, STATUS_WAITING after a start or without a
		/// usable status, and the other two for Warning and OK.
		/// </summary>
		private const string STATUS_START = "Tap start button on toolbar to receive data";
		private const string STATUS_WAITING = "Waiting for satellite fix";
		private const string STATUS_POOR = "Warning - Poor satellite signal";
		private const string STATUS_OK = "Satellites ok";
		
		/// <summary>
		/// Same object as UI.Gps, kept here so Dispose removes the handlers from the receiver they
		/// were added to.
		/// </summary>
		private Ixrinex.Gps.Nmea _gps;

		private ToolBar tbrGps;

		/// <summary>
		/// Path that fix sentences are appended to; an empty string means no file output. It is
		/// reset on every Start tap.
		/// </summary>
		private string _nmeaOutputFile;

		private System.Windows.Forms.ListBox lstNmea;
		private System.Windows.Forms.Label lblNmeaTitle;
		private System.Windows.Forms.Panel pnlRepeater;
		private System.Windows.Forms.Panel pnlNmea;
		private System.Windows.Forms.Label lblRepeater;
		private System.Windows.Forms.Label lblVariationCaption;
		private System.Windows.Forms.Label lblCMGCaption;
		private System.Windows.Forms.Label lblCMG;
		private System.Windows.Forms.Label lblSOGCaption;
		private System.Windows.Forms.Label lblLongitude;
		private System.Windows.Forms.Label lblStatus;
		private System.Windows.Forms.Label lblVariation;
		private System.Windows.Forms.Label lblSOG;
		private System.Windows.Forms.Label lblLatitude;
		private System.Windows.Forms.Label lblDateTime;
		private Brarira.Windows.Forms.TextBox txtNmeaDetails;

		/// <summary>
		/// Lets _gps_Closed tell a user's Stop tap apart from an emulation file running out;
		/// cleared again at the end of that handler.
		/// </summary>
		private bool isManuallyStopped = false;

		/// <summary>
		/// Suffix shown after the fix time; stays "UTC" unless system time is in use.
		/// </summary>
		private string _timeZone = "UTC";
		#endregion
		
		#region Constructor
		public Gps(ToolBar tbrGps)
		{
			this.tbrGps = tbrGps;
			
			// GPS is dependant on MDI container, so start if new
			if (UI.Gps != null && UI.Gps.Status != ReceiverStatus.Off)
			{
				// A running receiver is stopped and discarded so a new one is created below; one
				// that is already off is reused as is.
				UI.Gps.Stop();
				UI.Gps = null;
			}
			
			if (UI.Gps == null)
			{
				UI.Gps = new Nmea();
			}
			
			_gps = UI.Gps as Nmea;
			((IGps)_gps).Stopped += new EventHandler(_gps_Closed);
			_gps.Fix += new NmeaEventHandler(_gps_Fix);
			
			InitializeComponent();
			InitializeNonDesigner();
			
			// The designer placed the NMEA panel at x 248; moving both panels to the origin makes
			// them overlap, so switching views only changes visibility.
			Size = new Size(240, 268);
			pnlRepeater.Location = new Point(0, 0);
			pnlNmea.Location = new Point(0, 0);
			lblStatus.Text = STATUS_START;
			
			if (Settings.GpsUseSystemTime)
			{
				// For an offset of +9:30, Hours is 9 and Minutes 30, giving "UT 9:30"; a
				// whole-hour offset of +2 gives "UT 2".
				TimeSpan tmz = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now);
				_timeZone = "UT " + tmz.Hours.ToString();
				if (tmz.Minutes != 0) { _timeZone += ":" + tmz.Minutes.ToString(); }

			}
		}
		#endregion
		
		#region Private Methods
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The receiver is shared and outlives this screen, so its events are let go here.
			if (disposing)
			{
				((IGps)_gps).Stopped -= new EventHandler(_gps_Closed);
				_gps.Fix -= new NmeaEventHandler(_gps_Fix);
			}
			base.Dispose( disposing );
		}
		
		/// <summary>
		/// Designer layout; the form-sized ClientSize set at the end is overridden by the Size the
		/// constructor sets afterwards.
		/// </summary>
		private void InitializeComponent()
		{
			pnlNmea = new System.Windows.Forms.Panel();
			lblNmeaTitle = new System.Windows.Forms.Label();
			lstNmea = new System.Windows.Forms.ListBox();
			pnlRepeater = new System.Windows.Forms.Panel();
			lblRepeater = new System.Windows.Forms.Label();
			lblVariationCaption = new System.Windows.Forms.Label();
			lblCMGCaption = new System.Windows.Forms.Label();
			lblCMG = new System.Windows.Forms.Label();
			lblSOGCaption = new System.Windows.Forms.Label();
			lblLongitude = new System.Windows.Forms.Label();
			lblStatus = new System.Windows.Forms.Label();
			lblVariation = new System.Windows.Forms.Label();
			lblSOG = new System.Windows.Forms.Label();
			lblLatitude = new System.Windows.Forms.Label();
			lblDateTime = new System.Windows.Forms.Label();
			// 
			// pnlNmea
			// 
			pnlNmea.Controls.Add(lblNmeaTitle);
			pnlNmea.Controls.Add(lstNmea);
			pnlNmea.Location = new System.Drawing.Point(248, 0);
			pnlNmea.Size = new System.Drawing.Size(240, 268);
			pnlNmea.Visible = false;
			pnlNmea.Paint += new System.Windows.Forms.PaintEventHandler(this.pnl_Paint);
			// 
			// lblNmeaTitle
			// 
			lblNmeaTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			lblNmeaTitle.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(128)));
			lblNmeaTitle.Location = new System.Drawing.Point(4, 4);
			lblNmeaTitle.Size = new System.Drawing.Size(225, 16);
			lblNmeaTitle.Text = "GPS NMEA Output";
			// 
			// lstNmea
			// 
			lstNmea.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
			lstNmea.Location = new System.Drawing.Point(4, 28);
			lstNmea.Size = new System.Drawing.Size(232, 172);
			lstNmea.SelectedIndexChanged += new System.EventHandler(this.lstNmea_SelectedIndexChanged);
			// 
			// pnlRepeater
			// 
			pnlRepeater.Controls.Add(lblRepeater);
			pnlRepeater.Controls.Add(lblVariationCaption);
			pnlRepeater.Controls.Add(lblCMGCaption);
			pnlRepeater.Controls.Add(lblCMG);
			pnlRepeater.Controls.Add(lblSOGCaption);
			pnlRepeater.Controls.Add(lblLongitude);
			pnlRepeater.Controls.Add(lblStatus);
			pnlRepeater.Controls.Add(lblVariation);
			pnlRepeater.Controls.Add(lblSOG);
			pnlRepeater.Controls.Add(lblLatitude);
			pnlRepeater.Controls.Add(lblDateTime);
			pnlRepeater.Size = new System.Drawing.Size(240, 268);
			pnlRepeater.Paint += new System.Windows.Forms.PaintEventHandler(this.pnl_Paint);
			// 
			// lblRepeater
			// 
			lblRepeater.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			lblRepeater.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(128)));
			lblRepeater.Location = new System.Drawing.Point(4, 4);
			lblRepeater.Size = new System.Drawing.Size(225, 16);
			lblRepeater.Text = "GPS Repeater";
			// 
			// lblVariationCaption
			// 
			lblVariationCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
			lblVariationCaption.Location = new System.Drawing.Point(4, 64);
			lblVariationCaption.Size = new System.Drawing.Size(79, 17);
			lblVariationCaption.Text = "Mag. Variation:";
			// 
			// lblCMGCaption
			// 
			lblCMGCaption.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Bold);
			lblCMGCaption.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(128)), ((System.Byte)(128)));
			lblCMGCaption.Location = new System.Drawing.Point(4, 224);
			lblCMGCaption.Size = new System.Drawing.Size(56, 25);
			lblCMGCaption.Text = "CMG";
			// 
			// lblCMG
			// 
			lblCMG.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Bold);
			lblCMG.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(128)), ((System.Byte)(128)));
			lblCMG.Location = new System.Drawing.Point(60, 224);
			lblCMG.Size = new System.Drawing.Size(168, 25);
			// 
			// lblSOGCaption
			// 
			lblSOGCaption.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Bold);
			lblSOGCaption.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(128)), ((System.Byte)(128)));
			lblSOGCaption.Location = new System.Drawing.Point(4, 192);
			lblSOGCaption.Size = new System.Drawing.Size(56, 25);
			lblSOGCaption.Text = "SOG";
			// 
			// lblLongitude
			// 
			lblLongitude.Font = new System.Drawing.Font("Tahoma", 20.25F, System.Drawing.FontStyle.Bold);
			lblLongitude.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(128)), ((System.Byte)(128)));
			lblLongitude.Location = new System.Drawing.Point(4, 136);
			lblLongitude.Size = new System.Drawing.Size(224, 41);
			lblLongitude.Text = "Longitude";
			lblLongitude.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblStatus
			// 
			lblStatus.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
			lblStatus.ForeColor = System.Drawing.Color.Red;
			lblStatus.Location = new System.Drawing.Point(4, 32);
			lblStatus.Size = new System.Drawing.Size(224, 17);
			lblStatus.Text = "Status";
			// 
			// lblVariation
			// 
			lblVariation.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
			lblVariation.Location = new System.Drawing.Point(84, 64);
			lblVariation.Size = new System.Drawing.Size(144, 17);
			// 
			// lblSOG
			// 
			lblSOG.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Bold);
			lblSOG.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(128)), ((System.Byte)(128)));
			lblSOG.Location = new System.Drawing.Point(60, 192);
			lblSOG.Size = new System.Drawing.Size(168, 25);
			// 
			// lblLatitude
			// 
			lblLatitude.Font = new System.Drawing.Font("Tahoma", 20.25F, System.Drawing.FontStyle.Bold);
			lblLatitude.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(128)), ((System.Byte)(128)));
			lblLatitude.Location = new System.Drawing.Point(4, 96);
			lblLatitude.Size = new System.Drawing.Size(224, 41);
			lblLatitude.Text = "Latitude";
			lblLatitude.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblDateTime
			// 
			lblDateTime.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
			lblDateTime.Location = new System.Drawing.Point(4, 48);
			lblDateTime.Size = new System.Drawing.Size(224, 17);
			lblDateTime.Text = "00/00/0000 00:00:00 UTC";
			// 
			// Gps
			// 
			this.ClientSize = new System.Drawing.Size(758, 439);
			this.Controls.Add(pnlRepeater);
			this.Controls.Add(pnlNmea);
			this.Text = "NavStation";
		}
		
		/// <summary>
		/// Must run after InitializeComponent, since the details box is parented to pnlNmea; it
		/// sits below the 172-pixel list, from y 204 to the panel bottom.
		/// </summary>
		private void InitializeNonDesigner()
		{
			txtNmeaDetails = new Brarira.Windows.Forms.TextBox();
			txtNmeaDetails.Parent = pnlNmea;
			txtNmeaDetails.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			txtNmeaDetails.Bounds = new System.Drawing.Rectangle(4, 204, 232, 60);
			txtNmeaDetails.ReadOnly = true;
			txtNmeaDetails.Multiline = true;
			txtNmeaDetails.ScrollBars = ScrollBars.Vertical;
			
			// The SwapView button starts as "show NMEA" and the Start button as "start"; _gps_Closed
			// and SetView rely on these positions.
			tbrGps.Buttons.Add(new ToolBarButton());
			tbrGps.Buttons[(int)ToolbarAction.SwapView].ImageIndex = (int)ToolBarImage.Nmea;
			tbrGps.Buttons.Add(new ToolBarButton());
			tbrGps.Buttons[(int)ToolbarAction.Start].ImageIndex = (int)ToolBarImage.Start;
			// Clicks are told apart by the button's ImageIndex, not by its position.
			tbrGps.ButtonClick += new ToolBarButtonClickEventHandler(tbrGps_ButtonClick);
		}
		#endregion
		
		#region Private Methods
		private void pnl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Draws the rule at y 20, just under the 16-pixel title labels placed at y 4 on both
			// panels.
			e.Graphics.DrawLine(new Pen(Color.Black), 0, 20, 240, 20);
		}
		
		private void tbrGps_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;

			// Each image belongs to a single action: the Start button shows Start or Stop, and the
			// SwapView button shows Nmea or Repeater, the view that a tap opens.
			switch (e.Button.ImageIndex)
			{
				case (int)ToolBarImage.Start:
					
					// Cleared first, so a run without file output never writes to the previous
					// run's file.
					_nmeaOutputFile = "";
					
					if (Settings.GpsWriteNmeaFile)
					{
						SaveFileDialog dlg = new SaveFileDialog();
						dlg.InitialDirectory = Brarira.Framework.Application.Location;
						dlg.Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*";
						dlg.FilterIndex = 1;
						// Cancelling the dialog abandons the start, so the receiver is not
						// started.
						if (dlg.ShowDialog() != DialogResult.OK) { return; }
						_nmeaOutputFile = dlg.FileName;
						if (File.Exists(_nmeaOutputFile))
						{
							if (MessageBox.Show("Do you want to append data to the existing file?", Brarira.Framework.Application.Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1)
								== DialogResult.No)
							{
								// No deletes the file so the run begins it fresh; Yes keeps it,
								// and each fix's append-mode writer adds to its end.
								File.Delete(_nmeaOutputFile);
							}
						}
					}

					// Port, interval and emulation mode are read from Settings on every start, so
					// changed settings take effect at the next start.
					try
					{
						((IGps)_gps).CommPort = Settings.GpsCommPort;
						((IGps)_gps).FixInterval = Settings.GpsInterval;
						_gps.IsEmulation = Settings.GpsEmulation;
						_gps.Start();
					}
					
					catch (Exception ex)
					{
						// On failure the button keeps its Start image and the status text is
						// unchanged, so the user can simply tap Start again.
						Cursor.Current = Cursors.Default;
						MessageBox.Show("Unable to start GPS.\n" + ex.Message,
							Brarira.Framework.Application.Title,
							MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
						return;
					}
					
					lblStatus.Text = STATUS_WAITING;
					lblStatus.ForeColor = Color.Red;
					// Changing the image to Stop is what sends the next tap on this button to the
					// Stop branch.
					e.Button.ImageIndex = (int)ToolBarImage.Stop;
					
				break;

				case (int)ToolBarImage.Stop:
					// The button image is not changed here; _gps_Closed puts the Start image back.
					isManuallyStopped = true;
					_gps.Stop();
					break;
				
				case (int)ToolBarImage.Repeater:
					SetView(GpsView.Repeater);
					break;
				
				case (int)ToolBarImage.Nmea:
					SetView(GpsView.Nmea);
					break;
			}
			Cursor.Current = Cursors.Default;
		}
		
		private void _gps_Fix(object sender, NmeaEventArgs e)
		{
			// Nmea raises Fix on its reader thread; the controls are updated on their own thread.
			if (InvokeRequired) { Invoke(new NmeaEventHandler(_gps_Fix), new object[] { sender, e }); return; }
			// OK and Warning go on to refresh every reading; any other status restores the
			// placeholders and returns before touching the list or the file.
			switch (((IGps)_gps).Status) {
				case ReceiverStatus.OK:
					lblStatus.Text = STATUS_OK;
					lblStatus.ForeColor = Color.DarkGreen;
					break;
				
				case ReceiverStatus.Warning:
					lblStatus.Text = STATUS_POOR;
					lblStatus.ForeColor = Color.Red;
					break;
					
				default:
					lblStatus.Text = STATUS_WAITING;
					lblStatus.ForeColor = Color.Red;
					
					lblDateTime.Text = "";
					lblLatitude.Text = "Latitude";
					lblLongitude.Text = "Longitude";
					lblCMG.Text = "";
					lblSOG.Text = "";
					lblVariation.Text = "";

					return;
			}

			DateTime fix = _gps.UtcTimeOfFix;
			// Uses the same setting that turned _timeZone into a local offset, so the suffix
			// matches the time shown.
			if (Settings.GpsUseSystemTime) { fix = _gps.LocalTimeOfFix; }

			lblDateTime.Text = fix.ToShortDateString() + " " + fix.ToShortTimeString() + " " + _timeZone;
			Ixrinex.Gps.Position position = new Ixrinex.Gps.Position(_gps.Latitude, _gps.Longitude);
			lblLatitude.Text = position.LatitudeString(Settings.PositionFormat);
			lblLongitude.Text = position.LongitudeString(Settings.PositionFormat);
			// n0 rounds to a whole number and PadLeft makes three digits: 7.4 becomes "007° T" and
			// 245.6 becomes "246° T".
			lblCMG.Text = _gps.CourseMadeGood.ToString("n0").PadLeft(3, '0') + "° T";
			// n1 keeps one decimal place, so 12.34 shows as "12.3 kts".
			lblSOG.Text = _gps.SpeedOverGround.ToString("n1") + " kts";
			lblVariation.Text = _gps.MagneticVariation.ToString() + "° " + _gps.MagneticVariationDirection;
			
			// An "All" entry of "1" bypasses the per-type check; the same choice filters both the
			// list and the file.
			bool showAll = IncludeNmeaSentence("All");
			
			// Sentences that arrive while the repeater view is showing are never added to the
			// list.
			if (pnlNmea.Visible == true)
			{
				foreach (string s in e.NmeaSentences) {
					if (! showAll) {
						// Field 0 is the tag, such as "$GPRMC"; IncludeNmeaSentence drops its
						// first three characters and looks up "RMC".
						if (! IncludeNmeaSentence(s.Split(Convert.ToChar(","))[0])) {
							continue;
						}
					}
					lstNmea.Items.Add(s);
				}
				// Selects the newest item, which moves the list to it and lets the details box
				// show it through SelectedIndexChanged; on an empty list the value is -1.
				lstNmea.SelectedIndex = lstNmea.Items.Count - 1;
			}

			if (_nmeaOutputFile != "")
			{
				// The file is opened in append mode and closed again for each fix, so each batch
				// is written out before the next fix.
				StreamWriter w = new StreamWriter(_nmeaOutputFile, true);
				try {
					foreach (string s in e.NmeaSentences) {
						if (! showAll) {
							if (! IncludeNmeaSentence(s.Split(Convert.ToChar(","))[0])) {
								continue;
							}
						}
						w.WriteLine(s);
					}
				} finally {
					if (w != null) { ((IDisposable) w).Dispose(); }
				}
			}
		}
		
		/// <summary>
		/// Resets the page to its idle state, with the Start image back on the button, so the next
		/// tap starts again.
		/// </summary>
		private void _gps_Closed(object sender, EventArgs e)
		{
			try {
				// Stopped comes on the reader thread when the emulation file ends.
				if (InvokeRequired) { Invoke(new EventHandler(_gps_Closed), new object[] { sender, e }); return; }
				lblStatus.Text = STATUS_START;
				lblStatus.ForeColor = Color.Red;
			
				lblDateTime.Text = "";
				lblLatitude.Text = "Latitude";
				lblLongitude.Text = "Longitude";
				lblCMG.Text = "";
				lblSOG.Text = "";
				lblVariation.Text = "";
				tbrGps.Buttons[(int)ToolbarAction.Start].ImageIndex = (int)ToolBarImage.Start;
				// Only an emulation run that ended without a Stop tap is reported as having
				// reached the end of its file.
				if (_gps.IsEmulation && ! isManuallyStopped)
				{
					MessageBox.Show("End of emulation file reached.",
						Brarira.Framework.Application.Title,
						MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
				}
				isManuallyStopped = false;
			}
			catch
			{
				// This can be called after the MDI form is closed and cause errors
			}
		}
		
		private void lstNmea_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The index is -1 after SetView clears the list, which also empties the details box.
			if (lstNmea.SelectedIndex == -1) { txtNmeaDetails.Text = ""; return; }
			
			string s = lstNmea.Items[lstNmea.SelectedIndex].ToString();
			string details;
			
			// Assign each item to an array
			string[] splitData = s.Split(Convert.ToChar(","));
			bool skip = false;
			
			// Strip the talker prefix
			string fieldValue = splitData[0];
			// A tag like "$GPGGA" becomes "GGA"; a tag of three characters or fewer is matched as
			// it stands.
			if (fieldValue.Length > 3) { fieldValue = fieldValue.Substring(3); }
			

			// Named cases read fixed field positions, so they expect a sentence with at least that
			// many fields. Cases that set skip show only their named fields; the others get their
			// description and then every field after the tag.
			switch (fieldValue)
			{
				case "AAM":
					details = "Waypoint Arrival Alarm";
					break;

				case "ALM":
					details = "GPS Almanac Data";
					break;

				case "APA":
					details = "Autopilot format A";
					break;

				case "APB":
					details = "Autopilot format B";
					break;

				case "ASD":
					details = "Autopilot System Data";
					break;

				case "BEC":
					details = "Bearing & Distance to Waypoint, Dead Reckoning";
					break;

				case "BOD":
					details = "Bearing, Origin to Destination";
					details += "\r\nBearing (true): " + splitData[1];
					details += "\r\ntrue: " + splitData[2];
					details += "\r\nBearing (mag): " + splitData[3];
					details += "\r\nMagnetic: " + splitData[4];
					details += "\r\nDest Waypoint: " + splitData[5];
					if (splitData.Length > 6) { details += "\r\nStart Waypoint: " + splitData[6]; }
					skip = true; 
					break;

				case "BWC":
					details = "Bearing & Distance to Waypoint, Great Circle";
					details += "\r\nTimestamp: " + splitData[1];
					details += "\r\nLat (next wypt): " + splitData[2];
					details += "\r\nLat dirn (next wypt): " + splitData[3];
					details += "\r\nLong (next wypt): " + splitData[4];
					details += "\r\nLong dirn (next wypt): " + splitData[5];
					details += "\r\ntrue Track: " + splitData[6];
					details += "\r\ntrue: " + splitData[7];
					details += "\r\nMag Track: " + splitData[8];
					details += "\r\nMag: " + splitData[9];
					details += "\r\nRange (next wypt): " + splitData[10];
					details += "\r\nRange Units: " + splitData[11];
					details += "\r\nNext Waypoint: " + splitData[12];
					skip = true; 
					break;

				case "BWR":
					details = "Bearing & Distance to Waypoint, Rhumb Line";
					break;

				case "BWW":
					details = "Bearing, Waypoint to Waypoint";
					break;

				case "DBT":
					details = "Depth Below Transducer";
					details += "\r\ndepth (ft): " + splitData[1];
					details += "\r\ndepth (m): " + splitData[3];
					// No skip is set, so the depths shown here are followed by all fields again
					// from the loop at the end.
					break;

				case "DCN":
					details = "Decca Position";
					break;

				case "DPT":
					details = "Depth";
					break;

				case "FSI":
					details = "Frequency Set Information";
					break;

				case "GGA":
					details = "Global Positioning System Fix Data";
					details += "\r\nTimestamp: " + splitData[1];
					details += "\r\nLatitude: " + splitData[2];
					details += "\r\nLatitude dir: " + splitData[3];
					details += "\r\nLongitude: " + splitData[4];
					details += "\r\nLongitude dir: " + splitData[5];
					details += "\r\nFix quality: " + splitData[6];
					details += "\r\nSatellite count: " + splitData[7];
					details += "\r\nHDOP: " + splitData[8];
					details += "\r\nAltitude: " + splitData[9];
					details += "\r\nAltitude units: " + splitData[10];
					details += "\r\nHeight of geoid: " + splitData[11];
					details += "\r\nHeight units: " + splitData[12];
					details += "\r\nTime since DGPS update: " + splitData[13];
					details += "\r\nDGPS station: " + splitData[14];
					// With no comma before the checksum, field 14 includes the "*hh" part; a field 15
					// appears only when the receiver sends one more comma.
					if (splitData.Length > 15) { details += "\r\nChecksum: " + splitData[15]; }
					skip = true;
					break;

				case "GLC":
					details = "Geographic Position, Loran-C";
					break;

				case "GLL":
					details = "Geographic Position, Latitude/Longitude";
					details += "\r\nLatitude: " + splitData[1];
					details += "\r\nLatitude dir: " + splitData[2];
					details += "\r\nLongitude: " + splitData[3];
					details += "\r\nLongitude dir: " + splitData[4];
					skip = true;
					break;

				case "GRS":
					details = "GPS Range Residuals";
					break;

				case "GSA":
					details = "GPS DOP and Active Satellites";
					break;

				case "GST":
					details = "GPS Pseudorange Noise Statistics";
					break;

				case "GSV":
					details = "GPS Satellites in View";
					details += "\r\nMessage count: " + splitData[1];
					details += "\r\nMessage number: " + splitData[2];
					details += "\r\nSatellite count: " + splitData[3];
					// Up to four satellites a sentence; the last of a group usually holds fewer.
					for (int sat = 1; 4 * sat + 3 < splitData.Length; sat++)
					{
						// Satellite n's four fields start at index 4n. With 12 fields, which is
						// two satellites, the loop runs for n = 1 and 2 and stops at 3 because 15
						// is not below 12.
						details += "\r\n(" + sat + ") PRN No: " + splitData[4 * sat];
						details += "\r\n(" + sat + ") Elevation: " + splitData[4 * sat + 1];
						details += "\r\n(" + sat + ") Azimuth: " + splitData[4 * sat + 2];
						details += "\r\n(" + sat + ") SNR: " + splitData[4 * sat + 3];
					}
					skip = true;
					break;

				case "GXA":
					details = "TRANSIT Position";
					break;

				case "HDG":
					details = "Heading, Deviation & Variation";
					break;

				case "HDM":
					details = "Heading, magnetic";
					details += "\r\nHeading: " + splitData[1];
					break;

				case "HDT":
					details = "Heading, true";
					break;

				case "HSC":
					details = "Heading Steering Command";
					break;

				case "LCD":
					details = "Loran-C Signal Data";
					break;

				case "MSK":
					details = "Control for a Beacon Receiver";
					break;

				case "MSS":
					details = "Beacon Receiver Status";
					break;

				case "MTA":
					details = "Air Temperature (to be phased out)";
					break;

				case "MTW":
					details = "Water Temperature";
					break;

				case "MWD":
					details = "Wind Direction";
					break;

				case "MWV":
					details = "Wind Speed and Angle";
					break;

				case "OLN":
					details = "Omega Lane Numbers";
					break;

				case "OSD":
					details = "Own Ship Data";
					break;

				case "R00":
					details = "Waypoint active route (not standard)";
					break;

				case "RMA":
					details = "Recommended Minimum Specific Loran-C Data";
					break;

				case "RMB":
					details = "Recommended Minimum Navigation Information";
					details += "\r\nValidity: " + splitData[1];
					details += "\r\nOff Track: " + splitData[2];
					details += "\r\nSteer (L/R): " + splitData[3];
					details += "\r\nLast waypoint: " + splitData[4];
					details += "\r\nNext waypoint: " + splitData[5];
					details += "\r\nLat (next wypt): " + splitData[6];
					details += "\r\nLat dirn (next wypt): " + splitData[7];
					details += "\r\nLong (next wypt): " + splitData[8];
					details += "\r\nLong dirn (next wypt): " + splitData[9];
					details += "\r\nRange: " + splitData[10];
					details += "\r\nBearing: " + splitData[11];
					details += "\r\nSpeed made good: " + splitData[12];
					details += "\r\nArrival: " + splitData[13];
					skip = true;
					break;

				case "RMC":
					details = "Recommended Minimum Specific GPS/TRANSIT Data";
					details += "\r\nTimestamp: " + splitData[1];
					details += "\r\nValidity: " + splitData[2];
					details += "\r\nLat: " + splitData[3];
					details += "\r\nLat dir: " + splitData[4];
					details += "\r\nLong: " + splitData[5];
					details += "\r\nLong dir: " + splitData[6];
					details += "\r\nSOG: " + splitData[7];
					details += "\r\nCOG: " + splitData[8];
					details += "\r\nDate: " + splitData[9];
					details += "\r\nVarn: " + splitData[10];
					details += "\r\nVarn dir: " + splitData[11];
					// The twelfth field is optional; without it, the variation direction is the
					// last line shown.
					if (splitData.Length > 12) { details += "\r\nSignal type: " + splitData[12]; }
					skip = true;
					break;

				case "ROT":
					details = "Rate of Turn";
					break;

				case "RPM":
					details = "Revolutions";
					break;

				case "RSA":
					details = "Rudder Sensor Angle";
					break;

				case "RSD":
					details = "RADAR System Data";
					break;

				case "RTE":
					details = "Routes";
					break;

				case "SFI":
					details = "Scanning Frequency Information";
					break;

				case "STN":
					details = "Multiple Data ID";
					break;

				case "TRF":
					details = "Transit Fix Data";
					break;

				case "TTM":
					details = "Tracked Target Message";
					break;

				case "VBW":
					details = "Dual Ground/Water Speed";
					break;

				case "VDR":
					details = "Set and Drift";
					break;

				case "VHW":
					details = "Water Speed and Heading";
					details += "\r\nHeading: " + splitData[1] + " T";
					details += "\r\nHeading: " + splitData[3] + " M";
					details += "\r\nSpeed: " + splitData[5] + " kts";
					// VHW also has no skip, so the raw fields are added after these four values.
					details += "\r\nSpeed: " + splitData[7] + " km";
					break;

				case "VLW":
					details = "Distance Traveled through the Water";
					break;

				case "VPW":
					details = "Speed, Measured Parallel to Wind";
					break;

				case "VTG":
					details = "Track Made Good and Ground Speed";
					break;

				case "WCV":
					details = "Waypoint Closure Velocity";
					break;

				case "WNC":
					details = "Distance, Waypoint to Waypoint";
					break;

				case "WPL":
					details = "Waypoint Location";
					break;

				case "XDR":
					details = "Transducer Measurements";
					break;

				case "XTE":
					details = "Cross-Track Error, Measured";
					details += "\r\nValidity: " + splitData[1];
					details += "\r\nCycle lock: " + splitData[2];
					details += "\r\nDistance off track: " + splitData[3];
					details += "\r\nSteer (L/R): " + splitData[4];
					details += "\r\nDistance units: " + splitData[5];
					skip = true;
					break;

				case "XTR":
					details = "Cross-Track Error, Dead Reckoning";
					break;

				case "ZDA":
					details = "UTC Date / Time and Local Time Zone Offset";
					break;

				case "ZFO":
					details = "UTC & Time from Origin Waypoint";
					break;

				case "ZTG":
					details = "UTC & Time to Destination Waypoint";
					break;

				default:
					// Unknown tags show the whole first field and, since skip stays false, every
					// field after it.
					details = "Unknown sentence: " + splitData[0];
					break;
			}

			if (! skip) {
				// One field per line, starting after the tag, including the final field with its
				// checksum part.
				for(int i=1; i<splitData.Length; i++) { details += "\r\n" + splitData[i]; }
			}

			txtNmeaDetails.Text = details;
		}
		
		/// <summary>
		/// Opening the NMEA view clears the list, so it shows only sentences received after the
		/// switch. The SwapView button becomes the way back to the other view.
		/// </summary>
		private void SetView(GpsView view)
		{
			switch (view)
			{
				case GpsView.Repeater:
					pnlNmea.Visible = false;
					pnlRepeater.Visible = true;
					tbrGps.Buttons[(int)ToolbarAction.SwapView].ImageIndex = (int)ToolBarImage.Nmea;
					break;
					
				case GpsView.Nmea:
					lstNmea.Items.Clear();
					pnlRepeater.Visible = false;
					pnlNmea.Visible = true;
					// The SwapView button now shows Repeater, so its next tap runs the Repeater
					// branch.
					tbrGps.Buttons[(int)ToolbarAction.SwapView].ImageIndex = (int)ToolBarImage.Repeater;
					break;
			}
		}
		
		/// <summary>
		/// Drops the first three characters of a longer tag and includes the type only when its
		/// Settings.NmeaSentences entry reads "1". "All" is three characters, so it is looked up
		/// unchanged. Any exception from the lookup or ToString counts as not included.
		/// </summary>
		private static bool IncludeNmeaSentence(string type)
		{
			try
			{
				if (type.Length > 3) { type = type.Substring(3); }
				return Settings.NmeaSentences[type].ToString() == "1";
			}
			catch
			{
				return false;
			}
		}


		#endregion
	}
}
