/*
 * Shows a MonthCalendar limited to one selected day, under a title and a divider line drawn at y
 * 20.
 */
#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace Ixrinex.NavStation.Forms
{
	/// <summary>
	/// Date picker for the tide page. ShowDialog gives Yes once a date is selected, and Date holds
	/// it.
	/// </summary>
	public class Calendar : System.Windows.Forms.Form
	{
		#region Local Variables

		private Label lblTitle;
		private MonthCalendar calDate;
		private Button cmdSelect;

		#endregion

		#region Constructor, Destructor, Dispose, and Load of Form

		public Calendar()
		{
			InitializeComponent();
		}

		#endregion

		#region Defined by WinForms

		private void InitializeComponent()
		{
			this.lblTitle = new System.Windows.Forms.Label();
			this.calDate = new System.Windows.Forms.MonthCalendar();
			this.cmdSelect = new System.Windows.Forms.Button();
			// 
			// lblTitle
			// 
			this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.lblTitle.ForeColor = System.Drawing.Color.Navy;
			this.lblTitle.Location = new System.Drawing.Point(4, 4);
			this.lblTitle.Size = new System.Drawing.Size(229, 16);
			this.lblTitle.Text = "Select Date";
			// 
			// calDate
			// 
			this.calDate.Location = new System.Drawing.Point(4, 28);
			this.calDate.MaxSelectionCount = 1;
			// 
			// cmdSelect
			// 
			this.cmdSelect.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.cmdSelect.Location = new System.Drawing.Point(172, 214);
			this.cmdSelect.Size = new System.Drawing.Size(64, 20);
			this.cmdSelect.Text = "Select";
			this.cmdSelect.Click += new System.EventHandler(this.cmdSelect_Click);
			// 
			// Calendar
			// 
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.calDate);
			this.Controls.Add(this.cmdSelect);
			this.Text = "NavStation";
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.Calendar_Paint);
		}

		#endregion

		#region Events

		private void Calendar_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			e.Graphics.DrawLine(new Pen(Color.Black), 0, 20, 240, 20);
		}

		private void cmdSelect_Click(object sender, System.EventArgs e)
		{
			// Only this button gives Yes, and closing the form any other way gives a different
			// result.
			this.DialogResult = DialogResult.Yes;
			this.Close();
		}

		#endregion

		#region Public properties

		public DateTime Date
		{
			// SelectionStart with its time stripped, so callers get midnight of the chosen day.
			get { return calDate.SelectionStart.Date; }
		}

		#endregion
	}
}
