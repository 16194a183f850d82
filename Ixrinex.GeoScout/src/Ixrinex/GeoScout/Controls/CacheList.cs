/*
 * Shows cached geocaches as a searchable list, with a filter tab and a results tab, and can switch
 * to the shared map image. The constructor restores the last filter from Settings. Each time the
 * results tab is shown, BuildList queries Cache.GetCaches with the filter values and
 * SavePreferences writes them back. Toolbar clicks, context-menu items and keys act on the checked
 * rows when there are any, otherwise on the selected row. Each row keeps the cache Id in Tag and
 * the cache code in its last column. Long-running operations share the _progress field, which
 * cacheList_Progress forwards events to, so it must be set while they run.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Ixrinex.GeoScout.Properties;
using Brarira.Framework;
using Brarira.Framework.Forms;
using Brarira.Framework.CE;
using Brarira.Windows.Forms;

namespace Ixrinex.GeoScout.Controls
{
	/// <summary>
	/// Summary description for CacheList.
	/// </summary>
	public partial class CacheList : PageControl
	{
		/// <summary>
		/// The two displays this control switches between, used by ShowView.
		/// </summary>
		private enum View
		{
			List = 0,
			Map = 1
		}

		/// <summary>
		/// Each value is the index of the matching button in toolBar.Buttons, so it must stay in
		/// the order the buttons are added in the constructor.
		/// </summary>
		private enum ToolBarAction
		{
			Find = 0,
			Map,
			Refresh,
			Download,
			New,
			Delete,
			Goto
		}


		/// <summary>
		/// Builds the controls, restores the saved filter and column layout, and ends on the
		/// results tab.
		/// </summary>
		public CacheList()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Scales the cache-type icons by the same factor as the control's DPI.
			this.imlCacheType.ImageSize = Program.AutoScaleSize(this.AutoScaleDimensions, this.imlCacheType.ImageSize);

			this.toolBar.Buttons.Add(new System.Windows.Forms.ToolBarButton());
			this.toolBar.Buttons.Add(new System.Windows.Forms.ToolBarButton());
			this.toolBar.Buttons.Add(new System.Windows.Forms.ToolBarButton());
			this.toolBar.Buttons.Add(new System.Windows.Forms.ToolBarButton());
			this.toolBar.Buttons.Add(new System.Windows.Forms.ToolBarButton());
			this.toolBar.Buttons.Add(new System.Windows.Forms.ToolBarButton());
			this.toolBar.Buttons.Add(new System.Windows.Forms.ToolBarButton());
			this.toolBar.Buttons.Add(new System.Windows.Forms.ToolBarButton());
			// Map, Download, New, Delete and Goto start hidden; tabControl_SelectedIndexChanged
			// and ShowMap later set the real visibility.
			this.toolBar.Buttons[1].Visible = false;
			this.toolBar.Buttons[3].Visible = false;
			this.toolBar.Buttons[4].Visible = false;
			this.toolBar.Buttons[5].Visible = false;
			this.toolBar.Buttons[6].Visible = false;
			this.toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar_ButtonClick);
			this.toolBar.ParentChanged += new System.EventHandler(this.toolBar_ParentChanged);

			this.lvwCaches.Font = new Font("Microsoft Sans Serif", 7F, FontStyle.Regular);
			// Column order must match the sub-item order in BuildList: Name, distance, direction,
			// D/T, found date, owner and code last.
			this.lvwCaches.Columns.Add(new Brarira.Windows.Forms.ColumnHeader("Name", 50, HorizontalAlignment.Left));
			this.lvwCaches.Columns.Add(new Brarira.Windows.Forms.ColumnHeader("Dist. " + Program.DistanceUnitSymbol, 50, HorizontalAlignment.Right));
			((Brarira.Windows.Forms.ColumnHeader)lvwCaches.Columns[1]).SortMode = Brarira.Windows.Forms.ListView.SortMode.Numeric;
			this.lvwCaches.Columns.Add(new Brarira.Windows.Forms.ColumnHeader("Dir.", 50, HorizontalAlignment.Center));
			this.lvwCaches.Columns.Add(new Brarira.Windows.Forms.ColumnHeader("D/T", 50, HorizontalAlignment.Center));
			this.lvwCaches.Columns.Add(new Brarira.Windows.Forms.ColumnHeader("Found", 50, HorizontalAlignment.Center));
			((Brarira.Windows.Forms.ColumnHeader)lvwCaches.Columns[4]).SortMode = Brarira.Windows.Forms.ListView.SortMode.Date;
			this.lvwCaches.Columns.Add(new Brarira.Windows.Forms.ColumnHeader("Owner", 50, HorizontalAlignment.Left));
			this.lvwCaches.Columns.Add(new Brarira.Windows.Forms.ColumnHeader("Code", 50, HorizontalAlignment.Left));

			// Fills the two combos from lookup data sets, using Id as the value and Description as
			// the text.
			this.cboCacheType.Fill(Lookups.GetCacheTypeDS().Tables[0], "Id", "Description");
			this.cboCacheCategory.Fill(CacheCategory.GetCacheCategoryDS().Tables[0], "Id", "Description");
			// Both up-downs hold 1 to 5, so a rating r sits at index r - 1.
			for (int i = 1; i < 6; i++)
			{
				this.dudTerrain.Items.Add(i);
				this.dudDifficulty.Items.Add(i);
			}

			// Miles and Feet both show "miles"; any other unit leaves the designer text "units".
			switch (Settings.DistanceUnits)
			{
				case DistanceUnit.Miles:
				case DistanceUnit.Feet:
					this.lblDistanceUnits.Text = "miles";
					break;
				case DistanceUnit.Kilometers:
					this.lblDistanceUnits.Text = "km";
					break;
				case DistanceUnit.NauticalMiles:
					this.lblDistanceUnits.Text = "nm";
					break;
			}

			// Picks the start position: a valid GPS fix not at 0,0, then the saved search position
			// if it is not 0,0, then home. SavePreferences stores 0,0 for an invalid position,
			// which sends that case to home here.
			if (Program.Gps.Position.IsValid && (Program.Gps.Latitude != 0 || Program.Gps.Longitude != 0))
			{
				this.posFilter.Latitude = Program.Gps.Position.Latitude;
				this.posFilter.Longitude = Program.Gps.Position.Longitude;
			}
			else
			{
				if (Settings.SearchLatitude != 0 || Settings.SearchLongitude != 0)
				{
					this.posFilter.Latitude = Settings.SearchLatitude;
					this.posFilter.Longitude = Settings.SearchLongitude;
				}
				else
				{
					this.posFilter.Latitude = Settings.HomePosition.Latitude;
					this.posFilter.Longitude = Settings.HomePosition.Longitude;
				}
			}
			// A saved distance of 0 means none was saved, so the textbox keeps its designer value.
			if (Settings.SearchDistance != 0) { this.txtDistance.NumericValue = Settings.SearchDistance; }
			this.cboCacheType.SelectedValue = Settings.SearchCacheTypeId;
			this.cboCacheCategory.SelectedValue = Settings.SearchCacheCategoryId;
			// A saved terrain of 3 selects index 2, which BuildList turns back into 3 when
			// filtering.
			this.dudTerrain.SelectedIndex = Settings.SearchTerrain - 1;
			this.dudDifficulty.SelectedIndex = Settings.SearchDifficulty - 1;
			this.txtTitle.Text = Settings.SearchTitle;
			this.chkFound.Checked = Settings.SearchIncludeFound;
			this.chkUnavailable.Checked = Settings.SearchIncludeUnavailable;
			this.lvwCaches.SortIndex = Settings.CacheListSortIndex;
			// Restores column widths from the comma-separated values that Dispose writes. Extra
			// entries are ignored, and columns beyond the saved list keep width 50.
			string[] widths = Settings.CacheListColumnWidths;
			for (int i = 0; i < lvwCaches.Columns.Count; i++)
			{
				if (i < widths.Length)
				{
					lvwCaches.Columns[i].Width = Convert.ToInt32(widths[i]);
				}
			}
			// ShowView runs the tab handler for tab 0. Setting index 1 afterwards raises
			// SelectedIndexChanged, which builds the list and saves preferences.
			ShowView(View.List);
			this.tabControl.SelectedIndex = 1;
		}


		/// <summary>
		/// Displays the current cache list (or filter page if 'find' is being performed).
		/// </summary>
		private void CacheList_ParentChanged(object sender, EventArgs e)
		{
			// The map image is shared, so this control takes it over whenever it is placed in a
			// new parent.
			this.UI.MapImage.Parent = this;
			if (chkAutoRefresh.Checked)
			{
				// With auto-refresh on, runs the timer logic at once, which rebuilds the list when
				// the GPS and distance conditions hold.
				timRefresh_Tick(sender, e);
			}
			else
			{
				ShowListView();
			}
		}



		/// <summary>
		/// Toolbar icons.
		/// </summary>
		private void toolBar_ParentChanged(object sender, EventArgs e)
		{
			// Parent changed is a kludge for toolbar icons not appearing.
			toolBar.Buttons[(int)ToolBarAction.Find].ImageIndex = (int)IconIndex.Find;
			// toolBar_ButtonClick dispatches on these image indexes, not on the button position,
			// so clicks only map correctly once this handler has run.
			toolBar.Buttons[(int)ToolBarAction.Map].ImageIndex = (int)IconIndex.Maps;
			toolBar.Buttons[(int)ToolBarAction.Refresh].ImageIndex = (int)IconIndex.Update;
			toolBar.Buttons[(int)ToolBarAction.Download].ImageIndex = (int)IconIndex.Internet;
			toolBar.Buttons[(int)ToolBarAction.New].ImageIndex = (int)IconIndex.Open;
			toolBar.Buttons[(int)ToolBarAction.Delete].ImageIndex = (int)IconIndex.Delete;
			toolBar.Buttons[(int)ToolBarAction.Goto].ImageIndex = (int)IconIndex.Goto;

			toolBar.Buttons[(int)ToolBarAction.Find].ToolTipText = "Display cache list";
			toolBar.Buttons[(int)ToolBarAction.Map].ToolTipText = "Display caches on map";
			toolBar.Buttons[(int)ToolBarAction.Refresh].ToolTipText = "Refresh view from database";
			toolBar.Buttons[(int)ToolBarAction.Download].ToolTipText = "Refresh selected cache(s) from web";
			toolBar.Buttons[(int)ToolBarAction.New].ToolTipText = "Import new caches";
			toolBar.Buttons[(int)ToolBarAction.Delete].ToolTipText = "Delete selected cache(s)";
			toolBar.Buttons[(int)ToolBarAction.Goto].ToolTipText = "Display cache details";
		}



		/// <summary>
		/// Processes toolbar button clicks.
		/// </summary>
		private void toolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			// Works out the action from the clicked button's image index, set in
			// toolBar_ParentChanged.
			Cursor.Current = Cursors.WaitCursor;
			switch (e.Button.ImageIndex)
			{
				case (int)IconIndex.Goto:
					// The row's Tag holds the cache Id, set in BuildList. If no Forms.Main
					// ancestor is found, nothing happens.
					if (lvwCaches.SelectedIndices.Count == 0) { return; }
					try
					{
						// Find parent and call ShowCache method.
						for (Control ctl = this.Parent; ctl != null; ctl = ctl.Parent)
						{
							if (ctl is Forms.Main)
							{
								Forms.Main form = (Forms.Main)ctl;
								form.ShowCache(new Cache((int)this.lvwCaches.Items[lvwCaches.SelectedIndices[0]].Tag));
								break;
							}
						}
					}
					catch (Exception ex)
					{
						MessageBox.Show(ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
					}
					break;
				case (int)IconIndex.Delete:
					// Checked rows take precedence: when any are checked, DeleteSelected handles
					// them and the selection is ignored.
					if (HaveCheckedItems) { DeleteSelected(sender, e); break; }
					if (lvwCaches.SelectedIndices.Count > 0
						&& MessageBox.Show("Are you sure you want to delete the current item?", Program.Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
					{
						ListViewItem item = lvwCaches.Items[lvwCaches.SelectedIndices[0]];
						this.DeleteItem(item);
						lvwCaches.Items.Remove(item);
					}
					break;
				// Reloads caches from the web: checked rows by the code in their last column,
				// otherwise the selected row by its Id.
				case (int)IconIndex.Internet:
					if (HaveCheckedItems)
					{
						foreach (ListViewItem item in lvwCaches.Items)
						{
							if (item.Checked)
							{
								string code = item.SubItems[item.SubItems.Count - 1].Text;
								Cache target = new Cache(code);
								// A new progress window is made for every checked cache, so each
								// download shows its own progress.
								_progress = new Progress();
								_progress.Show("Web Refresh", false);
								try
								{
									target.Progress += new ProgressEventHandler(cacheList_Progress);
									// A cancellation is ignored silently. Other errors are
									// reported, and the loop goes on to the next checked row.
									target.LoadFromWeb(false, false, false);
								}
								catch (ActionCancelledException) { }
								catch (ApplicationException ex)
								{
									MessageBox.Show(ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
								}
								catch (Exception ex)
								{
									MessageBox.Show("Unexpected error: " + ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
								}
								finally
								{
									// Unhooks the handler before clearing _progress, since
									// cacheList_Progress calls into _progress without a null
									// check.
									target.Progress -= new ProgressEventHandler(cacheList_Progress);
									_progress.Stop();
									_progress.Dispose();
									_progress = null;
								}
							}
						}
					}
					else if (this.lvwCaches.SelectedIndices.Count != 0)
					{
						ListViewItem item = lvwCaches.Items[lvwCaches.SelectedIndices[0]];
						Cache target = new Cache((int)item.Tag);
						_progress = new Progress();
						_progress.Show("Web Refresh", false);
						try
						{
							target.Progress += new ProgressEventHandler(cacheList_Progress);
							target.LoadFromWeb(false, false, false);
						}
						catch (ActionCancelledException) { }
						catch (ApplicationException ex)
						{
							MessageBox.Show(ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
						}
						catch (Exception ex)
						{
							MessageBox.Show("Unexpected error: " + ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
						}
						finally
						{
							target.Progress -= new ProgressEventHandler(cacheList_Progress);
							_progress.Stop();
							_progress.Dispose();
							_progress = null;
						}
					}
					// Rebuilds the list so the refreshed data is shown.
					BuildList();
					break;
				case (int)IconIndex.Find:
					ShowView(View.List);
					break;
				case (int)IconIndex.Maps:
					// Display map view.
					ShowView(View.Map);
					break;
				case (int)IconIndex.Open:
					// After a completed import, switches to results and selects and scrolls to the
					// first row whose Tag equals the imported cache's Id.
					Forms.Import frmImport = new Forms.Import();
					if (frmImport.ShowDialog() != DialogResult.Cancel)
					{
						Cursor.Current = Cursors.WaitCursor;
						this.tabControl.SelectedIndex = 1;
						// Select the new item.
						foreach (ListViewItem item in this.lvwCaches.Items)
						{
							if ((int)item.Tag == frmImport.Cache.Id)
							{
								item.Selected = true;
								this.lvwCaches.EnsureVisible(this.lvwCaches.SelectedIndices[0]);
								break;
							}
						}
					}
					frmImport.Dispose();
					frmImport = null;
					break;
				// Refreshes whichever of the list or the map is showing.
				case (int)IconIndex.Update:
					if (tabControl.Visible)
					{
						BuildList();
					}
					if (UI.MapImage.Visible)
					{
						UI.MapImage.Refresh();
					}
					break;
			}
			// Runs for every action except an early return, closing the input panel and restoring
			// the cursor.
			this.HideInputPanel();
			Cursor.Current = Cursors.Default;
		}


		/// <summary>
		/// Rebuild list if filters are changed.
		/// </summary>
		private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Both tabs show the Map and New buttons and hide Find; the remaining buttons depend
			// on the tab.
			toolBar.Buttons[(int)ToolBarAction.Find].Visible = false;
			toolBar.Buttons[(int)ToolBarAction.Map].Visible = true;
			toolBar.Buttons[(int)ToolBarAction.New].Visible = true;
			switch (tabControl.SelectedIndex)
			{
				case 0:
					// Refilling the category combo picks up categories added elsewhere; the
					// previous selection is saved first and restored after the Fill.
					int selCat = this.cboCacheCategory.SelectedValue;
					this.cboCacheCategory.Fill(CacheCategory.GetCacheCategoryDS().Tables[0], "Id", "Description");
					this.cboCacheCategory.SelectedValue = selCat;
					toolBar.Buttons[(int)ToolBarAction.Refresh].Visible = false; ;
					toolBar.Buttons[(int)ToolBarAction.Download].Visible = false;
					toolBar.Buttons[(int)ToolBarAction.Delete].Visible = false;
					toolBar.Buttons[(int)ToolBarAction.Goto].Visible = false;
					break;
				case 1:
					// Entering results makes the filter position the distance origin, rebuilds the
					// list and saves the filter. Download, Delete and Goto appear only when a row
					// is selected.
					Program.DistancePosition = this.posFilter.Position;
					this.BuildList();
					this.SavePreferences();
					toolBar.Buttons[(int)ToolBarAction.Refresh].Visible = true;
					toolBar.Buttons[(int)ToolBarAction.Download].Visible = (this.lvwCaches.SelectedIndices.Count != 0);
					toolBar.Buttons[(int)ToolBarAction.Delete].Visible = (this.lvwCaches.SelectedIndices.Count != 0);
					toolBar.Buttons[(int)ToolBarAction.Goto].Visible = (this.lvwCaches.SelectedIndices.Count != 0);
					break;
			}
		}



		/// <summary>
		/// Display context menu for list items.
		/// </summary>
		private void mnuListView_Popup(object sender, System.EventArgs e)
		{
			// The menu is rebuilt on every popup. With no row selected it stays empty.
			this.mnuListView.MenuItems.Clear();
			if (lvwCaches.SelectedIndices.Count == 0) { return; }

			MenuItem item;

			item = new MenuItem();
			item.Text = "Show details";
			item.Click += new System.EventHandler(listViewMenuItem_Details);
			this.mnuListView.MenuItems.Add(item);

			item = new MenuItem();
			item.Text = "Delete";
			item.Click += new System.EventHandler(listViewMenuItem_Delete);
			this.mnuListView.MenuItems.Add(item);

			item = new MenuItem();
			item.Text = "Show distance from this cache";
			item.Click += new System.EventHandler(listViewMenuItem_SetDistance);
			this.mnuListView.MenuItems.Add(item);

			// The reset item appears only while a custom distance origin is set.
			if (Program.DistancePosition != null)
			{
				item = new MenuItem();
				item.Text = "Reset distance to GPS/Home";
				item.Click += new System.EventHandler(listViewMenuItem_ClearDistance);
				this.mnuListView.MenuItems.Add(item);
			}
		}



		/// <summary>
		/// Changes the GPS filter position.
		/// </summary>
		private void posFilter_Refresh(object sender, EventArgs e)
		{
			// Uses the same position order as the constructor: a valid non-zero GPS fix, then the
			// saved search position, then home.
			if (Program.Gps.Position.IsValid && (Program.Gps.Latitude != 0 || Program.Gps.Longitude != 0))
			{
				this.posFilter.Latitude = Program.Gps.Position.Latitude;
				this.posFilter.Longitude = Program.Gps.Position.Longitude;
			}
			else
			{
				if (Settings.SearchLatitude != 0 || Settings.SearchLongitude != 0)
				{
					this.posFilter.Latitude = Settings.SearchLatitude;
					this.posFilter.Longitude = Settings.SearchLongitude;
				}
				else
				{
					this.posFilter.Latitude = Settings.HomePosition.Latitude;
					this.posFilter.Longitude = Settings.HomePosition.Longitude;
				}
			}
		}



		/// <summary>
		/// Processes "details" context menu.
		/// </summary>
		private void listViewMenuItem_Details(object sender, EventArgs e)
		{
			// Loads the selected row's cache by the Id in Tag and asks the enclosing Forms.Main to
			// show it. Any error is shown in a message box.
			try
			{
				// Find parent and call ShowCache method.
				for (Control ctl = this.Parent; ctl != null; ctl = ctl.Parent)
				{
					if (ctl is Forms.Main)
					{
						ListViewItem item = this.lvwCaches.Items[lvwCaches.SelectedIndices[0]];
						Forms.Main form = (Forms.Main)ctl;
						form.ShowCache(new Cache((int)item.Tag));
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
		/// Processes "delete" context menu.
		/// </summary>
		private void listViewMenuItem_Delete(object sender, EventArgs e)
		{
			// Deletes the cache by its Id through Cache.Delete and then removes the row. Spoiler
			// files are not touched here, unlike DeleteItem.
			if (MessageBox.Show("Are you sure you want to delete the current item?", Program.Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
			{
				ListViewItem item = lvwCaches.Items[lvwCaches.SelectedIndices[0]];
				Cache cache = new Cache((int)item.Tag);
				cache.Delete();
				lvwCaches.Items.Remove(item);
			}
		}



		/// <summary>
		/// Processes "distance from this cache" context menu.
		/// </summary>
		private void listViewMenuItem_SetDistance(object sender, EventArgs e)
		{
			// Makes the selected cache the filter position and the distance origin. It then sorts
			// by the distance column and rebuilds. A cache without a valid position is ignored.
			ListViewItem item = lvwCaches.Items[lvwCaches.SelectedIndices[0]];
			Cache cache = new Cache((int)item.Tag);
			if (cache.Position.IsValid)
			{
				this.posFilter.Position = cache.Position;
				Program.DistancePosition = cache.Position;
				// This will also rebuild the list if the sort happens to change.
				if (this.lvwCaches.SortIndex != 1)
				{
					this.lvwCaches.SortIndex = 1;
				}
				BuildList();
			}
		}

		/// <summary>
		/// Processes "reset distance" context menu.
		/// </summary>
		private void listViewMenuItem_ClearDistance(object sender, EventArgs e)
		{
			// Clearing the origin also removes the reset item from the next popup.
			Program.DistancePosition = null;
			BuildList();
		}

		/// <summary>
		/// Setting item.Checked below raises ItemCheck again. The _itemCheckEvent flag makes that
		/// nested call return at once, and applying the new state early lets HaveCheckedItems see
		/// it.
		/// </summary>
		private void lvwCaches_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			// This makes sure that the item gets selected only if check occurs by clicking check box.
			if (_itemCheckEvent) { return; }
			_itemCheckEvent = true;
			ListViewItem item = lvwCaches.Items[e.Index];
			item.Checked = (e.NewValue == CheckState.Checked);
			_itemCheckEvent = false;
			toolBar.Buttons[(int)ToolBarAction.Delete].Visible = ((this.lvwCaches.SelectedIndices.Count != 0) || HaveCheckedItems);
		}

		private void lvwCaches_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Download and Delete can work on checked rows, so they stay visible without a
			// selection. Goto needs a selected row.
			toolBar.Buttons[(int)ToolBarAction.Download].Visible = (this.lvwCaches.SelectedIndices.Count != 0) || HaveCheckedItems;
			toolBar.Buttons[(int)ToolBarAction.Delete].Visible = (this.lvwCaches.SelectedIndices.Count != 0) || HaveCheckedItems;
			toolBar.Buttons[(int)ToolBarAction.Goto].Visible = (this.lvwCaches.SelectedIndices.Count != 0);
		}

		private void chkAutoRefresh_CheckStateChanged(object sender, EventArgs e)
		{
			// The timer ticks once a minute (Interval 60000) while auto-refresh is checked.
			this.timRefresh.Enabled = this.chkAutoRefresh.Checked;
		}

		private void timRefresh_Tick(object sender, EventArgs e)
		{
			// Refreshes only while the control is attached, the GPS has a valid non-zero fix and a
			// distance above 0 is set. The rebuild then follows the user's current position.
			if (this.Parent != null && Program.Gps.Position.IsValid && (Program.Gps.Latitude != 0 || Program.Gps.Longitude != 0) && this.txtDistance.NumericValue > 0)
			{
				// Stops the timer during the rebuild. Re-enabling it afterwards starts a new full
				// interval.
				this.timRefresh.Enabled = false;
				this.posFilter_Refresh(sender, e);
				BuildList();
				this.ShowListView();
				this.tabControl.SelectedIndex = 1;
				this.timRefresh.Enabled = true;
			}
		}



		/// <summary>
		/// Downloads map tiles around each listed cache.
		/// </summary>
		internal void GetMapsFromWeb(object sender, EventArgs e)
		{
			// Walks every row, checked or not, and downloads map tiles around each cache's
			// position. Any exception ends the whole loop.
			_progress = new Progress();
			_progress.Show("Map Download", true);
			try
			{
				foreach (ListViewItem item in this.lvwCaches.Items)
				{
					Cache cache = new Cache((int)item.Tag);
					// The progress bar is sized to the row count, so it fills once per cache.
					_progress.Increment("Processing cache " + cache.Code, this.lvwCaches.Items.Count, Brarira.Framework.ProgressBar.Primary);
					MapTile map = new MapTile();
					map.Progress += new ProgressEventHandler(cacheList_Progress);
					map.GetMapTilesFromWeb(cache.Position);
				}
			}

			catch (ActionCancelledException) { }
			catch (ApplicationException ex)
			{
				MessageBox.Show(ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
			}
			catch (Exception ex)
			{
				MessageBox.Show("Unexpected error: " + ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
			}
			finally
			{
				_progress.Stop();
				_progress.Dispose();
				_progress = null;
			}
		}


		/// <summary>
		/// Sends any outstanding logs.
		/// </summary>
		internal void SendOutstandingLogs(object sender, EventArgs e)
		{
			// Sends each log returned by GetCacheLogs. The "logs sent" count is only shown when
			// every send succeeds; a failure shows the error instead.
			_progress = new Progress();
			_progress.Show("Send Logs", false);
			int count = 0;
			try
			{
				List<CacheLog> logs = CacheLog.GetCacheLogs(-1, true);
				foreach (CacheLog log in logs)
				{
					_progress.Increment("Processing log " + log.Cache.Code, logs.Count, Brarira.Framework.ProgressBar.Primary);
					log.Send();
					count += 1;
				}
				MessageBox.Show(count.ToString() + " logs sent.", Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
			}
			catch (Exception ex)
			{
				MessageBox.Show("Unexpected error: " + ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
			}
			finally
			{
				_progress.Stop();
				_progress.Dispose();
				_progress = null;
			}
		}


		/// <summary>
		/// Selects all items.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		internal void SelectAll(object sender, EventArgs e)
		{
			// Ticks every row's check box rather than selecting rows, so batch actions then apply
			// to all of them.
			foreach (ListViewItem item in this.lvwCaches.Items)
			{
				item.Checked = true;
			}
		}

		/// <summary>
		/// Exports selected caches
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		internal void ExportSelected(object sender, EventArgs e)
		{
			// Saves each checked cache into an Export folder under the program location, creating
			// the folder if it does not exist.
			_progress = new Progress();
			_progress.Show("Export Selected", false);
			string folder = Path.Combine(Brarira.Framework.Program.Location, "Export");
			if (!Directory.Exists(folder))
			{
				Directory.CreateDirectory(folder);
			}
			try
			{
				foreach (ListViewItem item in this.lvwCaches.Items)
				{
					// The inner catch ignores a failure on one row, so the remaining rows are
					// still exported.
					try
					{
						if (item.Checked)
						{
							Cache cache = new Cache((int)item.Tag);
							_progress.Increment("Processing cache " + cache.Code, this.lvwCaches.Items.Count, Brarira.Framework.ProgressBar.Primary);
							cache.Save(folder);
						}
						else
						{
							// Unchecked rows still advance the bar. With 10 rows and 3 checked,
							// there are 10 increments and 3 saves.
							_progress.Increment("Processing item", this.lvwCaches.Items.Count, Brarira.Framework.ProgressBar.Primary);
						}
					}
					catch { }
				}
			}
			catch (ActionCancelledException) { }
			catch (ApplicationException ex)
			{
				MessageBox.Show(ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
			}
			catch (Exception ex)
			{
				MessageBox.Show("Unexpected error: " + ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
			}
			finally
			{
				_progress.Stop();
				_progress.Dispose();
				_progress = null;
			}
		}



		/// <summary>
		/// Deletes selected caches.
		/// </summary>
		internal void DeleteSelected(object sender, EventArgs e)
		{
			// Deletes every checked cache after an OK/Cancel confirmation, with the same per-row
			// progress and error handling as ExportSelected.
			if (MessageBox.Show("Are you sure you want to delete all checked items?", Program.Title, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
			{
				return;
			}
			_progress = new Progress();
			_progress.Show("Delete Selected", false);
			try
			{
				foreach (ListViewItem item in this.lvwCaches.Items)
				{
					try
					{
						if (item.Checked)
						{
							Cache cache = new Cache((int)item.Tag);
							_progress.Increment("Processing cache " + cache.Code, this.lvwCaches.Items.Count, Brarira.Framework.ProgressBar.Primary);
							// DeleteItem does not remove the row, so the foreach is not disturbed.
							// The rebuild in finally then drops the deleted rows.
							this.DeleteItem(item);
						}
						else
						{
							_progress.Increment("Processing item", this.lvwCaches.Items.Count, Brarira.Framework.ProgressBar.Primary);
						}
					}
					catch { }
				}
			}
			catch (ActionCancelledException) { }
			catch (ApplicationException ex)
			{
				MessageBox.Show(ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
			}
			catch (Exception ex)
			{
				MessageBox.Show("Unexpected error: " + ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
			}
			finally
			{
				this.BuildList();
				_progress.Stop();
				_progress.Dispose();
				_progress = null;
			}
		}

		#region CacheList_Progress
		/// <summary>
		/// Relays progress events from Cache, MapTile and similar sources to the shared window.
		/// </summary>
		private void cacheList_Progress(object sender, ProgressEventArgs e)
		{
			_progress.ShowProgress(e);
		}
		#endregion

		/// <summary>
		/// Keys are handled only when the results tab is visible. The number keys act like a
		/// keypad: 5 opens details, 2 moves up and 8 moves down.
		/// </summary>
		public override void KeyHandled(KeyEventArgs e)
		{
			e.Handled = false;
			if (tabControl.Visible && tabControl.SelectedIndex == 1)
			{
				switch (e.KeyCode)
				{
					case Keys.D5:
					case Keys.Enter:
						if (this.lvwCaches.SelectedIndices.Count == 0) { return; }
						// Builds the click event from the Goto button, so dispatch depends on its
						// image index being IconIndex.Goto.
						this.toolBar_ButtonClick(this, new ToolBarButtonClickEventArgs(this.toolBar.Buttons[(int)ToolBarAction.Goto]));
						break;

					case Keys.D2:
					case Keys.Up:
						// On the first row, or with nothing selected, returns with Handled false.
						// For example, Up on row 0 does nothing.
						if (this.lvwCaches.SelectedIndices.Count == 0 || lvwCaches.SelectedIndices[0] == 0) { return; }
						int i = this.lvwCaches.SelectedIndices[0];
						this.lvwCaches.Items[i].Selected = false;
						this.lvwCaches.Items[i - 1].Selected = true;
						break;

					case Keys.D8:
					case Keys.Down:
						if (this.lvwCaches.SelectedIndices.Count == 0 || lvwCaches.SelectedIndices[0] == this.lvwCaches.Items.Count - 1) { return; }
						i = this.lvwCaches.SelectedIndices[0];
						this.lvwCaches.Items[i].Selected = false;
						this.lvwCaches.Items[i + 1].Selected = true;
						break;

					default:
						return;
				}
				e.Handled = true;
			}
		}


		/// <summary>
		/// Shows the wait cursor while the chosen view is built.
		/// </summary>
		private void ShowView(View view)
		{
			Cursor.Current = Cursors.WaitCursor;
			switch (view)
			{
				case View.List:
					ShowListView();
					break;
				case View.Map:
					ShowMap();
					break;
			}
			Cursor.Current = Cursors.Default;
		}


		private void ShowListView()
		{
			this.Caption = "Cache search";
			// Calls the tab handler directly to reset the toolbar. On the results tab this also
			// rebuilds the list and saves preferences.
			this.tabControl_SelectedIndexChanged(this, EventArgs.Empty);
			tabControl.Visible = true;

			this.UI.MapImage.Visible = false;
			if (this.tabControl.SelectedIndex == 0)
			{
				// On the filter tab, focus goes to the first field, the distance box.
				txtDistance.Focus();
			}
		}


		private void ShowMap()
		{
			try
			{
				// Centres the map on the selected cache, else the first row, else a valid non-zero
				// GPS fix, else home.
				Ixrinex.Gps.Position position = null;
				if (this.lvwCaches.SelectedIndices.Count > 0)
				{
					ListViewItem item = this.lvwCaches.Items[this.lvwCaches.SelectedIndices[0]];
					Cache cache = new Cache((int)item.Tag);
					position = cache.Position;
				}
				else if (this.lvwCaches.Items.Count > 0)
				{
					ListViewItem item = this.lvwCaches.Items[0];
					Cache cache = new Cache((int)item.Tag);
					position = cache.Position;
				}
				else if (Program.Gps.Position.IsValid && (Program.Gps.Latitude != 0 || Program.Gps.Longitude != 0))
				{
					position = Program.Gps.Position;
				}
				else
				{
					position = Settings.HomePosition;
				}
				// A map that is already drawn is only scrolled; otherwise it is drawn fresh.
				if (this.UI.MapImage.IsDrawn)
				{
					this.UI.MapImage.ScrollTo(position);
				}
				else
				{
					this.UI.MapImage.DrawMap(position);
				}
				this.UI.MapImage.Visible = true;
			}
			catch (ApplicationException ex)
			{
				// On failure the list view and toolbar stay as they were.
				Cursor.Current = Cursors.Default;
				MessageBox.Show(ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				return;
			}

			this.Caption = "Cache map";
			toolBar.Buttons[(int)ToolBarAction.Find].Visible = true;
			toolBar.Buttons[(int)ToolBarAction.Map].Visible = false;
			toolBar.Buttons[(int)ToolBarAction.Refresh].Visible = true;
			toolBar.Buttons[(int)ToolBarAction.New].Visible = false;
			toolBar.Buttons[(int)ToolBarAction.Delete].Visible = false;
			toolBar.Buttons[(int)ToolBarAction.Goto].Visible = false;
			tabControl.Visible = false;
			this.UI.MapImage.Visible = true;
		}



		/// <summary>
		/// Validates the filter and, if it passes, refills the list from Cache.GetCaches.
		/// </summary>
		private void BuildList()
		{
			try
			{
				// Validate fields.
				this.txtDistance.Validate();
				this.posFilter.Validate();
				this.cboCacheType.Validate();
				this.cboCacheCategory.Validate();
			}
			catch (ValidationException ex)
			{
				// Sends the user back to the filter tab to correct the field named in the message.
				this.tabControl.SelectedIndex = 0;
				Cursor.Current = Cursors.Default;
				MessageBox.Show(ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				return;
			}

			Cursor.Current = Cursors.WaitCursor;
			if (this.Parent != null) { this.Parent.InputPanel.Enabled = false; }

			// Build list.
			lvwCaches.BeginUpdate();
			lvwCaches.Items.Clear();
			// The up-down indexes are turned back into ratings with + 1, so index 2 means 3. With
			// nothing selected (-1), 0 is passed.
			foreach (Cache cache in Cache.GetCaches(this.posFilter.Position, this.txtDistance.NumericValue, this.cboCacheType.SelectedValue, this.cboCacheCategory.SelectedValue, this.dudTerrain.SelectedIndex + 1, this.dudDifficulty.SelectedIndex + 1, this.txtTitle.Text, this.chkFound.Checked, this.chkUnavailable.Checked))
			{
				ListViewItem item = new ListViewItem(cache.Name);
				switch (cache.Type)
				{
					// These four types use fixed icon slots. Every other type uses its enum value
					// as the icon index.
					case CacheType.ProjectApeCache:
						item.ImageIndex = 14;
						break;
					case CacheType.MerchandiseCache:
						item.ImageIndex = 15;
						break;
					case CacheType.GpsAdventuresExhibit:
						item.ImageIndex = 16;
						break;
					case CacheType.Mystery:
						item.ImageIndex = 17;
						break;
					default:
						item.ImageIndex = (int)cache.Type;
						break;
				}
				// The distance is shown to one decimal place, so 2.345 becomes "2.3". The column
				// sorts it as a number.
				item.SubItems.Add(cache.Distance.ToString("n1"));
				item.SubItems.Add(cache.BearingCardinal);
				item.SubItems.Add(cache.Difficulty.ToString() + "/" + cache.Terrain.ToString());
				// DateTime.MinValue means not found. Found caches show green; unfound ones show
				// gray if unavailable or archived.
				if (cache.DateFound != DateTime.MinValue)
				{
					item.SubItems.Add(cache.DateFound.ToShortDateString());
					item.ForeColor = System.Drawing.Color.Green;
				}
				else
				{
					item.SubItems.Add(string.Empty);
					if (!cache.Available || cache.Archived) { item.ForeColor = System.Drawing.Color.Gray; }
				}
				item.SubItems.Add(cache.Owner);
				// The code must stay the last sub-item, because DeleteItem and the web refresh
				// read it with SubItems.Count - 1.
				item.SubItems.Add(cache.Code);
				item.Tag = cache.Id;
				this.lvwCaches.Items.Add(item);
			}
			// Sorts by the current SortIndex once all rows are in, inside the BeginUpdate block.
			lvwCaches.Sort();
			lvwCaches.EndUpdate();
			Cursor.Current = Cursors.Default;
		}



		/// <summary>
		/// Writes the current filter to Settings in the form the constructor reads back.
		/// </summary>
		private void SavePreferences()
		{
			if (this.posFilter.IsValid)
			{
				// An invalid position is stored as 0,0, which the constructor reads as no saved
				// search position.
				Settings.SearchLatitude = this.posFilter.Latitude;
				Settings.SearchLongitude = this.posFilter.Longitude;
			}
			else
			{
				Settings.SearchLatitude = 0;
				Settings.SearchLongitude = 0;
			}
			if (this.txtDistance.NumericValue > 0)
			{
				// A distance of 0 or below is stored as 0, which the constructor skips.
				Settings.SearchDistance = this.txtDistance.NumericValue;
			}
			else
			{
				Settings.SearchDistance = 0;
			}
			Settings.SearchCacheTypeId = this.cboCacheType.SelectedValue;
			Settings.SearchCacheCategoryId = this.cboCacheCategory.SelectedValue;
			Settings.SearchTerrain = this.dudTerrain.SelectedIndex + 1;
			Settings.SearchDifficulty = this.dudDifficulty.SelectedIndex + 1;
			Settings.SearchTitle = this.txtTitle.Text;
			Settings.SearchIncludeFound = this.chkFound.Checked;
			Settings.SearchIncludeUnavailable = this.chkUnavailable.Checked;

			Settings.Save();
		}



		/// <summary>
		/// Scans the rows and stops at the first checked one; an empty list gives false.
		/// </summary>
		private bool HaveCheckedItems
		{
			get
			{
				foreach (ListViewItem item in lvwCaches.Items)
				{
					if (item.Checked) { return true; }
				}
				return false;
			}
		}



		/// <summary>
		/// Deletes the row's cache by the code in its last column, then its spoiler files. The list
		/// row itself is left in place.
		/// </summary>
		private void DeleteItem(ListViewItem item)
		{
			string code = item.SubItems[item.SubItems.Count - 1].Text;
			try
			{
				Cache cache = new Cache(code);
				cache.Delete();
			}
			catch (Exception ex)
			{
				Cursor.Current = Cursors.Default;
				MessageBox.Show("Unable to delete cache:\n" + ex.Message, Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				// If the cache cannot be deleted, its spoiler files are kept.
				return;
			}
			// Removes files in the spoiler folder that start with the code, such as "ABC12.jpg" or
			// "ABC12_2.png". A file that cannot be deleted is skipped.
			foreach (string spoiler in Directory.GetFiles(Settings.SpoilerFolder, code + "*.*"))
			{
				try
				{
					File.Delete(spoiler);
				}
				catch
				{ }
			}
		}
	}
}
