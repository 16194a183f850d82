using System;
using System.Windows.Forms;
using Brarira.Windows.Forms;
using Ixrinex.Gps;

namespace Ixrinex.GeoScout.Controls
{
	#region WaypointDetail

	/// <summary>
	/// User control for handling waypoint data entry.
	/// </summary>
	public partial class WaypointDetail : UserControl
	{
		#region Fields

		/// <summary>
		/// This is null until AddWaypoint or EditWaypoint runs. LoadData and Save both dereference
		/// it.
		/// </summary>
		private Waypoint _waypoint;
		private bool _isNew;

		#endregion

		#region Constructors

		/// <summary>
		/// Designer support constructor.
		/// </summary>
		public WaypointDetail()
		{
			InitializeComponent();

			// Other initialisation work.
			pnlContent.Dock = DockStyle.Fill;
			pnlOffset.Dock = DockStyle.Fill;
			cboDistanceUnits.Items.Add(new ComboItem((int)DistanceUnits.Mile, "miles"));
			cboDistanceUnits.Items.Add(new ComboItem((int)DistanceUnits.Kilometre, "km"));
			cboDistanceUnits.Items.Add(new ComboItem((int)DistanceUnits.NauticalMile, "NM"));
			// The unit list defaults to the user's configured distance unit.
			cboDistanceUnits.SelectedValue = (int)Settings.DistanceUnits;
			// This replaces the designer's label text.
			lblBearingUnits.Text = "° True";

		}// End Constructor

		#endregion

		#region Properties
	
		/// <summary>
		/// Retrieves the waypoint object that was created or edited.
		/// </summary>
		public Waypoint Waypoint
		{
			get { return _waypoint; }
		}

		/// <summary>
		/// Determines whether the last waypoint message entered was 
		/// a new one (True) or an edit (False).
		/// </summary>
		public bool IsNew
		{
			get { return _isNew; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Executes all data entry screen to enter a new waypoint
		/// </summary>
		/// <param name="waypoint">Waypoint object that holds a new waypoint.</param>
		public void AddWaypoint(Waypoint waypoint)
		{
			_waypoint = waypoint;
			_isNew = true;

			LoadData();

		}// End AddWaypoint

		/// <summary>
		/// Executes all data entry screen to edit an existing waypoint
		/// </summary>
		/// <param name="waypoint">Waypoint object that holds the waypoint to edit.</param>
		public void EditWaypoint(Waypoint waypoint)
		{
			_waypoint = waypoint;
			_isNew = false;

			LoadData();

		}// End EditWaypoint

		private void LoadData()
		{
			// An invalid stored position is cleared rather than shown.
			if (_waypoint.Position.IsValid)
			{
				posWaypoint.Value = _waypoint.Position;
			}
			else
			{
				posWaypoint.Clear();
			}
			txtPrefix.Text = _waypoint.Prefix;
			txtLookup.Text = _waypoint.Lookup;
			txtName.Text = _waypoint.Name;
			txtNotes.Text = _waypoint.Notes;
			// Offset inputs are reset so a previous calculation does not carry over into the next
			// waypoint.
			txtBearing.Text = string.Empty;
			txtDistance.Text = string.Empty;

			// Loading always returns to the main panel, even if the offset panel was left open.
			pnlContent.Visible = true;
			pnlOffset.Visible = false;

		}// End LoadData

		/// <summary>
		/// Validates and saves the waypoint data to the appropriate fields.
		/// </summary>
		/// <returns>True if validation succeeded, or false on failure.</returns>
		public bool Save()
		{
			// Validate data...
			try
			{
				posWaypoint.Validate();
				txtPrefix.Validate();
				txtLookup.Validate();
				txtName.Validate();
				txtNotes.Validate();
			}
			catch (ValidationException valEx)
			{
				// The waypoint is only written after every check passes, so a failed Save leaves
				// it unchanged.
				MessageBox.Show(valEx.Message, Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				return false;
			}

			// This is a separate check because validation alone may not reject a position that is
			// present but invalid.
			if (posWaypoint.IsValid == false)
			{
				MessageBox.Show("Position is not valid.", Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				return false;
			}

			// Store data to required locations...
			_waypoint.Position = posWaypoint.Value;
			_waypoint.Prefix = txtPrefix.Text;
			_waypoint.Lookup = txtLookup.Text;
			_waypoint.Name = txtName.Text;
			_waypoint.Notes = txtNotes.Text;
			
			return true;

		}// End Save

		#endregion

		#region Event Handlers

		private void btnOffset_Click(object sender, EventArgs e)
		{
			pnlContent.Visible = false;
			pnlOffset.Visible = true;
			// Without a valid fix, the start fields keep whatever they last held, which is zero on
			// first use.
			if (Program.Gps.Status == ReceiverStatus.Valid)
			{
				posOffsetLatitude.Value = Program.Gps.Latitude;
				posOffsetLongitude.Value = Program.Gps.Longitude;
			}
		}// End btnOffset_Click

		private void btnOffsetOK_Click(object sender, EventArgs e)
		{
			// Validate data...
			try
			{
				posOffsetLatitude.Validate();
				posOffsetLongitude.Validate();
				txtBearing.Validate();
				txtDistance.Validate();
				cboDistanceUnits.Validate();
			}
			catch (ValidationException valEx)
			{
				MessageBox.Show(valEx.Message, Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				return;
			}

			// After validation this is between 0 and 999 in the selected unit, not yet in nautical
			// miles.
			double distance = txtDistance.NumericValue;

			switch (cboDistanceUnits.SelectedValue)
			{
				// Everything is converted to nautical miles before NewPosition. For example, 10 km
				// / 1.852 ≈ 5.40 NM, and 10 miles / 1.15078 ≈ 8.69 NM. Nautical miles match no
				// case and pass through unchanged.
				case (int)DistanceUnits.Kilometre:
					distance = distance / 1.852;
					break;
				case (int)DistanceUnits.Mile:
				// This value is converted the same way as miles.
				case 4:
					distance = distance / 1.15078;
					break;
			}
			
			Position pos = new Position(posOffsetLatitude.Value, posOffsetLongitude.Value);
			// The bearing is validated as a whole number from 0 to 359, so the int cast drops no
			// fraction.
			posWaypoint.Value = pos.NewPosition((int)txtBearing.NumericValue, distance);
			
			pnlContent.Visible = true;
			pnlOffset.Visible = false;

		}// End btnOffsetOK_Click

		private void btnOffsetCancel_Click(object sender, EventArgs e)
		{
			pnlContent.Visible = true;
			pnlOffset.Visible = false;
		}

		#endregion

	}// End WaypointDetail

	#endregion

}
