/*
 * Hosts one content control at a time (selection, cache list, cache detail, travel bug list or
 * detail, GPS) and switches among them through ShowFunction, which also rebuilds the Tools menu
 * with items for that control followed by the standard items. The constructor checks the database,
 * loads toolbar images, runs one-time upgrade steps and clears old import logs. It then either
 * opens a file given on the command line or shows the configured startup function. Menu clicks and
 * child control events all lead back into ShowFunction, while map-tile jobs share the _progress
 * field, which Main_Progress feeds from MapTile progress events.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Brarira.Framework;
using Brarira.Framework.CE;
using Brarira.Framework.Forms;
using Ixrinex.GeoScout.Controls;
using Ixrinex.Gps.Forms;
using CE = Brarira.Framework.CE;

namespace Ixrinex.GeoScout.Forms
{
	/// <summary>Main form for GeoScout CE.</summary>
	public class Main : Brarira.Framework.Forms.Main
	{
		/// <summary>
		/// Set only while RelocateMapTiles or the clean-tiles handler runs; Main_Progress relies on
		/// it being non-null whenever a MapTile it listens to raises Progress.
		/// </summary>
		private Progress _progress;
		/// <summary>
		/// Each content control field stays null until ShowFunction first shows that function, is
		/// then reused for the life of the form, and is disposed in Main_Closing only if it was
		/// created.
		/// </summary>
		private Selection _selection;
		private CacheList _cacheList;
		private CacheDetail _cacheDetail;
		private TravelBugList _travelBugList;
		private TravelBugDetail _travelBugDetail;
		/// <summary>
		/// Can also be created by ShowCache without being shown, so a later switch to Function.Gps
		/// reuses that instance.
		/// </summary>
		private Ixrinex.GeoScout.Controls.Gps _gps;
		/// <summary>
		/// InitializeComponent here never assigns this, so the null check in Dispose decides
		/// whether it is disposed.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MenuItem mnuView;
		private System.Windows.Forms.MenuItem mnuViewExit;
		private System.Windows.Forms.MenuItem mnuTools;
		private System.Windows.Forms.MenuItem mnuToolsAbout;
		private System.Windows.Forms.MenuItem mnuViewGps;
		private System.Windows.Forms.MenuItem mnuViewSep1;
		private System.Windows.Forms.MenuItem mnuToolsOptions;
		private System.Windows.Forms.MenuItem mnuViewCaches;
		private System.Windows.Forms.MenuItem mnuViewCacheDetail;
		private System.Windows.Forms.MenuItem mnuViewTravelBugs;
		private System.Windows.Forms.MenuItem mnuViewTravelBugDetail;
		private System.Windows.Forms.MenuItem mnuToolsConvert;
		private System.Windows.Forms.MenuItem mnuToolsRelocateMapTiles;
		private System.Windows.Forms.MenuItem mnuToolsCleanMapTiles;
		private System.Windows.Forms.MenuItem mnuToolsCompactDatabase;
		private System.Windows.Forms.MenuItem mnuToolsRegister;
		/// <summary>
		/// Records the last function shown. The Exit case returns before this is updated, so it
		/// never holds a function that closed the form.
		/// </summary>
		private Function _currentFunction = Function.Exit;

		/// <summary>Positions the app to the specified cache detail page.</summary>
		public void ShowCache(Cache cache)
		{
			// ShowFunction runs first so _cacheDetail exists before it is used. Program.Cache is
			// set before ShowCache, which takes no argument, so the shared Program.Cache is how
			// the cache reaches the detail control.
			ShowFunction(Function.CacheDetails);
			Program.Cache = cache;
			_cacheDetail.ShowCache();
			if (_gps == null)
			{
				_gps = new Ixrinex.GeoScout.Controls.Gps();
			}
		}

		#region Events (Form)

		/// <summary>Called when the form is being created.</summary>
		public Main()
		{
			// _isCancelled comes from the base form; when set, the form closes before any controls
			// are built or the database is touched.
			if (_isCancelled)
			{
				Close();
				return;
			}

			//----- Initialise visual Controls -----

			InitializeComponent();

			//----- Create the database -----

			try
			{
				// A TypeLoadException whose message contains "sqlserverce" (matched
				// case-insensitively) is logged and reported, and the form closes. Any other
				// TypeLoadException is rethrown, and the general catch below does not see it,
				// because a catch clause never handles exceptions thrown from a sibling catch.
				Program.CheckDatabaseVersion();
			}
			catch (TypeLoadException ex)
			{
				if (ex.Message.ToLower().Contains("sqlserverce"))
				{
					Brarira.Framework.Program.WriteLog("Datebase component error: " + ex.Message);
					MessageBox.Show("Unable to load database components.\n" +
														"Please ensure that you have the correct SQL Server Compact components installed for your device from www.gpsdownloads.example.",
													CE.Program.Title, MessageBoxButtons.OK,
													MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
					Close();
					return;
				}
				else
				{
					throw ex;
				}
			}
			catch (Exception ex)
			{
				// Any other database failure is shown and closes the form, so no later startup
				// step runs without a database.
				MessageBox.Show("Unexpected error trying to open the database: " + ex.Message, CE.Program.Title, MessageBoxButtons.OK,
												MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
				Close();
				return;
			}

			//----------

			try
			{
				// Images are appended in this order, so anything that refers to them by index
				// depends on it: Start is 0, Stop 1, Find 2, and so on up to Download at 19. A
				// load failure is swallowed and leaves only the images added before it.
				imlToolBar.Images.Add(CE.Program.GetResourceImage("Start.bmp"));
				imlToolBar.Images.Add(CE.Program.GetResourceImage("Stop.bmp"));
				imlToolBar.Images.Add(CE.Program.GetResourceImage("Find.bmp"));
				imlToolBar.Images.Add(CE.Program.GetResourceImage("Refresh.bmp"));
				imlToolBar.Images.Add(CE.Program.GetResourceImage("New.bmp"));
				imlToolBar.Images.Add(CE.Program.GetResourceImage("Edit.bmp"));
				imlToolBar.Images.Add(CE.Program.GetResourceImage("Delete.bmp"));
				imlToolBar.Images.Add(CE.Program.GetResourceImage("Goto.bmp"));
				imlToolBar.Images.Add(CE.Program.GetResourceImage("Close.bmp"));
				imlToolBar.Images.Add(CE.Program.GetResourceImage("Navigate.bmp"));
				imlToolBar.Images.Add(CE.Program.GetResourceImage("Cogs.bmp"));
				imlToolBar.Images.Add(CE.Program.GetResourceImage("Web.bmp"));
				imlToolBar.Images.Add(CE.Program.GetResourceImage("Home.bmp"));
				imlToolBar.Images.Add(CE.Program.GetResourceImage("Treeview.bmp"));
				imlToolBar.Images.Add(CE.Program.GetResourceImage("Table.bmp"));
				imlToolBar.Images.Add(CE.Program.GetResourceImage("Map.bmp"));
				imlToolBar.Images.Add(CE.Program.GetResourceImage("Target.bmp"));
				imlToolBar.Images.Add(CE.Program.GetResourceImage("Cache.bmp"));
				imlToolBar.Images.Add(CE.Program.GetResourceImage("Save.bmp"));
				imlToolBar.Images.Add(CE.Program.GetResourceImage("Download.bmp"));
			}
			catch { }

			// The notice is shown once. The flag is set and saved straight after it, so later
			// starts skip it.
			if (!Settings.CompletedCacheImport)
			{
				MessageBox.Show("If you are upgrading from version 1.x, please use the new 'Folder' import option to import your existing caches and travelbugs.",
										CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
				Settings.CompletedCacheImport = true;
				Settings.Save();
			}

			// Runs at every start until a relocation succeeds, because RelocateMapTiles sets the
			// flag only after RelocateFiles returns. A cancelled or failed move is therefore tried
			// again next time.
			if (!Settings.CompletedMapRelocation)
			{
				RelocateMapTiles();
			}

			// The ImportLogs folder under the program location is deleted with its contents on
			// each start; a failure to delete is ignored.
			string ImportLogLocation = Path.Combine(Brarira.Framework.Program.Location, "ImportLogs");
			if (Directory.Exists(ImportLogLocation))
			{
				try
				{
					Directory.Delete(ImportLogLocation, true);
				}
				catch { }
			}

			//----------

			if (UI.CommandLineArguments.Length == 1)
			{
				// Only a single argument is handled. A .gpx file named as a six-character code
				// starting with "GC" opens that cache directly; for example "gc1a2b.gpx" becomes
				// "GC1A2B". Other .gpx files and any .loc file fall through to the import below,
				// and any other extension clears filename so nothing is imported.
				string filename = UI.CommandLineArguments[0];
				switch (Path.GetExtension(filename).ToLower())
				{
					case ".gpx":
						string code = Path.GetFileNameWithoutExtension(filename).ToUpper();
						if (code.StartsWith("GC") && code.Length == 6)
						{
							ShowCache(new Cache(code));
							return;
						}
						break;

					case ".loc":
						break;

					default:
						filename = string.Empty;
						break;
				}

				if (filename != string.Empty)
				{
					Cache cache = new Cache();
					// Imports the file with -1 and every flag false, then shows the cache list.
					// This path returns before the startup function and GPS autostart.
					cache.Import(filename, -1, false, false, false, false, false, false);
					ShowFunction(Function.Caches);
					return;
				}
			}
			// Reached with no arguments, more than one argument, or a single file with an
			// unsupported extension.
			ShowFunction(Settings.StartupFunction);
			if (Settings.GpsAutostart)
			{
				UI.StartGps();
			}
		}

		/// <summary>Called when the form is being closed.</summary>
		private void Main_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Only controls that ShowFunction or ShowCache actually created are disposed.
			if (_selection != null)
			{
				_selection.Dispose();
			}
			if (_cacheList != null)
			{
				_cacheList.Dispose();
			}
			if (_cacheDetail != null)
			{
				_cacheDetail.Dispose();
			}
			if (_travelBugList != null)
			{
				_travelBugList.Dispose();
			}
			if (_travelBugDetail != null)
			{
				_travelBugDetail.Dispose();
			}
			if (_gps != null)
			{
				_gps.Dispose();
			}

			// The program-wide GPS is stopped before it is disposed.
			if (Program.Gps != null)
			{
				Program.Gps.Stop();
				Program.Gps.Dispose();
			}
		}

		/// <summary>Called when a key is pressed on the form.</summary>
		private void Main_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// KeyPreview is set in InitializeComponent, so the form sees each key first. While the
			// map image is visible it takes the keys instead of the current content control.
			if (UI.MapImage.Visible)
			{
				//----- Pass it to the map -----
				
				UI.MapImage.KeyHandled(e);
			}
			else
			{
				//----- Pass it to the control -----
				
				this.CurrentControl.KeyHandled(e);
			}
		}

		/// <summary>Called when a routine has progressed its work.</summary>
		private void Main_Progress(object sender, ProgressEventArgs e)
		{
			// Forwards progress from whichever MapTile job is running to the shared progress
			// display.
			_progress.ShowProgress(e);
		}

		#endregion

		#region Events (Controls)

		/// <summary>Called when a different function is selected to be shown.</summary>
		private void _selection_Selected(object sender, SelectionEventArgs e)
		{
			ShowFunction(e.Selection);
		}

		/// <summary>Called when the find button is clicked to show the cache list.</summary>
		private void _cacheDetail_Find(object sender, EventArgs e)
		{
			ShowFunction(Function.Caches);
		}

		/// <summary>Called when the user selects a travel bug to view its details.</summary>
		private void _travelBugList_TravelBugSelected(object sender, TravelBugEventArgs e)
		{
			ShowFunction(Function.TravelBugDetails);
			// ShowFunction runs first so _travelBugDetail is created before the selected travel
			// bug is passed to it.
			_travelBugDetail.ShowTravelBug(e.TravelBug);
		}

		/// <summary>Called when a new travel bug has been added.</summary>
		private void _travelBugDetail_TravelBugAdded(object sender, TravelBugEventArgs e)
		{
			// The list loads its travel bugs when first created, so there is nothing to update
			// until then.
			if (_travelBugList != null)
			{
				_travelBugList.AddTravelBug(e.TravelBug);
			}
		}

		/// <summary>Called when the find button is clicked to show the travel bug list.</summary>
		private void _travelBugDetail_Find(object sender, EventArgs e)
		{
			ShowFunction(Function.TravelBugList);
		}

		#endregion

		#region Events (Menu)

		/// <summary>Called when the GPS menu item is clicked.</summary>
		private void mnuViewGps_Click(object sender, System.EventArgs e)
		{
			ShowFunction(Function.Gps);
		}

		/// <summary>Called when the cache list menu item is clicked.</summary>
		private void mnuViewCaches_Click(object sender, EventArgs e)
		{
			ShowFunction(Function.Caches);
		}

		/// <summary>Called when the cache details menu item is clicked.</summary>
		private void mnuViewCacheDetail_Click(object sender, EventArgs e)
		{
			ShowFunction(Function.CacheDetails);
		}

		/// <summary>Called when the travel bug list menu item is clicked.</summary>
		private void mnuViewTravelBugs_Click(object sender, EventArgs e)
		{
			ShowFunction(Function.TravelBugList);
		}

		/// <summary>Called when the travel bug details menu item is clicked.</summary>
		private void mnuViewTravelBugDetail_Click(object sender, EventArgs e)
		{
			ShowFunction(Function.TravelBugDetails);
		}

		/// <summary>Called when the exit menu item is clicked.</summary>
		private void mnuViewExit_Click(object sender, System.EventArgs e)
		{
			ShowFunction(Function.Exit);
		}

		/// <summary>Called when the options menu item is clicked.</summary>
		private void mnuToolsOptions_Click(object sender, System.EventArgs e)
		{
			Options ui = new Options();
			ui.ShowDialog();
			ui.Dispose();
			ui = null;

			// The input panel is disabled again once the dialog closes, as ShowFunction does after
			// each switch.
			InputPanel.Enabled = false;
		}

		/// <summary>Called when the convert position menu item is clicked.</summary>
		private void mnuToolsConvert_Click(object sender, System.EventArgs e)
		{
			Ixrinex.Gps.Forms.Convert ui = new Ixrinex.Gps.Forms.Convert();
			// When cache details are current, the dialog opens with the position of Program.Cache;
			// otherwise it opens with no position.
			if (this.CurrentControl is CacheDetail)
			{
				ui.ShowDialog(Program.Cache.Position);
			}
			else
			{
				ui.ShowDialog();
			}
			ui.Dispose();
			ui = null;

			InputPanel.Enabled = false;
		}
		
		/// <summary>Called when the relocate maps menu item is clicked.</summary>
		private void mnuToolsRelocateMapTiles_Click(object sender, System.EventArgs e)
		{
			RelocateMapTiles();
		}

		/// <summary>Called when the clean maps menu item is clicked.</summary>
		private void mnuToolsCleanMapTiles_Click(object sender, System.EventArgs e)
		{
			// The second Show argument is true here and false in RelocateMapTiles; otherwise both
			// jobs follow the same create, subscribe, run, unsubscribe and dispose pattern.
			_progress = new Progress();
			_progress.Show("Removing unused map tiles", true);

			MapTile tile = new MapTile();

			try
			{
				tile.Progress += new ProgressEventHandler(Main_Progress);

				// RemoveUnused returns the number of tiles removed, which is shown as the result.
				// An ActionCancelledException ends the job with no message.
				MessageBox.Show(tile.RemoveUnused().ToString() + " tiles removed", CE.Program.Title,
												MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
			}
			catch (ActionCancelledException)
			{
				// do nothing
			}
			catch (Exception ex)
			{
				MessageBox.Show("Unexpected error: " + ex.Message, CE.Program.Title,
												MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
			}
			finally
			{
				// Removing a new delegate with the same target and method detaches the handler
				// added above. The progress display is then stopped, disposed and cleared whether
				// the job finished, was cancelled or failed.
				tile.Progress -= new ProgressEventHandler(Main_Progress);

				_progress.Stop();
				_progress.Dispose();
				_progress = null;
			}
		}

		/// <summary>Called when the database compact file menu is clicked.</summary>
		private void mnuToolsCompactDatabase_Click(object sender, EventArgs e)
		{
			Program.CompactDatabase();
		}

		/// <summary>Displays the CE registration dialog.</summary>
		private void mnuToolsRegister_Click(object sender, EventArgs e)
		{
			CE.Program.ShowRegister();
		}

		#endregion

		/// <summary>Show the specified area of the app.</summary>
		/// <param name="function">The area to show.</param>
		private void ShowFunction(Function function)
		{
			// Each call clears every View check mark, the whole Tools menu and CurrentControl. The
			// chosen case then creates its control on first use, adds its own Tools items ending
			// in a "-" separator, checks its View item and sets CurrentControl. For example,
			// Caches yields five list items, a separator and then the seven standard items.
			Cursor.Current = Cursors.WaitCursor;

			//----- Remove temporary Controls in the menu -----

			mnuViewCaches.Checked = false;
			mnuViewCacheDetail.Checked = false;
			mnuViewTravelBugs.Checked = false;
			mnuViewTravelBugDetail.Checked = false;
			mnuViewGps.Checked = false;
			// Clear also removes the designer-created standard items. They are added back at the
			// end, so the menu is rebuilt on each switch rather than growing.
			mnuTools.MenuItems.Clear();

			CurrentControl = null;

			//----- Add the new temporary Controls -----

			MenuItem item = null;
			switch (function)
			{
				case Function.Selection:
					// Selection has no View item and adds no Tools items, so only the standard
					// items appear.
					if (_selection == null)
					{
						_selection = new Selection();
						_selection.Selected += new SelectionEventHandler(_selection_Selected);
					}
					CurrentControl = _selection;
					break;

				case Function.Caches:
					if (_cacheList == null)
					{
						_cacheList = new CacheList();
					}

					item = new MenuItem();
					item.Text = "Get all maps from web";
					// New MenuItems are made on every switch and bound to the single _cacheList
					// instance, so the list handlers are never attached twice to one item.
					item.Click += new EventHandler(_cacheList.GetMapsFromWeb);
					mnuTools.MenuItems.Add(item);

					item = new MenuItem();
					item.Text = "Send outstanding logs";
					item.Click += new EventHandler(_cacheList.SendOutstandingLogs);
					mnuTools.MenuItems.Add(item);

					item = new MenuItem();
					item.Text = "Export selected";
					item.Click += new EventHandler(_cacheList.ExportSelected);
					mnuTools.MenuItems.Add(item);

					item = new MenuItem();
					item.Text = "Delete selected";
					item.Click += new EventHandler(_cacheList.DeleteSelected);
					mnuTools.MenuItems.Add(item);

					item = new MenuItem();
					item.Text = "Select all";
					item.Click += new EventHandler(_cacheList.SelectAll);
					mnuTools.MenuItems.Add(item);

					item = new MenuItem();
					item.Text = "-";
					mnuTools.MenuItems.Add(item);

					mnuViewCaches.Checked = true;
					CurrentControl = _cacheList;
					break;

				case Function.CacheDetails:
					if (_cacheDetail == null)
					{
						_cacheDetail = new CacheDetail();
						_cacheDetail.Find += new EventHandler(_cacheDetail_Find);
						// The detail View items start disabled in InitializeComponent and become
						// usable once their control has been created.
						mnuViewCacheDetail.Enabled = true;
					}

					item = new MenuItem();
					item.Text = "Get latest logs from web";
					item.Click += new EventHandler(_cacheDetail.GetLogsFromWeb);
					mnuTools.MenuItems.Add(item);

					item = new MenuItem();
					item.Text = "Get map tiles from web";
					item.Click += new EventHandler(_cacheDetail.GetMapFromWeb);
					mnuTools.MenuItems.Add(item);

					item = new MenuItem();
					item.Text = "-";
					mnuTools.MenuItems.Add(item);

					mnuViewCacheDetail.Checked = true;
					CurrentControl = _cacheDetail;
					break;

				case Function.TravelBugList:
					if (_travelBugList == null)
					{
						_travelBugList = new TravelBugList();
						_travelBugList.TravelBugSelected += new TravelBugEventHandler(_travelBugList_TravelBugSelected);
					}

					mnuViewTravelBugs.Checked = true;
					CurrentControl = _travelBugList;
					break;

				case Function.TravelBugDetails:
					if (_travelBugDetail == null)
					{
						_travelBugDetail = new TravelBugDetail();
						_travelBugDetail.TravelBugAdded += new TravelBugEventHandler(_travelBugDetail_TravelBugAdded);
						_travelBugDetail.Find += new EventHandler(_travelBugDetail_Find);
						mnuViewTravelBugDetail.Enabled = true;
					}

					item = new MenuItem();
					item.Text = "Get latest logs from web";
					item.Click += new EventHandler(_travelBugDetail.GetLogsFromWeb);
					mnuTools.MenuItems.Add(item);

					item = new MenuItem();
					item.Text = "-";
					mnuTools.MenuItems.Add(item);

					mnuViewTravelBugDetail.Checked = true;
					CurrentControl = _travelBugDetail;
					break;

				case Function.Gps:
					if (_gps == null)
					{
						_gps = new Ixrinex.GeoScout.Controls.Gps();
					}

					mnuViewGps.Checked = true;
					CurrentControl = _gps;
					break;

				// Exit closes the form and returns before the standard items are added back or
				// _currentFunction is updated.
				case Function.Exit:
					Close();
					return;
			}

			//----- Add the standard menu items -----

			InputPanel.Enabled = false;
			// Standard items are added back in the same order as in InitializeComponent, after any
			// items for the current function.
			mnuTools.MenuItems.Add(mnuToolsOptions);
			mnuTools.MenuItems.Add(mnuToolsConvert);
			mnuTools.MenuItems.Add(mnuToolsRelocateMapTiles);
			mnuTools.MenuItems.Add(mnuToolsCleanMapTiles);
			mnuTools.MenuItems.Add(mnuToolsCompactDatabase);
			mnuTools.MenuItems.Add(mnuToolsRegister);
			mnuTools.MenuItems.Add(mnuToolsAbout);

			//----- Show it -----

			_currentFunction = function;

			Cursor.Current = Cursors.Default;
		}

		/// <summary>Moves map tile images from the v1 location into the v2 location.</summary>
		private void RelocateMapTiles()
		{
			// Called from startup while relocation is incomplete and from the Tools menu at any
			// time.
			_progress = new Progress();
			_progress.Show("Moving Map Tiles to v2 location", false);

			MapTile tile = new MapTile();

			try
			{
				tile.Progress += new ProgressEventHandler(Main_Progress);

				tile.RelocateFiles();
				// The flag is saved only after RelocateFiles returns; a cancelled or failed move
				// leaves it unset.
				Settings.CompletedMapRelocation = true;
				Settings.Save();
			}
			catch (ActionCancelledException)
			{
				// do nothing
			}
			catch (Exception ex)
			{
				MessageBox.Show("Unexpected error: " + ex.Message, CE.Program.Title,
												MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
			}
			finally
			{
				tile.Progress -= new ProgressEventHandler(Main_Progress);

				_progress.Stop();
				_progress.Dispose();
				_progress = null;
			}
		}

		/// <summary>Clean up any resources being used.</summary>
		protected override void Dispose(bool disposing)
		{
			// Designer components are disposed only during an explicit dispose, before the base
			// form cleans up.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Builds the View and Tools menus under the base form's mnuMain, with the two detail View
		/// items disabled until ShowFunction enables them. It also turns on KeyPreview so keys
		/// reach Main_KeyDown and wires the Closing and KeyDown handlers.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
			this.mnuView = new System.Windows.Forms.MenuItem();
			this.mnuViewCaches = new System.Windows.Forms.MenuItem();
			this.mnuViewCacheDetail = new System.Windows.Forms.MenuItem();
			this.mnuViewTravelBugs = new System.Windows.Forms.MenuItem();
			this.mnuViewTravelBugDetail = new System.Windows.Forms.MenuItem();
			this.mnuViewGps = new System.Windows.Forms.MenuItem();
			this.mnuViewSep1 = new System.Windows.Forms.MenuItem();
			this.mnuViewExit = new System.Windows.Forms.MenuItem();
			this.mnuTools = new System.Windows.Forms.MenuItem();
			this.mnuToolsOptions = new System.Windows.Forms.MenuItem();
			this.mnuToolsAbout = new System.Windows.Forms.MenuItem();
			this.mnuToolsRegister = new System.Windows.Forms.MenuItem();
			this.mnuToolsConvert = new System.Windows.Forms.MenuItem();
			this.mnuToolsRelocateMapTiles = new System.Windows.Forms.MenuItem();
			this.mnuToolsCleanMapTiles = new System.Windows.Forms.MenuItem();
			this.mnuToolsCompactDatabase = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// mnuMain
			// 
			this.mnuMain.MenuItems.Add(this.mnuView);
			this.mnuMain.MenuItems.Add(this.mnuTools);
			// 
			// mnuView
			// 
			this.mnuView.MenuItems.Add(this.mnuViewCaches);
			this.mnuView.MenuItems.Add(this.mnuViewCacheDetail);
			this.mnuView.MenuItems.Add(this.mnuViewTravelBugs);
			this.mnuView.MenuItems.Add(this.mnuViewTravelBugDetail);
			this.mnuView.MenuItems.Add(this.mnuViewGps);
			this.mnuView.MenuItems.Add(this.mnuViewSep1);
			this.mnuView.MenuItems.Add(this.mnuViewExit);
			this.mnuView.Text = "View";
			// 
			// mnuViewCaches
			// 
			this.mnuViewCaches.Text = "Cache list";
			this.mnuViewCaches.Click += new System.EventHandler(this.mnuViewCaches_Click);
			// 
			// mnuViewCacheDetail
			// 
			this.mnuViewCacheDetail.Text = "Cache details";
			this.mnuViewCacheDetail.Enabled = false;
			this.mnuViewCacheDetail.Click += new System.EventHandler(this.mnuViewCacheDetail_Click);
			// 
			// mnuViewTravelBugs
			// 
			this.mnuViewTravelBugs.Text = "Travel bug list";
			this.mnuViewTravelBugs.Click += new System.EventHandler(this.mnuViewTravelBugs_Click);
			// 
			// mnuViewTravelBugDetail
			// 
			this.mnuViewTravelBugDetail.Text = "Travel bug details";
			this.mnuViewTravelBugDetail.Enabled = false;
			this.mnuViewTravelBugDetail.Click += new System.EventHandler(this.mnuViewTravelBugDetail_Click);
			// 
			// mnuViewGps
			// 
			this.mnuViewGps.Text = "GPS";
			this.mnuViewGps.Click += new System.EventHandler(this.mnuViewGps_Click);
			// 
			// mnuViewSep1
			// 
			this.mnuViewSep1.Text = "-";
			// 
			// mnuViewExit
			// 
			this.mnuViewExit.Text = "Exit";
			this.mnuViewExit.Click += new System.EventHandler(this.mnuViewExit_Click);
			// 
			// mnuTools
			// 
			this.mnuTools.MenuItems.Add(this.mnuToolsOptions);
			this.mnuTools.MenuItems.Add(this.mnuToolsConvert);
			this.mnuTools.MenuItems.Add(this.mnuToolsRelocateMapTiles);
			this.mnuTools.MenuItems.Add(this.mnuToolsCleanMapTiles);
			this.mnuTools.MenuItems.Add(this.mnuToolsCompactDatabase);
			this.mnuTools.MenuItems.Add(this.mnuToolsRegister);
			this.mnuTools.MenuItems.Add(this.mnuToolsAbout);
			this.mnuTools.Text = "Tools";
			// 
			// mnuToolsOptions
			// 
			this.mnuToolsOptions.Text = "Options...";
			this.mnuToolsOptions.Click += new System.EventHandler(this.mnuToolsOptions_Click);
			// 
			// mnuToolsAbout
			// 
			this.mnuToolsAbout.Text = "About...";
			this.mnuToolsAbout.Click += new System.EventHandler(CE.Program.ShowAbout);
			// 
			// mnuToolsRegister
			// 
			this.mnuToolsRegister.Text = "Register";
			this.mnuToolsRegister.Click += new System.EventHandler(this.mnuToolsRegister_Click);
			// 
			// mnuToolsConvert
			// 
			this.mnuToolsConvert.Text = "Convert position...";
			this.mnuToolsConvert.Click += new System.EventHandler(this.mnuToolsConvert_Click);
			// 
			// mnuToolsRelocateMapTiles
			// 
			this.mnuToolsRelocateMapTiles.Text = "Relocate V1 maps to V2 folders...";
			this.mnuToolsRelocateMapTiles.Click += new System.EventHandler(this.mnuToolsRelocateMapTiles_Click);
			// 
			// mnuToolsCleanMapTiles
			// 
			this.mnuToolsCleanMapTiles.Text = "Remove unused map tiles";
			this.mnuToolsCleanMapTiles.Click += new System.EventHandler(this.mnuToolsCleanMapTiles_Click);
			// 
			// mnuToolsCompactDatabase
			// 
			this.mnuToolsCompactDatabase.Text = "Compact database";
			this.mnuToolsCompactDatabase.Click += new System.EventHandler(this.mnuToolsCompactDatabase_Click);
			// 
			// Main
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.KeyPreview = true;
			this.ClientSize = new System.Drawing.Size(243, 323);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "Main";
			this.Text = "GeoScout";
			this.ResumeLayout(false);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Main_Closing);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Main_KeyDown);
		}

		#endregion
	}
}
