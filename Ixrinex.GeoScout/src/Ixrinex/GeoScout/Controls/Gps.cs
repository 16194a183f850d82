/*
 * Shows live data from the shared receiver `Program.Gps` on five tabs: fix summary, map,
 * satellites, NMEA sentences and averaging. The receiver's Started, Fix and Stopped events are
 * passed through `Invoke` to `StartGps`, `ProcessFix` and `StopGps`. These update the labels, the
 * status line and which toolbar buttons are visible. `ClearValues` blanks the display and disables
 * tabs, and `_lastDate` limits the sun and moon work to once per UTC date. Toolbar clicks are
 * dispatched by button image index, and `Dispose` resets the display if the receiver is still
 * open.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;

using Brarira.Framework.CE;
using Ixrinex.Gps;

namespace Ixrinex.GeoScout.Controls
{
	public class Gps : Brarira.Framework.Forms.PageControl
	{
		#region ENUMERATORS

		/// <summary>
		/// Values are used as indices into `toolBar.Buttons`, so their order must match the order
		/// in which the constructor adds the extra buttons.
		/// </summary>
		private enum ToolBarAction
		{
			Start,
			Stop,
			Home,
			Cogs
		}

		/// <summary>
		/// Values are compared with `tabControl.SelectedIndex` and used as page indices, so their
		/// order must match the order pages are added in `InitializeComponent`: GPS, Map,
		/// Satellites, NMEA, Average.
		/// </summary>
		private enum Tab
		{
			Gps,
			Map,
			Satellites,
			Nmea,
            Average
		}

		#endregion

		#region CONSTANTS

		private const string STATUS_START = "Tap start button on toolbar to receive data";
		private const string STATUS_WAITING = "Waiting for satellite fix";
		private const string STATUS_POOR = "Warning - Poor satellite signal";
		private const string STATUS_OK = "Satellites ok";

		#endregion

		#region FIELDS		

		/// <summary>
		/// Set just before a deliberate stop (toolbar or `Dispose`) so `StopGps` skips the
		/// end-of-emulation message; `StopGps` clears it again.
		/// </summary>
		private bool _isManuallyStopped = false;
		/// <summary>
		/// Offset from UTC in fractional hours, set by `StartGps` only when system time is used. It
		/// is negated and passed to the sunrise and sunset calls when system time is not used.
		/// </summary>
		private double _timeZone = 0;
		private string _timeZoneCaption = "UTC";
		/// <summary>
		/// Latest sentences handed over by the Fix event, read later by `ProcessFix` while the NMEA
		/// tab is selected.
		/// </summary>
		private ArrayList _nmeaSentences;
		/// <summary>
		/// UTC date of the last sun and moon calculation; `DateTime.MinValue` forces a
		/// recalculation on the next good fix.
		/// </summary>
		private DateTime _lastDate = DateTime.MinValue;

		#endregion

		#region METHODS		


		public Gps()
		{
			//initialise components
			InitializeComponent();

            // On screens 240 or 480 pixels tall, the satellite position chart is hidden and the
            // strength chart moves to the top of the tab.
            if (Screen.PrimaryScreen.Bounds.Height == 240 || Screen.PrimaryScreen.Bounds.Height == 480)
            {
                picSatellitePosition.Visible = false;
                picSatelliteStrength.Top = 0;
            }

			picSun.Image = (Image)Program.GetResourceImage("Sun.bmp");

			//add extra toolbar buttons
			this.toolBar.Buttons.Add(new ToolBarButton());
			// Four buttons are added, one per `ToolBarAction` value; only Start stays visible
			// until the receiver starts.
			this.toolBar.Buttons.Add(new ToolBarButton());
			this.toolBar.Buttons.Add(new ToolBarButton());
			this.toolBar.Buttons.Add(new ToolBarButton());

			//hide extra buttons
			this.toolBar.Buttons[(int)ToolBarAction.Stop].Visible = false;
			this.toolBar.Buttons[(int)ToolBarAction.Home].Visible = false;
			this.toolBar.Buttons[(int)ToolBarAction.Cogs].Visible = false;

			//deal with toolbar events
			this.toolBar.ButtonClick += new ToolBarButtonClickEventHandler(toolBar_ButtonClick);
			// Icons and tooltips are assigned once the toolbar has a parent, in
			// `toolBar_ParentChanged`.
			this.toolBar.ParentChanged +=new EventHandler(toolBar_ParentChanged);

			//initialise start field
			this.lblStatus.Text = STATUS_START;

			//Deal with GPS events
			var gps = Program.Gps;
			gps.Started +=new EventHandler(Gps_Started);
			gps.Stopped +=new EventHandler(Gps_Stopped);
			gps.Fix +=new NmeaEventHandler(Gps_Fix);

			// The averaging control gets the same receiver instance that this page listens to.
			this.gpsAverage.Gps=gps;

			//Set button states
			this.ClearValues(true);

			//in case gps took too long to open or is emulation and has already started
			if (Program.Gps.Status != ReceiverStatus.Closed)
				StartGps(this, new EventArgs());
		}

		/// <summary>
		/// Each time this control is re-parented, the shared map image is moved onto the Map tab.
		/// It is shown only if the Map tab (index 1) is selected.
		/// </summary>
		private void Gps_ParentChanged(object sender, EventArgs e)
		{
			UI.MapImage.Parent = this.tabMap;
			UI.MapImage.Visible = this.tabControl.SelectedIndex == 1;
		}

		#region CONTROL EVENTS

		/// <summary>
		/// The image indices set here (0, 1, 12, 10) are the values `toolBar_ButtonClick` switches
		/// on, so the two methods must change together.
		/// </summary>
		private void toolBar_ParentChanged(object sender, EventArgs e)
		{
			this.toolBar.Buttons[(int)ToolBarAction.Start].ImageIndex = 0;
			this.toolBar.Buttons[(int)ToolBarAction.Stop].ImageIndex = 1;
			this.toolBar.Buttons[(int)ToolBarAction.Home].ImageIndex = 12;
			this.toolBar.Buttons[(int)ToolBarAction.Cogs].ImageIndex = 10;
			this.toolBar.Buttons[(int)ToolBarAction.Start].ToolTipText = "Start GPS receiver";
			this.toolBar.Buttons[(int)ToolBarAction.Stop].ToolTipText = "Stop GPS receiver";
            this.toolBar.Buttons[(int)ToolBarAction.Home].ToolTipText = "Set current position as home location";
			this.toolBar.Buttons[(int)ToolBarAction.Cogs].ToolTipText = "Convert current position";

		}

		private void toolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;

			Ixrinex.Gps.Forms.Convert convert;
			// Dispatches on the icon index rather than the button position.
			switch (e.Button.ImageIndex)
			{
				// If `UI.StartGps` returns false, the method returns here, before the input panel
				// is hidden and the cursor is reset.
				case 0:
					//start receiving emulation file/serial data
					if(!UI.StartGps())
						return;
					break;
				case 1:
					//stop receiving emulation file/serial data
					this._isManuallyStopped = true;
					// The flag above is set first so the Stopped handler sees this as a user stop
					// and shows no emulation message.
					Program.Gps.Stop();
					break;
				// The current receiver position becomes the home position only after the user
				// confirms with OK.
				case 12:
                    //set current position as home
					if(MessageBox.Show("Please confirm that your home location should be set to the current GPS position.",  
                        Program.Title, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.OK)
						Settings.HomePosition = Program.Gps.Position;
					break;
				// The conversion dialog is shown modally with the current position and disposed
				// once it closes.
				case 10:
					//convert current gps position to another format
					convert = new Ixrinex.Gps.Forms.Convert();
					convert.ShowDialog(Program.Gps.Position);
                    convert.Dispose();
                    convert = null;
					break;
				default:
					break;
			}

			HideInputPanel();

			Cursor.Current = Cursors.Default;
		}

        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            // Only the Map tab shows the shared map image; every other tab hides it.
            if (this.tabControl.SelectedIndex == (int)Tab.Map)
            {
                //draw map
                UI.MapImage.Visible = true;

                // Drawing is attempted only when no map has been drawn yet.
                if (!UI.MapImage.IsDrawn)
                {
                    try
                    {
                        Position position = null;
                        // A live fix is preferred if it is valid and not exactly 0,0. Otherwise
                        // the cache position is used when a cache exists, and if neither applies
                        // `position` stays null.
                        if (Program.Gps.Position.IsValid && (Program.Gps.Latitude != 0 || Program.Gps.Longitude != 0))
                            position = Program.Gps.Position;
                        else if (Program.Cache != null)
                            position = Program.Cache.Position;

                        // With no position the user is warned and nothing is drawn; otherwise the
                        // map is drawn centred on the chosen position.
                        if (UI.MapImage.IsDrawn)
                        {
                            //Scroll to current position
                            if (position != null)
                                UI.MapImage.ScrollTo(position);
                        }
                        else if (position == null)
                            MessageBox.Show("No position is available.\nUnable to draw map.", Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                        else
                            UI.MapImage.DrawMap(position);
                    }
                    catch (ApplicationException ae)
                    {
                        // `ApplicationException` from map drawing is reported as a warning instead
                        // of propagating out of the event.
                        MessageBox.Show(ae.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    }
                }
            }
            else
                UI.MapImage.Visible = false;

            //Clear Nmea
            this.lstNmea.Items.Clear();
            // The NMEA list and details are emptied on every tab change, so the NMEA tab fills
            // only with sentences from fixes received after it is selected.
            this.txtNmeaDetails.Text = string.Empty;

            Cursor.Current = Cursors.Default;
        }

		private void lstNmea_SelectedIndexChanged(object sender, EventArgs e)
		{
			// An index of -1 means nothing is selected, so the details box is blanked.
			if (this.lstNmea.SelectedIndex == -1)
				this.txtNmeaDetails.Text = string.Empty;
			else
				this.txtNmeaDetails.Text = Program.Gps.GetNmeaDescription(this.lstNmea.Items[this.lstNmea.SelectedIndex].ToString());			
		}


		#endregion

		#region EVENT HANDLERS
		/// <summary>
		/// Gps receiver started receiving data
		/// </summary>
		private void Gps_Started(object sender, System.EventArgs e)
		{
            try
            {
                // `Invoke` runs `StartGps` on the control's thread and waits for it.
                // `ObjectDisposedException` is swallowed so that events arriving after disposal do
                // nothing.
                Invoke(new EventHandler(StartGps));
            }
            catch (ObjectDisposedException) { }
		}

		/// <summary>
		/// Fix data received
		/// </summary>
		private void Gps_Fix(object sender, NmeaEventArgs e)
		{
			//Get nmea results just in case we need them
			this._nmeaSentences = e.NmeaSentences;

            try
            {
                // The sentences are stored before `Invoke` so that `ProcessFix` can read them on
                // the control's thread.
                Invoke(new EventHandler(ProcessFix));
            }
            catch (ObjectDisposedException) { }
		}

		/// <summary>
		/// Gps receiver stopped receiving data
		/// </summary>
		private void Gps_Stopped(object sender, System.EventArgs e)
		{
            try
            {
                // Same pattern as the other receiver handlers: marshal `StopGps` to the control's
                // thread and ignore the event once the control is disposed.
                Invoke(new EventHandler(StopGps));
            }
            catch (ObjectDisposedException) { }
		}

		#endregion

		#region PROXY FUNCTIONS

		/// <summary>
		/// Enables every tab except the first, shows the waiting status and swaps Start for Stop,
		/// Home and Convert. When system time is used it also builds the time-zone caption. For
		/// example, an offset of +5:30 gives a `_timeZone` of 5.5 and the caption "UT +5:30". A
		/// zero offset gives "UT ". When system time is not used, the previous offset and caption
		/// are kept (initially 0 and "UTC").
		/// </summary>
		private void StartGps(object sender, EventArgs e)
		{
			//Enable tabs
			for (int i = 1; i < tabControl.TabPages.Count; i++)
				this.tabControl.TabPages[i].Enabled = true;

			this.lblStatus.Text = STATUS_WAITING;			
			this.lblStatus.ForeColor = System.Drawing.Color.Red;
			
			if(Settings.GpsUseSystemTime)
			{
                System.TimeSpan offset = System.TimeZone.CurrentTimeZone.GetUtcOffset(System.DateTime.Now);
                _timeZone = offset.Hours + (offset.Minutes / 60.0);
                _timeZoneCaption = "UT ";
                if (_timeZone != 0)
                {
                    if (_timeZone > 0)
                        _timeZoneCaption += "+";
                    _timeZoneCaption += offset.Hours.ToString();
                    if (offset.Minutes != 0)
                        _timeZoneCaption += ":" + offset.Minutes.ToString();
                }
			}

			this.toolBar.Buttons[(int)ToolBarAction.Start].Visible = false;
			this.toolBar.Buttons[(int)ToolBarAction.Stop].Visible = true;
			this.toolBar.Buttons[(int)ToolBarAction.Home].Visible = true;
			this.toolBar.Buttons[(int)ToolBarAction.Cogs].Visible = true;
		}

		/// <summary>
		/// Only Ok and Poor statuses refresh the readings. Any other status shows the waiting
		/// message and calls `ClearValues(false)`, which keeps the current tab and leaves the NMEA
		/// tab enabled, then returns.
		/// </summary>
		private void ProcessFix(object sender, EventArgs e)
		{
			switch(Program.Gps.Status)
			{
				case ReceiverStatus.Ok:
					this.lblStatus.Text = STATUS_OK;			
					this.lblStatus.ForeColor = System.Drawing.Color.DarkGreen;
					break;
				case ReceiverStatus.Poor:
					this.lblStatus.Text = STATUS_POOR;
					this.lblStatus.ForeColor = System.Drawing.Color.Red;
					break;
				default:
					this.lblStatus.Text = STATUS_WAITING;			
					this.lblStatus.ForeColor = System.Drawing.Color.Red;
					ClearValues(false);
					return;
			}

			for (int i = 1; i < tabControl.TabPages.Count; i++)
				this.tabControl.TabPages[i].Enabled = true;

			// Builds the position in the user's chosen format; it feeds the latitude and longitude
			// labels and the sunrise and sunset calculation.
			Position position = new Position(Settings.PositionFormat, Program.Gps.Latitude, Program.Gps.Longitude);

			if(Settings.GpsUseSystemTime)
				this.lblDateTime.Text = 
					Program.Gps.LocalTimeOfFix.ToShortDateString() + " " + Program.Gps.LocalTimeOfFix.ToShortTimeString() + " " + this._timeZoneCaption;
			else
				this.lblDateTime.Text = 
					Program.Gps.UtcTimeOfFix.ToShortDateString() + " " + Program.Gps.UtcTimeOfFix.ToShortTimeString() + " " + this._timeZoneCaption;
            this.lblDatum.Text = Program.Gps.Datum;
            this.lblVariation.Text = "Mag. Variation: " + Program.Gps.MagneticVariation.ToString("n1") + "° " + Program.Gps.MagneticHeading;
			switch (Settings.DistanceUnits)
			{
				case DistanceUnit.Statute:
				case DistanceUnit.NauticalStatute:
					// Metres to feet: 100 m is shown as "328.1 ft".
					this.lblAltitude.Text = "Altitude: " + (Program.Gps.Altitude * 3.2808).ToString("n1") + " ft";
					break;
				default:
					this.lblAltitude.Text = "Altitude: " + Program.Gps.Altitude.ToString("n1") + " m";
					break;
			}

            // calculate sunrise and sunset
            if (Program.Gps.UtcTimeOfFix.Date != this._lastDate)
            {
                // Sun and moon values change only with the UTC date, so they are recalculated once
                // per new date. `ClearValues` resets the stored date so the next good fix
                // recalculates them.
                this._lastDate = Program.Gps.UtcTimeOfFix.Date;

                DateTime sunrise = DateTime.MinValue;
                DateTime sunset = DateTime.MinValue;

                if (Settings.GpsUseSystemTime)
                {
                    // With system time, the `Astronomy` overload without an offset is used;
                    // otherwise the negated stored offset is passed as a third argument.
                    sunrise = Astronomy.GetSunrise(position, this._lastDate);
                    sunset = Astronomy.GetSunset(position, this._lastDate);
                }
                else
                {
                    sunrise = Astronomy.GetSunrise(position, this._lastDate, this._timeZone * -1);
                    sunset = Astronomy.GetSunset(position, this._lastDate, this._timeZone * -1);
                }

                // `DateTime.MinValue` from `Astronomy` leaves the label blank instead of showing a
                // time.
                if (sunrise != DateTime.MinValue)
                    this.lblSunrise.Text = sunrise.ToString("HH:mm", System.Globalization.DateTimeFormatInfo.InvariantInfo);
                else
                    this.lblSunrise.Text = string.Empty;
                if (sunset != DateTime.MinValue)
                    this.lblSunset.Text = sunset.ToString("HH:mm", System.Globalization.DateTimeFormatInfo.InvariantInfo);
                else
                    this.lblSunset.Text = string.Empty;

                //calculate moon phase
                double moonPhase = Astronomy.GetMoonPhase(this._lastDate);
                //luminosity percentage
                if (moonPhase > 0.5)
                    lblMoonPhase.Text = ((1 - moonPhase) * 200).ToString("n0") + "% illum.";
                else
                    lblMoonPhase.Text = ((moonPhase) * 200).ToString("n0") + "% illum.";

                //show moon picture
                string moonPicture;
                // `moonPhase` runs from 0 to 1 and is mapped to eight images in buckets of 0.125
                // centred on multiples of 0.125. Phases above 0.9375 wrap back to Moon1. For
                // example, 0.3 gives Moon3. The illumination shown above rises linearly to 100% at
                // 0.5: a phase of 0.25 or 0.75 shows "50% illum.".
                if (moonPhase > 0.9375)
                    moonPicture = "Moon1.bmp";
                else if (moonPhase > 0.8125)
                    moonPicture = "Moon8.bmp";
                else if (moonPhase > 0.687)
                    moonPicture = "Moon7.bmp";
                else if (moonPhase > 0.5625)
                    moonPicture = "Moon6.bmp";
                else if (moonPhase > 0.4375)
                    moonPicture = "Moon5.bmp";
                else if (moonPhase > 0.3125)
                    moonPicture = "Moon4.bmp";
                else if (moonPhase > 0.1875)
                    moonPicture = "Moon3.bmp";
                else if (moonPhase > 0.0625)
                    moonPicture = "Moon2.bmp";
                else
                    moonPicture = "Moon1.bmp";
                this.picMoon.Image = (Image)Program.GetResourceImage(moonPicture);
                this.picMoon.Visible = true;
            }
			this.lblLatitude.Text = position.LatitudeString();
			this.lblLongitude.Text = position.LongitudeString();
			switch (Settings.DistanceUnits)
			{
				case DistanceUnit.Statute:
				case DistanceUnit.NauticalStatute:
					// Speed is in knots and converted by 1.15078 for mph or 1.852 for kph, so 10
					// knots shows as 11.5 mph or 18.5 kph. Units not listed leave the label
					// unchanged.
					this.lblGpsSOG.Text = (Program.Gps.SpeedOverGround * 1.15078).ToString("n1") + " mph";
					break;
				case DistanceUnit.Metric:
					this.lblGpsSOG.Text = (Program.Gps.SpeedOverGround * 1.852).ToString("n1") + " kph";
					break;
				case DistanceUnit.Nautical:
					this.lblGpsSOG.Text = Program.Gps.SpeedOverGround.ToString("n1") + " kts";
					break;
			}
			// Heading is shown only while moving. The course is truncated and padded to three
			// digits, so 7.9 becomes "007° T".
			if(Program.Gps.SpeedOverGround == 0)
				this.lblGpsHeading.Text = "n/a";
			else
				this.lblGpsHeading.Text = ((int)Program.Gps.CourseMadeGood).ToString().PadLeft(3, '0') + "° T";

			// Only the selected tab's extra content is refreshed on each fix.
			switch (tabControl.SelectedIndex)
			{
				case (int)Tab.Satellites:
					if(Program.Gps.Satellites.Count > 0)
					{
						//Satellite Position
						if(picSatellitePosition.Image != null)
						{
							// The previous bitmap is disposed before being replaced, because a new
							// image is drawn on every fix.
							picSatellitePosition.Image.Dispose();
							picSatellitePosition.Image = null;
						}
						picSatellitePosition.Image = Program.Gps.DrawSatellitePosition(this.picSatellitePosition.Size);

						//Satellite Strength
						if(picSatelliteStrength.Image != null)
						{
							picSatelliteStrength.Image.Dispose();
							picSatelliteStrength.Image = null;
						}
						picSatelliteStrength.Image = Program.Gps.DrawSatelliteStrength(this.picSatelliteStrength.Size);
					}
					break;
				case (int)Tab.Nmea://Nmea Sentences
					// Sentences are appended on every fix and the list is cleared only on tab
					// changes. With Autoscroll checked, the last line is selected, which also
					// refreshes the details box.
					foreach (string sentence in this._nmeaSentences)
						this.lstNmea.Items.Add(sentence);

					//Scroll to bottom
					if (chkScrollNmea.Checked)
						this.lstNmea.SelectedIndex = this.lstNmea.Items.Count - 1;
					break;
                case (int)Tab.Map:
                    break;
                default:
					break;
			}

		}

		/// <summary>
		/// Restores the Start-only toolbar and clears all readings, returning to the first tab. The
		/// end-of-emulation message appears only for an emulation that stopped without a user stop.
		/// All exceptions are swallowed, since this also runs from `Dispose`.
		/// </summary>
		private void StopGps(object sender, EventArgs e)
		{
            try
            {
                this.lblStatus.Text = STATUS_START;
                this.lblStatus.ForeColor = System.Drawing.Color.Red;

                this.toolBar.Buttons[(int)ToolBarAction.Start].Visible = true;
                this.toolBar.Buttons[(int)ToolBarAction.Stop].Visible = false;
                this.toolBar.Buttons[(int)ToolBarAction.Home].Visible = false;
                this.toolBar.Buttons[(int)ToolBarAction.Cogs].Visible = false;

                ClearValues(true);

                if (Program.Gps.IsEmulation && !this._isManuallyStopped)
                    MessageBox.Show("End of emulation file reached.", Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);

                this._isManuallyStopped = false;


            }
            catch
            {
            }
		}
		#endregion

		#region HELPER FUNCTIONS

		/// <summary>
		/// With `resetTab` true, the first tab is selected and every other tab is disabled. With
		/// false, the current tab is kept, and the NMEA tab stays enabled so sentences can still be
		/// viewed while waiting for a fix.
		/// </summary>
		private void ClearValues(bool resetTab)
		{
			// Resetting the stored date makes the next good fix recalculate sunrise, sunset and
			// moon phase.
			this._lastDate = DateTime.MinValue;
			this.lblDateTime.Text = string.Empty;
			this.lblDatum.Text = string.Empty;
			this.lblVariation.Text = string.Empty;
			this.lblSunrise.Text = string.Empty;
			this.lblSunset.Text = string.Empty;
			this.picMoon.Visible = false;
			this.lblMoonPhase.Text = string.Empty;
			this.lblLatitude.Text = "Latitude";
			this.lblLongitude.Text = "Longitude";
			this.lblAltitude.Text = string.Empty;
			this.lblGpsHeading.Text = string.Empty;
			this.lblGpsSOG.Text = string.Empty;

			if(resetTab)
				this.tabControl.SelectedIndex = 0;

			for (int i = 1; i < tabControl.TabPages.Count; i++)
				if (resetTab || i != (int)Tab.Nmea)
					this.tabControl.TabPages[i].Enabled = false;
		}

		#endregion

        protected override void Dispose(bool disposing)
        {
            // If the receiver is not closed, the display is reset through `StopGps` as a manual
            // stop, so no emulation message appears. The receiver's own `Stop` is not called here.
            if (Program.Gps != null && Program.Gps.Status != ReceiverStatus.Closed)
            {
                this._isManuallyStopped = true;
                StopGps(this, null);
            }

            if (disposing && components != null) { components.Dispose(); }
            base.Dispose(disposing);
        }

		#endregion

		#region WINDOWS CONTROL DESIGNER
		
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.TabControl tabControl;
		private System.Windows.Forms.TabPage tabGps;
		private System.Windows.Forms.TabPage tabMap;
		private System.Windows.Forms.TabPage tabSatellites;
		private System.Windows.Forms.TabPage tabNmea;
        private System.Windows.Forms.PictureBox picSun;
		private System.Windows.Forms.PictureBox picMoon;
		private System.Windows.Forms.Label lblMoonPhase;
		private System.Windows.Forms.Label lblSunset;
		private System.Windows.Forms.Label lblSunrise;
		private System.Windows.Forms.Label lblDatum;
		private System.Windows.Forms.Label lblGpsHeadingCaption;
		private System.Windows.Forms.Label lblGpsHeading;
		private System.Windows.Forms.Label lblGpsSOGCaption;
		private System.Windows.Forms.Label lblLongitude;
		private System.Windows.Forms.Label lblStatus;
		private System.Windows.Forms.Label lblVariation;
		private System.Windows.Forms.Label lblGpsSOG;
		private System.Windows.Forms.Label lblLatitude;
		private System.Windows.Forms.Label lblDateTime;
		private System.Windows.Forms.Label lblAltitude;
		private System.Windows.Forms.PictureBox picSatellitePosition;
		private System.Windows.Forms.PictureBox picSatelliteStrength;
		private System.Windows.Forms.ListBox lstNmea;
		private System.Windows.Forms.CheckBox chkScrollNmea;
		private Brarira.Windows.Forms.TextBox txtNmeaDetails;
		private System.Windows.Forms.Panel pnlGps;
        private TabPage tabAverage;
        private Ixrinex.Gps.Controls.GpsAverage gpsAverage;

		/// <summary>
		/// Designer layout for all tabs and labels. The order of `tabControl.Controls.Add` calls
		/// fixes the page indices that `Tab` relies on. The final line subscribes the map
		/// re-parenting handler.
		/// </summary>
		private void InitializeComponent()
		{
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tabGps = new System.Windows.Forms.TabPage();
			this.pnlGps = new System.Windows.Forms.Panel();
			this.tabMap = new System.Windows.Forms.TabPage();
			this.picSun = new System.Windows.Forms.PictureBox();
			this.picMoon = new System.Windows.Forms.PictureBox();
			this.lblMoonPhase = new System.Windows.Forms.Label();
			this.lblSunset = new System.Windows.Forms.Label();
			this.lblSunrise = new System.Windows.Forms.Label();
			this.lblDatum = new System.Windows.Forms.Label();
			this.lblAltitude = new System.Windows.Forms.Label();
			this.lblGpsHeadingCaption = new System.Windows.Forms.Label();
			this.lblGpsHeading = new System.Windows.Forms.Label();
			this.lblGpsSOGCaption = new System.Windows.Forms.Label();
			this.lblLongitude = new System.Windows.Forms.Label();
			this.lblStatus = new System.Windows.Forms.Label();
			this.lblVariation = new System.Windows.Forms.Label();
			this.lblGpsSOG = new System.Windows.Forms.Label();
			this.lblLatitude = new System.Windows.Forms.Label();
			this.lblDateTime = new System.Windows.Forms.Label();
			this.tabSatellites = new System.Windows.Forms.TabPage();
			this.picSatellitePosition = new System.Windows.Forms.PictureBox();
			this.picSatelliteStrength = new System.Windows.Forms.PictureBox();
			this.tabNmea = new System.Windows.Forms.TabPage();
			this.lstNmea = new System.Windows.Forms.ListBox();
			this.chkScrollNmea = new System.Windows.Forms.CheckBox();
			this.txtNmeaDetails = new Brarira.Windows.Forms.TextBox();
            this.tabAverage = new System.Windows.Forms.TabPage();
            this.gpsAverage = new Ixrinex.Gps.Controls.GpsAverage();
			this.tabControl.SuspendLayout();
			this.tabGps.SuspendLayout();
			this.tabMap.SuspendLayout();
			this.pnlGps.SuspendLayout();
			this.tabSatellites.SuspendLayout();
			this.tabNmea.SuspendLayout();
            this.tabAverage.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add(this.tabGps);
			this.tabControl.Controls.Add(this.tabMap);
			this.tabControl.Controls.Add(this.tabSatellites);
			this.tabControl.Controls.Add(this.tabNmea);
            this.tabControl.Controls.Add(this.tabAverage);
			this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl.Location = new System.Drawing.Point(0, 0);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(240, 240);
			this.tabControl.TabIndex = 0;
			this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
			// 
			// tabGps
			// 
			this.tabGps.BackColor = System.Drawing.Color.White;
			this.tabGps.Controls.Add(this.pnlGps);
			this.tabGps.Location = new System.Drawing.Point(0, 0);
			this.tabGps.Name = "tabGps";
			this.tabGps.Size = new System.Drawing.Size(240, 217);
			this.tabGps.Text = "GPS";
			// 
			// tabMap
			// 
			this.tabMap.BackColor = System.Drawing.Color.White;
			this.tabMap.Location = new System.Drawing.Point(0, 0);
			this.tabMap.Name = "tabMap";
			this.tabMap.Size = new System.Drawing.Size(240, 217);
			this.tabMap.Text = "Map";
			// 
			// pnlGps
			// 
			this.pnlGps.AutoScroll = true;
			this.pnlGps.Controls.Add(this.picSun);
			this.pnlGps.Controls.Add(this.picMoon);
			this.pnlGps.Controls.Add(this.lblMoonPhase);
			this.pnlGps.Controls.Add(this.lblSunset);
			this.pnlGps.Controls.Add(this.lblSunrise);
			this.pnlGps.Controls.Add(this.lblDatum);
			this.pnlGps.Controls.Add(this.lblAltitude);
			this.pnlGps.Controls.Add(this.lblGpsHeadingCaption);
			this.pnlGps.Controls.Add(this.lblGpsHeading);
			this.pnlGps.Controls.Add(this.lblGpsSOGCaption);
			this.pnlGps.Controls.Add(this.lblLongitude);
			this.pnlGps.Controls.Add(this.lblStatus);
			this.pnlGps.Controls.Add(this.lblVariation);
			this.pnlGps.Controls.Add(this.lblGpsSOG);
			this.pnlGps.Controls.Add(this.lblLatitude);
			this.pnlGps.Controls.Add(this.lblDateTime);
			this.pnlGps.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlGps.Location = new System.Drawing.Point(0, 0);
			this.pnlGps.Name = "pnlGps";
			this.pnlGps.Size = new System.Drawing.Size(240, 217);
			// 
			// picSun
			// 
			this.picSun.Location = new System.Drawing.Point(40, 36);
			this.picSun.Name = "picSun";
			this.picSun.Size = new System.Drawing.Size(17, 11);
			this.picSun.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			// 
			// picMoon
			// 
			this.picMoon.Location = new System.Drawing.Point(100, 36);
			this.picMoon.Name = "picMoon";
			this.picMoon.Size = new System.Drawing.Size(11, 11);
			this.picMoon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			// 
			// lblMoonPhase
			// 
			this.lblMoonPhase.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblMoonPhase.Location = new System.Drawing.Point(116, 36);
			this.lblMoonPhase.Name = "lblMoonPhase";
			this.lblMoonPhase.Size = new System.Drawing.Size(64, 16);
			// 
			// lblSunset
			// 
			this.lblSunset.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblSunset.Location = new System.Drawing.Point(60, 36);
			this.lblSunset.Name = "lblSunset";
			this.lblSunset.Size = new System.Drawing.Size(32, 16);
			this.lblSunset.Text = "99:99";
			// 
			// lblSunrise
			// 
			this.lblSunrise.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblSunrise.Location = new System.Drawing.Point(4, 36);
			this.lblSunrise.Name = "lblSunrise";
			this.lblSunrise.Size = new System.Drawing.Size(32, 16);
			this.lblSunrise.Text = "99:99";
			this.lblSunrise.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblDatum
			// 
			this.lblDatum.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblDatum.ForeColor = System.Drawing.Color.FromArgb(((byte)(0)), ((byte)(0)), ((byte)(64)));
			this.lblDatum.Location = new System.Drawing.Point(140, 20);
			this.lblDatum.Name = "lblDatum";
			this.lblDatum.Size = new System.Drawing.Size(80, 16);
			this.lblDatum.Text = "Datum";
			this.lblDatum.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblAltitude
			// 
			this.lblAltitude.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblAltitude.Location = new System.Drawing.Point(116, 52);
			this.lblAltitude.Name = "lblAltitude";
			this.lblAltitude.Size = new System.Drawing.Size(96, 16);
			this.lblAltitude.Text = "Altitude:";
			// 
			// lblGpsHeadingCaption
			// 
			this.lblGpsHeadingCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
			this.lblGpsHeadingCaption.ForeColor = System.Drawing.Color.Navy;
			this.lblGpsHeadingCaption.Location = new System.Drawing.Point(8, 124);
			this.lblGpsHeadingCaption.Name = "lblGpsHeadingCaption";
			this.lblGpsHeadingCaption.Size = new System.Drawing.Size(36, 16);
			this.lblGpsHeadingCaption.Text = "Hdg";
			// 
			// lblGpsHeading
			// 
			this.lblGpsHeading.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
			this.lblGpsHeading.ForeColor = System.Drawing.Color.Gray;
			this.lblGpsHeading.Location = new System.Drawing.Point(44, 124);
			this.lblGpsHeading.Name = "lblGpsHeading";
			this.lblGpsHeading.Size = new System.Drawing.Size(52, 16);
			// 
			// lblGpsSOGCaption
			// 
			this.lblGpsSOGCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
			this.lblGpsSOGCaption.ForeColor = System.Drawing.Color.Navy;
			this.lblGpsSOGCaption.Location = new System.Drawing.Point(96, 124);
			this.lblGpsSOGCaption.Name = "lblGpsSOGCaption";
			this.lblGpsSOGCaption.Size = new System.Drawing.Size(48, 16);
			this.lblGpsSOGCaption.Text = "Speed";
			// 
			// lblLongitude
			// 
			this.lblLongitude.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold);
			this.lblLongitude.ForeColor = System.Drawing.Color.Gray;
			this.lblLongitude.Location = new System.Drawing.Point(4, 96);
			this.lblLongitude.Name = "lblLongitude";
			this.lblLongitude.Size = new System.Drawing.Size(216, 24);
			this.lblLongitude.Text = "Longitude";
			this.lblLongitude.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblStatus
			// 
			this.lblStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblStatus.ForeColor = System.Drawing.Color.Red;
			this.lblStatus.Location = new System.Drawing.Point(4, 4);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(216, 16);
			this.lblStatus.Text = "Status";
			// 
			// lblVariation
			// 
			this.lblVariation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblVariation.Location = new System.Drawing.Point(4, 52);
			this.lblVariation.Name = "lblVariation";
			this.lblVariation.Size = new System.Drawing.Size(96, 16);
			this.lblVariation.Text = "Mag. Variation:";
			// 
			// lblGpsSOG
			// 
			this.lblGpsSOG.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
			this.lblGpsSOG.ForeColor = System.Drawing.Color.Gray;
			this.lblGpsSOG.Location = new System.Drawing.Point(144, 124);
			this.lblGpsSOG.Name = "lblGpsSOG";
			this.lblGpsSOG.Size = new System.Drawing.Size(76, 16);
			// 
			// lblLatitude
			// 
			this.lblLatitude.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold);
			this.lblLatitude.ForeColor = System.Drawing.Color.Gray;
			this.lblLatitude.Location = new System.Drawing.Point(4, 72);
			this.lblLatitude.Name = "lblLatitude";
			this.lblLatitude.Size = new System.Drawing.Size(216, 24);
			this.lblLatitude.Text = "Latitude";
			this.lblLatitude.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblDateTime
			// 
			this.lblDateTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblDateTime.Location = new System.Drawing.Point(4, 20);
			this.lblDateTime.Name = "lblDateTime";
			this.lblDateTime.Size = new System.Drawing.Size(132, 16);
			this.lblDateTime.Text = "00/00/0000 00:00:00 UTC";
			// 
			// tabSatellites
			// 
			this.tabSatellites.BackColor = System.Drawing.Color.White;
			this.tabSatellites.Controls.Add(this.picSatellitePosition);
			this.tabSatellites.Controls.Add(this.picSatelliteStrength);
			this.tabSatellites.Location = new System.Drawing.Point(0, 0);
			this.tabSatellites.Name = "tabSatellites";
			this.tabSatellites.Size = new System.Drawing.Size(232, 214);
			this.tabSatellites.Text = "Satellites";
			// 
			// picSatellitePosition
			// 
			this.picSatellitePosition.BackColor = System.Drawing.Color.White;
			this.picSatellitePosition.Location = new System.Drawing.Point(4, 4);
			this.picSatellitePosition.Name = "picSatellitePosition";
			this.picSatellitePosition.Size = new System.Drawing.Size(121, 121);
			// 
			// picSatelliteStrength
			// 
			this.picSatelliteStrength.BackColor = System.Drawing.Color.White;
			this.picSatelliteStrength.Location = new System.Drawing.Point(0, 98);
			this.picSatelliteStrength.Name = "picSatelliteStrength";
			this.picSatelliteStrength.Size = new System.Drawing.Size(240, 130);
			// 
			// tabNmea
			// 
			this.tabNmea.BackColor = System.Drawing.Color.White;
			this.tabNmea.Controls.Add(this.lstNmea);
			this.tabNmea.Controls.Add(this.chkScrollNmea);
			this.tabNmea.Controls.Add(this.txtNmeaDetails);
			this.tabNmea.Location = new System.Drawing.Point(0, 0);
			this.tabNmea.Name = "tabNmea";
			this.tabNmea.Size = new System.Drawing.Size(232, 214);
			this.tabNmea.Text = "NMEA";
			// 
			// lstNmea
			// 
			this.lstNmea.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.lstNmea.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lstNmea.Location = new System.Drawing.Point(4, 23);
			this.lstNmea.Name = "lstNmea";
			this.lstNmea.Size = new System.Drawing.Size(224, 122);
			this.lstNmea.TabIndex = 1;
			this.lstNmea.SelectedIndexChanged += new System.EventHandler(this.lstNmea_SelectedIndexChanged);
			// 
			// chkScrollNmea
			// 
			this.chkScrollNmea.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.chkScrollNmea.BackColor = System.Drawing.Color.White;
			this.chkScrollNmea.Checked = true;
			this.chkScrollNmea.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkScrollNmea.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.chkScrollNmea.Location = new System.Drawing.Point(152, 4);
			this.chkScrollNmea.Name = "chkScrollNmea";
			this.chkScrollNmea.Size = new System.Drawing.Size(76, 16);
			this.chkScrollNmea.TabIndex = 0;
			this.chkScrollNmea.Text = "Autoscroll";
			// 
			// txtNmeaDetails
			// 
			this.txtNmeaDetails.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.txtNmeaDetails.Caption = "";
			this.txtNmeaDetails.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Upper;
			this.txtNmeaDetails.DecimalPlaces = 0;
			this.txtNmeaDetails.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtNmeaDetails.IsMandatory = false;
			this.txtNmeaDetails.Location = new System.Drawing.Point(4, 150);
			this.txtNmeaDetails.MaxNumericValue = 999999999;
			this.txtNmeaDetails.MinNumericValue = -999999999;
			this.txtNmeaDetails.Multiline = true;
			this.txtNmeaDetails.Name = "txtNmeaDetails";
			this.txtNmeaDetails.NumericValue = 0;
			this.txtNmeaDetails.ReadOnly = true;
			this.txtNmeaDetails.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtNmeaDetails.Size = new System.Drawing.Size(224, 62);
			this.txtNmeaDetails.Style = Brarira.Windows.Forms.TextBoxStyle.Normal;
			this.txtNmeaDetails.TabIndex = 2;
			// 
            // tabAverage
            // 
            this.tabAverage.AutoScroll = true;
            this.tabAverage.Controls.Add(this.gpsAverage);
            this.tabAverage.Location = new System.Drawing.Point(0, 0);
            this.tabAverage.Name = "tabAverage";
            this.tabAverage.Size = new System.Drawing.Size(240, 217);
            this.tabAverage.Text = "Average";
            // 
            // gpsAverage
            // 
            this.gpsAverage.Location = new System.Drawing.Point(4, 4);
            this.gpsAverage.Name = "gpsAverage";
            this.gpsAverage.Size = new System.Drawing.Size(150, 150);
            this.gpsAverage.TabIndex = 0;
            // 
			// Gps
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Caption = "GPS";
			this.Controls.Add(this.tabControl);
			this.Name = "Gps";
			this.Size = new System.Drawing.Size(240, 240);
			this.tabControl.ResumeLayout(false);
			this.tabGps.ResumeLayout(false);
			this.tabMap.ResumeLayout(false);
			this.pnlGps.ResumeLayout(false);
			this.tabSatellites.ResumeLayout(false);
			this.tabNmea.ResumeLayout(false);
            this.tabAverage.ResumeLayout(false);
			this.ResumeLayout(false);
			this.ParentChanged +=new EventHandler(Gps_ParentChanged);

		}




		#endregion
	}
}
