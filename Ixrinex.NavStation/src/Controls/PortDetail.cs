/*
 * Shows one port record and its tidal harmonic constants, and lets the user find, create, save or
 * delete it. The caller supplies a toolbar. The page adds five buttons to it and sends each click
 * to Find, New, Save, Delete or Tide according to the button's image index. Display loads a Port
 * by id into the fields; New uses -1. Loading a port chains two combo handlers: the sea area
 * refills the region list, and the tidal data type switches the harmonic fields on or off. Save
 * validates the fields and copies them back into the shared _port and its harmonics before calling
 * Port.Save. Save, Delete and Tide all act on _port, so Display must have run before any of them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Brarira.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using Brarira.Framework;
using Ixrinex.NavStation;
using Ixrinex.Gps;

namespace Ixrinex.NavStation.Controls
{
	/// <summary>
	/// Interface for adding or editing a port.
	/// </summary>
	public class PortDetail : Brarira.Framework.Forms.PageControl
	{
		// Page data
		private Port		_port;									// Port to work on
		
		// Events
		public event EventHandler ShowTide;							// Occurs when user wants to view tide
		
		// Controls
		private System.Windows.Forms.ToolBar	tbrPort;
		/// <summary>
		/// Labels and the standard port check box are created by the designer method; the input
		/// fields further down are built by hand in InitializeNonDesigner.
		/// </summary>
		private System.Windows.Forms.Label		lblStdPort;
		private System.Windows.Forms.CheckBox	chkStandardPort;
		private System.Windows.Forms.Label		lblDataType;
		private System.Windows.Forms.Label		lblComments;
		private System.Windows.Forms.Label		lblHarmonicSource;
		private System.Windows.Forms.Label		lblTimeZoneHelp;
		private System.Windows.Forms.Label		lblSeaArea;
		private System.Windows.Forms.Label		lblLongitude;
		private System.Windows.Forms.Label		lblLatitude;
		private System.Windows.Forms.Label		lblSW6;
		private System.Windows.Forms.Label		lblSW4;
		private System.Windows.Forms.Label		lblO1;
		private System.Windows.Forms.Label		lblK1;
		private System.Windows.Forms.Label		lblS2;
		private System.Windows.Forms.Label		lblM2;
		private System.Windows.Forms.Label		lblMeanLevel;
		private System.Windows.Forms.Label		lblUnits;
		private System.Windows.Forms.Label		lblTimeZone;
		private System.Windows.Forms.Label		lblPort;
		private System.Windows.Forms.Label		lblRegion;
		private System.Windows.Forms.Label		lblHarmonic;
		private System.Windows.Forms.Label		lblSW;
		private System.Windows.Forms.Label		lblInstructions;
		/// <summary>
		/// These fields hold the framework controls created in InitializeNonDesigner, which carry
		/// the IsMandatory, Caption, Validate and NumericValue members that Display and Save rely
		/// on.
		/// </summary>
		private ComboBox						cboTidalDataType;
		private TextBox							txtComments;
		private ComboBox						cboTidalDataSource;
		private TextBox							txtTimeZone;
		private ComboBox						cboSeaArea;
		/// <summary>
		/// Each Position control is built for one coordinate. Save reads both values to build the
		/// port's Gps position and uses the longitude in the time zone sign check.
		/// </summary>
		private Position						posLongitude;
		private Position						posLatitude;
		private TextBox							txtSW6Phase;
		private TextBox							txtSW6Amplitude;
		private TextBox							txtSW4Phase;
		private TextBox							txtSW4Amplitude;
		private TextBox							txtO1Phase;
		private TextBox							txtO1Amplitude;
		private TextBox							txtK1Phase;
		private TextBox							txtK1Amplitude;
		private TextBox							txtS2Phase;
		private TextBox							txtS2Amplitude;
		private TextBox							txtM2Phase;
		private TextBox							txtM2Amplitude;
		private TextBox							txtMeanLevel;
		private ComboBox						cboUnits;
		private TextBox							txtName;
		/// <summary>
		/// The region list is not filled in the constructor. It is loaded each time the sea area
		/// changes, so it always holds only the regions of the selected sea area.
		/// </summary>
		private ComboBox						cboRegion;
		
		
		/// <summary>
		/// The toolbar must be stored before InitializeNonDesigner runs, because that method adds
		/// the page's buttons to it and subscribes to its ButtonClick event.
		/// </summary>
		public PortDetail(System.Windows.Forms.ToolBar tbrPort)
		{
			// Save toolbar for later manipulation
			this.tbrPort = tbrPort;

			// Required for Windows.Forms Class Composition Designer support
			InitializeComponent();
			// InitializeNonDesigner creates the combo boxes, so the Load calls below must come
			// after it or they would run on null fields.
			InitializeNonDesigner();

			// Populate comboboxes
			cboSeaArea.Load(Application.DataAccess.ExecuteSQLReader("SELECT * FROM SeaArea ORDER BY SortOrder"), "Id", "Name");				
			// The tidal data type row with Id 2 is left out of the query, so it can never be
			// picked on this page.
			cboTidalDataType.Load(Application.DataAccess.ExecuteSQLReader("SELECT * FROM TidalDataType WHERE Id <> 2 ORDER BY Id"), "Id", "Description");				
			cboTidalDataSource.Load(Application.DataAccess.ExecuteSQLReader("SELECT * FROM TidalDataSource ORDER BY Id"), "Id", "Description");
			// Clearing first keeps the units list at exactly the two entries added below.
			cboUnits.Items.Clear();
			// The units values are the letters 'm' and 'f'. Save stores the selected letter on the
			// port as a string.
			cboUnits.Items.Add(new ComboItem('m', "metres"));
			cboUnits.Items.Add(new ComboItem('f', "feet"));
		}

		protected override void Dispose( bool disposing )
		{
			// The toolbar is the caller's and outlives this page: its buttons and handler go with it.
			tbrPort.ButtonClick -= new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tbrPort_ButtonClick);
			// Clear removes every button on the toolbar, including any the caller added, not only
			// the five this page created.
			tbrPort.Buttons.Clear();
			base.Dispose( disposing );
		}

		#region Forms Designer Code

		/// <summary>
		/// Designer-generated. It creates and places only the labels and the check box, sets the
		/// client area to 230 by 535, and hooks the Paint handler that draws the heading rule.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblStdPort = new System.Windows.Forms.Label();
			this.chkStandardPort = new System.Windows.Forms.CheckBox();
			this.lblDataType = new System.Windows.Forms.Label();
			this.lblComments = new System.Windows.Forms.Label();
			this.lblHarmonicSource = new System.Windows.Forms.Label();
			this.lblTimeZoneHelp = new System.Windows.Forms.Label();
			this.lblSeaArea = new System.Windows.Forms.Label();
			this.lblLongitude = new System.Windows.Forms.Label();
			this.lblLatitude = new System.Windows.Forms.Label();
			this.lblSW6 = new System.Windows.Forms.Label();
			this.lblSW4 = new System.Windows.Forms.Label();
			this.lblO1 = new System.Windows.Forms.Label();
			this.lblK1 = new System.Windows.Forms.Label();
			this.lblS2 = new System.Windows.Forms.Label();
			this.lblM2 = new System.Windows.Forms.Label();
			this.lblMeanLevel = new System.Windows.Forms.Label();
			this.lblUnits = new System.Windows.Forms.Label();
			this.lblTimeZone = new System.Windows.Forms.Label();
			this.lblPort = new System.Windows.Forms.Label();
			this.lblRegion = new System.Windows.Forms.Label();
			this.lblHarmonic = new System.Windows.Forms.Label();
			this.lblSW = new System.Windows.Forms.Label();
			this.lblInstructions = new System.Windows.Forms.Label();
			// 
			// lblStdPort
			// 
			this.lblStdPort.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblStdPort.Location = new System.Drawing.Point(4, 312);
			this.lblStdPort.Size = new System.Drawing.Size(64, 20);
			this.lblStdPort.Text = "Std. Port:";
			// 
			// chkStandardPort
			// 
			this.chkStandardPort.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.chkStandardPort.Location = new System.Drawing.Point(80, 312);
			this.chkStandardPort.Size = new System.Drawing.Size(16, 20);
			// 
			// lblDataType
			// 
			this.lblDataType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblDataType.Location = new System.Drawing.Point(4, 264);
			this.lblDataType.Size = new System.Drawing.Size(64, 20);
			this.lblDataType.Text = "Data Type:";
			// 
			// lblComments
			// 
			this.lblComments.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblComments.Location = new System.Drawing.Point(4, 200);
			this.lblComments.Size = new System.Drawing.Size(64, 20);
			this.lblComments.Text = "Comments:";
			// 
			// lblHarmonicSource
			// 
			this.lblHarmonicSource.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblHarmonicSource.Location = new System.Drawing.Point(4, 288);
			this.lblHarmonicSource.Size = new System.Drawing.Size(64, 20);
			this.lblHarmonicSource.Text = "Source:";
			// 
			// lblTimeZoneHelp
			// 
			this.lblTimeZoneHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular);
			this.lblTimeZoneHelp.Location = new System.Drawing.Point(124, 104);
			this.lblTimeZoneHelp.Size = new System.Drawing.Size(41, 20);
			this.lblTimeZoneHelp.Text = "- for E      + for W";
			// 
			// lblSeaArea
			// 
			this.lblSeaArea.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblSeaArea.Location = new System.Drawing.Point(4, 56);
			this.lblSeaArea.Size = new System.Drawing.Size(64, 20);
			this.lblSeaArea.Text = "Area:";
			// 
			// lblLongitude
			// 
			this.lblLongitude.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblLongitude.Location = new System.Drawing.Point(4, 152);
			this.lblLongitude.Size = new System.Drawing.Size(64, 20);
			this.lblLongitude.Text = "Longitude:";
			// 
			// lblLatitude
			// 
			this.lblLatitude.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblLatitude.Location = new System.Drawing.Point(4, 128);
			this.lblLatitude.Size = new System.Drawing.Size(64, 20);
			this.lblLatitude.Text = "Latitude:";
			// 
			// lblSW6
			// 
			this.lblSW6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblSW6.Location = new System.Drawing.Point(4, 512);
			this.lblSW6.Size = new System.Drawing.Size(64, 20);
			this.lblSW6.Text = "1/6";
			// 
			// lblSW4
			// 
			this.lblSW4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblSW4.Location = new System.Drawing.Point(4, 488);
			this.lblSW4.Size = new System.Drawing.Size(64, 20);
			this.lblSW4.Text = "1/4";
			// 
			// lblO1
			// 
			this.lblO1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblO1.Location = new System.Drawing.Point(4, 448);
			this.lblO1.Size = new System.Drawing.Size(64, 20);
			this.lblO1.Text = "O1";
			// 
			// lblK1
			// 
			this.lblK1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblK1.Location = new System.Drawing.Point(4, 424);
			this.lblK1.Size = new System.Drawing.Size(64, 20);
			this.lblK1.Text = "K1";
			// 
			// lblS2
			// 
			this.lblS2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblS2.Location = new System.Drawing.Point(4, 400);
			this.lblS2.Size = new System.Drawing.Size(64, 20);
			this.lblS2.Text = "S2";
			// 
			// lblM2
			// 
			this.lblM2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblM2.Location = new System.Drawing.Point(4, 376);
			this.lblM2.Size = new System.Drawing.Size(64, 20);
			this.lblM2.Text = "M2";
			// 
			// lblMeanLevel
			// 
			this.lblMeanLevel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblMeanLevel.Location = new System.Drawing.Point(4, 336);
			this.lblMeanLevel.Size = new System.Drawing.Size(64, 20);
			this.lblMeanLevel.Text = "Mean level:";
			// 
			// lblUnits
			// 
			this.lblUnits.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblUnits.Location = new System.Drawing.Point(4, 176);
			this.lblUnits.Size = new System.Drawing.Size(64, 20);
			this.lblUnits.Text = "Units:";
			// 
			// lblTimeZone
			// 
			this.lblTimeZone.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblTimeZone.Location = new System.Drawing.Point(4, 104);
			this.lblTimeZone.Size = new System.Drawing.Size(64, 20);
			this.lblTimeZone.Text = "Time Zone:";
			// 
			// lblPort
			// 
			this.lblPort.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblPort.Location = new System.Drawing.Point(4, 32);
			this.lblPort.Size = new System.Drawing.Size(64, 20);
			this.lblPort.Text = "Name:";
			// 
			// lblRegion
			// 
			this.lblRegion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.lblRegion.Location = new System.Drawing.Point(4, 80);
			this.lblRegion.Size = new System.Drawing.Size(64, 20);
			this.lblRegion.Text = "Region:";
			// 
			// lblHarmonic
			// 
			this.lblHarmonic.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.lblHarmonic.ForeColor = System.Drawing.Color.Navy;
			this.lblHarmonic.Location = new System.Drawing.Point(4, 360);
			this.lblHarmonic.Size = new System.Drawing.Size(216, 16);
			this.lblHarmonic.Text = "Harmonic            Phase          Amplitude";
			// 
			// lblSW
			// 
			this.lblSW.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.lblSW.ForeColor = System.Drawing.Color.Navy;
			this.lblSW.Location = new System.Drawing.Point(4, 472);
			this.lblSW.Size = new System.Drawing.Size(216, 16);
			this.lblSW.Text = "SW Corr'ctn         Phase         Amplitude";
			// 
			// lblInstructions
			// 
			this.lblInstructions.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.lblInstructions.ForeColor = System.Drawing.Color.Navy;
			this.lblInstructions.Location = new System.Drawing.Point(4, 4);
			this.lblInstructions.Size = new System.Drawing.Size(201, 16);
			this.lblInstructions.Text = "Port details";
			// 
			// PortDetails
			// 
			this.ClientSize = new System.Drawing.Size(230, 535);
			this.Controls.Add(this.lblStdPort);
			this.Controls.Add(this.chkStandardPort);
			this.Controls.Add(this.lblDataType);
			this.Controls.Add(this.lblComments);
			this.Controls.Add(this.lblHarmonicSource);
			this.Controls.Add(this.lblTimeZoneHelp);
			this.Controls.Add(this.lblSeaArea);
			this.Controls.Add(this.lblLongitude);
			this.Controls.Add(this.lblLatitude);
			this.Controls.Add(this.lblSW6);
			this.Controls.Add(this.lblSW4);
			this.Controls.Add(this.lblO1);
			this.Controls.Add(this.lblK1);
			this.Controls.Add(this.lblS2);
			this.Controls.Add(this.lblM2);
			this.Controls.Add(this.lblMeanLevel);
			this.Controls.Add(this.lblUnits);
			this.Controls.Add(this.lblTimeZone);
			this.Controls.Add(this.lblPort);
			this.Controls.Add(this.lblRegion);
			this.Controls.Add(this.lblHarmonic);
			this.Controls.Add(this.lblSW);
			this.Controls.Add(this.lblInstructions);
			this.Text = "PortDetail";
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.PortDetails_Paint);

		}
		/// <summary>
		/// Builds the framework input controls by hand, parenting each to the page and setting its
		/// bounds, input limits, mandatory flag and caption. It then appends the toolbar buttons.
		/// Each button is addressed by its ToolbarAction position right after it is added, so this
		/// relies on the toolbar being empty when the method starts.
		/// </summary>
		private void InitializeNonDesigner()
		{
			this.txtName = new Brarira.Windows.Forms.TextBox();
			this.txtTimeZone = new Brarira.Windows.Forms.TextBox();
			this.txtComments = new Brarira.Windows.Forms.TextBox();
			this.txtSW6Phase = new Brarira.Windows.Forms.TextBox();
			this.txtSW6Amplitude = new Brarira.Windows.Forms.TextBox();
			this.txtSW4Phase = new Brarira.Windows.Forms.TextBox();
			this.txtSW4Amplitude = new Brarira.Windows.Forms.TextBox();
			this.txtO1Phase = new Brarira.Windows.Forms.TextBox();
			this.txtO1Amplitude = new Brarira.Windows.Forms.TextBox();
			this.txtK1Phase = new Brarira.Windows.Forms.TextBox();
			this.txtK1Amplitude = new Brarira.Windows.Forms.TextBox();
			this.txtS2Phase = new Brarira.Windows.Forms.TextBox();
			this.txtS2Amplitude = new Brarira.Windows.Forms.TextBox();
			this.txtM2Phase = new Brarira.Windows.Forms.TextBox();
			this.txtM2Amplitude = new Brarira.Windows.Forms.TextBox();
			this.txtMeanLevel = new Brarira.Windows.Forms.TextBox();
			this.cboSeaArea = new Brarira.Windows.Forms.ComboBox();
			this.cboRegion = new Brarira.Windows.Forms.ComboBox();
			this.cboUnits = new Brarira.Windows.Forms.ComboBox();
			this.cboTidalDataType = new Brarira.Windows.Forms.ComboBox();
			this.cboTidalDataSource = new Brarira.Windows.Forms.ComboBox();
			// The PositionComponent argument fixes which coordinate each control edits; the two
			// are otherwise configured alike.
			this.posLatitude = new Position(PositionComponent.Latitude);
			this.posLongitude = new Position(PositionComponent.Longitude);

			// Parent the controls that need manual placement
			this.txtName.Parent = this;
			this.txtTimeZone.Parent = this;
			this.txtComments.Parent = this;
			this.txtSW6Phase.Parent = this;
			this.txtSW6Amplitude.Parent = this;
			this.txtSW4Phase.Parent = this;
			this.txtSW4Amplitude.Parent = this;
			this.txtO1Phase.Parent = this;
			this.txtO1Amplitude.Parent = this;
			this.txtK1Phase.Parent = this;
			this.txtK1Amplitude.Parent = this;
			this.txtS2Phase.Parent = this;
			this.txtS2Amplitude.Parent = this;
			this.txtM2Phase.Parent = this;
			this.txtM2Amplitude.Parent = this;
			this.txtMeanLevel.Parent = this;
			this.cboSeaArea.Parent = this;
			this.cboRegion.Parent = this;
			this.cboUnits.Parent = this;
			this.cboTidalDataType.Parent = this;
			this.cboTidalDataSource.Parent = this;
			this.posLatitude.Parent = this;
			this.posLongitude.Parent = this;

			// 		 
			// txtName
			// 
			this.txtName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			// Every field sits at x 80, to the right of the 64-pixel-wide labels, and shares its
			// label's y value, here 32.
			this.txtName.Bounds = new System.Drawing.Rectangle(80, 32, 136, 20);
			this.txtName.MaxLength = 50;
			this.txtName.Text = "";
			
			// A mandatory name makes txtName.Validate in Save throw when the box is empty. Caption
			// is the field name handed to the validation framework.
			this.txtName.IsMandatory = true;
			this.txtName.Caption = "Name";
			// 
			// txtTimeZone
			// 
			this.txtTimeZone.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtTimeZone.Bounds = new System.Drawing.Rectangle(80, 104, 40, 20);
			// Five characters is enough for the widest value in range with one decimal, such as
			// "-12.5".
			this.txtTimeZone.MaxLength = 5;
			this.txtTimeZone.Text = "";
			
			this.txtTimeZone.IsMandatory = true;
			// Numeric style with one decimal place allows fractional zones such as 5.5. The label
			// beside the box gives the sign convention: minus for east, plus for west.
			this.txtTimeZone.Style = TextBoxStyle.Numeric;
			this.txtTimeZone.DecimalPlaces = 1;
			this.txtTimeZone.MinNumericValue = -13;
			this.txtTimeZone.MaxNumericValue = 13;
			this.txtTimeZone.Caption = "Time zone";
			// 
			// txtComments
			// 
			this.txtComments.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtComments.Bounds = new System.Drawing.Rectangle(80, 200, 136, 60);
			this.txtComments.MaxLength = 0;
			// Multiline with a vertical scroll bar lets free-form comments run past the
			// 60-pixel-high box.
			this.txtComments.Multiline = true;
			this.txtComments.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtComments.Text = "";
			this.txtComments.Caption = "Comments";
			// 
			// txtSW6Phase
			// 
			this.txtSW6Phase.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtSW6Phase.Bounds = new System.Drawing.Rectangle(80, 512, 64, 20);
			// Phases are whole degrees from 0 to 359, so three characters and no decimal places
			// cover every allowed value.
			this.txtSW6Phase.MaxLength = 3;
			this.txtSW6Phase.Text = "";
			
			this.txtSW6Phase.Style = TextBoxStyle.Numeric;
			this.txtSW6Phase.DecimalPlaces = 0;
			this.txtSW6Phase.MinNumericValue = 0;
			this.txtSW6Phase.MaxNumericValue = 359;
			this.txtSW6Phase.Caption = "Shallow water 1/6 phase";
			// 
			// txtSW6Amplitude
			// 
			this.txtSW6Amplitude.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtSW6Amplitude.Bounds = new System.Drawing.Rectangle(152, 512, 64, 20);
			this.txtSW6Amplitude.MaxLength = 5;
			this.txtSW6Amplitude.Text = "";
			
			this.txtSW6Amplitude.Style = TextBoxStyle.Numeric;
			// Shallow water amplitudes take three decimals, matching the "n3" format Display
			// writes. Five characters fit the largest value, "9.999".
			this.txtSW6Amplitude.DecimalPlaces = 3;
			this.txtSW6Amplitude.MinNumericValue = 0;
			this.txtSW6Amplitude.MaxNumericValue = 9.999;
			this.txtSW6Amplitude.Caption = "Shallow water 1/6 amplitude";
			// 
			// txtSW4Phase
			// 
			this.txtSW4Phase.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtSW4Phase.Bounds = new System.Drawing.Rectangle(80, 488, 64, 20);
			this.txtSW4Phase.MaxLength = 3;
			this.txtSW4Phase.Text = "";
			
			this.txtSW4Phase.Style = TextBoxStyle.Numeric;
			this.txtSW4Phase.DecimalPlaces = 0;
			this.txtSW4Phase.MinNumericValue = 0;
			this.txtSW4Phase.MaxNumericValue = 359;
			this.txtSW4Phase.Caption = "Shallow water 1/4 phase";
			// 
			// txtSW4Amplitude
			// 
			this.txtSW4Amplitude.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtSW4Amplitude.Bounds = new System.Drawing.Rectangle(152, 488, 64, 20);
			this.txtSW4Amplitude.MaxLength = 5;
			this.txtSW4Amplitude.Text = "";
			
			this.txtSW4Amplitude.Style = TextBoxStyle.Numeric;
			// Same limits as the 1/6 correction: three decimals, range 0 to 9.999, five
			// characters.
			this.txtSW4Amplitude.DecimalPlaces = 3;
			this.txtSW4Amplitude.MinNumericValue = 0;
			this.txtSW4Amplitude.MaxNumericValue = 9.999;
			this.txtSW4Amplitude.Caption = "Shallow water 1/4 amplitude";
			// 
			// txtO1Phase
			// 
			this.txtO1Phase.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtO1Phase.Bounds = new System.Drawing.Rectangle(80, 448, 64, 20);
			this.txtO1Phase.MaxLength = 3;
			this.txtO1Phase.Text = "";
			
			this.txtO1Phase.Style = TextBoxStyle.Numeric;
			this.txtO1Phase.DecimalPlaces = 0;
			this.txtO1Phase.MinNumericValue = 0;
			this.txtO1Phase.MaxNumericValue = 359;
			this.txtO1Phase.Caption = "O1 phase";
			// 
			// txtO1Amplitude
			// 
			this.txtO1Amplitude.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtO1Amplitude.Bounds = new System.Drawing.Rectangle(152, 448, 64, 20);
			// The main constituent amplitudes use two decimal places and a four-character limit.
			// This matches Display's "n2" format, which writes, for example, 1.5 as "1.50".
			this.txtO1Amplitude.MaxLength = 4;
			this.txtO1Amplitude.Text = "";
			
			this.txtO1Amplitude.Style = TextBoxStyle.Numeric;
			this.txtO1Amplitude.DecimalPlaces = 2;
			this.txtO1Amplitude.MinNumericValue = 0;
			this.txtO1Amplitude.MaxNumericValue = 9.999;
			this.txtO1Amplitude.Caption = "O1 amplitude";
			// 
			// txtK1Phase
			// 
			this.txtK1Phase.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtK1Phase.Bounds = new System.Drawing.Rectangle(80, 424, 64, 20);
			this.txtK1Phase.MaxLength = 3;
			this.txtK1Phase.Text = "";
			
			this.txtK1Phase.Style = TextBoxStyle.Numeric;
			this.txtK1Phase.DecimalPlaces = 0;
			this.txtK1Phase.MinNumericValue = 0;
			this.txtK1Phase.MaxNumericValue = 359;
			this.txtK1Phase.Caption = "K1 phase";
			// 
			// txtK1Amplitude
			// 
			this.txtK1Amplitude.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtK1Amplitude.Bounds = new System.Drawing.Rectangle(152, 424, 64, 20);
			this.txtK1Amplitude.MaxLength = 4;
			this.txtK1Amplitude.Text = "";
			
			this.txtK1Amplitude.Style = TextBoxStyle.Numeric;
			this.txtK1Amplitude.DecimalPlaces = 2;
			this.txtK1Amplitude.MinNumericValue = 0;
			this.txtK1Amplitude.MaxNumericValue = 9.999;
			this.txtK1Amplitude.Caption = "K1 amplitude";
			// 
			// txtS2Phase
			// 
			this.txtS2Phase.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtS2Phase.Bounds = new System.Drawing.Rectangle(80, 400, 64, 20);
			this.txtS2Phase.MaxLength = 3;
			this.txtS2Phase.Text = "";
			
			this.txtS2Phase.Style = TextBoxStyle.Numeric;
			this.txtS2Phase.DecimalPlaces = 0;
			this.txtS2Phase.MinNumericValue = 0;
			this.txtS2Phase.MaxNumericValue = 359;
			this.txtS2Phase.Caption = "S2 phase";
			// 
			// txtS2Amplitude
			// 
			this.txtS2Amplitude.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtS2Amplitude.Bounds = new System.Drawing.Rectangle(152, 400, 64, 20);
			this.txtS2Amplitude.MaxLength = 4;
			this.txtS2Amplitude.Text = "";
			
			this.txtS2Amplitude.Style = TextBoxStyle.Numeric;
			this.txtS2Amplitude.DecimalPlaces = 2;
			this.txtS2Amplitude.MinNumericValue = 0;
			this.txtS2Amplitude.MaxNumericValue = 9.999;
			this.txtS2Amplitude.Caption = "S2 amplitude";
			// 
			// txtM2Phase
			// 
			this.txtM2Phase.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtM2Phase.Bounds = new System.Drawing.Rectangle(80, 376, 64, 20);
			this.txtM2Phase.MaxLength = 3;
			this.txtM2Phase.Text = "";
			
			this.txtM2Phase.Style = TextBoxStyle.Numeric;
			this.txtM2Phase.DecimalPlaces = 0;
			this.txtM2Phase.MinNumericValue = 0;
			this.txtM2Phase.MaxNumericValue = 359;
			this.txtM2Phase.Caption = "M2 phase";
			// 
			// txtM2Amplitude
			// 
			this.txtM2Amplitude.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.txtM2Amplitude.Bounds = new System.Drawing.Rectangle(152, 376, 64, 20);
			this.txtM2Amplitude.MaxLength = 4;
			this.txtM2Amplitude.Text = "";
			
			this.txtM2Amplitude.Style = TextBoxStyle.Numeric;
			this.txtM2Amplitude.DecimalPlaces = 2;
			this.txtM2Amplitude.MinNumericValue = 0;
			this.txtM2Amplitude.MaxNumericValue = 9.999;
			this.txtM2Amplitude.Caption = "M2 amplitude";
			// 
			// txtMeanLevel
			// 
			this.txtMeanLevel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			// Mean level takes two decimals, the same precision as Display's "n2" format.
			this.txtMeanLevel.Bounds = new System.Drawing.Rectangle(80, 336, 64, 20);
			this.txtMeanLevel.MaxLength = 5;
			this.txtMeanLevel.Text = "";
			
			this.txtMeanLevel.Style = TextBoxStyle.Numeric;
			this.txtMeanLevel.DecimalPlaces = 2;
			this.txtMeanLevel.MinNumericValue = 0;
			this.txtMeanLevel.MaxNumericValue = 9.999;
			this.txtMeanLevel.Caption = "Mean level";
			// 
			// cboSeaArea
			// 
			this.cboSeaArea.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.cboSeaArea.Bounds = new System.Drawing.Rectangle(80, 56, 136, 20);

			this.cboSeaArea.IsMandatory = true;
			this.cboSeaArea.Caption = "Sea area";
			// Choosing a sea area reloads the region list through this handler. Display also calls
			// the handler directly.
			this.cboSeaArea.SelectedIndexChanged += new System.EventHandler(this.cboSeaArea_SelectedIndexChanged);
			// 
			// cboRegion
			// 
			this.cboRegion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.cboRegion.Bounds = new System.Drawing.Rectangle(80, 80, 136, 20);
			
			// Region is mandatory, but the box stays empty and disabled until a sea area is
			// selected.
			this.cboRegion.IsMandatory = true;
			this.cboRegion.Caption = "Region";
			// 
			// cboUnits
			// 
			this.cboUnits.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.cboUnits.Bounds = new System.Drawing.Rectangle(80, 176, 64, 20);
			
			// Because units are mandatory and checked in Save, a selection exists when Save casts
			// SelectedValue to char.
			this.cboUnits.IsMandatory = true;
			this.cboUnits.Caption = "Units";
			// 
			// cboTidalDataType
			// 
			this.cboTidalDataType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.cboTidalDataType.Bounds = new System.Drawing.Rectangle(80, 264, 136, 20);

			this.cboTidalDataType.IsMandatory = true;
			this.cboTidalDataType.Caption = "Tidal data type";
			// This handler enables the harmonic fields and sets their mandatory flags whenever the
			// data type changes.
			this.cboTidalDataType.SelectedIndexChanged += new System.EventHandler(this.cboTidalDataType_SelectedIndexChanged);
			// 
			// cboTidalDataSource
			// 
			this.cboTidalDataSource.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			this.cboTidalDataSource.Bounds = new System.Drawing.Rectangle(80, 288, 136, 20);
			
			// The source starts optional. The data type handler makes it mandatory only when the
			// harmonics type is selected.
			this.cboTidalDataSource.IsMandatory = false;
			this.cboTidalDataSource.Caption = "Tidal data source";
			// 
			// posLatitude
			// 
			this.posLatitude.Bounds = new System.Drawing.Rectangle(80, 128, 136, 20);
			// Position is optional. Display clears both controls when the stored position is not
			// valid.
			this.posLatitude.IsMandatory = false;
			this.posLatitude.ValidationDescription = "Latitude";
			// 
			// posLongitude
			// 
			this.posLongitude.Bounds = new System.Drawing.Rectangle(80, 152, 136, 20);
			this.posLongitude.IsMandatory = false;
			this.posLongitude.ValidationDescription = "Longitude";
			
			// -----
			// With toolbar objects
			//
			this.tbrPort.Buttons.Add(new System.Windows.Forms.ToolBarButton());
			// Each button is appended, then fetched by its ToolbarAction position. This only lines
			// up while the Nth Add matches enum value N.
			this.tbrPort.Buttons[(int)ToolbarAction.Find].ImageIndex = (int)ToolBarImage.Find;		// Find
			this.tbrPort.Buttons.Add(new System.Windows.Forms.ToolBarButton());
			this.tbrPort.Buttons[(int)ToolbarAction.New].ImageIndex = (int)ToolBarImage.New;		// New
			this.tbrPort.Buttons.Add(new System.Windows.Forms.ToolBarButton());
			this.tbrPort.Buttons[(int)ToolbarAction.Save].ImageIndex = (int)ToolBarImage.Save;	// Save
			this.tbrPort.Buttons.Add(new System.Windows.Forms.ToolBarButton());
			this.tbrPort.Buttons[(int)ToolbarAction.Delete].ImageIndex = (int)ToolBarImage.Delete;	// Delete
			this.tbrPort.Buttons.Add(new System.Windows.Forms.ToolBarButton());
			// The Tide button uses the Curve image, and the click handler matches on
			// ToolBarImage.Curve, not on the button's position.
			this.tbrPort.Buttons[(int)ToolbarAction.Tide].ImageIndex = (int)ToolBarImage.Curve;		// Tide
			// This subscription is removed again in Dispose, together with the buttons.
			this.tbrPort.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tbrPort_ButtonClick);
		}
		#endregion
		
		/// <summary>
		/// Draw lines on page.
		/// </summary>
		/// <param name="sender">	Event sender. </param>
		/// <param name="e">		Event arguments. </param>
		private void PortDetails_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Draws a black rule across the page at y 20, just under the "Port details" heading,
			// which spans y 4 to 20.
			e.Graphics.DrawLine(new Pen(System.Drawing.Color.Black), 0, 20, 240, 20);
		}
		
		/// <summary>
		/// Perform action for button click.
		/// </summary>
		/// <param name="sender">	Event sender. </param>
		/// <param name="e">		Event arguments. </param>
		private void tbrPort_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Show wait cursor
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			// Perform desired action
			switch (e.Button.ImageIndex)
			{
				// Find
				case (int)ToolBarImage.Find:
					// A null result, when no port is chosen, leaves the current port and fields
					// unchanged.
					Port port = UI.SelectPort();
					if (port != null)
					{
						Display(port.Id);
					}
					break;
					
				// New
				case (int)ToolBarImage.New:
					// New passes -1 as the id. Display hides Delete and Tide for any id that is
					// not above zero.
					Display(-1);
					break;
					
				// Save
				case (int)ToolBarImage.Save:
					Save();
					break;

				// Delete
				case (int)ToolBarImage.Delete:
					Delete();
					break;

				// View tide
				case (int)ToolBarImage.Curve:
					// The event fires only when it has a subscriber. The current port id is
					// written to Settings.CurrentPortId before it is raised, so _port must already
					// be loaded.
					if (ShowTide != null)
					{
						Settings.CurrentPortId = _port.Id;
						ShowTide(this, new EventArgs());
					}
					break;
			}
			
			// Restore default cursor
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
		}
		
		/// <summary>
		/// Update region based on sea area.
		/// </summary>
		/// <param name="sender">	Event sender. </param>
		/// <param name="e">		Event arguments. </param>
		private void cboSeaArea_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			// With no sea area selected, the region list is emptied and disabled, so no stale
			// region from another area can stay selected.
			if (cboSeaArea.SelectedIndex == -1)
			{
				cboRegion.Items.Clear();
				cboRegion.Enabled = false;
			}
			else
			{
				// The selected id is converted to an integer and inserted into the WHERE clause.
				// For example, sea area 3 gives "SELECT * FROM Region WHERE SeaAreaId = 3 ORDER BY
				// SortOrder, Name".
				string sql = "SELECT * FROM Region " +
				             "WHERE SeaAreaId = " + Convert.ToInt32(cboSeaArea.SelectedValue) + " " +	
				             "ORDER BY SortOrder, Name";
				// Loading replaces the region items, so any region selection is set after this
				// call, as Display does.
				cboRegion.Load(Application.DataAccess.ExecuteSQLReader(sql), "Id", "Name");
				cboRegion.Enabled = true;
			}
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
		}

		/// <summary>
		/// Update page for tidal data type.
		/// </summary>
		/// <param name="sender">	Event sender. </param>
		/// <param name="e">		Event arguments. </param>
		private void cboTidalDataType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Enable harmonic fields
			bool enable;
			// Nothing selected disables the fields. Otherwise they are enabled only when the
			// selected id equals TidalDataType.Harmonics.
			if (cboTidalDataType.SelectedIndex == -1)
			{
				enable = false;
			}
			else
			{
				enable = (Convert.ToInt32(cboTidalDataType.SelectedValue) == (int)TidalDataType.Harmonics);
			}
			
			// Update page controls
			cboTidalDataSource.Enabled = enable;
			chkStandardPort.Enabled = enable;
			txtMeanLevel.Enabled = enable;
			txtM2Phase.Enabled = enable;
			txtM2Amplitude.Enabled = enable;
			txtS2Phase.Enabled = enable;
			txtS2Amplitude.Enabled = enable;
			txtK1Phase.Enabled = enable;
			txtK1Amplitude.Enabled = enable;
			txtO1Phase.Enabled = enable;
			txtO1Amplitude.Enabled = enable;
			txtSW4Phase.Enabled = enable;
			txtSW4Amplitude.Enabled = enable;
			txtSW6Phase.Enabled = enable;
			txtSW6Amplitude.Enabled = enable;
			
			// Use mandatory fields
			cboTidalDataSource.IsMandatory = enable;
			txtMeanLevel.IsMandatory = enable;
			txtM2Phase.IsMandatory = enable;
			txtM2Amplitude.IsMandatory = enable;
			txtS2Phase.IsMandatory = enable;
			txtS2Amplitude.IsMandatory = enable;
			txtK1Phase.IsMandatory = enable;
			txtK1Amplitude.IsMandatory = enable;
			txtO1Phase.IsMandatory = enable;
			txtO1Amplitude.IsMandatory = enable;
			
			// Standard port only applies to harmonic
			if (cboTidalDataType.SelectedIndex != -1 &&
			    Convert.ToInt32(cboTidalDataType.SelectedValue) != (int)TidalDataType.Harmonics)
			{
				// The standard port box is cleared only when a non-harmonic type is actually
				// selected. With no selection it keeps its current state.
				chkStandardPort.Checked = false;
			}
		}
		
		/// <summary>
		/// Display a port's details.
		/// </summary>
		/// <param name="portId">	ID of port to display. </param>
		public void Display(int portId)
		{
			// Show wait cursor
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			// Get port details
			try
			{
				// If the Port constructor throws an ApplicationException, the warning is shown and
				// the method returns. _port and every field keep their previous values.
				_port = new Port(portId);
			}
			catch (ApplicationException ex)
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
				System.Windows.Forms.MessageBox.Show(ex.Message, Brarira.Framework.Application.Title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button1);
				return;
			}
							
			// Load details
			txtName.Text = _port.Name;
			// Order matters. The sea area is set first, then the handler refills the region list,
			// and only then is the region selected. Calling the handler directly ensures the list
			// matches, whether or not the assignment raised SelectedIndexChanged.
			cboSeaArea.SelectedValue = _port.SeaAreaId;
			cboSeaArea_SelectedIndexChanged(this, new EventArgs());
			cboRegion.SelectedValue = _port.RegionId;
			// An invalid stored position clears both coordinate controls rather than showing a
			// stale value.
			if (_port.Position.IsValid)
			{
				posLatitude.Value = _port.Position.Latitude;
				posLongitude.Value = _port.Position.Longitude;
			}
			else
			{
				posLatitude.Clear();
				posLongitude.Clear();
			}
			// "n1" shows one decimal, so a zone of -5.5 displays as "-5.5", in line with the box's
			// single decimal place.
			txtTimeZone.Text = _port.TimeZone.ToString("n1");
			// A null or empty Units string selects -1, meaning no item. Otherwise the value comes
			// from the first character of Units, such as 'm'.
			cboUnits.SelectedValue = string.IsNullOrEmpty(_port.Units) ? -1 : _port.Units[0];
			chkStandardPort.Checked = _port.StandardPort;
			cboTidalDataType.SelectedValue = (int)_port.TidalDataType;
			// The type handler runs before the harmonic values are written, so their enabled and
			// mandatory state already matches the port.
			cboTidalDataType_SelectedIndexChanged(cboTidalDataType, new EventArgs());
			txtComments.Text = _port.Comments;
			// Delete and Tide appear only for ports with an id above zero. A new port from
			// Display(-1) shows neither.
			tbrPort.Buttons[(int)ToolbarAction.Delete].Visible = (_port.Id > 0);
			tbrPort.Buttons[(int)ToolbarAction.Tide].Visible = (_port.Id > 0);
			if (_port.TidalDataType == TidalDataType.Harmonics)
			{
				try
				{
					// If reading Harmonics throws, the method returns with the general fields
					// already filled but the harmonic boxes still holding earlier values.
					PortHarmonics harmonics = _port.Harmonics;
					cboTidalDataSource.SelectedValue = harmonics.TidalDataSourceId;	
					// The formats match each box's decimal places: "n2" for mean level and main
					// amplitudes, "n3" for shallow water amplitudes, and plain ToString for
					// phases.
					txtMeanLevel.Text = harmonics.MeanLevel.ToString("n2");
					txtM2Phase.Text = harmonics.M2Phase.ToString();
					txtM2Amplitude.Text = harmonics.M2Amplitude.ToString("n2");
					txtS2Phase.Text = harmonics.S2Phase.ToString();
					txtS2Amplitude.Text = harmonics.S2Amplitude.ToString("n2");
					txtK1Phase.Text = harmonics.K1Phase.ToString();
					txtK1Amplitude.Text = harmonics.K1Amplitude.ToString("n2");
					txtO1Phase.Text = harmonics.O1Phase.ToString();
					txtO1Amplitude.Text = harmonics.O1Amplitude.ToString("n2");
					txtSW4Phase.Text = harmonics.ShallowWater4Phase.ToString();
					txtSW4Amplitude.Text = harmonics.ShallowWater4Amplitude.ToString("n3");
					txtSW6Phase.Text = harmonics.ShallowWater6Phase.ToString();
					txtSW6Amplitude.Text = harmonics.ShallowWater6Amplitude.ToString("n3");
				}
				catch (ApplicationException ex)
				{
					System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
					System.Windows.Forms.MessageBox.Show(ex.Message, Brarira.Framework.Application.Title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button1);
					return;
				}
			}
			else
			{
				// A non-harmonic port clears the data source and every harmonic box, so values
				// from a previously shown port do not linger.
				cboTidalDataSource.SelectedIndex = -1;
				txtMeanLevel.Text = "";
				txtM2Phase.Text = "";
				txtM2Amplitude.Text = "";
				txtS2Phase.Text = "";
				txtS2Amplitude.Text = "";
				txtK1Phase.Text = "";
				txtK1Amplitude.Text = "";
				txtO1Phase.Text = "";
				txtO1Amplitude.Text = "";
				txtSW4Phase.Text = "";
				txtSW4Amplitude.Text = "";
				txtSW6Phase.Text = "";
				txtSW6Amplitude.Text = "";
			}
			
			// Restore default cursor
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
		}

		/// <summary>
		/// Save current details.
		/// </summary>
		private void Save()
		{
			// Validate
			try
			{
				// Each Validate call can throw a ValidationException. The first failure stops the
				// chain, its message is shown, and nothing is copied to _port. The call order
				// decides which field's error the user sees first.
				txtName.Validate();
				cboSeaArea.Validate();
				cboRegion.Validate();
				txtTimeZone.Validate();
				posLatitude.Validate();
				posLongitude.Validate();
				cboUnits.Validate();
				cboTidalDataType.Validate();
				// Harmonic boxes are validated only for the harmonics type. For any other type the
				// standard port box is forced off instead.
				if (Convert.ToInt32(cboTidalDataType.SelectedValue) == (int)TidalDataType.Harmonics)
				{
					cboTidalDataSource.Validate();
					txtMeanLevel.Validate();
					txtM2Phase.Validate();
					txtM2Amplitude.Validate();
					txtS2Phase.Validate();
					txtS2Amplitude.Validate();
					txtK1Phase.Validate();
					txtK1Amplitude.Validate();
					txtO1Phase.Validate();
					txtO1Amplitude.Validate();
					txtSW4Phase.Validate();
					txtSW4Amplitude.Validate();
					txtSW6Phase.Validate();
					txtSW6Amplitude.Validate();
				}
				else
				{
					chkStandardPort.Checked = false;
				}
			}
			catch (Brarira.Windows.Forms.ValidationException ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message, Brarira.Framework.Application.Title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button1);				
				return;
			}
			
			// Check time zone
			if (Convert.ToDouble(txtTimeZone.Text) > 0 && Convert.ToDouble(txtTimeZone.Text) * posLongitude.Value > 0)
			{
				// The warning appears only when the time zone is positive and its product with the
				// longitude is also positive. A zone of 2 with longitude 10 gives 20 and asks; a
				// zone of -2 never asks. Button2 makes No the default, and No returns without
				// saving.
				if (System.Windows.Forms.MessageBox.Show("E longitudes should have negative time zones and W longitudes should have positive time zones.\n" +
                                                         	"Do you want to continue with your existing data?", Brarira.Framework.Application.Title, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.No)
				{
					return;
				}
			}
			
			// Show wait cursor
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			
			// Save
			_port.Name = txtName.Text;
			// Unboxes the selected value as a char and stores it as a one-character string, so 'f'
			// becomes "f", the form Display reads back.
			_port.Units = ((char)cboUnits.SelectedValue).ToString();
			_port.StandardPort = chkStandardPort.Checked;
			_port.TidalDataType = (TidalDataType)Convert.ToInt32(cboTidalDataType.SelectedValue);
			_port.RegionId = Convert.ToInt32(cboRegion.SelectedValue);
			// A new Gps Position built from both controls replaces the port's position.
			_port.Position = new Ixrinex.Gps.Position(posLatitude.Value, posLongitude.Value);
			_port.TimeZone = Convert.ToDouble(txtTimeZone.Text);
			_port.Comments = txtComments.Text;
			if (Convert.ToInt32(cboTidalDataType.SelectedValue) ==  (int)TidalDataType.Harmonics)
			{
				// If this read fails, the method returns before Port.Save, so nothing is stored.
				// The in-memory _port still carries the name, units and other fields already
				// assigned above.
				PortHarmonics harmonics = null;
				try
				{
					harmonics = _port.Harmonics;
				}
				catch (ApplicationException ex)
				{
					System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
					System.Windows.Forms.MessageBox.Show(ex.Message, Brarira.Framework.Application.Title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button1);
					return;
				}
				harmonics.TidalDataSourceId = Convert.ToInt32(cboTidalDataSource.SelectedValue);
				harmonics.MeanLevel = txtMeanLevel.NumericValue;
				// Phases are cast to int, dropping any fraction. The phase boxes are configured
				// for no decimal places.
				harmonics.M2Phase = (int)txtM2Phase.NumericValue;
				harmonics.M2Amplitude = txtM2Amplitude.NumericValue;
				harmonics.S2Phase = (int)txtS2Phase.NumericValue;
				harmonics.S2Amplitude = txtS2Amplitude.NumericValue;
				harmonics.K1Phase = (int)txtK1Phase.NumericValue;
				harmonics.K1Amplitude = txtK1Amplitude.NumericValue;
				harmonics.O1Phase = (int)txtO1Phase.NumericValue;
				harmonics.O1Amplitude = txtO1Amplitude.NumericValue;
				harmonics.ShallowWater4Phase = (int)txtSW4Phase.NumericValue;
				harmonics.ShallowWater4Amplitude = txtSW4Amplitude.NumericValue;
				harmonics.ShallowWater6Phase = (int)txtSW6Phase.NumericValue;
				harmonics.ShallowWater6Amplitude = txtSW6Amplitude.NumericValue;
			}
			try
			{
				// If Port.Save throws, the warning is shown and the method returns before the
				// toolbar changes below.
				_port.Save();
			}
			catch (ApplicationException ex)
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
				System.Windows.Forms.MessageBox.Show(ex.Message, Brarira.Framework.Application.Title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button1);
				return;
			}
			// After a successful save, Delete and Tide are shown, as they are for any loaded port
			// with a positive id.
			tbrPort.Buttons[(int)ToolbarAction.Delete].Visible = true;
			tbrPort.Buttons[(int)ToolbarAction.Tide].Visible = true;
			this.Parent.InputPanel.Enabled = false;
			
			// Restore default cursor
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
		}

		/// <summary>
		/// Delete current port.
		/// </summary>
		private void Delete()
		{
			// OKCancel with Button2 as default puts focus on Cancel. Choosing Cancel returns
			// before anything is deleted.
			if (System.Windows.Forms.MessageBox.Show("Are you sure you want to delete this port?", Brarira.Framework.Application.Title, System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Cancel)
			{
				return;
			}
			
			// Show wait cursor
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			
			// Delete
			try
			{
				// If Port.Delete throws, the page keeps showing the port, so the user can retry or
				// edit it.
				_port.Delete();
			}
			catch (ApplicationException ex)
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
				System.Windows.Forms.MessageBox.Show(ex.Message, Brarira.Framework.Application.Title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button1);
				return;
			}
			// After deleting, the page resets to a new blank port. Display(-1) also hides the
			// Delete and Tide buttons.
			Display(-1);
			
			// Restore default cursor
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
		}

		/// <summary>
		/// Position of each button on the toolbar.
		/// </summary>
		private enum ToolbarAction : int
		{
			/// <summary>
			/// These values are button positions and must follow the order of Buttons.Add in
			/// InitializeNonDesigner. Display and Save use them to show and hide Delete and Tide.
			/// </summary>
			Find = 0,
			New = 1,
			Save = 2,
			Delete = 3,
			Tide = 4
		}
	}
}
