/*
 * A Windows Forms control that shows a chart image scaled to a zoom level inside a picture box,
 * which the two scroll bars slide under the control, and converts between bitmap pixels and
 * latitude/longitude. DrawImage rebuilds the bitmap from the chart's image, sets the
 * pixels-per-degree ratio, paints the degree grid and paints whichever of ports, waypoints and
 * tidal diamonds are checked in the Show menu. The public FillRectangle, DrawLine and DrawString
 * methods paint straight onto that bitmap, so they need DrawImage to have run, and every later
 * DrawImage wipes what they drew. Clicks on the picture become a Position that is either raised
 * through Click or looked up and shown in a message box. A blinking orange marker and an orange
 * track line show the current position, and the scroll handlers keep the marker in place.
 */
namespace Ixrinex.NavStation.Controls
{
    using System;
    using Brarira.Framework;

    public class ChartImage : System.Windows.Forms.Control
    {

        #region Private Fields (11) 

        /// <summary>
        /// Source image, bounds and point lists for drawing; null means no chart, which Reset, the
        /// click handler and the menu handlers check before drawing.
        /// </summary>
        private Ixrinex.NavStation.Chart _chart;

        private Ixrinex.NavStation.PassagePlan _plan;

        /// <summary>
        /// Pixels per degree of longitude, set by DrawImage; the latitude conversions first divide
        /// degrees by the chart's LatitudeRatio and then use this same factor, and it stays 0 until
        /// the first DrawImage.
        /// </summary>
        private double _screenRatio;
        /// <summary>
        /// Scale applied to the chart image, taken from the checked zoom menu item; 1 matches the
        /// 100% item that starts checked.
        /// </summary>
        private double _zoomLevel = 1;

        /// <summary>
        /// Last position passed to ShowCurrentPosition; the start of the next track segment and the
        /// point the scroll handlers reposition the marker to. Null means no marker is being
        /// tracked.
        /// </summary>
        private Ixrinex.Gps.Position _lastPosition;

        private System.Windows.Forms.PictureBox picChart;
        private System.Windows.Forms.PictureBox picCurrentPosition;
        private System.Windows.Forms.Timer timCurrentPosition;
        private System.Windows.Forms.VScrollBar vsChart;
        private System.Windows.Forms.HScrollBar hsChart;

        private System.Windows.Forms.ContextMenu mnuZoom;
        private System.Windows.Forms.MenuItem mnuZoom150;
        private System.Windows.Forms.MenuItem mnuZoom125;
        private System.Windows.Forms.MenuItem mnuZoom100;
        private System.Windows.Forms.MenuItem mnuZoom75;
        private System.Windows.Forms.MenuItem mnuZoom50;
        private System.Windows.Forms.ContextMenu mnuShow;
        private System.Windows.Forms.MenuItem mnuShowPorts;
        private System.Windows.Forms.MenuItem mnuShowWaypoints;
        private System.Windows.Forms.MenuItem mnuShowDiamonds;

        /// <summary>
        /// Set true once DrawImage has built the scaled bitmap, false after Clear or when DrawImage
        /// catches an ApplicationException.
        /// </summary>
        private bool _isDrawn = false;

        /// <summary>
        /// Signature of the position-carrying Click event below.
        /// </summary>
        public delegate void ClickEventHandler(object sender, ClickEventArgs e);

        /// <summary>
        /// When any handler is attached, a mouse-up on the chart raises this with the clicked
        /// position instead of showing the built-in details box.
        /// </summary>
        public event ClickEventHandler Click;

        /// <summary>
        /// Raised after a menu choice rebuilds the bitmap, telling listeners that anything drawn on
        /// the earlier bitmap is gone; the Chart setter and Reset do not raise it.
        /// </summary>
        public event EventHandler Redraw;

        #endregion Private Fields 

        #region Constructors (1) 

        public ChartImage()
        {
            // Both builders must run first, since the lines below use the scroll bars and the
            // marker they create.
            InitializeComponent();
            InitializeNonDesigner();

            // Setting Size fires Resize, and _Resize, attached in InitializeComponent, lays the
            // scroll bars along the right and bottom edges.
            this.Size = new System.Drawing.Size(240, 268);

            // Each BringToFront puts that control on top, so the marker ends above the vertical
            // bar, the vertical bar above the horizontal one, and all three above the chart
            // picture.
            this.hsChart.BringToFront();
            this.vsChart.BringToFront();
            this.picCurrentPosition.BringToFront();
        }

        #endregion Constructors 

        #region Protected Methods (1) 

        /// <summary>
        /// Only passes through to the base class.
        /// </summary>
        protected override void Dispose(bool disposing) {
            base.Dispose(disposing);
        }

        #endregion Protected Methods 

        #region Private Methods (13) 

        /// <summary>
        /// Creates the chart picture, the 5-pixel marker, the one-second blink timer and the scroll
        /// bars, and wires their handlers; the 192 by 236 picture size holds only until DrawImage
        /// sizes it to the bitmap.
        /// </summary>
        private void InitializeComponent()
        {
            this.picChart = new System.Windows.Forms.PictureBox();
            this.picCurrentPosition = new System.Windows.Forms.PictureBox();
            this.timCurrentPosition = new System.Windows.Forms.Timer();
            this.vsChart = new System.Windows.Forms.VScrollBar();
            this.hsChart = new System.Windows.Forms.HScrollBar();
            // 
            // picChart
            // 
            this.picChart.Location = new System.Drawing.Point(0, 0);
            this.picChart.Size = new System.Drawing.Size(192, 236);
            this.picChart.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picChart_MouseUp);
            // 
            // picCurrentPosition
            // 
            this.picCurrentPosition.Location = new System.Drawing.Point(0, 0);
            this.picCurrentPosition.Size = new System.Drawing.Size(5, 5);
            this.picCurrentPosition.BackColor = System.Drawing.Color.Orange;
            this.picCurrentPosition.Visible = false;
            this.picCurrentPosition.Paint += new System.Windows.Forms.PaintEventHandler(this.picCurrentPosition_Paint);
            // 
            // timCurrentPosition
            // 
            this.timCurrentPosition.Interval = 1000;
            this.timCurrentPosition.Tick += new System.EventHandler(this.timCurrentPosition_Tick);
            // 
            // vsChart
            // 
            this.vsChart.Minimum = 0;
            this.vsChart.ValueChanged += new System.EventHandler(this.vsChart_ValueChanged);
            // 
            // hsChart
            // 
            this.hsChart.Minimum = 0;
            this.hsChart.ValueChanged += new System.EventHandler(this.hsChart_ValueChanged);
            // 
            // ChartImage
            // 
            this.Controls.Add(this.hsChart);
            this.Controls.Add(this.vsChart);
            this.Controls.Add(this.picChart);
            this.Controls.Add(this.picCurrentPosition);
            this.Text = "NavStation";
            this.Resize += new System.EventHandler(this._Resize);

        }

        /// <summary>
        /// Builds the zoom and show menus, which are not attached to this control here and reach
        /// the host through ZoomMenu and PointsMenu. Each zoom item's text must be a number
        /// followed by one character, because mnuZoom_Click parses it by dropping the last
        /// character. The show items start unchecked, so the first DrawImage paints only the grid.
        /// </summary>
        private void InitializeNonDesigner()
        {
            this.mnuZoom = new System.Windows.Forms.ContextMenu();
            this.mnuZoom150 = new System.Windows.Forms.MenuItem();
            this.mnuZoom125 = new System.Windows.Forms.MenuItem();
            this.mnuZoom100 = new System.Windows.Forms.MenuItem();
            this.mnuZoom75 = new System.Windows.Forms.MenuItem();
            this.mnuZoom50 = new System.Windows.Forms.MenuItem();

            this.mnuShow = new System.Windows.Forms.ContextMenu();
            this.mnuShowPorts = new System.Windows.Forms.MenuItem();
            this.mnuShowWaypoints = new System.Windows.Forms.MenuItem();
            this.mnuShowDiamonds = new System.Windows.Forms.MenuItem();

            this.mnuZoom.MenuItems.Add(this.mnuZoom150);
            this.mnuZoom.MenuItems.Add(this.mnuZoom125);
            this.mnuZoom.MenuItems.Add(this.mnuZoom100);
            this.mnuZoom.MenuItems.Add(this.mnuZoom75);
            this.mnuZoom.MenuItems.Add(this.mnuZoom50);

            this.mnuZoom150.Text = "150%";
            this.mnuZoom150.Click += new System.EventHandler(this.mnuZoom_Click);

            this.mnuZoom125.Text = "125%";
            this.mnuZoom125.Click += new System.EventHandler(this.mnuZoom_Click);

            this.mnuZoom100.Text = "100%";
            this.mnuZoom100.Checked = true;
            this.mnuZoom100.Click += new System.EventHandler(this.mnuZoom_Click);

            this.mnuZoom75.Text = "75%";
            this.mnuZoom75.Click += new System.EventHandler(this.mnuZoom_Click);

            this.mnuZoom50.Text = "50%";
            this.mnuZoom50.Click += new System.EventHandler(this.mnuZoom_Click);

            this.mnuShow.MenuItems.Add(this.mnuShowPorts);
            this.mnuShow.MenuItems.Add(this.mnuShowWaypoints);
            this.mnuShow.MenuItems.Add(this.mnuShowDiamonds);

            this.mnuShowPorts.Text = "Ports";
            this.mnuShowPorts.Click += new System.EventHandler(this.mnuShowPorts_Click);

            this.mnuShowWaypoints.Text = "Waypoints";
            this.mnuShowWaypoints.Click += new System.EventHandler(this.mnuShowWaypoints_Click);

            this.mnuShowDiamonds.Text = "Tidal streams";
            this.mnuShowDiamonds.Click += new System.EventHandler(this.mnuShowDiamonds_Click);
        }

        /// <summary>
        /// Inverse of LatitudeToY. Y is in bitmap pixels. With a maximum latitude of 51,
        /// LatitudeRatio 0.6 and a ratio of 100, Y = 50 gives 50 / 100 * 0.6 = 0.3 and (0.3 - 51) *
        /// -1 = 50.7.
        /// </summary>
        private double YToLatitude(int Y)
        {
            return ((Y / this._screenRatio * this._chart.LatitudeRatio) - this._chart.MaximumPosition.Latitude) * -1;
        }

        /// <summary>
        /// Inverse of LongitudeToX: with a ratio of 100 and a minimum longitude of -2, X = 150
        /// gives 1.5 - 2 = -0.5.
        /// </summary>
        private double XToLongitude(int X)
        {
            return (X / this._screenRatio) + this._chart.MinimumPosition.Longitude;
        }

        /// <summary>
        /// Pixels east of the chart's western edge; longitude -0.5 on a chart starting at -2 with a
        /// ratio of 100 gives 150.
        /// </summary>
        private double LongitudeToX(double longitude)
        {
            return (longitude - this._chart.MinimumPosition.Longitude) * this._screenRatio;
        }

        /// <summary>
        /// Pixels south of the chart's northern edge, measured in degrees divided by LatitudeRatio;
        /// 50.7 under a top of 51 with ratio 0.6 and factor 100 gives 50.
        /// </summary>
        private double LatitudeToY(double latitude)
        {
            return ((this._chart.MaximumPosition.Latitude - latitude) / this._chart.LatitudeRatio) * this._screenRatio;
        }

        /// <summary>
        /// Setting a chart with the same Id as the current one does nothing, so the bitmap and
        /// scroll position stay as they are. The value must not be null, because its Id is read and
        /// DrawImage reads its image; use Clear to drop the chart.
        /// </summary>
        public Ixrinex.NavStation.Chart Chart
        {
            get
            {
                return this._chart;
            }
            set
            {
                //Do nothing if chart is already selected
                if (this._chart != null && this._chart.Id == value.Id) {
                    return;
                }

                //Set chart
                this._chart = value;

                //Scroll to Top-Left
                this.vsChart.Value = 0;
                this.hsChart.Value = 0;

                //Draw map
                this.DrawImage();
            }
        }

        /// <summary>
        /// Only stored: ShowDiamonds and the zoom handler read it, and setting it does not redraw.
        /// </summary>
        public Ixrinex.NavStation.PassagePlan Plan
        {
            get
            {
                return this._plan;
            }
            set
            {
                this._plan = value;
            }
        }

        /// <summary>
        /// True when a chart bitmap has been built and not since cleared.
        /// </summary>
        public bool IsDrawn
        {
            get
            {
                return this._isDrawn;
            }
        }

        /// <summary>
        /// Show menu that toggles ports, waypoints and tidal streams, exposed so the host can place
        /// it.
        /// </summary>
        public System.Windows.Forms.ContextMenu PointsMenu
        {
            get
            {
                return this.mnuShow;
            }
        }

        /// <summary>
        /// Zoom menu, exposed so the host can place it.
        /// </summary>
        public System.Windows.Forms.ContextMenu ZoomMenu
        {
            get
            {
                return this.mnuZoom;
            }
        }

        /// <summary>
        /// Repaints only the chart picture, which is needed after painting into its bitmap, because
        /// painting into the Image does not repaint the picture box.
        /// </summary>
        public override void Refresh()
        {
            this.picChart.Refresh();
        }

        /// <summary>
        /// Forgets the chart and the track start. The bitmap stays on screen, and the marker and
        /// its timer are left alone; HideCurrentPosition stops those.
        /// </summary>
        public void Clear()
        {
            this._chart = null;
            this._isDrawn = false;
            this._lastPosition = null;
        }

        /// <summary>
        /// Paints a size-by-size square centred on the position, offset by size / 2 in integer
        /// division, so a size of 4 starts 2 pixels up and left. Needs a bitmap from DrawImage and
        /// does not repaint the screen.
        /// </summary>
        public void FillRectangle(System.Drawing.Color color, Ixrinex.Gps.Position position, int size)
        {
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(this.picChart.Image);
            g.FillRectangle(
                new System.Drawing.SolidBrush(color),
                (int)(LongitudeToX(position.Longitude) - (size / 2)),
                (int)(LatitudeToY(position.Latitude) - (size / 2)),
                size, size);
            g.Dispose();
        }

        /// <summary>
        /// Straight line between two positions, both converted to bitmap pixels.
        /// </summary>
        public void DrawLine(System.Drawing.Color color, Ixrinex.Gps.Position startPosition, Ixrinex.Gps.Position endPosition)
        {
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(this.picChart.Image);
            g.DrawLine(new System.Drawing.Pen(color),
                (int)LongitudeToX(startPosition.Longitude),
                (int)LatitudeToY(startPosition.Latitude),
                (int)LongitudeToX(endPosition.Longitude),
                (int)LatitudeToY(endPosition.Latitude));
            g.Dispose();
        }

        /// <summary>
        /// Draws a line of distance pixels from a position along a bearing in degrees clockwise
        /// from north. Each 90-degree quadrant takes the sine of the angle past the quadrant's
        /// start for one component and Pythagoras for the other, with signs set per quadrant;
        /// xDistance is positive east and yDistance positive north. Bearing 135 at distance 10:
        /// angle 45, yDistance -7.07, xDistance 7.07, so the line runs down and right. Bearings 90,
        /// 180 and 270 fall into the lower branch and give due east, south and west.
        /// </summary>
        public void DrawLine(System.Drawing.Color color, Ixrinex.Gps.Position startPosition, int bearing, double distance)
        {
            double xDistance, yDistance, directionRadians;
            if (bearing > 270) {
                //Calculate x and y distance from startPosition
                directionRadians = Brarira.Framework.Math.DegreesToRadians(bearing - 270);
                yDistance = System.Math.Sin(directionRadians) * distance;
                xDistance = System.Math.Sqrt(System.Math.Pow(distance, 2) - System.Math.Pow(yDistance, 2)) * -1;
            } else if (bearing > 180) {
                directionRadians = Brarira.Framework.Math.DegreesToRadians(bearing - 180);
                xDistance = System.Math.Sin(directionRadians) * distance * -1;
                yDistance = System.Math.Sqrt(System.Math.Pow(distance, 2) - System.Math.Pow(xDistance, 2)) * -1;
            } else if (bearing > 90) {
                directionRadians = Brarira.Framework.Math.DegreesToRadians(bearing - 90);
                yDistance = System.Math.Sin(directionRadians) * distance * -1;
                xDistance = System.Math.Sqrt(System.Math.Pow(distance, 2) - System.Math.Pow(yDistance, 2));
            } else {
                directionRadians = Brarira.Framework.Math.DegreesToRadians(bearing);
                xDistance = System.Math.Sin(directionRadians) * distance;
                yDistance = System.Math.Sqrt(System.Math.Pow(distance, 2) - System.Math.Pow(xDistance, 2));
            }

            //Draw line
            var xStart = (int)LongitudeToX(startPosition.Longitude);
            // The sum is cast to int, so fractional pixels are dropped toward zero.
            var xEnd = (int)(xStart + xDistance);
            var yStart = (int)LatitudeToY(startPosition.Latitude);
            // Subtracted because screen Y grows downward while yDistance is positive north.
            var yEnd = (int)(yStart - yDistance);

            DrawLine(color, xStart, yStart, xEnd, yEnd);
        }

        /// <summary>
        /// Coordinates are bitmap pixels, not control or screen coordinates.
        /// </summary>
        public void DrawLine(System.Drawing.Color color, int xStart, int yStart, int xEnd, int yEnd)
        {
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(this.picChart.Image);
            g.DrawLine(new System.Drawing.Pen(color),xStart,yStart,xEnd,yEnd);
            g.Dispose();
        }

        /// <summary>
        /// x and y are the top-left of the 7-point text in bitmap pixels.
        /// </summary>
        public void DrawString(string text, System.Drawing.Color color, int x, int y)
        {
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(this.picChart.Image);
            g.DrawString(text, new System.Drawing.Font("Microsoft Sans Serif", 7, System.Drawing.FontStyle.Regular), new System.Drawing.SolidBrush(color), x, y);
            g.Dispose();
        }

        /// <summary>
        /// Turns the position's share of the bitmap width and height into the same share of each
        /// scroll bar's Maximum: X 200 on a 400-pixel bitmap with Maximum 300 gives 150. A position
        /// outside the chart gives a value outside the bar's range, which ScrollBar.Value rejects
        /// with an exception.
        /// </summary>
        public void ScrollTo(Ixrinex.Gps.Position position)
        {
            this.hsChart.Value = (int)(this.hsChart.Maximum * (this.LongitudeToX(position.Longitude) / this.picChart.Image.Width));
            this.vsChart.Value = (int)(this.vsChart.Maximum * (this.LatitudeToY(position.Latitude) / this.picChart.Image.Height));
        }

        /// <summary>
        /// The marker is a sibling of the chart picture, so its place adds the picture's offset,
        /// which is negative when scrolled, and subtracts 2 to centre the 5-pixel box. A segment
        /// from the previous position is drawn into the bitmap first. When the scroll handlers call
        /// this with the stored position, that segment has zero length.
        /// </summary>
        public void ShowCurrentPosition(Ixrinex.Gps.Position position)
        {
            this.picCurrentPosition.Left = this.picChart.Left + (int)LongitudeToX(position.Longitude) - 2;
            this.picCurrentPosition.Top = this.picChart.Top + (int)LatitudeToY(position.Latitude) - 2;

            if (this._lastPosition != null) {
                DrawLine(System.Drawing.Color.Orange, this._lastPosition, position);
                Refresh();
            }
            this._lastPosition = position;
            // The marker starts hidden, so it first appears on the timer's first tick, up to a
            // second later.
            this.timCurrentPosition.Enabled = true;
        }

        /// <summary>
        /// Stops the blinking and forgets the track start, so the next ShowCurrentPosition begins a
        /// new track with no joining line.
        /// </summary>
        public void HideCurrentPosition()
        {
            this._lastPosition = null;
            this.picCurrentPosition.Visible = false;
            this.timCurrentPosition.Enabled = false;
        }

        /// <summary>
        /// Rebuilds the bitmap from the chart image, wiping the track and anything drawn through
        /// the public methods, without resetting the scroll bars or raising Redraw.
        /// </summary>
        public void Reset()
        {
            //Do nothing if no chart is selected
            if (this._chart == null) {
                return;
            }

            //Draw map
            this.DrawImage();
        }

        /// <summary>
        /// Places 12-pixel bars along the right and bottom edges, leaving the corner square empty;
        /// SetScrollBarValues later changes their lengths.
        /// </summary>
        private void _Resize(object sender, EventArgs e)
        {
            this.vsChart.Bounds = new System.Drawing.Rectangle(this.ClientSize.Width - 12, 0, 12, this.ClientSize.Height - 12);
            this.hsChart.Bounds = new System.Drawing.Rectangle(0, this.ClientSize.Height - 12, this.ClientSize.Width - 12, 12);
        }


        /// <summary>
        /// The picture moves up by the bar's value, so the value is the number of pixels scrolled;
        /// the marker is re-placed because it does not move with the picture.
        /// </summary>
        private void vsChart_ValueChanged(object sender, EventArgs e)
        {
            this.picChart.Top = 0 - this.vsChart.Value;
            if (this._lastPosition != null) {
                this.ShowCurrentPosition(this._lastPosition);
            }
        }

        /// <summary>
        /// Same as the vertical handler, for the horizontal offset.
        /// </summary>
        private void hsChart_ValueChanged(object sender, EventArgs e)
        {
            this.picChart.Left = 0 - this.hsChart.Value;
            if (this._lastPosition != null) {
                this.ShowCurrentPosition(this._lastPosition);
            }
        }

        /// <summary>
        /// Any mouse button counts. e.X and e.Y are relative to the picture, so they are bitmap
        /// pixels whatever the scroll offset.
        /// </summary>
        private void picChart_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            //if a position is clicked show details
            Ixrinex.Gps.Position position;

            //do nothing if no chart is selected
            if (this._chart == null) {
                return;
            }

            // Position takes latitude first, then longitude.
            position = new Ixrinex.Gps.Position(this.YToLatitude(e.Y), this.XToLongitude(e.X));

            //Show details here if no parent click event is attached
            if (this.Click == null) {
                // Shows the wait cursor while the details lookup runs.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                //Get any details of position on chart
                string details = position.Details(this._chart.Id);

                //Display details if any are found
                if (details != "") {
                    System.Windows.Forms.MessageBox.Show(details, Application.Title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                }

                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                return;
            }

            //Fire parent's event
            this.Click(this, new ClickEventArgs(position));
        }

        /// <summary>
        /// Fills the whole 5 by 5 marker orange, the same colour as its BackColor.
        /// </summary>
        private void picCurrentPosition_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            e.Graphics.FillRectangle(
                new System.Drawing.SolidBrush(System.Drawing.Color.Orange),
                0,
                0,
                5,
                5);
        }

        /// <summary>
        /// Flips visibility on each one-second tick, so the marker blinks with a two-second cycle.
        /// </summary>
        private void timCurrentPosition_Tick(object sender, EventArgs e)
        {
            this.picCurrentPosition.Visible = (this.picCurrentPosition.Visible == false);
        }

        private void mnuZoom_Click(object sender, EventArgs e)
        {
            // Clicking the zoom level already checked returns without any redraw.
            System.Windows.Forms.MenuItem item = (System.Windows.Forms.MenuItem)sender;
            if (item.Checked == true) {
                return;
            }

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            //Uncheck all zoom levels
            foreach (System.Windows.Forms.MenuItem mnu in this.mnuZoom.MenuItems) {
                mnu.Checked = false;
            }
            item.Checked = true;

            //Get zoom level
            string zoom = item.Text;
            // "125%" drops its last character to give 125, which becomes 1.25. The level is stored
            // even with no chart and used by the next DrawImage.
            this._zoomLevel = Convert.ToDouble(zoom.Substring(0, zoom.Length - 1)) / 100;

            //do nothing if no chart is selected
            if (this._chart == null) {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                return;
            }

            //Scroll to Top-Left
            this.vsChart.Value = 0;
            // Reset before DrawImage so the picture starts at the origin while the new ranges are
            // set.
            this.hsChart.Value = 0;

            //Draw map
            this.DrawImage();

            //Fire parent's event
            if (this.Redraw != null) {
                // Raised before scrolling to the plan start, so listeners redraw onto the new
                // bitmap first.
                this.Redraw(this, new EventArgs());
            }

            //Scroll to plan start position
            if (this._plan != null) {
                this.ScrollTo(this._plan.StartPosition);
            }

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// A toggle triggers a full rebuild, so unchecking removes the ports by repainting the
        /// plain chart.
        /// </summary>
        private void mnuShowPorts_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            this.mnuShowPorts.Checked = !this.mnuShowPorts.Checked;

            // As in the zoom handler, the setting is still recorded when no chart is selected.
            if (this._chart == null) {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                return;
            }
            this.DrawImage();

            //Fire parent's event
            if (this.Redraw != null) {
                this.Redraw(this, new EventArgs());
            }

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Same pattern as the ports toggle, for waypoints.
        /// </summary>
        private void mnuShowWaypoints_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            this.mnuShowWaypoints.Checked = !this.mnuShowWaypoints.Checked;

            if (this._chart == null) {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                return;
            }

            this.DrawImage();

            //Fire parent's event
            if (this.Redraw != null) {
                this.Redraw(this, new EventArgs());
            }

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Same pattern as the ports toggle, for tidal streams.
        /// </summary>
        private void mnuShowDiamonds_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            this.mnuShowDiamonds.Checked = !this.mnuShowDiamonds.Checked;

            if (this._chart == null) {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                return;
            }

            this.DrawImage();

            //Fire parent's event
            if (this.Redraw != null) {
                this.Redraw(this, new EventArgs());
            }

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }
        
        #region Pasted Code

        /// <summary>
        /// Requires a non-null chart. Replaces the bitmap with the chart image scaled by the zoom
        /// level, then sets the picture size, the scroll ranges and the pixel ratio, and paints the
        /// grid and checked overlays, in that order, since each step reads the results of the ones
        /// before it.
        /// </summary>
        private void DrawImage()
        {
            //Resize to zoom level
            try {
                System.Drawing.Image im = this._chart.Image;
                System.Drawing.Image oldImage = this.picChart.Image;
                // The new bitmap is set before the old one is disposed, so the picture box never
                // holds a disposed image.
                this.picChart.Image = new System.Drawing.Bitmap((int)(im.Width * this._zoomLevel), (int)(im.Height * this._zoomLevel));
                if (oldImage != null) {
                    oldImage.Dispose();
                }
                System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(this.picChart.Image);
                g.DrawImage(im,
                    new System.Drawing.Rectangle(0, 0, (int)(im.Width * this._zoomLevel), (int)(im.Height * this._zoomLevel)),
                    new System.Drawing.Rectangle(0, 0, im.Width, im.Height),
                    System.Drawing.GraphicsUnit.Pixel);
                this._isDrawn = true;
            } catch (ApplicationException e) {
                this._isDrawn = false;
                throw e;
            }

            // Must run before SetScrollBarValues, which sizes the bars from the bitmap.
            this.picChart.Size = this.picChart.Image.Size;
            this.SetScrollBarValues();

            //Image screen ratio based on longitude
            this._screenRatio = (double)this.picChart.Image.Width / (this._chart.MaximumPosition.Longitude - this._chart.MinimumPosition.Longitude);

            //Reset to latitude if too far south
            if ((double)this.picChart.Image.Height / ((this._chart.MaximumPosition.Latitude - this._chart.MinimumPosition.Latitude) / this._chart.LatitudeRatio) < this._screenRatio) {
                // Takes the smaller of the two ratios so the whole chart fits both ways. Width 800
                // over 4 degrees of longitude gives 200; height 600 over 2 degrees of latitude
                // divided by 0.6, or 3.33, gives 180, so 180 is used.
                this._screenRatio = (double)this.picChart.Image.Height / ((this._chart.MaximumPosition.Latitude - this._chart.MinimumPosition.Latitude) / this._chart.LatitudeRatio);
            }

            //Draw latitude lines
            for (int lat = (int)System.Math.Floor(this._chart.MinimumPosition.Latitude); lat < (int)System.Math.Ceiling(this._chart.MaximumPosition.Latitude); lat++) {
                // Runs for each whole degree from floor(min) up to but not including ceil(max):
                // 49.5 to 51.2 gives 49, 50 and 51, and 49 lands below the bitmap. Each line gets
                // a light gray rule, 3-pixel black ticks at both edges and a label 6 pixels above
                // it at each side.
                string text = System.Math.Abs(lat) + "° " + (lat < 0 ? "S" : "N");
                int Y = (int)this.LatitudeToY(lat);
                this.DrawLine(System.Drawing.Color.LightGray, 0, Y, this.picChart.Image.Width, Y);
                this.DrawLine(System.Drawing.Color.Black, 0, Y, 3, Y);
                this.DrawLine(System.Drawing.Color.Black, this.picChart.Image.Width - 3, Y, this.picChart.Image.Width, Y);
                this.DrawString(text, System.Drawing.Color.Black, 5, Y - 6);
                // The right-hand label starts 30 pixels from the edge when lat is above 9,
                // otherwise 25.
                this.DrawString(text, System.Drawing.Color.Black, this.picChart.Image.Width - (lat > 9 ? 30 : 25), Y - 6);
            }

            //Draw longitude
            for (int lon = (int)System.Math.Floor(this._chart.MinimumPosition.Longitude); lon < (int)System.Math.Ceiling(this._chart.MaximumPosition.Longitude); lon++) {
                // Same rule for whole degrees of longitude, with labels 10 pixels left of the
                // line, 4 pixels from the top and 13 from the bottom.
                string text = System.Math.Abs(lon) + "° " + (lon < 0 ? "W" : "E");
                int X = (int)this.LongitudeToX(lon);
                this.DrawLine(System.Drawing.Color.LightGray, X, 0, X, this.picChart.Image.Height);
                this.DrawLine(System.Drawing.Color.Black, X, 0, X, 3);
                this.DrawLine(System.Drawing.Color.Black, X, this.picChart.Image.Height - 3, X, this.picChart.Image.Height);
                this.DrawString(text, System.Drawing.Color.Black, X - 10, 4);
                this.DrawString(text, System.Drawing.Color.Black, X - 10, this.picChart.Image.Height - 13);
            }

            //Draw Ports
            if (this.mnuShowPorts.Checked == true) {
                // Ports, then waypoints, then diamonds, so later marks paint over earlier ones
                // where they overlap.
                this.ShowPorts();
            }

            //Draw Waypoints
            if (this.mnuShowWaypoints.Checked == true) {
                this.ShowWaypoints();
            }

            //Draw Tidal Diamonds
            if (this.mnuShowDiamonds.Checked == true) {
                this.ShowDiamonds();
            }
        }

        /// <summary>
        /// A 4-pixel red square for each port of the chart.
        /// </summary>
        private void ShowPorts()
        {
            foreach (Ixrinex.NavStation.Port port in this._chart.Ports) {
                this.FillRectangle(System.Drawing.Color.Red,
                    port.Position,
                    4);
            }
        }

        /// <summary>
        /// A 4-pixel square for each waypoint of the chart.
        /// </summary>
        private void ShowWaypoints()
        {
            foreach (Ixrinex.NavStation.Waypoint waypoint in this._chart.Waypoints) {
                // Hazard waypoints are drawn black and all others green.
                this.FillRectangle(waypoint.WaypointType == WaypointType.Hazard ? System.Drawing.Color.Black : System.Drawing.Color.Green,
                    waypoint.Position,
                    4);
            }
        }

        /// <summary>
        /// With no plan, every diamond of the chart gets a purple square. With a plan, it queries
        /// the stream at each diamond of the plan chart's standard port inside the plan chart's
        /// bounds, for the hour from high water at the ETD plus 30 minutes, and draws a square plus
        /// a line along the stream.
        /// </summary>
        private void ShowDiamonds()
        {
            if (this._plan == null) {
                //Plot all diamonds
                foreach (Ixrinex.NavStation.TidalDiamond diamond in this._chart.TidalDiamonds) {
                    this.FillRectangle(System.Drawing.Color.Purple,
                        diamond.Position,
                        4);
                }
            } else {
                string sql = "SELECT TidalDiamond.Latitude, TidalDiamond.Longitude, TidalStream.Direction, TidalStream.RateSp, TidalStream.RateNp" +
                    " FROM TidalDiamond INNER JOIN TidalStream ON TidalDiamond.Id = TidalStream.TidalDiamondId" +
                    " WHERE TidalDiamond.StandardPortId = " + this._plan.Chart.StandardPortId +
                    " AND TidalDiamond.Latitude >= " + Brarira.Data.Sql.SQLNumber(this._plan.Chart.MinimumPosition.Latitude) +
                    " AND TidalDiamond.Latitude <= " + Brarira.Data.Sql.SQLNumber(this._plan.Chart.MaximumPosition.Latitude) +
                    " AND TidalDiamond.Longitude >= " + Brarira.Data.Sql.SQLNumber(this._plan.Chart.MinimumPosition.Longitude) +
                    " AND TidalDiamond.Longitude <= " + Brarira.Data.Sql.SQLNumber(this._plan.Chart.MaximumPosition.Longitude) +
                    " AND TidalStream.Hour = " + Brarira.Data.Sql.SQLNumber((double)this._plan.HighWaterOffset(this._plan.Etd.AddMinutes(30)));
                // The reader is disposed once the loop ends.
                using (System.Data.SqlServerCe.SqlCeDataReader rdr = Application.DataAccess.ExecuteSQLReader(sql))
                while (rdr.Read()) {
                    //Calculate
                    int direction = Brarira.Data.Sql.DBInt16(rdr["Direction"]);
                    // Interpolates from the neap rate toward the spring rate by NeapPercentage,
                    // times 10 pixels: neap 0.8, spring 1.6 and 0.5 give 1.2, a 12-pixel line.
                    double rate = (Brarira.Data.Sql.DBDouble(rdr["RateNp"]) + ((Brarira.Data.Sql.DBDouble(rdr["RateSp"]) - Brarira.Data.Sql.DBDouble(rdr["RateNp"])) * this._plan.NeapPercentage)) * 10;
                    Ixrinex.Gps.Position position = new Ixrinex.Gps.Position(Brarira.Data.Sql.DBFloat(rdr["Latitude"]), Brarira.Data.Sql.DBFloat(rdr["Longitude"]));

                    //Show
                    this.FillRectangle(System.Drawing.Color.Purple,
                    position,
                    4);

                    // The stream direction is the bearing for the bearing-and-distance DrawLine.
                    this.DrawLine(System.Drawing.Color.Purple,
                        position,
                        direction,
                        rate);
                }
            }
        }

        /// <summary>
        /// Shows each bar only when the bitmap exceeds the control's size plus the other bar's
        /// thickness, and sizes each range so the last position shows the bitmap's far edge.
        /// </summary>
        private void SetScrollBarValues()
        {
            //Show scrollbars only when necessary
            bool showHorizontal = false;
            bool showVertical = false;
            if (this.picChart.Image.Width > this.Width + this.vsChart.Width) {
                showHorizontal = true;
            }
            if (this.picChart.Image.Height > this.Height + this.hsChart.Height) {
                showVertical = true;
            }

            //Resize scrollbars
            this.hsChart.Visible = showHorizontal;
            this.vsChart.Visible = showVertical;
            // Each bar is shortened by the other bar's thickness only when that bar is shown.
            this.hsChart.Width = this.ClientSize.Width - (showVertical == true ? this.vsChart.Width : 0);
            this.vsChart.Height = this.ClientSize.Height - (showHorizontal == true ? this.hsChart.Height : 0);

            //Set scrollbar maximums
            if (this.picChart.Image.Width - this.Width > 0) {
                this.hsChart.Maximum = this.picChart.Image.Width - this.hsChart.Width;
            } else {
                this.hsChart.Maximum = 0;
            }
            this.hsChart.LargeChange = this.hsChart.Maximum / 5;
            this.hsChart.SmallChange = this.hsChart.Maximum / 10;
            // A WinForms scroll bar only reaches Maximum - LargeChange + 1, so LargeChange is
            // added back. A 600-pixel bitmap and a 228-pixel bar give 372, LargeChange 74,
            // SmallChange 37, Maximum 446, and a highest value of 373. When the bitmap fits, all
            // four are 0.
            this.hsChart.Maximum += this.hsChart.LargeChange;
            if (this.picChart.Image.Height - this.Height > 0) {
                this.vsChart.Maximum = this.picChart.Image.Height - this.vsChart.Height;
            } else {
                this.vsChart.Maximum = 0;
            }
            this.vsChart.LargeChange = this.vsChart.Maximum / 5;
            this.vsChart.SmallChange = this.vsChart.Maximum / 10;
            // Same calculation for the vertical bar.
            this.vsChart.Maximum += this.vsChart.LargeChange;
        }

        #endregion
        #endregion Private Methods 

        #region Nested Classes (1) 

        /// <summary>
        /// Carries the chart position under a mouse-up, converted from bitmap pixels.
        /// </summary>
        public class ClickEventArgs : EventArgs
        {

            #region Public Fields (1) 

            public Ixrinex.Gps.Position Position;

            #endregion Public Fields 

            #region Constructors (1) 

            public ClickEventArgs(Ixrinex.Gps.Position position)
            {
                this.Position = position;
            }

            #endregion Constructors 

        } // End of nested class ClickEventArgs

        #endregion Nested Classes 

    } // End of class ChartImage

} // End of namespace Ixrinex.NavStation.Controls
