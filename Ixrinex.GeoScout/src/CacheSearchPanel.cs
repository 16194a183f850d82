/*
 * A user control that holds cache search filters: type and category lists, terrain and difficulty
 * spinners, and status check boxes. It copies these to and from the shared Settings values and
 * exposes each current filter through getter methods. The constructor builds the controls, fills
 * the type list, then calls LoadSettings. LoadSettings refills the category list and applies the
 * stored values, and SaveSettings writes them back. Callers can run ValidateSearchFilter before
 * reading the getters to reject a filter with no progress or found state selected.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Ixrinex.GeoScout;
using Brarira.Windows.Forms;

public sealed class CacheSearchPanel : UserControl
{
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.CheckBox cb_found;
    private System.Windows.Forms.CheckBox cb_archived;
    private System.Windows.Forms.CheckBox cb_readyToFind;
    private System.Windows.Forms.CheckBox cb_disabled;
    private System.Windows.Forms.NumericUpDown nud_diff;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.NumericUpDown nud_terr;
    private System.Windows.Forms.CheckBox cb_started;
    private System.Windows.Forms.Label lbl_type;
    private Brarira.Windows.Forms.ComboBox cmb_category;
    private System.Windows.Forms.Label lbl_status;
    private Brarira.Windows.Forms.ComboBox cmb_type;
    private System.Windows.Forms.CheckBox cb_unfound;
    private System.Windows.Forms.CheckBox cb_notStarted;

	public CacheSearchPanel()
	{
		// This call is required by the Windows.Forms Designer.
		InitializeComponent();

        // The type list is filled only here, while the category list is refilled on every
        // LoadSettings call. In both cases the list is filled before LoadSettings assigns its
        // SelectedValue.
        cmb_type.Fill(Lookups.GetCacheTypeDS().Tables[0], Ixrinex.GeoScout.Resources.AllValues, Ixrinex.GeoScout.Resources.Unlisted);
        LoadSettings();
	}

    public void LoadSettings()
    {
        cmb_category.Fill(CacheCategory.GetCacheCategoryDS().Tables[0], Ixrinex.GeoScout.Resources.AllValues, Ixrinex.GeoScout.Resources.Unlisted);

        cmb_type.SelectedValue = Ixrinex.GeoScout.Settings.SearchCacheTypeId;
       
        cmb_category.SelectedValue = Ixrinex.GeoScout.Settings.SearchCacheCategoryId;
        
        // NumericUpDown throws ArgumentOutOfRangeException for a value outside its Minimum and
        // Maximum. The stored terrain and difficulty must therefore lie between 1 and 5, as set in
        // InitializeComponent; a stored 0 or 6 throws here.
        nud_terr.Value = (decimal)Ixrinex.GeoScout.Settings.SearchTerrain;
        nud_diff.Value = (decimal)Ixrinex.GeoScout.Settings.SearchDifficulty;
        cb_notStarted.Checked = Ixrinex.GeoScout.Settings.SearchNotStarted;
        cb_started.Checked = Ixrinex.GeoScout.Settings.SearchStarted;
        cb_readyToFind.Checked = Ixrinex.GeoScout.Settings.SearchReadyToFind;
        cb_unfound.Checked = Ixrinex.GeoScout.Settings.SearchNotFound;
        cb_found.Checked = Ixrinex.GeoScout.Settings.SearchFound;
        // Disabled and archived are three-state boxes, so their whole CheckState is restored and
        // saved rather than a bool.
        cb_disabled.CheckState = Ixrinex.GeoScout.Settings.SearchDisabled;
        cb_archived.CheckState = Ixrinex.GeoScout.Settings.SearchArchived;
    }

    public void SaveSettings()
    {
        Ixrinex.GeoScout.Settings.SearchCacheTypeId = cmb_type.SelectedValue;
        Ixrinex.GeoScout.Settings.SearchCacheCategoryId = cmb_category.SelectedValue;
        // The decimal spinner values are cast to int, which drops any fractional part, so 3.0 is
        // stored as 3.
        Ixrinex.GeoScout.Settings.SearchTerrain = (int)nud_terr.Value;
        Ixrinex.GeoScout.Settings.SearchDifficulty = (int)nud_diff.Value;
        Ixrinex.GeoScout.Settings.SearchNotStarted = cb_notStarted.Checked;
        Ixrinex.GeoScout.Settings.SearchStarted = cb_started.Checked;
        Ixrinex.GeoScout.Settings.SearchReadyToFind = cb_readyToFind.Checked;
        Ixrinex.GeoScout.Settings.SearchNotFound = cb_unfound.Checked;
        Ixrinex.GeoScout.Settings.SearchFound = cb_found.Checked;
        Ixrinex.GeoScout.Settings.SearchDisabled = cb_disabled.CheckState;
        Ixrinex.GeoScout.Settings.SearchArchived = cb_archived.CheckState;
    }

    public int GetCacheCategoryId()
    {
        return cmb_category.SelectedValue;
    }

    public int GetCacheTypeId()
    {
        return cmb_type.SelectedValue;
    }

    public int GetDifficulty()
    {
        return ((int)nud_diff.Value);
    }

    public int GetTerrain()
    {
        return ((int)nud_terr.Value);
    }

    public bool IsNotStarted()
    {
        return cb_notStarted.Checked;
    }

    public bool IsStarted()
    {
        return cb_started.Checked;
    }

    public bool IsReadyToFind()
    {
        return cb_readyToFind.Checked;
    }

    public bool IsNotFound()
    {
        return cb_unfound.Checked;
    }

    public bool IsFound()
    {
        return cb_found.Checked;
    }

    /// <summary>
    /// Returns CheckState rather than bool so callers can tell Indeterminate apart from Checked and
    /// Unchecked.
    /// </summary>
    public CheckState GetDisabledState()
    {
        return cb_disabled.CheckState;
    }

    public CheckState GetArchivedState()
    {
        return cb_archived.CheckState;
    }

    /// <summary>
    /// Throws when none of the five progress and found boxes is checked; the disabled and archived
    /// boxes play no part. CheckBox.Checked is also true for an Indeterminate box, so
    /// cb_readyToFind in that state passes the check.
    /// </summary>
    public void ValidateSearchFilter()
    {
        if (cb_notStarted.Checked == false &&
            cb_started.Checked == false &&
            cb_readyToFind.Checked == false &&
            cb_unfound.Checked == false &&
            cb_found.Checked == false)
        {
            throw new ValidationException(Ixrinex.GeoScout.Resources.VTF);
        }
    }

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		// The container's components are released only on an explicit Dispose call, not when
		// running from a finalizer.
		if( disposing && ( components != null ) )
		{
			components.Dispose();
		}
		base.Dispose( disposing );
	}

	#region Component Designer generated code
	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
        this.cb_found = new System.Windows.Forms.CheckBox();
        this.cb_archived = new System.Windows.Forms.CheckBox();
        this.cb_readyToFind = new System.Windows.Forms.CheckBox();
        this.cb_disabled = new System.Windows.Forms.CheckBox();
        this.nud_diff = new System.Windows.Forms.NumericUpDown();
        this.label5 = new System.Windows.Forms.Label();
        this.nud_terr = new System.Windows.Forms.NumericUpDown();
        this.cb_started = new System.Windows.Forms.CheckBox();
        this.lbl_type = new System.Windows.Forms.Label();
        this.cmb_category = new Brarira.Windows.Forms.ComboBox();
        this.lbl_status = new System.Windows.Forms.Label();
        this.cmb_type = new Brarira.Windows.Forms.ComboBox();
        this.cb_unfound = new System.Windows.Forms.CheckBox();
        this.cb_notStarted = new System.Windows.Forms.CheckBox();
        this.SuspendLayout();
        // 
        // cb_found
        // 
        this.cb_found.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
        this.cb_found.Location = new System.Drawing.Point(88, 100);
        this.cb_found.Name = "cb_found";
        this.cb_found.Size = new System.Drawing.Size(64, 20);
        this.cb_found.TabIndex = 8;
        this.cb_found.Text = "Found";
        // 
        // cb_archived
        // 
        this.cb_archived.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
        this.cb_archived.Location = new System.Drawing.Point(88, 120);
        this.cb_archived.Name = "cb_archived";
        this.cb_archived.Size = new System.Drawing.Size(72, 20);
        this.cb_archived.TabIndex = 10;
        this.cb_archived.Text = "Archived";
        this.cb_archived.ThreeState = true;
        // 
        // cb_readyToFind
        // 
        this.cb_readyToFind.Checked = true;
        this.cb_readyToFind.CheckState = System.Windows.Forms.CheckState.Indeterminate;
        this.cb_readyToFind.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
        this.cb_readyToFind.Location = new System.Drawing.Point(158, 80);
        this.cb_readyToFind.Name = "cb_readyToFind";
        this.cb_readyToFind.Size = new System.Drawing.Size(60, 20);
        this.cb_readyToFind.TabIndex = 6;
        this.cb_readyToFind.Text = "Ready";
        // 
        // cb_disabled
        // 
        this.cb_disabled.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
        this.cb_disabled.Location = new System.Drawing.Point(4, 120);
        this.cb_disabled.Name = "cb_disabled";
        this.cb_disabled.Size = new System.Drawing.Size(84, 20);
        this.cb_disabled.TabIndex = 9;
        this.cb_disabled.Text = "Disabled";
        this.cb_disabled.ThreeState = true;
        // 
        // nud_diff
        // 
        this.nud_diff.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular);
        this.nud_diff.Location = new System.Drawing.Point(160, 52);
        this.nud_diff.Maximum = new decimal(new int[] {
                                                          5,
                                                          0,
                                                          0,
                                                          0});
        this.nud_diff.Minimum = new decimal(new int[] {
                                                          1,
                                                          0,
                                                          0,
                                                          0});
        this.nud_diff.Name = "nud_diff";
        this.nud_diff.Size = new System.Drawing.Size(60, 20);
        this.nud_diff.TabIndex = 3;
        // 
        // label5
        // 
        this.label5.BackColor = System.Drawing.Color.White;
        this.label5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
        this.label5.Location = new System.Drawing.Point(4, 56);
        this.label5.Name = "label5";
        this.label5.Size = new System.Drawing.Size(72, 16);
        this.label5.Text = "Terrain/Diff:";
        // 
        // nud_terr
        // 
        this.nud_terr.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular);
        this.nud_terr.Location = new System.Drawing.Point(80, 52);
        this.nud_terr.Maximum = new decimal(new int[] {
                                                          5,
                                                          0,
                                                          0,
                                                          0});
        this.nud_terr.Minimum = new decimal(new int[] {
                                                          1,
                                                          0,
                                                          0,
                                                          0});
        this.nud_terr.Name = "nud_terr";
        this.nud_terr.Size = new System.Drawing.Size(60, 20);
        this.nud_terr.TabIndex = 2;
        // 
        // cb_started
        // 
        this.cb_started.Checked = true;
        this.cb_started.CheckState = System.Windows.Forms.CheckState.Checked;
        this.cb_started.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
        this.cb_started.Location = new System.Drawing.Point(88, 80);
        this.cb_started.Name = "cb_started";
        this.cb_started.Size = new System.Drawing.Size(64, 20);
        this.cb_started.TabIndex = 5;
        this.cb_started.Text = "Started";
        // 
        // lbl_type
        // 
        this.lbl_type.BackColor = System.Drawing.Color.White;
        this.lbl_type.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
        this.lbl_type.Location = new System.Drawing.Point(4, 32);
        this.lbl_type.Name = "lbl_type";
        this.lbl_type.Size = new System.Drawing.Size(60, 16);
        this.lbl_type.Text = "Category:";
        // 
        // cmb_category
        // 
        this.cmb_category.Caption = null;
        this.cmb_category.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
        this.cmb_category.IsMandatory = false;
        this.cmb_category.Location = new System.Drawing.Point(80, 28);
        this.cmb_category.Name = "cmb_category";
        this.cmb_category.ReadOnly = false;
        this.cmb_category.SelectedValue = -1;
        this.cmb_category.Size = new System.Drawing.Size(140, 20);
        this.cmb_category.TabIndex = 1;
        // 
        // lbl_status
        // 
        this.lbl_status.BackColor = System.Drawing.Color.White;
        this.lbl_status.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
        this.lbl_status.Location = new System.Drawing.Point(4, 8);
        this.lbl_status.Name = "lbl_status";
        this.lbl_status.Size = new System.Drawing.Size(60, 16);
        this.lbl_status.Text = "Type:";
        // 
        // cmb_type
        // 
        this.cmb_type.Caption = null;
        this.cmb_type.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
        this.cmb_type.IsMandatory = false;
        this.cmb_type.Location = new System.Drawing.Point(80, 4);
        this.cmb_type.Name = "cmb_type";
        this.cmb_type.ReadOnly = false;
        this.cmb_type.SelectedValue = -1;
        this.cmb_type.Size = new System.Drawing.Size(140, 20);
        this.cmb_type.TabIndex = 0;
        // 
        // cb_unfound
        // 
        this.cb_unfound.Checked = true;
        this.cb_unfound.CheckState = System.Windows.Forms.CheckState.Checked;
        this.cb_unfound.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
        this.cb_unfound.Location = new System.Drawing.Point(4, 100);
        this.cb_unfound.Name = "cb_unfound";
        this.cb_unfound.Size = new System.Drawing.Size(84, 20);
        this.cb_unfound.TabIndex = 7;
        this.cb_unfound.Text = "Unfound";
        // 
        // cb_notStarted
        // 
        this.cb_notStarted.Checked = true;
        this.cb_notStarted.CheckState = System.Windows.Forms.CheckState.Checked;
        this.cb_notStarted.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
        this.cb_notStarted.Location = new System.Drawing.Point(4, 80);
        this.cb_notStarted.Name = "cb_notStarted";
        this.cb_notStarted.Size = new System.Drawing.Size(84, 20);
        this.cb_notStarted.TabIndex = 4;
        this.cb_notStarted.Text = "Not Started";
        // 
        // CacheSearchPanel
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.BackColor = System.Drawing.Color.White;
        this.Controls.Add(this.cb_notStarted);
        this.Controls.Add(this.cb_unfound);
        this.Controls.Add(this.cb_found);
        this.Controls.Add(this.cb_archived);
        this.Controls.Add(this.cb_readyToFind);
        this.Controls.Add(this.cb_disabled);
        this.Controls.Add(this.nud_diff);
        this.Controls.Add(this.label5);
        this.Controls.Add(this.nud_terr);
        this.Controls.Add(this.cb_started);
        this.Controls.Add(this.lbl_type);
        this.Controls.Add(this.cmb_category);
        this.Controls.Add(this.lbl_status);
        this.Controls.Add(this.cmb_type);
        this.Name = "SearchControl";
        this.Size = new System.Drawing.Size(220, 140);
        this.ResumeLayout(false);

    }
	#endregion 
}
