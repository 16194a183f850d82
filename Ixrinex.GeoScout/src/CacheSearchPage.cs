/*
 * Provides a three-tab cache search page: a position filter tab, a tab of further search
 * conditions and saved filter profiles, and a result list of caches with toolbar and context-menu
 * actions. The constructor restores the criteria from Settings, and SaveSettings writes them back
 * each time FillList runs, so Settings is the state shared between sessions and with
 * CacheSearchPanel. Tab changes go through tabControl_SelectedIndexChanged, which checks the tab
 * being left and refills the list only when the user switches to the list tab. Bulk actions work
 * on checked rows, falling back through IsItemSelected to the selected row or to every row, and
 * share one Progress dialog held in _progress while they run. With live tracking on, a one-minute
 * timer moves the search centre to the GPS fix, refills the list and raises a notification for
 * caches that have newly come within the notify distance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Brarira.Framework;
using Brarira.Framework.Forms;
using Brarira.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using Ixrinex.Gps;
using Ixrinex.Gps.Controls;
using Ixrinex.GeoScout;
using Program = Brarira.Framework.CE.Program;
using GeoScoutProgram = Ixrinex.GeoScout.Program;
using Position = Ixrinex.Gps.Position;
using ProgressEventArgs = Brarira.Framework.ProgressEventArgs;
using Exception = System.Exception;

public sealed class CacheSearchPage : PageControl
{
	/// <summary>
	/// Progress dialog of the bulk action now running. Each action creates it at the start and sets
	/// it back to null in its finally block, so cache_Progress can only forward progress while such
	/// an action runs.
	/// </summary>
	private Progress _progress;
	/// <summary>
	/// Set while lvCaches_ItemCheck changes a check itself, so the ItemCheck event that this change
	/// raises returns at once instead of recursing.
	/// </summary>
	private bool _ignoreCheckEvent;
	/// <summary>
	/// Ids of caches already counted as within the notify distance during live tracking. Null means
	/// the next FillList only records a silent baseline and shows no notification. It is reset to
	/// null when live tracking is toggled or the notify distance is validated.
	/// </summary>
	private List<int> _notifyList;
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.ImageList imageList;
	private System.Windows.Forms.ContextMenu contextMenu;
	private System.Windows.Forms.TabControl tabControl;
	private System.Windows.Forms.TabPage tabFilter2;
	private System.Windows.Forms.TabPage tabCaches;
	private Brarira.Windows.Forms.ListView lvCaches;
	private Brarira.Windows.Forms.GroupBox groupBox1;
	private Position2 posPosition;
	private Brarira.Windows.Forms.TextBox txtDistance;
	private System.Windows.Forms.Label lblDistance;
	private System.Windows.Forms.Label lblDistanceUnits2;
	private Brarira.Windows.Forms.TextBox txtNotifyDistance;
	private System.Windows.Forms.Label lblDistanceUnits;
	/// <summary>
	/// Drives live tracking: it ticks every 60000 ms and is enabled only while chkFindText is
	/// checked.
	/// </summary>
	private System.Windows.Forms.Timer tmrScreenUpdate;
	private System.Windows.Forms.CheckBox chkCloseCaches;
	private System.Windows.Forms.TabPage tabFind;
	private Brarira.Windows.Forms.ComboBox cboLocations;
	private Brarira.Windows.Forms.ActionButton btnAddLocation;
	private System.Windows.Forms.Label lblCoordinates;
	private System.Windows.Forms.Label lblProfile;
	private Brarira.Windows.Forms.TextBox txtPrefix;
	private System.Windows.Forms.Label lblLocation;
	private Brarira.Windows.Forms.TextBox txtTitle;
	private Brarira.Windows.Forms.TextBox txtCacheId;
	private System.Windows.Forms.Label lblCacheId;
	private System.Windows.Forms.CheckBox chkFindCondition;
	/// <summary>
	/// Holds the extra filter conditions; LoadSettings, SaveSettings and ValidateSearchFilter move
	/// its state to and from Settings.
	/// </summary>
	private CacheSearchPanel tapFilter;
	/// <summary>
	/// First entry always has value -1 and empty text, meaning no saved filter profile is chosen.
	/// </summary>
	private Brarira.Windows.Forms.ComboBox sqlFilter;
	private System.Windows.Forms.Label lblFindCondition;
	private System.Windows.Forms.CheckBox chkFindText;

	public CacheSearchPage()
	{
	    //
	    // Required for Windows Form Designer support
	    //
	    InitializeComponent();
	
	    // The prefix box is read-only; FillList and SaveSettings join its text in front of the
	    // typed code.
	    txtPrefix.Text = StringResources.LookupString(-6711161);
		
	    //
	    // Start algemene initialisatie
	    //
	    imageList.ImageSize = Program.AutoScaleSize(AutoScaleDimensions, imageList.ImageSize);
	
	    // Add the navigation buttons, and wire up all
	    // events for custom processing.
	    toolBar.Buttons.Add(new ToolBarButton());
	    // Six buttons are added, and later code reaches them by index: 0 refresh, 1 download, 2
	    // delete, 3 go to detail.
	    toolBar.Buttons.Add(new ToolBarButton());
	    toolBar.Buttons.Add(new ToolBarButton());
	    toolBar.Buttons.Add(new ToolBarButton());
	    toolBar.Buttons.Add(new ToolBarButton());
	    toolBar.Buttons.Add(new ToolBarButton());
		
	    // Download, delete and go-to stay hidden until the list tab is shown, where
	    // tabControl_SelectedIndexChanged and the list events decide their visibility.
	    toolBar.Buttons[1].Visible = false;
	    toolBar.Buttons[2].Visible = false;
	    toolBar.Buttons[3].Visible = false;
	    toolBar.ButtonClick += new ToolBarButtonClickEventHandler(toolBar_ButtonClick);
	    toolBar.ParentChanged += new EventHandler(toolBar_ParentChanged);
		
	    // Set up columns of listview
	    lvCaches.Font = new Font("Tahoma", 7F, FontStyle.Regular);
	    // Column order must match the order in which FillList adds SubItems: name, distance,
	    // bearing, difficulty/terrain, size, found date, owner, code, refreshed date. The sort
	    // modes below set on columns 1, 5 and 8 rely on that order.
	    lvCaches.Columns.Add(new Brarira.Windows.Forms.ColumnHeader("Name", 50, HorizontalAlignment.Left));
	    lvCaches.Columns.Add(new Brarira.Windows.Forms.ColumnHeader(StringResources.LookupString(-6714050) + GeoScoutProgram.DistanceUnitSymbol, 50, HorizontalAlignment.Right));
	    ((Brarira.Windows.Forms.ColumnHeader)lvCaches.Columns[1]).SortMode = Brarira.Windows.Forms.ListView.SortMode.Numeric;
	    lvCaches.Columns.Add(new Brarira.Windows.Forms.ColumnHeader(StringResources.LookupString(-6714067), 50, HorizontalAlignment.Center));
	    lvCaches.Columns.Add(new Brarira.Windows.Forms.ColumnHeader(StringResources.LookupString(-6714074), 50, HorizontalAlignment.Center));
	    lvCaches.Columns.Add(new Brarira.Windows.Forms.ColumnHeader(StringResources.LookupString(-6714096), 50, HorizontalAlignment.Left));
	    lvCaches.Columns.Add(new Brarira.Windows.Forms.ColumnHeader(StringResources.LookupString(-6714099), 50, HorizontalAlignment.Center));
	    ((Brarira.Windows.Forms.ColumnHeader)lvCaches.Columns[5]).SortMode = Brarira.Windows.Forms.ListView.SortMode.DateTime;
	    lvCaches.Columns.Add(new Brarira.Windows.Forms.ColumnHeader(StringResources.LookupString(-6714631), 50, HorizontalAlignment.Left));
	    lvCaches.Columns.Add(new Brarira.Windows.Forms.ColumnHeader(StringResources.LookupString(-6714635), 50, HorizontalAlignment.Left));
	    lvCaches.Columns.Add(new Brarira.Windows.Forms.ColumnHeader(StringResources.LookupString(-6714642), 50, HorizontalAlignment.Center));
	    ((Brarira.Windows.Forms.ColumnHeader)lvCaches.Columns[8]).SortMode = Brarira.Windows.Forms.ListView.SortMode.DateTime;
	
	    // Find panel
	    txtNotifyDistance.NumericValue = Settings.NotifyListDistance;
	    
	    // For MilesFeet there is no case, so the notify unit label keeps its designer text.
	    switch (Settings.DistanceUnits)
	    {
	        // Only the notify label is set here. MilesFeet has no case, so the label keeps its
	        // designer text for that unit.
	        case DistanceUnit.MilesYards:
	        case DistanceUnit.NauticalMiles:
	            this.lblDistanceUnits2.Text = StringResources.LookupString(-6710017);
	            break;
	        case DistanceUnit.Kilometres:
	            this.lblDistanceUnits2.Text = StringResources.LookupString(-6710064);
	            break;
	    }
	
	    // Lists the favourite locations by Id and Name; choosing one copies its position into
	    // posPosition through the handler wired in InitializeComponent.
	    cboLocations.Fill(FavouriteLocation.GetFavouriteLocationDS(false).Tables[0], "Id", "Name");
	
	    switch (Settings.DistanceUnits)
	    {
	        // Unlike the notify label above, the search distance label also has a text for
	        // MilesFeet.
	        case DistanceUnit.MilesYards:
	        case DistanceUnit.NauticalMiles:
	            this.lblDistanceUnits.Text = StringResources.LookupString(-6710017);
	            break;
	        case DistanceUnit.Kilometres:
	            this.lblDistanceUnits.Text = StringResources.LookupString(-6710064);
	            break;
	        case DistanceUnit.MilesFeet:
	            this.lblDistanceUnits.Text = StringResources.LookupString(-6714679);
	            break;
	    }
	
	    chkCloseCaches.Checked = Settings.SearchByPosition;
	    // Called directly because setting Checked to the value it already has (for example false
	    // over the designer default) raises no CheckStateChanged. The position controls would then
	    // stay out of step with the checkbox.
	    chkCloseCaches_StateChanged(this, EventArgs.Empty);
	
	    // If there's a valid reading from the GPS, set the find location.
	    if (GeoScoutProgram.Gps.Position.IsValid)
	    {
	        // Picks the start centre in this order: a nonzero GPS fix, then the last saved search
	        // position, then the home position. A saved 0/0 counts as none, which matches
	        // SaveSettings storing 0/0 for an invalid position. Example: no valid fix and saved
	        // 0/0 gives the home position.
	        if (GeoScoutProgram.Gps.Latitude != 0 || GeoScoutProgram.Gps.Longitude != 0)
	        {
	            posPosition.Latitude = GeoScoutProgram.Gps.Position.Latitude;
	            posPosition.Longitude = GeoScoutProgram.Gps.Position.Longitude;
	        }
	        else if ((Settings.SearchLatitude != 0) || (Settings.SearchLongitude != 0))
	        {
	            posPosition.Latitude = Settings.SearchLatitude;
	            posPosition.Longitude = Settings.SearchLongitude;
	        }
	        else
	        {
	            posPosition.Latitude = Settings.HomePosition.Latitude;
	            posPosition.Longitude = Settings.HomePosition.Longitude;
	        }
	    }
	    else
	    {
	        if ((Settings.SearchLatitude != 0) || (Settings.SearchLongitude != 0))
	        {
	            posPosition.Latitude = Settings.SearchLatitude;
	            posPosition.Longitude = Settings.SearchLongitude;
	        }
	        else
	        {
	            posPosition.Latitude = Settings.HomePosition.Latitude;
	            posPosition.Longitude = Settings.HomePosition.Longitude;
	        }
	    }
	
	    // Restore the criteria from the previous session
	    if (Settings.SearchDistance != 0)
	        txtDistance.NumericValue = Settings.SearchDistance;
	
	    // SaveSettings stores prefix plus code. Restoring skips the first two characters and puts
	    // the rest in the code box, so a stored value of two characters or fewer leaves the box
	    // empty.
	    if (Settings.SearchCode.Length > 2)
	    {
	        txtCacheId.Text = Settings.SearchCode.Substring(2);
	    }
	
	    chkFindCondition.Checked = Settings.SearchOther;
	    txtTitle.Text = Settings.SearchTitle;
	    lvCaches.ColumnWidths = Settings.CacheListColumnWidths;
	    lvCaches.SortIndex = Settings.CacheListSortIndex;
	
	    // Runs the tab-change handler with sender this, so the list is not filled while the page
	    // is built.
	    ShowCurrentTab();
	}

	/// <summary>
	/// Runs each time the page is attached to or removed from a parent. Removal (null parent) does
	/// nothing.
	/// </summary>
	private void CacheSearchPage_ParentChanged(object sender, EventArgs e)
	{
		if (this.Parent == null)
		{
			return;
		}
		// Reloads the extra filter first, since Settings may have changed while the page was
		// detached.
		tapFilter.LoadSettings();
		if (chkFindText.Checked)
		{
			// With live tracking on, refreshes at once from the GPS instead of waiting up to a
			// minute for the timer. The tick only fills the list when the receiver reports OK and
			// the distance is above zero.
			tmrScreenUpdate_Tick(sender, e);
			return;
		}
		ShowCurrentTab();
	}

	/// <summary>
	/// Sets the images and tooltips of buttons 0 to 3 once the toolbar has a parent.
	/// toolBar_ButtonClick and KeyHandled dispatch on these ImageIndex values.
	/// </summary>
	private void toolBar_ParentChanged(object sender, EventArgs e)
	{
	    toolBar.Buttons[0].ImageIndex = (int)ToolBarImage.Refresh;
	    toolBar.Buttons[1].ImageIndex = (int)ToolBarImage.Download;
	    toolBar.Buttons[2].ImageIndex = (int)ToolBarImage.Delete;
	    toolBar.Buttons[3].ImageIndex = (int)ToolBarImage.Goto;
	    toolBar.Buttons[0].ToolTipText = StringResources.LookupString(-6714688);
	    toolBar.Buttons[1].ToolTipText = StringResources.LookupString(-6714717);
	    toolBar.Buttons[2].ToolTipText = StringResources.LookupString(-6714758);
	    toolBar.Buttons[3].ToolTipText = StringResources.LookupString(-6714789);
	}

	/// <summary>
	/// Dispatches on the button's ImageIndex rather than on its position, so the images set in
	/// toolBar_ParentChanged decide which action runs.
	/// </summary>
	private void toolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
	{
		Cursor.Current = Cursors.WaitCursor;
		switch (e.Button.ImageIndex)
		{
			case (int)ToolBarImage.Refresh:
			    FillList();
			    break;
			case (int)ToolBarImage.Download:
			    DownloadSelectedCaches(sender, e);
			    break;
			case (int)ToolBarImage.Delete:
			    DeleteCaches(sender, e);
			    break;
			case (int)ToolBarImage.Goto:
			    // With no selected row, this returns before the cursor is reset and the input
			    // panel is hidden.
			    if (lvCaches.SelectedIndices.Count == 0)
			        return;
			    // Walks up the parent chain to the MainForm and opens the detail page for the
			    // first selected row. The row's Tag holds the cache id set in FillList.
			    try
			    {
			        // Find the main form, by walking parent chain
			        for (Control control = this.Parent; control != null; control = control.Parent)
			        {
			            if (control is MainForm)
			            {
			                MainForm mainForm = (MainForm)control;
			                mainForm.ShowPage(Function.CacheDetail, new Cache((int)lvCaches.Items[lvCaches.SelectedIndices[0]].Tag));
			                break; 
			            }
			        }
			    }
			    catch (Exception ex)
			    {
			        MessageBox.Show(ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
			    }
			    break;
		}
		// Hides the on-screen input panel after any toolbar action.
		HideInputPanel();
		Cursor.Current = Cursors.Default;
	}

	/// <summary>
	/// Runs on every tab change and also when ShowCurrentTab calls it with sender this. The checks
	/// come first so that an invalid state sends the user back before the new tab is filled.
	/// </summary>
	private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
	{
	    Caption = StringResources.LookupString(-6714809);

	    // Leaving the filter tab with position search on but no positive distance returns to tab
	    // 0. Setting SelectedIndex raises this handler again for tab 0.
	    if (tabControl.SelectedIndex != 0 && chkCloseCaches.Checked && txtDistance.NumericValue <= 0)
	    {
	        MessageBox.Show(StringResources.LookupString(-6714840), Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
	        tabControl.SelectedIndex = 0;
	        txtDistance.Focus();
	        return;
	    }

	    // Whenever the target is not tab 1, the extra filter is validated and saved. A
	    // ValidationException forces the user back to tab 1 to correct it.
	    if (tabControl.SelectedIndex != 1)
	    {
	        try
	        {
	            tapFilter.ValidateSearchFilter();
	            tapFilter.SaveSettings();
	        }
	        catch (ValidationException vex)
	        {
	            MessageBox.Show(vex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
	            tabControl.SelectedIndex = 1;
	            return;
	        }
	    }

	    switch (tabControl.SelectedIndex)
	    {
	        case 0: // Filter
	            // Refills the favourites on each return to the filter tab, so locations added
	            // elsewhere show up.
	            cboLocations.Fill(FavouriteLocation.GetFavouriteLocationDS(false).Tables[0], "Id", "Name");
	            toolBar.Buttons[0].Visible = false;
	            toolBar.Buttons[1].Visible = false;
	            toolBar.Buttons[2].Visible = false;
	            toolBar.Buttons[3].Visible = false;
	            break;
	        case 1: // SQL Filters
	            tapFilter.LoadSettings();
	            // Remembers the current profile name before the list is rebuilt, so it can be
	            // selected again by text below.
	            if (sqlFilter.SelectedValue != -1)
	                Settings.SearchSql = sqlFilter.SelectedText;

	            sqlFilter.Items.Clear();
	            sqlFilter.Items.Add(new Brarira.Windows.Forms.ComboItem(-1, string.Empty));

	            // Each file in the filter folder under the program location becomes one profile
	            // entry, named after the file without its extension. The folder is created on
	            // first use. The names are sorted so that the order does not depend on the file
	            // system.
	            string filterFolder = Path.Combine(Brarira.Framework.Program.Location, StringResources.LookupString(-6714400));
	            if (!Directory.Exists(filterFolder))
	                Directory.CreateDirectory(filterFolder);

	            string[] filterFiles = Directory.GetFiles(filterFolder, StringResources.LookupString(-6714416));
	            Array.Sort(filterFiles);
	            foreach (string filterFile in filterFiles)
	            {
	                sqlFilter.Items.Add(new Brarira.Windows.Forms.ComboItem(sqlFilter.Items.Count + 1, Path.GetFileNameWithoutExtension(filterFile)));
	            }
	            // Reselects the remembered profile by its text. If no entry has that name, the
	            // result is up to the ComboBox.
	            sqlFilter.SelectedText = Settings.SearchSql;

	            toolBar.Buttons[0].Visible = false;
	            toolBar.Buttons[1].Visible = false;
	            toolBar.Buttons[2].Visible = false;
	            toolBar.Buttons[3].Visible = false;
	            break;
	        case 2: // List
	            // Only a real tab switch (sender is the tab control) refills the list. Calls from
	            // ShowCurrentTab and the constructor just restore the toolbar state.
	            if (sender == tabControl)
	            {
	                if (chkCloseCaches.Checked)
	                {
	                    // With live tracking and a working receiver, the centre moves to the
	                    // current fix before the search. DistancePosition is then set to the
	                    // centre, which the cache distance and bearing columns are measured from.
	                    if (chkFindText.Checked && GeoScoutProgram.Gps.Status == ReceiverStatus.OK)
	                        posPosition.Position = GeoScoutProgram.Gps.Position;
	                    GeoScoutProgram.DistancePosition = posPosition.Position;
	                }
	                FillList();
	            }
	            toolBar.Buttons[0].Visible = true;
	            toolBar.Buttons[1].Visible = true;
	            toolBar.Buttons[2].Visible = true;
	            // Go-to is shown only when a row is selected; download and delete are always shown
	            // on this tab.
	            toolBar.Buttons[3].Visible = (lvCaches.SelectedIndices.Count > 0);
	            break;
	    }
	}

	/// <summary>
	/// Rebuilds the menu on each popup, so the items always reflect the current selection and
	/// whether a distance centre is set.
	/// </summary>
	private void contextMenu_Popup(object sender, EventArgs e)
	{
	    // Clear out any existing menu items.
	    this.contextMenu.MenuItems.Clear();
	
	    // Don't show menu unless a listview item is selected.
	    if (lvCaches.SelectedIndices.Count == 0) return;
	
	    // Create menu items for show, delete and centre.        
	    System.Windows.Forms.MenuItem item = new System.Windows.Forms.MenuItem();
	    item.Text = StringResources.LookupString(-6714420);
	    item.Click += new EventHandler(contextMenu_Show);
	    this.contextMenu.MenuItems.Add(item);
	
	    item = new System.Windows.Forms.MenuItem();
	    item.Text = StringResources.LookupString(-6714447);
	    item.Click += new EventHandler(contextMenu_Delete);
	
	    this.contextMenu.MenuItems.Add(item);
	
	    item = new System.Windows.Forms.MenuItem();
	    item.Text = StringResources.LookupString(-6714452);
	    item.Click += new EventHandler(contextMenu_CenterOnCache);
	    this.contextMenu.MenuItems.Add(item);
	
	    // Offered only while a distance centre is set. It clears the centre and refills the list,
	    // so distances are no longer measured from it.
	    if (GeoScoutProgram.DistancePosition != null)
	    {
	        item = new System.Windows.Forms.MenuItem();
	        item.Text = StringResources.LookupString(-6714496);
	        item.Click += delegate(object itemSender, EventArgs itemArgs)
	        {
	            GeoScoutProgram.DistancePosition = null;
	            FillList();
	        };
	        this.contextMenu.MenuItems.Add(item);
	    }
	
	    item = new System.Windows.Forms.MenuItem();
	    item.Text = StringResources.LookupString(-6711576);
	    item.Click += new EventHandler(contextMenu_MoveExistingCache);
	    this.contextMenu.MenuItems.Add(item);
	
	}

	/// <summary>
	/// Position controls are enabled, and made mandatory, only while position search is on. Turning
	/// it off also turns live tracking off, since that needs a position and distance.
	/// </summary>
	private void chkCloseCaches_StateChanged(object sender, EventArgs e)
	{
	    txtDistance.Enabled = chkCloseCaches.Checked;
	    txtDistance.IsMandatory = chkCloseCaches.Checked;
	    cboLocations.Enabled = chkCloseCaches.Checked;
	    btnAddLocation.Enabled = chkCloseCaches.Checked;
	    posPosition.Enabled = chkCloseCaches.Checked;
	    posPosition.IsMandatory = chkCloseCaches.Checked;
	    chkFindText.Enabled = chkCloseCaches.Checked;
	    // The notify distance only matters during live tracking, so it needs both boxes checked.
	    txtNotifyDistance.Enabled = chkCloseCaches.Checked && chkFindText.Checked;
	
	    if (!chkCloseCaches.Checked) chkFindText.Checked = false;
	}

	/// <summary>
	/// Opens the dialog on a new FavouriteLocation. After OK, the combo is refilled and the new
	/// location selected by the Id the dialog gave it.
	/// </summary>
	private void btnAddLocation_Click(object sender, EventArgs e)
	{
	    FavouriteLocation fav = new FavouriteLocation();
	
	    using (FavouriteLocationDialog form = new FavouriteLocationDialog())
	    {
	        if (form.ShowDialog(fav) == DialogResult.Cancel)
	            return;
	
	        cboLocations.Fill(FavouriteLocation.GetFavouriteLocationDS(false).Tables[0], "Id", "Name");
	        cboLocations.SelectedValue = fav.Id;
	    }
	}

	/// <summary>
	/// Same detail navigation as the Goto toolbar button, but from the context menu. The menu only
	/// has items when a row is selected.
	/// </summary>
	private void contextMenu_Show(object sender, EventArgs e)
	{
	    try
	    {
	        // Find the main form, by walking parent chain
	        for (Control control = this.Parent; control != null; control = control.Parent)
	        {
	            if (control is MainForm)
	            {
	                ListViewItem item = lvCaches.Items[lvCaches.SelectedIndices[0]];
	                MainForm mainForm = (MainForm)control;
	                mainForm.ShowPage(Function.CacheDetail, new Cache((int)item.Tag));
	                break;
	            }
	        }
	    }        
	    catch (Exception ex)
	    {
	        MessageBox.Show(ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
	    }
	}

	/// <summary>
	/// Deletes only the one selected row, after a Yes/No prompt that defaults to No. The row is
	/// removed directly instead of refilling the list.
	/// </summary>
	private void contextMenu_Delete(object sender, EventArgs e)
	{
	    if (MessageBox.Show(StringResources.LookupString(-6714567), Program.Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
	    {
	        ListViewItem li = lvCaches.Items[lvCaches.SelectedIndices[0]];
	        Cache cache = new Cache((int)li.Tag);
	        cache.Delete();
	        lvCaches.Items.Remove(li);
	    }
	}

	/// <summary>
	/// Makes the selected cache the new search and distance centre, then sorts by distance (column
	/// 1) so the nearest caches come first. A cache without a valid position changes nothing.
	/// </summary>
	private void contextMenu_CenterOnCache(object sender, EventArgs e)
	{
	    ListViewItem li = lvCaches.Items[lvCaches.SelectedIndices[0]];
	    Cache cache = new Cache((int)li.Tag);
	    if (cache.Position.IsValid)
	    {
	        this.posPosition.Position = cache.Position;
	        GeoScoutProgram.DistancePosition = cache.Position;
	
	        // Sort by distance
	        if (lvCaches.SortIndex != 1)
	            lvCaches.SortIndex = 1;
	
	        FillList();
	    }
	}

	/// <summary>
	/// Opens the import form at the cache's position and refills the list unless it was cancelled.
	/// </summary>
	private void contextMenu_MoveExistingCache (object sender, EventArgs e)
	{
	    ListViewItem li = lvCaches.Items[lvCaches.SelectedIndices[0]];
	    Cache cache = new Cache((int)li.Tag);
	
	    using (CacheImportForm form = new CacheImportForm())
	    {
	        if (form.ShowForPosition(cache.Position) != DialogResult.Cancel)
	            FillList();
	    }
	}

	/// <summary>
	/// Applies the new check state at once, so GetItemsChecked already counts it. The flag stops
	/// the ItemCheck raised by that assignment from running this handler again.
	/// </summary>
	private void lvCaches_ItemCheck(object sender, ItemCheckEventArgs e)
	{
	    if (_ignoreCheckEvent)
	        return;
	
	    _ignoreCheckEvent = true;
	    ListViewItem item = lvCaches.Items[e.Index];
	    item.Checked = (e.NewValue == CheckState.Checked);
	
	    _ignoreCheckEvent = false;
	
	    // Download and delete are shown when there is a selection, this item is now checked, or
	    // any other row is checked.
	    toolBar.Buttons[1].Visible = ((lvCaches.SelectedIndices.Count>0) || item.Checked || GetItemsChecked() > 0);
	    toolBar.Buttons[2].Visible = toolBar.Buttons[1].Visible;
	}

	/// <summary>
	/// Each selection change loads the cache from its Tag id, so that ScrollTo follows the selected
	/// cache's position.
	/// </summary>
	private void lvCaches_SelectedIndexChanged(object sender, EventArgs e)
	{
	
	    if (lvCaches.SelectedIndices.Count > 0)
	    {
	        lvCaches.EnsureVisible(lvCaches.SelectedIndices[0]);
	        Cache cache = new Cache((int)lvCaches.Items[lvCaches.SelectedIndices[0]].Tag);
	        GeoScoutProgram.ScrollTo = cache.Position;
	    }
	    toolBar.Buttons[1].Visible = ((lvCaches.SelectedIndices.Count > 0) || (GetItemsChecked() > 0));
	    toolBar.Buttons[2].Visible = toolBar.Buttons[1].Visible;
	    toolBar.Buttons[3].Visible = (lvCaches.SelectedIndices.Count > 0);
	}

	/// <summary>
	/// Toggling live tracking always drops the notify baseline, so the next fill starts a new one
	/// instead of reporting every nearby cache.
	/// </summary>
	private void chkFindText_StateChanged(object sender, EventArgs e)
	{
	    _notifyList = null;
	
	    tmrScreenUpdate.Enabled = chkFindText.Checked;
	    txtNotifyDistance.Enabled = chkFindText.Checked;
	
	    if (chkFindText.Checked)
	    {
	        // Do we have valid settings
	        if (txtDistance.NumericValue <= 0)
	        {
	            txtDistance.Focus();
	            chkFindText.Checked = false;
	            MessageBox.Show(StringResources.LookupString(-6714623), Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
	            return;
	        }
	
	        // If the receiver is off, the user is asked whether to start it. Live tracking stays
	        // on either way, but ticks do nothing until the status is OK.
	        if ((GeoScoutProgram.Gps.Status == ReceiverStatus.Off) && (MessageBox.Show(StringResources.LookupString(-6714312), Program.Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes))
	            ApplicationHost.StartGps();
	    }
	}

	/// <summary>
	/// Refreshes only while the page is attached, the receiver reports OK and the distance is
	/// positive, so ticks while hidden or without a fix do nothing.
	/// </summary>
	private void tmrScreenUpdate_Tick(object sender, EventArgs e)
	{
	    if (this.Parent != null && GeoScoutProgram.Gps.Status == ReceiverStatus.OK && txtDistance.NumericValue > 0)
	    {
	        // The timer is stopped while FillList runs, so no further tick can re-enter it, even
	        // while one of its message boxes is shown.
	        tmrScreenUpdate.Enabled = false;
	        posPosition.Latitude = GeoScoutProgram.Gps.Position.Latitude;
	        posPosition.Longitude = GeoScoutProgram.Gps.Position.Longitude;
	        GeoScoutProgram.DistancePosition = posPosition.Position;
	        FillList();
	        tmrScreenUpdate.Enabled = true;
	    }
	}

	/// <summary>
	/// Checks every row; IsItemSelected uses this when the user agrees to act on the whole list.
	/// </summary>
	internal void CheckAllItems(object sender, EventArgs e)
	{
	    foreach (ListViewItem item in lvCaches.Items)
	    {
	        item.Checked = true;
	    }
	}

	/// <summary>
	/// Refreshes checked caches from the web according to the options of the log filter dialog.
	/// Only caches whose DateRefreshed is older than the dialog's since date are touched.
	/// </summary>
	internal void DownloadSelectedCaches(object sender, EventArgs e)
	{
	    int itemsChecked = 0;
	    // itemsChecked comes back as the number of rows the action will handle, and is passed to
	    // Increment as the total for the progress bar.
	    if (!IsItemSelected(ref itemsChecked)) return;
	
	    using (LogFilterDialog form = new LogFilterDialog())
	    {
	        // Resets the wait cursor set by the toolbar handler, so the dialog can be used
	        // normally.
	        Cursor.Current = Cursors.Default;
	        if (form.ShowDialog() == DialogResult.Cancel)
	            return;
		    
	        _progress = new Brarira.Framework.Forms.Progress();
	        _progress.Show(StringResources.LookupString(-6715199), true);
	
	        try
	        {
	            foreach (ListViewItem item in lvCaches.Items)
	            {
	                if (item.Checked)
	                {
	                    Cache cache = new Cache((int)item.Tag);
	                    // Forwards each cache's own download progress into the shared dialog
	                    // through cache_Progress.
	                    cache.Progress += new Brarira.Framework.ProgressEventHandler(cache_Progress);
	                    _progress.Increment(StringResources.LookupString(-6715210) + cache.Code, itemsChecked, Brarira.Framework.ProgressBar.Primary);

	                    if (cache.DateRefreshed < form.GetSinceDate())
	                    {
	                        // With the all-logs option, Groundspeak caches are reloaded in one
	                        // LoadFromWeb call that takes the dialog's five options. Otherwise
	                        // each option runs its own fetch: the first three only for Groundspeak
	                        // caches, the map tile fetch for any cache.
	                        if (form.GetAllLogs())
	                        {
	                            if (cache.IsGroundspeak)
	                                cache.LoadFromWeb(form.GetOwn(), form.GetFound(), form.GetMaxCount(), form.GetDrafts(), form.GetFavorites());
	                        }
	                        else
	                        {
	                            if (cache.IsGroundspeak)
	                            {
	                                if (form.GetMaxCount()) cache.GetLogsFromWeb();
	                                if (form.GetDrafts()) cache.GetSpoilersFromWeb();
	                                if (form.GetFavorites()) cache.GetTravelBugsFromWeb();
	                            }
	                            if (form.GetFound()) cache.GetMapTiles();
	                        }
	                    }
	                }
	            }
	        }
	        catch (Brarira.Framework.ActionCancelledException) { }
	        catch (ApplicationException ex)
	        {
	            MessageBox.Show(ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);            
	        }
	        catch (Exception ex)
	        {
	            MessageBox.Show(StringResources.LookupString(-6715234) + ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
	
	        }
	        finally
	        {
	            _progress.Stop();
	            _progress.Dispose();
	            _progress = null;
	        }
	    }
	}

	/// <summary>
	/// Sets the category chosen in the dialog on every checked cache and saves each one. Cancelling
	/// the dialog changes nothing.
	/// </summary>
	internal void AssignCategoryToCaches(object sender, EventArgs e)
	{
	    int itemsChecked = 0;
	    if (!IsItemSelected(ref itemsChecked)) return;

	    using (CacheCategoryDialog form = new CacheCategoryDialog())
	    {
	        if (form.PromptForCategory() == DialogResult.Cancel)
	            return;

	        Cursor.Current = Cursors.Default;
	        _progress = new Brarira.Framework.Forms.Progress();
	        _progress.Show(StringResources.LookupString(-6715271), true);

	        try
	        {
	            foreach (ListViewItem item in lvCaches.Items)
	            {
	                if (item.Checked)
	                {
	                    Cache cache = new Cache((int)item.Tag);
	                    cache.Progress += new Brarira.Framework.ProgressEventHandler(cache_Progress);
	                    _progress.Increment(StringResources.LookupString(-6715210) + cache.Code, itemsChecked, Brarira.Framework.ProgressBar.Primary);
	                    cache.CategoryId = form.GetSelectedCategory();
	                    cache.Save();
	                }
	            }
	        }
	        catch (Brarira.Framework.ActionCancelledException) { }
	        catch (ApplicationException ex)
	        {
	            MessageBox.Show(ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
	        }
	        catch (Exception ex)
	        {
	            MessageBox.Show(StringResources.LookupString(-6715234) + ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
	        }
	        finally
	        {
	            _progress.Stop();
	            _progress.Dispose();
	            _progress = null;
	        }
	    }
	}

	/// <summary>
	/// Writes checked caches to GPX, OV2 or both, as chosen in the export dialog. The catch and
	/// finally blocks mirror the other bulk actions, and the finally block also closes any open
	/// writers.
	/// </summary>
	internal void ExportCaches(object sender, EventArgs e)
	{
	    int itemsChecked = 0;
	    if (!IsItemSelected(ref itemsChecked)) return;
	
	    using (ExportOptionsDialog form = new ExportOptionsDialog())
	    {
	        Cursor.Current = Cursors.Default;
	        if (form.ShowDialog() == DialogResult.Cancel)
	            return;
	
	        _progress = new Brarira.Framework.Forms.Progress();
	        _progress.Show(StringResources.LookupString(-6715286), false);

	        // A single GPX file holds all waypoints
	        XmlTextWriter gpxWriter = null;
	        BinaryWriter ov2Writer = null;
			try
			{
	        // With waypoints on, all caches go into one GPX file named with the current time. Its
	        // root element is opened here and closed in the finally block, so the file is closed
	        // properly even after an error.
	        if (form.IsGpxExportChecked() && form.IsWaypointsChecked())
	        {
	            string gpxFile = Path.Combine(form.GetGpxFolder(), StringResources.LookupString(-6712751) + DateTime.Now.ToString(StringResources.LookupString(-6712857)) + StringResources.LookupString(-6710457));
	            gpxWriter = new XmlTextWriter(gpxFile, Encoding.UTF8);
	            gpxWriter.Formatting = System.Xml.Formatting.Indented;
	            gpxWriter.Indentation = 3;
	            gpxWriter.WriteStartDocument();
	            gpxWriter.WriteStartElement(StringResources.LookupString(-6712883));
	            gpxWriter.WriteAttributeString(StringResources.LookupString(-6712929), StringResources.LookupString(-6712947));
	            gpxWriter.WriteAttributeString(StringResources.LookupString(-6712953), Program.Title + StringResources.LookupString(-6712272) + Program.Version.ToString() + StringResources.LookupString(-6715312));
	            gpxWriter.WriteAttributeString(StringResources.LookupString(-6715346), StringResources.LookupString(-6715362));
	            gpxWriter.WriteAttributeString(StringResources.LookupString(-6712993), StringResources.LookupString(-6713009));
	            gpxWriter.WriteAttributeString(StringResources.LookupString(-6714889), StringResources.LookupString(-6712889));
	            gpxWriter.WriteAttributeString(StringResources.LookupString(-6714909), StringResources.LookupString(-6714934));
	        }

				if (form.IsOv2ExportChecked())
				{
					try
					{
						// An IO failure while creating the OV2 file becomes an
						// ApplicationException, so the user sees only the resource message without
						// the error prefix.
						ov2Writer = new BinaryWriter(File.Open(Path.Combine(form.GetOv2Folder(), StringResources.LookupString(-6715104)), FileMode.Create));
					}
					catch (IOException)
					{
						throw new ApplicationException(StringResources.LookupString(-6715115));
					}
				}

				foreach (ListViewItem item in lvCaches.Items)
				{
					if (item.Checked)
					{
						Cache cache = new Cache((int)item.Tag);
						_progress.Increment(StringResources.LookupString(-6715210) + cache.Code, itemsChecked, Brarira.Framework.ProgressBar.Primary);

						if (form.IsGpxExportChecked())
						{
							if (form.IsWaypointsChecked())
							{
								cache.Save(gpxWriter, true);
							}
							else
							{
								// Without the waypoints option, each cache is saved to its own GPX
								// file named after its code.
								string cacheFile = Path.Combine(form.GetGpxFolder(), cache.Code + StringResources.LookupString(-6710457));
								cache.Save(cacheFile);
							}
						}

						if (form.IsOv2ExportChecked())
						{
							// Record: type, length, longitude, latitude, name and a closing zero
							int recordLength = cache.Name.Length + 14;
							byte[] record = new byte[recordLength];
							record[0] = 2;
							// Only the first four bytes of each 8-byte value are copied. With a
							// little-endian BitConverter these are the low 32 bits.
							Array.Copy(BitConverter.GetBytes((long)recordLength), 0, record, 1, 4);
							Array.Copy(BitConverter.GetBytes((long)(cache.Position.Longitude * 100000)), 0, record, 5, 4);
							Array.Copy(BitConverter.GetBytes((long)(cache.Position.Latitude * 100000)), 0, record, 9, 4);
							ASCIIEncoding encoding = new ASCIIEncoding();
							Array.Copy(encoding.GetBytes(cache.Name), 0, record, 13, cache.Name.Length);
							ov2Writer.Write(record);
						}
					}
				}
			}
	        catch (Brarira.Framework.ActionCancelledException) { }
	        catch (ApplicationException ex)
	        {
				MessageBox.Show(ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);            
	        }
	        catch (Exception ex)
	        {
	            MessageBox.Show(StringResources.LookupString(-6715234) + ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
	        }
	        finally
	        {
	            // The writers are closed only if they were created. A failure before that point
	            // leaves them null, and they are skipped.
	            if (form.IsGpxExportChecked() && form.IsWaypointsChecked() && gpxWriter != null)
	            {
	                gpxWriter.WriteEndElement();
	                gpxWriter.Flush();
	                gpxWriter.Close();
	            }
	            if (form.IsOv2ExportChecked() && ov2Writer != null)
	            {
	                ov2Writer.Close();
	            }
	            _progress.Stop();
	            _progress.Dispose();
	            _progress = null;
	        }
	
	    }
	
	}

	/// <summary>
	/// Deletes the checked caches after an OK/Cancel prompt that defaults to Cancel. A failed
	/// delete shows its error and the loop goes on with the next cache.
	/// </summary>
	internal void DeleteCaches(object sender, EventArgs e)
	{
	    int itemsChecked = 0;
	    if (!IsItemSelected(ref itemsChecked)) return;
	
	    if (MessageBox.Show(StringResources.LookupString(-6715737), Program.Title, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
	        return;
	
	    _progress = new Brarira.Framework.Forms.Progress();
	    _progress.Show(StringResources.LookupString(-6715794), false);
	
	    try
	    {
	        foreach (ListViewItem item in lvCaches.Items)
	        {
	            if (item.Checked)
	            {
	                Cache cache = new Cache((int)item.Tag);
	                _progress.Increment(StringResources.LookupString(-6715210) + cache.Code, itemsChecked, Brarira.Framework.ProgressBar.Primary);
	                try
	                {
	                    cache.Delete();
	                }
	                catch (Exception ex)
	                {
	                    MessageBox.Show(StringResources.LookupString(-6715820) + ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
	                }
	
	            }
	
	        }
	    }
	
	    catch (Brarira.Framework.ActionCancelledException) { }
	    catch (ApplicationException ex)
	    {
	        MessageBox.Show(ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);            
	    }
	    catch (Exception ex)
	    {
	        MessageBox.Show(StringResources.LookupString(-6715234) + ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
	    }
	    finally
	    {
	        // Refills in the finally block, so the list shows what is still in the database even
	        // after a cancel or an error.
	        FillList();
	
	        _progress.Stop();
	        _progress.Dispose();
	        _progress = null;
	    }
	
	}

	/// <summary>
	/// Only valid while a bulk action holds _progress; it is wired only inside those actions.
	/// </summary>
	void cache_Progress(object sender, ProgressEventArgs e)
	{
	    _progress.ShowProgress(e);
	}

	/// <summary>
	/// Checking the box raises its state handler, which enables the position controls before the
	/// new centre is set.
	/// </summary>
	public void SetDistancePosition(Position pos)
	{
	    chkCloseCaches.Checked = true;
	    posPosition.Position = pos;
	}

	/// <summary>
	/// Selects the tab that belongs to the given function
	/// </summary>
	/// <param name="func"></param>
	public void SelectTab(Function func)
	{
	    // Only filter and results functions change the tab. Setting index 2 raises the tab handler
	    // with the tab control as sender, so the list is refilled.
	    switch (func)
	    {
	        case Function.CacheFilter:
	            this.tabControl.SelectedIndex = 0;
	            break;
	        case Function.CacheResults:
	            this.tabControl.SelectedIndex = 2;
	            break;
	    }
	}

	/// <summary>
	/// Handle keypress events on FindScreen.
	/// Currently scrolling and showing the selected cache is supported with
	/// the Up/Down arrows and Enter key.
	/// </summary>
	/// <param name="e"></param>
	public override void KeyHandled(KeyEventArgs e)
	{
	    // Keys are handled only on a visible list tab; anything else is left unhandled for the
	    // caller.
	    e.Handled = false;
	    if (this.tabControl.Visible && this.tabControl.SelectedIndex == 2)
	    {
	        switch (e.KeyCode)
	        {
	            case Keys.Enter:
	            // Digit keys 5, 2 and 8 act the same as Enter, Up and Down. Enter goes through the
	            // toolbar handler with button 3, whose ImageIndex is Goto.
	            case Keys.D5:
	                if (lvCaches.SelectedIndices.Count <= 0) return;
	                this.toolBar_ButtonClick(this, new ToolBarButtonClickEventArgs(this.toolBar.Buttons[3]));
	                break;
	            case Keys.Up:
	            case Keys.D2:
	                // Moving up from the first row or down from the last row does nothing and
	                // leaves the key unhandled.
	                if ((lvCaches.SelectedIndices.Count <= 0) || (lvCaches.SelectedIndices[0] == 0)) return;
	                int index = lvCaches.SelectedIndices[0];
	                lvCaches.Items[index].Selected = false;
	                lvCaches.Items[index - 1].Selected = true;
	                break;
	            case Keys.Down:
	            case Keys.D8:
	                if ((lvCaches.SelectedIndices.Count <= 0) || (lvCaches.SelectedIndices[0] == (lvCaches.Items.Count - 1))) return;
	                index = lvCaches.SelectedIndices[0];
	                lvCaches.Items[index].Selected = false;
	                lvCaches.Items[index + 1].Selected = true;
	                break;
	            default:
	                return;
	        }
	        e.Handled = true;
	    }
	}

	#region IsItemSelected
	/// <summary>
	/// Tests whether items in the list have been selected
	/// If no items selected, prompt the user for Cancel operation
	/// </summary>
	/// <returns></returns>
	private bool IsItemSelected(ref int totalSelected)
	{
	    // Returns false only when the user cancels. Otherwise totalSelected gives how many rows
	    // the caller will process: the checked count, or else 1 for the selected row (which gets
	    // checked), or else every row after the user agrees. Callers act only on checked rows, so
	    // this fallback must check them.
	    totalSelected = GetItemsChecked();
	    if (totalSelected == 0)
	    {
	        if (lvCaches.SelectedIndices.Count == 0)
	        {
	            if (MessageBox.Show(StringResources.LookupString(-6715851), Program.Title, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Cancel)
	            {
	                return false;
	            }
	            CheckAllItems(this, EventArgs.Empty);
	            totalSelected = lvCaches.Items.Count;
	        }
	        else
	        {
	            lvCaches.Items[lvCaches.SelectedIndices[0]].Checked = true;
	            totalSelected = 1;
	        }
	    }
	    return true;
	}
	#endregion

	/// <summary>
	/// Counts checked rows. A row whose Checked read throws is simply not counted.
	/// </summary>
	private int GetItemsChecked()
	{
	    int retVal = 0;
	        foreach (ListViewItem item in this.lvCaches.Items)
	        {
	            try
	            {
	                if (item.Checked)
	                        retVal++;
	            }
	            catch {}
	        }
	
	    return retVal;
	}

	/// <summary>
	/// Sets the default caption and runs the tab handler without a list refill. Focus goes to the
	/// first filter control only when the filter tab is current.
	/// </summary>
	private void ShowCurrentTab()
	{
	    Caption = StringResources.LookupString(-6714809);
	    // Fill controls
	    this.tabControl_SelectedIndexChanged(this, EventArgs.Empty);
	    this.tabControl.Visible = true;
	
	    switch (tabControl.SelectedIndex)
	    {
	        case 0: // Filter
	            chkCloseCaches.Focus();
	            break;
	    }
	}

	#region FillList
	// Filters caches by the search criteria, taking into account checkboxes etc.
	private void FillList()
	{
	    // Images are loaded on the first fill only. cache.ImageIndex indexes into this list, so
	    // the order of the resource names must not change.
	    if (imageList.Images.Count == 0)
	    {
	        int[] imageNames = { -6715422, -6715422, -6715455, -6715488, -6715507, -6715544, -6715575, -6715598, -6715627,
	                             -6716176, -6716197, -6716230, -6716250, -6716283, -6716306, -6716341, -6716363, -6716385 };
	        foreach (int imageName in imageNames)
	        {
	            imageList.Images.Add(Program.GetResourceImage(StringResources.LookupString(imageName)));
	        }
	    }

	    if (chkCloseCaches.Checked)
	    {
	        try
	        {
	            // Position search needs a valid distance and position. On failure the user is sent
	            // to the filter tab and nothing is fetched.
	            txtDistance.Validate();
	            posPosition.Validate();
	        }
	        catch (ValidationException vex)
	        {
	            tabControl.SelectedIndex = 0;
	            Cursor.Current = Cursors.Default;
	            MessageBox.Show(vex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
	            return;
	        }
	    }
	
	    Cursor.Current = Cursors.WaitCursor;
	    // Saves the criteria before the search, so the next session and CacheSearchPanel see what
	    // was used.
	    SaveSettings();
	    if (this.Parent != null)
	        this.Parent.InputPanel.Enabled = false;
	
	    List<Cache> caches = null;
	    // A code, with extra conditions on, means a single lookup by prefix plus code. An unknown
	    // code gives an empty list instead of an error.
	    if (txtCacheId.Text != string.Empty && chkFindCondition.Checked)            // Special case, we are requesting one cache only
	    {
	        caches = new List<Cache>();
	        try
	        {
	            caches.Add(new Cache(txtPrefix.Text + txtCacheId.Text));
	        }
	        catch (DataNotFoundException) { }
	    }
	    else            // Fetch all caches defined by the criteria
	    {       
	        // Get caches from the local db
	        try
	        {
	            string criteria = chkFindCondition.Checked ? txtTitle.Text : string.Empty;
	            // Distance 0 is passed when position search is off; the title text and conditions
	            // flag apply only when conditions are on. A WarningException from the query sends
	            // the user to the conditions tab.
	            caches = Cache.GetCaches(posPosition.Position, chkCloseCaches.Checked ? txtDistance.NumericValue : 0, criteria, chkFindCondition.Checked);
	        }
	        catch (WarningException wx)
	        {
	            MessageBox.Show(wx.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
	            tabControl.SelectedIndex = 1;
	            Cursor.Current = Cursors.Default;
	            return;
	        }
	    }
	
	    // Above a positive FilterLimit, the user confirms the result count first; cancelling goes
	    // back to the filter tab with the old list kept.
	    if (Settings.FilterLimit > 0 && caches.Count > Settings.FilterLimit && MessageBox.Show(StringResources.LookupString(-6715907) + caches.Count.ToString() + StringResources.LookupString(-6715928), Program.Title, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Cancel)
	    {
	        tabControl.SelectedIndex = 0;
	        Cursor.Current = Cursors.Default;
	        return;
	    }
	
	    lvCaches.BeginUpdate();
	    lvCaches.Items.Clear();
	    StringBuilder notifications = null;
	
	    // The first live fill after a reset creates _notifyList but no StringBuilder, so caches
	    // already near are recorded without a notification. Later fills append only caches not yet
	    // in the list.
	    if (this.chkFindText.Checked)
	    {
	        if (this._notifyList == null)
	        {
	            this._notifyList = new List<int>();
	        }
	        else
	        {
	            notifications = new StringBuilder();
	        }
	    }
	
	    foreach (Cache cache in caches)
	    {
	        double distance = cache.Distance();
	        // The distance check is applied again per cache against the entered distance. Caches
	        // passing it make up the list.
	        if (!(chkCloseCaches.Checked) || (distance <= txtDistance.NumericValue))
	        {
	            // Example with notify distance 0.5: the first fill records a cache at 0.3 silently
	            // and skips one at 0.8. On a later tick, a new cache at 0.4 is added to the
	            // notification text.
	            if ((this.chkFindText.Checked) &&
	                (Settings.NotifyListDistance > 0) &&
	                (distance <= Settings.NotifyListDistance) &&
	                (!(this._notifyList.Contains(cache.Id))))
	            {
	                if (notifications != null)
	                {
	                    notifications.AppendLine(cache.Name + StringResources.LookupString(-6713342) + distance.ToString(StringResources.LookupString(-6715984)) + StringResources.LookupString(-6715989));
	                }
	                this._notifyList.Add(cache.Id);
	            }
	            ListViewItem item = new ListViewItem(cache.Name);
	            item.ImageIndex = cache.ImageIndex;
	            item.SubItems.Add(distance.ToString(StringResources.LookupString(-6713940)));
	            item.SubItems.Add(cache.BearingCardinal(cache.Bearing()));
	            item.SubItems.Add(cache.Difficulty.ToString() + "/" + cache.Terrain.ToString());
	            item.SubItems.Add(cache.Size.ToString());
	
	            // Found caches are green and show their status date, not-found ones are red, and
	            // others turn gray when unavailable or archived. Each branch adds exactly one
	            // subitem, so the columns stay aligned.
	            if (cache.Status == CacheStatus.Found)
	            {
	                item.SubItems.Add(cache.DateStatusChanged.ToShortDateString());
	                item.ForeColor = Color.Green;
	            }
	            else if (cache.Status == CacheStatus.NotFound)
	            {
	                item.SubItems.Add(string.Empty);
	                item.ForeColor = Color.Red;
	            }
	            else
	            {
	                item.SubItems.Add(String.Empty);
	                if (!cache.Available || cache.Archived)
	                    item.ForeColor = Color.Gray;
	            }

	            item.SubItems.Add(cache.Owner);
	            item.SubItems.Add(cache.Code);

	            // DateTime.MinValue means never refreshed and is shown as an empty cell.
	            if (cache.DateRefreshed == DateTime.MinValue)
	            {
	                item.SubItems.Add(String.Empty);
	            }
	            else
	            {
	                    item.SubItems.Add(cache.DateRefreshed.ToShortDateString());
	            }
				
	            // Add the internal id to the tag, so we have a quick way back to the data
	            item.Tag = cache.Id;
	            lvCaches.Items.Add(item);
	            // In an unregistered evaluation copy, the list stops after 10 rows. The message
	            // shows the full result count.
	            if (Program.IsEvaluation && !Program.IsRegistered && (lvCaches.Items.Count == 10))
	            {
	                MessageBox.Show(StringResources.LookupString(-6716001) + caches.Count.ToString() + StringResources.LookupString(-6716075), Program.Title, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
	                break;
	            }
	        }
	    }
	
	    // Sorts after all rows are added, using the saved sort column and each column's sort mode.
	    lvCaches.Sort();
	    Caption = StringResources.LookupString(-6716143) + lvCaches.Items.Count.ToString(StringResources.LookupString(-6711311)) + StringResources.LookupString(-6716156);
	    lvCaches.EndUpdate();
	    Cursor.Current = Cursors.Default;
	
	    // A notification is shown only when at least one cache newly came within the notify
	    // distance on this fill.
	    if ((notifications != null) && (notifications.ToString() != string.Empty))
	    {
	        Notification notification = new Notification();
	        notification.Caption = StringResources.LookupString(-6716686);
	        notification.InitialDuration = 30;
	        notification.Text = StringResources.LookupString(-6711624) + notifications.ToString() + StringResources.LookupString(-6716718);
	        notification.Critical = false;
	        notification.Visible = true;
	    }
	}

	#endregion

	/// <summary>
	/// Updates GeoscoutCE settings with new values based on user input
	/// </summary>
	private void SaveSettings ()
	{
	    Settings.SearchByPosition = chkCloseCaches.Checked;
	
	    // An invalid position is stored as 0/0, which the constructor reads as no saved search
	    // position and replaces with the home position.
	    if (posPosition.IsValid)
	    {
	        Settings.SearchLatitude = posPosition.Latitude;
	        Settings.SearchLongitude = posPosition.Longitude;
	    }		
	    else
	    {
	        Settings.SearchLatitude = 0;
	        Settings.SearchLongitude = 0;
	    }
	
	    // A non-positive distance is stored as 0, which the constructor skips when restoring.
	    if (txtDistance.NumericValue > 0)
	        Settings.SearchDistance = txtDistance.NumericValue;
	    else
	        Settings.SearchDistance = 0;
	
	    // A blank or whitespace code clears the stored code. Otherwise the prefix is stored in
	    // front, and the constructor strips it again on restore.
	    if (txtCacheId.Text.Trim() == string.Empty)
	        Settings.SearchCode = string.Empty;
	    else
	        Settings.SearchCode = txtPrefix.Text + txtCacheId.Text;
	
	    Settings.SearchOther = chkFindCondition.Checked;
	    Settings.SearchTitle = txtTitle.Text.Trim();
	    if (sqlFilter.SelectedValue == -1)
	        Settings.SearchSql = string.Empty;
	    else
	        Settings.SearchSql = sqlFilter.SelectedText;
	    tapFilter.SaveSettings();
	    // Saves the extra filter state too, then writes all settings in one save.
	    Settings.Save();
	}

	protected override void Dispose(bool disposing)
	{
	    try
	    {
	        // Keeps the list's column widths and sort column for the next page. Any failure while
	        // reading them is ignored, so disposal still reaches base.Dispose.
	        Settings.CacheListColumnWidths = lvCaches.ColumnWidths;
	        Settings.CacheListSortIndex = lvCaches.SortIndex;
	    }
	    catch
	    {
	    }
	    
	    if (disposing)
	    {
	        if (components != null)
	            components.Dispose();
	    }
	
	    base.Dispose(disposing);
	}

	#region Windows Form Designer generated code
	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CacheSearchPage));
		this.imageList = new System.Windows.Forms.ImageList();
		this.contextMenu = new System.Windows.Forms.ContextMenu();
		this.tabControl = new System.Windows.Forms.TabControl();
		this.tabFilter2 = new System.Windows.Forms.TabPage();
		this.chkCloseCaches = new System.Windows.Forms.CheckBox();
		this.lblDistanceUnits2 = new System.Windows.Forms.Label();
		this.txtNotifyDistance = new Brarira.Windows.Forms.TextBox();
		this.lblCoordinates = new System.Windows.Forms.Label();
		this.chkFindText = new System.Windows.Forms.CheckBox();
		this.lblDistanceUnits = new System.Windows.Forms.Label();
		this.txtDistance = new Brarira.Windows.Forms.TextBox();
		this.lblDistance = new System.Windows.Forms.Label();
		this.groupBox1 = new Brarira.Windows.Forms.GroupBox();
		this.cboLocations = new Brarira.Windows.Forms.ComboBox();
		this.btnAddLocation = new Brarira.Windows.Forms.ActionButton();
		this.lblLocation = new System.Windows.Forms.Label();
		this.posPosition = new Ixrinex.Gps.Controls.Position2();
		this.tabFind = new System.Windows.Forms.TabPage();
		this.chkFindCondition = new System.Windows.Forms.CheckBox();
		this.sqlFilter = new Brarira.Windows.Forms.ComboBox();
		this.lblProfile = new System.Windows.Forms.Label();
		this.txtPrefix = new Brarira.Windows.Forms.TextBox();
		this.txtCacheId = new Brarira.Windows.Forms.TextBox();
		this.txtTitle = new Brarira.Windows.Forms.TextBox();
		this.lblFindCondition = new System.Windows.Forms.Label();
		this.lblCacheId = new System.Windows.Forms.Label();
		this.tapFilter = new CacheSearchPanel();
		this.tabCaches = new System.Windows.Forms.TabPage();
		this.lvCaches = new Brarira.Windows.Forms.ListView();
		this.tmrScreenUpdate = new System.Windows.Forms.Timer();
		this.tabControl.SuspendLayout();
		this.tabFilter2.SuspendLayout();
		this.groupBox1.SuspendLayout();
		this.tabFind.SuspendLayout();
		this.tabCaches.SuspendLayout();
		this.SuspendLayout();
		// 
		// imageList
		// 
		this.imageList.ImageSize = new System.Drawing.Size(16, 16);
		// 
		// contextMenu
		// 
		this.contextMenu.Popup += new System.EventHandler(this.contextMenu_Popup);
		// 
		// tabControl
		// 
		this.tabControl.Controls.Add(this.tabFilter2);
		this.tabControl.Controls.Add(this.tabFind);
		this.tabControl.Controls.Add(this.tabCaches);
		this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
		this.tabControl.Location = new System.Drawing.Point(0, 0);
		this.tabControl.Name = "tabControl";
		this.tabControl.SelectedIndex = 0;
		this.tabControl.Size = new System.Drawing.Size(240, 268);
		this.tabControl.TabIndex = 0;
		this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
		// 
		// tabFilter2
		// 
		this.tabFilter2.AutoScroll = true;
		this.tabFilter2.Controls.Add(this.chkCloseCaches);
		this.tabFilter2.Controls.Add(this.lblDistanceUnits2);
		this.tabFilter2.Controls.Add(this.txtNotifyDistance);
		this.tabFilter2.Controls.Add(this.lblCoordinates);
		this.tabFilter2.Controls.Add(this.chkFindText);
		this.tabFilter2.Controls.Add(this.lblDistanceUnits);
		this.tabFilter2.Controls.Add(this.txtDistance);
		this.tabFilter2.Controls.Add(this.lblDistance);
		this.tabFilter2.Controls.Add(this.groupBox1);
		this.tabFilter2.Location = new System.Drawing.Point(0, 0);
		this.tabFilter2.Name = "tabFilter2";
		this.tabFilter2.Size = new System.Drawing.Size(240, 245);
		this.tabFilter2.Text = "Filter";
		// 
		// chkCloseCaches
		// 
		this.chkCloseCaches.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.chkCloseCaches.Location = new System.Drawing.Point(4, 4);
		this.chkCloseCaches.Name = "chkCloseCaches";
		this.chkCloseCaches.Size = new System.Drawing.Size(216, 20);
		this.chkCloseCaches.TabIndex = 0;
		this.chkCloseCaches.Text = "Use position";
		this.chkCloseCaches.CheckStateChanged += new System.EventHandler(this.chkCloseCaches_StateChanged);
		// 
		// lblDistanceUnits2
		// 
		this.lblDistanceUnits2.BackColor = System.Drawing.Color.White;
		this.lblDistanceUnits2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.lblDistanceUnits2.Location = new System.Drawing.Point(124, 179);
		this.lblDistanceUnits2.Name = "lblDistanceUnits2";
		this.lblDistanceUnits2.Size = new System.Drawing.Size(34, 16);
		this.lblDistanceUnits2.Text = "Km/mi";
		// 
		// txtNotifyDistance
		// 
		this.txtNotifyDistance.Caption = StringResources.LookupString(-6716898);
		this.txtNotifyDistance.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Upper;
		this.txtNotifyDistance.DecimalPlaces = 2;
		this.txtNotifyDistance.Enabled = false;
		this.txtNotifyDistance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.txtNotifyDistance.IsMandatory = false;
		this.txtNotifyDistance.Location = new System.Drawing.Point(80, 175);
		this.txtNotifyDistance.MaxLength = 10;
		this.txtNotifyDistance.MaxNumericValue = 9999D;
		this.txtNotifyDistance.MinNumericValue = 0D;
		this.txtNotifyDistance.Name = "txtNotifyDistance";
		this.txtNotifyDistance.NumericValue = 0D;
		this.txtNotifyDistance.Size = new System.Drawing.Size(40, 19);
		this.txtNotifyDistance.Style = Brarira.Windows.Forms.TextBoxStyle.Numeric;
		this.txtNotifyDistance.TabIndex = 4;
		this.txtNotifyDistance.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		this.txtNotifyDistance.Validated += new System.EventHandler(delegate(object sender, EventArgs e) { Settings.NotifyListDistance = txtNotifyDistance.NumericValue; _notifyList = null; });
		// 
		// lblCoordinates
		// 
		this.lblCoordinates.BackColor = System.Drawing.Color.White;
		this.lblCoordinates.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.lblCoordinates.Location = new System.Drawing.Point(4, 179);
		this.lblCoordinates.Name = "lblCoordinates";
		this.lblCoordinates.Size = new System.Drawing.Size(76, 16);
		this.lblCoordinates.Text = "Location:";
		// 
		// chkFindText
		// 
		this.chkFindText.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.chkFindText.Location = new System.Drawing.Point(4, 152);
		this.chkFindText.Name = "chkFindText";
		this.chkFindText.Size = new System.Drawing.Size(216, 20);
		this.chkFindText.TabIndex = 3;
		this.chkFindText.Text = StringResources.LookupString(-6716508);
		this.chkFindText.CheckStateChanged += new System.EventHandler(this.chkFindText_StateChanged);
		// 
		// lblDistanceUnits
		// 
		this.lblDistanceUnits.BackColor = System.Drawing.Color.White;
		this.lblDistanceUnits.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.lblDistanceUnits.Location = new System.Drawing.Point(124, 32);
		this.lblDistanceUnits.Name = "lblDistanceUnits";
		this.lblDistanceUnits.Size = new System.Drawing.Size(34, 16);
		this.lblDistanceUnits.Text = "Km/mi";
		// 
		// txtDistance
		// 
		this.txtDistance.Caption = StringResources.LookupString(-6709553);
		this.txtDistance.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Upper;
		this.txtDistance.DecimalPlaces = 1;
		this.txtDistance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.txtDistance.IsMandatory = false;
		this.txtDistance.Location = new System.Drawing.Point(80, 28);
		this.txtDistance.MaxLength = 10;
		this.txtDistance.MaxNumericValue = 9999D;
		this.txtDistance.MinNumericValue = 0D;
		this.txtDistance.Name = "txtDistance";
		this.txtDistance.NumericValue = 0D;
		this.txtDistance.Size = new System.Drawing.Size(40, 19);
		this.txtDistance.Style = Brarira.Windows.Forms.TextBoxStyle.Numeric;
		this.txtDistance.TabIndex = 1;
		this.txtDistance.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		// 
		// lblDistance
		// 
		this.lblDistance.BackColor = System.Drawing.Color.White;
		this.lblDistance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.lblDistance.Location = new System.Drawing.Point(4, 32);
		this.lblDistance.Name = "lblDistance";
		this.lblDistance.Size = new System.Drawing.Size(76, 16);
		this.lblDistance.Text = "Distance:";
		// 
		// groupBox1
		// 
		this.groupBox1.Controls.Add(this.cboLocations);
		this.groupBox1.Controls.Add(this.btnAddLocation);
		this.groupBox1.Controls.Add(this.lblLocation);
		this.groupBox1.Controls.Add(this.posPosition);
		this.groupBox1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.groupBox1.Location = new System.Drawing.Point(4, 53);
		this.groupBox1.Name = "groupBox1";
		this.groupBox1.Size = new System.Drawing.Size(216, 92);
		this.groupBox1.TabIndex = 2;
		this.groupBox1.TabStop = false;
		this.groupBox1.Text = "GPS";
		// 
		// cboLocations
		// 
		this.cboLocations.Caption = StringResources.LookupString(-6716618);
		this.cboLocations.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.cboLocations.IsMandatory = false;
		this.cboLocations.Location = new System.Drawing.Point(64, 16);
		this.cboLocations.Name = "cboLocations";
		this.cboLocations.ReadOnly = false;
		this.cboLocations.SelectedValue = -1;
		this.cboLocations.Size = new System.Drawing.Size(124, 20);
		this.cboLocations.TabIndex = 0;
		this.cboLocations.SelectedIndexChanged += new System.EventHandler(delegate(object sender, EventArgs e) 
				{ if (this.cboLocations.SelectedValue == -1) return;
					try
					{
						FavouriteLocation loc = new FavouriteLocation(this.cboLocations.SelectedValue);
						posPosition.Position = loc.Position;
						this.cboLocations.SelectedValue = -1;
						chkFindText.Checked = false;
					}
					catch (DataNotFoundException)
					{
						cboLocations.Focus();
						cboLocations.Fill(FavouriteLocation.GetFavouriteLocationDS(false).Tables[0], "Id", "Name");
						MessageBox.Show(StringResources.LookupString(-6714525), Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
					}
		
					return;
	
				}
			);
		// 
		// btnAddLocation
		// 
		this.btnAddLocation.Image = ((System.Drawing.Image)(resources.GetObject("btnAddLocation.Image")));
		this.btnAddLocation.Location = new System.Drawing.Point(192, 16);
		this.btnAddLocation.Name = "btnAddLocation";
		this.btnAddLocation.Size = new System.Drawing.Size(20, 20);
		this.btnAddLocation.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
		this.btnAddLocation.Style = Brarira.Windows.Forms.ActionButtonStyle.Custom;
		this.btnAddLocation.Click += new System.EventHandler(this.btnAddLocation_Click);
		// 
		// lblLocation
		// 
		this.lblLocation.BackColor = System.Drawing.Color.White;
		this.lblLocation.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.lblLocation.Location = new System.Drawing.Point(4, 20);
		this.lblLocation.Name = "lblLocation";
		this.lblLocation.Size = new System.Drawing.Size(70, 16);
		this.lblLocation.Text = "Locations:";
		// 
		// posPosition
		// 
		this.posPosition.AllowRefresh = true;
		this.posPosition.Location = new System.Drawing.Point(4, 40);
		this.posPosition.Name = "posPosition";
		this.posPosition.Size = new System.Drawing.Size(196, 44);
		this.posPosition.TabIndex = 1;
		this.posPosition.Refresh += delegate(object sender, EventArgs e)
		{
		
		if (GeoScoutProgram.Gps.Status == ReceiverStatus.Off)
		{
			if (MessageBox.Show(StringResources.LookupString(-6714312), Program.Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
			    return;
	            ApplicationHost.StartGps();
		}
	
	        if (GeoScoutProgram.Gps.Position.IsValid)
	        {
	            if (GeoScoutProgram.Gps.Latitude != 0 || GeoScoutProgram.Gps.Longitude != 0)
	            {
	                posPosition.Latitude = GeoScoutProgram.Gps.Position.Latitude;
	                posPosition.Longitude = GeoScoutProgram.Gps.Position.Longitude;
	            }
	        }
	
		};
	
		// 
		// tabFind
		// 
		this.tabFind.AutoScroll = true;
		this.tabFind.Controls.Add(this.chkFindCondition);
		this.tabFind.Controls.Add(this.sqlFilter);
		this.tabFind.Controls.Add(this.lblProfile);
		this.tabFind.Controls.Add(this.txtPrefix);
		this.tabFind.Controls.Add(this.txtCacheId);
		this.tabFind.Controls.Add(this.txtTitle);
		this.tabFind.Controls.Add(this.lblFindCondition);
		this.tabFind.Controls.Add(this.lblCacheId);
		this.tabFind.Controls.Add(this.tapFilter);
		this.tabFind.Location = new System.Drawing.Point(0, 0);
		this.tabFind.Name = "tabFind";
		this.tabFind.Size = new System.Drawing.Size(240, 245);
		this.tabFind.Text = "SqlFilters";
		// 
		// chkFindCondition
		// 
		this.chkFindCondition.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.chkFindCondition.Location = new System.Drawing.Point(156, 4);
		this.chkFindCondition.Name = "chkFindCondition";
		this.chkFindCondition.Size = new System.Drawing.Size(72, 20);
		this.chkFindCondition.TabIndex = 0;
		this.chkFindCondition.Text = StringResources.LookupString(-6717339);
		this.chkFindCondition.CheckStateChanged += new System.EventHandler(delegate(object sender, EventArgs e)
		{
		   	txtCacheId.Enabled = chkFindCondition.Checked;
		   	txtTitle.Enabled = chkFindCondition.Checked;
		   	tapFilter.Enabled = chkFindCondition.Checked;
		   	sqlFilter.Enabled = chkFindCondition.Checked;
		}
		);
		// 
		// sqlFilter
		// 
		this.sqlFilter.Caption = "";
		this.sqlFilter.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.sqlFilter.IsMandatory = false;
		this.sqlFilter.Location = new System.Drawing.Point(80, 196);
		this.sqlFilter.Name = "sqlFilter";
		this.sqlFilter.ReadOnly = false;
		this.sqlFilter.SelectedValue = -1;
		this.sqlFilter.Size = new System.Drawing.Size(140, 20);
		this.sqlFilter.TabIndex = 5;
		// 
		// lblProfile
		// 
		this.lblProfile.BackColor = System.Drawing.Color.White;
		this.lblProfile.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.lblProfile.Location = new System.Drawing.Point(4, 200);
		this.lblProfile.Name = StringResources.LookupString(-6717364);
		this.lblProfile.Size = new System.Drawing.Size(76, 16);
		this.lblProfile.Text = "Profile:";
		// 
		// txtPrefix
		// 
		this.txtPrefix.Caption = "";
		this.txtPrefix.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Lower;
		this.txtPrefix.DecimalPlaces = 0;
		this.txtPrefix.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.txtPrefix.IsMandatory = false;
		this.txtPrefix.Location = new System.Drawing.Point(80, 4);
		this.txtPrefix.MaxLength = 2;
		this.txtPrefix.MaxNumericValue = 999999999D;
		this.txtPrefix.MinNumericValue = -999999999D;
		this.txtPrefix.Name = StringResources.LookupString(-6717395);
		this.txtPrefix.NumericValue = 0D;
		this.txtPrefix.ReadOnly = true;
		this.txtPrefix.Size = new System.Drawing.Size(24, 19);
		this.txtPrefix.Style = Brarira.Windows.Forms.TextBoxStyle.Text;
		this.txtPrefix.TabIndex = 1;
		this.txtPrefix.TabStop = false;
		// 
		// txtCacheId
		// 
		this.txtCacheId.Caption = "";
		this.txtCacheId.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Lower;
		this.txtCacheId.DecimalPlaces = 0;
		this.txtCacheId.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.txtCacheId.IsMandatory = false;
		this.txtCacheId.Location = new System.Drawing.Point(104, 4);
		this.txtCacheId.MaxLength = 5;
		this.txtCacheId.MaxNumericValue = 999999999D;
		this.txtCacheId.MinNumericValue = -999999999D;
		this.txtCacheId.Name = StringResources.LookupString(-6717423);
		this.txtCacheId.NumericValue = 0D;
		this.txtCacheId.Size = new System.Drawing.Size(48, 19);
		this.txtCacheId.Style = Brarira.Windows.Forms.TextBoxStyle.Text;
		this.txtCacheId.TabIndex = 2;
		// 
		// txtTitle
		// 
		this.txtTitle.Caption = StringResources.LookupString(-6717425);
		this.txtTitle.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Upper;
		this.txtTitle.DecimalPlaces = 1;
		this.txtTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.txtTitle.IsMandatory = false;
		this.txtTitle.Location = new System.Drawing.Point(80, 28);
		this.txtTitle.MaxLength = 10;
		this.txtTitle.MaxNumericValue = 9999D;
		this.txtTitle.MinNumericValue = 0D;
		this.txtTitle.Name = StringResources.LookupString(-6716933);
		this.txtTitle.NumericValue = 0D;
		this.txtTitle.Size = new System.Drawing.Size(140, 19);
		this.txtTitle.Style = Brarira.Windows.Forms.TextBoxStyle.Text;
		this.txtTitle.TabIndex = 3;
		// 
		// lblCondition
		// 
		this.lblFindCondition.BackColor = System.Drawing.Color.White;
		this.lblFindCondition.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.lblFindCondition.Location = new System.Drawing.Point(4, 32);
		this.lblFindCondition.Name = "lblCondition";
		this.lblFindCondition.Size = new System.Drawing.Size(60, 16);
		this.lblFindCondition.Text = "Source Cache:";
		// 
		// lblCacheId
		// 
		this.lblCacheId.BackColor = System.Drawing.Color.White;
		this.lblCacheId.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.lblCacheId.Location = new System.Drawing.Point(4, 8);
		this.lblCacheId.Name = "lblCacheId";
		this.lblCacheId.Size = new System.Drawing.Size(60, 16);
		this.lblCacheId.Text = "Code:";
		// 
		// tapFilter
		// 
		this.tapFilter.Location = new System.Drawing.Point(0, 52);
		this.tapFilter.Name = "tapFilter";
		this.tapFilter.Size = new System.Drawing.Size(220, 140);
		this.tapFilter.TabIndex = 4;
		// 
		// tabCaches
		// 
		this.tabCaches.Controls.Add(this.lvCaches);
		this.tabCaches.Location = new System.Drawing.Point(0, 0);
		this.tabCaches.Name = "tabCaches";
		this.tabCaches.Size = new System.Drawing.Size(232, 242);
		this.tabCaches.Text = "Caches";
		// 
		// lvCaches
		// 
		this.lvCaches.CheckBoxes = true;
		this.lvCaches.ContextMenu = this.contextMenu;
		this.lvCaches.Dock = System.Windows.Forms.DockStyle.Fill;
		this.lvCaches.FullRowSelect = true;
		this.lvCaches.LargeImageList = this.imageList;
		this.lvCaches.Location = new System.Drawing.Point(0, 0);
		this.lvCaches.Name = "lvCaches";
		this.lvCaches.Size = new System.Drawing.Size(232, 242);
		this.lvCaches.SmallImageList = this.imageList;
		this.lvCaches.SortIndex = -1;
		this.lvCaches.TabIndex = 2;
		this.lvCaches.View = System.Windows.Forms.View.Details;
		this.lvCaches.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lvCaches_ItemCheck);
		this.lvCaches.SelectedIndexChanged += new System.EventHandler(this.lvCaches_SelectedIndexChanged);
		// 
		// tmrScreenUpdate
		// 
		this.tmrScreenUpdate.Interval = 60000;
		this.tmrScreenUpdate.Tick += new System.EventHandler(this.tmrScreenUpdate_Tick);
		// 
		// CacheSearchPage
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.Caption = StringResources.LookupString(-6717071);
		this.Controls.Add(this.tabControl);
		this.Name = "FindScreen";
		this.Size = new System.Drawing.Size(240, 268);
		this.ParentChanged += new System.EventHandler(this.CacheSearchPage_ParentChanged);
		this.tabControl.ResumeLayout(false);
		this.tabFilter2.ResumeLayout(false);
		this.groupBox1.ResumeLayout(false);
		this.tabFind.ResumeLayout(false);
		this.tabCaches.ResumeLayout(false);
		this.ResumeLayout(false);
	}
	#endregion
}
