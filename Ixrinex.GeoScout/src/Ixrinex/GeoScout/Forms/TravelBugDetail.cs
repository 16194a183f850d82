/*
 * Edits a TravelBug in a modal dialog. ShowDialog(TravelBug) stores the object in _travelBug,
 * fills the fields when the bug already has a code, and shows the form. The OK handler checks the
 * entered codes, writes the fields back with their two-letter prefixes added, calls Save and
 * closes with DialogResult.OK. Cancel closes without writing anything. DateTime.MinValue stands
 * for "no date" in both directions.
 */
using System;
using System.Windows.Forms;

namespace Ixrinex.GeoScout.Forms
{
	public partial class TravelBugDetail : Form
	{
		/// <summary>
		/// Set only by ShowDialog(TravelBug); btnOK_Click writes to it, so the form must be opened
		/// through that overload.
		/// </summary>
		private TravelBug _travelBug;

		public TravelBugDetail()
		{
			InitializeComponent();
		}

		private new void Show()
		{
			base.Show();
		}

		private new DialogResult ShowDialog()
		{
			return base.ShowDialog();
		}

		public DialogResult ShowDialog(TravelBug travelBug)
		{
			_travelBug = travelBug;

			// An empty code means a new bug, so the fields keep their designer defaults and the
			// code stays editable.
			if (travelBug.Code != string.Empty) // true if _travelBug was not newly created

			{
				if (travelBug.Code.Length < 4 || travelBug.Code.Length > 7)
				{
					MessageBox.Show("Travel bug must have 4 to 7 character code beginning with 'TB'", Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
					return DialogResult.Cancel;
				}
				txtCode.ReadOnly = true;
				// Drops the first two characters, because the prefix box beside this field shows
				// them; e.g. "TB12AB" shows as "12AB".
				txtCode.Text = travelBug.Code.Substring(2);
				txtName.Text = travelBug.Name;
				txtName.Focus();
				txtOwner.Text = travelBug.Owner;

				if (travelBug.ReleasedDate != DateTime.MinValue)
				{
					dteReleased.Value = travelBug.ReleasedDate;
				}
				// A cache code is loaded only when its date is set. Setting the text raises
				// TextChanged, which enables the matching date picker.
				if (travelBug.RetrievedDate != DateTime.MinValue)
				{
					txtRetrievedCacheCode.Text = travelBug.RetrievedCacheCode.Substring (2);
					dteRetrieved.Value = travelBug.RetrievedDate;
				}
				if (travelBug.PlacedDate != DateTime.MinValue)
				{
					txtPlacedCacheCode.Text = travelBug.PlacedCacheCode.Substring (2);
					dtePlaced.Value = travelBug.PlacedDate;
				}
			}
			Cursor.Current = Cursors.Default;
			return base.ShowDialog();
		}

		private void TravelBugDetail_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			inputPanel.Enabled = false;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			try
			{
				txtCode.Validate();
				txtName.Validate();
			}
			catch (Brarira.Windows.Forms.ValidationException ex)
			{
				MessageBox.Show(ex.Message, Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				return;
			}

			// Only the suffix is typed, so 2 to 5 characters plus the two-letter prefix give the 4
			// to 7 in the message.
			if (txtCode.Text.Length < 2 || txtCode.Text.Length > 5)
			{
				txtCode.Focus();
				MessageBox.Show("Code must be 4 to 7 characters beginning with 'TB'.", Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				return;
			}

			if (txtRetrievedCacheCode.Text != string.Empty)
			{
				if (txtRetrievedCacheCode.Text.Length < 2 || txtRetrievedCacheCode.Text.Length > 5)
				{
					txtRetrievedCachePrefix.Focus();
					MessageBox.Show("Retrieved cache must be 4 to 7 characters including prefix.", Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
					return;
				}
			}

			if (txtPlacedCacheCode.Text != string.Empty)
			{
				if (txtPlacedCacheCode.Text.Length < 2 || txtPlacedCacheCode.Text.Length > 5)
				{
					txtPlacedCachePrefix.Focus();
					MessageBox.Show("Placed cache must be 4 to 7 characters including prefix.", Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
					return;
				}
			}

			Cursor.Current = Cursors.WaitCursor;

			_travelBug.Code = "TB" + txtCode.Text;
			_travelBug.Name = txtName.Text;
			_travelBug.Owner = txtOwner.Text;
			_travelBug.ReleasedDate = dteReleased.Value;
			// An empty cache box clears both the code and the date, using MinValue so that the
			// next load skips them.
			if (txtRetrievedCacheCode.Text != string.Empty)
			{
				_travelBug.RetrievedCacheCode = txtRetrievedCachePrefix.Text + txtRetrievedCacheCode.Text;
				_travelBug.RetrievedDate = dteRetrieved.Value;
			}
			else
			{
				_travelBug.RetrievedCacheCode = string.Empty;
				_travelBug.RetrievedDate = DateTime.MinValue;
			}
			if (txtPlacedCacheCode.Text != string.Empty)
			{
				_travelBug.PlacedCacheCode = txtPlacedCachePrefix.Text + txtPlacedCacheCode.Text;
				_travelBug.PlacedDate = dtePlaced.Value;
			}
			else
			{
				_travelBug.PlacedCacheCode = string.Empty;
				_travelBug.PlacedDate = DateTime.MinValue;
			}
			_travelBug.Save();
			DialogResult = DialogResult.OK;
			Close();
		}

		private void txtRetrievedCacheCode_TextChanged(object sender, EventArgs e)
		{
			// The date matters only alongside a cache code, so the picker is usable only while the
			// box has text.
			dteRetrieved.Enabled = txtRetrievedCacheCode.Text != string.Empty;
		}

		private void txtPlacedCacheCode_TextChanged(object sender, EventArgs e)
		{
			dtePlaced.Enabled = txtPlacedCacheCode.Text != string.Empty;
		}

		private void inputPanel_EnabledChanged(object sender, EventArgs e)
		{
			try
			{
				// pnlSIP is docked at the bottom and takes the keyboard's bounds. The filled,
				// auto-scrolling content panel shrinks, so fields can be scrolled above the
				// keyboard. Any exception is swallowed.
				pnlSIP.Bounds = inputPanel.Bounds;
				pnlSIP.Visible = inputPanel.Enabled;
			}
			catch
			{
				// keep going
			}
		}
	}
}
