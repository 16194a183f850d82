/*
 * Runs a modal editor for either a cache log or a travel bug log. A caller invokes EditCacheLog or
 * EditTravelBugLog, which stores the log in the log or tblog field, fills comboBoxType with the
 * log types allowed, loads the date, time and notes into the controls and shows the form. Which of
 * the two fields is non-null decides how comboBoxType_SelectedIndexChanged lays out the form and
 * how buttonOK_Click writes the controls back, saves and, if Send is chosen, sends. For cache
 * logs, travel bugs checked in the list become the log's TravelBugs, with
 * listViewTravelBugs_ItemCheck recording "placed" or "moved" in the third column. List column
 * widths and sort index come from Settings at construction and go back there on dispose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using Brarira.Windows.Forms;
using Brarira.Framework.CE;

using Ixrinex.GeoScout;
using Program = Brarira.Framework.CE.Program;

public sealed class LogEditorForm : Form
{

	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.Button buttonCancel;
	private System.Windows.Forms.Button buttonOK;
	private Brarira.Windows.Forms.TextBox textBoxNote;
	private Microsoft.WindowsCE.Forms.InputPanel inputPanel;
	private System.Windows.Forms.Label labelDate;
	private System.Windows.Forms.DateTimePicker dateTimePicker;
	private System.Windows.Forms.Label labelType;
	private Brarira.Windows.Forms.ComboBox comboBoxType;
	private System.Windows.Forms.MainMenu mainMenu;
	private System.Windows.Forms.Label labelTitle;
	private System.Windows.Forms.Label labelName;
	private Brarira.Windows.Forms.TextBox textBoxTrackingNum;
	private Brarira.Windows.Forms.GroupBox groupBoxSend;
	private System.Windows.Forms.RadioButton radioButtonLocal;
	private System.Windows.Forms.RadioButton radioButtonQueue;
	private System.Windows.Forms.RadioButton radioButtonSend;
	private System.Windows.Forms.Panel panelMain;
	private System.Windows.Forms.Panel panelInput;
	private Brarira.Windows.Forms.ListView listViewTravelBugs;
	private System.Windows.Forms.TabControl tabControl;
	private System.Windows.Forms.TabPage tabPageNote;
	private System.Windows.Forms.TabPage tabPageTravelBugs;
	private Brarira.Windows.Forms.TextBox textBoxTime;

	/// <summary>
	/// Cache log being edited; non-null only after EditCacheLog, and it selects the cache-log
	/// branches of the event handlers.
	/// </summary>
	private CacheLog log;
	/// <summary>
	/// Travel bug log being edited; set by EditTravelBugLog, and it selects the travel-bug branches
	/// of the event handlers.
	/// </summary>
	private TravelBugLog tblog;

	public LogEditorForm()
	{
		InitializeComponent();

		// Detaching the page hides the travel bug tab until comboBoxType_SelectedIndexChanged
		// finds bugs to offer and reattaches it to tabControl.
		tabPageTravelBugs.Parent = null;

		// Set font.
		listViewTravelBugs.Font = new Font("Microsoft Sans Serif", 7.0f, FontStyle.Regular);

		// List columns.
		listViewTravelBugs.Columns.Add(new Brarira.Windows.Forms.ColumnHeader("Id", 60, HorizontalAlignment.Left));
		listViewTravelBugs.Columns.Add(new Brarira.Windows.Forms.ColumnHeader("Name", 100, HorizontalAlignment.Left));
		listViewTravelBugs.Columns.Add(new Brarira.Windows.Forms.ColumnHeader("Note", 100, HorizontalAlignment.Left));
		// Widths and sort index saved by Dispose are restored here, after the three columns exist.
		listViewTravelBugs.ColumnWidths = Settings.LogTBListColumnWidths;
		listViewTravelBugs.SortIndex = Settings.LogTBListSortIndex;

	}


	/// <summary>
	/// Copies the list's column widths and sort index back to Settings before disposing; any
	/// exception there is swallowed, so disposal still goes ahead.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		// Store logic states.
		try
		{
			Settings.LogTBListColumnWidths = this.listViewTravelBugs.ColumnWidths;
			Settings.LogTBListSortIndex = this.listViewTravelBugs.SortIndex;
		}
		catch
		{ }

		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}


	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		this.buttonCancel = new System.Windows.Forms.Button();
		this.buttonOK = new System.Windows.Forms.Button();
		this.textBoxNote = new Brarira.Windows.Forms.TextBox();
		this.inputPanel = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
		this.labelDate = new System.Windows.Forms.Label();
		this.dateTimePicker = new System.Windows.Forms.DateTimePicker();
		this.labelType = new System.Windows.Forms.Label();
		this.comboBoxType = new Brarira.Windows.Forms.ComboBox();
		this.mainMenu = new System.Windows.Forms.MainMenu();
		this.labelTitle = new System.Windows.Forms.Label();
		this.labelName = new System.Windows.Forms.Label();
		this.textBoxTrackingNum = new Brarira.Windows.Forms.TextBox();
		this.groupBoxSend = new Brarira.Windows.Forms.GroupBox();
		this.radioButtonLocal = new System.Windows.Forms.RadioButton();
		this.radioButtonQueue = new System.Windows.Forms.RadioButton();
		this.radioButtonSend = new System.Windows.Forms.RadioButton();
		this.panelMain = new System.Windows.Forms.Panel();
		this.tabControl = new System.Windows.Forms.TabControl();
		this.tabPageNote = new System.Windows.Forms.TabPage();
		this.tabPageTravelBugs = new System.Windows.Forms.TabPage();
		this.listViewTravelBugs = new Brarira.Windows.Forms.ListView();
		this.panelInput = new System.Windows.Forms.Panel();
		this.textBoxTime = new Brarira.Windows.Forms.TextBox();
		this.groupBoxSend.SuspendLayout();
		this.panelMain.SuspendLayout();
		this.tabControl.SuspendLayout();
		this.tabPageNote.SuspendLayout();
		this.tabPageTravelBugs.SuspendLayout();
		this.SuspendLayout();
		// 
		// buttonCancel
		// 
		this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.buttonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular);
		this.buttonCancel.Location = new System.Drawing.Point(150, 232);
		this.buttonCancel.Name = StringResources.LookupString(-6701863);
		this.buttonCancel.Size = new System.Drawing.Size(70, 20);
		this.buttonCancel.TabIndex = 6;
		this.buttonCancel.Text = StringResources.LookupString(-6709689);
		// 
		// buttonOK
		// 
		this.buttonOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular);
		this.buttonOK.Location = new System.Drawing.Point(74, 232);
		this.buttonOK.Name = StringResources.LookupString(-6701879);
		this.buttonOK.Size = new System.Drawing.Size(70, 20);
		this.buttonOK.TabIndex = 5;
		this.buttonOK.Text = StringResources.LookupString(-6709724);
		this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
		// 
		// textBoxNote
		// 
		this.textBoxNote.Caption = StringResources.LookupString(-6690958);
		this.textBoxNote.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Normal;
		this.textBoxNote.DecimalPlaces = 0;
		this.textBoxNote.Dock = System.Windows.Forms.DockStyle.Fill;
		this.textBoxNote.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular);
		this.textBoxNote.IsMandatory = true;
		this.textBoxNote.Location = new System.Drawing.Point(0, 0);
		this.textBoxNote.MaxLength = 1000;
		this.textBoxNote.MaxNumericValue = 999999999d;
		this.textBoxNote.MinNumericValue = -999999999d;
		this.textBoxNote.Multiline = true;
		this.textBoxNote.Name = StringResources.LookupString(-6685218);
		this.textBoxNote.NumericValue = 0d;
		this.textBoxNote.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
		this.textBoxNote.Size = new System.Drawing.Size(216, 77);
		this.textBoxNote.Style = Brarira.Windows.Forms.TextBoxStyle.Text;
		this.textBoxNote.TabIndex = 0;
		// 
		// inputPanel
		// 
		this.inputPanel.EnabledChanged += new System.EventHandler(this.inputPanel_EnabledChanged);
		// 
		// labelDate
		// 
		this.labelDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular);
		this.labelDate.Location = new System.Drawing.Point(4, 56);
		this.labelDate.Name = StringResources.LookupString(-6702544);
		this.labelDate.Size = new System.Drawing.Size(70, 16);
		this.labelDate.Text = StringResources.LookupString(-6690973);
		// 
		// dateTimePicker
		// 
		this.dateTimePicker.CalendarFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular);
		this.dateTimePicker.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular);
		this.dateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
		this.dateTimePicker.Location = new System.Drawing.Point(80, 52);
		this.dateTimePicker.MinDate = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
		this.dateTimePicker.Name = StringResources.LookupString(-6690990);
		this.dateTimePicker.Size = new System.Drawing.Size(80, 20);
		this.dateTimePicker.TabIndex = 2;
		// 
		// labelType
		// 
		this.labelType.BackColor = System.Drawing.Color.White;
		this.labelType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular);
		this.labelType.Location = new System.Drawing.Point(4, 32);
		this.labelType.Name = StringResources.LookupString(-6691008);
		this.labelType.Size = new System.Drawing.Size(60, 16);
		this.labelType.Text = StringResources.LookupString(-6691021);
		// 
		// comboBoxType
		// 
		this.comboBoxType.Caption = StringResources.LookupString(-6691037);
		this.comboBoxType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular);
		this.comboBoxType.IsMandatory = true;
		this.comboBoxType.Location = new System.Drawing.Point(80, 28);
		this.comboBoxType.Name = StringResources.LookupString(-6691056);
		this.comboBoxType.ReadOnly = false;
		this.comboBoxType.SelectedValue = -1;
		this.comboBoxType.Size = new System.Drawing.Size(140, 20);
		this.comboBoxType.TabIndex = 1;
		this.comboBoxType.SelectedIndexChanged += new System.EventHandler(this.comboBoxType_SelectedIndexChanged);
		// 
		// labelTitle
		// 
		this.labelTitle.BackColor = System.Drawing.Color.White;
		this.labelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular);
		this.labelTitle.Location = new System.Drawing.Point(4, 8);
		this.labelTitle.Name = StringResources.LookupString(-6691069);
		this.labelTitle.Size = new System.Drawing.Size(60, 16);
		this.labelTitle.Text = StringResources.LookupString(-6691596);
		// 
		// labelName
		// 
		this.labelName.BackColor = System.Drawing.Color.White;
		this.labelName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular);
		this.labelName.Location = new System.Drawing.Point(80, 8);
		this.labelName.Name = StringResources.LookupString(-6691616);
		this.labelName.Size = new System.Drawing.Size(136, 16);
		this.labelName.Text = StringResources.LookupString(-6714635);
		// 
		// textBoxTrackingNum
		// 
		this.textBoxTrackingNum.Caption = "Id";
		this.textBoxTrackingNum.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Upper;
		this.textBoxTrackingNum.DecimalPlaces = 0;
		this.textBoxTrackingNum.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular);
		this.textBoxTrackingNum.IsMandatory = true;
		this.textBoxTrackingNum.Location = new System.Drawing.Point(80, 4);
		this.textBoxTrackingNum.MaxNumericValue = 999999999d;
		this.textBoxTrackingNum.MinNumericValue = -999999999d;
		this.textBoxTrackingNum.Name = StringResources.LookupString(-6702431);
		this.textBoxTrackingNum.NumericValue = 0d;
		this.textBoxTrackingNum.Size = new System.Drawing.Size(136, 19);
		this.textBoxTrackingNum.Style = Brarira.Windows.Forms.TextBoxStyle.Text;
		this.textBoxTrackingNum.TabIndex = 0;
		this.textBoxTrackingNum.Visible = false;
		// 
		// groupBoxSend
		// 
		this.groupBoxSend.Controls.Add(this.radioButtonLocal);
		this.groupBoxSend.Controls.Add(this.radioButtonQueue);
		this.groupBoxSend.Controls.Add(this.radioButtonSend);
		this.groupBoxSend.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular);
		this.groupBoxSend.Location = new System.Drawing.Point(4, 184);
		this.groupBoxSend.Name = StringResources.LookupString(-6691634);
		this.groupBoxSend.Size = new System.Drawing.Size(216, 41);
		this.groupBoxSend.TabIndex = 4;
		this.groupBoxSend.TabStop = false;
		this.groupBoxSend.Text = StringResources.LookupString(-6691650);
		// 
		// radioButtonLocal
		// 
		this.radioButtonLocal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular);
		this.radioButtonLocal.Location = new System.Drawing.Point(139, 16);
		this.radioButtonLocal.Name = StringResources.LookupString(-6691680);
		this.radioButtonLocal.Size = new System.Drawing.Size(63, 17);
		this.radioButtonLocal.TabIndex = 2;
		this.radioButtonLocal.TabStop = false;
		this.radioButtonLocal.Text = StringResources.LookupString(-6691691);
		// 
		// radioButtonQueue
		// 
		this.radioButtonQueue.Checked = true;
		this.radioButtonQueue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular);
		this.radioButtonQueue.Location = new System.Drawing.Point(70, 16);
		this.radioButtonQueue.Name = StringResources.LookupString(-6691711);
		this.radioButtonQueue.Size = new System.Drawing.Size(63, 17);
		this.radioButtonQueue.TabIndex = 1;
		this.radioButtonQueue.Text = StringResources.LookupString(-6691726);
		// 
		// radioButtonSend
		// 
		this.radioButtonSend.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular);
		this.radioButtonSend.Location = new System.Drawing.Point(8, 16);
		this.radioButtonSend.Name = StringResources.LookupString(-6691730);
		this.radioButtonSend.Size = new System.Drawing.Size(63, 17);
		this.radioButtonSend.TabIndex = 0;
		this.radioButtonSend.TabStop = false;
		this.radioButtonSend.Text = StringResources.LookupString(-6691759);
		// 
		// panelMain
		// 
		this.panelMain.AutoScroll = true;
		this.panelMain.Controls.Add(this.textBoxTime);
		this.panelMain.Controls.Add(this.tabControl);
		this.panelMain.Controls.Add(this.groupBoxSend);
		this.panelMain.Controls.Add(this.labelName);
		this.panelMain.Controls.Add(this.labelTitle);
		this.panelMain.Controls.Add(this.textBoxTrackingNum);
		this.panelMain.Controls.Add(this.labelType);
		this.panelMain.Controls.Add(this.comboBoxType);
		this.panelMain.Controls.Add(this.labelDate);
		this.panelMain.Controls.Add(this.dateTimePicker);
		this.panelMain.Controls.Add(this.buttonCancel);
		this.panelMain.Controls.Add(this.buttonOK);
		this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
		this.panelMain.Location = new System.Drawing.Point(0, 0);
		this.panelMain.Name = StringResources.LookupString(-6693294);
		this.panelMain.Size = new System.Drawing.Size(240, 268);
		// 
		// tabControl
		// 
		this.tabControl.Controls.Add(this.tabPageNote);
		this.tabControl.Controls.Add(this.tabPageTravelBugs);
		this.tabControl.Dock = System.Windows.Forms.DockStyle.None;
		this.tabControl.Location = new System.Drawing.Point(4, 80);
		this.tabControl.Name = StringResources.LookupString(-6716743);
		this.tabControl.SelectedIndex = 0;
		this.tabControl.Size = new System.Drawing.Size(216, 100);
		this.tabControl.TabIndex = 11;
		// 
		// tabPageNote
		// 
		this.tabPageNote.Controls.Add(this.textBoxNote);
		this.tabPageNote.Location = new System.Drawing.Point(0, 0);
		this.tabPageNote.Name = StringResources.LookupString(-6691765);
		this.tabPageNote.Size = new System.Drawing.Size(216, 77);
		this.tabPageNote.Text = StringResources.LookupString(-6685214);
		// 
		// tabPageTravelBugs
		// 
		this.tabPageTravelBugs.Controls.Add(this.listViewTravelBugs);
		this.tabPageTravelBugs.Location = new System.Drawing.Point(0, 0);
		this.tabPageTravelBugs.Name = StringResources.LookupString(-6707393);
		this.tabPageTravelBugs.Size = new System.Drawing.Size(208, 74);
		this.tabPageTravelBugs.Text = StringResources.LookupString(-6705301);
		// 
		// listViewTravelBugs
		// 
		this.listViewTravelBugs.CheckBoxes = true;
		this.listViewTravelBugs.Dock = System.Windows.Forms.DockStyle.Fill;
		this.listViewTravelBugs.FullRowSelect = true;
		this.listViewTravelBugs.Location = new System.Drawing.Point(0, 0);
		this.listViewTravelBugs.Name = StringResources.LookupString(-6707985);
		this.listViewTravelBugs.Size = new System.Drawing.Size(208, 74);
		this.listViewTravelBugs.TabIndex = 10;
		this.listViewTravelBugs.View = System.Windows.Forms.View.Details;
		this.listViewTravelBugs.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listViewTravelBugs_ItemCheck);
		// 
		// panelInput
		// 
		this.panelInput.Dock = System.Windows.Forms.DockStyle.Bottom;
		this.panelInput.Location = new System.Drawing.Point(0, 268);
		this.panelInput.Name = StringResources.LookupString(-6692910);
		this.panelInput.Size = new System.Drawing.Size(240, 80);
		this.panelInput.Visible = false;
		// 
		// textBoxTime
		// 
		this.textBoxTime.Caption = string.Empty;
		this.textBoxTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular);
		this.textBoxTime.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Normal;
		this.textBoxTime.DecimalPlaces = 0;
		this.textBoxTime.Location = new System.Drawing.Point(167, 52);
		this.textBoxTime.MaxLength = 5;
		this.textBoxTime.MaxNumericValue = 999999999d;
		this.textBoxTime.MinNumericValue = -999999999d;
		this.textBoxTime.Name = StringResources.LookupString(-6691784);
		this.textBoxTime.NumericValue = 0d;
		this.textBoxTime.Caption = StringResources.LookupString(-6691786);
		this.textBoxTime.IsMandatory = true;
		this.textBoxTime.Size = new System.Drawing.Size(53, 21);
		this.textBoxTime.Style = Brarira.Windows.Forms.TextBoxStyle.Time;
		this.textBoxTime.TabIndex = 3;
		// 
		// LogEditorForm
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.BackColor = System.Drawing.Color.White;
		this.ClientSize = new System.Drawing.Size(240, 348);
		this.ControlBox = false;
		this.Controls.Add(this.panelMain);
		this.Controls.Add(this.panelInput);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.Menu = this.mainMenu;
		this.Name = StringResources.LookupString(-6691805);
		this.Text = StringResources.LookupString(-6691821);
		this.Closing += new System.ComponentModel.CancelEventHandler(this.LogEditorForm_Closing);
		this.groupBoxSend.ResumeLayout(false);
		this.panelMain.ResumeLayout(false);
		this.tabControl.ResumeLayout(false);
		this.tabPageNote.ResumeLayout(false);
		this.tabPageTravelBugs.ResumeLayout(false);
		this.ResumeLayout(false);
	}


	#region Instances


	/// <summary>
	/// Both Edit methods return this result: OK only when buttonOK_Click set it, Cancel from
	/// buttonCancel, whose DialogResult is Cancel.
	/// </summary>
	private DialogResult ShowDialog()
	{
		return base.ShowDialog();
	}


	/// <summary>
	/// Offered types depend on the cache: events get WillAttend and Attended, webcams PhotoTaken
	/// and NotFound, the rest Found and NotFound; Note, NeedsMaintenance and NeedsArchive are
	/// always added, and four owner types only when Cache.IsMine. Example: an event the user owns
	/// gets 2 + 3 + 4 = 9 entries.
	/// </summary>
	public DialogResult EditCacheLog(CacheLog log)
	{

		this.log = log;

		// Fill logtype values.
		if (this.log.Cache.Type == CacheType.Event)
		{
			this.comboBoxType.Items.Add(new ComboItem((int)LogType.WillAttend, StringResources.LookupString(-6691836)));
			this.comboBoxType.Items.Add(new ComboItem((int)LogType.Attended, StringResources.LookupString(-6691338)));
		}
		// Webcam cache.
		else if (this.log.Cache.Type == CacheType.Webcam)
		{
			this.comboBoxType.Items.Add(new ComboItem((int)LogType.PhotoTaken, StringResources.LookupString(-6691353)));
			this.comboBoxType.Items.Add(new ComboItem((int)LogType.NotFound, StringResources.LookupString(-6701191)));
		}
		// Others.
		else
		{
			this.comboBoxType.Items.Add(new ComboItem((int)LogType.Found, "Found it"));
			this.comboBoxType.Items.Add(new ComboItem((int)LogType.NotFound, StringResources.LookupString(-6701191)));
		}

		this.comboBoxType.Items.Add(new ComboItem((int)LogType.Note, StringResources.LookupString(-6691383)));
		this.comboBoxType.Items.Add(new ComboItem((int)LogType.NeedsMaintenance, StringResources.LookupString(-6691390)));
		this.comboBoxType.Items.Add(new ComboItem((int)LogType.NeedsArchive, StringResources.LookupString(-6691414)));

		if (this.log.Cache.IsMine)
		{
			this.comboBoxType.Items.Add(new ComboItem((int)LogType.Maintenance, StringResources.LookupString(-6691426)));
			this.comboBoxType.Items.Add(new ComboItem((int)LogType.Archive, "Archive"));
			this.comboBoxType.Items.Add(new ComboItem((int)LogType.Disabled, "Temporarily disable listing"));
			this.comboBoxType.Items.Add(new ComboItem((int)LogType.Enabled, "Enable Listing"));
		}


		// Select preferred currently.
		if (!this.log.Cache.IsGroundspeak)
		{
			// Without the IsGroundspeak flag only local storage is offered: Local replaces the
			// designer default of Queue and both send options are disabled.
			this.radioButtonLocal.Checked = true;
			this.radioButtonSend.Enabled = false;
			this.radioButtonQueue.Enabled = false;
		}

		// Correct cursor.
		Cursor.Current = Cursors.Default;

		// Set headers.
		labelTitle.Text = "Cache";
		labelName.Text = this.log.Cache.Name;

		// Previous data.
		if (this.log.Type != LogType.Unknown)
		{
			// A log whose Type is Unknown leaves the combo at its designer SelectedValue of -1, so
			// no type is preselected.
			this.comboBoxType.SelectedValue = (int)this.log.Type;
		}
		// The day goes to the picker and the time, formatted with a resource pattern, to
		// textBoxTime; buttonOK_Click joins them again.
		dateTimePicker.Value = this.log.Date.Date;
		textBoxTime.Text = this.log.Date.ToString(StringResources.LookupString(-6708308));
		textBoxNote.Text = this.log.Notes;

		return ShowDialog();
	}


	public DialogResult EditTravelBugLog(TravelBugLog tblog)
	{
		// Correct visuals.
		Cursor.Current = Cursors.Default;

		this.tblog = tblog;

		// Retrieved is offered only for a log already tied to a travel bug (Id not -1) or one
		// already of that type.
		if (this.tblog.Id != -1 || this.tblog.Type == LogType.Retrieved)
		{
			this.comboBoxType.Items.Add(new ComboItem((int)LogType.Retrieved, StringResources.LookupString(-6691476)));
		}
		this.comboBoxType.Items.Add(new ComboItem((int)LogType.Discovered, "Discovered travel bug"));
		this.comboBoxType.Items.Add(new ComboItem((int)LogType.Grabbed, "Grabbed travel bug"));
		this.comboBoxType.Items.Add(new ComboItem((int)LogType.Note, StringResources.LookupString(-6691383)));

		// The handler is called directly after preselecting so the title, name and tracking-number
		// box match the loaded type.
		this.comboBoxType.SelectedValue = (int)this.tblog.Type;

		// Adjust visuals according to selected type.
		comboBoxType_SelectedIndexChanged(this, EventArgs.Empty);

		this.dateTimePicker.Value = this.tblog.Date.Date;
		this.textBoxTime.Text = this.tblog.Date.ToString(StringResources.LookupString(-6708308));

		this.textBoxNote.Text = this.tblog.Notes;

		// Show dialog.
		return ShowDialog();

	}


	#endregion


	#region Events


	/// <summary>
	/// Turning the input panel off on close fires inputPanel_EnabledChanged, which hides
	/// panelInput.
	/// </summary>
	void LogEditorForm_Closing(object sender, CancelEventArgs e)
	{
		this.inputPanel.Enabled = false;
	}


	/// <summary>
	/// panelInput, docked at the bottom, takes the soft input panel's visibility and bounds,
	/// keeping that area of the form free of the editing controls; errors are ignored.
	/// </summary>
	private void inputPanel_EnabledChanged(object sender, EventArgs e)
	{
		try
		{
			this.panelInput.Visible = this.inputPanel.Enabled;
			this.panelInput.Bounds = this.inputPanel.Bounds;
		}
		catch
		{ }
	}


	/// <summary>
	/// Validates the mandatory inputs, then writes the controls into whichever log is set, saves
	/// it, optionally sends it and closes with OK.
	/// </summary>
	private void buttonOK_Click(object sender, EventArgs e)
	{
		// Validate input.
		try
		{
			// The tracking number is checked only when shown, that is in travel-bug mode with no
			// known tracker id.
			if (this.textBoxTrackingNum.Visible)
			{
				this.textBoxTrackingNum.Validate();
			}
			this.comboBoxType.Validate();
			this.textBoxTime.Validate();
			this.textBoxNote.Validate();
		}
		catch (ValidationException ex)
		{
			// A failed validation leaves the dialog open with nothing saved.
			MessageBox.Show(ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
			return;
		}

		Cursor.Current = Cursors.WaitCursor;

		if (this.log != null)
		{
			this.log.Type = (LogType)Enum.ToObject(typeof(LogType), this.comboBoxType.SelectedValue);
			this.log.Date = this.dateTimePicker.Value.Date;
			// Only hour and minute are taken: text "14:35" adds 14 hours and 35 minutes to
			// midnight of the picked day, and seconds are dropped.
			DateTime time = DateTime.Parse(this.textBoxTime.Text);
			this.log.Date = this.log.Date.AddHours(time.Hour);
			this.log.Date = this.log.Date.AddMinutes(time.Minute);
			this.log.Notes = this.textBoxNote.Text;
			// Queue and Send both mark the log SendRequired; Send also tries to send at once after
			// saving.
			this.log.SendRequired = !this.radioButtonLocal.Checked;

			// Checked travel bugs.
			this.log.TravelBugs.Clear();
			// TravelBugs was cleared and is rebuilt from checked rows only, so a row unchecked in
			// the list drops out of the log.
			foreach (ListViewItem item in this.listViewTravelBugs.Items)
			{
				if (item.Checked)
				{
					CacheLogTB lgtb = new CacheLogTB();
					lgtb.TravelBugId = (int)item.Tag;
					// The third column holds the text set by the check prompt ("moved" or
					// "placed") or a stored CacheLogTB text; anything other than "moved",
					// including an empty cell, is recorded as Placed.
					if (item.SubItems[2].Text == "moved")
					{
						lgtb.Type = LogType.Visited;
					}
					else
					{
						lgtb.Type = LogType.Placed;
					}
					this.log.TravelBugs.Add(lgtb);
				}
			}

			// Saving comes before the send attempt, so the log is kept even when sending fails;
			// send errors are only shown and the dialog still closes with OK.
			this.log.Save();

			if (this.radioButtonSend.Checked)
			{
				try
				{
					this.log.Send();
					MessageBox.Show(StringResources.LookupString(-6692122), Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
				}
				catch (Ixrinex.GeoScout.WarningException ex)
				{
					MessageBox.Show(ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				}
			}
		}

		if (this.tblog != null)
		{
			// Travel bug entered by tracking number.
			if (this.textBoxTrackingNum.Visible)
			{
				TravelBug tb = null;
				try
				{
					// The travel bug is looked up by tracking number; DataNotFoundException means
					// none is stored, so a new one holding only that number is saved and its Id is
					// linked to the log.
					tb = new TravelBug(string.Empty, this.textBoxTrackingNum.Text);
				}
				catch (Brarira.Framework.DataNotFoundException)
				{
					tb = new TravelBug();
					tb.TrackerId = this.textBoxTrackingNum.Text;
					tb.Save();
				}
				this.tblog.TravelBugId = tb.Id;
			}

			this.tblog.Type = (LogType)Enum.ToObject(typeof(LogType), this.comboBoxType.SelectedValue);
			this.tblog.Date = this.dateTimePicker.Value.Date;
			DateTime time = DateTime.Parse(this.textBoxTime.Text);
			this.tblog.Date = this.tblog.Date.AddHours(time.Hour);
			this.tblog.Date = this.tblog.Date.AddMinutes(time.Minute);
			this.tblog.Notes = this.textBoxNote.Text;
			this.tblog.SendRequired = !this.radioButtonLocal.Checked;
			this.tblog.Save();

			// A retrieval also records its date and the cache code on the travel bug itself, which
			// is saved whatever the log type.
			if (this.tblog.Type == LogType.Retrieved)
			{
				this.tblog.TravelBug.RetrievedDate = this.tblog.Date;
				this.tblog.TravelBug.RetrievedCacheCode = this.tblog.Cache.Code;
			}
			this.tblog.TravelBug.Save();

			if (this.radioButtonSend.Checked)
			{
				try
				{
					this.tblog.Send();
					MessageBox.Show(StringResources.LookupString(-6692122), Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
				}
				catch (Ixrinex.GeoScout.WarningException ex)
				{
					MessageBox.Show(ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				}
			}
		}

		Cursor.Current = Cursors.Default;
		this.DialogResult = DialogResult.OK;
		this.Close();
	}


	/// <summary>
	/// In cache-log mode this resets the note and send options and shows the travel bug tab only
	/// for types that can carry bugs; in travel-bug mode it switches between tracking-number entry
	/// and the bug's name.
	/// </summary>
	private void comboBoxType_SelectedIndexChanged(object sender, EventArgs e)
	{
		if (this.log != null)
		{
			this.textBoxNote.IsMandatory = true;
			this.textBoxNote.Enabled = true;
			this.radioButtonSend.Enabled = this.log.Cache.IsGroundspeak;
			this.radioButtonQueue.Enabled = this.log.Cache.IsGroundspeak;

			switch ((int)this.comboBoxType.SelectedValue)
			{
				// Log types that can carry travel bugs.
				case (int)LogType.Found:
				case (int)LogType.Note:
				case (int)LogType.WillAttend:
				case (int)LogType.Attended:
				case (int)LogType.NeedsMaintenance:
				case (int)LogType.Maintenance:
					// Two passes: first every bug returned here is listed, checked with its stored
					// text when the log already holds it; then log entries missing from the list
					// are appended checked, and an entry whose TravelBug throws is skipped.
					List<TravelBug> tbs = TravelBug.GetTravelBugs(-1, true);
					// The tab appears only when there is a bug to list or one already in the log.
					if (tbs.Count > 0 || this.log.TravelBugs.Count > 0)
					{
						this.listViewTravelBugs.BeginUpdate();
						this.listViewTravelBugs.Items.Clear();
						ListViewItem item;
						foreach (TravelBug tb in tbs)
						{
							item = new ListViewItem(tb.TrackerId);
							item.SubItems.Add(tb.Name);
							item.SubItems.Add(string.Empty);
							item.Tag = tb.Id;
							foreach (CacheLogTB lgtb in this.log.TravelBugs)
							{
								if (lgtb.TravelBugId == tb.Id)
								{
									item.Checked = true;
									item.SubItems[2].Text = lgtb.Text;
									break;
								}
							}
							this.listViewTravelBugs.Items.Add(item);
						}
						bool found;
						ListViewItem tbitem;
						foreach (CacheLogTB lgtb in this.log.TravelBugs)
						{
							found = false;
							foreach (ListViewItem lvi in this.listViewTravelBugs.Items)
							{
								if (lgtb.TravelBugId == (int)lvi.Tag)
								{
									found = true;
									break;
								}
							}
							if (!found)
							{
								try
								{
									tbitem = new ListViewItem(lgtb.TravelBug.TrackerId);
									tbitem.SubItems.Add(lgtb.TravelBug.Name);
									tbitem.SubItems.Add(lgtb.Text);
									tbitem.Tag = lgtb.TravelBug.Id;
									tbitem.Checked = true;
									this.listViewTravelBugs.Items.Add(tbitem);
								}
								catch
								{

								}
							}
						}
						this.listViewTravelBugs.EndUpdate();
						this.tabPageTravelBugs.Parent = this.tabControl;
					}
					else
					{
						this.tabPageTravelBugs.Parent = null;
					}
					break;
				// Others.
				default:
					// Clearing the list here means buttonOK_Click finds no checked rows, so saving
					// with such a type removes all travel bugs from the log.
					this.listViewTravelBugs.Items.Clear();
					this.tabPageTravelBugs.Parent = null;
					break;
			}
		}

		if (this.tblog != null)
		{
			// Show tracking input if needed.
			if (((int)this.comboBoxType.SelectedValue == (int)LogType.Retrieved ||
				(int)this.comboBoxType.SelectedValue == (int)LogType.Grabbed ||
				(int)this.comboBoxType.SelectedValue == (int)LogType.Discovered) &&
				(this.tblog.TravelBugId == -1 || this.tblog.TravelBug.TrackerId == string.Empty))
			{
				// Tracking-number entry is used for Retrieved, Grabbed or Discovered when the log
				// has no bug (TravelBugId -1) or the bug's tracker id is empty; otherwise the name
				// is shown, falling back to the tracker id.
				this.labelTitle.Text = "Tracking #";
				this.labelName.Visible = false;
				this.textBoxTrackingNum.Visible = true;
			}
			else
			{
				this.labelTitle.Text = "Travel Bug";
				if (this.tblog.TravelBug.Name != string.Empty)
				{
					this.labelName.Text = this.tblog.TravelBug.Name;
				}
				else
				{
					this.labelName.Text = this.tblog.TravelBug.TrackerId;
				}
			}
		}
	}

	#endregion

	/// <summary>
	/// ItemCheck fires before the change, so CurrentValue is the old state: checking a row asks
	/// Yes/No and writes "placed" for Yes or "moved" for No into the third column, and unchecking
	/// clears that text.
	/// </summary>
	private void listViewTravelBugs_ItemCheck(object sender, ItemCheckEventArgs e)
	{
		ListViewItem item = this.listViewTravelBugs.Items[e.Index];
		if (e.CurrentValue == CheckState.Unchecked)
		{
			switch (MessageBox.Show(StringResources.LookupString(-6691523), Program.Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1))
			{
				case DialogResult.Yes:
					// Placed.
					item.SubItems[2].Text = "placed";
					break;
				case DialogResult.No:
					// Moved.
					item.SubItems[2].Text = "moved";
					break;
				default:
					// Cancel.
					break;
			}
		}
		else
		{
			item.SubItems[2].Text = string.Empty;
		}
	}

}
