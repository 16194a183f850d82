/*
 * Joins a latitude and a longitude Position control into one editor for an Ixrinex.Gps.Position,
 * with two picture boxes used as buttons. The convert button opens a conversion dialog and writes
 * back what it returns. The refresh button, hidden until AllowRefresh is set, raises the Refresh
 * event for the host to handle. The button bitmaps are embedded resources that are swapped on
 * enabled, disabled and pressed states. OnResize and LoadImage scale the layout using the ratio of
 * AutoScaleDimensions to 96 DPI.
 */
namespace Ixrinex.Gps.Controls
{
  using System;
  using System.Drawing;
  using System.IO;
  using System.Reflection;
  using System.Windows.Forms;
  using Brarira.Windows.Forms;
  using Ixrinex.Gps;
  using Ixrinex.Gps.Forms;

  public class Position2 : System.Windows.Forms.UserControl
  {
    /// <summary>
    /// Backing delegate for Refresh; the add and remove accessors are synchronized, and
    /// btnRefresh_Click invokes it.
    /// </summary>
    private System.EventHandler refreshHandler;
    private System.ComponentModel.IContainer components;
    
    private Position posLatitude;
    private System.Windows.Forms.Label lblLatitude;
    private System.Windows.Forms.Label lblLongitude;
    private Position posLongitude;
    private System.Windows.Forms.PictureBox btnConvert;
    private System.Windows.Forms.PictureBox btnRefresh;

    public event System.EventHandler Refresh
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add { refreshHandler += value; }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove { refreshHandler -= value; }
    }

    public Position2()
    {
      InitializeComponent();
      // This runs after InitializeComponent because the picture boxes must already exist; the
      // Enabled state picks the enabled or disabled images.
      LoadImage(btnConvert, Enabled? "cogs_enabled.bmp": "cogs_disabled.bmp");
      LoadImage(btnRefresh, Enabled? "refresh_enabled.bmp": "refresh_disabled.bmp");
    }

    public bool ReadOnly
    {
      get 
      { 
        // Only the latitude control is read, because the setter always sets both to the same
        // value.
        return posLatitude.ReadOnly; 
      }
      set 
      { 
        posLatitude.ReadOnly = value; 
        posLongitude.ReadOnly = value;
      }
    }
    
    public bool IsMandatory
    {
      get 
      { 
        return posLatitude.IsMandatory; 
      }
      set 
      { 
        posLatitude.IsMandatory = value;
        posLongitude.IsMandatory = value;
      }
    }
    
    public bool IsNull
    {
      get 
      { 
        // The position is empty if either coordinate is incomplete.
        return posLatitude.IsNull || posLongitude.IsNull;
      }
    }
    
    public string LatitudeCaption
    {
      get 
      { 
        return posLatitude.Caption; 
      }
      set 
      { 
        posLatitude.Caption = value;
      }
    }

    public string LongitudeCaption
    {
      get 
      { 
        return posLongitude.Caption; 
      }
      set 
      { 
        posLongitude.Caption = value;
      }
    }

    public bool IsValid
    {
      get
      {
        // Only ApplicationException means invalid; other exceptions from the inner Validate calls
        // still propagate.
        try
        {
          Validate();
          return true;
        }
        catch(ApplicationException)
        {
          return false;
        }
      }
    }

    public Ixrinex.Gps.Position Value
    {
      get
      {
        // Both parts reading 0 gives null; this covers an incomplete entry, since Position.Value
        // returns 0 when any field is empty, as well as a real 0,0.
        if (posLatitude.Value == 0 && posLongitude.Value == 0)
          return null;
        else
          return new Ixrinex.Gps.Position(posLatitude.Value, posLongitude.Value);
      }
      set
      {
        // The value is dereferenced without a check, so assigning null throws
        // NullReferenceException.
        posLatitude.Value = value.Latitude;
        posLongitude.Value = value.Longitude;
      }
    }

    public double Latitude
    {
      get
      {
        return posLatitude.Value;
      }
      set
      {
        posLatitude.Value = value;
      }
    }

    public double Longitude
    {
      get
      {
        return posLongitude.Value;
      }
      set
      {
        posLongitude.Value = value;
      }
    }

    public Ixrinex.Gps.Position Position
    {
      get
      {
        // Unlike Value, this always builds a Position, even for 0,0 or incomplete input.
        return new Ixrinex.Gps.Position(posLatitude.Value, posLongitude.Value);
      }
      set
      {
        posLatitude.Value = value.Latitude;
        posLongitude.Value = value.Longitude;
      }
    }
    
    public bool AllowConvert
    {
      get { return btnConvert.Visible; }
      set { btnConvert.Visible = value; }
    }
    
    public bool AllowRefresh
    {
      get { return btnRefresh.Visible; }
      set { btnRefresh.Visible = value; }
    }
    
    public void Focus()
    {
      posLatitude.Focus();
    }

    public void Clear()
    {
      posLatitude.Clear();
      posLongitude.Clear();
    }

    public void Validate()
    {
      posLatitude.Validate();
      posLongitude.Validate();
    }

    protected override void OnResize(EventArgs e)
    {
      // Sizes scale with AutoScaleDimensions.Width / 96; at 192 the height becomes 88 and the
      // convert button 40 by 40.
      Height = (int)(44 * (AutoScaleDimensions.Width / 96));
      
      btnConvert.Size = new System.Drawing.Size((int)(20 * (AutoScaleDimensions.Width / 96)), (int)(20 * (AutoScaleDimensions.Width / 96)));
      // The convert button is pinned to the right edge, and both coordinate controls sit 4 pixels
      // to its left, aligned with each other.
      btnConvert.Left = Width - btnConvert.Width;
      
      posLatitude.Left = btnConvert.Left - posLatitude.Width - 4;
      posLongitude.Left = posLatitude.Left;
    }

    protected override void OnEnabledChanged(EventArgs e)
    {
      // The images are swapped before the base call, so handlers of EnabledChanged already see the
      // new images.
      LoadImage(btnConvert, Enabled? "cogs_enabled.bmp": "cogs_disabled.bmp");
      LoadImage(btnRefresh, Enabled? "refresh_enabled.bmp": "refresh_disabled.bmp");
      base.OnEnabledChanged(e);
    }

    private void btnConvert_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      if (Enabled)
      {
        LoadImage(btnConvert, "cogs_pressed.bmp");
      }
      
      // Passes the picture box's mouse event on as this control's own MouseDown, with coordinates
      // relative to the picture box.
      base.OnMouseDown(e);
    }

  private void btnConvert_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
  {
      if (Enabled)
      {
        LoadImage(btnConvert, "cogs_enabled.bmp");
        // The refresh image is also reset here, so both buttons go back to their enabled images.
        LoadImage(btnRefresh, "refresh_enabled.bmp");
      }
        
      base.OnMouseUp(e);
    }

    private void btnConvert_Click(object sender, System.EventArgs e)
    {
      using (Ixrinex.Gps.Forms.Convert convertForm = new Ixrinex.Gps.Forms.Convert())
      {
        // The dialog is given the current position only when the input passes validation;
        // otherwise it gets null.
        convertForm.ShowDialog(IsValid?Value: null);

        // The result is written back only when the control is editable and the dialog produced a
        // position.
        if (!ReadOnly && convertForm.Position != null)
          Value = convertForm.Position;      
      }
    }

  private void btnRefresh_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      if (Enabled)
      {
        LoadImage(btnRefresh, "refresh_pressed.bmp");
      }
        
      base.OnMouseDown(e);
    }

    private void btnRefresh_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
  {
      if (Enabled)
      {
        LoadImage(btnRefresh, "refresh_enabled.bmp");
      }
        
      base.OnMouseUp(e);
    }

    private void btnRefresh_Click(object sender, System.EventArgs e)
    {
      // The check for null avoids invoking an event that has no subscribers.
      if (refreshHandler != null)
        refreshHandler(this, EventArgs.Empty);
    }

    private void LoadImage(PictureBox pic, string imageName)
    {
      // At 192 DPI the picture box is enlarged to 40 by 40 before the image is loaded.
      if (AutoScaleDimensions.Width == 192)
      {
        pic.Size = new Size(40,40);
      }

      if (imageName != string.Empty)
      {
        try
        {
          // the root must be the default namespace of the project
          string assemblyPath = "Ixrinex.Gps.Images.";
          // The resource name is the namespace prefix plus the file name; a missing resource gives
          // a null stream, so the Bitmap constructor throws.
          Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(assemblyPath + imageName);
          pic.Image = new Bitmap(stream);
        }
        catch
        {
        }
      }
    }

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
      this.lblLatitude = new System.Windows.Forms.Label();
      this.lblLongitude = new System.Windows.Forms.Label();
      this.btnConvert = new System.Windows.Forms.PictureBox();
      this.posLongitude = new Position();
      this.posLatitude = new Position();
      this.btnRefresh = new System.Windows.Forms.PictureBox();
      this.SuspendLayout();
      //
      // lblLatitude
      //
      this.lblLatitude.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
      this.lblLatitude.Location = new System.Drawing.Point(0, 4);
      this.lblLatitude.Name = "lblLatitude";
      this.lblLatitude.Size = new System.Drawing.Size(60, 16);
      this.lblLatitude.Text = "Latitude:";
      //
      // lblLongitude
      //
      this.lblLongitude.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
      this.lblLongitude.Location = new System.Drawing.Point(0, 28);
      this.lblLongitude.Name = "lblLongitude";
      this.lblLongitude.Size = new System.Drawing.Size(60, 16);
      this.lblLongitude.Text = "Longitude:";
      //
      // btnConvert
      //
      this.btnConvert.Location = new System.Drawing.Point(176, 0);
      this.btnConvert.Name = "btnConvert";
      this.btnConvert.Size = new System.Drawing.Size(20, 20);
      this.btnConvert.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.btnConvert.Click += new System.EventHandler(this.btnConvert_Click);
      this.btnConvert.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnConvert_MouseDown);
      this.btnConvert.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnConvert_MouseUp);
      //
      // posLongitude
      //
      this.posLongitude.BackColor = System.Drawing.Color.White;
      this.posLongitude.Caption = "Longitude";
      this.posLongitude.IsMandatory = false;
      this.posLongitude.Location = new System.Drawing.Point(60, 24);
      this.posLongitude.Mode = PositionComponent.Longitude;
      this.posLongitude.Name = "posLongitude";
      this.posLongitude.ReadOnly = false;
      this.posLongitude.Size = new System.Drawing.Size(112, 20);
      this.posLongitude.TabIndex = 1;
      this.posLongitude.Value = 0;
      //
      // posLatitude
      //
      this.posLatitude.BackColor = System.Drawing.Color.White;
      this.posLatitude.Caption = "Latitude";
      this.posLatitude.IsMandatory = false;
      this.posLatitude.Location = new System.Drawing.Point(60, 0);
      this.posLatitude.Mode = PositionComponent.Latitude;
      this.posLatitude.Name = "posLatitude";
      this.posLatitude.ReadOnly = false;
      this.posLatitude.Size = new System.Drawing.Size(112, 20);
      this.posLatitude.TabIndex = 0;
      this.posLatitude.Value = 0;
      //
      // btnRefresh
      //
      this.btnRefresh.Location = new System.Drawing.Point(176, 24);
      this.btnRefresh.Name = "btnRefresh";
      this.btnRefresh.Size = new System.Drawing.Size(20, 20);
      this.btnRefresh.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.btnRefresh.Visible = false;
      this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
      this.btnRefresh.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnRefresh_MouseDown);
      this.btnRefresh.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnRefresh_MouseUp);
      //
      // Position2
      //
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.BackColor = System.Drawing.Color.White;
      this.Controls.Add(this.btnRefresh);
      this.Controls.Add(this.btnConvert);
      this.Controls.Add(this.lblLongitude);
      this.Controls.Add(this.posLongitude);
      this.Controls.Add(this.lblLatitude);
      this.Controls.Add(this.posLatitude);
      this.Name = "Position2";
      this.Size = new System.Drawing.Size(196, 44);
      this.ResumeLayout(false);
    }
    #endregion
  }
}
