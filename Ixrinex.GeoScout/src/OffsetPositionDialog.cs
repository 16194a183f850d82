/*
 * Lets the user enter a start latitude and longitude, a bearing and a distance with a unit, and
 * computes the position reached from the start along that bearing. EditPosition loads a position
 * into the controls and shows the dialog modally. The OK handler validates the inputs, builds the
 * new position and closes with OK. GetResultPosition then returns it, or the passed-in position
 * after Cancel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Ixrinex.Gps;
using Ixrinex.GeoScout;

public sealed class OffsetPositionDialog : Brarira.Framework.Forms.Dialog
{
    IContainer components = null;
    
    Brarira.Windows.Forms.ComboBox cmbDistanceUnits;
    Brarira.Windows.Forms.TextBox txtDistance;
    Label lblDistanceUnits;
    Brarira.Windows.Forms.TextBox txtBearing;
    Label lblBearing;
    Button btnCancel;
    Button btnOk;
    Brarira.Windows.Forms.GroupBox grpPosition;
    Ixrinex.Gps.Controls.Position pstLong;
    Ixrinex.Gps.Controls.Position pstLat;
    Label lblLong;
    Label lblLat;
    Label lblNo;

    /// <summary>
    /// Holds the argument of EditPosition until OK replaces it with the offset position.
    /// </summary>
    Position _position;

    public OffsetPositionDialog()
    {
        this.InitializeComponent();

        this.cmbDistanceUnits.Items.Add(new Brarira.Windows.Forms.ComboItem(1, Strings.DISTANCE_UNITS_SM));
        this.cmbDistanceUnits.Items.Add(new Brarira.Windows.Forms.ComboItem(2, Strings.DISTANCE_UNITS_FEET));
        this.cmbDistanceUnits.Items.Add(new Brarira.Windows.Forms.ComboItem(3, Strings.DISTANCE_UNITS_YARDS));
        this.cmbDistanceUnits.Items.Add(new Brarira.Windows.Forms.ComboItem(4, Strings.DISTANCE_UNITS_NM));
        this.cmbDistanceUnits.Items.Add(new Brarira.Windows.Forms.ComboItem(5, Strings.DISTANCE_UNITS_KM));
        this.cmbDistanceUnits.Items.Add(new Brarira.Windows.Forms.ComboItem(6, Strings.DISTANCE_UNITS_METERS));
        // Item keys 1 to 6 must match the cases of the unit switch in the OK handler.
        this.cmbDistanceUnits.SelectedValue = (int)Settings.DistanceUnits;

        this.lblNo.Text =    	Strings.MARK_VIA_BEARING_DISTANCE_BEARING_NO;
    }

    #region Désallocation

    protected override void Dispose(bool disposing)
    {
        if ((disposing) && (components != null))
        {
            components.Dispose();
        }
        
        base.Dispose(disposing);
    }

    #endregion

    #region Imposition du code généré par le concepteur

    /// <summary>
    /// On OK, the first failed validation shows its message and keeps the dialog open. Otherwise
    /// the distance is divided into the unit of item 4, which stays unchanged; for example, 1.852
    /// with item 5 gives 1.
    /// </summary>
    void InitializeComponent()
    {
        cmbDistanceUnits = new Brarira.Windows.Forms.ComboBox();
        txtDistance = new Brarira.Windows.Forms.TextBox();
        lblDistanceUnits = new Label();
        txtBearing = new Brarira.Windows.Forms.TextBox();
        lblBearing = new Label();
        btnCancel = new Button();
        btnOk = new Button();
        grpPosition = new Brarira.Windows.Forms.GroupBox();
        pstLong = new Ixrinex.Gps.Controls.Position();
        pstLat = new Ixrinex.Gps.Controls.Position();
        lblLong = new Label();
        lblLat = new Label();
        lblNo = new Label();
        this.grpPosition.SuspendLayout();
        this.SuspendLayout();
        // 
        // cmbDistanceUnits
        // 
        this.cmbDistanceUnits.Caption = string.Empty;
        this.cmbDistanceUnits.Font = new Font("Tahoma", 8.25F, FontStyle.Regular);
        this.cmbDistanceUnits.IsMandatory = true;
        this.cmbDistanceUnits.Location = new Point(124, 122);
        this.cmbDistanceUnits.Name = "cmbDistanceUnits";
        this.cmbDistanceUnits.ReadOnly = false;
        this.cmbDistanceUnits.SelectedValue = -1;
        this.cmbDistanceUnits.Size = new Size(64, 20);
        this.cmbDistanceUnits.TabIndex = 3;
        // 
        // txtDistance
        // 
        this.txtDistance.Caption =           	Strings.MARK_VIA_BEARING_DISTANCE_DISTANCE;
        this.txtDistance.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Upper;
        this.txtDistance.DecimalPlaces = 3;
        this.txtDistance.Font = new Font("Tahoma", 8.25F, FontStyle.Regular);
        this.txtDistance.IsMandatory = true;
        this.txtDistance.Location = new Point(64, 122);
        this.txtDistance.MaxLength = 10;
        this.txtDistance.MaxNumericValue = 999;
        this.txtDistance.MinNumericValue = 0;
        this.txtDistance.Name = "txtDistance";
        this.txtDistance.NumericValue = 0;
        this.txtDistance.Size = new Size(56, 19);
        this.txtDistance.Style = Brarira.Windows.Forms.TextBoxStyle.Numeric;
        this.txtDistance.TabIndex = 2;
        this.txtDistance.TextAlign = HorizontalAlignment.Right;
        // 
        // lblDistanceUnits
        // 
        this.lblDistanceUnits.Font = new Font("Tahoma", 8.25F, FontStyle.Regular);
        this.lblDistanceUnits.Location = new Point(4, 126);
        this.lblDistanceUnits.Name = "lblDistanceUnits";
        this.lblDistanceUnits.Size = new Size(72, 16);
        this.lblDistanceUnits.Text = Strings.MARK_VIA_BEARING_DISTANCE_DISTANCE;
        // 
        // txtBearing
        // 
        this.txtBearing.Caption = Strings.MARK_VIA_BEARING_DISTANCE_BEARING;
        this.txtBearing.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Upper;
        this.txtBearing.DecimalPlaces = 3;
        this.txtBearing.Font = new Font("Tahoma", 8.25F, FontStyle.Regular);
        this.txtBearing.IsMandatory = true;
        this.txtBearing.Location = new Point(64, 98);
        this.txtBearing.MaxLength = 10;
        this.txtBearing.MaxNumericValue = 359;
        this.txtBearing.MinNumericValue = 0;
        this.txtBearing.Name = "txtBearing";
        this.txtBearing.NumericValue = 0;
        this.txtBearing.Size = new Size(56, 19);
        this.txtBearing.Style = Brarira.Windows.Forms.TextBoxStyle.Numeric;
        this.txtBearing.TabIndex = 1;
        this.txtBearing.TextAlign = HorizontalAlignment.Right;
        // 
        // lblBearing
        // 
        this.lblBearing.Font = new Font("Tahoma", 8.25F, FontStyle.Regular);
        this.lblBearing.Location = new Point(4, 102);
        this.lblBearing.Name = "lblBearing";
        this.lblBearing.Size = new Size(72, 16);
        this.lblBearing.Text = Strings.MARK_VIA_BEARING_DISTANCE_BEARING;
        // 
        // btnCancel
        // 
        this.btnCancel.DialogResult = DialogResult.Cancel;
        this.btnCancel.Font = new Font("Tahoma", 8.25F, FontStyle.Regular);
        this.btnCancel.Location = new Point(145, 146);
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.Size = new Size(75, 20);
        this.btnCancel.TabIndex = 5;
        this.btnCancel.Text = Strings.MARK_VIA_BEARING_DISTANCE_CANCEL;
        // 
        // btnOk
        // 
        this.btnOk.Font = new Font("Tahoma", 8.25F, FontStyle.Regular);
        this.btnOk.Location = new Point(64, 146);
        this.btnOk.Name = "btnOk";
        this.btnOk.Size = new Size(75, 20);
        this.btnOk.TabIndex = 4;
        this.btnOk.Text = Strings.MARK_VIA_BEARING_DISTANCE_OK;
        this.btnOk.Click +=
			delegate(object sender, EventArgs a)
			{
				try
				{
					this.pstLat.Validate();
			this.pstLong.Validate();
					this.txtBearing.Validate();
					this.txtDistance.Validate();
					this.cmbDistanceUnits.Validate();
				}
				catch (Brarira.Windows.Forms.ValidationException ex)
				{
					MessageBox.Show(ex.Message, Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
					return;
				}

				double distance = this.txtDistance.NumericValue;
				switch (this.cmbDistanceUnits.SelectedValue)
				{
					case 1 : distance = distance / 1.15078d; break;
					case 2 : distance = distance / 5279.9928d / 1.15078d; break;
					case 3 : distance = distance / 1759.9976d / 1.15078d; break;
					case 4 : break;
					case 5 : distance = distance / 1.852d; break;
					case 6 : distance = distance / 1000d / 1.852d; break;
				}

				this._position = new Position(Settings.PositionFormat, this.pstLat.Value, this.pstLong.Value);
				this._position = this._position.NewPosition(this.txtBearing.NumericValue, distance);

				this.DialogResult = DialogResult.OK;
                this.Close();
			}
			;
        // 
        // grpPosition
        // 
        this.grpPosition.Controls.Add(pstLong);
        this.grpPosition.Controls.Add(pstLat);
        this.grpPosition.Controls.Add(lblLong);
        this.grpPosition.Controls.Add(lblLat);
        this.grpPosition.Font = new Font("Tahoma", 8.25F, FontStyle.Regular);
        this.grpPosition.Location = new Point(4, 26);
        this.grpPosition.Name = "grpPosition";
        this.grpPosition.Size = new Size(216, 68);
        this.grpPosition.TabIndex = 0;
        this.grpPosition.TabStop = false;
        this.grpPosition.Text = Strings.MARK_VIA_BEARING_DISTANCE_POSITION;
        // 
        // pstLong
        // 
        this.pstLong.BackColor = System.Drawing.Color.White;
        this.pstLong.Caption = Strings.MARK_VIA_BEARING_DISTANCE_LONG;
        this.pstLong.IsMandatory = true;
        this.pstLong.Location = new Point(68, 40);
        this.pstLong.Mode = Ixrinex.Gps.PositionComponent.Longitude;
        this.pstLong.Name = "pstLong";
        this.pstLong.ReadOnly = false;
        this.pstLong.Size = new Size(112, 20);
        this.pstLong.TabIndex = 1;
        this.pstLong.Value = 0;
        // 
        // pstLat
        // 
        this.pstLat.BackColor = System.Drawing.Color.White;
        this.pstLat.Caption = Strings.MARK_VIA_BEARING_DISTANCE_LAT;
        this.pstLat.IsMandatory = true;
        this.pstLat.Location = new Point(68, 16);
        this.pstLat.Mode = Ixrinex.Gps.PositionComponent.Latitude;
        this.pstLat.Name = "pstLat";
        this.pstLat.ReadOnly = false;
        this.pstLat.Size = new Size(112, 20);
        this.pstLat.TabIndex = 0;
        this.pstLat.Value = 0;
        // 
        // lblLong
        // 
        this.lblLong.Font = new Font("Tahoma", 8.25F, FontStyle.Regular);
        this.lblLong.Location = new Point(4, 44);
        this.lblLong.Name = "lblLong";
        this.lblLong.Size = new Size(72, 16);
        this.lblLong.Text = Strings.MARK_VIA_BEARING_DISTANCE_LONG;
        // 
        // lblLat
        // 
        this.lblLat.Font = new Font("Tahoma", 8.25F, FontStyle.Regular);
        this.lblLat.Location = new Point(4, 20);
        this.lblLat.Name = "lblLat";
        this.lblLat.Size = new Size(72, 16);
        this.lblLat.Text = Strings.MARK_VIA_BEARING_DISTANCE_LAT;
        // 
        // lblNo
        // 
        this.lblNo.Font = new Font("Tahoma", 8.25F, FontStyle.Regular);
        this.lblNo.Location = new Point(124, 102);
        this.lblNo.Name = "lblNo";
        this.lblNo.Size = new Size(64, 16);
        this.lblNo.Text =  	Strings.MARK_VIA_BEARING_DISTANCE_BEARING_NO;
        // 
        // OffsetPositionDialog
        // 
        this.AutoScaleDimensions = new SizeF(96F, 96F);
        this.AutoScaleMode = AutoScaleMode.Dpi;
        this.ClientSize = new Size(232, 176);
        this.AutoScroll = true;
        this.Controls.Add(lblNo);
        this.Controls.Add(cmbDistanceUnits);
        this.Controls.Add(txtDistance);
        this.Controls.Add(lblDistanceUnits);
        this.Controls.Add(txtBearing);
        this.Controls.Add(lblBearing);
        this.Controls.Add(btnCancel);
        this.Controls.Add(btnOk);
        this.Controls.Add(grpPosition);
        this.Menu = null;
        this.Name = "Dialog";
        this.Text = Strings.MARK_VIA_BEARING_DISTANCE_TITLE;
        this.Controls.SetChildIndex(this.grpPosition, 0);
        this.Controls.SetChildIndex(this.btnOk, 0);
        this.Controls.SetChildIndex(this.btnCancel, 0);
        this.Controls.SetChildIndex(this.lblBearing, 0);
        this.Controls.SetChildIndex(this.txtBearing, 0);
        this.Controls.SetChildIndex(this.lblDistanceUnits, 0);
        this.Controls.SetChildIndex(this.txtDistance, 0);
        this.Controls.SetChildIndex(this.cmbDistanceUnits, 0);
        this.Controls.SetChildIndex(this.lblNo, 0);
        this.grpPosition.ResumeLayout(false);
        this.ResumeLayout(false);
    }
    #endregion

    public DialogResult EditPosition(Position position)
    {
        this._position = position;
        this.pstLat.Value = position.Latitude;
        this.pstLong.Value = position.Longitude;

        // The call blocks until OK or Cancel closes the dialog.
        return base.ShowDialog();
    }

    public Position GetResultPosition()
    {
        return this._position;
    }
}
