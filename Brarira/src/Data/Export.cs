/*
 * Presents a two-step wizard for choosing database tables to export and an output format. The
 * constructor lists the tables found through the given SQL Server CE connection as checkable items
 * on the first panel. Next moves to the second panel only once some table is checked, and Previous
 * moves back. Finish closes the form with DialogResult.Yes, after which the caller reads Tables
 * and Format.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlServerCe;

namespace Brarira.Data
{
	public enum ExportFormat
	{
		Sql,
		Csv,
		Xml
	}
}

namespace Brarira.Data.Forms
{
	public  class Export : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel pnl1;
		private System.Windows.Forms.Panel pnl2;
		private System.Windows.Forms.RadioButton optFormatSql;
		private System.Windows.Forms.RadioButton optFormatCsv;
		private System.Windows.Forms.RadioButton optFormatXml;
		private System.Windows.Forms.ListView lvwTables;
		private System.Windows.Forms.Button btnSelectNone;
		private System.Windows.Forms.Button btnSelectAll;
		private System.Windows.Forms.Button btnNext;
		private System.Windows.Forms.Button btnFinish;
		private System.Windows.Forms.Label lblFormat;
		private System.Windows.Forms.Button btnPrevious;

		public Export(SqlCeConnection dbConnection)
		{
			this.InitializeComponent();
			// Both panels are placed at the origin so that toggling Visible swaps them in the same
			// spot, even though the designer puts pnl2 to the right at x=248.
			pnl1.Location = new Point(0, 0);
			pnl2.Location = new Point(0, 0);

			// populate the list of tables
			SqlCeCommand selCommand = new SqlCeCommand("select * from information_schema.tables where table_type = 'TABLE' ORDER BY table_name", dbConnection);
			// The connection must already be open, because the reader is executed here; table
			// names arrive sorted by name and each becomes an unchecked list item.
			SqlCeDataReader dr = selCommand.ExecuteReader();
			while (dr.Read())
				lvwTables.Items.Add(new ListViewItem(dr["TABLE_NAME"].ToString()));
			dr.Close();
		}

		private void InitializeComponent()
		{
			this.pnl1 = new System.Windows.Forms.Panel();
			this.btnNext = new System.Windows.Forms.Button();
			this.lvwTables = new System.Windows.Forms.ListView();
			this.btnSelectNone = new System.Windows.Forms.Button();
			this.btnSelectAll = new System.Windows.Forms.Button();
			this.pnl2 = new System.Windows.Forms.Panel();
			this.btnPrevious = new System.Windows.Forms.Button();
			this.btnFinish = new System.Windows.Forms.Button();
			this.optFormatCsv = new System.Windows.Forms.RadioButton();
			this.optFormatSql = new System.Windows.Forms.RadioButton();
			this.optFormatXml = new System.Windows.Forms.RadioButton();
			this.lblFormat = new System.Windows.Forms.Label();
			// 
			// pnl1
			// 
			this.pnl1.Controls.Add(this.btnNext);
			this.pnl1.Controls.Add(this.lvwTables);
			this.pnl1.Controls.Add(this.btnSelectNone);
			this.pnl1.Controls.Add(this.btnSelectAll);
			this.pnl1.Size = new System.Drawing.Size(240, 268);
			// 
			// btnNext
			// 
			this.btnNext.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.btnNext.Location = new System.Drawing.Point(168, 240);
			this.btnNext.Size = new System.Drawing.Size(64, 20);
			this.btnNext.Text = "Next";
			this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
			// 
			// lvwTables
			// 
			this.lvwTables.CheckBoxes = true;
			this.lvwTables.Location = new System.Drawing.Point(4, 4);
			this.lvwTables.Size = new System.Drawing.Size(228, 228);
			this.lvwTables.View = System.Windows.Forms.View.List;
			// 
			// btnSelectNone
			// 
			this.btnSelectNone.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.btnSelectNone.Location = new System.Drawing.Point(100, 240);
			this.btnSelectNone.Size = new System.Drawing.Size(64, 20);
			this.btnSelectNone.Text = "Select None";
			this.btnSelectNone.Click += new System.EventHandler(this.btnSelectNone_Click);
			// 
			// btnSelectAll
			// 
			this.btnSelectAll.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.btnSelectAll.Location = new System.Drawing.Point(32, 240);
			this.btnSelectAll.Size = new System.Drawing.Size(64, 20);
			this.btnSelectAll.Text = "Select All";
			this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
			// 
			// pnl2
			// 
			this.pnl2.Controls.Add(this.lblFormat);
			this.pnl2.Controls.Add(this.btnPrevious);
			this.pnl2.Controls.Add(this.btnFinish);
			this.pnl2.Controls.Add(this.optFormatCsv);
			this.pnl2.Controls.Add(this.optFormatSql);
			this.pnl2.Controls.Add(this.optFormatXml);
			this.pnl2.Location = new System.Drawing.Point(248, 0);
			this.pnl2.Size = new System.Drawing.Size(240, 268);
			this.pnl2.Visible = false;
			// 
			// btnPrevious
			// 
			this.btnPrevious.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.btnPrevious.Location = new System.Drawing.Point(100, 112);
			this.btnPrevious.Size = new System.Drawing.Size(64, 20);
			this.btnPrevious.Text = "Previous";
			this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
			// 
			// btnFinish
			// 
			this.btnFinish.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.btnFinish.Location = new System.Drawing.Point(168, 112);
			this.btnFinish.Size = new System.Drawing.Size(64, 20);
			this.btnFinish.Text = "Finish";
			this.btnFinish.Click += new System.EventHandler(this.btnFinish_Click);
			// 
			// optFormatCsv
			// 
			this.optFormatCsv.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.optFormatCsv.Location = new System.Drawing.Point(16, 32);
			this.optFormatCsv.Text = "CSV";
			// 
			// optFormatSql
			// 
			this.optFormatSql.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.optFormatSql.Location = new System.Drawing.Point(16, 52);
			this.optFormatSql.Text = "SQL";
			// 
			// optFormatXml
			// 
			this.optFormatXml.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.optFormatXml.Location = new System.Drawing.Point(16, 72);
			this.optFormatXml.Text = "XML";
			// 
			// lblFormat
			// 
			this.lblFormat.Location = new System.Drawing.Point(8, 8);
			this.lblFormat.Size = new System.Drawing.Size(224, 20);
			this.lblFormat.Text = "Select format option:";
			// 
			// Export
			// 
			this.ClientSize = new System.Drawing.Size(1038, 359);
			this.Controls.Add(this.pnl2);
			this.Controls.Add(this.pnl1);
			this.MinimizeBox = false;
			this.Text = "Export";
			this.Load += new System.EventHandler(this.Export_Load);

		}

		private void Export_Load(object sender, System.EventArgs e)
		{
			// CSV is the default choice each time the form loads.
			this.optFormatCsv.Checked = true;
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		public ExportFormat Format
		{
			get
			{
				// SQL is tested first; if no option is checked, the result falls through to Xml.
				if (this.optFormatSql.Checked)
					return ExportFormat.Sql;
				else if (this.optFormatCsv.Checked)
					return ExportFormat.Csv;
				else
					return ExportFormat.Xml;
			}
		}

		public ArrayList Tables
		{
			get
			{
				// Builds a new list on every read, holding the checked table names in list order.
				ArrayList al = new ArrayList();
				foreach (ListViewItem item in this.lvwTables.Items)
					if (item.Checked)
						al.Add(item.Text);
				return al;
			}
		}

		private void btnSelectNone_Click(object sender, System.EventArgs e)
		{
			foreach (ListViewItem item in this.lvwTables.Items)
				item.Checked = false;
		}

		private void btnSelectAll_Click(object sender, System.EventArgs e)
		{
			foreach (ListViewItem item in this.lvwTables.Items)
				item.Checked = true;
		}

		private void btnNext_Click(object sender, System.EventArgs e)
		{
			// make sure at least one table is selected
			if (Tables.Count==0)
				MessageBox.Show("At least one table must be selected.", "Export", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
			else
			{
				pnl1.Visible = false;
				pnl2.Visible = true;
			}
		}

		private void btnPrevious_Click(object sender, System.EventArgs e)
		{
			pnl1.Visible = true;
			pnl2.Visible = false;
		}

		private void btnFinish_Click(object sender, System.EventArgs e)
		{
			// return finish value
			this.DialogResult = DialogResult.Yes;
			this.Close();
		}
	}
}
