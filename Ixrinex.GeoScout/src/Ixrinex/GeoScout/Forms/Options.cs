/*
 * Lets the user view and edit application settings in a modal dialog on a Windows CE device.
 * Options_Load fills the pick lists, scanning the registry's built-in driver keys for COM ports,
 * then copies the current values from the static Settings and Program members into the controls.
 * Options_Closing acts as the gate for the whole dialog. It runs its checks in a fixed order; the
 * first failure cancels the close, switches to the offending tab and returns before anything is
 * written. Only when every check passes does it copy each control back and set DialogResult to OK.
 * The Category tab works on CacheCategory records directly and reloads its list after each change,
 * and Settings.GpsComPortShowTextbox decides whether the COM port is read from the list or from
 * the numeric text box.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using Microsoft.Win32;
using Brarira.Windows.Forms;
using Ixrinex.Gps;

namespace Ixrinex.GeoScout.Forms
{
	public class Options : System.Windows.Forms.Form 
	{
        /// <summary>
        /// Id of the selected category row, or -1 when no row is selected or New was pressed;
        /// ShowCategory and btnDelete_Click both build a CacheCategory from this value.
        /// </summary>
        private int _currentCategoryId = -1;
        /// <summary>
        /// True only while Options_Load copies stored settings into controls, so
        /// chkNoDisclaimer_CheckStateChanged does not ask for confirmation when a stored value
        /// ticks the box.
        /// </summary>
        private bool _isLoading;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabGeneral;
        private System.Windows.Forms.TabPage tabGps;
        private System.Windows.Forms.TabPage tabMap;
        private System.Windows.Forms.Label lblStartup;
        private Brarira.Windows.Forms.ComboBox cboStartup;
        /// <summary>
        /// Picture box used as a button. Its click handler swaps cboComPort for txtComPort and sets
        /// the shared Settings flag, so the swap also holds for later loads.
        /// </summary>
        private System.Windows.Forms.PictureBox btnGpsComPortShowTextbox;
        private System.Windows.Forms.CheckBox chkBluetooth;
        private System.Windows.Forms.CheckBox chkSystemTime;
        private System.Windows.Forms.CheckBox chkWriteNmea;
        private System.Windows.Forms.CheckBox chkEmulation;
        private System.Windows.Forms.Label lblComPort;
        private Brarira.Windows.Forms.ComboBox cboComPort;
        /// <summary>
        /// Sits at the same location as cboComPort and is hidden by the designer; only one of the
        /// two is visible at a time, and the Settings flag decides which one is read and written.
        /// </summary>
        private Brarira.Windows.Forms.TextBox txtComPort;
        private System.Windows.Forms.TabPage tabPosition;
        private Brarira.Windows.Forms.GroupBox groupDistance;
        private System.Windows.Forms.RadioButton optDistanceNauticalMile;
        private System.Windows.Forms.RadioButton optDistanceKilometre;
        private System.Windows.Forms.RadioButton optDistanceMilesYards;
        private Brarira.Windows.Forms.GroupBox grpPosition;
        private Ixrinex.Gps.Controls.Position2 posHome;
        private Brarira.Windows.Forms.GroupBox grpPositionFormat;
        private System.Windows.Forms.RadioButton optPositionFormat3;
        private System.Windows.Forms.RadioButton optPositionFormat2;
        private System.Windows.Forms.RadioButton optPositionFormat1;
        private System.Windows.Forms.CheckBox chkNoDisclaimer;
        private System.Windows.Forms.MainMenu mainMenu;
        private Brarira.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Label lblPassword;
        private Brarira.Windows.Forms.TextBox txtUsername;
        private System.Windows.Forms.Label lblUsername;
        private System.Windows.Forms.Button btnMapFolder;
        private Brarira.Windows.Forms.TextBox txtMapFolder;
        private System.Windows.Forms.Label lblMapFolder;
        private Brarira.Windows.Forms.ComboBox cboBaudRate;
        private System.Windows.Forms.Label lblBaudRate;
        private System.Windows.Forms.Label lblMapTileCount;
        private Brarira.Windows.Forms.ComboBox cboMapTileCount;
        /// <summary>
        /// Soft input panel; its EnabledChanged handler sizes pnlSIP to match it, so the
        /// bottom-docked panel reserves the space the keyboard covers.
        /// </summary>
        private Microsoft.WindowsCE.Forms.InputPanel inputPanel;
        /// <summary>
        /// Docked to the bottom with zero height and hidden until the input panel is shown, so the
        /// tab control normally fills the whole client area.
        /// </summary>
        private System.Windows.Forms.Panel pnlSIP;
        private Brarira.Windows.Forms.GroupBox grpColor;
        private System.Windows.Forms.PictureBox picPositionColor1;
        private System.Windows.Forms.Label lblPositionColor1;
        private System.Windows.Forms.PictureBox picTrackColor;
        private System.Windows.Forms.Label lblTrackColor;
        private System.Windows.Forms.PictureBox picFoundColor;
        private System.Windows.Forms.Label lblFoundColor;
        private System.Windows.Forms.PictureBox picWaypointColor;
        private System.Windows.Forms.Label lblWaypointColor;
        private System.Windows.Forms.PictureBox picCurrentColor;
        private System.Windows.Forms.Label lblCurrentColor;
        private System.Windows.Forms.PictureBox picPositionColor3;
        private System.Windows.Forms.Label lblPositionColor2;
        private System.Windows.Forms.PictureBox picPositionColor2;
        private System.Windows.Forms.Label lblPositionColor3;
        private System.Windows.Forms.PictureBox picRemainingColor;
        private System.Windows.Forms.Label lblRemainingColor;
        private Brarira.Windows.Forms.TextBox txtJpgQuality;
        private System.Windows.Forms.Label lblJpgQuality;
        private System.Windows.Forms.TabPage tabWeb;
        private Brarira.Windows.Forms.TextBox txtWebTimeout;
        private System.Windows.Forms.Label lblWebTimeout;
        private System.Windows.Forms.Button btnDetect;
        private System.Windows.Forms.CheckBox chkShortTabs;
        private System.Windows.Forms.Button btnSpoilerFolder;
        private Brarira.Windows.Forms.TextBox txtSpoilerFolder;
        private System.Windows.Forms.Label lblSpoilerFolder;
        private System.Windows.Forms.CheckBox chkAutostartGps;
        private System.Windows.Forms.TabPage tabCategory;
        private System.Windows.Forms.Panel pnlEntry;
        private Brarira.Windows.Forms.ListView lvwCategories;
        private Brarira.Windows.Forms.ActionButton btnNew;
        private Brarira.Windows.Forms.ActionButton btnEdit;
        private Brarira.Windows.Forms.ActionButton btnDelete;
        private System.Windows.Forms.RadioButton optDistanceMilesFeet;

		/// <summary>
		/// Only builds the controls; the lists and values are filled in Options_Load, so controls
		/// read before the form loads still hold their designer defaults.
		/// </summary>
		public Options()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container owns inputPanel, which was created with it, so disposing
            // the container also releases the input panel.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Ixrinex.GeoScout.Forms.Options));
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabGeneral = new System.Windows.Forms.TabPage();
            this.btnSpoilerFolder = new System.Windows.Forms.Button();
            this.txtSpoilerFolder = new Brarira.Windows.Forms.TextBox();
            this.lblSpoilerFolder = new System.Windows.Forms.Label();
            this.chkShortTabs = new System.Windows.Forms.CheckBox();
            this.lblStartup = new System.Windows.Forms.Label();
            this.cboStartup = new Brarira.Windows.Forms.ComboBox();
            this.btnMapFolder = new System.Windows.Forms.Button();
            this.txtMapFolder = new Brarira.Windows.Forms.TextBox();
            this.lblMapFolder = new System.Windows.Forms.Label();
            this.chkNoDisclaimer = new System.Windows.Forms.CheckBox();
            this.groupDistance = new Brarira.Windows.Forms.GroupBox();
            this.optDistanceMilesFeet = new System.Windows.Forms.RadioButton();
            this.optDistanceNauticalMile = new System.Windows.Forms.RadioButton();
            this.optDistanceKilometre = new System.Windows.Forms.RadioButton();
            this.optDistanceMilesYards = new System.Windows.Forms.RadioButton();
            this.tabCategory = new System.Windows.Forms.TabPage();
            this.pnlEntry = new System.Windows.Forms.Panel();
            this.btnNew = new Brarira.Windows.Forms.ActionButton();
            this.btnEdit = new Brarira.Windows.Forms.ActionButton();
            this.btnDelete = new Brarira.Windows.Forms.ActionButton();
            this.lvwCategories = new Brarira.Windows.Forms.ListView();
            this.tabPosition = new System.Windows.Forms.TabPage();
            this.grpPosition = new Brarira.Windows.Forms.GroupBox();
            this.posHome = new Ixrinex.Gps.Controls.Position2();
            this.grpPositionFormat = new Brarira.Windows.Forms.GroupBox();
            this.optPositionFormat3 = new System.Windows.Forms.RadioButton();
            this.optPositionFormat2 = new System.Windows.Forms.RadioButton();
            this.optPositionFormat1 = new System.Windows.Forms.RadioButton();
            this.tabGps = new System.Windows.Forms.TabPage();
            this.chkAutostartGps = new System.Windows.Forms.CheckBox();
            this.btnDetect = new System.Windows.Forms.Button();
            this.cboBaudRate = new Brarira.Windows.Forms.ComboBox();
            this.lblBaudRate = new System.Windows.Forms.Label();
            this.btnGpsComPortShowTextbox = new System.Windows.Forms.PictureBox();
            this.chkBluetooth = new System.Windows.Forms.CheckBox();
            this.chkSystemTime = new System.Windows.Forms.CheckBox();
            this.chkWriteNmea = new System.Windows.Forms.CheckBox();
            this.chkEmulation = new System.Windows.Forms.CheckBox();
            this.lblComPort = new System.Windows.Forms.Label();
            this.cboComPort = new Brarira.Windows.Forms.ComboBox();
            this.txtComPort = new Brarira.Windows.Forms.TextBox();
            this.tabMap = new System.Windows.Forms.TabPage();
            this.txtJpgQuality = new Brarira.Windows.Forms.TextBox();
            this.lblJpgQuality = new System.Windows.Forms.Label();
            this.grpColor = new Brarira.Windows.Forms.GroupBox();
            this.picRemainingColor = new System.Windows.Forms.PictureBox();
            this.lblRemainingColor = new System.Windows.Forms.Label();
            this.picFoundColor = new System.Windows.Forms.PictureBox();
            this.lblFoundColor = new System.Windows.Forms.Label();
            this.picWaypointColor = new System.Windows.Forms.PictureBox();
            this.lblWaypointColor = new System.Windows.Forms.Label();
            this.picCurrentColor = new System.Windows.Forms.PictureBox();
            this.lblCurrentColor = new System.Windows.Forms.Label();
            this.picPositionColor3 = new System.Windows.Forms.PictureBox();
            this.lblPositionColor2 = new System.Windows.Forms.Label();
            this.picPositionColor2 = new System.Windows.Forms.PictureBox();
            this.lblPositionColor3 = new System.Windows.Forms.Label();
            this.picPositionColor1 = new System.Windows.Forms.PictureBox();
            this.lblPositionColor1 = new System.Windows.Forms.Label();
            this.picTrackColor = new System.Windows.Forms.PictureBox();
            this.lblTrackColor = new System.Windows.Forms.Label();
            this.lblMapTileCount = new System.Windows.Forms.Label();
            this.cboMapTileCount = new Brarira.Windows.Forms.ComboBox();
            this.tabWeb = new System.Windows.Forms.TabPage();
            this.txtPassword = new Brarira.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtUsername = new Brarira.Windows.Forms.TextBox();
            this.lblUsername = new System.Windows.Forms.Label();
            this.txtWebTimeout = new Brarira.Windows.Forms.TextBox();
            this.lblWebTimeout = new System.Windows.Forms.Label();
            this.mainMenu = new System.Windows.Forms.MainMenu();
            this.inputPanel = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
            this.pnlSIP = new System.Windows.Forms.Panel();
            this.tabControl.SuspendLayout();
            this.tabGeneral.SuspendLayout();
            this.groupDistance.SuspendLayout();
            this.tabCategory.SuspendLayout();
            this.pnlEntry.SuspendLayout();
            this.tabPosition.SuspendLayout();
            this.grpPosition.SuspendLayout();
            this.grpPositionFormat.SuspendLayout();
            this.tabGps.SuspendLayout();
            this.tabMap.SuspendLayout();
            this.grpColor.SuspendLayout();
            this.tabWeb.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabGeneral);
            this.tabControl.Controls.Add(this.tabCategory);
            this.tabControl.Controls.Add(this.tabPosition);
            this.tabControl.Controls.Add(this.tabGps);
            this.tabControl.Controls.Add(this.tabMap);
            this.tabControl.Controls.Add(this.tabWeb);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(240, 268);
            this.tabControl.TabIndex = 0;
            // 
            // tabGeneral
            // 
            this.tabGeneral.AutoScroll = true;
            this.tabGeneral.BackColor = System.Drawing.Color.White;
            this.tabGeneral.Controls.Add(this.btnSpoilerFolder);
            this.tabGeneral.Controls.Add(this.txtSpoilerFolder);
            this.tabGeneral.Controls.Add(this.lblSpoilerFolder);
            this.tabGeneral.Controls.Add(this.chkShortTabs);
            this.tabGeneral.Controls.Add(this.lblStartup);
            this.tabGeneral.Controls.Add(this.cboStartup);
            this.tabGeneral.Controls.Add(this.btnMapFolder);
            this.tabGeneral.Controls.Add(this.txtMapFolder);
            this.tabGeneral.Controls.Add(this.lblMapFolder);
            this.tabGeneral.Controls.Add(this.chkNoDisclaimer);
            this.tabGeneral.Controls.Add(this.groupDistance);
            this.tabGeneral.Location = new System.Drawing.Point(0, 0);
            this.tabGeneral.Name = "tabGeneral";
            this.tabGeneral.Size = new System.Drawing.Size(240, 245);
            this.tabGeneral.Text = "General";
            // 
            // btnSpoilerFolder
            // 
            this.btnSpoilerFolder.Location = new System.Drawing.Point(200, 54);
            this.btnSpoilerFolder.Name = "btnSpoilerFolder";
            this.btnSpoilerFolder.Size = new System.Drawing.Size(20, 19);
            this.btnSpoilerFolder.TabIndex = 6;
            this.btnSpoilerFolder.Text = "...";
            this.btnSpoilerFolder.Click += new System.EventHandler(this.btnSpoilerFolder_Click);
            // 
            // txtSpoilerFolder
            // 
            this.txtSpoilerFolder.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Lower;
            this.txtSpoilerFolder.DecimalPlaces = 0;
            this.txtSpoilerFolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.txtSpoilerFolder.IsMandatory = true;
            this.txtSpoilerFolder.Location = new System.Drawing.Point(80, 54);
            this.txtSpoilerFolder.MaxNumericValue = 999999999;
            this.txtSpoilerFolder.MinNumericValue = -999999999;
            this.txtSpoilerFolder.Name = "txtSpoilerFolder";
            this.txtSpoilerFolder.NumericValue = 0;
            this.txtSpoilerFolder.Size = new System.Drawing.Size(120, 19);
            this.txtSpoilerFolder.Style = Brarira.Windows.Forms.TextBoxStyle.Normal;
            this.txtSpoilerFolder.TabIndex = 5;
            this.txtSpoilerFolder.Caption = "Data folder";
            // 
            // lblSpoilerFolder
            // 
            this.lblSpoilerFolder.BackColor = System.Drawing.Color.White;
            this.lblSpoilerFolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.lblSpoilerFolder.Location = new System.Drawing.Point(4, 58);
            this.lblSpoilerFolder.Name = "lblSpoilerFolder";
            this.lblSpoilerFolder.Size = new System.Drawing.Size(82, 16);
            this.lblSpoilerFolder.Text = "Spoiler folder:";
            // 
            // chkShortTabs
            // 
            this.chkShortTabs.BackColor = System.Drawing.Color.White;
            this.chkShortTabs.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.chkShortTabs.Location = new System.Drawing.Point(4, 192);
            this.chkShortTabs.Name = "chkShortTabs";
            this.chkShortTabs.Size = new System.Drawing.Size(196, 20);
            this.chkShortTabs.TabIndex = 9;
            this.chkShortTabs.Text = "Short tabs";
            // 
            // lblStartup
            // 
            this.lblStartup.BackColor = System.Drawing.Color.White;
            this.lblStartup.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.lblStartup.Location = new System.Drawing.Point(4, 8);
            this.lblStartup.Name = "lblStartup";
            this.lblStartup.Size = new System.Drawing.Size(60, 16);
            this.lblStartup.Text = "Startup:";
            // 
            // cboStartup
            // 
            this.cboStartup.Caption = "Startup module";
            this.cboStartup.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.cboStartup.IsMandatory = true;
            this.cboStartup.Location = new System.Drawing.Point(80, 4);
            this.cboStartup.Name = "cboStartup";
            this.cboStartup.ReadOnly = false;
            this.cboStartup.SelectedValue = -1;
            this.cboStartup.Size = new System.Drawing.Size(140, 20);
            this.cboStartup.TabIndex = 0;
            // 
            // btnMapFolder
            // 
            this.btnMapFolder.Location = new System.Drawing.Point(200, 30);
            this.btnMapFolder.Name = "btnMapFolder";
            this.btnMapFolder.Size = new System.Drawing.Size(20, 19);
            this.btnMapFolder.TabIndex = 4;
            this.btnMapFolder.Text = "...";
            this.btnMapFolder.Click += new System.EventHandler(this.btnMapFolder_Click);
            // 
            // txtMapFolder
            // 
            this.txtMapFolder.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Lower;
            this.txtMapFolder.DecimalPlaces = 0;
            this.txtMapFolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.txtMapFolder.IsMandatory = true;
            this.txtMapFolder.Location = new System.Drawing.Point(80, 30);
            this.txtMapFolder.MaxNumericValue = 999999999;
            this.txtMapFolder.MinNumericValue = -999999999;
            this.txtMapFolder.Name = "txtMapFolder";
            this.txtMapFolder.NumericValue = 0;
            this.txtMapFolder.Size = new System.Drawing.Size(120, 19);
            this.txtMapFolder.Style = Brarira.Windows.Forms.TextBoxStyle.Normal;
            this.txtMapFolder.TabIndex = 3;
            this.txtMapFolder.Caption = "Data folder";
            // 
            // lblMapFolder
            // 
            this.lblMapFolder.BackColor = System.Drawing.Color.White;
            this.lblMapFolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.lblMapFolder.Location = new System.Drawing.Point(4, 34);
            this.lblMapFolder.Name = "lblMapFolder";
            this.lblMapFolder.Size = new System.Drawing.Size(72, 16);
            this.lblMapFolder.Text = "Map folder:";
            // 
            // chkNoDisclaimer
            // 
            this.chkNoDisclaimer.BackColor = System.Drawing.Color.White;
            this.chkNoDisclaimer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.chkNoDisclaimer.Location = new System.Drawing.Point(4, 172);
            this.chkNoDisclaimer.Name = "chkNoDisclaimer";
            this.chkNoDisclaimer.Size = new System.Drawing.Size(196, 20);
            this.chkNoDisclaimer.TabIndex = 8;
            this.chkNoDisclaimer.Text = "Don\'t show disclaimer on Startup";
            this.chkNoDisclaimer.CheckStateChanged += new System.EventHandler(this.chkNoDisclaimer_CheckStateChanged);
            // 
            // groupDistance
            // 
            this.groupDistance.Controls.Add(this.optDistanceMilesFeet);
            this.groupDistance.Controls.Add(this.optDistanceNauticalMile);
            this.groupDistance.Controls.Add(this.optDistanceKilometre);
            this.groupDistance.Controls.Add(this.optDistanceMilesYards);
            this.groupDistance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.groupDistance.Location = new System.Drawing.Point(4, 80);
            this.groupDistance.Name = "groupDistance";
            this.groupDistance.Size = new System.Drawing.Size(216, 84);
            this.groupDistance.TabIndex = 7;
            this.groupDistance.TabStop = false;
            this.groupDistance.Text = "Distance units";
            // 
            // optDistanceMilesFeet
            // 
            this.optDistanceMilesFeet.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.optDistanceMilesFeet.Location = new System.Drawing.Point(109, 16);
            this.optDistanceMilesFeet.Name = "optDistanceMilesFeet";
            this.optDistanceMilesFeet.Size = new System.Drawing.Size(103, 17);
            this.optDistanceMilesFeet.TabIndex = 1;
            this.optDistanceMilesFeet.Text = "Miles / feet";
            // 
            // optDistanceNauticalMile
            // 
            this.optDistanceNauticalMile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.optDistanceNauticalMile.Location = new System.Drawing.Point(8, 56);
            this.optDistanceNauticalMile.Name = "optDistanceNauticalMile";
            this.optDistanceNauticalMile.Size = new System.Drawing.Size(136, 17);
            this.optDistanceNauticalMile.TabIndex = 3;
            this.optDistanceNauticalMile.Text = "Nautical miles";
            // 
            // optDistanceKilometre
            // 
            this.optDistanceKilometre.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.optDistanceKilometre.Location = new System.Drawing.Point(8, 36);
            this.optDistanceKilometre.Name = "optDistanceKilometre";
            this.optDistanceKilometre.Size = new System.Drawing.Size(136, 17);
            this.optDistanceKilometre.TabIndex = 2;
            this.optDistanceKilometre.Text = "Kilometres / metres";
            // 
            // optDistanceMilesYards
            // 
            this.optDistanceMilesYards.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.optDistanceMilesYards.Location = new System.Drawing.Point(8, 16);
            this.optDistanceMilesYards.Name = "optDistanceMilesYards";
            this.optDistanceMilesYards.Size = new System.Drawing.Size(95, 17);
            this.optDistanceMilesYards.TabIndex = 0;
            this.optDistanceMilesYards.Text = "Miles / yards";
            // 
            // tabCategory
            // 
            this.tabCategory.Controls.Add(this.pnlEntry);
            this.tabCategory.Controls.Add(this.lvwCategories);
            this.tabCategory.Location = new System.Drawing.Point(0, 0);
            this.tabCategory.Name = "tabCategory";
            this.tabCategory.Size = new System.Drawing.Size(232, 242);
            this.tabCategory.Text = "Category";
            // 
            // pnlEntry
            // 
            this.pnlEntry.Controls.Add(this.btnNew);
            this.pnlEntry.Controls.Add(this.btnEdit);
            this.pnlEntry.Controls.Add(this.btnDelete);
            this.pnlEntry.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlEntry.Location = new System.Drawing.Point(204, 0);
            this.pnlEntry.Name = "pnlEntry";
            this.pnlEntry.Size = new System.Drawing.Size(28, 242);
            // 
            // btnNew
            // 
            this.btnNew.Image = ((System.Drawing.Image)(resources.GetObject("btnNew.Image")));
            this.btnNew.Location = new System.Drawing.Point(4, 4);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new System.Drawing.Size(20, 20);
            this.btnNew.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.btnNew.Style = Brarira.Windows.Forms.ActionButtonStyle.New;
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Enabled = false;
            this.btnEdit.Image = ((System.Drawing.Image)(resources.GetObject("btnEdit.Image")));
            this.btnEdit.Location = new System.Drawing.Point(4, 28);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(20, 20);
            this.btnEdit.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.btnEdit.Style = Brarira.Windows.Forms.ActionButtonStyle.Edit;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Enabled = false;
            this.btnDelete.Image = ((System.Drawing.Image)(resources.GetObject("btnDelete.Image")));
            this.btnDelete.Location = new System.Drawing.Point(4, 52);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(20, 20);
            this.btnDelete.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.btnDelete.Style = Brarira.Windows.Forms.ActionButtonStyle.Delete;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // lvwCategories
            // 
            this.lvwCategories.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvwCategories.FullRowSelect = true;
            this.lvwCategories.Location = new System.Drawing.Point(0, 0);
            this.lvwCategories.Name = "lvwCategories";
            this.lvwCategories.Size = new System.Drawing.Size(232, 242);
            this.lvwCategories.SortIndex = -1;
            this.lvwCategories.TabIndex = 0;
            this.lvwCategories.View = System.Windows.Forms.View.Details;
            this.lvwCategories.SelectedIndexChanged += new System.EventHandler(this.lvwCategories_SelectedIndexChanged);
            // 
            // tabPosition
            // 
            this.tabPosition.AutoScroll = true;
            this.tabPosition.BackColor = System.Drawing.Color.White;
            this.tabPosition.Controls.Add(this.grpPosition);
            this.tabPosition.Controls.Add(this.grpPositionFormat);
            this.tabPosition.Location = new System.Drawing.Point(0, 0);
            this.tabPosition.Name = "tabPosition";
            this.tabPosition.Size = new System.Drawing.Size(232, 242);
            this.tabPosition.Text = "Position";
            // 
            // grpPosition
            // 
            this.grpPosition.Controls.Add(this.posHome);
            this.grpPosition.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.grpPosition.Location = new System.Drawing.Point(4, 4);
            this.grpPosition.Name = "grpPosition";
            this.grpPosition.Size = new System.Drawing.Size(216, 68);
            this.grpPosition.TabIndex = 5;
            this.grpPosition.TabStop = false;
            this.grpPosition.Text = "Home position";
            // 
            // posHome
            // 
            this.posHome.Location = new System.Drawing.Point(4, 20);
            this.posHome.Name = "posHome";
            this.posHome.Size = new System.Drawing.Size(196, 44);
            this.posHome.TabIndex = 0;
            // 
            // grpPositionFormat
            // 
            this.grpPositionFormat.Controls.Add(this.optPositionFormat3);
            this.grpPositionFormat.Controls.Add(this.optPositionFormat2);
            this.grpPositionFormat.Controls.Add(this.optPositionFormat1);
            this.grpPositionFormat.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.grpPositionFormat.Location = new System.Drawing.Point(4, 76);
            this.grpPositionFormat.Name = "grpPositionFormat";
            this.grpPositionFormat.Size = new System.Drawing.Size(216, 84);
            this.grpPositionFormat.TabIndex = 6;
            this.grpPositionFormat.TabStop = false;
            this.grpPositionFormat.Text = "Display format (entry always dd mm.mm)";
            // 
            // optPositionFormat3
            // 
            this.optPositionFormat3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.optPositionFormat3.Location = new System.Drawing.Point(8, 56);
            this.optPositionFormat3.Name = "optPositionFormat3";
            this.optPositionFormat3.Size = new System.Drawing.Size(200, 17);
            this.optPositionFormat3.TabIndex = 2;
            this.optPositionFormat3.Text = "dd.ddd (decimal degrees)";
            // 
            // optPositionFormat2
            // 
            this.optPositionFormat2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.optPositionFormat2.Location = new System.Drawing.Point(8, 36);
            this.optPositionFormat2.Name = "optPositionFormat2";
            this.optPositionFormat2.Size = new System.Drawing.Size(200, 17);
            this.optPositionFormat2.TabIndex = 1;
            this.optPositionFormat2.Text = "dd mm ss (degrees minutes seconds)";
            // 
            // optPositionFormat1
            // 
            this.optPositionFormat1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.optPositionFormat1.Location = new System.Drawing.Point(8, 16);
            this.optPositionFormat1.Name = "optPositionFormat1";
            this.optPositionFormat1.Size = new System.Drawing.Size(200, 17);
            this.optPositionFormat1.TabIndex = 0;
            this.optPositionFormat1.Text = "dd mm.mm (degrees decimal minutes)";
            // 
            // tabGps
            // 
            this.tabGps.AutoScroll = true;
            this.tabGps.BackColor = System.Drawing.Color.White;
            this.tabGps.Controls.Add(this.chkAutostartGps);
            this.tabGps.Controls.Add(this.btnDetect);
            this.tabGps.Controls.Add(this.cboBaudRate);
            this.tabGps.Controls.Add(this.lblBaudRate);
            this.tabGps.Controls.Add(this.btnGpsComPortShowTextbox);
            this.tabGps.Controls.Add(this.chkBluetooth);
            this.tabGps.Controls.Add(this.chkSystemTime);
            this.tabGps.Controls.Add(this.chkWriteNmea);
            this.tabGps.Controls.Add(this.chkEmulation);
            this.tabGps.Controls.Add(this.lblComPort);
            this.tabGps.Controls.Add(this.cboComPort);
            this.tabGps.Controls.Add(this.txtComPort);
            this.tabGps.Location = new System.Drawing.Point(0, 0);
            this.tabGps.Name = "tabGps";
            this.tabGps.Size = new System.Drawing.Size(232, 242);
            this.tabGps.Text = "GPS";
            // 
            // chkAutostartGps
            // 
            this.chkAutostartGps.BackColor = System.Drawing.Color.White;
            this.chkAutostartGps.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.chkAutostartGps.Location = new System.Drawing.Point(7, 107);
            this.chkAutostartGps.Name = "chkAutostartGps";
            this.chkAutostartGps.Size = new System.Drawing.Size(152, 17);
            this.chkAutostartGps.TabIndex = 5;
            this.chkAutostartGps.Text = "Automatically start GPS";
            // 
            // btnDetect
            // 
            this.btnDetect.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.btnDetect.Location = new System.Drawing.Point(135, 78);
            this.btnDetect.Name = "btnDetect";
            this.btnDetect.Size = new System.Drawing.Size(72, 20);
            this.btnDetect.TabIndex = 4;
            this.btnDetect.Text = "Auto Detect";
            this.btnDetect.Click += new System.EventHandler(this.btnDetect_Click);
            // 
            // cboBaudRate
            // 
            this.cboBaudRate.Caption = "Baud rate";
            this.cboBaudRate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.cboBaudRate.IsMandatory = true;
            this.cboBaudRate.Location = new System.Drawing.Point(80, 51);
            this.cboBaudRate.Name = "cboBaudRate";
            this.cboBaudRate.ReadOnly = false;
            this.cboBaudRate.SelectedValue = -1;
            this.cboBaudRate.Size = new System.Drawing.Size(128, 20);
            this.cboBaudRate.TabIndex = 3;
            // 
            // lblBaudRate
            // 
            this.lblBaudRate.BackColor = System.Drawing.Color.White;
            this.lblBaudRate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.lblBaudRate.Location = new System.Drawing.Point(4, 55);
            this.lblBaudRate.Name = "lblBaudRate";
            this.lblBaudRate.Size = new System.Drawing.Size(72, 16);
            this.lblBaudRate.Text = "Baud Rate:";
            // 
            // btnGpsComPortShowTextbox
            // 
            this.btnGpsComPortShowTextbox.BackColor = System.Drawing.Color.White;
            this.btnGpsComPortShowTextbox.Image = ((System.Drawing.Image)(resources.GetObject("btnGpsComPortShowTextbox.Image")));
            this.btnGpsComPortShowTextbox.Location = new System.Drawing.Point(212, 6);
            this.btnGpsComPortShowTextbox.Name = "btnGpsComPortShowTextbox";
            this.btnGpsComPortShowTextbox.Size = new System.Drawing.Size(20, 20);
            this.btnGpsComPortShowTextbox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.btnGpsComPortShowTextbox.Click += new System.EventHandler(this.btnGpsComPortShowTextbox_Click);
            // 
            // chkBluetooth
            // 
            this.chkBluetooth.BackColor = System.Drawing.Color.White;
            this.chkBluetooth.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.chkBluetooth.Location = new System.Drawing.Point(80, 28);
            this.chkBluetooth.Name = "chkBluetooth";
            this.chkBluetooth.Size = new System.Drawing.Size(104, 24);
            this.chkBluetooth.TabIndex = 2;
            this.chkBluetooth.Text = "MS Bluetooth";
            // 
            // chkSystemTime
            // 
            this.chkSystemTime.BackColor = System.Drawing.Color.White;
            this.chkSystemTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.chkSystemTime.Location = new System.Drawing.Point(7, 127);
            this.chkSystemTime.Name = "chkSystemTime";
            this.chkSystemTime.Size = new System.Drawing.Size(152, 17);
            this.chkSystemTime.TabIndex = 6;
            this.chkSystemTime.Text = "Use system time";
            // 
            // chkWriteNmea
            // 
            this.chkWriteNmea.BackColor = System.Drawing.Color.White;
            this.chkWriteNmea.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.chkWriteNmea.Location = new System.Drawing.Point(7, 167);
            this.chkWriteNmea.Name = "chkWriteNmea";
            this.chkWriteNmea.Size = new System.Drawing.Size(152, 17);
            this.chkWriteNmea.TabIndex = 8;
            this.chkWriteNmea.Text = "Write NMEA file";
            // 
            // chkEmulation
            // 
            this.chkEmulation.BackColor = System.Drawing.Color.White;
            this.chkEmulation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.chkEmulation.Location = new System.Drawing.Point(7, 147);
            this.chkEmulation.Name = "chkEmulation";
            this.chkEmulation.Size = new System.Drawing.Size(152, 17);
            this.chkEmulation.TabIndex = 7;
            this.chkEmulation.Text = "Emulate GPS from file";
            // 
            // lblComPort
            // 
            this.lblComPort.BackColor = System.Drawing.Color.White;
            this.lblComPort.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.lblComPort.Location = new System.Drawing.Point(4, 8);
            this.lblComPort.Name = "lblComPort";
            this.lblComPort.Size = new System.Drawing.Size(72, 16);
            this.lblComPort.Text = "COM Port:";
            // 
            // cboComPort
            // 
            this.cboComPort.Caption = "COM port";
            this.cboComPort.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.cboComPort.IsMandatory = true;
            this.cboComPort.Location = new System.Drawing.Point(80, 6);
            this.cboComPort.Name = "cboComPort";
            this.cboComPort.ReadOnly = false;
            this.cboComPort.SelectedValue = -1;
            this.cboComPort.Size = new System.Drawing.Size(128, 20);
            this.cboComPort.TabIndex = 1;
            this.cboComPort.SelectedIndexChanged += new System.EventHandler(this.cboComPort_SelectedIndexChanged);
            // 
            // txtComPort
            // 
            this.txtComPort.Caption = "COM port";
            this.txtComPort.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Lower;
            this.txtComPort.DecimalPlaces = 0;
            this.txtComPort.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.txtComPort.IsMandatory = true;
            this.txtComPort.Location = new System.Drawing.Point(80, 6);
            this.txtComPort.MaxLength = 10;
            this.txtComPort.MaxNumericValue = 99;
            this.txtComPort.MinNumericValue = 0;
            this.txtComPort.Name = "txtComPort";
            this.txtComPort.NumericValue = 0;
            this.txtComPort.Size = new System.Drawing.Size(33, 19);
            this.txtComPort.Style = Brarira.Windows.Forms.TextBoxStyle.Numeric;
            this.txtComPort.TabIndex = 28;
            this.txtComPort.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtComPort.Visible = false;
            // 
            // tabMap
            // 
            this.tabMap.AutoScroll = true;
            this.tabMap.BackColor = System.Drawing.Color.White;
            this.tabMap.Controls.Add(this.txtJpgQuality);
            this.tabMap.Controls.Add(this.lblJpgQuality);
            this.tabMap.Controls.Add(this.grpColor);
            this.tabMap.Controls.Add(this.lblMapTileCount);
            this.tabMap.Controls.Add(this.cboMapTileCount);
            this.tabMap.Location = new System.Drawing.Point(0, 0);
            this.tabMap.Name = "tabMap";
            this.tabMap.Size = new System.Drawing.Size(232, 242);
            this.tabMap.Text = "Maps";
            // 
            // txtJpgQuality
            // 
            this.txtJpgQuality.Caption = "JPEG quality";
            this.txtJpgQuality.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Lower;
            this.txtJpgQuality.DecimalPlaces = 0;
            this.txtJpgQuality.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.txtJpgQuality.IsMandatory = true;
            this.txtJpgQuality.Location = new System.Drawing.Point(124, 28);
            this.txtJpgQuality.MaxLength = 10;
            this.txtJpgQuality.MaxNumericValue = 90;
            this.txtJpgQuality.MinNumericValue = 50;
            this.txtJpgQuality.Name = "txtJpgQuality";
            this.txtJpgQuality.NumericValue = 0;
            this.txtJpgQuality.Size = new System.Drawing.Size(40, 19);
            this.txtJpgQuality.Style = Brarira.Windows.Forms.TextBoxStyle.Numeric;
            this.txtJpgQuality.TabIndex = 1;
            this.txtJpgQuality.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblJpgQuality
            // 
            this.lblJpgQuality.BackColor = System.Drawing.Color.White;
            this.lblJpgQuality.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.lblJpgQuality.Location = new System.Drawing.Point(4, 32);
            this.lblJpgQuality.Name = "lblJpgQuality";
            this.lblJpgQuality.Size = new System.Drawing.Size(120, 16);
            this.lblJpgQuality.Text = "JPEG quality (50-90):";
            // 
            // grpColor
            // 
            this.grpColor.Controls.Add(this.picRemainingColor);
            this.grpColor.Controls.Add(this.lblRemainingColor);
            this.grpColor.Controls.Add(this.picFoundColor);
            this.grpColor.Controls.Add(this.lblFoundColor);
            this.grpColor.Controls.Add(this.picWaypointColor);
            this.grpColor.Controls.Add(this.lblWaypointColor);
            this.grpColor.Controls.Add(this.picCurrentColor);
            this.grpColor.Controls.Add(this.lblCurrentColor);
            this.grpColor.Controls.Add(this.picPositionColor3);
            this.grpColor.Controls.Add(this.lblPositionColor2);
            this.grpColor.Controls.Add(this.picPositionColor2);
            this.grpColor.Controls.Add(this.lblPositionColor3);
            this.grpColor.Controls.Add(this.picPositionColor1);
            this.grpColor.Controls.Add(this.lblPositionColor1);
            this.grpColor.Controls.Add(this.picTrackColor);
            this.grpColor.Controls.Add(this.lblTrackColor);
            this.grpColor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.grpColor.Location = new System.Drawing.Point(4, 52);
            this.grpColor.Name = "grpColor";
            this.grpColor.Size = new System.Drawing.Size(156, 176);
            this.grpColor.TabIndex = 2;
            this.grpColor.TabStop = false;
            this.grpColor.Text = "Colours - tap to change";
            // 
            // picRemainingColor
            // 
            this.picRemainingColor.Location = new System.Drawing.Point(124, 156);
            this.picRemainingColor.Name = "picRemainingColor";
            this.picRemainingColor.Size = new System.Drawing.Size(16, 16);
            this.picRemainingColor.Click += new System.EventHandler(this.picColor_Click);
            // 
            // lblRemainingColor
            // 
            this.lblRemainingColor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.lblRemainingColor.Location = new System.Drawing.Point(4, 156);
            this.lblRemainingColor.Name = "lblRemainingColor";
            this.lblRemainingColor.Size = new System.Drawing.Size(120, 16);
            this.lblRemainingColor.Text = "Remaining Caches:";
            // 
            // picFoundColor
            // 
            this.picFoundColor.Location = new System.Drawing.Point(124, 136);
            this.picFoundColor.Name = "picFoundColor";
            this.picFoundColor.Size = new System.Drawing.Size(16, 16);
            this.picFoundColor.Click += new System.EventHandler(this.picColor_Click);
            // 
            // lblFoundColor
            // 
            this.lblFoundColor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.lblFoundColor.Location = new System.Drawing.Point(4, 136);
            this.lblFoundColor.Name = "lblFoundColor";
            this.lblFoundColor.Size = new System.Drawing.Size(120, 16);
            this.lblFoundColor.Text = "Found Caches:";
            // 
            // picWaypointColor
            // 
            this.picWaypointColor.Location = new System.Drawing.Point(124, 116);
            this.picWaypointColor.Name = "picWaypointColor";
            this.picWaypointColor.Size = new System.Drawing.Size(16, 16);
            this.picWaypointColor.Click += new System.EventHandler(this.picColor_Click);
            // 
            // lblWaypointColor
            // 
            this.lblWaypointColor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.lblWaypointColor.Location = new System.Drawing.Point(4, 116);
            this.lblWaypointColor.Name = "lblWaypointColor";
            this.lblWaypointColor.Size = new System.Drawing.Size(120, 16);
            this.lblWaypointColor.Text = "Cache Waypoints:";
            // 
            // picCurrentColor
            // 
            this.picCurrentColor.Location = new System.Drawing.Point(124, 96);
            this.picCurrentColor.Name = "picCurrentColor";
            this.picCurrentColor.Size = new System.Drawing.Size(16, 16);
            this.picCurrentColor.Click += new System.EventHandler(this.picColor_Click);
            // 
            // lblCurrentColor
            // 
            this.lblCurrentColor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.lblCurrentColor.Location = new System.Drawing.Point(4, 96);
            this.lblCurrentColor.Name = "lblCurrentColor";
            this.lblCurrentColor.Size = new System.Drawing.Size(120, 16);
            this.lblCurrentColor.Text = "Current Cache:";
            // 
            // picPositionColor3
            // 
            this.picPositionColor3.Location = new System.Drawing.Point(124, 76);
            this.picPositionColor3.Name = "picPositionColor3";
            this.picPositionColor3.Size = new System.Drawing.Size(16, 16);
            this.picPositionColor3.Click += new System.EventHandler(this.picColor_Click);
            // 
            // lblPositionColor2
            // 
            this.lblPositionColor2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.lblPositionColor2.Location = new System.Drawing.Point(4, 76);
            this.lblPositionColor2.Name = "lblPositionColor2";
            this.lblPositionColor2.Size = new System.Drawing.Size(120, 16);
            this.lblPositionColor2.Text = "Current pos\'n 3:";
            // 
            // picPositionColor2
            // 
            this.picPositionColor2.Location = new System.Drawing.Point(124, 56);
            this.picPositionColor2.Name = "picPositionColor2";
            this.picPositionColor2.Size = new System.Drawing.Size(16, 16);
            this.picPositionColor2.Click += new System.EventHandler(this.picColor_Click);
            // 
            // lblPositionColor3
            // 
            this.lblPositionColor3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.lblPositionColor3.Location = new System.Drawing.Point(4, 56);
            this.lblPositionColor3.Name = "lblPositionColor3";
            this.lblPositionColor3.Size = new System.Drawing.Size(120, 16);
            this.lblPositionColor3.Text = "Current pos\'n 2:";
            // 
            // picPositionColor1
            // 
            this.picPositionColor1.Location = new System.Drawing.Point(124, 36);
            this.picPositionColor1.Name = "picPositionColor1";
            this.picPositionColor1.Size = new System.Drawing.Size(16, 16);
            this.picPositionColor1.Click += new System.EventHandler(this.picColor_Click);
            // 
            // lblPositionColor1
            // 
            this.lblPositionColor1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.lblPositionColor1.Location = new System.Drawing.Point(4, 36);
            this.lblPositionColor1.Name = "lblPositionColor1";
            this.lblPositionColor1.Size = new System.Drawing.Size(120, 16);
            this.lblPositionColor1.Text = "Current pos\'n 1:";
            // 
            // picTrackColor
            // 
            this.picTrackColor.Location = new System.Drawing.Point(124, 16);
            this.picTrackColor.Name = "picTrackColor";
            this.picTrackColor.Size = new System.Drawing.Size(16, 16);
            this.picTrackColor.Click += new System.EventHandler(this.picColor_Click);
            // 
            // lblTrackColor
            // 
            this.lblTrackColor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.lblTrackColor.Location = new System.Drawing.Point(4, 16);
            this.lblTrackColor.Name = "lblTrackColor";
            this.lblTrackColor.Size = new System.Drawing.Size(120, 16);
            this.lblTrackColor.Text = "Track:";
            // 
            // lblMapTileCount
            // 
            this.lblMapTileCount.BackColor = System.Drawing.Color.White;
            this.lblMapTileCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.lblMapTileCount.Location = new System.Drawing.Point(4, 8);
            this.lblMapTileCount.Name = "lblMapTileCount";
            this.lblMapTileCount.Size = new System.Drawing.Size(120, 16);
            this.lblMapTileCount.Text = "Map tile count:";
            // 
            // cboMapTileCount
            // 
            this.cboMapTileCount.Caption = "Map tile count";
            this.cboMapTileCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.cboMapTileCount.IsMandatory = true;
            this.cboMapTileCount.Location = new System.Drawing.Point(124, 4);
            this.cboMapTileCount.Name = "cboMapTileCount";
            this.cboMapTileCount.ReadOnly = false;
            this.cboMapTileCount.SelectedValue = -1;
            this.cboMapTileCount.Size = new System.Drawing.Size(80, 20);
            this.cboMapTileCount.TabIndex = 0;
            // 
            // tabWeb
            // 
            this.tabWeb.Controls.Add(this.txtPassword);
            this.tabWeb.Controls.Add(this.lblPassword);
            this.tabWeb.Controls.Add(this.txtUsername);
            this.tabWeb.Controls.Add(this.lblUsername);
            this.tabWeb.Controls.Add(this.txtWebTimeout);
            this.tabWeb.Controls.Add(this.lblWebTimeout);
            this.tabWeb.Location = new System.Drawing.Point(0, 0);
            this.tabWeb.Name = "tabWeb";
            this.tabWeb.Size = new System.Drawing.Size(232, 242);
            this.tabWeb.Text = "Web";
            // 
            // txtPassword
            // 
            this.txtPassword.Caption = "Data folder";
            this.txtPassword.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Lower;
            this.txtPassword.DecimalPlaces = 0;
            this.txtPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.txtPassword.IsMandatory = true;
            this.txtPassword.Location = new System.Drawing.Point(68, 28);
            this.txtPassword.MaxNumericValue = 999999999;
            this.txtPassword.MinNumericValue = -999999999;
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.NumericValue = 0;
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(152, 19);
            this.txtPassword.Style = Brarira.Windows.Forms.TextBoxStyle.Normal;
            this.txtPassword.TabIndex = 1;
            // 
            // lblPassword
            // 
            this.lblPassword.BackColor = System.Drawing.Color.White;
            this.lblPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.lblPassword.Location = new System.Drawing.Point(4, 32);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(72, 16);
            this.lblPassword.Text = "Password:";
            // 
            // txtUsername
            // 
            this.txtUsername.Caption = "Data folder";
            this.txtUsername.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Lower;
            this.txtUsername.DecimalPlaces = 0;
            this.txtUsername.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.txtUsername.IsMandatory = true;
            this.txtUsername.Location = new System.Drawing.Point(68, 4);
            this.txtUsername.MaxNumericValue = 999999999;
            this.txtUsername.MinNumericValue = -999999999;
            this.txtUsername.Name = "txtUsername";
            this.txtUsername.NumericValue = 0;
            this.txtUsername.Size = new System.Drawing.Size(152, 19);
            this.txtUsername.Style = Brarira.Windows.Forms.TextBoxStyle.Normal;
            this.txtUsername.TabIndex = 0;
            // 
            // lblUsername
            // 
            this.lblUsername.BackColor = System.Drawing.Color.White;
            this.lblUsername.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.lblUsername.Location = new System.Drawing.Point(4, 8);
            this.lblUsername.Name = "lblUsername";
            this.lblUsername.Size = new System.Drawing.Size(72, 16);
            this.lblUsername.Text = "Username:";
            // 
            // txtWebTimeout
            // 
            this.txtWebTimeout.Caption = "Data folder";
            this.txtWebTimeout.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Lower;
            this.txtWebTimeout.DecimalPlaces = 0;
            this.txtWebTimeout.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.txtWebTimeout.IsMandatory = true;
            this.txtWebTimeout.Location = new System.Drawing.Point(68, 52);
            this.txtWebTimeout.MaxLength = 10;
            this.txtWebTimeout.MaxNumericValue = 90;
            this.txtWebTimeout.MinNumericValue = 1;
            this.txtWebTimeout.Name = "txtWebTimeout";
            this.txtWebTimeout.NumericValue = 0;
            this.txtWebTimeout.Size = new System.Drawing.Size(53, 19);
            this.txtWebTimeout.Style = Brarira.Windows.Forms.TextBoxStyle.Numeric;
            this.txtWebTimeout.TabIndex = 2;
            this.txtWebTimeout.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblWebTimeout
            // 
            this.lblWebTimeout.BackColor = System.Drawing.Color.White;
            this.lblWebTimeout.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.lblWebTimeout.Location = new System.Drawing.Point(4, 56);
            this.lblWebTimeout.Name = "lblWebTimeout";
            this.lblWebTimeout.Size = new System.Drawing.Size(72, 16);
            this.lblWebTimeout.Text = "Timeout (s):";
            // 
            // inputPanel
            // 
            this.inputPanel.EnabledChanged += new System.EventHandler(this.inputPanel_EnabledChanged);
            // 
            // pnlSIP
            // 
            this.pnlSIP.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlSIP.Location = new System.Drawing.Point(0, 268);
            this.pnlSIP.Name = "pnlSIP";
            this.pnlSIP.Size = new System.Drawing.Size(240, 0);
            this.pnlSIP.Visible = false;
            // 
            // Options
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.pnlSIP);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Menu = this.mainMenu;
            this.MinimizeBox = false;
            this.Name = "Options";
            this.Text = "GeoScout Options";
            this.Load += new System.EventHandler(this.Options_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Options_Closing);
            this.tabControl.ResumeLayout(false);
            this.tabGeneral.ResumeLayout(false);
            this.groupDistance.ResumeLayout(false);
            this.tabCategory.ResumeLayout(false);
            this.pnlEntry.ResumeLayout(false);
            this.tabPosition.ResumeLayout(false);
            this.grpPosition.ResumeLayout(false);
            this.grpPositionFormat.ResumeLayout(false);
            this.tabGps.ResumeLayout(false);
            this.tabMap.ResumeLayout(false);
            this.grpColor.ResumeLayout(false);
            this.tabWeb.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Event handlers
        private void Options_Load(object sender, EventArgs e)
        {
            // Set before anything else and cleared at the very end, so every programmatic Checked
            // change made in between is seen by the handlers as part of loading.
            _isLoading = true;

            // Each item's value is the int of a Function member and its text is that member's
            // name, so Options_Closing can cast SelectedValue straight back to Function.
            cboStartup.Items.Add(new ComboItem((int)Function.Map, Function.Map.ToString()));
            cboStartup.Items.Add(new ComboItem((int)Function.Position, Function.Position.ToString()));
            cboStartup.Items.Add(new ComboItem((int)Function.Navigate, Function.Navigate.ToString()));
            cboStartup.Items.Add(new ComboItem((int)Function.Cache, Function.Cache.ToString()));
            lvwCategories.Font = new Font("Microsoft Sans Serif", 7, FontStyle.Regular);
            lvwCategories.Columns.Add(new Brarira.Windows.Forms.ColumnHeader("Cache Category", 200, HorizontalAlignment.Left));
            // Besides filling the list, this disables Edit and Delete, because the freshly loaded
            // list has no selection.
            LoadCategories();
            // The registry is scanned only in list mode. Any exception during the scan switches to
            // text-box mode through the shared flag, which Options_Closing and btnDetect_Click
            // also read.
            if (Settings.GpsComPortShowTextbox == false)
            {
                try
                {
                    string[] builtIn;
                    string port;
                    // Each subkey under HKLM\Drivers\BuiltIn describes one driver; only those
                    // whose Prefix value reads COM become list entries.
                    RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Drivers\BuiltIn");
                    builtIn = rk.GetSubKeyNames();
                    for (int i = 0; i < builtIn.Length; i++)
                    {
                        // Add COM ports
                        rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Drivers\BuiltIn\" + builtIn[i]);
                        port = rk.GetValue("Prefix", "").ToString();
                        // Registry strings can carry a terminating NUL, so the text is cut at the
                        // first "\0" before the comparison; for example "COM\0" becomes "COM".
                        int temp = port.IndexOf("\0");
                        if (temp != -1)
                        {
                            port = port.Substring(0, temp);
                        }
                        // Index defaults to 0 when absent. A value that is not an int makes this
                        // cast throw, which lands in the catch below. For example, Index 3 with
                        // FriendlyName "Serial" produces item value 3 with the text "COM3:
                        // Serial".
                        int index = (int)rk.GetValue("Index", 0);
                        // Upper-casing makes a prefix such as "com" match as well.
                        if (port.ToUpper() == "COM")
                        {
                            // Falls back to the subkey name when the driver has no FriendlyName,
                            // then trims any NUL in the same way as the prefix.
                            string friendlyName;
                            // Override default device name for COM port
                            friendlyName = rk.GetValue("FriendlyName", builtIn[i]).ToString();
                            temp = friendlyName.IndexOf("\0");
                            if (temp != -1)
                            {
                                friendlyName = friendlyName.Substring(0, temp);
                            }
                            // Add COM port to list
                            cboComPort.Items.Add(new ComboItem(index, "COM" + index.ToString() + ": " + friendlyName));
                        }
                        rk.Close();
                    }
                }
                catch
                {
                    // Permanently switches the GPS tab to manual entry, including this load,
                    // because the check below reads the flag again.
                    Settings.GpsComPortShowTextbox = true;
                }
            }
            // Tested separately rather than as an else, so a failed scan above drops straight into
            // text-box mode during the same load.
            if (Settings.GpsComPortShowTextbox == true)
            {
                btnGpsComPortShowTextbox.Visible = false;
                txtComPort.Visible = true;
                cboComPort.Visible = false;
            }
            // Each item's value equals its text; the stored GpsBaudRate is selected by matching
            // these int values, and Options_Closing saves the selected int.
            cboBaudRate.Items.Add(new ComboItem(2400, "2400"));
            cboBaudRate.Items.Add(new ComboItem(4800, "4800"));
            cboBaudRate.Items.Add(new ComboItem(9600, "9600"));
            cboBaudRate.Items.Add(new ComboItem(19200, "19200"));
            cboBaudRate.Items.Add(new ComboItem(38400, "38400"));
            cboBaudRate.Items.Add(new ComboItem(57600, "57600"));
            cboBaudRate.Items.Add(new ComboItem(115200, "115200"));
            // Only the ints 9 and 25 are stored; the labels are for display only.
            cboMapTileCount.Items.Add(new ComboItem(9, "9 - 9km²"));
            cboMapTileCount.Items.Add(new ComboItem(25, "25 - 25km²"));

            // Display settings       
            cboStartup.SelectedValue = (int)Settings.StartupFunction;
            txtMapFolder.Text = Settings.MapFolder;
            txtSpoilerFolder.Text = Settings.SpoilerFolder;

            // Distance
            optDistanceMilesYards.Checked = (Settings.DistanceUnits == DistanceUnit.Miles);
            // Each radio button is tied to one enum value. If the stored unit matches none of
            // them, all four stay unchecked, and the else-if chain in Options_Closing then leaves
            // DistanceUnits unchanged.
            optDistanceMilesFeet.Checked = (Settings.DistanceUnits == DistanceUnit.MilesFeet);
            optDistanceKilometre.Checked = (Settings.DistanceUnits == DistanceUnit.Kilometre);
            optDistanceNauticalMile.Checked = (Settings.DistanceUnits == DistanceUnit.NauticalMile);

            // General
            chkNoDisclaimer.Checked = Settings.NoDisclaimer;
            chkShortTabs.Checked = Settings.ShortTabs;

            // Position
            posHome.Latitude = Settings.HomePosition.Latitude;
            posHome.Longitude = Settings.HomePosition.Longitude;
            // The mapping is option 1 to DDmmmm, option 2 to DDDDDD and option 3 to DDmmss;
            // Options_Closing uses the same mapping when saving.
            optPositionFormat1.Checked = (Settings.PositionFormat == PositionFormat.DDmmmm);
            optPositionFormat2.Checked = (Settings.PositionFormat == PositionFormat.DDDDDD);
            optPositionFormat3.Checked = (Settings.PositionFormat == PositionFormat.DDmmss);

            // GPS
            if (Settings.GpsComPortShowTextbox == true)
            {
                // -1 means no port is stored. In that case the text box keeps its designer value
                // rather than showing -1, which lies outside its 0-99 range.
                if (Settings.GpsComPort != -1)
                {
                    txtComPort.NumericValue = Settings.GpsComPort;
                }
            }
            else
            {
                // In list mode the port is selected by matching its COM index against the item
                // values built in the scan above.
                cboComPort.SelectedValue = Settings.GpsComPort;
            }
            cboBaudRate.SelectedValue = Settings.GpsBaudRate;
            // The Bluetooth option is enabled only when \Windows\bthutil.dll exists. Otherwise a
            // stored true is shown unticked, and saving then writes false.
            chkBluetooth.Enabled = (File.Exists(@"\Windows\bthutil.dll"));
            chkBluetooth.Checked = (Settings.GpsIsBluetooth && chkBluetooth.Enabled);
            chkAutostartGps.Checked = Settings.GpsAutostart;
            chkSystemTime.Checked = Settings.GpsUseSystemTime;
            // The emulation and NMEA flags live on Program rather than Settings, but they are
            // loaded and saved the same way.
            chkEmulation.Checked = Program.GpsIsEmulation;
            chkWriteNmea.Checked = Program.GpsWriteNmeaFile;

            // Map
            txtJpgQuality.NumericValue = Settings.JpgQuality;
            cboMapTileCount.SelectedValue = Settings.MapTileCount;
            // Each colour is held as a picture box background; picColor_Click edits BackColor and
            // Options_Closing reads it back.
            picTrackColor.BackColor = Settings.TrackColor;
            picPositionColor1.BackColor = Settings.PositionColor1;
            picPositionColor2.BackColor = Settings.PositionColor2;
            picPositionColor3.BackColor = Settings.PositionColor3;
            picCurrentColor.BackColor = Settings.CurrentColor;
            picWaypointColor.BackColor = Settings.WaypointColor;
            picFoundColor.BackColor = Settings.FoundColor;
            picRemainingColor.BackColor = Settings.RemainingColor;

            // Web
            txtUsername.Text = Settings.Username;
            txtPassword.Text = Settings.Password;
            txtWebTimeout.NumericValue = Settings.WebTimeout;

            _isLoading = false;
        }

        /// <summary>
        /// Tab indexes follow the order of the pages in tabControl: 0 General, 2 Position, 3 GPS, 4
        /// Maps, 5 Web. Each check that fails sets e.Cancel and returns, so no setting is written
        /// unless all of them pass.
        /// </summary>
        private void Options_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                // Validate reports a problem by throwing ValidationException, whose message is
                // shown to the user before the close is cancelled.
                cboStartup.Validate();
            }
            catch (ValidationException vex)
            {
                e.Cancel = true;
                MessageBox.Show(vex.Message, Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return;
            }

            // Directory.Exists is false for an empty or missing path, so both folder fields must
            // name existing directories.
            if (Directory.Exists(txtMapFolder.Text) == false)
            {
                e.Cancel = true;
                tabControl.SelectedIndex = 0;
                txtMapFolder.Focus();
                MessageBox.Show("Map folder cannot be found.", Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return;
            }

            if (Directory.Exists(txtSpoilerFolder.Text) == false)
            {
                e.Cancel = true;
                tabControl.SelectedIndex = 0;
                txtSpoilerFolder.Focus();
                MessageBox.Show("Spoiler folder cannot be found.", Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return;
            }

            // Only the home position check switches tab without moving focus to a control.
            if (posHome.IsValid == false)
            {
                e.Cancel = true;
                tabControl.SelectedIndex = 2;
                MessageBox.Show("Home position is not valid.", Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return;
            }
            // Emulation and writing an NMEA file cannot be ticked together; the user must clear
            // one of them before the dialog can close.
            if (chkEmulation.Checked == true && chkWriteNmea.Checked == true)
            {
                e.Cancel = true;
                tabControl.SelectedIndex = 3;
                MessageBox.Show("You cannot select both emulation and write NMEA at the same time.", Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return;
            }

            try
            {
                // Both map fields are checked in one try block, so whichever throws first supplies
                // the message; txtJpgQuality has a designer range of 50-90.
                cboMapTileCount.Validate();
                txtJpgQuality.Validate();
            }
            catch (ValidationException vex)
            {
                e.Cancel = true;
                tabControl.SelectedIndex = 4;
                MessageBox.Show(vex.Message, Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return;
            }

            // Missing credentials only trigger a warning. The default button is No, which keeps
            // the dialog open on the Web tab; Yes continues with the save.
            if (txtUsername.Text == String.Empty || txtPassword.Text == String.Empty)
            {
                if (MessageBox.Show("If you do not supply a username / password for geocaching.com lat/long data cannot be retrieved from the web.\nDo you want to continue without this information?.",
                    Brarira.Framework.CE.Program.Title, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No)
                {
                    e.Cancel = true;
                    tabControl.SelectedIndex = 5;
                    txtUsername.Focus();
                    return;
                }
            }

            // Save settings
            Settings.StartupFunction = (Function)cboStartup.SelectedValue;
            // Saving starts here, and everything below runs only after all checks above have
            // passed.
            Settings.MapFolder = txtMapFolder.Text;
            Settings.SpoilerFolder = txtSpoilerFolder.Text;

            // Distance
            if (optDistanceMilesYards.Checked)
            {
                Settings.DistanceUnits = DistanceUnit.Miles;
            }
            else if (optDistanceMilesFeet.Checked)
            {
                Settings.DistanceUnits = DistanceUnit.MilesFeet;
            }
            else if (optDistanceKilometre.Checked)
            {
                Settings.DistanceUnits = DistanceUnit.Kilometre;
            }
            else if (optDistanceNauticalMile.Checked)
            {
                Settings.DistanceUnits = DistanceUnit.NauticalMile;
            }

            // General
            Settings.NoDisclaimer = chkNoDisclaimer.Checked;
            Settings.ShortTabs = chkShortTabs.Checked;

            //Position
            Settings.HomePosition = posHome.Value;
            // A home position that passed the check is saved before the format, and the format
            // chain mirrors the mapping used in Options_Load.
            if (optPositionFormat1.Checked)
            {
                Settings.PositionFormat = Gps.PositionFormat.DDmmmm;
            }
            else if (optPositionFormat2.Checked)
            {
                Settings.PositionFormat = Gps.PositionFormat.DDDDDD;
            }
            else if (optPositionFormat3.Checked)
            {
                Settings.PositionFormat = Gps.PositionFormat.DDmmss;
            }

            // GPS
            if (Settings.GpsComPortShowTextbox == true)
            {
                // An empty box stores the -1 sentinel that Options_Load checks for; otherwise the
                // numeric value is saved, for example "4" saves 4.
                if (txtComPort.Text == String.Empty)
                {
                    Settings.GpsComPort = -1;
                }
                else
                {
                    Settings.GpsComPort = (int)txtComPort.NumericValue;
                }
            }
            else
            {
                // In list mode the saved port is the selected item's COM index; the designer
                // initialises SelectedValue to -1.
                Settings.GpsComPort = (int)cboComPort.SelectedValue;
            }
            Settings.GpsBaudRate = (int)cboBaudRate.SelectedValue;
            Settings.GpsAutostart = chkAutostartGps.Checked;
            Settings.GpsIsBluetooth = chkBluetooth.Checked;
            Settings.GpsUseSystemTime = chkSystemTime.Checked;
            // These two flags go back to Program, matching where Options_Load read them.
            Program.GpsIsEmulation = chkEmulation.Checked;
            Program.GpsWriteNmeaFile = chkWriteNmea.Checked;

            // Map
            Settings.MapTileCount = (int)cboMapTileCount.SelectedValue;
            Settings.JpgQuality = (int)txtJpgQuality.NumericValue;
            Settings.TrackColor = picTrackColor.BackColor;
            Settings.PositionColor1 = picPositionColor1.BackColor;
            Settings.PositionColor2 = picPositionColor2.BackColor;
            Settings.PositionColor3 = picPositionColor3.BackColor;
            Settings.CurrentColor = picCurrentColor.BackColor;
            Settings.WaypointColor = picWaypointColor.BackColor;
            Settings.FoundColor = picFoundColor.BackColor;
            Settings.RemainingColor = picRemainingColor.BackColor;

            // Web
            Settings.Username = txtUsername.Text;
            Settings.Password = txtPassword.Text;
            Settings.WebTimeout = (int)txtWebTimeout.NumericValue;

            // The input panel is hidden before the form closes.
            inputPanel.Enabled = false;
            // DialogResult OK is reached only after every check has passed and all values have
            // been written.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnMapFolder_Click(object sender, EventArgs e)
        {
            // The browser starts at the saved folder rather than the text box's current text; any
            // result other than Cancel copies the chosen path into the text box.
            using (Brarira.Windows.Forms.FolderBrowserDialog browser = new Brarira.Windows.Forms.FolderBrowserDialog())
            {
                browser.SelectedPath = Settings.MapFolder;
                if (browser.ShowDialog() != DialogResult.Cancel)
                {
                    txtMapFolder.Text = browser.SelectedPath;
                }
            }
        }

        private void btnSpoilerFolder_Click(object sender, EventArgs e)
        {
            // Works the same way as the map folder browser, but for the spoiler folder setting and
            // text box.
            using (Brarira.Windows.Forms.FolderBrowserDialog browser = new Brarira.Windows.Forms.FolderBrowserDialog())
            {
                browser.SelectedPath = Settings.SpoilerFolder;
                if (browser.ShowDialog() != DialogResult.Cancel)
                {
                    txtSpoilerFolder.Text = browser.SelectedPath;
                }
            }
        }

        private void lvwCategories_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With no selection the id returns to -1 and Edit and Delete are disabled, so neither
            // acts on a stale row.
            if (lvwCategories.SelectedIndices.Count == 0)
            {
                _currentCategoryId = -1;
                btnEdit.Enabled = false;
                btnDelete.Enabled = false;
            }
            else
            {
                // Tag holds the category Id set in LoadCategories; only the first selected row is
                // used.
                _currentCategoryId = (int)lvwCategories.Items[lvwCategories.SelectedIndices[0]].Tag;
                btnEdit.Enabled = true;
                btnDelete.Enabled = true;
            }
        }

        private void btnNew_Click(object sender, EventArgs e)
        {
            // Resets the id so ShowCategory builds the CacheCategory from -1 rather than from
            // whichever row is selected.
            _currentCategoryId = -1;
            ShowCategory();
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            ShowCategory();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // Acts on the row chosen in lvwCategories_SelectedIndexChanged; the button is enabled
            // only while a row is selected. A failure shows the exception message, and the list is
            // then not reloaded.
            CacheCategory category = new CacheCategory(_currentCategoryId);
            try
            {
                category.Delete();
                LoadCategories();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        private void LoadCategories()
        {
            // Clearing the items drops the selection, so Edit and Delete are disabled here to
            // match the empty selection.
            btnEdit.Enabled = false;
            btnDelete.Enabled = false;

            System.Windows.Forms.ListViewItem item;
            // BeginUpdate and EndUpdate batch the redraw while the list is rebuilt from
            // GetCacheCategorys, and each item's Tag carries the category Id.
            lvwCategories.BeginUpdate();
            lvwCategories.Items.Clear();

            foreach (CacheCategory category in CacheCategory.GetCacheCategorys())
            {
                item = new System.Windows.Forms.ListViewItem(category.Description);
                item.Tag = category.Id;
                lvwCategories.Items.Add(item);
            }
            lvwCategories.EndUpdate();
        }

        private void ShowCategory()
        {
            // The prompt is prefilled with the current description. Cancel or an empty answer
            // returns without saving; otherwise the description is saved and the list reloaded.
            CacheCategory category = new CacheCategory(_currentCategoryId);
            using (InputBox input = new InputBox())
            {
                if (input.ShowDialog("Cache category", category.Description) == DialogResult.Cancel || input.Value == String.Empty)
                {
                    return;
                }
                else
                {
                    try
                    {
                        // The wait cursor is reset in finally, so it is restored on success and
                        // after the error message alike.
                        Cursor.Current = Cursors.WaitCursor;
                        category.Description = input.Value;
                        category.Save();
                        LoadCategories();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                        return;
                    }
                    finally
                    {
                        Cursor.Current = Cursors.Default;
                    }
                }
            }
        }

        private void btnGpsComPortShowTextbox_Click(object sender, EventArgs e)
        {
            // Cancel leaves list mode as it is; OK switches to text-box mode.
            if (MessageBox.Show("This will replace the COM port selection list with a text box to allow you to enter an alternative COM port number.\nYou should only use this option if the COM port you require is not shown in the selection list.\nDo you wish to continue?",
                Brarira.Framework.CE.Program.Title, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Cancel)
            {
                return;
            }
            // The flag is written to Settings straight away, so the switch applies to later loads
            // even if this dialog's close is then cancelled.
            Settings.GpsComPortShowTextbox = true;
            // Carries the selected port over as its COM index, for example item "COM3: Serial"
            // puts "3" in the box.
            if (cboComPort.SelectedIndex != -1)
            {
                txtComPort.Text = cboComPort.SelectedValue.ToString();
            }
            btnGpsComPortShowTextbox.Visible = false;
            txtComPort.Visible = true;
            cboComPort.Visible = false;
        }

        private void cboComPort_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ticks Bluetooth when the selected text contains "BT", for example "COM8: BT GPS";
            // choosing another port never unticks it.
            if (cboComPort.SelectedIndex != -1 && cboComPort.SelectedText.IndexOf("BT") != -1)
            {
                chkBluetooth.Checked = true;
            }
        }

        private void chkNoDisclaimer_CheckStateChanged(object sender, EventArgs e)
        {
            // The prompt appears only when the user ticks the box. Cancel unticks it, which raises
            // this event again with Checked false, so no second prompt appears.
            if (_isLoading == false && chkNoDisclaimer.Checked == true)
            {
                if (MessageBox.Show("Please confirm that you accept all the conditions of the disclaimer on behalf of ALL users of this device.",
                    Brarira.Framework.CE.Program.Title, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Cancel)
                {
                    chkNoDisclaimer.Checked = false;
                }
            }
        }

        private void inputPanel_EnabledChanged(object sender, EventArgs e)
        {
            try
            {
                // The bottom panel mirrors the input panel's visibility and bounds, so the docked
                // tab control shrinks above the keyboard; any exception here is ignored.
                pnlSIP.Visible = inputPanel.Enabled;
                pnlSIP.Bounds = inputPanel.Bounds;
            }
            catch { }
        }
        #endregion

        private void btnDetect_Click(object sender, EventArgs e)
        {
            // Auto-detect runs only while the receiver is off and is refused otherwise.
            if (Program.Gps.Status != ReceiverStatus.Off)
            {
                MessageBox.Show("GPS is already running.\nPlease stop the GPS to perform auto-detect.", Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return;
            }

            try
            {
                // On success the detected port and baud rate go into whichever COM control is
                // active; nothing is saved until the dialog closes with OK.
                if (Program.Gps.AutoDetect() == true)
                {
                    if (Settings.GpsComPortShowTextbox == true)
                    {
                        txtComPort.NumericValue = Program.Gps.CommPort;
                    }
                    else
                    {
                        cboComPort.SelectedValue = Program.Gps.CommPort;
                    }
                    cboBaudRate.SelectedValue = Program.Gps.BaudRate;
                    MessageBox.Show("GPS detected on COM" + Program.Gps.CommPort.ToString() + " at " + Program.Gps.BaudRate.ToString(), Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                }
                else
                {
                    MessageBox.Show("Unable to detect GPS.\nPlease ensure that your GPS is switched on.", Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                }
            }
            catch (Brarira.Framework.ActionCancelledException)
            { }
        }

        /// <summary>
        /// One handler serves all eight colour boxes, with sender identifying which box was tapped.
        /// Custom colours are disabled, and the colour changes only when the dialog is not
        /// cancelled.
        /// </summary>
        private void picColor_Click(object sender, EventArgs e)
        {
            PictureBox pic = (PictureBox)sender;
            InTheHand.Windows.Forms.ColorDialog colourDialog = new InTheHand.Windows.Forms.ColorDialog();
            colourDialog.AllowFullOpen = false;
            colourDialog.FullOpen = false;
            colourDialog.Color = pic.BackColor;
            if (colourDialog.ShowDialog() != DialogResult.Cancel)
            {
                pic.BackColor = colourDialog.Color;
            }
            colourDialog.Dispose();
            colourDialog = null;
        }
	}
}
