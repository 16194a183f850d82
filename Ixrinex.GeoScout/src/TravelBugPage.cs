/*
 * Shows one travel bug on three tabs (details, goal text and a list of logs), with a shared
 * toolbar whose eight buttons are shown or hidden by tab and by edit state. LoadTravelBug must run
 * first: it stores the TravelBug that every handler reads, fills the fields, and chooses read-only
 * or edit mode through QuitEditDetail. Edits reach the object only in SaveConditional, which
 * validates the fields, copies them and calls Save. The two arrow buttons fetch the bug from the
 * web by code or by tracker id. The log tab is filled lazily by logTable_Refresh on the first
 * visit after each load.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Brarira.Framework;
using Brarira.Windows.Forms;
using Brarira.Framework.CE;
using Brarira.Framework.Forms;

using Ixrinex.GeoScout;

public sealed class TravelBugPage : PageControl
{
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.TabControl tabControl1;
	private System.Windows.Forms.TabPage detailTab;
	private System.Windows.Forms.Panel panel1;
	private System.Windows.Forms.TabPage goalTab;
	private System.Windows.Forms.Label label7;
	private Brarira.Windows.Forms.TextBox retrievedAreaText;
	private Brarira.Windows.Forms.TextBox retrievedDistrictText;
	private Brarira.Windows.Forms.TextBox ownerText;
	private System.Windows.Forms.Label label23;
	private System.Windows.Forms.Label label15;
	private System.Windows.Forms.DateTimePicker createdControl;
	private Brarira.Windows.Forms.TextBox priorAreaText;
	private Brarira.Windows.Forms.TextBox priorDistrictText;
	private System.Windows.Forms.DateTimePicker retrievedControl;
	private System.Windows.Forms.Label label17;
	private System.Windows.Forms.Label label16;
	private System.Windows.Forms.DateTimePicker priorControl;
	private Brarira.Windows.Forms.TextBox descriptionText;
	private Brarira.Windows.Forms.TextBox nameText;
	private System.Windows.Forms.Label label5;
	private Brarira.Windows.Forms.ListView logTable;
	private Brarira.Windows.Forms.ActionButton submitCodeControl;
	private Brarira.Windows.Forms.TextBox trackerIdText;
	private System.Windows.Forms.Label label6;
	private Brarira.Windows.Forms.ActionButton submitGetLogs;
	private System.Windows.Forms.TabPage logTab;
	private Brarira.Windows.Forms.TextBox textBox1;
	private Brarira.Windows.Forms.TextBox goalText;
	private System.Windows.Forms.TextBox logText;
	private System.Windows.Forms.Splitter splitter1;
	private System.Windows.Forms.Label codeLabel;
	private System.Windows.Forms.Label retrievedLabel;
	/// <summary>
	/// The bug being shown. It is set only by LoadTravelBug, and all handlers, QuitEditDetail and
	/// SaveConditional read it, so none of them can run before a bug is loaded.
	/// </summary>
	private Ixrinex.GeoScout.TravelBug travelBug;
	/// <summary>
	/// Non-null only while DownloadLogs is running, which is how progress_Progress knows whether to
	/// forward progress events.
	/// </summary>
	private Brarira.Framework.Forms.Progress progress;

	public TravelBugPage()
	{
		InitializeComponent();

		submitCodeControl.PressedImage="left-arrow-dull.png";
		submitCodeControl.HiLightImage="left-arrow-dull.png";
		submitCodeControl.DisabledImage="left-arrow-dull.png";
		submitCodeControl.EnabledImage="left-arrow-white.png";
		submitGetLogs.PressedImage="left-arrow-dull.png";
		submitGetLogs.HiLightImage="left-arrow-dull.png";
		submitGetLogs.DisabledImage="left-arrow-dull.png";
		submitGetLogs.EnabledImage="left-arrow-white.png";
		
		// The eight buttons are told apart later only by the ImageIndex assigned in ParentChanged.
		// toolBar_ButtonClick switches on that index, not on button position. Changing an image
		// index therefore changes which action a button runs, and the positions 0 to 7 used for
		// visibility elsewhere must stay in this order.
		toolBar.Buttons.Add(new System.Windows.Forms.ToolBarButton());
		toolBar.Buttons.Add(new System.Windows.Forms.ToolBarButton());
		toolBar.Buttons.Add(new System.Windows.Forms.ToolBarButton());
		toolBar.Buttons.Add(new System.Windows.Forms.ToolBarButton());
		toolBar.Buttons.Add(new System.Windows.Forms.ToolBarButton());
		toolBar.Buttons.Add(new System.Windows.Forms.ToolBarButton());
		toolBar.Buttons.Add(new System.Windows.Forms.ToolBarButton());
		toolBar.Buttons.Add(new System.Windows.Forms.ToolBarButton());
		toolBar.ButtonClick+=new ToolBarButtonClickEventHandler(this.toolBar_ButtonClick);
		// Images and tooltips are set when the toolbar gets a parent. Before that every ImageIndex
		// is unset, and toolBar_ButtonClick matches no case.
		toolBar.ParentChanged+=delegate (object sender,EventArgs e) 
		{
			toolBar.Buttons[0].ImageIndex=2;
			toolBar.Buttons[1].ImageIndex=19;
			toolBar.Buttons[2].ImageIndex=12;
			toolBar.Buttons[3].ImageIndex=5;
			toolBar.Buttons[4].ImageIndex=6;
			toolBar.Buttons[5].ImageIndex=18;
			toolBar.Buttons[6].ImageIndex=9;
			toolBar.Buttons[7].ImageIndex=7;
			toolBar.Buttons[0].ToolTipText="Save";
			toolBar.Buttons[1].ToolTipText="Refresh";
			toolBar.Buttons[2].ToolTipText="Browse";
			toolBar.Buttons[3].ToolTipText="New";
			toolBar.Buttons[4].ToolTipText="Edit";
			toolBar.Buttons[5].ToolTipText="Done";
			toolBar.Buttons[6].ToolTipText="Discard";
			toolBar.Buttons[7].ToolTipText="Delete";
		};			
	}

	protected override void Dispose(bool disposing)
	{
		try
		{
			// Columns exist only after logTable_Refresh has run once. Without this check, the
			// widths and sort index of an empty, unconfigured list would overwrite the saved
			// settings.
			if(logTable.Columns.Count>0)
			{
				Ixrinex.GeoScout.Settings.TravelBugLogListColumnWidths=logTable.ColumnWidths;
				Ixrinex.GeoScout.Settings.TravelBugLogListSortIndex=logTable.SortIndex;
			}
		}
		catch
		{
		}
		if( disposing )
		{
			if(components != null)
			{
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}
	
	#region Component Designer generated code
	/// <summary> 
	/// Required method for Designer support - do not modify 
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{

		this.tabControl1 = new System.Windows.Forms.TabControl();

		this.detailTab = new System.Windows.Forms.TabPage();
		this.panel1 = new System.Windows.Forms.Panel();
		this.submitGetLogs = new Brarira.Windows.Forms.ActionButton();
		this.trackerIdText = new Brarira.Windows.Forms.TextBox();
		this.label6 = new System.Windows.Forms.Label();
		this.submitCodeControl = new Brarira.Windows.Forms.ActionButton();
		this.descriptionText = new Brarira.Windows.Forms.TextBox();
		this.label16 = new System.Windows.Forms.Label();
		this.label17 = new System.Windows.Forms.Label();
		this.label23 = new System.Windows.Forms.Label();
		this.label15 = new System.Windows.Forms.Label();
		this.createdControl = new System.Windows.Forms.DateTimePicker();
		this.priorDistrictText = new Brarira.Windows.Forms.TextBox();
		this.priorAreaText = new Brarira.Windows.Forms.TextBox();
		this.retrievedLabel = new System.Windows.Forms.Label();
		this.retrievedControl = new System.Windows.Forms.DateTimePicker();
		this.retrievedDistrictText = new Brarira.Windows.Forms.TextBox();
		this.retrievedAreaText = new Brarira.Windows.Forms.TextBox();
		this.priorControl = new System.Windows.Forms.DateTimePicker();
		this.label7 = new System.Windows.Forms.Label();
		this.ownerText = new Brarira.Windows.Forms.TextBox();
		this.label5 = new System.Windows.Forms.Label();
		this.nameText = new Brarira.Windows.Forms.TextBox();
		this.textBox1 = new Brarira.Windows.Forms.TextBox();
		this.codeLabel = new System.Windows.Forms.Label();
		this.goalTab = new System.Windows.Forms.TabPage();
		this.goalText = new Brarira.Windows.Forms.TextBox();
		this.logTab = new System.Windows.Forms.TabPage();
		this.logTable = new Brarira.Windows.Forms.ListView();
		this.splitter1 = new System.Windows.Forms.Splitter();
		this.logText = new System.Windows.Forms.TextBox();


		this.tabControl1.SuspendLayout();
		this.detailTab.SuspendLayout();
		this.panel1.SuspendLayout();
		this.goalTab.SuspendLayout();
		this.logTab.SuspendLayout();
		this.SuspendLayout();
		// 
		// tabControl1
		// 			
		this.tabControl1.Controls.Add(this.detailTab);
		this.tabControl1.Controls.Add(this.goalTab);
		this.tabControl1.Controls.Add(this.logTab);
		this.tabControl1.Dock=System.Windows.Forms.DockStyle.Fill;
		this.tabControl1.Location=new System.Drawing.Point(0,0);
		this.tabControl1.Name="tabControl1";
		this.tabControl1.SelectedIndex=0;
		this.tabControl1.Size=new System.Drawing.Size(240,268);
		this.tabControl1.TabIndex=0;
		this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
		// 
		// detailTab
		// 
		this.detailTab.Controls.Add(this.panel1);
		this.detailTab.Location=new System.Drawing.Point(0,0);
		this.detailTab.Name="detailTab";
		this.detailTab.Size=new System.Drawing.Size(240,245);
		this.detailTab.Text="Details";
		// 
		// panel1
		// 
		this.panel1.AutoScroll=true;
		this.panel1.Controls.Add(this.submitGetLogs);
		this.panel1.Controls.Add(this.trackerIdText);
		this.panel1.Controls.Add(this.label6);
		this.panel1.Controls.Add(this.submitCodeControl);
		this.panel1.Controls.Add(this.descriptionText);
		this.panel1.Controls.Add(this.label16);
		this.panel1.Controls.Add(this.label17);
		this.panel1.Controls.Add(this.label23);
		this.panel1.Controls.Add(this.label15);
		this.panel1.Controls.Add(this.createdControl);
		this.panel1.Controls.Add(this.priorDistrictText);
		this.panel1.Controls.Add(this.priorAreaText);
		this.panel1.Controls.Add(this.retrievedLabel);
		this.panel1.Controls.Add(this.retrievedControl);
		this.panel1.Controls.Add(this.retrievedDistrictText);
		this.panel1.Controls.Add(this.retrievedAreaText);
		this.panel1.Controls.Add(this.priorControl);
		this.panel1.Controls.Add(this.label7);
		this.panel1.Controls.Add(this.ownerText);
		this.panel1.Controls.Add(this.label5);
		this.panel1.Controls.Add(this.nameText);
		this.panel1.Controls.Add(this.textBox1);
		this.panel1.Controls.Add(this.codeLabel);
		this.panel1.Dock=System.Windows.Forms.DockStyle.Fill;
		this.panel1.Location=new System.Drawing.Point(0,0);
		this.panel1.Name="panel1";
		this.panel1.Size=new System.Drawing.Size(240,245);
		// 
		// submitGetLogs
		// 
		this.submitGetLogs.Location=new System.Drawing.Point(192,28);
		this.submitGetLogs.Name="submitGetLogs";
		this.submitGetLogs.Size=new System.Drawing.Size(20,20);
		this.submitGetLogs.SizeMode=System.Windows.Forms.PictureBoxSizeMode.StretchImage;
		this.submitGetLogs.Style=Brarira.Windows.Forms.ActionButtonStyle.Custom;
		this.submitGetLogs.Click += new System.EventHandler(delegate(object sender,EventArgs e) {
			try
			{
				this.trackerIdText.IsMandatory=true;
				this.trackerIdText.Validate();
			}
			catch(Brarira.Windows.Forms.ValidationException exp)
			{
				System.Windows.Forms.Cursor.Current=System.Windows.Forms.Cursors.Default;
				System.Windows.Forms.MessageBox.Show(exp.Message,Brarira.Framework.CE.Program.Title,
					System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation,
					System.Windows.Forms.MessageBoxDefaultButton.Button1);
				return;
			}
			finally
			{
				this.trackerIdText.IsMandatory=false;
			}
			
			System.Windows.Forms.Cursor.Current=System.Windows.Forms.Cursors.WaitCursor;
			try
			{
				if(this.travelBug.Id==-1)
				{
					try
					{
						this.travelBug.Initialise(string.Empty,this.trackerIdText.Text);
					}
					catch(Brarira.Framework.DataNotFoundException) {}
				}
				this.travelBug.LoadFromWeb();
				this.LoadTravelBug(this.travelBug);
			}
			catch(System.ApplicationException exp)
			{
				Brarira.Framework.Program.WriteLog("Could not load travel bug from web: "+exp.Message);
				System.Windows.Forms.MessageBox.Show(exp.Message,Brarira.Framework.CE.Program.Title,
					System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation,
					System.Windows.Forms.MessageBoxDefaultButton.Button1);
			}
			finally
			{
				System.Windows.Forms.Cursor.Current=System.Windows.Forms.Cursors.Default;                
			}
		});
		// 
		// trackerIdText
		// 
		this.trackerIdText.Caption="Code";
		this.trackerIdText.CharacterCasing=Brarira.Windows.Forms.CharacterCasing.Upper;
		this.trackerIdText.DecimalPlaces=0;
		this.trackerIdText.Font=new System.Drawing.Font("Tahoma",8.25F,System.Drawing.FontStyle.Regular);
		this.trackerIdText.IsMandatory=false;
		this.trackerIdText.Location=new System.Drawing.Point(68,29);
		this.trackerIdText.MaxLength=10;
		this.trackerIdText.MaxNumericValue=999999999D;
		this.trackerIdText.MinNumericValue=-999999999D;
		this.trackerIdText.Name="trackerIdText";
		this.trackerIdText.NumericValue=0D;
		this.trackerIdText.Size=new System.Drawing.Size(120,19);
		this.trackerIdText.Style=Brarira.Windows.Forms.TextBoxStyle.Text;
		this.trackerIdText.TabIndex=2;
		// 
		// label6
		// 
		this.label6.Font=new System.Drawing.Font("Tahoma",8.25F,System.Drawing.FontStyle.Regular);
		this.label6.Location=new System.Drawing.Point(4,32);
		this.label6.Name="label6";
		this.label6.Size=new System.Drawing.Size(58,16);
		this.label6.Text="Tracker ID";
		// 
		// submitCodeControl
		// 
		this.submitCodeControl.Location=new System.Drawing.Point(144,4);
		this.submitCodeControl.Name="submitCodeControl";
		this.submitCodeControl.Size=new System.Drawing.Size(20,20);
		this.submitCodeControl.SizeMode=System.Windows.Forms.PictureBoxSizeMode.StretchImage;
		this.submitCodeControl.Style=Brarira.Windows.Forms.ActionButtonStyle.Custom;
		this.submitCodeControl.Click += new System.EventHandler(delegate(object sender, System.EventArgs e)
		{
			try
			{
				this.nameText.IsMandatory=true;
				this.textBox1.IsMandatory=true;
				this.nameText.Validate();
				this.textBox1.Validate();
			}
			catch(Brarira.Windows.Forms.ValidationException exp)
			{
				System.Windows.Forms.Cursor.Current=System.Windows.Forms.Cursors.Default;
				System.Windows.Forms.MessageBox.Show(exp.Message,Brarira.Framework.CE.Program.Title,
					System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation,
					System.Windows.Forms.MessageBoxDefaultButton.Button1);
				return;
			}
			finally
			{
				this.nameText.IsMandatory=false;
				this.textBox1.IsMandatory=false;
			}
			if(this.nameText.Text.Length!=2 
				|| this.textBox1.Text.Length<2 || this.textBox1.Text.Length>5)
			{
				System.Windows.Forms.Cursor.Current=System.Windows.Forms.Cursors.Default;
				System.Windows.Forms.MessageBox.Show("If the name (GC#########) of a travel bug is known both the district and area code fields must be filled in with the name being GC and the area code being 2 to 5 characters long.",
					Brarira.Framework.CE.Program.Title,
					System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation,
					System.Windows.Forms.MessageBoxDefaultButton.Button1);
				return;
			}
			
			System.Windows.Forms.Cursor.Current=System.Windows.Forms.Cursors.WaitCursor;
			try
			{
				if(this.travelBug.Id==-1)
				{
					try
					{
						this.travelBug.Initialise(this.nameText.Text+this.textBox1.Text,string.Empty);
					}
					catch(Brarira.Framework.DataNotFoundException) {}
				}
				this.travelBug.LoadFromWeb();
				this.LoadTravelBug(this.travelBug);
			}
			catch(System.ApplicationException exp)
			{
				Brarira.Framework.Program.WriteLog("Could not load travel bug from web: "+exp.Message);
				System.Windows.Forms.MessageBox.Show(exp.Message,Brarira.Framework.CE.Program.Title,
					System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation,
					System.Windows.Forms.MessageBoxDefaultButton.Button1);
			}
			finally
			{
				System.Windows.Forms.Cursor.Current=System.Windows.Forms.Cursors.Default;                
			}
		});
		// 
		// descriptionText
		// 
		this.descriptionText.Caption="Owned By";
		this.descriptionText.CharacterCasing=Brarira.Windows.Forms.CharacterCasing.Normal;
		this.descriptionText.DecimalPlaces=0;
		this.descriptionText.Font=new System.Drawing.Font("Tahoma",8.25F,System.Drawing.FontStyle.Regular);
		this.descriptionText.IsMandatory=false;
		this.descriptionText.Location=new System.Drawing.Point(68,55);
		this.descriptionText.MaxLength=255;
		this.descriptionText.MaxNumericValue=999999999D;
		this.descriptionText.MinNumericValue=-999999999D;
		this.descriptionText.Name="descriptionText";
		this.descriptionText.NumericValue=0D;
		this.descriptionText.Size=new System.Drawing.Size(144,19);
		this.descriptionText.Style=Brarira.Windows.Forms.TextBoxStyle.Text;
		this.descriptionText.TabIndex=3;
		// 
		// label16
		// 
		this.label16.Font=new System.Drawing.Font("Tahoma",8.25F,System.Drawing.FontStyle.Regular);
		this.label16.Location=new System.Drawing.Point(4,58);
		this.label16.Name="label16";
		this.label16.Size=new System.Drawing.Size(58,16);
		this.label16.Text="Owner";
		// 
		// label17
		// 
		this.label17.Font=new System.Drawing.Font("Tahoma",8.25F,System.Drawing.FontStyle.Regular);
		this.label17.Location=new System.Drawing.Point(140,126);
		this.label17.Name="label17";
		this.label17.Size=new System.Drawing.Size(80,16);
		this.label17.Text="Date";
		this.label17.TextAlign=System.Drawing.ContentAlignment.TopCenter;
		// 
		// label23
		// 
		this.label23.Font=new System.Drawing.Font("Tahoma",8.25F,System.Drawing.FontStyle.Regular);
		this.label23.Location=new System.Drawing.Point(72,127);
		this.label23.Name="label23";
		this.label23.Size=new System.Drawing.Size(60,16);
		this.label23.Text="Location";
		this.label23.TextAlign=System.Drawing.ContentAlignment.TopCenter;
		// 
		// label15
		// 
		this.label15.Font=new System.Drawing.Font("Tahoma",8.25F,System.Drawing.FontStyle.Regular);
		this.label15.Location=new System.Drawing.Point(4,170);
		this.label15.Name="label15";
		this.label15.Size=new System.Drawing.Size(58,16);
		this.label15.Text="Placed";
		// 
		// createdControl
		// 
		this.createdControl.CalendarFont=new System.Drawing.Font("Tahoma",8.25F,System.Drawing.FontStyle.Regular);
		this.createdControl.Enabled=false;
		this.createdControl.Font=new System.Drawing.Font("Tahoma",8.25F,System.Drawing.FontStyle.Regular);
		this.createdControl.Format=System.Windows.Forms.DateTimePickerFormat.Short;
		this.createdControl.Location=new System.Drawing.Point(140,166);
		this.createdControl.MinDate=new System.DateTime(2000,1,1,0,0,0,0);
		this.createdControl.Name="createdControl";
		this.createdControl.Size=new System.Drawing.Size(80,20);
		this.createdControl.TabIndex=11;
		// 
		// priorDistrictText
		// 
		this.priorDistrictText.Caption="";
		this.priorDistrictText.CharacterCasing=Brarira.Windows.Forms.CharacterCasing.Upper;
		this.priorDistrictText.DecimalPlaces=0;
		this.priorDistrictText.Font=new System.Drawing.Font("Tahoma",8.25F,System.Drawing.FontStyle.Regular);
		this.priorDistrictText.IsMandatory=false;
		this.priorDistrictText.Location=new System.Drawing.Point(68,167);
		this.priorDistrictText.MaxLength=2;
		this.priorDistrictText.MaxNumericValue=999999999D;
		this.priorDistrictText.MinNumericValue=-999999999D;
		this.priorDistrictText.Name="priorDistrictText";
		this.priorDistrictText.NumericValue=0D;
		this.priorDistrictText.ReadOnly=true;
		this.priorDistrictText.Size=new System.Drawing.Size(24,19);
		this.priorDistrictText.Style=Brarira.Windows.Forms.TextBoxStyle.Text;
		this.priorDistrictText.TabIndex=9;
		this.priorDistrictText.TabStop=false;
		this.priorDistrictText.Text="GC";
		// 
		// priorAreaText
		// 
		this.priorAreaText.Caption="";
		this.priorAreaText.CharacterCasing=Brarira.Windows.Forms.CharacterCasing.Upper;
		this.priorAreaText.DecimalPlaces=0;
		this.priorAreaText.Font=new System.Drawing.Font("Tahoma",8.25F,System.Drawing.FontStyle.Regular);
		this.priorAreaText.IsMandatory=false;
		this.priorAreaText.Location=new System.Drawing.Point(92,167);
		this.priorAreaText.MaxLength=5;
		this.priorAreaText.MaxNumericValue=999999999D;
		this.priorAreaText.MinNumericValue=-999999999D;
		this.priorAreaText.Name="priorAreaText";
		this.priorAreaText.NumericValue=0D;
		this.priorAreaText.Size=new System.Drawing.Size(40,19);
		this.priorAreaText.Style=Brarira.Windows.Forms.TextBoxStyle.Text;
		this.priorAreaText.TabIndex=10;
		// 
		// retrievedLabel
		// 
		this.retrievedLabel.Font=new System.Drawing.Font("Tahoma",8.25F,System.Drawing.FontStyle.Regular);
		this.retrievedLabel.Location=new System.Drawing.Point(4,146);
		this.retrievedLabel.Name="retrievedLabel";
		this.retrievedLabel.Size=new System.Drawing.Size(58,16);
		this.retrievedLabel.Text="Retrieved";
		// 
		// retrievedControl
		// 
		this.retrievedControl.CalendarFont=new System.Drawing.Font("Tahoma",8.25F,System.Drawing.FontStyle.Regular);
		this.retrievedControl.Enabled=false;
		this.retrievedControl.Font=new System.Drawing.Font("Tahoma",8.25F,System.Drawing.FontStyle.Regular);
		this.retrievedControl.Format=System.Windows.Forms.DateTimePickerFormat.Short;
		this.retrievedControl.Location=new System.Drawing.Point(140,142);
		this.retrievedControl.MinDate=new System.DateTime(2000,1,1,0,0,0,0);
		this.retrievedControl.Name="retrievedControl";
		this.retrievedControl.Size=new System.Drawing.Size(80,20);
		this.retrievedControl.TabIndex=8;
		// 
		// retrievedDistrictText
		// 
		this.retrievedDistrictText.Caption="";
		this.retrievedDistrictText.CharacterCasing=Brarira.Windows.Forms.CharacterCasing.Upper;
		this.retrievedDistrictText.DecimalPlaces=0;
		this.retrievedDistrictText.Font=new System.Drawing.Font("Tahoma",8.25F,System.Drawing.FontStyle.Regular);
		this.retrievedDistrictText.IsMandatory=false;
		this.retrievedDistrictText.Location=new System.Drawing.Point(68,143);
		this.retrievedDistrictText.MaxNumericValue=2D;
		this.retrievedDistrictText.MinNumericValue=-999999999D;
		this.retrievedDistrictText.Name="retrievedDistrictText";
		this.retrievedDistrictText.NumericValue=0D;
		this.retrievedDistrictText.ReadOnly=true;
		this.retrievedDistrictText.Size=new System.Drawing.Size(24,19);
		this.retrievedDistrictText.Style=Brarira.Windows.Forms.TextBoxStyle.Text;
		this.retrievedDistrictText.TabIndex=6;
		this.retrievedDistrictText.TabStop=false;
		this.retrievedDistrictText.Text="GC";
		// 
		// retrievedAreaText
		// 
		this.retrievedAreaText.Caption="Last Hidden In";
		this.retrievedAreaText.CharacterCasing=Brarira.Windows.Forms.CharacterCasing.Upper;
		this.retrievedAreaText.DecimalPlaces=0;
		this.retrievedAreaText.Font=new System.Drawing.Font("Tahoma",8.25F,System.Drawing.FontStyle.Regular);
		this.retrievedAreaText.IsMandatory=false;
		this.retrievedAreaText.Location=new System.Drawing.Point(92,143);
		this.retrievedAreaText.MaxLength=5;
		this.retrievedAreaText.MaxNumericValue=999999999D;
		this.retrievedAreaText.MinNumericValue=-999999999D;
		this.retrievedAreaText.Name="retrievedAreaText";
		this.retrievedAreaText.NumericValue=0D;
		this.retrievedAreaText.ReadOnly=true;
		this.retrievedAreaText.Size=new System.Drawing.Size(40,19);
		this.retrievedAreaText.Style=Brarira.Windows.Forms.TextBoxStyle.Text;
		this.retrievedAreaText.TabIndex=7;
		// 
		// priorControl
		// 
		this.priorControl.CalendarFont=new System.Drawing.Font("Tahoma",8.25F,System.Drawing.FontStyle.Regular);
		this.priorControl.Enabled=false;
		this.priorControl.Font=new System.Drawing.Font("Tahoma",8.25F,System.Drawing.FontStyle.Regular);
		this.priorControl.Format=System.Windows.Forms.DateTimePickerFormat.Short;
		this.priorControl.Location=new System.Drawing.Point(68,103);
		this.priorControl.MinDate=new System.DateTime(2000,1,1,0,0,0,0);
		this.priorControl.Name="priorControl";
		this.priorControl.Size=new System.Drawing.Size(80,20);
		this.priorControl.TabIndex=5;
		// 
		// label7
		// 
		this.label7.Font=new System.Drawing.Font("Tahoma",8.25F,System.Drawing.FontStyle.Regular);
		this.label7.Location=new System.Drawing.Point(4,106);
		this.label7.Name="label7";
		this.label7.Size=new System.Drawing.Size(58,16);
		this.label7.Text="Released";
		// 
		// ownerText
		// 
		this.ownerText.Caption="Goal";
		this.ownerText.CharacterCasing=Brarira.Windows.Forms.CharacterCasing.Normal;
		this.ownerText.DecimalPlaces=0;
		this.ownerText.Font=new System.Drawing.Font("Tahoma",8.25F,System.Drawing.FontStyle.Regular);
		this.ownerText.IsMandatory=false;
		this.ownerText.Location=new System.Drawing.Point(68,79);
		this.ownerText.MaxLength=255;
		this.ownerText.MaxNumericValue=999999999D;
		this.ownerText.MinNumericValue=-999999999D;
		this.ownerText.Name="ownerText";
		this.ownerText.NumericValue=0D;
		this.ownerText.Size=new System.Drawing.Size(144,19);
		this.ownerText.Style=Brarira.Windows.Forms.TextBoxStyle.Text;
		this.ownerText.TabIndex=4;
		// 
		// label5
		// 
		this.label5.Font=new System.Drawing.Font("Tahoma",8.25F,System.Drawing.FontStyle.Regular);
		this.label5.Location=new System.Drawing.Point(4,82);
		this.label5.Name="label5";
		this.label5.Size=new System.Drawing.Size(58,16);
		this.label5.Text="Description";
		// 
		// nameText
		// 
		this.nameText.Caption="Name";
		this.nameText.CharacterCasing=Brarira.Windows.Forms.CharacterCasing.Upper;
		this.nameText.DecimalPlaces=0;
		this.nameText.Font=new System.Drawing.Font("Tahoma",8.25F,System.Drawing.FontStyle.Regular);
		this.nameText.IsMandatory=true;
		this.nameText.Location=new System.Drawing.Point(68,4);
		this.nameText.MaxNumericValue=999999999D;
		this.nameText.MinNumericValue=-999999999D;
		this.nameText.Name="nameText";
		this.nameText.NumericValue=0D;
		this.nameText.Size=new System.Drawing.Size(24,19);
		this.nameText.Style=Brarira.Windows.Forms.TextBoxStyle.Text;
		this.nameText.TabIndex=0;
		this.nameText.Text="GC";
		// 
		// textBox1
		// 
		this.textBox1.Caption="Area Code";
		this.textBox1.CharacterCasing=Brarira.Windows.Forms.CharacterCasing.Upper;
		this.textBox1.DecimalPlaces=0;
		this.textBox1.Font=new System.Drawing.Font("Tahoma",8.25F,System.Drawing.FontStyle.Regular);
		this.textBox1.IsMandatory=false;
		this.textBox1.Location=new System.Drawing.Point(92,4);
		this.textBox1.MaxLength=5;
		this.textBox1.MaxNumericValue=999999999D;
		this.textBox1.MinNumericValue=-999999999D;
		this.textBox1.Name="textBox1";
		this.textBox1.NumericValue=0D;
		this.textBox1.Size=new System.Drawing.Size(50,19);
		this.textBox1.Style=Brarira.Windows.Forms.TextBoxStyle.Text;
		this.textBox1.TabIndex=1;
		// 
		// codeLabel
		// 
		this.codeLabel.Font=new System.Drawing.Font("Tahoma",8.25F,System.Drawing.FontStyle.Regular);
		this.codeLabel.Location=new System.Drawing.Point(4,7);
		this.codeLabel.Name="codeLabel";
		this.codeLabel.Size=new System.Drawing.Size(58,16);
		this.codeLabel.Text="Code";
		// 
		// goalTab
		// 
		this.goalTab.Controls.Add(this.goalText);
		this.goalTab.Location=new System.Drawing.Point(0,0);
		this.goalTab.Name="goalTab";
		this.goalTab.Size=new System.Drawing.Size(232,242);
		this.goalTab.Text="Goal";
		// 
		// goalText
		// 
		this.goalText.BackColor=System.Drawing.Color.White;
		this.goalText.Caption="Goal";
		this.goalText.CharacterCasing=Brarira.Windows.Forms.CharacterCasing.Normal;
		this.goalText.DecimalPlaces=0;
		this.goalText.Dock=System.Windows.Forms.DockStyle.Fill;
		this.goalText.Font=new System.Drawing.Font("Tahoma",8.25F,System.Drawing.FontStyle.Regular);
		this.goalText.IsMandatory=false;
		this.goalText.Location=new System.Drawing.Point(0,0);
		this.goalText.MaxNumericValue=999999999D;
		this.goalText.MinNumericValue=-999999999D;
		this.goalText.Multiline=true;
		this.goalText.Name="goalText";
		this.goalText.NumericValue=0D;
		this.goalText.ReadOnly=true;
		this.goalText.ScrollBars=System.Windows.Forms.ScrollBars.Vertical;
		this.goalText.Size=new System.Drawing.Size(232,242);
		this.goalText.Style=Brarira.Windows.Forms.TextBoxStyle.Text;
		this.goalText.TabIndex=0;
		// 
		// logTab
		// 
		this.logTab.Controls.Add(this.logText);
		this.logTab.Controls.Add(this.splitter1);
		this.logTab.Controls.Add(this.logTable);
		this.logTab.Location=new System.Drawing.Point(0,0);
		this.logTab.Name="logTab";
		this.logTab.Size=new System.Drawing.Size(240,245);
		this.logTab.Text="Geocaching.com";
		// 
		// logTable
		// 
		this.logTable.Dock=System.Windows.Forms.DockStyle.Top;
		this.logTable.FullRowSelect=true;
		this.logTable.Location=new System.Drawing.Point(0,0);
		this.logTable.Name="logTable";
		this.logTable.Size=new System.Drawing.Size(240,165);
		this.logTable.TabIndex=0;
		this.logTable.View=System.Windows.Forms.View.Details;
		this.logTable.SelectedIndexChanged += new System.EventHandler(delegate(object sender, EventArgs e) 
		{
			if(this.logTable.SelectedIndices.Count==0) 
			{
				this.logText.Text=string.Empty;
				toolBar.Buttons[4].Visible=false;
				toolBar.Buttons[2].Visible=false;
				return;
			}
			Ixrinex.GeoScout.TravelBugLog log=new Ixrinex.GeoScout.TravelBugLog((int)this.logTable.Items[this.logTable.SelectedIndices[0]].Tag);
			this.logText.Text=log.Notes;
			toolBar.Buttons[4].Visible=log.SendRequired;
			toolBar.Buttons[2].Visible=!log.SendRequired && log.Guid!=string.Empty;
		});
		// 
		// splitter1
		// 
		this.splitter1.Dock=System.Windows.Forms.DockStyle.Top;
		this.splitter1.Location=new System.Drawing.Point(0,165);
		this.splitter1.Name="splitter1";
		this.splitter1.Size=new System.Drawing.Size(240,3);
		// 
		// logText
		// 
		this.logText.BackColor=System.Drawing.Color.White;
		this.logText.Dock=System.Windows.Forms.DockStyle.Fill;
		this.logText.Location=new System.Drawing.Point(0,168);
		this.logText.Multiline=true;
		this.logText.Name="logText";
		this.logText.ReadOnly=true;
		this.logText.ScrollBars=System.Windows.Forms.ScrollBars.Vertical;
		this.logText.Size=new System.Drawing.Size(240,77);
		this.logText.TabIndex=2;
		// 
		// TravelBug
		// 
		this.AutoScaleDimensions=new System.Drawing.SizeF(96F,96F);
		this.AutoScaleMode=System.Windows.Forms.AutoScaleMode.Dpi;
		this.Controls.Add(this.tabControl1);
		this.Name="TravelBug";
		this.Size=new System.Drawing.Size(240,268);

		this.tabControl1.ResumeLayout(false);
		this.detailTab.ResumeLayout(false);
		this.panel1.ResumeLayout(false);
		this.goalTab.ResumeLayout(false);
		this.logTab.ResumeLayout(false);
		this.ResumeLayout(false);
	}

	/// <summary>
	/// Forwards progress raised by the TravelBug, subscribed in LoadTravelBug. It does so only
	/// while DownloadLogs has a Progress window open, and events at other times are dropped.
	/// </summary>
	private void progress_Progress(object sender, Brarira.Framework.ProgressEventArgs e)
	{
		if(this.progress!=null) this.progress.ShowProgress(e);
	}
	#endregion
	
	/// <summary>
	/// Only resizes when the log tab (index 2) is selected. The list takes 60% of the tab's client
	/// height, for example 245 pixels gives 147, and the notes box below fills the rest.
	/// </summary>
	internal void ResizeLogList(object sender, System.EventArgs e)
	{
		int index;

		index=this.tabControl1.SelectedIndex;
		if(index==2) { this.logTable.Height=(int)(this.logTab.ClientRectangle.Height*0.60); }
	}

	private void toolBar_ButtonClick(object sender,ToolBarButtonClickEventArgs e)
	{
		System.Windows.Forms.Cursor.Current=System.Windows.Forms.Cursors.WaitCursor;
		// Each case is one button's ImageIndex as set in the constructor: 2 returns to the travel
		// bug list, 19 refreshes logs, 12 opens a browser, 5 adds a log, 6 edits, 18 saves, 9
		// discards and 7 deletes logs.
		switch(e.Button.ImageIndex)
		{
			case 2:
				((this.Parent as MainForm)).Navigate(Function.TravelBugList);
				break;
			case 19:
				// Refresh
				DownloadLogs(sender,e);
				break;
			case 12:
				// Open Browser
				string url=string.Empty;
				switch(this.tabControl1.SelectedIndex)
				{
					// On the log tab this reads the first selected row's log id from its Tag. It
					// relies on the button being visible only while a row is selected, as set by
					// the selection handler and the tab handler.
					case 2:
						TravelBugLog log=new TravelBugLog((int)this.logTable.Items[this.logTable.SelectedIndices[0]].Tag);
						url=log.Url;
						break;
					default:
						url=this.travelBug.Url;
						break;
				}
				// Starting a process with the URL as its file name hands it to the system's
				// default handler for that URL.
				System.Diagnostics.Process process=new System.Diagnostics.Process();
				process.StartInfo=new System.Diagnostics.ProcessStartInfo(url,string.Empty);
				process.Start();
				break;
			case 5:
				// New Notes
				LogEditorForm logDialog=new LogEditorForm();
				try
				{
					// A new log is prefilled for the current bug and the configured user and
					// marked SendRequired, so it counts as not yet sent. That same flag later
					// makes the Edit button available for it.
					Ixrinex.GeoScout.TravelBugLog item=new Ixrinex.GeoScout.TravelBugLog();
					item.TravelBugId=this.travelBug.Id;
					item.By=Ixrinex.GeoScout.Settings.Username;
					item.Date=DateTime.Now;
					item.SendRequired=true;
					// Breaking out on Cancel still runs the finally block, so the dialog is
					// disposed whether or not a log was added.
					if(logDialog.EditTravelBugLog(item)==System.Windows.Forms.DialogResult.Cancel) break;
					logTable_Refresh();
				}
				finally
				{
					logDialog.Dispose();
				}
				break;
			case 6:
				// Edit means different things per tab: on Details it switches the fields to edit
				// mode, and on the log tab it opens the selected log. On the Goal tab it does
				// nothing.
				switch(this.tabControl1.SelectedIndex)
				{
					case 0:
						QuitEditDetail(true);
						break;
					case 2:
						TravelBugLog log=new TravelBugLog((int)this.logTable.Items[this.logTable.SelectedIndices[0]].Tag);
						logDialog=new LogEditorForm();
						try
						{
							if(logDialog.EditTravelBugLog(log)!=System.Windows.Forms.DialogResult.Cancel) logTable_Refresh();
						}
						finally
						{
							logDialog.Dispose();
						}
						break;
				}
				break;
			case 18:
				// Save
				SaveConditional();
				break;
			case 9:
				// Discard
				if(this.travelBug.Id==-1)
				{
					((this.Parent as MainForm)).Navigate(Function.TravelBugList);
				}
				else
				{
					// For a saved bug, reloading from the same object puts back the stored values
					// over any unsaved edits in the fields before leaving the page.
					LoadTravelBug(this.travelBug);
					((this.Parent as MainForm)).Navigate(Function.TravelBugList);
				}
				break;
			case 7:
				if(MessageBox.Show("Delete all logs of this travel bug?",
					Brarira.Framework.CE.Program.Title,System.Windows.Forms.MessageBoxButtons.YesNo,
					System.Windows.Forms.MessageBoxIcon.Question,System.Windows.Forms.MessageBoxDefaultButton.Button2)==System.Windows.Forms.DialogResult.Yes)
				{
					// After confirmation, all logs are removed through the bug and the list is
					// cleared, and the delete button hides itself because nothing is left to
					// delete.
					this.travelBug.DeleteLogs(false);
					this.logTable.Items.Clear();
					e.Button.Visible=false;
				}
				break;
		}

		// Runs after every action, including cases that matched nothing, so the input panel is
		// closed and the wait cursor reset in all cases.
		this.HideInputPanel();
		System.Windows.Forms.Cursor.Current=System.Windows.Forms.Cursors.Default;
	}
	private void tabControl1_SelectedIndexChanged(object sender,EventArgs e)
	{
		System.Windows.Forms.Cursor.Current=System.Windows.Forms.Cursors.WaitCursor;
		switch(this.tabControl1.SelectedIndex)
		{
			case 0:
				// Details
				toolBar.Buttons[0].Visible=true;
				toolBar.Buttons[1].Visible=false;
				toolBar.Buttons[2].Visible=true;
				toolBar.Buttons[3].Visible=false;
				toolBar.Buttons[4].Visible=true;
				toolBar.Buttons[5].Visible=false;
				toolBar.Buttons[6].Visible=false;
				toolBar.Buttons[7].Visible=false;
				break;
			case 1:
				// Goal
				toolBar.Buttons[0].Visible=true;
				toolBar.Buttons[1].Visible=false;
				toolBar.Buttons[2].Visible=true;
				toolBar.Buttons[3].Visible=false;
				toolBar.Buttons[4].Visible=false;
				toolBar.Buttons[5].Visible=false;
				toolBar.Buttons[6].Visible=false;
				toolBar.Buttons[7].Visible=false;
				break;
			case 2:
				// Geocaching.com
				if(toolBar.Buttons[5].Visible && !SaveConditional())
				{
					this.tabControl1.SelectedIndex=0;
					QuitEditDetail(true);
					return;
				}
				toolBar.Buttons[0].Visible=true;
				toolBar.Buttons[1].Visible=true;
				// Browse and Edit depend on a row being selected, and Edit also on that log still
				// needing to be sent. logTable.Visible is false until logTable_Refresh has filled
				// the list for the loaded bug.
				toolBar.Buttons[2].Visible=this.logTable.Visible && this.logTable.SelectedIndices.Count!=0;
				toolBar.Buttons[3].Visible=true;
				toolBar.Buttons[4].Visible=this.logTable.Visible && this.logTable.SelectedIndices.Count!=0 
					&& new Ixrinex.GeoScout.TravelBugLog((int)this.logTable.Items[this.logTable.SelectedIndices[0]].Tag).SendRequired;
				toolBar.Buttons[5].Visible=false;
				toolBar.Buttons[6].Visible=false;
				toolBar.Buttons[7].Visible=this.logTable.Visible && this.logTable.Items.Count!=0;
				// LoadTravelBug hides the list, so the logs are read again only on the first visit
				// to this tab after each load.
				if(!this.logTable.Visible) logTable_Refresh();
				break;
		}
		System.Windows.Forms.Cursor.Current=System.Windows.Forms.Cursors.Default;
	}

	private void DownloadLogs(object sender, System.EventArgs e)
	{
		this.progress=new Brarira.Framework.Forms.Progress();
		this.progress.Show("Downloading logs from web",false);
		try
		{
			// The table is rebuilt only when GetLogsFromWeb returns true.
			if(this.travelBug.GetLogsFromWeb())
				logTable_Refresh();
		}
		catch(Brarira.Framework.ActionCancelledException)
		{
			//Action cancelled by user, move on
		}
		catch(System.ApplicationException exp)
		{
			System.Windows.Forms.MessageBox.Show(exp.Message,Brarira.Framework.CE.Program.Title,
				System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation,
				System.Windows.Forms.MessageBoxDefaultButton.Button1);
		}
		finally
		{
			// The progress field is cleared here, after Stop and Dispose, so progress_Progress
			// stops forwarding events once the download ends, whether it succeeded, was cancelled
			// or failed.
			this.progress.Stop();
			this.progress.Dispose();
			this.progress=null;
		}
	}

	public void LoadTravelBug(Ixrinex.GeoScout.TravelBug Data)
	{
		this.travelBug=Data;
		// The handler is added on every call, and nothing in this class removes it.
		this.travelBug.Progress+=new Brarira.Framework.ProgressEventHandler(this.progress_Progress);
		this.tabControl1.SelectedIndex=0;

		// The code is split into a two-character prefix box and an area box, for example "GC1A2B"
		// becomes "GC" and "1A2B". A code of two characters or fewer resets the boxes to "GC" and
		// empty.
		if(Data.Code.Length>2)
		{
			this.nameText.Text=Data.Code.Substring(0,2);
			this.textBox1.Text=Data.Code.Substring(2);
		}
		else
		{
			this.nameText.Text="GC";
			this.textBox1.Text=string.Empty;
		}
		this.trackerIdText.Text=Data.TrackerId;

		this.descriptionText.Text=Data.Name;
		this.ownerText.Text=Data.Owner; 

		// DateTime.MinValue marks a date as unset. The pickers then show today, and
		// SaveConditional writes MinValue back when the matching area box is left empty.
		if(Data.ReleasedDate!=DateTime.MinValue)
			this.priorControl.Value=Data.ReleasedDate;
		else
			this.priorControl.Value=DateTime.Today;

		if(Data.RetrievedDate!=DateTime.MinValue)
		{
			// Only the part after the first two characters of the cache code is shown. The prefix
			// sits in the fixed, read-only "GC" box next to it, and the two are joined again on
			// save.
			if(string.IsNullOrEmpty(Data.RetrievedCacheCode))
				this.retrievedAreaText.Text=string.Empty;
			else
				this.retrievedAreaText.Text=Data.RetrievedCacheCode.Substring(2);
			this.retrievedControl.Value=Data.RetrievedDate; 
		}
		else
		{
			this.retrievedAreaText.Text=string.Empty;
			this.retrievedControl.Value=DateTime.Today;
		}

		if(Data.PlacedDate!=DateTime.MinValue)
		{
			if(string.IsNullOrEmpty(Data.PlacedCacheCode))
				this.priorAreaText.Text=string.Empty;
			else
				this.priorAreaText.Text=Data.PlacedCacheCode.Substring(2);
			this.createdControl.Value=Data.PlacedDate; 
		}
		else
		{
			this.priorAreaText.Text=string.Empty;
			this.createdControl.Value=DateTime.Today;
		}

		this.goalText.Text=Data.Goal;

		// Clearing and hiding the list makes the next visit to the log tab reload it for this bug.
		this.logTable.Items.Clear();
		this.logTable.Visible=false;

		// An Id of -1 marks a bug not yet saved, which opens straight in edit mode. A saved bug
		// opens read-only.
		if(Data.Id==-1)
		{
			base.Caption="Travel Bug";
			QuitEditDetail(true);
		}
		else
		{
			base.Caption=Data.ToString()+" Details";
			QuitEditDetail(false);
		}
	}
	
	/// <summary>
	/// Returns true only when every check passes and Save succeeds. The tab handler relies on this
	/// to decide whether the log tab may be shown.
	/// </summary>
	private bool SaveConditional()
	{
		#region Validation check and message

		try
		{
			this.textBox1.Validate();
			this.trackerIdText.Validate();
			this.descriptionText.Validate();
		}
		catch(Brarira.Windows.Forms.ValidationException exp)
		{
			System.Windows.Forms.Cursor.Current=System.Windows.Forms.Cursors.Default;
			System.Windows.Forms.MessageBox.Show(exp.Message,Brarira.Framework.CE.Program.Title,
				System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation,
				System.Windows.Forms.MessageBoxDefaultButton.Button1);
			return false;
		}
		
		// The checks run in this order and stop at the first failure, which shows a message and
		// returns false. A code needs a prefix of exactly 2 characters and an area of 2 to 5, for
		// example "GC" with "1A" passes and "GC" with "1" fails. A retrieved or placed area, if
		// entered, also needs 2 to 5 characters.
		if(this.nameText.Text==string.Empty && this.textBox1.Text==string.Empty && this.trackerIdText.Text==string.Empty)
		{
			this.textBox1.Focus();
			System.Windows.Forms.Cursor.Current=System.Windows.Forms.Cursors.Default;
			System.Windows.Forms.MessageBox.Show("The travel bug's name (GC#########) and/or tracker id (TB#####) must be supplied.",
				Brarira.Framework.CE.Program.Title,
				System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation,
				System.Windows.Forms.MessageBoxDefaultButton.Button1);
			return false;
		}
		if(this.nameText.Text!=string.Empty && this.textBox1.Text==string.Empty)
		{
			this.textBox1.Focus();
			System.Windows.Forms.Cursor.Current=System.Windows.Forms.Cursors.Default;
			System.Windows.Forms.MessageBox.Show("If the name (GC#########) of a travel bug is known both the district and area code fields must be filled in.",
				Brarira.Framework.CE.Program.Title,
				System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation,
				System.Windows.Forms.MessageBoxDefaultButton.Button1);
			return false;
		}
		if(this.nameText.Text!=string.Empty || this.textBox1.Text!=string.Empty)
			if(this.nameText.Text.Length!=2 || this.textBox1.Text.Length<2 || this.textBox1.Text.Length>5)
			{
				this.textBox1.Focus();
				System.Windows.Forms.Cursor.Current=System.Windows.Forms.Cursors.Default;
				System.Windows.Forms.MessageBox.Show("If the name (GC#########) of a travel bug is known both the district and area code fields must be filled in with the name being GC and the area code being 2 to 5 characters long.",
					Brarira.Framework.CE.Program.Title,
					System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation,
					System.Windows.Forms.MessageBoxDefaultButton.Button1);
				return false;
			}
		if(this.retrievedAreaText.Text!=string.Empty)
			if(this.retrievedAreaText.Text.Length<2 || this.retrievedAreaText.Text.Length>5)
			{
				this.retrievedDistrictText.Focus();
				System.Windows.Forms.Cursor.Current=System.Windows.Forms.Cursors.Default;
				System.Windows.Forms.MessageBox.Show("If a location of where the travel bug was retrieved is entered, the area code must be between 2 and 5 characters long.",
					Brarira.Framework.CE.Program.Title,
					System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation,
					System.Windows.Forms.MessageBoxDefaultButton.Button1);
				return false;
			}
		if(this.priorAreaText.Text!=string.Empty)
			if(this.priorAreaText.Text.Length<2 || this.priorAreaText.Text.Length>5)
			{
				this.priorDistrictText.Focus();
				System.Windows.Forms.Cursor.Current=System.Windows.Forms.Cursors.Default;
				System.Windows.Forms.MessageBox.Show("If a location of where the travel bug was prior placed is entered, the area code must be between 2 and 5 characters long.",
					Brarira.Framework.CE.Program.Title,
					System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation,
					System.Windows.Forms.MessageBoxDefaultButton.Button1);
				return false;
			}
		#endregion
		#region Saving tracker information
					
		// The bug object is changed before Save is called, so a WarningException from Save leaves
		// these new values on the object although false is returned.
		travelBug.Code=this.nameText.Text.ToUpper()+this.textBox1.Text.ToUpper();
		travelBug.TrackerId=this.trackerIdText.Text;
		travelBug.Name=this.descriptionText.Text;
		travelBug.Owner=this.ownerText.Text;
		travelBug.ReleasedDate=this.priorControl.Value;
		// An empty area box clears both the cache code and the date, so the date picker's value is
		// not stored on its own.
		if(this.retrievedAreaText.Text!=string.Empty) 
		{
			travelBug.RetrievedCacheCode=this.retrievedDistrictText.Text+this.retrievedAreaText.Text;
			travelBug.RetrievedDate=this.retrievedControl.Value;
		}
		else
		{
			travelBug.RetrievedCacheCode=string.Empty;
			travelBug.RetrievedDate=DateTime.MinValue;
		}
		if(this.priorAreaText.Text!=string.Empty) 
		{
			travelBug.PlacedCacheCode=this.priorDistrictText.Text+this.priorAreaText.Text;
			travelBug.PlacedDate=this.createdControl.Value;
		}
		else
		{
			travelBug.PlacedCacheCode=string.Empty;
			travelBug.PlacedDate=DateTime.MinValue;
		}

		try
		{
			travelBug.Save();
		}
		catch(Ixrinex.GeoScout.WarningException exp)
		{
			System.Windows.Forms.Cursor.Current=System.Windows.Forms.Cursors.Default;
			System.Windows.Forms.MessageBox.Show(exp.Message,Brarira.Framework.CE.Program.Title,
				System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation,
				System.Windows.Forms.MessageBoxDefaultButton.Button1);
			return false;
		}
		
		// Only a successful save leaves edit mode and updates the caption from the saved bug.
		base.Caption=travelBug.ToString()+" Details";
		QuitEditDetail(false);

		return true;
		#endregion
	}

	/// <summary>
	/// The name reads as the opposite of what it does: true puts the fields into edit mode and
	/// false makes them read-only.
	/// </summary>
	private void QuitEditDetail(bool toEdit)
	{
		this.submitCodeControl.Enabled=true;
		this.submitGetLogs.Enabled=true;
		
		// The code boxes stay locked even in edit mode once a saved bug has a code, and the
		// tracker id is locked in the same way once a saved bug has one. The identifiers can
		// therefore be filled in only while they are missing.
		this.nameText.ReadOnly=!toEdit ||((travelBug.Id!=-1) && (travelBug.Code!=string.Empty));
		this.textBox1.ReadOnly=!toEdit ||((travelBug.Id!=-1) && (travelBug.Code!=string.Empty));
		this.trackerIdText.ReadOnly=!toEdit || ((travelBug.Id!=-1) && (travelBug.TrackerId!=string.Empty));
		
		this.descriptionText.ReadOnly=!toEdit;
		this.ownerText.ReadOnly=!toEdit;
		this.priorControl.Enabled=toEdit;
		this.retrievedAreaText.ReadOnly=!toEdit;
		this.retrievedControl.Enabled=toEdit;
		this.priorAreaText.ReadOnly=!toEdit;
		this.createdControl.Enabled=toEdit;

		// Browse is shown only for a saved bug. Edit is shown outside edit mode, and Done and
		// Discard only inside it. The tab handler tests Done's visibility to detect unsaved edits.
		toolBar.Buttons[2].Visible=travelBug.Id!=-1;
		toolBar.Buttons[4].Visible=!toEdit;			
		toolBar.Buttons[5].Visible=toEdit;
		toolBar.Buttons[6].Visible=toEdit;

		if(toEdit)
		{
			// Focus goes to the first empty identifying field, and to the name (descriptionText)
			// when both are filled.
			if(this.textBox1.Text==string.Empty) this.textBox1.Focus();
			else if(this.trackerIdText.Text==string.Empty) this.trackerIdText.Focus();
			else this.descriptionText.Focus();
		}
		
		if(this.Parent!=null)
		{
			this.Parent.InputPanel.Enabled=toEdit;
		}
	}

	private void logTable_Refresh()
	{
		// Columns are built once, on the first refresh, and then take their widths and sort index
		// from the saved settings that Dispose writes back.
		if(logTable.Columns.Count==0)
		{
			logTable.Font=new System.Drawing.Font("Tahoma",7,System.Drawing.FontStyle.Regular);
			logTable.Columns.Add(new Brarira.Windows.Forms.ColumnHeader("Date",80,System.Windows.Forms.HorizontalAlignment.Center));
			((Brarira.Windows.Forms.ColumnHeader)this.logTable.Columns[0]).SortMode=Brarira.Windows.Forms.ListView.SortMode.DateTime;
			logTable.Columns.Add(new Brarira.Windows.Forms.ColumnHeader("Type",50,System.Windows.Forms.HorizontalAlignment.Left));
			logTable.Columns.Add(new Brarira.Windows.Forms.ColumnHeader("By",50,System.Windows.Forms.HorizontalAlignment.Left));
			logTable.Columns.Add(new Brarira.Windows.Forms.ColumnHeader("At",50,System.Windows.Forms.HorizontalAlignment.Left));
			logTable.Columns.Add(new Brarira.Windows.Forms.ColumnHeader("Position",50,System.Windows.Forms.HorizontalAlignment.Left));
			logTable.Columns.Add(new Brarira.Windows.Forms.ColumnHeader("Distance ("+Ixrinex.GeoScout.Program.DistanceUnitSymbol+")",50,System.Windows.Forms.HorizontalAlignment.Right));
			((Brarira.Windows.Forms.ColumnHeader)this.logTable.Columns[5]).SortMode=Brarira.Windows.Forms.ListView.SortMode.Numeric;
			logTable.LargeImageList=ApplicationHost.GetImageList();
			logTable.SmallImageList=ApplicationHost.GetImageList();
			this.logTable.ColumnWidths=Ixrinex.GeoScout.Settings.TravelBugLogListColumnWidths;
			this.logTable.SortIndex=Ixrinex.GeoScout.Settings.TravelBugLogListSortIndex;
			this.logTable.Height=(int)(this.logTable.ClientRectangle.Height*0.60);
		}

		// This sizing uses the tab's height, and it runs on every refresh, so it replaces the
		// height set just above on first use.
		this.logTable.Height=(int)(this.logTab.ClientRectangle.Height*0.60);
		if(this.Parent!=null) this.Parent.InputPanel.Enabled=false;
		this.logText.Text=string.Empty;
		this.logTable.BeginUpdate();
		this.logTable.Items.Clear();            
		Ixrinex.Gps.Position lastPosition=null;
		Ixrinex.GeoScout.TravelBugLog log;
		System.Windows.Forms.ListViewItem item;
		// Walks Logs from last to first and inserts each row at the top, so the table ends up in
		// the same order as Logs. The distance column is relative to the previously visited
		// Placed log in this reverse walk.
		for(int i=travelBug.Logs.Count-1;i>=0;i--)
		{
			log=travelBug.Logs[i];
			item=new System.Windows.Forms.ListViewItem(log.Date.ToShortDateString());
			item.SubItems.Add(log.Type.ToString());
			item.SubItems.Add(log.By);
			item.SubItems.Add(log.CacheName);
			item.SubItems.Add(log.CachePosition.ToString());
			// Only Placed logs get a distance, and the first one met has none
			// because there is no earlier position. Its position then becomes the reference for
			// the next such log.
			if(log.Type==LogType.Placed)
			{
				if(lastPosition!=null) item.SubItems.Add(log.CalcDistance(lastPosition).ToString("#0.00"));
				lastPosition=log.CachePosition;
			}
			// The log id is kept in the row's Tag. The selection handler and the toolbar read it
			// to load the full TravelBugLog again.
			item.Tag=log.Id;
			item.ImageIndex=log.ImageIndex;
			logTable.Items.Insert(0,item);
		}
		this.logTable.EndUpdate();
		logTable.Visible=true;
		// The delete-all button is shown only when the list has at least one row.
		toolBar.Buttons[7].Visible=!(logTable.Items.Count==0);
	}
}
