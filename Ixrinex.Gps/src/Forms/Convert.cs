/*
 * Dialog that converts one position between latitude/longitude, UTM, the OSGB grid and MGRS.
 * ConvertFrom reads a Position from the system chosen in cboFrom and throws with a message on bad
 * input. Fill writes that Position back into every system's field. Convert runs both so that all
 * fields agree, while OK runs only ConvertFrom and keeps its result. Both handlers catch any
 * exception and show its message, and the dialog stays open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ixrinex.Gps.Forms
{
    /// <summary>
    /// Converts a position between latitude/longitude, UTM, the Ordnance Survey grid and MGRS.
    /// The user picks the system to convert from, enters the position in it and taps Convert; the
    /// other systems are then filled in. OK converts once more and returns the result as
    /// Position, which stays null after Cancel.
    /// </summary>
    public class Convert : Form
    {
        private System.Windows.Forms.Label lblFrom;
        private System.Windows.Forms.ComboBox cboFrom;
        private System.Windows.Forms.Button btnConvert;
        private System.Windows.Forms.Label lblLatitude;
        private Ixrinex.Gps.Controls.Position posLatitude;
        private System.Windows.Forms.Label lblLongitude;
        private Ixrinex.Gps.Controls.Position posLongitude;
        private System.Windows.Forms.Label lblUtm;
        private System.Windows.Forms.TextBox txtUtm;
        private System.Windows.Forms.Label lblOsgb;
        private System.Windows.Forms.TextBox txtOsgb;
        private System.Windows.Forms.Label lblMgrs;
        private System.Windows.Forms.TextBox txtMgrs;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        /// <summary>
        /// Set only by a successful OK and cleared by Cancel.
        /// </summary>
        private Ixrinex.Gps.Position _position;

        public Convert()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The converted position after OK, otherwise null.
        /// </summary>
        public Ixrinex.Gps.Position Position
        {
            get { return _position; }
        }

        /// <summary>
        /// Opens the dialog filled in from the given position; null opens it empty.
        /// </summary>
        public DialogResult ShowDialog(Ixrinex.Gps.Position position)
        {
            // A null position leaves every field as it was.
            if (position != null)
            {
                Fill(position);
            }
            return ShowDialog();
        }

        /// <summary>
        /// Reads the position from the system chosen in From. UTM is entered as zone, easting and
        /// northing separated by spaces ("30U 699316 5710164"), OSGB as a ten-figure grid
        /// reference ("TQ 30036 80380"), MGRS as a reference ("30UXC9931610164").
        /// </summary>
        private Ixrinex.Gps.Position ConvertFrom()
        {
            // The indices follow the order of cboFrom's items: 1 is UTM, 2 is OSGB, 3 is MGRS, and
            // 0, Lat/Long, falls to default.
            switch (cboFrom.SelectedIndex)
            {
                case 1:
                    // RemoveEmptyEntries lets the parts be split by more than one space. The zone
                    // is upper-cased so "30u" reads like "30U", and a number that double.Parse
                    // cannot read throws to the caller.
                    string[] utm = txtUtm.Text.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    if (utm.Length != 3)
                    {
                        throw new ApplicationException("Enter the UTM zone, easting and northing.");
                    }
                    return new UTM(utm[0].ToUpper(), double.Parse(utm[1]), double.Parse(utm[2])).Position;

                case 2:
                    // With spaces removed, a ten-figure reference is twelve characters: "TQ 30036
                    // 80380" becomes "TQ3003680380", two letters and two five-digit halves.
                    string reference = txtOsgb.Text.Replace(" ", string.Empty).ToUpper();
                    Ixrinex.Gps.Position osgb;
                    try
                    {
                        osgb = new OSGB(reference).Position;
                    }
                    catch (SystemException)
                    {
                        // A reference that OSGB cannot read is handled like one of the wrong
                        // length, below.
                        osgb = null;
                    }
                    // A reference of the wrong length or with unknown letters gives no position.
                    if (osgb == null || reference.Length != 12 || (osgb.Latitude == 0 && osgb.Longitude == 0))
                    {
                        throw new ApplicationException("Enter a ten-figure OSGB grid reference.");
                    }
                    return osgb;

                case 3:
                    MGRS mgrs = new MGRS(txtMgrs.Text.Replace(" ", string.Empty).ToUpper());
                    // The MGRS reference is converted by way of its UTM zone, easting and northing
                    // strings, which double.Parse must be able to read.
                    return new UTM(mgrs.UTMZone, double.Parse(mgrs.UTMEasting), double.Parse(mgrs.UTMNorthing)).Position;

                default:
                    // Both inputs are validated before Value is read, and whatever Validate throws
                    // reaches the caller's message box.
                    posLatitude.Validate();
                    posLongitude.Validate();
                    return new Ixrinex.Gps.Position(posLatitude.Value, posLongitude.Value);
            }
        }

        /// <summary>
        /// Shows the position in every system. A system that cannot hold it, such as the OSGB
        /// grid outside Great Britain, is left empty.
        /// </summary>
        private void Fill(Ixrinex.Gps.Position position)
        {
            posLatitude.Value = position.Latitude;
            posLongitude.Value = position.Longitude;

            UTM utm = position.UTM;
            // Written in the same zone, easting and northing form, split by single spaces, that
            // ConvertFrom reads for UTM.
            txtUtm.Text = utm.Zone + " " + utm.Easting + " " + utm.Northing;

            string reference = position.OSGB.ToString();
            // A twelve-character reference is split 2+5+5, so "TQ3003680380" shows as "TQ 30036
            // 80380". Any other length leaves the box empty.
            txtOsgb.Text = reference.Length == 12 ? reference.Substring(0, 2) + " " + reference.Substring(2, 5) + " " + reference.Substring(7) : string.Empty;

            try
            {
                // A failure building the MGRS reference only empties its box, so the other fields
                // still show.
                txtMgrs.Text = new MGRS(utm.Zone, utm.Easting.ToString(), utm.Northing.ToString()).ToString();
            }
            catch (Exception)
            {
                txtMgrs.Text = string.Empty;
            }
        }

        private void btnConvert_Click(object sender, EventArgs e)
        {
            try
            {
                // Fill overwrites the source field too, with the value read back from the
                // converted position.
                Fill(ConvertFrom());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // DialogResult, which closes the modal dialog, is set only after ConvertFrom
                // returns. A failure leaves _position as it was and keeps the dialog open.
                _position = ConvertFrom();
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            _position = null;
            DialogResult = DialogResult.Cancel;
        }

        private Label NewLabel(string text, int top)
        {
            Label label = new Label();
            label.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            label.Location = new System.Drawing.Point(4, top + 2);
            label.Size = new System.Drawing.Size(60, 16);
            label.Text = text;
            Controls.Add(label);
            return label;
        }

        private System.Windows.Forms.TextBox NewTextBox(int top)
        {
            System.Windows.Forms.TextBox textBox = new System.Windows.Forms.TextBox();
            textBox.Location = new System.Drawing.Point(64, top);
            textBox.Size = new System.Drawing.Size(148, 20);
            Controls.Add(textBox);
            return textBox;
        }

        /// <summary>
        /// cboFrom starts at index 0, so ConvertFrom reads latitude/longitude until another system
        /// is picked.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();

            lblFrom = NewLabel("From:", 4);
            cboFrom = new System.Windows.Forms.ComboBox();
            cboFrom.DropDownStyle = ComboBoxStyle.DropDownList;
            cboFrom.Items.AddRange(new object[] { "Lat/Long", "UTM", "OSGB", "MGRS" });
            cboFrom.SelectedIndex = 0;
            cboFrom.Location = new System.Drawing.Point(64, 4);
            cboFrom.Size = new System.Drawing.Size(80, 20);
            Controls.Add(cboFrom);
            btnConvert = new System.Windows.Forms.Button();
            btnConvert.Text = "Convert";
            btnConvert.Location = new System.Drawing.Point(148, 4);
            btnConvert.Size = new System.Drawing.Size(64, 20);
            btnConvert.Click += new System.EventHandler(btnConvert_Click);
            Controls.Add(btnConvert);

            lblLatitude = NewLabel("Latitude:", 32);
            posLatitude = new Ixrinex.Gps.Controls.Position();
            posLatitude.Mode = PositionComponent.Latitude;
            posLatitude.Caption = "Latitude";
            posLatitude.Location = new System.Drawing.Point(64, 32);
            posLatitude.Size = new System.Drawing.Size(112, 20);
            Controls.Add(posLatitude);

            lblLongitude = NewLabel("Longitude:", 56);
            posLongitude = new Ixrinex.Gps.Controls.Position();
            posLongitude.Mode = PositionComponent.Longitude;
            posLongitude.Caption = "Longitude";
            posLongitude.Location = new System.Drawing.Point(64, 56);
            posLongitude.Size = new System.Drawing.Size(112, 20);
            Controls.Add(posLongitude);

            lblUtm = NewLabel("UTM:", 84);
            txtUtm = NewTextBox(84);
            lblOsgb = NewLabel("OSGB:", 108);
            txtOsgb = NewTextBox(108);
            lblMgrs = NewLabel("MGRS:", 132);
            txtMgrs = NewTextBox(132);

            btnOK = new System.Windows.Forms.Button();
            btnOK.Text = "OK";
            btnOK.Location = new System.Drawing.Point(64, 164);
            btnOK.Size = new System.Drawing.Size(72, 24);
            btnOK.Click += new System.EventHandler(btnOK_Click);
            Controls.Add(btnOK);
            btnCancel = new System.Windows.Forms.Button();
            btnCancel.Text = "Cancel";
            btnCancel.Location = new System.Drawing.Point(140, 164);
            btnCancel.Size = new System.Drawing.Size(72, 24);
            btnCancel.Click += new System.EventHandler(btnCancel_Click);
            Controls.Add(btnCancel);

            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            BackColor = System.Drawing.Color.White;
            ClientSize = new System.Drawing.Size(240, 268);
            MinimizeBox = false;
            Name = "Convert";
            Text = "Convert Position";
            ResumeLayout(false);
        }
    }
}
