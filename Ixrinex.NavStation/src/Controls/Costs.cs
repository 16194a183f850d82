/*
 * Shows a year's expense records as a list or as a per-category summary, and opens one record in
 * an edit form, switching between two overlapping panels on a 240 by 268 pixel page. The caller
 * passes in a toolbar; buttons are added to it here, and clicks are routed by each button's
 * ImageIndex to SetView, ShowCost, SaveCost or DeleteCost. ShowCosts must be called first to fill
 * the year combo and show the list. SetView fills each ListView from the database only while it is
 * empty, so a year change, save or delete clears both lists to force a reload. The _cost field
 * holds the record being edited or deleted; ShowCost or DeleteCost sets it, and SetView, SaveCost
 * and DeleteCost read it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using System.Collections.Generic;
using Brarira.Framework;
using Brarira.Data;
using Brarira.Windows.Forms;
using Ixrinex.NavStation;

namespace Ixrinex.NavStation.Controls
{
    public class Costs : Brarira.Framework.Forms.PageControl
    {
        /// <summary>
        /// Selects what SetView shows: List and Summary share pnlList and differ only in which
        /// ListView is visible, while Detail shows pnlDetail.
        /// </summary>
        private enum CostsView
        {
            List = 0,
            Summary = 1,
            Detail = 2
        }

        /// <summary>
        /// Each value is the position of a button added to tbrCosts in InitializeNonDesigner, in
        /// the same order, and is used only as an index into Buttons; click handling matches on
        /// ImageIndex instead.
        /// </summary>
        private enum ToolbarAction
        {
            List = 0,
            Summary = 1,
            New = 2,
            Goto = 3,
            Save = 4,
            Delete = 5
        }

        /// <summary>
        /// Null until ShowCost or DeleteCost assigns it, so SetView(Detail) and SaveCost depend on
        /// ShowCost having run first.
        /// </summary>
        private Cost _cost;
        private ToolBar tbrCosts;
        private Panel pnlList;
        private Panel pnlDetail;
        private Label lblCostsTitle;
        private Label lblCostTitle;
        private System.Windows.Forms.ListView lvwCosts;
        private Label lblCostDate;
        private Label lblCostDescription;
        private Label lblUnitCost;
        private Label lblQuantity;
        private Label lblTotalCost;
        private Label lblCostTotalCaption;
        private Label lblCostTotal;
        private Label lblCostCategory;
        private Brarira.Windows.Forms.TextBox txtCostDescription;
        private Brarira.Windows.Forms.ComboBox cboCostCategory;
        private Brarira.Windows.Forms.TextBox txtUnitCost;
        private Brarira.Windows.Forms.TextBox txtQuantity;
        private Brarira.Windows.Forms.TextBox txtTotalCost;
        private System.Windows.Forms.DateTimePicker dteCostDate;
        private System.Windows.Forms.ComboBox cboYear;
        private Label lblYear;
        private System.Windows.Forms.ListView lvwSummary;

        /// <summary>
        /// tbrCosts must be stored before InitializeNonDesigner runs, because that method adds
        /// buttons to it and hooks its click event.
        /// </summary>
        public Costs(ToolBar tbrCosts)
        {
            this.tbrCosts = tbrCosts;

            InitializeComponent();
            // Runs after InitializeComponent because it parents the new editors to pnlDetail,
            // which InitializeComponent creates.
            InitializeNonDesigner();

            this.Size = new Size(240, 268);

            // InitializeComponent places pnlDetail at x 540; moving both panels to the origin
            // makes them overlap, and SetView keeps only one of them visible.
            pnlList.Location = new Point(0, 0);
            pnlDetail.Location = new Point(0, 0);

            // Loaded only here, so the category choices stay fixed for the life of the control,
            // ordered by SortOrder.
            cboCostCategory.Load(Brarira.Framework.Application.DataAccess.ExecuteSQLReader("SELECT * FROM CostCategory ORDER BY SortOrder"), "Id", "Description");

            // lvwCosts
            lvwCosts.Font = new Font("Microsoft Sans Serif", 7F, FontStyle.Regular);


            lvwCosts.Columns.Add("Description", 100, HorizontalAlignment.Left);
            lvwCosts.Columns.Add("Date", 60, HorizontalAlignment.Center);
            lvwCosts.Columns.Add("Cost", 40, HorizontalAlignment.Right);
            lvwCosts.Columns.Add("Category", 80, HorizontalAlignment.Left);
            // This zero-width column carries the record Id. Goto and Delete read it as the last
            // subitem, so it must stay the last column and the last value in each row that SetView
            // builds.
            lvwCosts.Columns.Add("Id", 0, HorizontalAlignment.Left);

            // lvwSummary
            lvwSummary.Font = new Font("Microsoft Sans Serif", 7F, FontStyle.Regular);

            lvwSummary.Columns.Add("Category", 100, HorizontalAlignment.Left);
            lvwSummary.Columns.Add("Total", 60, HorizontalAlignment.Right);
            lvwSummary.Columns.Add("%", 40, HorizontalAlignment.Right);
        }

        protected override void Dispose(bool disposing)
		{
			base.Dispose (disposing);
		}

        #region InitializeComponent

        /// <summary>
        /// Builds the list panel, with the year picker, both ListViews sharing the same bounds and
        /// the total labels, and the detail panel's labels. Both panels start hidden and share
        /// pnl_Paint for the rule under the title.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlList = new System.Windows.Forms.Panel();
            this.lblYear = new System.Windows.Forms.Label();
            this.cboYear = new System.Windows.Forms.ComboBox();
            this.lvwCosts = new System.Windows.Forms.ListView();
            this.lblCostsTitle = new System.Windows.Forms.Label();
            this.lblCostTotalCaption = new System.Windows.Forms.Label();
            this.lblCostTotal = new System.Windows.Forms.Label();
            this.pnlDetail = new System.Windows.Forms.Panel();
            this.lblCostCategory = new System.Windows.Forms.Label();
            this.lblTotalCost = new System.Windows.Forms.Label();
            this.lblQuantity = new System.Windows.Forms.Label();
            this.lblUnitCost = new System.Windows.Forms.Label();
            this.lblCostDate = new System.Windows.Forms.Label();
            this.lblCostDescription = new System.Windows.Forms.Label();
            this.lblCostTitle = new System.Windows.Forms.Label();
            this.lvwSummary = new System.Windows.Forms.ListView();
            // 
            // pnlList
            // 
            this.pnlList.Controls.Add(this.lblYear);
            this.pnlList.Controls.Add(this.cboYear);
            this.pnlList.Controls.Add(this.lblCostTotalCaption);
            this.pnlList.Controls.Add(this.lblCostTotal);
            this.pnlList.Controls.Add(this.lblCostsTitle);
            this.pnlList.Controls.Add(this.lvwCosts);
            this.pnlList.Controls.Add(this.lvwSummary);
            this.pnlList.Size = new System.Drawing.Size(240, 268);
            this.pnlList.Visible = false;
            this.pnlList.Paint += new System.Windows.Forms.PaintEventHandler(this.pnl_Paint);
            // 
            // lblYear
            // 
            this.lblYear.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.lblYear.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblYear.Location = new System.Drawing.Point(8, 28);
            this.lblYear.Size = new System.Drawing.Size(32, 20);
            this.lblYear.Text = "Year:";
            // 
            // cboYear
            // 
            this.cboYear.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.cboYear.Location = new System.Drawing.Point(40, 28);
            this.cboYear.Size = new System.Drawing.Size(64, 21);
            this.cboYear.SelectedIndexChanged += new System.EventHandler(this.cboYear_SelectedIndexChanged);
            // 
            // lvwCosts
            // 
            this.lvwCosts.FullRowSelect = true;
            this.lvwCosts.Location = new System.Drawing.Point(4, 56);
            this.lvwCosts.Size = new System.Drawing.Size(232, 184);
            this.lvwCosts.View = System.Windows.Forms.View.Details;
            this.lvwCosts.SelectedIndexChanged += new System.EventHandler(this.lvwCosts_SelectedIndexChanged);
            // 
            // lblCostsTitle
            // 
            this.lblCostsTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblCostsTitle.ForeColor = System.Drawing.Color.Navy;
            this.lblCostsTitle.Location = new System.Drawing.Point(4, 4);
            this.lblCostsTitle.Size = new System.Drawing.Size(200, 16);
            this.lblCostsTitle.Text = "Expenses";
            // 
            // lblCostTotalCaption
            // 
            this.lblCostTotalCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.lblCostTotalCaption.Location = new System.Drawing.Point(4, 244);
            this.lblCostTotalCaption.Size = new System.Drawing.Size(80, 16);
            this.lblCostTotalCaption.Text = "Total";
            // 
            // lblCostTotal
            // 
            this.lblCostTotal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.lblCostTotal.Location = new System.Drawing.Point(136, 244);
            this.lblCostTotal.Size = new System.Drawing.Size(80, 16);
            this.lblCostTotal.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // pnlDetail
            // 
            this.pnlDetail.Controls.Add(this.lblCostCategory);
            this.pnlDetail.Controls.Add(this.lblTotalCost);
            this.pnlDetail.Controls.Add(this.lblQuantity);
            this.pnlDetail.Controls.Add(this.lblUnitCost);
            this.pnlDetail.Controls.Add(this.lblCostDate);
            this.pnlDetail.Controls.Add(this.lblCostDescription);
            this.pnlDetail.Controls.Add(this.lblCostTitle);
            this.pnlDetail.Location = new System.Drawing.Point(540, 0);
            this.pnlDetail.Size = new System.Drawing.Size(240, 268);
            this.pnlDetail.Visible = false;
            this.pnlDetail.Paint += new System.Windows.Forms.PaintEventHandler(this.pnl_Paint);
            // 
            // lblCostCategory
            // 
            this.lblCostCategory.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.lblCostCategory.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCostCategory.Location = new System.Drawing.Point(4, 76);
            this.lblCostCategory.Size = new System.Drawing.Size(65, 20);
            this.lblCostCategory.Text = "Category:";
            // 
            // lblTotalCost
            // 
            this.lblTotalCost.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.lblTotalCost.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblTotalCost.Location = new System.Drawing.Point(4, 172);
            this.lblTotalCost.Size = new System.Drawing.Size(65, 20);
            this.lblTotalCost.Text = "Total Cost:";
            // 
            // lblQuantity
            // 
            this.lblQuantity.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.lblQuantity.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblQuantity.Location = new System.Drawing.Point(4, 148);
            this.lblQuantity.Size = new System.Drawing.Size(65, 20);
            this.lblQuantity.Text = "Quantity:";
            // 
            // lblUnitCost
            // 
            this.lblUnitCost.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.lblUnitCost.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblUnitCost.Location = new System.Drawing.Point(4, 124);
            this.lblUnitCost.Size = new System.Drawing.Size(65, 20);
            this.lblUnitCost.Text = "Unit Cost:";
            // 
            // lblCostDate
            // 
            this.lblCostDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.lblCostDate.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCostDate.Location = new System.Drawing.Point(4, 100);
            this.lblCostDate.Size = new System.Drawing.Size(65, 20);
            this.lblCostDate.Text = "Date:";
            // 
            // lblCostDescription
            // 
            this.lblCostDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.lblCostDescription.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCostDescription.Location = new System.Drawing.Point(4, 52);
            this.lblCostDescription.Size = new System.Drawing.Size(65, 20);
            this.lblCostDescription.Text = "Description:";
            // 
            // lblCostTitle
            // 
            this.lblCostTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblCostTitle.ForeColor = System.Drawing.Color.Navy;
            this.lblCostTitle.Location = new System.Drawing.Point(4, 4);
            this.lblCostTitle.Size = new System.Drawing.Size(200, 16);
            this.lblCostTitle.Text = "Expense";
            // 
            // lvwSummary
            // 
            this.lvwSummary.FullRowSelect = true;
            this.lvwSummary.Location = new System.Drawing.Point(4, 56);
            this.lvwSummary.Size = new System.Drawing.Size(232, 184);
            this.lvwSummary.View = System.Windows.Forms.View.Details;
            this.lvwSummary.Visible = false;
            // 
            // Costs
            // 
            this.ClientSize = new System.Drawing.Size(1022, 663);
            this.Controls.Add(this.pnlDetail);
            this.Controls.Add(this.pnlList);
            this.Text = "NavStation";

        }

        /// <summary>
        /// Creates the detail editors and the toolbar buttons; setting Parent is what attaches each
        /// editor to pnlDetail.
        /// </summary>
        private void InitializeNonDesigner()
        {
            this.txtCostDescription = new Brarira.Windows.Forms.TextBox();
            this.txtUnitCost = new Brarira.Windows.Forms.TextBox();
            this.txtQuantity = new Brarira.Windows.Forms.TextBox();
            this.txtTotalCost = new Brarira.Windows.Forms.TextBox();
            this.dteCostDate = new System.Windows.Forms.DateTimePicker();
            this.cboCostCategory = new Brarira.Windows.Forms.ComboBox();

            this.txtTotalCost.Parent = this.pnlDetail;
            this.txtQuantity.Parent = this.pnlDetail;
            this.txtUnitCost.Parent = this.pnlDetail;
            this.txtCostDescription.Parent = this.pnlDetail;
            this.dteCostDate.Parent = this.pnlDetail;
            this.cboCostCategory.Parent = this.pnlDetail;

            // txtCostDescription
            this.txtCostDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.txtCostDescription.Bounds = new System.Drawing.Rectangle(80, 52, 136, 20);
            this.txtCostDescription.MaxLength = 50;
            this.txtCostDescription.IsMandatory = true;
            
            // txtUnitCost
            this.txtUnitCost.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            // Unit cost and quantity are numeric with two decimals and a minimum of zero, and both
            // are mandatory, so SaveCost's Validate calls can reject them.
            this.txtUnitCost.Bounds = new System.Drawing.Rectangle(80, 124, 68, 20);
            this.txtUnitCost.MaxLength = 10;
            this.txtUnitCost.Style = Brarira.Windows.Forms.TextBoxStyle.Numeric;
            this.txtUnitCost.DecimalPlaces = 2;
            this.txtUnitCost.MinNumericValue = 0;
            this.txtUnitCost.IsMandatory = true;

            // txtQuantity
            this.txtQuantity.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.txtQuantity.Bounds = new System.Drawing.Rectangle(80, 148, 68, 20);
            this.txtQuantity.MaxLength = 10;
            this.txtQuantity.Style = Brarira.Windows.Forms.TextBoxStyle.Numeric;
            this.txtQuantity.DecimalPlaces = 2;
            this.txtQuantity.MinNumericValue = 0;
            this.txtQuantity.IsMandatory = true;

            // txtTotalCost
            this.txtTotalCost.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            // Read-only, and neither validated nor read by SaveCost; it only displays the
            // TotalCost of the loaded record.
            this.txtTotalCost.Bounds = new System.Drawing.Rectangle(80, 172, 68, 20);
            this.txtTotalCost.MaxLength = 10;
            this.txtTotalCost.Style = Brarira.Windows.Forms.TextBoxStyle.Numeric;
            this.txtTotalCost.DecimalPlaces = 2;
            this.txtTotalCost.MinNumericValue = 0;
            this.txtTotalCost.ReadOnly = true;

            // dteCostDate
            this.dteCostDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular);
            this.dteCostDate.Bounds = new System.Drawing.Rectangle(80, 100, 80, 20);
            this.dteCostDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            
            // cboCostCategory
            this.cboCostCategory.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.cboCostCategory.Location = new System.Drawing.Point(80, 76);
            this.cboCostCategory.Size = new System.Drawing.Size(136, 20);
            this.cboCostCategory.IsMandatory = true;

            // ToolBar
            this.tbrCosts.Buttons.Add(new System.Windows.Forms.ToolBarButton());
            // The Buttons indexes line up with ToolbarAction only if tbrCosts has no buttons
            // beforehand and the buttons are added in exactly this order.
            this.tbrCosts.Buttons[(int)ToolbarAction.List].ImageIndex = (int)ToolBarImage.Find;
            this.tbrCosts.Buttons.Add(new System.Windows.Forms.ToolBarButton());
            this.tbrCosts.Buttons[(int)ToolbarAction.Summary].ImageIndex = (int)ToolBarImage.Pie;
            this.tbrCosts.Buttons.Add(new System.Windows.Forms.ToolBarButton());
            this.tbrCosts.Buttons[(int)ToolbarAction.New].ImageIndex = (int)ToolBarImage.New;
            this.tbrCosts.Buttons.Add(new System.Windows.Forms.ToolBarButton());
            this.tbrCosts.Buttons[(int)ToolbarAction.Goto].ImageIndex = (int)ToolBarImage.Goto;
            this.tbrCosts.Buttons.Add(new System.Windows.Forms.ToolBarButton());
            this.tbrCosts.Buttons[(int)ToolbarAction.Save].ImageIndex = (int)ToolBarImage.Save;
            this.tbrCosts.Buttons.Add(new System.Windows.Forms.ToolBarButton());
            this.tbrCosts.Buttons[(int)ToolbarAction.Delete].ImageIndex = (int)ToolBarImage.Delete;
            this.tbrCosts.Buttons.Add(new System.Windows.Forms.ToolBarButton());
            this.tbrCosts.ButtonClick += new ToolBarButtonClickEventHandler(this.tbrCosts_ButtonClick);
        }

        #endregion InitializeComponent

        /// <summary>
        /// Setting SelectedIndex to 0 below raises cboYear_SelectedIndexChanged, which clears both
        /// lists and calls SetView; the explicit SetView(List) that follows then forces the list
        /// view whatever view was showing before.
        /// </summary>
        public void ShowCosts()
        {
            Cursor.Current = Cursors.WaitCursor;
            
            cboYear.Items.Clear();

            // Fill the Combo with the list of years that have costs
            SqlCeDataReader dr = Cost.GetYearsReader();
            // Years arrive in the order GetYearsReader returns them, and the first one becomes the
            // default selection.
            while (dr.Read())
            {
                // The value and the text are both the year, because SetView parses cboYear.Text
                // back to an int.
                ComboItem ci = new ComboItem(Sql.DBInt32(dr["CostYear"]), Sql.DBInt32(dr["CostYear"]).ToString());
                cboYear.Items.Add(ci);
            }
            dr.Close();

            // If no costs exist, add the current year
            if (cboYear.Items.Count == 0)
            {
                // With no stored costs the current year is offered, so SetView still has a number
                // to parse and shows an empty list with a zero total.
                ComboItem ci = new ComboItem(DateTime.Today.Year, DateTime.Today.Year.ToString());
                cboYear.Items.Add(ci);
            }

            cboYear.SelectedIndex = 0;

            this.SetView(CostsView.List);

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Draws a black line across the full 240-pixel width at y 20, just under the 16-pixel-high
        /// title labels placed at y 4.
        /// </summary>
        private void pnl_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawLine(new Pen(Color.Black), 0, 20, 240, 20);
        }

        private void tbrCosts_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            // Buttons are told apart by ImageIndex, not by position, so each case value must match
            // the ImageIndex assigned to that button in InitializeNonDesigner.
            switch (e.Button.ImageIndex)
            {
                case (int)ToolBarImage.Find: //List
                    this.SetView(CostsView.List);
                    break;
                case (int)ToolBarImage.Pie: //Summary
                    this.SetView(CostsView.Summary);
                    break;
                case (int)ToolBarImage.New: // New
                    // This is the new-record path; once the record is loaded, SetView shows Delete
                    // only if _cost.Id is above zero.
                    this.ShowCost(-1);
                    break;
                case (int)ToolBarImage.Goto: // Edit
                    // The Goto button is hidden while nothing is selected, so this check only
                    // guards against a stale button state.
                    if (lvwCosts.SelectedIndices.Count == 0)
                    {
                        MessageBox.Show("A cost must be selected.", Brarira.Framework.Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                        return;
                    }
                    ListViewItem lvi = lvwCosts.Items[lvwCosts.SelectedIndices[0]];
                    // Reads the hidden Id column; for a row built from Id 42 the text is "42", and
                    // ShowCost(42) loads that record.
                    this.ShowCost(int.Parse(lvi.SubItems[lvi.SubItems.Count-1].Text));
                    break;
                case (int)ToolBarImage.Save: // Save
                    this.SaveCost();
                    break;
                case (int)ToolBarImage.Delete: // Delete
                    this.DeleteCost();
                    break;
            }

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Goto and Delete track the selection so that neither can act without a row.
        /// </summary>
        private void lvwCosts_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.tbrCosts.Buttons[(int)ToolbarAction.Goto].Visible = (this.lvwCosts.SelectedIndices.Count != 0);
            this.tbrCosts.Buttons[(int)ToolbarAction.Delete].Visible = (this.lvwCosts.SelectedIndices.Count != 0);
        }

        private void cboYear_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A combo with no selection has no year for SetView to parse, so the reload is
            // skipped.
            if (this.cboYear.SelectedIndex == -1)
            {
                MessageBox.Show("A year must be selected.", Brarira.Framework.Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }

            // Clearing both lists makes SetView requery them for the newly chosen year.
            this.lvwCosts.Items.Clear();
            this.lvwSummary.Items.Clear();

            // SetView leaves the Summary button visible exactly when the current view is not
            // Summary: visible means reload the List, hidden means reload the Summary, so the user
            // stays in the same view.
            this.SetView((tbrCosts.Buttons[(int)ToolbarAction.Summary].Visible ? CostsView.List : CostsView.Summary));
        }

        /// <summary>
        /// Sets the toolbar buttons, fills the chosen list from the database when it has no items,
        /// and shows the matching panel. Because an empty ListView is the reload signal, a year
        /// with no costs is queried again on every visit.
        /// </summary>
        private void SetView(CostsView view)
        {
            // Set the Toolbar buttons
            this.tbrCosts.Buttons[(int)ToolbarAction.List].Visible = (view != CostsView.List);
            this.tbrCosts.Buttons[(int)ToolbarAction.Summary].Visible = (view != CostsView.Summary);
            this.tbrCosts.Buttons[(int)ToolbarAction.Goto].Visible = (view == CostsView.List ? (this.lvwCosts.SelectedIndices.Count != 0) : false);
            this.tbrCosts.Buttons[(int)ToolbarAction.New].Visible = (view == CostsView.List || view == CostsView.Summary);
            this.tbrCosts.Buttons[(int)ToolbarAction.Save].Visible = (view == CostsView.Detail);

            // Show the appropriate panel
            switch (view)
            {
                // Delete is set per view inside the switch because its rule depends on the list
                // selection or on _cost.
                case CostsView.List:
                    this.Height = pnlList.Height;
                    this.tbrCosts.Buttons[(int)ToolbarAction.Delete].Visible = (this.lvwCosts.SelectedIndices.Count != 0);
                    
                    if (this.lvwCosts.Items.Count == 0)
                    {
                        Cursor.Current = Cursors.WaitCursor;
                    
                        // A reload drops the old rows and their selection, so Goto and Delete stay
                        // hidden until a new row is selected.
                        this.tbrCosts.Buttons[(int)ToolbarAction.Goto].Visible = false;
                        this.tbrCosts.Buttons[(int)ToolbarAction.Delete].Visible = false;

                        double dTotalCost = 0;
                        string[] sItems;
                        ListViewItem lvi;

                        this.lvwCosts.BeginUpdate();
                        // Parsing works because the combo items are built from year integers.
                        SqlCeDataReader dr = Cost.GetCostsReader(int.Parse(this.cboYear.Text));
                        while (dr.Read())
                        {
                            // Values follow the column order set in the constructor, ending with
                            // the Id that Goto and Delete look up; the cost cell is rounded to two
                            // decimals.
                            sItems = new string[] { Sql.DBString(dr["Description"]), Sql.DBDate(dr["Date"]).ToShortDateString(), Sql.DBDouble(dr["TotalCost"]).ToString("n2"), Sql.DBString(dr["CostCategoryDescription"]), Sql.DBInt32(dr["Id"]).ToString() };
                            lvi = new ListViewItem(sItems);
                            this.lvwCosts.Items.Add(lvi);

                            // The footer adds the unrounded values, so it can differ from the sum
                            // of the cells: 1.004 twice shows as 1.00 in each row but as 2.01 in
                            // the total.
                            dTotalCost = dTotalCost + Sql.DBDouble(dr["TotalCost"]);
                        }
                        dr.Close();
                        dr.Dispose();
                        this.lvwCosts.EndUpdate();

                        // List and Summary share lblCostTotal, and it is written only when a list
                        // reloads; switching to a list that is already filled keeps the value from
                        // the last reload.
                        this.lblCostTotal.Text = dTotalCost.ToString("n2");

                        Cursor.Current = Cursors.Default;
                    }

                    this.lvwCosts.Visible = true;
                    this.lvwSummary.Visible = false;

                    break;
                case CostsView.Summary:
                    this.Height = pnlList.Height;
                    this.tbrCosts.Buttons[(int)ToolbarAction.Delete].Visible = false;

                    if (this.lvwSummary.Items.Count == 0)
                    {
                        Cursor.Current = Cursors.WaitCursor;

                        double dTotalCost = 0;
                        string[] sItems;
                        ListViewItem lvi;

                        this.lvwSummary.BeginUpdate();
                        // Category totals and percentages come from the reader; the percentage is
                        // only formatted here, so 12.345 shows as 12.3.
                        SqlCeDataReader dr = Cost.GetCostsSummaryReader(int.Parse(this.cboYear.Text));
                        while (dr.Read())
                        {
                            sItems = new string[] { Sql.DBString(dr["CostCategoryDescription"]), Sql.DBDouble(dr["TotalCost"]).ToString("n2"), Sql.DBDouble(dr["PercentCost"]).ToString("n1") };
                            lvi = new ListViewItem(sItems);
                            this.lvwSummary.Items.Add(lvi);

                            dTotalCost = dTotalCost + Sql.DBDouble(dr["TotalCost"]);
                        }
                        dr.Close();
                        dr.Dispose();
                        this.lvwSummary.EndUpdate();

                        this.lblCostTotal.Text = dTotalCost.ToString("n2");
                
                        Cursor.Current = Cursors.Default;
                    }

                    this.lvwCosts.Visible = false;
                    this.lvwSummary.Visible = true;

                    break;
                case CostsView.Detail:
                    this.Height = pnlDetail.Height;
                    // Delete is offered only when _cost.Id is above zero; this reads _cost, so
                    // ShowCost must have run before SetView(Detail).
                    this.tbrCosts.Buttons[(int)ToolbarAction.Delete].Visible = (this._cost.Id > 0);
                    break;
                default:
                    this.Height = 268;
                    this.tbrCosts.Buttons[(int)ToolbarAction.Delete].Visible = false;
                    break;
            }

            // List and Summary share pnlList; exactly one of the two panels is visible after this.
            this.pnlList.Visible = (view == CostsView.List || view == CostsView.Summary);
            this.pnlDetail.Visible = (view == CostsView.Detail);
            
            // Runs after the height change so that the host's scroll bar matches the new panel
            // height; the input panel is turned off.
            this.Parent.SetupScrollBar(true);
            this.Parent.InputPanel.Enabled = false;
        }

        /// <summary>
        /// Loads the record into _cost and copies its fields into the editors before switching
        /// views, so SetView reads this record's Id when it decides whether to show Delete.
        /// </summary>
        private void ShowCost(int id)
        {
            Cursor.Current = Cursors.WaitCursor;

            _cost = new Cost(id);

            this.dteCostDate.Value = _cost.Date;
            this.txtCostDescription.Text = _cost.Description;
            // The category combo is keyed by the Id column, as loaded in the constructor.
            this.cboCostCategory.SelectedValue = _cost.CostCategoryId;
            this.txtUnitCost.NumericValue = _cost.UnitCost;
            this.txtQuantity.NumericValue = _cost.Quantity;
            // The total is copied only for display; SaveCost never reads it back.
            this.txtTotalCost.NumericValue = _cost.TotalCost;

            // Set the view
            this.SetView(CostsView.Detail);

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Validates the form, saves the cost, then reloads the list, its total and the summary.
        /// </summary>
        private void SaveCost()
        {
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                // The first field that fails throws and skips the rest, so one message is shown
                // per attempt, checked in the order description, category, unit cost, quantity.
                this.txtCostDescription.Validate();
                this.cboCostCategory.Validate();
                this.txtUnitCost.Validate();
                this.txtQuantity.Validate();
            }
            catch (ValidationException ex)
            {
                Cursor.Current = Cursors.Default;
                MessageBox.Show(ex.Message, Brarira.Framework.Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }
            
            // Only the date part is stored; the picker's time of day is dropped.
            this._cost.Date = this.dteCostDate.Value.Date;
            this._cost.Description = this.txtCostDescription.Text;
            // SelectedValue holds the category Id, as loaded from CostCategory.
            this._cost.CostCategoryId = this.cboCostCategory.SelectedValue;
            this._cost.CostCategoryDescription = this.cboCostCategory.SelectedText;
            this._cost.UnitCost = this.txtUnitCost.NumericValue;
            this._cost.Quantity = this.txtQuantity.NumericValue;

            try
            {
                // On failure the form stays in Detail with the user's edits intact, so they can
                // correct them and save again.
                this._cost.Save();
            }
            catch (ApplicationException ex)
            {
                Cursor.Current = Cursors.Default;
                MessageBox.Show(ex.Message, Brarira.Framework.Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }

            // Both lists are cleared so SetView reloads them and the total for the selected year.
            this.lvwCosts.Items.Clear();
            this.lvwSummary.Items.Clear();

            // Set the view
            this.SetView(CostsView.List);

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Asks for confirmation, deletes the cost, and reloads the list, its total and the summary.
        /// </summary>
        private void DeleteCost()
        {
            // Get the cost to delete
            if (this.pnlList.Visible)
            {
                if (this.lvwCosts.SelectedIndices.Count == 0)
                {
                    MessageBox.Show("A cost must be selected.", Brarira.Framework.Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    return;
                }
                ListViewItem lvi = this.lvwCosts.Items[this.lvwCosts.SelectedIndices[0]];
                _cost = new Cost(int.Parse(lvi.SubItems[lvi.SubItems.Count-1].Text));
            }

            // Confirm the delete
            if (MessageBox.Show("Are you sure you want to delete this cost?", Brarira.Framework.Application.Title, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
            {
                return;
            }

            // Delete the cost
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // A failed delete leaves _cost, the lists and the current view unchanged.
                this._cost.Delete();
            }
            catch (ApplicationException ex)
            {
                Cursor.Current = Cursors.Default;
                MessageBox.Show(ex.Message, Brarira.Framework.Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }

            // Both lists are cleared so SetView reloads them and the total for the selected year.
            this.lvwCosts.Items.Clear();
            this.lvwSummary.Items.Clear();
            
            // Set the view
            this.SetView(CostsView.List);

            Cursor.Current = Cursors.Default;
        }

    }
}
