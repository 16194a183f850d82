/*
 * Form that inserts one row, into SeaArea by default or into Region once a sea-area id is passed
 * to ShowDialog. Save validates the name and description, takes the next id from
 * DataAccess.NextId, runs a parameterised INSERT and closes with Yes. After that, Id reads the
 * saved row's id and Name reads the typed name.
 */
#region Using directives

using System;
using System.Drawing;
using System.Data.SqlServerCe;
using System.Windows.Forms;
using Brarira.Windows.Forms;

#endregion

namespace Ixrinex.NavStation.Forms
{
	/// <summary>
	/// Adds a sea area, or with ShowDialog(seaAreaId, name) a region of that sea area. ShowDialog
	/// gives Yes once it is saved, and Id and Name then hold the new row.
	/// </summary>
	public class Location : System.Windows.Forms.Form
	{
		#region Local Variables

		/// <summary>
		/// Holds -1 until a row is saved.
		/// </summary>
		private int _id = -1;
		/// <summary>
		/// -1 means a sea area is added. ShowDialog(seaAreaId, name) sets a real id, which makes
		/// Save insert a region instead.
		/// </summary>
		private int _seaAreaId = -1;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.Label lblDescription;
		private Brarira.Windows.Forms.TextBox txtName;
		private Brarira.Windows.Forms.TextBox txtDescription;
		private System.Windows.Forms.Button cmdSave;

		#endregion

		#region Constructor, Destructor, Dispose, and Load of Form

		public Location()
		{
			InitializeComponent();
		}

		#endregion

		#region Defined by WinForms

		private void InitializeComponent()
		{
			this.lblTitle = new System.Windows.Forms.Label();
			this.lblName = new System.Windows.Forms.Label();
			this.lblDescription = new System.Windows.Forms.Label();
			this.txtName = new Brarira.Windows.Forms.TextBox();
			this.txtDescription = new Brarira.Windows.Forms.TextBox();
			this.cmdSave = new System.Windows.Forms.Button();
			// 
			// lblTitle
			// 
			this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.lblTitle.ForeColor = System.Drawing.Color.Navy;
			this.lblTitle.Location = new System.Drawing.Point(4, 4);
			this.lblTitle.Size = new System.Drawing.Size(229, 16);
			// 
			// lblName, lblDescription
			// 
			this.lblName.Bounds = new System.Drawing.Rectangle(4, 28, 72, 20);
			this.lblName.Text = "Name:";
			this.lblDescription.Bounds = new System.Drawing.Rectangle(4, 52, 72, 20);
			this.lblDescription.Text = "Description:";
			// 
			// txtName, txtDescription
			// 
			this.txtName.Bounds = new System.Drawing.Rectangle(80, 28, 156, 20);
			this.txtName.MaxLength = 50;
			this.txtName.IsMandatory = true;
			this.txtName.Caption = "Name";
			this.txtDescription.Bounds = new System.Drawing.Rectangle(80, 52, 156, 20);
			this.txtDescription.MaxLength = 255;
			this.txtDescription.Caption = "Description";
			// 
			// cmdSave
			// 
			this.cmdSave.Location = new System.Drawing.Point(172, 80);
			this.cmdSave.Size = new System.Drawing.Size(64, 20);
			this.cmdSave.Text = "Save";
			this.cmdSave.Click += new System.EventHandler(this.cmdSave_Click);
			// 
			// Location
			// 
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.lblName);
			this.Controls.Add(this.lblDescription);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.txtDescription);
			this.Controls.Add(this.cmdSave);
			this.Text = "NavStation";
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.Location_Paint);
		}

		#endregion

		#region Events

		private void Location_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			e.Graphics.DrawLine(new Pen(Color.Black), 0, 20, 240, 20);
		}

		private void cmdSave_Click(object sender, System.EventArgs e)
		{
			try
			{
				txtName.Validate();
				txtDescription.Validate();
			}
			catch (ValidationException exc)
			{
				MessageBox.Show(exc.Message, Brarira.Framework.Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				return;
			}

			// A new row goes after the existing ones, so its Id serves as its sort order.
			SqlCeCommand cmd;
			if (_seaAreaId == -1)
			{
				// NextId is asked of the table the row goes into, SeaArea or Region.
				_id = Brarira.Framework.Application.DataAccess.NextId("SeaArea");
				cmd = Brarira.Framework.Application.DataAccess.SQLCommand(
					"INSERT INTO SeaArea (Id, Name, Description, SortOrder) VALUES (?, ?, ?, ?)");
				cmd.Parameters.Add("@Id", System.Data.SqlDbType.Int).Value = _id;
			}
			else
			{
				_id = Brarira.Framework.Application.DataAccess.NextId("Region");
				cmd = Brarira.Framework.Application.DataAccess.SQLCommand(
					"INSERT INTO Region (Id, SeaAreaId, Name, Description, SortOrder) VALUES (?, ?, ?, ?, ?)");
				cmd.Parameters.Add("@Id", System.Data.SqlDbType.Int).Value = _id;
				cmd.Parameters.Add("@SeaAreaId", System.Data.SqlDbType.Int).Value = _seaAreaId;
			}
			// Together with those added above, parameters follow the order of the ? placeholders
			// in the statement, so keep the two in step when changing either.
			cmd.Parameters.Add("@Name", System.Data.SqlDbType.NVarChar).Value = txtName.Text;
			cmd.Parameters.Add("@Description", System.Data.SqlDbType.NVarChar).Value = txtDescription.Text;
			cmd.Parameters.Add("@SortOrder", System.Data.SqlDbType.Int).Value = _id;
			cmd.ExecuteNonQuery();
			cmd.Dispose();

			this.DialogResult = DialogResult.Yes;
			this.Close();
		}

		#endregion

		#region Public properties

		public int Id
		{
			get { return _id; }
		}

		/// <summary>
		/// Hides Form.Name with new, so it gives the typed name only when called through a Location
		/// reference.
		/// </summary>
		public new string Name
		{
			get { return txtName.Text; }
		}

		#endregion

		#region Argument-taking overloads

		/// <summary>Adds a sea area.</summary>
		public new DialogResult ShowDialog()
		{
			// This ShowDialog is new rather than an override, so the title is set only when it is
			// called through a Location reference. Through a Form reference, the base ShowDialog
			// runs unchanged.
			lblTitle.Text = "New Area";
			return base.ShowDialog();
		}

		/// <summary>Adds a region to the given sea area.</summary>
		public DialogResult ShowDialog(int seaAreaId, string seaAreaName)
		{
			_seaAreaId = seaAreaId;
			lblTitle.Text = "New Region (" + seaAreaName + ")";
			return base.ShowDialog();
		}

		#endregion
	}
}
