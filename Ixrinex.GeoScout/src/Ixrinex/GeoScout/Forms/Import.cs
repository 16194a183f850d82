/*
 * A multi-step dialog that brings geocache data into the app, either from the web (by waypoint
 * code, or the nearest caches to a postcode or position), from a GPX or LOC file, or from a chosen
 * folder. Four panels are all docked to fill the form, and btnNext_Click and btnBack_Click move
 * between them by checking which one is currently visible, so only one should be visible at a
 * time. Every import runs through the single Cache object created in Import_Load. That object's
 * Progress events are forwarded to a Progress window, which _progress holds only while an import
 * is running. Option values are loaded from Settings in the constructor and written back in
 * Import_Closing. A successful import sets DialogResult to OK and closes the form, after which the
 * caller can read the Cache property.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using Diags = System.Diagnostics;
using Brarira.Windows.Forms;
using Brarira.Framework;
using Brarira.Framework.CE;
using Brarira.Framework.Forms;
using Ixrinex.Geocaching;
using Ixrinex.Gps;
using Ixrinex.Gps.Controls;

namespace Ixrinex.GeoScout.Forms
{
	public class Import : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.Panel pnlStart;
		private Brarira.Windows.Forms.GroupBox grpMode;
		private System.Windows.Forms.CheckBox chkDownloadMaps;
		private System.Windows.Forms.CheckBox chkFullDetails;
		private System.Windows.Forms.RadioButton optModeGpx;
		private System.Windows.Forms.RadioButton optModeLoc;
		private System.Windows.Forms.RadioButton optModeWeb;
		private System.Windows.Forms.Panel pnlWeb;
		private Brarira.Windows.Forms.GroupBox grpWeb;
		private Brarira.Windows.Forms.TextBox txtCodePrefix;
		private Brarira.Windows.Forms.TextBox txtCode;
		private System.Windows.Forms.RadioButton optWebPostcode;
		private System.Windows.Forms.RadioButton optWebPosition;
		private System.Windows.Forms.RadioButton optWebCode;
		private Position2 posPosition;
		private Brarira.Windows.Forms.TextBox txtPostcode;
		private System.Windows.Forms.CheckBox chkDelete;
		private System.Windows.Forms.CheckBox chkSkipExisting;
		private Microsoft.WindowsCE.Forms.InputPanel inputPanel;
		private Panel pnlSIP;
		private CheckBox chkSkipFound;
		private CheckBox chkDownloadLogs;
		private CheckBox chkDownloadSpoilers;
		private Panel pnlCriteria;
		private Label lblFastMode;
		private CheckBox chkFastMode;
		private Label lblCacheType;
		private Brarira.Windows.Forms.ComboBox cboCacheType;
		private Label lblCacheCount;
		private Brarira.Windows.Forms.TextBox txtCacheCount;
		private Brarira.Windows.Forms.GroupBox grpCriteria;
		private Label lblDifficulty;
		private DomainUpDown dudDifficulty;
		private Label lblTerrain;
		private DomainUpDown dudTerrain;
		/// <summary>
		/// Created in Import_Load rather than in the constructor, so it is null until the form has
		/// loaded; every import path depends on it.
		/// </summary>
		private Cache _cache;
		private RadioButton optModeFolder;
		private Brarira.Windows.Forms.TextBox txtDistance;
		private Label lblDistance;
		private Panel pnlCategory;
		private Brarira.Windows.Forms.GroupBox grpCategory;
		private Label lblCategory;
		private Brarira.Windows.Forms.ComboBox cboCacheCategory;
		private Panel pnlButtons;
		private Button btnBack;
		private Button btnCancel;
		private Button btnNext;
		private Brarira.Windows.Forms.ActionButton btnNewCategory;
		/// <summary>
		/// Non-null only between the start and the finally block of an import; _cache_Progress
		/// checks for null because progress events may arrive when no window is open.
		/// </summary>
		private Progress _progress = null;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Import));
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.pnlStart = new System.Windows.Forms.Panel();
			this.grpMode = new Brarira.Windows.Forms.GroupBox();
			this.optModeFolder = new System.Windows.Forms.RadioButton();
			this.chkDownloadSpoilers = new System.Windows.Forms.CheckBox();
			this.chkDownloadLogs = new System.Windows.Forms.CheckBox();
			this.chkSkipFound = new System.Windows.Forms.CheckBox();
			this.chkSkipExisting = new System.Windows.Forms.CheckBox();
			this.chkDelete = new System.Windows.Forms.CheckBox();
			this.chkFullDetails = new System.Windows.Forms.CheckBox();
			this.chkDownloadMaps = new System.Windows.Forms.CheckBox();
			this.optModeGpx = new System.Windows.Forms.RadioButton();
			this.optModeLoc = new System.Windows.Forms.RadioButton();
			this.optModeWeb = new System.Windows.Forms.RadioButton();
			this.pnlWeb = new System.Windows.Forms.Panel();
			this.grpWeb = new Brarira.Windows.Forms.GroupBox();
			this.txtDistance = new Brarira.Windows.Forms.TextBox();
			this.lblDistance = new System.Windows.Forms.Label();
			this.txtPostcode = new Brarira.Windows.Forms.TextBox();
			this.posPosition = new Ixrinex.Gps.Controls.Position2();
			this.txtCodePrefix = new Brarira.Windows.Forms.TextBox();
			this.txtCode = new Brarira.Windows.Forms.TextBox();
			this.optWebPosition = new System.Windows.Forms.RadioButton();
			this.optWebCode = new System.Windows.Forms.RadioButton();
			this.optWebPostcode = new System.Windows.Forms.RadioButton();
			this.inputPanel = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
			this.pnlSIP = new System.Windows.Forms.Panel();
			this.pnlCriteria = new System.Windows.Forms.Panel();
			this.grpCriteria = new Brarira.Windows.Forms.GroupBox();
			this.lblDifficulty = new System.Windows.Forms.Label();
			this.dudDifficulty = new System.Windows.Forms.DomainUpDown();
			this.lblTerrain = new System.Windows.Forms.Label();
			this.dudTerrain = new System.Windows.Forms.DomainUpDown();
			this.lblCacheCount = new System.Windows.Forms.Label();
			this.txtCacheCount = new Brarira.Windows.Forms.TextBox();
			this.lblFastMode = new System.Windows.Forms.Label();
			this.chkFastMode = new System.Windows.Forms.CheckBox();
			this.lblCacheType = new System.Windows.Forms.Label();
			this.cboCacheType = new Brarira.Windows.Forms.ComboBox();
			this.pnlCategory = new System.Windows.Forms.Panel();
			this.grpCategory = new Brarira.Windows.Forms.GroupBox();
			this.lblCategory = new System.Windows.Forms.Label();
			this.cboCacheCategory = new Brarira.Windows.Forms.ComboBox();
			this.pnlButtons = new System.Windows.Forms.Panel();
			this.btnBack = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnNext = new System.Windows.Forms.Button();
			this.btnNewCategory = new Brarira.Windows.Forms.ActionButton();
			this.pnlStart.SuspendLayout();
			this.grpMode.SuspendLayout();
			this.pnlWeb.SuspendLayout();
			this.grpWeb.SuspendLayout();
			this.pnlCriteria.SuspendLayout();
			this.grpCriteria.SuspendLayout();
			this.pnlCategory.SuspendLayout();
			this.grpCategory.SuspendLayout();
			this.pnlButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlStart
			// 
			this.pnlStart.AutoScroll = true;
			this.pnlStart.Controls.Add(this.grpMode);
			this.pnlStart.Location = new System.Drawing.Point(12, 4);
			this.pnlStart.Name = "pnlStart";
			this.pnlStart.Size = new System.Drawing.Size(240, 216);
			// 
			// grpMode
			// 
			this.grpMode.Controls.Add(this.optModeFolder);
			this.grpMode.Controls.Add(this.chkDownloadSpoilers);
			this.grpMode.Controls.Add(this.chkDownloadLogs);
			this.grpMode.Controls.Add(this.chkSkipFound);
			this.grpMode.Controls.Add(this.chkSkipExisting);
			this.grpMode.Controls.Add(this.chkDelete);
			this.grpMode.Controls.Add(this.chkFullDetails);
			this.grpMode.Controls.Add(this.chkDownloadMaps);
			this.grpMode.Controls.Add(this.optModeGpx);
			this.grpMode.Controls.Add(this.optModeLoc);
			this.grpMode.Controls.Add(this.optModeWeb);
			this.grpMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.grpMode.Location = new System.Drawing.Point(4, 4);
			this.grpMode.Name = "grpMode";
			this.grpMode.Size = new System.Drawing.Size(216, 204);
			this.grpMode.TabIndex = 0;
			this.grpMode.TabStop = false;
			this.grpMode.Text = "Import mode";
			// 
			// optModeFolder
			// 
			this.optModeFolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.optModeFolder.Location = new System.Drawing.Point(109, 20);
			this.optModeFolder.Name = "optModeFolder";
			this.optModeFolder.Size = new System.Drawing.Size(84, 17);
			this.optModeFolder.TabIndex = 1;
			this.optModeFolder.TabStop = false;
			this.optModeFolder.Text = "Folder";
			this.optModeFolder.CheckedChanged += new System.EventHandler(this.optMode_CheckedChanged);
			// 
			// chkDownloadSpoilers
			// 
			this.chkDownloadSpoilers.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.chkDownloadSpoilers.Location = new System.Drawing.Point(8, 123);
			this.chkDownloadSpoilers.Name = "chkDownloadSpoilers";
			this.chkDownloadSpoilers.Size = new System.Drawing.Size(184, 20);
			this.chkDownloadSpoilers.TabIndex = 7;
			this.chkDownloadSpoilers.Text = "Download spoilers from web";
			// 
			// chkDownloadLogs
			// 
			this.chkDownloadLogs.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.chkDownloadLogs.Location = new System.Drawing.Point(8, 103);
			this.chkDownloadLogs.Name = "chkDownloadLogs";
			this.chkDownloadLogs.Size = new System.Drawing.Size(184, 20);
			this.chkDownloadLogs.TabIndex = 6;
			this.chkDownloadLogs.Text = "Download logs from web";
			// 
			// chkSkipFound
			// 
			this.chkSkipFound.Checked = true;
			this.chkSkipFound.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkSkipFound.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.chkSkipFound.Location = new System.Drawing.Point(8, 183);
			this.chkSkipFound.Name = "chkSkipFound";
			this.chkSkipFound.Size = new System.Drawing.Size(184, 20);
			this.chkSkipFound.TabIndex = 10;
			this.chkSkipFound.Text = "Skip found caches";
			// 
			// chkSkipExisting
			// 
			this.chkSkipExisting.Checked = true;
			this.chkSkipExisting.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkSkipExisting.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.chkSkipExisting.Location = new System.Drawing.Point(8, 163);
			this.chkSkipExisting.Name = "chkSkipExisting";
			this.chkSkipExisting.Size = new System.Drawing.Size(184, 20);
			this.chkSkipExisting.TabIndex = 9;
			this.chkSkipExisting.Text = "Skip existing caches";
			// 
			// chkDelete
			// 
			this.chkDelete.Enabled = false;
			this.chkDelete.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.chkDelete.Location = new System.Drawing.Point(8, 143);
			this.chkDelete.Name = "chkDelete";
			this.chkDelete.Size = new System.Drawing.Size(184, 20);
			this.chkDelete.TabIndex = 8;
			this.chkDelete.Text = "Delete file after import";
			// 
			// chkFullDetails
			// 
			this.chkFullDetails.Enabled = false;
			this.chkFullDetails.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.chkFullDetails.Location = new System.Drawing.Point(8, 63);
			this.chkFullDetails.Name = "chkFullDetails";
			this.chkFullDetails.Size = new System.Drawing.Size(184, 20);
			this.chkFullDetails.TabIndex = 4;
			this.chkFullDetails.Text = "Get full cache details from web";
			this.chkFullDetails.CheckStateChanged += new System.EventHandler(this.chkFullDetails_CheckedChanged);
			// 
			// chkDownloadMaps
			// 
			this.chkDownloadMaps.Checked = true;
			this.chkDownloadMaps.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkDownloadMaps.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.chkDownloadMaps.Location = new System.Drawing.Point(8, 83);
			this.chkDownloadMaps.Name = "chkDownloadMaps";
			this.chkDownloadMaps.Size = new System.Drawing.Size(184, 20);
			this.chkDownloadMaps.TabIndex = 5;
			this.chkDownloadMaps.Text = "Download map tiles from web";
			// 
			// optModeGpx
			// 
			this.optModeGpx.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.optModeGpx.Location = new System.Drawing.Point(8, 40);
			this.optModeGpx.Name = "optModeGpx";
			this.optModeGpx.Size = new System.Drawing.Size(88, 17);
			this.optModeGpx.TabIndex = 2;
			this.optModeGpx.TabStop = false;
			this.optModeGpx.Text = "GPX file";
			this.optModeGpx.CheckedChanged += new System.EventHandler(this.optMode_CheckedChanged);
			// 
			// optModeLoc
			// 
			this.optModeLoc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.optModeLoc.Location = new System.Drawing.Point(109, 40);
			this.optModeLoc.Name = "optModeLoc";
			this.optModeLoc.Size = new System.Drawing.Size(84, 17);
			this.optModeLoc.TabIndex = 3;
			this.optModeLoc.TabStop = false;
			this.optModeLoc.Text = "LOC file";
			this.optModeLoc.CheckedChanged += new System.EventHandler(this.optMode_CheckedChanged);
			// 
			// optModeWeb
			// 
			this.optModeWeb.Checked = true;
			this.optModeWeb.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.optModeWeb.Location = new System.Drawing.Point(8, 20);
			this.optModeWeb.Name = "optModeWeb";
			this.optModeWeb.Size = new System.Drawing.Size(100, 17);
			this.optModeWeb.TabIndex = 0;
			this.optModeWeb.TabStop = false;
			this.optModeWeb.Text = "Web Download";
			this.optModeWeb.CheckedChanged += new System.EventHandler(this.optMode_CheckedChanged);
			// 
			// pnlWeb
			// 
			this.pnlWeb.AutoScroll = true;
			this.pnlWeb.Controls.Add(this.grpWeb);
			this.pnlWeb.Location = new System.Drawing.Point(256, 4);
			this.pnlWeb.Name = "pnlWeb";
			this.pnlWeb.Size = new System.Drawing.Size(240, 175);
			this.pnlWeb.Visible = false;
			// 
			// grpWeb
			// 
			this.grpWeb.Controls.Add(this.txtDistance);
			this.grpWeb.Controls.Add(this.lblDistance);
			this.grpWeb.Controls.Add(this.txtPostcode);
			this.grpWeb.Controls.Add(this.posPosition);
			this.grpWeb.Controls.Add(this.txtCodePrefix);
			this.grpWeb.Controls.Add(this.txtCode);
			this.grpWeb.Controls.Add(this.optWebPosition);
			this.grpWeb.Controls.Add(this.optWebCode);
			this.grpWeb.Controls.Add(this.optWebPostcode);
			this.grpWeb.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.grpWeb.Location = new System.Drawing.Point(4, 4);
			this.grpWeb.Name = "grpWeb";
			this.grpWeb.Size = new System.Drawing.Size(216, 163);
			this.grpWeb.TabIndex = 0;
			this.grpWeb.TabStop = false;
			this.grpWeb.Text = "Web download";
			// 
			// txtDistance
			// 
			this.txtDistance.Caption = "Distance";
			this.txtDistance.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Upper;
			this.txtDistance.DecimalPlaces = 0;
			this.txtDistance.Enabled = false;
			this.txtDistance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtDistance.IsMandatory = false;
			this.txtDistance.Location = new System.Drawing.Point(148, 138);
			this.txtDistance.MaxLength = 10;
			this.txtDistance.MaxNumericValue = 9999D;
			this.txtDistance.MinNumericValue = 0;
			this.txtDistance.Name = "txtDistance";
			this.txtDistance.NumericValue = 0;
			this.txtDistance.Size = new System.Drawing.Size(64, 19);
			this.txtDistance.Style = Brarira.Windows.Forms.TextBoxStyle.Numeric;
			this.txtDistance.TabIndex = 8;
			this.txtDistance.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// lblDistance
			// 
			this.lblDistance.BackColor = System.Drawing.Color.White;
			this.lblDistance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblDistance.Location = new System.Drawing.Point(8, 142);
			this.lblDistance.Name = "lblDistance";
			this.lblDistance.Size = new System.Drawing.Size(136, 16);
			this.lblDistance.Text = "Max Distance:";
			// 
			// txtPostcode
			// 
			this.txtPostcode.Caption = "Postcode/ZIP";
			this.txtPostcode.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Normal;
			this.txtPostcode.DecimalPlaces = 0;
			this.txtPostcode.Enabled = false;
			this.txtPostcode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtPostcode.IsMandatory = false;
			this.txtPostcode.Location = new System.Drawing.Point(148, 40);
			this.txtPostcode.MaxLength = 10;
			this.txtPostcode.MaxNumericValue = 999999999;
			this.txtPostcode.MinNumericValue = -999999999;
			this.txtPostcode.Name = "txtPostcode";
			this.txtPostcode.NumericValue = 0;
			this.txtPostcode.Size = new System.Drawing.Size(64, 19);
			this.txtPostcode.Style = Brarira.Windows.Forms.TextBoxStyle.Normal;
			this.txtPostcode.TabIndex = 4;
			// 
			// posPosition
			// 
			this.posPosition.BackColor = System.Drawing.Color.White;
			this.posPosition.Enabled = false;
			this.posPosition.Location = new System.Drawing.Point(8, 88);
			this.posPosition.Name = "posPosition";
			this.posPosition.Size = new System.Drawing.Size(204, 44);
			this.posPosition.TabIndex = 6;
			// 
			// txtCodePrefix
			// 
			this.txtCodePrefix.Caption = "";
			this.txtCodePrefix.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Normal;
			this.txtCodePrefix.DecimalPlaces = 0;
			this.txtCodePrefix.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtCodePrefix.IsMandatory = false;
			this.txtCodePrefix.Location = new System.Drawing.Point(148, 20);
			this.txtCodePrefix.MaxLength = 2;
			this.txtCodePrefix.MaxNumericValue = 999999999;
			this.txtCodePrefix.MinNumericValue = -999999999;
			this.txtCodePrefix.Name = "txtCodePrefix";
			this.txtCodePrefix.NumericValue = 0;
			this.txtCodePrefix.ReadOnly = true;
			this.txtCodePrefix.Size = new System.Drawing.Size(24, 19);
			this.txtCodePrefix.Style = Brarira.Windows.Forms.TextBoxStyle.Normal;
			this.txtCodePrefix.TabIndex = 1;
			this.txtCodePrefix.Text = "GC";
			// 
			// txtCode
			// 
			this.txtCode.Caption = "";
			this.txtCode.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Normal;
			this.txtCode.DecimalPlaces = 0;
			this.txtCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtCode.IsMandatory = false;
			this.txtCode.Location = new System.Drawing.Point(172, 20);
			this.txtCode.MaxLength = 5;
			this.txtCode.MaxNumericValue = 999999999;
			this.txtCode.MinNumericValue = -999999999;
			this.txtCode.Name = "txtCode";
			this.txtCode.NumericValue = 0;
			this.txtCode.Size = new System.Drawing.Size(40, 19);
			this.txtCode.Style = Brarira.Windows.Forms.TextBoxStyle.Normal;
			this.txtCode.TabIndex = 2;
			// 
			// optWebPosition
			// 
			this.optWebPosition.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.optWebPosition.Location = new System.Drawing.Point(8, 68);
			this.optWebPosition.Name = "optWebPosition";
			this.optWebPosition.Size = new System.Drawing.Size(148, 17);
			this.optWebPosition.TabIndex = 5;
			this.optWebPosition.Text = "Nearest to position";
			this.optWebPosition.CheckedChanged += new System.EventHandler(this.optWeb_CheckedChanged);
			// 
			// optWebCode
			// 
			this.optWebCode.Checked = true;
			this.optWebCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.optWebCode.Location = new System.Drawing.Point(8, 20);
			this.optWebCode.Name = "optWebCode";
			this.optWebCode.Size = new System.Drawing.Size(128, 17);
			this.optWebCode.TabIndex = 0;
			this.optWebCode.Text = "Waypoint code";
			this.optWebCode.CheckedChanged += new System.EventHandler(this.optWeb_CheckedChanged);
			// 
			// optWebPostcode
			// 
			this.optWebPostcode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.optWebPostcode.Location = new System.Drawing.Point(8, 44);
			this.optWebPostcode.Name = "optWebPostcode";
			this.optWebPostcode.Size = new System.Drawing.Size(148, 17);
			this.optWebPostcode.TabIndex = 3;
			this.optWebPostcode.Text = "Nearest to postcode/ZIP";
			this.optWebPostcode.CheckedChanged += new System.EventHandler(this.optWeb_CheckedChanged);
			// 
			// inputPanel
			// 
			this.inputPanel.EnabledChanged += new System.EventHandler(this.inputPanel_EnabledChanged);
			// 
			// pnlSIP
			// 
			this.pnlSIP.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlSIP.Location = new System.Drawing.Point(0, 420);
			this.pnlSIP.Name = "pnlSIP";
			this.pnlSIP.Size = new System.Drawing.Size(500, 80);
			this.pnlSIP.Visible = false;
			// 
			// pnlCriteria
			// 
			this.pnlCriteria.AutoScroll = true;
			this.pnlCriteria.Controls.Add(this.grpCriteria);
			this.pnlCriteria.Location = new System.Drawing.Point(256, 218);
			this.pnlCriteria.Name = "pnlCriteria";
			this.pnlCriteria.Size = new System.Drawing.Size(240, 160);
			this.pnlCriteria.Visible = false;
			// 
			// grpCriteria
			// 
			this.grpCriteria.Controls.Add(this.lblDifficulty);
			this.grpCriteria.Controls.Add(this.dudDifficulty);
			this.grpCriteria.Controls.Add(this.lblTerrain);
			this.grpCriteria.Controls.Add(this.dudTerrain);
			this.grpCriteria.Controls.Add(this.lblCacheCount);
			this.grpCriteria.Controls.Add(this.txtCacheCount);
			this.grpCriteria.Controls.Add(this.lblFastMode);
			this.grpCriteria.Controls.Add(this.chkFastMode);
			this.grpCriteria.Controls.Add(this.lblCacheType);
			this.grpCriteria.Controls.Add(this.cboCacheType);
			this.grpCriteria.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.grpCriteria.Location = new System.Drawing.Point(4, 4);
			this.grpCriteria.Name = "grpCriteria";
			this.grpCriteria.Size = new System.Drawing.Size(213, 150);
			this.grpCriteria.TabIndex = 0;
			this.grpCriteria.Text = "Selection criteria";
			// 
			// lblDifficulty
			// 
			this.lblDifficulty.BackColor = System.Drawing.Color.White;
			this.lblDifficulty.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblDifficulty.Location = new System.Drawing.Point(4, 72);
			this.lblDifficulty.Name = "lblDifficulty";
			this.lblDifficulty.Size = new System.Drawing.Size(72, 16);
			this.lblDifficulty.Text = "Difficulty <=";
			// 
			// dudDifficulty
			// 
			this.dudDifficulty.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.dudDifficulty.Location = new System.Drawing.Point(80, 68);
			this.dudDifficulty.Name = "dudDifficulty";
			this.dudDifficulty.Size = new System.Drawing.Size(130, 20);
			this.dudDifficulty.TabIndex = 2;
			// 
			// lblTerrain
			// 
			this.lblTerrain.BackColor = System.Drawing.Color.White;
			this.lblTerrain.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblTerrain.Location = new System.Drawing.Point(4, 48);
			this.lblTerrain.Name = "lblTerrain";
			this.lblTerrain.Size = new System.Drawing.Size(72, 16);
			this.lblTerrain.Text = "Terrain <=";
			// 
			// dudTerrain
			// 
			this.dudTerrain.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.dudTerrain.Location = new System.Drawing.Point(80, 44);
			this.dudTerrain.Name = "dudTerrain";
			this.dudTerrain.Size = new System.Drawing.Size(130, 20);
			this.dudTerrain.TabIndex = 1;
			// 
			// lblCacheCount
			// 
			this.lblCacheCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblCacheCount.Location = new System.Drawing.Point(2, 116);
			this.lblCacheCount.Name = "lblCacheCount";
			this.lblCacheCount.Size = new System.Drawing.Size(76, 33);
			this.lblCacheCount.Text = "Max caches req\'d:";
			// 
			// txtCacheCount
			// 
			this.txtCacheCount.Caption = "Max caches required";
			this.txtCacheCount.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Upper;
			this.txtCacheCount.DecimalPlaces = 0;
			this.txtCacheCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtCacheCount.IsMandatory = false;
			this.txtCacheCount.Location = new System.Drawing.Point(80, 116);
			this.txtCacheCount.MaxLength = 10;
			this.txtCacheCount.MaxNumericValue = 100.0;
			this.txtCacheCount.MinNumericValue = 1.0;
			this.txtCacheCount.Name = "txtCacheCount";
			this.txtCacheCount.NumericValue = 20.0;
			this.txtCacheCount.Size = new System.Drawing.Size(36, 19);
			this.txtCacheCount.Style = Brarira.Windows.Forms.TextBoxStyle.Numeric;
			this.txtCacheCount.TabIndex = 4;
			this.txtCacheCount.Text = "20";
			this.txtCacheCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// lblFastMode
			// 
			this.lblFastMode.BackColor = System.Drawing.Color.White;
			this.lblFastMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblFastMode.Location = new System.Drawing.Point(2, 96);
			this.lblFastMode.Name = "lblFastMode";
			this.lblFastMode.Size = new System.Drawing.Size(72, 16);
			this.lblFastMode.Text = "Fast mode:";
			// 
			// chkFastMode
			// 
			this.chkFastMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.chkFastMode.Location = new System.Drawing.Point(78, 92);
			this.chkFastMode.Name = "chkFastMode";
			this.chkFastMode.Size = new System.Drawing.Size(130, 20);
			this.chkFastMode.TabIndex = 3;
			this.chkFastMode.Text = "(for existing caches)";
			// 
			// lblCacheType
			// 
			this.lblCacheType.BackColor = System.Drawing.Color.White;
			this.lblCacheType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblCacheType.Location = new System.Drawing.Point(4, 24);
			this.lblCacheType.Name = "lblCacheType";
			this.lblCacheType.Size = new System.Drawing.Size(72, 16);
			this.lblCacheType.Text = "Type:";
			// 
			// cboCacheType
			// 
			this.cboCacheType.Caption = "Cache type";
			this.cboCacheType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.cboCacheType.IsMandatory = false;
			this.cboCacheType.Location = new System.Drawing.Point(80, 20);
			this.cboCacheType.Name = "cboCacheType";
			this.cboCacheType.ReadOnly = false;
			this.cboCacheType.SelectedValue = -1;
			this.cboCacheType.Size = new System.Drawing.Size(130, 20);
			this.cboCacheType.TabIndex = 0;
			// 
			// pnlCategory
			// 
			this.pnlCategory.AutoScroll = true;
			this.pnlCategory.Controls.Add(this.grpCategory);
			this.pnlCategory.Location = new System.Drawing.Point(12, 256);
			this.pnlCategory.Name = "pnlCategory";
			this.pnlCategory.Size = new System.Drawing.Size(238, 62);
			this.pnlCategory.Visible = false;
			// 
			// grpCategory
			// 
			this.grpCategory.Controls.Add(this.btnNewCategory);
			this.grpCategory.Controls.Add(this.lblCategory);
			this.grpCategory.Controls.Add(this.cboCacheCategory);
			this.grpCategory.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.grpCategory.Location = new System.Drawing.Point(4, 4);
			this.grpCategory.Name = "grpCategory";
			this.grpCategory.Size = new System.Drawing.Size(216, 50);
			this.grpCategory.TabIndex = 0;
			this.grpCategory.Text = "Assign category:";
			// 
			// lblCategory
			// 
			this.lblCategory.BackColor = System.Drawing.Color.White;
			this.lblCategory.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblCategory.Location = new System.Drawing.Point(4, 24);
			this.lblCategory.Name = "lblCategory";
			this.lblCategory.Size = new System.Drawing.Size(72, 16);
			this.lblCategory.Text = "Category:";
			// 
			// cboCacheCategory
			// 
			this.cboCacheCategory.Caption = "Cache category";
			this.cboCacheCategory.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.cboCacheCategory.IsMandatory = false;
			this.cboCacheCategory.Location = new System.Drawing.Point(80, 20);
			this.cboCacheCategory.Name = "cboCacheCategory";
			this.cboCacheCategory.ReadOnly = false;
			this.cboCacheCategory.SelectedValue = -1;
			this.cboCacheCategory.Size = new System.Drawing.Size(106, 20);
			this.cboCacheCategory.TabIndex = 1;
			// 
			// pnlButtons
			// 
			this.pnlButtons.Controls.Add(this.btnBack);
			this.pnlButtons.Controls.Add(this.btnCancel);
			this.pnlButtons.Controls.Add(this.btnNext);
			this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlButtons.Location = new System.Drawing.Point(0, 392);
			this.pnlButtons.Name = "pnlButtons";
			this.pnlButtons.Size = new System.Drawing.Size(500, 28);
			// 
			// btnBack
			// 
			this.btnBack.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.btnBack.Location = new System.Drawing.Point(80, 4);
			this.btnBack.Name = "btnBack";
			this.btnBack.Size = new System.Drawing.Size(68, 20);
			this.btnBack.TabIndex = 5;
			this.btnBack.Text = "Back";
			this.btnBack.Enabled=false;
			this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.btnCancel.Location = new System.Drawing.Point(152, 4);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(68, 20);
			this.btnCancel.TabIndex = 6;
			this.btnCancel.Text = "Cancel";
			// 
			// btnNext
			// 
			this.btnNext.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.btnNext.Location = new System.Drawing.Point(8, 4);
			this.btnNext.Name = "btnNext";
			this.btnNext.Size = new System.Drawing.Size(68, 20);
			this.btnNext.TabIndex = 4;
			this.btnNext.Text = "Next";
			this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
			// 
			// btnNewCategory
			// 
			this.btnNewCategory.Image = ((System.Drawing.Image)(resources.GetObject("btnNewCategory.Image")));
			this.btnNewCategory.Location = new System.Drawing.Point(190, 20);
			this.btnNewCategory.Name = "btnNewCategory";
			this.btnNewCategory.Size = new System.Drawing.Size(20, 20);
			this.btnNewCategory.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.btnNewCategory.Style = Brarira.Windows.Forms.ActionButtonStyle.New;
			this.btnNewCategory.Click += new System.EventHandler(this.btnNewCategory_Click);
			// 
			// Import
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(500, 500);
			this.BackColor = System.Drawing.Color.White;
			this.ControlBox = false;
			this.Controls.Add(this.pnlButtons);
			this.Controls.Add(this.pnlCategory);
			this.Controls.Add(this.pnlCriteria);
			this.Controls.Add(this.pnlStart);
			this.Controls.Add(this.pnlWeb);
			this.Controls.Add(this.pnlSIP);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "Import";
			this.Text = "GeoScout Import";
			this.Load += new System.EventHandler(this.Import_Load);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Import_Closing);
			this.Menu = this.mainMenu;
			this.pnlStart.ResumeLayout(false);
			this.grpMode.ResumeLayout(false);
			this.pnlWeb.ResumeLayout(false);
			this.grpWeb.ResumeLayout(false);
			this.pnlCriteria.ResumeLayout(false);
			this.grpCriteria.ResumeLayout(false);
			this.pnlCategory.ResumeLayout(false);
			this.grpCategory.ResumeLayout(false);
			this.pnlButtons.ResumeLayout(false);
			this.ResumeLayout(false);

            this.pnlStart.Dock = DockStyle.Fill;
            this.pnlCategory.Dock = DockStyle.Fill;
            this.pnlWeb.Dock = DockStyle.Fill;
            this.pnlCriteria.Dock = DockStyle.Fill;

		}
		#endregion

		public Import()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // Both combos bind to the first table of their data set, using the Id column as the
            // value and Description as the display text.
            cboCacheCategory.Fill(CacheCategory.GetCacheCategoryDS().Tables[0],"Id", "Description");
			cboCacheType.Fill(Lookups.GetCacheTypeDS().Tables[0], "Id", "Description");

			// Only the listed units relabel the distance; any other unit keeps the designer's "Max
			// Distance:" text.
			switch (Settings.DistanceUnits)
			{
				case DistanceUnit.Miles:
				case DistanceUnit.MilesDecimal:
					this.lblDistance.Text="Max distance (miles):";
					break;
				case DistanceUnit.NauticalMiles:
					this.lblDistance.Text="Max distance (nm):";
					break;
				case DistanceUnit.KM:
					this.lblDistance.Text="Max distance (km):";
					break;
			}

			// Adds the values 1 to 5 at indexes 0 to 4. ProcessImport turns the index back into a
			// rating with SelectedIndex+1, so index 4 (the default below) means "up to 5", which
			// excludes nothing.
			for (int i=1; i<6; i++)
				{
					dudTerrain.Items.Add(i);
					dudDifficulty.Items.Add(i);
				}
			dudTerrain.SelectedIndex=4;
			dudDifficulty.SelectedIndex=4;
			// The saved settings override the designer's check states, so the designer defaults
			// only matter if Settings returns them.
			chkFastMode.Checked=Settings.ImportFastMode;
			chkDownloadMaps.Checked=Settings.ImportDownloadMaps;
			chkDownloadLogs.Checked=Settings.ImportDownloadLogs;
			chkDownloadSpoilers.Checked=Settings.ImportDownloadSpoilers;
			chkSkipExisting.Checked=Settings.ImportSkipExisting;
			chkSkipFound.Checked=Settings.ImportSkipFound;
			txtCacheCount.NumericValue=Settings.ImportCacheCount;
			cboCacheCategory.SelectedValue=Settings.ImportCacheCategoryId;
			// Starts with an empty position; optWeb_CheckedChanged fills it only when the position
			// option is chosen.
			posPosition.Clear();

			
		}

		/// <summary>
		/// Null before Load; the caller reads it after the dialog returns OK.
		/// </summary>
		public Cache Cache
		{
			get {return this._cache;}
		}

		/// <summary>
		/// Subscribing here, once, means a single handler forwards progress for every import the
		/// form starts.
		/// </summary>
		private void Import_Load(object sender, System.EventArgs e)
		{
			this._cache=new Cache();
			this._cache.Progress+=new ProgressEventHandler(_cache_Progress);
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Runs for both the radio being unchecked and the one being checked, so the final state
		/// reflects the new mode. Full details and delete-after-import apply only to file and
		/// folder modes. Skip-existing is unavailable only in folder mode, and skip-found applies
		/// only to web mode. Each disabled box is also unchecked so its false value is what gets
		/// passed and saved.
		/// </summary>
		private void optMode_CheckedChanged(object sender, System.EventArgs e)
		{
			chkFullDetails.Enabled=optModeLoc.Checked || optModeGpx.Checked || optModeFolder.Checked;
			if (!chkFullDetails.Enabled) chkFullDetails.Checked=false;
			// Called directly because the web/non-web switch also decides whether logs and
			// spoilers are allowed, even when chkFullDetails itself does not change. For example,
			// switching from GPX with full details unchecked to Web leaves chkFullDetails
			// untouched, but logs and spoilers must be re-enabled.
			chkFullDetails_CheckedChanged(sender, e);
			chkDelete.Enabled=optModeLoc.Checked || optModeGpx.Checked || optModeFolder.Checked;
			if (!chkDelete.Enabled) chkDelete.Checked=false;
			chkSkipExisting.Enabled=optModeWeb.Checked || optModeLoc.Checked || optModeGpx.Checked;
			if (!chkSkipExisting.Enabled) chkSkipExisting.Checked=false;
			chkSkipFound.Enabled=optModeWeb.Checked;
			if (!chkSkipFound.Enabled) chkSkipFound.Checked=false;
		}

		private void chkFullDetails_CheckedChanged(object sender, System.EventArgs e)
		{
			// Logs and spoilers need web access, so they are allowed only in web mode or when full
			// details are fetched from the web. Otherwise they are cleared so a hidden true value
			// cannot reach the import call.
			if (optModeWeb.Checked || chkFullDetails.Checked)
			{
				chkDownloadLogs.Enabled=true;
				chkDownloadSpoilers.Enabled=true;
			}
			else
			{
				chkDownloadLogs.Enabled=false;
				chkDownloadLogs.Checked=false;
				chkDownloadSpoilers.Enabled=false;
				chkDownloadSpoilers.Checked=false;
			}
		}

		/// <summary>
		/// Each web input is enabled only under its own option, and leaving an option clears its
		/// value. That way btnNext_Click's validation sees only the active input.
		/// </summary>
		private void optWeb_CheckedChanged(object sender, System.EventArgs e)
		{
			txtCodePrefix.Enabled=optWebCode.Checked;
			txtCode.Enabled=optWebCode.Checked;
			if (optWebCode.Checked) txtCode.Focus(); else txtCode.Text=string.Empty;
			txtPostcode.Enabled=optWebPostcode.Checked;
			if (optWebPostcode.Checked) txtPostcode.Focus(); else txtPostcode.Text=string.Empty;
			posPosition.Enabled=optWebPosition.Checked;
			txtDistance.Enabled=optWebPosition.Checked;
			if (optWebPosition.Checked)
			{
				posPosition.Focus();
				// Prefers a live GPS fix and falls back to the saved home position. The distance
				// defaults to 999, inside the box's 0 to 9999 range.
				if (Program.Gps.Status== ReceiverStatus.DataValid) posPosition.Value=Program.Gps.Position;
				else posPosition.Value=Settings.HomePosition;
				txtDistance.NumericValue=999;
			}
			else
			{
				posPosition.Clear();
				txtDistance.Text=string.Empty;
			}
		}

		private void btnNewCategory_Click(object sender, System.EventArgs e)
		{
			// An Id of -1 makes a new category; cc.Description supplies the text the input box
			// starts with.
			CacheCategory cc = new CacheCategory(-1);
			using (InputBox ib = new InputBox())
			{
				// Cancelling, or entering an empty name, leaves the combo unchanged and saves
				// nothing.
				if (ib.ShowDialog("Cache category", cc.Description)==DialogResult.Cancel || ib.Value ==string.Empty)
					return;
				try
				{
					Cursor.Current = Cursors.WaitCursor;
					cc.Description=ib.Value;
					cc.Save();
					// The combo is refilled from storage so the new row exists before its Id is
					// selected.
					this.cboCacheCategory.Fill(CacheCategory.GetCacheCategoryDS().Tables[0], "Id", "Description");
					this.cboCacheCategory.SelectedValue=cc.Id;
				}
				catch(Exception ex)
				{
					// A failed save shows the message and leaves the dialog open so the user can
					// retry.
					MessageBox.Show(ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				}
				finally
				{
					Cursor.Current = Cursors.Default;
				}
			}
			
		}

		private void _cache_Progress(object sender, ProgressEventArgs e)
		{
			if (_progress != null) _progress.ShowProgress(e);
		}

		/// <summary>
		/// Imports one cache by its full code, which is the read-only prefix plus the typed part.
		/// CheckWebAccess may already have closed the form when it returns false. Every exit runs
		/// the finally block, so the progress window is always closed. On error the form stays on
		/// the category panel.
		/// </summary>
		private void ProcessCode()
		{
			if (!CheckWebAccess()) return;
			_progress=new Progress();
			_progress.Show("Cache Import", false);
			try
			{
				try
				{
					// A DataNotFoundException means the code is not stored locally yet; it is
					// swallowed so the cache is fetched as a new one.
					_cache.Initialise(this.txtCodePrefix.Text + txtCode.Text);
				}
				catch(DataNotFoundException)
				{
				}
				// Only a cache without a category (-1) takes the combo's value, so re-importing an
				// existing cache keeps its category.
				if (_cache.CategoryId==-1) _cache.CategoryId=cboCacheCategory.SelectedValue;
				_cache.LoadFromWeb(chkDownloadMaps.Checked, chkDownloadLogs.Checked, chkDownloadSpoilers.Checked);
			}
			catch(ActionCancelledException)
			{
				// A user cancel ends quietly with no message and the form left open.
				return;
			}
			catch(ApplicationException appEx)
			{
				MessageBox.Show(appEx.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				return;
			}
			catch(Exception exU)
			{
				MessageBox.Show("Unexpected error occurred reading details from the web.\n" + 
					exU.Message + "\nPlease contact support with details of the cache you were trying to import.", Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				return;
			}
			finally
			{
				_progress.Stop();
				_progress.Dispose();
				_progress=null;
			}
			this.DialogResult=DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// Runs a multi-cache web search by postcode or by position plus distance, with the type,
		/// terrain, difficulty, count and category criteria from the previous panels. The result is
		/// the number of caches imported.
		/// </summary>
		private void ProcessImport()
		{
			if (!CheckWebAccess()) return;

			_progress=new Progress();
			_progress.Show("Cache Import", true);
			int cachesImported=0;
			try
			{
				// Each run gets its own GUID-named log file in ImportLogs beside the program, so
				// earlier logs are never overwritten.
				string logDir = System.IO.Path.Combine(Brarira.Framework.Program.Location, "ImportLogs");
				if (!Directory.Exists(logDir)) Directory.CreateDirectory(logDir);
				string importLog=System.IO.Path.Combine(logDir, Guid.NewGuid().ToString()+".txt");

				if (optWebPostcode.Checked)
				{
					//postcode
					cachesImported=_cache.ImportFromWeb(txtPostcode.Text, cboCacheType.SelectedValue,
						dudTerrain.SelectedIndex+1, dudDifficulty.SelectedIndex+1, cboCacheCategory.SelectedValue, (int)txtCacheCount.NumericValue,
						importLog,
						chkFastMode.Checked, chkDownloadMaps.Checked, chkDownloadLogs.Checked, chkDownloadSpoilers.Checked, chkSkipExisting.Checked, chkSkipFound.Checked);
				}
				else if (optWebPosition.Checked)
				{
					//position
					cachesImported=_cache.ImportFromWeb(posPosition.Value, (int)txtDistance.NumericValue, 
						cboCacheType.SelectedValue,
						dudTerrain.SelectedIndex+1, dudDifficulty.SelectedIndex+1, cboCacheCategory.SelectedValue, (int)txtCacheCount.NumericValue,
						importLog,
						chkFastMode.Checked, chkDownloadMaps.Checked, chkDownloadLogs.Checked, chkDownloadSpoilers.Checked, chkSkipExisting.Checked, chkSkipFound.Checked);
				}
				// The code treats the log file's existence as the sign that some caches failed.
				// When no log exists, the plain success message is shown instead.
				if (File.Exists(importLog))
				{
					if (MessageBox.Show(cachesImported.ToString() + " caches have been imported.\nSome caches could not be imported.\nDo you want to review import errors now?", Program.Title, 
						MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1)==DialogResult.Yes)
					{
						// Starting a process on the .txt path opens it in whatever application the
						// shell associates with that file type.
						Diags.Process p = new Diags.Process();
						p.StartInfo = new Diags.ProcessStartInfo(importLog, string.Empty);
						p.Start();
					}

				}
				else
				{
					MessageBox.Show(cachesImported.ToString() + " caches have been imported.", Program.Title,
					MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
				}
			}
			catch(ActionCancelledException)
			{
				return;
			}
			catch(ApplicationException appEx)
			{
				// The count shown is whatever was assigned before the exception; it stays 0 if the
				// import call itself threw.
				MessageBox.Show(cachesImported.ToString() + " caches have been imported.\n\n" + appEx.Message, Program.Title,
					MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				return;
			}
			finally
			{
				_progress.Stop();
				_progress.Dispose();
				_progress=null;
			}
			this.DialogResult=DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// Asks once for consent to use the geocaching.com site and stores that consent in
		/// Settings, which Import_Closing saves. Cancelling that prompt only returns false.
		/// Cancelling the missing-username prompt instead closes the whole dialog with Cancel.
		/// </summary>
		private bool CheckWebAccess()
		{
			if (!Settings.AllowAccessToGeocachingWeb)
			{
				//confirm access
				if (MessageBox.Show("This will access data on www.geocaching.com which will be stored on your device.\n" +
					"Please confirm that you accept full responsibility for this action.", Program.Title,
					MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1)==DialogResult.Cancel) return false;
				Settings.AllowAccessToGeocachingWeb=true;
			}
			if (Settings.Username==string.Empty && MessageBox.Show("You have not supplied your geocaching.com username/password via the Tools/Options menu.\n" +
				"Cache positions will not be returned.\nDo you want to continue?", Program.Title,
				MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1)==DialogResult.Cancel)
			{
				this.DialogResult=DialogResult.Cancel;
				this.Close();
				return false;
			}
			return true;
		}

		/// <summary>
		/// pnlSIP is docked at the bottom and sized to the software input panel, which pushes the
		/// form's content up so it is not hidden under the on-screen keyboard. Any exception while
		/// reading the panel's bounds is ignored.
		/// </summary>
		private void inputPanel_EnabledChanged(object sender, EventArgs e)
		{
			try
			{
				this.pnlSIP.Visible = this.inputPanel.Enabled;
				this.pnlSIP.Bounds = this.inputPanel.Bounds;
			}
			catch
			{
			}
		}

		/// <summary>
		/// Runs on every close, including Cancel and the early closes in CheckWebAccess, so the
		/// options are always saved. The input panel is disabled so it does not stay open after the
		/// form goes.
		/// </summary>
		private void Import_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			Settings.ImportFastMode=chkFastMode.Checked;
			Settings.ImportDownloadMaps=chkDownloadMaps.Checked;
			Settings.ImportDownloadLogs=chkDownloadLogs.Checked;
			Settings.ImportDownloadSpoilers=chkDownloadSpoilers.Checked;
			Settings.ImportSkipExisting=chkSkipExisting.Checked;
			Settings.ImportSkipFound=chkSkipFound.Checked;
			Settings.ImportCacheCount=(int)txtCacheCount.NumericValue;
			Settings.ImportCacheCategoryId=cboCacheCategory.SelectedValue;
			Settings.Save();
			this.inputPanel.Enabled=false;
		}

		/// <summary>
		/// Acts on whichever panel is visible. The start, web, criteria and category panels lead to
		/// one another in that order, with the criteria panel skipped for code lookups. File modes
		/// go straight from start to category, and folder mode imports immediately from the start
		/// panel.
		/// </summary>
		private void btnNext_Click(object sender, System.EventArgs e)
		{
			btnNext.Text="Next";
			btnBack.Enabled=true;
			if (this.pnlStart.Visible)
			{
				if (this.optModeWeb.Checked)
				{
					this.pnlStart.Visible=false;
					this.pnlWeb.Visible=true;
					this.txtCode.Focus();
				}
				else if (this.optModeFolder.Checked)
				{
					// Folder mode never reaches the category panel and passes no category to
					// ImportFolder.
					btnBack.Enabled=false;
					using (Brarira.Windows.Forms.FolderBrowserDialog dlg = new Brarira.Windows.Forms.FolderBrowserDialog())
					{
						dlg.Text="Select folder";
						if (dlg.ShowDialog()==DialogResult.Cancel)
						{
							this.DialogResult=DialogResult.Cancel;
							this.Close();
							return;
						}

						Application.DoEvents();
						_progress=new Progress();
						_progress.Show("Cache Import", true);
						try
						{
							_cache.ImportFolder(dlg.SelectedPath, this.chkFullDetails.Checked, this.chkDownloadMaps.Checked, chkDownloadLogs.Checked, chkDownloadSpoilers.Checked, chkDelete.Checked);
							this.DialogResult=DialogResult.OK;
						}
						catch(ActionCancelledException)
						{
							return;
						}
						catch(ApplicationException appEx)
						{
							MessageBox.Show(appEx.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
							return;
						}
						finally
						{
							_progress.Stop();
							_progress.Dispose();
							_progress=null;
						}
						this.DialogResult=DialogResult.OK;
						this.Close();
					}
				}
				else
				{
					this.pnlStart.Visible=false;
					this.pnlCategory.Visible=true;
					this.cboCacheCategory.Focus();
					btnNext.Text="Finish";
				}
			}
			else if (pnlWeb.Visible)
			{
				//get code or location
				if (optWebCode.Checked)
				{
					// The typed part must be 2 to 5 characters. With the 2-character prefix, that
					// makes the 4 to 7 characters named in the message; for example, "12AB"
					// becomes "GC12AB".
					if (txtCode.Text.Length<2 || txtCode.Text.Length>5)
					{
						txtCode.Focus();
						MessageBox.Show("Waypoint code must be 4 to 7 characters including 2 character prefix.", Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
						return;
					}
					try
					{
						// Building a Cache from the code succeeds only if the cache is already
						// stored, which triggers the overwrite warning. A DataNotFoundException
						// means the cache is new, so the wizard continues without asking.
						Cache c = new Cache(this.txtCodePrefix.Text + txtCode.Text);
						if (MessageBox.Show("This cache already exists.\nSome data may be overwritten.\nDo you want to continue?", Program.Title, 
							MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1)==DialogResult.Cancel)
							return;
					}
					catch(DataNotFoundException)
					{
					}
					this.pnlWeb.Visible=false;
					this.pnlCategory.Visible=true;
					cboCacheCategory.Focus();
					btnNext.Text="Finish";
				}
				else if (optWebPostcode.Checked)
				{
					if (this.txtPostcode.Text==string.Empty)
					{
						this.txtPostcode.Focus();
						MessageBox.Show("Postcode/ZIP must be supplied.", Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
						return;
					}
					this.pnlWeb.Visible=false;
					this.pnlCriteria.Visible=true;
				}
				else
				{
					if (!posPosition.IsValid)
					{
						MessageBox.Show("Position lat/long are invalid.", Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
						return;
					}
					this.pnlWeb.Visible=false;
					this.pnlCriteria.Visible=true;
				}
				this.cboCacheType.Focus();
			}
			else if (this.pnlCriteria.Visible)
			{
				//validate web options
				if (txtCacheCount.NumericValue<1 || txtCacheCount.NumericValue>100)
				{
					this.txtCacheCount.Focus();
					MessageBox.Show("Caches required must be between 1 and 100.", Program.Title,
						MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
					return;
				}
				this.pnlCriteria.Visible=false;
				this.pnlCategory.Visible=true;
				this.cboCacheCategory.Focus();
				btnNext.Text="Finish";
			}
			else if (pnlCategory.Visible)
			{
				btnNext.Text="Finish";
				// Web mode hands off to ProcessImport or ProcessCode, which set the result and
				// close the form themselves.
				if (optModeWeb.Checked)
				{
					if (optWebPosition.Checked || optWebPostcode.Checked)
					{
						//positon/postcode
						ProcessImport();
					}
					else if (optWebCode.Checked)
					{
						ProcessCode();
					}
				}
				else if (optModeGpx.Checked || optModeLoc.Checked)
				{
					using (OpenFileDialog dlg = new OpenFileDialog())
					{
						if (optModeGpx.Checked)
						{
							dlg.Filter="GPX files (*.gpx)|*.gpx|All files (*.*)|*.*";
						}
						else
						{
							dlg.Filter="LOC files (*.loc)|*.loc|All files (*.*)|*.*";
						}
						// The first filter, the matching extension, is the one offered by default.
						dlg.FilterIndex=0;
						if (dlg.ShowDialog()==DialogResult.Cancel)
						{
							this.DialogResult=DialogResult.Cancel;
							this.Close();
							return;
						}
						Application.DoEvents();
						// Passed as Show's second argument; it is true only when a web-related
						// option is set.
						bool showProgress = this.chkFullDetails.Checked || this.chkDownloadMaps.Checked || this.chkDownloadLogs.Checked || this.chkDownloadSpoilers.Checked;
						_progress=new Progress();
						_progress.Show("Cache Import", showProgress);
						try
						{
							// Passes the chosen category and every option. A user cancel returns
							// silently and leaves the dialog open.
							_cache.Import(dlg.FileName, this.cboCacheCategory.SelectedValue, this.chkFullDetails.Checked, this.chkDownloadMaps.Checked, chkDownloadLogs.Checked, chkDownloadSpoilers.Checked, chkDelete.Checked, this.chkSkipExisting.Checked);
							this.DialogResult=DialogResult.OK;
						}
						catch(ActionCancelledException)
						{
							return;
						}
						catch(ApplicationException appEx)
						{
							MessageBox.Show(appEx.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
							return;
						}
						finally
						{
							_progress.Stop();
							_progress.Dispose();
							_progress=null;
						}
						this.DialogResult=DialogResult.OK;
						this.Close();
					}
				}
			}
		}

		/// <summary>
		/// Reverses btnNext_Click's steps. The category panel returns to the criteria panel for
		/// postcode or position searches, to the web panel for code lookups, and to the start panel
		/// for file modes. Back is disabled whenever the start panel is showing.
		/// </summary>
		private void btnBack_Click(object sender, System.EventArgs e)
		{
			btnNext.Text="Next";
			if (this.pnlWeb.Visible)
			{
				//back to start mode
				this.pnlWeb.Visible=false;
				this.pnlStart.Visible=true;
				btnBack.Enabled=false;
			}
			else if (this.pnlCriteria.Visible)
			{
				//back to web
				this.pnlCriteria.Visible=false;
				this.pnlWeb.Visible=true;
			}
			else if (this.pnlCategory.Visible)
			{
				//back to criteria or start
				this.pnlCategory.Visible=false;
				if (this.optModeWeb.Checked)
				{
					if (optWebPosition.Checked || optWebPostcode.Checked)
					{
						this.pnlCriteria.Visible=true;
						return;
					}				
				}
				if (this.optModeWeb.Checked) pnlWeb.Visible=true; else pnlStart.Visible=true;
				btnBack.Enabled=optModeWeb.Checked;
			}
		}
	}
}
