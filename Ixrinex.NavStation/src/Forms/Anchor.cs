/*
 * Anchoring dialog for one Tide. ShowDialog(Tide) loads draft and clearance from Settings and
 * resets the other inputs. Calculate validates the inputs, saves draft and clearance back, and
 * finds the height of tide at the chosen time with HeightAt. It then shifts the sounded depth by
 * the tide's fall to MinHeight and its rise to MaxHeight. The low-water depth is compared with
 * draft plus clearance, converted to the tide's height units.
 */
#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;
using Brarira.Windows.Forms;

#endregion

namespace Ixrinex.NavStation.Forms
{
	/// <summary>
	/// Anchoring on the tide page: from a depth sounded at a time of the tide's day, gives the
	/// height of tide then and the depth at the day's lowest and highest water, against the
	/// draft and clearance (metres), which are kept in the settings.
	/// </summary>
	public class Anchor : System.Windows.Forms.Form
	{
		#region Local Variables

		/// <summary>
		/// Set by ShowDialog(Tide), and Calculate and HeightAt read it, so the form must be shown
		/// through that overload.
		/// </summary>
		private Tide _tide;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Label lblDraft;
		private System.Windows.Forms.Label lblClearance;
		private System.Windows.Forms.Label lblTime;
		private System.Windows.Forms.Label lblDepth;
		private System.Windows.Forms.Label lblResult;
		private Brarira.Windows.Forms.TextBox txtDraft;
		private Brarira.Windows.Forms.TextBox txtClearance;
		private Brarira.Windows.Forms.TextBox txtDepth;
		private System.Windows.Forms.DateTimePicker dteTime;
		private System.Windows.Forms.Button cmdCalculate;

		#endregion

		#region Constructor, Destructor, Dispose, and Load of Form

		public Anchor()
		{
			InitializeComponent();
		}

		#endregion

		#region Defined by WinForms

		private void InitializeComponent()
		{
			this.lblTitle = new System.Windows.Forms.Label();
			this.lblDraft = new System.Windows.Forms.Label();
			this.lblClearance = new System.Windows.Forms.Label();
			this.lblTime = new System.Windows.Forms.Label();
			this.lblDepth = new System.Windows.Forms.Label();
			this.lblResult = new System.Windows.Forms.Label();
			this.txtDraft = new Brarira.Windows.Forms.TextBox();
			this.txtClearance = new Brarira.Windows.Forms.TextBox();
			this.txtDepth = new Brarira.Windows.Forms.TextBox();
			this.dteTime = new System.Windows.Forms.DateTimePicker();
			this.cmdCalculate = new System.Windows.Forms.Button();
			// 
			// lblTitle
			// 
			this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.lblTitle.ForeColor = System.Drawing.Color.Navy;
			this.lblTitle.Location = new System.Drawing.Point(4, 4);
			this.lblTitle.Size = new System.Drawing.Size(229, 16);
			this.lblTitle.Text = "Anchoring";
			// 
			// labels
			// 
			this.lblDraft.Bounds = new System.Drawing.Rectangle(4, 28, 96, 20);
			this.lblDraft.Text = "Draft (m):";
			this.lblClearance.Bounds = new System.Drawing.Rectangle(4, 52, 96, 20);
			this.lblClearance.Text = "Clearance (m):";
			this.lblTime.Bounds = new System.Drawing.Rectangle(4, 76, 96, 20);
			this.lblTime.Text = "Time:";
			this.lblDepth.Bounds = new System.Drawing.Rectangle(4, 100, 96, 20);
			this.lblDepth.Text = "Depth:";
			this.lblResult.Bounds = new System.Drawing.Rectangle(4, 152, 232, 80);
			// 
			// txtDraft, txtClearance, txtDepth
			// 
			this.txtDraft.Bounds = new System.Drawing.Rectangle(104, 28, 56, 20);
			this.txtDraft.Style = TextBoxStyle.Numeric;
			this.txtDraft.DecimalPlaces = 1;
			this.txtDraft.MinNumericValue = 0;
			this.txtDraft.IsMandatory = true;
			this.txtDraft.Caption = "Draft";
			this.txtClearance.Bounds = new System.Drawing.Rectangle(104, 52, 56, 20);
			this.txtClearance.Style = TextBoxStyle.Numeric;
			this.txtClearance.DecimalPlaces = 1;
			this.txtClearance.MinNumericValue = 0;
			this.txtClearance.IsMandatory = true;
			this.txtClearance.Caption = "Clearance";
			this.txtDepth.Bounds = new System.Drawing.Rectangle(104, 100, 56, 20);
			this.txtDepth.Style = TextBoxStyle.Numeric;
			this.txtDepth.DecimalPlaces = 1;
			this.txtDepth.MinNumericValue = 0;
			this.txtDepth.IsMandatory = true;
			this.txtDepth.Caption = "Depth";
			// 
			// dteTime
			// 
			this.dteTime.Bounds = new System.Drawing.Rectangle(104, 76, 56, 20);
			this.dteTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dteTime.CustomFormat = "HH:mm";
			this.dteTime.ShowUpDown = true;
			// 
			// cmdCalculate
			// 
			this.cmdCalculate.Location = new System.Drawing.Point(152, 124);
			this.cmdCalculate.Size = new System.Drawing.Size(84, 20);
			this.cmdCalculate.Text = "Calculate";
			this.cmdCalculate.Click += new System.EventHandler(this.cmdCalculate_Click);
			// 
			// Anchor
			// 
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.lblDraft);
			this.Controls.Add(this.lblClearance);
			this.Controls.Add(this.lblTime);
			this.Controls.Add(this.lblDepth);
			this.Controls.Add(this.lblResult);
			this.Controls.Add(this.txtDraft);
			this.Controls.Add(this.txtClearance);
			this.Controls.Add(this.txtDepth);
			this.Controls.Add(this.dteTime);
			this.Controls.Add(this.cmdCalculate);
			this.Text = "NavStation";
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.Anchor_Paint);
		}

		#endregion

		#region Events

		private void Anchor_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			e.Graphics.DrawLine(new Pen(Color.Black), 0, 20, 240, 20);
		}

		private void cmdCalculate_Click(object sender, System.EventArgs e)
		{
			try
			{
				txtDraft.Validate();
				txtClearance.Validate();
				txtDepth.Validate();
			}
			catch (ValidationException exc)
			{
				MessageBox.Show(exc.Message, Brarira.Framework.Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				return;
			}

			// Saved before the calculation, which reads the draft and clearance back from
			// Settings.
			Settings.Draft = txtDraft.NumericValue;
			Settings.Clearance = txtClearance.NumericValue;
			Settings.Save();

			// The sounding is taken at the given time, so the depth at any other time differs
			// from it by the change in the height of tide.
			double height = HeightAt(_tide.Date.Add(dteTime.Value.TimeOfDay));
			// Example: 5.0 sounded at height 2.0, with MinHeight 0.5 and MaxHeight 3.0, gives 3.5
			// at low water and 6.0 at high water.
			double lowDepth = txtDepth.NumericValue - (height - _tide.MinHeight);
			double highDepth = txtDepth.NumericValue + (_tide.MaxHeight - height);
			// Draft and clearance are in metres, and converting them to the tide's units lets them
			// be compared with the depths.
			double required = Tide.ConvertHeight(Settings.Draft + Settings.Clearance, Tide.UNITS_METRES, _tide.HeightUnits);
			string units = " " + _tide.HeightUnitsAbbrev;

			lblResult.Text = "Height of tide: " + height.ToString("n1") + units +
				"\nDepth at low water: " + lowDepth.ToString("n1") + units +
				"\nDepth at high water: " + highDepth.ToString("n1") + units +
				"\nDepth required: " + required.ToString("n1") + units;
			if (lowDepth < required)
				lblResult.Text += "\nNot enough depth at low water.";
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Height of tide at a time of the tide's day, between the two calculated points around it.
		/// </summary>
		private double HeightAt(DateTime time)
		{
			// Walks the calculated points in order and interpolates linearly between the pair
			// around the time: points of 1.0 at 10:00 and 2.0 at 11:00 give 1.5 at 10:30. A time
			// at or before the first point gets that point's height, and a time after the last
			// point gets the last height.
			TideHeight previous = (TideHeight)_tide.Heights[0];
			foreach (TideHeight next in _tide.Heights)
			{
				if (next.Time >= time)
				{
					if (next.Time == previous.Time)
						return next.Height;
					return previous.Height + (next.Height - previous.Height) * (time - previous.Time).TotalMinutes / (next.Time - previous.Time).TotalMinutes;
				}
				previous = next;
			}
			return previous.Height;
		}

		#endregion

		#region Argument-taking overloads

		public DialogResult ShowDialog(Tide tide)
		{
			_tide = tide;
			txtDraft.Text = Settings.Draft.ToString("n1");
			txtClearance.Text = Settings.Clearance.ToString("n1");
			txtDepth.Text = "";
			// The time starts at now, but only its time of day is used, on the tide's date.
			dteTime.Value = DateTime.Now;
			lblResult.Text = "";
			lblTitle.Text = "Anchoring - " + tide.Port.Name;
			return this.ShowDialog();
		}

		#endregion
	}
}
