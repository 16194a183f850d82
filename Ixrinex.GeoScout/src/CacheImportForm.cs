/*
 * Runs a step-by-step import dialog that brings caches in from the web, from a folder of GPX
 * files, or from a database or file, and saves the chosen options when it closes. Four panels are
 * docked to fill the form and only one is visible at a time. bt_begin_Click moves forward through
 * them and starts the import on the last step, bt_back_Click moves back, and
 * UpdateInputPanelAssociation moves the shared button strip under whichever panel is showing. The
 * Cache object is created on Load, and its Progress events go to a progress window that exists
 * only while an import runs. Callers read the result through GetCache after the dialog returns.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Ixrinex.Gps;
using Ixrinex.GeoScout;

/// <summary>
/// Modal import wizard. The constructor restores the saved options, the Closing handler writes them
/// back, and a successful import sets DialogResult to OK before closing.
/// </summary>
public sealed class CacheImportForm : Form
{
	#region Windows Form Controls

	private System.ComponentModel.Container components = null;
	private System.Windows.Forms.MainMenu mm;
	private System.Windows.Forms.Panel pn_browse;
	private Brarira.Windows.Forms.GroupBox gp_browse;
	private System.Windows.Forms.CheckBox cb_browse_map;
	private System.Windows.Forms.CheckBox cb_browse_update;
	private System.Windows.Forms.RadioButton rb_browse_database;
	private System.Windows.Forms.RadioButton rb_local_file;
	private System.Windows.Forms.RadioButton rb_browse_web;
	private System.Windows.Forms.Panel pn_web;
	private Brarira.Windows.Forms.GroupBox gp_web;
	private Brarira.Windows.Forms.TextBox tb_lon_dms;
	private Brarira.Windows.Forms.TextBox tb_postcode;
	private System.Windows.Forms.RadioButton rb_web_current;
	private System.Windows.Forms.RadioButton rb_web_postcode;
	private System.Windows.Forms.RadioButton rb_web_coordinates;
	private Ixrinex.Gps.Controls.Position2 myPosition;
	private Brarira.Windows.Forms.TextBox tb_number;
	private System.Windows.Forms.CheckBox cb_browse_children;
	private System.Windows.Forms.CheckBox cb_skip_existing;
	private Microsoft.WindowsCE.Forms.InputPanel inputPanel;
	private System.Windows.Forms.Panel search_input_panel;
	private System.Windows.Forms.CheckBox cb_browse_logs;
	private System.Windows.Forms.CheckBox cb_browse_spoilers;
	private System.Windows.Forms.Panel pn_filter;
	private System.Windows.Forms.Label lb_browse_text;
	private System.Windows.Forms.CheckBox cb_fast_mode;
	private System.Windows.Forms.Label lb_browse_type;
	private Brarira.Windows.Forms.ComboBox co_browse_type;
	private System.Windows.Forms.Label lb_continue_count;
	private Brarira.Windows.Forms.TextBox tb_continue_count;
	private Brarira.Windows.Forms.GroupBox gp_browse_filter;
	private System.Windows.Forms.NumericUpDown nu_import_difficulty;
	private System.Windows.Forms.Label lb_import_difficulty;
	private System.Windows.Forms.NumericUpDown nu_import_terrain;
	private System.Windows.Forms.RadioButton rb_browse_local;
	private Brarira.Windows.Forms.TextBox tb_continue_distance;
	private System.Windows.Forms.Label lb_continue_distance;
	private System.Windows.Forms.DateTimePicker dt_placed_since;
	private System.Windows.Forms.Label lb_continue_placed_since;
	private System.Windows.Forms.Panel pn_import;
	private Brarira.Windows.Forms.GroupBox gp_import_category;
	private System.Windows.Forms.Label lb_import_category;
	private Brarira.Windows.Forms.ComboBox co_import_category;
	private Brarira.Windows.Forms.ActionButton bt_add_category;
	private Brarira.Windows.Forms.ActionButton bt_add_favourite;
	private System.Windows.Forms.Label lb_favourite;
	private Brarira.Windows.Forms.ComboBox co_favourite;
	private System.Windows.Forms.Panel pn_buttons;
	private System.Windows.Forms.Button bt_back;
	private System.Windows.Forms.Button bt_cancel;
	private System.Windows.Forms.Button bt_begin;
	private Brarira.Windows.Forms.TextBox tb_max_logs;
	private System.Windows.Forms.Label lb_max_logs;
	private System.Windows.Forms.CheckBox cb_import_archived;
	internal System.Windows.Forms.Label lb_import_archived;
	private System.Windows.Forms.CheckBox cb_import_disabled;
	private System.Windows.Forms.Label lb_import_disabled;
	private System.Windows.Forms.Label lb_import_found;
	private System.Windows.Forms.CheckBox cb_import_found;
	private System.Windows.Forms.CheckBox cb_browse_travelbugs;
	private System.Windows.Forms.CheckBox cb_import_attributes;
	#endregion

	/// <summary>
	/// Non-null only while an import or load is running: each import path creates it, and its
	/// finally block stops, disposes and clears it.
	/// </summary>
	private Brarira.Framework.Forms.Progress progress;
	/// <summary>
	/// Created in CacheImportForm_Load and handed out by GetCache. After a successful ImportData or
	/// file/database import it is set to null, so only the LoadFromWeb path leaves a populated
	/// cache for the caller.
	/// </summary>
	private Cache cache;
	
	public CacheImportForm()
	{
		InitializeComponent();

		// All four step panels fill the client area, so their designer locations do not matter;
		// visibility alone decides which step is on screen.
		pn_browse.Dock = DockStyle.Fill;
		pn_import.Dock = DockStyle.Fill;
		pn_web.Dock = DockStyle.Fill;
		pn_filter.Dock = DockStyle.Fill;

		// get category lists
		co_import_category.Fill(CacheCategory.GetCacheCategoryDS().Tables[0],
								StringResources.LookupString(-6714658),
								StringResources.LookupString(-6717102));

		// Each combo gets a data table plus two lookup strings for its extra entries; the
		// favourite list below uses a different second string than the category and type lists.
		co_browse_type.Fill(Lookups.GetCacheTypeDS().Tables[0],
							StringResources.LookupString(-6714658),
							StringResources.LookupString(-6717102));

		co_favourite.Fill(FavouriteLocation.GetFavouriteLocationDS(false).Tables[0],
						  StringResources.LookupString(-6714658),
						  StringResources.LookupString(-6714043));

		// restore settings
		if (Settings.MaxLogCount > 0) 
			tb_max_logs.NumericValue = (double)Settings.MaxLogCount;
		// Only the listed units change the distance label; any other DistanceUnit keeps the
		// designer text "Miles".
		switch (Settings.DistanceUnits) 
		{
			case DistanceUnit.MilesYards:
			case DistanceUnit.MilesFeet:
				lb_continue_distance.Text = "Miles";
				break;
			case DistanceUnit.NauticalMiles:
				lb_continue_distance.Text = "NM's";
				break;
			case DistanceUnit.Kilometres:
				lb_continue_distance.Text = "Metres";
				break;
		}

		// NumericUpDown throws if Value is outside Minimum..Maximum, so the stored terrain and
		// difficulty must lie in the designer range of 1 to 5.
		nu_import_terrain.Value = (Decimal)Settings.ImportTerrain;
		nu_import_difficulty.Value = (Decimal)Settings.ImportDifficulty;
		cb_import_found.CheckState  = Settings.ImportFound;
		cb_import_disabled.CheckState = Settings.ImportDisabled;
		cb_import_archived.CheckState = Settings.ImportArchived;
		cb_fast_mode.Checked = Settings.ImportFastMode;
		cb_import_attributes.Checked = Settings.ImportDownloadAttributes;
		cb_browse_map.Checked = Settings.ImportDownloadMaps;
		cb_browse_logs.Checked = Settings.ImportDownloadLogs;
		cb_browse_spoilers.Checked = Settings.ImportDownloadSpoilers;
		cb_browse_travelbugs.Checked = Settings.ImportDownloadTravelBugs;
		cb_skip_existing.Checked = Settings.ImportSkipExisting;
		// The count box's designer default of 20 is replaced here by the saved count.
		tb_continue_count.NumericValue = (double)Settings.ImportCacheCount;
		tb_continue_distance.NumericValue = (double)Settings.ImportDistance;
		dt_placed_since.Value = Settings.ImportPlacedDate;
		// SelectedValue -1 is the combo's "nothing chosen" value, which the import paths pass on
		// as the category id.
		co_import_category.SelectedValue = Settings.ImportCacheCategoryId;

		// ensure position is set to avoid nulls
		myPosition.Clear();
	}

	/// <summary> 
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing)
	{
		// Only the designer container is disposed here; the Progress window is disposed by
		// whichever import created it.
		if(disposing)
		{
			if(components != null)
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
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CacheImportForm));
		this.mm = new System.Windows.Forms.MainMenu();
		this.pn_browse = new System.Windows.Forms.Panel();
		this.pn_buttons = new System.Windows.Forms.Panel();
		this.bt_back = new System.Windows.Forms.Button();
		this.bt_cancel = new System.Windows.Forms.Button();
		this.bt_begin = new System.Windows.Forms.Button();
		this.gp_browse = new Brarira.Windows.Forms.GroupBox();
		this.cb_browse_travelbugs = new System.Windows.Forms.CheckBox();
		this.tb_max_logs = new Brarira.Windows.Forms.TextBox();
		this.lb_max_logs = new System.Windows.Forms.Label();
		this.rb_browse_local = new System.Windows.Forms.RadioButton();
		this.cb_browse_spoilers = new System.Windows.Forms.CheckBox();
		this.cb_browse_logs = new System.Windows.Forms.CheckBox();
		this.cb_skip_existing = new System.Windows.Forms.CheckBox();
		this.cb_browse_children = new System.Windows.Forms.CheckBox();
		this.cb_browse_update = new System.Windows.Forms.CheckBox();
		this.cb_browse_map = new System.Windows.Forms.CheckBox();
		this.rb_browse_database = new System.Windows.Forms.RadioButton();
		this.rb_local_file = new System.Windows.Forms.RadioButton();
		this.rb_browse_web = new System.Windows.Forms.RadioButton();
		this.pn_web = new System.Windows.Forms.Panel();
		this.gp_web = new Brarira.Windows.Forms.GroupBox();
		this.co_favourite = new Brarira.Windows.Forms.ComboBox();
		this.bt_add_favourite = new Brarira.Windows.Forms.ActionButton();
		this.lb_favourite = new System.Windows.Forms.Label();
		this.tb_continue_distance = new Brarira.Windows.Forms.TextBox();
		this.lb_continue_distance = new System.Windows.Forms.Label();
		this.dt_placed_since = new System.Windows.Forms.DateTimePicker();
		this.lb_continue_placed_since = new System.Windows.Forms.Label();
		this.tb_number = new Brarira.Windows.Forms.TextBox();
		this.myPosition = new Ixrinex.Gps.Controls.Position2();
		this.tb_lon_dms = new Brarira.Windows.Forms.TextBox();
		this.tb_postcode = new Brarira.Windows.Forms.TextBox();
		this.rb_web_postcode = new System.Windows.Forms.RadioButton();
		this.rb_web_coordinates = new System.Windows.Forms.RadioButton();
		this.rb_web_current = new System.Windows.Forms.RadioButton();
		this.inputPanel = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
		this.search_input_panel = new System.Windows.Forms.Panel();
		this.pn_filter = new System.Windows.Forms.Panel();
		this.gp_browse_filter = new Brarira.Windows.Forms.GroupBox();
		this.cb_import_archived = new System.Windows.Forms.CheckBox();
		this.lb_import_archived = new System.Windows.Forms.Label();
		this.cb_import_disabled = new System.Windows.Forms.CheckBox();
		this.lb_import_disabled = new System.Windows.Forms.Label();
		this.lb_import_found = new System.Windows.Forms.Label();
		this.cb_import_found = new System.Windows.Forms.CheckBox();
		this.nu_import_difficulty = new System.Windows.Forms.NumericUpDown();
		this.lb_import_difficulty = new System.Windows.Forms.Label();
		this.nu_import_terrain = new System.Windows.Forms.NumericUpDown();
		this.lb_continue_count = new System.Windows.Forms.Label();
		this.tb_continue_count = new Brarira.Windows.Forms.TextBox();
		this.lb_browse_text = new System.Windows.Forms.Label();
		this.cb_fast_mode = new System.Windows.Forms.CheckBox();
		this.lb_browse_type = new System.Windows.Forms.Label();
		this.co_browse_type = new Brarira.Windows.Forms.ComboBox();
		this.pn_import = new System.Windows.Forms.Panel();
		this.gp_import_category = new Brarira.Windows.Forms.GroupBox();
		this.bt_add_category = new Brarira.Windows.Forms.ActionButton();
		this.lb_import_category = new System.Windows.Forms.Label();
		this.co_import_category = new Brarira.Windows.Forms.ComboBox();
		this.cb_import_attributes = new System.Windows.Forms.CheckBox();
		this.pn_browse.SuspendLayout();
		this.pn_buttons.SuspendLayout();
		this.gp_browse.SuspendLayout();
		this.pn_web.SuspendLayout();
		this.gp_web.SuspendLayout();
		this.pn_filter.SuspendLayout();
		this.gp_browse_filter.SuspendLayout();
		this.pn_import.SuspendLayout();
		this.gp_import_category.SuspendLayout();
		this.SuspendLayout();
		// 
		// pn_browse
		// 
		this.pn_browse.AutoScroll = true;
		this.pn_browse.Controls.Add(this.pn_buttons);
		this.pn_browse.Controls.Add(this.gp_browse);
		this.pn_browse.Location = new System.Drawing.Point(12, 4);
		this.pn_browse.Name = "pn_browse";
		this.pn_browse.Size = new System.Drawing.Size(240, 299);
		// 
		// pn_buttons
		// 
		this.pn_buttons.Controls.Add(this.bt_back);
		this.pn_buttons.Controls.Add(this.bt_cancel);
		this.pn_buttons.Controls.Add(this.bt_begin);
		this.pn_buttons.Location = new System.Drawing.Point(8, 232);
		this.pn_buttons.Name = "pn_buttons";
		this.pn_buttons.Size = new System.Drawing.Size(212, 28);
		// 
		// bt_back
		// 
		this.bt_back.Enabled = false;
		this.bt_back.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.bt_back.Location = new System.Drawing.Point(72, 4);
		this.bt_back.Name = "bt_back";
		this.bt_back.Size = new System.Drawing.Size(68, 20);
		this.bt_back.TabIndex = 5;
		this.bt_back.Text = StringResources.LookupString(-6687886);
		this.bt_back.Click += new System.EventHandler(this.bt_back_Click);
		// 
		// bt_cancel
		// 
		this.bt_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.bt_cancel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.bt_cancel.Location = new System.Drawing.Point(144, 4);
		this.bt_cancel.Name = "bt_cancel";
		this.bt_cancel.Size = new System.Drawing.Size(68, 20);
		this.bt_cancel.TabIndex = 6;
		this.bt_cancel.Text = StringResources.LookupString(-6709689);
		// 
		// bt_begin
		// 
		this.bt_begin.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.bt_begin.Location = new System.Drawing.Point(0, 4);
		this.bt_begin.Name = "bt_begin";
		this.bt_begin.Size = new System.Drawing.Size(68, 20);
		this.bt_begin.TabIndex = 4;
		this.bt_begin.Text = StringResources.LookupString(-6687907);
		this.bt_begin.Click += new System.EventHandler(this.bt_begin_Click);
		// 
		// gp_browse
		// 
		this.gp_browse.Controls.Add(this.cb_import_attributes);
		this.gp_browse.Controls.Add(this.cb_browse_travelbugs);
		this.gp_browse.Controls.Add(this.tb_max_logs);
		this.gp_browse.Controls.Add(this.lb_max_logs);
		this.gp_browse.Controls.Add(this.rb_browse_local);
		this.gp_browse.Controls.Add(this.cb_browse_spoilers);
		this.gp_browse.Controls.Add(this.cb_browse_logs);
		this.gp_browse.Controls.Add(this.cb_skip_existing);
		this.gp_browse.Controls.Add(this.cb_browse_children);
		this.gp_browse.Controls.Add(this.cb_browse_update);
		this.gp_browse.Controls.Add(this.cb_browse_map);
		this.gp_browse.Controls.Add(this.rb_browse_database);
		this.gp_browse.Controls.Add(this.rb_local_file);
		this.gp_browse.Controls.Add(this.rb_browse_web);
		this.gp_browse.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.gp_browse.Location = new System.Drawing.Point(4, 4);
		this.gp_browse.Name = "gp_browse";
		this.gp_browse.Size = new System.Drawing.Size(216, 228);
		this.gp_browse.TabIndex = 0;
		this.gp_browse.TabStop = false;
		this.gp_browse.Text = " Import From : ";
		// 
		// cb_browse_travelbugs
		// 
		this.cb_browse_travelbugs.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.cb_browse_travelbugs.Location = new System.Drawing.Point(8, 163);
		this.cb_browse_travelbugs.Name = "cb_browse_travelbugs";
		this.cb_browse_travelbugs.Size = new System.Drawing.Size(116, 20);
		this.cb_browse_travelbugs.TabIndex = 10;
		this.cb_browse_travelbugs.Text = "Download Travel Bugs";
		// 
		// tb_max_logs
		// 
		this.tb_max_logs.Caption = StringResources.LookupString(-6701595);
		this.tb_max_logs.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Upper;
		this.tb_max_logs.DecimalPlaces = 0;
		this.tb_max_logs.Enabled = false;
		this.tb_max_logs.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.tb_max_logs.IsMandatory = false;
		this.tb_max_logs.Location = new System.Drawing.Point(160, 103);
		this.tb_max_logs.MaxLength = 10;
		this.tb_max_logs.MaxNumericValue = 9999;
		this.tb_max_logs.MinNumericValue = 1;
		this.tb_max_logs.Name = "tb_max_logs";
		this.tb_max_logs.NumericValue = 0;
		this.tb_max_logs.Size = new System.Drawing.Size(53, 19);
		this.tb_max_logs.Style = Brarira.Windows.Forms.TextBoxStyle.Numeric;
		this.tb_max_logs.TabIndex = 7;
		this.tb_max_logs.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		// 
		// lb_max_logs
		// 
		this.lb_max_logs.BackColor = System.Drawing.Color.White;
		this.lb_max_logs.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.lb_max_logs.Location = new System.Drawing.Point(122, 107);
		this.lb_max_logs.Name = "lb_max_logs";
		this.lb_max_logs.Size = new System.Drawing.Size(34, 16);
		this.lb_max_logs.Text = StringResources.LookupString(-6701662);
		this.lb_max_logs.TextAlign = System.Drawing.ContentAlignment.TopRight;
		// 
		// rb_browse_local
		// 
		this.rb_browse_local.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.rb_browse_local.Location = new System.Drawing.Point(109, 20);
		this.rb_browse_local.Name = "rb_browse_local";
		this.rb_browse_local.Size = new System.Drawing.Size(84, 17);
		this.rb_browse_local.TabIndex = 1;
		this.rb_browse_local.TabStop = false;
		this.rb_browse_local.Text = "Local";
		this.rb_browse_local.CheckedChanged += new System.EventHandler(this.ImportFromCheckChanged);
		// 
		// cb_browse_spoilers
		// 
		this.cb_browse_spoilers.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.cb_browse_spoilers.Location = new System.Drawing.Point(8, 123);
		this.cb_browse_spoilers.Name = "cb_browse_spoilers";
		this.cb_browse_spoilers.Size = new System.Drawing.Size(184, 20);
		this.cb_browse_spoilers.TabIndex = 8;
		this.cb_browse_spoilers.Text = "Download Spoilers";
		// 
		// cb_browse_logs
		// 
		this.cb_browse_logs.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.cb_browse_logs.Location = new System.Drawing.Point(8, 103);
		this.cb_browse_logs.Name = "cb_browse_logs";
		this.cb_browse_logs.Size = new System.Drawing.Size(116, 20);
		this.cb_browse_logs.TabIndex = 6;
		this.cb_browse_logs.Text = "Fill With Logs";
		this.cb_browse_logs.CheckStateChanged += new System.EventHandler(this.cb_browse_logs_CheckChanged);
		// 
		// cb_skip_existing
		// 
		this.cb_skip_existing.Checked = true;
		this.cb_skip_existing.CheckState = System.Windows.Forms.CheckState.Checked;
		this.cb_skip_existing.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.cb_skip_existing.Location = new System.Drawing.Point(8, 203);
		this.cb_skip_existing.Name = "cb_skip_existing";
		this.cb_skip_existing.Size = new System.Drawing.Size(184, 20);
		this.cb_skip_existing.TabIndex = 12;
		this.cb_skip_existing.Text = StringResources.LookupString(-6688613);
		// 
		// cb_browse_children
		// 
		this.cb_browse_children.Enabled = false;
		this.cb_browse_children.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.cb_browse_children.Location = new System.Drawing.Point(8, 183);
		this.cb_browse_children.Name = "cb_browse_children";
		this.cb_browse_children.Size = new System.Drawing.Size(184, 20);
		this.cb_browse_children.TabIndex = 11;
		this.cb_browse_children.Text = "Download Children";
		// 
		// cb_browse_update
		// 
		this.cb_browse_update.Enabled = false;
		this.cb_browse_update.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.cb_browse_update.Location = new System.Drawing.Point(8, 63);
		this.cb_browse_update.Name = "cb_browse_update";
		this.cb_browse_update.Size = new System.Drawing.Size(184, 20);
		this.cb_browse_update.TabIndex = 4;
		this.cb_browse_update.Text = StringResources.LookupString(-6688712);
		this.cb_browse_update.CheckStateChanged += new System.EventHandler(this.cb_browse_update_CheckChanged);
		// 
		// cb_browse_map
		// 
		this.cb_browse_map.Checked = true;
		this.cb_browse_map.CheckState = System.Windows.Forms.CheckState.Checked;
		this.cb_browse_map.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.cb_browse_map.Location = new System.Drawing.Point(8, 83);
		this.cb_browse_map.Name = "cb_browse_map";
		this.cb_browse_map.Size = new System.Drawing.Size(184, 20);
		this.cb_browse_map.TabIndex = 5;
		this.cb_browse_map.Text = "Download Map";
		// 
		// rb_browse_database
		// 
		this.rb_browse_database.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.rb_browse_database.Location = new System.Drawing.Point(8, 40);
		this.rb_browse_database.Name = "rb_browse_database";
		this.rb_browse_database.Size = new System.Drawing.Size(88, 17);
		this.rb_browse_database.TabIndex = 2;
		this.rb_browse_database.TabStop = false;
		this.rb_browse_database.Text = "Database";
		this.rb_browse_database.CheckedChanged += new System.EventHandler(this.ImportFromCheckChanged);
		// 
		// rb_local_file
		// 
		this.rb_local_file.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.rb_local_file.Location = new System.Drawing.Point(109, 40);
		this.rb_local_file.Name = "rb_local_file";
		this.rb_local_file.Size = new System.Drawing.Size(84, 17);
		this.rb_local_file.TabIndex = 3;
		this.rb_local_file.TabStop = false;
		this.rb_local_file.Text = "File";
		this.rb_local_file.CheckedChanged += new System.EventHandler(this.ImportFromCheckChanged);
		// 
		// rb_browse_web
		// 
		this.rb_browse_web.Checked = true;
		this.rb_browse_web.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.rb_browse_web.Location = new System.Drawing.Point(8, 20);
		this.rb_browse_web.Name = "rb_browse_web";
		this.rb_browse_web.Size = new System.Drawing.Size(100, 17);
		this.rb_browse_web.TabIndex = 0;
		this.rb_browse_web.TabStop = false;
		this.rb_browse_web.Text = "Web";
		this.rb_browse_web.CheckedChanged += new System.EventHandler(this.ImportFromCheckChanged);
		// 
		// pn_web
		// 
		this.pn_web.AutoScroll = true;
		this.pn_web.Controls.Add(this.gp_web);
		this.pn_web.Location = new System.Drawing.Point(256, 4);
		this.pn_web.Name = "pn_web";
		this.pn_web.Size = new System.Drawing.Size(240, 216);
		this.pn_web.Visible = false;
		// 
		// gp_web
		// 
		this.gp_web.Controls.Add(this.co_favourite);
		this.gp_web.Controls.Add(this.bt_add_favourite);
		this.gp_web.Controls.Add(this.lb_favourite);
		this.gp_web.Controls.Add(this.tb_continue_distance);
		this.gp_web.Controls.Add(this.lb_continue_distance);
		this.gp_web.Controls.Add(this.dt_placed_since);
		this.gp_web.Controls.Add(this.lb_continue_placed_since);
		this.gp_web.Controls.Add(this.tb_number);
		this.gp_web.Controls.Add(this.myPosition);
		this.gp_web.Controls.Add(this.tb_lon_dms);
		this.gp_web.Controls.Add(this.tb_postcode);
		this.gp_web.Controls.Add(this.rb_web_postcode);
		this.gp_web.Controls.Add(this.rb_web_coordinates);
		this.gp_web.Controls.Add(this.rb_web_current);
		this.gp_web.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.gp_web.Location = new System.Drawing.Point(4, 4);
		this.gp_web.Name = "gp_web";
		this.gp_web.Size = new System.Drawing.Size(216, 219);
		this.gp_web.TabIndex = 0;
		this.gp_web.TabStop = false;
		this.gp_web.Text = " Where To Import From : ";
		// 
		// co_favourite
		// 
		this.co_favourite.Caption = StringResources.LookupString(-6716618);
		this.co_favourite.Enabled = false;
		this.co_favourite.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.co_favourite.IsMandatory = false;
		this.co_favourite.Location = new System.Drawing.Point(71, 91);
		this.co_favourite.Name = "co_favourite";
		this.co_favourite.ReadOnly = false;
		this.co_favourite.SelectedValue = -1;
		this.co_favourite.Size = new System.Drawing.Size(115, 20);
		this.co_favourite.TabIndex = 6;
		this.co_favourite.SelectedIndexChanged += new System.EventHandler(this.co_favourite_SelectedIndexChanged);
		// 
		// bt_add_favourite
		// 
		this.bt_add_favourite.Image = ((System.Drawing.Image)(resources.GetObject(StringResources.LookupString(-6716669))));
		this.bt_add_favourite.Location = new System.Drawing.Point(190, 91);
		this.bt_add_favourite.Name = "bt_add_favourite";
		this.bt_add_favourite.Size = new System.Drawing.Size(20, 20);
		this.bt_add_favourite.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
		this.bt_add_favourite.Style = Brarira.Windows.Forms.ActionButtonStyle.Custom;
		this.bt_add_favourite.Click += new System.EventHandler(this.bt_add_favourite_Click);
		// 
		// lb_favourite
		// 
		this.lb_favourite.BackColor = System.Drawing.Color.White;
		this.lb_favourite.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.lb_favourite.Location = new System.Drawing.Point(8, 95);
		this.lb_favourite.Name = "lb_favourite";
		this.lb_favourite.Size = new System.Drawing.Size(70, 16);
		this.lb_favourite.Text = StringResources.LookupString(-6717243);
		// 
		// dt_placed_since
		// 
		this.dt_placed_since.CalendarFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.dt_placed_since.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.dt_placed_since.Format = System.Windows.Forms.DateTimePickerFormat.Short;
		this.dt_placed_since.Location = new System.Drawing.Point(132, 192);
		this.dt_placed_since.MinDate = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
		this.dt_placed_since.Name = "dt_placed_since";
		this.dt_placed_since.Size = new System.Drawing.Size(80, 20);
		this.dt_placed_since.TabIndex = 9;
		this.dt_placed_since.Enabled = false;
		// 
		// lb_continue_placed_since
		// 
		this.lb_continue_placed_since.BackColor = System.Drawing.Color.White;
		this.lb_continue_placed_since.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.lb_continue_placed_since.Location = new System.Drawing.Point(8, 196);
		this.lb_continue_placed_since.Name = "lb_continue_placed_since";
		this.lb_continue_placed_since.Size = new System.Drawing.Size(124, 16);
		this.lb_continue_placed_since.Text = "Placed Since :";
		// 
		// tb_continue_distance
		// 
		this.tb_continue_distance.Caption = StringResources.LookupString(-6709553);
		this.tb_continue_distance.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Upper;
		this.tb_continue_distance.DecimalPlaces = 0;
		this.tb_continue_distance.Enabled = false;
		this.tb_continue_distance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.tb_continue_distance.IsMandatory = false;
		this.tb_continue_distance.Location = new System.Drawing.Point(132, 169);
		this.tb_continue_distance.MaxLength = 10;
		this.tb_continue_distance.MaxNumericValue = 9999;
		this.tb_continue_distance.MinNumericValue = 0;
		this.tb_continue_distance.Name = "tb_continue_distance";
		this.tb_continue_distance.NumericValue = 0;
		this.tb_continue_distance.Size = new System.Drawing.Size(64, 19);
		this.tb_continue_distance.Style = Brarira.Windows.Forms.TextBoxStyle.Numeric;
		this.tb_continue_distance.TabIndex = 8;
		this.tb_continue_distance.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		// 
		// lb_continue_distance
		// 
		this.lb_continue_distance.BackColor = System.Drawing.Color.White;
		this.lb_continue_distance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.lb_continue_distance.Location = new System.Drawing.Point(8, 172);
		this.lb_continue_distance.Name = "lb_continue_distance";
		this.lb_continue_distance.Size = new System.Drawing.Size(124, 16);
		this.lb_continue_distance.Text = "Miles";
		// 
		// tb_number
		// 
		this.tb_number.Caption = StringResources.LookupString(-6688481);
		this.tb_number.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Lower;
		this.tb_number.DecimalPlaces = 0;
		this.tb_number.Enabled = false;
		this.tb_number.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.tb_number.IsMandatory = false;
		this.tb_number.Location = new System.Drawing.Point(148, 40);
		this.tb_number.MaxLength = 10;
		this.tb_number.MaxNumericValue = 999999999;
		this.tb_number.MinNumericValue = -999999999;
		this.tb_number.Name = "tb_number";
		this.tb_number.NumericValue = 0;
		this.tb_number.Size = new System.Drawing.Size(64, 19);
		this.tb_number.Style = Brarira.Windows.Forms.TextBoxStyle.Text;
		this.tb_number.TabIndex = 4;
		// 
		// myPosition
		// 
		this.myPosition.BackColor = System.Drawing.Color.White;
		this.myPosition.Enabled = false;
		this.myPosition.Location = new System.Drawing.Point(8, 119);
		this.myPosition.Name = "myPosition";
		this.myPosition.Size = new System.Drawing.Size(204, 44);
		this.myPosition.TabIndex = 7;
		// 
		// tb_lon_dms
		// 
		this.tb_lon_dms.Caption = String.Empty;
		this.tb_lon_dms.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Lower;
		this.tb_lon_dms.DecimalPlaces = 0;
		this.tb_lon_dms.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.tb_lon_dms.IsMandatory = false;
		this.tb_lon_dms.Location = new System.Drawing.Point(148, 20);
		this.tb_lon_dms.MaxLength = 2;
		this.tb_lon_dms.MaxNumericValue = 999999999;
		this.tb_lon_dms.MinNumericValue = -999999999;
		this.tb_lon_dms.Name = "tb_lon_dms";
		this.tb_lon_dms.NumericValue = 0;
		this.tb_lon_dms.ReadOnly = true;
		this.tb_lon_dms.Size = new System.Drawing.Size(24, 19);
		this.tb_lon_dms.Style = Brarira.Windows.Forms.TextBoxStyle.Text;
		this.tb_lon_dms.TabIndex = 1;
		this.tb_lon_dms.Text = "N";
		// 
		// tb_postcode
		// 
		this.tb_postcode.Caption = String.Empty;
		this.tb_postcode.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Lower;
		this.tb_postcode.DecimalPlaces = 0;
		this.tb_postcode.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.tb_postcode.IsMandatory = false;
		this.tb_postcode.Location = new System.Drawing.Point(172, 20);
		this.tb_postcode.MaxLength = 5;
		this.tb_postcode.MaxNumericValue = 999999999;
		this.tb_postcode.MinNumericValue = -999999999;
		this.tb_postcode.Name = "tb_postcode";
		this.tb_postcode.NumericValue = 0;
		this.tb_postcode.Size = new System.Drawing.Size(40, 19);
		this.tb_postcode.Style = Brarira.Windows.Forms.TextBoxStyle.Text;
		this.tb_postcode.TabIndex = 2;
		// 
		// rb_web_postcode
		// 
		this.rb_web_postcode.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.rb_web_postcode.Location = new System.Drawing.Point(8, 68);
		this.rb_web_postcode.Name = "rb_web_postcode";
		this.rb_web_postcode.Size = new System.Drawing.Size(148, 17);
		this.rb_web_postcode.TabIndex = 5;
		this.rb_web_postcode.Text = "Around This Postcode";
		this.rb_web_postcode.CheckedChanged += new System.EventHandler(this.WebSearchCheckChanged);
		// 
		// rb_web_coordinates
		// 
		this.rb_web_coordinates.Checked = true;
		this.rb_web_coordinates.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.rb_web_coordinates.Location = new System.Drawing.Point(8, 20);
		this.rb_web_coordinates.Name = "rb_web_coordinates";
		this.rb_web_coordinates.Size = new System.Drawing.Size(128, 17);
		this.rb_web_coordinates.TabIndex = 0;
		this.rb_web_coordinates.Text = "Around Coordinates";
		this.rb_web_coordinates.CheckedChanged += new System.EventHandler(this.WebSearchCheckChanged);
		// 
		// rb_web_current
		// 
		this.rb_web_current.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.rb_web_current.Location = new System.Drawing.Point(8, 44);
		this.rb_web_current.Name = "rb_web_current";
		this.rb_web_current.Size = new System.Drawing.Size(148, 17);
		this.rb_web_current.TabIndex = 3;
		this.rb_web_current.Text = "Around Current Position";
		this.rb_web_current.CheckedChanged += new System.EventHandler(this.WebSearchCheckChanged);
		// 
		// inputPanel
		// 
		this.inputPanel.EnabledChanged += new System.EventHandler(this.inputPanel_EnabledChanged);
		// 
		// search_input_panel
		// 
		this.search_input_panel.Dock = System.Windows.Forms.DockStyle.Bottom;
		this.search_input_panel.Location = new System.Drawing.Point(0, 420);
		this.search_input_panel.Name = "search_input_panel";
		this.search_input_panel.Size = new System.Drawing.Size(500, 80);
		this.search_input_panel.Visible = false;
		// 
		// pn_filter
		// 
		this.pn_filter.AutoScroll = true;
		this.pn_filter.Controls.Add(this.gp_browse_filter);
		this.pn_filter.Location = new System.Drawing.Point(256, 235);
		this.pn_filter.Name = "pn_filter";
		this.pn_filter.Size = new System.Drawing.Size(240, 189);
		this.pn_filter.Visible = false;
		// 
		// gp_browse_filter
		// 
		this.gp_browse_filter.Controls.Add(this.cb_import_archived);
		this.gp_browse_filter.Controls.Add(this.lb_import_archived);
		this.gp_browse_filter.Controls.Add(this.cb_import_disabled);
		this.gp_browse_filter.Controls.Add(this.lb_import_disabled);
		this.gp_browse_filter.Controls.Add(this.lb_import_found);
		this.gp_browse_filter.Controls.Add(this.cb_import_found);
		this.gp_browse_filter.Controls.Add(this.nu_import_difficulty);
		this.gp_browse_filter.Controls.Add(this.lb_import_difficulty);
		this.gp_browse_filter.Controls.Add(this.nu_import_terrain);
		this.gp_browse_filter.Controls.Add(this.lb_continue_count);
		this.gp_browse_filter.Controls.Add(this.tb_continue_count);
		this.gp_browse_filter.Controls.Add(this.lb_browse_text);
		this.gp_browse_filter.Controls.Add(this.cb_fast_mode);
		this.gp_browse_filter.Controls.Add(this.lb_browse_type);
		this.gp_browse_filter.Controls.Add(this.co_browse_type);
		this.gp_browse_filter.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.gp_browse_filter.Location = new System.Drawing.Point(4, 4);
		this.gp_browse_filter.Name = "gp_browse_filter";
		this.gp_browse_filter.Size = new System.Drawing.Size(216, 175);
		this.gp_browse_filter.TabIndex = 0;
		this.gp_browse_filter.Text = " Only Import Caches With : ";
		// 
		// cb_import_archived
		// 
		this.cb_import_archived.ThreeState = true;
		this.cb_import_archived.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.cb_import_archived.Location = new System.Drawing.Point(190, 92);
		this.cb_import_archived.Name = "cb_import_archived";
		this.cb_import_archived.Size = new System.Drawing.Size(20, 20);
		this.cb_import_archived.TabIndex = 5;
		// 
		// lb_import_archived
		// 
		this.lb_import_archived.BackColor = System.Drawing.Color.White;
		this.lb_import_archived.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.lb_import_archived.Location = new System.Drawing.Point(116, 92);
		this.lb_import_archived.Name = "lb_import_archived";
		this.lb_import_archived.Size = new System.Drawing.Size(74, 16);
		this.lb_import_archived.Text = "Import Archived :";
		// 
		// cb_import_disabled
		// 
		this.cb_import_disabled.ThreeState = true;
		this.cb_import_disabled.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.cb_import_disabled.Location = new System.Drawing.Point(190, 72);
		this.cb_import_disabled.Name = "cb_import_disabled";
		this.cb_import_disabled.Size = new System.Drawing.Size(20, 20);
		this.cb_import_disabled.TabIndex = 4;
		// 
		// lb_import_disabled
		// 
		this.lb_import_disabled.BackColor = System.Drawing.Color.White;
		this.lb_import_disabled.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.lb_import_disabled.Location = new System.Drawing.Point(116, 72);
		this.lb_import_disabled.Name = "lb_import_disabled";
		this.lb_import_disabled.Size = new System.Drawing.Size(74, 16);
		this.lb_import_disabled.Text = "Disabled :";
		// 
		// lb_import_found
		// 
		this.lb_import_found.BackColor = System.Drawing.Color.White;
		this.lb_import_found.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.lb_import_found.Location = new System.Drawing.Point(4, 74);
		this.lb_import_found.Name = "lb_import_found";
		this.lb_import_found.Size = new System.Drawing.Size(72, 16);
		this.lb_import_found.Text = StringResources.LookupString(-6688819);
		// 
		// cb_import_found
		// 
		this.cb_import_found.ThreeState = true;
		this.cb_import_found.Checked = true;
		this.cb_import_found.CheckState = System.Windows.Forms.CheckState.Indeterminate;
		this.cb_import_found.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.cb_import_found.Location = new System.Drawing.Point(80, 72);
		this.cb_import_found.Name = "cb_import_found";
		this.cb_import_found.Size = new System.Drawing.Size(29, 20);
		this.cb_import_found.TabIndex = 3;
		// 
		// nu_import_difficulty
		// 
		this.nu_import_difficulty.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular);
		this.nu_import_difficulty.Location = new System.Drawing.Point(150, 44);
		this.nu_import_difficulty.Maximum = new Decimal(new int[] {
																	  5,
																	  0,
																	  0,
																	  0});
		this.nu_import_difficulty.Minimum = new Decimal(new int[] {
																	  1,
																	  0,
																	  0,
																	  0});
		this.nu_import_difficulty.Name = "nu_import_difficulty";
		this.nu_import_difficulty.Size = new System.Drawing.Size(60, 20);
		this.nu_import_difficulty.TabIndex = 2;
		this.nu_import_difficulty.Value = new Decimal(new int[] {
																	1,
																	0,
																	0,
																	0});
		// 
		// lb_import_difficulty
		// 
		this.lb_import_difficulty.BackColor = System.Drawing.Color.White;
		this.lb_import_difficulty.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.lb_import_difficulty.Location = new System.Drawing.Point(4, 48);
		this.lb_import_difficulty.Name = "lb_import_difficulty";
		this.lb_import_difficulty.Size = new System.Drawing.Size(72, 16);
		this.lb_import_difficulty.Text = "Difficulty :";
		// 
		// nu_import_terrain
		// 
		this.nu_import_terrain.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular);
		this.nu_import_terrain.Location = new System.Drawing.Point(80, 44);
		this.nu_import_terrain.Maximum = new Decimal(new int[] {
																   5,
																   0,
																   0,
																   0});
		this.nu_import_terrain.Minimum = new Decimal(new int[] {
																   1,
																   0,
																   0,
																   0});
		this.nu_import_terrain.Name = "nu_import_terrain";
		this.nu_import_terrain.Size = new System.Drawing.Size(60, 20);
		this.nu_import_terrain.TabIndex = 1;
		this.nu_import_terrain.Value = new Decimal(new int[] {
																 1,
																 0,
																 0,
																 0});
		// 
		// lb_continue_count
		// 
		this.lb_continue_count.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.lb_continue_count.Location = new System.Drawing.Point(4, 136);
		this.lb_continue_count.Name = "lb_continue_count";
		this.lb_continue_count.Size = new System.Drawing.Size(76, 28);
		this.lb_continue_count.Text = "Count :";
		// 
		// tb_continue_count
		// 
		this.tb_continue_count.Caption = StringResources.LookupString(-6688876);
		this.tb_continue_count.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Upper;
		this.tb_continue_count.DecimalPlaces = 0;
		this.tb_continue_count.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.tb_continue_count.IsMandatory = false;
		this.tb_continue_count.Location = new System.Drawing.Point(80, 136);
		this.tb_continue_count.MaxLength = 10;
		this.tb_continue_count.MaxNumericValue = 500;
		this.tb_continue_count.MinNumericValue = 1;
		this.tb_continue_count.Name = "tb_continue_count";
		this.tb_continue_count.NumericValue = 20;
		this.tb_continue_count.Size = new System.Drawing.Size(36, 19);
		this.tb_continue_count.Style = Brarira.Windows.Forms.TextBoxStyle.Numeric;
		this.tb_continue_count.TabIndex = 7;
		this.tb_continue_count.Text = StringResources.LookupString(-6688926);
		this.tb_continue_count.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		// 
		// lb_browse_text
		// 
		this.lb_browse_text.BackColor = System.Drawing.Color.White;
		this.lb_browse_text.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.lb_browse_text.Location = new System.Drawing.Point(4, 116);
		this.lb_browse_text.Name = "lb_browse_text";
		this.lb_browse_text.Size = new System.Drawing.Size(72, 16);
		this.lb_browse_text.Text = "Text :";
		// 
		// cb_fast_mode
		// 
		this.cb_fast_mode.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.cb_fast_mode.Location = new System.Drawing.Point(80, 112);
		this.cb_fast_mode.Name = "cb_fast_mode";
		this.cb_fast_mode.Size = new System.Drawing.Size(130, 20);
		this.cb_fast_mode.TabIndex = 6;
		this.cb_fast_mode.Text = "Fast Mode";
		// 
		// lb_browse_type
		// 
		this.lb_browse_type.BackColor = System.Drawing.Color.White;
		this.lb_browse_type.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.lb_browse_type.Location = new System.Drawing.Point(4, 24);
		this.lb_browse_type.Name = "lb_browse_type";
		this.lb_browse_type.Size = new System.Drawing.Size(72, 16);
		this.lb_browse_type.Text = StringResources.LookupString(-6701113);
		// 
		// co_browse_type
		// 
		this.co_browse_type.Caption = StringResources.LookupString(-6701133);
		this.co_browse_type.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.co_browse_type.IsMandatory = false;
		this.co_browse_type.Location = new System.Drawing.Point(80, 20);
		this.co_browse_type.Name = "co_browse_type";
		this.co_browse_type.ReadOnly = false;
		this.co_browse_type.SelectedValue = -1;
		this.co_browse_type.Size = new System.Drawing.Size(130, 20);
		this.co_browse_type.TabIndex = 0;
		// 
		// pn_import
		// 
		this.pn_import.AutoScroll = true;
		this.pn_import.Controls.Add(this.gp_import_category);
		this.pn_import.Location = new System.Drawing.Point(10, 313);
		this.pn_import.Name = "pn_import";
		this.pn_import.Size = new System.Drawing.Size(240, 62);
		this.pn_import.Visible = false;
		// 
		// gp_import_category
		// 
		this.gp_import_category.Controls.Add(this.bt_add_category);
		this.gp_import_category.Controls.Add(this.lb_import_category);
		this.gp_import_category.Controls.Add(this.co_import_category);
		this.gp_import_category.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.gp_import_category.Location = new System.Drawing.Point(4, 4);
		this.gp_import_category.Name = "gp_import_category";
		this.gp_import_category.Size = new System.Drawing.Size(216, 50);
		this.gp_import_category.TabIndex = 0;
		this.gp_import_category.Text = " Assign Category : ";
		// 
		// bt_add_category
		// 
		this.bt_add_category.Image = ((System.Drawing.Image)(resources.GetObject("bt_add_category.Image")));
		this.bt_add_category.Location = new System.Drawing.Point(190, 20);
		this.bt_add_category.Name = "bt_add_category";
		this.bt_add_category.Size = new System.Drawing.Size(20, 20);
		this.bt_add_category.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
		this.bt_add_category.Style = Brarira.Windows.Forms.ActionButtonStyle.Custom;
		this.bt_add_category.Click += new System.EventHandler(this.bt_add_category_Click);
		// 
		// lb_import_category
		// 
		this.lb_import_category.BackColor = System.Drawing.Color.White;
		this.lb_import_category.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.lb_import_category.Location = new System.Drawing.Point(4, 24);
		this.lb_import_category.Name = "lb_import_category";
		this.lb_import_category.Size = new System.Drawing.Size(72, 16);
		this.lb_import_category.Text = "Category :";
		// 
		// co_import_category
		// 
		this.co_import_category.Caption = "Category :";
		this.co_import_category.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.co_import_category.IsMandatory = false;
		this.co_import_category.Location = new System.Drawing.Point(80, 20);
		this.co_import_category.Name = "co_import_category";
		this.co_import_category.ReadOnly = false;
		this.co_import_category.SelectedValue = -1;
		this.co_import_category.Size = new System.Drawing.Size(106, 20);
		this.co_import_category.TabIndex = 1;
		// 
		// cb_import_attributes
		// 
		this.cb_import_attributes.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.cb_import_attributes.Location = new System.Drawing.Point(8, 143);
		this.cb_import_attributes.Name = "cb_import_attributes";
		this.cb_import_attributes.Size = new System.Drawing.Size(136, 20);
		this.cb_import_attributes.TabIndex = 9;
		this.cb_import_attributes.Text = "Download Attributes";
		// 
		// CacheImportForm
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.BackColor = System.Drawing.Color.White;
		this.ClientSize = new System.Drawing.Size(500, 500);
		this.ControlBox = false;
		this.Controls.Add(this.pn_import);
		this.Controls.Add(this.pn_filter);
		this.Controls.Add(this.pn_browse);
		this.Controls.Add(this.pn_web);
		this.Controls.Add(this.search_input_panel);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.Menu = this.mm;
		this.Name = "CacheImportForm";
		this.Text = "Import";
		this.Load += new System.EventHandler(this.CacheImportForm_Load);
		this.Closing += new System.ComponentModel.CancelEventHandler(this.CacheImportForm_Closing);
		this.pn_browse.ResumeLayout(false);
		this.pn_buttons.ResumeLayout(false);
		this.gp_browse.ResumeLayout(false);
		this.pn_web.ResumeLayout(false);
		this.gp_web.ResumeLayout(false);
		this.pn_filter.ResumeLayout(false);
		this.gp_browse_filter.ResumeLayout(false);
		this.pn_import.ResumeLayout(false);
		this.gp_import_category.ResumeLayout(false);
		this.ResumeLayout(false);

	}
	#endregion

	#region METHODS - Public

	/// <summary>
	/// Use when importing from file or database
	/// </summary>
	/// <returns></returns>
	public DialogResult ShowForm()
	{
		// Restores the normal cursor before entering the modal loop. The result is OK only after
		// an import succeeds; bt_cancel and the cancel paths return Cancel.
		Cursor.Current = Cursors.Default;
		return base.ShowDialog();
	}

	/// <summary>
	/// Use when importing from web from set coordinates
	/// </summary>
	/// <returns></returns>
	public DialogResult ShowForPosition(Position position)
	{
		// auto select the download from web option
		rb_browse_web.Checked = true;
		// Locks the source to the web and disables the local, database and file options so the
		// wizard cannot leave the web path.
		rb_browse_local.Enabled = false;
		rb_browse_database.Enabled = false;
		rb_local_file.Enabled = false;
		// Checking this radio raises WebSearchCheckChanged, which fills myPosition from the GPS or
		// the home position. The position assignment on the next line must therefore come after
		// it, or the handler would overwrite the caller's position.
		rb_web_postcode.Checked = true;
		myPosition.Position = position;
		rb_web_coordinates.Enabled = false;
		rb_web_current.Enabled = false;
		// WebSearchCheckChanged has just enabled the favourite picker and the add button;
		// disabling them afterwards, along with making myPosition read-only, keeps the passed
		// position from being replaced.
		co_favourite.Enabled = false;
		bt_add_favourite.Enabled = false;
		myPosition.ReadOnly = true;

		Cursor.Current = Cursors.Default;
		return base.ShowDialog();
	}

	/// <summary>
	/// The cache used for loading and importing.
	/// </summary>
	public Cache GetCache()
	{
		// Returns null before Load and after a successful bulk import; after LoadFromWeb it holds
		// the loaded cache.
		return cache;
	}
	#endregion

	#region METHODS - Private

	private void CacheImportForm_Load(object sender, EventArgs e)
	{
		// Created here rather than in the constructor, so the cache and its progress subscription
		// exist only once the form is actually shown.
		cache = new Cache();
		cache.Progress += new Brarira.Framework.ProgressEventHandler(Progress);

		Cursor.Current = Cursors.Default;
	}

	/// <summary>
	/// Runs on every close, including Cancel, so the options are persisted whether or not anything
	/// was imported. The maximum log count is not saved here; bt_begin_Click saves it.
	/// </summary>
	private void CacheImportForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
	{
		Settings.ImportTerrain = (int)nu_import_terrain.Value;
		Settings.ImportDifficulty = (int)nu_import_difficulty.Value;
		Settings.ImportFound = cb_import_found.CheckState;
		Settings.ImportDisabled = cb_import_disabled.CheckState;
		Settings.ImportArchived = cb_import_archived.CheckState;
		Settings.ImportFastMode = cb_fast_mode.Checked;
		Settings.ImportDownloadAttributes = cb_import_attributes.Checked;
		Settings.ImportDownloadMaps = cb_browse_map.Checked;
		Settings.ImportDownloadLogs = cb_browse_logs.Checked;
		Settings.ImportDownloadSpoilers = cb_browse_spoilers.Checked;
		Settings.ImportDownloadTravelBugs = cb_browse_travelbugs.Checked;
		Settings.ImportSkipExisting = cb_skip_existing.Checked;
		Settings.ImportDistance = (int)tb_continue_distance.NumericValue;
		Settings.ImportPlacedDate = dt_placed_since.Value;
		Settings.ImportCacheCount = (int)tb_continue_count.NumericValue;
		Settings.ImportCacheCategoryId = co_import_category.SelectedValue;
		Settings.Save();
		// Hides the soft input panel so it does not stay up after the dialog has gone.
		inputPanel.Enabled = false;
	}

	/// <summary>
	/// Shared by all four source radios. CheckedChanged fires on both the radio being cleared and
	/// the one being set, so the state is recomputed from every radio each time. Update and
	/// children apply only to local, database and file sources.
	/// </summary>
	private void ImportFromCheckChanged(object sender, EventArgs e)
	{
		cb_browse_update.Enabled = rb_local_file.Checked || rb_browse_database.Checked || rb_browse_local.Checked;
		if (!cb_browse_update.Enabled)
			cb_browse_update.Checked = false;

		// Called directly because, when the update box was already clear, setting Checked to false
		// raises no event, yet the download options still depend on whether the web source is
		// selected.
		cb_browse_update_CheckChanged(sender, e);

		cb_browse_children.Enabled = rb_local_file.Checked || rb_browse_database.Checked || rb_browse_local.Checked;
		if (!cb_browse_children.Enabled)
			cb_browse_children.Checked = false;
	}

	private void cb_browse_update_CheckChanged(object sender, EventArgs e)
	{
		// Logs, spoilers, travel bugs and attributes can only be downloaded from the web or when
		// updating existing data. Otherwise they are cleared so stale ticks are not passed to
		// Import or ImportFolder. Clearing the logs box also disables tb_max_logs through its own
		// handler.
		if (rb_browse_web.Checked || cb_browse_update.Checked)
		{
			cb_browse_logs.Enabled = true;
			cb_browse_spoilers.Enabled = true;
			cb_browse_travelbugs.Enabled = true;
			cb_import_attributes.Enabled = true;
		}
		else
		{
			cb_browse_logs.Enabled = false;
			cb_browse_logs.Checked = false;
			cb_browse_spoilers.Enabled = false;
			cb_browse_spoilers.Checked = false;
			cb_browse_travelbugs.Enabled = false;
			cb_browse_travelbugs.Checked = false;
			cb_import_attributes.Enabled = false;
			cb_import_attributes.Checked = false;
		}
	}

	/// <summary>
	/// Shared by the three web-search radios. Each control is driven from the radio states rather
	/// than from the sender, so the double firing on a switch ends in the same state.
	/// </summary>
	private void WebSearchCheckChanged(object sender, EventArgs e)
	{
		// tb_lon_dms is read-only with the text "N"; its text followed by tb_postcode is the value
		// LoadFromWeb passes to cache.Initialise.
		tb_lon_dms.Enabled = rb_web_coordinates.Checked;
		tb_postcode.Enabled = rb_web_coordinates.Checked;
		if (rb_web_coordinates.Checked)
			tb_postcode.Focus();
		else
			tb_postcode.Text = String.Empty;

		// tb_number text is passed to the ImportFromWeb overload used for the rb_web_current
		// search; it is cleared when another option is chosen.
		tb_number.Enabled = rb_web_current.Checked;
		if (rb_web_current.Checked)
			tb_number.Focus();
		else
			tb_number.Text = String.Empty;

		co_favourite.Enabled = rb_web_postcode.Checked;
		bt_add_favourite.Enabled = rb_web_postcode.Checked;
		myPosition.Enabled = rb_web_postcode.Checked;
		tb_continue_distance.Enabled = rb_web_postcode.Checked;
		// The placed-since date is used only by the two ImportFromWeb searches; the coordinates
		// path goes to LoadFromWeb, which takes no date.
		dt_placed_since.Enabled = rb_web_postcode.Checked || rb_web_current.Checked;
		
		if (rb_web_postcode.Checked)
		{
			myPosition.Focus();

			// A live GPS fix is preferred; without status OK the saved home position is used as
			// the starting point instead.
			if (((IGps)Program.Gps).Status == ReceiverStatus.OK)
			{
				myPosition.Value = Program.Gps.Position;
			}
			else
			{
				myPosition.Value = Settings.HomePosition;
			}
		}
		else
		{
			// Clearing myPosition leaves IsValid false, which bt_begin_Click checks before leaving
			// the web page with the postcode option chosen.
			myPosition.Clear();
		}
	}

	private void cb_browse_logs_CheckChanged(object sender, System.EventArgs e)
	{
		tb_max_logs.Enabled = cb_browse_logs.Checked;
	}

	/// <summary>
	/// Acts as a one-shot picker: a chosen favourite copies its position into myPosition and the
	/// combo returns to -1.
	/// </summary>
	private void co_favourite_SelectedIndexChanged(object sender, EventArgs e)
	{
		if (co_favourite.SelectedValue == -1)
			return;

		FavouriteLocation location = new FavouriteLocation(co_favourite.SelectedValue);
		myPosition.Position = location.Position;
		// Resetting to -1 lets the same favourite be picked again, because reselecting an already
		// selected item raises no change. The reset raises this handler once more, and the -1
		// guard at the top ends that call.
		co_favourite.SelectedValue = -1;
	}

	/// <summary>
	/// The dialog fills the new location. The list is then refilled and the new Id selected, which
	/// raises co_favourite_SelectedIndexChanged, copies the new position into myPosition and resets
	/// the combo to -1.
	/// </summary>
	private void bt_add_favourite_Click(object sender, System.EventArgs e)
	{
		FavouriteLocation location = new FavouriteLocation();

		using (FavouriteLocationDialog dialog = new FavouriteLocationDialog())
		{
			if (dialog.ShowDialog(location) == DialogResult.Cancel)
				return;

			co_favourite.Fill(FavouriteLocation.GetFavouriteLocationDS(false).Tables[0],
							  StringResources.LookupString(-6714658),
							  StringResources.LookupString(-6714043));
			co_favourite.SelectedValue = location.Id;
		}
	}

	/// <summary>
	/// Adds a category from a text prompt and selects it for this import. Cancel or blank text adds
	/// nothing.
	/// </summary>
	private void bt_add_category_Click(object sender, System.EventArgs e)
	{
		CacheCategory category = new CacheCategory(-1);

		using (InputDialog inputDialog = new InputDialog())
		{
			// A trimmed empty entry is treated the same as Cancel, so a category with a blank
			// description is never saved.
			if (inputDialog.Prompt("Category :", category.Description) == DialogResult.Cancel || inputDialog.GetTrimmedText() == String.Empty)
				return;

			try
			{
				Cursor.Current = Cursors.WaitCursor;

				category.Description = inputDialog.GetTrimmedText();
				category.Save();

				// reloads the combo with added category
				// ready for slected the new one
				co_import_category.Fill(CacheCategory.GetCacheCategoryDS().Tables[0],
										StringResources.LookupString(-6714658),
										StringResources.LookupString(-6717102));
				// Refilling the combo first is required; the new Id is not in the old list, so
				// selecting it before the refill would have nothing to match.
				co_import_category.SelectedValue = category.Id;
			}
			catch (Exception ex)
			{
				// A failed Save is reported and the combo keeps its previous contents and
				// selection.
				MessageBox.Show (ex.Message, Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}
	}

	/// <summary>
	/// The cache can raise progress when no import window is open; those events are dropped.
	/// </summary>
	private void Progress(object sender, Brarira.Framework.ProgressEventArgs e)
	{
		if (progress != null)
			progress.ShowProgress (e);
	}

	/// <summary>
	/// Loads one entry identified by the tb_lon_dms and tb_postcode text. On success the form
	/// closes with OK and the cache is kept for GetCache.
	/// </summary>
	private void LoadFromWeb() 
	{
		if (!AllowGeocachingAccess()) return;

		progress = new Brarira.Framework.Forms.Progress();
		progress.Show ("Import", false);
		try 
		{
			// Initialise loads any existing local record first, so LoadFromWeb updates it.
			// DataNotFoundException only means nothing is stored yet, and the import continues
			// with the empty cache.
			try 
			{
				// check if cache already exists
				cache.Initialise (tb_lon_dms.Text + tb_postcode.Text);
			} 
			catch (Brarira.Framework.DataNotFoundException) 
			{
				// ignore, continue with import
			}

			// An existing record keeps its category; only one without a category (-1) takes the
			// one chosen on the import page.
			if (cache.CategoryId == -1)
			{
				cache.CategoryId = co_import_category.SelectedValue;
			}

			cache.LoadFromWeb (cb_import_attributes.Checked,
							   cb_browse_map.Checked,
							   cb_browse_logs.Checked,
							   cb_browse_spoilers.Checked,
							   cb_browse_travelbugs.Checked);
		} 
		catch (Brarira.Framework.ActionCancelledException) 
		{
			// Cancel and reported errors return with the form still open, so the user can go back
			// or try again. The finally block still closes the progress window.
			return;
		} 
		catch (ApplicationException ex) 
		{
			MessageBox.Show (ex.Message, Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			return;
		} 
		catch (Exception ex) 
		{
			MessageBox.Show ("Unable to complete action.\n" + ex.Message + "\n\nInform support.example if this happens again.", Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			return;
		} 
		finally 
		{
			progress.Stop ();
			progress.Dispose ();
			progress = null;
		}
		
		this.DialogResult = DialogResult.OK;
		this.Close ();
	}

	/// <summary>
	/// Runs one of the two web searches, writing any problems to a new log file, then reports the
	/// count and closes with OK.
	/// </summary>
	private void ImportData() 
	{
		if (!AllowGeocachingAccess()) return;

		progress = new Brarira.Framework.Forms.Progress();
		progress.Show ("Import", true);
		try 
		{
			int i = 0;
			// Each run gets a new GUID-named text file in a Logs folder beside the program,
			// created on demand. The file exists afterwards only if the import wrote to it, which
			// is how success is told apart from success with errors.
			string fileName = System.IO.Path.Combine (Brarira.Framework.Program.Location, "Logs");
			if (!System.IO.Directory.Exists (fileName)) 
			{
				System.IO.Directory.CreateDirectory (fileName);
			}
			fileName = System.IO.Path.Combine (fileName, System.Guid.NewGuid().ToString() + ".txt");

			// The rb_web_current option searches by tb_number text; the postcode option searches
			// around myPosition within tb_continue_distance. With neither checked, i stays 0.
			if (rb_web_current.Checked) 
			{
				i = cache.ImportFromWeb (tb_number.Text,
										 co_browse_type.SelectedValue,
										 dt_placed_since.Value,
										 (int)nu_import_terrain.Value,
										 (int)nu_import_difficulty.Value,
										 co_import_category.SelectedValue,
										 cb_import_found.CheckState,
										 cb_import_disabled.CheckState,
										 cb_import_archived.CheckState,
										 (int)tb_continue_count.NumericValue,
										 fileName,
										 cb_fast_mode.Checked,
										 cb_import_attributes.Checked,
										 cb_browse_map.Checked,
										 cb_browse_logs.Checked,
										 cb_browse_spoilers.Checked,
										 cb_browse_travelbugs.Checked,
										 cb_skip_existing.Checked);
			} 
			else if (rb_web_postcode.Checked) 
			{
				i = cache.ImportFromWeb (myPosition.Value,
										 (int)tb_continue_distance.NumericValue,
										 co_browse_type.SelectedValue,
										 dt_placed_since.Value,
										 (int)nu_import_terrain.Value,
										 (int)nu_import_difficulty.Value,
										 co_import_category.SelectedValue,
										 cb_import_found.CheckState,
										 cb_import_disabled.CheckState,
										 cb_import_archived.CheckState,
										 (int)tb_continue_count.NumericValue,
										 fileName,
										 cb_fast_mode.Checked,
										 cb_import_attributes.Checked,
										 cb_browse_map.Checked,
										 cb_browse_logs.Checked,
										 cb_browse_spoilers.Checked,
										 cb_browse_travelbugs.Checked,
										 cb_skip_existing.Checked);
			}

			if (System.IO.File.Exists (fileName)) 
			{
				if (MessageBox.Show(i + " caches were imported.\nDo you want to open the log file?", Brarira.Framework.CE.Program.Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes) 
				{
					// Opens the log through its file association, since the file name is given as
					// the program to start.
					System.Diagnostics.Process p = new System.Diagnostics.Process();
					p.StartInfo = new System.Diagnostics.ProcessStartInfo (fileName, String.Empty);
					p.Start ();
				}
			} 
			else 
			{
				MessageBox.Show(i + " caches were imported.\nNo errors occured during import.", Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
			}				
		} 
		catch (Brarira.Framework.ActionCancelledException) 
		{
			return;
		} 
		catch (ApplicationException ex) 
		{
			// ImportCount reports how many caches were stored before the failure, for example "12
			// caches were imported." followed by the error text.
			MessageBox.Show (cache.ImportCount + " caches were imported.\n" + ex.Message, Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			return;
		}
		finally 
		{
			progress.Stop ();
			progress.Dispose ();
			progress = null;
		}

		// Nulling the cache makes GetCache return null after a bulk import, because the results
		// are already stored. Exceptions other than the two caught ones propagate after the
		// finally block has closed the progress window.
		cache = null;
		this.DialogResult = DialogResult.OK;
		this.Close ();
	}

	/// <summary>
	/// Gate run before any web import. Returns false when the user declines; the import then does
	/// not start.
	/// </summary>
	private bool AllowGeocachingAccess()
	{
		if (!Settings.AllowAccessToGeocachingWeb)
		{
			// Declining here returns false but leaves the wizard open. Accepting stores the flag,
			// which is written to disk by Settings.Save in the Closing handler.
			if (MessageBox.Show ("This region requires access to www.geocaching.com.\n\nWill your handheld device always have access to the internet?", Brarira.Framework.CE.Program.Title, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Cancel)
			{
				return false;
			}
			else 
			{
				Settings.AllowAccessToGeocachingWeb = true;
			}
		}

		// Asked only when no username is set. Choosing Cancel ends the whole dialog with Cancel,
		// while OK carries on without the username.
		if (Settings.Username == String.Empty && MessageBox.Show ("This region requires access to www.geocaching.com.\n\nYour premium membership will not be acknowledged as you have not specified a username on the settings screen.\n\nDo you wish to cancel import process?", Brarira.Framework.CE.Program.Title, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Cancel)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close ();
			return false;
		}

		return true;
	}

	/// <summary>
	/// Drives the wizard forward. The visible panel identifies the current step, and the source and
	/// search radios choose the next one: web goes to pn_web, then either straight to pn_import or
	/// via pn_filter; local folder imports at once; database and file go straight to pn_import.
	/// </summary>
	private void bt_begin_Click(object sender, System.EventArgs e)
	{
		// Validate signals bad input by throwing ValidationException; the message is shown and the
		// wizard stays on the first page. Only a value that passes is stored as the maximum log
		// count.
		if (pn_browse.Visible && tb_max_logs.Enabled)
		{
			try
			{
				tb_max_logs.Validate ();
			}
			catch (Brarira.Windows.Forms.ValidationException ex)
			{
				MessageBox.Show (ex.Message, Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			Settings.MaxLogCount = (int)tb_max_logs.NumericValue;
			Settings.Save ();
		}

		// Every step resets the caption first; steps that land on the import page then replace it
		// with the final-step text.
		bt_begin.Text = StringResources.LookupString(-6687907);
		bt_back.Enabled = true;

		if (pn_browse.Visible) 
		{
			if (rb_browse_web.Checked) 
			{
				pn_browse.Visible = false;
				pn_web.Visible = true;
				tb_postcode.Focus ();
			} 
			else if (rb_browse_local.Checked) 
			{
				bt_back.Enabled = false;
				using (Brarira.Windows.Forms.FolderBrowserDialog folderDialog = new Brarira.Windows.Forms.FolderBrowserDialog()) 
				{											
					folderDialog.Text = "Select folder containing GPX file(s)";

					if (folderDialog.ShowDialog() == DialogResult.Cancel) 
					{
						this.DialogResult = DialogResult.Cancel;
						this.Close ();
						return;
					} 
					else 
					{
						// Lets pending messages run so the area under the closed folder dialog
						// repaints before the long import blocks the UI thread.
						System.Windows.Forms.Application.DoEvents();
					}

					progress = new Brarira.Framework.Forms.Progress();
					progress.Show ("Import", true);
					try 
					{
						cache.ImportFolder (folderDialog.SelectedPath,
											cb_browse_update.Checked,
											cb_import_attributes.Checked,
											cb_browse_map.Checked,
											cb_browse_logs.Checked,
											cb_browse_spoilers.Checked,
											cb_browse_travelbugs.Checked,
											cb_skip_existing.Checked,
											cb_browse_children.Checked);

						this.DialogResult = DialogResult.OK;
					} 
					catch (Brarira.Framework.ActionCancelledException) 
					{
						return;
					} 
					catch (ApplicationException ex) 
					{
						MessageBox.Show (ex.Message, Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return;
					} 
					finally 
					{
						progress.Stop ();
						progress.Dispose ();
						progress = null;
					}

					this.DialogResult = DialogResult.OK;
					this.Close ();
				}
				return;
			}
			else
			{
				// Database and file sources skip the web and filter pages; the file itself is
				// chosen only when the import page is confirmed.
				pn_browse.Visible = false;
				pn_import.Visible = true;
				co_import_category.Focus ();
				bt_begin.Text = StringResources.LookupString(-6689857);
			}
		} 
		else if (pn_web.Visible) 
		{
			if (rb_web_coordinates.Checked)
			{
				// tb_postcode's MaxLength of 5 already caps the input, so in practice this rejects
				// fewer than 2 characters.
				if (tb_postcode.Text.Length < 2 || tb_postcode.Text.Length > 5)
				{
					tb_postcode.Focus ();
					MessageBox.Show (StringResources.LookupString(-6689878), Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}

				pn_web.Visible = false;
				pn_import.Visible = true;
				co_import_category.Focus ();
				bt_begin.Text = StringResources.LookupString(-6689857);
			}
			else
			{
				if (rb_web_current.Checked && tb_number.Text == String.Empty) 
				{
					tb_number.Focus ();
					MessageBox.Show (StringResources.LookupString(-6689946), Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				} 
				// A position cleared by WebSearchCheckChanged, or never obtained, is not valid, so
				// the search cannot start without a centre point.
				if (rb_web_postcode.Checked && !myPosition.IsValid) 
				{
					MessageBox.Show ("Unable to determine current position.\n\nSelect another option, or wait until signal strength is good and try again.", Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				} 

				pn_web.Visible = false;
				pn_filter.Visible = true;
			}
			co_browse_type.Focus ();
		}
		else if (pn_filter.Visible) 
		{
			// The count box accepts up to 500, but this step only allows 1 to 100; for example,
			// 150 is rejected here with a message.
			if (tb_continue_count.NumericValue < 1 || tb_continue_count.NumericValue > 100) 
			{
				tb_continue_count.Focus ();
				MessageBox.Show (StringResources.LookupString(-6690032), Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			pn_filter.Visible = false;
			pn_import.Visible = true;
			co_import_category.Focus ();
			bt_begin.Text = StringResources.LookupString(-6689857);
		} 
		else if (pn_import.Visible) 
		{
			// The last step dispatches on the choices made earlier: the postcode and
			// current-position searches use ImportData, and the coordinates option uses
			// LoadFromWeb.
			bt_begin.Text = StringResources.LookupString(-6689857);

			// import
			if (rb_browse_web.Checked) 
			{
				if (rb_web_postcode.Checked || rb_web_current.Checked)
					ImportData ();
				else if (rb_web_coordinates.Checked)
					LoadFromWeb ();
			}
			else if (rb_browse_database.Checked || rb_local_file.Checked) 
			{
				using (System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog()) 
				{
					if (rb_browse_database.Checked) 
					{
						// The chosen source decides which file extension the dialog offers by
						// default.
						openFileDialog.Filter = "Caches By Difficulty (*.gsd)|*.gsd|All Files (*.*)|*.*";
					} 
					else 
					{
						openFileDialog.Filter = "Caches By Terrain (*.gst)|*.gst|All Files (*.*)|*.*";
					}
					openFileDialog.FilterIndex = 0;

					if (openFileDialog.ShowDialog() == DialogResult.Cancel) 
					{
						this.DialogResult = DialogResult.Cancel;
						this.Close ();
						return;
					} 
					else 
					{
						System.Windows.Forms.Application.DoEvents();
					}

					// The progress window is opened in multi-step mode when any extra download or
					// update step was requested.
					bool MultiStep = cb_browse_update.Checked || cb_browse_map.Checked || cb_browse_logs.Checked || cb_browse_spoilers.Checked;
					
					progress = new Brarira.Framework.Forms.Progress();
					progress.Show ("Import", MultiStep);
					try 
					{
						int i = 0;
						string fileName = System.IO.Path.Combine (Brarira.Framework.Program.Location, "Logs");
						if (!System.IO.Directory.Exists (fileName))
						{
							System.IO.Directory.CreateDirectory (fileName);
						}
						fileName = System.IO.Path.Combine (fileName, System.Guid.NewGuid().ToString() + ".txt");

						// The log file works as in ImportData: it exists afterwards only if Import
						// wrote problems to it.
						i = cache.Import (openFileDialog.FileName, co_import_category.SelectedValue, cb_browse_update.Checked, cb_import_attributes.Checked, cb_browse_map.Checked, cb_browse_logs.Checked, cb_browse_spoilers.Checked, cb_browse_travelbugs.Checked, cb_browse_children.Checked, cb_skip_existing.Checked, fileName);						
						if (System.IO.File.Exists (fileName)) 
						{
							if (MessageBox.Show(i + " caches were imported.\nDo you want to open the log file?", Brarira.Framework.CE.Program.Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes) 
							{
								System.Diagnostics.Process p = new System.Diagnostics.Process();
								p.StartInfo = new System.Diagnostics.ProcessStartInfo (fileName, String.Empty);
								p.Start ();
							}
						}
						else
						{
							MessageBox.Show(i + " caches were imported.\nNo errors occured during import.", Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
						}
					} 
					catch (Brarira.Framework.ActionCancelledException) 
					{
						return;
					} 
					catch (ApplicationException ex) 
					{
						MessageBox.Show (ex.Message, Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return;
					} 
					finally 
					{
						progress.Stop ();
						progress.Dispose ();
						progress = null;
					}

					// As in ImportData, a completed file or database import leaves no cache for
					// GetCache.
					cache = null;
					this.DialogResult = DialogResult.OK;
					this.Close ();
				}
				return;
			}
		}

		// Reached only after a page change; the paths that run an import or show an error return
		// before this.
		UpdateInputPanelAssociation();
	}

	/// <summary>
	/// Steps back one page. Back is disabled again whenever the first page reappears.
	/// </summary>
	private void bt_back_Click(object sender, EventArgs e)
	{
		bt_begin.Text = StringResources.LookupString(-6687907);
		if (pn_web.Visible) 
		{
			pn_web.Visible = false;
			pn_browse.Visible = true;
			bt_back.Enabled = false;
		} 
		else if (pn_filter.Visible) 
		{
			pn_filter.Visible = false;
			pn_web.Visible = true;
		} 
		else if (pn_import.Visible) 
		{
			pn_import.Visible = false;
			// The way back from the import page mirrors the way forward: postcode and
			// current-position searches came through the filter page, the coordinates search came
			// from the web page, and every other source came from the first page.
			if (rb_browse_web.Checked && (rb_web_postcode.Checked || rb_web_current.Checked)) 
			{
				pn_filter.Visible = true;
			} 
			else if (rb_browse_web.Checked) 
			{
				pn_web.Visible = true;
			} 
			else 
			{
				pn_browse.Visible = true;
				bt_back.Enabled = false;
			}
		} 
		UpdateInputPanelAssociation();
	}

	/// <summary>
	/// Mirrors the soft input panel with a spacer docked at the bottom of the form so docked
	/// content is not hidden behind it. Any failure while reading its bounds is ignored.
	/// </summary>
	private void inputPanel_EnabledChanged(object sender, EventArgs e)
	{
		try 
		{
			search_input_panel.Visible = inputPanel.Enabled;
			search_input_panel.Bounds = inputPanel.Bounds;
		} 
		catch 
		{}
	}

	/// <summary>
	/// One button strip is shared by all four pages, so it has to be moved under whichever panel is
	/// visible.
	/// </summary>
	private void UpdateInputPanelAssociation()
	{
		// make sure the command buttons appear below the visible group
		if (pn_browse.Visible) 
		{
			pn_buttons.Parent = pn_browse;
			// Places the strip directly under the group box: gp_browse at Top 4 with Height 228
			// gives 232, the strip's designer position. The other pages give 223, 179 and 54.
			pn_buttons.Top = gp_browse.Top + gp_browse.Height;
		} 
		else if (pn_web.Visible) 
		{
			pn_buttons.Parent = pn_web;
			pn_buttons.Top = gp_web.Top + gp_web.Height;
		} 
		else if (pn_filter.Visible) 
		{
			pn_buttons.Parent = pn_filter;
			pn_buttons.Top = gp_browse_filter.Top + gp_browse_filter.Height;
		} 
		else if (pn_import.Visible) 
		{
			pn_buttons.Parent = pn_import;
			pn_buttons.Top = gp_import_category.Top + gp_import_category.Height;
		} 

		// make visible
		pn_buttons.Visible = true;

		// re-order so more visible
		pn_buttons.BringToFront ();
	}

	#endregion
}
