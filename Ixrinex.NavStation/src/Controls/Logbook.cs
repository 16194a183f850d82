/*
 * Provides a logbook page in which the user picks a year of passages, edits one passage, lists and
 * edits its logbook entries and expenses, views it on a chart, and can have entries written
 * automatically from GPS fixes. Six panels and a chart image are stacked at the same origin, and
 * SetView makes exactly one of them visible while setting which buttons of the caller's toolbar
 * show. Toolbar clicks are dispatched on button image index to the Show, Save and Delete methods.
 * These load or write the current Passage, LogbookEntry or Cost held in fields, patch the list
 * views in place and then call SetView. ShowDetail must have loaded a passage before the entry,
 * expense, chart or GPS paths run, since all of them read _passage. When automatic entries are on,
 * the receiver's Fix event is marshalled onto the control's thread, where setting thresholds
 * decide whether a new entry is saved and appended to the list.
 */
using System;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Windows.Forms;
using Brarira.Framework;
using Brarira.Data;
using Brarira.Windows.Forms;
using Application = Brarira.Framework.Application;

namespace Ixrinex.NavStation.Controls
{
	/// <summary>
	/// The toolbar given to the constructor must start with no buttons: InitializeNonDesigner adds
	/// fourteen and then indexes each by its ToolbarAction value, which only lines up when the
	/// first added button lands at index 0.
	/// </summary>
	public class Logbook : Brarira.Framework.Forms.PageControl
	{
		/// <summary>
		/// Each value has one surface that SetView shows for it: Chart shows chartImage, and every
		/// other value shows the panel of the same name.
		/// </summary>
		private enum LogbookView { Passages, Detail, Chart, Entries, Entry, Costs, Cost };
		/// <summary>
		/// The order must match the order buttons are added to tbrLogbook in InitializeNonDesigner,
		/// because SetView indexes Buttons by (int)ToolbarAction. For example, Goto is index 8 and
		/// Delete is index 10, which the list handlers also use.
		/// </summary>
		private enum ToolbarAction { Find, Detail, Chart, Entries, Costs, Previous, Next, New, Goto, Save, Delete, Close, ShowPoints, Zoom }
		
		/// <summary>
		/// The caller's toolbar. After InitializeNonDesigner this class changes only the Visible
		/// flags of its buttons.
		/// </summary>
		private System.Windows.Forms.ToolBar tbrLogbook;

		/// <summary>
		/// Passage whose detail is loaded, replaced on each ShowDetail call. An Id of -1 means it
		/// exists only in memory, which is the test SavePassage and the toolbar handler use to
		/// decide whether it must be saved first. It is null until ShowDetail first runs.
		/// </summary>
		private Passage _passage = null;
		/// <summary>
		/// Entry shown in the entry panel, set by ShowEntry or, when deleting from the list, by
		/// DeleteEntry. An Id of -1 marks a new, unsaved entry.
		/// </summary>
		private LogbookEntry _logbookEntry = null;
		/// <summary>
		/// Expense shown in the cost panel, set by ShowCost or by DeleteCost from the list; an Id
		/// of -1 marks a new, unsaved expense.
		/// </summary>
		private Cost _cost = null;
		/// <summary>
		/// Receiver subscribed to when automatic entries are switched on; it is assigned only in
		/// chkGps_CheckStateChanged and read by _gps_Fix.
		/// </summary>
		private Ixrinex.Gps.Nmea _gps;
		/// <summary>
		/// UTC time of the last automatic entry. DateTime.MinValue means none has been written
		/// since the checkbox was turned on, so condition 1 in _gps_Fix lets the fix through and
		/// condition 4 creates an entry if nothing else did.
		/// </summary>
		private DateTime _lastAutoEntryTime = DateTime.MinValue;
		/// <summary>
		/// Course made good of the last automatic entry, in degrees, against which each fix is
		/// compared using Settings.LogCmgChange.
		/// </summary>
		private double _lastAutoEntryCourse = 0;
		/// <summary>
		/// Speed over ground of the last automatic entry, compared with each fix using
		/// Settings.LogSogChange; chkGps_CheckStateChanged resets it to 0.
		/// </summary>
		private double _lastAutoEntrySpeed = -1;
		
		private System.Windows.Forms.Label lblPassageDescription;
		private System.Windows.Forms.Label lblDateTime;
		private System.Windows.Forms.Label lblLog;
		private System.Windows.Forms.Label lblCourseMadeGood;
		private System.Windows.Forms.Label lblCourseSteered;
		private System.Windows.Forms.Label lblSpeedMadeGood;
		private System.Windows.Forms.Label lblBoatSpeed;
		private System.Windows.Forms.Label lblWindSpeedTrue;
		private System.Windows.Forms.Label lblWindSpeedApparent;
		private System.Windows.Forms.Label lblPosition;
		private System.Windows.Forms.Label lblLatitude;
		private System.Windows.Forms.Label lblLongitude;
		private System.Windows.Forms.Label lblWeather;
		private System.Windows.Forms.Label lblEntryComments;
		private System.Windows.Forms.Label lblEngine;
		private System.Windows.Forms.Panel pnlPassages;
		private System.Windows.Forms.Panel pnlDetail;
		private System.Windows.Forms.Panel pnlEntries;
		private System.Windows.Forms.Panel pnlCosts;
		private System.Windows.Forms.Panel pnlEntry;
		private System.Windows.Forms.Panel pnlCost;
		private System.Windows.Forms.Label lblPassagesTitle;
		private System.Windows.Forms.Label lblDetailTitle;
		private System.Windows.Forms.Label lblEntriesTitle;
		private System.Windows.Forms.Label lblEntryTitle;
		private System.Windows.Forms.Label lblCostsTitle;
		private System.Windows.Forms.Label lblCostTitle;
		private System.Windows.Forms.ListView lvwLogbookEntries;
		private System.Windows.Forms.ListView lvwCosts;
		private System.Windows.Forms.Label lblComments;
		private System.Windows.Forms.Label lblEndDate;
		private System.Windows.Forms.Label lblStartDate;
		private System.Windows.Forms.Label lblFrom;
		private System.Windows.Forms.Label lblTo;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.Label lblEngineHours;
		private System.Windows.Forms.ListView lvwPassages;
		private Brarira.Windows.Forms.TextBox txtComments;
		private Brarira.Windows.Forms.TextBox txtEngineTrip;
		private Brarira.Windows.Forms.TextBox txtEngineEnd;
		private Brarira.Windows.Forms.ActionButton cmdTo;
		private Brarira.Windows.Forms.TextBox txtTo;
		private Brarira.Windows.Forms.ActionButton cmdFrom;
		private Brarira.Windows.Forms.TextBox txtFrom;
		private Brarira.Windows.Forms.TextBox txtDescription;
		private Brarira.Windows.Forms.TextBox txtEngineStart;
		private System.Windows.Forms.DateTimePicker dteStartDate;
		private System.Windows.Forms.DateTimePicker dteEndDate;
		private System.Windows.Forms.DateTimePicker dteEntryDate;
		private System.Windows.Forms.DateTimePicker dteEntryTime;
		private Brarira.Windows.Forms.TextBox txtLog;
		private Brarira.Windows.Forms.TextBox txtCourseMadeGood;
		private Brarira.Windows.Forms.TextBox txtCourseSteered;
		private Brarira.Windows.Forms.TextBox txtSpeedOverGround;
		private Brarira.Windows.Forms.TextBox txtBoatSpeed;
		private Brarira.Windows.Forms.TextBox txtWindSpeedTrue;
		private Brarira.Windows.Forms.TextBox txtWindSpeedApparent;
		private Brarira.Windows.Forms.TextBox txtPosition;
		/// <summary>
		/// Latitude and longitude editors; SaveEntry stores a position only when neither is empty.
		/// </summary>
		private Position posLatitude;
		private Position posLongitude;
		private Brarira.Windows.Forms.TextBox txtWeather;
		private Brarira.Windows.Forms.TextBox txtEntryComments;
		private System.Windows.Forms.CheckBox chkEngine;
		private System.Windows.Forms.CheckBox chkGps;
		private System.Windows.Forms.Label lblEngineHeader;
		/// <summary>
		/// Holds one ComboItem per year; the selection handler parses the visible text as the year.
		/// </summary>
		private System.Windows.Forms.ComboBox cboPassageYear;
		private System.Windows.Forms.Label lblPassageYear;
		private System.Windows.Forms.Label lblCostDate;
		private System.Windows.Forms.Label lblCostDescription;
		private System.Windows.Forms.Label lblUnitCost;
		private System.Windows.Forms.Label lblQuantity;
		private System.Windows.Forms.Label lblTotalCost;
		private System.Windows.Forms.Label lblCostCategory;
		private Brarira.Windows.Forms.TextBox txtCostDescription;
		private Brarira.Windows.Forms.ComboBox cboCostCategory;
		private Brarira.Windows.Forms.TextBox txtUnitCost;
		private Brarira.Windows.Forms.TextBox txtQuantity;
		private Brarira.Windows.Forms.TextBox txtTotalCost;
		private System.Windows.Forms.DateTimePicker dteCostDate;
		/// <summary>
		/// Fills the same 240 by 268 area as the panels in Chart view. It raises Redraw for the
		/// passage overlay and supplies the menus of the ShowPoints and Zoom buttons.
		/// </summary>
		private ChartImage chartImage;
		private System.Windows.Forms.Label lblDistanceTotalCaption;
		/// <summary>
		/// Sum of the Distance column for the chosen year, written by
		/// cboPassageYear_SelectedIndexChanged.
		/// </summary>
		private System.Windows.Forms.Label lblDistanceTotal;
      
		/// <summary>
		/// Builds the page in a fixed order: store the toolbar, create the designer panels, create
		/// the inputs that are parented to those panels and add the toolbar buttons, then stack the
		/// panels and load the categories and list columns.
		/// </summary>
		public Logbook(System.Windows.Forms.ToolBar tbrLogbook)
		{
			// Stored before InitializeNonDesigner, which adds its buttons to this toolbar.
			this.tbrLogbook = tbrLogbook;
		
			InitializeComponent();
			// Must follow InitializeComponent, because the controls it creates are parented to
			// panels that only exist once that method has run.
			InitializeNonDesigner();
			// Matches the 240 by 268 panels; SetView later changes only the height, for example to
			// 360 for the entry panel.
			this.Size = new System.Drawing.Size(240, 268);
			// InitializeComponent leaves some panels at other offsets, such as 256,0 or 0,280.
			// Moving all of them to the origin stacks them so that their Visible flags alone
			// decide which one is seen.
			pnlPassages.Location = new System.Drawing.Point(0,0);
			pnlDetail.Location = new System.Drawing.Point(0,0);
			pnlEntries.Location = new System.Drawing.Point(0,0);
			pnlEntry.Location = new System.Drawing.Point(0,0);
			pnlCosts.Location = new System.Drawing.Point(0,0);
			pnlCost.Location = new System.Drawing.Point(0,0);
			// Categories are loaded once, in SortOrder, keyed by their Id.
			cboCostCategory.Load(Application.DataAccess.ExecuteSQLReader("SELECT * FROM CostCategory ORDER BY SortOrder"), "Id", "Description");
			
			// The last column, Id, has width 0 so it is hidden. Goto and the delete handlers read
			// the record id from SubItems[Count - 1], so Id must stay the last column, and the
			// seven-item rows built when a year is chosen follow this column order.
			lvwPassages.Font = new System.Drawing.Font("Microsoft Sans Serif", 7, System.Drawing.FontStyle.Regular);
			lvwPassages.Columns.Add("Description", 100, HorizontalAlignment.Left);
			lvwPassages.Columns.Add("Date", 60, HorizontalAlignment.Center);
			lvwPassages.Columns.Add("From", 100, HorizontalAlignment.Left);
			lvwPassages.Columns.Add("To", 100, HorizontalAlignment.Left);
			lvwPassages.Columns.Add("Duration", 50, HorizontalAlignment.Right);
			lvwPassages.Columns.Add("Distance", 50, HorizontalAlignment.Right);
			lvwPassages.Columns.Add("Id", 0, HorizontalAlignment.Left);

			// Seven columns with the hidden Id last, matching the rows built by ShowEntries,
			// SaveEntry and _gps_Fix; Previous, Next, Goto and DeleteEntry read the id from the
			// last subitem.
			lvwLogbookEntries.Font = new System.Drawing.Font("Microsoft Sans Serif", 7, System.Drawing.FontStyle.Regular);
			lvwLogbookEntries.Columns.Add("Time", 40, HorizontalAlignment.Center);
			lvwLogbookEntries.Columns.Add("Log", 35, HorizontalAlignment.Right);
			lvwLogbookEntries.Columns.Add("CMG", 35, HorizontalAlignment.Right);
			lvwLogbookEntries.Columns.Add("SOG", 35, HorizontalAlignment.Right);
			lvwLogbookEntries.Columns.Add("Position", 100, HorizontalAlignment.Left);
			lvwLogbookEntries.Columns.Add("Comment", 100, HorizontalAlignment.Left);
			lvwLogbookEntries.Columns.Add("Id", 0, HorizontalAlignment.Left);

			// Four columns with the hidden Id last, matching the rows built by ShowCosts and
			// SaveCost.
			lvwCosts.Font = new System.Drawing.Font("Microsoft Sans Serif", 7, System.Drawing.FontStyle.Regular);
			lvwCosts.Columns.Add("Description", 100, HorizontalAlignment.Left);
			lvwCosts.Columns.Add("Cost", 40, HorizontalAlignment.Right);
			lvwCosts.Columns.Add("Category", 80, HorizontalAlignment.Left);
			lvwCosts.Columns.Add("Id", 0, HorizontalAlignment.Left);
		
 		}
      
		/// <summary>
		/// Only passes disposal to the base class. The controls created here all sit in a Controls
		/// collection, while the toolbar and its buttons belong to the caller.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose (disposing);
		}
   
		/// <summary>
		/// Creates the six panels with their labels, titles and list views and hooks their paint,
		/// selection and checkbox handlers. Input controls are created separately in
		/// InitializeNonDesigner. The ClientSize set at the end is replaced by the Size assignment
		/// in the constructor.
		/// </summary>
		private void InitializeComponent()
		{
			this.pnlPassages = new System.Windows.Forms.Panel();
			this.lblPassageYear = new System.Windows.Forms.Label();
			this.cboPassageYear = new System.Windows.Forms.ComboBox();
			this.lvwPassages = new System.Windows.Forms.ListView();
			this.lblPassagesTitle = new System.Windows.Forms.Label();
			this.pnlDetail = new System.Windows.Forms.Panel();
			this.lblEngineHeader = new System.Windows.Forms.Label();
			this.lblComments = new System.Windows.Forms.Label();
			this.lblEndDate = new System.Windows.Forms.Label();
			this.lblStartDate = new System.Windows.Forms.Label();
			this.lblFrom = new System.Windows.Forms.Label();
			this.lblTo = new System.Windows.Forms.Label();
			this.lblDescription = new System.Windows.Forms.Label();
			this.lblEngineHours = new System.Windows.Forms.Label();
			this.lblDetailTitle = new System.Windows.Forms.Label();
			this.pnlEntries = new System.Windows.Forms.Panel();
			this.lblEntriesTitle = new System.Windows.Forms.Label();
			this.lvwLogbookEntries = new System.Windows.Forms.ListView();
			this.chkGps = new System.Windows.Forms.CheckBox();
			this.pnlCosts = new System.Windows.Forms.Panel();
			this.lblCostsTitle = new System.Windows.Forms.Label();
			this.lvwCosts = new System.Windows.Forms.ListView();
			this.lblCostTitle = new System.Windows.Forms.Label();
			this.lblEngine = new System.Windows.Forms.Label();
			this.pnlEntry = new System.Windows.Forms.Panel();
			this.chkEngine = new System.Windows.Forms.CheckBox();
			this.lblEntryComments = new System.Windows.Forms.Label();
			this.lblWeather = new System.Windows.Forms.Label();
			this.lblPosition = new System.Windows.Forms.Label();
			this.lblLatitude = new System.Windows.Forms.Label();
			this.lblLongitude = new System.Windows.Forms.Label();
			this.lblWindSpeedApparent = new System.Windows.Forms.Label();
			this.lblWindSpeedTrue = new System.Windows.Forms.Label();
			this.lblBoatSpeed = new System.Windows.Forms.Label();
			this.lblSpeedMadeGood = new System.Windows.Forms.Label();
			this.lblCourseSteered = new System.Windows.Forms.Label();
			this.lblCourseMadeGood = new System.Windows.Forms.Label();
			this.lblLog = new System.Windows.Forms.Label();
			this.lblDateTime = new System.Windows.Forms.Label();
			this.lblEntryTitle = new System.Windows.Forms.Label();
			this.pnlCost = new System.Windows.Forms.Panel();
			this.lblPassageDescription = new System.Windows.Forms.Label();
			this.lblCostDate = new System.Windows.Forms.Label();
			this.lblCostDescription = new System.Windows.Forms.Label();
			this.lblUnitCost = new System.Windows.Forms.Label();
			this.lblQuantity = new System.Windows.Forms.Label();
			this.lblTotalCost = new System.Windows.Forms.Label();
			this.lblCostCategory = new System.Windows.Forms.Label();
			this.lblDistanceTotalCaption = new System.Windows.Forms.Label();
			this.lblDistanceTotal = new System.Windows.Forms.Label();
			
			// 
			// pnlPassages
			// 
			this.pnlPassages.Controls.Add(this.lblPassageYear);
			this.pnlPassages.Controls.Add(this.cboPassageYear);
			this.pnlPassages.Controls.Add(this.lvwPassages);
			this.pnlPassages.Controls.Add(this.lblPassagesTitle);
			this.pnlPassages.Controls.Add(this.lblDistanceTotalCaption);
			this.pnlPassages.Controls.Add(this.lblDistanceTotal);
			this.pnlPassages.Size = new System.Drawing.Size(240, 268);
			this.pnlPassages.Paint += new System.Windows.Forms.PaintEventHandler(this.pnl_Paint);
			// 
			// lblPassageYear
			// 
			this.lblPassageYear.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblPassageYear.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblPassageYear.Location = new System.Drawing.Point(8, 28);
			this.lblPassageYear.Size = new System.Drawing.Size(32, 20);
			this.lblPassageYear.Text = "Year:";
			// 
			// cboPassageYear
			// 
			this.cboPassageYear.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.cboPassageYear.Location = new System.Drawing.Point(40, 28);
			this.cboPassageYear.Size = new System.Drawing.Size(64, 20);
			this.cboPassageYear.SelectedIndexChanged += new System.EventHandler(this.cboPassageYear_SelectedIndexChanged);
			// 
			// lvwPassages
			//
			this.lvwPassages.FullRowSelect = true;
			this.lvwPassages.Location = new System.Drawing.Point(4, 56);
			this.lvwPassages.Size = new System.Drawing.Size(232, 184);
			this.lvwPassages.View = System.Windows.Forms.View.Details;
			this.lvwPassages.SelectedIndexChanged += new System.EventHandler(this.lvwPassages_SelectedIndexChanged);
			// 
			// lblPassagesTitle
			// 
			this.lblPassagesTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.lblPassagesTitle.ForeColor = System.Drawing.Color.Navy;
			this.lblPassagesTitle.Location = new System.Drawing.Point(4, 4);
			this.lblPassagesTitle.Size = new System.Drawing.Size(124, 16);
			this.lblPassagesTitle.Text = "Passages";
			// 
			// lblDistanceTotalCaption
			// 
			this.lblDistanceTotalCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblDistanceTotalCaption.Location = new System.Drawing.Point(4, 244);
			this.lblDistanceTotalCaption.Size = new System.Drawing.Size(80, 16);
			this.lblDistanceTotalCaption.Text = "Total distance (nm)";
			// 
			// lblDistanceTotal
			// 
			this.lblDistanceTotal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblDistanceTotal.Location = new System.Drawing.Point(136, 244);
			this.lblDistanceTotal.Size = new System.Drawing.Size(80, 16);
			this.lblDistanceTotal.TextAlign = System.Drawing.ContentAlignment.TopRight;
			
			// 
			// pnlDetail
			// 
			this.pnlDetail.Controls.Add(this.lblEngineHeader);
			this.pnlDetail.Controls.Add(this.lblComments);
			this.pnlDetail.Controls.Add(this.lblEndDate);
			this.pnlDetail.Controls.Add(this.lblStartDate);
			this.pnlDetail.Controls.Add(this.lblFrom);
			this.pnlDetail.Controls.Add(this.lblTo);
			this.pnlDetail.Controls.Add(this.lblDescription);
			this.pnlDetail.Controls.Add(this.lblEngineHours);
			this.pnlDetail.Controls.Add(this.lblDetailTitle);
			this.pnlDetail.Location = new System.Drawing.Point(256, 0);
			this.pnlDetail.Size = new System.Drawing.Size(240, 268);
			this.pnlDetail.Visible = false;
			this.pnlDetail.Paint += new System.Windows.Forms.PaintEventHandler(this.pnl_Paint);
			// 
			// lblEngineHeader
			// 
			this.lblEngineHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblEngineHeader.Location = new System.Drawing.Point(80, 148);
			this.lblEngineHeader.Size = new System.Drawing.Size(140, 16);
			this.lblEngineHeader.Text = "Start      End       Trip";
			// 
			// lblComments
			// 
			this.lblComments.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblComments.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblComments.Location = new System.Drawing.Point(4, 188);
			this.lblComments.Size = new System.Drawing.Size(65, 20);
			this.lblComments.Text = "Comments:";
			// 
			// lblEndDate
			// 
			this.lblEndDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblEndDate.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblEndDate.Location = new System.Drawing.Point(4, 76);
			this.lblEndDate.Size = new System.Drawing.Size(65, 20);
			this.lblEndDate.Text = "End date:";
			// 
			// lblStartDate
			// 
			this.lblStartDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblStartDate.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblStartDate.Location = new System.Drawing.Point(4, 52);
			this.lblStartDate.Size = new System.Drawing.Size(65, 20);
			this.lblStartDate.Text = "Start date:";
			// 
			// lblFrom
			// 
			this.lblFrom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblFrom.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblFrom.Location = new System.Drawing.Point(4, 100);
			this.lblFrom.Size = new System.Drawing.Size(65, 20);
			this.lblFrom.Text = "From:";
			// 
			// lblTo
			// 
			this.lblTo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblTo.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblTo.Location = new System.Drawing.Point(4, 124);
			this.lblTo.Size = new System.Drawing.Size(65, 20);
			this.lblTo.Text = "To:";
			// 
			// lblDescription
			// 
			this.lblDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblDescription.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblDescription.Location = new System.Drawing.Point(4, 28);
			this.lblDescription.Size = new System.Drawing.Size(65, 20);
			this.lblDescription.Text = "Description:";
			// 
			// lblEngineHours
			// 
			this.lblEngineHours.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblEngineHours.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblEngineHours.Location = new System.Drawing.Point(4, 164);
			this.lblEngineHours.Size = new System.Drawing.Size(65, 20);
			this.lblEngineHours.Text = "Engine hrs:";
			// 
			// lblDetailTitle
			// 
			this.lblDetailTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.lblDetailTitle.ForeColor = System.Drawing.Color.Navy;
			this.lblDetailTitle.Location = new System.Drawing.Point(4, 4);
			this.lblDetailTitle.Size = new System.Drawing.Size(201, 16);
			this.lblDetailTitle.Text = "Passage Details";
		
			// 
			// pnlEntries
			// 
			this.pnlEntries.Controls.Add(this.lblEntriesTitle);
			this.pnlEntries.Controls.Add(this.lvwLogbookEntries);
			this.pnlEntries.Controls.Add(this.chkGps);
			this.pnlEntries.Size = new System.Drawing.Size(240, 268);
			this.pnlEntries.Visible = false;
			this.pnlEntries.Paint += new System.Windows.Forms.PaintEventHandler(this.pnl_Paint);
			// 
			// lblEntriesTitle
			// 
			this.lblEntriesTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.lblEntriesTitle.ForeColor = System.Drawing.Color.Navy;
			this.lblEntriesTitle.Location = new System.Drawing.Point(4, 4);
			this.lblEntriesTitle.Size = new System.Drawing.Size(200, 16);
			this.lblEntriesTitle.Text = "Logbook Entries";
			// 
			// lvwLogbookEntries
			//
			this.lvwLogbookEntries.FullRowSelect = true;
			this.lvwLogbookEntries.Location = new System.Drawing.Point(4, 48);
			this.lvwLogbookEntries.Size = new System.Drawing.Size(232, 188);
			this.lvwLogbookEntries.View = System.Windows.Forms.View.Details;
			this.lvwLogbookEntries.SelectedIndexChanged += new System.EventHandler(this.lvwLogbookEntries_SelectedIndexChanged);
			// 
			// chkGps
			// 
			this.chkGps.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.chkGps.Location = new System.Drawing.Point(8, 244);
			this.chkGps.Size = new System.Drawing.Size(160, 20);
			this.chkGps.Text = "Automatic entries from GPS";
			this.chkGps.CheckStateChanged += new System.EventHandler(this.chkGps_CheckStateChanged);
			
			// 
			// pnlCosts
			//
			this.pnlCosts.Controls.Add(this.lblCostsTitle);
			this.pnlCosts.Controls.Add(this.lvwCosts);
			this.pnlCosts.Location = new System.Drawing.Point(512, 0);
			this.pnlCosts.Size = new System.Drawing.Size(240, 268);
			this.pnlCosts.Visible = false;
			this.pnlCosts.Paint += new System.Windows.Forms.PaintEventHandler(this.pnl_Paint);
			// 
			// lblCostsTitle
			// 
			this.lblCostsTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.lblCostsTitle.ForeColor = System.Drawing.Color.Navy;
			this.lblCostsTitle.Location = new System.Drawing.Point(4, 4);
			this.lblCostsTitle.Size = new System.Drawing.Size(200, 16);
			this.lblCostsTitle.Text = "Expenses";
			// 
			// lvwCosts
			//
			this.lvwCosts.FullRowSelect = true;
			this.lvwCosts.Location = new System.Drawing.Point(4, 48);
			this.lvwCosts.Size = new System.Drawing.Size(232, 208);
			this.lvwCosts.View = System.Windows.Forms.View.Details;
			this.lvwCosts.SelectedIndexChanged += new System.EventHandler(this.lvwCosts_SelectedIndexChanged);
			// 
			// lblCostTitle
			// 
			this.lblCostTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.lblCostTitle.ForeColor = System.Drawing.Color.Navy;
			this.lblCostTitle.Location = new System.Drawing.Point(4, 4);
			this.lblCostTitle.Size = new System.Drawing.Size(200, 16);
			this.lblCostTitle.Text = "Expense";
			
			// 
			// lblEngine
			// 
			this.lblEngine.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblEngine.Location = new System.Drawing.Point(4, 268);
			this.lblEngine.Size = new System.Drawing.Size(72, 20);
			this.lblEngine.Text = "Engine:";
			// 
			// pnlEntry
			//
			this.pnlEntry.Controls.Add(this.chkEngine);
			this.pnlEntry.Controls.Add(this.lblEngine);
			this.pnlEntry.Controls.Add(this.lblEntryComments);
			this.pnlEntry.Controls.Add(this.lblWeather);
			this.pnlEntry.Controls.Add(this.lblPosition);
			this.pnlEntry.Controls.Add(this.lblLatitude);
			this.pnlEntry.Controls.Add(this.lblLongitude);
			this.pnlEntry.Controls.Add(this.lblWindSpeedApparent);
			this.pnlEntry.Controls.Add(this.lblWindSpeedTrue);
			this.pnlEntry.Controls.Add(this.lblBoatSpeed);
			this.pnlEntry.Controls.Add(this.lblSpeedMadeGood);
			this.pnlEntry.Controls.Add(this.lblCourseSteered);
			this.pnlEntry.Controls.Add(this.lblCourseMadeGood);
			this.pnlEntry.Controls.Add(this.lblLog);
			this.pnlEntry.Controls.Add(this.lblDateTime);
			this.pnlEntry.Controls.Add(this.lblEntryTitle);
			this.pnlEntry.Location = new System.Drawing.Point(0, 280);
			this.pnlEntry.Size = new System.Drawing.Size(240, 360);
			this.pnlEntry.Visible = false;
			this.pnlEntry.Paint += new System.Windows.Forms.PaintEventHandler(this.pnl_Paint);
			this.chkEngine.Location = new System.Drawing.Point(80, 268);
			this.chkEngine.Size = new System.Drawing.Size(16, 16);
			// 
			// lblEntryComments
			// 
			this.lblEntryComments.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblEntryComments.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblEntryComments.Location = new System.Drawing.Point(4, 292);
			this.lblEntryComments.Size = new System.Drawing.Size(65, 20);
			this.lblEntryComments.Text = "Comments:";
			// 
			// lblWeather
			// 
			this.lblWeather.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblWeather.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblWeather.Location = new System.Drawing.Point(4, 244);
			this.lblWeather.Size = new System.Drawing.Size(72, 20);
			this.lblWeather.Text = "Weather:";
			// 
			// lblPosition
			// 
			this.lblPosition.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblPosition.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblPosition.Location = new System.Drawing.Point(4, 172);
			this.lblPosition.Size = new System.Drawing.Size(72, 20);
			this.lblPosition.Text = "Position:";
			// 
			// lblLatitude
			// 
			this.lblLatitude.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblLatitude.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblLatitude.Location = new System.Drawing.Point(4, 196);
			this.lblLatitude.Size = new System.Drawing.Size(72, 20);
			this.lblLatitude.Text = "Latitude:";
			// 
			// lblLongitude
			// 
			this.lblLongitude.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblLongitude.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblLongitude.Location = new System.Drawing.Point(4, 220);
			this.lblLongitude.Size = new System.Drawing.Size(72, 20);
			this.lblLongitude.Text = "Longitude:";
			// 
			// lblWindSpeedApparent
			// 
			this.lblWindSpeedApparent.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblWindSpeedApparent.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblWindSpeedApparent.Location = new System.Drawing.Point(130, 148);
			this.lblWindSpeedApparent.Size = new System.Drawing.Size(40, 20);
			this.lblWindSpeedApparent.Text = "(App):";
			// 
			// lblWindSpeedTrue
			// 
			this.lblWindSpeedTrue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblWindSpeedTrue.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblWindSpeedTrue.Location = new System.Drawing.Point(4, 148);
			this.lblWindSpeedTrue.Size = new System.Drawing.Size(72, 20);
			this.lblWindSpeedTrue.Text = "Wind (True):";
			// 
			// lblBoatSpeed
			// 
			this.lblBoatSpeed.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblBoatSpeed.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblBoatSpeed.Location = new System.Drawing.Point(130, 124);
			this.lblBoatSpeed.Size = new System.Drawing.Size(40, 20);
			this.lblBoatSpeed.Text = "Boat:";
			// 
			// lblSpeedMadeGood
			// 
			this.lblSpeedMadeGood.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblSpeedMadeGood.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblSpeedMadeGood.Location = new System.Drawing.Point(4, 124);
			this.lblSpeedMadeGood.Size = new System.Drawing.Size(72, 20);
			this.lblSpeedMadeGood.Text = "Speed MG:";
			// 
			// lblCourseSteered
			// 
			this.lblCourseSteered.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblCourseSteered.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblCourseSteered.Location = new System.Drawing.Point(130, 100);
			this.lblCourseSteered.Size = new System.Drawing.Size(40, 20);
			this.lblCourseSteered.Text = "Steer'd:";	
			// 
			// lblCourseMadeGood
			// 
			this.lblCourseMadeGood.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblCourseMadeGood.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblCourseMadeGood.Location = new System.Drawing.Point(4, 100);
			this.lblCourseMadeGood.Size = new System.Drawing.Size(72, 20);
			this.lblCourseMadeGood.Text = "Course  MG:";
			// 
			// lblLog
			// 
			this.lblLog.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblLog.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblLog.Location = new System.Drawing.Point(4, 76);
			this.lblLog.Size = new System.Drawing.Size(72, 20);
			this.lblLog.Text = "Log:";
			// 
			// lblDateTime
			// 
			this.lblDateTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblDateTime.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblDateTime.Location = new System.Drawing.Point(4, 52);
			this.lblDateTime.Size = new System.Drawing.Size(72, 20);
			this.lblDateTime.Text = "Time:";
			// 
			// lblEntryTitle
			// 
			this.lblEntryTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.lblEntryTitle.ForeColor = System.Drawing.Color.Navy;
			this.lblEntryTitle.Location = new System.Drawing.Point(4, 4);
			this.lblEntryTitle.Size = new System.Drawing.Size(201, 16);
			this.lblEntryTitle.Text = "Logbook Entry";
			
			// 
			// pnlCost
			// 
			this.pnlCost.Controls.Add(this.lblCostCategory);
			this.pnlCost.Controls.Add(this.lblTotalCost);
			this.pnlCost.Controls.Add(this.lblQuantity);
			this.pnlCost.Controls.Add(this.lblUnitCost);
			this.pnlCost.Controls.Add(this.lblCostDate);
			this.pnlCost.Controls.Add(this.lblCostDescription);
			this.pnlCost.Controls.Add(this.lblCostTitle);
			this.pnlCost.Location = new System.Drawing.Point(768, 0);
			this.pnlCost.Size = new System.Drawing.Size(240, 268);
			this.pnlCost.Visible = false;
			this.pnlCost.Paint += new System.Windows.Forms.PaintEventHandler(this.pnl_Paint);
			// 
			// lblPassageDescription
			//
			this.lblPassageDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.lblPassageDescription.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblPassageDescription.Location = new System.Drawing.Point(4, 28);
			this.lblPassageDescription.Size = new System.Drawing.Size(216, 20);
			// 
			// lblCostDate
			//
			this.lblCostDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblCostDate.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblCostDate.Location = new System.Drawing.Point(4, 100);
			this.lblCostDate.Size = new System.Drawing.Size(65, 20);
			this.lblCostDate.Text = "Date:";
			// 
			// lblCostDescription
			// 
			this.lblCostDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblCostDescription.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblCostDescription.Location = new System.Drawing.Point(4, 52);
			this.lblCostDescription.Size = new System.Drawing.Size(65, 20);
			this.lblCostDescription.Text = "Description:";
			// 
			// lblUnitCost
			// 
			this.lblUnitCost.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblUnitCost.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblUnitCost.Location = new System.Drawing.Point(4, 124);
			this.lblUnitCost.Size = new System.Drawing.Size(65, 20);
			this.lblUnitCost.Text = "Unit Cost:";
			// 
			// lblQuantity
			// 
			this.lblQuantity.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblQuantity.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblQuantity.Location = new System.Drawing.Point(4, 148);
			this.lblQuantity.Size = new System.Drawing.Size(65, 20);
			this.lblQuantity.Text = "Quantity:";
			// 
			// lblTotalCost
			// 
			this.lblTotalCost.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblTotalCost.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblTotalCost.Location = new System.Drawing.Point(4, 172);
			this.lblTotalCost.Size = new System.Drawing.Size(65, 20);
			this.lblTotalCost.Text = "Total Cost:";
			// 
			// lblCostCategory
			// 
			this.lblCostCategory.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblCostCategory.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblCostCategory.Location = new System.Drawing.Point(4, 76);
			this.lblCostCategory.Size = new System.Drawing.Size(65, 20);
			this.lblCostCategory.Text = "Category:";
			
			this.ClientSize = new System.Drawing.Size(1022, 663);
			this.Controls.Add(this.pnlCost);
			this.Controls.Add(this.pnlCosts);
			this.Controls.Add(this.pnlEntry);
			this.Controls.Add(this.pnlEntries);
			this.Controls.Add(this.pnlDetail);
			this.Controls.Add(this.pnlPassages);
			this.Text = "NavStation";
		}
		
		/// <summary>
		/// Creates the input controls and places each on its panel. It then sets their bounds,
		/// numeric styles and validation rules, and adds the fourteen toolbar buttons in
		/// ToolbarAction order.
		/// </summary>
		private void InitializeNonDesigner()
		{
			// instantiate non-designer components
			txtComments = new Brarira.Windows.Forms.TextBox();
			txtEngineTrip = new Brarira.Windows.Forms.TextBox();
			txtEngineEnd = new Brarira.Windows.Forms.TextBox();
			cmdTo = new Brarira.Windows.Forms.ActionButton();
			txtTo = new Brarira.Windows.Forms.TextBox();
			cmdFrom = new Brarira.Windows.Forms.ActionButton();
			txtFrom = new Brarira.Windows.Forms.TextBox();
			txtDescription = new Brarira.Windows.Forms.TextBox();
			txtEngineStart = new Brarira.Windows.Forms.TextBox();
			dteStartDate = new System.Windows.Forms.DateTimePicker();
			dteEndDate = new System.Windows.Forms.DateTimePicker();
			dteEntryDate = new System.Windows.Forms.DateTimePicker();
			dteEntryTime = new System.Windows.Forms.DateTimePicker();
			txtLog = new Brarira.Windows.Forms.TextBox();
			txtCourseMadeGood = new Brarira.Windows.Forms.TextBox();
			txtCourseSteered = new Brarira.Windows.Forms.TextBox();
			txtSpeedOverGround = new Brarira.Windows.Forms.TextBox();
			txtBoatSpeed = new Brarira.Windows.Forms.TextBox();
			txtWindSpeedTrue = new Brarira.Windows.Forms.TextBox();
			txtWindSpeedApparent = new Brarira.Windows.Forms.TextBox();
			txtPosition = new Brarira.Windows.Forms.TextBox();
			posLatitude = new Position(PositionComponent.Latitude);
			posLongitude = new Position(PositionComponent.Longitude);
			txtWeather = new Brarira.Windows.Forms.TextBox();
			txtEntryComments = new Brarira.Windows.Forms.TextBox();
			txtCostDescription = new Brarira.Windows.Forms.TextBox();
			txtUnitCost = new Brarira.Windows.Forms.TextBox();
			txtQuantity = new Brarira.Windows.Forms.TextBox();
			txtTotalCost = new Brarira.Windows.Forms.TextBox();
			dteCostDate = new System.Windows.Forms.DateTimePicker();
			cboCostCategory = new Brarira.Windows.Forms.ComboBox();

			chartImage = new ChartImage();

			// place non-designer components on their panels
			this.cmdTo.Parent = this.pnlDetail;
			this.txtTo.Parent = this.pnlDetail;
			this.cmdFrom.Parent = this.pnlDetail;
			this.txtFrom.Parent = this.pnlDetail;
			this.txtComments.Parent = this.pnlDetail;
			this.txtEngineTrip.Parent = this.pnlDetail;
			this.txtEngineEnd.Parent = this.pnlDetail;
			this.txtDescription.Parent = this.pnlDetail;
			this.txtEngineStart.Parent = this.pnlDetail;
			this.dteStartDate.Parent = this.pnlDetail;
			this.dteEndDate.Parent = this.pnlDetail;
			this.dteEntryDate.Parent = this.pnlEntry;
			this.dteEntryTime.Parent = this.pnlEntry;
			this.txtLog.Parent = this.pnlEntry;
			this.txtCourseMadeGood.Parent = this.pnlEntry;
			this.txtCourseSteered.Parent = this.pnlEntry;
			this.txtSpeedOverGround.Parent = this.pnlEntry;
			this.txtBoatSpeed.Parent = this.pnlEntry;
			this.txtWindSpeedTrue.Parent = this.pnlEntry;
			this.txtWindSpeedApparent.Parent = this.pnlEntry;
			this.txtPosition.Parent = this.pnlEntry;
			this.posLatitude.Parent = this.pnlEntry;
			this.posLongitude.Parent = this.pnlEntry;
			this.txtWeather.Parent = this.pnlEntry;
			this.txtEntryComments.Parent = this.pnlEntry;
			this.txtTotalCost.Parent = this.pnlCost;
			this.txtQuantity.Parent = this.pnlCost;
			this.txtUnitCost.Parent = this.pnlCost;
			this.txtCostDescription.Parent = this.pnlCost;
			this.dteCostDate.Parent = this.pnlCost;
			this.cboCostCategory.Parent = this.pnlCost;
			this.chartImage.Parent = this;

			this.txtComments.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtComments.Bounds = new System.Drawing.Rectangle(80, 188, 136, 60);
			// Passage comments allow up to 255 characters across several lines.
			this.txtComments.MaxLength = 255;
			this.txtComments.Multiline = true;
			this.txtComments.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtEngineTrip.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtEngineTrip.Bounds = new System.Drawing.Rectangle(168, 164, 40, 20);
			this.txtEngineTrip.MaxLength = 7;
			// The three engine-hour boxes are numeric with one decimal, so SavePassage's Validate
			// calls reject text that is not a number.
			this.txtEngineTrip.Style = Brarira.Windows.Forms.TextBoxStyle.Numeric;
			this.txtEngineTrip.DecimalPlaces = 1;
			this.txtEngineTrip.Caption = "Engine hours (trip)";
			this.txtEngineTrip.BringToFront();
			// Leaving any of the three engine-hour boxes runs CalculateEngineHours, which fills
			// the one that is still 0 from the other two.
			this.txtEngineTrip.LostFocus += new System.EventHandler(this.CalculateEngineHours);
			this.txtEngineEnd.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtEngineEnd.Bounds = new System.Drawing.Rectangle(124, 164, 40, 20);
			this.txtEngineEnd.MaxLength = 7;
			this.txtEngineEnd.Style = Brarira.Windows.Forms.TextBoxStyle.Numeric;
			this.txtEngineEnd.DecimalPlaces = 1;
			this.txtEngineEnd.Caption = "Engine hours (end)";
			this.txtEngineEnd.BringToFront();
			this.txtEngineEnd.LostFocus += new System.EventHandler(this.CalculateEngineHours);
			this.cmdTo.Location = new System.Drawing.Point(196, 124);
			this.cmdTo.Size = new System.Drawing.Size(20, 20);
			this.cmdTo.Style = Brarira.Windows.Forms.ActionButtonStyle.Find;
			this.cmdTo.Click += new System.EventHandler(this.cmdTo_Click);
			this.txtTo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtTo.Bounds = new System.Drawing.Rectangle(80, 124, 113, 20);
			// The port name cannot be typed. cmdTo_Click sets both this text and
			// _passage.ToPortId, and SavePassage checks the id, not the text.
			this.txtTo.ReadOnly = true;
			this.txtTo.IsMandatory = true;
			this.txtTo.Caption = "To port";
			this.cmdFrom.Location = new System.Drawing.Point(196, 100);
			this.cmdFrom.Size = new System.Drawing.Size(20, 20);
			this.cmdFrom.Style = Brarira.Windows.Forms.ActionButtonStyle.Find;
			this.cmdFrom.Click += new System.EventHandler(this.cmdFrom_Click);
			this.txtFrom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtFrom.Bounds = new System.Drawing.Rectangle(80, 100, 113, 20);
			this.txtFrom.ReadOnly = true;
			this.txtFrom.IsMandatory = true;
			this.txtFrom.Caption = "To port";
			this.txtDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtDescription.Bounds = new System.Drawing.Rectangle(80, 28, 136, 20);
			this.txtDescription.MaxLength = 50;
			this.txtDescription.IsMandatory = true;
			this.txtDescription.Caption = "Description";
			this.txtEngineStart.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtEngineStart.Bounds = new System.Drawing.Rectangle(80, 164, 40, 20);
			this.txtEngineStart.MaxLength = 7;
			this.txtEngineStart.Style = Brarira.Windows.Forms.TextBoxStyle.Numeric;
			this.txtEngineStart.DecimalPlaces = 1;
			this.txtEngineStart.Caption = "Engine hours (start)";
			this.txtEngineStart.BringToFront();
			this.txtEngineStart.LostFocus += new System.EventHandler(this.CalculateEngineHours);
			this.dteStartDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular);
			this.dteStartDate.Bounds = new System.Drawing.Rectangle(80, 52, 80, 20);
			this.dteStartDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			// Both dates start at today and are overwritten by ShowDetail with the passage's own
			// dates.
			this.dteStartDate.Value = DateTime.Today;
			this.dteEndDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular);
			this.dteEndDate.Bounds = new System.Drawing.Rectangle(80, 76, 80, 20);
			this.dteEndDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dteEndDate.Value = DateTime.Today;
			this.dteEntryDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular);
			this.dteEntryDate.Bounds = new System.Drawing.Rectangle(80, 52, 80, 20);
			this.dteEntryDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dteStartDate.Value = DateTime.Today;
			this.dteEntryTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular);
			this.dteEntryTime.Bounds = new System.Drawing.Rectangle(164, 52, 50, 20);
			this.dteEntryTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			// Shows only hours and minutes with up/down arrows. SaveEntry joins the date part of
			// dteEntryDate with the time of day taken from here.
			this.dteEntryTime.CustomFormat = "HH:mm";
			this.dteEntryTime.ShowUpDown = true;
			this.dteEntryTime.Value = DateTime.Now;
			this.txtLog.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtLog.Bounds = new System.Drawing.Rectangle(80, 76, 40, 20);
			// Log reading is limited to 0 through 99.9 with one decimal.
			this.txtLog.MaxLength = 3;
			this.txtLog.Style = Brarira.Windows.Forms.TextBoxStyle.Numeric;
			this.txtLog.DecimalPlaces = 1;
			this.txtLog.MinNumericValue = 0;
			this.txtLog.MaxNumericValue = 99.9;
			this.txtCourseMadeGood.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtCourseMadeGood.Bounds = new System.Drawing.Rectangle(80, 100, 40, 20);
			this.txtCourseMadeGood.MaxLength = 3;
			this.txtCourseMadeGood.Style = Brarira.Windows.Forms.TextBoxStyle.Numeric;
			this.txtCourseMadeGood.DecimalPlaces = 0;
			this.txtCourseMadeGood.MinNumericValue = 0;
			// Course is a whole number of degrees from 0 to 359; SaveEntry casts the value to int.
			this.txtCourseMadeGood.MaxNumericValue = 359;
			this.txtCourseMadeGood.Caption = "Course made good";
			this.txtCourseSteered.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtCourseSteered.Bounds = new System.Drawing.Rectangle(170, 100, 40, 20);
			this.txtCourseSteered.MaxLength = 3;
			this.txtCourseSteered.Style = Brarira.Windows.Forms.TextBoxStyle.Numeric;
			this.txtCourseSteered.DecimalPlaces = 0;
			this.txtCourseSteered.MinNumericValue = 0;
			this.txtCourseSteered.MaxNumericValue = 359;
			this.txtCourseSteered.Caption = "Course steered";
			this.txtSpeedOverGround.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtSpeedOverGround.Bounds = new System.Drawing.Rectangle(80, 124, 40, 20);
			this.txtSpeedOverGround.MaxLength = 4;
			this.txtSpeedOverGround.Style = Brarira.Windows.Forms.TextBoxStyle.Numeric;
			this.txtSpeedOverGround.DecimalPlaces = 1;
			this.txtSpeedOverGround.MinNumericValue = 0;
			// Speeds allow 0 through 99.9 with one decimal, and four characters are enough for
			// "99.9".
			this.txtSpeedOverGround.MaxNumericValue = 99.9;
			this.txtSpeedOverGround.Caption = "Speed made good";
			this.txtBoatSpeed.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtBoatSpeed.Bounds = new System.Drawing.Rectangle(170, 124, 40, 20);
			this.txtBoatSpeed.MaxLength = 4;
			this.txtBoatSpeed.Style = Brarira.Windows.Forms.TextBoxStyle.Numeric;
			this.txtBoatSpeed.DecimalPlaces = 1;
			this.txtBoatSpeed.MinNumericValue = 0;
			this.txtBoatSpeed.MaxNumericValue = 99.9;
			this.txtBoatSpeed.Caption = "Boat speed";
			this.txtWindSpeedTrue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtWindSpeedTrue.Bounds = new System.Drawing.Rectangle(80, 148, 40, 20);
			this.txtWindSpeedTrue.MaxLength = 4;
			this.txtWindSpeedTrue.Style = Brarira.Windows.Forms.TextBoxStyle.Numeric;
			this.txtWindSpeedTrue.DecimalPlaces = 1;
			this.txtWindSpeedTrue.MinNumericValue = 0;
			this.txtWindSpeedTrue.MaxNumericValue = 99.9;
			this.txtWindSpeedTrue.Caption = "Wind speed (true)";
			this.txtWindSpeedApparent.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtWindSpeedApparent.Bounds = new System.Drawing.Rectangle(170, 148, 40, 20);
			this.txtWindSpeedApparent.MaxLength = 4;
			this.txtWindSpeedApparent.Style = Brarira.Windows.Forms.TextBoxStyle.Numeric;
			this.txtWindSpeedApparent.DecimalPlaces = 1;
			this.txtWindSpeedApparent.MinNumericValue = 0;
			this.txtWindSpeedApparent.MaxNumericValue = 99.9;
			this.txtWindSpeedApparent.Caption = "Wind speed (app)";
			this.txtPosition.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtPosition.Bounds = new System.Drawing.Rectangle(80, 172, 140, 20);
			this.txtPosition.MaxLength = 50;
			// Both position parts are optional, so an entry can be saved with only a text
			// description or with no position at all.
			this.posLatitude.Bounds = new System.Drawing.Rectangle(80, 196, 130, 20);
			this.posLatitude.IsMandatory = false;
			this.posLatitude.ValidationDescription = "Latitude";
			this.posLongitude.Bounds = new System.Drawing.Rectangle(80, 220, 130, 20);
			this.posLongitude.IsMandatory = false;
			this.posLongitude.ValidationDescription = "Longitude";
			this.txtWeather.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtWeather.Bounds = new System.Drawing.Rectangle(80, 244, 140, 20);
			this.txtWeather.MaxLength = 50;
			this.txtEntryComments.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtEntryComments.Bounds = new System.Drawing.Rectangle(80, 292, 140, 60);
			this.txtEntryComments.MaxLength = 255;
			this.txtEntryComments.Multiline = true;
			this.txtCostDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtCostDescription.Bounds = new System.Drawing.Rectangle(80, 52, 136, 20);
			this.txtCostDescription.MaxLength = 50;
			this.txtCostDescription.IsMandatory = true;
			this.txtUnitCost.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtUnitCost.Bounds = new System.Drawing.Rectangle(80, 124, 68, 20);
			this.txtUnitCost.MaxLength = 10;
			this.txtUnitCost.Style = Brarira.Windows.Forms.TextBoxStyle.Numeric;
			// Unit cost and quantity are mandatory, non-negative and have two decimals; SaveCost
			// validates both before copying them into _cost.
			this.txtUnitCost.DecimalPlaces = 2;
			this.txtUnitCost.MinNumericValue = 0;
			this.txtUnitCost.IsMandatory = true;
			this.txtQuantity.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtQuantity.Bounds = new System.Drawing.Rectangle(80, 148, 68, 20);
			this.txtQuantity.MaxLength = 10;
			this.txtQuantity.Style = Brarira.Windows.Forms.TextBoxStyle.Numeric;
			this.txtQuantity.DecimalPlaces = 2;
			this.txtQuantity.MinNumericValue = 0;
			this.txtQuantity.IsMandatory = true;
			this.txtTotalCost.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtTotalCost.Bounds = new System.Drawing.Rectangle(80, 172, 68, 20);
			this.txtTotalCost.MaxLength = 10;
			this.txtTotalCost.Style = Brarira.Windows.Forms.TextBoxStyle.Numeric;
			this.txtTotalCost.DecimalPlaces = 2;
			this.txtTotalCost.MinNumericValue = 0;
			// Cannot be edited; ShowCost fills it from _cost.TotalCost.
			this.txtTotalCost.ReadOnly = true;
			this.dteCostDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular);
			this.dteCostDate.Bounds = new System.Drawing.Rectangle(80, 100, 80, 20);
			this.dteCostDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.cboCostCategory.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.cboCostCategory.Location = new System.Drawing.Point(80, 76);
			this.cboCostCategory.Size = new System.Drawing.Size(136, 20);
			this.cboCostCategory.IsMandatory = true;
			// Same bounds as a panel, so the chart replaces the panel area when SetView shows it.
			this.chartImage.Bounds = new Rectangle(0, 0, 240, 268);
			// Each Redraw from the chart runs chartImage_Redraw, which paints the port markers and
			// the track of entries over it.
			this.chartImage.Redraw += new System.EventHandler(this.chartImage_Redraw);

			// toolbar buttons
			this.tbrLogbook.Buttons.Add(new System.Windows.Forms.ToolBarButton());
			// The image index set here is also what tbrLogbook_ButtonClick switches on, so each
			// button keeps its own distinct ToolBarImage value.
			this.tbrLogbook.Buttons[(int)ToolbarAction.Find].ImageIndex = (int)ToolBarImage.Find;
			this.tbrLogbook.Buttons.Add(new System.Windows.Forms.ToolBarButton());
			this.tbrLogbook.Buttons[(int)ToolbarAction.Detail].ImageIndex = (int)ToolBarImage.Logbook;
			this.tbrLogbook.Buttons.Add(new System.Windows.Forms.ToolBarButton());
			this.tbrLogbook.Buttons[(int)ToolbarAction.Chart].ImageIndex = (int)ToolBarImage.Chart;
			this.tbrLogbook.Buttons.Add(new System.Windows.Forms.ToolBarButton());
			this.tbrLogbook.Buttons[(int)ToolbarAction.Entries].ImageIndex = (int)ToolBarImage.Table;
			this.tbrLogbook.Buttons.Add(new System.Windows.Forms.ToolBarButton());
			this.tbrLogbook.Buttons[(int)ToolbarAction.Costs].ImageIndex = (int)ToolBarImage.Cost;
			this.tbrLogbook.Buttons.Add(new System.Windows.Forms.ToolBarButton());
			this.tbrLogbook.Buttons[(int)ToolbarAction.Previous].ImageIndex = (int)ToolBarImage.Previous;
			this.tbrLogbook.Buttons.Add(new System.Windows.Forms.ToolBarButton());
			this.tbrLogbook.Buttons[(int)ToolbarAction.Next].ImageIndex = (int)ToolBarImage.Next;
			this.tbrLogbook.Buttons.Add(new System.Windows.Forms.ToolBarButton());
			this.tbrLogbook.Buttons[(int)ToolbarAction.New].ImageIndex = (int)ToolBarImage.New;
			this.tbrLogbook.Buttons.Add(new System.Windows.Forms.ToolBarButton());
			this.tbrLogbook.Buttons[(int)ToolbarAction.Goto].ImageIndex = (int)ToolBarImage.Goto;
			this.tbrLogbook.Buttons.Add(new System.Windows.Forms.ToolBarButton());
			this.tbrLogbook.Buttons[(int)ToolbarAction.Save].ImageIndex = (int)ToolBarImage.Save;
			this.tbrLogbook.Buttons.Add(new System.Windows.Forms.ToolBarButton());
			this.tbrLogbook.Buttons[(int)ToolbarAction.Delete].ImageIndex = (int)ToolBarImage.Delete;
			this.tbrLogbook.Buttons.Add(new System.Windows.Forms.ToolBarButton());
			this.tbrLogbook.Buttons[(int)ToolbarAction.Close].ImageIndex = (int)ToolBarImage.Close;
			this.tbrLogbook.Buttons.Add(new System.Windows.Forms.ToolBarButton());
			this.tbrLogbook.Buttons[(int)ToolbarAction.ShowPoints].ImageIndex = (int)ToolBarImage.Points;
			// ShowPoints and Zoom are drop-down buttons whose menus come from chartImage; SetView
			// shows them only in Chart view.
			this.tbrLogbook.Buttons[(int)ToolbarAction.ShowPoints].Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			this.tbrLogbook.Buttons[(int)ToolbarAction.ShowPoints].DropDownMenu = chartImage.PointsMenu;
			this.tbrLogbook.Buttons.Add(new System.Windows.Forms.ToolBarButton());
			this.tbrLogbook.Buttons[(int)ToolbarAction.Zoom].ImageIndex = (int)ToolBarImage.Zoom;
			this.tbrLogbook.Buttons[(int)ToolbarAction.Zoom].Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			this.tbrLogbook.Buttons[(int)ToolbarAction.Zoom].DropDownMenu = chartImage.ZoomMenu;
			// A single handler serves every button; it tells them apart by image index.
			this.tbrLogbook.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tbrLogbook_ButtonClick);
		}		

		/// <summary>
		/// Public entry to the page. It rebuilds the year list and selects the first year, which
		/// loads that year's passages, then shows the passages panel.
		/// </summary>
		public void ShowPassages()
		{
			Cursor.Current = Cursors.WaitCursor;
			
			// load year combobox
			cboPassageYear.Items.Clear();
			// Each row read gives one PassageYear value, turned into a combo item whose value and
			// text are both that year.
			SqlCeDataReader drPassageYears = Passage.GetPassageYearsReader();
			while (drPassageYears.Read())
			{
				ComboItem comboItem = new ComboItem(Sql.DBInt32(drPassageYears["PassageYear"]), Sql.DBInt32(drPassageYears["PassageYear"]).ToString());
				cboPassageYear.Items.Add(comboItem);
			}
			drPassageYears.Close();
			// Setting SelectedIndex raises SelectedIndexChanged, which fills lvwPassages. With no
			// years the list view is not refilled here.
			if (cboPassageYear.Items.Count > 0)
					cboPassageYear.SelectedIndex = 0;
			
			// SetView runs after the years are loaded so the passages panel appears with its list
			// already filled.
			SetView(LogbookView.Passages);
			
			Cursor.Current = Cursors.Default;
		}	

		/// <summary>
		/// Loads the passage with the given id into the detail inputs; ShowDetail(-1) from the New
		/// button gives a blank passage with Id -1. It also resets everything that belongs to the
		/// previous passage before showing the detail panel.
		/// </summary>
		private void ShowDetail(int id)
		{
			Cursor.Current = Cursors.WaitCursor;
			
			// Every later view reads this object, so ShowDetail is the point where the page
			// switches from one passage to another.
			_passage = new Passage(id);
			
			txtDescription.Text = _passage.Description;
			dteStartDate.Value = _passage.StartDate;
			dteEndDate.Value = _passage.EndDate;
			txtFrom.Text = _passage.FromPortName;
			txtTo.Text = _passage.ToPortName;
			// Engine hours of 0 or less show as blank, which lets CalculateEngineHours treat them
			// as missing when the user fills the others.
			if (_passage.EngineHoursStart > 0)
				txtEngineStart.NumericValue = _passage.EngineHoursStart;
			else
				txtEngineStart.Text = string.Empty;
			if (_passage.EngineHoursEnd > 0)
				txtEngineEnd.NumericValue = _passage.EngineHoursEnd;
			else
				txtEngineEnd.Text = string.Empty;					
			if (_passage.EngineHoursTrip > 0)
				txtEngineTrip.NumericValue = _passage.EngineHoursTrip;
			else
				txtEngineTrip.Text = string.Empty;					
			txtComments.Text = _passage.Comments;
			
			// Unchecking does not detach from _gps; _gps_Fix then returns at its checkbox test, so
			// no automatic entries go to the newly loaded passage.
			chkGps.Checked = false;
			chartImage.Clear();
			// Clearing both lists makes ShowEntries and ShowCosts reload from this passage,
			// because each returns early while its list still has items.
			lvwLogbookEntries.Items.Clear();
			lvwCosts.Items.Clear();
		
			SetView(LogbookView.Detail);	
	
			Cursor.Current = Cursors.Default;
		}	

		/// <summary>
		/// Draws the black rule under each panel's title: titles sit at y 4 with height 16, so the
		/// line runs at y 20 across the full 240-pixel width.
		/// </summary>
		private void pnl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			e.Graphics.DrawLine(new Pen(Color.Black), 0, 20, 240, 20);
		}

		/// <summary>
		/// Dispatches each toolbar click by the clicked button's image index to the matching view
		/// change, save, delete or navigation. A wait cursor is shown while the action runs.
		/// </summary>
		private void tbrLogbook_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;

			// This switches on the image index, not on the button position; the cases are the
			// ToolBarImage values set in InitializeNonDesigner.
			switch (e.Button.ImageIndex)
			{
				case (int)ToolBarImage.Find:		// cmdFind: passages view
					SetView(LogbookView.Passages);
					break;
				case (int)ToolBarImage.Logbook:	// cmdDetail: passage detail view
					SetView(LogbookView.Detail);
					break;
				case (int)ToolBarImage.Table:		// cmdEntries: logbook entries view
					if (_passage.Id == -1 && !SavePassage()) return;		// force creation of passage before creating log entry; don't continue if passage save failed
					SetView(LogbookView.Entries);
					break;
				case (int)ToolBarImage.Cost:	// cmdCosts: expenses view
					if (_passage.Id == -1 && !SavePassage()) return;		// force creation of passage before creating expense; don't continue if passage save failed
					SetView(LogbookView.Costs);
					break;
				// Previous and Next share this case: deselect the current row, step the index by
				// one in the chosen direction, select that row and load its entry. For example,
				// with row 3 of 5 selected, Next loads row 4; SetView then hides Next because 4
				// equals 5 - 1.
				case (int)ToolBarImage.Previous:		// cmdPrevious
				case (int)ToolBarImage.Next:		// cmdNext				
					if (lvwLogbookEntries.SelectedIndices.Count == 0)
					{
						MessageBox.Show("A logbook entry must be selected.", Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
						return;
					}
					int index = lvwLogbookEntries.SelectedIndices[0];
					System.Windows.Forms.ListViewItem item;
					// deselect current ListViewItem
					item = lvwLogbookEntries.Items[index];
					item.Selected = false;
					// move to the next/previous item in the list
					if (e.Button.ImageIndex == (int)ToolBarImage.Next)
						index += 1;
					else
						index -= 1;
					// select new ListViewItem
					item = lvwLogbookEntries.Items[index];
					item.Selected = true;
					
					// The last subitem is the hidden Id column.
					ShowEntry(int.Parse(item.SubItems[item.SubItems.Count - 1].Text));
					
					break;
				// Opens a blank record of the kind that belongs to the visible panel. From the
				// passages list this leads to a new passage, from the entries list to a new entry,
				// and from the expenses list to a new expense.
				case (int)ToolBarImage.New:		// cmdNew
					// clear all panels
					if (pnlPassages.Visible || pnlDetail.Visible)
						ShowDetail(-1);
					if (pnlEntries.Visible || pnlEntry.Visible)
						ShowEntry(-1);
					if (pnlCosts.Visible || pnlCost.Visible)
						ShowCost(-1);
					break;
				// Opens the selected row of whichever list panel is visible, or warns and stops if
				// nothing is selected.
				case (int)ToolBarImage.Goto:	// cmdGoto
					if (pnlPassages.Visible)
					{
						if (lvwPassages.SelectedIndices.Count == 0)
						{
							MessageBox.Show("A passage must be selected.", Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
							return;
						}
						item = lvwPassages.Items[lvwPassages.SelectedIndices[0]];
						ShowDetail(int.Parse(item.SubItems[item.SubItems.Count - 1].Text));
					}
					if (pnlEntries.Visible)
					{
						if (lvwLogbookEntries.SelectedIndices.Count == 0)
						{
							MessageBox.Show("A logbook entry must be selected.", Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
							return;
						}
						item = lvwLogbookEntries.Items[lvwLogbookEntries.SelectedIndices[0]];
						ShowEntry(int.Parse(item.SubItems[item.SubItems.Count - 1].Text));
					}
					if (pnlCosts.Visible)
					{
						if (lvwCosts.SelectedIndices.Count == 0)
						{
							MessageBox.Show("A cost must be selected.", Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
							return;
						}
						item = lvwCosts.Items[lvwCosts.SelectedIndices[0]];
						ShowCost(int.Parse(item.SubItems[item.SubItems.Count - 1].Text));
					}
					break;
				// An unsaved passage is saved first so the chart belongs to a stored passage.
				// Chart assignment, scrolling to the from port and drawing the overlay all sit in
				// one try, so an ApplicationException from any of them is shown and the view stays
				// unchanged.
				case (int)ToolBarImage.Chart:	// cmdChart
					// force passage header to save when chart is created
					if (_passage.Id == -1 && !SavePassage()) return;
			
					try
					{
						chartImage.Chart = _passage.Chart;
						chartImage.ScrollTo(_passage.FromPort.Position);
						// Calling the redraw handler directly draws the ports and track at once,
						// instead of waiting for the chart to raise Redraw.
						chartImage_Redraw(sender, e);
					}
					catch (ApplicationException ex)
					{
						MessageBox.Show(ex.Message, Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
						return;
					}
					SetView(LogbookView.Chart);
					break;
				// Saving from Detail returns to the passages list only when SavePassage succeeds.
				// SaveEntry and SaveCost switch to their own list views on success.
				case (int)ToolBarImage.Save:	// cmdSave
					if (pnlDetail.Visible)
						if (SavePassage()) SetView(LogbookView.Passages);
					if (pnlEntry.Visible) SaveEntry();
					if (pnlCost.Visible) SaveCost();
					break;
				// From Detail this deletes the whole passage. From the entry or expense panels, or
				// their lists, it deletes one entry or expense, and DeleteEntry and DeleteCost
				// tell the two cases apart.
				case (int)ToolBarImage.Delete:	// cmdDelete
					if (pnlDetail.Visible) DeletePassage();
					if (pnlEntries.Visible || pnlEntry.Visible) DeleteEntry();
					if (pnlCosts.Visible || pnlCost.Visible) DeleteCost();
					break;
				// Leaves a single entry or expense for its list without saving the inputs.
				case (int)ToolBarImage.Close:	// cmdClose
					if (pnlEntry.Visible) SetView(LogbookView.Entries);
					if (pnlCost.Visible) SetView(LogbookView.Costs);
					break;
			}
			
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Reloads lvwPassages for the chosen year and totals their distances. A -1 selection only
		/// warns and leaves the list as it is.
		/// </summary>
		private void cboPassageYear_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (cboPassageYear.SelectedIndex == -1) 
			{
				MessageBox.Show("A year must be selected.", Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				return;
			}

			Cursor.Current = Cursors.WaitCursor;
			
			// disable "Goto" and "Delete" buttons
			tbrLogbook.Buttons[(int)ToolbarAction.Goto].Visible = false;
			tbrLogbook.Buttons[(int)ToolbarAction.Delete].Visible = false;

			// load passages
			double distanceTotal = 0;
			lvwPassages.BeginUpdate();
			lvwPassages.Items.Clear();
			// The year comes from the combo's text, which ShowPassages set to the year number.
			SqlCeDataReader drPassages = Passage.GetPassagesReader(int.Parse(cboPassageYear.Text));
			while (drPassages.Read())
			{
				string strDuration = string.Empty;
				if (drPassages["Duration"] != null)
				{
					// Duration is stored in minutes and shown as hours:minutes, for example 135
					// becomes 2 hours and 15 minutes, so "2:15", and 65 becomes "1:05" because the
					// minutes are padded to two digits.
					int minutes = Sql.DBInt32(drPassages["Duration"]);
					int hours = minutes / 60;
					minutes -= hours * 60;
					strDuration = hours.ToString() + ":" + minutes.ToString().PadLeft(2, '0');
				}

				// Order matches the seven columns added in the constructor, with the Id last for
				// Goto and Delete to read.
				string[] items = new string[7] {
					Sql.DBString(drPassages["Description"]), 
					Sql.DBDate(drPassages["StartDate"]).ToShortDateString(), 
					Sql.DBString(drPassages["FromPort"]), 
					Sql.DBString(drPassages["ToPort"]), 
					strDuration, 
					Sql.DBDouble(drPassages["Distance"]).ToString(), 
					Sql.DBInt32(drPassages["Id"]).ToString()
					};
				ListViewItem item = new ListViewItem(items);
				lvwPassages.Items.Add(item);
				// The same Distance value shown in the row is added to the total, so the total
				// matches the listed distances.
				distanceTotal += Sql.DBDouble(drPassages["Distance"]);
			}
			drPassages.Close();
			drPassages.Dispose();
			lvwPassages.EndUpdate();
			
			// Written with two decimals and group separators, for example 1234.5 shows as 1,234.50
			// in a culture that groups with commas.
			lblDistanceTotal.Text = distanceTotal.ToString("n2");

			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Goto and Delete only make sense with a passage selected, so both follow the selection
		/// count.
		/// </summary>
		private void lvwPassages_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// enable/disable "Goto" and "Delete" buttons
			tbrLogbook.Buttons[(int)ToolbarAction.Goto].Visible = !(lvwPassages.SelectedIndices.Count == 0);
			tbrLogbook.Buttons[(int)ToolbarAction.Delete].Visible = !(lvwPassages.SelectedIndices.Count == 0);
		}

		/// <summary>
		/// Same rule for logbook entries: Goto and Delete show only while an entry row is selected.
		/// </summary>
		private void lvwLogbookEntries_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// enable/disable "Goto" and "Delete" buttons
			tbrLogbook.Buttons[(int)ToolbarAction.Goto].Visible = !(lvwLogbookEntries.SelectedIndices.Count == 0);
			tbrLogbook.Buttons[(int)ToolbarAction.Delete].Visible = !(lvwLogbookEntries.SelectedIndices.Count == 0);
		}

		/// <summary>
		/// Same rule for expenses: Goto and Delete show only while an expense row is selected.
		/// </summary>
		private void lvwCosts_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// enable/disable "Goto" and "Delete" buttons
			tbrLogbook.Buttons[(int)ToolbarAction.Goto].Visible = !(lvwCosts.SelectedIndices.Count == 0);
			tbrLogbook.Buttons[(int)ToolbarAction.Delete].Visible = !(lvwCosts.SelectedIndices.Count == 0);
		}

		/// <summary>
		/// Lets the user pick the departure port. A null from UI.SelectPort means nothing was
		/// chosen, and both the passage and the text box are left unchanged.
		/// </summary>
		private void cmdFrom_Click(object sender, System.EventArgs e)
		{
			Port port = UI.SelectPort(false);
			if (port == null) return;
			
			// The id goes straight onto the in-memory passage, which SavePassage checks and
			// stores; the text box only shows the name.
			_passage.FromPortId = port.Id;
			txtFrom.Text = port.Name;
		}

		/// <summary>
		/// Same as cmdFrom_Click, for the destination port.
		/// </summary>
		private void cmdTo_Click(object sender, System.EventArgs e)
		{
			Port port = UI.SelectPort(false);
			if (port == null) return;
			
			_passage.ToPortId = port.Id;
			txtTo.Text = port.Name;
		}

		/// <summary>
		/// Paints the passage over the chart: a filled square of size 4 at each port and a black
		/// line between them. After that, an orange line joins each pair of consecutive logbook
		/// entries that have a position.
		/// </summary>
		private void chartImage_Redraw(object sender, System.EventArgs e)
		{
			// draw origin-destination line
			chartImage.FillRectangle(Color.Black, _passage.FromPort.Position, 4);
			chartImage.FillRectangle(Color.Black, _passage.ToPort.Position, 4);
			chartImage.DrawLine(Color.Black, _passage.FromPort.Position, _passage.ToPort.Position);
			
			// Stays null until the first entry with a position, so no line is drawn before it.
			Ixrinex.Gps.Position positionPrevious = null;
			
			// draw passage waypoints
			foreach (LogbookEntry entry in _passage.LogbookEntries)
			{
				// Entries with no position are skipped without breaking the track. For entries A,
				// B and C where only B lacks a position, a single line joins A to C.
				if (entry.Position != null)
				{
					if (positionPrevious != null)
						chartImage.DrawLine(Color.Orange, positionPrevious, entry.Position);
					positionPrevious = entry.Position;
				}
			}
		
		}
	
		/// <summary>
		/// Fills the one engine-hour value that is still 0 when the other two are greater than 0;
		/// if all three are set, nothing changes. For example, start 120.5 and end 124.0 with trip
		/// 0 give a trip of 3.5, and start 120.5 with trip 3.5 gives an end of 124.0.
		/// </summary>
		private void CalculateEngineHours(object sender, System.EventArgs e)
		{
			if (txtEngineStart.NumericValue > 0 && txtEngineEnd.NumericValue > 0 && txtEngineTrip.NumericValue == 0)
				txtEngineTrip.NumericValue = txtEngineEnd.NumericValue - txtEngineStart.NumericValue;
			else if (txtEngineStart.NumericValue > 0 && txtEngineTrip.NumericValue > 0 && txtEngineEnd.NumericValue == 0)
				txtEngineEnd.NumericValue = txtEngineStart.NumericValue + txtEngineTrip.NumericValue;
			else if (txtEngineEnd.NumericValue > 0 && txtEngineTrip.NumericValue > 0 && txtEngineStart.NumericValue == 0)
				txtEngineStart.NumericValue = txtEngineEnd.NumericValue - txtEngineTrip.NumericValue;
		}
		
		/// <summary>
		/// Turning the box on needs a running NMEA receiver. Without one, the box is turned back
		/// off and a warning is shown; with one, the handlers are attached and the automatic-entry
		/// state is reset. Turning the box off does nothing in this method.
		/// </summary>
		private void chkGps_CheckStateChanged(object sender, System.EventArgs e)
		{
			// if checkbox is checked on, start creating entries from GPS fix reports
			if (chkGps.Checked)
			{
				// ensure GPS is started
				Ixrinex.Gps.Nmea gps = UI.Gps as Ixrinex.Gps.Nmea;
				// The receiver must exist, be an Nmea, and report status OK before any fixes are
				// used.
				if (gps == null || gps.Status != Ixrinex.Gps.ReceiverStatus.OK)
				{
					// Setting Checked here raises this handler again with the box off, which
					// passes through without doing anything.
					chkGps.Checked = false;
					MessageBox.Show("You must start the GPS from the GPS module before selecting this option.", Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
					return;
				}
				
				// Stopped unchecks the box through _gps_Closed, and Fix drives the automatic
				// entries.
				_gps = UI.Gps as Ixrinex.Gps.Nmea;
				_gps.Stopped += new EventHandler(_gps_Closed);
				_gps.Fix += new Ixrinex.Gps.NmeaEventHandler(_gps_Fix);
				_lastAutoEntryTime = DateTime.MinValue;
				_lastAutoEntryCourse = 0;
				_lastAutoEntrySpeed = 0;			// so first entry always gets logged
			}		
		}
		
		/// <summary>
		/// Runs for each fix. On the control's thread it moves the ownship marker and applies four
		/// tests in order: too soon after the last entry, a course change, a speed change, then the
		/// maximum interval. For example, with minimum 5, maximum 60, course change 10 and speed
		/// change 1, and a last entry at 10:00 on 090 at 5 knots, a fix at 10:03 is ignored. A fix
		/// at 10:07 on 105 at 5.2 knots logs "course changed".
		/// </summary>
		private void _gps_Fix(object sender, Ixrinex.Gps.NmeaEventArgs e)
		{
			// Nmea raises Fix on its reader thread; the controls are updated on their own thread.
			if (InvokeRequired) { Invoke(new Ixrinex.Gps.NmeaEventHandler(_gps_Fix), new object[] { sender, e }); return; }
			// quit if checkbox is off
			if (!chkGps.Checked) return;
			// if no fix, remove ownship from chart and return
			if (_gps.Status != Ixrinex.Gps.ReceiverStatus.OK)
			{
				// A fix without status OK removes the ownship marker and creates no entry.
				chartImage.HideCurrentPosition();
				return;
			}
			// update ownship on chart
			if (chartImage.Chart != null) chartImage.ShowCurrentPosition(new Ixrinex.Gps.Position(_gps.Latitude, _gps.Longitude));
			// automatically create an entry when frequency of reports exceeds settings
			bool createEntry = false;
			string comments = "";
			//  - Conditions 1: quit if the time interval now from the previous entry is less than the frequency setting.
			if (_lastAutoEntryTime != DateTime.MinValue &&
					_lastAutoEntryTime.AddMinutes(Settings.LogMinFrequency) > _gps.UtcTimeOfFix)
				return;
			//  - Condition 2: test for course change. (360 is added to avoid > 180 on the first auto entry.) 
			if (360 + _gps.CourseMadeGood > 360 + _lastAutoEntryCourse + Settings.LogCmgChange ||
					360 + _gps.CourseMadeGood < 360 + _lastAutoEntryCourse - Settings.LogCmgChange)
			{
				// A course change counts only while moving; at a speed over ground of 0 it cannot
				// create an entry.
				if (_gps.SpeedOverGround > 0)
				{
					createEntry = true;
					comments = "Auto: course changed.";
				}
			}
			//  - Condition 3: test for speed change.
			if (!createEntry && (_gps.SpeedOverGround > _lastAutoEntrySpeed + Settings.LogSogChange ||
					_gps.SpeedOverGround < _lastAutoEntrySpeed - Settings.LogSogChange))
			{
				// A drop to 0 creates one entry when the boat stops, for example from 4 knots to 0
				// with a threshold of 1. Later zero-speed fixes do not, because the last speed is
				// then 0.
				if (_gps.SpeedOverGround > 0 || (_gps.SpeedOverGround == 0 && _lastAutoEntrySpeed != 0))
				{
					createEntry = true;
					comments = "Auto: speed changed.";
				}
			}
			//  - Condition 4: test for time interval; quit if not beyond the maximum option
			if (!createEntry && (_lastAutoEntryTime == DateTime.MinValue || _gps.UtcTimeOfFix > _lastAutoEntryTime.AddMinutes(Settings.LogMaxFrequency)))
			{
				// Either no automatic entry has been written yet, or more than LogMaxFrequency
				// minutes have passed since the last one.
				createEntry = true;
				comments = "Auto: time interval elapsed.";
			}
			// Without a reason from conditions 2 to 4 the fix changes nothing but the ownship
			// marker.
			if (!createEntry) return;

			// save data used in next automatic vessel heading and speed change calculations
			_lastAutoEntryTime = _gps.UtcTimeOfFix;
			// Updated only when an entry is written, so each threshold is measured from the last
			// logged entry and not from the previous fix.
			_lastAutoEntryCourse = _gps.CourseMadeGood;
			_lastAutoEntrySpeed = _gps.SpeedOverGround;
			
			// create entry
			LogbookEntry logbookEntry = new LogbookEntry();
			// The entry belongs to whatever passage is loaded when the fix arrives.
			logbookEntry.PassageId = _passage.Id;
			// The entry shows local time, while the interval tests above use UTC time.
			logbookEntry.DateTime = _gps.LocalTimeOfFix;
			logbookEntry.Position = new Ixrinex.Gps.Position(_gps.Latitude, _gps.Longitude);
			// The casts truncate, so a course of 123.8 is stored as 123.
			logbookEntry.CourseMadeGood = (int)_gps.CourseMadeGood;
			logbookEntry.CourseSteered = (int)_gps.MagneticHeading;
			logbookEntry.SpeedOverGround = _gps.SpeedOverGround;
			logbookEntry.Log = _gps.TotalLog;
			logbookEntry.BoatSpeed = _gps.BoatSpeed;
			logbookEntry.WindSpeedApparent = _gps.WindSpeedApparent;
			logbookEntry.WindSpeedTrue = _gps.WindSpeedTrue;
			logbookEntry.Comments = comments;
			// If Save throws, the entry is dropped without a message and the list is not changed;
			// the last-entry values above have already moved to this fix.
			try
			{
				logbookEntry.Save();
				// Adding to the passage's collection makes the next chart redraw include this
				// position in the track.
				_passage.LogbookEntries.Add(logbookEntry);			// make entry available to chart redraw routine
			}
			catch
			{
				return;
			}
			
			// Same layout as ShowEntries, with the Id last for Goto, Previous and Next.
			string[] items = new string[7] {
				logbookEntry.DateTime.ToShortTimeString(), 
				logbookEntry.Log.ToString("0.0"), 
				logbookEntry.CourseMadeGood.ToString("000"), 
				logbookEntry.SpeedOverGround.ToString("0.0"),
				logbookEntry.Position.ToString(), 
				logbookEntry.Comments, 
				logbookEntry.Id.ToString()
				};
			
			// add listbox entry, and select it
			ListViewItem item = new ListViewItem(items);
			lvwLogbookEntries.Items.Add(item);
			// Selecting the new row raises the list's selection handler, which shows Goto and
			// Delete.
			item.Selected = true;
		}
 
		/// <summary>
		/// Called when the receiver stops. It marshals to the control's thread, removes the ownship
		/// marker and unchecks the box, which ends automatic entries.
		/// </summary>
		private void _gps_Closed(object sender, System.EventArgs e)
		{
			if (InvokeRequired) { Invoke(new EventHandler(_gps_Closed), new object[] { sender, e }); return; }
			chartImage.HideCurrentPosition();
			chkGps.Checked = false;
		}
		
		/// <summary>
		/// Switches to a view. It first sets each toolbar button's visibility for that view, then
		/// handles Delete, height, list loading and the shared passage label per view, and finally
		/// shows only the matching panel or chart.
		/// </summary>
		private void SetView(LogbookView view)
		{
			tbrLogbook.Buttons[(int)ToolbarAction.Find].Visible = (view == LogbookView.Detail);
			tbrLogbook.Buttons[(int)ToolbarAction.Detail].Visible = (view == LogbookView.Chart || view == LogbookView.Entries || view == LogbookView.Costs);
			tbrLogbook.Buttons[(int)ToolbarAction.Entries].Visible = (view == LogbookView.Chart || view == LogbookView.Detail || view == LogbookView.Costs);
			tbrLogbook.Buttons[(int)ToolbarAction.Costs].Visible = (view == LogbookView.Detail || view == LogbookView.Chart || view == LogbookView.Entries);
			// Previous and Next show only for a stored entry that has a row before or after it.
			// These conditions read SelectedIndices[0] only after the view and Id tests pass, so
			// entering Entry view for a stored entry expects a row of lvwLogbookEntries to be
			// selected.
			tbrLogbook.Buttons[(int)ToolbarAction.Previous].Visible = (view == LogbookView.Entry && _logbookEntry.Id != -1 && lvwLogbookEntries.SelectedIndices[0] > 0);
			tbrLogbook.Buttons[(int)ToolbarAction.Next].Visible = (view == LogbookView.Entry && _logbookEntry.Id != -1 && lvwLogbookEntries.SelectedIndices[0] < lvwLogbookEntries.Items.Count - 1);
			// Goto shows only in a list view that has a selected row.
			tbrLogbook.Buttons[(int)ToolbarAction.Goto].Visible = ((view == LogbookView.Passages && lvwPassages.SelectedIndices.Count != 0) ||
																((view == LogbookView.Entries && lvwLogbookEntries.SelectedIndices.Count != 0) ||
																((view == LogbookView.Costs && lvwCosts.SelectedIndices.Count != 0))));
			tbrLogbook.Buttons[(int)ToolbarAction.Chart].Visible = (view == LogbookView.Detail || view == LogbookView.Entries || view == LogbookView.Costs);
			// New is hidden where a new record makes no sense: in the passage detail and on the
			// chart.
			tbrLogbook.Buttons[(int)ToolbarAction.New].Visible = (view != LogbookView.Detail && view != LogbookView.Chart);
			tbrLogbook.Buttons[(int)ToolbarAction.Save].Visible = (view == LogbookView.Detail || view == LogbookView.Entry || view == LogbookView.Cost);
			tbrLogbook.Buttons[(int)ToolbarAction.Close].Visible = (view == LogbookView.Entry || view == LogbookView.Cost);
			tbrLogbook.Buttons[(int)ToolbarAction.ShowPoints].Visible = (view == LogbookView.Chart);
			tbrLogbook.Buttons[(int)ToolbarAction.Zoom].Visible = (view == LogbookView.Chart);
			
			switch (view)
			{
				case LogbookView.Passages:
					tbrLogbook.Buttons[(int)ToolbarAction.Delete].Visible = !(lvwPassages.SelectedIndices.Count == 0);
					break;
				case LogbookView.Detail:
					// Each view sizes the control to its panel, which is 268 for most and 360 for
					// the entry panel; the Chart case and the default use 268 directly.
					this.Height = pnlDetail.Height;
					// A passage can be deleted only once it has been stored, meaning its Id is
					// greater than 0.
					tbrLogbook.Buttons[(int)ToolbarAction.Delete].Visible = (_passage.Id > 0);
					break;
				case LogbookView.Chart:
					this.Height = 268;
					tbrLogbook.Buttons[(int)ToolbarAction.Delete].Visible = false;
					break;
				case LogbookView.Entries:
					// Loads the list only if it is empty, so lists changed in place by SaveEntry,
					// DeleteEntry or _gps_Fix are kept.
					ShowEntries();	
					// There is only one passage description label, and a control has one parent,
					// so it is moved onto whichever entry or expense panel is about to show.
					lblPassageDescription.Parent = pnlEntries;				
					this.Height = pnlEntries.Height;
					tbrLogbook.Buttons[(int)ToolbarAction.Delete].Visible = !(lvwLogbookEntries.SelectedIndices.Count == 0);
					break;
				case LogbookView.Entry:
					lblPassageDescription.Parent = pnlEntry;
					this.Height = pnlEntry.Height;
					tbrLogbook.Buttons[(int)ToolbarAction.Delete].Visible = (_logbookEntry.Id > 0);
					break;
				case LogbookView.Costs:
					ShowCosts();
					lblPassageDescription.Parent = pnlCosts;
					this.Height = pnlCosts.Height;
					tbrLogbook.Buttons[(int)ToolbarAction.Delete].Visible = !(lvwCosts.SelectedIndices.Count == 0);
					break;
				case LogbookView.Cost:
					lblPassageDescription.Parent = pnlCost;
					this.Height = pnlCost.Height;
					tbrLogbook.Buttons[(int)ToolbarAction.Delete].Visible = (_cost.Id > 0);
					break;
				default:
					this.Height = 268;
					tbrLogbook.Buttons[(int)ToolbarAction.Delete].Visible = false;
					break;
			}
									
			pnlPassages.Visible = (view == LogbookView.Passages);
			pnlDetail.Visible = (view == LogbookView.Detail);
			chartImage.Visible = (view == LogbookView.Chart);
			pnlEntries.Visible = (view == LogbookView.Entries);
			pnlEntry.Visible = (view == LogbookView.Entry);
			pnlCosts.Visible = (view == LogbookView.Costs);
			pnlCost.Visible = (view == LogbookView.Cost);
			// Scrolling is set up for whichever surface is now visible, and the parent's input
			// panel is turned off.
			Parent.SetupScrollBar(true);										// support scrolling of image			
			Parent.InputPanel.Enabled = false;
		}
		
		/// <summary>
		/// Fills lvwLogbookEntries from _passage.LogbookEntries and sets the passage label. It does
		/// nothing while the list has items, which ShowDetail clears when it loads another passage.
		/// </summary>
		private void ShowEntries()
		{
			if (lvwLogbookEntries.Items.Count > 0) return;
			
			lblPassageDescription.Text = _passage.Description;

			lvwLogbookEntries.BeginUpdate();
			lvwLogbookEntries.Items.Clear();
			foreach (LogbookEntry entry in _passage.LogbookEntries)
			{
				string position = string.Empty;
				// Entries without coordinates show their text description in the Position column.
				if (entry.Position == null)
				{
					position = entry.PositionDescription;
				}
				else
				{
					position = entry.Position.ToString();
				}
				string[] items = new string[7] {
					entry.DateTime.ToShortTimeString(), 
					entry.Log.ToString("0.0"), 
					entry.CourseMadeGood.ToString("000"), 
					entry.SpeedOverGround.ToString("0.0"),
					position, 
					entry.Comments, 
					entry.Id.ToString()
					};
				ListViewItem item = new ListViewItem(items);
				lvwLogbookEntries.Items.Add(item);
			}
			lvwLogbookEntries.EndUpdate();
		}
		
		/// <summary>
		/// Loads the entry with the given id into the entry inputs and shows the entry panel;
		/// ShowEntry(-1) gives a blank entry with Id -1.
		/// </summary>
		public void ShowEntry(int id)
		{
			Cursor.Current = Cursors.WaitCursor;
						
			_logbookEntry = new LogbookEntry(id);

			lblPassageDescription.Text = _passage.Description;
			// Both pickers get the same value; one shows its date and the other its hours and
			// minutes, and SaveEntry joins them again.
			dteEntryDate.Value = _logbookEntry.DateTime;
			dteEntryTime.Value = _logbookEntry.DateTime;
			txtLog.NumericValue = _logbookEntry.Log;
			txtCourseSteered.NumericValue = _logbookEntry.CourseSteered;
			txtCourseMadeGood.NumericValue = _logbookEntry.CourseMadeGood;
			txtSpeedOverGround.NumericValue = _logbookEntry.SpeedOverGround;
			txtBoatSpeed.NumericValue = _logbookEntry.BoatSpeed;
			txtWindSpeedTrue.NumericValue = _logbookEntry.WindSpeedTrue;
			txtWindSpeedApparent.NumericValue = _logbookEntry.WindSpeedApparent;
			txtPosition.Text = _logbookEntry.PositionDescription;
			// With no coordinates both position editors are cleared, so SaveEntry stores no
			// position unless the user enters both parts.
			if (_logbookEntry.Position == null)
			{
				posLatitude.Clear();
				posLongitude.Clear();
			}
			else
			{
				posLatitude.Value = _logbookEntry.Position.Latitude;
				posLongitude.Value = _logbookEntry.Position.Longitude;
			}
			txtWeather.Text = _logbookEntry.Weather;
			chkEngine.Checked = _logbookEntry.Engine;
			txtEntryComments.Text = _logbookEntry.Comments;
			
			SetView(LogbookView.Entry);	
			
			Cursor.Current = Cursors.Default;
		}	

		/// <summary>
		/// Fills lvwCosts from _passage.Costs and sets the passage label. Like ShowEntries, it does
		/// nothing while the list has items.
		/// </summary>
		private void ShowCosts()
		{
			if (lvwCosts.Items.Count > 0) return;
			
			lblPassageDescription.Text = _passage.Description;

			lvwCosts.BeginUpdate();
			lvwCosts.Items.Clear();
			foreach (Cost cost in _passage.Costs)
			{
				// Order matches the four columns added in the constructor; the total is shown with
				// two decimals, for example 12.5 as 12.50.
				string[] items = new string[4] {
					cost.Description, 
					cost.TotalCost.ToString("n2"), 
					cost.CostCategoryDescription, 
					cost.Id.ToString()
					};
				ListViewItem item = new ListViewItem(items);
				lvwCosts.Items.Add(item);
			}
			lvwCosts.EndUpdate();
		}
		
		/// <summary>
		/// Loads the expense with the given id into the cost inputs and shows the cost panel;
		/// ShowCost(-1) gives a blank expense with Id -1.
		/// </summary>
		public void ShowCost(int id)
		{
			Cursor.Current = Cursors.WaitCursor;
						
			_cost = new Cost(id);

			lblPassageDescription.Text = _passage.Description;
			dteCostDate.Value = _cost.Date;
			txtCostDescription.Text = _cost.Description;
			// The combo values are category Ids, as loaded in the constructor.
			cboCostCategory.SelectedValue = _cost.CostCategoryId;
			txtUnitCost.NumericValue = _cost.UnitCost;
			txtQuantity.NumericValue = _cost.Quantity;
			// Total cost is copied from the loaded expense; the read-only box is not changed by
			// edits to unit cost or quantity here.
			txtTotalCost.NumericValue = _cost.TotalCost;
			
			SetView(LogbookView.Cost);	
			
			Cursor.Current = Cursors.Default;
		}	

		#region Save
		/// <summary>
		/// Validates the passage inputs, copies them onto _passage, saves it and updates
		/// lvwPassages. It returns false on any failed check or on an ApplicationException, and
		/// every failure path resets the cursor before its message.
		/// </summary>
		private bool SavePassage()
		{
			Cursor.Current = Cursors.WaitCursor;
			
			// Read before Save, so the list step below chooses insert or refresh from the
			// passage's state before saving.
			bool isNew = (_passage.Id == -1);

			// validate
			try
			{
				// The first failing Validate throws ValidationException, so only the first problem
				// is reported.
				txtDescription.Validate();
				txtEngineStart.Validate();
				txtEngineEnd.Validate();
				txtEngineTrip.Validate();
			}
			catch (ValidationException e)
			{
				Cursor.Current = Cursors.Default;
				MessageBox.Show(e.Message, Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				return false;
			}
			// Equal dates pass, so a passage may start and end on the same day.
			if (dteStartDate.Value > dteEndDate.Value)
			{
				Cursor.Current = Cursors.Default;
				MessageBox.Show("Start date must be less than or equal to end date.", Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				return false;
			}
			// Port ids are set by cmdFrom_Click and cmdTo_Click; an id of 0 or less means no port
			// has been chosen.
			if (_passage.FromPortId <= 0)
			{
				Cursor.Current = Cursors.Default;
				MessageBox.Show("From port must be selected.", Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				return false;
			}
			if (_passage.ToPortId <= 0)
			{
				Cursor.Current = Cursors.Default;
				MessageBox.Show("To port must be selected.", Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				return false;
			}
			// Start may exceed end only while end is 0 or blank. For example, start 120 with end 0
			// passes, but start 120 with end 110 is rejected.
			if (txtEngineStart.NumericValue > txtEngineEnd.NumericValue && txtEngineEnd.NumericValue > 0)
			{
				Cursor.Current = Cursors.Default;
				MessageBox.Show("Start engine hours must be less than or equal to end engine hours.", Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				return false;
			}
			
			// save data
			_passage.Description = txtDescription.Text;
			// Only start and end engine hours are copied onto the passage here.
			_passage.StartDate = dteStartDate.Value;
			_passage.EndDate = dteEndDate.Value;
			_passage.EngineHoursStart = txtEngineStart.NumericValue;
			_passage.EngineHoursEnd = txtEngineEnd.NumericValue;
			_passage.Comments = txtComments.Text;
			// Only ApplicationException is caught; any other exception from Save leaves this
			// method.
			try
			{
				_passage.Save();
			}
			catch (ApplicationException ex)
			{
				Cursor.Current = Cursors.Default;
				MessageBox.Show(ex.Message, Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				return false;
			}
			
			// display results of save
			if (isNew)
			{
				// add item to list view and select it
				ListViewItem lviPassage = new ListViewItem(_passage.Description);
				// The new row gets empty Duration and Distance columns and the hidden Id last, and
				// it is inserted at the top of the list.
				lviPassage.SubItems.Add(_passage.StartDate.ToShortDateString());
				lviPassage.SubItems.Add(txtFrom.Text);
				lviPassage.SubItems.Add(txtTo.Text);
				lviPassage.SubItems.Add(string.Empty);
				lviPassage.SubItems.Add(string.Empty);
				lviPassage.SubItems.Add(_passage.Id.ToString());
				lvwPassages.Items.Insert(0, lviPassage);
				lviPassage.Selected = true;
				// A stored passage can now be deleted.
				tbrLogbook.Buttons[(int)ToolbarAction.Delete].Visible = true;
			}
			else
			{
				// refresh item in view
				ListViewItem lviPassage = lvwPassages.Items[lvwPassages.SelectedIndices[0]];
				// An existing passage is reached through Goto on the passages list, so the row
				// still selected there is the one refreshed. Duration and Distance are left as
				// they were.
				lviPassage.Text = _passage.Description;
				lviPassage.SubItems[1].Text = _passage.StartDate.ToShortDateString();
				lviPassage.SubItems[2].Text = txtFrom.Text;
				lviPassage.SubItems[3].Text = txtTo.Text;
			}
			
			Cursor.Current = Cursors.Default;
			return true;
		}
			
		/// <summary>
		/// Asks for confirmation, with Cancel as the default button, then deletes the loaded
		/// passage. On success it removes the row selected in lvwPassages, which is the row opened
		/// with Goto, and returns to the list.
		/// </summary>
		private void DeletePassage()
		{
			// user confirmation
			if (MessageBox.Show("Are you sure you want to delete this passage and all associated logbook entries?", Application.Title, 
				MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
				return;
			
			Cursor.Current = Cursors.WaitCursor;
			
			// On ApplicationException the message is shown and the list keeps the row.
			try
			{
				_passage.Delete();
			}
			catch (ApplicationException ex)
			{
				Cursor.Current = Cursors.Default;
				MessageBox.Show(ex.Message, Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				return;
			}

			lvwPassages.Items.Remove(lvwPassages.Items[lvwPassages.SelectedIndices[0]]);
			SetView(LogbookView.Passages);

			Cursor.Current = Cursors.Default;
		}
		
		/// <summary>
		/// Validates the entry inputs, copies them onto _logbookEntry for the loaded passage,
		/// saves, and either appends a new row or refreshes the selected one before returning to
		/// the entries list. A failed check or an ApplicationException from Save shows a message
		/// and stays in the entry panel.
		/// </summary>
		private void SaveEntry()
		{
			Cursor.Current = Cursors.WaitCursor;
			
			// Read before Save so the list step below knows whether this was a new entry.
			bool isNew = (_logbookEntry.Id == -1);

			// validate
			try
			{
				txtLog.Validate();
				txtCourseMadeGood.Validate();
				txtCourseSteered.Validate();
				txtSpeedOverGround.Validate();
				txtBoatSpeed.Validate();
				txtWindSpeedTrue.Validate();
				txtWindSpeedApparent.Validate();
				txtPosition.Validate();
				posLatitude.Validate();
				posLongitude.Validate();
				txtWeather.Validate();
				txtEntryComments.Validate();
			}
			catch (ValidationException e)
			{
				Cursor.Current = Cursors.Default;
				MessageBox.Show(e.Message, Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				return;
			}
			
			// save data
			_logbookEntry.PassageId = _passage.Id;
			// Joins the two pickers: a date picker set to a given day and a time picker at 14:30
			// give that day at 14:30.
			_logbookEntry.DateTime = dteEntryDate.Value.Date + dteEntryTime.Value.TimeOfDay;
			_logbookEntry.Log = txtLog.NumericValue;
			_logbookEntry.CourseMadeGood = (int)txtCourseMadeGood.NumericValue;
			_logbookEntry.CourseSteered = (int)txtCourseSteered.NumericValue;
			_logbookEntry.SpeedOverGround = txtSpeedOverGround.NumericValue;
			_logbookEntry.BoatSpeed = txtBoatSpeed.NumericValue;
			_logbookEntry.WindSpeedTrue = txtWindSpeedTrue.NumericValue;
			_logbookEntry.WindSpeedApparent = txtWindSpeedApparent.NumericValue;
			_logbookEntry.PositionDescription = txtPosition.Text;
			// A position needs both latitude and longitude; if either is empty, only the text
			// description is kept.
			if (posLatitude.IsNull || posLongitude.IsNull)
			{
				_logbookEntry.Position = null;
			}
			else
			{
				_logbookEntry.Position = new Ixrinex.Gps.Position(posLatitude.Value, posLongitude.Value);
			}
			_logbookEntry.Weather = txtWeather.Text;
			_logbookEntry.Engine = chkEngine.Checked;
			_logbookEntry.Comments = txtEntryComments.Text;
			try
			{
				_logbookEntry.Save();
			}
			catch (ApplicationException ex)
			{
				Cursor.Current = Cursors.Default;
				MessageBox.Show(ex.Message, Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				return;
			}
			
			// display results of save
			if (isNew)
			{
				// add item to list view and select it
				ListViewItem lviEntry = new ListViewItem(_logbookEntry.DateTime.ToShortTimeString());
				// Columns follow the constructor's order, with Position falling back to the text
				// description and the Id last.
				lviEntry.SubItems.Add(_logbookEntry.Log.ToString("0.0"));
				lviEntry.SubItems.Add(_logbookEntry.CourseMadeGood.ToString("000"));
				lviEntry.SubItems.Add(_logbookEntry.SpeedOverGround.ToString("0.0"));
				if (_logbookEntry.Position == null)
				{
					lviEntry.SubItems.Add(_logbookEntry.PositionDescription);
				}
				else
				{
					lviEntry.SubItems.Add(_logbookEntry.Position.ToString());
				}
				lviEntry.SubItems.Add(_logbookEntry.Comments);
				lviEntry.SubItems.Add(_logbookEntry.Id.ToString());
				// New entries go to the end of the list.
				lvwLogbookEntries.Items.Add(lviEntry);
				lviEntry.Selected = true;
			}
			else
			{
				// refresh item in view
				ListViewItem lviEntry = lvwLogbookEntries.Items[lvwLogbookEntries.SelectedIndices[0]];
				// An existing entry is reached through Goto, Previous or Next, each of which
				// leaves its row selected, so that row is the one refreshed.
				lviEntry.Text = _logbookEntry.DateTime.ToShortTimeString();
				lviEntry.SubItems[1].Text = _logbookEntry.Log.ToString("0.0");
				lviEntry.SubItems[2].Text = _logbookEntry.CourseMadeGood.ToString("000");
				lviEntry.SubItems[3].Text = _logbookEntry.SpeedOverGround.ToString("0.0");
				if (_logbookEntry.Position == null)
				{
					lviEntry.SubItems[4].Text = _logbookEntry.PositionDescription;
				}
				else
				{
					lviEntry.SubItems[4].Text = _logbookEntry.Position.ToString();
				}
				lviEntry.SubItems[5].Text = _logbookEntry.Comments;
			}
			
			// The list now has rows, so ShowEntries inside SetView keeps them instead of
			// reloading.
			SetView(LogbookView.Entries);		
			
			Cursor.Current = Cursors.Default;
		}
			
		/// <summary>
		/// Deletes one logbook entry after confirmation and, on success, removes the selected row
		/// and returns to the entries list.
		/// </summary>
		private void DeleteEntry()
		{
			// Have to handle two cases for deletes. Case #1: user has clicked on "delete" in logbook entries view; in this
			// case, a logbook entry must be selected in the list view. Case #2: user has clicked on "delete" from within the
			// logbook entry detail view; in this case, the logbook entry is already loaded.
			if (pnlEntries.Visible)
			{
				if (lvwLogbookEntries.SelectedIndices.Count == 0)
				{
					MessageBox.Show("A logbook entry must be selected.", Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
					return;
				}
				// select log entry
				ListViewItem item = lvwLogbookEntries.Items[lvwLogbookEntries.SelectedIndices[0]];
				// The id is read from the hidden last column and the full entry is loaded before
				// deleting.
				_logbookEntry = new LogbookEntry(int.Parse(item.SubItems[item.SubItems.Count - 1].Text));
			}
			
			// user confirmation
			if (MessageBox.Show("Are you sure you want to delete this logbook entry?", Application.Title, 
				MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
				return;
			
			Cursor.Current = Cursors.WaitCursor;
			
			try
			{
				// An ApplicationException is shown and the list is left unchanged.
				_logbookEntry.Delete();
			}
			catch (ApplicationException ex)
			{
				Cursor.Current = Cursors.Default;
				MessageBox.Show(ex.Message, Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				return;
			}

			// In both cases the selected row is removed: the one chosen in the list, or the one
			// selected when the entry panel was opened.
			lvwLogbookEntries.Items.Remove(lvwLogbookEntries.Items[lvwLogbookEntries.SelectedIndices[0]]);
			SetView(LogbookView.Entries);

			Cursor.Current = Cursors.Default;
		}
		
		/// <summary>
		/// Validates the expense inputs, copies them onto _cost for the loaded passage, saves, and
		/// either appends a new row or refreshes the selected one before returning to the expenses
		/// list. Total cost is not assigned here; the list shows whatever _cost reports after Save.
		/// </summary>
		private void SaveCost()
		{
			Cursor.Current = Cursors.WaitCursor;
			
			bool isNew = (_cost.Id == -1);

			// validate
			try
			{
				txtCostDescription.Validate();
				cboCostCategory.Validate();
				txtUnitCost.Validate();
				txtQuantity.Validate();
			}
			catch (ValidationException e)
			{
				Cursor.Current = Cursors.Default;
				MessageBox.Show(e.Message, Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				return;
			}
			
			// save data
			_cost.PassageId = _passage.Id;
			// Only the date part is stored, so an expense carries no time of day.
			_cost.Date = dteCostDate.Value.Date;
			_cost.Description = txtCostDescription.Text;
			// The category value is the Id loaded from CostCategory; IsMandatory together
			// with Validate requires a selection.
			_cost.CostCategoryId = cboCostCategory.SelectedValue;
			_cost.CostCategoryDescription = cboCostCategory.SelectedText;
			_cost.UnitCost = txtUnitCost.NumericValue;
			_cost.Quantity = txtQuantity.NumericValue;
			try
			{
				// An ApplicationException is shown and the view stays on the cost panel.
				_cost.Save();
			}
			catch (ApplicationException ex)
			{
				Cursor.Current = Cursors.Default;
				MessageBox.Show(ex.Message, Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				return;
			}
			
			// display results of save
			if (isNew)
			{
				// add item to list view and select it
				ListViewItem lviCost = new ListViewItem(_cost.Description);
				// Columns follow the constructor's order, with the hidden Id last.
				lviCost.SubItems.Add(_cost.TotalCost.ToString("n2"));
				lviCost.SubItems.Add(_cost.CostCategoryDescription);
				lviCost.SubItems.Add(_cost.Id.ToString());
				lvwCosts.Items.Add(lviCost);
				lviCost.Selected = true;
			}
			else
			{
				// refresh item in view
				ListViewItem lviCost = lvwCosts.Items[lvwCosts.SelectedIndices[0]];
				lviCost.Text = _cost.Description;
				lviCost.SubItems[1].Text = _cost.TotalCost.ToString("n2");
				lviCost.SubItems[2].Text = _cost.CostCategoryDescription;
			}
			
			// The list now has rows, so ShowCosts inside SetView keeps them instead of reloading.
			SetView(LogbookView.Costs);		
			
			Cursor.Current = Cursors.Default;
		}
			
		/// <summary>
		/// Deletes one expense after confirmation. From the list it first loads the selected
		/// expense by its hidden id; from the cost panel it uses the expense already loaded.
		/// </summary>
		private void DeleteCost()
		{
			// Have to handle two cases for deletes. Case #1: user has clicked on "delete" in cost view; in this
			// case, a cost must be selected in the list view. Case #2: user has clicked on "delete" from within the
			// cost detail view; in this case, the cost is already loaded.
			if (pnlCosts.Visible)
			{
				if (lvwCosts.SelectedIndices.Count == 0)
				{
					MessageBox.Show("A cost must be selected.", Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
					return;
				}
				// select cost entry
				ListViewItem item = lvwCosts.Items[lvwCosts.SelectedIndices[0]];
				// Loads the full expense by the id in the hidden last column before deleting.
				_cost = new Cost(int.Parse(item.SubItems[item.SubItems.Count - 1].Text));
			}
			
			// user confirmation
			if (MessageBox.Show("Are you sure you want to delete this cost?", Application.Title, 
				MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
				return;
			
			Cursor.Current = Cursors.WaitCursor;
			
			try
			{
				_cost.Delete();
			}
			catch (ApplicationException ex)
			{
				Cursor.Current = Cursors.Default;
				MessageBox.Show(ex.Message, Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				return;
			}

			// In both cases the selected row is removed: the one chosen in the list, or the one
			// opened with Goto.
			lvwCosts.Items.Remove(lvwCosts.Items[lvwCosts.SelectedIndices[0]]);
			SetView(LogbookView.Costs);

			Cursor.Current = Cursors.Default;
		}
		#endregion
	}
}
