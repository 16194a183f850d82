using System;
using System.Windows.Forms;

namespace Ixrinex.GeoScout.Forms
{
	partial class TravelBugDetail
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Label lblCode;
		private Brarira.Windows.Forms.TextBox txtCodePrefix;
		private Brarira.Windows.Forms.TextBox txtCode;
		private Brarira.Windows.Forms.TextBox txtOwner;
		private System.Windows.Forms.Label lblOwner;
		private System.Windows.Forms.Label lblDateReleased;
		private System.Windows.Forms.DateTimePicker dteReleased;
		private Brarira.Windows.Forms.TextBox txtRetrievedCachePrefix;
		private Brarira.Windows.Forms.TextBox txtRetrievedCacheCode;
		private System.Windows.Forms.DateTimePicker dteRetrieved;
		private System.Windows.Forms.Label lblRetrieved;
		private System.Windows.Forms.Label lblPlaced;
		private System.Windows.Forms.DateTimePicker dtePlaced;
		private Brarira.Windows.Forms.TextBox txtPlacedCachePrefix;
		private Brarira.Windows.Forms.TextBox txtPlacedCacheCode;
		private System.Windows.Forms.Label lblCache;
		private System.Windows.Forms.Label lblDate;
		private Brarira.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.MainMenu mainMenu;
		private Microsoft.WindowsCE.Forms.InputPanel inputPanel;
		private System.Windows.Forms.Panel pnlSIP;
		private System.Windows.Forms.Panel pnlContent;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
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
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.lblCode = new System.Windows.Forms.Label();
			this.txtCodePrefix = new Brarira.Windows.Forms.TextBox();
			this.txtCode = new Brarira.Windows.Forms.TextBox();
			this.txtOwner = new Brarira.Windows.Forms.TextBox();
			this.lblOwner = new System.Windows.Forms.Label();
			this.lblDateReleased = new System.Windows.Forms.Label();
			this.dteReleased = new System.Windows.Forms.DateTimePicker();
			this.txtRetrievedCachePrefix = new Brarira.Windows.Forms.TextBox();
			this.txtRetrievedCacheCode = new Brarira.Windows.Forms.TextBox();
			this.dteRetrieved = new System.Windows.Forms.DateTimePicker();
			this.lblRetrieved = new System.Windows.Forms.Label();
			this.lblPlaced = new System.Windows.Forms.Label();
			this.dtePlaced = new System.Windows.Forms.DateTimePicker();
			this.txtPlacedCachePrefix = new Brarira.Windows.Forms.TextBox();
			this.txtPlacedCacheCode = new Brarira.Windows.Forms.TextBox();
			this.lblCache = new System.Windows.Forms.Label();
			this.lblDate = new System.Windows.Forms.Label();
			this.txtName = new Brarira.Windows.Forms.TextBox();
			this.lblName = new System.Windows.Forms.Label();
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.inputPanel = new Microsoft.WindowsCE.Forms.InputPanel();
			this.pnlSIP = new System.Windows.Forms.Panel();
			this.pnlContent = new System.Windows.Forms.Panel();
			this.pnlContent.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.btnCancel.Location = new System.Drawing.Point(144, 164);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 20);
			this.btnCancel.TabIndex = 12;
			this.btnCancel.Text = "Cancel";
			// 
			// btnOK
			// 
			this.btnOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.btnOK.Location = new System.Drawing.Point(64, 164);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 20);
			this.btnOK.TabIndex = 11;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// lblCode
			// 
			this.lblCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblCode.Location = new System.Drawing.Point(4, 7);
			this.lblCode.Name = "lblCode";
			this.lblCode.Size = new System.Drawing.Size(58, 16);
			this.lblCode.Text = "Code:";
			// 
			// txtCodePrefix
			// 
			this.txtCodePrefix.Caption = "";
			this.txtCodePrefix.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Upper;
			this.txtCodePrefix.DecimalPlaces = 0;
			this.txtCodePrefix.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtCodePrefix.IsMandatory = false;
			this.txtCodePrefix.Location = new System.Drawing.Point(68, 4);
			this.txtCodePrefix.MaxNumericValue = 999999999D;
			this.txtCodePrefix.MinNumericValue = -999999999D;
			this.txtCodePrefix.Name = "txtCodePrefix";
			this.txtCodePrefix.NumericValue = 0D;
			this.txtCodePrefix.ReadOnly = true;
			this.txtCodePrefix.Size = new System.Drawing.Size(24, 19);
			this.txtCodePrefix.Style = Brarira.Windows.Forms.TextBoxStyle.General;
			this.txtCodePrefix.TabIndex = 0;
			this.txtCodePrefix.TabStop = false;
			this.txtCodePrefix.Text = "TB";
			// 
			// txtCode
			// 
			this.txtCode.Caption = "Code";
			this.txtCode.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Upper;
			this.txtCode.DecimalPlaces = 0;
			this.txtCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtCode.IsMandatory = true;
			this.txtCode.Location = new System.Drawing.Point(92, 4);
			this.txtCode.MaxLength = 5;
			this.txtCode.MaxNumericValue = 999999999D;
			this.txtCode.MinNumericValue = -999999999D;
			this.txtCode.Name = "txtCode";
			this.txtCode.NumericValue = 0D;
			this.txtCode.Size = new System.Drawing.Size(40, 19);
			this.txtCode.Style = Brarira.Windows.Forms.TextBoxStyle.General;
			this.txtCode.TabIndex = 1;
			// 
			// txtOwner
			// 
			this.txtOwner.Caption = "Owner";
			this.txtOwner.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Normal;
			this.txtOwner.DecimalPlaces = 0;
			this.txtOwner.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtOwner.IsMandatory = false;
			this.txtOwner.Location = new System.Drawing.Point(68, 52);
			this.txtOwner.MaxLength = 255;
			this.txtOwner.MaxNumericValue = 999999999D;
			this.txtOwner.MinNumericValue = -999999999D;
			this.txtOwner.Name = "txtOwner";
			this.txtOwner.NumericValue = 0D;
			this.txtOwner.Size = new System.Drawing.Size(144, 19);
			this.txtOwner.Style = Brarira.Windows.Forms.TextBoxStyle.General;
			this.txtOwner.TabIndex = 3;
			// 
			// lblOwner
			// 
			this.lblOwner.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblOwner.Location = new System.Drawing.Point(4, 55);
			this.lblOwner.Name = "lblOwner";
			this.lblOwner.Size = new System.Drawing.Size(58, 16);
			this.lblOwner.Text = "Owner:";
			// 
			// lblDateReleased
			// 
			this.lblDateReleased.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblDateReleased.Location = new System.Drawing.Point(4, 79);
			this.lblDateReleased.Name = "lblDateReleased";
			this.lblDateReleased.Size = new System.Drawing.Size(58, 16);
			this.lblDateReleased.Text = "Released:";
			// 
			// dteReleased
			// 
			this.dteReleased.CalendarFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.dteReleased.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.dteReleased.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dteReleased.Location = new System.Drawing.Point(68, 76);
			this.dteReleased.MinDate = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
			this.dteReleased.Name = "dteReleased";
			this.dteReleased.Size = new System.Drawing.Size(80, 20);
			this.dteReleased.TabIndex = 4;
			// 
			// txtRetrievedCachePrefix
			// 
			this.txtRetrievedCachePrefix.Caption = "";
			this.txtRetrievedCachePrefix.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Upper;
			this.txtRetrievedCachePrefix.DecimalPlaces = 0;
			this.txtRetrievedCachePrefix.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtRetrievedCachePrefix.IsMandatory = false;
			this.txtRetrievedCachePrefix.Location = new System.Drawing.Point(68, 116);
			this.txtRetrievedCachePrefix.MaxNumericValue = 2D;
			this.txtRetrievedCachePrefix.MinNumericValue = -999999999D;
			this.txtRetrievedCachePrefix.Name = "txtRetrievedCachePrefix";
			this.txtRetrievedCachePrefix.NumericValue = 0D;
			this.txtRetrievedCachePrefix.Size = new System.Drawing.Size(24, 19);
			this.txtRetrievedCachePrefix.Style = Brarira.Windows.Forms.TextBoxStyle.General;
			this.txtRetrievedCachePrefix.TabIndex = 5;
			this.txtRetrievedCachePrefix.TabStop = false;
			this.txtRetrievedCachePrefix.Text = "GC";
			// 
			// txtRetrievedCacheCode
			// 
			this.txtRetrievedCacheCode.Caption = "";
			this.txtRetrievedCacheCode.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Upper;
			this.txtRetrievedCacheCode.DecimalPlaces = 0;
			this.txtRetrievedCacheCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtRetrievedCacheCode.IsMandatory = false;
			this.txtRetrievedCacheCode.Location = new System.Drawing.Point(92, 116);
			this.txtRetrievedCacheCode.MaxLength = 5;
			this.txtRetrievedCacheCode.MaxNumericValue = 999999999D;
			this.txtRetrievedCacheCode.MinNumericValue = -999999999D;
			this.txtRetrievedCacheCode.Name = "txtRetrievedCacheCode";
			this.txtRetrievedCacheCode.NumericValue = 0D;
			this.txtRetrievedCacheCode.Size = new System.Drawing.Size(40, 19);
			this.txtRetrievedCacheCode.Style = Brarira.Windows.Forms.TextBoxStyle.General;
			this.txtRetrievedCacheCode.TabIndex = 6;
			this.txtRetrievedCacheCode.TextChanged += new System.EventHandler(this.txtRetrievedCacheCode_TextChanged);
			// 
			// dteRetrieved
			// 
			this.dteRetrieved.CalendarFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.dteRetrieved.Enabled = false;
			this.dteRetrieved.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.dteRetrieved.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dteRetrieved.Location = new System.Drawing.Point(140, 115);
			this.dteRetrieved.MinDate = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
			this.dteRetrieved.Name = "dteRetrieved";
			this.dteRetrieved.Size = new System.Drawing.Size(80, 20);
			this.dteRetrieved.TabIndex = 7;
			// 
			// lblRetrieved
			// 
			this.lblRetrieved.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblRetrieved.Location = new System.Drawing.Point(4, 119);
			this.lblRetrieved.Name = "lblRetrieved";
			this.lblRetrieved.Size = new System.Drawing.Size(58, 16);
			this.lblRetrieved.Text = "Retrieved:";
			// 
			// lblPlaced
			// 
			this.lblPlaced.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblPlaced.Location = new System.Drawing.Point(4, 143);
			this.lblPlaced.Name = "lblPlaced";
			this.lblPlaced.Size = new System.Drawing.Size(58, 16);
			this.lblPlaced.Text = "Placed:";
			// 
			// dtePlaced
			// 
			this.dtePlaced.CalendarFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.dtePlaced.Enabled = false;
			this.dtePlaced.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.dtePlaced.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtePlaced.Location = new System.Drawing.Point(140, 139);
			this.dtePlaced.MinDate = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
			this.dtePlaced.Name = "dtePlaced";
			this.dtePlaced.Size = new System.Drawing.Size(80, 20);
			this.dtePlaced.TabIndex = 10;
			// 
			// txtPlacedCachePrefix
			// 
			this.txtPlacedCachePrefix.Caption = "";
			this.txtPlacedCachePrefix.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Upper;
			this.txtPlacedCachePrefix.DecimalPlaces = 0;
			this.txtPlacedCachePrefix.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtPlacedCachePrefix.IsMandatory = false;
			this.txtPlacedCachePrefix.Location = new System.Drawing.Point(68, 140);
			this.txtPlacedCachePrefix.MaxLength = 2;
			this.txtPlacedCachePrefix.MaxNumericValue = 999999999D;
			this.txtPlacedCachePrefix.MinNumericValue = -999999999D;
			this.txtPlacedCachePrefix.Name = "txtPlacedCachePrefix";
			this.txtPlacedCachePrefix.NumericValue = 0D;
			this.txtPlacedCachePrefix.Size = new System.Drawing.Size(24, 19);
			this.txtPlacedCachePrefix.Style = Brarira.Windows.Forms.TextBoxStyle.General;
			this.txtPlacedCachePrefix.TabIndex = 8;
			this.txtPlacedCachePrefix.TabStop = false;
			this.txtPlacedCachePrefix.Text = "GC";
			// 
			// txtPlacedCacheCode
			// 
			this.txtPlacedCacheCode.Caption = "";
			this.txtPlacedCacheCode.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Upper;
			this.txtPlacedCacheCode.DecimalPlaces = 0;
			this.txtPlacedCacheCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtPlacedCacheCode.IsMandatory = false;
			this.txtPlacedCacheCode.Location = new System.Drawing.Point(92, 140);
			this.txtPlacedCacheCode.MaxLength = 5;
			this.txtPlacedCacheCode.MaxNumericValue = 999999999D;
			this.txtPlacedCacheCode.MinNumericValue = -999999999D;
			this.txtPlacedCacheCode.Name = "txtPlacedCacheCode";
			this.txtPlacedCacheCode.NumericValue = 0D;
			this.txtPlacedCacheCode.Size = new System.Drawing.Size(40, 19);
			this.txtPlacedCacheCode.Style = Brarira.Windows.Forms.TextBoxStyle.General;
			this.txtPlacedCacheCode.TabIndex = 9;
			this.txtPlacedCacheCode.TextChanged += new System.EventHandler(this.txtPlacedCacheCode_TextChanged);
			// 
			// lblCache
			// 
			this.lblCache.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblCache.Location = new System.Drawing.Point(72, 100);
			this.lblCache.Name = "lblCache";
			this.lblCache.Size = new System.Drawing.Size(60, 16);
			this.lblCache.Text = "Cache";
			this.lblCache.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// lblDate
			// 
			this.lblDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblDate.Location = new System.Drawing.Point(140, 99);
			this.lblDate.Name = "lblDate";
			this.lblDate.Size = new System.Drawing.Size(80, 16);
			this.lblDate.Text = "Date";
			this.lblDate.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// txtName
			// 
			this.txtName.Caption = "Name";
			this.txtName.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Normal;
			this.txtName.DecimalPlaces = 0;
			this.txtName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtName.IsMandatory = true;
			this.txtName.Location = new System.Drawing.Point(68, 28);
			this.txtName.MaxLength = 255;
			this.txtName.MaxNumericValue = 999999999D;
			this.txtName.MinNumericValue = -999999999D;
			this.txtName.Name = "txtName";
			this.txtName.NumericValue = 0D;
			this.txtName.Size = new System.Drawing.Size(144, 19);
			this.txtName.Style = Brarira.Windows.Forms.TextBoxStyle.General;
			this.txtName.TabIndex = 2;
			// 
			// lblName
			// 
			this.lblName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblName.Location = new System.Drawing.Point(4, 31);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(58, 16);
			this.lblName.Text = "Name:";
			// 
			// inputPanel
			// 
			this.inputPanel.EnabledChanged += new System.EventHandler(this.inputPanel_EnabledChanged);
			// 
			// pnlSIP
			// 
			this.pnlSIP.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlSIP.Location = new System.Drawing.Point(0, 188);
			this.pnlSIP.Name = "pnlSIP";
			this.pnlSIP.Size = new System.Drawing.Size(240, 80);
			this.pnlSIP.Visible = false;
			// 
			// pnlContent
			// 
			this.pnlContent.AutoScroll = true;
			this.pnlContent.Controls.Add(this.txtName);
			this.pnlContent.Controls.Add(this.lblName);
			this.pnlContent.Controls.Add(this.lblDate);
			this.pnlContent.Controls.Add(this.lblCache);
			this.pnlContent.Controls.Add(this.lblPlaced);
			this.pnlContent.Controls.Add(this.dtePlaced);
			this.pnlContent.Controls.Add(this.txtPlacedCachePrefix);
			this.pnlContent.Controls.Add(this.txtPlacedCacheCode);
			this.pnlContent.Controls.Add(this.lblRetrieved);
			this.pnlContent.Controls.Add(this.dteRetrieved);
			this.pnlContent.Controls.Add(this.txtRetrievedCachePrefix);
			this.pnlContent.Controls.Add(this.txtRetrievedCacheCode);
			this.pnlContent.Controls.Add(this.dteReleased);
			this.pnlContent.Controls.Add(this.lblDateReleased);
			this.pnlContent.Controls.Add(this.txtOwner);
			this.pnlContent.Controls.Add(this.lblOwner);
			this.pnlContent.Controls.Add(this.txtCodePrefix);
			this.pnlContent.Controls.Add(this.txtCode);
			this.pnlContent.Controls.Add(this.lblCode);
			this.pnlContent.Controls.Add(this.btnCancel);
			this.pnlContent.Controls.Add(this.btnOK);
			this.pnlContent.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlContent.Location = new System.Drawing.Point(0, 0);
			this.pnlContent.Name = "pnlContent";
			this.pnlContent.Size = new System.Drawing.Size(240, 188);
			// 
			// TravelBugDetail
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.ControlBox = false;
			this.Controls.Add(this.pnlContent);
			this.Controls.Add(this.pnlSIP);
			this.Menu = this.mainMenu;
			this.Name = "TravelBugDetail";
			this.Text = "GeoScout Travel Bug";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.TravelBugDetail_Closing);
			this.pnlContent.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

	}
}
