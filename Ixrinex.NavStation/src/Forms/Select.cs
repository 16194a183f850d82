/*
 * A modal picker lets the user choose one port, waypoint, route or chart, depending on the
 * Function passed to the constructor, from four tabs: browse by sea area and region, search by
 * name, explore a tree that loads on demand, or pick a saved favourite. Each tab builds its
 * controls on its first visit and loads its data whenever its loaded flag is false; the Refresh
 * button clears all four flags and reloads the current tab. One toolbar drives every action, and
 * each button's position and image index both follow ToolbarAction. New, or a successful Goto,
 * stores the chosen object in _item, sets DialogResult.Yes and closes, and the caller then reads
 * Item.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using Brarira.Data;
using Brarira.Framework;
using Brarira.Windows.Forms;
using Ixrinex.NavStation.Controls;
using Framework = Brarira.Framework;

namespace Ixrinex.NavStation.Forms
{
	
	/// <summary>
	/// Callers construct it with a Function, may set AllowNew, and call ShowDialog. On
	/// DialogResult.Yes they cast Item to Port, Waypoint, Route or Chart to match that Function. On
	/// Cancel, Item still holds the boxed 0 set by ShowDialog, or null if a Goto failed before the
	/// dialog was closed.
	/// </summary>
	public class Select : Form
	{
		#region Methods
		
	    #region NonDesigner
	    
		/// <summary>
		/// Builds the toolbar in code. Each button is added and then addressed by its ToolbarAction
		/// value, so the Add calls must stay in enum order. The same value becomes the button's
		/// ImageIndex, and tbrSelect_ButtonClick switches on it to tell the actions apart. This
		/// must run after InitializeComponent, because it reads imageList.
		/// </summary>
		private void InitializeNonDesigner()
		{
			
			// Initialize Toolbar
			tbrSelect = new ToolBar();
			tbrSelect.Parent = this;
			tbrSelect.ImageList = this.imageList;
			tbrSelect.Buttons.Add(new ToolBarButton());
			tbrSelect.Buttons[ (int) ToolbarAction.Refresh].ImageIndex = (int) ToolbarAction.Refresh;
			tbrSelect.Buttons.Add(new ToolBarButton());
			tbrSelect.Buttons[ (int) ToolbarAction.New].ImageIndex = (int) ToolbarAction.New;
			tbrSelect.Buttons.Add(new ToolBarButton());
			tbrSelect.Buttons[ (int) ToolbarAction.Goto].ImageIndex = (int) ToolbarAction.Goto;
			tbrSelect.Buttons.Add(new ToolBarButton());
			tbrSelect.Buttons[ (int) ToolbarAction.Favorites].ImageIndex = (int) ToolbarAction.Favorites;
			tbrSelect.Buttons.Add(new ToolBarButton());
			tbrSelect.Buttons[ (int) ToolbarAction.Delete].ImageIndex = (int) ToolbarAction.Delete;
			tbrSelect.Buttons.Add(new ToolBarButton());
			tbrSelect.Buttons[ (int) ToolbarAction.Close].ImageIndex = (int) ToolbarAction.Close;
			tbrSelect.ButtonClick +=new ToolBarButtonClickEventHandler(tbrSelect_ButtonClick);
			
		}
	    
	    #endregion
	    
		#region Methods
		
		private void Show()
		{
		}
		
		/// <summary>
		/// This hides Form.ShowDialog rather than overriding it, so _item and the cursor are reset
		/// only when the call goes through a Select reference. Because _item starts each showing as
		/// a boxed 0, a caller that gets Cancel sees 0 rather than a choice left over from an
		/// earlier showing.
		/// </summary>
		public DialogResult ShowDialog()
		{
			_item = 0;
			Cursor.Current = Cursors.Default;
			return base.ShowDialog();
		}
		
		/// <summary>
		/// Builds the Select tab's controls on the first visit, detected by an empty Controls
		/// collection, and then sets the toolbar from the combo's selection. On this tab the user
		/// picks a sea area and then a region, and the region change fills cboItem. The constructor
		/// runs this method first, so locRegion and cmdSelectExport exist before LoadFind or
		/// Refresh touch them.
		/// </summary>
		private void LoadSelect()
		{
			
			if (tabSelectSelect.Controls.Count == 0)
			{
				
				lblSelectTitle = new System.Windows.Forms.Label();
				lblSelectTitle.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold);
				lblSelectTitle.ForeColor = Color.Navy;
				lblSelectTitle.Bounds = new Rectangle(4, 4, 201, 16);
				lblSelectTitle.Parent = tabSelectSelect;
				lblSelectTitle.Text = "Select " + FunctionName;
				
				// lblArea
				lblArea = new System.Windows.Forms.Label();
				lblArea.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular);
				lblArea.Bounds = new Rectangle(4, 28, 48, 20);
				lblArea.Text = "Area:";
				lblArea.Parent = tabSelectSelect;
				
				// locSeaArea
				locSeaArea = new Controls.Location(_function, LocationType.SeaArea);
				locSeaArea.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular);
				locSeaArea.Bounds = new Rectangle(60, 28, 176, 20);
				locSeaArea.SelectedIndexChanged +=new EventHandler(locSeaArea_SelectedIndexChanged);
				locSeaArea.Parent = tabSelectSelect;
				
				// lblRegion
				lblRegion = new System.Windows.Forms.Label();
				lblRegion.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular);
				lblRegion.Bounds = new Rectangle(4, 52, 48, 20);
				lblRegion.Text = "Region:";
				lblRegion.Parent = tabSelectSelect;
				
				// locRegion
				locRegion = new Controls.Location(_function, LocationType.Region);
				locRegion.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular);
				locRegion.Bounds = new Rectangle(60, 52, 176, 20);
				locRegion.locSeaArea = locSeaArea;
				locRegion.SelectedIndexChanged +=new EventHandler(locRegion_SelectedIndexChanged);
				locRegion.Parent = tabSelectSelect;
				
				// lblItem
				lblItem = new System.Windows.Forms.Label();
				lblItem.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular);
				lblItem.Bounds = new Rectangle(4, 76, 48, 20);
				lblItem.Parent = tabSelectSelect;
				lblItem.Text = FunctionName + ":";
				
				// cboItem
				cboItem = new Brarira.Windows.Forms.ComboBox();
				cboItem.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular);
				// The combo stays disabled until a region is chosen and
				// locRegion_SelectedIndexChanged fills it.
				cboItem.Enabled = false;
				cboItem.Bounds = new Rectangle(60, 76, 176, 20);
				cboItem.SelectedIndexChanged +=new EventHandler(cboItem_SelectedIndexChanged);
				cboItem.Parent = tabSelectSelect;

				// cmdSelectExport
				cmdSelectExport = new Button();
				cmdSelectExport.Enabled = false;
				cmdSelectExport.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular);
				cmdSelectExport.Bounds = new Rectangle(172, 100, 64, 20);
				cmdSelectExport.Text = "Export";
				// The Export button starts hidden; LoadFind shows it only for Ports and Waypoints,
				// and only when the device owner name equals a fixed string.
				cmdSelectExport.Visible = false;
				cmdSelectExport.Click +=new EventHandler(cmdSelectExport_Click);
				cmdSelectExport.Parent = tabSelectSelect;
				
			}
		
			if (!_selectLoaded)
			{
				_selectLoaded = true;
			}
			
			// Initialise Toolbar
			tbrSelect.Buttons[ (int) ToolbarAction.Delete].Visible = false;
			// Delete applies only to favourites, so it is always hidden here. Goto and Favorites
			// show only while an item is selected in the combo.
			tbrSelect.Buttons[ (int) ToolbarAction.Goto].Visible = (cboItem.SelectedIndex != -1 );
			tbrSelect.Buttons[ (int) ToolbarAction.Favorites ].Visible = (cboItem.SelectedIndex != -1 );

		}
		
		/// <summary>
		/// Builds the Find tab. The columns depend on _function and must line up, in order, with
		/// the sub-items that cmdSearch_Click adds. For Ports the columns are Port, Tides,
		/// Position, Area, Region, Id; for Routes they are only Route, No., Id.
		/// </summary>
		private void LoadFind()
		{
			
			if (tabSelectFind.Controls.Count == 0)
			{
				
				lblFindTitle = new System.Windows.Forms.Label();
				lblFindTitle.Font = new Font("Microsoft Sans Serif", 8.5f, FontStyle.Bold);
				lblFindTitle.ForeColor = Color.Navy;
				lblFindTitle.Bounds = new Rectangle(4, 4, 121, 16);
				lblFindTitle.Parent = tabSelectFind;
				lblFindTitle.Text = "Select " + FunctionName;
				
				// lblFindName
				lblFindName = new System.Windows.Forms.Label();
				lblFindName.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular);
				lblFindName.Bounds = new Rectangle(4, 28, 88, 20);
				lblFindName.Text = "Names matching:";
				lblFindName.Parent = tabSelectFind;
				
				// txtFindName
				txtFindName = new Brarira.Windows.Forms.TextBox();
				txtFindName.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular);
				txtFindName.Bounds = new Rectangle(92, 28, 120, 20);
				txtFindName.MaxLength = 0;
				txtFindName.Text = "";
				txtFindName.Parent = tabSelectFind;
				
				// cmdSearch
				cmdSearch = new Brarira.Windows.Forms.ActionButton();
				cmdSearch.Style = Brarira.Windows.Forms.ActionButtonStyle.Find;
				cmdSearch.Bounds = new Rectangle(216, 28, 20, 20);
				cmdSearch.Click +=new EventHandler(cmdSearch_Click);
				cmdSearch.Parent = tabSelectFind;
				
				// lvwFind
				lvwFind = new System.Windows.Forms.ListView();
				lvwFind.Font = new Font("MS Sans Serif", 7f, FontStyle.Regular);
				lvwFind.FullRowSelect = true;
				lvwFind.Bounds = new Rectangle(4, 52, 232, 188);
				lvwFind.View = View.Details;
				lvwFind.SelectedIndexChanged +=new EventHandler(lvwFind_SelectedIndexChanged);
				lvwFind.Parent = tabSelectFind;
				lvwFind.Columns.Add(FunctionName, 80, HorizontalAlignment.Left);
				if (_function == Function.Ports)
				{
					lvwFind.Columns.Add("Tides", 40, HorizontalAlignment.Center);
				}
				if (_function == Function.Routes)
				{
					lvwFind.Columns.Add("No.", 40, HorizontalAlignment.Left);
				}
				if (_function == Function.Waypoints)
				{
					lvwFind.Columns.Add("Code", 40, HorizontalAlignment.Left);
				}
				if (_function == Function.Charts)
				{
					lvwFind.Columns.Add("Reference", 120, HorizontalAlignment.Left);
				}
				if (_function == Function.Ports || _function == Function.Waypoints)
				{
					lvwFind.Columns.Add("Position", 120, HorizontalAlignment.Left);
					// This sets a button that lives on the Select tab, which already exists
					// because the constructor loads that tab first.
					cmdSelectExport.Visible = Framework.Application.DeviceOwnerName == "Jordan Fields";
				}
				if (_function != Function.Routes)
				{
					lvwFind.Columns.Add("Area", 80, HorizontalAlignment.Left);
					lvwFind.Columns.Add("Region", 80, HorizontalAlignment.Left);
				}
				// This zero-width column holds the record Id. It is always the last column, so
				// Goto and Favorites read the Id from the final sub-item.
				lvwFind.Columns.Add("Id", 0, HorizontalAlignment.Left);
				
			}

			// On the first visit, or after Refresh, the search text and the results are cleared,
			// so results from before a refresh are never shown.
			if (!_findLoaded)
			{
				txtFindName.Text = "";
				lvwFind.Items.Clear();
				tbrSelect.Buttons[ (int) ToolbarAction.Goto].Visible = false;
				tbrSelect.Buttons[ (int) ToolbarAction.Favorites].Visible = false;
				_findLoaded = true;
			}

			// Initialise Toolbar
			tbrSelect.Buttons[ (int) ToolbarAction.Delete ].Visible = false;
			// Goto and Favorites follow whether any result row is selected.
			tbrSelect.Buttons[ (int) ToolbarAction.Goto].Visible = (lvwFind.SelectedIndices.Count != 0);
			tbrSelect.Buttons[ (int) ToolbarAction.Favorites].Visible = (lvwFind.SelectedIndices.Count != 0);

		}
		
		/// <summary>
		/// Builds the Explore tree. The first character of a node's tag gives its type and the rest
		/// gives a record Id: "B" for the root, "A" plus an Id for sea areas, "R" plus an Id for
		/// regions, "P" plus an Id for selectable items, and "D" for placeholder children. Areas
		/// and regions each get one "Dummy" child so the tree shows an expand marker, and
		/// tvwExplore_BeforeExpand replaces that child with real children on the first expansion.
		/// </summary>
		private void LoadExplore()
		{

			if (tabSelectExplore.Controls.Count == 0)
			{
				
				// tvwExplore
				tvwExplore = new TreeView();
				tvwExplore.Font = new Font("MS Sans Serif", 7f, FontStyle.Regular);
				tvwExplore.ImageIndex = -1;
				tvwExplore.SelectedImageIndex = -1;
				tvwExplore.Bounds = new Rectangle(4, 28, 232, 212);
				tvwExplore.AfterSelect +=new TreeViewEventHandler(tvwExplore_AfterSelect);
				tvwExplore.BeforeExpand +=new TreeViewCancelEventHandler(tvwExplore_BeforeExpand);
				tvwExplore.Parent = tabSelectExplore;
				
				// lblExploreTitle
				lblExploreTitle = new Label();
				lblExploreTitle.Font = new Font("Microsoft Sans Serif", 8.5f, FontStyle.Bold);
				lblExploreTitle.ForeColor = Color.Navy;
				lblExploreTitle.Bounds = new Rectangle(4, 4, 121, 16);
				lblExploreTitle.Parent = tabSelectExplore;
				lblExploreTitle.Text = "Select " + FunctionName;
				
			}

			if (!_exploreLoaded)
			{
				
				// BeginUpdate and EndUpdate wrap the rebuild so the tree redraws once rather than
				// once per added node.
				tvwExplore.BeginUpdate();
				tvwExplore.Nodes.Clear();
				TreeNode Node = tvwExplore.Nodes.Add("Areas");
				Node.Tag = "B";
				SqlCeDataReader R = Ixrinex.NavStation.Controls.Location.GetValidSeaAreas(_function);
				while (R.Read())
				{
					TreeNode N = Node.Nodes.Add(Sql.DBString(R["Name"]).ToString());
					// For example, a sea area with Id 7 gets the tag "A7".
					N.Tag = "A" + Sql.DBInt32(R["Id"]);
					TreeNode CN = N.Nodes.Add("Dummy");
					CN.Tag = "D";
				}
				R.Close();
				
				// Expands the root so the sea areas are visible at once.
				tvwExplore.Nodes[0].Expand();
				
				tvwExplore.EndUpdate();
				
				_exploreLoaded = true;
				
			}
			
			// Initialise Toolbar
			TreeNode SelectedNode = tvwExplore.SelectedNode;
			tbrSelect.Buttons[ (int) ToolbarAction.Delete ].Visible = false;
			// Only item leaves, tagged "P", can be opened or added to favourites. With no
			// selection, or with the root, an area or a region selected, both buttons are hidden.
			if (SelectedNode == null || SelectedNode.Tag.ToString().Substring(0, 1) != "P")
			{
				tbrSelect.Buttons[ (int) ToolbarAction.Goto].Visible = false;
				tbrSelect.Buttons[ (int) ToolbarAction.Favorites].Visible = false;
			}
			else
			{
				tbrSelect.Buttons[ (int) ToolbarAction.Goto].Visible = true;
				tbrSelect.Buttons[ (int) ToolbarAction.Favorites].Visible = true;
			}

		}
		
		/// <summary>
		/// Fills the Favourites list from the settings store. Favourites are kept per function
		/// under a key such as "PortFavorites", as a Hashtable that maps display text to the Id
		/// held as a string. Each entry becomes a ComboItem whose value is the parsed Id. Hashtable
		/// enumeration has no defined order, so the list order need not match the order in which
		/// favourites were added.
		/// </summary>
		private void LoadFavorites()
		{
			
			if (tabSelectFavourites.Controls.Count == 0)
			{
				
				// lblFavoritesTitle
				lblFavoritesTitle = new Label();
				lblFavoritesTitle.Font = new Font("Microsoft Sans Serif", 8.5f, FontStyle.Bold);
				lblFavoritesTitle.ForeColor = Color.Navy;
				lblFavoritesTitle.Bounds = new Rectangle(4, 4, 89, 16);
				lblFavoritesTitle.Parent = tabSelectFavourites;
				lblFavoritesTitle.Text = "Select " + FunctionName;
				
				// lstFavourites
				lstFavorites = new ListBox();
				lstFavorites.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular);
				lstFavorites.Bounds = new Rectangle(4, 28, 232, 212);
				lstFavorites.SelectedIndexChanged +=new EventHandler(lstFavorites_SelectedIndexChanged);
				lstFavorites.Parent = tabSelectFavourites;

			}

			if (!_favoritesLoaded)
			{

				lstFavorites.Items.Clear();
				
				Hashtable Favorites = Settings.GetFavorites(FunctionName + "Favorites");
				System.Collections.IDictionaryEnumerator Enumerator = Favorites.GetEnumerator();
				while (Enumerator.MoveNext())
				{
					// A stored value that is not an integer makes Int32.Parse throw out of this
					// method.
					ComboItem FavItem = new ComboItem(Int32.Parse(Enumerator.Value.ToString()), Enumerator.Key.ToString());
					lstFavorites.Items.Add(FavItem);
				}

				_favoritesLoaded = true;

			}
			
			// Initialise Toolbar
			tbrSelect.Buttons[ (int) ToolbarAction.Goto].Visible = (lstFavorites.SelectedIndex != -1);
			tbrSelect.Buttons[ (int) ToolbarAction.Favorites ].Visible = false;
			tbrSelect.Buttons[ (int) ToolbarAction.Delete].Visible = (lstFavorites.SelectedIndex != -1);
			
		}
		
		#endregion

		#region Events

		/// <summary>
		/// All four tab pages share this paint handler. It draws a black rule across the page at y
		/// = 20, just under the title labels, which sit at y = 4 with height 16.
		/// </summary>
		private void tabSelect_Paint(object sender, PaintEventArgs e)
		{

			e.Graphics.DrawLine(new Pen(Color.Black), 0, 20, 240, 20);
			
		}
		
		/// <summary>
		/// Dispatches on the tab index, which follows the order the pages are added in
		/// InitializeComponent: 0 Select, 1 Find, 2 Explore, 3 Favourites. Any other index loads
		/// nothing. The constructor and Refresh also call this method directly, with null event
		/// arguments.
		/// </summary>
		private void tabSelect_SelectedIndexChanged(object sender, System.EventArgs e)
		{

			Cursor.Current = Cursors.WaitCursor;
			
			switch (this.tabSelect.SelectedIndex)
			{
				
				case 0 :

					LoadSelect();
					
					break;
				
				case 1 :

					LoadFind();
					
					break;
				
				case 2 :
					
					LoadExplore();
					
					break;

				case 3 :
					
					LoadFavorites();

					break;
					
			}
			
			Cursor.Current = Cursors.Default;
			
		}
		
		/// <summary>
		/// Changing the sea area makes the loaded items stale. The combo is emptied and disabled,
		/// and Goto, Favorites and Export stay off until a region change fills the combo again.
		/// </summary>
		private void locSeaArea_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			cboItem.Items.Clear();
			cboItem.Enabled = false;
			tbrSelect.Buttons[ (int) ToolbarAction.Goto].Visible = false;
			tbrSelect.Buttons[ (int) ToolbarAction.Favorites ].Visible = false;
			cmdSelectExport.Enabled = false;
		}
		
		/// <summary>
		/// Fills cboItem with the items of the chosen region. An Id of -1 means no region is
		/// chosen, so the combo is cleared and disabled, and Export is disabled. Refresh also calls
		/// this method to reload the combo.
		/// </summary>
		private void locRegion_SelectedIndexChanged(object sender, System.EventArgs e)
		{

			Cursor.Current = Cursors.WaitCursor;
			
			if (locRegion.Id == -1)
			{
				cboItem.Items.Clear();
				cboItem.Enabled = false;
				cmdSelectExport.Enabled = false;
			}
			else
			{
				string Sql = "";
				if (_function == Function.Charts)
				{
					// A chart is matched to the region of its standard port.
					Sql = "SELECT Chart.* FROM Port INNER JOIN Chart ON Port.Id = Chart.StandardPortId" 
						+ " WHERE Port.RegionId = " + locRegion.Id.ToString() 
						+ " ORDER BY Name";
				}
				else if (_function == Function.Routes)
				{
					// A route counts for every region that holds one of its waypoints. DISTINCT
					// keeps a route that has several waypoints in the region to a single row.
					Sql = "SELECT DISTINCT Route.Id, Route.Name FROM Route INNER JOIN RouteWaypoint"
						+ " ON Route.Id = RouteWaypoint.RouteId INNER JOIN Waypoint"
						+ " ON RouteWaypoint.WaypointId = Waypoint.Id"
						+ " WHERE Waypoint.RegionId = " + locRegion.Id.ToString()
						+ " ORDER BY Route.Name";					
				}
				else
				{
					// The table name comes from FunctionName, so Function.Ports queries table Port
					// and Function.Waypoints queries table Waypoint.
					Sql = "SELECT * FROM " + FunctionName + " WHERE RegionId = " + locRegion.Id.ToString() + " ORDER BY Name";
				}
				// The combo's value is the Id column and its display is the Name column.
				cboItem.Load(Framework.Application.DataAccess.ExecuteSQLReader(Sql), "Id", "Name");
				cboItem.Enabled = true;
				cmdSelectExport.Enabled = true;
			}
			
			// Initialise Toolbar
			tbrSelect.Buttons[ (int) ToolbarAction.Goto].Visible = false;
			tbrSelect.Buttons[ (int) ToolbarAction.Favorites].Visible = false;

			Cursor.Current = Cursors.Default;
			
	}
		
		private void cboItem_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Initialise Toolbar
			tbrSelect.Buttons[ (int) ToolbarAction.Goto].Visible = (cboItem.SelectedIndex != -1);
			tbrSelect.Buttons[ (int) ToolbarAction.Favorites ].Visible = (cboItem.SelectedIndex != -1);
		}
		
		/// <summary>
		/// Exports the ports of the chosen region, together with their PortHarmonics rows, into one
		/// XML file through DataSet.WriteXml. The DataSet is named "Port", which becomes the XML
		/// root element, and it holds two tables, Port and PortHarmonics. Any exception is shown in
		/// a message box instead of being passed on, and the cursor is restored either way. If the
		/// user cancels the save dialog, nothing happens.
		/// </summary>
		private void cmdSelectExport_Click(object sender, System.EventArgs e)
		{

			SaveFileDialog SaveFileDialog = new SaveFileDialog();
			SaveFileDialog.InitialDirectory=Framework.Application.Location;
			SaveFileDialog.FileName=locRegion.Name + ".xml";
			SaveFileDialog.Filter="XML files (*.xml)|*.xml|All files (*.*)|*.*";
			SaveFileDialog.FilterIndex=1;

			if(SaveFileDialog.ShowDialog() == DialogResult.OK)
			{

				Cursor.Current = Cursors.WaitCursor;
				
				try
				{

					SqlCeCommand SQLCmd;
					
					// Create dataset with relevant tides
					DataSet Set = new DataSet("Port");
				
					// The query uses a positional ? placeholder, which the single parameter added
					// on the next line fills.
					SQLCmd = Framework.Application.DataAccess.SQLCommand("SELECT * FROM Port WHERE RegionId = ?");
					SQLCmd.Parameters.Add("@RegionId", System.Data.SqlDbType.Int).Value = locRegion.Id;
					Framework.Application.DataAccess.FillTable(Set, SQLCmd, "Port");

					SQLCmd = Framework.Application.DataAccess.SQLCommand("SELECT PortHarmonics.* FROM PortHarmonics INNER JOIN Port ON PortHarmonics.PortId = Port.Id WHERE Port.RegionId = ?");
					SQLCmd.Parameters.Add("@RegionId", System.Data.SqlDbType.Int).Value = locRegion.Id;
					Framework.Application.DataAccess.FillTable(Set, SQLCmd, "PortHarmonics");

					// Save data
					Set.WriteXml(SaveFileDialog.FileName);
					
					MessageBox.Show("The export completed successfully." , Framework.Application.Title,
						MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
					
				}
				catch (Exception ex)
				{
					MessageBox.Show("The following error occurred trying to export:\n" + ex.Message , Framework.Application.Title,
						MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				}

				Cursor.Current = Cursors.Default;
				
			}

		}
		
		/// <summary>
		/// Runs a name search and fills lvwFind. The trimmed text needs at least three characters,
		/// so "ab " is refused with a message. The text is wrapped in % on both sides, so "bay"
		/// matches any name containing "bay". Each query selects exactly the columns that the row
		/// loop reads for that function.
		/// </summary>
		private void cmdSearch_Click(object sender, System.EventArgs e)
		{

			if (txtFindName.Text.Trim().Length < 3)
			{
				MessageBox.Show("At least three letters of the name are required." , Framework.Application.Title,
					MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
			}
			else
			{

				Cursor.Current = Cursors.WaitCursor;

				// Initialise Toolbar
				tbrSelect.Buttons[ (int) ToolbarAction.Goto].Visible = false;
				tbrSelect.Buttons[ (int) ToolbarAction.Favorites].Visible = false;
				
				lvwFind.Items.Clear();

				string Sql = "";
				switch (_function)
				{
					case Function.Ports:
						Sql = "SELECT Port.Id, Port.Name, Port.TidalDataTypeId, Port.Latitude, Port.Longitude, SeaArea.Name AS SeaAreaName, Region.Name AS RegionName FROM Port" +
							" INNER JOIN Region ON Port.RegionId = Region.Id" +
							" INNER JOIN SeaArea ON Region.SeaAreaId = SeaArea.Id" +
							" WHERE Port.Name LIKE " + Brarira.Data.Sql.SQLString("%" + txtFindName.Text.Trim() + "%") + 
							" ORDER BY Port.Name";
						break;
					case Function.Waypoints:
						Sql = "SELECT Waypoint.Id, Waypoint.GPSCode, Waypoint.Name, Waypoint.Latitude, Waypoint.Longitude, SeaArea.Name AS SeaAreaName, Region.Name AS RegionName FROM Waypoint" +
							" INNER JOIN Region ON Waypoint.RegionId = Region.Id" +
							" INNER JOIN SeaArea ON Region.SeaAreaId = SeaArea.Id" +
							" WHERE Waypoint.Name LIKE " + Brarira.Data.Sql.SQLString("%" + txtFindName.Text.Trim() + "%") + 
							" ORDER BY Waypoint.Name";
						break;
					case Function.Routes:
						Sql = "SELECT Route.Id, Route.Number, Route.Name FROM Route" +
							" WHERE Route.Name LIKE " + Brarira.Data.Sql.SQLString("%" + txtFindName.Text.Trim() + "%") + 
							" ORDER BY Route.Number, Route.Name";
						break;
					case Function.Charts:
						Sql = "SELECT Chart.Id, Chart.Reference, Chart.Name, SeaArea.Name AS SeaAreaName, Region.Name AS RegionName FROM Chart" +
							" INNER JOIN Port ON Chart.StandardPortId = Port.Id" +
							" INNER JOIN Region ON Port.RegionId = Region.Id" +
							" INNER JOIN SeaArea ON Region.SeaAreaId = SeaArea.Id" +
							" WHERE Chart.Name LIKE " + Brarira.Data.Sql.SQLString("%" + txtFindName.Text.Trim() + "%") + 
							" ORDER BY Chart.Reference";
						break;
					default:
						break;
				}
				SqlCeDataReader R = Framework.Application.DataAccess.ExecuteSQLReader(Sql);
				while (R.Read())
				{
					ListViewItem LI = new ListViewItem(Brarira.Data.Sql.DBString(R["Name"]));
					if (_function == Function.Ports)
					{
						// A port with no tidal data shows "No"; any other type shows "Yes".
						LI.SubItems.Add( (TidalDataType) Brarira.Data.Sql.DBInt32(R["TidalDataTypeId"]) == TidalDataType.None ? "No" : "Yes");
					}
					if (_function == Function.Routes)
					{
						LI.Text = Brarira.Data.Sql.DBString(R["Name"]);
						LI.SubItems.Add( Brarira.Data.Sql.DBInt32(R["Number"]).ToString() );
					}
					if (_function == Function.Waypoints)
					{
						LI.SubItems.Add(Brarira.Data.Sql.DBString(R["GPSCode"]));
					}
					if (_function == Function.Charts)
					{
						LI.SubItems.Add(Brarira.Data.Sql.DBString(R["Reference"]));
					}
					if (_function == Function.Ports || _function == Function.Waypoints)
					{
						// Latitude and longitude are combined into one formatted Position column.
						Position Position = new Position(Brarira.Data.Sql.DBFloat(R["Latitude"]), Brarira.Data.Sql.DBFloat(R["Longitude"]));
						LI.SubItems.Add(Position.ToString());
					}
					if (_function != Function.Routes)
					{
						LI.SubItems.Add(Brarira.Data.Sql.DBString(R["SeaAreaName"]));
						LI.SubItems.Add(Brarira.Data.Sql.DBString(R["RegionName"]));
					}
					// The Id is added last, to match the zero-width column created in LoadFind.
					LI.SubItems.Add(Brarira.Data.Sql.DBInt32(R["Id"]).ToString());
					lvwFind.Items.Add(LI);
				}
				R.Close();
				
				Cursor.Current = Cursors.Default;
				
				// An empty result shows a message such as "No ports found matching this name."
				// When there are results, disabling the InputPanel hides the on-screen keyboard.
				if (lvwFind.Items.Count == 0)
				{
					MessageBox.Show("No " + FunctionName.ToLower() + "s found matching this name." , Framework.Application.Title,
						MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				}
				else
				{
					inputPanel.Enabled = false;
				}
			}
		}
		
		/// <summary>
		/// Fills a node's children on its first expansion. The test for a single child tagged "D"
		/// is true only while the placeholder is still there, so later expansions keep the children
		/// already loaded. An area tagged "A12" gets the regions of area 12, each with its own
		/// placeholder. A region tagged "R5" gets item leaves tagged "P" plus their Id, with no
		/// placeholder, so the leaves cannot be expanded.
		/// </summary>
		private void tvwExplore_BeforeExpand(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		{
			
			Cursor.Current = Cursors.WaitCursor;
			if (e.Node.Nodes.Count == 1 && e.Node.Nodes[0].Tag.ToString() == "D")
			{
				tvwExplore.BeginUpdate();
				e.Node.Nodes.Clear();
				switch (e.Node.Tag.ToString().Substring(0, 1))
				{
					case ("A") :
						// Substring(1) strips the type letter, so "A12" gives area Id 12.
						SqlCeDataReader SA = Ixrinex.NavStation.Controls.Location.GetValidRegions(_function, Int32.Parse(e.Node.Tag.ToString().Substring(1)));
						while (SA.Read())
						{
							TreeNode N = e.Node.Nodes.Add(Brarira.Data.Sql.DBString(SA["Name"]));
							N.Tag = "R" + Brarira.Data.Sql.DBInt32(SA["Id"]);
							TreeNode CN = N.Nodes.Add("Dummy");
							CN.Tag = "D";
						}
						SA.Close();
						break;
					case ("R") :
						int RegionId = Int32.Parse(e.Node.Tag.ToString().Substring(1));
						string Sql = "";
						switch (_function)
						{
							case (Function.Ports):
								Sql = "SELECT Id, Name FROM Port WHERE Port.RegionId = " + RegionId.ToString() + " ORDER BY Name";
								break;
							case (Function.Waypoints):
								Sql = "SELECT Id, Name FROM Waypoint WHERE RegionId = " + RegionId.ToString() + " ORDER BY Name";
								break;
							case (Function.Routes):
								// This is the same route-by-waypoint query as on the Select tab,
								// returning only Id and Name for the tree.
								Sql += "SELECT DISTINCT Route.Id, Route.Name FROM Route INNER JOIN RouteWaypoint"
									+ " ON Route.Id = RouteWaypoint.RouteId INNER JOIN Waypoint"
									+ " ON RouteWaypoint.WaypointId = Waypoint.Id"
									+ " WHERE Waypoint.RegionId = " + RegionId.ToString() 
									+ " ORDER BY Route.Name";					
								break;
							case (Function.Charts):
								Sql = "SELECT Chart.Id, Chart.Name FROM Port INNER JOIN Chart On Port.Id = Chart.StandardPortId" 
									+ " WHERE Port.RegionId = " + RegionId.ToString() 
									+ " ORDER BY Chart.Name";
								break;
							default:
								break;
						}
						SqlCeDataReader R = Framework.Application.DataAccess.ExecuteSQLReader(Sql);
						while (R.Read())
						{
							TreeNode N = e.Node.Nodes.Add(Brarira.Data.Sql.DBString(R["Name"]));
							N.Tag = "P" + Brarira.Data.Sql.DBInt32(R["Id"]);
						}
						R.Close();
						break;
				}
				tvwExplore.EndUpdate();
			}
			Cursor.Current = Cursors.Default;
			
		}
		
		/// <summary>
		/// Shows Goto and Favorites only for item leaves with "P" tags; selecting the root, an area
		/// or a region hides them. An ObjectDisposedException thrown while setting the buttons is
		/// caught and ignored.
		/// </summary>
		private void tvwExplore_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// Initialise Toolbar
			try
			{
				tbrSelect.Buttons[ (int) ToolbarAction.Goto].Visible = false;
				tbrSelect.Buttons[ (int) ToolbarAction.Favorites ].Visible = false;
				if (e.Node.Tag.ToString().Substring(0, 1) == "P")
				{
					tbrSelect.Buttons[ (int) ToolbarAction.Goto].Visible = true;
					tbrSelect.Buttons[ (int) ToolbarAction.Favorites ].Visible = true;
				}
			}
			catch (ObjectDisposedException)
			{
			}
		}
		
		private void lvwFind_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Initialise Toolbar
			tbrSelect.Buttons[ (int) ToolbarAction.Goto].Visible = (lvwFind.SelectedIndices.Count != 0);
			tbrSelect.Buttons[ (int) ToolbarAction.Favorites].Visible = (lvwFind.SelectedIndices.Count != 0);
		}
		
		private void lstFavorites_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Initialise Toolbar
			tbrSelect.Buttons[ (int) ToolbarAction.Goto].Visible = (lstFavorites.SelectedIndex != -1);
			tbrSelect.Buttons[ (int) ToolbarAction.Delete].Visible = (lstFavorites.SelectedIndex != -1);
		}
		
		/// <summary>
		/// Handles every toolbar button, identified by its ImageIndex, which equals its
		/// ToolbarAction value. Goto and Favorites take an Id R from whichever tab is showing; if
		/// nothing is selected, they warn the user and return with the dialog still open. New and a
		/// successful Goto set _item, set DialogResult.Yes and close the dialog; Close sets Cancel.
		/// </summary>
		private void tbrSelect_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{

			int R = -1;
			
			switch (e.Button.ImageIndex)
			{

				// New
				case (int) ToolbarAction.New :
					
					switch (_function)
					{
						case Function.Ports:
							// New builds each type with Id -1, the same value this form uses
							// elsewhere to mean no region is chosen.
							_item = new Port(-1);
							break;
						case Function.Waypoints:
							_item = new Waypoint(-1);
							break;
						case Function.Routes:
							_item = new Route(-1);
							break;
						case Function.Charts:
							_item = new Chart(-1);
							break;
					}

					DialogResult = DialogResult.Yes;
					Close();
					break;

				// Refresh
				case (int) ToolbarAction.Refresh :
					
					// The order matters. First the region's item combo is refilled, then every
					// loaded flag is cleared, then the current tab's loader runs so that tab
					// reloads at once. The other tabs reload on their next visit.
					locRegion_SelectedIndexChanged(sender, e);
					_selectLoaded = false;
					_findLoaded = false;
					_exploreLoaded = false;
					_favoritesLoaded = false;
					tabSelect_SelectedIndexChanged(this, null);
					
					break;
					
				// Go To
				case (int) ToolbarAction.Goto :
					
					switch (tabSelect.SelectedIndex)
					{
						case 0:
							if (cboItem.SelectedIndex == -1)
							{
								MessageBox.Show("A " + FunctionName.ToLower() + " must be selected." , Framework.Application.Title,
									MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
								return;
							}
							else
							{
								R = cboItem.SelectedValue;
							}
							break;
						case 1:
							if (lvwFind.SelectedIndices.Count == 0)
							{
								MessageBox.Show("A " + FunctionName.ToLower() + " must be selected." , Framework.Application.Title,
									MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
								return;
							}
							else
							{
								ListViewItem LI = lvwFind.Items[lvwFind.SelectedIndices[0]];
								// The last sub-item is the hidden Id column. A Ports row has six
								// sub-items, the item text included, so its Id is at index 5.
								R = Int32.Parse(LI.SubItems[LI.SubItems.Count - 1].Text);
							}
							break;
						case 2:
							TreeNode SelectedNode = tvwExplore.SelectedNode;
							if (SelectedNode == null || SelectedNode.Tag.ToString().Substring(0, 1) != "P")
							{
								MessageBox.Show("A " + FunctionName.ToLower() + " must be selected." , Framework.Application.Title,
									MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
								return;
							}
							else
							{
								// Only nodes tagged "P" reach this line, so Substring(1) is the
								// item Id; "P42" gives 42.
								R = Int32.Parse(SelectedNode.Tag.ToString().Substring(1));
							}
							break;
						case 3:
							if (lstFavorites.SelectedIndex == -1)
							{
								MessageBox.Show("A " + FunctionName.ToLower() + " must be selected." , Framework.Application.Title,
									MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
								return;
							}
							else
							{
								ComboItem Favourite = (ComboItem) lstFavorites.SelectedItem;
								R = Favourite.Value;
							}
							break;
						default:
							return;
					}
					
					// If a constructor throws ApplicationException, _item becomes null and a
					// message suggests refreshing. The break then skips the closing steps, so the
					// dialog stays open.
					try
					{
						switch (_function)
						{
							case Function.Ports:
								_item = new Port(R);
								break;
							case Function.Waypoints:
								_item = new Waypoint(R);
								break;
							case Function.Routes:
								_item = new Route(R);
								break;
							case Function.Charts:
								_item = new Chart(R);
								break;
						}
					}
					catch (ApplicationException)
					{
						_item = null;
						MessageBox.Show("The selected item cannot be located.\nPlease use the toolbar to refresh the data.", Framework.Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
						break;
					}
					
					DialogResult = DialogResult.Yes;
					Close();
					break;

				// Favourites
				case (int) ToolbarAction.Favorites :
					
					// Favourites can be added only from tabs 0 to 2. On the Favourites tab the
					// default branch returns, and LoadFavorites hides this button there.
					string SelectedItem = String.Empty;
					
					switch (tabSelect.SelectedIndex)
					{
						case 0:
							if (cboItem.SelectedIndex == -1)
							{
								MessageBox.Show("A " + FunctionName.ToLower() + " must be selected." , Framework.Application.Title,
									MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
								return;
							}
							else
							{
								R = cboItem.SelectedValue;
								SelectedItem = cboItem.SelectedText;
							}
							break;
						case 1:
							if (lvwFind.SelectedIndices.Count == 0)
							{
								MessageBox.Show("A " + FunctionName.ToLower() + " must be selected." , Framework.Application.Title,
									MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
								return;
							}
							else
							{
								ListViewItem LI = lvwFind.Items[lvwFind.SelectedIndices[0]];
								R = Int32.Parse(LI.SubItems[LI.SubItems.Count - 1].Text);
								SelectedItem = LI.Text;
							}
							break;
						case 2:
							TreeNode SelectedNode = tvwExplore.SelectedNode;
							if (SelectedNode == null || SelectedNode.Tag.ToString().Substring(0, 1) != "P")
							{
								MessageBox.Show("A " + FunctionName.ToLower() + " must be selected." , Framework.Application.Title,
									MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
								return;
							}
							else
							{
								R = Int32.Parse(SelectedNode.Tag.ToString().Substring(1));
								SelectedItem = SelectedNode.Text;
							}
							break;
						default:
							return;
					}
					
					try
					{
						// The display text is the Hashtable key. Any exception raised before the
						// list Add, such as a second favourite with the same text, is swallowed by
						// the empty catch and leaves the list unchanged.
						Settings.GetFavorites(FunctionName + "Favorites").Add(SelectedItem, R.ToString());
						Settings.Save();
						ComboItem FavItem = new ComboItem(R, SelectedItem);
						lstFavorites.Items.Add(FavItem);
					}
					catch
					{
					}
					
					break;
				
				// Delete
				case (int) ToolbarAction.Delete :
					
					// Delete acts only on the Favourites tab. It removes the entry by its display
					// text, which is the Hashtable key, saves the settings and removes the list
					// row. It then hides Goto and Delete, because no row is selected after the
					// removal.
					switch (tabSelect.SelectedIndex)
					{
						case 3:
							if (lstFavorites.SelectedIndex == -1)
							{
								MessageBox.Show("A " + FunctionName.ToLower() + " must be selected." , Framework.Application.Title,
									MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
							}
							else
							{
								ComboItem Favourite = (ComboItem) lstFavorites.SelectedItem;
								Settings.GetFavorites(FunctionName + "Favorites").Remove(Favourite.Text);
								Settings.Save();
								lstFavorites.Items.RemoveAt(lstFavorites.SelectedIndex);
								tbrSelect.Buttons[ (int) ToolbarAction.Goto].Visible = false;
								tbrSelect.Buttons[ (int) ToolbarAction.Delete].Visible = false;
							}
							break;
					}
					break;

				// Close
				case (int) ToolbarAction.Close :

					DialogResult = DialogResult.Cancel;
					Close();
					break;

			}

		}

		#endregion

		#endregion

		#region Properties
		
	    /// <summary>
	    /// Returns the boxed 0 set when ShowDialog starts, a Port, Waypoint, Route or Chart after
	    /// New or a successful Goto, or null after a failed Goto.
	    /// </summary>
	    public object Item
		{
			get
			{
				return _item;
			}
		}
		
		/// <summary>
		/// This property reads and writes the New button's visibility directly, so it works only
		/// after the constructor has built the toolbar.
		/// </summary>
		public bool AllowNew
		{
			get
			{
				return (tbrSelect.Buttons[ (int) ToolbarAction.New ].Visible);
			}
			set
			{
				tbrSelect.Buttons[ (int) ToolbarAction.New ].Visible = value;
			}
		}
		
		/// <summary>
		/// Drops the last character of the enum name, so "Ports" becomes "Port". The result is used
		/// for table names, labels, messages and the favourites settings key.
		/// </summary>
		private string FunctionName
		{
			get
			{
				return _function.ToString().Substring(0, _function.ToString().Length - 1);
			}
			
		}
		
		#endregion
		
		#region Fields
		
		// Arguments
		private Function _function;
		private object _item;
		
		// UI
		private System.Windows.Forms.TabControl tabSelect;
		private System.Windows.Forms.TabPage tabSelectSelect;
		private System.Windows.Forms.TabPage tabSelectFind;
		private System.Windows.Forms.TabPage tabSelectExplore;
		private System.Windows.Forms.TabPage tabSelectFavourites;
		private System.Windows.Forms.Button cmdSelectExport;
		private Controls.Location locSeaArea;
		private Controls.Location locRegion;
		private Brarira.Windows.Forms.ComboBox cboItem;
		private System.Windows.Forms.Label lblSelectTitle;
		private System.Windows.Forms.Label lblArea;
		private System.Windows.Forms.Label lblRegion;
		private System.Windows.Forms.Label lblItem;
		private ActionButton cmdSearch;
		private Brarira.Windows.Forms.TextBox txtFindName;
		private System.Windows.Forms.Label lblFindTitle;
		private System.Windows.Forms.Label lblFindName;
		private System.Windows.Forms.Label lblExploreTitle;
		private ListBox lstFavorites;
		private System.Windows.Forms.Label lblFavoritesTitle;
		private System.Windows.Forms.ListView lvwFind;
		private TreeView tvwExplore;
		/// <summary>
		/// cmdSearch_Click disables this InputPanel once a search returns rows.
		/// </summary>
		private InputPanel inputPanel;
		private System.Windows.Forms.ToolBar tbrSelect;
		private System.Windows.Forms.ImageList imageList;
		private System.Windows.Forms.MainMenu mnuMain;
		
		// Internal
		private bool _selectLoaded = false;
		/// <summary>
		/// Each flag records whether its tab's data is loaded. The Load methods set the flags and
		/// Refresh clears all four.
		/// </summary>
		private bool _findLoaded = false;
		private bool _exploreLoaded = false;
		private bool _favoritesLoaded = false;
		
		// Enumerations
		private enum ToolbarAction
		{
			/// <summary>
			/// Each value is both a toolbar button position and that button's image index in
			/// imageList. This order, the Add order in InitializeNonDesigner and the image order in
			/// InitializeComponent must all agree.
			/// </summary>
			Refresh = 0,
			New = 1,
			Goto = 2,
			Favorites = 3,
			Delete = 4,
			Close = 5,
		}

		#endregion
		
		#region Constructor
		
		/// <summary>
		/// The order matters: InitializeComponent creates imageList and the tab pages, which
		/// InitializeNonDesigner and LoadSelect then use.
		/// </summary>
		public Select(Function function)
		{
			
			_function = function;

			InitializeComponent();
			InitializeNonDesigner();

			// Select first tab; it is already selected, so no change event loads it. The toolbar
			// lies in the client area here, above the tabs.
			tabSelect.SelectedIndex = 0;
			tabSelect_SelectedIndexChanged(this, null);
			tabSelect.Dock = DockStyle.Fill;
			
		}
	    
		#endregion
		
		#region Destructor
		
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}
		
		#endregion

		#region Designer Generated Code

	    /// <summary>
	    /// Required method for Designer support - do not modify
	    /// the contents of this method with the code editor.
	    /// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Select));
			this.tabSelect = new System.Windows.Forms.TabControl();
			this.tabSelectSelect = new System.Windows.Forms.TabPage();
			this.tabSelectFind = new System.Windows.Forms.TabPage();
			this.tabSelectExplore = new System.Windows.Forms.TabPage();
			this.tabSelectFavourites = new System.Windows.Forms.TabPage();
			this.inputPanel = new Microsoft.WindowsCE.Forms.InputPanel();
			this.mnuMain = new System.Windows.Forms.MainMenu();
			this.imageList = new System.Windows.Forms.ImageList();
			this.tabSelect.Controls.Add(this.tabSelectSelect);
			this.tabSelect.Controls.Add(this.tabSelectFind);
			this.tabSelect.Controls.Add(this.tabSelectExplore);
			this.tabSelect.Controls.Add(this.tabSelectFavourites);
			this.tabSelect.SelectedIndex = 0;
			this.tabSelect.Size = new System.Drawing.Size(426, 268);
			this.tabSelect.SelectedIndexChanged += new System.EventHandler(this.tabSelect_SelectedIndexChanged);
			// 
			// tabSelectSelect
			// 
			this.tabSelectSelect.Location = new System.Drawing.Point(4, 4);
			this.tabSelectSelect.Size = new System.Drawing.Size(418, 242);
			this.tabSelectSelect.Text = "Select";
			this.tabSelectSelect.Paint += new System.Windows.Forms.PaintEventHandler(this.tabSelect_Paint);
			// 
			// tabSelectFind
			// 
			this.tabSelectFind.Location = new System.Drawing.Point(4, 4);
			this.tabSelectFind.Size = new System.Drawing.Size(418, 242);
			this.tabSelectFind.Text = "Find";
			this.tabSelectFind.Paint += new System.Windows.Forms.PaintEventHandler(this.tabSelect_Paint);
			// 
			// tabSelectExplore
			// 
			this.tabSelectExplore.Location = new System.Drawing.Point(4, 4);
			this.tabSelectExplore.Size = new System.Drawing.Size(418, 242);
			this.tabSelectExplore.Text = "Explore";
			this.tabSelectExplore.Paint += new System.Windows.Forms.PaintEventHandler(this.tabSelect_Paint);
			// 
			// tabSelectFavourites
			// 
			this.tabSelectFavourites.Location = new System.Drawing.Point(4, 4);
			this.tabSelectFavourites.Size = new System.Drawing.Size(418, 242);
			this.tabSelectFavourites.Text = "Favourites";
			this.tabSelectFavourites.Paint += new System.Windows.Forms.PaintEventHandler(this.tabSelect_Paint);
			// 
			// imageList
			// 
			this.imageList.Images.Add((System.Drawing.Image)(resources.GetObject("resource")));
			this.imageList.Images.Add((System.Drawing.Image)(resources.GetObject("resource1")));
			this.imageList.Images.Add((System.Drawing.Image)(resources.GetObject("resource2")));
			this.imageList.Images.Add((System.Drawing.Image)(resources.GetObject("resource3")));
			this.imageList.Images.Add((System.Drawing.Image)(resources.GetObject("resource4")));
			this.imageList.Images.Add((System.Drawing.Image)(resources.GetObject("resource5")));
			this.imageList.ImageSize = new System.Drawing.Size(16, 16);
			// 
			// Select
			// 
			this.ClientSize = new System.Drawing.Size(426, 271);
			this.ControlBox = false;
			this.Controls.Add(this.tabSelect);
			this.MaximizeBox = false;
			this.Menu = this.mnuMain;
			this.MinimizeBox = false;
			this.Text = "NavStation";

		}

	    #endregion

	}
}
