using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using Brarira.Framework;
using Brarira.Windows.Forms;
using Ixrinex.NavStation.Controls;
using Ixrinex.Gps;

namespace Ixrinex.NavStation.Forms
{
	/// <summary>
	/// Collects the details needed to start a passage plan.
	/// </summary>
	public class PlanStart : System.Windows.Forms.Form
	{
		private enum ViewMode
		{
			Date,
			StartPosition,
			EndPosition,
			Chart,
		}

		private enum ToolbarAction
		{
			ShowPoints,
			Zoom
		}

		private ViewMode _viewMode;

		private PassagePlan _plan;

		private Waypoint _startWaypoint;
		private Waypoint _endWaypoint;
		private int _legIndex;
		private bool _showingEndDetails;

		private Brarira.Windows.Forms.GroupBox grpStartDate;
		private System.Windows.Forms.Panel pnlStartPosition;
		private System.Windows.Forms.Panel pnlStart;
		private System.Windows.Forms.RadioButton optStartDateCurrent;
		private System.Windows.Forms.RadioButton optStartDateFuture;
		private System.Windows.Forms.Label lblDate;
		private System.Windows.Forms.Label lblTime;
		private System.Windows.Forms.Button cmdStartNext;
		private Brarira.Windows.Forms.TextBox txtSpeed;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Label lblSpeed;
		private Brarira.Windows.Forms.TextBox txtStartWaypointName;
		private Ixrinex.NavStation.Controls.Position posVariation;
		private Ixrinex.NavStation.Controls.Position posStartLongitude;
		private Ixrinex.NavStation.Controls.Position posStartLatitude;
		private Ixrinex.NavStation.Controls.Position posEndLongitude;
		private Ixrinex.NavStation.Controls.Position posEndLatitude;
		private System.Windows.Forms.Label lblStartWaypoint;
		private System.Windows.Forms.Label lblStartLongitude;
		private System.Windows.Forms.Label lblStartLatitude;
		private System.Windows.Forms.RadioButton optModeChart;
		private System.Windows.Forms.RadioButton optModeLatLong;
		private System.Windows.Forms.RadioButton optModeRoute;
		private System.Windows.Forms.RadioButton optStartPositionWaypoint;
		private System.Windows.Forms.RadioButton optStartPositionLatLong;
		private System.Windows.Forms.RadioButton optStartPositionGPS;
		private System.Windows.Forms.Panel pnlEndPosition;
		private Brarira.Windows.Forms.TextBox txtEndWaypointName;
		private System.Windows.Forms.Label lblEndPositionTitle;
		private System.Windows.Forms.Label lblVariation;
		private Brarira.Windows.Forms.GroupBox grpPosition;
		private System.Windows.Forms.Button cmdStartPositionPrev;
		private System.Windows.Forms.Button cmdStartPositionNext;
		private System.Windows.Forms.Button cmdStartPositionReverse;
		private System.Windows.Forms.Button cmdEndPositionRemove;
		private System.Windows.Forms.Button cmdEndPositionPrevious;
		private System.Windows.Forms.Button cmdEndPositionNext;
		private System.Windows.Forms.Button cmdEndPositionReverse;
		private System.Windows.Forms.Button cmdEndPositionFinish;
		private Brarira.Windows.Forms.ActionButton cmdFindStartWaypoint;
		private Brarira.Windows.Forms.ActionButton cmdFindEndWaypoint;
		private System.Windows.Forms.DateTimePicker dteDate;
		private System.Windows.Forms.Label lblEndWaypoint;
		private System.Windows.Forms.Label lblEndLongitude;
		private System.Windows.Forms.Label lblEndLatitude;
		private Microsoft.WindowsCE.Forms.InputPanel inputPanel;
		private System.Windows.Forms.MainMenu mainMenu;
		private Brarira.Windows.Forms.GroupBox grpStartLocation;
		private System.Windows.Forms.Label lblStartPosititionTitle;
		private Brarira.Windows.Forms.GroupBox grpEndLocation;
		private System.Windows.Forms.RadioButton optEndPositionWaypoint;
		private System.Windows.Forms.RadioButton optEndPositionLatLong;
		private System.Windows.Forms.DateTimePicker dteTime;
		private System.Windows.Forms.Timer timTime;
		private System.Windows.Forms.ToolBar tbrPlanStart;
		private System.Windows.Forms.ImageList imageList;
		private Ixrinex.NavStation.Controls.ChartImage chartImage;

		#region Constructors
		public PlanStart()
		{
			InitializeComponent();

			InitializeNonDesigner();

			optStartDateCurrent.Checked = true;
			optModeLatLong.Checked = true;
			optStartPositionLatLong.Checked = true;
			optEndPositionLatLong.Checked = true;

			// Move the panels into place
			pnlStart.Location = new Point(0, 0);
			pnlStartPosition.Location = new Point(0, 0);
			pnlEndPosition.Location = new Point(0, 0);

			_plan = new PassagePlan();
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PlanStart));
			this.pnlStartPosition = new System.Windows.Forms.Panel();
			this.lblStartWaypoint = new System.Windows.Forms.Label();
			this.lblStartLongitude = new System.Windows.Forms.Label();
			this.lblStartLatitude = new System.Windows.Forms.Label();
			this.cmdStartPositionPrev = new System.Windows.Forms.Button();
			this.cmdStartPositionNext = new System.Windows.Forms.Button();
			this.cmdStartPositionReverse = new System.Windows.Forms.Button();
			this.lblStartPosititionTitle = new System.Windows.Forms.Label();
			this.optStartPositionGPS = new System.Windows.Forms.RadioButton();
			this.optStartPositionWaypoint = new System.Windows.Forms.RadioButton();
			this.optStartPositionLatLong = new System.Windows.Forms.RadioButton();
			this.pnlStart = new System.Windows.Forms.Panel();
			this.cmdStartNext = new System.Windows.Forms.Button();
			this.lblVariation = new System.Windows.Forms.Label();
			this.lblTitle = new System.Windows.Forms.Label();
			this.lblSpeed = new System.Windows.Forms.Label();
			this.optModeChart = new System.Windows.Forms.RadioButton();
			this.optModeLatLong = new System.Windows.Forms.RadioButton();
			this.optModeRoute = new System.Windows.Forms.RadioButton();
			this.optStartDateCurrent = new System.Windows.Forms.RadioButton();
			this.optStartDateFuture = new System.Windows.Forms.RadioButton();
			this.lblDate = new System.Windows.Forms.Label();
			this.lblTime = new System.Windows.Forms.Label();
			this.pnlEndPosition = new System.Windows.Forms.Panel();
			this.lblEndWaypoint = new System.Windows.Forms.Label();
			this.lblEndLongitude = new System.Windows.Forms.Label();
			this.lblEndLatitude = new System.Windows.Forms.Label();
			this.cmdEndPositionRemove = new System.Windows.Forms.Button();
			this.cmdEndPositionPrevious = new System.Windows.Forms.Button();
			this.cmdEndPositionNext = new System.Windows.Forms.Button();
			this.cmdEndPositionReverse = new System.Windows.Forms.Button();
			this.cmdEndPositionFinish = new System.Windows.Forms.Button();
			this.lblEndPositionTitle = new System.Windows.Forms.Label();
			this.optEndPositionWaypoint = new System.Windows.Forms.RadioButton();
			this.optEndPositionLatLong = new System.Windows.Forms.RadioButton();
			this.inputPanel = new Microsoft.WindowsCE.Forms.InputPanel();
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.timTime = new System.Windows.Forms.Timer();
			this.tbrPlanStart = new System.Windows.Forms.ToolBar();
			this.imageList = new System.Windows.Forms.ImageList();
			// 
			// pnlStartPosition
			// 
			this.pnlStartPosition.BackColor = System.Drawing.SystemColors.Window;
			this.pnlStartPosition.Controls.Add(this.lblStartWaypoint);
			this.pnlStartPosition.Controls.Add(this.lblStartLongitude);
			this.pnlStartPosition.Controls.Add(this.lblStartLatitude);
			this.pnlStartPosition.Controls.Add(this.cmdStartPositionPrev);
			this.pnlStartPosition.Controls.Add(this.cmdStartPositionNext);
			this.pnlStartPosition.Controls.Add(this.cmdStartPositionReverse);
			this.pnlStartPosition.Controls.Add(this.lblStartPosititionTitle);
			this.pnlStartPosition.Location = new System.Drawing.Point(244, 0);
			this.pnlStartPosition.Size = new System.Drawing.Size(240, 268);
			this.pnlStartPosition.Visible = false;
			this.pnlStartPosition.Paint += new System.Windows.Forms.PaintEventHandler(this.frame_Paint);
			// 
			// lblStartWaypoint
			// 
			this.lblStartWaypoint.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblStartWaypoint.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblStartWaypoint.Location = new System.Drawing.Point(4, 172);
			this.lblStartWaypoint.Size = new System.Drawing.Size(65, 20);
			this.lblStartWaypoint.Text = "Waypoint:";
			// 
			// lblStartLongitude
			// 
			this.lblStartLongitude.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblStartLongitude.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblStartLongitude.Location = new System.Drawing.Point(4, 148);
			this.lblStartLongitude.Size = new System.Drawing.Size(65, 20);
			this.lblStartLongitude.Text = "Longitude:";
			// 
			// lblStartLatitude
			// 
			this.lblStartLatitude.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblStartLatitude.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblStartLatitude.Location = new System.Drawing.Point(4, 124);
			this.lblStartLatitude.Size = new System.Drawing.Size(65, 20);
			this.lblStartLatitude.Text = "Latitude:";
			// 
			// cmdStartPositionPrev
			// 
			this.cmdStartPositionPrev.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.cmdStartPositionPrev.Location = new System.Drawing.Point(104, 196);
			this.cmdStartPositionPrev.Size = new System.Drawing.Size(64, 20);
			this.cmdStartPositionPrev.Text = "Previous";
			this.cmdStartPositionPrev.Click += new System.EventHandler(this.cmdStartPositionPrev_Click);
			// 
			// cmdStartPositionNext
			// 
			this.cmdStartPositionNext.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.cmdStartPositionNext.Location = new System.Drawing.Point(36, 196);
			this.cmdStartPositionNext.Size = new System.Drawing.Size(64, 20);
			this.cmdStartPositionNext.Text = "Next";
			this.cmdStartPositionNext.Click += new System.EventHandler(this.cmdStartPositionNext_Click);
			// 
			// cmdStartPositionReverse
			// 
			this.cmdStartPositionReverse.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.cmdStartPositionReverse.Location = new System.Drawing.Point(172, 196);
			this.cmdStartPositionReverse.Size = new System.Drawing.Size(64, 20);
			this.cmdStartPositionReverse.Text = "Reverse";
			this.cmdStartPositionReverse.Click += new System.EventHandler(this.cmdPositionReverse_Click);
			// 
			// lblStartPosititionTitle
			// 
			this.lblStartPosititionTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.lblStartPosititionTitle.ForeColor = System.Drawing.Color.Navy;
			this.lblStartPosititionTitle.Location = new System.Drawing.Point(4, 4);
			this.lblStartPosititionTitle.Size = new System.Drawing.Size(209, 16);
			this.lblStartPosititionTitle.Text = "Plan Passage - Step 2";
			// 
			// optStartPositionGPS
			// 
			this.optStartPositionGPS.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.optStartPositionGPS.Location = new System.Drawing.Point(8, 60);
			this.optStartPositionGPS.Size = new System.Drawing.Size(184, 17);
			this.optStartPositionGPS.Text = "GPS";
			this.optStartPositionGPS.CheckedChanged += new System.EventHandler(this.optStartPosition_CheckedChanged);
			// 
			// optStartPositionWaypoint
			// 
			this.optStartPositionWaypoint.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.optStartPositionWaypoint.Location = new System.Drawing.Point(8, 40);
			this.optStartPositionWaypoint.Size = new System.Drawing.Size(184, 17);
			this.optStartPositionWaypoint.Text = "Waypoint";
			this.optStartPositionWaypoint.CheckedChanged += new System.EventHandler(this.optStartPosition_CheckedChanged);
			// 
			// optStartPositionLatLong
			// 
			this.optStartPositionLatLong.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.optStartPositionLatLong.Location = new System.Drawing.Point(8, 20);
			this.optStartPositionLatLong.Size = new System.Drawing.Size(184, 17);
			this.optStartPositionLatLong.Text = "Lat/Long";
			this.optStartPositionLatLong.CheckedChanged += new System.EventHandler(this.optStartPosition_CheckedChanged);
			// 
			// pnlStart
			// 
			this.pnlStart.BackColor = System.Drawing.SystemColors.Window;
			this.pnlStart.Controls.Add(this.cmdStartNext);
			this.pnlStart.Controls.Add(this.lblVariation);
			this.pnlStart.Controls.Add(this.lblTitle);
			this.pnlStart.Controls.Add(this.lblSpeed);
			this.pnlStart.Size = new System.Drawing.Size(240, 268);
			this.pnlStart.Paint += new System.Windows.Forms.PaintEventHandler(this.frame_Paint);
			// 
			// cmdStartNext
			// 
			this.cmdStartNext.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.cmdStartNext.Location = new System.Drawing.Point(172, 240);
			this.cmdStartNext.Size = new System.Drawing.Size(64, 20);
			this.cmdStartNext.Text = "Next";
			this.cmdStartNext.Click += new System.EventHandler(this.cmdStartNext_Click);
			// 
			// lblVariation
			// 
			this.lblVariation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblVariation.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblVariation.Location = new System.Drawing.Point(4, 124);
			this.lblVariation.Size = new System.Drawing.Size(49, 20);
			this.lblVariation.Text = "Mag Var:";
			// 
			// lblTitle
			// 
			this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.lblTitle.ForeColor = System.Drawing.Color.Navy;
			this.lblTitle.Location = new System.Drawing.Point(4, 4);
			this.lblTitle.Size = new System.Drawing.Size(209, 16);
			this.lblTitle.Text = "Plan Passage - Step 1";
			// 
			// lblSpeed
			// 
			this.lblSpeed.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblSpeed.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblSpeed.Location = new System.Drawing.Point(4, 100);
			this.lblSpeed.Size = new System.Drawing.Size(65, 20);
			this.lblSpeed.Text = "Speed (kts):";
			// 
			// optModeChart
			// 
			this.optModeChart.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.optModeChart.Location = new System.Drawing.Point(8, 40);
			this.optModeChart.Size = new System.Drawing.Size(220, 17);
			this.optModeChart.Text = "Select positions on chart";
			// 
			// optModeLatLong
			// 
			this.optModeLatLong.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.optModeLatLong.Location = new System.Drawing.Point(8, 20);
			this.optModeLatLong.Size = new System.Drawing.Size(220, 17);
			this.optModeLatLong.Text = "Enter lat/long or select waypoint";
			// 
			// optModeRoute
			// 
			this.optModeRoute.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.optModeRoute.Location = new System.Drawing.Point(8, 60);
			this.optModeRoute.Size = new System.Drawing.Size(220, 17);
			this.optModeRoute.Text = "Select route";
			// 
			// optStartDateCurrent
			// 
			this.optStartDateCurrent.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.optStartDateCurrent.Location = new System.Drawing.Point(8, 20);
			this.optStartDateCurrent.Size = new System.Drawing.Size(61, 17);
			this.optStartDateCurrent.Text = "Current";
			this.optStartDateCurrent.CheckedChanged += new System.EventHandler(this.optStartDate_CheckedChanged);
			// 
			// optStartDateFuture
			// 
			this.optStartDateFuture.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.optStartDateFuture.Location = new System.Drawing.Point(8, 40);
			this.optStartDateFuture.Size = new System.Drawing.Size(61, 17);
			this.optStartDateFuture.Text = "Other";
			this.optStartDateFuture.CheckedChanged += new System.EventHandler(this.optStartDate_CheckedChanged);
			// 
			// lblDate
			// 
			this.lblDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblDate.Location = new System.Drawing.Point(104, 16);
			this.lblDate.Size = new System.Drawing.Size(29, 20);
			this.lblDate.Text = "Date:";
			// 
			// lblTime
			// 
			this.lblTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblTime.Location = new System.Drawing.Point(104, 40);
			this.lblTime.Size = new System.Drawing.Size(29, 20);
			this.lblTime.Text = "Time:";
			// 
			// pnlEndPosition
			// 
			this.pnlEndPosition.BackColor = System.Drawing.SystemColors.Window;
			this.pnlEndPosition.Controls.Add(this.lblEndWaypoint);
			this.pnlEndPosition.Controls.Add(this.lblEndLongitude);
			this.pnlEndPosition.Controls.Add(this.lblEndLatitude);
			this.pnlEndPosition.Controls.Add(this.cmdEndPositionRemove);
			this.pnlEndPosition.Controls.Add(this.cmdEndPositionPrevious);
			this.pnlEndPosition.Controls.Add(this.cmdEndPositionNext);
			this.pnlEndPosition.Controls.Add(this.cmdEndPositionReverse);
			this.pnlEndPosition.Controls.Add(this.cmdEndPositionFinish);
			this.pnlEndPosition.Controls.Add(this.lblEndPositionTitle);
			this.pnlEndPosition.Location = new System.Drawing.Point(0, 276);
			this.pnlEndPosition.Size = new System.Drawing.Size(240, 268);
			this.pnlEndPosition.Visible = false;
			this.pnlEndPosition.Paint += new System.Windows.Forms.PaintEventHandler(this.frame_Paint);
			// 
			// lblEndWaypoint
			// 
			this.lblEndWaypoint.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblEndWaypoint.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblEndWaypoint.Location = new System.Drawing.Point(4, 156);
			this.lblEndWaypoint.Size = new System.Drawing.Size(65, 20);
			this.lblEndWaypoint.Text = "Waypoint:";
			// 
			// lblEndLongitude
			// 
			this.lblEndLongitude.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblEndLongitude.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblEndLongitude.Location = new System.Drawing.Point(4, 132);
			this.lblEndLongitude.Size = new System.Drawing.Size(65, 20);
			this.lblEndLongitude.Text = "Longitude:";
			// 
			// lblEndLatitude
			// 
			this.lblEndLatitude.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblEndLatitude.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblEndLatitude.Location = new System.Drawing.Point(4, 108);
			this.lblEndLatitude.Size = new System.Drawing.Size(65, 20);
			this.lblEndLatitude.Text = "Latitude:";
			// 
			// cmdEndPositionRemove
			// 
			this.cmdEndPositionRemove.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.cmdEndPositionRemove.Location = new System.Drawing.Point(172, 180);
			this.cmdEndPositionRemove.Size = new System.Drawing.Size(64, 20);
			this.cmdEndPositionRemove.Text = "Remove";
			this.cmdEndPositionRemove.Click += new System.EventHandler(this.cmdEndPositionRemove_Click);
			// 
			// cmdEndPositionPrevious
			// 
			this.cmdEndPositionPrevious.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.cmdEndPositionPrevious.Location = new System.Drawing.Point(104, 180);
			this.cmdEndPositionPrevious.Size = new System.Drawing.Size(64, 20);
			this.cmdEndPositionPrevious.Text = "Start Pos'n";
			this.cmdEndPositionPrevious.Click += new System.EventHandler(this.cmdEndPositionPrevious_Click);
			// 
			// cmdEndPositionNext
			// 
			this.cmdEndPositionNext.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.cmdEndPositionNext.Location = new System.Drawing.Point(36, 180);
			this.cmdEndPositionNext.Size = new System.Drawing.Size(64, 20);
			this.cmdEndPositionNext.Text = "Next Leg";
			this.cmdEndPositionNext.Click += new System.EventHandler(this.cmdEndPositionNext_Click);
			// 
			// cmdEndPositionReverse
			// 
			this.cmdEndPositionReverse.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.cmdEndPositionReverse.Location = new System.Drawing.Point(172, 204);
			this.cmdEndPositionReverse.Size = new System.Drawing.Size(64, 20);
			this.cmdEndPositionReverse.Text = "Reverse";
			this.cmdEndPositionReverse.Click += new System.EventHandler(this.cmdPositionReverse_Click);
			// 
			// cmdEndPositionFinish
			// 
			this.cmdEndPositionFinish.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.cmdEndPositionFinish.Location = new System.Drawing.Point(104, 204);
			this.cmdEndPositionFinish.Size = new System.Drawing.Size(64, 20);
			this.cmdEndPositionFinish.Text = "Finish";
			this.cmdEndPositionFinish.Click += new System.EventHandler(this.cmdEndPositionFinish_Click);
			// 
			// lblEndPositionTitle
			// 
			this.lblEndPositionTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.lblEndPositionTitle.ForeColor = System.Drawing.Color.Navy;
			this.lblEndPositionTitle.Location = new System.Drawing.Point(4, 4);
			this.lblEndPositionTitle.Size = new System.Drawing.Size(209, 16);
			this.lblEndPositionTitle.Text = "Plan Passage - Step 3";
			// 
			// optEndPositionWaypoint
			// 
			this.optEndPositionWaypoint.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.optEndPositionWaypoint.Location = new System.Drawing.Point(8, 40);
			this.optEndPositionWaypoint.Size = new System.Drawing.Size(184, 17);
			this.optEndPositionWaypoint.Text = "Waypoint";
			this.optEndPositionWaypoint.CheckedChanged += new System.EventHandler(this.optEndPosition_CheckedChanged);
			// 
			// optEndPositionLatLong
			// 
			this.optEndPositionLatLong.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.optEndPositionLatLong.Location = new System.Drawing.Point(8, 20);
			this.optEndPositionLatLong.Size = new System.Drawing.Size(184, 17);
			this.optEndPositionLatLong.Text = "Lat/Long";
			this.optEndPositionLatLong.CheckedChanged += new System.EventHandler(this.optEndPosition_CheckedChanged);
			// 
			// timTime
			// 
			this.timTime.Interval = 1000;
			this.timTime.Tick += new System.EventHandler(this.timTime_Tick);
			// 
			// tbrPlanStart
			// 
			this.tbrPlanStart.ImageList = this.imageList;
			// 
			// imageList
			// 
			this.imageList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
			this.imageList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
			this.imageList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource2"))));
			this.imageList.ImageSize = new System.Drawing.Size(16, 16);
			// 
			// PlanStart
			// 
			this.ClientSize = new System.Drawing.Size(786, 559);
			this.Controls.Add(this.pnlEndPosition);
			this.Controls.Add(this.pnlStartPosition);
			this.Controls.Add(this.pnlStart);
			this.Controls.Add(this.tbrPlanStart);
			this.Menu = this.mainMenu;
			this.MinimizeBox = false;
			this.Text = "NavStation";
			this.Load += new System.EventHandler(this.PlanStart_Load);
		}
		#endregion

		#region Non-designer initialisation
		private void InitializeNonDesigner()
		{
			// Create the controls

			grpStartDate = new Brarira.Windows.Forms.GroupBox();
			grpPosition = new Brarira.Windows.Forms.GroupBox();
			grpStartLocation = new Brarira.Windows.Forms.GroupBox();
			grpEndLocation = new Brarira.Windows.Forms.GroupBox();
			txtStartWaypointName = new Brarira.Windows.Forms.TextBox();
			txtEndWaypointName = new Brarira.Windows.Forms.TextBox();
			posStartLatitude = new Ixrinex.NavStation.Controls.Position(PositionComponent.Latitude);
			posStartLongitude = new Ixrinex.NavStation.Controls.Position(PositionComponent.Longitude);
			posEndLatitude = new Ixrinex.NavStation.Controls.Position(PositionComponent.Latitude);
			posEndLongitude = new Ixrinex.NavStation.Controls.Position(PositionComponent.Longitude);
			// Variation reuses the longitude input control, so it is entered in the same east/west
			// format.
			posVariation = new Ixrinex.NavStation.Controls.Position(PositionComponent.Longitude);
			cmdFindStartWaypoint = new Brarira.Windows.Forms.ActionButton();
			cmdFindEndWaypoint = new Brarira.Windows.Forms.ActionButton();
			txtSpeed = new Brarira.Windows.Forms.TextBox();
			dteDate = new System.Windows.Forms.DateTimePicker();
			dteTime = new System.Windows.Forms.DateTimePicker();
			chartImage = new Ixrinex.NavStation.Controls.ChartImage();

			// Set the parents

			grpStartDate.Parent = pnlStart;
			grpPosition.Parent = pnlStart;
			grpStartLocation.Parent = pnlStartPosition;
			grpEndLocation.Parent = pnlEndPosition;
			posStartLatitude.Parent = pnlStartPosition;
			posStartLongitude.Parent = pnlStartPosition;
			posEndLatitude.Parent = pnlEndPosition;
			posEndLongitude.Parent = pnlEndPosition;
			posVariation.Parent = pnlStart;
			cmdFindStartWaypoint.Parent = pnlStartPosition;
			cmdFindEndWaypoint.Parent = pnlEndPosition;
			txtSpeed.Parent = pnlStart;
			dteDate.Parent = grpStartDate;
			dteTime.Parent = grpStartDate;
			txtStartWaypointName.Parent = pnlStartPosition;
			txtEndWaypointName.Parent = pnlEndPosition;
			chartImage.Parent = this;

			// grpStartDate
			grpStartDate.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular);
			grpStartDate.Controls.Add(optStartDateCurrent);
			grpStartDate.Controls.Add(optStartDateFuture);
			grpStartDate.Controls.Add(lblDate);
			grpStartDate.Controls.Add(lblTime);
			grpStartDate.Bounds = new Rectangle(4, 28, 232, 64);
			grpStartDate.Text = "Start Date / Time";

			// grpPosition
			grpPosition.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular);
			grpPosition.Controls.Add(optModeChart);
			grpPosition.Controls.Add(optModeLatLong);
			grpPosition.Controls.Add(optModeRoute);
			grpPosition.Bounds = new Rectangle(4, 152, 232, 84);
			grpPosition.Text = "Position selection";

			// grpStartLocation
			grpStartLocation.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular);
			grpStartLocation.Controls.Add(optStartPositionGPS);
			grpStartLocation.Controls.Add(optStartPositionWaypoint);
			grpStartLocation.Controls.Add(optStartPositionLatLong);
			grpStartLocation.Bounds = new Rectangle(4, 28, 232, 88);
			grpStartLocation.Text = "Start location";

			// grpEndLocation
			grpEndLocation.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular);
			grpEndLocation.Controls.Add(optEndPositionWaypoint);
			grpEndLocation.Controls.Add(optEndPositionLatLong);
			grpEndLocation.Bounds = new Rectangle(4, 28, 232, 72);
			grpEndLocation.Text = "End location - leg 1";

			// txtStartWaypointName
			txtStartWaypointName.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular);
			txtStartWaypointName.Bounds = new Rectangle(80, 172, 132, 20);
			txtStartWaypointName.ReadOnly = true;

			// txtEndWaypointName
			txtEndWaypointName.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular);
			txtEndWaypointName.Bounds = new Rectangle(80, 156, 132, 20);
			txtEndWaypointName.ReadOnly = true;

			// posStartLatitude
			posStartLatitude.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular);
			posStartLatitude.Bounds = new Rectangle(80, 124, 130, 20);
			posStartLatitude.IsMandatory = true;
			posStartLatitude.ValidationDescription = "Start latitude";

			// posStartLongitude
			posStartLongitude.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular);
			posStartLongitude.Bounds = new Rectangle(80, 148, 130, 20);
			posStartLongitude.IsMandatory = true;
			posStartLongitude.ValidationDescription = "Start longitude";

			// posEndLatitude
			posEndLatitude.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular);
			posEndLatitude.Bounds = new Rectangle(80, 108, 130, 20);
			posEndLatitude.IsMandatory = true;
			posEndLatitude.ValidationDescription = "End latitude";

			// posEndLongitude
			posEndLongitude.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular);
			posEndLongitude.Bounds = new Rectangle(80, 132, 130, 20);
			posEndLongitude.IsMandatory = true;
			posEndLongitude.ValidationDescription = "End longitude";

			// posVariation
			posVariation.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular);
			posVariation.Bounds = new Rectangle(80, 126, 130, 20);
			posVariation.IsMandatory = true;
			posVariation.ValidationDescription = "Variation";

			// cmdFindStartWaypoint
			cmdFindStartWaypoint.Bounds = new Rectangle(216, 172, 20, 20);
			cmdFindStartWaypoint.Style = Brarira.Windows.Forms.ActionButtonStyle.Find;
			cmdFindStartWaypoint.Click += new EventHandler(cmdFindStartWaypoint_Click);
			cmdFindStartWaypoint.Enabled = false;

			// cmdFindEndWaypoint
			cmdFindEndWaypoint.Bounds = new Rectangle(216, 156, 20, 20);
			cmdFindEndWaypoint.Style = Brarira.Windows.Forms.ActionButtonStyle.Find;
			cmdFindEndWaypoint.Click += new EventHandler(cmdFindEndWaypoint_Click);
			cmdFindEndWaypoint.Enabled = false;

			// txtSpeed
			txtSpeed.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular);
			txtSpeed.Bounds = new Rectangle(80, 100, 24, 20);
			txtSpeed.MaxLength = 4;
			txtSpeed.Text = "";
			txtSpeed.IsMandatory = true;
			txtSpeed.Style = Brarira.Windows.Forms.TextBoxStyle.Numeric;
			txtSpeed.DecimalPlaces = 1;
			txtSpeed.MinNumericValue = 1;
			txtSpeed.MaxNumericValue = 50;
			txtSpeed.Caption = "Speed";

			// dteDate
			dteDate.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular);
			dteDate.Bounds = new Rectangle(140, 16, 80, 20);
			dteDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			dteDate.Value = DateTime.Today;
			dteDate.Enabled = false;

			// dteTime
			dteTime.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular);
			dteTime.Bounds = new Rectangle(140, 40, 50, 20);
			dteTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			dteTime.CustomFormat = "HH:mm";
			dteTime.ShowUpDown = true;
			dteTime.Value = DateTime.Now;
			dteTime.Enabled = false;

			// chartImage
			chartImage.Bounds = new Rectangle(0, 0, 240, 268);
			chartImage.Click += new Ixrinex.NavStation.Controls.ChartImage.ClickEventHandler(chartImage_Click);
			chartImage.Redraw += new EventHandler(chartImage_Redraw);

			// tbrPlanStart
			tbrPlanStart.Buttons.Add(new System.Windows.Forms.ToolBarButton());
			// Each button's ImageIndex also identifies it in tbrPlanStart_ButtonClick, where only
			// index 0 has an action.
			tbrPlanStart.Buttons[0].ImageIndex = 0;
			tbrPlanStart.Buttons.Add(new System.Windows.Forms.ToolBarButton());
			tbrPlanStart.Buttons[1].ImageIndex = 1;
			tbrPlanStart.Buttons[1].Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			tbrPlanStart.Buttons[1].DropDownMenu = chartImage.PointsMenu;
			tbrPlanStart.Buttons.Add(new System.Windows.Forms.ToolBarButton());
			tbrPlanStart.Buttons[2].ImageIndex = 2;
			tbrPlanStart.Buttons[2].Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			tbrPlanStart.Buttons[2].DropDownMenu = chartImage.ZoomMenu;
			tbrPlanStart.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(tbrPlanStart_ButtonClick);
		}
		#endregion

		#region Public properties
		public PassagePlan Plan
		{
			get {return _plan;}
		}

		public DateTime Etd
		{
			// Joins the date from one picker with the time of day from the other. For example, 5
			// Jun from dteDate and 14:30 from dteTime give 5 Jun 14:30.
			get {return dteDate.Value.Date + dteTime.Value.TimeOfDay;}
		}

		public Position StartPosition
		{
			get {return new Position(posStartLatitude.Value, posStartLongitude.Value);}
		}

		public Position EndPosition
		{
			get {return new Position(posEndLatitude.Value, posEndLongitude.Value);}
		}

		public double Speed
		{
			get {return txtSpeed.NumericValue;}
		}

		public double Variation
		{
			get {return posVariation.Value;}
		}

		#endregion

		#region Public methods
		/// <summary>
		/// Each time the dialog is shown, it starts on the first panel at leg 0, but any legs
		/// already in _plan are kept.
		/// </summary>
		new public DialogResult ShowDialog()
		{
			_legIndex = 0;
			SetView(ViewMode.Date);
			Cursor.Current = Cursors.Default;
			return base.ShowDialog();
		}
		#endregion

		#region Event-handling methods
		private void PlanStart_Load(object sender, System.EventArgs e)
		{
			txtSpeed.Text = Settings.Speed.ToString();
			posVariation.Value = Settings.Variation;
		}

		private void frame_Paint(object sender, PaintEventArgs e)
		{
			e.Graphics.DrawLine(new Pen(Color.Black), 0, 20, 240, 20);
		}

		private void tbrPlanStart_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;

			// Find the Toolbar button that was clicked and carry out the corresponding action

			switch (e.Button.ImageIndex)
			{
				case 0:	// Start
					// An empty start or end latitude means the chart does not yet hold a full leg.
					if (posStartLatitude.IsNull || posEndLatitude.IsNull)
					{
						Cursor.Current = Cursors.Default;
						MessageBox.Show("Passage must have at least one leg.", Brarira.Framework.Application.Title, MessageBoxButtons.OK,
							MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
					}
					else
					{
						Finish();
					}
					break;
			}
			Cursor.Current = Cursors.Default;
		}

		private void cmdStartNext_Click(object sender, System.EventArgs e)
		{
			// Set the passage speed and variation (and save them)

			try
			{
				txtSpeed.Validate();
				posVariation.Validate();
			}
			catch (ValidationException ex)
			{
				MessageBox.Show(ex.Message, Brarira.Framework.Application.Title, MessageBoxButtons.OK,
					MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				return;
			}

			Cursor.Current = Cursors.WaitCursor;

			// This parses the text rather than using NumericValue, so it relies on the box having
			// passed validation (1–50, one decimal place).
			Settings.Speed = double.Parse(txtSpeed.Text);
			Settings.Variation = posVariation.Value;
			Settings.Save();

			// Collect the passage data

			_plan.Etd = dteDate.Value.Date + dteTime.Value.TimeOfDay;

			// Display the next set of choices

			if (optModeLatLong.Checked)
				SetView(ViewMode.StartPosition);

			if (optModeChart.Checked)
			{
				Chart chart = UI.SelectChart(false);
				Cursor.Current = Cursors.WaitCursor;
				if (chart != null)
				{
					try
					{
						chartImage.Clear();
						chartImage.Chart = new Chart(chart.Id);
					}
					catch (ApplicationException ex)
					{
						Cursor.Current = Cursors.Default;
						MessageBox.Show(ex.Message, Brarira.Framework.Application.Title, MessageBoxButtons.OK,
										MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
						return;
					}
					// Switching to chart mode drops any earlier legs and clears the position
					// fields, because chartImage_Click uses empty latitude fields to decide
					// whether the next tap is a start or an end.
					_plan.Legs.Clear();
					posStartLatitude.Clear();
					posStartLongitude.Clear();
					posEndLatitude.Clear();
					posEndLongitude.Clear();
					SetView(ViewMode.Chart);
				}
				else
				{
					SetView(ViewMode.Date);
				}
			}

			if (optModeRoute.Checked)
			{
				Route route = UI.SelectRoute(false);
				Cursor.Current = Cursors.WaitCursor;
				if (route != null)
				{
					_plan.Legs.Clear();
					posStartLatitude.Clear();
					posStartLongitude.Clear();
					posEndLatitude.Clear();
					posEndLongitude.Clear();
					// The route's first waypoint fills the start fields and the second fills the
					// end fields. Each later waypoint opens a new leg, so a route of n waypoints
					// gives n−1 legs, with _legIndex ending at n−2.
					foreach (Waypoint waypoint in route.Waypoints)
					{
						if (posStartLatitude.IsNull)
						{
							posStartLatitude.Value = waypoint.Position.Latitude;
							posStartLongitude.Value = waypoint.Position.Longitude;
							txtStartWaypointName.Text = waypoint.Name;
							optStartPositionWaypoint.Checked = true;
							PassagePlanLeg leg1 = GetCurrentLeg();
							leg1.StartWaypoint = waypoint;
						}
						else
						{
							if (posEndLatitude.IsNull)
							{
								posEndLatitude.Value = waypoint.Position.Latitude;
								posEndLongitude.Value = waypoint.Position.Longitude;
								txtEndWaypointName.Text = waypoint.Name;
								optEndPositionWaypoint.Checked = true;
							}
							else
							{
								_legIndex += 1;
							}
							PassagePlanLeg leg2 = GetCurrentLeg();
							leg2.EndWaypoint = waypoint;
						}
					}
					// Finish trims the legs to _legIndex + 1, which matches the legs built from
					// the route.
					Finish();	// Routes don't need a way-point to be input
				}
				else
				{
					SetView(ViewMode.Date);
				}
			}
			Cursor.Current = Cursors.Default;
		}

		private void optStartDate_CheckedChanged(object sender, EventArgs e)
		{
			// With "Current" chosen, the timer keeps the pickers at the present time once a
			// second, and they cannot be edited.
			timTime.Enabled = optStartDateCurrent.Checked;
			dteDate.Enabled = optStartDateFuture.Checked;
			dteTime.Enabled = optStartDateFuture.Checked;
		}

		private void timTime_Tick(object sender, EventArgs e)
		{
			dteDate.Value = DateTime.Today;
			dteTime.Value = DateTime.Now;
		}

		private void optStartPosition_CheckedChanged(object sender, EventArgs e)
		{
			if (optStartPositionGPS.Checked)
			{
				Ixrinex.Gps.Nmea nmea = UI.Gps as Ixrinex.Gps.Nmea;
				if (nmea == null || nmea.Status != ReceiverStatus.OK)
				{
					// Without an active NMEA receiver the choice falls back to Lat/Long, and that
					// change raises this handler again.
					optStartPositionLatLong.Checked = true;
					MessageBox.Show("You must start the GPS from the GPS module before selecting this option.", Brarira.Framework.Application.Title, MessageBoxButtons.OK,
							 MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
					return;
				}
				timGPS_Tick(this, null);
			}
			cmdFindStartWaypoint.Enabled = optStartPositionWaypoint.Checked;
			txtStartWaypointName.Enabled = optStartPositionWaypoint.Checked;
			posStartLatitude.ReadOnly = !optStartPositionLatLong.Checked;
			posStartLongitude.ReadOnly = !optStartPositionLatLong.Checked;

			if (optStartPositionWaypoint.Checked)
			{
				// When the panel is hidden, the option is being set by code, for example while
				// loading a route, so no picker is shown.
				if (pnlStartPosition.Visible == true)
				{
					cmdFindStartWaypoint_Click(this, null);
				}
			}
			else
			{
				txtStartWaypointName.Text = "";
			}
		}

		/// <summary>
		/// Copies the current GPS fix into the start fields. It does nothing when the receiver is
		/// not an active Nmea.
		/// </summary>
		private void timGPS_Tick(object sender, EventArgs e)
		{
			Ixrinex.Gps.Nmea nmea = UI.Gps as Ixrinex.Gps.Nmea;
			if (nmea == null || nmea.Status != ReceiverStatus.OK)
				return;
			posStartLatitude.Value = nmea.Latitude;
			posStartLongitude.Value = nmea.Longitude;
		}

		private void optEndPosition_CheckedChanged(object sender, EventArgs e)
		{
			cmdFindEndWaypoint.Enabled = optEndPositionWaypoint.Checked;
			txtEndWaypointName.Enabled = optEndPositionWaypoint.Checked;
			posEndLatitude.ReadOnly = !optEndPositionLatLong.Checked;
			posEndLongitude.ReadOnly = !optEndPositionLatLong.Checked;

			if (optEndPositionWaypoint.Checked)
			{
				// The waypoint picker opens only when the user checks the option on the visible
				// panel. The sender test stops the event of the Lat/Long button that is unchecked
				// at the same time, and the _showingEndDetails flag stops ShowEndDetails, which
				// checks the option in code, from opening the picker.
				if (pnlEndPosition.Visible && sender == optEndPositionWaypoint && !_showingEndDetails)
				{
					cmdFindEndWaypoint_Click(this, null);
				}
			}
			else
			{
				txtEndWaypointName.Text = "";
			}
		}

		private void cmdFindStartWaypoint_Click(object sender, System.EventArgs e)
		{
			_startWaypoint = UI.SelectWaypoint(false);
			if (_startWaypoint != null)
			{
				txtStartWaypointName.Text = _startWaypoint.Name;
				posStartLatitude.Value = _startWaypoint.Position.Latitude;
				posStartLongitude.Value = _startWaypoint.Position.Longitude;
				// Choosing a start waypoint moves straight on to the end-position step.
				cmdStartPositionNext_Click(this, null);
			}
		}

		private void cmdFindEndWaypoint_Click(object sender, System.EventArgs e)
		{
			_endWaypoint = UI.SelectWaypoint(false);
			if (_endWaypoint != null)
			{
				txtEndWaypointName.Text = _endWaypoint.Name;
				posEndLatitude.Value = _endWaypoint.Position.Latitude;
				posEndLongitude.Value = _endWaypoint.Position.Longitude;
			}
		}

		private void cmdStartPositionNext_Click(object sender, System.EventArgs e)
		{
			// Collect the start position

			try
			{
				posStartLatitude.Validate();
				posStartLongitude.Validate();
			}
			catch (ValidationException ex)
			{
				MessageBox.Show(ex.Message, Brarira.Framework.Application.Title, MessageBoxButtons.OK,
					MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				return;
			}

			PassagePlanLeg leg = GetCurrentLeg();
			if (optStartPositionWaypoint.Checked)
				leg.StartWaypoint = _startWaypoint;
			else
			{
				leg.StartPosition = new Position(posStartLatitude.Value, posStartLongitude.Value);
				leg.StartWaypoint = null;
			}

			// Display the next set of choices

			SetView(ViewMode.EndPosition);
		}

		private void cmdStartPositionPrev_Click(object sender, System.EventArgs e)
		{
			SetView(ViewMode.Date);
		}

		private void cmdPositionReverse_Click(object sender, System.EventArgs e)
		{
			PassagePlanLeg leg;
			try
			{
				posEndLatitude.Validate();
				posEndLongitude.Validate();

				leg = GetCurrentLeg();
				leg.EndPosition = new Position(posEndLatitude.Value, posEndLongitude.Value);

				if (optEndPositionWaypoint.Checked)
					leg.EndWaypoint = _endWaypoint;
				else
					leg.EndWaypoint = null;
			}
			catch (ValidationException exVal)
			{
				// A failed end-position check blocks reversing only for a single-leg plan; with
				// more legs the legs already stored are reversed and the current, unvalidated end
				// is ignored.
				if (_plan.Legs.Count == 1)
				{
					// Some validation failed

					MessageBox.Show(exVal.Message, Brarira.Framework.Application.Title, MessageBoxButtons.OK,
						MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
					return;
				}
			}

			// Create a new passage

			PassagePlan passage = new PassagePlan();
			passage.Etd = _plan.Etd;

			// Builds the reversed plan by walking the old legs from last to first and swapping
			// each leg's start and end, position and waypoint alike. Legs A→B, B→C become C→B,
			// B→A.
			for (int i = _plan.Legs.Count - 1; i > -1; i--)
			{
				leg = new PassagePlanLeg(passage);
				leg.StartPosition = ((PassagePlanLeg)_plan.Legs[i]).EndPosition;
				leg.StartWaypoint = ((PassagePlanLeg)_plan.Legs[i]).EndWaypoint;
				leg.EndPosition = ((PassagePlanLeg)_plan.Legs[i]).StartPosition;
				leg.EndWaypoint = ((PassagePlanLeg)_plan.Legs[i]).StartWaypoint;
				passage.Legs.Add(leg);
			}
			_plan = passage;

			// After reversing, editing restarts at the first leg, so the start fields are refilled
			// from the new first leg.
			_legIndex = 0;
			leg = GetCurrentLeg();
			posStartLatitude.Value = leg.StartPosition.Latitude;
			posStartLongitude.Value = leg.StartPosition.Longitude;
			if (leg.StartWaypoint != null)
				txtStartWaypointName.Text = leg.StartWaypoint.Name;
			else
				txtStartWaypointName.Text = "";

			// Display the next set of choices

			SetView(ViewMode.StartPosition);
		}

		private void cmdEndPositionNext_Click(object sender, System.EventArgs e)
		{
			// Collect the end position

			try
			{
				posEndLatitude.Validate();
				posEndLongitude.Validate();
			}
			catch (ValidationException ex)
			{
				MessageBox.Show(ex.Message, Brarira.Framework.Application.Title, MessageBoxButtons.OK,
					MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				return;
			}

			PassagePlanLeg leg = GetCurrentLeg();
			if (optEndPositionWaypoint.Checked)
				leg.EndWaypoint = _endWaypoint;
			else
			{
				leg.EndPosition = new Position(posEndLatitude.Value, posEndLongitude.Value);
				leg.EndWaypoint = null;

			}

			// Display the next set of choices

			_legIndex += 1;
			ShowEndDetails();
		}

		private void cmdEndPositionPrevious_Click(object sender, System.EventArgs e)
		{
			try
			{
				// If validation throws, the remaining assignments are skipped and the leg keeps
				// its earlier end.
				posEndLatitude.Validate();
				posEndLongitude.Validate();
				PassagePlanLeg leg = GetCurrentLeg();
				if (optEndPositionWaypoint.Checked)
					leg.EndWaypoint = _endWaypoint;
				else
				{
					leg.EndPosition = new Position(posEndLatitude.Value, posEndLongitude.Value);
					leg.EndWaypoint = null;
				}
			}
			catch (ValidationException)
			{
			}

			// On the first leg, Previous goes back to the start-position step; otherwise it moves
			// to the previous leg. Validation failures are ignored here, so an invalid end is
			// simply not saved.
			if (_legIndex == 0)
				SetView(ViewMode.StartPosition);
			else
			{
				_legIndex -= 1;
				ShowEndDetails();
			}
		}

		private void cmdEndPositionRemove_Click(object sender, System.EventArgs e)
		{
			if (_legIndex == 0 && _plan.Legs.Count == 1)
			{
				MessageBox.Show("You cannot remove the last remaining leg.", Brarira.Framework.Application.Title, MessageBoxButtons.OK,
					MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				return;
			}
			// Removing a leg at index 0 is allowed when more legs remain; the index then stays at
			// 0 and the next leg becomes current.
			_plan.Legs.RemoveAt(_legIndex);
			if (_legIndex > 0)
				_legIndex -= 1;
			ShowEndDetails();
		}

		private void cmdEndPositionFinish_Click(object sender, System.EventArgs e)
		{
			try
			{
				posEndLatitude.Validate();
				posEndLongitude.Validate();
			}
			catch (ValidationException ex)
			{
				MessageBox.Show(ex.Message, Brarira.Framework.Application.Title, MessageBoxButtons.OK,
					MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				return;
			}

			PassagePlanLeg leg = GetCurrentLeg();
			if (optEndPositionWaypoint.Checked)
				leg.EndWaypoint = _endWaypoint;
			else
			{
				leg.EndPosition = new Position(posEndLatitude.Value, posEndLongitude.Value);
				leg.EndWaypoint = null;
			}

			Finish();
			this.Close();
		}

		private void chartImage_Click(object sender, ChartImage.ClickEventArgs e)
		{
			// Draw a square to mark the click point

			chartImage.FillRectangle(Color.Black, e.Position, 4);

			// The first tap sets the start of leg one; every later tap ends a leg. Once the first
			// end is set, each tap moves to a new leg whose start is taken from the previous end
			// by GetCurrentLeg.
			if (posStartLatitude.IsNull)
			{
				// If we don't yet have a start position, set that
				posStartLatitude.Value = e.Position.Latitude;
				posStartLongitude.Value = e.Position.Longitude;

				PassagePlanLeg startLeg = GetCurrentLeg();
				startLeg.StartPosition = e.Position;
			}
			else
			{
				if (posEndLatitude.IsNull)
				{
					// No end position yet, so set one
					posEndLatitude.Value = e.Position.Latitude;
					posEndLongitude.Value = e.Position.Longitude;
				}
				else
				{
					_legIndex += 1;
				}

				PassagePlanLeg endLeg = GetCurrentLeg();
				endLeg.EndPosition = e.Position;
				chartImage.DrawLine(Color.Black, endLeg.StartPosition, endLeg.EndPosition);
				// Lets the line just drawn appear before the refresh that follows.
				System.Windows.Forms.Application.DoEvents();
			}

			// Refresh the map

			chartImage.Refresh();
		}

		private void chartImage_Redraw(object sender, EventArgs e)
		{
			if (posStartLatitude.IsNull)
				return;

			// Legs up to and including _legIndex are redrawn.
			for (int i = 0; i <= _legIndex; i++)
			{
				PassagePlanLeg leg = (PassagePlanLeg) _plan.Legs[i];
				chartImage.FillRectangle(Color.Black, leg.StartPosition, 4);
				if (leg.EndPosition != null && leg.EndPosition.IsValid)
				{
					chartImage.FillRectangle(Color.Black, leg.EndPosition, 4);
					chartImage.DrawLine(Color.Black, leg.StartPosition, leg.EndPosition);
					chartImage.ScrollTo(leg.EndPosition);
				}
			}

			// Refresh the map

			chartImage.Refresh();
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Hides every panel, the chart and the toolbar buttons first, so only the chosen view is
		/// visible.
		/// </summary>
		private void SetView(ViewMode viewMode)
		{
			this._viewMode = viewMode;
			pnlStart.Visible = false;
			pnlStartPosition.Visible = false;
			pnlEndPosition.Visible = false;
			chartImage.Visible = false;
			tbrPlanStart.Buttons[0].Visible = false;
			tbrPlanStart.Buttons[1].Visible = false;
			tbrPlanStart.Buttons[2].Visible = false;

			switch (this._viewMode)
			{
				case ViewMode.Date:
					pnlStart.Visible = true;
					break;

				case ViewMode.StartPosition:
					if (optStartPositionGPS.Checked)
						timGPS_Tick(this, null);
					pnlStartPosition.Visible = true;
					break;

				case ViewMode.EndPosition:
					pnlEndPosition.Visible = true;
					ShowEndDetails();
					break;

				case ViewMode.Chart:
					chartImage.Visible = true;
					tbrPlanStart.Buttons[0].Visible = true;
					tbrPlanStart.Buttons[1].Visible = true;
					tbrPlanStart.Buttons[2].Visible = true;
					MessageBox.Show("Tap screen once to indicate start position and once again for the end position of each leg.\nWhen all legs have been added, tap the start toolbar button to calculate.",
						Brarira.Framework.Application.Title, MessageBoxButtons.OK,
						MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
					break;
			}
		}
		
		private void Finish()
		{
			// Delete any legs that haven't been used

			while (_plan.Legs.Count > _legIndex + 1)
				_plan.Legs.RemoveAt(_plan.Legs.Count - 1);
			this.DialogResult = DialogResult.Yes;
			this.Close();
		}

		private void ShowEndDetails()
		{
			if (_legIndex == 0)
				cmdEndPositionPrevious.Text = "Start Pos'n";
			else
				cmdEndPositionPrevious.Text = "Prev Leg";
			// Step numbers go on from the two earlier panels, so leg 1 is step 3.
			lblEndPositionTitle.Text = "Plan Passage - Step " + (_legIndex + 3).ToString();
			lblEndPositionTitle.Refresh();

			grpEndLocation.Text = "End location - leg " + (_legIndex + 1).ToString();
			grpEndLocation.Refresh();
			posEndLatitude.Clear();
			posEndLongitude.Clear();
			txtEndWaypointName.Text = "";
			PassagePlanLeg leg = GetCurrentLeg();
			// A new leg's end may be empty. The fields are cleared above, so a leg's values are
			// never carried over to another leg.
			if (leg.EndPosition != null)
			{
				posEndLatitude.Value = leg.EndPosition.Latitude;
				posEndLongitude.Value = leg.EndPosition.Longitude;
				if (leg.EndWaypoint != null)
				{
					_endWaypoint = leg.EndWaypoint;
					txtEndWaypointName.Text = leg.EndWaypoint.Name;
					_showingEndDetails = true;
					optEndPositionWaypoint.Checked = true;
					_showingEndDetails = false;
				}
			}
		}
		
		/// <summary>
		/// Returns the leg at _legIndex, appending one new leg when the list is exactly one short,
		/// so the index may run only one past the end. For any leg after the first it re-copies the
		/// start from the previous leg's end, which keeps consecutive legs joined even after edits
		/// or removals.
		/// </summary>
		private PassagePlanLeg GetCurrentLeg()
		{
			if (_plan.Legs.Count < _legIndex + 1)
			{
				_plan.Legs.Add(new PassagePlanLeg(_plan));
			}

			PassagePlanLeg leg = (PassagePlanLeg) _plan.Legs[_legIndex];
			if (_legIndex > 0)
			{
				leg.StartPosition = ((PassagePlanLeg) _plan.Legs[_legIndex - 1]).EndPosition;
				leg.StartWaypoint = ((PassagePlanLeg) _plan.Legs[_legIndex - 1]).EndWaypoint;
			}

			return leg;
		}
		#endregion
	}
}
