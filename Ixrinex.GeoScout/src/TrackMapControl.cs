/*
 * Shows a small square map around the navigation target, with a header for bearing and distance
 * and a bottom panel for course. The constructor fixes two corner positions around
 * Program.NavigateTo and subscribes to the GPS Fix event. Resize turns the map area's size into a
 * pixels-per-degree scale, which LongitudeToPixels and LatitudeToPixels apply. Each fix is
 * marshalled by Gps_Fix onto the UI thread, where UpdateUI queues the position and redraws
 * everything into a new bitmap.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Ixrinex.GeoScout;
using Ixrinex.Gps;

public sealed class TrackMapControl : UserControl
{
    /// <summary>
    /// Recent fixes in arrival order, capped at 60 by UpdateUI. They are drawn as the track line.
    /// </summary>
    private Queue<Position> _queue;
    private IContainer components;
    private Panel distanceBearing;
    private Label headingLabel;
    private PictureBox _mapImage;
    private PictureBox headingPointer;
    private Position _nw;
    private Position _se;
    /// <summary>
    /// Result of Position.LatitudeDistance for the two corners. Latitude spans are divided by it
    /// before scaling, and zero means the corners are not set yet.
    /// </summary>
    private double _dLatToPixels;
    /// <summary>
    /// Pixels per degree of longitude, recomputed on every resize.
    /// </summary>
    private double _scale;
    private Panel panel2;
    private PictureBox directionPointer;
    private Label CourseLabel;

    public TrackMapControl()
    {
        this.InitializeComponent();
        this._queue = new Queue<Position>();
        // √0.0002 = 0.01·√2, the diagonal of a square with side 0.01 in the units NewPosition
        // takes. The two corners sit at that distance on opposite diagonals from the target, at
        // bearings 225 and 45.
        double distance = Math.Sqrt(0.0002);
        this._nw = Program.NavigateTo.NewPosition(225.0, distance);
        this._se = Program.NavigateTo.NewPosition(45.0, distance);
        this._dLatToPixels = Position.LatitudeDistance(this._nw, this._se);
        // Called directly because any Resize raised during InitializeComponent returned early
        // while _dLatToPixels was still zero.
        this.TrackMapControl_Resize(this, EventArgs.Empty);
        // The handler is removed in Dispose; a fix already in flight can still arrive after
        // disposal, and Gps_Fix absorbs that case.
        Program.Gps.Fix += new NmeaEventHandler(this.Gps_Fix);
    }

    private void TrackMapControl_Resize(object sender, EventArgs e)
    {
        if (this._dLatToPixels == 0.0)
        {
            return;
        }
        // The map fills the space between the header and bottom panels, including panel2's height
        // while it is hidden. It is then made square and centred on its longer side. For example,
        // 240×311 becomes 240×240 with Top moved down by 35.
        this._mapImage.Bounds = new Rectangle(0, this.distanceBearing.Height, base.Width, (base.Height - this.distanceBearing.Height) - this.panel2.Height);
        if (this._mapImage.Height > this._mapImage.Width)
        {
            this._mapImage.Top += (this._mapImage.Height - this._mapImage.Width) / 2;
            this._mapImage.Height = this._mapImage.Width;
        }
        else if (this._mapImage.Width > this._mapImage.Height)
        {
            this._mapImage.Left += (this._mapImage.Width - this._mapImage.Height) / 2;
            this._mapImage.Width = this._mapImage.Height;
        }
        // Uses the smaller of the horizontal and vertical scales, so both the longitude span and
        // the adjusted latitude span fit inside the square.
        this._scale = ((double) this._mapImage.Width) / (this._se.Longitude - this._nw.Longitude);
        if ((((double) this._mapImage.Height) / (((this._se.Latitude - this._nw.Latitude) / this._dLatToPixels))) < this._scale)
        {
            this._scale = ((double) this._mapImage.Height) / (((this._se.Latitude - this._nw.Latitude) / this._dLatToPixels));
        }
    }

    private void Gps_Fix(object sender, NmeaEventArgs e)
    {
        try
        {
            // The Fix event is handled through Invoke, so UpdateUI runs on the control's UI thread
            // and this call waits until it finishes. A fix arriving after disposal raises
            // ObjectDisposedException, which is ignored.
            base.Invoke(new EventHandler(this.UpdateUI));
        }
        catch (ObjectDisposedException)
        {
        }
    }

    private double LongitudeToPixels(double decimalDegrees)
    {
        // X grows eastward from the _nw longitude, which maps to pixel 0.
        return ((decimalDegrees - this._nw.Longitude) * this._scale);
    }

    private double LatitudeToPixels(double decimalDegrees)
    {
        // Y is 0 at the _se latitude and grows as latitude decreases.
        return (((this._se.Latitude - decimalDegrees) / this._dLatToPixels) * this._scale);
    }

    private void UpdateUI(object sender, EventArgs e)
    {
        this._queue.Enqueue(Program.Gps.Position);
        // The 61st fix drops the oldest, so the track covers at most the last 60 fixes.
        if (this._queue.Count > 60)
        {
            this._queue.Dequeue();
        }
        int bearing = Position.Bearing(Program.Gps.Position, Program.NavigateTo);
        // The pointer images of the previous fix are disposed once they are replaced.
        Image previousHeading = this.headingPointer.Image;
        // A bearing of 0 uses the pointer image unrotated. Any other bearing rotates a fresh copy
        // by 360 − bearing, so a bearing of 90 rotates by 270.
        if (bearing == 0)
        {
            this.headingPointer.Image = Brarira.Framework.CE.Program.GetResourceImage(StringResources.LookupString(-6713991));
        }
        else
        {
            using (Bitmap pointer = Brarira.Framework.CE.Program.GetResourceImage(StringResources.LookupString(-6713991)))
                this.headingPointer.Image = BmpRotate.Rotate(pointer, 360 - bearing);
        }
        if (previousHeading != null)
        {
            previousHeading.Dispose();
        }
        // At zero speed the course panel is hidden and its pointer image is left as it was.
        if (Program.Gps.SpeedOverGround == 0.0)
        {
            this.panel2.Visible = false;
        }
        else
        {
            Image previousDirection = this.directionPointer.Image;
            using (Bitmap pointer = Brarira.Framework.CE.Program.GetResourceImage(StringResources.LookupString(-6713991)))
                this.directionPointer.Image = BmpRotate.Rotate(pointer, (360 - (int) Program.Gps.CourseMadeGood) % 360);
            if (previousDirection != null)
            {
                previousDirection.Dispose();
            }
            // The whole-degree course is padded with zeros to at least three characters.
            this.CourseLabel.Text = StringResources.LookupString(-6688149) + ((int) Program.Gps.CourseMadeGood).ToString(StringResources.LookupString(-6711311)).PadLeft(3, '0') + StringResources.LookupString(-6688156);
            this.panel2.Visible = true;
        }
        // The 1.15078 and 1.852 factors below are the nautical-mile-to-statute-mile and
        // nautical-mile-to-kilometre ratios. Any other unit keeps the value and
        // Program.DistanceUnitSymbol unchanged.
        double distance = Position.Distance(Program.Gps.Position, Program.NavigateTo);
        string distanceUnitSymbol = Program.DistanceUnitSymbol;
        switch (Settings.DistanceUnits)
        {
            case DistanceUnit.MilesYards:
            case DistanceUnit.MilesFeet:
                distance *= 1.15078;
                // Below one mile the value becomes yards, or feet (×3). For example, 0.5 nmi is
                // 0.57539 mi, which is about 1012.7 yd or 3038 ft.
                if (distance < 1.0)
                {
                    distance *= 1759.9976;
                    if (Settings.DistanceUnits == DistanceUnit.MilesYards)
                    {
                        distanceUnitSymbol = StringResources.LookupString(-6713925);
                    }
                    else
                    {
                        distance *= 3.0;
                        distanceUnitSymbol = StringResources.LookupString(-6713931);
                    }
                }
                break;

            case DistanceUnit.Kilometres:
                distance *= 1.852;
                // Below one kilometre the value becomes metres. For example, 0.3 nmi is 0.5556 km,
                // which is 555.6 m.
                if (distance < 1.0)
                {
                    distance *= 1000.0;
                    distanceUnitSymbol = StringResources.LookupString(-6713917);
                }
                break;
        }
        this.headingLabel.Text = StringResources.LookupString(-6688164) + bearing.ToString(StringResources.LookupString(-6711311)).PadLeft(3, '0') + StringResources.LookupString(-6688184) + distance.ToString(StringResources.LookupString(-6713940)) + StringResources.LookupString(-6712272) + distanceUnitSymbol;
        Bitmap image = new Bitmap(this._mapImage.Width, this._mapImage.Height);
        Graphics graphics = Graphics.FromImage(image);
        using (SolidBrush background = new SolidBrush(Color.White))
        {
            graphics.FillRectangle(background, 0, 0, this._mapImage.Width, this._mapImage.Height);
        }
        Bitmap mapPoint = null;
        // A cache-type icon is used only when the target is the same object as the cache's
        // position. Any other target gets the generic icon.
        if (!object.ReferenceEquals(Program.NavigateTo, Program.Cache.Position))
        {
            mapPoint = Program.AutoScaleImage(Brarira.Framework.CE.Program.GetResourceImage(StringResources.LookupString(-6688200)));
        }
        else
        {
            mapPoint = Program.AutoScaleImage(Brarira.Framework.CE.Program.GetResourceImage(StringResources.LookupString(-6705318) + Program.Cache.Type.ToString().ToLower() + StringResources.LookupString(-6688211)));
        }
        // Subtracting half the icon size centres the icon on the target.
        int x = (int) (this.LongitudeToPixels(Program.NavigateTo.Longitude) - (mapPoint.Width / 2));
        int y = (int) (this.LatitudeToPixels(Program.NavigateTo.Latitude) - (mapPoint.Height / 2));
        graphics.DrawImage(mapPoint, x, y);
        Position previousFix = null;
        Pen pen = new Pen(Settings.TrackColor, 3f);
        // Draws one 3-pixel segment between each pair of consecutive queued fixes. The first fix
        // has no predecessor and starts the line.
        foreach (Position fix in this._queue)
        {
            if (previousFix != null)
            {
                graphics.DrawLine(pen, Convert.ToInt32(this.LongitudeToPixels(previousFix.Longitude)), Convert.ToInt32(this.LatitudeToPixels(previousFix.Latitude)), Convert.ToInt32(this.LongitudeToPixels(fix.Longitude)), Convert.ToInt32(this.LatitudeToPixels(fix.Latitude)));
            }
            previousFix = fix;
        }
        pen.Dispose();
        // The current position is a black 5×5 square whose corner is 3 pixels up and left of the
        // fix.
        x = ((int) this.LongitudeToPixels(Program.Gps.Position.Longitude)) - 3;
        y = ((int) this.LatitudeToPixels(Program.Gps.Position.Latitude)) - 3;
        using (SolidBrush marker = new SolidBrush(Color.Black))
        {
            graphics.FillRectangle(marker, x, y, 5, 5);
        }
        graphics.Dispose();
        // The new bitmap is assigned before the old one is disposed, so the PictureBox never holds
        // a disposed image.
        Image previous = this._mapImage.Image;
        this._mapImage.Image = image;
        if (previous != null)
        {
            previous.Dispose();
        }
        Application.DoEvents();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // Removing a new delegate for the same instance and method detaches the subscription
            // made in the constructor.
            Program.Gps.Fix -= new NmeaEventHandler(this.Gps_Fix);
        }
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Lays out the controls at a base width of 240 pixels. The Resize handler is attached after
    /// the sizes are set.
    /// </summary>
    private void InitializeComponent()
    {
        this.distanceBearing = new Panel();
        this.headingPointer = new PictureBox();
        this.headingLabel = new Label();
        this._mapImage = new PictureBox();
        this.panel2 = new Panel();
        this.directionPointer = new PictureBox();
        this.CourseLabel = new Label();
        this.distanceBearing.SuspendLayout();
        this.panel2.SuspendLayout();
        base.SuspendLayout();
        this.distanceBearing.Controls.Add(this.headingPointer);
        this.distanceBearing.Controls.Add(this.headingLabel);
        this.distanceBearing.Dock = DockStyle.Top;
        this.distanceBearing.Location = new Point(0, 0);
        this.distanceBearing.Name = StringResources.LookupString(-6688228);
        this.distanceBearing.Size = new Size(240, 0x1c);
        this.headingPointer.Location = new Point(4, 4);
        this.headingPointer.Name = StringResources.LookupString(-6706265);
        this.headingPointer.Size = new Size(0x10, 0x10);
        this.headingPointer.SizeMode = PictureBoxSizeMode.StretchImage;
        this.headingLabel.Font = new Font(StringResources.LookupString(-6709507), 12f, FontStyle.Bold);
        this.headingLabel.Location = new Point(30, 4);
        this.headingLabel.Name = StringResources.LookupString(-6688255);
        this.headingLabel.Size = new Size(0xcf, 20);
        this.headingLabel.Text = StringResources.LookupString(-6687758);
        this._mapImage.Location = new Point(0, 0x1c);
        this._mapImage.Name = StringResources.LookupString(-6687774);
        this._mapImage.Size = new Size(240, 0xfe);
        this.panel2.Controls.Add(this.directionPointer);
        this.panel2.Controls.Add(this.CourseLabel);
        this.panel2.Dock = DockStyle.Bottom;
        this.panel2.Location = new Point(0, 0x153);
        this.panel2.Name = StringResources.LookupString(-6687788);
        this.panel2.Size = new Size(240, 0x1c);
        this.panel2.Visible = false;
        this.directionPointer.Location = new Point(4, 4);
        this.directionPointer.Name = StringResources.LookupString(-6687801);
        this.directionPointer.Size = new Size(20, 20);
        this.CourseLabel.Font = new Font(StringResources.LookupString(-6709507), 12f, FontStyle.Bold);
        this.CourseLabel.Location = new Point(30, 4);
        this.CourseLabel.Name = StringResources.LookupString(-6687818);
        this.CourseLabel.Size = new Size(0xcf, 20);
        this.CourseLabel.Text = StringResources.LookupString(-6707582);
        base.AutoScaleDimensions = new SizeF(96f, 96f);
        base.AutoScaleMode = AutoScaleMode.Dpi;
        this.BackColor = Color.White;
        base.Controls.Add(this.panel2);
        base.Controls.Add(this._mapImage);
        base.Controls.Add(this.distanceBearing);
        base.Name = StringResources.LookupString(-6687847);
        base.Size = new Size(240, 0x16f);
        base.Resize += new EventHandler(this.TrackMapControl_Resize);
        this.distanceBearing.ResumeLayout(false);
        this.panel2.ResumeLayout(false);
        base.ResumeLayout(false);
    }
}
