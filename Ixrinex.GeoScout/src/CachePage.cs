using System;
using System.Drawing;
using System.Media;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using Microsoft.WindowsCE.Forms;

using Ixrinex.GeoScout;

public sealed class CachePage : Brarira.Framework.Forms.PageControl
{
	private Brarira.Framework.Forms.Progress progressForm;
	private TrackMapControl superzoom;
	private bool ignorePage = false;
	private bool isProcessing = false;
	private int currentBearing;
	private bool notifyDetails = false;
	private bool puzzleFromDescription = false;

	#region Windows Forms Designer generated code 
	private System.Windows.Forms.Label nameLabel;
	private System.Windows.Forms.PictureBox typePictureBox;
	private System.Windows.Forms.Label ownerLabel;
	private System.Windows.Forms.Label positionLabel;
	private System.Windows.Forms.Label difficultyCaptionLabel;
	private System.Windows.Forms.Label terrainCaptionLabel;
	private System.Windows.Forms.Label difficultyLabel;
	private System.Windows.Forms.Label hiddenLabel;
	private System.Windows.Forms.Label hiddenCaptionLabel;
	private System.Windows.Forms.Label listingLabel;
	private System.Windows.Forms.Label terrainLabel;
	private Brarira.Windows.Forms.TextBox descriptionText;
	private System.Windows.Forms.LinkLabel hintsLink;
	private System.Windows.Forms.Label distanceLabel;
	private System.Windows.Forms.PictureBox arrowPictureBox;
	private System.Windows.Forms.Label statusLabel;
	private System.Windows.Forms.TabControl mainTabControl;
	private System.Windows.Forms.TabPage detailsTab;
	private System.Windows.Forms.TabPage descriptionTab;
	private System.Windows.Forms.Label detailsHelpLabel;
	private System.Windows.Forms.TabPage waypointsTab;
	private Brarira.Windows.Forms.ListView waypointListView;
	private System.Windows.Forms.Panel detailsPanel;
	private System.Windows.Forms.TabPage navigateTab;
	private Brarira.Windows.Forms.GroupBox destinationGroup;
	private System.Windows.Forms.Label destinationText;
	private System.Windows.Forms.Label bearingLabel;
	private System.Windows.Forms.Label bearingText;
	private System.Windows.Forms.Label distanceDestinationLabel;
	private System.Windows.Forms.Label distanceDestinationText;
	private System.Windows.Forms.Label headingText;
	private System.Windows.Forms.Label headingLabel;
	private System.Windows.Forms.Label altitudeText;
	private System.Windows.Forms.Label altitudeLabel;
	private System.Windows.Forms.Label currentPositionText;
	private Brarira.Windows.Forms.GroupBox compassGroup;
	private System.Windows.Forms.CheckBox bearingArrowCheckBox;
	private System.Windows.Forms.CheckBox headingArrowCheckBox;
	private System.Windows.Forms.CheckBox defaultArrowCheckBox;
	private System.Windows.Forms.PictureBox compassPictureBox;
	private Brarira.Windows.Forms.TextBox commentsTextBox;
	private System.Windows.Forms.Splitter commentsSplitter;
	private System.Windows.Forms.Label speedLabel;
	private System.Windows.Forms.Label speedText;
	private System.Windows.Forms.TabPage logsTab;
	private System.Windows.Forms.TabPage spoilersTab;
	private Brarira.Windows.Forms.ListView logListView;
	private System.Windows.Forms.Splitter logSplitter;
	private Brarira.Windows.Forms.TextBox logNotesText;
	private System.Windows.Forms.PictureBox pictureBox;
	private System.Windows.Forms.HScrollBar spoilerScrollbar;
	private System.Windows.Forms.Label spoilerCaptionLabel;
	private System.Windows.Forms.Panel commentsPanel;
	private System.Windows.Forms.Label categoryLabel;
	private Brarira.Windows.Forms.ComboBox categoryComboBox;
	private Brarira.Windows.Forms.ActionButton addCategoryButton;
	private Brarira.Windows.Forms.ActionButton switchStatusButton;
	private System.Windows.Forms.TabPage attributesTab;
	private System.Windows.Forms.ListView attributesListView;
	private System.Windows.Forms.ImageList attributesImageList;
	private System.Windows.Forms.ImageList waypointImageList;
	private System.Windows.Forms.Label fixText;
	private System.Windows.Forms.Label fixLabel;
	private System.Windows.Forms.Label cacheHelpLabel;
	private System.Windows.Forms.ContextMenu commentsContextMenu;
	private System.Windows.Forms.ContextMenu descriptionContextMenu;
	private Brarira.Windows.Forms.ComboBox statusComboBox;
	private System.Windows.Forms.Label dateStatusChangedLabel;
	private System.Windows.Forms.MenuItem increaseFontMenuItem;
	private System.Windows.Forms.MenuItem decreaseFontMenuItem;
	private System.Windows.Forms.TabPage travelBugTab;
	private Brarira.Windows.Forms.ListView travelBugListView;
	private Brarira.Windows.Forms.TextBox travelBugGoalText;
	private System.Windows.Forms.Splitter travelBugsSplitter;
	private System.Windows.Forms.Splitter waypointsSplitter;
	private Brarira.Windows.Forms.TextBox waypointNotesText;
	
	#endregion

	public CachePage()
	{
		//Required for Windows Form Designer support
		InitializeComponent();
		SetTabCaptions();
		SetDescriptionFont();

		// Details
		switchStatusButton.PressedImage = StringResources.LookupString(-6704115);
		switchStatusButton.HiLightImage = StringResources.LookupString(-6704115);
		switchStatusButton.DisabledImage = StringResources.LookupString(-6703660);
		switchStatusButton.EnabledImage = StringResources.LookupString(-6703714);

		statusComboBox.Fill(Lookups.GetCacheLogStatusDS().Tables[0], "Description", "Id");
		// The first row of the status table is dropped from the choices the user can pick.
		statusComboBox.Items.RemoveAt(0);

		// The screen height is normalised to 96 dpi. Below 320 logical pixels the navigate tab is
		// packed more tightly. For example, 480 px at 192 dpi gives 480 * 96 / 192 = 240, which
		// uses the compact layout.
		if (Screen.PrimaryScreen.Bounds.Height * 96 / AutoScaleDimensions.Height < 320)
		{
			headingLabel.Left = Brarira.Framework.CE.Program.AutoScaleSize(AutoScaleDimensions.Width, 160);
			speedLabel.Left = headingLabel.Left;
			altitudeLabel.Left = headingLabel.Left;
			fixLabel.Left = headingLabel.Left;

			compassPictureBox.Left = Brarira.Framework.CE.Program.AutoScaleSize(AutoScaleDimensions.Width, 84);
			compassPictureBox.Top = Brarira.Framework.CE.Program.AutoScaleSize(AutoScaleDimensions.Height, 16);
			compassPictureBox.Size = Brarira.Framework.CE.Program.AutoScaleSize(AutoScaleDimensions, new Size(73, 73));
			compassGroup.Top = Brarira.Framework.CE.Program.AutoScaleSize(AutoScaleDimensions.Height, 16);
			destinationGroup.Top = Brarira.Framework.CE.Program.AutoScaleSize(AutoScaleDimensions.Height, 88);
		}

		// The value fields are placed just right of their captions after any relayout, so they
		// follow the captions whichever layout was chosen.
		headingText.Left = headingLabel.Left + headingLabel.Width;
		speedText.Left = speedLabel.Left + speedLabel.Width;
		altitudeText.Left = altitudeLabel.Left + altitudeLabel.Width;
		fixText.Left = fixLabel.Left + fixLabel.Width;

		// Compass
		defaultArrowCheckBox.Checked = Settings.CompassStatic;
		headingArrowCheckBox.Checked = Settings.CompassShowHeading;
		bearingArrowCheckBox.Checked = Settings.CompassShowBearing;

		// Waypoints
		waypointImageList.ImageSize = Brarira.Framework.CE.Program.AutoScaleSize(this.AutoScaleDimensions, waypointImageList.ImageSize);

		// Main toolbar
		attributesImageList.ImageSize = Brarira.Framework.CE.Program.AutoScaleSize(this.AutoScaleDimensions, attributesImageList.ImageSize);
		// Thirteen buttons are created because the code addresses indices 0 to 12. Images and
		// tooltips are assigned only once the toolbar has a parent.
		toolBar.Buttons.Add(new ToolBarButton());
		toolBar.Buttons.Add(new ToolBarButton());
		toolBar.Buttons.Add(new ToolBarButton());
		toolBar.Buttons.Add(new ToolBarButton());
		toolBar.Buttons.Add(new ToolBarButton());
		toolBar.Buttons.Add(new ToolBarButton());
		toolBar.Buttons.Add(new ToolBarButton());
		toolBar.Buttons.Add(new ToolBarButton());
		toolBar.Buttons.Add(new ToolBarButton());
		toolBar.Buttons.Add(new ToolBarButton());
		toolBar.Buttons.Add(new ToolBarButton());
		toolBar.Buttons.Add(new ToolBarButton());
		toolBar.Buttons.Add(new ToolBarButton());
		toolBar.Buttons[1].Visible = false;
		toolBar.Buttons[0].Visible = false;
		toolBar.Buttons[2].Visible = false;
		toolBar.Buttons[4].Visible = false;
		toolBar.Buttons[8].Visible = false;
		toolBar.Buttons[9].Visible = false;
		toolBar.Buttons[10].Visible = false;
		toolBar.Buttons[11].Visible = false;
		toolBar.Buttons[12].Visible = false;
		toolBar.ButtonClick += new ToolBarButtonClickEventHandler(Command);
		toolBar.ParentChanged +=
			delegate
			{
				toolBar.Buttons[0].ImageIndex = 19;
				toolBar.Buttons[1].ImageIndex = 5;
				toolBar.Buttons[2].ImageIndex = 6;
				toolBar.Buttons[3].ImageIndex = 7;
				toolBar.Buttons[4].ImageIndex = 8;
				toolBar.Buttons[6].ImageIndex = 11;
				toolBar.Buttons[5].ImageIndex = 12;
				toolBar.Buttons[7].ImageIndex = 10;
				toolBar.Buttons[8].ImageIndex = 0;
				toolBar.Buttons[9].ImageIndex = 1;
				toolBar.Buttons[10].ImageIndex = 22;
				toolBar.Buttons[11].ImageIndex = 23;
				toolBar.Buttons[12].ImageIndex = 20;

				toolBar.Buttons[0].ToolTipText = "Refresh";
				toolBar.Buttons[2].ToolTipText = "Add waypoint";
				toolBar.Buttons[4].ToolTipText = "Add log";
				toolBar.Buttons[6].ToolTipText = "Mark as found";
				toolBar.Buttons[5].ToolTipText = "Toggle other";
				toolBar.Buttons[7].ToolTipText = "Toggle archived";
				toolBar.Buttons[8].ToolTipText = "Start navigation";
				toolBar.Buttons[9].ToolTipText = "Stop navigation";
				toolBar.Buttons[10].ToolTipText = "Copy";
				toolBar.Buttons[11].ToolTipText = "Paste";
				toolBar.Buttons[12].ToolTipText = "Save picture";

				return;
			};

		// GPS events arrive off the UI thread, so every handler marshals through Invoke.
		// ObjectDisposedException is swallowed because an event can arrive after the page has been
		// closed.
		Program.Gps.Fix += new Ixrinex.Gps.NmeaEventHandler(GpsFix);
		((Ixrinex.Gps.IGps)Program.Gps).Started +=
			(sender, e) =>
			{
				try
				{
					this.Invoke(new EventHandler(
						(sender1, e1) =>
						{
							currentPositionText.Text = "Stop data";

							// The start and stop buttons are swapped only while the navigate tab
							// is showing, because other tabs use buttons 8 and 9 as hidden.
							switch (mainTabControl.SelectedIndex)
							{
								case 3:
									toolBar.Buttons[8].Visible = false;
									toolBar.Buttons[9].Visible = true;
									break;
							}

							return;
						}));
				}
				catch (ObjectDisposedException) { }
			};
		((Ixrinex.Gps.IGps)Program.Gps).Stopped +=
			(sender, e) =>
			{
				try
				{
					this.Invoke(new EventHandler(
						(sender1, e1) =>
						{
							currentPositionText.Text = "Start data";

							headingText.Text = "Unknown";
							distanceDestinationText.Text = String.Empty;
							bearingText.Text = String.Empty;

							compassPictureBox.Visible = false;

							switch (mainTabControl.SelectedIndex)
							{
								case 3:
									toolBar.Buttons[8].Visible = true;
									toolBar.Buttons[9].Visible = false;
									break;
							}

							return;
						}));
				}
				catch (ObjectDisposedException) { }
			};
	}

	/// <summary>
	/// Each list takes 60% of its tab's height, and the notes box beneath it fills the rest.
	/// </summary>
	internal void ResizeTabLists(object sender, EventArgs e)
	{
		switch (mainTabControl.SelectedIndex)
		{
			case 1:
				descriptionText.Height = (int)(descriptionTab.ClientRectangle.Height * 0.6);
				break;
			case 2:
				waypointListView.Height = (int)(waypointsTab.ClientRectangle.Height * 0.6);
				break;
			case 4:
				logListView.Height = (int)(logsTab.ClientRectangle.Height * 0.6);
				break;
			case 7:
				travelBugListView.Height = (int)(travelBugTab.ClientRectangle.Height * 0.6);
				break;
		}
	}

	private void Command(object sender, ToolBarButtonClickEventArgs e)
	{
		Cursor.Current = Cursors.WaitCursor;

		// Actions are dispatched on the button's image index, not its position in the toolbar. The
		// mapping comes from the ParentChanged handler: button 0 uses image 19 (refresh), 1 uses 5
		// (add), 2 uses 6 (edit), 3 uses 7 (delete), 4 uses 8 (show travel bug), 5 uses 12 (web
		// page), 6 uses 11 (unit convert), 7 uses 10 (navigate), 8 uses 0 (start GPS), 9 uses 1
		// (stop GPS), 10 uses 22 (copy), 11 uses 23 (paste) and 12 uses 20 (spoiler). Changing an
		// ImageIndex there changes which case runs.
		switch (e.Button.ImageIndex)
		{
			case 19:
				using (LogFilterDialog download = new LogFilterDialog())
				{
					download.SetSinceEnabled(false);

					if (mainTabControl.SelectedIndex == 4)
						download.SetMaxCount(true);
					else
						if (mainTabControl.SelectedIndex == 5)
							download.SetDrafts(true);
						else
							if (mainTabControl.SelectedIndex == 7)
								download.SetFavorites(true);
							else
								if (mainTabControl.SelectedIndex == 6)
									download.SetOwn(true);

					if (download.ShowDialog() == DialogResult.Cancel)
						return;

					progressForm = new Brarira.Framework.Forms.Progress();
					progressForm.Show("Downloading", false);

					try
					{
						try
						{
							// The progress handler is attached to Program.Cache each time a
							// refresh runs.
							Program.Cache.Progress +=
								(sender1, e1) =>
								{
									progressForm.ShowProgress(e1);

									return;
								};

							if (download.GetAllLogs() || download.GetOwn())
							{
								Program.Cache.LoadFromWeb(download.GetOwn(), download.GetFound(), download.GetMaxCount(), download.GetDrafts(), download.GetFavorites());
							}
							else
							{
								if (download.GetMaxCount())
									Program.Cache.GetLogsFromWeb();

								if (download.GetDrafts())
									Program.Cache.GetSpoilersFromWeb();

								if (download.GetFound())
									Program.Cache.GetTravelBugsFromWeb();

								if (download.GetFavorites())
									Program.Cache.GetTravelBugsFromWeb();

								if (download.GetFound())
									Program.Cache.GetMapTiles();
							}

							// After a download, every tab's cached view is discarded the same way.
							// Only the current tab is rebuilt straight away.
							logListView.Items.Clear();
							logListView.Visible = false;

							waypointListView.Items.Clear();
							waypointListView.Visible = false;

							pictureBox.Image = null;

							attributesListView.Items.Clear();
							attributesListView.Visible = false;

							travelBugListView.Items.Clear();
							travelBugListView.Visible = false;

							switch (mainTabControl.SelectedIndex)
							{
								case 0:
								case 1:
									ShowCache();
									break;
								case 2:
									ShowWaypoints();
									break;
								case 4:
									ShowCache();
									ShowLogs();
									break;
								case 5:
									ShowSpoilers();
									break;
								case 6:
									ShowAttributes();
									break;
								case 7:
									ShowTravelBugs();
									break;
							}
						}
						catch (Brarira.Framework.ActionCancelledException) { }
						catch (ApplicationException axe)
						{
							MessageBox.Show(axe.Message, Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
						}
						catch (Exception exc)
						{
							MessageBox.Show("Error during download: " + exc.Message, Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
						}
					}
					finally
					{
						// The progress form is always stopped and released, whether the download
						// succeeded, failed or was cancelled.
						progressForm.Stop();
						progressForm.Dispose();
						progressForm = null;
					}
				}

				break;
			case 11:
				{
					//Unit Convert
					Ixrinex.Gps.Position position = null;
					if (mainTabControl.SelectedIndex == 2)
					{
						// This and the other waypoint actions read the first selected row and
						// expect a selection. The buttons that lead here are shown only when a row
						// is selected.
						Waypoint wayp = new Waypoint((int)waypointListView.Items[waypointListView.SelectedIndices[0]].Tag);
						position = wayp.Position;
					}
					else
					{
						position = Program.Cache.Position;
					}
					Ixrinex.Gps.Forms.Convert cf = new Ixrinex.Gps.Forms.Convert();
					cf.ShowDialog(position);
					cf.Dispose();
					cf = null;

					break;
				}
			case 12:
				{
					//Open the web page of the log or the cache
					string url = string.Empty;
					if (mainTabControl.SelectedIndex == 4)
					{
						CacheLog cl = new CacheLog((int)logListView.Items[logListView.SelectedIndices[0]].Tag);
						url = cl.Url;
					}
					else
					{
						url = Program.Cache.Url;
					}

					Process p1 = new Process();
					p1.StartInfo = new ProcessStartInfo(url, String.Empty);
					p1.Start();

					break;
				}
			case 10:
				if (mainTabControl.SelectedIndex == 2)
				{
					Waypoint wayp = new Waypoint((int)waypointListView.Items[waypointListView.SelectedIndices[0]].Tag);
					NavigateTo(wayp.Position);
				}
				else
				{
					NavigateTo(Program.Cache.Position);
				}
				break;
			case 5:
				switch (mainTabControl.SelectedIndex)
				{
					case 3:
						break;
					case 2:
						//Add Waypoint
						using (WaypointEditor waypointDialog = new WaypointEditor())
						{
							Waypoint wayp = new Waypoint();
							wayp.CacheId = Program.Cache.Id;

							// A new waypoint starts at the current GPS position when the receiver
							// is running, and is left at its default otherwise.
							if (((Ixrinex.Gps.IGps)Program.Gps).Status != Ixrinex.Gps.ReceiverStatus.Off)
								wayp.Position = Program.Gps.Position;

							if (waypointDialog.ShowForWaypoint(wayp) != System.Windows.Forms.DialogResult.Cancel)
							{
								ReloadCache();
								ShowWaypoints();
							}
						}
						break;
					case 4:
						//Add Log
						if (NewCacheLog(LogType.Unknown))
						{
							ReloadCache();
							ShowLogs();
						}
						break;
					case 7:
						TravelBug newTrav = new TravelBug();
						newTrav.CacheId = Program.Cache.Id;
						(Parent as MainForm).ShowPage(Function.TravelBugDetail, newTrav);
						break;
				}
				break;
			case 6:
				switch (mainTabControl.SelectedIndex)
				{
					case 2:
						//Edit Waypoint
						using (WaypointEditor waypointDialog = new WaypointEditor())
						{
							Waypoint wayp = new Waypoint((int)waypointListView.Items[waypointListView.SelectedIndices[0]].Tag);
							if (waypointDialog.ShowForWaypoint(wayp) != System.Windows.Forms.DialogResult.Cancel)
							{
								ReloadCache();
								ShowWaypoints();
							}
						}
						break;
					case 4:
						//Edit log
						CacheLog edditCL = new CacheLog((int)logListView.Items[logListView.SelectedIndices[0]].Tag);
						using (LogEditorForm logDialog = new LogEditorForm())
						{
							if (logDialog.EditCacheLog(edditCL) != System.Windows.Forms.DialogResult.Cancel)
							{
								ReloadCache();
								ShowLogs();
							}
						}
						break;
				}
				break;
			case 8:
				{
					//Show Travel Bug
					TravelBug selTrav = new TravelBug((int)travelBugListView.Items[travelBugListView.SelectedIndices[0]].Tag);

					(Parent as MainForm).ShowPage(Function.TravelBugDetail, selTrav);
					break;
				}
			case 7:
				switch (mainTabControl.SelectedIndex)
				{
					case 0:
						if (MessageBox.Show("Are you sure you want to delete this cache?", Brarira.Framework.CE.Program.Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
						{
							Program.Cache.Delete();
							// Program.Cache is cleared before navigating away, so no page keeps
							// using the deleted cache.
							Program.Cache = null;
							((MainForm)Parent).Navigate(Function.CacheList);
						}
						break;
					case 2:
						//Delete Waypoint
						if (MessageBox.Show("Are you sure you want to delete this waypoint?", Brarira.Framework.CE.Program.Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
						{
							Waypoint wayp = new Waypoint((int)waypointListView.Items[waypointListView.SelectedIndices[0]].Tag);
							wayp.Delete();
							waypointListView.Items.RemoveAt(waypointListView.SelectedIndices[0]);
						}
						break;
					case 4:
						//Remove Logs
						if (MessageBox.Show("Are you sure you want to delete your logs?", Brarira.Framework.CE.Program.Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
						{
							Program.Cache.DeleteLogs(false);
							logListView.Items.Clear();
							logNotesText.Text = string.Empty;
							// Once the logs are deleted there is nothing left to remove, so the
							// button is hidden.
							e.Button.Visible = false;
						}
						break;
					case 5:
						//Remove Spoilers
						if (MessageBox.Show("Are you sure you want to delete your spoilers?", Brarira.Framework.CE.Program.Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
						{
							Program.Cache.DeleteSpoilers();
							ShowSpoilers();
							e.Button.Visible = false;
						}
						break;
					case 7:
						//Remove Travel Bug
						if (MessageBox.Show("Are you sure you want to remove this travel bug?", Brarira.Framework.CE.Program.Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
						{
							try
							{
								TravelBug selTrav = new TravelBug((int)travelBugListView.Items[travelBugListView.SelectedIndices[0]].Tag);
								// An Id of -1 detaches the bug from this cache. Any error is
								// ignored and the list is rebuilt either way.
								selTrav.CacheId = -1;
								selTrav.Save();
							}
							catch { }
							ShowTravelBugs();
						}
						break;
				}
				break;
			case 0:
				if (ApplicationHost.StartGps())
				{
					toolBar.Buttons[8].Visible = false;
					toolBar.Buttons[9].Visible = true;
				}
				break;
			case 1:
				Program.Gps.Stop();
				break;
			case 22:
				switch (mainTabControl.SelectedIndex)
				{
					case 1:
						Brarira.Framework.Clipboard.Copy(mainTabControl);
						break;
					default:
						SystemSounds.Beep.Play();
						break;
				}
				break;
			case 23:
				switch (mainTabControl.SelectedIndex)
				{
					case 1:
						Brarira.Framework.Clipboard.Paste(descriptionTab);
						break;
					default:
						SystemSounds.Beep.Play();
						break;
				}
				break;
			case 20:
				OpenSpoiler(sender, e);
				break;
		}

		HideInputPanel();
		Cursor.Current = Cursors.Default;
	}

	private void PuzzleClick(object sender, System.EventArgs e)
	{
		switch (Program.Cache.Type)
		{
			case CacheType.Multi:
			case CacheType.Virtual:
			case CacheType.Event:
				AddWaypoint();
				return;
		}

		MessageBox.Show("There will never be a photo for a " + Program.Cache.Type.ToString() + " cache. Use the compass to find it.", Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
	}

	private void HintsClick(object sender, System.EventArgs e)
	{
		// Pressing Retry runs the hints through EncodeHints and shows them again. Each Retry
		// toggles the text, until Cancel is pressed. The change is only made on the cache object
		// in memory.
		if (MessageBox.Show(Program.Cache.Hints, Brarira.Framework.CE.Program.Title, MessageBoxButtons.RetryCancel, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1) == DialogResult.Retry)
		{
			//Display non-encoded version of hint
			Program.Cache.Hints = Cache.EncodeHints(Program.Cache.Hints);
			HintsClick(sender, e);
		}
	}

	private void DescriptionOpening(object sender, System.EventArgs e)
	{
		// The first two menu items are the font size entries built by the designer, and only the
		// puzzle items added after them are rebuilt.
		while (descriptionContextMenu.MenuItems.Count > 2)
			descriptionContextMenu.MenuItems.RemoveAt(2);

		// This tells ZeroClick whether to read from the description or from the notes box.
		puzzleFromDescription = true;

		CreateMenu(descriptionContextMenu);
	}

	private void IncreaseFontClick(object sender, System.EventArgs e)
	{
		Settings.DescriptionFontSize += 2;
		Settings.Save();

		SetDescriptionFont();
	}

	private void DecreaseFontClick(object sender, System.EventArgs e)
	{
		if (Settings.DescriptionFontSize <= 2)
			return;

		Settings.DescriptionFontSize -= 2;
		Settings.Save();

		SetDescriptionFont();
	}

	private void SetDescriptionFont()
	{
		descriptionText.Font = new Font("Tahoma", Settings.DescriptionFontSize, FontStyle.Regular);
	}

	private void CreateMenu(System.Windows.Forms.ContextMenu cm)
	{
		switch (Program.Cache.Type)
		{
			case CacheType.Multi:
			case CacheType.Virtual:
			case CacheType.Event:
				MenuItem menuItem = new MenuItem();
				menuItem.Text = "Puzzle analysis";
				menuItem.Click += new System.EventHandler(PuzzleClick);
				cm.MenuItems.Add(menuItem);

				menuItem = new MenuItem();
				menuItem.Text = "Paste Latitude";
				menuItem.Click += new EventHandler(ZeroClick);
				cm.MenuItems.Add(menuItem);

				menuItem = new MenuItem();
				menuItem.Text = "Paste Longitude";
				menuItem.Click += new EventHandler(ZeroClick);
				cm.MenuItems.Add(menuItem);

				// This adds one item per letter from A to Z, using character codes 65 to 90.
				for (int i = 0; i < 26; i++)
				{
					char c = Convert.ToChar(65 + i);

					menuItem = new MenuItem();
					menuItem.Text = "Paste Value " + c.ToString();
					menuItem.Click += new EventHandler(ZeroClick);
					cm.MenuItems.Add(menuItem);
				}
				break;
		}
	}

	private void ZeroClick(object sender, EventArgs e)
	{
		System.Windows.Forms.TextBox tb = puzzleFromDescription ? descriptionText : commentsTextBox;
		// With nothing selected, the whole text of the box is used.
		string buffer = tb.SelectedText;
		if (buffer == string.Empty)
			buffer = tb.Text;

		MenuItem selectedMenu = (MenuItem)sender;
		if (selectedMenu.Text.Contains("Latitude"))
			Program.Cache.Puzzle.Latitude = buffer;
		else
			if (selectedMenu.Text.Contains("Longitude"))
				Program.Cache.Puzzle.Longitude = buffer;
			else
			{
				char c = selectedMenu.Text.Substring(12, 1).ToCharArray()[0];
				try
				{
					// The value is parsed and written back in the program culture, so puzzle
					// numbers are stored in one consistent format. Text that does not parse as a
					// number is rejected with a message.
					Program.Cache.Puzzle.Numbers[Convert.ToInt32(c) - 65] = double.Parse(buffer, Program.CultureInfo.NumberFormat).ToString(Program.CultureInfo.NumberFormat);
				}
				catch (Exception)
				{
					MessageBox.Show("Value is not a number.", Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				}
			}
	}

	/// <summary>
	/// Tab indices used throughout this class follow the order the pages are added in
	/// InitializeComponent: 0 details, 1 description, 2 waypoints, 3 navigate, 4 logs, 5 spoilers,
	/// 6 attributes and 7 travel bug. Reordering the tabs breaks every switch on SelectedIndex.
	/// </summary>
	private void OnTabControlSelectedIndexChanged(object sender, System.EventArgs e)
	{
		Cursor.Current = Cursors.WaitCursor;

		SetTabCaptions();

		// This clears any stale processing flag left from a GPS update on another tab.
		isProcessing = false;
		// All buttons are hidden first, and each tab then shows only the ones it uses.
		toolBar.Buttons[0].Visible = false;
		toolBar.Buttons[6].Visible = false;
		toolBar.Buttons[5].Visible = false;
		toolBar.Buttons[7].Visible = false;
		toolBar.Buttons[1].Visible = false;
		toolBar.Buttons[4].Visible = false;
		toolBar.Buttons[3].Visible = false;
		toolBar.Buttons[2].Visible = false;
		toolBar.Buttons[8].Visible = false;
		toolBar.Buttons[9].Visible = false;
		toolBar.Buttons[10].Visible = false;
		toolBar.Buttons[11].Visible = false;
		toolBar.Buttons[12].Visible = false;

		switch (mainTabControl.SelectedIndex)
		{
			case 0:
				toolBar.Buttons[3].Visible = Program.Cache.IsGroundspeak;
				toolBar.Buttons[3].ToolTipText = "View caches website";
				toolBar.Buttons[0].Visible = Program.Cache.IsGroundspeak;
				toolBar.Buttons[6].Visible = true;
				toolBar.Buttons[5].Visible = true;
				toolBar.Buttons[7].Visible = true;
				break;
			case 1:
				toolBar.Buttons[0].Visible = Program.Cache.IsGroundspeak;
				toolBar.Buttons[5].Visible = true;
				toolBar.Buttons[7].Visible = true;
				toolBar.Buttons[10].Visible = true;
				toolBar.Buttons[11].Visible = true;

				if (commentsTextBox.Height < Brarira.Framework.CE.Program.AutoScaleSize(AutoScaleDimensions.Height, 32))
				{
					descriptionText.Height = Brarira.Framework.CE.Program.AutoScaleSize(AutoScaleDimensions.Height, 32);
					descriptionText.Height = commentsTextBox.Height;
				}
				break;
			case 2:
				toolBar.Buttons[0].Visible = Program.Cache.IsGroundspeak;
				toolBar.Buttons[6].Visible = waypointListView.Visible & waypointListView.SelectedIndices.Count != 0;
				toolBar.Buttons[7].Visible = waypointListView.Visible & waypointListView.SelectedIndices.Count != 0;
				toolBar.Buttons[1].Visible = true;
				toolBar.Buttons[1].ToolTipText = "Add waypoint";
				toolBar.Buttons[3].Visible = waypointListView.Visible & waypointListView.SelectedIndices.Count != 0;
				toolBar.Buttons[3].ToolTipText = "Delete waypoint";
				toolBar.Buttons[2].Visible = waypointListView.Visible & waypointListView.SelectedIndices.Count != 0;

				if (!waypointListView.Visible)
					ShowWaypoints();

				break;
			case 3:
				toolBar.Buttons[8].Visible = ((Ixrinex.Gps.IGps)Program.Gps).Status == Ixrinex.Gps.ReceiverStatus.Off;
				toolBar.Buttons[9].Visible = ((Ixrinex.Gps.IGps)Program.Gps).Status != Ixrinex.Gps.ReceiverStatus.Off;

				break;
			case 4:
				toolBar.Buttons[0].Visible = Program.Cache.IsGroundspeak;
				toolBar.Buttons[5].Visible = logListView.Visible & logListView.SelectedIndices.Count != 0;
				toolBar.Buttons[1].Visible = true;
				toolBar.Buttons[1].ToolTipText = "New log";
				toolBar.Buttons[3].Visible = logListView.Visible & logListView.Items.Count != 0;
				toolBar.Buttons[3].ToolTipText = "Remove logs";
				// Edit is offered only for logs that have not been sent yet.
				toolBar.Buttons[2].Visible = logListView.Visible & logListView.SelectedIndices.Count != 0 && ((new CacheLog((int)logListView.Items[logListView.SelectedIndices[0]].Tag)).SendRequired);

				if (!logListView.Visible)
					ShowLogs();
				break;
			case 5:
				toolBar.Buttons[0].Visible = Program.Cache.IsGroundspeak;

				toolBar.Buttons[3].Visible = Program.Cache.Spoilers.Count != 0;
				toolBar.Buttons[3].ToolTipText = "Remove Images";
				toolBar.Buttons[12].Visible = pictureBox.Image != null;

				if (pictureBox.Image == null)
					ShowSpoilers();
				break;
			case 6:
				toolBar.Buttons[0].Visible = Program.Cache.IsGroundspeak;

				// The attribute images are built once. Blank images pad the list so each
				// attribute's image lands at the index equal to its Id, which ShowAttributes
				// relies on when it sets ImageIndex = AttributeId.
				if (attributesImageList.Images.Count == 0)
					foreach (Ixrinex.GeoScout.Attribute attr in Ixrinex.GeoScout.Attribute.GetAttributes())
					{
						// Padding only ever appends, so the attributes must come in ascending Id
						// order for the indices to line up.
						while (attributesImageList.Images.Count < attr.Id)
							attributesImageList.Images.Add(Brarira.Framework.CE.Program.GetResourceImage("geoscout_blankattribute.gif"));

						attributesImageList.Images.Add(attr.Image);
					}

				if (!attributesListView.Visible)
					ShowAttributes();

				break;
			case 7:
				toolBar.Buttons[0].Visible = Program.Cache.IsGroundspeak;
				toolBar.Buttons[1].Visible = true;
				toolBar.Buttons[1].ToolTipText = "Find Travel Bug";
				toolBar.Buttons[4].Visible = travelBugListView.Visible & travelBugListView.SelectedIndices.Count != 0;
				toolBar.Buttons[3].Visible = travelBugListView.Visible & travelBugListView.Items.Count != 0;
				toolBar.Buttons[3].ToolTipText = "Remove Travel Bugs";

				if (!travelBugListView.Visible)
					ShowTravelBugs();

				break;
		}

		Cursor.Current = Cursors.Default;
	}

	private void CommentsGotFocus(object sender, System.EventArgs e)
	{
		// The placeholder text must never be saved as a note. It is cleared on focus and ignored
		// on LostFocus.
		if (commentsTextBox.Text == "Enter your notes here.")
			commentsTextBox.Text = String.Empty;
	}

	private void CommentsLostFocus(object sender, EventArgs e)
	{
		// The cache is saved only when the notes actually changed.
		if (commentsTextBox.Text != Program.Cache.Comments && commentsTextBox.Text != "Enter your notes here.")
		{
			Program.Cache.Comments = commentsTextBox.Text;
			Program.Cache.Save();
		}
	}

	private void CategoryChanged(object sender, System.EventArgs e)
	{
		if (Program.Cache.CategoryId != categoryComboBox.SelectedValue)
		{
			Program.Cache.CategoryId = categoryComboBox.SelectedValue;
			Program.Cache.Save();
		}
	}

	private void CategoryAddButtonClicked(object sender, System.EventArgs e)
	{
		CacheCategory newCategory = new CacheCategory(-1);

		using (InputDialog categoryNameDialog = new InputDialog())
		{
			// An empty or whitespace-only name is treated the same as Cancel.
			if (categoryNameDialog.Prompt("Category", newCategory.Description) == DialogResult.Cancel || categoryNameDialog.GetTrimmedText() == string.Empty)
				return;

			try
			{
				Cursor.Current = Cursors.WaitCursor;
				newCategory.Description = categoryNameDialog.GetTrimmedText();
				newCategory.Save();

				// The combo is refilled so the new category appears, and then selected. Selecting
				// it triggers CategoryChanged, which saves it to the cache.
				categoryComboBox.Fill(CacheCategory.GetCacheCategoryDS().Tables[0], "Description", "Id");
				categoryComboBox.SelectedValue = newCategory.Id;
			}
			catch (Exception oex)
			{
				MessageBox.Show(oex.Message, Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}
	}

	private void OpenSpoiler(object sender, EventArgs e)
	{
		if (Program.Cache.Spoilers.Count == 0)
			return;
		CacheSpoiler spoiler = Program.Cache.Spoilers[spoilerScrollbar.Value];
		Process p1 = new Process();
		p1.StartInfo = new ProcessStartInfo(spoiler.FileName, String.Empty);
		p1.Start();
	}

	private void SpoilerScrollChanged(object sender, System.EventArgs e)
	{
		ShowSpoilerImage(spoilerScrollbar.Value);
	}

	private void GpsFix(object sender, Ixrinex.Gps.NmeaEventArgs e)
	{
		try
		{
			this.Invoke(new System.EventHandler(GpsUpdate));
		}
		catch (ObjectDisposedException) { }
	}

	public void ShowCache()
	{
		// While ignorePage is set, the status combo handler does not save the cache or open a log
		// editor. This is needed because setting SelectedValue below raises SelectedIndexChanged.
		ignorePage = true;
		mainTabControl.SelectedIndex = 0;

		Caption = Program.Cache.Code + " - " + Program.Cache.Name;
		typePictureBox.Image = Brarira.Framework.CE.Program.GetResourceImage(Program.Cache.ImageFile);
		// The ampersand is doubled because labels treat a single & as a mnemonic prefix and would
		// hide it.
		nameLabel.Text = Program.Cache.Name.Replace("&", "&&");

		if (!Program.Cache.Available || Program.Cache.Archived)
			nameLabel.Font = new Font("Tahoma", 9.75f, FontStyle.Strikeout);
		else
			nameLabel.Font = new Font("Tahoma", 9.75f, FontStyle.Bold);

		ownerLabel.Text = "owned by " + Program.Cache.Owner.Replace("&", "&&") + " and created by ";
		if (Program.Cache.Type == CacheType.Letterbox)
			ownerLabel.Text += "letterbox on " + Program.Cache.DateHidden.ToShortDateString();
		else
			ownerLabel.Text += Program.Cache.Size.ToString();

		positionLabel.Text = Program.Cache.Position.ToString();
		difficultyLabel.Text = Program.Cache.Difficulty.ToString();
		terrainLabel.Text = Program.Cache.Terrain.ToString();
		hiddenLabel.Text = Program.Cache.DateHidden.ToShortDateString();
		detailsHelpLabel.Text = Program.Cache.ShortDescription.Replace("&", "&&");
		cacheHelpLabel.Text = "Last Updated:" + (Program.Cache.DateRefreshed == System.DateTime.MinValue ? string.Empty : Program.Cache.DateRefreshed.ToShortDateString());

		string desc = Program.Cache.LongDescription;

		// Descriptions that start with this marker are HTML page fragments. Only the content block
		// is kept, and it is converted to text before display.
		if (desc.StartsWith("<id=\"dle_content\">"))
		{
			desc = Program.GetContent(desc, "<id=\"dle_content\">", "<div class=\"clr\"></div>");
			desc = Program.ReplaceHtml(desc);
		}

		descriptionText.Text = Program.Cache.ShortDescription;
		if (Program.Cache.ShortDescription != string.Empty)
			descriptionText.Text += "\r\n\r\n";
		descriptionText.Text += desc;

		commentsTextBox.Text = Program.Cache.Comments.Trim();
		if (commentsTextBox.Text == string.Empty)
			commentsTextBox.Text = "Enter your notes here.";

		hintsLink.Enabled = Program.Cache.Hints != string.Empty;

		string cardinal = Program.Cache.BearingCardinal(Program.Cache.Bearing());
		arrowPictureBox.Image = Brarira.Framework.CE.Program.GetResourceImage("geoscout_bearing" + cardinal + ".gif");
		distanceLabel.Text = cardinal + " - " + Program.Cache.Distance().ToString("#,##0.00") + Program.DistanceUnitSymbol + " from current position";

		statusComboBox.SelectedValue = (int)Program.Cache.Status;
		dateStatusChangedLabel.Text = Program.Cache.DateStatusChanged == System.DateTime.MinValue ? string.Empty : Program.Cache.DateStatusChanged.ToShortDateString();
		categoryComboBox.Fill(CacheCategory.GetCacheCategoryDS().Tables[0], "Description", "Id");
		categoryComboBox.SelectedValue = Program.Cache.CategoryId;

		destinationText.Text = Program.Cache.Position.ToString();
		distanceDestinationText.Text = string.Empty;
		bearingText.Text = string.Empty;

		// The lists are hidden and cleared so that each tab reloads from the new cache the next
		// time it is selected. The tab change handler reloads a list only when it is not visible.
		waypointListView.Items.Clear();
		waypointListView.Visible = false;

		logListView.Items.Clear();
		logListView.Visible = false;

		attributesListView.Items.Clear();
		attributesListView.Visible = false;

		travelBugListView.Items.Clear();
		travelBugListView.Visible = false;

		pictureBox.Image = null;
		ignorePage = false;
	}

	public void AddWaypoint()
	{
		using (WaypointEditForm puzzleDialog = new WaypointEditForm())
		{
			Cursor.Current = Cursors.WaitCursor;
			// The wait cursor is set before the dialog opens, and Cancel returns without
			// reloading.
			if (puzzleDialog.ShowPuzzleDialog() == System.Windows.Forms.DialogResult.Cancel)
				return;

			ReloadCache();

			// On the waypoints tab the list is refreshed in place. Elsewhere the new waypoint
			// opens in the editor, and the list is hidden so it reloads the next time that tab is
			// shown.
			if (mainTabControl.SelectedIndex == 2)
			{
				ShowWaypoints();
			}
			else
			{
				using (WaypointEditor waypointDialog = new WaypointEditor())
				{
					if (waypointDialog.ShowForWaypoint(puzzleDialog.GetWaypoint()) == DialogResult.OK)
						ReloadCache();

					waypointListView.Visible = false;
				}
			}
		}
	}

	public void NavigateTo(Ixrinex.Gps.Position position)
	{
		// The warning does not stop navigation, and the destination is set anyway.
		if (!Program.Cache.Available || Program.Cache.Archived)
			MessageBox.Show("The cache is currently not available. You will only be able to navigate there using a GPS.", Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);

		Program.NavigateTo = position;
		notifyDetails = true;

		destinationText.Text = Program.NavigateTo.ToString();
		distanceDestinationText.Text = string.Empty;
		bearingText.Text = string.Empty;

		mainTabControl.SelectedIndex = 3;

		// This starts the GPS through the same path as the start button, so the toolbar state
		// stays in step.
		if (((Ixrinex.Gps.IGps)Program.Gps).Status == Ixrinex.Gps.ReceiverStatus.Off && MessageBox.Show("Do you want to start your GPS now?", Brarira.Framework.CE.Program.Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
			Command(this, new ToolBarButtonClickEventArgs(toolBar.Buttons[8]));
	}

	public override void KeyHandled(KeyEventArgs e)
	{
		e.Handled = false;

		// Arrow and keypad 4 or 6 keys move between tabs only while the tab strip has focus. Every
		// other key is passed on.
		if (!mainTabControl.Focused)
			return;

		switch (e.KeyCode)
		{
			case Keys.Left:
			case Keys.D4:
				if (mainTabControl.SelectedIndex == 0)
					return;
				mainTabControl.SelectedIndex -= 1;
				// The handler is called directly here.
				OnTabControlSelectedIndexChanged(this, e);
				break;
			case Keys.Right:
			case Keys.D6:
				if (mainTabControl.SelectedIndex >= mainTabControl.TabPages.Count - 1)
					return;
				mainTabControl.SelectedIndex += 1;
				OnTabControlSelectedIndexChanged(this, e);
				break;
			default:
				return;
		}
		e.Handled = true;
	}

	private void SetTabCaptions()
	{
		// Changing tab captions also resets the GPS processing flag.
		isProcessing = false;

		if (Settings.ShortTabs)
		{
			detailsTab.Text = StringResources.LookupString(-6711894);
			descriptionTab.Text = StringResources.LookupString(-6705207);
			waypointsTab.Text = StringResources.LookupString(-6705214);
			navigateTab.Text = StringResources.LookupString(-6705220);
			spoilersTab.Text = StringResources.LookupString(-6705226);
			attributesTab.Text = StringResources.LookupString(-6705248);
			travelBugTab.Text = StringResources.LookupString(-6703023);
			return;
		}

		detailsTab.Text = "details";
		descriptionTab.Text = StringResources.LookupString(-6717102);
		waypointsTab.Text = "waypoints";
		navigateTab.Text = "navigate";
		spoilersTab.Text = "spoilers";
		attributesTab.Text = "attributes";
		travelBugTab.Text = StringResources.LookupString(-6705301);
	}

	private void ReloadCache()
	{
		// The cache is read again by Id, so any changes saved by the editors show up. Any earlier
		// Program.Cache object must not be used after this.
		Program.Cache = new Cache(Program.Cache.Id);

		// The status controls are only touched when the status really changed. ignorePage stops
		// the combo handler from treating this as a user edit.
		if (statusComboBox.SelectedValue != (int)Program.Cache.Status)
		{
			ignorePage = true;
			statusComboBox.SelectedValue = (int)Program.Cache.Status;
			dateStatusChangedLabel.Text = Program.Cache.DateStatusChanged == System.DateTime.MinValue ? string.Empty : Program.Cache.DateStatusChanged.ToShortDateString();
			typePictureBox.Image = Brarira.Framework.CE.Program.GetResourceImage(StringResources.LookupString(-6705318) + Program.Cache.Type.ToString().ToLower() + ".gif");
			switchStatusButton.Visible = Program.Cache.Status == CacheStatus.Found;
			ignorePage = false;
		}
	}

	private void ShowLogs()
	{
		// Columns, saved widths, sort order and height are set up only the first time a list is
		// shown. Dispose saves widths and sort order only for lists that reached this point.
		if (logListView.Columns.Count == 0)
		{
			logListView.Font = new Font("Tahoma", 7f, FontStyle.Regular);
			logListView.Columns.Add(new Brarira.Windows.Forms.ColumnHeader("Date", 80, HorizontalAlignment.Center) { SortMode = Brarira.Windows.Forms.ListView.SortMode.DateTime });
			logListView.Columns.Add(new Brarira.Windows.Forms.ColumnHeader("By", 80, HorizontalAlignment.Left));
			logListView.Columns.Add(new Brarira.Windows.Forms.ColumnHeader("Type", 50, HorizontalAlignment.Left));
			logListView.Columns.Add(new Brarira.Windows.Forms.ColumnHeader("Notes", 200, HorizontalAlignment.Left));
			logListView.LargeImageList = ApplicationHost.GetImageList();
			logListView.SmallImageList = ApplicationHost.GetImageList();

			logListView.ColumnWidths = Settings.CacheLogListColumnWidths;
			logListView.SortIndex = Settings.CacheLogListSortIndex;

			logListView.Height = (int)(logsTab.ClientRectangle.Height * 0.6);
		}

		// The soft keyboard is disabled while a list is showing.
		if (Parent != null)
			Parent.InputPanel.Enabled = false;

		logNotesText.Text = string.Empty;
		logListView.BeginUpdate();
		logListView.Items.Clear();
		foreach (CacheLog cacheLog in Program.Cache.Logs)
		{
			System.Windows.Forms.ListViewItem lvi = new System.Windows.Forms.ListViewItem(cacheLog.Date.ToShortDateString());
			lvi.SubItems.Add(cacheLog.By);
			lvi.SubItems.Add(cacheLog.Type.ToString());
			lvi.SubItems.Add(cacheLog.Notes);
			lvi.Tag = cacheLog.Id;
			lvi.ImageIndex = cacheLog.ImageIndex;
			logListView.Items.Add(lvi);
		}
		logListView.EndUpdate();

		logListView.Visible = true;
		toolBar.Buttons[3].Visible = logListView.Items.Count != 0;
	}

	private bool NewCacheLog(LogType type)
	{
		using (LogEditorForm logDialog = new LogEditorForm())
		{
			CacheLog logsLog = new CacheLog();
			logsLog.CacheId = Program.Cache.Id;
			// New logs are marked for sending and dated now, under the configured user name.
			logsLog.SendRequired = true;
			logsLog.By = Settings.Username;
			logsLog.Date = DateTime.Now;
			logsLog.Type = type;

			if (logDialog.EditCacheLog(logsLog) == System.Windows.Forms.DialogResult.Cancel)
				return false;

			ReloadCache();
		}
		return true;
	}

	private void ShowTravelBugs()
	{
		if (travelBugListView.Columns.Count == 0)
		{
			travelBugListView.Font = new Font("Tahoma", 7f, FontStyle.Regular);
			travelBugListView.Columns.Add(new Brarira.Windows.Forms.ColumnHeader("Name", 50, HorizontalAlignment.Left));
			travelBugListView.Columns.Add(new Brarira.Windows.Forms.ColumnHeader("Owner", 50, HorizontalAlignment.Left));
			travelBugListView.Columns.Add(new Brarira.Windows.Forms.ColumnHeader("Retrieved", 50, HorizontalAlignment.Left));
			travelBugListView.Columns.Add(new Brarira.Windows.Forms.ColumnHeader("Placed", 50, HorizontalAlignment.Left));
			travelBugListView.Columns.Add(new Brarira.Windows.Forms.ColumnHeader("Code", 50, HorizontalAlignment.Left));
			travelBugListView.Columns.Add(new Brarira.Windows.Forms.ColumnHeader("ID", 50, HorizontalAlignment.Left));

			travelBugListView.ColumnWidths = Settings.TravelBugListColumnWidths;
			travelBugListView.SortIndex = Settings.TravelBugListSortIndex;

			travelBugListView.Height = (int)(travelBugTab.ClientRectangle.Height * 0.6);
		}

		if (Parent != null)
			Parent.InputPanel.Enabled = false;

		travelBugListView.BeginUpdate();
		travelBugListView.Items.Clear();

		foreach (TravelBug selTrav in Program.Cache.TravelBugs)
		{
			System.Windows.Forms.ListViewItem lvi = new System.Windows.Forms.ListViewItem(selTrav.Name);
			lvi.SubItems.Add(selTrav.Owner);
			lvi.SubItems.Add(selTrav.RetrievedCacheCode);
			lvi.SubItems.Add(selTrav.PlacedCacheCode);
			lvi.SubItems.Add(selTrav.Code);
			lvi.SubItems.Add(selTrav.TrackerId);
			lvi.Tag = selTrav.Id;
			travelBugListView.Items.Add(lvi);
			// A retrieved bug shows in green if it was also placed and in red if it was not. Bugs
			// never retrieved keep the default colour.
			if (selTrav.RetrievedDate != System.DateTime.MinValue)
				lvi.ForeColor = selTrav.PlacedDate != System.DateTime.MinValue ? System.Drawing.Color.Green : System.Drawing.Color.Red;
		}
		travelBugListView.EndUpdate();

		travelBugListView.Visible = true;
		toolBar.Buttons[4].Visible = travelBugListView.Visible & travelBugListView.SelectedIndices.Count != 0;
		toolBar.Buttons[3].Visible = travelBugListView.Visible & travelBugListView.Items.Count != 0;
	}

	private void GpsUpdate(object sender, System.EventArgs e)
	{
		switch (mainTabControl.SelectedIndex)
		{
			case 3:
				// Fixes can arrive faster than the compass can be redrawn, so a fix that comes in
				// while the previous one is still being handled is dropped rather than queued. The
				// finally block clears the flag on every exit path, including the early return
				// after the super zoom control is created.
				if (isProcessing)
					return;

				try
				{
					isProcessing = true;

					Ixrinex.Gps.Position position = new Ixrinex.Gps.Position(Settings.PositionFormat, Program.Gps.Latitude, Program.Gps.Longitude);
					currentPositionText.Text = position.ToString();

					// Miles (with yards or feet) show altitude in feet (metres times 3.2808).
					// All other units show metres.
					if (Settings.DistanceUnits == DistanceUnit.MilesYards || Settings.DistanceUnits == DistanceUnit.MilesFeet)
						altitudeText.Text = (Program.Gps.Altitude * 3.2808).ToString("#,##0.00") + " feet";
					else
						altitudeText.Text = Program.Gps.Altitude.ToString("#,##0.00") + " meters";

					// A DOP of zero is shown as an unknown fix.
					if (Program.Gps.DOP == 0)
						fixText.Text = "Unknown";
					else
						fixText.Text = Program.Gps.DOP.ToString() + "D fix";

					// Course is only meaningful while moving, so at zero speed the heading reads
					// Unknown.
					if (Program.Gps.SpeedOverGround == 0)
						headingText.Text = "Unknown";
					else
						headingText.Text = ((int)Program.Gps.CourseMadeGood).ToString().PadLeft(3, '0') + " degrees";

					// Speed is in knots. It is converted to miles per hour with 1.15078 and to
					// kilometres per hour with 1.852, and shown unchanged for nautical units.
					switch (Settings.DistanceUnits)
					{
						case DistanceUnit.MilesYards:
						case DistanceUnit.MilesFeet:
							speedText.Text = (Program.Gps.SpeedOverGround * 1.15078).ToString("#,##0.00");
							break;
						case DistanceUnit.Kilometres:
							speedText.Text = (Program.Gps.SpeedOverGround * 1.852).ToString("#,##0.00");
							break;
						case DistanceUnit.NauticalMiles:
							speedText.Text = (Program.Gps.SpeedOverGround).ToString("#,##0.00");
							break;
					}

					// Position.Distance is converted with 1.15078 for miles and 1.852 for
					// kilometres, so the code treats it as nautical miles. The super zoom
					// threshold of 0.01 is therefore about 18.5 metres.
					bool notify = false;
					if (Program.NavigateTo != null)
					{
						double distance = Ixrinex.Gps.Position.Distance(position, Program.NavigateTo);

						// When the super zoom map is first created, the rest of this update is
						// skipped. The labels and compass catch up on the next fix.
						if (superzoom == null && Settings.UseSuperZoom && distance <= 0.01)
						{
							superzoom = new TrackMapControl();
							superzoom.Dock = DockStyle.Fill;
							navigateTab.Controls.Add(superzoom);
							superzoom.BringToFront();
							return;
						}

						// The map is removed once the user moves back past the threshold or turns
						// the setting off, so it is created again the next time the user gets
						// close.
						if (superzoom != null && (!Settings.UseSuperZoom || distance > 0.01))
						{
							navigateTab.Controls.Remove(superzoom);
							superzoom.Dispose();
							superzoom = null;
						}

						string symbol = Program.DistanceUnitSymbol;

						switch (Settings.DistanceUnits)
						{
							case DistanceUnit.MilesYards:
							case DistanceUnit.MilesFeet:
								distance *= 1.15078;

								if (distance < 1)
								{
									distance *= 1759.9976;
									if (Settings.DistanceUnits == DistanceUnit.MilesYards)
										symbol = "yards";
									else
									{
										distance *= 3;
										symbol = "feet";
									}
									// The proximity notice fires at most once per NavigateTo,
									// because notifyDetails is cleared when it is shown. It is
									// only checked in the short-range branches, so it needs a
									// distance under one unit.
									if (notifyDetails && distance <= Settings.NotifyDetailsDistance)
										notify = true;
								}
								break;
							case DistanceUnit.Kilometres:
								distance *= 1.852;
								if (distance < 1)
								{
									distance *= 1000;
									symbol = "meters";
									if (notifyDetails && distance <= Settings.NotifyDetailsDistance)
										notify = true;
								}
								break;
						}
						distanceDestinationText.Text = distance.ToString("#,##0.00") + " - " + symbol;

						currentBearing = Ixrinex.Gps.Position.Bearing(position, Program.NavigateTo);
						bearingText.Text = currentBearing.ToString().PadLeft(3, '0') + " degrees";
					}

					RotateImages();

					if (notify)
					{
						//Notify user they are close
						notifyDetails = false;
						Notification wpNotify = new Notification();
						wpNotify.Caption = "Getting Close!";
						wpNotify.InitialDuration = 15;
						wpNotify.Text = "You are less than " + distanceDestinationText.Text + " away from your location. You may want to consider switching to a different part of the cache page.";
						wpNotify.Critical = false;
						wpNotify.Visible = true;
					}
				}
				catch (System.Exception exc)
				{
					Brarira.Framework.Program.WriteLog("Error in GpsFix: " + exc.Message + " - " + exc.StackTrace);
				}
				finally
				{
					isProcessing = false;
				}
				break;
		}
	}

	private void RotateImages()
	{
		double gpsHeading = 0;
		if (Program.Gps.SpeedOverGround != 0)
			gpsHeading = Program.Gps.CourseMadeGood;

		// The previous bitmap is disposed before a new one is built on each fix. Without this the
		// device would leak a bitmap per update.
		if (compassPictureBox.Image != null)
		{
			compassPictureBox.Image.Dispose();
			compassPictureBox.Image = null;
		}

		Bitmap bmp = Brarira.Framework.CE.Program.GetResourceImage("GeoScout_Compass.gif");

		using (Graphics gr = Graphics.FromImage(bmp))
		{
			DrawSun(bmp.Width / 2, gr);
			if (headingArrowCheckBox.Checked && Program.Gps.SpeedOverGround != 0)
				DrawArrow(Color.Blue, gpsHeading, bmp.Width / 2, gr);

			if (bearingArrowCheckBox.Checked && Program.NavigateTo != null)
				DrawArrow(Color.Green, currentBearing, bmp.Width / 2, gr);
		}

		// When the compass is not static, the whole drawn rose is rotated by the GPS heading, so
		// the sun and the arrows turn with it. The heading stays 0 while stationary because course
		// is meaningless at zero speed.
		if (!defaultArrowCheckBox.Checked)
			compassPictureBox.Image = BmpRotate.Rotate(bmp, (int)gpsHeading);
		else
			compassPictureBox.Image = bmp;
		compassPictureBox.Visible = true;
	}

	private void DrawSun(double half, Graphics gr)
	{
		// The sun is drawn only while the receiver is tracking, because it needs the latitude to
		// choose the hemisphere.
		if (((Ixrinex.Gps.IGps)Program.Gps).Status != Ixrinex.Gps.ReceiverStatus.OK) return;

		DateTime time = DateTime.Now;
		// Daylight saving time is taken off so the angle follows standard local time.
		if (TimeZone.CurrentTimeZone.IsDaylightSavingTime(DateTime.Now))
			time = time.AddHours(-1);

		// This works like the hour hand of a clock. Hour*30 plus minute*0.5 is the hand's angle on
		// a 12 hour dial, and halving it spreads the angle over a 24 hour dial. For example, 14:30
		// gives (420 + 15) / 2 = 217.5 degrees.
		double course = time.Hour * 30 + time.Minute * 0.5;
		course = course / 2;
		// In the southern hemisphere the sun sits on the opposite side, so the direction is turned
		// through 180 degrees.
		if (Program.Gps.Position.Latitude < 0)
			course += 180;

		double xyAngle = course * Math.PI / 180;

		Bitmap sun = Brarira.Framework.CE.Program.GetResourceImage("geoscout_arrowsun.gif");
		// The sun image sits one and a half sun widths inside the rim, which keeps the whole image
		// within the compass.
		double height = half - sun.Width * 1.5;

		Point pos = new Point((int)(half + height * System.Math.Sin(xyAngle)), (int)(half - height * System.Math.Cos(xyAngle)));

		gr.DrawLine(new Pen(Color.Black), (int)half, (int)half, pos.X, pos.Y);
		gr.DrawImage(sun, pos.X - sun.Width / 2, pos.Y - sun.Width / 2);
	}

	private void DrawArrow(Color colorOfArrow, double bearing, double half, Graphics gr)
	{
		double arrowWidth = 3;

		double xyAngle = bearing * Math.PI / 180;

		Point point3;
		// The arrow is a four point polygon around the centre. Two side points lie 6 px out at
		// right angles to the bearing, the tail lies 12 px behind the centre, and the tip reaches
		// the rim at distance half. The points are listed in the order side, tail, side, tip so
		// the outline does not cross itself.
		Point point2 = new Point((int)(half + arrowWidth * 2 * Math.Sin(xyAngle + Math.PI / 2)), (int)(half - arrowWidth * 2 * System.Math.Cos(xyAngle + Math.PI / 2)));
		Point point1 = new Point((int)(half + arrowWidth * 2 * Math.Sin(xyAngle - Math.PI / 2)), (int)(half - arrowWidth * 2 * System.Math.Cos(xyAngle - Math.PI / 2)));
		Point point4 = new Point((int)(half + half * Math.Sin(xyAngle)), (int)(half - half * System.Math.Cos(xyAngle)));
		point3 = new Point((int)(half - arrowWidth * 4 * Math.Sin(xyAngle)), (int)(half + arrowWidth * 4 * System.Math.Cos(xyAngle)));

		Point[] drawArrow =
		{
			point2,
			point3,
			point1,
			point4
		};

		gr.FillPolygon(new SolidBrush(colorOfArrow), drawArrow);
	}

	private void ShowSpoilers()
	{
		// The value is reset before Maximum is changed so it never sits above the new maximum.
		// Setting it also raises ValueChanged, which can draw image 0.
		spoilerScrollbar.Value = 0;

		int count = Program.Cache.Spoilers.Count;

		if (count == 0)
		{
			spoilerCaptionLabel.Text = "No spoilers available.";
			spoilerScrollbar.Maximum = 0;
			pictureBox.Image = null;

			toolBar.Buttons[12].Visible = false;
		}
		else
		{
			// The scrollbar runs from 0 to count - 1, one position per spoiler.
			spoilerScrollbar.Maximum = count - 1;
			ShowSpoilerImage(spoilerScrollbar.Value);
		}
	}

	private void ShowSpoilerImage(int index)
	{
		// Any failure to load or draw a spoiler leaves the previous image in place without a
		// message.
		try
		{
			CacheSpoiler spoiler = Program.Cache.Spoilers[index];

			spoilerCaptionLabel.Text = "Viewing spoiler " + (index + 1).ToString() + " of " + (spoilerScrollbar.Maximum + 1).ToString() + " - " + spoiler.Name;

			//Work with image
			Bitmap bmp = new Bitmap(spoiler.FileName);

			Bitmap newImage = new Bitmap(pictureBox.Width, pictureBox.Height);
			Graphics graphics = Graphics.FromImage(newImage);
			graphics.FillRectangle(new SolidBrush(Color.White), 0, 0, newImage.Width, newImage.Height);

			double width = bmp.Width;
			double height = bmp.Height;

			// The image is scaled down to fit the width first and then the height, keeping the
			// aspect ratio. It is never scaled up. For example, a 640x480 image in a 232x213 box
			// becomes 232x174 and is centred with offsets 0 and 19.5.
			if (width > newImage.Width)
			{
				double multiplier = newImage.Width / width;
				width *= multiplier;
				height *= multiplier;
			}
			if (height > newImage.Height)
			{
				double multiplier = newImage.Height / height;
				width *= multiplier;
				height *= multiplier;
			}

			double offSetWidth = (newImage.Width - width) / 2;
			double offSetHeight = (newImage.Height - height) / 2;

			graphics.DrawImage(bmp, new Rectangle((int)offSetWidth, (int)offSetHeight, (int)width, (int)height), new Rectangle(0, 0, bmp.Width, bmp.Height), GraphicsUnit.Pixel);

			pictureBox.Image = newImage;
			graphics.Dispose();
		}
		catch { }

		toolBar.Buttons[12].Visible = true;
	}

	private void ShowAttributes()
	{
		if (attributesListView.Columns.Count == 0)
		{
			attributesListView.Font = new Font("Tahoma", 7f, FontStyle.Regular);
			attributesListView.Columns.Add(new Brarira.Windows.Forms.ColumnHeader("Attribute Description", 200, HorizontalAlignment.Left));
		}

		if (Parent != null)
			Parent.InputPanel.Enabled = false;

		attributesListView.BeginUpdate();
		attributesListView.Items.Clear();
		foreach (CacheAttribute cacheAttribute in Program.Cache.Attributes)
		{
			System.Windows.Forms.ListViewItem lvi = new System.Windows.Forms.ListViewItem(cacheAttribute.Name);
			lvi.ImageIndex = cacheAttribute.AttributeId;
			attributesListView.Items.Add(lvi);
		}
		attributesListView.EndUpdate();

		attributesListView.Visible = true;
	}

	private void ShowWaypoints()
	{
		if (waypointListView.Columns.Count == 0)
		{
			waypointListView.Font = new Font("Tahoma", 7f, FontStyle.Regular);
			waypointListView.Columns.Add(new Brarira.Windows.Forms.ColumnHeader("Code", 140, HorizontalAlignment.Left));
			waypointListView.Columns.Add(new Brarira.Windows.Forms.ColumnHeader("Description", 140, HorizontalAlignment.Left));

			waypointListView.ColumnWidths = Settings.WaypointListColumnWidths;
			waypointListView.SortIndex = Settings.WaypointListSortIndex;

			waypointListView.Height = (int)(waypointsTab.ClientRectangle.Height * 0.6);

			waypointImageList.Images.Add(Brarira.Framework.CE.Program.GetResourceImage("geoscout_Waypoint.gif"));
			waypointImageList.Images.Add(Brarira.Framework.CE.Program.GetResourceImage("geoscout_ParkingArea.gif"));
			waypointImageList.Images.Add(Brarira.Framework.CE.Program.GetResourceImage("geoscout_MultiStage.gif"));
			waypointImageList.Images.Add(Brarira.Framework.CE.Program.GetResourceImage("geoscout_FinalLocation.gif"));
			waypointImageList.Images.Add(Brarira.Framework.CE.Program.GetResourceImage("geoscout_References.gif"));
			waypointImageList.Images.Add(Brarira.Framework.CE.Program.GetResourceImage("geoscout_Question.gif"));
		}

		if (Parent != null)
			Parent.InputPanel.Enabled = false;

		waypointListView.BeginUpdate();
		waypointListView.Items.Clear();
		foreach (Waypoint waypoint in Program.Cache.Waypoints)
			AddWaypointListItem(waypoint);
		waypointListView.EndUpdate();

		waypointListView.Visible = true;
		toolBar.Buttons[6].Visible = waypointListView.Visible & waypointListView.SelectedIndices.Count != 0;
		toolBar.Buttons[7].Visible = waypointListView.Visible & waypointListView.SelectedIndices.Count != 0;
		toolBar.Buttons[3].Visible = waypointListView.Visible & waypointListView.SelectedIndices.Count != 0;
		toolBar.Buttons[2].Visible = waypointListView.Visible & waypointListView.SelectedIndices.Count != 0;
	}

	private System.Windows.Forms.ListViewItem AddWaypointListItem(Waypoint wpt)
	{
		System.Windows.Forms.ListViewItem lvi = new System.Windows.Forms.ListViewItem();
		lvi.SubItems.Add(string.Empty);
		CreateWaypointListItem(lvi, wpt);
		waypointListView.Items.Add(lvi);
		return lvi;
	}

	private void CreateWaypointListItem(System.Windows.Forms.ListViewItem lvItem, Waypoint wpt)
	{
		string pos = wpt.Position.ToString();
		// A position of exactly 0,0 is treated as not set and shown with placeholder text instead
		// of coordinates.
		if (wpt.Position.Latitude == 0 && wpt.Position.Longitude == 0)
			pos = StringResources.LookupString(-6706005);

		lvItem.Text = pos;
		lvItem.SubItems[1].Text = wpt.Name;
		lvItem.Tag = wpt.Id;
		// Waypoint type values start at 1, while the image list loaded in ShowWaypoints starts at
		// index 0. The order of the six images added there must therefore match the type values.
		lvItem.ImageIndex = (int)wpt.Type - 1;
	}

	protected override void Dispose(bool disposing)
	{
		// Saving settings must not stop disposal, so any error here is swallowed.
		try
		{
			if (waypointListView.Columns.Count > 0)
			{
				Settings.WaypointListColumnWidths = waypointListView.ColumnWidths;
				Settings.WaypointListSortIndex = waypointListView.SortIndex;
			}

			if (logListView.Columns.Count > 0)
			{
				Settings.CacheLogListColumnWidths = logListView.ColumnWidths;
				Settings.CacheLogListSortIndex = logListView.SortIndex;
			}

			if (travelBugListView.Columns.Count > 0)
			{
				Settings.TravelBugListColumnWidths = travelBugListView.ColumnWidths;
				Settings.TravelBugListSortIndex = travelBugListView.SortIndex;
			}

			Settings.CompassStatic = defaultArrowCheckBox.Checked;
			Settings.CompassShowHeading = headingArrowCheckBox.Checked;
			Settings.CompassShowBearing = bearingArrowCheckBox.Checked;
		}
		catch { }

		if (disposing)
			if (components != null)
				components.Dispose();

		base.Dispose(disposing);
	}

	//Required by the Windows Form Designer
	private IContainer components;

	//NOTE: The following procedure is required by the Windows Form Designer
	//It can be modified using the Windows Form Designer.  
	//Do not modify it using the code editor.
	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CachePage));
		typePictureBox = new PictureBox();
		nameLabel = new Label();
		ownerLabel = new Label();
		positionLabel = new Label();
		difficultyCaptionLabel = new Label();
		terrainCaptionLabel = new Label();
		difficultyLabel = new Label();
		terrainLabel = new Label();
		listingLabel = new Label();
		hiddenCaptionLabel = new Label();
		hiddenLabel = new Label();
		descriptionText = new Brarira.Windows.Forms.TextBox();
		descriptionContextMenu = new ContextMenu();
		increaseFontMenuItem = new MenuItem();
		decreaseFontMenuItem = new MenuItem();
		hintsLink = new LinkLabel();
		distanceLabel = new Label();
		arrowPictureBox = new PictureBox();
		statusLabel = new Label();
		mainTabControl = new TabControl();
		detailsTab = new TabPage();
		detailsPanel = new Panel();
		dateStatusChangedLabel = new Label();
		statusComboBox = new Brarira.Windows.Forms.ComboBox();
		cacheHelpLabel = new Label();
		switchStatusButton = new Brarira.Windows.Forms.ActionButton();
		detailsHelpLabel = new Label();
		descriptionTab = new TabPage();
		commentsTextBox = new Brarira.Windows.Forms.TextBox();
		commentsContextMenu = new ContextMenu();
		commentsSplitter = new Splitter();
		commentsPanel = new Panel();
		addCategoryButton = new Brarira.Windows.Forms.ActionButton();
		categoryComboBox = new Brarira.Windows.Forms.ComboBox();
		categoryLabel = new Label();
		waypointsTab = new TabPage();
		waypointListView = new Brarira.Windows.Forms.ListView();
		waypointImageList = new ImageList();
		waypointsSplitter = new Splitter();
		waypointNotesText = new Brarira.Windows.Forms.TextBox();
		navigateTab = new TabPage();
		fixText = new Label();
		fixLabel = new Label();
		speedLabel = new Label();
		speedText = new Label();
		destinationGroup = new Brarira.Windows.Forms.GroupBox();
		destinationText = new Label();
		bearingLabel = new Label();
		bearingText = new Label();
		distanceDestinationLabel = new Label();
		distanceDestinationText = new Label();
		compassGroup = new Brarira.Windows.Forms.GroupBox();
		bearingArrowCheckBox = new CheckBox();
		headingArrowCheckBox = new CheckBox();
		defaultArrowCheckBox = new CheckBox();
		currentPositionText = new Label();
		headingLabel = new Label();
		headingText = new Label();
		altitudeLabel = new Label();
		altitudeText = new Label();
		compassPictureBox = new PictureBox();
		logsTab = new TabPage();
		logNotesText = new Brarira.Windows.Forms.TextBox();
		logSplitter = new Splitter();
		logListView = new Brarira.Windows.Forms.ListView();
		spoilersTab = new TabPage();
		pictureBox = new PictureBox();
		spoilerCaptionLabel = new Label();
		spoilerScrollbar = new HScrollBar();
		attributesTab = new TabPage();
		attributesListView = new ListView();
		attributesImageList = new ImageList();
		travelBugTab = new TabPage();
		travelBugGoalText = new Brarira.Windows.Forms.TextBox();
		travelBugsSplitter = new Splitter();
		travelBugListView = new Brarira.Windows.Forms.ListView();
		mainTabControl.SuspendLayout();
		detailsTab.SuspendLayout();
		detailsPanel.SuspendLayout();
		descriptionTab.SuspendLayout();
		commentsPanel.SuspendLayout();
		waypointsTab.SuspendLayout();
		navigateTab.SuspendLayout();
		destinationGroup.SuspendLayout();
		compassGroup.SuspendLayout();
		logsTab.SuspendLayout();
		spoilersTab.SuspendLayout();
		attributesTab.SuspendLayout();
		travelBugTab.SuspendLayout();
		SuspendLayout();
		//
		//typePictureBox
		//
		typePictureBox.Location = new Point(4, 4);
		typePictureBox.Name = "typePictureBox";
		typePictureBox.Size = new Size(32, 32);
		typePictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
		typePictureBox.Click += new EventHandler(PuzzleClick);
		//
		//nameLabel
		//
		nameLabel.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left)
					| AnchorStyles.Right));
		nameLabel.Font = new Font("Tahoma", 9.75f, FontStyle.Bold);
		nameLabel.Location = new Point(40, 4);
		nameLabel.Name = "nameLabel";
		nameLabel.Size = new Size(180, 16);
		nameLabel.Text = "Name";
		//
		//ownerLabel
		//
		ownerLabel.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left)
					| AnchorStyles.Right));
		ownerLabel.Font = new Font("Tahoma", 8.25f, FontStyle.Regular);
		ownerLabel.Location = new Point(40, 20);
		ownerLabel.Name = "ownerLabel";
		ownerLabel.Size = new Size(180, 13);
		ownerLabel.Text = StringResources.LookupString(-6706435);
		//
		//positionLabel
		//
		positionLabel.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left)
					| AnchorStyles.Right));
		positionLabel.Font = new Font("Tahoma", 9.75f, FontStyle.Bold);
		positionLabel.Location = new Point(4, 40);
		positionLabel.Name = "positionLabel";
		positionLabel.Size = new Size(232, 16);
		positionLabel.Text = StringResources.LookupString(-6706455);
		//
		//difficultyCaptionLabel
		//
		difficultyCaptionLabel.Font = new Font("Tahoma", 8.25f, FontStyle.Regular);
		difficultyCaptionLabel.Location = new Point(4, 80);
		difficultyCaptionLabel.Name = "difficultyCaptionLabel";
		difficultyCaptionLabel.Size = new Size(52, 13);
		difficultyCaptionLabel.Text = StringResources.LookupString(-6706493);
		//
		//terrainCaptionLabel
		//
		terrainCaptionLabel.Font = new Font("Tahoma", 8.25f, FontStyle.Regular);
		terrainCaptionLabel.Location = new Point(4, 96);
		terrainCaptionLabel.Name = "terrainCaptionLabel";
		terrainCaptionLabel.Size = new Size(52, 13);
		terrainCaptionLabel.Text = StringResources.LookupString(-6706531);
		//
		//difficultyLabel
		//
		difficultyLabel.Font = new Font("Tahoma", 8.25f, FontStyle.Regular);
		difficultyLabel.Location = new Point(56, 80);
		difficultyLabel.Name = "difficultyLabel";
		difficultyLabel.Size = new Size(20, 13);
		difficultyLabel.Text = "0";
		//
		//terrainLabel
		//
		terrainLabel.Font = new Font("Tahoma", 8.25f, FontStyle.Regular);
		terrainLabel.Location = new Point(56, 96);
		terrainLabel.Name = "terrainLabel";
		terrainLabel.Size = new Size(20, 13);
		terrainLabel.Text = "0";
		//
		//listingLabel
		//
		listingLabel.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left)
					| AnchorStyles.Right));
		listingLabel.Font = new Font("Tahoma", 8.25f, FontStyle.Italic);
		listingLabel.Location = new Point(76, 80);
		listingLabel.Name = "listingLabel";
		listingLabel.Size = new Size(144, 12);
		listingLabel.Text = StringResources.LookupString(-6706582);
		//
		//hiddenCaptionLabel
		//
		hiddenCaptionLabel.Font = new Font("Tahoma", 8.25f, FontStyle.Regular);
		hiddenCaptionLabel.Location = new Point(4, 112);
		hiddenCaptionLabel.Name = "hiddenCaptionLabel";
		hiddenCaptionLabel.Size = new Size(52, 13);
		hiddenCaptionLabel.Text = StringResources.LookupString(-6702088);
		//
		//hiddenLabel
		//
		hiddenLabel.Font = new Font("Tahoma", 8.25f, FontStyle.Regular);
		hiddenLabel.Location = new Point(56, 112);
		hiddenLabel.Name = "hiddenLabel";
		hiddenLabel.Size = new Size(70, 13);
		hiddenLabel.Text = StringResources.LookupString(-6706659);
		//
		//descriptionText
		//
		descriptionText.BackColor = Color.White;
		descriptionText.Caption = string.Empty;
		descriptionText.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Normal;
		descriptionText.ContextMenu = descriptionContextMenu;
		descriptionText.DecimalPlaces = 0;
		descriptionText.Dock = DockStyle.Top;
		descriptionText.Font = new Font("Tahoma", 8.25f, FontStyle.Regular);
		descriptionText.IsMandatory = false;
		descriptionText.Location = new Point(0, 28);
		descriptionText.MaxNumericValue = 999999999;
		descriptionText.MinNumericValue = -999999999;
		descriptionText.Multiline = true;
		descriptionText.Name = "descriptionText";
		descriptionText.NumericValue = 0;
		descriptionText.ReadOnly = true;
		descriptionText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
		descriptionText.Size = new Size(240, 178);
		descriptionText.Style = Brarira.Windows.Forms.TextBoxStyle.Text;
		descriptionText.TabIndex = 1;
		//
		//descriptionContextMenu
		//
		descriptionContextMenu.MenuItems.Add(increaseFontMenuItem);
		descriptionContextMenu.MenuItems.Add(decreaseFontMenuItem);
		descriptionContextMenu.Popup += new EventHandler(DescriptionOpening);
		increaseFontMenuItem.Text = "Bigger Font";
		increaseFontMenuItem.Click += new EventHandler(IncreaseFontClick);
		decreaseFontMenuItem.Text = "Smaller Font";
		decreaseFontMenuItem.Click += new EventHandler(DecreaseFontClick);
		//
		//hintsLink
		//
		hintsLink.Font = new Font("Tahoma", 8.25f, FontStyle.Underline);
		hintsLink.Location = new Point(172, 60);
		hintsLink.Name = "hintsLink";
		hintsLink.Size = new Size(48, 13);
		hintsLink.TabIndex = 0;
		hintsLink.Text = "Listing";
		hintsLink.TextAlign = ContentAlignment.TopRight;
		hintsLink.Click += new EventHandler(HintsClick);
		//
		//distanceLabel
		//
		distanceLabel.Font = new Font("Tahoma", 8.25f, FontStyle.Regular);
		distanceLabel.Location = new Point(24, 60);
		distanceLabel.Name = "distanceLabel";
		distanceLabel.Size = new Size(140, 13);
		distanceLabel.Text = "NW - 200 miles from current position";
		//
		//arrowPictureBox
		//
		arrowPictureBox.Location = new Point(4, 60);
		arrowPictureBox.Name = "arrowPictureBox";
		arrowPictureBox.Size = new Size(16, 16);
		arrowPictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
		//
		//statusLabel
		//
		statusLabel.Font = new Font("Tahoma", 8.25f, FontStyle.Regular);
		statusLabel.Location = new Point(4, 136);
		statusLabel.Name = "statusLabel";
		statusLabel.Size = new Size(44, 13);
		statusLabel.Text = StringResources.LookupString(-6706312);
		//
		//mainTabControl
		//
		mainTabControl.Controls.Add(detailsTab);
		mainTabControl.Controls.Add(descriptionTab);
		mainTabControl.Controls.Add(waypointsTab);
		mainTabControl.Controls.Add(navigateTab);
		mainTabControl.Controls.Add(logsTab);
		mainTabControl.Controls.Add(spoilersTab);
		mainTabControl.Controls.Add(attributesTab);
		mainTabControl.Controls.Add(travelBugTab);
		mainTabControl.Dock = DockStyle.Fill;
		mainTabControl.Font = new Font("Tahoma", 8.25f, FontStyle.Regular);
		mainTabControl.Location = new Point(0, 0);
		mainTabControl.Name = "mainTabControl";
		mainTabControl.SelectedIndex = 0;
		mainTabControl.Size = new Size(240, 268);
		mainTabControl.TabIndex = 0;
		mainTabControl.SelectedIndexChanged += new EventHandler(OnTabControlSelectedIndexChanged);
		//
		//detailsTab
		//
		detailsTab.Controls.Add(detailsPanel);
		detailsTab.Location = new Point(0, 0);
		detailsTab.Name = "detailsTab";
		detailsTab.Size = new Size(240, 245);
		detailsTab.Text = "details";
		//
		//detailsPanel
		//
		detailsPanel.AutoScroll = true;
		detailsPanel.Controls.Add(dateStatusChangedLabel);
		detailsPanel.Controls.Add(statusComboBox);
		detailsPanel.Controls.Add(cacheHelpLabel);
		detailsPanel.Controls.Add(switchStatusButton);
		detailsPanel.Controls.Add(detailsHelpLabel);
		detailsPanel.Controls.Add(statusLabel);
		detailsPanel.Controls.Add(arrowPictureBox);
		detailsPanel.Controls.Add(distanceLabel);
		detailsPanel.Controls.Add(hintsLink);
		detailsPanel.Controls.Add(listingLabel);
		detailsPanel.Controls.Add(terrainLabel);
		detailsPanel.Controls.Add(difficultyLabel);
		detailsPanel.Controls.Add(terrainCaptionLabel);
		detailsPanel.Controls.Add(difficultyCaptionLabel);
		detailsPanel.Controls.Add(hiddenCaptionLabel);
		detailsPanel.Controls.Add(hiddenLabel);
		detailsPanel.Controls.Add(positionLabel);
		detailsPanel.Controls.Add(nameLabel);
		detailsPanel.Controls.Add(typePictureBox);
		detailsPanel.Controls.Add(ownerLabel);
		detailsPanel.Dock = DockStyle.Fill;
		detailsPanel.Location = new Point(0, 0);
		detailsPanel.Name = "detailsPanel";
		detailsPanel.Size = new Size(240, 245);
		//
		//dateStatusChangedLabel
		//
		dateStatusChangedLabel.Font = new Font("Tahoma", 8.25f, FontStyle.Regular);
		dateStatusChangedLabel.Location = new Point(181, 136);
		dateStatusChangedLabel.Name = "dateStatusChangedLabel";
		dateStatusChangedLabel.Size = new Size(52, 13);
		dateStatusChangedLabel.Text = StringResources.LookupString(-6706659);
		//
		//statusComboBox
		//
		statusComboBox.Caption = "Active";
		statusComboBox.Font = new Font("Tahoma", 8.25f, FontStyle.Regular);
		statusComboBox.IsMandatory = true;
		statusComboBox.Location = new Point(56, 132);
		statusComboBox.Name = "statusComboBox";
		statusComboBox.ReadOnly = false;
		statusComboBox.SelectedValue = -1;
		statusComboBox.Size = new Size(100, 20);
		statusComboBox.TabIndex = 1;
		statusComboBox.SelectedIndexChanged +=
			(sender, e) =>
			{
				if (!ignorePage)
				{
					Program.Cache.Status = (CacheStatus)Enum.ToObject(typeof(CacheStatus), statusComboBox.SelectedValue);
					Program.Cache.DateStatusChanged = DateTime.Today;
					dateStatusChangedLabel.Text = Program.Cache.DateStatusChanged.ToShortDateString();
					Program.Cache.Save();

					switch (Program.Cache.Status)
					{
						case CacheStatus.NotFound:
							if (NewCacheLog(LogType.NotFound))
							{
								logListView.Items.Clear();
								logListView.Visible = false;
							}
							break;
						case CacheStatus.Found:
							if (NewCacheLog(LogType.Found))
							{
								logListView.Items.Clear();
								logListView.Visible = false;
							}
							break;
					}
				}

				switchStatusButton.Visible = Program.Cache.Status == CacheStatus.Found;

				return;
			};
		//
		//cacheHelpLabel
		//
		cacheHelpLabel.Font = new Font("Tahoma", 8.25f, FontStyle.Regular);
		cacheHelpLabel.Location = new Point(120, 112);
		cacheHelpLabel.Name = "cacheHelpLabel";
		cacheHelpLabel.Size = new Size(100, 13);
		cacheHelpLabel.Text = "Last Updated";
		cacheHelpLabel.TextAlign = ContentAlignment.TopRight;
		//
		//switchStatusButton
		//
		switchStatusButton.Location = new Point(159, 132);
		switchStatusButton.Name = "switchStatusButton";
		switchStatusButton.Size = new Size(20, 20);
		switchStatusButton.SizeMode = PictureBoxSizeMode.StretchImage;
		switchStatusButton.Style = Brarira.Windows.Forms.ActionButtonStyle.Custom;
		switchStatusButton.Visible = false;
		switchStatusButton.Click +=
			(sender, e) =>
			{
				using (LogEditorForm logForm = new LogEditorForm())
				{
					TravelBugLog log = new TravelBugLog();
					log.Type = LogType.Placed;
					log.By = Settings.Username;
					log.CacheId = Program.Cache.Id;
					log.CacheGuid = Program.Cache.Guid;
					log.CacheName = Program.Cache.Name;
					log.CachePosition = Program.Cache.Position;
					log.SendRequired = true;
					log.Date = Program.Cache.DateStatusChanged;

					logForm.EditTravelBugLog(log);
				}

				return;
			};
		//
		//detailsHelpLabel
		//
		detailsHelpLabel.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
					| AnchorStyles.Left)
					| AnchorStyles.Right)));
		detailsHelpLabel.Font = new Font("Tahoma", 8.25f, FontStyle.Regular);
		detailsHelpLabel.Location = new Point(4, 156);
		detailsHelpLabel.Name = "detailsHelpLabel";
		detailsHelpLabel.Size = new Size(216, 58);
		//
		//descriptionTab
		//
		descriptionTab.Controls.Add(commentsTextBox);
		descriptionTab.Controls.Add(commentsSplitter);
		descriptionTab.Controls.Add(descriptionText);
		descriptionTab.Controls.Add(commentsPanel);
		descriptionTab.Location = new Point(0, 0);
		descriptionTab.Name = "descriptionTab";
		descriptionTab.Size = new Size(240, 245);
		descriptionTab.Text = StringResources.LookupString(-6717102);
		//
		//commentsTextBox
		//
		commentsTextBox.BackColor = Color.White;
		commentsTextBox.Caption = string.Empty;
		commentsTextBox.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Normal;
		commentsTextBox.ContextMenu = commentsContextMenu;
		commentsTextBox.DecimalPlaces = 0;
		commentsTextBox.Dock = DockStyle.Fill;
		commentsTextBox.Font = new Font("Tahoma", 8.25f, FontStyle.Regular);
		commentsTextBox.IsMandatory = false;
		commentsTextBox.Location = new Point(0, 209);
		commentsTextBox.MaxNumericValue = 999999999;
		commentsTextBox.MinNumericValue = -999999999;
		commentsTextBox.Multiline = true;
		commentsTextBox.Name = "commentsTextBox";
		commentsTextBox.NumericValue = 0;
		commentsTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
		commentsTextBox.Size = new Size(240, 36);
		commentsTextBox.Style = Brarira.Windows.Forms.TextBoxStyle.Text;
		commentsTextBox.TabIndex = 0;
		commentsTextBox.GotFocus += new System.EventHandler(CommentsGotFocus);
		commentsTextBox.LostFocus += new System.EventHandler(CommentsLostFocus);
		commentsContextMenu.Popup +=
			delegate(object sender, System.EventArgs e)
			{
				commentsContextMenu.MenuItems.Clear();
				puzzleFromDescription = false;
				CreateMenu(commentsContextMenu);
			};
		//
		//commentsSplitter
		//
		commentsSplitter.Dock = DockStyle.Top;
		commentsSplitter.Location = new Point(0, 206);
		commentsSplitter.Name = "commentsSplitter";
		commentsSplitter.Size = new Size(240, 3);
		//
		//commentsPanel
		//
		commentsPanel.Controls.Add(addCategoryButton);
		commentsPanel.Controls.Add(categoryComboBox);
		commentsPanel.Controls.Add(categoryLabel);
		commentsPanel.Dock = DockStyle.Top;
		commentsPanel.Location = new Point(0, 0);
		commentsPanel.Name = "commentsPanel";
		commentsPanel.Size = new Size(240, 28);
		//
		//addCategoryButton
		//
		addCategoryButton.Image = (Image)resources.GetObject(StringResources.LookupString(-6707052));
		addCategoryButton.Location = new Point(200, 4);
		addCategoryButton.Name = "addCategoryButton";
		addCategoryButton.Size = new Size(20, 20);
		addCategoryButton.SizeMode = PictureBoxSizeMode.StretchImage;
		addCategoryButton.Style = Brarira.Windows.Forms.ActionButtonStyle.Custom;
		addCategoryButton.Click += new EventHandler(CategoryAddButtonClicked);
		//
		//categoryComboBox
		//
		categoryComboBox.Caption = "Category";
		categoryComboBox.Font = new Font("Tahoma", 8.25f, FontStyle.Regular);
		categoryComboBox.IsMandatory = false;
		categoryComboBox.Location = new Point(64, 4);
		categoryComboBox.Name = "categoryComboBox";
		categoryComboBox.ReadOnly = false;
		categoryComboBox.SelectedValue = -1;
		categoryComboBox.Size = new Size(132, 20);
		categoryComboBox.TabIndex = 0;
		categoryComboBox.SelectedIndexChanged += new System.EventHandler(CategoryChanged);
		//
		//categoryLabel
		//
		categoryLabel.BackColor = Color.White;
		categoryLabel.Font = new Font("Tahoma", 8.25f, FontStyle.Regular);
		categoryLabel.Location = new Point(4, 6);
		categoryLabel.Name = "categoryLabel";
		categoryLabel.Size = new Size(60, 16);
		categoryLabel.Text = "Category:";
		//
		//waypointsTab
		//
		waypointsTab.Controls.Add(waypointNotesText);
		waypointsTab.Controls.Add(waypointsSplitter);
		waypointsTab.Controls.Add(waypointListView);
		waypointsTab.Location = new Point(0, 0);
		waypointsTab.Name = "waypointsTab";
		waypointsTab.Size = new Size(240, 245);
		waypointsTab.Text = "waypoints";
		//
		//waypointListView
		//
		waypointListView.Dock = DockStyle.Top;
		waypointListView.FullRowSelect = true;
		waypointListView.LargeImageList = waypointImageList;
		waypointListView.Location = new Point(0, 0);
		waypointListView.Name = "waypointListView";
		waypointListView.Size = new Size(240, 163);
		waypointListView.SmallImageList = waypointImageList;
		waypointListView.TabIndex = 0;
		waypointListView.View = System.Windows.Forms.View.Details;
		waypointListView.SelectedIndexChanged +=
			(sender, e) =>
			{
				if (waypointListView.SelectedIndices.Count == 0)
					waypointNotesText.Text = string.Empty;
				else
				{
					Waypoint wayp = new Waypoint((int)waypointListView.Items[waypointListView.SelectedIndices[0]].Tag);
					waypointNotesText.Text = wayp.Notes;
				}

				toolBar.Buttons[6].Visible = waypointListView.SelectedIndices.Count != 0;
				toolBar.Buttons[7].Visible = waypointListView.SelectedIndices.Count != 0;
				toolBar.Buttons[3].Visible = waypointListView.SelectedIndices.Count != 0;
				toolBar.Buttons[2].Visible = waypointListView.SelectedIndices.Count != 0;

				return;
			};
		//
		//waypointImageList
		//
		waypointImageList.ImageSize = new Size(16, 16);
		//
		//waypointsSplitter
		//
		waypointsSplitter.Dock = DockStyle.Top;
		waypointsSplitter.Location = new Point(0, 163);
		waypointsSplitter.Name = "waypointsSplitter";
		waypointsSplitter.Size = new Size(240, 3);
		//
		//waypointNotesText
		//
		waypointNotesText.BackColor = Color.White;
		waypointNotesText.Caption = string.Empty;
		waypointNotesText.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Normal;
		waypointNotesText.DecimalPlaces = 0;
		waypointNotesText.Dock = DockStyle.Fill;
		waypointNotesText.Font = new Font("Tahoma", 8.25f, FontStyle.Regular);
		waypointNotesText.IsMandatory = false;
		waypointNotesText.Location = new Point(0, 166);
		waypointNotesText.MaxNumericValue = 999999999;
		waypointNotesText.MinNumericValue = -999999999;
		waypointNotesText.Multiline = true;
		waypointNotesText.Name = "waypointNotesText";
		waypointNotesText.NumericValue = 0;
		waypointNotesText.ReadOnly = true;
		waypointNotesText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
		waypointNotesText.Size = new Size(240, 79);
		waypointNotesText.Style = Brarira.Windows.Forms.TextBoxStyle.Text;
		waypointNotesText.TabIndex = 2;
		//
		//navigateTab
		//
		navigateTab.Controls.Add(fixText);
		navigateTab.Controls.Add(fixLabel);
		navigateTab.Controls.Add(speedLabel);
		navigateTab.Controls.Add(speedText);
		navigateTab.Controls.Add(destinationGroup);
		navigateTab.Controls.Add(compassGroup);
		navigateTab.Controls.Add(currentPositionText);
		navigateTab.Controls.Add(headingLabel);
		navigateTab.Controls.Add(headingText);
		navigateTab.Controls.Add(altitudeLabel);
		navigateTab.Controls.Add(altitudeText);
		navigateTab.Controls.Add(compassPictureBox);
		navigateTab.Location = new Point(0, 0);
		navigateTab.Name = "navigateTab";
		navigateTab.Size = new Size(232, 242);
		navigateTab.Text = "navigate";
		//
		//fixText
		//
		fixText.Font = new Font("Tahoma", 9.75f, FontStyle.Bold);
		fixText.ForeColor = Color.Black;
		fixText.Location = new Point(36, 75);
		fixText.Name = "fixText";
		fixText.Size = new Size(50, 16);
		//
		//fixLabel
		//
		fixLabel.Font = new Font("Tahoma", 8.5f, FontStyle.Bold);
		fixLabel.ForeColor = Color.Navy;
		fixLabel.Location = new Point(4, 75);
		fixLabel.Name = "fixLabel";
		fixLabel.Size = new Size(30, 16);
		fixLabel.Text = StringResources.LookupString(-6706731);
		//
		//speedLabel
		//
		speedLabel.Font = new Font("Tahoma", 9.75f, FontStyle.Bold);
		speedLabel.ForeColor = Color.Navy;
		speedLabel.Location = new Point(4, 39);
		speedLabel.Name = "speedLabel";
		speedLabel.Size = new Size(30, 16);
		speedLabel.Text = StringResources.LookupString(-6706774);
		//
		//speedText
		//
		speedText.Font = new Font("Tahoma", 9.75f, FontStyle.Bold);
		speedText.ForeColor = Color.Black;
		speedText.Location = new Point(36, 39);
		speedText.Name = "speedText";
		speedText.Size = new Size(50, 16);
		//
		//destinationGroup
		//
		destinationGroup.Controls.Add(destinationText);
		destinationGroup.Controls.Add(bearingLabel);
		destinationGroup.Controls.Add(bearingText);
		destinationGroup.Controls.Add(distanceDestinationLabel);
		destinationGroup.Controls.Add(distanceDestinationText);
		destinationGroup.Font = new Font("Tahoma", 8.25f, FontStyle.Regular);
		destinationGroup.Location = new Point(4, 168);
		destinationGroup.Name = "destinationGroup";
		destinationGroup.Size = new Size(216, 56);
		destinationGroup.TabIndex = 1;
		destinationGroup.TabStop = false;
		destinationGroup.Text = StringResources.LookupString(-6706820);
		//
		//destinationText
		//
		destinationText.Font = new Font("Tahoma", 9.75f, FontStyle.Bold);
		destinationText.ForeColor = Color.Black;
		destinationText.Location = new Point(4, 16);
		destinationText.Name = "destinationText";
		destinationText.Size = new Size(208, 16);
		destinationText.Text = "Unknown";
		//
		//bearingLabel
		//
		bearingLabel.Font = new Font("Tahoma", 9.75f, FontStyle.Bold);
		bearingLabel.ForeColor = Color.Navy;
		bearingLabel.Location = new Point(4, 36);
		bearingLabel.Name = "bearingLabel";
		bearingLabel.Size = new Size(36, 16);
		bearingLabel.Text = StringResources.LookupString(-6706901);
		//
		//bearingText
		//
		bearingText.Font = new Font("Tahoma", 9.75f, FontStyle.Bold);
		bearingText.ForeColor = Color.Black;
		bearingText.Location = new Point(40, 36);
		bearingText.Name = "bearingText";
		bearingText.Size = new Size(64, 16);
		//
		//distanceDestinationLabel
		//
		distanceDestinationLabel.Font = new Font("Tahoma", 9.75f, FontStyle.Bold);
		distanceDestinationLabel.ForeColor = Color.Navy;
		distanceDestinationLabel.Location = new Point(108, 36);
		distanceDestinationLabel.Name = "distanceDestinationLabel";
		distanceDestinationLabel.Size = new Size(36, 16);
		distanceDestinationLabel.Text = StringResources.LookupString(-6707475);
		//
		//distanceDestinationText
		//
		distanceDestinationText.Font = new Font("Tahoma", 9.75f, FontStyle.Bold);
		distanceDestinationText.ForeColor = Color.Black;
		distanceDestinationText.Location = new Point(144, 36);
		distanceDestinationText.Name = "distanceDestinationText";
		distanceDestinationText.Size = new Size(68, 16);
		//
		//compassGroup
		//
		compassGroup.Controls.Add(bearingArrowCheckBox);
		compassGroup.Controls.Add(headingArrowCheckBox);
		compassGroup.Controls.Add(defaultArrowCheckBox);
		compassGroup.Font = new Font("Tahoma", 8.25f, FontStyle.Regular);
		compassGroup.Location = new Point(4, 96);
		compassGroup.Name = "compassGroup";
		compassGroup.Size = new Size(72, 68);
		compassGroup.TabIndex = 0;
		compassGroup.TabStop = false;
		compassGroup.Text = StringResources.LookupString(-6707533);
		//
		//bearingArrowCheckBox
		//
		bearingArrowCheckBox.Checked = true;
		bearingArrowCheckBox.CheckState = CheckState.Checked;
		bearingArrowCheckBox.Font = new Font("Tahoma", 8.25f, FontStyle.Regular);
		bearingArrowCheckBox.ForeColor = Color.Green;
		bearingArrowCheckBox.Location = new Point(4, 48);
		bearingArrowCheckBox.Name = "bearingArrowCheckBox";
		bearingArrowCheckBox.Size = new Size(64, 16);
		bearingArrowCheckBox.TabIndex = 2;
		bearingArrowCheckBox.Text = StringResources.LookupString(-6709616);
		//
		//headingArrowCheckBox
		//
		headingArrowCheckBox.Checked = true;
		headingArrowCheckBox.CheckState = CheckState.Checked;
		headingArrowCheckBox.Font = new Font("Tahoma", 8.25f, FontStyle.Regular);
		headingArrowCheckBox.ForeColor = Color.Blue;
		headingArrowCheckBox.Location = new Point(4, 32);
		headingArrowCheckBox.Name = "headingArrowCheckBox";
		headingArrowCheckBox.Size = new Size(64, 16);
		headingArrowCheckBox.TabIndex = 1;
		headingArrowCheckBox.Text = StringResources.LookupString(-6707582);
		//
		//defaultArrowCheckBox
		//
		defaultArrowCheckBox.Checked = true;
		defaultArrowCheckBox.CheckState = CheckState.Checked;
		defaultArrowCheckBox.Font = new Font("Tahoma", 8.25f, FontStyle.Regular);
		defaultArrowCheckBox.ForeColor = Color.Black;
		defaultArrowCheckBox.Location = new Point(4, 16);
		defaultArrowCheckBox.Name = "defaultArrowCheckBox";
		defaultArrowCheckBox.Size = new Size(64, 16);
		defaultArrowCheckBox.TabIndex = 0;
		defaultArrowCheckBox.Text = StringResources.LookupString(-6707616);
		//
		//currentPositionText
		//
		currentPositionText.Dock = DockStyle.Top;
		currentPositionText.Font = new Font("Tahoma", 9.75f, FontStyle.Bold);
		currentPositionText.ForeColor = Color.Black;
		currentPositionText.Location = new Point(0, 0);
		currentPositionText.Name = "currentPositionText";
		currentPositionText.Size = new Size(232, 16);
		currentPositionText.Text = "Start data";
		currentPositionText.TextAlign = ContentAlignment.TopCenter;
		//
		//headingLabel
		//
		headingLabel.Font = new Font("Tahoma", 9.75f, FontStyle.Bold);
		headingLabel.ForeColor = Color.Navy;
		headingLabel.Location = new Point(4, 21);
		headingLabel.Name = "headingLabel";
		headingLabel.Size = new Size(30, 16);
		headingLabel.Text = "Hdg:";
		//
		//headingText
		//
		headingText.Font = new Font("Tahoma", 9.75f, FontStyle.Bold);
		headingText.ForeColor = Color.Black;
		headingText.Location = new Point(36, 23);
		headingText.Name = "headingText";
		headingText.Size = new Size(50, 16);
		//
		//altitudeLabel
		//
		altitudeLabel.Font = new Font("Tahoma", 9.75f, FontStyle.Bold);
		altitudeLabel.ForeColor = Color.Navy;
		altitudeLabel.Location = new Point(4, 57);
		altitudeLabel.Name = "altitudeLabel";
		altitudeLabel.Size = new Size(30, 16);
		altitudeLabel.Text = StringResources.LookupString(-6707237);
		//
		//altitudeText
		//
		altitudeText.Font = new Font("Tahoma", 9.75f, FontStyle.Bold);
		altitudeText.ForeColor = Color.Black;
		altitudeText.Location = new Point(36, 57);
		altitudeText.Name = "altitudeText";
		altitudeText.Size = new Size(50, 16);
		//
		//compassPictureBox
		//
		compassPictureBox.Location = new Point(88, 18);
		compassPictureBox.Name = "compassPictureBox";
		compassPictureBox.Size = new Size(145, 145);
		compassPictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
		//
		//logsTab
		//
		logsTab.Controls.Add(logNotesText);
		logsTab.Controls.Add(logSplitter);
		logsTab.Controls.Add(logListView);
		logsTab.Location = new Point(0, 0);
		logsTab.Name = "logsTab";
		logsTab.Size = new Size(240, 245);
		logsTab.Text = "log book";
		//
		//logNotesText
		//
		logNotesText.BackColor = Color.White;
		logNotesText.Caption = string.Empty;
		logNotesText.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Normal;
		logNotesText.DecimalPlaces = 0;
		logNotesText.Dock = DockStyle.Fill;
		logNotesText.Font = new Font("Tahoma", 8.25f, FontStyle.Regular);
		logNotesText.IsMandatory = false;
		logNotesText.Location = new Point(0, 166);
		logNotesText.MaxNumericValue = 999999999;
		logNotesText.MinNumericValue = -999999999;
		logNotesText.Multiline = true;
		logNotesText.Name = "logNotesText";
		logNotesText.NumericValue = 0;
		logNotesText.ReadOnly = true;
		logNotesText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
		logNotesText.Size = new Size(240, 79);
		logNotesText.Style = Brarira.Windows.Forms.TextBoxStyle.Text;
		logNotesText.TabIndex = 1;
		//
		//logSplitter
		//
		logSplitter.Dock = DockStyle.Top;
		logSplitter.Location = new Point(0, 163);
		logSplitter.Name = "logSplitter";
		logSplitter.Size = new Size(240, 3);
		//
		//logListView
		//
		logListView.Dock = DockStyle.Top;
		logListView.FullRowSelect = true;
		logListView.Location = new Point(0, 0);
		logListView.Name = "logListView";
		logListView.Size = new Size(240, 163);
		logListView.TabIndex = 0;
		logListView.View = System.Windows.Forms.View.Details;
		logListView.SelectedIndexChanged +=
			(sender, e) =>
			{
				if (logListView.SelectedIndices.Count == 0)
				{
					logNotesText.Text = string.Empty;
					toolBar.Buttons[2].Visible = false;
					toolBar.Buttons[5].Visible = false;
				}
				else
				{
					CacheLog cacheLog = new CacheLog((int)logListView.Items[logListView.SelectedIndices[0]].Tag);
					logNotesText.Text = cacheLog.Notes;
					toolBar.Buttons[2].Visible = cacheLog.SendRequired == true;
					toolBar.Buttons[5].Visible = cacheLog.SendRequired == false && !string.IsNullOrEmpty(cacheLog.Guid);
				}

				return;
			};
		//
		//spoilersTab
		//
		spoilersTab.Controls.Add(pictureBox);
		spoilersTab.Controls.Add(spoilerCaptionLabel);
		spoilersTab.Controls.Add(spoilerScrollbar);
		spoilersTab.Location = new Point(0, 0);
		spoilersTab.Name = "spoilersTab";
		spoilersTab.Size = new Size(232, 242);
		spoilersTab.Text = "spoilers";
		//
		//pictureBox
		//
		pictureBox.Dock = DockStyle.Fill;
		pictureBox.Location = new Point(0, 16);
		pictureBox.Name = "pictureBox";
		pictureBox.Size = new Size(232, 213);
		pictureBox.DoubleClick += new EventHandler(OpenSpoiler);
		//
		//spoilerCaptionLabel
		//
		spoilerCaptionLabel.Dock = DockStyle.Top;
		spoilerCaptionLabel.Font = new Font("Tahoma", 8.25f, FontStyle.Regular);
		spoilerCaptionLabel.Location = new Point(0, 0);
		spoilerCaptionLabel.Name = "spoilerCaptionLabel";
		spoilerCaptionLabel.Size = new Size(232, 16);
		spoilerCaptionLabel.Text = "No spoilers available.";
		//
		//spoilerScrollbar
		//
		spoilerScrollbar.Dock = DockStyle.Bottom;
		spoilerScrollbar.LargeChange = 1;
		spoilerScrollbar.Location = new Point(0, 229);
		spoilerScrollbar.Maximum = 0;
		spoilerScrollbar.Name = "spoilerScrollbar";
		spoilerScrollbar.Size = new Size(232, 13);
		spoilerScrollbar.TabIndex = 1;
		spoilerScrollbar.ValueChanged += new System.EventHandler(SpoilerScrollChanged);
		//
		//attributesTab
		//
		attributesTab.Controls.Add(attributesListView);
		attributesTab.Location = new Point(0, 0);
		attributesTab.Name = "attributesTab";
		attributesTab.Size = new Size(232, 242);
		attributesTab.Text = "attributes";
		//
		//attributesListView
		//
		attributesListView.Dock = DockStyle.Fill;
		attributesListView.Location = new Point(0, 0);
		attributesListView.Name = "attributesListView";
		attributesListView.Size = new Size(232, 242);
		attributesListView.SmallImageList = attributesImageList;
		attributesListView.TabIndex = 0;
		attributesListView.View = System.Windows.Forms.View.List;
		//
		//attributesImageList
		//
		attributesImageList.ImageSize = new Size(20, 20);
		//
		//travelBugTab
		//
		travelBugTab.Controls.Add(travelBugGoalText);
		travelBugTab.Controls.Add(travelBugsSplitter);
		travelBugTab.Controls.Add(travelBugListView);
		travelBugTab.Location = new Point(0, 0);
		travelBugTab.Name = "travelBugTab";
		travelBugTab.Size = new Size(232, 242);
		travelBugTab.Text = "travel bug";
		//
		//travelBugGoalText
		//
		travelBugGoalText.BackColor = Color.White;
		travelBugGoalText.Caption = string.Empty;
		travelBugGoalText.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Normal;
		travelBugGoalText.DecimalPlaces = 0;
		travelBugGoalText.Dock = DockStyle.Fill;
		travelBugGoalText.Font = new Font("Tahoma", 8.25f, FontStyle.Regular);
		travelBugGoalText.IsMandatory = false;
		travelBugGoalText.Location = new Point(0, 166);
		travelBugGoalText.MaxNumericValue = 999999999;
		travelBugGoalText.MinNumericValue = -999999999;
		travelBugGoalText.Multiline = true;
		travelBugGoalText.Name = "travelBugGoalText";
		travelBugGoalText.NumericValue = 0;
		travelBugGoalText.ReadOnly = true;
		travelBugGoalText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
		travelBugGoalText.Size = new Size(232, 76);
		travelBugGoalText.Style = Brarira.Windows.Forms.TextBoxStyle.Text;
		travelBugGoalText.TabIndex = 4;
		//
		//travelBugsSplitter
		//
		travelBugsSplitter.Dock = DockStyle.Top;
		travelBugsSplitter.Location = new Point(0, 163);
		travelBugsSplitter.Name = "travelBugsSplitter";
		travelBugsSplitter.Size = new Size(232, 3);
		//
		//travelBugListView
		//
		travelBugListView.Dock = DockStyle.Top;
		travelBugListView.FullRowSelect = true;
		travelBugListView.Location = new Point(0, 0);
		travelBugListView.Name = "travelBugListView";
		travelBugListView.Size = new Size(232, 163);
		travelBugListView.TabIndex = 1;
		travelBugListView.View = System.Windows.Forms.View.Details;
		travelBugListView.SelectedIndexChanged +=
			(sender, e) =>
			{
				if (travelBugListView.SelectedIndices.Count == 0)
					travelBugGoalText.Text = string.Empty;
				else
				{
					TravelBug travel = new TravelBug((int)travelBugListView.Items[travelBugListView.SelectedIndices[0]].Tag);
					travelBugGoalText.Text = travel.Goal;
				}

				toolBar.Buttons[4].Visible = travelBugListView.Visible && travelBugListView.SelectedIndices.Count != 0;
				toolBar.Buttons[3].Visible = travelBugListView.Visible && travelBugListView.SelectedIndices.Count != 0;

				return;
			};
		//
		//CachePage
		//
		AutoScaleDimensions = new SizeF(96F, 96F);
		AutoScaleMode = AutoScaleMode.Dpi;
		Caption = StringResources.LookupString(-6708013);
		Controls.Add(mainTabControl);
		Name = "CachePage";
		Size = new Size(240, 268);
		mainTabControl.ResumeLayout(false);
		detailsTab.ResumeLayout(false);
		detailsPanel.ResumeLayout(false);
		descriptionTab.ResumeLayout(false);
		commentsPanel.ResumeLayout(false);
		waypointsTab.ResumeLayout(false);
		navigateTab.ResumeLayout(false);
		destinationGroup.ResumeLayout(false);
		compassGroup.ResumeLayout(false);
		logsTab.ResumeLayout(false);
		spoilersTab.ResumeLayout(false);
		attributesTab.ResumeLayout(false);
		travelBugTab.ResumeLayout(false);
		ResumeLayout(false);
	}
}
