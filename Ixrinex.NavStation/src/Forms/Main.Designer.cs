using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data.SqlServerCe;

using Brarira.Framework;
using Ixrinex.NavStation.Controls;

using Application = Brarira.Framework.Application;

namespace Ixrinex.NavStation.Forms
{
	public class Main : Brarira.Framework.Forms.Main
	{
		//-----------------------------------------------------------------------------

		#region " Controls "

		private Selection _selection;
		private Controls.Tide _tide;
		private Controls.Gps _gps;
		private PlanDetail _planDetail;
		private Logbook _logbook;
        private Costs _costs;
        private Tasks _tasks;
		private PortDetail _portDetail;
		private WaypointDetail _waypointDetail;
		private RouteDetail _routeDetail;
		private ChartDetail _chartDetail;

		#endregion

		#region " Menus "

		private MenuItem mnuView;
		private MenuItem mnuTools;
        private MenuItem mnuToolsOptions;
        private MenuItem mnuToolsHelp;
        private MenuItem mnuHelpAbout;
        private MenuItem mnuHelpHelp;
        private MenuItem mnuViewSep1;
        private MenuItem mnuViewExit;
        private MenuItem mnuViewTides;
        private MenuItem mnuViewGPS;
        private MenuItem mnuViewPlanner;
        private MenuItem mnuViewLogbook;
        private MenuItem mnuViewCosts;
        private MenuItem mnuViewTasks;
        private MenuItem mnuViewWaypoints;
        private MenuItem mnuViewRoutes;
        private MenuItem mnuViewCharts;
        private MenuItem mnuViewPorts;

		#endregion

		#region " Toolbars "

		private ToolBar tbrTide;
        private ToolBar tbrGps;
        private ToolBar tbrLogbook;
        private ToolBar tbrCosts;
        private ToolBar tbrTasks;
        private ToolBar tbrPort;
        private ToolBar tbrWaypoint;
        private ToolBar tbrRoute;
        private ToolBar tbrChart;
        private ToolBar tbrPlanner;

		#endregion

        private MenuItem mnuToolsData;
        private MenuItem mnuDataImport;
        private MenuItem mnuDataExport;
        private MenuItem mnuDataSynchronise;
        private MenuItem mnuDataCompress;
        private MenuItem mnuToolsRegister;
        private ImageList imlToolBar;

        //-----------------------------------------------------------------------------

		#region " Construction / Destruction "

		public Main()
			: base()
		{
			InitializeComponent();
			InitializeNonDesigner();
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		#endregion

		//-----------------------------------------------------------------------------

		#region " Designer Code "

		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Main));
            this.imlToolBar = new System.Windows.Forms.ImageList();
            this.imlToolBar.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
            this.imlToolBar.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
            this.imlToolBar.Images.Add(((System.Drawing.Image)(resources.GetObject("resource2"))));
            this.imlToolBar.Images.Add(((System.Drawing.Image)(resources.GetObject("resource3"))));
            this.imlToolBar.Images.Add(((System.Drawing.Image)(resources.GetObject("resource4"))));
            this.imlToolBar.Images.Add(((System.Drawing.Image)(resources.GetObject("resource5"))));
            this.imlToolBar.Images.Add(((System.Drawing.Image)(resources.GetObject("resource6"))));
            this.imlToolBar.Images.Add(((System.Drawing.Image)(resources.GetObject("resource7"))));
            this.imlToolBar.Images.Add(((System.Drawing.Image)(resources.GetObject("resource8"))));
            this.imlToolBar.Images.Add(((System.Drawing.Image)(resources.GetObject("resource9"))));
            this.imlToolBar.Images.Add(((System.Drawing.Image)(resources.GetObject("resource10"))));
            this.imlToolBar.Images.Add(((System.Drawing.Image)(resources.GetObject("resource11"))));
            this.imlToolBar.Images.Add(((System.Drawing.Image)(resources.GetObject("resource12"))));
            this.imlToolBar.Images.Add(((System.Drawing.Image)(resources.GetObject("resource13"))));
            this.imlToolBar.Images.Add(((System.Drawing.Image)(resources.GetObject("resource14"))));
            this.imlToolBar.Images.Add(((System.Drawing.Image)(resources.GetObject("resource15"))));
            this.imlToolBar.Images.Add(((System.Drawing.Image)(resources.GetObject("resource16"))));
            this.imlToolBar.Images.Add(((System.Drawing.Image)(resources.GetObject("resource17"))));
            this.imlToolBar.Images.Add(((System.Drawing.Image)(resources.GetObject("resource18"))));
            this.imlToolBar.Images.Add(((System.Drawing.Image)(resources.GetObject("resource19"))));
            this.imlToolBar.Images.Add(((System.Drawing.Image)(resources.GetObject("resource20"))));
            this.imlToolBar.Images.Add(((System.Drawing.Image)(resources.GetObject("resource21"))));
            this.imlToolBar.Images.Add(((System.Drawing.Image)(resources.GetObject("resource22"))));
            this.imlToolBar.Images.Add(((System.Drawing.Image)(resources.GetObject("resource23"))));
            this.imlToolBar.Images.Add(((System.Drawing.Image)(resources.GetObject("resource24"))));
            this.imlToolBar.ImageSize = new System.Drawing.Size(16, 16);
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Text = "NavStation";
            this.Disposed += new EventHandler(this.NavStation_Disposed);
		}

		private void InitializeNonDesigner()
		{
		}

		#endregion

		//-----------------------------------------------------------------------------

        #region " UI Handlers "

        private void NavStation_Disposed(object sender, System.EventArgs e)
        {
            if (_selection != null) _selection.Dispose();
            if (_tide != null) _tide.Dispose();
            if (_gps != null) _gps.Dispose();
            if (_planDetail != null) _planDetail.Dispose();
            if (_logbook != null) _logbook.Dispose();
            if (_costs != null) _costs.Dispose();
            if (_tasks != null) _tasks.Dispose();
            if (_portDetail != null) _portDetail.Dispose();
            if (_waypointDetail != null) _waypointDetail.Dispose();
            if (_routeDetail != null) _routeDetail.Dispose();
            if (_chartDetail != null) _chartDetail.Dispose();

            UI.Dispose();
        }


        void _selection_Selected(object sender, Ixrinex.NavStation.Controls.SelectionEventArgs e)
        {
            ShowSelection(e.Selection);
        }

        void _tide_ShowPort(object sender, System.EventArgs e)
        {
            if (_portDetail != null) _portDetail.Display(Settings.CurrentPortId);

            ShowSelection(Ixrinex.NavStation.Function.Ports);
        }

		private void _showTide(object sender, System.EventArgs e)
		{
			if (_tide == null)
			{
				_tide = new Controls.Tide(ref tbrTide);
				_tide.Location = new Point(0, 0);
                _tide.ShowPort += new EventHandler(_tide_ShowPort);

				Controls.Add(_tide);

			}

            _tide.Display(Settings.CurrentPortId, System.DateTime.Today);
			ShowSelection(Ixrinex.NavStation.Function.Tides);
		}

        private void AnyControl_Click(object sender, System.EventArgs e)
        {
            //  Clicking anywhere on the form will move the focus to the top level form 
            //  thus hiding the input panel if it is currently visible.
            
            Focus();
        }

        public void LoopControls(Control control)
        {
            //  Recursively setup an event handler for every control contained on the form.
          
            foreach (Control c in control.Controls)
            {
                c.Click += new EventHandler(AnyControl_Click);

                if (c.Controls.Count > 0)
                {
                    LoopControls(c);
                }
            }
        }

        #endregion

        //-----------------------------------------------------------------------------

        #region " Menu Click Handlers "

        private void mnuViewTides_Click(object sender, System.EventArgs e)
        {
            ShowSelection(Ixrinex.NavStation.Function.Tides);
        }

        private void mnuViewGPS_Click(object sender, System.EventArgs e)
        {
            ShowSelection(Ixrinex.NavStation.Function.Gps);
        }

        private void mnuViewPlanner_Click(object sender, System.EventArgs e)
        {
            ShowSelection(Ixrinex.NavStation.Function.Planner);
        }

        private void mnuViewLogbook_Click(object sender, System.EventArgs e)
        {
            ShowSelection(Ixrinex.NavStation.Function.Logbook);
        }

        private void mnuViewCosts_Click(object sender, System.EventArgs e)
        {
            ShowSelection(Ixrinex.NavStation.Function.Costs);
        }

        private void mnuViewTasks_Click(object sender, System.EventArgs e)
        {
            ShowSelection(Ixrinex.NavStation.Function.Tasks);
        }

        private void mnuViewPorts_Click(object sender, System.EventArgs e)
        {
            ShowSelection(Ixrinex.NavStation.Function.Ports);
        }

        private void mnuViewWaypoints_Click(object sender, System.EventArgs e)
        {
            ShowSelection(Ixrinex.NavStation.Function.Waypoints);
        }

        private void mnuViewRoutes_Click(object sender, System.EventArgs e)
        {
            ShowSelection(Ixrinex.NavStation.Function.Routes);
        }

        private void mnuViewCharts_Click(object sender, System.EventArgs e)
        {
            ShowSelection(Ixrinex.NavStation.Function.Charts);
        }

        private void mnuViewExit_Click(object sender, System.EventArgs e)
        {
            ShowSelection(Ixrinex.NavStation.Function.Exit);
        }

        private void mnuToolsAnchor_Click(object sender, System.EventArgs e)
        {
            if (_tide == null)
            {
                MessageBox.Show("You must have a valid tide in order to display anchor depth.", Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }

            _tide.ShowAnchor();
        }
		
		private void mnuToolsPlanOptimum_Click(object sender, System.EventArgs e)
		{
            _planDetail.CalcOptimalDeparture();
		}

		private void mnuToolsPlanClearTrack_Click(object sender, System.EventArgs e)
		{
            _planDetail.ClearActualTrack();
		}

		private void mnuToolsPlanWaypoints_Click(object sender, System.EventArgs e)
		{
			_planDetail.GenerateWaypoints();
		}

		private void mnuToolsPlanSaveRoute_Click(object sender, System.EventArgs e)
		{
            _planDetail.SaveRoute(false);
		}

		private void mnuToolsPlanSaveAndSendRoute_Click(object sender, System.EventArgs e)
		{
            _planDetail.SaveRoute(true);
		}

		private void mnuToolsPlanSendRoute_Click(object sender, System.EventArgs e)
		{
            _planDetail.SendRouteToGps();
		}

		private void mnuToolsWaypointGet_Click(object sender, System.EventArgs e)
		{
			_waypointDetail.GpsRefresh(GarminRefresh.FromGps);
		}

		private void mnuToolsWaypointSend_Click(object sender, System.EventArgs e)
		{
			_waypointDetail.GpsRefresh(GarminRefresh.ToGps);
		}

        private void mnuToolsWaypointImport_Click(object sender, System.EventArgs e)
		{
			_waypointDetail.Import();
		}

        private void mnuToolsWaypointExport_Click(object sender, System.EventArgs e)
		{
			_waypointDetail.Export();
		}

		private void mnuToolsWaypointDeleteAll_Click(object sender, System.EventArgs e)
		{
			_waypointDetail.DeleteAll();
		}

		private void mnuToolsRouteGet_Click(object sender, System.EventArgs e)
		{
			_routeDetail.GpsRefresh(GarminRefresh.FromGps);
		}

        private void mnuToolsRouteSend_Click(object sender, System.EventArgs e)
		{
			_routeDetail.GpsRefresh(GarminRefresh.ToGps);
		}

		private void mnuToolsRouteDeleteAll_Click(object sender, System.EventArgs e)
		{
			_routeDetail.DeleteAll();
		}

        private void mnuToolsChartExport_Click(object sender, System.EventArgs e)
		{
			_chartDetail.Export();
		}

        private void mnuToolsChartImport_Click(object sender, System.EventArgs e)
		{
			_chartDetail.Import();
		}

        private void mnuToolsOptions_Click(object sender, System.EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            Options options = new Options();
	
            options.ShowDialog();
            options.Dispose();

            Cursor.Current = Cursors.Default;
        }

        private void mnuDataExport_Click(object sender, System.EventArgs e)
        {
            Application.DataAccess.Export();
        }

        private void mnuDataImport_Click(object sender, System.EventArgs e)
        {
            Application.DataAccess.Import();
        }

        private void mnuDataSynchronise_Click(object sender, System.EventArgs e)
        {
            Brarira.Data.ReplicationData replicationData = new Brarira.Data.ReplicationData();
            
            replicationData.IpAddress = "http://syncserver.example/sqlce/sscesa20.dll";
            replicationData.SqlServer = "syncserver.example";
            replicationData.SqlDatabase = "navstation";
            replicationData.SqlUserid = "application";
            replicationData.SqlPassword = "<SQL_PASSWORD>";
            replicationData.Publication = "navstationce";

            replicationData.Subscription = Application.DeviceName.ToLower() == "beacon2" ? "beacon" : Application.DeviceName;
            replicationData.DBPassword = Application.DataAccess.DBPassword;

            replicationData.IpUserid = "syncuser";
            replicationData.IpPassword = "<IP_PASSWORD>";

            if (Application.DataAccess.SynchroniseDatabase(replicationData))
            {
                MessageBox.Show("Database synchronised successfully.", Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            }
        }

        private void mnuDataCompress_Click(object sender, System.EventArgs e)
        {
            Application.DataAccess.CompactDatabase();
        }

        private void mnuToolsRegister_Click(object sender, System.EventArgs e)
        {
            Application.ShowRegister();
        }

        #endregion

        //-----------------------------------------------------------------------------

        #region " Overrides "

        public override void StartUp()
        {
            if (Settings.DatabaseVersion < Application.Version)
            {
                if (Settings.DatabaseVersion < new Version(2, 1))
                {
                    MessageBox.Show("Database will now be upgraded to version 2.1.\nThis process may take several minutes.\nPlease do not switch your device off during this process.", Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);

                    Cursor.Current = Cursors.WaitCursor;

                    //  Add the 'unknown' sea area and region.

                    string sql = "Insert INTO SeaArea (Id, Name, Description, SortOrder) VALUES (0, 'Unknown', 'Unknown', 0)";
                    Application.DataAccess.ExecuteSQLNonQuery(sql);

                    sql = "Insert INTO Region (Id, SeaAreaId, Name, Description, SortOrder) VALUES (0, 0, 'Unknown', 'Unknown', 0)";
                    Application.DataAccess.ExecuteSQLNonQuery(sql);

                    sql = "ALTER TABLE LogbookEntry ADD Latitude float NULL, Longitude float NULL";
                    Application.DataAccess.ExecuteSQLNonQuery(sql);

                    sql = "CREATE TABLE Route (Id int NOT NULL, Number int NOT NULL, Name nvarchar(50) NOT NULL, Comments nvarchar(255) NULL)";
                    Application.DataAccess.ExecuteSQLNonQuery(sql);

                    sql = "ALTER TABLE Route ADD CONSTRAINT PK_Route PRIMARY KEY (Id)";
                    Application.DataAccess.ExecuteSQLNonQuery(sql);

                    sql = "CREATE TABLE RouteWaypoint (Id int NOT NULL, RouteId int NOT NULL, WaypointId int NOT NULL, Sequence int NOT NULL)";
                    Application.DataAccess.ExecuteSQLNonQuery(sql);

                    sql = "ALTER TABLE RouteWaypoint ADD CONSTRAINT PK_RouteWaypoint PRIMARY KEY (Id)";
                    Application.DataAccess.ExecuteSQLNonQuery(sql);

                    sql = "ALTER TABLE RouteWaypoint ADD CONSTRAINT IX_RouteWaypoint UNIQUE (RouteId, Sequence)";
                    Application.DataAccess.ExecuteSQLNonQuery(sql);

                    sql = "ALTER TABLE RouteWaypoint ADD CONSTRAINT FK_RouteWaypoint_Route FOREIGN KEY (RouteId) REFERENCES Route (Id)";
                    Application.DataAccess.ExecuteSQLNonQuery(sql);

                    sql = "ALTER TABLE RouteWaypoint ADD CONSTRAINT FK_RouteWaypoint_Waypoint FOREIGN KEY (WaypointId) REFERENCES Waypoint (Id)";
                    Application.DataAccess.ExecuteSQLNonQuery(sql);

                    sql = "CREATE INDEX IX_RouteWaypoint_RouteId ON RouteWaypoint (RouteId)";
                    Application.DataAccess.ExecuteSQLNonQuery(sql);

                    sql = "CREATE INDEX IX_RouteWaypoint_WaypointId ON RouteWaypoint (WaypointId)";
                    Application.DataAccess.ExecuteSQLNonQuery(sql);

                    //  Upgrade the current logbook entries to the new system of storing
                    //  coordinates as a 'Position' composite.

                    Settings.DatabaseVersion = new Version(2, 1);

                    System.Collections.ArrayList entries = new System.Collections.ArrayList();

                    SqlCeCommand command = Application.DataAccess.SQLCommand("SELECT * FROM LogbookEntry WHERE LEN(Position) = 27");
                    SqlCeDataReader dataReader = command.ExecuteReader();

                    while (dataReader.Read())
                    {
                        LogbookEntry entry = new LogbookEntry(dataReader);
                        entries.Add(entry);
                    }

                    dataReader.Close();
                    dataReader.Dispose();
                    
                    foreach (LogbookEntry entry in entries)
                    {
                        //  Make sure the value is still the old style before we process it.
                        
                        if (entry.PositionDescription.Length == 27 && entry.PositionDescription.Substring(2, 1) == "°" && entry.PositionDescription.Substring(9, 1) == "'")
                        {
                            double lat = System.Double.Parse(entry.PositionDescription.Substring(0, 2));
                            double latm = System.Double.Parse(entry.PositionDescription.Substring(4, 5));
                            double latitude = lat + latm / 60D;
                            if (entry.PositionDescription.Substring(11, 1) == "S") latitude = latitude * -1;

                            double lon = System.Double.Parse(entry.PositionDescription.Substring(14, 3));
                            double lonm = System.Double.Parse(entry.PositionDescription.Substring(19, 5));
                            double longitude = lon + lonm / 60D;
                            if (entry.PositionDescription.Substring(26, 1) == "W") longitude = longitude * -1;

                            entry.Position = new Position(latitude, longitude);
                            entry.PositionDescription = string.Empty;

                            entry.Save();
                        }
                    }

                    entries = null;
                    
                    Cursor.Current = Cursors.Default;

                    MessageBox.Show("Database has been sucessfully upgraded to version 2.1.", Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                }
                
                if (Settings.DatabaseVersion < new Version(2, 2))
                {
                    MessageBox.Show("Database will now be upgraded to version 2.2.\nThis process may take several minutes.\nPlease do not switch your device off during this process.", Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);

                    Cursor.Current = Cursors.WaitCursor;
                    
                    //  Create tasks table.

                    string sql = "CREATE TABLE Task (Id int NOT NULL, VesselId int NOT NULL, Description nvarchar(50) NOT NULL, DueDate datetime NOT NULL ,IsRecurring bit NOT NULL, IntervalUnits nvarchar(1) NULL, IntervalValue int NULL, CompletedDate datetime NULL, Comments nvarchar(255) NULL)";
                    Application.DataAccess.ExecuteSQLNonQuery(sql);

                    sql = "ALTER TABLE Task ADD CONSTRAINT PK_Task PRIMARY KEY (Id)";
                    Application.DataAccess.ExecuteSQLNonQuery(sql);

                    sql = "ALTER TABLE Task ADD CONSTRAINT FK_Task_Vessel FOREIGN KEY (VesselId) REFERENCES Vessel (Id)";
                    Application.DataAccess.ExecuteSQLNonQuery(sql);

                    Settings.DatabaseVersion = new Version(2, 2);

                    Cursor.Current = Cursors.Default;

                    MessageBox.Show("Database has been sucessfully upgraded to version 2.2.", Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                }
            }

            LoadMenu();
            LoadToolbar();
            LoopControls(this);

            Settings.GpsEmulation = false;
            Settings.GpsWriteNmeaFile = false;
 
            ShowSelection(Settings.StartupFunction);

            //  If we have any outstanding maintenance tasks left, prompt the user to view them now.
            
            SqlCeDataReader reader = Task.GetTasksReader(false);
            if (reader.Read())
            {
                if (Brarira.Data.Sql.DBDate(reader["DueDate"]) < DateTime.Today)
                {
                    if (MessageBox.Show("You have one or more outstanding maintenance tasks.\nDo you wish to view these now?", Application.Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                    {
                        ShowSelection(Ixrinex.NavStation.Function.Tasks);    
                    }
                }
            }

            reader.Close();
            reader.Dispose();
        }

        private void LoadMenu()
        {
            //  Define View.
            
            mnuView = new MenuItem();
            mnuView.Text = "View";
            
            mnuMain.MenuItems.Add(mnuView);

            mnuViewTides = new MenuItem();
            mnuViewTides.Text = "Tides";
            mnuViewTides.Click +=new EventHandler(mnuViewTides_Click);
            
            mnuView.MenuItems.Add(mnuViewTides);
            
            mnuViewGPS = new MenuItem();
            mnuViewGPS.Text = "GPS";
            mnuViewGPS.Click +=new EventHandler(mnuViewGPS_Click);
            
            mnuView.MenuItems.Add(mnuViewGPS);

            mnuViewPlanner = new MenuItem();
            mnuViewPlanner.Text = "Planner";
            mnuViewPlanner.Click +=new EventHandler(mnuViewPlanner_Click);
            
            mnuView.MenuItems.Add(mnuViewPlanner);

            mnuViewLogbook = new MenuItem();
            mnuViewLogbook.Text = "Logbook";
            mnuViewLogbook.Click +=new EventHandler(mnuViewLogbook_Click);
            
            mnuView.MenuItems.Add(mnuViewLogbook);

            mnuViewCosts = new MenuItem();
            mnuViewCosts.Text = "Expenses";
            mnuViewCosts.Click += new EventHandler(mnuViewCosts_Click);

            mnuView.MenuItems.Add(mnuViewCosts);

            mnuViewTasks = new MenuItem();
            mnuViewTasks.Text = "Maintenance";
            mnuViewTasks.Click += new EventHandler(mnuViewTasks_Click);

            mnuView.MenuItems.Add(mnuViewTasks);

            mnuViewPorts = new MenuItem();
            mnuViewPorts.Text = "Ports";
            mnuViewPorts.Click +=new EventHandler(mnuViewPorts_Click);
            
            mnuView.MenuItems.Add(mnuViewPorts);

            mnuViewWaypoints = new MenuItem();
            mnuViewWaypoints.Text = "Waypoints";
            mnuViewWaypoints.Click +=new EventHandler(mnuViewWaypoints_Click);
            
            mnuView.MenuItems.Add(mnuViewWaypoints);

            mnuViewRoutes = new MenuItem();
            mnuViewRoutes.Text = "Routes";
            mnuViewRoutes.Click +=new EventHandler(mnuViewRoutes_Click);
            
            mnuView.MenuItems.Add(mnuViewRoutes);

            mnuViewCharts = new MenuItem();
            mnuViewCharts.Text = "Charts";
            mnuViewCharts.Click +=new EventHandler(mnuViewCharts_Click);
            
            mnuView.MenuItems.Add(mnuViewCharts);

            //  Line.

            mnuViewSep1 = new MenuItem();
            mnuViewSep1.Text = "-";
            
            mnuView.MenuItems.Add(mnuViewSep1);

            //  Exit.

            mnuViewExit = new MenuItem();
            mnuViewExit.Text = "Exit";
            mnuViewExit.Click +=new EventHandler(mnuViewExit_Click);
            
            mnuView.MenuItems.Add(mnuViewExit);

            //  Define Tools.
            
            mnuTools = new MenuItem();
            mnuTools.Text = "Tools";
            
            mnuMain.MenuItems.Add(mnuTools);

            mnuToolsOptions = new MenuItem();
            mnuToolsOptions.Text = "Options...";
            mnuToolsOptions.Click +=new EventHandler(mnuToolsOptions_Click);
            
            mnuTools.MenuItems.Add(mnuToolsOptions);

            mnuToolsData = new MenuItem();
            mnuToolsData.Text = "Data";

            mnuTools.MenuItems.Add(mnuToolsData);

            mnuDataImport = new MenuItem();
            mnuDataImport.Text = "Import...";
            mnuDataImport.Click +=new EventHandler(mnuDataImport_Click);

            mnuToolsData.MenuItems.Add(mnuDataImport);

            mnuDataExport = new MenuItem();
            mnuDataExport.Text = "Export...";
            mnuDataExport.Click +=new EventHandler(mnuDataExport_Click);
            
            if (Application.DeviceOwnerName == "Jordan Sample")
            {
                mnuToolsData.MenuItems.Add(mnuDataExport);
            }

            mnuDataSynchronise = new MenuItem();
            mnuDataSynchronise.Text = "Synchronise...";
            mnuDataSynchronise.Click += new EventHandler(mnuDataSynchronise_Click);

            if (Application.DeviceOwnerName == "Jordan Sample")
            {
                mnuToolsData.MenuItems.Add(mnuDataSynchronise);
            }
            
            mnuDataCompress = new MenuItem();
            mnuDataCompress.Text = "Compress database";
            mnuDataCompress.Click += new EventHandler(mnuDataCompress_Click);
            
            mnuToolsData.MenuItems.Add(mnuDataCompress);

            mnuToolsRegister = new MenuItem();
            mnuToolsRegister.Text = "Register...";
            mnuToolsRegister.Click += new EventHandler(mnuToolsRegister_Click);

            mnuTools.MenuItems.Add(mnuToolsRegister);

            mnuToolsHelp = new MenuItem();
            mnuToolsHelp.Text = "Help";
            
            mnuTools.MenuItems.Add(mnuToolsHelp);

            mnuHelpAbout = new MenuItem();
            mnuHelpAbout.Text = "About...";
            mnuHelpAbout.Click +=new EventHandler(Application.ShowAbout);
            
            mnuToolsHelp.MenuItems.Add(mnuHelpAbout);

            mnuHelpHelp = new MenuItem();
            mnuHelpHelp.Text = "Help";
            mnuHelpHelp.Click +=new EventHandler(Application.ShowHelp);
            
            mnuToolsHelp.MenuItems.Add(mnuHelpHelp);

            // Attached again, so that the menu bar is laid out with its items (Mono).
            Menu = null;
            Menu = mnuMain;
        }

			private void LoadToolbar()
		{
            tbrTide = new ToolBar();
            tbrGps = new ToolBar();
            tbrLogbook = new ToolBar();
            tbrCosts = new ToolBar();
            tbrTasks = new ToolBar();
            tbrPort = new ToolBar();
            tbrWaypoint = new ToolBar();
            tbrRoute = new ToolBar();
            tbrChart = new ToolBar();
            tbrPlanner = new ToolBar();

            tbrTide.ImageList = imlToolBar;
            tbrGps.ImageList = imlToolBar;
            tbrLogbook.ImageList = imlToolBar;
            tbrCosts.ImageList = imlToolBar;
            tbrTasks.ImageList = imlToolBar;
            tbrPort.ImageList = imlToolBar;
            tbrWaypoint.ImageList = imlToolBar;
            tbrRoute.ImageList = imlToolBar;
            tbrChart.ImageList = imlToolBar;
            tbrPlanner.ImageList = imlToolBar;
		}

		private void ShowSelection(Function selection)
		{
            bool allowed = true;

            //  Check to see if the selection is allowed.

            switch (selection)
            {
                case Function.Tides:
                    allowed = (Application.IsNavStationRegistered(NavStationProduct.Tides) || Application.IsEvaluation());
                    break;
                
                case Function.Gps:
                    allowed = (Application.IsNavStationRegistered(NavStationProduct.Gps) || Application.IsEvaluation());
                    break;
                
                case Function.Planner:
                    allowed = (Application.IsNavStationRegistered(NavStationProduct.Planner) || Application.IsEvaluation());
                    break;
                
                case Function.Logbook:
                case Function.Costs:
                    allowed = (Application.IsNavStationRegistered(NavStationProduct.Logbook) || Application.IsEvaluation()); 
                    break;
            }

            if (!allowed)
            {
                MessageBox.Show("Your evaluation period for this module has expired.\nPlease see www.product-registration.example for details on how to register.", Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }
            
            Cursor.Current = Cursors.WaitCursor;
			
			if (_selection != null) _selection.Visible = false;	
			if (_tide != null) _tide.Visible = false;	
			if (_gps != null) _gps.Visible = false;	
			if (_planDetail != null) _planDetail.Visible = false;	
			if (_logbook != null) _logbook.Visible = false;	
			if (_costs != null) _costs.Visible = false;	
			if (_tasks != null) _tasks.Visible = false;	
			if (_portDetail != null) _portDetail.Visible = false;	
			if (_waypointDetail != null) _waypointDetail.Visible = false;	
			if (_routeDetail != null) _routeDetail.Visible = false;	
			if (_chartDetail != null) _chartDetail.Visible = false;	

			mnuViewTides.Enabled = true;
			mnuViewGPS.Enabled = true;
			mnuViewPlanner.Enabled = true;
			mnuViewLogbook.Enabled = true;
			mnuViewCosts.Enabled = true;
            mnuViewTasks.Enabled = true;
			mnuViewPorts.Enabled = true;
			mnuViewWaypoints.Enabled = true;
			mnuViewRoutes.Enabled = true;
			mnuViewCharts.Enabled = true;
			
			mnuTools.MenuItems.Clear();
			
			try 
			{
                Controls.Remove(tbrTide);
			}
			catch 
			{
			}

            try
            {
                Controls.Remove(tbrGps);
            }
            catch
            {
            }

            try
            {
                Controls.Remove(tbrLogbook);
            }
            catch
            {
            }

            try
            {
                Controls.Remove(tbrCosts);
            }
            catch
            {
            }

            try
            {
                Controls.Remove(tbrTasks);
            }
            catch
            {
            }

            try
            {
                Controls.Remove(tbrPort);
            }
            catch
            {
            }

            try
            {
                Controls.Remove(tbrWaypoint);
            }
            catch
            {
            }

			try 
			{
                Controls.Remove(tbrRoute);
			}
			catch 
			{
			}


            try
            {
                Controls.Remove(tbrChart);
            }
            catch
            {
            }

            try
            {
                Controls.Remove(tbrPlanner);
            }
            catch
            {
            }

			switch (selection)
			{
				case Ixrinex.NavStation.Function.Select:
					if (_selection == null)
					{
						_selection = new Selection();
						_selection.Location = new Point(0, 0);
						_selection.Selected += new SelectionEventHandler(_selection_Selected);

						Controls.Add(_selection);
					}

					CurrentControl = _selection;
					break;
					
				case Ixrinex.NavStation.Function.Tides:
					if (_tide == null)
					{
						_tide = new Controls.Tide(ref tbrTide);
						_tide.Location = new Point(0, 0);
                        _tide.ShowPort +=new EventHandler(_tide_ShowPort);

						Controls.Add(_tide);

						int portId = Settings.CurrentPortId;

                        DateTime tidedate = DateTime.Today;

                        //  If we are not Tides registered then we are in a period of evaluation.
                        //  We only allow showing tides up to the previous day in those circumstances.

                        if (!Application.IsNavStationRegistered(NavStationProduct.Tides))
                        {
                            tidedate = tidedate.AddDays(-1);
                        }

                        if (portId != -1)
                        {
                            _tide.Display(portId, tidedate);
                        }
                        else
                        {
                            Port port = UI.SelectPort();
                            if (port != null)
                            {
                                _tide.Display(port.Id, tidedate);
                            }
                            else
                            {
                                _tide.Dispose();
                                _tide = null;
                                ShowSelection(Function.Select);
                                return;
                            }
                        }
					}

					MenuItem anchorItem = new MenuItem();
					anchorItem.Text = "Anchoring...";
					anchorItem.Click += new EventHandler(mnuToolsAnchor_Click);
					mnuTools.MenuItems.Add(anchorItem);

					MenuItem spacer = new MenuItem();
					spacer.Text = "-";
					
					mnuTools.MenuItems.Add(spacer);

					mnuViewTides.Enabled = false;
					
					Controls.Add(tbrTide);

					CurrentControl = _tide;
					break;

                case Ixrinex.NavStation.Function.Gps:
                if (_gps == null)
                {
                    _gps = new Controls.Gps(tbrGps);
                    _gps.Location = new Point(0, 0);

                    Controls.Add(_gps);
                }

                mnuViewGPS.Enabled = false;
                Controls.Add(tbrGps);

                CurrentControl = _gps;
                break;

                case Ixrinex.NavStation.Function.Planner:
                if (_planDetail == null)
                {
                    _planDetail = new PlanDetail(tbrPlanner);
                    _planDetail.Location = new Point(0, 0);

                    if (!_planDetail.SelectPassage())
                    {
                        _planDetail.Dispose();
                        _planDetail = null;
                        ShowSelection(Ixrinex.NavStation.Function.Select);
                        return;
                    }

                    _planDetail.ShowTide +=new EventHandler(_showTide);

                    Controls.Add(_planDetail);
                }
                
                MenuItem plannerOptimum = new MenuItem();
                plannerOptimum.Text = "Calculate optimal departure";
                plannerOptimum.Click += new EventHandler(mnuToolsPlanOptimum_Click);
                mnuTools.MenuItems.Add(plannerOptimum);
					
                MenuItem plannerClear = new MenuItem();
                plannerClear.Text = "Clear actual track";
                plannerClear.Click += new EventHandler(mnuToolsPlanClearTrack_Click);
                mnuTools.MenuItems.Add(plannerClear);
					
                MenuItem plannerSaveRoute = new MenuItem();
                plannerSaveRoute.Text = "Save route";
                plannerSaveRoute.Click += new EventHandler(mnuToolsPlanSaveRoute_Click);
                mnuTools.MenuItems.Add(plannerSaveRoute);
					
                MenuItem plannerSaveAndSendRoute = new MenuItem();
                plannerSaveAndSendRoute.Text = "Save route and send to GPS";
                plannerSaveAndSendRoute.Click += new EventHandler(mnuToolsPlanSaveAndSendRoute_Click);
                mnuTools.MenuItems.Add(plannerSaveAndSendRoute);
					
                MenuItem plannerSendRoute = new MenuItem();
                plannerSendRoute.Text = "Send route to GPS without saving";
                plannerSendRoute.Click += new EventHandler(mnuToolsPlanSendRoute_Click);
                mnuTools.MenuItems.Add(plannerSendRoute);
					
                MenuItem plannerGenerateWaypoints = new MenuItem();
                plannerGenerateWaypoints.Text = "Generate hourly waypts for plan";
                plannerGenerateWaypoints.Click += new EventHandler(mnuToolsPlanWaypoints_Click);
                mnuTools.MenuItems.Add(plannerGenerateWaypoints);
					
                MenuItem plannerSpacer = new MenuItem();
                plannerSpacer.Text = "-";
                
                mnuTools.MenuItems.Add(plannerSpacer);
					
                mnuViewPlanner.Enabled = false;
                Controls.Add(tbrPlanner);

                CurrentControl = _planDetail;
                break;

                case Ixrinex.NavStation.Function.Logbook:
                if (_logbook == null)
                {
                    _logbook = new Logbook(tbrLogbook);
                    
                    Controls.Add(_logbook);
                    
                    _logbook.ShowPassages();
                }

                mnuViewLogbook.Enabled = false;
                
                Controls.Add(tbrLogbook);

                CurrentControl = _logbook;
                break;

                case Ixrinex.NavStation.Function.Costs:
                if (_costs == null)
                {
                    _costs = new Costs(tbrCosts);

                    Controls.Add(_costs);

                    _costs.ShowCosts();
                }

                mnuViewCosts.Enabled = false;

                Controls.Add(tbrCosts);

                CurrentControl = _costs;
                break;

                case Ixrinex.NavStation.Function.Tasks:
                if (_tasks == null)
                {
                    _tasks = new Tasks(tbrTasks);

                    Controls.Add(_tasks);

                    _tasks.ShowTasks();
                }

                mnuViewTasks.Enabled = false;

                Controls.Add(tbrTasks);

                CurrentControl = _tasks;
                break;

                case Ixrinex.NavStation.Function.Ports:
                if (_portDetail == null)
                {
                    _portDetail = new PortDetail(tbrPort);
                    _portDetail.Location = new Point(0, 0);
                    _portDetail.ShowTide +=new EventHandler(_showTide);

                    Controls.Add(_portDetail);

                    int portId = Settings.CurrentPortId;

                    if (portId != -1)
                    {
                        _portDetail.Display(portId);
                    }
                    else
                    {
                        Port port = UI.SelectPort();
                        if (port != null)
                        {
                            _portDetail.Display(port.Id);
                        }
                        else
                        {
                            _portDetail.Dispose();
                            _portDetail = null;
                            ShowSelection(Ixrinex.NavStation.Function.Select);
                            return;
                        }
                    }
                }

                mnuViewPorts.Enabled = false;

                Controls.Add(tbrPort);

                CurrentControl = _portDetail;
                break;

                case Ixrinex.NavStation.Function.Waypoints:
                if (_waypointDetail == null)
                {
                    _waypointDetail = new WaypointDetail(tbrWaypoint);
                    _waypointDetail.Location = new Point(0, 0);
                
                    Controls.Add(_waypointDetail);

                    Waypoint waypoint = UI.SelectWaypoint();
                    if (waypoint != null)
                    {
                        _waypointDetail.Display(waypoint.Id);
                    }
                    else
                    {
                        _waypointDetail.Dispose();
                        _waypointDetail = null;
                        ShowSelection(Ixrinex.NavStation.Function.Select);
                        return;
                    }
                }
							
                MenuItem wptGet = new MenuItem();
                wptGet.Text = "Get waypoints from GPS...";
                wptGet.Click += new EventHandler(mnuToolsWaypointGet_Click);
                mnuTools.MenuItems.Add(wptGet);

                MenuItem wptSend = new MenuItem();
                wptSend.Text = "Send waypoints to GPS...";
                wptSend.Click += new EventHandler(mnuToolsWaypointSend_Click);
                mnuTools.MenuItems.Add(wptSend);
            
                MenuItem wptImport = new MenuItem();
                wptImport.Text = "Import...";
                wptImport.Click +=new EventHandler(mnuToolsWaypointImport_Click);
                mnuTools.MenuItems.Add(wptImport);

                MenuItem wptExport = new MenuItem();
                wptExport.Text = "Export...";
                wptExport.Click +=new EventHandler(mnuToolsWaypointExport_Click);
                mnuTools.MenuItems.Add(wptExport);

                MenuItem wptDeleteAll = new MenuItem();
                wptDeleteAll.Text = "Delete All";
                wptDeleteAll.Click += new EventHandler(mnuToolsWaypointDeleteAll_Click);
                mnuTools.MenuItems.Add(wptDeleteAll);
					
                MenuItem wptSpacer = new MenuItem();
                wptSpacer.Text = "-";
                mnuTools.MenuItems.Add(wptSpacer);
					
                mnuViewWaypoints.Enabled = false;

                Controls.Add(tbrWaypoint);

                CurrentControl = _waypointDetail;
                break;

                case Ixrinex.NavStation.Function.Routes:
                if (_routeDetail == null)
                {
                    _routeDetail = new RouteDetail(tbrRoute);
                    _routeDetail.Location = new Point(0, 0);

                    Controls.Add(_routeDetail);

                    Route route = UI.SelectRoute();
                    if (route != null)
                    {
                        _routeDetail.Display(route.Id);
                    }
                    else
                    {
                        _routeDetail.Dispose();
                        _routeDetail = null;
                        ShowSelection(Ixrinex.NavStation.Function.Select);
                        return;
                    }
                }
							
                MenuItem rteGet = new MenuItem();
                rteGet.Text = "Get routes from GPS...";
                rteGet.Click += new EventHandler(mnuToolsRouteGet_Click);
                mnuTools.MenuItems.Add(rteGet);

                MenuItem rteSend = new MenuItem();
                rteSend.Text = "Send routes to GPS...";
                rteSend.Click += new EventHandler(mnuToolsRouteSend_Click);
                mnuTools.MenuItems.Add(rteSend);

                MenuItem rteDeleteAll = new MenuItem();
                rteDeleteAll.Text = "Delete All";
                rteDeleteAll.Click += new EventHandler(mnuToolsRouteDeleteAll_Click);
                mnuTools.MenuItems.Add(rteDeleteAll);
					
                MenuItem rteSpacer = new MenuItem();
                rteSpacer.Text = "-";
                mnuTools.MenuItems.Add(rteSpacer);
					
                mnuViewRoutes.Enabled = false;

                Controls.Add(tbrRoute);

                CurrentControl = _routeDetail;
                break;

                case Ixrinex.NavStation.Function.Charts:
                if (_chartDetail == null)
                {
                    _chartDetail = new ChartDetail(tbrChart);
                    _chartDetail.Location = new Point(0, 0);

                    Controls.Add(_chartDetail);

                    int chartId = Settings.CurrentChartId;

                    if (chartId != -1)
                    {
                        _chartDetail.Display(chartId);
                    }
                    else
                    {
                        Chart chart = UI.SelectChart(true);
                        if (chart != null)
                        {
                            _chartDetail.Display(chart.Id);
                        }
                        else
                        {
                            _chartDetail.Dispose();
                            _chartDetail = null;
                            ShowSelection(Ixrinex.NavStation.Function.Select);
                            return;
                        }
                    }
                }
							
                MenuItem chtExport = new MenuItem();
                chtExport.Text = "Export...";
                chtExport.Click +=new EventHandler(mnuToolsChartExport_Click);
                mnuTools.MenuItems.Add(chtExport);
					
                MenuItem chtImport = new MenuItem();
                chtImport.Text = "Import...";
                chtImport.Click +=new EventHandler(mnuToolsChartImport_Click);
                mnuTools.MenuItems.Add(chtImport);

                MenuItem chtSpacer = new MenuItem();
                chtSpacer.Text = "-";
                mnuTools.MenuItems.Add(chtSpacer);
					
                mnuViewCharts.Enabled = false;

                Controls.Add(tbrChart);

                CurrentControl = _chartDetail;
                break;

                case Ixrinex.NavStation.Function.Exit:
                Dispose();
                
                System.Windows.Forms.Application.Exit();
                
                return;
			}
            
            mnuTools.MenuItems.Add(mnuToolsRegister);
            mnuTools.MenuItems.Add(mnuToolsOptions);
            mnuTools.MenuItems.Add(mnuToolsData);
            mnuTools.MenuItems.Add(mnuToolsHelp);

            InputPanel.Enabled = false;

            Cursor.Current = Cursors.Default;
		}

		#endregion
	}
}
