namespace Ixrinex.GeoScout.Controls
{
	partial class CacheList
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			Settings.CacheListSortIndex = this.lvwCaches.SortIndex;
			System.Text.StringBuilder widths = new System.Text.StringBuilder();
			foreach (System.Windows.Forms.ColumnHeader col in this.lvwCaches.Columns)
			{
				if (widths.ToString() != string.Empty)
				{
					widths.Append(",");
				}
				widths.Append(col.Width.ToString());
			}
			Settings.CacheListColumnWidths = widths.ToString().Split(',');

			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CacheList));
            this.imlCacheType = new System.Windows.Forms.ImageList();
            this.mnuListView = new System.Windows.Forms.ContextMenu();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabFilter = new System.Windows.Forms.TabPage();
            this.lblAutoRefresh = new System.Windows.Forms.Label();
            this.chkAutoRefresh = new System.Windows.Forms.CheckBox();
            this.chkUnavailable = new System.Windows.Forms.CheckBox();
            this.txtTitle = new Brarira.Windows.Forms.TextBox();
            this.lblTitle = new System.Windows.Forms.Label();
            this.dudDifficulty = new System.Windows.Forms.DomainUpDown();
            this.lblTerrain = new System.Windows.Forms.Label();
            this.dudTerrain = new System.Windows.Forms.DomainUpDown();
            this.lblUnavailable = new System.Windows.Forms.Label();
            this.lblFound = new System.Windows.Forms.Label();
            this.chkFound = new System.Windows.Forms.CheckBox();
            this.lblDistanceUnits = new System.Windows.Forms.Label();
            this.txtDistance = new Brarira.Windows.Forms.TextBox();
            this.lblDistance = new System.Windows.Forms.Label();
            this.lblCacheCategory = new System.Windows.Forms.Label();
            this.cboCacheCategory = new Brarira.Windows.Forms.ComboBox();
            this.lblCacheType = new System.Windows.Forms.Label();
            this.cboCacheType = new Brarira.Windows.Forms.ComboBox();
            this.grpPosition = new Brarira.Windows.Forms.GroupBox();
            this.posFilter = new Ixrinex.Gps.Controls.Position2();
            this.tabResults = new System.Windows.Forms.TabPage();
            this.lvwCaches = new Brarira.Windows.Forms.ListView();
            this.timRefresh = new System.Windows.Forms.Timer();
            this.tabControl.SuspendLayout();
            this.tabFilter.SuspendLayout();
            this.grpPosition.SuspendLayout();
            this.tabResults.SuspendLayout();
            this.SuspendLayout();
            // 
            // imlCacheType
            // 
            this.imlCacheType.Images.Clear();
            this.imlCacheType.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
            this.imlCacheType.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
            this.imlCacheType.Images.Add(((System.Drawing.Image)(resources.GetObject("resource2"))));
            this.imlCacheType.Images.Add(((System.Drawing.Image)(resources.GetObject("resource3"))));
            this.imlCacheType.Images.Add(((System.Drawing.Image)(resources.GetObject("resource4"))));
            this.imlCacheType.Images.Add(((System.Drawing.Image)(resources.GetObject("resource5"))));
            this.imlCacheType.Images.Add(((System.Drawing.Image)(resources.GetObject("resource6"))));
            this.imlCacheType.Images.Add(((System.Drawing.Image)(resources.GetObject("resource7"))));
            this.imlCacheType.Images.Add(((System.Drawing.Image)(resources.GetObject("resource8"))));
            this.imlCacheType.Images.Add(((System.Drawing.Image)(resources.GetObject("resource9"))));
            this.imlCacheType.Images.Add(((System.Drawing.Image)(resources.GetObject("resource10"))));
            this.imlCacheType.Images.Add(((System.Drawing.Image)(resources.GetObject("resource11"))));
            this.imlCacheType.Images.Add(((System.Drawing.Image)(resources.GetObject("resource12"))));
            this.imlCacheType.Images.Add(((System.Drawing.Image)(resources.GetObject("resource13"))));
            this.imlCacheType.Images.Add(((System.Drawing.Image)(resources.GetObject("resource14"))));
            this.imlCacheType.Images.Add(((System.Drawing.Image)(resources.GetObject("resource15"))));
            this.imlCacheType.Images.Add(((System.Drawing.Image)(resources.GetObject("resource16"))));
            this.imlCacheType.Images.Add(((System.Drawing.Image)(resources.GetObject("resource17"))));
            // 
            // mnuListView
            // 
            this.mnuListView.Popup += new System.EventHandler(this.mnuListView_Popup);
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabFilter);
            this.tabControl.Controls.Add(this.tabResults);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(240, 268);
            this.tabControl.TabIndex = 0;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            // 
            // tabFilter
            // 
            this.tabFilter.AutoScroll = true;
            this.tabFilter.Controls.Add(this.lblAutoRefresh);
            this.tabFilter.Controls.Add(this.chkAutoRefresh);
            this.tabFilter.Controls.Add(this.chkUnavailable);
            this.tabFilter.Controls.Add(this.txtTitle);
            this.tabFilter.Controls.Add(this.lblTitle);
            this.tabFilter.Controls.Add(this.dudDifficulty);
            this.tabFilter.Controls.Add(this.lblTerrain);
            this.tabFilter.Controls.Add(this.dudTerrain);
            this.tabFilter.Controls.Add(this.lblUnavailable);
            this.tabFilter.Controls.Add(this.lblFound);
            this.tabFilter.Controls.Add(this.chkFound);
            this.tabFilter.Controls.Add(this.lblDistanceUnits);
            this.tabFilter.Controls.Add(this.txtDistance);
            this.tabFilter.Controls.Add(this.lblDistance);
            this.tabFilter.Controls.Add(this.lblCacheCategory);
            this.tabFilter.Controls.Add(this.cboCacheCategory);
            this.tabFilter.Controls.Add(this.lblCacheType);
            this.tabFilter.Controls.Add(this.cboCacheType);
            this.tabFilter.Controls.Add(this.grpPosition);
            this.tabFilter.Location = new System.Drawing.Point(0, 0);
            this.tabFilter.Name = "tabFilter";
            this.tabFilter.Size = new System.Drawing.Size(240, 245);
            this.tabFilter.Text = "Filter";
            // 
            // lblAutoRefresh
            // 
            this.lblAutoRefresh.BackColor = System.Drawing.Color.White;
            this.lblAutoRefresh.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.lblAutoRefresh.Location = new System.Drawing.Point(166, 8);
            this.lblAutoRefresh.Name = "lblAutoRefresh";
            this.lblAutoRefresh.Size = new System.Drawing.Size(34, 16);
            this.lblAutoRefresh.Text = "Auto:";
            // 
            // chkAutoRefresh
            // 
            this.chkAutoRefresh.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.chkAutoRefresh.Location = new System.Drawing.Point(200, 4);
            this.chkAutoRefresh.Name = "chkAutoRefresh";
            this.chkAutoRefresh.Size = new System.Drawing.Size(20, 20);
            this.chkAutoRefresh.TabIndex = 18;
            this.chkAutoRefresh.CheckStateChanged += new System.EventHandler(this.chkAutoRefresh_CheckStateChanged);
            // 
            // chkUnavailable
            // 
            this.chkUnavailable.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.chkUnavailable.Location = new System.Drawing.Point(200, 204);
            this.chkUnavailable.Name = "chkUnavailable";
            this.chkUnavailable.Size = new System.Drawing.Size(20, 20);
            this.chkUnavailable.TabIndex = 8;
            // 
            // txtTitle
            // 
            this.txtTitle.Caption = "Title";
            this.txtTitle.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Upper;
            this.txtTitle.DecimalPlaces = 1;
            this.txtTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.txtTitle.IsMandatory = false;
            this.txtTitle.Location = new System.Drawing.Point(80, 179);
            this.txtTitle.MaxLength = 10;
            this.txtTitle.MaxNumericValue = 9999;
            this.txtTitle.MinNumericValue = 0;
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.NumericValue = 0;
            this.txtTitle.Size = new System.Drawing.Size(140, 19);
            this.txtTitle.Style = Brarira.Windows.Forms.TextBoxStyle.Text;
            this.txtTitle.TabIndex = 6;
            // 
            // lblTitle
            // 
            this.lblTitle.BackColor = System.Drawing.Color.White;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.lblTitle.Location = new System.Drawing.Point(4, 183);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(60, 16);
            this.lblTitle.Text = "Title:";
            // 
            // dudDifficulty
            // 
            this.dudDifficulty.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.dudDifficulty.Location = new System.Drawing.Point(160, 155);
            this.dudDifficulty.Name = "dudDifficulty";
            this.dudDifficulty.Size = new System.Drawing.Size(60, 20);
            this.dudDifficulty.TabIndex = 5;
            // 
            // lblTerrain
            // 
            this.lblTerrain.BackColor = System.Drawing.Color.White;
            this.lblTerrain.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.lblTerrain.Location = new System.Drawing.Point(4, 159);
            this.lblTerrain.Name = "lblTerrain";
            this.lblTerrain.Size = new System.Drawing.Size(72, 16);
            this.lblTerrain.Text = "Terr / Diff <=";
            // 
            // dudTerrain
            // 
            this.dudTerrain.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.dudTerrain.Location = new System.Drawing.Point(80, 155);
            this.dudTerrain.Name = "dudTerrain";
            this.dudTerrain.Size = new System.Drawing.Size(60, 20);
            this.dudTerrain.TabIndex = 4;
            // 
            // lblUnavailable
            // 
            this.lblUnavailable.BackColor = System.Drawing.Color.White;
            this.lblUnavailable.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.lblUnavailable.Location = new System.Drawing.Point(113, 207);
            this.lblUnavailable.Name = "lblUnavailable";
            this.lblUnavailable.Size = new System.Drawing.Size(91, 16);
            this.lblUnavailable.Text = "Inc. unavailable:";
            // 
            // lblFound
            // 
            this.lblFound.BackColor = System.Drawing.Color.White;
            this.lblFound.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.lblFound.Location = new System.Drawing.Point(2, 207);
            this.lblFound.Name = "lblFound";
            this.lblFound.Size = new System.Drawing.Size(72, 16);
            this.lblFound.Text = "Inc. found:";
            // 
            // chkFound
            // 
            this.chkFound.Checked = true;
            this.chkFound.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkFound.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.chkFound.Location = new System.Drawing.Point(78, 203);
            this.chkFound.Name = "chkFound";
            this.chkFound.Size = new System.Drawing.Size(29, 20);
            this.chkFound.TabIndex = 7;
            // 
            // lblDistanceUnits
            // 
            this.lblDistanceUnits.BackColor = System.Drawing.Color.White;
            this.lblDistanceUnits.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.lblDistanceUnits.Location = new System.Drawing.Point(126, 8);
            this.lblDistanceUnits.Name = "lblDistanceUnits";
            this.lblDistanceUnits.Size = new System.Drawing.Size(34, 16);
            this.lblDistanceUnits.Text = "units";
            // 
            // txtDistance
            // 
            this.txtDistance.Caption = "Distance";
            this.txtDistance.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Upper;
            this.txtDistance.DecimalPlaces = 1;
            this.txtDistance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.txtDistance.IsMandatory = false;
            this.txtDistance.Location = new System.Drawing.Point(80, 4);
            this.txtDistance.MaxLength = 10;
            this.txtDistance.MaxNumericValue = 9999;
            this.txtDistance.MinNumericValue = 0;
            this.txtDistance.Name = "txtDistance";
            this.txtDistance.NumericValue = 0;
            this.txtDistance.Size = new System.Drawing.Size(40, 19);
            this.txtDistance.Style = Brarira.Windows.Forms.TextBoxStyle.Numeric;
            this.txtDistance.TabIndex = 0;
            this.txtDistance.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblDistance
            // 
            this.lblDistance.BackColor = System.Drawing.Color.White;
            this.lblDistance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.lblDistance.Location = new System.Drawing.Point(4, 8);
            this.lblDistance.Name = "lblDistance";
            this.lblDistance.Size = new System.Drawing.Size(72, 16);
            this.lblDistance.Text = "Distance:";
            // 
            // lblCacheCategory
            // 
            this.lblCacheCategory.BackColor = System.Drawing.Color.White;
            this.lblCacheCategory.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.lblCacheCategory.Location = new System.Drawing.Point(4, 133);
            this.lblCacheCategory.Name = "lblCacheCategory";
            this.lblCacheCategory.Size = new System.Drawing.Size(60, 16);
            this.lblCacheCategory.Text = "Category:";
            // 
            // cboCacheCategory
            // 
            this.cboCacheCategory.Caption = "Cache category";
            this.cboCacheCategory.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.cboCacheCategory.IsMandatory = false;
            this.cboCacheCategory.Location = new System.Drawing.Point(80, 129);
            this.cboCacheCategory.Name = "cboCacheCategory";
            this.cboCacheCategory.ReadOnly = false;
            this.cboCacheCategory.SelectedValue = -1;
            this.cboCacheCategory.Size = new System.Drawing.Size(140, 20);
            this.cboCacheCategory.TabIndex = 3;
            // 
            // lblCacheType
            // 
            this.lblCacheType.BackColor = System.Drawing.Color.White;
            this.lblCacheType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.lblCacheType.Location = new System.Drawing.Point(4, 107);
            this.lblCacheType.Name = "lblCacheType";
            this.lblCacheType.Size = new System.Drawing.Size(60, 16);
            this.lblCacheType.Text = "Type:";
            // 
            // cboCacheType
            // 
            this.cboCacheType.Caption = "Cache type";
            this.cboCacheType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.cboCacheType.IsMandatory = false;
            this.cboCacheType.Location = new System.Drawing.Point(80, 103);
            this.cboCacheType.Name = "cboCacheType";
            this.cboCacheType.ReadOnly = false;
            this.cboCacheType.SelectedValue = -1;
            this.cboCacheType.Size = new System.Drawing.Size(140, 20);
            this.cboCacheType.TabIndex = 2;
            // 
            // grpPosition
            // 
            this.grpPosition.Controls.Add(this.posFilter);
            this.grpPosition.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.grpPosition.Location = new System.Drawing.Point(4, 29);
            this.grpPosition.Name = "grpPosition";
            this.grpPosition.Size = new System.Drawing.Size(216, 68);
            this.grpPosition.TabIndex = 1;
            this.grpPosition.TabStop = false;
            this.grpPosition.Text = "From position";
            // 
            // posFilter
            // 
            this.posFilter.AllowRefresh = true;
            this.posFilter.Location = new System.Drawing.Point(4, 20);
            this.posFilter.Name = "posFilter";
            this.posFilter.Size = new System.Drawing.Size(196, 44);
            this.posFilter.TabIndex = 0;
            this.posFilter.Refresh += new System.EventHandler(this.posFilter_Refresh);
            // 
            // tabResults
            // 
            this.tabResults.Controls.Add(this.lvwCaches);
            this.tabResults.Location = new System.Drawing.Point(0, 0);
            this.tabResults.Name = "tabResults";
            this.tabResults.Size = new System.Drawing.Size(232, 242);
            this.tabResults.Text = "Results";
            // 
            // lvwCaches
            // 
            this.lvwCaches.CheckBoxes = true;
            this.lvwCaches.ContextMenu = this.mnuListView;
            this.lvwCaches.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvwCaches.FullRowSelect = true;
            this.lvwCaches.LargeImageList = this.imlCacheType;
            this.lvwCaches.Location = new System.Drawing.Point(0, 0);
            this.lvwCaches.Name = "lvwCaches";
            this.lvwCaches.Size = new System.Drawing.Size(232, 242);
            this.lvwCaches.SmallImageList = this.imlCacheType;
            this.lvwCaches.SortIndex = -1;
            this.lvwCaches.TabIndex = 2;
            this.lvwCaches.View = System.Windows.Forms.View.Details;
            this.lvwCaches.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lvwCaches_ItemCheck);
            this.lvwCaches.SelectedIndexChanged += new System.EventHandler(this.lvwCaches_SelectedIndexChanged);
            // 
            // timRefresh
            // 
            this.timRefresh.Interval = 60000;
            this.timRefresh.Tick += new System.EventHandler(this.timRefresh_Tick);
            // 
            // CacheList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Caption = "Cache folder";
            this.Controls.Add(this.tabControl);
            this.Name = "CacheList";
            this.Size = new System.Drawing.Size(240, 268);
            this.ParentChanged += new System.EventHandler(this.CacheList_ParentChanged);
            this.tabControl.ResumeLayout(false);
            this.tabFilter.ResumeLayout(false);
            this.grpPosition.ResumeLayout(false);
            this.tabResults.ResumeLayout(false);
            this.ResumeLayout(false);
		}

		#endregion

		private Brarira.Framework.Forms.Progress _progress;
		private bool _itemCheckEvent;
		private System.Windows.Forms.ImageList imlCacheType;
		private Brarira.Windows.Forms.ListView lvwCaches;
		private System.Windows.Forms.ContextMenu mnuListView;
		private System.Windows.Forms.TabControl tabControl;
		private System.Windows.Forms.TabPage tabFilter;
		private System.Windows.Forms.TabPage tabResults;
		private Brarira.Windows.Forms.GroupBox grpPosition;
		private Ixrinex.Gps.Controls.Position2 posFilter;
		private System.Windows.Forms.Label lblCacheType;
		private Brarira.Windows.Forms.ComboBox cboCacheType;
		private System.Windows.Forms.Label lblCacheCategory;
		private Brarira.Windows.Forms.ComboBox cboCacheCategory;
		private Brarira.Windows.Forms.TextBox txtDistance;
		private System.Windows.Forms.Label lblDistance;
		private System.Windows.Forms.Label lblDistanceUnits;
		private System.Windows.Forms.DomainUpDown dudDifficulty;
		private System.Windows.Forms.Label lblTerrain;
		private System.Windows.Forms.DomainUpDown dudTerrain;
		private System.Windows.Forms.Label lblFound;
		private System.Windows.Forms.CheckBox chkFound;
		private System.Windows.Forms.CheckBox chkUnavailable;
		private Brarira.Windows.Forms.TextBox txtTitle;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Label lblUnavailable;
		private System.Windows.Forms.Timer timRefresh;
		private System.Windows.Forms.Label lblAutoRefresh;
		private System.Windows.Forms.CheckBox chkAutoRefresh;
	}
}
