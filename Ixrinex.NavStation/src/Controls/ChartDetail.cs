/*
 * Edits one chart record, shows its image and lists its tidal diamonds, switching among three
 * views that share one toolbar supplied by the caller. The constructor builds the designer
 * controls, then the custom input controls, then adds toolbar buttons in the order of
 * ToolbarAction. Toolbar clicks are routed by image index to view changes, find, goto, new, save
 * and delete, and SetView sets which buttons and surfaces are visible for each view. The loaded
 * _chart is the state every action reads, so Display must run before any other action. The stream
 * list is filled lazily and emptied whenever the chart or its diamonds change.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Brarira.Framework;
using Brarira.Windows.Forms;
using Ixrinex.NavStation;
using Ixrinex.NavStation.Forms;

namespace Ixrinex.NavStation.Controls
{
	public class ChartDetail : Brarira.Framework.Forms.PageControl
	{
		// fields
		private Chart _chart;
		/// <summary>
		/// Created on first use by ShowStreamDetail and reused afterwards, so its Saved and Deleted
		/// handlers are attached only once; it is disposed with this page.
		/// </summary>
		private StreamDetail _streamDetail;

		// controls
		private System.Windows.Forms.Panel pnlChartDetail;
		private System.Windows.Forms.Label lblScale;
		private System.Windows.Forms.Label lblReference;
		private System.Windows.Forms.Label lblMaxLatitude;
		private System.Windows.Forms.Label lblMaxLongitude;
		private Brarira.Windows.Forms.TextBox txtPort;
		private System.Windows.Forms.Label lblPort;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.Label lblMinLatitude;
		private System.Windows.Forms.Label lblMinLongitude;
		private System.Windows.Forms.Label lblMin;
		private System.Windows.Forms.Label lblMax;
		private Brarira.Windows.Forms.TextBox txtScale;
		private Brarira.Windows.Forms.TextBox txtReference;
		private Brarira.Windows.Forms.TextBox txtName;
		private Position posMinLatitude;
		private Position posMinLongitude;
		private Position posMaxLatitude;
		private Brarira.Windows.Forms.ActionButton cmdSelectPort;
		private Position posMaxLongitude;
		private System.Windows.Forms.Panel pnlStreams;
		private System.Windows.Forms.ListView lvwStreams;
		private System.Windows.Forms.Label lblStreamTitle;
		private System.Windows.Forms.Label lblChartReference;
		private ChartImage chartImage;
		private System.Windows.Forms.ToolBar tbrChart;
		/// <summary>
		/// Each value is the index of a button in tbrChart.Buttons, because InitializeNonDesigner
		/// adds buttons in exactly this order starting from index 0. The toolbar must therefore be
		/// empty when the page is built, and reordering these values without reordering the adds
		/// would point visibility changes at the wrong buttons.
		/// </summary>
		private enum ToolbarAction
		{
			Find,
			ViewDetail,
			ViewImage,
			ViewDiamond,
			New,
			Goto,
			Save,
			Delete,
			ShowPoints,
			Zoom
		}

		/// <summary>
		/// The three mutually exclusive surfaces that SetView switches between: the details panel,
		/// the chart image and the streams panel.
		/// </summary>
		private enum ChartView
		{
			Detail,
			Image,
			Streams
		}

		// constructors
		public ChartDetail(System.Windows.Forms.ToolBar tbrChart) : base()
		{
			// Stored before InitializeNonDesigner runs, because that method adds the buttons to
			// this toolbar and subscribes to its clicks.
			this.tbrChart = tbrChart;
			InitializeComponent();
			InitializeNonDesigner();

			// initialise
			this.pnlChartDetail.Location = new Point(0, 0);
			// The designer places the streams panel at x=264; moving it to the origin stacks it
			// over the details panel, so only visibility decides which one shows.
			this.pnlStreams.Location = new Point(0, 0);
			this.lblMin.SendToBack();
			this.lblMax.SendToBack();
			this.lvwStreams.Font = new Font("Microsoft Sans Serif", 7F, FontStyle.Regular);
			this.lvwStreams.Columns.Add("Description", 80, HorizontalAlignment.Left);
			this.lvwStreams.Columns.Add("Position", 150, HorizontalAlignment.Left);
			// A zero width hides the Id column, but it stays the last subitem, and both Goto and
			// DeleteStream read the diamond id from there.
			this.lvwStreams.Columns.Add("Id", 0, HorizontalAlignment.Left);

			// override settings from Page control
			base.Size = new Size(240, 268);
		}

		// destructors
		protected override void Dispose(bool disposing)
		{
			// The toolbar is the caller's and outlives this page: its buttons and handler go with it.
			tbrChart.ButtonClick -= new ToolBarButtonClickEventHandler(this.tbrChart_ButtonClick);
			// A later page built on the same toolbar indexes its buttons from zero, so every
			// button added here has to be removed.
			tbrChart.Buttons.Clear();
			if (_streamDetail != null)
			{
				// This page created the stream dialog, so it disposes it too.
				_streamDetail.Dispose();
				_streamDetail = null;
			}

			base.Dispose( disposing );
		}

		// control setup
		private void InitializeComponent()
		{
			this.pnlChartDetail = new System.Windows.Forms.Panel();
			this.lblScale = new System.Windows.Forms.Label();
			this.lblReference = new System.Windows.Forms.Label();
			this.lblMaxLatitude = new System.Windows.Forms.Label();
			this.lblMaxLongitude = new System.Windows.Forms.Label();
			this.lblPort = new System.Windows.Forms.Label();
			this.lblTitle = new System.Windows.Forms.Label();
			this.lblName = new System.Windows.Forms.Label();
			this.lblMinLatitude = new System.Windows.Forms.Label();
			this.lblMinLongitude = new System.Windows.Forms.Label();
			this.lblMin = new System.Windows.Forms.Label();
			this.lblMax = new System.Windows.Forms.Label();
			this.pnlStreams = new System.Windows.Forms.Panel();
			this.lvwStreams = new System.Windows.Forms.ListView();
			this.lblStreamTitle = new System.Windows.Forms.Label();
			this.lblChartReference = new System.Windows.Forms.Label();

			// details panel
			this.pnlChartDetail.Controls.Add(this.lblScale);
			this.pnlChartDetail.Controls.Add(this.lblReference);
			this.pnlChartDetail.Controls.Add(this.lblMaxLatitude);
			this.pnlChartDetail.Controls.Add(this.lblMaxLongitude);
			this.pnlChartDetail.Controls.Add(this.lblPort);
			this.pnlChartDetail.Controls.Add(this.lblTitle);
			this.pnlChartDetail.Controls.Add(this.lblName);
			this.pnlChartDetail.Controls.Add(this.lblMinLatitude);
			this.pnlChartDetail.Controls.Add(this.lblMinLongitude);
			this.pnlChartDetail.Controls.Add(this.lblMin);
			this.pnlChartDetail.Controls.Add(this.lblMax);
			this.pnlChartDetail.Size = new Size(240, 268);
			this.pnlChartDetail.Paint += new PaintEventHandler(this.pnlChart_Paint);

			// lblScale
			this.lblScale.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular);
			this.lblScale.Location = new Point(4, 104);
			this.lblScale.Size = new Size(65, 20);
			this.lblScale.Text = "Scale:";
			// lblReference
			this.lblReference.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular);
			this.lblReference.Location = new Point(4, 32);
			this.lblReference.Size = new Size(65, 20);
			this.lblReference.Text = "Ref/filename:";
			// lblMaxLatitude
			this.lblMaxLatitude.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular);
			this.lblMaxLatitude.Location = new Point(4, 208);
			this.lblMaxLatitude.Size = new Size(65, 20);
			this.lblMaxLatitude.Text = "Latitude:";
			// lblMaxLongitude
			this.lblMaxLongitude.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular);
			this.lblMaxLongitude.Location = new Point(4, 232);
			this.lblMaxLongitude.Size = new Size(65, 20);
			this.lblMaxLongitude.Text = "Longitude:";
			// lblPort
			this.lblPort.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular);
			this.lblPort.Location = new Point(4, 80);
			this.lblPort.Size = new Size(65, 20);
			this.lblPort.Text = "Std Port:";
			// lblTitle
			this.lblTitle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);
			this.lblTitle.ForeColor = Color.Navy;
			this.lblTitle.Location = new Point(4, 4);
			this.lblTitle.Size = new Size(201, 16);
			this.lblTitle.Text = "Chart details";
			// lblName
			this.lblName.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular);
			this.lblName.Location = new Point(4, 56);
			this.lblName.Size = new Size(65, 20);
			this.lblName.Text = "Name:";
			// lblMinLatitude
			this.lblMinLatitude.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular);
			this.lblMinLatitude.Location = new Point(4, 144);
			this.lblMinLatitude.Size = new Size(65, 20);
			this.lblMinLatitude.Text = "Latitude:";
			// lblMinLongitude
			this.lblMinLongitude.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular);
			this.lblMinLongitude.Location = new Point(4, 168);
			this.lblMinLongitude.Size = new Size(65, 20);
			this.lblMinLongitude.Text = "Longitude:";
			// lblMin
			this.lblMin.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);
			this.lblMin.ForeColor = Color.Navy;
			this.lblMin.Location = new Point(4, 128);
			this.lblMin.Size = new Size(200, 16);
			this.lblMin.Text = "Minimum (south/west)";
			// lblMax
			this.lblMax.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);
			this.lblMax.ForeColor = Color.Navy;
			this.lblMax.Location = new Point(4, 192);
			this.lblMax.Size = new Size(200, 16);
			this.lblMax.Text = "Maximum (north/east)";

			// streams panel
			this.pnlStreams.Controls.Add(this.lblChartReference);
			this.pnlStreams.Controls.Add(this.lvwStreams);
			this.pnlStreams.Controls.Add(this.lblStreamTitle);
			this.pnlStreams.Location = new Point(264, 0);
			this.pnlStreams.Size = new Size(240, 268);
			this.pnlStreams.Visible = false;
			this.pnlStreams.Paint += new PaintEventHandler(this.pnlChart_Paint);

			// lvwStreams
			this.lvwStreams.FullRowSelect = true;
			this.lvwStreams.Location = new Point(4, 48);
			this.lvwStreams.Size = new Size(232, 216);
			this.lvwStreams.View = View.Details;
			this.lvwStreams.SelectedIndexChanged += new EventHandler(this.lvwStreams_SelectedIndexChanged);
			// lblStreamTitle
			this.lblStreamTitle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);
			this.lblStreamTitle.ForeColor = Color.Navy;
			this.lblStreamTitle.Location = new Point(4, 4);
			this.lblStreamTitle.Size = new Size(225, 16);
			this.lblStreamTitle.Text = "Tidal streams";
			// lblChartReference
			this.lblChartReference.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular);
			this.lblChartReference.Location = new Point(4, 28);
			this.lblChartReference.Size = new Size(228, 20);

			// ChartDetail
			this.Controls.Add(this.pnlStreams);
			this.Controls.Add(this.pnlChartDetail);
			this.Text = "ChartDetails";
			this.ClientSize = new Size(998, 643);
		}

		/// <summary>
		/// Creates the controls not made by the designer, places them on the details panel or the
		/// page, and builds the ten toolbar buttons.
		/// </summary>
		private void InitializeNonDesigner()
		{
			this.txtScale = new Brarira.Windows.Forms.TextBox();
			this.txtReference = new Brarira.Windows.Forms.TextBox();
			this.txtPort = new Brarira.Windows.Forms.TextBox();
			this.posMaxLatitude = new Position(PositionComponent.Latitude);
			this.posMaxLongitude = new Position(PositionComponent.Longitude);
			this.posMinLatitude = new Position(PositionComponent.Latitude);
			this.posMinLongitude = new Position(PositionComponent.Longitude);
			this.txtName = new Brarira.Windows.Forms.TextBox();
			this.cmdSelectPort = new ActionButton();
			this.chartImage = new ChartImage();

			// controls to panel
			this.txtPort.Parent = this.pnlChartDetail;
			this.txtScale.Parent = this.pnlChartDetail;
			this.txtReference.Parent = this.pnlChartDetail;
			this.posMaxLatitude.Parent = this.pnlChartDetail;
			this.posMaxLongitude.Parent = this.pnlChartDetail;
			this.txtName.Parent = this.pnlChartDetail;
			this.posMinLatitude.Parent = this.pnlChartDetail;
			this.posMinLongitude.Parent = this.pnlChartDetail;
			this.cmdSelectPort.Parent = this.pnlChartDetail;
			// The image is parented to the page rather than to a panel and covers the same 240x268
			// area, so it is shown or hidden on its own by SetView.
			this.chartImage.Parent = this;

			// setup details panel controls
			// txtPort
			this.txtPort.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular);
			this.txtPort.Bounds = new Rectangle(80, 80, 112, 20);
			// The port can change only through cmdSelectPort, which also stores the port id on the
			// chart.
			this.txtPort.ReadOnly = true;
			// txtScale
			this.txtScale.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular);
			this.txtScale.Bounds = new Rectangle(80, 104, 80, 20);
			this.txtScale.MaxLength = 12;
			this.txtScale.Text = "";
			this.txtScale.IsMandatory = true;
			// SaveChart casts NumericValue to int, so a fractional entry is truncated, e.g.
			// 50000.7 is saved as 50000.
			this.txtScale.Style = TextBoxStyle.Numeric;
			this.txtScale.Caption = "Scale";
			// txtReference
			this.txtReference.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular);
			this.txtReference.Bounds = new Rectangle(80, 32, 80, 20);
			this.txtReference.MaxLength = 12;
			this.txtReference.Text = "";
			// The reference is forced to upper case; Export also uses it as the default file name.
			this.txtReference.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Upper;
			this.txtReference.IsMandatory = true;
			this.txtReference.Caption = "Reference";
			// posMaxLatitude
			this.posMaxLatitude.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular);
			this.posMaxLatitude.Bounds = new Rectangle(80, 208, 130, 20);
			this.posMaxLatitude.IsMandatory = true;
			this.posMaxLatitude.ValidationDescription = "Max Latitude";
			// posMaxLongitude
			this.posMaxLongitude.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular);
			this.posMaxLongitude.Bounds = new Rectangle(80, 232, 130, 20);
			this.posMaxLongitude.IsMandatory = true;
			this.posMaxLongitude.ValidationDescription = "Max Longitude";
			// txtName
			this.txtName.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular);
			this.txtName.Bounds = new Rectangle(80, 56, 136, 20);
			this.txtName.MaxLength = 50;
			this.txtName.Text = "";
			this.txtName.IsMandatory = true;
			this.txtName.Caption = "Name";
			// posMinLatitude
			this.posMinLatitude.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular);
			this.posMinLatitude.Bounds = new Rectangle(80, 144, 130, 20);
			this.posMinLatitude.IsMandatory = true;
			this.posMinLatitude.ValidationDescription = "Min Latitude";
			// posMinLongitude
			this.posMinLongitude.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular);
			this.posMinLongitude.Bounds = new Rectangle(80, 168, 130, 20);
			this.posMinLongitude.IsMandatory = true;
			this.posMinLongitude.ValidationDescription = "Min Longitude";
			// cmdSelectPort
			this.cmdSelectPort.Bounds = new Rectangle(196, 80, 20, 20);
			this.cmdSelectPort.Style = ActionButtonStyle.Find;
			this.cmdSelectPort.Click += new EventHandler(this.cmdSelectPort_Click);

			// chartImage
			this.chartImage.Bounds = new Rectangle(0, 0, 240, 268);

			// setup toolbar
			this.tbrChart.Buttons.Add( new ToolBarButton() );
			// Each button is added and then reached through its ToolbarAction index, which only
			// matches while buttons are added in enum order.
			this.tbrChart.Buttons[(int)ToolbarAction.Find].ImageIndex = (int)ToolBarImage.Find;
			this.tbrChart.Buttons.Add( new ToolBarButton() );
			this.tbrChart.Buttons[(int)ToolbarAction.ViewDetail].ImageIndex = (int)ToolBarImage.Table;
			this.tbrChart.Buttons.Add( new ToolBarButton() );
			this.tbrChart.Buttons[(int)ToolbarAction.ViewImage].ImageIndex = (int)ToolBarImage.Chart;
			this.tbrChart.Buttons.Add( new ToolBarButton() );
			this.tbrChart.Buttons[(int)ToolbarAction.ViewDiamond].ImageIndex = (int)ToolBarImage.Diamond;
			this.tbrChart.Buttons.Add( new ToolBarButton() );
			this.tbrChart.Buttons[(int)ToolbarAction.New].ImageIndex = (int)ToolBarImage.New;
			this.tbrChart.Buttons.Add( new ToolBarButton() );
			this.tbrChart.Buttons[(int)ToolbarAction.Goto].ImageIndex = (int)ToolBarImage.Goto;
			this.tbrChart.Buttons.Add( new ToolBarButton() );
			this.tbrChart.Buttons[(int)ToolbarAction.Save].ImageIndex = (int)ToolBarImage.Save;
			this.tbrChart.Buttons.Add( new ToolBarButton() );
			this.tbrChart.Buttons[(int)ToolbarAction.Delete].ImageIndex = (int)ToolBarImage.Delete;
			this.tbrChart.Buttons.Add( new ToolBarButton() );
			this.tbrChart.Buttons[(int)ToolbarAction.ShowPoints].ImageIndex = (int)ToolBarImage.Points;
			this.tbrChart.Buttons[(int)ToolbarAction.ShowPoints].Style = ToolBarButtonStyle.DropDownButton;
			// The Points and Zoom drop-down menus belong to chartImage, so those choices are
			// handled there rather than in tbrChart_ButtonClick.
			this.tbrChart.Buttons[(int)ToolbarAction.ShowPoints].DropDownMenu = this.chartImage.PointsMenu;
			this.tbrChart.Buttons.Add( new ToolBarButton() );
			this.tbrChart.Buttons[(int)ToolbarAction.Zoom].ImageIndex = (int)ToolBarImage.Zoom;
			this.tbrChart.Buttons[(int)ToolbarAction.Zoom].Style = ToolBarButtonStyle.DropDownButton;
			this.tbrChart.Buttons[(int)ToolbarAction.Zoom].DropDownMenu = this.chartImage.ZoomMenu;
			// Removed again in Dispose, because the toolbar outlives this page.
			this.tbrChart.ButtonClick += new ToolBarButtonClickEventHandler(this.tbrChart_ButtonClick);
		}


		// event handlers
		#region event handlers
		private void pnlChart_Paint(object sender, PaintEventArgs e)
		{
			// draw a line above the title
			e.Graphics.DrawLine(new Pen(Color.Black), 0, 20, 240, 20);
		}

		/// <summary>
		/// Routes each click by the button's image index rather than by its position. New and
		/// Delete pick their target from whichever panel is visible, and SetView leaves at most one
		/// of them visible.
		/// </summary>
		private void tbrChart_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

			// Image indexes with no case here, such as Points and Zoom, only set and reset the
			// wait cursor, since their drop-down menus do their work.
			switch (e.Button.ImageIndex)
			{
				case (int)ToolBarImage.Table:
					SetView(ChartView.Detail);
					break;

				case (int)ToolBarImage.Chart:
					ShowImage();
					break;

				case (int)ToolBarImage.Diamond:
					ShowStreams();
					break;

				case (int)ToolBarImage.Find:
					// open chart selection
					Chart newChart = UI.SelectChart();
					// A null result leaves the current chart and view as they are.
					if (newChart != null)
					{
						// Reloading by id also clears the stream list and returns to the detail
						// view.
						Display(newChart.Id);
					}
					break;

				case (int)ToolBarImage.Goto:
					// goto selected stream
					if (lvwStreams.SelectedIndices.Count == 0)
					{
						MessageBox.Show("A tidal stream must be selected.", Brarira.Framework.Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
						break;
					}

					//get tidal diamond id
					ListViewItem item = lvwStreams.Items[lvwStreams.SelectedIndices[0]];
					// The last subitem is the hidden Id column, e.g. subitems "Diamond A", "50 N 1
					// W", "17" give diamond 17.
					ShowStreamDetail(int.Parse(item.SubItems[item.SubItems.Count - 1].Text));
					break;

				case (int)ToolBarImage.New:
					// clear chart details
					if (this.pnlChartDetail.Visible == true)
					{
						// An id of -1 loads a blank chart; SetView then hides Image, Streams and
						// Delete because the id is not above 0.
						Display( -1);
					}
					// clear stream details
					if (this.pnlStreams.Visible == true)
					{
						// -1 opens the stream dialog for a new diamond, seeded with the chart's
						// standard port.
						ShowStreamDetail(-1);
					}
					break;

				case (int)ToolBarImage.Save:
					// save chart
					if (this.pnlChartDetail.Visible == true)
					{
						// Save is reachable only in the detail view; SetView hides the button in
						// the other two.
						SaveChart();
					}
					break;

				case (int)ToolBarImage.Delete:
					// delete chart
					if (this.pnlChartDetail.Visible == true)
					{
						DeleteChart();
					}
					// delete stream
					if (this.pnlStreams.Visible == true)
					{
						DeleteStream();
					}
					break;
			}

			// Restored after every case; SaveChart, DeleteChart and DeleteStream also reset it on
			// their own early returns.
			System.Windows.Forms.Cursor.Current = Cursors.Default;
		}

		private void lvwStreams_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Goto and Delete both act on the selected row, so they are offered only while a row
			// is selected.
			this.tbrChart.Buttons[(int)ToolbarAction.Goto].Visible = (lvwStreams.SelectedIndices.Count != 0);
			this.tbrChart.Buttons[(int)ToolbarAction.Delete].Visible = (lvwStreams.SelectedIndices.Count != 0);
		}

		private void cmdSelectPort_Click(object sender, System.EventArgs e)
		{
			// open port selection
			Port port = UI.SelectPort(false);
			if (port != null)
			{
				// The port id is written to the chart straight away, before any save, and
				// SaveChart rejects an id of 0 or less.
				_chart.StandardPortId = port.Id;
				this.txtPort.Text = port.Name;
			}
		}

		/// <summary>
		/// Clearing the list makes ShowStreams reload the diamonds from the chart instead of
		/// keeping stale rows.
		/// </summary>
		private void streamDetail_Saved(object sender, EventArgs e)
		{
			// refresh chart details
			this.lvwStreams.Items.Clear();
			ShowStreams();
		}

		/// <summary>
		/// Also called directly by DeleteStream, with null arguments, to refresh the list after a
		/// deletion.
		/// </summary>
		private void streamDetail_Deleted(object sender, EventArgs e)
		{
			// reset chart details to default
			this.lvwStreams.Items.Clear();
			ShowStreams();
		}
		#endregion


		// methods
		public void Display(int chartId)
		{
			//instantiate chart
			try
			{
				// If loading fails, the message is shown and the method returns, leaving the
				// previous chart and all fields unchanged.
				_chart = new Chart(chartId);
			}
			catch (ApplicationException ex)
			{
				MessageBox.Show(ex.Message, Brarira.Framework.Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				return;
			}

			// The fields are filled only once the chart has loaded.
			this.txtReference.Text = _chart.Reference;
			this.txtName.Text = _chart.Name;
			this.txtPort.Text = _chart.StandardPort.Name;
			// The chart's integer scale is widened to double for the numeric text box; SaveChart
			// casts it back.
			this.txtScale.NumericValue = (double)_chart.Scale;
			this.posMinLatitude.Value = _chart.MinimumPosition.Latitude;
			this.posMinLongitude.Value = _chart.MinimumPosition.Longitude;
			this.posMaxLatitude.Value = _chart.MaximumPosition.Latitude;
			this.posMaxLongitude.Value = _chart.MaximumPosition.Longitude;

			// Emptied so that the next ShowStreams loads the diamonds of the newly displayed
			// chart.
			this.lvwStreams.Items.Clear();

			SetView(ChartView.Detail);
		}

		public void Export()
		{
			// An id of -1 marks a chart that is new and not yet saved, which has nothing to
			// export.
			if (_chart.Id == -1)
			{
				MessageBox.Show("A chart must be selected in order to export.", Brarira.Framework.Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				return;
			}

			SaveFileDialog dialog = new SaveFileDialog();
			dialog.InitialDirectory = Brarira.Framework.Application.Location;
			// The default name is the chart reference plus .xml, e.g. reference ABC123 gives
			// ABC123.xml.
			dialog.FileName = _chart.Reference + ".xml";
			dialog.Filter = "XML files (*.xml)|*.xml|All files (*.*)|*.*";
			dialog.FilterIndex = 1;
			if (dialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}

			// do export
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			// Any exception type is caught here, and the cursor is reset after both success and
			// failure.
			try
			{
				_chart.Export(dialog.FileName);
				MessageBox.Show("The export completed successfully.", Brarira.Framework.Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
			}
			catch (Exception ex)
			{
				MessageBox.Show("The following error occurred trying to export:\n" + ex.Message, Brarira.Framework.Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
			}
			System.Windows.Forms.Cursor.Current = Cursors.Default;
		}

		public void Import()
		{
			// do import
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			try
			{
				// Import runs through the application's data access, not through the current
				// chart, so the displayed chart is not reloaded afterwards.
				Brarira.Framework.Application.DataAccess.Import();
				MessageBox.Show("The import completed successfully.", Brarira.Framework.Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
			}
			catch (Exception ex)
			{
				MessageBox.Show("The following error occurred trying to import:\n" + ex.Message, Brarira.Framework.Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
			}
			System.Windows.Forms.Cursor.Current = Cursors.Default;
		}


		// private methods
		private void SetView(ChartView view)
		{
			// Each case sets all ten buttons and all three surfaces, so the result does not depend
			// on the previous view.
			switch (view)
			{
				case ChartView.Detail:
					tbrChart.Buttons[(int)ToolbarAction.ViewDetail].Visible = false;
					// Only a chart with an id above 0 offers image, streams and delete; a blank
					// chart loaded with -1 shows none of them.
					tbrChart.Buttons[(int)ToolbarAction.ViewImage].Visible = _chart.Id > 0 ? true : false;
					tbrChart.Buttons[(int)ToolbarAction.ViewDiamond].Visible = _chart.Id > 0 ? true : false;
					tbrChart.Buttons[(int)ToolbarAction.Find].Visible = true;
					tbrChart.Buttons[(int)ToolbarAction.Goto].Visible = false;
					tbrChart.Buttons[(int)ToolbarAction.New].Visible = true;
					tbrChart.Buttons[(int)ToolbarAction.Save].Visible = true;
					tbrChart.Buttons[(int)ToolbarAction.Delete].Visible = _chart.Id > 0 ? true : false;
					tbrChart.Buttons[(int)ToolbarAction.ShowPoints].Visible = false;
					tbrChart.Buttons[(int)ToolbarAction.Zoom].Visible = false;
					pnlChartDetail.Visible = true;
					chartImage.Visible = false;
					pnlStreams.Visible = false;
					break;

				case ChartView.Image:
					tbrChart.Buttons[(int)ToolbarAction.ViewDetail].Visible = true;
					tbrChart.Buttons[(int)ToolbarAction.ViewImage].Visible = false;
					tbrChart.Buttons[(int)ToolbarAction.ViewDiamond].Visible = true;
					tbrChart.Buttons[(int)ToolbarAction.Find].Visible = true;
					tbrChart.Buttons[(int)ToolbarAction.Goto].Visible = false;
					tbrChart.Buttons[(int)ToolbarAction.New].Visible = false;
					tbrChart.Buttons[(int)ToolbarAction.Save].Visible = false;
					tbrChart.Buttons[(int)ToolbarAction.Delete].Visible = false;
					tbrChart.Buttons[(int)ToolbarAction.ShowPoints].Visible = true;
					tbrChart.Buttons[(int)ToolbarAction.Zoom].Visible = true;
					pnlChartDetail.Visible = false;
					chartImage.Visible = true;
					pnlStreams.Visible = false;
					break;

				case ChartView.Streams:
					// The header is built from the current text box contents, so unsaved edits to
					// reference or name appear here.
					this.lblChartReference.Text = this.txtReference.Text + " - " + this.txtName.Text;

					tbrChart.Buttons[(int)ToolbarAction.ViewDetail].Visible = true;
					tbrChart.Buttons[(int)ToolbarAction.ViewImage].Visible = true;
					tbrChart.Buttons[(int)ToolbarAction.ViewDiamond].Visible = false;
					tbrChart.Buttons[(int)ToolbarAction.Find].Visible = true;
					// Goto and Delete follow any selection kept from before, matching
					// lvwStreams_SelectedIndexChanged.
					tbrChart.Buttons[(int)ToolbarAction.Goto].Visible = (lvwStreams.SelectedIndices.Count != 0);
					tbrChart.Buttons[(int)ToolbarAction.New].Visible = true;
					tbrChart.Buttons[(int)ToolbarAction.Save].Visible = false;
					tbrChart.Buttons[(int)ToolbarAction.Delete].Visible = (lvwStreams.SelectedIndices.Count != 0);
					tbrChart.Buttons[(int)ToolbarAction.ShowPoints].Visible = false;
					tbrChart.Buttons[(int)ToolbarAction.Zoom].Visible = false;
					pnlChartDetail.Visible = false;
					chartImage.Visible = false;
					pnlStreams.Visible = true;
					break;
			}
		}

		private void ShowImage()
		{
			try
			{
				// Assigning the chart may throw ApplicationException; in that case the view stays
				// as it was.
				this.chartImage.Chart = _chart;
			}
			catch (ApplicationException ex)
			{
				MessageBox.Show(ex.Message, Brarira.Framework.Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				return;
			}

			SetView(ChartView.Image);
		}

		private void ShowStreams()
		{
			// The list is filled only when empty, so moving between views keeps the loaded rows
			// until Display or a stream save or delete clears them.
			if (lvwStreams.Items.Count == 0)
			{
				lvwStreams.BeginUpdate();
				// Reloaded from the chart before listing, so diamonds changed through the stream
				// dialog are included.
				_chart.RefreshTidalDiamonds();
				foreach (TidalDiamond td in _chart.TidalDiamonds)
				{
					string[] values = new string[3];
					values[0] = td.Description;
					values[1] = td.Position.ToString();
					// The id goes into the hidden third column, from which Goto and DeleteStream
					// parse it.
					values[2] = td.Id.ToString();
					ListViewItem itm = new ListViewItem(values);
					lvwStreams.Items.Add(itm);
				}
				lvwStreams.EndUpdate();
			}

			SetView(ChartView.Streams);
		}

		private void ShowStreamDetail(int tidalDiamondId)
		{
			// create StreamDetail instance if necessary
			if (_streamDetail == null)
			{
				_streamDetail = new StreamDetail();
				_streamDetail.Saved += new EventHandler(streamDetail_Saved);
				_streamDetail.Deleted += new EventHandler(streamDetail_Deleted);
			}

			// set up for a new stream
			if (tidalDiamondId == -1)
			{
				// A new diamond needs a port, and it takes the chart's standard port.
				_streamDetail.ShowDialog(tidalDiamondId, new Port(_chart.StandardPortId));
				return;
			}

			// show selected stream
			_streamDetail.ShowDialog(tidalDiamondId);
		}

		private void SaveChart()
		{
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

			// validate
			try
			{
				// Validation runs in this order and stops at the first control that throws
				// ValidationException, so that control's message is the one shown.
				txtReference.Validate();
				txtName.Validate();
				posMinLatitude.Validate();
				posMinLongitude.Validate();
				posMaxLatitude.Validate();
				posMaxLongitude.Validate();
				txtScale.Validate();

				// The port check raises no exception, so it restores the cursor and returns
				// itself.
				if (_chart.StandardPortId <= 0)
				{
					System.Windows.Forms.Cursor.Current = Cursors.Default;
					MessageBox.Show("Standard port must be selected.", Brarira.Framework.Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
					return;
				}
			}
			catch (ValidationException ex)
			{
				System.Windows.Forms.Cursor.Current = Cursors.Default;
				MessageBox.Show(ex.Message, Brarira.Framework.Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				return;
			}

			// save referential data
			_chart.Reference = this.txtReference.Text;
			_chart.Name = this.txtName.Text;
			_chart.MinimumPosition = new Ixrinex.Gps.Position(this.posMinLatitude.Value, this.posMinLongitude.Value);
			_chart.MaximumPosition = new Ixrinex.Gps.Position(this.posMaxLatitude.Value, this.posMaxLongitude.Value);
			_chart.Scale = (int)this.txtScale.NumericValue;

			// save chart
			try
			{
				_chart.Save();
			}
			catch (ApplicationException ex)
			{
				System.Windows.Forms.Cursor.Current = Cursors.Default;
				MessageBox.Show(ex.Message, Brarira.Framework.Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				return;
			}

			// update controls
			tbrChart.Buttons[(int)ToolbarAction.ViewImage].Visible = true;
			tbrChart.Buttons[(int)ToolbarAction.ViewDiamond].Visible = true;
			tbrChart.Buttons[(int)ToolbarAction.Delete].Visible = true;

			// reset input panel
			Parent.InputPanel.Enabled = false;

			System.Windows.Forms.Cursor.Current = Cursors.Default;
		}

		private void DeleteChart()
		{
			// confirm
			if (MessageBox.Show("Are you sure you want to delete this chart?",
				Brarira.Framework.Application.Title, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
			{
				// Cancel is the default button, so pressing Enter does not delete.
				return;
			}

			// delete chart
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			try
			{
				// After a successful delete, Display(-1) replaces the form with a blank chart.
				_chart.Delete();
			}
			catch (ApplicationException ex)
			{
				System.Windows.Forms.Cursor.Current = Cursors.Default;
				MessageBox.Show(ex.Message, Brarira.Framework.Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				return;
			}

			// update display
			Display( -1);
			System.Windows.Forms.Cursor.Current = Cursors.Default;
		}

		private void DeleteStream()
		{
			//get selected diamond
			if (lvwStreams.SelectedIndices.Count == 0)
			{
				// Checked here as well as through button visibility, so the method never indexes
				// an empty selection.
				MessageBox.Show("A tidal stream must be selected.", Brarira.Framework.Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				return;
			}

			// confirm
			if (MessageBox.Show("Are you sure you want to delete this tidal diamond and all associated streams?", Brarira.Framework.Application.Title, MessageBoxButtons.OKCancel,
				MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
			{
				return;
			}

			// delete diamond
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			ListViewItem item = lvwStreams.Items[lvwStreams.SelectedIndices[0]];
			// A fresh TidalDiamond is built from the hidden id column rather than taken from the
			// chart's collection.
			TidalDiamond td = new TidalDiamond(int.Parse(item.SubItems[item.SubItems.Count-1].Text));
			try
			{
				// On success the list is cleared and reloaded through streamDetail_Deleted, as if
				// the stream dialog had deleted the diamond.
				td.Delete();
			}
			catch (ApplicationException ex)
			{
				System.Windows.Forms.Cursor.Current = Cursors.Default;
				MessageBox.Show(ex.Message, Brarira.Framework.Application.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				return;
			}

			// update chart details
			streamDetail_Deleted(this, null);
			System.Windows.Forms.Cursor.Current = Cursors.Default;
		}
	}
}
