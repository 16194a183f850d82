/*
 * Runs the settings dialog: it loads the stored options into the controls, lets the user edit
 * cache categories and favourite locations, and writes everything back when the form closes.
 * SettingsForm_Load first fills each combo box with fixed choices and scans the registry for
 * serial ports. It then copies values from Settings and Program into the controls, with
 * _Initialising set so that check-box handlers do not move focus or prompt the user. The category
 * and favourite tabs act on records at once and rebuild their list views, keeping the selected
 * record Id in a field. Closing and the Save menu both call SaveOptions, which validates one tab
 * after another, shows the first failing tab and keeps the form open. Only when every check passes
 * does it store the values, switch the map session or database if needed and set DialogResult.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using Microsoft.WindowsCE.Forms;
using Ixrinex.GeoScout;
using Ixrinex.Gps;

public sealed class SettingsForm : Form
{
	/// <summary>
	/// Map page passed to the constructor. It may be null; SaveOptions tests it before asking it to
	/// change map session.
	/// </summary>
	private MapPage _Map = null;
	/// <summary>
	/// True only while SettingsForm_Load copies settings into controls. Setting Checked there
	/// raises the CheckStateChanged handlers, which read this flag so they neither focus a text box
	/// nor ask for the disclaimer confirmation.
	/// </summary>
	private bool _Initialising = false;
	/// <summary>
	/// Id of the selected category, taken from the list item's Tag, or -1 when nothing is selected.
	/// The add button also sets -1 before EditCategory builds a CacheCategory from it.
	/// </summary>
	private int _SelectedCategoryId = -1;
	/// <summary>
	/// Id of the selected favourite location, kept the same way as _SelectedCategoryId and passed
	/// to the FavouriteLocation constructor in EditFavourite and in delete.
	/// </summary>
	private int _SelectedFavouriteId = -1;

	#region Constructor

	public SettingsForm(MapPage map)
	{
		InitializeComponent();
		this._Map = map;
	}

	#endregion
	
	#region Events & Methods

	/// <summary>
	/// The order matters here: every combo box must have its items before the "Set values" block
	/// assigns SelectedValue, because selection is made by matching an item's integer value.
	/// </summary>
	private void SettingsForm_Load(object sender, EventArgs e)
	{
		_Initialising = true;

		// Each ComboItem pairs an integer value with display text. This first entry uses 0 next to
		// the Function members, and SaveOptions casts whatever value is selected back to Function.
		cmbFunction.Items.Add(new Brarira.Windows.Forms.ComboItem(0, StringResources2.GetResourceString20()));
		cmbFunction.Items.Add(new Brarira.Windows.Forms.ComboItem((int)Function.CacheRecent, StringResources2.GetResourceString04()));
		cmbFunction.Items.Add(new Brarira.Windows.Forms.ComboItem((int)Function.CacheFilter, StringResources2.GetResourceString05()));
		cmbFunction.Items.Add(new Brarira.Windows.Forms.ComboItem((int)Function.Gps, StringResources2.GetResourceString13()));
		cmbFunction.Items.Add(new Brarira.Windows.Forms.ComboItem((int)Function.TravelBugList, StringResources2.GetResourceString24()));
		cmbFunction.Items.Add(new Brarira.Windows.Forms.ComboItem((int)Function.CacheList, StringResources2.GetResourceString14()));
		cmbFunction.Items.Add(new Brarira.Windows.Forms.ComboItem((int)Function.Map, StringResources2.GetResourceString11()));

		lvCategories.Font = new Font(StringResources.LookupString(-6709507), 7F, FontStyle.Regular);
		lvCategories.Columns.Add(new Brarira.Windows.Forms.ColumnHeader(StringResources.LookupString(-6696695), 200, HorizontalAlignment.Left));
		ShowCategories();

		lvFavourites.Font = new Font(StringResources.LookupString(-6709507), 7F, FontStyle.Regular);
		lvFavourites.Columns.Add(new Brarira.Windows.Forms.ColumnHeader(StringResources.LookupString(-6714043), 100, HorizontalAlignment.Left));
		lvFavourites.Columns.Add(new Brarira.Windows.Forms.ColumnHeader(StringResources.LookupString(-6704095), 200, HorizontalAlignment.Left));
		ShowFavourites();

		// The registry scan runs only in combo mode. Registry.OpenSubKey returns null for a
		// missing key, so the call on it throws, and any such failure is caught below.
		if (!Settings.GpsComPortShowTextbox)
		{
			try
			{
				//Get  serial port list
				string[] serialPorts = Registry.LocalMachine.OpenSubKey(StringResources.LookupString(-6697220)).GetSubKeyNames();

				// For each port subkey, the device name is cut at a separator, the port number is
				// read (default 0), and only devices whose upper-cased name equals a fixed prefix
				// are listed. The entry text is that prefix, the number, a separator and the
				// description.
				for (int i = 0; i < serialPorts.Length; i ++)
				{
					//Get device name
					RegistryKey serialPortKey = Registry.LocalMachine.OpenSubKey(StringResources.LookupString(-6697246) + serialPorts[i]);
					String deviceName = serialPortKey.GetValue(StringResources.LookupString(-6703006), String.Empty).ToString();
					// Everything from the first separator on is dropped, so a device name carrying
					// a suffix is compared by the part before it only.
					Int32 pos = deviceName.IndexOf(StringResources.LookupString(-6697269));
					if (pos != -1)
					{
						deviceName = deviceName.Substring(0, pos);
					}

					//Get port no
					Int32 comPort = (Int32) serialPortKey.GetValue(StringResources.LookupString(-6697277), 0);
					
					//Add to listbox
					if (deviceName.ToUpper() == StringResources.LookupString(-6697281))
					{
						// The description falls back to the subkey name and is trimmed at the same
						// separator as the device name.
						String portDesc = serialPortKey.GetValue(StringResources.LookupString(-6697303), serialPorts[i]).ToString();
						pos = portDesc.IndexOf(StringResources.LookupString(-6697269));
						if (pos != -1)
						{
							portDesc = portDesc.Substring(0, pos);
						}
						cmbComPort.Items.Add(new Brarira.Windows.Forms.ComboItem(comPort, StringResources.LookupString(-6697281) + comPort.ToString() + StringResources.LookupString(-6713342) + portDesc));
					}

					//Close subkey
					serialPortKey.Close();
				}
			}
			catch
			{
				// This is written to the persistent setting, so later openings of the form also
				// skip the scan and go straight to the numeric text box.
				Settings.GpsComPortShowTextbox = true;
			}
		}

		// Tested after the try block so that a scan failure and a setting already stored as true
		// both end in the same text-box layout.
		if (Settings.GpsComPortShowTextbox)
		{
			//Show text box
			imgChangeCom.Visible = false;
			txtComPort.Visible = true;
			cmbComPort.Visible = false;
		}

		// The item value is the raw baud number. That lets Settings.GpsBaudRate and the
		// auto-detected rate select an entry directly.
		cmbGpsBaudRate.Items.Add(new Brarira.Windows.Forms.ComboItem(2400, StringResources.LookupString(-6697318)));
		cmbGpsBaudRate.Items.Add(new Brarira.Windows.Forms.ComboItem(4800, StringResources.LookupString(-6697321)));
		cmbGpsBaudRate.Items.Add(new Brarira.Windows.Forms.ComboItem(9600, StringResources.LookupString(-6697344)));
		cmbGpsBaudRate.Items.Add(new Brarira.Windows.Forms.ComboItem(19200, StringResources.LookupString(-6697347)));
		cmbGpsBaudRate.Items.Add(new Brarira.Windows.Forms.ComboItem(38400, StringResources.LookupString(-6697367)));
		cmbGpsBaudRate.Items.Add(new Brarira.Windows.Forms.ComboItem(57600, StringResources.LookupString(-6697371)));
		cmbGpsBaudRate.Items.Add(new Brarira.Windows.Forms.ComboItem(115200, StringResources.LookupString(-6697391)));

		cmbMapSessionType.Items.Add(new Brarira.Windows.Forms.ComboItem((int)MapSessionType.VirtualEarthMapSession, StringResources.LookupString(-6712427)));
		cmbMapSessionType.Items.Add(new Brarira.Windows.Forms.ComboItem((int)MapSessionType.VirtualEarthSatelliteSession, StringResources.LookupString(-6712451)));
		cmbMapSessionType.Items.Add(new Brarira.Windows.Forms.ComboItem((int)MapSessionType.VirtualEarthHybridSession, StringResources.LookupString(-6712485)));
		cmbMapSessionType.Items.Add(new Brarira.Windows.Forms.ComboItem((int)MapSessionType.GoogleMapSession, StringResources.LookupString(-6712508)));
		cmbMapSessionType.Items.Add(new Brarira.Windows.Forms.ComboItem((int)MapSessionType.GoogleSatelliteSession, StringResources.LookupString(-6712531)));
		cmbMapSessionType.Items.Add(new Brarira.Windows.Forms.ComboItem((int)MapSessionType.GoogleTerrainSession, StringResources.LookupString(-6712568)));
		cmbMapSessionType.Items.Add(new Brarira.Windows.Forms.ComboItem((int)MapSessionType.OpenStreetMapSession, StringResources.LookupString(-6713099)));
		cmbMapSessionType.Items.Add(new Brarira.Windows.Forms.ComboItem((int)MapSessionType.CustomMapSession, StringResources.LookupString(-6712844)));

		// Only two tile counts are offered, 9 and 25. A stored count other than these matches no
		// item.
		cmbMapTileCount.Items.Add(new Brarira.Windows.Forms.ComboItem(9, StringResources.LookupString(-6697396)));
		cmbMapTileCount.Items.Add(new Brarira.Windows.Forms.ComboItem(25, StringResources.LookupString(-6697411)));

		//Set values
		cmbFunction.SelectedValue = (int)Settings.StartupFunction;
		txtDatabase.Text = Settings.DatabaseFile;
		txtImagesFolder.Text = Settings.ImagesFolder;
		// Each radio button is paired with one DistanceUnit. SaveOptions uses the same pairs in
		// reverse, so both places must change together. A stored unit that matches none leaves all
		// four unchecked, and saving then keeps the old unit.
		rdoM.Checked = Settings.DistanceUnits == DistanceUnit.MilesYards;
		rdoMetres.Checked = Settings.DistanceUnits == DistanceUnit.MilesFeet;
		rdoFeet.Checked = Settings.DistanceUnits == DistanceUnit.NauticalMiles;
		rdoKm.Checked = Settings.DistanceUnits == DistanceUnit.Kilometres;
		chkMulti.Checked = Settings.InitialiseMultiToNotStarted;
		chkMapCache.Checked = Settings.UseCacheFinalWaypoint;
		chkNoDisclaimer.Checked = Settings.NoDisclaimer;
		chkShortTabs.Checked = Settings.ShortTabs;
		// A FilterLimit of 0 means no limit, so the box stays unchecked and the text empty.
		// Checking it here fires chkLimit_CheckStateChanged, which enables the text box but does
		// not focus it while _Initialising is true.
		chkLimit.Checked = (Settings.FilterLimit > 0);
		if (chkLimit.Checked) txtLimit.NumericValue = Settings.FilterLimit;
		string UnitsLongText = string.Empty;
		string UnitsShortText = string.Empty;
		// Chooses the unit words for the two notify captions. NauticalMiles has no case, so both
		// words stay empty and the captions read prefix plus suffix.
		switch (Settings.DistanceUnits)
		{
			case DistanceUnit.Kilometres:
				UnitsLongText = StringResources.LookupString(-6710064);
				UnitsShortText = StringResources.LookupString(-6713917);
				break;
			case DistanceUnit.MilesFeet:
				UnitsLongText = StringResources.LookupString(-6710017);
				UnitsShortText = StringResources.LookupString(-6713931);
				break;
			case DistanceUnit.MilesYards:
				UnitsLongText = StringResources.LookupString(-6710017);
				UnitsShortText = StringResources.LookupString(-6713925);
				break;
		}
		chkNotifyListDistance.Text = StringResources.LookupString(-6697428) + UnitsLongText + StringResources.LookupString(-6711324);
		chkNotifyDetailsDistance.Text = StringResources.LookupString(-6697455) + UnitsShortText + StringResources.LookupString(-6711324);

		// Uses the same 0-means-off rule as FilterLimit, and likewise for the details distance
		// below.
		chkNotifyListDistance.Checked = (Settings.NotifyListDistance > 0);
		if (chkNotifyListDistance.Checked) txtNotifyListDistance.NumericValue = Settings.NotifyListDistance;

		chkNotifyDetailsDistance.Checked = (Settings.NotifyDetailsDistance > 0);
		if (chkNotifyDetailsDistance.Checked) txtNotifyDetailsDistance.NumericValue = Settings.NotifyDetailsDistance;
		
		// In text-box mode a stored port of -1 leaves the box at its designer default. In combo
		// mode the stored number is matched against the scanned items.
		if (Settings.GpsComPortShowTextbox)
		{
			if (Settings.GpsComPort != -1) txtComPort.NumericValue = Settings.GpsComPort;
		}
		else
		{
			cmbComPort.SelectedValue = Settings.GpsComPort;
		}

		cmbGpsBaudRate.SelectedValue = Settings.GpsBaudRate;

		//Can only be checked if the Bluetooth driver file is found
		chkBluetooth.Enabled = File.Exists(StringResources.LookupString(-6697465));
		chkBluetooth.Checked = Settings.GpsIsBluetooth && (chkBluetooth.Enabled);

		chkGpsAutostart.Checked = Settings.GpsAutostart;
		chkSystemTime.Checked = Settings.GpsUseSystemTime;
		// Emulation and NMEA writing are read from Program, not Settings, so they reflect the
		// running program's state, and SaveOptions writes them back there.
		chkEmulation.Checked = Program.GpsIsEmulation;
		chkWriteNmeaFile.Checked = Program.GpsWriteNmeaFile;
		txtUsername.Text = Settings.Username;
		txtPassword.Text = Settings.Password;
		txtWebTimeout.NumericValue = Settings.WebTimeout;
		// Counts of 0 or less leave the text boxes at their defaults rather than showing 0, which
		// is below their minimum of 1.
		if (Settings.MaxLogCount > 0) txtPastLogsCount.NumericValue = Settings.MaxLogCount;
		if (Settings.MaxTBLogCount > 0) txtTBLogsCount.NumericValue = Settings.MaxTBLogCount;

		chkNoAdvertising.Checked = Settings.NoAdvertising;
		// The advertising option keeps its stored value but can be changed only when the program
		// is registered.
		chkNoAdvertising.Enabled = Brarira.Framework.CE.Program.IsRegistered;

		cmbMapSessionType.SelectedValue = Settings.MapSessionType;
		txtMapCustomUrl.Text = Settings.MapCustomUrl;
		cmbMapTileCount.SelectedValue = Settings.MapTileCount;
		chkNeverDeleteMapTiles.Checked = Settings.NeverDeleteMapTiles;

		pnlTrackColor.BackColor = Settings.TrackColor;
		pnlColor1.BackColor = Settings.PositionColor1;
		pnlColor2.BackColor = Settings.PositionColor2;
		pnlColor3.BackColor = Settings.PositionColor3;
		pnlCurrentColor.BackColor = Settings.CurrentColor;
		pnlCurrentBackColor.BackColor = Settings.CurrentBackColor;
		pnlWaypointColor.BackColor = Settings.WaypointColor;
		pnlWaypointBackColor.BackColor = Settings.WaypointBackColor;
		pnlFoundColor.BackColor = Settings.FoundColor;
		pnlFoundBackColor.BackColor = Settings.FoundBackColor;
		pnlRemainingColor.BackColor = Settings.RemainingColor;
		pnlRemainingBackColor.BackColor = Settings.RemainingBackColor;

		rdoDecimal.Checked = Settings.PositionFormat == PositionFormat.DecimalDegrees;
		rdoMixedDecimal.Checked = Settings.PositionFormat == PositionFormat.DegreesDecimalMinutes;
		rdoDMS.Checked = Settings.PositionFormat == PositionFormat.DegreesMinutesSeconds;

		// Cleared only after every control is set, so later user changes do focus text boxes and
		// prompt.
		_Initialising = false;

		// Cursor.Current is global to the application, so the load leaves it at the default
		// whatever it was on entry.
		Cursor.Current = Cursors.Default;
	}

	/// <summary>
	/// Every attempt to close runs the full validate-and-save. A failed validation cancels the
	/// close, so this form offers no path that discards edits.
	/// </summary>
	private void SettingsForm_Closing(object sender, CancelEventArgs e)
	{
		if (SaveOptions() == false)
			e.Cancel = true;
	}

	/// <summary>
	/// The browser opens at Settings.MapFolder, not at the current text. Only a non-cancel result
	/// replaces txtImagesFolder.
	/// </summary>
	private void btnBrowseExport_Click(object sender, EventArgs e)
	{
		using(Brarira.Windows.Forms.FolderBrowserDialog folderBrowserDialog = new Brarira.Windows.Forms.FolderBrowserDialog())
		{
			folderBrowserDialog.SelectedPath = Settings.MapFolder;
			if (folderBrowserDialog.ShowDialog() != DialogResult.Cancel)
			{
				txtImagesFolder.Text = folderBrowserDialog.SelectedPath;
			}
			folderBrowserDialog.Dispose();
		}
	}

	/// <summary>
	/// The dialog opens in the directory of the path currently typed, and a cancel leaves the text
	/// untouched.
	/// </summary>
	private void btnBrowseDatabase_Click(object sender, EventArgs e)
	{
		using(OpenFileDialog openDatabaseDialog = new OpenFileDialog())
		{
			openDatabaseDialog.Filter = StringResources.LookupString(-6696992);
			openDatabaseDialog.FilterIndex = 1;
			openDatabaseDialog.InitialDirectory = System.IO.Path.GetDirectoryName(this.txtDatabase.Text);
			if (openDatabaseDialog.ShowDialog() == DialogResult.Cancel) return;
			txtDatabase.Text = openDatabaseDialog.FileName;
		}
	}

	/// <summary>
	/// The same pattern is used for each option check box. Enabled follows Checked; focus moves
	/// only on a user action; unchecking empties the text, so SaveOptions reads an empty box for a
	/// disabled option.
	/// </summary>
	private void chkLimit_CheckStateChanged(object sender, EventArgs e)
	{
		txtLimit.Enabled = chkLimit.Checked;
		if (chkLimit.Checked && !_Initialising)
		{
			txtLimit.Focus();
		}
		else if (!chkLimit.Checked)
		{
			txtLimit.Text = string.Empty;
		}
	}

	/// <summary>
	/// Tag holds the boxed int Id set in ShowCategories, so the cast must stay (int). With nothing
	/// selected, -1 is restored and edit and delete are disabled.
	/// </summary>
	private void lvCategories_SelectedIndexChanged(object sender, EventArgs e)
	{
		if (lvCategories.SelectedIndices.Count == 0)
		{
			_SelectedCategoryId = -1;
			imgEditCategory.Enabled = false;
			imgDeleteCategory.Enabled = false;
		}
		else
		{
			_SelectedCategoryId = (int) lvCategories.Items[lvCategories.SelectedIndices[0]].Tag;
			imgEditCategory.Enabled = true;
			imgDeleteCategory.Enabled = true;
		}
	}

	/// <summary>
	/// Resets the Id first so that EditCategory builds its CacheCategory from -1 instead of the
	/// last selected row.
	/// </summary>
	private void imgAddCategory_Click(object sender, EventArgs e)
	{
		_SelectedCategoryId = -1;
		EditCategory();
	}

	private void imgEditCategory_Click(object sender, EventArgs e)
	{
		EditCategory();
	}

	/// <summary>
	/// Deletes the record for the current Id and rebuilds the list. Any exception from Delete is
	/// shown as a warning, and the list is left as it was.
	/// </summary>
	private void imgDeleteCategory_Click(object sender, EventArgs e)
	{
		CacheCategory category = new CacheCategory(_SelectedCategoryId);
		try
		{
			category.Delete();
			ShowCategories();
		}
		catch (Exception ex)
		{
			MessageBox.Show(ex.Message, Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
		}
	}

	/// <summary>
	/// Rebuilds the list from CacheCategory.GetCacheCategorys. Clearing the items drops the
	/// selection, so edit and delete are disabled first to match. BeginUpdate and EndUpdate bracket
	/// the refill so the list redraws once.
	/// </summary>
	private void ShowCategories()
	{
		imgEditCategory.Enabled = false;
		imgDeleteCategory.Enabled = false;
		lvCategories.BeginUpdate();
		lvCategories.Items.Clear();

		foreach (CacheCategory cacheCategory in CacheCategory.GetCacheCategorys())
		{
			ListViewItem listViewItem = new ListViewItem(cacheCategory.Description);
			listViewItem.Tag = cacheCategory.Id;
			lvCategories.Items.Add(listViewItem);
		}
		lvCategories.EndUpdate();
	}

	/// <summary>
	/// The prompt is prefilled with the record's current description. Cancel or a text that trims
	/// to empty returns without saving. Otherwise the trimmed text is saved and the list rebuilt,
	/// with the wait cursor restored in finally even if Save throws.
	/// </summary>
	private void EditCategory()
	{
		CacheCategory category = new CacheCategory(_SelectedCategoryId);
		using (InputDialog addGroup = new InputDialog())
		{
			if (addGroup.Prompt(StringResources.LookupString(-6701562), category.Description) == DialogResult.Cancel) return;
			if (addGroup.GetTrimmedText() == string.Empty) return;

			try
			{
				Cursor.Current = Cursors.WaitCursor;

				category.Description = addGroup.GetTrimmedText();
				category.Save();
				ShowCategories();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}
	}

	/// <summary>
	/// Mirrors lvCategories_SelectedIndexChanged for favourites, reading the Id set as the Tag in
	/// ShowFavourites.
	/// </summary>
	private void lvFavourites_SelectedIndexChanged(object sender, EventArgs e)
	{
		if (lvFavourites.SelectedIndices.Count == 0)
		{
			_SelectedFavouriteId = -1;
			imgEditFavourite.Enabled = false;
			imgDeleteFavourite.Enabled = false;
		}
		else
		{
			_SelectedFavouriteId = (int) lvFavourites.Items[lvFavourites.SelectedIndices[0]].Tag;
			imgEditFavourite.Enabled = true;
			imgDeleteFavourite.Enabled = true;
		}
	}

	/// <summary>
	/// Resets the Id to -1 before EditFavourite, as for categories.
	/// </summary>
	private void imgAddFavourite_Click(object sender, EventArgs e)
	{
		_SelectedFavouriteId = -1;
		EditFavourite();
	}

	private void imgEditFavourite_Click(object sender, EventArgs e)
	{
		EditFavourite();
	}

	/// <summary>
	/// Deletes the favourite with the current Id. Errors are shown as a warning and the list is not
	/// rebuilt.
	/// </summary>
	private void imgDeleteFavourite_Click(object sender, EventArgs e)
	{
		FavouriteLocation location = new FavouriteLocation(_SelectedFavouriteId);
		try
		{
			location.Delete();
			ShowFavourites();
		}
		catch (Exception ex)
		{
			MessageBox.Show(ex.Message, Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
		}
	}

	/// <summary>
	/// Each row shows the name, then the position's ToString text in the second column, with the Id
	/// in Tag. Edit and delete are disabled because the refill clears the selection.
	/// </summary>
	private void ShowFavourites()
	{
		imgEditFavourite.Enabled = false;
		imgDeleteFavourite.Enabled = false;
		lvFavourites.BeginUpdate();
		lvFavourites.Items.Clear();

		foreach (FavouriteLocation favouriteLocation in FavouriteLocation.GetFavouriteLocations())
		{
			ListViewItem listViewItem = new ListViewItem(favouriteLocation.Name);
			listViewItem.SubItems.Add(favouriteLocation.Position.ToString());
			listViewItem.Tag = favouriteLocation.Id;
			lvFavourites.Items.Add(listViewItem);
		}
		lvFavourites.EndUpdate();
	}

	/// <summary>
	/// The dialog receives the FavouriteLocation object itself. This method calls no Save; after a
	/// non-cancel result it only rebuilds the list under a wait cursor.
	/// </summary>
	private void EditFavourite()
	{
		FavouriteLocation location = new FavouriteLocation(_SelectedFavouriteId);
		using (FavouriteLocationDialog addLocation = new FavouriteLocationDialog())
		{
			if (addLocation.ShowDialog(location) == DialogResult.Cancel) return;

			try
			{
				Cursor.Current = Cursors.WaitCursor;
				ShowFavourites();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}
	}

	/// <summary>
	/// Auto-detection runs only while the receiver status is Off; otherwise the user gets a
	/// warning. On success the found port and baud rate go into the controls and are reported in a
	/// message. An ActionCancelledException from AutoDetect is swallowed with no message.
	/// </summary>
	private void pbCheckCom_Click(object sender, EventArgs e)
	{
		if (((IGps)Program.Gps).Status != ReceiverStatus.Off)
		{
			MessageBox.Show(StringResources2.GetResourceString29(), Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
			return;
		}

		try
		{
			if (Program.Gps.AutoDetect())
			{
				if (!Settings.GpsComPortShowTextbox)
				{
					cmbComPort.SelectedValue = ((IGps)Program.Gps).CommPort;
					// After assigning a port number that no scanned item carries, SelectedValue
					// reads -1. The form then switches to the text box for good so the detected
					// number can still be shown and saved.
					if ((int)cmbComPort.SelectedValue == -1)
					{
						//Port number does not exist - show text box
						Settings.GpsComPortShowTextbox = true;
						imgChangeCom.Visible = false;
						txtComPort.Visible = true;
						cmbComPort.Visible = false;
					}
				}
				// The text box gets the port in both modes, so it already holds the value if the
				// combo has just been replaced.
				txtComPort.NumericValue = ((IGps)Program.Gps).CommPort;
				cmbGpsBaudRate.SelectedValue = ((IGps)Program.Gps).BaudRate;
				MessageBox.Show(string.Format(StringResources2.GetResourceString27(), ((IGps)Program.Gps).CommPort.ToString(), ((IGps)Program.Gps).BaudRate.ToString()), Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
			}
			else
			{
				MessageBox.Show(StringResources2.GetResourceString30(), Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
			}
		}
		catch (Brarira.Framework.ActionCancelledException)
		{ }
	}

	/// <summary>
	/// Switches from the port list to free entry after an OK/Cancel confirmation. The switch is
	/// stored in Settings, the chosen port is copied as text, and nothing in this form switches
	/// back to the combo.
	/// </summary>
	private void imgSwapComPortContent_Click(object sender, EventArgs e)
	{
		if (MessageBox.Show(StringResources.LookupString(-6697032), Brarira.Framework.CE.Program.Title, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Cancel) return;
		//Show text box
		Settings.GpsComPortShowTextbox = true;
		
		//Copy values
		if (cmbComPort.SelectedIndex != -1) txtComPort.Text = cmbComPort.SelectedValue.ToString();
		
		//Swap
		imgChangeCom.Visible = false;
		txtComPort.Visible = true;
		cmbComPort.Visible = false;
	}

	/// <summary>
	/// When the selected entry's text contains a marker string, the Bluetooth box is ticked. It is
	/// never unticked here.
	/// </summary>
	private void cmbComPort_SelectedIndexChanged(object sender, EventArgs e)
	{
		if (cmbComPort.SelectedIndex != -1)
		{
			if (cmbComPort.SelectedText.IndexOf(StringResources.LookupString(-6697779)) != -1)
			{
				chkBluetooth.Checked = true;
			}
		}
	}

	/// <summary>
	/// The custom URL becomes mandatory only while no session type is selected (value -1); any
	/// selected type makes it optional again.
	/// </summary>
	private void cmbMapSessionType_SelectedIndexChanged(object sender, EventArgs e)
	{
		if (cmbMapSessionType.SelectedValue != -1)
		{
			txtMapCustomUrl.IsMandatory = false;
		}
		else
		{
			txtMapCustomUrl.IsMandatory = true;
		}
	}

	/// <summary>
	/// One handler serves every colour panel, using sender to know which panel to recolour.
	/// Cancelling the picker keeps the old colour.
	/// </summary>
	private void pnlColor_Click(object sender, EventArgs e)
	{
		Brarira.Framework.Forms.ColorPanel colorPanel = (Brarira.Framework.Forms.ColorPanel)sender;
		using (Brarira.Framework.Forms.ColorPicker colorPicker = new Brarira.Framework.Forms.ColorPicker())
		{
			if (colorPicker.ShowDialog() == DialogResult.Cancel) return;
			colorPanel.BackColor = colorPicker.Color;
		}
	}

	private void chkNotifyListDistance_CheckStateChanged(object sender, EventArgs e)
	{
		txtNotifyListDistance.Enabled = chkNotifyListDistance.Checked;
		if (chkNotifyListDistance.Checked && !_Initialising)
		{
			txtNotifyListDistance.Focus();
		}
		else if (!chkNotifyListDistance.Checked)
		{
			txtNotifyListDistance.Text = string.Empty;
		}
	}

	private void chkNotifyDetailsDistance_CheckStateChanged(object sender, EventArgs e)
	{
		txtNotifyDetailsDistance.Enabled = chkNotifyDetailsDistance.Checked;
		if (chkNotifyDetailsDistance.Checked && !_Initialising)
		{
			txtNotifyDetailsDistance.Focus();
		}
		else if (!chkNotifyDetailsDistance.Checked)
		{
			txtNotifyDetailsDistance.Text = string.Empty;
		}
	}

	/// <summary>
	/// Confirmation is asked only when the user ticks the box, not during load. Cancel unticks it,
	/// which re-enters this handler with Checked false and so asks nothing.
	/// </summary>
	private void chkNoDisclaimer_CheckStateChanged(object sender, EventArgs e)
	{
		if (!_Initialising && chkNoDisclaimer.Checked && MessageBox.Show(StringResources2.GetResourceString26(), Brarira.Framework.CE.Program.Title, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Cancel)
		{
			chkNoDisclaimer.Checked = false;
		}
	}
	#region Menu
	/// <summary>
	/// Copy and paste act on the tab page currently shown, through the framework Clipboard helper.
	/// </summary>
	private void miCopy_Click(object sender, EventArgs e)
	{
		Brarira.Framework.Clipboard.Copy(tabOptions.TabPages[tabOptions.SelectedIndex]);
	}

	private void miPaste_Click(object sender, EventArgs e)
	{
		Brarira.Framework.Clipboard.Paste(tabOptions.TabPages[tabOptions.SelectedIndex]);
	}

	/// <summary>
	/// The return value is ignored. On failure SaveOptions has already selected the tab and shown
	/// its own message.
	/// </summary>
	private void miSave_Click(object sender, EventArgs e)
	{
		SaveOptions();
	}

	#endregion
	/// <summary>
	/// Checks run tab by tab: 0 general, 1 list, 2 GPS, 3 web, 4 map. Each failure selects its tab
	/// and returns false before any setting is written, so a failed save changes nothing. After all
	/// checks pass, every control is copied to Settings or Program, and DialogResult is set to OK,
	/// or to Retry when swapping the database fails.
	/// </summary>
	private bool SaveOptions()
	{
		try
		{
			// Validate throws ValidationException for an empty mandatory or out-of-range field,
			// and its message is shown as is. The later try blocks use the same pattern.
			cmbFunction.Validate();
		}
		catch (Brarira.Windows.Forms.ValidationException ex)
		{
			tabOptions.SelectedIndex = 0;
			MessageBox.Show(ex.Message, Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
			return false;
		}

		// The database file and the images folder are checked against the file system, not just
		// for non-empty text.
		if (!File.Exists(txtDatabase.Text))
		{
			tabOptions.SelectedIndex = 0;
			txtDatabase.Focus();
			MessageBox.Show(StringResources.LookupString(-6697788), Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
			return false;
		}

		if (!Directory.Exists(txtImagesFolder.Text))
		{
			tabOptions.SelectedIndex = 0;
			txtImagesFolder.Focus();
			MessageBox.Show(StringResources.LookupString(-6697829), Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
			return false;
		}

		try
		{
			txtLimit.Validate();
			txtNotifyListDistance.Validate();
			txtNotifyDetailsDistance.Validate();
		}
		catch (Brarira.Windows.Forms.ValidationException ex)
		{
			tabOptions.SelectedIndex = 1;
			MessageBox.Show(ex.Message, Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
			return false;
		}

		// Emulation and writing an NMEA file cannot be enabled together.
		if (chkEmulation.Checked && chkWriteNmeaFile.Checked)
		{
			tabOptions.SelectedIndex = 2;
			MessageBox.Show(StringResources.LookupString(-6697858), Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
			return false;
		}

		try
		{
			txtWebTimeout.Validate();
			txtPastLogsCount.Validate();
			txtTBLogsCount.Validate();
		}
		catch (Brarira.Windows.Forms.ValidationException ex)
		{
			tabOptions.SelectedIndex = 3;
			MessageBox.Show(ex.Message, Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
			return false;
		}

		// A missing user name or password needs an explicit Yes. The default button is No, which
		// returns to the web tab with focus on the user name.
		if (txtUsername.Text == string.Empty || txtPassword.Text == string.Empty)
		{
			if (MessageBox.Show(StringResources.LookupString(-6697930), Brarira.Framework.CE.Program.Title, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No)
			{
				tabOptions.SelectedIndex = 3;
				txtUsername.Focus();
				return false;
			}
		}

		try
		{
			cmbMapSessionType.Validate();
			txtMapCustomUrl.Validate();
			cmbMapTileCount.Validate();
		}
		catch (Brarira.Windows.Forms.ValidationException ex)
		{
			tabOptions.SelectedIndex = 4;
			MessageBox.Show(ex.Message, Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
			return false;
		}

		// The URL is tried as a format string with three sample arguments. A placeholder such as
		// {3} or a lone brace makes string.Format throw FormatException, which fails the save; {0}
		// to {2} pass.
		if (!string.IsNullOrEmpty(txtMapCustomUrl.Text))
		{
			try
			{
				string.Format(txtMapCustomUrl.Text, StringResources.LookupString(-6713483), StringResources.LookupString(-6713497), StringResources.LookupString(-6697585));
			}
			catch
			{
				tabOptions.SelectedIndex = 4;
				MessageBox.Show(StringResources.LookupString(-6697593), Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				return false;
			}
		}

		// Compared case-insensitively, and before DatabaseFile is overwritten below. Only a real
		// path change triggers the swap at the end.
		bool replaceDatabase = Settings.DatabaseFile.ToLower() != txtDatabase.Text.ToLower();

		Settings.StartupFunction = (Function)cmbFunction.SelectedValue;
		Settings.DatabaseFile = txtDatabase.Text;
		Settings.ImagesFolder = txtImagesFolder.Text;
		
		if 		(rdoM.Checked) 		Settings.DistanceUnits = DistanceUnit.MilesYards;
		else if (rdoMetres.Checked) 	Settings.DistanceUnits = DistanceUnit.MilesFeet;
		else if (rdoFeet.Checked) 	Settings.DistanceUnits = DistanceUnit.NauticalMiles;
		else if (rdoKm.Checked) 		Settings.DistanceUnits = DistanceUnit.Kilometres;

		Settings.InitialiseMultiToNotStarted = chkMulti.Checked;
		Settings.UseCacheFinalWaypoint = chkMapCache.Checked;
		Settings.NoDisclaimer = chkNoDisclaimer.Checked;
		Settings.ShortTabs = chkShortTabs.Checked;
		Settings.FilterLimit = (int)txtLimit.NumericValue;
		// NumericValue is cast to int before widening back to double, so any fraction is dropped:
		// 12.7 would be stored as 12.
		Settings.NotifyListDistance = (double) (int)txtNotifyListDistance.NumericValue;
		Settings.NotifyDetailsDistance = (double) (int)txtNotifyDetailsDistance.NumericValue;
		
		// In text mode an empty box stores -1, the same no-port value SettingsForm_Load treats as
		// unset.
		if (Settings.GpsComPortShowTextbox)
		{
			if (txtComPort.Text == string.Empty)
			{
				Settings.GpsComPort = -1;
			}
			else
			{
				Settings.GpsComPort = (int)txtComPort.NumericValue;
			}
		}
		else
		{
			Settings.GpsComPort = (int)cmbComPort.SelectedValue;
		}
		Settings.GpsBaudRate = (int)cmbGpsBaudRate.SelectedValue;
		Settings.GpsAutostart = chkGpsAutostart.Checked;
		Settings.GpsIsBluetooth = chkBluetooth.Checked;
		Settings.GpsUseSystemTime = chkSystemTime.Checked;
		Program.GpsIsEmulation = chkEmulation.Checked;
		Program.GpsWriteNmeaFile = chkWriteNmeaFile.Checked;
		// The credentials are compared before the new values are stored. Any change drops the
		// saved session cookies.
		if (Settings.Username != txtUsername.Text || Settings.Password != txtPassword.Text)
		{
			//Username or password changed
			Program.SessionCookies = null;
		}
		Settings.Username = txtUsername.Text;
		Settings.Password = txtPassword.Text;
		Settings.WebTimeout = (int)txtWebTimeout.NumericValue;
		Settings.MaxLogCount = (int)txtPastLogsCount.NumericValue;
		Settings.MaxTBLogCount = (int)txtTBLogsCount.NumericValue;
		Settings.NoAdvertising = chkNoAdvertising.Checked;
		Settings.MapCustomUrl = txtMapCustomUrl.Text;
		// The map is switched only when the type really changes. Enum.ToObject turns the stored
		// int back into MapSessionType for the call.
		if (Settings.MapSessionType != (int)cmbMapSessionType.SelectedValue) 
		{
			Settings.MapSessionType = (int)cmbMapSessionType.SelectedValue;

			//Change map session type
			if (_Map != null) _Map.SwitchMapSession((MapSessionType)System.Enum.ToObject(typeof(MapSessionType), Settings.MapSessionType));
		}
		Settings.NeverDeleteMapTiles = chkNeverDeleteMapTiles.Checked;
		Settings.MapTileCount = (int)cmbMapTileCount.SelectedValue;

		Settings.TrackColor = pnlTrackColor.BackColor;
		Settings.PositionColor1 = pnlColor1.BackColor;
		Settings.PositionColor2 = pnlColor2.BackColor;
		Settings.PositionColor3 = pnlColor3.BackColor;
		Settings.CurrentColor = pnlCurrentColor.BackColor;
		Settings.CurrentBackColor = pnlCurrentBackColor.BackColor;
		Settings.WaypointColor = pnlWaypointColor.BackColor;
		Settings.WaypointBackColor = pnlWaypointBackColor.BackColor;
		Settings.FoundColor = pnlFoundColor.BackColor;
		Settings.FoundBackColor = pnlFoundBackColor.BackColor;
		Settings.RemainingColor = pnlRemainingColor.BackColor;
		Settings.RemainingBackColor = pnlRemainingBackColor.BackColor;

		if (rdoDecimal.Checked) Settings.PositionFormat = PositionFormat.DecimalDegrees;
		else if (rdoMixedDecimal.Checked) Settings.PositionFormat = PositionFormat.DegreesDecimalMinutes;
		else if (rdoDMS.Checked) Settings.PositionFormat = PositionFormat.DegreesMinutesSeconds;

		// Hiding the input panel also raises inputPanel_EnabledChanged, which removes the bottom
		// spacer.
		inputPanel.Enabled = false;
		// A swap failure is reported and DialogResult set to Retry, yet true is still returned, so
		// the Closing handler does not cancel. The settings above have already been stored.
		if (replaceDatabase)
		{
			try
			{
				Program.SwapDatabase();
				DialogResult = DialogResult.OK;
			}
			catch (Exception error)
			{
				MessageBox.Show(StringResources.LookupString(-6697658) + error.Message + StringResources.LookupString(-6697719), Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
				DialogResult = DialogResult.Retry;
			}
		}
		else
		{
			DialogResult = DialogResult.OK;
		}

		return true;
	}

	/// <summary>
	/// The spacer panel is docked at the bottom and copies the input panel's visibility and bounds,
	/// so the tab control above it shrinks instead of being covered. Any exception here is ignored.
	/// </summary>
	private void inputPanel_EnabledChanged(object sender, EventArgs e)
	{
		try
		{
			pnlInputPanelHeight.Visible = inputPanel.Enabled;
			pnlInputPanelHeight.Bounds = inputPanel.Bounds;
		}
		catch 
		{}
	}
	#endregion

	/// <summary>
	/// components holds the input panel, so it is disposed here before the base form.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	#region Windows Form Designer generated code

	/// <summary>
	/// The tab control's page order set in InitializeComponent fixes the SelectedIndex numbers used
	/// in SaveOptions.
	/// </summary>
	private IContainer components;
	private TabControl tabOptions;
	private TabPage tabGeneral;
	private TabPage tabGps;
	private TabPage tabMap;
	private Label lblFunction;
	private Brarira.Windows.Forms.ComboBox cmbFunction;
	private PictureBox imgChangeCom;
	private CheckBox chkBluetooth;
	private CheckBox chkSystemTime;
	private CheckBox chkWriteNmeaFile;
	private CheckBox chkEmulation;
	private Label lblComPort;
	private Brarira.Windows.Forms.ComboBox cmbComPort;
	private Brarira.Windows.Forms.TextBox txtComPort;
	private TabPage tabFavourites;
	private Brarira.Windows.Forms.GroupBox grpDistanceUnits;
	private RadioButton rdoKm;
	private RadioButton rdoFeet;
	private RadioButton rdoM;
	private Brarira.Windows.Forms.GroupBox grpPositionFormat;
	private RadioButton rdoDMS;
	private RadioButton rdoMixedDecimal;
	private RadioButton rdoDecimal;
	private CheckBox chkNoDisclaimer;
	private MainMenu mainMenu;
	private Brarira.Windows.Forms.TextBox txtPassword;
	private Label lblPassword;
	private Brarira.Windows.Forms.TextBox txtUsername;
	private Label lblUsername;
	private Button btnBrowseExport;
	private Brarira.Windows.Forms.TextBox txtImagesFolder;
	private Label lblImagesFolder;
	private Brarira.Windows.Forms.ComboBox cmbGpsBaudRate;
	private Label lblBaudRate;
	private Label lblMapTileCount;
	private Brarira.Windows.Forms.ComboBox cmbMapTileCount;
	private InputPanel inputPanel;
	private Panel pnlInputPanelHeight;
	private Brarira.Windows.Forms.GroupBox grpColors;
	private Brarira.Framework.Forms.ColorPanel pnlColor1;
	private Label lblPositionColor;
	private Brarira.Framework.Forms.ColorPanel pnlTrackColor;
	private Label lblTrackColor;
	private Brarira.Framework.Forms.ColorPanel pnlFoundColor;
	private Label lblFoundColor;
	private Brarira.Framework.Forms.ColorPanel pnlWaypointColor;
	private Label lblWaypointColor;
	private Brarira.Framework.Forms.ColorPanel pnlCurrentColor;
	private Label lblCurrentColor;
	private Brarira.Framework.Forms.ColorPanel pnlColor3;
	private Brarira.Framework.Forms.ColorPanel pnlColor2;
	private Brarira.Framework.Forms.ColorPanel pnlRemainingColor;
	private Label lblRemainingColor;
	private TabPage tabWeb;
	private Brarira.Windows.Forms.TextBox txtWebTimeout;
	private Label lblWebTimeout;
	private Button btnCheckCom;
	private CheckBox chkShortTabs;
	private Button btnBrowseDatabase;
	private Brarira.Windows.Forms.TextBox txtDatabase;
	private Label lblDatabase;
	private CheckBox chkGpsAutostart;
	private TabPage tabCategories;
	private Panel pnlCategoryButtons;
	private Brarira.Windows.Forms.ListView lvCategories;
	private Brarira.Windows.Forms.ActionButton imgAddCategory;
	private Brarira.Windows.Forms.ActionButton imgEditCategory;
	private Brarira.Windows.Forms.ActionButton imgDeleteCategory;
	private RadioButton rdoMetres;
	private Brarira.Windows.Forms.ListView lvFavourites;
	private Panel pnlFavouriteButtons;
	private Brarira.Windows.Forms.ActionButton imgAddFavourite;
	private Brarira.Windows.Forms.ActionButton imgEditFavourite;
	private Brarira.Windows.Forms.ActionButton imgDeleteFavourite;
	private Label lblFavourites;
	private CheckBox chkLimit;
	private Brarira.Windows.Forms.TextBox txtLimit;
	private TabPage tabList;
	private Brarira.Windows.Forms.TextBox txtNotifyListDistance;
	private CheckBox chkNotifyListDistance;
	private Brarira.Windows.Forms.GroupBox grpNotify;
	private Brarira.Windows.Forms.TextBox txtNotifyDetailsDistance;
	private CheckBox chkNotifyDetailsDistance;
	private Label lblMapSessionType;
	private Brarira.Windows.Forms.ComboBox cmbMapSessionType;
	private Brarira.Windows.Forms.GroupBox grpLogs;
	private Brarira.Windows.Forms.TextBox txtTBLogsCount;
	private Label lblTBLogsCount;
	private Brarira.Windows.Forms.TextBox txtPastLogsCount;
	private Label lblPastLogsCount;
	private Brarira.Framework.Forms.ColorPanel pnlRemainingBackColor;
	private Brarira.Framework.Forms.ColorPanel pnlFoundBackColor;
	private Brarira.Framework.Forms.ColorPanel pnlWaypointBackColor;
	private Brarira.Framework.Forms.ColorPanel pnlCurrentBackColor;
	private Label lblBackColor;
	private MenuItem miEdit;
	private MenuItem miCopy;
	private MenuItem miPaste;
	private CheckBox chkMapCache;
	private CheckBox chkMulti;
	private CheckBox chkNoAdvertising;
	private CheckBox chkNeverDeleteMapTiles;
	private Brarira.Windows.Forms.TextBox txtMapCustomUrl;
	private Label lblMapCustomUrl;
	private MenuItem miSave;

	/// <summary>
	/// Creates and lays out every control and wires each event handler used above. It sets the
	/// starting states the load code relies on: the numeric port box hidden, edit and delete
	/// buttons disabled, and option text boxes disabled until their check box is ticked. Numeric
	/// limits are set here too: port 0 to 99, web timeout 1 to 90, and counts and distances 1 to
	/// 9999.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new Container();
		ComponentResourceManager resources = new ComponentResourceManager(typeof(SettingsForm));
		this.tabOptions = new TabControl();
		this.tabGeneral = new TabPage();
		this.chkMapCache = new CheckBox();
		this.chkMulti = new CheckBox();
		this.btnBrowseDatabase = new Button();
		this.txtDatabase = new Brarira.Windows.Forms.TextBox();
		this.lblDatabase = new Label();
		this.chkShortTabs = new CheckBox();
		this.lblFunction = new Label();
		this.cmbFunction = new Brarira.Windows.Forms.ComboBox();
		this.btnBrowseExport = new Button();
		this.txtImagesFolder = new Brarira.Windows.Forms.TextBox();
		this.lblImagesFolder = new Label();
		this.chkNoDisclaimer = new CheckBox();
		this.grpDistanceUnits = new Brarira.Windows.Forms.GroupBox();
		this.rdoMetres = new RadioButton();
		this.rdoKm = new RadioButton();
		this.rdoFeet = new RadioButton();
		this.rdoM = new RadioButton();
		this.tabList = new TabPage();
		this.grpNotify = new Brarira.Windows.Forms.GroupBox();
		this.txtNotifyDetailsDistance = new Brarira.Windows.Forms.TextBox();
		this.chkNotifyDetailsDistance = new CheckBox();
		this.txtNotifyListDistance = new Brarira.Windows.Forms.TextBox();
		this.chkNotifyListDistance = new CheckBox();
		this.txtLimit = new Brarira.Windows.Forms.TextBox();
		this.chkLimit = new CheckBox();
		this.tabGps = new TabPage();
		this.chkGpsAutostart = new CheckBox();
		this.btnCheckCom = new Button();
		this.cmbGpsBaudRate = new Brarira.Windows.Forms.ComboBox();
		this.lblBaudRate = new Label();
		this.imgChangeCom = new PictureBox();
		this.chkBluetooth = new CheckBox();
		this.chkSystemTime = new CheckBox();
		this.chkWriteNmeaFile = new CheckBox();
		this.chkEmulation = new CheckBox();
		this.lblComPort = new Label();
		this.cmbComPort = new Brarira.Windows.Forms.ComboBox();
		this.txtComPort = new Brarira.Windows.Forms.TextBox();
		this.tabWeb = new TabPage();
		this.chkNoAdvertising = new CheckBox();
		this.grpLogs = new Brarira.Windows.Forms.GroupBox();
		this.txtTBLogsCount = new Brarira.Windows.Forms.TextBox();
		this.lblTBLogsCount = new Label();
		this.txtPastLogsCount = new Brarira.Windows.Forms.TextBox();
		this.lblPastLogsCount = new Label();
		this.txtPassword = new Brarira.Windows.Forms.TextBox();
		this.lblPassword = new Label();
		this.txtUsername = new Brarira.Windows.Forms.TextBox();
		this.lblUsername = new Label();
		this.txtWebTimeout = new Brarira.Windows.Forms.TextBox();
		this.lblWebTimeout = new Label();
		this.tabMap = new TabPage();
		this.txtMapCustomUrl = new Brarira.Windows.Forms.TextBox();
		this.lblMapCustomUrl = new Label();
		this.chkNeverDeleteMapTiles = new CheckBox();
		this.lblMapSessionType = new Label();
		this.cmbMapSessionType = new Brarira.Windows.Forms.ComboBox();
		this.grpColors = new Brarira.Windows.Forms.GroupBox();
		this.lblBackColor = new Label();
		this.pnlRemainingBackColor = new Brarira.Framework.Forms.ColorPanel();
		this.pnlFoundBackColor = new Brarira.Framework.Forms.ColorPanel();
		this.pnlWaypointBackColor = new Brarira.Framework.Forms.ColorPanel();
		this.pnlCurrentBackColor = new Brarira.Framework.Forms.ColorPanel();
		this.pnlRemainingColor = new Brarira.Framework.Forms.ColorPanel();
		this.lblRemainingColor = new Label();
		this.pnlFoundColor = new Brarira.Framework.Forms.ColorPanel();
		this.lblFoundColor = new Label();
		this.pnlWaypointColor = new Brarira.Framework.Forms.ColorPanel();
		this.lblWaypointColor = new Label();
		this.pnlCurrentColor = new Brarira.Framework.Forms.ColorPanel();
		this.lblCurrentColor = new Label();
		this.pnlColor3 = new Brarira.Framework.Forms.ColorPanel();
		this.pnlColor2 = new Brarira.Framework.Forms.ColorPanel();
		this.pnlColor1 = new Brarira.Framework.Forms.ColorPanel();
		this.lblPositionColor = new Label();
		this.pnlTrackColor = new Brarira.Framework.Forms.ColorPanel();
		this.lblTrackColor = new Label();
		this.lblMapTileCount = new Label();
		this.cmbMapTileCount = new Brarira.Windows.Forms.ComboBox();
		this.tabFavourites = new TabPage();
		this.lblFavourites = new Label();
		this.pnlFavouriteButtons = new Panel();
		this.imgAddFavourite = new Brarira.Windows.Forms.ActionButton();
		this.imgEditFavourite = new Brarira.Windows.Forms.ActionButton();
		this.imgDeleteFavourite = new Brarira.Windows.Forms.ActionButton();
		this.lvFavourites = new Brarira.Windows.Forms.ListView();
		this.grpPositionFormat = new Brarira.Windows.Forms.GroupBox();
		this.rdoDMS = new RadioButton();
		this.rdoMixedDecimal = new RadioButton();
		this.rdoDecimal = new RadioButton();
		this.tabCategories = new TabPage();
		this.pnlCategoryButtons = new Panel();
		this.imgAddCategory = new Brarira.Windows.Forms.ActionButton();
		this.imgEditCategory = new Brarira.Windows.Forms.ActionButton();
		this.imgDeleteCategory = new Brarira.Windows.Forms.ActionButton();
		this.lvCategories = new Brarira.Windows.Forms.ListView();
		this.mainMenu = new MainMenu();
		this.miEdit = new MenuItem();
		this.miCopy = new MenuItem();
		this.miPaste = new MenuItem();
		this.miSave = new MenuItem();
		this.inputPanel = new InputPanel(this.components);
		this.pnlInputPanelHeight = new Panel();
		this.tabOptions.SuspendLayout();
		this.tabGeneral.SuspendLayout();
		this.grpDistanceUnits.SuspendLayout();
		this.tabList.SuspendLayout();
		this.grpNotify.SuspendLayout();
		this.tabGps.SuspendLayout();
		this.tabWeb.SuspendLayout();
		this.grpLogs.SuspendLayout();
		this.tabMap.SuspendLayout();
		this.grpColors.SuspendLayout();
		this.tabFavourites.SuspendLayout();
		this.pnlFavouriteButtons.SuspendLayout();
		this.grpPositionFormat.SuspendLayout();
		this.tabCategories.SuspendLayout();
		this.pnlCategoryButtons.SuspendLayout();
		this.SuspendLayout();
		// 
		// tabOptions
		// 
		this.tabOptions.Controls.Add(this.tabGeneral);
		this.tabOptions.Controls.Add(this.tabList);
		this.tabOptions.Controls.Add(this.tabGps);
		this.tabOptions.Controls.Add(this.tabWeb);
		this.tabOptions.Controls.Add(this.tabMap);
		this.tabOptions.Controls.Add(this.tabFavourites);
		this.tabOptions.Controls.Add(this.tabCategories);
		this.tabOptions.Dock = DockStyle.Fill;
		this.tabOptions.Location = new Point(0, 0);
		this.tabOptions.Name = StringResources.LookupString(-6716743);
		this.tabOptions.SelectedIndex = 0;
		this.tabOptions.Size = new Size(240, 268);
		this.tabOptions.TabIndex = 0;
		// 
		// tabGeneral
		// 
		this.tabGeneral.AutoScroll = true;
		this.tabGeneral.BackColor = Color.White;
		this.tabGeneral.Controls.Add(this.chkMapCache);
		this.tabGeneral.Controls.Add(this.chkMulti);
		this.tabGeneral.Controls.Add(this.btnBrowseDatabase);
		this.tabGeneral.Controls.Add(this.txtDatabase);
		this.tabGeneral.Controls.Add(this.lblDatabase);
		this.tabGeneral.Controls.Add(this.chkShortTabs);
		this.tabGeneral.Controls.Add(this.lblFunction);
		this.tabGeneral.Controls.Add(this.cmbFunction);
		this.tabGeneral.Controls.Add(this.btnBrowseExport);
		this.tabGeneral.Controls.Add(this.txtImagesFolder);
		this.tabGeneral.Controls.Add(this.lblImagesFolder);
		this.tabGeneral.Controls.Add(this.chkNoDisclaimer);
		this.tabGeneral.Controls.Add(this.grpDistanceUnits);
		this.tabGeneral.Location = new Point(0, 0);
		this.tabGeneral.Name = StringResources.LookupString(-6698278);
		this.tabGeneral.Size = new Size(240, 245);
		this.tabGeneral.Text = StringResources.LookupString(-6698291);
		// 
		// chkMapCache
		// 
		this.chkMapCache.BackColor = Color.White;
		this.chkMapCache.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.chkMapCache.Location = new Point(4, 184);
		this.chkMapCache.Name = StringResources.LookupString(-6698309);
		this.chkMapCache.Size = new Size(196, 20);
		this.chkMapCache.TabIndex = 7;
		this.chkMapCache.Text = StringResources.LookupString(-6698344);
		// 
		// chkMulti
		// 
		this.chkMulti.BackColor = Color.White;
		this.chkMulti.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.chkMulti.Location = new Point(4, 164);
		this.chkMulti.Name = StringResources.LookupString(-6698370);
		this.chkMulti.Size = new Size(196, 20);
		this.chkMulti.TabIndex = 6;
		this.chkMulti.Text = StringResources.LookupString(-6698411);
		// 
		// btnBrowseDatabase
		// 
		this.btnBrowseDatabase.Location = new Point(200, 30);
		this.btnBrowseDatabase.Name = StringResources.LookupString(-6698451);
		this.btnBrowseDatabase.Size = new Size(20, 19);
		this.btnBrowseDatabase.TabIndex = 2;
		this.btnBrowseDatabase.Text = StringResources.LookupString(-6698477);
		this.btnBrowseDatabase.Click += new EventHandler(this.btnBrowseDatabase_Click);
		// 
		// txtDatabase
		// 
		this.txtDatabase.Caption = StringResources.LookupString(-6698483);
		this.txtDatabase.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Normal;
		this.txtDatabase.DecimalPlaces = 0;
		this.txtDatabase.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.txtDatabase.IsMandatory = true;
		this.txtDatabase.Location = new Point(80, 30);
		this.txtDatabase.MaxNumericValue = 999999999D;
		this.txtDatabase.MinNumericValue = -999999999D;
		this.txtDatabase.Name = StringResources.LookupString(-6697999);
		this.txtDatabase.NumericValue = 0D;
		this.txtDatabase.Size = new Size(120, 19);
		this.txtDatabase.Style = Brarira.Windows.Forms.TextBoxStyle.Text;
		this.txtDatabase.TabIndex = 1;
		// 
		// lblDatabase
		// 
		this.lblDatabase.BackColor = Color.White;
		this.lblDatabase.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.lblDatabase.Location = new Point(4, 34);
		this.lblDatabase.Name = StringResources.LookupString(-6698009);
		this.lblDatabase.Size = new Size(82, 16);
		this.lblDatabase.Text = StringResources.LookupString(-6698035);
		// 
		// chkShortTabs
		// 
		this.chkShortTabs.BackColor = Color.White;
		this.chkShortTabs.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.chkShortTabs.Location = new Point(4, 224);
		this.chkShortTabs.Name = StringResources.LookupString(-6698064);
		this.chkShortTabs.Size = new Size(196, 20);
		this.chkShortTabs.TabIndex = 9;
		this.chkShortTabs.Text = StringResources.LookupString(-6698075);
		// 
		// lblFunction
		// 
		this.lblFunction.BackColor = Color.White;
		this.lblFunction.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.lblFunction.Location = new Point(4, 8);
		this.lblFunction.Name = StringResources.LookupString(-6698092);
		this.lblFunction.Size = new Size(60, 16);
		this.lblFunction.Text = StringResources.LookupString(-6698105);
		// 
		// cmbFunction
		// 
		this.cmbFunction.Caption = StringResources.LookupString(-6698124);
		this.cmbFunction.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.cmbFunction.IsMandatory = true;
		this.cmbFunction.Location = new Point(80, 4);
		this.cmbFunction.Name = StringResources.LookupString(-6698149);
		this.cmbFunction.ReadOnly = false;
		this.cmbFunction.SelectedValue = -1;
		this.cmbFunction.Size = new Size(140, 20);
		this.cmbFunction.TabIndex = 0;
		// 
		// btnBrowseExport
		// 
		this.btnBrowseExport.Location = new Point(200, 54);
		this.btnBrowseExport.Name = StringResources.LookupString(-6698166);
		this.btnBrowseExport.Size = new Size(20, 19);
		this.btnBrowseExport.TabIndex = 4;
		this.btnBrowseExport.Text = StringResources.LookupString(-6698477);
		this.btnBrowseExport.Click += new EventHandler(this.btnBrowseExport_Click);
		// 
		// txtImagesFolder
		// 
		this.txtImagesFolder.Caption = StringResources.LookupString(-6698192);
		this.txtImagesFolder.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Normal;
		this.txtImagesFolder.DecimalPlaces = 0;
		this.txtImagesFolder.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.txtImagesFolder.IsMandatory = true;
		this.txtImagesFolder.Location = new Point(80, 54);
		this.txtImagesFolder.MaxNumericValue = 999999999D;
		this.txtImagesFolder.MinNumericValue = -999999999D;
		this.txtImagesFolder.Name = StringResources.LookupString(-6698204);
		this.txtImagesFolder.NumericValue = 0D;
		this.txtImagesFolder.Size = new Size(120, 19);
		this.txtImagesFolder.Style = Brarira.Windows.Forms.TextBoxStyle.Text;
		this.txtImagesFolder.TabIndex = 3;
		// 
		// lblImagesFolder
		// 
		this.lblImagesFolder.BackColor = Color.White;
		this.lblImagesFolder.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.lblImagesFolder.Location = new Point(4, 58);
		this.lblImagesFolder.Name = StringResources.LookupString(-6698230);
		this.lblImagesFolder.Size = new Size(72, 16);
		this.lblImagesFolder.Text = StringResources.LookupString(-6698768);
		// 
		// chkNoDisclaimer
		// 
		this.chkNoDisclaimer.BackColor = Color.White;
		this.chkNoDisclaimer.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.chkNoDisclaimer.Location = new Point(4, 204);
		this.chkNoDisclaimer.Name = StringResources.LookupString(-6698777);
		this.chkNoDisclaimer.Size = new Size(196, 20);
		this.chkNoDisclaimer.TabIndex = 8;
		this.chkNoDisclaimer.Text = StringResources.LookupString(-6698803);
		this.chkNoDisclaimer.CheckStateChanged += new EventHandler(this.chkNoDisclaimer_CheckStateChanged);
		// 
		// grpDistanceUnits
		// 
		this.grpDistanceUnits.Controls.Add(this.rdoMetres);
		this.grpDistanceUnits.Controls.Add(this.rdoKm);
		this.grpDistanceUnits.Controls.Add(this.rdoFeet);
		this.grpDistanceUnits.Controls.Add(this.rdoM);
		this.grpDistanceUnits.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.grpDistanceUnits.Location = new Point(4, 80);
		this.grpDistanceUnits.Name = StringResources.LookupString(-6698846);
		this.grpDistanceUnits.Size = new Size(216, 80);
		this.grpDistanceUnits.TabIndex = 5;
		this.grpDistanceUnits.TabStop = false;
		this.grpDistanceUnits.Text = StringResources.LookupString(-6698858);
		// 
		// rdoMetres
		// 
		this.rdoMetres.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.rdoMetres.Location = new Point(109, 16);
		this.rdoMetres.Name = StringResources.LookupString(-6698883);
		this.rdoMetres.Size = new Size(103, 17);
		this.rdoMetres.TabIndex = 1;
		this.rdoMetres.Text = StringResources.LookupString(-6698906);
		// 
		// rdoKm
		// 
		this.rdoKm.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.rdoKm.Location = new Point(8, 56);
		this.rdoKm.Name = StringResources.LookupString(-6698933);
		this.rdoKm.Size = new Size(136, 17);
		this.rdoKm.TabIndex = 3;
		this.rdoKm.Text = StringResources.LookupString(-6698967);
		// 
		// rdoFeet
		// 
		this.rdoFeet.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.rdoFeet.Location = new Point(8, 36);
		this.rdoFeet.Name = StringResources.LookupString(-6698980);
		this.rdoFeet.Size = new Size(136, 17);
		this.rdoFeet.TabIndex = 2;
		this.rdoFeet.Text = StringResources.LookupString(-6698503);
		// 
		// rdoM
		// 
		this.rdoM.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.rdoM.Location = new Point(8, 16);
		this.rdoM.Name = StringResources.LookupString(-6698525);
		this.rdoM.Size = new Size(95, 17);
		this.rdoM.TabIndex = 0;
		this.rdoM.Text = StringResources.LookupString(-6698545);
		// 
		// tabList
		// 
		this.tabList.AutoScroll = true;
		this.tabList.BackColor = Color.White;
		this.tabList.Controls.Add(this.grpNotify);
		this.tabList.Controls.Add(this.txtLimit);
		this.tabList.Controls.Add(this.chkLimit);
		this.tabList.Location = new Point(0, 0);
		this.tabList.Name = StringResources.LookupString(-6698573);
		this.tabList.Size = new Size(232, 242);
		this.tabList.Text = StringResources.LookupString(-6698592);
		// 
		// grpNotify
		// 
		this.grpNotify.Controls.Add(this.txtNotifyDetailsDistance);
		this.grpNotify.Controls.Add(this.chkNotifyDetailsDistance);
		this.grpNotify.Controls.Add(this.txtNotifyListDistance);
		this.grpNotify.Controls.Add(this.chkNotifyListDistance);
		this.grpNotify.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.grpNotify.Location = new Point(3, 30);
		this.grpNotify.Name = StringResources.LookupString(-6698593);
		this.grpNotify.Size = new Size(217, 68);
		this.grpNotify.TabIndex = 2;
		this.grpNotify.Text = StringResources.LookupString(-6698617);
		// 
		// txtNotifyDetailsDistance
		// 
		this.txtNotifyDetailsDistance.Caption = StringResources.LookupString(-6698664);
		this.txtNotifyDetailsDistance.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Normal;
		this.txtNotifyDetailsDistance.DecimalPlaces = 0;
		this.txtNotifyDetailsDistance.Enabled = false;
		this.txtNotifyDetailsDistance.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.txtNotifyDetailsDistance.IsMandatory = false;
		this.txtNotifyDetailsDistance.Location = new Point(161, 40);
		this.txtNotifyDetailsDistance.MaxLength = 10;
		this.txtNotifyDetailsDistance.MaxNumericValue = 9999D;
		this.txtNotifyDetailsDistance.MinNumericValue = 1D;
		this.txtNotifyDetailsDistance.Name = StringResources.LookupString(-6698702);
		this.txtNotifyDetailsDistance.NumericValue = 0D;
		this.txtNotifyDetailsDistance.Size = new Size(53, 19);
		this.txtNotifyDetailsDistance.Style = Brarira.Windows.Forms.TextBoxStyle.Numeric;
		this.txtNotifyDetailsDistance.TabIndex = 3;
		this.txtNotifyDetailsDistance.TextAlign = HorizontalAlignment.Right;
		// 
		// chkNotifyDetailsDistance
		// 
		this.chkNotifyDetailsDistance.BackColor = Color.White;
		this.chkNotifyDetailsDistance.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.chkNotifyDetailsDistance.Location = new Point(4, 40);
		this.chkNotifyDetailsDistance.Name = StringResources.LookupString(-6698733);
		this.chkNotifyDetailsDistance.Size = new Size(151, 20);
		this.chkNotifyDetailsDistance.TabIndex = 2;
		this.chkNotifyDetailsDistance.Text = StringResources.LookupString(-6699272);
		this.chkNotifyDetailsDistance.CheckStateChanged += new EventHandler(this.chkNotifyDetailsDistance_CheckStateChanged);
		// 
		// txtNotifyListDistance
		// 
		this.txtNotifyListDistance.Caption = StringResources.LookupString(-6699284);
		this.txtNotifyListDistance.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Normal;
		this.txtNotifyListDistance.DecimalPlaces = 0;
		this.txtNotifyListDistance.Enabled = false;
		this.txtNotifyListDistance.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.txtNotifyListDistance.IsMandatory = false;
		this.txtNotifyListDistance.Location = new Point(161, 16);
		this.txtNotifyListDistance.MaxLength = 10;
		this.txtNotifyListDistance.MaxNumericValue = 9999D;
		this.txtNotifyListDistance.MinNumericValue = 1D;
		this.txtNotifyListDistance.Name = StringResources.LookupString(-6716924);
		this.txtNotifyListDistance.NumericValue = 0D;
		this.txtNotifyListDistance.Size = new Size(53, 19);
		this.txtNotifyListDistance.Style = Brarira.Windows.Forms.TextBoxStyle.Numeric;
		this.txtNotifyListDistance.TabIndex = 1;
		this.txtNotifyListDistance.TextAlign = HorizontalAlignment.Right;
		// 
		// chkNotifyListDistance
		// 
		this.chkNotifyListDistance.BackColor = Color.White;
		this.chkNotifyListDistance.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.chkNotifyListDistance.Location = new Point(4, 16);
		this.chkNotifyListDistance.Name = StringResources.LookupString(-6699323);
		this.chkNotifyListDistance.Size = new Size(151, 20);
		this.chkNotifyListDistance.TabIndex = 0;
		this.chkNotifyListDistance.Text = StringResources.LookupString(-6699351);
		this.chkNotifyListDistance.CheckStateChanged += new EventHandler(this.chkNotifyListDistance_CheckStateChanged);
		// 
		// txtLimit
		// 
		this.txtLimit.Caption = StringResources.LookupString(-6699368);
		this.txtLimit.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Normal;
		this.txtLimit.DecimalPlaces = 0;
		this.txtLimit.Enabled = false;
		this.txtLimit.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.txtLimit.IsMandatory = false;
		this.txtLimit.Location = new Point(167, 4);
		this.txtLimit.MaxLength = 10;
		this.txtLimit.MaxNumericValue = 9999D;
		this.txtLimit.MinNumericValue = 1D;
		this.txtLimit.Name = StringResources.LookupString(-6699379);
		this.txtLimit.NumericValue = 0D;
		this.txtLimit.Size = new Size(53, 19);
		this.txtLimit.Style = Brarira.Windows.Forms.TextBoxStyle.Numeric;
		this.txtLimit.TabIndex = 1;
		this.txtLimit.TextAlign = HorizontalAlignment.Right;
		// 
		// chkLimit
		// 
		this.chkLimit.BackColor = Color.White;
		this.chkLimit.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.chkLimit.Location = new Point(4, 4);
		this.chkLimit.Name = StringResources.LookupString(-6699408);
		this.chkLimit.Size = new Size(168, 20);
		this.chkLimit.TabIndex = 0;
		this.chkLimit.Text = StringResources.LookupString(-6699420);
		this.chkLimit.CheckStateChanged += new EventHandler(this.chkLimit_CheckStateChanged);
		// 
		// tabGps
		// 
		this.tabGps.AutoScroll = true;
		this.tabGps.BackColor = Color.White;
		this.tabGps.Controls.Add(this.chkGpsAutostart);
		this.tabGps.Controls.Add(this.btnCheckCom);
		this.tabGps.Controls.Add(this.cmbGpsBaudRate);
		this.tabGps.Controls.Add(this.lblBaudRate);
		this.tabGps.Controls.Add(this.imgChangeCom);
		this.tabGps.Controls.Add(this.chkBluetooth);
		this.tabGps.Controls.Add(this.chkSystemTime);
		this.tabGps.Controls.Add(this.chkWriteNmeaFile);
		this.tabGps.Controls.Add(this.chkEmulation);
		this.tabGps.Controls.Add(this.lblComPort);
		this.tabGps.Controls.Add(this.cmbComPort);
		this.tabGps.Controls.Add(this.txtComPort);
		this.tabGps.Location = new Point(0, 0);
		this.tabGps.Name = StringResources.LookupString(-6709015);
		this.tabGps.Size = new Size(232, 242);
		this.tabGps.Text = StringResources.LookupString(-6709020);
		// 
		// chkGpsAutostart
		// 
		this.chkGpsAutostart.BackColor = Color.White;
		this.chkGpsAutostart.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.chkGpsAutostart.Location = new Point(7, 107);
		this.chkGpsAutostart.Name = StringResources.LookupString(-6699451);
		this.chkGpsAutostart.Size = new Size(152, 17);
		this.chkGpsAutostart.TabIndex = 5;
		this.chkGpsAutostart.Text = StringResources.LookupString(-6699477);
		// 
		// btnCheckCom
		// 
		this.btnCheckCom.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.btnCheckCom.Location = new Point(135, 78);
		this.btnCheckCom.Name = StringResources.LookupString(-6699511);
		this.btnCheckCom.Size = new Size(72, 20);
		this.btnCheckCom.TabIndex = 4;
		this.btnCheckCom.Text = StringResources.LookupString(-6699015);
		this.btnCheckCom.Click += new EventHandler(this.pbCheckCom_Click);
		// 
		// cmbGpsBaudRate
		// 
		this.cmbGpsBaudRate.Caption = StringResources.LookupString(-6699029);
		this.cmbGpsBaudRate.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.cmbGpsBaudRate.IsMandatory = true;
		this.cmbGpsBaudRate.Location = new Point(80, 51);
		this.cmbGpsBaudRate.Name = StringResources.LookupString(-6699045);
		this.cmbGpsBaudRate.ReadOnly = false;
		this.cmbGpsBaudRate.SelectedValue = -1;
		this.cmbGpsBaudRate.Size = new Size(128, 20);
		this.cmbGpsBaudRate.TabIndex = 3;
		// 
		// lblBaudRate
		// 
		this.lblBaudRate.BackColor = Color.White;
		this.lblBaudRate.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.lblBaudRate.Location = new Point(4, 55);
		this.lblBaudRate.Name = StringResources.LookupString(-6699059);
		this.lblBaudRate.Size = new Size(72, 16);
		this.lblBaudRate.Text = StringResources.LookupString(-6699073);
		// 
		// imgChangeCom
		// 
		this.imgChangeCom.BackColor = Color.White;
		this.imgChangeCom.Image = (Image)resources.GetObject(StringResources.LookupString(-6699090));
		this.imgChangeCom.Location = new Point(212, 6);
		this.imgChangeCom.Name = StringResources.LookupString(-6699131);
		this.imgChangeCom.Size = new Size(20, 20);
		this.imgChangeCom.SizeMode = PictureBoxSizeMode.CenterImage;
		this.imgChangeCom.Click += new EventHandler(this.imgSwapComPortContent_Click);
		// 
		// chkBluetooth
		// 
		this.chkBluetooth.BackColor = Color.White;
		this.chkBluetooth.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.chkBluetooth.Location = new Point(80, 28);
		this.chkBluetooth.Name = StringResources.LookupString(-6699166);
		this.chkBluetooth.Size = new Size(104, 24);
		this.chkBluetooth.TabIndex = 2;
		this.chkBluetooth.Text = StringResources.LookupString(-6699177);
		// 
		// chkSystemTime
		// 
		this.chkSystemTime.BackColor = Color.White;
		this.chkSystemTime.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.chkSystemTime.Location = new Point(7, 127);
		this.chkSystemTime.Name = StringResources.LookupString(-6699208);
		this.chkSystemTime.Size = new Size(152, 17);
		this.chkSystemTime.TabIndex = 6;
		this.chkSystemTime.Text = StringResources.LookupString(-6699220);
		// 
		// chkWriteNmeaFile
		// 
		this.chkWriteNmeaFile.BackColor = Color.White;
		this.chkWriteNmeaFile.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.chkWriteNmeaFile.Location = new Point(7, 167);
		this.chkWriteNmeaFile.Name = StringResources.LookupString(-6699246);
		this.chkWriteNmeaFile.Size = new Size(152, 17);
		this.chkWriteNmeaFile.TabIndex = 8;
		this.chkWriteNmeaFile.Text = StringResources.LookupString(-6699257);
		// 
		// chkEmulation
		// 
		this.chkEmulation.BackColor = Color.White;
		this.chkEmulation.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.chkEmulation.Location = new Point(7, 147);
		this.chkEmulation.Name = StringResources.LookupString(-6699795);
		this.chkEmulation.Size = new Size(152, 17);
		this.chkEmulation.TabIndex = 7;
		this.chkEmulation.Text = StringResources.LookupString(-6699810);
		// 
		// lblComPort
		// 
		this.lblComPort.BackColor = Color.White;
		this.lblComPort.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.lblComPort.Location = new Point(4, 8);
		this.lblComPort.Name = StringResources.LookupString(-6699846);
		this.lblComPort.Size = new Size(72, 16);
		this.lblComPort.Text = StringResources.LookupString(-6699859);
		// 
		// cmbComPort
		// 
		this.cmbComPort.Caption = StringResources.LookupString(-6699875);
		this.cmbComPort.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.cmbComPort.IsMandatory = true;
		this.cmbComPort.Location = new Point(80, 6);
		this.cmbComPort.Name = StringResources.LookupString(-6699894);
		this.cmbComPort.ReadOnly = false;
		this.cmbComPort.SelectedValue = -1;
		this.cmbComPort.Size = new Size(128, 20);
		this.cmbComPort.TabIndex = 1;
		this.cmbComPort.SelectedIndexChanged += new EventHandler(this.cmbComPort_SelectedIndexChanged);
		// 
		// txtComPort
		// 
		this.txtComPort.Caption = StringResources.LookupString(-6699875);
		this.txtComPort.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Normal;
		this.txtComPort.DecimalPlaces = 0;
		this.txtComPort.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.txtComPort.IsMandatory = true;
		this.txtComPort.Location = new Point(80, 6);
		this.txtComPort.MaxLength = 10;
		this.txtComPort.MaxNumericValue = 99D;
		this.txtComPort.MinNumericValue = 0D;
		this.txtComPort.Name = StringResources.LookupString(-6699907);
		this.txtComPort.NumericValue = 0D;
		this.txtComPort.Size = new Size(33, 19);
		this.txtComPort.Style = Brarira.Windows.Forms.TextBoxStyle.Numeric;
		this.txtComPort.TabIndex = 28;
		this.txtComPort.TextAlign = HorizontalAlignment.Right;
		this.txtComPort.Visible = false;
		// 
		// tabWeb
		// 
		this.tabWeb.Controls.Add(this.chkNoAdvertising);
		this.tabWeb.Controls.Add(this.grpLogs);
		this.tabWeb.Controls.Add(this.txtPassword);
		this.tabWeb.Controls.Add(this.lblPassword);
		this.tabWeb.Controls.Add(this.txtUsername);
		this.tabWeb.Controls.Add(this.lblUsername);
		this.tabWeb.Controls.Add(this.txtWebTimeout);
		this.tabWeb.Controls.Add(this.lblWebTimeout);
		this.tabWeb.Location = new Point(0, 0);
		this.tabWeb.Name = StringResources.LookupString(-6699924);
		this.tabWeb.Size = new Size(232, 242);
		this.tabWeb.Text = StringResources.LookupString(-6699941);
		// 
		// chkNoAdvertising
		// 
		this.chkNoAdvertising.BackColor = Color.White;
		this.chkNoAdvertising.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.chkNoAdvertising.Location = new Point(8, 151);
		this.chkNoAdvertising.Name = StringResources.LookupString(-6699947);
		this.chkNoAdvertising.Size = new Size(212, 20);
		this.chkNoAdvertising.TabIndex = 4;
		this.chkNoAdvertising.Text = StringResources.LookupString(-6699974);
		// 
		// grpLogs
		// 
		this.grpLogs.Controls.Add(this.txtTBLogsCount);
		this.grpLogs.Controls.Add(this.lblTBLogsCount);
		this.grpLogs.Controls.Add(this.txtPastLogsCount);
		this.grpLogs.Controls.Add(this.lblPastLogsCount);
		this.grpLogs.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.grpLogs.Location = new Point(8, 80);
		this.grpLogs.Name = StringResources.LookupString(-6700009);
		this.grpLogs.Size = new Size(213, 65);
		this.grpLogs.TabIndex = 3;
		this.grpLogs.Text = StringResources.LookupString(-6700026);
		// 
		// txtTBLogsCount
		// 
		this.txtTBLogsCount.Caption = StringResources.LookupString(-6699548);
		this.txtTBLogsCount.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Normal;
		this.txtTBLogsCount.DecimalPlaces = 0;
		this.txtTBLogsCount.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.txtTBLogsCount.IsMandatory = false;
		this.txtTBLogsCount.Location = new Point(60, 40);
		this.txtTBLogsCount.MaxLength = 10;
		this.txtTBLogsCount.MaxNumericValue = 9999D;
		this.txtTBLogsCount.MinNumericValue = 1D;
		this.txtTBLogsCount.Name = StringResources.LookupString(-6699562);
		this.txtTBLogsCount.NumericValue = 0D;
		this.txtTBLogsCount.Size = new Size(53, 19);
		this.txtTBLogsCount.Style = Brarira.Windows.Forms.TextBoxStyle.Numeric;
		this.txtTBLogsCount.TabIndex = 1;
		this.txtTBLogsCount.TextAlign = HorizontalAlignment.Right;
		// 
		// lblTBLogsCount
		// 
		this.lblTBLogsCount.BackColor = Color.White;
		this.lblTBLogsCount.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.lblTBLogsCount.Location = new Point(4, 44);
		this.lblTBLogsCount.Name = StringResources.LookupString(-6699585);
		this.lblTBLogsCount.Size = new Size(52, 16);
		this.lblTBLogsCount.Text = StringResources.LookupString(-6699612);
		// 
		// txtPastLogsCount
		// 
		this.txtPastLogsCount.Caption = StringResources.LookupString(-6701595);
		this.txtPastLogsCount.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Normal;
		this.txtPastLogsCount.DecimalPlaces = 0;
		this.txtPastLogsCount.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.txtPastLogsCount.IsMandatory = false;
		this.txtPastLogsCount.Location = new Point(60, 16);
		this.txtPastLogsCount.MaxLength = 10;
		this.txtPastLogsCount.MaxNumericValue = 9999D;
		this.txtPastLogsCount.MinNumericValue = 1D;
		this.txtPastLogsCount.Name = StringResources.LookupString(-6701624);
		this.txtPastLogsCount.NumericValue = 0D;
		this.txtPastLogsCount.Size = new Size(53, 19);
		this.txtPastLogsCount.Style = Brarira.Windows.Forms.TextBoxStyle.Numeric;
		this.txtPastLogsCount.TabIndex = 0;
		this.txtPastLogsCount.TextAlign = HorizontalAlignment.Right;
		// 
		// lblPastLogsCount
		// 
		this.lblPastLogsCount.BackColor = Color.White;
		this.lblPastLogsCount.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.lblPastLogsCount.Location = new Point(4, 20);
		this.lblPastLogsCount.Name = StringResources.LookupString(-6701633);
		this.lblPastLogsCount.Size = new Size(52, 16);
		this.lblPastLogsCount.Text = StringResources.LookupString(-6699618);
		// 
		// txtPassword
		// 
		this.txtPassword.Caption = StringResources.LookupString(-6699635);
		this.txtPassword.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Normal;
		this.txtPassword.DecimalPlaces = 0;
		this.txtPassword.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.txtPassword.IsMandatory = true;
		this.txtPassword.Location = new Point(68, 28);
		this.txtPassword.MaxNumericValue = 999999999D;
		this.txtPassword.MinNumericValue = -999999999D;
		this.txtPassword.Name = StringResources.LookupString(-6699649);
		this.txtPassword.NumericValue = 0D;
		this.txtPassword.PasswordChar = '*';
		this.txtPassword.Size = new Size(152, 19);
		this.txtPassword.Style = Brarira.Windows.Forms.TextBoxStyle.Text;
		this.txtPassword.TabIndex = 1;
		// 
		// lblPassword
		// 
		this.lblPassword.BackColor = Color.White;
		this.lblPassword.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.lblPassword.Location = new Point(4, 32);
		this.lblPassword.Name = StringResources.LookupString(-6699679);
		this.lblPassword.Size = new Size(72, 16);
		this.lblPassword.Text = StringResources.LookupString(-6699693);
		// 
		// txtUsername
		// 
		this.txtUsername.Caption = StringResources.LookupString(-6699635);
		this.txtUsername.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Normal;
		this.txtUsername.DecimalPlaces = 0;
		this.txtUsername.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.txtUsername.IsMandatory = true;
		this.txtUsername.Location = new Point(68, 4);
		this.txtUsername.MaxNumericValue = 999999999D;
		this.txtUsername.MinNumericValue = -999999999D;
		this.txtUsername.Name = StringResources.LookupString(-6699709);
		this.txtUsername.NumericValue = 0D;
		this.txtUsername.Size = new Size(152, 19);
		this.txtUsername.Style = Brarira.Windows.Forms.TextBoxStyle.Text;
		this.txtUsername.TabIndex = 0;
		// 
		// lblUsername
		// 
		this.lblUsername.BackColor = Color.White;
		this.lblUsername.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.lblUsername.Location = new Point(4, 8);
		this.lblUsername.Name = StringResources.LookupString(-6699723);
		this.lblUsername.Size = new Size(72, 16);
		this.lblUsername.Text = StringResources.LookupString(-6699737);
		// 
		// txtWebTimeout
		// 
		this.txtWebTimeout.Caption = StringResources.LookupString(-6699635);
		this.txtWebTimeout.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Normal;
		this.txtWebTimeout.DecimalPlaces = 0;
		this.txtWebTimeout.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.txtWebTimeout.IsMandatory = true;
		this.txtWebTimeout.Location = new Point(68, 52);
		this.txtWebTimeout.MaxLength = 10;
		this.txtWebTimeout.MaxNumericValue = 90D;
		this.txtWebTimeout.MinNumericValue = 1D;
		this.txtWebTimeout.Name = StringResources.LookupString(-6699753);
		this.txtWebTimeout.NumericValue = 0D;
		this.txtWebTimeout.Size = new Size(53, 19);
		this.txtWebTimeout.Style = Brarira.Windows.Forms.TextBoxStyle.Numeric;
		this.txtWebTimeout.TabIndex = 2;
		this.txtWebTimeout.TextAlign = HorizontalAlignment.Right;
		// 
		// lblWebTimeout
		// 
		this.lblWebTimeout.BackColor = Color.White;
		this.lblWebTimeout.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.lblWebTimeout.Location = new Point(4, 56);
		this.lblWebTimeout.Name = StringResources.LookupString(-6700293);
		this.lblWebTimeout.Size = new Size(72, 16);
		this.lblWebTimeout.Text = StringResources.LookupString(-6700305);
		// 
		// tabMap
		// 
		this.tabMap.AutoScroll = true;
		this.tabMap.BackColor = Color.White;
		this.tabMap.Controls.Add(this.txtMapCustomUrl);
		this.tabMap.Controls.Add(this.lblMapCustomUrl);
		this.tabMap.Controls.Add(this.chkNeverDeleteMapTiles);
		this.tabMap.Controls.Add(this.lblMapSessionType);
		this.tabMap.Controls.Add(this.cmbMapSessionType);
		this.tabMap.Controls.Add(this.grpColors);
		this.tabMap.Controls.Add(this.lblMapTileCount);
		this.tabMap.Controls.Add(this.cmbMapTileCount);
		this.tabMap.Location = new Point(0, 0);
		this.tabMap.Name = StringResources.LookupString(-6700336);
		this.tabMap.Size = new Size(232, 242);
		this.tabMap.Text = StringResources.LookupString(-6700337);
		// 
		// txtMapCustomUrl
		// 
		this.txtMapCustomUrl.Caption = StringResources.LookupString(-6700360);
		this.txtMapCustomUrl.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Normal;
		this.txtMapCustomUrl.DecimalPlaces = 0;
		this.txtMapCustomUrl.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.txtMapCustomUrl.IsMandatory = false;
		this.txtMapCustomUrl.Location = new Point(80, 28);
		this.txtMapCustomUrl.MaxNumericValue = 999999999D;
		this.txtMapCustomUrl.MinNumericValue = -999999999D;
		this.txtMapCustomUrl.Name = StringResources.LookupString(-6700380);
		this.txtMapCustomUrl.NumericValue = 0D;
		this.txtMapCustomUrl.Size = new Size(140, 19);
		this.txtMapCustomUrl.Style = Brarira.Windows.Forms.TextBoxStyle.Text;
		this.txtMapCustomUrl.TabIndex = 1;
		// 
		// lblMapCustomUrl
		// 
		this.lblMapCustomUrl.BackColor = Color.White;
		this.lblMapCustomUrl.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.lblMapCustomUrl.Location = new Point(4, 32);
		this.lblMapCustomUrl.Name = StringResources.LookupString(-6700406);
		this.lblMapCustomUrl.Size = new Size(70, 16);
		this.lblMapCustomUrl.Text = StringResources.LookupString(-6700432);
		// 
		// chkNeverDeleteMapTiles
		// 
		this.chkNeverDeleteMapTiles.BackColor = Color.White;
		this.chkNeverDeleteMapTiles.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.chkNeverDeleteMapTiles.Location = new Point(4, 76);
		this.chkNeverDeleteMapTiles.Name = StringResources.LookupString(-6700446);
		this.chkNeverDeleteMapTiles.Size = new Size(216, 20);
		this.chkNeverDeleteMapTiles.TabIndex = 3;
		this.chkNeverDeleteMapTiles.Text = StringResources.LookupString(-6700479);
		// 
		// lblMapSessionType
		// 
		this.lblMapSessionType.BackColor = Color.White;
		this.lblMapSessionType.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.lblMapSessionType.Location = new Point(4, 8);
		this.lblMapSessionType.Name = StringResources.LookupString(-6700506);
		this.lblMapSessionType.Size = new Size(70, 16);
		this.lblMapSessionType.Text = StringResources.LookupString(-6700530);
		// 
		// cmbMapSessionType
		// 
		this.cmbMapSessionType.Caption = StringResources.LookupString(-6700036);
		this.cmbMapSessionType.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.cmbMapSessionType.IsMandatory = true;
		this.cmbMapSessionType.Location = new Point(80, 4);
		this.cmbMapSessionType.Name = StringResources.LookupString(-6700049);
		this.cmbMapSessionType.ReadOnly = false;
		this.cmbMapSessionType.SelectedValue = -1;
		this.cmbMapSessionType.Size = new Size(140, 20);
		this.cmbMapSessionType.TabIndex = 0;
		this.cmbMapSessionType.SelectedIndexChanged += new EventHandler(this.cmbMapSessionType_SelectedIndexChanged);
		// 
		// grpColors
		// 
		this.grpColors.Controls.Add(this.lblBackColor);
		this.grpColors.Controls.Add(this.pnlRemainingBackColor);
		this.grpColors.Controls.Add(this.pnlFoundBackColor);
		this.grpColors.Controls.Add(this.pnlWaypointBackColor);
		this.grpColors.Controls.Add(this.pnlCurrentBackColor);
		this.grpColors.Controls.Add(this.pnlRemainingColor);
		this.grpColors.Controls.Add(this.lblRemainingColor);
		this.grpColors.Controls.Add(this.pnlFoundColor);
		this.grpColors.Controls.Add(this.lblFoundColor);
		this.grpColors.Controls.Add(this.pnlWaypointColor);
		this.grpColors.Controls.Add(this.lblWaypointColor);
		this.grpColors.Controls.Add(this.pnlCurrentColor);
		this.grpColors.Controls.Add(this.lblCurrentColor);
		this.grpColors.Controls.Add(this.pnlColor3);
		this.grpColors.Controls.Add(this.pnlColor2);
		this.grpColors.Controls.Add(this.pnlColor1);
		this.grpColors.Controls.Add(this.lblPositionColor);
		this.grpColors.Controls.Add(this.pnlTrackColor);
		this.grpColors.Controls.Add(this.lblTrackColor);
		this.grpColors.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.grpColors.Location = new Point(4, 100);
		this.grpColors.Name = StringResources.LookupString(-6700073);
		this.grpColors.Size = new Size(216, 147);
		this.grpColors.TabIndex = 4;
		this.grpColors.TabStop = false;
		this.grpColors.Text = StringResources.LookupString(-6700092);
		// 
		// lblBackColor
		// 
		this.lblBackColor.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.lblBackColor.Location = new Point(116, 12);
		this.lblBackColor.Name = StringResources.LookupString(-6700126);
		this.lblBackColor.Size = new Size(80, 12);
		this.lblBackColor.Text = StringResources.LookupString(-6700152);
		// 
		// pnlRemainingBackColor
		// 
		this.pnlRemainingBackColor.Location = new Point(150, 126);
		this.pnlRemainingBackColor.Name = StringResources.LookupString(-6700165);
		this.pnlRemainingBackColor.Size = new Size(16, 16);
		this.pnlRemainingBackColor.Click += new EventHandler(this.pnlColor_Click);
		// 
		// pnlFoundBackColor
		// 
		this.pnlFoundBackColor.Location = new Point(150, 106);
		this.pnlFoundBackColor.Name = StringResources.LookupString(-6700185);
		this.pnlFoundBackColor.Size = new Size(16, 16);
		this.pnlFoundBackColor.Click += new EventHandler(this.pnlColor_Click);
		// 
		// pnlWaypointBackColor
		// 
		this.pnlWaypointBackColor.Location = new Point(150, 86);
		this.pnlWaypointBackColor.Name = StringResources.LookupString(-6700209);
		this.pnlWaypointBackColor.Size = new Size(16, 16);
		this.pnlWaypointBackColor.Click += new EventHandler(this.pnlColor_Click);
		// 
		// pnlCurrentBackColor
		// 
		this.pnlCurrentBackColor.Location = new Point(150, 66);
		this.pnlCurrentBackColor.Name = StringResources.LookupString(-6700248);
		this.pnlCurrentBackColor.Size = new Size(16, 16);
		this.pnlCurrentBackColor.Click += new EventHandler(this.pnlColor_Click);
		// 
		// pnlRemainingColor
		// 
		this.pnlRemainingColor.Location = new Point(122, 126);
		this.pnlRemainingColor.Name = StringResources.LookupString(-6700270);
		this.pnlRemainingColor.Size = new Size(16, 16);
		this.pnlRemainingColor.Click += new EventHandler(this.pnlColor_Click);
		// 
		// lblRemainingColor
		// 
		this.lblRemainingColor.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.lblRemainingColor.Location = new Point(4, 126);
		this.lblRemainingColor.Name = StringResources.LookupString(-6700806);
		this.lblRemainingColor.Size = new Size(113, 16);
		this.lblRemainingColor.Text = StringResources.LookupString(-6700830);
		// 
		// pnlFoundColor
		// 
		this.pnlFoundColor.Location = new Point(122, 106);
		this.pnlFoundColor.Name = StringResources.LookupString(-6700854);
		this.pnlFoundColor.Size = new Size(16, 16);
		this.pnlFoundColor.Click += new EventHandler(this.pnlColor_Click);
		// 
		// lblFoundColor
		// 
		this.lblFoundColor.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.lblFoundColor.Location = new Point(4, 106);
		this.lblFoundColor.Name = StringResources.LookupString(-6700866);
		this.lblFoundColor.Size = new Size(113, 16);
		this.lblFoundColor.Text = StringResources.LookupString(-6700894);
		// 
		// pnlWaypointColor
		// 
		this.pnlWaypointColor.Location = new Point(122, 86);
		this.pnlWaypointColor.Name = StringResources.LookupString(-6700906);
		this.pnlWaypointColor.Size = new Size(16, 16);
		this.pnlWaypointColor.Click += new EventHandler(this.pnlColor_Click);
		// 
		// lblWaypointColor
		// 
		this.lblWaypointColor.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.lblWaypointColor.Location = new Point(4, 86);
		this.lblWaypointColor.Name = StringResources.LookupString(-6700929);
		this.lblWaypointColor.Size = new Size(113, 16);
		this.lblWaypointColor.Text = StringResources.LookupString(-6700956);
		// 
		// pnlCurrentColor
		// 
		this.pnlCurrentColor.Location = new Point(122, 66);
		this.pnlCurrentColor.Name = StringResources.LookupString(-6700979);
		this.pnlCurrentColor.Size = new Size(16, 16);
		this.pnlCurrentColor.Click += new EventHandler(this.pnlColor_Click);
		// 
		// lblCurrentColor
		// 
		this.lblCurrentColor.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.lblCurrentColor.Location = new Point(4, 66);
		this.lblCurrentColor.Name = StringResources.LookupString(-6701005);
		this.lblCurrentColor.Size = new Size(113, 16);
		this.lblCurrentColor.Text = StringResources.LookupString(-6701031);
		// 
		// pnlColor3
		// 
		this.pnlColor3.Location = new Point(180, 46);
		this.pnlColor3.Name = StringResources.LookupString(-6701044);
		this.pnlColor3.Size = new Size(16, 16);
		this.pnlColor3.Click += new EventHandler(this.pnlColor_Click);
		// 
		// pnlColor2
		// 
		this.pnlColor2.Location = new Point(150, 46);
		this.pnlColor2.Name = StringResources.LookupString(-6700556);
		this.pnlColor2.Size = new Size(16, 16);
		this.pnlColor2.Click += new EventHandler(this.pnlColor_Click);
		// 
		// pnlColor1
		// 
		this.pnlColor1.Location = new Point(122, 46);
		this.pnlColor1.Name = StringResources.LookupString(-6700580);
		this.pnlColor1.Size = new Size(16, 16);
		this.pnlColor1.Click += new EventHandler(this.pnlColor_Click);
		// 
		// lblPositionColor
		// 
		this.lblPositionColor.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.lblPositionColor.Location = new Point(4, 46);
		this.lblPositionColor.Name = StringResources.LookupString(-6700604);
		this.lblPositionColor.Size = new Size(113, 16);
		this.lblPositionColor.Text = StringResources.LookupString(-6700627);
		// 
		// pnlTrackColor
		// 
		this.pnlTrackColor.Location = new Point(150, 26);
		this.pnlTrackColor.Name = StringResources.LookupString(-6700650);
		this.pnlTrackColor.Size = new Size(16, 16);
		this.pnlTrackColor.Click += new EventHandler(this.pnlColor_Click);
		// 
		// lblTrackColor
		// 
		this.lblTrackColor.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.lblTrackColor.Location = new Point(4, 26);
		this.lblTrackColor.Name = StringResources.LookupString(-6700678);
		this.lblTrackColor.Size = new Size(113, 16);
		this.lblTrackColor.Text = StringResources.LookupString(-6700690);
		// 
		// lblMapTileCount
		// 
		this.lblMapTileCount.BackColor = Color.White;
		this.lblMapTileCount.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.lblMapTileCount.Location = new Point(4, 56);
		this.lblMapTileCount.Name = StringResources.LookupString(-6700707);
		this.lblMapTileCount.Size = new Size(70, 16);
		this.lblMapTileCount.Text = StringResources.LookupString(-6700733);
		// 
		// cmbMapTileCount
		// 
		this.cmbMapTileCount.Caption = StringResources.LookupString(-6700747);
		this.cmbMapTileCount.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.cmbMapTileCount.IsMandatory = true;
		this.cmbMapTileCount.Location = new Point(80, 52);
		this.cmbMapTileCount.Name = StringResources.LookupString(-6700776);
		this.cmbMapTileCount.ReadOnly = false;
		this.cmbMapTileCount.SelectedValue = -1;
		this.cmbMapTileCount.Size = new Size(80, 20);
		this.cmbMapTileCount.TabIndex = 2;
		// 
		// tabFavourites
		// 
		this.tabFavourites.AutoScroll = true;
		this.tabFavourites.BackColor = Color.White;
		this.tabFavourites.Controls.Add(this.lblFavourites);
		this.tabFavourites.Controls.Add(this.pnlFavouriteButtons);
		this.tabFavourites.Controls.Add(this.lvFavourites);
		this.tabFavourites.Controls.Add(this.grpPositionFormat);
		this.tabFavourites.Location = new Point(0, 0);
		this.tabFavourites.Name = StringResources.LookupString(-6700786);
		this.tabFavourites.Size = new Size(232, 242);
		this.tabFavourites.Text = StringResources.LookupString(-6704095);
		// 
		// lblFavourites
		// 
		this.lblFavourites.BackColor = Color.White;
		this.lblFavourites.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.lblFavourites.Location = new Point(4, 94);
		this.lblFavourites.Name = StringResources.LookupString(-6717229);
		this.lblFavourites.Size = new Size(203, 16);
		this.lblFavourites.Text = StringResources.LookupString(-6684944);
		// 
		// pnlFavouriteButtons
		// 
		this.pnlFavouriteButtons.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		this.pnlFavouriteButtons.Controls.Add(this.imgAddFavourite);
		this.pnlFavouriteButtons.Controls.Add(this.imgEditFavourite);
		this.pnlFavouriteButtons.Controls.Add(this.imgDeleteFavourite);
		this.pnlFavouriteButtons.Location = new Point(201, 113);
		this.pnlFavouriteButtons.Name = StringResources.LookupString(-6684966);
		this.pnlFavouriteButtons.Size = new Size(28, 79);
		// 
		// imgAddFavourite
		// 
		this.imgAddFavourite.Image = (Image)resources.GetObject(StringResources.LookupString(-6716669));
		this.imgAddFavourite.Location = new Point(4, 4);
		this.imgAddFavourite.Name = StringResources.LookupString(-6717204);
		this.imgAddFavourite.Size = new Size(20, 20);
		this.imgAddFavourite.SizeMode = PictureBoxSizeMode.StretchImage;
		this.imgAddFavourite.Style = Brarira.Windows.Forms.ActionButtonStyle.Add;
		this.imgAddFavourite.Click += new EventHandler(this.imgAddFavourite_Click);
		// 
		// imgEditFavourite
		// 
		this.imgEditFavourite.Enabled = false;
		this.imgEditFavourite.Image = (Image)resources.GetObject(StringResources.LookupString(-6684989));
		this.imgEditFavourite.Location = new Point(4, 28);
		this.imgEditFavourite.Name = StringResources.LookupString(-6685009);
		this.imgEditFavourite.Size = new Size(20, 20);
		this.imgEditFavourite.SizeMode = PictureBoxSizeMode.StretchImage;
		this.imgEditFavourite.Style = Brarira.Windows.Forms.ActionButtonStyle.Edit;
		this.imgEditFavourite.Click += new EventHandler(this.imgEditFavourite_Click);
		// 
		// imgDeleteFavourite
		// 
		this.imgDeleteFavourite.Enabled = false;
		this.imgDeleteFavourite.Image = (Image)resources.GetObject(StringResources.LookupString(-6685035));
		this.imgDeleteFavourite.Location = new Point(4, 52);
		this.imgDeleteFavourite.Name = StringResources.LookupString(-6685069);
		this.imgDeleteFavourite.Size = new Size(20, 20);
		this.imgDeleteFavourite.SizeMode = PictureBoxSizeMode.StretchImage;
		this.imgDeleteFavourite.Style = Brarira.Windows.Forms.ActionButtonStyle.Delete;
		this.imgDeleteFavourite.Click += new EventHandler(this.imgDeleteFavourite_Click);
		// 
		// lvFavourites
		// 
		this.lvFavourites.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		this.lvFavourites.FullRowSelect = true;
		this.lvFavourites.Location = new Point(4, 113);
		this.lvFavourites.Name = StringResources.LookupString(-6685093);
		this.lvFavourites.Size = new Size(195, 126);
		this.lvFavourites.SortIndex = -1;
		this.lvFavourites.TabIndex = 7;
		this.lvFavourites.View = View.Details;
		this.lvFavourites.SelectedIndexChanged += new EventHandler(this.lvFavourites_SelectedIndexChanged);
		// 
		// grpPositionFormat
		// 
		this.grpPositionFormat.Controls.Add(this.rdoDMS);
		this.grpPositionFormat.Controls.Add(this.rdoMixedDecimal);
		this.grpPositionFormat.Controls.Add(this.rdoDecimal);
		this.grpPositionFormat.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.grpPositionFormat.Location = new Point(4, 4);
		this.grpPositionFormat.Name = StringResources.LookupString(-6685108);
		this.grpPositionFormat.Size = new Size(216, 84);
		this.grpPositionFormat.TabIndex = 6;
		this.grpPositionFormat.TabStop = false;
		this.grpPositionFormat.Text = StringResources.LookupString(-6685132);
		// 
		// rdoDMS
		// 
		this.rdoDMS.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.rdoDMS.Location = new Point(8, 56);
		this.rdoDMS.Name = StringResources.LookupString(-6685181);
		this.rdoDMS.Size = new Size(200, 17);
		this.rdoDMS.TabIndex = 2;
		this.rdoDMS.Text = StringResources.LookupString(-6684694);
		// 
		// rdoMixedDecimal
		// 
		this.rdoMixedDecimal.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.rdoMixedDecimal.Location = new Point(8, 36);
		this.rdoMixedDecimal.Name = StringResources.LookupString(-6684725);
		this.rdoMixedDecimal.Size = new Size(200, 17);
		this.rdoMixedDecimal.TabIndex = 1;
		this.rdoMixedDecimal.Text = StringResources.LookupString(-6684750);
		// 
		// rdoDecimal
		// 
		this.rdoDecimal.Font = new Font(StringResources.LookupString(-6709507), 8.25F, FontStyle.Regular);
		this.rdoDecimal.Location = new Point(8, 16);
		this.rdoDecimal.Name = StringResources.LookupString(-6684787);
		this.rdoDecimal.Size = new Size(200, 17);
		this.rdoDecimal.TabIndex = 0;
		this.rdoDecimal.Text = StringResources.LookupString(-6684812);
		// 
		// tabCategories
		// 
		this.tabCategories.Controls.Add(this.pnlCategoryButtons);
		this.tabCategories.Controls.Add(this.lvCategories);
		this.tabCategories.Location = new Point(0, 0);
		this.tabCategories.Name = StringResources.LookupString(-6684849);
		this.tabCategories.Size = new Size(232, 242);
		this.tabCategories.Text = StringResources.LookupString(-6708094);
		// 
		// pnlCategoryButtons
		// 
		this.pnlCategoryButtons.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		this.pnlCategoryButtons.Controls.Add(this.imgAddCategory);
		this.pnlCategoryButtons.Controls.Add(this.imgEditCategory);
		this.pnlCategoryButtons.Controls.Add(this.imgDeleteCategory);
		this.pnlCategoryButtons.Location = new Point(204, 4);
		this.pnlCategoryButtons.Name = StringResources.LookupString(-6684879);
		this.pnlCategoryButtons.Size = new Size(28, 85);
		// 
		// imgAddCategory
		// 
		this.imgAddCategory.Image = (Image)resources.GetObject(StringResources.LookupString(-6707052));
		this.imgAddCategory.Location = new Point(4, 4);
		this.imgAddCategory.Name = StringResources.LookupString(-6707087);
		this.imgAddCategory.Size = new Size(20, 20);
		this.imgAddCategory.SizeMode = PictureBoxSizeMode.StretchImage;
		this.imgAddCategory.Style = Brarira.Windows.Forms.ActionButtonStyle.Add;
		this.imgAddCategory.Click += new EventHandler(this.imgAddCategory_Click);
		// 
		// imgEditCategory
		// 
		this.imgEditCategory.Enabled = false;
		this.imgEditCategory.Image = (Image)resources.GetObject(StringResources.LookupString(-6684890));
		this.imgEditCategory.Location = new Point(4, 28);
		this.imgEditCategory.Name = StringResources.LookupString(-6684926);
		this.imgEditCategory.Size = new Size(20, 20);
		this.imgEditCategory.SizeMode = PictureBoxSizeMode.StretchImage;
		this.imgEditCategory.Style = Brarira.Windows.Forms.ActionButtonStyle.Edit;
		this.imgEditCategory.Click += new EventHandler(this.imgEditCategory_Click);
		// 
		// imgDeleteCategory
		// 
		this.imgDeleteCategory.Enabled = false;
		this.imgDeleteCategory.Image = (Image)resources.GetObject(StringResources.LookupString(-6685464));
		this.imgDeleteCategory.Location = new Point(4, 52);
		this.imgDeleteCategory.Name = StringResources.LookupString(-6685482);
		this.imgDeleteCategory.Size = new Size(20, 20);
		this.imgDeleteCategory.SizeMode = PictureBoxSizeMode.StretchImage;
		this.imgDeleteCategory.Style = Brarira.Windows.Forms.ActionButtonStyle.Delete;
		this.imgDeleteCategory.Click += new EventHandler(this.imgDeleteCategory_Click);
		// 
		// lvCategories
		// 
		this.lvCategories.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		this.lvCategories.FullRowSelect = true;
		this.lvCategories.Location = new Point(4, 4);
		this.lvCategories.Name = StringResources.LookupString(-6685506);
		this.lvCategories.Size = new Size(198, 236);
		this.lvCategories.SortIndex = -1;
		this.lvCategories.TabIndex = 0;
		this.lvCategories.View = View.Details;
		this.lvCategories.SelectedIndexChanged += new EventHandler(this.lvCategories_SelectedIndexChanged);
		// 
		// mainMenu
		// 
		this.mainMenu.MenuItems.Add(this.miEdit);
		this.mainMenu.MenuItems.Add(this.miSave);
		// 
		// miEdit
		// 
		this.miEdit.MenuItems.Add(this.miCopy);
		this.miEdit.MenuItems.Add(this.miPaste);
		this.miEdit.Text = StringResources.LookupString(-6711847);
		// 
		// miCopy
		// 
		this.miCopy.Text = StringResources.LookupString(-6711854);
		this.miCopy.Click += new EventHandler(this.miCopy_Click);
		// 
		// miPaste
		// 
		this.miPaste.Text = StringResources.LookupString(-6711857);
		this.miPaste.Click += new EventHandler(this.miPaste_Click);
		// 
		// miSave
		// 
		this.miSave.Text = StringResources.LookupString(-6685534);
		this.miSave.Click += new EventHandler(this.miSave_Click);
		// 
		// inputPanel
		// 
		this.inputPanel.EnabledChanged += new EventHandler(this.inputPanel_EnabledChanged);
		// 
		// pnlInputPanelHeight
		// 
		this.pnlInputPanelHeight.Dock = DockStyle.Bottom;
		this.pnlInputPanelHeight.Location = new Point(0, 268);
		this.pnlInputPanelHeight.Name = StringResources.LookupString(-6692910);
		this.pnlInputPanelHeight.Size = new Size(240, 0);
		this.pnlInputPanelHeight.Visible = false;
		// 
		// SettingsForm
		// 
		this.AutoScaleDimensions = new SizeF(96F, 96F);
		this.AutoScaleMode = AutoScaleMode.Dpi;
		this.BackColor = Color.White;
		this.ClientSize = new Size(240, 268);
		this.Controls.Add(this.tabOptions);
		this.Controls.Add(this.pnlInputPanelHeight);
		this.FormBorderStyle = FormBorderStyle.FixedDialog;
		this.Menu = this.mainMenu;
		this.MinimizeBox = false;
		this.Name = StringResources.LookupString(-6685537);
		this.Text = StringResources.LookupString(-6685555);
		this.Load += new EventHandler(this.SettingsForm_Load);
		this.Closing += new CancelEventHandler(this.SettingsForm_Closing);
		this.tabOptions.ResumeLayout(false);
		this.tabGeneral.ResumeLayout(false);
		this.grpDistanceUnits.ResumeLayout(false);
		this.tabList.ResumeLayout(false);
		this.grpNotify.ResumeLayout(false);
		this.tabGps.ResumeLayout(false);
		this.tabWeb.ResumeLayout(false);
		this.grpLogs.ResumeLayout(false);
		this.tabMap.ResumeLayout(false);
		this.grpColors.ResumeLayout(false);
		this.tabFavourites.ResumeLayout(false);
		this.pnlFavouriteButtons.ResumeLayout(false);
		this.grpPositionFormat.ResumeLayout(false);
		this.tabCategories.ResumeLayout(false);
		this.pnlCategoryButtons.ResumeLayout(false);
		this.ResumeLayout(false);
	}

	#endregion
}
