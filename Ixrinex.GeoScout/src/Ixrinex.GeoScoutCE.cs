/*
 * Shows a scrollable tiled map with pins for the caches in view, the current cache and its
 * waypoints, and draws the GPS track and position while fixes arrive. Receiver events come in on
 * another thread and are marshalled with Invoke to deviceFix and deviceStopped. deviceFix records
 * each point through AddTrackPoint, which updates the session's routes, redraws or recentres the
 * map, and starts the flashing position marker. RedrawMap is the single drawing path used by keys,
 * dragging, menus, the toolbar and the asynchronous tile callback. The map session, renderer and
 * bitmap are shared by all of these and are replaced or disposed only in SwitchMapSession,
 * RedrawMap and Dispose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Media;
using System.Text;
using System.Xml;
using System.Windows.Forms;
using Ixrinex.Gps;
using Ixrinex.TiledMaps;
using Brarira.Framework.Forms;
using Ixrinex.GeoScout;
using Exception = System.Exception;
using Route = Ixrinex.TiledMaps.Route;
using Waypoint = Ixrinex.GeoScout.Waypoint;

/// <summary>
/// A page that owns the map view, its context menu and the Options submenus it puts into the parent
/// MainForm's menu bar.
/// </summary>
public sealed class MapPage: PageControl {
	#region fields
	private IContainer components;
	private PictureBox picMap;
	private PictureBox picPosition;
	private Timer tmr;
	private ContextMenu cmnMap;
	private MenuItem mnuShowPosition;
	private MenuItem mnuImportCaches;
	private MenuItem mnuNearestCache;
	private MenuItem mnuAddLocation;
	private MenuItem mnuAddWaypoint;
	private PictureBox picArrow;
	private Label lblRuler;
	private Panel pnlRuler;
	private Label lblScale;
	/// <summary>
	/// Which map source is in use; the map session submenu checks its item at index (value - 1), so
	/// the enum order must follow that menu's item order.
	/// </summary>
	private MapSessionType _mapSessionType;
	/// <summary>
	/// Off-screen 16-bit image the renderer draws into and picMap shows; null until the first
	/// RedrawMap, and set back to null by SwitchMapSession to force a new one.
	/// </summary>
	private Bitmap _bitmap;
	private GraphicsRenderer _renderer;
	private HttpMapSession _mapSession;
	/// <summary>
	/// Map position under the pointer when the context menu last opened; add location, add
	/// waypoint, show position and import caches all act on it.
	/// </summary>
	private Position _clickPosition;
	private MenuItem mnuCenter;
	private MenuItem mnuDirectionLine;
	private MenuItem mnuGoTo;
	private MenuItem mnuToCurrent;
	private MenuItem mnuToCoordinates;
	private MenuItem mnuToCache;
	private MenuItem mnuToWaypoint;
	private MenuItem mnuToNearbyCache;
	private MenuItem mnuToLocation;
	private MenuItem mnuNavigate;
	private MenuItem mnuNavigateCache;
	private MenuItem mnuNavigateWaypoint;
	private MenuItem mnuNavigateNearbyCache;
	private MenuItem mnuTrack;
	private MenuItem mnuMapSession;
	/// <summary>
	/// True from the context menu's Popup until the next MouseUp, or until the Enter key handler
	/// returns; while set, keys are ignored, MouseUp does not pan and MouseMove does not clear
	/// centring.
	/// </summary>
	private bool _contextMenuActive;
	/// <summary>
	/// GPS track in arrival order; null until the first point is recorded and again after the track
	/// is cleared or the receiver stops, and the track menu and both exports depend on that null
	/// check.
	/// </summary>
	private List<Geocode> _routeGeocodes;
	/// <summary>
	/// Step of the position-marker flash: 1, 2 and 3 show growing sizes, and the next tick resets
	/// it to 0 and hides the marker.
	/// </summary>
	private int _flashIndex;
	/// <summary>
	/// Id of the closest cache found when the context menu opened: only caches in view and less
	/// than 500 m from the click count, and the nearest one also becomes the menu item's text.
	/// </summary>
	private int _nearestCacheId;
	/// <summary>
	/// Screen coordinates of the last MouseDown on the map; MouseUp pans by the distance from here.
	/// </summary>
	private Point _previousMousePosition = Point.Empty;
	#endregion fields
	#region Control support methods
	/// <summary>
	/// Builds the Options submenus and the six toolbar buttons, then subscribes to the receiver's
	/// Fix, Started and Stopped events. The map session and its type come from Program and Settings
	/// before any menu is built.
	/// </summary>
	public MapPage() {
		InitializeComponent();
		_renderer = new GraphicsRenderer();
		_mapSession = Program.GetMapSession();
		// The stored setting is an integer, so it is converted to the enum; the session submenu
		// later relies on this value to know which item to check.
		_mapSessionType = (MapSessionType)Enum.ToObject(typeof(MapSessionType), Settings.MapSessionType);
		// mnuCenter
		mnuCenter = new MenuItem();
		mnuCenter.Text = StringResources.LookupString(-6712643);
		mnuCenter.Click += new EventHandler(mnuCenter_Click);
		// mnuDirectionLine
		mnuDirectionLine = new MenuItem();
		mnuDirectionLine.Text = StringResources.LookupString(-6712660);
		mnuDirectionLine.Click += new EventHandler(mnuDirectionLine_Click);
		// The direction line's on/off state is kept across runs: it is read here and saved back in
		// Dispose.
		mnuDirectionLine.Checked = Settings.ShowDirectionLine;
		// mnuGoTo
		mnuGoTo = new MenuItem();
		mnuGoTo.Text = StringResources.LookupString(-6712681);
		// mnuToCurrent
		mnuToCurrent = new MenuItem();
		mnuToCurrent.Text = StringResources.LookupString(-6712697);
		// Goes to the last GPS position without checking the receiver; RefreshMenuState enables
		// this item only while the receiver reports OK.
		mnuToCurrent.Click += delegate {
			Goto(Program.Gps.Position);
		};
		mnuGoTo.MenuItems.Add(mnuToCurrent);
		// mnuToCoordinates
		mnuToCoordinates = new MenuItem();
		mnuToCoordinates.Text = StringResources.LookupString(-6712724);
		mnuToCoordinates.Click += new EventHandler(mnuToCoordinates_Click);
		mnuGoTo.MenuItems.Add(mnuToCoordinates);
		// mnuToCache
		mnuToCache = new MenuItem();
		mnuToCache.Text = StringResources.LookupString(-6712751);
		mnuToCache.Click += new EventHandler(mnuToCache_Click);
		mnuGoTo.MenuItems.Add(mnuToCache);
		// mnuToWaypoint
		mnuToWaypoint = new MenuItem();
		mnuToWaypoint.Text = StringResources.LookupString(-6712755);
		mnuGoTo.MenuItems.Add(mnuToWaypoint);
		// mnuToNearbyCache
		mnuToNearbyCache = new MenuItem();
		mnuToNearbyCache.Text = StringResources.LookupString(-6712771);
		mnuGoTo.MenuItems.Add(mnuToNearbyCache);
		// mnuToLocation
		mnuToLocation = new MenuItem();
		mnuToLocation.Text = StringResources.LookupString(-6712792);
		mnuGoTo.MenuItems.Add(mnuToLocation);
		// mnuNavigate
		mnuNavigate = new MenuItem();
		mnuNavigate.Text = StringResources.LookupString(-6712813);
		// mnuNavigateCache
		mnuNavigateCache = new MenuItem();
		mnuNavigateCache.Text = StringResources.LookupString(-6712751);
		mnuNavigateCache.Click += new EventHandler(mnuNavigateCache_Click);
		mnuNavigate.MenuItems.Add(mnuNavigateCache);
		// mnuNavigateWaypoint
		mnuNavigateWaypoint = new MenuItem();
		mnuNavigateWaypoint.Text = StringResources.LookupString(-6712755);
		mnuNavigate.MenuItems.Add(mnuNavigateWaypoint);
		// mnuNavigateNearbyCache
		mnuNavigateNearbyCache = new MenuItem();
		mnuNavigateNearbyCache.Text = StringResources.LookupString(-6712771);
		mnuNavigate.MenuItems.Add(mnuNavigateNearbyCache);
		// mnuTrack
		mnuTrack = new MenuItem();
		// The track submenu starts disabled and RefreshMenuState enables it only once a track
		// exists.
		mnuTrack.Enabled = false;
		mnuTrack.Text = StringResources.LookupString(-6712827);
		MenuItem mnu = new MenuItem();
		mnu.Text = StringResources.LookupString(-6712335);
		mnu.Click += new EventHandler(mnuExportWpt_Click);
		mnuTrack.MenuItems.Add(mnu);
		mnu = new MenuItem();
		mnu.Text = StringResources.LookupString(-6712353);
		mnu.Click += new EventHandler(mnuExportGpx_Click);
		mnuTrack.MenuItems.Add(mnu);
		mnu = new MenuItem();
		mnu.Text = StringResources.LookupString(-6712387);
		mnu.Click += new EventHandler(mnuClearTrack_Click);
		mnuTrack.MenuItems.Add(mnu);
		// mnuMapSession
		mnuMapSession = new MenuItem();
		mnuMapSession.Text = StringResources.LookupString(-6712401);
		mnuMapSession.Popup += new EventHandler(
			  mnuMapSession_Popup);
		// The first seven session items are fixed; mnuMapSession_Popup trims any items past seven
		// and may append one custom item, and mnuMapSessionItem_Click matches an item by its text.
		mnu = new MenuItem();
		mnu.Text = StringResources.LookupString(-6712427);
		mnu.Click += new EventHandler(mnuMapSessionItem_Click);
		mnuMapSession.MenuItems.Add(mnu);
		mnu = new MenuItem();
		mnu.Text = StringResources.LookupString(-6712451);
		mnu.Click += new EventHandler(mnuMapSessionItem_Click);
		mnuMapSession.MenuItems.Add(mnu);
		mnu = new MenuItem();
		mnu.Text = StringResources.LookupString(-6712485);
		mnu.Click += new EventHandler(mnuMapSessionItem_Click);
		mnuMapSession.MenuItems.Add(mnu);
		mnu = new MenuItem();
		mnu.Text = StringResources.LookupString(-6712508);
		mnu.Click += new EventHandler(mnuMapSessionItem_Click);
		mnuMapSession.MenuItems.Add(mnu);
		mnu = new MenuItem();
		mnu.Text = StringResources.LookupString(-6712531);
		mnu.Click += new EventHandler(mnuMapSessionItem_Click);
		mnuMapSession.MenuItems.Add(mnu);
		mnu = new MenuItem();
		mnu.Text = StringResources.LookupString(-6712568);
		mnu.Click += new EventHandler(mnuMapSessionItem_Click);
		mnuMapSession.MenuItems.Add(mnu);
		mnu = new MenuItem();
		mnu.Text = StringResources.LookupString(-6713099);
		mnu.Click += new EventHandler(mnuMapSessionItem_Click);
		mnuMapSession.MenuItems.Add(mnu);
		// Six buttons are added here, but their images and tooltips are set in ParentChanged;
		// toolBar_ButtonClick dispatches on ImageIndex, so each button's image also decides what
		// it does.
		toolBar.Buttons.Add(new ToolBarButton());
		toolBar.Buttons.Add(new ToolBarButton());
		toolBar.Buttons.Add(new ToolBarButton());
		toolBar.Buttons.Add(new ToolBarButton());
		toolBar.Buttons.Add(new ToolBarButton());
		toolBar.Buttons.Add(new ToolBarButton());
		toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(
			  toolBar_ButtonClick);
		toolBar.ParentChanged += delegate {
			toolBar.Buttons[0].ImageIndex = (int)ToolBarImage.Filter;
			toolBar.Buttons[1].ImageIndex = (int)ToolBarImage.Refresh;
			toolBar.Buttons[2].ImageIndex = (int)ToolBarImage.Target;
			toolBar.Buttons[3].ImageIndex = (int)ToolBarImage.Cache;
			toolBar.Buttons[4].ImageIndex = (int)ToolBarImage.ZoomIn;
			toolBar.Buttons[5].ImageIndex = (int)ToolBarImage.ZoomOut;
			toolBar.Buttons[0].ToolTipText = StringResources.LookupString(-6713183);
			toolBar.Buttons[1].ToolTipText = StringResources.LookupString(-6713201);
			toolBar.Buttons[2].ToolTipText = StringResources.LookupString(-6713231);
			toolBar.Buttons[3].ToolTipText = StringResources.LookupString(-6713260);
			toolBar.Buttons[4].ToolTipText = StringResources.LookupString(-6713132);
			toolBar.Buttons[5].ToolTipText = StringResources.LookupString(-6713150);
			// The go-to-position button shows only while the receiver reports OK, and deviceFix
			// and deviceStopped keep it up to date later on.
			toolBar.Buttons[2].Visible = ((IGps)Program.Gps).Status == ReceiverStatus.OK;
			toolBar.Buttons[3].Visible = Program.Cache != null;
		};
		// Fix events are raised off the UI thread; device_Fix marshals them to deviceFix.
		Program.Gps.Fix += new NmeaEventHandler(
			  device_Fix);
		((IGps)Program.Gps).Started += new EventHandler(
			  device_Started);
		((IGps)Program.Gps).Stopped += delegate {
			try {
				// the receiver thread can outlast this control
				// and attempt to invoke it after disposal.
				Invoke(new EventHandler(deviceStopped));
			}
			catch(ObjectDisposedException) {
			}
		};
	}
	/// <summary>
	/// Stops the flashing timer before anything else so no tick runs against disposed objects, then
	/// releases the session, renderer and bitmap, and saves the direction-line setting.
	/// </summary>
	protected override void Dispose(bool disposing) {
		// make sure our timer does not target us after we have ended
		tmr.Enabled = false;
		if (_mapSession != null) {
			// The session is told whether tiles must be kept, using the NeverDeleteMapTiles
			// setting.
			_mapSession.Dispose(Settings.NeverDeleteMapTiles);
		}
		if (_renderer != null) {
			_renderer.Dispose();
		}
		if (_bitmap != null) {
			_bitmap.Dispose();
		}
		Settings.ShowDirectionLine = mnuDirectionLine.Checked;
		Settings.Save();
		if (disposing && (components != null)) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}
	#region Windows Form Designer generated code
	/// <summary> 
	/// Required method for Designer support - do not modify 
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent() {
		this.picMap = new System.Windows.Forms.PictureBox();
		this.cmnMap = new System.Windows.Forms.ContextMenu();
		this.mnuNearestCache = new System.Windows.Forms.MenuItem();
		this.mnuAddLocation = new System.Windows.Forms.MenuItem();
		this.mnuAddWaypoint = new System.Windows.Forms.MenuItem();
		this.mnuShowPosition = new System.Windows.Forms.MenuItem();
		this.mnuImportCaches = new System.Windows.Forms.MenuItem();
		this.picPosition = new System.Windows.Forms.PictureBox();
		this.tmr = new System.Windows.Forms.Timer();
		this.picArrow = new System.Windows.Forms.PictureBox();
		this.lblRuler = new System.Windows.Forms.Label();
		this.pnlRuler = new System.Windows.Forms.Panel();
		this.lblScale = new System.Windows.Forms.Label();
		this.pnlRuler.SuspendLayout();
		this.SuspendLayout();
		// picMap
		this.picMap.BackColor = System.Drawing.Color.White;
		this.picMap.ContextMenu = this.cmnMap;
		this.picMap.Dock = System.Windows.Forms.DockStyle.Fill;
		this.picMap.Location = new System.Drawing.Point(0, 0);
		this.picMap.Name = StringResources.LookupString(-6711916);
		this.picMap.Size = new System.Drawing.Size(240, 252);
		this.picMap.MouseMove += delegate(object sender, MouseEventArgs e) {
			if (_contextMenuActive) {
				return;
			}
			mnuCenter.Checked = false;
		};
		this.picMap.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picMap_MouseDown);
		this.picMap.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picMap_MouseUp);
		// cmnMap
		this.cmnMap.MenuItems.Add(this.mnuNearestCache);
		this.cmnMap.MenuItems.Add(this.mnuAddLocation);
		this.cmnMap.MenuItems.Add(this.mnuAddWaypoint);
		this.cmnMap.MenuItems.Add(this.mnuShowPosition);
		this.cmnMap.MenuItems.Add(this.mnuImportCaches);
		this.cmnMap.Popup += delegate {
			_contextMenuActive = true;
			mnuNearestCache.Enabled = false;
			mnuNearestCache.Text = StringResources.LookupString(-6711933);
			_clickPosition = GetRelativePosition(picMap.PointToClient(Control.MousePosition));
			// find the nearest cache within 500 m
			double nearestDistance = 500;
			Position topLeft = GetRelativePosition(new Point(0, picMap.Height));
			Position bottomRight = GetRelativePosition(new Point(picMap.Width, 0));
			foreach (Cache cache in Cache.GetCaches(topLeft, bottomRight, String.Empty, true)) {
				double distance = Position.Distance(cache.Position, _clickPosition) * 1.852 * 1000;
				if (distance < nearestDistance) {
					nearestDistance = distance;
					_nearestCacheId = cache.Id;
					mnuNearestCache.Text = cache.Name;
					mnuNearestCache.Enabled = true;
				}
			}
			mnuAddWaypoint.Enabled = Program.Cache != null;
		};
		// mnuNearestCache
		this.mnuNearestCache.Enabled = false;
		this.mnuNearestCache.Text = StringResources.LookupString(-6711933);
		this.mnuNearestCache.Click += delegate {
			for (Control control = Parent; control != null; control = control.Parent) {
				MainForm form = control as MainForm;
				if (form != null) {
					form.ShowPage(Function.CacheDetail, new Cache(_nearestCacheId));
					return;
				}
			}
		};
		// mnuAddLocation
		this.mnuAddLocation.Text = StringResources.LookupString(-6711959);
		this.mnuAddLocation.Click += new System.EventHandler(this.mnuAddLocation_Click);
		// mnuAddWaypoint
		this.mnuAddWaypoint.Text = StringResources.LookupString(-6711990);
		this.mnuAddWaypoint.Click += new System.EventHandler(this.mnuAddWaypoint_Click);
		// mnuShowPosition
		this.mnuShowPosition.Text = StringResources.LookupString(-6711039);
		this.mnuShowPosition.Click += delegate {
			(Parent as MainForm).ShowPosition(_clickPosition);
		};
		// mnuImportCaches
		this.mnuImportCaches.Text = StringResources.LookupString(-6711576);
		this.mnuImportCaches.Click += new System.EventHandler(this.mnuImportCaches_Click);
		// picPosition
		this.picPosition.Location = new System.Drawing.Point(0, 0);
		this.picPosition.Name = StringResources.LookupString(-6712011);
		this.picPosition.Size = new System.Drawing.Size(3, 3);
		this.picPosition.Visible = false;
		// tmr
		this.tmr.Interval = 600;
		this.tmr.Tick += new System.EventHandler(this.tmr_Tick);
		// picArrow
		this.picArrow.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
		this.picArrow.Location = new System.Drawing.Point(0, 0);
		this.picArrow.Name = StringResources.LookupString(-6712036);
		this.picArrow.Size = new System.Drawing.Size(16, 16);
		this.picArrow.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
		// lblRuler
		this.lblRuler.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		this.lblRuler.Font = new System.Drawing.Font(StringResources.LookupString(-6709507), 8.25f, FontStyle.Regular);
		this.lblRuler.Location = new System.Drawing.Point(16, 0);
		this.lblRuler.Name = StringResources.LookupString(-6712058);
		this.lblRuler.Size = new System.Drawing.Size(274, 16);
		// pnlRuler
		this.pnlRuler.Controls.Add(this.lblRuler);
		this.pnlRuler.Controls.Add(this.picArrow);
		this.pnlRuler.Dock = System.Windows.Forms.DockStyle.Bottom;
		this.pnlRuler.Location = new System.Drawing.Point(0, 252);
		this.pnlRuler.Name = StringResources.LookupString(-6712596);
		this.pnlRuler.Size = new System.Drawing.Size(240, 16);
		this.pnlRuler.Visible = false;
		// lblScale
		this.lblScale.BackColor = System.Drawing.Color.DarkGray;
		this.lblScale.ForeColor = System.Drawing.Color.White;
		this.lblScale.Location = new System.Drawing.Point(3, 3);
		this.lblScale.Name = StringResources.LookupString(-6712622);
		this.lblScale.Font = new System.Drawing.Font(StringResources.LookupString(-6709507), 7f, FontStyle.Regular);
		this.lblScale.Size = new System.Drawing.Size(57, 12);
		// MapPage
		this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.AutoScroll = false;
		this.Caption = StringResources.LookupString(-6712637);
		this.Controls.Add(this.lblScale);
		this.Controls.Add(this.picMap);
		this.Controls.Add(this.pnlRuler);
		this.Controls.Add(this.picPosition);
		this.Name = StringResources.LookupString(-6712637);
		this.Size = new System.Drawing.Size(240, 268);
		this.ParentChanged += new System.EventHandler(this.MapPage_ParentChanged);
		this.pnlRuler.ResumeLayout(false);
		this.ResumeLayout(false);
	}
	#endregion
	#endregion Control support methods
	#region Control event handling methods
	/// <summary>
	/// Draws the whole map into _bitmap and shows it. The bitmap is recreated whenever picMap's
	/// client size no longer matches it. The ruler is worked out only when the scale label is still
	/// empty, and ZoomIn and ZoomOut recalculate it themselves.
	/// </summary>
	public void RedrawMap() {
		Program.VerifyRegistration();
		// Asks the session to clear its aged tiles before each draw.
		_mapSession.ClearAgedTiles(10000);
		if (_bitmap == null || _bitmap.Width != picMap.ClientSize.Width
								|| _bitmap.Height != picMap.ClientSize.Height)
		{
			_bitmap = new Bitmap(picMap.ClientSize.Width, picMap.ClientSize.Height, PixelFormat.Format16bppRgb565);
			_renderer.Graphics = Graphics.FromImage(_bitmap);
			// The renderer's Graphics and picMap.Image both point at the new bitmap; the bitmap
			// they replace is not referenced here any more.
			picMap.Image = _bitmap;
		}
		if (String.IsNullOrEmpty(lblScale.Text)) {
			CalculateRuler();
		}
		// draw the map
		_mapSession.DrawMap(_renderer, 0, 0, _bitmap.Width, _bitmap.Height, new System.Threading.WaitCallback(mapSession_Complete), null);

		picMap.Refresh();

		// This first draw still uses the overlays from the previous call; DrawPlaces rebuilds
		// them, and when it added any pin the map is drawn a second time so the new pins appear.
		if (DrawPlaces()) {
			// run it twice to show the pins just added
			_mapSession.DrawMap(_renderer, 0, 0, _bitmap.Width, _bitmap.Height, new System.Threading.WaitCallback(mapSession_Complete), null);
			picMap.Refresh();
		}
	}
	/// <summary>
	/// Opens the settings dialog and redraws only if the user did not cancel.
	/// </summary>
	public void ShowSearch() {
		using(SettingsDialog dialog = new SettingsDialog()) {
			if (dialog.ShowDialog() == DialogResult.Cancel) {
				return;
			}
			RedrawMap();
		}
	}
	/// <summary>
	/// Replaces the map source while keeping the view: it reads the geocode at the centre (relative
	/// point 0,0) and the zoom, drops the bitmap so RedrawMap creates a fresh one, then zooms the
	/// new session to the same centre and level.
	/// </summary>
	public void SwitchMapSession(MapSessionType mapSessionType) {
		Geocode tmp = _mapSession.CenterRelativePointToGeocode(new Point(0, 0));
		_bitmap = null;
		int zoom = _mapSession.Zoom;
		_mapSession = Program.GetMapSession(mapSessionType);
		_mapSessionType = mapSessionType;
		ZoomTo(tmp, zoom);
	}
	/// <summary>
	/// Pans the map by a quarter of its size in the direction of the arrow or number-pad key, or
	/// opens the context menu on Enter or 5. For a 240 by 252 map a step is 60 pixels across or 63
	/// pixels up and down. Keys are left unhandled while the page has no parent or while the
	/// context menu is active.
	/// </summary>
	public override void KeyHandled(KeyEventArgs e) {
		e.Handled = false;
		if (this.Parent == null) {
			return;
		}
		if (_contextMenuActive) {
			return;
		}
		int left = 0;
		int top = 0;
		int changeX = picMap.Width / 4;
		int changeY = picMap.Height / 4;
		switch(e.KeyCode) {
			case Keys.Enter:
			case Keys.D5:
				// The context menu is shown at a fixed point near the top-left corner, and the
				// active flag is cleared at once so later keys are not blocked.
				cmnMap.Show(this, new Point(20, 20));
				_contextMenuActive = false;
				e.Handled = true;
				return;
			case Keys.Up:
			case Keys.D2:
				// N
				top += changeY;
				break;
			case Keys.Down:
			case Keys.D8:
				// S
				top -= changeY;
				break;
			case Keys.Left:
			case Keys.D4:
				// W
				left += changeX;
				break;
			case Keys.Right:
			case Keys.D6:
				// E
				left -= changeX;
				break;
			case Keys.D1:
				// NW
				top += changeY;
				left += changeX;
				break;
			case Keys.D3:
				// NE
				top += changeY;
				left -= changeX;
				break;
			case Keys.D7:
				// SW
				top -= changeY;
				left += changeX;
				break;
			case Keys.D9:
				// SE
				top -= changeY;
				left -= changeX;
				break;
			default:
				return;
		}
		// A Pan that throws leaves the map as it was, but the key still counts as handled.
		try {
			_mapSession.Pan(left, top);
			RedrawMap();
		}
		catch {
			// suppress global map boundary errors
		}
		e.Handled = true;
	}
	/// <summary>
	/// True once the map has been drawn at least once.
	/// </summary>
	public bool HasMapImage() {
		return _bitmap != null;
	}
	/// <summary>
	/// The ruler is recalculated before the redraw so that the scale label matches the new zoom.
	/// </summary>
	public void ZoomIn() {
		_mapSession.ZoomIn();
		CalculateRuler();
		RedrawMap();
	}
	public void ZoomOut() {
		_mapSession.ZoomOut();
		CalculateRuler();
		RedrawMap();
	}
	/// <summary>
	/// Turns off auto-centring so the next fix does not pull the view back to the receiver, then
	/// centres on the position at the current zoom.
	/// </summary>
	private void Goto(Position position) {
		mnuCenter.Checked = false;
		ZoomTo(new Geocode(position.Latitude, position.Longitude), _mapSession.Zoom);
	}
	/// <summary>
	/// Centres on the geocode and zooms in to at least level 15; a deeper current zoom is kept, so
	/// 12 becomes 15 and 17 stays 17.
	/// </summary>
	public void CenterOnGeocode(Geocode geocode) {
		int zoom = Math.Max(_mapSession.Zoom, 15);
		ZoomTo(geocode, zoom);
	}
	/// <summary>
	/// Lets the session fit the single geocode into the picture box's client size at the given
	/// zoom, which in effect centres on it, then redraws.
	/// </summary>
	private void ZoomTo(Geocode geocode, int zoom) {
		_mapSession.FitPOIToDimensions(
			  picMap.ClientSize.Width,
			  picMap.ClientSize.Height,
			  zoom, new Geocode[] { geocode });
		RedrawMap();
	}
	/// <summary>
	/// Rebuilds the session's overlay list from scratch with pins for the caches in view, the
	/// current cache's waypoints and the current cache itself. Returns true if at least one pin was
	/// added, so an empty area returns false and RedrawMap skips its second draw.
	/// </summary>
	private bool DrawPlaces() {
		bool success = false;
		// adjust fonts depending upon zoom
		float fontSize = 10;
		FontStyle fontStyle = FontStyle.Bold;
		// Font follows zoom: below 12 it is 7 point regular, from 12 to 14 it is 8 point regular,
		// and from 15 up it is 10 point bold.
		if (_mapSession.Zoom < 12) {
			fontSize = 7;
			fontStyle = FontStyle.Regular;
		}
		else if (_mapSession.Zoom < 15) {
			fontSize = 8;
			fontStyle = FontStyle.Regular;
		}
		_mapSession.Overlays.Clear();
		Position topLeft = GetRelativePosition(
									new Point(0, picMap.Height));
		// bottom right
		Position bottomRight = GetRelativePosition(
									new Point(picMap.Width, 0));
		foreach (Cache cache in Cache.GetCaches(topLeft, bottomRight, String.Empty, true)) {

			// The current cache is skipped here and drawn last with its own colours, so it is not
			// drawn twice and ends up on top.
			if (cache.Code != (Program.Cache == null ? null : Program.Cache.Code)) {
				Color lineColor = Settings.RemainingColor;
				Color backColor = Settings.RemainingBackColor;
				FontStyle newStyle = fontStyle;
				// found
				if (cache.Status == CacheStatus.Found) {
					lineColor = Settings.FoundColor;
					backColor = Settings.FoundBackColor;

				}
				// unavailable or archived
				else if (!cache.Available || cache.Archived) {
					lineColor = Color.Gray;
					newStyle = FontStyle.Strikeout;
				}
				DrawPin(
					  new Geocode(
							cache.Position.Latitude,
							cache.Position.Longitude),
					  cache.SmallImageFile,
					  lineColor,
					  backColor,
					  new Font(FontFamily.GenericSerif, fontSize, newStyle),
					  cache.Name);
				success = true;
			}
		}
		// draw waypoints
		if (Program.Cache != null) {
			foreach (Waypoint waypoint in Program.Cache.Waypoints) {
				// Waypoints at latitude and longitude 0,0 are taken to have no coordinates and get
				// no pin.
				if (waypoint.Position.Latitude != 0 || waypoint.Position.Longitude != 0) {
					// When the cache's final waypoint is in use for navigation, final-type
					// waypoints are not pinned separately.
					if (!Settings.UseCacheFinalWaypoint ||
						waypoint.Type != WaypointType.Final) {
						DrawPin(
							new Geocode(
								waypoint.Position.Latitude,
								waypoint.Position.Longitude),
							waypoint.ImageFile,
							Settings.WaypointColor,
							Settings.WaypointBackColor,
							new Font(FontFamily.GenericSerif, fontSize, fontStyle),
							waypoint.Name);
					}
				}
			}
			// draw cache
			DrawPin(
				new Geocode(
					Program.Cache.Position.Latitude,
					Program.Cache.Position.Longitude),
				Program.Cache.SmallImageFile,
				Settings.CurrentColor,
				Settings.CurrentBackColor,
				new Font(FontFamily.GenericSerif, fontSize,   fontStyle),
				Program.Cache.Name);
			success = true;
		}
		return success;
	}
	/// <summary>
	/// Runs each time the page is placed in a parent. A pending Program.ScrollTo is used up once,
	/// unless auto-centring is on, and then the parent form's second top-level menu is rebuilt with
	/// this page's items.
	/// </summary>
	private void MapPage_ParentChanged(object sender, EventArgs e) {
		if (this.Parent == null) {
			return;
		}
		if (!mnuCenter.Checked && Program.ScrollTo != null) {
			Goto(Program.ScrollTo);
			Program.ScrollTo = null;
		}
		MainForm form = this.Parent as MainForm;
		// Takes for granted that the parent is a MainForm whose menu bar has at least two items.
		MenuItem mnuOptions = form.Menu.MenuItems[1];
		mnuOptions.MenuItems.Clear();
		mnuOptions.MenuItems.Add(mnuCenter);
		mnuOptions.MenuItems.Add(mnuDirectionLine);
		mnuOptions.MenuItems.Add(mnuGoTo);
		mnuOptions.MenuItems.Add(mnuNavigate);
		// The zoom submenu is built again on each parent change, and its popup handler refers to
		// the three items by position: zoom in, zoom out and default zoom.
		MenuItem mnuMapZoom = new MenuItem();
		mnuMapZoom.Text = StringResources.LookupString(-6713125);
		mnuMapZoom.Popup += new EventHandler(mnuZoom_Popup);
		mnuOptions.MenuItems.Add(mnuMapZoom);
		MenuItem mnuZoom = new MenuItem();
		mnuZoom.Text = StringResources.LookupString(-6713132);
		mnuZoom.Click += delegate {
			ZoomIn();
		};
		mnuMapZoom.MenuItems.Add(mnuZoom);
		mnuZoom = new MenuItem();
		mnuZoom.Text = StringResources.LookupString(-6713150);
		mnuZoom.Click += new EventHandler(mnuZoomOut_Click);
		mnuMapZoom.MenuItems.Add(mnuZoom);
		mnuZoom = new MenuItem();
		mnuZoom.Text = StringResources.LookupString(-6713165);
		// Steps one zoom level at a time toward the session's default level, redrawing at every
		// step through ZoomIn or ZoomOut.
		mnuZoom.Click += delegate {
			// fit to make sure we are at default zoom
			while (_mapSession.Zoom > _mapSession.DefaultZoom) {
				ZoomOut();
			}
			while (_mapSession.Zoom < _mapSession.DefaultZoom) {
				ZoomIn();
			}
		};
		mnuMapZoom.MenuItems.Add(mnuZoom);
		mnuOptions.MenuItems.Add(mnuTrack);
		mnuOptions.MenuItems.Add(mnuMapSession);
	}
	/// <summary>
	/// Dispatches on the button's image index, not on its position, with a wait cursor around the
	/// work; the Cache button uses Program.Cache directly, and that button is shown only when a
	/// cache is selected.
	/// </summary>
	private void toolBar_ButtonClick(object sender,
		  ToolBarButtonClickEventArgs e) {
		Cursor.Current = Cursors.WaitCursor;
		switch(e.Button.ImageIndex) {
			case (int)ToolBarImage.Filter:
				ShowSearch();
				break;
			case (int)ToolBarImage.Refresh:
				RedrawMap();
				break;
			case (int)ToolBarImage.Target:
				Goto(Program.Gps.Position);
				break;
			case (int)ToolBarImage.Cache:
				Goto(Program.Cache.Position);
				break;
			case (int)ToolBarImage.ZoomIn:
				ZoomIn();
				break;
			case (int)ToolBarImage.ZoomOut:
				ZoomOut();
				break;
		}
		HideInputPanel();
		Cursor.Current = Cursors.Default;
	}
	// Rebuilds the go to and navigate menus for the current cache,
	// the caches on the screen and the favourite locations.
	internal void RefreshMenuState(object sender, EventArgs e) {
		// Does nothing while the page is not in a parent.
		if (this.Parent == null) {
			return;
		}
		mnuNavigate.Enabled = false;
		mnuNavigateWaypoint.MenuItems.Clear();
		mnuNavigateWaypoint.Enabled = false;
		mnuToWaypoint.MenuItems.Clear();
		mnuToWaypoint.Enabled = false;
		if (Program.Cache == null) {
			mnuToCache.Text = StringResources.LookupString(-6713303);
			mnuToCache.Enabled = false;
			mnuNavigateCache.Text = StringResources.LookupString(-6713303);
			mnuNavigateCache.Enabled = false;
		}
		else {
			mnuGoTo.Enabled = true;
			// Cache items read as prefix, cache code and closing suffix; the nearby-cache handlers
			// parse their codes from a text built in the same way.
			mnuToCache.Text = StringResources.LookupString(-6713315) + Program.Cache.Code + StringResources.LookupString(-6711324);
			mnuToCache.Enabled = true;
			mnuNavigate.Enabled = true;
			mnuNavigateCache.Text = StringResources.LookupString(-6713315) + Program.Cache.Code + StringResources.LookupString(-6711324);
			mnuNavigateCache.Enabled = true;
		}
		// only enable position when there's actually something
		// to display on the screen
		mnuToCurrent.Enabled = ((IGps)Program.Gps).Status == ReceiverStatus.OK;
		// Display waypoints of selected cache (if any) in menu.
		int value;
		if (Program.Cache != null) {
			value = 0;
			foreach (Waypoint waypoint in Program.Cache.Waypoints) {
				// Waypoint items are numbered from 1 in list order; the waypoint click handlers
				// parse this number back out of the item text and subtract 1 to index
				// Program.Cache.Waypoints.
				value++;

				// add to navigate
				MenuItem waypointItem = new MenuItem();
				waypointItem.Text = StringResources.LookupString(-6713333) + value.ToString() +
					StringResources.LookupString(-6713342) + waypoint.Name;
				waypointItem.Click += new EventHandler(
					  mnuNavigateWaypointItem_Click);
				mnuNavigateWaypoint.MenuItems.Add(waypointItem);
				// add to go to
				waypointItem = new MenuItem();
				waypointItem.Text = StringResources.LookupString(-6713333) + value.ToString() +
					StringResources.LookupString(-6713342) + waypoint.Name;
				waypointItem.Click += new EventHandler(
					  mnuToWaypointItem_Click);
				mnuToWaypoint.MenuItems.Add(waypointItem);

				mnuNavigate.Enabled = true;
				mnuNavigateWaypoint.Enabled = true;
				mnuToWaypoint.Enabled = true;
			}
		}
		mnuNearestCache.Enabled = false;
		mnuNearestCache.Text = StringResources.LookupString(-6711933);
		// Display cache list.
		mnuNavigateNearbyCache.MenuItems.Clear();
		mnuNavigateNearbyCache.Enabled = false;
		mnuToNearbyCache.MenuItems.Clear();
		mnuToNearbyCache.Enabled = false;
		// Passing two opposite corners of the map picture box restricts the caches to the visible
		// area.
		Position topLeft = GetRelativePosition(
				new Point(0, picMap.Height));
		Position bottomRight = GetRelativePosition(
				new Point(picMap.Width, 0));
		foreach (Cache cache in Cache.GetCaches(
			topLeft,
			bottomRight,
			String.Empty, true)) {
			// do not select current cache
			if(Program.Cache == null || cache.Code != Program.Cache.Code) {
				MenuItem cacheItem = new MenuItem();
				cacheItem.Text = cache.Name + StringResources.LookupString(-6712835) + cache.Code + StringResources.LookupString(-6711324);
				cacheItem.Click +=
					  new EventHandler(mnuNavigateNearbyCacheItem_Click);
				mnuNavigateNearbyCache.MenuItems.Add(cacheItem);
				cacheItem = new MenuItem();
				cacheItem.Text = cache.Name + StringResources.LookupString(-6712835) + cache.Code + StringResources.LookupString(-6711324);
				cacheItem.Click +=
					  delegate(object s, System.EventArgs args) {
						  try {
							  MenuItem menuItem = (MenuItem)s;
							  // parse cache code from the item text
							  string temp = menuItem.Text.Substring(
										menuItem.Text.LastIndexOf(StringResources.LookupString(-6713874)));
							  // The text is cut at the last occurrence of the marker string, and
							  // then its first and last characters are dropped, which leaves the
							  // cache code between the marker and the closing character.
							  temp = temp.Substring(1, temp.Length - 2);
							  Cache item = new Cache(temp);
							  Goto(item.Position);
						  }
						  catch {
						  }
					  };
				mnuToNearbyCache.MenuItems.Add(cacheItem);
				mnuNavigate.Enabled = true;
				mnuNavigateNearbyCache.Enabled = true;
				mnuToNearbyCache.Enabled = true;
			}
		}
		mnuToLocation.MenuItems.Clear();
		mnuToLocation.Enabled = false;
		foreach (FavouriteLocation location in
			  FavouriteLocation.GetFavouriteLocations()) {
			if (location.IsActive) {
				MenuItem locationItem = new MenuItem();
				locationItem.Text = location.Name;
				locationItem.Click +=
					  new EventHandler(
						  mnuToLocationItem_Click);
				mnuToLocation.MenuItems.Add(locationItem);
				mnuToLocation.Enabled = true;
			}
		}
		// Track export and clear are available only once at least one track point has been
		// recorded.
		mnuTrack.Enabled = _routeGeocodes != null;
	}
	/// <summary>
	/// Enables the zoom items by position: index 0 zoom in, 1 zoom out and 2 default zoom; default
	/// zoom is disabled when the map is already at that level.
	/// </summary>
	private void mnuZoom_Popup(object sender, EventArgs e) {
		MenuItem menuItem = (MenuItem)sender;
		menuItem.MenuItems[0].Enabled = _mapSession.CanZoomIn;
		menuItem.MenuItems[1].Enabled = _mapSession.CanZoomOut;
		menuItem.MenuItems[2].Enabled = !(_mapSession.Zoom == _mapSession.DefaultZoom);
	}
	/// <summary>
	/// Keeps the seven fixed items, appends the custom item only when a custom URL is set, and
	/// checks the item for the current session type. A type whose index falls outside the list
	/// makes the indexer throw, and then the last item is checked instead.
	/// </summary>
	private void mnuMapSession_Popup(object sender, EventArgs e) {
		while (mnuMapSession.MenuItems.Count > 7) {
			mnuMapSession.MenuItems.RemoveAt(mnuMapSession.MenuItems.Count - 1);
		}
		if (Settings.MapCustomUrl != String.Empty) {
			MenuItem customItem = new MenuItem();
			customItem.Text = StringResources.LookupString(-6712844);
			customItem.Click += new EventHandler(mnuMapSessionItem_Click);
			mnuMapSession.MenuItems.Add(customItem);
		}
		foreach (MenuItem item in mnuMapSession.MenuItems) {
			item.Checked = false;
		}
		try {
			mnuMapSession.MenuItems[(int)_mapSessionType - 1].Checked = true;
		}
		catch {
			mnuMapSession.MenuItems[mnuMapSession.MenuItems.Count - 1].Checked = true;
		}
	}
	/// <summary>
	/// Converts a pixel in picMap to a map position by moving the origin to the centre of the
	/// client area and asking the session for the geocode there. With a 240 by 252 client area,
	/// pixel (120,126) becomes relative point (0,0), the map centre.
	/// </summary>
	private Position GetRelativePosition(Point p) {
		Point tmp = new Point();
		tmp.X = p.X - (picMap.ClientSize.Width / 2);
		tmp.Y = p.Y - (picMap.ClientSize.Height / 2);
		Geocode geocode = _mapSession.CenterRelativePointToGeocode(tmp);
		return new Position(geocode.Latitude, geocode.Longitude);
	}
	private void picMap_MouseDown(object sender, MouseEventArgs e) {
		_previousMousePosition = Control.MousePosition;
	}
	/// <summary>
	/// Treats press and release as a drag and pans by the screen distance between them; the first
	/// release after the context menu only clears the flag.
	/// </summary>
	private void picMap_MouseUp(object sender, MouseEventArgs e) {
		if (_contextMenuActive) {
			_contextMenuActive = false;
			return;
		}
		_mapSession.Pan(Control.MousePosition.X - _previousMousePosition.X, Control.MousePosition.Y - _previousMousePosition.Y);
		RedrawMap();
	}
	/// <summary>
	/// Each tick changes the marker's size and colour, and after three steps hides it, so with the
	/// 600 ms interval one full flash takes four ticks. Left and Top are adjusted by the difference
	/// in half-widths so the centre stays put, e.g. growing from 3 to 5 pixels moves it 1 pixel up
	/// and left.
	/// </summary>
	private void tmr_Tick(object sender, EventArgs e) {

		// The half-width is read before resizing; the shift below uses the new size against this
		// old one.
		int halfWidth = (picPosition.Width - 1) / 2;
		++_flashIndex;
		switch(_flashIndex) {
			case 1:
				// first change size before changing back color
				picPosition.Size = Brarira.Framework.CE.Program.AutoScaleSize(AutoScaleDimensions, new Size(3, 3));
				picPosition.BackColor = Settings.PositionColor1;
				break;
			case 2:
				// first change size before changing back color
				picPosition.Size = Brarira.Framework.CE.Program.AutoScaleSize(AutoScaleDimensions, new Size(5, 5));
				picPosition.BackColor = Settings.PositionColor2;
				break;
			case 3:
				// first change size before changing back color
				picPosition.Size = Brarira.Framework.CE.Program.AutoScaleSize(AutoScaleDimensions, new Size(7, 7));
				picPosition.BackColor = Settings.PositionColor3;
				break;
			default:
				_flashIndex = 0;
				picPosition.Visible = false;
				return;
		}
		// The vertical shift also uses the old half-width, which holds only while the marker stays
		// square.
		picPosition.Left = picPosition.Left - ((picPosition.Width - 1) / 2) + halfWidth;
		picPosition.Top = picPosition.Top - ((picPosition.Height - 1) / 2) + halfWidth;
		picPosition.Visible = true;
		picPosition.BringToFront();
		Application.DoEvents();
	}
	private void mnuZoomOut_Click(object sender, EventArgs e) {
		ZoomOut();
	}
	private void mnuAddLocation_Click(object sender, EventArgs e) {
		using (FavouriteLocationDialog dialog = new FavouriteLocationDialog()) {
			FavouriteLocation location = new FavouriteLocation();
			location.Position = _clickPosition;
			dialog.ShowDialog(location);
		}
	}
	/// <summary>
	/// Uses Program.Cache's id for the new waypoint; the context menu's Popup enables this item
	/// only while a cache is selected.
	/// </summary>
	private void mnuAddWaypoint_Click(object sender, EventArgs e) {
		using (WaypointEditor editor = new WaypointEditor()) {
			Waypoint waypoint = new Waypoint();
			waypoint.CacheId = Program.Cache.Id;
			waypoint.Position = _clickPosition;
			if (editor.ShowForWaypoint(waypoint) == DialogResult.Cancel) {
				return;
			}
			RedrawMap();
		}
	}
	/// <summary>
	/// Throws away the track and all routes, including the direction line, and redraws without
	/// them.
	/// </summary>
	private void mnuClearTrack_Click(object sender, EventArgs e) {
		_routeGeocodes = null;
		_mapSession.Routes.Clear();
		RedrawMap();
	}
	/// <summary>
	/// Writes the track into the chosen folder as an indented UTF-8 XML file, one element per point
	/// in order. A beep is the only feedback when there is no track, and cancelling the folder
	/// dialog writes nothing.
	/// </summary>
	private void mnuExportWpt_Click(object sender, EventArgs e) {
		if (_routeGeocodes == null) {
			SystemSounds.Beep.Play();
			return;
		}
		string filename = String.Empty;
		using (Brarira.Windows.Forms.FolderBrowserDialog dialog = new Brarira.Windows.Forms.FolderBrowserDialog()) {
			dialog.SelectedPath = Settings.ExportTrackFolder;
			if (dialog.ShowDialog() == DialogResult.Cancel) {
				return;
			}
			// The file name joins a fixed prefix, the current local time in a fixed format, and an
			// extension, so exports made at different times get separate files.
			filename = Path.Combine(dialog.SelectedPath, StringResources.LookupString(-6712827) +
				DateTime.Now.ToString(StringResources.LookupString(-6712857)) + StringResources.LookupString(-6710457));
			// The chosen folder is saved at once, so the dialog opens there next time even if
			// writing fails.
			Settings.ExportTrackFolder = dialog.SelectedPath;
			Settings.Save();
		}
		// Create an XML file that represents our track.
		using (XmlTextWriter xmlTextWriter = new XmlTextWriter(filename, Encoding.UTF8)) {
			xmlTextWriter.Formatting = Formatting.Indented;
			xmlTextWriter.WriteStartDocument();
			xmlTextWriter.WriteStartElement(StringResources.LookupString(-6712883), StringResources.LookupString(-6712889));
			xmlTextWriter.WriteAttributeString(StringResources.LookupString(-6712929), StringResources.LookupString(-6712947));
			xmlTextWriter.WriteAttributeString(StringResources.LookupString(-6712953), StringResources.LookupString(-6712971));
			xmlTextWriter.WriteAttributeString(StringResources.LookupString(-6712993), StringResources.LookupString(-6713009));
			xmlTextWriter.WriteStartElement(StringResources.LookupString(-6713057));
			xmlTextWriter.WriteStartElement(StringResources.LookupString(-6713079));
			int index = 0;
			foreach (Geocode geocode in _routeGeocodes) {
				xmlTextWriter.WriteStartElement(StringResources.LookupString(-6713084));
				// Numbers are formatted with the program's culture, so the decimal separator does
				// not depend on the device's regional settings.
				xmlTextWriter.WriteAttributeString(StringResources.LookupString(-6713616),
					geocode.Latitude.ToString(Program.CultureInfo.NumberFormat));
				xmlTextWriter.WriteAttributeString(StringResources.LookupString(-6713622),
					geocode.Longitude.ToString(Program.CultureInfo.NumberFormat));
				xmlTextWriter.WriteElementString(StringResources.LookupString(-6713628),
					geocode.Altitude.ToString(Program.CultureInfo.NumberFormat));
				xmlTextWriter.WriteStartElement(StringResources.LookupString(-6713634));
				// Times are stored in local time when points are recorded and converted to UTC
				// only on export.
				xmlTextWriter.WriteValue(geocode.Time.ToUniversalTime());
				xmlTextWriter.WriteEndElement();
				// Each point is named with a fixed prefix and its zero-based index in the track.
				xmlTextWriter.WriteElementString(StringResources.LookupString(-6713653), StringResources.LookupString(-6713660) + index.ToString());
				xmlTextWriter.WriteElementString(StringResources.LookupString(-6713680), StringResources.LookupString(-6713683));
				xmlTextWriter.WriteEndElement();
				++index;
			}
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.Close();
		}
	}
	/// <summary>
	/// Writes the same track with a different fixed header and per-point layout; file naming,
	/// folder handling, the no-track beep and cancel behave as in the other export.
	/// </summary>
	private void mnuExportGpx_Click(object sender, EventArgs e) {
		if (_routeGeocodes == null) {
			SystemSounds.Beep.Play();
			return;
		}
		string filename = String.Empty;
		using (Brarira.Windows.Forms.FolderBrowserDialog dialog = new Brarira.Windows.Forms.FolderBrowserDialog()) {
			dialog.SelectedPath = Settings.ExportTrackFolder;
			if (dialog.ShowDialog() == DialogResult.Cancel) {
				return;
			}
			filename = Path.Combine(dialog.SelectedPath, StringResources.LookupString(-6712827) +
				DateTime.Now.ToString(StringResources.LookupString(-6712857)) + StringResources.LookupString(-6713700));
			Settings.ExportTrackFolder = dialog.SelectedPath;
			Settings.Save();
		}
		// Create an XML file that represents our track.
		using (XmlTextWriter xmlTextWriter = new XmlTextWriter(filename, Encoding.UTF8)) {
			xmlTextWriter.Formatting = Formatting.Indented;
			xmlTextWriter.WriteStartDocument();
			xmlTextWriter.WriteStartElement(StringResources.LookupString(-6713719), StringResources.LookupString(-6713725));
			xmlTextWriter.WriteStartElement(StringResources.LookupString(-6713767));
			xmlTextWriter.WriteElementString(StringResources.LookupString(-6713653), StringResources.LookupString(-6713770));
			xmlTextWriter.WriteElementString(StringResources.LookupString(-6713802), StringResources.LookupString(-6713820));
			xmlTextWriter.WriteElementString(StringResources.LookupString(-6713828), StringResources.LookupString(-6713855));
			xmlTextWriter.WriteStartElement(StringResources.LookupString(-6713353));
			xmlTextWriter.WriteAttributeString(StringResources.LookupString(-6713373), StringResources.LookupString(-6713382));
			xmlTextWriter.WriteStartElement(StringResources.LookupString(-6713397));
			xmlTextWriter.WriteAttributeString(StringResources.LookupString(-6713373), StringResources.LookupString(-6713413));
			xmlTextWriter.WriteStartElement(StringResources.LookupString(-6713428));
			xmlTextWriter.WriteElementString(StringResources.LookupString(-6713447), StringResources.LookupString(-6713454));
			xmlTextWriter.WriteElementString(StringResources.LookupString(-6713483), StringResources.LookupString(-6713491));
			xmlTextWriter.WriteElementString(StringResources.LookupString(-6713497), StringResources.LookupString(-6713505));
			xmlTextWriter.WriteElementString(StringResources.LookupString(-6713527), StringResources.LookupString(-6713535));
			xmlTextWriter.WriteElementString(StringResources.LookupString(-6713544), StringResources.LookupString(-6713535));
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteStartElement(StringResources.LookupString(-6713552));
			xmlTextWriter.WriteAttributeString(StringResources.LookupString(-6713373), StringResources.LookupString(-6713568));
			xmlTextWriter.WriteElementString(StringResources.LookupString(-6713583), StringResources.LookupString(-6713587));
			xmlTextWriter.WriteElementString(StringResources.LookupString(-6714118), StringResources.LookupString(-6714122));
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteStartElement(StringResources.LookupString(-6714130));
			xmlTextWriter.WriteAttributeString(StringResources.LookupString(-6713373), StringResources.LookupString(-6714146));
			xmlTextWriter.WriteElementString(StringResources.LookupString(-6713583), StringResources.LookupString(-6714161));
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteEndElement();
			int index = 0;
			foreach (Geocode geocode in _routeGeocodes) {
				xmlTextWriter.WriteStartElement(StringResources.LookupString(-6714180));
				xmlTextWriter.WriteElementString(StringResources.LookupString(-6713653), StringResources.LookupString(-6713660) + index.ToString());
				xmlTextWriter.WriteStartElement(StringResources.LookupString(-6714196));
				// The point's description is wrapped in a CDATA section holding a fixed prefix and
				// the UTC time in a fixed format.
				xmlTextWriter.WriteCData(StringResources.LookupString(-6714210) +
					geocode.Time.ToUniversalTime().ToString(StringResources.LookupString(-6714227)));
				xmlTextWriter.WriteEndElement();
				xmlTextWriter.WriteElementString(StringResources.LookupString(-6714235), StringResources.LookupString(-6714254));
				xmlTextWriter.WriteStartElement(StringResources.LookupString(-6714270));
				xmlTextWriter.WriteElementString(StringResources.LookupString(-6713802), StringResources.LookupString(-6713820));
				xmlTextWriter.WriteElementString(StringResources.LookupString(-6713828), StringResources.LookupString(-6713855));
				xmlTextWriter.WriteStartElement(StringResources.LookupString(-6714274));
				// Coordinates are written in the order longitude, latitude, altitude, joined by a
				// fixed separator and formatted with the program's culture.
				xmlTextWriter.WriteString(geocode.Longitude.ToString(Program.CultureInfo.NumberFormat) + StringResources.LookupString(-6714304)
					+ geocode.Latitude.ToString(Program.CultureInfo.NumberFormat) + StringResources.LookupString(-6714304)
					+ geocode.Altitude.ToString(Program.CultureInfo.NumberFormat));
				xmlTextWriter.WriteEndElement();
				xmlTextWriter.WriteEndElement();
				xmlTextWriter.WriteEndElement();
				++index;
			}
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.Close();
		}
	}
	#endregion
	#region Menu event handling methods
	/// <summary>
	/// Toggles auto-centring on the receiver's position. When turning it on while the receiver is
	/// off, the user is asked first; answering no, or a failed StartGps, leaves it unchecked.
	/// </summary>
	private void mnuCenter_Click(object sender, EventArgs e) {
		if (!mnuCenter.Checked && ((IGps)Program.Gps).Status == ReceiverStatus.Off) {
			// offer to start the receiver first
			if (MessageBox.Show(StringResources.LookupString(-6714312),
						Brarira.Framework.CE.Program.Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question,
						MessageBoxDefaultButton.Button1) != DialogResult.Yes || !ApplicationHost.StartGps()) {
				return;
			}
		}
		mnuCenter.Checked = !mnuCenter.Checked;
	}
	/// <summary>
	/// The change shows up on the map only once AddTrackPoint rebuilds the routes on the next fix;
	/// this redraw only refreshes the view.
	/// </summary>
	private void mnuDirectionLine_Click(object sender, EventArgs e) {
		mnuDirectionLine.Checked = !mnuDirectionLine.Checked;
		RedrawMap();
	}
	/// <summary>
	/// Opens the coordinate converter starting from the GPS position when the receiver is OK,
	/// otherwise from the selected cache, otherwise from the map centre, and moves there only if
	/// the dialog returned a position.
	/// </summary>
	private void mnuToCoordinates_Click(object sender, EventArgs e) {
		using (Ixrinex.Gps.Forms.Convert converter = new Ixrinex.Gps.Forms.Convert()) {
			if (((IGps)Program.Gps).Status == ReceiverStatus.OK) {
				converter.ShowDialog(Program.Gps.Position);
			}
			else if (Program.Cache != null) {
				converter.ShowDialog(Program.Cache.Position);
			}
			else {
				Geocode geocode = _mapSession.CenterRelativePointToGeocode(
					  new Point(0, 0));
				converter.ShowDialog(
					new Position(geocode.Latitude, geocode.Longitude));
			}
			if (converter.Position != null) {
				Goto(converter.Position);
			}
		}
	}
	private void mnuToCache_Click(object sender, EventArgs e) {
		Goto(Program.Cache.Position);
	}
	/// <summary>
	/// Parses the one-based number that RefreshMenuState put in the item text: it reads from
	/// character index 2 up to the first occurrence of the separator string and subtracts 1. Any
	/// parse or index failure is silently ignored.
	/// </summary>
	private void mnuToWaypointItem_Click(object sender, EventArgs e) {
		try {
			MenuItem menuItem = (MenuItem)sender;
			int waypointIndex = int.Parse(
					menuItem.Text.Substring(2, menuItem.Text.IndexOf(StringResources.LookupString(-6713866)) - 2)) - 1;
			Waypoint waypoint =
				Program.Cache.Waypoints[waypointIndex];
			Goto(waypoint.Position);
		}
		catch {
		}
	}
	/// <summary>
	/// The menu text is the location's name, and the location is loaded by that name.
	/// </summary>
	private void mnuToLocationItem_Click(object sender,
		  EventArgs e) {
		try {
			MenuItem menuItem = (MenuItem)sender;
			FavouriteLocation location = new FavouriteLocation(
				  menuItem.Text);
			Goto(location.Position);
		}
		catch {
		}
	}
	private void mnuNavigateCache_Click(object sender, System.EventArgs e) {
		MainForm form = this.Parent as MainForm;
		form.ShowPage(Function.CacheDetail, Program.Cache);
		form.ScrollToPosition(Program.Cache.Position);
	}
	/// <summary>
	/// Uses the same parsing as mnuToWaypointItem_Click, then goes to the cache detail page
	/// scrolled to the waypoint, and also moves the map there unless auto-centring is on.
	/// </summary>
	private void mnuNavigateWaypointItem_Click(object sender, System.EventArgs e) {
		Waypoint waypoint;
		MenuItem menuItem;
		try {
			menuItem = (MenuItem)sender;
			int waypointIndex = int.Parse(menuItem.Text.Substring(
					2, menuItem.Text.IndexOf(StringResources.LookupString(-6713866)) - 2)) - 1;
			waypoint = Program.Cache.Waypoints[waypointIndex];
		}
		catch (ApplicationException appException) {
			MessageBox.Show(appException.Message, 
				Brarira.Framework.CE.Program.Title,
				MessageBoxButtons.OK, MessageBoxIcon.Warning, 
				MessageBoxDefaultButton.Button1);
			return;
		}
		MainForm form = this.Parent as MainForm;
		form.Navigate(Function.CacheDetail);
		form.ScrollToPosition(waypoint.Position);
		if (!mnuCenter.Checked) {
			Goto(waypoint.Position);
		}
	}
	/// <summary>
	/// Makes the chosen nearby cache the current Program.Cache and shows its detail page at its
	/// position; the code is cut from the item text between the last marker and the final
	/// character.
	/// </summary>
	private void mnuNavigateNearbyCacheItem_Click(object sender, EventArgs e) {
		MenuItem menuItem = (MenuItem)sender;
		// parse cache code from the item text
		string alphaCacheId;
		try {
			alphaCacheId = menuItem.Text.Substring(
					menuItem.Text.LastIndexOf(StringResources.LookupString(-6713874)));
			alphaCacheId = alphaCacheId.Substring(1, alphaCacheId.Length - 2);
			Program.Cache = new Cache(alphaCacheId);
		}
		catch (ApplicationException appException) {
			MessageBox.Show(appException.Message, 
				Brarira.Framework.CE.Program.Title,
				MessageBoxButtons.OK, MessageBoxIcon.Warning, 
				MessageBoxDefaultButton.Button1);
			return;
		}
		MainForm form = this.Parent as MainForm;
		form.ShowPage(Function.CacheDetail, Program.Cache);
		form.ScrollToPosition(Program.Cache.Position);
	}
	/// <summary>
	/// Maps the clicked item's text back to a session type by comparing it with the same lookup
	/// strings used to build the menu; any failure while switching is silently ignored and the old
	/// session stays.
	/// </summary>
	private void mnuMapSessionItem_Click(object sender, System.EventArgs e) {
		try {
			MenuItem menuItem = (MenuItem) sender;
			string text = menuItem.Text;
			if (text == StringResources.LookupString(-6712427)) {
				SwitchMapSession(MapSessionType.VirtualEarthMapSession);
			}
			else if (text == StringResources.LookupString(-6712451)) {
				SwitchMapSession(MapSessionType.VirtualEarthSatelliteSession);
			}
			else if (text == StringResources.LookupString(-6712485)) {
				SwitchMapSession(MapSessionType.VirtualEarthHybridSession);
			}
			else if (text == StringResources.LookupString(-6712508)) {
				SwitchMapSession(MapSessionType.GoogleMapSession);
			}
			else if (text == StringResources.LookupString(-6712531)) {
				SwitchMapSession(MapSessionType.GoogleSatelliteSession);
			}
			else if (text == StringResources.LookupString(-6712568)) {
				SwitchMapSession(MapSessionType.GoogleTerrainSession);
			}
			else if (text == StringResources.LookupString(-6713099)) {
				SwitchMapSession(MapSessionType.OpenStreetMapSession);
			}
			else if (text == StringResources.LookupString(-6713882)) {
				SwitchMapSession(MapSessionType.OSMapSession);
			}
			else if (text == StringResources.LookupString(-6712844)) {
				SwitchMapSession(MapSessionType.CustomMapSession);
			}
		}
		catch {
		}
	}
	/// <summary>
	/// Opens the import form for the clicked position and redraws unless it was cancelled.
	/// </summary>
	private void mnuImportCaches_Click(object sender, System.EventArgs e) {
		using (CacheImportForm form = new CacheImportForm()) {
			if (form.ShowForPosition(_clickPosition) != DialogResult.Cancel) {
				RedrawMap();
			}
		}
	}
	#endregion
	#region Device event handling methods
	/// <summary>
	/// Runs on the receiver's thread; the handler is invoked on the UI thread, and a disposed page
	/// makes Invoke throw, which is ignored.
	/// </summary>
	private void device_Fix(object sender, NmeaEventArgs e) {
		try {
			Invoke(new EventHandler(deviceFix));
		}
		catch (ObjectDisposedException) {
		}
	}
	private void device_Started(object sender, EventArgs e) {
		try {
			// The invoked delegate is empty, so a start event does nothing beyond the Invoke
			// itself.
			Invoke(new EventHandler(delegate(object s, EventArgs ee) {
			}));
		}
		catch (ObjectDisposedException) {
		}
	}
	#endregion
	#region private methods
	/// <summary>
	/// Adds two overlays for one place: the pin image placed half its height above the geocode, and
	/// a text label placed above the pin. Any failure while loading the image is swallowed, so that
	/// place simply gets no pin.
	/// </summary>
	private void DrawPin(Geocode geocode,
			string resourceFilename,
			Color lineColor,
			Color backColor,
			Font font,
			string text) {
		try {
			Stream stream = Brarira.Framework.CE.Program.GetResourceStream(resourceFilename);
			// On a display that is not 96 DPI the resource image is scaled and written to a memory
			// stream as BMP, and the original resource stream is disposed, so the renderer always
			// loads from stream.
			if (AutoScaleDimensions != new SizeF(96F, 96F)) {
				Bitmap source = new Bitmap(stream);
				Bitmap bitmap = Program.AutoScaleImage(source);
				Stream resourceStream = stream;
				stream = new MemoryStream();
				bitmap.Save(stream, ImageFormat.Bmp);
				stream.Seek(0, SeekOrigin.Begin);
				bitmap.Dispose();
				source.Dispose();
				resourceStream.Dispose();
			}
			IMapDrawable pinDrawable = _renderer.LoadBitmap(stream);
			// The pin's offset moves it up by half its height; the label's offset moves it up by
			// the full pin height plus half the label height, so they stack without overlapping.
			_mapSession.Overlays.Add(new MapOverlay(pinDrawable,
				  geocode, new Point(0, -pinDrawable.Height / 2)));
			TextMapDrawable textMapDrawable = new TextMapDrawable();
			textMapDrawable.Color = lineColor;
			textMapDrawable.BackColor = backColor;
			textMapDrawable.Font = font;
			textMapDrawable.Text = text;
			_mapSession.Overlays.Add(new MapOverlay(textMapDrawable,
				  geocode, new Point(0, -pinDrawable.Height - textMapDrawable.Height / 2)));
		}
		catch (Exception) {
		}
	}
	/// <summary>
	/// Sets the scale label to a rounded distance and sizes it to match. The base of 3.184876 per
	/// pixel at zoom 15 is halved for each level above and doubled for each level below. A
	/// 100-pixel length is then rounded up to one significant digit.
	/// </summary>
	private void CalculateRuler() {
		double distancePerPixel = 3.184876;
		int zoom = _mapSession.Zoom;
		while (zoom > 15) {
			--zoom;
			distancePerPixel /= 2.0;
		}
		while (zoom < 15) {
			++zoom;
			distancePerPixel *= 2.0;
		}

		// length of a 100 pixel bar
		double endDistance = Math.Ceiling(distancePerPixel * 100);
		// round up to a readable step
		if (endDistance > 10000) {
			// At zoom 12 the per-pixel distance is 25.479, so the length is 2548, which becomes
			// 3000, shown divided by 1000 with the larger unit suffix, in a label 117 pixels wide.
			endDistance = Math.Ceiling(endDistance / 10000) * 10000;
		}
		if (endDistance > 1000) {
			endDistance = Math.Ceiling(endDistance / 1000) * 1000;
		}
		else if (endDistance > 100) {
			endDistance = Math.Ceiling(endDistance / 100) * 100;
		}
		else if (endDistance > 10) {
			endDistance = Math.Ceiling(endDistance / 10) * 10;
		}

		// Only values above 1000 are divided and given the larger unit suffix; exactly 1000 is
		// shown as is with the smaller suffix.
		lblScale.Text = (endDistance > 1000) ? ((endDistance / 1000).ToString() + StringResources.LookupString(-6710064)) : (endDistance.ToString() + StringResources.LookupString(-6713917));
		// and the width that matches this distance
		lblScale.Width = (int)(endDistance / distancePerPixel);
	}
	#endregion
	#region device methods

	/// <summary>
	/// Handles a fix on the UI thread: updates the go-to-position button, records a track point,
	/// and when a navigation target is set and the receiver is OK, fills the bottom bar with
	/// bearing, distance and speed; otherwise the bar is hidden.
	/// </summary>
	private void deviceFix(object sender, EventArgs e) {
		toolBar.Buttons[2].Visible = ((IGps)Program.Gps).Status == ReceiverStatus.OK;
		AddTrackPoint();
		// navigate
		if (Program.NavigateTo != null &&
			  ((IGps)Program.Gps).Status == ReceiverStatus.OK &&
			  this.Parent != null) {
			Position here = new Position(Settings.PositionFormat,
				Program.Gps.Latitude,
				Program.Gps.Longitude);
			// Distance and speed are converted from nautical miles: 1.150780 gives statute miles
			// and 1.852 gives kilometres, while the nautical miles setting keeps the raw distance.
			double distance = Position.Distance(here, Program.NavigateTo);
			string units = Program.DistanceUnitSymbol;
			string speed = String.Empty;
			switch (Settings.DistanceUnits) {
				case DistanceUnit.MilesYards:
				case DistanceUnit.MilesFeet:
					distance *= 1.150780;
					// Under one mile the distance is turned into yards (about 1760 per mile) and,
					// when feet are chosen, tripled; e.g. 0.5 miles becomes 880 yards or 2640
					// feet.
					if (distance < 1) {
						distance *= 1759.9976;
						if (Settings.DistanceUnits == DistanceUnit.MilesYards) {
							units = StringResources.LookupString(-6713925);
						}
						else {
							distance *= 3;
							units = StringResources.LookupString(-6713931);
						}
					}
					speed = (Program.Gps.SpeedOverGround * 1.150780).ToString(StringResources.LookupString(-6713940)) + StringResources.LookupString(-6713945);
					break;
				case DistanceUnit.Kilometres:
					distance *= 1.852;
					// Under one kilometre the distance is shown in the smaller unit, e.g. 0.35 km
					// becomes 350.
					if (distance < 1) {
						distance *= 1000;
						units = StringResources.LookupString(-6713917);
					}
					speed = (Program.Gps.SpeedOverGround * 1.852).ToString(StringResources.LookupString(-6713940)) + StringResources.LookupString(-6713968);
					break;
				case DistanceUnit.NauticalMiles:
					speed = Program.Gps.SpeedOverGround.ToString(StringResources.LookupString(-6713940)) + StringResources.LookupString(-6713972);
					break;
			}
			int bearing = Position.Bearing(here, Program.NavigateTo);
			if (bearing == 0) {
				picArrow.Image = Brarira.Framework.CE.Program.GetResourceImage(StringResources.LookupString(-6713991));
			}
			else {
				// The arrow image is rotated by 360 minus the bearing, with a bearing of 0 drawn
				// unrotated; e.g. a bearing of 90 rotates it by 270.
				picArrow.Image = BmpRotate.Rotate(Brarira.Framework.CE.Program.GetResourceImage(StringResources.LookupString(-6713991)), 360 - bearing);
			}
			// The bearing is padded to three digits, so 7 shows as 007.
			lblRuler.Text = StringResources.LookupString(-6714001) + bearing.ToString().PadLeft(3, '0') +
				StringResources.LookupString(-6714018) + distance.ToString(StringResources.LookupString(-6713940)) +
				StringResources.LookupString(-6712272) + units + StringResources.LookupString(-6714038) + speed;
			pnlRuler.Visible = true;
		}
		else {
			pnlRuler.Visible = false;
		}
	}
	/// <summary>
	/// Appends the current fix to the track, rebuilds the track and direction-line routes, then
	/// redraws or recentres the map and places and flashes the position marker. It does nothing
	/// unless the receiver is OK.
	/// </summary>
	private void AddTrackPoint() {
		if (((IGps)Program.Gps).Status != ReceiverStatus.OK) {
			return;
		}
		if (_routeGeocodes == null) {
			_routeGeocodes = new List<Geocode>();
		}
		Geocode geocode = new Geocode(Program.Gps.Latitude, Program.Gps.Longitude);
		geocode.Altitude = Program.Gps.Altitude;
		// Points are stamped with local time; the exports convert to UTC.
		geocode.Time = DateTime.Now;
		_routeGeocodes.Add(geocode);
		// reduce by half geocodes every 1000 in list 
		if (_routeGeocodes.Count > 1000) {
			// Once the list passes 1000 points, every second point from the second-to-last down to
			// index 1 is removed, which keeps the oldest and newest points. With 1001 points,
			// indices 999, 997 down to 1 go, which leaves 501.
			for (int position = _routeGeocodes.Count - 2; position > 0; position -= 2) {
				_routeGeocodes.RemoveAt(position);
			}
		}

		// remove the previous direction line
		if (_mapSession.Routes.Count == 0) {
			// Route 0 is always the track; route 1, when present, is the direction line, which is
			// dropped here and rebuilt below so it always starts at the newest fix.
			_mapSession.Routes.Add(new Route());
			_mapSession.Routes[0].Color = Settings.TrackColor;
			_mapSession.Routes[0].LineWidth = 3;
		}
		else if (_mapSession.Routes.Count > 1) {
			_mapSession.Routes.RemoveAt(1);
		}

		// the track is always the first route
		_mapSession.Routes[0].PolyLine = _routeGeocodes.ToArray();

		if (Program.NavigateTo != null &&
		  mnuDirectionLine.Checked) {
			_mapSession.Routes.Add(new Route());
			_mapSession.Routes[1].Color = Settings.CurrentColor;
			_mapSession.Routes[1].LineWidth = 3;
			// The direction line runs straight from this fix to the navigation target.
			_mapSession.Routes[1].PolyLine = new Geocode[] { geocode, new Geocode(Program.NavigateTo.Latitude, Program.NavigateTo.Longitude) };
		}

		// Before the first draw, or while the page is not shown, the routes are updated but
		// nothing is drawn.
		if (_bitmap == null || Parent == null) {
			return;
		}
		Point point = _mapSession.GeocodeToCenterRelativePoint(geocode);
		// recenter when the position nears the edge of the map
		if (mnuCenter.Checked) {
			// With auto-centring on, the map is recentred only when the fix is more than 45
			// percent of the width or height from the centre; on a 240-pixel-wide map that is
			// beyond 108 pixels.
			if (Math.Abs(point.X) > (picMap.Width * 0.45)
				  || Math.Abs(point.Y) > (picMap.Height * 0.45)) {
				ZoomTo(geocode, _mapSession.Zoom);
				point = _mapSession.GeocodeToCenterRelativePoint(geocode);
			}
			else {
				RedrawMap();

			}
		}
		else {
			RedrawMap();
		}

		// The marker's centre is put on the fix by converting the centre-relative point back to
		// picture-box pixels and subtracting the marker's half-width.
		picPosition.Left = point.X + (picMap.Width / 2) -
					  ((picPosition.Width - 1) / 2);
		picPosition.Top = point.Y + (picMap.Height / 2) -
					  ((picPosition.Height - 1) / 2);
		// The timer then flashes the marker at the new location.
		tmr.Enabled = true;
	}
	/// <summary>
	/// Runs on the UI thread when the receiver stops: hides the position UI, turns off
	/// auto-centring, discards the track and all routes, and redraws. Nothing happens if the map
	/// was never drawn.
	/// </summary>
	private void deviceStopped(object sender, EventArgs e) {
		if (_bitmap == null) {
			return;
		}
		toolBar.Buttons[2].Visible = false;
		mnuCenter.Checked = false;
		mnuToCurrent.Enabled = false;
		pnlRuler.Visible = false;
		tmr.Enabled = false;
		_routeGeocodes = null;
		_mapSession.Routes.Clear();
		RedrawMap();

		picPosition.Visible = false;
	}
	#endregion
	/// <summary>
	/// Called by the session once its asynchronous drawing work is done, off the UI thread; it
	/// marshals a full redraw back, and a page disposed in the meantime is ignored.
	/// </summary>
	private void mapSession_Complete(object state) {
		try {
			Invoke(new EventHandler(delegate(object v, EventArgs a) {
				RedrawMap();
			}));
		}
		catch (ObjectDisposedException) {
		}
	}
}
