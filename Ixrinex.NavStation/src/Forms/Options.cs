/*
 * Shows and edits the application settings on a six-tab form with General, Tides, GPS, NMEA,
 * Planner and Logbook pages. The constructor builds the designer controls, then the Brarira combo
 * boxes, text boxes and group boxes in InitializeNonDesigner, then fills the combo lists.
 * Options_Load then copies each value from Settings into its control. Closing the form runs
 * Validate for each tab index and cancels the close on the first failure; otherwise it writes
 * every control back to Settings and calls Settings.Save. The NMEA check boxes share one handler
 * that keeps the All box in step with the individual sentences, and their state moves to and from
 * Settings as a Hashtable keyed by box text.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using Brarira.Framework;
using Brarira.Windows.Forms;

using Ixrinex.NavStation;

namespace Ixrinex.NavStation.Forms
{
	/// <summary>
	/// Options screen.
	/// </summary>
	public class Options : Form
	{
		#region Component Designer generated code
		/// <summary>
		/// Page order matters: Validate switches on the tab index, where 1 is Tides, 2 is GPS, 3 is
		/// NMEA and 5 is Logbook, following the order the pages are added in InitializeComponent.
		/// </summary>
		private System.Windows.Forms.TabControl tabOptions;
		private System.Windows.Forms.TabPage tabOptionGeneral;
		private System.Windows.Forms.TabPage tabOptionTide;
		private System.Windows.Forms.TabPage tabOptionGPS;
		private System.Windows.Forms.TabPage tabOptionNmea;
		private System.Windows.Forms.TabPage tabOptionPlanner;
		private System.Windows.Forms.TabPage tabOptionLogbook;
		/// <summary>
		/// Created in InitializeNonDesigner rather than InitializeComponent, like every
		/// Brarira-typed field here; it holds the three position-format radio buttons.
		/// </summary>
		private Brarira.Windows.Forms.GroupBox grpPositionFormat;
		/// <summary>
		/// Option 1 is degrees decimal minutes, 2 is degrees minutes seconds and 3 is decimal
		/// degrees; Options_Load and Options_Closing map them to Position.Format in that order.
		/// </summary>
		private System.Windows.Forms.RadioButton optPositionFormat3;
		private System.Windows.Forms.RadioButton optPositionFormat2;
		private System.Windows.Forms.RadioButton optPositionFormat1;
		private System.Windows.Forms.CheckBox chkRequiredDepth;
		private System.Windows.Forms.CheckBox chkNoDST;
		private Brarira.Windows.Forms.ComboBox cboHeightUnits;
		private Brarira.Windows.Forms.ComboBox cboInterval;
		private Brarira.Windows.Forms.ComboBox cboStartup;
		private System.Windows.Forms.Label lblUnits;
		private System.Windows.Forms.CheckBox chkSystemTime;
		private Brarira.Windows.Forms.TextBox txtCommPort;
		private System.Windows.Forms.CheckBox chkWriteNmea;
		private Brarira.Windows.Forms.ComboBox cboGpsType;
		private System.Windows.Forms.CheckBox chkEmulation;
		private Brarira.Windows.Forms.TextBox txtGpsInterval;
		private System.Windows.Forms.Label lblLogbookTitle;
		private System.Windows.Forms.Label lblStartup;
		private System.Windows.Forms.Label lblReadInterval;
		private System.Windows.Forms.Label lblComPort;
		private System.Windows.Forms.Label lblGPS;
		private System.Windows.Forms.Label lblGeneralTitle;
		private System.Windows.Forms.Label lblTidesTitle;
		private System.Windows.Forms.Label lblDST;
		private System.Windows.Forms.Label lblReqdDepth;
		private System.Windows.Forms.Label lblGPSTitle;
		private System.Windows.Forms.Label lblSecs;
		private Brarira.Windows.Forms.GroupBox grpLogbook;
		private System.Windows.Forms.Label lblPlannerTitle;
		private System.Windows.Forms.Label lblLogMinFrequency;
		private System.Windows.Forms.Label lblLogMaxFrequency;
		private System.Windows.Forms.Label lblLogCmgChange;
		private System.Windows.Forms.Label lblLogSogChange;
		private Brarira.Windows.Forms.TextBox txtLogCmgChange;
		private Brarira.Windows.Forms.TextBox txtLogSogChange;
		private Brarira.Windows.Forms.TextBox txtLogMinFrequency;
		private Brarira.Windows.Forms.TextBox txtLogMaxFrequency;
		private System.Windows.Forms.Label lblKnots;
		private System.Windows.Forms.Label lblDegrees;
		private System.Windows.Forms.Label lblMinMinutes;
		private System.Windows.Forms.Label lblMaxMinutes;
		private System.Windows.Forms.CheckBox chkXTE;
		private System.Windows.Forms.CheckBox chkRMC;
		private System.Windows.Forms.CheckBox chkRMB;
		private System.Windows.Forms.CheckBox chkGSV;
		private System.Windows.Forms.CheckBox chkGLL;
		private System.Windows.Forms.CheckBox chkGGA;
		private System.Windows.Forms.CheckBox chkBWC;
		private System.Windows.Forms.CheckBox chkBOD;
		/// <summary>
		/// After chkNmea_CheckStateChanged settles, this box is checked exactly when no individual
		/// sentence box is checked.
		/// </summary>
		private System.Windows.Forms.CheckBox chkAll;
		private System.Windows.Forms.Label lblNmeaInstruction2;
		private System.Windows.Forms.Label lblNmeaInstruction1;
		private System.Windows.Forms.Label lblNmeaTitle;
		private System.Windows.Forms.MainMenu mnuMain;
		private Microsoft.WindowsCE.Forms.InputPanel inputPanel;
		private System.Windows.Forms.Label lblPlannerInfo;
		private System.Windows.Forms.Label lblInterval;
		private System.Windows.Forms.Label lblDatabaseCaption;
		private System.Windows.Forms.Label lblDatabase;
		private System.Windows.Forms.CheckBox chkVLW;
		private System.Windows.Forms.CheckBox chkVHW;
		private System.Windows.Forms.CheckBox chkHDM;
		private System.Windows.Forms.CheckBox chkVWR;
		private System.Windows.Forms.CheckBox chkMWV;
		private System.Windows.Forms.CheckBox chkDBT;
		#endregion

		/// <summary>
		/// Designer constructor.
		/// </summary>
		public Options()
		{
			// Required for Windows Form Designer support
			InitializeComponent();
			// Must follow InitializeComponent, because it parents controls to the tab pages and
			// adds labels that InitializeComponent creates. It must also come before the Items.Add
			// calls below, because the combo boxes do not exist until it runs.
			InitializeNonDesigner();

			tabOptions.SelectedIndex = 0;
			// Default choice that stays in place when Options_Load finds a Settings.PositionFormat
			// matching none of its three cases.
			this.optPositionFormat1.Checked = true;

			// Each item value is the Function value, which Options_Load and
			// Options_Closing read and write.
			cboStartup.Items.Add(new ComboItem(
				(int)Function.Ports, Function.Ports.ToString()));
			cboStartup.Items.Add(new ComboItem(
				(int)Function.Charts, Function.Charts.ToString()));
			cboStartup.Items.Add(new ComboItem(
				(int)Function.Tides, Function.Tides.ToString()));
			cboStartup.Items.Add(new ComboItem(
				(int)Function.Planner, Function.Planner.ToString()));
			cboStartup.Items.Add(new ComboItem(
				(int)Function.Logbook, Function.Logbook.ToString()));
			cboStartup.Items.Add(new ComboItem(
				(int)Function.Gps, Function.Gps.ToString()));
			cboStartup.Items.Add(new ComboItem(
				(int)Function.Select, Function.Select.ToString()));

			// Each value is the lower-case first letter of its text. Options_Closing saves that
			// letter from Text, and Options_Load selects by the first character of
			// Settings.HeightUnits, so choosing "Metres" saves "m" and a saved "m" selects 'm'
			// again.
			cboHeightUnits.Items.Add(new ComboItem(
				'p', "Port units"));
			cboHeightUnits.Items.Add(new ComboItem(
				'm', "Metres"));
			cboHeightUnits.Items.Add(new ComboItem(
				'f', "Feet"));

			// Values 1 to 5 are multiples of 6 minutes; Options_Load selects by this value but
			// Options_Closing saves from the index.
			cboInterval.Items.Add(new ComboItem(1, "6 minutes"));
			cboInterval.Items.Add(new ComboItem(2, "12 minutes"));
			cboInterval.Items.Add(new ComboItem(3, "18 minutes"));
			cboInterval.Items.Add(new ComboItem(4, "24 minutes"));
			cboInterval.Items.Add(new ComboItem(5, "30 minutes"));

			// Item values are GpsType members as integers, which Options_Closing casts straight
			// back to GpsType.
			cboGpsType.Items.Add(new ComboItem(
				(int)GpsType.Garmin, "Garmin"));
			cboGpsType.Items.Add(new ComboItem(
				(int)GpsType.Tripmate, "Tripmate"));
			cboGpsType.Items.Add(new ComboItem(
				(int)GpsType.Other, "Other"));

			// Let the user know that we are done.
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Initializes designer components. Do not modify.
		/// </summary>
		private void InitializeComponent()
		{
			this.tabOptions = new System.Windows.Forms.TabControl();
			this.tabOptionGeneral = new System.Windows.Forms.TabPage();
			this.lblGeneralTitle = new System.Windows.Forms.Label();
			this.lblStartup = new System.Windows.Forms.Label();
			this.lblDatabaseCaption = new System.Windows.Forms.Label();
			this.lblDatabase = new System.Windows.Forms.Label();
			this.tabOptionTide = new System.Windows.Forms.TabPage();
			this.lblReqdDepth = new System.Windows.Forms.Label();
			this.lblDST = new System.Windows.Forms.Label();
			this.lblTidesTitle = new System.Windows.Forms.Label();
			this.chkRequiredDepth = new System.Windows.Forms.CheckBox();
			this.chkNoDST = new System.Windows.Forms.CheckBox();
			this.lblUnits = new System.Windows.Forms.Label();
			this.lblInterval = new System.Windows.Forms.Label();
			this.tabOptionGPS = new System.Windows.Forms.TabPage();
			this.lblSecs = new System.Windows.Forms.Label();
			this.lblGPSTitle = new System.Windows.Forms.Label();
			this.chkSystemTime = new System.Windows.Forms.CheckBox();
			this.chkWriteNmea = new System.Windows.Forms.CheckBox();
			this.chkEmulation = new System.Windows.Forms.CheckBox();
			this.lblReadInterval = new System.Windows.Forms.Label();
			this.lblComPort = new System.Windows.Forms.Label();
			this.lblGPS = new System.Windows.Forms.Label();
			this.tabOptionNmea = new System.Windows.Forms.TabPage();
			this.lblNmeaTitle = new System.Windows.Forms.Label();
			this.chkXTE = new System.Windows.Forms.CheckBox();
			this.chkRMC = new System.Windows.Forms.CheckBox();
			this.chkRMB = new System.Windows.Forms.CheckBox();
			this.chkGSV = new System.Windows.Forms.CheckBox();
			this.chkGLL = new System.Windows.Forms.CheckBox();
			this.chkGGA = new System.Windows.Forms.CheckBox();
			this.chkBWC = new System.Windows.Forms.CheckBox();
			this.chkBOD = new System.Windows.Forms.CheckBox();
			this.chkAll = new System.Windows.Forms.CheckBox();
			this.lblNmeaInstruction2 = new System.Windows.Forms.Label();
			this.lblNmeaInstruction1 = new System.Windows.Forms.Label();
			this.tabOptionPlanner = new System.Windows.Forms.TabPage();
			this.lblPlannerInfo = new System.Windows.Forms.Label();
			this.lblPlannerTitle = new System.Windows.Forms.Label();
			this.tabOptionLogbook = new System.Windows.Forms.TabPage();
			this.lblLogbookTitle = new System.Windows.Forms.Label();
			this.lblLogMinFrequency = new System.Windows.Forms.Label();
			this.lblLogMaxFrequency = new System.Windows.Forms.Label();
			this.lblLogCmgChange = new System.Windows.Forms.Label();
			this.lblLogSogChange = new System.Windows.Forms.Label();
			this.lblKnots = new System.Windows.Forms.Label();
			this.lblDegrees = new System.Windows.Forms.Label();
			this.lblMinMinutes = new System.Windows.Forms.Label();
			this.lblMaxMinutes = new System.Windows.Forms.Label();
			this.optPositionFormat3 = new System.Windows.Forms.RadioButton();
			this.optPositionFormat2 = new System.Windows.Forms.RadioButton();
			this.optPositionFormat1 = new System.Windows.Forms.RadioButton();
			this.mnuMain = new System.Windows.Forms.MainMenu();
			this.inputPanel = new Microsoft.WindowsCE.Forms.InputPanel();
			this.chkVLW = new System.Windows.Forms.CheckBox();
			this.chkVHW = new System.Windows.Forms.CheckBox();
			this.chkHDM = new System.Windows.Forms.CheckBox();
			this.chkVWR = new System.Windows.Forms.CheckBox();
			this.chkMWV = new System.Windows.Forms.CheckBox();
			this.chkDBT = new System.Windows.Forms.CheckBox();
			// 
			// tabOptions
			// 
			this.tabOptions.Controls.Add(this.tabOptionGeneral);
			this.tabOptions.Controls.Add(this.tabOptionTide);
			this.tabOptions.Controls.Add(this.tabOptionGPS);
			this.tabOptions.Controls.Add(this.tabOptionNmea);
			this.tabOptions.Controls.Add(this.tabOptionPlanner);
			this.tabOptions.Controls.Add(this.tabOptionLogbook);
			this.tabOptions.SelectedIndex = 0;
			this.tabOptions.Size = new System.Drawing.Size(240, 272);
			this.tabOptions.Validating += new System.ComponentModel.CancelEventHandler(this.tabOptions_Validating);
			// 
			// tabOptionGeneral
			// 
			this.tabOptionGeneral.Controls.Add(this.lblGeneralTitle);
			this.tabOptionGeneral.Controls.Add(this.lblStartup);
			this.tabOptionGeneral.Controls.Add(this.lblDatabaseCaption);
			this.tabOptionGeneral.Controls.Add(this.lblDatabase);
			this.tabOptionGeneral.Location = new System.Drawing.Point(4, 4);
			this.tabOptionGeneral.Size = new System.Drawing.Size(232, 246);
			this.tabOptionGeneral.Text = "General";
			this.tabOptionGeneral.Paint += new System.Windows.Forms.PaintEventHandler(this.tabOptions_Paint);
			// 
			// lblGeneralTitle
			// 
			this.lblGeneralTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.lblGeneralTitle.ForeColor = System.Drawing.Color.Navy;
			this.lblGeneralTitle.Location = new System.Drawing.Point(4, 4);
			this.lblGeneralTitle.Size = new System.Drawing.Size(201, 16);
			this.lblGeneralTitle.Text = "Options";
			// 
			// lblStartup
			// 
			this.lblStartup.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblStartup.Location = new System.Drawing.Point(4, 28);
			this.lblStartup.Size = new System.Drawing.Size(76, 20);
			this.lblStartup.Text = "Startup mode:";
			// 
			// lblDatabaseCaption
			// 
			this.lblDatabaseCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblDatabaseCaption.Location = new System.Drawing.Point(4, 144);
			this.lblDatabaseCaption.Size = new System.Drawing.Size(72, 20);
			this.lblDatabaseCaption.Text = "Database:";
			// 
			// lblDatabase
			// 
			this.lblDatabase.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblDatabase.Location = new System.Drawing.Point(4, 164);
			this.lblDatabase.Size = new System.Drawing.Size(232, 60);
			// 
			// tabOptionTide
			// 
			this.tabOptionTide.Controls.Add(this.lblReqdDepth);
			this.tabOptionTide.Controls.Add(this.lblDST);
			this.tabOptionTide.Controls.Add(this.lblTidesTitle);
			this.tabOptionTide.Controls.Add(this.chkRequiredDepth);
			this.tabOptionTide.Controls.Add(this.chkNoDST);
			this.tabOptionTide.Controls.Add(this.lblUnits);
			this.tabOptionTide.Controls.Add(this.lblInterval);
			this.tabOptionTide.Location = new System.Drawing.Point(4, 4);
			this.tabOptionTide.Size = new System.Drawing.Size(232, 246);
			this.tabOptionTide.Text = "Tides";
			this.tabOptionTide.Paint += new System.Windows.Forms.PaintEventHandler(this.tabOptions_Paint);
			// 
			// lblReqdDepth
			// 
			this.lblReqdDepth.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblReqdDepth.Location = new System.Drawing.Point(4, 100);
			this.lblReqdDepth.Size = new System.Drawing.Size(96, 20);
			this.lblReqdDepth.Text = "Show req\'d depth:";
			// 
			// lblDST
			// 
			this.lblDST.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblDST.Location = new System.Drawing.Point(4, 76);
			this.lblDST.Size = new System.Drawing.Size(88, 20);
			this.lblDST.Text = "Don\'t use DST:";
			// 
			// lblTidesTitle
			// 
			this.lblTidesTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.lblTidesTitle.ForeColor = System.Drawing.Color.Navy;
			this.lblTidesTitle.Location = new System.Drawing.Point(4, 4);
			this.lblTidesTitle.Size = new System.Drawing.Size(201, 16);
			this.lblTidesTitle.Text = "Options";
			// 
			// chkRequiredDepth
			// 
			this.chkRequiredDepth.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.chkRequiredDepth.Location = new System.Drawing.Point(104, 100);
			this.chkRequiredDepth.Size = new System.Drawing.Size(16, 20);
			// 
			// chkNoDST
			// 
			this.chkNoDST.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.chkNoDST.Location = new System.Drawing.Point(104, 76);
			this.chkNoDST.Size = new System.Drawing.Size(16, 20);
			// 
			// lblUnits
			// 
			this.lblUnits.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblUnits.Location = new System.Drawing.Point(4, 52);
			this.lblUnits.Size = new System.Drawing.Size(72, 20);
			this.lblUnits.Text = "Units:";
			// 
			// lblInterval
			// 
			this.lblInterval.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblInterval.Location = new System.Drawing.Point(4, 28);
			this.lblInterval.Size = new System.Drawing.Size(72, 20);
			this.lblInterval.Text = "Calc. interval:";
			// 
			// tabOptionGPS
			// 
			this.tabOptionGPS.Controls.Add(this.lblSecs);
			this.tabOptionGPS.Controls.Add(this.lblGPSTitle);
			this.tabOptionGPS.Controls.Add(this.chkSystemTime);
			this.tabOptionGPS.Controls.Add(this.chkWriteNmea);
			this.tabOptionGPS.Controls.Add(this.chkEmulation);
			this.tabOptionGPS.Controls.Add(this.lblReadInterval);
			this.tabOptionGPS.Controls.Add(this.lblComPort);
			this.tabOptionGPS.Controls.Add(this.lblGPS);
			this.tabOptionGPS.Location = new System.Drawing.Point(4, 4);
			this.tabOptionGPS.Size = new System.Drawing.Size(232, 246);
			this.tabOptionGPS.Text = "GPS";
			this.tabOptionGPS.Paint += new System.Windows.Forms.PaintEventHandler(this.tabOptions_Paint);
			// 
			// lblSecs
			// 
			this.lblSecs.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblSecs.Location = new System.Drawing.Point(120, 76);
			this.lblSecs.Size = new System.Drawing.Size(40, 20);
			this.lblSecs.Text = "(secs):";
			// 
			// lblGPSTitle
			// 
			this.lblGPSTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.lblGPSTitle.ForeColor = System.Drawing.Color.Navy;
			this.lblGPSTitle.Location = new System.Drawing.Point(4, 4);
			this.lblGPSTitle.Size = new System.Drawing.Size(201, 16);
			this.lblGPSTitle.Text = "Options";
			// 
			// chkSystemTime
			// 
			this.chkSystemTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.chkSystemTime.Location = new System.Drawing.Point(4, 100);
			this.chkSystemTime.Size = new System.Drawing.Size(125, 17);
			this.chkSystemTime.Text = "Use system time";
			// 
			// chkWriteNmea
			// 
			this.chkWriteNmea.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.chkWriteNmea.Location = new System.Drawing.Point(4, 140);
			this.chkWriteNmea.Size = new System.Drawing.Size(125, 17);
			this.chkWriteNmea.Text = "Write NMEA file";
			// 
			// chkEmulation
			// 
			this.chkEmulation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.chkEmulation.Location = new System.Drawing.Point(4, 120);
			this.chkEmulation.Size = new System.Drawing.Size(125, 17);
			this.chkEmulation.Text = "Emulate GPS from file";
			// 
			// lblReadInterval
			// 
			this.lblReadInterval.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblReadInterval.Location = new System.Drawing.Point(4, 76);
			this.lblReadInterval.Size = new System.Drawing.Size(72, 20);
			this.lblReadInterval.Text = "Read Interval:";
			// 
			// lblComPort
			// 
			this.lblComPort.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblComPort.Location = new System.Drawing.Point(4, 52);
			this.lblComPort.Size = new System.Drawing.Size(72, 20);
			this.lblComPort.Text = "COM Port:";
			// 
			// lblGPS
			// 
			this.lblGPS.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblGPS.Location = new System.Drawing.Point(4, 28);
			this.lblGPS.Size = new System.Drawing.Size(72, 20);
			this.lblGPS.Text = "GPS Type:";
			// 
			// tabOptionNmea
			// 
			this.tabOptionNmea.Controls.Add(this.chkHDM);
			this.tabOptionNmea.Controls.Add(this.chkVWR);
			this.tabOptionNmea.Controls.Add(this.chkMWV);
			this.tabOptionNmea.Controls.Add(this.chkDBT);
			this.tabOptionNmea.Controls.Add(this.chkVLW);
			this.tabOptionNmea.Controls.Add(this.chkVHW);
			this.tabOptionNmea.Controls.Add(this.lblNmeaTitle);
			this.tabOptionNmea.Controls.Add(this.chkXTE);
			this.tabOptionNmea.Controls.Add(this.chkRMC);
			this.tabOptionNmea.Controls.Add(this.chkRMB);
			this.tabOptionNmea.Controls.Add(this.chkGSV);
			this.tabOptionNmea.Controls.Add(this.chkGLL);
			this.tabOptionNmea.Controls.Add(this.chkGGA);
			this.tabOptionNmea.Controls.Add(this.chkBWC);
			this.tabOptionNmea.Controls.Add(this.chkBOD);
			this.tabOptionNmea.Controls.Add(this.chkAll);
			this.tabOptionNmea.Controls.Add(this.lblNmeaInstruction2);
			this.tabOptionNmea.Controls.Add(this.lblNmeaInstruction1);
			this.tabOptionNmea.Location = new System.Drawing.Point(4, 4);
			this.tabOptionNmea.Size = new System.Drawing.Size(232, 246);
			this.tabOptionNmea.Text = "NMEA";
			this.tabOptionNmea.Paint += new System.Windows.Forms.PaintEventHandler(this.tabOptions_Paint);
			// 
			// lblNmeaTitle
			// 
			this.lblNmeaTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.lblNmeaTitle.ForeColor = System.Drawing.Color.Navy;
			this.lblNmeaTitle.Location = new System.Drawing.Point(4, 4);
			this.lblNmeaTitle.Size = new System.Drawing.Size(201, 16);
			this.lblNmeaTitle.Text = "Options";
			// 
			// chkXTE
			// 
			this.chkXTE.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.chkXTE.Location = new System.Drawing.Point(80, 164);
			this.chkXTE.Size = new System.Drawing.Size(68, 16);
			this.chkXTE.Text = "XTE";
			this.chkXTE.CheckStateChanged += new System.EventHandler(this.chkNmea_CheckStateChanged);
			// 
			// chkRMC
			// 
			this.chkRMC.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.chkRMC.Location = new System.Drawing.Point(80, 144);
			this.chkRMC.Size = new System.Drawing.Size(68, 16);
			this.chkRMC.Text = "RMC";
			this.chkRMC.CheckStateChanged += new System.EventHandler(this.chkNmea_CheckStateChanged);
			// 
			// chkRMB
			// 
			this.chkRMB.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.chkRMB.Location = new System.Drawing.Point(80, 124);
			this.chkRMB.Size = new System.Drawing.Size(68, 16);
			this.chkRMB.Text = "RMB";
			this.chkRMB.CheckStateChanged += new System.EventHandler(this.chkNmea_CheckStateChanged);
			// 
			// chkGSV
			// 
			this.chkGSV.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.chkGSV.Location = new System.Drawing.Point(8, 204);
			this.chkGSV.Size = new System.Drawing.Size(68, 16);
			this.chkGSV.Text = "GSV";
			this.chkGSV.CheckStateChanged += new System.EventHandler(this.chkNmea_CheckStateChanged);
			// 
			// chkGLL
			// 
			this.chkGLL.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.chkGLL.Location = new System.Drawing.Point(8, 184);
			this.chkGLL.Size = new System.Drawing.Size(68, 16);
			this.chkGLL.Text = "GLL";
			this.chkGLL.CheckStateChanged += new System.EventHandler(this.chkNmea_CheckStateChanged);
			// 
			// chkGGA
			// 
			this.chkGGA.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.chkGGA.Location = new System.Drawing.Point(8, 164);
			this.chkGGA.Size = new System.Drawing.Size(68, 16);
			this.chkGGA.Text = "GGA";
			this.chkGGA.CheckStateChanged += new System.EventHandler(this.chkNmea_CheckStateChanged);
			// 
			// chkBWC
			// 
			this.chkBWC.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.chkBWC.Location = new System.Drawing.Point(8, 144);
			this.chkBWC.Size = new System.Drawing.Size(68, 16);
			this.chkBWC.Text = "BWC";
			this.chkBWC.CheckStateChanged += new System.EventHandler(this.chkNmea_CheckStateChanged);
			// 
			// chkBOD
			// 
			this.chkBOD.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.chkBOD.Location = new System.Drawing.Point(8, 124);
			this.chkBOD.Size = new System.Drawing.Size(68, 16);
			this.chkBOD.Text = "BOD";
			this.chkBOD.CheckStateChanged += new System.EventHandler(this.chkNmea_CheckStateChanged);
			// 
			// chkAll
			// 
			this.chkAll.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.chkAll.Location = new System.Drawing.Point(8, 104);
			this.chkAll.Size = new System.Drawing.Size(68, 16);
			this.chkAll.Text = "All";
			this.chkAll.CheckStateChanged += new System.EventHandler(this.chkNmea_CheckStateChanged);
			// 
			// lblNmeaInstruction2
			// 
			this.lblNmeaInstruction2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblNmeaInstruction2.Location = new System.Drawing.Point(4, 56);
			this.lblNmeaInstruction2.Size = new System.Drawing.Size(217, 43);
			this.lblNmeaInstruction2.Text = "If you require additional (unlisted) sentences, please contact support@vendor.example.";
			// 
			// lblNmeaInstruction1
			// 
			this.lblNmeaInstruction1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblNmeaInstruction1.Location = new System.Drawing.Point(4, 28);
			this.lblNmeaInstruction1.Size = new System.Drawing.Size(217, 27);
			this.lblNmeaInstruction1.Text = "Select the sentences to include in the NMEA output:";
			// 
			// tabOptionPlanner
			// 
			this.tabOptionPlanner.Controls.Add(this.lblPlannerInfo);
			this.tabOptionPlanner.Controls.Add(this.lblPlannerTitle);
			this.tabOptionPlanner.Location = new System.Drawing.Point(4, 4);
			this.tabOptionPlanner.Size = new System.Drawing.Size(232, 246);
			this.tabOptionPlanner.Text = "Planner";
			this.tabOptionPlanner.Paint += new System.Windows.Forms.PaintEventHandler(this.tabOptions_Paint);
			// 
			// lblPlannerInfo
			// 
			this.lblPlannerInfo.Location = new System.Drawing.Point(4, 28);
			this.lblPlannerInfo.Size = new System.Drawing.Size(200, 40);
			this.lblPlannerInfo.Text = "There are currently no options for the planner module.";
			// 
			// lblPlannerTitle
			// 
			this.lblPlannerTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.lblPlannerTitle.ForeColor = System.Drawing.Color.Navy;
			this.lblPlannerTitle.Location = new System.Drawing.Point(4, 4);
			this.lblPlannerTitle.Size = new System.Drawing.Size(201, 16);
			this.lblPlannerTitle.Text = "Options";
			// 
			// tabOptionLogbook
			// 
			this.tabOptionLogbook.Controls.Add(this.lblLogbookTitle);
			this.tabOptionLogbook.Location = new System.Drawing.Point(4, 4);
			this.tabOptionLogbook.Size = new System.Drawing.Size(232, 246);
			this.tabOptionLogbook.Text = "Logbook";
			this.tabOptionLogbook.Paint += new System.Windows.Forms.PaintEventHandler(this.tabOptions_Paint);
			// 
			// lblLogbookTitle
			// 
			this.lblLogbookTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.lblLogbookTitle.ForeColor = System.Drawing.Color.Navy;
			this.lblLogbookTitle.Location = new System.Drawing.Point(4, 4);
			this.lblLogbookTitle.Size = new System.Drawing.Size(201, 16);
			this.lblLogbookTitle.Text = "Options";
			// 
			// lblLogMinFrequency
			// 
			this.lblLogMinFrequency.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblLogMinFrequency.Location = new System.Drawing.Point(8, 20);
			this.lblLogMinFrequency.Size = new System.Drawing.Size(65, 20);
			this.lblLogMinFrequency.Text = "Min Freq:";
			// 
			// lblLogMaxFrequency
			// 
			this.lblLogMaxFrequency.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblLogMaxFrequency.Location = new System.Drawing.Point(8, 44);
			this.lblLogMaxFrequency.Size = new System.Drawing.Size(65, 20);
			this.lblLogMaxFrequency.Text = "Max Freq:";
			// 
			// lblLogCmgChange
			// 
			this.lblLogCmgChange.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblLogCmgChange.Location = new System.Drawing.Point(8, 68);
			this.lblLogCmgChange.Size = new System.Drawing.Size(73, 20);
			this.lblLogCmgChange.Text = "CMG Change:";
			// 
			// lblLogSogChange
			// 
			this.lblLogSogChange.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblLogSogChange.Location = new System.Drawing.Point(8, 92);
			this.lblLogSogChange.Size = new System.Drawing.Size(73, 20);
			this.lblLogSogChange.Text = "SOG Change:";
			// 
			// lblKnots
			// 
			this.lblKnots.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblKnots.Location = new System.Drawing.Point(144, 92);
			this.lblKnots.Size = new System.Drawing.Size(17, 20);
			this.lblKnots.Text = "kts";
			// 
			// lblDegrees
			// 
			this.lblDegrees.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblDegrees.Location = new System.Drawing.Point(144, 68);
			this.lblDegrees.Size = new System.Drawing.Size(49, 20);
			this.lblDegrees.Text = "degrees";
			// 
			// lblMinMinutes
			// 
			this.lblMinMinutes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblMinMinutes.Location = new System.Drawing.Point(144, 20);
			this.lblMinMinutes.Size = new System.Drawing.Size(49, 20);
			this.lblMinMinutes.Text = "minutes";
			// 
			// lblMaxMinutes
			// 
			this.lblMaxMinutes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblMaxMinutes.Location = new System.Drawing.Point(144, 44);
			this.lblMaxMinutes.Size = new System.Drawing.Size(49, 20);
			this.lblMaxMinutes.Text = "minutes";
			// 
			// optPositionFormat3
			// 
			this.optPositionFormat3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.optPositionFormat3.Location = new System.Drawing.Point(8, 60);
			this.optPositionFormat3.Size = new System.Drawing.Size(200, 17);
			this.optPositionFormat3.Text = "dd.ddd (decimal degrees)";
			// 
			// optPositionFormat2
			// 
			this.optPositionFormat2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.optPositionFormat2.Location = new System.Drawing.Point(8, 40);
			this.optPositionFormat2.Size = new System.Drawing.Size(200, 17);
			this.optPositionFormat2.Text = "dd mm ss (degrees minutes seconds)";
			// 
			// optPositionFormat1
			// 
			this.optPositionFormat1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.optPositionFormat1.Location = new System.Drawing.Point(8, 20);
			this.optPositionFormat1.Size = new System.Drawing.Size(200, 17);
			this.optPositionFormat1.Text = "dd mm.mm (degrees decimal minutes)";
			// 
			// chkVLW
			// 
			this.chkVLW.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.chkVLW.Location = new System.Drawing.Point(80, 204);
			this.chkVLW.Size = new System.Drawing.Size(68, 16);
			this.chkVLW.Text = "VLW";
			this.chkVLW.CheckStateChanged += new System.EventHandler(this.chkNmea_CheckStateChanged);
			// 
			// chkVHW
			// 
			this.chkVHW.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.chkVHW.Location = new System.Drawing.Point(80, 184);
			this.chkVHW.Size = new System.Drawing.Size(68, 16);
			this.chkVHW.Text = "VHW";
			this.chkVHW.CheckStateChanged += new System.EventHandler(this.chkNmea_CheckStateChanged);
			// 
			// chkHDM
			// 
			this.chkHDM.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.chkHDM.Location = new System.Drawing.Point(152, 184);
			this.chkHDM.Size = new System.Drawing.Size(68, 16);
			this.chkHDM.Text = "HDM";
			this.chkHDM.CheckStateChanged += new System.EventHandler(this.chkNmea_CheckStateChanged);
			// 
			// chkVWR
			// 
			this.chkVWR.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.chkVWR.Location = new System.Drawing.Point(152, 164);
			this.chkVWR.Size = new System.Drawing.Size(68, 16);
			this.chkVWR.Text = "VWR";
			this.chkVWR.CheckStateChanged += new System.EventHandler(this.chkNmea_CheckStateChanged);
			// 
			// chkMWV
			// 
			this.chkMWV.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.chkMWV.Location = new System.Drawing.Point(152, 144);
			this.chkMWV.Size = new System.Drawing.Size(68, 16);
			this.chkMWV.Text = "MWV";
			this.chkMWV.CheckStateChanged += new System.EventHandler(this.chkNmea_CheckStateChanged);
			// 
			// chkDBT
			// 
			this.chkDBT.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.chkDBT.Location = new System.Drawing.Point(152, 124);
			this.chkDBT.Size = new System.Drawing.Size(68, 16);
			this.chkDBT.Text = "DBT";
			this.chkDBT.CheckStateChanged += new System.EventHandler(this.chkNmea_CheckStateChanged);
			// 
			// Options
			// 
			this.Controls.Add(this.tabOptions);
			this.Menu = this.mnuMain;
			this.MinimizeBox = false;
			this.Text = "NavStation";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Options_Closing);
			this.Load += new System.EventHandler(this.Options_Load);

		}
		#endregion

		/// <summary>
		/// Creates the Brarira controls in code rather than in InitializeComponent. It must run
		/// after InitializeComponent because it sets Parent to tab pages and adds designer-created
		/// labels and radio buttons to the group boxes.
		/// </summary>
		private void InitializeNonDesigner()
		{
			// Every control is created before any property is set, so the Parent assignments below
			// can refer to all of them.
			this.cboStartup = new Brarira.Windows.Forms.ComboBox();
			this.grpPositionFormat = new Brarira.Windows.Forms.GroupBox();
			this.grpLogbook = new Brarira.Windows.Forms.GroupBox();
			this.cboHeightUnits = new Brarira.Windows.Forms.ComboBox();
			this.cboInterval = new Brarira.Windows.Forms.ComboBox();
			this.cboGpsType = new Brarira.Windows.Forms.ComboBox();
			this.txtLogCmgChange = new Brarira.Windows.Forms.TextBox();
			this.txtLogSogChange = new Brarira.Windows.Forms.TextBox();
			this.txtLogMinFrequency = new Brarira.Windows.Forms.TextBox();
			this.txtLogMaxFrequency = new Brarira.Windows.Forms.TextBox();
			this.txtGpsInterval = new Brarira.Windows.Forms.TextBox();
			this.txtCommPort = new Brarira.Windows.Forms.TextBox();

			// Parent places each control on its tab page or group box; the four logbook text boxes
			// sit inside grpLogbook, which in turn sits on the Logbook page.
			this.cboStartup.Parent = this.tabOptionGeneral;
			this.grpPositionFormat.Parent = this.tabOptionGeneral;
			this.grpLogbook.Parent = this.tabOptionLogbook;
			this.cboHeightUnits.Parent = this.tabOptionTide;
			this.cboInterval.Parent = this.tabOptionTide;
			this.txtGpsInterval.Parent = this.tabOptionGPS;
			this.txtCommPort.Parent = this.tabOptionGPS;
			this.cboGpsType.Parent = this.tabOptionGPS;
			this.txtLogCmgChange.Parent = this.grpLogbook;
			this.txtLogSogChange.Parent = this.grpLogbook;
			this.txtLogMinFrequency.Parent = this.grpLogbook;
			this.txtLogMaxFrequency.Parent = this.grpLogbook;

			// cboStartup
			this.cboStartup.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.cboStartup.Bounds = new Rectangle(80, 28, 140, 20);
			this.cboStartup.IsMandatory = true;
			this.cboStartup.Caption = "Startup module";

			// grpPositionFormat
			this.grpPositionFormat.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			// The designer-created radio buttons become children of the group box, so their
			// locations (x 8, y 20 to 60) are relative to it.
			this.grpPositionFormat.Controls.Add(optPositionFormat3);
			this.grpPositionFormat.Controls.Add(optPositionFormat2);
			this.grpPositionFormat.Controls.Add(optPositionFormat1);
			// At y 52 the group sits between the startup combo at y 28 and the database caption at
			// y 144 on the General page.
			this.grpPositionFormat.Bounds = new Rectangle(4, 52, 216, 88);
			this.grpPositionFormat.Text = "Position Format";

			// grpLogbook
			this.grpLogbook.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			// These designer labels are moved into the group box, so their positions (x 8 for
			// captions, x 144 for units) are relative to it and line up with the text boxes at x
			// 104.
			this.grpLogbook.Controls.Add(lblLogMinFrequency);
			this.grpLogbook.Controls.Add(lblLogMaxFrequency);
			this.grpLogbook.Controls.Add(lblLogCmgChange);
			this.grpLogbook.Controls.Add(lblLogSogChange);
			this.grpLogbook.Controls.Add(lblKnots);
			this.grpLogbook.Controls.Add(lblDegrees);
			this.grpLogbook.Controls.Add(lblMinMinutes);
			this.grpLogbook.Controls.Add(lblMaxMinutes);
			this.grpLogbook.Bounds = new Rectangle(4, 28, 216, 120);
			this.grpLogbook.Text = "Auto logging from NMEA";

			// cboHeightUnits
			this.cboHeightUnits.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.cboHeightUnits.Bounds = new Rectangle(80, 52, 101, 20);
			this.cboHeightUnits.IsMandatory = true;
			this.cboHeightUnits.Caption = "Height units";

			// cboInterval
			this.cboInterval.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.cboInterval.Bounds = new Rectangle(80, 28, 100, 20);
			this.cboInterval.IsMandatory = true;
			this.cboInterval.Caption = "Calculation interval";

			// cboGpsType
			this.cboGpsType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.cboGpsType.Bounds = new Rectangle(80, 28, 101, 20);
			this.cboGpsType.IsMandatory = true;
			this.cboGpsType.Caption = "GPS type";

			// txtGpsInterval
			this.txtGpsInterval.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtGpsInterval.Bounds = new Rectangle(80, 76, 33, 20);
			this.txtGpsInterval.MaxLength = 1;
			this.txtGpsInterval.Text = string.Empty;
			this.txtGpsInterval.IsMandatory = true;
			// Options_Closing parses this text with int.Parse only after Validate(2) has passed
			// for the GPS page.
			this.txtGpsInterval.Style = TextBoxStyle.Numeric;
			this.txtGpsInterval.MinNumericValue = 1;
			this.txtGpsInterval.MaxNumericValue = 60;
			this.txtGpsInterval.Caption = "Read interval";

			// txtCommPort
			this.txtCommPort.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtCommPort.Bounds = new Rectangle(80, 52, 33, 20);
			this.txtCommPort.MaxLength = 1;
			this.txtCommPort.Text = string.Empty;
			this.txtCommPort.IsMandatory = true;
			this.txtCommPort.Style = TextBoxStyle.Numeric;
			this.txtCommPort.MinNumericValue = 1;
			// The range 1 to 9 fits the single character that MaxLength 1 allows.
			this.txtCommPort.MaxNumericValue = 9;
			this.txtCommPort.Caption = "COM port";

			// txtLogCmgChange
			this.txtLogCmgChange.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtLogCmgChange.Bounds = new Rectangle(104, 68, 33, 20);
			this.txtLogCmgChange.MaxLength = 2;
			this.txtLogCmgChange.Text = string.Empty;
			this.txtLogCmgChange.IsMandatory = true;
			this.txtLogCmgChange.Style = TextBoxStyle.Numeric;
			this.txtLogCmgChange.DecimalPlaces = 0;
			this.txtLogCmgChange.MinNumericValue = 1;
			// The range is 1 to 180 degrees, whole numbers only since DecimalPlaces is 0.
			this.txtLogCmgChange.MaxNumericValue = 180;
			this.txtLogCmgChange.Caption = "CMG change";

			// txtLogSogChange
			this.txtLogSogChange.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtLogSogChange.Bounds = new Rectangle(104, 92, 33, 20);
			this.txtLogSogChange.MaxLength = 2;
			this.txtLogSogChange.Text = string.Empty;
			this.txtLogSogChange.IsMandatory = true;
			this.txtLogSogChange.Style = TextBoxStyle.Numeric;
			this.txtLogSogChange.DecimalPlaces = 0;
			this.txtLogSogChange.MinNumericValue = 1;
			this.txtLogSogChange.MaxNumericValue = 10;
			this.txtLogSogChange.Caption = "SOG change";

			// txtLogMinFrequency
			this.txtLogMinFrequency.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtLogMinFrequency.Bounds = new Rectangle(104, 20, 33, 20);
			this.txtLogMinFrequency.MaxLength = 2;
			this.txtLogMinFrequency.Text = string.Empty;
			this.txtLogMinFrequency.IsMandatory = true;
			this.txtLogMinFrequency.Style = TextBoxStyle.Numeric;
			this.txtLogMinFrequency.DecimalPlaces = 0;
			// The range is 1 to 60 minutes, the same as the maximum-frequency box below.
			this.txtLogMinFrequency.MinNumericValue = 1;
			this.txtLogMinFrequency.MaxNumericValue = 60;
			this.txtLogMinFrequency.Caption = "Minimum log frequency";

			// txtLogMaxFrequency
			this.txtLogMaxFrequency.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtLogMaxFrequency.Bounds = new Rectangle(104, 44, 33, 20);
			this.txtLogMaxFrequency.MaxLength = 2;
			this.txtLogMaxFrequency.Text = string.Empty;
			this.txtLogMaxFrequency.IsMandatory = true;
			this.txtLogMaxFrequency.Style = TextBoxStyle.Numeric;
			this.txtLogMaxFrequency.DecimalPlaces = 0;
			this.txtLogMaxFrequency.MinNumericValue = 1;
			this.txtLogMaxFrequency.MaxNumericValue = 60;
			this.txtLogMaxFrequency.Caption = "Maximum log frequency";
		}

		#region Control event handlers
		/// <summary>
		/// Runs on the Load event, after the constructor has filled the combo lists, so each
		/// SelectedValue assignment below has items to match against.
		/// </summary>
		private void Options_Load(object sender, System.EventArgs e)
		{
			#region Load controls

			// Selection is by the integer of the saved function, matching the item values
			// from the constructor.
			cboStartup.SelectedValue = (int)Settings.StartupFunction;

			// There is no default case: an unmatched format leaves the constructor's choice of
			// option 1 in place.
			switch(Settings.PositionFormat)
			{
				case Position.Format.DegreesDecimalMinutes:
					optPositionFormat1.Checked = true;
					break;
				case Position.Format.DegreesMinutesSeconds:
					optPositionFormat2.Checked = true;
					break;
				case Position.Format.DecimalDegrees:
					optPositionFormat3.Checked = true;
					break;
			}

			lblDatabase.Text = Brarira.Framework.Application.DataAccess.DBFileName;

			// Selects by the stored value 1 to 5; Options_Closing writes it back from the index.
			cboInterval.SelectedValue = Settings.TideCalcInterval;
			// Only the first character of the stored string is used, matched against the char item
			// values 'p', 'm' and 'f'.
			cboHeightUnits.SelectedValue = Settings.HeightUnits[0];
			chkNoDST.Checked = Settings.NoDst;
			chkRequiredDepth.Checked = Settings.ShowRequiredDepth;

			cboGpsType.SelectedValue = (int)Settings.GpsType;
			// These integers round-trip as text and are parsed back with int.Parse in
			// Options_Closing.
			txtCommPort.Text = Settings.GpsCommPort.ToString();
			txtGpsInterval.Text = Settings.GpsInterval.ToString();
			chkSystemTime.Checked = Settings.GpsUseSystemTime;
			chkEmulation.Checked = Settings.GpsEmulation;
			chkWriteNmea.Checked = Settings.GpsWriteNmeaFile;
			
			// NMEA sentences
			Hashtable ht = Settings.NmeaSentences;

			// An empty table means no sentence was stored, and All is checked as the default.
			if (ht.Count > 0)
			{
				IDictionaryEnumerator idEnum = ht.GetEnumerator();

				// Keys are the check box texts written by SetNmeaSentence. Only the value "1"
				// checks a box, and unknown keys are ignored. Each assignment can fire
				// chkNmea_CheckStateChanged, which re-derives chkAll.
				while (idEnum.MoveNext())
				{
					string key = idEnum.Key.ToString();
					switch(key)
					{
						case "All":
							chkAll.Checked = (idEnum.Value.ToString() == "1");
							break;
						case "BOD":
							chkBOD.Checked = (idEnum.Value.ToString() == "1");
							break;
						case "BWC":
							chkBWC.Checked = (idEnum.Value.ToString() == "1");
							break;
						case "GGA":
							chkGGA.Checked = (idEnum.Value.ToString() == "1");
							break;
						case "GLL":
							chkGLL.Checked = (idEnum.Value.ToString() == "1");
							break;
						case "GSV":
							chkGSV.Checked = (idEnum.Value.ToString() == "1");
							break;
						case "RMB":
							chkRMB.Checked = (idEnum.Value.ToString() == "1");
							break;
						case "RMC":
							chkRMC.Checked = (idEnum.Value.ToString() == "1");
							break;
						case "XTE":
							chkXTE.Checked = (idEnum.Value.ToString() == "1");
							break;
						case "VHW":
							chkVHW.Checked = (idEnum.Value.ToString() == "1");
							break;
						case "VLW":
							chkVLW.Checked = (idEnum.Value.ToString() == "1");
							break;
						case "DBT":
							chkDBT.Checked = (idEnum.Value.ToString() == "1");
							break;
						case "MWV":
							chkMWV.Checked = (idEnum.Value.ToString() == "1");
							break;
						case "VWR":
							chkVWR.Checked = (idEnum.Value.ToString() == "1");
							break;
						case "HDM":
							chkHDM.Checked = (idEnum.Value.ToString() == "1");
							break;
					}
				}
			}
			else
			{
				chkAll.Checked = true;
			}

			// Logbook
			txtLogMinFrequency.Text = Settings.LogMinFrequency.ToString();
			txtLogMaxFrequency.Text = Settings.LogMaxFrequency.ToString();
			txtLogCmgChange.Text = Settings.LogCmgChange.ToString();
			txtLogSogChange.Text = Settings.LogSogChange.ToString();
			#endregion
		}

		/// <summary>
		/// Runs on every close attempt; nothing is written to Settings unless every tab validates.
		/// </summary>
		private void Options_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			#region Validate

			// Covers indices 0 to 5; Validate returns true for General (0) and Planner (4), which
			// have no checks. On a failure Validate has already switched to that tab and shown a
			// message, so setting Cancel keeps the form open on it.
			for(int i = 0; i < tabOptions.TabPages.Count; i++)
			{
				if (Validate(i) == false)
				{
					e.Cancel = true;
					return;
				}
			}
			
			#endregion

			Cursor.Current = Cursors.WaitCursor;

			#region Overall

			// SelectedValue holds the enum value as an integer, as set up in the
			// constructor, so it casts back to Function directly.
			Settings.StartupFunction = (Function)cboStartup.SelectedValue;

			// Position format
			if (this.optPositionFormat3.Checked)
				Settings.PositionFormat = Position.Format.DecimalDegrees;
			else if (this.optPositionFormat2.Checked)
				Settings.PositionFormat = Position.Format.DegreesMinutesSeconds;
			else
				Settings.PositionFormat = Position.Format.DegreesDecimalMinutes;
			#endregion

			#region Tides

			// The interval is saved from the selected position, not the item value: index 0 gives
			// 1 (6 minutes), index 4 gives 5 (30 minutes). This only matches the values 1 to 5
			// while the items are added in that order in the constructor.
			Settings.TideCalcInterval = cboInterval.SelectedIndex + 1;
			// Takes the first letter of the shown text in lower case, for example "Feet" becomes
			// "f", matching the char item values added in the constructor.
			Settings.HeightUnits = cboHeightUnits.Text.Substring(0,1).ToLower();
			Settings.NoDst = chkNoDST.Checked;
			Settings.ShowRequiredDepth = chkRequiredDepth.Checked;
			#endregion

			#region GPS

			Settings.GpsType = (GpsType)cboGpsType.SelectedValue;
			// int.Parse here depends on the Validate(2) pass above having accepted this text.
			Settings.GpsCommPort = int.Parse(txtCommPort.Text);
			Settings.GpsInterval = int.Parse(txtGpsInterval.Text);
			Settings.GpsUseSystemTime = chkSystemTime.Checked;
			Settings.GpsEmulation = chkEmulation.Checked;
			Settings.GpsWriteNmeaFile = chkWriteNmea.Checked;
			
			// A fresh table holds only the checked boxes, each keyed by its text with the value
			// "1"; unchecked sentences are left out rather than stored as "0".
			Hashtable ht = new Hashtable();

			SetNmeaSentence(ht, chkAll);
			SetNmeaSentence(ht, chkBOD);
			SetNmeaSentence(ht, chkBWC);
			SetNmeaSentence(ht, chkGGA);
			SetNmeaSentence(ht, chkGLL);
			SetNmeaSentence(ht, chkGSV);
			SetNmeaSentence(ht, chkRMB);
			SetNmeaSentence(ht, chkRMC);
			SetNmeaSentence(ht, chkXTE);
			SetNmeaSentence(ht, chkVHW);
			SetNmeaSentence(ht, chkVLW);
			SetNmeaSentence(ht, chkDBT);
			SetNmeaSentence(ht, chkMWV);
			SetNmeaSentence(ht, chkVWR);
			SetNmeaSentence(ht, chkHDM);

			Settings.NmeaSentences = ht;
			#endregion

			#region Logbook

			// These parses depend on the Validate(5) pass for the Logbook page.
			Settings.LogMinFrequency = int.Parse(txtLogMinFrequency.Text);
			Settings.LogMaxFrequency = int.Parse(txtLogMaxFrequency.Text);
			Settings.LogCmgChange = int.Parse(txtLogCmgChange.Text);
			Settings.LogSogChange = int.Parse(txtLogSogChange.Text);
			#endregion

			// Save is called once, after every setting above has been assigned.
			Settings.Save();

			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// A single Paint handler for all six pages draws a black rule at y 20, just under the bold
		/// title labels that span y 4 to 20.
		/// </summary>
		private void tabOptions_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			e.Graphics.DrawLine(new Pen(Color.Black),0,20,240,20);
		}

		/// <summary>
		/// Checks only the selected tab; Options_Closing is what checks all tabs.
		/// </summary>
		private void tabOptions_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			e.Cancel = (Validate(tabOptions.SelectedIndex) == false);
		}
		#endregion

		#region Private methods
		/// <summary>
		/// Checking All clears the fourteen other boxes; each clear re-enters this handler through
		/// the else branch, which leaves All checked since nothing else is. Any other change sets
		/// All to true exactly when no individual box is checked. So checking BOD unchecks All, and
		/// unchecking All while nothing else is checked checks it again.
		/// </summary>
		private void chkNmea_CheckStateChanged(object sender, System.EventArgs e)
		{
			if (sender == chkAll && chkAll.Checked)
			{
				chkBOD.Checked = false;
				chkBWC.Checked = false;
				chkGGA.Checked = false;
				chkGLL.Checked = false;
				chkGSV.Checked = false;
				chkRMB.Checked = false;
				chkRMC.Checked = false;
				chkXTE.Checked = false;
				chkVHW.Checked = false;
				chkVLW.Checked = false;
				chkDBT.Checked = false;
				chkMWV.Checked = false;
				chkVWR.Checked = false;
				chkHDM.Checked = false;
			}
			else
			{
				chkAll.Checked = (chkBOD.Checked || chkBWC.Checked ||
					chkGGA.Checked || chkGLL.Checked || chkGSV.Checked ||
					chkRMB.Checked || chkRMC.Checked || chkXTE.Checked || 
					chkVHW.Checked || chkVLW.Checked || chkDBT.Checked ||
					chkMWV.Checked || chkVWR.Checked || chkHDM.Checked) == false;
			}
		}

		/// <summary>
		/// Validates one page by its index. The Brarira controls report a failure by throwing
		/// ValidationException, and that exception's message is shown. Every failure first selects
		/// the failing tab so the user sees the control concerned. Indices 0 and 4 have no case and
		/// always pass.
		/// </summary>
		private bool Validate(int tabIndex)
		{
			switch(tabIndex)
			{
				case 1: // Tides
					try
					{
						cboInterval.Validate();
						cboHeightUnits.Validate();
					}
					catch(ValidationException exc)
					{
						tabOptions.SelectedIndex = tabIndex;
						MessageBox.Show(exc.Message, Brarira.Framework.Application.Title,
							MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
						return false;
					}
					break;
				case 2: // GPS
					try
					{
						cboGpsType.Validate();
						txtCommPort.Validate();
						txtGpsInterval.Validate();
					}
					catch(ValidationException exc)
					{
						tabOptions.SelectedIndex = tabIndex;
						MessageBox.Show(exc.Message, Brarira.Framework.Application.Title,
							MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
						return false;
					}
					// Emulation and NMEA file writing exclude each other; this is checked only
					// after the three GPS controls validate.
					if (chkEmulation.Checked && chkWriteNmea.Checked)
					{
						tabOptions.SelectedIndex = tabIndex;
						MessageBox.Show("You cannot write an NMEA file while in emulation mode.", Brarira.Framework.Application.Title,
							MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
						return false;
					}
					break;
				case 3: // NMEA
					// Passes if any box is checked, All included.
					if (chkAll.Checked || chkBOD.Checked || chkBWC.Checked || 
						chkGGA.Checked || chkGLL.Checked || chkGSV.Checked ||
						chkRMB.Checked || chkRMC.Checked || chkXTE.Checked || 
						chkVHW.Checked || chkVLW.Checked || chkDBT.Checked ||
						chkMWV.Checked || chkVWR.Checked || chkHDM.Checked)
					{
						// all ok
					}
					else
					{
						tabOptions.SelectedIndex = tabIndex;
						MessageBox.Show("At least one sentence must be selected.", Brarira.Framework.Application.Title,
							MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
						return false;
					}
					break;
				case 5: // Logbook
					try
					{
						txtLogMinFrequency.Validate();
						txtLogMaxFrequency.Validate();
						txtLogCmgChange.Validate();
						txtLogSogChange.Validate();
					}
					catch(ValidationException exc)
					{
						tabOptions.SelectedIndex = tabIndex;
						MessageBox.Show(exc.Message, Brarira.Framework.Application.Title,
							MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
						return false;
					}
					break;
			}

			return true;
		}

		/// <summary>
		/// ht.Add throws on a duplicate key; the fifteen boxes passed from Options_Closing all have
		/// distinct texts, so each key is added at most once.
		/// </summary>
		private void SetNmeaSentence(Hashtable ht, System.Windows.Forms.CheckBox chk)
		{
			if (chk.Checked)
			{
				ht.Add(chk.Text, "1");
			}
		}
		#endregion
	}
}
