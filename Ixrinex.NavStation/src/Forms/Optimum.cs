/*
 * Lists departure options around high water for a passage plan and returns the one the user picks.
 * The caller passes a plan to ShowDialog(PassagePlan). It copies the plan's legs, recalculates the
 * copy for each whole-hour departure from six hours before to six hours after high water, and
 * fills one row per run. The row with the shortest track is preselected. After a Yes result, the
 * Etd property holds high water shifted by the chosen row's hour offset.
 */
#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Brarira;

#endregion

namespace Ixrinex.NavStation.Forms
{
	public class Optimum : System.Windows.Forms.Form
	{
		#region Local Variables

		/// <summary>
		/// Set from the plan in ShowDialog; both the listed departures and the selected Etd are
		/// offsets from it.
		/// </summary>
		private DateTime _highWaterTime;
		/// <summary>
		/// Reset to DateTime.MinValue on each ShowDialog, and set only when Select succeeds.
		/// </summary>
		private DateTime _etd;
        private Label lblTitle;
        private ListView lvwPlans;
        private Button cmdSelect;


		#endregion

		#region Constructor, Destructor, Dispose, and Load of Form

		public Optimum()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			InitializeNonDesigner();
			// Column order must match the values array built in ShowDialog: offset, ETD, ETA, ETE,
			// then distance.
			lvwPlans.Columns.Add("HW", 35, HorizontalAlignment.Left);
			lvwPlans.Columns.Add("ETD", 40, HorizontalAlignment.Center);
			lvwPlans.Columns.Add("ETA", 40, HorizontalAlignment.Center);
			lvwPlans.Columns.Add("ETE", 40, HorizontalAlignment.Center);
			lvwPlans.Columns.Add("Dist (nm)", 50, HorizontalAlignment.Right);
        }


		// Clean up any resources being used.
		protected override void Dispose(bool disposing)
		{
            base.Dispose(disposing);
		}


		#endregion Dispose

		#region Defined by WinForms

		private void InitializeComponent()
		{
            this.lblTitle = new System.Windows.Forms.Label();
            this.lvwPlans = new System.Windows.Forms.ListView();
            this.cmdSelect = new System.Windows.Forms.Button();
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblTitle.ForeColor = System.Drawing.Color.Navy;
            this.lblTitle.Location = new System.Drawing.Point(4, 4);
            this.lblTitle.Size = new System.Drawing.Size(229, 16);
            this.lblTitle.Text = "Optimum Departure";
            // 
            // lvwPlans
            // 
            this.lvwPlans.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular);
            this.lvwPlans.Location = new System.Drawing.Point(4, 28);
            this.lvwPlans.Size = new System.Drawing.Size(232, 182);
            this.lvwPlans.View = System.Windows.Forms.View.Details;
            this.lvwPlans.FullRowSelect = true;
            // 
            // cmdSelect
            // 
            this.cmdSelect.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.cmdSelect.Location = new System.Drawing.Point(172, 214);
            this.cmdSelect.Size = new System.Drawing.Size(64, 20);
            this.cmdSelect.Text = "Select";
            this.cmdSelect.Click += new System.EventHandler(this.cmdSelect_Click);
            // 
            // Optimum
            // 
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lvwPlans);
            this.Controls.Add(this.cmdSelect);
            this.Text = "NavStation";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.Optimum_Paint);

		}

		#endregion

		#region Non-designer initialization

		private void InitializeNonDesigner()
		{
		}


		#endregion

		#region Events

        private void Optimum_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Draws a rule just below the title label, which ends at y = 20.
            e.Graphics.DrawLine(new Pen(Color.Black), 0, 20, 240, 20);
        }

        private void cmdSelect_Click(object sender, System.EventArgs e)
        {
            if (lvwPlans.SelectedIndices.Count == 0)
            {
                MessageBox.Show("A time must be selected.", Brarira.Framework.Application.Title, MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return;
            }

            ListViewItem lv = lvwPlans.Items[lvwPlans.SelectedIndices[0]];

            int hwDiff = 0;
            // The offset column holds "H.W." for zero, otherwise text such as " +3" or "  -2".
            // Trim then int.Parse gives the hour, so " +3" sets _etd to high water plus 3 hours.
            if (lv.Text != "H.W.")
            {
                hwDiff = int.Parse(lv.Text.Trim());
            }
            _etd = _highWaterTime.AddHours(hwDiff);


            // return
            this.DialogResult = DialogResult.Yes;
            // The Yes result is how the caller knows Etd holds a selection.
            this.Close();			
        }

		private void Show()
		{

		}

		#endregion

		#region Public properties

        public DateTime Etd
        {
            get { return _etd; }
        }


		#endregion


		#region Argument-taking overloads

		public DialogResult ShowDialog(PassagePlan originalPlan)
		{
            Cursor.Current = Cursors.WaitCursor;
            _highWaterTime = originalPlan.HighWaterTime;
            _etd = DateTime.MinValue;

            this.lblTitle.Text = "Optimum departure for " + originalPlan.Etd.ToShortDateString();

            // The loop below sets Etd on this copy, so originalPlan's own Etd stays as it was.
            // Only each leg's start and end positions are carried over.
            PassagePlan plan = new PassagePlan();
            PassagePlanLeg leg1;
            foreach (PassagePlanLeg leg2 in originalPlan.Legs)
            {
                leg1 = new PassagePlanLeg(plan);
                leg1.StartPosition = leg2.StartPosition;
                leg1.EndPosition = leg2.EndPosition;
                plan.Legs.Add(leg1);
            }

            double minimumDistance = double.MaxValue;
            this.lvwPlans.BeginUpdate();
            this.lvwPlans.Items.Clear();

            // Runs for offsets -6 through +6 inclusive, giving 13 rows.
            for (int hour = -6; hour < 7; hour++)
            {
                plan.Etd = _highWaterTime.AddHours(hour);
                try
                {
                    plan.Calculate(originalPlan.Chart, originalPlan.Tide);
                }
                catch (ApplicationException ex)
                {
                    // If any hour fails to calculate, the list update is closed and the cursor
                    // restored. Cancel is returned without the form ever being shown.
                    this.lvwPlans.EndUpdate();
                    Cursor.Current = Cursors.Default;
                    MessageBox.Show(ex.Message, Brarira.Framework.Application.Title, MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    return DialogResult.Cancel;
                }

                string text;
                if (hour == 0)
                {
                    text = "H.W.";
                }
                else if (hour > 0)
                {
                    text = " +" + hour.ToString();
                }
                else
                {
                    // A negative hour's ToString already carries its minus sign. The two spaces
                    // pad it to line up with the " +" rows.
                    text = "  " + hour.ToString();
                }
                string[] values = {text, plan.Etd.ToShortTimeString(), 
                                      plan.Eta.ToShortTimeString(),
                                      (plan.Ete.Days * 24 + plan.Ete.Hours).ToString() + ":" + 
                                      plan.Ete.Minutes.ToString("00"),
                                      plan.TrackDistance.ToString("0.0")};
                ListViewItem lvi = new ListViewItem(values);
                lvwPlans.Items.Add(lvi);

                // Strict less-than keeps the earliest departure on a tie. Each new minimum selects
                // its row and clears the earlier ones, so the shortest track is preselected.
                if (plan.TrackDistance < minimumDistance)
                {
                    minimumDistance = plan.TrackDistance;
                    foreach (ListViewItem item in lvwPlans.Items)
                        item.Selected = false;
                    lvi.Selected = true;
                }


            }
            this.lvwPlans.EndUpdate();
            Cursor.Current = Cursors.Default;
            // Shows the form modally; cmdSelect_Click sets the Yes result.
            return this.ShowDialog();
		}


		#endregion

	}
}
