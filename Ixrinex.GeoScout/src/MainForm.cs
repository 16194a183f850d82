/*
 * Main window of a Windows CE application, built on the Main base class. The constructor checks
 * the database version and starts FetchData on a below-normal background thread, which migrates
 * old settings and folders. It then fills the toolbar images, subscribes to GPS events, imports a
 * file passed on the command line if there is one, and shows the startup page. ShowPage is the one
 * switch that sets CurrentControl to a page and rebuilds the mnuMyCaches submenu. GPS events are
 * marshalled with Invoke to update the caption icon. The current cache, scroll target and receiver
 * are shared with other code through Program and Settings.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using Ixrinex.Gps;
using Ixrinex.GeoScout;
using Brarira.Framework;
using Brarira.Framework.CE;
using Brarira.Framework.Forms;
using Ixrinex.TiledMaps;
using Exception = System.Exception;

/// <summary>
/// CaptionImage, InputPanel, mnuMain, imlToolBar, CurrentControl and _isCancelled are not declared
/// in this class, so they come from Main.
/// </summary>
public sealed class MainForm : Main
{
	/// <summary>
	/// Records the last page shown. ShowPage sets it only after a page switch finishes, so the Exit
	/// case, which returns early, never stores it.
	/// </summary>
	Function currentFunction = Function.Exit;
	/// <summary>
	/// Replaced by a new Notification each time the caption image is clicked while the receiver is
	/// not off.
	/// </summary>
	Notification stateNotification;
	MainMenuForm mainMenu;
	/// <summary>
	/// searchControl, searchResultsControl and navigationControl are created on first use in
	/// ShowPage and then reused; travelBugDetailForm is created again on every visit.
	/// </summary>
	CacheSearchPage searchControl;
	CachePage searchResultsControl;
	TravelBugPage travelBugDetailForm;
	MapPage navigationControl;
	/// <summary>
	/// Disposed by Dispose(bool) when it is not null.
	/// </summary>
	System.ComponentModel.IContainer tileLoader;
	MenuItem mnuFunction;
	/// <summary>
	/// ShowPage clears this submenu and refills it on every call; mnuEdit is added back at the end
	/// when the page shows the menu.
	/// </summary>
	MenuItem mnuMyCaches;
	MenuItem mnuEdit;
	MenuItem mnuCopy;
	MenuItem mnuPaste;

	public MainForm()
	{
		// When _isCancelled is set, the form closes before any setup runs, so every field and menu
		// item stays null.
		if (_isCancelled)
		{
			this.Close();
			return;
		}

		Cursor.Current = Cursors.WaitCursor;
		InitializeComponent();
		// Shares the form's AutoScaleDimensions (96 by 96, set in InitializeComponent) with the
		// rest of the program through Program.
		Ixrinex.GeoScout.Program.AutoScaleDimensions = this.AutoScaleDimensions;
		// A click starts the GPS when it is off; otherwise it opens a status notification.
		this.CaptionImage.Click += new EventHandler(CaptionImage_Clicked);
		this.CaptionImage.Visible = true;
		this.CaptionImage.Image = Brarira.Framework.CE.Program.GetResourceImage(StringResources.LookupString(-6710100));

		try
		{
			// A TypeLoadException whose lowercased message contains a given text is logged,
			// reported and closes the form. Any other TypeLoadException propagates to the caller.
			// Any other exception shows its message and closes the form.
			Ixrinex.GeoScout.Program.CheckDatabaseVersion();
		}
		catch (TypeLoadException tlEx)
		{
			if (tlEx.Message.ToLower().Contains(StringResources.LookupString(-6710128)))
			{
				Brarira.Framework.Program.WriteLog(StringResources.LookupString(-6710142) + tlEx.Message);
				MessageBox.Show(StringResources.LookupString(-6710171), Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
				this.Close();
			}
			else
			{
				throw tlEx;
			}
			// After the matching case closes the form, construction stops here, so no thread is
			// started and no GPS handler is attached.
			return;
		}
		catch (Exception ex)
		{
			System.Windows.Forms.MessageBox.Show(StringResources.LookupString(-6709832) + ex.Message, Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
			this.Close();
			return;
		}

		// FetchData runs at the same time as the rest of the constructor and is never joined, so
		// the startup page can appear before migration has finished.
		ThreadStart jumpstart = new ThreadStart(FetchData);
		Thread jumpstarter = new Thread(jumpstart);
		jumpstarter.Priority = ThreadPriority.BelowNormal;

		jumpstarter.Start();

		try
		{
			// Images are added in a fixed order, so each image's index in imlToolBar depends on
			// its place here. An exception stops the adding part way through, and the empty catch
			// hides it.
			this.imlToolBar.Images.Add(Brarira.Framework.CE.Program.GetResourceImage(StringResources.LookupString(-6709873)));
			this.imlToolBar.Images.Add(Brarira.Framework.CE.Program.GetResourceImage(StringResources.LookupString(-6709897)));
			this.imlToolBar.Images.Add(Brarira.Framework.CE.Program.GetResourceImage(StringResources.LookupString(-6709924)));
			this.imlToolBar.Images.Add(Brarira.Framework.CE.Program.GetResourceImage(StringResources.LookupString(-6709947)));
			this.imlToolBar.Images.Add(Brarira.Framework.CE.Program.GetResourceImage(StringResources.LookupString(-6709972)));
			this.imlToolBar.Images.Add(Brarira.Framework.CE.Program.GetResourceImage(StringResources.LookupString(-6709994)));
			this.imlToolBar.Images.Add(Brarira.Framework.CE.Program.GetResourceImage(StringResources.LookupString(-6710532)));
			this.imlToolBar.Images.Add(Brarira.Framework.CE.Program.GetResourceImage(StringResources.LookupString(-6710555)));
			this.imlToolBar.Images.Add(Brarira.Framework.CE.Program.GetResourceImage(StringResources.LookupString(-6710580)));
			this.imlToolBar.Images.Add(Brarira.Framework.CE.Program.GetResourceImage(StringResources.LookupString(-6710603)));
			this.imlToolBar.Images.Add(Brarira.Framework.CE.Program.GetResourceImage(StringResources.LookupString(-6710627)));
			this.imlToolBar.Images.Add(Brarira.Framework.CE.Program.GetResourceImage(StringResources.LookupString(-6710650)));
			this.imlToolBar.Images.Add(Brarira.Framework.CE.Program.GetResourceImage(StringResources.LookupString(-6710673)));
			this.imlToolBar.Images.Add(Brarira.Framework.CE.Program.GetResourceImage(StringResources.LookupString(-6710699)));
			this.imlToolBar.Images.Add(Brarira.Framework.CE.Program.GetResourceImage(StringResources.LookupString(-6710735)));
			this.imlToolBar.Images.Add(Brarira.Framework.CE.Program.GetResourceImage(StringResources.LookupString(-6710745)));
			this.imlToolBar.Images.Add(Brarira.Framework.CE.Program.GetResourceImage(StringResources.LookupString(-6710770)));
			this.imlToolBar.Images.Add(Brarira.Framework.CE.Program.GetResourceImage(StringResources.LookupString(-6710282)));
			this.imlToolBar.Images.Add(Brarira.Framework.CE.Program.GetResourceImage(StringResources.LookupString(-6710317)));
			this.imlToolBar.Images.Add(Brarira.Framework.CE.Program.GetResourceImage(StringResources.LookupString(-6710344)));
			this.imlToolBar.Images.Add(Brarira.Framework.CE.Program.GetResourceImage(StringResources.LookupString(-6710363)));
			this.imlToolBar.Images.Add(Brarira.Framework.CE.Program.GetResourceImage(StringResources.LookupString(-6710388)));
			this.imlToolBar.Images.Add(Brarira.Framework.CE.Program.GetResourceImage(StringResources.LookupString(-6710410)));
			this.imlToolBar.Images.Add(Brarira.Framework.CE.Program.GetResourceImage(StringResources.LookupString(-6710433)));
		}
		catch
		{
		}

		// These handlers are attached only on the successful path. Each one calls Invoke on this
		// form, so they can run after the form is disposed.
		Ixrinex.GeoScout.Program.Gps.Fix += new NmeaEventHandler(this.OnGpsFix);
		Ixrinex.GeoScout.Program.Gps.Started += new EventHandler(this.GpsStarted);
		Ixrinex.GeoScout.Program.Gps.Stopped += new EventHandler(this.GpsStopped);

		bool commandLineLoaded = false;
		// Only a command line with exactly one argument is looked at. Its lowercased extension
		// must match one of two accepted values; otherwise command is blanked and nothing is
		// imported.
		if (ApplicationHost.CommandLineArgs.Length == 1)
		{
			string command = ApplicationHost.CommandLineArgs[0];
			string extension = Path.GetExtension(command).ToLower();
			if (extension != StringResources.LookupString(-6710457) && extension != StringResources.LookupString(-6710480))
			{
				command = string.Empty;
			}

			if (command != string.Empty)
			{
				// The output folder under Program.Location is created when it is missing, before
				// the output path inside it is built.
				string docPath = Path.Combine(Brarira.Framework.Program.Location, StringResources.LookupString(-6710483));
				if (!Directory.Exists(docPath))
				{
					Directory.CreateDirectory(docPath);
				}

				// A new Guid makes each output file name unique, so an earlier import's file is
				// never overwritten.
				string outputPath = Path.Combine(docPath, Guid.NewGuid() + StringResources.LookupString(-6710490));

				Cache tempCache = new Cache();
				// Import's count appears in both messages. Whether a file exists at outputPath
				// afterwards decides which branch runs.
				int cachesCount = tempCache.Import(command, -1, false, false, false, false, false, false, false, false, outputPath);

				if (File.Exists(outputPath))
				{
					if (MessageBox.Show(cachesCount.ToString() + StringResources.LookupString(-6710509), Brarira.Framework.CE.Program.Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
					{
						// Starts a process on the output file itself, with no arguments.
						Process p = new Process();
						p.StartInfo = new ProcessStartInfo(outputPath, string.Empty);
						p.Start();
					}
				}
				else
				{
					MessageBox.Show(cachesCount.ToString() + StringResources.LookupString(-6711133), Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
					// The file name, without its extension and in upper case, is used as a cache
					// id when it starts with a given prefix. If that cache is not found,
					// commandLineLoaded stays false and the startup function runs instead.
					string s = Path.GetFileNameWithoutExtension(command).ToUpper();
					if (s.StartsWith(StringResources.LookupString(-6711161)))
					{
						try
						{
							ShowPage(Function.CacheDetail, new Cache(s));
							commandLineLoaded = true;
						}
						catch (Brarira.Framework.DataNotFoundException)
						{
						}
					}
				}
			}
		}

		if (!commandLineLoaded)
		{
			// Select opens the main menu dialog. CacheRecent opens RecentCaches[0], or falls back
			// to Select when the list is empty or the cache is missing. Any other value goes to
			// Navigate, and Exit there closes the form.
			Function function = Settings.StartupFunction;
			switch (function)
			{
				case Function.Select:
					CmdSelectFunction(this, EventArgs.Empty);
					break;
				case Function.CacheRecent:
					if (Settings.RecentCaches.Count == 0)
					{
						Navigate(Function.Select);
						break;
					}
					try
					{
						ShowPage(Function.CacheDetail, new Cache(Settings.RecentCaches[0].Id));
					}
					catch (DataNotFoundException)
					{
						Navigate(Function.Select);
					}
					break;
				default:
					Navigate(function);
					break;
			}
		}

		// The GPS starts only after the first page is set up.
		if (Settings.GpsAutostart)
		{
			ApplicationHost.StartGps();
		}

		Cursor.Current = Cursors.Default;
	}

	/// <summary>
	/// When the receiver is off, a click just starts it. Otherwise a notification shows the status
	/// and the DOP, and lets the user start, stop or open the GPS page.
	/// </summary>
	private void CaptionImage_Clicked(object sender, EventArgs e)
	{
		if (Ixrinex.GeoScout.Program.Gps.Status == ReceiverStatus.Off)
		{
			ApplicationHost.StartGps();
			return;
		}

		stateNotification = new Notification();
		stateNotification.Caption = StringResources.LookupString(-6711594);
		// Microsoft.WindowsCE.Forms.Notification gives InitialDuration in seconds, so the bubble
		// shows for 30 seconds.
		stateNotification.InitialDuration = 30;

		StringBuilder message = new StringBuilder();
		message.Append(StringResources.LookupString(-6711624));
		message.Append(StringResources.LookupString(-6711635));
		if (Ixrinex.GeoScout.Program.Gps.Status == ReceiverStatus.Off)
		{
			message.Append(StringResources.LookupString(-6711674));
			message.Append(StringResources.LookupString(-6711719));
		}
		else
		{
			message.Append(StringResources.LookupString(-6711778));
			// A DOP of 0 or less is left out of the text. A positive value is formatted together
			// with Gps.DOPStatus.
			if (Ixrinex.GeoScout.Program.Gps.DOP > 0)
			{
				message.Append(Ixrinex.GeoScout.Program.Gps.DOP.ToString(StringResources.LookupString(-6711311)) + StringResources.LookupString(-6711320) + Ixrinex.GeoScout.Program.Gps.DOPStatus + StringResources.LookupString(-6711324));
			}
			message.Append(StringResources.LookupString(-6711332));
			message.Append(StringResources.LookupString(-6711351));
		}
		message.Append(StringResources.LookupString(-6711412));
		message.Append(StringResources.LookupString(-6711482));
		message.Append(StringResources.LookupString(-6712065));
		stateNotification.Text = message.ToString();

		// The response string is compared with three keys, which start the GPS, stop it or open
		// the GPS page. Every response, matched or not, then hides the notification held in the
		// stateNotification field.
		stateNotification.ResponseSubmitted += new ResponseSubmittedEventHandler(delegate(object sender_, ResponseSubmittedEventArgs e_)
		{
			if (e_.Response == StringResources.LookupString(-6712101))
			{
				ApplicationHost.StartGps();
			}
			else if (e_.Response == StringResources.LookupString(-6712120))
			{
				Ixrinex.GeoScout.Program.Gps.Stop();
			}
			else if (e_.Response == StringResources.LookupString(-6712122))
			{
				Navigate(Function.Gps);
			}
			stateNotification.Visible = false;
		});
		stateNotification.Critical = false;
		stateNotification.Visible = true;
	}

	/// <summary>
	/// Runs once per start on the background thread. It turns the old latitude and longitude
	/// settings into a default favourite location, deletes the old keys, moves the old image and
	/// spoiler folders, and deletes a temp folder. Any exception that escapes the inner catches is
	/// logged, and every step after it is skipped.
	/// </summary>
	private void FetchData()
	{
		try
		{
			List<RecentCache> recentCaches = Settings.RecentCaches;
			if (FavouriteLocation.GetFavouriteLocations().Count == 0)
			{
				// Both values are parsed with Program.CultureInfo's number format. A value that
				// cannot be parsed throws to the outer catch, which skips all later steps.
				double latitude = double.Parse(Brarira.Framework.Program.GetSetting(StringResources.LookupString(-6711170), StringResources.LookupString(-6711197)), Ixrinex.GeoScout.Program.CultureInfo.NumberFormat);
				double longitude = double.Parse(Brarira.Framework.Program.GetSetting(StringResources.LookupString(-6711205), StringResources.LookupString(-6711197)), Ixrinex.GeoScout.Program.CultureInfo.NumberFormat);
				// Both coordinates must be nonzero. A saved position of latitude 0 and longitude
				// 10 is therefore not migrated, yet its keys are still deleted below.
				if (latitude != 0 && longitude != 0)
				{
					//Migrate from old version
					FavouriteLocation p = new FavouriteLocation();
					p.Position = new Position(latitude, longitude);
					p.Name = StringResources.LookupString(-6711217);
					p.IsDefault = true;
					p.Save();
				}
			}
			try
			{
				//Delete old data
				Brarira.Framework.Program.DeleteSetting(StringResources.LookupString(-6711170));
				Brarira.Framework.Program.DeleteSetting(StringResources.LookupString(-6711205));
				Settings.Save();
			}
			catch
			{
			}

			//moving images to the map folder
			if (Brarira.Framework.Program.GetSetting(StringResources.LookupString(-6711240), string.Empty) != string.Empty)
			{
				// The new ImagesFolder is the old path cut at the last index of a separator string
				// and combined with a subfolder name. If the separator is missing, LastIndexOf
				// returns -1 and Substring throws to the outer catch.
				string imgFolder = Brarira.Framework.Program.GetSetting(StringResources.LookupString(-6711240), string.Empty);
				Settings.ImagesFolder = Path.Combine(imgFolder.Substring(0, imgFolder.LastIndexOf(StringResources.LookupString(-6711256))), StringResources.LookupString(-6711264));
				string destFolder = Settings.MapFolder;
				// Directory.Move fails when the destination exists, so an empty destination is
				// deleted first. A destination that is not empty is kept, and the move then
				// throws, which is ignored.
				if (Directory.Exists(destFolder))
				{
					if (Directory.GetFiles(destFolder).Length == 0 && Directory.GetDirectories(destFolder).Length == 0)
					{
						try
						{
							Directory.Delete(destFolder);
						}
						catch
						{
						}
					}
				}
				try
				{
					Directory.Move(imgFolder, destFolder);
				}
				catch
				{
				}
				// The old key is removed even if the move failed, so the move is tried only once.
				Brarira.Framework.Program.DeleteSetting(StringResources.LookupString(-6711240));
				Settings.Save();
			}

			//moving spoilers
			if (Brarira.Framework.Program.GetSetting(StringResources.LookupString(-6711265), string.Empty) != string.Empty)
			{
				string spoilerFolder = Brarira.Framework.Program.GetSetting(StringResources.LookupString(-6711265), string.Empty);
				// Spoilers follow the same steps as images: delete an empty destination, try the
				// move, then drop the old key.
				string destFolder = Settings.SpoilerFolder;
				if (Directory.Exists(destFolder))
				{
					if (Directory.GetFiles(destFolder).Length == 0 && Directory.GetDirectories(destFolder).Length == 0)
					{
						try
						{
							Directory.Delete(destFolder);
						}
						catch
						{
						}
					}
				}
				try
				{
					Directory.Move(spoilerFolder, destFolder);
				}
				catch
				{
				}

				Brarira.Framework.Program.DeleteSetting(StringResources.LookupString(-6711265));
				Settings.Save();
			}

			//cleaning other files
			string tempFolder = Path.Combine(Brarira.Framework.Program.Location, StringResources.LookupString(-6711293));
			if (Directory.Exists(tempFolder))
			{
				try
				{
					Directory.Delete(tempFolder, true);
				}
				catch
				{
				}
			}
		}
		catch (Exception ex)
		{
			Brarira.Framework.Program.WriteLog(StringResources.LookupString(-6710798) + ex.Message);
		}
	}

	/// <summary>
	/// Passes the check straight to Program, which ShowPage also calls on every page switch.
	/// </summary>
	public override void VerifyRegistration()
	{
		Ixrinex.GeoScout.Program.VerifyRegistration();
	}

	/// <summary>
	/// Same as ShowPage with no parameter, so the cache and travel bug pages keep showing what they
	/// last loaded.
	/// </summary>
	public void Navigate(Function functionToDisplay)
	{
		this.ShowPage(functionToDisplay, null);
	}

	/// <summary>
	/// Clearing mnuMyCaches and setting CurrentControl to null comes first, so each case builds its
	/// own menu. A Function with no case here leaves CurrentControl null but still sets
	/// currentFunction.
	/// </summary>
	public void ShowPage(Function functionToDisplay, object param)
	{
		Cursor.Current = Cursors.WaitCursor;

		Ixrinex.GeoScout.Program.VerifyRegistration();

		mnuMyCaches.MenuItems.Clear();

		bool showMenu = true;
		this.CurrentControl = null;
		MenuItem addItem = null;
		switch (functionToDisplay)
		{
			case Function.CacheFilter:
			case Function.CacheList:
			case Function.CacheResults:
				if (searchControl == null)
				{
					searchControl = new CacheSearchPage();
				}

				addItem = new MenuItem();
				addItem.Text = StringResources.LookupString(-6710817);
				// The menu items are created anew on each call because Clear removed the old ones,
				// but they are bound to the same reused searchControl.
				addItem.Click += new EventHandler(searchControl.CheckAllItems);
				mnuMyCaches.MenuItems.Add(addItem);

				addItem = new MenuItem();
				addItem.Text = StringResources.LookupString(-6710834);
				addItem.Click += new EventHandler(searchControl.DownloadSelectedCaches);
				mnuMyCaches.MenuItems.Add(addItem);

				addItem = new MenuItem();
				addItem.Text = StringResources.LookupString(-6710872);
				addItem.Click += new EventHandler(searchControl.AssignCategoryToCaches);
				mnuMyCaches.MenuItems.Add(addItem);

				addItem = new MenuItem();
				addItem.Text = StringResources.LookupString(-6710899);
				addItem.Click += new EventHandler(searchControl.ExportCaches);
				mnuMyCaches.MenuItems.Add(addItem);

				addItem = new MenuItem();
				addItem.Text = StringResources.LookupString(-6710924);
				addItem.Click += new EventHandler(searchControl.DeleteCaches);
				mnuMyCaches.MenuItems.Add(addItem);

				addItem = new MenuItem();
				addItem.Text = StringResources.LookupString(-6710950);
				mnuMyCaches.MenuItems.Add(addItem);

				this.CurrentControl = searchControl;
				// SelectTab gets the requested function, so CacheFilter, CacheList and
				// CacheResults share one page and differ only in the tab shown.
				searchControl.SelectTab(functionToDisplay);
				break;
			case Function.CacheDetail:
				if (searchResultsControl == null)
				{
					searchResultsControl = new CachePage();
					// This subscription happens only once, when the page is created, so the page
					// is never subscribed twice.
					this.InputPanel.EnabledChanged += new EventHandler(searchResultsControl.ResizeTabLists);
				}
				addItem = new MenuItem();
				addItem.Text = StringResources.LookupString(-6710958);
				addItem.Click += new EventHandler(this.CmdSelectCache);
				mnuMyCaches.MenuItems.Add(addItem);

				addItem = new MenuItem();
				addItem.Text = StringResources.LookupString(-6710977);
				addItem.Checked = Settings.UseSuperZoom;
				// Flips Settings.UseSuperZoom and copies the new value to the item's checkmark.
				// The initial Checked value above is read again on each visit.
				addItem.Click += delegate(object sender, EventArgs e)
				{
					Settings.UseSuperZoom = !Settings.UseSuperZoom;
					((MenuItem)sender).Checked = Settings.UseSuperZoom;
				};
				mnuMyCaches.MenuItems.Add(addItem);

				addItem = new MenuItem();
				addItem.Text = StringResources.LookupString(-6711006);
				addItem.Click += new EventHandler(this.CmdPersonalNotes);
				mnuMyCaches.MenuItems.Add(addItem);

				addItem = new MenuItem();
				addItem.Text = StringResources.LookupString(-6711039);
				addItem.Click += delegate(object sender, EventArgs e)
				{
					// Uses the position of the cache in Program.Cache at click time, not the one
					// shown when the menu was built.
					this.ShowPosition(Ixrinex.GeoScout.Program.Cache.Position);
				};
				mnuMyCaches.MenuItems.Add(addItem);

				addItem = new MenuItem();
				addItem.Text = StringResources.LookupString(-6711576);
				addItem.Click += new EventHandler(this.CmdSelectFavouriteFunction);
				mnuMyCaches.MenuItems.Add(addItem);

				addItem = new MenuItem();
				addItem.Text = StringResources.LookupString(-6710950);
				mnuMyCaches.MenuItems.Add(addItem);

				// A passed cache is stored in Program.Cache before ShowCache runs, and ScrollTo
				// moves to its position. With null, the page is shown again without being
				// reloaded.
				if (param != null)
				{
					Ixrinex.GeoScout.Program.Cache = param as Cache;
					searchResultsControl.ShowCache();
					Ixrinex.GeoScout.Program.ScrollTo = Ixrinex.GeoScout.Program.Cache.Position;
				}
				this.CurrentControl = searchResultsControl;
				break;
			case Function.TravelBugList:
				// A new list page is created on every visit, and no field holds the old one.
				TravelBugListPage travelBugListPage = new TravelBugListPage();
				this.CurrentControl = travelBugListPage;

				break;
			case Function.TravelBugDetail:
				// Each visit makes a new travel bug page; the previous one is taken off
				// InputPanel.EnabledChanged so that the input panel neither keeps nor calls it.
				if (travelBugDetailForm != null)
					this.InputPanel.EnabledChanged -= new EventHandler(travelBugDetailForm.ResizeLogList);
				travelBugDetailForm = new TravelBugPage();
				this.InputPanel.EnabledChanged += new EventHandler(travelBugDetailForm.ResizeLogList);

				this.CurrentControl = travelBugDetailForm;
				// LoadTravelBug runs only when a parameter is given; otherwise the new page is
				// shown without a bug loaded.
				if (param != null)
				{
					travelBugDetailForm.LoadTravelBug(param as TravelBug);
				}
				break;
			case Function.Map:
				if (navigationControl == null)
				{
					// The map page is built once. Its RefreshMenuState stays attached to
					// mnuMyCaches.Popup for the form's lifetime, so it runs on every popup,
					// whatever page is shown.
					navigationControl = new MapPage();
					mnuMyCaches.Popup += new EventHandler(navigationControl.RefreshMenuState);
					try
					{
						// Centering on the home position can throw ApplicationException. The
						// message is shown as a warning, and the page is still used.
						navigationControl.CenterOnGeocode(new Geocode(Settings.HomePosition.Latitude, Settings.HomePosition.Longitude));
					}
					catch (ApplicationException ex)
					{
						MessageBox.Show(ex.Message, Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
					}
				}
				this.CurrentControl = navigationControl;
				// The map and GPS pages do not get the Edit submenu added below.
				showMenu = false;
				break;
			case Function.Gps:
				// A new GpsStatusPage is created on every visit.
				this.CurrentControl = new GpsStatusPage();
				showMenu = false;
				break;
			// Exit closes the form and returns before the input panel, the menu and
			// currentFunction are changed.
			case Function.Exit:
				this.Close();
				return;
		}

		// The input panel is hidden after every page switch.
		this.InputPanel.Enabled = false;

		if (showMenu)
		{
			// mnuEdit always comes after the page's own items. Because Clear removed it at the
			// start, it appears only once.
			mnuMyCaches.MenuItems.Add(mnuEdit);
		}

		currentFunction = functionToDisplay;

		Cursor.Current = Cursors.Default;
	}

	/// <summary>
	/// Requires searchResultsControl, so CacheDetail must have been shown at least once before this
	/// is called.
	/// </summary>
	public void ScrollToPosition(Position position)
	{
		searchResultsControl.NavigateTo(position);
		Ixrinex.GeoScout.Program.ScrollTo = position;
	}

	public void ShowPosition(Position position)
	{
		// Navigating to CacheFilter first creates searchControl when it is missing. The distance
		// position is then set, and the view switches to CacheResults, so the first call makes two
		// page switches.
		if (searchControl == null)
		{
			Navigate(Function.CacheFilter);
		}

		searchControl.SetDistancePosition(position);
		Navigate(Function.CacheResults);
	}

	/// <summary>
	/// On closing, the search and cache pages are disposed and the receiver is stopped and
	/// disposed. The null checks allow closing from the early-exit paths of the constructor.
	/// </summary>
	private void MapForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
	{
		if (searchControl != null)
		{
			searchControl.Dispose();
		}
		if (searchResultsControl != null)
		{
			searchResultsControl.Dispose();
		}
		if (Ixrinex.GeoScout.Program.Gps != null)
		{
			Ixrinex.GeoScout.Program.Gps.Stop();
			Ixrinex.GeoScout.Program.Gps.Dispose();
		}
	}

	private void MapForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
	{
		// KeyPreview is set in InitializeComponent, so the form sees keys first and passes them to
		// the current page.
		if (this.CurrentControl != null)
		{
			this.CurrentControl.KeyHandled(e);
		}
	}

	void GpsStarted(object sender, EventArgs e)
	{
		try
		{
			// Invoke runs the icon update on the form's thread. An ObjectDisposedException, raised
			// when the event comes after the form is gone, is ignored.
			this.Invoke(new EventHandler(UpdateGpsIcon));
		}
		catch (ObjectDisposedException)
		{ }
	}

	void GpsStopped(object sender, EventArgs e)
	{
		try
		{
			this.Invoke(new EventHandler(delegate(object sender_, EventArgs e_)
			{
				// Puts back the same image the constructor sets at startup.
				this.CaptionImage.Image = Brarira.Framework.CE.Program.GetResourceImage(StringResources.LookupString(-6710100));
			}));
		}
		catch (ObjectDisposedException) { }
	}

	public void OnGpsFix(object sender, NmeaEventArgs e)
	{
		try
		{
			// Every fix refreshes the icon, so it follows each change in DOP.
			this.Invoke(new EventHandler(UpdateGpsIcon));
		}
		catch (ObjectDisposedException) { }
	}

	/// <summary>
	/// With status OK, a DOP above 20 gets the same image as a status that is not OK. A DOP above 6
	/// and up to 20 gets the middle image, and 6 or less gets the third. For example, 7.5 gives the
	/// middle image, 20 gives the middle image, and 3 gives the third.
	/// </summary>
	public void UpdateGpsIcon(object sender, EventArgs e)
	{
		if (Ixrinex.GeoScout.Program.Gps.Status == ReceiverStatus.OK)
		{
			if (Ixrinex.GeoScout.Program.Gps.DOP > 20)
				this.CaptionImage.Image = Brarira.Framework.CE.Program.GetResourceImage(StringResources.LookupString(-6712140));
			else if (Ixrinex.GeoScout.Program.Gps.DOP > 6)
				this.CaptionImage.Image = Brarira.Framework.CE.Program.GetResourceImage(StringResources.LookupString(-6712161));
			else
				this.CaptionImage.Image = Brarira.Framework.CE.Program.GetResourceImage(StringResources.LookupString(-6712186));
		}
		else
		{
			this.CaptionImage.Image = Brarira.Framework.CE.Program.GetResourceImage(StringResources.LookupString(-6712140));
		}
	}

	private void CmdSelectFunction(object sender, System.EventArgs e)
	{
		// The menu form is created once and reused, so it keeps its state between openings.
		if (mainMenu == null)
		{
			mainMenu = new MainMenuForm();
		}

		if (mainMenu.ShowMenu() == DialogResult.Cancel)
		{
			return;
		}

		switch(mainMenu.GetSelectedFunction())
		{
			case Function.CacheImport:
				Cursor.Current = Cursors.WaitCursor;
				CacheImportForm cachesArchiveDialog = new CacheImportForm();
				try
				{
					// A cancelled import returns inside the try, and finally still disposes the
					// dialog. If the dialog returns a cache, that cache is opened; otherwise the
					// cache list is shown.
					if (cachesArchiveDialog.ShowForm() == DialogResult.Cancel)
					{
						return;
					}
					if (cachesArchiveDialog.GetCache() != null)
					{
						ShowPage(Function.CacheDetail, cachesArchiveDialog.GetCache());
					}
					else
					{
						this.Navigate(Function.CacheList);
					}
				}
				finally
				{
					if (cachesArchiveDialog != null) cachesArchiveDialog.Dispose();	
				}
				break;
			case Function.CacheRecent:
				try
				{
					// If the chosen recent cache is no longer found, the main menu is shown again.
					ShowPage(Function.CacheDetail, new Cache(mainMenu.GetSelectedCacheId()));
				}
				catch (DataNotFoundException)
				{
					Navigate(Function.Select);
				}
				break;
			case Function.Settings:
				Cursor.Current = Cursors.WaitCursor;
				// navigationControl is null until the map page has been shown. When the settings
				// dialog returns Retry, the main form closes.
				SettingsForm settingsForm = new SettingsForm(navigationControl);
				try
				{
					if (settingsForm.ShowDialog() == DialogResult.Retry)
					{
						this.Close();
					}
					else
					{
						this.InputPanel.Enabled = false;
					}
				}
				finally
				{
					if (settingsForm != null) settingsForm.Dispose();	
				}
				break;
			default:
				Navigate(mainMenu.GetSelectedFunction());
				break;
		}
	}

	private void cmdCopy_Click(object sender, System.EventArgs e)
	{
		// Copy and Paste work on whatever page is current, through the framework clipboard.
		Brarira.Framework.Clipboard.Copy(this.CurrentControl);
	}

	private void cmdPaste_Click(object sender, System.EventArgs e)
	{
		Brarira.Framework.Clipboard.Paste(this.CurrentControl);
	}

	private void CmdSelectCache(object sender, System.EventArgs e)
	{
		// Adds a waypoint on the cache page, which must already exist; the menu item that calls
		// this is created only in the CacheDetail case.
		searchResultsControl.AddWaypoint();
	}

	private void CmdPersonalNotes(object sender, System.EventArgs e)
	{
		// The confirmation text depends on the current IsMine value. OK flips IsMine on
		// Program.Cache and saves it, and Cancel changes nothing.
		string message = StringResources.LookupString(-6712223);
		if (Ixrinex.GeoScout.Program.Cache.IsMine)
		{
			message += StringResources.LookupString(-6712280);
		}
		else
		{
			message += StringResources.LookupString(-6712272);
		}
		message += StringResources.LookupString(-6712284);
		if (MessageBox.Show(message, Brarira.Framework.CE.Program.Title, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Cancel)
		{
			return;
		}
		Ixrinex.GeoScout.Program.Cache.IsMine = !Ixrinex.GeoScout.Program.Cache.IsMine;
		Ixrinex.GeoScout.Program.Cache.Save();
	}

	private void CmdSelectFavouriteFunction(object sender, System.EventArgs e)
	{
		using (CacheImportForm favouriteLocationDialog = new CacheImportForm())
		{
			// Opens the import form for the current cache's position. Any result other than Cancel
			// repaints the form, and the using block disposes the dialog either way.
			if (favouriteLocationDialog.ShowForPosition(Ixrinex.GeoScout.Program.Cache.Position) != DialogResult.Cancel)
			{
				this.Refresh();
			}
		}
	}

	protected override void Dispose(bool disposing)
	{
		// tileLoader is disposed only on an explicit Dispose, not during finalization.
		if (disposing && tileLoader != null)
		{
			tileLoader.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Builds the starting menu: mnuFunction opens the main menu, and mnuMyCaches holds only
	/// mnuEdit with Copy and Paste until ShowPage refills it. It also sets 96 DPI autoscaling,
	/// KeyPreview, the client size and the Closing and KeyDown handlers.
	/// </summary>
	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
		this.mnuFunction = new MenuItem();
		this.mnuMyCaches = new MenuItem();
		this.mnuEdit = new MenuItem();
		this.mnuCopy = new MenuItem();
		this.mnuPaste = new MenuItem();
		this.SuspendLayout();
		this.mnuMain.MenuItems.Add(this.mnuFunction);
		this.mnuMain.MenuItems.Add(this.mnuMyCaches);
		this.mnuFunction.Text = StringResources.LookupString(-6711821);
		this.mnuFunction.Click += new EventHandler(this.CmdSelectFunction);
		this.mnuMyCaches.MenuItems.Add(this.mnuEdit);
		this.mnuMyCaches.Text = StringResources.LookupString(-6711828);
		this.mnuEdit.Text = StringResources.LookupString(-6711847);
		this.mnuEdit.MenuItems.Add(this.mnuCopy);
		this.mnuEdit.MenuItems.Add(this.mnuPaste);
		this.mnuCopy.Text = StringResources.LookupString(-6711854);
		this.mnuCopy.Click += new EventHandler(this.cmdCopy_Click);
		this.mnuPaste.Text = StringResources.LookupString(-6711857);
		this.mnuPaste.Click += new EventHandler(this.cmdPaste_Click);
		this.AutoScaleDimensions = new SizeF(96F, 96F);
		this.AutoScaleMode = AutoScaleMode.Dpi;
		this.KeyPreview = true;
		this.ClientSize = new Size(243, 323);
		this.Icon = (Icon)resources.GetObject(StringResources.LookupString(-6711877));
		this.Name = StringResources.LookupString(-6711894);
		this.Text = StringResources.LookupString(-6711897);
		this.ResumeLayout(false);
		this.Closing += new System.ComponentModel.CancelEventHandler(this.MapForm_Closing);
		this.KeyDown += new KeyEventHandler(this.MapForm_KeyDown);
	}
}
