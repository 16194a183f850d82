/*
 * A window that hosts one averaging control under an empty main menu and passes it the Nmea source
 * given to the constructor.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace Ixrinex.Gps.Forms
{
    public class GpsAverage : Form
    {
        private IContainer components;
        private Ixrinex.Gps.Controls.GpsAverage average;
        private MainMenu mainMenu;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            mainMenu = new MainMenu();
            average = new Ixrinex.Gps.Controls.GpsAverage();
            SuspendLayout();
            // 
            // average
            // 
            average.Location = new System.Drawing.Point(4, 4);
            average.Name = "average";
            Controls.Add(average);
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            AutoScroll = true;
            ClientSize = new System.Drawing.Size(240, 268);
            Menu = mainMenu;
            MinimizeBox = false;
            Name = "GpsAverage";
            Text = "GeoScout Average Position";
            ResumeLayout(false);
        }

        public GpsAverage(Nmea gps)
        {
            InitializeComponent();
            // This must follow InitializeComponent, which creates the average control.
            average.Gps = gps;
        }
    }
}
