// GpsStatusPage.cs
//

using System;
using System.Drawing;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using Brarira.Framework;
using Brarira.Framework.Forms;
using Ixrinex.Gps;
using Ixrinex.Gps.Controls;
using Ixrinex.GeoScout;
using Program = Ixrinex.GeoScout.Program;
using Position = Ixrinex.Gps.Position;
using Waypoint = Ixrinex.GeoScout.Waypoint;
using Math = System.Math;

/// <summary>
/// Shows the live state of the shared GPS receiver on a page with four tabs: readings (position,
/// time, altitude, speed, sunrise, sunset and moon phase), satellite charts, raw NMEA sentences and
/// a lazily created averaging control. The receiver's Started, Stopped and Fix events are
/// marshalled onto the page's thread with Invoke. Gps_Started, Gps_Stopped and Gps_Fix then set the
/// labels, the enabled tabs and which of the five toolbar buttons are visible. Each Fix delegate
/// stores its sentence batch in _sentences before Gps_Fix reads it. ReInitialize blanks the
/// readings and resets the cached astronomy date, so the next fix recomputes sunrise, sunset and
/// moon data.
/// </summary>
public sealed class GpsStatusPage : PageControl
{
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// Set when this page starts the stop, either from the Stop button or from Dispose, so that
    /// Gps_Stopped skips the simulator-off message. Gps_Stopped clears it again after every stop.
    /// </summary>
    private bool _StopPressed = false;
    /// <summary>
    /// Local UTC offset in fractional hours. For example, +5:30 gives 5 + 30/60 = 5.5. It is only
    /// computed in Gps_Started when GpsUseSystemTime is on.
    /// </summary>
    private double _offset = 0.00D;
    /// <summary>
    /// Suffix shown after the time of fix. It stays as the bare UTC text unless Gps_Started builds
    /// a signed offset.
    /// </summary>
    private string _offsetString = Strings.UTC;
    /// <summary>
    /// Latest sentence batch from the Fix event, written before Invoke and read by Gps_Fix when the
    /// NMEA tab is showing.
    /// </summary>
    private List<string> _sentences;
    /// <summary>
    /// UTC date of the last sunrise, sunset and moon computation. MinValue forces Gps_Fix to
    /// recompute on the next fix.
    /// </summary>
    private DateTime _date = DateTime.MinValue;

    #region Controls

    private TabControl tcnGps;
    private TabPage tabPage1;
    private TabPage tabPage2;
    private TabPage tabPage3;
    private PictureBox pbSun;
    private PictureBox pbMoon;
    private Label lblMoon;
    private Label lblSunset;
    private Label lblSunrise;
    private Label lblDatum;
    private Label lblSource;
    private Label lblCourse;
    private Label lblAstronomical;
    private Label lblLongitude;
    private Label lblStatus;
    private Label lblMagnetic;
    private Label lblSpeed;
    private Label lblLatitude;
    private Label lblTimeOfFix;
    private Label lblAltitude;
    private PictureBox imgSatellites;
    private PictureBox imgSignalToNoise;
    private ListBox lstNmeaSentence;
    private CheckBox chkScroll;
    private Brarira.Windows.Forms.TextBox txtNmeaDescription;
    private Panel pnlPosition;
    private TabPage tabPage5;
    /// <summary>
    /// Not created by InitializeComponent; tabControl_SelectedIndexChanged builds it when the Ave
    /// tab (index 3) is first selected on a parented page.
    /// </summary>
    private GpsAverage gpsAverage1;
    private Label lblMagnifiedHdop;

    #endregion

    // GpsStatusPage
    //
    public GpsStatusPage()
    {
        InitializeComponent();

        // Puts the HDOP label on the status row and in front of the other panel children, so it
        // shows to the right of the status text.
        lblMagnifiedHdop.Top = lblStatus.Top;
        lblMagnifiedHdop.BringToFront();

        Rectangle rect = Screen.PrimaryScreen.Bounds;
        // On screens 240 or 480 pixels tall, the sky plot is hidden and the signal-to-noise chart
        // is moved to the top of the tab.
        if (rect.Height == 240 | Screen.PrimaryScreen.Bounds.Height == 480)
        { 
            imgSatellites.Visible = false;
            imgSignalToNoise.Top = 0;
        }

        pbSun.Image = Brarira.Framework.CE.Program.GetResourceImage("sun i.png");

        // Buttons by position: 0 start, 1 stop, 2 favourite, 3 travel log, 4 convert. Only Start
        // is visible at first; the GPS event handlers toggle the rest.
        toolBar.Buttons.Add(new ToolBarButton());
        toolBar.Buttons.Add(new ToolBarButton());
        toolBar.Buttons.Add(new ToolBarButton());
        toolBar.Buttons.Add(new ToolBarButton());
        toolBar.Buttons.Add(new ToolBarButton());
        toolBar.Buttons[1].Visible = false;
        toolBar.Buttons[2].Visible = false;
        toolBar.Buttons[3].Visible = false;
        toolBar.Buttons[4].Visible = false;
        toolBar.ButtonClick += new ToolBarButtonClickEventHandler(
            delegate(object sender, ToolBarButtonClickEventArgs e)
            {
                Cursor.Current = Cursors.WaitCursor;
                // Dispatch is on ImageIndex, not button position. The cases must match the images
                // assigned in the ParentChanged handler.
                switch (e.Button.ImageIndex)
                {
                    case (int)ToolBarImage.Start: // start
                        // If the receiver fails to start, this returns before the input panel is
                        // hidden and the cursor is reset.
                        if (!ApplicationHost.StartGps())
                        {
                            return;
                        }
                        break;

                    case (int)ToolBarImage.Stop: // stop
                        _StopPressed = true;
                        Program.Gps.Stop();
                        break;

                    case (int)ToolBarImage.Favourite: // favorites
                        FavouriteLocation favorite = new FavouriteLocation();
                        // On the averaging tab, the averaged position is used instead of the
                        // current fix. If no average exists yet, a warning is shown and nothing is
                        // saved.
                        if (tcnGps.SelectedIndex == 3)
                        {
                            if (gpsAverage1.Position == null)
                            {
                                Cursor.Current = Cursors.Default;
                                MessageBox.Show(StringResources2.GetResourceString28(), Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                                return;
                            }
                            favorite.Position = gpsAverage1.Position;
                        }
                        else
                        {
                            favorite.Position = Program.Gps.Position;
                        }

                        using (FavouriteLocationDialog form = new FavouriteLocationDialog())
                        {
                            form.ShowDialog(favorite);
                        }
                        break;

                    case (int)ToolBarImage.Waypoint: // log
                        Waypoint waypoint = new Waypoint();
                        // Button 3 is only made visible when Program.Cache is set, so Cache.Id is
                        // read only while a cache is current.
                        waypoint.CacheId = Program.Cache.Id;
                        if (tcnGps.SelectedIndex == 3)
                        {
                            if (gpsAverage1.Position == null)
                            {
                                Cursor.Current = Cursors.Default;
                                MessageBox.Show(StringResources2.GetResourceString28(), Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                                return;
                            }
                            waypoint.Position = gpsAverage1.Position;
                        }
                        else
                        {
                            waypoint.Position = Program.Gps.Position;
                        }
                        using (WaypointEditor form = new WaypointEditor())
                        {
                            form.ShowForWaypoint(waypoint);
                        }
                        break;


                    case (int)ToolBarImage.Cogs: // convert
                        using (Ixrinex.Gps.Forms.Convert convert = new Ixrinex.Gps.Forms.Convert())
                        {
                            convert.ShowDialog(Program.Gps.Position);
                        }
                        break;
                }
                HideInputPanel();
                Cursor.Current = Cursors.Default;            
            }
            );

        // Runs each time the toolbar's parent changes and reassigns images and tooltips by
        // position. The click switch above relies on these ImageIndex values.
        toolBar.ParentChanged += new EventHandler(
            delegate(object sender, EventArgs e)
            {
                toolBar.Buttons[0].ImageIndex = (int)ToolBarImage.Start;
                toolBar.Buttons[1].ImageIndex = (int)ToolBarImage.Stop;
                toolBar.Buttons[2].ImageIndex = (int)ToolBarImage.Favourite;
                toolBar.Buttons[3].ImageIndex = (int)ToolBarImage.Waypoint;
                toolBar.Buttons[4].ImageIndex = (int)ToolBarImage.Cogs;
                toolBar.Buttons[0].ToolTipText = Strings.StartGps;
                toolBar.Buttons[1].ToolTipText = Strings.StopGps;
                toolBar.Buttons[2].ToolTipText = Strings.AddFavoriteLocation;
                toolBar.Buttons[3].ToolTipText = Strings.AddTravelLogEntry;
                toolBar.Buttons[4].ToolTipText = Strings.ConvertCoordinates;
            }
            );


        lblStatus.Text = Strings.Lost;

        // Invoke runs each handler on the page's thread. ObjectDisposedException is ignored so
        // that an event arriving after the page is disposed does nothing.
        Program.Gps.Started += new EventHandler(
            delegate(object sender, EventArgs e)
            {
                try
                {
                   Invoke(new EventHandler(Gps_Started));
                } catch (ObjectDisposedException) { }
            }
            );

        Program.Gps.Stopped += new EventHandler(
            delegate(object sender, EventArgs e)
            {
                try
                {
                   Invoke(new EventHandler(Gps_Stopped));
                } catch (ObjectDisposedException) { }
            }
            );

        Program.Gps.Fix += new NmeaEventHandler(
            delegate(object sender, NmeaEventArgs e)
            {
                // Stored on the raising thread before Invoke; Gps_Fix later appends this batch to
                // the NMEA list.
                _sentences = e.NmeaSentences;
                try
                {
                    Invoke(new EventHandler(Gps_Fix));
                } catch (ObjectDisposedException) { }
            }
            );
        // Blanks the readings, selects the first tab and disables the others until the receiver
        // starts.
        ReInitialize(true);

        // If the receiver is already running when the page is built, the page is put straight into
        // the started state instead of waiting for the next Started event.
        if (Program.Gps.Status != ReceiverStatus.Off)
        {
            Gps_Started(this, new EventArgs());
        }
    }

    // tabControl_SelectedIndexChanged
    //
    void tabControl_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Changes are ignored until the page has a parent, so the averaging control is never built
        // on an unparented page.
        if (this.Parent == null)
            return;

        int index = tcnGps.SelectedIndex;
        if (index == 3)
        {
            if (gpsAverage1 == null)
            {
                gpsAverage1 = new Ixrinex.Gps.Controls.GpsAverage();
                gpsAverage1.Location = new Point(4, 4);
                gpsAverage1.Name = "gpsAverage1";
                gpsAverage1.Size = new Size(150, 150);
                gpsAverage1.TabIndex = 0;
                this.gpsAverage1.Gps = Program.Gps;
                tabPage5.Controls.Add(this.gpsAverage1);
            }
            // On the averaging tab, buttons 2 and 3 save the averaged position, so their tooltips
            // say so.
            toolBar.Buttons[2].ToolTipText = Strings.AddNewLocationEntry;
            toolBar.Buttons[3].ToolTipText = Strings.AddNewTravelLogEntry;
        }
        else
        {
            toolBar.Buttons[2].ToolTipText = Strings.AddFavoriteLocation;
            toolBar.Buttons[3].ToolTipText = Strings.AddTravelLogEntry;
        }

        // The NMEA list only grows while that tab is visible, so it is cleared on every tab change
        // and each visit starts empty.
        lstNmeaSentence.Items.Clear();
        txtNmeaDescription.Text = string.Empty;
    }

    // Gps_Started
    //
    private void Gps_Started(object sender, EventArgs e)
    {      
        // Tab 0 always stays enabled; this loop enables every tab after it.
        for (int i = 1; i < tcnGps.TabPages.Count; i++)
        {
            tcnGps.TabPages[i].Enabled = true;
        }
        lblStatus.Text = Strings.Searching;
        lblStatus.ForeColor = Color.Red;

        if (Settings.GpsUseSystemTime)
        {
            // Determine local offset
            TimeSpan offset = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now);
            // Hours and Minutes share the offset's sign, so -3:30 gives -3 + (-30/60) = -3.5.
            _offset = offset.Hours + offset.Minutes / 60.0;
            _offsetString = Strings.UTC;
            if (_offset != 0.0D)
            {
                // Builds, for example, "UTC+5:30" for +5:30. For -3:30, Hours already prints "-3"
                // and Abs drops the second minus, giving "UTC-3:30".
                if (_offset > 0) _offsetString += "+";
                _offsetString += offset.Hours.ToString();

                if (offset.Minutes != 0)
                {
                    _offsetString += ":" + Math.Abs(offset.Minutes).ToString();
                }
            }
        }
        // Swaps Start for Stop while the receiver runs.
        toolBar.Buttons[0].Visible = false;
        toolBar.Buttons[1].Visible = true;
    }

    // Gps_Fix
    //
    private void Gps_Fix(object sender, EventArgs e)
    {
        switch (Program.Gps.Status)
        {
            case ReceiverStatus.OK:
                lblStatus.Text = Strings.Locked;
                lblStatus.ForeColor = Color.DarkGreen;
                break;

            case ReceiverStatus.Warning:
                lblStatus.Text = Strings.Closed;
                lblStatus.ForeColor = Color.Red;
                break;

            // Any status other than OK or Warning means no usable fix. Readings are blanked but
            // the NMEA tab stays enabled (ReInitialize(false)) so raw sentences can still be
            // watched.
            default:
                lblStatus.Text = Strings.Searching;
                lblStatus.ForeColor = Color.Red;
                lblMagnifiedHdop.Visible = false;
                toolBar.Buttons[2].Visible = false;
                toolBar.Buttons[3].Visible = false;
                toolBar.Buttons[4].Visible = false;
                ReInitialize(false);
                return;
        }
        // Reached only for OK or Warning, which re-enables the tabs that ReInitialize(false)
        // disabled.
        for (int i = 1; i < tcnGps.TabPages.Count; i++)
        {
            tcnGps.TabPages[i].Enabled = true;
        }

        // Saving a favourite and converting coordinates need an OK fix. A travel-log entry also
        // needs a current cache. A Warning fix still updates the readings but hides these buttons.
        toolBar.Buttons[2].Visible = Program.Gps.Status == ReceiverStatus.OK;
        toolBar.Buttons[3].Visible = Program.Gps.Status == ReceiverStatus.OK & Program.Cache != null;
        toolBar.Buttons[4].Visible = Program.Gps.Status == ReceiverStatus.OK;


        Position position = new Position(
            Settings.PositionFormat,
            Program.Gps.Latitude,
            Program.Gps.Longitude
            );

        // A non-positive DOP is treated as unavailable and hides the label. Otherwise one decimal
        // is shown, for example 2.345 gives "2.3".
        if (Program.Gps.DOP > 0)
        {
            lblMagnifiedHdop.Text = Strings.Hdop + Program.Gps.DOP.ToString("F1") + " m";
            lblMagnifiedHdop.Visible = true;
        }
        else
        {
            lblMagnifiedHdop.Visible = false;
        }

        DateTime date = DateTime.MinValue;
        if (Settings.GpsUseSystemTime)
        {
            date = Program.Gps.LocalTimeOfFix;
        }
        else
        {
            date = Program.Gps.UtcTimeOfFix;
        }
        // Date, time and offset suffix joined by five spaces.
        lblTimeOfFix.Text = date.ToShortDateString() + "     " + date.ToShortTimeString() + "     " + _offsetString;
        lblDatum.Text = Program.Gps.Datum;
   
        lblMagnetic.Text = Strings.Mag + Program.Gps.MagneticVariation.ToString("F2") + Strings.degrees + Strings.HM + Program.Gps.MagneticHeading;

        switch (Settings.DistanceUnits)
        {
            case DistanceUnit.MilesYards:
            case DistanceUnit.MilesFeet:
                // Metres to feet at 3.28080 per metre, rounded with no decimals. For example, 100
                // m shows as "328".
                lblAltitude.Text = Strings.Alt + (Program.Gps.Altitude * 3.28080).ToString("#0") + Strings.ft;
                break;

            default:
                lblAltitude.Text = Strings.Alt + Program.Gps.Altitude.ToString("#0") + Strings.meters;
                break;
        }



        // Sunrise/Sunset and Lunar Phase
        DateTime utcTime = Program.Gps.UtcTimeOfFix;
        // Astronomy is recomputed only when the fix's UTC date differs from _date, which is once
        // per day or after a ReInitialize.
        if (utcTime.Date != this._date)
        {
            this._date = Program.Gps.UtcTimeOfFix.Date;
            DateTime sunrise = DateTime.MinValue;
            DateTime sunset = DateTime.MinValue;
            if (Settings.GpsUseSystemTime)
            {
                sunrise = Astronomy.GetSunrise(position, this._date);
                sunset = Astronomy.GetSunset(position, this._date);
            }
            else
            {
                // Passes the negated _offset to the astronomy calls; the system-time branch above
                // passes no offset.
                sunrise = Astronomy.GetSunrise(position, this._date, this._offset * (-1));
                sunset = Astronomy.GetSunset(position, this._date, this._offset * (-1));
            }
            // A MinValue result is shown as an empty label.
            if (sunrise != DateTime.MinValue)
            {
                lblSunrise.Text = sunrise.ToString(Strings.DateFormatShortTime, DateTimeFormatInfo.InvariantInfo);
            }
            else
            {
                lblSunrise.Text = string.Empty;
            }
            if (sunset != DateTime.MinValue)
            {
                lblSunset.Text = sunset.ToString(Strings.DateFormatShortTime, DateTimeFormatInfo.InvariantInfo);
            }
            else
            {
                lblSunset.Text = string.Empty;
            }

            double moonAge = Astronomy.GetMoonPhase(this._date);
            // Illumination is 200 times the distance to the nearer of 0 or 1, peaking at 0.5. For
            // example, 0.25 and 0.75 both give 50%. With the "#;#" format no minus sign is
            // printed, and zero prints no digits.
            if (moonAge > 0.5)
            {
                lblMoon.Text = ((1 - moonAge) * 200).ToString("#;#") + "%";
            }
            else
            {
                lblMoon.Text = (moonAge * 200).ToString("#;#") + "%";
            }

            string pictureFromMoonPhase;

            // The image is picked by bands of moon age. Ages at either end of the range share the
            // same image, and 0.5 falls in the band above 7/16.
            if (moonAge > 15 / 16f)
            {
                pictureFromMoonPhase = "moon i.png";
            }
            else if (moonAge > 13 / 16f)
            {
                pictureFromMoonPhase = "moon ii.png";
            }
            else if (moonAge > 0.687)
            {
                pictureFromMoonPhase = "moon iii.png";
            }
            else if (moonAge > 9 / 16f)
            {
                pictureFromMoonPhase = "moon iv.png";
            }
            else if (moonAge > 7 / 16f)
            {
                pictureFromMoonPhase = "moon ix.png"; 
            }
            else if (moonAge > 5 / 16f)
            {
                pictureFromMoonPhase = "moon viii.png";
            }
            else if (moonAge > 3 / 16f)
            {
                pictureFromMoonPhase = "moon vii.png";
            }
            else if (moonAge > 1 / 16f)
            {
                pictureFromMoonPhase = "moon vi.png"; 
            }
            else
            {
                pictureFromMoonPhase = "moon i.png";
            }

            pbMoon.Image = Brarira.Framework.CE.Program.GetResourceImage(pictureFromMoonPhase);
            pbMoon.Visible = true;
        }

        lblLatitude.Text = position.LatitudeString();
        lblLongitude.Text = position.LongitudeString();

        switch (Settings.DistanceUnits)
        {
            case DistanceUnit.MilesYards:
            case DistanceUnit.MilesFeet:
                // Speed arrives in knots and is converted at 1.15078 for mph or 1.852 for km/h.
                // Unit settings with no case here leave the label unchanged.
                lblSpeed.Text = (Program.Gps.SpeedOverGround * 1.15078).ToString("F1") + Strings.mph;
                break;

            case DistanceUnit.Kilometres:
                lblSpeed.Text = (Program.Gps.SpeedOverGround * 1.852).ToString("F1") + Strings.kph;
                break;

            case DistanceUnit.NauticalMiles:
                lblSpeed.Text = Program.Gps.SpeedOverGround.ToString("F1") + Strings.kts;
                break;
        }

        // With zero speed, the course is replaced by the Circa text. Otherwise degrees are
        // truncated and padded to three digits, so 45.7 gives "045".
        if (Program.Gps.SpeedOverGround == 0.00D)
        {
            lblCourse.Text = Strings.Circa;
        }
        else
        {
            lblCourse.Text = ((int)Program.Gps.CourseMadeGood).ToString().PadLeft(3, '0') + Strings.degrees1;
        }

        // Only the selected tab is drawn, so charts and list updates cost nothing while hidden.
        switch (tcnGps.SelectedIndex)
        {
            case 1: // Satellites

                if (Program.Gps.Satellites.Count > 0)
                {
                    // The previous bitmaps are disposed before the new ones are drawn, so each fix
                    // does not leave an image undisposed.
                    if (imgSatellites.Image != null)
                    {
                        imgSatellites.Image.Dispose();
                        imgSatellites.Image = null;
                    }
                    imgSatellites.Image = Program.Gps.DrawSatellitePosition(imgSatellites.Size);

                    if (imgSignalToNoise.Image != null)
                    {
                        imgSignalToNoise.Image.Dispose();
                        imgSignalToNoise.Image = null;
                    }
                    imgSignalToNoise.Image = Program.Gps.DrawSatelliteStrength(imgSignalToNoise.Size);
                }
                break;

            case 2: // NMEA
                // Sentences are appended on every fix and cleared only on a tab change.
                // Auto-scroll selects the last item, which also fills the description box through
                // the list's SelectedIndexChanged handler.
                foreach (string sentence in this._sentences)
                {
                     this.lstNmeaSentence.Items.Add(sentence);
                }
                if (chkScroll.Checked)
                {
                    this.lstNmeaSentence.SelectedIndex = this.lstNmeaSentence.Items.Count - 1;
                }
                break;
        }
    }

    // Gps_Stopped
    //
    private void Gps_Stopped(object sender, EventArgs e)
    {
        // Any exception is swallowed; Dispose also calls this method.
        try
        {
            lblStatus.Text = Strings.Lost;
            lblStatus.ForeColor = Color.Red;

            toolBar.Buttons[0].Visible = true;
            toolBar.Buttons[1].Visible = false;
            toolBar.Buttons[2].Visible = false;
            toolBar.Buttons[3].Visible = false;
            toolBar.Buttons[4].Visible = false;

            ReInitialize(true);

            // The simulator-off message only appears when the receiver stopped by itself while
            // emulating, not after Stop or Dispose.
            if (Program.Gps.IsEmulation && !_StopPressed)
            {
                MessageBox.Show(Strings.GpsSimulatorOff,
                    Brarira.Framework.CE.Program.Title,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk,
                    MessageBoxDefaultButton.Button1);
            }
            _StopPressed = false;
        }
        catch
        {
        }
    }

    /// <summary>
    /// With enabled true, this is a full reset: the first tab is selected and every later tab is
    /// disabled. With false, the current tab is kept and the NMEA tab (index 2) stays enabled.
    /// </summary>
    private void ReInitialize(bool enabled)
    {
        // Forces the next fix to recompute sunrise, sunset and moon data.
        _date = DateTime.MinValue;
        lblTimeOfFix.Text = string.Empty;
        lblDatum.Text = string.Empty;
        lblMagnetic.Text = string.Empty;
        lblSunset.Text = string.Empty;
        lblSunrise.Text = string.Empty;
        pbMoon.Visible = false;
        lblMoon.Text = string.Empty;
        lblLatitude.Text = Strings.CachePositionLatitude;
        lblLongitude.Text = Strings.CachePositionLongitude;
        lblAltitude.Text = string.Empty;
        lblCourse.Text = string.Empty;
        lblSpeed.Text = string.Empty;
        if (enabled)
        {
            tcnGps.SelectedIndex = 0;
        }
        for (int i = 1; i < tcnGps.TabPages.Count; i++)
        {
            if (enabled == false && i == 2) continue;
            tcnGps.TabPages[i].Enabled = false;
        }
    }

    // Dispose
    //
    protected override void Dispose(bool disposing)
    {
        // If the receiver is still running, the page runs its stop handling with _StopPressed set,
        // so no simulator message appears. The receiver itself is not stopped here.
        if (Program.Gps != null)
        {
            if (Program.Gps.Status != ReceiverStatus.Off)
            {
                _StopPressed = true;
                Gps_Stopped(this, null);
            }
        }
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }


    #region - Auto Generated Code -

    /// <summary>
    /// The tab order set here (0 GPS, 1 Sats/SNR, 2 NMEA, 3 Ave) is what the SelectedIndex checks
    /// elsewhere rely on. The list's SelectedIndexChanged handler looks up the receiver's
    /// description of the selected sentence, or clears the box when nothing is selected.
    /// </summary>
    private void InitializeComponent()
    {
        this.tcnGps = new System.Windows.Forms.TabControl();
        this.tabPage1 = new System.Windows.Forms.TabPage();
        this.pnlPosition = new System.Windows.Forms.Panel();
        this.pbSun = new System.Windows.Forms.PictureBox();
        this.pbMoon = new System.Windows.Forms.PictureBox();
        this.lblMoon = new System.Windows.Forms.Label();
        this.lblSunset = new System.Windows.Forms.Label();
        this.lblSunrise = new System.Windows.Forms.Label();
        this.lblDatum = new System.Windows.Forms.Label();
        this.lblAltitude = new System.Windows.Forms.Label();
        this.lblSource = new System.Windows.Forms.Label();
        this.lblCourse = new System.Windows.Forms.Label();
        this.lblAstronomical = new System.Windows.Forms.Label();
        this.lblLongitude = new System.Windows.Forms.Label();
        this.lblStatus = new System.Windows.Forms.Label();
        this.lblMagnetic = new System.Windows.Forms.Label();
        this.lblSpeed = new System.Windows.Forms.Label();
        this.lblLatitude = new System.Windows.Forms.Label();
        this.lblTimeOfFix = new System.Windows.Forms.Label();
        this.tabPage2 = new System.Windows.Forms.TabPage();
        this.imgSatellites = new System.Windows.Forms.PictureBox();
        this.imgSignalToNoise = new System.Windows.Forms.PictureBox();
        this.tabPage3 = new System.Windows.Forms.TabPage();
        this.lstNmeaSentence = new System.Windows.Forms.ListBox();
        this.chkScroll = new System.Windows.Forms.CheckBox();
        this.txtNmeaDescription = new Brarira.Windows.Forms.TextBox();
        this.tabPage5 = new System.Windows.Forms.TabPage();
        this.lblMagnifiedHdop = new System.Windows.Forms.Label();
        this.tcnGps.SuspendLayout();
        this.tabPage1.SuspendLayout();
        this.pnlPosition.SuspendLayout();
        this.tabPage2.SuspendLayout();
        this.tabPage3.SuspendLayout();
        this.tabPage5.SuspendLayout();
        this.SuspendLayout();
        // 
        // tcnGps
        // 
        this.tcnGps.Controls.Add(this.tabPage1);
        this.tcnGps.Controls.Add(this.tabPage2);
        this.tcnGps.Controls.Add(this.tabPage3);
        this.tcnGps.Controls.Add(this.tabPage5);
        this.tcnGps.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tcnGps.Location = new System.Drawing.Point(0, 0);
        this.tcnGps.Name = "tcnGps";
        this.tcnGps.SelectedIndex = 0;
        this.tcnGps.Size = new System.Drawing.Size(240, 240);
        this.tcnGps.TabIndex = 0;
        this.tcnGps.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
        // 
        // tabPage1
        // 
        this.tabPage1.BackColor = System.Drawing.Color.White;
        this.tabPage1.Controls.Add(this.pnlPosition);
        this.tabPage1.Location = new System.Drawing.Point(0, 0);
        this.tabPage1.Name = "tabPage1";
        this.tabPage1.Size = new System.Drawing.Size(240, 217);
        this.tabPage1.Text = "GPS";
        // 
        // pnlPosition
        // 
        this.pnlPosition.AutoScroll = true;
        this.pnlPosition.Controls.Add(this.lblMagnifiedHdop);
        this.pnlPosition.Controls.Add(this.pbSun);
        this.pnlPosition.Controls.Add(this.pbMoon);
        this.pnlPosition.Controls.Add(this.lblMoon);
        this.pnlPosition.Controls.Add(this.lblSunset);
        this.pnlPosition.Controls.Add(this.lblSunrise);
        this.pnlPosition.Controls.Add(this.lblDatum);
        this.pnlPosition.Controls.Add(this.lblAltitude);
        this.pnlPosition.Controls.Add(this.lblSource);
        this.pnlPosition.Controls.Add(this.lblCourse);
        this.pnlPosition.Controls.Add(this.lblAstronomical);
        this.pnlPosition.Controls.Add(this.lblLongitude);
        this.pnlPosition.Controls.Add(this.lblStatus);
        this.pnlPosition.Controls.Add(this.lblMagnetic);
        this.pnlPosition.Controls.Add(this.lblSpeed);
        this.pnlPosition.Controls.Add(this.lblLatitude);
        this.pnlPosition.Controls.Add(this.lblTimeOfFix);
        this.pnlPosition.Dock = System.Windows.Forms.DockStyle.Fill;
        this.pnlPosition.Location = new System.Drawing.Point(0, 0);
        this.pnlPosition.Name = "pnlPosition";
        this.pnlPosition.Size = new System.Drawing.Size(240, 217);
        // 
        // pbSun
        // 
        this.pbSun.Location = new System.Drawing.Point(40, 36);
        this.pbSun.Name = "pbSun";
        this.pbSun.Size = new System.Drawing.Size(17, 11);
        this.pbSun.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        // 
        // pbMoon
        // 
        this.pbMoon.Location = new System.Drawing.Point(100, 36);
        this.pbMoon.Name = "pbMoon";
        this.pbMoon.Size = new System.Drawing.Size(11, 11);
        this.pbMoon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        // 
        // lblMoon
        // 
        this.lblMoon.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
        this.lblMoon.Location = new System.Drawing.Point(116, 36);
        this.lblMoon.Name = "lblMoon";
        this.lblMoon.Size = new System.Drawing.Size(64, 16);
        // 
        // lblSunset
        // 
        this.lblSunset.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
        this.lblSunset.Location = new System.Drawing.Point(60, 36);
        this.lblSunset.Name = "lblSunset";
        this.lblSunset.Size = new System.Drawing.Size(32, 16);
        this.lblSunset.Text = "12:00";
        // 
        // lblSunrise
        // 
        this.lblSunrise.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
        this.lblSunrise.Location = new System.Drawing.Point(4, 36);
        this.lblSunrise.Name = "lblSunrise";
        this.lblSunrise.Size = new System.Drawing.Size(32, 16);
        this.lblSunrise.Text = "12:00";
        this.lblSunrise.TextAlign = System.Drawing.ContentAlignment.TopRight;
        // 
        // lblDatum
        // 
        this.lblDatum.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
        this.lblDatum.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
        this.lblDatum.Location = new System.Drawing.Point(140, 20);
        this.lblDatum.Name = "lblDatum";
        this.lblDatum.Size = new System.Drawing.Size(80, 16);
        this.lblDatum.Text = "12:00";
        this.lblDatum.TextAlign = System.Drawing.ContentAlignment.TopRight;
        // 
        // lblAltitude
        // 
        this.lblAltitude.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
        this.lblAltitude.Location = new System.Drawing.Point(116, 52);
        this.lblAltitude.Name = "lblAltitude";
        this.lblAltitude.Size = new System.Drawing.Size(96, 16);
        this.lblAltitude.Text = "N/A";
        // 
        // lblSource
        // 
        this.lblSource.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
        this.lblSource.ForeColor = System.Drawing.Color.Navy;
        this.lblSource.Location = new System.Drawing.Point(8, 124);
        this.lblSource.Name = "lblSource";
        this.lblSource.Size = new System.Drawing.Size(36, 16);
        this.lblSource.Text = "Alt.";
        // 
        // lblCourse
        // 
        this.lblCourse.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
        this.lblCourse.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
        this.lblCourse.Location = new System.Drawing.Point(44, 124);
        this.lblCourse.Name = "lblCourse";
        this.lblCourse.Size = new System.Drawing.Size(52, 16);
        // 
        // lblAstronomical
        // 
        this.lblAstronomical.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
        this.lblAstronomical.ForeColor = System.Drawing.Color.Navy;
        this.lblAstronomical.Location = new System.Drawing.Point(96, 124);
        this.lblAstronomical.Name = "lblAstronomical";
        this.lblAstronomical.Size = new System.Drawing.Size(48, 16);
        this.lblAstronomical.Text = "Course";
        // 
        // lblLongitude
        // 
        this.lblLongitude.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
        this.lblLongitude.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
        this.lblLongitude.Location = new System.Drawing.Point(4, 96);
        this.lblLongitude.Name = "lblLongitude";
        this.lblLongitude.Size = new System.Drawing.Size(216, 24);
        this.lblLongitude.Text = Strings.CachePositionLongitude;
        this.lblLongitude.TextAlign = System.Drawing.ContentAlignment.TopRight;
        // 
        // lblStatus
        // 
        this.lblStatus.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
        this.lblStatus.ForeColor = System.Drawing.Color.Red;
        this.lblStatus.Location = new System.Drawing.Point(4, 4);
        this.lblStatus.Name = "lblStatus";
        this.lblStatus.Size = new System.Drawing.Size(216, 16);
        this.lblStatus.Text = "Not acquired yet.";
        // 
        // lblMagnetic
        // 
        this.lblMagnetic.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
        this.lblMagnetic.Location = new System.Drawing.Point(4, 52);
        this.lblMagnetic.Name = "lblMagnetic";
        this.lblMagnetic.Size = new System.Drawing.Size(96, 16);
        this.lblMagnetic.Text = "MDT";
        // 
        // lblSpeed
        // 
        this.lblSpeed.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
        this.lblSpeed.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
        this.lblSpeed.Location = new System.Drawing.Point(144, 124);
        this.lblSpeed.Name = "lblSpeed";
        this.lblSpeed.Size = new System.Drawing.Size(76, 16);
        // 
        // lblLatitude
        // 
        this.lblLatitude.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
        this.lblLatitude.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
        this.lblLatitude.Location = new System.Drawing.Point(4, 72);
        this.lblLatitude.Name = "lblLatitude";
        this.lblLatitude.Size = new System.Drawing.Size(216, 24);
        this.lblLatitude.Text = Strings.CachePositionLatitude;
        this.lblLatitude.TextAlign = System.Drawing.ContentAlignment.TopRight;
        // 
        // lblTimeOfFix
        // 
        this.lblTimeOfFix.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
        this.lblTimeOfFix.Location = new System.Drawing.Point(4, 20);
        this.lblTimeOfFix.Name = "lblTimeOfFix";
        this.lblTimeOfFix.Size = new System.Drawing.Size(132, 16);
        this.lblTimeOfFix.Text = "Astronomical:";
        // 
        // tabPage2
        // 
        this.tabPage2.BackColor = System.Drawing.Color.White;
        this.tabPage2.Controls.Add(this.imgSatellites);
        this.tabPage2.Controls.Add(this.imgSignalToNoise);
        this.tabPage2.Location = new System.Drawing.Point(0, 0);
        this.tabPage2.Name = "tabPage2";
        this.tabPage2.Size = new System.Drawing.Size(232, 214);
        this.tabPage2.Text = "Sats/SNR";
        // 
        // imgSatellites
        // 
        this.imgSatellites.BackColor = System.Drawing.Color.White;
        this.imgSatellites.Location = new System.Drawing.Point(4, 4);
        this.imgSatellites.Name = "imgSatellites";
        this.imgSatellites.Size = new System.Drawing.Size(121, 121);
        // 
        // imgSignalToNoise
        // 
        this.imgSignalToNoise.BackColor = System.Drawing.Color.White;
        this.imgSignalToNoise.Location = new System.Drawing.Point(0, 98);
        this.imgSignalToNoise.Name = "imgSignalToNoise";
        this.imgSignalToNoise.Size = new System.Drawing.Size(240, 130);
        // 
        // tabPage3
        // 
        this.tabPage3.BackColor = System.Drawing.Color.White;
        this.tabPage3.Controls.Add(this.lstNmeaSentence);
        this.tabPage3.Controls.Add(this.chkScroll);
        this.tabPage3.Controls.Add(this.txtNmeaDescription);
        this.tabPage3.Location = new System.Drawing.Point(0, 0);
        this.tabPage3.Name = "tabPage3";
        this.tabPage3.Size = new System.Drawing.Size(232, 214);
        this.tabPage3.Text = "NMEA";
        // 
        // lstNmeaSentence
        // 
        this.lstNmeaSentence.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.lstNmeaSentence.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
        this.lstNmeaSentence.Location = new System.Drawing.Point(4, 23);
        this.lstNmeaSentence.Name = "lstNmeaSentence";
        this.lstNmeaSentence.Size = new System.Drawing.Size(224, 122);
        this.lstNmeaSentence.TabIndex = 1;
        this.lstNmeaSentence.SelectedIndexChanged += new System.EventHandler(
            delegate(object sender, EventArgs e)
            {
                if (lstNmeaSentence.SelectedIndex == -1)
                {
                    txtNmeaDescription.Text = string.Empty;
                    return;
                }
                txtNmeaDescription.Text = Program.Gps.GetNmeaDescription(lstNmeaSentence.Items[lstNmeaSentence.SelectedIndex].ToString());
            }
            );
        // 
        // chkScroll
        // 
        this.chkScroll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.chkScroll.BackColor = System.Drawing.Color.White;
        this.chkScroll.Checked = true;
        this.chkScroll.CheckState = System.Windows.Forms.CheckState.Checked;
        this.chkScroll.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
        this.chkScroll.Location = new System.Drawing.Point(152, 4);
        this.chkScroll.Name = "chkScroll";
        this.chkScroll.Size = new System.Drawing.Size(76, 16);
        this.chkScroll.TabIndex = 0;
        this.chkScroll.Text = "Scroll";
        // 
        // txtNmeaDescription
        // 
        this.txtNmeaDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.txtNmeaDescription.Caption = string.Empty;
        this.txtNmeaDescription.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Normal;
        this.txtNmeaDescription.DecimalPlaces = 0;
        this.txtNmeaDescription.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
        this.txtNmeaDescription.IsMandatory = false;
        this.txtNmeaDescription.Location = new System.Drawing.Point(4, 150);
        this.txtNmeaDescription.MaxNumericValue = 999999999D;
        this.txtNmeaDescription.MinNumericValue = -999999999D;
        this.txtNmeaDescription.Multiline = true;
        this.txtNmeaDescription.Name = "txtNmeaDescription";
        this.txtNmeaDescription.NumericValue = 0D;
        this.txtNmeaDescription.ReadOnly = true;
        this.txtNmeaDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
        this.txtNmeaDescription.Size = new System.Drawing.Size(224, 62);
        this.txtNmeaDescription.Style = Brarira.Windows.Forms.TextBoxStyle.Text;
        this.txtNmeaDescription.TabIndex = 2;
        // 
        // tabPage5
        // 
        this.tabPage5.AutoScroll = true;
        this.tabPage5.Location = new System.Drawing.Point(0, 0);
        this.tabPage5.Name = "tabPage5";
        this.tabPage5.Size = new System.Drawing.Size(232, 214);
        this.tabPage5.Text = "Ave";
        // 
        // lblMagnifiedHdop
        // 
        this.lblMagnifiedHdop.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
        this.lblMagnifiedHdop.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
        this.lblMagnifiedHdop.Location = new System.Drawing.Point(140, 182);
        this.lblMagnifiedHdop.Name = "lblMagnifiedHdop";
        this.lblMagnifiedHdop.Size = new System.Drawing.Size(80, 16);
        this.lblMagnifiedHdop.Text = "mHDOP";
        this.lblMagnifiedHdop.TextAlign = System.Drawing.ContentAlignment.TopRight;
        this.lblMagnifiedHdop.Visible = false;
        // 
        // GpsStatusPage
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.Caption = "GPS";
        this.Controls.Add(this.tcnGps);
        this.Name = "GpsInformationPage";
        this.Size = new System.Drawing.Size(240, 240);
        this.tcnGps.ResumeLayout(false);
        this.tabPage1.ResumeLayout(false);
        this.pnlPosition.ResumeLayout(false);
        this.tabPage2.ResumeLayout(false);
        this.tabPage3.ResumeLayout(false);
        this.tabPage5.ResumeLayout(false);
        this.ResumeLayout(false);

    }
    #endregion
}
