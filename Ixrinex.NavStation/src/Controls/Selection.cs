/*
 * Shows a menu page of eleven icon-and-label pairs under a title, and reports which one was
 * tapped. InitializeComponent builds the layout and wires each picture and its label to the same
 * click handler. Each handler raises Selected with the matching Function value, leaving the action
 * to the subscriber. Paint draws a rule under the title, and only the Ports icon gets a
 * press-and-release border effect.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace Ixrinex.NavStation.Controls
{
	public class Selection : Brarira.Framework.Forms.PageControl
	{
        private System.Windows.Forms.PictureBox picExit;
        private System.Windows.Forms.PictureBox picCharts;
        private System.Windows.Forms.PictureBox picWaypoints;
        private System.Windows.Forms.PictureBox picPorts;
        private System.Windows.Forms.Label lblExit;
        private System.Windows.Forms.Label lblCharts;
        private System.Windows.Forms.Label lblWaypoints;
        private System.Windows.Forms.Label lblPorts;
        private System.Windows.Forms.PictureBox picLogbook;
        private System.Windows.Forms.PictureBox picCosts;
        private System.Windows.Forms.PictureBox picPlanner;
        private System.Windows.Forms.PictureBox picGPS;
        private System.Windows.Forms.PictureBox picTides;
        private System.Windows.Forms.Label lblLogbook;
        private System.Windows.Forms.Label lblCosts;
        private System.Windows.Forms.Label lblPlanner;
        private System.Windows.Forms.Label lblGPS;
        private System.Windows.Forms.Label lblTides;
        private System.Windows.Forms.PictureBox picRoutes;
        private System.Windows.Forms.Label lblRoutes;
        private System.Windows.Forms.PictureBox picTasks;
        private System.Windows.Forms.Label lblTasks;
        private System.Windows.Forms.Label lblTitle;
        
        /// <summary>
        /// Backing delegate for Selected. A subscriber must be attached before any icon or label is
        /// clicked, because every click handler invokes this field directly.
        /// </summary>
        private SelectionEventHandler _selected;

		public Selection()
		{
			InitializeComponent();
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

        /// <summary>
        /// Images come from the resources of the Selection type, keyed by control name. Pairs sit
        /// in two columns (icons at x=8 and x=128, labels at x=44 and x=164), with rows 40 px apart
        /// starting at y=28. Each label is 8 px lower than its 32 px icon so the text lines up with
        /// the icon's middle, for example 28 + 8 = 36.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Selection));
            this.picExit = new System.Windows.Forms.PictureBox();
            this.picCharts = new System.Windows.Forms.PictureBox();
            this.picWaypoints = new System.Windows.Forms.PictureBox();
            this.picPorts = new System.Windows.Forms.PictureBox();
            this.lblExit = new System.Windows.Forms.Label();
            this.lblCharts = new System.Windows.Forms.Label();
            this.lblWaypoints = new System.Windows.Forms.Label();
            this.lblPorts = new System.Windows.Forms.Label();
            this.picLogbook = new System.Windows.Forms.PictureBox();
            this.picCosts = new System.Windows.Forms.PictureBox();
            this.picPlanner = new System.Windows.Forms.PictureBox();
            this.picGPS = new System.Windows.Forms.PictureBox();
            this.picTides = new System.Windows.Forms.PictureBox();
            this.lblLogbook = new System.Windows.Forms.Label();
            this.lblCosts = new System.Windows.Forms.Label();
            this.lblPlanner = new System.Windows.Forms.Label();
            this.lblGPS = new System.Windows.Forms.Label();
            this.lblTides = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.picRoutes = new System.Windows.Forms.PictureBox();
            this.lblRoutes = new System.Windows.Forms.Label();
            this.picTasks = new System.Windows.Forms.PictureBox();
            this.lblTasks = new System.Windows.Forms.Label();
            // 
            // picExit
            // 
            this.picExit.Image = ((System.Drawing.Image)(resources.GetObject("picExit.Image")));
            this.picExit.Location = new System.Drawing.Point(128, 188);
            this.picExit.Size = new System.Drawing.Size(32, 32);
            this.picExit.Click += new System.EventHandler(this.lblExit_Click);
            // 
            // picCharts
            // 
            this.picCharts.Image = ((System.Drawing.Image)(resources.GetObject("picCharts.Image")));
            this.picCharts.Location = new System.Drawing.Point(128, 148);
            this.picCharts.Size = new System.Drawing.Size(32, 32);
            this.picCharts.Click += new System.EventHandler(this.lblCharts_Click);
            // 
            // picWaypoints
            // 
            this.picWaypoints.Image = ((System.Drawing.Image)(resources.GetObject("picWaypoints.Image")));
            this.picWaypoints.Location = new System.Drawing.Point(128, 68);
            this.picWaypoints.Size = new System.Drawing.Size(32, 32);
            this.picWaypoints.Click += new System.EventHandler(this.lblWaypoints_Click);
            // 
            // picPorts
            // 
            this.picPorts.Image = ((System.Drawing.Image)(resources.GetObject("picPorts.Image")));
            this.picPorts.Location = new System.Drawing.Point(128, 28);
            this.picPorts.Size = new System.Drawing.Size(32, 32);
            this.picPorts.Click += new System.EventHandler(this.lblPorts_Click);
            this.picPorts.MouseUp += new System.Windows.Forms.MouseEventHandler(this.button_MouseUp);
            this.picPorts.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button_MouseDown);
            // 
            // lblExit
            // 
            this.lblExit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.5F, System.Drawing.FontStyle.Bold);
            this.lblExit.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(0)), ((System.Byte)(0)));
            this.lblExit.Location = new System.Drawing.Point(164, 196);
            this.lblExit.Size = new System.Drawing.Size(64, 20);
            this.lblExit.Text = "Exit";
            this.lblExit.Click += new System.EventHandler(this.lblExit_Click);
            // 
            // lblCharts
            // 
            this.lblCharts.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.5F, System.Drawing.FontStyle.Bold);
            this.lblCharts.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(0)), ((System.Byte)(0)));
            this.lblCharts.Location = new System.Drawing.Point(164, 156);
            this.lblCharts.Size = new System.Drawing.Size(64, 20);
            this.lblCharts.Text = "Charts";
            this.lblCharts.Click += new System.EventHandler(this.lblCharts_Click);
            // 
            // lblWaypoints
            // 
            this.lblWaypoints.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.5F, System.Drawing.FontStyle.Bold);
            this.lblWaypoints.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(0)), ((System.Byte)(0)));
            this.lblWaypoints.Location = new System.Drawing.Point(164, 76);
            this.lblWaypoints.Size = new System.Drawing.Size(64, 20);
            this.lblWaypoints.Text = "Waypoints";
            this.lblWaypoints.Click += new System.EventHandler(this.lblWaypoints_Click);
            // 
            // lblPorts
            // 
            this.lblPorts.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.5F, System.Drawing.FontStyle.Bold);
            this.lblPorts.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(0)), ((System.Byte)(0)));
            this.lblPorts.Location = new System.Drawing.Point(164, 36);
            this.lblPorts.Size = new System.Drawing.Size(64, 20);
            this.lblPorts.Text = "Ports";
            this.lblPorts.Click += new System.EventHandler(this.lblPorts_Click);
            // 
            // picLogbook
            // 
            this.picLogbook.Image = ((System.Drawing.Image)(resources.GetObject("picLogbook.Image")));
            this.picLogbook.Location = new System.Drawing.Point(8, 148);
            this.picLogbook.Size = new System.Drawing.Size(32, 32);
            this.picLogbook.Click += new System.EventHandler(this.lblLogbook_Click);
            // 
            // picCosts
            // 
            this.picCosts.Image = ((System.Drawing.Image)(resources.GetObject("picCosts.Image")));
            this.picCosts.Location = new System.Drawing.Point(8, 188);
            this.picCosts.Size = new System.Drawing.Size(32, 32);
            this.picCosts.Click += new System.EventHandler(this.lblCosts_Click);
            // 
            // picPlanner
            // 
            this.picPlanner.Image = ((System.Drawing.Image)(resources.GetObject("picPlanner.Image")));
            this.picPlanner.Location = new System.Drawing.Point(8, 108);
            this.picPlanner.Size = new System.Drawing.Size(32, 32);
            this.picPlanner.Click += new System.EventHandler(this.lblPlanner_Click);
            // 
            // picGPS
            // 
            this.picGPS.Image = ((System.Drawing.Image)(resources.GetObject("picGPS.Image")));
            this.picGPS.Location = new System.Drawing.Point(8, 68);
            this.picGPS.Size = new System.Drawing.Size(32, 32);
            this.picGPS.Click += new System.EventHandler(this.lblGPS_Click);
            // 
            // picTides
            // 
            this.picTides.Image = ((System.Drawing.Image)(resources.GetObject("picTides.Image")));
            this.picTides.Location = new System.Drawing.Point(8, 28);
            this.picTides.Size = new System.Drawing.Size(32, 32);
            this.picTides.Click += new System.EventHandler(this.lblTides_Click);
            // 
            // lblLogbook
            // 
            this.lblLogbook.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.5F, System.Drawing.FontStyle.Bold);
            this.lblLogbook.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(0)), ((System.Byte)(0)));
            this.lblLogbook.Location = new System.Drawing.Point(44, 156);
            this.lblLogbook.Size = new System.Drawing.Size(64, 20);
            this.lblLogbook.Text = "Logbook";
            this.lblLogbook.Click += new System.EventHandler(this.lblLogbook_Click);
            // 
            // lblCosts
            // 
            this.lblCosts.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.5F, System.Drawing.FontStyle.Bold);
            this.lblCosts.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(0)), ((System.Byte)(0)));
            this.lblCosts.Location = new System.Drawing.Point(44, 196);
            this.lblCosts.Size = new System.Drawing.Size(64, 20);
            this.lblCosts.Text = "Expenses";
            this.lblCosts.Click += new System.EventHandler(this.lblCosts_Click);
            // 
            // lblPlanner
            // 
            this.lblPlanner.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.5F, System.Drawing.FontStyle.Bold);
            this.lblPlanner.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(0)), ((System.Byte)(0)));
            this.lblPlanner.Location = new System.Drawing.Point(44, 116);
            this.lblPlanner.Size = new System.Drawing.Size(64, 20);
            this.lblPlanner.Text = "Planner";
            this.lblPlanner.Click += new System.EventHandler(this.lblPlanner_Click);
            // 
            // lblGPS
            // 
            this.lblGPS.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.5F, System.Drawing.FontStyle.Bold);
            this.lblGPS.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(0)), ((System.Byte)(0)));
            this.lblGPS.Location = new System.Drawing.Point(44, 76);
            this.lblGPS.Size = new System.Drawing.Size(64, 20);
            this.lblGPS.Text = "GPS";
            this.lblGPS.Click += new System.EventHandler(this.lblGPS_Click);
            // 
            // lblTides
            // 
            this.lblTides.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.5F, System.Drawing.FontStyle.Bold);
            this.lblTides.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(0)), ((System.Byte)(0)));
            this.lblTides.Location = new System.Drawing.Point(44, 36);
            this.lblTides.Size = new System.Drawing.Size(64, 20);
            this.lblTides.Text = "Tides";
            this.lblTides.Click += new System.EventHandler(this.lblTides_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.5F, System.Drawing.FontStyle.Bold);
            this.lblTitle.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(128)));
            this.lblTitle.Location = new System.Drawing.Point(4, 4);
            this.lblTitle.Size = new System.Drawing.Size(225, 16);
            this.lblTitle.Text = "Please tap icon to start...";
            // 
            // picRoutes
            // 
            this.picRoutes.Image = ((System.Drawing.Image)(resources.GetObject("picRoutes.Image")));
            this.picRoutes.Location = new System.Drawing.Point(128, 108);
            this.picRoutes.Size = new System.Drawing.Size(32, 32);
            this.picRoutes.Click += new System.EventHandler(this.lblRoutes_Click);
            // 
            // lblRoutes
            // 
            this.lblRoutes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.5F, System.Drawing.FontStyle.Bold);
            this.lblRoutes.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(0)), ((System.Byte)(0)));
            this.lblRoutes.Location = new System.Drawing.Point(164, 116);
            this.lblRoutes.Size = new System.Drawing.Size(64, 20);
            this.lblRoutes.Text = "Routes";
            this.lblRoutes.Click += new System.EventHandler(this.lblRoutes_Click);
            // 
            // picTasks
            // 
            this.picTasks.Image = ((System.Drawing.Image)(resources.GetObject("picTasks.Image")));
            this.picTasks.Location = new System.Drawing.Point(8, 228);
            this.picTasks.Size = new System.Drawing.Size(32, 32);
            this.picTasks.Click += new System.EventHandler(this.lblTasks_Click);
            // 
            // lblTasks
            // 
            this.lblTasks.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.5F, System.Drawing.FontStyle.Bold);
            this.lblTasks.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(0)), ((System.Byte)(0)));
            this.lblTasks.Location = new System.Drawing.Point(44, 236);
            this.lblTasks.Size = new System.Drawing.Size(76, 20);
            this.lblTasks.Text = "Maintenance";
            this.lblTasks.Click += new System.EventHandler(this.lblTasks_Click);
            // 
            // Selection
            // 
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.picTasks);
            this.Controls.Add(this.lblTasks);
            this.Controls.Add(this.picRoutes);
            this.Controls.Add(this.lblRoutes);
            this.Controls.Add(this.picExit);
            this.Controls.Add(this.picCharts);
            this.Controls.Add(this.picWaypoints);
            this.Controls.Add(this.picPorts);
            this.Controls.Add(this.lblExit);
            this.Controls.Add(this.lblCharts);
            this.Controls.Add(this.lblWaypoints);
            this.Controls.Add(this.lblPorts);
            this.Controls.Add(this.picLogbook);
            this.Controls.Add(this.picCosts);
            this.Controls.Add(this.picPlanner);
            this.Controls.Add(this.picGPS);
            this.Controls.Add(this.picTides);
            this.Controls.Add(this.lblLogbook);
            this.Controls.Add(this.lblCosts);
            this.Controls.Add(this.lblPlanner);
            this.Controls.Add(this.lblGPS);
            this.Controls.Add(this.lblTides);
            this.Controls.Add(this.lblTitle);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.Selection_Paint);

        }
		#region Events

        /// <summary>
        /// Synchronized accessors lock the instance, so concurrent add and remove calls cannot lose
        /// an update to _selected.
        /// </summary>
        public event SelectionEventHandler Selected
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add    { _selected += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _selected -= value; }
        }

		#endregion Events

        /// <summary>
        /// The line at y=20 spans the full 240 px width, directly under the title label, which
        /// covers y=4 to y=20.
        /// </summary>
        private void Selection_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawLine(new Pen(Color.Black), 0, 20, 240, 20);
        }

        /// <summary>
        /// Wired only to picPorts. It draws a black 1 px frame onto the PictureBox image itself
        /// rather than the screen, using the control's Width and Height. The frame stays in the
        /// bitmap until MouseUp paints over it.
        /// </summary>
        private void button_MouseDown(object sender, MouseEventArgs e)
        {
            PictureBox pb = sender as PictureBox;

            Graphics graphics = Graphics.FromImage(pb.Image);
            graphics.DrawLine(new Pen(Color.Black), 0, 0, pb.Width - 1, 0);
            graphics.DrawLine(new Pen(Color.Black), pb.Width - 1, 0, pb.Width - 1, pb.Height - 1);
            graphics.DrawLine(new Pen(Color.Black), 0, 0, 0, pb.Height - 1);
            graphics.DrawLine(new Pen(Color.Black), 0, pb.Height - 1, pb.Width - 1, pb.Height - 1);
        }

        /// <summary>
        /// Repaints the same four edges in white. After one press and release, the image edge is
        /// white rather than its original pixels.
        /// </summary>
        private void button_MouseUp(object sender, MouseEventArgs e)
        {
            PictureBox pb = sender as PictureBox;

            Graphics graphics = Graphics.FromImage(pb.Image);
            graphics.DrawLine(new Pen(Color.White), 0, 0, pb.Width - 1, 0);
            graphics.DrawLine(new Pen(Color.White), pb.Width - 1, 0, pb.Width - 1, pb.Height - 1);
            graphics.DrawLine(new Pen(Color.White), 0, 0, 0, pb.Height - 1);
            graphics.DrawLine(new Pen(Color.White), 0, pb.Height - 1, pb.Width - 1, pb.Height - 1);
        }

        /// <summary>
        /// Each click handler passes the control that was tapped, picture or label, as sender,
        /// together with the function that pair stands for.
        /// </summary>
        private void lblTides_Click(object sender, EventArgs e)
        {
            _selected(sender, new SelectionEventArgs(Function.Tides));
        }

        private void lblGPS_Click(object sender, EventArgs e)
        {
            _selected(sender, new SelectionEventArgs(Function.Gps));
        }

        private void lblPlanner_Click(object sender, EventArgs e)
        {
            _selected(sender, new SelectionEventArgs(Function.Planner));
        }

        private void lblLogbook_Click(object sender, EventArgs e)
        {
            _selected(sender, new SelectionEventArgs(Function.Logbook));
        }

        private void lblCosts_Click(object sender, EventArgs e)
        {
            _selected(sender, new SelectionEventArgs(Function.Costs));
        }

        private void lblTasks_Click(object sender, EventArgs e)
        {
            _selected(sender, new SelectionEventArgs(Function.Tasks));
        }

        private void lblPorts_Click(object sender, EventArgs e)
        {
            _selected(sender, new SelectionEventArgs(Function.Ports));
        }

        private void lblWaypoints_Click(object sender, EventArgs e)
        {
            _selected(sender, new SelectionEventArgs(Function.Waypoints));
        }

        private void lblRoutes_Click(object sender, EventArgs e)
        {
            _selected(sender, new SelectionEventArgs(Function.Routes));
        }

        private void lblCharts_Click(object sender, EventArgs e)
        {
            _selected(sender, new SelectionEventArgs(Function.Charts));
        }

        /// <summary>
        /// Exit is reported like any other choice. This page performs no closing itself.
        /// </summary>
        private void lblExit_Click(object sender, EventArgs e)
        {
            _selected(sender, new SelectionEventArgs(Function.Exit));
        }
    }
}
