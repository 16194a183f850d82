using System;
using System.ComponentModel;
using System.Drawing;
using System.Data.SqlServerCe;
using System.Windows.Forms;

using Brarira.Framework;
using Brarira.Data;
using Brarira.Windows.Forms;
using Application = Brarira.Framework.Application;

namespace Ixrinex.NavStation.Controls
{
    /// <summary>
    /// Combo box with add and delete buttons for picking a sea area or a region. A region instance
    /// follows a sea-area instance given through locSeaArea.
    /// </summary>
    public class Location : System.Windows.Forms.Control
    {
        #region Design Code

        private Function _function;
        private LocationType _locationType;
        private Location _locSeaArea = null;
        public event EventHandler SelectedIndexChanged;
        private ActionButton cmdDelete;
        private ActionButton cmdAdd;
        private Brarira.Windows.Forms.ComboBox cboLocation;

        public Location(Function function, LocationType locationType)
        {
            _function = function;
            _locationType = locationType;
            InitializeComponent();
            InitializeNonDesigner();
            // Loading here comes after the child controls exist, because LoadLocations enables and
            // fills them.
            LoadLocations();
        }

        #region Component Designer generated code
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.ClientSize = new System.Drawing.Size(136, 20);
        }
        #endregion

        private void InitializeNonDesigner()
        {
            cboLocation = new Brarira.Windows.Forms.ComboBox();
            cmdDelete = new ActionButton();
            cmdAdd = new ActionButton();
            cboLocation.Parent = this;
            cmdDelete.Parent = this;
            cmdAdd.Parent = this;

            cmdDelete.Style = ActionButtonStyle.Delete;
            cmdDelete.Bounds = new Rectangle(116, 0, 20, 20);
            cmdDelete.Click += new System.EventHandler(cmdDelete_Click);
            cmdAdd.Style = ActionButtonStyle.Add;
            cmdAdd.Bounds = new Rectangle(92, 0, 20, 20);
            cmdAdd.Click += new System.EventHandler(cmdAdd_Click);
            cboLocation.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular);
            cboLocation.Bounds = new Rectangle(0, 0, 88, 20);
            cboLocation.SelectedIndexChanged += new System.EventHandler(cboLocation_SelectedIndexChanged);
        }

        public Location locSeaArea
        {
            get {return _locSeaArea;}
            set
            {
                _locSeaArea = value;
                // Setting this more than once adds a further handler each time, so the list would
                // reload repeatedly on each change.
                _locSeaArea.SelectedIndexChanged += new System.EventHandler(this.locSeaArea_SelectedIndexChanged);
                LoadLocations();
            }
        }

        public int Id
        {
            get 
            {
                if (cboLocation.SelectedIndex == -1)
                    return -1;
                else
                    return cboLocation.SelectedValue;
            }
            set {cboLocation.SelectedValue = value;}
        }

        public string Name
        {
            get
            {
                if (cboLocation.SelectedIndex == -1)
                    return "";
                else
                    return cboLocation.SelectedText;
            }
        }

        public new Size Size
        {
            get {return base.Size;}
            set
            {
                // Widths below 136 are ignored here, whereas Bounds widens them to 136. The
                // buttons need 48 pixels to the right of the combo box.
                if (value.Width < 136)
                    return;
                base.Size = value;
                // Layout is combo box width - 48, add at width - 44, delete at width - 20. At 136
                // that gives a combo of 88 with buttons at 92 and 116, matching the initial
                // bounds.
                cboLocation.Size = new Size(value.Width - 48, cboLocation.Size.Height);
                cmdAdd.Left = value.Width - 44;
                cmdDelete.Left = value.Width - 20;
            }
        }

        public new Rectangle Bounds
        {
            get {return base.Bounds;}
            set
            {
                if (value.Width < 136)
                    value = new Rectangle(value.X, value.Y, 136, value.Height);
                base.Bounds = value;
                cboLocation.Size = new Size(value.Width - 48, cboLocation.Size.Height);
                cmdAdd.Left = value.Width - 44;
                cmdDelete.Left = value.Width - 20;
            }
        }

        #endregion

        #region Event Listeners

        private void cboLocation_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            cmdDelete.Enabled = (cboLocation.SelectedIndex != -1);
            // Only a real sea-area selection is saved as current, so clearing the list keeps the
            // last saved id.
            if (_locationType == LocationType.SeaArea && cboLocation.SelectedIndex != -1)
                Settings.CurrentSeaAreaId = Id;
            // Raising this event makes a linked region control reload for the new area.
            if (SelectedIndexChanged != null)
                SelectedIndexChanged(this, new EventArgs());
        }

        private void locSeaArea_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            LoadLocations();
        }

        private void cmdAdd_Click(object sender, System.EventArgs e)
        {
            Ixrinex.NavStation.Forms.Location frmLocation = new Ixrinex.NavStation.Forms.Location();
            int myItemIndex;
            switch (_locationType)
            {
                case LocationType.SeaArea:
                    if (frmLocation.ShowDialog() == DialogResult.Yes)
                    {
                        myItemIndex = cboLocation.Items.Add(new ComboItem(frmLocation.Id, frmLocation.Name));
                        cboLocation.SelectedIndex = myItemIndex;
                    }
                    break;
                case LocationType.Region:
                    // A region can only be added under a selected sea area, which is passed to the
                    // dialog as its parent.
                    if (_locSeaArea.Id == -1)
                        MessageBox.Show("An area must be selected", Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    else
                    {
                        if (frmLocation.ShowDialog(_locSeaArea.Id, _locSeaArea.Name) == DialogResult.Yes)
                        {
                            myItemIndex = cboLocation.Items.Add(new ComboItem(frmLocation.Id, frmLocation.Name));
                            cboLocation.SelectedIndex = myItemIndex;
                        }
                    }
                    break;
            }
            frmLocation.Dispose();
        }

        private void cmdDelete_Click(object sender, System.EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            switch (_locationType)
            {
                case LocationType.SeaArea:
                    if (cboLocation.SelectedIndex == -1)
                    {
                        Cursor.Current = Cursors.Default;
                        MessageBox.Show("An area must be selected", Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                        return;
                    }
                    else
                    {
                        // Counts include only ports and waypoints reached through this area's
                        // regions, so the confirmation message shows what will be removed.
                        string mySQL = "SELECT COUNT(*) AS PortCount FROM Region INNER JOIN Port ON Region.Id = Port.RegionId WHERE Region.SeaAreaId = " + Id;
                        SqlCeDataReader myReader = Application.DataAccess.ExecuteSQLReader(mySQL);
                        myReader.Read();
                        int myPortCount = Sql.DBInt32(myReader["PortCount"]);
                        myReader.Close();
                        mySQL = "SELECT COUNT(*) AS WaypointCount FROM Region INNER JOIN Waypoint ON Region.Id = Waypoint.RegionId WHERE Region.SeaAreaId = " + Id;
                        myReader = Application.DataAccess.ExecuteSQLReader(mySQL);
                        myReader.Read();
                        int myWaypointCount = Sql.DBInt32(myReader["WaypointCount"]);
                        myReader.Close();
                        Cursor.Current = Cursors.Default;
                        if (MessageBox.Show("Please confirm deletion of area " + cboLocation.Text + " and " + myPortCount.ToString() + " associated ports and " + myWaypointCount.ToString() + " associated waypoints.", Application.Title, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Cancel)
                        {
                            Cursor.Current = Cursors.Default;
                            return;
                        }
                        else
                        {
                            try
                            {
                                // Child rows go first: harmonics and differences before ports,
                                // route links before waypoints, and regions before the area.
                                // Deleting a parent first would fail on references. One
                                // transaction holds them all, so a failed step undoes the rest.
                                Application.DataAccess.BeginTransaction();
                                mySQL = "DELETE FROM PortHarmonics WHERE PortId IN (SELECT Port.Id FROM Region INNER JOIN Port ON Region.Id = Port.RegionId WHERE Region.SeaAreaId = " + Id + ")";
                                Application.DataAccess.ExecuteSQLNonQuery(mySQL);
                                mySQL = "DELETE FROM PortDifferences WHERE PortId IN (SELECT Port.Id FROM Region INNER JOIN Port ON Region.Id = Port.RegionId WHERE Region.SeaAreaId = " + Id + ")";
                                Application.DataAccess.ExecuteSQLNonQuery(mySQL);
                                mySQL = "DELETE FROM Port WHERE RegionId IN (SELECT Id FROM Region WHERE SeaAreaId = " + Id + ")";
                                Application.DataAccess.ExecuteSQLNonQuery(mySQL);
                                mySQL = "DELETE FROM RouteWaypoint WHERE WaypointId IN (SELECT Waypoint.Id FROM Region INNER JOIN Waypoint ON Region.Id = Waypoint.RegionId WHERE Region.SeaAreaId = " + Id + ")";
                                Application.DataAccess.ExecuteSQLNonQuery(mySQL);
                                // Routes left with no waypoints after unlinking are removed. This
                                // checks every route, not only those of this area.
                                mySQL = "DELETE FROM Route WHERE Id NOT IN (SELECT RouteId FROM RouteWaypoint)";
                                Application.DataAccess.ExecuteSQLNonQuery(mySQL);
                                mySQL = "DELETE FROM Waypoint WHERE RegionId IN (SELECT Id FROM Region WHERE SeaAreaId = " + Id + ")";
                                Application.DataAccess.ExecuteSQLNonQuery(mySQL);
                                mySQL = "DELETE FROM Region WHERE SeaAreaId = " + Id;
                                Application.DataAccess.ExecuteSQLNonQuery(mySQL);
                                mySQL = "DELETE FROM SeaArea WHERE Id = " + Id;
                                Application.DataAccess.ExecuteSQLNonQuery(mySQL);
                                Application.DataAccess.CommitTransaction();
                            }
                            catch
                            {
                                Application.DataAccess.RollbackTransaction();
                                Cursor.Current = Cursors.Default;
                                MessageBox.Show("Unable to delete all data due to references in other tables.", Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                                return;
                            }
                        }
                    }
                    break;
                case LocationType.Region:
                    if (cboLocation.SelectedIndex == -1)
                    {
                        Cursor.Current = Cursors.Default;
                        MessageBox.Show("A region must be selected", Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                        return;
                    }
                    else
                    {
                        string mySQL = "SELECT COUNT(*) AS PortCount FROM Port WHERE RegionId = " + Id;
                        SqlCeDataReader myReader = Application.DataAccess.ExecuteSQLReader(mySQL);
                        myReader.Read();
                        int myPortCount = Sql.DBInt32(myReader["PortCount"]);
                        myReader.Close();
                        mySQL = "SELECT COUNT(*) AS WaypointCount FROM Waypoint WHERE RegionId = " + Id;
                        myReader = Application.DataAccess.ExecuteSQLReader(mySQL);
                        myReader.Read();
                        int myWaypointCount = Sql.DBInt32(myReader["WaypointCount"]);
                        myReader.Close();
                        if (MessageBox.Show("Please confirm deletion of region " + cboLocation.Text + " and " + myPortCount.ToString() + " associated ports and " + myWaypointCount.ToString() + " associated waypoints.", Application.Title, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Cancel)
                        {
                            Cursor.Current = Cursors.Default;
                            return;
                        }
                        // The wait cursor is set again because the region path shows the
                        // confirmation while the cursor is still busy.
                        Cursor.Current = Cursors.WaitCursor;
                        try
                        {
                            // Port differences are deleted on this path too, as on the sea-area
                            // path, and in one transaction too.
                            Application.DataAccess.BeginTransaction();
                            mySQL = "DELETE FROM PortHarmonics WHERE PortId IN (SELECT Id FROM Port WHERE RegionId  = " + Id + ")";
                            Application.DataAccess.ExecuteSQLNonQuery(mySQL);
                            SqlCeCommand cmd = Application.DataAccess.SQLCommand("DELETE FROM PortDifferences WHERE PortId IN (SELECT Id FROM Port WHERE RegionId = ?)");
                            cmd.Parameters.Add("@RegionId", System.Data.SqlDbType.Int).Value = Id;
                            cmd.ExecuteNonQuery();
                            mySQL = "DELETE FROM Port WHERE RegionId  = " + Id;
                            Application.DataAccess.ExecuteSQLNonQuery(mySQL);
                            mySQL = "DELETE FROM RouteWaypoint WHERE WaypointId IN (SELECT Id FROM Waypoint WHERE RegionId = " + Id + ")";
                            Application.DataAccess.ExecuteSQLNonQuery(mySQL);
                            mySQL = "DELETE FROM Route WHERE Id NOT IN (SELECT RouteId FROM RouteWaypoint)";
                            Application.DataAccess.ExecuteSQLNonQuery(mySQL);
                            mySQL = "DELETE FROM Waypoint WHERE RegionId  = " + Id;
                            Application.DataAccess.ExecuteSQLNonQuery(mySQL);
                            mySQL = "DELETE FROM Region WHERE Id = " + Id;
                            Application.DataAccess.ExecuteSQLNonQuery(mySQL);
                            Application.DataAccess.CommitTransaction();
                        }
                        catch
                        {
                            Application.DataAccess.RollbackTransaction();
                            Cursor.Current = Cursors.Default;
                            MessageBox.Show("Unable to delete all data due to references in other tables.", Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                            return;
                        }
                    }
                    break;
            }
            // ---- Cleanup
            cboLocation.Items.Remove(cboLocation.SelectedItem);
            cboLocation_SelectedIndexChanged(this, new EventArgs());
            Cursor.Current = Cursors.Default;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Sea areas are listed only if they have at least one region. The function adds joins so
        /// that only areas holding ports, waypoints, routed waypoints or charted ports are
        /// returned. DISTINCT collapses the duplicates the joins produce.
        /// </summary>
        public static SqlCeDataReader GetValidSeaAreas(Function function)
        {
            string mySQL = "SELECT DISTINCT SeaArea.Id, SeaArea.Name, SeaArea.SortOrder FROM SeaArea INNER JOIN Region ON SeaArea.Id = Region.SeaAreaId ";
            switch (function)
            {
                case Function.Ports:
                    mySQL = mySQL + "INNER JOIN Port ON Region.Id = Port.RegionId ";
                    break;
                case Function.Waypoints:
                    mySQL = mySQL + "INNER JOIN Waypoint ON Region.Id = Waypoint.RegionId ";
                    break;
                case Function.Routes:
                    mySQL = mySQL + "INNER JOIN Waypoint ON Region.Id = Waypoint.RegionId INNER JOIN RouteWaypoint ON Waypoint.Id = RouteWaypoint.WaypointId ";
                    break;
                case Function.Charts:
                    mySQL = mySQL + "INNER JOIN Port ON Region.Id = Port.RegionId INNER JOIN Chart On Port.Id = Chart.StandardPortId ";
                    break;
            }
            mySQL = mySQL + "ORDER BY SeaArea.SortOrder, SeaArea.Name";
            return Application.DataAccess.ExecuteSQLReader(mySQL);
        }

        /// <summary>
        /// Same filtering as for sea areas, limited to the given sea area. An area with no matching
        /// regions gives an empty reader.
        /// </summary>
        public static SqlCeDataReader GetValidRegions(Function function, int seaAreaId)
        {
            string mySQL = "SELECT DISTINCT Region.Id, Region.Name, Region.SortOrder FROM Region ";
            switch (function)
            {
                case Function.Ports:
                    mySQL = mySQL + "INNER JOIN Port ON Region.Id = Port.RegionId ";
                    break;
                case Function.Waypoints:
                    mySQL = mySQL + "INNER JOIN Waypoint ON Region.Id = Waypoint.RegionId ";
                    break;
                case Function.Routes:
                    mySQL = mySQL + "INNER JOIN Waypoint ON Region.Id = Waypoint.RegionId INNER JOIN RouteWaypoint ON Waypoint.Id = RouteWaypoint.WaypointId ";
                    break;
                case Function.Charts:
                    mySQL = mySQL + "INNER JOIN Port ON Region.Id = Port.RegionId INNER JOIN Chart On Port.Id = Chart.StandardPortId ";
                    break;
            }
            mySQL = mySQL + "WHERE Region.SeaAreaId = " + seaAreaId + " ORDER BY Region.SortOrder";
            return Application.DataAccess.ExecuteSQLReader(mySQL);
        }

        /// <summary>
        /// Everything is cleared and disabled first. It is re-enabled only when the list can be
        /// loaded, so a region control with no selected sea area stays empty and disabled.
        /// </summary>
        private void LoadLocations()
        {
            cboLocation.Enabled = false;
            cboLocation.Items.Clear();
            cmdAdd.Enabled = false;
            cmdDelete.Enabled = false;
            switch (_locationType)
            {
                case LocationType.SeaArea:
                    cboLocation.Load(GetValidSeaAreas(_function), "Id", "Name");
                    cboLocation.Enabled = true;
                    cmdAdd.Enabled = true;
                    // Restores the last used sea area. Setting Id selects it and raises the
                    // selection change.
                    Id = Settings.CurrentSeaAreaId;
                    break;
                case LocationType.Region:
                    if (_locSeaArea != null && _locSeaArea.Id != -1)
                    {
                        cboLocation.Load(GetValidRegions(_function, _locSeaArea.Id), "Id", "Name");
                        cboLocation.Enabled = true;
                        cmdAdd.Enabled = true;
                    }
                    break;
            }
        }
        #endregion
    }
}
