/*
 * Shows one waypoint record in a form and lets the user find, create, save and delete it through
 * buttons that the page adds to a toolbar supplied by its host. The same page also moves waypoints
 * between the database and a Garmin GPS, and exports or imports them. Display loads a Waypoint by
 * id into the shared _waypoint field and pushes its values into the editors; Save validates the
 * editors and copies them back before persisting. The sea area combo drives the region combo, so
 * Display must set the sea area and reload the regions before choosing a region. Delete, DeleteAll
 * and the New button all end by calling Display(-1).
 */
using System;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Windows.Forms;
using Ixrinex.Gps;
using Ixrinex.NavStation;

namespace Ixrinex.NavStation.Controls
{
	/// <summary>
	/// Page for viewing and maintaining a single waypoint.
	/// </summary>
	public class WaypointDetail : Brarira.Framework.Forms.PageControl
	{
		/// <summary>
		/// The actions associated to the click event of the toolbar buttons.
		/// </summary>
		private enum ToolbarAction : int
		{
			/// <summary>
			/// Find a waypoint from the database.
			/// </summary>
			Find,
			/// <summary>
			/// Create a new waypoint.
			/// </summary>
			New,
			/// <summary>
			/// Save the waypoint to the database.
			/// </summary>
			Save,
			/// <summary>
			/// Delete this waypoint from the database.
			/// </summary>
			Delete
		}

		/// <summary>
		/// The waypoint currently on screen. Display sets it, and Save, Delete and Export read it,
		/// so Display must have run before any of those.
		/// </summary>
		Waypoint _waypoint;
		// Controls
		private System.Windows.Forms.ToolBar tbrWaypoint;
		private System.Windows.Forms.CheckBox chkSendToGPS;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Label lblCode;
		private System.Windows.Forms.Label lblLatitude;
		private System.Windows.Forms.Label lblLongitude;
		private System.Windows.Forms.Label lblComments;
		private System.Windows.Forms.Label lblIcon;
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.Label lblWaypointType;
		private System.Windows.Forms.Label lblRegion;
		private System.Windows.Forms.Label lblSeaArea;
		private Brarira.Windows.Forms.ComboBox cboRegion;
		private Brarira.Windows.Forms.ComboBox cboSeaArea;
		private Brarira.Windows.Forms.ComboBox cboWaypointType;
		private Brarira.Windows.Forms.ComboBox cboIconType;
		private Brarira.Windows.Forms.TextBox txtName;
		private Brarira.Windows.Forms.TextBox txtCode;
		private Brarira.Windows.Forms.TextBox txtComments;
		private Position posLatitude;
		private Position posLongitude;

		/// <summary>
		/// Uses the host's toolbar instead of creating one: this page adds its four buttons to it
		/// and removes them again on disposal. cboRegion is not filled here; it is loaded only when
		/// a sea area is selected.
		/// </summary>
		public WaypointDetail(ToolBar tbrWaypoint)
		{
			this.tbrWaypoint = tbrWaypoint;
			InitializeComponent();
			// Must run before the combos are loaded below, because it is what creates them.
			InitializeNonDesigner();
			// Load combos
			cboSeaArea.Load(Brarira.Framework.Application.DataAccess.ExecuteSQLReader("SELECT * FROM SeaArea ORDER BY SortOrder"), "Id", "Name");
			cboWaypointType.Load(Brarira.Framework.Application.DataAccess.ExecuteSQLReader("SELECT * FROM WaypointType ORDER BY SortOrder"), "Id", "Description");
			cboIconType.Load(Brarira.Framework.Application.DataAccess.ExecuteSQLReader("SELECT * FROM IconType ORDER BY SortOrder"), "Id", "Description");
		}

		protected override void Dispose( bool disposing )
		{
			// The toolbar is the caller's and outlives this page: its buttons and handler go with it.
			tbrWaypoint.ButtonClick -= new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tbrWaypoint_ButtonClick);
			// Clearing the collection removes every button on the toolbar, including any the host
			// added, not only the four added by this page.
			tbrWaypoint.Buttons.Clear();
			base.Dispose( disposing );
		}

		/// <summary>
		/// Creates only the labels and the Send to GPS check box, at fixed pixel positions. Each
		/// label's Y matches the Y of its editor in InitializeNonDesigner (Code at 32, Name at 56,
		/// Area at 80, and so on down to Comments at 228), so moving a row means changing both
		/// methods.
		/// </summary>
		private void InitializeComponent()
		{
			// This occurs before InitializeNonDesigner() because-of the calls to the WaypointDetail_Paint method
			this.chkSendToGPS = new System.Windows.Forms.CheckBox();
			this.lblTitle = new System.Windows.Forms.Label();
			this.lblCode = new System.Windows.Forms.Label();
			this.lblLatitude = new System.Windows.Forms.Label();
			this.lblLongitude = new System.Windows.Forms.Label();
			this.lblComments = new System.Windows.Forms.Label();
			this.lblIcon = new System.Windows.Forms.Label();
			this.lblName = new System.Windows.Forms.Label();
			this.lblWaypointType = new System.Windows.Forms.Label();
			this.lblRegion = new System.Windows.Forms.Label();
			this.lblSeaArea = new System.Windows.Forms.Label();
			// 
			// chkSendToGPS
			// 
			this.chkSendToGPS.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.chkSendToGPS.Location = new System.Drawing.Point(4, 280);
			this.chkSendToGPS.Size = new System.Drawing.Size(81, 17);
			this.chkSendToGPS.Text = "Send to GPS";
			// 
			// lblTitle
			// 
			this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.lblTitle.ForeColor = System.Drawing.Color.Navy;
			this.lblTitle.Location = new System.Drawing.Point(4, 4);
			this.lblTitle.Size = new System.Drawing.Size(209, 16);
			this.lblTitle.Text = "Waypoint detail";
			// 
			// lblCode
			// 
			this.lblCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblCode.Location = new System.Drawing.Point(4, 32);
			this.lblCode.Size = new System.Drawing.Size(65, 20);
			this.lblCode.Text = "Code:";
			// 
			// lblLatitude
			// 
			this.lblLatitude.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblLatitude.Location = new System.Drawing.Point(4, 128);
			this.lblLatitude.Size = new System.Drawing.Size(65, 20);
			this.lblLatitude.Text = "Latitude:";
			// 
			// lblLongitude
			// 
			this.lblLongitude.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblLongitude.Location = new System.Drawing.Point(4, 152);
			this.lblLongitude.Size = new System.Drawing.Size(65, 20);
			this.lblLongitude.Text = "Longitude:";
			// 
			// lblComments
			// 
			this.lblComments.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblComments.Location = new System.Drawing.Point(4, 228);
			this.lblComments.Size = new System.Drawing.Size(65, 20);
			this.lblComments.Text = "Comments:";
			// 
			// lblIcon
			// 
			this.lblIcon.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblIcon.Location = new System.Drawing.Point(4, 200);
			this.lblIcon.Size = new System.Drawing.Size(65, 20);
			this.lblIcon.Text = "Icon:";
			// 
			// lblName
			// 
			this.lblName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblName.Location = new System.Drawing.Point(4, 56);
			this.lblName.Size = new System.Drawing.Size(65, 20);
			this.lblName.Text = "Name:";
			// 
			// lblWaypointType
			// 
			this.lblWaypointType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblWaypointType.Location = new System.Drawing.Point(4, 176);
			this.lblWaypointType.Size = new System.Drawing.Size(65, 20);
			this.lblWaypointType.Text = "Type:";
			// 
			// lblRegion
			// 
			this.lblRegion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblRegion.Location = new System.Drawing.Point(4, 104);
			this.lblRegion.Size = new System.Drawing.Size(65, 20);
			this.lblRegion.Text = "Region:";
			// 
			// lblSeaArea
			// 
			this.lblSeaArea.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblSeaArea.Location = new System.Drawing.Point(4, 80);
			this.lblSeaArea.Size = new System.Drawing.Size(65, 20);
			this.lblSeaArea.Text = "Area:";
			// 
			// WaypointDetail
			// 
			this.ClientSize = new System.Drawing.Size(234, 303);
			this.Controls.Add(this.chkSendToGPS);
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.lblCode);
			this.Controls.Add(this.lblLatitude);
			this.Controls.Add(this.lblLongitude);
			this.Controls.Add(this.lblComments);
			this.Controls.Add(this.lblIcon);
			this.Controls.Add(this.lblName);
			this.Controls.Add(this.lblWaypointType);
			this.Controls.Add(this.lblRegion);
			this.Controls.Add(this.lblSeaArea);
			this.Text = "NavStation";
			// This must occur before InitializeNonDesigner() because-of the calls to the WaypointDetail_Paint method
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.WaypointDetail_Paint);
		}

		/// <summary>
		/// Builds the Brarira editors and the two Position editors in code, parents them to the
		/// page, sets their bounds and validation settings, and then adds the toolbar buttons.
		/// cboIconType and txtComments are the only editors here not marked mandatory.
		/// </summary>
		private void InitializeNonDesigner()
		{
			// Create custom controls
			this.cboRegion = new Brarira.Windows.Forms.ComboBox();
			this.cboSeaArea = new Brarira.Windows.Forms.ComboBox();
			this.cboWaypointType = new Brarira.Windows.Forms.ComboBox();
			this.cboIconType = new Brarira.Windows.Forms.ComboBox();
			this.txtName = new Brarira.Windows.Forms.TextBox();
			this.txtCode = new Brarira.Windows.Forms.TextBox();
			this.txtComments = new Brarira.Windows.Forms.TextBox();
			// Each Position editor is told which coordinate it edits; Save later combines the two
			// values into one Ixrinex.Gps.Position.
			this.posLatitude = new Position(PositionComponent.Latitude);
			this.posLongitude = new Position(PositionComponent.Longitude);
			// Add controls to form
			this.cboRegion.Parent = this;
			this.cboSeaArea.Parent = this;
			this.cboWaypointType.Parent = this;
			this.cboIconType.Parent = this;
			this.txtName.Parent = this;
			this.txtCode.Parent = this;
			this.txtComments.Parent = this;
			this.posLatitude.Parent = this;
			this.posLongitude.Parent = this;
			// 
			// cboRegion
			// 
			this.cboRegion.Font = new System.Drawing.Font("MS Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.cboRegion.Bounds = new System.Drawing.Rectangle(80, 104, 136, 20);
			this.cboRegion.IsMandatory = true;
			this.cboRegion.Caption = "Region";
			// 
			// cboSeaArea
			// 
			this.cboSeaArea.Font = new System.Drawing.Font("MS Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.cboSeaArea.Bounds = new System.Drawing.Rectangle(80, 80, 136, 20);
			this.cboSeaArea.IsMandatory = true;
			this.cboSeaArea.Caption = "Sea area";
			// Only the sea area combo has a change handler, because choosing a sea area reloads
			// the region list.
			this.cboSeaArea.SelectedIndexChanged += new System.EventHandler(this.cboSeaArea_SelectedIndexChanged);
			// 
			// cboWaypointType
			// 
			this.cboWaypointType.Font = new System.Drawing.Font("MS Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.cboWaypointType.Bounds = new System.Drawing.Rectangle(80, 176, 136, 20);
			this.cboWaypointType.IsMandatory = true;
			this.cboWaypointType.Caption = "Waypoint type";
			// 
			// cboIconType
			// 
			this.cboIconType.Font = new System.Drawing.Font("MS Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.cboIconType.Bounds = new System.Drawing.Rectangle(80, 200, 136, 20);
			// 
			// txtName
			// 
			this.txtName.Font = new System.Drawing.Font("MS Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtName.Bounds = new System.Drawing.Rectangle(80, 56, 136, 20);
			this.txtName.Text = "";
			this.txtName.IsMandatory = true;
			this.txtName.Caption = "Name";
			// 
			// txtCode
			// 
			this.txtCode.Font = new System.Drawing.Font("MS Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtCode.Bounds = new System.Drawing.Rectangle(80, 32, 52, 20);
			// Codes are limited to six characters and set to upper casing.
			this.txtCode.MaxLength = 6;
			this.txtCode.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Upper;
			this.txtCode.Text = "";
			this.txtCode.IsMandatory = true;
			this.txtCode.Caption = "Code";
			// 
			// txtComments
			// 
			this.txtComments.Font = new System.Drawing.Font("MS Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtComments.Bounds = new System.Drawing.Rectangle(80, 228, 136, 48);
			this.txtComments.MaxLength = 255;
			this.txtComments.Multiline = true;
			this.txtComments.Text = "";
			this.txtComments.Caption = "Comments";
			// 
			// posLatitude
			// 
			this.posLatitude.Bounds = new System.Drawing.Rectangle(80, 128, 130, 20);
			this.posLatitude.IsMandatory = true;
			this.posLatitude.ValidationDescription = "Latitude";
			// 
			// posLongitude
			// 
			this.posLongitude.Bounds = new System.Drawing.Rectangle(80, 152, 130, 20);
			this.posLongitude.IsMandatory = true;
			this.posLongitude.ValidationDescription = "Longitude";
			// 
			// Configure toolbar
			// 
			this.tbrWaypoint.Buttons.Add(new System.Windows.Forms.ToolBarButton());
			this.tbrWaypoint.Buttons[(int)ToolbarAction.Find].ImageIndex = (int)ToolBarImage.Find;
			this.tbrWaypoint.Buttons.Add(new System.Windows.Forms.ToolBarButton());
			this.tbrWaypoint.Buttons[(int)ToolbarAction.New].ImageIndex = (int)ToolBarImage.New;
			this.tbrWaypoint.Buttons.Add(new System.Windows.Forms.ToolBarButton());
			this.tbrWaypoint.Buttons[(int)ToolbarAction.Save].ImageIndex = (int)ToolBarImage.Save;
			this.tbrWaypoint.Buttons.Add(new System.Windows.Forms.ToolBarButton());
			this.tbrWaypoint.Buttons[(int)ToolbarAction.Delete].ImageIndex = (int)ToolBarImage.Delete;
			this.tbrWaypoint.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tbrWaypoint_ButtonClick);
		}

		private void WaypointDetail_Paint(object sender, PaintEventArgs e)
		{
			// Draws the rule under the title label, which spans y 4 to 20, across a width of 240
			// pixels.
			e.Graphics.DrawLine(new Pen(Color.Black), 0, 20, 240, 20);
		}
		#region Tasks
		#region Events
		//______________________________________________________
		private void tbrWaypoint_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			// Buttons are dispatched by ImageIndex, not by position, so the case values
			// must stay in step with the indexes set when the toolbar is configured; a button
			// whose index matches no case does nothing.
			switch (e.Button.ImageIndex)
			{
				case (int)ToolBarImage.Find: // Find
					// A null result leaves the page showing the waypoint it already had.
					Waypoint waypoint = UI.SelectWaypoint(); 
					if (waypoint != null) 
					{
						Display(waypoint.Id);
					}
					break;
				case (int)ToolBarImage.New: // New
					// Display(-1) is the reset used by New, Delete and DeleteAll. Because -1 is
					// not above zero, Display also hides the Delete button.
					Display(-1);
					break;
				case (int)ToolBarImage.Save: // Save
					Save();
					break;
				case (int)ToolBarImage.Delete: // Delete
					Delete();
					break;
			}
			Cursor.Current = Cursors.Default;
		}

		//______________________________________________________
		private void cboSeaArea_SelectedIndexChanged(object sender, EventArgs e)		
		{
			Cursor.Current = Cursors.WaitCursor;
			// Keeps the region list in step with the sea area: with nothing selected, the list is
			// emptied and disabled.
			if (cboSeaArea.SelectedIndex == -1)	
			{
				cboRegion.Items.Clear();
				cboRegion.Enabled = false;
			}
			else
			{
				int seaAreaId;
				seaAreaId = cboSeaArea.SelectedValue;
				// For example, sea area 3 loads only the regions whose SeaAreaId is 3, sorted by
				// SortOrder and then by Name.
				string sql = "SELECT * FROM Region WHERE SeaAreaId = " + seaAreaId + " ORDER BY SortOrder, Name";
				cboRegion.Load(Brarira.Framework.Application.DataAccess.ExecuteSQLReader(sql), "Id", "Name");
				cboRegion.Enabled = true;
			}
			Cursor.Current = Cursors.Default;
		}
		#endregion
		//______________________________________________________
		public void Display(int waypointId)
		{
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				// A failed load shows the exception message in a box instead of letting the
				// exception propagate.
				_waypoint = new Waypoint(waypointId);
			}
			catch (ApplicationException ex)
			{
				MessageBox.Show(ex.Message, Brarira.Framework.Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
			}
			// Waypoint info
			txtCode.Text = _waypoint.Code;
			txtName.Text = _waypoint.Name;
			// Sea area / region
			cboSeaArea.SelectedValue = _waypoint.SeaAreaId;
			// invoke SeaArea change to update regions
			cboSeaArea_SelectedIndexChanged(this, new EventArgs());
			// The region is chosen only after the reload above, because the region list is
			// replaced for the new sea area.
			cboRegion.SelectedValue = _waypoint.RegionId;
			// Position
			if (_waypoint.Position.IsValid) 
			{
				posLatitude.Value = _waypoint.Position.Latitude;
				posLongitude.Value = _waypoint.Position.Longitude;
			}
			else
			{
				// When the stored position is not valid, both editors are emptied instead of
				// showing its coordinates.
				posLatitude.Clear();
				posLongitude.Clear();
			}
			// Type/Icon
			cboWaypointType.SelectedValue = (int)_waypoint.WaypointType;
			cboIconType.SelectedValue = (int)_waypoint.IconType;
			// Comments
			txtComments.Text  = _waypoint.Comments;
			// Delete is only available for a stored waypoint
			tbrWaypoint.Buttons[(int)ToolbarAction.Delete].Visible = (_waypoint.Id>0);
			Cursor.Current = Cursors.Default;
		}
		#endregion
		#region Garmin data transfer
		//______________________________________________________
		public void GpsRefresh(GarminRefresh direction)
		{
			// Nothing happens unless UI.StartGarminGps succeeds. The started device is then used
			// as a Garmin, and direction chooses import or export.
			if (!UI.StartGarminGps())
			{
				return;
			}
			Cursor.Current = Cursors.WaitCursor;
			Ixrinex.Gps.Garmin gps = UI.Gps as Garmin;
			int i = 0;
			int j = 0;
			Brarira.Framework.Forms.Progress dlg = new Brarira.Framework.Forms.Progress();
			// The progress dialog is fed both by the device's RecordProcessed events and by the
			// direct OnProgress calls in the loops below.
			gps.RecordProcessed += new Ixrinex.Gps.ProgressEventHandler(dlg.OnProgress);
			dlg.Show();			
			System.Collections.ArrayList waypoints = new System.Collections.ArrayList();
			Waypoint nav;
			SqlCeDataReader rs;
			Ixrinex.Gps.Waypoint gpsWpt;

			switch (direction)
			{
				case GarminRefresh.FromGps:
					try 
					{ // Get data
						// Answering Yes goes through DeleteAll, which asks for its own
						// confirmation. Cancelling there keeps the existing waypoints, but the
						// import still proceeds.
						if (MessageBox.Show("Do you want to delete all existing waypoints before loading from GPS?", Brarira.Framework.Application.Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
						{
							DeleteAll();
						}
						dlg.Description="Receiving waypoints from GPS...";
						waypoints = gps.GetWaypoints();
						// Import data
						dlg.Description="Saving waypoints...";
						// j holds the total count and i the running count, and both are passed
						// together to the dialog for each waypoint.
						j = waypoints.Count;
						foreach (Ixrinex.Gps.Waypoint g in waypoints)
						{
							// DoEvents lets the dialog handle input so that a cancel can be seen.
							// Breaking stops the import, but waypoints already saved stay saved.
							System.Windows.Forms.Application.DoEvents();
							if (dlg.IsCancelled) break;
							i++;
							dlg.OnProgress(this, new Ixrinex.Gps.ProgressEventArgs(j, i));
							try
							{
								// Waypoints are matched by GPS code. An ApplicationException from
								// the lookup is treated as not yet stored, and a new waypoint is
								// built with region 0 and type Waypoint.
								nav = new Waypoint(g.Code);
							}
							catch (ApplicationException) // new waypoint
							{
								nav = new Waypoint();
								nav.Code = g.Code;
								nav.RegionId = 0;
								nav.WaypointType = WaypointType.Waypoint;
							}
							// Position and icon are always overwritten from the GPS; the name is
							// kept when it starts, in upper case, with the GPS name. Example:
							// stored "Harbour Entrance" and GPS "HARBOUR E" keeps the stored name,
							// because it is longer and its first 9 upper-cased characters equal
							// "HARBOUR E". A GPS name of "MARINA" would replace it.
							nav.Position = new Ixrinex.Gps.Position(g.Latitude, g.Longitude);
							// names are truncated in the GPS, dont overwite
							// better names comming from NavStation
							if (nav.Name.Length < g.Name.Length || 
								nav.Name.ToUpper().Substring(0,g.Name.Length) != g.Name)
							{
								nav.Name = g.Name;
							}
							// The GPS icon number is cast straight to WaypointIconType, so device
							// icon numbers and icon type values must share the same numbering.
							nav.IconType = (WaypointIconType)g.IconType;
							nav.Save();
						}
					}
					catch (ApplicationException e)
					{
						// One ApplicationException, from the device or from any save, ends the
						// whole import; waypoints saved before it remain.
						MessageBox.Show(e.Message, Brarira.Framework.Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
					}					
					break;
				case GarminRefresh.ToGps:					
					// Every waypoint row is read, and the device code comes from the GPSCode
					// column. The reader is opened before the try and closed after the catch, so
					// an ApplicationException while sending still reaches rs.Close.
					rs = Brarira.Framework.Application.DataAccess.ExecuteSQLReader("SELECT * FROM Waypoint");
					try
					{
						dlg.Description="Reading waypoint data...";
						while (rs.Read())
						{
							gpsWpt = new Ixrinex.Gps.Waypoint();
							gpsWpt.Code = Brarira.Data.Sql.DBString(rs["GPSCode"]);
							gpsWpt.Latitude = Brarira.Data.Sql.DBFloat(rs["Latitude"]);
							gpsWpt.Longitude = Brarira.Data.Sql.DBFloat(rs["Longitude"]);
							gpsWpt.Name = Brarira.Data.Sql.DBString(rs["Name"]);
							gpsWpt.IconType = Brarira.Data.Sql.DBInt32(rs["IconTypeId"]);
							waypoints.Add(gpsWpt);
							i++;
							dlg.OnProgress(this, new Ixrinex.Gps.ProgressEventArgs(100,i));
						}
						dlg.Description="Sending waypoints to GPS...";
						// All rows are collected first and then sent in a single call.
						gps.SendWaypoints(waypoints);
					}
					catch (ApplicationException e)
					{
						MessageBox.Show(e.Message, Brarira.Framework.Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
					}					
					rs.Close();
					break;
			}
			// Runs for both directions, and clears the shared UI.Gps reference once the transfer
			// ends.
			dlg.Close();
			dlg = null;
			UI.Gps = null;
			Cursor.Current = Cursors.Default;
		}
		#endregion
		#region Import/Export
		//______________________________________________________
		public void Export()
		{
			// Only the displayed waypoint is exported, and only when its id is not -1.
			if (_waypoint.Id == -1)
			{
				MessageBox.Show("A waypoint must be selected in order to export.", Brarira.Framework.Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				return;
			}
			SaveFileDialog dlg = new SaveFileDialog();
			dlg.InitialDirectory = Brarira.Framework.Application.Location;
			dlg.FileName = "Waypoints.xml";
			dlg.Filter = "XML files (*.xml)|*.xml|All files (*.*)|*.*";
			// FilterIndex counts from 1, so this selects the XML filter.
			dlg.FilterIndex = 1;
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				Cursor.Current = Cursors.WaitCursor;
 				try
				{
					_waypoint.Export(dlg.FileName);
					MessageBox.Show("The export completed successfully.", Brarira.Framework.Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
				}
				catch (Exception e)
				{
					// Any exception, not only ApplicationException, is caught here and its message
					// is appended to the report.
					MessageBox.Show("The following error occurred trying to export:\n" + e.Message, Brarira.Framework.Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				}
				Cursor.Current = Cursors.Default;
			}
		}

		//______________________________________________________
		public void Import()
		{	
			// The optional delete runs before the import; its own confirmation can still cancel
			// it, and the import proceeds either way.
			if (MessageBox.Show("Do you want to delete all existing waypoints before importing?", Brarira.Framework.Application.Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
			{
				DeleteAll();
			}
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				Brarira.Framework.Application.DataAccess.Import();
				MessageBox.Show("The import completed successfully.", Brarira.Framework.Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
			}
			catch (Exception e)
			{
				MessageBox.Show("The following error occurred trying to import:\n" + e.Message, Brarira.Framework.Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
			}
			Cursor.Current = Cursors.Default;
		}
		#endregion
		#region Data maintenance
		//______________________________________________________
		public void DeleteAll()
		{
			// The default button is Cancel. After deleting, Display(-1) is called so the page no
			// longer refers to a removed record.
			if (MessageBox.Show("Are you sure you want to delete all waypoints?", Brarira.Framework.Application.Title, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
			{
				return;
			}
			Waypoint.DeleteAll();
			Display(-1);
		}

		//______________________________________________________
		private void Save()
		{
			try
			{
				// Each Validate call can throw a ValidationException, so the first failing editor
				// stops the rest. The order here matches the screen from top to bottom, which
				// decides which error the user sees first.
				txtCode.Validate();
				txtName.Validate();
				cboSeaArea.Validate();
				cboRegion.Validate();
				posLatitude.Validate();
				posLongitude.Validate();
				cboWaypointType.Validate();
				cboIconType.Validate();
			}
			catch (Brarira.Windows.Forms.ValidationException ex)
			{
				Cursor.Current = Cursors.Default;
				MessageBox.Show(ex.Message, Brarira.Framework.Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				return;
			}
			Cursor.Current = Cursors.WaitCursor;
			// Waypoint
			_waypoint.Code = txtCode.Text;
			_waypoint.Name = txtName.Text;
			// Validation has passed, so the mandatory combos hold a selection; cboIconType is not
			// mandatory, and an empty icon selection gives -1.
			_waypoint.RegionId = cboRegion.SelectedValue;
			// The two coordinate editors are combined into one position for the waypoint.
			_waypoint.Position = new Ixrinex.Gps.Position(posLatitude.Value, posLongitude.Value);
			_waypoint.WaypointType = (WaypointType)cboWaypointType.SelectedValue;
			_waypoint.IconType = (WaypointIconType)cboIconType.SelectedValue;
			_waypoint.Comments = txtComments.Text;
			try
			{
				_waypoint.Save();
			}
			catch (ApplicationException ex)
			{
				Cursor.Current = Cursors.Default;
				MessageBox.Show(ex.Message, Brarira.Framework.Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				return;
			}
			// After a successful save the waypoint is stored, so Delete becomes available.
			tbrWaypoint.Buttons[(int)ToolbarAction.Delete].Visible = true;
			if (chkSendToGPS.Checked)	
			{
				// The check box is one-shot: it is cleared after sending, so the next save does
				// not send again unless it is ticked.
				UI.SendWaypointToGps(_waypoint);
				chkSendToGPS.Checked = false;
			}
			// Hide sip
			this.Parent.InputPanel.Enabled = false;
			Cursor.Current = Cursors.Default;
		}

		//______________________________________________________
		private void Delete()
		{
			// The cursor is reset before the confirmation box. A failed delete leaves the page
			// unchanged; a successful one resets it with Display(-1).
			Cursor.Current = Cursors.Default;
			if (MessageBox.Show("Are you sure you want to delete this waypoint?", Brarira.Framework.Application.Title, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
			{
				return;
			}
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				_waypoint.Delete();
			}
			catch (ApplicationException ex)
			{
				Cursor.Current = Cursors.Default;
				MessageBox.Show(ex.Message, Brarira.Framework.Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				return;
			}
			this.Display(-1);
			Cursor.Current = Cursors.Default;		}
		#endregion
	}
}
