/*
 * Shows one coordinate as whole degrees, decimal minutes and a hemisphere letter, and converts it
 * to and from a signed decimal-degree double. Setting Mode first sets the degree limit, the
 * captions and the direction items. The Value getter and setter depend on the order of those
 * items, with the negative hemisphere at index 1. The other members pass the same setting to all
 * three inner fields, and IsValid wraps Validate.
 */
namespace Ixrinex.Gps.Controls
{
  using System;
  using System.Drawing;
  using System.Windows.Forms;
  using Brarira.Windows.Forms;

  public class Position : System.Windows.Forms.UserControl
  {
    private System.ComponentModel.IContainer components;

    private Brarira.Windows.Forms.TextBox txtDegrees;
    private Brarira.Windows.Forms.TextBox txtMinutes;
    private Brarira.Windows.Forms.ComboBox cboDirection;
    private System.Windows.Forms.Label lblMinutes;
    private System.Windows.Forms.Label lblDegrees;

    /// <summary>
    /// Chooses between the latitude and longitude limits and direction letters; it changes only
    /// through the Mode setter.
    /// </summary>
    PositionComponent _mode;
    /// <summary>
    /// Holds the caption base that Mode or Caption last set; the inner fields get it with "
    /// degrees", " minutes" and " direction" added.
    /// </summary>
    string _caption;

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      lblDegrees = new System.Windows.Forms.Label();
      lblMinutes = new System.Windows.Forms.Label();
      txtDegrees = new Brarira.Windows.Forms.TextBox();
      txtMinutes = new Brarira.Windows.Forms.TextBox();
      cboDirection = new Brarira.Windows.Forms.ComboBox();
      this.SuspendLayout();
      //
      // lblDegrees
      //
      lblDegrees.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
      lblDegrees.Location = new System.Drawing.Point(24, 0);
      lblDegrees.Name = "lblDegrees";
      lblDegrees.Size = new System.Drawing.Size(8, 20);
      lblDegrees.Text = "°";
      //
      // lblMinutes
      //
      lblMinutes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
      lblMinutes.Location = new System.Drawing.Point(8+64, 0);
      lblMinutes.Name = "lblMinutes";
      lblMinutes.Size = new System.Drawing.Size(8, 20);
      lblMinutes.Text = "'";
      //
      // txtDegrees
      //
      txtDegrees.Caption = "";
      txtDegrees.DecimalPlaces = 0;
      txtDegrees.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
      txtDegrees.ForeColor = System.Drawing.Color.Black;
      txtDegrees.IsMandatory = false;
      txtDegrees.Location = new System.Drawing.Point(0, 0);
      txtDegrees.MaxLength = 10;
      txtDegrees.MaxNumericValue = 180;
      txtDegrees.MinNumericValue = 0;
      txtDegrees.Name = "txtDegrees";
      txtDegrees.Size = new System.Drawing.Size(24, 20);
      txtDegrees.Style = Brarira.Windows.Forms.TextBoxStyle.Numeric;
      txtDegrees.TabIndex = 0;
      txtDegrees.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      //
      // txtMinutes
      //
      txtMinutes.Caption = "";
      txtMinutes.DecimalPlaces = 3;
      txtMinutes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
      txtMinutes.IsMandatory = false;
      txtMinutes.Location = new System.Drawing.Point(32, 0);
      txtMinutes.MaxLength = 10;
      txtMinutes.MaxNumericValue = 59.999;
      txtMinutes.MinNumericValue = 0;
      txtMinutes.Name = "txtMinutes";
      txtMinutes.Size = new System.Drawing.Size(40, 20);
      txtMinutes.Style = Brarira.Windows.Forms.TextBoxStyle.Numeric;
      txtMinutes.TabIndex = 1;
      txtMinutes.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      //
      // cboDirection
      //
      cboDirection.BackColor = System.Drawing.SystemColors.Window;
      cboDirection.Caption = "";
      cboDirection.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
      cboDirection.IsMandatory = false;
      cboDirection.Location = new System.Drawing.Point(80, 0);
      cboDirection.Name = "cboDirection";
      cboDirection.ReadOnly = false;
      cboDirection.SelectedValue = -1;
      cboDirection.Size = new System.Drawing.Size(32, 20);
      cboDirection.TabIndex = 2;
      //
      // Position
      //
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.Controls.Add(txtDegrees);
      this.Controls.Add(txtMinutes);
      this.Controls.Add(cboDirection);
      this.Controls.Add(lblMinutes);
      this.Controls.Add(lblDegrees);
      this.Name = "Position";
      this.Size = new System.Drawing.Size((8 * 4) + 40 + 32, 20);
      this.BackColor = System.Drawing.Color.White;
      this.Resize += new System.EventHandler(this.Position_Resize);
      this.ResumeLayout(false);
    }
    #endregion
    
    public Position()
    {
      InitializeComponent();
    }

    public PositionComponent Mode
    {
      get 
      { 
        return _mode; 
      }
      set 
      { 
         // Setting Mode also replaces any caption set earlier with the enum name, so a custom
         // Caption has to be set after Mode.
         _mode = value;
         _caption = _mode.ToString();

         txtDegrees.Caption = _mode.ToString() + " degrees";
         txtMinutes.Caption = _mode.ToString() + " minutes";
         cboDirection.Caption = _mode.ToString() + " direction";
         
         // Latitude allows up to 90 in two characters and longitude up to 180 in three, replacing
         // the designer's 180 and 10.
         if (_mode == PositionComponent.Latitude)
         {
           txtDegrees.MaxNumericValue = 90;
           txtDegrees.MaxLength = 2;
         }
         else
         {
           txtDegrees.MaxNumericValue = 180;
           txtDegrees.MaxLength = 3;
         }
   
         // Clearing first stops repeated Mode sets from adding more items; in both branches the
         // second item (index 1) is the negative hemisphere, S or W, which Value uses for the
         // sign.
         cboDirection.Items.Clear();
         if (_mode == PositionComponent.Latitude)
         {
           // nothing longer than north or south of course
           ComboItem item1, item2;
           item1 = new Brarira.Windows.Forms.ComboItem(1, "N");
           item2 = new Brarira.Windows.Forms.ComboItem(2, "S");
           cboDirection.Items.Add(item1);
           cboDirection.Items.Add(item2);
         }
         else
         {
           // nothing longer than east or west of course
           ComboItem item1, item2;
           item1 = new Brarira.Windows.Forms.ComboItem(1, "E");
           item2 = new Brarira.Windows.Forms.ComboItem(2, "W");
           cboDirection.Items.Add(item1);
           cboDirection.Items.Add(item2);
         }
      }
    }

    public bool ReadOnly
    {
      // Only the degrees box is read, because the setter always sets all three fields to the same
      // value.
      get { return txtDegrees.ReadOnly; }
      set 
      { 
        txtDegrees.ReadOnly = value; 
        txtMinutes.ReadOnly = value;
        cboDirection.ReadOnly = value;
      }
    }
    
    public bool IsMandatory
    {
      get { return txtDegrees.IsMandatory; }
      set 
      { 
        txtDegrees.IsMandatory = value;
        txtMinutes.IsMandatory = value;
        cboDirection.IsMandatory = value;
      }
    }
    
    public bool IsNull
    {
      get 
      { 
        // The position counts as empty when any one part is missing, even if the other two are
        // filled.
        return 
          txtDegrees.Text == "" || 
          txtMinutes.Text == "" ||
          cboDirection.SelectedIndex == -1;
      }
    }
    
    public string Caption
    {
      get { return _caption; }
      set 
      { 
        // Unlike Mode, this changes only the captions and leaves the limits and direction items as
        // they are.
        _caption = value;
        txtDegrees.Caption = value + " degrees";
        txtMinutes.Caption = value + " minutes";
        cboDirection.Caption = value + " direction";
      }
    }

    public bool IsValid
    {
      get
      {
        // Only ApplicationException from Validate is turned into false; any other exception still
        // propagates.
        try
        {
          Validate();
          return true;
        }
        catch (ApplicationException)
        {
          return false;
        }
      }
    }
    public double Value
    {
      get
      {
        // Incomplete input returns 0, which looks the same as a real zero coordinate, so check
        // IsNull to tell them apart.
        if (txtDegrees.Text == "" || txtMinutes.Text == "" || cboDirection.SelectedIndex == -1)
          return 0;

        // For example, 12 and 30.000 with S selected gives 12 + 30/60 = 12.5, which is then
        // negated to -12.5.
        double value = double.Parse(txtDegrees.Text) + double.Parse(txtMinutes.Text)/60;
        
        if (cboDirection.SelectedIndex == 1)
          value = value * -1;
        
        return value;
      }

      set
      {
        int degrees;

        // The setter reverses the getter: -12.5 gives 12 degrees and (12.5 - 12) * 60 = 30, shown
        // as "30.000" by the "n3" format.
        degrees = (int)Math.Floor(Math.Abs(value));
        txtDegrees.Text = degrees.ToString();
        txtMinutes.Text = ((Math.Abs(value) - degrees) * 60).ToString("n3");
        // Zero or a positive value selects index 0, N or E, so Mode must have filled the items
        // before Value is set.
        if (value < 0)
          cboDirection.SelectedIndex = 1;
        else
          cboDirection.SelectedIndex = 0;
      }
    }

    public void Focus()
    {
      txtDegrees.Focus();
    }

    public void Clear()
    {
      txtDegrees.Text = "";
      txtMinutes.Text = "";
      // An index of -1 clears the direction, so IsNull becomes true.
      cboDirection.SelectedIndex = -1;
    }

    public void Validate()
    {
      // The fields are checked in tab order, so the first exception thrown stops the checks and
      // leaves the later fields unchecked.
      txtDegrees.Validate();
      txtMinutes.Validate();
      cboDirection.Validate();
    }

    /// <summary>
    /// Whenever the control is resized, it is set back to the combo's height and to the combo's
    /// right edge (80 + 32 = 112 pixels wide).
    /// </summary>
    private void Position_Resize(object sender, EventArgs e)
    {
      this.Height = cboDirection.Height;
      this.Width = cboDirection.Left + cboDirection.Width;
    }

  }

}
