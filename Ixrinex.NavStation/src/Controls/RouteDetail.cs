/*
 * Shows one stored route for viewing and editing: its number, name, comments and ordered waypoint
 * list. It also copies routes between the local store and a Garmin GPS. The constructor takes a
 * toolbar owned by the caller, adds Find, New, Save and Delete buttons to it and handles their
 * clicks in tbrRoute_ButtonClick, which calls Display, Save or Delete. Display loads a Route into
 * _route and copies it into the text boxes and list view; Save writes the controls back into that
 * same object, and Delete removes it, so both act on whatever Display last loaded. Each waypoint
 * row keeps its id in a zero-width last column, which Save uses to rebuild the route in list
 * order. GpsRefresh and DeleteAll work on all stored routes, not just the one shown.
 */
namespace Ixrinex.NavStation.Controls
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Brarira.Framework;
    using Brarira.Framework.Forms;
    using Brarira.Windows.Forms;

    public class RouteDetail : Brarira.Framework.Forms.PageControl
    {
        /// <summary>
        /// The route being edited. Only Display assigns it, and if loading fails the previous route
        /// stays in place.
        /// </summary>
        private Ixrinex.NavStation.Route _route;

        /// <summary>
        /// Toolbar passed in by the caller; this page adds buttons to it and hooks its click event,
        /// and Dispose undoes both.
        /// </summary>
        private System.Windows.Forms.ToolBar tbrRoute;
        private System.Windows.Forms.CheckBox chkSendToGPS;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblNumber;
        private System.Windows.Forms.Label lblComments;
        private System.Windows.Forms.Label lblName;
        private Brarira.Windows.Forms.TextBox txtName;
        private Brarira.Windows.Forms.TextBox txtNumber;
        private Brarira.Windows.Forms.TextBox txtComments;
        private System.Windows.Forms.ListView lvwWaypoint;
        private Brarira.Windows.Forms.ActionButton btnAdd;
        private Brarira.Windows.Forms.ActionButton btnDelete;
        private Brarira.Windows.Forms.ActionButton btnDown;
        private Brarira.Windows.Forms.ActionButton btnUp;

        public RouteDetail(ToolBar tbrRoute) : base()
        {
            // Must be stored before InitializeNonDesigner runs, because that method adds buttons
            // to this toolbar and would hit a null field otherwise.
            this.tbrRoute = tbrRoute;

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            InitializeNonDesigner();
            // These columns can only be added after InitializeComponent has created lvwWaypoint.
            // Their order matches the four strings built in Display and btnAdd_Click.
            lvwWaypoint.Columns.Add("Waypoint", 80, HorizontalAlignment.Left);
            lvwWaypoint.Columns.Add("Code", 40, HorizontalAlignment.Left);
            lvwWaypoint.Columns.Add("Position", 120, HorizontalAlignment.Left);
            // Zero width hides the column, but it still holds the waypoint id that Save reads back
            // as the last subitem.
            lvwWaypoint.Columns.Add("Id", 0, HorizontalAlignment.Left);

            lvwWaypoint.Font = new System.Drawing.Font("MS Sans Serif", 7.0F, System.Drawing.FontStyle.Regular);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The toolbar is the caller's and outlives this page: its buttons and handler go with it.
            tbrRoute.ButtonClick -= new ToolBarButtonClickEventHandler(this.tbrRoute_ButtonClick);
            tbrRoute.Buttons.Clear();
            base.Dispose( disposing );
        }

 #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.chkSendToGPS = new System.Windows.Forms.CheckBox();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblNumber = new System.Windows.Forms.Label();
            this.lblComments = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.lvwWaypoint = new System.Windows.Forms.ListView();
            // 
            // chkSendToGPS
            // 
            this.chkSendToGPS.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);

            this.chkSendToGPS.Location = new System.Drawing.Point(80, 132);
            this.chkSendToGPS.Size = new System.Drawing.Size(96, 17);
            this.chkSendToGPS.Text = "Send to GPS";
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, (System.Drawing.FontStyle.Bold));
            this.lblTitle.ForeColor = System.Drawing.Color.Navy;
            this.lblTitle.Location = new System.Drawing.Point(4, 4);
            this.lblTitle.Size = new System.Drawing.Size(209, 16);
            this.lblTitle.Text = "Route detail";
            // 
            // lblNumber
            // 
            this.lblNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);

            this.lblNumber.Location = new System.Drawing.Point(4, 32);
            this.lblNumber.Size = new System.Drawing.Size(65, 20);
            this.lblNumber.Text = "Number:";
            // 
            // lblComments
            // 
            this.lblComments.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, (System.Drawing.FontStyle.Regular));
            this.lblComments.Location = new System.Drawing.Point(4, 80);
            this.lblComments.Size = new System.Drawing.Size(65, 20);
            this.lblComments.Text = "Comments:";
            // 
            // lblName
            // 
            this.lblName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.lblName.Location = new System.Drawing.Point(4, 56);
            this.lblName.Size = new System.Drawing.Size(65, 20);
            this.lblName.Text = "Name:";
            // 
            // lvwWaypoint
            // 
            this.lvwWaypoint.FullRowSelect = true;
            this.lvwWaypoint.Location = new System.Drawing.Point(4, 152);
            this.lvwWaypoint.Size = new System.Drawing.Size(208, 112);
            this.lvwWaypoint.View = System.Windows.Forms.View.Details;

            this.lvwWaypoint.SelectedIndexChanged += new System.EventHandler(this.lvwWaypoint_SelectedIndexChanged);
            // 
            // RouteDetail
            // 
            this.ClientSize = new System.Drawing.Size(240, 268);

            this.Controls.Add(this.chkSendToGPS);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblNumber);
            this.Controls.Add(this.lblComments);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.lvwWaypoint);
            this.Text = "NavStation";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.RouteDetail_Paint);
        }
        #endregion

        /// <summary>
        /// Creates the library text boxes and action buttons in code and attaches them by setting
        /// Parent to this page. It also adds this page's buttons to the caller's toolbar.
        /// </summary>
        private void InitializeNonDesigner()
        {
            this.txtName = new Brarira.Windows.Forms.TextBox();
            this.txtNumber = new Brarira.Windows.Forms.TextBox();
            this.txtComments = new Brarira.Windows.Forms.TextBox();
            this.btnAdd = new Brarira.Windows.Forms.ActionButton();
            this.btnDelete = new Brarira.Windows.Forms.ActionButton();
            this.btnDown = new Brarira.Windows.Forms.ActionButton();
            this.btnUp = new Brarira.Windows.Forms.ActionButton();

            this.txtName.Parent = this;
            this.txtNumber.Parent = this;
            this.txtComments.Parent = this;
            this.btnAdd.Parent = this;
            this.btnDelete.Parent = this;
            this.btnDown.Parent = this;
            this.btnUp.Parent = this;
            
            // 
            // txtName
            // 
            this.txtName.Font = new System.Drawing.Font("MS Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);

            this.txtName.Bounds = new System.Drawing.Rectangle(80, 56, 136, 20);
            this.txtName.Text = "";

            // Save calls Validate on this box before anything is stored, and shows the message of
            // any ValidationException it throws.
            this.txtName.IsMandatory = true;
            this.txtName.Caption = "Name";
            // 
            // txtNumber
            // 
            this.txtNumber.Font = new System.Drawing.Font("MS Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);

            this.txtNumber.Bounds = new System.Drawing.Rectangle(80, 32, 52, 20);
            // Limits the number to two characters with no decimals; Save casts NumericValue to
            // short when storing it.
            this.txtNumber.MaxLength = 2;
            this.txtNumber.Style = Brarira.Windows.Forms.TextBoxStyle.Numeric;

            this.txtNumber.DecimalPlaces = 0;
            this.txtNumber.Text = "";

            this.txtNumber.IsMandatory = true;
            this.txtNumber.Caption = "Number";
            // 
            // txtComments
            // 
            this.txtComments.Font = new System.Drawing.Font("MS Sans Serif", 8.25F, (System.Drawing.FontStyle.Regular));

            this.txtComments.Bounds = new System.Drawing.Rectangle(80, 80, 136, 48);
            this.txtComments.MaxLength = 255;
            this.txtComments.Multiline = true;

            this.txtComments.Text = "";
            this.txtComments.Caption = "Comments";
            // 
            // btnAdd
            // 
            this.btnAdd.Bounds = new System.Drawing.Rectangle(216, 172, 20, 20);
            this.btnAdd.Style = Brarira.Windows.Forms.ActionButtonStyle.Add;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Bounds = new System.Drawing.Rectangle(216, 196, 20, 20);
            this.btnDelete.Style = Brarira.Windows.Forms.ActionButtonStyle.Delete;

            // Delete, Up and Down start disabled because no row is selected yet.
            // lvwWaypoint_SelectedIndexChanged enables them, and their click handlers read
            // SelectedIndices[0] without checking, so they rely on that.
            this.btnDelete.Enabled = false;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnDown
            // 
            this.btnDown.Bounds = new System.Drawing.Rectangle(216, 244, 20, 20);
            this.btnDown.Style = Brarira.Windows.Forms.ActionButtonStyle.Down;
            this.btnDown.Enabled = false;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // btnUp
            // 
            this.btnUp.Bounds = new System.Drawing.Rectangle(216, 220, 20, 20);
            this.btnUp.Style = Brarira.Windows.Forms.ActionButtonStyle.Up;
            this.btnUp.Enabled = false;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);

            // The toolbar belongs to the caller and these four buttons are appended at positions 0
            // to 3; Display and Save toggle the Delete button by position, so this order must be kept.
            this.tbrRoute.Buttons.Add(new ToolBarButton());
            this.tbrRoute.Buttons[(int)ToolbarAction.Find].ImageIndex = (int)ToolBarImage.Find;
            this.tbrRoute.Buttons.Add(new ToolBarButton());
            this.tbrRoute.Buttons[(int)ToolbarAction.New].ImageIndex = (int)ToolBarImage.New;	// New route
            this.tbrRoute.Buttons.Add(new ToolBarButton());
            this.tbrRoute.Buttons[(int)ToolbarAction.Save].ImageIndex = (int)ToolBarImage.Save;
            this.tbrRoute.Buttons.Add(new ToolBarButton());
            this.tbrRoute.Buttons[(int)ToolbarAction.Delete].ImageIndex = (int)ToolBarImage.Delete;
            // Dispose removes this handler again, because the toolbar outlives the page.
            this.tbrRoute.ButtonClick += new ToolBarButtonClickEventHandler(this.tbrRoute_ButtonClick);
        }
        #region Events

        /// <summary>
        /// Gives the positions of this page's buttons in tbrRoute, used to reach the Delete button
        /// when its visibility changes.
        /// </summary>
        private enum ToolbarAction
        {
            Find,
            New,
            Save,
            Delete
        }

        private void RouteDetail_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Draws a separator at y = 20, just under lblTitle (top 4 plus height 16), across the
            // full 240-pixel client width.
            e.Graphics.DrawLine(new System.Drawing.Pen(System.Drawing.Color.Black), 0, 20, 240, 20);
        }

        private void tbrRoute_ButtonClick(object sender, ToolBarButtonClickEventArgs e) 
        {
            // The wait cursor covers every action below; Save and Delete also reset it themselves
            // before showing a message box.
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            // Buttons are told apart by image index, not position, so these cases must match the
            // ToolBarImage values set in InitializeNonDesigner.
            switch (e.Button.ImageIndex)
            {
                case (int)ToolBarImage.Find:	// Find route
                    // A null result means nothing was chosen, and the page is left as it was.
                    Ixrinex.NavStation.Route route = UI.SelectRoute();
                    if (route != null) this.Display(route.Id) ;
                    break;
                case (int)ToolBarImage.New:	// New route
                    // Loads a blank route; since its Id is not above zero, Display hides the
                    // Delete button.
                    Display(-1);
                    break;
                case (int)ToolBarImage.Save:	// Save route
                    Save();
                    break;
                case (int)ToolBarImage.Delete:	// Delete route
                    Delete();
                    break;
            }
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        private void lvwWaypoint_SelectedIndexChanged(object sender, EventArgs e) 
        {
            // With no selection, none of the row actions can run.
            if (lvwWaypoint.SelectedIndices.Count == 0)
            {
                btnDelete.Enabled = false;
                btnUp.Enabled = false;
                btnDown.Enabled = false;
            }
            else
            {
                btnDelete.Enabled = true;
                // For example, with three rows, selecting row 0 enables Down only, selecting row 2
                // enables Up only, and a single row enables neither.
                btnUp.Enabled = lvwWaypoint.SelectedIndices[0] > 0;
                btnDown.Enabled = lvwWaypoint.SelectedIndices[0] < lvwWaypoint.Items.Count-1;
            }
        }
		
        private void btnAdd_Click(object sender, EventArgs e) 
        {
            // The new row goes at the end of the list in the same column layout Display uses, with
            // the id last; the route itself only changes when Save runs.
            Waypoint wayp = UI.SelectWaypoint(false);

            if (wayp != null)
            {
                string[] itemText = new string[]{wayp.Name, wayp.Code, wayp.Position.ToString(), wayp.Id.ToString()} ;
                ListViewItem item = new ListViewItem(itemText);

                lvwWaypoint.Items.Add(item) ;
            }
        }

        private void btnDelete_Click(object sender, EventArgs e) 
        {
            // Relies on btnDelete being enabled only while a row is selected.
            lvwWaypoint.Items.RemoveAt(lvwWaypoint.SelectedIndices[0]) ;
        }

        private void btnUp_Click(object sender, EventArgs e) 
        {
            // Up is enabled only when index > 0, so index - 1 is a valid position. For example,
            // the row at 2 is removed and reinserted at 1.
            int index = lvwWaypoint.SelectedIndices[0] ;
            ListViewItem item = lvwWaypoint.Items[index] ;
            lvwWaypoint.Items.RemoveAt(index) ;
            lvwWaypoint.Items.Insert(index-1, item) ;
            // Reselecting the moved row keeps it highlighted and lets the selection handler
            // recompute Up and Down for its new position.
            item.Selected = true;
        }

        private void btnDown_Click(object sender, EventArgs e) 
        {
            // Down is enabled only when index < Count - 1. After the removal the list is one
            // shorter, so index + 1 is at most the new Count, which is still a valid Insert
            // position. For example, with three rows, row 1 is removed and reinserted at 2, the
            // end.
            int index = lvwWaypoint.SelectedIndices[0] ;
            ListViewItem item = lvwWaypoint.Items[index] ;
            lvwWaypoint.Items.RemoveAt(index) ;
            lvwWaypoint.Items.Insert(index+1, item) ;
            item.Selected = true;
        }

        #endregion


        #region Control display functions

        /// <summary>
        /// Loads the route with the given id; -1 is passed here for a blank route. If the Route
        /// constructor throws an ApplicationException, the message is shown and _route and the
        /// controls keep the previous route.
        /// </summary>
        public void Display(int routeId)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            try
            {
                _route = new Ixrinex.NavStation.Route(routeId);
            }
            catch (System.ApplicationException appEx)
            {
                System.Windows.Forms.Cursor.Current = Cursors.Default;
                System.Windows.Forms.MessageBox.Show(appEx.Message, Brarira.Framework.Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);	
                return;
            }
            // A number of zero or less is shown as an empty box instead of "0".
            if (_route.Number > 0)
                txtNumber.NumericValue = _route.Number ;
            else
                txtNumber.Text = string.Empty ;
            txtName.Text = _route.Name ;
            txtComments.Text = _route.Comments ;

            // BeginUpdate and EndUpdate wrap the clear and refill so the list redraws once, not
            // once per row.
            lvwWaypoint.BeginUpdate() ;
            lvwWaypoint.Items.Clear() ;
            foreach (Waypoint wayp in _route.Waypoints)
            {
                string[] itemText = new string[]{wayp.Name, wayp.Code, wayp.Position.ToString(), wayp.Id.ToString()} ;
                ListViewItem item = new ListViewItem(itemText);

                lvwWaypoint.Items.Add(item) ;
            }
            lvwWaypoint.EndUpdate() ;

            // Delete is offered only for a route that has a stored Id above zero.
            tbrRoute.Buttons[(int)ToolbarAction.Delete].Visible = _route.Id > 0;

            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Copies routes between the local store and the GPS in the given direction. Nothing
        /// happens if UI.StartGarminGps returns false. A Progress form follows the GPS
        /// RecordProcessed events and the steps counted here, and it is closed and UI.Gps cleared
        /// at the end in both directions.
        /// </summary>
        public void GpsRefresh(GarminRefresh direction)
        {
            if (!UI.StartGarminGps()) return ;
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            Ixrinex.Gps.Garmin gps = UI.Gps as Ixrinex.Gps.Garmin ;

            int steps = 0 ;
            int totalSteps = 0 ;

            Progress pf = new Progress() ;
            gps.RecordProcessed += new Ixrinex.Gps.ProgressEventHandler(pf.OnProgress) ;
            pf.Show() ;

            System.Collections.ArrayList routes = new System.Collections.ArrayList() ;

            switch (direction)
            {
                case GarminRefresh.FromGps :
                    try
                    {
                        // DeleteAll asks for its own confirmation, so answering Yes here leads to
                        // a second prompt.
                        if (MessageBox.Show("Do you want to delete all existing routes before loading from GPS?", Brarira.Framework.Application.Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                        {
                            DeleteAll() ;
                        }
                        pf.Description = "Receiving routes from GPS..." ;
                        routes = gps.GetRoutes() ;

                        pf.Description = "Saving routes..." ;
                        // The progress total is one step per route plus one per waypoint. For
                        // example, two routes with 3 and 5 waypoints give 2 + 3 + 5 = 10 steps.
                        foreach (Ixrinex.Gps.Route gpsRoute in routes)
                        {
                            totalSteps ++ ;
                            totalSteps = totalSteps + gpsRoute.Waypoints.Count ;
                        }

                        foreach (Ixrinex.Gps.Route gpsRoute in routes)
                        {
                                // DoEvents lets the progress form handle input, so a cancel click
                                // can set IsCancelled between routes.
                                System.Windows.Forms.Application.DoEvents() ;
                                if (pf.IsCancelled) break ;
                                steps ++ ;
                                pf.OnProgress(this, new Ixrinex.Gps.ProgressEventArgs(totalSteps, steps)) ;
                            Route route = null;

                            try
                            {
                                // Looks up the stored route by the GPS route number; if any
                                // exception is thrown, a new route with that number is created
                                // instead.
                                route = new Route(gpsRoute.Number);
                            }
                            catch (System.Exception)
                            {
                                route = new Route();
                                route.Number = gpsRoute.Number;
                            }

                            // The local name is kept when, uppercased, it begins with the GPS
                            // name. For example, a local "Harbour loop" and a GPS "HARBOUR" keep
                            // "Harbour loop", while a GPS "BAY" replaces it.
                            if (route.Name.Length < gpsRoute.Name.Length || route.Name.ToUpper().Substring(0, gpsRoute.Name.Length) != gpsRoute.Name)
                            {
                                    // A GPS name equal to this underscore string is never copied;
                                    // the route gets "unknown" only if its current name is empty.
                                    if (gpsRoute.Name == "________________")
                                    {
                                        if (route.Name == string.Empty) route.Name = "unknown";
                                    }
                                    else
                                    {
                                        route.Name = gpsRoute.Name;
                                    }
                            }

                            foreach (Ixrinex.Gps.Waypoint gpsWaypoint in gpsRoute.Waypoints)
                            {
                                    // On cancel, the waypoint loop stops and the route save below
                                    // is skipped. The outer loop then stops at its next check, so
                                    // routes saved earlier stay saved.
                                    if (pf.IsCancelled) break ;
                                    steps ++ ;
                                    pf.OnProgress(this, new Ixrinex.Gps.ProgressEventArgs(totalSteps,steps)) ;
                                Waypoint waypoint = null;
                                try
                                {
                                    // Waypoints are matched by code. An unknown code makes a new
                                    // waypoint from the GPS values and saves it at once, before it
                                    // is added to the route.
                                    waypoint = new Waypoint(gpsWaypoint.Code) ;
                                }
                                catch (System.ApplicationException)
                                {
                                    waypoint = new Waypoint();
                                    waypoint.Code = gpsWaypoint.Code;
                                    waypoint.RegionId = 0;
                                    waypoint.WaypointType = WaypointType.Waypoint;
                                    waypoint.Position = new Ixrinex.Gps.Position(gpsWaypoint.Latitude, gpsWaypoint.Longitude);
                                    waypoint.Name = gpsWaypoint.Name;
                                    waypoint.IconType = (WaypointIconType)gpsWaypoint.IconType;

                                    waypoint.Save();
                                }
                                route.Waypoints.Add(waypoint);
                            }
                            if (!pf.IsCancelled) route.Save();
                        }
                        }
                    catch (System.ApplicationException appEx)
                    {
                        System.Windows.Forms.MessageBox.Show(appEx.Message, Brarira.Framework.Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);	
                    }
                    break;
                case GarminRefresh.ToGps :
                    // Every stored route is read and converted to a GPS route, and all of them are
                    // sent in one SendRoutes call after reading is done.
                    System.Data.SqlServerCe.SqlCeDataReader reader = Brarira.Framework.Application.DataAccess.ExecuteSQLReader("SELECT * FROM Route");
                    try
                    {
                        pf.Description = "Reading route data...";
                        while (reader.Read())
                        {
                            Route route = new Route(reader);
                            
                            Ixrinex.Gps.Route gpsRoute = new Ixrinex.Gps.Route();
                            gpsRoute.Number = route.Number;
                            gpsRoute.Name = route.Name;
                            foreach (Waypoint waypt in route.Waypoints)
                            {
                                Ixrinex.Gps.Waypoint gpsWaypoint = new Ixrinex.Gps.Waypoint();
                                gpsWaypoint.Code = waypt.Code;
                                gpsWaypoint.Latitude = waypt.Position.Latitude;
                                gpsWaypoint.Longitude = waypt.Position.Longitude;
                                gpsWaypoint.Name = waypt.Name;
                                gpsWaypoint.IconType = (int)waypt.IconType;
                                gpsRoute.Waypoints.Add(gpsWaypoint);
                                steps ++ ;
                                // The progress total is a fixed 100 here, not derived from the
                                // route or waypoint counts.
                                pf.OnProgress(this, new Ixrinex.Gps.ProgressEventArgs(100, steps)) ;
                            }
                            routes.Add(gpsRoute) ;

                                steps ++ ;
                                pf.OnProgress(this, new Ixrinex.Gps.ProgressEventArgs(100, steps)) ;
                            }
                        
                        pf.Description = "Sending routes to GPS...";
                        gps.SendRoutes(routes);
                    }
                    catch (System.ApplicationException appEx)
                    {
                        System.Windows.Forms.MessageBox.Show(appEx.Message, Brarira.Framework.Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);	
                    }
                    // The reader is closed after the catch, so it is also closed when an
                    // ApplicationException was shown.
                    reader.Close();
                    break;
            }
            pf.Close() ;
            pf = null;
            // Clearing UI.Gps drops the GPS instance obtained for this refresh.
            UI.Gps = null ;
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Asks for confirmation, then deletes every stored route.
        /// </summary>
        public void DeleteAll() 
        {
            if (MessageBox.Show("Are you sure you want to delete all routes?", Brarira.Framework.Application.Title, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Cancel) return ;

            Ixrinex.NavStation.Route.DeleteAll() ;

            // Shows a blank route so that _route no longer refers to one of the deleted routes.
            Display(-1);
        }


        private void Save() 
        {
            try
            {
                // The boxes are checked in this order, and the first failure stops the save with
                // its message before _route is touched.
                txtNumber.Validate();
                txtName.Validate();
                txtComments.Validate();
            }
            catch (ValidationException valEx)
            {
                System.Windows.Forms.Cursor.Current = Cursors.Default;
                System.Windows.Forms.MessageBox.Show(valEx.Message, Brarira.Framework.Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return;
            }

            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            _route.Number = (short)txtNumber.NumericValue ;
            _route.Name = txtName.Text;
            _route.Comments = txtComments.Text;
            // The waypoint list is rebuilt from the list view, so the row order becomes the route
            // order. Each row's last subitem holds the id that each Waypoint is loaded by.
            _route.Waypoints.Clear();
            foreach (ListViewItem item in lvwWaypoint.Items)
            {
                Waypoint wayp = new Waypoint(int.Parse(item.SubItems[item.SubItems.Count - 1].Text)) ;
                _route.Waypoints.Add(wayp) ;
            }
            try
            {
                _route.Save();
            }
            catch (System.ApplicationException appEx)
            {
                System.Windows.Forms.Cursor.Current = Cursors.Default;
                System.Windows.Forms.MessageBox.Show(appEx.Message, Brarira.Framework.Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return;
            }
            // After a successful save the route is stored, so Delete becomes available even for a
            // route that started as new.
            tbrRoute.Buttons[(int)ToolbarAction.Delete].Visible = true;

            if (chkSendToGPS.Checked)
            {
                UI.SendRouteToGps(this._route);
                // Unchecking stops the next save from sending the route to the GPS again.
                chkSendToGPS.Checked = false;
            }

            this.Parent.InputPanel.Enabled = false;
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        private void Delete() 
        {

            // The cursor is reset before the confirmation so the dialog does not appear under a
            // wait cursor.
            System.Windows.Forms.Cursor.Current = Cursors.Default;
            if (MessageBox.Show("Are you sure you want to delete this route?", Brarira.Framework.Application.Title, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Cancel) return ;
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            try
            {
                _route.Delete();
            }
            catch (System.ApplicationException appEx)
            {
                System.Windows.Forms.Cursor.Current = Cursors.Default;
                System.Windows.Forms.MessageBox.Show(appEx.Message, Brarira.Framework.Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return;
            }
            // After deleting, the page shows a blank route instead of the one just removed.
            Display(-1);
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }
        #endregion
    }
}
