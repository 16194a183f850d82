/*
 * Shows a passage plan either as a table of figures or as a chart drawing, driven by buttons it
 * adds to a toolbar supplied by its owner. SelectPassage or CalcOptimalDeparture sets the plan.
 * CalcPassage then refills the leg selector, binds the chart, runs the plan's calculation and
 * draws the planned legs, the tide-adjusted track and any logged GPS track. The leg selector's
 * handler fills the labels and the tidal stream list from the whole plan or from one leg. A
 * one-minute timer appends receiver fixes to the actual-track list, which is replayed whenever the
 * chart asks to be redrawn. Other public methods turn the plan into stored waypoints, a saved
 * route, or a route uploaded to the receiver.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

using Brarira.Windows.Forms;
using Brarira.Framework;
using Ixrinex.NavStation.Forms;
using Ixrinex.Gps;

namespace Ixrinex.NavStation.Controls
{
	/// <summary>
	/// Summary description for PlanDetail.
	/// </summary>
	public class PlanDetail : Brarira.Framework.Forms.PageControl
	{
		private System.Windows.Forms.Panel pnlDetail;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.ToolBar tbrPlanner;
		/// <summary>
		/// Backing delegate for ShowTide. The Curve toolbar case invokes it only when something has
		/// subscribed.
		/// </summary>
		private System.EventHandler _showTide;
		private System.Windows.Forms.Label lblSelection;
		private System.Windows.Forms.ComboBox cboSelection;
		private System.Windows.Forms.Label lblFromCaption;
		private System.Windows.Forms.Label lblToCaption;
		private System.Windows.Forms.Label lblETDCaption;
		private System.Windows.Forms.Label lblSpeedCaption;
		private System.Windows.Forms.Label lblBearingCaption;
		private System.Windows.Forms.Label lblCTSCaption;
		private System.Windows.Forms.Label lblETACaption;
		private System.Windows.Forms.Label lblStandardPortCaption;
		private System.Windows.Forms.Label lblHWCaption;
		private System.Windows.Forms.ListView lvwStreams;
		private System.Windows.Forms.Label lblStreams;
		private System.Windows.Forms.Label lblFrom;
		private System.Windows.Forms.Label lblETD;
		private System.Windows.Forms.Label lblSpeed;
		private System.Windows.Forms.Label lblBearing;
		private System.Windows.Forms.Label lblCTS;
		private System.Windows.Forms.Label lblETA;
		private System.Windows.Forms.Label lblStandardPort;
		private System.Windows.Forms.Label lblHW;
		private System.Windows.Forms.Label lblTo;
		private System.Windows.Forms.Label lblTrackCaption;
		private System.Windows.Forms.Label lblDistanceCaption;
		private System.Windows.Forms.Label lblTrack;
		private System.Windows.Forms.Label lblDistance;
		private System.Windows.Forms.Label lblETE;
		private System.Windows.Forms.Label lblChartImage;
		/// <summary>
		/// Fires every 60000 ms, once a minute. It is first enabled in CalcPassage, after the chart
		/// has been bound to the plan.
		/// </summary>
		private System.Windows.Forms.Timer timGps;
		/// <summary>
		/// Created on the first SelectPassage call and reused by later calls, so the same dialog
		/// instance is shown each time.
		/// </summary>
		private Forms.PlanStart _startPlan;
		/// <summary>
		/// Null until SelectPassage returns true. The methods below read it without checking, so
		/// they expect a plan to have been chosen first.
		/// </summary>
		private PassagePlan _plan;
		/// <summary>
		/// Fixes from timGps_Tick, kept in arrival order. It stays null until the first good fix,
		/// and again after ClearActualTrack.
		/// </summary>
		private ArrayList _actualTrack;
  
		/// <summary>
		/// These values are used as indexes into tbrPlanner.Buttons. They match positions only if
		/// the toolbar holds no buttons before InitializeNonDesigner adds these eight in this
		/// order.
		/// </summary>
		private enum ToolbarAction
		{
			New = 0,
			ViewDetail = 1,
			ViewChart = 2,
			Previous = 3,
			Next = 4,
			Tide = 5,
			ShowPoints = 6,
			Zoom = 7
		}

		/// <summary>
		/// SetView uses this to show exactly one of two things: the detail panel, or the chart
		/// together with its caption strip.
		/// </summary>
		public enum PlannerView
		{
			Detail = 0,
			Chart = 1
		}

		/// <summary>
		/// Created in code rather than by the designer. It sits at y=16, just below the
		/// 16-pixel-high caption label, and is 240 by 252.
		/// </summary>
		private ChartImage chartImage;
  
		/// <summary>
		/// Both the add and remove accessors are synchronized and combine handlers into _showTide.
		/// </summary>
		public event System.EventHandler ShowTide
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				this._showTide = (System.EventHandler) System.Delegate.Combine(this._showTide, value);
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				this._showTide = (System.EventHandler) System.Delegate.Remove(this._showTide, value);
			}
		}

		/// <summary>
		/// The toolbar must be stored before InitializeNonDesigner runs, because that method adds
		/// buttons to it.
		/// </summary>
		public PlanDetail(System.Windows.Forms.ToolBar tbrPlanner)
		{
			//
			// Required for Windows Form Designer support
			//
			this.tbrPlanner = tbrPlanner;
			InitializeComponent();
    
			InitializeNonDesigner();

			this.pnlDetail.Location = new Point(0,0);

			// The column order must match the subitem array built in
			// cboSelection_SelectedIndexChanged. The widths total 350 pixels against a list 216
			// wide.
			lvwStreams.Font = new Font("Microsoft Sans Serif", 7.0f);
			lvwStreams.Columns.Add("Hr", 30, HorizontalAlignment.Center);
			lvwStreams.Columns.Add("H.W.", 40, HorizontalAlignment.Center);
			lvwStreams.Columns.Add("Desc.", 60, HorizontalAlignment.Left);
			lvwStreams.Columns.Add("Dir'n. °T", 40, HorizontalAlignment.Center);
			lvwStreams.Columns.Add("Rate kts", 40, HorizontalAlignment.Right);
			lvwStreams.Columns.Add("Position", 140, HorizontalAlignment.Left);

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
  			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.pnlDetail = new System.Windows.Forms.Panel();
			this.lblSelection = new System.Windows.Forms.Label();
			this.cboSelection = new System.Windows.Forms.ComboBox();
			this.lblETE = new System.Windows.Forms.Label();
			this.lblTrackCaption = new System.Windows.Forms.Label();
			this.lblDistanceCaption = new System.Windows.Forms.Label();
			this.lblTrack = new System.Windows.Forms.Label();
			this.lblDistance = new System.Windows.Forms.Label();
			this.lvwStreams = new System.Windows.Forms.ListView();
			this.lblTitle = new System.Windows.Forms.Label();
			this.lblStreams = new System.Windows.Forms.Label();
			this.lblHW = new System.Windows.Forms.Label();
			this.lblStandardPort = new System.Windows.Forms.Label();
			this.lblETA = new System.Windows.Forms.Label();
			this.lblCTS = new System.Windows.Forms.Label();
			this.lblBearing = new System.Windows.Forms.Label();
			this.lblSpeed = new System.Windows.Forms.Label();
			this.lblETD = new System.Windows.Forms.Label();
			this.lblTo = new System.Windows.Forms.Label();
			this.lblFrom = new System.Windows.Forms.Label();
			this.lblHWCaption = new System.Windows.Forms.Label();
			this.lblStandardPortCaption = new System.Windows.Forms.Label();
			this.lblETACaption = new System.Windows.Forms.Label();
			this.lblCTSCaption = new System.Windows.Forms.Label();
			this.lblBearingCaption = new System.Windows.Forms.Label();
			this.lblSpeedCaption = new System.Windows.Forms.Label();
			this.lblETDCaption = new System.Windows.Forms.Label();
			this.lblToCaption = new System.Windows.Forms.Label();
			this.lblFromCaption = new System.Windows.Forms.Label();
			this.lblChartImage = new System.Windows.Forms.Label();
			this.timGps = new System.Windows.Forms.Timer();
			// 
			// pnlDetail
			// 
			this.pnlDetail.Controls.Add(this.lblSelection);
			this.pnlDetail.Controls.Add(this.cboSelection);
			this.pnlDetail.Controls.Add(this.lblETE);
			this.pnlDetail.Controls.Add(this.lblTrackCaption);
			this.pnlDetail.Controls.Add(this.lblDistanceCaption);
			this.pnlDetail.Controls.Add(this.lblTrack);
			this.pnlDetail.Controls.Add(this.lblDistance);
			this.pnlDetail.Controls.Add(this.lvwStreams);
			this.pnlDetail.Controls.Add(this.lblTitle);
			this.pnlDetail.Controls.Add(this.lblStreams);
			this.pnlDetail.Controls.Add(this.lblHW);
			this.pnlDetail.Controls.Add(this.lblStandardPort);
			this.pnlDetail.Controls.Add(this.lblETA);
			this.pnlDetail.Controls.Add(this.lblCTS);
			this.pnlDetail.Controls.Add(this.lblBearing);
			this.pnlDetail.Controls.Add(this.lblSpeed);
			this.pnlDetail.Controls.Add(this.lblETD);
			this.pnlDetail.Controls.Add(this.lblTo);
			this.pnlDetail.Controls.Add(this.lblFrom);
			this.pnlDetail.Controls.Add(this.lblHWCaption);
			this.pnlDetail.Controls.Add(this.lblStandardPortCaption);
			this.pnlDetail.Controls.Add(this.lblETACaption);
			this.pnlDetail.Controls.Add(this.lblCTSCaption);
			this.pnlDetail.Controls.Add(this.lblBearingCaption);
			this.pnlDetail.Controls.Add(this.lblSpeedCaption);
			this.pnlDetail.Controls.Add(this.lblETDCaption);
			this.pnlDetail.Controls.Add(this.lblToCaption);
			this.pnlDetail.Controls.Add(this.lblFromCaption);
			this.pnlDetail.Size = new System.Drawing.Size(240, 368);
			this.pnlDetail.Paint += new System.Windows.Forms.PaintEventHandler(this.pnl_Paint);
			// 
			// lblSelection
			// 
			this.lblSelection.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.lblSelection.Location = new System.Drawing.Point(4, 28);
			this.lblSelection.Size = new System.Drawing.Size(56, 20);
			this.lblSelection.Text = "Leg:";
			// 
			// cboSelection
			// 
			this.cboSelection.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.cboSelection.Location = new System.Drawing.Point(64, 28);
			this.cboSelection.Size = new System.Drawing.Size(156, 20);
			this.cboSelection.SelectedIndexChanged += new System.EventHandler(this.cboSelection_SelectedIndexChanged);
			// 
			// lblETE
			// 
			this.lblETE.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.lblETE.ForeColor = System.Drawing.Color.Navy;
			this.lblETE.Location = new System.Drawing.Point(168, 172);
			this.lblETE.Size = new System.Drawing.Size(48, 20);
			// 
			// lblTrackCaption
			// 
			this.lblTrackCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.lblTrackCaption.Location = new System.Drawing.Point(116, 152);
			this.lblTrackCaption.Size = new System.Drawing.Size(48, 20);
			this.lblTrackCaption.Text = "Track:";
			// 
			// lblDistanceCaption
			// 
			this.lblDistanceCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.lblDistanceCaption.Location = new System.Drawing.Point(116, 132);
			this.lblDistanceCaption.Size = new System.Drawing.Size(48, 20);
			this.lblDistanceCaption.Text = "Distance:";
			// 
			// lblTrack
			// 
			this.lblTrack.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.lblTrack.ForeColor = System.Drawing.Color.Navy;
			this.lblTrack.Location = new System.Drawing.Point(168, 152);
			this.lblTrack.Size = new System.Drawing.Size(48, 20);
			// 
			// lblDistance
			// 
			this.lblDistance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.lblDistance.Location = new System.Drawing.Point(168, 132);
			this.lblDistance.Size = new System.Drawing.Size(48, 20);
			// 
			// lvwStreams
			// 
			this.lvwStreams.Location = new System.Drawing.Point(4, 252);
			this.lvwStreams.Size = new System.Drawing.Size(216, 108);
			this.lvwStreams.View = System.Windows.Forms.View.Details;
			// 
			// lblTitle
			// 
			this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.lblTitle.ForeColor = System.Drawing.Color.Navy;
			this.lblTitle.Location = new System.Drawing.Point(4, 4);
			this.lblTitle.Size = new System.Drawing.Size(209, 16);
			this.lblTitle.Text = "Passage Details";
			// 
			// lblStreams
			// 
			this.lblStreams.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.lblStreams.ForeColor = System.Drawing.Color.Navy;
			this.lblStreams.Location = new System.Drawing.Point(4, 236);
			this.lblStreams.Size = new System.Drawing.Size(136, 20);
			this.lblStreams.Text = "Tidal Streams";
			// 
			// lblHW
			// 
			this.lblHW.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.lblHW.Location = new System.Drawing.Point(64, 212);
			this.lblHW.Size = new System.Drawing.Size(152, 20);
			// 
			// lblStandardPort
			// 
			this.lblStandardPort.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.lblStandardPort.Location = new System.Drawing.Point(64, 192);
			this.lblStandardPort.Size = new System.Drawing.Size(152, 20);
			// 
			// lblETA
			// 
			this.lblETA.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.lblETA.ForeColor = System.Drawing.Color.Navy;
			this.lblETA.Location = new System.Drawing.Point(64, 172);
			// 
			// lblCTS
			// 
			this.lblCTS.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.lblCTS.ForeColor = System.Drawing.Color.Navy;
			this.lblCTS.Location = new System.Drawing.Point(64, 152);
			this.lblCTS.Size = new System.Drawing.Size(48, 20);
			// 
			// lblBearing
			// 
			this.lblBearing.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.lblBearing.Location = new System.Drawing.Point(64, 132);
			this.lblBearing.Size = new System.Drawing.Size(48, 20);
			// 
			// lblSpeed
			// 
			this.lblSpeed.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.lblSpeed.Location = new System.Drawing.Point(64, 112);
			this.lblSpeed.Size = new System.Drawing.Size(152, 20);
			// 
			// lblETD
			// 
			this.lblETD.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.lblETD.Location = new System.Drawing.Point(64, 92);
			this.lblETD.Size = new System.Drawing.Size(152, 20);
			// 
			// lblTo
			// 
			this.lblTo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.lblTo.Location = new System.Drawing.Point(64, 72);
			this.lblTo.Size = new System.Drawing.Size(152, 20);
			// 
			// lblFrom
			// 
			this.lblFrom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.lblFrom.Location = new System.Drawing.Point(64, 52);
			this.lblFrom.Size = new System.Drawing.Size(152, 20);
			// 
			// lblHWCaption
			// 
			this.lblHWCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.lblHWCaption.Location = new System.Drawing.Point(4, 212);
			this.lblHWCaption.Size = new System.Drawing.Size(64, 20);
			this.lblHWCaption.Text = "High Water:";
			// 
			// lblStandardPortCaption
			// 
			this.lblStandardPortCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.lblStandardPortCaption.Location = new System.Drawing.Point(4, 192);
			this.lblStandardPortCaption.Size = new System.Drawing.Size(64, 20);
			this.lblStandardPortCaption.Text = "Std. Port:";
			// 
			// lblETACaption
			// 
			this.lblETACaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.lblETACaption.Location = new System.Drawing.Point(4, 172);
			this.lblETACaption.Size = new System.Drawing.Size(64, 20);
			this.lblETACaption.Text = "ETA / ETE:";
			// 
			// lblCTSCaption
			// 
			this.lblCTSCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.lblCTSCaption.Location = new System.Drawing.Point(4, 152);
			this.lblCTSCaption.Size = new System.Drawing.Size(64, 20);
			this.lblCTSCaption.Text = "CTS:";
			// 
			// lblBearingCaption
			// 
			this.lblBearingCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.lblBearingCaption.Location = new System.Drawing.Point(4, 132);
			this.lblBearingCaption.Size = new System.Drawing.Size(64, 20);
			this.lblBearingCaption.Text = "Bearing:";
			// 
			// lblSpeedCaption
			// 
			this.lblSpeedCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.lblSpeedCaption.Location = new System.Drawing.Point(4, 112);
			this.lblSpeedCaption.Size = new System.Drawing.Size(64, 20);
			this.lblSpeedCaption.Text = "Est. Speed:";
			// 
			// lblETDCaption
			// 
			this.lblETDCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.lblETDCaption.Location = new System.Drawing.Point(4, 92);
			this.lblETDCaption.Size = new System.Drawing.Size(64, 20);
			this.lblETDCaption.Text = "ETD:";
			// 
			// lblToCaption
			// 
			this.lblToCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.lblToCaption.Location = new System.Drawing.Point(4, 72);
			this.lblToCaption.Size = new System.Drawing.Size(64, 20);
			this.lblToCaption.Text = "To:";
			// 
			// lblFromCaption
			// 
			this.lblFromCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.lblFromCaption.Location = new System.Drawing.Point(4, 52);
			this.lblFromCaption.Size = new System.Drawing.Size(64, 20);
			this.lblFromCaption.Text = "From:";
			// 
			// lblChartImage
			// 
			this.lblChartImage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.lblChartImage.BackColor = System.Drawing.Color.Yellow;
			this.lblChartImage.Location = new System.Drawing.Point(0, 0);
			this.lblChartImage.Size = new System.Drawing.Size(240, 16);
			// 
			// timGps
			// 
			this.timGps.Interval = 60000;
			this.timGps.Tick += new System.EventHandler(this.timGps_Tick);
			// 
			// PlanDetail
			// 
			this.ClientSize = new System.Drawing.Size(286, 371);
			this.Controls.Add(this.pnlDetail);
			this.Controls.Add(this.lblChartImage);
			this.Text = "NavStation";

		}
		#endregion

		/// <summary>
		/// Draws a black rule under the title at y=20 across the 240-pixel panel.
		/// </summary>
		private void pnl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			e.Graphics.DrawLine(new Pen(Color.Black), 0, 20, 240, 20);
		}

		/// <summary>
		/// Each button is added and then looked up by its ToolbarAction index, so the order of the
		/// Add calls must follow the enum. The chart is created first because the two drop-down
		/// buttons take their menus from it.
		/// </summary>
		private void InitializeNonDesigner()
		{
			this.chartImage = new ChartImage();
			chartImage.Parent = this;
			chartImage.Bounds = new Rectangle(0, 16, 240, 252);
			chartImage.Redraw += new System.EventHandler(this.chartImage_Redraw);

			tbrPlanner.Buttons.Add(new ToolBarButton());
			tbrPlanner.Buttons[(int)ToolbarAction.New].ImageIndex = (int)ToolBarImage.New;
			tbrPlanner.Buttons.Add(new ToolBarButton());
			tbrPlanner.Buttons[(int)ToolbarAction.ViewDetail].ImageIndex = (int)ToolBarImage.Table;
			tbrPlanner.Buttons.Add(new ToolBarButton());
			tbrPlanner.Buttons[(int)ToolbarAction.ViewChart].ImageIndex = (int)ToolBarImage.Chart;
			tbrPlanner.Buttons.Add(new ToolBarButton());
			tbrPlanner.Buttons[(int)ToolbarAction.Previous].ImageIndex = (int)ToolBarImage.Previous;
			tbrPlanner.Buttons.Add(new ToolBarButton());
			tbrPlanner.Buttons[(int)ToolbarAction.Next].ImageIndex = (int)ToolBarImage.Next;
			tbrPlanner.Buttons.Add(new ToolBarButton());
			tbrPlanner.Buttons[(int)ToolbarAction.Tide].ImageIndex = (int)ToolBarImage.Curve;
			tbrPlanner.Buttons.Add(new ToolBarButton());
			tbrPlanner.Buttons[(int)ToolbarAction.ShowPoints].ImageIndex = (int)ToolBarImage.Points;
			tbrPlanner.Buttons[(int)ToolbarAction.ShowPoints].Style = ToolBarButtonStyle.DropDownButton;
			tbrPlanner.Buttons[(int)ToolbarAction.ShowPoints].DropDownMenu = chartImage.PointsMenu;
			tbrPlanner.Buttons.Add(new ToolBarButton());
			tbrPlanner.Buttons[(int)ToolbarAction.Zoom].ImageIndex = (int)ToolBarImage.Zoom;
			tbrPlanner.Buttons[(int)ToolbarAction.Zoom].Style = ToolBarButtonStyle.DropDownButton;
			tbrPlanner.Buttons[(int)ToolbarAction.Zoom].DropDownMenu = chartImage.ZoomMenu;
			tbrPlanner.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tbrPlanner_ButtonClick);
		}

		/// <summary>
		/// Only DialogResult.Yes is accepted. Any other answer returns false and leaves the
		/// existing plan untouched. On success it switches to the detail view and recalculates with
		/// reposition set, so the chart scrolls to the plan's start.
		/// </summary>
		public bool SelectPassage()
		{
			if(_startPlan == null) _startPlan = new Forms.PlanStart();
			if(_startPlan.ShowDialog() != DialogResult.Yes) return false;
			_plan = _startPlan.Plan;
			SetView(PlannerView.Detail);
			             
			CalcPassage(true);

			return true;
		}

		/// <summary>
		/// Passes the current plan to the Optimum dialog. On Yes it copies the chosen ETD into the
		/// plan and recalculates. The dialog is disposed in either case.
		/// </summary>
		public void CalcOptimalDeparture()
		{
			Optimum frm = new Optimum();
			if(frm.ShowDialog(_plan) == DialogResult.Yes)
			{
				_plan.Etd = frm.Etd;
				CalcPassage(true);
			}
			frm.Dispose();
		}

		/// <summary>
		/// After this, DrawActualTrack draws nothing and the next timer fix starts a new list. The
		/// chart is not redrawn here.
		/// </summary>
		public void ClearActualTrack()
		{
			_actualTrack = null;
		}

		/// <summary>
		/// Cancelling the first prompt returns before anything is deleted. Otherwise one waypoint
		/// is created per tide entry across all legs, numbered continuously: legs with 3 and 2 tide
		/// entries give PLAN1 to PLAN5.
		/// </summary>
		public void GenerateWaypoints()
		{
			if(MessageBox.Show("This will delete all existing 'PLAN*' waypoints and create a new set of "+
				               "hourly waypoints for this passage plan.\n"+
				               "Do you want to continue?", 
				               Brarira.Framework.Application.Title, 
				               MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Cancel) return;

			bool sendGps = MessageBox.Show("Do you want to send these waypoints to the GPS?", 
				Brarira.Framework.Application.Title,
				MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes;

			Cursor.Current = Cursors.WaitCursor;

			// The old PLAN set is removed before numbering restarts at 1.
			Waypoint.DeletePlan();
			int number = 0;
			
			ArrayList wps = new ArrayList();
			foreach(PassagePlanLeg leg in _plan.Legs)
			{
				foreach(PassageTide tide in leg.Tides)
				{
					number++;
					Waypoint w = new Waypoint();
					w.Code = "PLAN"+number.ToString();
					w.Name = w.Code;
					// Every generated waypoint takes its region from the chart's standard port.
					w.RegionId = _plan.Chart.StandardPort.RegionId;
					w.Position = tide.Position;
					w.Save();
					if(sendGps)
					{
						Ixrinex.Gps.Waypoint gw = new Ixrinex.Gps.Waypoint();
						gw.Code = w.Code;
						gw.Latitude = w.Position.Latitude;
						gw.Longitude = w.Position.Longitude;
						gw.Name = w.Name;
						wps.Add(gw);
					}
				}
			}

			// Upload happens only when the user said yes and StartGarminGps returns true. All
			// waypoints go in one call. UI.Gps is set to null in finally whether or not the upload
			// succeeded, so timGps_Tick then hides the position marker.
			if(sendGps && UI.StartGarminGps())
			{
				try
				{
					Garmin g = UI.Gps as Garmin;	
					g.SendWaypoints(wps);
				}
				catch(ApplicationException ex)
				{
					MessageBox.Show(ex.Message, 
						Brarira.Framework.Application.Title, 
						MessageBoxButtons.OK, 
						MessageBoxIcon.Warning, 
						MessageBoxDefaultButton.Button1);
				}
				finally 
				{
					UI.Gps = null;
				}
			}

			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Builds a stored route from the first leg's start waypoint followed by each leg's end
		/// waypoint. Three legs that all have waypoints give four route points. It needs at least
		/// one leg, because Legs[0] is read directly.
		/// </summary>
		public void SaveRoute(bool SendToGps)
		{
			Cursor.Current = Cursors.WaitCursor;

			Route r = new Route();
			// The number must be fetched before the name is set, because the name is built from
			// it.
			r.GetNextNumber();
			r.Name = "Route "+r.Number.ToString();

			// A missing start waypoint does not stop the loop, but the flag stays false, so the
			// warning is shown and nothing is saved.
			bool hasWaypoints = true;
			PassagePlanLeg leg = (PassagePlanLeg)_plan.Legs[0];
			if(leg.StartWaypoint == null)
			{
				hasWaypoints = false;			
			}
			else
			{
				r.Waypoints.Add(leg.StartWaypoint);
			}
			foreach(PassagePlanLeg l in _plan.Legs)
			{
				// The first leg without an end waypoint ends the loop, and the route is then
				// abandoned below.
				if(l.EndWaypoint == null)
				{
					hasWaypoints = false;
					break;
				}
				r.Waypoints.Add(l.EndWaypoint);
			}
			
			if(!hasWaypoints)
			{
				Cursor.Current = Cursors.Default;
				MessageBox.Show("Passage plan must be built with existing waypoints in order to save.", 
					Brarira.Framework.Application.Title, 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Warning, 
					MessageBoxDefaultButton.Button1);
				return;
			}

			// A save failing with ApplicationException is reported, then the method returns before
			// the success message and any GPS send.
			try
			{
				r.Save();
			}
			catch (ApplicationException ex)
			{
				Cursor.Current = Cursors.Default;
				MessageBox.Show(ex.Message, 
					Brarira.Framework.Application.Title, 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Warning, 
					MessageBoxDefaultButton.Button1);
				return;
			}

			Cursor.Current = Cursors.Default;

			MessageBox.Show("Route saved as "+r.Name+".",
				Brarira.Framework.Application.Title,
				MessageBoxButtons.OK,
				MessageBoxIcon.Information,
				MessageBoxDefaultButton.Button1);

			// The route is sent only after it has been saved successfully.
			if(SendToGps)
			{
				UI.SendRouteToGps(r);
			}
		}

		/// <summary>
		/// Builds receiver route 0 from one start point plus one point per leg end. A leg's real
		/// waypoint is used where it exists; otherwise a LEGn point is made from the leg's
		/// position. Two legs without waypoints give LEG0, LEG1 and LEG2.
		/// </summary>
		public void SendRouteToGps()
		{
			if(MessageBox.Show("This will replace Route 0 in your GPS with the waypoints required for this "+
				               "passage plan.\n"+
				               "Do you want to continue?", 
				               Brarira.Framework.Application.Title, 
				               MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Cancel) return;

			Cursor.Current = Cursors.WaitCursor;

			int number = 0;
			
			ArrayList routes = new ArrayList();
			Ixrinex.Gps.Route r = new Ixrinex.Gps.Route();
			r.Number = 0;
			r.Name = "NAVSTATION ROUTE";
      
			routes.Add(r);

			PassagePlanLeg leg = (PassagePlanLeg)_plan.Legs[0];
			Ixrinex.Gps.Waypoint w = new Ixrinex.Gps.Waypoint();
			if(leg.StartWaypoint != null)
			{
				w.Code = leg.StartWaypoint.Code;
				w.Latitude = leg.StartWaypoint.Position.Latitude;
				w.Longitude = leg.StartWaypoint.Position.Longitude;
				w.Name = leg.StartWaypoint.Name;
			}
			else
			{
				w.Code = "LEG"+number.ToString();
				w.Latitude = leg.StartPosition.Latitude;
				w.Longitude = leg.StartPosition.Longitude;
				w.Name = w.Code;
			}
			r.Waypoints.Add(w);
			foreach(PassagePlanLeg l in _plan.Legs)
			{
				number++;
				w = new Ixrinex.Gps.Waypoint();
				// Use real waypoints if they exist
				if(l.EndWaypoint != null)
				{
					w.Code = l.EndWaypoint.Code;
					w.Latitude = l.EndWaypoint.Position.Latitude;
					w.Longitude = l.EndWaypoint.Position.Longitude;
					w.Name = l.EndWaypoint.Name;
				}
				else
				{
					w.Code = "LEG"+number.ToString();
					w.Latitude = l.EndPosition.Latitude;
					w.Longitude = l.EndPosition.Longitude;
					w.Name = w.Code;
				}
				r.Waypoints.Add(w);
			}
      
			// Same upload pattern as GenerateWaypoints: an ApplicationException is shown as a
			// warning and UI.Gps is cleared in finally.
			if(UI.StartGarminGps())
			{
				try
				{
					Garmin g = UI.Gps as Garmin;	
					g.SendRoutes(routes);
				}
				catch(ApplicationException ex)
				{
					MessageBox.Show(ex.Message, 
						Brarira.Framework.Application.Title, 
						MessageBoxButtons.OK, 
						MessageBoxIcon.Warning, 
						MessageBoxDefaultButton.Button1);
				}
				finally 
				{
					UI.Gps = null;
				}
			}
			Cursor.Current = Cursors.Default;
		}

		private void tbrPlanner_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;

			// Toolbar clicks are dispatched on the button's ImageIndex, not its position, so these
			// case values must match the ToolBarImage values assigned in InitializeNonDesigner.
			switch(e.Button.ImageIndex)
			{
				case (int)ToolBarImage.New:
					SelectPassage();
					break;
				case (int)ToolBarImage.Table:
					SetView(PlannerView.Detail);
					break;
				case (int)ToolBarImage.Chart:
					SetView(PlannerView.Chart);
					break;
				case (int)ToolBarImage.Curve:
					// The chart's standard port id is stored in Settings before the event is
					// raised.
					if(_showTide != null)
					{
						Settings.CurrentPortId = _plan.Chart.StandardPortId;
						_showTide(this, new System.EventArgs());
					}
					break;
				// Previous and Next move the ETD by one hour, for example 10:00 becomes 09:00.
				// They recalculate without repositioning, so the chart keeps its scroll.
				case (int)ToolBarImage.Previous:
					_plan.Etd = _plan.Etd.AddHours(-1);
					CalcPassage(false);
					break;
				case (int)ToolBarImage.Next:
					_plan.Etd = _plan.Etd.AddHours(1);
					CalcPassage(false);
					break;
				case 4:
					break;
				case 5:
					break;
			}
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Index 0 is the entire passage, and index i is Legs[i-1], matching the "Leg i" items
		/// added in CalcPassage. The speed label is set only in the index 0 branch, so a leg view
		/// keeps the passage value.
		/// </summary>
		private void cboSelection_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			PassagePlanLeg selectedLeg = null;
			
			if(cboSelection.SelectedIndex == 0)
			{
				lblStreams.Visible = false;
				lvwStreams.Visible = false;
				lblFrom.Text = _plan.StartPosition.ToString();
				lblTo.Text = _plan.EndPosition.ToString();
				lblETD.Text = _plan.Etd.ToShortDateString()+" "+_plan.Etd.ToShortTimeString();
 				lblSpeed.Text = Settings.Speed.ToString("0.0")+" kts";
				lblDistance.Text = _plan.Distance.ToString("0.0")+" nm";
				// With several legs, bearing and course cannot be a single value. With one leg,
				// that leg supplies them and also feeds the stream list below.
				if(_plan.Legs.Count > 1)
				{
					lblBearing.Text = "multiple";
					lblCTS.Text = "multiple";
				}
				else
				{
					selectedLeg = (PassagePlanLeg)_plan.Legs[0];
					lblBearing.Text = selectedLeg.Bearing.ToString("000")+"°T";
					lblCTS.Text = selectedLeg.Cts.ToString("000")+"°M";
				}
				lblTrack.Text = _plan.TrackDistance.ToString("0.0")+" nm";
				lblETA.Text = _plan.Eta.ToShortDateString()+" "+_plan.Eta.ToShortTimeString();
				// ETE shows total hours with days folded in: 1 day 3 h 5 min is shown as "27:05".
				lblETE.Text = (_plan.Ete.Days*24+_plan.Ete.Hours).ToString()+":"+_plan.Ete.Minutes.ToString("00");
			}
			else
			{
				selectedLeg = (PassagePlanLeg)_plan.Legs[cboSelection.SelectedIndex-1];
				lblFrom.Text = selectedLeg.StartPosition.ToString();
				lblTo.Text = selectedLeg.EndPosition.ToString();
				lblETD.Text = selectedLeg.Etd.ToShortDateString()+" "+selectedLeg.Etd.ToShortTimeString();
				lblDistance.Text = selectedLeg.Distance.ToString("0.0")+" nm";
				lblBearing.Text = selectedLeg.Bearing.ToString("000")+"°T";
				lblCTS.Text = selectedLeg.Cts.ToString("000")+"°M";
				lblTrack.Text = selectedLeg.TrackDistance.ToString("0.0")+" nm";
				lblETA.Text = selectedLeg.Eta.ToShortDateString()+" "+selectedLeg.Eta.ToShortTimeString();
				lblETE.Text = (selectedLeg.Ete.Days*24+selectedLeg.Ete.Hours).ToString()+":"+selectedLeg.Ete.Minutes.ToString("00");
			}
			// selectedLeg has been set on both paths that reach this block: the single-leg passage
			// view and any specific leg.
			if(_plan.Legs.Count == 1 || cboSelection.SelectedIndex > 0)
			{
				lblStreams.Visible = true;
				lvwStreams.Visible = true;
				int n = 0;
				lvwStreams.Items.Clear();
				foreach(PassageTide tide in selectedLeg.Tides)
				{
					n++;
					string str;
					// Offset label: 0 becomes "H.W.", 2 becomes "+2", and -3 keeps its own sign as
					// "-3".
					if(tide.Offset == 0)
					{
						str = "H.W.";
					}
					else if(tide.Offset > 0)
					{
						str = "+"+tide.Offset.ToString();
					}
					else
					{
						str = tide.Offset.ToString();
					}
					string[] subitems = {n.ToString(), str, tide.Diamond.Description, tide.Direction.ToString("000"), tide.Rate.ToString("0.0"), tide.Position.ToString()};
					ListViewItem item = new ListViewItem(subitems);
					lvwStreams.Items.Add(item);
				}
			}
		}

		/// <summary>
		/// Layers are drawn in order, so each is painted over the one before: legs in black, then
		/// the red and blue tide track, then the orange logged track.
		/// </summary>
		private void chartImage_Redraw(object sender, System.EventArgs e)
		{
			DrawPassage();
			DrawTrack();
			DrawActualTrack();
			chartImage.Refresh();
		}

		/// <summary>
		/// Previous and Next are not touched here. CalcPassage sets their visibility.
		/// </summary>
		private void SetView(PlannerView view)
		{
			pnlDetail.Visible = (view == PlannerView.Detail);
			chartImage.Visible = (view == PlannerView.Chart);
			lblChartImage.Visible = (view == PlannerView.Chart);
			tbrPlanner.Buttons[(int)ToolbarAction.ViewDetail].Visible = (view == PlannerView.Chart);
			tbrPlanner.Buttons[(int)ToolbarAction.ViewChart].Visible = (view == PlannerView.Detail);
			tbrPlanner.Buttons[(int)ToolbarAction.New].Visible = (view == PlannerView.Detail);
			tbrPlanner.Buttons[(int)ToolbarAction.Tide].Visible = (view == PlannerView.Detail);
			tbrPlanner.Buttons[(int)ToolbarAction.ShowPoints].Visible = (view == PlannerView.Chart);
			tbrPlanner.Buttons[(int)ToolbarAction.Zoom].Visible = (view == PlannerView.Chart);

			switch(view)
			{
				case PlannerView.Detail:
					// The control's height follows the visible content: 368 for the detail panel,
					// or 252 + 16 = 268 for the chart and its caption.
					this.Height = pnlDetail.Height;
					break;
				case PlannerView.Chart:
					this.Height = chartImage.Height+lblChartImage.Height;
					break;
			}
			// Any exception from the parent's scroll bar setup is ignored, including one caused by
			// a null Parent.
			try
			{
				this.Parent.SetupScrollBar(true);
			}
			catch {}
		}

		/// <summary>
		/// Items are cleared and re-added on every call. Setting SelectedIndex to 0 afterwards
		/// raises SelectedIndexChanged, so the labels are filled before Calculate runs and are
		/// refilled at the end.
		/// </summary>
		private void CalcPassage(bool reposition)
		{
			Cursor.Current = Cursors.WaitCursor;

			cboSelection.Items.Clear();
			cboSelection.Items.Add("Entire Passage");
			if(_plan.Legs.Count > 1)
			{
				cboSelection.Enabled = true;
				for(int i=1; i<_plan.Legs.Count+1; i++)
				{
					cboSelection.Items.Add("Leg "+i.ToString());
				}
			}
			else
			{
				cboSelection.Enabled = false;
			}
			cboSelection.SelectedIndex = 0;

			// The caption starts with the ETD alone. Distance and ETE are appended only if
			// Calculate succeeds.
			lblChartImage.Text = @"ETD: "+_plan.Etd.ToShortDateString()+" "+_plan.Etd.ToShortTimeString();

			try
			{
				chartImage.Plan = _plan;
				chartImage.Reset();
				chartImage.Chart = _plan.Chart;
				lblStandardPort.Text = _plan.Chart.StandardPort.Name;
			}
			catch(ApplicationException ex)
			{
				cboSelection_SelectedIndexChanged(this, null);
				tbrPlanner.Buttons[(int)ToolbarAction.ViewChart].Visible = chartImage.IsDrawn;
				tbrPlanner.Buttons[(int)ToolbarAction.Previous].Visible = false;
				tbrPlanner.Buttons[(int)ToolbarAction.Next].Visible = false;
				Cursor.Current = Cursors.Default;
				MessageBox.Show(ex.Message, 
					Brarira.Framework.Application.Title, 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Warning, 
					MessageBoxDefaultButton.Button1);
				return;
			}

			// Legs and the logged track are drawn before Calculate, so they stay on the chart even
			// if Calculate throws.
			DrawPassage();
			DrawActualTrack();
			timGps.Enabled = true;			

			try
			{
				_plan.Calculate();
			}
			catch(ApplicationException ex)
			{
				cboSelection_SelectedIndexChanged(this, null);
				tbrPlanner.Buttons[(int)ToolbarAction.ViewChart].Visible = chartImage.IsDrawn;
				tbrPlanner.Buttons[(int)ToolbarAction.Previous].Visible = (chartImage.Chart.TidalDiamonds.Count > 0);
				tbrPlanner.Buttons[(int)ToolbarAction.Next].Visible = (chartImage.Chart.TidalDiamonds.Count > 0);
				Cursor.Current = Cursors.Default;
				MessageBox.Show(ex.Message, 
					Brarira.Framework.Application.Title, 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Warning, 
					MessageBoxDefaultButton.Button1);
				return;
			}			
			// The plan is handed to the chart again after Calculate, and the labels are refilled
			// with the calculated values.
			chartImage.Plan = _plan;
			cboSelection_SelectedIndexChanged(this, null);
			lblHW.Text = _plan.HighWaterTime.ToShortDateString()+" "+_plan.HighWaterTime.ToShortTimeString();
			// The caption becomes something like "ETD: <date> <time> -> 12.3 nm / 2:05 hrs".
			lblChartImage.Text = lblChartImage.Text+" -> "+_plan.TrackDistance.ToString("0.0")+" nm / "+(_plan.Ete.Days*24+_plan.Ete.Hours).ToString()+":"+_plan.Ete.Minutes.ToString("00")+" hrs";
			
			DrawTrack();

			chartImage.Refresh();
			// Repositioning happens only for a new plan or an optimized ETD. Hour steps keep the
			// current view.
			if(reposition)
			{
				chartImage.ScrollTo(_plan.StartPosition);
			}
			tbrPlanner.Buttons[(int)ToolbarAction.ViewChart].Visible = !chartImage.Visible;

			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Each leg gets black squares of size 4 at both ends and a straight line between them. An
		/// endpoint shared by two legs is drawn twice.
		/// </summary>
		private void DrawPassage()
		{
			foreach(PassagePlanLeg l in _plan.Legs)
			{
				chartImage.FillRectangle(Color.Black, l.StartPosition, 4);
				chartImage.FillRectangle(Color.Black, l.EndPosition, 4);
				chartImage.DrawLine(Color.Black, l.StartPosition, l.EndPosition);
			}
		}

		/// <summary>
		/// Draws a red polyline from each leg's start through its tide positions, each marked with
		/// a blue square, to the leg's end. A leg with two tide entries gives three red segments.
		/// </summary>
		private void DrawTrack()
		{
			Ixrinex.Gps.Position p;
			foreach(PassagePlanLeg l in _plan.Legs)
			{
				p = l.StartPosition;
				foreach(PassageTide t in l.Tides)
				{
					chartImage.DrawLine(Color.Red, p, t.Position);
					chartImage.FillRectangle(Color.Blue, t.Position, 4);
					p = t.Position;
				}
				chartImage.DrawLine(Color.Red, p, l.EndPosition);
			}
		}

		/// <summary>
		/// n fixes give n-1 orange segments, and the last fix is marked as the current position.
		/// The list is only ever created with a fix already added, so lastp is set whenever it is
		/// non-null.
		/// </summary>
		private void DrawActualTrack()
		{
			if(_actualTrack == null) return;

			Ixrinex.Gps.Position lastp = null;
			foreach(Ixrinex.Gps.Position p in _actualTrack)
			{
				if(lastp != null)
				{
					chartImage.DrawLine(Color.Orange, lastp, p);
				}
				lastp = p;
			}
			chartImage.ShowCurrentPosition(lastp);
		}

		/// <summary>
		/// Records a fix only when UI.Gps is an Nmea receiver reporting OK. Otherwise it hides the
		/// marker and records nothing. A new fix moves the marker, but its track segment appears
		/// only on the next redraw.
		/// </summary>
		private void timGps_Tick(object sender, System.EventArgs e)
		{
			Nmea n = UI.Gps as Nmea;
			if(n == null || n.Status != ReceiverStatus.OK)
			{
				chartImage.HideCurrentPosition();
				return;
			}
			Ixrinex.Gps.Position p = new Ixrinex.Gps.Position(n.Latitude, n.Longitude);
			chartImage.ShowCurrentPosition(p);
			if(_actualTrack == null) _actualTrack = new ArrayList();
			_actualTrack.Add(p);
		}
	}
}
