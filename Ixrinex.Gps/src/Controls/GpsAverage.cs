/*
 * Averages the latitude and longitude of each fix with status OK from an Nmea receiver, and shows
 * the count and the mean in three labels. The Gps setter moves the Fix handler to the new receiver
 * and clears the sums. Gps_Fix adds to the sums on the receiver's thread and posts ShowAverage to
 * the UI thread, and Position divides them. The count and both sums change only under lock(this),
 * so Position always divides a count by the sums of that same set of fixes.
 */
namespace Ixrinex.Gps.Controls
{
  using System;
  using System.Drawing;
  using System.Windows.Forms;

  /// <summary>
  /// Averages the positions of the fixes a receiver reports, for a more accurate position than
  /// any single fix. Only fixes with a valid status count; Restart begins a new average.
  /// </summary>
  public class GpsAverage : System.Windows.Forms.UserControl
  {
    private System.Windows.Forms.Label lblFixes;
    private System.Windows.Forms.Label lblLatitude;
    private System.Windows.Forms.Label lblLongitude;
    private System.Windows.Forms.Button btnRestart;

    private Nmea _gps;
    private int _count;
    private double _latitudeSum;
    private double _longitudeSum;

    public GpsAverage()
    {
      InitializeComponent();
      // With no fixes yet this shows "Fixes: 0" and leaves both position labels empty.
      ShowAverage();
    }

    /// <summary>
    /// The receiver whose fixes are averaged. Setting it starts a new average.
    /// </summary>
    public Nmea Gps
    {
      set
      {
        if (_gps != null)
          _gps.Fix -= new NmeaEventHandler(Gps_Fix);
        _gps = value;
        // The old receiver is unhooked first, so none of its fixes can land after the sums are
        // cleared.
        Restart();
        if (_gps != null)
          _gps.Fix += new NmeaEventHandler(Gps_Fix);
      }
    }

    /// <summary>
    /// The average of the fixes so far, or null before the first fix.
    /// </summary>
    public Ixrinex.Gps.Position Position
    {
      get
      {
        lock (this)
        {
          if (_count == 0)
            return null;
          // Example: fixes at latitude 51.0 and 51.2 sum to 102.2 over a count of 2, giving 51.1.
          return new Ixrinex.Gps.Position(_latitudeSum / _count, _longitudeSum / _count);
        }
      }
    }

    private void Restart()
    {
      lock (this)
      {
        _count = 0;
        _latitudeSum = 0;
        _longitudeSum = 0;
      }
      ShowAverage();
    }

    /// <summary>
    /// Runs on the receiver's reader thread, so the display is updated on the UI thread.
    /// </summary>
    private void Gps_Fix(object sender, NmeaEventArgs e)
    {
      Nmea gps = (Nmea)sender;
      if (gps.Status != ReceiverStatus.OK)
        return;

      lock (this)
      {
        _count++;
        _latitudeSum += gps.Latitude;
        _longitudeSum += gps.Longitude;
      }

      // BeginInvoke needs a window handle. Before one exists the fix is still counted and appears
      // at the next ShowAverage.
      if (IsHandleCreated)
        BeginInvoke(new MethodInvoker(ShowAverage));
    }

    private void ShowAverage()
    {
      Ixrinex.Gps.Position average = Position;
      lblFixes.Text = "Fixes: " + _count;
      lblLatitude.Text = average == null ? string.Empty : average.LatitudeString();
      lblLongitude.Text = average == null ? string.Empty : average.LongitudeString();
    }

    private void btnRestart_Click(object sender, EventArgs e)
    {
      Restart();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && _gps != null)
        _gps.Fix -= new NmeaEventHandler(Gps_Fix);
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.lblFixes = new System.Windows.Forms.Label();
      this.lblLatitude = new System.Windows.Forms.Label();
      this.lblLongitude = new System.Windows.Forms.Label();
      this.btnRestart = new System.Windows.Forms.Button();
      this.SuspendLayout();
      //
      // lblFixes
      //
      this.lblFixes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
      this.lblFixes.Location = new System.Drawing.Point(0, 4);
      this.lblFixes.Size = new System.Drawing.Size(140, 16);
      //
      // lblLatitude
      //
      this.lblLatitude.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
      this.lblLatitude.Location = new System.Drawing.Point(0, 28);
      this.lblLatitude.Size = new System.Drawing.Size(140, 20);
      //
      // lblLongitude
      //
      this.lblLongitude.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
      this.lblLongitude.Location = new System.Drawing.Point(0, 52);
      this.lblLongitude.Size = new System.Drawing.Size(140, 20);
      //
      // btnRestart
      //
      this.btnRestart.Location = new System.Drawing.Point(0, 84);
      this.btnRestart.Size = new System.Drawing.Size(72, 20);
      this.btnRestart.Text = "Restart";
      this.btnRestart.Click += new System.EventHandler(this.btnRestart_Click);
      //
      // GpsAverage
      //
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.BackColor = System.Drawing.Color.White;
      this.Controls.Add(this.lblFixes);
      this.Controls.Add(this.lblLatitude);
      this.Controls.Add(this.lblLongitude);
      this.Controls.Add(this.btnRestart);
      this.Name = "GpsAverage";
      this.Size = new System.Drawing.Size(150, 150);
      this.ResumeLayout(false);
    }
  }
}
