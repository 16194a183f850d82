/*
 * Shows a tide page for one port and one day in one of three views: a height curve with a movable
 * time marker, a table of up to six high and low waters, or a trend picture whose ten columns map
 * to days. Display is the central entry point. It loads the port and date, builds a tide object
 * and its bitmaps, fills the header labels and the table, and then calls SetView to choose which
 * panel and which toolbar buttons are visible. Toolbar clicks, mouse clicks on the curve or trend,
 * and arrow keys on the parent form all lead back to Display, SetView or ShowRate. The page adds
 * its buttons to a toolbar it does not own, and their positions must match ToolbarAction because
 * visibility is set by index.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Brarira.Data;
using Brarira.Framework;
using Ixrinex.Gps;

namespace Ixrinex.NavStation.Controls
{
	public class Tide : Brarira.Framework.Forms.PageControl
	{
		#region Member Variables

		/// <summary>
		/// Selects which panel SetView shows. None hides every panel and every view button, which
		/// Display does while it rebuilds.
		/// </summary>
		private enum TideView
		{
			None = 0,
			Curve = 1,
			Table = 2,
			Trend = 3,
		}

		/// <summary>
		/// Button positions in the shared toolbar, in the order InitializeNonDesigner adds them.
		/// The click handler switches on ToolBarImage values instead.
		/// </summary>
		private enum ToolbarAction
		{
			Find = 0,
			Curve = 1,
			Table = 2,
			Trend = 3,
			Previous = 4,
			Calendar = 5,
			Next = 6,
			Port = 7
		}

		/// <summary>
		/// Port being shown. It is replaced only when Display gets a nonzero port id, and
		/// BuildTable and the Port button read it.
		/// </summary>
		private Port			_port;
		/// <summary>
		/// Tide calculation for _port on _tideDate. It is null until the first Display succeeds,
		/// which ShowAnchor checks for.
		/// </summary>
		private Ixrinex.NavStation.Tide	_tide;
		/// <summary>
		/// Curve picture, drawn once per Display and painted unchanged by pnlCurve_Paint.
		/// </summary>
		private Bitmap			_tideBitmap;
		/// <summary>
		/// Trend picture. Display clears it, and it is drawn lazily on the first trend paint after
		/// that.
		/// </summary>
		private Bitmap			_trendBitmap;
		/// <summary>
		/// Day being shown. Previous, Next, the Up and Down keys and trend clicks all step from it.
		/// </summary>
		private DateTime		_tideDate = DateTime.Today;

		/// <summary>
		/// Toolbar passed in by the caller and shared with it. Dispose removes the buttons this
		/// page adds.
		/// </summary>
		private ToolBar			tbrTide;
    
		#endregion
		
		/// <summary>
		/// tbrTide is assigned first because InitializeNonDesigner adds buttons to it. After the
		/// designer layout, the table frame is moved onto the curve area. The time line is
		/// stretched to the curve panel's height and brought in front of it, so the marker shows
		/// over the curve.
		/// </summary>
		public Tide(ref ToolBar tbrTide)
		{
			this.tbrTide = tbrTide;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			InitializeNonDesigner();

			this.Height = 268;
			this.fraTable.Top = this.pnlCurve.Top + 5;
			this.fraTable.Left = 0;
			this.picTimeLine.Top = pnlCurve.Top;
			this.picTimeLine.Height = pnlCurve.Height;
			this.pnlCurve.SendToBack();
			this.picTimeLine.BringToFront();
		}

		protected override void Dispose( bool disposing )
		{
			// The toolbar is the caller's and outlives this page: its buttons and handler go with it.
			tbrTide.ButtonClick -= new ToolBarButtonClickEventHandler(this.tbrTide_ButtonClick);
			tbrTide.Buttons.Clear();
			base.Dispose(disposing);
		}

		/// <summary>
		/// In this designer layout, pnlCurve and pnlTrend share one 240 by 172 area at y 56 and
		/// start hidden. fraTable holds six rows of mode, time and height labels, with range and
		/// coefficient labels only from row two on.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Tide));
			this.lblTimeZone = new System.Windows.Forms.Label();
			this.lblTime = new System.Windows.Forms.Label();
			this.lblRate = new System.Windows.Forms.Label();
			this.lblUnits = new System.Windows.Forms.Label();
			this.lblTimeZoneCaption = new System.Windows.Forms.Label();
			this.picSun = new System.Windows.Forms.PictureBox();
			this.picMoon = new System.Windows.Forms.PictureBox();
			this.lblMoonPhase = new System.Windows.Forms.Label();
			this.lblSunset = new System.Windows.Forms.Label();
			this.lblSunrise = new System.Windows.Forms.Label();
			this.lblPosition = new System.Windows.Forms.Label();
			this.lblPort = new System.Windows.Forms.Label();
			this.lblDate = new System.Windows.Forms.Label();
			this.picTimeLine = new System.Windows.Forms.PictureBox();
			this.pnlCurve = new System.Windows.Forms.Panel();
			this.pnlTrend = new System.Windows.Forms.Panel();
			this.fraTable = new System.Windows.Forms.Panel();
			this.lblRange6 = new System.Windows.Forms.Label();
			this.lblRange5 = new System.Windows.Forms.Label();
			this.lblRange4 = new System.Windows.Forms.Label();
			this.lblRange3 = new System.Windows.Forms.Label();
			this.lblRange2 = new System.Windows.Forms.Label();
			this.lblHeight6 = new System.Windows.Forms.Label();
			this.lblTime6 = new System.Windows.Forms.Label();
			this.lblMode6 = new System.Windows.Forms.Label();
			this.lblHeight5 = new System.Windows.Forms.Label();
			this.lblTime5 = new System.Windows.Forms.Label();
			this.lblMode5 = new System.Windows.Forms.Label();
			this.lblMode1 = new System.Windows.Forms.Label();
			this.lblTime1 = new System.Windows.Forms.Label();
			this.lblHeight1 = new System.Windows.Forms.Label();
			this.lblMode2 = new System.Windows.Forms.Label();
			this.lblTime2 = new System.Windows.Forms.Label();
			this.lblHeight2 = new System.Windows.Forms.Label();
			this.lblMode3 = new System.Windows.Forms.Label();
			this.lblTime3 = new System.Windows.Forms.Label();
			this.lblHeight3 = new System.Windows.Forms.Label();
			this.lblMode4 = new System.Windows.Forms.Label();
			this.lblTime4 = new System.Windows.Forms.Label();
			this.lblHeight4 = new System.Windows.Forms.Label();
			this.lblTableTitle = new System.Windows.Forms.Label();
			this.lblCoeff2 = new System.Windows.Forms.Label();
			this.lblCoeff3 = new System.Windows.Forms.Label();
			this.lblCoeff4 = new System.Windows.Forms.Label();
			this.lblCoeff5 = new System.Windows.Forms.Label();
			this.lblCoeff6 = new System.Windows.Forms.Label();
			// 
			// lblTimeZone
			// 
			this.lblTimeZone.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblTimeZone.Location = new System.Drawing.Point(56, 232);
			this.lblTimeZone.Size = new System.Drawing.Size(69, 17);
			this.lblTimeZone.Text = "UTC";
			// 
			// lblTime
			// 
			this.lblTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblTime.ForeColor = System.Drawing.Color.Blue;
			this.lblTime.Location = new System.Drawing.Point(128, 232);
			this.lblTime.Size = new System.Drawing.Size(105, 17);
			this.lblTime.Text = "Time:";
			this.lblTime.Visible = false;
			// 
			// lblRate
			// 
			this.lblRate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblRate.ForeColor = System.Drawing.Color.Blue;
			this.lblRate.Location = new System.Drawing.Point(128, 248);
			this.lblRate.Size = new System.Drawing.Size(105, 17);
			this.lblRate.Text = "Rising / Falling";
			this.lblRate.Visible = false;
			// 
			// lblUnits
			// 
			this.lblUnits.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblUnits.Location = new System.Drawing.Point(0, 248);
			this.lblUnits.Size = new System.Drawing.Size(97, 17);
			this.lblUnits.Text = "Heights in metres";
			// 
			// lblTimeZoneCaption
			// 
			this.lblTimeZoneCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblTimeZoneCaption.Location = new System.Drawing.Point(0, 232);
			this.lblTimeZoneCaption.Size = new System.Drawing.Size(57, 17);
			this.lblTimeZoneCaption.Text = "Time Zone: ";
			// 
			// picSun
			// 
			this.picSun.Image = ((System.Drawing.Image)(resources.GetObject("picSun.Image")));
			this.picSun.Location = new System.Drawing.Point(184, 4);
			this.picSun.Size = new System.Drawing.Size(17, 11);
			// 
			// picMoon
			// 
			this.picMoon.Location = new System.Drawing.Point(156, 36);
			this.picMoon.Size = new System.Drawing.Size(11, 11);
			// 
			// lblMoonPhase
			// 
			this.lblMoonPhase.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblMoonPhase.Location = new System.Drawing.Point(172, 36);
			this.lblMoonPhase.Size = new System.Drawing.Size(64, 16);
			// 
			// lblSunset
			// 
			this.lblSunset.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblSunset.Location = new System.Drawing.Point(204, 4);
			this.lblSunset.Size = new System.Drawing.Size(33, 16);
			this.lblSunset.Text = "99:99";
			// 
			// lblSunrise
			// 
			this.lblSunrise.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblSunrise.Location = new System.Drawing.Point(148, 4);
			this.lblSunrise.Size = new System.Drawing.Size(33, 16);
			this.lblSunrise.Text = "99:99";
			this.lblSunrise.TextAlign = ContentAlignment.TopRight;
			// 
			// lblPosition
			// 
			this.lblPosition.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblPosition.Location = new System.Drawing.Point(4, 36);
			this.lblPosition.Size = new System.Drawing.Size(144, 16);
			// 
			// lblPort
			// 
			this.lblPort.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.5F, System.Drawing.FontStyle.Bold);
			this.lblPort.ForeColor = System.Drawing.Color.Navy;
			this.lblPort.Location = new System.Drawing.Point(4, 20);
			this.lblPort.Size = new System.Drawing.Size(233, 16);
			// 
			// lblDate
			// 
			this.lblDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.5F, System.Drawing.FontStyle.Bold);
			this.lblDate.ForeColor = System.Drawing.Color.Navy;
			this.lblDate.Location = new System.Drawing.Point(4, 4);
			this.lblDate.Size = new System.Drawing.Size(144, 16);
			// 
			// picTimeLine
			// 
			this.picTimeLine.Image = ((System.Drawing.Image)(resources.GetObject("picTimeLine.Image")));
			this.picTimeLine.Location = new System.Drawing.Point(248, 60);
			this.picTimeLine.Size = new System.Drawing.Size(1, 170);
			// 
			// pnlCurve
			// 
			this.pnlCurve.Location = new System.Drawing.Point(0, 56);
			this.pnlCurve.Size = new System.Drawing.Size(240, 172);
			this.pnlCurve.Visible = false;
			this.pnlCurve.MouseUp += new MouseEventHandler(this.pnlCurve_MouseUp);
			this.pnlCurve.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlCurve_Paint);
			// 
			// pnlTrend
			// 
			this.pnlTrend.Location = new System.Drawing.Point(0, 56);
			this.pnlTrend.Size = new System.Drawing.Size(240, 172);
			this.pnlTrend.Visible = false;
			this.pnlTrend.MouseUp += new MouseEventHandler(this.pnlTrend_MouseUp);			
			this.pnlTrend.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlTrend_Paint);			
			// 
			// fraTable
			// 
			this.fraTable.BackColor = System.Drawing.SystemColors.Window;
			this.fraTable.Controls.Add(this.lblRange6);
			this.fraTable.Controls.Add(this.lblRange5);
			this.fraTable.Controls.Add(this.lblRange4);
			this.fraTable.Controls.Add(this.lblRange3);
			this.fraTable.Controls.Add(this.lblRange2);
			this.fraTable.Controls.Add(this.lblHeight6);
			this.fraTable.Controls.Add(this.lblTime6);
			this.fraTable.Controls.Add(this.lblMode6);
			this.fraTable.Controls.Add(this.lblHeight5);
			this.fraTable.Controls.Add(this.lblTime5);
			this.fraTable.Controls.Add(this.lblMode5);
			this.fraTable.Controls.Add(this.lblMode1);
			this.fraTable.Controls.Add(this.lblTime1);
			this.fraTable.Controls.Add(this.lblHeight1);
			this.fraTable.Controls.Add(this.lblMode2);
			this.fraTable.Controls.Add(this.lblTime2);
			this.fraTable.Controls.Add(this.lblHeight2);
			this.fraTable.Controls.Add(this.lblMode3);
			this.fraTable.Controls.Add(this.lblTime3);
			this.fraTable.Controls.Add(this.lblHeight3);
			this.fraTable.Controls.Add(this.lblMode4);
			this.fraTable.Controls.Add(this.lblTime4);
			this.fraTable.Controls.Add(this.lblHeight4);
			this.fraTable.Controls.Add(this.lblCoeff2);
			this.fraTable.Controls.Add(this.lblCoeff3);
			this.fraTable.Controls.Add(this.lblCoeff4);
			this.fraTable.Controls.Add(this.lblCoeff5);
			this.fraTable.Controls.Add(this.lblCoeff6);
			this.fraTable.Controls.Add(this.lblTableTitle);
			this.fraTable.Location = new System.Drawing.Point(260, 68);
			this.fraTable.Size = new System.Drawing.Size(225, 135);
			this.fraTable.Visible = false;
			this.fraTable.Paint += new System.Windows.Forms.PaintEventHandler(this.fraTable_Paint);
			// 
			// lblRange6
			// 
			this.lblRange6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblRange6.Location = new System.Drawing.Point(148, 92);
			this.lblRange6.Size = new System.Drawing.Size(33, 16);
			this.lblRange6.Text = "9.9";
			this.lblRange6.TextAlign = ContentAlignment.TopRight;
			// 
			// lblCoeff6
			// 
			this.lblCoeff6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblCoeff6.Location = new System.Drawing.Point(188, 92);
			this.lblCoeff6.Size = new System.Drawing.Size(33, 16);
			this.lblCoeff6.Text = "99";
			this.lblCoeff6.TextAlign = ContentAlignment.TopRight;
			// 
			// lblRange5
			// 
			this.lblRange5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblRange5.Location = new System.Drawing.Point(148, 76);
			this.lblRange5.Size = new System.Drawing.Size(33, 16);
			this.lblRange5.Text = "9.9";
			this.lblRange5.TextAlign = ContentAlignment.TopRight;
			// 
			// lblCoeff5
			// 
			this.lblCoeff5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblCoeff5.Location = new System.Drawing.Point(188, 76);
			this.lblCoeff5.Size = new System.Drawing.Size(33, 16);
			this.lblCoeff5.Text = "99";
			this.lblCoeff5.TextAlign = ContentAlignment.TopRight;
			// 
			// lblRange4
			// 
			this.lblRange4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblRange4.Location = new System.Drawing.Point(148, 60);
			this.lblRange4.Size = new System.Drawing.Size(33, 16);
			this.lblRange4.Text = "9.9";
			this.lblRange4.TextAlign = ContentAlignment.TopRight;
			// 
			// lblCoeff4
			// 
			this.lblCoeff4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblCoeff4.Location = new System.Drawing.Point(188, 60);
			this.lblCoeff4.Size = new System.Drawing.Size(33, 16);
			this.lblCoeff4.Text = "99";
			this.lblCoeff4.TextAlign = ContentAlignment.TopRight;
			// 
			// lblRange3
			// 
			this.lblRange3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblRange3.Location = new System.Drawing.Point(148, 44);
			this.lblRange3.Size = new System.Drawing.Size(33, 16);
			this.lblRange3.Text = "9.9";
			this.lblRange3.TextAlign = ContentAlignment.TopRight;
			// 
			// lblCoeff3
			// 
			this.lblCoeff3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblCoeff3.Location = new System.Drawing.Point(188, 44);
			this.lblCoeff3.Size = new System.Drawing.Size(33, 16);
			this.lblCoeff3.Text = "99";
			this.lblCoeff3.TextAlign = ContentAlignment.TopRight;
			// 
			// lblRange2
			// 
			this.lblRange2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblRange2.Location = new System.Drawing.Point(148, 28);
			this.lblRange2.Size = new System.Drawing.Size(33, 16);
			this.lblRange2.Text = "9.9";
			this.lblRange2.TextAlign = ContentAlignment.TopRight;
			// 
			// lblCoeff2
			// 
			this.lblCoeff2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblCoeff2.Location = new System.Drawing.Point(188, 28);
			this.lblCoeff2.Size = new System.Drawing.Size(33, 16);
			this.lblCoeff2.Text = "99";
			this.lblCoeff2.TextAlign = ContentAlignment.TopRight;
			// 
			// lblHeight6
			// 
			this.lblHeight6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblHeight6.Location = new System.Drawing.Point(108, 100);
			this.lblHeight6.Size = new System.Drawing.Size(33, 16);
			this.lblHeight6.Text = "9.4";
			this.lblHeight6.TextAlign = ContentAlignment.TopRight;
			// 
			// lblTime6
			// 
			this.lblTime6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblTime6.Location = new System.Drawing.Point(48, 100);
			this.lblTime6.Size = new System.Drawing.Size(52, 17);
			this.lblTime6.Text = "00:00 AM";
			this.lblTime6.TextAlign = ContentAlignment.TopRight;
			// 
			// lblMode6
			// 
			this.lblMode6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblMode6.Location = new System.Drawing.Point(12, 100);
			this.lblMode6.Size = new System.Drawing.Size(30, 17);
			this.lblMode6.Text = "H.W.";
			// 
			// lblHeight5
			// 
			this.lblHeight5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblHeight5.Location = new System.Drawing.Point(108, 84);
			this.lblHeight5.Size = new System.Drawing.Size(33, 16);
			this.lblHeight5.Text = "9.4";
			this.lblHeight5.TextAlign = ContentAlignment.TopRight;
			// 
			// lblTime5
			// 
			this.lblTime5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblTime5.Location = new System.Drawing.Point(48, 84);
			this.lblTime5.Size = new System.Drawing.Size(52, 17);
			this.lblTime5.Text = "00:00";
			this.lblTime5.TextAlign = ContentAlignment.TopRight;
			// 
			// lblMode5
			// 
			this.lblMode5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblMode5.Location = new System.Drawing.Point(12, 84);
			this.lblMode5.Size = new System.Drawing.Size(30, 17);
			this.lblMode5.Text = "H.W.";
			// 
			// lblMode1
			// 
			this.lblMode1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblMode1.Location = new System.Drawing.Point(12, 20);
			this.lblMode1.Size = new System.Drawing.Size(30, 17);
			this.lblMode1.Text = "H.W.";
			// 
			// lblTime1
			// 
			this.lblTime1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblTime1.Location = new System.Drawing.Point(48, 20);
			this.lblTime1.Size = new System.Drawing.Size(52, 17);
			this.lblTime1.Text = "00:00";
			this.lblTime1.TextAlign = ContentAlignment.TopRight;
			// 
			// lblHeight1
			// 
			this.lblHeight1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblHeight1.Location = new System.Drawing.Point(108, 20);
			this.lblHeight1.Size = new System.Drawing.Size(33, 16);
			this.lblHeight1.Text = "9.4";
			this.lblHeight1.TextAlign = ContentAlignment.TopRight;
			// 
			// lblMode2
			// 
			this.lblMode2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblMode2.Location = new System.Drawing.Point(12, 36);
			this.lblMode2.Size = new System.Drawing.Size(30, 17);
			this.lblMode2.Text = "H.W.";
			// 
			// lblTime2
			// 
			this.lblTime2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblTime2.Location = new System.Drawing.Point(48, 36);
			this.lblTime2.Size = new System.Drawing.Size(52, 17);
			this.lblTime2.Text = "00:00";
			this.lblTime2.TextAlign = ContentAlignment.TopRight;
			// 
			// lblHeight2
			// 
			this.lblHeight2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblHeight2.Location = new System.Drawing.Point(108, 36);
			this.lblHeight2.Size = new System.Drawing.Size(33, 16);
			this.lblHeight2.Text = "9.4";
			this.lblHeight2.TextAlign = ContentAlignment.TopRight;
			// 
			// lblMode3
			// 
			this.lblMode3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblMode3.Location = new System.Drawing.Point(12, 52);
			this.lblMode3.Size = new System.Drawing.Size(30, 17);
			this.lblMode3.Text = "H.W.";
			// 
			// lblTime3
			// 
			this.lblTime3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblTime3.Location = new System.Drawing.Point(48, 52);
			this.lblTime3.Size = new System.Drawing.Size(52, 17);
			this.lblTime3.Text = "00:00";
			this.lblTime3.TextAlign = ContentAlignment.TopRight;
			// 
			// lblHeight3
			// 
			this.lblHeight3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblHeight3.Location = new System.Drawing.Point(108, 52);
			this.lblHeight3.Size = new System.Drawing.Size(33, 16);
			this.lblHeight3.Text = "9.4";
			this.lblHeight3.TextAlign = ContentAlignment.TopRight;
			// 
			// lblMode4
			// 
			this.lblMode4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblMode4.Location = new System.Drawing.Point(12, 68);
			this.lblMode4.Size = new System.Drawing.Size(30, 17);
			this.lblMode4.Text = "H.W.";
			// 
			// lblTime4
			// 
			this.lblTime4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblTime4.Location = new System.Drawing.Point(48, 68);
			this.lblTime4.Size = new System.Drawing.Size(52, 17);
			this.lblTime4.Text = "00:00";
			this.lblTime4.TextAlign = ContentAlignment.TopRight;
			// 
			// lblHeight4
			// 
			this.lblHeight4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblHeight4.Location = new System.Drawing.Point(108, 68);
			this.lblHeight4.Size = new System.Drawing.Size(33, 16);
			this.lblHeight4.Text = "9.4";
			this.lblHeight4.TextAlign = ContentAlignment.TopRight;
			// 
			// lblTableTitle
			// 
			this.lblTableTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.5F, System.Drawing.FontStyle.Bold);
			this.lblTableTitle.ForeColor = System.Drawing.Color.Navy;
			this.lblTableTitle.Location = new System.Drawing.Point(52, 0);
			this.lblTableTitle.Size = new System.Drawing.Size(180, 16);
			this.lblTableTitle.Text = "      Time     Height Range";
			// 
			// Tide
			// 
			this.ClientSize = new System.Drawing.Size(554, 267);
			this.Controls.Add(this.lblTimeZone);
			this.Controls.Add(this.lblTime);
			this.Controls.Add(this.lblRate);
			this.Controls.Add(this.lblUnits);
			this.Controls.Add(this.lblTimeZoneCaption);
			this.Controls.Add(this.picSun);
			this.Controls.Add(this.picMoon);
			this.Controls.Add(this.lblMoonPhase);
			this.Controls.Add(this.lblSunset);
			this.Controls.Add(this.lblSunrise);
			this.Controls.Add(this.lblPosition);
			this.Controls.Add(this.lblPort);
			this.Controls.Add(this.lblDate);
			this.Controls.Add(this.picTimeLine);
			this.Controls.Add(this.pnlCurve);
			this.Controls.Add(this.pnlTrend);
			this.Controls.Add(this.fraTable);
			this.Text = "Tide";
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.Tide_Paint);

		}

		#region NonDesigner
		
		private void InitializeNonDesigner()
		{
			tbrTide.Buttons.Add(new ToolBarButton());
			// Button order is relied on elsewhere: SetView and Display toggle the buttons by
			// position.
			tbrTide.Buttons[(int)ToolbarAction.Find].ImageIndex = (int)ToolBarImage.Find;
			tbrTide.Buttons.Add(new ToolBarButton());
			tbrTide.Buttons[(int)ToolbarAction.Curve].ImageIndex = (int)ToolBarImage.Curve;		// Curve
			tbrTide.Buttons[(int)ToolbarAction.Curve].Visible = false;
			tbrTide.Buttons.Add(new ToolBarButton());
			tbrTide.Buttons[(int)ToolbarAction.Table].ImageIndex = (int)ToolBarImage.Table;		// Table
			tbrTide.Buttons.Add(new ToolBarButton());
			tbrTide.Buttons[(int)ToolbarAction.Trend].ImageIndex = (int)ToolBarImage.Trend;		// Trend
			tbrTide.Buttons.Add(new ToolBarButton());
			tbrTide.Buttons[(int)ToolbarAction.Previous].ImageIndex = (int)ToolBarImage.Previous;		// Previous
			tbrTide.Buttons.Add(new ToolBarButton());
			tbrTide.Buttons[(int)ToolbarAction.Calendar].ImageIndex = (int)ToolBarImage.Calendar;		// Calendar
			tbrTide.Buttons.Add(new ToolBarButton());
			tbrTide.Buttons[(int)ToolbarAction.Next].ImageIndex = (int)ToolBarImage.Next;		// Next
			tbrTide.Buttons.Add(new ToolBarButton());
			tbrTide.Buttons[(int)ToolbarAction.Port].ImageIndex = (int)ToolBarImage.Port;

			tbrTide.ButtonClick += new ToolBarButtonClickEventHandler(this.tbrTide_ButtonClick);
	
			// Every child control, at any depth, gets AnyControl_Click, so a click anywhere hands
			// focus back to the parent.
			LoopControls(this);
		}

		/// <summary>
		/// Frames the curve area with a line along its top edge and one along its bottom edge.
		/// </summary>
		private void Tide_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			e.Graphics.DrawLine(new Pen(Color.Black), 0, pnlCurve.Top, 240, pnlCurve.Top);
			e.Graphics.DrawLine(new Pen(Color.Black), 0, pnlCurve.Top + pnlCurve.Height - 1, 240, pnlCurve.Top + pnlCurve.Height - 1);
		}
		
		private void pnlCurve_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Display sets _tideBitmap before it calls SetView to make this panel visible.
			e.Graphics.DrawImage(_tideBitmap, 0, 0);
		}	

		private void pnlTrend_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// The trend is built at most once per day shown, and switching between views reuses it
			// until Display resets it to null. It is drawn at pnlCurve's size, which matches
			// pnlTrend's.
			if (_trendBitmap == null)
			{
				Cursor.Current = Cursors.WaitCursor;
				_trendBitmap = _tide.DrawTrend(pnlCurve.Size);
				Cursor.Current = Cursors.Default;
			}

			e.Graphics.DrawImage(_trendBitmap, 0, 0);
		}	
	
		private void fraTable_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Draws the rule under the table title.
			e.Graphics.DrawLine(new Pen(Color.Navy), 12, 18, 240, 18);
		}

		private void pnlCurve_MouseUp(object sender, MouseEventArgs e)
		{
			// Maps the click's x to a sample index in proportion to the panel width. For example,
			// a width of 240 with 241 samples and x of 120 gives 120.5, truncated to 120. ShowRate
			// then clamps the result.
			int index = (int)((double)e.X / (double)pnlCurve.Size.Width * _tide.Heights.Count);
			ShowRate(index);
		}
	
		private void pnlTrend_MouseUp(object sender, MouseEventArgs e)
		{
			// The panel is split into ten equal columns and column 4 is the day shown, so column 0
			// is four days back and column 9 is five days ahead. For example, width 240 and x 30
			// give column 1, three days back. A click on column 4 does nothing.
			int day = (int)((double)e.X / (double)pnlTrend.Size.Width * 10);
			if (day != 4)
			{
				Display(_tideDate.AddDays(day-4));
			}
		}
	
		private void tbrTide_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;

			// Actions are chosen by the button's image index, not by its position in the toolbar.
			switch (e.Button.ImageIndex)
			{
				case (int)ToolBarImage.Curve:		// Curve
					SetView(TideView.Curve);
					break;
				case (int)ToolBarImage.Table:		// Table
					SetView(TideView.Table);
					break;
				case (int)ToolBarImage.Trend:	// Trend
					SetView(TideView.Trend);
					break;
				case (int)ToolBarImage.Previous:		// Previous
					Display(_tideDate.AddDays(-1));
					break;
				case (int)ToolBarImage.Next:		// Next
					Display(_tideDate.AddDays(1));
					break;
				case (int)ToolBarImage.Calendar:		// Calendar
					// DateTime.MinValue from the picker counts as no choice and leaves the day
					// unchanged.
					DateTime date = UI.SelectDate();
					if (date != DateTime.MinValue)
					{
						Display(date);
					}
					break;
				case (int)ToolBarImage.Find:
					// A null port leaves the page as it is. Otherwise the chosen port is shown for
					// the current day.
					Port port = UI.SelectPort(false);
					if (port != null)
					{
						Display(port.Id);
					}
					break;
				case (int)ToolBarImage.Port:
					// Acts only when something listens on ShowPort. The current port id is stored
					// in Settings before the event is raised.
					if (ShowPort != null)
					{
						Settings.CurrentPortId = _port.Id;
						ShowPort(this, new EventArgs());
					}
					break;
			}

			Cursor.Current = Cursors.Default;
		}
		
		private void AnyControl_Click(object sender, System.EventArgs e)
		{
			// Puts focus back on the parent, whose KeyUp drives parent_KeyUp while the curve is
			// shown.
			this.Parent.Focus();
		}

		#endregion

		public void LoopControls(Control control)
		{
			foreach(Control each in control.Controls)
			{
				each.Click += new EventHandler(this.AnyControl_Click);

				if (each.Controls.Count > 0)
				{
					LoopControls(each);
				}
			}
		}

		private void parent_KeyUp(object sender, KeyEventArgs e)
		{
			if (picTimeLine.Visible)
			{
				// Recovers the sample index from the marker's position, reversing ShowRate's index
				// times TideCalcInterval.
				int index = picTimeLine.Left / Settings.TideCalcInterval;

				// Right and Left move the marker one sample, with ShowRate clamping at the ends.
				// Up goes to the next day and Down to the previous one.
				switch (e.KeyCode.ToString())
				{
					case "Right":
						index += 1;
						ShowRate(index);
						break;
					case "Left":
						index -= 1;
						ShowRate(index);
						break;					
					case "Up":
						Display(_tideDate.AddDays(1));
						break;		
					case "Down":
						Display(_tideDate.AddDays(-1));
						break;
				}
			}
		}

		#region Public Methods

		public void Display(int portId)
		{
			// DateTime.MinValue tells Display to keep the current day.
			Display(portId, DateTime.MinValue);	
		}
		
		public void Display(DateTime tideDate)
		{
			// A port id of 0 tells Display to keep the current port.
			Display(0, tideDate);	
		}
		
		public void Display(int portId, DateTime tideDate)
		{
			Cursor.Current = Cursors.WaitCursor;

			TideView view = TideView.Curve;
			// Curve and Trend are only visible together in Table view, so this keeps the table
			// open across day and port changes. It has to be read before SetView(None) hides them.
			if (tbrTide.Buttons[(int)ToolbarAction.Curve].Visible && tbrTide.Buttons[(int)ToolbarAction.Trend].Visible)
			{
				view = TideView.Table;
			}

			try
			{
				// Both arguments are sentinels: 0 keeps _port and DateTime.MinValue keeps
				// _tideDate, so each overload changes only one of them.
				if (portId != 0)
				{
					_port = new Port(portId);
					Settings.CurrentPortId = portId;
					lblPort.Text = _port.Name;
					lblPosition.Text = _port.Position.ToString();
				}

				if (tideDate != DateTime.MinValue)
				{
					_tideDate = tideDate;
					lblDate.Text = _tideDate.ToString("ddd", DateTimeFormatInfo.InvariantInfo) 
						+ " " + _tideDate.ToShortDateString();

					double moonPhase = Ixrinex.NavStation.Tide.GetMoonPhase(_tideDate);
					// Illumination rises from 0 at phase 0 to 100 at phase 0.5, then falls back to
					// 0 at phase 1. For example, phases 0.25 and 0.75 both give 50% illum.
					if (moonPhase > .5)
					{
						lblMoonPhase.Text = ((1-moonPhase)*200).ToString("n0") + "% illum.";
					}
					else
					{
						lblMoonPhase.Text = (moonPhase*200).ToString("n0") + "% illum.";
					}

					string moonImage;
					// Picks one of eight images by phase, and both ends of the range (above
					// 0.9375, or up to 0.0625) use Moon1. For example, 0.3 is above 0.1875 but not
					// above 0.3125, so it gets Moon3.
					if (moonPhase > (6.0 / 6.0) * .9375) moonImage = "Moon1.bmp";
					else if (moonPhase > (6.0 / 6.0) * .8125) moonImage = "Moon8.bmp";
					else if (moonPhase > (6.0 / 6.0) * .687) moonImage = "Moon7.bmp";
					else if (moonPhase > (6.0 / 6.0) * .5625) moonImage = "Moon6.bmp";
					else if (moonPhase > (6.0 / 6.0) * .4375) moonImage = "Moon5.bmp";
					else if (moonPhase > (6.0 / 6.0) * .3125) moonImage = "Moon4.bmp";
					else if (moonPhase > (6.0 / 6.0) * .1875) moonImage = "Moon3.bmp";
					else if (moonPhase > (6.0 / 6.0) * .0625) moonImage = "Moon2.bmp";
					else moonImage = "Moon1.bmp";	

					picMoon.Image = Brarira.Framework.Application.GetResourceImage(moonImage);
					picMoon.Visible = true;
				}

				// These labels are cleared before the tide is built, so a failed load or a missing
				// sunrise or sunset leaves them blank instead of showing the previous values.
				lblTimeZone.Text = "";
				lblSunrise.Text = "";
				lblSunset.Text = "";

				// Hides every panel and view button while loading. If the tide constructor throws,
				// the page stays this way and the warning is shown.
				SetView(TideView.None);

				_tide = new Ixrinex.NavStation.Tide(_port, _tideDate);

				lblTimeZone.Text = FormatTimeZone(_tide.TimeZone);

				// Red marks a daylight saving offset.
				if (_tide.IsDST)
				{
					lblTimeZone.ForeColor = Color.Red;
				}
				else
				{
					lblTimeZone.ForeColor = Color.Black;
				}

				// Units other than m or f leave the previous text in place.
				switch (_tide.HeightUnits)
				{
					case "m":
						lblUnits.Text = "Height in metres";
						break;
					case "f":
						lblUnits.Text = "Height in feet";
					break;
				}

				if (_port.Position.IsValid)
				{
					DateTime sun = Ixrinex.NavStation.Tide.GetSunrise(_port.Position, _tideDate, _tide.TimeZone);
					// DateTime.MinValue means no sunrise was found for the day, so the label stays
					// blank.
					if (sun != DateTime.MinValue)
					{
						lblSunrise.Text = sun.ToString("HH:mm", DateTimeFormatInfo.InvariantInfo);
					}
				
					sun = Ixrinex.NavStation.Tide.GetSunset(_port.Position, _tideDate, _tide.TimeZone);
					if (sun != DateTime.MinValue)
					{
						lblSunset.Text = sun.ToString("HH:mm", DateTimeFormatInfo.InvariantInfo);
					}

					picSun.Visible = true;
				}
				else
				{
					picSun.Visible = false;
				}

				// _trendBitmap is cleared so that the trend is redrawn for the new day the next
				// time it is painted.
				_tideBitmap = _tide.Draw(pnlCurve.Size);
				_trendBitmap = null;

				// Places the time marker at the current time of day by simulating a click at
				// minutes since midnight over 1440, times the panel width. For example, 12:00
				// gives 720 over 1440 of 240, which is x 120.
				pnlCurve_MouseUp(pnlCurve, new MouseEventArgs(MouseButtons.Left, 0,
					(int)(((DateTime.Now.Hour*60)+DateTime.Now.Minute)/1440.00*pnlCurve.Size.Width),
					0, 0));

				BuildTable();

				Forms.Main main = (Forms.Main)this.Parent;
				
				// Restores the view chosen above, either Curve or Table. Trend is not kept across
				// a Display.
				SetView(view);

				tbrTide.Buttons[(int)ToolbarAction.Previous].Visible = true;
				tbrTide.Buttons[(int)ToolbarAction.Next].Visible = true;
			}
			catch(ApplicationException exception)
			{
				// Only ApplicationException is caught here. Other exceptions pass on after finally
				// resets the cursor.
				tbrTide.Buttons[(int)ToolbarAction.Previous].Visible = false;
				tbrTide.Buttons[(int)ToolbarAction.Next].Visible = false;

				MessageBox.Show(exception.Message, Brarira.Framework.Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		public void ShowAnchor()
		{
			// Needs a tide from a successful Display. The anchor form is modal and is disposed
			// once it closes.
			if (_tide == null)
			{
				MessageBox.Show("You must have a valid tide in order to display anchor depth.", Brarira.Framework.Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
			}
			else
			{
				Forms.Anchor frmAnchor = new Forms.Anchor();
				frmAnchor.ShowDialog(_tide);
				frmAnchor.Dispose();
			}
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Sets panel and button visibility as one unit per view. The button for the current view
		/// is always hidden, and Trend also hides Previous and Next. Afterwards, parent_KeyUp is
		/// hooked on the parent form's KeyUp only while the time line is visible (Curve view) and
		/// unhooked otherwise.
		/// </summary>
		private void SetView(TideView view)
		{
			switch (view)
			{
				case TideView.None:
					pnlCurve.Visible = false;
					pnlTrend.Visible = false;
					picTimeLine.Visible = false;
					lblTime.Visible = false;
					lblRate.Visible = false;
					fraTable.Visible = false;
					
					tbrTide.Buttons[(int)ToolbarAction.Curve].Visible = false;
					tbrTide.Buttons[(int)ToolbarAction.Table].Visible = false;
					tbrTide.Buttons[(int)ToolbarAction.Trend].Visible = false;
					tbrTide.Buttons[(int)ToolbarAction.Port].Visible = false;
					tbrTide.Buttons[(int)ToolbarAction.Previous].Visible = false;
					tbrTide.Buttons[(int)ToolbarAction.Next].Visible = false;

					break;
				case TideView.Curve:
					pnlCurve.Visible = true;
					pnlTrend.Visible = false;
					picTimeLine.Visible = true;
					lblTime.Visible = true;
					lblRate.Visible = true;
					fraTable.Visible = false;
					
					tbrTide.Buttons[(int)ToolbarAction.Curve].Visible = false;
					tbrTide.Buttons[(int)ToolbarAction.Table].Visible = true;
					tbrTide.Buttons[(int)ToolbarAction.Trend].Visible = true;
					tbrTide.Buttons[(int)ToolbarAction.Port].Visible = true;
					tbrTide.Buttons[(int)ToolbarAction.Previous].Visible = true;
					tbrTide.Buttons[(int)ToolbarAction.Next].Visible = true;

					break;
				case TideView.Table:
					pnlCurve.Visible = false;
					pnlTrend.Visible = false;
					picTimeLine.Visible = false;
					lblTime.Visible = false;
					lblRate.Visible = false;
					fraTable.Visible = true;
					
					tbrTide.Buttons[(int)ToolbarAction.Curve].Visible = true;
					tbrTide.Buttons[(int)ToolbarAction.Table].Visible = false;
					tbrTide.Buttons[(int)ToolbarAction.Trend].Visible = true;
					tbrTide.Buttons[(int)ToolbarAction.Port].Visible = true;
					tbrTide.Buttons[(int)ToolbarAction.Previous].Visible = true;
					tbrTide.Buttons[(int)ToolbarAction.Next].Visible = true;

					break;
				case TideView.Trend:
					pnlCurve.Visible = false;
					pnlTrend.Visible = true;
					picTimeLine.Visible = false;
					lblTime.Visible = false;
					lblRate.Visible = false;
					fraTable.Visible = false;
					
					tbrTide.Buttons[(int)ToolbarAction.Curve].Visible = true;
					tbrTide.Buttons[(int)ToolbarAction.Table].Visible = true;
					tbrTide.Buttons[(int)ToolbarAction.Trend].Visible = false;
					tbrTide.Buttons[(int)ToolbarAction.Port].Visible = true;
					tbrTide.Buttons[(int)ToolbarAction.Previous].Visible = false;
					tbrTide.Buttons[(int)ToolbarAction.Next].Visible = false;

					break;
			}

			Forms.Main main = this.Parent as Forms.Main;
			if (picTimeLine.Visible)
			{
				main.KeyUp += new KeyEventHandler(this.parent_KeyUp);
			}
			else
			{
				main.KeyUp -= new KeyEventHandler(this.parent_KeyUp);
			}
		}
	
		private void BuildTable()
		{
			// All labels are cleared first, so a day with fewer than six turns shows no leftover
			// rows.
			lblMode1.Text="";
			lblTime1.Text="";
			lblHeight1.Text="";
			lblMode2.Text="";
			lblTime2.Text="";
			lblHeight2.Text="";
			lblRange2.Text="";
			lblCoeff2.Text="";
			lblMode3.Text="";
			lblTime3.Text="";
			lblHeight3.Text="";
			lblRange3.Text="";
			lblCoeff3.Text="";
			lblMode4.Text="";
			lblTime4.Text="";
			lblHeight4.Text="";
			lblRange4.Text="";
			lblCoeff4.Text="";
			lblMode5.Text="";
			lblTime5.Text="";
			lblHeight5.Text="";
			lblRange5.Text="";
			lblCoeff5.Text="";
			lblMode6.Text="";
			lblTime6.Text="";
			lblHeight6.Text="";
			lblRange6.Text="";
			lblCoeff6.Text="";

			double prevHeight = 0;
			int index = 0;

			for (int i = 0; i < _tide.Heights.Count; i++)
			{
				TideHeight height = (TideHeight)_tide.Heights[i];

				Label lblMode=null;
				Label lblTime=null;
				Label lblHeight=null;
				Label lblRange=null;
				Label lblCoeff=null;

				// Only high and low waters fill rows, in the order they appear in Heights.
				if (height.IsHighWater || height.IsLowWater)
				{
					switch (index)
					{
						case 0:
							lblMode = lblMode1;
							lblTime = lblTime1;
							lblHeight = lblHeight1;
							break;
						case 1:
							lblMode = lblMode2;
							lblTime = lblTime2;
							lblHeight = lblHeight2;
							lblRange = lblRange2;
							lblCoeff = lblCoeff2;
							break;
						case 2:
							lblMode = lblMode3;
							lblTime = lblTime3;
							lblHeight = lblHeight3;
							lblRange = lblRange3;
							lblCoeff = lblCoeff3;
							break;
						case 3:
							lblMode = lblMode4;
							lblTime = lblTime4;
							lblHeight = lblHeight4;
							lblRange = lblRange4;
							lblCoeff = lblCoeff4;
							break;
						case 4:
							lblMode = lblMode5;
							lblTime = lblTime5;
							lblHeight = lblHeight5;
							lblRange = lblRange5;
							lblCoeff = lblCoeff5;
							break;
						case 5:
							lblMode = lblMode6;
							lblTime = lblTime6;
							lblHeight = lblHeight6;
							lblRange = lblRange6;
							lblCoeff = lblCoeff6;
							break;
					}

					if (height.IsHighWater)
					{
						lblMode.Text = "H.W.";
					}
					else
					{
						lblMode.Text = "L.W.";
					}

					lblTime.Text = height.Time.ToShortTimeString();

					lblHeight.Text = height.Height.ToString("n1");

					// Row one has no range or coefficient labels. From the second turn on, the
					// range is the absolute difference from the turn before; for example, L.W. 1.2
					// followed by H.W. 5.6 gives 4.4.
					if (index > 0)
					{
						double range = height.Height - prevHeight;
						if (range < 0) range *= -1;
						lblRange.Text = range.ToString("n1");
						
						if (_port.Id == 140)
						{	// Tidal coefficient from the range in metres
							range = Ixrinex.NavStation.Tide.ConvertHeight(range, _tide.HeightUnits, "m");
							lblTableTitle.Text = "      Time    Height  Range      cf";

							// For example, a range of 4.4 m gives 70, and 5.6 m gives 70 + 1.2 /
							// 0.06 = 90.
							double coefficient = 70 + (range-4.4) / .06;
							lblCoeff.Text = coefficient.ToString("n0");
						}
						else
						{
							// For other ports the coefficient labels keep the blank text set
							// above.
							lblTableTitle.Text = "      Time   Height  Range";
						}
					}

					prevHeight = height.Height;
		
					index++;
					// Rows only go up to six; turns after the sixth are not shown.
					if(index > 5) return;
				} 
			}
		}
	
		private void ShowRate(int index)
		{
			// Clamps the index to the range 0 through Count - 2. For example, with 241 samples,
			// 300 becomes 239 and -1 becomes 0.
			if (index > _tide.Heights.Count - 2) index = _tide.Heights.Count - 2;
			else if (index < 0) index = 0;

			// The marker's x is the index times TideCalcInterval, which parent_KeyUp divides back
			// out.
			picTimeLine.Left = index * Settings.TideCalcInterval;
			TideHeight height = (TideHeight)_tide.Heights[index];
			
			lblTime.Text = height.Time.ToShortTimeString() + "  " + height.Height.ToString("n1") + _tide.HeightUnitsAbbrev;

			switch (height.State)
			{
				case TideState.Rising:
					lblRate.Text = "Rising at ";
					break;
				case TideState.Falling:
					lblRate.Text = "Falling at ";
					break;
				case TideState.Slack:
					lblRate.Text = "Slack tide";
					// Slack returns before a rate is appended. Rising and falling get the rate in
					// height units per hour.
					return;
			}
			lblRate.Text += height.Rate.ToString("n1") + _tide.HeightUnitsAbbrev + "/hour";
		}

		#endregion

		#region Design Controls

		/// <summary>
		/// Raised by the Port button after Settings.CurrentPortId is set to the port being shown.
		/// </summary>
		public event EventHandler ShowPort;
		private System.Windows.Forms.Label lblTimeZone;
		private System.Windows.Forms.Label lblTime;
		private System.Windows.Forms.Label lblRate;
		private System.Windows.Forms.Label lblUnits;
		private System.Windows.Forms.Label lblTimeZoneCaption;
		private System.Windows.Forms.PictureBox picSun;
		private System.Windows.Forms.PictureBox picMoon;
		private System.Windows.Forms.Label lblMoonPhase;
		private System.Windows.Forms.Label lblSunset;
		private System.Windows.Forms.Label lblSunrise;
		private System.Windows.Forms.Label lblPosition;
		private System.Windows.Forms.Label lblPort;
		private System.Windows.Forms.Label lblDate;
		private System.Windows.Forms.PictureBox picTimeLine;
		private System.Windows.Forms.Panel pnlCurve;
		private System.Windows.Forms.Panel pnlTrend;
		private System.Windows.Forms.Panel fraTable;
		private System.Windows.Forms.Label lblRange6;
		private System.Windows.Forms.Label lblRange5;
		private System.Windows.Forms.Label lblRange4;
		private System.Windows.Forms.Label lblRange3;
		private System.Windows.Forms.Label lblRange2;
		private System.Windows.Forms.Label lblHeight6;
		private System.Windows.Forms.Label lblTime6;
		private System.Windows.Forms.Label lblMode6;
		private System.Windows.Forms.Label lblHeight5;
		private System.Windows.Forms.Label lblTime5;
		private System.Windows.Forms.Label lblMode5;
		private System.Windows.Forms.Label lblMode1;
		private System.Windows.Forms.Label lblTime1;
		private System.Windows.Forms.Label lblHeight1;
		private System.Windows.Forms.Label lblMode2;
		private System.Windows.Forms.Label lblTime2;
		private System.Windows.Forms.Label lblHeight2;
		private System.Windows.Forms.Label lblMode3;
		private System.Windows.Forms.Label lblTime3;
		private System.Windows.Forms.Label lblHeight3;
		private System.Windows.Forms.Label lblMode4;
		private System.Windows.Forms.Label lblTime4;
		private System.Windows.Forms.Label lblHeight4;
		private System.Windows.Forms.Label lblTableTitle;
		private System.Windows.Forms.Label lblCoeff2;
		private System.Windows.Forms.Label lblCoeff3;
		private System.Windows.Forms.Label lblCoeff4;
		private System.Windows.Forms.Label lblCoeff5;
		private System.Windows.Forms.Label lblCoeff6;

		#endregion

		public string FormatTimeZone(double timeZone)
		{
			// The sign is flipped first, so a negative input is shown as a positive offset.
			timeZone = timeZone * -1;
			// Whole hours toward zero, minutes shown without sign. Example: 5.5 gives "5:30",
			// and -3.5 gives hours -3 with -30 minutes, shown as "-3:30".
			int hours = (int)timeZone;
			int minutes = (int)((timeZone - hours) * 60);
			string offset;
			if(minutes != 0) 
				offset = hours.ToString() + ":" + System.Math.Abs(minutes).ToString().PadLeft(2,'0');
			else
				offset = timeZone.ToString();
			
			// For example, input -5.75 becomes 5.75, with hours 5 and minutes 45, giving "UT
			// +5:45". Input 2 gives "UT -2", and input 0 gives "(UTC)".
			if(timeZone == 0)
				return "(UTC)";
			else if(timeZone > 0)
				return "UT +" + offset;
			else
				return "UT " + offset;
		}
	}
}
