namespace Ixrinex.GeoScout.Controls
{
	partial class WaypointDetail
	{
		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.txtPrefix = new Brarira.Windows.Forms.TextBox();
			this.lblPrefix = new System.Windows.Forms.Label();
			this.txtLookup = new Brarira.Windows.Forms.TextBox();
			this.lblLookup = new System.Windows.Forms.Label();
			this.txtName = new Brarira.Windows.Forms.TextBox();
			this.lblName = new System.Windows.Forms.Label();
			this.txtNotes = new Brarira.Windows.Forms.TextBox();
			this.lblNotes = new System.Windows.Forms.Label();
			this.grpPosition = new Brarira.Windows.Forms.GroupBox();
			this.btnOffset = new System.Windows.Forms.Button();
			this.posWaypoint = new Ixrinex.Gps.Controls.Position2();
			this.pnlContent = new System.Windows.Forms.Panel();
			this.pnlOffset = new System.Windows.Forms.Panel();
			this.lblBearingUnits = new System.Windows.Forms.Label();
			this.cboDistanceUnits = new Brarira.Windows.Forms.ComboBox();
			this.txtDistance = new Brarira.Windows.Forms.TextBox();
			this.lblDistance = new System.Windows.Forms.Label();
			this.txtBearing = new Brarira.Windows.Forms.TextBox();
			this.lblBearing = new System.Windows.Forms.Label();
			this.btnOffsetCancel = new System.Windows.Forms.Button();
			this.btnOffsetOK = new System.Windows.Forms.Button();
			this.grpOffsetPosition = new Brarira.Windows.Forms.GroupBox();
			this.posOffsetLongitude = new Ixrinex.Gps.Controls.Position();
			this.posOffsetLatitude = new Ixrinex.Gps.Controls.Position();
			this.lblOffsetLongitude = new System.Windows.Forms.Label();
			this.lblOffsetLatitude = new System.Windows.Forms.Label();
			this.grpPosition.SuspendLayout();
			this.pnlContent.SuspendLayout();
			this.pnlOffset.SuspendLayout();
			this.grpOffsetPosition.SuspendLayout();
			// 
			// txtPrefix
			// 
			this.txtPrefix.Caption = "Prefix";
			this.txtPrefix.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Upper;
			this.txtPrefix.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtPrefix.IsMandatory = false;
			this.txtPrefix.Location = new System.Drawing.Point(80, 100);
			this.txtPrefix.Name = "txtPrefix";
			this.txtPrefix.Size = new System.Drawing.Size(100, 20);
			this.txtPrefix.Style = Brarira.Windows.Forms.TextBoxStyle.Text;
			this.txtPrefix.TabIndex = 1;
			// 
			// lblPrefix
			// 
			this.lblPrefix.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblPrefix.Location = new System.Drawing.Point(4, 100);
			this.lblPrefix.Name = "lblPrefix";
			this.lblPrefix.Size = new System.Drawing.Size(72, 16);
			this.lblPrefix.Text = "Prefix:";
			// 
			// txtLookup
			// 
			this.txtLookup.Caption = "Lookup";
			this.txtLookup.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Upper;
			this.txtLookup.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtLookup.IsMandatory = false;
			this.txtLookup.Location = new System.Drawing.Point(80, 124);
			this.txtLookup.Name = "txtLookup";
			this.txtLookup.Size = new System.Drawing.Size(140, 20);
			this.txtLookup.Style = Brarira.Windows.Forms.TextBoxStyle.Text;
			this.txtLookup.TabIndex = 1;
			// 
			// lblLookup
			// 
			this.lblLookup.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblLookup.Location = new System.Drawing.Point(4, 124);
			this.lblLookup.Name = "lblLookup";
			this.lblLookup.Size = new System.Drawing.Size(72, 16);
			this.lblLookup.Text = "Lookup:";
			// 
			// txtName
			// 
			this.txtName.Caption = "Name";
			this.txtName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtName.IsMandatory = true;
			this.txtName.Location = new System.Drawing.Point(80, 148);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(140, 20);
			this.txtName.Style = Brarira.Windows.Forms.TextBoxStyle.Text;
			this.txtName.TabIndex = 1;
			// 
			// lblName
			// 
			this.lblName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblName.Location = new System.Drawing.Point(4, 148);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(72, 16);
			this.lblName.Text = "Name:";
			// 
			// txtNotes
			// 
			this.txtNotes.Caption = "Notes";
			this.txtNotes.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Normal;
			this.txtNotes.DecimalPlaces = 0;
			this.txtNotes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtNotes.IsMandatory = false;
			this.txtNotes.Location = new System.Drawing.Point(4, 188);
			this.txtNotes.MaxNumericValue = 999999999D;
			this.txtNotes.MinNumericValue = -999999999D;
			this.txtNotes.Multiline = true;
			this.txtNotes.Name = "txtNotes";
			this.txtNotes.NumericValue = 0D;
			this.txtNotes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtNotes.Size = new System.Drawing.Size(216, 48);
			this.txtNotes.Style = Brarira.Windows.Forms.TextBoxStyle.Text;
			this.txtNotes.TabIndex = 1;
			// 
			// lblNotes
			// 
			this.lblNotes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblNotes.Location = new System.Drawing.Point(4, 172);
			this.lblNotes.Name = "lblNotes";
			this.lblNotes.Size = new System.Drawing.Size(72, 16);
			this.lblNotes.Text = "Notes:";
			// 
			// grpPosition
			// 
			this.grpPosition.Controls.Add(this.btnOffset);
			this.grpPosition.Controls.Add(this.posWaypoint);
			this.grpPosition.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.grpPosition.Location = new System.Drawing.Point(4, 4);
			this.grpPosition.Name = "grpPosition";
			this.grpPosition.Size = new System.Drawing.Size(216, 92);
			this.grpPosition.TabIndex = 0;
			this.grpPosition.TabStop = false;
			this.grpPosition.Text = "Position";
			// 
			// btnOffset
			// 
			this.btnOffset.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.btnOffset.Location = new System.Drawing.Point(100, 64);
			this.btnOffset.Name = "btnOffset";
			this.btnOffset.Size = new System.Drawing.Size(75, 20);
			this.btnOffset.TabIndex = 2;
			this.btnOffset.Text = "Calc. Offset";
			this.btnOffset.Click += new System.EventHandler(this.btnOffset_Click);
			// 
			// posWaypoint
			// 
			this.posWaypoint.Location = new System.Drawing.Point(4, 16);
			this.posWaypoint.Name = "posWaypoint";
			this.posWaypoint.Size = new System.Drawing.Size(196, 44);
			this.posWaypoint.IsMandatory = true;
			// 
			// pnlContent
			// 
			this.pnlContent.AutoScroll = true;
			this.pnlContent.Controls.Add(this.txtNotes);
			this.pnlContent.Controls.Add(this.lblNotes);
			this.pnlContent.Controls.Add(this.txtName);
			this.pnlContent.Controls.Add(this.lblName);
			this.pnlContent.Controls.Add(this.txtLookup);
			this.pnlContent.Controls.Add(this.lblLookup);
			this.pnlContent.Controls.Add(this.txtPrefix);
			this.pnlContent.Controls.Add(this.lblPrefix);
			this.pnlContent.Controls.Add(this.grpPosition);
			this.pnlContent.Location = new System.Drawing.Point(0, 0);
			this.pnlContent.Name = "pnlContent";
			this.pnlContent.Size = new System.Drawing.Size(240, 276);
			// 
			// pnlOffset
			// 
			this.pnlOffset.AutoScroll = true;
			this.pnlOffset.Controls.Add(this.lblBearingUnits);
			this.pnlOffset.Controls.Add(this.cboDistanceUnits);
			this.pnlOffset.Controls.Add(this.txtDistance);
			this.pnlOffset.Controls.Add(this.lblDistance);
			this.pnlOffset.Controls.Add(this.txtBearing);
			this.pnlOffset.Controls.Add(this.lblBearing);
			this.pnlOffset.Controls.Add(this.btnOffsetCancel);
			this.pnlOffset.Controls.Add(this.btnOffsetOK);
			this.pnlOffset.Controls.Add(this.grpOffsetPosition);
			this.pnlOffset.Location = new System.Drawing.Point(0, 208);
			this.pnlOffset.Name = "pnlOffset";
			this.pnlOffset.Size = new System.Drawing.Size(240, 152);
			this.pnlOffset.Visible = false;
			// 
			// lblBearingUnits
			// 
			this.lblBearingUnits.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblBearingUnits.Location = new System.Drawing.Point(136, 80);
			this.lblBearingUnits.Name = "lblBearingUnits";
			this.lblBearingUnits.Size = new System.Drawing.Size(72, 16);
			this.lblBearingUnits.Text = "True";
			// 
			// cboDistanceUnits
			// 
			this.cboDistanceUnits.Caption = "";
			this.cboDistanceUnits.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.cboDistanceUnits.IsMandatory = true;
			this.cboDistanceUnits.Location = new System.Drawing.Point(136, 100);
			this.cboDistanceUnits.Name = "cboDistanceUnits";
			this.cboDistanceUnits.ReadOnly = false;
			this.cboDistanceUnits.SelectedText = "";
			this.cboDistanceUnits.SelectedValue = -1;
			this.cboDistanceUnits.Size = new System.Drawing.Size(64, 20);
			this.cboDistanceUnits.TabIndex = 3;
			// 
			// txtDistance
			// 
			this.txtDistance.Caption = "Distance";
			this.txtDistance.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Normal;
			this.txtDistance.DecimalPlaces = 3;
			this.txtDistance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtDistance.IsMandatory = true;
			this.txtDistance.Location = new System.Drawing.Point(76, 100);
			this.txtDistance.MaxLength = 10;
			this.txtDistance.MaxNumericValue = 999D;
			this.txtDistance.MinNumericValue = 0D;
			this.txtDistance.Name = "txtDistance";
			this.txtDistance.NumericValue = 0D;
			this.txtDistance.Size = new System.Drawing.Size(56, 19);
			this.txtDistance.Style = Brarira.Windows.Forms.TextBoxStyle.Numeric;
			this.txtDistance.TabIndex = 2;
			this.txtDistance.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// lblDistance
			// 
			this.lblDistance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblDistance.Location = new System.Drawing.Point(4, 104);
			this.lblDistance.Name = "lblDistance";
			this.lblDistance.Size = new System.Drawing.Size(72, 16);
			this.lblDistance.Text = "Distance";
			// 
			// txtBearing
			// 
			this.txtBearing.Caption = "Bearing";
			this.txtBearing.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Normal;
			this.txtBearing.DecimalPlaces = 0;
			this.txtBearing.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtBearing.IsMandatory = true;
			this.txtBearing.Location = new System.Drawing.Point(76, 76);
			this.txtBearing.MaxLength = 10;
			this.txtBearing.MaxNumericValue = 359D;
			this.txtBearing.MinNumericValue = 0D;
			this.txtBearing.Name = "txtBearing";
			this.txtBearing.NumericValue = 0D;
			this.txtBearing.Size = new System.Drawing.Size(56, 19);
			this.txtBearing.Style = Brarira.Windows.Forms.TextBoxStyle.Numeric;
			this.txtBearing.TabIndex = 1;
			this.txtBearing.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// lblBearing
			// 
			this.lblBearing.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblBearing.Location = new System.Drawing.Point(4, 80);
			this.lblBearing.Name = "lblBearing";
			this.lblBearing.Size = new System.Drawing.Size(72, 16);
			this.lblBearing.Text = "Bearing:";
			// 
			// btnOffsetCancel
			// 
			this.btnOffsetCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.btnOffsetCancel.Location = new System.Drawing.Point(144, 124);
			this.btnOffsetCancel.Name = "btnOffsetCancel";
			this.btnOffsetCancel.Size = new System.Drawing.Size(75, 20);
			this.btnOffsetCancel.TabIndex = 5;
			this.btnOffsetCancel.Text = "Cancel";
			this.btnOffsetCancel.Click += new System.EventHandler(this.btnOffsetCancel_Click);
			// 
			// btnOffsetOK
			// 
			this.btnOffsetOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.btnOffsetOK.Location = new System.Drawing.Point(64, 124);
			this.btnOffsetOK.Name = "btnOffsetOK";
			this.btnOffsetOK.Size = new System.Drawing.Size(75, 20);
			this.btnOffsetOK.TabIndex = 4;
			this.btnOffsetOK.Text = "OK";
			this.btnOffsetOK.Click += new System.EventHandler(this.btnOffsetOK_Click);
			// 
			// grpOffsetPosition
			// 
			this.grpOffsetPosition.Controls.Add(this.posOffsetLongitude);
			this.grpOffsetPosition.Controls.Add(this.posOffsetLatitude);
			this.grpOffsetPosition.Controls.Add(this.lblOffsetLongitude);
			this.grpOffsetPosition.Controls.Add(this.lblOffsetLatitude);
			this.grpOffsetPosition.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.grpOffsetPosition.Location = new System.Drawing.Point(4, 4);
			this.grpOffsetPosition.Name = "grpOffsetPosition";
			this.grpOffsetPosition.Size = new System.Drawing.Size(216, 68);
			this.grpOffsetPosition.TabIndex = 0;
			this.grpOffsetPosition.TabStop = false;
			this.grpOffsetPosition.Text = "Current Position";
			// 
			// posOffsetLongitude
			// 
			this.posOffsetLongitude.BackColor = System.Drawing.Color.White;
			this.posOffsetLongitude.Caption = "Longitude";
			this.posOffsetLongitude.IsMandatory = true;
			this.posOffsetLongitude.Location = new System.Drawing.Point(68, 40);
			this.posOffsetLongitude.Mode = Ixrinex.Gps.PositionComponent.Longitude;
			this.posOffsetLongitude.Name = "posOffsetLongitude";
			this.posOffsetLongitude.ReadOnly = false;
			this.posOffsetLongitude.Size = new System.Drawing.Size(112, 20);
			this.posOffsetLongitude.TabIndex = 1;
			this.posOffsetLongitude.Value = 0D;
			// 
			// posOffsetLatitude
			// 
			this.posOffsetLatitude.BackColor = System.Drawing.Color.White;
			this.posOffsetLatitude.Caption = "Latitude";
			this.posOffsetLatitude.IsMandatory = true;
			this.posOffsetLatitude.Location = new System.Drawing.Point(68, 16);
			this.posOffsetLatitude.Mode = Ixrinex.Gps.PositionComponent.Latitude;
			this.posOffsetLatitude.Name = "posOffsetLatitude";
			this.posOffsetLatitude.ReadOnly = false;
			this.posOffsetLatitude.Size = new System.Drawing.Size(112, 20);
			this.posOffsetLatitude.TabIndex = 0;
			this.posOffsetLatitude.Value = 0D;
			// 
			// lblOffsetLongitude
			// 
			this.lblOffsetLongitude.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblOffsetLongitude.Location = new System.Drawing.Point(4, 44);
			this.lblOffsetLongitude.Name = "lblOffsetLongitude";
			this.lblOffsetLongitude.Size = new System.Drawing.Size(72, 16);
			this.lblOffsetLongitude.Text = "Longitude:";
			// 
			// lblOffsetLatitude
			// 
			this.lblOffsetLatitude.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblOffsetLatitude.Location = new System.Drawing.Point(4, 20);
			this.lblOffsetLatitude.Name = "lblOffsetLatitude";
			this.lblOffsetLatitude.Size = new System.Drawing.Size(72, 16);
			this.lblOffsetLatitude.Text = "Latitude:";
			// 
			// WaypointDetail
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(500, 500);
			this.Controls.Add(this.pnlContent);
			this.Controls.Add(this.pnlOffset);
			this.Name = "WaypointDetail";
			this.Text = "GeoScout Waypoint";
			this.grpPosition.ResumeLayout(false);
			this.pnlContent.ResumeLayout(false);
			this.pnlOffset.ResumeLayout(false);
			this.grpOffsetPosition.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private Brarira.Windows.Forms.GroupBox grpPosition;
		private Ixrinex.Gps.Controls.Position2 posWaypoint;
		private Brarira.Windows.Forms.TextBox txtPrefix;
		private System.Windows.Forms.Label lblPrefix;
		private Brarira.Windows.Forms.TextBox txtLookup;
		private System.Windows.Forms.Label lblLookup;
		private Brarira.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.Label lblName;
		private Brarira.Windows.Forms.TextBox txtNotes;
		private System.Windows.Forms.Label lblNotes;
		private System.Windows.Forms.Panel pnlContent;
		private System.Windows.Forms.Button btnOffset;
		private System.Windows.Forms.Panel pnlOffset;
		private System.Windows.Forms.Button btnOffsetCancel;
		private System.Windows.Forms.Button btnOffsetOK;
		private Brarira.Windows.Forms.GroupBox grpOffsetPosition;
		private Ixrinex.Gps.Controls.Position posOffsetLongitude;
		private Ixrinex.Gps.Controls.Position posOffsetLatitude;
		private System.Windows.Forms.Label lblOffsetLongitude;
		private System.Windows.Forms.Label lblOffsetLatitude;
		private Brarira.Windows.Forms.ComboBox cboDistanceUnits;
		private Brarira.Windows.Forms.TextBox txtDistance;
		private System.Windows.Forms.Label lblDistance;
		private Brarira.Windows.Forms.TextBox txtBearing;
		private System.Windows.Forms.Label lblBearing;
		private System.Windows.Forms.Label lblBearingUnits;
	}
}
